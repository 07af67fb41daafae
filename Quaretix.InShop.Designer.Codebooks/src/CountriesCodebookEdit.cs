/*
 * Edits one Country. LoadData fills the name from the active language, and the code, address
 * format and disabled flag from the country itself. CheckData requires both a name and a code.
 * StoreData writes the trimmed name into the active language's texts and also into TextID, which
 * the base window title reads, although this class shows Name instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Editace zeme: nazev v aktivnim jazyce, kod zeme, format adresy a zakaz doruceni.
    /// </summary>
    public class CountriesCodebookEdit : CodebookEditControl
    {
        private const int TEXT_NAME = 742;
        private const int TEXT_CODE = 3674;
        private const int TEXT_FORMAT = 2787;

        private AVLabeledEdit leName;
        private AVLabeledEdit leTextCode;
        private AVLabeledEdit leAddressFormat;
        private CheckBox cbDisabled;

        public CountriesCodebookEdit()
        {
            leName = AddTextField("leName", 0, 300);
            leTextCode = AddTextField("leTextCode", 1, 60);
            // Typed letters are upper-cased in the box, and StoreData also trims the code.
            leTextCode.CharacterCasing = CharacterCasing.Upper;
            leAddressFormat = AddTextField("leAddressFormat", 2, 300);
            leAddressFormat.Multiline = true;
            leAddressFormat.Height = 60;
            // The check box uses row 4, not 3: the 60 px address box starts at row 2 (y 106) and
            // reaches y 166, past row 3's top at 150. Row 4 puts the check box at y 194.
            cbDisabled = AddCheckBox("cbDisabled", 4, 300);
            this.Size = new Size(330, 220);
        }

        public Country ActualCountry
        {
            get { return ActualItem as Country; }
        }

        public override void UpdateGUI()
        {
            leName.LabelText = GetText(TEXT_NAME);
            leTextCode.LabelText = GetText(TEXT_CODE);
            leAddressFormat.LabelText = GetText(TEXT_FORMAT);
            // The check box caption is looked up by this control and its name instead of by a
            // numeric text ID.
            cbDisabled.Text = Infrastructure.LanguageManager.GetString(this, "cbDisabled");
        }

        public override BaseBusinessObject CreateNewItem()
        {
            return Infrastructure.BusinessCore.CreateCountry();
        }

        protected override void LoadData()
        {
            leName.Text = ReadLanguageText(() => ActualCountry.Name);
            leTextCode.Text = ActualCountry.TextCode;
            leAddressFormat.Text = ActualCountry.AddressFormat;
            cbDisabled.Checked = ActualCountry.Disabled;
        }

        protected override bool CheckData(bool showMessage)
        {
            if (leName.Text.Trim().Length == 0)
                return RefuseEmpty(showMessage, leName, TEXT_NAME);
            // The code is checked after the name, so when both are empty only the name is reported
            // and focused.
            if (leTextCode.Text.Trim().Length == 0)
                return RefuseEmpty(showMessage, leTextCode, TEXT_CODE);
            return true;
        }

        protected override void StoreData()
        {
            ActualCountry.AddLanguageAttrs(ActiveLanguage).Name = leName.Text.Trim();
            // TextID receives the same trimmed name as the active language's text, so it follows
            // whichever language was active at the last save.
            ActualCountry.TextID = leName.Text.Trim();
            ActualCountry.TextCode = leTextCode.Text.Trim();
            ActualCountry.AddressFormat = leAddressFormat.Text;
            ActualCountry.Disabled = cbDisabled.Checked;
        }

        public override string CurrentWindowText
        {
            get { return ActualCountry != null && ActualCountry.PrimaryKey > 0 ? ActualCountry.Name : string.Empty; }
        }
    }
}
