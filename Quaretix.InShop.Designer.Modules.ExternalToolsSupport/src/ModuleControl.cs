/*
 * Hosts one settings tab at a time inside pnlClientArea and routes saving to it. The constructor
 * builds a LayoutModule from the shared infrastructure and adds a data exchange strip whose
 * BeforeAction event saves the active tab. SetClientControl swaps tabs by tree item ID: it offers
 * to save the old tab, disposes it, creates the new one, gives it the LayoutModule, loads its
 * settings and docks it. The module's DisposingInstance uses DataChanged and UpdateData to save on
 * close.
 */
namespace Quaretix.InShop.Designer.Modules.ExternalToolsSupport
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using Quaretix.InShop.Designer.GUI.Components;
    using Quaretix.InShop.Designer.GUI.Dialogs;
    using Quaretix.InShop.LayoutModule;

    public partial class ModuleControl : UserControl
    {
        /// <summary>
        /// Cast to ISettingsInterface wherever its settings are used, so every type
        /// GetSettingsTabType returns must implement it.
        /// </summary>
        private UserControl    activeSettingsTab     = null;
        /// <summary>
        /// Starts at 0 and becomes -1 once the old tab is disposed, so a failure before the new ID
        /// is stored leaves no ID that matches the early return.
        /// </summary>
        private int            activeSettingsTabID   = 0;

        /// <summary>
        /// Built once in the constructor and handed to every tab in turn.
        /// </summary>
        private LayoutModule   laymodule           = null;
        private bool _DataChanged = false;

        public ModuleControl()
        {
            InitializeComponent();
           
            // Needs InstanceInfo.Infrastructure, so InitInfrastructure must run before this
            // control is created.
            this.laymodule = this.GetLayoutModule();            

            DataExchangeStrip downloaderUploader = new DataExchangeStrip();
            this.tsStrip.Items.Add(downloaderUploader);

            DataExchangeStrip.SyncStructure ss = new DataExchangeStrip.SyncStructure();
            // Whenever the strip raises BeforeAction, the active tab's settings are saved first.
            downloaderUploader.BeforeAction += new EventHandler(this.BeforeAction);

            ss.DownloadAll = true;
            ss.SyncType = "LAYOUT";
            ss.UploadAll = true;
            ss.UploadChanges = true;
            ss.DownloadChanges = false;
            ss.SyncEnabled = false;

            // Infrastructure is assigned before LoadStrips so the strip has it while loading.
            downloaderUploader.Infrastructure = InstanceInfo.Infrastructure;
            downloaderUploader.LoadStrips(ss);

            btnSaveChanges.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(163);
        }        

        private void BeforeAction(object Sender, EventArgs Atgs)
        {
            if (activeSettingsTab != null) ((ISettingsInterface)activeSettingsTab).SaveSettings();
        }

        /// <summary>
        /// Maps the tree item IDs from CreateTreeItems to tab types; any other ID falls back to
        /// OpenSearch.
        /// </summary>
        private Type GetSettingsTabType(int TabType)
        {
            switch (TabType)
            {
                case 21105:
                    return typeof(OpenSearch);
                case 21106:
                    return typeof(RSS);
                case 21107:
                    return typeof(Marketing.SocialNetworks);
                default:
                    return typeof(OpenSearch);
            }
        }

        internal void SetClientControl(int tabID)
        {
            // Choosing the tab already shown does nothing and keeps its unsaved edits.
            if (activeSettingsTabID == tabID) return;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                if (this.activeSettingsTab != null)
                {
                    if (((ISettingsInterface)this.activeSettingsTab).DataChanged == true)
                    {
                        var msgQResult = StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1166),
                                                                 String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1167),((ISettingsInterface)this.activeSettingsTab).Description),
                                                                 MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                        if (msgQResult == DialogResult.Yes)
                        {
                            // A failed save only shows a message; the old tab is still disposed
                            // below.
                            if (((ISettingsInterface)this.activeSettingsTab).SaveSettings() != true)
                            {
                                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1169), InstanceInfo.Infrastructure.LanguageManager.GetString(1168), MessageBoxButtons.OK);
                            }
                        }
                    }

                    this.activeSettingsTab.Dispose();
                    this.activeSettingsTab = null;
                    this.activeSettingsTabID = -1;
                }

                Type tabType = GetSettingsTabType(tabID);
                if (tabType == null) throw new Exception(@"Unknown SettingsTab identifier: " + tabID.ToString());

                // Activator needs a public parameterless constructor, and the cast needs the type
                // to be a UserControl.
                this.activeSettingsTab = (UserControl)Activator.CreateInstance(tabType);

                this.lblTabDesc.Text = ((ISettingsInterface)this.activeSettingsTab).Description;
                this.tpMain.Text = this.lblTabDesc.Text;
                this.pbImage.Image = ((ISettingsInterface)this.activeSettingsTab).Image;
                
                this.activeSettingsTabID = tabID;

                this.activeSettingsTab.BackColor = Color.Transparent;
                ((ISettingsInterface)this.activeSettingsTab).LayoutModule = this.laymodule;
                // LayoutModule is set just before this because loading uses it; a false result
                // throws into the catch below.
                if (((ISettingsInterface)this.activeSettingsTab).LoadSettings() != true) throw new Exception("Unable to load settings for tab id: " + tabID.ToString());

                this.pnlClientArea.Controls.Add(this.activeSettingsTab);

                // Brought to front before Fill docking so it is laid out last and takes the space
                // left under the description and spacer panels, which dock to Top.
                this.activeSettingsTab.BringToFront();
                this.activeSettingsTab.Dock = DockStyle.Fill;
            }
            catch (Exception ex)
            {
                // Errors from disposing, creating or loading are shown as full exception text
                // instead of being rethrown.
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                // Restores the cursor on every path.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }


        /// <summary>
        /// Reads and writes the Save button's Enabled state, which the designer sets to false, so
        /// the button stays disabled until this is set true.
        /// </summary>
        public bool ChangeData
        {
            get 
            {
                return this.btnSaveChanges.Enabled;
            }
            set
            {
                this.btnSaveChanges.Enabled = value;
            }
        }

        /// <summary>
        /// With no active tab there is nothing to save.
        /// </summary>
        public bool DataChanged()
        {
            if (this.activeSettingsTab != null) return ((ISettingsInterface)this.activeSettingsTab).DataChanged;
            else return false;
        }

        /// <summary>
        /// Assumes an active tab; DisposingInstance calls this only after DataChanged returned
        /// true, which needs one.
        /// </summary>
        public void UpdateData()
        {
            this.btnSaveChanges.Select();
            ((ISettingsInterface)this.activeSettingsTab).SaveSettings();
        }

        private void UpdateGui()
        {
        }

        private LayoutModule GetLayoutModule()
        {
            return new LayoutModule(InstanceInfo.Infrastructure.DbEngine, InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);
        }

        /// <summary>
        /// Unlike UpdateData, this checks for an active tab first; like BeforeAction, it ignores
        /// the save result.
        /// </summary>
        private void btnSaveChanges_Click(object sender, EventArgs e)
        {
            if (this.activeSettingsTab != null)
            {
                this.btnSaveChanges.Select();
                ((ISettingsInterface)this.activeSettingsTab).SaveSettings();                                
            }
        }

        private void pnlDescription_Paint(object sender, PaintEventArgs e)
        {

        }

        private void pnlClientArea_SizeChanged(object sender, EventArgs e)
        {
         
        }
    }
}
