using System;
using System.Windows.Forms;

namespace GalteDor
{
    static class Program
    {
        /// <summary>
        /// Runs the main window; a profile path given as first argument is opened on start.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            frmMainSMSMailEditor frm = new frmMainSMSMailEditor();
            if (args.Length > 0)
                frm.TheFileName = args[0];
            Application.Run(frm);
        }
    }
}
