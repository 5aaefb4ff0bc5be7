/*
 * Modal dialog offering four ways to handle an available update: download and run now, download
 * later, open the downloads web page, or discard. The OK handler decides the outcome. "Now"
 * returns DialogResult.OK only after a folder is picked, and stores that folder for
 * PathToSaveFile. "Later" returns OK with no path, and the web-page and discard choices just close
 * the form. The four radio buttons are public, so the choice can be read after ShowDialog returns.
 */
namespace BulkSMSMailLoader
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmUpdateDownloadOptionsSMS : Form
    {
        private string AppFileURLToDownload;
        private System.ComponentModel.IContainer components;
        private Button buttonOk;
        private FolderBrowserDialog folderBrowserDialog1;
        private Label label1;
        private Label label2;
        private LinkLabel linkLabelDetails;
        private string pathToSaveFile;
        public RadioButton rbDownloadAndInstallAfter;
        public RadioButton rbDownloadAndInstallDiscard;
        public RadioButton rbDownloadAndInstallNow;
        public RadioButton rbDownloadAndInstallWebPage;
        private SaveFileDialog saveFileDialog1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmUpdateDownloadOptionsSMS));
            this.saveFileDialog1 = new SaveFileDialog();
            this.label1 = new Label();
            this.rbDownloadAndInstallNow = new RadioButton();
            this.rbDownloadAndInstallAfter = new RadioButton();
            this.rbDownloadAndInstallDiscard = new RadioButton();
            this.label2 = new Label();
            this.buttonOk = new Button();
            this.linkLabelDetails = new LinkLabel();
            this.rbDownloadAndInstallWebPage = new RadioButton();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            base.SuspendLayout();
            this.saveFileDialog1.DefaultExt = "*.exe";
            this.saveFileDialog1.Filter = "ObteRo Updater (*.exe)|*.exe|All files (*.*)|*.*";
            this.saveFileDialog1.Title = "Save Profile...";
            this.label1.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(22, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(412, 34);
            this.label1.TabIndex = 0;
            this.label1.Text = "New Updates are available. Would like to download them now?";
            this.rbDownloadAndInstallNow.AutoSize = true;
            this.rbDownloadAndInstallNow.Checked = true;
            this.rbDownloadAndInstallNow.Location = new Point(41, 64);
            this.rbDownloadAndInstallNow.Name = "rbDownloadAndInstallNow";
            this.rbDownloadAndInstallNow.Size = new Size(147, 17);
            this.rbDownloadAndInstallNow.TabIndex = 1;
            this.rbDownloadAndInstallNow.TabStop = true;
            this.rbDownloadAndInstallNow.Text = "Download and Install now";
            this.rbDownloadAndInstallNow.UseVisualStyleBackColor = true;
            this.rbDownloadAndInstallAfter.AutoSize = true;
            this.rbDownloadAndInstallAfter.Location = new Point(41, 87);
            this.rbDownloadAndInstallAfter.Name = "rbDownloadAndInstallAfter";
            this.rbDownloadAndInstallAfter.Size = new Size(147, 17);
            this.rbDownloadAndInstallAfter.TabIndex = 2;
            this.rbDownloadAndInstallAfter.Text = "Download and Install later";
            this.rbDownloadAndInstallAfter.UseVisualStyleBackColor = true;
            this.rbDownloadAndInstallDiscard.AutoSize = true;
            this.rbDownloadAndInstallDiscard.Location = new Point(249, 87);
            this.rbDownloadAndInstallDiscard.Name = "rbDownloadAndInstallDiscard";
            this.rbDownloadAndInstallDiscard.Size = new Size(102, 17);
            this.rbDownloadAndInstallDiscard.TabIndex = 3;
            this.rbDownloadAndInstallDiscard.Text = "Discard updates";
            this.rbDownloadAndInstallDiscard.UseVisualStyleBackColor = true;
            this.label2.BackColor = SystemColors.ControlDark;
            this.label2.BorderStyle = BorderStyle.Fixed3D;
            this.label2.Location = new Point(12, 141);
            this.label2.Name = "label2";
            this.label2.Size = new Size(422, 2);
            this.label2.TabIndex = 4;
            this.buttonOk.Location = new Point(323, 151);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 23);
            this.buttonOk.TabIndex = 5;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            this.linkLabelDetails.AutoSize = true;
            this.linkLabelDetails.Location = new Point(64, 26);
            this.linkLabelDetails.Name = "linkLabelDetails";
            this.linkLabelDetails.Size = new Size(189, 13);
            this.linkLabelDetails.TabIndex = 6;
            this.linkLabelDetails.TabStop = true;
            this.linkLabelDetails.Text = "Click here for details about the update.";
            this.linkLabelDetails.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelDetails_LinkClicked);
            this.rbDownloadAndInstallWebPage.AutoSize = true;
            this.rbDownloadAndInstallWebPage.Location = new Point(249, 64);
            this.rbDownloadAndInstallWebPage.Name = "rbDownloadAndInstallWebPage";
            this.rbDownloadAndInstallWebPage.Size = new Size(172, 17);
            this.rbDownloadAndInstallWebPage.TabIndex = 7;
            this.rbDownloadAndInstallWebPage.Text = "Visit the Downloads Web Page";
            this.rbDownloadAndInstallWebPage.UseVisualStyleBackColor = true;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(447, 188);
            base.Controls.Add(this.rbDownloadAndInstallWebPage);
            base.Controls.Add(this.linkLabelDetails);
            base.Controls.Add(this.buttonOk);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.rbDownloadAndInstallDiscard);
            base.Controls.Add(this.rbDownloadAndInstallAfter);
            base.Controls.Add(this.rbDownloadAndInstallNow);
            base.Controls.Add(this.label1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.Name = "frmUpdateDownloadOptionsSMS";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "New Updates";
            base.TopMost = true;
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void linkLabelDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The form is TopMost, so clearing this first lets the page opened next come to the
            // front instead of sitting behind this dialog.
            base.TopMost = false;
            SydeTia.WebLink.Open("http://www.updates.example/bulksmsupdate.htm");
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (this.rbDownloadAndInstallNow.Checked)
            {
                this.folderBrowserDialog1.Description = "Please select the path to save the file";
                // If the folder picker is cancelled, DialogResult stays unset and the dialog stays
                // open for another choice.
                if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    this.pathToSaveFile = this.folderBrowserDialog1.SelectedPath;
                    base.DialogResult = DialogResult.OK;
                }
            }
            else if (this.rbDownloadAndInstallAfter.Checked)
            {
                // Returns OK with PathToSaveFile still null.
                base.DialogResult = DialogResult.OK;
            }
            else if (this.rbDownloadAndInstallWebPage.Checked)
            {
                SydeTia.WebLink.Open("http://www.updates.example/bulksmsupdate.htm");
                // Closing a modal form this way ends ShowDialog with DialogResult.Cancel.
                base.Close();
            }
            else
            {
                base.Close();
            }
        }

        public string PathToSaveFile
        {
            get
            {
                return this.pathToSaveFile;
            }
        }

        public frmUpdateDownloadOptionsSMS(string appFileURLToDownload)
        {
            this.InitializeComponent();
            this.AppFileURLToDownload = appFileURLToDownload;
        }

        public frmUpdateDownloadOptionsSMS()
        {
            this.InitializeComponent();
        }
    }
}
