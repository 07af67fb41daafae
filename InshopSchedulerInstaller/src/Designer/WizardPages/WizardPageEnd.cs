/*
 * Final wizard page that reports the outcome of the chosen action. On its first show it builds a
 * small tree: a bold heading naming the action taken from the Settings flags, a child with the
 * wizard's ReturnNumber turned into localized text, and a second child with the wizard's error
 * text when there is any. It then sets the wizard's DialogResult to OK and clears
 * CloseConfirmation. Tree selection is cancelled, and a clicked node has its colors reset, so the
 * tree reads as static text. GetNextPageName closes the wizard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
    public partial class WizardPageEnd : UserControl, IWizardPage
    {
        private WizardPageInfrastructure _infrastructure;
        private Wizard _wizard;
        private Settings _installerSettings;
        private bool _eventsEnabled = true;
        private bool _firstShow = true;

        public WizardPageEnd()
        {
            InitializeComponent();
        }

        #region IWizardPage Members

        public string PageName
        {
            get { return "End"; }
        }

        public PageType[] PageTypes
        {
            get
            {
                PageType[] pageTypes = new PageType[1];
                pageTypes[0] = PageType.End;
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
            // The report is built only once; later shows leave the existing nodes as they are, so
            // nothing is added twice.
            if (_firstShow)
            {
                _wizard.UpdateWizardButtons(false, false, true);
                _wizard.BtnNextStateText_End();
                //tvEnd
                Font fnt = tvEnd.Font;
                // This is a bold copy of the tree's own font, used only for the heading node.
                Font fntBold = new Font(fnt.FontFamily, fnt.Size, FontStyle.Bold);
                string str = string.Empty;
                // If several action flags are set, the last matching check wins, so uninstall
                // beats stop, stop beats start, and start beats install. With no flag set, the
                // heading is just ": ".
                if (_installerSettings.ActionInstall) str = _infrastructure.LanguageManager.GetString(4621);
                if (_installerSettings.ActionStart) str = _infrastructure.LanguageManager.GetString(4622);
                if (_installerSettings.ActionStop) str = _infrastructure.LanguageManager.GetString(4623);
                if (_installerSettings.ActionUnInstall) str = _infrastructure.LanguageManager.GetString(4624);
                str += ": ";
                // The text is a localized prefix followed by RetNumToString of the wizard's
                // ReturnNumber.
                TreeNode subchild = new TreeNode(_infrastructure.LanguageManager.GetString(4632) +
                                                 RetNumToString(_wizard.ReturnNumber));
                TreeNode child;
                // The error line is added only when the wizard carries non-empty error text;
                // otherwise the heading has just the one child.
                if (string.IsNullOrEmpty(_wizard.ReturnNumberErrText))
                {
                    child = new TreeNode(str, new[] {subchild});
                }
                else
                {
                    TreeNode suberr = new TreeNode(_infrastructure.LanguageManager.GetString(4633) +
                                                   _wizard.ReturnNumberErrText);
                    child = new TreeNode(str, new[] {subchild, suberr});
                }
                child.NodeFont = fntBold;
                tvEnd.Nodes.Add(child);
                // Assigning the text again after the node is added with a bold NodeFont makes the
                // TreeView measure the label again, so the wider bold text is not clipped.
                child.Text = child.Text;
                tvEnd.ExpandAll();

                //obecne
                _wizard.CloseConfirmation = false;
                // Action in DoAction treats any result other than OK from a nested wizard as
                // Canceled, so this marks the run as completed.
                _wizard.DialogResult = DialogResult.OK;
            }
            _firstShow = false;
            _eventsEnabled = true;
        }

        public void UpdateGUI()
        {
            ulLabel.Text = _infrastructure.LanguageManager.GetString(4630);
        }

        public string GetNextPageName()
        {
            // Next on this page closes the wizard and returns an empty page name.
            _wizard.Close();
            return string.Empty;
        }

        #endregion

        /// <summary>
        /// Each listed ReturnNumber gets its own localized string; any other value, such as
        /// Canceled or Unknown, falls through to the default string.
        /// </summary>
        private string RetNumToString(ReturnNumber retNum)
        {
            switch (retNum)
            {
                case ReturnNumber.Ok:
                    return _infrastructure.LanguageManager.GetString(4634);
                case ReturnNumber.Exception:
                    return _infrastructure.LanguageManager.GetString(4635);
                case ReturnNumber.Skipped_AllDone:
                    return _infrastructure.LanguageManager.GetString(4636);
                case ReturnNumber.Skipped_ServiceNotInstalled:
                    return _infrastructure.LanguageManager.GetString(4637);
                default:
                    return _infrastructure.LanguageManager.GetString(4638);
            }
        }

        /// <summary>
        /// Eliminuje událost zaktivně uzel v TreeView
        /// </summary>
        private void tvEnd_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Every selection is cancelled, so no node stays highlighted.
            e.Cancel = true;
        }

        private void tvEnd_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicks on empty space are ignored; a clicked node gets black text on a white
            // background, the look of an unselected node.
            TreeNode selNode = tvEnd.GetNodeAt(e.Location);
            if (selNode == null) return;
            selNode.BackColor = Color.White;
            selNode.ForeColor = Color.Black;
        }
    }
}
