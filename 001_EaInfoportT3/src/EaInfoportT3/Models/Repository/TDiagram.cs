/*
 * Entity for rows of t_diagram, keyed on Diagram_ID. It holds the diagram's package and parent,
 * its dates, its type and its display settings. Nullable columns load as null where the database
 * has no value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_diagram of the EA repository.
    /// </summary>
    [Serializable, Table("t_diagram")]
    public class TDiagram : CloneableObject
    {
        /// <summary>
        /// The key column is Diagram_ID, while the property is DiagramID.
        /// </summary>
        [Key, Column("Diagram_ID")]
        public int DiagramID { get; set; }

        public int? AttPri { get; set; }

        public int? AttPro { get; set; }

        public int? AttPub { get; set; }

        [MaxLength(255)]
        public string Author { get; set; }

        /// <summary>
        /// The created and modified dates are nullable and stay null when the row has no date.
        /// </summary>
        public DateTime? CreatedDate { get; set; }

        public int? Cx { get; set; }

        public int? Cy { get; set; }

        /// <summary>
        /// The GUID is read from ea_guid and allows up to 40 characters.
        /// </summary>
        [Column("ea_guid"), MaxLength(40)]
        public string DiagramGUID { get; set; }

        public int? Locked { get; set; }

        public DateTime? ModifiedDate { get; set; }

        [MaxLength(255)]
        public string Name { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// Orientation holds at most one character.
        /// </summary>
        [MaxLength(1)]
        public string Orientation { get; set; }

        /// <summary>
        /// PackageID maps Package_ID and is not nullable, so every diagram carries a package id.
        /// </summary>
        [Column("Package_ID")]
        public int PackageID { get; set; }

        /// <summary>
        /// ParentID maps ParentId and is nullable, so a diagram may have no parent.
        /// </summary>
        [Column("ParentId")]
        public int? ParentID { get; set; }

        public int? Scale { get; set; }

        public int? ShowBorder { get; set; }

        public int? ShowDetails { get; set; }

        public int? ShowForeign { get; set; }

        public int? ShowPackageContents { get; set; }

        [MaxLength(50)]
        public string Stereotype { get; set; }

        public string StyleEx { get; set; }

        public int? Tpos { get; set; }

        /// <summary>
        /// Type is read from Diagram_Type, which allows up to 50 characters.
        /// </summary>
        [Column("Diagram_Type"), MaxLength(50)]
        public string Type { get; set; }

        [MaxLength(50)]
        public string Version { get; set; }
    }
}
