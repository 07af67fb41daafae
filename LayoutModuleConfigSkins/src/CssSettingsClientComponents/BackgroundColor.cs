/*
 * A user control that edits one CSS color property (background, text or border color) for a style
 * by wrapping a ColorCombo, which drives the hex code box, transparency spinner and add/remove
 * buttons handed to it in the constructor. The host sets Infrastructure, ParentWindow, names,
 * color lists and AutoEnabled, then loads a value through Value. A combo selection or
 * auto-checkbox change saves through the parent window and rebuilds the preview. A counter-based
 * event lock suppresses saving and preview while values are set from code. Escape hands focus back
 * to the parent window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using System.IO;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.Modules.Properties;
using System.Runtime.InteropServices;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    [CssElementIdentifier("-background, background-color, color, border-left-color, border-bottom-color, border-top-color, border-right-color, border-color")]
    public partial class BackgroundColor : UserControl, ICssSettingsClientComponent, ICssColorSettingComponent
    {
        /// <summary>
        /// Orders colors by a single combined score: alpha difference weighs most, then hue
        /// (0–360), with saturation and brightness differences (each -1..1) adding smaller amounts.
        /// </summary>
        internal class HSB_ColorComparer : IComparer<Color>
        {
            #region IComparer<Color> Members

            public int Compare(Color c1, Color c2)
            {
                int alphaDiff = c1.A - c2.A;
                float hueDiff = c1.GetHue() - c2.GetHue();
                float saturationDiff = c1.GetSaturation() - c2.GetSaturation();
                float brightnessDiff = c1.GetBrightness() - c2.GetBrightness();
                // Example with equal alpha, saturation and brightness and hues 10 and 0:
                // ((0*360+10+0)*255+0)*255 = 650250, a positive result, so the first color sorts
                // after the second.
                return (int)((((((alphaDiff * 360) + hueDiff) + saturationDiff) * 255) + brightnessDiff) * 255);
            }

            #endregion
        }

        private DesignerInfrastructure infrastructure;
        private ICssSettingsParentWindow parentWindow;
        private string styleName;
        private string defaultValue;
        private string elementName;
        private string transparentName;
        bool isTransparentInList = false;
        int transparency = 0;
        bool autoEnabled = false;
        List<DerivedNamedColor> _predefinedColors;
        NamedColorList _customColors;
        int _UnknownColorIndex = -1;
        /// <summary>
        /// Nesting counter rather than a flag, so a locked caller can call another locking method
        /// without the inner unlock re-enabling events early.
        /// </summary>
        int eventsLock = 0;
        bool transparentEnabled = false;

        /// <summary>
        /// Builds the designer controls, then gives the combo references to the buttons, code box
        /// and spinner so it manages them itself; this control only listens to the combo's two
        /// events.
        /// </summary>
        public BackgroundColor()
        {
            this.InitializeComponent();
            cbColors.DeleteColorButton = btnRemoveCustom;
            cbColors.NewColorButton = btnSelectColor;
            cbColors.ColorCodeBox = tbColorCode;
            cbColors.numTransparency = numTransparency;
            cbColors.OnColorSelected += new EventHandler(cbColors_OnColorSelected);
            cbColors.OnCustomColorsChanged += new EventHandler(cbColors_OnCustomColorsChanged);
        }

        #region Implementation of ICssSettingsClientComponent

        public UserControl Control
        {
            get { return this; }
        }

        /// <summary>
        /// Setting this also passes it to the combo; it must be set before UpdateGUI, getText or
        /// ShowPreview, which read LanguageManager and DesignerPaths from it.
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            get { return this.infrastructure;}
            set { 
                this.infrastructure = value;
                cbColors.setInfrastructure(value);
            }
        }

        public ICssSettingsParentWindow ParentWindow
        {
            get { return this.parentWindow; }
            set { this.parentWindow = value; }
        }

        public string ElementName
        {
            get { return this.elementName; }
            set { this.elementName = value;}
        }

        public string StyleName
        {
            get { return this.styleName; }
            set { this.styleName = value; }
        }

        public string DefaultValue
        {
            get { return this.defaultValue; }
            set { this.defaultValue = value; }
        }

        public CssXmlElement CssXmlElement { get; set; }

        /// <summary>
        /// Hands this component to the parent window to store its CSS value; with no parent window
        /// nothing is saved.
        /// </summary>
        public void SaveData()
        {
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        /// <summary>
        /// Same auto rule as Value: an empty string means leave the property unset; otherwise the
        /// combo's preview form of the value is used.
        /// </summary>
        public string ValueForPreview
        {
            get {
                if (autoEnabled && chbAuto.Checked)
                {
                    return String.Empty;
                }
                else
                {
                    return cbColors.CssValueForPreview;
                }
            }
        }

        public string Value
        {
            get
            {
                if (autoEnabled && chbAuto.Checked)
                {
                    return String.Empty;
                }
                else
                {
                    return cbColors.CssValue;
                }
            }
            // Loading a value locks events so that changing the checkbox and the combo does not
            // save the value straight back; the preview is refreshed once after unlocking.
            set
            {
                lockEvents();
                try {
                    // An empty or null value only means "automatic" when auto is enabled;
                    // otherwise it goes to the combo as is.
                    if(autoEnabled && String.IsNullOrEmpty(value))
                    {
                        chbAuto.Checked = true;
                    }
                    else
                    {
                        // The checkbox is cleared only while it is visible.
                        if (chbAuto.Visible)
                            chbAuto.Checked = false;
                        cbColors.CssValue = value;
                    }
                } finally {
                    unlockEvents();
                }
                ShowPreview();
            }
        }

        /// <summary>
        /// Gives a non-empty fallback only when the transparency field is above zero and a color is
        /// selected; it is the combo's GetCssValue result with false as first argument.
        /// </summary>
        private string getFallBackValue(bool forPreview)
        {
            if (transparency > 0 && cbColors.SelectedItem != null)
            {
                return cbColors.GetCssValue(false, forPreview);
            }
            return string.Empty;
        }

        /// <summary>
        /// Wraps the single fallback in a one-element array, or returns null rather than an empty
        /// array when there is none.
        /// </summary>
        private string[] getFallBackValues(bool forPreview)
        {
            string fallBackValue = getFallBackValue(forPreview);
            if (!string.IsNullOrEmpty(fallBackValue))
            {
                return new string[] { fallBackValue };
            }
            return null;
        }

        /// <summary>
        /// Shared path from a combo selection to saving and previewing, skipped while events are
        /// locked.
        /// </summary>
        private void colorValueChanged() {
            if (eventsLocked) return;
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Relabels the controls from the language manager under the event lock; the
        /// transparent-color name stored here is later used as the preview title.
        /// </summary>
        public void UpdateGUI()
        {
            lockEvents();
            try
            {
                chbAuto.Text = getText("chbAuto");
                lblInfo.Text = infrastructure.LanguageManager.GetString(1501);
                lblColorCode.Text = getText("lblColorCode");
                lblTransparency.Text = getText("lblTransparency");
                toolTip1.SetToolTip(this.btnSelectColor, getText("btnSelectColor.ToolTip"));
                toolTip1.SetToolTip(this.numTransparency, getText("numTransparency.ToolTip"));
                transparentName = getText("TransparentColor");
            } finally {
                unlockEvents();
            }
        }

        private bool eventsLocked {
            get {
                return eventsLock > 0;
            }
        }

        private void lockEvents() {
            eventsLock++;
        }

        /// <summary>
        /// Never drops below zero, so an extra unlock cannot leave the counter negative.
        /// </summary>
        private void unlockEvents() {
            if (eventsLock > 0)
                eventsLock--;
        }

        /// <summary>
        /// Forwards the combo's custom-color change to this control's own CustomColorsChanged
        /// subscribers, unless events are locked.
        /// </summary>
        private void cbColors_OnCustomColorsChanged(object sender, EventArgs e)
        {
            if (!eventsLocked && CustomColorsChanged != null)
                CustomColorsChanged(this, e);
        }

        private void cbColors_OnColorSelected(object sender, EventArgs e)
        {
            colorValueChanged();
        }

        /// <summary>
        /// Keys are looked up in the "Normal" section with a fixed prefix, e.g. "chbAuto" becomes
        /// "CssColorSettingComponent.chbAuto".
        /// </summary>
        private string getText(string key)
        {
            return infrastructure.LanguageManager.GetString("Normal", "CssColorSettingComponent." + key);
        }

        /// <summary>
        /// Shows the "inherited from" label only when auto is enabled and checked, filling it from
        /// the element named by CssXmlElement.Inherit; CssXmlElement must be set when auto is
        /// enabled.
        /// </summary>
        public void BeforeControlShow()
        {
            lblInheritFrom.Visible = chbAuto.Checked && autoEnabled;
            if (autoEnabled && !String.IsNullOrEmpty(CssXmlElement.Inherit))
            {
                CssXmlElement element = CssXmlElement.GetRoot().FindElement(CssXmlElement.Inherit, CssXmlElement.ElementName);
                if (element != null)
                {
                    string textFormat = getText("lblInheritFrom");
                    // The language text is a format string whose {0} receives the inherited
                    // element's name; if no such element is found under the root the label is
                    // emptied.
                    lblInheritFrom.Text = String.Format(textFormat, element.Name);
                } else 
                    lblInheritFrom.Text = string.Empty;
            } else
                lblInheritFrom.Visible = false;
        }

        /// <summary>
        /// Goes through the Value setter, so an empty default with auto enabled ticks the auto
        /// checkbox.
        /// </summary>
        public void SetDefaultValue()
        {
            this.Value = defaultValue;
        }

        #endregion

        #region Implementation of ICssColorSettingComponent

        public bool AutoEnabled
        {
            get {return autoEnabled; }
            set { 
                autoEnabled = value;
                setAutoEnabled(value);
            }
        }

        /// <summary>
        /// Without auto the color panel moves up into the checkbox's place and is always enabled;
        /// with auto it sits below the checkbox and is enabled only while the box is unchecked.
        /// </summary>
        private void setAutoEnabled(bool value)
        {
            lockEvents();
            try {
                chbAuto.Visible = value;
                if (!value)
                {
                    panelColor.Top = chbAuto.Top;
                    panelColor.Enabled = true;
                }
                else
                {
                    panelColor.Top = chbAuto.Top + chbAuto.Height;
                    panelColor.Enabled = !chbAuto.Checked;
                }
            } finally {
                unlockEvents();
            }
        }

        /// <summary>
        /// The parent window gets the first chance to render a preview for the element; only when
        /// it declines is the HTML built here, and ParentWindow must therefore be set.
        /// </summary>
        private void ShowPreview()
        {
            if (eventsLocked)
                return;

            if (parentWindow.ShowPreview(CssXmlElement))
            {
                // Handled by ParentWindow
            } else
            {
                string colorTitle;
                Color selectedColor = Color.Empty;
                if (cbColors.SelectedItem != null)
                    selectedColor = cbColors.ColorForPreview;
                // Title cases: an unknown, non-derived color shows language string 1502 with the
                // raw value; no selection shows the "not set" text; otherwise the color name with
                // its CSS.
                if (!cbColors.SelectedIsDerived && cbColors.SelectedIsUnknown)
                    colorTitle = this.infrastructure.LanguageManager.GetString(1502) + " (" + this.Value + ")";
                else if (cbColors.SelectedItem == null)
                    colorTitle = getText("ColorNotSet");
                else
                {
                    string colorPreviewCSS = this.ValueForPreview;
                    // Derived colors show the expression they are derived from instead of the
                    // computed CSS value.
                    if (cbColors.SelectedIsDerived)
                    {
                        DerivedNamedColor nc = cbColors.SelectedItem as DerivedNamedColor;
                        if (nc != null)
                            colorPreviewCSS = nc.getDerivedCssSource();
                    }
                    colorTitle = cbColors.ColorName + " (" + colorPreviewCSS + ")";
                }
                string image = String.Empty;
                bool isBackgroundOrBorderColor = false;
                // For a transparent color or a transparency above zero, a sample background image
                // is written to the temp folder (only when it is missing) and passed as a CSS
                // url().
                if (selectedColor == Color.Transparent || this.transparency > 0)
                {
                    string s = Path.Combine(this.infrastructure.DesignerPaths.Temp, "samplebackground.png");
                    if (!File.Exists(s)) Resources.samplebackground.Save(s);
                    image = "url('" + getFileUrl(s) + "')";
                    isBackgroundOrBorderColor = true;
                    if (selectedColor == Color.Transparent)
                        colorTitle = transparentName;
                }
                string valueString = this.ValueForPreview;
                string previewText = string.Empty;
                // background-color previews use the color generator; any other property is
                // rendered as text in the tag found in the style name, e.g. "color: #ff0000"
                // inside an h2.
                if (this.elementName == "background-color")
                {
                    if (!String.IsNullOrEmpty(this.FallBackValue))
                        valueString = getFallBackValue(true) + "; background-color: " + valueString;
                    previewText = HTMLPreviewCodeGenerator.GenerateCodeForColor(valueString, colorTitle,
                        image, isBackgroundOrBorderColor);
                }
                else
                {
                    if (!String.IsNullOrEmpty(this.FallBackValue))
                        valueString = getFallBackValue(true) + "; " + ElementName + ": " + valueString;
                    string codeValue = ElementName + ": " + valueString;
                    string tag = getTextTag(styleName);
                    // An empty tag (no p or h element found) gives false here.
                    bool isHeader = tag.ToLower().StartsWith("h");
                    string className = string.Empty;
                    previewText = HTMLPreviewCodeGenerator.GenerateCommonCode(className, codeValue, false, false,
                        true, isHeader, tag, colorTitle, string.Empty);
                }
                parentWindow.ShowPreview(previewText);
            }
        }

        /// <summary>
        /// Returns the first element name that is "p" or starts with "h". Example: "div.box &gt;
        /// h2.title:hover" splits into "div.box", empty pieces and "h2.title:hover"; "div" is
        /// skipped and "h2" is returned. Class and id selectors are skipped.
        /// </summary>
        private string getTextTag(string styleName)
        {
            string[] items = styleName.ToLower().Split(' ', '>', '+');
            foreach (string item in items)
            {
                if (item.Length > 0 && item[0] != '.' && item[0] != '#')
                {
                    string[] subitems = item.Split('.', ':');
                    string tmp = subitems[0];
                    if ((tmp == "p") || (tmp.StartsWith("h")))
                        return tmp;
                }
            }
            return string.Empty;
        }

        private string getFileUrl(string path) {
            return "file:///" + path.Replace("\\", "/");
        }

        /// <summary>
        /// Stored here and forwarded to the combo, which decides whether transparent can be chosen.
        /// </summary>
        public bool TransparentEnabled {
            get { return transparentEnabled; }
            set { 
                transparentEnabled = value;
                cbColors.TransparentEnabled = value;
            }
        }

        /// <summary>
        /// Non-preview variant of the fallback, used when saving; see getFallBackValue for when it
        /// is non-empty.
        /// </summary>
        public string FallBackValue
        {
            get {
                return getFallBackValue(false);
            }
        }

        public string[] FallBackValues
        {
            get
            {
                return getFallBackValues(false);
            }
        }

        /// <summary>
        /// Both color lists are stored here and forwarded to the combo, which fills its items from
        /// them.
        /// </summary>
        public List<DerivedNamedColor> PredefinedColors
        {
            get { return _predefinedColors; }
            set { 
                _predefinedColors = value;
                cbColors.PredefinedColors = value;
            }
        }

        public NamedColorList CustomColors
        {
            get { return _customColors; }
            set { 
                _customColors = value;
                cbColors.CustomColors = value;
            }
        }

        public event EventHandler CustomColorsChanged;

        #endregion

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Panel and label state follow the checkbox even while locked; saving and preview happen
        /// only for user changes.
        /// </summary>
        private void chbAuto_CheckedChanged(object sender, EventArgs e)
        {
            panelColor.Enabled = !chbAuto.Checked;
            lblInheritFrom.Visible = chbAuto.Checked && autoEnabled;
            // Unchecking auto with nothing selected picks the first combo item, so the value is
            // not left empty.
            if (!chbAuto.Checked && cbColors.SelectedItem == null)
                cbColors.SelectedIndex = 0;
            if (eventsLocked)
                return;
            SaveData();
            ShowPreview();
        }

        private void btnRemoveCustom_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only plain custom colors are passed on; derived (predefined) colors and index -1 are
        /// ignored.
        /// </summary>
        private void deleteCustomColor(int comboIndex)
        {
            if (comboIndex != -1)
            {
                if ((cbColors.Items[comboIndex] is NamedColor) && !(cbColors.Items[comboIndex] is DerivedNamedColor))
                    deleteCustomColor(cbColors.Items[comboIndex] as NamedColor);
            }
        }

        private void deleteCustomColor(NamedColor color)
        {
        }

        private void deleteCustomColor(Color value)
        {
        }

        /// <summary>
        /// Escape not already handled by a child control moves selection back to the parent window.
        /// </summary>
        private void BackgroundColor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && !e.Handled) {
                parentWindow.SelectParent();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Catches Escape on key-down before child controls see it, so Escape in any field returns
        /// to the parent window.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            const int WM_KEYDOWN = 0x0100;
            const int VK_ESCAPE = 0x1B;
            const int WM_KEYUP = 0x0101;
            const int WM_CHAR = 0x0102;
            const int WM_SYSCHAR = 0x0106;
            const int WM_SYSKEYDOWN = 0x0104;
            const int WM_SYSKEYUP = 0x0105;
            const int WM_IME_CHAR = 0x0286;
            KeyEventArgs e = new KeyEventArgs((Keys)(int)m.WParam | ModifierKeys);
            if (e.KeyCode == Keys.Escape && (m.Msg == WM_KEYDOWN))
            {
                if (this.ActiveControl != null)
                {
                    bool intercept = true;
                    // An open combo drop-down keeps its Escape so it can close the list instead.
                    if (this.ActiveControl is ComboBox) {
                        ComboBox cb = this.ActiveControl as ComboBox;
                        if (cb.DroppedDown)
                            intercept = false;
                    }
                    if (intercept)
                    {
                        e.SuppressKeyPress = true;
                        e.Handled = true;
                        if (e.SuppressKeyPress)
                        {
                            // Drops the queued character messages that the Escape key-down would
                            // produce, so no stray Escape character reaches the next focused
                            // control.
                            RemovePendingMessages(WM_CHAR, WM_CHAR);
                            RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
                            RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
                        }
                        if (e.Handled)
                        {
                            this.parentWindow.SelectParent();
                            return e.Handled;
                        }
                    }
                }
            }
            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// PeekMessage with remove set to 1 takes one matching message off this window's queue per
        /// call; the loop runs until none in the range remains. A disposed control is skipped.
        /// </summary>
        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            if (this.IsDisposed)
            {
                return;
            }
            MSG msg = new MSG();
            IntPtr handle = this.Handle;
            while (PeekMessage(ref msg, new HandleRef(this, handle), msgMin, msgMax, 1))
            {
            }
        }

        /// <summary>
        /// Mirrors the Win32 MSG layout field by field, with the point split into two ints, so
        /// PeekMessage can fill it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MSG
        {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public int pt_x;
            public int pt_y;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool PeekMessage([In, Out] ref MSG msg, HandleRef hwnd, int msgMin, int msgMax, int remove);
    }
}
