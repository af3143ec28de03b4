using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_diagramtypes of the EA repository.
    /// </summary>
    [Serializable, Table("t_diagramtypes")]
    public class TDiagramTypes : CloneableObject
    {
        [Key, MaxLength(50)]
        public string Diagram_Type { get; set; }

        [MaxLength(255)]
        public string Name { get; set; }

        public int Package_ID { get; set; }
    }
}
