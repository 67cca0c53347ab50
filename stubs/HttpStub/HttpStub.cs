// Base of the HTTP stand-ins in stubs/ (ANAF, VIES, payment gateway, MFinante, IxmeRen, file server): an
// HttpListener on 127.0.0.1 that hands each request to Serve on one background thread; a request whose Serve
// fails is answered 500 with the error's message.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;

namespace Stubs
{
    public abstract class HttpStub : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        protected void Start(string prefix)
        {
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        protected abstract void Serve(HttpListenerContext context);

        private void Listen()
        {
            try
            {
                while (_listener.IsListening)
                {
                    // Requests are served one after another on this thread. GetContext is called
                    // again only after Serve returns, so a slow Serve holds back every later
                    // request unless it passes the request to a thread of its own, as IxmeRenCloud
                    // does.
                    HttpListenerContext context = _listener.GetContext();
                    try { Serve(context); }
                    catch (Exception ex)
                    {
                        try { Reply(context, 500, "text/plain", ex.Message); }
                        catch (Exception) { }
                    }
                }
            }
            catch (HttpListenerException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }

        internal static void Reply(HttpListenerContext context, int status, string contentType, string text)
        {
            Reply(context, status, contentType + "; charset=utf-8", Encoding.UTF8.GetBytes(text));
        }

        internal static void Reply(HttpListenerContext context, int status, string contentType, byte[] bytes)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        internal static Dictionary<string, string> ParseForm(string body)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                form[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return form;
        }

        /// <summary>Text put inside a JSON string.</summary>
        internal static string Escape(string text)
        {
            return (text ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "");
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
