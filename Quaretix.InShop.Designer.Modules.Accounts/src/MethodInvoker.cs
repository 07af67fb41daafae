/*
 * Handles calls that other modules make into the accounts module. It opens one account in a modal
 * edit form, opens the codebook of accounts for a given account group, and sets the shared module
 * instance's active role when a content-tree node is selected. The menu and dock-panel handlers do
 * nothing.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules
{
    public class MethodInvoker : Actions.ModuleMethodInvoker
    {
        #region Interface IModuleMenuInvoker Members
        public void OnMenuItemClick(MenuItemInfo menuItemInfo)
        {
        }
        #endregion

        #region Interface IInterModulesMethodInvoker Members

        public void ShowAccount(Account Account)
        {
            // The form has no owning codebook. Its data is a manually filled collection that holds
            // only this account, so the editor works on that single item.
            MasterEditForm f = new MasterEditForm(typeof(AccountsModuleControl).Name,
                                                 InstanceInfo.Infrastructure,
                                                 InstanceInfo.Infrastructure.InterModuleMethodInvoker, EditorModes.Edit);
            f.Codebook = null;
            BasicCollection collection = InstanceInfo.Infrastructure.BusinessCore.GetEmptyCollection(typeof(AccountCollection));
            collection.ManuallyFilled = true; 
            collection.Add(Account);
            f.DataCollection = new SortedCollection(collection);
            f.ClientUserControl = (UserControl)Activator.CreateInstance( AccountsModuleControl.CLIENT_USER_CONTROL_TYPE );
            ((IMasterEditControl)f.ClientUserControl).ActualItem = Account;
            f.ShowDialog();
        }

        /// <summary>
        /// Shows the accounts of a customer group in a modal codebook (the group card's button), where
        /// customers are put into the group and taken out of it.
        /// </summary>
        public void ShowAccountsInAccountGroup(AccountGroup accountGroup)
        {
            // The group has to be assigned before ShowCodebook, because the codebook's data and
            // captions are built from it.
            AccountsInAccountGroupCodebook codebook = new AccountsInAccountGroupCodebook();
            codebook.AccountGroup = accountGroup;
            CodebookHelper.ShowCodebook(codebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker);
        }


        #region IModuleDocuments Members

        public void ContentTreeNodeSelected(TreeItemInfo selectedTreeItemInfo)
        {
            // Item 1003 selects merchants and 1004 selects partners. Any other ID selects
            // customers and also hides built-in accounts. Only that default branch sets
            // ShowBuiltIn, so choosing 1003 or 1004 keeps the earlier value.
            switch (selectedTreeItemInfo.ItemID)
            {
                default:

                    InstanceInfo.Instance.ActiveEnumRole = EnumRole.CUSTOMER;
                    InstanceInfo.Instance.ShowBuiltIn = false;
                    break;
                case 1003:

                    InstanceInfo.Instance.ActiveEnumRole = EnumRole.MERCHANT;
                    break;
                    
                case 1004:
                    InstanceInfo.Instance.ActiveEnumRole = EnumRole.PARTNER;
                    break;
            }
        }

        public void OnDockPanelShow(DockPanelInfo dpi)
        {
            //nothing
        }

        public void OnDockPanelHide(DockPanelInfo dpi)
        {
            //nothing
        }

        public void OnDockPanelClosed(DockPanelInfo dpi)
        {
            //nothing
        }

        public void OnDockPanelReopened(DockPanelInfo dpi)
        {
            //nothing
        }

        public void OnDockPanelPinnedUp(DockPanelInfo dpi)
        {
            //nothing
        }
        #endregion
        #endregion
    }
}
