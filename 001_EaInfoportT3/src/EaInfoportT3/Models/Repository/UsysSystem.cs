using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table usys_system of the EA repository.
    /// </summary>
    [Serializable, Table("usys_system")]
    public class UsysSystem : CloneableObject
    {
        [Key, MaxLength(50)]
        public string Property { get; set; }

        [MaxLength(255)]
        public string Value { get; set; }
    }
}
