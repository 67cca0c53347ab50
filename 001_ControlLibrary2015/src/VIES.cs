/*
 * Looks up a company's name, address and VAT validity in the EU VIES service, by country code and
 * fiscal code, and returns them as an InfoTert. GetInfoTert checks its arguments first. When
 * Functions.IsNetCore is true it blocks on the async path; otherwise it runs the lookup behind a
 * modal Form_ViesRequest dialog. Both paths reach GetInfoTertInternalAsync, which tries the REST
 * API and falls back to the SOAP checkVatService when that fails. Name and address from either
 * source pass through ReplaceChars, which strips HTML entities and line breaks.
 */
using ControlLibrary2015.Forms;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;

namespace ControlLibrary2015
{
    //Source: https://startbootstrap.com/blog/check-valid-vat-numbers-javascript-vies
    //API:    https://ec.europa.eu/taxation_customs/vies/rest-api/ms/XX/vat/#######
    //SOAP:   https://ec.europa.eu/taxation_customs/vies/services/checkVatService

    public static class VIES
    {
        /// <summary>
        /// Success means a source answered with both name and address, and IsTva is that answer's
        /// validity flag. Message carries the error text when Success is false. The string fields
        /// start empty, not null.
        /// </summary>
        public class InfoTert
        {
            public bool Success { get; set; }
            public bool IsTva { get; set; }
            public string Message { get; set; } = "";
            public string Denumire { get; set; } = "";
            public string Adresa { get; set; } = "";
        }

        public static InfoTert GetInfoTert(string tara = null, string cod_fiscal = null)
        {
            InfoTert tResult = new InfoTert();
            // Missing input returns Success false with a message and makes no request at all.
            if (Functions.IsNullOrEmpty(tara) || Functions.IsNullOrEmpty(cod_fiscal))
            {
                tResult.Message = "Parametri incorecti!";
                return tResult;
            }

            if (Functions.IsNetCore())
            {
                // Blocks the calling thread until the async lookup finishes.
                tResult = GetInfoTertAsync(tara, cod_fiscal).Result;
            }
            else
            {
                tResult = GetInfoTertWindowsForms(tara, cod_fiscal);
            }

            return tResult;
        }

        //async version for callers
        public static async Task<InfoTert> GetInfoTertAsync(string tara = null, string cod_fiscal = null)
        {
            InfoTert tResult = new InfoTert();
            // The check is repeated because this public method can be called directly, without
            // going through GetInfoTert.
            if (Functions.IsNullOrEmpty(tara) || Functions.IsNullOrEmpty(cod_fiscal))
            {
                tResult.Message = "Parametri incorecti!";
                return tResult;
            }

            //call internal async
            tResult = await GetInfoTertInternalAsync(tara, cod_fiscal);
            return tResult;
        }

        private static InfoTert GetInfoTertWindowsForms(string tara = null, string cod_fiscal = null)
        {
            // This stays the result if the dialog is closed before the background lookup assigns
            // tResult.
            InfoTert tResult = new InfoTert
            {
                Success = false,
                Message = "Operatie abandonata!"
            };
            Form_ViesRequest frmViesRequest = new Form_ViesRequest();
            // The work starts only once the form is shown, so Invoke has a window handle to
            // marshal to. The lambda captures tResult, and its assignment on the worker thread is
            // what this method returns after ShowDialog.
            frmViesRequest.Shown += async (sender, args) =>
            {
                //Run on background thread
                await Task.Run(() =>
                {
                    // Labels are set through Invoke because this code runs on a thread-pool
                    // thread.
                    frmViesRequest.Invoke(new Action(() =>
                    {
                        frmViesRequest.lbl_Tara.Text = tara;
                        frmViesRequest.lbl_CodFiscal.Text = cod_fiscal;
                    }));

                    tResult = GetInfoTertInternalAsync(tara, cod_fiscal).Result;
                    if (frmViesRequest != null)
                    {
                        // Setting DialogResult closes the modal dialog and lets ShowDialog return:
                        // OK on success, Cancel otherwise.
                        frmViesRequest.Invoke(new Action(() =>
                        {
                            if (tResult.Success)
                            {
                                frmViesRequest.DialogResult = DialogResult.OK;
                            }
                            else
                            {
                                frmViesRequest.DialogResult = DialogResult.Cancel;
                            }
                        }));
                    }
                });
            }; // Run an async operation when required.
            frmViesRequest.ShowDialog();
            frmViesRequest?.Dispose();
            frmViesRequest = null;

            return tResult;
        }

        private static async Task<InfoTert> GetInfoTertInternalAsync(string tara = null, string cod_fiscal = null)
        {
            InfoTert tResult = new InfoTert();

            //Get Info from API; on failure use the SOAP service.
            tResult = await GetAPIResponse(tara, cod_fiscal);
            // A REST network error, bad JSON or a reply lacking name or address all lead to the
            // SOAP call. The SOAP result is returned as it is, even when it fails too, so the REST
            // message is discarded.
            if (!tResult.Success)
            {
                tResult = GetSOAPResponse(tara, cod_fiscal);
            }

            return tResult;
        }

        /// <summary>
        /// Performs a GET request to the VIES API and parses the JSON result.
        /// Returns an InfoTert with parsed name/address or an error message.
        /// </summary>
        private static async Task<InfoTert> GetAPIResponse(string tara, string cod_fiscal)
        {
            InfoTert tResult = new InfoTert();

            //Preparing request - build URL safely
            List<string> list_ReqPars = new List<string>();

            // The base URL comes from application settings, and both codes are URL-encoded into
            // the path; for example, RO and 123 give the base followed by RO/vat/123.
            string url = $"{Properties.Settings.Default.ControlLibrary2015_eu_europa_ec_vies_rest_api}{HttpUtility.UrlEncode(tara)}/vat/{HttpUtility.UrlEncode(cod_fiscal)}";
            HttpWebRequest sReq = (HttpWebRequest)WebRequest.Create(url);
            sReq.Method = "GET";
            // Redirects are not followed, and the no-cache policy makes every lookup reach the
            // service.
            sReq.AllowAutoRedirect = false;
            sReq.ContentType = "application/x-www-form-urlencoded";
            sReq.Credentials = CredentialCache.DefaultCredentials;
            sReq.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);

            list_ReqPars.Add("memberStateCode=" + HttpUtility.UrlEncode(tara));
            list_ReqPars.Add("number=" + HttpUtility.UrlEncode(cod_fiscal));

            HttpWebResponse sRes;
            try
            {
                // Either call raises a WebException for an error status or a network failure, and
                // the catch turns it into a message.
                if (Functions.IsNetCore())
                {
                    sRes = (HttpWebResponse)await sReq.GetResponseAsync();
                }
                else
                {
                    sRes = (HttpWebResponse)sReq.GetResponse();
                }
            }
            catch (Exception ex)
            {
                tResult.Message = "Eroare: " + ex.Message;
                return tResult;
            }

            //https://stackoverflow.com/questions/33143076/what-is-the-correct-way-of-reading-the-streamreader-response-two-times
            //Senders response
            StreamReader sResStr = new StreamReader(sRes.GetResponseStream());
            // The whole body is read as text before the stream and the response are closed.
            string sReqResult_Formatted = sResStr.ReadToEnd();
            sResStr.Close();
            sRes.Close();
            sReq = null;

            //deserialization
            VIES_REQUEST ret = new VIES_REQUEST();
            try
            {
                // JsonConvert maps properties by name and returns null for an empty or literal
                // null body, which the check below handles.
                ret = JsonConvert.DeserializeObject<VIES_REQUEST>(sReqResult_Formatted);
            }
            catch (Exception ex)
            {
                tResult.Success = false;
                tResult.Message = ex.Message;
                return tResult;
            }

            // ReplaceChars throws on null, so a response without Name or Address is treated as a
            // failure here.
            if (ret == null || ret.Name == null || ret.Address == null)
            {
                tResult.Success = false;
                // The service's UserError becomes the message, or an empty string when the reply
                // has none.
                tResult.Message = ret?.UserError ?? "";
                return tResult;
            }

            tResult.Success = true;
            tResult.Denumire = ReplaceChars(ret.Name);
            tResult.Adresa = ReplaceChars(ret.Address);
            // IsValid is copied even when it is false, so Success true with IsTva false means the
            // service answered but reported the number as not valid.
            tResult.IsTva = ret.IsValid;
            return tResult;
        }

        /// <summary>
        /// Performs the legacy SOAP check and returns an InfoTert.
        /// </summary>
        private static InfoTert GetSOAPResponse(string tara, string cod_fiscal)
        {
            InfoTert tResult = new InfoTert();
            try
            {
                // The using block disposes the generated SOAP proxy. The codes go by ref and the
                // outputs come back through out parameters.
                using (eu.europa.ec.checkVatService vies = new eu.europa.ec.checkVatService())
                {
                    vies.checkVat(ref tara, ref cod_fiscal, out var valid, out string name, out string address);
                    // Success is set before ReplaceChars runs, so a null name or address throws
                    // into the catch, and the result ends with Success false.
                    tResult.Success = true;
                    tResult.Denumire = ReplaceChars(name);
                    tResult.Adresa = ReplaceChars(address);
                    tResult.IsTva = valid;
                }
            }
            catch (Exception ex)
            {
                tResult.Success = false;
                tResult.Message = "Eroare: " + ex.Message;
            }

            return tResult;
        }

        /// <summary>
        /// For example, "Line1&lt;br /&gt;Line2\n" becomes "Line1 Line2": the break turns into a
        /// space, the newline is removed and the result is trimmed.
        /// </summary>
        public static string ReplaceChars(string sResult)
        {
            // The two arrays are parallel and must stay the same length, and the order matters:
            // "&amp;" is replaced after "&quot;" and the line breaks are removed last.
            string[] from = { "<br />", "&nbsp;", "&quot;", "&amp;", "&pound;", "&euro;", "&trade;", "\r", "\t", "\n" };
            // Entities are mapped to plain ASCII, so "&amp;" becomes the word "and" with no spaces
            // around it.
            string[] to = { " ", " ", "", "and", "L", "E", "tm", "", "", "" };
            for (int i = 0; i < from.Length; i++)
            {
                sResult = sResult.Replace(from[i], to[i]);
            }
            // Trim also removes any spaces left at either end by a leading or trailing "<br />" or
            // "&nbsp;".
            return sResult.Trim();
        }
    }

    /// <summary>
    /// This is the shape of the REST reply, and only IsValid, UserError, Name and Address are read
    /// from it here.
    /// </summary>
    class VIES_REQUEST
    {
        public bool IsValid { get; set; }
        public DateTime RequestDate { get; set; }
        public string UserError { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string RequestIdentifier { get; set; }
        public string VatNumber { get; set; }
        public ViesApproximate ViesApproximate { get; set; }
    }

    /// <summary>
    /// Nested block of approximate-match data in the reply. It is deserialized along with the rest,
    /// but none of its fields are read here.
    /// </summary>
    public class ViesApproximate
    {
        public string Name { get; set; }
        public string Street { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string CompanyType { get; set; }
        public int MatchName { get; set; }
        public int MatchStreet { get; set; }
        public int MatchPostalCode { get; set; }
        public int MatchCity { get; set; }
        public int MatchCompanyType { get; set; }
    }
}
