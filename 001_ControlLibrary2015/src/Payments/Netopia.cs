/*
 * Requests a mobilpay payment URL for one order. The account, order and billing properties become
 * an XML request, which is wrapped by hand in a SOAP doPay envelope and posted to the live or
 * sandbox endpoint taken from settings. The response is then read with XPath. GetHash signs the
 * request from the password, invoice, amount and account ID, writing the amount with a "."
 * separator. Results of the exchange are returned in a TaskResultPaymentLinq instead of being
 * thrown: Success with URL when the response has no error details, otherwise Success false with a
 * Message built from the SOAP error nodes or the exception.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.IO;

namespace ControlLibrary2015.Payments
{
    public class Netopia
    {
        public Netopia(string id, string username, string password)
        {
            ID = id;
            Username = username;
            Password = password;
            // Fixes the decimal separator, so Valoare 12.50m is written as "12.50" whatever the
            // thread culture is.
            _nfi.NumberDecimalSeparator = ".";
            _nfi.CurrencyDecimalSeparator = ".";
        }
        public string ID { get; internal set; }
        public string Username { get; }
        public string Password { get; }
        private NumberFormatInfo _nfi = new NumberFormatInfo();
        public string ConfirmURL { get; set; } = "";
        public string Factura { get; set; } = "";
        public string Descriere { get; set; } = "";
        public string Nume { get; set; } = "";
        public string Prenume { get; set; } = "";
        public string Tara { get; set; } = "RO";
        public string County { get; set; } = "";
        public string Oras { get; set; } = "";
        public string Adresa { get; set; } = "";
        public string CodPostal { get; set; } = "";
        public string Email { get; set; } = "";
        public string Telefon { get; set; } = "";
        public decimal Valoare { get; set; }
        public string Billing { get; set; } = "";
        public string Moneda { get; set; } = "RON";

        /// <summary>
        /// Hashes, with SHA1, the concatenation of the uppercased Functions.MD5 of the password,
        /// Factura, the amount, "RON" and ID, giving 40 uppercase hex characters. For example,
        /// Factura "F1", Valoare 10.5m and ID "X" produce md5 + "F110.5RONX". Any exception yields
        /// "", which is then sent as the hash.
        /// </summary>
        internal string GetHash()
        {
            try
            {
                var md5 = Functions.MD5(Password).ToUpper();
                string hashtemp = md5 + Factura + Valoare.ToString(_nfi) + "RON" + ID;
                var hash = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(hashtemp));
                return string.Join("", hash.Select(x => x.ToString("x2"))).ToUpper();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// A constant is sent as customer_ip; the real client address is not used.
        /// </summary>
        public string IP { get { return "::1"; } }

        public TaskResultPaymentLinq GetPaymentLink(bool test = false)
        {
            var result = new TaskResultPaymentLinq();
            // The test flag only switches the endpoint and the later prefixing of the returned
            // URL.
            var Url = Properties.Settings.Default.ControlLibrary2015_ro_mobilpay_secure_payment2;

            if (test)
                Url = Properties.Settings.Default.ControlLibrary2015_ro_mobilpay_sandboxsecure_payment2;

            try
            {
                var webRequest = (HttpWebRequest)WebRequest.Create(new Uri(Url));
                webRequest.Method = "POST";
                webRequest.ContentType = "text/xml";
                webRequest.Accept = "text/xml";

                // XElement writes the decimal amount through its own invariant XML conversion, not
                // through _nfi.
                var request = new XElement("request",
                            new XElement("account",
                                new XElement("id", ID),
                                new XElement("user_name", Username),
                                new XElement("customer_ip", IP),
                                new XElement("confirm_url", ConfirmURL),
                                new XElement("hash", GetHash())),
                            new XElement("order",
                                new XElement("id", Factura),
                                new XElement("description", Descriere),
                                new XElement("amount", Valoare),
                                new XElement("currency", Moneda),
                                new XElement("billing",
                                    new XElement("country", Tara),
                                    new XElement("city", Oras),
                                    new XElement("address", Adresa),
                                    new XElement("postal_code", CodPostal),
                                    new XElement("first_name", Prenume),
                                    new XElement("last_name", Nume),
                                    new XElement("phone", Telefon),
                                    new XElement("email", Email))));

                // The envelope is assembled as text: ns1 is bound to the endpoint URL, and the
                // request element is inserted with its text already escaped by XElement.ToString.
                var soapEnvelope = "<?xml version='1.0' encoding='UTF-8'?>\r\n                            <SOAP-ENV:Envelope xmlns:SOAP-ENV='http://schemas.xmlsoap.org/soap/envelope/' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xmlns:ns1='" + Url + "'>\r\n                            \t<SOAP-ENV:Body>\r\n                                    <ns1:doPay>";
                soapEnvelope = soapEnvelope + request.ToString();
                soapEnvelope = soapEnvelope + "</ns1:doPay>\r\n                        </SOAP-ENV:Body>\r\n                        </SOAP-ENV:Envelope>";
                var byteArray = Encoding.UTF8.GetBytes(soapEnvelope);

                // Uses the UTF-8 byte count rather than the string length, and must be set before
                // the request stream is opened.
                webRequest.ContentLength = byteArray.Length;
                using (var stream = webRequest.GetRequestStream())
                {
                    stream.Write(byteArray, 0, byteArray.Length);
                }

                using (var response = (HttpWebResponse)webRequest.GetResponse())
                {
                    using (var myStreamReader = new StreamReader(response.GetResponseStream()))
                    {
                        string soapResultString = myStreamReader.ReadToEnd();
                        var responseDoc = new XmlDocument();
                        responseDoc.LoadXml(soapResultString);
                        var responseNamespace = Functions.GetXmlNamespaceManager(responseDoc);
                        // The prefixes in these paths must be known to the manager that
                        // Functions.GetXmlNamespaceManager returns.
                        var errorsNode = responseDoc.SelectSingleNode("/SOAP-ENV:Envelope/SOAP-ENV:Body/ns1:doPayResponse/doPayResult/errors/details", responseNamespace);
                        // Success means only that the details node has no children; the payment
                        // URL is read only in that case.
                        if (!errorsNode.HasChildNodes)
                        {
                            result.Success = true;
                            result.URL = responseDoc.SelectSingleNode("/SOAP-ENV:Envelope/SOAP-ENV:Body/ns1:doPayResponse/doPayResult/transaction/paymentUrl", responseNamespace).InnerText;
                            if (test) result.URL = new Uri(new Uri(Url), "/") + result.URL;
                        }
                        else
                        {
                            result.Success = false;
                            try
                            {
                                foreach (XmlNode node in errorsNode.ChildNodes)
                                {
                                    // Each detail node adds its first two children, joined by a
                                    // space, on a line of their own.
                                    result.Message += node.ChildNodes[0].InnerText + " " + node.ChildNodes[1].InnerText + System.Environment.NewLine;
                                }
                            }
                            catch
                            {
                                // A detail node with fewer than two children throws, and the whole
                                // message is replaced by the raw XML of the details.
                                result.Message = errorsNode.InnerXml;
                            }
                            // Trim removes the newline left after the last error line.
                            result.Message = result.Message.Trim();
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                result.Success = false;
                // HTTP error responses still carry a SOAP body, whose Body children are read as
                // code and message pairs; a body that is no such document reports the HTTP error.
                if (ex.Response != null)
                {
                    using (var myStreamReader = new StreamReader(ex.Response.GetResponseStream()))
                    {
                        try
                        {
                            var responseDoc = new XmlDocument();
                            responseDoc.LoadXml(myStreamReader.ReadToEnd());
                            var responseNamespace = Functions.GetXmlNamespaceManager(responseDoc);
                            var errorsNode = responseDoc.SelectSingleNode("/SOAP-ENV:Envelope/SOAP-ENV:Body", responseNamespace);
                            foreach (XmlNode node in errorsNode.ChildNodes)
                            {
                                result.Message += node.ChildNodes[0].InnerText + " " + node.ChildNodes[1].InnerText + System.Environment.NewLine;
                            }
                        }
                        catch (Exception)
                        {
                            result.Message = Functions.GetFullErrorMessage(ex, true);
                        }
                    }
                }
                else
                    result.Message = Functions.GetFullErrorMessage(ex, true);
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.Message = Functions.GetFullErrorMessage(ex, true);
            }
            return result;
        }
    }

    /// <summary>
    /// Success and Message, used by Netopia, come from TaskResult; URL defaults to "" so failed
    /// results carry an empty URL, not null.
    /// </summary>
    public class TaskResultPaymentLinq : TaskResult
    {
        public string URL { get; set; } = "";
    }
}
