using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_primitives of the EA repository.
    /// </summary>
    [Serializable, Table("t_primitives")]
    public class TPrimitives : CloneableObject
    {
        [Key, MaxLength(255)]
        public string Name { get; set; }

        [MaxLength(50)]
        public string ObjectType { get; set; }

        [MaxLength(255)]
        public string TaskName { get; set; }
    }
}
