/*
 * Entity Framework Core maps each t_secusergroup row onto this class. Each row links one user id
 * to one group id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_secusergroup of the EA repository.
    /// </summary>
    [Serializable, PrimaryKey(nameof(UserId), nameof(GroupId)), Table("t_secusergroup")]
    public class TSecUserGroup : CloneableObject
    {
        /// <summary>
        /// UserId and GroupId together form the key, so the same pairing cannot appear twice. To
        /// change a membership, remove the row and add a new one.
        /// </summary>
        [Column("UserID"), MaxLength(40)]
        public string UserId { get; set; }

        [Column("GroupID"), MaxLength(40)]
        public string GroupId { get; set; }
    }
}
