using System.Text.Encodings.Web;
using System.Text.Json;

namespace EaInfoportT3.Extensions
{
    /// <summary>
    /// Shared System.Text.Json options.
    /// </summary>
    public static class JsonDefaults
    {
        /// <summary>
        /// Plain options for values the portal writes and reads back itself (table state, logs).
        /// </summary>
        public static JsonSerializerOptions Default { get; } = new JsonSerializerOptions();

        /// <summary>
        /// Audit entries keep their text readable in the log (no \u escapes).
        /// </summary>
        public static JsonSerializerOptions Audit { get; } = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        /// <summary>
        /// JSON written raw into a page's script escapes the HTML-sensitive characters.
        /// </summary>
        public static JsonSerializerOptions HtmlEmbedded { get; } = new JsonSerializerOptions { Encoder = JavaScriptEncoder.Default };
    }
}
