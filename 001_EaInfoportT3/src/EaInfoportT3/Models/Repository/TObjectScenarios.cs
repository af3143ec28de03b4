using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_objectscenarios of the EA repository.
    /// </summary>
    [Serializable, PrimaryKey(nameof(ObjectID), nameof(Scenario)), Table("t_objectscenarios")]
    public class TObjectScenarios : CloneableObject
    {
        [Column("Object_ID")]
        public int ObjectID { get; set; }

        [MaxLength(255)]
        public string Scenario { get; set; }

        public double? Evalue { get; set; }

        public string Notes { get; set; }

        [MaxLength(12)]
        public string ScenarioType { get; set; }

        [Column("ea_guid"), MaxLength(40)]
        public string EaGuid { get; set; }

        public string Xmlcontent { get; set; }

        // The names the scenario tab, its bundle, its edit links and the structured scenario read.
        [NotMapped] public int Object_ID => ObjectID;
        [NotMapped] public string Name => Scenario;
        [NotMapped] public string Type => ScenarioType;
        [NotMapped] public double? Weight => Evalue;
        [NotMapped] public string ScenarioGUID => EaGuid;
        [NotMapped] public string XMLContent => Xmlcontent;
    }
}
