/*
 * TermService: a local stand-in for the term-extraction web service that ClienteCAS posts to
 * ("Generar Claves!"), which can no longer be reached. It listens on 127.0.0.1 (port from the first
 * argument, 8089 by default) with HttpListener, takes the same form fields (`appid`, `context` and
 * the optional `query`), sent as a urlencoded POST body, and answers with
 * an XML result set (`ResultSet` holding one `Result` element per term, with its inline schema) that
 * DataSet.ReadXml loads as one table whose first column is the term.
 * The terms are worked out from the posted text: the query phrase and the query words that occur in
 * the text come first, then the most frequent words of the text that are not stop words (a small
 * Spanish and English list), at most 20 terms.
 * Usage: mono TermService.exe [port]   then point ClienteCAS at
 * http://127.0.0.1:PORT/ContentAnalysisService/V1/termExtraction
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace TermService
{
    /// <summary>The HTTP loop of the stand-in service.</summary>
    public static class Program
    {
        /// <summary>Port used when none is given.</summary>
        const int DefaultPort = 8089;

        /// <summary>Largest number of terms returned, as the original service did.</summary>
        const int MaxTerms = 20;

        public static int Main(string[] args)
        {
            int port = DefaultPort;
            if (args.Length > 0 && (!int.TryParse(args[0], NumberStyles.None, CultureInfo.InvariantCulture, out port) || port < 1 || port > 65535))
            {
                Console.Error.WriteLine("usage: TermService [port]   (port 1-65535, default " + DefaultPort + ")");
                return 2;
            }
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port.ToString(CultureInfo.InvariantCulture) + "/");
            listener.Start();
            Console.WriteLine("TermService listening on http://127.0.0.1:" + port + "/ContentAnalysisService/V1/termExtraction");
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (HttpListenerException) { break; }
                try { Handle(ctx); }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("error: " + ex.Message);
                    try { Reply(ctx.Response, 500, ErrorXml("internal error")); } catch { }
                }
            }
            return 0;
        }

        /// <summary>Answers one request: reads the form fields, checks them and writes the term set.</summary>
        static void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            if (req.HttpMethod != "POST")
            {
                Reply(ctx.Response, 405, ErrorXml("only POST is accepted"));
                return;
            }
            string form;
            using (var reader = new StreamReader(req.InputStream, Encoding.UTF8))
                form = reader.ReadToEnd();
            Dictionary<string, string> fields = ParseForm(form);
            fields.TryGetValue("appid", out string appid);
            fields.TryGetValue("context", out string context);
            fields.TryGetValue("query", out string query);
            if (string.IsNullOrWhiteSpace(appid))
            {
                Reply(ctx.Response, 400, ErrorXml("missing appid"));
                return;
            }
            if (string.IsNullOrWhiteSpace(context))
            {
                Reply(ctx.Response, 400, ErrorXml("missing context"));
                return;
            }
            List<string> terms = Extract(context, query);
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + req.HttpMethod + " " + req.Url.AbsolutePath + ": " + context.Length + " chars -> " + terms.Count + " terms");
            Reply(ctx.Response, 200, ResultXml(terms));
        }

        /// <summary>Splits an application/x-www-form-urlencoded text into its fields (the first value of each name wins).</summary>
        static Dictionary<string, string> ParseForm(string form)
        {
            var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in form.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string name = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                string value = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
                if (!fields.ContainsKey(name)) fields[name] = value;
            }
            return fields;
        }

        /// <summary>
        /// Words the extraction leaves out: the commonest Spanish and English function words.
        /// Compared lowercased and without accents, so "según" and "segun" both match.
        /// </summary>
        static readonly HashSet<string> StopWords = new HashSet<string>(
            ("a al algo algun alguna algunas alguno algunos ante antes asi aun aunque bajo bien cada casi como con contra cual cuales cuando de del desde donde dos el ella ellas ello ellos en entre era eran es esa esas ese eso esos esta estaba estan estar estas este esto estos fue fueron ha habia han hasta hay la las le les lo los mas me mi mientras muy nada ni no nos nosotros o otra otras otro otros para pero poco por porque que quien se segun ser si sido sin sobre solo son su sus tambien tan tanto te tiene tienen todo todos tras tu un una unas uno unos usted ya yo " +
             "about after all also an and any are as at be because been before being between both but by can could did do does doing down during each for from further had has have having he her here hers him his how i if in into is it its just me more most my no nor not now of off on once only or other our ours out over own same she should so some such than that the their theirs them then there these they this those through to too under until up very was we were what when where which while who whom why will with would you your yours")
            .Split(' '), StringComparer.Ordinal);

        /// <summary>
        /// Works out the terms of `text`: the query phrase first when the text holds it, then the
        /// query words the text holds, then the remaining words by falling frequency (ties by first
        /// appearance). Stop words, one-letter words and plain numbers are left out.
        /// </summary>
        static List<string> Extract(string text, string query)
        {
            List<string> words = Words(text);
            var counts = new Dictionary<string, int>(StringComparer.Ordinal);
            var first = new Dictionary<string, int>(StringComparer.Ordinal);
            for (int i = 0; i < words.Count; i++)
            {
                string w = words[i];
                if (!IsTerm(w)) continue;
                counts.TryGetValue(w, out int n);
                counts[w] = n + 1;
                if (n == 0) first[w] = i;
            }
            var terms = new List<string>();
            var taken = new HashSet<string>(StringComparer.Ordinal);
            if (!string.IsNullOrWhiteSpace(query))
            {
                List<string> qwords = Words(query);
                // The phrase counts as present when its words follow each other in the text.
                if (qwords.Count > 1 && ContainsRun(words, qwords))
                {
                    string phrase = string.Join(" ", qwords);
                    terms.Add(phrase);
                    taken.Add(phrase);
                }
                foreach (string q in qwords.Where(counts.ContainsKey).Distinct().OrderByDescending(q => counts[q]).ThenBy(q => first[q]))
                    if (terms.Count < MaxTerms && taken.Add(q)) terms.Add(q);
            }
            foreach (string w in counts.Keys.OrderByDescending(w => counts[w]).ThenBy(w => first[w]))
            {
                if (terms.Count >= MaxTerms) break;
                if (taken.Add(w)) terms.Add(w);
            }
            return terms;
        }

        /// <summary>Splits a text into lowercased words: runs of letters and digits, keeping inner '-' and '\''.</summary>
        static List<string> Words(string text)
        {
            var words = new List<string>();
            var sb = new StringBuilder();
            for (int i = 0; i <= text.Length; i++)
            {
                char c = i < text.Length ? text[i] : ' ';
                if (char.IsLetterOrDigit(c))
                    sb.Append(char.ToLowerInvariant(c));
                else if ((c == '-' || c == '\'' || c == '’') && sb.Length > 0 && i + 1 < text.Length && char.IsLetterOrDigit(text[i + 1]))
                    sb.Append(c == '’' ? '\'' : c);
                else if (sb.Length > 0)
                {
                    words.Add(sb.ToString());
                    sb.Clear();
                }
            }
            return words;
        }

        /// <summary>True for a word worth returning: two letters or more, not only digits, not a stop word.</summary>
        static bool IsTerm(string w)
        {
            if (w.Length < 2 || w.All(char.IsDigit)) return false;
            return !StopWords.Contains(w) && !StopWords.Contains(RemoveAccents(w));
        }

        /// <summary>Drops the combining marks, so "también" becomes "tambien".</summary>
        static string RemoveAccents(string w)
        {
            string d = w.Normalize(NormalizationForm.FormD);
            var sb = new StringBuilder(d.Length);
            foreach (char c in d)
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark) sb.Append(c);
            return sb.ToString().Normalize(NormalizationForm.FormC);
        }

        /// <summary>True when `run` appears in `words` as consecutive items.</summary>
        static bool ContainsRun(List<string> words, List<string> run)
        {
            for (int i = 0; i + run.Count <= words.Count; i++)
            {
                int j = 0;
                while (j < run.Count && words[i + j] == run[j]) j++;
                if (j == run.Count) return true;
            }
            return false;
        }

        /// <summary>The result set: `ResultSet` with one `Result` element per term, schema inline so an empty set still loads as a table.</summary>
        static string ResultXml(List<string> terms)
        {
            using (var set = new DataSet("ResultSet"))
            {
                DataTable table = set.Tables.Add("Result");
                DataColumn column = table.Columns.Add("Result", typeof(string));
                // Simple content writes each term as the text of its Result element.
                column.ColumnMapping = MappingType.SimpleContent;
                foreach (string t in terms) table.Rows.Add(t);
                var sw = new Utf8StringWriter();
                set.WriteXml(sw, XmlWriteMode.WriteSchema);
                return sw.ToString();
            }
        }

        /// <summary>An error answer, shaped like the original service's.</summary>
        static string ErrorXml(string message)
        {
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<Error><Message>" + WebUtility.HtmlEncode(message) + "</Message></Error>\n";
        }

        static void Reply(HttpListenerResponse response, int status, string xml)
        {
            byte[] data = new UTF8Encoding(false).GetBytes(xml);
            response.StatusCode = status;
            response.ContentType = "text/xml; charset=utf-8";
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
            response.OutputStream.Close();
        }

        /// <summary>A StringWriter that declares UTF-8 in the XML header.</summary>
        sealed class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding => new UTF8Encoding(false);
        }
    }
}
