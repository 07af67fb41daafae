/*
 * Registers the shop-profile settings page with the designer and manages the lifetime of its
 * single ModuleControl. The host first calls InitInfrastructure, whose values go into the shared
 * InstanceInfo and are read by CreateTreeItems for localized texts. CreatingInstance then builds
 * the control, Show docks it and loads its settings, and DisposingInstance saves, disposes and
 * clears it.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile
{
    /// <summary>
    /// Modul profilu prodejny: položka "Profil obchodu" ve stromu nastavení vzhledu (600), která zobrazí
    /// ModuleControl (název prodejny, e-maily obchodníka, hlavní ceník, vstupní jazyk a kategorie, úvodní stránka).
    /// </summary>
    public class LayoutModuleConfigProfile : IDesignerModule
    {
        /// <summary>
        /// Builds a new Guid on each read, but always from the same literal, so value comparisons
        /// stay stable; the tree item below carries it to identify this module.
        /// </summary>
        public Guid ModuleUniqueID
        {
            get { return new Guid("{5C8D2E71-4A3B-4F96-B1E7-92D06A4C3F18}"); }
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
            // Null until CreatingInstance has run, and null again after DisposingInstance.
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
            // Needs InitInfrastructure to have set InstanceInfo.Infrastructure first; the tooltip
            // is looked up by key, while the caption uses numeric text id 2612.
            string toolTip = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModule.AgendTreeItem.MainShopSettings.ToolTip");
            treeItems.Items.Add(new TreeItemInfo(ModuleUniqueID, 600100050, 600, 50,
                InstanceInfo.Infrastructure.LanguageManager.GetString(2612), toolTip, null));
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            // Keeps an existing control, so repeated calls share one instance and its unsaved
            // state.
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();
            return true;
        }

        public bool Show(ScrollableControl clientArea)
        {
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            InstanceInfo.Instance.LoadSettings();
            return true;
        }

        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                // Settings are saved before Dispose while the control still holds its values;
                // clearing the reference lets the next CreatingInstance build a fresh control.
                InstanceInfo.Instance.SaveSettings();
                InstanceInfo.Instance.Dispose();
                InstanceInfo.Instance = null;
            }
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // Each call creates a new MethodInvoker and forwards the name and arguments unchanged.
            return new MethodInvoker().InvokeMethod(methodName, parameters);
        }
    }
}
