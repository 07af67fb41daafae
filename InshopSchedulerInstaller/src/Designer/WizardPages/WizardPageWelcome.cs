/*
 * First page of the wizard. On its first show, if Settings reports the service as already
 * installed, the page triggers the wizard's Next handler itself so the user lands on the choice
 * page. Otherwise Next marks the install action in Settings and leads to the Account page.
 */
using System.Windows.Forms;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
    public partial class WizardPageWelcome : UserControl, IWizardPage
    {
        private WizardPageInfrastructure _infrastructure;
        private Wizard _wizard;
        private Settings _installerSettings;
        private bool _eventsEnabled = true;
        private bool _firstShow = true;
        /// <summary>
        /// Set only in PageShow, when the service is already installed; GetNextPageName uses it to
        /// pick its target.
        /// </summary>
        private bool _gotoChoicePage = false;

        public WizardPageWelcome()
        {
            InitializeComponent();
        }

        #region IWizardPage Members

        public string PageName
        {
            get { return "Welcome"; }
        }

        public PageType[] PageTypes
        {
            get
            {
                // A one-element array that holds the enum's default value.
                return new PageType[1];
            }
        }

        public WizardPageInfrastructure Infrastructure
        {
            get { return _infrastructure; }
            set { _infrastructure = value; }
        }

        public Wizard Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }

        public Settings InstallerSettings
        {
            get { return _installerSettings; }
            set { _installerSettings = value; }
        }

        public void PageShow()
        {
            _eventsEnabled = false;
            if (_firstShow)
            {
                if (_installerSettings.ServiceInstalled)
                {
                    _gotoChoicePage = true;
                    // This advances the wizard by calling its Next handler directly with a null
                    // sender. GetNextPageName then sees _gotoChoicePage and returns
                    // "ChoiceAction".
                    _wizard.btnNext_Click(null, new NextButtonEventArgs(false, true));
                }
            }
            _firstShow = false;
            _eventsEnabled = true;
        }

        public void UpdateGUI()
        {
            ulLabel.Text = _infrastructure.LanguageManager.GetString(4625);
            lblWelcome.Text = _infrastructure.LanguageManager.GetString(4626);
            lblNext.Text = _infrastructure.LanguageManager.GetString(4627);
        }

        public string GetNextPageName()
        {
            if (_gotoChoicePage)
            {
                return "ChoiceAction";
            }
            else
            {
                // A fresh install needs the account page first, so the install flag is set here
                // rather than on the choice page.
                _installerSettings.ActionInstall = true;
                return "Account";
            }
        }

        #endregion
    }
}
