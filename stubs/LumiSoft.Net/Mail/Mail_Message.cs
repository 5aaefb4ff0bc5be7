// Stand-in for the LumiSoft.Net library (LumiSoft.Net.Mail): a plain-text mail message turned into its RFC 5322 bytes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace LumiSoft.Net.Mail
{
    /// <summary>
    /// Plain strings stand in for the headers here, unlike LumiSoft, where From and To are typed
    /// address lists and the body is a MIME entity; only a UTF-8 text/plain message can be built.
    /// </summary>
    public class Mail_Message
    {
        public string FromName = "";
        public string From = "";
        public string ReplyTo = "";
        public List<string> To = new List<string>();
        public List<string> Cc = new List<string>();
        public string Subject = "";
        public string Body = "";

        public byte[] ToByte()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Date: " + DateTime.Now.ToString("ddd, dd MMM yyyy HH:mm:ss ", CultureInfo.InvariantCulture) + DateTime.Now.ToString("zzz").Replace(":", "") + "\r\n");
            sb.Append("From: " + Mailbox(FromName, From) + "\r\n");
            if (!string.IsNullOrEmpty(ReplyTo))
                sb.Append("Reply-To: " + ReplyTo + "\r\n");
            sb.Append("To: " + string.Join(", ", To) + "\r\n");
            if (Cc.Count > 0)
                sb.Append("Cc: " + string.Join(", ", Cc) + "\r\n");
            sb.Append("Subject: " + Word(Subject) + "\r\n");
            sb.Append("Message-ID: <" + Guid.NewGuid().ToString("N") + "@" + Environment.MachineName + ">\r\n");
            sb.Append("MIME-Version: 1.0\r\n");
            sb.Append("Content-Type: text/plain; charset=utf-8\r\n");
            string body = Body.Replace("\r\n", "\n").Replace("\n", "\r\n");
            if (IsAscii(body))
            {
                sb.Append("Content-Transfer-Encoding: 7bit\r\n\r\n");
                sb.Append(body);
            }
            else
            {
                sb.Append("Content-Transfer-Encoding: base64\r\n\r\n");
                sb.Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(body), Base64FormattingOptions.InsertLineBreaks));
            }
            sb.Append("\r\n");
            return Encoding.ASCII.GetBytes(sb.ToString());
        }

        static string Mailbox(string name, string address)
        {
            if (string.IsNullOrEmpty(name)) return address;
            name = name.Replace("\"", "");
            return (IsAscii(name) ? "\"" + name + "\"" : Word(name)) + " <" + address + ">";
        }

        static string Word(string text)
        {
            return IsAscii(text) ? text : "=?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(text)) + "?=";
        }

        static bool IsAscii(string text)
        {
            foreach (char c in text)
                if (c > 127) return false;
            return true;
        }
    }
}
