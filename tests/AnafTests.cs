/*
 * Exercises the ANAF clients (ETransport, SPV, OAUTH2, VIES) and their dialogs against local HTTP
 * servers on 127.0.0.1. One AnafStandIns instance is shared by every test of AnafTests: it starts
 * the AnafLogin, AnafApi and Vies servers and installs a self-signed certificate, and its Dispose
 * removes the certificate, its key file and the servers. Most tests first call Seed, which fetches
 * a token from AnafLogin's token endpoint and writes it alone into tokens.xml, where SPV and
 * ETransport then find it. Dialogs are answered through the timer that Steps starts, one step per
 * tick, the way a user would answer them.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using ControlLibrary2015.ANAF;
using ControlLibrary2015.Datagrids;
using ControlLibrary2015.Forms;
using ControlLibrary2015.X509Certificate;
using Stubs;
using Xunit;

namespace ControlLibrary2015.Tests
{
    /// <summary>
    /// The stand-ins on 127.0.0.1 (App.config points the settings at them) and a self-signed
    /// certificate with its key in Mono's CurrentUser\My store, put there with makecert and certmgr.
    /// </summary>
    public class AnafStandIns : IDisposable
    {
        // As in App.config.
        public const string Cui = "18547290", Cui2 = "31000500", ClientId = "client-teste", Secret = "secret-teste", TokensSecret = "tokens-teste",
            Authorize = "http://127.0.0.1:18451/anaf-oauth2/v1/authorize", TokenUrl = "http://127.0.0.1:18451/anaf-oauth2/v1/token", Callback = "http://127.0.0.1:18451/anaf-oauth2/callback";
        /// <summary>
        /// Port 18451 is the one in Authorize, TokenUrl and Callback above; every token AnafLogin
        /// issues covers both Cui and Cui2.
        /// </summary>
        public readonly AnafLogin Login = new AnafLogin(18451, ClientId, Secret, Callback, Cui, Cui2);
        public readonly AnafApi Api;
        /// <summary>
        /// Each string is one entry in the form country|number|name|address; the German one holds
        /// an escaped ampersand and a line break, which VIES_GetInfoTertAsync checks in the reply.
        /// </summary>
        public readonly Vies Vies = new Vies(18453, "RO|18547290|EXEMPLU SOFT SRL|JUD. CLUJ, MUN. CLUJ-NAPOCA, STR. MEMORANDUMULUI, NR.28",
            "DE|123456789|Beispiel &amp; Sohn GmbH|Musterstr. 1\n10115 Berlin");
        public readonly X509Certificate2 Certificate;

        public AnafStandIns()
        {
            // Set here rather than in an initializer because it takes Login, and a field
            // initializer cannot refer to another instance field; AnafApi asks Login which access
            // tokens are live.
            Api = new AnafApi(18452, Login);
            TestSettings.Load(typeof(SPV).Assembly, "ControlLibrary2015.Properties.Settings");

            string pfx = Path.Combine(Path.GetTempPath(), "anaf-teste.pfx");
            // makecert writes a self-signed certificate with its key into a PKCS#12 file protected
            // by the password proba; the two certmgr calls then put the certificate and its
            // private key into CurrentUser\My.
            Tool("makecert", "-r -n \"CN=Proba AnafTests, O=Exemplu Soft\" -b 01/01/2020 -e 01/01/2040 -p12 \"" + pfx + "\" proba");
            Tool("certmgr", "-add -c -p proba My \"" + pfx + "\"");
            Tool("certmgr", "-importKey -c -p proba My \"" + pfx + "\"");
            // Loaded from the same file, so its serial number matches the copy in the store that
            // the tests look up and that Dispose removes.
            Certificate = new X509Certificate2(pfx, "proba");
        }

        private static void Tool(string name, string arguments)
        {
            // Standard output is read to the end before WaitForExit, so a tool that writes a lot
            // cannot stall on a full pipe while this thread waits for it to exit.
            using (Process process = Process.Start(new ProcessStartInfo(name, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
            }
        }

        public void Dispose()
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Remove(Certificate);
            // certmgr put the key in Mono's key pair folder: drop it with the certificate.
            string modulus = "<Modulus>" + Convert.ToBase64String(((RSA)Certificate.PublicKey.Key).ExportParameters(false).Modulus) + "</Modulus>";
            // The key files hold the key as XML text, so the file containing this certificate's
            // public modulus in Base64 is the one certmgr made for it.
            foreach (string file in Directory.GetFiles(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "keypairs")))
                if (File.ReadAllText(file).Contains(modulus)) File.Delete(file);
            store.Close();
            Login.Dispose();
            Api.Dispose();
            Vies.Dispose();
        }
    }

    /// <summary>
    /// Tests of the UI collection do not run in parallel with each other; these share tokens.xml,
    /// the settings files and the state of the servers.
    /// </summary>
    [Collection("UI")]
    public class AnafTests : IClassFixture<AnafStandIns>
    {
        private const string Cui = AnafStandIns.Cui;
        /// <summary>
        /// Seed rewrites this file, and the dialog test deletes it to make SPV ask for a token.
        /// </summary>
        private static readonly string TokensFile = Functions.GetSettingsFolder() + "\\tokens.xml";
        private readonly AnafStandIns _stubs;
        /// <summary>
        /// xUnit creates a new AnafTests for each test, so each test gets its own empty folder for
        /// invoices, replies and downloads.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "anaf-" + Guid.NewGuid().ToString("N"));

        public AnafTests(AnafStandIns stubs)
        {
            _stubs = stubs;
            Directory.CreateDirectory(_dir);
        }

        /// <summary>A browser's half of the sign-in: the code the authorize page redirects with.</summary>
        private static string Code()
        {
            // The query names the registered client and callback; AnafLogin answers any other
            // client_id or redirect_uri with 400, which makes GetResponse throw a WebException.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(AnafStandIns.Authorize + "?response_type=code&client_id=" + AnafStandIns.ClientId + "&redirect_uri=" + Uri.EscapeDataString(AnafStandIns.Callback));
            // Redirects are not followed, so the 302's Location header, the callback URL with
            // ?code= appended, is read here instead of the callback's reply.
            request.AllowAutoRedirect = false;
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                return response.Headers["Location"].Split(new[] { "?code=" }, StringSplitOptions.None)[1];
        }

        /// <summary>A token from the stand-in's token endpoint, alone in tokens.xml for the CUI.</summary>
        private static OAUTH2.Token Seed()
        {
            // A real exchange at AnafLogin's token endpoint, so AnafApi will accept this access
            // token.
            OAUTH2.Token token = OAUTH2.GetAccesTokenFromCodeAsync(Code()).Result;
            File.Delete(TokensFile);
            // Rows.Add fills the columns by position, so the values follow the schema of
            // GetTokensDataTable: an empty first column, both tokens encoded with the tokens
            // secret, the token type, the time stored and the CUI.
            DataTable tokens = SPV.GetTokensDataTable();
            tokens.Rows.Add("", Functions.EncodeString(token.AccessToken, AnafStandIns.TokensSecret), Functions.EncodeString(token.RefreshToken, AnafStandIns.TokensSecret), "Bearer", DateTime.Now, Cui);
            // The file holds only this row, so SPV has one token for Cui and none for Cui2.
            tokens.WriteXml(TokensFile);
            return token;
        }

        private string Invoice(string id, string supplier)
        {
            string file = Path.Combine(_dir, id + ".xml");
            const string ubl = "urn:oasis:names:specification:ubl:schema:xsd:";
            // The smallest UBL invoice the tests need: ID, IssueDate and type code 380 reach the
            // saved reply's header, and the supplier's CompanyID decides the outcome (RO18547290,
            // the uploading CUI, is accepted; RO31000500 draws a refusal).
            File.WriteAllText(file, "<Invoice xmlns=\"" + ubl + "Invoice-2\" xmlns:cac=\"" + ubl + "CommonAggregateComponents-2\" xmlns:cbc=\"" + ubl + "CommonBasicComponents-2\">" +
                "<cbc:ID>" + id + "</cbc:ID><cbc:IssueDate>2025-01-15</cbc:IssueDate><cbc:InvoiceTypeCode>380</cbc:InvoiceTypeCode><cac:AccountingSupplierParty><cac:Party>" +
                "<cac:PartyLegalEntity><cbc:RegistrationName>SC EXEMPLU SRL</cbc:RegistrationName><cbc:CompanyID>" + supplier + "</cbc:CompanyID>" +
                "</cac:PartyLegalEntity></cac:Party></cac:AccountingSupplierParty></Invoice>");
            return file;
        }

        /// <summary>
        /// Runs the steps in order while dialogs are up, each on the first open form it accepts. Clicks go
        /// through BeginInvoke: a Mono timer does not tick again while its handler waits on a dialog.
        /// </summary>
        private static Timer Steps(params Func<Form, bool>[] steps)
        {
            Queue<Func<Form, bool>> queue = new Queue<Func<Form, bool>>(steps);
            // 150 ms between ticks gives a dialog time to open; each tick runs at most one step,
            // since the loop breaks after the first form that accepts.
            Timer timer = new Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                // Forms are tried newest first. A step that returns false stays at the head of the
                // queue and is tried again on the next tick.
                foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToArray())
                    if (queue.Count > 0 && form.Visible && queue.Peek()(form)) { queue.Dequeue(); break; }
            };
            timer.Start();
            // Returned so that the caller's using disposes it, which stops the ticks once the call
            // under test has returned; any steps still queued are then dropped.
            return timer;
        }

        private static Func<Form, bool> On<T>(Action<T> action) where T : Form
        {
            // Declines every other form, so the step waits in the queue until a form of type T is
            // open.
            return f => { if (!(f is T)) return false; action((T)f); return true; };
        }

        private static Control Find(Form form, string name)
        {
            // Searches all descendants, not only direct children; a name that matches nothing
            // throws IndexOutOfRangeException instead of returning null.
            return form.Controls.Find(name, true)[0];
        }

        private static void Click(Form form, string button)
        {
            form.BeginInvoke(new Action(() => ((IButtonControl)Find(form, button)).PerformClick()));
        }

        private static T Wait<T>(Task<T> task)
        {
            // Loops on Ui.Pump until the task is done instead of blocking this thread in Result;
            // Result then returns at once, or throws an AggregateException if the task failed.
            while (!task.IsCompleted)
                Ui.Pump();
            return task.Result;
        }

        [Fact]
        public void ETransport_uploads_reads_the_status_and_lists_the_declarations()
        {
            string token = Seed().AccessToken;
            string file = Path.Combine(_dir, "etr.xml");
            // A declaration by Cui (codDeclarant) with one vehicle; the list checked below must
            // show its nrVehicul as nr_veh.
            File.WriteAllText(file, "<eTransport codDeclarant=\"18547290\" refDeclarant=\"REF7\"><notificare codTipOperatiune=\"30\"><dateTransport nrVehicul=\"CJ01ABC\"/></notificare></eTransport>");

            // Upload returns the upload id in Message, which GetStareMesaj and the list check use;
            // the 2 passed to UploadV2Async becomes the last segment of the request path asserted
            // below.
            TaskResultUploadEtransport upload = ETransport.Upload(Cui, file);
            TaskResultUploadEtransport uploadV2 = ETransport.UploadV2Async(Cui, file, 2).Result;
            TaskResultStareMesajEtransport stare = ETransport.GetStareMesaj(upload.Message, Cui);
            TaskResult lista = ETransport.GetListaMesajeAsync(10, Cui, token).Result;

            Assert.True(upload.Success && uploadV2.Success, upload.Message + uploadV2.Message);
            Assert.Contains(_stubs.Api.Requests, r => r.PathAndQuery == "/test/ETRANSPORT/ws/v1/upload/ETRANSP/18547290/2");
            Assert.Equal("ok", stare.Message);
            Assert.True(lista.Success, lista.Message);
            Assert.Contains("\"id_incarcare\":\"" + upload.Message + "\"", lista.Message);
            Assert.Contains("\"nr_veh\":\"CJ01ABC\"", lista.Message);

            // Harmless mistakes: a wrong check digit (caught before any request), another declarant, an unknown id.
            int requests = _stubs.Api.Requests.Count;
            // 18547291 differs from Cui only in its last digit, so this call fails with no request
            // sent, and the count taken above stays the same.
            Assert.Equal("CUI-ul nu este valid.", ETransport.UploadV2Async("18547291", file, 2).Result.Message);
            Assert.Equal(requests, _stubs.Api.Requests.Count);
            // The declaration is rewritten with another declarant, so Upload is given a file whose
            // codDeclarant does not match Cui and refuses it, naming the code it found.
            File.WriteAllText(file, "<eTransport codDeclarant=\"31000500\"/>");
            TaskResultUploadEtransport wrong = ETransport.Upload(Cui, file);
            Assert.False(wrong.Success);
            Assert.StartsWith("codDeclarant (31000500)", wrong.Message);
            Assert.Equal("Nu exista mesaj cu id_incarcare=999", ETransport.GetStareMesaj("999", Cui).Message);
            // On Linux the list wants the token passed in.
            Assert.Equal("Nu ati transmis token-ul.", ETransport.GetListaMesaje(10, Cui, true).Message);
        }

        [Fact]
        public void SPV_token_comes_from_tokens_xml_and_a_lapsed_one_is_refreshed()
        {
            OAUTH2.Token seeded = Seed();
            int requests = _stubs.Api.Requests.Count;

            // No sign-in and no API call: the token comes from tokens.xml, decoded with the tokens
            // secret. The three asserts check this through equal tokens, an unchanged request
            // count and no plain token in the file.
            OAUTH2.Token token = SPV.GetAccesTokenAsync(Cui).Result;

            Assert.True(token.IsValid);
            Assert.Equal(seeded.AccessToken + seeded.RefreshToken, token.AccessToken + token.RefreshToken);
            Assert.Equal(requests, _stubs.Api.Requests.Count);
            Assert.DoesNotContain(seeded.AccessToken, File.ReadAllText(TokensFile));

            // The token lapses: the 403 is answered with the refresh token from tokens.xml, once.
            _stubs.Login.Expire(seeded.AccessToken);
            // The call goes out with the lapsed token, is refused, refreshes through AnafLogin and
            // is sent again, which gives two AnafApi requests; the second carries a token
            // AnafLogin knows. Substring(7) drops "Bearer ".
            SPV.GetListaMesaje(30, Cui, true);
            List<AnafApi.Request> calls = _stubs.Api.Requests.Skip(requests).ToList();
            Assert.Equal(2, calls.Count);
            Assert.Equal("Bearer " + seeded.AccessToken, calls[0].Authorization);
            Assert.NotNull(_stubs.Login.CuisOf(calls[1].Authorization.Substring(7)));

            // The refreshed token was stored: the next call goes out with it, in one request.
            SPV.GetListaMesaje(30, Cui, true);
            // Skip(requests + 2) leaves only the requests of this third call, and there must be
            // exactly one.
            Assert.Equal(calls[1].Authorization, _stubs.Api.Requests.Skip(requests + 2).Single().Authorization);
            Assert.Equal(calls[1].Authorization, "Bearer " + SPV.GetTokensDataTable().Rows[0]["token"]);
        }

        [Fact]
        public void SPV_sync_wrappers_return_when_called_on_the_UI_thread()
        {
            Seed();
            SPV.TaskResultListaMesaje lista = null;
            TaskResultStareMesajEtransport stare = null;
            Ui.Run(() =>
            {
                // Confirms that the calls below run where a WindowsFormsSynchronizationContext is
                // current, the setting in which a synchronous wait on an async call that resumes
                // on that context would never return.
                Assert.IsType<WindowsFormsSynchronizationContext>(System.Threading.SynchronizationContext.Current);
                lista = SPV.GetListaMesaje(30, Cui, true);
                stare = ETransport.GetStareMesaj("999", Cui);
            });
            Assert.True(lista.Success, lista.Message);
            Assert.Equal("Nu exista mesaj cu id_incarcare=999", stare.Message);
        }

        [Fact]
        public void SPV_token_through_the_dialog_is_stored_for_every_cui_it_covers()
        {
            Seed();
            Assert.True(SPV.UploadFactura("UBL", Cui, Invoice("D4", "RO18547290")).Success);
            OAUTH2.Token pasted = OAUTH2.GetAccesTokenFromCodeAsync(Code()).Result;
            // Without tokens.xml SPV has no token for Cui and must ask through Form_AccesToken;
            // pasted comes from a fresh code, so it differs from the seeded token.
            File.Delete(TokensFile);
            Ui.Run(() =>
            {
                using (Form host = new Form())
                {
                    Ui.Show(host);
                    // Harmless mistake: Renunt.
                    using (Steps(On<Form_AccesToken>(f => Click(f, "vistaButton_Renunt"))))
                        Assert.Equal("Operatia a fost anulata.", Wait(Task.Run(() => SPV.GetAccesTokenAsync(Cui))).ErrorMessage);
                    // Cancelling stores nothing.
                    Assert.False(File.Exists(TokensFile));
                    // Each request runs on a pool thread through Task.Run while Wait loops on this
                    // one, so the timer's step can fill in and accept the dialog.
                    using (Steps(On<Form_AccesToken>(f =>
                    {
                        Find(f, "txt_AccesToken").Text = pasted.AccessToken;
                        Find(f, "txt_RefreshToken").Text = pasted.RefreshToken;
                        Click(f, "vistaButton_Accept");
                    })))
                        Assert.Equal(pasted.AccessToken, Wait(Task.Run(() => SPV.GetAccesTokenAsync(Cui))).AccessToken);
                }
            });
            // One row for each CUI the pasted token covers (Cui and Cui2, as AnafLogin grants
            // both), each with the same refresh token.
            DataRow[] rows = SPV.GetTokensDataTable().Select();
            Assert.Equal(new[] { Cui, AnafStandIns.Cui2 }, rows.Select(r => r["cui"].ToString()).OrderBy(c => c).ToArray());
            Assert.All(rows, r => Assert.Equal(pasted.RefreshToken, r["refresh_token"].ToString()));
        }

        [Fact]
        public void SPV_UploadFactura_saves_the_reply_with_the_invoice_header_and_GetStareMesaj_reads_it()
        {
            Seed();

            SPV.TaskResultStareMesaj upload = SPV.UploadFactura("UBL", Cui, Invoice("F100", "RO18547290"));
            SPV.TaskResultStareMesaj stare = SPV.GetStareMesaj(upload.ID_Incarcare, Cui);

            Assert.True(upload.Success, upload.Message);
            // For an accepted upload, Message carries the upload id itself.
            Assert.Equal(upload.ID_Incarcare, upload.Message);
            XmlDocument reply = new XmlDocument();
            // The reply is saved beside the invoice as the invoice's file name, then _Upload_ and
            // the upload id, with .xml.
            reply.Load(Path.Combine(_dir, "F100_Upload_" + upload.ID_Incarcare + ".xml"));
            Func<string, string> at = reply.DocumentElement.GetAttribute;
            // Header values come from the invoice: CompanyID RO18547290 loses its RO, ID F100 and
            // type code 380 give f100_380, and IssueDate is rewritten as day.month.year.
            Assert.Equal("18547290|f100_380|15.01.2025", at("cif_emitent") + "|" + at("id_factura") + "|" + at("issue_date"));
            Assert.Equal("ok", stare.Message);
            Assert.False(string.IsNullOrEmpty(stare.ID_Descarcare));
            // The test environment was asked, for the token check too.
            Assert.All(_stubs.Api.Requests.Skip(_stubs.Api.Requests.Count - 2), r => Assert.StartsWith("/test/FCTEL/rest/", r.PathAndQuery));

            // Harmless mistakes: an unknown standard, an id that is not a number.
            Assert.Equal("Standardul XML nu este permis.", SPV.UploadFactura("XML", Cui, Path.Combine(_dir, "F100.xml")).Message);
            Assert.Equal("Id_incarcare introdus= abc nu este un numar intreg", SPV.GetStareMesaj("abc", Cui).Message);
        }

        [Fact]
        public void SPV_DownloadMesaj_writes_the_zip_and_reads_the_invoice_or_the_error_receipt()
        {
            Seed();
            string zip = Path.Combine(_dir, "mesaj.zip");
            SPV.TaskResultStareMesaj ok = SPV.UploadFactura("UBL", Cui, Invoice("F200", "RO18547290"));
            // The two uploads differ only in the supplier: F200 names the uploading CUI and is
            // accepted, F201 names another CUI and is refused.
            SPV.TaskResultStareMesaj nok = SPV.UploadFactura("UBL", Cui, Invoice("F201", "RO31000500"));

            // Asked by download id, taken from the status of the accepted upload; the zip is
            // written to the given path and the invoice XML comes back in Message.
            SPV.TaskResultStareMesaj factura = SPV.DownloadMesaj(SPV.GetStareMesaj(ok.ID_Incarcare, Cui).ID_Descarcare, Cui, zip);

            Assert.True(factura.Success, factura.Message);
            Assert.Equal(SPV.ETipMesaj.Factura, factura.TipMesaj);
            Assert.Equal(ok.ID_Incarcare, factura.ID_Incarcare);
            Assert.Contains("<cbc:ID>F200</cbc:ID>", factura.Message);
            Assert.True(File.Exists(zip));

            // The receipt of a refused invoice, asked by upload id.
            SPV.TaskResultStareMesaj recipisa = SPV.DownloadMesaj(nok.ID_Incarcare, Cui, zip, true);
            Assert.Equal(SPV.ETipMesaj.Mesaj, recipisa.TipMesaj);
            Assert.Equal(nok.ID_Incarcare, recipisa.ID_Incarcare);
            Assert.StartsWith("CIF-ul furnizorului (RO31000500)", recipisa.Message);

            // Harmless mistake: an id with nothing to download.
            Assert.Equal("Pentru id=42 nu exista inregistrat niciun mesaj", SPV.DownloadMesaj("42", Cui, zip).Message);
        }

        [Fact]
        public void SPV_GetListaMesaje_lists_sent_and_refused_invoices()
        {
            Seed();
            SPV.TaskResultStareMesaj ok = SPV.UploadFactura("UBL", Cui, Invoice("F300", "RO18547290"));
            SPV.TaskResultStareMesaj nok = SPV.UploadFactura("UBL", Cui, Invoice("F301", "RO31000500"));

            // 30 days back, within the 1 to 60 the service allows; both uploads above must appear,
            // told apart by their request id.
            SPV.TaskResultListaMesaje lista = SPV.GetListaMesaje(30, Cui, true);

            Assert.True(lista.Success, lista.Message);
            Assert.Equal("FACTURA TRIMISA", lista.MesajeSPV.Single(m => m.ID_solicitare == ok.ID_Incarcare).Tip);
            SPV.Mesaj refused = lista.MesajeSPV.Single(m => m.ID_solicitare == nok.ID_Incarcare);
            Assert.Equal("ERORI FACTURA", refused.Tip);
            // Creation time is compared with a two-minute margin either way.
            Assert.True(Math.Abs((DateTime.Now - refused.Data_Creare).TotalMinutes) < 2);

            // Harmless mistake: more days than the service keeps.
            Assert.Equal("Numarul de zile trebuie sa fie intre 1 si 60", SPV.GetListaMesaje(90, Cui, true).Message);
        }

        [Fact]
        public void OAUTH2_exchanges_a_code_and_refreshes_the_token()
        {
            string code = Code();
            OAUTH2.Token token = OAUTH2.GetAccesTokenFromCodeAsync(code).Result;

            Assert.True(token.IsValid, token.ErrorMessage);
            // AnafLogin gives every token both CUIs it was started with.
            Assert.Equal(new[] { Cui, AnafStandIns.Cui2 }, _stubs.Login.CuisOf(token.AccessToken));
            // AnafLogin answers expires_in 7776000 seconds, which is 90 days, so the expiry must
            // lie more than 89 days ahead.
            Assert.True(token.ExpirationDate > DateTime.Now.AddDays(89));

            OAUTH2.Token refreshed = OAUTH2.RefreshAccesTokenAsync(AnafStandIns.ClientId, AnafStandIns.Secret, token.RefreshToken).Result;
            Assert.True(refreshed.IsValid, refreshed.ErrorMessage);
            Assert.NotNull(_stubs.Login.CuisOf(refreshed.AccessToken));
            // A refresh replaces the access token of the same grant, so the old one is no longer
            // known.
            Assert.Null(_stubs.Login.CuisOf(token.AccessToken));

            // Harmless mistakes: a code used twice, a wrong client secret (401), an unknown refresh token.
            Assert.Equal("Codul de autorizare nu este valid.", OAUTH2.GetAccesTokenFromCodeAsync(code).Result.ErrorMessage);
            // A wrong secret spoils the Basic header of the refresh request, which AnafLogin
            // answers with 401 and this description.
            OAUTH2.Token wrongSecret = OAUTH2.RefreshAccesTokenAsync(AnafStandIns.ClientId, "gresit", token.RefreshToken).Result;
            Assert.False(wrongSecret.IsValid);
            Assert.Equal("Datele clientului nu sunt corecte.", wrongSecret.ErrorMessage);
            Assert.False(OAUTH2.RefreshAccesTokenAsync(AnafStandIns.ClientId, AnafStandIns.Secret, "necunoscut").Result.IsValid);
        }

        [Fact]
        public void OAUTH2_GetAccesToken_signs_in_with_the_certificate_picked_in_the_dialog()
        {
            new Xml.XmlSettings("certificate_settings.xml", "settings").PutSetting("ShowSoftwareCertificates", "True");
            string serial = _stubs.Certificate.SerialNumber;
            Ui.Run(() =>
            {
                using (Form host = new Form())
                {
                    Ui.Show(host);
                    using (Steps(On<Form_GetCertificate>(f =>
                    {
                        DataGridViewEx grid = (DataGridViewEx)Find(f, "extendedDataGridView_Certificate");
                        // The row is picked by moving the grid's BindingSource to the row with the
                        // certificate's serial number; the click then accepts that row.
                        grid.BS.Position = grid.BS.Cast<DataRowView>().ToList().FindIndex(r => r["serial_number"].ToString() == serial);
                        Click(f, "btn_SelectCertificate");
                    })))
                    {
                        // The token URL carries a query of its own, which must reach AnafLogin
                        // unchanged, as LastTokenRequest shows.
                        OAUTH2.Token token = Wait(Task.Run(() => OAUTH2.GetAccesToken(AnafStandIns.ClientId, AnafStandIns.Secret, AnafStandIns.Callback, AnafStandIns.Authorize, AnafStandIns.TokenUrl + "?din=parametru")));
                        Assert.True(token.IsValid, token.ErrorMessage);
                        Assert.NotNull(_stubs.Login.CuisOf(token.AccessToken));
                        Assert.Equal(serial, token.SelectedCertificate.SerialNumber);
                        Assert.Equal("/anaf-oauth2/v1/token?din=parametru", _stubs.Login.LastTokenRequest);
                    }
                    X509Certificate2Ex last = new X509Certificate2Ex();
                    // A fresh instance finds the certificate just chosen, so the choice outlasts
                    // the dialog.
                    last.SelectLastCertificate();
                    Assert.Equal(serial, last.SelectedCertificate.SerialNumber);

                    // Harmless mistake: the picker is closed with Renunt.
                    using (Steps(On<Form_GetCertificate>(f => Click(f, "btn_Cancel"))))
                        Assert.Equal("Operatia a fost anulata.", Wait(OAUTH2.GetAccesToken()).ErrorMessage);
                }
            });
        }

        [Fact]
        public void Form_GetPin_asks_the_smart_card_type_and_PIN_which_Mono_cannot_set()
        {
            X509Certificate2Ex certificate = new X509Certificate2Ex { SelectedCertificate = _stubs.Certificate };
            List<string> messages = new List<string>();
            // Message boxes are recognised by type name and answered by recording the title and
            // closing the box through BeginInvoke, after the tick has returned.
            Func<Form, bool> messageBox = f =>
            {
                if (f.GetType().Name != "MessageBoxForm") return false;
                messages.Add(f.Text);
                f.BeginInvoke(new Action(f.Close));
                return true;
            };
            // The four steps run in order: Accept with index 0 draws the first message box, then
            // gemalto with PIN 1234 is accepted and draws the second.
            Ui.Run(() =>
            {
                // Harmless mistake first: Accept with "*autodetect" still chosen.
                using (Steps(
                    On<Form_GetPin>(f => { ((ComboBox)Find(f, "comboBox_CertificateType")).SelectedIndex = 0; Click(f, "vistaButton_Accept"); }),
                    messageBox,
                    On<Form_GetPin>(f =>
                    {
                        ((ComboBox)Find(f, "comboBox_CertificateType")).SelectedItem = "gemalto";
                        Find(f, "txt_PIN").Text = "1234";
                        Click(f, "vistaButton_Accept");
                    }),
                    messageBox))
                    certificate.ValidateCertificate(true, true);
            });
            // The second message: the PIN goes to the key through advapi32/crypt32, which exist only on
            // Windows, so SetPIN fails (DllNotFoundException) and the PIN is not kept.
            Assert.Equal(new[] { Functions.ProgramName, "" }, messages);
            Assert.Equal("", certificate.Pin);
            // The PIN is not kept, but the chosen card type was saved under the certificate's
            // serial number in certificate_settings.xml.
            XmlNode saved = new Xml.XmlSettings("certificate_settings.xml", "settings").GetNodes("Certificate").Cast<XmlNode>()
                .Single(n => n["SerialNumber"].InnerText == _stubs.Certificate.SerialNumber);
            Assert.Equal("gemalto", saved["CertificateType"].InnerText);
        }

        [Fact]
        public void VIES_GetInfoTertAsync_asks_REST_then_falls_back_to_SOAP()
        {
            VIES.InfoTert rest = VIES.GetInfoTertAsync("RO", "18547290").Result;
            Assert.True(rest.Success && rest.IsTva, rest.Message);
            Assert.Equal("EXEMPLU SOFT SRL|JUD. CLUJ, MUN. CLUJ-NAPOCA, STR. MEMORANDUMULUI, NR.28", rest.Denumire + "|" + rest.Adresa);
            // 12345678 is not among the Vies entries, so it is reported as not a VAT payer.
            Assert.False(VIES.GetInfoTertAsync("RO", "12345678").Result.IsTva);

            // With REST down the client must fall back to SOAP, one request per lookup; the
            // finally puts REST back, since the fixture and its servers are shared with the other
            // tests.
            _stubs.Vies.RestUnavailable = true;
            try
            {
                int soap = _stubs.Vies.SoapRequests;
                VIES.InfoTert viaSoap = VIES.GetInfoTertAsync("DE", "123456789").Result;
                Assert.True(viaSoap.Success && viaSoap.IsTva, viaSoap.Message);
                Assert.Equal(soap + 1, _stubs.Vies.SoapRequests);
                // The entry's &amp; comes back as "and", and the line break is dropped, which
                // joins "1" and "10115".
                Assert.Equal("Beispiel and Sohn GmbH|Musterstr. 110115 Berlin", viaSoap.Denumire + "|" + viaSoap.Adresa);
                // Harmless mistakes: a country outside the EU, an empty number.
                Assert.Equal("Eroare: INVALID_INPUT", VIES.GetInfoTertAsync("US", "1").Result.Message);
            }
            finally
            {
                _stubs.Vies.RestUnavailable = false;
            }
            // Checked with REST back on; an empty number is turned down with this message.
            Assert.Equal("Parametri incorecti!", VIES.GetInfoTertAsync("RO", "").Result.Message);
        }

        [Fact]
        public void VIES_GetInfoTert_shows_the_request_dialog_which_Renunt_abandons()
        {
            string[] labels = null;
            Ui.Run(() =>
            {
                Assert.Equal("EXEMPLU SOFT SRL", VIES.GetInfoTert("RO", "18547290").Denumire);
                // A 3000 ms delay keeps the lookup open long enough for the request dialog to be
                // caught; the first call above ran with no delay.
                _stubs.Vies.Delay = 3000;
                try
                {
                    using (Steps(f =>
                    {
                        Form_ViesRequest request = f as Form_ViesRequest;
                        // Declines the dialog until its labels are filled, so the step reads the
                        // country and number the dialog was given.
                        if (request == null || request.lbl_CodFiscal.Text == "") return false;
                        labels = new[] { request.lbl_Tara.Text, request.lbl_CodFiscal.Text };
                        Click(f, "vistaButton_Renunt");
                        return true;
                    }))
                        Assert.Equal("Operatie abandonata!", VIES.GetInfoTert("DE", "123456789").Message);
                }
                finally
                {
                    _stubs.Vies.Delay = 0;
                }
            });
            Assert.Equal(new[] { "DE", "123456789" }, labels);
        }
    }
}
