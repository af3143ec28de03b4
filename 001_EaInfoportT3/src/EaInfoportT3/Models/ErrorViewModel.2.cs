namespace EaInfoportT3.Models
{
    /// <summary>
    /// Hande error display layout, with or withoud id
    /// </summary>
    public class ErrorViewModel
    {
        public string RequestId { get; set; }

        /// <summary>
        /// True only when RequestId has some text.
        /// </summary>
        public bool ShowRequestId => !string.IsNullOrEmpty(RequestId);
    }
}
