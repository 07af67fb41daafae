using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.AboutBox;

namespace Quaretix.InShop.Designer.Modules.WizardModule {
    /// <summary>
    /// Uvodni stranka pruvodce
    /// </summary>
    public partial class WizardPageStart : UserControl, IWizardPage {
        #region Constants

        /// <summary>
        /// Nazev sekce konfiguracniho souboru
        /// </summary>
        internal const string CONFIG_SECTION_NAME = "Modules.WizardModule.FirstRunWizard";

        /// <summary>
        /// Klic hodnoty
        /// </summary>
        internal const string SHOW_WIZARD_COMPUTER_USER_KEY = "DontShowFirstRunWizardAgain.{0}.{1}";

        #endregion Constants

        #region Variables

        /// <summary>
        /// Reference na pruvodce
        /// </summary>
        private DefaultWizard _wizard;

        /// <summary>
        /// Promenna pro povoleni vykonani udalosti zaskrtavacich prepinacu
        /// </summary>
        private Boolean enableEvents = true;

        #endregion Variables

        #region Public methods

        /// <summary>
        /// Konstruktor
        /// </summary>
        public WizardPageStart() {
            InitializeComponent();
        }

        #endregion Public methods
        #region Properties

        /// <summary>
        /// Unikalni klic stranky, stejny jako je nazev tridy
        /// </summary>
        public static string Key {
            // Must stay equal to the class name, because the page is identified by this key.
            get { return "WizardPageStart"; }
        }

        /// <summary>
        /// Unikalni klic stranky, stejny jako je nazev tridy
        /// </summary>
        public string PageKey {
            get { return Key; }
        }

        /// <summary>
        /// Nazev stranky - pouziva se v this.Text
        /// </summary>
        public string PageCaption {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageMessage.Types.FirstRunWizard_TitlePage_Start_Caption); }
        }

        /// <summary>
        /// Nazev stranky - pouziva se v navigatoru
        /// </summary>
        public string NavigatorCaption {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageMessage.Types.FirstRunWizard_TitlePage_Start_Navigator); }
        }

        /// <summary>
        /// Klic stranky, na kterou se prejde pri kliknuti na tlacitko dalsi pokud je nadstaven stav 'Sklad i Prodej'<see cref="Quaretix.InShop.Designer.Modules.WizardModule.Base.SettingsIncomeSaleBaseWizardIc.NegotiateInputType"/>
        /// </summary>
        public string MainNextPageKey {
            get { return DemoDataPage.Key; }
        }

        /// <summary>
        /// Klic stranky, na kterou se prejde pri kliknuti na tlacitko dalsi
        /// </summary>
        public string NextPageKey {
            // The next page is always the demo-data page, whatever state the wizard is in.
            get { return MainNextPageKey; }
        }

        /// <summary>
        /// Reference na instanci pruvodce
        /// </summary>
        public DefaultWizard Wizard {
            get { return _wizard; }
            set { _wizard = value; }
        }

        /// <summary>
        /// Zvaliduje stav controlu, v pripade uspesne validace ulozi hodnoty z controlu. 
        /// </summary>
        /// <returns>Stav validace a pripadna chybova hlaska.</returns>
        public ValidationResult ValidAndSave() {
            // There is nothing on this page to save, so this only returns the result of Validate.
            return Validate();
        }

        /// <summary>
        /// Zvaliduje stav controlu.
        /// </summary>
        /// <returns>Stav validace a pripadna chybova hlaska.</returns>
        public ValidationResult Validate() {
            // A new ValidationResult is returned without looking at any control.
            return new ValidationResult();
        }

        /// <summary>
        /// Kontextva napoveda
        /// </summary>
        public string HelpKeyword {
            get { return String.Empty; }
        }

        /// <summary>
        /// Provadi se po zobrazeni stranky
        /// </summary>
        public void Shown() {
        }

        /// <summary>
        /// Zjisti zda je mozne zavrit pruvodce
        /// </summary>
        public bool CanClose {
            get {
                return true;
            }
        }

        /// <summary>
        /// Implementuje provedeni nejake akce pri zavirani wizardu
        /// </summary>
        /// <param name="sender">Zdroj vyvolani metody automaticky volany managerem wizardu.</param>
        /// <param name="e">Argumenty udalosti automaticky volane managerem wizardu.</param>
        public void WizardClosing(object sender, FormClosingEventArgs e) {
        }

        #endregion Properties

        #region Events

        #region Control events

        /// <summary>
        /// Po nacteni okna formulare
        /// </summary>
        /// <param name="sender">Objekt vyvolavajici udalost.</param>
        /// <param name="e">Argumenty udalosti.</param>
        private void WizardPageStart_Load(object sender, EventArgs e) {
            // Events stay off while the stored value is loaded, so setting Checked does not fire
            // CheckedChanged and write the value just read straight back to the database.
            enableEvents = false;
            if (InstanceInfo.Infrastructure != null
                    && InstanceInfo.Infrastructure.SQLConfig != null) {
                // The section name has no placeholder, so Format returns it unchanged and the read
                // here uses the same section that cbDontShowAgain_CheckedChanged writes to.
                string sectionName = String.Format(CONFIG_SECTION_NAME, this.GetType().Name);
                // The key is per computer and user, so for machine PC1 and user jan it is
                // "DontShowFirstRunWizardAgain.PC1.jan".
                string key = String.Format(
                    SHOW_WIZARD_COMPUTER_USER_KEY,
                    System.Environment.MachineName,
                    System.Environment.UserName);

                // If no value has been stored for this computer and user, the checkbox keeps its
                // designer default, which is unchecked.
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(sectionName, key)) {
                    cbDontShowAgain.Checked =
                        InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(
                            sectionName,
                            key);
                }

            }

            cbDontShowAgain.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageMessage.Types.FirstRunWizard_Start_CBDontShowAgain);

            cbDontShowAgain.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageMessage.Types.FirstRunWizard_Start_CBDontShowAgain);

            // Events are turned back on only after loading, so from here on only the user's clicks
            // are saved.
            enableEvents = true;
        }

        /// <summary>
        /// Ulozi nastaveni, zda se ma pruvodce pro tento pocitac a uzivatele znovu zobrazovat
        /// </summary>
        /// <param name="sender">Objekt vyvolavajici udalost.</param>
        /// <param name="e">Argumenty udalosti.</param>
        private void cbDontShowAgain_CheckedChanged(object sender, EventArgs e) {
            // This is false only while WizardPageStart_Load is running.
            if (enableEvents) {
                if (InstanceInfo.Infrastructure != null
                    && InstanceInfo.Infrastructure.SQLConfig != null) {
                    string key = String.Format(
                        SHOW_WIZARD_COMPUTER_USER_KEY,
                        System.Environment.MachineName,
                        System.Environment.UserName);
                    // Stores the current checkbox state as a boolean, whether the box was checked
                    // or unchecked.
                    InstanceInfo.Infrastructure.SQLConfig.WriteValue(
                        CONFIG_SECTION_NAME,
                        key,
                        cbDontShowAgain.Checked);
                    // The change is applied at once on every toggle, so it takes effect even if
                    // the wizard is closed without finishing.
                    InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
                }
            }
        }

        /// <summary>
        /// Zavola metodu pro vkladani demo dat - <see cref="Quaretix.InShop.Designer.Modules.AboutBox.DemoData.fillDemoData"/>
        /// </summary>
        /// <param name="sender">Objekt vyvolavajici udalost.</param>
        /// <param name="e">Argumenty udalosti.</param>
        private void btnFillDemoData_Click(object sender, EventArgs e) {
            // Demo data is filled in as soon as the button is clicked, apart from the wizard's
            // validation and save steps.
            DemoData demoData = new DemoData(InstanceInfo.Infrastructure);
            demoData.fillDemoData();
        }

        #endregion Control events

        #endregion Events
    }
}
