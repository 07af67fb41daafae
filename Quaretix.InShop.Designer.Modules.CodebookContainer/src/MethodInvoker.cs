#region

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;

#endregion

namespace Quaretix.InShop.Designer.Modules {
    public class MethodInvoker : ModuleMethodInvoker {
        #region Implementation of IDesignerModule

        #region Menu

        /// <summary>
        /// Event thrown when a content tree node is selected
        /// </summary>
        /// <param name="treeItemInfo">Selected node</param>
        public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo) {
            // Maps navigation node IDs to codebook editors. Some editors have two IDs. Any ID not
            // listed here opens the languages editor.
            switch (treeItemInfo.ItemID) {
                // Both of these IDs open the price lists editor.
                case 500000100:
                case 500000:
                    InstanceInfo.Instance.ShowPriceListsCodebook();
                    break;
                case 600000200:
                    InstanceInfo.Instance.ShowDeliveryMethodsCodebook();
                    break;
                case 600000100:
                    InstanceInfo.Instance.ShowPaymentsCodebook();
                    break;

                case 2001:
                    InstanceInfo.Instance.ShowLanguagesCodebook();
                    break;
                case 2002:
                    InstanceInfo.Instance.ShowCountriesCodebook();
                    break;
                case 2003:
                    InstanceInfo.Instance.ShowCurrenciesCodebook();
                    break;
                case 2004:
                    InstanceInfo.Instance.ShowSuppliersCodebook();
                    break;
                case 2005:
                    InstanceInfo.Instance.ShowManufacturersCodebook();
                    break;
                case 2007:
                    InstanceInfo.Instance.ShowVATRatesCodebook();
                    break;
                case 2008:
                    InstanceInfo.Instance.ShowAccountGroupsCodebook();
                    break;
                // This ID and the next one both open the property groups editor.
                case 111005:
                    InstanceInfo.Instance.ShowPropertyGroupsCodebook();
                    break;
                case 111005100:
                    InstanceInfo.Instance.ShowPropertyGroupsCodebook();
                    break;
                case 111005200:
                    InstanceInfo.Instance.ShowPropertiesCodebook();
                    break;
                case 200001:
                    InstanceInfo.Instance.ShowComponentGroupsCodebook();
                    break;
                default:
                    InstanceInfo.Instance.ShowLanguagesCodebook();
                    break;
            }
        }

        #endregion

        /// <summary>
        /// method refreshes all codebooks when the module is visible, otherwise marks the refresh as required
        /// 
        /// </summary>
        public void LazyRefresh() {
            // While the module is hidden, no codebook is reloaded here. Only RefreshRequired is
            // set, so the reload of every codebook can wait until later.
            if (InstanceInfo.Instance == null) return;
            if (InstanceInfo.Instance.Visible) InstanceInfo.Instance.RefreshAllCodebooks();
            else InstanceInfo.Instance.RefreshRequired = true;
        }

        #region Menu

        /// <summary>
        /// Event thrown when a menu item got selected
        /// </summary>
        /// <param name="menuItemInfo">Selected menu item</param>
        public void OnMenuItemClick(MenuItemInfo menuItemInfo) {
        }

        #endregion

        #region Dock Panels

        /// <summary>
        /// Event thrown when a module dock panel required to be displayed
        /// </summary>
        /// <param name="dpi"></param>
        public void OnDockPanelShow(DockPanelInfo dpi) {
        }

        /// <summary>
        /// Event thrown when a module dock panel required to be hidden
        /// </summary>
        /// <param name="dpi"></param>
        public void OnDockPanelHide(DockPanelInfo dpi) {
        }

        /// <summary>
        /// Event thrown when a module dock panel closed
        /// </summary>
        /// <param name="dpi"></param>
        public void OnDockPanelClosed(DockPanelInfo dpi) {
        }

        /// <summary>
        /// Event thrown when a module dock panel reopened
        /// </summary>
        /// <param name="dpi"></param>
        public void OnDockPanelReopened(DockPanelInfo dpi) {
        }

        /// <summary>
        /// Event thrown when a module dock panel pinned up
        /// </summary>
        /// <param name="dpi"></param>
        public void OnDockPanelPinnedUp(DockPanelInfo dpi) {
        }

        #endregion

        /// <summary>
        /// Passes the changed active language to the active codebook
        /// </summary>
        /// <param name="language"></param>
        public void ActiveLanguageChanged(Language language) {
            // Instance is null until the module control exists, and a change made before then is
            // dropped.
            if (InstanceInfo.Instance != null) {
                InstanceInfo.Instance.ActiveCodebook.ActiveLanguageChanged(InstanceInfo.Infrastructure.ActiveLanguage);
            }
        }

        /// <summary>
        /// Passes the changed default currency to the active codebook
        /// </summary>
        public void DefaultCurrencyChanged() {
            // As with the language, a currency change is ignored while Instance is null.
            if (InstanceInfo.Instance != null) {
                InstanceInfo.Instance.ActiveCodebook.DefaultCurrencyChanged(InstanceInfo.Infrastructure.DefaultCurrency);
            }
        }

        /// <summary>
        /// Refreshes grid of the active codebook
        /// </summary>
        public void Refresh() {
            // Only the active codebook's grid is reloaded here, unlike LazyRefresh, which reloads
            // every codebook. Before a codebook has been shown there is none to reload.
            if (InstanceInfo.Instance != null && InstanceInfo.Instance.ActiveCodebook != null) {
                InstanceInfo.Instance.ActiveCodebook.RefreshGrid();
            }
        }

        /// <summary>
        /// Refreshes the listed codebooks
        /// </summary>
        /// <param name="codebooks">Codebook names separated by ',' or ';'</param>
        public void Refresh(string codebooks) {
            if (InstanceInfo.Instance != null) {
                // ';' is turned into ',' so both separators split the same way. Each name is
                // trimmed, so "Languages; Countries" gives "Languages" and "Countries". A trailing
                // or doubled separator still passes an empty name on. A null list throws before
                // anything is refreshed.
                string[] names = codebooks.Replace(';', ',').Split(new[] { ',' });
                foreach (string name in names) {
                    InstanceInfo.Instance.RefreshCodebook(name.Trim());
                }
            }
        }

        #endregion
    }
}
