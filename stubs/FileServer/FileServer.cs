// Stand-in for the download host of ControlLibrary2015.Common.FileDownload (the files FirebirdServerHelper
// fetches from downloads.example/programe/Utils/). A plain HTTP file server on 127.0.0.1 only: GET /<name>
// answers the file of that name from one folder, with its Content-Length; anything else is 404.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Stubs
{
    public class FileServer : HttpStub
    {
        private readonly string _folder;

        public FileServer(int port, string folder)
        {
            _folder = folder;
            BaseUrl = "http://127.0.0.1:" + port + "/";
            Start(BaseUrl);
        }

        public string BaseUrl { get; }

        protected override void Serve(HttpListenerContext context)
        {
            string path = Path.Combine(_folder, Path.GetFileName(Uri.UnescapeDataString(context.Request.Url.AbsolutePath)));
            if (context.Request.HttpMethod != "GET" || !File.Exists(path))
                Reply(context, 404, "text/plain", "Not found");
            else
                Reply(context, 200, "application/octet-stream", File.ReadAllBytes(path));
        }
    }
}
