using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_objectmetrics of the EA repository.
    /// </summary>
    [Serializable, PrimaryKey(nameof(ObjectID), nameof(Metric)), Table("t_objectmetrics")]
    public class TObjectMetrics : CloneableObject
    {
        [Column("Object_ID")]
        public int ObjectID { get; set; }

        [MaxLength(255)]
        public string Metric { get; set; }

        public double? Evalue { get; set; }

        [MaxLength(12)]
        public string MetricType { get; set; }

        public string Notes { get; set; }

        // The names the metric tab, its bundle and its edit links read.
        [NotMapped] public int Object_ID => ObjectID;
        [NotMapped] public string Name => Metric;
        [NotMapped] public string Type => MetricType;
        [NotMapped] public double? Weight => Evalue;
    }
}
