using System.Net;
using System.Text.RegularExpressions;

namespace DorvoRix.Helpers
{
    /// <summary>
    /// Turns HTML from the server into plain text for labels.
    /// </summary>
    public static class HTMLhelper
    {
        private static readonly Regex LineBreaks = new Regex(@"<br\s*/?>|</p\s*>|</div\s*>|</li\s*>|</h[1-6]\s*>", RegexOptions.IgnoreCase);
        private static readonly Regex Tags = new Regex(@"<[^>]*>");

        /// <summary>
        /// Line breaks and the ends of paragraphs, divisions, list items and headings become new
        /// lines, other tags are dropped, entities such as &amp;amp; are decoded, and the result is
        /// trimmed.
        /// Null gives "".
        /// </summary>
        public static string RemoveHTML(string html)
        {
            if (string.IsNullOrEmpty(html))
                return string.Empty;

            var text = LineBreaks.Replace(html, "\n");
            text = Tags.Replace(text, string.Empty);
            return WebUtility.HtmlDecode(text).Trim();
        }
    }
}
