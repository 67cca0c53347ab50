/*
 * Sends invoices to the e-invoice REST endpoints, asks for their processing state, downloads
 * results and lists messages, authenticating with OAuth2 bearer tokens kept per CUI in an encoded
 * tokens.xml under the settings folder. Each public operation first gets a token through
 * GetAccesTokenAsync, which reuses a stored row or opens Form_AccesToken and then queries the
 * message list to learn which CUIs the new token covers. Every HTTP call goes through Navigate,
 * which turns status codes and error bodies into a TaskResult and, on 403, refreshes or
 * regenerates the token and retries once. Sync wrappers run the async methods through RunSync, and
 * XML answers are read into TaskResultStareMesaj by ParseXmlResultUpload, ParseXmlResultStareMesaj
 * and CheckForErrorMessage.
 */
namespace ControlLibrary2015.ANAF
{
    using Ionic.Zip;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Web;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Schema;

    public class SPV
    {
        /// <summary>
        /// These getters read the application settings on every access, so a changed setting is
        /// used by the next request without restarting.
        /// </summary>
        internal static string client_id { get { return Properties.Settings.Default.ControlLibrary2015_ro_anaf_client_id; } }
        internal static string client_secret { get { return Properties.Settings.Default.ControlLibrary2015_ro_anaf_client_secret; } }
        internal static string redirect_url { get { return Properties.Settings.Default.ControlLibrary2015_ro_anaf_www; } }
        internal static string authorizationURL { get { return Properties.Settings.Default.ControlLibrary2015_ro_anaf_logincert_authorize; } }
        internal static string tokenURL { get { return Properties.Settings.Default.ControlLibrary2015_ro_anaf_logincert_token; } }
        /// <summary>
        /// Key passed to both Functions.EncodeString and Functions.DecodeString for the token and
        /// refresh_token columns of tokens.xml.
        /// </summary>
        internal static string tokensSecret { get { return Properties.Settings.Default.ControlLibrary2015_ro_anaf_tokens_secret; } }

        /// <summary>
        /// Seconds the OAUTH2 requests wait for an answer.
        /// </summary>
        public static int Timeout { get; set; } = 30;

        /// <summary>
        /// Blocks the calling thread until the async lookup finishes, through RunSync, so it may
        /// be called on the UI thread.
        /// </summary>
        public static OAUTH2.Token GetAccesToken(string cod_fiscal)
        {                        
            // Uses the defaults of GetAccesTokenAsync, so the check of the token runs against the
            // test message list and no stored token is regenerated.
            return RunSync(() => GetAccesTokenAsync(cod_fiscal));
        }

        /// <summary>
        /// Waits for an async call with the caller's synchronization context cleared. The part
        /// before the first await, the token dialog included, still runs on the calling thread;
        /// the rest resumes on the thread pool instead of on a UI thread blocked here.
        /// </summary>
        internal static T RunSync<T>(Func<Task<T>> call)
        {
            // The current context is saved so the finally block can put it back even when the
            // awaited call faults.
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                // Blocking on Result means a fault arrives as an AggregateException wrapping the
                // real exception.
                return call().Result;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        /// <summary>
        /// Returns the stored token for the CUI when one exists, without looking at expiration_date
        /// or setting IsValid; an expired one is only replaced when Navigate later gets a 403.
        /// Otherwise it asks the user for a token, checks it against the message list, stores it
        /// for every CUI it covers and rewrites tokens.xml. isTest chooses which message list is
        /// used for that check.
        /// </summary>
        public static async Task<OAUTH2.Token> GetAccesTokenAsync(string cui, bool isTest=true, bool regenerateToken = false, bool permanent = false)
        {
            // The table comes back with token and refresh_token already decoded, so comparisons
            // below use plain token text.
            DataTable dtTokens = GetTokensDataTable();
            var row = (DataRow)null;

            // Scanning from the last row means that, with duplicate rows for one CUI, the one
            // nearest the end of the file wins.
            for (var r = dtTokens.Rows.Count - 1; r >= 0; r--)
            {
                if (dtTokens.Rows[r]["cui"].ToString() == cui)
                {
                    row = dtTokens.Rows[r];
                    break;
                }
            }

            if (row != null)
            {
                if (regenerateToken)
                {
                    // Removing the row only changes the in-memory table; tokens.xml is rewritten
                    // further down only when a valid token is obtained, so a cancelled dialog
                    // leaves the old row on disk.
                    row.Delete();
                    dtTokens.AcceptChanges();
                }
                else
                {
                    var tokenExistent = new OAUTH2.Token()
                    {
                        AccessToken = row["token"].ToString(),
                        RefreshToken = row["refresh_token"].ToString(),
                        TokenType = row["token_type"].ToString()
                    };

                    return tokenExistent;
                }
            }

            var token = new OAUTH2.Token();
            token.IsValid = false;
            
            var frmAccesToken = (Form_AccesToken)null;
            var dlgResult = DialogResult.None;
            var openForm = (Form)null;
            // The first open form, when there is one, owns the dialog. Invoke runs the dialog on
            // that form's UI thread, which matters when this method is reached from a thread-pool
            // continuation, as in the 403 retry of Navigate.
            if (Application.OpenForms.Count > 0)
                openForm = Application.OpenForms[0];
            if (openForm != null)
            {
                openForm.Invoke(new Action(() =>
                {
                    frmAccesToken = new Form_AccesToken(cui);
                    dlgResult = frmAccesToken.ShowDialog(openForm);
                }));
            }
            else
            {
                // With no open form the dialog is shown modally on the current thread with no
                // owner.
                frmAccesToken = new Form_AccesToken(cui);
                dlgResult = frmAccesToken.ShowDialog();
            }

            // The token is taken from the form after it closes and before it is disposed, so its
            // values survive the Dispose call.
            token = frmAccesToken.Token;

            frmAccesToken.Dispose();

            // A Retry result starts the OAuth2 authorization flow with the configured client and
            // URLs, and its token replaces the one from the form.
            if (dlgResult == DialogResult.Retry)            
                token = await OAUTH2.GetAccesToken(client_id, client_secret, redirect_url, authorizationURL, tokenURL);

            if (!token.IsValid)
            {
                // The failure is logged and the invalid token, carrying ErrorMessage, goes back to
                // the caller; nothing is written to tokens.xml.
                Functions.AddToLogAsync("ControlLibrary2015.log", "Eroare preluare token acces:" + Environment.NewLine + token.ErrorMessage);
                return token;
            }

            // Asks for 60 days of messages with the new token; passing false for the retry flag
            // keeps a 403 here from calling back into token regeneration.
            var resultMesaje = await GetListaMesajeAsync(60, cui, token.AccessToken,isTest, false);

            // Two server texts, the no-messages answer and the daily list-query limit, still show
            // that the CUI is reachable, so they are let through; any other failure marks the
            // token invalid.
            if (!resultMesaje.Success)
            {
                // Daca userul a ascultat mesajele e o eroare dar nu ne intereseaza ca exista cif-ul deci continua
                if (!(resultMesaje.Message.Contains("Nu exista mesaje") || resultMesaje.Message.Contains("interogari de lista mesaje de catre utilizator in cursul zilei")))
                {
                    token.IsValid = false;
                    token.ErrorMessage = resultMesaje.Message;
                    return token;
                }
            }

            var cuiList = new List<string>();
            // On success the CUI field of the list answer names every CUI the token covers;
            // otherwise only the requested CUI is stored.
            if (resultMesaje.Success)
            {
                var mesajeSPV = JsonConvert.DeserializeObject<MesajeSPV>(resultMesaje.Message, new JsonConverter[] { new IsoDateTimeConverter { DateTimeFormat = "yyyyMMddHHmm" } });

                // Example: a CUI field of "111,222" yields the list "111" and "222", and each gets
                // its own row below.
                cuiList = mesajeSPV.CUI.Split(new char[] { ',' }).ToList();
            }
            else
            {
                cuiList.Add(cui);
            }

            foreach (var c in cuiList)
            {
                // t stays -1 when no row matches, which triggers adding a new row.
                var t = -1;
                for (var r = dtTokens.Rows.Count - 1; r >= 0; r--)
                {
                    if (dtTokens.Rows[r]["cui"].ToString() == c)
                    {
                        t = r;
                        // A row already holding this access token is left untouched; otherwise all
                        // token fields and the certificate serial are overwritten in place.
                        if (dtTokens.Rows[r]["token"].ToString() != token.AccessToken)
                        {
                            dtTokens.Rows[r]["certificate"] = token.SelectedCertificate?.SerialNumber ?? "";
                            dtTokens.Rows[r]["token"] = token.AccessToken;
                            dtTokens.Rows[r]["refresh_token"] = token.RefreshToken;
                            dtTokens.Rows[r]["token_type"] = token.TokenType ?? "";
                            // ExpiresIn is added as minutes: a value of 60 stores the current
                            // local time plus one hour, written as the column's string text.
                            dtTokens.Rows[r]["expiration_date"] = DateTime.Now.AddMinutes(token.ExpiresIn);                            
                            dtTokens.Rows[r].AcceptChanges();
                        }

                        break;
                    }
                }

                if (t < 0)
                {
                    // Values follow the column order set in GetTokensDataTable: certificate,
                    // token, refresh_token, token_type, expiration_date, cui.
                    dtTokens.Rows.Add(token.SelectedCertificate?.SerialNumber ?? "",
                        token.AccessToken,
                        token.RefreshToken ?? "",
                        token.TokenType ?? "",
                        DateTime.Now.AddMinutes(token.ExpiresIn),
                        c.Trim());
                }
            }

            // Every row is encoded, not only the changed ones, because the whole table holds
            // decoded values and the whole table is written back.
            for (var r = 0; r < dtTokens.Rows.Count; r++)
            {
                // From here on the in-memory table holds encoded values, so it is not used for
                // lookups after this loop.
                dtTokens.Rows[r]["token"] = Functions.EncodeString(dtTokens.Rows[r]["token"].ToString(), tokensSecret);
                dtTokens.Rows[r]["refresh_token"] = Functions.EncodeString(dtTokens.Rows[r]["refresh_token"].ToString() ?? "", tokensSecret);
                dtTokens.Rows[r].AcceptChanges();
            }

            dtTokens.AcceptChanges();

            // WriteXml replaces the previous file, so rows deleted above for regeneration
            // disappear from disk here.
            dtTokens.WriteXml(Functions.GetSettingsFolder() + "\\tokens.xml");

            // The token stays stored for the CUIs it covers, but the caller gets an invalid result
            // with no access token when the requested CUI is not among them.
            if (!cuiList.Contains(cui))
            {
                token.IsValid = false;
                token.AccessToken = null;
                token.ErrorMessage = "Token-ul obtinut nu are acces la cui-ul " + cui + ".";
            }

            return token;
        }

        /// <summary>
        /// Builds a table whose six columns are all string columns, fills it from tokens.xml and
        /// decodes the token columns. A missing or unreadable file is swallowed by the empty catch
        /// and gives an empty table.
        /// </summary>
        public static DataTable GetTokensDataTable()
        {
            var dtTokens = new DataTable("tokens");
            dtTokens.Columns.Add("certificate");
            dtTokens.Columns.Add("token");
            dtTokens.Columns.Add("refresh_token");
            dtTokens.Columns.Add("token_type");
            dtTokens.Columns.Add("expiration_date");
            dtTokens.Columns.Add("cui");

            try
            {
                // ReadXml matches rows by the table name "tokens", so the file has to have been
                // written by a table of that name, as WriteXml here does.
                dtTokens.ReadXml(Functions.GetSettingsFolder() + "\\tokens.xml");
            }
            catch
            {
            }

            foreach (DataRow r in dtTokens.Rows)
            {
                r["token"] = Functions.DecodeString(r["token"].ToString(), tokensSecret);
                r["refresh_token"] = Functions.DecodeString(r["refresh_token"].ToString(), tokensSecret);
            }

            // AcceptChanges marks the decoded values as unchanged.
            dtTokens.AcceptChanges();

            // The sort only applies to DefaultView; the code in this class indexes Rows, whose
            // order is file order.
            dtTokens.DefaultView.Sort = "expiration_date desc";

            return dtTokens;
        }

        public static TaskResultStareMesaj UploadFactura(string standard, string cui, string filePath, bool isTest = true)
        {
            // Same blocking pattern as GetAccesToken.
            return RunSync(() => UploadFacturaAsync(standard, cui, filePath, isTest));
        }

        /// <summary>
        /// Gets a token, checks the standard and the file, POSTs the XML, reads the upload index
        /// from the answer and, when one comes back, saves the answer beside the invoice with
        /// invoice data added as attributes.
        /// </summary>
        public static async Task<TaskResultStareMesaj> UploadFacturaAsync(string standard, string cui, string filePath, bool isTest = true)
        {
            // The token is obtained before the standard and file checks, so the token dialog can
            // appear even when the request is rejected just after.
            var accesToken = await GetAccesTokenAsync(cui, isTest);

            var tResultStareMesaj = new TaskResultStareMesaj();

            if (!accesToken.IsValid)
            {
                tResultStareMesaj.Message = accesToken.ErrorMessage;
                return tResultStareMesaj;
            }

            // The check ignores case through ToUpper, but the standard goes into the URL as
            // passed, so "ubl" is accepted and sent as "ubl".
            var standardList = new[] { "UBL", "CII", "RASP" };

            if (!standardList.Contains(standard.ToUpper()))
            {
                tResultStareMesaj.Success = false;
                tResultStareMesaj.Message = "Standardul " + standard + " nu este permis.";
                return tResultStareMesaj;
            }

            // The prod path is replaced with the test path when isTest is true, which is the
            // default.
            var url = Properties.Settings.Default.ControlLibrary2015_ro_anaf_api + "/prod/FCTEL/rest/upload";

            if (isTest)
                url = Properties.Settings.Default.ControlLibrary2015_ro_anaf_api + "/test/FCTEL/rest/upload";

            url += "?standard=" + standard + "&cif=" + cui;

            if (!File.Exists(filePath))
            {
                tResultStareMesaj.Success = false;
                tResultStareMesaj.Message = "Fisierul " + filePath + " nu exista.";
                return tResultStareMesaj;
            }
                    
            // The text is sent as UTF-8 with content type text/xml; a non-empty body makes
            // Navigate use POST.
            var xmlContentInvoice = File.ReadAllText(filePath);

            var tResult = await Navigate(cui, accesToken.AccessToken, isTest, url, xmlContentInvoice, "text/xml");

            tResultStareMesaj.Success = tResult.Success;
            tResultStareMesaj.Message = tResult.Message;

            if (!tResultStareMesaj.Success)
            {
                return tResultStareMesaj;
            }

            // The raw answer is kept because ParseXmlResultUpload overwrites Message with the
            // upload index.
            var uploadXmlResponse = tResultStareMesaj.Message;

            // This call sits outside the try below, so a body that is not XML throws from LoadXml
            // back to the caller.
            ParseXmlResultUpload(tResultStareMesaj);

            try
            {
                // A valid upload index leads to saving an annotated copy of the answer; without
                // one the upload is reported as failed.
                if (!Functions.IsNullOrEmpty(tResultStareMesaj.ID_Incarcare))
                {                                        
                    var xmlDocResult = new XmlDocument();

                    try
                    {
                        xmlDocResult.LoadXml(uploadXmlResponse);

                        // The invoice is lowercased so the lowercase XPath in LoadFromXmlDoc
                        // matches; the values read out are lowercase too.
                        var invoice = INVOICE.LoadFromXml(xmlContentInvoice.ToLower());

                        //Atribute
                        var at = xmlDocResult.CreateAttribute("cif_emitent");
                        // The attribute names and formats written here are the ones
                        // ParseXmlResultStareMesaj reads back from a saved answer.
                        at.Value = invoice.SupplierParty.CompanyID;
                        xmlDocResult.DocumentElement.Attributes.Append(at);

                        at = xmlDocResult.CreateAttribute("id_factura");
                        // Example: invoice ID "f12" with type code "380" gives "f12_380".
                        at.Value = invoice.ID + "_" + invoice.InvoiceTypeCode;
                        xmlDocResult.DocumentElement.Attributes.Append(at);

                        at = xmlDocResult.CreateAttribute("issue_date");
                        at.Value = invoice.IssueDate.ToString("dd.MM.yyyy");
                        xmlDocResult.DocumentElement.Attributes.Append(at);

                        // Example: filePath C:\x\inv.xml and index 555 give
                        // C:\x\inv_Upload_555.xml.
                        var filePathResult = Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath) + "_Upload_" + tResultStareMesaj.ID_Incarcare + ".xml");

                        xmlDocResult.Save(filePathResult);
                    }
                    catch (Exception ex)
                    {
                        // Errors while annotating or saving are only logged; the result keeps the
                        // success and index already set.
                        await Functions.AddToLogAsync("ControlLibrary2015.log", Functions.GetFullErrorMessage(ex, true));
                    }
                }
                else
                {
                    // Message then holds the collected error lines from CheckForErrorMessage, or
                    // the raw answer when none were found.
                    tResultStareMesaj.Success = false;
                }
            }
            catch (Exception ex)
            {
                await Functions.AddToLogAsync("ControlLibrary2015.log", Functions.GetFullErrorMessage(ex, true));
            }

            return tResultStareMesaj;
        }

        /// <summary>
        /// Looks for an index_incarcare attribute on the root, matched without case. When found,
        /// Success becomes true and both Message and ID_Incarcare take its value; otherwise error
        /// lines from the children may replace Message while Success stays as Navigate set it.
        /// </summary>
        private static void ParseXmlResultUpload(TaskResultStareMesaj tResult)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(tResult.Message);

            foreach (XmlAttribute xAtribute in xmlDoc.DocumentElement.Attributes)
            {
                if (xAtribute.Name.ToLower() == "index_incarcare")
                {
                    tResult.Success = true;
                    tResult.Message = xAtribute.InnerText;
                    tResult.ID_Incarcare = xAtribute.InnerText;
                    return;
                }
            }

            CheckForErrorMessage(xmlDoc, tResult);
        }

        /// <summary>
        /// Holds the few invoice fields this class needs to annotate upload answers: supplier CUI,
        /// registration name, ID, type code and issue date.
        /// </summary>
        public class INVOICE
        {
            public Party SupplierParty { get; set; } = new Party();

            public Party CustomerParty { get; set; } = new Party();

            public string ID { get; set; }

            public string InvoiceTypeCode { get; set; }

            public DateTime IssueDate { get; set; }

            /// <summary>
            /// Any failure returns an INVOICE whose fields are null and whose IssueDate is
            /// DateTime.MinValue.
            /// </summary>
            public static INVOICE LoadFromXml(string xmlContent)
            {
                var invoice = new INVOICE();

                try
                {
                    var xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(xmlContent.ToLower());
                    invoice = LoadFromXmlDoc(xmlDoc);
                }
                catch (Exception ex)
                {
                }

                return invoice;
            }

            /// <summary>
            /// All fields are read inside one try, in order, so a failure part way keeps the fields
            /// already read and leaves the rest at their defaults.
            /// </summary>
            public static INVOICE LoadFromXmlDoc(XmlDocument xmlDoc)
            {
                var invoice = new INVOICE();

                try
                {
                    var xmlns = Functions.GetXmlNamespaceManager(xmlDoc);

                    //furnizor

                    //company id
                    try
                    {
                        // A missing node throws on InnerText and is caught; a value that IsCFValid
                        // rejects is cleared to null, and either way the next location is tried.
                        invoice.SupplierParty.CompanyID = Functions.GetCFWithoutRO(xmlDoc.SelectSingleNode("//cac:accountingsupplierparty//cac:party//cac:partylegalentity//cbc:companyid", xmlns).InnerText);
                        if (!Functions.IsCFValid(invoice.SupplierParty.CompanyID))
                            invoice.SupplierParty.CompanyID = null;
                    }
                    catch (Exception ex)
                    {
                    }

                    // Second location: the party identification ID.
                    if (invoice.SupplierParty.CompanyID == null)
                    {
                        try
                        {
                            invoice.SupplierParty.CompanyID = Functions.GetCFWithoutRO(xmlDoc.SelectSingleNode("//cac:accountingsupplierparty//cac:party//cac:partyidentification//cbc:id", xmlns).InnerText);
                            if (!Functions.IsCFValid(invoice.SupplierParty.CompanyID))
                                invoice.SupplierParty.CompanyID = null;
                        }
                        catch
                        {
                        }
                    }

                    // Third location: the company ID under the party tax scheme.
                    if (invoice.SupplierParty.CompanyID == null)
                    {
                        try
                        {
                            invoice.SupplierParty.CompanyID = Functions.GetCFWithoutRO(xmlDoc.SelectSingleNode("//cac:accountingsupplierparty//cac:party//cac:partytaxscheme//cbc:companyid", xmlns).InnerText);
                            if (!Functions.IsCFValid(invoice.SupplierParty.CompanyID))
                                invoice.SupplierParty.CompanyID = null;
                        }
                        catch
                        {
                        }
                    }

                    //RegistrationName - Precizari SC si SRL eliminate                    
                    invoice.SupplierParty.RegistrationName = Functions.GetDenumireFirmaWithoutSC_AND_SRL(xmlDoc.SelectSingleNode("//cac:accountingsupplierparty//cac:party//cac:partylegalentity//cbc:registrationname", xmlns).InnerText).Trim();

                    // The date must be exactly yyyy-MM-dd after trimming; another form throws and
                    // leaves ID and InvoiceTypeCode unset. A missing registration name above has
                    // the same effect.
                    invoice.IssueDate = DateTime.ParseExact(xmlDoc.SelectSingleNode("//cbc:issuedate", xmlns).InnerText.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture);

                    // Takes the first cbc:id in document order at any depth.
                    invoice.ID = xmlDoc.SelectSingleNode("//cbc:id", xmlns).InnerText.Trim();

                    invoice.InvoiceTypeCode = xmlDoc.SelectSingleNode("//cbc:invoicetypecode", xmlns).InnerText.Trim();
                }
                catch (Exception ex)
                {
                }

                return invoice;
            }


            public class Party
            {
                public string CompanyID { get; set; }

                public string RegistrationName { get; set; }

                public PostalAdress PostalAdress { get; set; } = new PostalAdress();
            }

            public class PostalAdress
            {
                public string StreetName { get; set; }

                public string CityName { get; set; }

                public string CountrySubentity { get; set; }

                public string Country { get; set; }
            }
        }

        /// <summary>
        /// ParseXmlResultStareMesaj sets Factura when the root element is an invoice and Mesaj
        /// otherwise.
        /// </summary>
        public enum ETipMesaj
        {
            Factura = 0,
            Mesaj = 1
        }

        /// <summary>
        /// Result of status, upload and download calls; most fields are copied from root attributes
        /// by ParseXmlResultStareMesaj.
        /// </summary>
        public class TaskResultStareMesaj : TaskResult
        {
            public string ID_Descarcare { get; set; }

            public string ID_Incarcare { get; set; }

            public string CIF_Emitent { get; set; }
            
            public string ID_Factura { get; set; }

            public DateTime IssueDate { get; set; }

            public DateTime DataResponse { get; set; }

            public ETipMesaj TipMesaj { get; set; } = ETipMesaj.Mesaj;

            /// <summary>
            /// Set only when Message is exactly "SpikeArrest", the text Navigate writes for HTTP
            /// 429.
            /// </summary>
            public bool SpikeArrest { get; set; } = false;
        }

        /// <summary>
        /// Filled by GetListaMesaje from the Mesaje list of the JSON answer.
        /// </summary>
        public class TaskResultListaMesaje : TaskResult
        {
            public Mesaj[] MesajeSPV { get; set; }
        }

        public class TaskResultWithStatusCode : TaskResult
        {
            public HttpStatusCode StatusCode { get; set; }
        }

        /// <summary>
        /// Shape of the JSON error body read for statuses that have no case of their own in
        /// Navigate; only Message is used.
        /// </summary>
        public class EroareBadRequest
        {
            public string TimeStamp { get; set; }

            public string Status { get; set; }

            public string Error { get; set; }

            public string Message { get; set; }
        }

        /// <summary>
        /// Shape of a 200 answer whose body starts with {"eroare; Eroare becomes the failure
        /// message.
        /// </summary>
        public class EroareSPV
        {
            public string Eroare { get; set; }

            public string Titlu { get; set; }
        }

        public class Mesaj
        {
            public string ID { get; set; }

            public string Tip { get; set; }

            /// <summary>
            /// Read with the yyyyMMddHHmm date converter passed to DeserializeObject, so the value
            /// is twelve digits with no separators.
            /// </summary>
            public DateTime Data_Creare { get; set; }

            public string Detalii { get; set; }

            public string ID_solicitare { get; set; }

            public string CIF { get; set; }
        }

        /// <summary>
        /// JSON answer of the message list; CUI carries the comma-separated CUIs that
        /// GetAccesTokenAsync stores the token for.
        /// </summary>
        public class MesajeSPV
        {
            public string Titlu { get; set; }

            public List<Mesaj> Mesaje { get; set; }

            public string CNP { get; set; }

            public string CUI { get; set; }

            public string Serial { get; set; }

            public string Eroare { get; set; }
        }

        public static TaskResultStareMesaj GetStareMesaj(string id_incarcare, string cui, bool isTest = true)
        {
            // Blocking wrapper; see RunSync.
            return RunSync(() => GetStareMesajAsync(id_incarcare, cui, isTest));
        }

        /// <summary>
        /// Checks the id before asking for a token, so an empty id never opens the token dialog. A
        /// failed request is returned as it is; a successful one is parsed.
        /// </summary>
        public static async Task<TaskResultStareMesaj> GetStareMesajAsync(string id_incarcare, string cui, bool isTest = true)
        {
            var tResultStare = new TaskResultStareMesaj();

            if (Functions.IsNullOrEmpty(id_incarcare))
            {
                tResultStare.Success = false;
                tResultStare.Message = "Nu ati transmis id-ul mesajului.";
                return tResultStare;
            }

            var accesToken = await GetAccesTokenAsync(cui, isTest);

            if (!accesToken.IsValid)
            {
                tResultStare.Message = accesToken.ErrorMessage;
                return tResultStare;
            }

            var url = Properties.Settings.Default.ControlLibrary2015_ro_anaf_api + "/prod/FCTEL/rest/stareMesaj";

            if (isTest)
                url = Properties.Settings.Default.ControlLibrary2015_ro_anaf_api + "/test/FCTEL/rest/stareMesaj";

            // The id is appended as given, without URL encoding.
            url += "?id_incarcare=" + id_incarcare;

            var result = await Navigate(cui, accesToken.AccessToken, isTest, url);

            tResultStare.Success = result.Success;
            tResultStare.Message = result.Message;

            if (!tResultStare.Success)
            {
                return tResultStare;
            }

            ParseXmlResultStareMesaj(tResultStare);

            return tResultStare;
        }

        /// <summary>
        /// Fills the result from an XML answer held in Message. A body that does not load as XML
        /// leaves the result untouched; an invoice root only sets TipMesaj; otherwise known root
        /// attributes are copied and child error messages may replace Message.
        /// </summary>
        public static void ParseXmlResultStareMesaj(TaskResultStareMesaj tResultStareMesaj)
        {
            if (tResultStareMesaj.Message == "SpikeArrest")
            {
                tResultStareMesaj.SpikeArrest = true;
                return;
            }

            var xmlDoc = new XmlDocument();
            try
            {
                var xmlResult = tResultStareMesaj.Message;

                // The test ignores case, so "<Invoice xmlns=...>" also gets an XML declaration
                // line placed before it; only the test uses the lowercased text.
                if (xmlResult.ToLower().StartsWith("<invoice"))
                    xmlResult = "<?xml version=\"1.0\"?>" + Environment.NewLine + xmlResult;

                xmlDoc.LoadXml(xmlResult);
            }
            catch (Exception ex)
            {
                return;
            }

            // Name includes any prefix, so a root named "ubl:Invoice" is not taken as an invoice
            // here.
            if (xmlDoc.DocumentElement.Name.ToLower() == "invoice")
            {
                tResultStareMesaj.TipMesaj = ETipMesaj.Factura;
                return;
            }
            else
            {
                tResultStareMesaj.TipMesaj = ETipMesaj.Mesaj;

                // Both stare and message write Message, so when both are present the later
                // attribute wins; CheckForErrorMessage below can replace it again.
                foreach (XmlAttribute xAtribute in xmlDoc.DocumentElement.Attributes)
                {
                    if (xAtribute.Name.ToLower() == "id_descarcare")//nu_descarcare
                    {
                        tResultStareMesaj.ID_Descarcare = xAtribute.InnerText;
                    }
                    else if (xAtribute.Name.ToLower() == "index_incarcare")//nu_incarcare
                    {
                        tResultStareMesaj.ID_Incarcare = xAtribute.InnerText;
                    }
                    else if (xAtribute.Name.ToLower() == "stare")//mesaj
                    {
                        tResultStareMesaj.Message = xAtribute.InnerText;
                    }
                    else if (xAtribute.Name.ToLower() == "message")
                    {
                        tResultStareMesaj.Message = xAtribute.InnerText;
                    }
                    else if (xAtribute.Name.ToLower() == "cif_emitent")
                    {
                        tResultStareMesaj.CIF_Emitent = xAtribute.InnerText;
                    }
                    else if (xAtribute.Name.ToLower() == "id_factura")
                    {
                        tResultStareMesaj.ID_Factura = xAtribute.InnerText;
                    }
                    else if (xAtribute.Name.ToLower() == "issue_date")
                    {
                        // issue_date must be dd.MM.yyyy, the form UploadFacturaAsync writes;
                        // another form throws FormatException, which is outside the try above and
                        // reaches the caller.
                        tResultStareMesaj.IssueDate = DateTime.ParseExact(xAtribute.InnerText, "dd.MM.yyyy", CultureInfo.InvariantCulture);
                    }
                    else if (xAtribute.Name.ToLower() == "dateresponse")
                    {
                        // dateresponse must be twelve digits, year through minute; any other text
                        // throws the same way.
                        tResultStareMesaj.DataResponse = DateTime.ParseExact(xAtribute.InnerText, "yyyyMMddHHmm", CultureInfo.InvariantCulture);
                    }
                }

                CheckForErrorMessage(xmlDoc, tResultStareMesaj);                
            }

            return;
        }

        /// <summary>
        /// Walks the direct children of the root and collects the text of every errorMessage
        /// attribute, matched without case. Each text is cut at the "E: validari globale" and
        /// SCHEMATRON markers and at line breaks; empty pieces are dropped and runs of tabs become
        /// one tab. Message is replaced only when at least one piece remains; Success is not
        /// changed.
        /// </summary>
        private static void CheckForErrorMessage(XmlDocument xmlDoc, TaskResult tResult)
        {
            var listSchematronErrors = new List<string>();

            foreach (XmlNode xmlN in xmlDoc.DocumentElement.ChildNodes)
            {
                foreach (XmlAttribute xAtribute2 in xmlN.Attributes)
                {
                    //nume atribut
                    //errorMessage
                    if (xAtribute2.Name.ToLower() == "errormessage")
                    {
                        // Example: "SCHEMATRON\n\tR1\t\tbad total" splits into the single piece
                        // "\tR1\t\tbad total", which becomes "R1\tbad total".
                        var list1 = xAtribute2.InnerText.Split(new string[] { "E: validari globale", "SCHEMATRON", Environment.NewLine, "\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();

                        foreach (var l in list1)
                        {
                            if (!Functions.IsNullOrEmpty(l.Trim()))
                            {
                                listSchematronErrors.Add(string.Join("\t", l.Split(new string[] { "\t" }, StringSplitOptions.RemoveEmptyEntries)).Trim());
                            }
                        }
                    }
                }
            }

            if (listSchematronErrors.Count > 0)
                tResult.Message = string.Join(Environment.NewLine, listSchematronErrors);
        }

        //ATENTIE : idSolicitare sau idMesaj
        public static TaskResultStareMesaj DownloadMesaj(string id, string cui, string filePath, bool isRecipisa = false, bool isTest=true)
        {
            // Blocking wrapper; see RunSync.
            return RunSync(() => DownloadMesajAsync(id, cui, filePath, isRecipisa, isTest));
        }

        //ATENTIE : idSolicitare sau idMesaj
        public static async Task<TaskResultStareMesaj> DownloadMesajAsync(string id, string cui, string filePath, bool isRecipisa = false, bool isTest = true)
        {            
            var tResultStareMesaj = new TaskResultStareMesaj();
            // Returns before any token request; Success is left at the TaskResult default.
            if (Functions.IsNullOrEmpty(id))
            {
                tResultStareMesaj.Message = "Nu ati transmis id-ul mesajului.";
                return tResultStareMesaj;
            }

            var id_descarcare = "";

            if (isRecipisa)
            {
                tResultStareMesaj = await GetStareMesajAsync(id, cui, isTest);
                // A status with no download id comes back with Success false and the status text
                // as Message.
                if (Functions.IsNullOrEmpty(tResultStareMesaj.ID_Descarcare))
                {
                    tResultStareMesaj.Success = false;
                    return tResultStareMesaj;
                }

                id_descarcare = tResultStareMesaj.ID_Descarcare;
            }
            else
            {
                id_descarcare = id;
            }

            var tResult = await DownloadMesajAsyncInternal(id_descarcare, cui, filePath, isTest);

            // Only Success and Message are overwritten, so fields from the status query, such as
            // ID_Descarcare, stay on the result.
            tResultStareMesaj.Success = tResult.Success;            
            tResultStareMesaj.Message = tResult.Message;

            if (tResult.Success)
            {
                // ne mutam pe cealalta parte unde avem doar recipisele
                var tResultStareMesajFromZip = GetTaskResultStareMesajFromZip(filePath);
                // A readable zip with at most two entries replaces the whole result, dropping
                // fields taken from the status query.
                if (tResultStareMesajFromZip.Success)
                {
                    tResultStareMesaj = tResultStareMesajFromZip;
                }
            }

            // When the zip was not used, Message is the saved file path or an error text; neither
            // loads as XML, so this call changes nothing in that case.
            ParseXmlResultStareMesaj(tResultStareMesaj);


            // A receipt that names an upload index but carries no download id triggers a status
            // query for that index to fill ID_Descarcare.
            if (tResultStareMesaj.TipMesaj == ETipMesaj.Mesaj
                && !Functions.IsNullOrEmpty(tResultStareMesaj.ID_Incarcare)
                && Functions.IsNullOrEmpty(tResultStareMesaj.ID_Descarcare)
                )
            {

                var tResultStareMesajFull = await GetStareMesajAsync(tResultStareMesaj.ID_Incarcare, cui, isTest);
                if (id_descarcare != tResultStareMesajFull.ID_Descarcare)
                    tResultStareMesaj.ID_Descarcare = tResultStareMesajFull.ID_Descarcare;
            }

            return tResultStareMesaj;
        }

        /// <summary>
        /// Reads a downloaded receipt zip. More than two entries is rejected; entries whose name
        /// contains "semnatura" (case-sensitive) are skipped, and the first other entry gives
        /// ID_Incarcare from its name and Message from its text, which is then parsed. Any
        /// exception while opening or reading sets Success false with the error text.
        /// </summary>
        public static TaskResultStareMesaj GetTaskResultStareMesajFromZip(string filePath)
        {
            var tResult = new TaskResultStareMesaj();
            try
            {
                tResult.Success = true;
                using (ZipFile zf = new ZipFile(filePath))
                {
                    // Example: a content file plus a signature file is two entries and is read; a
                    // third entry rejects the file.
                    if (zf.Entries.Count > 2)
                    {
                        tResult.Success = false;
                        tResult.Message = "Nu este un fisier valid de recipisa pentru Efactura.";
                        return tResult;
                    }

                    foreach (ZipEntry zipEntry in zf.Entries)
                    {
                        if (zipEntry.FileName.Contains("semnatura"))
                            continue;

                        using (var stream = zipEntry.OpenReader())
                        {
                            using (var sr = new StreamReader(stream))
                            {
                                // Example: entry "3001.xml" gives ID_Incarcare "3001"; an
                                // index_incarcare attribute in the XML can overwrite it during
                                // parsing.
                                tResult.ID_Incarcare = Path.GetFileNameWithoutExtension(zipEntry.FileName);
                                tResult.Message = sr.ReadToEnd();
                            }

                            // Only the first non-signature entry is read.
                            break;
                        }
                    }
                }

                // With no readable entry Message stays null; parsing then returns without change
                // and Success stays true.
                ParseXmlResultStareMesaj(tResult);
            }
            catch (Exception ex)
            {
                tResult.Success = false;
                tResult.Message = Functions.GetFullErrorMessage(ex, true);
                return tResult;
            }

            return tResult;
        }

        /// <summary>
        /// GETs the download endpoint and writes the returned bytes to filePath, replacing any file
        /// there. On success Message becomes the path instead of the attachment name.
        /// </summary>
        private static async Task<TaskResult> DownloadMesajAsyncInternal(string id_descarcare, string cui, string filePath, bool isTest = true)
        {
            var tResult = new TaskResult();
            if (Functions.IsNullOrEmpty(id_descarcare))
            {
                tResult.Success = false;
                tResult.Message = "Nu ati transmis id-ul de descarcare.";
                return tResult;
            }

            var accesToken = await GetAccesTokenAsync(cui, isTest);

            if (!accesToken.IsValid)
            {
                tResult.Message = accesToken.ErrorMessage;
                return tResult;
            }

            var url = Properties.Settings.Default.ControlLibrary2015_ro_anaf_api + "/prod/FCTEL/rest/descarcare";

            if (isTest)
                url = Properties.Settings.Default.ControlLibrary2015_ro_anaf_api + "/test/FCTEL/rest/descarcare";

            url += "?id=" + id_descarcare;

            tResult = await Navigate(cui, accesToken.AccessToken, isTest, url);

            // Navigate fills ByteData only when the answer names an attachment file; a successful
            // answer without one leaves ByteData null, and the write below then throws and is
            // reported as a failure.
            if (!tResult.Success)
            {
                return tResult;
            }

            try
            {
                File.WriteAllBytes(filePath, tResult.ByteData);
                tResult.Message = filePath;
            }
            catch (Exception ex)
            {
                tResult.Success = false;
                tResult.Message = Functions.GetFullErrorMessage(ex, true);
            }

            return tResult;
        }

        /// <summary>
        /// Blocking list query that fetches the token itself and lets Navigate retry once on 403. A
        /// failure returns the server message; on success the JSON list is turned into MesajeSPV.
        /// </summary>
        public static TaskResultListaMesaje GetListaMesaje(int zile, string cui, bool isTest)
        {
            var result = new TaskResultListaMesaje();

            var tResult = RunSync(() => GetListaMesajeAsync(zile, cui, null, isTest, true));

            result.Success = tResult.Success;
            result.Message = tResult.Message;

            if (!result.Success)
                return result;

            try
            {
                // A body that fails to deserialize, or has no Mesaje list, is only logged, and the
                // result stays successful with MesajeSPV null.
                result.MesajeSPV = JsonConvert.DeserializeObject<MesajeSPV>(tResult.Message, new JsonConverter[] { new IsoDateTimeConverter { DateTimeFormat = "yyyyMMddHHmm" } }).Mesaje.ToArray();
            }
            catch (Exception ex)
            {
                Functions.AddToLogAsync("Controllibrary2015.log", "Deserializare mesaje spv." + Environment.NewLine + ex.Message + Environment.NewLine + tResult.Message);
            }

            return result;
        }

        /// <summary>
        /// Returns the raw JSON of the message list in Message. An empty CUI fails first; a
        /// supplied token is used as is, otherwise one is fetched; every exception ends in a failed
        /// result with the full error text.
        /// </summary>
        public static async Task<TaskResult> GetListaMesajeAsync(int zile, string cui, string acces_token = null, bool isTest = true, bool retryIfTokenIsInvalid = true)
        {
            var tResult = new TaskResult();

            try
            {
                if (Functions.IsNullOrEmpty(cui))
                {
                    tResult.Success = false;
                    tResult.Message = "Nu ati transmis cui-ul pentru care doriti sa obtineti lista mesajelor.";
                    return tResult;
                }

                var accesToken = acces_token;

                if (Functions.IsNullOrEmpty(accesToken))
                {
                    // When no token is supplied the stored token is reused and not regenerated.
                    var token = await GetAccesTokenAsync(cui, isTest, false);

                    if (!token.IsValid)
                    {
                        tResult.Success = false;
                        tResult.Message = token.ErrorMessage;
                        return tResult;
                    }

                    accesToken = token.AccessToken;
                }

                var url = Properties.Settings.Default.ControlLibrary2015_ro_anaf_api + "/prod/FCTEL/rest/listaMesajeFactura";

                if (isTest)
                    url = Properties.Settings.Default.ControlLibrary2015_ro_anaf_api + "/test/FCTEL/rest/listaMesajeFactura";


                // Example: zile 60 and CUI "111" append "?zile=60&cif=111".
                url += "?zile=" + zile.ToString() + "&cif=" + cui;

                // A null body makes Navigate send a GET, so the content type passed here is not
                // used.
                tResult = await Navigate(cui, accesToken, isTest, url, null, "text/xml", retryIfTokenIsInvalid);
            }
            catch (Exception ex)
            {
                tResult.Success = false;
                tResult.Message = Functions.GetFullErrorMessage(ex, true);
            }

            return tResult;
        }

        /// <summary>
        /// Sends one request with the bearer token: POST with the body when xmlString is not empty,
        /// otherwise GET. An answer naming an attachment file counts as success whatever its
        /// status; any other answer is read as text and judged by status code. A 403 can refresh or
        /// regenerate the token and repeat the request once.
        /// </summary>
        internal static async Task<TaskResult> Navigate(string cui, string acces_token, bool isTest, string url_request, string xmlString = null, string content_type = "text/xml", bool retryIfTokenIsInvalid = true)
        {
            var tResult = new TaskResult { Success = true };

            try
            {
                var handler = new HttpClientHandler();

                // Disposing the HttpClient also disposes the handler created for it, so each call
                // opens fresh connections.
                using (var httpclient = new HttpClient(handler))
                {
                    httpclient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", acces_token);

                    HttpResponseMessage result = null;

                    if (!Functions.IsNullOrEmpty(xmlString))
                    {
                        var content = new StringContent(xmlString, Encoding.UTF8, content_type);
                        result = await httpclient.PostAsync(url_request, content);
                    }
                    else
                    {
                        result = await httpclient.GetAsync(url_request);
                    }

                    var contentDispositionHeader = result.Content.Headers.ContentDisposition;

                    // This check runs before the status switch, so the attachment and its file
                    // name are returned without looking at the status code.
                    if (!Functions.IsNullOrEmpty(contentDispositionHeader?.FileName))
                    {
                        tResult.Success = true;
                        tResult.Message = result.Content.Headers.ContentDisposition?.FileName;
                        tResult.ByteData = await result.Content.ReadAsByteArrayAsync();
                        return tResult;
                    }

                    tResult.Message = await result.Content.ReadAsStringAsync();

                    switch (result.StatusCode)
                    {
                        case HttpStatusCode.OK:
                            {
                                // Only a body starting exactly with {"eroare counts; leading
                                // whitespace or another first key is treated as success.
                                if (tResult.Message.StartsWith("{\"eroare"))
                                {
                                    tResult.Success = false;

                                    // Example: {"eroare":"Nu exista mesaje ..."} leaves Message
                                    // "Nu exista mesaje ...", one of the texts GetAccesTokenAsync
                                    // lets through.
                                    tResult.Message = JsonConvert.DeserializeObject<EroareSPV>(tResult.Message).Eroare;
                                }
                                break;
                            }
                        case HttpStatusCode.NotFound:
                            {
                                tResult.Success = false;
                                tResult.Message = "Pagina nu a fost gasita.";
                                break;
                            }
                        //cand userul nu e inregistrat pe sistem sau s-a inregistrat dar nu e valid tokenul
                        case HttpStatusCode.Forbidden:
                            {
                                tResult.Success = false;
                                tResult.Message = "Codul de autorizare pentru CUI-ul " + cui + " a expirat sau este incorect.";

                                // With the retry flag off the 403 message is returned as it is,
                                // which is how the retried call and the check in
                                // GetAccesTokenAsync stop recursion.
                                if (retryIfTokenIsInvalid)
                                {
                                    // Looks for a stored non-empty refresh token belonging to the
                                    // failing access token; the table is decoded, so the plain
                                    // texts compare.
                                    var refreshToken = GetTokensDataTable().AsEnumerable().Where(t => t["token"].ToString() == acces_token && !Functions.IsNullOrEmpty(t["refresh_token"])).Select(t => t["refresh_token"].ToString()).FirstOrDefault();

                                    OAUTH2.Token token;

                                    if (Functions.IsNullOrEmpty(refreshToken))
                                    {
                                        // Passing true deletes the stored row for the CUI and
                                        // opens the token dialog again.
                                        token = await GetAccesTokenAsync(cui, isTest, true);
                                    }
                                    else
                                    {
                                        token = await OAUTH2.RefreshAccesTokenAsync(client_id, client_secret, refreshToken, tokenURL);

                                        if (!token.IsValid)
                                        {
                                            // A failed refresh falls back to the same dialog-based
                                            // regeneration.
                                            token = await GetAccesTokenAsync(cui, isTest, true);
                                        }
                                        else
                                        {
                                            // The refreshed tokens replace the expired one in every
                                            // row that held it, and the file is saved encoded as in
                                            // GetAccesTokenAsync.
                                            var dtTokens = GetTokensDataTable();
                                            foreach (DataRow r in dtTokens.Rows)
                                            {
                                                if (r["token"].ToString() == acces_token)
                                                {
                                                    r["token"] = token.AccessToken;
                                                    r["refresh_token"] = token.RefreshToken ?? "";
                                                    r["token_type"] = token.TokenType ?? "";
                                                    // Uses the same minutes-based expiry as
                                                    // GetAccesTokenAsync.
                                                    r["expiration_date"] = DateTime.Now.AddMinutes(token.ExpiresIn);
                                                }

                                                r["token"] = Functions.EncodeString(r["token"].ToString(), tokensSecret);
                                                r["refresh_token"] = Functions.EncodeString(r["refresh_token"].ToString(), tokensSecret);
                                            }

                                            dtTokens.WriteXml(Functions.GetSettingsFolder() + "\\tokens.xml");
                                        }
                                    }

                                    // Any token still invalid after refresh or regeneration ends
                                    // the call with its error, prefixed.
                                    if (!token.IsValid)
                                    {
                                        tResult.Success = false;
                                        tResult.Message = "Regenerare token." + Environment.NewLine + token.ErrorMessage;
                                        return tResult;
                                    }

                                    // The retry passes false, so at most one extra request is
                                    // made, and its result replaces the 403 result.
                                    tResult = await Navigate(cui, token.AccessToken, isTest, url_request, xmlString, content_type, false);
                                }

                                break;
                            }
                        //SpikeArrest 	In situația declanșării SpikeArrestului se va întoarce în mesajul de răspuns codul HTTP 429 – Too Many requests
                        case (HttpStatusCode)429:
                            {
                                tResult.Success = false;
                                // This exact text is what ParseXmlResultStareMesaj checks to set
                                // SpikeArrest.
                                tResult.Message = "SpikeArrest";
                                break;
                            }
                        case HttpStatusCode.BadRequest:
                        case HttpStatusCode.Unauthorized:
                        case HttpStatusCode.PaymentRequired:
                        default:
                            {
                                // Every status without its own case is treated as a JSON error
                                // body; a non-JSON or empty body makes this code throw, ending in
                                // the catch below.
                                tResult.Success = false;

                                var err = JsonConvert.DeserializeObject<EroareBadRequest>(tResult.Message);

                                // When the JSON has no message the raw body stays as Message.
                                if (!Functions.IsNullOrEmpty(err.Message))
                                    tResult.Message = err.Message;
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                tResult.Success = false;
                // The log keeps the body read so far together with the exception, before Message
                // is replaced by the exception text.
                await Functions.AddToLogAsync("ControlLibrary2015.log", tResult.Message + Environment.NewLine + Functions.GetFullErrorMessage(ex, true));
                tResult.Message = Functions.GetFullErrorMessage(ex, true);
            }

            return tResult;
        }
    }
}
