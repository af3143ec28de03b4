using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_propertytypes of the EA repository.
    /// </summary>
    [Serializable, Table("t_propertytypes")]
    public class TPropertyTypes : CloneableObject
    {
        [Key, MaxLength(50)]
        public string Property { get; set; }

        [MaxLength(50)]
        public string Description { get; set; }

        public string Notes { get; set; }
    }
}
