/*
 * Registers the enquiry module with the Designer: a fixed id, one instance shown in the client
 * area, one tree item, and no menus or toolbars. InitInfrastructure stores the host's objects in
 * the static InstanceInfo, which every other member reads, so it must run first. CreatingInstance
 * builds the ModuleControl, Show docks it, and DisposingInstance saves its settings and releases
 * it. Calls by method name go to a new MethodInvoker.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.EnquiryModule
{
    /// <summary>
    /// Modul anket: položka "Ankety" ve stromu (pod Marketingem), která zobrazí číselník anket s detailem a obecnými volbami.
    /// </summary>
    public class EnquiryModule : IDesignerModule
    {
        public Guid ModuleUniqueID
        {
            get { return new Guid("{BB857AD9-EB54-400D-9A3B-87DBACF78391}"); }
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
            // A missing or empty keywords string gives null rather than an array holding one empty
            // string; otherwise "a,b" gives two keywords.
            string keywords = InstanceInfo.Infrastructure.LanguageManager.GetString("EnquiryModule.Keywords");
            treeItems.Items.Add(new TreeItemInfo(ModuleUniqueID, 21110, 100001, 74,
                InstanceInfo.Infrastructure.LanguageManager.GetString(3220),
                InstanceInfo.Infrastructure.LanguageManager.GetString("EnquiryModule.AgendTreeItem1.ToolTip"),
                String.IsNullOrEmpty(keywords) ? null : keywords.Split(','), Properties.Resources.cube));
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            // An existing control is reused, so repeated calls keep a single instance.
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();
            return true;
        }

        public bool Show(ScrollableControl clientArea)
        {
            // Instance is used without a null check, so CreatingInstance must have run first.
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            return true;
        }

        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                // Settings are saved before Dispose; clearing Instance afterwards makes
                // ClientInstance return null and lets CreatingInstance build a new control.
                InstanceInfo.Instance.SaveSettings();
                InstanceInfo.Instance.Dispose();
                InstanceInfo.Instance = null;
            }
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // A new invoker per call keeps no state between calls.
            return new MethodInvoker().InvokeMethod(methodName, parameters);
        }
    }
}
