/*
 * Maps rows of t_taggedvalue, each keyed by its property ID and tied to an element, with free-text
 * notes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_taggedvalue of the EA repository.
    /// </summary>
    [Serializable, Table("t_taggedvalue")]
    public class TTaggedValue : CloneableObject
    {
        [Key, MaxLength(40)]
        public string PropertyID { get; set; }

        /// <summary>
        /// Stored in the ElementId column; the property spells it ElementID.
        /// </summary>
        [Column("ElementId"), MaxLength(40)]
        public string ElementID { get; set; }

        public string Notes { get; set; }
    }
}
