/*
 * Maps one row of the RepositoryViewArtefacts table: an artefact, found by its Guid string and a
 * DetailKind, placed at an integer Position inside one RepositoryView.
 */
using Calvovia.Models.Infoport;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EaInfoportT3.Models.RepoView
{
    [Serializable]
    [Table("RepositoryViewArtefacts")]
    public class RepositoryViewArtefact
    {
        [Key]
        public int ID { get; set; }

        [Required]
        public RepositoryView RepositoryView { get; set; }
        /// <summary>
        /// Under Entity Framework's naming convention, this holds the foreign key for the
        /// RepositoryView navigation above.
        /// </summary>
        public int RepositoryViewId { get; set; }

        [Required]
        public DetailKind DetailKind { get; set; }

        [Display(Name = "Guid")]
        [Required]
        public string Guid { get; set; }

        public int Position { get; set; }
    }
}
