/*
 * Plays the server side of SMTP for tests on a loopback TCP port. Accept hands each connection to
 * its own background thread running Session. Session reads command lines, writes fixed replies and
 * fills a Received record; STARTTLS swaps the stream for an SslStream built on the certificate,
 * and each DATA adds the record to Messages under a lock and starts a new one. MakeCertificate
 * runs openssl to make that certificate. Dispose stops the listener, which ends Accept.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace BulkSMS.Tests.Helpers
{
    /// <summary>
    /// A small SMTP server on 127.0.0.1 for the tests: STARTTLS when it has a certificate, AUTH LOGIN / PLAIN,
    /// recipients refused by a rule; it keeps what it received and stops when disposed.
    /// </summary>
    public sealed class SmtpAnswerer : IDisposable
    {
        /// <summary>
        /// One record per DATA command; Tls tells whether that message came after STARTTLS.
        /// </summary>
        public class Received
        {
            public string From, User, Password, Data;
            public List<string> To = new List<string>();
            public bool Tls;
        }

        readonly TcpListener m_Listener;
        readonly X509Certificate2 m_Cert;
        /// <summary>
        /// Gets the recipient address without angle brackets; false makes RCPT TO answer 550 and
        /// leaves the address out of To.
        /// </summary>
        readonly Func<string, bool> m_AcceptRcpt;
        /// <summary>
        /// Filled from session threads while locking the list itself; a reader should take the same
        /// lock.
        /// </summary>
        public readonly List<Received> Messages = new List<Received>();

        /// <summary>
        /// Port 0 lets the system pick a free port, which Port reads back.
        /// </summary>
        public SmtpAnswerer(X509Certificate2 cert = null, Func<string, bool> acceptRcpt = null, int port = 0)
        {
            m_Cert = cert;
            m_AcceptRcpt = acceptRcpt ?? (r => true);
            m_Listener = new TcpListener(IPAddress.Loopback, port);
            m_Listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; }
        }

        /// <summary>A self-signed certificate for CN=localhost made with openssl in a temporary folder.</summary>
        public static X509Certificate2 MakeCertificate()
        {
            string dir = Path.Combine(Path.GetTempPath(), "smtp-cert-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // The key is left unencrypted (-nodes), valid for two days, with subject
                // CN=localhost, all written in the temporary folder.
                Run("req -x509 -newkey rsa:2048 -nodes -keyout k.pem -out c.pem -days 2 -subj /CN=localhost", dir);
                // Packs key and certificate into c.pfx under the password x used below, forcing
                // SHA1 and 3DES for keys, certificate and MAC in place of openssl's defaults.
                Run("pkcs12 -export -in c.pem -inkey k.pem -out c.pfx -passout pass:x -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1", dir);
                return new X509Certificate2(File.ReadAllBytes(Path.Combine(dir, "c.pfx")), "x");
            }
            finally
            {
                // The folder is removed even when openssl or loading fails; the certificate was
                // built from bytes already read into memory.
                Directory.Delete(dir, true);
            }
        }

        static void Run(string args, string dir)
        {
            ProcessStartInfo psi = new ProcessStartInfo("openssl", args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true };
            using (Process p = Process.Start(psi))
            {
                // Standard error is drained before waiting so openssl cannot stall on a full pipe;
                // the exit code is not read, so a failed run shows up as a missing c.pfx.
                p.StandardError.ReadToEnd();
                p.WaitForExit(30000);
            }
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    // Throws once Dispose stops the listener, which ends this loop.
                    TcpClient c = m_Listener.AcceptTcpClient();
                    new Thread(() => Session(c)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        void Session(TcpClient tcp)
        {
            try
            {
                using (tcp)
                {
                    // An idle client makes a read throw after 10 seconds, ending the session
                    // quietly through the catch below.
                    tcp.ReceiveTimeout = 10000;
                    Stream stream = tcp.GetStream();
                    StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                    Received msg = new Received();
                    bool tls = false;
                    Write(stream, "220 localhost test SMTP");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Only the matching uses the upper-cased copy; addresses and base64 are
                        // taken from line as sent.
                        string cmd = line.ToUpperInvariant();
                        // STARTTLS is offered only with a certificate and before TLS has started;
                        // AUTH is offered with or without TLS.
                        if (cmd.StartsWith("EHLO"))
                            Write(stream, "250-localhost" + (m_Cert != null && !tls ? "\r\n250-STARTTLS" : "") + "\r\n250-AUTH LOGIN PLAIN\r\n250 OK");
                        else if (cmd.StartsWith("HELO") || cmd.StartsWith("RSET") || cmd.StartsWith("NOOP"))
                            Write(stream, "250 OK");
                        else if (cmd == "STARTTLS" && m_Cert != null)
                        {
                            Write(stream, "220 Ready to start TLS");
                            SslStream ssl = new SslStream(stream);
                            // Server side of the handshake: no client certificate, TLS 1.0 to 1.2,
                            // and no revocation check.
                            ssl.AuthenticateAsServer(m_Cert, false, SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12, false);
                            stream = ssl;
                            // Later reads and writes go through TLS, so a new reader is needed;
                            // the old one reads the plain stream.
                            reader = new StreamReader(stream, Encoding.UTF8);
                            tls = true;
                        }
                        else if (cmd.StartsWith("AUTH LOGIN"))
                        {
                            // An initial response after AUTH LOGIN is taken as the username,
                            // otherwise it is prompted for; any password is accepted.
                            string[] parts = line.Split(' ');
                            if (parts.Length > 2)
                                msg.User = Decode(parts[2]);
                            else
                            {
                                Write(stream, "334 VXNlcm5hbWU6");
                                msg.User = Decode(reader.ReadLine());
                            }
                            Write(stream, "334 UGFzc3dvcmQ6");
                            msg.Password = Decode(reader.ReadLine());
                            Write(stream, "235 Authenticated");
                        }
                        else if (cmd.StartsWith("AUTH PLAIN"))
                        {
                            string[] parts = line.Split(' ');
                            // Without an initial response, the credentials come on the next line
                            // after an empty 334 reply.
                            if (parts.Length < 3)
                            {
                                Write(stream, "334 ");
                                parts = new string[] { "", "", reader.ReadLine() };
                            }
                            // Split as authzid, user and password on NUL bytes, so an empty
                            // authzid, then ann, then pw gives user ann and password pw.
                            string[] plain = Decode(parts[2]).Split('\0');
                            msg.User = plain[1];
                            msg.Password = plain[2];
                            Write(stream, "235 Authenticated");
                        }
                        else if (cmd.StartsWith("MAIL FROM:"))
                        {
                            msg.From = Address(line);
                            Write(stream, "250 OK");
                        }
                        else if (cmd.StartsWith("RCPT TO:"))
                        {
                            string rcpt = Address(line);
                            if (m_AcceptRcpt(rcpt))
                            {
                                msg.To.Add(rcpt);
                                Write(stream, "250 OK");
                            }
                            else
                                Write(stream, "550 5.1.1 Recipient refused");
                        }
                        else if (cmd == "DATA")
                        {
                            Write(stream, "354 End data with <CR><LF>.<CR><LF>");
                            StringBuilder data = new StringBuilder();
                            // Reads up to a line holding only a dot; a line starting with two dots
                            // loses one, so ..x is kept as .x, and lines are joined again with
                            // CRLF.
                            while ((line = reader.ReadLine()) != null && line != ".")
                                data.Append((line.StartsWith("..") ? line.Substring(1) : line) + "\r\n");
                            msg.Data = data.ToString();
                            msg.Tls = tls;
                            lock (Messages)
                                Messages.Add(msg);
                            // The next message in the session keeps the login but starts with no
                            // sender and no recipients.
                            msg = new Received { User = msg.User, Password = msg.Password };
                            Write(stream, "250 OK queued");
                        }
                        else if (cmd == "QUIT")
                        {
                            Write(stream, "221 Bye");
                            break;
                        }
                        else
                            Write(stream, "500 Unknown command");
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Takes the text between &lt; and &gt; when both are present, so RCPT TO:&lt;ann@x&gt;
        /// gives ann@x; otherwise it takes everything after the first colon, trimmed.
        /// </summary>
        static string Address(string line)
        {
            int start = line.IndexOf('<'), end = line.IndexOf('>');
            return start >= 0 && end > start ? line.Substring(start + 1, end - start - 1) : line.Substring(line.IndexOf(':') + 1).Trim();
        }

        static string Decode(string b64)
        {
            // Invalid base64 throws, which ends the session through the catch in Session.
            return Encoding.UTF8.GetString(Convert.FromBase64String(b64.Trim()));
        }

        static void Write(Stream stream, string text)
        {
            // Each reply gets a closing CRLF and is flushed at once; multi-line replies carry
            // their inner CRLFs in text.
            byte[] b = Encoding.UTF8.GetBytes(text + "\r\n");
            stream.Write(b, 0, b.Length);
            stream.Flush();
        }

        public void Dispose()
        {
            // Stopping the listener ends Accept, but sessions already open run on until the client
            // quits or times out.
            m_Listener.Stop();
        }
    }
}
