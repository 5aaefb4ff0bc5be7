/*
 * Shows a fixed dialog that downloads one URL to one file with WebClient. The download starts only
 * once the form is shown; progress events fill the bar and the status line, and the completion
 * handler enables OK only on success. Closing the form in any way cancels a download that is still
 * running.
 */
namespace QUARITIX.Downloader
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Net;
    using System.Windows.Forms;

    // Downloads one URL to one file with a progress bar; OK once the file is complete, Cancel stops the download.
    public class SingleDownloaderForm : Form
    {
        protected readonly string fileName;
        private readonly string url;
        private WebClient client;
        private Label lblFile;
        private Label lblStatus;
        private ProgressBar progressBar;
        private Button buttonOk;
        private Button buttonCancel;

        public SingleDownloaderForm(string url, string fileName)
        {
            this.url = url;
            this.fileName = fileName;
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblFile = new Label();
            this.lblStatus = new Label();
            this.progressBar = new ProgressBar();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            base.SuspendLayout();
            this.lblFile.Location = new Point(12, 9);
            this.lblFile.Size = new Size(376, 30);
            this.lblFile.Text = this.url + "\n" + this.fileName;
            this.progressBar.Location = new Point(12, 44);
            this.progressBar.Size = new Size(376, 20);
            this.lblStatus.Location = new Point(12, 70);
            this.lblStatus.Size = new Size(376, 16);
            this.lblStatus.Text = "Connecting...";
            this.buttonOk.Enabled = false;
            this.buttonOk.Location = new Point(232, 94);
            this.buttonOk.Size = new Size(75, 23);
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            this.buttonCancel.Location = new Point(313, 94);
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            base.ClientSize = new Size(400, 127);
            base.Controls.AddRange(new Control[] { this.lblFile, this.progressBar, this.lblStatus, this.buttonOk, this.buttonCancel });
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Downloading...";
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Starting here rather than in the constructor makes the dialog visible before the first
        /// event; WebClient raises its events on the UI thread that started it, so the handlers can
        /// touch controls.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.client = new WebClient();
            this.client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.client_DownloadProgressChanged);
            this.client.DownloadFileCompleted += new AsyncCompletedEventHandler(this.client_DownloadFileCompleted);
            this.client.DownloadFileAsync(new Uri(this.url), this.fileName);
        }

        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            this.progressBar.Value = e.ProgressPercentage;
            // Integer division rounds down: 1,500,000 of 3,000,000 bytes shows as 1464 KB of 2929
            // KB.
            this.lblStatus.Text = string.Format("{0} KB of {1} KB", e.BytesReceived / 1024, e.TotalBytesToReceive / 1024);
        }

        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Only closing the form calls CancelAsync, so there is nothing left to update.
            if (e.Cancelled)
            {
                return;
            }
            // On error, OK stays disabled, so Cancel is the way out, with the message left on
            // screen.
            if (e.Error != null)
            {
                this.lblStatus.Text = "Download failed: " + e.Error.Message;
                return;
            }
            this.progressBar.Value = 100;
            this.lblStatus.Text = "Download completed.";
            // OK becomes the only usable button, and Enter presses it.
            this.buttonOk.Enabled = true;
            this.buttonCancel.Enabled = false;
            base.AcceptButton = this.buttonOk;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (this.client != null && this.client.IsBusy)
            {
                this.client.CancelAsync();
            }
            base.OnFormClosing(e);
        }
    }
}
