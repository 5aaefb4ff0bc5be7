/*
 * Drives a bulk SMS/mail send from the recipient list, and supplies the editor's toolbar, preview
 * and profile handlers. The SMTP client's events mark each recipient row as it is sent, fails or
 * completes. Two counters, _cntActive and _cntQueued, let the final "all completed" handler tell
 * when the run is truly over and whether still-checked rows should be retried on a timer. Toolbar
 * handlers send undo, cut, copy and paste to whichever editor has focus. The preview tab builds a
 * mail-merge view for the selected recipient by replacing placeholder tokens with row columns.
 * Profile commands ask before discarding unsaved changes (IfDirty), and adding a recipient is
 * capped by a per-version contact limit.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Threading;
using DevExpress;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using LumiSoft.Net.SMTP.Client;


namespace GalteDor
{
    /// <summary>
    /// Summary description for frmMainSMSMailEditor.
    /// </summary>
    public partial class frmMainSMSMailEditor : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs when the client reports that all jobs are done. It acts only when the client is
        /// idle and both job counters are zero. It then waits out any pause, resets the busy state,
        /// and may schedule a retry of the rows that are still checked.
        /// </summary>
        private void SendMailCompletedAll(object sender, System.EventArgs e)
        {
            // _cntQueued is logged before the guard, so calls that do nothing past this point
            // still leave a trace of how many jobs remain.
            Log("SendMail job remain: " + _cntQueued);
            // All three conditions must hold. A late event that arrives while jobs are still
            // active or queued falls through and does nothing, so only the last completion
            // finalizes the run.
            if (!client.IsSending && _cntActive == 0 && _cntQueued == 0)
            {
                // Blocks the calling thread in 100 ms steps while paused. m_stop is polled on each
                // step, so a stop requested during the pause ends the run through Stopped()
                // without logging "All done." or starting a retry.
                while (m_paused)
                {
                    if (m_stop)
                    {
                        Stopped();

                        return;
                    }

                    Thread.Sleep(100);
                }

                Log("All done.");

                this.statusBarPanelMsg.Text = "Send mail completed";

                // Busy is cleared before the retry check. When a retry is scheduled, it is set
                // again below so the form stays busy until the timer fires.
                this.SetBusy(false);

                // Successful jobs uncheck their row in SendMailSendJobCompleted, so the rows still
                // checked here are the ones counted as failed or not yet delivered.
                if (mySetting._ifRetryFail)
                {
                    // How many failed exist
                    int _c = 0;

                    foreach (ListViewItem item in this.listViewAddress.Items)
                    {
                        if (item.Checked)
                        {
                            _c++;
                        }
                    }

                    // With no checked rows left, the run ends here and no retry timer is started.
                    if (_c > 0)
                    {
                        Log("Retry for failed address in " + mySetting._retryFail + " second(s)...");

                        // The setting is in seconds and the timer interval is in milliseconds; for
                        // example, _retryFail = 30 gives an Interval of 30000.
                        tmrFailRetry.Interval = mySetting._retryFail * 1000;
                        tmrFailRetry.Start();

                        // Marks the form busy again while the retry timer is pending, undoing the
                        // SetBusy(false) above.
                        this.SetBusy(true);
                    }
                }
            }
        }

        /// <summary>
        /// Handles one successful job. It frees an active slot, marks the job's row as done and
        /// updates the success total.
        /// </summary>
        private void SendMailSendJobCompleted(object sender, SendJob_EventArgs e)
        {
            // Every job leaves the active count through either this handler or client_Error. Both
            // decrement it, so SendMailCompletedAll can see the count reach zero.
            this._cntActive--;

            Log(string.Format("Send Mail completed: [{0}{1}]", e.JobID, 1));

            // FindItem maps the client's job ID back to the recipient row, so each row stands for
            // one send job.
            ListViewItem _item = this.FindItem(e.JobID);

            // Update item status
            _item.SubItems[6].Text = "Send completed.";
            // Unchecking the row takes it out of the set that SendMailCompletedAll counts for a
            // retry, and out of the next send.
            _item.Checked = false;
            // The row icon is picked by casting the SendingStatus value to an image-list index, so
            // the enum order must match the image list.
            _item.ImageIndex = (int)SendingStatus.OK;

            // Counted before DispStatus so the refreshed status display includes this job.
            m_cntSuccess++;
            DispStatus();
        }

        /// <summary>
        /// Shows transfer progress in the status column (sub-item 6). For example, 2048 bytes sent
        /// of a 10240-byte message reads "Sending...2048 of 10240 bytes".
        /// </summary>
        private void SendMailPartOfMessageIsSent(object sender, PartOfMessage_EventArgs e)
        {
            ListViewItem _item = this.FindItem(e.JobID);
            _item.SubItems[6].Text = "Sending..." + e.TotalSent + " of " + e.MessageSize + " bytes";
        }

        /// <summary>
        /// Error path for a job. It decrements _cntActive just as the success path does, then
        /// passes the row and the server's error text to SendMailFail.
        /// </summary>
        private void client_Error(object sender, SMTP_Error e)
        {
            this._cntActive--;

            Log("Error sending to " + e.JobID + ": " + e.ErrorText);

            ListViewItem _listViewItem = this.FindItem(e.JobID);

            SendMailFail(_listViewItem, e.ErrorText);
        }

        /// <summary>
        /// Fires when the client starts a job. It writes the job ID and chosen smart host into the
        /// row's status column and shows the Active icon.
        /// </summary>
        private void SendMailNewSendJob(object sender, SendJob_EventArgs e)
        {
            Log("Sending...Job ID:" + e.JobID + " host:" + e.SmartHost);

            ListViewItem _listViewItem = this.FindItem(e.JobID);
            _listViewItem.SubItems[6].Text = "Sending...Job ID:" + e.JobID + " host:" + e.SmartHost;

            _listViewItem.ImageIndex = (int)SendingStatus.Active;
        }

        #region Update Interface
       

        private void UpdateInterface()
        {
        }

        #endregion

        #region Private Method
        /// <summary>
        /// Returns the part of a path after its last separator, accepting both backslash and slash.
        /// For "C:\data/list.xml", _pos is 2 and _pos1 is 7, so the result is "list.xml".
        /// </summary>
        private string GetFileName(string Path)
        {
            // When there is no separator of either kind, both indexes are -1 and Substring(0)
            // returns the whole string unchanged.
            int _pos = Path.LastIndexOf(@"\");
            int _pos1 = Path.LastIndexOf(@"/");
            string _theName = Path.Substring(_pos + 1);

            // Whichever separator comes later wins, so mixed-separator paths still yield only the
            // last segment.
            if (_pos < _pos1) _theName = Path.Substring(_pos1 + 1);

            return _theName;
        }

        #endregion
           #region Toolbar

        /// <summary>
        /// Handles the Dictionnaire item click event.
        /// </summary>
        /// <param name="sender">Invoker.</param>
        /// <param name="e">Event data.</param>
        private void iDictionary_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

        }

        /// <summary>
        /// Handles the Synonyme item click event.
        /// </summary>
        /// <param name="sender">Invoker.</param>
        /// <param name="e">Event data.</param>
        private void iSynonym_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

        }

        /// <summary>
        /// Handles the FormatCSS item click event.
        /// </summary>
        /// <param name="sender">Invoker.</param>
        /// <param name="e">Event data.</param>
        private void barButtonItemFormatCSS_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

        }

        /// <summary>
        /// Handles the Undo item click event.
        /// </summary>
        /// <param name="sender">Invoker.</param>
        /// <param name="e">Event data.</param>
        private void iUndo_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Only the first focused editor in this order receives Undo; if none of them has
            // focus, nothing happens. txtSubject is tested with ContainsFocus and TXTMessage with
            // Focused, while the other fields use EditorContainsFocus.
            if (this.txtFromEmail.EditorContainsFocus)
            {
                this.txtFromEmail.Undo();
            }
            else if (this.txtFromName.EditorContainsFocus)
            {
                this.txtFromName.Undo();
            }
            else if (this.txtReply.EditorContainsFocus)
            {
                this.txtReply.Undo();
            }
            else if (this.txtSubject.ContainsFocus)
            {
                this.txtSubject.Undo();
            }
            else if (this.TXTCC.EditorContainsFocus)
            {
                this.TXTCC.Undo();
            }
            else if (this.TXTBCC.EditorContainsFocus)
            {
                this.TXTBCC.Undo();
            }
            else if (this.TXTMessage.Focused)
            {
                TXTMessage.Undo();
            }
        }

        /// <summary>
        /// Handles the Cut item click event.
        /// </summary>
        /// <param name="sender">Invoker.</param>
        /// <param name="e">Event data.</param>
        private void iCut_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Same focus order as Undo, with two more targets at the end: the read-only-style
            // preview text and the selected-message memo. Text can therefore be cut from them, but
            // not pasted into them.
            if (this.txtFromEmail.EditorContainsFocus)
            {
                this.txtFromEmail.Cut();
            }
            else if (this.txtFromName.EditorContainsFocus)
            {
                this.txtFromName.Cut();
            }
            else if (this.txtReply.EditorContainsFocus)
            {
                this.txtReply.Cut();
            }
            else if (this.txtSubject.ContainsFocus)
            {
                this.txtSubject.Cut();
            }
            else if (this.TXTCC.EditorContainsFocus)
            {
                this.TXTCC.Cut();
            }
            else if (this.TXTBCC.EditorContainsFocus)
            {
                this.TXTBCC.Cut();
            }
            else if (TXTMessage.Focused)
            {
                TXTMessage.Cut();
            }
            else if (TXTMessagePreview.Focused)
            {
                TXTMessagePreview.Cut();
            }
            else if (this.memoEditSelectedMSG.Focused)
            {
                this.memoEditSelectedMSG.Cut();
            }
        }

        /// <summary>
        /// Handles the Print item click event.
        /// </summary>
        /// <param name="sender">Invoker.</param>
        /// <param name="e">Event data.</param>
        private void iPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

        }

        /// <summary>
        /// Handles the PrintPreview item click event.
        /// </summary>
        /// <param name="sender">Invoker.</param>
        /// <param name="e">Event data.</param>
        private void iprintPreview_ItemClick_1(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

        }

        /// <summary>
        /// Handles the Copy item click event.
        /// </summary>
        /// <param name="sender">Invoker.</param>
        /// <param name="e">Event data.</param>
        private void iCopy_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Copy follows the same focus order as Cut, including the preview and the
            // selected-message memo.
            if (this.txtFromEmail.EditorContainsFocus)
            {
                this.txtFromEmail.Copy();
            }
            else if (this.txtFromName.EditorContainsFocus)
            {
                this.txtFromName.Copy();
            }
            else if (this.txtReply.EditorContainsFocus)
            {
                this.txtReply.Copy();
            }
            else if (this.txtSubject.ContainsFocus)
            {
                this.txtSubject.Copy();
            }
            else if (this.TXTCC.EditorContainsFocus)
            {
                this.TXTCC.Copy();
            }
            else if (this.TXTBCC.EditorContainsFocus)
            {
                this.TXTBCC.Copy();
            }
            else if (TXTMessage.Focused)
            {
                TXTMessage.Copy();
            }
            else if (TXTMessagePreview.Focused)
            {
                TXTMessagePreview.Copy();
            }
            else if (this.memoEditSelectedMSG.Focused)
            {
                this.memoEditSelectedMSG.Copy();
            }
        }

        /// <summary>
        /// Handles the Paste item click event.
        /// </summary>
        /// <param name="sender">Invoker.</param>
        /// <param name="e">Event data.</param>
        private void iPaste_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Paste stops at TXTMessage. The preview and selected-message memo are left out, so
            // the generated preview can't be edited through the toolbar.
            if (this.txtFromEmail.EditorContainsFocus)
            {
                this.txtFromEmail.Paste();
            }
            else if (this.txtFromName.EditorContainsFocus)
            {
                this.txtFromName.Paste();
            }
            else if (this.txtReply.EditorContainsFocus)
            {
                this.txtReply.Paste();
            }
            else if (this.txtSubject.ContainsFocus)
            {
                this.txtSubject.Paste();
            }
            else if (this.TXTCC.EditorContainsFocus)
            {
                this.TXTCC.Paste();
            }
            else if (this.TXTBCC.EditorContainsFocus)
            {
                this.TXTBCC.Paste();
            }
            else if (TXTMessage.Focused)
            {
                TXTMessage.Paste();
            }
        }

        /// <summary>
        /// Handles the preview tab page click event.
        /// </summary>
        /// <param name="sender">Invoker.</param>
        /// <param name="e">Event data.</param>
        private void xtraTabPagePreview_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show("à Faire");
        }

        /// <summary>
        /// Handles the Click menuItem View event.
        /// </summary>
        /// <param name="sender">Invoker.</param>
        /// <param name="e">Event data.</param>
        private void menuItemView_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Handles the PrintPreview item click event.
        /// </summary>
        /// <param name="sender">Invoker.</param>
        /// <param name="e">Event data.</param>
        private void iprintPreview_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            MessageBox.Show("à Faire");
        }

        /// <summary>
        /// Wraps the message body between a head and a foot fragment read from a named resource set
        /// in this form's assembly. The result is head + content + foot, so content
        /// "&lt;p&gt;Hi&lt;/p&gt;" becomes head, then "&lt;p&gt;Hi&lt;/p&gt;", then foot.
        /// </summary>
        private string HtmlPageContent(string theHtmlPageContent)
        {
            //le text du message
            //add the head and the foot

            System.Resources.ResourceManager _rManger = new System.Resources.ResourceManager("QUARITIXEmailEditor.Properties.ResourcesMessageHeadAndFoot", typeof(frmMainSMSMailEditor).Assembly);

            // Get the head and the foot of the messages
            string MessageHead = _rManger.GetString("MessageHead");
            string MessageFoot = _rManger.GetString("MessageFoot");

            // String concatenation treats a null head or foot (a missing resource key) as empty,
            // so the content is still returned.
            return MessageHead + theHtmlPageContent + MessageFoot;
        }

        #endregion
        #region tabPreview

        #region Message Editor

        /// <summary>
        /// tab Control anything changes 
        /// got to execute a event handler 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xtraTabControlEditor_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // Only the third tab (index 2) does any work: selecting it rebuilds the mail-merge
            // preview each time, so the preview reflects the current fields. Other indexes do
            // nothing.
            switch (xtraTabControlEditor.SelectedTabPageIndex)
            {
                case 0:

                    break;
                case 2:
                    this.GenerateTheMailMergePreview();
                    break;
            }
        }

        #region Preview Code
        /// <summary>
        /// Prepare the mail merge message for preview
        /// </summary>
        private void GenerateTheMailMergePreview()
        {
            // Builds the preview text: a header block (sender, from, reply, CC, BCC, subject), a
            // separator line, then the body with every placeholder token replaced for the first
            // selected recipient. It also flags bodies longer than 160 characters.
            StringBuilder _sb = new StringBuilder();

            // Without a selected row there is no recipient data to merge, so the user is told and
            // the preview is left as it was.
            if (listViewAddress.SelectedIndices.Count == 0)
            {
                // no one got select
                MessageBox.Show(this, "You have to select a recipient first.", "No one is selected", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return;
            }

            // Always true after the early return above. The block runs for one or more selections.
            if (listViewAddress.SelectedIndices.Count >= 1)
            {
                // Now we need to update the Message with the infos about this recipient

                // convert to the Message Body 
                string _message = this.TXTMessage.Text;

                // Get the subject
                string _subject = this.txtSubject.Text;

                // With several rows selected, only the first is used for the preview.
                ListViewItem _item = listViewAddress.SelectedItems[0];

                // Sender tokens in the subject come from the first configured server when it
                // specifies its own sender, and otherwise from the form fields. This test and the
                // GMail one below are separate ifs, so when both flags are set the SMTP values are
                // applied first and the GMail pass finds no tokens left.
                if (mySetting._ifSMTP)
                {
                    // Always uses the first server in the list, so the preview does not show which
                    // server a real send would rotate to.
                    EmailSender.SMTPServer _s = mySetting.SMTPServers[0];

                    if (_s.IfSpecifySender)
                    {
                        _subject = _subject.Replace("<=FromEmail>", _s.SenderEmail);
                        _subject = _subject.Replace("<=FromName>", _s.SenderName);
                        _subject = _subject.Replace("<=ReplyEmail>", _s.ReplyEmail);
                    }
                    else
                    {
                        _subject = _subject.Replace("<=FromEmail>", this.txtFromEmail.Text.Trim());
                        _subject = _subject.Replace("<=FromName>", this.txtFromName.Text.Trim());
                        _subject = _subject.Replace("<=ReplyEmail>", this.txtReply.Text.Trim());
                    }
                }

                if (mySetting._ifSendviaGMail)
                {
                    EmailSender.SSLSMTPServer _s = mySetting.SSSMTPServers[0];
                    if (_s.IfSpecifySender)
                    {
                        _subject = _subject.Replace("<=FromEmail>",_s.SenderEmail);
                        _subject = _subject.Replace("<=FromName>", _s.SenderName);
                        _subject = _subject.Replace("<=ReplyEmail>", _s.ReplyEmail);
                    }
                    else
                    {
                        _subject = _subject.Replace("<=FromEmail>", this.txtFromEmail.Text.Trim());
                        _subject = _subject.Replace("<=FromName>", this.txtFromName.Text.Trim());
                        _subject = _subject.Replace("<=ReplyEmail>", this.txtReply.Text.Trim());
                    }
                }

                // <=Time> becomes the current local time in the default string format, so it
                // changes each time the preview tab is opened.
                _subject = _subject.Replace("<=Time>", DateTime.Now.ToString());

                if (_item != null)
                {
                    // Row column map used by both subject and body: Text is the address, and
                    // sub-items 1 to 6 are Title, Name, JobTitle, Company, Memo and Status.
                    // Sub-items 7 (blank) and 11 (group) have no token. Values are inserted as
                    // they are, so a Memo that itself contains "<=City>" would later have that
                    // token replaced too.
                    _subject = _subject.Replace("<=Email>", _item.Text);
                    _subject = _subject.Replace("<=Title>", _item.SubItems[1].Text);
                    _subject = _subject.Replace("<=Name>", _item.SubItems[2].Text);
                    _subject = _subject.Replace("<=JobTitle>", _item.SubItems[3].Text);
                    _subject = _subject.Replace("<=Company>", _item.SubItems[4].Text);
                    _subject = _subject.Replace("<=Memo>", _item.SubItems[5].Text);
                    _subject = _subject.Replace("<=Status>", _item.SubItems[6].Text);

                    _subject = _subject.Replace("<=FirstName>", _item.SubItems[8].Text);
                    _subject = _subject.Replace("<=LastName>", _item.SubItems[9].Text);
                    _subject = _subject.Replace("<=NickName>", _item.SubItems[10].Text);

                    _subject = _subject.Replace("<=HomePhone>", _item.SubItems[12].Text);
                    _subject = _subject.Replace("<=Phone>", _item.SubItems[13].Text);
                    _subject = _subject.Replace("<=PhoneExtension>", _item.SubItems[14].Text);
                    _subject = _subject.Replace("<=Fax>", _item.SubItems[15].Text);
                    _subject = _subject.Replace("<=Mobile>", _item.SubItems[16].Text);
                    _subject = _subject.Replace("<=OtherPhone>", _item.SubItems[17].Text);
                    _subject = _subject.Replace("<=Address>", _item.SubItems[18].Text);
                    _subject = _subject.Replace("<=City>", _item.SubItems[19].Text);
                    _subject = _subject.Replace("<=State/Province>", _item.SubItems[20].Text);
                    _subject = _subject.Replace("<=ZipCode>", _item.SubItems[21].Text);
                    _subject = _subject.Replace("<=Country>", _item.SubItems[22].Text);
                    // Sub-item 23 is read only when the row has more than 23 sub-items. A row
                    // without a website column gives an empty string instead of an index error.
                    _subject = _subject.Replace("<=WebSite>", _item.SubItems.Count > 23 ? _item.SubItems[23].Text : "");
                }

                // The body pass uses else-if, unlike the subject pass: SMTP settings take priority
                // over GMail. With neither flag set, no sender lines go into the header and the
                // sender tokens stay in the body.
                if (mySetting._ifSMTP)
                {
                    EmailSender.SMTPServer _s = mySetting.SMTPServers[0];

                    if (_s.IfSpecifySender)
                    {
                        _message = _message.Replace("<=FromEmail>", _s.SenderEmail);
                        _message = _message.Replace("<=FromName>", _s.SenderName);
                        _message = _message.Replace("<=ReplyEmail>", _s.ReplyEmail);
                        _sb.Append("Sender Name:" + _s.SenderName + "\r\n");
                        _sb.Append("From:" + _s.SenderEmail + "\r\n");
                        // An empty server reply address falls back to the sender email in the
                        // header line only. The <=ReplyEmail> token in the body was already
                        // replaced with the empty value.
                        if (_s.ReplyEmail == string.Empty)
                        {
                            _sb.Append("Reply address:" + _s.SenderEmail + "\r\n");
                        }
                        else
                        {
                            _sb.Append("Reply address:" + _s.ReplyEmail + "\r\n");
                        }
                    }
                    else
                    {
                        _message = _message.Replace("<=FromEmail>", this.txtFromEmail.Text.Trim());
                        _message = _message.Replace("<=FromName>", this.txtFromName.Text.Trim());
                        _message = _message.Replace("<=ReplyEmail>", this.txtReply.Text.Trim());
                        _sb.Append("Sender Name:" + this.txtFromName.Text.Trim() + "\r\n");
                        _sb.Append("From:" + this.txtFromEmail.Text.Trim() + "\r\n");
                        // Same fallback using the form fields: a blank reply box shows the From
                        // address as the reply address in the preview header.
                        if (this.txtReply.Text.Trim() == String.Empty)
                        {
                            _sb.Append("Reply address:" + this.txtFromEmail.Text.Trim() + "\r\n");
                        }
                        else
                        {
                            _sb.Append("Reply address:" + this.txtReply.Text.Trim() + "\r\n");
                        }
                    }
                }
                else if (mySetting._ifSendviaGMail)
                {
                    // First SSL server entry, handled the same way as the plain SMTP branch above.
                    EmailSender.SSLSMTPServer _s = mySetting.SSSMTPServers[0];
                    if (_s.IfSpecifySender)
                    {
                        _message = _message.Replace("<=FromEmail>", _s.SenderEmail);
                        _message = _message.Replace("<=FromName>", _s.SenderName);
                        _message = _message.Replace("<=ReplyEmail>", _s.ReplyEmail);
                        _sb.Append("Sender Name:" + _s.SenderName + "\r\n");
                        _sb.Append("From:" + _s.SenderEmail + "\r\n");
                        if (_s.ReplyEmail == string.Empty)
                        {
                            _sb.Append("Reply address:" + _s.SenderEmail + "\r\n");
                        }
                        else
                        {
                            _sb.Append("Reply address:" + _s.ReplyEmail + "\r\n");
                        }
                    }
                    else
                    {
                        _message = _message.Replace("<=FromEmail>", this.txtFromEmail.Text.Trim());
                        _message = _message.Replace("<=FromName>", this.txtFromName.Text.Trim());
                        _message = _message.Replace("<=ReplyEmail>", this.txtReply.Text.Trim());
                        _sb.Append("Sender Name:" + this.txtFromName.Text.Trim() + "\r\n");
                        _sb.Append("From:" + this.txtFromEmail.Text.Trim() + "\r\n");
                        if (this.txtReply.Text.Trim() == string.Empty)
                        {
                            _sb.Append("Reply address:" + this.txtFromEmail.Text.Trim() + "\r\n");
                        }
                        else
                        {
                            _sb.Append("Reply address:" + this.txtReply.Text.Trim() + "\r\n");
                        }
                    }
                }

                _message = _message.Replace("<=Time>", DateTime.Now.ToString());

                // Same token-to-column mapping as the subject pass, applied to the body text.
                if (_item != null)
                {
                    _message = _message.Replace("<=Email>", _item.Text);
                    _message = _message.Replace("<=Title>", _item.SubItems[1].Text);
                    _message = _message.Replace("<=Name>", _item.SubItems[2].Text);
                    _message = _message.Replace("<=JobTitle>", _item.SubItems[3].Text);
                    _message = _message.Replace("<=Company>", _item.SubItems[4].Text);
                    _message = _message.Replace("<=Memo>", _item.SubItems[5].Text);
                    _message = _message.Replace("<=Status>", _item.SubItems[6].Text);

                    _message = _message.Replace("<=FirstName>", _item.SubItems[8].Text);
                    _message = _message.Replace("<=LastName>", _item.SubItems[9].Text);
                    _message = _message.Replace("<=NickName>", _item.SubItems[10].Text);

                    _message = _message.Replace("<=HomePhone>", _item.SubItems[12].Text);
                    _message = _message.Replace("<=Phone>", _item.SubItems[13].Text);
                    _message = _message.Replace("<=PhoneExtension>", _item.SubItems[14].Text);
                    _message = _message.Replace("<=Fax>", _item.SubItems[15].Text);
                    _message = _message.Replace("<=Mobile>", _item.SubItems[16].Text);
                    _message = _message.Replace("<=OtherPhone>", _item.SubItems[17].Text);
                    _message = _message.Replace("<=Address>", _item.SubItems[18].Text);
                    _message = _message.Replace("<=City>", _item.SubItems[19].Text);
                    _message = _message.Replace("<=State/Province>", _item.SubItems[20].Text);
                    _message = _message.Replace("<=ZipCode>", _item.SubItems[21].Text);
                    _message = _message.Replace("<=Country>", _item.SubItems[22].Text);
                    _message = _message.Replace("<=WebSite>", _item.SubItems.Count > 23 ? _item.SubItems[23].Text : "");
                }

                // CC and BCC are shown as typed, untrimmed and with no token replacement, unlike
                // the sender fields.
                _sb.Append("CC:" + TXTCC.Text + "\r\n");
                _sb.Append("BCC:" + TXTBCC.Text + "\r\n");
                _sb.Append("Subject:" + _subject + "\r\n");
                _sb.Append("\r\n");
                // A blank line and a dashed rule separate the header block from the merged body in
                // the preview.
                _sb.Append("----------------------------------------------------------\r\n\r\n");

                // Ajout du message
                _sb.Append(_message);

                // The preview box holds the header block plus the body. The length check below
                // looks only at the merged body.
                TXTMessagePreview.Text = _sb.ToString();

                // Generate now the Preview...

                if (_message.Length > 160)
                {
                    // The check uses the body length after substitution, so short templates can
                    // cross the limit once tokens expand. For example, a 150-character template
                    // whose <=Name> becomes a 20-character name ends up at about 163 characters
                    // and shows the warning.
                    labelNote.Visible = true;
                    labelMessage.Text = "Your message is too long...";
                }
                else
                {
                    labelMessage.Text = "";
                    labelNote.Visible = false;
                }

                // The title shows the merged body length, not the length of the whole preview text
                // including the header.
                this.groupControlMSGPreview.Text = "Message preview [" + _message.Length + " Characters]";
            }
        }
        #endregion
        #endregion

        #endregion
        private void listBoxControlCategory_DoubleClick(object sender, EventArgs e)
        {

        }

        private void MyHtmlCodeEditBox_TextChanged(object sender, System.EventArgs e)
        {

        }

        #region Private Method
        /// <summary>
        /// Handles the SpellCheck item click event.
        /// </summary>
        /// <param name="sender">Invoker.</param>
        /// <param name="e">Event data.</param>
        private void iSpellCheck_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

        }
        #endregion
       

        /// <summary>
        /// Start a new file
        /// </summary>
        /// <param name="sender">Invoker.</param>
        /// <param name="e">Event data.</param>
        private void mnuFileNew_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // call the function
            NewProfile();
        }

        /// <summary>
        /// Start a new file
        /// </summary>
        private void NewProfile()
        {
            // Holds the answer to the save prompt. Cancel, or a failed save after Yes, leaves the
            // current profile untouched.
            DialogResult _dr;

            if (IfDirty)
            {
                _dr = MessageBox.Show("Do you want to save the changes to the profile?", this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                if (_dr == DialogResult.Cancel)
                    return;

                if (_dr == DialogResult.Yes)
                {
                    // SaveFile returning false aborts the reset, so unsaved work is not discarded
                    // when saving fails.
                    if (!SaveFile())
                        return;
                }
            }

            // A fresh ClassFile supplies the default sender, reply and subject values used for the
            // cleared form.
            EmailSender.ClassFile _p = new EmailSender.ClassFile();

            this.txtFromEmail.Text = _p._fromEmail;
            this.txtFromName.Text = _p._fromName;
            this.txtReply.Text = _p._reply;
            this.txtSubject.Text = _p._subject;

            this.listViewAddress.Items.Clear();

            // Clearing the path means the profile is no longer tied to the file it was loaded
            // from.
            _profilePath = "";

            // Cleared here but may be set again below, so a new profile that keeps reminders still
            // counts as unsaved.
            this.IfDirty = false;

            // Reminders survive a new profile unless the user answers No. In both cases IfDirty
            // becomes true whenever reminders existed, even if they were just cleared.
            if(listViewNote.Items.Count > 0)
            {
                if (MessageBox.Show(this, "Would you like to save the current reminder list with the new profil?", "Save the reminder list", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    listViewNote.Items.Clear();

                this.IfDirty = true;
            }
        }

        /// <summary>
        /// Open a file for editing
        /// </summary>
        /// <param name="sender">Invoker.</param>
        /// <param name="e">Event data.</param>
        private void mnuFileOpen_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Lets pending UI messages run and shows a wait cursor. The previous cursor is saved
            // so it can be restored when the open finishes.
            Application.DoEvents();
            Cursor _c = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // Same save-or-cancel guard as NewProfile: Cancel, or a failed save, stops the open
            // before the file dialog appears.
            if (IfDirty)
            {
                DialogResult _dr = MessageBox.Show("Do you want to save the changes to the profile?", this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                if (_dr == DialogResult.Cancel) return;

                if (_dr == DialogResult.Yes)
                {
                    if (!SaveFile())
                        return;
                }
            }

            if (this.openFileDialog3.ShowDialog() == DialogResult.OK)
            {
                Application.DoEvents();

                // The file is loaded first and then added to the most-recent list, so the list is
                // updated from the chosen file name after loading.
                LoadProfile(openFileDialog3.FileName);
                AddToMostRecentFiles(openFileDialog3.FileName, liMostRecentFiles);
            }
            Cursor.Current = _c;
        }

 

        /// <summary>
        /// Merge profile data with current
        /// </summary>
        /// <param name="sender">Invoker.</param>
        /// <param name="e">Event data.</param>
        private void mnuFileMerge_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Unlike Open, Merge does not check IfDirty or prompt to save; it goes straight to the
            // file dialog.
            if (this.openFileDialog3.ShowDialog() == DialogResult.OK)
            {
                MergeProfile(openFileDialog3.FileName);
            }
        }

        /// <summary>
        /// Save profile
        /// </summary>
        /// <param name="sender">Invoker.</param>
        /// <param name="e">Event data.</param>
        private void mnuFileSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // SaveFile's success result is ignored here; the menu item has no follow-up action.
            SaveFile();
        }

        /// <summary>
        /// Save the data of the new profile in file
        /// </summary>
        /// <param name="sender">Invoker.</param>
        /// <param name="e">Event data.</param>
        private void menuFile_SaveASProfile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Cancelling the dialog leaves _profilePath unchanged and saves nothing.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The chosen path is stored before SaveFile so the save goes to the new file, and
                // later saves reuse it.
                _profilePath = saveFileDialog1.FileName;
                SaveFile();
            }
        }
        /// <summary>
        /// Add recipients handler
        /// </summary>

        private void menuRecipients_AddNewEmail_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Opens the contact dialog and, on OK, appends one row whose sub-item order matches
            // the column map used by the mail-merge preview (Text, Title to Status at 1–6, a blank
            // 7, names at 8–10, group at 11, phones and address at 12–22, website at 23).
            EmailSender.FrmPropertiesSMS _p = new EmailSender.FrmPropertiesSMS();

            if (_p.ShowDialog() == DialogResult.OK)
            {
                // The contact cap is checked only after the user confirms the dialog, so entered
                // data is discarded when the list is already full.
                if (this.MaximunContactPerVersion()) return;

                ListViewItem _item = listViewAddress.Items.Add(_p.textBoxCellNumber.Text.Trim() + _p.textBoxEmail.Text.Trim());
                _item.SubItems.Add(_p.comboBoxTitle.Text.Trim());
                _item.SubItems.Add(_p.textBoxName.Text.Trim());
                _item.SubItems.Add(_p.textBoxJobTitle.Text.Trim());
                _item.SubItems.Add(_p.textBoxCompany.Text.Trim());
                _item.SubItems.Add(_p.textBoxMemo.Text.Trim());
                _item.SubItems.Add(_p.textBoxStatus.Text.Trim());
                // Sub-item 7 is added blank to keep the later columns at the indexes the preview
                // expects.
                _item.SubItems.Add("");
                // A checked row is one the send run will process; this is also the flag
                // SendMailCompletedAll counts for retries.
                _item.Checked = _p.checkBoxIncludeNextEmail.Checked;

                _item.ImageIndex = (int)SendingStatus.Waiting;
                _item.SubItems.Add(_p.textBoxFirstName.Text.Trim());
                _item.SubItems.Add(_p.textBoxLastName.Text.Trim());
                _item.SubItems.Add(_p.textBoxNickName.Text.Trim());
                _item.SubItems.Add(_p.comboBoxGroup.Text.Trim());

                _item.SubItems.Add(_p.textBoxHomePhone.Text.Trim());
                _item.SubItems.Add(_p.textBoxPhone.Text.Trim());
                // The extension is stored as its numeric value's text, so a zero extension appears
                // as "0" rather than empty.
                _item.SubItems.Add(_p.numericUpDownExt.Value.ToString());
                _item.SubItems.Add(_p.textBoxFax.Text.Trim());
                _item.SubItems.Add(_p.textBoxMobile.Text.Trim());
                _item.SubItems.Add(_p.textBoxOtherPhone.Text.Trim());
                _item.SubItems.Add(_p.textBoxAdress.Text.Trim());
                _item.SubItems.Add(_p.textBoxCity.Text.Trim());
                _item.SubItems.Add(_p.textBoxState.Text.Trim());
                _item.SubItems.Add(_p.textBoxZipCode.Text.Trim());
                _item.SubItems.Add(_p.textBoxCountry.Text.Trim());
                _item.SubItems.Add(_p.textBoxSiteWeb.Text.Trim());

                // The new row makes the profile unsaved, so New and Open will prompt before
                // discarding it.
                this.IfDirty = true;
            }
        }      
        #region Demo version limits
        /// <summary>
        /// Don't accept more contacts than the current version allows
        /// </summary>
        /// <returns></returns>
        private bool MaximunContactPerVersion()
        {
            // Returns true, and warns, when the list is already at or over the limit for the
            // current version: 100, 250 or 500 rows for versions 0, 1 and 2. With 99 rows in
            // version 0 one more may be added; with 100 the add is refused. Other version values
            // have no cap.
            bool _ret = false;

            switch (MASS_MAILING_NEWS_CURRENT_VERSION)
            {
                case 0:
                    if (this.listViewAddress.Items.Count >= 100)
                    {
                        // The popup container is hidden before the warning is shown.
                        popupContainerControl1.Hide();
                        _ret = true;
                        MessageBox.Show(this, "You have reached the Maximum number of recipients per mailing list. You should upgrade the software if you wish to have more contacts in that list. Operation cancelled.", "Maximum number of recipients reached", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                    break;
                case 1:
                    if (this.listViewAddress.Items.Count >= 250)
                    {
                        popupContainerControl1.Hide();
                        _ret = true;
                        MessageBox.Show(this, "You have reached the Maximum number of recipients per mailing list. You should upgrade the software if you wish to have more contacts in that list.  Operation cancelled.", "Maximum number of recipients reached", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                    break;
                case 2:
                    if (this.listViewAddress.Items.Count >= 500)
                    {
                        popupContainerControl1.Hide();
                        _ret = true;
                        MessageBox.Show(this, "You have reached the Maximum number of recipients per mailing list. You should upgrade the software if you wish to have more contacts in that list.  Operation cancelled.", "Maximum number of recipients reached", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                    break;
            }

            return _ret;
        }

        /// <summary>
        /// Same limits and warnings as MaximunContactPerVersion, but with a strict greater-than. A
        /// list exactly at the cap (for example 100 rows in version 0) passes, and only 101 or more
        /// is refused.
        /// </summary>
        private bool MaximunContactPerVersionSend()
        {
            bool _ret = false;

            switch (MASS_MAILING_NEWS_CURRENT_VERSION)
            {
                case 0:
                    if (this.listViewAddress.Items.Count > 100)
                    {
                        popupContainerControl1.Hide();
                        _ret = true;
                        MessageBox.Show(this, "You have reached the Maximum number of recipients per mailing list. You should upgrade the software if you wish to have more contacts in that list. Operation cancelled.", "Maximum number of recipients reached", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                    break;
                case 1:
                    if (this.listViewAddress.Items.Count > 250)
                    {
                        popupContainerControl1.Hide();
                        _ret = true;
                        MessageBox.Show(this, "You have reached the Maximum number of recipients per mailing list. You should upgrade the software if you wish to have more contacts in that list.  Operation cancelled.", "Maximum number of recipients reached", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                    break;
                case 2:
                    if (this.listViewAddress.Items.Count > 500)
                    {
                        popupContainerControl1.Hide();
                        _ret = true;
                        MessageBox.Show(this, "You have reached the Maximum number of recipients per mailing list. You should upgrade the software if you wish to have more contacts in that list.  Operation cancelled.", "Maximum number of recipients reached", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                    break;
            }

            return _ret;
        }
        #endregion
        /// <summary>
        /// Modify recipient properies handler
        /// </summary>

        private void menuRecipients_ContactProperties_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Editing is delegated to RecipientProperties, which works on the recipient list.
            RecipientProperties();
        }
    }
}
