using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_objecttypes of the EA repository.
    /// </summary>
    [Serializable, Table("t_objecttypes")]
    public class TObjectTypes : CloneableObject
    {
        [Key, MaxLength(50)]
        public string Object_Type { get; set; }

        [MaxLength(255)]
        public string Description { get; set; }
    }
}
