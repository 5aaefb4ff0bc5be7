/*
 * Exposes shell32's SHGetFileInfo and its icon flags so managed code can fetch a file's system
 * icon.
 */
using System;
using System.Runtime.InteropServices;
namespace EmailSender
{
    public class Win32
    {
        public const uint SHGFI_ICON = 0x000000100;     // get icon
        /// <summary>
        /// Because this flag is zero, ORing it with SHGFI_ICON adds nothing; you get the large icon
        /// unless SHGFI_SMALLICON is set.
        /// </summary>
        public const uint SHGFI_LARGEICON = 0x000000000;     // get large icon
        public const uint SHGFI_SMALLICON = 0x000000001;     // get small icon

        [DllImport("shell32.dll")]
        public static extern IntPtr SHGetFileInfo(
            string pszPath,
            uint dwFileAttributes,
            ref SHFILEINFO psfi,
            uint cbSizeFileInfo,
            uint uFlags
            );
    }
}
