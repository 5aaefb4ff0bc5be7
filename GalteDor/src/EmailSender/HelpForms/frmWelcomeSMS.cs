/*
 * Shows the welcome text with the edition name and a check box whose value round-trips through the
 * settings file, read at construction and written on close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EmailSender.HelpForms
{
	/// <summary>
	/// The welcome screen shown at start while the setting is on. Its "show at start" box is
	/// written to the settings file when it closes; the main window reloads the settings then.
	/// </summary>
	public class frmWelcomeSMS : System.Windows.Forms.Form
	{
		private Label labelTitle;
		private Label labelText;
		private CheckBox checkBoxShowAtStart;
		private Button btnClose;

		public frmWelcomeSMS(int edition)
		{
			InitializeComponent();
			string[] names = { "Starter", "Personal", "Standard", "Professional", "Special" };
			// Edition 3 gives " Professional Edition"; any index outside 0 to 4 adds nothing.
			labelTitle.Text = "Welcome to Bulk SMS From PC" + (edition >= 0 && edition < names.Length ? " " + names[edition] + " Edition" : "");
			try
			{
				// If reading fails, the box keeps its designer default, checked.
				checkBoxShowAtStart.Checked = SMSClassSettings.Load()._showWelcomeScreen;
			}
			catch (Exception)
			{
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelTitle = new Label();
			this.labelText = new Label();
			this.checkBoxShowAtStart = new CheckBox();
			this.btnClose = new Button();
			this.SuspendLayout();

			this.labelTitle.AutoSize = true;
			this.labelTitle.Font = new Font("Tahoma", 10F, FontStyle.Bold);
			this.labelTitle.Location = new Point(12, 12);

			this.labelText.Location = new Point(14, 44);
			this.labelText.Size = new Size(434, 110);
			this.labelText.Text = "1. In the Options dialog, choose how the SMS are delivered (SMTP server, secure SMTP, mail client or direct).\r\n"
				+ "2. Mail content: enter the sender, the subject and the message.\r\n"
				+ "3. Recipients: add cell numbers with their carrier, or import them from a file.\r\n"
				+ "4. Send > Start sends to every checked recipient.";

			this.checkBoxShowAtStart.Checked = true;
			this.checkBoxShowAtStart.Location = new Point(14, 164);
			this.checkBoxShowAtStart.Size = new Size(250, 22);
			this.checkBoxShowAtStart.Text = "Show this screen at start";

			this.btnClose.DialogResult = DialogResult.OK;
			this.btnClose.Location = new Point(373, 163);
			this.btnClose.Size = new Size(75, 23);
			this.btnClose.Text = "Close";

			this.AcceptButton = this.btnClose;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(460, 198);
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.labelText);
			this.Controls.Add(this.checkBoxShowAtStart);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmWelcomeSMS";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Welcome";
			this.FormClosed += new FormClosedEventHandler(this.frmWelcomeSMS_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void frmWelcomeSMS_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				// The file is loaded again so that only this one field changes; any failure is
				// ignored.
				SMSClassSettings settings = SMSClassSettings.Load();
				settings._showWelcomeScreen = checkBoxShowAtStart.Checked;
				settings.Save();
			}
			catch (Exception)
			{
			}
		}
	}
}
