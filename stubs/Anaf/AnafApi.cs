// Stand-in for ANAF's REST API (api.anaf.ro) used by ControlLibrary2015.ANAF.SPV (e-Factura:
// /{test|prod}/FCTEL/rest/upload, stareMesaj, descarcare, listaMesajeFactura) and ANAF.ETransport
// (/{test|prod}/ETRANSPORT/ws/v1/lista, upload, stareMesaj). On 127.0.0.1 only. It takes only Bearer
// tokens AnafLogin issued (403 otherwise) and only for the CUIs of that token; it keeps what is
// uploaded in memory and processes it at once: an e-Factura is "ok" when it is a UBL Invoice whose
// supplier CompanyID is the cif it was sent for, else "nok" with the reason; the download is a zip of
// the invoice (or the error message) and a signature. Every request is kept in Requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace Stubs
{
    public class AnafApi : HttpStub
    {
        public class Request
        {
            public string Method = "";
            public string PathAndQuery = "";
            public string Authorization = "";
            public string Body = "";
        }

        private class Upload
        {
            public string Environment;
            public bool ETransport;
            public string Index;
            public string Cif;
            public string Body;
            public DateTime Date;
            public string Error;
            public string DownloadId;
            public XmlDocument Xml;
        }

        private readonly AnafLogin _login;
        private readonly List<Request> _requests = new List<Request>();
        private readonly List<Upload> _uploads = new List<Upload>();
        private long _lastId = 5000000000;

        public AnafApi(int port, AnafLogin login)
        {
            _login = login;
            // Listens over plain HTTP on the loopback address only, while the real service is
            // reached over HTTPS.
            Start("http://127.0.0.1:" + port + "/");
        }

        public List<Request> Requests
        {
            get { lock (_requests) return new List<Request>(_requests); }
        }

        protected override void Serve(HttpListenerContext context)
        {
            Request request = new Request
            {
                Method = context.Request.HttpMethod,
                PathAndQuery = context.Request.Url.PathAndQuery,
                Authorization = context.Request.Headers["Authorization"] ?? ""
            };
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                request.Body = reader.ReadToEnd();
            lock (_requests) _requests.Add(request);

            string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
            if (path.Length < 4 || (path[0] != "test" && path[0] != "prod"))
            {
                Json(context, 404, "{\"timestamp\":\"" + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "\",\"status\":404,\"error\":\"Not Found\",\"message\":\"No message available\"}");
                return;
            }
            string[] cuis = request.Authorization.StartsWith("Bearer ") ? _login.CuisOf(request.Authorization.Substring(7)) : null;
            if (cuis == null)
            {
                Json(context, 403, "{\"timestamp\":\"" + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "\",\"status\":403,\"error\":\"Forbidden\",\"message\":\"Access denied\"}");
                return;
            }
            var query = context.Request.QueryString;
            string env = path[0];
            string service = path[1] + "/" + path[2] + (path[1] == "ETRANSPORT" ? "/" + path[3] + "/" + (path.Length > 4 ? path[4] : "") : "/" + path[3]);
            switch (service)
            {
                case "FCTEL/rest/upload":
                    Xml(context, FacturaUpload(env, query["standard"], query["cif"], request.Body, cuis));
                    break;
                case "FCTEL/rest/stareMesaj":
                    Xml(context, FacturaStare(env, query["id_incarcare"], cuis));
                    break;
                case "FCTEL/rest/descarcare":
                    FacturaDescarcare(context, env, query["id"], cuis);
                    break;
                case "FCTEL/rest/listaMesajeFactura":
                    Json(context, 200, FacturaLista(env, query["zile"], query["cif"], cuis));
                    break;
                case "ETRANSPORT/ws/v1/lista":
                    Json(context, 200, TransportLista(env, path.Length > 6 ? path[5] : "", path.Length > 6 ? path[6] : "", cuis));
                    break;
                case "ETRANSPORT/ws/v1/upload":
                    Json(context, 200, TransportUpload(env, path, request.Body, cuis));
                    break;
                case "ETRANSPORT/ws/v1/stareMesaj":
                    Json(context, 200, TransportStare(env, path.Length > 5 ? path[5] : "", cuis));
                    break;
                default:
                    Json(context, 404, "{\"timestamp\":\"" + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "\",\"status\":404,\"error\":\"Not Found\",\"message\":\"No message available\"}");
                    break;
            }
        }

        #region e-Factura

        private string FacturaUpload(string env, string standard, string cif, string body, string[] cuis)
        {
            string head = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><header xmlns=\"mfp:anaf:dgti:spv:respUploadFisier:v1\" dateResponse=\"" + DateTime.Now.ToString("yyyyMMddHHmm") + "\"";
            string error = null;
            XmlDocument xml = new XmlDocument();
            if (standard != "UBL" && standard != "CII" && standard != "RASP")
                error = "Valorile acceptate pentru parametrul standard sunt UBL, CII sau RASP";
            else if (!cuis.Contains(cif))
                error = "Nu aveti drept in SPV pentru CIF=" + cif;
            else
            {
                try { xml.LoadXml(body); }
                catch (XmlException ex) { error = "Fisierul transmis nu este un XML valid: " + ex.Message; }
            }
            if (error != null)
                return head + " ExecutionStatus=\"1\"><Errors errorMessage=\"" + SecurityElement.Escape(error) + "\"/></header>";

            Upload upload = Add(env, false, cif, body, xml);
            string supplier = Text(xml, "AccountingSupplierParty", "CompanyID");
            // Apart from checking that the upload is well-formed XML, this stub only checks the
            // root element name and the supplier CompanyID with a leading RO removed. The real
            // service validates the whole invoice against the e-Factura schema and business rules.
            if (xml.DocumentElement.LocalName != "Invoice")
                upload.Error = "E: validari globale SCHEMATRON\nElementul radacina trebuie sa fie Invoice (UBL), nu " + xml.DocumentElement.LocalName + ".";
            else if (Regex.Replace(supplier, "^RO", "", RegexOptions.IgnoreCase).Trim() != cif)
                upload.Error = "E: validari globale SCHEMATRON\nCIF-ul furnizorului (" + supplier + ") nu este cel pentru care s-a transmis factura (" + cif + ").";
            return head + " ExecutionStatus=\"0\" index_incarcare=\"" + upload.Index + "\"/>";
        }

        private string FacturaStare(string env, string id, string[] cuis)
        {
            string head = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><header xmlns=\"mfp:anaf:dgti:efactura:stareMesajFactura:v1\"";
            long number;
            if (!long.TryParse(id, out number))
                return head + "><Errors errorMessage=\"Id_incarcare introdus= " + SecurityElement.Escape(id) + " nu este un numar intreg\"/></header>";
            Upload upload = Find(u => u.Environment == env && !u.ETransport && u.Index == id && cuis.Contains(u.Cif));
            if (upload == null)
                return head + "><Errors errorMessage=\"Nu exista factura cu id_incarcare= " + id + "\"/></header>";
            // Here the state is ok or nok as soon as the upload is stored. The real service
            // processes uploads later and can answer that processing is still under way.
            return head + " stare=\"" + (upload.Error == null ? "ok" : "nok") + "\" id_descarcare=\"" + upload.DownloadId + "\"/>";
        }

        private void FacturaDescarcare(HttpListenerContext context, string env, string id, string[] cuis)
        {
            Upload upload = Find(u => u.Environment == env && !u.ETransport && u.DownloadId == id && cuis.Contains(u.Cif));
            if (upload == null)
            {
                Json(context, 200, "{\"eroare\":\"Pentru id=" + Escape(id) + " nu exista inregistrat niciun mesaj\",\"titlu\":\"Descarcare mesaj\"}");
                return;
            }
            string message = upload.Error == null ? upload.Body
                : "<?xml version=\"1.0\" encoding=\"UTF-8\"?><header xmlns=\"mfp:anaf:dgti:efactura:mesajEroriFactuta:v1\" Index_incarcare=\"" + upload.Index + "\" Cif_emitent=\"" + upload.Cif + "\"><Error errorMessage=\"" + SecurityElement.Escape(upload.Error) + "\"/></header>";
            byte[] zip;
            using (MemoryStream stream = new MemoryStream())
            {
                using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Create))
                {
                    Entry(archive, upload.Index + ".xml", message);
                    // The signature entry holds a fixed text instead of a signature over the
                    // message, which the real service provides.
                    Entry(archive, "semnatura_" + upload.Index + ".xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignatureValue>stand-in</SignatureValue></Signature>");
                }
                zip = stream.ToArray();
            }
            context.Response.AddHeader("Content-Disposition", "attachment; filename=" + id + ".zip");
            Reply(context, 200, "application/zip", zip);
        }

        private string FacturaLista(string env, string zile, string cif, string[] cuis)
        {
            int days;
            if (!int.TryParse(zile, out days) || days < 1 || days > 60)
                return "{\"eroare\":\"Numarul de zile trebuie sa fie intre 1 si 60\",\"titlu\":\"Lista Mesaje\"}";
            if (!cuis.Contains(cif))
                return "{\"eroare\":\"Nu aveti drept in SPV pentru CIF=" + Escape(cif) + "\",\"titlu\":\"Lista Mesaje\"}";
            List<string> mesaje = Uploads(u => u.Environment == env && !u.ETransport && u.Cif == cif && u.Date >= DateTime.Now.AddDays(-days)).Select(u =>
                "{\"data_creare\":\"" + u.Date.ToString("yyyyMMddHHmm") + "\",\"cif\":\"" + u.Cif + "\",\"id_solicitare\":\"" + u.Index +
                "\",\"detalii\":\"" + (u.Error == null ? "Factura cu id_incarcare=" + u.Index + " emisa de cif_emitent=" + u.Cif : "Erori de validare identificate la factura transmisa cu id_incarcare=" + u.Index) +
                "\",\"tip\":\"" + (u.Error == null ? "FACTURA TRIMISA" : "ERORI FACTURA") + "\",\"id\":\"" + u.DownloadId + "\"}").ToList();
            if (mesaje.Count == 0)
                return "{\"eroare\":\"Nu exista mesaje in ultimele " + days + " zile\",\"titlu\":\"Lista Mesaje\"}";
            return "{\"mesaje\":[" + string.Join(",", mesaje) + "],\"serial\":\"stand-in\",\"cui\":\"" + string.Join(",", cuis) + "\",\"titlu\":\"Lista Mesaje disponibile din ultimele " + days + " zile\"}";
        }

        #endregion

        #region e-Transport

        private string TransportLista(string env, string zile, string cui, string[] cuis)
        {
            int days;
            if (!int.TryParse(zile, out days) || days < 1 || days > 60)
                return "{\"eroare\":\"Numarul de zile trebuie sa fie intre 1 si 60\",\"titlu\":\"Lista Mesaje\"}";
            if (!cuis.Contains(cui))
                return "{\"eroare\":\"Nu aveti drept in SPV pentru CIF=" + Escape(cui) + "\",\"titlu\":\"Lista Mesaje\"}";
            List<string> mesaje = Uploads(u => u.Environment == env && u.ETransport && u.Cif == cui && u.Date >= DateTime.Now.AddDays(-days)).Select(u =>
                "{\"uit\":\"" + (u.Error == null ? "UIT" + u.Index.Substring(u.Index.Length - 8) : "") + "\",\"cod_decl\":\"" + Escape(Attribute(u.Xml, "codDeclarant")) +
                "\",\"ref_decl\":\"" + Escape(Attribute(u.Xml, "refDeclarant")) + "\",\"sursa\":\"Web Service\",\"id_incarcare\":\"" + u.Index +
                "\",\"data_creare\":\"" + u.Date.ToString("yyyyMMddHHmmss") + "\",\"tip_op\":\"" + Escape(Attribute(u.Xml, "codTipOperatiune")) +
                "\",\"data_transp\":\"" + Escape(Attribute(u.Xml, "dataTransport")) + "\",\"nr_veh\":\"" + Escape(Attribute(u.Xml, "nrVehicul")) +
                "\",\"mesaje\":[" + (u.Error == null ? "" : "{\"tip\":\"ERR\",\"mesaj\":\"" + Escape(u.Error) + "\"}") + "]}").ToList();
            if (mesaje.Count == 0)
                return "{\"eroare\":\"Nu exista mesaje in ultimele " + days + " zile\",\"titlu\":\"Lista Mesaje\"}";
            return "{\"mesaje\":[" + string.Join(",", mesaje) + "],\"serial\":\"stand-in\",\"cui\":\"" + cui + "\",\"titlu\":\"Lista Mesaje disponibile din ultimele " + days +
                " zile\",\"dateresponse\":\"" + DateTime.Now.ToString("yyyyMMddHHmm") + "\",\"executionstatus\":0,\"trace_id\":\"" + Guid.NewGuid() + "\"}";
        }

        private string TransportUpload(string env, string[] path, string body, string[] cuis)
        {
            // upload/ETRANSP/{cui} or upload/ETRANSP/{cui}/{versiune}
            string cui = path.Length > 6 ? path[6] : "";
            string error = null;
            XmlDocument xml = new XmlDocument();
            if (path.Length < 7 || path.Length > 8 || path[5] != "ETRANSP" || (path.Length == 8 && path[7] != "1" && path[7] != "2"))
                error = "Calea " + string.Join("/", path) + " nu este corecta.";
            else if (!cuis.Contains(cui))
                error = "Nu aveti drept in SPV pentru CIF=" + cui;
            else
            {
                try { xml.LoadXml(body); }
                catch (XmlException ex) { error = "Fisierul transmis nu este un XML valid: " + ex.Message; }
            }
            if (error == null && xml.DocumentElement.LocalName != "eTransport")
                error = "Elementul radacina trebuie sa fie eTransport, nu " + xml.DocumentElement.LocalName + ".";
            if (error == null && Attribute(xml, "codDeclarant") != cui)
                error = "codDeclarant (" + Attribute(xml, "codDeclarant") + ") nu este CUI-ul pentru care s-a transmis declaratia (" + cui + ").";
            string date = DateTime.Now.ToString("yyyyMMddHHmm");
            if (error != null)
                return "{\"dateResponse\":\"" + date + "\",\"ExecutionStatus\":1,\"Errors\":[{\"errorMessage\":\"" + Escape(error) + "\"}]}";
            Upload upload = Add(env, true, cui, body, xml);
            return "{\"dateResponse\":\"" + date + "\",\"ExecutionStatus\":0,\"index_incarcare\":\"" + upload.Index + "\",\"Errors\":[]}";
        }

        private string TransportStare(string env, string id, string[] cuis)
        {
            Upload upload = Find(u => u.Environment == env && u.ETransport && u.Index == id && cuis.Contains(u.Cif));
            string date = DateTime.Now.ToString("yyyyMMddHHmmss");
            if (upload == null)
                return "{\"dateResponse\":\"" + date + "\",\"ExecutionStatus\":1,\"Errors\":[{\"errorMessage\":\"Nu exista mesaj cu id_incarcare=" + Escape(id) + "\"}]}";
            // Every stored e-Transport upload reports ok, because upload errors are returned at
            // upload time and are never stored. The real service can report later rejections here.
            return "{\"stare\":\"ok\",\"dateResponse\":\"" + date + "\",\"ExecutionStatus\":0,\"Errors\":[]}";
        }

        #endregion

        private Upload Add(string env, bool eTransport, string cif, string body, XmlDocument xml)
        {
            lock (_uploads)
            {
                Upload upload = new Upload { Environment = env, ETransport = eTransport, Cif = cif, Body = body, Xml = xml, Date = DateTime.Now };
                upload.Index = (++_lastId).ToString();
                upload.DownloadId = (++_lastId).ToString();
                _uploads.Add(upload);
                return upload;
            }
        }

        private Upload Find(Predicate<Upload> match)
        {
            lock (_uploads) return _uploads.Find(match);
        }

        private List<Upload> Uploads(Predicate<Upload> match)
        {
            lock (_uploads) return _uploads.FindAll(match);
        }

        /// <summary>
        /// Text of the first descendant named child (local name) of the first element named parent.
        /// </summary>
        private static string Text(XmlDocument xml, string parent, string child)
        {
            XmlNode node = xml.SelectSingleNode("//*[local-name()='" + parent + "']//*[local-name()='" + child + "']");
            return node == null ? "" : node.InnerText;
        }

        private static string Attribute(XmlDocument xml, string name)
        {
            XmlNode node = xml.SelectSingleNode("//@*[local-name()='" + name + "']");
            return node == null ? "" : node.Value;
        }

        private static void Entry(ZipArchive archive, string name, string text)
        {
            using (StreamWriter writer = new StreamWriter(archive.CreateEntry(name).Open(), new UTF8Encoding(false)))
                writer.Write(text);
        }

        private static void Json(HttpListenerContext context, int status, string json)
        {
            Reply(context, status, "application/json", json);
        }

        private static void Xml(HttpListenerContext context, string xml)
        {
            Reply(context, 200, "application/xml", xml);
        }
    }
}
