// Stand-in for the EU VIES VAT-number check used by ControlLibrary2015.VIES: the REST API
// (ec.europa.eu/taxation_customs/vies/rest-api/ms/{country}/vat/{number}) and the SOAP service
// checkVatService (same host, /taxation_customs/vies/services/checkVatService). On 127.0.0.1 only;
// answers from its own register (country, number, name, address); a number not in it is "not valid",
// a country outside the EU is INVALID_INPUT. RestUnavailable makes the REST API answer 503, so the
// caller has to fall back to SOAP; Delay (ms) makes every answer slow, as a busy service would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace Stubs
{
    public class Vies : HttpStub
    {
        private const string RestPath = "/taxation_customs/vies/rest-api/ms/";
        private const string SoapPath = "/taxation_customs/vies/services/checkVatService";
        private const string Types = "urn:ec.europa.eu:taxud:vies:services:checkVat:types";
        private static readonly string[] MemberStates = { "AT", "BE", "BG", "CY", "CZ", "DE", "DK", "EE", "EL", "ES", "FI", "FR", "HR", "HU", "IE",
            "IT", "LT", "LU", "LV", "MT", "NL", "PL", "PT", "RO", "SE", "SI", "SK", "XI" };

        private readonly Dictionary<string, string[]> _register = new Dictionary<string, string[]>();

        /// <param name="register">entries "CC|number|name|address"</param>
        public Vies(int port, params string[] register)
        {
            foreach (string entry in register)
            {
                string[] parts = entry.Split('|');
                _register[parts[0] + parts[1]] = new[] { parts[2], parts[3] };
            }
            Start("http://127.0.0.1:" + port + "/");
        }

        public bool RestUnavailable { get; set; }

        public int Delay { get; set; }

        public int SoapRequests { get; private set; }

        protected override void Serve(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            // The sleep runs on HttpStub's single listener thread, so concurrent calls are
            // answered one after another, and a second call waits about twice Delay, unlike a live
            // service serving calls in parallel.
            Thread.Sleep(Delay);
            if (path.StartsWith(RestPath) && context.Request.HttpMethod == "GET")
                Rest(context, path.Substring(RestPath.Length).Split('/'));
            else if (path == SoapPath && context.Request.HttpMethod == "POST")
                Soap(context);
            else
                Reply(context, 404, "text/plain", "Not found");
        }

        private void Rest(HttpListenerContext context, string[] parts)
        {
            if (RestUnavailable)
            {
                Reply(context, 503, "application/json", "{\"actionSucceed\":false,\"errorWrappers\":[{\"error\":\"SERVICE_UNAVAILABLE\"}]}");
                return;
            }
            if (parts.Length != 3 || parts[1] != "vat" || Array.IndexOf(MemberStates, parts[0]) < 0)
            {
                Reply(context, 400, "application/json", "{\"actionSucceed\":false,\"errorWrappers\":[{\"error\":\"INVALID_INPUT\"}]}");
                return;
            }
            string[] found;
            bool valid = _register.TryGetValue(parts[0] + parts[2], out found);
            Reply(context, 200, "application/json", "{\"isValid\":" + (valid ? "true" : "false") + ",\"requestDate\":\"" + DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'") +
                "\",\"userError\":\"" + (valid ? "VALID" : "INVALID") + "\",\"name\":\"" + Escape(valid ? found[0] : "---") + "\",\"address\":\"" + Escape(valid ? found[1] : "---") +
                "\",\"requestIdentifier\":\"\",\"vatNumber\":\"" + Escape(parts[2]) + "\",\"viesApproximate\":{\"name\":\"---\",\"street\":\"---\",\"postalCode\":\"---\",\"city\":\"---\"," +
                "\"companyType\":\"---\",\"matchName\":3,\"matchStreet\":3,\"matchPostalCode\":3,\"matchCity\":3,\"matchCompanyType\":3}}");
        }

        private void Soap(HttpListenerContext context)
        {
            SoapRequests++;
            XmlDocument request = new XmlDocument();
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                request.LoadXml(reader.ReadToEnd());
            string country = Value(request, "countryCode");
            string number = Value(request, "vatNumber");
            string envelope = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><env:Envelope xmlns:env=\"http://schemas.xmlsoap.org/soap/envelope/\"><env:Header/><env:Body>";
            if (Array.IndexOf(MemberStates, country) < 0)
            {
                Reply(context, 500, "text/xml", envelope + "<env:Fault><faultcode>env:Server</faultcode><faultstring>INVALID_INPUT</faultstring></env:Fault></env:Body></env:Envelope>");
                return;
            }
            string[] found;
            bool valid = _register.TryGetValue(country + number, out found);
            // requestDate uses the local date and always ends in +02:00, while the live service
            // gives the offset of its own time zone, which is +01:00 in winter.
            Reply(context, 200, "text/xml", envelope + "<ns2:checkVatResponse xmlns:ns2=\"" + Types + "\"><ns2:countryCode>" + SecurityElement.Escape(country) +
                "</ns2:countryCode><ns2:vatNumber>" + SecurityElement.Escape(number) + "</ns2:vatNumber><ns2:requestDate>" + DateTime.Now.ToString("yyyy-MM-dd") +
                "+02:00</ns2:requestDate><ns2:valid>" + (valid ? "true" : "false") + "</ns2:valid><ns2:name>" + SecurityElement.Escape(valid ? found[0] : "---") +
                "</ns2:name><ns2:address>" + SecurityElement.Escape(valid ? found[1] : "---") + "</ns2:address></ns2:checkVatResponse></env:Body></env:Envelope>");
        }

        private static string Value(XmlDocument doc, string localName)
        {
            XmlNode node = doc.SelectSingleNode("//*[local-name()='" + localName + "']");
            return node == null ? "" : node.InnerText;
        }
    }
}
