/*
 * Wizard page that collects the account the service runs under and checks it before the wizard
 * moves on. PageShow loads the saved name and password from InstallerSettings on the first show
 * only, and shows the error labels only while lblErrDescription holds text. GetNextPageName tests
 * the account with SystemManipulate.TestAccount. On success it stores the values and returns
 * "FileName"; on failure it stores the error text and returns this page's own name. Editing either
 * field clears that error.
 */
using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
    public partial class WizardPageAccount : UserControl, IWizardPage
    {
        private WizardPageInfrastructure _infrastructure = null;
        private Wizard _wizard = null;
        private Settings _installerSettings = null;

        private Boolean _eventsEnabled = true;
        /// <summary>
        /// Makes PageShow copy the saved account into the fields only once, so text typed on a
        /// later visit is not overwritten when the page is shown again.
        /// </summary>
        private Boolean _firstShow = true;

        public String PageName { get { return "Account"; } }
        public PageType[] PageTypes { get { return new PageType[] { PageType.Account }; } }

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

        public WizardPageAccount()
        {
            InitializeComponent();
        }

        public void PageShow()
        {
            _eventsEnabled = false;

            // The error labels follow the description text. GetNextPageName fills it after a
            // failed test and leAccount_TextChanged empties it, so the error shows on a later show
            // only if nothing was edited in between.
            if (String.IsNullOrEmpty(lblErrDescription.Text))
            {
                lblErr.Visible = false;
                lblErrDescription.Visible = false;
            }
            else
            {
                lblErr.Visible = true;
                lblErrDescription.Visible = true;
            }

            if (_firstShow)
            {
                // Runs only on the first show, so _installerSettings must be assigned before the
                // first PageShow call.
                leLogin.Text = _installerSettings.AccountName;
                lePassword.Text = _installerSettings.AccountPassword;
            }
            _firstShow = false;

            _eventsEnabled = true;
        }

        public void UpdateGUI()
        {
            // Texts are looked up by numeric key; key 4615 is also used for the error header on
            // the file-name page.
            ulLabel.Text = _infrastructure.LanguageManager.GetString(4611);
            lblLogin.Text = _infrastructure.LanguageManager.GetString(4612);
            
            leLogin.LabelText = _infrastructure.LanguageManager.GetString(4613);
            lePassword.LabelText = _infrastructure.LanguageManager.GetString(4614);

            lblErr.Text = _infrastructure.LanguageManager.GetString(4615);
        }

        public String GetNextPageName()
        {
            String errDescription = String.Empty;

            // Failure is reported through errDescription. The settings are written only when the
            // test passes, so a rejected account never replaces the stored one.
            if (SystemManipulate.TestAccount(leLogin.Text, lePassword.Text, _infrastructure.LanguageManager, out errDescription))
            {
                //pouzije zadane a ulozi
                _installerSettings.AccountName = leLogin.Text;
                _installerSettings.AccountPassword = lePassword.Text;

                return "FileName";
            }
            else
            {
                lblErrDescription.Text = errDescription;
                return PageName;//zustane na aktualni strane
            }
        }

        /// <summary>
        /// Shared by both edit boxes: any change to the login or password hides the error at once
        /// and empties its text, so PageShow will not show it again.
        /// </summary>
        private void leAccount_TextChanged(object sender, EventArgs e)
        {
            lblErrDescription.Text = String.Empty;
            lblErr.Visible = false;
            lblErrDescription.Visible = false;
        }
    }
}
