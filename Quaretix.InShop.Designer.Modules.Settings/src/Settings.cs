/*
 * Adds a settings screen to the designer as a module. The designer calls InitInfrastructure to
 * hand over shared services, CreateTreeItems to add navigation entries, CreatingInstance and then
 * Show to build and display one ModuleControl, and DisposingInstance to save it and tear it down.
 * All state lives in static fields of InstanceInfo, so InitInfrastructure must run before the tree
 * items are built, and CreatingInstance must run before Show. ISettingsInterface marks controls
 * whose settings can be described, loaded and saved by a save-all action. InvokeMethod reloads
 * settings on "RefreshData" and then passes every call to a new MethodInvoker.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules;
using System.Drawing;

namespace Quaretix.InShop.Designer.Modules.Settings
{
    /// <summary>
    /// Označuje UserControl jako Nastavení (využívané Designerem pro Uložit vše)
    /// </summary>
    public interface ISettingsInterface
    {
        /// <summary>
        /// Text pro InfoBox
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Informace o tom, že se data změnila
        /// </summary>
        bool DataChanged { get; }
        /// <summary>
        /// Ikona pro InfoBox
        /// </summary>
        Image Image { get; }
        /// <summary>
        /// Hodnota pro zvíraci
        /// </summary>
        string SyncType { get; }

        /// <summary>
        /// Uloží nastavení na pozadí
        /// </summary>
        /// <returns>true: pokud se ukládání provádí na pozadí; false: synchronně</returns>
        bool SaveSettings();

        /// <summary>
        /// Načte nastavení na pozadí
        /// </summary>
        /// <returns>true: pokud se nastavení načítá na pozadí; false: synchronně</returns>
        bool LoadSettings();
    }

    public class Settings : IDesignerModule
    {
        #region IDesignerModule Members

        public Guid ModuleUniqueID
        {
            // Returns the same fixed GUID on every call.
            get { return new Guid("{7EFB0106-BCE1-4b41-B918-4DE4D9D6FAA0}"); }
        }

        public string ModuleName
        {
            // Uses the runtime type name, so this returns "Settings" unless a subclass reports its
            // own name.
            get { return this.GetType().Name; }
        }

        public DesignerModuleInstanceType InstanceType
        {
            get
            {
                return DesignerModuleInstanceType.StandardMode;
            }
        }

        public DesignerModuleLayoutType LayoutType
        {
            get
            {
                return DesignerModuleLayoutType.ClientArea;
            }
        }

        public UserControl ClientInstance
        {
            get
            {
                // This is null until CreatingInstance has run, and null again after
                // DisposingInstance clears it.
                if (InstanceInfo.Instance == null) return null;
                return InstanceInfo.Instance;                
            }
        }

        public bool CanDispose
        {
            get { return true; }
        }

        public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            // These are static and shared by every method. CreateTreeItems and getKeywords
            // dereference Infrastructure and ModuleInstance, so calling them before this method
            // throws a NullReferenceException.
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;
        }

        public void CreateMenuItems(Quaretix.InShop.Designer.Modules.Menu.MenuItems menuItems)
        {
            //empty
        }

        public void CreateTreeItems(Quaretix.InShop.Designer.Modules.Menu.TreeItems treeItems)
        {
            //Komunikace se serverem
            string key = "SettingsModule.AgendTreeItem.Communication";
            // Each entry takes its tooltip from key + ".ToolTip" and its keywords from key +
            // ".Keywords" (built by getKeywords), while its caption comes from a numeric string
            // ID.
            string toolTip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
            string[] keywords = getKeywords(key);
            // Items are owned by the ID of the module instance passed to InitInfrastructure, not
            // by this class's GUID. Their own IDs rise by 10, from 900100 to 900160.
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 900100, 990, 100, InstanceInfo.Infrastructure.LanguageManager.GetString(1164), toolTip, keywords, Properties.Resources.komunikace_se_serverem_strom));
            //Nastavení datových výměn
            key = "SettingsModule.AgendTreeItem.Dataexchange";
            toolTip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
            keywords = getKeywords(key);
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 900110, 990, 200, InstanceInfo.Infrastructure.LanguageManager.GetString(1531), toolTip, keywords, Properties.Resources.nastaveni_datove_vymeny_strom));

            //Obecnéí nastavení
            key = "SettingsModule.AgendTreeItem.OrderSetting";
            toolTip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
            keywords = getKeywords(key);
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 900120, 600000300, 3000, InstanceInfo.Infrastructure.LanguageManager.GetString(2232), toolTip, keywords, Properties.Resources.cislovani_objednavek_strom));

            //Pravidla výpočtu cen
            key = "SettingsModule.AgendTreeItem.PriceRounding";
            toolTip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
            keywords = getKeywords(key);
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 900130, 10002, 3000, InstanceInfo.Infrastructure.LanguageManager.GetString(2233), toolTip, keywords, Properties.Resources.pravidla_vypoctu_cen_strom));

            //SEO
            key = "SettingsModule.AgendTreeItem.SEO";
            toolTip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
            keywords = getKeywords(key);
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 900140, 100001, 60, InstanceInfo.Infrastructure.LanguageManager.GetString(2055), toolTip, keywords, Properties.Resources.seo_strom));

            //elektronický podpis
            key = "SettingsModule.AgendTreeItem.ESSetting";
            toolTip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
            keywords = getKeywords(key);
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID,900150 , 2000, 50010, InstanceInfo.Infrastructure.LanguageManager.GetString(2142), toolTip, keywords, Properties.Resources.settings2));

            //Správa chyb (adresy zpráv plánovače)
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 900160, 2000, 50020, InstanceInfo.Infrastructure.LanguageManager.GetString("ScheduledTasks", "SchedulerErrorSettings.Caption"),
                InstanceInfo.Infrastructure.LanguageManager.GetString("ScheduledTasks", "EmailRecipientsForm.WindowCaption"), Properties.Resources.settings2));
        }

        /// <summary>
        /// Vyparsuje klíčová slova
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private string[] getKeywords(string key)
        {
            // The check ignores case, so a key that already contains "keywords" in any case is
            // used unchanged. For "SettingsModule.AgendTreeItem.SEO", a dot and then "Keywords"
            // are appended, giving "SettingsModule.AgendTreeItem.SEO.Keywords".
            if (!key.ToLower().Contains("keywords"))
            {
                if (!key.EndsWith(".")) key += ".";
                key += "Keywords";
            }

            string keywords = InstanceInfo.Infrastructure.LanguageManager.GetString(key);
            if (!string.IsNullOrEmpty(keywords))
            {
                // Comma-space and bare commas become semicolons, so all three separators split
                // alike. For example, "seo, meta,title;url" becomes "seo;meta;title;url" and
                // yields four items. Spaces after semicolons are kept.
                keywords = keywords.Replace(", ", ";").Replace(',', ';');
                return keywords.Split(';');
            }
            // A missing or empty translation gives null rather than an empty array, and that null
            // is passed on to TreeItemInfo.
            return null;
        }

        public void CreateToolBars(Quaretix.InShop.Designer.Modules.Menu.ToolBars toolBars)
        {
            //nemá
        }

        public bool CreatingInstance()
        {
            // The control is created lazily and reused by later calls, so its state lasts until
            // DisposingInstance.
            if (InstanceInfo.Instance == null) InstanceInfo.Instance = new ModuleControl();
            return true;
        }

        public bool Show(ScrollableControl clientArea)
        {
            // This expects CreatingInstance to have run, because a null Instance throws here.
            // Settings are reloaded every time the module is shown.
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            InstanceInfo.Instance.LoadSettings();
            return true;
        }

        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                // The lock is taken on the control object itself. Saving comes before Dispose so
                // the control is still alive while it writes. Clearing the field afterwards makes
                // the next CreatingInstance build a new control.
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
            try
            {                

                // A control that implements ISettingsInterface reloads through the interface.
                // Otherwise the second branch, whose "is object" test holds for any non-null
                // instance, calls ModuleControl's own LoadSettings. Other method names do nothing
                // here.
                if (methodName == "RefreshData" && InstanceInfo.Instance != null && InstanceInfo.Instance is ISettingsInterface)
                {
                    ((ISettingsInterface)InstanceInfo.Instance).LoadSettings();
                }
                else if (methodName == "RefreshData" && InstanceInfo.Instance != null && InstanceInfo.Instance is object)
                {
                    InstanceInfo.Instance.LoadSettings();
                }
            }
            catch (Exception e)
            {
                // Reload exceptions are logged and not rethrown, so the forwarding below still
                // runs.
                ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
            }

            // Every call, RefreshData included, ends up in a new MethodInvoker, and its return
            // value becomes this method's result.
            MethodInvoker mi = new MethodInvoker();
            return mi.InvokeMethod(methodName, parameters);
        }
        #endregion
    }
}
