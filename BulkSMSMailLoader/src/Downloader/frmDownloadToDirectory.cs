namespace QUARITIX.Downloader
{
    using System;
    using System.IO;

    // The updater's downloader: saves the file named in the URL into the given folder.
    public class frmDownloadToDirectory : SingleDownloaderForm
    {
        public frmDownloadToDirectory(string url, string directory)
            : base(url, Path.Combine(directory, Path.GetFileName(new Uri(url).LocalPath)))
        {
        }

        public string DownloadingTo
        {
            get
            {
                return this.fileName;
            }
        }
    }
}
