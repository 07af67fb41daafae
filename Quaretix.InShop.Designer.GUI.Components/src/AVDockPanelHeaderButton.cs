/*
 * Draws a 13×13 close or pin button for a dock panel header. OnPaint loads a bitmap embedded in
 * this assembly, chosen by ButtonType, Active, Checked and hover state, and centres it over an
 * optional hover fill and frame. OnMouseEnter and OnMouseLeave flip the hovering flag and repaint;
 * Active and Checked are set from outside. Checked raises CheckedChanged when its value changes.
 * The constructor takes the hover and frame colours from the theme.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Selects which bitmap family OnPaint loads.
    /// </summary>
    public enum AVDockPanelHeaderButtonType
    {
        CloseButton,
        PinButton
    }

    public class AVDockPanelHeaderButton : UserControl
    {
        /// <summary>
        /// Full manifest resource names looked up on every paint; a name with no matching resource
        /// yields a null stream, and then only the background is drawn.
        /// </summary>
        private const string RES_CLOSE_BUTTON_ACTIVE = "Quaretix.InShop.Designer.GUI.Components.bitmaps.krizek_1.bmp";
        private const string RES_CLOSE_BUTTON_INACTIVE = "Quaretix.InShop.Designer.GUI.Components.bitmaps.krizek_0.bmp";

        /// <summary>
        /// The checked pin bitmaps follow Active only; the unchecked ones follow hover or Active.
        /// </summary>
        private const string RES_PIN_BUTTON_CHECKED_ACTIVE = "Quaretix.InShop.Designer.GUI.Components.bitmaps.spendlik_1.bmp";
        private const string RES_PIN_BUTTON_CHECKED_INACTIVE = "Quaretix.InShop.Designer.GUI.Components.bitmaps.spendlik_0.bmp";
        private const string RES_PIN_BUTTON_ACTIVE = "Quaretix.InShop.Designer.GUI.Components.bitmaps.spendlik_l_1.bmp";
        private const string RES_PIN_BUTTON_INACTIVE = "Quaretix.InShop.Designer.GUI.Components.bitmaps.spendlik_l_0.bmp";

        /// <summary>
        /// One ToolTip per button, bound to this control when ToolTipText is set.
        /// </summary>
        private ToolTip toolTip;
        private string toolTipText;

        /// <summary>
        /// Set by mouse enter and leave; it drives the hover fill and, for an unchecked pin, the
        /// bitmap choice.
        /// </summary>
        private bool hovering = false;
        private bool active = false;
        private Color activeHoverColor = SystemColors.Highlight;
        private Color activeHoverColorFrame = SystemColors.Highlight;
        private Color inactiveHoverColor = SystemColors.ControlLight;
        private Color inactiveHoverColorFrame = SystemColors.ControlDarkDark;
        private bool pinChecked = false;
        private AVDockPanelHeaderButtonType buttonType = AVDockPanelHeaderButtonType.CloseButton;

        public event EventHandler CheckedChanged;

        public AVDockPanelHeaderButton() : base()
        {
            // The default size matches a 13-pixel bitmap square.
            this.Height = 13;
            this.Width = 13;

            // The tip appears after 300 ms and hides after 5 s; ShowAlways shows it even when the
            // form is inactive.
            toolTip = new ToolTip();
            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 300;
            toolTip.ReshowDelay = 200;
            toolTip.ShowAlways = true;
            this.DoubleBuffered = true;
            // An alpha of 0 lets what lies behind the button show through wherever no hover fill
            // is painted.
            this.BackColor = Color.FromArgb(0, 0, 0, 0);

            // colors
            ColorElementData cedActive = ThemeColorManager.GetColorElementData(ColorElement.DockPanelActiveHeaderButton);
            // For each state, FirstColor is the hover fill and SecondColor the frame.
            activeHoverColor = cedActive.FirstColor;
            activeHoverColorFrame = cedActive.SecondColor;
            ColorElementData cedInactive = ThemeColorManager.GetColorElementData(ColorElement.DockPanelInActiveHeaderButton);
            inactiveHoverColor = cedInactive.FirstColor;
            inactiveHoverColorFrame = cedInactive.SecondColor;
        }

        public AVDockPanelHeaderButtonType ButtonType
        {
            get { return buttonType; }
            set
            {
                if (buttonType != value)
                {
                    buttonType = value;
                    this.Invalidate();
                }
            }
        }

        public string ToolTipText
        {
            get { return toolTipText; }
            set
            {
                if (toolTipText != value)
                {
                    toolTipText = value;
                    // The text is handed to the ToolTip only when it changes.
                    toolTip.SetToolTip(this, toolTipText);
                }
            }
        }

        /// <summary>
        /// Stored and reported for either button type, but only PinButton draws differently;
        /// nothing in this class toggles it on click.
        /// </summary>
        public bool Checked
        {
            get { return pinChecked; }
            set
            {
                if (pinChecked != value)
                {
                    pinChecked = value;
                    this.Invalidate();
                    // Raised after the repaint request, and only on an actual change.
                    if (CheckedChanged != null)
                        CheckedChanged(this, new EventArgs());
                }
            }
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

        public Color ActiveHoverColor
        {
            get { return activeHoverColor; }
            set
            {
                if (activeHoverColor != value)
                {
                    activeHoverColor = value;
                    this.Invalidate();
                }
            }
        }

        public Color ActiveHoverColorFrame
        {
            get { return activeHoverColorFrame; }
            set
            {
                if (activeHoverColorFrame != value)
                {
                    activeHoverColorFrame = value;
                    this.Invalidate();
                }
            }
        }

        public Color InactiveHoverColor
        {
            get { return inactiveHoverColor; }
            set
            {
                if (inactiveHoverColor != value)
                {
                    inactiveHoverColor = value;
                    this.Invalidate();
                }
            }
        }

        public Color InactiveHoverColorFrame
        {
            get { return inactiveHoverColorFrame; }
            set
            {
                if (inactiveHoverColorFrame != value)
                {
                    inactiveHoverColorFrame = value;
                    this.Invalidate();
                }
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            hovering = true;
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            hovering = false;
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The fill starts one pixel down to line up with the frame's top line at y = 1; its
            // height is not reduced.
            Rectangle newRect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y + 1, this.ClientRectangle.Width, this.ClientRectangle.Height);

            // get button
            System.Reflection.Assembly currentAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.IO.Stream streamAkce = null;
            // A ButtonType value not listed here leaves the stream null.
            switch (buttonType)
            {
                case AVDockPanelHeaderButtonType.CloseButton:
                    streamAkce = currentAssembly.GetManifestResourceStream(active ? RES_CLOSE_BUTTON_ACTIVE : RES_CLOSE_BUTTON_INACTIVE);
                    break;
                case AVDockPanelHeaderButtonType.PinButton:
                    string buttonResourceKeyName;
                    if (pinChecked)
                    {
                        buttonResourceKeyName = active ? RES_PIN_BUTTON_CHECKED_ACTIVE : RES_PIN_BUTTON_CHECKED_INACTIVE;
                    }
                    else
                    {
                        // An unchecked pin shows the active bitmap while hovered, even on an
                        // inactive panel.
                        buttonResourceKeyName = ((hovering || active) ? RES_PIN_BUTTON_ACTIVE : RES_PIN_BUTTON_INACTIVE);
                    }
                    streamAkce = currentAssembly.GetManifestResourceStream(buttonResourceKeyName);
                    break;
            }

            if (streamAkce != null)
            {
                // The bitmap and stream are created and disposed on every paint.
                Bitmap buttonImage = Bitmap.FromStream(streamAkce) as Bitmap;
                // Fuchsia pixels in the bitmap become transparent.
                buttonImage.MakeTransparent(System.Drawing.Color.Fuchsia);

                // Hover while active uses the active colours; in the else branch Active is false,
                // so it takes the inactive fill and frame.
                if (hovering && active)
                {
                    e.Graphics.FillRectangle(new SolidBrush(activeHoverColor), newRect);
                    Pen pen = new Pen(activeHoverColorFrame);
                    // The frame draws a top line at y = 1, then the right, bottom and left edges;
                    // the left edge runs up to y = 0.
                    e.Graphics.DrawLine(pen, 0, 1, this.ClientSize.Width - 1, 1);
                    e.Graphics.DrawLine(pen, this.ClientSize.Width - 1, 1, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
                    e.Graphics.DrawLine(pen, this.ClientSize.Width - 1, this.ClientSize.Height - 1, 0, this.ClientSize.Height - 1);
                    e.Graphics.DrawLine(pen, 0, this.ClientSize.Height - 1, 0, 0);
                }
                else if (hovering)
                {
                    e.Graphics.FillRectangle(new SolidBrush(active ? activeHoverColor : inactiveHoverColor), newRect);
                    Pen pen = new Pen(active ? activeHoverColorFrame : inactiveHoverColorFrame);
                    e.Graphics.DrawLine(pen, 0, 1, this.ClientSize.Width - 1, 1);
                    e.Graphics.DrawLine(pen, this.ClientSize.Width - 1, 1, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
                    e.Graphics.DrawLine(pen, this.ClientSize.Width - 1, this.ClientSize.Height - 1, 0, this.ClientSize.Height - 1);
                    e.Graphics.DrawLine(pen, 0, this.ClientSize.Height - 1, 0, 0);
                }
                // Centres the image; for example a 9-pixel bitmap in the 13-pixel button sits at
                // (13 - 9) / 2 = 2 on each axis.
                e.Graphics.DrawImage(buttonImage, (this.ClientSize.Width - buttonImage.Width) / 2,
                    (this.ClientSize.Height - buttonImage.Height) / 2);
                buttonImage.Dispose();
                streamAkce.Dispose();
            }
        }
    }
}
