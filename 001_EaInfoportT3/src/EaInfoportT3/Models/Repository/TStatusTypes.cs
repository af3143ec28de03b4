using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_statustypes of the EA repository.
    /// </summary>
    [Serializable, Table("t_statustypes")]
    public class TStatusTypes : CloneableObject
    {
        [Key, MaxLength(50)]
        public string Status { get; set; }

        [MaxLength(50)]
        public string Description { get; set; }
    }
}
