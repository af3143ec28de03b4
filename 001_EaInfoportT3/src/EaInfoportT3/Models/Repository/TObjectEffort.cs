using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_objecteffort of the EA repository.
    /// </summary>
    [Serializable, PrimaryKey(nameof(ObjectID), nameof(Effort)), Table("t_objecteffort")]
    public class TObjectEffort : CloneableObject
    {
        [Column("Object_ID")]
        public int ObjectID { get; set; }

        [MaxLength(255)]
        public string Effort { get; set; }

        [MaxLength(12)]
        public string EffortType { get; set; }

        public double? Evalue { get; set; }

        public string Notes { get; set; }

        // The names the effort tab, its bundle and its edit links read.
        [NotMapped] public int Object_ID => ObjectID;
        [NotMapped] public string Name => Effort;
        [NotMapped] public string Type => EffortType;
        [NotMapped] public double? Weight => Evalue;
    }
}
