/*
 * Runs a two-page wizard that defines or edits a font stack. A caller preloads an existing stack
 * by assigning WebFontFamily. parseFontData then splits that stack into the "SelectFontType" and
 * "SelectAlternatives" entries of the public Data dictionary. Reading WebFontFamily rebuilds a new
 * WebFontFamilyList from those same two entries, so both entries must be present by then. Captions
 * and defaults come from the language manager, with fallback texts used where it returns nothing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.WebFonts;
using Quaretix.InShop.Designer.Modules.WizardModule;

namespace Quaretix.InShop.Designer.Modules
{
    public partial class NewWebfontFamilyForm : DefaultWizard
    {
        NewWebFontPage1 clientControl;
        DesignerInfrastructure infrastructure;

        /// <summary>
        /// The two keys "SelectFontType" and "SelectAlternatives" connect parseFontData, the Data
        /// property and getNewFontFamily.
        /// </summary>
        Dictionary<String, Object> _Data;
        /// <summary>
        /// pouze pro webové fonty -> jestli je to editace a chce se zapózet později nebo vytvoření
        /// </summary>
        private bool editing = false;

        public NewWebfontFamilyForm(DesignerInfrastructure infrastructure)
        {
            InitializeComponent();
            this.infrastructure = infrastructure;
            _Data = new Dictionary<string, object>();
            clientControl = new NewWebFontPage1(infrastructure);
            ConfirmClose = false;
        }

        public System.Collections.Generic.Dictionary<string, object> Data
        {
            get { return _Data; }
        }

        private String getText(String key)
        {
            return getText(key, String.Empty);
        }

        /// <summary>
        /// Keys are looked up under "Normal" with the "NewWebFontFamilyForm." prefix. An empty or
        /// missing result falls back to defValue.
        /// </summary>
        private String getText(String key, String defValue)
        {
            string value = infrastructure.LanguageManager.GetString("Normal", "NewWebFontFamilyForm." + key);
            if (String.IsNullOrEmpty(value)) return defValue;
            else return value;
        }

        private void NewWebfontFamilyForm_Load(object sender, EventArgs e)
        {
            this.Text = getText("Title");
            btnNext.Text = infrastructure.LanguageManager.GetString(1668);
            btnBack.Text = infrastructure.LanguageManager.GetString(1667);
            btnCancel.Text = infrastructure.LanguageManager.GetString(3628);

            DefaultCaption = getText("Caption");

            // The pages are added in order and the wizard is started, all from within Load.
            this.AddWizardPage(new NewWebFontPage1(infrastructure));
            this.AddWizardPage(new NewWebFontPage2(infrastructure));
            this.StartWizard();
        }

        /// <summary>
        /// rozdělí data stránky na data pro jednotlivé stránky a nahraje je
        /// </summary>
        /// <param name="family"></param>
        private void parseFontData(WebFontFamilyList family)
        {
            // The first family's URL decides the font type: a non-empty URL means web, otherwise
            // system. Add throws if the keys already exist, so this can run once per form. An
            // empty stack adds nothing.
            FontSelectionTypeData selTypeData = new FontSelectionTypeData();
            if (family.Families.Count > 0)
            {
                if (!String.IsNullOrEmpty(family.Families[0].Url))
                    selTypeData.FontType = FontSelectionTypeData.FontTypeEnum.web;
                else
                    selTypeData.FontType = FontSelectionTypeData.FontTypeEnum.system;

                selTypeData.FamilyName = family.Families[0].Name;
                selTypeData.Url = family.Families[0].Url;
                _Data.Add("SelectFontType", selTypeData);
                _Data.Add("SelectAlternatives", family.AlternativeNames);
            }
        }


        private WebFontFamilyList getNewFontFamily()
        {
            // The dictionary indexer throws when either key is missing. A value of the wrong type,
            // or empty alternatives, leads to a null result instead.
            FontSelectionTypeData typeData = _Data["SelectFontType"] as FontSelectionTypeData;
            String fontData = _Data["SelectAlternatives"] as String;

            if (typeData != null && !string.IsNullOrEmpty(fontData))
            {
                WebFontFamilyList newFamilyList = new WebFontFamilyList();
                newFamilyList.Title = typeData.FamilyName;

                WebFontFamily newFamily = new WebFontFamily(typeData.FamilyName);
                // A web font takes only the URL. A system font instead gets default short and long
                // descriptions from the language texts.
                if (typeData.FontType == FontSelectionTypeData.FontTypeEnum.web)
                {
                    newFamily.Url = typeData.Url;
                }
                else {
                    if (String.IsNullOrEmpty(newFamily.ShortDescription))
                        newFamily.ShortDescription = getText("SystemFont.Short", "Systémový font");
                    if (String.IsNullOrEmpty(newFamilyList.Description))
                        newFamily.Description = getText("SystemFont.Description", "Systémový font, nemusí být dostupný na jiných PC.");
                }
                newFamilyList.Families.Add(newFamily);

                // For "Arial, 'Times New Roman'", this adds Arial and Times New Roman. Empty
                // pieces are skipped by the name check below.
                foreach (String family in fontData.Split(','))
                {
                    WebFontFamily altFamily = new WebFontFamily(family.Trim());
                    if (!String.IsNullOrEmpty(altFamily.Name))
                        newFamilyList.Families.Add(altFamily);
                }
                return newFamilyList;
            }
            else return null;
        }


        /// <summary>
        /// Holds the choice made on the type selection: the font type, the family name and, for web
        /// fonts, the URL.
        /// </summary>
        public class FontSelectionTypeData
        {
            public enum FontTypeEnum { system, web };
            private FontTypeEnum fontType;
            private String familyName;
            private String url;

            public FontTypeEnum FontType
            {
                get { return fontType; }
                set { fontType = value; }
            }

            public String FamilyName
            {
                get { return familyName; }
                set { familyName = value; }
            }

            public String Url
            {
                get { return url; }
                set { url = value; }
            }

        }

        /// <summary>
        /// vseckym nactene webove fonty (tedka asi jen pro editaci)
        /// </summary>
        private List<WebFontFamilyList> alternativeFamilies;
        public List<WebFontFamilyList> AlternativeFamilies
        {
            get { return alternativeFamilies; }
            set { alternativeFamilies = value; }
        }

        /// <summary>
        /// Info o všech fontech -> jak systemových, tak webových
        /// </summary>
        private Dictionary<string, WebFontFamily> allFontFamilies;
        public Dictionary<string, WebFontFamily> AllFontFamilies
        {
            get { return allFontFamilies; }
            set { allFontFamilies = value; }
        }

        /// <summary>
        /// Each read builds a new list from Data instead of returning the assigned object. Each
        /// write goes through parseFontData.
        /// </summary>
        public WebFontFamilyList WebFontFamily
        {
            get { return getNewFontFamily(); }
            set
            {
                parseFontData(value);
            }
        }

        public bool Editing
        {
            get { return editing; }
            set { editing = value; }
        }
    }
}
