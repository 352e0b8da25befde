using System.Drawing;
using System.Windows.Forms;
using IDComponent.AppResource;
using UserControls.Utility;

namespace UserControls
{
    /// <summary>
    /// The borderless base form of the product's windows: a rounded border drawn in the popup colour.
    /// </summary>
    public class RoundEdgedForm : Form
    {
        public RoundEdgedForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            BackColor = AppColors.APP_BACKGRND;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(AppColors.POPUP_BORDER))
                e.Graphics.DrawRoundedRectangle(pen, 0, 0, Width - 1, Height - 1, new CornerRadius { All = 6 });
        }
    }
}
