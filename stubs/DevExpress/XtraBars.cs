// Stand-in for DevExpress XtraBars on Windows Forms: a BarManager whose bars are real
// MenuStrip / ToolStrip controls on the form, and the bar items the main window uses.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	/// <summary>
	/// Only two values exist here, while DevExpress also has OnlyInCustomizing and OnlyInRuntime.
	/// </summary>
	public enum BarItemVisibility { Always, Never }

	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
	public class ItemClickEventArgs : EventArgs
	{
		public ItemClickEventArgs(BarItem item) { Item = item; }
		public BarItem Item { get; }
	}

	public delegate void ListItemClickEventHandler(object sender, ListItemClickEventArgs e);
	public class ListItemClickEventArgs : EventArgs
	{
		public ListItemClickEventArgs(int index) { Index = index; }
		public int Index { get; }
	}

	public delegate void BarCustomDrawEventHandler(object sender, BarCustomDrawEventArgs e);
	public class BarCustomDrawEventArgs : EventArgs
	{
		public BarCustomDrawEventArgs(Graphics g, Rectangle bounds) { Graphics = g; Bounds = bounds; }
		public Graphics Graphics { get; }
		public Rectangle Bounds { get; }
		public bool Handled { get; set; }
	}

	// One link of an item in a bar or sub menu; beginGroup puts a separator before it.
	public class LinkPersistInfo
	{
		public LinkPersistInfo(BarItem item) : this(item, false) { }
		public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
		public BarItem Item { get; }
		public bool BeginGroup { get; }
	}

	public class BarItem : Component
	{
		internal readonly List<ToolStripItem> Links = new List<ToolStripItem>();
		string caption = "", hint = "";
		bool enabled = true;
		BarItemVisibility visibility = BarItemVisibility.Always;
		int imageIndex = -1;

		public event ItemClickEventHandler ItemClick;
		public BarManager Manager { get; internal set; }
		public string Description { get; set; } = "";
		public string AccessibleName { get; set; }
		public string AccessibleDescription { get; set; }
		public string Caption { get { return caption; } set { caption = value ?? ""; Update(); } }
		public string Hint { get { return hint; } set { hint = value ?? ""; Update(); } }
		public bool Enabled { get { return enabled; } set { enabled = value; Update(); } }
		public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; Update(); } }
		public int ImageIndex { get { return imageIndex; } set { imageIndex = value; Update(); } }

		internal virtual ToolStripItem CreateLink(bool inMenu)
		{
			ToolStripItem t = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
			t.Click += delegate { OnClick(); };
			return Track(t);
		}

		internal ToolStripItem Track(ToolStripItem t)
		{
			Links.Add(t);
			Apply(t);
			return t;
		}

		void OnClick()
		{
			if (enabled && ItemClick != null) ItemClick(this, new ItemClickEventArgs(this));
		}

		internal void Update()
		{
			foreach (ToolStripItem t in Links) Apply(t);
		}

		void Apply(ToolStripItem t)
		{
			t.Text = caption;
			t.ToolTipText = hint;
			t.Enabled = enabled;
			t.Available = visibility == BarItemVisibility.Always;
			// Only an ImageList gives icons here. Other image sources, such as the ImageCollection
			// that DevExpress also accepts, leave the items without an image.
			ImageList list = Manager == null ? null : Manager.Images as ImageList;
			t.Image = list != null && imageIndex >= 0 && imageIndex < list.Images.Count ? list.Images[imageIndex] : null;
		}
	}

	public class BarButtonItem : BarItem { }

	// A sub menu: its links become the drop-down items of each menu item made for it.
	public class BarSubItem : BarItem
	{
		public readonly List<LinkPersistInfo> LinksPersistInfo = new List<LinkPersistInfo>();
		public event BarCustomDrawEventHandler PaintMenuBar;

		internal override ToolStripItem CreateLink(bool inMenu)
		{
			ToolStripDropDownItem t = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
			BarManager.Fill(t.DropDownItems, LinksPersistInfo, true);
			t.DropDown.Renderer = new SideBarRenderer(this);
			t.DropDownOpening += delegate
			{
				foreach (LinkPersistInfo l in LinksPersistInfo)
				{
					BarListItem li = l.Item as BarListItem;
					if (li != null) li.Refresh(t.DropDownItems);
				}
			};
			return Track(t);
		}

		// Lets PaintMenuBar draw the strip at the left of the drop-down menu (its image margin).
		class SideBarRenderer : ToolStripProfessionalRenderer
		{
			readonly BarSubItem owner;
			public SideBarRenderer(BarSubItem owner) { this.owner = owner; }

			protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
			{
				if (owner.PaintMenuBar != null)
				{
					BarCustomDrawEventArgs a = new BarCustomDrawEventArgs(e.Graphics, e.AffectedBounds);
					owner.PaintMenuBar(owner, a);
					if (a.Handled) return;
				}
				base.OnRenderImageMargin(e);
			}
		}
	}

	// A run of menu items made from Strings each time its sub menu opens; a click gives the index.
	public class BarListItem : BarItem
	{
		public readonly StringCollection Strings = new StringCollection();
		public event ListItemClickEventHandler ListItemClick;
		readonly List<ToolStripItem> shown = new List<ToolStripItem>();

		internal override ToolStripItem CreateLink(bool inMenu)
		{
			return Track(new ToolStripSeparator());
		}

		internal void Refresh(ToolStripItemCollection items)
		{
			foreach (ToolStripItem old in shown) items.Remove(old);
			shown.Clear();
			foreach (ToolStripItem marker in Links)
			{
				int at = items.IndexOf(marker);
				if (at < 0) continue;
				marker.Available = false;
				for (int i = 0; i < Strings.Count; i++)
				{
					int index = i;
					ToolStripMenuItem t = new ToolStripMenuItem(Strings[i]);
					t.Enabled = Enabled;
					t.Click += delegate { if (ListItemClick != null) ListItemClick(this, new ListItemClickEventArgs(index)); };
					items.Insert(++at, t);
					shown.Add(t);
				}
			}
		}
	}

	public class Bar
	{
		public string BarName { get; set; }
		public string Text { get; set; }
		public readonly List<LinkPersistInfo> LinksPersistInfo = new List<LinkPersistInfo>();
		internal ToolStrip Strip;
	}

	public class BarAndDockingController
	{
		string paintStyleName = "Office2003";
		public event EventHandler Changed;
		internal BarManager Manager;

		public string PaintStyleName
		{
			get { return paintStyleName; }
			set { paintStyleName = value ?? ""; ResetStyleDefaults(); }
		}

		// Applies the paint style to every bar of the manager.
		public void ResetStyleDefaults()
		{
			Manager.ApplyStyle();
			if (Changed != null) Changed(this, EventArgs.Empty);
		}
	}

	public class BarManagerItems : Collection<BarItem>
	{
		readonly BarManager manager;
		internal BarManagerItems(BarManager manager) { this.manager = manager; }
		protected override void InsertItem(int index, BarItem item)
		{
			item.Manager = manager;
			base.InsertItem(index, item);
		}
	}

	// Puts its bars on Form when initialisation ends: MainMenu as the form's MenuStrip, the others as tool strips.
	public class BarManager : Component, ISupportInitialize
	{
		readonly BarAndDockingController controller = new BarAndDockingController();
		object images;

		public BarManager(IContainer container)
		{
			Items = new BarManagerItems(this);
			controller.Manager = this;
			container.Add(this);
		}

		public Control Form { get; set; }
		public readonly List<Bar> Bars = new List<Bar>();
		public BarManagerItems Items { get; }
		public Bar MainMenu { get; set; }
		public object Images { get { return images; } set { images = value; foreach (BarItem i in Items) i.Update(); } }
		public BarAndDockingController GetController() { return controller; }

		public void BeginInit() { }

		public void EndInit()
		{
			// Docking lays the last added control out first, so the main menu goes on top.
			for (int b = Bars.Count - 1; b >= 0; b--)
				if (Bars[b] != MainMenu) AddStrip(Bars[b], new ToolStrip());
			if (MainMenu != null)
			{
				MenuStrip menu = new MenuStrip();
				AddStrip(MainMenu, menu);
				Form f = Form as Form;
				if (f != null) f.MainMenuStrip = menu;
			}
			ApplyStyle();
		}

		void AddStrip(Bar bar, ToolStrip strip)
		{
			strip.Text = bar.Text;
			strip.Dock = DockStyle.Top;
			Fill(strip.Items, bar.LinksPersistInfo, strip is MenuStrip);
			bar.Strip = strip;
			if (Form != null) Form.Controls.Add(strip);
		}

		internal static void Fill(ToolStripItemCollection target, List<LinkPersistInfo> links, bool inMenu)
		{
			foreach (LinkPersistInfo l in links)
			{
				if (l.BeginGroup) target.Add(new ToolStripSeparator());
				target.Add(l.Item.CreateLink(inMenu));
			}
		}

		// Office 2000 and Windows XP draw flat system bars, the other styles the professional ones.
		internal void ApplyStyle()
		{
			string s = controller.PaintStyleName;
			foreach (Bar bar in Bars)
				if (bar.Strip != null)
					bar.Strip.RenderMode = s == "Office2000" || s == "WindowsXP" ? ToolStripRenderMode.System : ToolStripRenderMode.Professional;
		}
	}
}
