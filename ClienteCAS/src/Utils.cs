/*
 * Helpers of the keyword client: reading the address typed in the form, fetching that page over
 * HTTP into a Chars and turning its HTML into plain text. Html2Text first drops the blocks whose
 * content is never text (scripts, styles, comments), then strips the tags in the Chars' own buffer
 * with Html.SimpleStripTag and decodes the entities with Html.HtmlDecode.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

using LorviTro.Col;
using LorviTro.Txt;

namespace ClienteCAS
{
    /// <summary>
    /// Address, download and HTML helpers used by Form1.
    /// </summary>
    public static class Utils
    {
        /// <summary>Milliseconds a page download may take.</summary>
        const int TimeOut = 30000;

        /// <summary>
        /// Reads `text` as an absolute http or https address. A text without scheme ("www.x.com/a")
        /// is taken as http.
        /// </summary>
        /// <returns>The address, or null when the text is not an absolute http(s) address.</returns>
        public static Uri GetUri(string text)
        {
            if (text == null) return null;
            text = text.Trim();
            if (text.Length == 0) return null;
            if (text.IndexOf("://", StringComparison.Ordinal) == -1) text = "http://" + text;
            Uri uri;
            if (!Uri.TryCreate(text, UriKind.Absolute, out uri)) return null;
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) return null;
            if (uri.Host.Length == 0) return null;
            return uri;
        }

        /// <summary>
        /// Fetches the page at `uri` over HTTP and returns its text, decoded with the charset the
        /// server declares (UTF-8 when it declares none, or a byte order mark's).
        /// </summary>
        /// <returns>The page text, or null when the request fails.</returns>
        public static Chars GetQuery(Uri uri)
        {
            if (uri == null) return null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                request.Timeout = TimeOut;
                request.UserAgent = "ClienteCAS";
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (StreamReader reader = new StreamReader(stream, GetEncoding(response.ContentType), true))
                    return new Chars(reader.ReadToEnd());
            }
            catch (WebException) { return null; }
            catch (IOException) { return null; }
            catch (NotSupportedException) { return null; }
        }

        /// <summary>
        /// The encoding named by the charset of `contentType`, or UTF-8 when it names none or an
        /// unknown one (HttpWebResponse.CharacterSet would give ISO-8859-1 for a missing charset).
        /// </summary>
        static Encoding GetEncoding(string contentType)
        {
            int i = contentType == null ? -1 : contentType.IndexOf("charset=", StringComparison.OrdinalIgnoreCase);
            if (i != -1)
            {
                try { return Encoding.GetEncoding(contentType.Substring(i + 8).Split(';')[0].Trim('"', '\'', ' ')); }
                catch (ArgumentException) { }
            }
            return new UTF8Encoding(false);
        }

        /// <summary>
        /// Turns the HTML held in `str` into plain text, in place: removes scripts, styles and
        /// comments, replaces each tag with a space, decodes the entities ("&amp;amp;" => '&amp;')
        /// and folds the runs of blanks.
        /// </summary>
        public static unsafe void Html2Text(Chars str)
        {
            if (str == null || str.Length == 0) return;
            string html = RemoveBlocks(str.ToString());
            str.Clear();
            str.Append(html);
            if (str.Length != 0)
            {
                // The stripped text is never longer than the source, so it is written over it.
                fixed (char* p = str.Array)
                    str.Length = Html.SimpleStripTag(p, str.Length, p, ' ');
            }
            // Entities are decoded only after the tags are gone, so a decoded '<' stays text.
            string text = Html.HtmlDecode(str.ToString(), true).Trim();
            str.Clear();
            str.Append(text);
        }

        /// <summary>The parts of a page dropped whole: opening text and closing text.</summary>
        static readonly string[][] Blocks =
        {
            new[] { "<!--", "-->" },
            new[] { "<script", "</script>" },
            new[] { "<style", "</style>" },
            new[] { "<noscript", "</noscript>" },
        };

        /// <summary>Removes every comment, script, style and noscript block of `html` (an unclosed one runs to the end).</summary>
        static string RemoveBlocks(string html)
        {
            StringBuilder sb = null;
            int copied = 0, i = 0;
            while (i < html.Length)
            {
                int start = -1, which = -1;
                for (int b = 0; b < Blocks.Length; b++)
                {
                    int k = html.IndexOf(Blocks[b][0], i, StringComparison.OrdinalIgnoreCase);
                    if (k != -1 && (start == -1 || k < start)) { start = k; which = b; }
                }
                if (start == -1) break;
                // "<scripts>" or "<styled>" are not the blocks looked for.
                int after = start + Blocks[which][0].Length;
                if (which != 0 && after < html.Length && char.IsLetterOrDigit(html[after])) { i = after; continue; }
                int end = html.IndexOf(Blocks[which][1], after, StringComparison.OrdinalIgnoreCase);
                end = end == -1 ? html.Length : end + Blocks[which][1].Length;
                if (sb == null) sb = new StringBuilder(html.Length);
                sb.Append(html, copied, start - copied).Append(' ');
                copied = i = end;
            }
            if (sb == null) return html;
            sb.Append(html, copied, html.Length - copied);
            return sb.ToString();
        }
    }
}
