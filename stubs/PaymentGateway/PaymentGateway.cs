// Stand-in for the payment gateways of ControlLibrary2015.Payments: Netopia/mobilpay's SOAP doPay
// (secure.mobilpay.ro and sandboxsecure.mobilpay.ro /api/payment2/) and EuPlatesc's form POST
// (secure.euplatesc.ro/tdsprocess/tranzactd.php). A billing stand-in on 127.0.0.1 only: it answers
// with a payment URL built from the request and never reports a payment as made.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace Stubs
{
    public class PaymentGateway : HttpStub
    {
        public class Request
        {
            public string Path = "";
            public string ContentType = "";
            public string Body = "";
        }

        private readonly List<Request> _requests = new List<Request>();
        private readonly string _baseUrl;
        private readonly List<string> _activeMerchants;

        /// <summary>
        /// EuPlatesc merchants not in activeMerchants get the "testing_phase" reply.
        /// </summary>
        public PaymentGateway(int port, params string[] activeMerchants)
        {
            _baseUrl = "http://127.0.0.1:" + port + "/";
            _activeMerchants = new List<string>(activeMerchants);
            Start(_baseUrl);
        }

        public Request LastRequest
        {
            get { lock (_requests) return _requests.Count == 0 ? null : _requests[_requests.Count - 1]; }
        }

        protected override void Serve(HttpListenerContext context)
        {
            Request request = new Request { Path = context.Request.Url.AbsolutePath, ContentType = context.Request.ContentType ?? "" };
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                request.Body = reader.ReadToEnd();
            lock (_requests) _requests.Add(request);

            if (request.Path.EndsWith("/tdsprocess/tranzactd.php"))
                Reply(context, 200, "application/json", EuPlatesc(ParseForm(request.Body)));
            else if (request.Path.EndsWith("/api/payment2/"))
                Reply(context, 200, "text/xml", Netopia(request.Path, request.Body));
            else if (request.Path.StartsWith("/pay/"))
                Reply(context, 200, "text/plain", "Stand-in: no payment is taken here and none is ever reported as made.");
            else
                Reply(context, 404, "text/plain", "Not found");
        }

        private string EuPlatesc(Dictionary<string, string> form)
        {
            string merchant;
            // Only merch_id, invoice_id and amount are read. The fp_hash signature is not checked,
            // so any listed merchant gets a payment URL, unlike EuPlatesc, which refuses a form
            // whose fp_hash does not match the merchant key.
            if (!form.TryGetValue("merch_id", out merchant) || !_activeMerchants.Contains(merchant))
                return "{\"success\":\"0\",\"message\":\"testing_phase\"}";
            string invoice = Uri.EscapeDataString(form.ContainsKey("invoice_id") ? form["invoice_id"] : "");
            string amount = Uri.EscapeDataString(form.ContainsKey("amount") ? form["amount"] : "");
            return "{\"CartID\":\"" + invoice + "\",\"URL\":\"" + _baseUrl + "pay/euplatesc/" + invoice + "?amount=" + amount + "\"}";
        }

        private string Netopia(string path, string body)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(body);
            string order = doc.SelectSingleNode("//request/order/id").InnerText;
            decimal amount;
            string details = "";
            string url = "";
            if (!decimal.TryParse(doc.SelectSingleNode("//request/order/amount").InnerText, NumberStyles.Number, CultureInfo.InvariantCulture, out amount) || amount <= 0)
                details = "<error><code>16</code><message>Invalid amount</message></error>";
            else
            {
                // The sandbox answers with a URL relative to its host.
                url = "pay/netopia/" + Uri.EscapeDataString(order);
                if (!path.StartsWith("/sandbox/"))
                    url = _baseUrl + url;
            }
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                "<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:ns1=\"" + _baseUrl + "api/payment2/\">" +
                "<SOAP-ENV:Body><ns1:doPayResponse><doPayResult><errors><code>" + (details == "" ? "0" : "16") + "</code><details>" + details + "</details></errors>" +
                "<transaction><paymentUrl>" + SecurityElement.Escape(url) + "</paymentUrl></transaction></doPayResult></ns1:doPayResponse></SOAP-ENV:Body></SOAP-ENV:Envelope>";
        }
    }
}
