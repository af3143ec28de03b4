/*
 * Maps rows of t_authors to entities keyed by author name, with notes and roles text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_authors of the EA repository.
    /// </summary>
    [Serializable, Table("t_authors")]
    public class TAuthors : CloneableObject
    {
        /// <summary>
        /// As the key, each author's name is unique in the table and identifies its row.
        /// </summary>
        [Key, MaxLength(255)]
        public string AuthorName { get; set; }

        [MaxLength(255)]
        public string Notes { get; set; }

        [MaxLength(255)]
        public string Roles { get; set; }
    }
}
