/*
 * Provides the editor for the CSS font-style property: a list whose position maps to one of the
 * keywords normal, italic, oblique or inherit. UpdateGUI fills the list with localized captions,
 * and Value converts between the keyword text and the selected index. A boolean flag stops the
 * selection handler from saving and previewing while the code sets the selection itself. A user's
 * change passes this component to the parent window and refreshes a preview, and Escape returns
 * focus to the parent window after discarding queued character messages.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    [CssElementIdentifier("font-style")]
    public partial class Font_Style : UserControl, ICssSettingsClientComponent
    {
        public Font_Style()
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
        /// Supplies the LanguageManager for the label, the list captions and the preview caption;
        /// it must be set before UpdateGUI.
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
        /// Receives saved values, previews and Escape focus requests; only SaveData checks it for
        /// null.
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

        private CssXmlElement cssXmlElement;
        public CssXmlElement CssXmlElement
        {
            get => cssXmlElement;
            set => cssXmlElement = value;
        }

        /// <summary>
        /// Passes the whole component to the parent window, which reads Value from it; without a
        /// parent window nothing is saved.
        /// </summary>
        public void SaveData()
        {
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        /// <summary>
        /// Keyword order must match the order of the list items, because both the Value getter and
        /// the Value setter map by position.
        /// </summary>
        private string[] values = new string[] { "normal", "italic", "oblique", "inherit" };
        public string Value
        {
            get
            {
                // Reads the keyword at the selected position, so an item must be selected.
                return values[cbFontStyle.SelectedIndex];
            }
            set
            {
                disableEvents = true;
                // Input is lowercased and trimmed before the exact comparison, e.g. " Italic "
                // becomes "italic" and selects index 1.
                string val = value.ToLower().Trim();
                bool found = false;
                for (int i = 0; i <= values.Length - 1; i++)
                {
                    if (string.Compare(values[i], val, false) == 0)
                    {
                        found = true;
                        cbFontStyle.SelectedIndex = i;
                        break;
                    }
                }
                // Any unknown keyword, e.g. "bold", falls back to index 0, which is "normal".
                if (!found)
                    cbFontStyle.SelectedIndex = 0;
                disableEvents = false;
                // Called after the flag is cleared so the preview appears; the setter does not
                // save.
                ShowPreview();
            }
        }
        #endregion

        #region Other functions

        /// <summary>
        /// Replaces the list items with localized captions for the StringId range from
        /// CSSFontAlignNormal to CSSFontAlignInherit, whose count and order have to line up with
        /// values.
        /// </summary>
        public void UpdateGUI()
        {
            disableEvents = true;
            lblInfo.Text = infrastructure.LanguageManager.GetString(StringId.CSSFontAlign);
            cbFontStyle.Items.Clear();
            for (int i = (int)StringId.CSSFontAlignNormal; i <= (int)StringId.CSSFontAlignInherit; i++)
                cbFontStyle.Items.Add(infrastructure.LanguageManager.GetString((StringId)i));
        }

        public void BeforeControlShow()
        {
        }

        public void SetDefaultValue()
        {
            // Goes through the Value setter, so the default is matched like any keyword and
            // previewed but not saved.
            this.Value = defaultValue;
        }

        #endregion

        #region Private functions

        private void ShowPreview()
        {
            if (disableEvents)
                return;

            // If the parent window returns true for the element, nothing more is done; otherwise
            // an HTML snippet is built from the keyword and sent as the preview.
            if (this.parentWindow.ShowPreview(CssXmlElement))
            {
            }
            else
                this.parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCodeForFontStyle(Value, infrastructure.LanguageManager.GetString(StringId.CSSPreviewLabel)));
        }

        /// <summary>
        /// A single flag rather than a counter, so a nested set-and-clear would clear it early.
        /// </summary>
        private bool disableEvents = false;

        private void cbAlign_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (disableEvents)
                return;

            // Saving comes before the preview, so the parent already holds the new keyword when
            // the preview is drawn.
            SaveData();
            ShowPreview();
        }

        private void Font_Style_KeyDown(object sender, KeyEventArgs e)
        {
            // Handles Escape that reaches the control itself; a key already marked handled is left
            // alone.
            if (e.KeyCode == Keys.Escape && !e.Handled)
            {
                parentWindow.SelectParent();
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
        /// Field layout of the Win32 MSG record; PeekMessage fills it and the contents are ignored.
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
            KeyEventArgs e = new KeyEventArgs(((Keys)((int)(long)m.WParam)) | System.Windows.Forms.Control.ModifierKeys);
            if (e.KeyCode == Keys.Escape && m.Msg == WM_KEYDOWN)
            {
                if (this.ActiveControl != null)
                {
                    bool applyAction = true;
                    if (this.ActiveControl is ComboBox)
                    {
                        ComboBox cb = this.ActiveControl as ComboBox;
                        // While the list is dropped down, Escape goes to the base handler so it
                        // can close the list.
                        if (cb.DroppedDown)
                            applyAction = false;
                    }
                    if (applyAction)
                    {
                        e.SuppressKeyPress = true;
                        e.Handled = true;
                        // Both flags are set just before they are tested, so each Escape that
                        // reaches here purges the character messages, selects the parent and
                        // returns true.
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
        /// Loops PeekMessage with remove flag 1 to drop queued messages in the range for this
        /// window until none remain. It returns first when disposed, so Handle is not touched.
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
        #endregion
    }
}
