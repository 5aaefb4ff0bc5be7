using System.IO;
using System.Windows.Forms;

namespace GalteDor
{
    public partial class frmMainSMSMailEditor : System.Windows.Forms.Form
    {
        // The title loadInfo keeps before the licence check rewrites it; captions of the list messages.
        private string mOldFormTitle = "";

        // Mail left queued by an earlier session; the folder is deleted at start and on close.
        private string userMailToSendAppPath = Path.Combine(Application.UserAppDataPath, "UserMailToSend");

        // Rows of the CSV wizard's data set being imported.
        private int rowsToImport;
    }
}
