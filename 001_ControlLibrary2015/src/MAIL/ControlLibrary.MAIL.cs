/*
 * Sends an HTML mail with an optional plain-text alternative, CC list and file attachments, and
 * reports the outcome as a TaskResult instead of throwing. Port 587 goes through a System.Net.Mail
 * SmtpClient that is built lazily from the server, credential, port and timeout settings. Any
 * other port goes through System.Web.Mail, with the settings passed as CDO configuration fields.
 * Setting Server, UserName, Password, Port or Timeout drops the cached SmtpClient, so the next
 * send rebuilds it with the new values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing.Design;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;


namespace ControlLibrary2015.MAIL
{
    public class MailClient
    {
        private string _server;
        private string _userName;
        private string _password;
        private string _displayName;
        /// <summary>
        /// Cached client; null means the SMTP getter must build a new one on its next access.
        /// </summary>
        internal SmtpClient _smtp = null;
        /// <summary>
        /// -1 means no port has been set, so the SmtpClient keeps its own default port.
        /// </summary>
        private int _port = -1;
        /// <summary>
        /// Held in seconds; the SMTP getter multiplies it by 1000 because SmtpClient.Timeout is in
        /// milliseconds, so the default of 100 becomes 100000.
        /// </summary>
        private int _timeout = 100;

        public MailClient(string server, string userName, string password, string from = null, string displayName = null)
        {
            this._server = server;
            this._userName = userName;
            this._password = password;

            // This assignment replaces the "" initializer, so From is null rather than "" when the
            // caller omits it.
            this.From = from;
            this.DisplayName = displayName;
        }

        public bool EnableSSL { get; set; } = true;

        public string From { get; set; } = "";

        internal SmtpClient SMTP
        {
            get
            {
                if (this._smtp == null)
                {
                    this._smtp = new SmtpClient();
                    this._smtp.Host = Server;
                    // Credentials, SSL and the timeout are applied only when UserName is not the
                    // empty string; with an empty user name the client keeps its default settings
                    // for all three.
                    if (UserName != string.Empty)
                    {
                        this._smtp.UseDefaultCredentials = false;
                        this._smtp.EnableSsl = EnableSSL;
                        System.Net.NetworkCredential NetworkCred = new System.Net.NetworkCredential(UserName, Password);
                        this._smtp.Credentials = NetworkCred;
                        this._smtp.Timeout = (this.Timeout * 1000);
                    }

                    if (Port != -1)
                        this._smtp.Port = this.Port;
                }
                return this._smtp;
            }
            set
            {
                this._smtp = value;
            }
        }

        public string Server
        {
            set
            {
                this._server = value;
                // Clearing the cached client forces the SMTP getter to rebuild it with the new
                // host; the setters below do the same for their own values.
                this.SMTP = null;
            }
            get
            {
                return this._server;
            }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; SMTP = null; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; SMTP = null; }
        }

        public int Port
        {
            get { return _port; }
            set { _port = value; SMTP = null; }
        }

        public string DisplayName
        {
            get
            {
                // Uses From unless a display name has been set.
                if (!_displayName.IsNullOrEmpty())
                    return this._displayName;
                return this.From;
            }
            set { this._displayName = value; }
        }

        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; SMTP = null; }
        }

        /// <summary>
        /// Array overload: converts the attachment array to a list and forwards to SendMailAsync,
        /// which runs synchronously and returns its TaskResult.
        /// </summary>
        public TaskResult SendMail(string to, string subject, string messageBody, string[] attachments = null, string plain_text = "", string cc = "")
        {
            return SendMailAsync(to, subject, messageBody, attachments?.ToList(), plain_text, cc);
        }

        public TaskResult SendMailAsync(string to, string subject, string messageBody, List<string> attachments = null, string plain_text = "", string cc = "")
        {
            // Only port 587 uses SmtpClient; every other value, including the unset -1, goes to
            // SendWebMail with the port exactly as given.
            if (this.Port != 587)
                return SendWebMail(to, subject, messageBody, attachments, plain_text, cc);

            TaskResult tr = new TaskResult() { Success = false };
            if (this.From.IsNullOrEmpty())
            {
                tr.Message = "Adresa de mail de la care se trimite mail-ul nu este valida!";
                return tr;
            }

            MailMessage message = new MailMessage();
            message.From = new MailAddress(this.From, this.DisplayName);

            string[] dest = to.Split(new string[] { ";", "," }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                foreach (string e in dest)
                {
                    string d = e.Trim().ReplaceDiacritics();
                    if (d.IsEMailValid())
                    {
                        message.To.Add(d);
                    }
                }
            }
            catch (Exception ex)
            {
                // An address that passes IsEMailValid but is rejected by MailAddressCollection.Add
                // ends the send with that exception's message.
                tr.Message = ex.Message;
                return tr; // Mesaj catre nu e bun
            }

            // Every address may have been skipped as invalid, which leaves no recipient.
            if (message.To.Count == 0)
            {
                tr.Message = "Adresa de mail catre care trimiteti mail-ul nu este valida!";
                return tr;
            }

            if (!cc.IsNullOrEmpty())
            {
                dest = cc.Split(new string[] { ";", "," }, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    foreach (string e in dest)
                    {
                        // CC addresses are trimmed but, unlike the To addresses, keep their
                        // diacritics.
                        string d = e.Trim();

                        if (d.IsEMailValid())
                        {
                            message.CC.Add(d);
                        }
                    }
                }
                catch (Exception ex)
                {
                    tr.Message = ex.Message;
                    return tr; // Mesaj catre nu e bun
                }
            }

            // Replies go to the From address.
            message.Headers.Add("Reply-To", this.From);

            message.BodyEncoding = Encoding.UTF8;
            message.SubjectEncoding = Encoding.UTF8;

            message.Subject = subject;

            // The plain-text view is added before the HTML view. Readers of multipart/alternative
            // prefer the last part they can show, so HTML stays the preferred body.
            if (!plain_text.IsNullOrEmpty())
            {
                AlternateView plainView = AlternateView.CreateAlternateViewFromString(plain_text, Encoding.UTF8, "text/plain");
                plainView.ContentType = new System.Net.Mime.ContentType("text/plain");
                plainView.ContentType.CharSet = Encoding.UTF8.WebName;
                plainView.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
                message.AlternateViews.Add(plainView);
            }

            AlternateView htmlView = AlternateView.CreateAlternateViewFromString(messageBody, Encoding.UTF8, "text/html");
            htmlView.ContentType = new System.Net.Mime.ContentType("text/html");
            htmlView.ContentType.CharSet = Encoding.UTF8.WebName;
            htmlView.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
            message.AlternateViews.Add(htmlView);

            // attachments
            if (attachments != null && attachments.Count > 0)
            {
                try
                {
                    foreach (string s in attachments)
                        message.Attachments.Add(new Attachment(s));
                }
                catch (Exception ex)
                {
                    // Disposing the message releases the attachments that were opened before the
                    // one that failed.
                    message.Dispose();
                    tr.Message = ex.GetFullErrorMessage(false);
                    return tr;
                }
            }

            try
            {
                SMTP.Send(message);
            }
            catch (Exception ex)
            {
                tr.Message = ex.GetFullErrorMessage(false);
                return tr;
            }
            finally
            {
                // The message is disposed whether or not the send succeeded; any error from
                // disposing is ignored, so it cannot replace the result.
                try
                {
                    message.Dispose();
                }
                catch (Exception ex)
                { }
            }

            tr.Success = true;
            return tr;
        }

        /// <summary>
        /// Sends through System.Web.Mail, passing the server, port, credentials and SSL flag as CDO
        /// configuration fields on the message. To and CC are passed as given, without the
        /// splitting and validation used on the SmtpClient path, and the sender is UserName rather
        /// than From. Any failure returns Success false with the full error message.
        /// </summary>
        private TaskResult SendWebMail(string to, string subject, string messageBody, List<string> attachments, string plain_text, string cc)
        {
            TaskResult tr = new TaskResult() { Success = false };

            try
            {
                System.Web.Mail.MailMessage msg = new System.Web.Mail.MailMessage();
                msg.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserver", this.Server);
                msg.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserverport", this.Port);
                msg.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusing", "2");
                msg.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpauthenticate", "1");
                msg.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusername", this.UserName);
                msg.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendpassword", this.Password);
                msg.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpusessl", this.EnableSSL ? "true" : "false");
                msg.From = this.UserName;
                msg.To = to;
                msg.Cc = cc;
                msg.Subject = subject;
                msg.BodyFormat = System.Web.Mail.MailFormat.Html;
                msg.Body = messageBody;

                // attachments
                if (attachments != null && attachments.Count > 0)
                {
                    foreach (string s in attachments)
                        msg.Attachments.Add(new System.Web.Mail.MailAttachment(s));
                }

                // SmtpServer is a static setting, so it is set to "host:port" just before each
                // send.
                System.Web.Mail.SmtpMail.SmtpServer = this.Server + ":" + this.Port.ToString();
                System.Web.Mail.SmtpMail.Send(msg);

                tr.Success = true;
            }
            catch (Exception ex)
            {
                tr.Success = false;
                tr.Message = ex.GetFullErrorMessage(true);
            }

            return tr;
        }
    }
}
