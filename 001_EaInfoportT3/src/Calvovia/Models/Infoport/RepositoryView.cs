using System.ComponentModel.DataAnnotations.Schema;
using Calvovia.AspNetCore.Identity;

namespace Calvovia.Models.Infoport
{
    /// <summary>
    /// A named view of a repository, shared (no user) or a user's own.
    /// </summary>
    [Table("RepositoryViews")]
    public class RepositoryView
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Notes { get; set; }
        public string Color { get; set; }
        public int Position { get; set; }
        public string DefaultDiagramGuid { get; set; }
        public int RepositoryId { get; set; }
        public Repository Repository { get; set; }
        public string UserId { get; set; }
        public ApplicationUser User { get; set; }
    }
}
