/*
 * Entity Framework Core maps each t_package row onto this class. Packages nest through ParentID,
 * and most dates and flags are nullable.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_package of the EA repository.
    /// </summary>
    [Serializable, Table("t_package")]
    public class TPackage : CloneableObject
    {
        /// <summary>
        /// PackageID maps to Package_ID. As a single int key, EF Core expects the database to
        /// generate it on insert.
        /// </summary>
        [Key, Column("Package_ID")]
        public int PackageID { get; set; }

        [MaxLength(255)]
        public string CodePath { get; set; }

        public DateTime? CreatedDate { get; set; }

        public int? IsControlled { get; set; }

        public DateTime? LastLoadDate { get; set; }

        public DateTime? LastSaveDate { get; set; }

        public int? LogXml { get; set; }

        public DateTime? ModifiedDate { get; set; }

        [MaxLength(255)]
        public string Name { get; set; }

        [MaxLength(50)]
        public string Namespace { get; set; }

        public string Notes { get; set; }

        [MaxLength(255)]
        public string PackageFlags { get; set; }

        /// <summary>
        /// PackageGUID maps to ea_guid and is limited to 40 characters.
        /// </summary>
        [Column("ea_guid"), MaxLength(40)]
        public string PackageGUID { get; set; }

        /// <summary>
        /// ParentID is not nullable, so every package row stores a Parent_ID. An unset value is
        /// written as 0.
        /// </summary>
        [Column("Parent_ID")]
        public int ParentID { get; set; }

        public int? Protected { get; set; }

        public int? Tpos { get; set; }

        [MaxLength(50)]
        public string Version { get; set; }
    }
}
