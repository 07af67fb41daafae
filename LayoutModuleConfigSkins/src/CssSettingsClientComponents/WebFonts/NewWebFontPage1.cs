/*
 * Provides the first page of the new-font wizard, where the user picks either a font installed on
 * this PC or a web font given by family name and URL. The constructor fills the combo box with
 * installed family names, and updateState enables only the inputs that belong to the checked radio
 * button. Every selection change, and every Shown call, goes through Validate. Validate writes the
 * current choice into the wizard's Data under PageKey, checks it, shows or hides the localized
 * warning, and lets the wizard enable or disable its Next step. When the wizard is editing, Shown
 * first restores the stored choice into the controls.
 */
using System;
using System.Drawing.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.WizardModule;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.WebFonts
{
    /// <summary>
    /// První stránka průvodce novým písmem: systémové písmo z tohoto PC, nebo webové písmo (název a adresa).
    /// Volbu ukládá do dat průvodce pod svým klíčem jako NewWebfontFamilyForm.FontSelectionTypeData.
    /// </summary>
    public partial class NewWebFontPage1 : UserControl, IWizardPage
    {
        /// <summary>
        /// Assigned only through the Wizard setter's as-cast, so it stays null until a
        /// NewWebfontFamilyForm is set; any other wizard type also leaves it null.
        /// </summary>
        private NewWebfontFamilyForm _wizard;
        /// <summary>
        /// getText reads texts through this field, so only the constructor taking infrastructure
        /// gives a page that can show captions and warnings.
        /// </summary>
        private DesignerInfrastructure infrastructure;

        /// <summary>
        /// Texts are looked up in the "Normal" set under the "NewWebFontPage1." prefix.
        /// </summary>
        private string getText(string key)
        {
            // Example: getText("PageCaption") asks for "NewWebFontPage1.PageCaption", and a
            // warning key asks for "NewWebFontPage1.warning.familyAndUrlCannotBeEmpty".
            return infrastructure.LanguageManager.GetString("Normal", "NewWebFontPage1." + key);
        }

        /// <summary>
        /// Leaves the font list empty and infrastructure null.
        /// </summary>
        public NewWebFontPage1()
        {
            InitializeComponent();
        }

        public NewWebFontPage1(DesignerInfrastructure infrastructure)
        {
            InitializeComponent();
            this.infrastructure = infrastructure;
            // písma nainstalovaná na tomto PC
            using (InstalledFontCollection fonts = new InstalledFontCollection())
            {
                // Only the family names are kept as strings, so the combo box holds nothing that
                // depends on the disposed collection.
                foreach (System.Drawing.FontFamily family in fonts.Families)
                    cbSystemFonts.Items.Add(family.Name);
            }
            // Sets the initial enabled state from whichever radio button is checked by default.
            updateState();
        }

        private void showWarning(string key)
        {
            // The key is the ResultMsg set by Validate, for example "systemFamilyMustBeSelected".
            lblWarning.Text = getText("warning." + key);
            lblWarning.Visible = true;
        }

        private void hideWarning()
        {
            lblWarning.Visible = false;
        }

        /// <summary>
        /// Povolí jen ovládací prvky zvoleného typu písma.
        /// </summary>
        private void updateState()
        {
            cbSystemFonts.Enabled = rbSystemFont.Checked;
            // Family name and URL are enabled together, since a web font needs both.
            eFamilyName.Enabled = eUrl.Enabled = rbWebFont.Checked;
        }

        #region IWizardPage Members

        public string PageKey
        {
            // Also the key of this page's entry in _wizard.Data, so Validate and Shown must use
            // the same value.
            get { return "SelectFontType"; }
        }

        public string MainNextPageKey
        {
            get { return NextPageKey; }
        }

        public string NextPageKey
        {
            get { return "SelectAlternatives"; }
        }

        public DefaultWizard Wizard
        {
            get { return _wizard; }
            set { _wizard = value as NewWebfontFamilyForm; }
        }

        public string PageCaption
        {
            get { return getText("PageCaption"); }
        }

        public string NavigatorCaption
        {
            get { return "1"; }
        }

        public bool CanClose
        {
            get { return true; }
        }

        public string HelpKeyword
        {
            get { return String.Empty; }
        }

        public ValidationResult ValidAndSave()
        {
            // Validate already stores the data, so saving needs no separate step.
            return Validate();
        }

        /// <summary>
        /// Uloží volbu do dat průvodce pod PageKey a zkontroluje ji.
        /// </summary>
        public ValidationResult Validate()
        {
            ValidationResult result = new ValidationResult();
            NewWebfontFamilyForm.FontSelectionTypeData data = new NewWebfontFamilyForm.FontSelectionTypeData();
            if (rbWebFont.Checked)
            {
                data.FontType = NewWebfontFamilyForm.FontSelectionTypeData.FontTypeEnum.web;
                // Trimmed, so text made only of spaces counts as empty in the checks below.
                data.FamilyName = eFamilyName.Text.Trim();
                data.Url = eUrl.Text.Trim();
            }
            else
            {
                data.FontType = NewWebfontFamilyForm.FontSelectionTypeData.FontTypeEnum.system;
                // Null when nothing is selected; the IsNullOrEmpty check below treats this as
                // missing.
                data.FamilyName = cbSystemFonts.SelectedItem as string;
            }
            // Stored before checking, so even an invalid choice replaces the previous entry.
            _wizard.Data[PageKey] = data;

            // Only the first failing rule is reported. The duplicate check runs only for a new web
            // font, not when editing, and looks up the lower-cased name. For example, "Roboto" is
            // rejected when AllFontFamilies has the key "roboto".
            if (data.FontType == NewWebfontFamilyForm.FontSelectionTypeData.FontTypeEnum.system && String.IsNullOrEmpty(data.FamilyName))
                result.setError("systemFamilyMustBeSelected");
            else if (data.FontType == NewWebfontFamilyForm.FontSelectionTypeData.FontTypeEnum.web && (data.FamilyName == String.Empty || data.Url == String.Empty))
                result.setError("familyAndUrlCannotBeEmpty");
            // nové webové písmo nesmí mít jméno již známého písma
            else if (data.FontType == NewWebfontFamilyForm.FontSelectionTypeData.FontTypeEnum.web && !_wizard.Editing
                && _wizard.AllFontFamilies != null && _wizard.AllFontFamilies.ContainsKey(data.FamilyName.ToLower()))
                result.setError("familyWithSameNameAlreadyExists");

            // Clears a warning left from an earlier failed check once the input becomes valid.
            if (result.Result)
                hideWarning();
            else
                showWarning(result.ResultMsg);
            return result;
        }

        public void Shown()
        {
            // In design mode it returns before _wizard is used.
            if (this.DesignMode) return;
            // Restores the controls only when editing and an entry for this page already exists.
            if (_wizard.Editing && _wizard.Data.ContainsKey(PageKey))
            {
                NewWebfontFamilyForm.FontSelectionTypeData data = _wizard.Data[PageKey] as NewWebfontFamilyForm.FontSelectionTypeData;
                if (data != null)
                {
                    if (data.FontType == NewWebfontFamilyForm.FontSelectionTypeData.FontTypeEnum.web)
                    {
                        rbWebFont.Checked = true;
                        eFamilyName.Text = data.FamilyName;
                        eUrl.Text = data.Url;
                    }
                    else
                    {
                        rbSystemFont.Checked = true;
                        // A stored system family may not be installed on this PC, so it is added
                        // to the list; otherwise it could not be selected and validation would
                        // fail.
                        if (!cbSystemFonts.Items.Contains(data.FamilyName))
                            cbSystemFonts.Items.Add(data.FamilyName);
                        cbSystemFonts.SelectedItem = data.FamilyName;
                    }
                }
            }
            // Validates the restored or default state, so the Next step matches the controls when
            // the page appears.
            if (ValidAndSave().Result)
                _wizard.EnableMoveToNextStep();
            else _wizard.DisableMoveToNextStep();
        }

        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
        }

        #endregion

        private void selection_Changed(object sender, EventArgs e)
        {
            updateState();
            // Controls are updated even before a wizard is assigned, but saving and validating
            // need _wizard.
            if (_wizard == null) return;
            if (ValidAndSave().Result)
                _wizard.EnableMoveToNextStep();
            else _wizard.DisableMoveToNextStep();
        }
    }
}
