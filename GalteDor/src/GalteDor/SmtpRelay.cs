/*
 * Wraps one SmtpClient for a single server. Before any message is sent, the constructor opens a
 * separate TCP connection to read the server's EHLO reply, and it turns on SSL only if STARTTLS is
 * listed there. Sent counts the Send calls that returned without throwing.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;

namespace MWSRFCMailFst.Net.MySmtpx
{
    /// <summary>
    /// One session with a secure SMTP server through System.Net.Mail.SmtpClient. STARTTLS is used when the
    /// server offers it in its EHLO reply, plain SMTP otherwise. Sent counts the messages the server accepted.
    /// </summary>
    public class SmtpRelay : IDisposable
    {
        private SmtpClient m_pSmtp;
        private int m_Sent;

        public SmtpRelay(string host, int port, string user, string password)
        {
            m_pSmtp = new SmtpClient(host, port);
            // The probe runs inside the constructor, so an unreachable host or a silent server
            // makes construction throw.
            m_pSmtp.EnableSsl = OffersStartTls(host, port);
            // Credentials are set only when a user name is given, and the client's default
            // credentials apply otherwise.
            if (!string.IsNullOrEmpty(user))
            {
                m_pSmtp.UseDefaultCredentials = false;
                m_pSmtp.Credentials = new NetworkCredential(user, password);
            }
        }

        public int Sent
        {
            get { return m_Sent; }
        }

        public bool EnableSsl
        {
            get { return m_pSmtp.EnableSsl; }
        }

        public void Send(MailMessage message)
        {
            m_pSmtp.Send(message);
            // The count is increased only after Send returns, so a message that throws is not
            // counted.
            m_Sent++;
        }

        public void Dispose()
        {
            m_pSmtp.Dispose();
        }

        private static bool OffersStartTls(string host, int port)
        {
            using (TcpClient tcp = new TcpClient(host, port))
            {
                // With this timeout, a server that stays silent for 30 seconds makes ReadLine
                // throw.
                tcp.ReceiveTimeout = 30000;
                StreamReader reader = new StreamReader(tcp.GetStream());
                StreamWriter writer = new StreamWriter(tcp.GetStream());
                writer.NewLine = "\r\n";
                string line;
                // This skips the greeting. Lines of a multi-line reply have '-' after the
                // three-digit code, as in "220-…", and the last line has a space, as in "220 …".
                while ((line = reader.ReadLine()) != null && line.Length > 3 && line[3] == '-') { }
                writer.WriteLine("EHLO " + Dns.GetHostName());
                writer.Flush();
                bool tls = false;
                while ((line = reader.ReadLine()) != null)
                {
                    // "250-STARTTLS" or "250 STARTTLS" minus its first four characters is
                    // "STARTTLS", which sets tls.
                    tls |= line.Length > 4 && line.Substring(4).Trim().ToUpperInvariant() == "STARTTLS";
                    if (line.Length <= 3 || line[3] != '-') break;
                }
                // The QUIT reply is not read, and the using block closes the connection.
                writer.WriteLine("QUIT");
                writer.Flush();
                return tls;
            }
        }
    }
}
