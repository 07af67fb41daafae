/*
 * Plugs an accounts screen into the designer shell through IDesignerModule. InitInfrastructure
 * stores the infrastructure, invoker and module instance in the shared InstanceInfo state, which
 * CreateTreeItems, CreatingInstance and Show read later, so they rely on it running first.
 * CreatingInstance builds the single AccountsModuleControl, Show hosts it through CodebookHelper
 * inside the client area, and DisposingInstance saves its settings and releases it.
 */
using System;
using System.Text;

using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules
{
    public class Accounts : IDesignerModule
    {
        //--------------------------------------------------------------------
        #region IDesignerModule Members

        public Guid ModuleUniqueID
        {
            // A new Guid is parsed from the same literal on each read, so the identifier stays
            // equal across calls; the tree item and the codebook's ModuleID parameter both carry
            // it.
            get { return new Guid("{7B5C485D-35E2-437b-96D9-74874800D58E}"); }
        }

        public string ModuleName
        {
            // Yields the runtime type name, "Accounts" here, so a subclass would report its own
            // name.
            get { return this.GetType().Name; }
        }

        public DesignerModuleInstanceType InstanceType
        {
            get { return DesignerModuleInstanceType.SingleMode; }
        }

        public DesignerModuleLayoutType LayoutType
        {
            get { return DesignerModuleLayoutType.ClientArea; }
        }

        public System.Windows.Forms.UserControl ClientInstance
        {
            // Null until CreatingInstance runs, and null again after DisposingInstance.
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
            string treeItemTooltip = InstanceInfo.Infrastructure.LanguageManager.GetString("AccountsModule.AgendTreeItem1.ToolTip");
            // The tooltip is looked up by a named resource key while the caption is looked up by a
            // numeric id; the item is tied back to this module through ModuleUniqueID.
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 1002, -1, 300, InstanceInfo.Infrastructure.LanguageManager.GetString(213), treeItemTooltip, Modules.Properties.Resources.user_blue_16x16));
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            InstanceInfo.Instance = new AccountsModuleControl();
            // The customers' first load already leaves the built-in accounts out (ContentTreeNodeSelected
            // sets this only after the codebook has loaded its data).
            InstanceInfo.Instance.ShowBuiltIn = false;
            // The control keeps its own reference to the infrastructure stored by
            // InitInfrastructure; if that had not run yet, this would be null.
            InstanceInfo.Instance.Infrastructure = InstanceInfo.Infrastructure;

            return true;
        }

        public bool Show(System.Windows.Forms.ScrollableControl clientArea)
        {
            // Any ScrollableControl is a Control, so the cast keeps a non-null client area.
            CodebookHelper.InstantiateCodebook(clientArea as System.Windows.Forms.Control, true, InstanceInfo.Instance, InstanceInfo.Infrastructure, InstanceInfo.Invoker,
                new CodebookParameter("ShowDetailClientArea", true),
                new CodebookParameter("ModuleID", InstanceInfo.ModuleInstance.ModuleUniqueID));

            return true;
        }

        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                // SaveSettings runs before Dispose so the settings are read from a live control,
                // and clearing the field turns a second call into a no-op.
                lock (InstanceInfo.Instance)
                {
                    InstanceInfo.Instance.SaveSettings();

                    InstanceInfo.Instance.Dispose();
                    InstanceInfo.Instance = null;
                }
            }

            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // A new MethodInvoker is made for each call, so no invoker state carries over between
            // calls.
            MethodInvoker invoker = new MethodInvoker();
            return invoker.InvokeMethod(methodName, parameters);
        }

        #endregion
    }
}
