/*
 * Uploads a local file plus company and login fields to a web API as multipart form data, and
 * parses a key file that may carry an instance name and test flag after the key. UploadFirma sends
 * the request from the Shown handler of a modal progress dialog. ShowDialog blocks until the
 * handler sets DialogResult or the user cancels through the wait control's token. The result
 * returned is whichever TaskResult the handler, the cancel callback or the server reply left in
 * tResult. ParseRSAFile only reads text and splits it.
 */
using ControlLibrary2015;
using ControlLibrary2015.Forms;
using IxmeRen.UserControls;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.IO;

namespace IxmeRen.Cloud
{
    public static class API
    {
        /// <summary>
        /// Returns a TaskResult whose Success and Message come from the server's JSON on success,
        /// or from local handling on a missing file, cancellation or error.
        /// </summary>
        public static TaskResult UploadFirma(string instanta, string fisier, string nume, string cod_fiscal, string reg_com, string utilizator, string parola)
        {
            TaskResult tResult = new TaskResult();
            // The settings base address and instanta are joined directly, so any separating slash
            // must come from one of them.
            Uri request_url = new Uri(Properties.Settings.Default.IxmeRenCloud_example_vendor_web + instanta + "/api/UploadFirma");
            var requestMessage = new HttpRequestMessage(HttpMethod.Post, request_url);
            // Turning off Expect: 100-continue makes the client send the body at once instead of
            // first waiting for an interim server reply.
            requestMessage.Headers.ExpectContinue = false;
            FileInfo fi = new FileInfo(fisier);
            // A missing file returns before any request is built or dialog shown.
            if (!fi.Exists)
            {
                tResult.Success = false;
                tResult.Message = "Fisierul nu exista!";
                return tResult;
            }
            string filename = fi.Name;
            byte[] file = File.ReadAllBytes(fi.FullName);
            var multiForm = new MultipartFormDataContent("----MyGreatBoundary");
            var filestream_content = new ByteArrayContent(file);
            filestream_content.Headers.Add("Content-Type", "application/octet-stream");
            // The file part is named fisier and keeps the original file name; the text parts below
            // are each named after their parameter.
            multiForm.Add(filestream_content, "fisier", filename);
            StringContent str_content = new StringContent(nume);
            multiForm.Add(str_content, "nume");

            str_content = new StringContent(cod_fiscal);
            multiForm.Add(str_content, "cod_fiscal");

            str_content = new StringContent(reg_com);
            multiForm.Add(str_content, "reg_com");

            str_content = new StringContent(utilizator);
            multiForm.Add(str_content, "utilizator");

            str_content = new StringContent(parola);
            multiForm.Add(str_content, "parola");


            requestMessage.Content = multiForm;

            var tokenSource = new CancellationTokenSource();
            // Renunt closes the dialog before the request's cancel handler runs: the caller's message is set here.
            tokenSource.Token.Register(() => tResult.Message = "Operatia a fost anulata!");
            Form_Progress frmProgress = new Form_Progress();
            frmProgress.Text = "";
            UserControl_SimpleWait uc_progress = new UserControl_SimpleWait(tokenSource, "Upload baza de date in web!");
            frmProgress.AddControl(uc_progress);

            HttpClient httpClient = new HttpClient();
            // With no timeout, only the cancellation token can end a stalled upload.
            httpClient.Timeout = Timeout.InfiniteTimeSpan;
            HttpResponseMessage httpResponse = null;

            // Starting the request on Shown ensures the dialog exists before any Invoke into it.
            frmProgress.Shown += new EventHandler(async (sender, e) =>
            {
                try
                {
                    // ResponseHeadersRead completes once headers arrive; the body is read
                    // separately below.
                    httpResponse = await httpClient.SendAsync(requestMessage, HttpCompletionOption.ResponseHeadersRead, tokenSource.Token);
                    frmProgress?.Invoke(new Action(() =>
                    {
                        uc_progress.vistaButton_Cancel.Text = "Inchide";
                    }));
                    var json = await httpResponse.Content.ReadAsStringAsync();
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    // This replaces tResult with the server's object, so the Message set earlier
                    // is discarded.
                    tResult = serializer.Deserialize<TaskResult>(json);
                    frmProgress?.Invoke(new Action(() =>
                    {
                        // Setting DialogResult closes the modal dialog and lets the method
                        // continue past ShowDialog.
                        frmProgress.DialogResult = DialogResult.OK;
                    }));

                }
                catch (TaskCanceledException)
                {
                    // No DialogResult is set here; the dialog is already closing through the
                    // cancel control.
                    tResult.Message = "Operatia a fost anulata!";
                }
                catch (Exception ex)
                {
                    tResult.Message = ex.GetFullErrorMessage();
                    frmProgress?.Invoke(new Action(() =>
                    {
                        frmProgress.DialogResult = DialogResult.OK;
                    }));
                }
                finally
                {
                    // The response is disposed on every path; on error before headers it is still
                    // null.
                    httpResponse?.Dispose();
                }
            });
            frmProgress.ShowDialog();
            frmProgress?.Dispose();
            frmProgress = null;

            return tResult;
           
        }

        //aflu instanta, test parsand
        public static RSAKeyInfo ParseRSAFile(string rsaFile)
        {
            RSAKeyInfo ret = new RSAKeyInfo();
            string s = "";

            using (Stream strmRsaKey = File.Open(rsaFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                using (StreamReader strRsaKey = new StreamReader(strmRsaKey))
                {
                    s = strRsaKey.ReadToEnd();
                }
            }

            if (s != "")
            {
                // The key text runs through the end marker; whatever follows is read as extra
                // lines.
                int keyEnd = s.IndexOf("-----END RSA PRIVATE KEY-----") + "-----END RSA PRIVATE KEY-----".Length;
                ret.RSAKey = s.Substring(0, keyEnd);
                // For trailing text "\ninst1\n\nx\ntest", blank entries are dropped, giving inst1,
                // x, test, so Instance is inst1 and IsTest is true.
                var linesAfterKey = s.Substring(keyEnd).Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                // Instance is set only when at least two non-empty lines follow the key.
                if (linesAfterKey.Count() > 1)
                {
                    ret.Instance = linesAfterKey[0];
                    if (linesAfterKey.Count() > 2)
                    {
                        // Only the third non-empty line is checked, case-insensitively; the second
                        // is ignored.
                        ret.IsTest = linesAfterKey[2].Trim().ToLower() == "test";
                    }
                }
            }
            else
            {
                ret.Succes = false;
                ret.Message = "Fisierul este gol";
            }
            return ret;
        }

        /// <summary>
        /// Succes defaults to true, so only an empty file marks a failure.
        /// </summary>
        public class RSAKeyInfo
        {
            public bool Succes { get; set; } = true;
            public string Message { get; set; } = "";
            public string RSAKey { get; set; } = "";
            public string Instance { get; set; } = "";
            public bool IsTest { get; set; }
        }
    }
}
