/*
 * Entity Framework Core maps each t_object row onto this class. Because the class also implements
 * IObjectWithScope, the same instances can be handed to the scope filters. Several property names
 * differ from their column names, such as ObjectID for Object_ID, ObjectGUID for ea_guid and Type
 * for Object_Type. LINQ queries must use the property names, while raw SQL must use the column
 * names. Many flags and colours are nullable ints, so a row may leave any of them unset.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EaInfoportT3.Filters.ByScope;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_object of the EA repository.
    /// </summary>
    [Serializable, Table("t_object")]
    public class TObject : CloneableObject, IObjectWithScope
    {
        /// <summary>
        /// This is a single int key, so EF Core expects the database to assign it on insert.
        /// </summary>
        [Key, Column("Object_ID")]
        public int ObjectID { get; set; }

        /// <summary>
        /// Abstract is a string limited to one character, not a bool or int.
        /// </summary>
        [MaxLength(1)]
        public string Abstract { get; set; }

        [MaxLength(255)]
        public string Alias { get; set; }

        [MaxLength(255)]
        public string Author { get; set; }

        public int? Backcolor { get; set; }

        public int? BorderStyle { get; set; }

        public int? BorderWidth { get; set; }

        public int? Bordercolor { get; set; }

        public int? Classifier { get; set; }

        [MaxLength(40)]
        public string Classifier_guid { get; set; }

        [MaxLength(50)]
        public string Complexity { get; set; }

        [MaxLength(50)]
        public string Concurrency { get; set; }

        public DateTime? CreatedDate { get; set; }

        /// <summary>
        /// DiagramID is nullable, so an object need not point to a diagram.
        /// </summary>
        [Column("Diagram_ID")]
        public int? DiagramID { get; set; }

        public int? Effort { get; set; }

        public int? Fontcolor { get; set; }

        [MaxLength(255)]
        public string GenFile { get; set; }

        public string GenLinks { get; set; }

        public string GenOption { get; set; }

        [MaxLength(50)]
        public string GenType { get; set; }

        public int? IsActive { get; set; }

        public int? IsLeaf { get; set; }

        public int? IsRoot { get; set; }

        public int? IsSpec { get; set; }

        public DateTime? ModifiedDate { get; set; }

        [MaxLength(50)]
        public string Multiplicity { get; set; }

        [MaxLength(255)]
        public string Name { get; set; }

        public string Note { get; set; }

        public int? Ntype { get; set; }

        /// <summary>
        /// ObjectGUID maps to ea_guid and is limited to 40 characters.
        /// </summary>
        [Column("ea_guid"), MaxLength(40)]
        public string ObjectGUID { get; set; }

        [MaxLength(255)]
        public string PackageFlags { get; set; }

        /// <summary>
        /// PackageID is not nullable, so every object row carries a Package_ID. An unset value is
        /// saved as 0.
        /// </summary>
        [Column("Package_ID")]
        public int PackageID { get; set; }

        /// <summary>
        /// The column name ParentId differs in case from the property name ParentID.
        /// </summary>
        [Column("ParentId")]
        public int? ParentID { get; set; }

        [MaxLength(255)]
        public string Pdata1 { get; set; }

        [MaxLength(50)]
        public string Persistence { get; set; }

        [MaxLength(50)]
        public string Phase { get; set; }

        /// <summary>
        /// Scope is limited to 25 characters.
        /// </summary>
        [MaxLength(25)]
        public string Scope { get; set; }

        [MaxLength(50)]
        public string Status { get; set; }

        [MaxLength(255)]
        public string Stereotype { get; set; }

        [MaxLength(255)]
        public string Style { get; set; }

        public string StyleEx { get; set; }

        public int? Tagged { get; set; }

        public int? Tpos { get; set; }

        [Column("Object_Type"), MaxLength(255)]
        public string Type { get; set; }

        [MaxLength(50)]
        public string Version { get; set; }

        [MaxLength(50)]
        public string Visibility { get; set; }
    }
}
