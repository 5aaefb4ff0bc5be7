// Stand-in for DevExpress.XtraGrid (GridControl, GridView, GridColumn), built on the Windows Forms DataGridView.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
	public class GridControl : DataGridView
	{
		readonly ViewCollection views = new ViewCollection();
		readonly ControlNavigator navigator = new ControlNavigator();
		BaseView mainView;

		public GridControl()
		{
			AllowUserToAddRows = false;
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			MultiSelect = false;
			RowHeadersWidth = 24;
			BackgroundColor = System.Drawing.SystemColors.Window;
		}

		public ViewCollection ViewCollection { get { return views; } }
		public ControlNavigator EmbeddedNavigator { get { return navigator; } }
		/// <summary>
		/// Stored only, with no navigator shown; in DevExpress, true shows a navigator bar in the
		/// grid.
		/// </summary>
		public bool UseEmbeddedNavigator { get; set; }
		public BaseView MainView
		{
			get { return mainView; }
			set { mainView = value; if (value != null) value.GridControl = this; }
		}
	}

	public class ControlNavigator
	{
		public string Name { get; set; }
	}

	public class ViewCollection : List<BaseView> { }
}

namespace DevExpress.XtraGrid.Views.Base
{
	public abstract class BaseView : Component, ISupportInitialize
	{
		GridControl grid;
		public string Name { get; set; }
		public GridControl GridControl
		{
			get { return grid; }
			set { grid = value; if (grid != null) ApplyTo(grid); }
		}
		protected virtual void ApplyTo(GridControl grid) { }
		public void BeginInit() { }
		public void EndInit() { if (grid != null) ApplyTo(grid); }
	}

	public abstract class ColumnView : BaseView
	{
		readonly GridColumnCollection columns;
		protected ColumnView() { columns = new GridColumnCollection(this); }
		public GridColumnCollection Columns { get { return columns; } }
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public class GridOptionsSelection
	{
		internal Action Changed;
		bool multi;
		public bool MultiSelect { get { return multi; } set { multi = value; if (Changed != null) Changed(); } }
	}

	public class GridOptionsView
	{
		/// <summary>
		/// Stored only; in DevExpress, true shows the panel for grouping by columns.
		/// </summary>
		public bool ShowGroupPanel { get; set; }
	}

	public class GridView : ColumnView
	{
		readonly GridOptionsSelection optionsSelection = new GridOptionsSelection();
		readonly GridOptionsView optionsView = new GridOptionsView();
		public GridView() { optionsSelection.Changed = delegate { if (GridControl != null) ApplyTo(GridControl); }; }
		public GridOptionsSelection OptionsSelection { get { return optionsSelection; } }
		public GridOptionsView OptionsView { get { return optionsView; } }
		protected override void ApplyTo(GridControl grid) { grid.MultiSelect = optionsSelection.MultiSelect; }
	}
}

namespace DevExpress.XtraGrid.Columns
{
	/// <summary>
	/// An empty class: columns added to a view never show, since the DataGridView builds its own
	/// from the DataSource, unlike DevExpress, where a view displays its GridColumns.
	/// </summary>
	public class GridColumn { }

	public class GridColumnCollection : List<GridColumn>
	{
		readonly ColumnView view;
		public GridColumnCollection(ColumnView view) { this.view = view; }

		// Drops the grid's columns and its binding, so binding again builds the columns afresh.
		public new void Clear()
		{
			base.Clear();
			GridControl grid = view.GridControl;
			if (grid == null) return;
			grid.DataSource = null;
			grid.Columns.Clear();
		}
	}
}
