/*
 * Entity for rows of t_connector, keyed on Connector_ID. Start_ObjectID and End_ObjectID hold the
 * ids of the connector's two ends. Properties without a Column attribute map to columns of the
 * same name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_connector of the EA repository.
    /// </summary>
    [Serializable, Table("t_connector")]
    public class TConnector : CloneableObject
    {
        [Key, Column("Connector_ID")]
        public int ConnectorId { get; set; }

        /// <summary>
        /// DiagramId is nullable, so a connector may carry no diagram id.
        /// </summary>
        public int? DiagramId { get; set; }

        [MaxLength(50)]
        public string Direction { get; set; }

        public int? IsLeaf { get; set; }

        public int? IsRoot { get; set; }

        public int? IsSpec { get; set; }

        [MaxLength(255)]
        public string Name { get; set; }

        public string Notes { get; set; }

        [MaxLength(255)]
        public string Pdata1 { get; set; }

        [MaxLength(50)]
        public string Stereotype { get; set; }

        // t_connector has no alias column: the alias lives only on the loaded row
        [NotMapped]
        public string Alias { get; set; }

        public string StyleEx { get; set; }

        [MaxLength(1)]
        public string VirtualInheritance { get; set; }

        /// <summary>
        /// The property keeps the column's underscore name Connector_Type.
        /// </summary>
        [MaxLength(50)]
        public string Connector_Type { get; set; }

        /// <summary>
        /// Both end ids are non-nullable, so every loaded connector has a start and an end object
        /// id.
        /// </summary>
        [Column("Start_Object_ID")]
        public int Start_ObjectID { get; set; }

        [Column("End_Object_ID")]
        public int End_ObjectID { get; set; }

        /// <summary>
        /// The GUID allows up to 40 characters, whereas t_attribute allows 50.
        /// </summary>
        [MaxLength(40)]
        public string Ea_Guid { get; set; }
    }
}
