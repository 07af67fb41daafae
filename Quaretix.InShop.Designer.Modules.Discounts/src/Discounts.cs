/*
 * Designer module that adds the quantity discount tree item and shows one ModuleControl for it.
 * InitInfrastructure stores the host services in static InstanceInfo, which CreateTreeItems reads
 * for the item text. CreatingInstance creates the control only when none exists, and Show docks it
 * to fill its parent. DisposingInstance disposes the control and clears the reference, so the next
 * CreatingInstance builds a new one.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Discounts
{
    /// <summary>
    /// Modul množstevních slev: jedna položka ve stromu globálního nastavení, která zobrazí ModuleControl.
    /// </summary>
    public class Discounts : IDesignerModule
    {
        public Guid ModuleUniqueID
        {
            get { return new Guid("{5C0D7E2A-9B41-4F63-8E15-2A7D4C9B3F60}"); }
        }

        public string ModuleName
        {
            get { return GetType().Name; }
        }

        public DesignerModuleInstanceType InstanceType
        {
            // Whatever instance type is reported here, the control lives in the single static
            // InstanceInfo.Instance field.
            get { return DesignerModuleInstanceType.StandardMode; }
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
            InstanceInfo.ModuleInstance = moduleInstance;
        }

        public void CreateMenuItems(MenuItems menuItems)
        {
        }

        public void CreateTreeItems(TreeItems treeItems)
        {
            // položka "Množstevní slevy" v globálním nastavení (10002)
            treeItems.Items.Add(new TreeItemInfo(ModuleUniqueID, 600000800, 10002, 2006, InstanceInfo.Infrastructure.LanguageManager.GetString(1414), string.Empty, null));
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            // A second call keeps the existing control.
            if (InstanceInfo.Instance == null) InstanceInfo.Instance = new ModuleControl();
            return true;
        }

        public bool Show(ScrollableControl clientArea)
        {
            // Requires CreatingInstance to have run; a null Instance would throw
            // NullReferenceException here.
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
            // No methods are offered to other modules; every call returns null.
            return null;
        }
    }
}
