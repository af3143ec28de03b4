/*
 * Entity for rows of t_attribute. It is serializable, derives from CloneableObject and implements
 * IObjectWithScope. Properties without a Column attribute map to columns of the same name, and
 * MaxLength sets the allowed text length.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EaInfoportT3.Filters.ByScope;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_attribute of the EA repository.
    /// </summary>
    [Serializable, Table("t_attribute")]
    public class TAttribute : CloneableObject, IObjectWithScope
    {
        /// <summary>
        /// The key column is "Id", while the property is named AttributeID.
        /// </summary>
        [Key, Column("Id")]
        public int AttributeID { get; set; }

        /// <summary>
        /// The GUID is read from ea_guid and allows up to 50 characters.
        /// </summary>
        [Column("ea_guid"), MaxLength(50)]
        public string AttributeGUID { get; set; }

        [MaxLength(50)]
        public string Classifier { get; set; }

        public int? Const { get; set; }

        [MaxLength(50)]
        public string Container { get; set; }

        [MaxLength(50)]
        public string Containment { get; set; }

        public string Default { get; set; }

        /// <summary>
        /// Derived holds at most one character.
        /// </summary>
        [MaxLength(1)]
        public string Derived { get; set; }

        public string GenOption { get; set; }

        public int? IsCollection { get; set; }

        public int? IsStatic { get; set; }

        public int? Length { get; set; }

        [MaxLength(50)]
        public string LowerBound { get; set; }

        [MaxLength(255)]
        public string Name { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// ObjectID maps Object_ID and is not nullable, so every loaded attribute carries an owning
        /// object id.
        /// </summary>
        [Column("Object_ID")]
        public int ObjectID { get; set; }

        public int? Pos { get; set; }

        public int? Scale { get; set; }

        [MaxLength(50)]
        public string Scope { get; set; }

        [MaxLength(50)]
        public string Stereotype { get; set; }

        [MaxLength(255)]
        public string Style { get; set; }

        public string StyleEx { get; set; }

        [MaxLength(255)]
        public string Type { get; set; }

        [MaxLength(50)]
        public string UpperBound { get; set; }
    }
}
