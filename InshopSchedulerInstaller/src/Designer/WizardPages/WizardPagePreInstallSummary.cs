/*
 * Wizard page that shows a read-only tree summarizing the service account and the service path
 * taken from the shared Settings, and then leads to the DoAction page. The wizard must assign
 * Infrastructure, Wizard and InstallerSettings before PageShow or UpdateGUI runs, since both
 * dereference them. PageShow builds the tree only the first time it is called, so later changes to
 * the settings are not reflected in it. The two tree event handlers keep nodes from being selected
 * or highlighted.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages {
    public partial class WizardPagePreInstallSummary : UserControl, IWizardPage {

        private WizardPageInfrastructure _infrastructure;
        private Wizard _wizard;
        private Settings _installerSettings;

        #region Constructors

        public WizardPagePreInstallSummary() {
            InitializeComponent();
        }

        #endregion

        #region IWizardPage Interface

        public string PageName {
            get {
                return "PreInstallSummary";
            }
        }
        public PageType[] PageTypes {
            get {
                return new PageType[] { PageType.PreInstallSummary };
            }
        }
        public WizardPageInfrastructure Infrastructure {
            get { return _infrastructure; }
            set { _infrastructure = value; }
        }
        public Wizard Wizard {
            get { return _wizard; }
            set { _wizard = value; }
        }
        public Settings InstallerSettings {
            get { return _installerSettings; }
            set { _installerSettings = value; }
        }

        #endregion

        #region PageShow

        private bool _firstShow = true;
        private bool _eventsEnabled = true;

        public void PageShow() {
            _eventsEnabled = false; //vyhneme se události TextChanged při updateGui

            this._wizard.BtnNextStateText_Action();

            if (_firstShow) {
                Font actual = tvSummary.Font;
                // Bold variant of the tree's own font, used for the two group headers.
                Font bold = new Font(actual.FontFamily, actual.Size, FontStyle.Bold);

                //account
                TreeNode Account = new TreeNode(_infrastructure.LanguageManager.GetString(4613) + " " + _installerSettings.AccountName);
                // The password is shown as one bullet per character, so only its length is
                // visible.
                TreeNode AccountPassword = new TreeNode(_infrastructure.LanguageManager.GetString(4614) + " " + new string('\u2022', _installerSettings.AccountPassword.Length));
                TreeNode AccountNode = new TreeNode(_infrastructure.LanguageManager.GetString(4611), new TreeNode[] { Account, AccountPassword });
                AccountNode.NodeFont = bold;
                tvSummary.Nodes.Add(AccountNode);
                // Reassigning the same text after the bold font is set and the node is in the tree
                // makes the TreeView re-measure it, so the wider bold text is not clipped.
                AccountNode.Text = AccountNode.Text;

                //file
                TreeNode File = new TreeNode(_installerSettings.ServicePath);
                TreeNode FileName = new TreeNode(_infrastructure.LanguageManager.GetString(4616), new TreeNode[] { File });
                FileName.NodeFont = bold;
                tvSummary.Nodes.Add(FileName);
                FileName.Text = FileName.Text;

                tvSummary.ExpandAll();
            }
            // Cleared after the first build, so coming back to this page does not add the nodes a
            // second time.
            _firstShow = false;

            this._eventsEnabled = true;
        }

        #endregion

        #region UpdateGui

        public void UpdateGUI() {
            this.ulLabel.Text = _infrastructure.LanguageManager.GetString(4628);
        }

        #endregion

        #region GetNextPageName

        public string GetNextPageName() {
            return "DoAction";
        }

        #endregion

        #region TreeView :s Disable events

        private void tvSummary_BeforeSelect(object sender, TreeViewCancelEventArgs e) { //disable selectNode
            // Every selection is cancelled, keeping the tree display-only.
            e.Cancel = true;
        }

        private void tvSummary_MouseDown(object sender, MouseEventArgs e) { //disable hover on mouseDown
            TreeNode aNode = tvSummary.GetNodeAt(e.Location);
            if (aNode == null) return;
            // Resets the clicked node's colours so a mouse press leaves no highlight.
            aNode.BackColor = Color.White; //node not selected
            aNode.ForeColor = Color.Black; //node not selected
        }

        #endregion
    }
}
