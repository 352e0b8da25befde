using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// Adds image columns to a ListViewControl's list: it draws them (the other cells keep the default
    /// drawing) and raises a column's Click when a cell of it is clicked.
    /// </summary>
    public class ListViewExtender
    {
        private readonly ListView listView;
        private readonly List<ListViewImageColumn> columns = new List<ListViewImageColumn>();

        public ListViewExtender(ListViewControl control)
        {
            listView = control.m_ListViewControl;
            listView.OwnerDraw = true;
            listView.DrawSubItem += ListView_DrawSubItem;
            listView.MouseClick += ListView_MouseClick;
            listView.ColumnWidthChanging += ListView_ColumnWidthChanging;
        }

        /// <summary>
        /// Adds the column's header at its index (after the columns already there).
        /// </summary>
        public void AddColumn(ListViewImageColumn column)
        {
            listView.Columns.Insert(column.Index, string.Empty, column.Image.Width + 8);
            columns.Add(column);
        }

        private void ListView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            ListViewImageColumn column = columns.FirstOrDefault(c => c.Index == e.ColumnIndex);
            e.DrawDefault = column == null;
            if (column == null)
                return;
            e.DrawBackground();
            if (column.DrawIfEmpty || !string.IsNullOrEmpty(e.SubItem.Text))
                e.Graphics.DrawImage(column.Image, e.Bounds.X + 4, e.Bounds.Y + (e.Bounds.Height - column.Image.Height) / 2);
        }

        private void ListView_MouseClick(object sender, MouseEventArgs e)
        {
            ListViewHitTestInfo info = listView.HitTest(e.Location);
            if (info.Item == null || info.SubItem == null)
                return;
            ListViewImageColumn column = columns.FirstOrDefault(c => c.Index == info.Item.SubItems.IndexOf(info.SubItem));
            if (column != null)
                column.OnClick(new ListViewColumnMouseEventArgs(e.Button, info.Item, info.SubItem));
        }

        private void ListView_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            if (columns.Any(c => c.Index == e.ColumnIndex && c.FixedWidth))
                e.Cancel = true;
        }
    }

    /// <summary>
    /// A list column that shows Image in each row, e.g. a delete button.
    /// </summary>
    public class ListViewImageColumn
    {
        public ListViewImageColumn(int index, Image image)
        {
            Index = index;
            Image = image;
        }

        public event EventHandler<ListViewColumnMouseEventArgs> Click;

        public int Index { get; }

        public Image Image { get; }

        /// <summary>
        /// The user cannot change the column's width.
        /// </summary>
        public bool FixedWidth { get; set; }

        /// <summary>
        /// The image is drawn in rows whose cell has no text too.
        /// </summary>
        public bool DrawIfEmpty { get; set; }

        internal void OnClick(ListViewColumnMouseEventArgs e)
        {
            if (Click != null)
                Click(this, e);
        }
    }

    public class ListViewColumnMouseEventArgs : EventArgs
    {
        public ListViewColumnMouseEventArgs(MouseButtons button, ListViewItem item, ListViewItem.ListViewSubItem subItem)
        {
            Button = button;
            Item = item;
            SubItem = subItem;
        }

        public MouseButtons Button { get; }

        public ListViewItem Item { get; }

        public ListViewItem.ListViewSubItem SubItem { get; }
    }
}
