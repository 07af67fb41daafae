/*
 * Registers a designer module that adds one tree item and shows a single shared ModuleControl in
 * the client area. All state lives in the InstanceInfo holder. InitInfrastructure fills in the
 * infrastructure, invoker and module references, and CreateTreeItems then reads the language
 * manager from them. CreatingInstance creates the control once, and Show docks it and loads its
 * settings. DisposingInstance saves the settings, disposes the control and clears it, so the next
 * CreatingInstance builds a fresh one.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    /// <summary>
    /// Modul textů prodejny: položka "Texty" ve stromu nastavení vzhledu (600), která zobrazí ModuleControl.
    /// </summary>
    public class LayoutModuleConfigTexts : IDesignerModule
    {
        public Guid ModuleUniqueID
        {
            // A new Guid is parsed on every read, but from a fixed string, so callers always get
            // an equal ID.
            get { return new Guid("{B3E1F6A2-7C48-4D19-9E25-6A0F3C8D5B71}"); }
        }

        public string ModuleName
        {
            // This is the runtime type name, so a derived class would report its own name.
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
            string toolTip = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModule.AgendTreeItem.Texts.ToolTip");
            string keywords = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModule.AgendTreeItem.Texts.Keywords");
            string[] arrKeywords = null;
            // Keywords may be separated by ", ", "," or ";". For example, "a, b,c;d" becomes
            // "a;b;c;d" and splits into four entries. A null or empty string leaves arrKeywords
            // null.
            if (!String.IsNullOrEmpty(keywords))
                arrKeywords = keywords.Replace(", ", ";").Replace(',', ';').Split(';');

            treeItems.Items.Add(new TreeItemInfo(ModuleUniqueID, 600100300, 600, 300,
                InstanceInfo.Infrastructure.LanguageManager.GetString(1129), toolTip, arrKeywords, Properties.Resources.texty));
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
            // Relies on CreatingInstance having set Instance first.
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            // Settings are loaded on every Show, not only when the control is created.
            InstanceInfo.Instance.LoadSettings();
            return true;
        }

        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                // Settings are saved before Dispose because the control must still be usable.
                // Clearing Instance lets CreatingInstance create a new control later.
                InstanceInfo.Instance.SaveSettings();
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
