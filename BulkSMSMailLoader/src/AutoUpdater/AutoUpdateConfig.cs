/*
 * Reads two XML files into four strings. LoadConfig fetches the server file and fills the
 * available version, file URL and manual downloader, while LoadLocalConfig reads a file on disk
 * for the current version. Each loader reports failure as false instead of throwing, so callers
 * check the result before reading the matching properties, which stay null until a load sets them.
 */
namespace QUARITIXAutoUpdater
{
    using System;
    using System.IO;
    using System.Net;
    using System.Xml;

    // Reads the update files: the one on the server (AvailableVersion, AppFileURL, ManualDownloader)
    // and the local one shipped beside the program (AppCurrentVersion). Element names are the property names.
    public class AutoUpdateConfig
    {
        private string appCurrentVersion;
        private string appFileURL;
        private string availableVersion;
        private string manualDownloader;

        public bool LoadConfig(string url, string userName, string password, string proxyURL, bool proxyEnabled)
        {
            try
            {
                WebRequest request = WebRequest.Create(url);
                // A null user name sends no credentials; any other value, even an empty one, is
                // sent with the password.
                if (userName != null)
                {
                    request.Credentials = new NetworkCredential(userName, password);
                }
                if (proxyEnabled)
                {
                    // The second argument makes local addresses skip the proxy.
                    request.Proxy = new WebProxy(proxyURL, true);
                }
                XmlDocument document = new XmlDocument();
                using (WebResponse response = request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    document.Load(stream);
                }
                XmlElement root = document.DocumentElement;
                // A missing element makes the indexer return null and the access throw, so the
                // method returns false; fields assigned before that element keep their new values.
                this.availableVersion = root["AvailableVersion"].InnerText.Trim();
                this.appFileURL = root["AppFileURL"].InnerText.Trim();
                this.manualDownloader = root["ManualDownloader"].InnerText.Trim();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool LoadLocalConfig(string filePath)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(filePath);
                // Only the root's AppCurrentVersion child is read; a missing file, bad XML or a
                // missing element all end in false.
                this.appCurrentVersion = document.DocumentElement["AppCurrentVersion"].InnerText.Trim();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public string AppCurrentVersion
        {
            get
            {
                return this.appCurrentVersion;
            }
        }

        public string AppFileURL
        {
            get
            {
                return this.appFileURL;
            }
        }

        public string AvailableVersion
        {
            get
            {
                return this.availableVersion;
            }
        }

        public string ManualDownloader
        {
            get
            {
                return this.manualDownloader;
            }
        }
    }
}
