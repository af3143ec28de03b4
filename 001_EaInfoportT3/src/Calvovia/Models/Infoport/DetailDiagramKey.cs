using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Calvovia.Models.Infoport
{
    /// <summary>
    /// Access key that opens one diagram of a repository without signing in.
    /// </summary>
    [Table("detail_diagram_key")]
    public class DetailDiagramKey
    {
        public int ID { get; set; }
        public string Guid { get; set; }
        public string Key { get; set; }
        public int RepositoryId { get; set; }
        public DateTime AuthorizeTimestamp { get; set; }

        [NotMapped]
        public string ArtefactName { get; set; }
    }
}
