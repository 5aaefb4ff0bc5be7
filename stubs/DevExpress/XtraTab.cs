// Stand-in for DevExpress.XtraTab (XtraTabControl, XtraTabPage) and DevExpress.XtraTabbedMdi, built on the Windows Forms TabControl.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
	public class TabPageChangedEventArgs : EventArgs
	{
		public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
		public XtraTabPage PrevPage { get; private set; }
		public XtraTabPage Page { get; private set; }
	}

	public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

	public class XtraTabPage : TabPage
	{
		public XtraTabPage() { UseVisualStyleBackColor = true; }
	}

	public class XtraTabControl : TabControl, ISupportInitialize
	{
		XtraTabPage last;
		public event TabPageChangedEventHandler SelectedPageChanged;

		public XtraTabPage SelectedTabPage { get { return SelectedTab as XtraTabPage; } set { SelectedTab = value; } }
		public int SelectedTabPageIndex { get { return SelectedIndex; } set { SelectedIndex = value; } }

		public void BeginInit() { }
		public void EndInit() { last = SelectedTabPage; }

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (last == null) last = SelectedTabPage;
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			XtraTabPage prev = last;
			last = SelectedTabPage;
			if (SelectedPageChanged != null) SelectedPageChanged(this, new TabPageChangedEventArgs(prev, last));
		}
	}
}

namespace DevExpress.XtraTabbedMdi
{
	// Only the namespace is imported by the callers.
	public class XtraTabbedMdiManager : Component { }
}
