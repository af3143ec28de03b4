/*
 * Entity Framework Core maps each t_xref row onto this class. Apart from Description, every column
 * is a string capped at 255 characters. Properties without a Column attribute map to a column of
 * the same name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_xref of the EA repository.
    /// </summary>
    [Serializable, Table("t_xref")]
    public class TXRef : CloneableObject
    {
        /// <summary>
        /// XrefId is a string key and is not generated, so each new row needs its id set before
        /// insert.
        /// </summary>
        [Key, MaxLength(255)]
        public string XrefId { get; set; }

        [MaxLength(255)]
        public string Client { get; set; }

        /// <summary>
        /// The property name Constraint matches its column name directly, because no Column
        /// attribute renames it.
        /// </summary>
        [MaxLength(255)]
        public string Constraint { get; set; }

        public string Description { get; set; }

        [MaxLength(255)]
        public string Link { get; set; }

        [MaxLength(255)]
        public string Name { get; set; }

        [MaxLength(255)]
        public string Namespace { get; set; }

        [MaxLength(255)]
        public string Requirement { get; set; }

        [MaxLength(255)]
        public string Type { get; set; }

        [MaxLength(255)]
        public string Visibility { get; set; }
    }
}
