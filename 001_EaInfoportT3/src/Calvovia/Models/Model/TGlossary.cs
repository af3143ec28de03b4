/*
 * EF Core entity for one glossary entry: a term, its type and its meaning.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EaInfoportT3.Models;

namespace Calvovia.Models.Model
{
    /// <summary>
    /// Maps to table t_glossary of the EA repository.
    /// </summary>
    [Serializable, Table("t_glossary")]
    public class TGlossary : CloneableObject
    {
        [Key, Column("GlossaryID")]
        public int GlossaryID { get; set; }

        /// <summary>
        /// The property names are lower-case but map to the Term, Type and Meaning columns. Term
        /// and Type are limited to 255 characters.
        /// </summary>
        [Column("Term"), MaxLength(255)]
        public string term { get; set; }

        [Column("Type"), MaxLength(255)]
        public string type { get; set; }

        [Column("Meaning")]
        public string meaning { get; set; }
    }
}
