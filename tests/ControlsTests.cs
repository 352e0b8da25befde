/*
 * Tests for the UserControls library's painting and list behaviour. A CustomButton is painted into
 * a bitmap by calling its OnPaint through Ui.Invoke and scanning the pixels. The
 * DrawRoundedRectangle extension is checked with a single rounded corner. The library's
 * ListViewItemComparer is created by reflection to sort a date column. ListViewControl's
 * column-width handler is called directly to see which drags it cancels.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using UserControls;
using UserControls.Utility;
using Xunit;

namespace Tests
{
    public class ControlsTests
    {
        /// <summary>Paints the button, placed on a lime form, into a bitmap as its window would.</summary>
        private static Bitmap Paint(CustomButton button)
        {
            // Red never matches lime (0, 255, 0), so the form's back colour cannot satisfy any
            // check; only the button's own red text or image can.
            Form form = new Form { BackColor = Color.Lime };
            form.Controls.Add(button);
            // The bitmap matches the button's size, and pixels the paint leaves untouched stay
            // transparent black, which Red also rejects.
            Bitmap bitmap = new Bitmap(button.Width, button.Height);
            // OnPaint is protected, so it is reached through Ui.Invoke by name with the bitmap's
            // Graphics instead of showing a window.
            using (Graphics g = Graphics.FromImage(bitmap))
                Ui.Invoke(button, "OnPaint", new PaintEventArgs(g, button.ClientRectangle));
            return bitmap;
        }

        private static bool Red(Color c)
        {
            // The margins allow for blending at glyph edges: pure red (255, 0, 0) passes, while
            // lime, black and white all fail.
            return c.R > 180 && c.G < 90 && c.B < 90;
        }

        [Fact]
        public void NarrowButtonAndCentredImageArePainted()
        {
            // Text too long for a narrow button is cut down to an ellipsis and still drawn.
            CustomButton narrow = new CustomButton { Width = 24, Height = 30, Text = "Cancel", ForeColor = Color.Red, Font = new Font("Arial", 20f, FontStyle.Bold) };
            Bitmap face = Paint(narrow);
            // Every pixel is visited, with index i mapped to x = i % width and y = i / width
            // (width 24, i = 50 gives (2, 2)); the check passes when any one pixel is red.
            Assert.Contains(Enumerable.Range(0, face.Width * face.Height).Select(i => face.GetPixel(i % face.Width, i / face.Width)), Red);

            // An image with the default (centre) alignment is drawn.
            Bitmap image = new Bitmap(10, 10);
            using (Graphics g = Graphics.FromImage(image))
                g.Clear(Color.Red);
            CustomButton withImage = new CustomButton { Width = 100, Height = 30, Text = "OK", Image = image };
            withImage.ImageStyle = new ImageButtonStyle { ShowImage = true, ImageSize = new Size(10, 10) };
            // Column 50 is the middle of the 100-pixel-wide button, which a centred 10-pixel image
            // would cover at columns 45 to 54.
            Assert.True(Red(Paint(withImage).GetPixel(50, 5)));
        }

        [Fact]
        public void OutlineKeepsItsOnlyRoundedCorner()
        {
            // Only the top-left corner is rounded: the top and left sides must not run on into it.
            Bitmap bitmap = new Bitmap(100, 40);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Pen pen = new Pen(Color.Black))
            {
                g.Clear(Color.White);
                // A 99 by 39 rectangle puts the right and bottom sides on the last column and row
                // of the 100 by 40 bitmap.
                g.DrawRoundedRectangle(pen, 0, 0, 99, 39, new CornerRadius { TopLeft = 10 });
            }
            // (2, 0) on the top edge and (0, 2) on the left edge both lie within the 10-pixel
            // corner, where the arc bends away, so they stay white only if neither straight side
            // is drawn all the way to the corner.
            Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(2, 0).ToArgb());
            Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(0, 2).ToArgb());
        }

        [Fact]
        public void ComparerByColumnIndexSortsDates()
        {
            string format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
            ListView list = new ListView { View = View.Details };
            list.Columns.Add("Name");
            list.Columns.Add("Date");
            list.Items.Add(new ListViewItem(new[] { "c", new DateTime(2024, 3, 10, 9, 0, 0).ToString(format) }));
            list.Items.Add(new ListViewItem(new[] { "a", new DateTime(2024, 1, 5, 9, 0, 0).ToString(format) }));
            list.Items.Add(new ListViewItem(new[] { "b", new DateTime(2023, 12, 1, 9, 0, 0).ToString(format) }));
            using (Form form = new Form())
            {
                form.Controls.Add(list);
                form.Show();
                // The comparer is found by name in the UserControls assembly and built by
                // reflection with column 1, ascending order and true as its third argument.
                Type comparer = typeof(ListViewControl).Assembly.GetType("UserControls.ListViewItemComparer");
                list.ListViewItemSorter = (System.Collections.IComparer)Activator.CreateInstance(comparer, 1, SortOrder.Ascending, true);
                list.Sort();
                // Date order is b (1 Dec 2023), a (5 Jan 2024), c (10 Mar 2024); the dates are
                // written in the current culture's patterns, so the comparer must read them as
                // dates rather than as text.
                Assert.Equal(new[] { "b", "a", "c" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void NarrowColumnCanBeDraggedWider()
        {
            ListViewControl control = new ListViewControl();
            // m_ListViewControl is the inner ListView whose columns the handler guards.
            ListView list = control.m_ListViewControl;
            list.Columns[0].Width = 40;
            ColumnWidthChangingEventArgs wider = new ColumnWidthChangingEventArgs(0, 120);
            // The handler is called directly with the list as sender; widening column 0 from 40 to
            // 120 must not be cancelled.
            Ui.Invoke(control, "m_ListViewControl_ColumnWidthChanging", list, wider);
            Assert.False(wider.Cancel);

            list.Columns[0].Width = 120;
            ColumnWidthChangingEventArgs narrower = new ColumnWidthChangingEventArgs(0, 30);
            Ui.Invoke(control, "m_ListViewControl_ColumnWidthChanging", list, narrower);
            // Narrowing the same column from 120 to 30 is cancelled.
            Assert.True(narrower.Cancel);
        }
    }
}
