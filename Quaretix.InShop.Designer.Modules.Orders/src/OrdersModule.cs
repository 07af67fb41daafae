/*
 * Designer module that adds the orders node to the agenda tree and shows one shared ModuleControl
 * in the client area. The control lives in InstanceInfo.Instance. It is created on demand in
 * CreatingInstance or Show, given its settings in Show, and saved, disposed and cleared in
 * DisposingInstance, so the next Show builds a new one. InitInfrastructure must run first, since
 * tree creation and the control rely on InstanceInfo.Infrastructure.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Orders
{
    /// <summary>
    /// Modul objednávek: položka "Objednávky" ve stromu agend (600000300), pod kterou jiné moduly
    /// věší svá nastavení objednávek; zobrazí seznam objednávek s detailem (ModuleControl).
    /// </summary>
    public class OrdersModule : IDesignerModule
    {
        public const int TREEITEM_ORDERS = 600000300;

        #region IDesignerModule Members

        public Guid ModuleUniqueID
        {
            // Builds a new Guid with the same fixed value on each call; CreateTreeItems passes it
            // to the tree item.
            get { return new Guid("{BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9}"); }
        }

        public string ModuleName
        {
            get { return GetType().Name; }
        }

        public DesignerModuleInstanceType InstanceType
        {
            get { return DesignerModuleInstanceType.StandardMode; }
        }

        public DesignerModuleLayoutType LayoutType
        {
            get { return DesignerModuleLayoutType.ClientArea; }
        }

        public UserControl ClientInstance
        {
            // Null before CreatingInstance or Show, and null again after DisposingInstance.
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
            // Keywords come as one comma-separated localized string, and an empty or missing
            // string gives null rather than a one-element array. Split does not trim, so "a, b"
            // gives "a" and " b".
            string keywords = InstanceInfo.Infrastructure.LanguageManager.GetString("OrdersModule.AgendTreeItem1.Keywords");
            treeItems.Items.Add(new TreeItemInfo(ModuleUniqueID, TREEITEM_ORDERS, -1, 200,
                InstanceInfo.Infrastructure.LanguageManager.GetString(1302),
                InstanceInfo.Infrastructure.LanguageManager.GetString("OrdersModule.AgendTreeItem1.ToolTip"),
                String.IsNullOrEmpty(keywords) ? null : keywords.Split(','), Properties.Resources.objednavky_strom));
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();
            return true;
        }

        public bool Show(ScrollableControl clientArea)
        {
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            // Runs on every Show, so a control kept from an earlier Show reloads its settings too.
            InstanceInfo.Instance.LoadSettings();
            return true;
        }

        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                // Settings are saved before Dispose, while the control still holds its state.
                InstanceInfo.Instance.SaveSettings();
                InstanceInfo.Instance.Dispose();
                InstanceInfo.Instance = null;
            }
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // A fresh MethodInvoker handles each call, so nothing is kept between calls.
            return new MethodInvoker().InvokeMethod(methodName, parameters);
        }

        #endregion
    }
}
