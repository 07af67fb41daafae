using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.DesignerUtilities;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    [Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.CssElementIdentifier("text-decoration")]
    public partial class TextDecoration : UserControl, ICssSettingsClientComponent
    {
        /// <summary>
        /// Pomocna promenna pro zatezovani eventovych handleru
        /// </summary>
        private bool disableEvents = false;

        /// <summary>
        /// Logicke hodnoty
        /// </summary>
        private string[] values = new string[] { "none", "underline", "overline", "line-through", "blink", "inherit" };

        /// <summary>
        /// Konstruktor
        /// </summary>
        public TextDecoration()
        {
            InitializeComponent();
        }

        #region ICssSettingsClientComponent Members

        public UserControl Control
        {
            get { return this; }
        }

        /// <summary>
        /// Prijima infrastructuru
        /// </summary>
        private DesignerInfrastructure infrastructure;

        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set { infrastructure = value; }
        }

        /// <summary>
        /// Prijima parenta pro komunikaci
        /// </summary>
        private ICssSettingsParentWindow parentWindow;

        public ICssSettingsParentWindow ParentWindow
        {
            get { return parentWindow; }
            set { parentWindow = value; }
        }

        /// Prijima name pro styl
        /// </summary>
        private string styleName;

        public string StyleName
        {
            get { return styleName; }
            set { styleName = value; }
        }

        /// Prijima nazv vlastinosti
        /// </summary>
        private string defaultValue;

        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        /// Prijima nameElementu ke kteremu se vazou data
        /// 
        private string elementName;
        /// <summary>
        /// Prijima nameElementu ke kteremu se vazou data
        /// 
        /// </summary>
        public string ElementName
        {
            get { return elementName; }
            set { elementName = value; }
        }

        /// <summary>
        /// Informace o XmlElementu kvuli SpecialCSSSettingsu
        /// </summary>
        private CssXmlElement cssXmlElement;

        public CssXmlElement CssXmlElement
        {
            get { return cssXmlElement; }
            set { cssXmlElement = value; }
        }

        /// <summary>
        /// Ulozi aktualni nastaveni do paretnWindow
        /// </summary>
        public void SaveData()
        {
            if (this.parentWindow != null) this.parentWindow.SaveCssValue(this);
        }

        /// <summary>
        /// Nastavi aktualni hodnotu
        /// </summary>
        public string Value
        {
            get
            {
                // Throws if nothing is selected, because SelectedIndex is then -1.
                return values[cbTextDec.SelectedIndex];
            }
            set
            {
                disableEvents = true;
                // A null value would throw here. An unknown value falls back to index 0, "none".
                string tvalue = value.ToLower().Trim();
                bool hasSet = false;
                for (int i = 0; i <= values.Length - 1; i++)
                    if (String.Compare(values[i], tvalue, false) == 0)
                    {
                        hasSet = true;
                        cbTextDec.SelectedIndex = i;
                        break;
                    }
                if (!hasSet) cbTextDec.SelectedIndex = 0;
                // Events are re-enabled before ShowPreview because ShowPreview returns early while
                // they are disabled.
                disableEvents = false;
                ShowPreview();
            }
        }

        /// <summary>
        /// Zobrazi uzivaltelske rozhrani
        /// </summary>
        public void UpdateGUI()
        {
            // disableEvents is never reset here, so combo changes stay ignored until the next
            // Value assignment.
            disableEvents = true;
            lblInfo.Text = infrastructure.LanguageManager.GetString(1576);

            cbTextDec.Items.Clear();
            //pro custom hodnoty se index enumu bere jako ID jazykovy retezec na pocatku
            for (int i = 1577; i <= 1582; i++)
                cbTextDec.Items.Add(infrastructure.LanguageManager.GetString(i));
        }//UpdateGUI

        /// <summary>
        /// Co se provede ped zobrazenim
        /// </summary>
        public void BeforeControlShow()
        {
        }//BeforeControlShow

        /// <summary>
        /// Simulace nastaveni v SkinLayout rezimu
        /// </summary>
        public void SetDefaultValue()
        {
            this.Value = defaultValue;
        }

        #endregion ICssSettingsClientComponent Members

        /// <summary>
        /// Zobrazi preview, pokud jsou zadne styly nebo treba commonstyles
        /// </summary>
        private void ShowPreview()
        {
            if (this.disableEvents) return;
            // If the parent shows the element's own preview, the generated fallback preview is
            // skipped.
            if (this.parentWindow.ShowPreview(this.CssXmlElement))
            {

            }
            else this.parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCodeForTextDecoration(this.Value,
                    infrastructure.LanguageManager.GetString(1495)));
        }

        private void cbAlign_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (disableEvents) return;
            // The value is saved before the preview is refreshed, so the preview reflects the
            // stored setting.
            SaveData();
            ShowPreview();
        }

        private void TextDecoration_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && !e.Handled)
            {
                this.parentWindow.SelectParent();
                e.Handled = true;
            }
        }
    }//class TextDecoration
}
