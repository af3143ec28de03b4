/*
 * Entity Framework Core maps each t_operation row onto this class. Because it implements
 * IObjectWithScope, the scope filters can take it. Flags are stored in mixed forms: IsLeaf,
 * IsQuery, IsRoot and Const are nullable ints, while Abstract and IsStatic are one-character
 * strings. Compare each flag in its own form.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EaInfoportT3.Filters.ByScope;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_operation of the EA repository.
    /// </summary>
    [Serializable, Table("t_operation")]
    public class TOperation : CloneableObject, IObjectWithScope
    {
        /// <summary>
        /// OperationID maps to the OperationId column. As a single int key, EF Core expects the
        /// database to generate it.
        /// </summary>
        [Key, Column("OperationId")]
        public int OperationID { get; set; }

        [MaxLength(1)]
        public string Abstract { get; set; }

        public string Behaviour { get; set; }

        [MaxLength(50)]
        public string Classifier { get; set; }

        public string Code { get; set; }

        [MaxLength(50)]
        public string Concurrency { get; set; }

        public int? Const { get; set; }

        public string GenOption { get; set; }

        public int? IsLeaf { get; set; }

        public int? IsQuery { get; set; }

        public int? IsRoot { get; set; }

        [MaxLength(1)]
        public string IsStatic { get; set; }

        [MaxLength(255)]
        public string Name { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// ObjectID is not nullable, so every operation row stores an Object_ID. An unset value is
        /// saved as 0.
        /// </summary>
        [Column("Object_ID")]
        public int ObjectID { get; set; }

        /// <summary>
        /// OperationGUID maps to ea_guid and allows 50 characters, unlike the 40 used by the other
        /// GUID columns here.
        /// </summary>
        [Column("ea_guid"), MaxLength(50)]
        public string OperationGUID { get; set; }

        public int? Pos { get; set; }

        [MaxLength(50)]
        public string Scope { get; set; }

        [MaxLength(50)]
        public string Stereotype { get; set; }

        [MaxLength(255)]
        public string Style { get; set; }

        public string StyleEx { get; set; }

        [MaxLength(255)]
        public string Throws { get; set; }

        [MaxLength(255)]
        public string Type { get; set; }
    }
}
