/*
 * A WinForms editor for a CSS transform value made of an optional translate part and an optional
 * scale part. The Value getter builds the string from the check boxes and number edits. The setter
 * parses a string through TransformCssElement and fills the controls while events are locked, then
 * refreshes the preview. While the lock counter is zero, edit handlers push the value to the
 * parent window through SaveData and request a preview; the parent may render it itself, or the
 * control builds vendor-prefixed CSS for HTMLPreviewCodeGenerator. ParentWindow and Infrastructure
 * must be set before any preview, localization or Escape handling, because those paths use them
 * without a null check.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.DesignerUtilities;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// Serves both the single-element and the group interfaces; for the group interface, every
    /// prefixed element name reports the same Value.
    /// </summary>
    [CssElementIdentifier("transform")]
    public class CssTransformSettingComponent : UserControl, ICssGroupSettingsClientComponent, ICssSettingsClientComponent
    {
        #region konstanty a struktury

        /// <summary>
        /// Window message codes matched in ProcessKeyPreview or passed to RemovePendingMessages as
        /// filter ranges.
        /// </summary>
        private const Int32 WM_KEYDOWN = 0x100;
        private const Int32 WM_KEYUP = 0x101;
        private const Int32 WM_CHAR = 0x102;
        private const Int32 WM_SYSCHAR = 0x106;
        private const Int32 WM_SYSKEYDOWN = 0x104;
        private const Int32 WM_SYSKEYUP = 0x105;
        private const Int32 WM_IME_CHAR = 0x286;
        private const Int32 VK_ESCAPE = 0x1B;

        /// <summary>
        /// The fields follow the Win32 MSG record in order, with the point split into two ints, so
        /// PeekMessage can fill the struct by reference; the field order must not change.
        /// </summary>
        struct MSG
        {
            public IntPtr hwnd;
            public Int32 message;
            public IntPtr wParam;
            public IntPtr lParam;
            public Int32 time;
            public Int32 pt_x;
            public Int32 pt_y;
        }

        #endregion

        #region Private data

        private DesignerInfrastructure infrastructure;
        private ICssSettingsParentWindow parentWindow;
        private String styleName;
        private String defaultValue;
        private String elementName;
        /// <summary>
        /// Holds the element handed to parentWindow.ShowPreview, which gets the first chance to
        /// render the preview.
        /// </summary>
        private Quaretix.InShop.Designer.Modules.LayoutModule.CssXmlElement br;

        /// <summary>
        /// Zamkne ovladac, aby se nechytaly zadne eventy. Je mozne zamykat rekurzivne.
        /// </summary>
        private void lockEvents()
        {
            // Locks nest: each lockEvents needs a matching unlockEvents, which callers here place
            // in a finally block so an exception cannot leave the control locked.
            eventsLock++;
        }

        /// <summary>
        /// Odemkne ovladac, aby se chytaly vsechny eventy. Je mozne odemykat rekurzivne.
        /// </summary>
        private void unlockEvents()
        {
            // The counter never drops below zero, so an unmatched unlock leaves the control
            // unlocked rather than negative.
            if (eventsLock > 0) eventsLock--;
        }

        /// <summary>
        /// Zjisti, jetli je ovladac uzamceny pro eventy.
        /// </summary>
        /// <returns>true, kdyz je uzamceny</returns>
        private Boolean eventsLocked()
        {
            return (eventsLock > 0);
        }

        /// <summary>
        /// Interni citac zakazu vzniku eventu.
        /// </summary>
        private int eventsLock = 0;
        #endregion


        private System.ComponentModel.IContainer components = null;

        public CssTransformSettingComponent()
        {
            InitializeComponent();
        }

        #region ICssSettingsClientComponent Members

        public UserControl Control
        {
            get { return this;}
        }

        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure;}
            set { infrastructure = value;}
        }

        public ICssSettingsParentWindow ParentWindow
        {
            get { return parentWindow;}
            set { parentWindow = value;}
        }

        public String StyleName
        {
            get { return styleName;}
            set { styleName = value;}
        }

        public String ElementName
        {
            get { return elementName; }
            set { elementName = value;}
        }

        public String DefaultValue
        {
            get { return defaultValue;}
            set { defaultValue = value;}
        }

        public Quaretix.InShop.Designer.Modules.LayoutModule.CssXmlElement CssXmlElement
        {
            get
            {
                return br;
            }
            set
            {
                br = value;
            }
        }

        /// <summary>
        /// Does nothing when no parent window is assigned; the parent receives the component
        /// itself.
        /// </summary>
        public void SaveData()
        {
            if (parentWindow != null) parentWindow.SaveCssValue(this);
        }

        /// <summary>
        /// Returns empty when the edit is null. Otherwise it formats the number in en-US so the
        /// decimal mark is always a point, and appends the selected unit only for a nonzero value;
        /// e.g. 12.5 with "px" gives "12.5px", and 0 gives "0".
        /// </summary>
        private string acceptValue(CurrencyEdit ce, ComboBox cbUnits)
        {
            double o = ce.Value;
            if (!ce.IsNull())
            {
                String unit = String.Empty;
                if (cbUnits != null)
                {
                    if (cbUnits.SelectedItem != null)
                    {
                        if (ce.Value != 0)
                        {
                            unit = cbUnits.SelectedItem.ToString();
                        }
                    }
                }
                return ce.Value.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US")) + unit;
            }
            else
                return String.Empty;
        }

        /// <summary>
        /// The edit holds a percentage, which becomes a CSS factor with two decimals in the
        /// invariant culture; e.g. 150 gives "1.50" and 100 gives "1.00".
        /// </summary>
        private string acceptScaleValue(CurrencyEdit ce)
        {
            double o = ce.Value;
            Boolean isNull = false;
            double val = (double)ce.Value / 100;
            return String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:f2}", val);
        }

        /// <summary>
        /// Inserts one space only when both parts are non-empty; e.g. "" plus "scale(1.50)" gives
        /// "scale(1.50)".
        /// </summary>
        private string appendValue(string originalValue, string value)
        {
            String rslt = originalValue;
            if (!String.IsNullOrEmpty(rslt))
            {
                if (!String.IsNullOrEmpty(value)) rslt += " ";
            }
            rslt += value;
            return rslt;
        }

        /// <summary>
        /// Empty when translate is unchecked. A null Y edit produces the one-argument form; e.g. X
        /// 10 with "px" and Y null gives "translate(10px)".
        /// </summary>
        private string acceptTranslate()
        {
            if (!this.chbTranslate.Checked) return String.Empty;
            //
            String valX = acceptValue(this.ceTranslateX, this.cbTranslateXUnits);
            String valY = acceptValue(this.ceTranslateY, this.cbTranslateYUnits);
            //
            if (String.IsNullOrEmpty(valY)) return "translate(" + valX + ")";
            return "translate(" + valX + "," + valY + ")";
        }

        /// <summary>
        /// Equal X and Y collapse to one argument; e.g. 150/150 gives "scale(1.50)", while 150/200
        /// gives "scale(1.50,2.00)".
        /// </summary>
        private string acceptScale()
        {
            if (!this.chbScale.Checked) return String.Empty;
            //
            String valX = acceptScaleValue(this.ceScaleXValue);
            String valY = acceptScaleValue(this.ceScaleYValue);
            //
            if ((valX == valY) || String.IsNullOrEmpty(valY)) return "scale(" + valX + ")";
            return "scale(" + valX + "," + valY + ")";
        }

        /// <summary>
        /// The getter joins translate and scale with a space, e.g. "translate(10px) scale(1.50)";
        /// it is empty when neither box is checked.
        /// </summary>
        public String Value
        {
            get
            {
                String valTranslate = acceptTranslate();
                String valScale = acceptScale();

                return appendValue(valTranslate, valScale);
            }
            set
            {
                // The lock keeps each check box and edit assignment below from firing SaveData and
                // ShowPreview on a half-filled state.
                lockEvents();
                try
                {
                    TransformCssElement t = new TransformCssElement(value);
                    if (!t.IsEmpty)
                    {
                        this.chbTranslate.Checked = !(t.TranslateValue.IsEmpty);
                        if (!(t.TranslateValue.IsEmpty))
                        {
                            showTranslateValue(t.TranslateValue.XValue, this.ceTranslateX, this.cbTranslateXUnits);
                            showTranslateValue(t.TranslateValue.YValue, this.ceTranslateY, this.cbTranslateYUnits);
                        }
                        // Called directly because CheckedChanged does not fire when Checked keeps
                        // its old value, and the handler enables the panel before its lock test;
                        // this keeps pnlTranslate in step with the check box.
                        this.chbTranslate_CheckedChanged(this.chbTranslate, EventArgs.Empty);
                        //
                        this.chbScale.Checked = !(t.ScaleValue.IsEmpty);
                        if (!(t.ScaleValue.IsEmpty))
                        {
                            showScaleValue(t.ScaleValue.XValue, this.ceScaleXValue);
                            showScaleValue(t.ScaleValue.YValue, this.ceScaleYValue);
                        }
                        // The same handler receives chbScale as sender, so it updates pnlScale
                        // instead.
                        this.chbTranslate_CheckedChanged(this.chbScale, EventArgs.Empty);

                    }
                    else
                    {
                        // An empty or unparsable transform clears both parts; the panels follow
                        // only if CheckedChanged fires, that is, if a box was checked before.
                        this.chbScale.Checked = false;
                        this.chbTranslate.Checked = false;
                    }

                }
                finally
                {
                    unlockEvents();
                }
                // Runs after the unlock because ShowPreview returns at once while locked; if an
                // outer caller still holds a lock, this does nothing.
                ShowPreview();
            }
        }

        /// <summary>
        /// Splits the characters into a number part and a unit part, e.g. "-12.5px" gives "-12.5"
        /// and "px". With no number characters, the edit gets the Int32.MinValue sentinel that
        /// ceValue_OnValueChanged also tests; a number part that does not parse becomes 0.
        /// </summary>
        private void showTranslateValue(string value, CurrencyEdit ceTranslateValue, ComboBox cbTranslateUnits)
        {
            String valNum = String.Empty;
            String valUnits = String.Empty;
            for (int i = 0; i <= value.Length - 1; i++)
            {
                if ("+-.0123456789".IndexOf(value[i]) > -1)
                {
                    valNum += value[i];
                }
                else
                {
                    valUnits += value[i];
                }
            }
            valNum = valNum.Trim();
            valUnits = valUnits.Trim().ToLower();
            if (String.IsNullOrEmpty(valNum))
            {
                ceTranslateValue.Value = -2147483648d;
            }
            else
            {
                double d;
                if (!double.TryParse(valNum, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d)) d = 0;
                ceTranslateValue.Value = d;
            }
            // The unit text is assigned as is, after lowercasing, so it has to match one of the
            // listed unit strings to select it.
            cbTranslateUnits.SelectedItem = valUnits;
        }

        /// <summary>
        /// A scale without a unit is a factor and is shown as a percentage, e.g. "1.5" becomes 150;
        /// text with a unit part, e.g. "150%", keeps its number as is.
        /// </summary>
        private void showScaleValue(string value, CurrencyEdit ceScaleValue)
        {
            String valNum = String.Empty;
            String valUnits = String.Empty;
            // '-' is not in the number set here, so a minus sign falls into the unit part.
            for (int i = 0; i <= value.Length - 1; i++)
            {
                if ("+.0123456789".IndexOf(value[i]) > -1)
                { 
                    valNum += value[i]; 
                }
                else
                {
                    valUnits += value[i];
                }
            }
            valNum = valNum.Trim();
            valUnits = valUnits.Trim().ToLower();
            if (String.IsNullOrEmpty(valNum))
            {
                ceScaleValue.Value = -2147483648d;
            }
            else
            {
                double d;
                // Only a decimal point is allowed, so a signed number such as "+1.5" fails to
                // parse and becomes 0.
                if (!double.TryParse(valNum, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out d)) d = 0;
                if (String.IsNullOrEmpty(valUnits))
                {
                    d *= 100;
                }
                ceScaleValue.Value = d;
            }
        }

        /// <summary>
        /// Localizes under the lock, so text changes raised by localization do not save or preview.
        /// </summary>
        public void UpdateGUI()
        {
            lockEvents();
            try
            {
                infrastructure.LanguageManager.LocalizeControl("Normal", this, "CssTransformSettingComponent");
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// Looks up the text for lblTransformX under the "CssWidthSettingComponent." key prefix
        /// plus the element name, and keeps the current text when the lookup returns empty.
        /// </summary>
        public void BeforeControlShow()
        {
            String localizeString = infrastructure.LanguageManager.GetString(
                "Normal", // language
                "CssWidthSettingComponent." + this.elementName
            );
            if (!String.IsNullOrEmpty(localizeString)) this.lblTransformX.Text = localizeString;
        }

        /// <summary>
        /// Goes through the Value setter, so it refreshes the preview but does not call SaveData.
        /// </summary>
        public void SetDefaultValue()
        {
            Value = defaultValue;
        }

        /// <summary>
        /// When the parent does not handle the element itself, this builds a declaration for each
        /// prefixed name plus plain transform, e.g. "-ms-transform: scale(1.50); ... transform:
        /// scale(1.50);". An empty value sends empty CSS.
        /// </summary>
        private void ShowPreview()
        {
            if (eventsLocked()) return;
            if (parentWindow.ShowPreview(CssXmlElement))
            {
                return;
            }
            //
            String allCss = this.Value;
            String otherCss = String.Empty;
            //
            if (!String.IsNullOrEmpty(allCss))
            {
                foreach (String otherElement in OtherElements)
                {
                    otherCss += otherElement + ": " + allCss + "; ";
                }
                otherCss += "transform: " + allCss + ";";
            }
            //
            bool isHover = this.styleName.Contains(":hover");
            String htmlCode = HTMLPreviewCodeGenerator.GenerateCodeForTransform(otherCss, isHover);
            parentWindow.ShowPreview(htmlCode);
        }

        /// <summary>
        /// Wired to TextChanged of all four edits. It copies CurrentValue into Value when they
        /// differ and CurrentValue is not the sentinel, under a lock so the assignment cannot
        /// re-enter; any exception from the edit is swallowed. Saving and previewing run after the
        /// lock is released.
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
                        if (ce.Value != ce.CurrentValue)
                            if (ce.CurrentValue != -2147483648d)
                                ce.Value = ce.CurrentValue;
                    }
                    catch { }
                }
                finally
                {
                    unlockEvents();
                }
            }
            SaveData();
            ShowPreview();
        }

        private void cbUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;
            SaveData();
            ShowPreview();
        }

        #endregion

        #region ICssGroupSettingsClientComponent Members

        /// <summary>
        /// Builds a new array on each call holding the three vendor-prefixed names.
        /// </summary>
        public string[] OtherElements
        {
            get
            {
                return "-ms-transform;-moz-transform;-webkit-transform".Split(';');
            }
        }

        public void SetElementValue(string element, string value)
        {
            //Do nothing
        }

        /// <summary>
        /// Ignores the element name, so every prefixed name yields the same transform string.
        /// </summary>
        public string GetElementValue(string element)
        {
            return Value;
        }

        public void SetElementDefaultValue(string element, string value)
        {
            //Do nothing
        }

        /// <summary>
        /// Produces "name: value" pairs joined by "; "; an empty value adds neither a separator nor
        /// a pair.
        /// </summary>
        private string appendValue(string originalValue, string elementName, string value)
        {
            String rslt = originalValue;
            if (!String.IsNullOrEmpty(rslt))
            {
                if (!String.IsNullOrEmpty(value)) rslt += "; ";
            }
            if (!String.IsNullOrEmpty(value)) rslt += elementName + ": " + value;
            return rslt;
        }

        /// <summary>
        /// Gives, for example, "-ms-transform: X; -moz-transform: X; -webkit-transform: X;
        /// &lt;ElementName&gt;: X"; an empty Value gives an empty string.
        /// </summary>
        public string getAllCss(bool forPreview)
        {
            String result = String.Empty;
            foreach (String element in OtherElements)
            {
                result = appendValue(result, element, GetElementValue(element));
            }
            result = appendValue(result, ElementName, Value);
            return result;
        }

        

        #endregion


        /// <summary>
        /// Shared by both check boxes and dispatched on sender; panel enabling comes before the
        /// lock test so it also runs inside the Value setter.
        /// </summary>
        private void chbTranslate_CheckedChanged(object sender, EventArgs e)
        {
            if (sender == chbTranslate)
                this.pnlTranslate.Enabled = chbTranslate.Checked;
            if (sender == chbScale)
                this.pnlScale.Enabled = chbScale.Checked;

            if (eventsLocked()) return;
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Shared by both translate edits, picking the unit box by sender. A nonzero, non-null
        /// value with no unit selected defaults to "px" so acceptValue can append a unit; that
        /// assignment also raises cbUnits_SelectedIndexChanged, which saves and previews once more.
        /// </summary>
        private void ceTranslateX_OnValueChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;
            CurrencyEdit ce = sender as CurrencyEdit;
            ComboBox cmb = this.cbTranslateXUnits;
            if (ce == ceTranslateY)
            {
                cmb = this.cbTranslateYUnits;
            }
            if ((ce.Value != 0) && !ce.IsNull() && (cmb.SelectedItem == null))
            {
                cmb.SelectedItem = "px";
            }
            SaveData();
            ShowPreview();
        }

        private void CssTransformSettingComponent_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Escape) & !e.Handled)
            {
                parentWindow.SelectParent();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Catches Escape key-down before child controls do. An open combo box drop-down gets the
        /// key so it can close; otherwise queued character messages are discarded so no stray
        /// character reaches the focused control, focus moves to the parent, and true marks the key
        /// as handled.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // ModifierKeys is OR-ed in, but KeyCode strips modifiers, so Shift+Escape also
            // matches.
            KeyEventArgs e = new KeyEventArgs((Keys)m.WParam.ToInt32() | ModifierKeys);
            if (e.KeyCode == Keys.Escape && m.Msg == WM_KEYDOWN)
            {
                if (this.ActiveControl != null)
                {
                    bool b = true;
                    if (this.ActiveControl is ComboBox)
                    {
                        ComboBox combo = this.ActiveControl as ComboBox;
                        if (combo.DroppedDown) b = false;
                    }
                    if (b)
                    {
                        e.SuppressKeyPress = true;
                        e.Handled = true;
                        if (e.SuppressKeyPress)
                        {
                            RemovePendingMessages(WM_CHAR, WM_CHAR);
                            RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
                            RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
                        }
                        if (e.Handled)
                        {
                            parentWindow.SelectParent();
                            return e.Handled;
                        }
                    }
                }
            }
            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// Win32 PeekMessage; a remove flag of 0x1 (PM_REMOVE) takes each peeked message out of the
        /// queue.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool PeekMessage([In, Out]ref MSG msg, System.Runtime.InteropServices.HandleRef hwnd, int msgMin, int msgMax, int remove);

        /// <summary>
        /// Loops until no message in the range remains for this control's handle. Reading Handle
        /// creates the handle if it does not exist yet, which is why disposed controls return
        /// early.
        /// </summary>
        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            if (IsDisposed) return;    //disposed controls don't have a handle
            MSG msg = new MSG();
            IntPtr handle = Handle;
            while (PeekMessage(ref msg, new System.Runtime.InteropServices.HandleRef(this, handle), msgMin, msgMax, 0x1))
            { } //all is done in the PeekMessage statement =>
                //PM_REMOVE removes the message
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Label lblTransformX;
        private CurrencyEdit ceTranslateX;
        private System.Windows.Forms.ComboBox cbTranslateXUnits;
        private UnderlineLabel lblRepeat;
        private System.Windows.Forms.Label lblTransformY;
        private CurrencyEdit ceTranslateY;
        private System.Windows.Forms.ComboBox cbTranslateYUnits;
        private UnderlineLabel underlineLabel1;
        private CurrencyEdit ceScaleYValue;
        private Label lblScaleY;
        private CurrencyEdit ceScaleXValue;
        private Label lblScaleX;
        /// <summary>
        /// The check boxes turn each transform part on or off and enable the matching panel.
        /// </summary>
        private CheckBox chbTranslate;
        private CheckBox chbScale;
        private Label label1;
        private Label label2;
        /// <summary>
        /// Disabled panels keep their values, but the getter ignores them while the matching box is
        /// unchecked.
        /// </summary>
        private Panel pnlScale;
        private Panel pnlTranslate;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTransformX = new System.Windows.Forms.Label();
            this.ceTranslateX = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.cbTranslateXUnits = new System.Windows.Forms.ComboBox();
            this.lblRepeat = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lblTransformY = new System.Windows.Forms.Label();
            this.ceTranslateY = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.cbTranslateYUnits = new System.Windows.Forms.ComboBox();
            this.underlineLabel1 = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.ceScaleYValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lblScaleY = new System.Windows.Forms.Label();
            this.ceScaleXValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lblScaleX = new System.Windows.Forms.Label();
            this.chbTranslate = new System.Windows.Forms.CheckBox();
            this.chbScale = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlScale = new System.Windows.Forms.Panel();
            this.pnlTranslate = new System.Windows.Forms.Panel();
            this.pnlScale.SuspendLayout();
            this.pnlTranslate.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTransformX
            // 
            this.lblTransformX.AutoSize = true;
            this.lblTransformX.Location = new System.Drawing.Point(6, 3);
            this.lblTransformX.Name = "lblTransformX";
            this.lblTransformX.Size = new System.Drawing.Size(27, 13);
            this.lblTransformX.TabIndex = 0;
            this.lblTransformX.Text = "Info";
            // 
            // ceTranslateX
            // 
            this.ceTranslateX.AutoUpdateInterval = 1500;
            this.ceTranslateX.AutoUpdateValue = false;
            this.ceTranslateX.CurrencyFormat = "{0}";
            this.ceTranslateX.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceTranslateX.IgnoreDecimalSeparator = false;
            this.ceTranslateX.Location = new System.Drawing.Point(47, 0);
            this.ceTranslateX.MaxLength = 20;
            this.ceTranslateX.MinusValueEnabled = false;
            this.ceTranslateX.Name = "ceTranslateX";
            this.ceTranslateX.NullString = "(nezadáno)";
            this.ceTranslateX.NumberFormat = "#,##0.00";
            this.ceTranslateX.Size = new System.Drawing.Size(57, 21);
            this.ceTranslateX.TabIndex = 1;
            this.ceTranslateX.Text = "0";
            this.ceTranslateX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceTranslateX.TruncateNumberFormat = "#,##0.";
            this.ceTranslateX.Value = 0D;
            this.ceTranslateX.OnValueChanged += new System.EventHandler(this.ceTranslateX_OnValueChanged);
            this.ceTranslateX.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            // 
            // cbTranslateXUnits
            // 
            this.cbTranslateXUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTranslateXUnits.FormattingEnabled = true;
            this.cbTranslateXUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
            this.cbTranslateXUnits.Location = new System.Drawing.Point(106, 0);
            this.cbTranslateXUnits.Name = "cbTranslateXUnits";
            this.cbTranslateXUnits.Size = new System.Drawing.Size(36, 21);
            this.cbTranslateXUnits.TabIndex = 3;
            this.cbTranslateXUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
            // 
            // lblRepeat
            // 
            this.lblRepeat.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblRepeat.GradientEndColor = System.Drawing.Color.Transparent;
            this.lblRepeat.GradientHeight = 1;
            this.lblRepeat.GradientLength = 80;
            this.lblRepeat.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblRepeat.LineStartLeft = 0;
            this.lblRepeat.LineStartTop = 18;
            this.lblRepeat.Location = new System.Drawing.Point(17, 20);
            this.lblRepeat.Name = "lblRepeat";
            this.lblRepeat.Size = new System.Drawing.Size(149, 19);
            this.lblRepeat.TabIndex = 116;
            // 
            // lblTransformY
            // 
            this.lblTransformY.AutoSize = true;
            this.lblTransformY.Location = new System.Drawing.Point(6, 25);
            this.lblTransformY.Name = "lblTransformY";
            this.lblTransformY.Size = new System.Drawing.Size(27, 13);
            this.lblTransformY.TabIndex = 0;
            this.lblTransformY.Text = "Info";
            // 
            // ceTranslateY
            // 
            this.ceTranslateY.AutoUpdateInterval = 1500;
            this.ceTranslateY.AutoUpdateValue = false;
            this.ceTranslateY.CurrencyFormat = "{0}";
            this.ceTranslateY.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceTranslateY.IgnoreDecimalSeparator = false;
            this.ceTranslateY.Location = new System.Drawing.Point(47, 22);
            this.ceTranslateY.MaxLength = 20;
            this.ceTranslateY.MinusValueEnabled = false;
            this.ceTranslateY.Name = "ceTranslateY";
            this.ceTranslateY.NullString = "(nezadáno)";
            this.ceTranslateY.NumberFormat = "#,##0.00";
            this.ceTranslateY.Size = new System.Drawing.Size(57, 21);
            this.ceTranslateY.TabIndex = 1;
            this.ceTranslateY.Text = "0";
            this.ceTranslateY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceTranslateY.TruncateNumberFormat = "#,##0.";
            this.ceTranslateY.Value = 0D;
            this.ceTranslateY.OnValueChanged += new System.EventHandler(this.ceTranslateX_OnValueChanged);
            this.ceTranslateY.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            // 
            // cbTranslateYUnits
            // 
            this.cbTranslateYUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTranslateYUnits.FormattingEnabled = true;
            this.cbTranslateYUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
            this.cbTranslateYUnits.Location = new System.Drawing.Point(106, 22);
            this.cbTranslateYUnits.Name = "cbTranslateYUnits";
            this.cbTranslateYUnits.Size = new System.Drawing.Size(36, 21);
            this.cbTranslateYUnits.TabIndex = 3;
            this.cbTranslateYUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
            // 
            // underlineLabel1
            // 
            this.underlineLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.underlineLabel1.GradientEndColor = System.Drawing.Color.Transparent;
            this.underlineLabel1.GradientHeight = 1;
            this.underlineLabel1.GradientLength = 80;
            this.underlineLabel1.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.underlineLabel1.LineStartLeft = 0;
            this.underlineLabel1.LineStartTop = 18;
            this.underlineLabel1.Location = new System.Drawing.Point(182, 20);
            this.underlineLabel1.Name = "underlineLabel1";
            this.underlineLabel1.Size = new System.Drawing.Size(141, 19);
            this.underlineLabel1.TabIndex = 123;
            // 
            // ceScaleYValue
            // 
            this.ceScaleYValue.AutoUpdateInterval = 1500;
            this.ceScaleYValue.AutoUpdateValue = false;
            this.ceScaleYValue.CurrencyFormat = "{0}";
            this.ceScaleYValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceScaleYValue.IgnoreDecimalSeparator = false;
            this.ceScaleYValue.Location = new System.Drawing.Point(53, 23);
            this.ceScaleYValue.MaxLength = 20;
            this.ceScaleYValue.MinusValueEnabled = false;
            this.ceScaleYValue.Name = "ceScaleYValue";
            this.ceScaleYValue.NullString = "(nezadáno)";
            this.ceScaleYValue.NumberFormat = "#,##0.00";
            this.ceScaleYValue.Size = new System.Drawing.Size(57, 21);
            this.ceScaleYValue.TabIndex = 120;
            this.ceScaleYValue.Text = "0";
            this.ceScaleYValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceScaleYValue.TruncateNumberFormat = "#,##0.";
            this.ceScaleYValue.Value = 0D;
            this.ceScaleYValue.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            // 
            // lblScaleY
            // 
            this.lblScaleY.AutoSize = true;
            this.lblScaleY.Location = new System.Drawing.Point(10, 26);
            this.lblScaleY.Name = "lblScaleY";
            this.lblScaleY.Size = new System.Drawing.Size(27, 13);
            this.lblScaleY.TabIndex = 117;
            this.lblScaleY.Text = "Info";
            // 
            // ceScaleXValue
            // 
            this.ceScaleXValue.AutoUpdateInterval = 1500;
            this.ceScaleXValue.AutoUpdateValue = false;
            this.ceScaleXValue.CurrencyFormat = "{0}";
            this.ceScaleXValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceScaleXValue.IgnoreDecimalSeparator = false;
            this.ceScaleXValue.Location = new System.Drawing.Point(53, 1);
            this.ceScaleXValue.MaxLength = 20;
            this.ceScaleXValue.MinusValueEnabled = false;
            this.ceScaleXValue.Name = "ceScaleXValue";
            this.ceScaleXValue.NullString = "(nezadáno)";
            this.ceScaleXValue.NumberFormat = "#,##0.00";
            this.ceScaleXValue.Size = new System.Drawing.Size(57, 21);
            this.ceScaleXValue.TabIndex = 119;
            this.ceScaleXValue.Text = "0";
            this.ceScaleXValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceScaleXValue.TruncateNumberFormat = "#,##0.";
            this.ceScaleXValue.Value = 0D;
            this.ceScaleXValue.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            // 
            // lblScaleX
            // 
            this.lblScaleX.AutoSize = true;
            this.lblScaleX.Location = new System.Drawing.Point(10, 4);
            this.lblScaleX.Name = "lblScaleX";
            this.lblScaleX.Size = new System.Drawing.Size(27, 13);
            this.lblScaleX.TabIndex = 118;
            this.lblScaleX.Text = "Info";
            // 
            // chbTranslate
            // 
            this.chbTranslate.AutoSize = true;
            this.chbTranslate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.chbTranslate.Location = new System.Drawing.Point(20, 19);
            this.chbTranslate.Name = "chbTranslate";
            this.chbTranslate.Size = new System.Drawing.Size(60, 17);
            this.chbTranslate.TabIndex = 124;
            this.chbTranslate.Text = "Posun";
            this.chbTranslate.UseVisualStyleBackColor = true;
            this.chbTranslate.CheckedChanged += new System.EventHandler(this.chbTranslate_CheckedChanged);
            // 
            // chbScale
            // 
            this.chbScale.AutoSize = true;
            this.chbScale.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.chbScale.Location = new System.Drawing.Point(185, 19);
            this.chbScale.Name = "chbScale";
            this.chbScale.Size = new System.Drawing.Size(75, 17);
            this.chbScale.TabIndex = 124;
            this.chbScale.Text = "Zvětšení";
            this.chbScale.UseVisualStyleBackColor = true;
            this.chbScale.CheckedChanged += new System.EventHandler(this.chbTranslate_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(112, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(18, 13);
            this.label1.TabIndex = 125;
            this.label1.Text = "%";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(112, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(18, 13);
            this.label2.TabIndex = 125;
            this.label2.Text = "%";
            // 
            // pnlScale
            // 
            this.pnlScale.Controls.Add(this.lblScaleX);
            this.pnlScale.Controls.Add(this.ceScaleXValue);
            this.pnlScale.Controls.Add(this.label2);
            this.pnlScale.Controls.Add(this.lblScaleY);
            this.pnlScale.Controls.Add(this.label1);
            this.pnlScale.Controls.Add(this.ceScaleYValue);
            this.pnlScale.Location = new System.Drawing.Point(172, 43);
            this.pnlScale.Name = "pnlScale";
            this.pnlScale.Size = new System.Drawing.Size(136, 57);
            this.pnlScale.TabIndex = 126;
            // 
            // pnlTranslate
            // 
            this.pnlTranslate.Controls.Add(this.ceTranslateX);
            this.pnlTranslate.Controls.Add(this.lblTransformX);
            this.pnlTranslate.Controls.Add(this.lblTransformY);
            this.pnlTranslate.Controls.Add(this.ceTranslateY);
            this.pnlTranslate.Controls.Add(this.cbTranslateXUnits);
            this.pnlTranslate.Controls.Add(this.cbTranslateYUnits);
            this.pnlTranslate.Location = new System.Drawing.Point(9, 43);
            this.pnlTranslate.Name = "pnlTranslate";
            this.pnlTranslate.Size = new System.Drawing.Size(157, 60);
            this.pnlTranslate.TabIndex = 126;
            // 
            // CssTransformSettingComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.pnlTranslate);
            this.Controls.Add(this.pnlScale);
            this.Controls.Add(this.chbScale);
            this.Controls.Add(this.chbTranslate);
            this.Controls.Add(this.underlineLabel1);
            this.Controls.Add(this.lblRepeat);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "CssTransformSettingComponent";
            this.Size = new System.Drawing.Size(331, 110);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CssTransformSettingComponent_KeyDown);
            this.pnlScale.ResumeLayout(false);
            this.pnlScale.PerformLayout();
            this.pnlTranslate.ResumeLayout(false);
            this.pnlTranslate.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
