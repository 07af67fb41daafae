/*
 * Edits one language: LoadData fills the name, the upper-case code and a currency combo whose
 * first entry is empty, CheckData requires a name and a code, and StoreData writes them back,
 * setting the code only while the language is being added. A flag picked through AddFlag is shown
 * at once but kept only as a path until SaveItem. SaveItem first saves the language through the
 * base class, then stores that path on the matching language of the active profile and clears it.
 * UpdateGuiData reloads the fields with the loading flag held, so the reload is not reported as a
 * change.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks.Languages
{
    /// <summary>
    /// Editace jazyka: nazev, kod (ExternalID), mena jazyka a vlajka jazyka v aktivnim profilu
    /// (obrazek vlajky se zapise k jazyku profilu po ulozeni jazyka).
    /// </summary>
    public class LanguagesCodebookEdit : CodebookEditControl
    {
        private const int TEXT_NAME = 742;
        private const int TEXT_CURRENCY = 3824;
        private const int TEXT_CODE = 3674;

        private AVLabeledEdit leName;
        private AVLabeledEdit leCode;
        private ComboBox cbCurrency;
        private Label lblCurrency;
        private PictureBox pbFlag;
        /// <summary>
        /// Fetched from the business core on the first LoadData and reused afterwards. StoreData
        /// indexes into it, so its order must match the combo entries that follow the leading empty
        /// one.
        /// </summary>
        private CurrencyCollection currencies;
        /// <summary>
        /// Path of a flag chosen since the last save. Null means no flag is pending, and SaveItem
        /// sets it back to null after it runs.
        /// </summary>
        private string flagPath;

        public LanguagesCodebookEdit()
        {
            leName = AddTextField("leName", 0, 260);
            leCode = AddTextField("leCode", 1, 60);
            leCode.MaxLength = 10;
            leCode.CharacterCasing = CharacterCasing.Upper;
            cbCurrency = AddComboBox("cbCurrency", 2, 200);
            lblCurrency = AddLabel(cbCurrency, string.Empty);

            pbFlag = new PictureBox();
            pbFlag.Name = "pbFlag";
            // Placed 20 pixels to the right of the code field, on the same row.
            pbFlag.Location = new Point(leCode.Right + 20, leCode.Top);
            pbFlag.Size = new Size(32, 22);
            pbFlag.SizeMode = PictureBoxSizeMode.Zoom;
            this.Controls.Add(pbFlag);
            this.Size = new Size(320, 170);
        }

        public override void UpdateGUI()
        {
            leName.LabelText = GetText(TEXT_NAME);
            leCode.LabelText = GetText(TEXT_CODE);
            lblCurrency.Text = GetText(TEXT_CURRENCY);
        }

        public override BaseBusinessObject CreateNewItem()
        {
            return Infrastructure.BusinessCore.CreateNewLanguage();
        }

        public Language ActualLanguage
        {
            get { return ActualItem as Language; }
        }

        /// <summary>
        /// Vlajka jazyka ze souboru (napr. flags\DE.png).
        /// </summary>
        public void AddFlag(string fileName)
        {
            flagPath = fileName;
            // The loaded image is copied into a new Bitmap and then disposed, so the picture box
            // does not keep the file open.
            using (Image image = Image.FromFile(fileName))
                pbFlag.Image = new Bitmap(image);
            // This only marks the data as changed. The path is written to the profile language in
            // SaveItem.
            DataChanged();
        }

        /// <summary>
        /// Zobrazi hodnoty polozky (i zmenene mimo editor) bez hlaseni zmeny dat.
        /// </summary>
        public void UpdateGuiData()
        {
            // The previous loading state is restored afterwards instead of forcing false, so a
            // call made during an outer load leaves that load's flag in place.
            bool wasLoading = loading;
            loading = true;
            try
            {
                LoadData();
            }
            finally
            {
                loading = wasLoading;
            }
        }

        protected override void LoadData()
        {
            Language language = ActualLanguage;
            if (language == null)
                return;

            leName.Text = language.Name;
            leCode.Text = language.ISObject.ExternalID;
            // The code is an ExternalID, which can only be set before the language is first saved.
            leCode.ReadOnly = EditorMode != EditorModes.Add;

            if (currencies == null)
                currencies = Infrastructure.BusinessCore.GetCurrencies();
            cbCurrency.Items.Clear();
            // Index 0 is the empty "no currency" entry, so currency i sits at combo index i + 1.
            // For example, the third currency (i = 2) is at index 3, and StoreData reads it back
            // as currencies[3 - 1].
            cbCurrency.Items.Add(string.Empty);
            int selected = 0;
            for (int i = 0; i < currencies.Count; i++)
            {
                cbCurrency.Items.Add(currencies[i].Code);
                if (currencies[i].IDCurrency == language.IDCurrency)
                    selected = i + 1;
            }
            // Stays 0, the empty entry, when the language's IDCurrency matches none of the loaded
            // currencies.
            cbCurrency.SelectedIndex = selected;
        }

        protected override bool CheckData(bool showMessage)
        {
            if (leName.Text.Trim().Length == 0)
                return RefuseEmpty(showMessage, leName, TEXT_NAME);
            if (leCode.Text.Trim().Length == 0)
                return RefuseEmpty(showMessage, leCode, TEXT_CODE);
            return true;
        }

        protected override void StoreData()
        {
            Language language = ActualLanguage;
            language.Name = leName.Text.Trim();
            if (EditorMode == EditorModes.Add)
                language.ISObject.ExternalID = leCode.Text.Trim();
            // Choosing the empty entry at index 0 clears the currency.
            language.Currency = cbCurrency.SelectedIndex > 0 ? currencies[cbCurrency.SelectedIndex - 1] : null;
        }

        protected override void SaveItem(bool checkVersion)
        {
            // The language is saved before the profile lookup, so the lookup by its IDLanguage
            // runs after the save.
            base.SaveItem(checkVersion);
            if (flagPath == null)
                return;

            // The flag belongs to the language in the active profile; a language outside the
            // profile keeps no flag.
            LayoutModule.Profile profile = Infrastructure.BusinessCore.ActiveProfile as LayoutModule.Profile;
            if (profile != null && profile.ProfileLanguages != null)
            {
                LayoutModule.ProfileLanguage profileLanguage = profile.ProfileLanguages.FindBylanguage(ActualLanguage.IDLanguage);
                if (profileLanguage != null)
                {
                    profileLanguage.FlagImage = flagPath;
                    profileLanguage.Save(checkVersion);
                }
            }
            // Cleared even when no profile or profile language was found, so the chosen flag is
            // dropped rather than tried again on the next save.
            flagPath = null;
        }

        public override string CurrentWindowText
        {
            // Empty while the language's PrimaryKey is not above 0.
            get { return ActualLanguage != null && ActualLanguage.PrimaryKey > 0 ? ActualLanguage.Name : string.Empty; }
        }
    }
}
