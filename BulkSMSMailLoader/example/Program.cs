/*
 * Runs an update download from the command line: the options dialog for the update URL must return
 * OK before the download dialog runs, and the outcome is printed to the console.
 */
namespace UpdaterExample
{
    using System;
    using System.Windows.Forms;
    using BulkSMSMailLoader;

    // UpdaterExample.exe <url of the update file> <folder used by "Download and Install later">
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            frmUpdateDownloadOptionsSMS options = new frmUpdateDownloadOptionsSMS(args[0]);
            if (options.ShowDialog() != DialogResult.OK)
            {
                Console.WriteLine("No download.");
                return;
            }
            // When the dialog gives no path (null), the second argument is used as the folder.
            string path = options.PathToSaveFile ?? args[1];
            frmUpdateSMS update = new frmUpdateSMS(args[0], path, options.rbDownloadAndInstallNow.Checked);
            update.ShowDialog();
            Console.WriteLine(update.DownloadCompleted ? "Downloaded: " + update.DownloadingTo : "Download not completed.");
        }
    }
}
