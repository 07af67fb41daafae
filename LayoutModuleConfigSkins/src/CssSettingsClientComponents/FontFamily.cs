/*
 * Lets the user pick up to three fonts for a CSS font-family value and converts between the three
 * combo boxes and a comma-separated list. The host assigns Infrastructure, ParentWindow and the
 * other properties, then UpdateGUI sets the localized captions and refills each combo through
 * InsertFontList. Value or SetDefaultValue fills the combos from a string while disableEvents is
 * set, so the change handlers return early and nothing is saved back. A user change in any combo
 * calls SaveData, which hands the component to the parent window, and a change in the primary
 * combo also rebuilds the HTML preview.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// UC k výběru písma
    /// </summary>
    [CssElementIdentifier("-font-family")]
    public partial class FontFamily : UserControl, ICssSettingsClientComponent
    {
        #region Private variables

        /// <summary>
        /// Read by UpdateGUI and ShowPreview for localized strings, so it has to be assigned before
        /// either of them runs.
        /// </summary>
        DesignerInfrastructure infrastructure;
        /// <summary>
        /// Receives saved values and preview HTML; SaveData skips its call when this is null.
        /// </summary>
        ICssSettingsParentWindow parentWindow;

        string styleName;
        string defaultValue;
        string elementName;
        CssXmlElement cssXmlElement;

        /// <summary>
        /// Set while the code itself changes the combos, so their SelectedIndexChanged handlers and
        /// ShowPreview return at once instead of saving a half-filled list.
        /// </summary>
        bool disableEvents = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Implicitní konstruktor
        /// </summary>
        public FontFamily()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// UC tohoto okna
        /// </summary>
        public UserControl Control
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Infrastruktura designeru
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
        /// Okno, ke kterému je komponenta navázána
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
        /// Název editovaného stylu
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

        /// <summary>
        /// Defaultní hodnota
        /// </summary>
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
        /// Název editovaného elemntu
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

        /// <summary>
        /// XML objekt editovaného elementu nastavení CSS stylu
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

        #endregion

        #region ICssSettingsClientComponent Members

        /// <summary>
        /// Uložení dat z prvků z UC
        /// </summary>
        public void SaveData()
        {
            // Passes the whole component to the parent window rather than a string; nothing
            // happens when no parent is attached.
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        /// <summary>
        /// Vrací nastavenou hodnotu
        /// </summary>
        public string Value
        {
            get
            {
                List<string> tmp = new List<string>();

                // Index 0 counts as no font, as does -1 when nothing is selected, so only
                // positions 1 and up are collected.
                if (cbPrimaryFont.SelectedIndex > 0)
                    tmp.Add(cbPrimaryFont.SelectedItem.ToString());

                if (cbSecondaryFont.SelectedIndex > 0)
                    tmp.Add(cbSecondaryFont.SelectedItem.ToString());

                if (cbThirdFont.SelectedIndex > 0)
                    tmp.Add(cbThirdFont.SelectedItem.ToString());

                // Joins the collected names with ", ": for example primary Arial, secondary unset
                // and third Verdana give "Arial, Verdana", and no selection at all gives an empty
                // string.
                StringBuilder repl = new StringBuilder();

                for (int i = 0; i <= tmp.Count - 1; i++)
                {
                    repl.Append(tmp[i]);

                    if (i < tmp.Count - 1)
                        repl.Append(", ");
                }
                return repl.ToString();
            }
            set
            {
                disableEvents = true;

                // Quotes are removed before splitting, so "'Times New Roman', serif" becomes Times
                // New Roman and serif, each trimmed below; empty pieces from doubled commas are
                // dropped.
                string[] replaced = value.Replace("\"", "").Replace("'", "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                // Only the first three names are used. A combo past the list length is cleared.
                if (replaced.Length >= 1)
                    cbPrimaryFont.SelectedItem = replaced[0].Trim();
                else
                    cbPrimaryFont.SelectedIndex = -1;

                if (replaced.Length >= 2)
                    cbSecondaryFont.SelectedItem = replaced[1].Trim();
                else
                    cbSecondaryFont.SelectedIndex = -1;

                if (replaced.Length >= 3)
                    cbThirdFont.SelectedItem = replaced[2].Trim();
                else
                    cbThirdFont.SelectedIndex = -1;

                // Cleared before ShowPreview, which would otherwise return without refreshing.
                disableEvents = false;

                ShowPreview();
            }
        }

        /// <summary>
        /// Aktualizace komponent
        /// </summary>
        public void UpdateGUI()
        {
            disableEvents = true;
            lblPrimaryFont.Text = infrastructure.LanguageManager.GetString(1486); //Primární písmo:
            lblSecondaryFont.Text = infrastructure.LanguageManager.GetString(1487); //První záložní písmo:
            lblThirdFont.Text = infrastructure.LanguageManager.GetString(1488); //Druhé záložní písmo:

            // One localized text serves as the nothing-selected caption of all three combos.
            cbThirdFont.NothingString = cbSecondaryFont.NothingString = cbPrimaryFont.NothingString = infrastructure.LanguageManager.GetString(1489); //(Není vybráno)

            // Each combo refills its own list here; the Value setter matches its names against
            // these items.
            cbPrimaryFont.InsertFontList();
            cbSecondaryFont.InsertFontList();
            cbThirdFont.InsertFontList();
        }

        /// <summary>
        /// Před zobrazením komponenty
        /// </summary>
        public void BeforeControlShow()
        {
        }

        /// <summary>
        /// Uložení dat z prvků z UC
        /// </summary>
        public void SetDefaultValue()
        {
            // Goes through the Value setter, so the combos are filled from defaultValue and the
            // preview refreshed without saving to the parent.
            Value = defaultValue;
        }

        #endregion

        #region Event handlers

        void ShowPreview()
        {
            if (disableEvents) return;

            // Wraps the joined list as a font-family declaration and passes the generated HTML,
            // built with localized string 1495, to the parent window.
            parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCode("font-family: " + Value, infrastructure.LanguageManager.GetString(1495)));
        }

        private void cbPrimaryFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (disableEvents) return;

            // Only the primary combo refreshes the preview after saving.
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Shared by the secondary and third combos, as wired in InitializeComponent; it saves the
        /// value but leaves the preview as it was.
        /// </summary>
        private void cbSecondaryFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (disableEvents) return;

            SaveData();
        }

        #endregion
    }
}
