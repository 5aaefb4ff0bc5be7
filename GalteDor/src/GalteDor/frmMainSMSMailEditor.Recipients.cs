/*
 * Manages the recipient list of the editor form: editing one row through a properties dialog,
 * deleting rows, selecting rows by several rules, checking them, searching, importing and
 * exporting address files, loading message text from a file, inserting merge fields, and starting
 * a send run. Each row of listViewAddress keeps the address in its item text and further fields in
 * sub-items at fixed positions. Sub-item 6 is a status text that several methods read and write
 * ("Queued", "Paused", "Send completed."), and the item's ImageIndex acts as a status icon.
 * Sending runs from the start handler's sender checks to SendEmailNow, which queues the checked
 * rows and starts backgroundWorker1. testsend walks those rows, applies per-connection delays and
 * rotates across the configured SMTP servers. Edits set IfDirty so the list is known to have
 * changed.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using LumiSoft.Net.SMTP.Client;
using EmailSender;
using System.Diagnostics;
using System.Net;

using System.Net.Mime;


using System.IO;
using System.Management;
using System.Text.RegularExpressions;


using EmailSender.Properties;
using DevExpress.XtraTab;


using System.Collections.Generic;
using System.Linq;


namespace GalteDor
{
    public partial class frmMainSMSMailEditor : System.Windows.Forms.Form
    {

        #region Full Set of Properties

        /// <summary>
        /// Opens the properties dialog for the first selected row, fills it from the row's text and
        /// sub-items, and on OK writes the values back into the same row. Any exception is caught
        /// and shown as a message box: a row with fewer than 24 sub-items, for example, fails on
        /// indexing before the dialog appears.
        /// </summary>
        void RecipientProperties()
        {
            try
            {
                System.Text.RegularExpressions.MatchCollection matches;

                if (this.listViewAddress.SelectedIndices.Count >= 1)
                {
                    // Only the first selected item is edited, even when several rows are selected.
                    ListViewItem lvi = this.listViewAddress.SelectedItems[0];

                    FrmPropertiesSMS frmP = new FrmPropertiesSMS();
                    string strText = lvi.Text;
                    matches = System.Text.RegularExpressions.Regex.Matches(strText, "([a-zA-Z0-9_\\-\\.]+)@"
      , System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace | System.Text.RegularExpressions.RegexOptions.CultureInvariant);
                    int intCounter2 = matches.Count;

                    // When there are several matches, each one overwrites the field, so the last
                    // match wins. Text with no '@' leaves the field at its default.
                    for (int intCounter = 0; intCounter <= intCounter2 - 1; intCounter++)
                    {
                        frmP.textBoxCellNumber.Text = matches[intCounter].Value.Replace("@", "");
                    }

                    matches = System.Text.RegularExpressions.Regex.Matches(strText, "@([a-zA-Z0-9_\\-\\.]+)"
      , System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace | System.Text.RegularExpressions.RegexOptions.CultureInvariant);

                    intCounter2 = matches.Count;

                    for (int intCounter = 0; intCounter <= intCounter2 - 1; intCounter++)
                    {
                        frmP.textBoxEmail.Text = matches[intCounter].Value;
                    }


                    // Sub-items map to dialog fields by fixed index. Index 7 is neither read nor
                    // written, so its content survives an edit unchanged.
                    frmP.comboBoxTitle.Text = lvi.SubItems[1].Text;
                    frmP.textBoxName.Text = lvi.SubItems[2].Text;
                    frmP.textBoxJobTitle.Text = lvi.SubItems[3].Text;
                    frmP.textBoxCompany.Text = lvi.SubItems[4].Text;
                    frmP.textBoxMemo.Text = lvi.SubItems[5].Text;

                    frmP.textBoxFirstName.Text = lvi.SubItems[8].Text;
                    frmP.textBoxLastName.Text = lvi.SubItems[9].Text;
                    frmP.textBoxNickName.Text = lvi.SubItems[10].Text;
                    frmP.comboBoxGroup.Text = lvi.SubItems[11].Text;
                    frmP.textBoxHomePhone.Text = lvi.SubItems[12].Text;
                    frmP.textBoxPhone.Text = lvi.SubItems[13].Text;
                    // Ext is parsed only when the cell is non-empty. A non-numeric value makes
                    // Int32.Parse throw. A number outside the NumericUpDown's range makes the
                    // Value setter throw. Either one ends in the catch without showing the dialog.
                    if (lvi.SubItems[14].Text != string.Empty)
                    {
                        frmP.numericUpDownExt.Value = Int32.Parse(lvi.SubItems[14].Text);
                    }
                    frmP.textBoxFax.Text = lvi.SubItems[15].Text;
                    frmP.textBoxMobile.Text = lvi.SubItems[16].Text;
                    frmP.textBoxOtherPhone.Text = lvi.SubItems[17].Text;
                    frmP.textBoxAdress.Text = lvi.SubItems[18].Text;
                    frmP.textBoxCity.Text = lvi.SubItems[19].Text;
                    frmP.textBoxState.Text = lvi.SubItems[20].Text;
                    frmP.textBoxZipCode.Text = lvi.SubItems[21].Text;
                    frmP.textBoxCountry.Text = lvi.SubItems[22].Text;
                    frmP.textBoxSiteWeb.Text = lvi.SubItems[23].Text;


                    // A blank or whitespace-only status is shown as "New". On OK that text is
                    // written back to sub-item 6, so the row's status becomes "New".
                    if (lvi.SubItems[6].Text.Trim() == string.Empty)
                    {
                        frmP.textBoxStatus.Text = "New";
                    }
                    else
                    {
                        frmP.textBoxStatus.Text = lvi.SubItems[6].Text;
                    }


                    frmP.checkBoxIncludeNextEmail.Checked = lvi.Checked;




                    // Cancel leaves the row untouched; every write below happens only on OK.
                    if (frmP.ShowDialog() == DialogResult.OK)
                    {

                        // Fields 1 to 6 are trimmed on write-back, but fields 8 to 23 are stored
                        // exactly as typed.
                        lvi.Text = frmP.textBoxCellNumber.Text.Trim() + frmP.textBoxEmail.Text.Trim();
                        lvi.SubItems[1].Text = frmP.comboBoxTitle.Text.Trim(); ;
                        lvi.SubItems[2].Text = frmP.textBoxName.Text.Trim();
                        lvi.SubItems[3].Text = frmP.textBoxJobTitle.Text.Trim();
                        lvi.SubItems[4].Text = frmP.textBoxCompany.Text.Trim();
                        lvi.SubItems[5].Text = frmP.textBoxMemo.Text.Trim();
                        lvi.SubItems[6].Text = frmP.textBoxStatus.Text.Trim();

                        lvi.SubItems[8].Text = frmP.textBoxFirstName.Text;
                        lvi.SubItems[9].Text = frmP.textBoxLastName.Text;
                        lvi.SubItems[10].Text = frmP.textBoxNickName.Text;
                        lvi.SubItems[11].Text = frmP.comboBoxGroup.Text;
                        lvi.SubItems[12].Text = frmP.textBoxHomePhone.Text;
                        lvi.SubItems[13].Text = frmP.textBoxPhone.Text;
                        // The control's current value is always written, so an Ext cell that was
                        // empty is filled with whatever value the control held.
                        lvi.SubItems[14].Text = frmP.numericUpDownExt.Value.ToString();
                        lvi.SubItems[15].Text = frmP.textBoxFax.Text;
                        lvi.SubItems[16].Text = frmP.textBoxMobile.Text;
                        lvi.SubItems[17].Text = frmP.textBoxOtherPhone.Text;
                        lvi.SubItems[18].Text = frmP.textBoxAdress.Text;
                        lvi.SubItems[19].Text = frmP.textBoxCity.Text;
                        lvi.SubItems[20].Text = frmP.textBoxState.Text;
                        lvi.SubItems[21].Text = frmP.textBoxZipCode.Text;
                        lvi.SubItems[22].Text = frmP.textBoxCountry.Text;
                        lvi.SubItems[23].Text = frmP.textBoxSiteWeb.Text;
                        lvi.Checked = frmP.checkBoxIncludeNextEmail.Checked;
                        // Resets the icon to the Waiting state, so an earlier sent or failed icon
                        // is cleared after any edit. IfDirty marks the list as changed.
                        lvi.ImageIndex = (int)SendingStatus.Waiting;
                        IfDirty = true;

                    }
                }
                else
                {
                    // Reached when no row is selected.
                    MessageBox.Show(this, "Please Select a Recipient first.");
                }
            }
            catch (Exception xe)
            {
                MessageBox.Show(xe.Message);
            }
        }
        #endregion

        #region menuRecipients

        private void menuRecipients_DeleteSelectedEmail_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DeleteTheSelectedRecipient();
        }

        /// <summary>
        /// Asks for confirmation with the number of selected rows, under mOldFormTitle as the
        /// caption, and removes them on Yes. With no selection it does nothing and shows no
        /// message.
        /// </summary>
        private void DeleteTheSelectedRecipient()
        {
            if (listViewAddress.SelectedItems.Count > 0)
            {
                if (MessageBox.Show("This will remove selected " + listViewAddress.SelectedItems.Count.ToString() + " item(s). Do you want to continue?", mOldFormTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    foreach (ListViewItem lvi in listViewAddress.SelectedItems)
                    {
                        lvi.Remove();
                    }
                    IfDirty = true;
                }
            }
        }
        #region Select Duplicates
        /// <summary>
        /// Selects every row whose item text already appeared in an earlier row and deselects first
        /// occurrences. For example, with texts A, B, A, A, the third and fourth rows end up
        /// selected. The ContainsKey check prevents Add from throwing on a repeated key, and _addressIndex is
        /// cleared on both sides so it holds nothing between calls.
        /// </summary>
        private void menuRecipients_SelectDuplicates_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _addressIndex.Clear();

            foreach (ListViewItem lvi in listViewAddress.Items)
            {
                if (_addressIndex.ContainsKey(lvi.Text))
                {
                    lvi.Selected = true;

                }
                else
                {
                    lvi.Selected = false;
                    _addressIndex.Add(lvi.Text, lvi.Index);
                }
            }

            _addressIndex.Clear();
        }
        #endregion

        /// <summary>
        /// Selects every row whose status is anything other than exactly "Send completed.",
        /// including rows with an empty status, and deselects the rest.
        /// </summary>
        private void menuRecipients_SelectUnsent_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            foreach (ListViewItem lvi in listViewAddress.Items)
            {
                lvi.Selected = !(lvi.SubItems[6].Text == "Send completed.");
            }
        }

        /// <summary>
        /// The exact opposite of Select Unsent: only rows whose status text equals "Send
        /// completed." stay selected.
        /// </summary>
        private void menuRecipients_SelectSent_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            foreach (ListViewItem lvi in listViewAddress.Items)
            {
                lvi.Selected = (lvi.SubItems[6].Text == "Send completed.");
            }

        }

        /// <summary>
        /// Selects rows by their icon index rather than their status text. Only rows whose
        /// ImageIndex is 6 become selected, and all others are deselected.
        /// </summary>
        private void menuRecipients_SelectFailed_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            foreach (ListViewItem lvi in listViewAddress.Items)
            {
                lvi.Selected = lvi.ImageIndex == 6;
            }
        }

        /// <summary>
        /// Selects every row whose item text IsEmail rejects, and deselects the rows it accepts.
        /// </summary>
        private void menuRecipients_SelectBadEmail_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            foreach (ListViewItem lvi in listViewAddress.Items)
            {
                lvi.Selected = !IsEmail(lvi.Text);
            }
        }

        private void menuRecipients_SelectAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SelectAllRecipient();
        }

        /// <summary>
        /// Changes selection, not the checked state, so it does not affect which rows are queued
        /// for sending.
        /// </summary>
        private void SelectAllRecipient()
        {
            foreach (ListViewItem lvi in listViewAddress.Items)
            {
                lvi.Selected = true;
            }
        }

        /// <summary>
        /// Applies the same select-all loop to the message template list.
        /// </summary>
        private void SelectAllMessageTemplates()
        {
            foreach (ListViewItem lvi in listViewMessageTemplate.Items)
            {
                lvi.Selected = true;
            }
        }

        /// <summary>
        /// Applies the same select-all loop to the log list.
        /// </summary>
        private void SelectAllLog()
        {
            foreach (ListViewItem lvi in lvLog.Items)
            {
                lvi.Selected = true;
            }
        }

        private void menuRecipients_InverseSelect_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            foreach (ListViewItem lvi in listViewAddress.Items)
            {
                lvi.Selected = !lvi.Selected;
            }
        }

        /// <summary>
        /// The checked state, not the selection, decides what gets sent, because SendEmailNow and
        /// testsend iterate CheckedItems. This handler turns the current selection into the send
        /// set.
        /// </summary>
        private void menuRecipients_CheckSelect_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            foreach (ListViewItem lvi in listViewAddress.SelectedItems)
            {
                lvi.Checked = true;
            }
        }

        private void menuRecipients_UncheckSelect_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            foreach (ListViewItem lvi in listViewAddress.SelectedItems)
            {
                lvi.Checked = false;
            }
        }

        #region Import Recipient

        /// <summary>
        /// Imports every file picked in the dialog. Settings are reloaded first. The one filter
        /// index chosen in the dialog decides the format for all the picked files.
        /// </summary>
        private void menuRecipients_ImportExtFiles_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            LoadSettings();

            this.openFileDialog2.Filter = "Semicolon delimited text files(*.txt)|*.txt|Tab delimited text files(*.txt)|*.txt|XML files(*.xml)|*.xml|Email address only(*.txt)|*.txt";
            this.openFileDialog2.FilterIndex = 1;
            DialogResult d = this.openFileDialog2.ShowDialog();

            if (d == DialogResult.OK)
            {
                // The count builds up across files. If one file throws, the remaining files are
                // skipped. The status bar still shows the count from the files that finished, but
                // the success message box is not shown.
                int intCount = 0;
                statusBarPanelStatus.Text = "Busy";
                try
                {
                    foreach (string fileName in this.openFileDialog2.FileNames)
                    {
                        // FilterIndex is 1-based in the order of the Filter string: 1 is
                        // semicolon, 2 is tab, 3 is XML and 4 is address only. Any other value
                        // matches no case and adds nothing.
                        int k = this.openFileDialog2.FilterIndex;

                        switch (k)
                        {
                            case 1:
                                intCount = intCount + DoDelimitedImport(fileName, new[] { ';' });
                                break;
                            case 2:
                                intCount = intCount + DoDelimitedImport(fileName, new[] { '\t' });
                                break;
                            case 3:
                                intCount = intCount + DoXMLImport(fileName);
                                break;
                            case 4:
                                intCount = intCount + DoVerticalEmailImport(fileName);
                                break;
                        }
                    }

                    MessageBox.Show(intCount.ToString() + " record(s) imported.", mOldFormTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception xe)
                {
                    // Import failures show the full exception text, while export failures show
                    // only the message.
                    MessageBox.Show(xe.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                statusBarPanelMsg.Text = intCount.ToString() + " record(s) imported.  ";
                statusBarPanelStatus.Text = "Ready";
                statusBarPanelTotal.Text = "Total: " + this.listViewAddress.Items.Count.ToString();
            }
        }
        #endregion

        #region Save Address List
        /// <summary>
        /// Auto-save does nothing while _profilePath is empty.
        /// </summary>
        private void tmrSaveFile_Tick(object sender, System.EventArgs e)
        {
            if (_profilePath != "")
            {
                SaveFile();
            }

        }
        #endregion

        #region Export
        /// <summary>
        /// The two export menu items differ only in the _blnExportAll value they set before calling
        /// Export.
        /// </summary>
        private void menuRecipients_ExportSelectedToFile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _blnExportAll = false;
            Export();
        }

        private void menuRecipients_ExportAllToFile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _blnExportAll = true;
            Export();
        }

        private void Export()
        {
            // Export runs only when MASS_MAILING_NEWS_CURRENT_VERSION equals 3. Otherwise the user
            // gets a Yes/No prompt, and Yes opens a web page.
            if (MASS_MAILING_NEWS_CURRENT_VERSION != 3)
            {
                if (MessageBox.Show(this, "This features is available only on the Buld SMS From PC Profesional Edition. Would you like to upgrade now?", "Feature not available", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    SydeTia.WebLink.Open("http://www.vendor.example/shop/products.php");
                }
            }
            else
            {
                LoadSettings();

                // This list has five entries with vertical text first, so indices do not line up
                // with the import dialog. Semicolon is 2 here but 1 there, and tab is 3 here but 2
                // there.
                saveFileDialog2.Filter = "Vertical text files(*.txt)|*.txt|Semicolon delimited text files(*.txt)|*.txt|Tab delimited text files(*.txt)|*.txt|XML files(*.xml)|*.xml|Email address only(*.txt)|*.txt";

                this.saveFileDialog2.FilterIndex = 1;

                DialogResult d = this.saveFileDialog2.ShowDialog();

                if (d == DialogResult.OK)
                {
                    int intCount = 0;
                    statusBarPanelStatus.Text = "Busy";
                    try
                    {

                        // Unlike import, export uses only the single FileName.
                        string fileName = saveFileDialog2.FileName;

                        int k = this.saveFileDialog2.FilterIndex;

                        switch (k)
                        {
                            case 1:
                                intCount = intCount + DoVerticalExport(fileName);
                                break;
                            case 2:
                                intCount = intCount + DoDelimitedExport(fileName, new[] { ';' });
                                break;
                            case 3:
                                intCount = intCount + DoDelimitedExport(fileName, new[] { '\t' });
                                break;
                            case 4:
                                intCount = intCount + DoXMLExport(fileName);
                                break;

                            case 5:
                                intCount = intCount + DoEmailOnlyExport(fileName);
                                break;

                        }

                        MessageBox.Show(intCount + " record(s) exported.", mOldFormTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                    catch (Exception xe)
                    {
                        MessageBox.Show(xe.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // The status bar is updated whether or not the export threw.
                    statusBarPanelMsg.Text = intCount + " record(s) exported.  ";
                    statusBarPanelStatus.Text = "Ready";
                    statusBarPanelTotal.Text = "Total: " + this.listViewAddress.Items.Count.ToString();
                    return;
                }
            }

        }

        #endregion

        #region FindNext
        /// <summary>
        /// Clears the selection before the first search, so FindNextRecipient starts from row 0.
        /// The search text is then stored in m_FindWhat, and Find Next is enabled for later
        /// presses.
        /// </summary>
        private void menuRecipients_Find_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            //find in address
            FrmFindSMS f = new FrmFindSMS();
            if (f.ShowDialog() == DialogResult.OK)
            {
                foreach (ListViewItem lvi in listViewAddress.SelectedItems)
                {
                    lvi.Selected = false;
                }
                m_FindWhat = f.textBox1.Text;
                menuRecipients_FindNext.Enabled = true;
                FindNextRecipient();
            }
        }

        private void menuRecipients_FindNext_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            FindNextRecipient();
        }

        /// <summary>
        /// Starts at the row after the first selected row, or at row 0 when nothing is selected. It
        /// checks every sub-item of each row, including the item text as sub-item 0, for a
        /// case-insensitive substring match. Example: rows "Ann", "Bob", "Anna" with "Ann" selected
        /// and search "an" start at index 1, skip "Bob" and select "Anna". The scan stops at the
        /// last row and does not wrap.
        /// </summary>
        private void FindNextRecipient()
        {
            // An empty search text ends the search with a message and changes no selection.
            if (m_FindWhat == "")
            {
                MessageBox.Show("Nothing to find");
                return;
            }

            int StartItem;

            if (this.listViewAddress.SelectedItems.Count == 0)
            {
                StartItem = 0;
            }
            else
            {
                StartItem = this.listViewAddress.SelectedItems[0].Index + 1;
            }
            for (int j = StartItem; j < this.listViewAddress.Items.Count; j++)
            {
                foreach (ListViewItem.ListViewSubItem s in this.listViewAddress.Items[j].SubItems)
                {
                    string TempItems = s.Text.ToUpper();
                    // Both sides are upper-cased, so the substring test ignores case.
                    if (TempItems.IndexOf(m_FindWhat.ToUpper()) >= 0)
                    {
                        // Clears every other selection, so only the matching row stays selected
                        // and the next search starts right after it.
                        foreach (ListViewItem lvi2 in listViewAddress.SelectedItems)
                        {
                            lvi2.Selected = false;
                        }

                        this.listViewAddress.Items[j].Selected = true;
                        this.listViewAddress.Items[j].EnsureVisible();

                        return;
                    }
                    // Runs for each non-matching sub-item, so rows already scanned are left
                    // deselected.
                    this.listViewAddress.Items[j].Selected = false;
                }
            }
            MessageBox.Show("No more can be found");
        }
        #endregion

        #endregion

        #region Message Menus
        /// <summary>
        /// Switches the editor to its first tab. When the message already has text, loading
        /// proceeds only on Yes, and No is the default button.
        /// </summary>
        private void menuComposeEmail_LoadEmail_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Application.DoEvents();
            this.xtraTabControlEditor.SelectedTabPageIndex = 0;

            if (TXTMessage.Text.Trim() != string.Empty)
            {
                DialogResult result = MessageBox.Show(this, "Warning: This will replace the current SMS. Are you sure you want to continue?", "Load File As Email Body", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                switch (result)
                {
                    case DialogResult.Yes:
                        OpenTextAsMessage();
                        break;
                    case DialogResult.No:
                        break;
                    default:
                        return;
                }
            }
            else
            {
                OpenTextAsMessage();
            }
        }

        /// <summary>
        /// This dialog is shared with import and its Filter is overwritten here. The import handler
        /// sets its own filter each time it runs. The whole file replaces the message text, read
        /// with StreamReader's default encoding detection.
        /// </summary>
        private void OpenTextAsMessage()
        {
            this.openFileDialog2.Filter = "Text files(*.txt)|*.txt|All Files(*)|*";

            if (openFileDialog2.ShowDialog() == DialogResult.OK)
            {
                Application.DoEvents();
                statusBarPanelStatus.Text = "Busy";
                using (StreamReader streamReader = new StreamReader(openFileDialog2.FileName))
                {
                    this.TXTMessage.Text = streamReader.ReadToEnd();
                }
            }
        }
        #endregion

        #region Edit and Field to Merge Menus

        /// <summary>
        /// The caption of the clicked bar item is itself the text that gets inserted.
        /// </summary>
        private void FieldToMerge_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            FieldToMerge(e.Item.Caption);
        }

        /// <summary>
        /// Inserts only while the mail content tab is active. The text replaces the selection, or
        /// goes in at the caret, in the subject when it has focus, and in the message body
        /// otherwise.
        /// </summary>
        private void FieldToMerge(string myFieldToMerge)
        {
            if (this.xtraTabControl1.SelectedTabPage != xtraTabPageMailContent)
            {
                MessageBox.Show("Field must be inserted inside Subject or Message Body.");
                return;
            }

            if (this.txtSubject.EditorContainsFocus)
            {
                this.txtSubject.SelectedText = myFieldToMerge;
            }
            else
            {
                this.TXTMessage.SelectedText = myFieldToMerge;
            }

        }

        #endregion
        /// <summary>
        /// Returns true when a required sender field is blank, with the name checked before the
        /// email. When it returns true, it also resets the send menu to its idle state (Start
        /// enabled, Pause and Stop disabled) and switches to the content tab. Returns false when
        /// both fields are filled.
        /// </summary>
        private bool SenderInfoIsRequired()
        {
            bool boolReturn = false;
            if (txtFromName.Text.Trim() == string.Empty)
            {
                MessageBox.Show(this, "The Sender Name can't be empty. Operation cancelled", "Sender Name is empty", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                menuSend_StartOrContinue.Enabled = true;
                menuSend_PauseSendingEmail.Enabled = false;
                menuSend_StopSendingEmail.Enabled = false;
                this.xtraTabControl1.SelectedTabPage = xtraTabPageMailContent;
                boolReturn = true;
            }
            else if (txtFromEmail.Text.Trim() == string.Empty)
            {
                MessageBox.Show(this, "The Sender Email adress can't be empty. Operation cancelled", "Sender Email is empty", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                menuSend_StartOrContinue.Enabled = true;
                menuSend_PauseSendingEmail.Enabled = false;
                menuSend_StopSendingEmail.Enabled = false;
                this.xtraTabControl1.SelectedTabPage = xtraTabPageMailContent;
                boolReturn = true;
            }

            return boolReturn;
        }

        #region Send
        /// <summary>
        /// How the sender check applies depends on the transport flags. With SMTP or the SSL
        /// transport, only the first configured server's IfSpecifySender decides whether name and
        /// email are required. With neither flag set they are always required. With both flags set,
        /// both checks run.
        /// </summary>
        private void menuSend_StartOrContinue_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {


            try
            {
                if (mySetting._ifSMTP)
                {

                    SMTPServer serverX = mySetting.SMTPServers[0];
                    if (serverX.IfSpecifySender == false)
                    {
                        if (SenderInfoIsRequired())
                        {

                            Log("Sender information is required...");
                            return;
                        }
                    }
                }

                if (mySetting._ifSendviaGMail)
                {

                    SSLSMTPServer serverX = mySetting.SSSMTPServers[0];
                    if (serverX.IfSpecifySender == false)
                    {
                        if (SenderInfoIsRequired())
                        {
                            Log("Sender information is required...");
                            return;
                        }

                    }
                }
                if (mySetting._ifSendviaGMail == false && mySetting._ifSMTP == false)
                {
                    if (SenderInfoIsRequired())
                    {

                        return;
                    }
                }



            }
            catch (Exception ex)
            {
                // Any exception while checking, such as an empty server list making index 0 throw,
                // cancels the send.
                MessageBox.Show(this, ex.Message);
                return;
            }



            // Sending starts only when MaximunContactPerVersionSend returns false.
            if (MaximunContactPerVersionSend() == false)
            {

                try
                {
                    SendEmailNow();
                }
                catch (WebException vx)
                {
                    // Only a WebException is handled here. It is reported as a connection failure,
                    // the menus are reset and the event is logged. Other exceptions from
                    // SendEmailNow propagate.
                    MessageBox.Show(this, "You are not connected to the Internet. Please check your connection and try again", "Operation cancelled", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    menuSend_StartOrContinue.Enabled = true;
                    menuSend_PauseSendingEmail.Enabled = false;
                    menuSend_StopSendingEmail.Enabled = false;
                    Log("Internet Connection status =false");
                }

            }


        }

        /// <summary>
        /// Has two entry paths. When paused, it resumes: "Paused" rows among the checked ones go
        /// back to "Queued", and no save or reload happens. Otherwise it refuses while
        /// client.IsSending, stops if SaveFile fails, reloads settings, runs CheckDuplicate, and
        /// marks every checked row as queued with the Waiting icon.
        /// </summary>
        private void SendEmailNow()
        {

            this.xtraTabControl1.SelectedTabPage = xtraTabPageRecipients;
            if (m_paused)
            {
                Log("Continue");
                m_paused = false;
                SetBusy(true);
                statusBarPanelMsg.Text = "Continue";
                foreach (ListViewItem lvi in this.listViewAddress.CheckedItems)
                {
                    if (lvi.SubItems[6].Text == "Paused")
                        lvi.SubItems[6].Text = "Queued";
                }
            }
            else
            {
                if (client.IsSending)
                {
                    Log("Please wait for last send job finishes before starting a new one!");
                    return;
                }
                if (!SaveFile())
                    return;

                LoadSettings();

                CheckDuplicate();

                foreach (ListViewItem lvi in this.listViewAddress.CheckedItems)
                {
                    lvi.SubItems[6].Text = "Queued";
                    lvi.ImageIndex = (int)SendingStatus.Waiting;
                }
            }
            // Counts every checked row, on resume as well, not only the rows moved back to
            // "Queued".
            _cntQueued = this.listViewAddress.CheckedItems.Count;

            if (_cntQueued == 0)
            {
                Log("No checked address to send.");
                statusBarPanelMsg.Text = "Nothing to send";
                MessageBox.Show(this, "No checked address to send.", "Nothing to send", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // If the worker is still running, the stop and pause flags and a cancellation request
            // ask it to finish.
            if (backgroundWorker1.IsBusy)
            {
                m_stop = true;
                m_paused = true;
                backgroundWorker1.CancelAsync();
                Log("Please stand by...");
                statusBarPanelMsg.Text = "Please stand by...";
                Application.DoEvents();
            }
            // Waits on the UI thread, polling every 500 ms. DoEvents keeps the form painting and
            // handling input while the worker winds down.
            while (backgroundWorker1.IsBusy)
            {
                System.Threading.Thread.Sleep(500);
                Application.DoEvents();
            }

            m_Total = _cntQueued;
            m_cntFail = 0;
            m_cntSuccess = 0;
            this.DispStatus();
            this.SetBusy(true);
            this.Log("Start sending...");
            statusBarPanelMsg.Text = "Sending...";
            // The flags are cleared only after the wait, so the new worker run does not see the
            // stop requested above.
            m_stop = false;
            m_paused = false;
            this.menuSend_PauseSendingEmail.Enabled = true;
            this.menuSend_StartOrContinue.Enabled = false;
            this.menuSend_StopSendingEmail.Enabled = true;
            // The send run starts last, after counters, status display and menus are set for it.
            this.backgroundWorker1.RunWorkerAsync();


        }
        #endregion

        /// <summary>
        /// Walks the checked rows and sends each row that CheckAddress accepts. MAPI is tried
        /// first, then SMTP, then the SSL transport, then direct sending. _cntQueued drops for
        /// every checked row, whether or not it is sent.
        /// </summary>
        private void testsend()
        {


            try
            {
                // The delay setting is in seconds, and Thread.Sleep needs milliseconds.
                int nDelay = mySetting._perConnDelay * 1000;
                int nPerConn = 0;
                int SMTPsvrNumber = 0;
                int LimitcountPerSession = 0;
                foreach (ListViewItem lvi in this.listViewAddress.CheckedItems)
                {
                    Application.DoEvents();
                    _cntQueued--;
                    if (CheckAddress(lvi))
                    { //only send when True

                        // The stop flag is checked both before and after the per-connection pause.
                        // A stop requested during the sleep is therefore honoured before the next
                        // send.
                        if (m_stop)
                        {
                            Stopped();
                            return;
                        }

                        // After _limitPerConn sends, the loop sleeps and then resets the counter.
                        // Example: with a limit of 50 and a delay of 3, the 51st eligible row
                        // waits 3000 ms before it is sent.
                        if (mySetting._ifLimitPerConn && (nPerConn >= mySetting._limitPerConn))
                        {
                            Log("Max emails per connection reaches. Delaying " + mySetting._perConnDelay + " second(s)...");
                            System.Threading.Thread.Sleep(nDelay);
                            nPerConn = 0;
                        }

                        if (m_stop)
                        {
                            Stopped();
                            return;
                        }

                        nPerConn++;
                        lvi.ImageIndex = (int)SendingStatus.Active;
                        lvi.SubItems[6].Text = "Start sending";
                        _cntActive++;

                        if (mySetting._ifSendviaMAPI)
                        {
                            SendViaMapi(lvi);
                        }
                        else
                        {
                            if (mySetting._ifSMTP)
                            {
                                EmailSender.SMTPServer x;

                                try
                                {
                                    x = mySetting.SMTPServers[SMTPsvrNumber];

                                    int Limitcount;
                                    // The cap for the current server is its own NrPerSession when
                                    // IfLimit is set. Otherwise it is the global _limitPerConn
                                    // when that is enabled, and 65520 when neither applies.
                                    // Example: global 100 with a server limit of 20 gives 20.
                                    Limitcount = (mySetting._ifLimitPerConn) ? mySetting._limitPerConn : 65520;

                                    Limitcount = (x.IfLimit) ? x.NrPerSession : Limitcount;

                                    // Rotates when the current server is disabled or its cap is
                                    // reached. The search runs forward from the next index for an
                                    // enabled server that has no limit or has NrPerSession above
                                    // 0. If none is found, it wraps to search from 0 up to the
                                    // current index. If still none qualifies, x stays the current
                                    // server and is used anyway.
                                    if ((!x.Enabled) || (LimitcountPerSession >= Limitcount))
                                    {
                                        LimitcountPerSession = 0;

                                        bool blnServersUnused;
                                        int NextSMTPsvrNumber;
                                        blnServersUnused = false;

                                        NextSMTPsvrNumber = SMTPsvrNumber + 1;
                                        while (NextSMTPsvrNumber < mySetting.SMTPServerCount()) //search from current count to end for an available server
                                        {
                                            if (mySetting.SMTPServers[NextSMTPsvrNumber].Enabled)
                                            {
                                                if (mySetting.SMTPServers[NextSMTPsvrNumber].IfLimit)
                                                {

                                                    if (mySetting.SMTPServers[NextSMTPsvrNumber].NrPerSession > 0)
                                                    {
                                                        Log(" SMTP server is Available 1");

                                                        blnServersUnused = true;
                                                        break;

                                                    }
                                                }
                                                else
                                                {
                                                    blnServersUnused = true;
                                                    break;
                                                }
                                            }

                                            NextSMTPsvrNumber++;

                                        }

                                        if (blnServersUnused)
                                        {
                                            // Example: servers 0, 1 and 2 with 1 disabled and 0
                                            // full; the forward search picks 2. When 2 later
                                            // fills, the forward search finds nothing and the wrap
                                            // picks 0.
                                            SMTPsvrNumber = NextSMTPsvrNumber;
                                            x = mySetting.SMTPServers[NextSMTPsvrNumber];
                                        }
                                        else
                                        {
                                            NextSMTPsvrNumber = 0;
                                            while (NextSMTPsvrNumber <= SMTPsvrNumber) //if not found. search from 0 to current count for a unused server
                                            {
                                                if (mySetting.SMTPServers[NextSMTPsvrNumber].Enabled)
                                                {
                                                    if (mySetting.SMTPServers[NextSMTPsvrNumber].IfLimit)
                                                    {

                                                        if (mySetting.SMTPServers[NextSMTPsvrNumber].NrPerSession > 0)
                                                        {
                                                            blnServersUnused = true;
                                                            break;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        blnServersUnused = true;
                                                        break;
                                                    }
                                                }

                                                NextSMTPsvrNumber++;
                                            }
                                            if (blnServersUnused)
                                            {
                                                SMTPsvrNumber = NextSMTPsvrNumber;
                                                x = mySetting.SMTPServers[NextSMTPsvrNumber];
                                            }
                                        }
                                    }




                                    SendViaSMTP(lvi, x);
                                    // Counts sends on the current server. The counter is reset to
                                    // 0 each time the rotation step runs.
                                    LimitcountPerSession++;
                                }
                                catch (Exception ex)
                                {
                                    // Any failure in server choice or sending shows the message,
                                    // starts backgroundWorkerGetList and ends the whole run. The
                                    // rows that remain are left unsent.
                                    MessageBox.Show(ex.Message);
                                    backgroundWorkerGetList.RunWorkerAsync();
                                    return;
                                }

                            } //mySetting._ifSMTP
                            else
                                if (mySetting._ifSendviaGMail)
                                {
                                    EmailSender.SSLSMTPServer x;
                                    try
                                    {
                                        // This branch indexes the SSL server list with the same
                                        // SMTPsvrNumber counter and repeats the rotation rules of
                                        // the plain SMTP branch.
                                        x = mySetting.SSSMTPServers[SMTPsvrNumber];

                                        int Limitcount;

                                        Limitcount = (mySetting._ifLimitPerConn) ? mySetting._limitPerConn : 65520;

                                        Limitcount = (x.IfLimit) ? x.NrPerSession : Limitcount;

                                        if ((!x.Enabled) || (LimitcountPerSession >= Limitcount))
                                        {
                                            LimitcountPerSession = 0;

                                            bool blnServersUnused;
                                            int NextSMTPsvrNumber;
                                            blnServersUnused = false;

                                            NextSMTPsvrNumber = SMTPsvrNumber + 1;
                                            while (NextSMTPsvrNumber < mySetting.SMTPServerCount()) //search from current count to end for an available server
                                            {
                                                if (mySetting.SSSMTPServers[NextSMTPsvrNumber].Enabled)
                                                {
                                                    if (mySetting.SSSMTPServers[NextSMTPsvrNumber].IfLimit)
                                                    {

                                                        if (mySetting.SSSMTPServers[NextSMTPsvrNumber].NrPerSession > 0)
                                                        {
                                                            Log(" GMail SMTP server is Available");
                                                            blnServersUnused = true;
                                                            break;

                                                        }
                                                    }
                                                    else
                                                    {
                                                        blnServersUnused = true;
                                                        break;
                                                    }
                                                }

                                                NextSMTPsvrNumber++;

                                            }

                                            if (blnServersUnused)
                                            {
                                                SMTPsvrNumber = NextSMTPsvrNumber;
                                                x = mySetting.SSSMTPServers[NextSMTPsvrNumber];
                                            }
                                            else
                                            {
                                                NextSMTPsvrNumber = 0;
                                                while (NextSMTPsvrNumber <= SMTPsvrNumber) //if not found. search from 0 to current count for a unused server
                                                {
                                                    if (mySetting.SSSMTPServers[NextSMTPsvrNumber].Enabled)
                                                    {
                                                        if (mySetting.SSSMTPServers[NextSMTPsvrNumber].IfLimit)
                                                        {

                                                            if (mySetting.SSSMTPServers[NextSMTPsvrNumber].NrPerSession > 0)
                                                            {
                                                                blnServersUnused = true;
                                                                break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            blnServersUnused = true;
                                                            break;
                                                        }
                                                    }

                                                    NextSMTPsvrNumber++;
                                                }
                                                if (blnServersUnused)
                                                {
                                                    SMTPsvrNumber = NextSMTPsvrNumber;
                                                    x = mySetting.SSSMTPServers[NextSMTPsvrNumber];
                                                }
                                            }
                                        }
                                        // The third argument is the 1-based position of this
                                        // message within the current server's session. Example:
                                        // the first send after a rotation passes 1.
                                        SendViaSMTPSSLorNormal(lvi, x, LimitcountPerSession + 1);
                                        LimitcountPerSession++;
                                        // Moves straight to the next row, skipping the rest of the
                                        // loop body for this item.
                                        continue;
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message);
                                        // On failure it shows the message, starts
                                        // backgroundWorkerSendViaGMail and ends the run.
                                        backgroundWorkerSendViaGMail.RunWorkerAsync();
                                        return;
                                    }
                                }
                                else if (mySetting._ifSendDirect)
                                {
                                    // Direct sending is used only when the MAPI, SMTP and SSL
                                    // flags are all off.
                                    SendViaDirect(lvi);
                                }

                        }
                    }
                }
                // Runs once after the loop, and only for MAPI. A stop or error that returns early
                // skips it.
                if (mySetting._ifSendviaMAPI)
                    SendViaMapiComplete();
            }
            catch (Exception ex)
            {
                // Errors outside the per-server handlers end the run and are only shown as a
                // message.
                MessageBox.Show(ex.Message);
            }


        }

    }
}
