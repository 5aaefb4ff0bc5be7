// Stand-in for DevExpress.XtraEditors.DXErrorProvider, DevExpress.LookAndFeel, DevExpress.Utils.Frames and
// DevExpress.Utils.About, built on Windows Forms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
	public class DXErrorProvider : ErrorProvider
	{
		public DXErrorProvider() { }
		public DXErrorProvider(IContainer container) : base(container) { }
	}
}

namespace DevExpress.LookAndFeel
{
	// Only the namespace is imported by the callers (the paint styles live in the XtraBars controller).
	public class UserLookAndFeel { }
}

namespace DevExpress.Utils.Frames
{
	// Only the namespace is imported by the callers.
	public class NotePanel : Label { }
}

namespace DevExpress.Utils.About
{
	public class frmAbout : Form
	{
		public frmAbout(string text)
		{
			Text = "About";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			ClientSize = new Size(360, 140);
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			ok.SetBounds(270, 104, 78, 26);
			var label = new Label { Text = text, Location = new Point(12, 12), Size = new Size(336, 84) };
			Controls.Add(label);
			Controls.Add(ok);
			AcceptButton = CancelButton = ok;
		}
	}
}
