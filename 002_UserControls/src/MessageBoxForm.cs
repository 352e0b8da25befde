/*
 * Shows a borderless, always-on-top modal message dialog. The dialog has a painted header band, a
 * wrapped message that can carry one clickable link, and a right-aligned row of themed buttons
 * built at run time. The static Show overloads build a form, size the message label with
 * CalcLabelHeight, and add buttons through the static AddButton according to a
 * MessageBoxFormButtons value; they then call ShowDialog, dispose the form and return its
 * DialogResult. The older instance path, SetMessage, parses a button string instead and wires each
 * button to a fixed click handler through the instance AddButton; the link overload of Show also
 * goes through it. Both paths share the button panel, whose right-to-left flow puts the first
 * button added at the far right, and the static defaultButtons list decides which button is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using IDComponent.AppResource;
using IDComponent.Utility;
using UserControls.Utility;

namespace UserControls
{
    /// <summary>
    /// The Show overloads each create, show and dispose their own instance; code that calls
    /// SetMessage directly must create and show the form itself.
    /// </summary>
    public class MessageBoxForm : Form
    {
        /// <summary>
        /// Heading label in the top band; Load overwrites its text with the product name, so text
        /// set before showing lasts only if it is applied again after Load.
        /// </summary>
        private Label lblBriveDorWin;
        private ImageList imageList1;
        private PictureBox pict_MessageIcon;
        /// <summary>
        /// Created with the form but added to Controls only when SetMessage sees a check box
        /// request, so IsChecked stays false unless the user ticks a shown box or a caller sets it.
        /// </summary>
        private CheckBox newCheckBox = new CheckBox();

        /// <summary>
        /// Auto-sized panel that flows right to left; its Left is recomputed after every added
        /// button so its right edge stays 20 pixels inside the form.
        /// </summary>
        private FlowLayoutPanel pnl_Buttons;
        /// <summary>
        /// Holds the message; as a LinkLabel it can mark part of its text as a link, which the
        /// designer turns off with an empty LinkArea.
        /// </summary>
        private LinkLabel lblMessageText;
        private PictureBox pic_Close;
        private ToolTip toolTip1;
        private IContainer components = null;

        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HT_CAPTION = 0x2;
        /// <summary>
        /// Summary heading shown above the message for the log and locate layouts; hidden by
        /// default.
        /// </summary>
        private Label lblBkpSummary;
        private List<string> lstButtonCaptions;

        /// <summary>
        /// Localized captions filled once in the static constructor; a new button whose caption
        /// equals one of them is selected as it is added.
        /// </summary>
        private static List<string> defaultButtons = null;
        /// <summary>
        /// Runs once before the type is first used, so the captions reflect the language active at
        /// that moment and are not refreshed later.
        /// </summary>
        static MessageBoxForm()
        {
            defaultButtons = new List<string>();
            defaultButtons.Add(LocalizationUtility.GetLocalizedMessage("YES"));
            defaultButtons.Add(LocalizationUtility.GetLocalizedMessage("UPGRADE"));
            defaultButtons.Add(LocalizationUtility.GetLocalizedMessage("TT_CLOSE"));
            defaultButtons.Add(LocalizationUtility.GetLocalizedMessage("CANCEL"));
            defaultButtons.Add(LocalizationUtility.GetLocalizedMessage("OK"));
        }

        /// <summary>
        /// Builds the controls, then replaces the designer back colour with the app colour and
        /// picks one of two icons by comparing the product name, ignoring case, with one fixed
        /// name.
        /// </summary>
        public MessageBoxForm()
        {
            InitializeComponent();
            BackColor = AppColors.APP_BACKGRND;

            if (Util.ProductName.Equals("elmera",StringComparison.InvariantCultureIgnoreCase))
                Icon = Properties.Resources.elmera_form_icon;
            else
                Icon = Properties.Resources.form_icon;
        }

        /// <summary>
        /// Used only by the link overload of Show; stores the callback that
        /// lblMessageText_LinkClicked invokes before closing.
        /// </summary>
        private MessageBoxForm(MessageBoxLinkClickedHandler handler)
            : this()
        {
            linkClickHandler = handler;
        }

        /// <summary>
        /// Reflects the check box state; it is meaningful after ShowDialog returns when SetMessage
        /// has added the box.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return newCheckBox.Checked;
            }
            set
            {
                newCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// Displays a message box with specified text.
        /// </summary>
        /// <param name="text">The text to display.</param>
        /// <returns>One of the <see cref="System.Windows.Forms.DialogResult"></see> values.</returns>
        public static DialogResult Show(string text)
        {
            // Shows one OK button with an empty caption, so no caption handler is added and the
            // heading keeps the product name that Load sets.
            return Show(text, string.Empty, MessageBoxFormButtons.OK);
        }
        /// <summary>
        /// Displays a message box with specified text and caption.
        /// </summary>
        /// <param name="text">The text to display.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <returns>One of the <see cref="System.Windows.Forms.DialogResult"></see> values.</returns>
        public static DialogResult Show(string text, string caption)
        {
            // A non-empty caption here replaces the product-name heading once Load has run.
            return Show(text, caption, MessageBoxFormButtons.OK);
        }
        /// <summary>
        /// Displays a message box with specified text, caption, and buttons.
        /// </summary>
        /// <param name="text">The text to display. </param>
        /// <param name="buttons">The <see cref="MessageBoxFormButtons">MessageBoxFormButtons</see> values that specifies which buttons to display in the message box. </param>
        /// <returns>One of the <see cref="System.Windows.Forms.DialogResult"></see> values.</returns>
        public static DialogResult Show(string text, MessageBoxFormButtons buttons)
        {
            // Keeps the product-name heading because the caption passed on is empty.
            return Show(text, string.Empty, buttons);
        }
        /// <summary>
        /// Displays a message box with specified text, caption, and buttons.
        /// </summary>
        /// <param name="text">The text to display. </param>
        /// <param name="caption">The text to display in the title bar of the message box. </param>
        /// <param name="buttons">The <see cref="MessageBoxFormButtons">MessageBoxFormButtons</see> values that specifies which buttons to display in the message box. </param>
        /// <returns>One of the <see cref="System.Windows.Forms.DialogResult"></see> values.</returns>
        public static DialogResult Show(string text, string caption, MessageBoxFormButtons buttons)
        {
            // Fresh instance per call; it is disposed before returning, so callers get only the
            // result.
            MessageBoxForm msgBox = new MessageBoxForm();
            msgBox.lblMessageText.Text = text;
            msgBox.lblBriveDorWin.Text = caption;
            // Load puts the product name in the heading; a caption given here replaces it after.
            if (!string.IsNullOrEmpty(caption))
                msgBox.Load += (sender, e) => msgBox.lblBriveDorWin.Text = caption;

            // Fits the label height to its wrapped text at the designer width of 334. Example:
            // text that measures 300 pixels tall passes the 250 limit, so the label widens to 450
            // and is measured again, and the form grows to 475 wide with a 435-wide button panel.
            msgBox.lblMessageText.Height = CalcLabelHeight(msgBox.lblMessageText);
            if (msgBox.lblMessageText.Height > 250)
            {
                msgBox.lblMessageText.Width = 450;
                msgBox.lblMessageText.Height = CalcLabelHeight(msgBox.lblMessageText);
                msgBox.Width = 475;
                // Moves the close image to 25 pixels left of the form's Right value, which now
                // reflects the wider form.
                msgBox.pic_Close.Left = msgBox.Right - 25;
                msgBox.pnl_Buttons.Width = 435;
            }

            // Running count passed to AddButton. Buttons are added so that, with the panel flowing
            // right to left, the first one lands rightmost. Example: YesNoCancel adds Cancel, then
            // No, then the blue Yes, which appear as Yes, No, Cancel from left to right.
            int nbuttonsCount = 0;
            if (buttons == MessageBoxFormButtons.OKCancel || buttons == MessageBoxFormButtons.RetryCancel || buttons == MessageBoxFormButtons.YesNoCancel || buttons == MessageBoxFormButtons.RunStopExitCancel || buttons == MessageBoxFormButtons.ContinueCancel)
            {
                nbuttonsCount++;
                // Cancel is added before any other button in every layout that has one, so it
                // always sits at the far right.
                AddButton(msgBox, LocalizationUtility.GetLocalizedMessage("CANCEL"), DialogResult.Cancel, nbuttonsCount, Color.White);
            }

            if (buttons == MessageBoxFormButtons.ContinueCancel)
            {
                nbuttonsCount++;
                // Continue returns OK here, while the UpgradeContinue layout maps the same caption
                // to No; callers must test the result against the layout they asked for.
                AddButton(msgBox, LocalizationUtility.GetLocalizedMessage("CONTINUE"), DialogResult.OK, nbuttonsCount, Color.White);
            }

            if (buttons == MessageBoxFormButtons.YesNo || buttons == MessageBoxFormButtons.YesNoCancel)
            {
                nbuttonsCount++;
                AddButton(msgBox, LocalizationUtility.GetLocalizedMessage("NO"), DialogResult.No, nbuttonsCount, Color.White);

                nbuttonsCount++;
                // The primary choice gets the blue fill; white buttons get blue text and border
                // through SetCustomeButtonBlueThemeStyle.
                AddButton(msgBox, LocalizationUtility.GetLocalizedMessage("YES"), DialogResult.Yes, nbuttonsCount, Color.FromArgb(0, 113, 188));
            }

            if (buttons == MessageBoxFormButtons.LocateLogOpenClose)
            {
                nbuttonsCount++;
                // Close maps to No and View Log to Yes, so this layout's three results are No, Yes
                // and OK for Locate.
                AddButton(msgBox, LocalizationUtility.GetLocalizedMessage("TT_CLOSE"), DialogResult.No, nbuttonsCount, Color.White);
                nbuttonsCount++;
                AddButton(msgBox, LocalizationUtility.GetLocalizedMessage("VIEWLOG"), DialogResult.Yes, nbuttonsCount, Color.FromArgb(0, 113, 188));
                nbuttonsCount++;
                AddButton(msgBox, LocalizationUtility.GetLocalizedMessage("LOCATE"), DialogResult.OK, nbuttonsCount, Color.FromArgb(0, 113, 188));
                // Shows the summary heading and pushes the message down under it. With the
                // designer size the heading sits at y 54 and is 15 tall, so the message moves to y
                // 79; this happens before the button panel is placed, so the panel follows the
                // moved text.
                msgBox.lblBkpSummary.Text = LocalizationUtility.GetLocalizedMessage("REST_OPSUMMARY");
                msgBox.lblBkpSummary.Show();
                msgBox.lblMessageText.Location = new Point(msgBox.lblMessageText.Location.X, msgBox.lblBkpSummary.Location.Y + msgBox.lblBkpSummary.Height + 10);
            }

            if (buttons == MessageBoxFormButtons.LocateClose)
            {
                nbuttonsCount++;
                AddButton(msgBox, LocalizationUtility.GetLocalizedMessage("TT_CLOSE"), DialogResult.No, nbuttonsCount, Color.White);
                nbuttonsCount++;
                AddButton(msgBox, LocalizationUtility.GetLocalizedMessage("LOCATE"), DialogResult.OK, nbuttonsCount, Color.FromArgb(0, 113, 188));
                msgBox.lblBkpSummary.Text = LocalizationUtility.GetLocalizedMessage("REST_OPSUMMARY");
                msgBox.lblBkpSummary.Show();
                msgBox.lblMessageText.Location = new Point(msgBox.lblMessageText.Location.X, msgBox.lblBkpSummary.Location.Y + msgBox.lblBkpSummary.Height + 10);
            }
            if (buttons == MessageBoxFormButtons.LogOpenClose)
            {
                nbuttonsCount++;
                AddButton(msgBox, LocalizationUtility.GetLocalizedMessage("TT_CLOSE"), DialogResult.No, nbuttonsCount, Color.White);
                nbuttonsCount++;
                AddButton(msgBox, LocalizationUtility.GetLocalizedMessage("VIEWLOG"), DialogResult.Yes, nbuttonsCount, Color.FromArgb(0, 113, 188));
                // Same layout as the restore variants, but with the backup summary heading.
                msgBox.lblBkpSummary.Text = LocalizationUtility.GetLocalizedMessage("BKP_OPSUMMARY");
                msgBox.lblBkpSummary.Show();
                msgBox.lblMessageText.Location = new Point(msgBox.lblMessageText.Location.X, msgBox.lblBkpSummary.Location.Y + msgBox.lblBkpSummary.Height + 10);
            }

            // For OKCancel, OK is added after Cancel and so lands to its left.
            if (buttons == MessageBoxFormButtons.OK || buttons == MessageBoxFormButtons.OKCancel)
            {
                nbuttonsCount++;
                AddButton(msgBox, LocalizationUtility.GetLocalizedMessage("OK"), DialogResult.OK, nbuttonsCount, Color.FromArgb(0, 113, 188));
            }
            if (buttons == MessageBoxFormButtons.UpgradeContinue)
            {
                nbuttonsCount++;
                AddButton(msgBox, LocalizationUtility.GetLocalizedMessage("CONTINUE"), DialogResult.No, nbuttonsCount, Color.White);
                nbuttonsCount++;
                AddButton(msgBox, LocalizationUtility.GetLocalizedMessage("UPGRADE"), DialogResult.Yes, nbuttonsCount, Color.FromArgb(0, 113, 188));
            }
            if (buttons == MessageBoxFormButtons.RebootShutdown)
            {
                nbuttonsCount++;
                // These two captions are fixed English text rather than strings looked up through
                // LocalizationUtility.
                AddButton(msgBox, "Shut down", DialogResult.No, nbuttonsCount, Color.White);
                nbuttonsCount++;
                AddButton(msgBox, "Reboot", DialogResult.Yes, nbuttonsCount, Color.FromArgb(0, 113, 188));
                // Only this layout shows the close image; releasing the mouse on it closes the
                // form without a button result, which ShowDialog reports as Cancel.
                msgBox.pic_Close.Visible = true;

            }
            if (buttons == MessageBoxFormButtons.UpgradeClose)
            {
                nbuttonsCount++;
                AddButton(msgBox, LocalizationUtility.GetLocalizedMessage("TT_CLOSE"), DialogResult.No, nbuttonsCount, Color.White);
                nbuttonsCount++;
                AddButton(msgBox, LocalizationUtility.GetLocalizedMessage("UPGRADE"), DialogResult.Yes, nbuttonsCount, Color.FromArgb(0, 113, 188));
            }
            // Uses the restore summary heading with the Close and View Log buttons.
            if (buttons == MessageBoxFormButtons.LogOpenCloseRTO)
            {
                nbuttonsCount++;
                AddButton(msgBox, LocalizationUtility.GetLocalizedMessage("TT_CLOSE"), DialogResult.No, nbuttonsCount, Color.White);
                nbuttonsCount++;
                AddButton(msgBox, LocalizationUtility.GetLocalizedMessage("VIEWLOG"), DialogResult.Yes, nbuttonsCount, Color.FromArgb(0, 113, 188));
                msgBox.lblBkpSummary.Text = LocalizationUtility.GetLocalizedMessage("REST_OPSUMMARY");
                msgBox.lblBkpSummary.Show();
                msgBox.lblMessageText.Location = new Point(msgBox.lblMessageText.Location.X, msgBox.lblBkpSummary.Location.Y + msgBox.lblBkpSummary.Height + 10);
            }
            // Both run captions are localized; they map to No and Yes.
            if (buttons == MessageBoxFormButtons.RunStopExitCancel)
            {
                nbuttonsCount++;
                AddButton(msgBox, LocalizationUtility.GetLocalizedMessage("MSG_STOPANDEXIT"), DialogResult.No, nbuttonsCount, Color.White);
                nbuttonsCount++;
                AddButton(msgBox, LocalizationUtility.GetLocalizedMessage("MSG_RUN"), DialogResult.Yes, nbuttonsCount, Color.FromArgb(0, 113, 188));
            }
            // Places the buttons 15 pixels under the message and ends the form 10 pixels under
            // them. Example: a message at y 67 and 44 tall ends at 111, so the panel top is 126;
            // with a 39-tall panel its bottom is 165 and the form height 175.
            msgBox.pnl_Buttons.Top = msgBox.lblMessageText.Bottom + 15;
            msgBox.Height = msgBox.pnl_Buttons.Bottom + 10;

            // Blocks until a button, the link or the close image ends the dialog; the result is
            // read before Dispose releases the form.
            DialogResult result = msgBox.ShowDialog();
            msgBox.Dispose();
            return result;
        }

        /// <summary>
        /// Shows the message with an embedded link and one OK button. When bLinkContinuous is
        /// false, the link goes on its own line after the text; when it is true, the text is
        /// expected to contain the link already, since the link area is found by searching the
        /// shown text for it.
        /// </summary>
        public static DialogResult Show(string text, string link, bool bLinkContinuous, MessageBoxLinkClickedHandler handler)
        {
            MessageBoxForm msgBox = new MessageBoxForm(handler);
            if (bLinkContinuous)
            {
                msgBox.lblMessageText.Text = string.Format("{0}", text);

            }
            else
            {
                msgBox.lblMessageText.Text = string.Format("{0}\n{1}", text, link);
            }
            // Marks only the first occurrence of link as clickable. Example: text "See help" with
            // link "help" gives start 4 and length 4.
            msgBox.lblMessageText.LinkArea = new LinkArea(msgBox.lblMessageText.Text.IndexOf(link), link.Length);
            // Goes through the older SetMessage path; the button string "Ok" yields one OK button
            // wired to btnOk_Click.
            msgBox.SetMessage(msgBox.lblMessageText.Text, "Ok");
            DialogResult result = msgBox.ShowDialog();
            msgBox.Dispose();
            return result;
        }

        /// <summary>
        /// Outlines and fills a rectangle whose corners are quarter arcs of the given size; any
        /// drawing error is swallowed so painting carries on.
        /// </summary>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                // Shrinks the bounds on every side by the pen width, rounded up, so the stroke
                // stays inside the original rectangle. Example: a 1-pixel pen turns (2, 0, W-3,
                // 48) into (3, 1, W-5, 46).
                int StrokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -StrokeOffset, -StrokeOffset);
                // Changes the caps on the caller's pen, which stays changed after the call.
                DrawPen.StartCap = DrawPen.EndCap = System.Drawing.Drawing2D.LineCap.Round;

                using (GraphicsPath gfxPath = new GraphicsPath())
                using (SolidBrush fillBrush = new SolidBrush(FillColor))
                {
                    // Arcs go clockwise from the top-left corner starting at 180 degrees;
                    // CloseAllFigures joins the last arc back to the first so the path can be
                    // filled.
                    gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                    gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                    gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                    gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                    gfxPath.CloseAllFigures();

                    // Fills before stroking so the outline is drawn on top of the fill.
                    gfx.FillPath(fillBrush, gfxPath);
                    gfx.DrawPath(DrawPen, gfxPath);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Paints the one-pixel outer border that the borderless form lacks, then the light header
        /// band behind the logo and heading; any error is swallowed.
        /// </summary>
        private void MessageBoxForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics graph = e.Graphics;
            try
            {
                using (Pen pen = new Pen(AppColors.POPUP_BORDER))
                {
                    pen.Width = 1;
                    graph.DrawRectangle(pen, new Rectangle(0, 0, Width - 1, Height - 1));
                }

                // The band height follows the logo: 38 plus 10 gives 48 pixels with the designer
                // size. A corner size of 1 makes the corners look square.
                Rectangle fillRectangle = new Rectangle(2, 0, this.Width - 3, pictBoxLogo.Height + 10);
                using (Pen borderPen = new Pen(Color.FromArgb(234, 241, 247)))
                    DrawRoundedRectangle(graph, fillRectangle, 1, borderPen, Color.FromArgb(234, 241, 247));
            }
            catch
            {

            }

        }


        private void MessageBoxForm_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
            }
            catch
            {
            }

        }

        /// <summary>
        /// Measures the label's text wrapped at its current client width with no height limit. The
        /// result is raised to at least one font line and then gets the label's vertical padding
        /// added, so an empty text still gets one line. Returns 0 if measuring throws.
        /// </summary>
        private static int CalcLabelHeight(Label lbl)
        {
            try
            {

                Size size = new Size(lbl.ClientSize.Width, Int32.MaxValue);
                size = TextRenderer.MeasureText(lbl.Text, lbl.Font, size, TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
                int height = size.Height;
                if (height < lbl.Font.Height)
                    height = lbl.Font.Height;
                return height + lbl.Padding.Vertical;
            }
            catch (Exception)
            {
            }
            return 0;
        }

        /// <summary>
        /// Static builder used by Show. It creates a themed button that carries its DialogResult,
        /// adds it to the panel and realigns the panel; any exception is swallowed.
        /// </summary>
        private static void AddButton(MessageBoxForm msgBox, string strBtnCaption, DialogResult dlgResult, int nTotalBtns, Color backColor)
        {
            try
            {
                CustomButton btnNewButton = new CustomButton();

                btnNewButton.Text = strBtnCaption;
                btnNewButton.Font = new Font("Arial", 13.0f, FontStyle.Bold, GraphicsUnit.Pixel);
                btnNewButton.CornerRadius.All = 0;
                btnNewButton.Width = 100;
                btnNewButton.Height = 27;
                SetCustomeButtonBlueThemeStyle(backColor, btnNewButton);
                btnNewButton.DialogResult = dlgResult;
                // AutoSize lets the button grow past 100 by 27 for long captions.
                btnNewButton.AutoSize = true;
                // The click handler copies the button's DialogResult to the form and closes it.
                btnNewButton.Click += new EventHandler(msgBox.btnNewButton_Click);
                msgBox.pnl_Buttons.Controls.Add(btnNewButton);
                // The panel auto-sizes as buttons are added, so its Left is set after each add.
                // Example: a form 369 wide with a 120-wide panel gives Left 229.
                msgBox.pnl_Buttons.Left = msgBox.Width - msgBox.pnl_Buttons.Width - 20;
                // Select is called on any button whose caption is one of the default captions, so
                // a later match replaces an earlier one.
                if (defaultButtons.Contains(btnNewButton.Text))
                {
                    btnNewButton.Select();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// A white back colour yields the outlined style, with blue text and light blue hover,
        /// click and selection colours; any other colour yields the filled style with darker blue
        /// hover and click colours. The check uses Color.Equals, so only Color.White itself, not an
        /// ARGB colour with the same values, picks the outlined style.
        /// </summary>
        private static void SetCustomeButtonBlueThemeStyle(Color backColor, CustomButton btnNewButton)
        {
            btnNewButton.CustomStyle.NormalColor = backColor;
            btnNewButton.CornerRadius.All = 0;
            btnNewButton.BorderThicknes = 1;
            btnNewButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
            btnNewButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
            if (backColor.Equals(Color.White))
            {
                btnNewButton.ForeColor = Color.FromArgb(0, 113, 188);
                btnNewButton.CustomStyle.BorderColor = Color.FromArgb(0, 113, 188);
                btnNewButton.CustomStyle.MouseHoverBorderColor = Color.FromArgb(0, 53, 96);
                btnNewButton.CustomStyle.MouseHoverColor = Color.FromArgb(220, 241, 255);
                btnNewButton.CustomStyle.SelectionColor = Color.FromArgb(220, 241, 255);
                btnNewButton.CustomStyle.ClickColor = Color.FromArgb(169, 214, 244);
                btnNewButton.CustomStyle.ClickBorderColor = Color.FromArgb(0, 73, 122);
                btnNewButton.CustomStyle.MouseHoverColor = Color.FromArgb(220, 241, 255);
                btnNewButton.FlatAppearance.BorderColor = Color.FromArgb(0, 113, 188);
            }
            else
            {
                btnNewButton.CustomStyle.BorderColor = Color.FromArgb(0, 113, 188);
                btnNewButton.CustomStyle.MouseHoverBorderColor = Color.FromArgb(0, 53, 96);
                btnNewButton.CustomStyle.SelectionColor = Color.FromArgb(38, 134, 198);
                btnNewButton.CustomStyle.ClickColor = Color.FromArgb(0, 73, 122);
                btnNewButton.CustomStyle.ClickBorderColor = Color.FromArgb(0, 73, 122);
                btnNewButton.CustomStyle.MouseHoverColor = Color.FromArgb(38, 134, 198);
                btnNewButton.FlatAppearance.BorderColor = Color.FromArgb(0, 113, 188);
            }
        }
        /// <summary>
        /// Instance builder used by SetMessage. It applies the same theme as the static version but
        /// wires a fixed handler chosen by the strClickEvent key; keys without a case get no click
        /// handler from the switch.
        /// </summary>
        private void AddButton(string strBtnCaption, DialogResult dlgResult, int nTotalBtns, string strClickEvent, Color backColor)
        {
            try
            {
                CustomButton btnNewButton = new CustomButton();

                btnNewButton.Text = strBtnCaption;
                btnNewButton.Font = new Font("Arial", 13.0f, FontStyle.Bold, GraphicsUnit.Pixel);

                btnNewButton.DialogResult = dlgResult;
                btnNewButton.AutoSize = true;
                
                SetCustomeButtonBlueThemeStyle(backColor, btnNewButton);

                switch (strClickEvent)
                {
                    case "CancelClick":
                        btnNewButton.Click += new EventHandler(btnCancel_Click);
                        break;
                    case "CloseClick":
                    // Close and No share one handler, and both return No.
                    case "NoClick":
                        btnNewButton.Click += new EventHandler(btnNo_Click);
                        break;
                    case "ViewClick":
                    // View, View Log and Yes all return Yes.
                    case "YesClick":
                        btnNewButton.Click += new EventHandler(btnYes_Click);
                        break;
                    case "OkClick":
                        btnNewButton.Click += new EventHandler(btnOk_Click);
                        break;
                    case "ContinueClick":
                        // Continue returns No on this path, whereas the Show path maps Continue to
                        // OK or No depending on the layout.
                        btnNewButton.Click += new EventHandler(btnContinue_Click);
                        break;
                    case "UpgradeClick":
                        btnNewButton.Click += new EventHandler(btnUpgrade_Click);
                        break;
                    case "AuthenticateClick":
                        btnNewButton.Click += new EventHandler(btnAuthenticate_Click);
                        break;

                }
                this.pnl_Buttons.Controls.Add(btnNewButton);

                if (defaultButtons.Contains(btnNewButton.Text))
                {
                    btnNewButton.Select();
                }
                this.pnl_Buttons.Left = this.Width - pnl_Buttons.Width - 20;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shared by the buttons from the static AddButton: it copies the clicked button's
        /// DialogResult to the form and then closes, so ShowDialog returns that value.
        /// </summary>
        private void btnNewButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (sender is CustomButton)
                {
                    CustomButton btn = sender as CustomButton;
                    this.DialogResult = btn.DialogResult;
                    this.Close();
                }                
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fixed-result handlers wired by the instance AddButton; each sets one DialogResult and
        /// closes, and any exception leaves the form open.
        /// </summary>
        void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch
            {
            }
        }
        void btnNo_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.No;
                this.Close();
            }
            catch
            {
            }
        }
        void btnYes_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Yes;
                this.Close();
            }
            catch
            {
            }
        }
        void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Returns No, the same value the Continue button carries on the SetMessage path.
        /// </summary>
        void btnContinue_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.No;
                this.Close();
            }
            catch
            {
            }
        }
        void btnUpgrade_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Yes;
                this.Close();
            }
            catch
            {
            }
        }
        void btnAuthenticate_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Yes;
                this.Close();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Separate link row under the message, shown by SetMessage when IsLinkVisible is true; its
        /// own text is what a click opens.
        /// </summary>
        internal LinkLabel linkLabel1;
        private PictureBox pictBoxLogo;
        private MessageBoxLinkClickedHandler linkClickHandler = null;
        /// <summary>
        /// Read by SetMessage, so it must be set before that call.
        /// </summary>
        public bool IsLinkVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Older setup path. It sizes the message, places the optional link row and the button
        /// panel, and sets the form height; it then adds a button for each keyword found in
        /// strButtons. Text after the first colon is kept apart as the check box caption.
        /// </summary>
        [Obsolete("This method is obsolete. Use MessageBoxForm.Show instead.", false)]
        public void SetMessage(string strMessage, string strButtons)
        {
            try
            {
                string strPopupButtons = strButtons;
                // Example: "OK,CheckBox:Don't show again" leaves "OK,CheckBox" for keyword
                // matching, while the full string stays in strPopupButtons for the caption.
                if (strButtons.Contains(":")) strButtons = strButtons.Substring(0, strButtons.IndexOf(":"));

                // Message.
                lblMessageText.Text = strMessage;
                lblMessageText.Height = CalcLabelHeight(lblMessageText);
                if (lblMessageText.Height > 250)
                {
                    lblMessageText.Width = 450;
                    lblMessageText.Height = CalcLabelHeight(lblMessageText);
                    this.Width = 475;
                    pic_Close.Left = this.Right - 25;
                    pnl_Buttons.Width = 435;
                }

                // With the link row, the link sits 5 pixels below the message and the buttons go
                // 15 pixels below the link.
                if (IsLinkVisible)
                {
                    linkLabel1.Visible = true;
                    linkLabel1.Location = new Point(lblMessageText.Left, lblMessageText.Bottom + 5);
                    pnl_Buttons.Top = linkLabel1.Bottom + 15;
                }
                else
                {
                    pnl_Buttons.Top = lblMessageText.Bottom + 15;
                }
                // The height is set from the panel position before any button exists; only the
                // check box branch sets it again.
                this.Height = pnl_Buttons.Bottom + 10;

                // Buttons.
                int nbuttonsCount = 0;

                // Keywords are matched as lowercase substrings, and each test is independent, so
                // one string can add several buttons in this fixed order; Cancel comes first and
                // is therefore rightmost. Example: "YesNo" adds No, then Yes to its left.
                if (strButtons.Trim().ToLowerInvariant().Contains("cancel"))
                {
                    nbuttonsCount++;
                    // This fixed English caption is what gets compared with the localized default
                    // captions when choosing the selected button.
                    this.AddButton("Cancel", DialogResult.Cancel, nbuttonsCount, "CancelClick", Color.White);
                }
                if (strButtons.Trim().ToLowerInvariant().Contains("no"))
                {
                    nbuttonsCount++;
                    this.AddButton(LocalizationUtility.GetLocalizedMessage("NO"), DialogResult.No, nbuttonsCount, "NoClick", Color.White);
                }
                if (strButtons.Trim().ToLowerInvariant().Contains("close"))
                {
                    nbuttonsCount++;
                    this.AddButton("Close", DialogResult.No, nbuttonsCount, "CloseClick", Color.White);
                }
                if (strButtons.Trim().ToLowerInvariant().Contains("yes"))
                {
                    nbuttonsCount++;
                    this.AddButton(LocalizationUtility.GetLocalizedMessage("YES"), DialogResult.Yes, nbuttonsCount, "YesClick", Color.FromArgb(0, 113, 188));
                }
                if (strButtons.Trim().ToLowerInvariant().Contains("ok"))
                {
                    nbuttonsCount++;
                    this.AddButton(LocalizationUtility.GetLocalizedMessage("OK"), DialogResult.OK, nbuttonsCount, "OkClick", Color.FromArgb(0, 113, 188));
                }
                if (strButtons.Trim().ToLowerInvariant().Contains("continue"))
                {
                    nbuttonsCount++;
                    this.AddButton("Continue", DialogResult.No, nbuttonsCount, "ContinueClick", Color.FromArgb(0, 113, 188));
                }
                if (strButtons.Trim().ToLowerInvariant().Contains("upgrade"))
                {
                    nbuttonsCount++;
                    this.AddButton("Upgrade", DialogResult.Yes, nbuttonsCount, "UpgradeClick", Color.FromArgb(0, 113, 188));
                }
                if (strButtons.Trim().ToLowerInvariant().Contains("authenticate"))
                {
                    nbuttonsCount++;
                    this.AddButton("Authenticate", DialogResult.Yes, nbuttonsCount, "AuthenticateClick", Color.FromArgb(0, 113, 188));

                }
                if (strButtons.Trim().ToLowerInvariant().Contains("view"))
                {
                    nbuttonsCount++;
                    this.AddButton("View", DialogResult.Yes, nbuttonsCount, "ViewClick", Color.FromArgb(0, 113, 188));
                }
                // Shows the summary heading 3 pixels below the message's top, without setting its
                // text in this branch.
                if (strButtons.Trim().ToLowerInvariant().Contains("logopen"))
                {
                    nbuttonsCount++;
                    this.AddButton("View Log", DialogResult.Yes, nbuttonsCount, "ViewClick", Color.FromArgb(0, 113, 188));
                    this.lblBkpSummary.Location = new Point(lblMessageText.Location.X, lblMessageText.Location.Y + 3);
                    this.lblBkpSummary.Show();
                }
                if (strButtons.Trim().ToLowerInvariant().Contains("locate"))
                {
                    nbuttonsCount++;
                    this.AddButton("Locate", DialogResult.OK, nbuttonsCount, "LocateClick", Color.FromArgb(0, 113, 188));
                    // Fixed English text replaces the heading here, unlike the localized text on
                    // the Show path.
                    this.lblBkpSummary.Text = "Restore operation summary";
                    this.lblBkpSummary.Location = new Point(lblMessageText.Location.X, lblMessageText.Location.Y + 3);
                    this.lblBkpSummary.Show();
                }
                // Example continued: the check box gets "Don't show again", or "CheckBox1" when
                // there is no colon. It sits 1 pixel under the button panel, and the form ends 30
                // pixels below the panel to fit it.
                if (strButtons.Trim().ToLowerInvariant().Contains("checkbox"))
                {
                    string strCheckBox = "";
                    strButtons = strPopupButtons;
                    if (strButtons.Trim().ToLowerInvariant().Contains("checkbox"))
                    {
                        if (strButtons.Contains(":")) strCheckBox = strButtons.Substring(strButtons.IndexOf(':') + 1);
                        else strCheckBox = "CheckBox1";
                    }

                    this.newCheckBox.AutoSize = true;
                    this.newCheckBox.BackColor = Color.Transparent;
                    this.newCheckBox.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((Byte)(0)));
                    this.newCheckBox.Location = new Point(lblMessageText.Left, pnl_Buttons.Bottom + 1);
                    this.newCheckBox.Name = "checkBox1";
                    this.newCheckBox.Size = new Size(85, 19);
                    this.newCheckBox.TabIndex = 3;
                    this.newCheckBox.Text = strCheckBox;
                    this.newCheckBox.UseVisualStyleBackColor = false;
                    
                    this.Controls.Add(this.newCheckBox);
                    this.Height = pnl_Buttons.Bottom + 30;

                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Closes without setting DialogResult, so ShowDialog returns Cancel.
        /// </summary>
        private void pic_Close_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // Cancel.
                Close();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Exceptions are swallowed so the dialog still opens with whatever heading and logo were
        /// set before the failure.
        /// </summary>
        private void MessageBoxForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Load runs when ShowDialog first shows the form; a caption passed to Show is put
                // back over this product name by a handler that Show adds.
                this.lblBriveDorWin.Text = Util.ProductName;
                this.Text = Util.ProductName;
                pictBoxLogo.Image = Properties.Resources.popup_logo;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Hands the link row's whole text to Process.Start; if that throws, Close is skipped and
        /// the form stays open.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(linkLabel1.Text);
                Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only a left click acts: it calls the handler given to the link overload of Show, if
        /// there is one, then closes with no DialogResult, which ShowDialog reports as Cancel.
        /// </summary>
        private void lblMessageText_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if(e.Button == MouseButtons.Left)
            {
                if (linkClickHandler != null)
                {
                    linkClickHandler(e);
                }
                Close();
            }
        }

        /// <summary>
        /// Looks up the localized tooltip text on every hover and assigns it again.
        /// </summary>
        private void pic_Close_MouseHover(object sender, EventArgs e)
        {
            try
            {
                toolTip1.SetToolTip(this.pic_Close, ToolTips.GetLocalizationString("TT_CLOSE"));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disposes the container that holds the image list and tooltip, then lets the base class
        /// dispose the form and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 369 by 218 borderless, top-most, screen-centred form with no taskbar
        /// entry, whose own Paint handler draws the border. The button panel flows right to left,
        /// the message label starts with no link area, and the summary heading, link row, close
        /// image and message icon start hidden. Load, Paint and MouseDown are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MessageBoxForm));
            this.lblBriveDorWin = new Label();
            this.imageList1 = new ImageList(this.components);
            this.pict_MessageIcon = new PictureBox();
            this.pnl_Buttons = new FlowLayoutPanel();
            this.lblMessageText = new LinkLabel();
            this.pic_Close = new PictureBox();
            this.lblBkpSummary = new Label();
            this.linkLabel1 = new LinkLabel();
            this.pictBoxLogo = new PictureBox();
            this.toolTip1 = new ToolTip(this.components);
            ((ISupportInitialize)(this.pict_MessageIcon)).BeginInit();
            ((ISupportInitialize)(this.pic_Close)).BeginInit();
            ((ISupportInitialize)(this.pictBoxLogo)).BeginInit();
            this.SuspendLayout();

            this.lblBriveDorWin.AutoSize = true;
            this.lblBriveDorWin.BackColor = Color.Transparent;
            this.lblBriveDorWin.Font = new Font("Arial", 16F, FontStyle.Bold, GraphicsUnit.Pixel, ((Byte)(0)));
            this.lblBriveDorWin.ForeColor = Color.FromArgb(0, 113, 188);
            this.lblBriveDorWin.Location = new Point(45, 21);
            this.lblBriveDorWin.Name = "lblBriveDorWin";
            this.lblBriveDorWin.Size = new Size(53, 19);
            this.lblBriveDorWin.TabIndex = 77;
            this.lblBriveDorWin.Text = "BriveDor";

            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Error");
            this.imageList1.Images.SetKeyName(1, "Information");
            this.imageList1.Images.SetKeyName(2, "Question");
            this.imageList1.Images.SetKeyName(3, "Warning");

            this.pict_MessageIcon.BackColor = Color.Transparent;
            this.pict_MessageIcon.Location = new Point(285, 12);
            this.pict_MessageIcon.Name = "pict_MessageIcon";
            this.pict_MessageIcon.Size = new Size(28, 28);
            this.pict_MessageIcon.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pict_MessageIcon.TabIndex = 76;
            this.pict_MessageIcon.TabStop = false;
            this.pict_MessageIcon.Visible = false;

            this.pnl_Buttons.AutoSize = true;
            this.pnl_Buttons.BackColor = Color.Transparent;
            this.pnl_Buttons.FlowDirection = FlowDirection.RightToLeft;
            this.pnl_Buttons.Location = new Point(248, 159);
            this.pnl_Buttons.Name = "pnl_Buttons";
            this.pnl_Buttons.Size = new Size(65, 39);
            this.pnl_Buttons.TabIndex = 75;

            this.lblMessageText.BackColor = Color.Transparent;
            this.lblMessageText.ForeColor = Color.Black;
            this.lblMessageText.LinkArea = new LinkArea(0, 0);
            this.lblMessageText.Location = new Point(16, 67);
            this.lblMessageText.Name = "lblMessageText";
            this.lblMessageText.Size = new Size(334, 44);
            this.lblMessageText.TabIndex = 74;
            this.lblMessageText.Text = "Message";
            this.lblMessageText.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lblMessageText_LinkClicked);

            this.pic_Close.BackColor = Color.Transparent;
            this.pic_Close.Image = ((Image)(resources.GetObject("pic_Close.Image")));
            this.pic_Close.Location = new Point(348, 12);
            this.pic_Close.Name = "pic_Close";
            this.pic_Close.Size = new Size(9, 10);
            this.pic_Close.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pic_Close.TabIndex = 73;
            this.pic_Close.TabStop = false;
            this.pic_Close.Visible = false;
            this.pic_Close.MouseHover += new EventHandler(this.pic_Close_MouseHover);
            this.pic_Close.MouseUp += new MouseEventHandler(this.pic_Close_MouseUp);

            this.lblBkpSummary.AutoSize = true;
            this.lblBkpSummary.BackColor = Color.Transparent;
            this.lblBkpSummary.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Pixel, ((Byte)(0)));
            this.lblBkpSummary.ForeColor = Color.Black;
            this.lblBkpSummary.Location = new Point(16, 54);
            this.lblBkpSummary.Name = "lblBkpSummary";
            this.lblBkpSummary.Size = new Size(169, 15);
            this.lblBkpSummary.TabIndex = 79;
            this.lblBkpSummary.Text = "Interactive backup summary";
            this.lblBkpSummary.Visible = false;

            this.linkLabel1.Location = new Point(19, 117);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(312, 38);
            this.linkLabel1.TabIndex = 80;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "linkLabel1";
            this.linkLabel1.Visible = false;
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);

            this.pictBoxLogo.BackColor = Color.FromArgb(234, 241, 247);
            this.pictBoxLogo.Image = ((Image)(resources.GetObject("pictBoxLogo.Image")));
            this.pictBoxLogo.Location = new Point(12, 8);
            this.pictBoxLogo.Name = "pictBoxLogo";
            this.pictBoxLogo.Size = new Size(30, 38);
            this.pictBoxLogo.TabIndex = 81;
            this.pictBoxLogo.TabStop = false;

            this.toolTip1.AutomaticDelay = 300;
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 300;
            this.toolTip1.ReshowDelay = 60;
            this.toolTip1.ShowAlways = true;

            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = Color.FromArgb(239, 243, 250);
            this.ClientSize = new Size(369, 218);
            this.ControlBox = false;
            this.Controls.Add(this.pictBoxLogo);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.lblBkpSummary);
            this.Controls.Add(this.lblBriveDorWin);
            this.Controls.Add(this.pict_MessageIcon);
            this.Controls.Add(this.pnl_Buttons);
            this.Controls.Add(this.lblMessageText);
            this.Controls.Add(this.pic_Close);
            this.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((Byte)(0)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBoxForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Load += new EventHandler(this.MessageBoxForm_Load);
            this.Paint += new PaintEventHandler(this.MessageBoxForm_Paint);
            this.MouseDown += new MouseEventHandler(this.MessageBoxForm_MouseDown);
            ((ISupportInitialize)(this.pict_MessageIcon)).EndInit();
            ((ISupportInitialize)(this.pic_Close)).EndInit();
            ((ISupportInitialize)(this.pictBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
