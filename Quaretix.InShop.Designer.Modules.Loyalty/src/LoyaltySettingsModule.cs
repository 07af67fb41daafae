/*
 * Registers the loyalty-accounts agenda in the designer tree, hosts its settings control and
 * supplies loyalty edit tabs for products and orders. It also offers a points-price calculation
 * that other modules reach through InvokeMethod. Apart from the cached setting, all instance state
 * lives in the static InstanceInfo. InitInfrastructure must therefore run first, because the tree
 * item texts and the price calculation read the infrastructure stored there. CreatingInstance
 * builds the one ModuleControl that Show docks and that DisposingInstance saves, disposes and
 * clears. GetProductPriceInPoints loads the setting lazily, and Refresh drops it so the next call
 * reloads it.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Loyalty;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Loyalty
{
    /// <summary>
    /// Modul věrnostních účtů: položka "Věrnostní účty" ve stromu, která zobrazí nastavení (ModuleControl),
    /// a záložky věrnostního programu v editoru produktu a objednávky.
    /// </summary>
    public class LoyaltySettingsModule : IDesignerModule, IIntegratedModule
    {
        /// <summary>
        /// Nastavení, podle nějž se počítají ceny v bodech pro ostatní moduly; Refresh je po uložení načte znovu.
        /// </summary>
        private LoyaltySetting setting;

        /// <summary>
        /// A fixed GUID, so the module keeps the same identity on every run; CreateTreeItems uses
        /// it to tag its tree item.
        /// </summary>
        public Guid ModuleUniqueID
        {
            get { return new Guid("{9A4E6C13-2B7F-4D58-A6E0-3F1C8B75D294}"); }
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
            // These static values are shared by every member that goes through InstanceInfo,
            // including CreateTreeItems and GetProductPriceInPoints.
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;
        }

        public void CreateMenuItems(MenuItems menuItems)
        {
        }

        public void CreateTreeItems(TreeItems treeItems)
        {
            string toolTip = InstanceInfo.Infrastructure.LanguageManager.GetString("LoyaltySettingsModule.AgendTreeItem1.ToolTip");
            string keywords = InstanceInfo.Infrastructure.LanguageManager.GetString("LoyaltySettingsModule.Keywords");
            // Stays null when the keyword text is null or empty, and the tree item then gets no
            // keywords.
            string[] arrKeywords = null;
            // Both ", " and "," become ";" before splitting, e.g. "points, club,card" becomes
            // "points;club;card" and gives three keywords; a space before a comma is kept, so "a
            // ,b" yields "a " and "b".
            if (!String.IsNullOrEmpty(keywords))
                arrKeywords = keywords.Replace(", ", ";").Replace(',', ';').Split(';');

            treeItems.Items.Add(new TreeItemInfo(ModuleUniqueID, 21160, 100001, 78,
                InstanceInfo.Infrastructure.LanguageManager.GetString("LoyaltySettingsModule.AgendTreeItem1.Text"), toolTip, arrKeywords,
                Properties.Resources.clubcard_gif_32x32));
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            // Reuses an existing control, so repeated calls keep one ModuleControl. Show relies on
            // this having run, since it dereferences Instance without a null check.
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();
            return true;
        }

        public bool Show(ScrollableControl clientArea)
        {
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            return true;
        }

        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                // Saves the control's settings (passing false) while the control still exists,
                // then disposes it and clears Instance so the next CreatingInstance builds a fresh
                // one.
                InstanceInfo.Instance.SaveSettings(false);
                InstanceInfo.Instance.Dispose();
                InstanceInfo.Instance = null;
            }
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // Matching is case-insensitive and needs exactly one argument. An argument that is not
            // a Product becomes null through the as cast and yields null, as does any other method
            // name.
            if (string.Compare(methodName, "GetProductPriceInPoints", true) == 0 && parameters.Length == 1)
                return GetProductPriceInPoints(parameters[0] as Product);
            return null;
        }

        /// <summary>
        /// Po uložení nastavení: ceny v bodech se dále počítají podle uloženého nastavení.
        /// </summary>
        public void Refresh()
        {
            // Only the cache is cleared; the next GetProductPriceInPoints call constructs a new
            // LoyaltySetting from the business core.
            setting = null;
        }

        /// <summary>
        /// Cena produktu v bodech vypočtená z jeho koncové ceny podle nastavení utrácení bodů;
        /// null, nelze-li produkt za body koupit nebo nemá cenu.
        /// </summary>
        public object GetProductPriceInPoints(Product product)
        {
            if (product == null)
                return null;
            // Lazy load: the setting is built once and reused for every product until Refresh
            // clears it.
            if (setting == null)
                setting = new LoyaltySetting(InstanceInfo.Infrastructure.BusinessCore);
            BuyingForPointsSetting buying = setting.BuyingForPointsSetting;
            // All three gates must pass: the module, buying for points, and the product's own
            // eligibility. If any one fails, the result is null rather than a price.
            if (!setting.ModuleEnabled || !buying.Enabled || !buying.getCanBuyProduct(product))
                return null;
            // FromPriceWithVat picks which end price is converted. For example, with the flag set,
            // a product priced 121 with VAT and 100 without is converted from 121.
            double price = buying.FromPriceWithVat ? product.EndPriceValueWithVat : product.EndPriceValue;
            // int.MinValue marks a product without a price, and such a product gets null instead
            // of a converted number.
            if (price == int.MinValue)
                return null;
            return buying.getPriceInPointsForPrice(price);
        }

        /// <summary>
        /// Záložka věrnostního programu pro editor produktu a objednávky.
        /// </summary>
        public IIntegrableEditControl getItemEditorTab(Type ItemType, string context)
        {
            // IsAssignableFrom also matches subclasses. Product is tested before Order, and any
            // other type gets null, meaning no loyalty tab.
            if (typeof(Product).IsAssignableFrom(ItemType))
                return new LoyaltyProductEditTab();
            if (typeof(Order).IsAssignableFrom(ItemType))
                return new LoyaltyOrderEditTab();
            return null;
        }
    }
}
