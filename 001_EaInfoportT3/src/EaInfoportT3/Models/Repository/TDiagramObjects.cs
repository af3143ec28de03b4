/*
 * Entity Framework Core maps each row of t_diagramobjects onto this class. The Column attributes
 * link the property names to the table's underscored column names.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_diagramobjects of the EA repository.
    /// </summary>
    [Serializable, Table("t_diagramobjects")]
    public class TDiagramObjects : CloneableObject
    {
        /// <summary>
        /// This is a single int key, so EF Core expects the database to generate it on insert.
        /// </summary>
        [Key, Column("Instance_ID")]
        public int InstanceID { get; set; }

        [Column("Diagram_ID")]
        public int DiagramID { get; set; }

        [Column("Object_ID")]
        public int ObjectID { get; set; }

        [MaxLength(255)]
        public string ObjectStyle { get; set; }

        public int? Sequence { get; set; }

        /// <summary>
        /// Each Rect value is nullable, so any of the four may be missing. Check them before using
        /// them as numbers.
        /// </summary>
        public int? RectTop { get; set; }

        public int? RectLeft { get; set; }

        public int? RectRight { get; set; }

        public int? RectBottom { get; set; }
    }
}
