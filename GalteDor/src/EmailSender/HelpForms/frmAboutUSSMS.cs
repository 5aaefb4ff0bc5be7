/*
 * A static About dialog; its only code fills in the version label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EmailSender.HelpForms
{
	/// <summary>
	/// Help > About: program name, version and maker.
	/// </summary>
	public class frmAboutUSSMS : System.Windows.Forms.Form
	{
		private PictureBox pictureBox1;
		private Label labelProduct;
		private Label labelVersion;
		private Label labelText;
		private Button btnOK;

		public frmAboutUSSMS()
		{
			InitializeComponent();
			// Everything from the first '+' on is cut: "1.4.2+abc" shows as "Version 1.4.2".
			labelVersion.Text = "Version " + Application.ProductVersion.Split('+')[0];
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.pictureBox1 = new PictureBox();
			this.labelProduct = new Label();
			this.labelVersion = new Label();
			this.labelText = new Label();
			this.btnOK = new Button();
			this.SuspendLayout();

			this.pictureBox1.Image = global::EmailSender.Properties.Resources.about;
			this.pictureBox1.Location = new Point(12, 12);
			this.pictureBox1.Size = new Size(48, 48);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;

			this.labelProduct.AutoSize = true;
			this.labelProduct.Font = new Font("Tahoma", 12F, FontStyle.Bold);
			this.labelProduct.Location = new Point(72, 12);
			this.labelProduct.Text = "Bulk SMS From PC";

			this.labelVersion.AutoSize = true;
			this.labelVersion.Location = new Point(74, 40);

			this.labelText.Location = new Point(74, 64);
			this.labelText.Size = new Size(270, 60);
			this.labelText.Text = "Sends SMS as e-mail through the carriers' gateways.\r\n\r\nVeltaRa Solutions";

			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(269, 132);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnOK;
			this.ClientSize = new Size(356, 167);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.labelProduct);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.labelText);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAboutUSSMS";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
