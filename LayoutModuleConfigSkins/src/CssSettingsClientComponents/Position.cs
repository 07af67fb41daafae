using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.Modules.Properties;
using Quaretix.InShop.Designer.DesignerUtilities;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    [Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.CssElementIdentifier("position")]
    public partial class Position : UserControl, ICssSettingsClientComponent, ICssEnumerationSettingComponent
    {
        public Position()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// A counter rather than a flag, so nested locks, for example UpdateGUI calling
        /// fillComboValues, unlock correctly.
        /// </summary>
        private int eventsLock = 0;

        /// <summary>
        /// Zamkne obsluhu udalosti.
        /// Pokud je lock > 0, udalosti se neobsluhuji
        /// </summary>
        private void lockEvents()
        {
            eventsLock++;
        }

        /// <summary>
        /// Odemkne obsluhu udalosti
        /// </summary>
        private void unlockEvents()
        {
            // Guarded so that an extra unlock cannot push the counter below zero.
            if (eventsLock > 0) eventsLock--;
        }

        /// <summary>
        /// Logicke hodnoty
        /// </summary>
        private string[] values = new string[] { "static", "relative", "fixed", "absolute", "inherit" };

        /// <summary>
        /// Vybrana hodnota
        /// </summary>
        private string selectedValue = string.Empty;

        /// <summary>
        /// Prijima povolene hodnoty
        /// </summary>
        private string[] allowedValues = null;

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
                // Combo indexes match the values array filtered by the allowed list, in the
                // order of the values array.
                return this.getComboValues()[cbValues.SelectedIndex];
            }
            set
            {
                this.lockEvents();
                try
                {
                    string tvalue = value.ToLower().Trim();
                    // Matching is case-sensitive against the combo values after lowercasing. If there
                    // is no match, the first allowed value is selected.
                    string[] comboValues = this.getComboValues();
                    cbValues.SelectedIndex = Array.IndexOf(comboValues, tvalue);
                    if (cbValues.SelectedIndex == -1) cbValues.SelectedIndex = 0;
                    selectedValue = comboValues[cbValues.SelectedIndex];
                }
                finally
                {
                    // The lock is released in finally so that an exception cannot leave events
                    // locked for good.
                    unlockEvents();
                }
                ShowPreview();
            }
        }

        /// <summary>
        /// Vrati texty
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private string getText(string key)
        {
            return infrastructure.LanguageManager.GetString("Normal", "CssPositionSettingComponent." + key);
        }

        /// <summary>
        /// Zobrazi uzivaltelske rozhrani
        /// </summary>
        public void UpdateGUI()
        {
            this.lockEvents();
            try
            {
                this.lblInfo.Text = this.getText("Label");

                this.fillComboValues();

                // Each UpdateGUI writes the preview image to the temp folder again, overwriting
                // any earlier copy.
                imageFullName = Path.Combine(this.infrastructure.DesignerPaths.Temp, "float_box.png");
                Properties.Resources.float_box.Save(imageFullName);
            }
            finally
            {
                this.unlockEvents();
            }
        }

        /// <summary>
        /// Naplni combo s hodnotami
        /// </summary>
        private void fillComboValues()
        {
            this.lockEvents();
            try
            {
                cbValues.Items.Clear();
                string value;
                //Naplneni obsahu
                foreach (var item in this.values)
                {
                    value = item;
                    var allowed = getIsValueAllowed(value);
                    if (allowed) cbValues.Items.Add(getText("cbValues.Items:" + value));
                };//foreach

                //Zobrazeni hodnot
                int index = Array.IndexOf(this.getComboValues(), selectedValue);
                cbValues.SelectedIndex = index;
            }
            finally
            {
                this.unlockEvents();
            }
        }

        private bool getIsValueAllowed(string value)
        {
            // An empty or null allowed list means every value is allowed.
            if (allowedValues == null || allowedValues.Length == 0) return true;
            var i = Array.IndexOf(allowedValues, value);
            return (i != -1);
        }

        private string[] getComboValues()
        {
            return Array.FindAll(this.values, getIsValueAllowed);
        }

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

        private string imageFullName;

        /// <summary>
        /// Zobrazi preview, pokud jsou zadne styly nebo treba commonstyles
        /// </summary>
        private void ShowPreview()
        {
            // While a lock is held, no preview is shown, so callers refresh it after unlocking.
            if (this.eventsLock != 0) return;
            if (this.parentWindow.ShowPreview(this.CssXmlElement))
            {

            }
            else this.parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCodeForPosition(this.Value,
                this.lblInfo.Text + ": " + this.Value));
        }



        #region ICssEnumerationSettingComponent Members

        private void cbAlign_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLock != 0) return;
            SaveData();
            ShowPreview();
        }

        public string[] AllowedValues
        {
            get
            {
                // An empty allowed list falls back to the full list, keeping the getter in line
                // with getIsValueAllowed.
                if (allowedValues == null || allowedValues.Length == 0) return this.values;
                else return allowedValues;
            }
            set
            {
                allowedValues = value;
                // Setting this rebuilds the combo immediately, which requires infrastructure to be
                // set first.
                this.UpdateGUI();
            }
        }

        #endregion

        private void Position_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && !e.Handled)
            {
                this.parentWindow.SelectParent();
                e.Handled = true;
            }
        }
    }//class Position
}
