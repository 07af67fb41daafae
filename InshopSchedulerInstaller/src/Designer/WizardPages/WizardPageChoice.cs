/*
 * Offers the four service actions as radio buttons and enables only those that fit the installed
 * and running state held in the shared Settings object. PageShow re-reads that state on every show
 * after the first, picks a default button, and then restores any action already stored in Settings
 * if its button is enabled. GetNextPageName writes the chosen action flag back into Settings and
 * sends install to the "Account" page and every other action to "DoAction". Checking a button
 * swaps the wizard's Next button text between its next and action variants.
 */
using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
    public partial class WizardPageChoice : UserControl, IWizardPage
    {
        private WizardPageInfrastructure _infrastructure;
        private Wizard _wizard;
        private Settings _installerSettings;
        private bool _eventsEnabled = true;
        /// <summary>
        /// True until the first PageShow finishes; the first show uses the service state already in
        /// Settings, and later shows refresh it through InitActualServiceState.
        /// </summary>
        private bool _firstShow = true;

        public WizardPageChoice()
        {
            InitializeComponent();
        }

        #region IWizardPage Members

        public string PageName
        {
            get { return "ChoiceAction"; }
        }

        public PageType[] PageTypes
        {
            get
            {
                // A one-element array, so this page answers only to PageType.Choice.
                PageType[] pageTypes = new PageType[1];
                pageTypes[0] = PageType.Choice;
                return pageTypes;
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
            if (!_firstShow)
            {
                _installerSettings.InitActualServiceState();
            }
            // The Next text defaults to the action variant; only the not-installed branch switches
            // it to the next variant, because install continues to another page.
            _wizard.BtnNextStateText_Action();
            // When the service is not installed, install is the only enabled choice and it is
            // checked.
            if (!_installerSettings.ServiceInstalled)
            {
                rbInstall.Enabled = true;
                rbStart.Enabled = false;
                rbStop.Enabled = false;
                rbUnInstall.Enabled = false;
                rbInstall.Checked = true;
                _wizard.BtnNextStateText_Next();
            }
            else
            {
                // When the service is installed, uninstall is always enabled, and exactly one of
                // start or stop is enabled, depending on whether the service runs; e.g. installed
                // and stopped enables start and uninstall and checks start.
                rbInstall.Enabled = false;
                rbUnInstall.Enabled = true;
                if (!_installerSettings.ServiceRunning)
                {
                    rbStart.Enabled = true;
                    rbStop.Enabled = false;
                    rbStart.Checked = true;
                }
                else
                {
                    rbStart.Enabled = false;
                    rbStop.Enabled = true;
                    rbStop.Checked = true;
                }
            }
            // An action already stored in Settings overrides the default, but only if its button
            // is enabled for the current state; setting Checked raises rb_CheckedChanged, which
            // updates the Next text again.
            if (_installerSettings.ActionInstall && rbInstall.Enabled) rbInstall.Checked = true;
            if (_installerSettings.ActionStart && rbStart.Enabled) rbStart.Checked = true;
            if (_installerSettings.ActionStop && rbStop.Enabled) rbStop.Checked = true;
            if (_installerSettings.ActionUnInstall && rbUnInstall.Enabled) rbUnInstall.Checked = true;

            _firstShow = false;
            _eventsEnabled = true;
        }

        public void UpdateGUI()
        {
            ulLabel.Text = _infrastructure.LanguageManager.GetString(4604);
            rbInstall.Text = _infrastructure.LanguageManager.GetString(4605);
            rbStart.Text = _infrastructure.LanguageManager.GetString(4606);
            rbStop.Text = _infrastructure.LanguageManager.GetString(4607);
            rbUnInstall.Text = _infrastructure.LanguageManager.GetString(4608);
        }

        /// <summary>
        /// Install is recorded and routed to the Account page first; start, stop and uninstall set
        /// their flag and go straight to the DoAction page.
        /// </summary>
        public string GetNextPageName()
        {
            if (rbInstall.Checked)
            {
                _installerSettings.ActionInstall = true;
                return "Account";
            }
            if (rbStart.Checked) _installerSettings.ActionStart = true;
            if (rbStop.Checked) _installerSettings.ActionStop = true;
            if (rbUnInstall.Checked) _installerSettings.ActionUnInstall = true;
            return "DoAction";
        }

        #endregion

        /// <summary>
        /// This is the shared handler for all four buttons: install continues to another page, so
        /// Next gets its next text, while any other button gets the action text.
        /// </summary>
        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            if (sender == rbInstall)
            {
                _wizard.BtnNextStateText_Next();
            }
            else
            {
                _wizard.BtnNextStateText_Action();
            }
        }
    }
}
