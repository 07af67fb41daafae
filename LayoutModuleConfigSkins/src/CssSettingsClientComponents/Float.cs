/*
 * Edits the CSS float property through a drop-down list whose item positions map onto the keywords
 * left, right, none and inherit. The host fills Infrastructure and ParentWindow and then calls
 * UpdateGUI, which loads localized item texts and writes a preview image to the designer's temp
 * folder. Setting Value, directly or through SetDefaultValue, selects an item without saving it. A
 * selection made by the user saves through the parent window and then refreshes the preview.
 * Escape moves selection to the parent window, even when a child control has focus, unless an open
 * drop-down list still needs the key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Properties;
using System.Runtime.InteropServices;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    [CssElementIdentifier("float")]
    public class Float : UserControl, ICssSettingsClientComponent
    {
        #region Local MEssages

        /// <summary>
        /// Win32 message and virtual-key codes: ProcessKeyPreview tests the key-down ones, and
        /// RemovePendingMessages purges the character ones.
        /// </summary>
        const int WM_KEYDOWN = 0x100;
        const int VK_ESCAPE = 0x1B;
        const int WM_KEYUP = 0x101;
        const int WM_CHAR = 0x102;
        const int WM_SYSCHAR = 0x106;
        const int WM_SYSKEYDOWN = 0x104;
        const int WM_SYSKEYUP = 0x105;

        const int WM_IME_CHAR = 0x286;

        #region Peek Message

        /// <summary>
        /// Sequential layout mirrors the native MSG record so PeekMessage can fill it; the contents
        /// are thrown away, and only the removal matters.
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

        /// <summary>
        /// Always called with a last argument of 1 (PM_REMOVE), so each matching message is taken
        /// off the queue, not just inspected.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool PeekMessage([In,Out] ref MSG msg, HandleRef hwnd, int msgMin, int msgMax, int remove);
        
#endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Initialize Component

        private System.Windows.Forms.ComboBox cbFloat;
        private System.Windows.Forms.Label lblInfo;
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.cbFloat = new System.Windows.Forms.ComboBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbFloat
            // 
            this.cbFloat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFloat.FormattingEnabled = true;
            this.cbFloat.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
            this.cbFloat.Location = new System.Drawing.Point(8, 20);
            this.cbFloat.Name = "cbFloat";
            this.cbFloat.Size = new System.Drawing.Size(190, 21);
            this.cbFloat.TabIndex = 4;
            this.cbFloat.SelectedIndexChanged += new System.EventHandler(this.cbAlign_SelectedIndexChanged);
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(6, 6);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(55, 13);
            this.lblInfo.TabIndex = 5;
            this.lblInfo.Text = "Zarovnani";
            // 
            // Float
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbFloat);
            this.Controls.Add(this.lblInfo);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "Float";
            this.Size = new System.Drawing.Size(310, 64);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Float_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        #endregion

        /// <summary>
        /// While true, the selection handler and ShowPreview return at once, so selecting an item
        /// from code neither saves it back nor previews halfway through.
        /// </summary>
        private bool disableEvents = false;

        public Float()
        {
            InitializeComponent();
        }
        
        #region ICssSettingsClientComponent Members

        private DesignerInfrastructure infrastructure;
        private ICssSettingsParentWindow parentWindow;
        private string styleName;
        private string defaultValue;
        private string elementName;
        /// <summary>
        /// Keywords in combo order: Value reads values[SelectedIndex], so the localized items added
        /// in UpdateGUI must keep this order.
        /// </summary>
        private string[] values = new string[] { "left", "right", "none", "inherit" };
        private string imageFullName;
        private Quaretix.InShop.Designer.Modules.LayoutModule.CssXmlElement cssXmlElement;

        public UserControl Control
        {
            get { return this; }
        }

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

        public Quaretix.InShop.Designer.Modules.LayoutModule.CssXmlElement CssXmlElement
        {
            get { return cssXmlElement; }
            set { cssXmlElement = value; }
        }

        public void SaveData()
        {
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        public string Value
        {
            get
            {
                return values[cbFloat.SelectedIndex];
            }

            set
            {
                disableEvents = true;
                // Lowercased and trimmed before an exact, case-sensitive match, so " Right "
                // becomes "right" and selects index 1.
                string value1 = value.ToLower().Trim();
                bool finded=false;
                for (int i = 0; i <= values.Length - 1; i++)
                    if (String.Compare(values[i], value1, false) == 0)
                    {
                        finded = true;
                        cbFloat.SelectedIndex = i;
                        break;
                    }

                // Unmatched text, including an empty string, falls back to index 0, "left".
                if(!finded) cbFloat.SelectedIndex = 0;
                disableEvents = false;
                // Runs only after the flag is cleared, so the preview shows the new selection;
                // nothing is saved here.
                ShowPreview();
            }
        }

        public void UpdateGUI()
        {
            // The flag is still true when this method returns, and it stays that way until the
            // Value setter next clears it.
            disableEvents = true;
            lblInfo.Text = infrastructure.LanguageManager.GetString(LanguageStringITypes.STR_FLOAT_COMP_INFO);
            // Replaces the design-time unit list with localized texts read from the consecutive
            // language ids from the left item through the inherit item.
            cbFloat.Items.Clear();
            for (int i = (int)LanguageStringITypes.STR_FLOAT_COMP_ITEM_LEFT;
                 i <= (int)LanguageStringITypes.STR_FLOAT_COMP_ITEM_INHERIT; i++) cbFloat.Items.Add(infrastructure.LanguageManager.GetString(i));

            // ShowPreview hands this path to the HTML generator, so UpdateGUI has to run before
            // the first preview.
            imageFullName = System.IO.Path.Combine(infrastructure.DesignerPaths.Temp, "float_box.png");
            
            Resources.float_box.Save(imageFullName);
        }

        public void BeforeControlShow()
        {

        }

        public void SetDefaultValue()
        {
            Value = defaultValue;
        }

        #endregion

        #region Events

        private void ShowPreview()
        {
            if (disableEvents) return;

            // The parent's own preview of the element comes first; the generated float sample is
            // used only when this call returns false.
            if (parentWindow.ShowPreview(CssXmlElement)) { return; }
            
            parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCodeForFloat(imageFullName, Value,
                infrastructure.LanguageManager.GetString(LanguageStringITypes.STR_HTML_Example)));
        }

        #endregion

        #region Process Message

        /// <summary>
        /// Saves first, then previews; changes made from code never reach SaveData because of the
        /// flag.
        /// </summary>
        private void cbAlign_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (disableEvents) return;
            SaveData();
            ShowPreview();
        }
        
        /// <summary>
        /// Covers Escape that reaches the control itself; Escape pressed inside a child is caught
        /// earlier by ProcessKeyPreview.
        /// </summary>
        private void Float_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && !e.Handled)
            {
                parentWindow.SelectParent();
                e.Handled = true;
            }
        }
        #endregion

        #region Process Key Message


        protected override bool ProcessKeyPreview(ref Message m)
        {
            KeyEventArgs e = new KeyEventArgs((Keys)m.WParam.ToInt32() | ModifierKeys);
            // Only key-down messages qualify, so the matching key-up passes on unchanged.
            if ((m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN) && e.KeyCode == Keys.Escape)
            {
                if (this.ActiveControl != null)
                {
                    bool next = true;
                    if (this.ActiveControl is ComboBox)
                    {
                        ComboBox cb = this.ActiveControl as ComboBox;
                        // An open drop-down keeps the Escape so the list can close, instead of
                        // leaving the control.
                        if (cb.DroppedDown) next = false;
                    }
                    if (next)
                    {
                        e.SuppressKeyPress=true;
                        e.Handled = true;
                        if (e.SuppressKeyPress)
                        {
                            // The Escape key-down may already have queued character messages for
                            // this window; removing them keeps any stray character from reaching
                            // the focused control.
                            RemovePendingMessages(WM_CHAR, WM_CHAR);
                            RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
                            RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
                        }
                        if (e.Handled == true)
                            {
                                // Returning true consumes the key, so the child control never
                                // receives this Escape.
                                parentWindow.SelectParent();
                                return e.Handled;
                            }
                    }
                }
            }
            return base.ProcessKeyPreview(ref m);
        }

        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            if (!IsDisposed)
            {
                MSG msg = new MSG();
                IntPtr hWnd = Handle;
                 // Loops until nothing in the range is left, removing every queued message of that
                 // kind for this control's handle.
                 while (PeekMessage(ref msg, new HandleRef(this, hWnd), msgMin, msgMax, 1)) { }
            }
        }

        #endregion
    }
}
