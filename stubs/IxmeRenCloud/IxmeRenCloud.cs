// Stand-in for the IxmeRen cloud's upload service (web.vendor.example/{instanta}/api/UploadFirma, used by
// IxmeRen.Cloud.API.UploadFirma). On 127.0.0.1 only: it takes the multipart upload, keeps the file and the
// text fields in memory and answers the JSON TaskResult {"Success":true,"Message":"..."}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Stubs
{
    public class IxmeRenCloud : HttpStub
    {
        public class Upload
        {
            public string Instanta = "";
            public string FileName = "";
            public byte[] File = new byte[0];
            public Dictionary<string, string> Fields = new Dictionary<string, string>();
        }

        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        private readonly List<Upload> _uploads = new List<Upload>();

        /// <summary>Time the reply waits after the upload is read (to cancel during an upload).</summary>
        public int DelayMs { get; set; }

        public IxmeRenCloud(int port)
        {
            Start("http://127.0.0.1:" + port + "/");
        }

        public List<Upload> Uploads
        {
            get { lock (_uploads) return new List<Upload>(_uploads); }
        }

        protected override void Serve(HttpListenerContext context)
        {
            // Each upload on its own thread, so one that waits does not hold the next.
            new Thread(() => Receive(context)) { IsBackground = true }.Start();
        }

        private void Receive(HttpListenerContext context)
        {
            try
            {
                Match path = Regex.Match(context.Request.Url.AbsolutePath, "^/([^/]+)/api/UploadFirma$");
                if (context.Request.HttpMethod != "POST" || !path.Success)
                {
                    Reply(context, 404, "Not found");
                    return;
                }
                string boundary = Regex.Match(context.Request.ContentType ?? "", "boundary=\"?([^\";]+)\"?").Groups[1].Value;
                MemoryStream body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                Upload upload = Parse(Latin1.GetString(body.ToArray()), boundary);
                upload.Instanta = path.Groups[1].Value;
                lock (_uploads) _uploads.Add(upload);

                Thread.Sleep(DelayMs);
                Reply(context, 200, "{\"Success\":true,\"Message\":\"" + Escape("Baza de date " + upload.FileName + " a firmei " + upload.Fields["nume"] + " a fost primita (" + upload.File.Length + " octeti)") + "\"}");
            }
            catch (Exception ex)
            {
                try { Reply(context, 500, "{\"Success\":false,\"Message\":\"" + Escape(ex.Message) + "\"}"); }
                catch (Exception) { }
            }
        }

        /// <summary>The body is read as Latin-1 so each char is one byte of the file.</summary>
        private static Upload Parse(string body, string boundary)
        {
            Upload upload = new Upload();
            foreach (string part in body.Split(new[] { "--" + boundary }, StringSplitOptions.None))
            {
                int headersEnd = part.IndexOf("\r\n\r\n");
                if (headersEnd < 0)
                    continue;
                string headers = part.Substring(0, headersEnd);
                string content = part.Substring(headersEnd + 4);
                if (content.EndsWith("\r\n"))
                    content = content.Substring(0, content.Length - 2);
                string name = Regex.Match(headers, "[;:]\\s*name=\"?([^\";\\r\\n]*)\"?").Groups[1].Value;
                Match fileName = Regex.Match(headers, "[;:]\\s*filename=\"?([^\";\\r\\n]*)\"?");
                if (fileName.Success)
                {
                    upload.FileName = fileName.Groups[1].Value;
                    upload.File = Latin1.GetBytes(content);
                    upload.Fields[name] = upload.FileName;
                }
                else
                    upload.Fields[name] = Encoding.UTF8.GetString(Latin1.GetBytes(content));
            }
            return upload;
        }

        private static void Reply(HttpListenerContext context, int status, string json)
        {
            Reply(context, status, status == 404 ? "text/plain" : "application/json", Encoding.UTF8.GetBytes(json));
        }
    }
}
