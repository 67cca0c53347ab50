using Microsoft.VisualBasic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using static ControlLibrary2015.ANAF.SPV;
namespace ControlLibrary2015.ANAF
{
    public class ETransport
    {
        #region Variabile
        static string _standard = "ETRANSP";
        #endregion Variabile

        #region Functii Publice

        /// <summary>
        /// Metoda Syncrona - Intoarce lista de mesaje etransport pentru un anumit CIF 
        /// </summary>
        /// <param name="zile"></param>
        /// <param name="cui"></param>
        /// <param name="isTest"></param>
        /// <returns>Rezultat</returns>
        public static TaskResultListaMesajeETransport GetListaMesaje(int zile, string cui, bool isTest)
        {
            TaskResultListaMesajeETransport Result = new TaskResultListaMesajeETransport();

            // Blocks on the async call through RunSync; the last argument asks Navigate to retry
            // when the token is rejected.
            TaskResult res = RunSync(() => GetListaMesajeAsync(zile, cui, null, isTest, true));

            Result.Success = res.Success;
            Result.Message = res.Message;
            if (!Result.Success) return Result;
            try
            {
                string xmlString = res.Message;
                // Result is replaced by the object built from the JSON reply, so Message on
                // success comes from that reply, not from the value copied just above.
                Result = JsonConvert.DeserializeObject<TaskResultListaMesajeETransport>(xmlString, new JsonConverter[] {
                    new IsoDateTimeConverter()
                    {
                        // Dates in the message list are read as 14 digits, year to seconds, while
                        // the upload reply uses 12 digits without seconds.
                        DateTimeFormat="yyyyMMddHHmmss"
                    }
                });
                Result.Success = true;
            }
            catch (Exception ex)
            {
                // If deserialization fails, the result still holds Success true and the raw reply
                // as Message, so callers get the unparsed text instead of a list.
                Functions.AddToLogAsync("Deserializare mesaje etransport." + Environment.NewLine + ex.Message + Environment.NewLine + res.Message);
            }
            return Result;
        }

        /// <summary>
        /// Metoda Asyncrona - Intoarce lista de mesaje etransport pentru un anumit CIF 
        /// </summary>
        /// <param name="zile"></param>
        /// <param name="cui"></param>
        /// <param name="acces_token"></param>
        /// <param name="isTest"></param>
        /// <returns></returns>
        public static async Task<TaskResult> GetListaMesajeAsync(int zile, string cui, string acces_token = null, bool isTest = true, bool retryIfTokenIsInvalid = true)
        {
            var tResult = new TaskResult();

            try
            {
                // The cui is needed both to get the token and as the last segment of the URL.
                if (Functions.IsNullOrEmpty(cui))
                {
                    tResult.Success = false;
                    tResult.Message = "Nu ati transmis cui-ul pentru care doriti sa obtineti lista mesajelor.";
                    return tResult;
                }

                var acces_token_temp = acces_token;
                //daca nu s-a trimis tokenul, dupa acces_token_temp il extrag eu

                if (Functions.IsNullOrEmpty(acces_token_temp))
                    if (Functions.IsLinux())
                    {
                        tResult.Success = false;
                        tResult.Message = "Nu ati transmis token-ul.";
                        return tResult;
                    }

                if (Functions.IsNullOrEmpty(acces_token_temp))
                {
                    // Only a non-permanent token is requested, and only for the given cui.
                    var oToken = await SPV.GetAccesTokenAsync(cui, isTest: isTest, permanent: false);
                    if (!oToken.IsValid)
                    {
                        tResult.Success = false;
                        tResult.Message = oToken.ErrorMessage;
                        return tResult;
                    }

                    acces_token_temp = oToken.AccessToken;
                }

                var requestUri = Properties.Settings.Default.ControlLibrary2015_ro_anaf_api + "/prod/ETRANSPORT/ws/v1/lista";
                if (isTest)
                {
                    requestUri = Properties.Settings.Default.ControlLibrary2015_ro_anaf_api + "/test/ETRANSPORT/ws/v1/lista";
                }

                // Builds the path as lista/{zile}/{cui}; for example zile 30 and cui X give
                // ".../lista/30/X". zile is not range-checked here.
                requestUri = requestUri + "/" + zile.ToString() + "/" + cui;
                var response = await SPV.Navigate(cui: cui, acces_token: acces_token_temp, isTest: isTest, url_request: requestUri, xmlString: null, content_type: "text/xml", retryIfTokenIsInvalid: retryIfTokenIsInvalid);

                // The whole response object replaces tResult, so its Success and Message are
                // returned unchanged.
                tResult = response;
            }
            catch (Exception ex)
            {
                tResult.Success = false;
                tResult.Message = Functions.GetFullErrorMessage(ex);
            }

            return tResult;
        }




        /// <summary>
        /// Metoda Sincrona - Incarcare declaratie etransport
        /// </summary>
        /// <param name="cui">CUI Companie</param>
        /// <param name="filePath">Locatia fisierului xml care se va incarca</param>
        /// <returns>Rezultat</returns>
        public static TaskResultUploadEtransport Upload(string cui, string filePath,bool isTest=true)
        {
            // Blocks on the async upload through RunSync.
            return RunSync(() => UploadAsync(cui, filePath, isTest));
        }
        /// <summary>
        /// Metoda Asyncrona - Incarcare declaratie etransport
        /// </summary>
        /// <param name="cui">CUI Companie</param>
        /// <param name="filePath">Locatia fisierului xml care se va incarca</param>
        /// <returns>Rezultat</returns>
        public static async Task<TaskResultUploadEtransport> UploadAsync(string cui, string filePath, bool isTest = true)
        {
            var tr = new TaskResultUploadEtransport();
            try
            {
                // The token is obtained before the file is checked, so a missing file is reported
                // only after a token request.
                var acces_token_temp = await SPV.GetAccesTokenAsync(cui, isTest: isTest, permanent: false);

                if (!acces_token_temp.IsValid)
                {
                    // Success is not set on this path and keeps its default value.
                    tr.Message = acces_token_temp.ErrorMessage;
                    return tr;
                }

                var requestUri = Properties.Settings.Default.ControlLibrary2015_ro_anaf_api + "/prod/ETRANSPORT/ws/v1/upload";
                if (isTest)
                {
                    requestUri = Properties.Settings.Default.ControlLibrary2015_ro_anaf_api + "/test/ETRANSPORT/ws/v1/upload";
                }
                // The upload path is upload/ETRANSP/{cui}, with the standard taken from _standard.
                requestUri = requestUri + "/" + _standard + "/" + cui;

                if (!File.Exists(filePath))
                {
                    tr.Success = false;
                    tr.Message = "Fisierul " + filePath + " nu exista.";
                    return tr;
                }



                // The file is read as text with File.ReadAllText defaults and sent as the request
                // body.
                var xmlString = File.ReadAllText(filePath);

                var response = await SPV.Navigate(cui, acces_token_temp.AccessToken, isTest: isTest, url_request: requestUri, xmlString: xmlString, content_type: "text/xml", retryIfTokenIsInvalid: true);

                tr.Success = response.Success;
                tr.Message = response.Message;


                if (tr.Success == false)
                {
                    return tr;
                }


                try
                {
                    string xmlString2 = response.Message;
                    // tr is replaced by the object parsed from the reply, which drops the Success
                    // and Message copied from the response.
                    tr = JsonConvert.DeserializeObject<TaskResultUploadEtransport>(xmlString2, new JsonConverter[] {
                    new IsoDateTimeConverter()
                    {
                        // Upload reply dates are read as 12 digits, year to minutes.
                        DateTimeFormat="yyyyMMddHHmm"
                    }
                });
                    tr.Success = true;

                    // If the reply has no Errors array, Errors is null and this line throws; the
                    // catch below then reports failure and logs the raw reply.
                    if (tr.Errors.Count > 0)
                    {
                        tr.Success = false;
                        tr.Message = string.Join(Environment.NewLine, tr.Errors.Select(e => e.ErrorMessage));
                    }
                    else
                    {
                        // On success, Message carries index_incarcare, the id that GetStareMesaj
                        // expects.
                        tr.Message = tr.index_incarcare;
                    }
                }
                catch (Exception ex)
                {
                    tr.Success = false;
                    tr.Message = Functions.GetFullErrorMessage(ex);
                    Functions.AddToLogAsync("Deserializare mesaje etransport." + Environment.NewLine + ex.Message + Environment.NewLine + response.Message);
                }





            }
            catch (Exception ex)
            {
                tr.Success = false;
                tr.Message = Functions.GetFullErrorMessage(ex);
            }

            return tr;
        }

        /// <summary>
        /// Metoda Asyncrona - Incarcare declaratie etransport
        /// </summary>
        /// <param name="cui">CUI Companie</param>
        /// <param name="filePath">Locatia fisierului xml care se va incarca</param>
        /// <param name="versiune">1 sau 2</param>
        /// <param name="isTest"></param>
        /// <returns></returns>
        public static async Task<TaskResultUploadEtransport> UploadV2Async(string cui, string filePath, int versiune, bool isTest = true)
        {
            var tr = new TaskResultUploadEtransport();
            try
            {
                // The cui is validated before any token is requested, so an invalid cui does not
                // reach the service.
                if(!Functions.IsCFValid(cui))
                {
                    tr.Message = "CUI-ul nu este valid.";
                    return tr;
                }

                // Only versions 1 and 2 are accepted; any other value returns before the token
                // request.
                if (versiune != 1 && versiune != 2)
                {
                    tr.Message = "Versiunea poate avea doar valorile 1 si 2.";
                    return tr;
                }

                var acces_token_temp = await SPV.GetAccesTokenAsync(cui, isTest: isTest, permanent: false);

                if (!acces_token_temp.IsValid)
                {
                    tr.Message = acces_token_temp.ErrorMessage;
                    return tr;
                }

                var requestUri = Properties.Settings.Default.ControlLibrary2015_ro_anaf_api + "/prod/ETRANSPORT/ws/v1/upload";
                if (isTest)
                {
                    requestUri = Properties.Settings.Default.ControlLibrary2015_ro_anaf_api + "/test/ETRANSPORT/ws/v1/upload";
                }
                // For example version 2 gives ".../upload/ETRANSP/{cui}/2".
                requestUri = requestUri + "/" + _standard + "/" + cui + "/" + versiune.ToString();

                if (!File.Exists(filePath))
                {
                    tr.Success = false;
                    tr.Message = "Fisierul " + filePath + " nu exista.";
                    return tr;
                }



                var xmlString = File.ReadAllText(filePath);

                var response = await SPV.Navigate(cui, acces_token_temp.AccessToken, isTest: isTest, url_request: requestUri, xmlString: xmlString, content_type: "text/xml", retryIfTokenIsInvalid: true);

                tr.Success = response.Success;
                tr.Message = response.Message;


                if (tr.Success == false)
                {
                    return tr;
                }


                try
                {
                    string xmlString2 = response.Message;
                    tr = JsonConvert.DeserializeObject<TaskResultUploadEtransport>(xmlString2, new JsonConverter[] {
                    new IsoDateTimeConverter()
                    {
                        DateTimeFormat="yyyyMMddHHmm"
                    }
                });
                    tr.Success = true;

                    // As in UploadAsync, a null Errors throws here, and the catch turns that into
                    // a failure.
                    if (tr.Errors.Count > 0)
                    {
                        tr.Success = false;
                        tr.Message = string.Join(Environment.NewLine, tr.Errors.Select(e => e.ErrorMessage));
                    }
                    else
                    {
                        tr.Message = tr.index_incarcare;
                    }
                }
                catch (Exception ex)
                {
                    tr.Success = false;
                    tr.Message = Functions.GetFullErrorMessage(ex);
                    Functions.AddToLogAsync("Deserializare mesaje etransport." + Environment.NewLine + ex.Message + Environment.NewLine + response.Message);
                }





            }
            catch (Exception ex)
            {
                tr.Success = false;
                tr.Message = Functions.GetFullErrorMessage(ex);
            }

            return tr;
        }
        #endregion Functii Publice

        #region Obtinere stare procesare mesaj

        /// <summary>
        /// Obtine sincron starea procesarii mesajului
        /// </summary>
        /// <param name="id_incarcare">Id incarcare mesaj</param>
        /// <returns>Rezultat</returns>
        public static TaskResultStareMesajEtransport GetStareMesaj(string id_incarcare, string cui, bool isTest = true)
        {
            // Blocks on the async call through RunSync.
            return RunSync(() => GetStareMesajAsync(id_incarcare, cui, isTest));
        }

        /// <summary>
        /// Obtine asincron starea procesarii mesajului
        /// </summary>
        /// <param name="id_incarcare">Id incarcare mesaj</param>
        /// <returns>Rezultat</returns>
        public static async Task<TaskResultStareMesajEtransport> GetStareMesajAsync(string id_incarcare, string cui, bool isTest = true)
        {
            var tr = new TaskResultStareMesajEtransport();

            try
            {
                // Checked before the token request, so an empty id costs no call to the service.
                if (Functions.IsNullOrEmpty(id_incarcare))
                {
                    tr.Success = false;
                    tr.Message = "Nu ati transmis id-ul mesajului.";
                    return tr;
                }

                var acces_token_temp = await SPV.GetAccesTokenAsync(cui, isTest: isTest, permanent: false);

                if (!acces_token_temp.IsValid)
                {
                    tr.Message = acces_token_temp.ErrorMessage;
                    return tr;
                }

                var requestUri = Properties.Settings.Default.ControlLibrary2015_ro_anaf_api + "/prod/ETRANSPORT/ws/v1/stareMesaj";
                if (isTest)
                {
                    requestUri = Properties.Settings.Default.ControlLibrary2015_ro_anaf_api + "/test/ETRANSPORT/ws/v1/stareMesaj";
                }

                // The id is appended as the last path segment, stareMesaj/{id_incarcare}.
                requestUri = requestUri + "/" + id_incarcare;
                var response = await SPV.Navigate(cui, acces_token_temp.AccessToken, isTest: isTest, url_request: requestUri, xmlString: null, content_type: "text/xml", retryIfTokenIsInvalid: true);

                tr.Success = response.Success;
                tr.Message = response.Message;

                if (tr.Success == false)
                {
                    return tr;
                }


                try
                {
                    string xmlString2 = response.Message;
                    tr = JsonConvert.DeserializeObject<TaskResultStareMesajEtransport>(xmlString2, new JsonConverter[] {
                    new IsoDateTimeConverter()
                    {
                        // Status reply dates are read as 14 digits, year to seconds.
                        DateTimeFormat="yyyyMMddHHmmss"
                    }
                });
                    // Success only means the reply was parsed. An empty Stare is still Success
                    // true, with the joined errors in Message.
                    tr.Success = true;

                    if (Functions.IsNullOrEmpty(tr.Stare))
                    {
                        // Throws if Errors is also null; the catch then reports failure and logs
                        // the reply.
                        tr.Message = string.Join(Environment.NewLine, tr.Errors.Select(e => e.ErrorMessage));
                    }
                    else
                    {
                        tr.Message = tr.Stare;
                    }
                }
                catch (Exception ex)
                {
                    tr.Success = false;
                    tr.Message = Functions.GetFullErrorMessage(ex);
                    Functions.AddToLogAsync("Deserializare mesaje etransport." + Environment.NewLine + ex.Message + Environment.NewLine + response.Message);
                }

            }
            catch (Exception ex)
            {
                tr.Success = false;
                tr.Message = Functions.GetFullErrorMessage(ex);
            }

            return tr;
        }
        #endregion Obtinere stare procesare mesaj
    }

    #region Clase

    /// <summary>
    /// Rezultat lista mesaje etransport
    /// </summary>
    public class TaskResultListaMesajeETransport : TaskResult
    {
        /// <summary>
        /// Filled only when the list reply is parsed; stays null if parsing fails.
        /// </summary>
        public List<MesajEtransport> Mesaje { get; set; }
        public string serial { get; set; }
        public string cui { get; set; }
        public string titlu { get; set; }
        public string dateresponse { get; set; }
        public int executionstatus { get; set; }
        public string trace_id { get; set; }
    }

    /// <summary>
    /// Rezultat stare mesaj etransport
    /// </summary>
    public class TaskResultStareMesajEtransport : TaskResult
    {
        /// <summary>
        /// Status executie
        /// </summary>
        public int ExecutionStatus { get; set; }

        /// <summary>
        /// Stare
        /// </summary>
        public string Stare { get; set; }

        /// <summary>
        /// Data raspuns
        /// </summary>
        public string DateResponse { get; set; }

        /// <summary>
        /// Lista cu erori
        /// </summary>
        public List<Error> Errors { get; set; }

        /// <summary>
        /// Toate erorile, cate una pe rand
        /// </summary>
        /// <returns></returns>
        public string GetErrors()
        {
            // Throws if Errors is null, which happens when the reply has no errors array.
            return string.Join(Environment.NewLine, Errors.Select(e => e.ErrorMessage));
        }
    }

    /// <summary>
    /// Rezultat upload etransport
    /// </summary>
    public class TaskResultUploadEtransport : TaskResult
    {
        /// <summary>
        /// Status executie
        /// </summary>
        public int ExecutionStatus { get; set; }

        /// <summary>
        /// Data raspuns
        /// </summary>
        public string dateResponse { get; set; }

        /// <summary>
        /// Index Incarcare
        /// </summary>
        public string index_incarcare { get; set; }

        /// <summary>
        /// Lista cu erori
        /// </summary>
        public List<Error> Errors { get; set; }

    }

    #region LISTA MESAJE

    /// <summary>
    /// Mesaj etransport
    /// </summary>
    public class MesajEtransport
    {
        /// <summary>
        /// UIT-ul generat in cadrul mesajelor de tip C, R, T, A, D
        /// </summary>
        public string uit { get; set; }

        /// <summary>
        /// Codul declaratiei
        /// </summary>
        public string cod_decl { get; set; }

        /// <summary>
        /// Referinta declaratiei(UIT sau ID)
        /// </summary>
        public string ref_decl { get; set; }

        /// <summary>
        /// Sursa care a generat mesajul (servicii web sau incarcare)
        /// </summary>
        public string sursa { get; set; }

        /// <summary>
        /// Identificatorul incarcarii
        /// </summary>
        public string id_incarcare { get; set; }

        /// <summary>
        /// Data crearii superdeclaratiei
        /// </summary>
        public DateTime data_creare { get; set; }

        /// <summary>
        /// Codificarea declaratiei. 1- Declaratie pe timp de pace, 2- Declaratie nationala in caz de situatie exceptionala
        /// </summary>
        public string tip_op { get; set; }

        /// <summary>
        /// Data transportului precedand momentul in care expeditorul notifica transportatorul cu privire la pregatirea marfurilor pentru expediere.
        /// </summary>
        public string data_transp { get; set; }

        /// <summary>
        /// Codul tarii de origine, respectiv, tara de inmatriculare a mijlocului de transport care urmeaza sa intre pe teritoriul Romaniei.
        /// </summary>
        public string pc_tara { get; set; }

        /// <summary>
        /// Codul platformei. Daca expeditorul declara ca operatiunea de transport se va realiza pe platforma, acest camp va fi completat cu codul unic atribuit locatiei.
        /// </summary>
        public string pc_cod { get; set; }

        /// <summary>
        /// Numele platformei
        /// </summary>
        public string pc_den { get; set; }

        /// <summary>
        /// Codul tarii unde se afla platforma intreprinderii.
        /// </summary>
        public string tr_tara { get; set; }

        /// <summary>
        /// Codul platformei. Daca operatiunea de transport se va realiza pe platforma, acest camp va fi completat cu codul unic atribuit locatiei.
        /// </summary>
        public string tr_cod { get; set; }

        /// <summary>
        /// Numele platformei
        /// </summary>
        public string tr_den { get; set; }

        /// <summary>
        /// Numarul de inmatriculare al autovehiculului/remorcii sau al vagonului sau numarul containerului.
        /// </summary>
        public string nr_veh { get; set; }

        /// <summary>
        /// Numarul de inmatriculare al autovehiculului/remorcii sau al vagonului sau numarul containerului.
        /// </summary>
        public string nr_rem1 { get; set; }

        /// <summary>
        /// Holds the second trailer number, in the same format as nr_rem1.
        /// </summary>
        public string nr_rem2 { get; set; }

        /// <summary>
        /// Mesaje eroare ETransport
        /// </summary>
        public List<MesajeEroareETransport> mesaje { get; set; }

    }

    /// <summary>
    /// Mesaje eroare ETransport
    /// </summary>
    public class MesajeEroareETransport
    {
        /// <summary>
        /// Tipul mesajului
        /// </summary>
        public string tip { get; set; }

        /// <summary>
        /// Textul mesajului
        /// </summary>
        public string mesaj { get; set; }


    }


    #endregion

    /// <summary>
    /// Eroare procesare
    /// </summary>
    public class Error
    {
        /// <summary>
        /// Mesaj eroare
        /// </summary>
        public string ErrorMessage { get; set; }
    }
    #endregion
}
