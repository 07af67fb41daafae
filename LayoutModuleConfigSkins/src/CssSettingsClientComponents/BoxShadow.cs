/*
 * A Windows Forms control edits one CSS shadow value, either box-shadow or text-shadow, using an
 * enable checkbox, horizontal and vertical offsets with units, a radius, an inset option and a
 * colour combo. The Value setter parses a CSS string with BoxShadowCssElement and fills the
 * controls while events are locked. Each user edit then goes through a handler that calls
 * SaveData, which passes this control to the parent window, and then ShowPreview, which builds
 * preview HTML. acceptValue rebuilds the shadow string from the controls, and getAllCss wraps it
 * into declarations, adding -moz- and -webkit- copies for box-shadow. A shared events-lock counter
 * keeps every handler from saving or previewing while the code itself is changing controls. Escape
 * is caught in ProcessKeyPreview, which moves selection to the parent and clears queued character
 * messages.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.DesignerUtilities;
using System.Drawing;
using System.Globalization;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    [CssElementIdentifier("box-shadow, text-shadow")]
    public class BoxShadow : UserControl, ICssGroupSettingsClientComponent, ICssSettingsClientComponent, ICssColorSettingComponent
    {
        // Parametry zprav a virtualni klavesa
        private const int WM_KEYDOWN = 0x0100;
        private const int VK_ESCAPE = 27;

        /// <summary>
        /// Win32 message codes. WM_CHAR, WM_SYSCHAR and WM_IME_CHAR are passed to
        /// RemovePendingMessages to drop queued character messages after Escape has been handled.
        /// </summary>
        private const int WM_KEYUP = 0x0101;
        private const int WM_CHAR = 0x0102;
        private const int WM_SYSCHAR = 0x0106;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_SYSKEYUP = 0x0105;
        private const int WM_IME_CHAR = 0x0286;

        private static Keys[] hexaKeys = new[] {
          Keys.D0, Keys.D1, Keys.D2, Keys.D3, Keys.D4, Keys.D5, Keys.D6, Keys.D7, Keys.D8, Keys.D9,
          Keys.A, Keys.B, Keys.C, Keys.D, Keys.E, Keys.F,
        };

        // Struktura  zpravy (MSG)
        [StructLayout(LayoutKind.Sequential)]
        private struct MSG
        {
            /// <summary>
            /// Keep these fields in this order and with these types, because the sequential layout
            /// is marshalled directly as the native MSG structure that PeekMessage fills.
            /// </summary>
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public int pt_x;
            public int pt_y;
        }

        // PeekMessage - Pri vraceni True obsahuje struktura MSG dalsi zpravu
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        static extern bool PeekMessage([In, Out] ref MSG msg, HandleRef hwnd, int msgMin, int msgMax, int remove);

        private double transparency = 0;
        /// <summary>
        /// Set through Infrastructure and also given to cbColors; getText and UpdateGUI read it
        /// without a null check, so it must be assigned before either runs.
        /// </summary>
        private DesignerInfrastructure infrastructure;
        private bool isTransparentInList = false;
        /// <summary>
        /// Receives SaveCssValue calls and preview HTML. SaveData accepts a null parent, but
        /// ShowPreview and Escape handling do not, so it must be set before those run.
        /// </summary>
        private ICssSettingsParentWindow parentWindow;
        private string styleName;
        private string defaultValue;
        private string elementName;
        /// <summary>
        /// Localized text that UpdateGUI loads each time it runs.
        /// </summary>
        string transparentName;
        private NamedColorList _customColors;
        private List<DerivedNamedColor> _predefinedColors;
        public event EventHandler CustomColorsChanged;
        private int _UnknownColorIndex = -1;

        /// <summary>
        /// Links the colour combo to its delete and new buttons, its code box and its transparency
        /// spinner, so the combo drives those controls; choosing transparent starts disabled.
        /// </summary>
        public BoxShadow()
        {
            InitializeComponent();
            cbColors.DeleteColorButton = btnRemoveCustom;
            cbColors.NewColorButton = btnColorSelect;
            cbColors.ColorCodeBox = tbColorCode;
            cbColors.numTransparency = numTransparency;
            // Picking a colour leads to colorValueChanged, which saves and previews unless events
            // are locked.
            cbColors.OnColorSelected += cbColors_OnColorSelected;
            cbColors.OnCustomColorsChanged += cbColors_OnCustomColorsChanged;
            cbColors.TransparentEnabled = false;
        }

        void cbColors_OnColorSelected(object sender, EventArgs e)
        {
           colorValueChanged();
        }

        void cbColors_OnCustomColorsChanged(object sender, EventArgs e)
        {
            // Passes changes to the custom colour list on to subscribers of CustomColorsChanged.
            RaiseCustomColorsChanged();
        }
        /// <summary>
        /// Used events lock counter.
        /// </summary>
        private int eventsLock = 0;
        /// <summary>
        /// Lock events.
        /// </summary>
        private void lockEvents()
        {
            // A counter is used rather than a flag so nested lock and unlock pairs work. For
            // example, the Value setter locks and then calls chkShadowEnabled_CheckedChanged, and
            // events stay locked until the outermost unlock.
            eventsLock++;
        }
        /// <summary>
        /// Unlock events.
        /// </summary>
        private void unlockEvents()
        {
            // An extra unlock with no matching lock stops at zero, so the counter never goes
            // negative.
            if (eventsLock > 0)
            {
                eventsLock--;
            }
        }
        /// <summary>
        /// True when events are locked.
        /// </summary>
        /// <returns>True when events are locked.</returns>
        private bool eventsLocked()
        {
            return ((eventsLock > 0));
        }
        /// <summary>
        /// Control.
        /// </summary>
        public UserControl Control
        {
            get
            {
                return this;
            }
        }
        /// <summary>
        /// Infrastructure.
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            get
            {
                return infrastructure;
            }
            set
            {
                infrastructure = value;
                cbColors.setInfrastructure(value);
            }
        }
        /// <summary>
        /// Parent.
        /// </summary>
        public ICssSettingsParentWindow ParentWindow
        {
            get
            {
                return parentWindow;
            }
            set
            {
                parentWindow = value;
            }
        }
        /// <summary>
        /// Current prefix of style name.
        /// </summary>
        public string StyleName
        {
            get
            {
                return styleName;
            }
            set
            {
                styleName = value;
            }
        }
        /// <summary>
        /// Default value.
        /// </summary>
        public string DefaultValue
        {
            get
            {
                return defaultValue;
            }
            set
            {
                defaultValue = value;
            }
        }
        /// <summary>
        /// Name of element.
        /// </summary>
        public string ElementName
        {
            get
            {
                return elementName;
            }
            set
            {
                elementName = value;
            }
        }

        /// <summary>
        /// Passed to parentWindow.ShowPreview, which decides whether this control builds its own
        /// preview.
        /// </summary>
        public CssXmlElement CssXmlElement { get; set; }


        /// <summary>
        /// Zapise data do parenta
        /// </summary>
        public void SaveData()
        {
            // Passes this control itself to the parent's SaveCssValue; nothing happens when no
            // parent has been set.
            if (parentWindow != null) parentWindow.SaveCssValue(this);
        }

        /// <summary>
        /// Get value.
        /// </summary>
        public string Value
        {
            get
            {
                // Built from the current controls using the colour's normal (non-preview) CSS
                // value.
                string result = acceptValue(false);
                return result;
            }
            set
            {
                // Locked so that control changes made below neither save nor preview.
                lockEvents();
                try
                {
                    // checkbox
                    if (String.IsNullOrEmpty(value))
                        chkShadowEnabled.Checked = false;
                    else
                        chkShadowEnabled.Checked = true;
                    // Setting Checked to the value it already has raises no CheckedChanged, so the
                    // handler is called directly to sync pnlDesktop.Enabled and the warning text.
                    // Because events are locked here, it skips filling defaults and saving.
                    chkShadowEnabled_CheckedChanged(this, EventArgs.Empty);

                    var css = new BoxShadowCssElement(value);

                    // When the parsed string has no colour, the combo keeps its previous colour.
                    if (!css.ColorValue.IsEmpty)
                    {
                        cbColors.CssValue = css.ColorValue.RawValue;
                    }

                    // Offsets missing from the string are set to Int32.MinValue by showNumValue,
                    // which marks the field as unset.
                    showNumValue(css.XOffset, ceHValue, cbHUnits);
                    showNumValue(css.YOffset, ceVValue, cbVUnits);
                    // The radius has no unit combo, so its parsed unit is dropped, and
                    // acceptOffset later writes it as px.
                    showNumValue(css.Radius, ceRadius, null);
                    chbInset.Checked = css.IsInset;
                }
                finally
                {
                    unlockEvents();
                }

                // Runs after the unlock because ShowPreview returns at once while events are
                // locked.
                ShowPreview();
            }
        }

        /// <summary>
        /// Joins two pieces with one space and adds no separator when either is empty. For example,
        /// ("2px","3px") gives "2px 3px" and ("","3px") gives "3px".
        /// </summary>
        private string appendValue(string s, string value)
        {
            if (!String.IsNullOrEmpty(s) && !String.IsNullOrEmpty(value))
                s += " ";
            s += value;
            return s;
        }

        /// <summary>
        /// Sestavi hodnotu stinu z gui prvku.
        /// </summary>
        /// <returns>Accepted value.</returns>
        private string acceptValue(bool forPreview)
        {
            // Pieces are added in the order horizontal offset, vertical offset, radius, then inset
            // prefix, then colour. For example, offsets 2 px and 2 px, radius 5 and inset checked
            // give "inset 2px 2px 5px" followed by the colour.
            string result = String.Empty;

            // A disabled shadow gives an empty string, and getAllCss then leaves out the
            // declaration entirely.
            if (!chkShadowEnabled.Checked)
                return String.Empty;

            string offset1 = acceptOffset(ceHValue, cbHUnits);
            result = appendValue(result, offset1);

            string offset2 = acceptOffset(ceVValue, cbVUnits);
            result = appendValue(result, offset2);

            string offset3 = acceptOffset(ceRadius, null);
            result = appendValue(result, offset3);

            // "inset" is added only when at least one length is present, so it never appears alone
            // before the colour.
            if (chbInset.Checked && !String.IsNullOrEmpty(result))
                result = "inset " + result;

            string color = cbColors.CssValue;
            // The preview uses the combo's preview form of the colour instead of the value that
            // gets saved.
            if (forPreview)
                color = cbColors.CssValueForPreview;

            result = appendValue(result, color);

            return result;
        }

        /// <summary>
        /// Formats the number with the invariant culture so the decimal separator is always a
        /// point, e.g. 2.5 with em gives "2.5em". An unset field gives an empty string, and px is
        /// used when there is no unit combo or nothing is selected in it.
        /// </summary>
        private string acceptOffset(CurrencyEdit ceValue, ComboBox cbUnits)
        {
            if (!ceValue.IsNull())
            {
                string number = String.Format(CultureInfo.InvariantCulture, "{0}", ceValue.Value);
                string unit = "px";
                if (cbUnits != null && cbUnits.SelectedItem != null)
                    unit = cbUnits.SelectedItem.ToString();
                return number + unit;
            }
            else
                return String.Empty;
        }

        /// <summary>
        /// Ukaze hodnotu v zadanych gui prvcich.
        /// </summary>
        /// <param name="cssValue">Hodnota ve forme css, cislo s jednotkou.</param>
        /// <param name="ceValue">Pole pro cislo</param>
        /// <param name="cbUnits">Combobox s jednotkama</param>
        private void showNumValue(NumericCssValue cssValue, CurrencyEdit ceValue, ComboBox cbUnits)
        {
            // An empty value marks the field unset with Int32.MinValue and leaves the unit combo
            // unchanged.
            if (cssValue.IsEmpty)
            {
                ceValue.Value = Int32.MinValue;
            }
            else
            {
                // The unit is selected by matching the parsed unit string against the combo items.
                ceValue.Value = cssValue.NumValue;
                if (cbUnits != null)
                    cbUnits.SelectedItem = cssValue.Unit;
            }
        }

        /// <summary>
        /// Rozdeli retezec s cislem a jednotkou.
        /// </summary>
        /// <param name="input">Vstup.</param>
        /// <param name="number">Vystupni cislo.</param>
        /// <param name="unit">Vystupni jednotka. Kdyz chybi, je px.</param>
        private void GetNumberAndUnit(string input, out double number, out string unit)
        {
            // Sorts each character into the number when it is a digit or '.', and into the unit
            // otherwise. For example, "2.5em" gives 2.5 and "em", and "12" gives 12 and "px".
            string strNum = string.Empty;
            unit = String.Empty;
            for (int i = 0; i <= input.Length - 1; i++)
            {
                if (".0123456789".IndexOf(input[i]) > -1) strNum += input[i];
                else unit += input[i];
            }

            strNum = strNum.Trim();
            unit = unit.Trim().ToLower();

            double d;
            // A number part that cannot be parsed becomes 0 rather than an error.
            if (!Double.TryParse(strNum, out d)) d = 0;
            number = d;
            if (unit == String.Empty) unit = "px";
        }

        private string getText(string key)
        {
            // Every key is looked up under the CssBoxShadowSettingComponent prefix.
            return infrastructure.LanguageManager.GetString("CssBoxShadowSettingComponent." + key);
        }
        /// <summary>
        /// Update gui.
        /// </summary>
        public void UpdateGUI()
        {
            // Locked so that any change events raised while texts are re-localized do not save or
            // preview.
            lockEvents();
            try
            {
                transparentName = getText("TransparentColorName");

                //reset texts in the controls
                infrastructure.LanguageManager.LocalizeControl("Normal", this, "CssBoxShadowSettingComponent");

                cbColors.setInfrastructure(infrastructure);
            }
            finally
            {
                unlockEvents();
            }
        }

        public void BeforeControlShow()
        {
            // Inset applies only to box-shadow, so the checkbox is shown only for that element.
            chbInset.Visible = (elementName == "box-shadow");
        }

        /// <summary>
        /// Set default value.
        /// </summary>
        public void SetDefaultValue()
        {
            // The Value setter fills the controls and previews; SaveData then writes the default
            // out, because the setter itself never saves.
            Value = defaultValue;
            SaveData();
        }
        private void ShowPreview()
        {
            // Returns while events are locked, so filling controls from code never rebuilds the
            // preview.
            if (eventsLocked()) return;

            if (parentWindow.ShowPreview(CssXmlElement))
            {
                // Specialni mod v ICssSettingsParentWindow, kdy se nezobrazuje nahled, nebot' se templete provadi jako 
                // styly elementu, ktery je cilenym elementem teto komponenty a pros se pouziji primo styly cilneho elementu
            }
            else
            {
                // Repeats the value for each vendor-prefixed element. For box-shadow with value v
                // this gives "-moz-box-shadow:v; -webkit-box-shadow:v; ", and for text-shadow it
                // gives an empty string.
                string otherCss = string.Empty;
                var val = acceptValue(true);
                foreach (string element in OtherElements)
                {
                    otherCss += element + ":" + val;
                    otherCss += "; ";
                }

                // A style name containing ":hover" switches the generator to hover mode; styleName
                // must be non-null here.
                bool isHover = styleName.Contains(":hover");
                string html = string.Empty;
                // Any element name other than "box-shadow" is previewed as a text shadow.
                if (elementName == "box-shadow") html = HTMLPreviewCodeGenerator.GenerateCodeForBoxShadow(elementName, val, otherCss, isHover);
                else html = HTMLPreviewCodeGenerator.GenerateCodeForTextShadow(elementName, val, otherCss, isHover);
                parentWindow.ShowPreview(html);
            }
        }

        /// <summary>
        /// Attached to both OnValueChanged and TextChanged of all three number fields, so it runs
        /// on typing as well as on committed changes.
        /// </summary>
        private void ceValue_OnValueChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;

            if (sender is CurrencyEdit)
            {
                CurrencyEdit ce = sender as CurrencyEdit;
                lockEvents();
                try
                {
                    try
                    {
                        // Copies the value being typed into Value under the lock, so this
                        // assignment does not re-enter the handler. An unset current value is
                        // skipped, and any exception here is ignored so saving still happens.
                        if (ce.Value != ce.CurrentValue && ce.CurrentValue != Int32.MinValue)
                            ce.Value = ce.CurrentValue;
                    }
                    catch { }
                }
                finally
                {
                    unlockEvents();
                }

                // The radius field has no unit combo; for the offsets, entering a non-zero value
                // with no unit selected picks px. Setting SelectedItem raises
                // cbUnits_SelectedIndexChanged, which also saves and previews.
                ComboBox cbUnits = null;
                if (ce == ceVValue) cbUnits = cbVUnits;
                if (ce == ceHValue) cbUnits = cbHUnits;
                if (cbUnits != null && cbUnits.SelectedItem == null && ce.Value != 0 && !(ce.IsNull()))
                {
                    cbUnits.SelectedItem = "px";
                }
            }
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Also attached to chbInset.CheckedChanged, so toggling inset saves and previews through
        /// this handler.
        /// </summary>
        private void cbUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;

            SaveData();
            ShowPreview();
        }

        private void pnlDesktop_MouseDoubleClick(object sender, MouseEventArgs e)
        {
           
        }

        private void pnlDesktop_Paint(object sender, PaintEventArgs e)
        {
            
        }

        /// <summary>
        /// Transparent color.
        /// </summary>
        public bool TransparentEnabled
        {
            get
            {
                return false;
            }
            set
            {
                cbColors.TransparentEnabled = value;
            }
        }
        /// <summary>
        /// Fallback value
        /// </summary>
        public string FallBackValue
        {
            get
            {
                return String.Empty;
            }
        }
        public string[] FallBackValues
        {
            get
            {
                return null;
            }
        }

        public bool AutoEnabled
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Personal color list
        /// </summary>
        public NamedColorList CustomColors
        {
            get { return _customColors; }
            // The list is also handed to cbColors, which shows and edits it.
            set
            {
                _customColors = value;
                cbColors.CustomColors = value;
            }
        }

        /// <summary>
        /// Predefined color list.
        /// </summary>
        public List<DerivedNamedColor> PredefinedColors
        {
            get { return _predefinedColors; }
            set
            {
                _predefinedColors = value;
                // Handed to cbColors as well so the combo can offer these colours.
                cbColors.PredefinedColors = value;
            }
        }

        public string[] OtherElements
        {
            get
            {
                // box-shadow gets the two vendor-prefixed names; every other element gets an empty
                // array. A new array is built on each call.
                if (elementName == "box-shadow") return "-moz-box-shadow;-webkit-box-shadow".Split(';');
                else return new string[] { };
            }
        }

        public void SetElementValue(string element, string value)
        {
        }

        public string GetElementValue(string element)
        {
            // Ignores the element argument, so every prefixed element gets the same value as the
            // control itself.
            return Value;
        }

        public void SetElementDefaultValue(string element, string value)
        {
        }

        /// <summary>
        /// Builds a declaration list joined by "; " and adds nothing for an empty value. For
        /// example, ("", "a", "2px") gives "a: 2px", and adding ("b", "3px") then gives "a: 2px; b:
        /// 3px".
        /// </summary>
        private string appendValue(string originalValue, string elementName, string value)
        {
            string result = originalValue;
            if (!String.IsNullOrEmpty(result) && !String.IsNullOrEmpty(value))
                result += "; ";
            if (!String.IsNullOrEmpty(value))
                result = result + elementName + ": " + value;
            return result;
        }

        /// <summary>
        /// Vrati css pro zadany element
        /// </summary>
        /// <param name="forPreview">Jestli se ceka na html zdrojak pro template nebo jen pro nahled</param>
        /// <returns>Css zdrojak pro zadany element</returns>
        public string getAllCss(bool forPreview)
        {
            // Prefixed entries come from GetElementValue, which uses the non-preview colour, while
            // the element's own entry follows forPreview. When the shadow is disabled, every piece
            // is empty and the result is "".
            string result = String.Empty;

            foreach (var element in OtherElements)
                result = appendValue(result, element, GetElementValue(element));

            var ownValue = acceptValue(forPreview);
            result = appendValue(result, ElementName, ownValue);                

            return result;
        }

        private void RaiseCustomColorsChanged()
        {
            if (CustomColorsChanged != null) CustomColorsChanged(this, EventArgs.Empty);
        }

        private void colorValueChanged()
        {
            // Colour changes made by the code while events are locked neither save nor preview.
            if (eventsLocked()) return;
            SaveData();
            ShowPreview();
        }

        private void tbColorCode_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void tbColorCode_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {

        }


        string getFallBackValue()
        {
            // A transparent solid colour becomes an empty string; any other solid colour is
            // returned as is.
            if (cbColors.CssValueSolid == "transparent") return String.Empty;
            else return cbColors.CssValueSolid;
        }

        private void chkShadowEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the shadow greys out every editing control at once, because they all sit
            // in pnlDesktop.
            pnlDesktop.Enabled = chkShadowEnabled.Checked;

            // The warning text appears only while a text shadow is enabled.
            if (elementName == "text-shadow" && chkShadowEnabled.Checked)
                warningPanel1.Text = getText("text-shadow.warning");
            else
                warningPanel1.Text = string.Empty;

            if (!eventsLocked())
            {
                // Turning the shadow on with no colour chosen fills in starting values: black,
                // offsets 2 and 2, radius 5 and transparency 30. With no unit selected,
                // acceptValue then gives "2px 2px 5px" followed by the colour.
                if (chkShadowEnabled.Checked && cbColors.SelectedItem == null)
                {
                    cbColors.SelectedItem = Color.Black;
                    ceHValue.Value = 2;
                    ceVValue.Value = 2;
                    ceRadius.Value = 5;
                    numTransparency.Value = 30;
                }
                SaveData();
                ShowPreview();
            }
        }

        private void BoxShadow_KeyDown(object sender, KeyEventArgs e)
        {
            // Handles Escape only when no child control has already handled it.
            if (e.KeyCode == Keys.Escape && !e.Handled)
            {
                parentWindow.SelectParent();
                e.Handled = true;
            }
        }

        protected override bool ProcessKeyPreview(ref Message m)
        {
            // Builds key data from the virtual key in wParam combined with the modifier keys
            // currently held.
            KeyEventArgs ke = new KeyEventArgs((Keys)m.WParam.ToInt32() | ModifierKeys);

            // Bit 30 of lParam is the key's previous state; zero means a first press, so holding
            // Escape down acts only once instead of on each repeat.
            if (ke.KeyCode == Keys.Escape && m.Msg == WM_KEYDOWN && ((m.LParam.ToInt64() >> 30) & 1) == 0)
            {
                // tady jeste musim zjistit, jestli snad neni prave otevreny
                // ComboBox, protoze jestli je otevrenej, tak ho stejnak controls
                // nedostane, a tudiz svoji metodu na obsluhu, ktera by mel ten combobox zavrit

                if (this.ActiveControl != null)
                {
                    bool doIt = true;
                    if (this.ActiveControl is ComboBox)
                    {
                        ComboBox cb = this.ActiveControl as ComboBox;
                        if (cb.DroppedDown) doIt = false;
                    }

                    if (doIt)
                    {
                        // Both flags are set here, so both branches below run.
                        ke.SuppressKeyPress = true;
                        ke.Handled = true;

                        // Musi se odstranit z message queue char, ktery by jinak zpusobil neocekavanou
                        // expanzi textu v controlu v pripade delsiho stisku klavesy
                        if (ke.SuppressKeyPress)
                        {
                            RemovePendingMessages(WM_CHAR, WM_CHAR);
                            RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
                            RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
                        }

                        if (ke.Handled)
                        {
                            parentWindow.SelectParent();
                            // Returning true marks the message as processed, so the focused child
                            // never receives this Escape.
                            return ke.Handled;
                        }
                    }
                }
            }

            // Every other key, and Escape while a combo's dropdown is open, follows the default
            // path.
            return base.ProcessKeyPreview(ref m);
        }

        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            // Handle is read only while the control is not disposed.
            if (!IsDisposed)
            {
                MSG message = new MSG();
                // PeekMessage with remove flag 1 takes one matching message off this window's
                // queue; the loop repeats until none in the range remain.
                IntPtr handle = Handle; ;
                while (PeekMessage(ref message, new HandleRef(this, handle), msgMin, msgMax, 1)){};
            }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cbHUnits = new System.Windows.Forms.ComboBox();
            this.ceHValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lblHInfo = new System.Windows.Forms.Label();
            this.pnlDesktop = new System.Windows.Forms.Panel();
            this.btnRemoveCustom = new System.Windows.Forms.Button();
            this.lblColorTitle = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lblOffsetTitle = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.numTransparency = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.lblTransparency = new System.Windows.Forms.Label();
            this.chbInset = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbColorCode = new System.Windows.Forms.MaskedTextBox();
            this.lblColorCode = new System.Windows.Forms.Label();
            this.btnColorSelect = new System.Windows.Forms.Button();
            this.cbColors = new ColorCombo();
            this.lblRadius = new System.Windows.Forms.Label();
            this.lblVInfo = new System.Windows.Forms.Label();
            this.ceRadius = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.ceVValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.cbVUnits = new System.Windows.Forms.ComboBox();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkShadowEnabled = new System.Windows.Forms.CheckBox();
            this.warningPanel1 = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
            this.pnlDesktop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTransparency)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbHUnits
            // 
            this.cbHUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHUnits.FormattingEnabled = true;
            this.cbHUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
            this.cbHUnits.Location = new System.Drawing.Point(128, 30);
            this.cbHUnits.Name = "cbHUnits";
            this.cbHUnits.Size = new System.Drawing.Size(36, 21);
            this.cbHUnits.TabIndex = 1;
            this.cbHUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
            // 
            // ceHValue
            // 
            this.ceHValue.AutoUpdateInterval = 1500;
            this.ceHValue.AutoUpdateValue = false;
            this.ceHValue.CurrencyFormat = "{0}";
            this.ceHValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceHValue.IgnoreDecimalSeparator = false;
            this.ceHValue.Location = new System.Drawing.Point(80, 30);
            this.ceHValue.MaxLength = 20;
            this.ceHValue.MinusValueEnabled = true;
            this.ceHValue.Name = "ceHValue";
            this.ceHValue.NullString = "(nezadáno)";
            this.ceHValue.NumberFormat = "#,##0.00";
            this.ceHValue.Size = new System.Drawing.Size(42, 20);
            this.ceHValue.TabIndex = 0;
            this.ceHValue.Text = "0";
            this.ceHValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceHValue.TruncateNumberFormat = "#,##0.";
            this.ceHValue.Value = 0D;
            this.ceHValue.OnValueChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            this.ceHValue.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            // 
            // lblHInfo
            // 
            this.lblHInfo.AutoSize = true;
            this.lblHInfo.Location = new System.Drawing.Point(8, 32);
            this.lblHInfo.Name = "lblHInfo";
            this.lblHInfo.Size = new System.Drawing.Size(66, 13);
            this.lblHInfo.TabIndex = 7;
            this.lblHInfo.Text = "Horizontálně";
            // 
            // pnlDesktop
            // 
            this.pnlDesktop.AutoScroll = true;
            this.pnlDesktop.BackColor = System.Drawing.Color.Transparent;
            this.pnlDesktop.Controls.Add(this.btnRemoveCustom);
            this.pnlDesktop.Controls.Add(this.lblColorTitle);
            this.pnlDesktop.Controls.Add(this.lblOffsetTitle);
            this.pnlDesktop.Controls.Add(this.label1);
            this.pnlDesktop.Controls.Add(this.numTransparency);
            this.pnlDesktop.Controls.Add(this.lblTransparency);
            this.pnlDesktop.Controls.Add(this.chbInset);
            this.pnlDesktop.Controls.Add(this.label2);
            this.pnlDesktop.Controls.Add(this.tbColorCode);
            this.pnlDesktop.Controls.Add(this.lblColorCode);
            this.pnlDesktop.Controls.Add(this.btnColorSelect);
            this.pnlDesktop.Controls.Add(this.cbColors);
            this.pnlDesktop.Controls.Add(this.lblRadius);
            this.pnlDesktop.Controls.Add(this.lblVInfo);
            this.pnlDesktop.Controls.Add(this.cbHUnits);
            this.pnlDesktop.Controls.Add(this.ceRadius);
            this.pnlDesktop.Controls.Add(this.ceVValue);
            this.pnlDesktop.Controls.Add(this.ceHValue);
            this.pnlDesktop.Controls.Add(this.lblHInfo);
            this.pnlDesktop.Controls.Add(this.cbVUnits);
            this.pnlDesktop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDesktop.Location = new System.Drawing.Point(0, 65);
            this.pnlDesktop.Name = "pnlDesktop";
            this.pnlDesktop.Size = new System.Drawing.Size(446, 130);
            this.pnlDesktop.TabIndex = 20;
            this.pnlDesktop.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlDesktop_Paint);
            this.pnlDesktop.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pnlDesktop_MouseDoubleClick);
            // 
            // btnRemoveCustom
            // 
            this.btnRemoveCustom.Location = new System.Drawing.Point(394, 30);
            this.btnRemoveCustom.Name = "btnRemoveCustom";
            this.btnRemoveCustom.Size = new System.Drawing.Size(22, 21);
            this.btnRemoveCustom.TabIndex = 121;
            this.btnRemoveCustom.Text = "×";
            this.btnRemoveCustom.UseVisualStyleBackColor = true;
            // 
            // lblColorTitle
            // 
            this.lblColorTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblColorTitle.GradientEndColor = System.Drawing.Color.Transparent;
            this.lblColorTitle.GradientHeight = 1;
            this.lblColorTitle.GradientLength = 80;
            this.lblColorTitle.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblColorTitle.LineStartLeft = 0;
            this.lblColorTitle.LineStartTop = 18;
            this.lblColorTitle.Location = new System.Drawing.Point(191, 8);
            this.lblColorTitle.Name = "lblColorTitle";
            this.lblColorTitle.Size = new System.Drawing.Size(198, 19);
            this.lblColorTitle.TabIndex = 120;
            this.lblColorTitle.Text = "Barva stínu";
            // 
            // lblOffsetTitle
            // 
            this.lblOffsetTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblOffsetTitle.GradientEndColor = System.Drawing.Color.Transparent;
            this.lblOffsetTitle.GradientHeight = 1;
            this.lblOffsetTitle.GradientLength = 80;
            this.lblOffsetTitle.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblOffsetTitle.LineStartLeft = 0;
            this.lblOffsetTitle.LineStartTop = 18;
            this.lblOffsetTitle.Location = new System.Drawing.Point(9, 8);
            this.lblOffsetTitle.Name = "lblOffsetTitle";
            this.lblOffsetTitle.Size = new System.Drawing.Size(165, 19);
            this.lblOffsetTitle.TabIndex = 120;
            this.lblOffsetTitle.Text = "Posunutí stínu";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(351, 86);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(15, 13);
            this.label1.TabIndex = 119;
            this.label1.Text = "%";
            // 
            // numTransparency
            // 
            this.numTransparency.Location = new System.Drawing.Point(298, 83);
            this.numTransparency.Name = "numTransparency";
            this.numTransparency.Size = new System.Drawing.Size(47, 20);
            this.numTransparency.TabIndex = 118;
            // 
            // lblTransparency
            // 
            this.lblTransparency.AutoSize = true;
            this.lblTransparency.Location = new System.Drawing.Point(191, 85);
            this.lblTransparency.Name = "lblTransparency";
            this.lblTransparency.Size = new System.Drawing.Size(63, 13);
            this.lblTransparency.TabIndex = 117;
            this.lblTransparency.Text = "Průhlednost";
            // 
            // chbInset
            // 
            this.chbInset.AutoSize = true;
            this.chbInset.Location = new System.Drawing.Point(80, 109);
            this.chbInset.Name = "chbInset";
            this.chbInset.Size = new System.Drawing.Size(78, 17);
            this.chbInset.TabIndex = 20;
            this.chbInset.Text = "vnitřní stín";
            this.chbInset.UseVisualStyleBackColor = true;
            this.chbInset.CheckedChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(128, 85);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(18, 13);
            this.label2.TabIndex = 19;
            this.label2.Text = "px";
            // 
            // tbColorCode
            // 
            this.tbColorCode.AsciiOnly = true;
            this.tbColorCode.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.tbColorCode.Location = new System.Drawing.Point(298, 55);
            this.tbColorCode.Mask = "\\#AAAAAA";
            this.tbColorCode.Name = "tbColorCode";
            this.tbColorCode.Size = new System.Drawing.Size(72, 20);
            this.tbColorCode.TabIndex = 17;
            // 
            // lblColorCode
            // 
            this.lblColorCode.AutoSize = true;
            this.lblColorCode.Location = new System.Drawing.Point(191, 58);
            this.lblColorCode.Name = "lblColorCode";
            this.lblColorCode.Size = new System.Drawing.Size(55, 13);
            this.lblColorCode.TabIndex = 18;
            this.lblColorCode.Text = "Kód barvy";
            // 
            // btnColorSelect
            // 
            this.btnColorSelect.Location = new System.Drawing.Point(372, 30);
            this.btnColorSelect.Name = "btnColorSelect";
            this.btnColorSelect.Size = new System.Drawing.Size(22, 21);
            this.btnColorSelect.TabIndex = 16;
            this.btnColorSelect.Text = "…";
            this.btnColorSelect.UseVisualStyleBackColor = true;
            // 
            // cbColors
            // 
            this.cbColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbColors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColors.FormattingEnabled = true;
            this.cbColors.Location = new System.Drawing.Point(194, 31);
            this.cbColors.Name = "cbColors";
            this.cbColors.Size = new System.Drawing.Size(176, 21);
            this.cbColors.TabIndex = 15;
            // 
            // lblRadius
            // 
            this.lblRadius.AutoSize = true;
            this.lblRadius.Location = new System.Drawing.Point(9, 86);
            this.lblRadius.Name = "lblRadius";
            this.lblRadius.Size = new System.Drawing.Size(47, 13);
            this.lblRadius.TabIndex = 10;
            this.lblRadius.Text = "Hloubka";
            // 
            // lblVInfo
            // 
            this.lblVInfo.AutoSize = true;
            this.lblVInfo.Location = new System.Drawing.Point(8, 56);
            this.lblVInfo.Name = "lblVInfo";
            this.lblVInfo.Size = new System.Drawing.Size(54, 13);
            this.lblVInfo.TabIndex = 10;
            this.lblVInfo.Text = "Vertikálně";
            // 
            // ceRadius
            // 
            this.ceRadius.AutoUpdateInterval = 1500;
            this.ceRadius.AutoUpdateValue = false;
            this.ceRadius.CurrencyFormat = "{0}";
            this.ceRadius.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceRadius.IgnoreDecimalSeparator = false;
            this.ceRadius.Location = new System.Drawing.Point(80, 83);
            this.ceRadius.MaxLength = 20;
            this.ceRadius.MinusValueEnabled = false;
            this.ceRadius.Name = "ceRadius";
            this.ceRadius.NullString = "(nezadáno)";
            this.ceRadius.NumberFormat = "#,##0.00";
            this.ceRadius.Size = new System.Drawing.Size(42, 20);
            this.ceRadius.TabIndex = 2;
            this.ceRadius.Text = "0";
            this.ceRadius.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceRadius.TruncateNumberFormat = "#,##0.";
            this.ceRadius.Value = 0D;
            this.ceRadius.OnValueChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            this.ceRadius.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            // 
            // ceVValue
            // 
            this.ceVValue.AutoUpdateInterval = 1500;
            this.ceVValue.AutoUpdateValue = false;
            this.ceVValue.CurrencyFormat = "{0}";
            this.ceVValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceVValue.IgnoreDecimalSeparator = false;
            this.ceVValue.Location = new System.Drawing.Point(80, 51);
            this.ceVValue.MaxLength = 20;
            this.ceVValue.MinusValueEnabled = true;
            this.ceVValue.Name = "ceVValue";
            this.ceVValue.NullString = "(nezadáno)";
            this.ceVValue.NumberFormat = "#,##0.00";
            this.ceVValue.Size = new System.Drawing.Size(42, 20);
            this.ceVValue.TabIndex = 2;
            this.ceVValue.Text = "0";
            this.ceVValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceVValue.TruncateNumberFormat = "#,##0.";
            this.ceVValue.Value = 0D;
            this.ceVValue.OnValueChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            this.ceVValue.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            // 
            // cbVUnits
            // 
            this.cbVUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVUnits.FormattingEnabled = true;
            this.cbVUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
            this.cbVUnits.Location = new System.Drawing.Point(128, 51);
            this.cbVUnits.Name = "cbVUnits";
            this.cbVUnits.Size = new System.Drawing.Size(36, 21);
            this.cbVUnits.TabIndex = 3;
            this.cbVUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
            // 
            // colorDialog
            // 
            this.colorDialog.FullOpen = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkShadowEnabled);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(446, 25);
            this.panel1.TabIndex = 121;
            // 
            // chkShadowEnabled
            // 
            this.chkShadowEnabled.AutoSize = true;
            this.chkShadowEnabled.Location = new System.Drawing.Point(12, 8);
            this.chkShadowEnabled.Name = "chkShadowEnabled";
            this.chkShadowEnabled.Size = new System.Drawing.Size(78, 17);
            this.chkShadowEnabled.TabIndex = 0;
            this.chkShadowEnabled.Text = "Použít stín";
            this.chkShadowEnabled.UseVisualStyleBackColor = true;
            this.chkShadowEnabled.CheckedChanged += new System.EventHandler(this.chkShadowEnabled_CheckedChanged);
            // 
            // warningPanel1
            // 
            this.warningPanel1.AutoHide = true;
            this.warningPanel1.BackgroundColorEnd = System.Drawing.Color.PaleGoldenrod;
            this.warningPanel1.BackgroundColorStart = System.Drawing.SystemColors.Info;
            this.warningPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.warningPanel1.FrameColor = System.Drawing.Color.Silver;
            this.warningPanel1.Location = new System.Drawing.Point(0, 0);
            this.warningPanel1.Name = "warningPanel1";
            this.warningPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.warningPanel1.SelectedIndex = -1;
            this.warningPanel1.Size = new System.Drawing.Size(446, 40);
            this.warningPanel1.SoundForInfoEnabled = false;
            this.warningPanel1.SoundForLightWarningEnabled = false;
            this.warningPanel1.SoundsEnabled = false;
            this.warningPanel1.Style = Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle.Info;
            this.warningPanel1.TabIndex = 121;
            this.warningPanel1.TextColor = System.Drawing.SystemColors.InfoText;
            this.warningPanel1.TextStyle = System.Drawing.FontStyle.Regular;
            // 
            // BoxShadow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlDesktop);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.warningPanel1);
            this.Name = "BoxShadow";
            this.Size = new System.Drawing.Size(446, 195);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BoxShadow_KeyDown);
            this.pnlDesktop.ResumeLayout(false);
            this.pnlDesktop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTransparency)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox cbHUnits;
        /// <summary>
        /// Int32.MinValue in this field means unset, and the horizontal offset is then left out of
        /// the shadow string.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceHValue;
        private System.Windows.Forms.Label lblHInfo;
        /// <summary>
        /// Holds all editing controls, so its Enabled state follows chkShadowEnabled.
        /// </summary>
        private System.Windows.Forms.Panel pnlDesktop;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceVValue;
        private System.Windows.Forms.ComboBox cbVUnits;
        private System.Windows.Forms.Label lblVInfo;
        private System.Windows.Forms.MaskedTextBox tbColorCode;
        private System.Windows.Forms.Label lblColorCode;
        private System.Windows.Forms.Button btnColorSelect;
        /// <summary>
        /// Owns the colour selection and, through the links set in the constructor, drives
        /// btnColorSelect, btnRemoveCustom, tbColorCode and numTransparency.
        /// </summary>
        private ColorCombo cbColors;
        private System.Windows.Forms.Label lblRadius;
        /// <summary>
        /// Has no unit combo, so the radius is always written with px.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceRadius;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Visible only for box-shadow; its state still feeds acceptValue.
        /// </summary>
        private System.Windows.Forms.CheckBox chbInset;
        private System.Windows.Forms.Label label1;
        private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numTransparency;
        private System.Windows.Forms.Label lblTransparency;
        private System.Windows.Forms.ColorDialog colorDialog;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel lblColorTitle;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel lblOffsetTitle;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// When unchecked, acceptValue returns an empty string whatever the other controls hold.
        /// </summary>
        private System.Windows.Forms.CheckBox chkShadowEnabled;
        /// <summary>
        /// Shows a localized warning only while a text shadow is enabled.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.WarningPanel warningPanel1;
        private System.Windows.Forms.Button btnRemoveCustom;
    }
}
