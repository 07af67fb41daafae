/*
 * Edits the CSS background-position value in one of two ways: as a pair of keywords chosen from
 * combo boxes, or as two numbers with units, shown in two stacked panels. The Value setter parses
 * a CSS string, fills the matching panel and checks the matching radio button. The Value getter
 * builds the string back from whichever mode is checked. While disableEvents is set, control
 * handlers skip saving; otherwise each change calls SaveData, which passes this control to the
 * parent window's SaveCssValue, and ShowPreview, which sends generated preview HTML to the parent.
 * UpdateGUI must run before Value is assigned, because it fills the keyword combo boxes and sets
 * the preview image path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using System.Runtime.InteropServices;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// CSS vlastnost pro nastaveni pozice pozadi
    /// </summary>
    [CssElementIdentifier("background-position")]
    public partial class BackgroundPosition : UserControl,ICssSettingsClientComponent
    {
        /// <summary>
        /// Supplies the LanguageManager and DesignerPaths.Temp used by UpdateGUI, so it must be set
        /// before UpdateGUI runs.
        /// </summary>
        private DesignerInfrastructure infrastructure;
        private ICssSettingsParentWindow parentWindow;
        private CssXmlElement cssXmlElement;
        private string styleName;
        private string defaultValue;
        private string elementName;
        /// <summary>
        /// Path of the preview image written by UpdateGUI and passed to the preview generator.
        /// </summary>
        string imageFileName;
        /// <summary>
        /// While true, the handlers skip SaveData and ShowPreview, so filling controls in code does
        /// not save half-built values. UpdateGUI sets it, and only the end of the Value setter
        /// clears it.
        /// </summary>
        private bool disableEvents = false;

        /// <summary>
        /// Indexed in step with the first four items that UpdateGUI adds to cbHorizontal and
        /// cbVertical, with "inherit" at index 3 in both. The fifth, empty combo item has no entry
        /// here.
        /// </summary>
        string[] horizontalValues = new string[] { "left", "center", "right", "inherit" };
        string[] verticalValues = new string[] { "top", "center", "bottom", "inherit" };
        /// <summary>
        /// Konstruktor
        /// </summary>
        public BackgroundPosition()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Vraci this
        /// </summary>
        public UserControl Control
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Must be assigned before UpdateGUI, which reads it without a null check.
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
            }
        }

        /// <summary>
        /// Vraci a nastavuje rodicovskou komponentu s nastavenimi css atributu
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
        /// Vraci a nastavuje nazev tridy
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
        /// Vraci a nastavuje css element nesouci hodnotu atributu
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

        #region ICssSettingsClientComponent Members


        /// <summary>
        /// Nothing is saved while parentWindow is null.
        /// </summary>
        public void SaveData()
        {
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        /// <summary>
        /// Css nodeset ktery je vypracovan treba na SaveData
        /// </summary>
        public CssXmlElement CssXmlElement
        {
            get
            {
                return cssXmlElement;
            }
            set
            {
                cssXmlElement = value;
            }
        }

        /// <summary>
        /// Nastavi hodnotu css atributu
        /// </summary>
        public string Value
        {
            get
            {
                if (rbValues.Checked)
                {
                    // Numeric mode joins value and unit with no space, for example 10 and "px"
                    // with 50 and "%" gives "10px 50%". Both unit combos need a selected item
                    // here.
                    return ceHorizontal.Value.ToString() + cbHorizontalUnits.SelectedItem.ToString() + " " + ceVertical.Value.ToString()+cbVerticalUnits.SelectedItem.ToString();
                }
                else
                {
                    string val = string.Empty;
                    // If either combo is on inherit, the result is just "inherit" and the other
                    // combo is ignored.
                    if (cbHorizontal.SelectedIndex==3 || cbVertical.SelectedIndex==3)
                        return horizontalValues[3];
                    else
                    {
                        // The empty fifth item leaves that half out. For example, horizontal
                        // "right" with vertical empty gives "right " and Trim makes it "right".
                        // Localized combo text is mapped back to the English keyword by index.
                        if (cbHorizontal.SelectedItem.ToString() != string.Empty)
                            val += horizontalValues[cbHorizontal.SelectedIndex] + " ";
                        if (cbVertical.SelectedItem.ToString() != string.Empty)
                            val+=verticalValues[cbVertical.SelectedIndex];

                        return val.Trim();
                    }
                }
            }
            set
            {
                disableEvents = true;

                // Input is matched in lower case, so "Left Top" is handled the same as "left top".
                string val = value.ToLower().Trim();
                // An empty value takes the numeric path as 0% for each axis.
                if (val == string.Empty)
                    val = "0% 0%";

                // Detection is by substring, so any keyword anywhere in the text, such as "center"
                // in "center 10px", selects keyword mode.
                bool keywords = false;
                //zjistuji zda se jedna o compound value (2 hodnoty z predpripravena sada, ne cisla se specifickou jednotkou
                for (int i=0; i<horizontalValues.Length;i++)
                    if (val.IndexOf(horizontalValues[i])>-1)
                    {
                        keywords = true;
                        break;
                    }
                if (!keywords)
                {
                    for (int i = 0; i < verticalValues.Length; i++)
                        if (val.IndexOf(verticalValues[i]) > -1)
                        {
                            keywords = true;
                            break;
                        }
                }
                string[] values;
                int index;
                if (keywords)
                {
                    values = val.Split(new char[]{' '},StringSplitOptions.RemoveEmptyEntries);
                    if (values.Length==2)
                    {
                        //compound value z nastavenych parametru =>
                        index=GetHorizontalValueIndex(values[0]); //horizontalni pozice
                        // A token that is not a horizontal keyword is looked up in the vertical
                        // list, and that index is used for the horizontal combo. Because the two
                        // lists share positions, "bottom right" becomes index 2 on both combos,
                        // which is "right bottom". A token found in neither list falls back to
                        // index 0.
                        if (index==-1) //kdyz nenajde => pozice je vertikalni
                        {
                            index=GetVerticalValueIndex(values[0]);
                        }
                        if (index==-1)  //pokud stejne nenasel pak dal u prvni
                            index=0;

                        cbHorizontal.SelectedIndex=index; //horizontalni
                        
                        index = GetVerticalValueIndex(values[1]);
                        if (index == -1) //kdyz nenajde => pozice je horizontalni
                        {
                            index = GetHorizontalValueIndex(values[1]);
                        }
                        if (index == -1)  //pokud stejne nenasel pak dal u prvni
                            index = 0;

                        cbVertical.SelectedIndex=index; //vertikalni
                    }
                    else //jedna hodnota neni podporovane => pridavam do select comboboxu posledni prazdnou hodnotu (viz GetVerticalValueIndex a cbHorizontal_SelectedIndexChanged)
                    {
                        // A single token puts the other combo on its last item. For example,
                        // "right" sets horizontal index 2 and vertical to the last item. "top"
                        // sets horizontal to its empty item, and the handler that fires then
                        // removes the empty item from cbVertical, before vertical index 0 is
                        // selected.
                        index = GetHorizontalValueIndex(values[0]); //horizontalni pozice
                        if (index == -1)
                        {
                            cbHorizontal.SelectedIndex = cbHorizontal.Items.Count - 1;
                            index = GetVerticalValueIndex(values[0]);
                            if (index == -1)
                            {
                                cbVertical.SelectedIndex = cbVertical.Items.Count-1;
                            }
                            else
                                cbVertical.SelectedIndex = index;
                        }
                        else
                        {
                            cbHorizontal.SelectedIndex = index;
                            cbVertical.SelectedIndex = cbVertical.Items.Count - 1;
                        }

                    }
                    // The numeric controls are reset so that switching to value mode starts from 0
                    // in the first unit.
                    ceHorizontal.Value = 0;
                    ceVertical.Value = 0;
                    cbHorizontalUnits.SelectedIndex = 0;
                    cbVerticalUnits.SelectedIndex = 0;

                    rbKeyWords.Checked = true;
                    // The handlers are called directly because setting Checked fires nothing if it
                    // is already true. With disableEvents still set, they only update panel
                    // visibility and the empty items.
                    rbKeyWords_CheckedChanged(null, null);
                    cbHorizontal_SelectedIndexChanged(null, null);
                    cbVertical_SelectedIndexChanged(null, null);
                }
                else
                {
                    // For example, "10px 20%" gives 10 with px and 20 with %. A single number
                    // fills only the horizontal side and sets the vertical side to 0%.
                    values = val.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (values.Length == 2)
                    {
                        string unit = string.Empty;
                        ceHorizontal.Value = GetValueWithUnit(values[0], out unit);
                        cbHorizontalUnits.SelectedItem = unit.Trim().ToLower();

                        ceVertical.Value = GetValueWithUnit(values[1], out unit);
                        cbVerticalUnits.SelectedItem = unit.Trim().ToLower();
                    }
                    else
                    {
                        string unit = string.Empty;
                        ceHorizontal.Value = GetValueWithUnit(values[0], out unit);
                        cbHorizontalUnits.SelectedItem = unit.Trim().ToLower();

                        ceVertical.Value = 0;
                        cbVerticalUnits.SelectedItem = "%";
                    }
                    // The keyword combos are reset to their first item so that switching to
                    // keyword mode shows a defined choice.
                    cbHorizontal.SelectedIndex = 0;
                    cbVertical.SelectedIndex = 0;

                    rbValues.Checked = true;
                    rbValues_CheckedChanged(null, null);
                }

                // Events are re-enabled first because ShowPreview returns at once while
                // disableEvents is set.
                disableEvents = false;
                ShowPreview();
            }
        }

        /// <summary>
        /// Case-insensitive exact match that returns the position, which is also the combo index,
        /// or -1 if not found. GetVerticalValueIndex does the same for the vertical list.
        /// </summary>
        private int GetHorizontalValueIndex(string val)
        {
            int retVal = -1;
            for (int i=0; i<horizontalValues.Length;i++)
            {
                if (string.Compare(horizontalValues[i],val,true)==0)
                {
                    retVal = i;
                    break;
                }
            }
            return retVal;
        }

        private int GetVerticalValueIndex(string val)
        {
            int retVal = -1;
            for (int i = 0; i < verticalValues.Length; i++)
            {
                if (string.Compare(verticalValues[i], val, true) == 0)
                {
                    retVal = i;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Digits, '-' and '.' go into the number text, and every other character goes into the
        /// unit. "-10px" gives -10 and "px". Only integer text parses, so "12.5em" returns 0 with
        /// the unit "em".
        /// </summary>
        private int GetValueWithUnit(string val, out string unit)
        {
            string check = string.Empty;
            string check1 = string.Empty;
            for (int i=0; i<val.Length; i++)
                if ("0123456789-.".IndexOf(val[i])>-1)
                    check1 += val[i];
                else
                    check += val[i];

            unit = check;

            int ret;
            if (int.TryParse(check1, out ret))
                return ret;
            else return 0;
        }

        /// <summary>
        /// Zmena jazyka
        /// </summary>
        public void UpdateGUI()
        {
            // Items.Clear below changes the combo selections, and this flag stops those changes
            // from saving. The flag stays set until the next Value assignment.
            disableEvents = true;

            lblInfo.Text = infrastructure.LanguageManager.GetString(StringId.CssBackgroundPosition);

            rbKeyWords.Text=infrastructure.LanguageManager.GetString(StringId.CssBackgroundPositionSetWithKeywords);
            rbValues.Text = infrastructure.LanguageManager.GetString(StringId.CssBackgroundPositionSetWithValues);

            lblHorizontal.Text =
                lblHorizontal2.Text= infrastructure.LanguageManager.GetString(StringId.CssBackgroundPositionSetHorizontalPosition);
            lblVertical.Text =
                lblVertical2.Text= infrastructure.LanguageManager.GetString(StringId.CssBackgroundPositionSetVerticalPosition);

            // The order must match horizontalValues. The trailing empty item stands for "no
            // horizontal keyword" when a value has only one keyword.
            cbHorizontal.Items.Clear();
            cbHorizontal.Items.Add(infrastructure.LanguageManager.GetString(StringId.CssLeft));
            cbHorizontal.Items.Add(infrastructure.LanguageManager.GetString(StringId.CssCenter));
            cbHorizontal.Items.Add(infrastructure.LanguageManager.GetString(StringId.CssRight));
            cbHorizontal.Items.Add(infrastructure.LanguageManager.GetString(StringId.CssInherit));
            cbHorizontal.Items.Add(string.Empty);

            cbVertical.Items.Clear();
            // Index 1 (middle) maps to "center" in verticalValues, and the trailing empty item
            // plays the same role as in cbHorizontal.
            cbVertical.Items.Add(infrastructure.LanguageManager.GetString(StringId.CssTop));
            cbVertical.Items.Add(infrastructure.LanguageManager.GetString(StringId.CssMiddle));
            cbVertical.Items.Add(infrastructure.LanguageManager.GetString(StringId.CssBottom));
            cbVertical.Items.Add(infrastructure.LanguageManager.GetString(StringId.CssInherit));
            cbVertical.Items.Add(string.Empty);

            // The image is written into the temp folder only if it is not already there, and later
            // calls reuse that file.
            imageFileName = Path.Combine(infrastructure.DesignerPaths.Temp, "backpos_box.png");
            if (!File.Exists(imageFileName))
                Properties.Resources.back_box50.Save(imageFileName);
        }

        /// <summary>
        /// Zavola se pred zobrazenim control, nemusi se pouzivat nezavisle na modulu. Udelano kvuli specifickemu featuru v css modulu modulu. Zadny problem to pak odstranit
        /// </summary>
        public void BeforeControlShow()
        {

        }

        /// <summary>
        /// Nastavi vychozi hodnotu atributu
        /// </summary>
        public void SetDefaultValue()
        {
            // Goes through the Value setter, so defaultValue must not be null, because the setter
            // calls ToLower on it.
            Value = defaultValue;
        }

        /// <summary>
        /// Zobrazi nahled
        /// </summary>
        private void ShowPreview()
        {
            if (disableEvents)
                return;

            // Requires parentWindow to be set and imageFileName to have been filled by UpdateGUI.
            parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCodeForBackgroundPosition(imageFileName, this.Value));
        }

        private void cbAlign_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (disableEvents)
                return;
            SaveData();
            ShowPreview();
        }

        private void rbKeyWords_CheckedChanged(object sender, EventArgs e)
        {
            // Visibility is set before the disableEvents check so that the direct call from the
            // Value setter still switches panels. Switching modes fires both radio handlers, so
            // saving and preview can run twice.
            pnlKeywords.Visible = rbKeyWords.Checked;
            pnlValues.Visible = rbValues.Checked;
            if (disableEvents)
                return;
            SaveData();
            ShowPreview();
        }

        private void rbValues_CheckedChanged(object sender, EventArgs e)
        {
            pnlKeywords.Visible = rbKeyWords.Checked;
            pnlValues.Visible = rbValues.Checked;
            if (disableEvents)
                return;

            ShowPreview();
            SaveData();
        }

        /// <summary>
        /// Wired to both ceHorizontal and ceVertical, so either number change saves the whole
        /// value.
        /// </summary>
        private void ceHorizontal_OnValueChanged(object sender, EventArgs e)
        {
            if (disableEvents)
                return;

            ShowPreview();
            SaveData();
        }

        /// <summary>
        /// Shared by both unit combos.
        /// </summary>
        private void cbHorizontalUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (disableEvents)
                return;

            SaveData();
            ShowPreview();
        }

        private void cbHorizontal_SelectedIndexChanged(object sender, EventArgs e)
        {
            //urceni prazdne polozky ve VERTIKALNIM vyberovem komboboxu (pouziti direktivy values)
            if ((string)cbHorizontal.SelectedItem==string.Empty)
                cbVertical.Items.Remove(string.Empty);
            else if (cbVertical.Items.IndexOf(string.Empty)==-1)
                cbVertical.Items.Add(string.Empty);

            //urceni prazdne polozky v HORIZONTALNIM vyberovem komboboxu (pouziti direktivy values)
            if (cbHorizontal.Items.IndexOf(string.Empty) == -1 && (string)cbVertical.SelectedItem != string.Empty)
                cbHorizontal.Items.Add(string.Empty);

            // The empty-item bookkeeping above runs before this check, so selections made in code
            // by the Value setter still keep at most one combo on its empty item.
            if (disableEvents)
                return;

            SaveData();
            ShowPreview();
        }

        private void cbVertical_SelectedIndexChanged(object sender, EventArgs e)
        {
            //urceni prazdne polozky ve VERTIKALNIM vyberovem komboboxu (pouziti direktivy values)
            if ((string)cbVertical.SelectedItem == string.Empty)
                cbHorizontal.Items.Remove(string.Empty);
            else if (cbHorizontal.Items.IndexOf(string.Empty) == -1)
                cbHorizontal.Items.Add(string.Empty);

            //urceni prazdne polozky v HORIZONTALNIM vyberovem komboboxu (pouziti direktivy values)
            if (cbVertical.Items.IndexOf(string.Empty) == -1 && (string)cbHorizontal.SelectedItem != string.Empty)
                cbVertical.Items.Add(string.Empty);

            // Mirrors cbHorizontal_SelectedIndexChanged with the roles swapped, so choosing the
            // empty vertical item removes the empty horizontal option.
            if (disableEvents)
                return;

            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Catches an Escape key-down before child controls see it and moves focus to the parent
        /// through SelectParent. An open combo box drop-down is left alone so that Escape can close
        /// the list.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // The key code from WParam is combined with the modifier keys currently held down.
            KeyEventArgs args = new KeyEventArgs((Keys)(int)(long)m.WParam | System.Windows.Forms.Control.ModifierKeys);
            if (args.KeyCode == Keys.Escape && m.Msg == WM_KEYDOWN)
            {
                if (this.ActiveControl != null)
                {
                    bool handle = true;
                    if (this.ActiveControl is ComboBox)
                    {
                        ComboBox cb = this.ActiveControl as ComboBox;
                        if (cb.DroppedDown == true)
                            handle = false;
                    }

                    if (handle)
                    {
                        args.SuppressKeyPress = true;
                        args.Handled = true;

                        if (args.SuppressKeyPress)
                        {
                            // Drops character messages already queued for this window so that the
                            // handled Escape does not also reach a control as a typed character.
                            RemovePendingMessages(WM_CHAR, WM_CHAR);
                            RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
                            RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
                        }

                        if (args.Handled)
                        {
                            parentWindow.SelectParent();//toto nastavuje focus na TreeView a naslednym returnem se to zda byt malo vyreseno => treeview eventhandler ESC
                            return args.Handled;
                        }
                    }
                }
            }
            return base.ProcessKeyPreview(ref m);
        }

        // WndProc values
        const int WM_KEYDOWN = 0x0100;
        const int VK_ESCAPE = 0x1B;

        // WndProc values
        const int WM_KEYUP = 0x0101;
        const int WM_CHAR = 0x0102;
        const int WM_SYSCHAR = 0x0106;
        const int WM_SYSKEYDOWN = 0x0104;
        const int WM_SYSKEYUP = 0x0105;
        const int WM_IME_CHAR = 0x0286;

        /// <summary>
        /// Matches the Win32 MSG layout so that PeekMessage can fill it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MSG
        {
            public IntPtr hwnd;
            public Int32 message;
            public IntPtr wParam;
            public IntPtr lParam;
            public Int32 time;
            public Int32 pt_x;
            public Int32 pt_y;
        }

        /// <summary>
        /// Remove pending messages in the WM queue
        /// </summary> 
        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            // Reading Handle on a disposed control would throw, so this returns first.
            if (IsDisposed)
                return;

            MSG msg = new MSG();
            // With the remove flag set to 1, each PeekMessage call takes one message in the range
            // out of the queue, and the loop repeats until none are left.
            IntPtr hWnd = Handle;

            while (PeekMessage(ref msg, new HandleRef(this, hWnd), msgMin, msgMax, 1)) ;
        }

        // PeekMessage Win32 API
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool PeekMessage(
        [In, Out] ref MSG msg,
        HandleRef hwnd,
        int msgMin,
        int msgMax,
        int remove);

        #endregion
    }
}
