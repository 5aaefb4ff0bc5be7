using System.ComponentModel;
using System.Windows.Forms;

namespace MWS.Wizard
{
    /// <summary>
    /// One page of a Wizard. The wizard shows its Title and Description in the header above it.
    /// </summary>
    public class WizardPage : Panel
    {
        private string title = "";
        private string description = "";

        [Localizable(true)]
        public string Title
        {
            get { return title; }
            set { title = value; if (Parent != null) Parent.Invalidate(); }
        }

        [Localizable(true)]
        public string Description
        {
            get { return description; }
            set { description = value; if (Parent != null) Parent.Invalidate(); }
        }
    }
}
