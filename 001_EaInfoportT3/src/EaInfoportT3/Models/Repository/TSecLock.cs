/*
 * Entity Framework Core maps each t_seclocks row onto this class. The key is the locked entity's
 * id, so each entity can hold at most one lock row.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_seclocks of the EA repository.
    /// </summary>
    [Serializable, Table("t_seclocks")]
    public class TSecLock : CloneableObject
    {
        /// <summary>
        /// EntityId is a string key that nothing generates, so it must be set before insert.
        /// </summary>
        [Key, MaxLength(40)]
        public string EntityId { get; set; }

        [MaxLength(40)]
        public string GroupId { get; set; }

        /// <summary>
        /// Timestamp is a non-nullable DateTime, so an unset value is stored as DateTime.MinValue.
        /// </summary>
        public DateTime Timestamp { get; set; }

        [MaxLength(40)]
        public string UserId { get; set; }
    }
}
