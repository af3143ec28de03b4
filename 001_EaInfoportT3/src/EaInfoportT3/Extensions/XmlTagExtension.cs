namespace EaInfoportT3.Extensions
{
    public static class XmlTagExtension
    {
        /// <summary>
        /// The text between &lt;tag&gt; and &lt;/tag&gt;, or null when the tag is not there.
        /// </summary>
        public static string GetXmlTagValue(this string text, string tag)
        {
            if (string.IsNullOrEmpty(text)) return null;
            var open = "<" + tag + ">";
            var start = text.IndexOf(open, System.StringComparison.Ordinal);
            if (start < 0) return null;
            start += open.Length;
            var end = text.IndexOf("</" + tag + ">", start, System.StringComparison.Ordinal);
            return end < 0 ? null : text.Substring(start, end - start);
        }
    }
}
