// Stand-in for the LumiSoft.Net library's SMTP client (LumiSoft.Net.SMTP.Client.SMTP_Client): queued send jobs
// spoken over TCP (EHLO, AUTH LOGIN, MAIL, RCPT, DATA, QUIT) either to a smart host or directly to the recipient
// domain's mail exchanger (MX found with DnsClient), with the events raised through the given control.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DnsClient;

namespace LumiSoft.Net.SMTP.Client
{
    public class SMTP_Client
    {
        class Job
        {
            public string ID, From, SmartHost, UserName, Password, HostName;
            public string[] To, DnsServers;
            public byte[] Message;
            public bool UseSmartHost;
            public int Port;
        }

        class SmtpException : Exception
        {
            public string[] Affected;
            public SmtpException(string text, string[] affected) : base(text) { Affected = affected; }
        }

        readonly Control m_pInvoker;
        readonly Queue<Job> m_pQueue = new Queue<Job>();
        bool m_IsSending;

        /// <summary>Mail server used when UseSmartHost is true.</summary>
        public string SmartHost = "";
        /// <summary>Port of the smart host, and of the mail exchangers in direct mode.</summary>
        public int Port = 25;
        public bool UseSmartHost = true;
        /// <summary>AUTH LOGIN is done with the smart host when this is not empty.</summary>
        public string UserName = "";
        public string Password = "";
        /// <summary>DNS servers for the MX lookup in direct mode ("ip" or "ip:port"); empty uses the system's.</summary>
        public string[] DnsServers = new string[0];
        // Name given in EHLO / HELO.
        readonly string HostName = Dns.GetHostName();
        const int Timeout = 60000;

        public event SMTP_SendJob_EventHandler NewSendJob;
        public event SMTP_PartOfMessage_EventHandler PartOfMessageIsSent;
        public event SMTP_SendJob_EventHandler SendJobCompleted;
        public event SMTP_Error_EventHandler Error;
        public event LogEventHandler SessionLog;
        public event EventHandler CompletedAll;

        /// <param name="invoker">Control whose thread the events are raised on.</param>
        public SMTP_Client(Control invoker)
        {
            m_pInvoker = invoker;
        }

        /// <summary>True from BeginSend until the last queued job has ended.</summary>
        public bool IsSending
        {
            get { lock (m_pQueue) return m_IsSending; }
        }

        /// <summary>Queues a message (RFC 5322 bytes) for the envelope sender and recipients, with the client's current settings.</summary>
        public void BeginSend(string jobID, string from, string[] to, byte[] message)
        {
            Job job = new Job { ID = jobID, From = from, To = to, Message = message, SmartHost = SmartHost, Port = Port,
                UseSmartHost = UseSmartHost, UserName = UserName, Password = Password, DnsServers = DnsServers, HostName = HostName };
            lock (m_pQueue)
            {
                m_pQueue.Enqueue(job);
                if (m_IsSending) return;
                m_IsSending = true;
            }
            Thread t = new Thread(Run);
            t.IsBackground = true;
            t.Start();
        }

        void Run()
        {
            while (true)
            {
                Job job;
                lock (m_pQueue)
                {
                    if (m_pQueue.Count == 0)
                    {
                        m_IsSending = false;
                        break;
                    }
                    job = m_pQueue.Dequeue();
                }
                Send(job);
            }
            Raise(delegate { if (CompletedAll != null) CompletedAll(this, EventArgs.Empty); });
        }

        void Send(Job job)
        {
            try
            {
                List<KeyValuePair<string[], string[]>> targets = new List<KeyValuePair<string[], string[]>>();
                LookupClient dns = job.UseSmartHost ? null : CreateLookup(job.DnsServers);
                if (job.UseSmartHost)
                {
                    targets.Add(new KeyValuePair<string[], string[]>(new string[] { job.SmartHost }, job.To));
                }
                else
                {
                    foreach (IGrouping<string, string> domain in job.To.GroupBy(a => a.Substring(a.IndexOf('@') + 1).ToLowerInvariant()))
                        targets.Add(new KeyValuePair<string[], string[]>(LookupMX(dns, domain.Key), domain.ToArray()));
                }

                string hosts = string.Join(";", targets.SelectMany(t => t.Key).ToArray());
                Raise(delegate { if (NewSendJob != null) NewSendJob(this, new SendJob_EventArgs(job.ID, job.To, hosts)); });

                foreach (KeyValuePair<string[], string[]> target in targets)
                {
                    for (int i = 0; ; i++)
                    {
                        TcpClient tcp = new TcpClient();
                        try
                        {
                            Connect(tcp, target.Key[i], job, dns);
                        }
                        catch (SocketException x)
                        {
                            tcp.Close();
                            Log(job, target.Key[i] + ": " + x.Message);
                            if (i + 1 < target.Key.Length) continue;
                            throw new SmtpException(x.Message, target.Value);
                        }
                        using (tcp)
                            Session(job, tcp, target.Key[i], target.Value);
                        break;
                    }
                }
                Raise(delegate { if (SendJobCompleted != null) SendJobCompleted(this, new SendJob_EventArgs(job.ID, job.To, hosts)); });
            }
            catch (Exception x)
            {
                string[] affected = x is SmtpException ? ((SmtpException)x).Affected : job.To;
                Log(job, "Error: " + x.Message);
                Raise(delegate { if (Error != null) Error(this, new SMTP_Error(job.ID, affected, x.Message)); });
            }
        }

        void Connect(TcpClient tcp, string host, Job job, LookupClient dns)
        {
            tcp.ReceiveTimeout = tcp.SendTimeout = Timeout;
            IPAddress ip;
            if (IPAddress.TryParse(host, out ip) || job.UseSmartHost)
                tcp.Connect(host, job.Port);
            else
                tcp.Connect(ResolveHost(dns, host), job.Port);
        }

        void Session(Job job, TcpClient tcp, string host, string[] rcpts)
        {
            NetworkStream stream = tcp.GetStream();
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            Log(job, "Connected to " + host + ":" + job.Port);
            Expect(job, reader, "2", job.To);
            if (!Command(job, stream, reader, "EHLO " + job.HostName).StartsWith("2"))
                Expect(job, Command(job, stream, reader, "HELO " + job.HostName), "2", job.To);

            if (job.UseSmartHost && !string.IsNullOrEmpty(job.UserName))
            {
                Expect(job, Command(job, stream, reader, "AUTH LOGIN"), "3", job.To);
                Expect(job, Command(job, stream, reader, Convert.ToBase64String(Encoding.UTF8.GetBytes(job.UserName))), "3", job.To);
                Expect(job, Command(job, stream, reader, Convert.ToBase64String(Encoding.UTF8.GetBytes(job.Password ?? "")), "<password>"), "2", job.To);
            }

            Expect(job, Command(job, stream, reader, "MAIL FROM:<" + job.From + ">"), "2", job.To);
            List<string> refused = new List<string>();
            string refusal = null;
            foreach (string rcpt in rcpts)
            {
                string reply = Command(job, stream, reader, "RCPT TO:<" + rcpt + ">");
                if (!reply.StartsWith("2"))
                {
                    refused.Add(rcpt);
                    refusal = reply;
                }
            }
            if (refused.Count > 0)
            {
                Command(job, stream, reader, "QUIT");
                throw new SmtpException(refusal, refused.ToArray());
            }

            Expect(job, Command(job, stream, reader, "DATA"), "3", job.To);
            byte[] data = DotStuff(job.Message);
            for (int pos = 0; pos < data.Length; pos += 4000)
            {
                int count = Math.Min(4000, data.Length - pos);
                stream.Write(data, pos, count);
                long sent = pos + count;
                Raise(delegate { if (PartOfMessageIsSent != null) PartOfMessageIsSent(this, new PartOfMessage_EventArgs(job.ID, sent, data.Length)); });
            }
            Expect(job, Command(job, stream, reader, "."), "2", job.To);
            Command(job, stream, reader, "QUIT");
        }

        string Command(Job job, Stream stream, StreamReader reader, string line, string logText = null)
        {
            Log(job, ">>> " + (logText ?? line));
            byte[] b = Encoding.UTF8.GetBytes(line + "\r\n");
            stream.Write(b, 0, b.Length);
            return ReadReply(job, reader);
        }

        string ReadReply(Job job, StreamReader reader)
        {
            StringBuilder reply = new StringBuilder();
            while (true)
            {
                string line = reader.ReadLine();
                if (line == null)
                    throw new IOException("Connection closed by the server.");
                Log(job, "<<< " + line);
                reply.Append(line.Length > 4 ? line.Substring(4) + " " : "");
                if (line.Length < 4 || line[3] != '-')
                    return line.Substring(0, Math.Min(3, line.Length)) + " " + reply.ToString().Trim();
            }
        }

        void Expect(Job job, StreamReader reader, string code, string[] affected)
        {
            Expect(job, ReadReply(job, reader), code, affected);
        }

        void Expect(Job job, string reply, string code, string[] affected)
        {
            if (!reply.StartsWith(code))
                throw new SmtpException(reply, affected);
        }

        static byte[] DotStuff(byte[] message)
        {
            string text = Encoding.UTF8.GetString(message).Replace("\r\n", "\n").Replace("\n", "\r\n");
            if (!text.EndsWith("\r\n")) text += "\r\n";
            if (text.StartsWith(".")) text = "." + text;
            return Encoding.UTF8.GetBytes(text.Replace("\r\n.", "\r\n.."));
        }

        static LookupClient CreateLookup(string[] dnsServers)
        {
            List<IPEndPoint> servers = new List<IPEndPoint>();
            foreach (string s in dnsServers ?? new string[0])
            {
                if (string.IsNullOrWhiteSpace(s)) continue;
                string[] parts = s.Trim().Split(':');
                IPAddress ip;
                if (!IPAddress.TryParse(parts[0], out ip))
                    ip = Dns.GetHostAddresses(parts[0])[0];
                servers.Add(new IPEndPoint(ip, parts.Length > 1 ? int.Parse(parts[1]) : 53));
            }
            LookupClientOptions options = servers.Count > 0 ? new LookupClientOptions(servers.ToArray()) : new LookupClientOptions();
            options.UseCache = false;
            options.Timeout = TimeSpan.FromSeconds(5);
            return new LookupClient(options);
        }

        /// <summary>Mail exchangers of the domain by preference; the domain itself when it has none (RFC 5321).</summary>
        static string[] LookupMX(LookupClient dns, string domain)
        {
            IDnsQueryResponse response = dns.Query(domain, QueryType.MX);
            if (response.HasError)
                throw new Exception("DNS MX lookup of " + domain + " failed: " + response.ErrorMessage);
            string[] hosts = response.Answers.MxRecords().OrderBy(r => r.Preference).Select(r => r.Exchange.Value.TrimEnd('.')).ToArray();
            return hosts.Length > 0 ? hosts : new string[] { domain };
        }

        static IPAddress ResolveHost(LookupClient dns, string host)
        {
            IPAddress address = dns.Query(host, QueryType.A).Answers.ARecords().Select(r => r.Address).FirstOrDefault();
            if (address == null)
                throw new SocketException((int)SocketError.HostNotFound);
            return address;
        }

        void Log(Job job, string text)
        {
            Raise(delegate { if (SessionLog != null) SessionLog(this, new Log_EventArgs("[" + job.ID + "] " + text)); });
        }

        void Raise(MethodInvoker raise)
        {
            if (m_pInvoker != null && m_pInvoker.InvokeRequired)
                m_pInvoker.Invoke(raise);
            else
                raise();
        }
    }
}
