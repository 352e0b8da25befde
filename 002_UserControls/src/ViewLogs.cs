/*
 * Shows activity log entries in an embedded LogViewer, inside a dialog the user can drag and size,
 * with a combo box that sets how far back entries are loaded. The constructor resolves the
 * application path, creates the Util used for trace output, forwards LogViewer's delete event, and
 * localizes the controls through RerenderWindow. On Load the paths and user name go to the viewer
 * and seven days are loaded. After that, each filter change is mapped to a day count and triggers
 * a reload only when the selection differs from the last one loaded. Most handlers catch
 * exceptions and write them to the Util trace.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using IDComponent.Utility;
using UserControls.Utility;
using IDComponent.AppResource;

namespace UserControls
{
    public partial class ViewLogs : RoundEdgedForm
    {
        public const int WM_NCLBUTTONDOWN = 0xA1;

        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// Width in pixels of the zone along each edge that WndProc checks.
        /// </summary>
        private const int cGrip = 8;

        [DllImport("user32.dll")]

        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

  

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Raised again whenever the embedded LogViewer raises its own LogItemDeleted.
        /// </summary>
        public event EventHandler LogItemDeleted;

        string LOCALPATH = "";
        string FILEPATHNAME = "";
        String IBCOMMON = "IBCOMMON";
        /// <summary>
        /// Index of the filter entry last used to load logs; -1 means the filter handler has not
        /// loaded anything yet.
        /// </summary>
        Int32 sPrvItem = -1;

        /// <summary>
        /// Created in the constructor and used by the catch blocks below, so handlers that run
        /// before it exists cannot log their errors.
        /// </summary>
        Util objUtil = null;

        private System.Resources.ResourceManager resourceManager = Properties.Resources.ResourceManager;

        /// <summary>
        /// sAppPath may be empty, in which case the executable's directory is used; null is not
        /// replaced, because null == "" is false.
        /// </summary>
        public ViewLogs(String sAppPath, String sExePath)
        {
            InitializeComponent();

            this.BackColor = IDComponent.AppResource.AppColors.APP_BACKGRND;
            this.Icon = Properties.Resources.form_icon;
            LOCALPATH = sAppPath;
            FILEPATHNAME = sExePath;

            // Adds a trailing backslash so that file names can be appended to the path directly.
            if (LOCALPATH == "")
                LOCALPATH = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\";

            // Built after the fallback above, so Util receives the resolved path.
            objUtil = new Util(this.LOCALPATH, this.FILEPATHNAME);

            logViewer.LogItemDeleted += new EventHandler(logViewer_LogItemDeleted);

            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);

            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);

            // Called last so that localization runs after the designer values and the colours set
            // above.
            RerenderWindow();
        }

        /// <summary>
        /// Keeps the LogViewer as the sender, so subscribers to ViewLogs.LogItemDeleted see the
        /// viewer and not this form.
        /// </summary>
        private void logViewer_LogItemDeleted(object sender, EventArgs e)
        {
            if (LogItemDeleted != null)
                LogItemDeleted(sender, e);
        }

        /// <summary>
        /// Public so it can be called again to re-localize the viewer, the filter items and every
        /// control on the form.
        /// </summary>
        public void RerenderWindow()
        {
            if (logViewer != null)
                logViewer.RerenderWindow();

            RenderFilterCombo();

            LocalizationUtility.RenderControls(this);

            // Set after RenderFilterCombo so that the combo already holds the localized item
            // texts.
            FilterLogFiles_LV.Text = LocalizationUtility.GetLocalizedMessage("MSG_PAST_WEEK");
        }

        /// <summary>
        /// Passed to logViewer only in ViewLogs_Load, so it must be set before the form is first
        /// shown.
        /// </summary>
        public String UserName { get; set; }

        /// <summary>
        /// Replaces the designer's four items; their order must stay in step with the case indices
        /// 0 to 3 in FilterLogFiles_SelectedIndexChanged.
        /// </summary>
        private void RenderFilterCombo()
        {
            FilterLogFiles_LV.Items.Clear();
            FilterLogFiles_LV.Items.AddRange(new string[] {LocalizationUtility.GetLocalizedMessage("LV_FILTER_ONE_WEEK"),
            LocalizationUtility.GetLocalizedMessage("LV_FILTER_TWO_WEEKS"),
            LocalizationUtility.GetLocalizedMessage("LV_FILTER_ONE_MONTH"),
            LocalizationUtility.GetLocalizedMessage("LV_FILTER_BEGINNINF_OF_TIME")});
        }

        /// <summary>
        /// CornerRadius is used as the width and height of each corner arc's bounding box, so it
        /// acts as a diameter.
        /// </summary>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                // The bounds are shrunk by the rounded-up pen width on every side to keep the
                // stroke inside them. For example, width 1 turns (-1,-1,626,461) into
                // (0,0,624,459).
                int strokeOffset = Convert.ToInt32(Math.Ceiling((double)DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -strokeOffset, -strokeOffset);
                // Changes the caps on the caller's pen, not on a copy.
                DrawPen.EndCap = DrawPen.StartCap = LineCap.Round;

                GraphicsPath gfxPath = new GraphicsPath();
                // The arcs run clockwise from the top-left corner (180°), through the top right
                // (270°) and bottom right (0°), to the bottom left (90°); CloseAllFigures then
                // joins them with straight sides.
                gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                gfxPath.CloseAllFigures();
                // The fill comes before the outline, so the outline is drawn on top of it.
                using (SolidBrush fillBrush = new SolidBrush(FillColor))
                    gfx.FillPath(fillBrush, gfxPath);

                gfx.DrawPath(DrawPen, gfxPath);
                gfxPath.Dispose();
            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in ViewLogs.DrawRoundedRectangle: " + exp.Message);
            }
        }

        private void ViewLogs_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Graphics gfx = e.Graphics;
                // The outer rectangle is one pixel larger than the form on each side; after the
                // inward shift in DrawRoundedRectangle the border lands on the form's outer
                // pixels.
                Rectangle Bounds = new Rectangle(-1, -1, this.Width + 1, this.Height + 1);
                Pen DrawPen = new Pen(Color.FromArgb(120, 150, 166));

                Graphics tempGrp = this.CreateGraphics();

                DrawRoundedRectangle(gfx, Bounds, 1, DrawPen, Color.Transparent);

                // The header band stops 7 pixels above logViewer. With logViewer at Y 61 and a
                // form 625 wide, this gives (0,0,624,54), which is drawn as (1,1,622,52).
                Bounds = new Rectangle(0, 0, this.Width - 1, (this.logViewer.Location.Y - 7));
                DrawPen.Dispose();
                // The same colour as pictBoxLogo's background, so the logo blends into the band.
                DrawPen = new Pen(Color.FromArgb(234, 241, 247));

                DrawRoundedRectangle(gfx, Bounds, 1, DrawPen, Color.FromArgb(234, 241, 247));

                DrawPen.Dispose();
                tempGrp.Dispose();
            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in ViewLogs.ViewLogs_Paint: " + exp.Message);
            }
        }

        protected override void WndProc(ref Message m)
        {
            try
            {
                // Only this message is intercepted; every other message goes to the base handler
                // unchanged.
                if (m.Msg == 0x0084)
                {
                    Point cp = Cursor.Position;
                    cp = this.PointToClient(cp);

                    // Corners are tested before single edges, so a point near two edges gets the
                    // corner value. For example, at 625x460, the point (620,455) meets X >= 617
                    // and Y >= 452 and takes the first branch.
                    if (cp.X >= (ClientSize.Width - cGrip) && cp.Y >= (ClientSize.Height - cGrip))
                        m.Result = (IntPtr)17;
                    else if (cp.X >= (ClientSize.Width - cGrip) && cp.Y <= (cGrip))
                        m.Result = (IntPtr)14;
                    else if (cp.X <= (cGrip) && cp.Y <= (cGrip))
                        m.Result = (IntPtr)13;
                    else if (cp.X <= (cGrip) && cp.Y >= (ClientSize.Height - cGrip))
                        m.Result = (IntPtr)16;
                    else if (cp.X >= (ClientSize.Width - cGrip))
                        m.Result = (IntPtr)11;
                    else if (cp.X <= (cGrip))
                        m.Result = (IntPtr)10;
                    else if (cp.Y <= (cGrip))
                        m.Result = (IntPtr)12;
                    else if (cp.Y >= (ClientSize.Height - cGrip))
                        m.Result = (IntPtr)15;
                    else
                        base.WndProc(ref m);
                }
                else
                    base.WndProc(ref m);
            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in ViewLogs.WndProc: " + exp.Message);
            }
        }

        private void ViewLogs_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Releasing the mouse capture and then sending WM_NCLBUTTONDOWN with HT_CAPTION
                // makes Windows move the form as if its caption were dragged. The move only starts
                // from the form's own surface, because this handler is attached to the form and
                // not to its child controls.
                ViewLogs.ReleaseCapture();
                ViewLogs.SendMessage(this.Handle, ViewLogs.WM_NCLBUTTONDOWN, ViewLogs.HT_CAPTION, 0);
            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in ViewLogs.ViewLogs_MouseDown: " + exp.Message);
            }
        }

        /// <summary>
        /// Both btnClose_LV and pictClose are wired to this handler.
        /// </summary>
        private void pic_Close_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in ViewLogs.pic_Close_Click: " + exp.Message);
            }
        }

        private void ViewLogs_Load(object sender, EventArgs e)
        {
            try
            {
                pictBoxLogo.Image = Properties.Resources.popup_logo;
                
                // Passes null for sender and args, which works because the handler reads only the
                // combo's SelectedIndex.
                FilterLogFiles_SelectedIndexChanged(null, null);
                logViewer.AppPath = this.LOCALPATH;
                logViewer.ExePath = this.FILEPATHNAME;
                logViewer.UserName = this.UserName;

                // Loads one week of entries, the same as the default branch of the filter mapping.
                logViewer.LoadLogs(7);
            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in ViewLogs.ViewLogs_Load: " + exp.Message);
            }
        }

        /// <summary>
        /// Maps the filter index to a day count for LoadLogs: 0 gives 7, 1 gives 14, 2 gives 31, 3
        /// gives every day back to DateTime.MinValue, and anything else, including -1, gives 7.
        /// </summary>
        private void FilterLogFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Default
                Int32 noOfDays = 7;

                // Each case overwrites the default that was set above.
                switch (FilterLogFiles_LV.SelectedIndex)
                {
                    case 0:
                        noOfDays = 7;
                        break;
                    case 1:
                        noOfDays = 14;
                        break;
                    case 2:
                        noOfDays = 31;
                        break;
                    case 3:
                        // The number of whole days from DateTime.MinValue to today, so the window
                        // reaches back to the earliest date DateTime can hold.
                        noOfDays = (DateTime.Now.Date - DateTime.MinValue).Days;
                        break;
                    default:
                        noOfDays = 7;
                        break;
                }

                // Prevents reloading when the handler runs again with an unchanged selection, for
                // example from ViewLogs_Load.
                if (FilterLogFiles_LV.SelectedIndex != sPrvItem)
                {
                    logViewer.LoadLogs(noOfDays);
                    sPrvItem = FilterLogFiles_LV.SelectedIndex;
                }
            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in ViewLogs.FilterLogFiles_SelectedIndexChanged: " + exp.Message);
            }
        }

        /// <summary>
        /// Runs the same filter logic and lets that method's own checks decide whether to reload.
        /// </summary>
        private void treeview_Log_Load(object sender, EventArgs e)
        {
            try
            {
                FilterLogFiles_SelectedIndexChanged(sender, e);
            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in ViewLogs.treeview_Log_Load: " + exp.Message);
            }
        }

        private void btnClose_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // The text is looked up on every hover, so a language change applies without
                // rebuilding the tooltip.
                toolTip1.SetToolTip(this.btnClose_LV, ToolTips.GetLocalizationString("TT_CLOSESCREEN"));
            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in ViewLogs.btnClose_MouseHover: " + exp.Message);
            }
        }

        private void FilterLogFiles_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // Same lookup as btnClose_MouseHover, with the options hint.
                toolTip1.SetToolTip(this.FilterLogFiles_LV, ToolTips.GetLocalizationString("TT_SELECTOPTIONS"));
            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in ViewLogs.FilterLogFiles_MouseHover: " + exp.Message);
            }
        }

        /// <summary>
        /// Restores the button's normal image, the one set in the designer.
        /// </summary>
        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                this.btnClose_LV.Image = Properties.Resources.ide_btn_small_nor;
            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in ViewLogs.btnClose_MouseLeave: " + exp.Message);
            }
        }

        /// <summary>
        /// Shows the pressed image while the mouse button is down; btnClose_MouseUp and
        /// btnClose_MouseLeave restore the normal image.
        /// </summary>
        private void btnClose_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                this.btnClose_LV.Image = Properties.Resources.ide_btn_small_clk;
            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in ViewLogs.btnClose_MouseDown: " + exp.Message);
            }
        }

        private void btnClose_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                this.btnClose_LV.Image = Properties.Resources.ide_btn_small_nor;
            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in ViewLogs.btnClose_MouseUp: " + exp.Message);
            }
        }

        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {

        }
    }
}
