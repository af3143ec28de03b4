/*
 * Entity for rows of t_connectorconstraint, keyed on the pair ConnectorId and Constraint.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_connectorconstraint of the EA repository.
    /// </summary>
    [Serializable, PrimaryKey(nameof(ConnectorId), nameof(Constraint)), Table("t_connectorconstraint")]
    public class TConnectorConstraint : CloneableObject
    {
        /// <summary>
        /// ConnectorId is read from the ConnectorID column. One connector can hold several
        /// constraints, as long as each has different Constraint text.
        /// </summary>
        [Column("ConnectorID")]
        public int ConnectorId { get; set; }

        [MaxLength(255)]
        public string Constraint { get; set; }

        [MaxLength(50)]
        public string ConstraintType { get; set; }

        public string Notes { get; set; }
    }
}
