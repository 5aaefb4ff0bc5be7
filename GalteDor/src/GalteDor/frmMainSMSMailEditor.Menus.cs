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

        private void xtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            int iTabpage =  xtraTabControl1.SelectedTabPageIndex;
            switch(iTabpage)
            {
                case 0:
                    {
                        this.menuView_Recipients.Enabled = true;
                        this.menuView_MAilConttent.Enabled = false;
                        this.menuView_Log.Enabled = true;
                        this.iToolInsertField.Enabled = true;
                        this.iEditSelectedRecipient.Enabled = false;
                        
                        EnableEmailEditingMenuItem();
                        UnableRecipientMenuItem();

                        //check for Preview Tab to regenerate the preview mail merge if current email has been modified
                        if(xtraTabControlEditor.SelectedTabPageIndex == 2)
                        {
                            
                            GenerateTheMailMergePreview();
                        }

                        break;
                    }
                case 1:
                    {
                        UnableEmailEditingMenuItem();
                        EnableRecipientMenuItem();

                        this.iToolInsertField.Enabled = false;

                        this.menuView_Recipients.Enabled = true;
                        this.menuView_MAilConttent.Enabled = true;
                        this.menuView_Log.Enabled = true;
                        this.iEditSelectedRecipient.Enabled = true;

                        statusBarPanelTotalRecipients.Text = "Total Recipient(s): "+this.listViewAddress.Items.Count.ToString();

                        break;
                    }
                case 2:
                    {
                        
                        UnableEmailEditingMenuItem();
                        UnableRecipientMenuItem();

                        this.menuView_Recipients.Enabled = true;
                        this.menuView_MAilConttent.Enabled = true;
                        this.menuView_Log.Enabled = false;
                        this.iToolInsertField.Enabled = false;

                        this.iEditSelectedRecipient.Enabled = false;
                        break;
                    }
            
                default:
                    break;
            }
        }

        private void UnableEmailEditingMenuItem()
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
            this.MenuInser_Symbol.Enabled = false;             
            this.menuInsert_NamedAnchor.Enabled = false;
            this.iToolBox_ShowSenderInfoPanel.Enabled = false;
        }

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
            this.MenuInser_Symbol.Enabled = true;           
            this.menuInsert_NamedAnchor.Enabled = true;
            this.iToolBox_ShowSenderInfoPanel.Enabled = true;
        }

        private void UnableRecipientMenuItem()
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

        #region Function use to navigate in the software version >2006

        private void menuView_Recipients_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            xtraTabControl1.SelectedTabPage = xtraTabPageRecipients;
        }

        private void menuView_MAilConttent_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            xtraTabControl1.SelectedTabPage = xtraTabPageMailContent;
        }

        private void menuView_Log_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            xtraTabControl1.SelectedTabPage = xtraTabPageLog;
        }
        #endregion

        #region Mailing list option

        private void menuView_EmailBlackList_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EmailSender.FrmListSMS formBlackList = new FrmListSMS();
            formBlackList.Text = "SMS BlackList";
            formBlackList.label1.Text = "When sending SMS, SMS addresses list here will be ignored.";
            foreach(string array in mySetting.emailBlackList)
            {
                formBlackList.textBox1.Text = formBlackList.textBox1.Text + array + "\r\n";
            }    
            if(formBlackList.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //clear the array that contains the info
                mySetting.emailBlackList.Clear();
                if(MASS_MAILING_NEWS_CURRENT_VERSION != 0)
                {
                    foreach(string arr in formBlackList.m_textArray)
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
                SaveRecipientFieldsSettings();
            }     
        }

        private void menuView_NameBlackList_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EmailSender.FrmListSMS formBlackList = new FrmListSMS();
            formBlackList.Text = "Name BlackList";
            formBlackList.label1.Text = "When sending SMS, if the name part of the SMS address in the list, will be ignored.";
            foreach(string array in mySetting.nameBlackList)
            {
                formBlackList.textBox1.Text = formBlackList.textBox1.Text + array + "\r\n";
            }    
            if(formBlackList.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //clear the array that contains the info
                mySetting.nameBlackList.Clear();
                if(MASS_MAILING_NEWS_CURRENT_VERSION != 0)
                {
                    foreach(string arr in formBlackList.m_textArray)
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

        private void menuView_DomainBlackList_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EmailSender.FrmListSMS formBlackList = new FrmListSMS();
            formBlackList.Text = "Domain BlackList";
            formBlackList.label1.Text = "When sending SMS, if the domain part of the SMS address in the list, will be ignored.";
            foreach(string array in mySetting.domainBlackList)
            {
                formBlackList.textBox1.Text = formBlackList.textBox1.Text + array + "\r\n";
            }    
            if(formBlackList.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //clear the array that contains the info
                mySetting.domainBlackList.Clear();
                if(MASS_MAILING_NEWS_CURRENT_VERSION != 0)
                {
                    foreach(string arr in formBlackList.m_textArray)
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

        private void menuView_NoSendList_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EmailSender.FrmListSMS formBlackList = new FrmListSMS();
            formBlackList.Text = "Email No-Send List";
            formBlackList.label1.Text = "When sending SMS, SMS addresses list here will be ignored.";
            foreach(string array in mySetting.noSendList)
            {
                formBlackList.textBox1.Text = formBlackList.textBox1.Text + array + "\r\n";
            }    
            if(formBlackList.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //clear the array that contains the info
                mySetting.noSendList.Clear();
                if(MASS_MAILING_NEWS_CURRENT_VERSION != 0)
                {
                    foreach(string arr in formBlackList.m_textArray)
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

        private void barButtonItem19_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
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

        private void iOpen_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            mnuFileOpen_ItemClick(null, e);
        }

        #endregion

        #region Importing recipients from file

        private void backgroundWorkerImportExternalText_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            progressBarControl1.EditValue = e.ProgressPercentage;
        }

        private void backgroundWorkerImportExternalText_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
        }

        private void ButtonCancelOperation_Click(object sender, System.EventArgs e)
        {
            CancelImport = true;
        }
        #endregion
		
		#region Importing portion

        private void menuRecipients_ImportFIle_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Application.DoEvents();
            int recordCounter = 0 ;
            int duplicateCounter = 0;
            openFileDialog2.Filter = "Text files(*.txt)|*.txt|Comma Separated Values(*.csv)|*.csv|All Files(*)|*";
   
            if(this.openFileDialog2.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Application.DoEvents();
                statusBarPanelStatus.Text = "Busy";
                xtraTabControl1.SelectedTabPageIndex = 1;
                LoadSettings();
                _ht.Clear();
                SydeTia.FrmTextDataProvider frmforms = new SydeTia.FrmTextDataProvider(); 
                frmforms.txtCSVFilePath.Text = openFileDialog2.FileName;

                if(frmforms.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    CancelImport = false;
                    System.Windows.Forms.ListViewItem lstViewItem = new ListViewItem();

                    popupContainerControl1.Show();
                    try
                    {
                        NombredeContactAImporter = frmforms.DataSetFileImport.Tables["Stocks"].Rows.Count;
                        for(int i = 0; i <= NombredeContactAImporter; i++)
                        {
                            //if we successfully reach the end of the file, exit this loop
                            if(i == NombredeContactAImporter)
                            {
                                popupContainerControl1.Hide();
                                break;
                            }
                            //if we reach the max before file end, stop here
                            if(MaximunContactPerVersion())
                            {
                                MessageBox.Show(recordCounter + " record(s) imported." + duplicateCounter + " duplicates found.", mOldFormTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                statusBarPanelMsg.Text = recordCounter + " record(s) imported.  ";
                                statusBarPanelStatus.Text = "Ready";
                                statusBarPanelTotalRecipients.Text = "Total Recipients: " + this.listViewAddress.Items.Count.ToString();
                                statusBarPanelTotal.Text = "Total: " + this.listViewAddress.Items.Count.ToString();
                                return;
                            }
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
                                for(int rField=0; rField < frmforms.DataSetFileImport.Tables["Stocks"].Columns.Count; rField++)
                                {
                                    string columnName =frmforms.DataSetFileImport.Tables["Stocks"].Columns[rField].ColumnName.Trim();
                                    string cellDataValue = frmforms.DataSetFileImport.Tables["Stocks"].Rows[i].ItemArray.GetValue(rField).ToString();
                                    
                                    if(columnName == frmforms.Email)
                                    {
                                        cEmail = cellDataValue;
                                    }
                                    if(columnName == frmforms.Title)
                                    {
                                        cTitle = cellDataValue;
                                    }
                                    if(columnName == frmforms.ContactName)
                                    {
                                        cContactName = cellDataValue;
                                    }
                                    if(columnName == frmforms.JobTitle)
                                    {
                                        cJobTitle = cellDataValue;
                                    }
                                    if(columnName == frmforms.Company)
                                    {
                                        cCompany = cellDataValue;
                                    }
                                    if(columnName == frmforms.Memo)
                                    {
                                        cMemo = cellDataValue;
                                    }
                                    if(columnName == frmforms.FirstName)
                                    {
                                        cFirstName = cellDataValue;
                                    }
                                    if(columnName == frmforms.LastName)
                                    {
                                        cLastName = cellDataValue;
                                    }
                                    if(columnName == frmforms.NickName)
                                    {
                                        cNickName = cellDataValue;
                                    }
                                    if(columnName == frmforms.GroupClassification)
                                    {
                                        cGroupClassification = cellDataValue;
                                    }
                                    if(columnName == frmforms.HomePhone)
                                    {
                                        cHomePhone = cellDataValue;
                                    }
                                    if(columnName == frmforms.Phone)
                                    {
                                        cPhone = cellDataValue;
                                    }
                                    if(columnName == frmforms.Extension)
                                    {
                                        cExtension = cellDataValue;
                                    }
                                    if(columnName == frmforms.Fax)
                                    {
                                        cFax = cellDataValue;
                                    }
                                    if(columnName == frmforms.Mobile)
                                    {
                                        cMobile = cellDataValue;
                                    }
                                    if(columnName == frmforms.OtherPhone)
                                    {
                                        cOtherPhone = cellDataValue;
                                    }
                                    if(columnName == frmforms.Address)
                                    {
                                        cAddress = cellDataValue;
                                    }
                                    if(columnName == frmforms.City)
                                    {
                                        cCity = cellDataValue;
                                    }
                                    if(columnName == frmforms.State)
                                    {
                                        cState = cellDataValue;
                                    }
                                    if(columnName == frmforms.ZipCode)
                                    {
                                        cZipCode = cellDataValue;
                                    }
                                    if(columnName == frmforms.Country)
                                    {
                                        cCountry = cellDataValue;
                                    }
                                    if(columnName == frmforms.WebSite)
                                    {
                                        cWebSite = cellDataValue;
                                    }
                                }

                                Log("Parsing: " + cEmail);
                                if(ImportAddr(cEmail, cTitle, cContactName, cJobTitle, cCompany, cMemo, cFirstName, cLastName, cNickName, cGroupClassification, cHomePhone, cPhone, cExtension, cFax, cMobile, cOtherPhone, cAddress, cCity, cState, cZipCode, cCountry, cWebSite))
                                {
                                    recordCounter++;
                                }

                                progressBarControl1.EditValue = (((i) * 100) / NombredeContactAImporter);

                                    Application.DoEvents();
								if(CancelImport == true)
								{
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
					catch(Exception imp0rt)
					{
                        // if an error occured while reading the file, reset the progressbar, close the popup and show an error message
						progressBarControl1.EditValue = 0;
						popupContainerControl1.Hide();
						MessageBox.Show(this, "It's possible that you need to import your recipients again. Make sure that all steps are completed.", "Error", MessageBoxButtons.OK,  MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
					}

				}

				popupContainerControl1.Hide();
				this.Focus();
                //check for duplicate
                _ht.Clear();
                foreach(System.Windows.Forms.ListViewItem itm in listViewAddress.Items)
                {
                    if(_ht.ContainsKey(itm.Text))
                    {
                        itm.Selected = true;
                    }
                    else
                    {
                        itm.Selected = false;
                        _ht.Add(itm.Text, itm.Index);
                    }
                }

                duplicateCounter = this.listViewAddress.SelectedItems.Count;
				if(duplicateCounter !=0 )
				{
					if(System.Windows.Forms.MessageBox.Show(this, "Would you like to delete the selected duplicates?", "Delete duplicates", MessageBoxButtons.YesNo,  MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 )== DialogResult.Yes)
					{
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
                MessageBox.Show(recordCounter + " record(s) imported." + duplicateCounter + " duplicates found.", mOldFormTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                statusBarPanelMsg.Text = recordCounter + " record(s) imported.  ";
                statusBarPanelStatus.Text = "Ready";
                statusBarPanelTotalRecipients.Text = "Total Recipients: " + this.listViewAddress.Items.Count.ToString();
                statusBarPanelTotal.Text = "Total: " + this.listViewAddress.Items.Count.ToString();
            }
        }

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
					foreach(string fileNa in openFileDialog2.FileNames)
					{
						xtraTabControl1.SelectedTabPageIndex = 1;
						recordCounter += EmailExtractor(fileNa);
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

        private int EmailExtractor(string fn)
        {
            LoadHT();
            CancelImport = false;
            int recordCounter = 0;

            FileStream fs = new FileStream(fn, FileMode.Open, FileAccess.Read);
            using(StreamReader aReader =  new StreamReader(fs))
            {
                string aInput =  aReader.ReadToEnd();
                MatchCollection mc = Regex.Matches(aInput, "([a-zA-Z0-9_\\-\\.]+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([a-zA-Z0-9\\-]+\\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})",RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
                int nbOfEmailExtracted = mc.Count;
                progressBarControl1.EditValue = 0;
                popupContainerControl1.Show();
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
                        UnloadHT();
                        return recordCounter;
                    }
                    // read each email address in the file
                    Log("Parsing: " + mc[i].Value);
                    if(ImportAddr(mc[i].Value,"","","","","","","","","","","","","","","","","","","","",""))
                    {
                        recordCounter++;
                    }
                    progressBarControl1.EditValue = (((i) * 100) / nbOfEmailExtracted);
                    //check for cancel action
                    Application.DoEvents();
                    if(CancelImport == true)
                    {
                        aReader.Close();
                        popupContainerControl1.Hide();
                        UnloadHT();
                        return recordCounter;
                    }
                }// loop through each recipient
                aReader.Close();
                popupContainerControl1.Hide();
            }// file open
            UnloadHT();
            return  recordCounter;
        }

        private void listViewAddress_ItemSelectionChanged(object sender, System.Windows.Forms.ListViewItemSelectionChangedEventArgs e)
        {
            statusBarPanelTotalRecipients.Text = "Total Recipients: " + this.listViewAddress.Items.Count.ToString();
        }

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

        private void menuHelp_CheckForUpdate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Application.DoEvents();
            //do online auto update
            QUARITIXAutoUpdater.AutoUpdateConfig config = null;
            config = new QUARITIXAutoUpdater.AutoUpdateConfig();

            //check if the online downloadable app version is higher than current software version
            if(config.LoadConfig("http://www.softvendor.example/QUARITIXAppUpdaters/QUARITIXBulkSMSFrompcUpdateVersion2007v1.xml",null, null,null, false))
            {
                string downloadableVersion = config.AvailableVersion;
                string downloadLink = config.AppFileURL;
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
                            saveFileDialog2.FileName = Application.ProductName + downloadableVersion + ".exe";

                            if(saveFileDialog2.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                //do a click to download link
                                QUARITIX.Downloader.SingleDownloaderForm frm = new QUARITIX.Downloader.SingleDownloaderForm(config.ManualDownloader, this.saveFileDialog2.FileName);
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
                System.Windows.Forms.MessageBox.Show(this, "Ours servers are not available for now. Please make sure you are connected to the Internet and try again.", "No Updates", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            }
        }
        #endregion

        #region Help Menu Online Assistance

        private void iHElp_SendFeedBAck_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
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
