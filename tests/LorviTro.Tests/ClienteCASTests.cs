/*
 * Tests the ClienteCAS helpers and form. A local HttpListener serves one HTML page, so fetching
 * and HTML-to-text conversion are checked end to end. URL parsing is checked on empty, incomplete
 * and wrong-scheme input. The form's keyword formatting is driven through reflection on its
 * private fields and click handler.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ClienteCAS;
using Xunit;

namespace LorviTro.Tests
{
    public class ClienteCASTests
    {
        /// <summary>Serves `body` as text/html (no charset) at http://127.0.0.1:port/ once per call, 404 elsewhere.</summary>
        static string Serve(string body, out HttpListener listener)
        {
            // Binding to port 0 makes the system choose a free port, and stopping the probe at
            // once frees that port so HttpListener can take it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            HttpListener l = listener;
            // The serving loop runs on a worker thread until the listener stops; a GetContext that
            // fails, as when the test disposes the listener, ends the task.
            Task.Run(() =>
            {
                while (l.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = l.GetContext(); } catch { return; }
                    byte[] data = Encoding.UTF8.GetBytes(body);
                    // Only /p.html gets the body; any other path gets a 404 with no content, which
                    // is the case the /none request relies on to make GetQuery return null.
                    if (ctx.Request.Url.AbsolutePath != "/p.html") { ctx.Response.StatusCode = 404; data = new byte[0]; }
                    // The content type carries no charset, so the raw UTF-8 ñ in the body checks
                    // that the client still decodes it correctly.
                    ctx.Response.ContentType = "text/html";
                    ctx.Response.OutputStream.Write(data, 0, data.Length);
                    ctx.Response.Close();
                }
            });
            return "127.0.0.1:" + port;
        }

        [Fact]
        public void FetchesPageAsPlainText()
        {
            // The style, script and comment are dropped, the entities are decoded, and the escaped
            // &lt;b&gt; survives as literal "<b>" rather than being stripped as a tag.
            string host = Serve("<html><head><style>p{}</style><script>var a = '<b>';</script></head>" +
                "<body><h1>Caf&eacute; &amp; t&eacute;</h1><!-- x --><p>ma\u00F1ana &lt;b&gt;</p></body></html>", out HttpListener listener);
            using (listener)
            {
                // The form's "Recuperar desde la Web": GetUri, GetQuery, then Html2Text in place.
                var page = Utils.GetQuery(Utils.GetUri(host + "/p.html"));
                // Html2Text changes the object GetQuery returned, and the next line reads the
                // result through ToString.
                Utils.Html2Text(page);
                Assert.Equal("Café & té mañana <b>", page.ToString());
                Assert.Null(Utils.GetQuery(Utils.GetUri("http://" + host + "/none")));
            }
        }

        /// <summary>
        /// The ftp case shows that a well-formed URL with another scheme is refused, not only blank
        /// or incomplete text.
        /// </summary>
        [Fact]
        public void EmptyOrMalformedUrlGivesNoUri()
        {
            // A null Uri is what makes the form show "La Url debe tener un formato correcto!".
            foreach (string text in new[] { "", "  ", "http://", "ftp://127.0.0.1/a" })
                Assert.Null(Utils.GetUri(text));
        }

        [Fact]
        public void FormattingDropsRepeatedAndAbsentKeys()
        {
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            using (var form = new Form1())
            {
                // The form's controls are private fields, so box reaches them by name through
                // reflection with these flags.
                System.Func<string, System.Windows.Forms.Control> box = n => (System.Windows.Forms.Control)typeof(Form1).GetField(n, flags).GetValue(form);
                box("texto").Text = "El café de Colombia es suave. Colombia exporta café.";
                // The input mixes separators, repeats "café", repeats "Colombia" in another case
                // with a leading blank, and includes "zzz", which is absent from the text. Each
                // kept key appears once, in first-seen order, joined by commas.
                box("resultado").Text = "colombia,café,suave,zzz,café, Colombia;suave|exporta";
                typeof(Form1).GetMethod("formatear_Click", flags).Invoke(form, new object[] { null, System.EventArgs.Empty });
                Assert.Equal("colombia,café,suave,exporta", box("resultado").Text);
            }
        }
    }
}
