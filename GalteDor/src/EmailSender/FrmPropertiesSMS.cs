/*
 * A fixed-size dialog that collects one contact's details for SMS sending and validates them
 * before it returns. The code that opens the form reads and sets the public controls directly. OK
 * succeeds only when the cellular number and carrier fields are not blank. Cancel returns
 * DialogResult.Cancel through the CancelButton wiring. The group, title and carrier combo boxes
 * share one AutoComplete routine, which runs on each key press and jumps to the first list item
 * starting with the typed prefix.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace EmailSender
{
	public class FrmPropertiesSMS : System.Windows.Forms.Form
	{		
		/// <summary>
		/// Labels, the buttons and the component container are private; every input control below
		/// is public, so callers can fill and read it without accessors.
		/// </summary>
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.TextBox textBoxName;
		/// <summary>
		/// InitializeComponent sets this box read-only, so only code can change its text.
		/// </summary>
		public System.Windows.Forms.TextBox textBoxStatus;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		public System.Windows.Forms.TextBox textBoxMemo;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Starts checked, as set in InitializeComponent.
		/// </summary>
		public System.Windows.Forms.CheckBox checkBoxIncludeNextEmail;
		public System.Windows.Forms.TextBox textBoxCompany;
		private System.Windows.Forms.Label label5;
		public System.Windows.Forms.ComboBox comboBoxTitle;
		private System.Windows.Forms.Label label6;
		public System.Windows.Forms.TextBox textBoxJobTitle;
		private System.Windows.Forms.Label label7;
		public System.Windows.Forms.TextBox textBoxFirstName;
		private System.Windows.Forms.Label label8;
		public System.Windows.Forms.TextBox textBoxLastName;
		private System.Windows.Forms.Label label9;
		public System.Windows.Forms.TextBox textBoxNickName;
		private System.Windows.Forms.Label label10;
		public System.Windows.Forms.TextBox textBoxHomePhone;
		private System.Windows.Forms.Label label11;
		public System.Windows.Forms.TextBox textBoxAdress;
		private System.Windows.Forms.Label label12;
		public System.Windows.Forms.TextBox textBoxPhone;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		/// <summary>
		/// The range is 0 to 999999; the maximum is set in InitializeComponent and the minimum is
		/// the control's default.
		/// </summary>
		public System.Windows.Forms.NumericUpDown numericUpDownExt;
		public System.Windows.Forms.TextBox textBoxMobile;
		private System.Windows.Forms.Label label15;
		public System.Windows.Forms.TextBox textBoxOtherPhone;
		private System.Windows.Forms.Label label16;
		public System.Windows.Forms.TextBox textBoxCity;
		private System.Windows.Forms.Label label17;
		public System.Windows.Forms.TextBox textBoxState;
		private System.Windows.Forms.Label label18;
		public System.Windows.Forms.TextBox textBoxZipCode;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label20;
		public System.Windows.Forms.TextBox textBoxCountry;
		public System.Windows.Forms.TextBox textBoxSiteWeb;
		private System.Windows.Forms.Label label21;
		public System.Windows.Forms.TextBox textBoxFax;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label23;
		public System.Windows.Forms.ComboBox comboBoxGroup;
		/// <summary>
		/// Despite its name, this is a ComboBox; InitializeComponent fills it with 481 carrier
		/// strings from the form's resources, and btnOK_Click requires its text.
		/// </summary>
		public System.Windows.Forms.ComboBox textBoxEmail;
		/// <summary>
		/// The first field btnOK_Click checks; whitespace-only text counts as empty.
		/// </summary>
		public System.Windows.Forms.TextBox textBoxCellNumber;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Button btnHelp;
        private System.ComponentModel.IContainer components;

		public FrmPropertiesSMS()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is released only on an explicit Dispose, not during finalization.
			if( disposing )
			{
				if (components != null) 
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
		/// 
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPropertiesSMS));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.textBoxStatus = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxMemo = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.checkBoxIncludeNextEmail = new System.Windows.Forms.CheckBox();
            this.textBoxCompany = new System.Windows.Forms.TextBox();
            this.comboBoxTitle = new System.Windows.Forms.ComboBox();
            this.textBoxJobTitle = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxFirstName = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxLastName = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBoxNickName = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxHomePhone = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxAdress = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textBoxPhone = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.numericUpDownExt = new System.Windows.Forms.NumericUpDown();
            this.textBoxMobile = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.textBoxOtherPhone = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.textBoxCity = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.textBoxState = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.textBoxZipCode = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.textBoxCountry = new System.Windows.Forms.TextBox();
            this.textBoxSiteWeb = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.textBoxFax = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.comboBoxGroup = new System.Windows.Forms.ComboBox();
            this.textBoxEmail = new System.Windows.Forms.ComboBox();
            this.textBoxCellNumber = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownExt)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Name = "label2";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // textBoxStatus
            // 
            resources.ApplyResources(this.textBoxStatus, "textBoxStatus");
            this.textBoxStatus.Name = "textBoxStatus";
            this.textBoxStatus.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label4.Name = "label4";
            // 
            // textBoxMemo
            // 
            resources.ApplyResources(this.textBoxMemo, "textBoxMemo");
            this.textBoxMemo.Name = "textBoxMemo";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // checkBoxIncludeNextEmail
            // 
            resources.ApplyResources(this.checkBoxIncludeNextEmail, "checkBoxIncludeNextEmail");
            this.checkBoxIncludeNextEmail.Checked = true;
            this.checkBoxIncludeNextEmail.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIncludeNextEmail.Name = "checkBoxIncludeNextEmail";
            // 
            // textBoxCompany
            // 
            resources.ApplyResources(this.textBoxCompany, "textBoxCompany");
            this.textBoxCompany.Name = "textBoxCompany";
            // 
            // comboBoxTitle
            // 
            this.comboBoxTitle.FormattingEnabled = true;
            this.comboBoxTitle.Items.AddRange(new object[] {
            resources.GetString("comboBoxTitle.Items"),
            resources.GetString("comboBoxTitle.Items1"),
            resources.GetString("comboBoxTitle.Items2")});
            resources.ApplyResources(this.comboBoxTitle, "comboBoxTitle");
            this.comboBoxTitle.Name = "comboBoxTitle";
            this.comboBoxTitle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxTitle_KeyPress);
            // 
            // textBoxJobTitle
            // 
            resources.ApplyResources(this.textBoxJobTitle, "textBoxJobTitle");
            this.textBoxJobTitle.Name = "textBoxJobTitle";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label7.Name = "label7";
            // 
            // textBoxFirstName
            // 
            resources.ApplyResources(this.textBoxFirstName, "textBoxFirstName");
            this.textBoxFirstName.Name = "textBoxFirstName";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label8.Name = "label8";
            // 
            // textBoxLastName
            // 
            resources.ApplyResources(this.textBoxLastName, "textBoxLastName");
            this.textBoxLastName.Name = "textBoxLastName";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label9.Name = "label9";
            // 
            // textBoxNickName
            // 
            resources.ApplyResources(this.textBoxNickName, "textBoxNickName");
            this.textBoxNickName.Name = "textBoxNickName";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label10.Name = "label10";
            // 
            // textBoxHomePhone
            // 
            resources.ApplyResources(this.textBoxHomePhone, "textBoxHomePhone");
            this.textBoxHomePhone.Name = "textBoxHomePhone";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label11.Name = "label11";
            // 
            // textBoxAdress
            // 
            resources.ApplyResources(this.textBoxAdress, "textBoxAdress");
            this.textBoxAdress.Name = "textBoxAdress";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label12.Name = "label12";
            // 
            // textBoxPhone
            // 
            resources.ApplyResources(this.textBoxPhone, "textBoxPhone");
            this.textBoxPhone.Name = "textBoxPhone";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label13.Name = "label13";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label14.Name = "label14";
            // 
            // numericUpDownExt
            // 
            resources.ApplyResources(this.numericUpDownExt, "numericUpDownExt");
            this.numericUpDownExt.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numericUpDownExt.Name = "numericUpDownExt";
            // 
            // textBoxMobile
            // 
            resources.ApplyResources(this.textBoxMobile, "textBoxMobile");
            this.textBoxMobile.Name = "textBoxMobile";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label15.Name = "label15";
            // 
            // textBoxOtherPhone
            // 
            resources.ApplyResources(this.textBoxOtherPhone, "textBoxOtherPhone");
            this.textBoxOtherPhone.Name = "textBoxOtherPhone";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label16.Name = "label16";
            // 
            // textBoxCity
            // 
            this.textBoxCity.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("textBoxCity.AutoCompleteCustomSource"),
            resources.GetString("textBoxCity.AutoCompleteCustomSource1"),
            resources.GetString("textBoxCity.AutoCompleteCustomSource2"),
            resources.GetString("textBoxCity.AutoCompleteCustomSource3"),
            resources.GetString("textBoxCity.AutoCompleteCustomSource4")});
            resources.ApplyResources(this.textBoxCity, "textBoxCity");
            this.textBoxCity.Name = "textBoxCity";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label17.Name = "label17";
            // 
            // textBoxState
            // 
            resources.ApplyResources(this.textBoxState, "textBoxState");
            this.textBoxState.Name = "textBoxState";
            // 
            // label18
            // 
            this.label18.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // textBoxZipCode
            // 
            resources.ApplyResources(this.textBoxZipCode, "textBoxZipCode");
            this.textBoxZipCode.Name = "textBoxZipCode";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label19.Name = "label19";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label20.Name = "label20";
            // 
            // textBoxCountry
            // 
            resources.ApplyResources(this.textBoxCountry, "textBoxCountry");
            this.textBoxCountry.Name = "textBoxCountry";
            // 
            // textBoxSiteWeb
            // 
            resources.ApplyResources(this.textBoxSiteWeb, "textBoxSiteWeb");
            this.textBoxSiteWeb.Name = "textBoxSiteWeb";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label21.Name = "label21";
            // 
            // textBoxFax
            // 
            resources.ApplyResources(this.textBoxFax, "textBoxFax");
            this.textBoxFax.Name = "textBoxFax";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label22.Name = "label22";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label23.Name = "label23";
            // 
            // comboBoxGroup
            // 
            this.comboBoxGroup.FormattingEnabled = true;
            this.comboBoxGroup.Items.AddRange(new object[] {
            resources.GetString("comboBoxGroup.Items"),
            resources.GetString("comboBoxGroup.Items1"),
            resources.GetString("comboBoxGroup.Items2"),
            resources.GetString("comboBoxGroup.Items3"),
            resources.GetString("comboBoxGroup.Items4"),
            resources.GetString("comboBoxGroup.Items5")});
            resources.ApplyResources(this.comboBoxGroup, "comboBoxGroup");
            this.comboBoxGroup.Name = "comboBoxGroup";
            this.comboBoxGroup.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxGroup_KeyPress);
            // 
            // textBoxEmail
            // 
            this.textBoxEmail.FormattingEnabled = true;
            this.textBoxEmail.Items.AddRange(new object[] {
            resources.GetString("textBoxEmail.Items"),
            resources.GetString("textBoxEmail.Items1"),
            resources.GetString("textBoxEmail.Items2"),
            resources.GetString("textBoxEmail.Items3"),
            resources.GetString("textBoxEmail.Items4"),
            resources.GetString("textBoxEmail.Items5"),
            resources.GetString("textBoxEmail.Items6"),
            resources.GetString("textBoxEmail.Items7"),
            resources.GetString("textBoxEmail.Items8"),
            resources.GetString("textBoxEmail.Items9"),
            resources.GetString("textBoxEmail.Items10"),
            resources.GetString("textBoxEmail.Items11"),
            resources.GetString("textBoxEmail.Items12"),
            resources.GetString("textBoxEmail.Items13"),
            resources.GetString("textBoxEmail.Items14"),
            resources.GetString("textBoxEmail.Items15"),
            resources.GetString("textBoxEmail.Items16"),
            resources.GetString("textBoxEmail.Items17"),
            resources.GetString("textBoxEmail.Items18"),
            resources.GetString("textBoxEmail.Items19"),
            resources.GetString("textBoxEmail.Items20"),
            resources.GetString("textBoxEmail.Items21"),
            resources.GetString("textBoxEmail.Items22"),
            resources.GetString("textBoxEmail.Items23"),
            resources.GetString("textBoxEmail.Items24"),
            resources.GetString("textBoxEmail.Items25"),
            resources.GetString("textBoxEmail.Items26"),
            resources.GetString("textBoxEmail.Items27"),
            resources.GetString("textBoxEmail.Items28"),
            resources.GetString("textBoxEmail.Items29"),
            resources.GetString("textBoxEmail.Items30"),
            resources.GetString("textBoxEmail.Items31"),
            resources.GetString("textBoxEmail.Items32"),
            resources.GetString("textBoxEmail.Items33"),
            resources.GetString("textBoxEmail.Items34"),
            resources.GetString("textBoxEmail.Items35"),
            resources.GetString("textBoxEmail.Items36"),
            resources.GetString("textBoxEmail.Items37"),
            resources.GetString("textBoxEmail.Items38"),
            resources.GetString("textBoxEmail.Items39"),
            resources.GetString("textBoxEmail.Items40"),
            resources.GetString("textBoxEmail.Items41"),
            resources.GetString("textBoxEmail.Items42"),
            resources.GetString("textBoxEmail.Items43"),
            resources.GetString("textBoxEmail.Items44"),
            resources.GetString("textBoxEmail.Items45"),
            resources.GetString("textBoxEmail.Items46"),
            resources.GetString("textBoxEmail.Items47"),
            resources.GetString("textBoxEmail.Items48"),
            resources.GetString("textBoxEmail.Items49"),
            resources.GetString("textBoxEmail.Items50"),
            resources.GetString("textBoxEmail.Items51"),
            resources.GetString("textBoxEmail.Items52"),
            resources.GetString("textBoxEmail.Items53"),
            resources.GetString("textBoxEmail.Items54"),
            resources.GetString("textBoxEmail.Items55"),
            resources.GetString("textBoxEmail.Items56"),
            resources.GetString("textBoxEmail.Items57"),
            resources.GetString("textBoxEmail.Items58"),
            resources.GetString("textBoxEmail.Items59"),
            resources.GetString("textBoxEmail.Items60"),
            resources.GetString("textBoxEmail.Items61"),
            resources.GetString("textBoxEmail.Items62"),
            resources.GetString("textBoxEmail.Items63"),
            resources.GetString("textBoxEmail.Items64"),
            resources.GetString("textBoxEmail.Items65"),
            resources.GetString("textBoxEmail.Items66"),
            resources.GetString("textBoxEmail.Items67"),
            resources.GetString("textBoxEmail.Items68"),
            resources.GetString("textBoxEmail.Items69"),
            resources.GetString("textBoxEmail.Items70"),
            resources.GetString("textBoxEmail.Items71"),
            resources.GetString("textBoxEmail.Items72"),
            resources.GetString("textBoxEmail.Items73"),
            resources.GetString("textBoxEmail.Items74"),
            resources.GetString("textBoxEmail.Items75"),
            resources.GetString("textBoxEmail.Items76"),
            resources.GetString("textBoxEmail.Items77"),
            resources.GetString("textBoxEmail.Items78"),
            resources.GetString("textBoxEmail.Items79"),
            resources.GetString("textBoxEmail.Items80"),
            resources.GetString("textBoxEmail.Items81"),
            resources.GetString("textBoxEmail.Items82"),
            resources.GetString("textBoxEmail.Items83"),
            resources.GetString("textBoxEmail.Items84"),
            resources.GetString("textBoxEmail.Items85"),
            resources.GetString("textBoxEmail.Items86"),
            resources.GetString("textBoxEmail.Items87"),
            resources.GetString("textBoxEmail.Items88"),
            resources.GetString("textBoxEmail.Items89"),
            resources.GetString("textBoxEmail.Items90"),
            resources.GetString("textBoxEmail.Items91"),
            resources.GetString("textBoxEmail.Items92"),
            resources.GetString("textBoxEmail.Items93"),
            resources.GetString("textBoxEmail.Items94"),
            resources.GetString("textBoxEmail.Items95"),
            resources.GetString("textBoxEmail.Items96"),
            resources.GetString("textBoxEmail.Items97"),
            resources.GetString("textBoxEmail.Items98"),
            resources.GetString("textBoxEmail.Items99"),
            resources.GetString("textBoxEmail.Items100"),
            resources.GetString("textBoxEmail.Items101"),
            resources.GetString("textBoxEmail.Items102"),
            resources.GetString("textBoxEmail.Items103"),
            resources.GetString("textBoxEmail.Items104"),
            resources.GetString("textBoxEmail.Items105"),
            resources.GetString("textBoxEmail.Items106"),
            resources.GetString("textBoxEmail.Items107"),
            resources.GetString("textBoxEmail.Items108"),
            resources.GetString("textBoxEmail.Items109"),
            resources.GetString("textBoxEmail.Items110"),
            resources.GetString("textBoxEmail.Items111"),
            resources.GetString("textBoxEmail.Items112"),
            resources.GetString("textBoxEmail.Items113"),
            resources.GetString("textBoxEmail.Items114"),
            resources.GetString("textBoxEmail.Items115"),
            resources.GetString("textBoxEmail.Items116"),
            resources.GetString("textBoxEmail.Items117"),
            resources.GetString("textBoxEmail.Items118"),
            resources.GetString("textBoxEmail.Items119"),
            resources.GetString("textBoxEmail.Items120"),
            resources.GetString("textBoxEmail.Items121"),
            resources.GetString("textBoxEmail.Items122"),
            resources.GetString("textBoxEmail.Items123"),
            resources.GetString("textBoxEmail.Items124"),
            resources.GetString("textBoxEmail.Items125"),
            resources.GetString("textBoxEmail.Items126"),
            resources.GetString("textBoxEmail.Items127"),
            resources.GetString("textBoxEmail.Items128"),
            resources.GetString("textBoxEmail.Items129"),
            resources.GetString("textBoxEmail.Items130"),
            resources.GetString("textBoxEmail.Items131"),
            resources.GetString("textBoxEmail.Items132"),
            resources.GetString("textBoxEmail.Items133"),
            resources.GetString("textBoxEmail.Items134"),
            resources.GetString("textBoxEmail.Items135"),
            resources.GetString("textBoxEmail.Items136"),
            resources.GetString("textBoxEmail.Items137"),
            resources.GetString("textBoxEmail.Items138"),
            resources.GetString("textBoxEmail.Items139"),
            resources.GetString("textBoxEmail.Items140"),
            resources.GetString("textBoxEmail.Items141"),
            resources.GetString("textBoxEmail.Items142"),
            resources.GetString("textBoxEmail.Items143"),
            resources.GetString("textBoxEmail.Items144"),
            resources.GetString("textBoxEmail.Items145"),
            resources.GetString("textBoxEmail.Items146"),
            resources.GetString("textBoxEmail.Items147"),
            resources.GetString("textBoxEmail.Items148"),
            resources.GetString("textBoxEmail.Items149"),
            resources.GetString("textBoxEmail.Items150"),
            resources.GetString("textBoxEmail.Items151"),
            resources.GetString("textBoxEmail.Items152"),
            resources.GetString("textBoxEmail.Items153"),
            resources.GetString("textBoxEmail.Items154"),
            resources.GetString("textBoxEmail.Items155"),
            resources.GetString("textBoxEmail.Items156"),
            resources.GetString("textBoxEmail.Items157"),
            resources.GetString("textBoxEmail.Items158"),
            resources.GetString("textBoxEmail.Items159"),
            resources.GetString("textBoxEmail.Items160"),
            resources.GetString("textBoxEmail.Items161"),
            resources.GetString("textBoxEmail.Items162"),
            resources.GetString("textBoxEmail.Items163"),
            resources.GetString("textBoxEmail.Items164"),
            resources.GetString("textBoxEmail.Items165"),
            resources.GetString("textBoxEmail.Items166"),
            resources.GetString("textBoxEmail.Items167"),
            resources.GetString("textBoxEmail.Items168"),
            resources.GetString("textBoxEmail.Items169"),
            resources.GetString("textBoxEmail.Items170"),
            resources.GetString("textBoxEmail.Items171"),
            resources.GetString("textBoxEmail.Items172"),
            resources.GetString("textBoxEmail.Items173"),
            resources.GetString("textBoxEmail.Items174"),
            resources.GetString("textBoxEmail.Items175"),
            resources.GetString("textBoxEmail.Items176"),
            resources.GetString("textBoxEmail.Items177"),
            resources.GetString("textBoxEmail.Items178"),
            resources.GetString("textBoxEmail.Items179"),
            resources.GetString("textBoxEmail.Items180"),
            resources.GetString("textBoxEmail.Items181"),
            resources.GetString("textBoxEmail.Items182"),
            resources.GetString("textBoxEmail.Items183"),
            resources.GetString("textBoxEmail.Items184"),
            resources.GetString("textBoxEmail.Items185"),
            resources.GetString("textBoxEmail.Items186"),
            resources.GetString("textBoxEmail.Items187"),
            resources.GetString("textBoxEmail.Items188"),
            resources.GetString("textBoxEmail.Items189"),
            resources.GetString("textBoxEmail.Items190"),
            resources.GetString("textBoxEmail.Items191"),
            resources.GetString("textBoxEmail.Items192"),
            resources.GetString("textBoxEmail.Items193"),
            resources.GetString("textBoxEmail.Items194"),
            resources.GetString("textBoxEmail.Items195"),
            resources.GetString("textBoxEmail.Items196"),
            resources.GetString("textBoxEmail.Items197"),
            resources.GetString("textBoxEmail.Items198"),
            resources.GetString("textBoxEmail.Items199"),
            resources.GetString("textBoxEmail.Items200"),
            resources.GetString("textBoxEmail.Items201"),
            resources.GetString("textBoxEmail.Items202"),
            resources.GetString("textBoxEmail.Items203"),
            resources.GetString("textBoxEmail.Items204"),
            resources.GetString("textBoxEmail.Items205"),
            resources.GetString("textBoxEmail.Items206"),
            resources.GetString("textBoxEmail.Items207"),
            resources.GetString("textBoxEmail.Items208"),
            resources.GetString("textBoxEmail.Items209"),
            resources.GetString("textBoxEmail.Items210"),
            resources.GetString("textBoxEmail.Items211"),
            resources.GetString("textBoxEmail.Items212"),
            resources.GetString("textBoxEmail.Items213"),
            resources.GetString("textBoxEmail.Items214"),
            resources.GetString("textBoxEmail.Items215"),
            resources.GetString("textBoxEmail.Items216"),
            resources.GetString("textBoxEmail.Items217"),
            resources.GetString("textBoxEmail.Items218"),
            resources.GetString("textBoxEmail.Items219"),
            resources.GetString("textBoxEmail.Items220"),
            resources.GetString("textBoxEmail.Items221"),
            resources.GetString("textBoxEmail.Items222"),
            resources.GetString("textBoxEmail.Items223"),
            resources.GetString("textBoxEmail.Items224"),
            resources.GetString("textBoxEmail.Items225"),
            resources.GetString("textBoxEmail.Items226"),
            resources.GetString("textBoxEmail.Items227"),
            resources.GetString("textBoxEmail.Items228"),
            resources.GetString("textBoxEmail.Items229"),
            resources.GetString("textBoxEmail.Items230"),
            resources.GetString("textBoxEmail.Items231"),
            resources.GetString("textBoxEmail.Items232"),
            resources.GetString("textBoxEmail.Items233"),
            resources.GetString("textBoxEmail.Items234"),
            resources.GetString("textBoxEmail.Items235"),
            resources.GetString("textBoxEmail.Items236"),
            resources.GetString("textBoxEmail.Items237"),
            resources.GetString("textBoxEmail.Items238"),
            resources.GetString("textBoxEmail.Items239"),
            resources.GetString("textBoxEmail.Items240"),
            resources.GetString("textBoxEmail.Items241"),
            resources.GetString("textBoxEmail.Items242"),
            resources.GetString("textBoxEmail.Items243"),
            resources.GetString("textBoxEmail.Items244"),
            resources.GetString("textBoxEmail.Items245"),
            resources.GetString("textBoxEmail.Items246"),
            resources.GetString("textBoxEmail.Items247"),
            resources.GetString("textBoxEmail.Items248"),
            resources.GetString("textBoxEmail.Items249"),
            resources.GetString("textBoxEmail.Items250"),
            resources.GetString("textBoxEmail.Items251"),
            resources.GetString("textBoxEmail.Items252"),
            resources.GetString("textBoxEmail.Items253"),
            resources.GetString("textBoxEmail.Items254"),
            resources.GetString("textBoxEmail.Items255"),
            resources.GetString("textBoxEmail.Items256"),
            resources.GetString("textBoxEmail.Items257"),
            resources.GetString("textBoxEmail.Items258"),
            resources.GetString("textBoxEmail.Items259"),
            resources.GetString("textBoxEmail.Items260"),
            resources.GetString("textBoxEmail.Items261"),
            resources.GetString("textBoxEmail.Items262"),
            resources.GetString("textBoxEmail.Items263"),
            resources.GetString("textBoxEmail.Items264"),
            resources.GetString("textBoxEmail.Items265"),
            resources.GetString("textBoxEmail.Items266"),
            resources.GetString("textBoxEmail.Items267"),
            resources.GetString("textBoxEmail.Items268"),
            resources.GetString("textBoxEmail.Items269"),
            resources.GetString("textBoxEmail.Items270"),
            resources.GetString("textBoxEmail.Items271"),
            resources.GetString("textBoxEmail.Items272"),
            resources.GetString("textBoxEmail.Items273"),
            resources.GetString("textBoxEmail.Items274"),
            resources.GetString("textBoxEmail.Items275"),
            resources.GetString("textBoxEmail.Items276"),
            resources.GetString("textBoxEmail.Items277"),
            resources.GetString("textBoxEmail.Items278"),
            resources.GetString("textBoxEmail.Items279"),
            resources.GetString("textBoxEmail.Items280"),
            resources.GetString("textBoxEmail.Items281"),
            resources.GetString("textBoxEmail.Items282"),
            resources.GetString("textBoxEmail.Items283"),
            resources.GetString("textBoxEmail.Items284"),
            resources.GetString("textBoxEmail.Items285"),
            resources.GetString("textBoxEmail.Items286"),
            resources.GetString("textBoxEmail.Items287"),
            resources.GetString("textBoxEmail.Items288"),
            resources.GetString("textBoxEmail.Items289"),
            resources.GetString("textBoxEmail.Items290"),
            resources.GetString("textBoxEmail.Items291"),
            resources.GetString("textBoxEmail.Items292"),
            resources.GetString("textBoxEmail.Items293"),
            resources.GetString("textBoxEmail.Items294"),
            resources.GetString("textBoxEmail.Items295"),
            resources.GetString("textBoxEmail.Items296"),
            resources.GetString("textBoxEmail.Items297"),
            resources.GetString("textBoxEmail.Items298"),
            resources.GetString("textBoxEmail.Items299"),
            resources.GetString("textBoxEmail.Items300"),
            resources.GetString("textBoxEmail.Items301"),
            resources.GetString("textBoxEmail.Items302"),
            resources.GetString("textBoxEmail.Items303"),
            resources.GetString("textBoxEmail.Items304"),
            resources.GetString("textBoxEmail.Items305"),
            resources.GetString("textBoxEmail.Items306"),
            resources.GetString("textBoxEmail.Items307"),
            resources.GetString("textBoxEmail.Items308"),
            resources.GetString("textBoxEmail.Items309"),
            resources.GetString("textBoxEmail.Items310"),
            resources.GetString("textBoxEmail.Items311"),
            resources.GetString("textBoxEmail.Items312"),
            resources.GetString("textBoxEmail.Items313"),
            resources.GetString("textBoxEmail.Items314"),
            resources.GetString("textBoxEmail.Items315"),
            resources.GetString("textBoxEmail.Items316"),
            resources.GetString("textBoxEmail.Items317"),
            resources.GetString("textBoxEmail.Items318"),
            resources.GetString("textBoxEmail.Items319"),
            resources.GetString("textBoxEmail.Items320"),
            resources.GetString("textBoxEmail.Items321"),
            resources.GetString("textBoxEmail.Items322"),
            resources.GetString("textBoxEmail.Items323"),
            resources.GetString("textBoxEmail.Items324"),
            resources.GetString("textBoxEmail.Items325"),
            resources.GetString("textBoxEmail.Items326"),
            resources.GetString("textBoxEmail.Items327"),
            resources.GetString("textBoxEmail.Items328"),
            resources.GetString("textBoxEmail.Items329"),
            resources.GetString("textBoxEmail.Items330"),
            resources.GetString("textBoxEmail.Items331"),
            resources.GetString("textBoxEmail.Items332"),
            resources.GetString("textBoxEmail.Items333"),
            resources.GetString("textBoxEmail.Items334"),
            resources.GetString("textBoxEmail.Items335"),
            resources.GetString("textBoxEmail.Items336"),
            resources.GetString("textBoxEmail.Items337"),
            resources.GetString("textBoxEmail.Items338"),
            resources.GetString("textBoxEmail.Items339"),
            resources.GetString("textBoxEmail.Items340"),
            resources.GetString("textBoxEmail.Items341"),
            resources.GetString("textBoxEmail.Items342"),
            resources.GetString("textBoxEmail.Items343"),
            resources.GetString("textBoxEmail.Items344"),
            resources.GetString("textBoxEmail.Items345"),
            resources.GetString("textBoxEmail.Items346"),
            resources.GetString("textBoxEmail.Items347"),
            resources.GetString("textBoxEmail.Items348"),
            resources.GetString("textBoxEmail.Items349"),
            resources.GetString("textBoxEmail.Items350"),
            resources.GetString("textBoxEmail.Items351"),
            resources.GetString("textBoxEmail.Items352"),
            resources.GetString("textBoxEmail.Items353"),
            resources.GetString("textBoxEmail.Items354"),
            resources.GetString("textBoxEmail.Items355"),
            resources.GetString("textBoxEmail.Items356"),
            resources.GetString("textBoxEmail.Items357"),
            resources.GetString("textBoxEmail.Items358"),
            resources.GetString("textBoxEmail.Items359"),
            resources.GetString("textBoxEmail.Items360"),
            resources.GetString("textBoxEmail.Items361"),
            resources.GetString("textBoxEmail.Items362"),
            resources.GetString("textBoxEmail.Items363"),
            resources.GetString("textBoxEmail.Items364"),
            resources.GetString("textBoxEmail.Items365"),
            resources.GetString("textBoxEmail.Items366"),
            resources.GetString("textBoxEmail.Items367"),
            resources.GetString("textBoxEmail.Items368"),
            resources.GetString("textBoxEmail.Items369"),
            resources.GetString("textBoxEmail.Items370"),
            resources.GetString("textBoxEmail.Items371"),
            resources.GetString("textBoxEmail.Items372"),
            resources.GetString("textBoxEmail.Items373"),
            resources.GetString("textBoxEmail.Items374"),
            resources.GetString("textBoxEmail.Items375"),
            resources.GetString("textBoxEmail.Items376"),
            resources.GetString("textBoxEmail.Items377"),
            resources.GetString("textBoxEmail.Items378"),
            resources.GetString("textBoxEmail.Items379"),
            resources.GetString("textBoxEmail.Items380"),
            resources.GetString("textBoxEmail.Items381"),
            resources.GetString("textBoxEmail.Items382"),
            resources.GetString("textBoxEmail.Items383"),
            resources.GetString("textBoxEmail.Items384"),
            resources.GetString("textBoxEmail.Items385"),
            resources.GetString("textBoxEmail.Items386"),
            resources.GetString("textBoxEmail.Items387"),
            resources.GetString("textBoxEmail.Items388"),
            resources.GetString("textBoxEmail.Items389"),
            resources.GetString("textBoxEmail.Items390"),
            resources.GetString("textBoxEmail.Items391"),
            resources.GetString("textBoxEmail.Items392"),
            resources.GetString("textBoxEmail.Items393"),
            resources.GetString("textBoxEmail.Items394"),
            resources.GetString("textBoxEmail.Items395"),
            resources.GetString("textBoxEmail.Items396"),
            resources.GetString("textBoxEmail.Items397"),
            resources.GetString("textBoxEmail.Items398"),
            resources.GetString("textBoxEmail.Items399"),
            resources.GetString("textBoxEmail.Items400"),
            resources.GetString("textBoxEmail.Items401"),
            resources.GetString("textBoxEmail.Items402"),
            resources.GetString("textBoxEmail.Items403"),
            resources.GetString("textBoxEmail.Items404"),
            resources.GetString("textBoxEmail.Items405"),
            resources.GetString("textBoxEmail.Items406"),
            resources.GetString("textBoxEmail.Items407"),
            resources.GetString("textBoxEmail.Items408"),
            resources.GetString("textBoxEmail.Items409"),
            resources.GetString("textBoxEmail.Items410"),
            resources.GetString("textBoxEmail.Items411"),
            resources.GetString("textBoxEmail.Items412"),
            resources.GetString("textBoxEmail.Items413"),
            resources.GetString("textBoxEmail.Items414"),
            resources.GetString("textBoxEmail.Items415"),
            resources.GetString("textBoxEmail.Items416"),
            resources.GetString("textBoxEmail.Items417"),
            resources.GetString("textBoxEmail.Items418"),
            resources.GetString("textBoxEmail.Items419"),
            resources.GetString("textBoxEmail.Items420"),
            resources.GetString("textBoxEmail.Items421"),
            resources.GetString("textBoxEmail.Items422"),
            resources.GetString("textBoxEmail.Items423"),
            resources.GetString("textBoxEmail.Items424"),
            resources.GetString("textBoxEmail.Items425"),
            resources.GetString("textBoxEmail.Items426"),
            resources.GetString("textBoxEmail.Items427"),
            resources.GetString("textBoxEmail.Items428"),
            resources.GetString("textBoxEmail.Items429"),
            resources.GetString("textBoxEmail.Items430"),
            resources.GetString("textBoxEmail.Items431"),
            resources.GetString("textBoxEmail.Items432"),
            resources.GetString("textBoxEmail.Items433"),
            resources.GetString("textBoxEmail.Items434"),
            resources.GetString("textBoxEmail.Items435"),
            resources.GetString("textBoxEmail.Items436"),
            resources.GetString("textBoxEmail.Items437"),
            resources.GetString("textBoxEmail.Items438"),
            resources.GetString("textBoxEmail.Items439"),
            resources.GetString("textBoxEmail.Items440"),
            resources.GetString("textBoxEmail.Items441"),
            resources.GetString("textBoxEmail.Items442"),
            resources.GetString("textBoxEmail.Items443"),
            resources.GetString("textBoxEmail.Items444"),
            resources.GetString("textBoxEmail.Items445"),
            resources.GetString("textBoxEmail.Items446"),
            resources.GetString("textBoxEmail.Items447"),
            resources.GetString("textBoxEmail.Items448"),
            resources.GetString("textBoxEmail.Items449"),
            resources.GetString("textBoxEmail.Items450"),
            resources.GetString("textBoxEmail.Items451"),
            resources.GetString("textBoxEmail.Items452"),
            resources.GetString("textBoxEmail.Items453"),
            resources.GetString("textBoxEmail.Items454"),
            resources.GetString("textBoxEmail.Items455"),
            resources.GetString("textBoxEmail.Items456"),
            resources.GetString("textBoxEmail.Items457"),
            resources.GetString("textBoxEmail.Items458"),
            resources.GetString("textBoxEmail.Items459"),
            resources.GetString("textBoxEmail.Items460"),
            resources.GetString("textBoxEmail.Items461"),
            resources.GetString("textBoxEmail.Items462"),
            resources.GetString("textBoxEmail.Items463"),
            resources.GetString("textBoxEmail.Items464"),
            resources.GetString("textBoxEmail.Items465"),
            resources.GetString("textBoxEmail.Items466"),
            resources.GetString("textBoxEmail.Items467"),
            resources.GetString("textBoxEmail.Items468"),
            resources.GetString("textBoxEmail.Items469"),
            resources.GetString("textBoxEmail.Items470"),
            resources.GetString("textBoxEmail.Items471"),
            resources.GetString("textBoxEmail.Items472"),
            resources.GetString("textBoxEmail.Items473"),
            resources.GetString("textBoxEmail.Items474"),
            resources.GetString("textBoxEmail.Items475"),
            resources.GetString("textBoxEmail.Items476"),
            resources.GetString("textBoxEmail.Items477"),
            resources.GetString("textBoxEmail.Items478"),
            resources.GetString("textBoxEmail.Items479"),
            resources.GetString("textBoxEmail.Items480")});
            resources.ApplyResources(this.textBoxEmail, "textBoxEmail");
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxEmail_KeyPress);
            // 
            // textBoxCellNumber
            // 
            resources.ApplyResources(this.textBoxCellNumber, "textBoxCellNumber");
            this.textBoxCellNumber.Name = "textBoxCellNumber";
            // 
            // label26
            // 
            this.label26.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label26.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label26.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // label24
            // 
            this.label24.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // btnHelp
            // 
            this.btnHelp.Image = global::GalteDor.Properties.Resources.about;
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // FrmPropertiesSMS
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.textBoxEmail);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.textBoxCity);
            this.Controls.Add(this.textBoxCellNumber);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.comboBoxGroup);
            this.Controls.Add(this.textBoxFax);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.textBoxSiteWeb);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.textBoxCountry);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.textBoxZipCode);
            this.Controls.Add(this.textBoxState);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.textBoxOtherPhone);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.textBoxMobile);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.numericUpDownExt);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.textBoxPhone);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.textBoxAdress);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.textBoxHomePhone);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.textBoxNickName);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.textBoxLastName);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.textBoxFirstName);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.textBoxJobTitle);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.comboBoxTitle);
            this.Controls.Add(this.checkBoxIncludeNextEmail);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.textBoxStatus);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxMemo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.textBoxCompany);
            this.Controls.Add(this.label5);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FrmPropertiesSMS";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FrmPropertiesSMS_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownExt)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

		/// <summary>
		/// Also runs on Enter because btnOK is the AcceptButton. btnOK has no DialogResult of its
		/// own, so the form stays open when a check fails. The cell number is checked before the
		/// carrier, so only the first missing field is reported.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if(textBoxCellNumber.Text.Trim() ==string.Empty)
			{
                MessageBox.Show(this,"The field Cellular number is required. (e.g. 0001112222");
				return;
			}
			else if(textBoxEmail.Text.Trim() ==string.Empty)
			{
				MessageBox.Show(this,"The field Carrier is required (e.g. @YourProvider.com)");
				return;
			}
			else
			{
				// With ShowDialog, setting DialogResult already ends the dialog; Close also covers
				// a form shown without ShowDialog.
				DialogResult = DialogResult.OK;
				this.Close();
			}
		}

        /// <summary>
        /// Wired to Load in InitializeComponent but does nothing.
        /// </summary>
        private void FrmPropertiesSMS_Load(object sender, System.EventArgs e)
		{
		}
		private void comboBoxGroup_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Passing false lets the user type a group that is not in the list.
			AutoComplete(comboBoxGroup, e, false);
		}

		private void comboBoxTitle_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			AutoComplete(comboBoxTitle, e, false);
		}

		/// <summary>
		/// Computes the text the combo would hold after this keystroke and calls FindString, a
		/// case-insensitive prefix search returning the first match. On a match it selects that
		/// item and highlights the untyped tail, so the next key overwrites it. It sets Handled so
		/// the control does not insert the character again. Example: items "Family" and "Friends",
		/// text "F", no selection; typing 'r' gives "Fr", which selects "Friends" with "iends"
		/// highlighted from position 2.
		/// </summary>
		public void AutoComplete(ComboBox cb, KeyPressEventArgs e, bool blnLimitToList)
		{
			string strFindStr = "";
			// Backspace works out the prefix that will remain once one character is removed.
			if (e.KeyChar == (char)Keys.Back) 
			{
				// With the caret at position 0 or 1, backspace clears everything; Handled stays
				// false, so the control still processes the key on the now empty text.
				if (cb.SelectionStart <= 1) 
				{
					cb.Text = "";
					return;
				}

				// Without a selection, the last character of the whole text is dropped. With a
				// selection, the text before the caret minus one character is kept. Example:
				// "Friends" with "iends" selected, SelectionStart 2, gives "F".
				if (cb.SelectionLength == 0)
					strFindStr = cb.Text.Substring(0, cb.Text.Length - 1);
				else
					strFindStr = cb.Text.Substring(0, cb.SelectionStart - 1);
			} 
			else 
			{
				// A highlighted autocompleted tail is discarded, and the typed character is
				// appended to the part before the caret.
				if (cb.SelectionLength == 0)
					strFindStr = cb.Text + e.KeyChar;
				else
					strFindStr = cb.Text.Substring(0, cb.SelectionStart) + e.KeyChar;
			}

			// Search the string in the ComboBox list.
			int intIdx = cb.FindString(strFindStr);
			if (intIdx != -1) 
			{
				// Clears the highlighted text before the selected index changes.
				cb.SelectedText = "";
				cb.SelectedIndex = intIdx;
				cb.SelectionStart = strFindStr.Length;
				cb.SelectionLength = cb.Text.Length;
				e.Handled = true;
			}
			else 
			{
				// When there is no match, the key is swallowed only if the list is limiting;
				// otherwise the character is typed normally.
				e.Handled = blnLimitToList;
			}

		}		

		private void textBoxEmail_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Not limited to the list, so any carrier suffix can be typed.
			AutoComplete(textBoxEmail, e, false);
		
		}

		private void CellularCarriersList()
		{
			string s = textBoxEmail.Text;
			if(s.Contains("@"))
			{
                textBoxEmail.Items.Add(s + "fido.ca");
                textBoxEmail.Items.Add(s + "itelemigcelular.com.br");
                textBoxEmail.Items.Add(s + "message.alltel.com");
                textBoxEmail.Items.Add(s + "message.pioneerenidcellular.com");
                textBoxEmail.Items.Add(s + "messaging.cellone-sf.com");
                textBoxEmail.Items.Add(s + "messaging.centurytel.net");
                textBoxEmail.Items.Add(s + "messaging.sprintpcs.com");
                textBoxEmail.Items.Add(s + "mobile.att.net");
                textBoxEmail.Items.Add(s + "mobile.cell1se.com");
                textBoxEmail.Items.Add(s + "mobile.celloneusa.com");
                textBoxEmail.Items.Add(s + "mobile.dobson.net");
                textBoxEmail.Items.Add(s + "mobile.mycingular.com");
                textBoxEmail.Items.Add(s + "mobile.mycingular.net");
                textBoxEmail.Items.Add(s + "mobile.surewest.com");
                textBoxEmail.Items.Add(s + "mmode.com");
                textBoxEmail.Items.Add(s + "msg.acsalaska.com");
                textBoxEmail.Items.Add(s + "msg.clearnet.com");
                textBoxEmail.Items.Add(s + "msg.mactel.com");
                textBoxEmail.Items.Add(s + "msg.myvzw.com");
                textBoxEmail.Items.Add(s + "msg.telus.com");
                textBoxEmail.Items.Add(s + "mycellular.com");
                textBoxEmail.Items.Add(s + "mycingular.com");
                textBoxEmail.Items.Add(s + "mycingular.net");
                textBoxEmail.Items.Add(s + "mycingular.textmsg.com");
                textBoxEmail.Items.Add(s + "o2.net.br");
                textBoxEmail.Items.Add(s + "ondefor.com");
                textBoxEmail.Items.Add(s + "pcs.rogers.com");
                textBoxEmail.Items.Add(s + "personal-net.com.ar");
                textBoxEmail.Items.Add(s + "personal.net.py");
                textBoxEmail.Items.Add(s + "portafree.com");
                textBoxEmail.Items.Add(s + "qwest.com");
                textBoxEmail.Items.Add(s + "qwestmp.com");
                textBoxEmail.Items.Add(s + "sbcemail.com");
                textBoxEmail.Items.Add(s + "sms.bluecell.com");
                textBoxEmail.Items.Add(s + "sms.cwjamaica.com");
                textBoxEmail.Items.Add(s + "sms.edgewireless.com");
                textBoxEmail.Items.Add(s + "sms.hickorytech.com");
                textBoxEmail.Items.Add(s + "sms.net.nz");
                textBoxEmail.Items.Add(s + "sms.pscel.com");
                textBoxEmail.Items.Add(s + "smsc.vzpacifica.net");
                textBoxEmail.Items.Add(s + "speedmemo.com");
                textBoxEmail.Items.Add(s + "suncom1.com");
                textBoxEmail.Items.Add(s + "sungram.com");
                textBoxEmail.Items.Add(s + "telesurf.com.py");
                textBoxEmail.Items.Add(s + "teletexto.rcp.net.pe");
                textBoxEmail.Items.Add(s + "text.houstoncellular.net");
                textBoxEmail.Items.Add(s + "text.telus.com");
                textBoxEmail.Items.Add(s + "timnet.com");
                textBoxEmail.Items.Add(s + "timnet.com.br");
                textBoxEmail.Items.Add(s + "tms.suncom.com");
                textBoxEmail.Items.Add(s + "tmomail.net");
                textBoxEmail.Items.Add(s + "tsttmobile.co.tt");
                textBoxEmail.Items.Add(s + "txt.bell.ca");
                textBoxEmail.Items.Add(s + "txt.bellmobility.ca");
                textBoxEmail.Items.Add(s + "typetalk.ruralcellular.com");
                textBoxEmail.Items.Add(s + "unistar.unifon.com.ar");
                textBoxEmail.Items.Add(s + "uscc.textmsg.com");
                textBoxEmail.Items.Add(s + "vmobile.ca");
                textBoxEmail.Items.Add(s + "vmobile.com");
                textBoxEmail.Items.Add(s + "voda.co.za");
                textBoxEmail.Items.Add(s + "voicestream.net");
                textBoxEmail.Items.Add(s + "vtext.com");
                textBoxEmail.Items.Add(s + "wireless.bellsouth.com");
			}

		}

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // The help file path is the startup directory plus a fixed relative path under the
            // Help folder.
            Help.ShowHelp(this, Application.StartupPath + "\\Help\\QUARITIXBulkSMSFromProviders.chm");
        }
	}
}
