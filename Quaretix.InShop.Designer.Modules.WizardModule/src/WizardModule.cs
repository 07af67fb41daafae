/*
 * Plugs the first-run wizard into the Designer as a module that owns no client area: its tree item
 * opens FirstRunWizard as a modal dialog, and Show returns once the dialog closes.
 * InitInfrastructure stores the infrastructure, invoker and module in the static InstanceInfo,
 * which the wizard pages also read. It therefore has to run before CreateTreeItems, Show or
 * ShowFirstRunWizardNeeded. InstanceInfo.Instance holds the open wizard and is non-null only while
 * the dialog runs.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    /// <summary>
    /// Modul pruvodce prvniho spusteni: polozka "Pruvodce nastavenim" ve strome nastaveni otevre
    /// pruvodce jako modalni okno nad Designerem.
    /// </summary>
    public class WizardModule : IDesignerModule, IWizardModule
    {
        public Guid ModuleUniqueID
        {
            get { return new Guid("{3F7A2C58-91D4-4E6B-A0C2-5B8E17D4F936}"); }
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
            // Null because the wizard is a separate modal window, not a control placed in the
            // Designer.
            get { return null; }
        }

        public bool CanDispose
        {
            // The module can be disposed only while no wizard dialog is open.
            get { return InstanceInfo.Instance == null; }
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
            // Optional comma-separated search keywords; an empty or missing entry gives null
            // instead of an array holding one empty string.
            string keywords = InstanceInfo.Infrastructure.LanguageManager.GetString("WizardModule.Keywords");
            treeItems.Items.Add(new TreeItemInfo(ModuleUniqueID, 995100, 990, 10,
                InstanceInfo.Infrastructure.LanguageManager.GetString(4060),
                InstanceInfo.Infrastructure.LanguageManager.GetString("WizardModule.AgendTreeItem1.ToolTip"),
                String.IsNullOrEmpty(keywords) ? null : keywords.Split(','), null));
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            return true;
        }

        /// <summary>
        /// Otevre pruvodce modalne; do klientske plochy Designeru se nic nevklada.
        /// </summary>
        public bool Show(ScrollableControl clientArea)
        {
            // Refuses to open a second wizard while one is already open.
            if (InstanceInfo.Instance != null)
                return false;

            // The using block disposes the wizard after ShowDialog returns. The owner is the form
            // hosting the client area, or none when there is no client area.
            using (InstanceInfo.Instance = new FirstRunWizard())
                InstanceInfo.Instance.ShowDialog(clientArea == null ? null : clientArea.FindForm());
            // Cleared after disposal, so CanDispose and the guard above allow the next run.
            InstanceInfo.Instance = null;
            return false;
        }

        public bool DisposingInstance()
        {
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // Each call from another module goes through a new MethodInvoker.
            return new MethodInvoker().InvokeMethod(methodName, parameters);
        }

        /// <summary>
        /// Pruvodce se nabizi, dokud si ho uzivatel na tomto pocitaci nezakaze (stranka WizardPageStart).
        /// </summary>
        public bool ShowFirstRunWizardNeeded()
        {
            // the value that the start page's "don't show again" box writes
            string key = String.Format(WizardPageStart.SHOW_WIZARD_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
            // True unless the key exists and reads true. Example: no stored value or a stored
            // false gives true, so the wizard is offered; a stored true gives false.
            return !(InstanceInfo.Infrastructure.SQLConfig.ValueExists(WizardPageStart.CONFIG_SECTION_NAME, key)
                && InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(WizardPageStart.CONFIG_SECTION_NAME, key));
        }
    }
}
