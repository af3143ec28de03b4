using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Calvovia.AspNetCore.Identity
{
    /// <summary>
    /// An EA repository the portal serves (Repositories): its database connection or EAP file,
    /// and its kind (1 the portal itself, 2 a model repository).
    /// </summary>
    public class Repository
    {
        /// <summary>
        /// Stored by name. None (what migration 7_2 stores for its repositories) is the same value as
        /// Unknown, the not yet configured one.
        /// </summary>
        public enum DbmsEnum
        {
            Unknown = 0,
            None = Unknown,
            MySql,
            SqlServer,
            Oracle,
            Npgsql
        }

        public int Id { get; set; }
        [Required, MaxLength(255)] public string Name { get; set; }
        [MaxLength(255)] public string NormalizedName { get; set; }
        [MaxLength(200)] public string Notes { get; set; }
        [MaxLength(12)] public string Color { get; set; }
        public bool IsDeleted { get; set; }
        [Required] public DbmsEnum Dbms { get; set; }
        [Required, MaxLength(1024)] public string Connection { get; set; }
        [Required, MaxLength(512)] public string EapFile { get; set; }
        [MaxLength(100)] public string EapUsername { get; set; }
        [MaxLength(100)] public string EapPassword { get; set; }
        public byte Kind { get; set; }
        public bool Encryption { get; set; }
        public bool Archive { get; set; }
        /// <summary>
        /// How many archived images of a diagram are kept: every one while Archive is set, none
        /// otherwise (the migrations hold no column for a count).
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int ArchiveDiagramCount => Archive ? int.MaxValue : 0;
        /// <summary>
        /// A SearchWithPermission value; the column stores it as a boolean.
        /// </summary>
        public int SearchWithPermission { get; set; }
        [MaxLength(40)] public string ConcurrencyStamp { get; set; } = Guid.NewGuid().ToString();

        /// <summary>
        /// For the user screens: whether the user holds each role of this repository.
        /// </summary>
        [NotMapped]
        public IDictionary<ApplicationRole, bool> IsAssignedRole { get; } = new Dictionary<ApplicationRole, bool>();
    }

    /// <summary>
    /// Repository kinds compared with Repository.Kind.
    /// </summary>
    public static class RepositoryDBType
    {
        public const byte PortalDB = 1;
    }
}
