using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Caption label with a line under it that fades from GradientStartColor to GradientEndColor.
    /// The line starts at (LineStartLeft, LineStartTop), is GradientHeight pixels high and runs to
    /// the right edge; the fade takes GradientLength percent of that length, the rest has the end
    /// colour. A GradientHeight of 0 draws no line.
    /// </summary>
    public class UnderlineLabel : Label
    {
        private Color gradientStartColor = SystemColors.ControlDark;
        private Color gradientEndColor = Color.Transparent;
        private int gradientHeight = 1;
        private int gradientLength = 80;
        private int lineStartLeft = 0;
        private int lineStartTop = 14;

        public UnderlineLabel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        [Category("Appearance")]
        public Color GradientStartColor
        {
            get { return gradientStartColor; }
            set { gradientStartColor = value; Invalidate(); }
        }

        [Category("Appearance")]
        public Color GradientEndColor
        {
            get { return gradientEndColor; }
            set { gradientEndColor = value; Invalidate(); }
        }

        [Category("Appearance"), DefaultValue(1)]
        public int GradientHeight
        {
            get { return gradientHeight; }
            set { gradientHeight = Math.Max(0, value); Invalidate(); }
        }

        /// <summary>
        /// Length of the fade in percent of the line (0 to 100).
        /// </summary>
        [Category("Appearance"), DefaultValue(80)]
        public int GradientLength
        {
            get { return gradientLength; }
            set { gradientLength = Math.Max(0, Math.Min(100, value)); Invalidate(); }
        }

        [Category("Appearance"), DefaultValue(0)]
        public int LineStartLeft
        {
            get { return lineStartLeft; }
            set { lineStartLeft = value; Invalidate(); }
        }

        [Category("Appearance"), DefaultValue(14)]
        public int LineStartTop
        {
            get { return lineStartTop; }
            set { lineStartTop = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int lineWidth = ClientSize.Width - lineStartLeft;
            if (gradientHeight <= 0 || lineWidth <= 0)
                return;
            int fadeWidth = lineWidth * gradientLength / 100;
            if (fadeWidth > 0)
            {
                Rectangle fade = new Rectangle(lineStartLeft, lineStartTop, fadeWidth, gradientHeight);
                // The brush rectangle is one pixel wider so the last column gets the end colour.
                using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(fade.X, fade.Y, fade.Width + 1, fade.Height), gradientStartColor, gradientEndColor, LinearGradientMode.Horizontal))
                    e.Graphics.FillRectangle(brush, fade);
            }
            if (fadeWidth < lineWidth && gradientEndColor.A > 0)
            {
                using (SolidBrush brush = new SolidBrush(gradientEndColor))
                    e.Graphics.FillRectangle(brush, lineStartLeft + fadeWidth, lineStartTop, lineWidth - fadeWidth, gradientHeight);
            }
        }
    }
}
