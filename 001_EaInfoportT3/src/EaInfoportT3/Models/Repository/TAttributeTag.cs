/*
 * Entity for rows of t_attributetag, keyed on PropertyID.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_attributetag of the EA repository.
    /// </summary>
    [Serializable, Table("t_attributetag")]
    public class TAttributeTag : CloneableObject
    {
        [Key]
        public int PropertyID { get; set; }

        /// <summary>
        /// ElementID keeps the column's own name.
        /// </summary>
        public int ElementID { get; set; }

        [Column("NOTES")]
        public string Notes { get; set; }

        [MaxLength(255)]
        public string Property { get; set; }

        /// <summary>
        /// TagValue is read from the VALUE column, which allows up to 255 characters.
        /// </summary>
        [Column("VALUE"), MaxLength(255)]
        public string TagValue { get; set; }
    }
}
