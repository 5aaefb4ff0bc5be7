/*
 * Builds the main window of a bulk SMS and mail sender. On load it adds the recipient list
 * columns, reads settings, starts a new profile and wires the SMTP client's events, then runs the
 * trial and licence check before loading start-up data. The licence result sets the window title,
 * the edition number in MASS_MAILING_NEWS_CURRENT_VERSION, and whether the recent-files menu and
 * the activation item are available. Ribbon handlers send edit commands to whichever editor has
 * focus, and paint-style handlers swap bar images. On close the user is asked whether to stop
 * sending and save, then settings, templates and recent files are written and working folders are
 * deleted.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.IO.IsolatedStorage;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Net.Mail;
using System.Xml.Serialization;
using System.ComponentModel;
using DevExpress.XtraBars;
using DevExpress.XtraTab;
using DevExpress.XtraTabbedMdi;
using DevExpress.Utils;
using DevExpress.Utils.About;
using DevExpress.Utils.Frames;
using SoftwareLocker;
using EmailSender;
using EmailSender.HelpForms;
using LumiSoft.Net.Mail;
using LumiSoft.Net.SMTP;
using LumiSoft.Net.SMTP.Client;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace GalteDor
{
	// Main application window
	public partial class frmMainSMSMailEditor : System.Windows.Forms.Form
	{
        #region ShowTheAppInfo

        /// <summary>
        /// Form load, where order matters. The columns are added before loadInfo passes
        /// listViewAddress to the SMTP client. loadInfo and LoadTemplateList run before the licence
        /// check, so they also run on the paths that end in Close. Every branch below ends with
        /// either LoadDataOnStart or Close followed by a return.
        /// </summary>
        private void frmMainMailEditor_Load(object sender, System.EventArgs e)
        {
            // Column order sets the sub-item index of every row: email first, then title, name,
            // job title, company, memo and send status. Rows added elsewhere must follow this same
            // order for their values to land in the right column.
            listViewAddress.Columns.Add("Email", 100, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("Title", 100, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("Name", 100, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("Job Title", 100, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("Company", 100, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("Memo", 150, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("Status", 120, HorizontalAlignment.Left);

            // Seventeen contact columns follow, from Carrier to Web Site, which gives 24 columns
            // in all.
            listViewAddress.Columns.Add("Carrier", 120, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("Firs Name", 80, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("Last Name", 80, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("Nick Name", 80, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("Group", 80, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("Home Phone", 80, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("Work Phone", 80, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("Extension", 80, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("Fax", 80, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("Mobile", 80, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("Other Phone", 80, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("Address", 100, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("City", 80, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("State/Province", 80, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("Zip Code", 80, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("Country", 80, HorizontalAlignment.Left);
            listViewAddress.Columns.Add("Web Site", 200, HorizontalAlignment.Left);

         
            // Brings the window to the foreground before any licence or error dialog is shown with
            // it as owner.
            Activate();


            // traceErrorChk records that the licence steps threw, and it suppresses the later
            // message boxes so only the error box appears. wrongKeyChk records that the user tried
            // to register but no licence resulted.
            bool traceErrorChk = false;
            bool wrongKeyChk = false;
            loadInfo();

            LoadTemplateList();

            // When MyContinueFlag is false, the licence dialog decides whether the program runs,
            // runs in demo mode or closes. When it is true, start-up data loads with no licence
            // dialog.
            if (!MyContinueFlag)
            {
                try
                {
                    // Expired marks the trial as over. Full clears trial mode. Any other result
                    // keeps trial mode unless the user chose to register and UpgradeFromDemo
                    // returns true.
                    TrialMaker.RunTypes RegisterResult = t.ShowDialog();

                    if (RegisterResult == TrialMaker.RunTypes.Expired)
                    {
                        this.AppsTrialIsOver = true;
                    }
                    else
                    {
                        bool IsInTrialMode;
                        if (RegisterResult == TrialMaker.RunTypes.Full)
                        {
                            IsInTrialMode = false;
                        }
                        else
                        {
                            IsInTrialMode = true;
                            // On a successful registration, trial mode ends and data loads. On
                            // failure, wrongKeyChk is set, and the trial counts as over only if
                            // DemoIsOver reports the demo period has run out.
                            if (t.RegisterNow)
                            {
                                if (UpgradeFromDemo())
                                {
                                    IsInTrialMode = false;
                                    LoadDataOnStart();
                                    this.AppsTrialIsOver = false;
                                    wrongKeyChk = false;
                                }
                                else
                                {
                                    wrongKeyChk = true;
                                    if (t.DemoIsOver)
                                        this.AppsTrialIsOver = true;
                                    else
                                        this.AppsTrialIsOver = false;
                                }
                            }
                        }
                        // The Expired branch skips this assignment, so AppIsInTrialMode keeps
                        // whatever value it had before.
                        this.AppIsInTrialMode = IsInTrialMode;
                    }
                }
                catch (Exception)
                {
                    // Any exception from the licence steps is treated as an expired trial.
                    // traceErrorChk stops the message boxes below from adding to this one, and
                    // because AppsTrialIsOver is now true the window closes further down.
                    MessageBox.Show(this, "Error while the program is starting. Please report that bug to VeltaRa Solutions.", "Error", MessageBoxButtons.OK,
                                                        MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    this.AppsTrialIsOver = true;
                    traceErrorChk = true;
                }


                // A rejected key with demo time left keeps the program running in demo mode.
                // Example: RegisterNow true, UpgradeFromDemo false and DemoIsOver false give
                // wrongKeyChk true and AppsTrialIsOver false, so the wrong-serial box shows and
                // data loads.
                if (wrongKeyChk && !AppsTrialIsOver)
                {
                    if (!traceErrorChk)
                    {
                        MessageBox.Show(this, "Wrong Serial number. To activate the product please contact VeltaRa Solutions or your reseller. Bulk SMS From PC will continue to run in Demo Mode ", "Wrong Serial number", MessageBoxButtons.OK,
                                                MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    }

                    LoadDataOnStart();
                    return;
                }

                // Reached by an expired trial, a wrong key after the demo ran out, or an
                // exception. The activation notice shows unless an error was already reported, and
                // then the form closes.
                if (AppsTrialIsOver)
                {
                    if (!traceErrorChk)
                    {
                        MessageBox.Show(this, "To activate the product please contact VeltaRa Solutions or your reseller.", "Bulk SMS From PC is not activate", MessageBoxButtons.OK,
                                                            MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    }

                    // Close is called from inside Load, so the return right after it keeps the
                    // rest of this handler from running.
                    this.Close();
                    return;
                }

                // Normal outcome, either a trial with time left or a full licence.
                LoadDataOnStart();
                return;
            }

            // MyContinueFlag skips the licence dialog entirely and goes straight to loading
            // start-up data.
            if (MyContinueFlag)
            {
                LoadDataOnStart();
                return;
            }

            this.Close();
           
        }

      

        /// <summary>
        /// Loads the profile named in TheFileName, shows the welcome dialog when settings ask for
        /// it, and sets up the recent-files menu for the current edition. It also clears the
        /// outgoing-mail working folder. It reads MASS_MAILING_NEWS_CURRENT_VERSION, so the licence
        /// check must have run first.
        /// </summary>
        void LoadDataOnStart()
        {

            // An empty TheFileName means no profile was given, and the blank profile from
            // NewProfile stays. OpenFileWhenOnLoad is set before LoadProfile runs, so the flag is
            // already set while the profile loads.
            if (TheFileName != string.Empty)
            {
                OpenFileWhenOnLoad = true;
                
                LoadProfile(TheFileName);
            }

            // The welcome dialog gets the current edition number. After it closes, settings are
            // read again, and any exception from that second read is swallowed.
            if (mySetting._showWelcomeScreen)
            {
                frmWelcomeSMS frmw = new frmWelcomeSMS(this.MASS_MAILING_NEWS_CURRENT_VERSION);

                frmw.ShowDialog();

                try
                {
                    LoadSettings();
                }
                catch (Exception)
                {
                }
            }

            // The hint is cleared here and set again only when edition 0 disables the recent-files
            // menu. For editions 1 to 4 the menu keeps its enabled state.
            InitMostRecentFiles(liMostRecentFiles);
            iFileRecentFiles.Hint = "";


            if (MASS_MAILING_NEWS_CURRENT_VERSION == 0)
            {
                iFileRecentFiles.Enabled = false;
                iFileRecentFiles.Hint = "This feature is not available in that version.";
            }

            #region UserMailToSend

            // Deletes the outgoing-mail working folder and everything in it at start-up. The close
            // handler deletes it again on exit.
            if (Directory.Exists(userMailToSendAppPath))
            {
                Directory.Delete(userMailToSendAppPath,true);
            }

            #endregion

            LoadRecipientSettings();
        }

        void LoadRecipientSettings()
        {
        }

        

        /// <summary>
        /// Reads settings and stores the current title in mOldFormTitle before NewProfile runs. It
        /// then builds the SMTP client over the recipient list view and subscribes this form's
        /// handlers to its events, which report progress, job changes, errors and session log
        /// lines.
        /// </summary>
        void loadInfo()
        {
            LoadSettings();
            mOldFormTitle = this.Text;
            NewProfile();
            // The client is given listViewAddress itself. The handlers must be attached here,
            // before any send starts, or events raised by the first job would reach no handler.
            client = new LumiSoft.Net.SMTP.Client.SMTP_Client(listViewAddress);
            client.CompletedAll += new EventHandler(SendMailCompletedAll);
            client.SendJobCompleted += new SMTP_SendJob_EventHandler(SendMailSendJobCompleted);
            client.PartOfMessageIsSent += new SMTP_PartOfMessage_EventHandler(SendMailPartOfMessageIsSent);
            client.Error += new SMTP_Error_EventHandler(client_Error);
            client.NewSendJob += new SMTP_SendJob_EventHandler(SendMailNewSendJob);
            // Session log lines go through SendMailSessionLog into Log, which moves them onto the
            // window's thread.
            client.SessionLog += new LumiSoft.Net.LogEventHandler(SendMailSessionLog);

            statusBarPanelMsg.Text = "";
        }

        /// <summary>
        /// The true or false result of NewRegistration is not used here.
        /// </summary>
        private void menuHelp_ActivateProduct_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            NewRegistration();
        }

        /// <summary>
        /// Shows the upgrade prompt, then the key dialog. OK with an edition code from 0 to 4 sets
        /// the title and the edition number, shows the success box and returns true. Cancel in
        /// either dialog, or any other code, returns false and leaves the edition unchanged.
        /// Edition 3 is the only one that hides the activation item, and edition 0 is the only one
        /// that disables recent files.
        /// </summary>
        private bool NewRegistration()
        {
            bool flag = false;
           
            frmUpgradeMyApplicationSMS frmu = new frmUpgradeMyApplicationSMS();

            if (frmu.ShowDialog() == DialogResult.OK)
            {
                SMSREGISTRATION frmkey = new SMSREGISTRATION();

                frmkey.ShowDialog();

                // Example: OK with MyApplicationVersion 2 sets edition 2, keeps the activation
                // item visible, enables recent files and returns true.
                if (frmkey.DialogResult == DialogResult.OK && frmkey.MyApplicationVersion == 0)
                {
                    menuHelp_ActivateProduct.Visibility = BarItemVisibility.Always;
                    this.Text = "VeltaRa Bulk SMS From PC Starter";
                    MASS_MAILING_NEWS_CURRENT_VERSION = 0;

                    RegistrationSuccess();
                    iFileRecentFiles.Enabled = false;
                    iFileRecentFiles.Hint = "This feature is not available in that edition.";
                    flag = true;
                }
                else if (frmkey.DialogResult == DialogResult.OK && frmkey.MyApplicationVersion == 1)
                {
                    this.Text = "VeltaRa Bulk SMS From PC Personal";
                    menuHelp_ActivateProduct.Visibility = BarItemVisibility.Always;
                    MASS_MAILING_NEWS_CURRENT_VERSION = 1;
                    RegistrationSuccess();
                    iFileRecentFiles.Enabled = true;
                    iFileRecentFiles.Hint = "";
                    flag = true;
                }
                else if (frmkey.DialogResult == DialogResult.OK && frmkey.MyApplicationVersion == 2)
                {
                    this.Text = "VeltaRa Bulk SMS From PC Standard";
                    menuHelp_ActivateProduct.Visibility = BarItemVisibility.Always;
                    MASS_MAILING_NEWS_CURRENT_VERSION = 2;
                    RegistrationSuccess();
                    iFileRecentFiles.Enabled = true;
                    iFileRecentFiles.Hint = "";
                    flag = true;
                }
                else if (frmkey.DialogResult == DialogResult.OK && frmkey.MyApplicationVersion == 3)
                {
                    this.Text = "VeltaRa Bulk SMS From PC Profesional";
                    menuHelp_ActivateProduct.Visibility = BarItemVisibility.Never;
                    MASS_MAILING_NEWS_CURRENT_VERSION = 3;
                    RegistrationSuccess();
                    iFileRecentFiles.Enabled = true;
                    iFileRecentFiles.Hint = "";
                    flag = true;
                }
                else if (frmkey.DialogResult == DialogResult.OK && frmkey.MyApplicationVersion == 4)
                {
                    this.Text = "VeltaRa Bulk SMS From PC Special Edition";
                    menuHelp_ActivateProduct.Visibility = BarItemVisibility.Always;
                    MASS_MAILING_NEWS_CURRENT_VERSION = 4;
                    RegistrationSuccess();
                    iFileRecentFiles.Enabled = true;
                    iFileRecentFiles.Hint = "";
                    flag = true;
                }
                else
                {
                    flag = false;
                }
            }

            return flag;
        }

        /// <summary>
        /// Reads this.Text, so callers set the new title before calling it; the message then names
        /// the edition just activated.
        /// </summary>
        private void RegistrationSuccess()
        {
            MessageBox.Show(this, "CONGRADULATION. Now all the " + this.Text + " Features are enabled.", "Success", MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Checks for a stored registration without showing a dialog. If one is found, edition
        /// codes 0 to 4 set the title and edition number, and the method returns true. Otherwise it
        /// sets the DEMO title with edition 3 and returns false. It does not change the
        /// recent-files menu.
        /// </summary>
        private bool CheckIsGoodKey()
        {
            
            SMSREGISTRATION frmred = new SMSREGISTRATION();

            // IsAlreadyRegister fills both fields by ref. IsAlreadyInstalled is then overwritten
            // with the form's IsAlreadyLicenced value.
            if (frmred.IsAlreadyRegister(ref IsAlreadyInstalled, ref IsAlreadyLicenced))
            {
                IsAlreadyInstalled = frmred.IsAlreadyLicenced;

                // An edition code outside 0 to 4 still returns true, but the title and edition
                // number stay as they were.
                if (frmred.MyApplicationVersion == 0)
                {

                    menuHelp_ActivateProduct.Visibility = BarItemVisibility.Always;
                    this.Text = "VeltaRa Bulk SMS From PC Starter Edition";
                    MASS_MAILING_NEWS_CURRENT_VERSION = 0;

                }
                else if (frmred.MyApplicationVersion == 1)
                {

                    this.Text = "VeltaRa Bulk SMS From PC Personal Edition";
                    menuHelp_ActivateProduct.Visibility = BarItemVisibility.Always;
                    MASS_MAILING_NEWS_CURRENT_VERSION = 1;


                }
                else if (frmred.MyApplicationVersion == 2)
                {

                    this.Text = "VeltaRa Bulk SMS From PC Standard Edition";
                    menuHelp_ActivateProduct.Visibility = BarItemVisibility.Always;
                    MASS_MAILING_NEWS_CURRENT_VERSION = 2;

                }
                else if (frmred.MyApplicationVersion == 3)
                {

               

                    this.Text = "VeltaRa Bulk SMS From PC Profesional Edition";
                    menuHelp_ActivateProduct.Visibility = BarItemVisibility.Never;
                    MASS_MAILING_NEWS_CURRENT_VERSION = 3;

                }
                else if (frmred.MyApplicationVersion == 4)
                {

                    this.Text = "VeltaRa Bulk SMS From PC Special Edition";
                    menuHelp_ActivateProduct.Visibility = BarItemVisibility.Always;
                    MASS_MAILING_NEWS_CURRENT_VERSION = 4;

                }

                return true;
            }
            else
            {
                // Demo mode uses edition number 3, the same number as the edition that hides the
                // activation item, but here the item stays visible.
                this.Text = "VeltaRa Bulk SMS From PC Profesional DEMO";
                menuHelp_ActivateProduct.Visibility = BarItemVisibility.Always;
                MASS_MAILING_NEWS_CURRENT_VERSION = 3;
            }

            return false;
        }

        /// <summary>
        /// Works like CheckIsGoodKey, but when no registration is stored it opens the key dialog.
        /// Load calls it when the trial dialog reports RegisterNow, and a true result ends trial
        /// mode there.
        /// </summary>
        private bool UpgradeFromDemo()
        {

            SMSREGISTRATION frmred = new SMSREGISTRATION();

            // A registration that is already stored returns true at once, without the key dialog
            // or the success box.
            if (frmred.IsAlreadyRegister(ref IsAlreadyInstalled, ref IsAlreadyLicenced))
            {
                IsAlreadyInstalled = frmred.IsAlreadyLicenced;

                if (frmred.MyApplicationVersion == 0)
                {

                    menuHelp_ActivateProduct.Visibility = BarItemVisibility.Always;
                    this.Text = "VeltaRa Bulk SMS From PC Starter Edition";
                    MASS_MAILING_NEWS_CURRENT_VERSION = 0;

                }
                else if (frmred.MyApplicationVersion == 1)
                {

                    this.Text = "VeltaRa Bulk SMS From PC Personal Edition";
                    menuHelp_ActivateProduct.Visibility = BarItemVisibility.Always;
                    MASS_MAILING_NEWS_CURRENT_VERSION = 1;


                }
                else if (frmred.MyApplicationVersion == 2)
                {

                    this.Text = "VeltaRa Bulk SMS From PC Standard Edition";
                    menuHelp_ActivateProduct.Visibility = BarItemVisibility.Always;
                    MASS_MAILING_NEWS_CURRENT_VERSION = 2;

                }
                else if (frmred.MyApplicationVersion == 3)
                {

                    this.Text = "VeltaRa Bulk SMS From PC Profesional Edition";
                    menuHelp_ActivateProduct.Visibility = BarItemVisibility.Never;
                    MASS_MAILING_NEWS_CURRENT_VERSION = 3;


                }
                else if (frmred.MyApplicationVersion == 4)
                {

                    this.Text = "VeltaRa Bulk SMS From PC Special Edition";
                    menuHelp_ActivateProduct.Visibility = BarItemVisibility.Always;
                    MASS_MAILING_NEWS_CURRENT_VERSION = 4;

                }

                return true;
            }
            else
            {

                // OK from the key dialog counts as success for any edition code. Only codes 0 to 4
                // change the title and show the success box.
                if (frmred.ShowDialog() == DialogResult.OK)
                {
                    IsAlreadyInstalled = frmred.IsAlreadyLicenced;

                    if (frmred.MyApplicationVersion == 0)
                    {

                        menuHelp_ActivateProduct.Visibility = BarItemVisibility.Always;
                        this.Text = "VeltaRa Bulk SMS From PC Starter Edition";
                        MASS_MAILING_NEWS_CURRENT_VERSION = 0;
                        RegistrationSuccess();

                    }
                    else if (frmred.MyApplicationVersion == 1)
                    {

                        this.Text = "VeltaRa Bulk SMS From PC Personal Edition";
                        menuHelp_ActivateProduct.Visibility = BarItemVisibility.Always;
                        MASS_MAILING_NEWS_CURRENT_VERSION = 1;
                        RegistrationSuccess();


                    }
                    else if (frmred.MyApplicationVersion == 2)
                    {

                        this.Text = "VeltaRa Bulk SMS From PC Standard Edition";
                        menuHelp_ActivateProduct.Visibility = BarItemVisibility.Always;
                        MASS_MAILING_NEWS_CURRENT_VERSION = 2;
                        RegistrationSuccess();

                    }
                    else if (frmred.MyApplicationVersion == 3)
                    {

                        this.Text = "VeltaRa Bulk SMS From PC Profesional Edition";
                        menuHelp_ActivateProduct.Visibility = BarItemVisibility.Never;
                        MASS_MAILING_NEWS_CURRENT_VERSION = 3;
                        RegistrationSuccess();


                    }
                    else if (frmred.MyApplicationVersion == 4)
                    {

                        this.Text = "VeltaRa Bulk SMS From PC Special Edition";
                        menuHelp_ActivateProduct.Visibility = BarItemVisibility.Always;
                        MASS_MAILING_NEWS_CURRENT_VERSION = 4;
                        RegistrationSuccess();
                    }

                    return true;
                }
                else
                {
                    // Cancelling the key dialog restores the DEMO title and edition 3 and returns
                    // false, which Load treats as a wrong key.
                    this.Text = "VeltaRa Bulk SMS From PC Profesional DEMO";
                    menuHelp_ActivateProduct.Visibility = BarItemVisibility.Always;
                    MASS_MAILING_NEWS_CURRENT_VERSION = 3;
                }
            }

            return false;
        }
        #endregion

        #region  Ribbon event handlers
        private void iFontStyle_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
		}

		private void iAlign_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
		}

		private void iClose_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
		}

		private void iExit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Tries the editors in a fixed order and calls Undo on the first one that has focus, then
		/// stops. The DevExpress edits are checked with EditorContainsFocus and the subject and
		/// message boxes with Focused. If nothing listed has focus, nothing happens.
		/// </summary>
		private void iRedo_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
            if (txtFromEmail.EditorContainsFocus)
            {
                txtFromEmail.Undo();
                return;
            }

            if (txtFromName.EditorContainsFocus)
            {
                txtFromName.Undo();
                return;
            }

            if (txtReply.EditorContainsFocus)
            {
                txtReply.Undo();
                return;
            }

            if (txtSubject.Focused)
            {
                txtSubject.Undo();
                return;
            }

            if (TXTMessage.Focused)
            {
                TXTMessage.Undo();
                return;
            }
		}

		/// <summary>
		/// Acts only on the first focused editor in the order below. All of them get Cut, which
		/// moves the selection to the clipboard, except the preview box, which is emptied with
		/// Clear instead.
		/// </summary>
		private void iClear_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
            if (txtFromEmail.EditorContainsFocus)
            {
                txtFromEmail.Cut();
                return;
            }

            if (txtFromName.EditorContainsFocus)
            {
                txtFromName.Cut();
                return;
            }

            if (txtReply.EditorContainsFocus)
            {
                txtReply.Cut();
                return;
            }

            if (txtSubject.Focused)
            {
                txtSubject.Cut();
                return;
            }

            if (TXTMessage.Focused)
            {
                TXTMessage.Cut();
                return;
            }

            if (TXTMessagePreview.Focused)
            {
                TXTMessagePreview.Clear();
                return;
            }

            if (memoEditSelectedMSG.Focused)
            {
                memoEditSelectedMSG.Cut();
                return;
            }
		}

        private void iSelectAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Only tabs 0, 1 and 2 respond. On tab 0 the three single-line edits are tested
            // independently, then the else-if chain acts on at most one of the remaining editors.
            if (xtraTabControl1.SelectedTabPageIndex == 0)
            {
                if (txtFromEmail.EditorContainsFocus)
                {
                    txtFromEmail.SelectAll();
                }

                if (txtFromName.EditorContainsFocus)
                {
                    txtFromName.SelectAll();
                }

                if (txtReply.EditorContainsFocus)
                {
                    txtReply.SelectAll();
                }

                if (txtSubject.Focused)
                {
                    txtSubject.SelectAll();
                }
                else if (TXTMessage.Focused)
                {
                    TXTMessage.SelectAll();
                }
                else if (TXTMessagePreview.Focused)
                {
                    TXTMessagePreview.SelectAll();
                }
                else if (memoEditSelectedMSG.Focused)
                {
                    memoEditSelectedMSG.SelectAll();
                }
                else if (listViewMessageTemplate.Focused)
                {
                    SelectAllMessageTemplates();
                }
            }

            // Tabs 1 and 2 pass the command to SelectAllRecipient and SelectAllLog without
            // checking which control has focus.
            if (xtraTabControl1.SelectedTabPageIndex == 1)
            {
                SelectAllRecipient();
            }

            if (xtraTabControl1.SelectedTabPageIndex == 2)
            {
                SelectAllLog();
            }
        }

        /// <summary>
        /// Opens a fixed web address through SydeTia.WebLink.
        /// </summary>
        private void iWeb_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SydeTia.WebLink.Open("http://www.sms-vendor.example");
        }

		/// <summary>
		/// Shows the library's stock About form with a fixed caption string.
		/// </summary>
		private void iAbout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{	DevExpress.Utils.About.frmAbout frmdemoAbout = new DevExpress.Utils.About.frmAbout("SimplePad Demo for the XtraBars by Developer Express inc.");

			frmdemoAbout.ShowDialog();
		}

		private void htmlEditorControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{    

            // While sending is busy, Yes stops the jobs and asks about saving the profile only when it is dirty.
            // Cancel in either dialog sets e.Cancel and keeps the window open.
            if (m_busy)
            {
                DialogResult rslt = MessageBox.Show(this,
                    Application.ProductName + " is busy. Would you like to stop all jobs and save before close?",
                    "Stop sending before close",
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Exclamation);

                switch (rslt)
                {
                    case DialogResult.Yes:

                        // m_paused is cleared whenever the user picks Yes, even if the save
                        // question that follows is cancelled.
                        m_paused = false;

                        if (IfDirty)
                        {

                            DialogResult result = MessageBox.Show(
                                    "Do you want to save the changes to the profile before closing?",
                                    this.Text,
                                    MessageBoxButtons.YesNoCancel,
                                    MessageBoxIcon.Warning);

                            switch (result)
                            {
                                case DialogResult.Yes:
                                    // CancelAsync only asks the worker to stop, and closing goes
                                    // on without waiting for it. m_pRelay is disposed and set to
                                    // null on every stop path, so a later check sees it is gone.
                                    backgroundWorker1.CancelAsync();
                                    // On the busy path SaveFile runs before the relay is disposed.
                                    // On the not-busy path below, the relay is disposed first and
                                    // the save comes after.
                                    SaveFile();
                                    if (m_pRelay != null)
                                    {
                                        m_pRelay.Dispose();
                                        m_pRelay = null;
                                    }
                                    break;

                                case DialogResult.No:
                                    backgroundWorker1.CancelAsync();
                                    if (m_pRelay != null)
                                    {
                                        m_pRelay.Dispose();
                                        m_pRelay = null;
                                    }
                                    break;

                                case DialogResult.Cancel:
                                    e.Cancel = true;
                                    break;
                            }

                        }
                        else
                        {
                            backgroundWorker1.CancelAsync();
                            if (m_pRelay != null)
                            {
                                m_pRelay.Dispose();
                                m_pRelay = null;
                            }
                        }

                        break;
                    // No stops the jobs without asking about saving, even when the profile has
                    // unsaved changes.
                    case DialogResult.No:
                        backgroundWorker1.CancelAsync();
                        if (m_pRelay != null)
                        {
                            m_pRelay.Dispose();
                            m_pRelay = null;
                        }
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
            else
            {
            
            // When not busy, only a profile with unsaved changes raises a question. A clean
            // profile closes without any dialog, and the worker and relay are left as they are.
            m_paused = false;

            if (IfDirty)
            {
                DialogResult result = MessageBox.Show(
                                    "Do you want to save the changes to the profile before closing?",
                                    this.Text,
                                    MessageBoxButtons.YesNoCancel,
                                    MessageBoxIcon.Warning);

                switch (result)
                {
                    case DialogResult.Yes:
                         backgroundWorker1.CancelAsync();
                         if (m_pRelay != null)
                         {
                             m_pRelay.Dispose();
                             m_pRelay = null;
                         }
                         SaveFile();
                        break;

                    case DialogResult.No:
                        backgroundWorker1.CancelAsync();
                        if (m_pRelay != null)
                        {
                            m_pRelay.Dispose();
                            m_pRelay = null;
                        }
                        break;

                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }

            }
            }


            // Runs only when no dialog cancelled the close. Settings are written first, then
            // templates. The outgoing-mail folder is then removed and recent files saved, and the
            // per-version data folder is deleted last.
            if (!e.Cancel)
            {
                // Invoke with a ThreadStart delegate runs SaveRecipientFieldsSettings
                // synchronously. Called from the window's own thread, it runs the method directly.
                this.Invoke((ThreadStart)SaveRecipientFieldsSettings);

                SaveTemplateFile();

                #region UserMailToSend

                if (Directory.Exists(userMailToSendAppPath))
                {
                    Directory.Delete(userMailToSendAppPath,true);
                }

                #endregion

                #region MostRecentFiles
                SaveMostRecentFiles(liMostRecentFiles);
                #endregion

                // Application.UserAppDataPath is the per-version folder. Deleting it removes
                // everything stored there. The settings file SaveRecipientFieldsSettings writes survives because it
                // sits one folder up.
                string targetDirectory = Application.UserAppDataPath;
                if (Directory.Exists(targetDirectory))
                {
                    Directory.Delete(targetDirectory, true);
                }  
            }



		}

        /// <summary>
        /// Serializes mySetting as an SMSClassSettings object to an XML file, replacing any earlier
        /// file because StreamWriter opened on a path overwrites it. Any exception shows its
        /// message in a box and is not rethrown, so closing still finishes.
        /// </summary>
        void SaveRecipientFieldsSettings()
        {
            try
            {
                string filepath = Application.UserAppDataPath + "\\..\\QUARITIXBulkSMSsettings.xml";

                XmlSerializer xmls = new XmlSerializer(typeof(SMSClassSettings));

                TextWriter textWriter = new StreamWriter(filepath);

                xmls.Serialize(textWriter, mySetting);

                textWriter.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region ItemSource

        /// <summary>
        /// Each paint-style bar item carries its style name in Description. Clicking one applies
        /// that style, copies the item's image, caption and description onto iPaintStyle, and then
        /// resets the style defaults.
        /// </summary>
        private void ips_ItemClick(object sender, ItemClickEventArgs e)
        {
            barManager1.GetController().PaintStyleName = e.Item.Description;
            InitPaintStyle(e.Item);
            barManager1.GetController().ResetStyleDefaults();
        }

        private void InitPaintStyle(BarItem item)
        {
            // ips_Init passes null when no item matches the current style, and iPaintStyle is then
            // left unchanged.
            if (item == null) return;

            iPaintStyle.ImageIndex = item.ImageIndex;
            iPaintStyle.Caption = item.Caption;
            iPaintStyle.Hint = item.Description;
        }

        /// <summary>
        /// Finds the bar item whose Description equals the current paint style name. If several
        /// match, the last one in the list wins.
        /// </summary>
        private void ips_Init()
        {
            BarItem item = null;
            for (int i = 0; i < barManager1.Items.Count; i++)
            {
                if (barManager1.Items[i].Description == barManager1.GetController().PaintStyleName)
                    item = barManager1.Items[i];
            }
            InitPaintStyle(item);
        }

        /// <summary>
        /// Picks imageList2 when the style name occurs anywhere inside the joined literal, and
        /// imageList1 otherwise. Example: "OfficeXP" gives index 10, so imageList2 is used; a name
        /// not in that text gives -1, so imageList1 is used. An empty name gives 0, because IndexOf
        /// of an empty string returns 0.
        /// </summary>
        private void ChangedController(object sender, System.EventArgs e)
        {
            string name = barManager1.GetController().PaintStyleName;
            if ("Office2000OfficeXPWindowsXP".IndexOf(name) >= 0)
                barManager1.Images = imageList2;
            else
                barManager1.Images = imageList1;
        }

        /// <summary>
        /// Rotates the drawing surface 90 degrees counter-clockwise. It makes the rectangle's width
        /// equal to its height and moves X back by the height minus 5, so the text area lies along
        /// the bar's length. Example: X=0 and Height=200 give X=-195 and Width=200. The rotation
        /// stays on g until the caller resets it.
        /// </summary>
        Rectangle CaptionTransform(Graphics g, Rectangle r)
        {
            g.RotateTransform(-90);
            r.X = r.X - r.Height + 5;
            r.Width = r.Height;
            return r;
        }

        /// <summary>
        /// Custom-paints the vertical menu bar. It fills the bounds with a blue-to-white gradient,
        /// then draws the caption twice in rotated space: black first, then white offset by one
        /// pixel on each axis, so the black copy shows as an edge. Setting e.Handled to true stops
        /// the default painting.
        /// </summary>
        private void item_PaintMenuBar(object sender, DevExpress.XtraBars.BarCustomDrawEventArgs e)
        {
            Rectangle r = e.Bounds;
            r.Inflate(1, 1);
            System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(r,
                Color.RoyalBlue, Color.White, -90f);
            e.Graphics.FillRectangle(brush, e.Bounds);
            r = CaptionTransform(e.Graphics, e.Bounds);
            var font = new Font("Arial", 11, FontStyle.Bold);
            var s = "VeltaRa";
            e.Graphics.DrawString(s, font, Brushes.Black, r);
            r.X -= 1;
            r.Y -= 1;
            e.Graphics.DrawString(s, font, Brushes.White, r);
            
            // Must come after both DrawString calls, because CaptionTransform left its rotation on
            // the Graphics the bar shares. The brush and font created here are disposed after use.
            e.Graphics.ResetTransform();
            brush.Dispose();
            font.Dispose();
            e.Handled = true;
        }

        #endregion

        #region LOGGING

        /// <summary>
        /// Logs specified string, also adds date and time to it.
        /// </summary>
        /// <param name="pMsg">String to log.</param>
        private void Log(string pMsg)
        {
            // The send worker logs too: its lines are appended (and scrolled to) on the window's thread.
            if (InvokeRequired)
            {
                Invoke(new Action<string>(Log), pMsg);
                return;
            }
            lock (lvLog)
            {
                // Each row holds the current local date and time, with the message in the second
                // column. EnsureVisible scrolls the list so the newest row is in view.
                System.Windows.Forms.ListViewItem item = lvLog.Items.Add(DateTime.Now.ToString());
                item.SubItems.Add(pMsg);

                item.EnsureVisible();
            }
        }

        /// <summary>
        /// Forwards each session log line from the SMTP client unchanged to Log.
        /// </summary>
        private void SendMailSessionLog(object sender, LumiSoft.Net.Log_EventArgs e)
        {
            Log(e.LogText);
        }
        #endregion
    }
}
