/*
 * Provides the editor for the CSS font-size property: a numeric field and a unit list that
 * together read and write text such as "12pt" through Value. When the user edits the number or the
 * unit, the handlers pass this component to the parent window through SaveData and then refresh a
 * preview. A counter lock stops those handlers from firing while the code itself changes the
 * controls. Pressing Escape moves focus back to the parent window, and any character messages that
 * Escape has already queued are discarded.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.GUI.Components;
using System.Globalization;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    [CssElementIdentifier("font-size")]
    public partial class FontSize : UserControl, ICssSettingsClientComponent
    {
        public FontSize()
        {
            InitializeComponent();
        }

        #region ICssSettingsClientComponent Members
        public UserControl Control
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Supplies the LanguageManager used for the label and the preview caption, so it must be
        /// set before UpdateGUI or any preview runs.
        /// </summary>
        DesignerInfrastructure infrastructure;
        public DesignerInfrastructure Infrastructure
        {
            get
            {
                return infrastructure;
            }
            set
            {
                infrastructure = value;
            }
        }

        /// <summary>
        /// Receives saved values, preview requests and Escape focus requests; SaveData checks it
        /// for null, but ShowPreview and the Escape paths call it directly.
        /// </summary>
        ICssSettingsParentWindow parentWindow;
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

        string styleName;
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

        string elementName;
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

        string defaultValue;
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

        private CssXmlElement cssXmlElement;
        public CssXmlElement CssXmlElement
        {
            get => cssXmlElement;
            set => cssXmlElement = value;
        }

        /// <summary>
        /// The parent window is handed the whole component and reads what it needs from it, such as
        /// Value; without a parent window nothing is saved.
        /// </summary>
        public void SaveData()
        {
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        public string Value
        {
            get
            {
                // An empty field gives an empty string; otherwise the number is formatted with
                // en-US so the decimal separator is always a dot, and the selected unit is
                // appended, e.g. 12.5 with "pt" gives "12.5pt". The getter needs a selected unit,
                // which UpdateGUI sets.
                if (ceSize.IsNull())
                    return string.Empty;
                else
                    return ceSize.Value.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US")) + cbUnits.SelectedItem.ToString();
            }
            set
            {
                // Locked so that assigning ceSize and cbUnits below does not run their change
                // handlers, which would save and preview a half-applied value.
                lockEvents();
                try
                {

                    // Empty input assigns int.MinValue, the same value that ceSize_TextChanged
                    // refuses to copy as a current value.
                    if (string.IsNullOrEmpty(value))
                        ceSize.Value = int.MinValue;
                    else
                    {
                        string size = string.Empty;
                        string unit = string.Empty;
                        // Digits and dots go to the number and every other character goes to the
                        // unit, e.g. " 1.5 EM" splits into "1.5" and " EM", which then trim to
                        // "1.5" and "em".
                        for (int i = 0; i <= value.Length - 1; i++)
                            if (".0123456789".IndexOf(value[i]) > -1)
                                size += value[i];
                            else
                                unit += value[i];
                        size = size.Trim();
                        unit = unit.Trim().ToLower();
                        double val;
                        // A size that cannot be parsed, such as "" or "1.2.3", becomes 0 instead
                        // of throwing.
                        if (!(double.TryParse(size, NumberStyles.Float | NumberStyles.AllowThousands, System.Globalization.CultureInfo.GetCultureInfo("en-US"), out val)))
                            val = 0;
                        ceSize.Value = val;
                        cbUnits.SelectedItem = unit;
                    }
                }
                finally
                {
                    unlockEvents();
                }
                // Runs after the lock is released so the preview is not suppressed; the setter
                // shows a preview but does not save.
                ShowPreview();
            }
        }
        #endregion

        #region Locks

        /// <summary>
        /// A counter rather than a flag, so nested lock/unlock pairs keep handlers suppressed until
        /// the outermost pair ends; unlocking never takes it below zero.
        /// </summary>
        int eventsLock = 0;

        private void lockEvents()
        {
            eventsLock++;
        }

        private void unlockEvents()
        {
            if (eventsLock > 0)
                eventsLock--;
        }

        private bool eventsLocked()
        {
            return eventsLock > 0;
        }

        #endregion

        #region Other functions

        /// <summary>
        /// Localizes the label and resets the unit to "pt" while locked, so this reset neither
        /// saves nor previews.
        /// </summary>
        public void UpdateGUI()
        {
            lockEvents();
            try
            {
                lblSize.Text = infrastructure.LanguageManager.GetString(StringId.CSSSize);
                this.cbUnits.SelectedItem = "pt";
            }
            finally
            {
                unlockEvents();
            }
        }

        public void BeforeControlShow()
        {
        }

        public void SetDefaultValue()
        {
            // Goes through the Value setter, so the default is parsed and previewed like any value
            // but is not saved.
            this.Value = defaultValue;
        }

        #endregion

        #region Private functions

        private void ShowPreview()
        {
            if (eventsLocked())
                return;

            // If the parent window returns true for the element, nothing more is done; otherwise
            // an HTML snippet built from "font-size: " plus Value is sent as the preview.
            if (this.parentWindow.ShowPreview(CssXmlElement))
            {
            }
            else
            {
                string previewText = HTMLPreviewCodeGenerator.GenerateCode("font-size: " + Value, infrastructure.LanguageManager.GetString(StringId.CSSPreviewLabel));
                this.parentWindow.ShowPreview(previewText);
            }
        }

        private void cbUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;

            // Saving comes before the preview, so the parent already holds the new value when the
            // preview is drawn.
            this.SaveData();
            this.ShowPreview();
        }

        private void ceSize_OnValueChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;

            this.SaveData();
            this.ShowPreview();
        }

        /// <summary>
        /// Handles Escape that reaches the control itself; a key already marked handled is left
        /// alone.
        /// </summary>
        private void FontSize_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && !e.Handled)
            {
                this.parentWindow.SelectParent();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Win32 window-message identifiers, compared with Message.Msg and passed to PeekMessage as
        /// filter ranges.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int VK_ESCAPE = 0x1b;

        private const int WM_KEYUP = 0x0101;
        private const int WM_CHAR = 0x0102;
        private const int WM_SYSCHAR = 0x0106;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_SYSKEYUP = 0x0105;
        private const int WM_IME_CHAR = 0x0286;

        /// <summary>
        /// Field layout of the Win32 MSG record, with the point split into two ints; PeekMessage
        /// fills it and the contents are ignored.
        /// </summary>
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

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool PeekMessage([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]
        ref MSG msg, System.Runtime.InteropServices.HandleRef hwnd, int msgMin, int msgMax, int remove);

        protected override bool ProcessKeyPreview(ref Message m)
        {
            // The key code comes from wParam and is combined with the modifier keys held at this
            // moment.
            KeyEventArgs e = new KeyEventArgs(((Keys)((int)(long)m.WParam)) | System.Windows.Forms.Control.ModifierKeys);
            if (e.KeyCode == Keys.Escape && m.Msg == WM_KEYDOWN)
            {
                if (this.ActiveControl != null)
                {
                    bool applyAction = true;
                    if (this.ActiveControl is ComboBox)
                    {
                        ComboBox cb = this.ActiveControl as ComboBox;
                        // While a combo list is open, Escape goes to the base handler so the list
                        // can close instead of focus leaving.
                        if (cb.DroppedDown)
                            applyAction = false;
                    }
                    if (applyAction)
                    {
                        e.SuppressKeyPress = true;
                        e.Handled = true;
                        // Both flags are set just before they are tested, so every Escape that
                        // reaches this point purges messages, selects the parent and returns true.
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
        /// Repeatedly removes (remove flag 1) queued messages in the msgMin..msgMax range for this
        /// control's window until none are left. It returns first on a disposed control, so Handle
        /// is never touched there.
        /// </summary>
        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            if (IsDisposed)
                return;

            MSG msg = new MSG();
            IntPtr hWnd = this.Handle;
            while (PeekMessage(ref msg, new System.Runtime.InteropServices.HandleRef(this, hWnd), msgMin, msgMax, 1))
            {
                //do nothing
            }
        }

        private void ceSize_TextChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;

            // Assumes the sender is a CurrencyEdit.
            CurrencyEdit ce = sender as CurrencyEdit;
            this.lockEvents();
            try
            {
                try
                {
                    // Copies the typed value into Value under the lock, so ceSize_OnValueChanged
                    // does not save a second time. Any exception from the copy is ignored, and
                    // saving and preview still follow.
                    if (ce.Value != ce.CurrentValue && ce.CurrentValue != Int32.MinValue)
                        ce.Value = ce.CurrentValue;
                }
                catch
                {
                    //nestava se, ignorujeme
                }
            }
            finally
            {
                this.unlockEvents();
            }
            this.SaveData();
            this.ShowPreview();
        }
        #endregion
    }
}
