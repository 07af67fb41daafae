/*
 * Lists one account's orders in the orders codebook, titling both windows with localized text 2405
 * formatted with the account's username.
 */
using System;
using System.Text;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules.Orders
{
  [BaseClassType(typeof(OrdersCodebook))]
  public class AccountOrders : OrdersCodebook
  {
    #region Chlupy navic

    Account account = null;
    public Account Account
    {
      get { return account; }
      set { account = value; }
    }


    /// <summary>
    /// Account must be set before this or either caption is read. The first call wraps the
    /// account's orders in a SortedCollection; later calls refresh those orders and assign the
    /// existing collection back to the property.
    /// </summary>
    public override void PrepareData()
    {
      if (DataCollection == null)
        DataCollection = new SortedCollection(account.Orders);
      else
      {
        account.Orders.Refresh();
        DataCollection = DataCollection;
      }
    }

    public override string ModalWindowCaption
    {
      get
      {
        return String.Format(
          Infrastructure.LanguageManager.GetString( 2405), account.Username);
      }
    }

    public override string WindowCaption
    {
      get
      {
        return String.Format(
          Infrastructure.LanguageManager.GetString(2405), account.Username);
      }
    }
    #endregion
  }
}
