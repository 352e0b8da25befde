/*
 * Wraps an owner-drawn, check-box ListView in a details view inside a user control that paints a
 * one-pixel frame around it and keeps its columns stretched to the list's width. The event
 * handlers wired in InitializeComponent and the constructor do the work: header painting, custom
 * item painting for one named instance, column-click sorting through the nested comparer, and
 * check handling. Every check change made through the select-all box or the ItemChecked handler
 * writes true or false into Search_Cache, keyed by item text. lastModified anchors the next Shift
 * range. Width changes set a flag that the next header paint acts on, and the header paint reads
 * sortColumn and the list's Sorting property to choose an arrow image.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UserControls.Utility;

#endregion

namespace UserControls
{
    public partial class ListViewControl : UserControl
    {
        #region Fields
        //Variables to save the size of the columns
        private int m_prvColumnOneWidth;
        /// <summary>
        /// Together with the field above, these hold the widths of the first three columns as last
        /// seen. Load fills them, and each header paint refreshes them when any of the three
        /// differs, but only while EnableDynamicColumns is false.
        /// </summary>
        private int m_prvColumnTwoWidth;
        private int m_prvColumnThreeWidth;
        /// <summary>
        /// Set by ColumnWidthChanged and cleared by the next header paint after it re-stretches the
        /// last column. ListViewControl_Resize also clears it, so a resize drops a pending
        /// re-stretch.
        /// </summary>
        private bool bIsColumnSizeChanged = false;
        /// <summary>
        /// Index of the column last sorted by a header click. -1 means no click yet, and in that
        /// state the header paint puts the image at index 0 on column 1.
        /// </summary>
        private int sortColumn = -1;
        /// <summary>
        /// Static, so every instance shares it. Each constructor call overwrites it, and the header
        /// paint builds its 8.25-point font from it.
        /// </summary>
        public static string strFontName= "Arial";
        #endregion
        #region Constructor

        public ListViewControl()
        {
            // This runs before InitializeComponent, and Search_Cache is created before any item
            // can exist, so check events never find it null.
            strFontName = IDComponent.Utility.Util.GetSysFont();
            InitializeComponent();
            this.Load +=new EventHandler(ListViewControl_Load);
            Search_Cache = new Dictionary<string, bool>();
        }
        #endregion
        #region Properties

        /// <summary>
        /// When false, Load and the header paint assume at least three columns and track their
        /// widths. When true, that tracking is skipped, and the header draws sort images even if
        /// IsSorting is false.
        /// </summary>
        [Category("Boolean"),
         DefaultValue("False"),
         Description("To enable adding columns dynamically")]
        public bool EnableDynamicColumns { get; set; }

        /// <summary>
        /// Gates the column-click handler, so without it header clicks change nothing. Sort images
        /// can still appear through EnableDynamicColumns.
        /// </summary>
        [Category("Boolean"),
         DefaultValue("False"),
         Description("To enable sorting on column header click")]
        public bool IsSorting { get; set; }

        #endregion

        /// <summary>
        /// Handles the user control load
        /// </summary>
        private void ListViewControl_Load(object sender, EventArgs e)
        {
            // Any exception here is swallowed, for example when fewer than three columns exist,
            // and the widths set before it stay as they were.
            try
            {
                InitializeListView();
                // The first column becomes Width/2 + Width/5 - 250 in integer division. If the
                // control is 561 wide, InitializeListView makes the list 559, giving 279 + 111 -
                // 250 = 140. The saved widths are taken after this, so the first header paint sees
                // no change.
                if (!EnableDynamicColumns)
                {
                    //Multiplies the width of the columns
                    m_ListViewControl.Columns[0].Width = m_ListViewControl.Width / 2 + m_ListViewControl.Width / 5 - 250;
                    m_prvColumnOneWidth = m_ListViewControl.Columns[0].Width;
                    m_prvColumnTwoWidth = m_ListViewControl.Columns[1].Width;
                    m_prvColumnThreeWidth = m_ListViewControl.Columns[2].Width;
                }
                // WinForms treats -2 as sizing the column to its header text, and on the last
                // column it also stretches it over the remaining width, so the columns fill the
                // list.
                m_ListViewControl.Columns[m_ListViewControl.Columns.Count - 1].Width = -2;
            }
            catch
            {

            }
        }
        #region VersionColumn
        public bool VersionColumn
        {
            set
            {
                // Looks for a column whose text matches one localized header string. true inserts
                // a column keyed "version" at index 1, 90 pixels wide with Tag "int", and shifts
                // the Size and Date columns one place right. false removes the column by that key.
                var existingColumn = m_ListViewControl.Columns.Cast<ColumnHeader>().Where(col => col.Text.Equals(LocalizationUtility.GetLocalizationString("MAINUI_BCKUPSET_HEADER_VERSION"))).FirstOrDefault();
                if (value)
                {
                    if (existingColumn == null)
                    {
                        m_ListViewControl.Columns.Insert(1, "version", LocalizationUtility.GetLocalizedMessage("LBL_MAINUI_VERSION"), 90);
                        m_ListViewControl.Columns[1].Tag = "int";
                    }
                }
                else
                {
                    if (existingColumn != null)
                        m_ListViewControl.Columns.RemoveByKey("version");
                }
            }
        }


        #endregion

        #region ChkSelectAll
        [Category("String"),
           DefaultValue(""),
           Description("To show checkbox")]
        public bool ChkSelectAll
        {
            get
            {
                return chk_Selectall.Checked;
            }
            // Setting Checked from code does not raise Click, so this changes only the box and
            // leaves the items and Search_Cache as they are.
            set
            {
                chk_Selectall.Checked = value;
            }
        }
        #endregion

        #region PropagateItemDrawEvent
        public bool PropagateItemDrawEvent
        {
            set
            {
                // true detaches this control's item painter, so the list falls back to its own
                // handling. false attaches it again. Each false adds one more subscription.
                if (value)
                {
                    m_ListViewControl.DrawItem -= m_ListViewControl_DrawItem;
                }
                else
                {
                    m_ListViewControl.DrawItem += m_ListViewControl_DrawItem;
                }
            }
        }
        #endregion

        /// <summary>
        /// Initializing listView
        /// </summary>
        private void InitializeListView()
        {
            //To get the width of the columns
            try
            {
                // Insetting the list by one pixel on each side leaves the frame that
                // ListViewControl_Paint draws into. The select-all box moves to (5,5) in the
                // header area, and header text shifts right to make room while the box is visible.
                m_ListViewControl.Width = this.Width-2;
                m_ListViewControl.Height = this.Height-2;
                m_ListViewControl.Location = new Point(1, 1);
                chk_Selectall.Location = new Point(5, 5);
            }
            catch
            {
            }
        }

        private void ListViewControl_Paint(object sender, PaintEventArgs e)
        {           
            try
            {
                // Draws just outside the list's bounds. With the list at (1,1), the top and left
                // lines land on row and column 0 of this control, and the bottom line uses a
                // lighter colour than the other three.
                Rectangle rect = m_ListViewControl.Bounds;
                using (Pen borderPen = new Pen(Color.FromArgb(255, 143, 143, 143)), bottomPen = new Pen(Color.FromArgb(255, 242, 240, 228)))
                {
                    //Top Border
                    e.Graphics.DrawLine(borderPen, rect.X - 2, rect.Y - 1, rect.Right - 1, rect.Y - 1);
                    //Left Border
                    e.Graphics.DrawLine(borderPen, rect.X - 1, rect.Y, rect.X - 1, rect.Bottom);
                    //Bottom Border
                    e.Graphics.DrawLine(bottomPen, rect.X, rect.Bottom, rect.Right, rect.Bottom);
                    //Right Border
                    e.Graphics.DrawLine(borderPen, rect.Right, rect.Top, rect.Right, rect.Bottom);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles the drawing of column header in listview control
        /// </summary>
        private void m_ListViewControl_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {           
            try
            {
                if (!EnableDynamicColumns)
                {
                    // Only the first three columns are compared. A change copies all three widths,
                    // and nothing else in this class reads them.
                    if (!(m_prvColumnOneWidth == m_ListViewControl.Columns[0].Width
                       && m_prvColumnTwoWidth == m_ListViewControl.Columns[1].Width
                       && m_prvColumnThreeWidth == m_ListViewControl.Columns[2].Width))
                    {
                        m_prvColumnOneWidth = m_ListViewControl.Columns[0].Width;
                        m_prvColumnTwoWidth = m_ListViewControl.Columns[1].Width;
                        m_prvColumnThreeWidth = m_ListViewControl.Columns[2].Width;                        
                    }
                }
                // Runs on the first header paint after a user width change. Two or more columns
                // re-stretch the last one with -2, and a single column is set to the list's full
                // width.
                if (bIsColumnSizeChanged)
                {
                    if (m_ListViewControl.Columns.Count > 1)
                    {
                        m_ListViewControl.Columns[m_ListViewControl.Columns.Count - 1].Width = -2;
                    }
                    else if (m_ListViewControl.Columns.Count == 1)
                    {
                        m_ListViewControl.Columns[0].Width = m_ListViewControl.Width;
                    }
                    bIsColumnSizeChanged = false;
                }                                              
                // Fills the header cell one pixel short on the right and bottom so the edge lines
                // below stay visible. The fill starts at y 0 instead of e.Bounds.Y.
                using (SolidBrush headerBrush = new SolidBrush(Color.FromArgb(255, 238, 238, 238)))
                    e.Graphics.FillRectangle(headerBrush, e.Bounds.X, 0, e.Bounds.Width - 1, e.Bounds.Height - 1);

                #region Drawing Border
                Graphics g = e.Graphics;
                Rectangle r = e.Bounds;
                // System pens give a raised look: light on top and left, the darkest colour on the
                // outer bottom and right, and a dark inner line one pixel in on those two sides.
                Pen lightPen = SystemPens.ControlLightLight;
                Pen darkPen = SystemPens.ControlDark;
                Pen darkdarkPen = SystemPens.ControlDarkDark;
                //Top Border
                g.DrawLine(lightPen, r.X, r.Y, r.Right, r.Y);
                //Bottom Border
                g.DrawLine(darkdarkPen, r.X, r.Bottom, r.Right, r.Bottom);
                //Right Border
                g.DrawLine(darkdarkPen, r.Right - 1, r.Y, r.Right - 1, r.Bottom - 1);
                //Left Border
                g.DrawLine(lightPen, r.Left, r.Y + 1, r.Left, r.Bottom - 2);
                //New
                g.DrawLine(darkPen, r.Right - 2, r.Y + 1, r.Right - 2, r.Bottom - 2);
                g.DrawLine(darkPen, r.X, r.Bottom - 1, r.Right - 2, r.Bottom - 1);

                #endregion
                //To draw the sorting image on the column header
                if (EnableDynamicColumns || IsSorting)
                {
                    // The designer names the images 0 "Down", 1 "Up" and 2 "Empty". Before any
                    // header click, column 1 gets image 0 and every other column gets image 2.
                    // After a click, the sorted column shows Up for ascending and Down otherwise.
                    // Each image sits 10 pixels from the cell's right edge and 7 below its top.
                    if ((sortColumn == -1) && (e.ColumnIndex == 1))
                    {
                        SizeF size = imlSmall.Images[0].Size;
                        g.DrawImage(imlSmall.Images[0], r.Right - 10 - size.Width, r.Y + 7, size.Width, size.Height);
                    }
                    else
                    {
                        if (e.ColumnIndex == sortColumn)
                        {
                            if (m_ListViewControl.Sorting == SortOrder.Ascending)
                            {
                                SizeF size = imlSmall.Images[1].Size;
                                g.DrawImage(imlSmall.Images[1], r.Right - 10 - size.Width, r.Y + 7, size.Width, size.Height);
                            }
                            else
                            {
                                SizeF size = imlSmall.Images[0].Size;
                                g.DrawImage(imlSmall.Images[0], r.Right - 10 - size.Width, r.Y + 7, size.Width, size.Height);
                            }
                        }
                        else
                        {
                            SizeF size = imlSmall.Images[2].Size;
                            g.DrawImage(imlSmall.Images[2], r.Right - 10 - size.Width, r.Y + 7, size.Width, size.Height);
                        }
                    }
                }

                // The header text is drawn 20 pixels in while the select-all box is visible and 15
                // otherwise. A new font is created and disposed on each header paint.
                using (Font font = new Font(strFontName, 8.25f, FontStyle.Regular))
                {
                    if (chk_Selectall.Visible)
                        e.Graphics.DrawString(e.Header.Text, font, Brushes.Black, new Point(e.Bounds.X + 20, e.Bounds.Y + 3));
                    else
                        e.Graphics.DrawString(e.Header.Text, font, Brushes.Black, new Point(e.Bounds.X + 15, e.Bounds.Y + 3));
                }                          
            }
            catch
            {
            }
        }
        /// <summary>
        /// Handles the resizing of the listview control
        /// </summary>
        private void ListViewControl_Resize(object sender, EventArgs e)
        {
            try
            { 
                // Repeats InitializeListView's one-pixel inset on every resize, except for moving
                // the select-all box.
                bIsColumnSizeChanged = false;
                m_ListViewControl.Width = this.Width - 2;
                m_ListViewControl.Height = this.Height-2;
                m_ListViewControl.Location = new Point(1,1);
            }
            catch
            {
            }
        }
        /// <summary>
        /// To draw the listview items
        /// </summary>
        private void m_ListViewControl_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // Custom painting applies only to the instance named "lvwBkpDatabases". Every other
            // instance takes the default drawing at the end.
            try
            {
                //if Name is bkpdata
                if (this.Name == "lvwBkpDatabases")
                {
                    // The check glyph is drawn at x 4, and the row background begins 20 pixels
                    // right of the item bounds so the glyph is not painted over.
                    Color textColor = e.Item.ForeColor;
                    if (e.Item.Checked)
                        CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(4, e.Bounds.Top + 1), System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal);
                    else
                    {
                        CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(4, e.Bounds.Top + 1), System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
                    }
                    Rectangle bounds = new Rectangle(e.Bounds.X + 20, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
                    // A selected row gets the highlight fill, a focus rectangle and highlight
                    // text. An unselected row is filled with the list's back colour, which erases
                    // what was drawn there before.
                    if ((e.State & ListViewItemStates.Selected) != 0)
                    {                                                
                        e.Graphics.FillRectangle(SystemBrushes.Highlight, bounds);                        
                        e.DrawFocusRectangle();
                        textColor = SystemColors.HighlightText;                        
                    }
                    else
                    {
                        using (SolidBrush sb = new SolidBrush(m_ListViewControl.BackColor))
                        {
                            e.Graphics.FillRectangle(sb, bounds);
                        }
                    }
                    // The text starts at x 22. An item with an image draws it at x 22 and moves
                    // the text to 38, giving the image 16 pixels.
                    int toAdd = 22;
                    if (e.Item.ImageIndex != -1)
                    {
                        e.Graphics.DrawImage(e.Item.ImageList.Images[e.Item.ImageIndex], new Point(22, e.Bounds.Top + 1));
                        toAdd = 38;                          
                    }
                    using (SolidBrush textBrush = new SolidBrush(textColor))
                    {
                        e.Graphics.DrawString(e.Item.Text, e.Item.Font, textBrush, new PointF(toAdd, e.Bounds.Top + 2));                                                       
                        // The second line of text is drawn five pixels right of column 0's edge.
                        // An item with fewer than two subitems throws here, and the catch leaves
                        // the rest of the row unpainted.
                        e.Graphics.DrawString(e.Item.SubItems[1].Text, e.Item.Font, textBrush,
                            new PointF(m_ListViewControl.Columns[0].Width + 5, e.Bounds.Top + 2));
                    }
                    //If view is set to detailed view, e.DrawText seems to draw text all over again. This draws text in a weird fashion.
                    if (m_ListViewControl.View != View.Details)
                    {
                        // Only in the non-details views does the default text drawing follow the
                        // custom drawing.
                        e.DrawText();
                    }
                   
                }
                else
                {
                   
                    // Hands the whole item back to the ListView's own drawing.
                    e.DrawDefault = true;
                }
            }
            catch
            {
            }
        }

        private void m_ListViewControl_Resize(object sender, EventArgs e)
        {
            try
            {
            }
            catch
            { 
            }
        }
        
        /// <summary>
        /// Handles the check box 'Select All' (in the top left corner of listview control)
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void chk_Selectall_Click(object sender, EventArgs e)
        {
            try
            {
                // Each assignment of Checked below raises ItemChecked, so the handler also runs
                // once for each item.
                int nCheckedItems = 0;
                if (chk_Selectall.Checked)
                {
                    foreach (ListViewItem item in m_ListViewControl.Items)
                    {
                        item.Checked = true;
                        Search_Cache[item.Text] = true;
                        #region Added Already
                        // The counter lets DoEvents run before items 1, 11, 21 and so on. Tracing
                        // it: 0 % 10 is 0, so it pumps, resets to 0, then counts up to 10 by item
                        // 11, and pumps again.
                        if (nCheckedItems % 10 == 0)
                        {
                            Application.DoEvents();
                            nCheckedItems = 0;
                        }
                        nCheckedItems++;
                        #endregion
                    }

                }
                else
                {
                    // Unchecking runs without DoEvents. Search_Cache is keyed by text, so two
                    // items with the same text share one entry and the last write wins.
                    foreach (ListViewItem item in m_ListViewControl.Items)
                    {
                        item.Checked = false;
                        Search_Cache[item.Text] = false;
                    }

                }
            }
            catch
            {
            }
            finally
            {
            }
        }

        /// <summary>
        /// Defining lastModified variable to capture the Shift key event
        /// </summary>
        public ListViewItem lastModified;

        /// <summary>
        /// Maps item text to its last check state as written by this control. This class only adds
        /// or overwrites entries and never removes any.
        /// </summary>
        public Dictionary<string, bool> Search_Cache;

        /// <summary>
        /// To select multiple items at a time pressing shift key
        /// </summary>
        public void m_ListViewControl_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Counts leading checked items for the select-all test below. lastModified, the item
            // checked or unchecked last, is the other end of a Shift range.
            int count = 0;
            try 
            { 
                // The first check with no earlier item, or none still in the list, anchors the
                // range at item 0. On an empty list this throws, and the outer catch swallows it.
                if (lastModified == null || m_ListViewControl.Items.IndexOf(lastModified) == -1)
                    lastModified = m_ListViewControl.Items[0];
                    // Unchecking any item clears select-all first, with or without Shift.
                    if (!e.Item.Checked)
                    {
                        chk_Selectall.CheckState =CheckState.Unchecked;
                        Search_Cache[e.Item.Text] = false;
                        // Setting Checked on the other items in the range raises ItemChecked
                        // again, so the handler detaches itself first and reattaches after the range.
                        // Without this each item in the range would restart the range logic.
                        m_ListViewControl.ItemChecked -= m_ListViewControl_ItemChecked;
                        // Equality with Keys.Shift means the range applies only when Shift is the
                        // sole modifier held, so Ctrl+Shift acts like a plain click.
                        if (Control.ModifierKeys == Keys.Shift)
                        {
                            try 
                            { 
                                List<string> Del_Keys = new List<string>();
                                // The range runs from the lower to the higher index, inclusive.
                                // With the anchor at 7 and the clicked item at 3, items 3 to 7 are
                                // set. The inner catch ensures the handler is attached again below
                                // even if the range fails.
                                int iStart = m_ListViewControl.Items.IndexOf(lastModified) > m_ListViewControl.Items.IndexOf(e.Item) ? m_ListViewControl.Items.IndexOf(e.Item) : m_ListViewControl.Items.IndexOf(lastModified);
                                int iEnd = m_ListViewControl.Items.IndexOf(lastModified) < m_ListViewControl.Items.IndexOf(e.Item) ? m_ListViewControl.Items.IndexOf(e.Item) : m_ListViewControl.Items.IndexOf(lastModified);
                                for (int i = iStart; i < iEnd + 1; i++)
                                {
                                    ListViewItem listItem = m_ListViewControl.Items[i];
                                    listItem.Checked = false;
                                    Search_Cache[listItem.Text] = false;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // Reattaches after the range so later user clicks are handled. An
                        // exception before this point but outside the inner try would leave the
                        // handler detached.
                        m_ListViewControl.ItemChecked+=new ItemCheckedEventHandler(m_ListViewControl_ItemChecked);
                      }
                    else if (e.Item.Checked)
                    {
                        // Checking also detaches the handler, so the range loop below does not
                        // call back into it.
                        Search_Cache[e.Item.Text] = true;
                        m_ListViewControl.ItemChecked -= m_ListViewControl_ItemChecked;
                        if (Control.ModifierKeys == Keys.Shift)
                        {
                            try
                            {
                                List<string> Del_Keys = new List<string>();
                                int iStart = m_ListViewControl.Items.IndexOf(lastModified) > m_ListViewControl.Items.IndexOf(e.Item) ? m_ListViewControl.Items.IndexOf(e.Item) : m_ListViewControl.Items.IndexOf(lastModified);
                                int iEnd = m_ListViewControl.Items.IndexOf(lastModified) < m_ListViewControl.Items.IndexOf(e.Item) ? m_ListViewControl.Items.IndexOf(e.Item) : m_ListViewControl.Items.IndexOf(lastModified);
                                for (int i = iStart; i < iEnd + 1; i++)
                                {
                                    ListViewItem listItem = m_ListViewControl.Items[i];
                                    listItem.Checked = true;
                                    Search_Cache[listItem.Text] = true;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else
                        {
                            // Counts the list's items up to the first unchecked one. Select-all is
                            // ticked only when that count equals the item count.
                            foreach (ListViewItem item in m_ListViewControl.Items)
                            {
                                if (item.Checked == false)
                                {
                                    break;
                                }
                                count++;
                            }
                            // The select-all box is ticked only on this non-Shift path. A Shift
                            // range that checks every item leaves it as it was.
                            if (count == m_ListViewControl.Items.Count)
                                chk_Selectall.CheckState = CheckState.Checked;
                        }
                        m_ListViewControl.ItemChecked +=new ItemCheckedEventHandler(m_ListViewControl_ItemChecked);
                    }
                
                // Runs after both branches, so this item becomes the anchor for the next Shift
                // range.
                lastModified = e.Item;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles the Change in Width of columns at runtime
        /// </summary>
        private void m_ListViewControl_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            try
            {
                // Only sets the flag. The re-stretch happens in the next DrawColumnHeader, because
                // resizing a column from inside this event would raise it again.
                bIsColumnSizeChanged = true;
            }
            catch
            {
            }
        }

        // Implements the manual sorting of items by columns.
        class ListViewItemComparer : IComparer
        {
            /// <summary>
            /// Index of the subitem compared, so 0 is the item text itself.
            /// </summary>
            private int col;
            private SortOrder order;
            /// <summary>
            /// true makes Compare parse both texts as dates instead of using the string and integer
            /// comparison.
            /// </summary>
            private bool IsDate;

            /// <summary>
            /// Sorts by the first column, ascending. IsDate keeps its default false.
            /// </summary>
            public ListViewItemComparer()
            {
                col = 0;
                order = SortOrder.Ascending;

            }

            #region Added Already
            public ListViewItemComparer(int column, SortOrder order, bool IsDate)
            {
                col = column;
                this.order = order;
                this.IsDate = IsDate;

            }
            /// <summary>
            /// Only a Tag of "DateTime" selects date comparison. The "int" and "formattedsize" tags
            /// on other columns fall through to Compare(string, string).
            /// </summary>
            public ListViewItemComparer(ColumnHeader column, SortOrder order)
            {
                col = column.Index;
                this.order = order;
                if (column.Tag != null && column.Tag.ToString() == "DateTime")
                {
                    IsDate = true;
                }
                else
                {
                    IsDate = false;
                }
            }
            #endregion

            public int Compare(object x, object y)
            {
                int returnVal = -1;
                if (IsDate == true)
                {
                    // DateTime.Parse uses the current culture, and text that is not a date throws
                    // out of the sort.
                    returnVal = DateTime.Compare(DateTime.Parse(((System.Windows.Forms.ListViewItem)(x)).SubItems[col].Text), DateTime.Parse(((System.Windows.Forms.ListViewItem)(y)).SubItems[col].Text));
                }
                else
                {
                    // Calls the string overload, which compares numerically when both texts are
                    // whole numbers.
                    returnVal = Compare(((System.Windows.Forms.ListViewItem)(x)).SubItems[col].Text, ((System.Windows.Forms.ListViewItem)(y)).SubItems[col].Text);
                }

                // "Ascending" and "Descending" are types of SortOrder enum.
                if (order == SortOrder.Descending)
                    // Inverts the return value to do a descending sort,
                    // otherwise an ascending sort is done.
                    return -returnVal;
                else
                    return returnVal;
            }

            public int Compare(string x, string y)
            {
                Int32 nString1;
                Int32 nString2;
                int returnVal = -1;
                // Both texts must parse as Int32 for a numeric result. "9" against "10" gives -1,
                // while "9 KB" against "10 KB" falls to String.Compare, and because '1' sorts
                // before '9', "10 KB" comes first.
                if (Int32.TryParse(x, out nString1) && Int32.TryParse(y, out nString2))
                {
                    return nString1.CompareTo(nString2);

                }
                else
                {
                    returnVal = String.Compare(x, y);
                }

                return returnVal;
            }

        }


        /// <summary>
        /// Handles the Column Click event of listview control (eg, Clicking on File/Folder column header)
        /// </summary>
        private void m_ListViewControl_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                if (IsSorting)
                {
                    // Clicks on column 5 or later are ignored, so sortColumn and the sort order
                    // stay unchanged.
                    if (e.Column >= 5)
                    {
                        //User cant sort columns which are not visible
                        return;
                    }
                    // A click on a new column starts ascending. A repeat click on the same column
                    // toggles between ascending and descending.
                    if (e.Column != sortColumn)
                    {
                        sortColumn = e.Column;
                        // Set the sort order to ascending by default.
                        m_ListViewControl.Sorting = SortOrder.Ascending;
                    }
                    else
                    {
                        // Determine what the last sort_ order was and sort in the opposite order.
                        if (m_ListViewControl.Sorting == SortOrder.Ascending)
                        {
                            m_ListViewControl.Sorting = SortOrder.Descending;
                        }
                        else
                        {
                            m_ListViewControl.Sorting = SortOrder.Ascending;
                            m_ListViewControl.Columns[0].ImageIndex = 0;
                        }
                    }
                    // Every column gets the same image key, chosen from the current Sorting value.
                    // The owner-drawn header picks its image from sortColumn and Sorting instead.
                    for (int i = 0; i < m_ListViewControl.Columns.Count; i++)
                    {
                        switch (m_ListViewControl.Sorting)
                        {
                            case SortOrder.Ascending:
                                {
                                    m_ListViewControl.Columns[i].ImageKey = "Up";
                                }
                                break;
                            case SortOrder.Descending:
                                {
                                    m_ListViewControl.Columns[i].ImageKey = "Down";
                                }
                                break;
                            default:
                                {
                                    m_ListViewControl.Columns[i].ImageKey = "Empty";
                                }
                                break;
                        }
                    }
                    // Set the ListViewItemSorter property to enable the ListView to manage sort operations
                    //for the list items. Set the property to an instance of the IComparer implementation. 
                    m_ListViewControl.ListViewItemSorter = new ListViewItemComparer(m_ListViewControl.Columns[e.Column], m_ListViewControl.Sorting);
                    // Refresh the view
                    m_ListViewControl.Refresh();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles the event when column header width is changing
        /// </summary>
        private void m_ListViewControl_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            try
            {
                // A drag that would leave the column under 50 pixels is cancelled.
                if (e.NewWidth < 50)
                    e.Cancel = true;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Handles Sorting in the case of Integer and DateTime column
        /// </summary>
        public void Sort(int columnindex, SortOrder sortorder, Type columntype)
        {
            // Only System.DateTime selects date comparison, and every other type uses the string
            // and integer comparer. A null columntype throws, because nothing here catches it.
            // sortColumn and the header images are left as they are.
            bool IsDate = columntype.Equals(typeof(System.DateTime));
            m_ListViewControl.ListViewItemSorter = new ListViewItemComparer(columnindex, sortorder, IsDate);
            m_ListViewControl.Refresh();
        }

        /// <summary>
        /// Chooses date comparison from the column's Tag, as a header click does, but does not
        /// update sortColumn or the list's Sorting. The header images may therefore not match this
        /// order.
        /// </summary>
        public void Sort(ColumnHeader column, SortOrder sortorder)
        {
            m_ListViewControl.ListViewItemSorter = new ListViewItemComparer(column, sortorder);
            m_ListViewControl.Refresh();

        }
    }
}
