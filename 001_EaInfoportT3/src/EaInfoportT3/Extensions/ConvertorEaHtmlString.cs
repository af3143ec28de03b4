/*
 * Converts note text between a plain form with CRLF line breaks and an HTML form with <br> breaks,
 * in both directions. EaStringToHtmlString first decodes entities, strips script content and
 * on-event attributes, and rewrites $inet and repository-object links. It then collapses list
 * markup, turns each line's leading spaces into non-breaking spaces and joins the lines with <br>.
 * HtmlStringToEaString goes back the other way: div wrappers and <br> become CRLF, non-breaking
 * spaces become spaces, and list markup gets its line breaks and tabs again. Each Simplify step is
 * undone by the Decorate step of the same pair, and the Decorate steps are applied in reverse
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace EaInfoportT3.Extensions
{
    public static class ConvertorEaHtmlString
    {
        public static string EaStringToHtmlString(this string text)
        {
            // Null, empty or whitespace-only input is returned as it is, so null never reaches the
            // regex calls.
            if (string.IsNullOrWhiteSpace(text)) return text;

            // Decoding runs first so that tags written as entities, e.g. &amp;lt;script&amp;gt;,
            // are already real tags when SanitizeScript and the link rewrites search for them.
            text = UnescapeDoubleEncodedHtml(text);
            text = SanitizeScript(text);
            text = RemoveInet(text);
            text = RemoveEaObjects(text);

            // Nejprve shora
            text = Simplify_ul_li(text);
            // List tags are collapsed, openings first, before the newline split below; otherwise
            // the CRLF and tab between e.g. <ul> and <li> would each become a <br> inside the
            // list.
            text = Simplify_ol_li(text);
            text = Simplify_li_li(text);
            text = Simplify_li_ul(text);
            text = Simplify_li_ol(text);

            // Splits on \n, turns the leading spaces of each line (after any leading <b>, <i>,
            // <u>) into non-breaking spaces, and rejoins with <br>; e.g. "a\r\n  b" becomes
            // "a<br>" followed by two U+00A0 and "b".
            text = SplitEaLines(text)
                .Replace_32_160()
                .JoinHtmlLines();

            text = Add_div(text);

            return text;
        }

        /// <summary>
        /// Opakovaně (nejvýše pětkrát) dekóduje HTML entity, dokud text obsahuje
        /// zakódované znaky a dekódování jej ještě mění.
        /// </summary>
        private static string UnescapeDoubleEncodedHtml(this string text)
        {
            var entities = new[] { "&amp;lt;", "&amp;gt;", "&amp;quot;", "&lt;", "&gt;", "&quot;" };

            // Example: &amp;lt;b&amp;gt; decodes to &lt;b&gt; in round one and to <b> in round
            // two, after which no encoded form is left and the loop ends.
            for (var round = 0; round < 5 && entities.Any(e => text.Contains(e, System.StringComparison.OrdinalIgnoreCase)); round++)
            {
                var decoded = WebUtility.HtmlDecode(text);
                // A round that leaves the text unchanged ends the loop early, so entities the
                // decoder does not alter do not use up the remaining rounds.
                if (decoded == text)
                    break;
                text = decoded;
            }

            return text;
        }

        /// <summary>
        /// Mirrors the layout steps of EaStringToHtmlString in reverse order.
        /// </summary>
        public static string HtmlStringToEaString(this string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return text;

            // Div wrappers are turned into <br> first, so the split that follows treats
            // div-separated and <br>-separated lines the same way.
            text = text.Remove_div();
            text = text
                .SplitHtmlLines()
                .JoinEaLines()
                .Replace_160_32();

            // Closing list tags are decorated first, then </li><li>, then the openings, which is
            // the reverse of the Simplify order.
            text = text.Decorate_li_ol();
            text = text.Decorate_li_ul();
            text = text.Decorate_li_li();
            text = text.Decorate_ol_li();
            text = text.Decorate_ul_li();

            return text;
        }

        public static string SanitizeScript(this string text)
        {
            // Removes a whole script block including its content; Singleline lets the lazy .*?
            // span several lines, and IgnoreCase also catches upper-case tags.
            text = Regex.Replace(text, @"<\s*script.*?<\s*\/\s*script\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // After the paired blocks are gone, any closing or opening script tag that was left on
            // its own is removed separately.
            text = Regex.Replace(text, @"<\s*\/\s*script\s*>", "", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<\s*\s*script[^>]*>", "", RegexOptions.IgnoreCase);
            // Drops attributes whose names start with "on", together with their quoted or bare
            // value, e.g. <a onclick="x()" href=...> becomes <a href=...>; the lookbehind limits
            // matches to text after a < with no > in between, that is, inside a tag.
            text = Regex.Replace(text, @"[\s/]+on\w+\s*=(?<=<[^>]*)\s*(""[^""]*""|'[^']*'|[^\s>]+)", "", RegexOptions.IgnoreCase);
            return text;
        }

        public static string RemoveInet(this string text)
        {
            text = Regex.Replace(text, @"(?<href>[href\s*=\s*""]?)(?<inet>\$inet:\/\/)(?<protocol>[a-z]+:\/\/)", @"${href}${protocol}");
            text = Regex.Replace(text, @"(?<href>[href\s*=\s*""]?)(?<inet>\$inet:\/\/)(?<www>[www\.]?)", @"${href}http://${www}");
            text = Regex.Replace(text, @"(?<href>href\s*=\s*"")(?!<protocol>[a-z]+:\/\/)(?<www>www\.)", @"${href}http://${www}");
            // Every href=" in the text gets target="_blank" placed before it, so every link opens
            // in a new window, including the links that RemoveEaObjects rewrites afterwards.
            text = Regex.Replace(text, @"(?<href>href\s*=\s*"")", @"target=""_blank"" ${href}");
            return text;
        }

        public static string RemoveEaObjects(this string text)
        {
            if (text.Contains("$element://"))
            {
                text = Regex.Replace(text, @"(?<href>[href\s*=""\s*""]?)(?<inet>\$element:\/\/)", @"""./Repository?guid=");
            }
            if (text.Contains("$diagram://"))
            {
                text = Regex.Replace(text, @"(?<href>[href\s*=""\s*""]?)(?<inet>\$diagram:\/\/)", @"""./Repository?guid=");
            }
            if (text.Contains("$package://"))
            {
                text = Regex.Replace(text, @"(?<href>[href\s*=""\s*""]?)(?<inet>\$package:\/\/)", @"""./Repository?guid=");
            }
            if (text.Contains("$feature://"))
            {
                text = Regex.Replace(text, @"(?<href>[href\s*=""\s*""]?)(?<inet>\$feature:\/\/)", @"""./Repository?guid=");
            }

            return text;
        }

        #region Simplify
        private static string Simplify_ul_li(this string text)
        {
            // Removes the exact CRLF and tab that put the first item on its own line; any other
            // whitespace between these tags is left untouched.
            text = text.Replace("<ul>\r\n\t<li>", @"<ul><li>");
            return text;
        }

        private static string Simplify_ol_li(this string text)
        {
            text = text.Replace("<ol>\r\n\t<li>", @"<ol><li>");
            return text;
        }

        private static string Simplify_li_li(this string text)
        {
            text = text.Replace("</li>\r\n\t<li>", @"</li><li>");
            return text;
        }

        private static string Simplify_li_ul(this string text)
        {
            // Unlike the ol pair, this step also consumes the CRLF after </ul>, and Decorate_li_ul
            // puts that CRLF back.
            text = text.Replace("</li>\r\n</ul>\r\n", @"</li></ul>");
            return text;
        }

        private static string Simplify_li_ol(this string text)
        {
            text = text.Replace("</li>\r\n</ol>", @"</li></ol>");
            return text;
        }

        private static string Decorate_ul_li(this string text)
        {
            text = text.Replace("<ul><li>", "<ul>\r\n\t<li>");
            return text;
        }

        private static string Decorate_ol_li(this string text)
        {
            text = text.Replace("<ol><li>", "<ol>\r\n\t<li>");
            return text;
        }

        private static string Decorate_li_li(this string text)
        {
            text = text.Replace("</li><li>", "</li>\r\n\t<li>");
            return text;
        }

        private static string Decorate_li_ul(this string text)
        {
            text = text.Replace("</li></ul>", "</li>\r\n</ul>\r\n");
            return text;
        }

        private static string Decorate_li_ol(this string text)
        {
            text = text.Replace("</li></ol>", "</li>\r\n</ol>");
            return text;
        }
        #endregion

        private static List<string> SplitEaLines(this string text)
        {
            // Trimming the trailing \r after splitting on \n accepts both CRLF and bare LF line
            // ends; empty lines are kept as empty entries.
            var lines = text.Split('\n').Select(l => l.TrimEnd('\r')).ToList();
            return lines;
        }

        private static List<string> SplitHtmlLines(this string text)
        {
            // Only the exact lowercase <br> splits, so <br/> or <BR> stay inside a line; empty
            // entries are kept, so <br><br> yields an empty line.
            var lines = text.Split(new[] { "<br>" }, System.StringSplitOptions.None).ToList();
            return lines;
        }

        public static string JoinHtmlLines(this List<string> lines)
        {
            var text = string.Join("<br>", lines);
            return text;
        }

        public static string JoinEaLines(this List<string> lines)
        {
            var text = string.Join("\r\n", lines);
            return text;
        }

        private static List<string> Replace_32_160(this List<string> lines)
        {
            lines = lines.Select(l => l.Replace_32_160()).ToList();
            return lines;
        }

        private static string Replace_32_160(this string text)
        {
            // Empty lines are returned early, which keeps the Substring calls below within range.
            if (string.IsNullOrEmpty(text)) return text;

            // Skips any leading run of <b>, <i> and <u> tags, in any order and repeated, e.g. past
            // "<b><i>" in "<b><i>  x", so the indentation after them is still found.
            var i = 0;
            bool change;
            do
            {
                change = false;
                if (text.Substring(i).StartsWith("<b>"))
                {
                    i += "<b>".Length;
                    change = true;
                }

                if (text.Substring(i).StartsWith("<i>"))
                {
                    i += "<i>".Length;
                    change = true;
                }

                if (text.Substring(i).StartsWith("<u>"))
                {
                    i += "<u>".Length;
                    change = true;
                }

            } while (change);

            // Each space from that point is replaced by U+00A0 until the first other character;
            // e.g. "<b>  x y" keeps "<b>", turns the two spaces into non-breaking ones, and leaves
            // the space between x and y as it is.
            for (; i < text.Length && text[i] == ' '; i++)
                text = text.Substring(0, i) + "\u00A0" + text.Substring(i + 1);

            return text;
        }

        private static string Replace_160_32(this string text)
        {
            // Every U+00A0 in the text is replaced, not only the ones at line starts, so a
            // non-breaking space inside a line also comes back as a plain space.
            text = text.Replace('\u00A0', ' ');

            return text;
        }

        public static string Add_div(this string text)
        {
            return text;
        }

        private static string Remove_div(this string text)
        {
            // Text that does not start with <div> gets </div><div> at its first <div>, so the text
            // before it becomes its own line; e.g. "a<div>b</div>" becomes "a</div><div>b</div>",
            // then "a</div><div>b", then "a<br>b".
            if (text.StartsWith("<div>"))
                text = text.Remove(0, "<div>".Length);
            else
                text = text.ReplaceFirst("<div>", "</div><div>");

            if (text.EndsWith("</div>"))
                text = text.Remove(text.Length - "</div>".Length);

            // An empty line written as <div><br></div> is first reduced to an empty div, so it
            // yields one break rather than two; e.g. "a</div><div><br></div><div>b" ends as
            // "a<br><br>b", which is a, a blank line, then b.
            text = text.Replace("<div><br></div>", "<div></div>");
            text = text.Replace("</div><div>", "<br>");
            text = text.Replace("<div>", "<br>");
            text = text.Replace("</div>", "<br>");

            return text;
        }

        public static string ReplaceFirst(this string text, string search, string replace)
        {
            // Returns text unchanged when search does not occur; otherwise only the first
            // occurrence is replaced.
            int pos = text.IndexOf(search);
            if (pos < 0)
            {
                return text;
            }
            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }

        public static string ReplaceLast(this string text, string search, string replace)
        {
            // Same approach as ReplaceFirst, but for the last occurrence.
            int pos = text.LastIndexOf(search);
            if (pos < 0)
            {
                return text;
            }
            return text.Remove(pos, search.Length).Insert(pos, replace);
        }

        public static string TextAreaToDiv(this string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return text;

            // Only CRLF pairs become <br />; a bare \n is left in place.
            var sb = text.Replace("\r\n", "<br />");

            return sb;
        }

    }
}
