/*
 * A static dialog built entirely in designer code: the edition table is filled at construction, OK
 * or Enter returns OK, and Cancel or Esc returns Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EmailSender.HelpForms
{
	/// <summary>
	/// Help > Activate product: shows the editions; OK goes on to the registration wizard.
	/// </summary>
	public class frmUpgradeMyApplicationSMS : System.Windows.Forms.Form
	{
		private Label labelText;
		private ListView listViewEditions;
		private Button btnOK;
		private Button btnCancel;

		public frmUpgradeMyApplicationSMS()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelText = new Label();
			this.listViewEditions = new ListView();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.labelText.Location = new Point(12, 9);
			this.labelText.Size = new Size(440, 30);
			this.labelText.Text = "Each edition is activated by its own serial number. Choose OK to enter yours.";

			this.listViewEditions.Location = new Point(12, 42);
			this.listViewEditions.Size = new Size(440, 120);
			this.listViewEditions.View = View.Details;
			this.listViewEditions.FullRowSelect = true;
			this.listViewEditions.Columns.Add("Edition", 120);
			this.listViewEditions.Columns.Add("Recipients per list", 120);
			this.listViewEditions.Columns.Add("Blacklists", 80);
			this.listViewEditions.Columns.Add("Export", 80);
			this.listViewEditions.Items.Add(new ListViewItem(new string[] { "Starter", "100", "No", "No" }));
			this.listViewEditions.Items.Add(new ListViewItem(new string[] { "Personal", "250", "Yes", "No" }));
			this.listViewEditions.Items.Add(new ListViewItem(new string[] { "Standard", "500", "Yes", "No" }));
			this.listViewEditions.Items.Add(new ListViewItem(new string[] { "Professional", "No limit", "Yes", "Yes" }));
			this.listViewEditions.Items.Add(new ListViewItem(new string[] { "Special Edition", "No limit", "Yes", "No" }));

			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(296, 172);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";

			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(377, 172);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(464, 207);
			this.Controls.Add(this.labelText);
			this.Controls.Add(this.listViewEditions);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmUpgradeMyApplicationSMS";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Activate Bulk SMS From PC";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
