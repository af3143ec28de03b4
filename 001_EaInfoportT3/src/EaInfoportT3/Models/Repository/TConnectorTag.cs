/*
 * Entity for rows of t_connectortag, keyed on PropertyID, with the GUID taken from ea_guid.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_connectortag of the EA repository.
    /// </summary>
    [Serializable, Table("t_connectortag")]
    public class TConnectorTag : CloneableObject
    {
        [Key]
        public int PropertyID { get; set; }

        /// <summary>
        /// The connector's id is stored in a column named ElementID and is exposed here as
        /// ConnectorID.
        /// </summary>
        [Column("ElementID")]
        public int ConnectorID { get; set; }

        [Column("ea_guid"), MaxLength(40)]
        public string Guid { get; set; }

        [Column("NOTES")]
        public string Notes { get; set; }

        [MaxLength(255)]
        public string Property { get; set; }

        /// <summary>
        /// Value is read from the VALUE column, which allows up to 255 characters.
        /// </summary>
        [Column("VALUE"), MaxLength(255)]
        public string Value { get; set; }
    }
}
