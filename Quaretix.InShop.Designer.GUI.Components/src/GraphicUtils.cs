using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Drawing helpers shared by the controls: text extent and rounded rectangles.
    /// </summary>
    public static class GraphicUtils
    {
        /// <summary>
        /// Size of the text drawn with the font, without the padding GDI adds around it.
        /// </summary>
        public static Size GetTextExtentPoint(string text, Graphics g, Font font)
        {
            if (String.IsNullOrEmpty(text))
                return Size.Empty;
            return TextRenderer.MeasureText(g, text, font, Size.Empty, TextFormatFlags.NoPadding | TextFormatFlags.SingleLine);
        }

        /// <summary>
        /// Path of a rectangle whose corners are arcs of the given diameter (limited to the
        /// rectangle's smaller side).
        /// </summary>
        private static GraphicsPath GetRoundRectanglePath(float x, float y, float width, float height, float radius)
        {
            GraphicsPath path = new GraphicsPath();
            float d = Math.Min(radius, Math.Min(width, height));
            if (d <= 0)
            {
                path.AddRectangle(new RectangleF(x, y, width, height));
                return path;
            }
            path.AddArc(x, y, d, d, 180, 90);
            path.AddArc(x + width - d, y, d, d, 270, 90);
            path.AddArc(x + width - d, y + height - d, d, d, 0, 90);
            path.AddArc(x, y + height - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Fills the rounded rectangle with the brush, then outlines it with the pen; either may be
        /// null to skip that step.
        /// </summary>
        public static void DrawRoundRectangle(Graphics g, Pen pen, Brush brush, float x, float y, float width, float height, float radius)
        {
            using (GraphicsPath path = GetRoundRectanglePath(x, y, width, height, radius))
            {
                SmoothingMode mode = g.SmoothingMode;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                if (brush != null)
                    g.FillPath(brush, path);
                if (pen != null)
                    g.DrawPath(pen, path);
                g.SmoothingMode = mode;
            }
        }
    }
}
