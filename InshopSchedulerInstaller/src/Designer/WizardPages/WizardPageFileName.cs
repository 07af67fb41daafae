/*
 * Wizard page that picks where the service executable lies and checks the choice before moving on.
 * The default is the fixed executable name in the installer's own folder. On first show the field
 * gets this default, and the default option is selected if that file exists, else the custom one.
 * A previously saved ServicePath replaces the default. GetNextPageName takes the default or the
 * typed path, accepts it only if the file exists under the expected name, stores it in
 * InstallerSettings and returns "PreInstallSummary"; otherwise it keeps the wizard on this page.
 * Browsing picks a folder and appends the fixed name.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
    public partial class WizardPageFileName : UserControl, IWizardPage
    {
        /// <summary>
        /// Both the default path and a browsed folder end in this name. GetNextPageName rejects any
        /// other file name, compared case-sensitively with ==.
        /// </summary>
        private const String SERVICE_FILE_NAME = "InshopSchedulerService.exe";

        private WizardPageInfrastructure _infrastructure = null;
        private Wizard _wizard = null;
        private Settings _installerSettings = null;

        private Boolean _eventsEnabled = true;
        private Boolean _firstShow = true;
        /// <summary>
        /// Computed once per instance from the running executable's folder; an installer at
        /// D:\Kit\setup.exe gives D:\Kit\InshopSchedulerService.exe.
        /// </summary>
        private String _serviceDefaultPath = getServicePath();

        public String PageName { get { return "FileName"; } }
        public PageType[] PageTypes { get { return new PageType[] { PageType.FileName }; } }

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

        public WizardPageFileName()
        {
            InitializeComponent();
        }

        public void PageShow()
        {
            _eventsEnabled = false;

            // Called on every show, so Wizard must be assigned before PageShow.
            _wizard.BtnNextStateText_Next();

            if (_firstShow)
            {
                leFile.Text = _serviceDefaultPath;
                // Puts the caret just before the last character; a SelectionLength of 0 leaves
                // nothing highlighted.
                leFile.SelectionStart = leFile.TextLength - 1;
                leFile.SelectionLength = 0;

                // Checking a radio button raises its CheckedChanged handler. For the default
                // option that handler also refills leFile and disables editing.
                if (File.Exists(leFile.Text))
                {
                    rbFileDefault.Checked = true;
                }
                else
                {
                    rbFileDefined.Checked = true;
                }

                //pokud zadal uzivatel tak prepise default
				if (leFile.Text != _installerSettings.ServicePath && !String.IsNullOrEmpty(_installerSettings.ServicePath))
                {
                    // A ServicePath saved on an earlier pass wins over the default when it
                    // differs. It also forces the custom option, so the field stays editable.
                    leFile.Text = _installerSettings.ServicePath;
                    leFile.SelectionStart = leFile.TextLength - 1;
                    leFile.SelectionLength = 0;

                    rbFileDefined.Checked = true;
                }
            }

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
           
            _firstShow = false;
            _eventsEnabled = true;
        }

        public void UpdateGUI()
        {
            ulLabel.Text = _infrastructure.LanguageManager.GetString(4616);
            rbFileDefault.Text = _infrastructure.LanguageManager.GetString(4617);
            rbFileDefined.Text = _infrastructure.LanguageManager.GetString(4618);
            lblErr.Text = _infrastructure.LanguageManager.GetString(4615);
        }

        public String GetNextPageName()
        {
            String _serviceLocation;

            // With the default option the typed text is ignored and the computed default path is
            // used.
            if (rbFileDefault.Checked)
            {
                _serviceLocation = _serviceDefaultPath;
            }
            else
            {
                _serviceLocation = leFile.Text;
            }

            // Accepted only if the file exists and its name matches exactly; for example, a path
            // ending in inshopschedulerservice.exe fails because of case.
            if (File.Exists(_serviceLocation) && Path.GetFileName(_serviceLocation) == SERVICE_FILE_NAME)
            {
                //pouzije zadane a ulozi
                _installerSettings.ServicePath = _serviceLocation;

                return "PreInstallSummary";
            }
            else
            {
                
                // The error text is set here, but the labels stay hidden until the next PageShow,
                // which shows them because the text is not empty.
                lblErrDescription.Text = _infrastructure.LanguageManager.GetString(4619);
                return PageName;//zustane na aktualni strane
            }
        }

        private void rbFileDefault_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires when the button is checked and when it is unchecked; the
            // unchecked call is ignored.
            if (!rbFileDefault.Checked)
                return;
            lblErr.Visible = false;
            lblErrDescription.Visible = false;
            // Replaces any custom text with the default and locks the field and the browse button,
            // so the default path cannot be edited.
            leFile.Text = _serviceDefaultPath;
            leFile.SelectionStart = leFile.TextLength - 1;
            leFile.SelectionLength = 0;

            btnFileBrowse.Enabled = false;
            leFile.Enabled = false;
        }

        private void rbFileDefined_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on check and uncheck alike, with no Checked test. The path already in the field
            // is kept.
            lblErr.Visible = false;
            lblErrDescription.Visible = false;
            btnFileBrowse.Enabled = true;
            leFile.Enabled = true;
        }

        private void btnFileBrowse_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(leFile.Text))
            {
                // Opens the dialog at the folder of the current path; the file-name part is
                // dropped.
                fbdService.SelectedPath = Path.GetDirectoryName(leFile.Text);
            }
            fbdService.RootFolder = Environment.SpecialFolder.Desktop;
            if (fbdService.ShowDialog(this) == DialogResult.OK)
            {
                lblErr.Visible = false;
                lblErrDescription.Visible = false;

                // Only a folder is chosen, so the fixed executable name is appended. Whether the
                // file exists is checked later, in GetNextPageName.
                leFile.Text = Path.Combine(fbdService.SelectedPath, SERVICE_FILE_NAME);
                leFile.SelectionStart = leFile.TextLength - 1;
                leFile.SelectionLength = 0;
            }
        }

        /// <summary>
        /// Static so it can initialise the _serviceDefaultPath field; it uses
        /// Application.ExecutablePath, the path of the running executable.
        /// </summary>
        public static String getServicePath()
        { 
            return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), SERVICE_FILE_NAME);
        }
    }
}
