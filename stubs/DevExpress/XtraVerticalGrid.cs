// Stand-in for DevExpress.XtraVerticalGrid (VGridControl, EditorRow), built on Windows Forms:
// a scrolling two-column editor grid, caption on the left, an editable value box on the right.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
	public class VGridAppearanceCollection
	{
		/// <summary>
		/// Only Empty, RowHeaderPanel and RecordValue are applied in this stub; DevExpress also
		/// paints with the others.
		/// </summary>
		public readonly AppearanceObject Category = new AppearanceObject(), CategoryExpandButton = new AppearanceObject(),
			Empty = new AppearanceObject(), ExpandButton = new AppearanceObject(), FocusedCell = new AppearanceObject(),
			FocusedRecord = new AppearanceObject(), FocusedRow = new AppearanceObject(), HideSelectionRow = new AppearanceObject(),
			HorzLine = new AppearanceObject(), RecordValue = new AppearanceObject(), RowHeaderPanel = new AppearanceObject(),
			VertLine = new AppearanceObject();
	}

	public class VGridControl : Panel, ISupportInitialize
	{
		readonly VGridAppearanceCollection appearance = new VGridAppearanceCollection();
		readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
		readonly VGridRows rows;

		public VGridControl()
		{
			rows = new VGridRows(this);
			AutoScroll = true;
			BorderStyle = BorderStyle.Fixed3D;
		}

		public VGridAppearanceCollection Appearance { get { return appearance; } }
		public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
		public VGridRows Rows { get { return rows; } }

		public void BeginInit() { SuspendLayout(); }
		public void EndInit() { ResumeLayout(); LayoutRows(); }

		internal void AttachRow(BaseRow row)
		{
			row.Grid = this;
			Controls.Add(row.CaptionLabel);
			Controls.Add(row.ValueBox);
			LayoutRows();
		}

		protected override void OnResize(EventArgs e) { base.OnResize(e); LayoutRows(); }

		internal void LayoutRows()
		{
			if (!appearance.Empty.BackColor.IsEmpty) BackColor = appearance.Empty.BackColor;
			int width = ClientSize.Width - (VScroll ? 0 : SystemInformation.VerticalScrollBarWidth);
			int half = Math.Max(width / 2, 40), y = AutoScrollPosition.Y;
			foreach (BaseRow row in rows)
			{
				int h = row.ValueBox.Height;
				appearance.RowHeaderPanel.ApplyTo(row.CaptionLabel);
				appearance.RecordValue.ApplyTo(row.ValueBox);
				row.CaptionLabel.SetBounds(0, y, half - 1, h);
				row.ValueBox.SetBounds(half, y, Math.Max(width - half, 40), h);
				y += h + 1;
			}
		}
	}

	public class VGridRows : List<BaseRow>
	{
		readonly VGridControl grid;
		internal VGridRows(VGridControl grid) { this.grid = grid; }
		public new void Add(BaseRow row) { base.Add(row); grid.AttachRow(row); }
		public void AddRange(BaseRow[] rows) { foreach (BaseRow r in rows) Add(r); }
	}
}

namespace DevExpress.XtraVerticalGrid.Rows
{
	public class RowProperties
	{
		readonly BaseRow row;
		RepositoryItem rowEdit;
		object value;
		internal RowProperties(BaseRow row) { this.row = row; }
		/// <summary>
		/// Stored only: rows are not bound to data here, unlike DevExpress, where FieldName ties
		/// the row to a data source field.
		/// </summary>
		public string FieldName { get; set; }
		public string Caption { get { return row.CaptionLabel.Text; } set { row.CaptionLabel.Text = value; } }
		public RepositoryItem RowEdit { get { return rowEdit; } set { rowEdit = value; row.FillItems(); } }
		public object Value
		{
			get { return value; }
			set { this.value = value; row.ShowValue(); }
		}
		internal void TakeTypedValue(string text) { value = text; }
	}

	public abstract class BaseRow
	{
		internal readonly Label CaptionLabel = new Label { TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true };
		/// <summary>
		/// Every row edits through a ComboBox, whatever RowEdit holds, unlike DevExpress, where the
		/// row's repository item chooses the editor (a check box for RepositoryItemCheckEdit, for
		/// one).
		/// </summary>
		internal readonly ComboBox ValueBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown };
		internal DevExpress.XtraVerticalGrid.VGridControl Grid;
		readonly RowProperties properties;
		bool showing;

		protected BaseRow()
		{
			properties = new RowProperties(this);
			// The list is read again from the row's repository item each time it opens (the caller refills it).
			ValueBox.DropDown += delegate { FillItems(); };
			ValueBox.TextChanged += delegate { if (!showing) properties.TakeTypedValue(ValueBox.Text); };
		}

		public RowProperties Properties { get { return properties; } }

		internal void ShowValue()
		{
			showing = true;
			ValueBox.Text = Convert.ToString(properties.Value);
			showing = false;
		}

		internal void FillItems()
		{
			var combo = properties.RowEdit as RepositoryItemComboBox;
			string text = ValueBox.Text;
			showing = true;
			ValueBox.Items.Clear();
			if (combo != null)
				foreach (object o in combo.Items) ValueBox.Items.Add(o);
			ValueBox.Text = text;
			showing = false;
		}
	}

	public class EditorRow : BaseRow { }
}
