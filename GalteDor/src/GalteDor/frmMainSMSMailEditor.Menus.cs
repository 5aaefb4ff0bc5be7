/*
 * Handles the main form's menu, toolbar and tab events. Switching tabs turns groups of editing and
 * recipient commands on or off, the View items jump between pages, and small list dialogs edit the
 * blacklists held in mySetting before SaveRecipientFieldsSettings stores them. Two import paths
 * feed recipients into listViewAddress through ImportAddr: a column-mapped import of delimited
 * text driven by an import wizard, and a regex scan that pulls addresses out of arbitrary text
 * files. Both share the progress popup, progressBarControl1 and the CancelImport flag. The cancel
 * button sets that flag, and the import loops poll it after Application.DoEvents. Help items
 * compare a local and an online update config and open support pages.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using EmailSender;

using SydeTia;


namespace GalteDor
{
	public partial class frmMainSMSMailEditor : System.Windows.Forms.Form
    {
        #region Using the Tab Control

        /// <summary>
        /// Runs whenever the outer tab changes and reconciles which commands fit the page now
        /// shown. Each case calls one Enable and one Disable helper (or both Disables), so neither
        /// command group is left in the state of the previous page.
        /// </summary>
        private void xtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            int iTabpage =  xtraTabControl1.SelectedTabPageIndex;
            switch(iTabpage)
            {
                // Page 0 is the editing page: editing commands and field insertion come on,
                // recipient commands go off, and the mail-content View entry is disabled.
                case 0:
                    {
                        this.menuView_Recipients.Enabled = true;
                        this.menuView_MailContent.Enabled = false;
                        this.menuView_Log.Enabled = true;
                        this.iToolInsertField.Enabled = true;
                        this.iEditSelectedRecipient.Enabled = false;
                        
                        EnableEmailEditingMenuItem();
                        DisableRecipientMenuItem();

                        //check for Preview Tab to regenerate the preview mail merge if current email has been modified
                        if(xtraTabControlEditor.SelectedTabPageIndex == 2)
                        {
                            
                            // The preview is only rebuilt when the inner editor is showing its
                            // preview page; otherwise it is left as it was.
                            GenerateTheMailMergePreview();
                        }

                        break;
                    }
                // Page 1 holds the recipient list: recipient commands and single-recipient editing
                // come on, editing commands go off, and all three View entries are enabled.
                case 1:
                    {
                        DisableEmailEditingMenuItem();
                        EnableRecipientMenuItem();

                        // Field insertion is enabled only in the page 0 branch, so it stays off
                        // here and on page 2.
                        this.iToolInsertField.Enabled = false;

                        this.menuView_Recipients.Enabled = true;
                        this.menuView_MailContent.Enabled = true;
                        this.menuView_Log.Enabled = true;
                        this.iEditSelectedRecipient.Enabled = true;

                        // The total is recomputed from listViewAddress each time this page is
                        // selected, so additions and deletions made elsewhere show up.
                        statusBarPanelTotalRecipients.Text = "Total Recipient(s): "+this.listViewAddress.Items.Count.ToString();

                        break;
                    }
                // Page 2 turns off both command groups, leaving only View navigation, and disables
                // the log View entry.
                case 2:
                    {
                        
                        DisableEmailEditingMenuItem();
                        DisableRecipientMenuItem();

                        this.menuView_Recipients.Enabled = true;
                        this.menuView_MailContent.Enabled = true;
                        this.menuView_Log.Enabled = false;
                        this.iToolInsertField.Enabled = false;

                        this.iEditSelectedRecipient.Enabled = false;
                        break;
                    }
            
                // Any other index leaves the menu state untouched.
                default:
                    break;
            }
        }

        /// <summary>
        /// Disables every editing-related command in one place. EnableEmailEditingMenuItem is its
        /// exact mirror, so an item added to one must be added to the other, or it will stay stuck
        /// in one state after a tab switch.
        /// </summary>
        private void DisableEmailEditingMenuItem()
        {
            this.menuComposeEmail_LoadEmail.Enabled = false;
            this.iUndo.Enabled = false;
            this.iRedo.Enabled = false;
            this.iClear.Enabled = false;
            this.iCopy.Enabled = false;
            this.iCut.Enabled = false;
            this.iPaste.Enabled = false;
            this.iSelectAll.Enabled = false;
            this.menuInsertFields.Enabled = false;
            this.menuInsert_Symbol.Enabled = false;             
            this.menuInsert_NamedAnchor.Enabled = false;
            this.iToolBox_ShowSenderInfoPanel.Enabled = false;
        }

        /// <summary>
        /// Mirror of DisableEmailEditingMenuItem, covering the same items in the same order.
        /// </summary>
        private void EnableEmailEditingMenuItem()
        {
            this.menuComposeEmail_LoadEmail.Enabled = true;
            this.iUndo.Enabled = true;
            this.iRedo.Enabled = true;
            this.iClear.Enabled = true;
            this.iCopy.Enabled = true;
            this.iCut.Enabled = true;
            this.iPaste.Enabled = true;
            this.iSelectAll.Enabled = true;
            this.menuInsertFields.Enabled = true;
            this.menuInsert_Symbol.Enabled = true;           
            this.menuInsert_NamedAnchor.Enabled = true;
            this.iToolBox_ShowSenderInfoPanel.Enabled = true;
        }

        /// <summary>
        /// Disables every recipient-list command. EnableRecipientMenuItem sets the same items to
        /// true, and the two lists must be kept identical.
        /// </summary>
        private void DisableRecipientMenuItem()
        {
            this.menuRecipients_CheckSelect.Enabled = false;
            this.menuRecipients_ContactProperties.Enabled = false;
            this.menuRecipients_DeleteSelectedEmail.Enabled = false;
            this.menuRecipients_ExportAllToFile.Enabled = false;
            this.menuRecipients_ExportSelectedToFile.Enabled = false;
            this.menuRecipients_Find.Enabled = false;
            this.menuRecipients_FindNext.Enabled = false;
            this.menuRecipients_InverseSelect.Enabled = false;

            this.menuRecipients_SelectAll.Enabled = false;
            this.menuRecipients_SelectBadEmail.Enabled = false;
            this.menuRecipients_SelectDuplicates.Enabled = false;
            this.menuRecipients_SelectFailed.Enabled = false;
            this.menuRecipients_SelectSent.Enabled = false;
            this.menuRecipients_SelectUnsent.Enabled = false;
            this.menuRecipients_UncheckSelect.Enabled = false;
        }

        /// <summary>
        /// Mirror of DisableRecipientMenuItem; only page 1 calls it.
        /// </summary>
        private void EnableRecipientMenuItem()
        {
            this.menuRecipients_CheckSelect.Enabled = true;
            this.menuRecipients_ContactProperties.Enabled = true;
            this.menuRecipients_DeleteSelectedEmail.Enabled = true;
            this.menuRecipients_ExportAllToFile.Enabled = true;
            this.menuRecipients_ExportSelectedToFile.Enabled = true;
            this.menuRecipients_Find.Enabled = true;
            this.menuRecipients_FindNext.Enabled = true;
            this.menuRecipients_InverseSelect.Enabled = true;

            this.menuRecipients_SelectAll.Enabled = true;
            this.menuRecipients_SelectBadEmail.Enabled = true;
            this.menuRecipients_SelectDuplicates.Enabled = true;
            this.menuRecipients_SelectFailed.Enabled = true;
            this.menuRecipients_SelectSent.Enabled = true;
            this.menuRecipients_SelectUnsent.Enabled = true;
            this.menuRecipients_UncheckSelect.Enabled = true;
        }

        #endregion

        #region View menu navigation

        /// <summary>
        /// Each View handler only changes the selected page of xtraTabControl1.
        /// </summary>
        private void menuView_Recipients_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            xtraTabControl1.SelectedTabPage = xtraTabPageRecipients;
        }

        private void menuView_MailContent_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            xtraTabControl1.SelectedTabPage = xtraTabPageMailContent;
        }

        private void menuView_Log_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            xtraTabControl1.SelectedTabPage = xtraTabPageLog;
        }
        #endregion

        #region Mailing list option

        /// <summary>
        /// Edits mySetting.emailBlackList through a FrmListSMS text dialog. The current entries are
        /// written into textBox1, and on OK the stored list is cleared and rebuilt from the
        /// dialog's m_textArray, then saved. The three handlers below repeat this pattern for
        /// nameBlackList, domainBlackList and noSendList.
        /// </summary>
        private void menuView_EmailBlackList_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EmailSender.FrmListSMS listForm = new FrmListSMS();
            listForm.Text = "SMS BlackList";
            listForm.label1.Text = "When sending SMS, SMS addresses list here will be ignored.";
            foreach(string array in mySetting.emailBlackList)
            {
                // Each entry is followed by CRLF, so the entries a and b give the text a, CRLF, b,
                // CRLF, and the box ends with a line break.
                listForm.textBox1.Text = listForm.textBox1.Text + array + "\r\n";
            }    
            if(listForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //clear the array that contains the info
                mySetting.emailBlackList.Clear();
                // The stored list is already empty here. It is refilled from m_textArray only when
                // MASS_MAILING_NEWS_CURRENT_VERSION is non-zero; for zero the user is offered the
                // upgrade page instead.
                if(MASS_MAILING_NEWS_CURRENT_VERSION != 0)
                {
                    foreach(string arr in listForm.m_textArray)
                    {
                        mySetting.emailBlackList.Add(arr);
                    }
                }
                else
                {
                    if(MessageBox.Show(this,"This features is available only on non Free Editions. Would you like to upgrade now?", "Feature not available", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        SydeTia.WebLink.Open("http://www.softvendor.example/shop/products.php");
                    } 
                }
                // Runs on every OK, whichever branch ran, so the list as it now stands is written
                // out.
                SaveRecipientFieldsSettings();
            }     
        }

        /// <summary>
        /// Same clear, refill and save flow as the handler above, applied to
        /// mySetting.nameBlackList.
        /// </summary>
        private void menuView_NameBlackList_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EmailSender.FrmListSMS listForm = new FrmListSMS();
            listForm.Text = "Name BlackList";
            listForm.label1.Text = "When sending SMS, if the name part of the SMS address in the list, will be ignored.";
            foreach(string array in mySetting.nameBlackList)
            {
                listForm.textBox1.Text = listForm.textBox1.Text + array + "\r\n";
            }    
            if(listForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //clear the array that contains the info
                mySetting.nameBlackList.Clear();
                if(MASS_MAILING_NEWS_CURRENT_VERSION != 0)
                {
                    foreach(string arr in listForm.m_textArray)
                    {
                        mySetting.nameBlackList.Add(arr);
                    }
                }
                else
                {
                    if(MessageBox.Show(this,"This features is available only on non Free Editions. Would you like to upgrade now?", "Feature not available", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        SydeTia.WebLink.Open("http://www.softvendor.example/shop/products.php");
                    } 
                }
                SaveRecipientFieldsSettings();
            }     
        }

        /// <summary>
        /// Same flow, applied to mySetting.domainBlackList.
        /// </summary>
        private void menuView_DomainBlackList_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EmailSender.FrmListSMS listForm = new FrmListSMS();
            listForm.Text = "Domain BlackList";
            listForm.label1.Text = "When sending SMS, if the domain part of the SMS address in the list, will be ignored.";
            foreach(string array in mySetting.domainBlackList)
            {
                listForm.textBox1.Text = listForm.textBox1.Text + array + "\r\n";
            }    
            if(listForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //clear the array that contains the info
                mySetting.domainBlackList.Clear();
                if(MASS_MAILING_NEWS_CURRENT_VERSION != 0)
                {
                    foreach(string arr in listForm.m_textArray)
                    {
                        mySetting.domainBlackList.Add(arr);
                    }
                }
                else
                {
                    if(MessageBox.Show(this,"This features is available only on non Free Editions. Would you like to upgrade now?", "Feature not available", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        SydeTia.WebLink.Open("http://www.softvendor.example/shop/products.php");
                    } 
                }
                SaveRecipientFieldsSettings();
            }     
        }

        /// <summary>
        /// Same flow, applied to mySetting.noSendList.
        /// </summary>
        private void menuView_NoSendList_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EmailSender.FrmListSMS listForm = new FrmListSMS();
            listForm.Text = "Email No-Send List";
            listForm.label1.Text = "When sending SMS, SMS addresses list here will be ignored.";
            foreach(string array in mySetting.noSendList)
            {
                listForm.textBox1.Text = listForm.textBox1.Text + array + "\r\n";
            }    
            if(listForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //clear the array that contains the info
                mySetting.noSendList.Clear();
                if(MASS_MAILING_NEWS_CURRENT_VERSION != 0)
                {
                    foreach(string arr in listForm.m_textArray)
                    {
                        mySetting.noSendList.Add(arr);
                    }
                }
                else
                {
                    if(MessageBox.Show(this,"This features is available only on non Free Editions. Would you like to upgrade now?", "Feature not available", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        SydeTia.WebLink.Open("http://www.softvendor.example/shop/products.php");
                    } 
                }
                SaveRecipientFieldsSettings();
            }
        }

        /// <summary>
        /// Opens the options dialog on its tab index 1. LoadSettings runs only on OK, so the form
        /// rereads its settings only after the dialog is accepted.
        /// </summary>
        private void menuTools_Options_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EmailSender.smsFrmOptions frm = new smsFrmOptions(MASS_MAILING_NEWS_CURRENT_VERSION);
            frm.tabControlOptions.SelectedIndex = 1;
            if(frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                LoadSettings();
            }
        }
		#endregion

        #region MenuFile Item Click

        /// <summary>
        /// Forwards to mnuFileOpen_ItemClick with a null sender and the same event args.
        /// </summary>
        private void iOpen_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            mnuFileOpen_ItemClick(null, e);
        }

        #endregion

        #region Importing recipients from file

        /// <summary>
        /// Copies the worker's reported percentage into progressBarControl1. When the worker is
        /// started from the UI thread, BackgroundWorker raises ProgressChanged on that thread, so
        /// the control can be set directly.
        /// </summary>
        private void backgroundWorkerImportExternalText_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            progressBarControl1.EditValue = e.ProgressPercentage;
        }

        private void backgroundWorkerImportExternalText_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// Only raises CancelImport. The import loops notice it on their next pass, after
        /// Application.DoEvents has let this click be processed.
        /// </summary>
        private void ButtonCancelOperation_Click(object sender, System.EventArgs e)
        {
            CancelImport = true;
        }
        #endregion
		
		#region Importing portion

        /// <summary>
        /// Imports recipients from a delimited file. The wizard maps file columns to contact
        /// fields, each row of its Stocks table becomes a set of field values passed to ImportAddr,
        /// and the whole list is then scanned for duplicate addresses, which the user may delete.
        /// The summary and status bar update also run when the file dialog is cancelled, with both
        /// counts at 0.
        /// </summary>
        private void menuRecipients_ImportFile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Application.DoEvents();
            // recordCounter counts only rows that ImportAddr accepted; duplicateCounter is filled
            // after the loop from the selection made by the duplicate scan.
            int recordCounter = 0 ;
            int duplicateCounter = 0;
            openFileDialog2.Filter = "Text files(*.txt)|*.txt|Comma Separated Values(*.csv)|*.csv|All Files(*)|*";
   
            if(this.openFileDialog2.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Application.DoEvents();
                statusBarPanelStatus.Text = "Busy";
                xtraTabControl1.SelectedTabPageIndex = 1;
                LoadSettings();
                // _addressIndex is emptied here and rebuilt by the duplicate scan after the
                // import.
                _addressIndex.Clear();
                SydeTia.FrmTextDataProvider importWizard = new SydeTia.FrmTextDataProvider(); 
                importWizard.txtCSVFilePath.Text = openFileDialog2.FileName;

                if(importWizard.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Reset before the loop so that a cancel left over from an earlier import does
                    // not stop this one at once.
                    CancelImport = false;

                    popupContainerControl1.Show();
                    try
                    {
                        // The loop makes one extra pass, with i equal to the row count, only to
                        // hide the popup and break. With an empty table it breaks at once, before
                        // any division by rowsToImport.
                        rowsToImport = importWizard.DataSetFileImport.Tables["Stocks"].Rows.Count;
                        for(int i = 0; i <= rowsToImport; i++)
                        {
                            //if we successfully reach the end of the file, exit this loop
                            if(i == rowsToImport)
                            {
                                popupContainerControl1.Hide();
                                break;
                            }
                            //if we reach the max before file end, stop here
                            if(MaximunContactPerVersion())
                            {
                                // Once MaximunContactPerVersion reports the limit, the counts so
                                // far are shown and the method returns from inside the loop.
                                MessageBox.Show(recordCounter + " record(s) imported." + duplicateCounter + " duplicates found.", mOldFormTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                statusBarPanelMsg.Text = recordCounter + " record(s) imported.  ";
                                statusBarPanelStatus.Text = "Ready";
                                statusBarPanelTotalRecipients.Text = "Total Recipients: " + this.listViewAddress.Items.Count.ToString();
                                statusBarPanelTotal.Text = "Total: " + this.listViewAddress.Items.Count.ToString();
                                return;
                            }
                                // Every field starts empty, so fields the wizard left unmapped
                                // reach ImportAddr as empty strings.
                                string cEmail = "";
                                string cTitle = "";
                                string cContactName = "";
                                string cJobTitle = "";
                                string cCompany = "";
                                string cMemo = "";
                                string cFirstName = "";
                                string cLastName = "";
                                string cNickName = "";
                                string cGroupClassification = "";
                                string cHomePhone = "";
                                string cPhone = "";
                                string cExtension = "";
                                string cFax = "";
                                string cMobile = "";
                                string cOtherPhone = "";
                                string cAddress = "";
                                string cCity = "";
                                string cState = "";
                                string cZipCode = "";
                                string cCountry = "";
                                string cWebSite = "";

                                // rField = current column
                                for(int rField=0; rField < importWizard.DataSetFileImport.Tables["Stocks"].Columns.Count; rField++)
                                {
                                    // Column names are trimmed before they are compared with the
                                    // wizard's mapped names. The tests are independent ifs, so a
                                    // column mapped to several fields fills each of them, and if
                                    // two columns share a mapped name the later column's value
                                    // wins.
                                    string columnName =importWizard.DataSetFileImport.Tables["Stocks"].Columns[rField].ColumnName.Trim();
                                    // ToString turns a DBNull cell into an empty string, so
                                    // missing values need no special case.
                                    string cellDataValue = importWizard.DataSetFileImport.Tables["Stocks"].Rows[i].ItemArray.GetValue(rField).ToString();
                                    
                                    if(columnName == importWizard.Email)
                                    {
                                        cEmail = cellDataValue;
                                    }
                                    if(columnName == importWizard.Title)
                                    {
                                        cTitle = cellDataValue;
                                    }
                                    if(columnName == importWizard.ContactName)
                                    {
                                        cContactName = cellDataValue;
                                    }
                                    if(columnName == importWizard.JobTitle)
                                    {
                                        cJobTitle = cellDataValue;
                                    }
                                    if(columnName == importWizard.Company)
                                    {
                                        cCompany = cellDataValue;
                                    }
                                    if(columnName == importWizard.Memo)
                                    {
                                        cMemo = cellDataValue;
                                    }
                                    if(columnName == importWizard.FirstName)
                                    {
                                        cFirstName = cellDataValue;
                                    }
                                    if(columnName == importWizard.LastName)
                                    {
                                        cLastName = cellDataValue;
                                    }
                                    if(columnName == importWizard.NickName)
                                    {
                                        cNickName = cellDataValue;
                                    }
                                    if(columnName == importWizard.GroupClassification)
                                    {
                                        cGroupClassification = cellDataValue;
                                    }
                                    if(columnName == importWizard.HomePhone)
                                    {
                                        cHomePhone = cellDataValue;
                                    }
                                    if(columnName == importWizard.Phone)
                                    {
                                        cPhone = cellDataValue;
                                    }
                                    if(columnName == importWizard.Extension)
                                    {
                                        cExtension = cellDataValue;
                                    }
                                    if(columnName == importWizard.Fax)
                                    {
                                        cFax = cellDataValue;
                                    }
                                    if(columnName == importWizard.Mobile)
                                    {
                                        cMobile = cellDataValue;
                                    }
                                    if(columnName == importWizard.OtherPhone)
                                    {
                                        cOtherPhone = cellDataValue;
                                    }
                                    if(columnName == importWizard.Address)
                                    {
                                        cAddress = cellDataValue;
                                    }
                                    if(columnName == importWizard.City)
                                    {
                                        cCity = cellDataValue;
                                    }
                                    if(columnName == importWizard.State)
                                    {
                                        cState = cellDataValue;
                                    }
                                    if(columnName == importWizard.ZipCode)
                                    {
                                        cZipCode = cellDataValue;
                                    }
                                    if(columnName == importWizard.Country)
                                    {
                                        cCountry = cellDataValue;
                                    }
                                    if(columnName == importWizard.WebSite)
                                    {
                                        cWebSite = cellDataValue;
                                    }
                                }

                                // The log line is written before the import attempt, so rejected
                                // addresses are logged too.
                                Log("Parsing: " + cEmail);
                                // The 22 arguments follow a fixed positional order, from email
                                // through web site, that must match ImportAddr's parameters. Its
                                // return value decides whether the row counts as imported.
                                if(ImportAddr(cEmail, cTitle, cContactName, cJobTitle, cCompany, cMemo, cFirstName, cLastName, cNickName, cGroupClassification, cHomePhone, cPhone, cExtension, cFax, cMobile, cOtherPhone, cAddress, cCity, cState, cZipCode, cCountry, cWebSite))
                                {
                                    recordCounter++;
                                }

                                // Integer percentage of rows done before this one. With 250 rows,
                                // index 125 gives 125*100/250 = 50, and the last row, 249, gives
                                // 99, so the bar never reaches 100 in this loop.
                                progressBarControl1.EditValue = (((i) * 100) / rowsToImport);

                                    // DoEvents lets the popup repaint and lets a cancel click set
                                    // CancelImport before it is checked below.
                                    Application.DoEvents();
								if(CancelImport == true)
								{
									// Answering Yes resets the bar, hides the popup and returns
									// without the duplicate scan or summary. Answering No clears
									// the flag so the loop resumes with the next row.
									if(System.Windows.Forms.MessageBox.Show("","",MessageBoxButtons.YesNo) == DialogResult.Yes)
									{
										progressBarControl1.EditValue = 0;
                                        popupContainerControl1.Hide();
										return;
									}
									else
									{
										CancelImport = false;
									}
								}
						}// loop through each recipient
					}
					catch(Exception ex)
					{
                        // if an error occured while reading the file, reset the progressbar, close the popup and show an error message
						progressBarControl1.EditValue = 0;
						// An exception anywhere in the loop ends the import but falls through to
						// the duplicate scan and summary, so rows imported before it stay in the
						// list.
						popupContainerControl1.Hide();
						MessageBox.Show(this, "It's possible that you need to import your recipients again. Make sure that all steps are completed.", "Error", MessageBoxButtons.OK,  MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
					}

				}

				// Also reached when the wizard is cancelled, so the duplicate scan and summary run
				// even when nothing was imported.
				popupContainerControl1.Hide();
				this.Focus();
                //check for duplicate
                _addressIndex.Clear();
                // Rebuilds _addressIndex from the whole list, keyed by the item text. The first
                // item with a given text is indexed and deselected, and every later one is
                // selected. For example, items a, b, a, a leave the last two selected, so
                // duplicateCounter becomes 2. Duplicates that were in the list before this import
                // are counted as well.
                foreach(System.Windows.Forms.ListViewItem itm in listViewAddress.Items)
                {
                    if(_addressIndex.ContainsKey(itm.Text))
                    {
                        itm.Selected = true;
                    }
                    else
                    {
                        itm.Selected = false;
                        _addressIndex.Add(itm.Text, itm.Index);
                    }
                }

                // Counted before any deletion, so the summary reports the duplicates found even if
                // the user keeps them.
                duplicateCounter = this.listViewAddress.SelectedItems.Count;
				if(duplicateCounter !=0 )
				{
					if(System.Windows.Forms.MessageBox.Show(this, "Would you like to delete the selected duplicates?", "Delete duplicates", MessageBoxButtons.YesNo,  MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 )== DialogResult.Yes)
					{
						// Removes the selected items, which here are exactly the later copies, so
						// the first occurrence of each address stays.
						DeleteTheSelectedRecipientsNoConfirm();
					}
				}
                MessageBox.Show(recordCounter + " record(s) imported." + duplicateCounter + " duplicates found.", mOldFormTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                statusBarPanelMsg.Text = recordCounter + " record(s) imported.  ";
                statusBarPanelStatus.Text = "Ready";
                statusBarPanelTotalRecipients.Text = "Total Recipients: " + this.listViewAddress.Items.Count.ToString();
                statusBarPanelTotal.Text = "Total: " + this.listViewAddress.Items.Count.ToString();
			}// file open
            else
            {
                // The file dialog was cancelled, so both counters are still 0 and the message
                // reports zero records.
                MessageBox.Show(recordCounter + " record(s) imported." + duplicateCounter + " duplicates found.", mOldFormTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                statusBarPanelMsg.Text = recordCounter + " record(s) imported.  ";
                statusBarPanelStatus.Text = "Ready";
                statusBarPanelTotalRecipients.Text = "Total Recipients: " + this.listViewAddress.Items.Count.ToString();
                statusBarPanelTotal.Text = "Total: " + this.listViewAddress.Items.Count.ToString();
            }
        }

        /// <summary>
        /// Removes whatever is selected, without asking, and marks the form dirty through IfDirty.
        /// Callers must set the selection first, as the duplicate scan does.
        /// </summary>
        private void DeleteTheSelectedRecipientsNoConfirm()
        {
            foreach(ListViewItem item in this.listViewAddress.SelectedItems)
            {
                item.Remove();
            }
            IfDirty = true;
        }

        #endregion

        #region Control the view of the Sender Info Panel

        /// <summary>
        /// Toggles the sender panel and swaps the menu caption. The two captions are stored in the
        /// item's AccessibleDescription, used while the panel is hidden, and AccessibleName, used
        /// while it is visible, so changing those properties changes the menu text.
        /// </summary>
        private void iToolBox_ShowSenderInfoPanel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if(panelControlSenderInfo.Visible == true)
            {
                panelControlSenderInfo.Visible = false;
                iToolBox_ShowSenderInfoPanel.Caption = iToolBox_ShowSenderInfoPanel.AccessibleDescription;// "Show Sender info Panel";
            }
            else 
            {
                panelControlSenderInfo.Visible = true;
                iToolBox_ShowSenderInfoPanel.Caption = iToolBox_ShowSenderInfoPanel.AccessibleName;// "Hide Sender info Panel";
            }
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
        }
        #endregion

        #region Extract Email From Txt File

        /// <summary>
        /// Pulls addresses out of free text. Each chosen file is handed to EmailExtractor and the
        /// accepted counts are summed. An exception shows its full text and skips the remaining
        /// files, but the status bar is still updated with the count so far.
        /// </summary>
        private void menuRecipients_ExtractionEmailFromTxt_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Application.DoEvents();
            LoadSettings();
            openFileDialog2.Filter = "Email address only(*.txt)|*.txt|All Files(*)|*";
            openFileDialog2.FilterIndex= 1; //EmailAddressesOnlyfilter

            if(this.openFileDialog2.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
				int recordCounter = 0;	
				statusBarPanelStatus.Text = "Busy";
				try
				{
					// FileNames holds every selected file when the dialog allows multiple
					// selection, and otherwise just the one.
					foreach(string fileName in openFileDialog2.FileNames)
					{
						xtraTabControl1.SelectedTabPageIndex = 1;
						recordCounter += EmailExtractor(fileName);
					}
					MessageBox.Show(recordCounter + " record(s) imported.", mOldFormTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

                statusBarPanelMsg.Text = recordCounter + " record(s) imported.  ";
                statusBarPanelStatus.Text = "Ready";
                statusBarPanelTotalRecipients.Text = "Total Recipients: " + this.listViewAddress.Items.Count.ToString();
                statusBarPanelTotal.Text = "Total: " + this.listViewAddress.Items.Count.ToString();
            }
        }

        /// <summary>
        /// Returns how many addresses from file fn ImportAddr accepted. LoadAddressIndex runs at
        /// the start, and UnloadAddressIndex runs on each of the three exits (end of matches,
        /// contact limit, cancel), so any new exit must call it too. CancelImport is reset here so
        /// an earlier cancel does not abort this file.
        /// </summary>
        private int EmailExtractor(string fn)
        {
            LoadAddressIndex();
            CancelImport = false;
            int recordCounter = 0;

            // The FileStream is handed to the StreamReader, and disposing the reader at the end of
            // the using block closes the stream as well.
            FileStream fs = new FileStream(fn, FileMode.Open, FileAccess.Read);
            using(StreamReader aReader =  new StreamReader(fs))
            {
                // The whole file is read into memory and matched in one pass. Matches keep their
                // order in the file, and an address repeated in the text yields one match per
                // occurrence.
                string aInput =  aReader.ReadToEnd();
                MatchCollection mc = Regex.Matches(aInput, "([a-zA-Z0-9_\\-\\.]+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([a-zA-Z0-9\\-]+\\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})",RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
                int nbOfEmailExtracted = mc.Count;
                progressBarControl1.EditValue = 0;
                popupContainerControl1.Show();
                // Same extra-pass loop shape as the delimited import: the pass with i equal to the
                // match count breaks, and zero matches break before any division.
                for(int i = 0; i <= nbOfEmailExtracted; i++)
                {
                    //if we successfully reach the end of the file, exit this loop
                    if(i == nbOfEmailExtracted)
                    {
                        break;
                    }
                    //if we reach the max before file end, exit this loop
                    if(MaximunContactPerVersion())
                    {
                        aReader.Close();
                        popupContainerControl1.Hide();
                        UnloadAddressIndex();
                        return recordCounter;
                    }
                    // read each email address in the file
                    Log("Parsing: " + mc[i].Value);
                    if(ImportAddr(mc[i].Value,"","","","","","","","","","","","","","","","","","","","",""))
                    {
                        recordCounter++;
                    }
                    // With 40 matches, i = 10 gives 10*100/40 = 25.
                    progressBarControl1.EditValue = (((i) * 100) / nbOfEmailExtracted);
                    //check for cancel action
                    Application.DoEvents();
                    // Unlike the delimited import, a cancel here stops at once without asking, and
                    // the addresses already added stay in the list.
                    if(CancelImport == true)
                    {
                        aReader.Close();
                        popupContainerControl1.Hide();
                        UnloadAddressIndex();
                        return recordCounter;
                    }
                }// loop through each recipient
                aReader.Close();
                popupContainerControl1.Hide();
            }// file open
            UnloadAddressIndex();
            return  recordCounter;
        }

        /// <summary>
        /// Refreshes the total on every selection change; the text shows the item count, not the
        /// number of selected items.
        /// </summary>
        private void listViewAddress_ItemSelectionChanged(object sender, System.Windows.Forms.ListViewItemSelectionChangedEventArgs e)
        {
            statusBarPanelTotalRecipients.Text = "Total Recipients: " + this.listViewAddress.Items.Count.ToString();
        }

        /// <summary>
        /// Same as the options handler above, but opens the dialog on its tab index 2.
        /// </summary>
        private void menuRecipients_ImportTxtOption_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EmailSender.smsFrmOptions frm = new smsFrmOptions(MASS_MAILING_NEWS_CURRENT_VERSION);
            frm.tabControlOptions.SelectedIndex = 2;
            if(frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                LoadSettings();
            }
        }
        #endregion

		#region Help Menu

        /// <summary>
        /// Compares the version in a downloaded update config with the one in the local copy under
        /// Application.StartupPath, and offers to download the newer installer. System.Version
        /// compares part by part as numbers, so 1.2.10 counts as newer than 1.2.9, which a string
        /// comparison would get wrong. Both strings must be in major.minor[.build[.revision]] form
        /// for the constructor to accept them.
        /// </summary>
        private void menuHelp_CheckForUpdate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Application.DoEvents();
            //do online auto update
            QUARITIXAutoUpdater.AutoUpdateConfig config = new QUARITIXAutoUpdater.AutoUpdateConfig();

            //check if the online downloadable app version is higher than current software version
            if(config.LoadConfig("http://www.softvendor.example/QUARITIXAppUpdaters/QUARITIXBulkSMSFrompcUpdateVersion2007v1.xml",null, null,null, false))
            {
                string downloadableVersion = config.AvailableVersion;
                string filePath = Application.StartupPath + "\\QUARITIXBulkSMSFrompcUpdateVersion2007v1.xml";
                if(config.LoadLocalConfig(filePath))
                {
                    string currentVersion = config.AppCurrentVersion;
                    //version comparaison
                    Version current = new Version(currentVersion);
                    Version downloadable = new Version(downloadableVersion);
                    if(current < downloadable)
                    {
                        //Ask for a new download
                        if(System.Windows.Forms.MessageBox.Show(this, "New Updates are available. Would like to download them now?", "New Updates", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question,System.Windows.Forms.MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            saveFileDialog2.Filter = "VeltaRa File(*.exe)|*.exe";
                            // The default file name joins Application.ProductName and the
                            // available version; for example, a product name App and version 2.1
                            // give App2.1.exe.
                            saveFileDialog2.FileName = Application.ProductName + downloadableVersion + ".exe";

                            if(saveFileDialog2.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                //do a click to download link
                                QUARITIX.Downloader.SingleDownloaderForm frm = new QUARITIX.Downloader.SingleDownloaderForm(config.ManualDownloader, this.saveFileDialog2.FileName);
                                // Shown modeless with this form as owner, so the main form stays
                                // usable while the downloader form, given config.ManualDownloader
                                // and the chosen path, is open.
                                frm.Show(this);
                            }
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(this, "No Updates are available. Check again in one week or visite our Web site for News about updates.", "No Updates", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    }
                }
            }
            else
            {
                // LoadConfig returning false, whatever the cause, is reported to the user as the
                // servers being unreachable.
                System.Windows.Forms.MessageBox.Show(this, "Ours servers are not available for now. Please make sure you are connected to the Internet and try again.", "No Updates", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            }
        }
        #endregion

        #region Help Menu Online Assistance

        /// <summary>
        /// The feedback and help items open the same support page through WebLink.Open; the two
        /// items below open the FAQ page and its online user-guide category.
        /// </summary>
        private void iHelp_SendFeedback_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SydeTia.WebLink.Open("http://www.softvendor.example/shop/support.php");
        }

        private void iHelp_Help_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SydeTia.WebLink.Open("http://www.softvendor.example/shop/support.php");
        }

        private void iHelpFAQ_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SydeTia.WebLink.Open("http://www.productsite.example/FAQ/");
        }

        private void iOnlineHelp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SydeTia.WebLink.Open("http://www.productsite.example/FAQ/categories/Online-User-Guide/");
        }
		#endregion
		
	
    }
}
