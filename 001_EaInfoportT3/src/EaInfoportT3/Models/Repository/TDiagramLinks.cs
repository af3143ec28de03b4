/*
 * Entity Framework Core maps each row of t_diagramlinks onto this class. Properties without a
 * Column attribute map to a column of the same name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_diagramlinks of the EA repository.
    /// </summary>
    [Serializable, Table("t_diagramlinks")]
    public class TDiagramLinks : CloneableObject
    {
        /// <summary>
        /// This is a single int key, so by EF Core convention the database generates its value when
        /// a row is added.
        /// </summary>
        [Key, Column("Instance_ID")]
        public int InstanceId { get; set; }

        public int ConnectorId { get; set; }

        public int DiagramId { get; set; }

        /// <summary>
        /// Hidden is nullable, so a row may store no value.
        /// </summary>
        public int? Hidden { get; set; }

        [MaxLength(255)]
        public string Path { get; set; }

        [MaxLength(255)]
        public string Style { get; set; }
    }
}
