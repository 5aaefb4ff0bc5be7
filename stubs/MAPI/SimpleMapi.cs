// Stand-in for Simple MAPI (MAPI32.DLL: MAPILogon, MAPISendMail, MAPILogoff), the Windows mail client's sending
// interface: each message handed over is written as one .eml file into the outbox folder (SIMPLEMAPI_OUTBOX, or
// SimpleMapi/Outbox under the user's local application data).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;

namespace SimpleMapi
{
    public class MapiRecipDesc
    {
        public int RecipClass;
        public string Name;
        public string Address;
    }

    public class MapiMessage
    {
        public string Subject = "";
        public string NoteText = "";
        public MapiRecipDesc Originator;
        public List<MapiRecipDesc> Recips = new List<MapiRecipDesc>();
    }

    public static class Mapi
    {
        public const int SUCCESS_SUCCESS = 0;
        public const int MAPI_E_FAILURE = 2;
        public const int MAPI_TO = 1;
        public const int MAPI_CC = 2;
        public const int MAPI_BCC = 3;

        static readonly HashSet<int> s_Sessions = new HashSet<int>();
        static int s_Next;

        static string OutboxFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("SIMPLEMAPI_OUTBOX");
                return string.IsNullOrEmpty(folder) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SimpleMapi", "Outbox") : folder;
            }
        }

        /// <summary>
        /// This stub's logon always succeeds and takes no profile, password or flags, unlike
        /// MAPILogon, which takes them and can show a logon dialog.
        /// </summary>
        public static int MAPILogon(out int session)
        {
            Directory.CreateDirectory(OutboxFolder);
            lock (s_Sessions)
            {
                session = ++s_Next;
                s_Sessions.Add(session);
            }
            return SUCCESS_SUCCESS;
        }

        public static int MAPISendMail(int session, MapiMessage message)
        {
            // A session of zero fails here, because logons hand out numbers from 1; Simple MAPI
            // instead logs on for the length of the call when it is given zero.
            lock (s_Sessions)
                if (!s_Sessions.Contains(session) || message.Originator == null || message.Recips.Count == 0)
                    return MAPI_E_FAILURE;
            try
            {
                MailMessage mail = new MailMessage();
                mail.From = new MailAddress(Plain(message.Originator.Address), message.Originator.Name);
                foreach (MapiRecipDesc r in message.Recips)
                {
                    MailAddress a = new MailAddress(Plain(r.Address), r.Name);
                    (r.RecipClass == MAPI_CC ? mail.CC : r.RecipClass == MAPI_BCC ? mail.Bcc : mail.To).Add(a);
                    mail.Headers.Add("X-Receiver", a.Address);
                }
                mail.Subject = message.Subject;
                mail.Body = message.NoteText;
                using (SmtpClient writer = new SmtpClient())
                {
                    writer.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                    writer.PickupDirectoryLocation = OutboxFolder;
                    writer.Send(mail);
                }
                return SUCCESS_SUCCESS;
            }
            catch (Exception)
            {
                return MAPI_E_FAILURE;
            }
        }

        public static int MAPILogoff(int session)
        {
            lock (s_Sessions)
                return s_Sessions.Remove(session) ? SUCCESS_SUCCESS : MAPI_E_FAILURE;
        }

        static string Plain(string address)
        {
            return address.StartsWith("SMTP:", StringComparison.OrdinalIgnoreCase) ? address.Substring(5) : address;
        }
    }
}
