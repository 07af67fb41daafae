/*
 * Represents one product as the shop has selected it: its chosen components, its computed prices
 * and its stock and delivery status. Every constructor only flags the default components as
 * wanted. The first read of SelectedComponents then copies DefaultComponents into the selection,
 * but only for assembly types. Price getters call RecalculatePrice, which either reloads the
 * PriceValues and PartPriceValues snapshots from the cache or recomputes them through
 * PricesForProduct and stores them again. Availability and delivery time come from the core's
 * DeliveryTimeSettings combined with product flags and stock amounts.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Modules.PriceModule;
using System.Linq;

namespace Quaretix.InShop.BusinessLayer
{
   /// <summary>
   /// Adds component selection, price snapshots and delivery-time logic to SelectedProductPart, and
   /// exposes itself to price calculation through the two item interfaces.
   /// </summary>
   public class SelectedProduct : SelectedProductPart,IItemForPriceCalc,ISubItemForPriceCalc
   {
      /// <summary>
      /// Returned by the Attributes override; the constructor taking a product ID sets its primary
      /// key directly.
      /// </summary>
      private SelectedProductAttributes _Attributes = new SelectedProductAttributes();
      /// <summary>
      /// Built lazily by DefaultComponents and then kept for the life of the instance.
      /// </summary>
      private SelectedComponentCollection _DefaultComponents = null;
      private SelectedComponentCollection _DefaultComponentsInGroups = null;
      private SelectedComponentCollection _SelectedComponents = null;
      private ProductDiscountCollection _ProductDiscounts = null;
      /// <summary>
      /// Dropped whenever Currency or Country is set, so the next Prices read builds a fresh
      /// PricesForProduct for the new setting.
      /// </summary>
      private PricesForProduct _ProductPrices=null;
      /// <summary>
      /// Set once the defaults have been copied into _SelectedComponents; while it is set,
      /// AssignDefaultComponentsAsSelected does nothing.
      /// </summary>
      private bool _DefaultCompsLoaded = false;
      /// <summary>
      /// A pending request to copy defaults on the next SelectedComponents read; it stays set for
      /// non-assembly products because the copy never runs for them.
      /// </summary>
      private bool _AssignDefaultComps = false;

      private Currency _Currency=null;
      /// <summary>
      /// Setting only discards the PricesForProduct object; snapshots already in _PriceValues stay
      /// until RecalculatePrice runs again.
      /// </summary>
      public Currency Currency { get { return _Currency; } set { _ProductPrices = null; _Currency = value; } }

      private Country _Country = null;
      public Country Country { get { return _Country; } set { _ProductPrices = null; _Country = value; } }

      /// <summary>
      /// All constructors end by requesting the default components, so a new instance starts with
      /// its defaults unless PrepareForConfiguration is called before SelectedComponents is first
      /// read.
      /// </summary>
      public SelectedProduct(BusinessCore inBusinessCore, Product inProduct)
         : base(inBusinessCore, inProduct, inProduct.PrimaryKey)
      {
         AssignDefaultComponentsAsSelected();
      }

      public SelectedProduct(BusinessCore inBusinessCore, int inIDProduct)
         : base(inBusinessCore)
      {
         // Loads the product in the active language, then gives the attributes the same ID as
         // their primary key.
         this._Product = new Product(inBusinessCore, inIDProduct, _BusinessCore.ActiveLanguage);
         this.Attributes.SetPrimaryKey(inIDProduct);
         AssignDefaultComponentsAsSelected();
      }


      public SelectedProduct(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string PropertyName)
         : base(inBusinessCore, Data, PropertyName)
      {
         AssignDefaultComponentsAsSelected();
      }

      public SelectedProduct(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectAttributes objAttrs)
         : base(inBusinessCore, objAttrs)
      {
         AssignDefaultComponentsAsSelected();
      }


      public SelectedProduct(BusinessCore inBusinessCore)
         : base(inBusinessCore)
      {
         AssignDefaultComponentsAsSelected();  
      }


      /// <summary>
      /// Shared by ReccomendedPrice and ReccomendedPriceWithVat and built only on the first read,
      /// so the VAT rate and currency active at that moment stay in it.
      /// </summary>
      CalcPrice _recPrice = null;

      public double? ReccomendedPrice
      {
         get
         {
            // Returns null when the product has no recommended price, and the shared price object
            // is not built in that case.
            if (this.Product.ReccomendedPrice != null)
            {
               if (_recPrice == null)
               {
                  _recPrice = new CalcPrice(_BusinessCore, this.Product.ReccomendedPrice, _BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(Product.IDVATRate));
                  _recPrice.ExchangeCurrency(_BusinessCore.PriceModule.ActiveCurrency);
               }
               return _recPrice.Value;
            }
            return null;
         }
      }

      /// <summary>
      /// Same lazy construction as ReccomendedPrice; whichever of the two is read first builds the
      /// object both use.
      /// </summary>
      public double? ReccomendedPriceWithVat
      {
         get
         {
            if (this.Product.ReccomendedPrice != null)
            {
               if (_recPrice == null)
               {
                  _recPrice = new CalcPrice(_BusinessCore, this.Product.ReccomendedPrice, _BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(Product.IDVATRate));
                  _recPrice.ExchangeCurrency(_BusinessCore.PriceModule.ActiveCurrency);
               }
               return _recPrice.ValueWithVat;
            }
            return null;
         }
      }

      /// <summary>
      /// A configurable product may go to the cart only if every required component group has at
      /// least one selected component; any other product passes. Reading SelectedComponents here
      /// can first copy the default components in.
      /// </summary>
      public bool CheckProductForAddCart()
      {
         if (this.IsConfigurable)
            for (int i = 0; i < this.Product.ComponentGroupForProducts.Count; i++)
               if (this.Product.ComponentGroupForProducts[i].Required)
               {
                  if (this.SelectedComponents.FindByIDGroup(this.Product.ComponentGroupForProducts[i].IDComponentGroup) == false)
                     return false;
               }

         

         return true;
      }

      /// <summary>
      /// Computed once; later changes to the product type or its props are not reflected.
      /// </summary>
      bool? _IsConfigurable = null;
      /// <summary>
      /// true pokud je produkt konfigurovatelny - da se primo v eshopu sestavit
      /// </summary>
      public bool IsConfigurable
      {
         get
         {
            // A configurable-assembly type is enough; otherwise any selectable prop in the current
            // language also makes the product configurable.
            if (!_IsConfigurable.HasValue)
            {
               //a) ma libovolny produkt "Konfigurovatelny" priznak, tak je konfigurovatelny vzdy
               _IsConfigurable = (Product.Type == (int)EnumProductType.CONFIGURABLEASSEMBLY);

               //c)nejaky props, tak je konfigurovatelny
               if (!_IsConfigurable.Value)
               {
                  // The language flag is set before Count so that the count covers the current
                  // language only.
                  this.Product.SelectableProps.DynamicSql.ForCurrentLang = true;
                  _IsConfigurable = (Product.SelectableProps.Count > 0);
               }
            }
            return _IsConfigurable.Value;
         }
      }

      /// <summary>
      /// Cached once; unlike IsConfigurable it looks only at the product type, ignoring selectable
      /// props.
      /// </summary>
      bool? _IsConfigurablePrice = null;
      /// <summary>
      /// true pokud je produkt konfigurovatelny - da se primo v eshopu sestavit
      /// </summary>
      public bool IsConfigurablePrice
      {
         get
         {
            // This flag decides whether cached price snapshots are scoped to the session and
            // depend on default components.
            if (!_IsConfigurablePrice.HasValue)
            {
               //a) ma libovolny produkt "Konfigurovatelny" priznak, tak je konfigurovatelny vzdy
               _IsConfigurablePrice = (Product.Type == (int)EnumProductType.CONFIGURABLEASSEMBLY);
            }
            return _IsConfigurablePrice.Value;
         }
      }


      /// <summary>
      /// Cached on first read; the same type test as IsConfigurablePrice.
      /// </summary>
      bool? _IsRecalculable = null;

      /// <summary>
      /// pro soucesti zustava nazev _Recalculable - nevidim duvod to menit..
      /// </summary>
      public bool IsRecalculable
      {
         get
         {
            if (!_IsRecalculable.HasValue)
            {
               _IsRecalculable = (Product.Type == (int)EnumProductType.CONFIGURABLEASSEMBLY);
            }
            return _IsRecalculable.Value;
         }
      }      

      bool? _IsActionDiscount = null;
      /// <summary>
      /// True only when an action discount exists and the current time lies strictly between
      /// ValidSince and ValidThru. The result is cached, so an instance first read before the
      /// discount starts keeps returning false.
      /// </summary>
      public bool IsActionDiscount
      {
         get
         {
            if (!_IsActionDiscount.HasValue)
            {
               _IsActionDiscount = (Product.ActionDiscount != null);
               if (_IsActionDiscount.Value)
               {
                  _IsActionDiscount = (Product.ActionDiscount.ValidSince < DateTime.Now && Product.ActionDiscount.ValidThru > DateTime.Now);
               }
            }
            return _IsActionDiscount.Value;
         }
      }

      public IComponentCollection GetSelectedComponents()
      {
         return SelectedComponents;
      }

      /// <summary>
      /// True while defaults are requested or have been copied in, and PrepareForConfiguration has
      /// not cleared them. RecalculatePrice trusts the cache only when this holds.
      /// </summary>
      protected bool UseDefaultComps()
      {
         return _AssignDefaultComps || _DefaultCompsLoaded;
      }

      /// <summary>
      /// 1 for an all-in-one pack; otherwise the piece amount when positive, and 1 for zero or
      /// negative amounts.
      /// </summary>
      public double ProductCountForCart
      {
         get
         {

            if (Product.AllInOnePack)
               return (double)1;
            else
            {
               if (Product.PieceAmount > 0)
                  return Product.PieceAmount;
               else
                  return 1;
            }
         }
      }

      /// <summary>
      /// True as soon as one required group has at least one default component; groups that are
      /// optional, or required without defaults, do not count.
      /// </summary>
      public bool HasRequiredComps()
      {
         for (int i = 0; i < Product.ComponentGroupForProducts.Count; i++)
            if (Product.ComponentGroupForProducts[i].Required && Product.ComponentGroupForProducts[i].DefaultComponents.Count > 0)
               return true;
         return false; 
      }

      /// <summary>
      /// Built once from PriceAForSelCurrency and shared by PriceA and PriceAWithVat.
      /// </summary>
      CalcPrice _PriceA =null;

      public double PriceA
      {
         get
         {
            // When the product has no price A, nothing is cached, the getter returns 0, and the
            // next read tries again.
            if (_PriceA == null)
            {
               if (Product.PriceAForSelCurrency != null)
                  _PriceA = new CalcPrice(_BusinessCore, Product.PriceAForSelCurrency, _BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(Product.IDVATRate));
            }

            if (_PriceA != null)
            {
               // VAT and currency are applied again on every read, using whatever VAT country and
               // currency are active at that moment.
               _PriceA.CalculatePricesForVat(_BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(base.Product.IDVATRate));
               _PriceA.ExchangeCurrency(_BusinessCore.PriceModule.ActiveCurrency);
               return _PriceA.Value;
            }
            else
            {
               return 0;
            }
         }
      }

      /// <summary>
      /// Same lazy construction and per-read VAT and currency steps as PriceA, returning the gross
      /// value.
      /// </summary>
      public double PriceAWithVat
      {
         get
         {
            if (_PriceA == null)
            {
               if (Product.PriceAForSelCurrency != null)
                  _PriceA = new CalcPrice(_BusinessCore, Product.PriceAForSelCurrency, _BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(Product.IDVATRate));
            }

            if (_PriceA != null)
            {
               _PriceA.CalculatePricesForVat(_BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(base.Product.IDVATRate));
               _PriceA.ExchangeCurrency(_BusinessCore.PriceModule.ActiveCurrency);
               return _PriceA.ValueWithVat;
            }
            else
            {
               return 0;
            }
         }
      }

      /// <summary>
      /// True if any selectable prop must be chosen or has no default value; the first such prop
      /// ends the scan. With no props the result is false.
      /// </summary>
      public bool HasRequiredProps()
      {
         this.Product.SelectableProps.DynamicSql.ForCurrentLang = true;
         for (int i = 0; i < this.Product.SelectableProps.Count; i++)
         {
            if (Product.SelectableProps[i].MustChoose)
               return true;
            else if (Product.SelectableProps[i].DefaultValue == null)
               return true;
         }

         return false;
      }

      bool? _ConfigureNeeded = null;
      /// <summary>
      /// Computed once. Only a configurable product can need configuring: props are tested first,
      /// and required default components only when no prop forces it.
      /// </summary>
      public bool ConfigureNeeded
      {
         get
         {
            if (!_ConfigureNeeded.HasValue)
            {
               if (IsConfigurable)
               {
                  if (this.HasRequiredProps())
                     _ConfigureNeeded = true;
                  else
                     _ConfigureNeeded = this.HasRequiredComps();
               }
               else
               {
                  _ConfigureNeeded = false;
               }
            }
            return _ConfigureNeeded.Value;
         }
      }


      /// <summary>
      /// Created on first read with this instance as owner and then reused.
      /// </summary>
      SelectedProductCollection _SelledProductsWith = null;
      public SelectedProductCollection SelledProductsWith
      {
         get
         {
            if (_SelledProductsWith == null)
               _SelledProductsWith = new SelledWithProductCollection(_BusinessCore,
                                                                     "SelledProductdWith",
                                                                     this);
            return _SelledProductsWith;

         }
      }

      /// <summary>
      /// Gives the new component the highest existing primary key plus one. For example, keys 0, 1
      /// and 4 give 5, and an empty selection gives 1. Reading SelectedComponents may copy the
      /// defaults in first, so the new key comes after theirs.
      /// </summary>
      public SelectedComponent AddNewSelectedComponent(ComponentOfProduct Component, ComponentGroupForProduct ProductGroup)
      {
         int kod = 0;
         for (int i=0;i<SelectedComponents.Count;i++)
         {
            if (((BaseBusinessObject)SelectedComponents[i]).PrimaryKey > kod)
               kod=((BaseBusinessObject)SelectedComponents[i]).PrimaryKey;
         }
         SelectedComponent newComponent = new SelectedComponent(_BusinessCore, Component, kod + 1, ProductGroup);
         SelectedComponents.Add(newComponent);
         return newComponent;
      }

      /// <summary>
      /// The current-language flag is set again on every read, not only when the collection is
      /// created.
      /// </summary>
      public SelectedComponentCollection DefaultComponentsInGroups
      {
         get
         {
            if (_DefaultComponentsInGroups == null)
               _DefaultComponentsInGroups = new DefaultSelectedGroupComponentCollection(_BusinessCore, "DefaultComponentsInGroups", this);
            _DefaultComponentsInGroups.DynamicSql.ForCurrentLang = true;
            return _DefaultComponentsInGroups;
         }
      }

      private DefaultComponentForAssemblyCollection _DefaultCompsInGroups = null;

      /// <summary>
      /// Built once. Inside a SelectedProductCollection it is tied to the parent's shared
      /// default-components subquery at this item's index, so its rows come from the batch the
      /// parent loaded.
      /// </summary>
      public DefaultComponentForAssemblyCollection DefaultCompsInGroups
      {
         get
         {
             if (_DefaultCompsInGroups == null)
             {
                 _DefaultCompsInGroups = new DefaultComponentForAssemblyCollection(_BusinessCore, "DefaultComponentsInGroups", this);
                 if (ParentCollection is SelectedProductCollection)
                 {
                     SubQueryPageCollection defComs = ((SelectedProductCollection)ParentCollection).GetDefaultComponentsInGroups();
                     _DefaultCompsInGroups.ParentSubQueryCollection = defComs;
                     _DefaultCompsInGroups.ParentSubQueryItemIndex = this.CollectionIndex;
                 }

                 _DefaultCompsInGroups.DynamicSql.ForCurrentLang = true;
             }
             return _DefaultCompsInGroups;
         }
      }

      /// <summary>
      /// Appends an AND group to the filter root: the IsGroupPart constraint must equal 1, and a
      /// NONEQUAL test is added on the DefaultCompInGroup constraint.
      /// </summary>
      private void AddConditionToDefaultComponents(DynSql.DynSql DynamicSql)
      {
        FilterBindOperator fOperator = DynamicSql.FilterRoot.AddFilterOperator(EnumBindOperator.AND);
         fOperator.EnumOperator = EnumBindOperator.AND;
         WhereFilterValue fValue = fOperator.AddFilterValue(this._BusinessCore.Config.GetConstraint("IsGroupPart"));
         fValue.Value = 1;
         fValue.CompareOperator = EnumCompareOperator.ISEQUAL;

         fValue = fOperator.AddFilterValue(this._BusinessCore.Config.GetConstraint("DefaultCompInGroup"));
         fValue.CompareOperator = EnumCompareOperator.NONEQUAL;
      }
      

      /// <summary>
      /// Built once, in two passes. First come group defaults with keys 0..n-1, then the product's
      /// component rows continuing from n. Group defaults must come first because their order is
      /// compared with the selected props.
      /// </summary>
      public SelectedComponentCollection DefaultComponents
      {
         get
         {
             if (_DefaultComponents == null)
             {
                _DefaultComponents = new SelectedComponentCollection(_BusinessCore, "DefaultComps", this);
                _DefaultComponents.ManuallyFilled = true;

                //nejdrive pridam components na produkt ulozeny pres DefaultComps. Tyto je nutno mit predem, protoze musi byt zachovano poradi pro porovnani s _SelectedProps
                SelectedComponent tmpSelectedComponent;
                for (int i = 0; i < DefaultCompsInGroups.Count; i++)
                {
                    // The loop index becomes the component's key, so the keys of group defaults
                    // follow their order in DefaultCompsInGroups.
                    tmpSelectedComponent = new SelectedComponent(_BusinessCore, DefaultCompsInGroups[i].ComponentOfProduct, i, DefaultCompsInGroups[i].ComponentGroupForProduct);
                    tmpSelectedComponent.Count = tmpSelectedComponent.ComponentOfProduct.Amount;
                    // int.MinValue means unset, so the amount falls back from the component's
                    // Amount to the group's DefaultAmount, then to the product's PieceAmount, then
                    // to 1. For example, an unset Amount with DefaultAmount 3 gives a count of 3.
                    if (tmpSelectedComponent.Count == int.MinValue) tmpSelectedComponent.Count = DefaultCompsInGroups[i].ComponentGroupForProduct.DefaultAmount;
                    if (tmpSelectedComponent.Count == int.MinValue) tmpSelectedComponent.Count = tmpSelectedComponent.ComponentOfProduct.Product.PieceAmount;
                    if (tmpSelectedComponent.Count == int.MinValue) tmpSelectedComponent.Count = 1;
                    _DefaultComponents.Add(tmpSelectedComponent);
                }
                //pridam componenty dane pres DefCompForProducts a v SelectedProductCollection
                BasicCollection ReadItems;
                // Inside a SelectedProductCollection the rows come from the parent's
                // parts-of-group subquery at this item's index.
                if (ParentCollection is SelectedProductCollection)
                {
                    ReadItems = _Product.ComponentOfProducts.GetViewForCurrentLangauage();
                    //parent subqeury je: SubQueryPageCollection PartsOfGroup
                    ReadItems.ParentSubQueryCollection = ((SelectedProductCollection)ParentCollection).GetPartsOfGroup();
                    ReadItems.ParentSubQueryItemIndex = this.CollectionIndex;
                }
                else
                {
                    // Standalone, an IsGroupPart = "1" condition is added to the product's own
                    // component view filter before the view is read.
                    WhereFilterValue fValue = (_Product.ComponentOfProducts.ViewFilter.FilterRoot.AddFilterValue(this._BusinessCore.Config.GetConstraint("IsGroupPart")));
                    fValue.Value = "1";
                    ReadItems = _Product.ComponentOfProducts.GetViewForCurrentLangauage();
                }
                // Offsets the second pass so keys never collide: with 2 group defaults, 3 further
                // rows get keys 2, 3 and 4.
                int psn = _DefaultComponents.Count;
                for (int i = 0; i < ReadItems.Count; i++)
                    _DefaultComponents.Add(new
                                           SelectedComponent(_BusinessCore,
                                                             ((ComponentOfProductCollection)ReadItems)[i],
                                                             psn + i,
                                                             null));

             }
            // Reasserted on every read, not only when the collection is built.
            _DefaultComponents.ManuallyFilled = true;
             return _DefaultComponents;
         }
      }

      /// <summary>
      /// Rebuilt after a Currency or Country change; each new object gets the OnGetPriceCollection
      /// handler so price rows can come from the parent collection's batch.
      /// </summary>
      public PricesForProduct Prices
      {
         get
         {
            if (_ProductPrices == null)
            {
               _ProductPrices = new PricesForProduct(_BusinessCore, this);
               _ProductPrices.OnGetPriceCollection += new PricesForProductPart.GetPriceCollectionEvent(OnGetPriceCollection);
            }
            return _ProductPrices;
         }
      }

      /// <summary>
      /// Only inside a SelectedProductCollection does it replace the price collection, with the
      /// rows of the parent's price subquery for that currency whose intIDProduct matches this
      /// item's CollectionIndex. Otherwise the passed-in collection is left unchanged.
      /// </summary>
      public void OnGetPriceCollection(ref PriceBasicCollection priceCollection,Currency inCurrency)
      {
         if (ParentCollection is SelectedProductCollection)
         {
            SubQueryPageCollection prices = ((SelectedProductCollection)ParentCollection).GetPrices(inCurrency);
            priceCollection =(PriceBasicCollection)prices.FindValuesByID(CollectionIndex, "intIDProduct");
         }
      }

      /// <summary>
      /// When the parent collection asks for default props, the defaults are requested on every
      /// read; once they have been loaded the request does nothing.
      /// </summary>
      public SelectedComponentCollection SelectedComponents
      {
         get
         {
            if (ParentCollection!=null && ParentCollection is SelectedProductCollection && ((SelectedProductCollection)ParentCollection).WithDefaultProps)
            {
               AssignDefaultComponentsAsSelected();
            }
            // The collection is created empty and filled by hand, so it is never loaded from the
            // database.
            if (_SelectedComponents == null)
            {
               _SelectedComponents = new SelectedComponentCollection(_BusinessCore, "SelectedComponents");
               _SelectedComponents.ParentObject = this;
               _SelectedComponents.ManuallyFilled = true;
            }
            // The copy runs only for assembly types. It clears the selection first, so anything
            // added before this read is lost.
            if (_AssignDefaultComps && ProductIsAssembly())
            {
               _SelectedComponents.Clear();
               for (int i = 0; i < DefaultComponents.Count; i++)
               {
                  _SelectedComponents.Add((BaseBusinessObject)DefaultComponents[i]);
                  ((SelectedComponent)DefaultComponents[i]).Count=_DefaultComponents[i].Count;
                  ((SelectedComponent)_SelectedComponents[i]).SelectedProduct = this;
               }
               // Flipping the flags means later reads return the same list without copying again,
               // so components added afterwards are kept.
               _AssignDefaultComps = false;
               _DefaultCompsLoaded = true;
            }

            return _SelectedComponents;
         }
      }

      /// <summary>
      /// Requests the defaults only if they have not been copied yet; after a copy it has no effect
      /// until PrepareForConfiguration clears the loaded flag.
      /// </summary>
      public void AssignDefaultComponentsAsSelected()
      {
         if (_DefaultCompsLoaded == false)
            _AssignDefaultComps = true;
      }

      /// <summary>
      /// Clears both flags, so no defaults are copied on the next read. UseDefaultComps also
      /// becomes false, which makes RecalculatePrice skip the cache and recompute.
      /// </summary>
      public void PrepareForConfiguration()
      {
         this._DefaultCompsLoaded = false;
         this._AssignDefaultComps = false;
      }

      /// <summary>
      /// A value type, so the copies placed in the cache or in _cachedPrices are independent
      /// snapshots of the computed prices.
      /// </summary>
      struct PriceValues
      {
         public double UnitPrice;
         public double UnitPriceWithVat;
         public double UnitPriceWithoutProps;
         public double UnitPriceWithoutPropsWithVat;
         public double PackingPrice;
         public double PackingPriceWithVat;
         public double SettlingExtraPay;
         public double AuthorExtraPay;
         public double UserExtraPay1;
         public double UserExtraPay2;
         public double UserExtraPay3;
         public double SettlingExtraPayWithVat;
         public double AuthorExtraPayWithVat;
         public double UserExtraPay1WithVat;
         public double UserExtraPay2WithVat;
         public double UserExtraPay3WithVat;
      }

      PriceValues _PriceValues = new PriceValues();
      /// <summary>
      /// Holds the snapshot in memory instead of the shared cache while the core is in XML feed
      /// mode.
      /// </summary>
      PriceValues? _cachedPrices = null;
      
      /// <summary>
      /// Each price getter first runs RecalculatePrice(true), which may reload from the cache or
      /// recompute, and then reads the snapshot.
      /// </summary>
      public double UnitPriceWithoutProps
      {
         get
         {
            RecalculatePrice(true);
            return this._PriceValues.UnitPriceWithoutProps;
         }
      }
      public double UnitPriceWithoutPropsWithVat
      {
         get
         {
            RecalculatePrice(true);
            return this._PriceValues.UnitPriceWithoutPropsWithVat;
         }
      }
      /// <summary>
      /// The unit price here includes props; UnitPriceWithoutProps holds the value without them.
      /// </summary>
      public double UnitPrice
      {
         get
         {
            RecalculatePrice(true);
            return this._PriceValues.UnitPrice;
         }
      }
      public double UnitPriceWithVat
      {
         get
         {
            RecalculatePrice(true);
            return this._PriceValues.UnitPriceWithVat;
         }
      }

      /// <summary>
      /// Rounded with the price module's rounding type and the active currency's product-price
      /// rounding setting.
      /// </summary>
      public double RoundedUnitPrice {
         get
         {
            RecalculatePrice(true);
            return CalcPrice.RoundValueEx(this._PriceValues.UnitPrice, _BusinessCore.PriceModule.RoundType, _BusinessCore.PriceModule.ActiveCurrency.RoundProductPrice);
         }
      }

      public double RoundedUnitPriceWithVat
      {
         get
         {
            RecalculatePrice(true);
            return CalcPrice.RoundValueEx(this._PriceValues.UnitPriceWithVat, _BusinessCore.PriceModule.RoundType, _BusinessCore.PriceModule.ActiveCurrency.RoundProductPrice);

         }
      }

      

      /// <summary>
      /// Runs only when the base class says recalculation is required. The cache is read only while
      /// default components and default props are in use. Because of short-circuit evaluation, part
      /// prices are loaded only after the main prices hit, and each hit overwrites its snapshot. A
      /// partial hit or SupportedCache false leads to a full recomputation.
      /// </summary>
      public override void RecalculatePrice(bool SupportedCache)
      {
         if (IsRecalculatingRequired())
         {
            if (UseDefaultComps() == false ||
               UseDefaultProps() == false ||
               LoadPricesFromCache() == false ||
               LoadPartPricesFromCache() == false ||
               SupportedCache == false)
            {
               //nebo je nutne je prepocist cenu
               Prices.CalcPrice(_BusinessCore.PriceModule.ActiveCurrency, _BusinessCore.PriceModule.ActiveVatCountry);

               //ceny produktu
               this._PartPriceValues.AmountPartBasePrice = this.Prices.AmountPartBasePrice.Value;
               // Copies the part-level prices from PricesForProduct into the base class snapshot
               // that is cached separately.
               this._PartPriceValues.AmountPartBasePriceWithVat = this.Prices.AmountPartBasePrice.ValueWithVat;
               this._PartPriceValues.PartBasePrice = this.Prices.PartBasePrice.Value;
               this._PartPriceValues.PartBasePriceWithVat = this.Prices.PartBasePrice.ValueWithVat;
               this._PartPriceValues.UnitPartBasePrice = this.Prices.UnitPartBasePrice.Value;
               this._PartPriceValues.UnitPartBasePriceWithVat = this.Prices.UnitPartBasePrice.ValueWithVat;
               this._PartPriceValues.CataloguePrice = this.Prices.CatPrice.Value;
               this._PartPriceValues.CataloguePriceWithVat = this.Prices.CatPrice.ValueWithVat;

               // Mapping: UnitPrice comes from UnitPriceWithProps and UnitPriceWithoutProps from
               // the plain UnitPrice.
               this._PriceValues.UnitPrice = this.Prices.UnitPriceWithProps.Value;
               this._PriceValues.UnitPriceWithVat = this.Prices.UnitPriceWithProps.ValueWithVat;
               this._PriceValues.UnitPriceWithoutProps = this.Prices.UnitPrice.Value;
               this._PriceValues.UnitPriceWithoutPropsWithVat = this.Prices.UnitPrice.ValueWithVat;

               // The packing price is what CustomerPriceForRequiredCount returns.
               this._PriceValues.PackingPrice = this.Prices.PackingPrice.Value;
               this._PriceValues.PackingPriceWithVat = this.Prices.PackingPrice.ValueWithVat;

               //ziskej jen ty ktere jsou prirazeny k produktu
               if (_AppliedDiscounts == null)
                  _AppliedDiscounts = new AppliedDiscountCollection(_BusinessCore, "AppliedDiscounts", this);

               // The discount collection is created once and reloaded from the discounts just
               // calculated.
               _AppliedDiscounts.LoadDiscounts(Prices.CalcDiscounts);


               //vyrob kolekci prirazenych priplatku

               this.ExtraPay =
                  Prices.GetExtraPay();

               // The five extra-pay types map in order to settling, author and the three user
               // extra pays, each as a net value and a gross value.
               this.RecalculatePay(EnumDiscountType.EXTRAPAY_1, out _PriceValues.SettlingExtraPay, out _PriceValues.SettlingExtraPayWithVat);
               this.RecalculatePay(EnumDiscountType.EXTRAPAY_2, out _PriceValues.AuthorExtraPay, out _PriceValues.AuthorExtraPayWithVat);
               this.RecalculatePay(EnumDiscountType.EXTRAPAY_3, out _PriceValues.UserExtraPay1, out _PriceValues.UserExtraPay1WithVat);
               this.RecalculatePay(EnumDiscountType.EXTRAPAY_4, out _PriceValues.UserExtraPay2, out _PriceValues.UserExtraPay2WithVat);
               this.RecalculatePay(EnumDiscountType.EXTRAPAY_5, out _PriceValues.UserExtraPay3, out _PriceValues.UserExtraPay3WithVat);




               // Both snapshots are stored after recomputing; they use different cache keys and
               // scopes.
               SavePartPricesToCache(_PartPriceValues);

               
               SavePricesToCache(_PriceValues);
            }

            // Set on both paths, whether the values were reloaded or recomputed.
            _PricesLoaded = true;
         }  
      }

      /// <summary>
      /// In XML feed mode the snapshot stays on the instance. Otherwise it goes to the shared cache
      /// under "$$__PRICEVALUES_&amp;_CURR_&amp;_" plus the active currency ID, keyed by product
      /// primary key and expiring after 20 minutes. Configurable-price products are stored only
      /// while defaults are in use, and with the session ID instead of the account ID.
      /// </summary>
      private void SavePricesToCache(PriceValues Data)
      {
         string CacheType;
         if (IsConfigurablePrice)
         {
             if (_DefaultCompsLoaded || _AssignDefaultComps)
             {
                 if (_BusinessCore.XmlFeedMode)
                 {
                     _cachedPrices = Data;
                 }
                 else
                 {
                     CacheType = "PRICEVALUES";
                     CacheType = "$$__" + CacheType + "_&_CURR_&_" +
                         _BusinessCore.PriceModule.ActiveCurrency.IDCurrency.ToString();
                     _BusinessCore.Cache.Add(CacheType,
                       Product.PrimaryKey.ToString(),
                       Data,
                       _BusinessCore.UserSession.IDSession, 0, 0, 0, 0,
                       3, DateTime.Now.AddMinutes(20));
                 }
             }
         }
         else
         {
             if (_BusinessCore.XmlFeedMode)
             {
                 _cachedPrices = Data;
             }
             else
             {
                 CacheType = "PRICEVALUES";
                 CacheType = "$$__" + CacheType + "_&_CURR_&_" +
                     _BusinessCore.PriceModule.ActiveCurrency.IDCurrency.ToString();
                 _BusinessCore.Cache.Add(CacheType,
                    Product.PrimaryKey.ToString(),
                    Data,
                    _BusinessCore.UserSession.IDAccount, 0, 0, 0, 0,
                    3, DateTime.Now.AddMinutes(20));
             }
         }
      }

      /// <summary>
      /// Mirrors SavePricesToCache, except that XML feed mode checks only the in-instance copy. A
      /// configurable-price product whose defaults are no longer in use always misses. The type
      /// check keeps anything other than a PriceValues from being unboxed.
      /// </summary>
      private bool LoadPricesFromCache()
      {
          bool XmlFeedMode = _BusinessCore.XmlFeedMode;
          if (XmlFeedMode)
          {
              if (_cachedPrices != null)
              {
                  _PriceValues = (PriceValues)_cachedPrices;
                  return true;
              }
              return false;
          }

         string CacheType;
         object Data;
         if (IsConfigurablePrice)
         {
             if (_DefaultCompsLoaded || _AssignDefaultComps)
             {
                 CacheType = "PRICEVALUES";
                 CacheType = "$$__" + CacheType + "_&_CURR_&_" +
                     _BusinessCore.PriceModule.ActiveCurrency.IDCurrency.ToString();
                 Data = _BusinessCore.Cache.Get(CacheType,
                     Product.PrimaryKey.ToString(),
                     _BusinessCore.UserSession.IDSession);
             }
             else
             {
                 return false;
             }
         }
         else
         {
             CacheType = "PRICEVALUES";
             CacheType = "$$__" + CacheType + "_&_CURR_&_" +
                 _BusinessCore.PriceModule.ActiveCurrency.IDCurrency.ToString();
             Data = _BusinessCore.Cache.Get(CacheType,
                 Product.PrimaryKey.ToString(),
                 _BusinessCore.UserSession.IDAccount);
         }
         if (Data != null && (Data is PriceValues))
         {
            _PriceValues = (PriceValues)Data;
            return true;
         }
         return false;
      }
      /// <summary>
      /// Part-price counterpart of _cachedPrices, used in XML feed mode.
      /// </summary>
      SelectedProductPart.PartPriceValues? _cachedPartPrices = null;

      /// <summary>
      /// Part prices are stored for every product type, always with the account ID, under
      /// "$$__PARTPRICEVALUES_&amp;_CURR_&amp;_" plus the currency ID, with the same 20-minute
      /// expiry.
      /// </summary>
      private void SavePartPricesToCache(SelectedProductPart.PartPriceValues Data)
      {
          bool XmlFeedMode =_BusinessCore.XmlFeedMode;
          if (XmlFeedMode)
          {
              _cachedPartPrices = Data;
          }
          else
          {
              string CacheType = "PARTPRICEVALUES";
              CacheType = "$$__" + CacheType + "_&_CURR_&_" +
                  _BusinessCore.PriceModule.ActiveCurrency.IDCurrency.ToString();
              _BusinessCore.Cache.Add(CacheType,
                 Product.PrimaryKey.ToString(),
                 Data,
                 _BusinessCore.UserSession.IDAccount, 0, 0, 0, 0,
                 3, DateTime.Now.AddMinutes(20));
          }
      }

      /// <summary>
      /// Mirrors SavePartPricesToCache; a missing entry or a value of another type counts as a
      /// miss.
      /// </summary>
      private bool LoadPartPricesFromCache()
      {
          bool XmlFeedMode = _BusinessCore.XmlFeedMode;
          if (XmlFeedMode)
          {
              if (_cachedPartPrices != null)
              {
                  _PartPriceValues = (PartPriceValues)_cachedPartPrices;
                  return true;
              }
              return false;
          }
          string CacheType = "PARTPRICEVALUES";
          CacheType = "$$__" + CacheType + "_&_CURR_&_" +
              _BusinessCore.PriceModule.ActiveCurrency.IDCurrency.ToString();
         object Data = _BusinessCore.Cache.Get(CacheType,
                  Product.PrimaryKey.ToString(),
                  _BusinessCore.UserSession.IDAccount);
         if (Data != null && (Data is PartPriceValues))
         {
            _PartPriceValues = (PartPriceValues)Data;
            return true;
         }
         return false;
      }

      /// <summary>
      /// Only these two types receive copied default components in SelectedComponents.
      /// </summary>
      private bool ProductIsAssembly()
      {
         return Product.Type == (int)EnumProductType.ASSEMBLY || Product.Type == (int)EnumProductType.CONFIGURABLEASSEMBLY;
      }

      /// <summary>
      /// Adds each selected component's catalogue price times its count to the base price, skipping
      /// components whose price is int.MinValue, meaning unset. For example, base 100 plus one
      /// component at 20 with count 2 gives 140. The total is rounded unless price calculation
      /// level 5 says not to round.
      /// </summary>
      public override double CataloguePrice
      {
         get
         {
            double totalPrice = base.CataloguePrice;

            for (int i = 0; i < SelectedComponents.Count; i++)
            {
               if (SelectedComponents[i].CataloguePrice != int.MinValue)
                  totalPrice += SelectedComponents[i].CataloguePrice * (SelectedComponents[i].Count);
            }

            PriceCalculationLevel calcLevel = (PriceCalculationLevel)_BusinessCore.PriceModule.PriceCalculationLevels.FindByPrimaryKey(5);
            //param ve zprave ohledne sne
            if (calcLevel.RoundingType != (int)CalcPrice.EnumRounding.NOTROUNDING)
               totalPrice =
                  CalcPrice.RoundValueEx(totalPrice, _BusinessCore.PriceModule.RoundType,
                                         _BusinessCore.PriceModule.ActiveCurrency.RoundProductPrice);

            return totalPrice;
         }
      }

      /// <summary>
      /// When only whole packages are sold, the price is multiplied by the package size: 140 with 6
      /// pieces per package gives 840.
      /// </summary>
      public double CataloguePriceForRequiredCount
      {
         get
         {
            if (Product.OnlySellWholePackages && Product.PiecesInPackage > 0)
               return (CataloguePrice * Product.PiecesInPackage);
            return CataloguePrice;
         }
      }

      public double CataloguePriceWithVatForRequiredCount
      {
         get
         {
            if (Product.OnlySellWholePackages && Product.PiecesInPackage > 0)
               return (CataloguePriceWithVat * Product.PiecesInPackage);
            return CataloguePriceWithVat;
         }
      }

      /// <summary>
      /// Another name for CataloguePriceWithVatForRequiredCount.
      /// </summary>
      public double CataloguePriceForRequiredCountWithVat   
      {
         get
         {
            return CataloguePriceWithVatForRequiredCount;
         }
      }

      /// <summary>
      /// Gross counterpart of CataloguePrice, with the same int.MinValue skip and the same level-5
      /// rounding rule.
      /// </summary>
      public override double CataloguePriceWithVat
      {
         get
         {
            double totalPrice = base.CataloguePriceWithVat;

            for (int i = 0; i < SelectedComponents.Count; i++)
            {
               if (SelectedComponents[i].CataloguePriceWithVat != int.MinValue)
                  totalPrice += SelectedComponents[i].CataloguePriceWithVat * (SelectedComponents[i].Count);
            }

            PriceCalculationLevel calcLevel = _BusinessCore.PriceModule.PriceCalculationLevels.FindByPrimaryKey(5) as PriceCalculationLevel;
            //param ve zprave ohledne sne
            if (calcLevel.RoundingType != (int)CalcPrice.EnumRounding.NOTROUNDING)
               totalPrice = CalcPrice.RoundValueEx(totalPrice, _BusinessCore.PriceModule.RoundType,
                                         _BusinessCore.PriceModule.ActiveCurrency.RoundProductPrice);

            return totalPrice;
         }
      }

      /// <summary>
      /// The customer price is the unit price including props, so it triggers RecalculatePrice.
      /// </summary>
      public override double CustomerPriceWithVat
      {
         get
         {
            return UnitPriceWithVat;
         }
      }

      public override double CustomerPrice
      {
         get
         {
            return UnitPrice;
         }
      }
      /// <summary>
      /// Rounded with the module's rounding type, while the required-count variants below always
      /// use plain ROUND.
      /// </summary>
      public double RoundedCustomerPrice {
         get
         {
            return CalcPrice.RoundValueEx(CustomerPrice, this._BusinessCore.PriceModule.RoundType, _BusinessCore.PriceModule.ActiveCurrency.RoundProductPrice);
         }
      }
      public double RoundedCustomerPriceWithVat
      {
         get
         {
            return CalcPrice.RoundValueEx(CustomerPriceWithVat, this._BusinessCore.PriceModule.RoundType, _BusinessCore.PriceModule.ActiveCurrency.RoundProductPrice);
         }
      }

      public double RoundedCustomerPriceForRequiredCount {
         get
         {
            return CalcPrice.RoundValueEx(CustomerPriceForRequiredCount, CalcPrice.EnumRoundType.ROUND, _BusinessCore.PriceModule.ActiveCurrency.RoundProductPrice);
         }
      }

      public double RoundedCustomerPriceForRequiredCountWithVat
      {
         get
         {
            return CalcPrice.RoundValueEx(CustomerPriceForRequiredCountWithVat, CalcPrice.EnumRoundType.ROUND, _BusinessCore.PriceModule.ActiveCurrency.RoundProductPrice);
         }
      }

      /// <summary>
      /// Returns the packing price from the snapshot; the WithDPH and WithVat variants return the
      /// same gross packing value.
      /// </summary>
      public virtual double CustomerPriceForRequiredCount
      {
         get
         {
            RecalculatePrice(true);
            return _PriceValues.PackingPrice;
         }
      }
      public virtual double CustomerPriceForRequiredCountWithDPH
      {
         get
         {
            RecalculatePrice(true);
            return _PriceValues.PackingPriceWithVat;
         }
      }

      public virtual double CustomerPriceForRequiredCountWithVat
      {
         get
         {
            RecalculatePrice(true);
            return _PriceValues.PackingPriceWithVat;
         }
      }

      /// <summary>
      /// Same component summing as CataloguePrice, but the total is always rounded with the
      /// module's rounding type, whatever a calculation level says.
      /// </summary>
      public override double BasicPrice
      {
         get
         {
            double totalPrice = base.BasicPrice;

            for (int i = 0; i < SelectedComponents.Count; i++)
            {
               if (SelectedComponents[i].BasicPrice != int.MinValue)
                  totalPrice += SelectedComponents[i].BasicPrice * (SelectedComponents[i].Count);
            }

            PriceCalculationLevel calcLevel = _BusinessCore.PriceModule.PriceCalculationLevels.FindByPrimaryKey(6) as PriceCalculationLevel;
            totalPrice = CalcPrice.RoundValueEx(totalPrice, _BusinessCore.PriceModule.RoundType,
                  _BusinessCore.PriceModule.ActiveCurrency.RoundProductPrice);

            return totalPrice;
         }
      }

      /// <summary>
      /// Components are skipped when their net BasicPrice is int.MinValue. The total is rounded
      /// with the rounding type of price calculation level 6, cast to the round-type enum.
      /// </summary>
      public override double BasicPriceWithVat
      {
         get
         {
            double totalPrice = base.BasicPriceWithVat;
            for (int i = 0; i < SelectedComponents.Count; i++)
            {
               if (SelectedComponents[i].BasicPrice != int.MinValue)
                  totalPrice += SelectedComponents[i].BasicPriceWithVat * (SelectedComponents[i].Count);
            }

            PriceCalculationLevel calcLevel = _BusinessCore.PriceModule.PriceCalculationLevels.FindByPrimaryKey(6) as PriceCalculationLevel;
            totalPrice = CalcPrice.RoundValueEx(totalPrice, (CalcPrice.EnumRoundType)calcLevel.RoundingType,
                  _BusinessCore.PriceModule.ActiveCurrency.RoundProductPrice);

            return totalPrice;
         }
      }





      /// <summary>
      /// Sums the gross amounts of extra pays that are not included in the catalogue price, or 0
      /// when none are set. ExtraPay is assigned only when RecalculatePrice recomputes, not on a
      /// cache hit, so the sum reflects the last recomputation on this instance.
      /// </summary>
      public virtual double ExcludedExtraPayWithVat
      {
         get
         {
            double price = 0;
            RecalculatePrice(true);
            if (ExtraPay != null)
            {
               for (int i = 0; i < ExtraPay.Count; i++)
               {
                  if (ExtraPay[i].IncludeAt != Quaretix.InShop.Modules.PriceModule.ExtraPay.EnumExtraPayInclude.CATALOGUEPRICE)
                     price += ExtraPay[i].ValueWithForAmount;
               }
            }
            return price;
         }
      }

      /// <summary>
      /// Adds the five gross extra pays, skipping any equal to int.MinValue, and formats the sum
      /// with the current culture. In a culture that uses a dot for decimals and a comma for
      /// thousands, 1234.5 becomes "1,234.50".
      /// </summary>
      public virtual string ExtraPayWithVatForXml
      {
         get
         {
            double price = 0;
            RecalculatePrice(true);
            if (_PriceValues.AuthorExtraPayWithVat != int.MinValue)
               price += _PriceValues.AuthorExtraPayWithVat;
            if (_PriceValues.SettlingExtraPayWithVat != int.MinValue)
               price += _PriceValues.SettlingExtraPayWithVat;
            if (_PriceValues.UserExtraPay1WithVat != int.MinValue)
               price += _PriceValues.UserExtraPay1WithVat;
            if (_PriceValues.UserExtraPay2WithVat != int.MinValue)
               price += _PriceValues.UserExtraPay2WithVat;
            if (_PriceValues.UserExtraPay3WithVat != int.MinValue)
               price += _PriceValues.UserExtraPay3WithVat;
            return price.ToString("#,##0.00");
         }
      }

      /// <summary>
      /// Each extra-pay getter runs RecalculatePrice(true) and then reads its field from the
      /// snapshot.
      /// </summary>
      public override double SettlingExtraPay
      {
         get
         {
            RecalculatePrice(true);
            return _PriceValues.SettlingExtraPay;
         }
      }

      public override double SettlingExtraPayWithVat
      {
         get
         {
            RecalculatePrice(true);
            return _PriceValues.SettlingExtraPayWithVat;
         }
      }

      public override double AuthorExtraPay
      {
         get
         {
            RecalculatePrice(true);
            return _PriceValues.AuthorExtraPay;
         }
      }

      public override double AuthorExtraPayWithVat
      {
         get
         {
            RecalculatePrice(true);
            return _PriceValues.AuthorExtraPayWithVat;
         }
      }

      public override double UserExtraPay1
      {
         get
         {
            RecalculatePrice(true);
            return this._PriceValues.UserExtraPay1;
         }
      }

      public override double UserExtraPayWithVat1
      {
         get
         {
            RecalculatePrice(true);
            return this._PriceValues.UserExtraPay1WithVat;
         }
      }

      public override double UserExtraPay2
      {
         get
         {
            RecalculatePrice(true);
            return this._PriceValues.UserExtraPay2;
         }
      }

      public override double UserExtraPayWithVat2
      {
         get
         {
            RecalculatePrice(true);
            return this._PriceValues.UserExtraPay2WithVat;
         }
      }

      public override double UserExtraPay3
      {
         get
         {
            RecalculatePrice(true);
            return this._PriceValues.UserExtraPay3;
         }
      }

      public override double UserExtraPayWithVat3
      {
         get
         {
            RecalculatePrice(true);
            return this._PriceValues.UserExtraPay3WithVat;
         }
      }

      public object DeliveryTime
      {
         get
         {
            return getDeliveryTime();
         }
      }

      /// <summary>
      /// Names are matched in upper case, so "deliverytime" also returns the computed delivery
      /// time; every other name is handled by the base class.
      /// </summary>
      public override object GetValue(string Name)
      {
          string Name_ucase = Name.ToUpper();
          switch (Name_ucase)
          {
              case "DELIVERYTIME":
                  return this.DeliveryTime;
              case "NOTINSTORE":
                  return this.NotInStore;
              default:
                  return base.GetValue(Name);
          }
      }

      public bool OnStore
      {
         get
         {
            return this.NotInStore == false;
         }
      }

      /// <summary>
      /// With FLAG detection, or with automatic setting turned off, only the product's flag counts.
      /// Otherwise the flag still wins when set, and stock decides when it is clear.
      /// </summary>
      public bool NotInStore
      {
         get
         {
            DeliveryTimeSetting _setting = _BusinessCore.DeliveryTimeSettings;
            if (_setting.NotInStoreDetection == DeliveryTimeSetting.NotInStoreDetectionEnum.FLAG ||
               _setting.AutoSetNotInStore == false)
               return this._Product.NotInStore;
            else
            {
               if (this._Product.NotInStore)
                  return true;
               return !this.getIsInStore(_setting);
            }
         }
      }

      /// <summary>
      /// Reads the piece amount and the store amount through GetValue and unboxes both as double. A
      /// minimum of 0 means any positive stock counts. Otherwise stock must reach the minimum times
      /// the piece amount: a minimum of 2 and a piece amount of 5 need 10, so 9 is not in store.
      /// COMBINE applies the flag first. Unknown modes count as in store.
      /// </summary>
      private bool getIsInStore(DeliveryTimeSetting setting)
      {
         double pieceAmount =(double)GetValue("PIECEAMOUNT");
         double productAmount = (double)GetValue("AMOUNTINSTORE");
         switch (setting.NotInStoreDetection)
         {
            case DeliveryTimeSetting.NotInStoreDetectionEnum.FLAG:
               return Product.NotInStore == false;
            case DeliveryTimeSetting.NotInStoreDetectionEnum.AMOUNT:
               if (setting.MinAmountInStore == 0)
               {
                  return (productAmount > 0);
               }
               else
               {
                   return (productAmount >= setting.MinAmountInStore * pieceAmount);
               }
            case DeliveryTimeSetting.NotInStoreDetectionEnum.COMBINE:
               bool notFlag = Product.NotInStore;
               if (notFlag)
               {
                  return false;
               }
               else
               {
                  if (setting.MinAmountInStore == 0)
                  {
                     return (productAmount > 0);
                  }
                  else
                  {
                      return (productAmount >= setting.MinAmountInStore * pieceAmount);
                  }
               }
            default:
               return true;
         }
      }

      /// <summary>
      /// Returns the days until the next supply, a configured value, null, or the product's own
      /// delivery time. The rules are tried in order and the first match wins.
      /// </summary>
      private object getDeliveryTime()
      {
         bool _useTime = true;
         DeliveryTimeSetting _setting = _BusinessCore.DeliveryTimeSettings;
         bool _inStore = getIsInStore(_setting);
         // ALWAYS, or any mode not listed, keeps the product's own time; INSTORE uses it only for
         // stocked items and NOTINSTORE only for unstocked ones.
         switch (_setting.Mode)
         {
            case DeliveryTimeSetting.DeliveryTimeUsage.ALWAYS:
               _useTime = true;
               break;
            case DeliveryTimeSetting.DeliveryTimeUsage.INSTORE:
               _useTime = _inStore;
               break;
            case DeliveryTimeSetting.DeliveryTimeUsage.NOTINSTORE:
               _useTime = !_inStore;
               break;
         }

         // For an item not in store with a known next supply, the result is the whole days from
         // today to that date plus NextSupplyPlusDays. For example, a supply in 3 days plus 2
         // gives 5; a past supply date can give a negative number.
         if (!_inStore && _setting.UseNextSupplyDate && this.NextSupply > DBEngine.DATETIME_NULL_VALUE)
         {
            DateTime _nextSupply = this.NextSupply.Date.AddDays(_setting.NextSupplyPlusDays) ;
            return (_nextSupply-DateTime.Today ).Days;
         }
         if (_setting.UseValueForForbidden)
         {
            bool _forbidden=(bool)this.GetValue("FORBIDDEN");
            if (_forbidden)
               return _setting.ValueForForbidden;
         }
         if (_setting.UseValueForHidden)
         {
            // A forbidden product also counts as hidden here.
            bool _hidden = (bool)this.GetValue("HIDDEN") || (bool)this.GetValue("FORBIDDEN");
            if (_hidden)
               return _setting.ValueForHidden;
         }
         if (_setting.UseValueForSaleForbidden)
         {
            bool _forbidden=(bool)this.GetValue("SALEFORBIDDEN");
            if (_forbidden)
               return _setting.ValueForSaleForbidden;
         }
         // An item not in store that is on sale returns null when automatic unavailability is
         // enabled.
         if (_setting.AutoSetUnAvailableForSale && _inStore == false)
         {
             bool _sale = (bool)this.GetValue("SALE");
            if (_sale)
               return null ;
         }

         if (_useTime == true)
         {
            return this.Product.DeliveryTime;
         }
         else
         {
            // In INSTORE mode an unstocked item gets ValueForNotInStore; in NOTINSTORE mode a
            // stocked item gets ValueForInStore.
            if(_setting.Mode==DeliveryTimeSetting.DeliveryTimeUsage.INSTORE)
               return _setting.ValueForNotInStore;
            return _setting.ValueForInStore;
         }
      }

      /// <summary>
      /// Each read builds a new SelectedProduct for the first product this one is grouped with. A
      /// product that itself groups others returns itself, and any other product returns null.
      /// </summary>
      public SelectedProduct MainGroupingProduct
      {
         get
         {
            if (this.Product.GroupedWithProducts.Count > 0)
                return new SelectedProduct(_BusinessCore, this.Product.GroupedWithProducts[0].Product);
            else if(this.Product.GroupedProducts.Count > 0)
                return this;
            return null;
         }
      }

      /// <summary>
      /// An empty picture falls back to the main grouping product's picture, provided that product
      /// is not this one. MainGroupingProduct is evaluated again for each check, so a new instance
      /// may be built each time.
      /// </summary>
      public string Picture
      {
         get
         {
            if ((string.IsNullOrEmpty(Product.Picture)) &&
                this.MainGroupingProduct != null &&
                this.MainGroupingProduct.IDProduct != this.IDProduct)
            {
                return this.MainGroupingProduct.Picture;
            }
            return Product.Picture;
         }
      }

      /// <summary>
      /// Same fallback rule as Picture, applied to the thumbnail.
      /// </summary>
      public string Thumbnail
      {
         get
         {
            if ((string.IsNullOrEmpty(Product.Thumbnail)) &&
                this.MainGroupingProduct != null &&
                this.MainGroupingProduct.IDProduct != this.IDProduct)
            {
                return this.MainGroupingProduct.Thumbnail;
            }
            return Product.Thumbnail;
         }
      }

      protected override BaseAttributes Attributes
      {
         get { return _Attributes; }
      }
   }
}
