using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_objectfiles of the EA repository.
    /// </summary>
    [Serializable, PrimaryKey(nameof(ObjectID), nameof(FileName)), Table("t_objectfiles")]
    public class TObjectFiles : CloneableObject
    {
        [Column("Object_ID")]
        public int ObjectID { get; set; }

        [MaxLength(255)]
        public string FileName { get; set; }

        [MaxLength(255)]
        public string FileDate { get; set; }

        public string Note { get; set; }

        [MaxLength(50)]
        public string Type { get; set; }

        // The names the file tab, its bundle and its edit links read.
        [NotMapped] public int Object_ID => ObjectID;
        [NotMapped] public string Name => FileName;
        [NotMapped] public string Notes => Note;
    }
}
