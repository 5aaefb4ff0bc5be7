using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using SoftwareLocker;

namespace GalteDor
{
    public partial class frmMainSMSMailEditor : System.Windows.Forms.Form
    {
        private SoftwareLocker.TrialMaker t;
        private ListViewColumnSorter comparer;

        public frmMainSMSMailEditor()
        {
            InitializeComponent();

            t = new TrialMaker("VeltaRa Bulk SMS From PC", "BulkSMSFromPCTrial.dat", 30);
            comparer = new ListViewColumnSorter(listViewAddress);
            ips_Init();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar barMainMenu;
        private DevExpress.XtraBars.Bar barTools;
        private DevExpress.XtraBars.BarSubItem barSubItemFile, barSubItemEdit, barSubItemView, barSubItemCompose, menuInsertFields,
            barSubItemRecipients, barSubItemSend, barSubItemTools, barSubItemHelp, iFileRecentFiles, iPaintStyle,
            barSubItemImport, barSubItemExport, iToolInsertField;
        private DevExpress.XtraBars.BarListItem liMostRecentFiles;
        private DevExpress.XtraBars.BarButtonItem mnuFileNew, mnuFileOpen, iOpen, mnuFileMerge, mnuFileSave, menuFile_SaveASProfile,
            iprintPreview, iExit;
        private DevExpress.XtraBars.BarButtonItem iUndo, iRedo, iCut, iCopy, iPaste, iClear, iSelectAll, iEditSelectedRecipient;
        private DevExpress.XtraBars.BarButtonItem menuView_MailContent, menuView_Recipients, menuView_Log, iToolBox_ShowSenderInfoPanel,
            menuView_EmailBlackList, menuView_NameBlackList, menuView_DomainBlackList, menuView_NoSendList,
            ipsDefault, ipsOffice2000, ipsOfficeXP, ipsOffice2003, ipsWindowsXP;
        private DevExpress.XtraBars.BarButtonItem menuComposeEmail_LoadEmail, menuInsert_Symbol, menuInsert_NamedAnchor;
        private DevExpress.XtraBars.BarButtonItem menuRecipients_AddNewEmail, menuRecipients_ContactProperties, menuRecipients_DeleteSelectedEmail,
            menuRecipients_SelectDuplicates, menuRecipients_SelectUnsent, menuRecipients_SelectSent, menuRecipients_SelectFailed,
            menuRecipients_SelectBadEmail, menuRecipients_SelectAll, menuRecipients_InverseSelect, menuRecipients_CheckSelect,
            menuRecipients_UncheckSelect, menuRecipients_Find, menuRecipients_FindNext, menuRecipients_ImportExtFiles,
            menuRecipients_ImportFile, menuRecipients_ExtractionEmailFromTxt, menuRecipients_ImportTxtOption,
            menuRecipients_ExportSelectedToFile, menuRecipients_ExportAllToFile;
        private DevExpress.XtraBars.BarButtonItem menuSend_StartOrContinue, menuSend_PauseSendingEmail, menuSend_StopSendingEmail,
            menuSend_DeleteLog, menuSend_DeleteSelectedLog, menuTools_Options;
        private DevExpress.XtraBars.BarButtonItem iHelp_Help, iOnlineHelp, iHelpFAQ, iHelp_SendFeedback, iWeb, menuHelp_CheckForUpdate,
            menuHelp_ActivateProduct, menuHelp_About, iAbout;
        private System.Windows.Forms.StatusBar statusBar1;
        private System.Windows.Forms.StatusBarPanel statusBarPanelStatus, statusBarPanelMsg, statusBarPanelTotal, statusBarPanelTotalRecipients;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageMailContent, xtraTabPageRecipients, xtraTabPageLog;
        private DevExpress.XtraEditors.PanelControl panelControlSenderInfo, panelControlHeader;
        private System.Windows.Forms.Label labelFromName, labelFromEmail, labelReply, labelSubject, labelCC, labelBCC;
        private DevExpress.XtraEditors.TextEdit txtFromName, txtFromEmail, txtReply, txtSubject, TXTCC, TXTBCC;
        private DevExpress.XtraTab.XtraTabControl xtraTabControlEditor;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageMessage, xtraTabPageTemplates, xtraTabPagePreview, xtraTabPageNotes;
        private System.Windows.Forms.TextBox TXTMessage, TXTMessagePreview;
        private System.Windows.Forms.Panel panelPreview;
        private System.Windows.Forms.ListView listViewMessageTemplate, listViewNote, listViewAddress, lvLog;
        private DevExpress.XtraEditors.MemoEdit memoEditSelectedMSG;
        private DevExpress.XtraEditors.GroupControl groupControlMSGPreview;
        private System.Windows.Forms.Label labelNote, labelMessage, labelImport;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;
        private DevExpress.XtraEditors.SimpleButton ButtonCancelOperation;
        private System.Windows.Forms.ImageList imageList1, imageList2, imageListStatus;
        private System.Windows.Forms.OpenFileDialog openFileDialog2, openFileDialog3;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1, saveFileDialog2;
        private System.Windows.Forms.Timer tmrSaveFile, tmrFailRetry, timerSendControl;
        private System.ComponentModel.BackgroundWorker backgroundWorker1, backgroundWorkerGetList, backgroundWorkerSendViaSMTP,
            backgroundWorkerSendViaGMail, backgroundWorkerPauseSending, backgroundWorkerStopSending, backgroundWorkerImportExternalText;

        // Creates a menu item of the bar manager with its caption and click handler.
        private BarButtonItem NewItem(string caption, ItemClickEventHandler click)
        {
            BarButtonItem item = new BarButtonItem();
            item.Caption = caption;
            if (click != null)
                item.ItemClick += click;
            barManager1.Items.Add(item);
            return item;
        }

        private BarSubItem NewSubItem(string caption, params LinkPersistInfo[] links)
        {
            BarSubItem item = new BarSubItem();
            item.Caption = caption;
            item.LinksPersistInfo.AddRange(links);
            barManager1.Items.Add(item);
            return item;
        }

        private static LinkPersistInfo L(BarItem item) { return new LinkPersistInfo(item); }
        private static LinkPersistInfo G(BarItem item) { return new LinkPersistInfo(item, true); }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barMainMenu = new DevExpress.XtraBars.Bar();
            this.barTools = new DevExpress.XtraBars.Bar();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.imageListStatus = new System.Windows.Forms.ImageList(this.components);
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.statusBarPanelStatus = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanelMsg = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanelTotal = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanelTotalRecipients = new System.Windows.Forms.StatusBarPanel();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPageMailContent = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPageRecipients = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPageLog = new DevExpress.XtraTab.XtraTabPage();
            this.panelControlSenderInfo = new DevExpress.XtraEditors.PanelControl();
            this.panelControlHeader = new DevExpress.XtraEditors.PanelControl();
            this.labelFromName = new System.Windows.Forms.Label();
            this.labelFromEmail = new System.Windows.Forms.Label();
            this.labelReply = new System.Windows.Forms.Label();
            this.labelSubject = new System.Windows.Forms.Label();
            this.labelCC = new System.Windows.Forms.Label();
            this.labelBCC = new System.Windows.Forms.Label();
            this.txtFromName = new DevExpress.XtraEditors.TextEdit();
            this.txtFromEmail = new DevExpress.XtraEditors.TextEdit();
            this.txtReply = new DevExpress.XtraEditors.TextEdit();
            this.txtSubject = new DevExpress.XtraEditors.TextEdit();
            this.TXTCC = new DevExpress.XtraEditors.TextEdit();
            this.TXTBCC = new DevExpress.XtraEditors.TextEdit();
            this.xtraTabControlEditor = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPageMessage = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPageTemplates = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPagePreview = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPageNotes = new DevExpress.XtraTab.XtraTabPage();
            this.TXTMessage = new System.Windows.Forms.TextBox();
            this.TXTMessagePreview = new System.Windows.Forms.TextBox();
            this.panelPreview = new System.Windows.Forms.Panel();
            this.listViewMessageTemplate = new System.Windows.Forms.ListView();
            this.listViewNote = new System.Windows.Forms.ListView();
            this.listViewAddress = new System.Windows.Forms.ListView();
            this.lvLog = new System.Windows.Forms.ListView();
            this.memoEditSelectedMSG = new DevExpress.XtraEditors.MemoEdit();
            this.groupControlMSGPreview = new DevExpress.XtraEditors.GroupControl();
            this.labelNote = new System.Windows.Forms.Label();
            this.labelMessage = new System.Windows.Forms.Label();
            this.labelImport = new System.Windows.Forms.Label();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
            this.ButtonCancelOperation = new DevExpress.XtraEditors.SimpleButton();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialog3 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            this.tmrSaveFile = new System.Windows.Forms.Timer(this.components);
            this.tmrFailRetry = new System.Windows.Forms.Timer(this.components);
            this.timerSendControl = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerGetList = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerSendViaSMTP = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerSendViaGMail = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerPauseSending = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerStopSending = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerImportExternalText = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlEditor)).BeginInit();
            this.SuspendLayout();
            //
            // menu items
            //
            this.mnuFileNew = NewItem("&New profile", new ItemClickEventHandler(this.mnuFileNew_ItemClick));
            this.mnuFileOpen = NewItem("&Open profile...", new ItemClickEventHandler(this.mnuFileOpen_ItemClick));
            this.iOpen = NewItem("Open", new ItemClickEventHandler(this.iOpen_ItemClick));
            this.mnuFileMerge = NewItem("&Merge profile...", new ItemClickEventHandler(this.mnuFileMerge_ItemClick));
            this.mnuFileSave = NewItem("&Save profile", new ItemClickEventHandler(this.mnuFileSave_ItemClick));
            this.menuFile_SaveASProfile = NewItem("Save profile &as...", new ItemClickEventHandler(this.menuFile_SaveASProfile_ItemClick));
            this.liMostRecentFiles = new DevExpress.XtraBars.BarListItem();
            this.liMostRecentFiles.Caption = "Recent files";
            this.liMostRecentFiles.ListItemClick += new DevExpress.XtraBars.ListItemClickEventHandler(this.liMostRecentFiles_ListItemClick);
            this.barManager1.Items.Add(this.liMostRecentFiles);
            this.iFileRecentFiles = NewSubItem("&Recent files", L(this.liMostRecentFiles));
            this.iprintPreview = NewItem("Print pre&view", new ItemClickEventHandler(this.iprintPreview_ItemClick));
            this.iExit = NewItem("E&xit", new ItemClickEventHandler(this.iExit_ItemClick));

            this.iUndo = NewItem("&Undo", new ItemClickEventHandler(this.iUndo_ItemClick));
            this.iRedo = NewItem("&Redo", new ItemClickEventHandler(this.iRedo_ItemClick));
            this.iCut = NewItem("Cu&t", new ItemClickEventHandler(this.iCut_ItemClick));
            this.iCopy = NewItem("&Copy", new ItemClickEventHandler(this.iCopy_ItemClick));
            this.iPaste = NewItem("&Paste", new ItemClickEventHandler(this.iPaste_ItemClick));
            this.iClear = NewItem("C&lear", new ItemClickEventHandler(this.iClear_ItemClick));
            this.iSelectAll = NewItem("Select &all", new ItemClickEventHandler(this.iSelectAll_ItemClick));
            this.iEditSelectedRecipient = NewItem("&Edit selected recipient...", new ItemClickEventHandler(this.menuRecipients_ContactProperties_ItemClick));
            this.iEditSelectedRecipient.Enabled = false;

            this.menuView_MailContent = NewItem("&Mail content", new ItemClickEventHandler(this.menuView_MailContent_ItemClick));
            this.menuView_MailContent.Enabled = false;
            this.menuView_Recipients = NewItem("&Recipients", new ItemClickEventHandler(this.menuView_Recipients_ItemClick));
            this.menuView_Log = NewItem("&Log", new ItemClickEventHandler(this.menuView_Log_ItemClick));
            this.iToolBox_ShowSenderInfoPanel = NewItem("Hide sender info panel", new ItemClickEventHandler(this.iToolBox_ShowSenderInfoPanel_ItemClick));
            this.iToolBox_ShowSenderInfoPanel.AccessibleName = "Hide sender info panel";
            this.iToolBox_ShowSenderInfoPanel.AccessibleDescription = "Show sender info panel";
            this.menuView_EmailBlackList = NewItem("SMS address &blacklist...", new ItemClickEventHandler(this.menuView_EmailBlackList_ItemClick));
            this.menuView_NameBlackList = NewItem("&Name blacklist...", new ItemClickEventHandler(this.menuView_NameBlackList_ItemClick));
            this.menuView_DomainBlackList = NewItem("&Domain blacklist...", new ItemClickEventHandler(this.menuView_DomainBlackList_ItemClick));
            this.menuView_NoSendList = NewItem("No-&send list...", new ItemClickEventHandler(this.menuView_NoSendList_ItemClick));
            this.ipsDefault = NewItem("Default", new ItemClickEventHandler(this.ips_ItemClick));
            this.ipsDefault.Description = "Default";
            this.ipsOffice2000 = NewItem("Office 2000", new ItemClickEventHandler(this.ips_ItemClick));
            this.ipsOffice2000.Description = "Office2000";
            this.ipsOfficeXP = NewItem("Office XP", new ItemClickEventHandler(this.ips_ItemClick));
            this.ipsOfficeXP.Description = "OfficeXP";
            this.ipsOffice2003 = NewItem("Office 2003", new ItemClickEventHandler(this.ips_ItemClick));
            this.ipsOffice2003.Description = "Office2003";
            this.ipsWindowsXP = NewItem("Windows XP", new ItemClickEventHandler(this.ips_ItemClick));
            this.ipsWindowsXP.Description = "WindowsXP";
            this.iPaintStyle = NewSubItem("&Paint style", L(this.ipsDefault), L(this.ipsOffice2000), L(this.ipsOfficeXP), L(this.ipsOffice2003), L(this.ipsWindowsXP));

            this.menuComposeEmail_LoadEmail = NewItem("&Load text file as SMS...", new ItemClickEventHandler(this.menuComposeEmail_LoadEmail_ItemClick));
            this.menuInsert_Symbol = NewItem("Symbol", null);
            this.menuInsert_Symbol.Visibility = BarItemVisibility.Never;
            this.menuInsert_NamedAnchor = NewItem("Named anchor", null);
            this.menuInsert_NamedAnchor.Visibility = BarItemVisibility.Never;

            this.menuRecipients_AddNewEmail = NewItem("&Add new recipient...", new ItemClickEventHandler(this.menuRecipients_AddNewEmail_ItemClick));
            this.menuRecipients_ContactProperties = NewItem("&Properties...", new ItemClickEventHandler(this.menuRecipients_ContactProperties_ItemClick));
            this.menuRecipients_DeleteSelectedEmail = NewItem("&Delete selected", new ItemClickEventHandler(this.menuRecipients_DeleteSelectedEmail_ItemClick));
            this.menuRecipients_SelectDuplicates = NewItem("Select d&uplicates", new ItemClickEventHandler(this.menuRecipients_SelectDuplicates_ItemClick));
            this.menuRecipients_SelectUnsent = NewItem("Select u&nsent", new ItemClickEventHandler(this.menuRecipients_SelectUnsent_ItemClick));
            this.menuRecipients_SelectSent = NewItem("Select &sent", new ItemClickEventHandler(this.menuRecipients_SelectSent_ItemClick));
            this.menuRecipients_SelectFailed = NewItem("Select &failed", new ItemClickEventHandler(this.menuRecipients_SelectFailed_ItemClick));
            this.menuRecipients_SelectBadEmail = NewItem("Select &bad addresses", new ItemClickEventHandler(this.menuRecipients_SelectBadEmail_ItemClick));
            this.menuRecipients_SelectAll = NewItem("Select a&ll", new ItemClickEventHandler(this.menuRecipients_SelectAll_ItemClick));
            this.menuRecipients_InverseSelect = NewItem("&Inverse selection", new ItemClickEventHandler(this.menuRecipients_InverseSelect_ItemClick));
            this.menuRecipients_CheckSelect = NewItem("&Check selected", new ItemClickEventHandler(this.menuRecipients_CheckSelect_ItemClick));
            this.menuRecipients_UncheckSelect = NewItem("Unc&heck selected", new ItemClickEventHandler(this.menuRecipients_UncheckSelect_ItemClick));
            this.menuRecipients_Find = NewItem("&Find...", new ItemClickEventHandler(this.menuRecipients_Find_ItemClick));
            this.menuRecipients_FindNext = NewItem("Find &next", new ItemClickEventHandler(this.menuRecipients_FindNext_ItemClick));
            this.menuRecipients_ImportExtFiles = NewItem("From &external files...", new ItemClickEventHandler(this.menuRecipients_ImportExtFiles_ItemClick));
            this.menuRecipients_ImportFile = NewItem("From a &CSV / text file (wizard)...", new ItemClickEventHandler(this.menuRecipients_ImportFile_ItemClick));
            this.menuRecipients_ExtractionEmailFromTxt = NewItem("E&xtract addresses from a text file...", new ItemClickEventHandler(this.menuRecipients_ExtractionEmailFromTxt_ItemClick));
            this.menuRecipients_ImportTxtOption = NewItem("Import &options...", new ItemClickEventHandler(this.menuRecipients_ImportTxtOption_ItemClick));
            this.menuRecipients_ExportSelectedToFile = NewItem("&Selected recipients...", new ItemClickEventHandler(this.menuRecipients_ExportSelectedToFile_ItemClick));
            this.menuRecipients_ExportAllToFile = NewItem("&All recipients...", new ItemClickEventHandler(this.menuRecipients_ExportAllToFile_ItemClick));
            foreach (BarItem item in new BarItem[] { this.menuRecipients_CheckSelect, this.menuRecipients_ContactProperties,
                this.menuRecipients_DeleteSelectedEmail, this.menuRecipients_ExportAllToFile, this.menuRecipients_ExportSelectedToFile,
                this.menuRecipients_Find, this.menuRecipients_FindNext, this.menuRecipients_InverseSelect, this.menuRecipients_SelectAll,
                this.menuRecipients_SelectBadEmail, this.menuRecipients_SelectDuplicates, this.menuRecipients_SelectFailed,
                this.menuRecipients_SelectSent, this.menuRecipients_SelectUnsent, this.menuRecipients_UncheckSelect })
            {
                item.Enabled = false;
            }
            this.barSubItemImport = NewSubItem("&Import", L(this.menuRecipients_ImportExtFiles), L(this.menuRecipients_ImportFile),
                L(this.menuRecipients_ExtractionEmailFromTxt), G(this.menuRecipients_ImportTxtOption));
            this.barSubItemExport = NewSubItem("&Export", L(this.menuRecipients_ExportSelectedToFile), L(this.menuRecipients_ExportAllToFile));

            this.menuSend_StartOrContinue = NewItem("&Start / Continue", new ItemClickEventHandler(this.menuSend_StartOrContinue_ItemClick));
            this.menuSend_PauseSendingEmail = NewItem("&Pause", new ItemClickEventHandler(this.menuSend_PauseSendingEmail_ItemClick));
            this.menuSend_PauseSendingEmail.Enabled = false;
            this.menuSend_StopSendingEmail = NewItem("S&top", new ItemClickEventHandler(this.menuSend_StopSendingEmail_ItemClick));
            this.menuSend_StopSendingEmail.Enabled = false;
            this.menuSend_DeleteLog = NewItem("&Delete log", new ItemClickEventHandler(this.menuSend_DeleteLog_ItemClick));
            this.menuSend_DeleteSelectedLog = NewItem("Delete &selected log", new ItemClickEventHandler(this.menuSend_DeleteSelectedLog_ItemClick));
            this.menuTools_Options = NewItem("&Options...", new ItemClickEventHandler(this.menuTools_Options_ItemClick));

            this.iHelp_Help = NewItem("&Help", new ItemClickEventHandler(this.iHelp_Help_ItemClick));
            this.iOnlineHelp = NewItem("&Online user guide", new ItemClickEventHandler(this.iOnlineHelp_ItemClick));
            this.iHelpFAQ = NewItem("&FAQ", new ItemClickEventHandler(this.iHelpFAQ_ItemClick));
            this.iHelp_SendFeedback = NewItem("Send &feedback", new ItemClickEventHandler(this.iHelp_SendFeedback_ItemClick));
            this.iWeb = NewItem("&Web site", new ItemClickEventHandler(this.iWeb_ItemClick));
            this.menuHelp_CheckForUpdate = NewItem("&Check for updates...", new ItemClickEventHandler(this.menuHelp_CheckForUpdate_ItemClick));
            this.menuHelp_ActivateProduct = NewItem("&Activate product...", new ItemClickEventHandler(this.menuHelp_ActivateProduct_ItemClick));
            this.menuHelp_About = NewItem("&About Bulk SMS From PC...", new ItemClickEventHandler(this.menuHelp_About_ItemClick));
            this.iAbout = NewItem("About the &controls...", new ItemClickEventHandler(this.iAbout_ItemClick));
            //
            // menuInsertFields, iToolInsertField: one item per merge field; its caption is the text inserted
            //
            this.menuInsertFields = NewSubItem("&Insert");
            this.iToolInsertField = NewSubItem("Insert field");
            foreach (string field in new string[] { "<=FromName>", "<=FromEmail>", "<=ReplyEmail>", "<=Time>", "<=Email>", "<=Title>",
                "<=Name>", "<=JobTitle>", "<=Company>", "<=Memo>", "<=Status>", "<=FirstName>", "<=LastName>", "<=NickName>",
                "<=HomePhone>", "<=Phone>", "<=PhoneExtension>", "<=Fax>", "<=Mobile>", "<=OtherPhone>", "<=Address>", "<=City>",
                "<=State/Province>", "<=ZipCode>", "<=Country>", "<=WebSite>" })
            {
                BarButtonItem item = NewItem(field, new ItemClickEventHandler(this.FieldToMerge_ItemClick));
                this.menuInsertFields.LinksPersistInfo.Add(L(item));
                this.iToolInsertField.LinksPersistInfo.Add(L(item));
            }
            this.menuInsertFields.LinksPersistInfo.Add(L(this.menuInsert_Symbol));
            this.menuInsertFields.LinksPersistInfo.Add(L(this.menuInsert_NamedAnchor));
            //
            // the menus
            //
            this.barSubItemFile = NewSubItem("&File", L(this.mnuFileNew), L(this.mnuFileOpen), L(this.mnuFileMerge), G(this.mnuFileSave),
                L(this.menuFile_SaveASProfile), G(this.iFileRecentFiles), G(this.iprintPreview), G(this.iExit));
            this.barSubItemEdit = NewSubItem("&Edit", L(this.iUndo), L(this.iRedo), G(this.iCut), L(this.iCopy), L(this.iPaste), L(this.iClear),
                G(this.iSelectAll), G(this.iEditSelectedRecipient));
            this.barSubItemView = NewSubItem("&View", L(this.menuView_MailContent), L(this.menuView_Recipients), L(this.menuView_Log),
                G(this.iToolBox_ShowSenderInfoPanel), G(this.menuView_EmailBlackList), L(this.menuView_NameBlackList),
                L(this.menuView_DomainBlackList), L(this.menuView_NoSendList), G(this.iPaintStyle));
            this.barSubItemCompose = NewSubItem("&Compose", L(this.menuComposeEmail_LoadEmail));
            this.barSubItemRecipients = NewSubItem("&Recipients", L(this.menuRecipients_AddNewEmail), L(this.menuRecipients_ContactProperties),
                L(this.menuRecipients_DeleteSelectedEmail), G(this.menuRecipients_SelectDuplicates), L(this.menuRecipients_SelectUnsent),
                L(this.menuRecipients_SelectSent), L(this.menuRecipients_SelectFailed), L(this.menuRecipients_SelectBadEmail),
                G(this.menuRecipients_SelectAll), L(this.menuRecipients_InverseSelect), G(this.menuRecipients_CheckSelect),
                L(this.menuRecipients_UncheckSelect), G(this.menuRecipients_Find), L(this.menuRecipients_FindNext),
                G(this.barSubItemImport), L(this.barSubItemExport));
            this.barSubItemSend = NewSubItem("&Send", L(this.menuSend_StartOrContinue), L(this.menuSend_PauseSendingEmail),
                L(this.menuSend_StopSendingEmail), G(this.menuSend_DeleteLog), L(this.menuSend_DeleteSelectedLog));
            this.barSubItemTools = NewSubItem("&Tools", L(this.menuTools_Options));
            this.barSubItemHelp = NewSubItem("&Help", L(this.iHelp_Help), L(this.iOnlineHelp), L(this.iHelpFAQ), L(this.iHelp_SendFeedback),
                L(this.iWeb), G(this.menuHelp_CheckForUpdate), L(this.menuHelp_ActivateProduct), G(this.menuHelp_About), L(this.iAbout));
            foreach (BarSubItem menu in new BarSubItem[] { this.barSubItemFile, this.barSubItemEdit, this.barSubItemView, this.barSubItemCompose,
                this.menuInsertFields, this.barSubItemRecipients, this.barSubItemSend, this.barSubItemTools, this.barSubItemHelp })
            {
                menu.PaintMenuBar += new BarCustomDrawEventHandler(this.item_PaintMenuBar);
            }
            //
            // barMainMenu, barTools
            //
            this.barMainMenu.BarName = "Main menu";
            this.barMainMenu.Text = "Main menu";
            this.barMainMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[] { L(this.barSubItemFile), L(this.barSubItemEdit),
                L(this.barSubItemView), L(this.barSubItemCompose), L(this.menuInsertFields), L(this.barSubItemRecipients),
                L(this.barSubItemSend), L(this.barSubItemTools), L(this.barSubItemHelp) });
            this.barTools.BarName = "Tools";
            this.barTools.Text = "Tools";
            this.barTools.LinksPersistInfo.AddRange(new LinkPersistInfo[] { L(this.mnuFileNew), L(this.iOpen), L(this.mnuFileSave),
                G(this.iToolInsertField), G(this.menuSend_StartOrContinue), L(this.menuSend_PauseSendingEmail), L(this.menuSend_StopSendingEmail) });
            //
            // barManager1
            //
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] { this.barMainMenu, this.barTools });
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageList1;
            this.barManager1.MainMenu = this.barMainMenu;
            this.barManager1.GetController().Changed += new System.EventHandler(this.ChangedController);
            //
            // imageListStatus: row images by SendingStatus, 6 for a failed row
            //
            this.imageListStatus.ImageSize = new System.Drawing.Size(16, 16);
            for (int i = 0; i < 7; i++)
                this.imageListStatus.Images.Add(new System.Drawing.Bitmap(16, 16));
            //
            // statusBar1
            //
            this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] { this.statusBarPanelStatus, this.statusBarPanelMsg,
                this.statusBarPanelTotal, this.statusBarPanelTotalRecipients });
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.statusBar1.Name = "statusBar1";
            this.statusBarPanelStatus.Text = "Ready";
            this.statusBarPanelStatus.Width = 80;
            this.statusBarPanelMsg.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.statusBarPanelTotal.Text = "Total: 0";
            this.statusBarPanelTotal.Width = 260;
            this.statusBarPanelTotalRecipients.Text = "Total Recipients: 0";
            this.statusBarPanelTotalRecipients.Width = 150;
            //
            // panelControlSenderInfo: sender name, e-mail and reply address
            //
            this.panelControlSenderInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlSenderInfo.Height = 86;
            this.panelControlSenderInfo.Controls.AddRange(new System.Windows.Forms.Control[] { this.labelFromName, this.txtFromName,
                this.labelFromEmail, this.txtFromEmail, this.labelReply, this.txtReply });
            this.labelFromName.Text = "Sender name:";
            this.labelFromName.SetBounds(8, 10, 100, 20);
            this.txtFromName.SetBounds(112, 8, 300, 20);
            this.labelFromEmail.Text = "Sender e-mail:";
            this.labelFromEmail.SetBounds(8, 36, 100, 20);
            this.txtFromEmail.SetBounds(112, 34, 300, 20);
            this.labelReply.Text = "Reply to:";
            this.labelReply.SetBounds(8, 62, 100, 20);
            this.txtReply.SetBounds(112, 60, 300, 20);
            //
            // panelControlHeader: subject, CC and BCC
            //
            this.panelControlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlHeader.Size = new System.Drawing.Size(904, 86);
            this.panelControlHeader.Controls.AddRange(new System.Windows.Forms.Control[] { this.labelSubject, this.txtSubject,
                this.labelCC, this.TXTCC, this.labelBCC, this.TXTBCC });
            this.labelSubject.Text = "Subject:";
            this.labelSubject.SetBounds(8, 10, 100, 20);
            this.txtSubject.SetBounds(112, 8, 780, 20);
            this.txtSubject.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelCC.Text = "CC:";
            this.labelCC.SetBounds(8, 36, 100, 20);
            this.TXTCC.SetBounds(112, 34, 780, 20);
            this.TXTCC.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelBCC.Text = "BCC:";
            this.labelBCC.SetBounds(8, 62, 100, 20);
            this.TXTBCC.SetBounds(112, 60, 780, 20);
            this.TXTBCC.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            //
            // xtraTabControlEditor: 0 message, 1 templates, 2 preview, 3 reminder notes
            //
            this.xtraTabControlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControlEditor.TabPages.AddRange(new System.Windows.Forms.TabPage[] { this.xtraTabPageMessage,
                this.xtraTabPageTemplates, this.xtraTabPagePreview, this.xtraTabPageNotes });
            this.xtraTabControlEditor.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControlEditor_SelectedPageChanged);
            this.xtraTabPageMessage.Text = "SMS message";
            this.xtraTabPageMessage.Controls.Add(this.TXTMessage);
            this.TXTMessage.Multiline = true;
            this.TXTMessage.AcceptsReturn = true;
            this.TXTMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TXTMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabPageTemplates.Text = "Message templates";
            this.xtraTabPageTemplates.Controls.Add(this.listViewMessageTemplate);
            this.xtraTabPageTemplates.Controls.Add(this.memoEditSelectedMSG);
            this.listViewMessageTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewMessageTemplate.View = System.Windows.Forms.View.Details;
            this.listViewMessageTemplate.FullRowSelect = true;
            this.listViewMessageTemplate.Columns.Add("Template", 200);
            this.listViewMessageTemplate.Columns.Add("Message", 500);
            this.memoEditSelectedMSG.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.memoEditSelectedMSG.Height = 80;
            this.xtraTabPagePreview.Text = "Preview";
            this.xtraTabPagePreview.Controls.Add(this.groupControlMSGPreview);
            this.xtraTabPagePreview.Click += new System.EventHandler(this.xtraTabPagePreview_Click);
            this.groupControlMSGPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControlMSGPreview.Text = "Message preview";
            this.groupControlMSGPreview.Controls.Add(this.panelPreview);
            this.groupControlMSGPreview.Controls.Add(this.labelMessage);
            this.groupControlMSGPreview.Controls.Add(this.labelNote);
            this.TXTMessagePreview.Multiline = true;
            this.TXTMessagePreview.ReadOnly = true;
            this.TXTMessagePreview.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TXTMessagePreview.Dock = System.Windows.Forms.DockStyle.Fill;
            // Mono lays a multiline TextBox docked straight in a GroupBox out one line high; a panel holds it.
            this.panelPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPreview.Controls.Add(this.TXTMessagePreview);
            this.labelMessage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelMessage.ForeColor = System.Drawing.Color.Red;
            this.labelMessage.Height = 20;
            this.labelNote.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelNote.Height = 20;
            this.labelNote.Text = "Note: one SMS holds 160 characters; a longer message may be cut or split by the carrier.";
            this.labelNote.Visible = false;
            this.xtraTabPageNotes.Text = "Reminder notes";
            this.xtraTabPageNotes.Controls.Add(this.listViewNote);
            this.listViewNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewNote.View = System.Windows.Forms.View.Details;
            this.listViewNote.FullRowSelect = true;
            foreach (string column in new string[] { "Title", "Date", "By", "To", "Message", "Priority", "Type" })
                this.listViewNote.Columns.Add(column, 100);
            //
            // xtraTabControl1: 0 mail content, 1 recipients, 2 log
            //
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.TabPages.AddRange(new System.Windows.Forms.TabPage[] { this.xtraTabPageMailContent,
                this.xtraTabPageRecipients, this.xtraTabPageLog });
            this.xtraTabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl1_SelectedPageChanged);
            this.xtraTabPageMailContent.Text = "Mail content";
            this.xtraTabPageMailContent.Controls.Add(this.xtraTabControlEditor);
            this.xtraTabPageMailContent.Controls.Add(this.panelControlHeader);
            this.xtraTabPageMailContent.Controls.Add(this.panelControlSenderInfo);
            this.xtraTabPageRecipients.Text = "Recipients";
            this.xtraTabPageRecipients.Controls.Add(this.listViewAddress);
            this.xtraTabPageLog.Text = "Log";
            this.xtraTabPageLog.Controls.Add(this.lvLog);
            //
            // listViewAddress
            //
            this.listViewAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewAddress.View = System.Windows.Forms.View.Details;
            this.listViewAddress.CheckBoxes = true;
            this.listViewAddress.FullRowSelect = true;
            this.listViewAddress.HideSelection = false;
            this.listViewAddress.SmallImageList = this.imageListStatus;
            this.listViewAddress.DoubleClick += new System.EventHandler(this.listViewAddress_DoubleClick);
            this.listViewAddress.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewAddress_ItemCheck);
            this.listViewAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewAddress_KeyDown);
            this.listViewAddress.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewAddress_ColumnClick);
            this.listViewAddress.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewAddress_ItemSelectionChanged);
            //
            // lvLog
            //
            this.lvLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvLog.View = System.Windows.Forms.View.Details;
            this.lvLog.FullRowSelect = true;
            this.lvLog.HideSelection = false;
            this.lvLog.Columns.Add("Time", 150);
            this.lvLog.Columns.Add("Message", 700);
            //
            // popupContainerControl1: import progress
            //
            this.popupContainerControl1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.popupContainerControl1.SetBounds(290, 260, 340, 100);
            this.popupContainerControl1.Controls.AddRange(new System.Windows.Forms.Control[] { this.labelImport, this.progressBarControl1,
                this.ButtonCancelOperation });
            this.labelImport.Text = "Importing recipients...";
            this.labelImport.SetBounds(10, 8, 318, 20);
            this.progressBarControl1.SetBounds(10, 32, 318, 22);
            this.ButtonCancelOperation.Text = "Cancel";
            this.ButtonCancelOperation.SetBounds(253, 64, 75, 25);
            this.ButtonCancelOperation.Click += new System.EventHandler(this.ButtonCancelOperation_Click);
            //
            // dialogs
            //
            this.openFileDialog2.Multiselect = true;
            this.openFileDialog3.Filter = "Profile files(*.xml)|*.xml|All Files(*)|*";
            this.openFileDialog3.Title = "Open profile";
            this.saveFileDialog1.Filter = "Profile files(*.xml)|*.xml|All Files(*)|*";
            this.saveFileDialog1.Title = "Save profile";
            //
            // timers
            //
            this.tmrSaveFile.Interval = 300000;
            this.tmrSaveFile.Enabled = true;
            this.tmrSaveFile.Tick += new System.EventHandler(this.tmrSaveFile_Tick);
            this.tmrFailRetry.Tick += new System.EventHandler(this.tmrFailRetry_Tick);
            this.timerSendControl.Interval = 1000;
            this.timerSendControl.Tick += new System.EventHandler(this.timerSendControl_Tick);
            //
            // background workers
            //
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            this.backgroundWorkerGetList.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerGetList_RunWorkerCompleted);
            this.backgroundWorkerSendViaSMTP.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerSendViaSMTP_RunWorkerCompleted);
            this.backgroundWorkerSendViaGMail.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerSendViaGMail_RunWorkerCompleted);
            this.backgroundWorkerPauseSending.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerPauseSending_RunWorkerCompleted);
            this.backgroundWorkerStopSending.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerStopSending_RunWorkerCompleted);
            this.backgroundWorkerImportExternalText.WorkerReportsProgress = true;
            this.backgroundWorkerImportExternalText.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerImportExternalText_ProgressChanged);
            //
            // frmMainSMSMailEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(920, 640);
            this.Controls.Add(this.popupContainerControl1);
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.statusBar1);
            this.Name = "frmMainSMSMailEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VeltaRa Bulk SMS From PC";
            this.Load += new System.EventHandler(this.frmMainMailEditor_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
