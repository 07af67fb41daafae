/*
 * Designer module whose only user interface is a restore wizard opened from a menu item.
 * InitInfrastructure stores the host services in static InstanceInfo, which CreateMenuItems and
 * the wizard then read. InvokeMethod passes each named call with its parameters to a new
 * MethodInvoker. There, OnMenuItemClick compares the clicked item's ID with MENU_RESTORE and opens
 * the wizard on its single page.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.BackupRestore.WizardPages;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.BackupRestore
{
    /// <summary>
    /// Modul obnovy databaze ze zalohy: polozka v menu Sluzby otevre pruvodce se strankou vyberu
    /// zalohy (WizardPage4); vybrany soubor je v parametru "filename" pruvodce.
    /// </summary>
    public class BackupRestoreModule : IDesignerModule
    {
        /// <summary>
        /// Menu item ID used both when the item is created and when a click is checked; both places
        /// must see the same value for the click to be recognized.
        /// </summary>
        internal const int MENU_RESTORE = 30700;

        public Guid ModuleUniqueID
        {
            // A new Guid is built on every read, but always from the same text, so every read
            // compares equal.
            get { return new Guid("{8C2E5D17-46B9-4F0A-9E3C-71D2A6B8F405}"); }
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

        /// <summary>
        /// The module has no client control of its own: Show does nothing with the client area and
        /// returns false.
        /// </summary>
        public UserControl ClientInstance
        {
            get { return null; }
        }

        public bool CanDispose
        {
            get { return true; }
        }

        public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            // Must run before CreateMenuItems, which reads the language manager from
            // InstanceInfo.Infrastructure.
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;
        }

        public void CreateMenuItems(MenuItems menuItems)
        {
            ToolStripMenuItem restore = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(1873));
            MenuItemInfo restoreInfo = new MenuItemInfo(ModuleUniqueID, MENU_RESTORE, 30000, 9000, restore);
            restoreInfo.Visibility = MenuItemVisibility.Permanent;
            menuItems.Items.Add(restoreInfo);
        }

        public void CreateTreeItems(TreeItems treeItems)
        {
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            return true;
        }

        public bool Show(ScrollableControl clientArea)
        {
            return false;
        }

        public bool DisposingInstance()
        {
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // Each call gets a fresh MethodInvoker, so the invoker object itself keeps nothing
            // between calls.
            return new MethodInvoker().InvokeMethod(methodName, parameters);
        }
    }

    /// <summary>
    /// Volani modulu: polozka menu Sluzby otevre pruvodce vyberem zalohy.
    /// </summary>
    public class MethodInvoker : ModuleMethodInvoker
    {
        public void OnMenuItemClick(MenuItemInfo menuItemInfo)
        {
            // Clicks on any other menu item are ignored.
            if (menuItemInfo.MenuItemID == BackupRestoreModule.MENU_RESTORE)
                ShowRestoreWizard();
        }

        /// <summary>
        /// Otevre pruvodce vyberem zalohy; vraci vybrany soubor (null po Storno).
        /// </summary>
        public string ShowRestoreWizard()
        {
            // The using block disposes the wizard on every path, including the early return of the
            // file name.
            using (Wizard wizard = new Wizard(InstanceInfo.Infrastructure))
            {
                // The same key 4 is used both to add the page and to show it.
                wizard.AddPage(4, new WizardPage4());
                wizard.ShowPage(4);
                // Returns null on Cancel, on any other dialog result, and on OK without a filename
                // parameter. The value is cast to string, so a parameter of another type would
                // throw InvalidCastException.
                if (wizard.ShowDialog() == DialogResult.OK && wizard.InternalParameters.ContainsKey("filename"))
                    return (string)wizard.InternalParameters["filename"];
                return null;
            }
        }
    }
}
