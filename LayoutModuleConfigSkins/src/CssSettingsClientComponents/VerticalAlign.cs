/*
 * Edits the CSS vertical-align property with nine radio buttons, one per keyword. The keyword
 * array and the private enum share one order, and each mapping between a button and its keyword
 * casts the enum to an array index. UpdateGUI localizes the captions and writes one image per
 * keyword into the designer's temp folder. ShowPreview later points the HTML generator at the
 * image named after the current keyword. Setting Value checks a button without saving, while a
 * click by the user saves through the parent window and then refreshes the preview.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules.Properties;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    [CssElementIdentifier("vertical-align")]
    public partial class VerticalAlign : UserControl, ICssSettingsClientComponent
    {
        /// <summary>
        /// Position i must match enum member i, because Value, PrepareBitmaps and the preview file
        /// names all index this array by casting the enum.
        /// </summary>
        string[] VerticalAlignValues = new string[] { "baseline", "sub", "super", "top", "text-top", "middle", "bottom", "text-bottom", "inherit" };
        private enum EnumVerticalAlign { Baseline, Sub, Super, Top, TextTop, Middle, Bottom, TextBottom, Inherit};

        /// <summary>
        /// Mutes RadioButtonCheckedChanged and ShowPreview while buttons are set from code.
        /// </summary>
        private bool disableEvents = false;

        public VerticalAlign()
        {
            InitializeComponent();
        }

        #region ICssSettingsClientComponent Members

        private DesignerInfrastructure infrastructure;
        private ICssSettingsParentWindow parentWindow;
        private string styleName;
        private string defaultValue;
        private string elementName;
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
                // Tests the buttons in enum order and returns the keyword of the first one
                // checked.
                if (rbBaseline.Checked) return VerticalAlignValues[(int)EnumVerticalAlign.Baseline];
                if (rbSub.Checked) return VerticalAlignValues[(int)EnumVerticalAlign.Sub];
                if (rbSuper.Checked) return VerticalAlignValues[(int)EnumVerticalAlign.Super];
                if (rbTop.Checked) return VerticalAlignValues[(int)EnumVerticalAlign.Top];
                if (rbTextTop.Checked) return VerticalAlignValues[(int)EnumVerticalAlign.TextTop];
                if (rbMiddle.Checked) return VerticalAlignValues[(int)EnumVerticalAlign.Middle];
                if (rbBottom.Checked) return VerticalAlignValues[(int)EnumVerticalAlign.Bottom];
                if (rbTextBottom.Checked) return VerticalAlignValues[(int)EnumVerticalAlign.TextBottom];
                if (rbInherit.Checked) return VerticalAlignValues[(int)EnumVerticalAlign.Inherit];
                // When no button is checked, the result is "baseline".
                return VerticalAlignValues[(int)EnumVerticalAlign.Baseline];
            }

            set
            {
                disableEvents = true;
                // Index 0 (baseline) is kept when the text matches no keyword.
                int index = 0;
                for (int i = 0; i<=VerticalAlignValues.Length-1; i++)
                    if (String.Compare(VerticalAlignValues[i], value, true) == 0) { index = i; break; }

                // Checking one button clears the others in the same panel; their CheckedChanged
                // calls return early because the flag is set.
                switch (index)
                { 
                    case (int)EnumVerticalAlign.Baseline:
                        rbBaseline.Checked = true;
                        break;
                    case (int)EnumVerticalAlign.Sub:
                        rbSub.Checked = true;
                        break;
                    case (int)EnumVerticalAlign.Super:
                        rbSuper.Checked = true;
                        break;
                    case (int)EnumVerticalAlign.Top:
                        rbTop.Checked = true;
                        break;
                    case (int)EnumVerticalAlign.TextTop:
                        rbTextTop.Checked = true;
                        break;
                    case (int)EnumVerticalAlign.Middle:
                        rbMiddle.Checked = true;
                        break;
                    case (int)EnumVerticalAlign.Bottom:
                        rbBottom.Checked = true;
                        break;
                    case (int)EnumVerticalAlign.TextBottom:
                        rbTextBottom.Checked = true;
                        break;
                    case (int)EnumVerticalAlign.Inherit:
                        rbInherit.Checked = true;
                        break;
                }
                disableEvents = false;
                // Previews once after the flag is lowered; the setter itself never saves.
                ShowPreview();
            }
        }

        public void UpdateGUI()
        {
            // The flag is left true when this returns, and the next Value assignment clears it.
            disableEvents = true;

            gbItems.Text = infrastructure.LanguageManager.GetString(LanguageStringITypes.STR_VSCOMP_GB_ITEMS);

            rbBaseline.Text = infrastructure.LanguageManager.GetString(LanguageStringITypes.STR_VSCOMP_RB_BASELINE);
            // Each button's Tag holds its enum member.
            rbBaseline.Tag = EnumVerticalAlign.Baseline;

            rbSub.Text = infrastructure.LanguageManager.GetString(LanguageStringITypes.STR_VSCOMP_RB_SUB);
            rbSub.Tag = EnumVerticalAlign.Sub;

            rbSuper.Text = infrastructure.LanguageManager.GetString(LanguageStringITypes.STR_VSCOMP_RB_SUPER);
            rbSuper.Tag = EnumVerticalAlign.Super;

            rbTop.Text = infrastructure.LanguageManager.GetString(LanguageStringITypes.STR_VSCOMP_RB_TOP);
            rbTop.Tag = EnumVerticalAlign.Top;

            rbTextTop.Text = infrastructure.LanguageManager.GetString(LanguageStringITypes.STR_VSCOMP_RB_TEXT_TOP);
            rbTextTop.Tag = EnumVerticalAlign.TextTop;

            rbMiddle.Text = infrastructure.LanguageManager.GetString(LanguageStringITypes.STR_VSCOMP_RB_MIDDLE);
            rbMiddle.Tag = EnumVerticalAlign.Middle;

            rbBottom.Text = infrastructure.LanguageManager.GetString(LanguageStringITypes.STR_VSCOMP_RB_BOTTOM);
            rbBottom.Tag = EnumVerticalAlign.Bottom;

            rbTextBottom.Text = infrastructure.LanguageManager.GetString(LanguageStringITypes.STR_VSCOMP_RB_TEXT_BOTTOM);
            rbTextBottom.Tag = EnumVerticalAlign.TextBottom;

            rbInherit.Text = infrastructure.LanguageManager.GetString(LanguageStringITypes.STR_VSCOMP_RB_INHERIT);
            rbInherit.Tag = EnumVerticalAlign.Inherit;

            // Must run before any preview, because ShowPreview loads the files this writes.
            PrepareBitmaps();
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

            // The parent's own preview of the element comes first; the generated sample is only
            // used when that call returns false.
            if (parentWindow.ShowPreview(CssXmlElement)) { return; }
            
            // The file name is the keyword plus .png, for example text-bottom.png in the temp
            // folder, which matches what PrepareBitmaps saved.
            parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCodeForVerticalAlign
                (System.IO.Path.Combine(infrastructure.DesignerPaths.Temp, this.Value + ".png")));
        }

        /// <summary>
        /// Raised both for the button being checked and for the one being cleared, so one click can
        /// save and preview twice; each call reads Value as it stands at that moment.
        /// </summary>
        private void RadioButtonCheckedChanged(object sender, EventArgs e)
        {
            if (disableEvents) return;
            SaveData();
            ShowPreview();
        }

        private void PrepareBitmaps()
        {
            // Writes one image per keyword under the name ShowPreview expects; text-top and
            // text-bottom reuse the top and bottom images.
            string tempPath = infrastructure.DesignerPaths.Temp;
            string extension = ".png";
            Resources.VABaseline.Save(System.IO.Path.Combine(tempPath, VerticalAlignValues[(int)EnumVerticalAlign.Baseline] + extension));
            Resources.VASub.Save(System.IO.Path.Combine(tempPath, VerticalAlignValues[(int)EnumVerticalAlign.Sub] + extension));
            Resources.VASuper.Save(System.IO.Path.Combine(tempPath, VerticalAlignValues[(int)EnumVerticalAlign.Super] + extension));
            Resources.VATop.Save(System.IO.Path.Combine(tempPath, VerticalAlignValues[(int)EnumVerticalAlign.Top] + extension));
            Resources.VATop.Save(System.IO.Path.Combine(tempPath, VerticalAlignValues[(int)EnumVerticalAlign.TextTop] + extension));
            Resources.VAMiddle.Save(System.IO.Path.Combine(tempPath, VerticalAlignValues[(int)EnumVerticalAlign.Middle] + extension));
            Resources.VABottom.Save(System.IO.Path.Combine(tempPath, VerticalAlignValues[(int)EnumVerticalAlign.Bottom] + extension));
            Resources.VABottom.Save(System.IO.Path.Combine(tempPath, VerticalAlignValues[(int)EnumVerticalAlign.TextBottom] + extension));
            Resources.VAInherit.Save(System.IO.Path.Combine(tempPath, VerticalAlignValues[(int)EnumVerticalAlign.Inherit] + extension));
        }

        #endregion

        #region KeyDown

        /// <summary>
        /// Escape reaching the control moves selection to the parent window and marks the key
        /// handled, so it is acted on only once.
        /// </summary>
        private void VerticalAlign_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && !e.Handled)
            {
                parentWindow.SelectParent();
                e.Handled = true;
            }
        }
        
        #endregion
    }
}
