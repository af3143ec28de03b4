using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Calvovia.AspNetCore.Identity;

namespace Calvovia.AspNetCore.NotificationModels
{
    /// <summary>
    /// A user's subscription to the changes of one diagram (GUID) in a repository, with the interval
    /// of its mails; Deleted marks a switched-off subscription.
    /// </summary>
    [Table("NotificationSubscribe")]
    public class NotificationSubscribe
    {
        [Key]
        public int Id { get; set; }

        public Repository Repository { get; set; }
        [Required]
        public int RepositoryId { get; set; }

        public ApplicationUser User { get; set; }
        [Required]
        public string UserId { get; set; }

        [Required]
        [MaxLength(40)]
        public string GUID { get; set; }

        [Required]
        public NotificationInterval NotificationInterval { get; set; }

        [Required]
        public ArtefactType ArtefactType { get; set; }
    }
}
