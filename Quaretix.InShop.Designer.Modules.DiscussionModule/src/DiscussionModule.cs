/*
 * Designer module that adds the discussion tree item and shows a single ModuleControl for it.
 * InitInfrastructure stores the host services and the inter-module invoker in static InstanceInfo
 * before the tree is built. CreatingInstance creates the control once, Show docks it to fill its
 * parent, and DisposingInstance disposes it and clears the reference. Calls from other modules go
 * through InvokeMethod to a new MethodInvoker.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.DiscussionModule
{
    /// <summary>
    /// Modul diskusí: položka "Diskusní fórum" ve stromu (100001), která zobrazí nastavení diskusí k výrobkům.
    /// </summary>
    public class DiscussionModule : IDesignerModule
    {
        public Guid ModuleUniqueID
        {
            get { return new Guid("{6E2B9C41-5A07-4F3D-8B16-C4D0E7A29F53}"); }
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
            get { return InstanceInfo.Instance; }
        }

        public bool CanDispose
        {
            get { return true; }
        }

        public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;
        }

        public void CreateMenuItems(MenuItems menuItems)
        {
        }

        public void CreateTreeItems(TreeItems treeItems)
        {
            // The keywords arrive as one comma-separated text; a null or empty text gives null,
            // and Split leaves any spaces around the words in place.
            string keywords = InstanceInfo.Infrastructure.LanguageManager.GetString("DiscussionModule.Keywords");
            // The item is added without an image, since the last argument is null.
            treeItems.Items.Add(new TreeItemInfo(ModuleUniqueID, 21120, 100001, 75,
                InstanceInfo.Infrastructure.LanguageManager.GetString(2664),
                InstanceInfo.Infrastructure.LanguageManager.GetString("DiscussionModule.AgendTreeItem1.ToolTip"),
                String.IsNullOrEmpty(keywords) ? null : keywords.Split(','), null));
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            // Creates the control only once; later calls keep it until DisposingInstance clears
            // it.
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();
            return true;
        }

        public bool Show(ScrollableControl clientArea)
        {
            // Depends on CreatingInstance having set Instance; clientArea is not used.
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            return true;
        }

        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                InstanceInfo.Instance.Dispose();
                InstanceInfo.Instance = null;
            }
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // A fresh MethodInvoker handles each call and receives the method name and parameters
            // unchanged.
            return new MethodInvoker().InvokeMethod(methodName, parameters);
        }
    }
}
