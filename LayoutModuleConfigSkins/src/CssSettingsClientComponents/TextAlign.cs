/*
 * Lets the user choose a CSS text-align keyword from a drop-down and converts between the selected
 * index and that keyword. UpdateGUI replaces the designer's unit entries with four localized
 * captions whose order matches the values array, so an index maps straight to left, right, center
 * or justify. The Value setter selects the matching index while disableEvents is set, so no save
 * is triggered, then shows a preview; a user selection saves through the parent window and
 * previews again. Escape hands selection back to the parent window.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// UC k nastavení zarovnání textu
    /// </summary>
    [CssElementIdentifier("text-align")]
    public partial class TextAlign : UserControl, ICssSettingsClientComponent
    {
        #region Private variables

        DesignerInfrastructure infrastructure;
        ICssSettingsParentWindow parentWindow;

        string styleName;
        string defaultValue;
        string elementName;
        CssXmlElement cssXmlElement;

        /// <summary>
        /// While true, the selection handler and ShowPreview return at once, so code-driven
        /// selection changes are not saved back.
        /// </summary>
        bool disableEvents = false;

        /// <summary>
        /// Order must stay in step with the captions 1497 to 1500 that UpdateGUI adds, since Value
        /// converts between index and keyword in both directions by position.
        /// </summary>
        string[] values = new string[] { "left", "right", "center", "justify" };

        #endregion

        #region Constructors

        /// <summary>
        /// Implicitní konstruktor
        /// </summary>
        public TextAlign()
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
            // Passes this component to the parent window; skipped when no parent is set.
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
                // Maps the selected position to its keyword, for example index 2 gives "center"; a
                // selection is needed, since -1 is not a position in values.
                return values[cbAlign.SelectedIndex];
            }
            set
            {
                disableEvents = true;
                // Case and surrounding spaces are normalized first, so " Center " matches "center"
                // at index 2.
                string aValue = value.ToLower().Trim();
                bool found = false;

                for (int i = 0; i <= values.Length - 1; i++)
                {
                    if (String.Compare(values[i], aValue) == 0)
                    {
                        found = true;
                        cbAlign.SelectedIndex = i;
                        break;
                    }
                }

                // Anything unknown, including an empty string, falls back to index 0, which is
                // left.
                if (!found)
                    cbAlign.SelectedIndex = 0;

                // Cleared before ShowPreview, which returns early while the flag is set.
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
            lblInfo.Text = infrastructure.LanguageManager.GetString(1496); //Zarovnání textu textu

            // Removes the unit entries added by InitializeComponent before the four captions are
            // added.
            cbAlign.Items.Clear();

            for (int i = 1497; i <= 1500; i++)
                cbAlign.Items.Add(infrastructure.LanguageManager.GetString(i));

            //left ... 1497
            //right ... 1498
            //center ... 1499
            //justify ... 1500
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
            // Uses the Value setter, so an unknown or empty default ends up as left.
            Value = defaultValue;
        }

        #endregion

        #region Event handlers

        void ShowPreview()
        {
            if (disableEvents) return;

            // The parent is first asked to preview the XML element itself; only when that returns
            // false is a plain text-align HTML sample generated.
            if (parentWindow.ShowPreview(CssXmlElement) == true)
            {
                //no extened preview
            }
            else
                parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCode("text-align: " + Value, infrastructure.LanguageManager.GetString(1495)));
        }

        private void cbAlign_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (disableEvents) return;

            // A user change is saved to the parent first and then previewed.
            SaveData();
            ShowPreview();
        }

        private void TextAlign_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape moves selection to the parent through SelectParent and is marked handled so
            // later handlers do not act on it again.
            if (e.KeyCode == Keys.Escape && !e.Handled)
            {
                parentWindow.SelectParent();
                e.Handled = true;
            }
        }

        #endregion

    }
}
