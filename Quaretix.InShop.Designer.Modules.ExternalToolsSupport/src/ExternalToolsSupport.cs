/*
 * Plugs the external-tools settings screen into the designer as a single-instance client-area
 * module. The host first calls InitInfrastructure, which stores the infrastructure, invoker and
 * module reference in the static InstanceInfo fields. ModuleControl and the other methods here
 * read those fields. CreateTreeItems adds three localized navigation items whose IDs ModuleControl
 * maps to settings tabs. CreatingInstance builds the one ModuleControl and Show docks it.
 * DisposingInstance offers to save pending changes, then disposes the control and clears the
 * shared reference so the next CreatingInstance starts fresh.
 */
namespace Quaretix.InShop.Designer.Modules.ExternalToolsSupport
{
    using System;
    using System.Text;
    using System.Windows.Forms;
    using Quaretix.InShop.Designer.Modules.Menu;
    using Quaretix.InShop.Designer.GUI.Dialogs;

    /// <summary>
    /// Static state shared by the module and its control; it stays null until InitInfrastructure
    /// runs, so reading Infrastructure or ModuleInstance earlier fails.
    /// </summary>
    internal class InstanceInfo
    {
        /// <summary>
        /// The single live control, created by CreatingInstance and reset to null by
        /// DisposingInstance.
        /// </summary>
        public static ModuleControl                  Instance = null;
        public static InterModuleMethodInvoker       Invoker  = null;
        public static DesignerInfrastructure         Infrastructure = null;

        public static IDesignerModule ModuleInstance = null;

        /// <summary>
        /// Prefixes the module name, e.g. a module named ExternalToolsSupport gives
        /// "Modules.ExternalToolsSupport"; needs ModuleInstance to be set.
        /// </summary>
        public static string GetSQLConfigModuleSectionName()
        {
            return String.Format("Modules.{0}", ModuleInstance.ModuleName);
        }
    }

    public class ExternalToolsSupport : IDesignerModule
    {
        #region interface IDesignerModule implementation

        public Guid ModuleUniqueID
        {
            // A new Guid object on each call but always the same value, so the ID stamped on the
            // tree items stays stable.
            get { return new Guid("{7AFBD106-BCE1-4b51-B918-4DE4D8D6FBB0}"); }
        }

        public string ModuleName
        {
            get
            {
                return GetType().Name;
            }
        }


        public DesignerModuleInstanceType InstanceType
        {
            get { return DesignerModuleInstanceType.SingleMode; }
        }

        public DesignerModuleLayoutType LayoutType
        {
            get { return DesignerModuleLayoutType.ClientArea; }
        }

        public UserControl ClientInstance
        {
            get
            {
                // Null before CreatingInstance and after DisposingInstance.
                if (InstanceInfo.Instance == null) return null;
                else return InstanceInfo.Instance;
            }            
        }

        public bool CanDispose
        {
            get { return true; }
        }

        /// <summary>
        /// Must run before CreateTreeItems, CreatingInstance or any ModuleControl construction,
        /// since they all read these static fields.
        /// </summary>
        public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            // Setup static infrastructure and helpers     
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;
        }

        /// <summary>
        /// Fills menu items
        /// </summary>
        /// <param name="menuItems">The menu items.</param>        
        public void CreateMenuItems(MenuItems menuItems)
        {
        }

        /// <summary>
        /// Fills tree items
        /// </summary>
        /// <param name="treeItems">The tree items.</param>        
        public void CreateTreeItems(TreeItems treeItems)
        {
            String tt = InstanceInfo.Infrastructure.LanguageManager.GetString("ExternalToolsSupport.AgendTreeItem.OpenSearch.ToolTip");
            String[] kw = null;
            String kwp = InstanceInfo.Infrastructure.LanguageManager.GetString("ExternalToolsSupport.AgendTreeItem.OpenSearch.Keywords");
            if (!String.IsNullOrEmpty(kwp))
            {
                // Both comma forms become semicolons before splitting, e.g. "rss, feed,news"
                // becomes "rss;feed;news" and then three keywords; a null or empty string leaves
                // the keyword array null.
                kw = kwp.Replace(", ", ";").Replace(",", ";").Split(';');
            }
            
            // The item ID given here is what ModuleControl.GetSettingsTabType matches to pick the
            // tab, 21105 giving OpenSearch; the two items below follow the same pattern.
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID,
                       21105, 100001, 100, InstanceInfo.Infrastructure.LanguageManager.GetString(2971),
                       tt,
                       kw, Properties.Resources.search_strom));

            tt = InstanceInfo.Infrastructure.LanguageManager.GetString("ExternalToolsSupport.AgendTreeItem.Rss.ToolTip");
            kw = null;
            kwp = InstanceInfo.Infrastructure.LanguageManager.GetString("ExternalToolsSupport.AgendTreeItem.Rss.Keywords");
            if (!String.IsNullOrEmpty(kwp))
            {
                kw = kwp.Replace(", ", ";").Replace(",", ";").Split(';');
            }

            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID,
                       21106, 100001, 80, InstanceInfo.Infrastructure.LanguageManager.GetString(2983),
                       tt,
                       kw, Properties.Resources.rss_strom));

            tt = InstanceInfo.Infrastructure.LanguageManager.GetString("ExternalToolsSupport.AgendTreeItem.SocialNetworks.ToolTip");
            kw = null;
            kwp = InstanceInfo.Infrastructure.LanguageManager.GetString("ExternalToolsSupport.AgendTreeItem.SocialNetworks.Keywords");
            if (!String.IsNullOrEmpty(kwp))
            {
                kw = kwp.Replace(", ", ";").Replace(",", ";").Split(';');
            }
            // Unlike the other two items, this title comes from a named string rather than a
            // numeric string ID.
            String title = InstanceInfo.Infrastructure.LanguageManager.GetString("ExternalToolsSupport.AgendTreeItem.SocialNetworks.Title");

            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID,
                       21107, 100001, 80, title,
                       tt,
                       kw, Properties.Resources.thumb_up));

        }

        /// <summary>
        /// Fills tool bars
        /// </summary>
        /// <param name="toolBars">The tool bars.</param>        
        public void CreateToolBars(ToolBars toolBars)
        {

        }

        /// <summary>
        /// Creating new instance of module object.
        /// </summary>
        public bool CreatingInstance()
        {
            // Reuses an existing control, so repeated calls keep a single instance.
            if (InstanceInfo.Instance == null) InstanceInfo.Instance = new ModuleControl();
            return true;
        }
       

        public bool Show(System.Windows.Forms.ScrollableControl clientArea)
        {
            // Dereferences Instance, so CreatingInstance must have run first.
            InstanceInfo.Instance.Dock = DockStyle.Fill;

            return true;
        }

        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                // Locks on the control itself so the prompt, the save and the disposal run as one
                // step for that object.
                lock (InstanceInfo.Instance)
                {
                    // With unsaved changes the user is asked; Yes saves through UpdateData, while
                    // No lets the changes go with the disposal.
                    if (InstanceInfo.Instance.DataChanged() == true)
                    {
                        DialogResult drRes = MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(68), InstanceInfo.Infrastructure.LanguageManager.GetString(69), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        switch (drRes)
                        {
                            case DialogResult.Yes:
                                InstanceInfo.Instance.UpdateData();
                                break;
                        }
                    }

                    InstanceInfo.Instance.Dispose();
                    // Clearing the reference lets the next CreatingInstance build a new control
                    // and makes ClientInstance return null until then.
                    InstanceInfo.Instance = null;
                }
            }            

            return true;            
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // Creates a new MethodInvoker for each call and returns its result directly.
            MethodInvoker mi = new MethodInvoker();
            return mi.InvokeMethod(methodName, parameters);
        }
        #endregion                
    }
}
