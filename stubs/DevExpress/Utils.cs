// Stand-in for DevExpress.Utils (appearances, About box), built on Windows Forms.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	public class AppearanceOptions
	{
		public bool UseBackColor { get; set; }
		public bool UseBorderColor { get; set; }
		public bool UseFont { get; set; }
		public bool UseForeColor { get; set; }
	}

	public class AppearanceObject
	{
		readonly AppearanceOptions options = new AppearanceOptions();
		Color backColor = Color.Empty, foreColor = Color.Empty;
		Font font;
		public event EventHandler Changed;
		public AppearanceOptions Options { get { return options; } }
		public Color BackColor { get { return backColor; } set { backColor = value; options.UseBackColor = true; OnChanged(); } }
		public Color BackColor2 { get; set; }
		/// <summary>
		/// In this stub, setting BorderColor neither turns on UseBorderColor nor raises Changed,
		/// unlike DevExpress, where setting it turns that option on.
		/// </summary>
		public Color BorderColor { get; set; }
		public Color ForeColor { get { return foreColor; } set { foreColor = value; options.UseForeColor = true; OnChanged(); } }
		public Font Font { get { return font; } set { font = value; options.UseFont = true; OnChanged(); } }

		void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }

		// Puts the colours and font this appearance uses onto a real control.
		public void ApplyTo(Control c)
		{
			if (options.UseBackColor && !backColor.IsEmpty) c.BackColor = backColor;
			if (options.UseForeColor && !foreColor.IsEmpty) c.ForeColor = foreColor;
			if (options.UseFont && font != null) c.Font = font;
		}
	}
}
