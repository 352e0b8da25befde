/*
 * Draws a flat Button subclass with rounded corners on top of a copy of its parent's own painting,
 * so the corners and any transparent colour show what lies behind the button. The event overrides
 * only record an interaction state in a private field. OnPaint reads that state and the
 * CustomStyle colours to choose a fill brush and a border pen, fills the shape in one colour or as
 * two segments, and then draws the text, shortened with an ellipsis and optionally beside an
 * image. The style, image and corner settings are plain objects that the designer shows as
 * expandable properties. Only OnMouseUp and OnEnabledChanged call Invalidate; the other handlers
 * just change the state that the next paint reads.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using UserControls.Utility;
using System.ComponentModel;

namespace UserControls 
{
    /// <summary>
    /// Mutable static palette. The constructor copies the Default_ values into a new style for each
    /// button, because Color is a value type, so changing a field here later affects only buttons
    /// created afterwards.
    /// </summary>
    public class CustomButtonColor
    {
        public static Color Default_Normal = Color.FromArgb(22, 144, 196);
        public static Color Default_Selection = Color.FromArgb(15, 119, 177);
        public static Color Default_MouseHoverBorder = Color.FromArgb(0, 53, 96);
        public static Color Default_Click = Color.FromArgb(9, 114, 159);
        public static Color Default_ClickBorder = Color.FromArgb(219, 208, 121);
        public static Color Default_MouseHoverColor = Color.FromArgb(38, 134, 198);

        public static Color Upgrade_Normal = Color.FromArgb(243, 95, 92);
        public static Color Upgrade_Selection = Color.FromArgb(243, 95, 92);
        public static Color Upgrade_MouseOverBorder = Color.FromArgb(234, 183, 28);
        public static Color Upgrade_Click = Color.FromArgb(214, 76, 73);

        public static Color ChangeBkpSet_Normal = Color.FromArgb(83, 145, 194);
    }
    /// <summary>
    /// Colour settings that OnPaint reads on every paint. With HasMultiColor set, Color1 fills from
    /// x 0 to EndPoint1, and Color2 fills from EndPoint1 for EndPoint2 pixels, or to the right edge
    /// when EndPoint2 is 0. BorderColor, Color1 and Color2 are not set by the button's constructor,
    /// so they stay Color.Empty, whose alpha is zero.
    /// </summary>
    public class CustomButtonStyle
    {
        public Color NormalColor { get; set; }
        public Color MouseHoverBorderColor { get; set; }
        public Color ClickColor { get; set; }
        public Color SelectionColor { get; set; }
        public bool HasMultiColor { get; set; }
        public Color Color1 { get; set; }
        public int EndPoint1 { get; set; }
        public Color Color2 { get; set; }
        public int EndPoint2 { get; set; }
        public Color ClickBorderColor { get; set; }
        public Color BorderColor { get; set; }
        public Color MouseHoverColor { get; set; }
    }
    /// <summary>
    /// Read only when ShowImage is true. OnPaint then draws Image scaled to ImageSize and places it
    /// using Padding.Left, Top and Right.
    /// </summary>
    public class ImageButtonStyle
    {
        public bool ShowImage { get; set; }
        public Size ImageSize { get; set; }
        public Padding Padding { get; set; }
    }
    public class CustomButton : Button
    {
        /// <summary>
        /// Cached fill colour for the Normal state, filled in from CustomStyle.NormalColor only
        /// while it is still default. Select sets it to SelectionColor, so a later Normal paint
        /// keeps the selection colour until a Leave paint resets it.
        /// </summary>
        public Color normalColor;
        /// <summary>
        /// Written by the event overrides and read only in OnPaint.
        /// </summary>
        private EventType enmEventType = EventType.Normal;
        /// <summary>
        /// Created fresh in every OnPaint and disposed and nulled in its finally block.
        /// DrawRoundedRectangle reads this field directly.
        /// </summary>
        private Pen myPen = null;
        private Brush brush = null;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The text that is actually drawn, possibly shortened; Text itself is never changed.
        /// </summary>
        private string buttonText = string.Empty;

        private ToolTip toolTip;
        /// <summary>
        /// Copies of Color1 and Color2 made on each paint, so the fixed hover colours written over
        /// them never carry into the next paint.
        /// </summary>
        private Color color1;
        private Color color2;

        /// <summary>
        /// Inset applied on each side of the single-colour fill, so the fill shrinks by twice this
        /// value in width and height.
        /// </summary>
        private int borderThicknes;

        /// <summary>
        /// Custom button Constructor.
        /// </summary>
        public CustomButton()
        {
            // If any step throws, the rest are skipped without error, which can leave the style,
            // tooltip or corner radius unset.
            try
            {
                DoubleBuffered = true;
                AutoSize = false;
                BackColor = Color.Transparent;
                ForeColor = Color.White;
                // A zero border and transparent mouse colours stop the base Button from adding its
                // own border or hover shading.
                FlatAppearance.BorderSize = 0;
                FlatAppearance.MouseDownBackColor = Color.Transparent;
                FlatAppearance.MouseOverBackColor = Color.Transparent;
                this.FlatStyle = FlatStyle.Flat;
                // BorderColor, Color1 and Color2 are left empty here.
                CustomStyle = new CustomButtonStyle
                                  {
                                      NormalColor = CustomButtonColor.Default_Normal,
                                      ClickColor = CustomButtonColor.Default_Click,
                                      MouseHoverBorderColor = CustomButtonColor.Default_MouseHoverBorder,
                                      SelectionColor = CustomButtonColor.Default_Selection,
                                      ClickBorderColor = CustomButtonColor.Default_ClickBorder,
                                      MouseHoverColor = CustomButtonColor.Default_MouseHoverColor,
                                  };
                toolTip = new ToolTip();
                // The ToolTip is not tied to a container, so it is released when the button is
                // disposed.
                Disposed += (sender, e) => toolTip.Dispose();
                // Each text change clears the tooltip. OnPaint sets it again when the new text is
                // too wide and HasToolTip is false.
                TextChanged += new EventHandler(CustomButton_TextChanged);
                ImageStyle = new ImageButtonStyle { ShowImage = false };
                CornerRadius = new CornerRadius { All = 4 };

            }
            catch (Exception) { ;}

        }

        void CustomButton_TextChanged(object sender, EventArgs e)
        {
            toolTip.SetToolTip(this, string.Empty);
        }

        /// <summary>
        /// Content serialization writes the object's own properties into designer code, and
        /// ExpandableObjectConverter lets the property grid expand them.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public CustomButtonStyle CustomStyle { get; set; }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ImageButtonStyle ImageStyle { get; set; }

        /// <summary>
        /// When true, the tooltip comes only from ToolTipText. When false, OnPaint sets the full
        /// Text as the tooltip whenever it does not fit.
        /// </summary>
        [DefaultValue(false)]
        public bool HasToolTip { get; set; }
        
        /// <summary>
        /// Shifts the border fill and main fill apart to give an offset edge; see OnPaint.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowShadow { get; set; }

        /// <summary>
        /// Write-only property. A value is ignored unless HasToolTip was set to true first and the
        /// value is not empty, so the order of assignment matters.
        /// </summary>
        public string ToolTipText
        {
            set
            {
                if (HasToolTip && !string.IsNullOrEmpty(value))
                    toolTip.SetToolTip(this, value);
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public CornerRadius CornerRadius { get; set; }

        /// <summary>
        /// Get or set the thickness of the control border.
        /// </summary>
        public int BorderThicknes
        {
            get { return borderThicknes; }
            set
            {
                // There is no range check here. FillRoundedRectangle subtracts twice this value
                // from the width and the height.
                borderThicknes = value;
            }
        }

        /// <summary>
        /// Two-segment fill only while Enabled, otherwise one inset shape. Example: width 100,
        /// EndPoint1 30, EndPoint2 0 gives a left part from 0 to 30 with left corners and a right
        /// part from x 30, 70 wide, with right corners. In single mode, thickness 2 on 100x30 at
        /// (0,0) gives a fill at (2,2) sized 96x26.
        /// </summary>
        private void FillRoundedRectangle(Graphics gfx, Rectangle Bounds, Pen DrawPen, Brush fillBrush)
        {
            try
            {
                if (CustomStyle.HasMultiColor && Enabled)
                {
                    // The left segment keeps only the left corners, so the join between the two
                    // segments stays square.
                    CornerRadius cornerRad = new CornerRadius {TopLeft = CornerRadius.TopLeft, BottomLeft = CornerRadius.BottomLeft,
                                                               BottomRight = 0, TopRight = 0};

                    using (SolidBrush brush1 = new SolidBrush(color1))
                        GraphicsExtension.FillRoundedRectangle(gfx, brush1, 0, 0, CustomStyle.EndPoint1, Bounds.Height, Bounds.Location, cornerRad);

                    // cornerRad is the separate object created above, so switching it to the right
                    // corners leaves the button's CornerRadius unchanged.
                    cornerRad.BottomLeft = cornerRad.TopLeft = 0;
                    cornerRad.TopRight = CornerRadius.TopRight; cornerRad.BottomRight = CornerRadius.BottomRight;
                    var width = CustomStyle.EndPoint2;
                    // An EndPoint2 of 0 means the second segment runs to the right edge.
                    if(CustomStyle.EndPoint2 == 0) width = Bounds.Width - CustomStyle.EndPoint1;
                    var location = new Point(Bounds.Location.X + CustomStyle.EndPoint1, Bounds.Location.Y);
                    using (SolidBrush brush2 = new SolidBrush(color2))
                        GraphicsExtension.FillRoundedRectangle(gfx, brush2, CustomStyle.EndPoint1, 0, width,
                                                               Bounds.Height,
                                                               location, cornerRad);
                }
                else
                {
                    // Bounds is a Rectangle passed by value, so moving it here affects only this
                    // call.
                    Bounds.Location = new Point(Bounds.Location.X + borderThicknes, Bounds.Location.Y + borderThicknes);
                    GraphicsExtension.FillRoundedRectangle(gfx, fillBrush, 0, 0, Bounds.Width - (borderThicknes * 2),
                                                           Bounds.Height - (borderThicknes * 2),
                                                           Bounds.Location, CornerRadius);
                   
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Fills the given bounds with the brush of the myPen field rather than the DrawPen
        /// argument. The border colour shows only where the later main fill does not cover it,
        /// which with no shadow means a rim of borderThicknes pixels.
        /// </summary>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, Pen DrawPen, Color FillColor)
        {
            try
            {
                using (Brush penBrush = myPen.Brush)
                    GraphicsExtension.FillRoundedRectangle(gfx,penBrush, Bounds,
                        new Point(1, 1), CornerRadius);
            }
            catch
            { }
        }


        /// <summary>
        /// With no parent, falls back to the base Button paint. Otherwise it copies the parent's
        /// background, then draws the fill, then the text and image.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            try
            {
                /* Support to set parent color for transparent. (Start) */
                if (Parent == null) { base.OnPaint(pe); return; }

                // The container keeps the translation below from affecting later drawing. For a
                // button at (50,20), the clip (0,0,100,30) becomes (50,20,100,30) in parent
                // coordinates, and the translate maps that parent point back to the button's
                // (0,0).
                GraphicsContainer g = pe.Graphics.BeginContainer();
                pe.Graphics.TranslateTransform(-this.Left, -this.Top);

                Rectangle rect = pe.ClipRectangle;
                rect.Offset(this.Left, this.Top);

                PaintEventArgs e = new PaintEventArgs(pe.Graphics, rect);
                InvokePaintBackground(Parent, e);
                InvokePaint(Parent, e);

                e.Graphics.EndContainer(g);
                /* Support to set parent color for transparent. (End) */


                Rectangle outerBounds, fillRectBounds;
                outerBounds = new Rectangle(0, 0, this.Width, this.Height);
                // A one-pixel inset for the border fill; outerBounds covers the whole control for
                // the main fill.
                fillRectBounds = new Rectangle(1, 1, this.Width - 2, this.Height - 2);
                // The border colour used in Normal, Leave and Select. Hover, Enter, Click and
                // Disable replace this pen.
                myPen = new Pen(CustomStyle.BorderColor);

                color1 = CustomStyle.Color1;
                color2 = CustomStyle.Color2;

                switch (enmEventType)
                {
                    case EventType.Normal:
                        if (normalColor == default(Color)) { normalColor = CustomStyle.NormalColor; }
                        brush = new SolidBrush(normalColor);
                        break;
                    case EventType.Hover:
                    case EventType.Enter:
                        if (normalColor == default(Color)) { normalColor = CustomStyle.NormalColor; }
                        // This first brush is replaced below, so the final hover fill is
                        // MouseHoverColor.
                        brush = new SolidBrush(CustomStyle.SelectionColor);
                        myPen.Dispose();
                        myPen = new Pen(CustomStyle.MouseHoverBorderColor);
                        // Fixed hover colours for the two-segment fill, not taken from the style.
                        color1 = Color.FromArgb(9, 67, 95);
                        color2 = Color.FromArgb(14, 116, 175);
                        outerBounds = new Rectangle(0, 0, this.Width, this.Height);
                        outerBounds.Location = new Point(0, 0);
                        brush.Dispose();
                        brush = new SolidBrush(CustomStyle.MouseHoverColor);
                        Cursor = Cursors.Hand;
                        break;
                    case EventType.Leave:
                        // Leaving focus drops any cached selection colour back to NormalColor.
                        normalColor = CustomStyle.NormalColor;
                        brush = new SolidBrush(normalColor);
                        break;
                    case EventType.Click:
                        brush = new SolidBrush(CustomStyle.ClickColor); ;
                        myPen.Dispose();
                        myPen = new Pen(CustomStyle.ClickBorderColor);
                        outerBounds = new Rectangle(0, 0, this.Width, this.Height);
                        outerBounds.Location = new Point(0, 0);
                        break;
                    case EventType.Disable:
                            // Fill and pen share one fixed colour, so a disabled button shows no
                            // border contrast. FillRoundedRectangle also skips the two-segment
                            // path while disabled.
                            ForeColor = Color.White;
                            brush = new SolidBrush(Color.FromArgb(220, 220, 220));
                            myPen.Dispose();
                            myPen = new Pen(Color.FromArgb(220, 220, 220));
                        break;
                    case EventType.Select:
                        // Also stored as the cached colour; see normalColor.
                        normalColor = CustomStyle.SelectionColor;
                        brush = new SolidBrush(normalColor);
                        break;
                }
                // Example for 100x30 with ShowShadow: the border fill covers (0,1) sized 98x28,
                // and the main fill starts at (2,1) sized 98x29 before the borderThicknes inset.
                if (ShowShadow)
                {
                    fillRectBounds.Location = new Point(0, 1);
                    DrawRoundedRectangle(pe.Graphics, fillRectBounds, myPen, Color.Transparent);
                    outerBounds.Location = new Point(2, 1);
                    outerBounds.Height -= 1;
                    outerBounds.Width -= 2;
                    FillRoundedRectangle(pe.Graphics, outerBounds, myPen, brush);
                }
                else
                {
                    DrawRoundedRectangle(pe.Graphics, fillRectBounds, myPen, Color.Transparent);
                    FillRoundedRectangle(pe.Graphics, outerBounds, myPen, brush);
                }

                //Font Bounds..
                Rectangle textBounds = this.ClientRectangle;
                TextFormatFlags flags = TextFormatFlags.SingleLine | TextFormatFlags.WordBreak;
                // BottomCenter and MiddleLeft get their own flags; every other alignment is
                // centred both ways. MiddleLeft keeps a 10-pixel left margin.
                if (TextAlign == ContentAlignment.BottomCenter)
                    flags |= TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                else if (TextAlign == ContentAlignment.MiddleLeft)
                {
                    flags |= TextFormatFlags.VerticalCenter;
                    textBounds.X = 10;
                    textBounds.Width = textBounds.Width - 10;
                }
                else
                    flags |= TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;

                buttonText = Text;
                // The tooltip check measures the full Text, before any shortening.
                Size textSize = TextRenderer.MeasureText(Text, Font);
                if (textSize.Width > this.ClientRectangle.Width)
                {
                    if (!HasToolTip)
                        toolTip.SetToolTip(this, Text);
                }
                // Drops one character at a time until the text fits, then swaps the last three
                // kept characters for "...". Example: if "Backup sett" is the longest prefix that
                // fits, the result is "Backup s...". textSize then holds the fitted prefix's size,
                // which the MiddleLeft image branch uses for vertical centring.
                textSize = TextRenderer.MeasureText(buttonText, Font);
                if (textSize.Width > this.ClientRectangle.Width)
                {
                    while(textSize.Width > this.ClientRectangle.Width)
                    {
                        buttonText = buttonText.Substring(0, buttonText.Length - 1);
                        textSize = TextRenderer.MeasureText(buttonText, Font);
                    }
                    // With fewer than three characters left the ellipsis alone is drawn.
                    buttonText = buttonText.Substring(0, Math.Max(0, buttonText.Length - 3)) + "...";
                }
                // Example for MiddleLeft with a 16x16 image, Padding.Right 8 and height 30 with
                // text 15 high: the text starts at x 24 and y 15 − 7 = 8.
                if (ImageStyle.ShowImage)
                {
                    if (ImageAlign == ContentAlignment.MiddleLeft)
                    {
                        
                        pe.Graphics.DrawImage(Image, ImageStyle.Padding.Left, ImageStyle.Padding.Top,
                                              ImageStyle.ImageSize.Width, ImageStyle.ImageSize.Height);
                        TextRenderer.DrawText(pe.Graphics, buttonText, Font,
                              new Point(ImageStyle.ImageSize.Width + ImageStyle.Padding.Right, (textBounds.Height / 2) - (textSize.Height / 2)), ForeColor);
                    }
                    else if (ImageAlign == ContentAlignment.MiddleRight)
                    {
                        // Example: width 100, Padding.Right 8 and a 16-pixel image put the image
                        // at x 76.
                        pe.Graphics.DrawImage(Image,
                                              this.Width - (ImageStyle.Padding.Right + ImageStyle.ImageSize.Width),
                                              ImageStyle.Padding.Top,
                                              ImageStyle.ImageSize.Width, ImageStyle.ImageSize.Height);

                        TextRenderer.DrawText(pe.Graphics, buttonText, Font,
                                            textBounds, ForeColor, flags);
                    }
                    else
                    {
                        // Any other alignment centres the image horizontally.
                        pe.Graphics.DrawImage(Image, (this.Width - ImageStyle.ImageSize.Width) / 2, ImageStyle.Padding.Top,
                                              ImageStyle.ImageSize.Width, ImageStyle.ImageSize.Height);

                        TextRenderer.DrawText(pe.Graphics, buttonText, Font,
                                            textBounds, ForeColor, flags);
                    }
                }
                else
                    TextRenderer.DrawText(pe.Graphics, buttonText, Font,
                                          textBounds, ForeColor, flags);
            }
            catch
            { }
            finally
            {
                // Pen and brush are made fresh on every paint and released here so GDI handles do
                // not pile up, also when the paint fails part way.
                if(myPen != null) myPen.Dispose();
                // Nulling the fields makes sure the next paint starts without stale objects,
                // because DrawRoundedRectangle reads myPen from the field.
                if (brush != null) brush.Dispose();
                myPen = null;
                brush = null;
            }
        }

        /// <summary>
        /// Sets Hover even while disabled. No Invalidate is made here.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            try
            {
                base.OnMouseEnter(e);
                enmEventType = EventType.Hover;
            }
            catch
            { }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            try
            {

                base.OnMouseLeave(e);
                // The Enabled check keeps a disabled button in Disable, for example when the mouse
                // leaves it.
                if (this.Enabled) enmEventType = EventType.Normal;
            }
            catch
            { }
        }

        /// <summary>
        /// The pressed look lasts until OnMouseUp, which resets the state and repaints.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            try
            {
                base.OnMouseDown(mevent);
                enmEventType = EventType.Click;
            }
            catch (Exception) { }
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            try
            {
                base.OnMouseUp(mevent);
                if (this.Enabled) enmEventType = EventType.Normal;
                Invalidate();
            }
            catch
            { }


        }

        /// <summary>
        /// Enter shares the hover look in OnPaint.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            try
            {
                base.OnEnter(e);
                enmEventType = EventType.Enter;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets Normal, not Leave. The Leave state comes from OnLostFocus, which WinForms raises
        /// after Leave, so the final state after losing focus is Leave.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            try
            {
                base.OnLeave(e);
                if (this.Enabled) enmEventType = EventType.Normal;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Disabling selects the Disable look. Re-enabling returns to Normal but keeps the white
        /// ForeColor set by the Disable paint, except when ClickColor equals the one value tested
        /// below, which sets a fixed ForeColor. DoEvents processes pending messages so the
        /// invalidated button repaints at once.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            try
            {
                base.OnEnabledChanged(e);
                if (!this.Enabled) enmEventType = EventType.Disable;
                else
                {
                    enmEventType = EventType.Normal;
                    if (CustomStyle.ClickColor == Color.FromArgb(169, 214, 244))
                    {
                        this.ForeColor = Color.FromArgb(0, 113, 188);
                    }
                }
                Invalidate();
                Application.DoEvents();
            }
            catch (Exception) { }

        }

        /// <summary>
        /// WinForms raises GotFocus after Enter, so a focused button ends up in Select rather than
        /// Enter.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            enmEventType = EventType.Select;
        }

        /// <summary>
        /// Neither key handler invalidates; the new state shows on the next repaint.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs kevent)
        {
            base.OnKeyUp(kevent);
            if (this.Enabled) enmEventType = EventType.Normal;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            enmEventType = EventType.Leave;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            enmEventType = EventType.Click;
        }

        /// <summary>
        /// Creates a component container and a ToolTip owned by it and assigns them to components
        /// and toolTip. The constructor builds its own ToolTip instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // CustomButton
            // 
            this.ResumeLayout(false);

        }
        /// <summary>
        /// The interaction states that OnPaint switches on to choose its colours.
        /// </summary>
        private enum EventType
        {
            Normal,
            Hover,
            Enter,
            Leave,
            Click,
            Disable,
            Select,
        }
        
    }
}
