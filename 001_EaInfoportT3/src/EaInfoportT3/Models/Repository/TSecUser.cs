/*
 * Entity Framework Core maps each t_secuser row onto this class. Every column is a length-limited
 * string, keyed by UserId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_secuser of the EA repository.
    /// </summary>
    [Serializable, Table("t_secuser")]
    public class TSecUser : CloneableObject
    {
        /// <summary>
        /// UserId is a string key of at most 40 characters and is not generated, so the caller must
        /// set it before the row is added.
        /// </summary>
        [Key, MaxLength(40)]
        public string UserId { get; set; }

        [MaxLength(50)]
        public string Department { get; set; }

        [MaxLength(50)]
        public string FirstName { get; set; }

        [MaxLength(12)]
        public string Password { get; set; }

        [MaxLength(50)]
        public string Surname { get; set; }

        [MaxLength(32)]
        public string UserLogin { get; set; }
    }
}
