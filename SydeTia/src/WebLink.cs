using System.ComponentModel;
using System.Diagnostics;

namespace SydeTia
{
    /// <summary>
    /// Opens a web page in the user's browser. One copy is compiled into each part that opens links
    /// (SydeTia, GalteDor, BulkSMSLoader).
    /// </summary>
    internal static class WebLink
    {
        /// <summary>Process.Start(url) as on Windows; where the runtime cannot open a URL (Mono on Linux), xdg-open gets it.</summary>
        public static void Open(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Win32Exception)
            {
                Process.Start(new ProcessStartInfo("xdg-open", url) { UseShellExecute = false });
            }
        }
    }
}
