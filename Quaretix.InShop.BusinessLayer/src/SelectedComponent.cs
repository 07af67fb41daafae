/*
 * Represents one component chosen for a selected product and computes its price. The constructors
 * fill Count, the component link, the group and the product, either from given objects or from
 * mapped tables in ObjectData. RecalculatePrice drives the work: ComponentPrices calls back into
 * OnGetPriceCollection, which takes this item's rows from a price subquery shared by the parent
 * SelectedComponentCollection. The computed values, discounts and extra pay are then copied onto
 * the item and cached. Discount collections are built lazily and bound to the same parent's
 * subqueries, so one query serves all sibling items.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Modules.PriceModule;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
    public class SelectedComponent : SelectedProductPart , ICompItemForPriceCalc , ISubItemForPriceCalc
  {
    private SelectedComponentAttributes _Attributes = new SelectedComponentAttributes();
    protected override BaseAttributes Attributes
    {
      get { return this._Attributes; }
    }

    private ComponentOfProduct _ComponentOfProduct = null;
    public ComponentOfProduct ComponentOfProduct
    {
      get { return this._ComponentOfProduct; }
    }

    PricesForComponent _ComponentPrices = null;
    
    IItemForPriceCalc _SelectedProduct = null;
    public IItemForPriceCalc SelectedProduct
    {
      get { return this._SelectedProduct; }
      internal set { this._SelectedProduct = value; }
    }

    /// <summary>
    /// Returns null when no group is attached or when its ComponentGroup has no SelectedLangAttrs.
    /// The name is read only once language attributes exist.
    /// </summary>
    public string ComponentGroupName
    {
        get
        {
            string retval = null;
            if (this.ComponentGroupForProduct != null)
            {
                if (this.ComponentGroupForProduct.ComponentGroup.SelectedLangAttrs != null)
                    retval = this.ComponentGroupForProduct.ComponentGroup.Name;
            }

            return retval;
        }
    }

    ComponentGroupForProduct _ComponentGroupForProduct = null;
    public ComponentGroupForProduct ComponentGroupForProduct
    {
      get { return this._ComponentGroupForProduct; }
      internal set { this._ComponentGroupForProduct = value; }
    }

    /// <summary>
    /// int.MinValue stands for an unset amount, so Count falls back from the component's Amount to
    /// the group's DefaultAmount and then to 1. For example, an unset Amount with a null group
    /// gives 1, and an unset Amount with DefaultAmount 3 gives 3.
    /// </summary>
    public SelectedComponent(BusinessCore inBusinessCore, ComponentOfProduct inComponentOfProduct, int ID, ComponentGroupForProduct inComponentGroup) : base(inBusinessCore)
    {
      this._ComponentOfProduct = inComponentOfProduct;
      this.Count = this._ComponentOfProduct.Amount;
      if (this.Count == int.MinValue)
        if (inComponentGroup != null)
          this.Count = inComponentGroup.DefaultAmount;
      if (this.Count == int.MinValue)
        this.Count = 1;
      this._ComponentGroupForProduct = inComponentGroup;
      this._Product = this._ComponentOfProduct.Product;
      // The given ID becomes the primary key, separate from the component's own key.
      this.Attributes.SetPrimaryKey(ID);
    }

    /// <summary>
    /// Builds the item from mapped tables in ObjectData and starts it in the UNREAD save state. If
    /// there is no table for PropertyName, it throws ERecodSetDataMissing.
    /// </summary>
    public SelectedComponent(BusinessCore inBusinessCore, ObjectData Data, string PropertyName)
      : base(inBusinessCore)
    {
      this._SaveState = EnumSaveState.UNREAD;
      string PropPrefix = string.Empty;

      MappedTable tblData = Data.FindTable(PropertyName);
      if (tblData != null)
      {
        this._Prefix = tblData.Prefix;
        this._PropertyName = PropertyName;
        this._ObjectData = Data;
        // Child tables are looked up by dotted path. With prefix SC the component table is
        // SC.ComponentOfProduct; with an empty prefix it is just ComponentOfProduct.
        if (this._Prefix != string.Empty)
          PropPrefix = this._Prefix + ".";
        // IDSelectedItem comes from the RowNumber constraint value, the field that
        // DefaultSelectedGroupComponentCollection adds to its query.
        this._Attributes.IDSelectedItem = Convert.ToInt32(this.GetConstraintValue(this._BusinessCore.Config.GetConstraint("RowNumber")));
        PropPrefix += "ComponentOfProduct";
        tblData = Data.FindTable(PropPrefix);
        if (tblData != null)
        {
            this._ComponentOfProduct = new ComponentOfProduct(inBusinessCore, this._ObjectData, PropPrefix);
            this.Attributes.SetPrimaryKey(this._ComponentOfProduct.PrimaryKey);
            this._Product = this._ComponentOfProduct.Product;
        }

        // The prefix is rebuilt here because PropPrefix still ends with ComponentOfProduct.
        PropPrefix = string.Empty;
        if (this._Prefix != string.Empty)
            PropPrefix = this._Prefix + ".";
        PropPrefix += "ComponentGroupForProduct";
        // Without a ComponentGroupForProduct table the constructor throws ERecodSetDataMissing,
        // even after the component has been read.
        tblData = Data.FindTable(PropPrefix);
        if (tblData != null)
        {
            // Any exception while reading the group is caught and ignored, which leaves the group
            // unset. In this block the key and product are set again from the component.
            try
            {
                this._ComponentGroupForProduct = new ComponentGroupForProduct(inBusinessCore, this._ObjectData, PropPrefix);
                this.Attributes.SetPrimaryKey(this._ComponentOfProduct.PrimaryKey);
                this._Product = this._ComponentOfProduct.Product;
            }
            catch (Exception) 
            { 
            };
        }
        else throw new ERecodSetDataMissing("Product data missing");
      }
      else
        throw new ERecodSetDataMissing("SelectedProduct data missing");
    }

    public SelectedComponent(BusinessCore inBusinessCore)
      : base(inBusinessCore)
    {
    }

    /// <summary>
    /// Created on first read and subscribed to OnGetPriceCollection. When PricesForComponent needs
    /// price rows, it asks this item, which answers from the parent collection's shared query.
    /// </summary>
    public PricesForComponent ComponentPrices
    {
      get
      {
        if (this._ComponentPrices == null)
        {
          this._ComponentPrices = new PricesForComponent(this._BusinessCore, this);
          this._ComponentPrices.OnGetPriceCollection += this.OnGetPriceCollection;
        };
        return this._ComponentPrices;
      }
    }

    /// <summary>
    /// Cached price subquery and the currency it was built for. OnGetPriceCollection reuses them
    /// until the currency changes.
    /// </summary>
    SubQueryPageCollection queryColl = null;
    Currency queryCurrency = null;

    /// <summary>
    /// True when both refer to the same object (including both null), or when both are non-null and
    /// their IDCurrency values are equal.
    /// </summary>
    private static bool SameCurrency(Currency a, Currency b)
    {
      if (ReferenceEquals(a, b))
        return true;
      if (a == null || b == null)
        return false;
      return object.Equals(a.IDCurrency, b.IDCurrency);
    }
    /// <summary>
    /// Leaves priceCollection untouched unless the item sits in a SelectedComponentCollection. In
    /// that case it returns this item's rows from the shared query.
    /// </summary>
    public void OnGetPriceCollection(ref PriceBasicCollection priceCollection, Currency inCurrency)
    {

      if (ParentCollection is SelectedComponentCollection)
      {
        // The query is built once per item and reused until a different currency is passed in.
        if (queryColl == null || !SameCurrency(queryCurrency, inCurrency))
        {
          // The parent object is read as a SelectedProduct. The item counts as selected when that
          // product's SelectedComponents holds an entry with this IDProduct, and this flag decides
          // whether GetPrices may hand back its stored query.
          bool isSelectedComponent = !(((this.ParentCollection.ParentObject as SelectedProduct)).SelectedComponents.FindByIDProduct(this.IDProduct) == null);
          queryColl = ((SelectedComponentCollection)ParentCollection).GetPrices(inCurrency, isSelectedComponent);
          queryCurrency = inCurrency;
        }
        // Both lookups match on intIDProduct. A two-level query is addressed by the parent
        // product's index plus this item's index; a plain query uses this item's index alone.
        if (queryColl is Quaretix.InShop.BusinessLayer.SubQueryPageCollection2Ord)
          priceCollection = ((Quaretix.InShop.BusinessLayer.SubQueryPageCollection2Ord)queryColl).FindValuesByID(this.ParentCollection.ParentObject.CollectionIndex, this.CollectionIndex, "intIDProduct", this) as Quaretix.InShop.BusinessLayer.PriceBasicCollection;
        else
          priceCollection = queryColl.FindValuesByID(this.CollectionIndex, "intIDProduct") as Quaretix.InShop.BusinessLayer.PriceBasicCollection;

      };
    }

    private ComponentOfProductInDiscountCollection _ComponentOfProductInDiscountCollection = null;
    public ComponentOfProductInDiscountCollection ComponentOfProductInDiscountCollection
    {
        get
        {
            if (this._ComponentOfProductInDiscountCollection == null)
            {
                // Built once with this item's ComponentOfProduct. Inside a
                // SelectedComponentCollection it reads its rows from the parent's shared discount
                // subquery at this item's CollectionIndex, instead of querying on its own.
                _ComponentOfProductInDiscountCollection = new ComponentOfProductInDiscountCollection(this._BusinessCore, "ComponentsOfProductInDiscount", this.ComponentOfProduct);
                if (this.ParentCollection is SelectedComponentCollection)
                {
                    this._ComponentOfProductInDiscountCollection.ParentSubQueryCollection = (this.ParentCollection as SelectedComponentCollection).GetComponentsOfProductInDiscount();
                    this._ComponentOfProductInDiscountCollection.ParentSubQueryItemIndex = this.CollectionIndex;
                };
            };
            return this._ComponentOfProductInDiscountCollection;
        }
    }

    private ProductDiscountCollection _ProductInDiscountCollection = null;
    public ProductDiscountCollection ProductInDiscountCollection
    {
        get
        {
            if (this._ProductInDiscountCollection == null)
            {
                // Built once in the same way as the component discounts, but bound to the parent's
                // product-discount subquery at item index 0.
                this._ProductInDiscountCollection = new ProductDiscountCollection(this._BusinessCore, "ProductDiscounts", this.ComponentOfProduct);
                if (this.ParentCollection is SelectedComponentCollection)
                {
                    this._ProductInDiscountCollection.ParentSubQueryCollection = (this.ParentCollection as SelectedComponentCollection).GetProductsInDiscount();
                    this._ProductInDiscountCollection.ParentSubQueryItemIndex = 0;
                };
            };
            return this._ProductInDiscountCollection;
        }
    }

    /// <summary>
    /// Passes false for SupportedCache, so prices are computed whenever recalculation is required.
    /// </summary>
    public void RecalculateCompPrice()
    {
        RecalculatePrice(false);
    }
    public override void RecalculatePrice(bool SupportedCache)
    {
        
        // Does nothing unless IsRecalculatingRequired returns true. _PricesLoaded is set only in
        // that case.
        if (IsRecalculatingRequired())
        {
            // LoadPricesFromCache returns false, so this block runs whenever recalculation is
            // required, whatever UseDefaultProps and SupportedCache return.
            if ((!UseDefaultProps()) || (!LoadPricesFromCache()) || (!SupportedCache))
            {
            
            // CalcPrice must run first, with the active currency, the VAT country and Count,
            // because the values copied below are read from ComponentPrices afterwards.
            ComponentPrices.CalcPrice(_BusinessCore.PriceModule.ActiveCurrency, _BusinessCore.PriceModule.ActiveVatCountry, this.Count);
            this._PartPriceValues.AmountPartBasePrice = this.ComponentPrices.AmountPartBasePrice.Value;
            this._PartPriceValues.AmountPartBasePriceWithVat = this.ComponentPrices.AmountPartBasePrice.ValueWithVat;
            this._PartPriceValues.PartBasePrice = this.ComponentPrices.PartBasePrice.Value;
            this._PartPriceValues.PartBasePriceWithVat = this.ComponentPrices.PartBasePrice.ValueWithVat;
            this._PartPriceValues.UnitPartBasePrice = this.ComponentPrices.UnitPartBasePrice.Value;
            this._PartPriceValues.UnitPartBasePriceWithVat = this.ComponentPrices.UnitPartBasePrice.ValueWithVat;
            this._PartPriceValues.CataloguePrice = this.ComponentPrices.CatPrice.Value;
            this._PartPriceValues.CataloguePriceWithVat = this.ComponentPrices.CatPrice.ValueWithVat;
            // The applied-discount collection is created once and reloaded with CalcDiscounts on
            // each recalculation.
            if (this._AppliedDiscounts == null)
                this._AppliedDiscounts = new Quaretix.InShop.Modules.PriceModule.AppliedDiscountCollection(_BusinessCore, "AppliedDiscounts", this);
            this._AppliedDiscounts.LoadDiscounts(this.ComponentPrices.CalcDiscounts);
            this.ExtraPay = this.ComponentPrices.GetExtraPay();

            // The freshly computed values are stored in the cache under the active currency.
            this.SavePricesToCache(this._PartPriceValues);
            }

            this._PricesLoaded = true;
        }
    }

    /// <summary>
    /// For currency ID 2 the key is $$__COMPONENTPRICEVALUES_&amp;_CURR_&amp;_2. The component's
    /// primary key is the entry name, it is passed with the user's IDAccount, and it expires 20
    /// minutes from now.
    /// </summary>
    private void SavePricesToCache(PartPriceValues Data)
    {
        string generatedKey = "COMPONENTPRICEVALUES";
        
        generatedKey = string.Format("$$__{0}_&_CURR_&_{1}", generatedKey, this._BusinessCore.PriceModule.ActiveCurrency.IDCurrency);
        this._BusinessCore.Cache.Add(generatedKey, this.ComponentOfProduct.PrimaryKey.ToString(), Data, this._BusinessCore.UserSession.IDAccount, 0, 0, 0, 0, 3, DateTime.Now.AddMinutes(20));
    }

    private Boolean LoadPricesFromCache()
    {
        return false;
    }

    /// <summary>
    /// Obsahuje slevy na celou komponentu i na samotný produkt, který je částí této komponenty
    /// </summary>
    private ComponentDiscountCollection _ComponentDiscounts = null;
    public ComponentDiscountCollection ComponentDiscounts
    {
        get
        {
            // Filled once by hand. ManuallyFilled is set and the collection cleared, then the
            // component-level discounts are added. The product's own discounts follow only when
            // the component supports the COMPONENTPRODUCT apply way.
            if (this._ComponentDiscounts == null)
            {
                    this._ComponentDiscounts = new ComponentDiscountCollection(this._BusinessCore, "ComponentDiscounts", this);

                this._ComponentDiscounts.ManuallyFilled = true;
                this._ComponentDiscounts.Clear();
                int i;
                for (i = 0; i < this.ComponentOfProductInDiscountCollection.Count; i++)
                    this._ComponentDiscounts.Add(this.ComponentOfProductInDiscountCollection[i].Discount);

                if (this._ComponentOfProduct.SupportDiscount(EnumComponentDiscountApplyWay.COMPONENTPRODUCT))
                {
                    for (i = 0; i < this.Product.ProductInDiscounts.Count; i++)
                    {
                        this._ComponentDiscounts.Add(this.Product.ProductInDiscounts[i].Discount);
                    };
                }
            }
            return this._ComponentDiscounts;
        }
    }

    /// <summary>
    /// Looks the name up on this object first, then on Product, or on ComponentOfProduct.Product
    /// when Product is null. If all of them give null, null is returned.
    /// </summary>
    public override object GetValue(string Name)
    {
      object retval;
      try
      {
        retval = base.GetValue(Name);
        if (retval == null)
        {
          if (this.Product != null)
          {
            retval = this.Product.GetValue(Name);
          }
          else
          {
            if (
              (this.ComponentOfProduct != null) &&
              (this.ComponentOfProduct.Product != null)
            )
            {
              retval = this.ComponentOfProduct.Product.GetValue(Name);
            };
          };
        }
      }
      catch (EPropertyNotFound)
      {
        // An EPropertyNotFound from any of those lookups is answered by asking base again with a
        // Product. prefix, so Name becomes Product.Name.
        retval = base.GetValue("Product." + Name);
      };
      return retval;
    }

      

  }
}
