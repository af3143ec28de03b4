/*
 * Entity Framework Core maps each t_objectrisks row onto this class. A row is identified by its
 * object and risk name together.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_objectrisks of the EA repository.
    /// </summary>
    [Serializable, PrimaryKey(nameof(ObjectID), nameof(Risk)), Table("t_objectrisks")]
    public class TObjectRisks : CloneableObject
    {
        [Column("Object_ID")]
        public int ObjectID { get; set; }

        /// <summary>
        /// Risk is part of the key. EF Core cannot change it on a tracked row, and a second risk
        /// with the same name on the same object would clash.
        /// </summary>
        [MaxLength(255)]
        public string Risk { get; set; }

        public double? Evalue { get; set; }

        public string Notes { get; set; }

        [MaxLength(12)]
        public string RiskType { get; set; }
    }
}
