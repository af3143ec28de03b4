/*
 * Entity stored in the VisitedDetails table that ties a user and a repository to an item
 * identified by kind and Guid, with a time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Infoport;

namespace EaInfoportT3.Models.Infoport
{
    [Table("VisitedDetails")]
    public class VisitedDetail
    {
        [Key] public int ID { get; set; }
        [Required] public string UserId { get; set; }
        [Required] public ApplicationUser User { get; set; }

        [Required] public DetailKind DetailKind { get; set; }

        [Display(Name = "Guid")]
        [Required] public string Guid { get; set; }

        /// <summary>
        /// A non-nullable int, so every row needs a repository.
        /// </summary>
        public int RepositoryId { get; set; }
        [Required] public Calvovia.AspNetCore.Identity.Repository Repository { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value is saved as DateTime.MinValue.
        /// </summary>
        [Display(Name = "VisitTimestamp")] public DateTime VisitTimestamp { get; set; }
    }
}
