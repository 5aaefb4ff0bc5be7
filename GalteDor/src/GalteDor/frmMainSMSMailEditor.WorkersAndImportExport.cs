using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Resources;
using DevExpress.XtraBars;
using SydeTia;
using EmailSender;
using EmailSender.HelpForms;
using SMSSenderCore;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using System.Data.OleDb;
using DevExpress.XtraGrid.Columns;
using SMSSenderCore.Utilities;
using MWSRFCMailFst.Net;
using MWSRFCMailFst.Net.MySmtpx;

namespace GalteDor
{
    public partial class frmMainSMSMailEditor : System.Windows.Forms.Form
    {
        #region Backgroundworker functions

        /// <summary>
        /// Runs on the window's thread when DoWork returns. There are three outcomes: an exception
        /// escaped DoWork, the run finished with no flag set, or m_errorFound was set. A run that
        /// ends by pause or stop with no error shows no message here.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // DoWork catches exceptions in its own outer try, so e.Error is set only for an
            // exception that escapes it, such as one raised while computing perConnSleep before
            // that try begins.
            if (e.Error != null)
            {
                // An unhandled exception was thrown.
                MessageBox.Show(this, "Error: it's possible that you need to send the unsended SMS(s). ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Sets m_stop, resets the Send menu items and marks the rows still showing
                // "Queued" as "Stopped".
                StopSendingEmailNow();
            }
            else if (!m_stop && !m_paused && !m_stop && !m_errorFound)
            {
                // e.Cancelled is not checked, so a run cancelled while all three flags are clear
                // is also reported here as completed.
                MessageBox.Show(this, "Job Completed", "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                SetBusy(false);
                menuSend_PauseSendingEmail.Enabled = false;
                menuSend_StopSendingEmail.Enabled = false;
                menuSend_StartOrContinue.Enabled = true;
            }

            // Not an else branch: after a failure report, the flags and menus are reset so Start
            // can be used again. m_errorFound is cleared last so the next run starts without it.
            if (m_errorFound)
            {
                m_paused = false;
                m_stop = false;
                SetBusy(false);
                menuSend_PauseSendingEmail.Enabled = false;
                menuSend_StopSendingEmail.Enabled = false;
                menuSend_StartOrContinue.Enabled = true;
                MessageBox.Show(this, "Error: Some SMSs couldn't be send. Check your recipients Status for details. And Try again. You may need to restart Bulk SMS From PC.", "Error while sendind E-mails", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                m_errorFound = false;
            }
        }

        /// <summary>
        /// Progress is never reported, so this handler has no work to do.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {

        }

        /// <summary>
        /// Marks the run as failed through m_errorFound and clears m_paused and m_stop. Only the
        /// worker cancellation is requested here.
        /// </summary>
        private void backgroundWorkerSendViaSMTP_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The handler does not read e, so it shows this failure whatever the helper worker's
            // own result was.
            MessageBox.Show(this, "Cannot find an available SMTP server. Please check your settings and try again.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            menuSend_PauseSendingEmail.Enabled = false;
            menuSend_StopSendingEmail.Enabled = false;
            menuSend_StartOrContinue.Enabled = true;
            m_paused = false;
            m_stop = false;
            // m_errorFound is set before CancelAsync, so when backgroundWorker1 finishes, its
            // completion handler takes the m_errorFound branch, shows the second message and
            // clears the flag.
            m_errorFound = true;
            backgroundWorker1.CancelAsync();
        }

        /// <summary>
        /// DoWork's SSL SMTP catch block starts this helper worker. The worker is used only to show
        /// this report and to release the send loop, which waits for CancellationPending.
        /// </summary>
        private void backgroundWorkerSendViaGMail_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            MessageBox.Show(this, "Cannot find an available SSL SMTP server. Please check your settings and try again.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            menuSend_PauseSendingEmail.Enabled = false;
            menuSend_StopSendingEmail.Enabled = false;
            menuSend_StartOrContinue.Enabled = true;
            m_paused = false;
            m_stop = false;
            // Once CancelAsync is called, the wait at the end of DoWork's SSL catch block ends.
            // The main completion handler then shows the m_errorFound message, and the menus are
            // reset twice.
            m_errorFound = true;
            backgroundWorker1.CancelAsync();
        }


        /// <summary>
        /// Unlike the two handlers above, this leaves m_paused and m_stop set and does not set
        /// m_errorFound.
        /// </summary>
        private void backgroundWorkerGetList_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // DoWork's plain SMTP catch block starts this helper worker. The message is the same
            // as the one for the SMTP worker above.
            MessageBox.Show(this, "Cannot find an available SMTP server. Please check your settings and try again.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            menuSend_PauseSendingEmail.Enabled = false;
            menuSend_StopSendingEmail.Enabled = false;
            menuSend_StartOrContinue.Enabled = true;
            // With m_paused and m_stop both true and m_errorFound left clear,
            // backgroundWorker1_RunWorkerCompleted shows neither the success message nor the error
            // message. Both flags stay true after this handler.
            m_paused = true;
            m_stop = true;
            backgroundWorker1.CancelAsync();
        }
        #endregion



        #region Mapping to Real Executation Code

        /// <summary>
        /// Runs on the worker thread and iterates listViewAddress.CheckedItems directly. Work on
        /// controls goes through Invoke: the address check, the row status, MAPI sending and
        /// message boxes. A run ends in one of three ways: the row list runs out; m_stop is seen,
        /// which calls Stopped; or CancellationPending is seen, which sets e.Cancel. In the SMTP
        /// and SSL branches, a failure hands the report to a helper worker and then waits for it to
        /// cancel this one.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

            // Converts seconds to milliseconds for Thread.Sleep, so a delay of 5 gives 5000. This
            // line sits outside the try, so an exception here reaches RunWorkerCompleted as
            // e.Error.
            int perConnSleep = mySetting._perConnDelay * 1000;
            try
            {
                // This state belongs to one run. thisConn counts sends since the last
                // per-connection pause. srvId is the index of the current server, and sentOnServer
                // counts sends to that server. The SMTP and SSL branches share all three values.
                bool passwordDecrypted = false;
                int thisConn = 0;
                int srvId = 0;
                int sentOnServer = 0;


                // This is a static switch, so once the first run starts, cross-thread checks stay
                // off for every control in the process. The loop below changes listViewAddress
                // rows, the log and message boxes through the window's thread.
                Control.CheckForIllegalCrossThreadCalls = false;

                // -------------- Begin sending the email ------------------
                // recipients
                foreach (ListViewItem lvitm in listViewAddress.CheckedItems)
                {
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                    // Decremented for every checked row, before the address check, so rows that
                    // fail the check still leave the queued count.
                    _cntQueued -= 1;
                    // check the address format
                    if ((bool)Invoke(new Func<ListViewItem, bool>(CheckAddress), lvitm))
                    {
                        // m_stop is set on the window's thread by StopSendingEmailNow. It is
                        // checked here and again after the throttle sleep, so a Stop pressed
                        // during the delay ends the run before another send.
                        if (m_stop == true)
                        {
                            // This path returns without setting e.Cancel. m_stop then keeps the
                            // completion handler from showing the success message.
                            Invoke((MethodInvoker)Stopped);
                            backgroundWorker1.CancelAsync();
                            return;
                        }

                        // Throttles sending per connection. With _limitPerConn = 10, rows 1–10 are
                        // sent. Before row 11, thisConn equals 10, so the worker sleeps and resets
                        // the count, and the increment below makes row 11 count as 1.
                        if (mySetting._ifLimitPerConn && thisConn >= mySetting._limitPerConn)
                        {
                            Log("Max SMSs per connection reaches. Delaying " + mySetting._perConnDelay + " second(s)...");
                            System.Threading.Thread.Sleep(perConnSleep);
                            thisConn = 0;
                        }

                        if (m_stop)
                        {
                            Invoke((MethodInvoker)Stopped);
                            backgroundWorker1.CancelAsync();
                            return;
                        }

                        // Counted before the send, so a row whose send later fails still counts
                        // toward the per-connection limit.
                        thisConn++;

                        // PauseSendingEmail requests cancellation without setting m_stop, so a
                        // paused run ends at this check. e.Cancel marks the result as cancelled.
                        if (backgroundWorker1.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        // Column 6 is the status text. Import writes "New" or "Updated" there, and
                        // Pause and Stop look for "Queued" in it.
                        Invoke((MethodInvoker)delegate
                        {
                            lvitm.ImageIndex = (int)SendingStatus.Active;

                            lvitm.SubItems[6].Text = "Start sending";
                        });
                        _cntActive += 1;

                        // MAPI takes precedence over plain SMTP. The SSL branch below is a
                        // separate if, so with _ifSendviaGMail set it runs after whichever of
                        // these ran. _ifSendDirect is used only when _ifSendviaGMail is off.
                        if (mySetting._ifSendviaMAPI)
                        {
                            // SendViaMapi runs on the window's thread. SendViaMapiComplete is
                            // invoked for the same row after the other branches, near the end of
                            // this iteration.
                            Invoke(new Action<ListViewItem>(SendViaMapi), lvitm);
                        }
                        else if (mySetting._ifSMTP)
                        {
                            try
                            {
                                // srvId starts at 0, so the first send looks at server 0. If that
                                // server is disabled, the check below moves to another one before
                                // anything is sent.
                                EmailSender.SMTPServer server = mySetting.SMTPServers[srvId];
                                // passwordDecrypted stays true for the rest of the run, so smtpPassword is
                                // decrypted once, from the server in use at the first send.
                                if (!passwordDecrypted)
                                {
                                    smtpPassword = SMSMWSStringAndFileCrypto.Decrypt(server.Password, "YOUR_CRYPTO_KEY");
                                    passwordDecrypted = true;
                                }

                                // The quota per server is the server's own NrPerSession when
                                // IfLimit is set, otherwise _limitPerConn when _ifLimitPerConn is
                                // set, otherwise 65520. For example, a global limit of 50 with a
                                // server limit of 20 gives 20; a server without a limit gives 50;
                                // with neither limit, 65520.
                                int maxPerServer = mySetting._ifLimitPerConn ? mySetting._limitPerConn : 65520;
                                maxPerServer = server.IfLimit ? server.NrPerSession : maxPerServer;
                                // With a quota of 20, sentOnServer reaches 20 after the twentieth
                                // send, so the search runs before the twenty-first.
                                if (!server.Enabled || sentOnServer >= maxPerServer)
                                {
                                    // sentOnServer counts sends to the current server and restarts
                                    // whenever a server search runs.
                                    sentOnServer = 0;
                                    bool found = false;
                                    int idx;
                                    // Searches forward from the server after the current one. An
                                    // enabled server is skipped when IfLimit is set and
                                    // NrPerSession is zero or negative, because its quota would be
                                    // used up before any send.
                                    for (idx = srvId + 1; idx < mySetting.SMTPServerCount(); idx++)
                                    {
                                        if (mySetting.SMTPServers[idx].Enabled)
                                        {
                                            if (mySetting.SMTPServers[idx].IfLimit)
                                            {
                                                if (mySetting.SMTPServers[idx].NrPerSession <= 0)
                                                {
                                                    continue;
                                                }
                                                Log(" SMTP server is Available 1");
                                            }
                                            found = true;
                                            break;
                                        }
                                    }

                                    // The wrapped search runs from 0 up to and including srvId, so
                                    // the current server can be chosen again when it is the only
                                    // usable one. Because sentOnServer was reset, it then gets a
                                    // fresh quota. For example, with three servers, srvId 1 and
                                    // server 2 disabled, server 0 is picked if it is enabled.
                                    if (!found)
                                    {
                                        for (idx = 0; idx <= srvId; idx++)
                                        {
                                            if (mySetting.SMTPServers[idx].Enabled)
                                            {
                                                if (mySetting.SMTPServers[idx].IfLimit && mySetting.SMTPServers[idx].NrPerSession <= 0)
                                                {
                                                    continue;
                                                }
                                                found = true;
                                                break;
                                            }
                                        }
                                    }

                                    // When no server qualifies, srvId and server stay as they
                                    // were, and the send below still uses them.
                                    if (found)
                                    {
                                        srvId = idx;
                                        server = mySetting.SMTPServers[idx];
                                    }
                                }

                                // sentOnServer is incremented only after SendViaSMTP returns. The
                                // loop below then polls client.IsSending every 100 ms, so the next
                                // row is not started while this one is still sending. A stop or a
                                // pause ends the wait early.
                                SendViaSMTP(lvitm, server);
                                sentOnServer++;
                                while (client.IsSending && !m_stop && !m_paused)
                                {
                                    System.Threading.Thread.Sleep(100);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any failure here ends the run. The GetList worker's completion
                                // shows the server error, sets m_paused and m_stop, and cancels
                                // backgroundWorker1, which waits for that before it ends.
                                Invoke((MethodInvoker)delegate { MessageBox.Show(ex.Message); });
                                Invoke((MethodInvoker)backgroundWorkerGetList.RunWorkerAsync);
                                // Waits for the CancelAsync made by the GetList worker's
                                // completion handler. Without this wait, DoWork would return, and
                                // the main completion handler would run, before the failure was
                                // reported.
                                while (!backgroundWorker1.CancellationPending)
                                    System.Threading.Thread.Sleep(100);
                                return;
                            }
                        }

                        // Follows the same steps as the plain SMTP branch, but takes servers from
                        // SSSMTPServers. It shares srvId, sentOnServer and passwordDecrypted with
                        // that branch.
                        if (mySetting._ifSendviaGMail)
                        {
                            try
                            {
                                EmailSender.SSLSMTPServer sslServer = mySetting.SSSMTPServers[srvId];
                                if (!passwordDecrypted)
                                {
                                    smtpPassword = SMSMWSStringAndFileCrypto.Decrypt(sslServer.Password, "YOUR_CRYPTO_KEY");
                                    passwordDecrypted = true;
                                }

                                int maxPerServer = mySetting._ifLimitPerConn ? mySetting._limitPerConn : 65520;
                                maxPerServer = sslServer.IfLimit ? sslServer.NrPerSession : maxPerServer;
                                // The quota and the server search follow the same rules as the
                                // plain SMTP branch above, including the skip for limited servers
                                // whose NrPerSession is zero or less.
                                if (!sslServer.Enabled || sentOnServer >= maxPerServer)
                                {
                                    sentOnServer = 0;
                                    bool found = false;
                                    int idx;
                                    for (idx = srvId + 1; idx < mySetting.SMTPServerCount(); idx++)
                                    {
                                        if (mySetting.SSSMTPServers[idx].Enabled)
                                        {
                                            if (mySetting.SSSMTPServers[idx].IfLimit)
                                            {
                                                if (mySetting.SSSMTPServers[idx].NrPerSession <= 0)
                                                {
                                                    continue;
                                                }
                                                Log(" GMail SMTP server is Available");
                                            }
                                            found = true;
                                            break;
                                        }
                                    }

                                    if (!found)
                                    {
                                        for (idx = 0; idx <= srvId; idx++)
                                        {
                                            if (mySetting.SSSMTPServers[idx].Enabled)
                                            {
                                                if (mySetting.SSSMTPServers[idx].IfLimit && mySetting.SSSMTPServers[idx].NrPerSession <= 0)
                                                {
                                                    continue;
                                                }
                                                found = true;
                                                break;
                                            }
                                        }
                                    }

                                    if (found)
                                    {
                                        srvId = idx;
                                        sslServer = mySetting.SSSMTPServers[idx];
                                    }
                                }

                                // sentOnServer + 1 is the position of this message within the current
                                // server's session, counting the message itself.
                                SendViaSMTPSSLorNormal(lvitm, sslServer, sentOnServer + 1);
                                sentOnServer++;

                                // Looks the row up again by its Index, as text. It then marks the
                                // row "Send completed.", logs it and unchecks it. The uncheck runs
                                // through Invoke and also raises listViewAddress_ItemCheck, which
                                // sets IfDirty.
                                ListViewItem sentItem = FindItem(lvitm.Index.ToString());
                                Invoke((MethodInvoker)delegate { sentItem.SubItems[6].Text = "Send completed."; });
                                Log("Sending : " + sentItem.SubItems[0].Text);
                                Log("Done : " + sentItem.SubItems[0].Text);
                                Invoke((MethodInvoker)delegate { sentItem.Checked = false; });
                                // Polls m_pRelay.Sent every 100 ms until it is nonzero, or until a
                                // stop or a pause is requested.
                                while (m_pRelay.Sent == 0 && !m_stop && !m_paused)
                                {
                                    System.Threading.Thread.Sleep(100);
                                }
                            }
                            catch (Exception ex)
                            {
                                Invoke((MethodInvoker)delegate { MessageBox.Show(ex.Message); });
                                // The GMail worker's completion reports the failure, sets
                                // m_errorFound and cancels backgroundWorker1, which waits for that
                                // before it ends.
                                Invoke((MethodInvoker)backgroundWorkerSendViaGMail.RunWorkerAsync);
                                // Waits for the CancelAsync made by
                                // backgroundWorkerSendViaGMail_RunWorkerCompleted. That handler
                                // has already set m_errorFound, so the main completion handler
                                // reports the error.
                                while (!backgroundWorker1.CancellationPending)
                                    System.Threading.Thread.Sleep(100);
                                return;
                            }
                        }
                        else if (mySetting._ifSendDirect)
                        {
                            // Unlike the MAPI send, SendViaDirect is called on the worker thread
                            // without Invoke.
                            SendViaDirect(lvitm);
                        }

                        if (mySetting._ifSendviaMAPI)
                        {
                            // Runs after the route branches, so with MAPI enabled it follows
                            // SendViaMapi and any SSL send of the same row.
                            Invoke((MethodInvoker)SendViaMapiComplete);
                        }
                    }

                    // Checked for every row, including rows that CheckAddress rejected, so a pause
                    // or stop is seen even while invalid rows are being skipped.
                    if (backgroundWorker1.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                }

                // -------------- End of sending the email ------------------
            }
            catch (Exception ex)
            {
                // Setting e.Cancel and returning means this exception never reaches
                // RunWorkerCompleted as e.Error; m_errorFound has it report the failure.
                Invoke((MethodInvoker)delegate { MessageBox.Show(ex.Message); });
                m_errorFound = true;
                backgroundWorker1.CancelAsync();
                e.Cancel = true;
                return;
            }


            // Reached after the last row. A cancellation requested during that row is still
            // reported as cancelled.
            if (backgroundWorker1.CancellationPending)
            {
                e.Cancel = true;
            }
        }


        /// <summary>
        /// Keeps the timer running only while backgroundWorker1 is busy. The first tick after the
        /// run ends turns the timer off.
        /// </summary>
        private void timerSendControl_Tick(object sender, System.EventArgs e)
        {
            if (backgroundWorker1.IsBusy)
            {
                timerSendControl.Enabled = true;
            }
            else
            {
                timerSendControl.Enabled = false;
            }
        }
        #endregion

        #region "Menu Click Event"
      
        // Menu Send: Pause Sending E-mail
        private void menuSend_PauseSendingEmail_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // RunWorkerAsync throws InvalidOperationException on a worker that is still busy. This
            // loop therefore pumps messages, which lets the earlier run's completion handler
            // execute, until that worker is free.
            while (backgroundWorkerPauseSending.IsBusy)
            {
                System.Windows.Forms.Application.DoEvents();
            }
            backgroundWorkerPauseSending.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the window's thread after the Stop helper worker finishes, so
        /// StopSendingEmailNow can change the menus and the rows directly.
        /// </summary>
        private void backgroundWorkerStopSending_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            StopSendingEmailNow();
        }

        /// <summary>
        /// Runs on the window's thread after the Pause helper worker finishes.
        /// </summary>
        private void backgroundWorkerPauseSending_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            PauseSendingEmail();
        }

        /// <summary>
        /// Stop stays enabled here, so a paused run can still be stopped. Start is enabled so the
        /// run can be resumed. No message box follows, because the completion handler sees
        /// m_paused.
        /// </summary>
        private void PauseSendingEmail()
        {
            Log("Pausing");
            menuSend_PauseSendingEmail.Enabled = false;
            menuSend_StartOrContinue.Enabled = true;
            menuSend_StopSendingEmail.Enabled = true;
            // DoWork ends at its next CancellationPending check. m_paused also ends the wait loops
            // that follow a plain SMTP or SSL send.
            backgroundWorker1.CancelAsync();
            m_paused = true;
            statusBarPanelStatus.Text = "Pause";
            statusBarPanelMsg.Text = "Stopping";
            // Only rows whose status is exactly "Queued" become "Paused". Rows already marked
            // "Start sending", "Send completed." or anything else are left as they are.
            foreach (ListViewItem lvitm in listViewAddress.CheckedItems)
            {
                if (lvitm.SubItems[6].Text == "Queued")
                {
                    lvitm.SubItems[6].Text = "Paused";
                }
            }
        }

        // Menu Send: Stop Sending E-mail
        private void menuSend_StopSendingEmail_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            while (backgroundWorkerStopSending.IsBusy)
            {
                System.Windows.Forms.Application.DoEvents();
            }
            backgroundWorkerStopSending.RunWorkerAsync();
        }

        /// <summary>
        /// Called by the Stop helper worker's completion and by the main completion handler when
        /// DoWork threw. m_stop is set first, so the send loop's m_stop checks and wait loops can
        /// end it. Unlike Pause, this disables Pause as well as Stop.
        /// </summary>
        private void StopSendingEmailNow()
        {
            m_stop = true;
            menuSend_PauseSendingEmail.Enabled = false;
            menuSend_StopSendingEmail.Enabled = false;
            menuSend_StartOrContinue.Enabled = true;
            backgroundWorker1.CancelAsync();
            Log("Stopping");
            statusBarPanelMsg.Text = "Stopping";
            foreach (ListViewItem lvitm in listViewAddress.CheckedItems)
            {
                if (lvitm.SubItems[6].Text == "Queued")
                {
                    lvitm.SubItems[6].Text = "Stopped";
                }
            }
        }

        // Menu Send: Delete Log
        private void menuSend_DeleteLog_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // No prompt is shown when the log is already empty. IfDirty is set only when the user
            // confirms.
            if (lvLog.Items.Count > 0)
            {
                DialogResult dr = MessageBox.Show("This will remove All log from the list. Do you want to continue?", mOldFormTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                if (dr == DialogResult.Yes)
                {
                    lvLog.Items.Clear();
                    IfDirty = true;
                }
            }
        }

        // Menu Send: Delete Selected Log
        private void menuSend_DeleteSelectedLog_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // IfDirty is set whenever the log has rows, even when none of them is selected.
            if (lvLog.Items.Count > 0)
            {
                foreach (ListViewItem lvi in lvLog.SelectedItems)
                {
                    lvi.Remove();
                }

                IfDirty = true;
            }
        }

        // Menu Help: About
        private void menuHelp_About_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The About dialog is shown modally and blocks the window until it closes.
            frmAboutUSSMS dlg = new frmAboutUSSMS();
            dlg.ShowDialog();
        }

        #endregion



        #region "Import/Export Data"

        /// <summary>
        /// Adds or updates one contact and returns true when the row is counted as imported. _addressIndex
        /// must already hold email to row index, which LoadAddressIndex provides. With a duplicate email,
        /// replace overwrites the existing row in place and no-import is applied afterwards. If
        /// both are set, the row is still overwritten but returns false and is not re-checked.
        /// Create adds a second row with the same email, while _addressIndex keeps the first row's index.
        /// </summary>
        private bool ImportAddr(string email, string title, string contact, string jobTitle, string company,string memo,
                    string firstName, string lastName, string nickName, string group, string homePhone,
                    string phone, string extension, string fax, string mobile, string otherPhone,string myAddress,
                    string city, string state, string zipCode, string country, string webSite)
        {
            ListViewItem lvitm = null;
            bool imported = false;
            bool additem = false;

            // A new email is recorded with the current row count, which is the index that
            // Items.Add below gives the new row. With 5 rows, the new row's index is 5.
            if (!_addressIndex.ContainsKey(email))
            {
                _addressIndex.Add(email, listViewAddress.Items.Count);
                additem = true;
            }
            else
            {
                // The index points at the first row loaded for this email, so with duplicate rows
                // only that row is overwritten.
                if (mySetting._ifReplaceDup == true)
                {
                    int idx = (int)_addressIndex[email];
                    lvitm = listViewAddress.Items[idx];
                    lvitm.SubItems[1].Text = title;
                    lvitm.SubItems[2].Text = contact;
                    lvitm.SubItems[3].Text = jobTitle;
                    lvitm.SubItems[4].Text = company;
                    lvitm.SubItems[5].Text = memo;
                    // The status becomes "Updated" and column 7 is cleared, matching the values a
                    // new row gets below.
                    lvitm.SubItems[6].Text = "Updated";
                    lvitm.SubItems[7].Text = "";

                    lvitm.SubItems[8].Text = firstName;
                    lvitm.SubItems[9].Text = lastName;
                    lvitm.SubItems[10].Text = nickName;
                    lvitm.SubItems[11].Text = group;
                    lvitm.SubItems[12].Text = homePhone ;
                    lvitm.SubItems[13].Text = phone;
                    lvitm.SubItems[14].Text = extension;
                    lvitm.SubItems[15].Text = fax;
                    lvitm.SubItems[16].Text = mobile;
                    lvitm.SubItems[17].Text = otherPhone;
                    lvitm.SubItems[18].Text = myAddress;
                    lvitm.SubItems[19].Text = city;
                    lvitm.SubItems[20].Text = state;
                    lvitm.SubItems[21].Text = zipCode;
                    lvitm.SubItems[22].Text = country;
                    lvitm.SubItems[23].Text = webSite;

                    imported = true;
                }

                // Applied after replace, so _ifNoImportDup overrides its result without undoing
                // the overwrite.
                if (mySetting._ifNoImportDup == true)
                {
                    imported = false;
                }

                // With _ifCreateDup set, a second row is added, and _addressIndex keeps pointing
                // at the first one.
                if (mySetting._ifCreateDup == true)
                {
                    additem = true;
                }
            }

            // Add new addr
            if (additem)
            {
                // The email becomes column 0, and the 23 subitems follow in column order. This
                // gives the 24 columns read by the exports and by the send loop.
                lvitm = listViewAddress.Items.Add(email);
                lvitm.SubItems.Add(title);
                lvitm.SubItems.Add(contact);
                lvitm.SubItems.Add(jobTitle);
                lvitm.SubItems.Add(company);
                lvitm.SubItems.Add(memo);
                lvitm.SubItems.Add("New");
                lvitm.SubItems.Add("");

                lvitm.SubItems.Add(firstName);
                lvitm.SubItems.Add(lastName);
                lvitm.SubItems.Add(nickName);
                lvitm.SubItems.Add(group);
                lvitm.SubItems.Add(homePhone);
                lvitm.SubItems.Add(phone);
                lvitm.SubItems.Add(extension);
                lvitm.SubItems.Add(fax);
                lvitm.SubItems.Add(mobile);
                lvitm.SubItems.Add(otherPhone);
                lvitm.SubItems.Add(myAddress);
                lvitm.SubItems.Add(city);
                lvitm.SubItems.Add(state);
                lvitm.SubItems.Add(zipCode);
                lvitm.SubItems.Add(country);
                lvitm.SubItems.Add(webSite);
                imported = true;
            }

            // Only counted rows are checked and shown with the Waiting image. EnsureVisible
            // scrolls to the row, and DoEvents lets the list repaint during long imports.
            if (imported == true)
            {
                lvitm.Checked = true;
                lvitm.ImageIndex = (int)SendingStatus.Waiting;
                lvitm.EnsureVisible();
                System.Windows.Forms.Application.DoEvents();
            }

            return imported;
        }
    
        /// <summary>
        /// Maps each email in the list to its current row index. When the list already holds an
        /// email twice, the first row's index is kept.
        /// </summary>
        private void LoadAddressIndex()
        {
            _addressIndex.Clear();
            foreach (System.Windows.Forms.ListViewItem item in listViewAddress.Items)
            {
                if (!_addressIndex.ContainsKey(item.Text))
                {
                    _addressIndex.Add(item.Text, item.Index);
                }
            }
        }

        /// <summary>
        /// Called at the end of every import so that no stale row indexes survive, for example
        /// across a sort.
        /// </summary>
        private void UnloadAddressIndex()
        {
            _addressIndex.Clear();
        }

        /// <summary>
        /// Records are separated by empty lines. In the first line of a record, the text after the
        /// first space becomes the company, or the whole line if there is no space: "1. Acme Ltd"
        /// gives "Acme Ltd". The following "Label: value" lines run to the next empty line or the
        /// end of file. Each import returns through UnloadAddressIndex, including the early exit at the
        /// contact limit.
        /// </summary>
        private int DoVerticalImport(string fn)
        {
            // The index must be loaded before ImportAddr runs, because ImportAddr reads and
            // extends it.
            LoadAddressIndex();

            int cnt = 0;
            // The using block disposes the StreamReader, and with it the FileStream.
            FileStream fs = new FileStream(fn, FileMode.Open, FileAccess.Read);
            using (StreamReader reader = new StreamReader(fs))
            {
                // The first line is trimmed here; lines read later are trimmed in the record loop
                // or in the empty-line branch.
                string s = reader.ReadLine();
                if (s != null)
                {
                    s = s.Trim();
                }
                while (s != null)
                {
                    // MaximunContactPerVersion is checked before each record or skipped empty
                    // line. When it returns true, the count so far is returned.
                    if (!MaximunContactPerVersion())
                    {
                        // A non-empty line starts a record; empty lines between records go to the
                        // else branch, which reads the next line.
                        if (s != "")
                        {
                            string email = "";
                            string title = "";
                            string name = "";
                            string jobTitle = "";
                            string company = "";
                            string memo = "";

                            string firstName = "";
                            string lastName = "";
                            string nickName = "";
                            string group ="";
                            string homePhone = "";
                            string phone = "";
                            string  extension="";
                            string fax="";
                            string mobile = "";
                            string otherPhone="";
                            string myAddress="";
                            string city="";
                            string state = "";
                            string zipCode = "";
                            string country = "";
                            string webSite = "";

                            Log("Importing " + s);
                            // With no space, IndexOf returns -1, which is changed to 0 so that the
                            // whole line becomes the company.
                            int i = s.IndexOf(" ");
                            if (i < 0)
                            {
                                i = 0;
                            }
                            company = s.Substring(i).Trim();

                            // Reads label lines until an empty line or the end of file. The
                            // comparison with "" is made before trimming, so a line holding only
                            // spaces is treated as a label line. Afterwards s is "" or null: ""
                            // sends the outer loop to the empty-line branch, and null ends it.
                            while ((s = reader.ReadLine()) != "")
                            {
                                if (s == null)
                                {
                                    break;
                                }
                                s = s.Trim();
                                // Each trimmed line is matched by its starting label. Replace
                                // removes every occurrence of the label text, not only the prefix,
                                // and the result is trimmed. Lines with any other label are
                                // ignored.
                                if (s.StartsWith("Address:"))
                                {
                                    myAddress = s.Replace("Address:", "").Trim();
                                }

                                if (s.StartsWith("Phone:"))
                                {
                                    phone = s.Replace("Phone:", "").Trim();
                                }

                                if (s.StartsWith("Fax:"))
                                {
                                    fax = s.Replace("Fax:", "").Trim();
                                }

                                if (s.StartsWith("E-mail:"))
                                {
                                    email = s.Replace("E-mail:", "").Trim();
                                }

                                if (s.StartsWith("Website:"))
                                {
                                    webSite = s.Replace("Website:", "").Trim();
                                }




                                if (s.StartsWith("Memo:"))
                                {
                                    memo = s.Replace("Memo:", "").Trim();
                                }
                                
                                if (s.StartsWith("JobTitle:"))
                                {
                                    jobTitle = s.Replace("JobTitle:", "").Trim();
                                }
                                if (s.StartsWith("Contact:"))
                                {
                                    name = s.Replace("Contact:", "").Trim();
                                    // "Smith, Dr" gives the name "Smith" and the title "Dr". A
                                    // comma at position 0 fails the > 0 test, so the whole text
                                    // stays as the name and the title is empty.
                                    if (name.IndexOf(",") > 0)
                                    {
                                        title = name.Substring(name.IndexOf(",") + 1).Trim();
                                        name = name.Substring(0, name.IndexOf(","));
                                    }
                                    else
                                    {
                                        title = "";
                                    }
                                }

                                
                                  
                            }


                            // Only the company, address, phone, fax, email, website, memo, job
                            // title, contact and title can be filled from the file. The other
                            // detail fields are passed empty.
                            if (ImportAddr(email, title, name, jobTitle, company, memo, firstName, lastName, nickName
                                          , group, homePhone,phone, extension, fax, mobile, otherPhone, myAddress, city,
                                           state, zipCode, country, webSite))
                            {
                                cnt++;
                            }
                        }
                        else
                        {
                            // Skips the empty separator line and trims the next one, ready for the
                            // next record.
                            s = reader.ReadLine();
                            if (s != null)
                            {
                                s = s.Trim();
                            }
                        }
                    }
                    else
                    {
                        UnloadAddressIndex();
                        return cnt;
                    }
                }
            }

            UnloadAddressIndex();
            return cnt;
        }

        private int DoDelimitedImport(string fn, char[] separator)
        {
            // The delimited import follows the same load, limit and unload order as the vertical
            // import.
            LoadAddressIndex();

            int cnt = 0;

            FileStream fs = new FileStream(fn, FileMode.Open, FileAccess.Read);
            using (StreamReader reader = new StreamReader(fs))
            {
                string str;
                // Lines are compared with "" without trimming, so a line holding only spaces is
                // parsed and then fails the field count.
                while ((str = reader.ReadLine()) != null)
                {
                    if (!MaximunContactPerVersion())
                    {
                        if (str != "")
                        {
                            Log("Parsing: " + str);
                            // The count of 24 caps the split. A line with more separators still
                            // gives 24 parts, and the last part keeps the remaining separators
                            // inside addr[23].
                            string[] addr = str.Split(separator, 24);
                            // addr[6] and addr[7], which hold the status and the blank column
                            // written by DoDelimitedExport, are read past. ImportAddr sets those
                            // two columns itself.
                            if (addr.Length == 24)
                            {
                                string email = addr[0];
                                string title = addr[1];
                                string name = addr[2];
                                string jobTitle = addr[3];
                                string company = addr[4];
                                string memo = addr[5];

                                string firstName = addr[8];
                                string lastName = addr[9];
                                string nickName = addr[10];
                               string group =addr[11];
                               string homePhone = addr[12];
                                string phone = addr[13] ;
                                string extension =addr[14] ;
                                string fax =addr[15] ;
                                string mobile =addr[16] ;
                                string otherPhone =addr[17];
                                string myAddress =addr[18];
                                string city =addr[19] ;
                                string state = addr[20] ;
                                string zipCode =addr[21] ;
                                string country =addr[22] ;
                                string webSite =addr[23] ;
                                
                                   

                               
                                
                               
                                

                                if (ImportAddr(email, title, name, jobTitle, company, memo, firstName, lastName,
                                                nickName, group, homePhone,phone, extension,fax, mobile,
                                                otherPhone, myAddress, city, state, zipCode, country,
                                                webSite))
                                {
                                    cnt++;
                                }
                            }
                            else
                            {
                                // A line with fewer than 24 fields is logged and skipped. It is
                                // not counted.
                                Log("Not enough fields. Make sure the file is in correct format!");
                            }
                        }
                    }
                    else
                    {
                        UnloadAddressIndex();
                        return cnt;
                    }
                }
            }
            UnloadAddressIndex();
            return cnt;
        }
        
       
        /// <summary>
        /// Deserializes the whole file first. On failure it shows the error and returns 0 before
        /// _addressIndex is loaded.
        /// </summary>
        private int DoXMLImport(string fn)
        {
            // The XML import deserializes the whole file before anything is added. If the file
            // cannot be read, the list stays unchanged.
            smsExternalData extData;
            int cnt = 0;
            XmlSerializer deserializer = new XmlSerializer(typeof(EmailSender.smsExternalData));

            // Read the Address XML file.
            try
            {
                using (TextReader reader = new StreamReader(fn))
                    extData = (smsExternalData)deserializer.Deserialize(reader);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error opening external data file. " + ex.Message, "Load Profile", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return 0;
            }

            // The index is loaded only after deserialization succeeds, which is why the failure
            // path returns without an unload.
            LoadAddressIndex();
            foreach (ExtAddress addr in extData.Addresses)
            {
                if (!MaximunContactPerVersion())
                {
                    if (ImportAddr(addr._email, addr._title, addr._name, addr._jobTitle, addr._company, addr._memo,
                        addr._firsName, addr._lastName, addr._nickName, addr._groupClassification, addr._homePhone, 
                        addr._workPhone, addr._workPhoneExt, addr._workFax, addr._mobile,
                        addr._otherPhone, addr._workAddress, addr._workCity, addr._workState, addr._workZipCode, 
                        addr._workCountry, addr._workWebSite))
                    {
                        cnt++;
                    }
                }
                else
                {
                    UnloadAddressIndex();
                    return cnt;
                }
            }

            UnloadAddressIndex();

            return cnt;
        }

        /// <summary>
        /// The email-only import treats every trimmed, non-empty line as an email. All other fields
        /// are passed empty, so the format matches DoEmailOnlyExport.
        /// </summary>
        private int DoVerticalEmailImport(string fn)
        {
            LoadAddressIndex();

            int cnt = 0;
            FileStream fs = new FileStream(fn, FileMode.Open, FileAccess.Read);
            using (StreamReader reader = new StreamReader(fs))
            {
                string str;
                while ((str = reader.ReadLine()) != null)
                {
                    if (!MaximunContactPerVersion())
                    {
                        str = str.Trim();
                        if (str != "")
                        {
                            Log("Parsing: " + str);

                            if (ImportAddr(str, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""))
                            {
                                cnt++;
                            }
                        }
                    }
                    else
                    {
                        UnloadAddressIndex();
                        return cnt;
                    }
                }
            }

            UnloadAddressIndex();

            return cnt;
        }
        /// <summary>
        /// The vertical export writes columns 0–5 of each exported row as tab-separated
        /// "Label:\tvalue" lines, with an empty line after each record.
        /// </summary>
        private int DoVerticalExport(string fn)
        {
            int cnt = 0;
            // FileMode.Create replaces any existing file.
            FileStream fs = new FileStream(fn, FileMode.Create, FileAccess.ReadWrite);
            using (StreamWriter writer = new StreamWriter(fs))
            {
                // The leading empty line is followed by one record, then one empty line, and so
                // on.
                writer.WriteLine();
                foreach (ListViewItem lvitm in listViewAddress.Items)
                {
                    // Rows are exported when _blnExportAll is set, or otherwise only when they are
                    // selected; the returned count covers exactly those rows.
                    if (_blnExportAll || lvitm.Selected)
                    {
                        cnt++;
                        writer.WriteLine("E-mail:\t" + lvitm.Text);
                        writer.WriteLine("Title:\t" + lvitm.SubItems[1].Text);
                        writer.WriteLine("Name:\t" + lvitm.SubItems[2].Text);
                        writer.WriteLine("JobTitle:\t" + lvitm.SubItems[3].Text);
                        writer.WriteLine("Copany:\t" + lvitm.SubItems[4].Text);
                        writer.WriteLine("Memo:\t" + lvitm.SubItems[5].Text);
                        writer.WriteLine();
                    }
                }
                writer.Close();
            }

            fs.Close();
            return cnt;
        }

        /// <summary>
        /// Writes the 24 columns, joined by separator[0], as the delimited import reads them.
        /// </summary>
        private int DoDelimitedExport(string fn, char[] separator)
        {
            // The delimited export writes one line per exported row, in list order.
            int cnt = 0;
            FileStream fs = new FileStream(fn, FileMode.Create, FileAccess.ReadWrite);
            using (StreamWriter writer = new StreamWriter(fs))
            {
                string s;
                foreach (ListViewItem lvitm in listViewAddress.Items)
                {
                    if (_blnExportAll || lvitm.Selected)
                    {
                        // With a comma as separator[0], each line holds 24 values joined by 23
                        // commas.
                        s = lvitm.Text + separator[0];
                        s = s + lvitm.SubItems[1].Text + separator[0];
                        s = s + lvitm.SubItems[2].Text + separator[0];
                        s = s + lvitm.SubItems[3].Text + separator[0];
                        s = s + lvitm.SubItems[4].Text + separator[0];
                        s = s + lvitm.SubItems[5].Text;
                        // Columns 6–23 follow, including the status and the blank column 7.
                        for (int i = 6; i < 24; i++)
                            s = s + separator[0] + lvitm.SubItems[i].Text;
                        writer.WriteLine(s);
                        cnt++;
                    }
                }
                writer.Close();
            }
            return cnt;
        }

        /// <summary>
        /// Collects every exported row first and then serializes them in one pass, so cnt counts
        /// the rows added before the file is written.
        /// </summary>
        private int DoXMLExport(string fn)
        {
            int cnt = 0;

            smsExternalData extData = new smsExternalData();
            foreach (ListViewItem lvitm in listViewAddress.Items)
            {
                if (_blnExportAll || lvitm.Selected)
                {
                    // Columns 6 and 7 are left out. The constructor arguments follow the same
                    // order that DoXMLImport reads back into ImportAddr.
                    extData.AddAddress(new ExtAddress(lvitm.Text,
                    lvitm.SubItems[1].Text, lvitm.SubItems[2].Text, lvitm.SubItems[3].Text,
                    lvitm.SubItems[4].Text, lvitm.SubItems[5].Text,lvitm.SubItems[8].Text,
                    lvitm.SubItems[9].Text,lvitm.SubItems[10].Text,lvitm.SubItems[11].Text,lvitm.SubItems[12].Text,
                    lvitm.SubItems[13].Text,lvitm.SubItems[14].Text,lvitm.SubItems[15].Text,lvitm.SubItems[16].Text,
                    lvitm.SubItems[17].Text,lvitm.SubItems[18].Text,lvitm.SubItems[19].Text,lvitm.SubItems[20].Text,
                    lvitm.SubItems[21].Text,lvitm.SubItems[22].Text,lvitm.SubItems[23].Text));
                    cnt++;
                }
            }

            // Set up format for Serialization.
            XmlSerializer serializer = new XmlSerializer(typeof(EmailSender.smsExternalData));

            // Open the output file.
            TextWriter writer = new StreamWriter(fn);

            // Write the data to the file and close it.
            serializer.Serialize(writer, extData);
            // Close flushes the serialized XML to the file.
            writer.Close();

            return cnt;
        }

        /// <summary>
        /// Writes one email per line, the format that DoVerticalEmailImport reads.
        /// </summary>
        private int DoEmailOnlyExport(string fn)
        {
            int cnt = 0;
            FileStream fs = new FileStream(fn, FileMode.Create, FileAccess.ReadWrite);
            using (StreamWriter writer = new StreamWriter(fs))
            {
                string s;
                foreach (ListViewItem lvitm in listViewAddress.Items)
                {
                    if (_blnExportAll || lvitm.Selected)
                    {
                        s = lvitm.Text;
                        writer.WriteLine(s);
                        cnt++;
                    }
                }
            }
            return cnt;
        }

        #endregion

        #region "Listview Manipulations"

        /// <summary>
        /// A double-click opens the properties of the recipient.
        /// </summary>
        private void listViewAddress_DoubleClick(object sender, System.EventArgs e)
        {
            RecipientProperties();
        }

        /// <summary>
        /// Fires for every change to a check box, including the checks set by import and the
        /// unchecks made by the send loop, so all of them set IfDirty.
        /// </summary>
        private void listViewAddress_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            IfDirty = true;
        }

        private void listViewAddress_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete, Enter and Ctrl+A each set e.Handled, so the list view does not also apply
            // its own handling of these keys.
            if (e.KeyCode == Keys.Delete)
            {
                DeleteTheSelectedRecipient();
                e.Handled = true;
            }

            if (e.KeyCode == Keys.Return)
            {
                RecipientProperties();
                e.Handled = true;
            }

            if (e.KeyCode == Keys.A && e.Control)
            {
                SelectAllRecipient();
                e.Handled = true;
            }

        }
        #endregion

        /// <summary>
        /// A click on the sorted column flips the order. A different column is sorted in the
        /// current order. _addressIndex is rebuilt at each import, so row indexes from before a sort are not
        /// reused.
        /// </summary>
        private void listViewAddress_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == comparer.Column)
            {
                if (comparer.Order == System.Windows.Forms.SortOrder.Ascending)
                {
                    comparer.Order = System.Windows.Forms.SortOrder.Descending;
                }
                else
                {
                    comparer.Order = System.Windows.Forms.SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted.
                comparer.Column = e.Column;
            }

            // Sorting reorders the rows, so row indexes taken before the sort no longer match the
            // same rows.
            listViewAddress.Sort();
        }
        
     

        /// <summary>
        /// Returns "" for null and returns any other string unchanged.
        /// </summary>
        public string NulltoString(string s)
        {
            if (s == null)
                s = "";
            return s;
        }
        public bool IsEmail(string inputEmail)
        {
            inputEmail = NulltoString(inputEmail);
            // The local part may use letters, digits, "_", "-" and ".". The domain is either a
            // bracketed three-part numeric prefix or one or more dotted labels. It must end in 2–4
            // letters or 1–3 digits, with an optional closing bracket. So a domain ending in a
            // six-letter suffix does not match, and the pattern is built again on every call.
            string strRegex = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" + @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))" + @"([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(strRegex);
            return re.IsMatch(inputEmail);
        }
    }
}
