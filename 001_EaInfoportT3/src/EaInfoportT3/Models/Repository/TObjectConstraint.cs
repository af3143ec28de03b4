/*
 * Entity Framework Core maps each t_objectconstraint row onto this class. It has no single id; a
 * row is identified by its object, constraint text and constraint type together.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_objectconstraint of the EA repository.
    /// </summary>
    [Serializable, PrimaryKey(nameof(ObjectID), nameof(Constraint), nameof(ConstraintType)), Table("t_objectconstraint")]
    public class TObjectConstraint : CloneableObject
    {
        [Column("Object_ID")]
        public int ObjectID { get; set; }

        /// <summary>
        /// Constraint and ConstraintType are part of the composite key. EF Core will not let a
        /// tracked row change them, so renaming a constraint means removing the row and adding a
        /// new one.
        /// </summary>
        [MaxLength(255)]
        public string Constraint { get; set; }

        [MaxLength(30)]
        public string ConstraintType { get; set; }

        public string Notes { get; set; }

        [MaxLength(50)]
        public string Status { get; set; }

        public double? Weight { get; set; }
    }
}
