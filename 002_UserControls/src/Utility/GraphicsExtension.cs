/*
 * Builds GDI+ outlines for rounded rectangles with a separate radius per corner, and for capsules.
 * Draws or fills the rounded rectangles as Graphics extension methods. The int overloads convert
 * to float and forward to the float versions. Those versions build the path, switch to
 * anti-aliasing for a single DrawPath or FillPath call, put back the earlier smoothing mode and
 * dispose the path. Radius checks happen while the path is built, so an oversized radius throws
 * before anything is painted.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace UserControls.Utility
{
    public static class GraphicsExtension
    {
        /// <summary>
        /// Traces the outline clockwise from the top-left corner. Each corner adds either a quarter
        /// arc (diameter = 2 × radius) or a zero-length line at the square corner. GDI+ joins
        /// consecutive segments with straight lines, which produces the four sides. A radius equal
        /// to or larger than the shorter side throws; for a 100×40 rectangle, radii up to 39 pass.
        /// </summary>
        private static GraphicsPath GenerateRoundedRectangle(this Graphics graphics, RectangleF rectangle, CornerRadius radius)
        {
            float diameter;
            GraphicsPath path = new GraphicsPath();
            if (radius.TopLeft >= Math.Min(rectangle.Width, rectangle.Height)
                || radius.TopRight >= Math.Min(rectangle.Width, rectangle.Height)
                || radius.BottomRight >= Math.Min(rectangle.Width, rectangle.Height)
                || radius.BottomLeft >= Math.Min(rectangle.Width, rectangle.Height))
                throw new Exception("Corner radius shouldnot be greater than height or width of the control");
            RectangleF arc;
            if (radius.TopLeft > 0)
            {
                // Radius 10 gives a 20×20 arc box at the rectangle's origin. Sweeping 90° from
                // 180° runs from the left edge up to the top edge.
                diameter = radius.TopLeft * 2;
                arc = new RectangleF(rectangle.Location, new SizeF(diameter, diameter));
                path.AddArc(arc, 180, 90);
            }
            else
            {
                // The zero-length line anchors the exact corner point, so the joining segments
                // meet at a sharp corner.
                path.AddLine(rectangle.Location, rectangle.Location);
            }

            if (radius.TopRight > 0)
            {
                diameter = radius.TopRight * 2;
                arc = new RectangleF(new PointF(rectangle.Right - diameter, rectangle.Top), new SizeF(diameter, diameter));
                // Sweeping from 270° to 360° turns from the top edge down onto the right side.
                path.AddArc(arc, 270, 90);
            }
            else
            {
                path.AddLine(new PointF(rectangle.Right, rectangle.Top), new PointF(rectangle.Right, rectangle.Top));
            }

            if (radius.BottomRight > 0)
            {
                diameter = radius.BottomRight * 2;
                arc = new RectangleF(new PointF(rectangle.Right - diameter, rectangle.Bottom - diameter), new SizeF(diameter, diameter));
                // Sweeping from 0° to 90° turns from the right side onto the bottom edge.
                path.AddArc(arc, 0, 90);
            }
            else
            {
                path.AddLine(new PointF(rectangle.Right, rectangle.Bottom), new PointF(rectangle.Right, rectangle.Bottom));
            }

            if (radius.BottomLeft > 0)
            {
                diameter = radius.BottomLeft * 2;
                arc = new RectangleF(new PointF(rectangle.Left, rectangle.Bottom - diameter), new SizeF(diameter, diameter));
                // Sweeping from 90° to 180° turns from the bottom edge up onto the left side.
                path.AddArc(arc, 90, 90);
            }
            else
            {
                // The square corner is kept as a point; CloseFigure draws the left side back to
                // the start of the path.
                path.AddLine(new PointF(rectangle.Left, rectangle.Bottom), new PointF(rectangle.Left, rectangle.Bottom));
            }

            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Builds a stadium shape from two half circles whose diameter is the shorter side, placed
        /// at the two ends of the longer side. For a 100×30 rectangle, the arc boxes are 30 wide at
        /// x = 0 and x = 70, and GDI+ joins them with the straight top and bottom edges. A square
        /// becomes a plain ellipse. An exception while adding arcs falls back to an ellipse over
        /// the whole rectangle.
        /// </summary>
        private static GraphicsPath GenerateCapsule(this Graphics graphics, RectangleF baseRect)
        {
            float diameter;
            RectangleF arc;
            GraphicsPath path = new GraphicsPath();
            try
            {
                if (baseRect.Width > baseRect.Height)
                {
                    diameter = baseRect.Height;
                    SizeF sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    // Starting at 90° and sweeping 180° draws the left half circle from the bottom
                    // up to the top.
                    path.AddArc(arc, 90, 180);

                    arc.X = baseRect.Right - diameter;
                    // The same arc box is moved to the right end; sweeping from 270° draws the
                    // right half from the top down to the bottom.
                    path.AddArc(arc, 270, 180);
                }
                else if (baseRect.Width < baseRect.Height)
                {
                    diameter = baseRect.Width;
                    SizeF sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    // For a tall rectangle, sweeping from 180° to 360° draws the top half circle
                    // from left to right.
                    path.AddArc(arc, 180, 180);

                    arc.Y = baseRect.Bottom - diameter;
                    // Sweeping from 0° to 180° draws the bottom half circle from right to left,
                    // and the figure then closes up the left side.
                    path.AddArc(arc, 0, 180);
                }
                else path.AddEllipse(baseRect);
            }
            catch
            {
                path.AddEllipse(baseRect);
            }
            finally
            {
                // Runs on every path, including the ellipse fallback, so the figure is always
                // closed.
                path.CloseFigure();
            }
            return path;

        }

        /// <summary>
        /// Anti-aliasing is turned on only for this DrawPath, and the caller's earlier
        /// SmoothingMode is restored afterwards. Exceptions from the radius check pass to the
        /// caller before anything is drawn.
        /// </summary>
        public static void DrawRoundedRectangle(this Graphics graphics, Pen pen, float x, float y, float width, float height, CornerRadius radius)
        {
            RectangleF rectangle = new RectangleF(x, y, width, height);
            using (GraphicsPath path = GenerateRoundedRectangle(graphics, rectangle, radius))
            {
                SmoothingMode oldMode = graphics.SmoothingMode;
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.DrawPath(pen, path);
                graphics.SmoothingMode = oldMode;
            }
        }

        public static void DrawRoundedRectangle(this Graphics graphics, Pen pen, int x, int y, int width, int height, CornerRadius radius)
        {
            DrawRoundedRectangle(graphics, pen, Convert.ToSingle(x), Convert.ToSingle(y), Convert.ToSingle(width), Convert.ToSingle(height), radius);
        }

        /// <summary>
        /// The x and y arguments are overwritten by location, so only width and height from those
        /// four values shape the result.
        /// </summary>
        private static void FillRoundedRectangle(this Graphics graphics, Brush brush, float x, float y, float width, float height, Point location, CornerRadius radius)
        {
            RectangleF rectangle = new RectangleF(x, y, width, height);
            rectangle.Location = location;
            using (GraphicsPath path = GenerateRoundedRectangle(graphics, rectangle, radius))
            {
                SmoothingMode oldMode = graphics.SmoothingMode;
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.FillPath(brush, path);
                graphics.SmoothingMode = oldMode;
            }
        }

        public static void FillRoundedRectangle(this Graphics graphics, Brush brush, int x, int y, int width, int height, Point location, CornerRadius radius)
        {
            FillRoundedRectangle(graphics, brush, Convert.ToSingle(x), Convert.ToSingle(y), Convert.ToSingle(width), Convert.ToSingle(height), location, radius);
        }

        /// <summary>
        /// Only the size of bounds is used; location places the shape. The inner method restores
        /// the mode it finds, which is already AntiAlias, so the Graphics is left anti-aliased
        /// after this call.
        /// </summary>
        public static void FillRoundedRectangle(this Graphics graphics, Brush brush, Rectangle bounds, Point location, CornerRadius radius)
        {
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            GraphicsExtension.FillRoundedRectangle(graphics, brush, Convert.ToSingle(0), Convert.ToSingle(0), Convert.ToSingle(bounds.Width), Convert.ToSingle(bounds.Height), location, radius);
        }
    }
}
