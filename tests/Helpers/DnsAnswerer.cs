using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace BulkSMS.Tests.Helpers
{
    /// <summary>
    /// A small DNS server on UDP 127.0.0.1 for the tests: answers MX queries for the domains it is given and
    /// A queries for the exchangers (127.0.0.1); anything else gets NXDOMAIN. Stops when disposed.
    /// </summary>
    public sealed class DnsAnswerer : IDisposable
    {
        readonly UdpClient m_Udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        readonly Dictionary<string, string> m_Mx = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Incremented with Interlocked on the serving thread, so a test can read how many queries
        /// arrived.
        /// </summary>
        public int Queries;

        /// <param name="mx">Domain to mail exchanger name.</param>
        public DnsAnswerer(Dictionary<string, string> mx)
        {
            foreach (KeyValuePair<string, string> p in mx)
                m_Mx[p.Key] = p.Value;
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)m_Udp.Client.LocalEndPoint).Port; }
        }

        /// <summary>
        /// Any exception ends the loop for good: the one Receive throws after Dispose closes the
        /// socket, and also one from a query that Answer cannot parse.
        /// </summary>
        void Serve()
        {
            try
            {
                while (true)
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] q = m_Udp.Receive(ref from);
                    Interlocked.Increment(ref Queries);
                    byte[] a = Answer(q);
                    m_Udp.Send(a, a.Length, from);
                }
            }
            catch (Exception) { }
        }

        byte[] Answer(byte[] q)
        {
            // The question starts after the 12-byte header as length-prefixed labels ended by a
            // zero byte, so gw.example arrives as 2 g w 7 example 0; compression pointers are not
            // followed.
            int pos = 12;
            StringBuilder name = new StringBuilder();
            while (q[pos] != 0)
            {
                if (name.Length > 0) name.Append('.');
                name.Append(Encoding.ASCII.GetString(q, pos + 1, q[pos]));
                pos += q[pos] + 1;
            }
            int qtype = (q[pos + 1] << 8) | q[pos + 2];
            // After the zero byte come two bytes of type and two of class, so the question ends
            // five bytes past pos.
            int questionEnd = pos + 5;
            string n = name.ToString();

            List<byte[]> answers = new List<byte[]>();
            // A listed name asked for another type, such as AAAA for an exchanger, gets a success
            // reply with no records.
            bool known = m_Mx.ContainsKey(n) || m_Mx.ContainsValue(n);
            if (qtype == 15 && m_Mx.ContainsKey(n))
            {
                MemoryStream rdata = new MemoryStream();
                // MX preference of 10 as two big-endian bytes, ahead of the exchanger name.
                rdata.WriteByte(0); rdata.WriteByte(10);
                WriteName(rdata, m_Mx[n]);
                answers.Add(Record(n, 15, rdata.ToArray()));
            }
            else if (qtype == 1 && m_Mx.ContainsValue(n))
                answers.Add(Record(n, 1, new byte[] { 127, 0, 0, 1 }));

            MemoryStream r = new MemoryStream();
            r.Write(q, 0, 2);
            // 0x81 sets QR (a response) and RD; the next byte sets RA with rcode 0, or with rcode
            // 3 (NXDOMAIN) as 0x83.
            r.WriteByte(0x81);
            r.WriteByte((byte)(known ? 0x80 : 0x83));
            // QDCOUNT 1, ANCOUNT held in a single byte, and no authority or additional records.
            r.Write(new byte[] { 0, 1, 0, (byte)answers.Count, 0, 0, 0, 0 }, 0, 8);
            r.Write(q, 12, questionEnd - 12);
            foreach (byte[] rec in answers) r.Write(rec, 0, rec.Length);
            return r.ToArray();
        }

        static byte[] Record(string name, int type, byte[] rdata)
        {
            MemoryStream m = new MemoryStream();
            WriteName(m, name);
            // Type, class IN, a TTL of 60 seconds and the big-endian data length come before the
            // data.
            m.Write(new byte[] { 0, (byte)type, 0, 1, 0, 0, 0, 60, (byte)(rdata.Length >> 8), (byte)rdata.Length }, 0, 10);
            m.Write(rdata, 0, rdata.Length);
            return m.ToArray();
        }

        /// <summary>
        /// A trailing dot is dropped first, so the name ends in exactly one zero byte.
        /// </summary>
        static void WriteName(Stream s, string name)
        {
            foreach (string label in name.TrimEnd('.').Split('.'))
            {
                s.WriteByte((byte)label.Length);
                byte[] b = Encoding.ASCII.GetBytes(label);
                s.Write(b, 0, b.Length);
            }
            s.WriteByte(0);
        }

        public void Dispose()
        {
            m_Udp.Close();
        }
    }
}
