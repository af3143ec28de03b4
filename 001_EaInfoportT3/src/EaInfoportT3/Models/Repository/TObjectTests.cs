using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_objecttests of the EA repository.
    /// </summary>
    [Serializable, PrimaryKey(nameof(ObjectID), nameof(Test), nameof(TestClass)), Table("t_objecttests")]
    public class TObjectTests : CloneableObject
    {
        [Column("Object_ID")]
        public int ObjectID { get; set; }

        [MaxLength(255)]
        public string Test { get; set; }

        public int TestClass { get; set; }

        public string AcceptanceCriteria { get; set; }

        public DateTime? DateRun { get; set; }

        public string InputData { get; set; }

        public string Notes { get; set; }

        public string Results { get; set; }

        [MaxLength(255)]
        public string RunBy { get; set; }

        [MaxLength(255)]
        [Column("CheckBy")]
        public string CheckedBy { get; set; }

        [MaxLength(32)]
        public string Status { get; set; }

        [MaxLength(50)]
        public string TestType { get; set; }

        // The names the test tab, its bundle and its edit links read (the test leaves hold each property).
        [NotMapped] public int Object_ID => ObjectID;
        [NotMapped] public string Name => Test;
        [NotMapped] public string Type => TestType;
        [NotMapped] public int Class => TestClass;
    }
}
