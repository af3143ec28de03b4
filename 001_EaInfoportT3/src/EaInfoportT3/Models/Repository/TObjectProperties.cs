/*
 * Entity Framework Core maps each t_objectproperties row onto this class. Each row ties one named
 * property value to an object through Object_ID.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_objectproperties of the EA repository.
    /// </summary>
    [Serializable, Table("t_objectproperties")]
    public class TObjectProperties : CloneableObject
    {
        /// <summary>
        /// This is a single int key, so EF Core expects the database to generate it on insert.
        /// </summary>
        [Key]
        public int PropertyID { get; set; }

        public string Notes { get; set; }

        [Column("Object_ID")]
        public int ObjectID { get; set; }

        [MaxLength(255)]
        public string Property { get; set; }

        /// <summary>
        /// PropertyGUID maps to ea_guid and is limited to 40 characters.
        /// </summary>
        [Column("ea_guid"), MaxLength(40)]
        public string PropertyGUID { get; set; }

        [MaxLength(255)]
        public string Value { get; set; }
    }
}
