using System;
using System.Collections;
using System.Windows.Forms;

namespace GalteDor
{
    /// <summary>
    /// Sorts list view rows by the text of one column. It becomes the list's sorter on the first
    /// change of Column or Order (a column click), so rows keep the order they were added in
    /// until then.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        private readonly ListView _list;
        private int _column = -1;
        private SortOrder _order = SortOrder.Ascending;

        public ListViewColumnSorter(ListView list)
        {
            _list = list;
        }

        public int Column
        {
            get { return _column; }
            set { _column = value; _list.ListViewItemSorter = this; }
        }

        public SortOrder Order
        {
            get { return _order; }
            set { _order = value; _list.ListViewItemSorter = this; }
        }

        public int Compare(object x, object y)
        {
            int result = String.Compare(CellText((ListViewItem)x), CellText((ListViewItem)y), StringComparison.CurrentCultureIgnoreCase);
            return _order == SortOrder.Descending ? -result : result;
        }

        // A row that is still being filled may not have the column yet.
        private string CellText(ListViewItem item)
        {
            return _column >= 0 && _column < item.SubItems.Count ? item.SubItems[_column].Text : "";
        }
    }
}
