// Stand-in for ANAF's VAT-payer lookup used by ControlLibrary2015.MFinante
// (webservicesp.anaf.ro/PlatitorTvaRest/api/v6/ws/tva) and for the URL-override file MFinante reads
// first (www.torvovel.ro/infoTert_URL.txt). Listens on 127.0.0.1 only and answers by CUI from its own
// data file (terti.txt: one company per line, as one item of the reply's "found" list); an unknown
// CUI goes to "notfound" as {"cui":N}, the item shape MFinante's reply class reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Stubs
{
    public class PlatitorTva : HttpStub
    {
        private readonly string _serviceUrl;
        private readonly string[] _terti;

        public PlatitorTva(int port, string dataFile)
        {
            _serviceUrl = "http://127.0.0.1:" + port + "/PlatitorTvaRest/api/v6/ws/tva";
            _terti = File.ReadAllLines(dataFile);
            Start("http://127.0.0.1:" + port + "/");
        }

        /// <summary>
        /// Body of the last lookup received.
        /// </summary>
        public string LastBody { get; private set; } = "";

        protected override void Serve(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            if (path.EndsWith("/infoTert_URL.txt"))
            {
                // Plain http: MFinante takes an override only over https, so it keeps its setting.
                Reply(context, 200, "application/json", _serviceUrl);
                return;
            }
            if (path != new Uri(_serviceUrl).AbsolutePath || context.Request.HttpMethod != "POST")
            {
                Reply(context, 404, "application/json", "Not found");
                return;
            }
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                LastBody = reader.ReadToEnd();

            List<string> found = new List<string>();
            List<string> notFound = new List<string>();
            foreach (Match cui in Regex.Matches(LastBody, "\"cui\"\\s*:\\s*(\\d+)\\s*,\\s*\"data\"\\s*:\\s*\"([^\"]*)\""))
            {
                string tert = Array.Find(_terti, t => Regex.IsMatch(t, "\"cui\"\\s*:\\s*" + cui.Groups[1].Value + "\\b"));
                if (tert != null)
                    found.Add(Regex.Replace(tert.Trim(), "\"data\":\"[^\"]*\"", "\"data\":\"" + cui.Groups[2].Value + "\""));
                else
                    notFound.Add("{\"cui\":" + cui.Groups[1].Value + "}");
            }
            Reply(context, 200, "application/json", "{\"cod\":200,\"message\":\"SUCCESS\",\"found\":[" + string.Join(",", found) + "],\"notfound\":[" + string.Join(",", notFound) + "]}");
        }
    }
}
