/*
 * Entity for rows of t_attributeconstraints, keyed on the pair Id and Constraint through EF Core's
 * PrimaryKey attribute.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_attributeconstraints of the EA repository.
    /// </summary>
    [Serializable, PrimaryKey(nameof(Id), nameof(Constraint)), Table("t_attributeconstraints")]
    public class TAttributeConstraints : CloneableObject
    {
        /// <summary>
        /// Id alone is not unique: an Id can appear once for each distinct Constraint text.
        /// </summary>
        public int Id { get; set; }

        [MaxLength(255)]
        public string Constraint { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// ObjectID maps Object_ID and may be null.
        /// </summary>
        [Column("Object_ID")]
        public int? ObjectID { get; set; }

        [MaxLength(255)]
        public string Type { get; set; }
    }
}
