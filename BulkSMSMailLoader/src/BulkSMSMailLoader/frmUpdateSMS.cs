/*
 * Borderless, always-on-top status window that places itself in the bottom-right corner and, on
 * the first timer tick after loading, hands the download to a modal frmDownloadToDirectory before
 * closing itself. The tick handler stops the timer, calls DownloadToPath and turns any exception
 * into a message box. DownloadToPath stores whether that dialog returned OK and copies its
 * DownloadingTo, so both values are set once this form closes. ExecuteCopy is a second download
 * path through SingleDownloaderForm, and unzip extracts a zip archive into a folder.
 */
namespace BulkSMSMailLoader
{
    using ICSharpCode.SharpZipLib.Zip;
    using QUARITIX.Downloader;
    using QUARITIXAutoUpdater;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class frmUpdateSMS : Form
    {
        private string AppFileURLToDownload;
        /// <summary>
        /// True only when the download dialog returned OK; it stays false after an error or a
        /// cancel.
        /// </summary>
        public bool DownloadCompleted;
        private bool DownloadAndInstallNow;
        private string downloadingTo;
        private string DownloadFileLocationName = Application.StartupPath + @"\Update.zip";
        private System.ComponentModel.IContainer components;
        private string PathToSaveFile;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Label Label3;
        internal System.Windows.Forms.Label Label4;
        internal System.Windows.Forms.Label Label5;
        internal System.Windows.Forms.Label Label6;
        private System.Windows.Forms.Label lblStatus;
        internal System.Windows.Forms.OpenFileDialog Open;
        private System.Windows.Forms.Timer tmrPrep;
        /// <summary>
        /// Ends in a separator because unzip builds file paths by plain string concatenation.
        /// </summary>
        private string UnzipFileLocation = Application.StartupPath + @"\";

        private void DownloadToPath()
        {
            this.lblStatus.Text = "Downloading new updates from server... Will finish momentarilly";
            frmDownloadToDirectory downloadForm = new frmDownloadToDirectory(this.AppFileURLToDownload, this.PathToSaveFile);
            if (downloadForm.ShowDialog() == DialogResult.OK)
            {
                this.DownloadCompleted = true;
            }
            else
            {
                this.DownloadCompleted = false;
            }
            // Copied whether or not the download succeeded.
            this.downloadingTo = downloadForm.DownloadingTo;
            base.Close();
        }

        private void ExecuteCopy()
        {
            try
            {
                this.lblStatus.Text = "Downloading new updates from server... Will finish momentarilly";
                SingleDownloaderForm form = new SingleDownloaderForm(this.AppFileURLToDownload, this.PathToSaveFile);
                form.ShowDialog();
                // OK means the file is at PathToSaveFile, and it is then either started through
                // the shell or its path is reported. Any other result deletes the partial file and
                // reports a cancel.
                if (form.DialogResult == DialogResult.OK)
                {
                    if (this.DownloadAndInstallNow)
                    {
                        Process.Start(this.PathToSaveFile);
                    }
                    else
                    {
                        MessageBox.Show(this, "Download Completed. File path: " + this.PathToSaveFile, "New Updates", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    }
                }
                else
                {
                    if (File.Exists(this.PathToSaveFile))
                    {
                        File.Delete(this.PathToSaveFile);
                    }
                    MessageBox.Show(this, "Download Cancel.", "New Updates", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
            }
            catch
            {
                // A failure also removes the partial file, with no message shown.
                if (File.Exists(this.PathToSaveFile))
                {
                    File.Delete(this.PathToSaveFile);
                }
                base.Close();
            }
            base.Close();
        }

        private void frmUpdateSMS_Load(object sender, EventArgs e)
        {
            // At a 1000 ms interval the download starts about a second after loading, once the
            // form has been shown.
            this.tmrPrep.Start();
            Point point = new Point(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
            // For example, a 1920x1040 working area and a 400x200 form give a location of (1520,
            // 840), flush with the bottom-right corner.
            point.Offset(-base.Size.Width, -base.Size.Height);
            base.Location = point;
        }

        public string DownloadingTo
        {
            get
            {
                return this.downloadingTo;
            }
        }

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
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmUpdateSMS));
            this.Label3 = new System.Windows.Forms.Label();
            this.Label6 = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label5 = new System.Windows.Forms.Label();
            this.tmrPrep = new System.Windows.Forms.Timer(this.components);
            this.Open = new System.Windows.Forms.OpenFileDialog();
            this.lblStatus = new System.Windows.Forms.Label();
            base.SuspendLayout();
            this.Label3.BackColor = Color.Transparent;
            manager.ApplyResources(this.Label3, "Label3");
            this.Label3.ForeColor = Color.DimGray;
            this.Label3.Name = "Label3";
            this.Label6.BackColor = Color.Transparent;
            manager.ApplyResources(this.Label6, "Label6");
            this.Label6.ForeColor = Color.Red;
            this.Label6.Name = "Label6";
            this.Label1.BackColor = Color.Transparent;
            manager.ApplyResources(this.Label1, "Label1");
            this.Label1.ForeColor = Color.SteelBlue;
            this.Label1.Name = "Label1";
            this.Label4.BackColor = Color.Transparent;
            manager.ApplyResources(this.Label4, "Label4");
            this.Label4.ForeColor = Color.SteelBlue;
            this.Label4.Name = "Label4";
            this.Label2.BackColor = Color.Transparent;
            manager.ApplyResources(this.Label2, "Label2");
            this.Label2.ForeColor = Color.DimGray;
            this.Label2.Name = "Label2";
            this.Label5.BackColor = Color.Transparent;
            manager.ApplyResources(this.Label5, "Label5");
            this.Label5.ForeColor = Color.SteelBlue;
            this.Label5.Name = "Label5";
            this.tmrPrep.Enabled = true;
            this.tmrPrep.Interval = 1000;
            this.tmrPrep.Tick += new EventHandler(this.tmrPrep_Tick);
            this.lblStatus.BackColor = Color.Transparent;
            this.lblStatus.ForeColor = Color.White;
            manager.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Name = "lblStatus";
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.BackgroundImage = BulkSMSLoader.Properties.Resources.ObteRoBack_ForUpda;
            base.Controls.Add(this.Label2);
            base.Controls.Add(this.lblStatus);
            base.Controls.Add(this.Label3);
            base.Controls.Add(this.Label6);
            base.Controls.Add(this.Label1);
            base.Controls.Add(this.Label4);
            base.Controls.Add(this.Label5);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = "frmUpdateSMS";
            base.ShowInTaskbar = false;
            base.TopMost = true;
            base.Load += new EventHandler(this.frmUpdateSMS_Load);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Leaves PathToSaveFile null and DownloadAndInstallNow false.
        /// </summary>
        public frmUpdateSMS(string appFileURLToDownload)
        {
            this.InitializeComponent();
            this.AppFileURLToDownload = appFileURLToDownload;
        }

        public frmUpdateSMS(string appFileURLToDownload, string pathToSaveFile, bool downloadAndInstallNow)
        {
            this.InitializeComponent();
            this.AppFileURLToDownload = appFileURLToDownload;
            this.PathToSaveFile = pathToSaveFile;
            this.DownloadAndInstallNow = downloadAndInstallNow;
        }

        private void tmrPrep_Tick(object sender, EventArgs e)
        {
            this.tmrPrep.Interval = 3000;
            // Starting at 3000, the loop runs twice (3000 to 2000 to 1000) and leaves the status
            // as "Preparing..." until it is replaced below.
            while (this.tmrPrep.Interval > 1000)
            {
                this.tmrPrep.Interval -= 1000;
                this.lblStatus.Text = "Preparing... ";
            }
            // Stopping before the download keeps the tick from firing again while the modal
            // download dialog pumps messages.
            this.tmrPrep.Stop();
            try
            {
                this.lblStatus.Text = "Searching for new files on server...";
                this.DownloadToPath();
            }
            catch (Exception exception)
            {
                // The error text is shown and then the form closes.
                MessageBox.Show(this, exception.Message, "New Updates", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                base.Close();
            }
        }

        /// <summary>
        /// Reads entries in order and writes each one into destPath under its bare file name,
        /// dropping any folders. With destPath "C:\App\", entry "docs/readme.txt" becomes
        /// "C:\App\readme.txt", and a later entry with the same name overwrites it. A directory
        /// entry has an empty file name, so it only creates destPath itself.
        /// </summary>
        private void unzip(string zipPath, string destPath)
        {
            ZipEntry entry;
            ZipInputStream stream = new ZipInputStream(File.OpenRead(zipPath));
            while ((entry = stream.GetNextEntry()) != null)
            {
                string entryPath = destPath + Path.GetFileName(entry.Name);
                Directory.CreateDirectory(Path.GetDirectoryName(entryPath));
                if (!entry.IsDirectory)
                {
                    FileStream fileStream = File.Create(entryPath);
                    int count;
                    byte[] buffer = new byte[2048];
                    while (true)
                    {
                        // Read returns zero at the end of the current entry's data, which ends the
                        // copy for that file.
                        count = stream.Read(buffer, 0, buffer.Length);
                        if (count <= 0)
                        {
                            break;
                        }
                        fileStream.Write(buffer, 0, count);
                    }
                    fileStream.Close();
                }
            }
            stream.Close();
        }
    }
}
