/*
 * Entity Framework Core maps each t_objectproblems row onto this class. The key combines the
 * object, the problem text and the problem type. The unmapped aliases at the end expose the same
 * values under the names the views read.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_objectproblems of the EA repository.
    /// </summary>
    [Serializable, PrimaryKey(nameof(ObjectID), nameof(Problem), nameof(ProblemType)), Table("t_objectproblems")]
    public class TObjectProblems : CloneableObject
    {
        [Column("Object_ID")]
        public int ObjectID { get; set; }

        /// <summary>
        /// Problem and ProblemType belong to the composite key. EF Core rejects changes to them on
        /// a tracked row, so a change needs a remove and re-add.
        /// </summary>
        [MaxLength(255)]
        public string Problem { get; set; }

        [MaxLength(255)]
        public string ProblemType { get; set; }

        /// <summary>
        /// Both dates are nullable, so a row may carry neither, one or both.
        /// </summary>
        public DateTime? DateReported { get; set; }

        public DateTime? DateResolved { get; set; }

        [MaxLength(50)]
        public string Priority { get; set; }

        public string ProblemNotes { get; set; }

        [MaxLength(255)]
        public string ResolvedBy { get; set; }

        [MaxLength(255)]
        public string ReportedBy { get; set; }

        public string ResolverNotes { get; set; }

        [MaxLength(50)]
        public string Severity { get; set; }

        [MaxLength(50)]
        public string Status { get; set; }

        [MaxLength(50)]
        public string Version { get; set; }

        // The names the issue tab and its bundle read (the issue leaves hold each property).
        [NotMapped] public string Name => Problem;
        /// <summary>
        /// Each alias is a getter-only expression over a mapped property, so it always matches that
        /// property and EF Core neither reads nor writes it. Queries sent to the database must use
        /// Problem, ProblemType, ProblemNotes, ReportedBy and ResolvedBy instead.
        /// </summary>
        [NotMapped] public string Type => ProblemType;
        [NotMapped] public string Notes => ProblemNotes;
        [NotMapped] public string Reporter => ReportedBy;
        [NotMapped] public string Resolver => ResolvedBy;
    }
}
