/*
 * Plugs the skins settings screen into the designer host through IDesignerModule. The host must
 * call InitInfrastructure first, because it stores the infrastructure, module instance and invoker
 * in the shared InstanceInfo holder, and CreateTreeItems reads from that holder. The control is
 * created once in CreatingInstance, docked in Show, and saved and then disposed in
 * DisposingInstance, after which a new control can be created. InvokeMethod forwards calls made by
 * name to a fresh MethodInvoker.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    public class LayoutModuleConfigSkins : IDesignerModule
    {
        #region IDesignerModule mebers

        /// <summary>
        /// The same fixed identifier is returned on every call.
        /// </summary>
        public Guid ModuleUniqueID
        {
            get { return new Guid("{4DA283AF-F7F1-4445-868B-40DFC243E9EF}"); }
        }

        public string ModuleName
        {
            // The name comes from the runtime type, so a derived class would report its own name.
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
            get
            {
                // The value is null before CreatingInstance runs and after DisposingInstance has
                // run.
                if (InstanceInfo.Instance == null)
                    return null;
                else
                    return InstanceInfo.Instance;
            }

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
        //------------------------------------
        //    nastavení vlastních stromů
        //------------------------------------
        public void CreateTreeItems(TreeItems treeItems)
        {
            // Both texts come from the language manager, which needs InitInfrastructure to have
            // run first.
            String toolTip = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModule.AgendTreeItem.Skins.ToolTip");
            String keywordsText = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModule.AgendTreeItem.Skins.Keywords");
            String[] keywords = null;
            if (!String.IsNullOrEmpty(keywordsText))
            {
                // ", " is replaced before "," so that a space after a comma is dropped. For
                // example, "skin, theme,colors" becomes three keywords. Empty text leaves keywords
                // null.
                keywords = keywordsText.Replace(", ", ";").Replace(',', ';').Split(';');
            }

            // The item is tied to the module identifier taken from the instance passed to
            // InitInfrastructure.
            treeItems.Items.Add(new TreeItemInfo(
                InstanceInfo.ModuleInstance.ModuleUniqueID, 600100100, 600, 100,
                InstanceInfo.Infrastructure.LanguageManager.GetString(1091),
                toolTip,
                keywords,
                Quaretix.InShop.Designer.Modules.Properties.Resources.vzhled_prodejny));
        }
        //------------------------------------
        //    nastavení vlastních toolbars
        //------------------------------------
        public void CreateToolBars(ToolBars toolBars)
        {
        }

        //--------------------------------------------------------
        //  vytvoření vlastní instance implementované na UserControlu
        //--------------------------------------------------------
        public bool CreatingInstance()
        {
            // Repeated calls reuse the existing control rather than creating another one.
            if (InstanceInfo.Instance == null)
            {
                InstanceInfo.Instance = new ModuleControl();
            }
            return true;
        }
        //--------------------------------------------------------
        //  vykreslení vlastní instance
        //--------------------------------------------------------
        public bool Show(ScrollableControl clientArea)
        {
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            return true;
        }
        //--------------------------------------------------------
        //  likvidace vlastní instance
        //--------------------------------------------------------
        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                // The lock serializes teardown on the control. SaveSettings runs while the control
                // is still alive. Clearing the reference lets the next CreatingInstance build a
                // fresh control.
                lock (InstanceInfo.Instance)
                {
                    InstanceInfo.Instance.SaveSettings(true);
                    InstanceInfo.Instance.Dispose();
                    InstanceInfo.Instance = null;
                }
            }
            return true;
        }
        #endregion

        public object InvokeMethod(String methodName, params object[] parameters)
        {
            // A new invoker is created for each call, so no state is carried between calls.
            MethodInvoker invoker = new MethodInvoker();
            return invoker.InvokeMethod(methodName, parameters);
        }
    }
}
