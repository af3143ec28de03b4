namespace EaInfoportT3.AuditLog
{
    public class AuditServiceOptions
    {
        /// <summary>
        /// Folder under the web root of the per-repository audit files.
        /// </summary>
        public string RelativeAuditPath { get; set; } = "audit";
    }
}
