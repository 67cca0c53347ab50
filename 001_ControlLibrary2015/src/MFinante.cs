/*
 * Looks up a company by fiscal code in the ANAF web service and turns the first match into a Tert.
 * GetInfoTertAsync picks the service address through GET_URL_ANAF, posts a one-element JSON array
 * with the code and today's date, and hands the reply to ResponseMfinante.Parse, which
 * deserializes it into lists of Tert records. Lookup failures are not thrown to the caller; they
 * come back as a Tert with ErrorMessage set and Found false. Tert splits its raw Adresa into
 * county, locality and street parts on first use and caches them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.IO;
using System.Web.Script.Serialization;

namespace ControlLibrary2015
{
    public class MFinante
    {
        /// <summary>
        /// Preia datele furnizorului de pe SITE-ul anaf
        /// </summary>
        public static Tert GetInfoTert(string cui)
        {
            // Blocks until the asynchronous lookup completes and returns its Tert, with the same
            // error handling.
            return GetInfoTertAsync(cui).Result;
        }
        /// <summary>
        /// When the reply lists no match, the new Tert is returned as it is: Found is false and
        /// ErrorMessage is null.
        /// </summary>
        public static async Task<Tert> GetInfoTertAsync(string cui)
        {
            Tert tert = new Tert();
            try
            {
                string postData = "";

                // The code is lowercased and stripped of every 'r' and 'o', so a prefix goes away:
                // "RO 12345" becomes "12345", which is written unquoted as a JSON number. The date
                // is today's, in yyyy-MM-dd form.
                postData = "[{" + Environment.NewLine +
                "\"cui\":" + cui.ToLower().Replace("r", "").Replace("o", "").Trim() + "," + Environment.NewLine +
                "\"data\":\"" + DateTime.Now.ToString("yyyy-MM-dd") + "\"" + Environment.NewLine +
                "}]";

                string responseContent = "";
                HttpWebRequest HttpReqest = (HttpWebRequest)WebRequest.Create(GET_URL_ANAF());
                HttpReqest.ContentType = "application/json; charset=UTF-8";
                HttpReqest.Accept = "application/json";
                HttpReqest.Method = "POST";
                // The timeout is in milliseconds; a reply slower than five seconds throws and
                // lands in the catch below.
                HttpReqest.Timeout = 5000;
                byte[] bytePostData = Encoding.UTF8.GetBytes(postData);
                Stream streamPostData = HttpReqest.GetRequestStream();
                streamPostData.Write(bytePostData, 0, bytePostData.Length);
                streamPostData.Close();

                HttpWebResponse HttpResponse = (HttpWebResponse)HttpReqest.GetResponse();
                Stream streamResponse = HttpResponse.GetResponseStream();
                StreamReader streamReader = new StreamReader(streamResponse);
                responseContent = streamReader.ReadToEnd();
                streamReader.Close();

                // A maintenance notice is detected on the raw text before any parsing and produces
                // its own message.
                if (responseContent.Contains("mentenanta"))
                {
                    tert.ErrorMessage = "Serviciul web al ANAF este in mentenanta. Va rugam reincercati mai tarziu!";
                    tert.Found = false;
                    return tert;
                }

                // If parsing fails, Parse returns an object whose Found is null, so the Count
                // check below throws and the catch reports the lookup as failed with that
                // exception's message.
                ResponseMfinante responsePars = ResponseMfinante.Parse(responseContent);

                if (responsePars.Found.Count >= 1)
                {
                    // Only the first match is used, since the request asks about a single code.
                    tert = responsePars.Found[0];
                    tert.Found = true;
                    tert.ErrorMessage = "";
                }
            }
            catch (Exception ex)
            {
                // Found keeps its default false on this path.
                tert.ErrorMessage = "Nu am putut prelua denumirea firmei de pe ANAF pentru cui-ul " + cui + Environment.NewLine + ex.Message;
            }
            return tert;
        }

        /// <summary>
        /// Starts from the built-in service address in the second setting and replaces it with the
        /// text downloaded from the address in the first setting, but only when IsServiceUrl
        /// accepts that text. A failed download leaves the built-in address in place.
        /// </summary>
        private static string GET_URL_ANAF()
        {
            string urlWebUrl = Properties.Settings.Default.ControlLibrary2015_ro_torvovel_www_infoTert_URL;
            string url_default = Properties.Settings.Default.ControlLibrary2015_ro_anaf_webservicesp_PlatitorTvaRest;

            WebClient wc = new WebClient();
            try
            {
                string downloadedUrl = wc.DownloadString(urlWebUrl);
                if (IsServiceUrl(downloadedUrl, url_default))
                {
                    // Trimmed so that surrounding whitespace or a trailing newline in the
                    // downloaded text does not end up in the request address.
                    url_default = downloadedUrl.Trim();
                }
            }
            catch (Exception ex) { }

            return url_default;
        }

        /// <summary>
        /// Accepts only an absolute https address whose host equals the default address's host,
        /// ignoring case; the path may differ. Blank text, or a same-host address over plain http,
        /// is rejected.
        /// </summary>
        private static bool IsServiceUrl(string candidate, string defaultUrl)
        {
            if (string.IsNullOrWhiteSpace(candidate))
                return false;
            Uri candidateUri;
            Uri defaultUri = new Uri(defaultUrl);
            return Uri.TryCreate(candidate.Trim(), UriKind.Absolute, out candidateUri)
                && candidateUri.Scheme == Uri.UriSchemeHttps
                && string.Equals(candidateUri.Host, defaultUri.Host, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Mirrors the service's JSON reply; deserialization fills the properties by name.
        /// ErrorMessage is set only by Parse when deserialization fails.
        /// </summary>
        public class ResponseMfinante
        {
            public int Cod { get; set; }
            public string Message { get; set; }
            public List<Tert> Found { get; set; }
            public List<Tert> NotFound { get; set; }
            public string ErrorMessage { get; set; }


            /// <summary>
            /// Never throws: a deserialization error yields an empty instance with ErrorMessage set
            /// and Found, NotFound and Message left null.
            /// </summary>
            public static ResponseMfinante Parse(string jsonData)
            {
                ResponseMfinante result;
                try
                {
                    JavaScriptSerializer js = new JavaScriptSerializer();
                    result = js.Deserialize<ResponseMfinante>(jsonData);
                    return result;
                }
                catch (Exception ex)
                {
                    result = new ResponseMfinante();
                    result.ErrorMessage = ex.Message;
                }

                return result;
            }

        }

        /// <summary>
        /// One company record from the reply. Address parts are derived on demand from Adresa and
        /// cached in the private fields below.
        /// </summary>
        public class Tert
        {

            public int CUI { get; set; }
            public DateTime Data { get; set; }
            public string Denumire { get; set; }

            public bool ScpTva { get; set; }
            public bool StatusTvaIncasare { get; set; }

            /// <summary>
            /// Set only after a non-empty Adresa has been split; with an empty Adresa, the check
            /// runs again on every getter call.
            /// </summary>
            private bool adresaIsParsed = false;
            private string judet = "";
            private string localitate = "";
            private string adresa = "";

            public string GetAdresa()
            {
                if (!adresaIsParsed)
                {
                    ParseAdresa();
                }
                return adresa;
            }
            public string GetJudet()
            {
                if (!adresaIsParsed)
                {
                    ParseAdresa();
                }
                return judet;
            }
            public string GetLocalitate()
            {
                if (!adresaIsParsed)
                {
                    ParseAdresa();
                }
                return localitate;
            }
            /// <summary>
            /// Strips a leading company-form token (SC, S.C., SC. or S.C, in any case) and, only in
            /// that case, every double quote. For example, SC "ALFA" SRL gives ALFA SRL. The result
            /// is written back to Denumire, so later calls and the property itself see the
            /// shortened name.
            /// </summary>
            public string GetDenumire()
            {
                if (Denumire == null)
                    return "";
                if (Denumire != string.Empty)
                {
                    string[] s = Denumire.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                    if (s.Length > 0)
                    {
                        if (s[0].Trim().ToLower() == "sc" || s[0].Trim().ToLower() == "s.c." || s[0].Trim().ToLower() == "sc." || s[0].Trim().ToLower() == "s.c")
                        {
                            Denumire = Denumire.Remove(0, s[0].Length).Trim().Replace("\"", "");
                        }
                    }
                }
                return Denumire;
            }

            /// <summary>
            /// Splits the upper-cased, diacritic-free address on commas. Part 0 is the county and
            /// part 1 the locality, which may name a village within a commune or municipality. Part
            /// 2 fills the com slot, and parts from 3 on are the street details. Example: JUD.
            /// CLUJ, SAT X COM. Y, STR. Z, NR. 1 gives county CLUJ, locality Y and address SAT X,
            /// STR. Z, NR. 1.
            /// </summary>
            private void ParseAdresa()
            {
                if (Functions.IsNullOrEmpty(Adresa))
                {
                    localitate = "";
                    adresa = "";
                    judet = "";
                    return;
                }

                if (Adresa != string.Empty)
                {
                    string[] aAdresa = Functions.ReplaceDiacritics(Adresa).ToUpper().Split(',');

                    string com = "";
                    string sat = "";
                    // With fewer than two parts nothing is extracted, yet the cache flag is still
                    // set, so the getters return empty strings.
                    if (aAdresa.Length >= 2)
                    {
                        judet = aAdresa[0].Replace("JUD.", "").Trim();
                        // Any county text containing BUCURESTI, such as MUNICIPIUL BUCURESTI, is
                        // reduced to BUCURESTI.
                        if (judet.Contains("BUCURESTI"))
                        {
                            judet = "BUCURESTI";
                        }

                        localitate = aAdresa[1].Trim();
                        com = aAdresa.Length>=3?aAdresa[2].Trim():"";
                        // A village inside a commune is split at the COM. marker: the part before
                        // it, without SAT, becomes the village and the part after it becomes the
                        // locality.
                        if (localitate.StartsWith("SAT ") && localitate.Contains("COM."))
                        {
                            string[] tt = localitate.Split(new string[] { "COM." }, StringSplitOptions.RemoveEmptyEntries);
                            sat = tt[0].Replace("SAT", "").Trim();
                            localitate = tt[1].Trim();
                        }
                        else if (localitate.StartsWith("SAT ") && localitate.Contains("MUN."))
                        {
                            string[] tt = localitate.Split(new string[] { "MUN." }, StringSplitOptions.RemoveEmptyEntries);
                            sat = tt[0].Replace("SAT", "").Trim();
                            localitate = tt[1].Trim();
                        }
                        else
                        {
                            // Any other locality only loses its ORS., MUN. or COM. marker; for
                            // example, MUN. CLUJ-NAPOCA becomes CLUJ-NAPOCA.
                            localitate = localitate.Replace("ORS.", "").Replace("MUN.", "").Replace("COM.", "").Trim();
                        }

                        // A village with the same name as its locality is dropped, so the address
                        // does not repeat it.
                        if (sat == localitate)
                        {
                            sat = "";
                        }

                        // Removes from part 2 any commune reference that repeats the locality.
                        com = com.Replace("COM. " + localitate, "");

                        List<string> adr = new List<string>();
                        if (sat != "")
                        {
                            adr.Add("SAT " + sat);
                        }
                        if (com != "")
                        {
                            adr.Add(com);
                        }
                        // Index 2 was already taken as com above, so the loop starts at 3; blank
                        // parts are skipped.
                        for (int i = 3; i < aAdresa.Length; i++)
                        {
                            if (aAdresa[i].Trim() != "")
                            {
                                adr.Add(aAdresa[i].Trim());
                            }
                        }
                        adresa = String.Join(", ", adr);
                    }
                    adresaIsParsed = true;
                }
            }

            /// <summary>
            /// Found and ErrorMessage are set by GetInfoTertAsync after parsing. The string
            /// properties below default to empty, so a key missing from the reply reads as ""
            /// rather than null.
            /// </summary>
            public bool Found { get; set; }
            public string ErrorMessage { get; set; }
            /// <summary>
            /// Raw address text from the reply; the Get methods above derive the county, locality
            /// and street from it.
            /// </summary>
            public string Adresa { get; set; } = "";
            public string NrRegCom { get; set; } = "";
            public string Telefon { get; set; } = "";
            public string Fax { get; set; } = "";
            public string CodPostal { get; set; } = "";
            public string Stare_Inregistrare { get; set; } = "";
            public string Data_inceput_ScpTVA { get; set; } = "";
            public string Data_sfarsit_ScpTVA { get; set; } = "";
            public string Data_anul_imp_ScpTVA { get; set; } = "";
            public string Mesaj_ScpTVA { get; set; } = "";
            public string DataInceputTvaInc { get; set; } = "";
            public string DataSfarsitTvaInc { get; set; } = "";
            public string DataActualizareTvaInc { get; set; } = "";
            public string DataPublicareTvaInc { get; set; } = "";
            public string TipActTvaInc { get; set; } = "";
            public string DataInactivare { get; set; } = "";
            public string DataReactivare { get; set; } = "";
            public string DataPublicare { get; set; } = "";
            public string DataRadiere { get; set; } = "";
            public string StatusInactivi { get; set; } = "";
            public string DataInceputSplitTVA { get; set; } = "";
            public string DataAnulareSplitTva { get; set; } = "";
            public string StatusSplitTva { get; set; } = "";
            public string IBAN { get; set; } = "";
            public string STATUSRO_E_FACTURA { get; set; } = "";


        }
    }


}
