/*
 * Discount collections that filter, search and rank loaded discounts. The DiscountType,
 * DiscountTypeHigher, MinPrice and MaxPrice setters each add, update or remove a single constraint
 * on a filter tree, so the next load or view uses the new conditions. GetApplicableDiscount,
 * GetApplicableDiscounts and GetMaxApplicableDiscount search the loaded items in collection order,
 * using IsValidDiscount. The subclasses add sort keys to the SQL, a search for action or
 * customer-role discounts, or cart price filters.
 */
using System.Collections;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.Modules;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer {
  /// <summary>
  /// Adds no members of its own. Each constructor passes its arguments straight to
  /// DiscountForRightsHolderCollection.
  /// </summary>
  public class DiscountForRightsHolderCollectionForRH : DiscountForRightsHolderCollection {

    public DiscountForRightsHolderCollectionForRH(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
      : base(inpBussinessCore, inpName, Owner) {
    }
    public DiscountForRightsHolderCollectionForRH(BasicCollection inParentCollection) : base(inParentCollection) {
    }
  }



  /// <summary>
  /// Zaklad pro odvozene kolekce.
  /// </summary>
  public class DiscountCollection : BasicCollection
  {
    public DiscountCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) {}
    public DiscountCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) {}
    public DiscountCollection(BasicCollection inParentCollection) : base(inParentCollection) {}
    public DiscountCollection(BusinessCore inpBussinessCore, ObjectAttributesList objAttrs) : base(inpBussinessCore, objAttrs) {}

    /// <summary>
    /// Null means no type filter has been set through DiscountType.
    /// </summary>
    EnumDiscountType? _DiscountType = null;

    /// <summary>
    /// Nastavi nebo vrati, o jaky druh slevy se jedna.
    /// Pro nastaveni null se filtr na typ odebere.
    /// </summary>
    public EnumDiscountType? DiscountType {
      get {
        return _DiscountType;
      }
      set {
        // With null, any existing "DiscountType" ISEQUAL constraint is removed, and other
        // DiscountType constraints stay in place.
        if (value == null) { // remove filter
          WhereFilterValue wf = DynamicSql.FilterRoot.IsAppliedConstr("DiscountType", EnumCompareOperator.ISEQUAL);
          if (wf != null)
            DynamicSql.FilterRoot.RemoveFilterValue(wf);
        } else {
          // An existing ISEQUAL constraint is reused and only its value changes, so repeated sets
          // never stack up duplicate conditions.
          WhereFilterValue wf = DynamicSql.FilterRoot.IsAppliedConstr("DiscountType", EnumCompareOperator.ISEQUAL);
          if (wf != null)
            wf.Value = (int)value.Value;
          else {
            // Without an existing constraint, a new one is built from the configured
            // "DiscountType" constraint. The enum is stored as its int value.
            wf = DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("DiscountType"));
            wf.CompareOperator = EnumCompareOperator.ISEQUAL;
            wf.Value = (int)value.Value;
          }
          _DiscountType = value;
        }
      }
    }

    /// <summary>
    /// Nastavi/vrati vyssi hranici typu slevy.
    /// Ma smysl jen pro set.
    /// </summary>
    int _DiscountTypeHigher = int.MinValue;

    public int DiscountTypeHigher {
      get {
        return _DiscountTypeHigher;
      }
      set {
        // int.MinValue works as the "no filter" marker, and it is also the field's initial value.
        if (value == int.MinValue) { // remove filter
          // Looks only for the LESS constraint on DiscountType, so an ISEQUAL filter set through
          // DiscountType is left alone. For example, DiscountTypeHigher = 3 keeps only types below
          // 3.
          WhereFilterValue wf = DynamicSql.FilterRoot.IsAppliedConstr("DiscountType", EnumCompareOperator.LESS);
          if (wf != null)
            DynamicSql.FilterRoot.RemoveFilterValue(wf);
        } else {
          WhereFilterValue wf = DynamicSql.FilterRoot.IsAppliedConstr("DiscountType", EnumCompareOperator.LESS);
          if (wf != null)
            wf.Value = value;
          else {
            wf = DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("DiscountType"));
            wf.CompareOperator = EnumCompareOperator.LESS;
            wf.Value = value;
          }
          _DiscountTypeHigher = value;
        }
      }
    }

    override internal BaseModule Get_Module() {
      return _BusinessCore.MicroCore.Catalogue.Prices.Discount;
    }

    /// <summary>
    /// Hides the base indexer so callers get typed Discount items. The cast throws if the loaded
    /// object is not a Discount.
    /// </summary>
    new public Discount this[int index] {
      get {
        return (Discount)GetObject(index);
      }
    }

    /// <summary>
    /// Ziska slevu daneho typu pokud ma existovat a je stale
    /// platna. Pokud neexistuje, je null.
    /// </summary>
    public Discount GetApplicableDiscount(EnumDiscountType DiscountType) {
      // upravena funkce maxima pro specialni slevy
      if (DiscountType == EnumDiscountType.SPECIAL && _BusinessCore.PriceModule.SpecialDiscountWay == Modules.PriceModule.EnumSpecialDiscountWay.MAX) {
        // The MAX setting of the price module only changes the SPECIAL type. Every other type
        // falls through to the first-match loop.
        return GetMaxApplicableDiscount(DiscountType);
      }

      // Returns the first item in collection order whose type matches and which IsValidDiscount
      // accepts. The sort order of the SQL therefore decides which discount wins.
      for (int i = 0; i < Count; i++) {
        if (this[i].DiscountType == (int)DiscountType && this[i].IsValidDiscount()) {
          return this[i];
        }
      }
      return null;
    }

    /// <summary>
    /// Ziska kolekci slev daneho typu 
    /// </summary>
    public Discount[] GetApplicableDiscounts(EnumDiscountType DiscountType) {
      // Collects every valid discount of the type. With no match, the result is an empty array,
      // not null.
      ArrayList al = new ArrayList();
      for (int i = 0; i < Count; i++) {
        if (this[i].DiscountType == (int)DiscountType && this[i].IsValidDiscount())
          al.Add(this[i]);
      }

      return (Discount[])al.ToArray(typeof(Discount));
    }

    /// <summary>
    /// Keeps one best candidate per type. An absolute discount always beats a percentage one, and
    /// within the same kind the larger Value wins.
    /// </summary>
    public Discount GetMaxApplicableDiscount(EnumDiscountType DiscountType) {
      Discount maxDiscount = null;

      for (int i = 0; i < Count; i++) {
        if (this[i].DiscountType == (int)DiscountType && this[i].IsValidDiscount()) {
          // The first valid match becomes the starting candidate.
          if (maxDiscount == null)
            maxDiscount = this[i];
          else {
            // Example trace: percentage 10 is followed by absolute 50, which replaces it. A later
            // percentage 20 is skipped because the candidate is absolute. A later absolute 80 wins
            // because 80 > 50.
            if (maxDiscount.IsAbsolute && this[i].IsAbsolute) {
              if (this[i].Value > maxDiscount.Value)
                maxDiscount = this[i];
            } else if (this[i].IsAbsolute) //absolute towards percentage favors absolute
              maxDiscount = this[i];
            else if (!maxDiscount.IsAbsolute) {
              // Both candidates are percentages. Strict > means that on a tie the earlier item is
              // kept.
              if (this[i].Value > maxDiscount.Value)
                maxDiscount = this[i];
            }
          }
        }
      }

      return maxDiscount;
    }
  }

  public class ProductDiscountCollection : DiscountCollection {

    public ProductDiscountCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
      : base(inpBussinessCore, inpName, Owner) {
      // Adds four sort keys in this order to the dynamic SQL: level depth, rights holder type,
      // absolute flag, then value. The first-match searches see items in that order.
      _DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint("LevelDepth")));
      _DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint("RightsHolderType")));
      _DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint("IsAbsoluteDiscount")));
      _DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint("DiscountValue")));
    }

    public ProductDiscountCollection(BasicCollection inParentCollection) : base(inParentCollection) {}
    public ProductDiscountCollection(BusinessCore inpBussinessCore, ObjectAttributesList objAttrs) : base(inpBussinessCore, objAttrs) {}

    /// <summary>
    /// Returns the first ACTION discount in sort order. Unlike GetApplicableDiscount, it does not
    /// check IsValidDiscount.
    /// </summary>
    public Discount FindActionProductDiscount() {
      for (int i = 0; i < Count; i++) {
        if (this[i].DiscountType == (int)EnumDiscountType.ACTION)
          return this[i];
      }
      return null;
    }
  }

  public class LevelDiscountCollection : DiscountCollection {

    public LevelDiscountCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
      : base(inpBussinessCore, inpName, Owner) {
    }
    public LevelDiscountCollection(BasicCollection inParentCollection) : base(inParentCollection) { }
    public LevelDiscountCollection(BusinessCore inpBussinessCore, ObjectAttributesList objAttrs) : base(inpBussinessCore, objAttrs) { }

    /// <summary>
    /// Returns the first item of the given type that passes IsForCustomerRole. Validity is not
    /// checked here.
    /// </summary>
    public Discount FindCustomerRoleDiscount(EnumDiscountType DiscountType) {
      for (int i = 0; i < Count; i++) {
        if (this[i].DiscountType == (int)DiscountType && this[i].IsForCustomerRole())
          return this[i];
      }
      return null;
    }
  }

  /// <summary>
  /// Inherits the four sort keys only when it is built with the owner constructor, because only
  /// that constructor of ProductDiscountCollection adds them.
  /// </summary>
  public class ComponentDiscountCollection : ProductDiscountCollection {

    public ComponentDiscountCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
      : base(inpBussinessCore, inpName, Owner) { }
    public ComponentDiscountCollection(BasicCollection inParentCollection) : base(inParentCollection) { }
    public ComponentDiscountCollection(BusinessCore inpBussinessCore, ObjectAttributesList objAttrs) : base(inpBussinessCore, objAttrs) { }
  }

  public class DiscountCollectionForCart : DiscountCollection
  {
    /// <summary>
    /// Every constructor sets ClearFromCacheOnError, so each cart collection carries the flag
    /// whichever constructor is used.
    /// </summary>
    public DiscountCollectionForCart(BusinessCore inBusinessCore, string Name) : base(inBusinessCore, Name) { ClearFromCacheOnError = true; }
    public DiscountCollectionForCart(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { ClearFromCacheOnError = true; }
    public DiscountCollectionForCart(BasicCollection inParentCollection) : base(inParentCollection) { ClearFromCacheOnError = true; }
    /// <summary>
    /// A double field that uses int.MinValue as its "no filter" marker. The setters compare against
    /// that same value.
    /// </summary>
    double _MinPrice = int.MinValue;

    public double MinPrice {
      get {
        return _MinPrice;
      }
      set {
        if (value == int.MinValue) { // remove filter
          // The price constraints go on ViewFilter, not on DynamicSql as the type filters do.
          WhereFilterValue wf = ViewFilter.FilterRoot.IsAppliedConstr("MinPrice", EnumCompareOperator.HIGHEREQUAL);
          if (wf != null)
            ViewFilter.FilterRoot.RemoveFilterValue(wf);
        } else {
          // MinPrice filters with HIGHEREQUAL. For example, MinPrice = 100 keeps rows whose
          // MinPrice column is at least 100.
          WhereFilterValue wf = ViewFilter.FilterRoot.IsAppliedConstr("MinPrice", EnumCompareOperator.HIGHEREQUAL);
          if (wf != null)
            wf.Value = value;
          else {
            wf = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("MinPrice"));
            wf.CompareOperator = EnumCompareOperator.HIGHEREQUAL;
            wf.Value = value;
          }
          _MinPrice = value;
        }
      }
    }

    double _MaxPrice = int.MinValue;

    public double MaxPrice {
      get {
        return _MaxPrice;
      }
      set {
        if (value == int.MinValue) { // remove filter
          // MaxPrice filters with LESSEQUAL on the "MaxPrice" constraint. Setting int.MinValue
          // removes it.
          WhereFilterValue wf = ViewFilter.FilterRoot.IsAppliedConstr("MaxPrice", EnumCompareOperator.LESSEQUAL);
          if (wf != null)
            ViewFilter.FilterRoot.RemoveFilterValue(wf);
        } else {
          WhereFilterValue wf = ViewFilter.FilterRoot.IsAppliedConstr("MaxPrice", EnumCompareOperator.LESSEQUAL);
          if (wf != null)
            wf.Value = value;
          else {
            wf = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("MaxPrice"));
            wf.CompareOperator = EnumCompareOperator.LESSEQUAL;
            wf.Value = value;
          }
          _MaxPrice = value;
        }
      }
    }
  }
}
