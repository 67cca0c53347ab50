// Stand-in for an SMTP server (MailClient.SendMail's Server:Port). Listens on 127.0.0.1 only,
// accepts every mail without authentication or TLS and keeps what it receives; sends nothing on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs
{
    public class SmtpSink : IDisposable
    {
        public class Mail
        {
            public string From = "";
            public List<string> Recipients = new List<string>();
            public string Data = "";
        }

        private readonly TcpListener _listener;
        private readonly List<Mail> _mails = new List<Mail>();

        public SmtpSink(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public List<Mail> Mails
        {
            get { lock (_mails) return new List<Mail>(_mails); }
        }

        private void Listen()
        {
            try
            {
                while (true)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                writer.WriteLine("220 127.0.0.1 SmtpSink");
                // The Mail object exists before any MAIL FROM, so RCPT TO and DATA are taken in
                // any order, where RFC 5321 answers 503 to a command out of sequence.
                Mail mail = new Mail();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string cmd = line.ToUpperInvariant();
                    if (cmd.StartsWith("MAIL FROM:"))
                    {
                        mail = new Mail { From = Address(line) };
                        writer.WriteLine("250 OK");
                    }
                    else if (cmd.StartsWith("RCPT TO:"))
                    {
                        mail.Recipients.Add(Address(line));
                        writer.WriteLine("250 OK");
                    }
                    else if (cmd == "DATA")
                    {
                        writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                        StringBuilder data = new StringBuilder();
                        while ((line = reader.ReadLine()) != null && line != ".")
                            data.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
                        mail.Data = data.ToString();
                        lock (_mails) _mails.Add(mail);
                        writer.WriteLine("250 OK queued");
                    }
                    else if (cmd == "QUIT")
                    {
                        writer.WriteLine("221 Bye");
                        return;
                    }
                    else if (cmd.StartsWith("EHLO") || cmd.StartsWith("HELO") || cmd == "RSET" || cmd == "NOOP")
                        writer.WriteLine("250 127.0.0.1");
                    else
                        writer.WriteLine("502 Command not implemented");
                }
            }
        }

        private static string Address(string line)
        {
            string s = line.Substring(line.IndexOf(':') + 1).Trim();
            int open = s.IndexOf('<'), close = s.IndexOf('>');
            return open >= 0 && close > open ? s.Substring(open + 1, close - open - 1) : s;
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
