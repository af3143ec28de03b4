using System;

namespace Calvovia.Models.Audit
{
    /// <summary>
    /// One audited change of a table row; the values, keys and columns are JSON text.
    /// </summary>
    public class Audit
    {
        public string UserId { get; set; }
        public int RepoId { get; set; }
        public string Type { get; set; }
        public string TableName { get; set; }
        public DateTime DateTime { get; set; }
        public string OldValues { get; set; }
        public string NewValues { get; set; }
        public string AffectedColumns { get; set; }
        public string PrimaryKey { get; set; }
    }
}
