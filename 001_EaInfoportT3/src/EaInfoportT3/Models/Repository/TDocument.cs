/*
 * Entity Framework Core maps each t_document row onto this class, including both a text body and a
 * binary body per row.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.Repository
{
    /// <summary>
    /// Maps to table t_document of the EA repository.
    /// </summary>
    [Serializable, Table("t_document")]
    public class TDocument : CloneableObject
    {
        /// <summary>
        /// The key is a string of at most 40 characters. Nothing generates it, so the caller must
        /// set it before the row is added.
        /// </summary>
        [Key, Column("DocID"), MaxLength(40)]
        public string DocId { get; set; }

        [MaxLength(100)]
        public string DocName { get; set; }

        public string Notes { get; set; }

        [MaxLength(255)]
        public string Style { get; set; }

        [Column("ElementID"), MaxLength(40)]
        public string ElementId { get; set; }

        [MaxLength(50)]
        public string ElementType { get; set; }

        /// <summary>
        /// StrContent and BinContent carry no MaxLength, so EF Core leaves their column size
        /// unbounded. A row may fill either, both or neither.
        /// </summary>
        public string StrContent { get; set; }

        public byte[] BinContent { get; set; }

        [MaxLength(100)]
        public string DocType { get; set; }

        [MaxLength(255)]
        public string Author { get; set; }

        [MaxLength(50)]
        public string Version { get; set; }

        public int? IsActive { get; set; }

        public int? Sequence { get; set; }

        /// <summary>
        /// DocDate is nullable, so a row may carry no date.
        /// </summary>
        public DateTime? DocDate { get; set; }
    }
}
