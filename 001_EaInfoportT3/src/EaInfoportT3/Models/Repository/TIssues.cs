/*
 * Entity Framework Core maps each t_issues row onto this class. Every text column except Notes has
 * a length limit.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_issues of the EA repository.
    /// </summary>
    [Serializable, Table("t_issues")]
    public class TIssues : CloneableObject
    {
        /// <summary>
        /// This is a single int key, so by EF Core convention the database generates it when a row
        /// is added.
        /// </summary>
        [Key]
        public int IssueID { get; set; }

        [MaxLength(255)]
        public string Category { get; set; }

        /// <summary>
        /// DateResolved is nullable, so a row may hold no resolution date.
        /// </summary>
        public DateTime? DateResolved { get; set; }

        [MaxLength(255)]
        public string Issue { get; set; }

        public string Notes { get; set; }

        [MaxLength(255)]
        public string Owner { get; set; }

        [MaxLength(50)]
        public string Priority { get; set; }

        [MaxLength(255)]
        public string Resolver { get; set; }

        [MaxLength(50)]
        public string Severity { get; set; }

        [MaxLength(50)]
        public string Status { get; set; }
    }
}
