/*
 * Wizard page where the user picks or types a comma-separated list of alternative font families.
 * Choosing a combo entry copies its names into the text box, and every text change runs
 * ValidAndSave. ValidAndSave stores the raw text in the wizard's Data under PageKey, parses it
 * with createFamilyList and shows or hides the warning label. Its result then enables or disables
 * the next step. Shown fills the combo from the wizard and, when editing, restores the saved text;
 * parsed names are matched case-insensitively against the wizard's AllFontFamilies.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.WizardModule;
using System.Drawing.Imaging;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.WebFonts
{
    public partial class NewWebFontPage2 : UserControl, IWizardPage
    {
        /// <summary>
        /// Set through the Wizard property and left null when the assigned wizard is not a
        /// NewWebfontFamilyForm; Validate, Shown and the text handler all dereference it, so the
        /// page only works inside that form.
        /// </summary>
        private NewWebfontFamilyForm _wizard;
        private DesignerInfrastructure infrastructure;

        /// <summary>
        /// Keys are prefixed with the class name inside the "Normal" section, e.g. "PageCaption" is
        /// looked up as "NewWebFontPage2.PageCaption".
        /// </summary>
        private string getText(string key)
        {
            return infrastructure.LanguageManager.GetString("Normal", "NewWebFontPage2." + key);
        }

        /// <summary>
        /// Leaves infrastructure null, so nothing that calls getText (PageCaption, warnings,
        /// UpdateGUI) may run on an instance built this way.
        /// </summary>
        public NewWebFontPage2()
        {
            InitializeComponent();
        }

        public NewWebFontPage2(DesignerInfrastructure infrastructure)
        {
            InitializeComponent();
            this.infrastructure = infrastructure;
            cbAlternativeFamilies.EmptyEnabled = false;
            UpdateGUI();
           
        }

        private void showWarning(string key)
        {
            // The label text uses a "warning." prefix, while Validate passes the bare key to
            // setError, so the warning and the error share one name.
            lblWarning.Text = getText("warning."+key);
            lblWarning.Visible = true;
        }


        private void hideWarning()
        {
            lblWarning.Visible = false;
        }

        public void UpdateGUI()
        {
            // Labels 
            
            lblSelectAlternative.Text = getText("lblSelectAlternative");
            lblEditAlternatives.Text = getText("lblEditAlternatives");
        }


        #region IWizardPage Members

        public string PageKey
        {
            get { return "SelectAlternatives"; }
        }

        public string MainNextPageKey
        {
            get { return PageKey; }
        }

        public string NextPageKey
        {
            get { return PageKey; }
        }
        
        public Quaretix.InShop.Designer.Modules.WizardModule.DefaultWizard Wizard
        {
            get
            {
                return _wizard;
            }
            set
            {
                _wizard = value as NewWebfontFamilyForm;
            }
        }

        public string PageCaption
        {
            get { return getText("PageCaption"); }
        }

        public string NavigatorCaption
        {
            get { return "2"; }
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
            return Validate();
        }
        #endregion


        #region ISubordinatedWizardPage Members


        public Quaretix.InShop.Designer.Modules.WizardModule.ValidationResult Validate()
        {
            ValidationResult result = new ValidationResult();
            // The text is stored before it is checked, so Data always holds the latest input,
            // valid or not.
            if (_wizard.Data.ContainsKey(PageKey))
                _wizard.Data[PageKey] = eFamilies.Text;
            else
            {
                _wizard.Data.Add(PageKey, eFamilies.Text);
            }
            // The checks run in order: empty text, then quote syntax (createFamilyList returns
            // null), then a parse with no families; each failure both shows the warning and
            // records the same key as the error.
            if(!string.IsNullOrEmpty(eFamilies.Text))
            {
                WebFontFamilyList l = createFamilyList(eFamilies.Text);
                if (l == null)
                {
                    showWarning("InvalidSyntaxInAlternativesList");
                    result.setError("InvalidSyntaxInAlternativesList");
                }
                else
                {
                    if (l.Families.Count > 0)
                    {
                        hideWarning();
                    }
                    else
                    {
                        showWarning("NoAlternativesFound");
                        result.setError("NoAlternativesFound");
                    }
                }
            }
            else
            {
                showWarning("AlternativesListIsEmpty");
                result.setError("AlternativesListIsEmpty");
            }

            
            return result;
        }

        private WebFontFamilyList createFamilyList(string text)
        {
            WebFontFamilyList l = new WebFontFamilyList();
            // Each comma-separated piece either becomes one family or aborts the whole parse, e.g.
            // "Arial, Verdana" yields Arial and then Verdana.
            string[] family = text.Split(',');
            
            foreach (string fam in family)
            {
                // Oříznu všechny bílé znaky

                String family_trimmed = fam.Trim();

                //Odstraním uvozovky na okrajích.

                family_trimmed = WebFontFamily.removeQuotes(family_trimmed);

                //Vyhodnotím nějaké chybné zápisy
                if (family_trimmed.StartsWith("\"") || family_trimmed.StartsWith("'") 
                    || family_trimmed.EndsWith("\"") || family_trimmed.EndsWith("'"))
                {
                    // A quote still left at either end after removeQuotes counts as bad syntax,
                    // and the whole list is rejected rather than partly built.
                    return null;
                }
                

                //Vyhledám v dostupných. Pokud tam je, tak tu nahradím. 
                WebFontFamily family_obj = getFont(family_trimmed);
                // A known family object from AllFontFamilies is reused; otherwise a new
                // WebFontFamily is built from the trimmed name.
                if (family_obj != null)
                    l.Families.Add(family_obj);
                else
                {
                    family_obj = new WebFontFamily(family_trimmed);
                    l.Families.Add(family_obj);
                }
                
            }

            return l;
        }

        public void Shown()
        {
            if (this.DesignMode) return;
            if (_wizard.AlternativeFamilies != null)
            {
                // Items are replaced only when missing or when the count differs, so showing the
                // page again does not reset the list.
                if (cbAlternativeFamilies.Items == null || cbAlternativeFamilies.Items.Count != _wizard.AlternativeFamilies.Count)
                    cbAlternativeFamilies.Items = _wizard.AlternativeFamilies;
            }

            if (_wizard.Editing)
            {
                // Reads the saved text back from Data; setting eFamilies.Text below raises
                // eFamilies_TextChanged, which validates again.
                string family = _wizard.Data[PageKey] as string;
                WebFontFamilyList l = createFamilyList(family);
                if (l != null)
                {
                    //Dle jména se podívá, zda existuje v dostupných záznamech
                    cbAlternativeFamilies.SelectedItem = l;
                    eFamilies.Text = l.Names;
                    
                }
            }

            // Checks once on display so the next-step state matches the current text even when no
            // change event fires.
            if (ValidAndSave().Result)
            {
                _wizard.EnableMoveToNextStep();
            }
            else _wizard.DisableMoveToNextStep();
        }

        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
           
        }

        #endregion

         private WebFontFamily getFont(string familyName)
        {
            // Returns null instead of failing when the wizard or its table is missing; the table
            // is keyed by lower-case names, so "ARIAL" and "arial" find the same entry.
            if (_wizard == null || _wizard.AllFontFamilies == null) return null;
            if (_wizard.AllFontFamilies.ContainsKey(familyName.ToLower()))
                return _wizard.AllFontFamilies[familyName.ToLower()];
            else return null;
        }


         private void cbAlternativeFamilies_SelectedIndexChanged(object sender, EventArgs e)
         {




             // Assigning the text raises eFamilies_TextChanged only if the text actually changes;
             // the explicit ValidAndSave below still stores and checks unchanged text, but it does
             // not toggle the next step.
             if (cbAlternativeFamilies.SelectedItem != null)
                 eFamilies.Text = cbAlternativeFamilies.SelectedItem.Names;
             else eFamilies.Text = string.Empty;
             ValidAndSave();
         }

         private void eFamilies_TextChanged(object sender, EventArgs e)
         {
             if (ValidAndSave().Result)
             {
                 _wizard.EnableMoveToNextStep();
             }
             else _wizard.DisableMoveToNextStep();
         }




    }


    
    
}
