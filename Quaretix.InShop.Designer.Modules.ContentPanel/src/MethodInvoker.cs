/*
 * Receives module-method calls made by name for this module. The menu and dock-panel callbacks do
 * nothing, while the tree-item calls are passed on to the control held in InstanceInfo.
 */
using System;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules
{
    public class MethodInvoker : ModuleMethodInvoker
    {

        /// <summary>
        /// Uloží aktuální data modulu. Vrací info, zda se aktuální data mají ukládat.
        /// V tomto případě ano
        /// </summary>
        /// <returns></returns>
        public bool SaveDependentOnActiveModule()
        {
            // Returns true without saving anything itself.
            return true;
        }

        public void OnMenuItemClick(MenuItemInfo menuItemInfo)
        {
        }
        public void OnDockPanelShow(DockPanelInfo dpi)
        {
        }

        public void OnDockPanelHide(DockPanelInfo dpi)
        {
        }

        public void OnDockPanelClosed(DockPanelInfo dpi)
        {
        }

        public void OnDockPanelReopened(DockPanelInfo dpi)
        {
        }

        public void OnDockPanelPinnedUp(DockPanelInfo dpi)
        {
        }

        public void ShowTreeItem(Guid Module, int ItemID)
        {
            // Requires CreatingInstance to have run, so that InstanceInfo.Instance is set.
            InstanceInfo.Instance.SelectItem(Module, ItemID);
        }

        public void CreateTreeItems(TreeItems treeItems)
        {
            // The control fills in the tree items here, whereas ContentPanel.CreateTreeItems adds
            // none.
            InstanceInfo.Instance.CreateTreeItems(treeItems);
        }
    }
}
