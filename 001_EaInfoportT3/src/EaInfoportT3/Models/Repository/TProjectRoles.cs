using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_projectroles of the EA repository.
    /// </summary>
    [Serializable, Table("t_projectroles")]
    public class TProjectRoles : CloneableObject
    {
        [Key, MaxLength(255)]
        public string Role { get; set; }

        [MaxLength(255)]
        public string Description { get; set; }
    }
}
