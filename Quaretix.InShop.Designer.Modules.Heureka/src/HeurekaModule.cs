/*
 * Plugs the Heureka settings into the Designer as a module with one agenda tree item and one
 * client-area control. The host first calls InitInfrastructure, which stores the infrastructure,
 * the invoker and the module instance in the static InstanceInfo fields. The tree item, the
 * control and the text lookups read those fields later. CreatingInstance builds the ModuleControl
 * once and Show docks it. DisposingInstance asks about unsaved changes before disposing the
 * control and clearing the shared reference, so the next opening builds a fresh control.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Heureka
{
    internal class InstanceInfo
    {
        /// <summary>
        /// Null until CreatingInstance runs and again after DisposingInstance, so ClientInstance
        /// returns null outside that span.
        /// </summary>
        public static ModuleControl Instance = null;
        public static InterModuleMethodInvoker Invoker = null;
        public static DesignerInfrastructure Infrastructure = null;
        public static IDesignerModule ModuleInstance = null;
    }

    /// <summary>
    /// Designer module of the Heureka services (conversion measuring, Heureka cart): one item in the
    /// agenda tree under the application settings, its control in the client area.
    /// </summary>
    public class HeurekaModule : IDesignerModule
    {
        /// <summary>
        /// Id of the module's only tree item, passed to TreeItemInfo when the agenda tree is built.
        /// </summary>
        public const int TREEITEM_HEUREKA = 21170;

        public Guid ModuleUniqueID
        {
            // Each call makes a new Guid object with the same value, which also tags the tree item
            // in CreateTreeItems.
            get { return new Guid("{3C9E1B64-7A2F-4E0D-9B58-6F1D2C8A4E73}"); }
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
            // Keywords stay null when the language text is null or empty. Both ", " and "," act as
            // separators, so "a, b,c" becomes "a;b;c" and splits into three keywords.
            string[] keywords = null;
            string kwp = InstanceInfo.Infrastructure.LanguageManager.GetString("Heureka.Keywords");
            if (!String.IsNullOrEmpty(kwp))
                keywords = kwp.Replace(", ", ";").Replace(",", ";").Split(';');

            // pod "Nastavení aplikace" (100001) vedle XML feedů
            treeItems.Items.Add(new TreeItemInfo(ModuleUniqueID, TREEITEM_HEUREKA, 100001, 65,
                InstanceInfo.Infrastructure.LanguageManager.GetString(3805),
                InstanceInfo.Infrastructure.LanguageManager.GetString("HeurekaModule.AgendTreeItem1.ToolTip"),
                keywords, Properties.Resources.heureka_strom));
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            // Reuses a control that already exists, so reopening the module keeps its state until
            // DisposingInstance clears it.
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();
            return true;
        }

        public bool Show(ScrollableControl clientArea)
        {
            // Docking makes the control that CreatingInstance built fill the client area.
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            return true;
        }

        /// <summary>
        /// Unsaved changes: the user is asked whether to save them; a refused save keeps the module open.
        /// </summary>
        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                // Held on the control itself while the dialog and the save run.
                lock (InstanceInfo.Instance)
                {
                    if (InstanceInfo.Instance.DataChanged)
                    {
                        DialogResult answer = MessageBox.Show(InstanceInfo.Instance.GetText("msgSaveChanges"), InstanceInfo.Instance.GetText("captionSaveChanges"),
                            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (answer == DialogResult.Cancel)
                            return false;
                        // No discards the changes, while Yes continues only when SaveSettings
                        // reports success.
                        if (answer == DialogResult.Yes && !InstanceInfo.Instance.SaveSettings())
                            return false;
                    }
                    InstanceInfo.Instance.Dispose();
                    // Clearing the reference makes the next CreatingInstance build a new control.
                    InstanceInfo.Instance = null;
                }
            }
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // Makes a fresh invoker on each call and hands it the method name and the parameters.
            MethodInvoker invoker = new MethodInvoker();
            return invoker.InvokeMethod(methodName, parameters);
        }
    }

    public class MethodInvoker : Actions.ModuleMethodInvoker
    {
        /// <summary>
        /// The module has one tree item, so selecting it only shows the control.
        /// </summary>
        public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
        {
        }
    }
}
