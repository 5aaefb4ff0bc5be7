/*
 * Runs a four-page activation wizard (welcome, licence agreement, serial entry, completion) that
 * checks a serial typed into four five-character boxes against the key list of the edition picked
 * in a combo box. The registration record is row 0 of the MWS_KEY table in DataSetRegistration,
 * which SMSMWSCryptoXML reads from and writes to an encrypted file in the system directory. On
 * Finish, the joined key, edition code, activation date and licence flags are written to that row
 * and the file is rewritten. Without showing the form, callers can use IsAlreadyRegister to reload
 * the file and recheck the stored key, or SetIsAlreadyInstalled to set DemoIsExpired in it.
 * myApplicationVersion is shared state: the combo box or the file sets it, and IsGoodKeyNewJobbox
 * uses it to choose which key list to search.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Diagnostics;
using MWS.Wizard;
using DevExpress.XtraEditors.Mask;

namespace GalteDor
{
	/// <summary>
	/// Summary description for SMSREGISTRATION.
	/// </summary>
	public class SMSREGISTRATION : System.Windows.Forms.Form
	{
		// these 4 constants are the pages of the Wixard
		private const int			   PAGE_WELCOME = 0;
		/// <summary>
		/// These indices are compared with e.NewIndex in the switch-page handlers, so they must
		/// follow the order of wizard1.Pages: wizardPage1, wizardPage2, wizardPage3, wizardPage5.
		/// PAGE_END (3) is therefore wizardPage5.
		/// </summary>
		private const int			   PAGE_LICENCE = 1;
		private const int			   PAGE_SERIAL = 2;
		private const int			   PAGE_END= 3;

		/// <summary>
		/// Together with textEditKey1, these boxes hold the four five-character segments that are
		/// joined into the full serial.
		/// </summary>
		DevExpress.XtraEditors.TextEdit textEditKey3;
		DevExpress.XtraEditors.TextEdit textEditKey4;
		DevExpress.XtraEditors.TextEdit textEditKey2;
		// True if The Demo Expried
		public bool TheDemoIsOver=false;
		// for the Version of the apllication
		int			myApplicationVersion=0;
		// this is for the diferente version of the application
		private const int MASSMAILINGNEWS_FREE = 0;
		/// <summary>
		/// Edition codes are stored in myApplicationVersion and in the BulkSMSFromPCVersion column;
		/// SetTheGoodAppVersion maps combo indices 0 to 4 onto these same values.
		/// </summary>
		private const int MASSMAILINGNEWS_PERSONAL = 1;
		private const int MASSMAILINGNEWS_STANDARD= 2;
		private const int MASSMAILINGNEWS_ENTERPRISE = 3;
		private const int MASSMAILINGNEWS_SPECIAL_EDITION = 4;

		/// <summary>
		/// Accepted full keys for each edition; IsGoodKeyNewJobbox compares the joined four-box
		/// text to each entry with exact, case-sensitive string equality.
		/// </summary>
		private string[] MyMassMailingNewsFree_KeyPossibility= new string[3] {"<FREE_SERIAL_KEY_1>","<FREE_SERIAL_KEY_2>","<FREE_SERIAL_KEY_3>"} ;
		private string[] MyMassMailingNewsPersonal_KeyPossibility= new string[4] {"<PERSONAL_SERIAL_KEY_1>","<PERSONAL_SERIAL_KEY_2>","<PERSONAL_SERIAL_KEY_3>","<PERSONAL_SERIAL_KEY_4>"} ;
		private string[] MyMassMailingNewsStandard_KeyPossibility= new string[4] {"<STANDARD_SERIAL_KEY_1>","<STANDARD_SERIAL_KEY_2>","<STANDARD_SERIAL_KEY_3>","<STANDARD_SERIAL_KEY_4>"} ;
		private string[] MyMassMailingNewsEnterprise_KeyPossibility= new string[4] {"<ENTERPRISE_SERIAL_KEY_1>","<ENTERPRISE_SERIAL_KEY_2>","<ENTERPRISE_SERIAL_KEY_3>","<ENTERPRISE_SERIAL_KEY_4>"} ;
		private string[] MyMassMailingNewsSpecialEdition_KeyPossibility= new string[4] {"<SPECIAL_SERIAL_KEY_1>","<SPECIAL_SERIAL_KEY_2>","<SPECIAL_SERIAL_KEY_3>","<SPECIAL_SERIAL_KEY_4>"} ;

		/// <summary>
		/// Stays 0 (the free edition) until the combo box changes or IsAlreadyRegister reads a
		/// stored value.
		/// </summary>
		public int MyApplicationVersion
		{
			get{return this.myApplicationVersion;}
		}
		#region "Serial number"
		/// <summary>
		/// Both values are set in the constructor and used by every read and write of the
		/// registration file.
		/// </summary>
		SMSMWSCryptoXML MyEncryptor;
		string	MyEncryptedFileName;
		#endregion

		// TheDate we register the softwar
		string DateEnregistrement;
		// THe Version of the Software
		string BulkSMSFromPCVersion;
		// Is the Application is Register
		bool theApplicationIsRegistered=false;
		// this bool is true if the application is already Licenced
		// for the old program is always true
		// for the new trial it si by default false

		bool isAlreadyLicenced =false;
		public bool TheApplicationIsRegistered
		{
			get{return this.theApplicationIsRegistered;}
		}
		bool isADemoVersion = false;
		public bool IsAlreadyLicenced
		{
			get{return this.isAlreadyLicenced;}
		}
		public bool IsADemoVersion
		{
			get{return this.isADemoVersion;}
		}

		private System.ComponentModel.IContainer components;
		private System.Data.DataSet DataSetRegistration;
		private System.Data.DataColumn Adresse;
		private System.Data.DataColumn Prenom;
		private System.Data.DataColumn Nom;
		private System.Data.DataColumn Ville;
		private System.Data.DataColumn Province;
		private System.Data.DataColumn Pays;
		private System.Data.DataColumn CodePostal;
		private System.Data.DataColumn Telephone;
		private System.Data.DataColumn Email;
		private System.Data.DataColumn SiteWeb;
		private System.Data.DataColumn Entreprise;
		private System.Windows.Forms.Label lbllabel2;
		private System.Windows.Forms.Label lbllabel3;
		private System.Data.DataColumn Promotion;
		private System.Data.DataColumn Key;
		private System.Data.DataTable MWS_KEY;
		private System.Windows.Forms.Label lbllabel6;
		private System.Windows.Forms.Label lbllabel1;
		private DevExpress.XtraEditors.TextEdit textEditKey1;
		private System.Data.DataColumn Prefix;
		private System.Data.DataColumn UserIsRegistered;
		private System.Data.DataColumn SourceAchat;
		private System.Data.DataColumn DateAchat;
		private System.Windows.Forms.RichTextBox rtbrichTextBox1;
		private DevExpress.XtraEditors.CheckEdit CheckEditUserIsRegistered;
		private System.Windows.Forms.Label lbllabel13;
		private System.Data.DataColumn DemoIsExpired;
		private System.Data.DataColumn IsLicenced;
		private MWS.Wizard.Wizard wizard1;
		private MWS.Wizard.WizardPage wizardPage5;
		private MWS.Wizard.WizardPage wizardPage3;
		private DevExpress.XtraEditors.GroupControl GroupControl1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private MWS.Wizard.WizardPage wizardPage2;
		private MWS.Wizard.WizardPage wizardPage1;
		private System.Windows.Forms.Label lbllabel18;
		private System.Windows.Forms.Label lbllabel19;
		private System.Windows.Forms.Label lbllabel20;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.LinkLabel llblinkLabelWeb;
		private System.Windows.Forms.PictureBox pictureBox4;
		private System.Windows.Forms.Label lbllabel22;
		private System.Windows.Forms.Label lbllabel23;
		private System.Windows.Forms.Label lbllabel24;
		private System.Windows.Forms.Label lbllabel25;
		private System.Windows.Forms.Label lbllabel26;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditJobboxVersion;
		private System.Windows.Forms.Label lbllabel27;
		private DevExpress.XtraEditors.CheckEdit CheckEditAcceptContract;
		private System.Data.DataColumn dataColumn2;
		private System.Data.DataColumn dataColumn1;
		private System.Data.DataColumn dataColumn3;
		private System.Data.DataColumn dataColumn4;

		public SMSREGISTRATION()
		{
			// Finish stays disabled until wizard1_AfterSwitchPages shows PAGE_END.
			InitializeComponent();
			wizard1.FinishEnabled=false;
			// Set the app Directory
			string strDataDir = Environment.SystemDirectory;
			// The file lives under Environment.SystemDirectory, so writing it can need elevated
			// rights; the Finish error message asks for an administrator.
			MyEncryptedFileName = strDataDir + @"\wsbsfpcApp.enc";
			MyEncryptor = new SMSMWSCryptoXML("BulkSMSFromPCCodeName","<ENCRYPTION_PASSWORD>");
			// Holds the entry assembly's version text; this string field is separate from the
			// integer BulkSMSFromPCVersion column, which stores the edition code.
			BulkSMSFromPCVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
			DateEnregistrement="";

			// The data-bound registered check box is moved and sent behind the other group
			// controls; Finish sets it so the binding writes UserIsRegistered into the row.
			CheckEditUserIsRegistered.Location = new Point(16,160);
			CheckEditUserIsRegistered.SendToBack();
// for the rtf
			if(File.Exists(Application.StartupPath+@"\Eula.rtf"))
			{
				// When Eula.rtf is absent, the licence box keeps the text it was given at design
				// time.
				this.rtbrichTextBox1.LoadFile(Application.StartupPath+@"\Eula.rtf");
			}
			// set application kin 
			this.myApplicationVersion = 0;		

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SMSREGISTRATION));
			this.DataSetRegistration = new System.Data.DataSet();
			this.MWS_KEY = new System.Data.DataTable();
			this.Adresse = new System.Data.DataColumn();
			this.Prenom = new System.Data.DataColumn();
			this.Nom = new System.Data.DataColumn();
			this.Ville = new System.Data.DataColumn();
			this.Province = new System.Data.DataColumn();
			this.Pays = new System.Data.DataColumn();
			this.CodePostal = new System.Data.DataColumn();
			this.Telephone = new System.Data.DataColumn();
			this.Email = new System.Data.DataColumn();
			this.SiteWeb = new System.Data.DataColumn();
			this.Entreprise = new System.Data.DataColumn();
			this.Promotion = new System.Data.DataColumn();
			this.Key = new System.Data.DataColumn();
			this.Prefix = new System.Data.DataColumn();
			this.UserIsRegistered = new System.Data.DataColumn();
			this.SourceAchat = new System.Data.DataColumn();
			this.DateAchat = new System.Data.DataColumn();
			this.DemoIsExpired = new System.Data.DataColumn();
			this.IsLicenced = new System.Data.DataColumn();
			this.dataColumn2 = new System.Data.DataColumn();
			this.dataColumn1 = new System.Data.DataColumn();
			this.dataColumn3 = new System.Data.DataColumn();
			this.dataColumn4 = new System.Data.DataColumn();
			this.wizard1 = new MWS.Wizard.Wizard();
			this.wizardPage3 = new MWS.Wizard.WizardPage();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.lbllabel6 = new System.Windows.Forms.Label();
			this.GroupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.comboBoxEditJobboxVersion = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lbllabel27 = new System.Windows.Forms.Label();
			this.textEditKey1 = new DevExpress.XtraEditors.TextEdit();
			this.textEditKey4 = new DevExpress.XtraEditors.TextEdit();
			this.lbllabel1 = new System.Windows.Forms.Label();
			this.textEditKey2 = new DevExpress.XtraEditors.TextEdit();
			this.lbllabel2 = new System.Windows.Forms.Label();
			this.lbllabel3 = new System.Windows.Forms.Label();
			this.textEditKey3 = new DevExpress.XtraEditors.TextEdit();
			this.CheckEditUserIsRegistered = new DevExpress.XtraEditors.CheckEdit();
			this.wizardPage2 = new MWS.Wizard.WizardPage();
			this.rtbrichTextBox1 = new System.Windows.Forms.RichTextBox();
			this.lbllabel13 = new System.Windows.Forms.Label();
			this.CheckEditAcceptContract = new DevExpress.XtraEditors.CheckEdit();
			this.wizardPage1 = new MWS.Wizard.WizardPage();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.lbllabel22 = new System.Windows.Forms.Label();
			this.lbllabel25 = new System.Windows.Forms.Label();
			this.lbllabel26 = new System.Windows.Forms.Label();
			this.lbllabel23 = new System.Windows.Forms.Label();
			this.lbllabel24 = new System.Windows.Forms.Label();
			this.wizardPage5 = new MWS.Wizard.WizardPage();
			this.lbllabel20 = new System.Windows.Forms.Label();
			this.llblinkLabelWeb = new System.Windows.Forms.LinkLabel();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.lbllabel18 = new System.Windows.Forms.Label();
			this.lbllabel19 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.DataSetRegistration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MWS_KEY)).BeginInit();
			this.wizard1.SuspendLayout();
			this.wizardPage3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GroupControl1)).BeginInit();
			this.GroupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEditJobboxVersion.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditKey1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditKey4.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditKey2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditKey3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.CheckEditUserIsRegistered.Properties)).BeginInit();
			this.wizardPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.CheckEditAcceptContract.Properties)).BeginInit();
			this.wizardPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
			this.wizardPage5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			this.SuspendLayout();
			// 
			// DataSetRegistration
			// 
			this.DataSetRegistration.DataSetName = "NewDataSet";
			this.DataSetRegistration.Locale = new System.Globalization.CultureInfo("fr-CA");
			this.DataSetRegistration.Tables.AddRange(new System.Data.DataTable[] {
																					 this.MWS_KEY});
			// 
			// MWS_KEY
			// 
			this.MWS_KEY.Columns.AddRange(new System.Data.DataColumn[] {
																		   this.Adresse,
																		   this.Prenom,
																		   this.Nom,
																		   this.Ville,
																		   this.Province,
																		   this.Pays,
																		   this.CodePostal,
																		   this.Telephone,
																		   this.Email,
																		   this.SiteWeb,
																		   this.Entreprise,
																		   this.Promotion,
																		   this.Key,
																		   this.Prefix,
																		   this.UserIsRegistered,
																		   this.SourceAchat,
																		   this.DateAchat,
																		   this.DemoIsExpired,
																		   this.IsLicenced,
																		   this.dataColumn2,
																		   this.dataColumn1,
																		   this.dataColumn3,
																		   this.dataColumn4});
			this.MWS_KEY.TableName = "MWS_KEY";
			// 
			// Adresse
			// 
			this.Adresse.ColumnName = "Adresse";
			this.Adresse.DefaultValue = "";
			// 
			// Prenom
			// 
			this.Prenom.ColumnName = "Prenom";
			this.Prenom.DefaultValue = "";
			// 
			// Nom
			// 
			this.Nom.ColumnName = "Nom";
			this.Nom.DefaultValue = "";
			// 
			// Ville
			// 
			this.Ville.ColumnName = "Ville";
			this.Ville.DefaultValue = "";
			// 
			// Province
			// 
			this.Province.ColumnName = "Province";
			this.Province.DefaultValue = "";
			// 
			// Pays
			// 
			this.Pays.ColumnName = "Pays";
			this.Pays.DefaultValue = "";
			// 
			// CodePostal
			// 
			this.CodePostal.ColumnName = "CodePostal";
			this.CodePostal.DefaultValue = "";
			// 
			// Telephone
			// 
			this.Telephone.ColumnName = "Telephone";
			this.Telephone.DefaultValue = "";
			// 
			// Email
			// 
			this.Email.ColumnName = "Email";
			this.Email.DefaultValue = "";
			// 
			// SiteWeb
			// 
			this.SiteWeb.ColumnName = "SiteWeb";
			this.SiteWeb.DefaultValue = "";
			// 
			// Entreprise
			// 
			this.Entreprise.ColumnName = "Entreprise";
			this.Entreprise.DefaultValue = "";
			// 
			// Promotion
			// 
			this.Promotion.ColumnName = "Promotion";
			this.Promotion.DataType = typeof(bool);
			this.Promotion.DefaultValue = false;
			// 
			// Key
			// 
			this.Key.ColumnName = "Key";
			this.Key.DefaultValue = "";
			// 
			// Prefix
			// 
			this.Prefix.ColumnName = "Prefix";
			this.Prefix.DefaultValue = "";
			// 
			// UserIsRegistered
			// 
			this.UserIsRegistered.ColumnName = "UserIsRegistered";
			this.UserIsRegistered.DataType = typeof(bool);
			this.UserIsRegistered.DefaultValue = false;
			// 
			// SourceAchat
			// 
			this.SourceAchat.ColumnName = "SourceAchat";
			this.SourceAchat.DefaultValue = "";
			// 
			// DateAchat
			// 
			this.DateAchat.ColumnName = "DateAchat";
			this.DateAchat.DefaultValue = "";
			// 
			// DemoIsExpired
			// 
			this.DemoIsExpired.ColumnName = "DemoIsExpired";
			this.DemoIsExpired.DataType = typeof(bool);
			this.DemoIsExpired.DefaultValue = false;
			// 
			// IsLicenced
			// 
			this.IsLicenced.ColumnName = "IsLicenced";
			this.IsLicenced.DefaultValue = "false";
			// 
			// dataColumn2
			// 
			this.dataColumn2.Caption = "BulkSMSFromPCVersion";
			this.dataColumn2.ColumnName = "BulkSMSFromPCVersion";
			this.dataColumn2.DataType = typeof(int);
			// 
			// dataColumn1
			// 
			this.dataColumn1.ColumnName = "Extension";
			this.dataColumn1.DefaultValue = "";
			// 
			// dataColumn3
			// 
			this.dataColumn3.ColumnName = "DateActivation";
			this.dataColumn3.DataType = typeof(System.DateTime);
			// 
			// dataColumn4
			// 
			this.dataColumn4.ColumnName = "QTEMoisActive";
			this.dataColumn4.DataType = typeof(int);
			// 
			// wizard1
			// 
			this.wizard1.Controls.Add(this.wizardPage5);
			this.wizard1.Controls.Add(this.wizardPage3);
			this.wizard1.Controls.Add(this.wizardPage2);
			this.wizard1.Controls.Add(this.wizardPage1);
			this.wizard1.FinishVisible = true;
			this.wizard1.HeaderImage = ((System.Drawing.Image)(resources.GetObject("wizard1.HeaderImage")));
			resources.ApplyResources(this.wizard1, "wizard1");
			this.wizard1.Name = "wizard1";
			this.wizard1.Pages.AddRange(new MWS.Wizard.WizardPage[] {
																		this.wizardPage1,
																		this.wizardPage2,
																		this.wizardPage3,
																		this.wizardPage5});
			this.wizard1.Finish += new System.EventHandler(this.wizard1_Finish);
			this.wizard1.AfterSwitchPages += new MWS.Wizard.Wizard.AfterSwitchPagesEventHandler(this.wizard1_AfterSwitchPages);
			this.wizard1.BeforeSwitchPages += new MWS.Wizard.Wizard.BeforeSwitchPagesEventHandler(this.wizard1_BeforeSwitchPages);
			this.wizard1.Cancel += new System.ComponentModel.CancelEventHandler(this.wizard1_Cancel);
			// 
			// wizardPage3
			// 
			this.wizardPage3.Controls.Add(this.pictureBox2);
			this.wizardPage3.Controls.Add(this.lbllabel6);
			this.wizardPage3.Controls.Add(this.GroupControl1);
			this.wizardPage3.Description = "Enter your serial number";
			resources.ApplyResources(this.wizardPage3, "wizardPage3");
			this.wizardPage3.Name = "wizardPage3";
			this.wizardPage3.Title = "Bulk SMS From PC Activattion Wizard";
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = global::GalteDor.Properties.Resources.RegistrationBUlk;
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			// 
			// lbllabel6
			// 
			this.lbllabel6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbllabel6.ForeColor = System.Drawing.SystemColors.WindowText;
			resources.ApplyResources(this.lbllabel6, "lbllabel6");
			this.lbllabel6.Name = "lbllabel6";
			// 
			// GroupControl1
			// 
			this.GroupControl1.Controls.Add(this.comboBoxEditJobboxVersion);
			this.GroupControl1.Controls.Add(this.lbllabel27);
			this.GroupControl1.Controls.Add(this.textEditKey1);
			this.GroupControl1.Controls.Add(this.textEditKey4);
			this.GroupControl1.Controls.Add(this.lbllabel1);
			this.GroupControl1.Controls.Add(this.textEditKey2);
			this.GroupControl1.Controls.Add(this.lbllabel2);
			this.GroupControl1.Controls.Add(this.lbllabel3);
			this.GroupControl1.Controls.Add(this.textEditKey3);
			this.GroupControl1.Controls.Add(this.CheckEditUserIsRegistered);
			resources.ApplyResources(this.GroupControl1, "GroupControl1");
			this.GroupControl1.Name = "GroupControl1";
			// 
			// comboBoxEditJobboxVersion
			// 
			resources.ApplyResources(this.comboBoxEditJobboxVersion, "comboBoxEditJobboxVersion");
			this.comboBoxEditJobboxVersion.Name = "comboBoxEditJobboxVersion";
			this.comboBoxEditJobboxVersion.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																															  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.comboBoxEditJobboxVersion.Properties.Items.AddRange(new object[] {
																					  resources.GetString("comboBoxEditJobboxVersion.Properties.Items"),
																					  resources.GetString("comboBoxEditJobboxVersion.Properties.Items1"),
																					  resources.GetString("comboBoxEditJobboxVersion.Properties.Items2"),
																					  resources.GetString("comboBoxEditJobboxVersion.Properties.Items3")});
			this.comboBoxEditJobboxVersion.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditJobboxVersion_SelectedIndexChanged);
			// 
			// lbllabel27
			// 
			resources.ApplyResources(this.lbllabel27, "lbllabel27");
			this.lbllabel27.Name = "lbllabel27";
			// 
			// textEditKey1
			// 
			resources.ApplyResources(this.textEditKey1, "textEditKey1");
			this.textEditKey1.Name = "textEditKey1";
			this.textEditKey1.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.textEditKey1.Properties.Mask.EditMask = resources.GetString("textEditKey1.Properties.Mask.EditMask");
			this.textEditKey1.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditKey1.Properties.Mask.MaskType")));
			this.textEditKey1.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("textEditKey1.Properties.Mask.ShowPlaceHolders")));
			this.textEditKey1.EditValueChanged += new System.EventHandler(this.textEditKey1_EditValueChanged);
			// 
			// textEditKey4
			// 
			resources.ApplyResources(this.textEditKey4, "textEditKey4");
			this.textEditKey4.Name = "textEditKey4";
			this.textEditKey4.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.textEditKey4.Properties.Mask.EditMask = resources.GetString("textEditKey4.Properties.Mask.EditMask");
			this.textEditKey4.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditKey4.Properties.Mask.MaskType")));
			this.textEditKey4.EditValueChanged += new System.EventHandler(this.textEditKey4_EditValueChanged);
			// 
			// lbllabel1
			// 
			resources.ApplyResources(this.lbllabel1, "lbllabel1");
			this.lbllabel1.Name = "lbllabel1";
			// 
			// textEditKey2
			// 
			resources.ApplyResources(this.textEditKey2, "textEditKey2");
			this.textEditKey2.Name = "textEditKey2";
			this.textEditKey2.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.textEditKey2.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("textEditKey2.Properties.Mask.AutoComplete")));
			this.textEditKey2.Properties.Mask.EditMask = resources.GetString("textEditKey2.Properties.Mask.EditMask");
			this.textEditKey2.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditKey2.Properties.Mask.MaskType")));
			this.textEditKey2.EditValueChanged += new System.EventHandler(this.textEditKey2_EditValueChanged);
			// 
			// lbllabel2
			// 
			resources.ApplyResources(this.lbllabel2, "lbllabel2");
			this.lbllabel2.Name = "lbllabel2";
			// 
			// lbllabel3
			// 
			resources.ApplyResources(this.lbllabel3, "lbllabel3");
			this.lbllabel3.Name = "lbllabel3";
			// 
			// textEditKey3
			// 
			resources.ApplyResources(this.textEditKey3, "textEditKey3");
			this.textEditKey3.Name = "textEditKey3";
			this.textEditKey3.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.textEditKey3.Properties.Mask.EditMask = resources.GetString("textEditKey3.Properties.Mask.EditMask");
			this.textEditKey3.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditKey3.Properties.Mask.MaskType")));
			this.textEditKey3.EditValueChanged += new System.EventHandler(this.textEditKey3_EditValueChanged);
			// 
			// CheckEditUserIsRegistered
			// 
			this.CheckEditUserIsRegistered.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.DataSetRegistration, "MWS_KEY.UserIsRegistered", true));
			resources.ApplyResources(this.CheckEditUserIsRegistered, "CheckEditUserIsRegistered");
			this.CheckEditUserIsRegistered.Name = "CheckEditUserIsRegistered";
			this.CheckEditUserIsRegistered.Properties.Caption = resources.GetString("CheckEditUserIsRegistered.Properties.Caption");
			// 
			// wizardPage2
			// 
			this.wizardPage2.Controls.Add(this.rtbrichTextBox1);
			this.wizardPage2.Controls.Add(this.lbllabel13);
			this.wizardPage2.Controls.Add(this.CheckEditAcceptContract);
			this.wizardPage2.Description = "Agreement between Contoso Labs and you.";
			resources.ApplyResources(this.wizardPage2, "wizardPage2");
			this.wizardPage2.Name = "wizardPage2";
			this.wizardPage2.Title = "Bulk SMS From PC Activattion Wizard";
			this.wizardPage2.Click += new System.EventHandler(this.wizardPage2_Click);
			// 
			// rtbrichTextBox1
			// 
			this.rtbrichTextBox1.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.rtbrichTextBox1, "rtbrichTextBox1");
			this.rtbrichTextBox1.Name = "rtbrichTextBox1";
			this.rtbrichTextBox1.ReadOnly = true;
			// 
			// lbllabel13
			// 
			resources.ApplyResources(this.lbllabel13, "lbllabel13");
			this.lbllabel13.Name = "lbllabel13";
			// 
			// CheckEditAcceptContract
			// 
			resources.ApplyResources(this.CheckEditAcceptContract, "CheckEditAcceptContract");
			this.CheckEditAcceptContract.Name = "CheckEditAcceptContract";
			this.CheckEditAcceptContract.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CheckEditAcceptContract.Properties.Appearance.Options.UseFont = true;
			this.CheckEditAcceptContract.Properties.Caption = resources.GetString("CheckEditAcceptContract.Properties.Caption");
			this.CheckEditAcceptContract.CheckedChanged += new System.EventHandler(this.CheckEditAcceptContract_CheckedChanged);
			// 
			// wizardPage1
			// 
			this.wizardPage1.Controls.Add(this.pictureBox4);
			this.wizardPage1.Controls.Add(this.lbllabel22);
			this.wizardPage1.Controls.Add(this.lbllabel25);
			this.wizardPage1.Controls.Add(this.lbllabel26);
			this.wizardPage1.Controls.Add(this.lbllabel23);
			this.wizardPage1.Controls.Add(this.lbllabel24);
			this.wizardPage1.Description = "The steps of the activation ";
			resources.ApplyResources(this.wizardPage1, "wizardPage1");
			this.wizardPage1.Name = "wizardPage1";
			this.wizardPage1.Title = "Bulk SMS From PC Activattion Wizard";
			// 
			// pictureBox4
			// 
			this.pictureBox4.Image = global::GalteDor.Properties.Resources.RegistrationBUlk;
			resources.ApplyResources(this.pictureBox4, "pictureBox4");
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.TabStop = false;
			// 
			// lbllabel22
			// 
			resources.ApplyResources(this.lbllabel22, "lbllabel22");
			this.lbllabel22.Name = "lbllabel22";
			// 
			// lbllabel25
			// 
			resources.ApplyResources(this.lbllabel25, "lbllabel25");
			this.lbllabel25.Name = "lbllabel25";
			// 
			// lbllabel26
			// 
			resources.ApplyResources(this.lbllabel26, "lbllabel26");
			this.lbllabel26.Name = "lbllabel26";
			// 
			// lbllabel23
			// 
			resources.ApplyResources(this.lbllabel23, "lbllabel23");
			this.lbllabel23.Name = "lbllabel23";
			// 
			// lbllabel24
			// 
			resources.ApplyResources(this.lbllabel24, "lbllabel24");
			this.lbllabel24.Name = "lbllabel24";
			// 
			// wizardPage5
			// 
			this.wizardPage5.Controls.Add(this.lbllabel20);
			this.wizardPage5.Controls.Add(this.llblinkLabelWeb);
			this.wizardPage5.Controls.Add(this.pictureBox3);
			this.wizardPage5.Controls.Add(this.lbllabel18);
			this.wizardPage5.Controls.Add(this.lbllabel19);
			this.wizardPage5.Description = "Bravo! The recording is complete";
			resources.ApplyResources(this.wizardPage5, "wizardPage5");
			this.wizardPage5.Name = "wizardPage5";
			this.wizardPage5.Title = "Bulk SMS From PC Activattion Wizard";
			// 
			// lbllabel20
			// 
			resources.ApplyResources(this.lbllabel20, "lbllabel20");
			this.lbllabel20.Name = "lbllabel20";
			// 
			// llblinkLabelWeb
			// 
			resources.ApplyResources(this.llblinkLabelWeb, "llblinkLabelWeb");
			this.llblinkLabelWeb.Name = "llblinkLabelWeb";
			this.llblinkLabelWeb.TabStop = true;
			this.llblinkLabelWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblinkLabelWeb_LinkClicked);
			// 
			// pictureBox3
			// 
			this.pictureBox3.Image = global::GalteDor.Properties.Resources.RegistrationBUlk;
			resources.ApplyResources(this.pictureBox3, "pictureBox3");
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.TabStop = false;
			// 
			// lbllabel18
			// 
			resources.ApplyResources(this.lbllabel18, "lbllabel18");
			this.lbllabel18.ForeColor = System.Drawing.Color.Red;
			this.lbllabel18.Name = "lbllabel18";
			// 
			// lbllabel19
			// 
			resources.ApplyResources(this.lbllabel19, "lbllabel19");
			this.lbllabel19.Name = "lbllabel19";
			// 
			// SMSREGISTRATION
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.wizard1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "SMSREGISTRATION";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.Load += new System.EventHandler(this.REGISTRATION_Load);
			((System.ComponentModel.ISupportInitialize)(this.DataSetRegistration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MWS_KEY)).EndInit();
			this.wizard1.ResumeLayout(false);
			this.wizardPage3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GroupControl1)).EndInit();
			this.GroupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEditJobboxVersion.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditKey1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditKey4.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditKey2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditKey3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CheckEditUserIsRegistered.Properties)).EndInit();
			this.wizardPage2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.CheckEditAcceptContract.Properties)).EndInit();
			this.wizardPage1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
			this.wizardPage5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Application Specific functions
		/// <summary>
		/// Unchecking the agreement box raises CheckedChanged, which disables Next, so the user
		/// must accept again before going forward. The wizard is then sent back to the serial page.
		/// </summary>
		private void WrongSerialNumberError()
		{
			MessageBox.Show(this,
							"Wrong Serial Number. Please try again or contact us to obtain a good serial number", 
							"Wrong Serial Number",
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning,
							MessageBoxDefaultButton.Button1);
			CheckEditAcceptContract.Checked =false;
			wizard1.SelectedPage =wizardPage3;
		}
		/// <summary>
		/// If the file exists, it is decoded, row 0's DemoIsExpired is set to true, and the data is
		/// written back. Any exception, such as a failed decode or an empty table, is swallowed and
		/// the file stays as it was.
		/// </summary>
		public void SetIsAlreadyInstalled()
		{
			if(File.Exists(MyEncryptedFileName) )
			{
				try
				{
					this.DataSetRegistration = MyEncryptor.ReadEncryptedXML(MyEncryptedFileName);
					if(this.DataSetRegistration!=null)
					{
						string theKey =Convert.ToString(this.DataSetRegistration.Tables["MWS_KEY"].Rows[0]["Key"]);
						this.DataSetRegistration.Tables["MWS_KEY"].Rows[0]["DemoIsExpired"]=true;
						// AcceptChanges marks the edit as committed before the DataSet is
						// serialized back to the encrypted file.
						this.DataSetRegistration.AcceptChanges();
						MyEncryptor.WriteEncryptedXML(this.DataSetRegistration,MyEncryptedFileName);
						this.theApplicationIsRegistered = false;
					}
				}
				catch
				{
					
				}
			}
		}
		/// <summary>
		/// Returns true only when the file exists, decodes, and its stored key appears in the key
		/// list of its stored edition. The ref flags are filled from DemoIsExpired and IsLicenced;
		/// they keep their incoming values if the file is missing or reading fails before they are
		/// assigned.
		/// </summary>
		public bool IsAlreadyRegister(ref bool IsAlreadyInstalled, ref bool IsAlreadyLicenced)
		{
			bool theSerialIsLegals = false;
			if(File.Exists(MyEncryptedFileName) )
			{
				try
				{
					this.DataSetRegistration = MyEncryptor.ReadEncryptedXML(MyEncryptedFileName);
					if(this.DataSetRegistration!=null)
					{
						string theKey =Convert.ToString(this.DataSetRegistration.Tables["MWS_KEY"].Rows[0]["Key"]);
						IsAlreadyInstalled = Convert.ToBoolean(this.DataSetRegistration.Tables["MWS_KEY"].Rows[0]["DemoIsExpired"]);
						// IsLicenced is an untyped column whose default is the string "false";
						// Convert.ToBoolean parses "true" or "false" text in any letter case.
						IsAlreadyLicenced= Convert.ToBoolean(this.DataSetRegistration.Tables["MWS_KEY"].Rows[0]["IsLicenced"]);
						// This must come before the key check, because IsGoodKeyNewJobbox chooses
						// its list from myApplicationVersion. A DBNull here makes Convert.ToInt32
						// throw, and the catch turns that into false.
						this.myApplicationVersion = Convert.ToInt32(this.DataSetRegistration.Tables["MWS_KEY"].Rows[0]["BulkSMSFromPCVersion"]);
						this.theApplicationIsRegistered = IsAlreadyInstalled;
						this.isAlreadyLicenced = IsAlreadyLicenced;
						theSerialIsLegals = IsGoodKeyNewJobbox(theKey);
					}
				}
				catch
				{
					theSerialIsLegals = false;
				}
			}
			return 	theSerialIsLegals;
	}
		
		
		/// <summary>
		/// this fonction just test if the Key is right
		/// </summary>
		/// <param name="theKey"></param>
		/// <returns></returns>
		/// 
		private bool IsGoodKeyNewJobbox(string theKey)
		{
			// Only the list for the current edition is searched. For example, with version 2 a key
			// found in the Standard list returns true, while the same key with version 1 returns
			// false. A code outside 0 to 4 matches no case and returns false.
			switch(this.myApplicationVersion)
			{
				case MASSMAILINGNEWS_FREE:
				{
					for(int i=0;i<this.MyMassMailingNewsFree_KeyPossibility.Length;i++)
					{
					if(theKey == this.MyMassMailingNewsFree_KeyPossibility[i])
						{
							// On a match, the edition is set to the code the switch already
							// selected, so its value does not change.
							this.myApplicationVersion =MASSMAILINGNEWS_FREE;
							return true;
						}
					}
					break;
				}
				case MASSMAILINGNEWS_PERSONAL:
				{
					for(int i=0;i<this.MyMassMailingNewsPersonal_KeyPossibility.Length;i++)
					{
					if(theKey == this.MyMassMailingNewsPersonal_KeyPossibility[i])
						{
							this.myApplicationVersion =MASSMAILINGNEWS_PERSONAL;
							return true;
						}
					}
					break;
				}
				case MASSMAILINGNEWS_STANDARD:
				{
					for(int i=0;i<this.MyMassMailingNewsStandard_KeyPossibility.Length;i++)
					{
					if(theKey == this.MyMassMailingNewsStandard_KeyPossibility[i])
						{
							this.myApplicationVersion =MASSMAILINGNEWS_STANDARD;
							return true;
						}
					}
					break;
				}
				case MASSMAILINGNEWS_ENTERPRISE:
				{
					for(int i=0;i<this.MyMassMailingNewsEnterprise_KeyPossibility.Length;i++)
					{
					if(theKey == this.MyMassMailingNewsEnterprise_KeyPossibility[i])
						{
							this.myApplicationVersion =MASSMAILINGNEWS_ENTERPRISE;
							return true;
						}
					}
					break;
				}
				case MASSMAILINGNEWS_SPECIAL_EDITION:
				{
					for(int i=0;i<this.MyMassMailingNewsSpecialEdition_KeyPossibility.Length;i++)
					{
					if(theKey == this.MyMassMailingNewsSpecialEdition_KeyPossibility[i])
						{
							this.myApplicationVersion =MASSMAILINGNEWS_SPECIAL_EDITION;
							return true;
						}
					}
					break;
				}
			}
			
			return false;

		}

		#endregion
		/// <summary>
		/// If the file exists, the decoded DataSet replaces the one built at design time, and the
		/// binding position for its MWS_KEY table is set to the first row. Otherwise, a blank row
		/// is added. Errors in either branch are ignored, so the form still opens.
		/// </summary>
		private void REGISTRATION_Load(object sender, System.EventArgs e)
		{
			
			if(File.Exists(MyEncryptedFileName) )
			{
				try
				{
					this.DataSetRegistration = MyEncryptor.ReadEncryptedXML(MyEncryptedFileName);
					if(this.DataSetRegistration!=null)
					{
						//if the file already exist we put to good record
						this.BindingContext[DataSetRegistration, "MWS_KEY"].Position = 0;
					}
					
				}
				catch
				{
				}
			}
			else
			{
				// if the file does not exist we create a new record
				try
				{
					// The new row takes the column defaults (empty strings and false); it is
					// committed as Rows[0] when Finish calls EndCurrentEdit.
					BindingContext[DataSetRegistration, "MWS_KEY"].AddNew();
				}
				catch
				{
				}
			}
		}

		private void CheckEditAcceptContract_CheckedChanged(object sender, System.EventArgs e)
		{
			// This sets Next to match the agreement box, as the PAGE_LICENCE case in
			// wizard1_AfterSwitchPages does when the page is shown again.
			if(this.CheckEditAcceptContract.Checked==false)
			{
				wizard1.NextEnabled=false;
			}
			else
			{
				wizard1.NextEnabled=true;
			}
		}

		private void llblinkLabelWeb_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			SydeTia.WebLink.Open("http://www.vendor-site.example");
		}
		/// <summary>
		/// When the User hit the Cancel button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void wizard1_Cancel(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Button2 (No) is the default, so pressing Enter does not abandon registration.
			if(MessageBox.Show(
								this,
								"Are sure you want to cancel the registration of the software?",
								"Registration cancellation",
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Warning,
								MessageBoxDefaultButton.Button2) ==DialogResult.Yes)
			{
				this.DialogResult = DialogResult.Cancel;
			}
			else
			{
				// this is to cancel the cancelation
				wizard1.BackEnabled = true;
				// Setting e.Cancel keeps the wizard open on its current page.
				e.Cancel=true;
			}
		}

		/// <summary>
		/// Sets the button state for the page just shown; Finish is enabled only on PAGE_END.
		/// </summary>
		private void wizard1_AfterSwitchPages(object sender, MWS.Wizard.Wizard.AfterSwitchPagesEventArgs e)
		{
			switch(e.NewIndex)
			{
				case PAGE_WELCOME:
					wizard1.FinishEnabled =false;
					wizard1.NextEnabled =true;
					break;
				case PAGE_LICENCE:
					wizard1.FinishEnabled =false;
					if(this.CheckEditAcceptContract.Checked ==true)
					{
						wizard1.NextEnabled =true;
					}
					else
					{
						wizard1.NextEnabled =false;
					}
					break;
				case PAGE_SERIAL:
					wizard1.FinishEnabled =false;
					wizard1.BackEnabled =true;
					// Next starts enabled only if all four key boxes are already full, for example
					// when the user comes back from a failed check.
					this.ActiveTheNextButtonIfSerialIsEnter();
					break;
				case PAGE_END:
					wizard1.FinishEnabled=true;
					wizard1.BackEnabled =true;
					break;
			}
			
		}

		/// <summary>
		/// thIs event is when the User is hit the FINISH Button it test the info and close if everything is Ok
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void wizard1_Finish(object sender, System.EventArgs e)
		{
			try
			{
				// Checking the bound box before EndCurrentEdit makes the binding push
				// UserIsRegistered = true into the row along with the pending new row.
				this.CheckEditUserIsRegistered.Checked=true;
				this.BindingContext[this.DataSetRegistration, "MWS_KEY"].EndCurrentEdit();	
				// The four segments are joined in order, so "ABCDE","FGHIJ","KLMNO","PQRST" are
				// stored as one 20-character key, the same string IsAlreadyRegister will later
				// check.
				this.DataSetRegistration.Tables["MWS_KEY"].Rows[0]["Key"]=this.textEditKey1.Text+this.textEditKey2.Text+this.textEditKey3.Text+this.textEditKey4.Text;
				this.DataSetRegistration.Tables["MWS_KEY"].Rows[0]["DemoIsExpired"]=false;
				this.DataSetRegistration.Tables["MWS_KEY"].Rows[0]["IsLicenced"]=true;
				this.DataSetRegistration.Tables["MWS_KEY"].Rows[0]["BulkSMSFromPCVersion"]=this.MyApplicationVersion;
				// DateActivation is a DateTime column, so the date string assigned here is
				// converted back to a DateTime on assignment.
				this.DataSetRegistration.Tables["MWS_KEY"].Rows[0]["DateActivation"]=DateTime.Today.ToString();
				// this is to put this.Registration to accept change if we hit OKbutton
				this.DataSetRegistration.AcceptChanges();
				// The file is written before the flag and DialogResult are set, so a write failure
				// skips them and goes to the catch.
				MyEncryptor.WriteEncryptedXML(this.DataSetRegistration,MyEncryptedFileName);
				this.theApplicationIsRegistered=true;
				this.DialogResult = DialogResult.OK;
			}
			catch(Exception)
			{
				MessageBox.Show(
					this, 
					"To register this software you have to be an Adminitrator of that computer. Close The program and run it as an administrator. You can visit our Web site FAQ Section for help.",
					"Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button1);
				// Closing with Cancel tells the caller that nothing was registered.
				this.DialogResult = this.DialogResult = DialogResult.Cancel;
			}
		}

		private void wizard1_BeforeSwitchPages(object sender, MWS.Wizard.Wizard.BeforeSwitchPagesEventArgs e)
		{
			// Validation runs only on the move to PAGE_END. A bad key stops the user on
			// PAGE_SERIAL, so Finish can only be reached with a key from the selected edition's
			// list.
			if(e.NewIndex == PAGE_END)
			{
				// Checked against the edition chosen in the combo box at this moment. If the combo
				// was never changed, the free list (edition 0) is used.
				string theKey = this.textEditKey1.Text+this.textEditKey2.Text+this.textEditKey3.Text+this.textEditKey4.Text;
				// for the soft version
				bool theSerialIsGood = IsGoodKeyNewJobbox(theKey );;
				if(theSerialIsGood)
				{
					e.NewIndex=PAGE_END;
				}

				else
				{
					if(!theSerialIsGood)
					{
						this.WrongSerialNumberError();
						e.NewIndex=PAGE_SERIAL;
					}
				}
			}
		}

		private void comboBoxEditJobboxVersion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.SetTheGoodAppVersion();
		}
		private void SetTheGoodAppVersion()
		{
			// A SelectedIndex of -1, meaning nothing is selected, matches no case and leaves the
			// edition unchanged.
			switch(this.comboBoxEditJobboxVersion.SelectedIndex)
			{
				case 0:
				{
					this.myApplicationVersion =MASSMAILINGNEWS_FREE;
					break;
				}
				case 1:
				{
					this.myApplicationVersion =MASSMAILINGNEWS_PERSONAL;
					break;
				}
				case 2:
				{
					this.myApplicationVersion =MASSMAILINGNEWS_STANDARD;
					break;
				}
				case 3:
				{
					this.myApplicationVersion =MASSMAILINGNEWS_ENTERPRISE;
					break;
				}
				case 4:
				{
					this.myApplicationVersion =MASSMAILINGNEWS_SPECIAL_EDITION;
					break;
				}
					
			}
		}
		private void textEditKey1_EditValueChanged(object sender, System.EventArgs e)
		{
			// Next is updated before focus moves, so filling the last needed box enables Next
			// right away.
			this.ActiveTheNextButtonIfSerialIsEnter();
			// Once five characters are typed, focus jumps to the next segment box.
			if(this.textEditKey1.Text.Length >=5)
			{
				this.textEditKey2.Focus();
			};
		}

		private void textEditKey2_EditValueChanged(object sender, System.EventArgs e)
		{
			this.ActiveTheNextButtonIfSerialIsEnter();
			if(this.textEditKey2.Text.Length >=5)
			{
				this.textEditKey3.Focus();
			};
		}

		private void textEditKey3_EditValueChanged(object sender, System.EventArgs e)
		{
			this.ActiveTheNextButtonIfSerialIsEnter();
			if(this.textEditKey3.Text.Length >=5)
			{
				this.textEditKey4.Focus();
			};
		}

		private void textEditKey4_EditValueChanged(object sender, System.EventArgs e)
		{
			this.ActiveTheNextButtonIfSerialIsEnter();
		}
		/// <summary>
		/// Next is enabled only when every box holds exactly five characters; for example, lengths
		/// 5, 5, 5 and 4 leave it disabled. This runs on every edit of any box.
		/// </summary>
		private void ActiveTheNextButtonIfSerialIsEnter()
		{
			if(this.textEditKey1.Text.Length==5 
				&& this.textEditKey2.Text.Length==5 
				&& this.textEditKey3.Text.Length==5
				&& this.textEditKey4.Text.Length==5)
			{
				this.wizard1.NextEnabled=true;
			}
			else
			{
				this.wizard1.NextEnabled=false;
			}
		}

		private void wizardPage2_Click(object sender, System.EventArgs e)
		{
		
		}

	}
}
