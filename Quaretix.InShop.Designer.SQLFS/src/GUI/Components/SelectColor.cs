/*
 * Holds a colour as three pieces of state: an always opaque solidColor, a transparency percentage
 * kept in the numeric box, and specialValue, which overrides both when set to "auto" or
 * "transparent". Every setter and handler changes that state and then calls showValue, which
 * pushes it into the swatch and the code box. disableEvents is raised around those programmatic
 * writes so the change handlers can tell them apart from user edits. The code box appears and
 * disappears only through setCodeVisible, which the "#" button, Enter or Escape, and hideCodeTimer
 * call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Colour picker row: caption, colour swatch (a click opens the colour dialog), optional
    /// transparency in percent (100 = fully transparent) and a CSS code box under the row that
    /// the "#" button shows and hides. ColorValue is the colour with its transparency as alpha,
    /// SolidColorValue the same colour opaque, CssValue its CSS text ("#rrggbb", "rgba(...)",
    /// "transparent" when TransparentEnabled, "auto" when AutoEnabled). OnDataChanged is raised
    /// only for changes made by the user.
    /// </summary>
    [ToolboxItem(true)]
    public class SelectColor : UserControl
    {
        private const string AUTO_VALUE = "auto";
        private const string TRANSPARENT_VALUE = "transparent";

        private Label lblColor;
        private Panel pnlColor;
        private Button btnCode;
        private Label lblTransparency;
        private NumericUpDown numTransparency;
        private TextBox txtCode;
        private Timer hideCodeTimer;
        private IContainer components;

        /// <summary>
        /// Always stored with alpha 255; transparency lives only in numTransparency.
        /// </summary>
        private Color solidColor = Color.Black;
        /// <summary>
        /// Null for an ordinary colour, otherwise the lower-case "auto" or "transparent".
        /// </summary>
        private string specialValue = null;
        private bool codeVisible = false;
        /// <summary>
        /// True while code writes into the numeric or text box, so their change handlers return
        /// without raising OnDataChanged.
        /// </summary>
        private bool disableEvents = false;
        private DesignerInfrastructure infrastructure;

        public event EventHandler OnDataChanged;
        public event EventHandler OnCodeVisibleChanged;

        public SelectColor()
        {
            // showValue paints the black starting colour and fills the code box before any value
            // is assigned.
            InitializeComponent();
            showValue();
        }

        private void InitializeComponent()
        {
            components = new Container();
            lblColor = new Label();
            pnlColor = new Panel();
            btnCode = new Button();
            lblTransparency = new Label();
            numTransparency = new NumericUpDown();
            txtCode = new TextBox();
            hideCodeTimer = new Timer(components);
            ((ISupportInitialize)numTransparency).BeginInit();
            SuspendLayout();

            lblColor.AutoSize = true;
            lblColor.Location = new Point(0, 6);
            lblColor.Name = "lblColor";
            lblColor.Text = "Barva:";

            pnlColor.BorderStyle = BorderStyle.FixedSingle;
            pnlColor.Cursor = Cursors.Hand;
            pnlColor.Location = new Point(50, 3);
            pnlColor.Name = "pnlColor";
            pnlColor.Size = new Size(40, 20);
            pnlColor.Click += new EventHandler(pnlColor_Click);

            btnCode.Location = new Point(94, 2);
            btnCode.Name = "btnCode";
            btnCode.Size = new Size(24, 22);
            btnCode.Text = "#";
            btnCode.UseVisualStyleBackColor = true;
            btnCode.Click += new EventHandler(btnCode_Click);

            lblTransparency.AutoSize = true;
            lblTransparency.Location = new Point(130, 6);
            lblTransparency.Name = "lblTransparency";
            lblTransparency.Text = "Průhlednost (%):";

            numTransparency.Location = new Point(230, 3);
            numTransparency.Name = "numTransparency";
            numTransparency.Size = new Size(50, 20);
            numTransparency.Minimum = 0;
            numTransparency.Maximum = 100;
            numTransparency.ValueChanged += new EventHandler(numTransparency_ValueChanged);

            txtCode.Location = new Point(50, 27);
            txtCode.Name = "txtCode";
            txtCode.Size = new Size(150, 20);
            txtCode.Visible = false;
            txtCode.Leave += new EventHandler(txtCode_Leave);
            txtCode.KeyDown += new KeyEventHandler(txtCode_KeyDown);
            txtCode.TextChanged += new EventHandler(txtCode_TextChanged);

            hideCodeTimer.Interval = 1500;
            hideCodeTimer.Tick += new EventHandler(hideCodeTimer_Tick);

            Controls.Add(lblColor);
            Controls.Add(pnlColor);
            Controls.Add(btnCode);
            Controls.Add(lblTransparency);
            Controls.Add(numTransparency);
            Controls.Add(txtCode);
            Name = "SelectColor";
            Size = new Size(290, 28);
            ((ISupportInitialize)numTransparency).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            // components owns hideCodeTimer, so this also disposes the timer.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region properties

        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set
            {
                infrastructure = value;
                // Localizes the control's texts once, on assignment.
                if (infrastructure != null && infrastructure.LanguageManager != null)
                    infrastructure.LanguageManager.LocalizeControl(this);
            }
        }

        /// <summary>
        /// The window that hosts the setting; the control only keeps it for its owner.
        /// </summary>
        public object ParentWindow { get; set; }

        public string StyleName { get; set; }

        public string ElementName { get; set; }

        public string DefaultValue { get; set; }

        /// <summary>
        /// Custom colours offered in the colour dialog.
        /// </summary>
        public NamedColorList CustomColors { get; set; }

        public bool AutoEnabled { get; set; }

        public bool TransparentEnabled { get; set; }

        /// <summary>
        /// Hides the code box this many milliseconds after it loses the focus.
        /// </summary>
        public bool AutoHideCode { get; set; }

        public int AutoHideCodeTimeout
        {
            get { return hideCodeTimer.Interval; }
            // Timer.Interval rejects values below 1, so 0 or a negative value becomes 1.
            set { hideCodeTimer.Interval = Math.Max(1, value); }
        }

        public bool LabelVisible
        {
            get { return lblColor.Visible; }
            set { lblColor.Visible = value; }
        }

        public bool TransparencyVisible
        {
            get { return numTransparency.Visible; }
            set
            {
                numTransparency.Visible = value;
                lblTransparency.Visible = value;
            }
        }

        public Font ColorLabelFont
        {
            get { return lblColor.Font; }
            set { lblColor.Font = value; }
        }

        public Font TransparencyLabelFont
        {
            get { return lblTransparency.Font; }
            set { lblTransparency.Font = value; }
        }

        [Browsable(false)]
        public bool CodeVisible
        {
            get { return codeVisible; }
        }

        /// <summary>
        /// Transparency in percent, 0 opaque to 100 fully transparent.
        /// </summary>
        public int Transparency
        {
            get { return (int)numTransparency.Value; }
            set
            {
                // The guard stops numTransparency_ValueChanged from reporting this as a user
                // change; showValue is then called directly. Values are clamped, so 150 becomes
                // 100 and -5 becomes 0. specialValue is left as is, so with "auto" or
                // "transparent" set the CSS text stays that word.
                disableEvents = true;
                try
                {
                    numTransparency.Value = Math.Min(100, Math.Max(0, value));
                }
                finally
                {
                    disableEvents = false;
                }
                showValue();
            }
        }

        public Color SolidColorValue
        {
            get { return solidColor; }
            set
            {
                // Drops any alpha and clears the special value but keeps the transparency; no
                // OnDataChanged is raised.
                solidColor = Color.FromArgb(255, value);
                specialValue = null;
                showValue();
            }
        }

        /// <summary>
        /// The colour with its transparency as alpha: transparency 50 gives alpha 128.
        /// </summary>
        public Color ColorValue
        {
            get
            {
                // "auto" isn't handled here, so with it set ColorValue still returns the stored
                // colour.
                if (specialValue == TRANSPARENT_VALUE)
                    return Color.Transparent;
                // Example: transparency 20 gives 255 * 80 / 100 = 204.
                int alpha = (int)Math.Round(255.0 * (100 - Transparency) / 100.0);
                return Color.FromArgb(alpha, solidColor);
            }
            set
            {
                // specialValue and solidColor are set before Transparency, whose setter calls
                // showValue, so the display shows all three together. Alpha maps back to percent:
                // 255 gives 0, 128 gives 50 (100 * 128 / 255 = 50.2), 0 gives 100.
                specialValue = null;
                solidColor = Color.FromArgb(255, value);
                Transparency = value.A == 255 ? 0 : 100 - (int)Math.Round(100.0 * value.A / 255.0);
            }
        }

        public string CssValue
        {
            get
            {
                if (specialValue != null)
                    return specialValue;
                // Ordinary colours are formatted by ColorCssValue from the colour with its alpha.
                return new ColorCssValue(ColorValue).RawValue;
            }
            set { setCssValue(value); }
        }

        #endregion

        /// <summary>
        /// Takes a CSS colour text; returns false, with the value unchanged, when the text is no
        /// colour this control accepts.
        /// </summary>
        private bool setCssValue(string value)
        {
            // The text is trimmed and compared without regard to case, so " Auto " is stored as
            // "auto" when AutoEnabled is set. With AutoEnabled off, the word goes on to the colour
            // parser.
            string text = value == null ? string.Empty : value.Trim();
            if ((AutoEnabled && string.Compare(text, AUTO_VALUE, true) == 0)
                || (TransparentEnabled && string.Compare(text, TRANSPARENT_VALUE, true) == 0))
            {
                specialValue = text.ToLower();
                showValue();
                return true;
            }
            ColorCssValue css = new ColorCssValue(text);
            // Empty, invalid and derived values are refused without changing anything.
            if (text.Length == 0 || css.IsInvalid || css.IsDerivedValue)
                return false;
            // Goes through the ColorValue setter, which clears specialValue and takes the
            // transparency from the parsed alpha.
            ColorValue = css.Color;
            return true;
        }

        private void showValue()
        {
            // Special values have no colour of their own, so the swatch shows the plain control
            // background.
            pnlColor.BackColor = specialValue != null ? SystemColors.Control : solidColor;
            // The box isn't rewritten while it has the focus, so the user's typing isn't replaced
            // with the formatted value; txtCode_Leave calls showValue to catch up.
            if (!txtCode.Focused)
            {
                disableEvents = true;
                try
                {
                    txtCode.Text = CssValue;
                }
                finally
                {
                    disableEvents = false;
                }
            }
        }

        private void raiseDataChanged()
        {
            if (OnDataChanged != null)
                OnDataChanged(this, EventArgs.Empty);
        }

        private void setCodeVisible(bool visible)
        {
            // The timer is stopped even when the visibility doesn't change.
            hideCodeTimer.Stop();
            // OnCodeVisibleChanged is raised only for a real change.
            if (codeVisible == visible)
                return;
            codeVisible = visible;
            txtCode.Visible = visible;
            if (OnCodeVisibleChanged != null)
                OnCodeVisibleChanged(this, EventArgs.Empty);
        }

        private void pnlColor_Click(object sender, EventArgs e)
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.FullOpen = true;
                dialog.Color = solidColor;
                if (CustomColors != null && CustomColors.Count > 0)
                {
                    // The dialog takes custom colours as 0x00BBGGRR numbers.
                    int[] custom = new int[Math.Min(16, CustomColors.Count)];
                    for (int i = 0; i < custom.Length; i++)
                    {
                        Color c = CustomColors[i].Value;
                        custom[i] = c.R | (c.G << 8) | (c.B << 16);
                    }
                    dialog.CustomColors = custom;
                }
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Cancelling changes nothing; OK keeps the transparency and replaces only the
                    // colour.
                    specialValue = null;
                    solidColor = Color.FromArgb(255, dialog.Color);
                    showValue();
                    raiseDataChanged();
                }
            }
        }

        private void btnCode_Click(object sender, EventArgs e)
        {
            setCodeVisible(!codeVisible);
            if (codeVisible)
                txtCode.Focus();
        }

        private void numTransparency_ValueChanged(object sender, EventArgs e)
        {
            // Changes made through the Transparency setter are filtered out here, so only user
            // edits raise OnDataChanged.
            if (disableEvents)
                return;
            showValue();
            raiseDataChanged();
        }

        private void txtCode_TextChanged(object sender, EventArgs e)
        {
            if (disableEvents)
                return;
            // Typing cancels a pending auto-hide.
            hideCodeTimer.Stop();
            string old = CssValue;
            // Raises only when the text parses and the CSS value actually changes, so incomplete
            // or invalid input leaves the value untouched and raises nothing.
            if (setCssValue(txtCode.Text) && CssValue != old)
                raiseDataChanged();
        }

        private void txtCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                // Escape hides the box but doesn't undo what TextChanged has already applied.
                e.Handled = true;
                setCodeVisible(false);
            }
        }

        private void txtCode_Leave(object sender, EventArgs e)
        {
            showValue();
            // Auto-hide starts only after the focus leaves the box, and only while the box is
            // shown.
            if (AutoHideCode && codeVisible)
                hideCodeTimer.Start();
        }

        private void hideCodeTimer_Tick(object sender, EventArgs e)
        {
            // setCodeVisible stops the timer, so each start hides the box only once.
            setCodeVisible(false);
        }
    }
}
