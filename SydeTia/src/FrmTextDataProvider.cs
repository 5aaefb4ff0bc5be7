/*
 * Runs a two-page wizard that reads a delimited or tab-separated text file through the ODBC text
 * driver and lets the user pick which of the file's columns supplies each contact field. On the
 * first page, btnImport_Click splits the chosen path into folder and file name. Format and
 * writeSchema then write a temporary schema.ini from the format, delimiter and header settings.
 * ConnectCSV reads the file into DataSetFileImport, shows it in the preview grid and loads its
 * column names into the combo used by every mapping row. On the second page each row holds a
 * source column name or "<Null>"; mappings can be saved to and loaded from XML, Finish copies the
 * chosen names into the fields behind the read-only properties, and btnUpload_Click rereads the
 * file and writes its rows into a SQL Server table named Test.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraEditors.Repository;
using System.Collections.Generic;
using System.IO;

namespace SydeTia
{
    /// <summary>
    /// After Finish sets DialogResult to OK, the public properties hold the mapping result; nothing
    /// inside the class reads them back.
    /// </summary>
    public class FrmTextDataProvider : System.Windows.Forms.Form
    {
        #region Accessors
        /// <summary>
        /// Replaced on every ConnectCSV call; the connection is closed again in that call's finally
        /// block.
        /// </summary>
        private OdbcDataAdapter odbcDataAdapter;
        private OdbcConnection conn;
        /// <summary>
        /// Each field holds the name of the import file's column chosen for that contact field, not
        /// its data. wizard1_Finish sets it from the matching mapping row and leaves it null while
        /// the row says "&lt;Null&gt;". For a header "E-Mail,Name" mapped that way, Email returns
        /// "E-Mail".
        /// </summary>
        private string email, title, contactName, jobTitle, company, memo;
        private string firstName, lastName, nickName, groupClassification;
        private string homePhone, extension, fax, phone, address;
        private string mobile, otherPhone, city, state, zipCode, country, webSite;

        /// <summary>
        /// Getters only; the values change only in wizard1_Finish.
        /// </summary>
        public string Email
        {
            get { return email; }
        }
        public string Title
        {
            get { return title; }
        }
        public string ContactName
        {
            get { return contactName; }
        }
        public string JobTitle
        {
            get { return jobTitle; }
        }
        public string Company
        {
            get { return company; }
        }
        public string Memo
        {
            get { return memo; }
        }
        public string FirstName
        {
            get { return firstName; }
        }
        public string LastName
        {
            get { return lastName; }
        }
        public string NickName
        {
            get { return nickName; }
        }
        public string GroupClassification
        {
            get { return groupClassification; }
        }
        public string HomePhone
        {
            get { return homePhone; }
        }
        public string Extension
        {
            get { return extension; }
        }
        public string Fax
        {
            get { return fax; }
        }
        public string Phone
        {
            get { return phone; }
        }
        public string Address
        {
            get { return address; }
        }
        public string Mobile
        {
            get { return mobile; }
        }
        public string OtherPhone
        {
            get { return otherPhone; }
        }
        public string City
        {
            get { return city; }
        }
        public string State
        {
            get { return state; }
        }
        public string ZipCode
        {
            get { return zipCode; }
        }
        public string Country
        {
            get { return country; }
        }
        public string WebSite
        {
            get { return webSite; }
        }
        #endregion

        /// <summary>
        /// File name without folder, such as "list.txt". It is both the schema.ini section header
        /// and the ODBC table name in ConnectCSV, so both must use the same string.
        /// </summary>
        string strCSVFile = "";
        /// <summary>
        /// Starts true to match cbColNameHeader, which the designer checks; writeSchema writes it
        /// as ColNameHeader=True or ColNameHeader=False.
        /// </summary>
        bool bolColName = true;
        /// <summary>
        /// Replaced by Format before each import; btnUpload_Click reuses whatever value the last
        /// import left here.
        /// </summary>
        string strFormat = "CSVDelimited";
        // A schema.ini the user already had in the file's folder, kept while the wizard's own is read.
        byte[] userSchema;
        /// <summary>
        /// ReadOnly in the designer, so its text comes only from btnOpenFileDlg_Click.
        /// </summary>
        public System.Windows.Forms.TextBox txtCSVFilePath;
        private System.Windows.Forms.Button btnImport;

        private System.Windows.Forms.OpenFileDialog openFileDialogCSVFilePath;
        private System.Windows.Forms.Button btnUpload;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbFormats;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtDelimiter;
        private System.Windows.Forms.CheckBox cbColNameHeader;
        private System.Windows.Forms.Label lblFilePath;
        internal System.Windows.Forms.Label label3;
        public DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private MWS.Wizard.Wizard wizard1;
        private MWS.Wizard.WizardPage wizardPage1;
        private MWS.Wizard.WizardPage wizardPage2;
        private System.Windows.Forms.Button btnOpenFileDlg;
        public DevExpress.XtraVerticalGrid.VGridControl vGridControl1;
        /// <summary>
        /// Replaced by a new DataSet on every ConnectCSV call, so a reference taken earlier keeps
        /// the earlier file's data.
        /// </summary>
        public System.Data.DataSet DataSetFileImport;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemMRUEdit repositoryItemMRUEdit1;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnEmail;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnTitle;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnName;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnJobTitle;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnCompany;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow editorRow1;
        private System.Windows.Forms.Label labelLayout;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Working copy of a comma-delimited file after its commas become semicolons;
        /// FrmTextDataProvider_FormClosed deletes it.
        /// </summary>
        private string fullFilePath;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnFirsName;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnLastName;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnNickName;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnGroup;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnHomePhone;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnPhone;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnPhoneExt;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnFax;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnMobile;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnOtherPhone;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnAddress;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnCity;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnState;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnZipCode;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnCountry;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnWebSite;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowColumnMemo;
        /// <summary>
        /// One-row table whose 22 columns, in designer order, line up by index with the mapping
        /// rows in btnSaveMapping_Click and btnLoadMapping_Click.
        /// </summary>
        private System.Data.DataSet dataSetMapping;
        private System.Data.DataTable dataTableMapping;
        private System.Data.DataColumn dataColumnEmail;
        private System.Data.DataColumn dataColumnTitle;
        private System.Data.DataColumn dataColumnName;
        private System.Data.DataColumn dataColumnMemo;
        private System.Data.DataColumn dataColumnJobTitle;
        private System.Data.DataColumn dataColumnCompany;
        private System.Data.DataColumn dataColumnFirstName;
        private System.Data.DataColumn dataColumnLastName;
        private System.Data.DataColumn dataColumnNickName;
        private System.Data.DataColumn dataColumnGroup;
        private System.Data.DataColumn dataColumnHomePhone;
        private System.Data.DataColumn dataColumnPhone;
        private System.Data.DataColumn dataColumnExtension;
        private System.Data.DataColumn dataColumnFax;
        private System.Data.DataColumn dataColumnMobile;
        private System.Data.DataColumn dataColumnOtherPhone;
        private System.Data.DataColumn dataColumnAddress;
        private System.Data.DataColumn dataColumnCity;
        private System.Data.DataColumn dataColumnState;
        private System.Data.DataColumn dataColumnZipCode;
        private System.Data.DataColumn dataColumnCountry;
        private System.Data.DataColumn dataColumnWebSite;
        private System.Windows.Forms.Button btnLoadMapping;
        private System.Windows.Forms.Button btnSaveMapping;
        private System.Windows.Forms.Button btnClearMapping;
        private Label label4;
        private Label label6;
        private Label label7;
        private IContainer components;
        /// <summary>
        /// Folder of the file being read, with no trailing separator; ConnectCSV uses it as the
        /// driver's Dbq, and writeSchema and ConnectCSV both put schema.ini there.
        /// </summary>
        private string textFileFolder;
        /// <summary>
        /// Delimiter text saved at the start of btnImport_Click so that its finally block can put
        /// it back after the comma path swaps in ";".
        /// </summary>
        private string delimitedBy;


        public FrmTextDataProvider()
        {
            InitializeComponent();
            // Finish and AfterSwitchPages are wired here rather than in InitializeComponent;
            // together with the line below they decide when Next, Back and Finish are usable.
            this.wizard1.Finish += new System.EventHandler(this.wizard1_Finish);
            this.wizard1.AfterSwitchPages += new MWS.Wizard.Wizard.AfterSwitchPagesEventHandler(this.wizard1_AfterSwitchPages);
             // This fires cmbFormats_SelectedIndexChanged and enables the delimiter box.
             // FrmTextDataProvider_Load later sets index 0, so the form opens on the first format with the box
             // disabled.
             this.cmbFormats.SelectedIndex = 1;

            // Finish stays off until wizard1_AfterSwitchPages reaches page index 1.
            this.wizard1.FinishEnabled = false;
            this.wizard1.Help += new System.EventHandler(this.wizard1_Help);
            // Resolves to ApplicationData\VeltaRa\<ProductName>\MassMailingNewsFileImport.txt.
            // btnImport_Click creates the folder before File.CreateText.
            this.fullFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\VeltaRa\\" + Application.ProductName + "\\MassMailingNewsFileImport.txt";
            labelLayout.Text = "Match the layout of the import data with the layout of " + Application.ProductName + ".";
        }

        private void wizard1_Help(object sender, EventArgs e)
        {
            WebLink.Open(Properties.Resources.HowToImport);
        }

        private void wizard1_AfterSwitchPages(object sender, MWS.Wizard.Wizard.AfterSwitchPagesEventArgs e)
        {
            // Index 1 is the mapping page. Next is turned off there because it is the last page,
            // and Finish is turned on; returning to index 0 reverses both. Back is not touched
            // when index 0 is shown.
            if (e.NewIndex == 1)
            {
                this.wizard1.NextEnabled = false;
                this.wizard1.BackEnabled = true;
                this.wizard1.FinishEnabled = true;
            }
            else if (e.NewIndex == 0)
            {
                this.wizard1.NextEnabled = true;
                this.wizard1.FinishEnabled = false;
            }
        }
        private void SetDataTableColumnName(string ColumnName, string CurrentColumnName)
        {
            DataSetFileImport.Tables[0].Columns[ColumnName].ColumnName = ColumnName;
        }
        /// <summary>
        /// Copies each of the 22 mapping rows whose value is not "&lt;Null&gt;" into its field,
        /// then sets DialogResult to OK, which closes the form when it is shown modally. A row
        /// whose Value is null makes ToString throw; the catch shows a message and DialogResult
        /// stays unset. Fields assigned by rows checked earlier keep their new values. Fields are
        /// never reset, so a row switched back to "&lt;Null&gt;" before a later Finish keeps its
        /// earlier column name.
        /// </summary>
        private void wizard1_Finish(object sender, System.EventArgs e)
        {

            Application.DoEvents();
            try
            {

                if (rowColumnMemo.Properties.Value.ToString() != "<Null>")
                {
                    memo = rowColumnMemo.Properties.Value.ToString();
                }

                if (rowColumnCompany.Properties.Value.ToString() != "<Null>")
                {
                    company = rowColumnCompany.Properties.Value.ToString();
                }

                if (rowColumnJobTitle.Properties.Value.ToString() != "<Null>")
                {
                    jobTitle = rowColumnJobTitle.Properties.Value.ToString();
                }


                if (rowColumnName.Properties.Value.ToString() != "<Null>")
                {
                    contactName = rowColumnName.Properties.Value.ToString();
                }

                if (rowColumnTitle.Properties.Value.ToString() != "<Null>")
                {
                    title = rowColumnTitle.Properties.Value.ToString();
                }
                if (rowColumnEmail.Properties.Value.ToString() != "<Null>")
                {
                    email = rowColumnEmail.Properties.Value.ToString();
                }

                if (rowColumnFirsName.Properties.Value.ToString() != "<Null>")
                {
                    firstName = rowColumnFirsName.Properties.Value.ToString();
                }

                if (rowColumnLastName.Properties.Value.ToString() != "<Null>")
                {
                    lastName = rowColumnLastName.Properties.Value.ToString();
                }

                if (rowColumnNickName.Properties.Value.ToString() != "<Null>")
                {
                    nickName = rowColumnNickName.Properties.Value.ToString();
                }

                if (rowColumnGroup.Properties.Value.ToString() != "<Null>")
                {
                    groupClassification = rowColumnGroup.Properties.Value.ToString();
                }

                if (rowColumnHomePhone.Properties.Value.ToString() != "<Null>")
                {
                    homePhone = rowColumnHomePhone.Properties.Value.ToString();
                }

                if (rowColumnPhone.Properties.Value.ToString() != "<Null>")
                {
                    phone = rowColumnPhone.Properties.Value.ToString();
                }

                if (rowColumnPhoneExt.Properties.Value.ToString() != "<Null>")
                {
                    extension = rowColumnPhoneExt.Properties.Value.ToString();
                }
                if (rowColumnFax.Properties.Value.ToString() != "<Null>")
                {
                    fax = rowColumnFax.Properties.Value.ToString();
                }

                if (rowColumnMobile.Properties.Value.ToString() != "<Null>")
                {
                    mobile = rowColumnMobile.Properties.Value.ToString();
                }

                if (rowColumnOtherPhone.Properties.Value.ToString() != "<Null>")
                {
                    otherPhone = rowColumnOtherPhone.Properties.Value.ToString();
                }

                if (rowColumnAddress.Properties.Value.ToString() != "<Null>")
                {
                    address = rowColumnAddress.Properties.Value.ToString();
                }

                if (rowColumnCity.Properties.Value.ToString() != "<Null>")
                {
                    city = rowColumnCity.Properties.Value.ToString();
                }

                if (rowColumnState.Properties.Value.ToString() != "<Null>")
                {
                    state = rowColumnState.Properties.Value.ToString();
                }

                if (rowColumnZipCode.Properties.Value.ToString() != "<Null>")
                {
                    zipCode = rowColumnZipCode.Properties.Value.ToString();
                }

                if (rowColumnCountry.Properties.Value.ToString() != "<Null>")
                {
                    country = rowColumnCountry.Properties.Value.ToString();
                }

                if (rowColumnWebSite.Properties.Value.ToString() != "<Null>")
                {
                    webSite = rowColumnWebSite.Properties.Value.ToString();
                }
                this.DialogResult = DialogResult.OK;
            }
            catch
            {
                MessageBox.Show(this, "Some contacts information may not be imported. Please make sure that no field is empty. Set <Null> as value if field is empty.",
                    "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

            }

        }
        #region Windows Form Designer generated code
        /// <summary>
        /// components holds toolTip1, the one item created with it; the controls are disposed by
        /// base.Dispose as children of the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer-built layout. Before editing, note that all 22 mapping rows share
        /// repositoryItemComboBox1, whose items ConnectCSV refills. Each row's starting Value comes
        /// from resources. dataTableMapping's columns are added in the order btnSaveMapping_Click
        /// and btnLoadMapping_Click index them. cbColNameHeader starts checked to match bolColName.
        /// btnImport is the AcceptButton, so pressing Enter runs an import.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmTextDataProvider));
            this.btnUpload = new System.Windows.Forms.Button();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.label3 = new System.Windows.Forms.Label();
            this.lblFilePath = new System.Windows.Forms.Label();
            this.txtDelimiter = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbFormats = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbColNameHeader = new System.Windows.Forms.CheckBox();
            this.btnImport = new System.Windows.Forms.Button();
            this.txtCSVFilePath = new System.Windows.Forms.TextBox();
            this.openFileDialogCSVFilePath = new System.Windows.Forms.OpenFileDialog();
            this.wizard1 = new MWS.Wizard.Wizard();
            this.wizardPage2 = new MWS.Wizard.WizardPage();
            this.btnClearMapping = new System.Windows.Forms.Button();
            this.btnLoadMapping = new System.Windows.Forms.Button();
            this.btnSaveMapping = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.labelLayout = new System.Windows.Forms.Label();
            this.vGridControl1 = new DevExpress.XtraVerticalGrid.VGridControl();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemMRUEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMRUEdit();
            this.rowColumnEmail = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnTitle = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnName = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnMemo = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnJobTitle = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnCompany = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnFirsName = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnLastName = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnNickName = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnGroup = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnHomePhone = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnPhone = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnPhoneExt = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnFax = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnMobile = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnOtherPhone = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnAddress = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnCity = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnState = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnZipCode = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnCountry = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowColumnWebSite = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.wizardPage1 = new MWS.Wizard.WizardPage();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnOpenFileDlg = new System.Windows.Forms.Button();
            this.DataSetFileImport = new System.Data.DataSet();
            this.editorRow1 = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.dataSetMapping = new System.Data.DataSet();
            this.dataTableMapping = new System.Data.DataTable();
            this.dataColumnEmail = new System.Data.DataColumn();
            this.dataColumnTitle = new System.Data.DataColumn();
            this.dataColumnName = new System.Data.DataColumn();
            this.dataColumnMemo = new System.Data.DataColumn();
            this.dataColumnJobTitle = new System.Data.DataColumn();
            this.dataColumnCompany = new System.Data.DataColumn();
            this.dataColumnFirstName = new System.Data.DataColumn();
            this.dataColumnLastName = new System.Data.DataColumn();
            this.dataColumnNickName = new System.Data.DataColumn();
            this.dataColumnGroup = new System.Data.DataColumn();
            this.dataColumnHomePhone = new System.Data.DataColumn();
            this.dataColumnPhone = new System.Data.DataColumn();
            this.dataColumnExtension = new System.Data.DataColumn();
            this.dataColumnFax = new System.Data.DataColumn();
            this.dataColumnMobile = new System.Data.DataColumn();
            this.dataColumnOtherPhone = new System.Data.DataColumn();
            this.dataColumnAddress = new System.Data.DataColumn();
            this.dataColumnCity = new System.Data.DataColumn();
            this.dataColumnState = new System.Data.DataColumn();
            this.dataColumnZipCode = new System.Data.DataColumn();
            this.dataColumnCountry = new System.Data.DataColumn();
            this.dataColumnWebSite = new System.Data.DataColumn();
            this.label7 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.wizard1.SuspendLayout();
            this.wizardPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vGridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMRUEdit1)).BeginInit();
            this.wizardPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataSetFileImport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableMapping)).BeginInit();
            this.SuspendLayout();
            // 
            // btnUpload
            // 
            this.btnUpload.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.btnUpload, "btnUpload");
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // gridControl1
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.UseEmbeddedNavigator = true;

            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});

            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lblFilePath
            // 
            resources.ApplyResources(this.lblFilePath, "lblFilePath");
            this.lblFilePath.Name = "lblFilePath";
            // 
            // txtDelimiter
            // 
            this.txtDelimiter.BackColor = System.Drawing.SystemColors.Info;
            resources.ApplyResources(this.txtDelimiter, "txtDelimiter");
            this.txtDelimiter.Name = "txtDelimiter";
            this.toolTip1.SetToolTip(this.txtDelimiter, resources.GetString("txtDelimiter.ToolTip"));
            this.txtDelimiter.TextChanged += new System.EventHandler(this.txtDelimiter_TextChanged);
            // 
            // label2
            // 
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.toolTip1.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // cmbFormats
            // 
            this.cmbFormats.BackColor = System.Drawing.SystemColors.Info;
            this.cmbFormats.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cmbFormats.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbFormats, "cmbFormats");
            this.cmbFormats.Items.AddRange(new object[] {
            resources.GetString("cmbFormats.Items"),
            resources.GetString("cmbFormats.Items1")});
            this.cmbFormats.Name = "cmbFormats";
            this.cmbFormats.SelectedIndexChanged += new System.EventHandler(this.cmbFormats_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // cbColNameHeader
            // 
            this.cbColNameHeader.Checked = true;
            this.cbColNameHeader.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.cbColNameHeader, "cbColNameHeader");
            this.cbColNameHeader.Name = "cbColNameHeader";
            this.cbColNameHeader.Click += new System.EventHandler(this.cbColNameHeader_Click);
            // 
            // btnImport
            // 
            this.btnImport.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Name = "btnImport";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // txtCSVFilePath
            // 
            this.txtCSVFilePath.BackColor = System.Drawing.SystemColors.Info;
            resources.ApplyResources(this.txtCSVFilePath, "txtCSVFilePath");
            this.txtCSVFilePath.Name = "txtCSVFilePath";
            this.txtCSVFilePath.ReadOnly = true;
            // 
            // openFileDialogCSVFilePath
            // 
            resources.ApplyResources(this.openFileDialogCSVFilePath, "openFileDialogCSVFilePath");
            // 
            // wizard1
            // 
            this.wizard1.Controls.Add(this.wizardPage2);
            this.wizard1.Controls.Add(this.wizardPage1);
            this.wizard1.FinishVisible = true;
            this.wizard1.HeaderImage = SydeTia.Properties.Resources.ImportTXT48x;
            this.wizard1.HelpVisible = true;
            resources.ApplyResources(this.wizard1, "wizard1");
            this.wizard1.Name = "wizard1";
            this.wizard1.Pages.AddRange(new MWS.Wizard.WizardPage[] {
            this.wizardPage1,
            this.wizardPage2});
            // 
            // wizardPage2
            // 
            this.wizardPage2.Controls.Add(this.label7);
            this.wizardPage2.Controls.Add(this.btnClearMapping);
            this.wizardPage2.Controls.Add(this.btnLoadMapping);
            this.wizardPage2.Controls.Add(this.btnSaveMapping);
            this.wizardPage2.Controls.Add(this.label5);
            this.wizardPage2.Controls.Add(this.labelLayout);
            this.wizardPage2.Controls.Add(this.vGridControl1);
            this.wizardPage2.Controls.Add(this.btnUpload);
            this.wizardPage2.Description = "Map Group Fields";
            resources.ApplyResources(this.wizardPage2, "wizardPage2");
            this.wizardPage2.Name = "wizardPage2";
            this.wizardPage2.Title = "File Import";
            // 
            // btnClearMapping
            // 
            resources.ApplyResources(this.btnClearMapping, "btnClearMapping");
            this.btnClearMapping.Name = "btnClearMapping";
            this.btnClearMapping.UseVisualStyleBackColor = true;
            this.btnClearMapping.Click += new System.EventHandler(this.btnClearMapping_Click);
            // 
            // btnLoadMapping
            // 
            resources.ApplyResources(this.btnLoadMapping, "btnLoadMapping");
            this.btnLoadMapping.Name = "btnLoadMapping";
            this.btnLoadMapping.UseVisualStyleBackColor = true;
            this.btnLoadMapping.Click += new System.EventHandler(this.btnLoadMapping_Click);
            // 
            // btnSaveMapping
            // 
            resources.ApplyResources(this.btnSaveMapping, "btnSaveMapping");
            this.btnSaveMapping.Name = "btnSaveMapping";
            this.btnSaveMapping.UseVisualStyleBackColor = true;
            this.btnSaveMapping.Click += new System.EventHandler(this.btnSaveMapping_Click);
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // labelLayout
            // 
            resources.ApplyResources(this.labelLayout, "labelLayout");
            this.labelLayout.Name = "labelLayout";
            // 
            // vGridControl1
            // 
            this.vGridControl1.Appearance.Category.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(109)))), ((int)(((byte)(158)))));
            this.vGridControl1.Appearance.Category.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(178)))), ((int)(((byte)(185)))));
            this.vGridControl1.Appearance.Category.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.vGridControl1.Appearance.Category.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(235)))), ((int)(((byte)(220)))));
            this.vGridControl1.Appearance.Category.Options.UseBackColor = true;
            this.vGridControl1.Appearance.Category.Options.UseBorderColor = true;
            this.vGridControl1.Appearance.Category.Options.UseFont = true;
            this.vGridControl1.Appearance.Category.Options.UseForeColor = true;
            this.vGridControl1.Appearance.CategoryExpandButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(87)))), ((int)(((byte)(138)))));
            this.vGridControl1.Appearance.CategoryExpandButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(87)))), ((int)(((byte)(138)))));
            this.vGridControl1.Appearance.CategoryExpandButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(235)))), ((int)(((byte)(220)))));
            this.vGridControl1.Appearance.CategoryExpandButton.Options.UseBackColor = true;
            this.vGridControl1.Appearance.CategoryExpandButton.Options.UseBorderColor = true;
            this.vGridControl1.Appearance.CategoryExpandButton.Options.UseForeColor = true;
            this.vGridControl1.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(235)))), ((int)(((byte)(220)))));
            this.vGridControl1.Appearance.Empty.BackColor2 = System.Drawing.Color.White;
            this.vGridControl1.Appearance.Empty.Options.UseBackColor = true;
            this.vGridControl1.Appearance.ExpandButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(125)))), ((int)(((byte)(186)))));
            this.vGridControl1.Appearance.ExpandButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(125)))), ((int)(((byte)(186)))));
            this.vGridControl1.Appearance.ExpandButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(235)))), ((int)(((byte)(220)))));
            this.vGridControl1.Appearance.ExpandButton.Options.UseBackColor = true;
            this.vGridControl1.Appearance.ExpandButton.Options.UseBorderColor = true;
            this.vGridControl1.Appearance.ExpandButton.Options.UseForeColor = true;
            this.vGridControl1.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
            this.vGridControl1.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.vGridControl1.Appearance.FocusedCell.Options.UseBackColor = true;
            this.vGridControl1.Appearance.FocusedCell.Options.UseForeColor = true;
            this.vGridControl1.Appearance.FocusedRecord.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(253)))));
            this.vGridControl1.Appearance.FocusedRecord.Options.UseBackColor = true;
            this.vGridControl1.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(153)))), ((int)(((byte)(195)))));
            this.vGridControl1.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.vGridControl1.Appearance.FocusedRow.Options.UseBackColor = true;
            this.vGridControl1.Appearance.FocusedRow.Options.UseForeColor = true;
            this.vGridControl1.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(109)))), ((int)(((byte)(158)))));
            this.vGridControl1.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(235)))), ((int)(((byte)(220)))));
            this.vGridControl1.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.vGridControl1.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.vGridControl1.Appearance.HorzLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(178)))), ((int)(((byte)(185)))));
            this.vGridControl1.Appearance.HorzLine.Options.UseBackColor = true;
            this.vGridControl1.Appearance.RecordValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(251)))), ((int)(((byte)(252)))));
            this.vGridControl1.Appearance.RecordValue.ForeColor = System.Drawing.Color.Black;
            this.vGridControl1.Appearance.RecordValue.Options.UseBackColor = true;
            this.vGridControl1.Appearance.RecordValue.Options.UseForeColor = true;
            this.vGridControl1.Appearance.RowHeaderPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(109)))), ((int)(((byte)(158)))));
            this.vGridControl1.Appearance.RowHeaderPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(109)))), ((int)(((byte)(158)))));
            this.vGridControl1.Appearance.RowHeaderPanel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(235)))), ((int)(((byte)(220)))));
            this.vGridControl1.Appearance.RowHeaderPanel.Options.UseBackColor = true;
            this.vGridControl1.Appearance.RowHeaderPanel.Options.UseBorderColor = true;
            this.vGridControl1.Appearance.RowHeaderPanel.Options.UseForeColor = true;
            this.vGridControl1.Appearance.VertLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(178)))), ((int)(((byte)(185)))));
            this.vGridControl1.Appearance.VertLine.Options.UseBackColor = true;
            resources.ApplyResources(this.vGridControl1, "vGridControl1");
            this.vGridControl1.Name = "vGridControl1";
            this.vGridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBox1,
            this.repositoryItemMRUEdit1});
            this.vGridControl1.Rows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.rowColumnEmail,
            this.rowColumnTitle,
            this.rowColumnName,
            this.rowColumnMemo,
            this.rowColumnJobTitle,
            this.rowColumnCompany,
            this.rowColumnFirsName,
            this.rowColumnLastName,
            this.rowColumnNickName,
            this.rowColumnGroup,
            this.rowColumnHomePhone,
            this.rowColumnPhone,
            this.rowColumnPhoneExt,
            this.rowColumnFax,
            this.rowColumnMobile,
            this.rowColumnOtherPhone,
            this.rowColumnAddress,
            this.rowColumnCity,
            this.rowColumnState,
            this.rowColumnZipCode,
            this.rowColumnCountry,
            this.rowColumnWebSite});
            // 
            // repositoryItemComboBox1
            // 
            resources.ApplyResources(this.repositoryItemComboBox1, "repositoryItemComboBox1");
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // repositoryItemMRUEdit1
            // 
            resources.ApplyResources(this.repositoryItemMRUEdit1, "repositoryItemMRUEdit1");
            this.repositoryItemMRUEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemMRUEdit1.Name = "repositoryItemMRUEdit1";
            // 
            // rowColumnEmail
            // 
            resources.ApplyResources(this.rowColumnEmail, "rowColumnEmail");
            this.rowColumnEmail.Properties.Caption = resources.GetString("rowColumnEmail.Properties.Caption");
            this.rowColumnEmail.Properties.FieldName = "ColumnEmail";
            this.rowColumnEmail.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnEmail.Properties.Value = resources.GetString("rowColumnEmail.Properties.Value");
            // 
            // rowColumnTitle
            // 
            resources.ApplyResources(this.rowColumnTitle, "rowColumnTitle");
            this.rowColumnTitle.Properties.Caption = resources.GetString("rowColumnTitle.Properties.Caption");
            this.rowColumnTitle.Properties.FieldName = "ColumnTitle";
            this.rowColumnTitle.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnTitle.Properties.Value = resources.GetString("rowColumnTitle.Properties.Value");
            // 
            // rowColumnName
            // 
            resources.ApplyResources(this.rowColumnName, "rowColumnName");
            this.rowColumnName.Properties.Caption = resources.GetString("rowColumnName.Properties.Caption");
            this.rowColumnName.Properties.FieldName = "ColumnName";
            this.rowColumnName.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnName.Properties.Value = resources.GetString("rowColumnName.Properties.Value");
            // 
            // rowColumnMemo
            // 
            resources.ApplyResources(this.rowColumnMemo, "rowColumnMemo");
            this.rowColumnMemo.Properties.Caption = resources.GetString("rowColumnMemo.Properties.Caption");
            this.rowColumnMemo.Properties.FieldName = "ColumnOtherPhone";
            this.rowColumnMemo.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnMemo.Properties.Value = resources.GetString("rowColumnMemo.Properties.Value");
            // 
            // rowColumnJobTitle
            // 
            resources.ApplyResources(this.rowColumnJobTitle, "rowColumnJobTitle");
            this.rowColumnJobTitle.Properties.Caption = resources.GetString("rowColumnJobTitle.Properties.Caption");
            this.rowColumnJobTitle.Properties.FieldName = "ColumnJobTitle";
            this.rowColumnJobTitle.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnJobTitle.Properties.Value = resources.GetString("rowColumnJobTitle.Properties.Value");
            // 
            // rowColumnCompany
            // 
            resources.ApplyResources(this.rowColumnCompany, "rowColumnCompany");
            this.rowColumnCompany.Properties.Caption = resources.GetString("rowColumnCompany.Properties.Caption");
            this.rowColumnCompany.Properties.FieldName = "ColumnCompany";
            this.rowColumnCompany.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnCompany.Properties.Value = resources.GetString("rowColumnCompany.Properties.Value");
            // 
            // rowColumnFirsName
            // 
            resources.ApplyResources(this.rowColumnFirsName, "rowColumnFirsName");
            this.rowColumnFirsName.Properties.Caption = resources.GetString("rowColumnFirsName.Properties.Caption");
            this.rowColumnFirsName.Properties.FieldName = "ColumnFirsName";
            this.rowColumnFirsName.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnFirsName.Properties.Value = resources.GetString("rowColumnFirsName.Properties.Value");
            // 
            // rowColumnLastName
            // 
            resources.ApplyResources(this.rowColumnLastName, "rowColumnLastName");
            this.rowColumnLastName.Properties.Caption = resources.GetString("rowColumnLastName.Properties.Caption");
            this.rowColumnLastName.Properties.FieldName = "ColumnLastName";
            this.rowColumnLastName.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnLastName.Properties.Value = resources.GetString("rowColumnLastName.Properties.Value");
            // 
            // rowColumnNickName
            // 
            resources.ApplyResources(this.rowColumnNickName, "rowColumnNickName");
            this.rowColumnNickName.Properties.Caption = resources.GetString("rowColumnNickName.Properties.Caption");
            this.rowColumnNickName.Properties.FieldName = "ColumnNickName";
            this.rowColumnNickName.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnNickName.Properties.Value = resources.GetString("rowColumnNickName.Properties.Value");
            // 
            // rowColumnGroup
            // 
            resources.ApplyResources(this.rowColumnGroup, "rowColumnGroup");
            this.rowColumnGroup.Properties.Caption = resources.GetString("rowColumnGroup.Properties.Caption");
            this.rowColumnGroup.Properties.FieldName = "ColumnGroup";
            this.rowColumnGroup.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnGroup.Properties.Value = resources.GetString("rowColumnGroup.Properties.Value");
            // 
            // rowColumnHomePhone
            // 
            resources.ApplyResources(this.rowColumnHomePhone, "rowColumnHomePhone");
            this.rowColumnHomePhone.Properties.Caption = resources.GetString("rowColumnHomePhone.Properties.Caption");
            this.rowColumnHomePhone.Properties.FieldName = "ColumnHomePhone";
            this.rowColumnHomePhone.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnHomePhone.Properties.Value = resources.GetString("rowColumnHomePhone.Properties.Value");
            // 
            // rowColumnPhone
            // 
            resources.ApplyResources(this.rowColumnPhone, "rowColumnPhone");
            this.rowColumnPhone.Properties.Caption = resources.GetString("rowColumnPhone.Properties.Caption");
            this.rowColumnPhone.Properties.FieldName = "ColumnPhone";
            this.rowColumnPhone.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnPhone.Properties.Value = resources.GetString("rowColumnPhone.Properties.Value");
            // 
            // rowColumnPhoneExt
            // 
            resources.ApplyResources(this.rowColumnPhoneExt, "rowColumnPhoneExt");
            this.rowColumnPhoneExt.Properties.Caption = resources.GetString("rowColumnPhoneExt.Properties.Caption");
            this.rowColumnPhoneExt.Properties.FieldName = "ColumnPhoneExt";
            this.rowColumnPhoneExt.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnPhoneExt.Properties.Value = resources.GetString("rowColumnPhoneExt.Properties.Value");
            // 
            // rowColumnFax
            // 
            resources.ApplyResources(this.rowColumnFax, "rowColumnFax");
            this.rowColumnFax.Properties.Caption = resources.GetString("rowColumnFax.Properties.Caption");
            this.rowColumnFax.Properties.FieldName = "ColumnFax";
            this.rowColumnFax.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnFax.Properties.Value = resources.GetString("rowColumnFax.Properties.Value");
            // 
            // rowColumnMobile
            // 
            resources.ApplyResources(this.rowColumnMobile, "rowColumnMobile");
            this.rowColumnMobile.Properties.Caption = resources.GetString("rowColumnMobile.Properties.Caption");
            this.rowColumnMobile.Properties.FieldName = "ColumnMobile";
            this.rowColumnMobile.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnMobile.Properties.Value = resources.GetString("rowColumnMobile.Properties.Value");
            // 
            // rowColumnOtherPhone
            // 
            resources.ApplyResources(this.rowColumnOtherPhone, "rowColumnOtherPhone");
            this.rowColumnOtherPhone.Properties.Caption = resources.GetString("rowColumnOtherPhone.Properties.Caption");
            this.rowColumnOtherPhone.Properties.FieldName = "ColumnOtherPhone";
            this.rowColumnOtherPhone.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnOtherPhone.Properties.Value = resources.GetString("rowColumnOtherPhone.Properties.Value");
            // 
            // rowColumnAddress
            // 
            resources.ApplyResources(this.rowColumnAddress, "rowColumnAddress");
            this.rowColumnAddress.Properties.Caption = resources.GetString("rowColumnAddress.Properties.Caption");
            this.rowColumnAddress.Properties.FieldName = "ColumnAddress";
            this.rowColumnAddress.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnAddress.Properties.Value = resources.GetString("rowColumnAddress.Properties.Value");
            // 
            // rowColumnCity
            // 
            resources.ApplyResources(this.rowColumnCity, "rowColumnCity");
            this.rowColumnCity.Properties.Caption = resources.GetString("rowColumnCity.Properties.Caption");
            this.rowColumnCity.Properties.FieldName = "ColumnCity";
            this.rowColumnCity.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnCity.Properties.Value = resources.GetString("rowColumnCity.Properties.Value");
            // 
            // rowColumnState
            // 
            resources.ApplyResources(this.rowColumnState, "rowColumnState");
            this.rowColumnState.Properties.Caption = resources.GetString("rowColumnState.Properties.Caption");
            this.rowColumnState.Properties.FieldName = "ColumnState";
            this.rowColumnState.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnState.Properties.Value = resources.GetString("rowColumnState.Properties.Value");
            // 
            // rowColumnZipCode
            // 
            resources.ApplyResources(this.rowColumnZipCode, "rowColumnZipCode");
            this.rowColumnZipCode.Properties.Caption = resources.GetString("rowColumnZipCode.Properties.Caption");
            this.rowColumnZipCode.Properties.FieldName = "ColumnZipCode";
            this.rowColumnZipCode.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnZipCode.Properties.Value = resources.GetString("rowColumnZipCode.Properties.Value");
            // 
            // rowColumnCountry
            // 
            resources.ApplyResources(this.rowColumnCountry, "rowColumnCountry");
            this.rowColumnCountry.Properties.Caption = resources.GetString("rowColumnCountry.Properties.Caption");
            this.rowColumnCountry.Properties.FieldName = "ColumnCountry";
            this.rowColumnCountry.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnCountry.Properties.Value = resources.GetString("rowColumnCountry.Properties.Value");
            // 
            // rowColumnWebSite
            // 
            resources.ApplyResources(this.rowColumnWebSite, "rowColumnWebSite");
            this.rowColumnWebSite.Properties.Caption = resources.GetString("rowColumnWebSite.Properties.Caption");
            this.rowColumnWebSite.Properties.FieldName = "ColumnWebSite";
            this.rowColumnWebSite.Properties.RowEdit = this.repositoryItemComboBox1;
            this.rowColumnWebSite.Properties.Value = resources.GetString("rowColumnWebSite.Properties.Value");
            // 
            // wizardPage1
            // 
            this.wizardPage1.Controls.Add(this.cmbFormats);
            this.wizardPage1.Controls.Add(this.label6);
            this.wizardPage1.Controls.Add(this.label4);
            this.wizardPage1.Controls.Add(this.label1);
            this.wizardPage1.Controls.Add(this.btnOpenFileDlg);
            this.wizardPage1.Controls.Add(this.txtCSVFilePath);
            this.wizardPage1.Controls.Add(this.cbColNameHeader);
            this.wizardPage1.Controls.Add(this.label3);
            this.wizardPage1.Controls.Add(this.btnImport);
            this.wizardPage1.Controls.Add(this.label2);
            this.wizardPage1.Controls.Add(this.txtDelimiter);
            this.wizardPage1.Controls.Add(this.lblFilePath);
            this.wizardPage1.Controls.Add(this.gridControl1);
            this.wizardPage1.Description = "Please review the following options";
            resources.ApplyResources(this.wizardPage1, "wizardPage1");
            this.wizardPage1.Name = "wizardPage1";
            this.wizardPage1.Title = "File Import Data Preview";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // btnOpenFileDlg
            // 
            resources.ApplyResources(this.btnOpenFileDlg, "btnOpenFileDlg");
            this.btnOpenFileDlg.Name = "btnOpenFileDlg";
            this.btnOpenFileDlg.UseVisualStyleBackColor = true;
            this.btnOpenFileDlg.Click += new System.EventHandler(this.btnOpenFileDlg_Click);
            // 
            // DataSetFileImport
            // 
            this.DataSetFileImport.DataSetName = "NewDataSet";
            // 
            // editorRow1
            // 
            resources.ApplyResources(this.editorRow1, "editorRow1");
            this.editorRow1.Properties.Caption = resources.GetString("editorRow1.Properties.Caption");
            this.editorRow1.Properties.FieldName = "ColumnEmail";
            this.editorRow1.Properties.RowEdit = this.repositoryItemMRUEdit1;
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ToolTipTitle = "Help";
            // 
            // dataSetMapping
            // 
            this.dataSetMapping.DataSetName = "NewDataSet";
            this.dataSetMapping.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTableMapping});
            // 
            // dataTableMapping
            // 
            this.dataTableMapping.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumnEmail,
            this.dataColumnTitle,
            this.dataColumnName,
            this.dataColumnMemo,
            this.dataColumnJobTitle,
            this.dataColumnCompany,
            this.dataColumnFirstName,
            this.dataColumnLastName,
            this.dataColumnNickName,
            this.dataColumnGroup,
            this.dataColumnHomePhone,
            this.dataColumnPhone,
            this.dataColumnExtension,
            this.dataColumnFax,
            this.dataColumnMobile,
            this.dataColumnOtherPhone,
            this.dataColumnAddress,
            this.dataColumnCity,
            this.dataColumnState,
            this.dataColumnZipCode,
            this.dataColumnCountry,
            this.dataColumnWebSite});
            this.dataTableMapping.TableName = "MassMailingNewsMapping";
            // 
            // dataColumnEmail
            // 
            this.dataColumnEmail.ColumnName = "ColumnEmail";
            // 
            // dataColumnTitle
            // 
            this.dataColumnTitle.ColumnName = "ColumnTitle";
            // 
            // dataColumnName
            // 
            this.dataColumnName.ColumnName = "ColumnName";
            // 
            // dataColumnMemo
            // 
            this.dataColumnMemo.ColumnName = "ColumnMemo";
            // 
            // dataColumnJobTitle
            // 
            this.dataColumnJobTitle.ColumnName = "ColumnJobTitle";
            // 
            // dataColumnCompany
            // 
            this.dataColumnCompany.ColumnName = "ColumnCompany";
            // 
            // dataColumnFirstName
            // 
            this.dataColumnFirstName.ColumnName = "ColumnFirstName";
            // 
            // dataColumnLastName
            // 
            this.dataColumnLastName.ColumnName = "ColumnLastName";
            // 
            // dataColumnNickName
            // 
            this.dataColumnNickName.ColumnName = "ColumnNickName";
            // 
            // dataColumnGroup
            // 
            this.dataColumnGroup.ColumnName = "ColumnGroup";
            // 
            // dataColumnHomePhone
            // 
            this.dataColumnHomePhone.ColumnName = "ColumnHomePhone";
            // 
            // dataColumnPhone
            // 
            this.dataColumnPhone.ColumnName = "ColumnPhone";
            // 
            // dataColumnExtension
            // 
            this.dataColumnExtension.ColumnName = "ColumnPhoneExt";
            // 
            // dataColumnFax
            // 
            this.dataColumnFax.ColumnName = "ColumnFax";
            // 
            // dataColumnMobile
            // 
            this.dataColumnMobile.ColumnName = "ColumnMobile";
            // 
            // dataColumnOtherPhone
            // 
            this.dataColumnOtherPhone.ColumnName = "ColumnOtherPhone";
            // 
            // dataColumnAddress
            // 
            this.dataColumnAddress.ColumnName = "ColumnAddress";
            // 
            // dataColumnCity
            // 
            this.dataColumnCity.ColumnName = "ColumnCiry";
            // 
            // dataColumnState
            // 
            this.dataColumnState.ColumnName = "ColumnState";
            // 
            // dataColumnZipCode
            // 
            this.dataColumnZipCode.ColumnName = "ColumnZipCode";
            // 
            // dataColumnCountry
            // 
            this.dataColumnCountry.ColumnName = "ColumnCountry";
            // 
            // dataColumnWebSite
            // 
            this.dataColumnWebSite.ColumnName = "ColumnWebSite";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // FrmTextDataProvider
            // 
            this.AcceptButton = this.btnImport;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.wizard1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FrmTextDataProvider";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FrmTextDataProvider_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmTextDataProvider_FormClosed);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmTextDataProvider_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.wizard1.ResumeLayout(false);
            this.wizardPage2.ResumeLayout(false);
            this.wizardPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vGridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMRUEdit1)).EndInit();
            this.wizardPage1.ResumeLayout(false);
            this.wizardPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataSetFileImport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableMapping)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Lets the form run as its own program; Run returns when the form closes, and the
            // mapping properties are not read afterwards.
            Application.EnableVisualStyles();
            Application.DoEvents();
            Application.Run(new FrmTextDataProvider());
        }
        private void FrmTextDataProvider_Load(object sender, System.EventArgs e)
        {
            // Resource strings replace the page titles and descriptions set in
            // InitializeComponent.
            wizardPage1.Description = Properties.Resources.WelcomeSubTitle;
            wizardPage1.Title = Properties.Resources.WelcomeTitle;
            wizardPage2.Description = Properties.Resources.ImportFileGroupMapping;
            wizardPage2.Title = Properties.Resources.ImportFileMappingTitle;
            try
            {
                // Index 0 selects the tab format and, through cmbFormats_SelectedIndexChanged,
                // disables the delimiter box; the empty catch ignores a failure such as a combo
                // with no items.
                cmbFormats.SelectedIndex = 0;
                
            }
            catch
            {
            }

        }
        private void btnOpenFileDlg_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Only a confirmed choice changes the path; the text is trimmed before it is
                // stored.
                if (openFileDialogCSVFilePath.ShowDialog() == DialogResult.OK)
                {
                    txtCSVFilePath.Text = openFileDialogCSVFilePath.FileName.Trim();

                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }

        }



        /// <summary>
        /// Builds the schema.ini Format value. Index 0 gives "TabDelimited"; any other index gives
        /// "Delimited(x)" with the trimmed delimiter, so ";" gives "Delimited(;)" and a blank box
        /// gives "Delimited()". The delimiter text is read even while the box is disabled.
        /// </summary>
        private void Format()
        {
            try
            {
                if (cmbFormats.SelectedIndex == 0)
                {
                    strFormat = "TabDelimited";
                }

                else
                {
                    strFormat = "Delimited(" + txtDelimiter.Text.Trim() + ")";
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes schema.ini next to the data file so the text driver reads these settings for the
        /// section named after the file. FileMode.Create overwrites any schema.ini already in that
        /// folder; ConnectCSV puts back one that was there. For "list.txt" with a header it writes
        /// "[list.txt]", "ColNameHeader=True", "Format=Delimited(;)", "MaxScanRows=25" and
        /// "CharacterSet=65001" (UTF-8, as the comma working copy is written).
        /// </summary>
        private void writeSchema()
        {
            try
            {
                // Must run before the FileStream below truncates schema.ini. A second writeSchema
                // call without a ConnectCSV in between would save the wizard's own schema here
                // instead of the one found in the folder.
                userSchema = File.Exists(textFileFolder + @"\schema.ini") ? File.ReadAllBytes(textFileFolder + @"\schema.ini") : null;
                FileStream SchemaFile = new FileStream(textFileFolder + @"\schema.ini", FileMode.Create, FileAccess.Write);
                // UTF8Encoding(false) writes no byte order mark at the start of the file.
                StreamWriter SchemaWriter = new StreamWriter(SchemaFile, new System.Text.UTF8Encoding(false));

                string strHeader = "[" + strCSVFile + "]";
                // bool.ToString yields "True" or "False".
                string strCS = "ColNameHeader=" + bolColName.ToString();
                string strFM = "Format=" + strFormat;
                string strMaxScanRows = "MaxScanRows=25";
                string strCharSet = "CharacterSet=65001";

                // The lines are joined with '\n', and WriteLine ends the last one with
                // Environment.NewLine.
                SchemaWriter.WriteLine(strHeader + '\n' + strCS + '\n'
                    + strFM + '\n' + strMaxScanRows + '\n' + strCharSet);

                // Closing the writer flushes the text to disk before ConnectCSV opens the folder.
                SchemaWriter.Close();
                SchemaFile.Close();

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Each call starts a new DataSet, fills "Stocks", rebinds the preview grid and rebuilds
        /// the combo items, so the mapping choices always reflect the last file read. On failure
        /// the message is shown and an empty DataSet is returned. The finally block always deletes
        /// schema.ini (putting back the one writeSchema found), so every call must be preceded by
        /// writeSchema.
        /// </summary>
        public System.Data.DataSet ConnectCSV(string filetable)
        {
            DataSetFileImport = new System.Data.DataSet();

            try
            {
                // Dbq names the folder, not the file; the driver treats each file there as a table
                // and takes that file's settings from the schema.ini section with the same name.
                string conStr = "Driver={Microsoft Text Driver (*.txt; *.csv)};Dbq=" + textFileFolder
                    + ";Extensions=asc,csv,tab,txt;Persist Security Info=False";

                conn = new OdbcConnection(conStr.Trim());
                conn.Open();
                // The brackets let a name with spaces or dots, such as "my list.txt", serve as the
                // table name.
                string strSQL = "select * from [" + filetable + "]";
                odbcDataAdapter = new OdbcDataAdapter(strSQL, conn);

                DataSetFileImport.Clear();
                // Dropping the grid's columns lets it build new ones from the next file's table
                // instead of keeping the previous file's layout.
                gridView1.Columns.Clear();

                odbcDataAdapter.Fill(DataSetFileImport, "Stocks");
                gridControl1.DataSource = DataSetFileImport;
                gridControl1.DataMember = "Stocks";
                repositoryItemComboBox1.Items.Clear();
                // Each trimmed column name becomes one choice in the combo shared by all 22
                // mapping rows, replacing the previous file's names.
                for (int i = 0; i <= DataSetFileImport.Tables["Stocks"].Columns.Count - 1; i++)
                {
                    string colTemp = DataSetFileImport.Tables["Stocks"].Columns[i].ColumnName.Trim();

                    repositoryItemComboBox1.Items.AddRange(new string[] { colTemp });
                }

            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);

            }
            finally
            {

                // Runs whether the read succeeded or not, so the schema cleanup below happens
                // after every call.
                conn.Close();
                // Removes the wizard's schema.ini, then writes back any bytes writeSchema saved.
                // It clears userSchema so a later call cannot restore stale bytes.
                if (File.Exists(textFileFolder + @"\schema.ini"))
                {
                    File.Delete(textFileFolder + @"\schema.ini");
                }
                if (userSchema != null)
                {
                    File.WriteAllBytes(textFileFolder + @"\schema.ini", userSchema);
                    userSchema = null;
                }
            }
            // After a failure this DataSet has no "Stocks" table, so Tables["Stocks"] returns null
            // for the caller.
            return DataSetFileImport;
        }
        private void btnImport_Click(object sender, System.EventArgs e)
        {
            try
            {

                delimitedBy = txtDelimiter.Text;
                // Only an empty path is refused here; other path problems surface as exceptions
                // and are shown by the catch below.
                if (txtCSVFilePath.Text == "")
                {
                    MessageBox.Show("The File Path TextBox cannot be empty.","Warning");
                    return;
                }
                // The comparison is with the exact text, so a quote surrounded by spaces does not
                // match.
                if (txtDelimiter.Text == "\"")
                {
                    MessageBox.Show(this, "You cannot specify (\") as a delimeter. Use The Microsoft Windows Note Pad To seach and replace the delimter by something else. And try again.","Warning",
                    MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
                    return;
                }
                
                // Comma files are not read in place. The whole file is read as UTF-8, every comma
                // becomes ";" wherever it appears, and the result is written to fullFilePath,
                // which becomes the file the driver reads. The test looks only at the delimiter
                // text, not at the format selected in the combo.
                if (txtDelimiter.Text == ",")
                {
                    using (StreamReader sr = new StreamReader(txtCSVFilePath.Text, System.Text.Encoding.UTF8))
                    {
                        if (File.Exists(txtCSVFilePath.Text) == true)
                        {
                            string allData = sr.ReadToEnd();
                            string myData = allData.Replace(",", ";");

                            // Removes a working copy left by an earlier import before the new one
                            // is written.
                            if (File.Exists(fullFilePath) == true)
                            {
                                File.Delete(fullFilePath);
                            }

                            // Makes Format build "Delimited(;)" to match the copy; the finally
                            // block restores the user's "," afterwards.
                            txtDelimiter.Text = ";";
                            // Creates the folder when it is missing, since File.CreateText fails
                            // if the folder does not exist.
                            Directory.CreateDirectory(fullFilePath.Substring(0, fullFilePath.LastIndexOf(@"\")));
                            using (StreamWriter writer = File.CreateText(fullFilePath))
                            {
                                writer.Write(myData);

                            }


                            // Splits at the last backslash. For "C:\d\a.txt" (length 10, separator
                            // at 4), Substring(4, 6) is "\a.txt", Remove drops the backslash to
                            // leave "a.txt", and the folder is "C:\d".
                            int copyPathLength = fullFilePath.Length;
                            int copyLastSeparator = fullFilePath.LastIndexOf(@"\");
                            strCSVFile = fullFilePath.Substring(copyLastSeparator, copyPathLength - copyLastSeparator);
                            strCSVFile = strCSVFile.Remove(0, 1).Trim();
                            textFileFolder = fullFilePath.Substring(0, copyLastSeparator);

                            // The order matters: Format sets strFormat, writeSchema reads it along
                            // with strCSVFile and textFileFolder, and ConnectCSV needs schema.ini
                            // to exist on disk.
                            Format();
                            writeSchema();


                            ConnectCSV(strCSVFile);

                            // ConnectCSV reports its own errors and returns normally, so Upload is
                            // enabled even when the read failed.
                            btnUpload.Enabled = true;

                        }

                        else
                        {
                            MessageBox.Show(this, "The file doesn't exist. Select another file and try again.",
                                "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                            return;

                        }
                    }

                    // Ends the comma path; the finally block still restores the delimiter.
                    return;
                }
                // Same folder and file-name split as above, applied to the chosen file, at its
                // last "\" or "/" (a path picked on Linux has only "/").
                int pathLength = txtCSVFilePath.Text.Trim().Length;
                // LastIndexOfAny returns -1 for a path with no separator, and Substring(-1, ...)
                // then throws into the catch below.
                int lastSeparator = txtCSVFilePath.Text.Trim().LastIndexOfAny(new char[] { '\\', '/' });
                strCSVFile = txtCSVFilePath.Text.Trim().Substring(lastSeparator, pathLength - lastSeparator);
                strCSVFile = strCSVFile.Remove(0, 1).Trim();
                textFileFolder = txtCSVFilePath.Text.Trim().Substring(0, lastSeparator);
                Format();
                writeSchema();
                ConnectCSV(strCSVFile);
                btnUpload.Enabled = true;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);

            }
            finally
            {
                // Runs on every exit, including the early returns, so the box shows what the user
                // typed; setting Text also fires txtDelimiter_TextChanged.
                txtDelimiter.Text = delimitedBy;
            }
            
        }

        /// <summary>
        /// Copies every row of the last imported file into table Test of the database named in
        /// C:\conString.txt. For row i it inserts a record with srno = i + 1 and the first column's
        /// value, then issues one UPDATE per remaining column, matched by srno. A file of 3 columns
        /// and 100 rows sends 100 inserts and 200 updates. File column names become SQL column
        /// names, bracketed with "]" doubled, so Test must have a column named like each file
        /// column. Values are passed as string parameters, so an empty cell becomes "".
        /// </summary>
        private void btnUpload_Click(object sender, System.EventArgs e)
        {
            SqlConnection myConnection = null;
            try
            {

                // ReadConFile runs first; if the file is missing it throws here, and the catch
                // shows the message before anything else is read.
                myConnection = new SqlConnection(ReadConFile().Trim());
                SqlCommand insertCommand = new SqlCommand();
                SqlCommand updateCommand = new SqlCommand();
                System.Data.DataSet dsUpload;
                // The import's ConnectCSV deleted schema.ini, so it is written again for this read.
                writeSchema();
                // Rereads the file using the strCSVFile, textFileFolder, strFormat and bolColName
                // left by the last import, so a header checkbox changed since then changes how the
                // file is read now. For a comma file this is the working copy, which exists until
                // the form closes.
                dsUpload = ConnectCSV(strCSVFile);

                insertCommand.Connection = myConnection;
                insertCommand.CommandType = CommandType.Text;

                updateCommand.Connection = myConnection;
                updateCommand.CommandType = CommandType.Text;
                myConnection.Open();

                for (int i = 0; i <= dsUpload.Tables["Stocks"].Rows.Count - 1; i++)
                {

                    // The same two command objects are reused for every row and column, so their
                    // parameters are cleared each time.
                    insertCommand.Parameters.Clear();
                    // srno counts from 1 on every click, and each UPDATE finds its record only by
                    // that number.
                    insertCommand.CommandText = "Insert  into Test (srno,["
                    + dsUpload.Tables["Stocks"].Columns[0].ColumnName.Trim().Replace("]", "]]") + "])  values(" + (i + 1) + ",@value)";
                    insertCommand.Parameters.AddWithValue("@value",
                        Convert.ToString(dsUpload.Tables["Stocks"].Rows[i].ItemArray.GetValue(0)));
                    insertCommand.ExecuteNonQuery();

                    for (int j = 1; j <= dsUpload.Tables["Stocks"].Columns.Count - 1; j++)
                    {

                        updateCommand.Parameters.Clear();
                        updateCommand.CommandText = "Update Test set ["
                        + dsUpload.Tables["Stocks"].Columns[j].ColumnName.Trim().Replace("]", "]]") + "] = @value where srno =" + (i + 1);
                        updateCommand.Parameters.AddWithValue("@value",
                            Convert.ToString(dsUpload.Tables["Stocks"].Rows[i].ItemArray.GetValue(j)));

                        updateCommand.ExecuteNonQuery();

                    }


                }

                // The finally block closes the connection again; Close on a SqlConnection that is
                // already closed does nothing.
                myConnection.Close();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
            finally
            {
                if (myConnection != null)
                {
                    myConnection.Close();
                }
            }
        }

        /// <summary>
        /// Index 1 is the delimited format and enables the delimiter box; index 0 is tab and
        /// disables it. Any other index leaves the box unchanged, and the colors are looked up by
        /// system color name.
        /// </summary>
        private void cmbFormats_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (cmbFormats.SelectedIndex == 1)
                {
                    txtDelimiter.Enabled = true;
                    txtDelimiter.BackColor = System.Drawing.Color.FromName("Info");

                }
                else if (cmbFormats.SelectedIndex == 0)
                {
                    txtDelimiter.Enabled = false;
                    txtDelimiter.BackColor = System.Drawing.Color.FromName("InactiveBorder");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirrors the checkbox into bolColName, which only the next writeSchema call reads. The
        /// change therefore takes effect on the next import or upload, not on the preview already
        /// shown.
        /// </summary>
        private void cbColNameHeader_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (cbColNameHeader.Checked == false)
                {
                    bolColName = false;
                }
                else
                {
                    bolColName = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the whole file and joins its lines with nothing between them, so a connection
        /// string split over two lines is rejoined as one. FileMode.Open throws to the caller when
        /// the file is missing.
        /// </summary>
        private string ReadConFile()
        {
            string connectionString = "";
            string myData;
            FileStream myStreamFile = new FileStream(@"C:\conString.txt", FileMode.Open, FileAccess.Read);
            StreamReader myFile = new StreamReader(myStreamFile);

            while ((myData = myFile.ReadLine()) != null)
            {
                connectionString += myData;
            }

            myFile.Close();
            myStreamFile.Close();
            return connectionString;
        }


        private void FrmTextDataProvider_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// Import is disabled only when the delimited format is selected and the box is blank after
        /// trimming, such as "  "; under the tab format any text is allowed. Only text changes run
        /// this check.
        /// </summary>
        private void txtDelimiter_TextChanged(object sender, System.EventArgs e)
        {
            if (txtDelimiter.Text.Trim() == "" && cmbFormats.SelectedIndex == 1)
            {
                btnImport.Enabled = false;
            }
            else
            {
                btnImport.Enabled = true;

            }

        }

        /// <summary>
        /// Deletes the comma working copy; schema.ini has already been removed by ConnectCSV.
        /// </summary>
        private void FrmTextDataProvider_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            if (File.Exists(this.fullFilePath) == true)
            {
                File.Delete(this.fullFilePath);
            }
        }

        /// <summary>
        /// Saves the current mapping as one XML row. The 22 row values go into the table's columns
        /// by index, so indices 0 to 21 here, in btnLoadMapping_Click and in the designer's column
        /// list must stay in the same order. A row whose Value is null throws in ToString and is
        /// reported by the catch, and nothing is written.
        /// </summary>
        private void btnSaveMapping_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog file = new SaveFileDialog();
                file.Filter = "QUARITIX Mass Mailing Mapping Files (*.mmf)|*.mmf|Custom Mapping Files (*.xml)|*.xml|All files (*.*)|*.*";

                if (file.ShowDialog() == DialogResult.OK)
                {
                    Application.DoEvents();
                    Cursor.Current = Cursors.WaitCursor;
                    // Clears the previous row so that the file holds just this one.
                    dataSetMapping.Clear();


                    DataRow rw = dataSetMapping.Tables[0].NewRow();
                    rw[0] = rowColumnEmail.Properties.Value.ToString();
                    rw[1] = rowColumnTitle.Properties.Value.ToString();
                    rw[2] = rowColumnName.Properties.Value.ToString();
                    rw[3] = rowColumnMemo.Properties.Value.ToString();
                    rw[4] = rowColumnJobTitle.Properties.Value.ToString();
                    rw[5] = rowColumnCompany.Properties.Value.ToString();
                    rw[6] = rowColumnFirsName.Properties.Value.ToString();
                    rw[7] = rowColumnLastName.Properties.Value.ToString();
                    rw[8] = rowColumnNickName.Properties.Value.ToString();
                    rw[9] = rowColumnGroup.Properties.Value.ToString();
                    rw[10] = rowColumnHomePhone.Properties.Value.ToString();

                    rw[11] = rowColumnPhone.Properties.Value.ToString();
                    rw[12] = rowColumnPhoneExt.Properties.Value.ToString();
                    rw[13] = rowColumnFax.Properties.Value.ToString();
                    rw[14] = rowColumnMobile.Properties.Value.ToString();
                    rw[15] = rowColumnOtherPhone.Properties.Value.ToString();
                    rw[16] = rowColumnAddress.Properties.Value.ToString();
                    rw[17] = rowColumnCity.Properties.Value.ToString();
                    rw[18] = rowColumnState.Properties.Value.ToString();
                    rw[19] = rowColumnZipCode.Properties.Value.ToString();
                    rw[20] = rowColumnCountry.Properties.Value.ToString();
                    rw[21] = rowColumnWebSite.Properties.Value.ToString();

                    dataSetMapping.Tables[0].Rows.Add(rw);
                    dataSetMapping.AcceptChanges();
                    dataSetMapping.WriteXml(file.FileName);
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show(this, "Done! Successfully saved\n" + file.FileName,
                "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);

                }
            }

            catch (Exception err)
            {
                MessageBox.Show(err.Message);
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Loads a file written by btnSaveMapping_Click and puts its first row's values back into
        /// the mapping rows by the same indices. A file with no rows throws on Rows[0], and the
        /// catch resets the cursor and shows the message. A missing value becomes "" through
        /// Convert.ToString. Names are placed even when the current file has no such column, and
        /// Finish then copies them unchanged.
        /// </summary>
        private void btnLoadMapping_Click(object sender, EventArgs e)
        {
            OpenFileDialog file = new OpenFileDialog();
            file.Filter = "QUARITIX Mass Mailing Mapping Files (*.mmf)|*.mmf|Custom Mapping Files (*.xml)|*.xml|All files (*.*)|*.*";

            if (file.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Application.DoEvents();
                    this.Cursor = Cursors.WaitCursor;
                    this.dataSetMapping.Clear();
                    this.dataSetMapping.ReadXml(file.FileName);
                    this.Cursor = Cursors.Default;

                    rowColumnEmail.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][0]);
                    rowColumnTitle.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][1]);
                    rowColumnName.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][2]);
                    rowColumnMemo.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][3]);
                    rowColumnJobTitle.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][4]);
                    rowColumnCompany.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][5]);
                    rowColumnFirsName.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][6]);
                    rowColumnLastName.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][7]);
                    rowColumnNickName.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][8]);
                    rowColumnGroup.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][9]);
                    rowColumnHomePhone.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][10]);

                    rowColumnPhone.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][11]);
                    rowColumnPhoneExt.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][12]);
                    rowColumnFax.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][13]);
                    rowColumnMobile.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][14]);
                    rowColumnOtherPhone.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][15]);
                    rowColumnAddress.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][16]);
                    rowColumnCity.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][17]);
                    rowColumnState.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][18]);
                    rowColumnZipCode.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][19]);
                    rowColumnCountry.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][20]);
                    rowColumnWebSite.Properties.Value = Convert.ToString(this.dataSetMapping.Tables[0].Rows[0][21]);




                    this.Cursor = Cursors.Default;
                }
                catch (Exception err)
                {
                    this.Cursor = Cursors.Default;
                    MessageBox.Show(err.Message);
                }
            }
        }

        /// <summary>
        /// The confirmation defaults to No (Button2). On Yes, every row is set to "&lt;Null&gt;",
        /// which wizard1_Finish skips, so all 22 fields keep whatever they held before.
        /// </summary>
        private void btnClearMapping_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this,"Are you sure you want to clear the mapping?","Confirmation",MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }
            rowColumnEmail.Properties.Value = "<Null>";
            rowColumnTitle.Properties.Value = "<Null>";
            rowColumnName.Properties.Value = "<Null>";
            rowColumnMemo.Properties.Value = "<Null>";
            rowColumnJobTitle.Properties.Value = "<Null>";
            rowColumnCompany.Properties.Value = "<Null>";
            rowColumnFirsName.Properties.Value = "<Null>";
            rowColumnLastName.Properties.Value = "<Null>";
            rowColumnNickName.Properties.Value = "<Null>";
            rowColumnGroup.Properties.Value = "<Null>";
            rowColumnHomePhone.Properties.Value = "<Null>";
            rowColumnPhone.Properties.Value = "<Null>";
            rowColumnPhoneExt.Properties.Value = "<Null>";
            rowColumnFax.Properties.Value = "<Null>";
            rowColumnMobile.Properties.Value = "<Null>";
            rowColumnOtherPhone.Properties.Value = "<Null>";
            rowColumnAddress.Properties.Value = "<Null>";
            rowColumnCity.Properties.Value = "<Null>";
            rowColumnState.Properties.Value = "<Null>";
            rowColumnZipCode.Properties.Value = "<Null>";
            rowColumnCountry.Properties.Value = "<Null>";
            rowColumnWebSite.Properties.Value = "<Null>";
        }
    }
}
