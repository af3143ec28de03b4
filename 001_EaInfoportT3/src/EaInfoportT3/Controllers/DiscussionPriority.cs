namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// Stupanj prioriteta rješavanja teme
    /// </summary>
    public enum DiscussionPriority
    {
        /// <summary>
        /// None is zero, so a discussion with no priority set reads as None.
        /// </summary>
        None,
        Low,
        Medium,
        High
    }
}
