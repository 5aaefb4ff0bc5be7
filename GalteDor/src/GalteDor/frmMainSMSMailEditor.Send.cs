/*
 * Sends the checked recipient rows one at a time over one of four routes: a smart-host SMTP server
 * or direct delivery to each domain's mail exchanger, both through the LumiSoft client, a
 * SmtpRelay session on a secure server, or Simple MAPI through the installed mail client. Every
 * route builds its message with BuildMessage, which merges the row's columns into the subject and
 * body through MergeTokens. CheckAddress and CheckDuplicate uncheck rows that must not be sent,
 * and results go into the row's status column 6, its image index and the m_cntSuccess and
 * m_cntFail counters that DispStatus shows. The client, the relay session and the MAPI session are
 * fields kept across rows, each reopened or reconfigured by its route.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.Mail;
using EmailSender;
using LumiSoft.Net.Mail;
using MWSRFCMailFst.Net.MySmtpx;
using SimpleMapi;

namespace GalteDor
{
    public partial class frmMainSMSMailEditor : System.Windows.Forms.Form
    {
        #region Sending

        /// <summary>
        /// One client serves both the smart-host and the direct route; each send overwrites its
        /// host, port and login.
        /// </summary>
        private LumiSoft.Net.SMTP.Client.SMTP_Client client;
        /// <summary>
        /// Kept open between rows of a session; SendViaSMTPSSLorNormal disposes it when a new
        /// session starts.
        /// </summary>
        private SmtpRelay m_pRelay;
        /// <summary>
        /// Used as the login password for both the smart-host and the secure route.
        /// </summary>
        private string smtpPassword = "";
        /// <summary>
        /// SendViaSMTPSSLorNormal and SendViaMapi decrement it when their send ends, on success or
        /// failure.
        /// </summary>
        private int _cntActive;
        private int _cntQueued;
        private int m_cntSuccess;
        private int m_cntFail;
        private int m_Total;
        private bool m_busy;
        private bool m_stop;
        private bool m_paused;
        private bool m_errorFound;
        /// <summary>
        /// 0 means not logged on; SendViaMapi logs on when it needs a session and
        /// SendViaMapiComplete logs off.
        /// </summary>
        private int m_MapiSession;

        // The merge tokens by list view column (the order menuRecipients_AddNewEmail_ItemClick adds them in);
        // columns 7 and 11 have none.
        private static readonly string[] MergeTokens = { "<=Email>", "<=Title>", "<=Name>", "<=JobTitle>", "<=Company>",
            "<=Memo>", "<=Status>", null, "<=FirstName>", "<=LastName>", "<=NickName>", null, "<=HomePhone>", "<=Phone>",
            "<=PhoneExtension>", "<=Fax>", "<=Mobile>", "<=OtherPhone>", "<=Address>", "<=City>", "<=State/Province>",
            "<=ZipCode>", "<=Country>", "<=WebSite>" };

        /// <summary>
        /// The job id is the row index passed to BeginSend, so rows must not be removed or
        /// reordered while a send is pending, or the id points to another row.
        /// </summary>
        private ListViewItem FindItem(string jobId)
        {
            return listViewAddress.Items[int.Parse(jobId)];
        }

        /// <summary>
        /// Subject or body merged for one recipient as the preview does: sender tokens from the server when it
        /// specifies its sender (from the form otherwise), the time, then the recipient's columns.
        /// </summary>
        private string MergeForRecipient(string text, ListViewItem item, SMTPServer server)
        {
            // The sender tokens are replaced first, then the time, then the recipient columns.
            bool fromServer = server != null && server.IfSpecifySender;
            text = text.Replace("<=FromEmail>", fromServer ? server.SenderEmail : txtFromEmail.Text.Trim());
            text = text.Replace("<=FromName>", fromServer ? server.SenderName : txtFromName.Text.Trim());
            text = text.Replace("<=ReplyEmail>", fromServer ? server.ReplyEmail : txtReply.Text.Trim());
            text = text.Replace("<=Time>", DateTime.Now.ToString());
            // For example, on a row with only 8 cells, <=FirstName> (column 8) becomes ""; the
            // null entries for columns 7 and 11 are skipped.
            for (int i = 0; i < MergeTokens.Length; i++)
            {
                if (MergeTokens[i] != null)
                    text = text.Replace(MergeTokens[i], i < item.SubItems.Count ? item.SubItems[i].Text : "");
            }
            return text;
        }

        /// <summary>The message of one row: merged subject and body, sender, reply address, CC; Bcc holds the BCC addresses.</summary>
        private Mail_Message BuildMessage(ListViewItem lvi, SMTPServer server, List<string> bcc)
        {
            // The direct and MAPI routes pass null, so they always use the form's sender fields.
            bool fromServer = server != null && server.IfSpecifySender;
            Mail_Message m = new Mail_Message();
            m.From = fromServer ? server.SenderEmail : txtFromEmail.Text.Trim();
            m.FromName = fromServer ? server.SenderName : txtFromName.Text.Trim();
            m.ReplyTo = fromServer ? server.ReplyEmail : txtReply.Text.Trim();
            // The only To address is the row's column 0.
            m.To.Add(lvi.Text.Trim());
            m.Cc.AddRange(SplitAddresses(TXTCC.Text));
            // BCC addresses go into the caller's list, not into the message, so each route adds
            // them as recipients on its own.
            bcc.AddRange(SplitAddresses(TXTBCC.Text));
            m.Subject = MergeForRecipient(txtSubject.Text, lvi, server);
            m.Body = MergeForRecipient(TXTMessage.Text, lvi, server);
            return m;
        }

        private static string[] SplitAddresses(string text)
        {
            return text.Split(new char[] { ';', ',', ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private void SendViaSMTP(ListViewItem lvi, SMTPServer server)
        {
            List<string> rcpts = new List<string>();
            Mail_Message m = BuildMessage(lvi, server, rcpts);
            // After these two inserts the envelope recipients are the To address, then the CC
            // addresses, then the BCC addresses.
            rcpts.InsertRange(0, m.Cc);
            rcpts.Insert(0, m.To[0]);
            client.UseSmartHost = true;
            client.SmartHost = server.Host;
            client.Port = server.Port;
            client.UserName = server.User;
            client.Password = smtpPassword;
            // The first argument is the row index as text; FindItem turns it back into the row.
            client.BeginSend(lvi.Index.ToString(), m.From, rcpts.ToArray(), m.ToByte());
        }

        /// <summary>
        /// Direct delivery: the client looks up each recipient domain's mail exchanger on the DNS servers set in
        /// Options and sends to its port 25.
        /// </summary>
        private void SendViaDirect(ListViewItem lvi)
        {
            List<string> rcpts = new List<string>();
            Mail_Message m = BuildMessage(lvi, null, rcpts);
            rcpts.InsertRange(0, m.Cc);
            rcpts.Insert(0, m.To[0]);
            // No smart host, the standard SMTP port and no login, because the mail goes straight
            // to each recipient's mail exchanger.
            client.UseSmartHost = false;
            client.Port = 25;
            client.UserName = "";
            client.Password = "";
            client.DnsServers = new string[] { mySetting._dnsServer1, mySetting._dnsServer2 };
            client.BeginSend(lvi.Index.ToString(), m.From, rcpts.ToArray(), m.ToByte());
        }

        /// <summary>
        /// Sends one row through the secure server; position 1 of a session opens a new one. A failure marks the
        /// row and is passed on to the caller.
        /// </summary>
        private void SendViaSMTPSSLorNormal(ListViewItem lvi, SSLSMTPServer server, int nrInSession)
        {
            try
            {
                // A position of 1 ends the current session and starts a new one, so positions 1,
                // 2, 3, 1 use two connections.
                if (m_pRelay == null || nrInSession == 1)
                {
                    if (m_pRelay != null)
                        m_pRelay.Dispose();
                    m_pRelay = new SmtpRelay(server.Host, server.Port, server.User, smtpPassword);
                    Log("Session with " + server.Host + ":" + server.Port + (m_pRelay.EnableSsl ? " (STARTTLS)" : ""));
                }

                List<string> bcc = new List<string>();
                Mail_Message m = BuildMessage(lvi, server, bcc);
                MailMessage mail = new MailMessage();
                mail.From = new MailAddress(m.From, m.FromName);
                // An empty reply address adds no Reply-To at all.
                if (m.ReplyTo != "")
                    mail.ReplyToList.Add(m.ReplyTo);
                mail.To.Add(m.To[0]);
                foreach (string a in m.Cc) mail.CC.Add(a);
                foreach (string a in bcc) mail.Bcc.Add(a);
                mail.Subject = m.Subject;
                mail.Body = m.Body;
                mail.SubjectEncoding = mail.BodyEncoding = System.Text.Encoding.UTF8;
                m_pRelay.Send(mail);

                // The row and the counters are changed through Invoke, which runs the delegate on
                // the form's thread and waits for it.
                _cntActive--;
                Invoke((MethodInvoker)delegate
                {
                    lvi.ImageIndex = (int)SendingStatus.OK;
                    m_cntSuccess++;
                    DispStatus();
                });
            }
            catch (Exception ex)
            {
                _cntActive--;
                Invoke((MethodInvoker)delegate { SendMailFail(lvi, ex.Message); });
                // The row is marked failed before the exception is rethrown, so the caller sees
                // the failure and the row already shows it.
                throw;
            }
        }

        /// <summary>Hands the row's message to the mail client (Simple MAPI).</summary>
        private void SendViaMapi(ListViewItem lvi)
        {
            List<string> bcc = new List<string>();
            Mail_Message m = BuildMessage(lvi, null, bcc);
            MapiMessage msg = new MapiMessage();
            msg.Subject = m.Subject;
            msg.NoteText = m.Body;
            msg.Originator = new MapiRecipDesc { Name = m.FromName, Address = m.From };
            msg.Recips.Add(new MapiRecipDesc { RecipClass = Mapi.MAPI_TO, Address = m.To[0] });
            foreach (string a in m.Cc) msg.Recips.Add(new MapiRecipDesc { RecipClass = Mapi.MAPI_CC, Address = a });
            foreach (string a in bcc) msg.Recips.Add(new MapiRecipDesc { RecipClass = Mapi.MAPI_BCC, Address = a });

            // An open session is reused; otherwise MAPILogon stores a new one, and if it fails the
            // send is skipped and rc holds its error.
            int rc = m_MapiSession != 0 ? Mapi.SUCCESS_SUCCESS : Mapi.MAPILogon(out m_MapiSession);
            if (rc == Mapi.SUCCESS_SUCCESS)
                rc = Mapi.MAPISendMail(m_MapiSession, msg);
            _cntActive--;
            if (rc != Mapi.SUCCESS_SUCCESS)
            {
                SendMailFail(lvi, "MAPI error " + rc);
                return;
            }
            Log("Handed to the mail client: " + lvi.Text);
            // A sent row is unchecked, unlike a failed row, which SendMailFail leaves checked.
            lvi.SubItems[6].Text = "Send completed.";
            lvi.Checked = false;
            lvi.ImageIndex = (int)SendingStatus.OK;
            m_cntSuccess++;
            DispStatus();
        }

        private void SendViaMapiComplete()
        {
            if (m_MapiSession != 0)
            {
                Mapi.MAPILogoff(m_MapiSession);
                m_MapiSession = 0;
            }
        }

        /// <summary>
        /// False for a bad address or one the e-mail, name (part before @) or domain blacklist or the no-send
        /// list holds; the row is then unchecked and says why.
        /// </summary>
        private bool CheckAddress(ListViewItem lvi)
        {
            string address = lvi.Text.Trim();
            string reason = null;
            if (!IsEmail(address))
            {
                reason = "Bad address format";
            }
            else
            {
                int at = address.IndexOf('@');
                if (InList(mySetting.emailBlackList, address))
                    reason = "Address in the SMS blacklist";
                else if (InList(mySetting.nameBlackList, address.Substring(0, at)))
                    reason = "Name in the name blacklist";
                else if (InList(mySetting.domainBlackList, address.Substring(at + 1)))
                    reason = "Domain in the domain blacklist";
                else if (InList(mySetting.noSendList, address))
                    reason = "Address in the no-send list";
            }
            if (reason == null)
                return true;

            Log("Skipped " + address + ": " + reason);
            lvi.SubItems[6].Text = "Not sent: " + reason;
            // Image 6 is the same failed image SendMailFail sets, and the skipped row is counted
            // as a failure.
            lvi.ImageIndex = 6;
            lvi.Checked = false;
            m_cntFail++;
            DispStatus();
            return false;
        }

        private static bool InList(List<string> list, string value)
        {
            foreach (string entry in list)
            {
                // Entries are trimmed and lose a leading @, so "@example.com" matches the domain
                // "example.com"; the match ignores case.
                if (string.Equals(entry.Trim().TrimStart('@'), value, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>Unchecks every checked row whose address an earlier checked row already has, so it is sent once.</summary>
        private void CheckDuplicate()
        {
            Dictionary<string, bool> seen = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            // CheckedItems is copied first because unchecking a row changes that collection while
            // it is walked.
            foreach (ListViewItem lvi in new List<ListViewItem>(System.Linq.Enumerable.Cast<ListViewItem>(listViewAddress.CheckedItems)))
            {
                string address = lvi.Text.Trim();
                if (seen.ContainsKey(address))
                {
                    lvi.Checked = false;
                    lvi.SubItems[6].Text = "Duplicate";
                    Log("Duplicate address not sent twice: " + address);
                }
                else
                {
                    seen.Add(address, true);
                }
            }
        }

        private void SetBusy(bool busy)
        {
            m_busy = busy;
            statusBarPanelStatus.Text = busy ? "Busy" : "Ready";
        }

        private void DispStatus()
        {
            // This overwrites the same panel that the profile code uses for the row count.
            statusBarPanelTotal.Text = "Total: " + m_Total + "  Sent: " + m_cntSuccess + "  Failed: " + m_cntFail;
        }

        private void Stopped()
        {
            Log("Stopped");
            statusBarPanelMsg.Text = "Stopped";
            SetBusy(false);
        }

        /// <summary>The row failed: it says why, gets the failed image and stays checked for a retry.</summary>
        private void SendMailFail(ListViewItem item, string reason)
        {
            item.SubItems[6].Text = "Failed: " + reason;
            item.ImageIndex = 6;
            m_cntFail++;
            DispStatus();
        }

        private void tmrFailRetry_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first, so one start of the timer gives one retry.
            tmrFailRetry.Stop();
            Log("Retry failed address(es)");
            SendEmailNow();
        }

        #endregion
    }
}
