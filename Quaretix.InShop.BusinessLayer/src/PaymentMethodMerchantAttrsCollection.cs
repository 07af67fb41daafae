/*
 * Holds a payment method's merchant attribute objects and finds them by position or by name.
 * Get_Module ties the base collection to the micro core's payment method module, and both indexers
 * cast GetObject results to PaymentMethodMerchantAttrs.
 */
using System;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer {
  /// <summary>
  /// Merchant attributes of a payment method
  /// </summary>
  public class PaymentMethodMerchantAttrsCollection : BasicCollection {

    #region .ctor
    public PaymentMethodMerchantAttrsCollection(BusinessCore inpBussinessCore, string inpName,
      BaseBusinessObject Owner)
      : base(inpBussinessCore, inpName, Owner) {
    }
    public PaymentMethodMerchantAttrsCollection(BasicCollection inParentCollection)
      : base(inParentCollection) {
    }
    #endregion

    override internal BaseModule Get_Module() {
      return base._BusinessCore.MicroCore.Orders.PaymentMethod;
    }

    #region Indexers
    /// <summary>
    /// Indexer, ktery vraci prvky kolekce bez kontroly na existenci
    /// </summary>
    public new PaymentMethodMerchantAttrs this[int index] {
      get {
        return (PaymentMethodMerchantAttrs)GetObject(index);
      }
    }
    /// <summary>
    /// Scans from index 0 and returns the first item whose name equals key once both are
    /// lowercased, so "Fee" finds "FEE"; returns null when nothing matches.
    /// </summary>
    public PaymentMethodMerchantAttrs this[string key] {
      get {
        for (int i = 0; i < Count ; i++) {
          if (this[i].Name.ToLower() == key.ToLower()) {
            return (PaymentMethodMerchantAttrs)GetObject(i);
          }
        }
        return null;
      }
    }
    #endregion
  }
}
