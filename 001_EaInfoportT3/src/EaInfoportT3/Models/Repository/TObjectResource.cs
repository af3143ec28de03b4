/*
 * Maps each row of t_objectresource, one resource assigned in a role to a repository object, with
 * its planned and actual hours, dates, progress and notes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_objectresource of the EA repository.
    /// </summary>
    [Serializable, PrimaryKey(nameof(ObjectID), nameof(Resource), nameof(Role)), Table("t_objectresource")]
    public class TObjectResource : CloneableObject
    {
        /// <summary>
        /// Object_ID, Resource and Role together form the composite key, so one resource may hold
        /// several roles on the same object.
        /// </summary>
        [Column("Object_ID")]
        public int ObjectID { get; set; }

        [MaxLength(255)]
        public string Resource { get; set; }

        [MaxLength(255)]
        public string Role { get; set; }

        public int? ActualHours { get; set; }

        /// <summary>
        /// The dates, hours and progress are nullable, so a row may leave any of them unset.
        /// </summary>
        public DateTime? DateEnd { get; set; }

        public DateTime? DateStart { get; set; }

        public int? ExpectedHours { get; set; }

        public string History { get; set; }

        public string Notes { get; set; }

        public short? PercentComplete { get; set; }

        public double? Time { get; set; }

        // The names the resource tab, its bundle and its edit links read.
        [NotMapped] public int Object_ID => ObjectID;
        [NotMapped] public string Name => Resource;
    }
}
