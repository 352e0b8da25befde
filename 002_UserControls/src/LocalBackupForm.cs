/*
 * Shows a borderless dialog for picking files and folders to back up, built around a
 * CustomTreeView. The caller sets SelectedFiles before showing it, and Load uses that count to
 * decide whether OK starts enabled. Tree-view events then toggle OK and write exclusions through
 * IDComponent utilities. OK builds the result list from the tree's items and sets DialogResult.
 * FormClosing then clears the tree's items, so callers read SelectedFiles after the dialog
 * returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using AppResource = IDComponent.AppResource;
using System.Runtime.InteropServices;
namespace UserControls
{
    public partial class LocalBackupForm : System.Windows.Forms.Form
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImportAttribute("user32.dll")]
        private static extern bool ReleaseCapture();
        /// <summary>
        /// Sent after ReleaseCapture, these make Windows treat a press on the form's client area as
        /// a press on a title bar, so the borderless form can be dragged.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HT_CAPTION = 0x2;
        /// <summary>
        /// True when the form loaded with a non-empty selection; OK then stays enabled even after
        /// every item is removed, so an emptied selection can still be confirmed.
        /// </summary>
        bool isBtnEnabledAtLoad = false;

        #region Constructors Methods

        public LocalBackupForm()
        {
            InitializeComponent();
            this.BackColor = AppResource.AppColors.APP_BACKGRND;           
            customTreeView1.ItemsAddedRemvdFrmTreeView += new EventHandler<EventArgs>(customTreeView1_ItemsAddedRemvdFrmTreeView);

            // Controls keep their designer English text unless another language was chosen.
            if (IDComponent.Localization.LocalizationResourceManager.Instance.UserChosenLanguage != "en-US") Utility.LocalizationUtility.RenderControls(this);

            customTreeView1.AddOrRemoveExcludeItem += new EventHandler<ExcludeItemEventArgs>(customTreeView1_AddOrRemoveExcludeItem);
        }

        public LocalBackupForm(string bkpSetName, string userName, Dictionary<string, DriveType> drivesInfo)
        {
            // These are static, so they are shared by every CustomTreeView and are assigned here
            // before InitializeComponent creates the tree view.
            CustomTreeView.BackupSetName = bkpSetName;
            CustomTreeView.UserName = userName;
            CustomTreeView.DrivesInfo = drivesInfo;

            InitializeComponent();
            this.BackColor = AppResource.AppColors.APP_BACKGRND;
            customTreeView1.ItemsAddedRemvdFrmTreeView += new EventHandler<EventArgs>(customTreeView1_ItemsAddedRemvdFrmTreeView);

            if (IDComponent.Localization.LocalizationResourceManager.Instance.UserChosenLanguage != "en-US") Utility.LocalizationUtility.RenderControls(this);

            customTreeView1.AddOrRemoveExcludeItem += new EventHandler<ExcludeItemEventArgs>(customTreeView1_AddOrRemoveExcludeItem);
        }
        #endregion

        #region Public Methods

        public void UpdateEnumRunningStatus(bool isEnumRunning)
        {
            customTreeView1.IsEnumRunning = isEnumRunning;
        }

        public void UpdateBackusetName(string backupsetName)
        {
            // Static assignment, so it changes the name seen by all CustomTreeView instances, not
            // only this form's.
            CustomTreeView.BackupSetName = backupsetName;
        }

        #endregion

        #region Private Methods

        void customTreeView1_AddOrRemoveExcludeItem(object sender, ExcludeItemEventArgs e)
        {
            // After the item is written to the exclude list, the shared ExcludedItems lists are
            // refreshed so they include the change.
            IDComponent.Utility.Util m_Utility = new IDComponent.Utility.Util(IDComponent.Utility.Util.GetLocalPath(), Application.StartupPath);
            m_Utility.AddItemExcludeList(e.FileOrFolder, e.Item);
            IDComponent.MFTEnumeration.ExcludedItems.Instance.RefreshExcludedItemsLists();
        }

        //Event occurs when items are added or removed from treeview
        void customTreeView1_ItemsAddedRemvdFrmTreeView(object sender, EventArgs e)
        {
            // Example: loaded with 3 items sets the flag, so removing all of them leaves OK
            // enabled; loaded empty, adding one item enables OK and focuses it, and removing it
            // disables OK again.
            if ((customTreeView1.Items.Count > 0 || isBtnEnabledAtLoad) && !btnOk.Enabled)
            {
                btnOk.Enabled = true;
                btnOk.Select();
            }
            else if (customTreeView1.Items.Count == 0 && btnOk.Enabled && !isBtnEnabledAtLoad)
                    btnOk.Enabled = false;
        }
       
        public void customTreeView1_MappedDriveItemsAdded(List<string> mapped_items)
        {
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(IDComponent.Utility.Util.GetLocalPath(), Application.StartupPath);
            string path = string.Empty;
            // Paths are added one at a time; if an Add throws, the path is traced and the loop
            // goes on with the next one.
            foreach (var item in mapped_items)
            {
                try
                {
                    path = item;
                    customTreeView1.Items.Add(item);
                }
                catch (Exception)
                {
                    objUtil.Write_Trace("Error while accessing the path : " + path);
                }

            }
        }

        public ExtendedList<string> SelectedFiles
        {
            get
            {
                return _selectedFiles;
            }
            set
            {
                _selectedFiles = value;
                // Passes the list to the tree view, which displays and edits it as the current
                // selection.
                customTreeView1.Items = _selectedFiles;
            }
        }
        #endregion

        #region Hande Methods to take drag and drop of form

        ExtendedList<string> _selectedFiles;

        private void pic_Close_Click(object sender, EventArgs e)
        {
            // Tells the tree view to stop its expansion work before the form closes; the Cancel
            // button does the same.
            customTreeView1.CancelExpandThreads = true;
            Close();
        }

        private void LocalBackupForm_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch (Exception) { throw; }
        }

        #endregion

        #region Button Click Methods

        private void btnCancel_Click(object sender, EventArgs e)
        {
            customTreeView1.CancelExpandThreads = true;
            Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            customTreeView1.CancelExpandThreads = true;
            // "This PC" is a tree node rather than a path to back up, so it is kept out of the
            // result.
            if (customTreeView1.Items.Contains("This PC"))
                customTreeView1.Items.Remove("This PC");
            _selectedFiles = new ExtendedList<string>(customTreeView1.Items);
            // Set after the copy: Mono raises FormClosing as soon as DialogResult is set.
            DialogResult = DialogResult.OK;
        }

        #endregion

        private void LocalBackupForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            // Starts one pixel beyond each edge; DrawRoundedRectangle insets by the pen width, so
            // with the default width of 1 the border lands on the form's outermost pixels, e.g.
            // 646x510 gives (0,0,645,509).
            Rectangle bounds = new Rectangle(-1, -1, this.Width + 1, this.Height + 1);
            Pen drawPen = new Pen(Color.FromArgb(120, 150, 166));
            Graphics g = this.CreateGraphics();            
            
            DrawRoundedRectangle(graphics, bounds, 1, drawPen, Color.Transparent);
            // Header band runs down to 6 pixels below the logo: with the logo at Y 9 and 44 high
            // that is 59, inset to (3,1,641,57).
            bounds = new Rectangle(2, 0, this.Width - 3, PictureBox1.Bottom + 6);
            drawPen.Dispose();
            drawPen = new Pen(Color.FromArgb(234, 241, 247));
            DrawRoundedRectangle(graphics, bounds, 1, drawPen, Color.FromArgb(234, 241, 247));       
            drawPen.Dispose();
            g.Dispose();
        }

        private void LocalBackupForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clears the tree's items on every close path and forces a collection; the OK handler
            // has already taken its copy by then.
            if (customTreeView1.Items != null)
            {
                customTreeView1.Items.Clear();
                GC.Collect();
            }
        }

        private void LocalBackupForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Requires SelectedFiles to be set before the form is shown; if it is null, Count
                // throws and the empty catch skips both this check and the logo swap.
                if (SelectedFiles.Count == 0)
                    btnOk.Enabled = false;
                else
                    isBtnEnabledAtLoad = true;
                PictureBox1.Image = Properties.Resources.popup_logo;
            }
            catch
            {
            }
        }

        #region Button Style

        /// <summary>
        /// Shared by both buttons: a focused button gets the darker blue, replacing any NormalColor
        /// set in the designer.
        /// </summary>
        private void btnEnter(object sender, EventArgs e)
        {

            (sender as CustomButton).CustomStyle.NormalColor = Color.FromArgb(0, 113, 188);
        }

        private void btnLeave(object sender, EventArgs e)
        {
            (sender as CustomButton).CustomStyle.NormalColor = Color.FromArgb(83, 145, 194);

        }
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                // Insetting by the rounded-up pen width keeps the stroke inside Bounds.
                int strokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -strokeOffset, -strokeOffset);
                DrawPen.EndCap = DrawPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                System.Drawing.Drawing2D.GraphicsPath gfxPath = new System.Drawing.Drawing2D.GraphicsPath();
                // Four arcs go clockwise from the top-left corner and CloseAllFigures joins them;
                // with CornerRadius 1, as every caller passes, the corners are almost square.
                gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                gfxPath.CloseAllFigures();
                // The fill is drawn first so the outline stays on top of it.
                using (SolidBrush fillBrush = new SolidBrush(FillColor))
                    gfx.FillPath(fillBrush, gfxPath);
                gfx.DrawPath(DrawPen, gfxPath);
                gfxPath.Dispose();
            }
            catch
            { }
        }

        #endregion
    }
}
