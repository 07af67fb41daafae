/*
 * Provides a user control for editing the CSS background-repeat property, where a drop-down's
 * positions map by index onto a fixed list of keyword values. The host assigns Infrastructure and
 * ParentWindow, and must call UpdateGUI before any preview, because that call fills the list with
 * localized captions and prepares the preview image path. Setting Value selects the matching
 * keyword and refreshes the preview, while a user's selection is saved through the parent window
 * and then previewed. The disableEvents flag keeps programmatic selection changes from saving.
 * Escape moves focus back to the parent window unless a combo box list is open.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    [CssElementIdentifier("background-repeat")]
    public partial class BackgroundRepeat : UserControl, ICssSettingsClientComponent
    {
        private DesignerInfrastructure infrastructure;
        private ICssSettingsParentWindow parentWindow;
        private string styleName;
        private string defaultValue;
        private string elementName;
        private string imageFileName;
        private CssXmlElement ce;
        private bool disableEvents = false;

        public CssXmlElement CssXmlElement
        {
            get { return ce; }
            set { ce = value; }
        }
        
        public BackgroundRepeat()
        {
            InitializeComponent();
        }

        public UserControl Control
        {
            get { return this; }
        }

        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set { infrastructure = value; }
        }

        public ICssSettingsParentWindow ParentWindow
        {
            get { return parentWindow; }
            set { parentWindow = value; }
        }

        public string StyleName
        {
            get { return styleName; }
            set { styleName = value; }
        }

        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        public string ElementName
        {
            get { return elementName; }
            set { elementName = value; }
        }

        public void SaveData()
        {
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        /// <summary>
        /// Index-aligned with the five captions that UpdateGUI loads from strings 1607 to 1611, so
        /// the getter below reads the keyword by the combo's SelectedIndex; with nothing selected
        /// the index is -1 and the lookup throws.
        /// </summary>
        private string[] values = { "repeat", "repeat-x", "repeat-y", "no-repeat", "inherit" };

        public string Value
        {
            get
            {
                return values[cbRepeat.SelectedIndex];
            }
            set
            {
                // Set first so the selection change below does not fire a save, and cleared before
                // ShowPreview so the preview still runs.
                disableEvents = true;
                // Input is lowercased and trimmed, so " Repeat-X " matches "repeat-x" at index 1;
                // an unmatched string falls back to index 0, "repeat".
                string lower = value.ToLower().Trim();
                bool found = false;
                for (int ccc = 0; ccc <= values.Length - 1; ccc++)
                {
                    if (string.Compare(values[ccc], lower, false) == 0)
                    {
                        found = true;
                        cbRepeat.SelectedIndex = ccc;
                        break;
                    }
                }
                if (!found)
                    cbRepeat.SelectedIndex = 0;
                disableEvents = false;
                ShowPreview();
            }
        }

        public void UpdateGUI()
        {
            // Left set when this method returns, so selection changes stay silent until the Value
            // setter clears the flag.
            disableEvents = true;

            lblInfo.Text = infrastructure.LanguageManager.GetString(1606);
            cbRepeat.Items.Clear();
            for (int i = 1607; i <= 1611; i++)
                cbRepeat.Items.Add(infrastructure.LanguageManager.GetString(i));
            // The preview image is cached in the temp folder and written from resources only when
            // the file is absent.
            imageFileName = Path.Combine(infrastructure.DesignerPaths.Temp, "backpos_box.png");
            if (!File.Exists(imageFileName))
                Properties.Resources.back_box50.Save(imageFileName);
        }


        public void BeforeControlShow()
        {
        }

        public void SetDefaultValue()
        {
            Value = defaultValue;
        }

        private void ShowPreview()
        {
            if (disableEvents)
                return;

            // Unlike SaveData, this dereferences parentWindow without a null check.
            parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCodeForBackgroundRepeat(imageFileName, this.Value));
        }

        /// <summary>
        /// Runs only for user-driven changes, saving the value before refreshing the preview.
        /// </summary>
        private void cbAlign_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (disableEvents)
                return;

            SaveData();
            ShowPreview();
        }

        protected override bool ProcessKeyPreview(ref Message m)
        {
            // Combines the key code from wParam with the current modifier keys.
            KeyEventArgs k = new KeyEventArgs((Keys)((int)m.WParam) | ModifierKeys);
            if (k.KeyCode == Keys.Escape && m.Msg == WM_KEYDOWN)
            {
                if (this.ActiveControl != null)
                {
                    bool handleESc = true;
                    // An Escape press while the drop-down is open is left to the combo box, which
                    // uses it to close its list.
                    if (this.ActiveControl is ComboBox)
                    {
                        ComboBox combo = this.ActiveControl as ComboBox;
                        if (combo.DroppedDown)
                            handleESc = false;
                    }
                    if (handleESc)
                    {
                        k.SuppressKeyPress = true;
                        k.Handled = true;

                        if (k.SuppressKeyPress)
                        {
                            // Discards queued character messages so the Escape press does not also
                            // reach the focused control as typed input.
                            this.RemovePendingMessages(WM_CHAR, WM_CHAR);
                            this.RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
                            this.RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR); // See http://support.microsoft.com/default.aspx?kbid=271120
                        }

                        // Finally, consume the key...
                        if (k.Handled)
                        {
                            // Returns focus to the parent window and returns true, so the key is
                            // consumed here.
                            this.parentWindow.SelectParent();
                            return k.Handled;
                        }
                        
                    }
                }
            }


            return base.ProcessKeyPreview(ref m);
                
        }

        // For Key Suppress...
        // See http://support.microsoft.com/default.aspx?scid=kb%3ben-us%3b142138&x=9&y=14
        private const int WM_KEYDOWN        = 0x0100;
        private const int VK_ESCAPE         = 0x1B;
        private const int WM_KEYUP          = 0x0101;
        private const int WM_CHAR           = 0x0102;
        private const int WM_SYSCHAR        = 0x0106;
        private const int WM_SYSKEYDOWN     = 0x0104;
        private const int WM_SYSKEYUP       = 0x0105;
        private const int WM_IME_CHAR       = 0x0286;

        /// <summary>
        /// Mirrors the Win32 MSG layout, with the point split into two ints, for use with
        /// PeekMessage.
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

        [System.Runtime.InteropServices.DllImport(@"user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool PeekMessage(
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref MSG msg,
            System.Runtime.InteropServices.HandleRef hwnd,
            int msgMin,
            int msgMax,
            int remove);
        /// <summary>
        /// Repeatedly peeks with the remove flag 0x0001 until no message in the range remains
        /// queued for this control's handle; a disposed control is skipped.
        /// </summary>
        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            if (this.IsDisposed == false)
            {
                MSG msg = new MSG();
                IntPtr hWnd = this.Handle;
                // "Peek and Remove"...
                while (PeekMessage(ref msg, new System.Runtime.InteropServices.HandleRef(this, hWnd), msgMin, msgMax, 0x0001))
                    continue;
            }
            return;
        }
    }
}
