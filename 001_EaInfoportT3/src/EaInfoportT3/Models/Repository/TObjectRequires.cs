using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_objectrequires of the EA repository.
    /// </summary>
    [Serializable, Table("t_objectrequires")]
    public class TObjectRequires : CloneableObject
    {
        [Key, Column("ReqId")]
        public int RequireID { get; set; }

        [MaxLength(50)]
        public string Difficulty { get; set; }

        public string Notes { get; set; }

        [Column("Object_ID")]
        public int ObjectID { get; set; }

        [MaxLength(50)]
        public string Priority { get; set; }

        [MaxLength(255)]
        public string ReqType { get; set; }

        [MaxLength(255)]
        public string Requirement { get; set; }

        [MaxLength(50)]
        public string Stability { get; set; }

        [MaxLength(50)]
        public string Status { get; set; }

        // The names the requirement tab, its bundle and its edit links read.
        [NotMapped] public int ReqID => RequireID;
        [NotMapped] public string Name => Requirement;
        [NotMapped] public string Type => ReqType;
    }
}
