namespace Calvovia.Models.Audit
{
    /// <summary>
    /// Object Class Audit Type, i.e. the action that occurred on an object.
    /// </summary>
    public enum AuditType
    {
        /// <summary>
        /// The numbers are explicit so stored audit rows keep their meaning if members are
        /// reordered.
        /// </summary>
        None = 0,
        Create = 1,
        Update = 2,
        Delete = 3
    };
}
