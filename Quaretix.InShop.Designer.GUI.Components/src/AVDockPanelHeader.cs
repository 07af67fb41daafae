/*
 * Paints a dock panel title bar in three layers: a two-colour linear gradient chosen by the Active
 * flag, optional one-pixel border lines on each edge, and a single-line caption. The constructor
 * loads colours from ThemeColorManager, replacing the system-colour field defaults; the properties
 * can change them afterwards. Every property setter stores the value and calls Invalidate only
 * when the value differs, so OnPaint shows the new state on the next paint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    public class AVDockPanelHeader : UserControl
    {
        /// <summary>
        /// The caption is kept here rather than in the base Text, and OnPaint draws from this
        /// field.
        /// </summary>
        private string text;
        /// <summary>
        /// Selects which gradient pair and font colour OnPaint uses.
        /// </summary>
        private bool active = false;
        /// <summary>
        /// By default the top, left and right edges get a line and the bottom does not.
        /// </summary>
        private bool drawTopLine = true;
        private bool drawBottomLine = false;
        private bool drawLeftLine = true;
        private bool drawRightLine = true;
        private Color lineColor = SystemColors.ControlDarkDark;

        /// <summary>
        /// These system-colour defaults are overwritten by the constructor with theme values.
        /// </summary>
        private Color activePanelStartColor = SystemColors.Highlight;
        private Color activePanelEndColor = SystemColors.HotTrack;
        private Color activePanelFontColor = SystemColors.HighlightText;

        private Color inactivePanelStartColor = SystemColors.ControlLightLight;
        private Color inactivePanelEndColor = SystemColors.ControlDarkDark;
        private Color inactivePanelFontColor = SystemColors.HighlightText;

        public AVDockPanelHeader()
            : base()
        {
            // The header strip gets a fixed height of 24 pixels.
            this.Height = 24;
            this.DoubleBuffered = true;

            // colors
            ColorElementData cedActive = ThemeColorManager.GetColorElementData(ColorElement.DockPanelActiveHeader);
            // Each ColorElementData supplies a gradient pair in FirstColor and SecondColor; the
            // font-colour and line entries use only FirstColor.
            activePanelStartColor = cedActive.FirstColor;
            activePanelEndColor = cedActive.SecondColor;
            ColorElementData cedInactive = ThemeColorManager.GetColorElementData(ColorElement.DockPanelInactiveHeader);
            inactivePanelStartColor = cedInactive.FirstColor;
            inactivePanelEndColor = cedInactive.SecondColor;
            ColorElementData cedActiveFontColor = ThemeColorManager.GetColorElementData(ColorElement.DockPanelActiveHeaderFontColor);
            activePanelFontColor = cedActiveFontColor.FirstColor;
            ColorElementData cedInactiveFontColor = ThemeColorManager.GetColorElementData(ColorElement.DockPanelInActiveHeaderFontColor);
            inactivePanelFontColor = cedInactiveFontColor.FirstColor;
            ColorElementData cedOuterGrayLine = ThemeColorManager.GetColorElementData(ColorElement.PanelOuterGrayLine);
            lineColor = cedOuterGrayLine.FirstColor;

            // Replaces the inherited font; the caption is drawn in bold 12-point Arial unless Font
            // is set again.
            this.Font = new Font("Arial", 12, FontStyle.Bold);
        }

        public bool Active
        {
            get { return active; }
            set
            {
                if (active != value)
                {
                    active = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// The setter writes only the local field and never assigns base.Text.
        /// </summary>
        public override string Text
        {
            get
            {
                return text;
            }
            set
            {
                if (text != value)
                {
                    text = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Each Draw*Line flag adds one line in OnPaint along the outermost pixel row or column of
        /// that edge.
        /// </summary>
        public bool DrawTopLine
        {
            get { return drawTopLine; }
            set
            {
                if (drawTopLine != value)
                {
                    drawTopLine = value;
                    this.Invalidate();
                }
            }
        }

        public bool DrawBottomLine
        {
            get { return drawBottomLine; }
            set
            {
                if (drawBottomLine != value)
                {
                    drawBottomLine = value;
                    this.Invalidate();
                }
            }
        }

        public bool DrawLeftLine
        {
            get { return drawLeftLine; }
            set
            {
                if (drawLeftLine != value)
                {
                    drawLeftLine = value;
                    this.Invalidate();
                }
            }
        }

        public bool DrawRightLine
        {
            get { return drawRightLine; }
            set
            {
                if (drawRightLine != value)
                {
                    drawRightLine = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// One colour serves all four border lines.
        /// </summary>
        public Color LineColor
        {
            get { return lineColor; }
            set
            {
                if (lineColor != value)
                {
                    lineColor = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Only the colours are properties; the gradient angle is read from the theme on every
        /// paint.
        /// </summary>
        public Color ActivePanelStartColor
        {
            get { return activePanelStartColor; }
            set
            {
                if (activePanelStartColor != value)
                {
                    activePanelStartColor = value;
                    this.Invalidate();
                }
            }
        }

        public Color ActivePanelEndColor
        {
            get { return activePanelEndColor; }
            set
            {
                if (activePanelEndColor != value)
                {
                    activePanelEndColor = value;
                    this.Invalidate();
                }
            }
        }

        public Color ActivePanelFontColor
        {
            get { return activePanelFontColor; }
            set
            {
                if (activePanelFontColor != value)
                {
                    activePanelFontColor = value;
                    this.Invalidate();
                }
            }
        }

        public Color InactivePanelStartColor
        {
            get { return inactivePanelStartColor; }
            set
            {
                if (inactivePanelStartColor != value)
                {
                    inactivePanelStartColor = value;
                    this.Invalidate();
                }
            }
        }

        public Color InactivePanelEndColor
        {
            get { return inactivePanelEndColor; }
            set
            {
                if (inactivePanelEndColor != value)
                {
                    inactivePanelEndColor = value;
                    this.Invalidate();
                }
            }
        }

        public Color InactivePanelFontColor
        {
            get { return inactivePanelFontColor; }
            set
            {
                if (inactivePanelFontColor != value)
                {
                    inactivePanelFontColor = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Paints fill, then border lines, then caption, so the lines and text lie over the
        /// gradient.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // fill
            LinearGradientBrush lgb;

            // The angle comes from the same theme element as the constructor's colours for that
            // state.
            if (active)
                lgb = new LinearGradientBrush(
                    this.ClientRectangle, activePanelStartColor, activePanelEndColor,
                    ThemeColorManager.GetColorElementData(ColorElement.DockPanelActiveHeader).GradientAngle);
            else
                lgb = new LinearGradientBrush(
                    this.ClientRectangle, inactivePanelStartColor, inactivePanelEndColor,
                    ThemeColorManager.GetColorElementData(ColorElement.DockPanelInactiveHeader).GradientAngle);

            e.Graphics.FillRectangle(lgb, this.ClientRectangle);

            Pen pen = new Pen(lineColor);

            // border lines
            if (drawTopLine)
                e.Graphics.DrawLine(pen,
                    0, 0, this.ClientSize.Width - 1, 0);
            // Edges use Width - 1 and Height - 1 because those are the last visible pixels; on a
            // 200×24 header the bottom line runs along y = 23 from x = 0 to 199.
            if (drawBottomLine)
                e.Graphics.DrawLine(pen,
                    0, this.ClientSize.Height - 1, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
            if (drawLeftLine)
                e.Graphics.DrawLine(pen,
                    0, 0, 0, this.ClientSize.Height - 1);
            if (drawRightLine)
                e.Graphics.DrawLine(pen,
                    this.ClientSize.Width - 1, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);

            // text
            SolidBrush sb = new SolidBrush(active ? activePanelFontColor : inactivePanelFontColor);
            // The caption is left-aligned, vertically centred and kept on one line; when too wide
            // it is cut at a word with an ellipsis.
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;
            sf.Trimming = StringTrimming.EllipsisWord;
            sf.FormatFlags = StringFormatFlags.NoWrap;

            // Drawn over the whole client rectangle with the brush colour picked by Active,
            // matching the gradient choice above.
            e.Graphics.DrawString(text, this.Font, sb, this.ClientRectangle, sf);
        }
    }
}
