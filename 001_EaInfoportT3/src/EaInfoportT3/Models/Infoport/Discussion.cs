using System;
using Calvovia.AspNetCore.Identity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Calvovia.Models.Publication;

namespace EaInfoportT3.Models.Infoport
{
    /// <summary>
    /// Threaded comment; a row with a ParentID answers another row.
    /// </summary>
    [Table("Discussions")]
    public class Discussion
    {
        [Key]
        public int ID { get; set; }

        /// <summary>
        /// “Parent” id
        /// </summary>
        [Column("ParentID")]
        public int? ParentID { get; set; }

        /// <summary>
        /// Intern reference til forsiden af kommentarlisten (“Parent”)
        /// </summary>
        public Discussion Parent { get; set; }

        /// <summary>
        /// Oprettelsestidspunkt
        /// </summary>
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// Intern reference til brugeren som har oprettet kommentaren
        /// </summary>
        public ApplicationUser CreatedUser { get; set; }
        /// <summary>
        /// Foreign key column for CreatedUser; both must point at the same user.
        /// </summary>
        [Column("CreatedUserId")]
        public string CreatedUserId { get; set; }

        /// <summary>
        /// Sidste modificeringstidspunkt
        /// </summary>
        public DateTime ModifiedDate { get; set; }

        /// <summary>
        /// Intern reference til brugeren som har modificeret kommentaren sidst
        /// </summary>
        public ApplicationUser ModifiedUser { get; set; }

        /// <summary>
        /// Foreign key column for ModifiedUser.
        /// </summary>
        [Column("ModifiedUserId")]
        public string ModifiedUserId { get; set; }

        /// <summary>
        /// Intern reference til den publikation som kommentaren refererer til.
        /// </summary>
        public Envelope Publication { get; set; }

        /// <summary>
        /// Nullable, so a discussion may exist without a publication.
        /// </summary>
        [Column("PublicationID")]
        public int? PublicationID { get; set; }

        public string DiscussionText { get; set; }

        /// <summary>
        /// Stored as byte, so values range from 0 to 255.
        /// </summary>
        public byte Priority { get; set; }

        public byte Status { get; set; }

        /// <summary>
        /// kun angiv at Kommentaren er slettet, men slet den ikke!.
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Computed for the view and never stored.
        /// </summary>
        [NotMapped]
        public bool IsEditable { get; set; }

        /// <summary>
        /// Computed for the view and never stored.
        /// </summary>
        [NotMapped]
        public int NumberOfPosts { get; set; }
    }
}
