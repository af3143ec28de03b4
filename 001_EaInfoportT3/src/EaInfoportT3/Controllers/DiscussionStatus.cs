namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// Status diskusije
    /// </summary>
    public enum DiscussionStatus
    {
        /// <summary>
        /// The names match status codes kept in the repository, pending and closed.
        /// </summary>
        None,
        RS_Pend,
        RS_Clsd,
    }
}
