/*
 * Runs the window's real send path against local servers. These are a scripted SmtpAnswerer that
 * records logins and messages, netDumbster's SimpleSmtpServer for plain counts, and a DnsAnswerer
 * for direct delivery. Each test builds rows with Row, writes delivery settings where the program
 * reads them, and calls the Send > Start handler through Send. WaitFor then pumps the message loop
 * until the background worker and the SMTP client are idle. A timer started in the constructor
 * records and closes every other form that appears, and tests that answer a dialog themselves stop
 * it first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Threading;
using System.Windows.Forms;
using BulkSMS.Tests.Helpers;
using EmailSender;
using GalteDor;
using netDumbster.smtp;
using SMSSenderCore.Utilities;
using Xunit;

namespace BulkSMS.Tests
{
    /// <summary>
    /// Sends through the main window's own Send > Start handler, each delivery mode against servers on 127.0.0.1.
    /// The settings file is the program's own, so these tests share a collection with the others that write it.
    /// </summary>
    [Collection("settings file")]
    public class SendTests : IDisposable
    {
        readonly frmMainSMSMailEditor f;
        readonly string dir = Path.Combine(Path.GetTempPath(), "send-" + Guid.NewGuid().ToString("N"));
        readonly string savedSettings;
        readonly List<string> dialogs = new List<string>();
        /// <summary>
        /// Unlike FormAccess.Answer, this closer keeps no seen set: every tick closes each visible
        /// form other than the main one and records its title each time.
        /// </summary>
        readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200 };

        public SendTests()
        {
            Directory.CreateDirectory(dir);
            // This is null when the program had no settings file; Dispose then deletes the file
            // the tests wrote.
            savedSettings = File.Exists(SMSClassSettings.FilePath) ? File.ReadAllText(SMSClassSettings.FilePath) : null;
            // Started as the program starts, behind the trial; the client raises its events through the list view.
            f = FormAccess.Window();
            closer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form is frmMainSMSMailEditor || !form.Visible)
                        continue;
                    lock (dialogs)
                        dialogs.Add(form.Text);
                    // A form created on another thread must be closed on that thread, hence
                    // BeginInvoke when InvokeRequired.
                    if (form.InvokeRequired)
                        form.BeginInvoke((MethodInvoker)form.Close);
                    else
                        form.Close();
                }
            };
            closer.Start();
        }

        public void Dispose()
        {
            closer.Dispose();
            f.Dispose();
            // Restores the program's settings file, or removes it when there was none, since the
            // tests save their own settings there.
            if (savedSettings != null)
                File.WriteAllText(SMSClassSettings.FilePath, savedSettings);
            else
                File.Delete(SMSClassSettings.FilePath);
            Directory.Delete(dir, true);
        }

        ListView Rows { get { return Get<ListView>("listViewAddress"); } }

        T Get<T>(string name) { return FormAccess.Get<T>(f, name); }

        /// <summary>
        /// Only the four delivery-mode flags and the welcome-screen flag are set; everything else
        /// keeps the constructor's value.
        /// </summary>
        static SMSClassSettings Settings(bool smtp = false, bool ssl = false, bool mapi = false, bool direct = false)
        {
            SMSClassSettings s = new SMSClassSettings();
            s._ifSMTP = smtp;
            s._ifSendviaGMail = ssl;
            s._ifSendviaMAPI = mapi;
            s._ifSendDirect = direct;
            s._showWelcomeScreen = false;
            return s;
        }

        static SMTPServer Server(int port, string user = "", string password = "")
        {
            // The password is stored encrypted, as the program keeps it; the SMTP test shows the
            // server receiving it decrypted.
            return new SMTPServer { Host = "127.0.0.1", Port = port, User = user, Password = SMSMWSStringAndFileCrypto.Encrypt(password, "YOUR_CRYPTO_KEY") };
        }

        ListViewItem Row(string address, string name, string mobile = "")
        {
            // The row has 24 cells: address at 0, title Mr at 1, name at 2, status New at 6 and
            // mobile at 16. The merge fields <=Title>, <=Name> and <=Mobile> read these cells.
            string[] cells = Enumerable.Repeat("", 24).ToArray();
            cells[0] = address;
            cells[1] = "Mr";
            cells[2] = name;
            cells[6] = "New";
            cells[16] = mobile;
            ListViewItem lvi = Rows.Items.Add(new ListViewItem(cells));
            // Ticked rows are the ones to send. A row that is sent, or refused before sending,
            // ends up unticked; a failed one stays ticked.
            lvi.Checked = true;
            return lvi;
        }

        /// <summary>Saves the settings (if any) where the program reads them, fills the sender and message, and clicks Send > Start.</summary>
        void Send(SMSClassSettings settings)
        {
            // The send worker reports its end through the message loop of this thread.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // A null argument keeps whatever settings file the test already saved, which the
            // blacklist test needs.
            settings?.Save();
            Get<Control>("txtFromName").Text = "Shop";
            Get<Control>("txtFromEmail").Text = "shop@example.com";
            Get<Control>("txtSubject").Text = "Hi <=Name>";
            Get<Control>("TXTMessage").Text = "Dear <=Title> <=Name>, call <=Mobile>";
            // A profile path inside the test folder, which Dispose deletes.
            FormAccess.Set(f, "_profilePath", Path.Combine(dir, "profile.xml"));
            FormAccess.Call(f, "menuSend_StartOrContinue_ItemClick", null, null);
        }

        /// <summary>Runs the message loop until the condition holds and the send has ended (20 s at most).</summary>
        void WaitFor(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            // The condition alone is not enough. The loop also waits for the worker to finish and
            // the client to stop sending, or for 20 seconds to pass.
            while (DateTime.Now < end && !(done() && !Get<System.ComponentModel.BackgroundWorker>("backgroundWorker1").IsBusy
                && !Get<LumiSoft.Net.SMTP.Client.SMTP_Client>("client").IsSending))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // About 200 ms more pumping lets updates already posted to the window, and the
            // closer's ticks, run before the asserts.
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // On failure, the message lists each row's address, status, image index and check
            // state, plus every dialog title and the log, to show where the send stopped.
            Assert.True(done(), "timed out; rows: " + string.Join(" | ", Rows.Items.Cast<ListViewItem>().Select(r => r.Text + "=" + r.SubItems[6].Text + "/" + r.ImageIndex + "/" + r.Checked)) + "; dialogs: " + string.Join(" | ", dialogs) + "; log: " + Log());
        }

        string Log()
        {
            return string.Join("\n", Get<ListView>("lvLog").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
        }

        static void AssertSent(ListViewItem lvi, string status)
        {
            Assert.Equal(status, lvi.SubItems[6].Text);
            Assert.Equal((int)SendingStatus.OK, lvi.ImageIndex);
            Assert.False(lvi.Checked);
        }

        [Fact]
        public void SmtpSendsMergedRowsWithLoginAndSkipsRefusedAddresses()
        {
            // The server refuses any recipient starting with 5550000000, which only the last row
            // has.
            using (SmtpAnswerer server = new SmtpAnswerer(acceptRcpt: r => !r.StartsWith("5550000000")))
            {
                SMSClassSettings s = Settings(smtp: true);
                s.SMTPServers = new[] { Server(server.Port, "sms", "secret") };
                // A domain entry blocks every address ending in that domain, as the third row
                // shows.
                s.domainBlackList.Add("@blocked.test");
                ListViewItem good = Row("5551234567@gw.test", "Ann", "555-0101");
                ListViewItem black = Row("5551111111@gw.test", "Bob");
                ListViewItem blockedDomain = Row("5552222222@blocked.test", "Cy");
                ListViewItem bad = Row("not an address", "Di");
                ListViewItem refused = Row("5550000000@gw.test", "Ed");
                s.Save();
                // The window reads the saved settings, domain blacklist included, before the
                // dialog edits the address blacklist.
                FormAccess.Call(f, "LoadSettings");
                // The blacklist edited through its dialog just before the send, which reads the settings again.
                closer.Stop();
                using (FormAccess.Answer(form =>
                {
                    FrmListSMS list = form as FrmListSMS;
                    if (list == null) return false;
                    // The dialog's text box gets the second row's address.
                    list.textBox1.Text = "5551111111@gw.test\r\n";
                    ((Button)list.Controls.Find("btnOK", true)[0]).PerformClick();
                    return true;
                }))
                    FormAccess.Call(f, "menuView_EmailBlackList_ItemClick", null, null);
                closer.Start();

                // null, so Send writes no settings over those the dialog step left behind.
                Send(null);
                // Waits for the delivered row and for the refused one, whose image index becomes 6
                // once its failure is recorded.
                WaitFor(() => good.SubItems[6].Text == "Send completed." && refused.ImageIndex == 6);

                // Only the first row reached the server's data stage. The blacklisted,
                // blocked-domain and malformed rows were never offered, and the refused one
                // stopped at RCPT.
                SmtpAnswerer.Received got = Assert.Single(server.Messages);
                Assert.Equal(new[] { "5551234567@gw.test" }, got.To);
                Assert.Equal("shop@example.com", got.From);
                Assert.Equal("sms", got.User);
                Assert.Equal("secret", got.Password);
                Assert.Contains("Subject: Hi Ann", got.Data);
                Assert.Contains("Dear Mr Ann, call 555-0101", got.Data);
                AssertSent(good, "Send completed.");
                Assert.Equal("Not sent: Address in the SMS blacklist", black.SubItems[6].Text);
                Assert.Contains("domain blacklist", blockedDomain.SubItems[6].Text);
                Assert.Contains("Bad address", bad.SubItems[6].Text);
                Assert.False(black.Checked || blockedDomain.Checked || bad.Checked);
                Assert.StartsWith("Failed: 550", refused.SubItems[6].Text);
                // The refused row stays ticked, unlike the three rows that were skipped.
                Assert.True(refused.Checked);
                Assert.Contains(">>> EHLO", Log());
                Assert.Contains(">>> AUTH LOGIN", Log());
            }
        }

        [Fact]
        public void LogLinesOfTheSendAreWrittenOnTheWindowsThreadWhileTheLogTabScrolls()
        {
            ListView log = Get<ListView>("lvLog");
            using (SimpleSmtpServer server = Configuration.Configure().WithAddress(IPAddress.Loopback).WithRandomPort().Build())
            {
                SMSClassSettings s = Settings(smtp: true);
                s.SMTPServers = new[] { Server(server.Configuration.Port) };
                s._ifLimitPerConn = true;
                // One message per connection with no pause between, so the per-connection limit is
                // reached after every message and the log reports it.
                s._limitPerConn = 1;
                s._perConnDelay = 0;
                ListViewItem[] rows = Enumerable.Range(0, 12).Select(i => Row("55500000" + (10 + i) + "@gw.test", "N" + i)).ToArray();

                // Log locks the list view: held here, a line the worker appended itself (under Mono a hang once the log
                // scrolls) stalls the send. The log tab is shown once the worker has logged.
                lock (log)
                {
                    Send(s);
                    // Pumps until the third row is done, so the worker has logged before the tab
                    // switch, or until 10 seconds pass.
                    for (DateTime end = DateTime.Now.AddSeconds(10); DateTime.Now < end && rows[2].SubItems[6].Text != "Send completed."; Thread.Sleep(20))
                        Application.DoEvents();
                    // Showing the log tab now makes the list lay out and scroll while more lines
                    // arrive under the held lock.
                    Get<DevExpress.XtraTab.XtraTabControl>("xtraTabControl1").SelectedTabPage = Get<DevExpress.XtraTab.XtraTabPage>("xtraTabPageLog");
                    WaitFor(() => rows.All(r => r.SubItems[6].Text == "Send completed."));
                }

                Assert.Equal(12, server.ReceivedEmailCount);
                // The log counts as scrolled when the rows' total height is more than the visible
                // client area.
                Assert.True(log.Items.Count * log.Items[0].Bounds.Height > log.ClientSize.Height, "the log did not scroll");
                Assert.Contains("Max SMSs per connection reaches", Log());
            }
        }

        [Fact]
        public void FailedRowIsSentAgainAfterTheRetryDelay()
        {
            int attempts = 0;
            // The counter makes only the first RCPT fail, and the increment is atomic.
            using (SmtpAnswerer server = new SmtpAnswerer(acceptRcpt: r => Interlocked.Increment(ref attempts) > 1))
            {
                SMSClassSettings s = Settings(smtp: true);
                s.SMTPServers = new[] { Server(server.Port) };
                s._ifRetryFail = true;
                // The retry comes after 1 second, the delay the log line reports.
                s._retryFail = 1;
                ListViewItem row = Row("5551234567@gw.test", "Ann");

                Send(s);
                WaitFor(() => row.SubItems[6].Text == "Send completed.");

                // Two attempts: the refused first try and the retry that delivered.
                Assert.Equal(2, attempts);
                Assert.Single(server.Messages);
                AssertSent(row, "Send completed.");
                Assert.Contains("Retry for failed address in 1 second(s)", Log());
            }
        }

        [Fact]
        public void TwoServersWithPerSessionLimitTakeTurnsAndADisabledOneIsSkipped()
        {
            using (SimpleSmtpServer off = Configuration.Configure().WithAddress(IPAddress.Loopback).WithRandomPort().Build())
            using (SimpleSmtpServer one = Configuration.Configure().WithAddress(IPAddress.Loopback).WithRandomPort().Build())
            using (SimpleSmtpServer two = Configuration.Configure().WithAddress(IPAddress.Loopback).WithRandomPort().Build())
            {
                SMSClassSettings s = Settings(smtp: true);
                s.SMTPServers = new[] { Server(off.Configuration.Port), Server(one.Configuration.Port), Server(two.Configuration.Port) };
                // The first server is disabled, so only the other two take sessions.
                s.SMTPServers[0].Enabled = false;
                foreach (SMTPServer server in s.SMTPServers)
                {
                    server.IfLimit = true;
                    // One message per session on each server, so the four rows alternate. Rows 1
                    // and 3 go to the second server and rows 2 and 4 to the third.
                    server.NrPerSession = 1;
                }
                ListViewItem[] rows = { Row("5550000001@gw.test", "Ann"), Row("5550000002@gw.test", "Bob"),
                    Row("5550000003@gw.test", "Cy"), Row("5550000004@gw.test", "Di") };

                Send(s);
                WaitFor(() => rows.All(r => r.SubItems[6].Text == "Send completed."));

                Assert.Equal(0, off.ReceivedEmailCount);
                Assert.Equal(2, one.ReceivedEmailCount);
                Assert.Equal(2, two.ReceivedEmailCount);
                SmtpMessage[] got = one.ReceivedEmail.OrderBy(m => m.ToAddresses[0].ToString()).ToArray();
                Assert.Equal(new[] { "5550000001@gw.test", "5550000003@gw.test" }, got.Select(m => m.ToAddresses[0].ToString()));
                // The row has no mobile, so <=Mobile> merges to nothing and the trimmed body ends
                // at "call".
                Assert.Equal("Dear Mr Ann, call", got[0].MessageParts[0].BodyData.Trim());
            }
        }

        [Fact]
        public void SecureServerGetsEachRowOverStartTls()
        {
            System.Security.Cryptography.X509Certificates.X509Certificate2 cert = SmtpAnswerer.MakeCertificate();
            // Trusts only the test certificate, compared by hash. The callback is process-wide, so
            // it is added here and removed in finally.
            RemoteCertificateValidationCallback trust = (o, c, ch, e) => c != null && c.GetCertHashString() == cert.GetCertHashString();
            ServicePointManager.ServerCertificateValidationCallback += trust;
            try
            {
                using (SmtpAnswerer server = new SmtpAnswerer(cert))
                {
                    SMSClassSettings s = Settings(ssl: true);
                    SMTPServer plain = Server(server.Port, "sms", "secret");
                    // More plain servers than secure ones.
                    s.SMTPServers = new[] { plain, Server(server.Port) };
                    // The secure list copies the first plain server, including its already
                    // encrypted password.
                    s.SSSMTPServers = new[] { new SSLSMTPServer { Host = plain.Host, Port = plain.Port, User = plain.User, Password = plain.Password } };
                    ListViewItem ann = Row("5551234567@gw.test", "Ann");
                    ListViewItem bob = Row("5559876543@gw.test", "Bob");

                    Send(s);
                    // Waits until both messages have arrived and the second row is unticked, which
                    // marks it as sent.
                    WaitFor(() => server.Messages.Count == 2 && !bob.Checked);

                    Assert.All(server.Messages, m => Assert.True(m.Tls));
                    Assert.Equal("secret", server.Messages[0].Password);
                    Assert.Equal(new[] { "5551234567@gw.test", "5559876543@gw.test" }, server.Messages.Select(m => m.To.Single()));
                    Assert.Contains("Hi Bob", server.Messages[1].Data);
                    AssertSent(ann, "Send completed.");
                    AssertSent(bob, "Send completed.");
                    Assert.Contains("(STARTTLS)", Log());
                    // Under the per-connection limit both rows go through one session.
                    Assert.Single(Log().Split('\n'), l => l.StartsWith("Session with"));
                }
            }
            finally
            {
                ServicePointManager.ServerCertificateValidationCallback -= trust;
            }
        }

        [Fact]
        public void SecureServerFailureIsReportedAsAFailure()
        {
            // Binding to port 0 gets a free port from the system. Stopping the listener leaves
            // nothing on that port, so the connection fails.
            System.Net.Sockets.TcpListener unused = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            unused.Start();
            int port = ((IPEndPoint)unused.LocalEndpoint).Port;
            unused.Stop();
            SMSClassSettings s = Settings(ssl: true);
            s.SSSMTPServers = new[] { new SSLSMTPServer { Host = "127.0.0.1", Port = port, Password = Server(port).Password } };
            ListViewItem ann = Row("5551234567@gw.test", "Ann");

            Send(s);
            // The send reports the failure through a dialog with this title, which the closer
            // records.
            WaitFor(() => dialogs.Contains("Error while sendind E-mails"));

            Assert.DoesNotContain("Success", dialogs);
            // The failure appears in the dialog and in the row's image, not in the m_errorFound
            // field.
            Assert.False(FormAccess.Get<bool>(f, "m_errorFound"));
            Assert.Equal(6, ann.ImageIndex);
        }

        [Fact]
        public void ClosingWhileSendingStopsTheJobs()
        {
            // Closing writes templates, recent files and settings, so those files are put back
            // after the test.
            using (FormAccess.KeepClosingFiles())
            using (SimpleSmtpServer server = Configuration.Configure().WithAddress(IPAddress.Loopback).WithRandomPort().Build())
            {
                SMSClassSettings s = Settings(smtp: true);
                s.SMTPServers = new[] { Server(server.Configuration.Port) };
                s._ifLimitPerConn = true;
                s._limitPerConn = 1;
                // One message per connection with a 1-second pause between, so the send is still
                // running when the window is asked to close.
                s._perConnDelay = 1;
                ListViewItem[] rows = Enumerable.Range(0, 4).Select(i => Row("55500000" + (10 + i) + "@gw.test", "N" + i)).ToArray();

                Send(s);
                for (DateTime end = DateTime.Now.AddSeconds(10); DateTime.Now < end && rows[0].SubItems[6].Text != "Send completed."; Thread.Sleep(20))
                    Application.DoEvents();
                // Cleared so that closing finds no unsaved changes.
                FormAccess.Set(f, "IfDirty", false);
                // The closer is paused so the question that closing asks is answered by
                // JobTests.Yes instead of being closed.
                closer.Stop();
                System.ComponentModel.CancelEventArgs close = new System.ComponentModel.CancelEventArgs();
                using (FormAccess.Answer(JobTests.Yes))
                    FormAccess.Call(f, "frmMain_Closing", f, close);
                closer.Start();
                WaitFor(() => true);

                Assert.False(close.Cancel);
                // Only the first message, or one more, got through before the four-row send was
                // stopped.
                Assert.InRange(server.ReceivedEmailCount, 1, 2);
            }
        }

        [Fact]
        public void MapiModeLeavesOneEmlPerRowInTheOutbox()
        {
            string outbox = Path.Combine(dir, "outbox");
            // In MAPI mode, each message is written as an .eml file into the folder this variable
            // names.
            Environment.SetEnvironmentVariable("SIMPLEMAPI_OUTBOX", outbox);
            try
            {
                ListViewItem ann = Row("5551234567@gw.test", "Ann");
                ListViewItem bob = Row("5559876543@gw.test", "Bob");
                Get<Control>("TXTBCC").Text = "boss@corp.test";

                Send(Settings(mapi: true));
                // The send changes rows on the window's thread only: while that thread is busy, they stay queued.
                Thread.Sleep(1500);
                Assert.All(new[] { ann, bob }, r => Assert.Equal("Queued", r.SubItems[6].Text));
                WaitFor(() => !ann.Checked && !bob.Checked);

                // OrderBy on a bool puts false first, so the file without the second row's name
                // comes first.
                string[] files = Directory.GetFiles(outbox, "*.eml").Select(File.ReadAllText).OrderBy(t => t.Contains("Bob")).ToArray();
                Assert.Equal(2, files.Length);
                Assert.Contains("To: 5551234567@gw.test", files[0]);
                Assert.Contains("Subject: Hi Ann", files[0]);
                // X-Receiver lists the row's address followed by the address in the BCC box.
                Assert.Contains("X-Receiver: 5559876543@gw.test,boss@corp.test", files[1]);
                AssertSent(ann, "Send completed.");
                AssertSent(bob, "Send completed.");
            }
            finally
            {
                Environment.SetEnvironmentVariable("SIMPLEMAPI_OUTBOX", null);
            }
        }

        [Fact]
        public void DirectModeDeliversToTheMailExchangerFoundInDns()
        {
            using (DnsAnswerer dns = new DnsAnswerer(new Dictionary<string, string> { { "gw.test", "mx.gw.test" } }))
            using (SmtpAnswerer mx = new SmtpAnswerer(port: 25))
            {
                SMSClassSettings s = Settings(direct: true);
                // Direct mode asks this DNS server, given as host:port; it holds an MX only for
                // gw.test.
                s._dnsServer1 = "127.0.0.1:" + dns.Port;
                ListViewItem ann = Row("5551234567@gw.test", "Ann");
                ListViewItem nowhere = Row("5559876543@nomx.test", "Bob");

                Send(s);
                // Waits for the delivered row and for the second row's failure, since its domain
                // has no DNS entry.
                WaitFor(() => ann.SubItems[6].Text == "Send completed." && nowhere.ImageIndex == 6);

                SmtpAnswerer.Received got = Assert.Single(mx.Messages);
                Assert.Equal("5551234567@gw.test", got.To.Single());
                Assert.Contains("Dear Mr Ann", got.Data);
                Assert.Contains("host:mx.gw.test", Log());
                Assert.Contains("Non-Existent Domain", nowhere.SubItems[6].Text);
            }
        }
    }
}
