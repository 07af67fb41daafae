/*
 * Holds the components selected for one product and supplies the subqueries its items share.
 * GetPrices, GetComponentsOfProductInDiscount and GetProductsInDiscount each return one query for
 * the whole collection, keyed by a ComponentOfProduct column, so each SelectedComponent finds its
 * rows by collection index instead of querying alone. The discount queries are built once. The
 * price query is stored only when it comes from the owning SelectedProductCollection, and it is
 * fetched again when the currency ID changes. The find methods cast every item to
 * SelectedComponent.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
  public class SelectedComponentCollection : BasicCollection , IComponentCollection
  {
    /// <summary>
    /// Stored price query and the IDCurrency it was fetched for. int.MinValue means nothing is
    /// stored yet.
    /// </summary>
    private SubQueryPageCollection _QueryPrices = null;
    private int _QueryPricesIDCurrency = int.MinValue;

    public SelectedComponentCollection(BusinessCore inpBussinessCore, string Name)
      : base(inpBussinessCore, Name)
    {
    }

    public SelectedComponentCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner)
      : base(inpBussinessCore, Name, Owner)
    {
    }

    /// <summary>
    /// Vrací položku dané komponenty kolekce na zadaném indexu
    /// </summary>
    public ICompItemForPriceCalc this[int Index]
    {
      // Items come back through the price-calculation interface, so callers that need
      // SelectedComponent members must cast them.
      get { return (ICompItemForPriceCalc)this.GetObject(Index); }
    }

    /// <summary>
    /// Musí být, kvůli vytvoření kopie aktuální kolekce
    /// </summary>
    /// <param name="ParentCollection"></param>
    public SelectedComponentCollection(BasicCollection ParentCollection)
      : base(ParentCollection)
    {
    }

    public SelectedComponentCollection(BusinessCore inpBussinessCore, ObjectAttributesList objAttrs)
      : base(inpBussinessCore, objAttrs)
    {

    }

    private SubQueryPageCollection _QueryCompsInDiscounts = null;
    private SubQueryPageCollection _QueryProdsInDiscounts = null;
    /// <summary>
    /// Reuses the cached query only for selected components in the same currency; otherwise a
    /// fresh query is built and returned without being stored.
    /// </summary>
    public SubQueryPageCollection GetPrices(Currency inSelectedCurrency,bool isSelectedComponent)
    {
      // inSelectedCurrency must be non-null, because its IDCurrency is read on every path. With
      // default props, a selected call in currency 1 stores the query, a repeat call in currency 1
      // returns it unchanged, and a call in currency 2 fetches and stores a new one.
      if ( (this._QueryPrices == null) || (!isSelectedComponent) || (this._QueryPricesIDCurrency != inSelectedCurrency.IDCurrency) )
      {
        // Only a selected component whose owner sits in a SelectedProductCollection with
        // WithDefaultProps takes the query prepared for the whole product collection.
        if ( (this.ParentObject != null) && (this.ParentObject.ParentCollection is SelectedProductCollection) && (((SelectedProductCollection)this.ParentObject.ParentCollection).WithDefaultProps) && isSelectedComponent)
        {
            this._QueryPrices = ((SelectedProductCollection)this.ParentObject.ParentCollection).GetComponentPrices(inSelectedCurrency);
            this._QueryPricesIDCurrency = inSelectedCurrency.IDCurrency;
        }
        else 
        { 
        
          // Otherwise a price query over ComponentPriceBasicCollection is built and matched to
          // items by ComponentOfProduct.IDProduct. It is filtered to the default price list, the
          // requested currency and the default currency, and the BasicPriceType field is added.
          SubQueryPageCollection QueryPrices = new Quaretix.InShop.BusinessLayer.SubQueryPageCollection(this, typeof(ComponentPriceBasicCollection), string.Empty);
      
          QueryPrices.InPropertyIndex = "ComponentOfProduct.IDProduct";

          WhereFilterValue NewFilterValue = QueryPrices.DynamicSql.FilterRoot.AddFilterValue(this._BusinessCore.Config.GetConstraint("IDDefaultPriceList"));
          NewFilterValue.CompareOperator = EnumCompareOperator.ISEQUAL;
          NewFilterValue.Value = this._BusinessCore.PriceModule.IDDefaultPriceList;
          NewFilterValue = QueryPrices.DynamicSql.FilterRoot.AddFilterValue(this._BusinessCore.Config.GetConstraint("IDSelectedCurrency"));
          NewFilterValue.CompareOperator = EnumCompareOperator.ISEQUAL;
          NewFilterValue.Value = inSelectedCurrency.IDCurrency;
          NewFilterValue = QueryPrices.DynamicSql.FilterRoot.AddFilterValue(this._BusinessCore.Config.GetConstraint("IDDefaultCurrency"));
          NewFilterValue.CompareOperator = EnumCompareOperator.ISEQUAL;
          NewFilterValue.Value = this._BusinessCore.PriceModule.DefaultCurrency.IDCurrency;
          QueryPrices.DynamicSql.SelectedFields.Add(this._BusinessCore.Config.GetConstraint("BasicPriceType"));

          return QueryPrices;
        };
      }
      return this._QueryPrices;
    }

    /// <summary>
    /// Built on the first call and reused. Rows are joined on intIDComponentOfProduct to each
    /// item's ComponentOfProduct.IDComponentOfProduct.
    /// </summary>
    public SubQueryPageCollection GetComponentsOfProductInDiscount()
    {
      if (this._QueryCompsInDiscounts == null)
      {
        this._QueryCompsInDiscounts = new Quaretix.InShop.BusinessLayer.SubQueryPageCollection(this, typeof(ComponentOfProductInDiscountCollection), string.Empty);
        this._QueryCompsInDiscounts.InPropertyIndex = "ComponentOfProduct.IDComponentOfProduct";
        this._QueryCompsInDiscounts.SqlColumn = "intIDComponentOfProduct";
      };
      return this._QueryCompsInDiscounts;
    }

    /// <summary>
    /// Follows the same pattern, matching intIDProduct to each item's ComponentOfProduct.IDProduct.
    /// </summary>
    public SubQueryPageCollection GetProductsInDiscount()
    {
        if (this._QueryProdsInDiscounts == null)
        {
            this._QueryProdsInDiscounts = new Quaretix.InShop.BusinessLayer.SubQueryPageCollection(this, typeof(ProductDiscountCollection), string.Empty);
            this._QueryProdsInDiscounts.SqlColumn = "intIDProduct";
            this._QueryProdsInDiscounts.InPropertyIndex = "ComponentOfProduct.IDProduct";
        };
        return this._QueryProdsInDiscounts;
    }

    /// <summary>
    /// Vrací True v případě, že kolekce obsahuje položku patřící do dané komponentu
    /// </summary>
    /// <param name="IDGroup">ID komponenty</param>
    /// <returns>True v případě nalezení položky, jinak False</returns>
    public bool FindByIDGroup(int IDGroup)
    {
      // Items without a Product or a ComponentGroupForProduct are skipped, and an empty collection
      // returns false.
      for (int i = 0; i < this.Count; i++)
      {
        if (this[i].Product != null)
        {
            if (((SelectedComponent)this[i]).ComponentGroupForProduct != null)
            {
                if (((SelectedComponent)this[i]).ComponentGroupForProduct.IDComponentGroup == IDGroup)
                    return true;
            }
        }
      }
      return false;
    }

    /// <summary>
    /// Vyhledá položku podle ID produktu
    /// </summary>
    /// <param name="IDProduct">ID produktu, podle kterého se hledá</param>
    /// <returns>Objekt první nalezené položky se zadanou hodnotou, jinak null</returns>
    public BaseBusinessObject FindByIDProduct(int IDProduct)
    {
      // Returns the first item with this IDProduct, so when IDs repeat, the later items are never
      // found.
      for (int i = 0; i < this.Count; i++)
      {
        if (((SelectedComponent)this[i]).IDProduct == IDProduct)
          return this[i] as BaseBusinessObject;
      };
      return null;
    }

  }

  /// <summary>
  /// Variant whose query adds only the RowNumber field as its basic condition. SelectedComponent's
  /// data constructor reads that value into IDSelectedItem.
  /// </summary>
  public class DefaultSelectedGroupComponentCollection : SelectedComponentCollection
  {
    public DefaultSelectedGroupComponentCollection(BusinessCore inpBussinessCore, string Name) : base(inpBussinessCore, Name) { }
    public DefaultSelectedGroupComponentCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner) : base(inpBussinessCore, Name, Owner) { }
    public DefaultSelectedGroupComponentCollection(BasicCollection ParentCollection) : base(ParentCollection) { }
    protected override void AddBasicConditions()
    {      
      this._DynamicSql.SelectedFields.Add(this._BusinessCore.Config.GetConstraint("RowNumber"));
    }
    /// <summary>
    /// Vrací položku dané komponenty kolekce na zadaném indexu
    /// </summary>
    public new SelectedComponent this[int Index]
    {
      // Hides the base indexer to return SelectedComponent directly, so every item in this
      // collection must be a SelectedComponent instance.
      get { return (SelectedComponent)this.GetObject(Index); }
    }

  }
}
