using System;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
    /// <summary>
    /// Registers the configuration-parameters tree item and owns the single view kept in
    /// InstanceInfo.Instance. That view is created in CreatingInstance, shown in Show and released
    /// in DisposingInstance.
    /// </summary>
    public class LayoutModuleTagProperties : IDesignerModule
    {
        #region IDesignerModule Members

        /// <summary>
        /// Unikátni ID pro modul, měla by zde být uvedena hodnota z atributu DesignerPlugin-ModuleUniqueID v app.config
        /// </summary>
        public Guid ModuleUniqueID
        {
            // This value must stay fixed. It is also the key of the tree item added in
            // CreateTreeItems, through ModuleInstance.ModuleUniqueID.
            get { return new Guid("{44F601FF-0086-4025-BF10-96305F1D8D6F}"); }
        }

        /// <summary>
        /// Jméno modulu, je použito pro if-def-else-endif syntaxi v Translations.ResX
        /// </summary>
        public string ModuleName
        {
            // Taken from the class name, so renaming the class changes the name used in
            // Translations.ResX.
            get { return this.GetType().Name; }
        }

        /// <summary>
        /// Definuje, zdalipak se tento modul může vyskytnout na více záložkách
        /// </summary>
        public DesignerModuleInstanceType InstanceType
        {
            get { return DesignerModuleInstanceType.SingleMode; }
        }

        /// <summary>
        /// Definuje, zdali má zabrat celou klientskou oblast stromu v aplikaci, nebo jen její část
        /// </summary>
        
        public DesignerModuleLayoutType LayoutType
        {
            get { return DesignerModuleLayoutType.ClientArea; }
        }

        /// <summary>
        /// Vrací instanci ovládacího prvku implementující rozhraní System.Windows.Forms.UserControl
        /// </summary>
        public System.Windows.Forms.UserControl ClientInstance
        {
            get 
            {
                if (InstanceInfo.Instance != null)
                    return InstanceInfo.Instance;
                return null;
            }
        }

        /// <summary>
        /// Vrací hodnotu, zdalipak může dojít ke zrušení instance
        /// </summary>
        public bool CanDispose
        {
            get { return true; }
        }

        /// <summary>
        /// Metoda pro inicializaci modulu a infrastruktury aplikace
        /// </summary>
        /// <param name="infrastructure">Infrastruktura aplikace</param>
        /// <param name="moduleInstance">Instance inicializovaného modulu</param>
        /// <param name="invoker">Instance invokeru</param>
        public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            // These are static and shared by the whole module. CreateTreeItems reads
            // Infrastructure and ModuleInstance, so this must run first.
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;
        }

        /// <summary>
        /// Volá se před metodou CreatingInstance, metoda je zde určena pro přidání modulu do existujícího
        /// menu aplikace.
        /// </summary>
        /// <param name="menuItems">Instance kolekce položek menu, kterou modul využívá</param>
        public void CreateMenuItems(MenuItems menuItems)
        {

        }

        /// <summary>
        /// Volá se před metodou CreatingInstance, metoda je zde určena pro přidání modulu do existujícího
        /// stromu aplikace.
        /// </summary>
        /// <param name="treeItems">Instance kolekce položek stromu, kterou modul využívá</param>
        public void CreateTreeItems(TreeItems treeItems)
        {
            string toolTip = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModule.AgendTreeItem.ConfigParameters.ToolTip");
            string Keywords = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModule.AgendTreeItem.ConfigParameters.Keywords");
            string[] arrKeywords = null;
            if (!String.IsNullOrEmpty(Keywords))
            {
                // Both ", " and "," become ";". For example, "a, b,c" splits into "a", "b" and
                // "c". Other spaces are kept, so "a ,b" yields "a " and "b", and ",," yields an
                // empty entry. With no keywords text, arrKeywords stays null.
                string _keywords = Keywords.Replace(", ", ";").Replace(',', ';');
                arrKeywords = _keywords.Split(';');
            }

            // The caption is fetched by numeric resource id; the tooltip and keywords are fetched
            // by key.
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID,
                                                                  600100200, 600, 200,
                                                                            InstanceInfo.Infrastructure.LanguageManager.GetString(1135),
                                                                           toolTip, arrKeywords, Designer.Modules.LayoutModule.TagProperties.Properties.Resources.konfiguracni_parametry
                                                                            ));
        }

        /// <summary>
        /// Volá se před metodou CreatingInstance, metoda je zde určena pro přidání modulu do existujícího
        /// panelu nástrojů aplikace. Slouží především pro přidání tlačítek, potažmo poduzli.
        /// </summary>
        /// <param name="toolBars">Instance kolekce položek panelu nástrojů, které modul využívá</param>
        public void CreateToolBars(ToolBars toolBars)
        {

        }

        /// <summary>
        /// Metoda pro vytvoření a inicializaci instance ovládacího prvku
        /// </summary>
        public bool CreatingInstance()
        {
            // The existing view is reused, so repeated calls never create a second one. This
            // matches the singleton instance type.
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();

            return true;
        }

        /// <summary>
        /// Metoda pro vykreslení modulu
        /// </summary>
        /// <param name="clientArea">Odkaz na posuvný panel v levé části aplikace</param>
        /// <returns>Návratová hodnota, která udává, zdalipak bud akce proběhla v pořádku</returns>
        public bool Show(System.Windows.Forms.ScrollableControl clientArea)
        {
            // Requires CreatingInstance to have run first, because Instance is used here without a
            // null check.
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            // Settings are loaded on every Show and saved only in DisposingInstance.
            InstanceInfo.Instance.LoadSettings();

            return true;
        }

        /// <summary>
        /// Uvolnění instance ovládacího prvku, které probíhá v tom případě, že není potřeba
        /// ovládací prvek zobrazovat
        /// </summary>
        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                lock(InstanceInfo.Instance)
                {
                    // Settings are saved before Dispose, while the control still holds its state.
                    InstanceInfo.Instance.SaveSettings();
                    InstanceInfo.Instance.Dispose();
                    // Cleared so the next CreatingInstance builds a new view, and so Refresh and
                    // ClientInstance see no view.
                    InstanceInfo.Instance = null;
                }
            }

            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // A fresh invoker per call; see MethodInvoker.
            MethodInvoker methodInvoker = new MethodInvoker();
            return methodInvoker.InvokeMethod(methodName, parameters);
        }
        #endregion
    }
}
