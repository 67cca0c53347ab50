/*
 * Tests the mail client, the two payment-link builders (Netopia and EuPlatesc) and the MFinante
 * lookup against local SMTP and HTTP servers on 127.0.0.1. Through IClassFixture, xUnit creates
 * one ServicesStandIns for all tests in ServicesTests and disposes it after the last one. Its
 * constructor loads the library's Settings through TestSettings.Load before any test calls the
 * library. Each test calls the library, then reads what the server received (Mails, LastRequest,
 * LastBody). It recomputes the expected hash or signature from those fields and compares it with
 * the one sent.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using ControlLibrary2015.MAIL;
using ControlLibrary2015.Payments;
using Stubs;
using Xunit;

namespace ControlLibrary2015.Tests
{
    /// <summary>
    /// The stand-ins on 127.0.0.1; App.config points the library's settings at them.
    /// MailClient's System.Net.Mail path needs port 587.
    /// </summary>
    public class ServicesStandIns : IDisposable
    {
        /// <summary>
        /// The merchant id the gateway is built with. The EuPlatesc test signs with it, while
        /// another id gets the not-activated error.
        /// </summary>
        public const string ActiveMerchant = "44840981287";
        /// <summary>
        /// Port 587 matches the Port that both mail tests set on MailClient.
        /// </summary>
        public readonly SmtpSink Smtp = new SmtpSink(587);
        /// <summary>
        /// The payment URLs the tests expect are served on port 18441.
        /// </summary>
        public readonly PaymentGateway Gateway = new PaymentGateway(18441, ActiveMerchant);
        /// <summary>
        /// The lookup server on 18442 answers from stubs/MFinante/terti.txt under the test run's
        /// base directory.
        /// </summary>
        public readonly PlatitorTva Lookup = new PlatitorTva(18442,
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stubs", "MFinante", "terti.txt"));

        public ServicesStandIns()
        {
            TestSettings.Load(typeof(MFinante).Assembly, "ControlLibrary2015.Properties.Settings");
        }

        /// <summary>
        /// Runs once after the last test of the class and shuts down all three servers.
        /// </summary>
        public void Dispose()
        {
            Smtp.Dispose();
            Gateway.Dispose();
            Lookup.Dispose();
        }
    }

    public class ServicesTests : IClassFixture<ServicesStandIns>
    {
        private readonly ServicesStandIns _stubs;

        public ServicesTests(ServicesStandIns stubs)
        {
            _stubs = stubs;
        }

        /// <summary>
        /// Two upper-case hex digits per byte, so {0x0A, 0xFF} gives "0AFF". Hashes are compared in
        /// this form.
        /// </summary>
        private static string Hex(byte[] bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("X2")));
        }

        [Fact]
        public void MailClient_SendMail_delivers_html_plain_attachment_and_cc_skipping_an_invalid_address()
        {
            string file = Path.Combine(Path.GetTempPath(), "factura_F100.txt");
            File.WriteAllText(file, "continut atasament");
            MailClient client = new MailClient("127.0.0.1", "", "", "vanzari@example.com", "Vanzari") { Port = 587 };

            // The invalid "nu-este-adresa" must be skipped without failing the send. The
            // comma-separated cc list adds two recipients. The test expects the html body and the
            // plain body "Factura" both base64-encoded in UTF-8.
            TaskResult tr = client.SendMail("client@example.com; nu-este-adresa", "Factura F100", "<b>Factura</b>", new[] { file },
                "Factura", "contabil@example.com, sef@example.com");

            Assert.True(tr.Success, tr.Message);
            SmtpSink.Mail mail = _stubs.Smtp.Mails.Last();
            Assert.Equal("vanzari@example.com", mail.From);
            // Recipient order is not fixed, so the list is sorted before comparing. The invalid
            // address must not appear.
            Assert.Equal(new[] { "client@example.com", "contabil@example.com", "sef@example.com" }, mail.Recipients.OrderBy(r => r).ToArray());
            // (?im) makes the match case-insensitive and lets ^ match at the start of the Cc
            // header line.
            Assert.Matches("(?im)^Cc: .*contabil@example.com.*sef@example.com", mail.Data);
            Assert.Contains("text/plain", mail.Data);
            Assert.Contains("text/html", mail.Data);
            Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("<b>Factura</b>")), mail.Data);
            Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("Factura")), mail.Data);
            Assert.Contains("factura_F100.txt", mail.Data);
            File.Delete(file);
        }

        [Fact]
        public void MailClient_SendMail_with_a_missing_attachment_fails_and_sends_nothing()
        {
            string missing = Path.Combine(Path.GetTempPath(), "lipsa_F101.txt");
            // File.Delete does not throw for a missing file, so this only makes sure the
            // attachment is absent.
            File.Delete(missing);
            MailClient client = new MailClient("127.0.0.1", "", "", "vanzari@example.com", "Vanzari") { Port = 587 };
            // The message count is taken before the call. An equal count afterwards proves nothing
            // reached the server.
            int sent = _stubs.Smtp.Mails.Count;

            TaskResult tr = client.SendMail("client@example.com", "Factura F101", "<b>Factura</b>", new[] { missing });

            Assert.False(tr.Success);
            Assert.Contains("lipsa_F101.txt", tr.Message);
            Assert.Equal(sent, _stubs.Smtp.Mails.Count);
        }

        [Fact]
        public void Netopia_GetPaymentLink_sends_doPay_and_returns_the_url_or_the_error_text()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Even under ro-RO the amount must be sent as "120.50", with a dot, in both the XML
            // and the hash.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ro-RO");
            try
            {
                Netopia netopia = new Netopia("ABCD-1234-EFGH-5678", "comerciant", "parola")
                {
                    ConfirmURL = "http://127.0.0.1/confirm", Factura = "F100", Descriere = "Abonament", Valoare = 120.50m,
                    Nume = "Popescu", Prenume = "Ion", Tara = "RO", County = "Cluj", Oras = "Cluj-Napoca", Adresa = "Str. Lunga 1",
                    CodPostal = "400000", Email = "ion@example.com", Telefon = "0700000000"
                };

                TaskResultPaymentLinq result = netopia.GetPaymentLink(true);

                Assert.True(result.Success, result.Message);
                Assert.Equal("http://127.0.0.1:18441/pay/netopia/F100", result.URL);
                Assert.Equal("/sandbox/api/payment2/", _stubs.Gateway.LastRequest.Path);
                Assert.StartsWith("text/xml", _stubs.Gateway.LastRequest.ContentType);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(_stubs.Gateway.LastRequest.Body);
                Func<string, string> at = path => doc.SelectSingleNode("//request/" + path).InnerText;
                // Expected hash: SHA1 of the upper-cased Functions.MD5 of the password, followed
                // by order id, amount, currency and signature, as upper-case hex.
                string md5 = Functions.MD5("parola").ToUpper();
                string hash = Hex(SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(md5 + "F100" + "120.50" + "RON" + "ABCD-1234-EFGH-5678")));
                Assert.Equal(hash, at("account/hash"));
                Assert.Equal("ABCD-1234-EFGH-5678|comerciant|::1|http://127.0.0.1/confirm",
                    at("account/id") + "|" + at("account/user_name") + "|" + at("account/customer_ip") + "|" + at("account/confirm_url"));
                Assert.Equal("F100|Abonament|120.50|RON", at("order/id") + "|" + at("order/description") + "|" + at("order/amount") + "|" + at("order/currency"));
                // The billing children are compared in document order: country, city, address,
                // postal code, first name, last name, phone, email.
                Assert.Equal("RO|Cluj-Napoca|Str. Lunga 1|400000|Ion|Popescu|0700000000|ion@example.com",
                    string.Join("|", doc.SelectSingleNode("//request/order/billing").ChildNodes.Cast<XmlNode>().Select(n => n.InnerText)));

                Assert.Equal("http://127.0.0.1:18441/pay/netopia/F100", netopia.GetPaymentLink().URL);

                // Harmless mistake: no amount; the gateway's error comes back as text.
                netopia.Valoare = 0;
                // With amount 0 the gateway's error code and text come back as the Message, with
                // Success false.
                result = netopia.GetPaymentLink(true);
                Assert.False(result.Success);
                Assert.Equal("16 Invalid amount", result.Message);

                // A gateway answer that is no SOAP document: the HTTP error comes back as text.
                var settings = (System.Configuration.ApplicationSettingsBase)typeof(Netopia).Assembly.GetType("ControlLibrary2015.Properties.Settings").GetProperty("Default").GetValue(null);
                string sandbox = (string)settings["ControlLibrary2015_ro_mobilpay_sandboxsecure_payment2"];
                settings["ControlLibrary2015_ro_mobilpay_sandboxsecure_payment2"] = "http://127.0.0.1:18441/lipsa/";
                try
                {
                    result = netopia.GetPaymentLink(true);
                }
                finally
                {
                    settings["ControlLibrary2015_ro_mobilpay_sandboxsecure_payment2"] = sandbox;
                }
                Assert.False(result.Success);
                Assert.Contains("404", result.Message);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void EuPlatesc_GetPaymentLink_signs_the_form_and_returns_the_url_or_the_testing_phase_error()
        {
            const string key = "00112233445566778899AABBCCDDEEFF";
            EuPlatesc euplatesc = new EuPlatesc(ServicesStandIns.ActiveMerchant, key)
            {
                Valoare = "99.90", Factura = "F200", Descriere = "Comanda 200", Nume = "Popescu", Prenume = "Ion",
                Firma = "Exemplu SRL", Oras = "Cluj-Napoca", Adresa = "Str. Lunga 1", Email = "ion@example.com", Telefon = "0700000000"
            };

            // The returned link is the URL the gateway answers with, including the amount.
            Assert.Equal("http://127.0.0.1:18441/pay/euplatesc/F200?amount=99.90", euplatesc.GetPaymentLink());

            var form = PaymentGateway.ParseForm(_stubs.Gateway.LastRequest.Body);
            // A 14-digit yyyyMMddHHmmss timestamp in UTC, which must be within 5 minutes of now.
            // The nonce must be 32 characters.
            Assert.Matches("^[0-9]{14}$", form["timestamp"]);
            DateTime sent = DateTime.ParseExact(form["timestamp"], "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            Assert.True(Math.Abs((DateTime.UtcNow - sent).TotalMinutes) < 5);
            Assert.Equal(32, form["nonce"].Length);
            // Each field is prefixed with its UTF-8 byte length and the fields are joined in this
            // order. For example, amount "99.90" becomes "599.90" and curr "RON" becomes "3RON".
            string signed = string.Concat(new[] { "amount", "curr", "invoice_id", "order_desc", "merch_id", "timestamp", "nonce" }
                .Select(f => Encoding.UTF8.GetByteCount(form[f]) + form[f]));
            // Every two hex characters of the key become one byte, so 32 characters give a 16-byte
            // HMAC-MD5 key. The upper-case hex result must equal fp_hash.
            byte[] keyBytes = Enumerable.Range(0, key.Length / 2).Select(i => Convert.ToByte(key.Substring(2 * i, 2), 16)).ToArray();
            Assert.Equal(Hex(new HMACMD5(keyBytes).ComputeHash(Encoding.UTF8.GetBytes(signed))), form["fp_hash"]);
            Assert.Equal("99.90|RON|F200|Comanda 200|" + ServicesStandIns.ActiveMerchant,
                form["amount"] + "|" + form["curr"] + "|" + form["invoice_id"] + "|" + form["order_desc"] + "|" + form["merch_id"]);
            Assert.Equal("Ion|Popescu|Exemplu SRL|Cluj-Napoca|Str. Lunga 1|0700000000|ion@example.com|1",
                form["fname"] + "|" + form["lname"] + "|" + form["company"] + "|" + form["city"] + "|" + form["add"] + "|" + form["phone"] + "|" + form["email"] + "|" + form["generate_epid"]);

            // Harmless mistake: a merchant not yet activated.
            string error = new EuPlatesc("44840000000", key) { Valoare = "1.00", Factura = "F201" }.GetPaymentLink();
            // A merchant that is not activated gets no URL: the gateway's text is returned with an
            // "Eroare:" prefix.
            Assert.Equal("Eroare:Modulul de plati online nu a fost inca activat. Va rugam sa contactati euplatesc.ro!", error);
        }

        [Fact]
        public void MFinante_GetInfoTert_finds_a_known_cui_parses_its_address_and_misses_an_unknown_one()
        {
            // The RO prefix is dropped before the lookup.
            MFinante.Tert tert = MFinante.GetInfoTert("RO18547290");

            Assert.True(tert.Found, tert.ErrorMessage);
            // The request body must carry the CUI as a JSON number, without the RO prefix, and
            // today's date as yyyy-MM-dd.
            Assert.Contains("\"cui\":18547290,", _stubs.Lookup.LastBody);
            Assert.Contains("\"data\":\"" + DateTime.Now.ToString("yyyy-MM-dd") + "\"", _stubs.Lookup.LastBody);
            Assert.Equal(18547290, tert.CUI);
            Assert.Equal("J12/1234/2006", tert.NrRegCom);
            Assert.True(tert.ScpTva);
            Assert.Equal("EXEMPLU SOFT SRL", tert.GetDenumire());
            Assert.Equal("CLUJ", tert.GetJudet());
            Assert.Equal("CLUJ-NAPOCA", tert.GetLocalitate());
            Assert.Equal("STR. MEMORANDUMULUI, NR.28", tert.GetAdresa());

            // For a Bucharest address the county is BUCURESTI, the locality is the sector and the
            // rest is the street address.
            MFinante.Tert bucuresti = MFinante.GetInfoTert("31000500");
            Assert.True(bucuresti.Found, bucuresti.ErrorMessage);
            Assert.Equal("BUCURESTI", bucuresti.GetJudet());
            Assert.Equal("SECTOR 3", bucuresti.GetLocalitate());
            Assert.Equal("STR. EXEMPLULUI, NR.5, BL. A, AP.2", bucuresti.GetAdresa());
            // The address is parsed without any lookup: the town comes from the "ORS." part of the
            // address.
            Assert.Equal("COMARNIC", new MFinante.Tert { Adresa = "JUD. PRAHOVA, ORS. COMARNIC, STR. REPUBLICII, NR.1" }.GetLocalitate());

            MFinante.Tert unknown = MFinante.GetInfoTert("12345678");
            Assert.False(unknown.Found);
            // An unknown CUI is a miss, not an error: Found is false and ErrorMessage stays null.
            Assert.Null(unknown.ErrorMessage);
        }
    }
}
