/*
 * Designer module that adds one tree item and shows a single ModuleControl for it.
 * InitInfrastructure stores the host services in static InstanceInfo before the tree is built.
 * CreatingInstance creates the control once and later calls reuse it, and Show docks it to fill
 * its parent. DisposingInstance has the control update its data before the control is disposed and
 * the reference is cleared.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.CustomerCommunication
{
    /// <summary>
    /// Modul komunikace se zákazníky: položka ve stromu (100001), která zobrazí nastavení formulářů
    /// pro dotazy zákazníků a texty e-mailů, které se z nich posílají.
    /// </summary>
    public class CustomerCommunication : IDesignerModule
    {
        public Guid ModuleUniqueID
        {
            get { return new Guid("{0D47A8E3-91C2-4B65-A3F8-5E1B7C2D9046}"); }
        }

        public string ModuleName
        {
            get { return GetType().Name; }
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
            // Null before CreatingInstance and again after DisposingInstance.
            get { return InstanceInfo.Instance; }
        }

        public bool CanDispose
        {
            get { return true; }
        }

        public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            // The invoker is not stored, and InvokeMethod answers every call with null.
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.ModuleInstance = moduleInstance;
        }

        public void CreateMenuItems(MenuItems menuItems)
        {
        }

        public void CreateTreeItems(TreeItems treeItems)
        {
            // The keywords arrive as one comma-separated text; a null or empty text gives null
            // instead of an array. Split keeps surrounding spaces, so "a, b" yields "a" and " b".
            string keywords = InstanceInfo.Infrastructure.LanguageManager.GetString("CustomerCommunication.AgendTreeItem1.Keywords");
            treeItems.Items.Add(new TreeItemInfo(ModuleUniqueID, 21130, 100001, 76,
                InstanceInfo.Infrastructure.LanguageManager.GetString(2527),
                InstanceInfo.Infrastructure.LanguageManager.GetString("CustomerCommunication.AgendTreeItem1.ToolTip"),
                String.IsNullOrEmpty(keywords) ? null : keywords.Split(','), Properties.Resources.komunikace));
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            // A repeated call keeps the same control and its state.
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();
            return true;
        }

        public bool Show(ScrollableControl clientArea)
        {
            // Relies on CreatingInstance having run first; the clientArea argument is not used.
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            return true;
        }

        /// <summary>
        /// Neuložené změny textů se před zavřením uloží.
        /// </summary>
        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                // UpdateData runs while the control still exists, before Dispose.
                InstanceInfo.Instance.UpdateData();
                InstanceInfo.Instance.Dispose();
                InstanceInfo.Instance = null;
            }
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            return null;
        }
    }
}
