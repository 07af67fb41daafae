/*
 * Represents one chosen product inside a selection. It wraps a Product and exposes its prices,
 * discounts, extra pays, selected property values and XML feed fields. It can be built from a
 * primary key and product, from mapped query data located by a property-name prefix, or from
 * attributes already loaded. The price getters call the virtual RecalculatePrice and then read the
 * PartPriceValues struct, and the discount and percentage figures are computed from those getters.
 * Property lists and discounts load lazily: inside a SelectedProductCollection they come from the
 * collection's shared subqueries at this item's CollectionIndex, otherwise from the Product
 * itself. GetValue falls back to "Product."-prefixed names, so feed templates can read product
 * fields through this object.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Modules.PriceModule;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.BusinessLayer
{
	public class SelectedProductPart : BaseBusinessObject, ISubItemForPriceCalc
	{
		/// <summary>
		/// Number of decimal places DiscountToCatPriceWithVat rounds both prices to before
		/// subtracting, so differences below the eighth decimal place do not show up as a discount.
		/// </summary>
		private const int MAXROUNDNUMBER = 8;
		
		/// <summary>
		/// Holds the price results the public getters return after calling RecalculatePrice.
		/// Nothing in this class writes these fields, so here they stay zero unless derived code
		/// sets them.
		/// </summary>
		protected struct PartPriceValues
		{
			public double PartBasePrice;
			public double PartBasePriceWithVat;
			
			/// <summary>
			/// Per-unit values, returned by UnitPartPrice(WithVat) and through them by
			/// CustomerPrice(WithVat).
			/// </summary>
			public double UnitPartBasePriceWithVat;
			public double UnitPartBasePrice;
			
			/// <summary>
			/// Returned by PartPriceForRequiredAmount(WithVat) and through them by the
			/// CustomerPriceForRequiredCount pair.
			/// </summary>
			public double AmountPartBasePriceWithVat;
			public double AmountPartBasePrice;

            /// <summary>
            /// Catalogue figures read by CataloguePrice(WithVat); the discount-to-catalogue getters
            /// compare the customer price against these.
            /// </summary>
            public double CataloguePrice;
            public double CataloguePriceWithVat;
		}
		
		/// <summary>
		/// The struct is a value type, so the field holds the numbers directly and starts with
		/// every value at zero.
		/// </summary>
		protected PartPriceValues _PartPriceValues = new PartPriceValues();
		
		protected Product _Product = null;
		/// <summary>
		/// While true, the next read of SelectedPropertyValues clears the list and refills it from
		/// product defaults; _DefaultPropsLoaded records that this has happened, after which
		/// AssignDefaultProperties no longer re-arms the flag.
		/// </summary>
		protected bool _AssignDefaultProps = true;
		protected bool _DefaultPropsLoaded = false;
		/// <summary>
		/// Cached recommended price, rebuilt by GetRecommendedPrice when it is null or when its
		/// currency id differs from the active currency.
		/// </summary>
		CalcPrice _RecomendedPrice = null;
		
        /// <summary>
        /// Builds a part around an already loaded Product and stores the given key in Attributes;
        /// unlike the other public constructors it sets no save state.
        /// </summary>
        public SelectedProductPart(BusinessCore inBusinessCore, Product inProduct, int PrimaryKey): base(inBusinessCore)
		{
			_Product = inProduct;
			Attributes.SetPrimaryKey(PrimaryKey);
		}
		
		protected SelectedProductPart(BusinessCore inBusinessCore): base(inBusinessCore) { }
		
		/// <summary>
		/// Reads the part from mapped query data: the table found for PropertyName supplies the
		/// prefix, and the product table is then looked up under that prefix. A missing part table
		/// or product table throws ERecodSetDataMissing.
		/// </summary>
		public SelectedProductPart(BusinessCore inBusinessCore, ObjectData Data, string PropertyName): base(inBusinessCore)
		{
			_SaveState = EnumSaveState.UNREAD;

			string PrefixProduct = String.Empty;
			BusinessConfig.MappedTable ts = Data.FindTable(PropertyName);
			if (ts != null)
			{
				_Prefix = ts.Prefix;
				base._PropertyName = PropertyName;
				
				_ObjectData = Data;
                // With prefix "Sel" the product table name becomes "Sel.Product"; with an empty
                // prefix it is just "Product".
                if (_Prefix != String.Empty) PrefixProduct = _Prefix + ".";
				PrefixProduct += "Product";
				ts = Data.FindTable(PrefixProduct);
				if (ts != null)
				{
					_Product = new Product(inBusinessCore, _ObjectData, PrefixProduct);
					// In this path the part takes the product's primary key, so both carry the
					// same key.
					Attributes.SetPrimaryKey(_Product.PrimaryKey);
				}
				else throw new ERecodSetDataMissing("Product data missing");
			}
			else throw new ERecodSetDataMissing("SelectedProduct data missing");
		}
		
		/// <summary>
		/// Wraps attributes loaded elsewhere, so the part starts as UNCHANGED rather than UNREAD.
		/// </summary>
		public SelectedProductPart(BusinessCore inBusinessCore, ObjectAttributes objAttrs): base(inBusinessCore, objAttrs)
		{
			_SaveState = EnumSaveState.UNCHANGED;
		}
		
		/// <summary>
		/// Direct cast of the base Attributes; it throws InvalidCastException if the base holds a
		/// different attribute type.
		/// </summary>
		public SelectedProductPartAttributes SelProdPartAttributes { get { return (SelectedProductPartAttributes)Attributes; } }
		
		public double Count { 
			get { 
				return SelProdPartAttributes.Count; 
			} 
			set { 
				SelProdPartAttributes.Count = value; 
			} 
		}
		
		public int IDSelectedItem { get { return SelProdPartAttributes.IDSelectedItem; } }
		
		/// <summary>
		/// Reads through _Product, so it throws NullReferenceException for a part built without a
		/// product.
		/// </summary>
		public int IDProduct { get { return _Product.IDProduct; } }
		
		/// <summary>
		/// Both recommended price getters refresh the cache first, so after the active currency
		/// changes they return a price built for the new currency.
		/// </summary>
		public double RecommendedPrice {
			get {
				GetRecommendedPrice();
				return _RecomendedPrice.Value;
			}
		}
		
		public double RecommendedPriceWithVat {
			get {
				GetRecommendedPrice();
				return _RecomendedPrice.ValueWithVat;
			}
		}
		
		/// <summary>
		/// Searches the product's recommended price list. A price in the active currency wins at
		/// once and ends the loop; otherwise the last matching price in the default currency is
		/// kept. With [default-currency price, active-currency price] it takes the second; with
		/// only the default-currency price it takes that one and converts it. The chosen price is
		/// wrapped in CalcPrice with the product's VAT rate for the active VAT country.
		/// </summary>
		void GetRecommendedPrice() {
			if(_RecomendedPrice == null || _RecomendedPrice.Currency.IDCurrency != _BusinessCore.PriceModule.ActiveCurrency.IDCurrency) {
				Price Price = null;
                // Only a positive list id is searched; zero or less skips straight to the fallback
                // below.
                if (Product.IDRecommendedPriceList > 0)
				{
					for (int i = 0; i < Product.Prices.Count; i++)
					{
						if (Product.Prices[i].IDPriceList == Product.IDRecommendedPriceList)
						{
							if (Product.Prices[i].IDCurrency == _BusinessCore.PriceModule.ActiveCurrency.IDCurrency)
							{
								Price = Product.Prices[i];
								break;
							}
							else if (Product.Prices[i].IDCurrency == _BusinessCore.PriceModule.DefaultCurrency.IDCurrency)
							{
								Price = Product.Prices[i];
							}
						}
					}
					if (Price != null)
					{
						_RecomendedPrice = new CalcPrice(_BusinessCore, Price, _BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(Product.IDVATRate));
						// VAT figures are computed on the source price first, and only then is the
						// price moved to the active currency.
						_RecomendedPrice.CalculatePricesForVat(_RecomendedPrice.CountryVatRate);
						_RecomendedPrice.ExchangeCurrency(_BusinessCore.PriceModule.ActiveCurrency);
					}
				}
				// The cache is null only before the first build, so the zero-price fallback in the
				// active currency applies on first use; it keeps the getters from dereferencing
				// null.
				if (_RecomendedPrice == null)
				{
					_RecomendedPrice = new CalcPrice(_BusinessCore, _BusinessCore.PriceModule.ActiveCurrency, _BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(Product.IDVATRate));
                    _RecomendedPrice.Value = 0.00;
                    _RecomendedPrice.ValueWithVat = 0.00;
				}
			}
		}
		
		/// <summary>
		/// A supply date before today, or a missing product, returns DBEngine.DATETIME_NULL_VALUE;
		/// today or any later date passes through unchanged.
		/// </summary>
		public DateTime NextSupply
		{
			get
			{
				if (_Product != null)
				{
					if (_Product.NextSupply < DateTime.Today) return DBEngine.DATETIME_NULL_VALUE;
					else return _Product.NextSupply;
				}
				else return DBEngine.DATETIME_NULL_VALUE;
			}
		}
		
		/// <summary>
		/// Replaces an earlier choice of the same property: the first existing value whose
		/// refinement compares equal is removed, then the new value is appended. Reading
		/// SelectedPropertyValues here first loads pending defaults, so a default for the same
		/// property is replaced rather than added again later.
		/// </summary>
		public SelectedPropertyValue AddNewSelectedProperty(ProductPropertyRefinement ProductProperty, ProductPropertyTextValueRefinement propTextRefinement, Object SelectedValue)
		{
			SelectedPropertyValue SelPropVal = null;
			
			// nejdříve se podívá, zda daná vlastnost není již zvolena na 2 místech
			for (int i = 0; i < SelectedPropertyValues.Count; i++)
			{
				if (SelectedPropertyValues[i].ProductPropertyRefinement.Compare(ProductProperty))
				{
					SelectedPropertyValues.Remove(i);
					// Only the first match is removed before the loop stops.
					break;
				}
			}

            SelPropVal = new SelectedPropertyValue(_BusinessCore, this, ProductProperty, propTextRefinement, SelectedValue);
			SelectedPropertyValues.Add(SelPropVal);
			
			return SelPropVal;
		}
		
		#region Productv
		
		public Product Product { get { return _Product; } }
		
		
		/// <summary>
		/// Shared by GetParameters and Parameters. GetParameters always reloads it, while
		/// Parameters loads only when it is null, so after a GetParameters call Parameters returns
		/// that ordering.
		/// </summary>
		ProductPropertyRefinementCollection _Parameters = null;
		/// <summary>
		/// Loads the non-selectable properties (Selectable = 0) ordered by the constraint named
		/// inOrdering. Inside a SelectedProductCollection the ordering and filter go onto the
		/// collection's shared properties subquery, and this item's rows are picked by
		/// CollectionIndex. A standalone part uses the product's own parameters, limited to the
		/// current language.
		/// </summary>
		public ProductPropertyRefinementCollection GetParameters(string inOrdering)
		{
			if (_ParentCollection is SelectedProductCollection)
			{
				SubQueryPageCollection spp = ((SelectedProductCollection)_ParentCollection).GetProperties();
				spp.DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint(inOrdering)));
				WhereFilterValue wfv = spp.DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("Selectable"));
				wfv.CompareOperator = EnumCompareOperator.ISEQUAL;
				wfv.Value = 0;
				_Parameters = (ProductPropertyRefinementCollection)spp.FindValuesByID(this.CollectionIndex);
			}
			else
			{
			    _Parameters = _Product.ProductParameters;
			    _Parameters.DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint(inOrdering)));
			    _Parameters.DynamicSql.ForCurrentLang = true;
			}
			return _Parameters;
		}
		
		/// <summary>
		/// Same loading as GetParameters with the "Ordering" constraint, but done once and then
		/// cached in _Parameters.
		/// </summary>
		public ProductPropertyRefinementCollection Parameters
		{
			get
			{
				if (_Parameters == null)
				{
				    if (_ParentCollection is SelectedProductCollection)
				    {
					    SubQueryPageCollection spp = ((SelectedProductCollection)_ParentCollection).GetProperties();
					    spp.DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint("Ordering")));
					    WhereFilterValue wfv = spp.DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("Selectable"));
					    wfv.CompareOperator = EnumCompareOperator.ISEQUAL;
					    wfv.Value = 0;
					    _Parameters = (ProductPropertyRefinementCollection)spp.FindValuesByID(this.CollectionIndex);
				    }
				    else
				    {
				        _Parameters = _Product.ProductParameters;
				        _Parameters.DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint("Ordering")));
				        _Parameters.DynamicSql.ForCurrentLang = true;
				    }
				}
				return _Parameters;
			}
		}
		
		#endregion
		#region SelectedPropertyValues
		
		SelectedPropertyValueCollection _SelectedPropertyValues = null;
		/// <summary>
		/// Created on first read and marked ManuallyFilled, because its values are added here in
		/// code. While defaults are pending it is cleared and refilled with one value per
		/// selectable property (Selectable = 1) that has a default. The flags are then flipped, so
		/// later reads return the list untouched and choices made through AddNewSelectedProperty
		/// survive.
		/// </summary>
		public SelectedPropertyValueCollection SelectedPropertyValues
		{
			get
			{
				if (_SelectedPropertyValues == null) {
					_SelectedPropertyValues = new SelectedPropertyValueCollection(_BusinessCore, "SelectedPropertyValues", this);
					_SelectedPropertyValues.ManuallyFilled = true;
				}
				if (_AssignDefaultProps)
				{
					_SelectedPropertyValues.Clear();
					
					SelectedPropertyValue SelPropVal;
					ProductPropertyRefinementCollection SelectablePropertyValues;
					if (_ParentCollection is SelectedProductCollection) {
						SubQueryPageCollection spp = ((SelectedProductCollection)_ParentCollection).GetProperties();
						WhereFilterValue wfv = spp.DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("Selectable"));
						wfv.CompareOperator = EnumCompareOperator.ISEQUAL;
						wfv.Value = 1;
						SelectablePropertyValues = (ProductPropertyRefinementCollection)spp.FindValuesByID(this.CollectionIndex);
					} else {
						SelectablePropertyValues = _Product.SelectableProps;
						SelectablePropertyValues.DynamicSql.ForCurrentLang = true;
					}
					for (int PropIdx = 0; PropIdx < SelectablePropertyValues.Count; PropIdx++)
					{
						// A default counts only if it is non-null and its string form is
						// non-empty: a numeric default of 0 is kept because its text is "0", but
						// empty text is skipped.
						if (SelectablePropertyValues[PropIdx].DefaultValue != null && SelectablePropertyValues[PropIdx].DefaultValue.ToString() != String.Empty) {
							SelPropVal = new SelectedPropertyValue(_BusinessCore, this, SelectablePropertyValues[PropIdx], SelectablePropertyValues[PropIdx].DefaultProductPropertyTextValueRefinement, SelectablePropertyValues[PropIdx].DefaultValue);
							_SelectedPropertyValues.Add(SelPropVal);
						}
					}
					// Clearing this flag is what stops the next read from wiping the list again.
					_AssignDefaultProps = false;
					_DefaultPropsLoaded = true;
				}
				return _SelectedPropertyValues;
			}
		}

        /// <summary>
        /// True while defaults are pending or once they have been loaded.
        /// </summary>
        protected bool UseDefaultProps()
		{
			return _AssignDefaultProps || _DefaultPropsLoaded;
		}
		
		/// <summary>
		/// Re-arms default loading only if defaults were never loaded; once they are, calls do
		/// nothing and existing selections stay.
		/// </summary>
		public virtual void AssignDefaultProperties()
		{
			if(!_DefaultPropsLoaded) _AssignDefaultProps = true;
		}
		
		#endregion
		#region ProductDiscounts

		protected ProductDiscountCollection _ProductDiscounts = null;
        /// <summary>
        /// Created lazily for the product. Inside a SelectedProductCollection it is tied to the
        /// collection's shared discount subquery and to this item's CollectionIndex in it.
        /// </summary>
        public virtual ProductDiscountCollection ProductDiscounts
		{
			get
			{
				if (_ProductDiscounts == null) { 
					_ProductDiscounts = new ProductDiscountCollection(_BusinessCore, "ProductDiscounts", this._Product);
					
					if (_ParentCollection != null && _ParentCollection is SelectedProductCollection) {
						_ProductDiscounts.ParentSubQueryCollection = ((SelectedProductCollection)_ParentCollection).GetDiscounts();
						_ProductDiscounts.ParentSubQueryItemIndex = this.CollectionIndex;
					}
				}
				return _ProductDiscounts;
			}
		}

        /// <summary>
        /// Reads through ProductDiscounts, so the first access also creates the discount
        /// collection.
        /// </summary>
        public Discount ActionDiscount
        {
            get
            {
                return ProductDiscounts.FindActionProductDiscount();
            }
        }

		#endregion
		#region GetValue

        /// <summary>
        /// Lower-case names that GetValue redirects to Feed-prefixed properties while feed mode is
        /// on. The match ignores case but the original casing is kept, so "Name" becomes
        /// "FeedName".
        /// </summary>
        string[] FeedProps = new string[] { "categorytext", "categoryurl", "fullcategorytext", "deliverytime", "notinstore", "description", "name" };
        /// <summary>
        /// Looks the name up on this part first. It falls back to "Product." plus the name when the
        /// result is null or the part has no such property. Other exceptions propagate, and if both
        /// lookups yield null the result is null.
        /// </summary>
        public override Object GetValue(string Name)
        {
            if (_BusinessCore.XmlFeedMode)
            {
                if (Array.IndexOf(FeedProps, Name.ToLower()) > -1) Name = "Feed" + Name;
            }
            Object obj;
            try
            {
                obj = base.GetValue(Name);
                if (obj == null) obj = base.GetValue("Product." + Name);
            }
            catch (EPropertyNotFound)
            {
                obj = base.GetValue("Product." + Name);
            }
            return obj;
        }
		
		#endregion
		#region Prices


        /// <summary>
        /// CENA ZBOZI PO ZLEVNENI
        /// </summary>
        public double PartBasePrice
		{
			// Every price getter runs RecalculatePrice(true) before reading its cached field;
			// AppliedDiscounts is the only caller here passing false.
			get { RecalculatePrice(true); return _PartPriceValues.PartBasePrice; }
		}
		
		/// <summary>
        /// CENA ZBOZI S DPH PO ZLEVNENI
        /// </summary>
        public double PartBasePriceWithVat
		{
			get
			{
				RecalculatePrice(true);
				return _PartPriceValues.PartBasePriceWithVat;
			}
		}
		
		/// <summary>
        /// JEDNOTKOVA CENA ZBOZI S DPH PO ZLEVNENI, JE TO JAKOBY CENA ZBOZI
        /// </summary>
        public double UnitPartPriceWithVat
		{
			get
			{
				RecalculatePrice(true);
				return _PartPriceValues.UnitPartBasePriceWithVat;
			}
		}
		
		/// <summary>
        /// JEDNOTKOVA CENA ZBOZI BEZ DPH PO ZLEVNENI, JE TO JAKOBY CENA ZBOZI
        /// </summary>
        public double UnitPartPrice
		{
			get
			{
				RecalculatePrice(true);
				return _PartPriceValues.UnitPartBasePrice;
			}
		}
		
		/// <summary>
        /// CENA ZBOZI S DPH PRO POZADOVANE MNOZSTVI PO ZLEVNENI
        /// </summary>
        public double PartPriceForRequiredAmountWithVat
		{
			get
			{
				RecalculatePrice(true);
				return _PartPriceValues.AmountPartBasePriceWithVat;
			}
		}
		
		/// <summary>
        /// CENA ZBOZI BEZ DPH PRO POZADOVANE MNOZSTVI PO ZLEVENI
        /// </summary>
        public double PartPriceForRequiredAmount
		{
			get
			{
				RecalculatePrice(true);
				return _PartPriceValues.AmountPartBasePrice;
			}
		}
		
		/// <summary>
		/// Called before each price read. The body here is empty, so in this class the price fields
		/// stay zero and ExtraPay keeps whatever its setter was given; an override can use
		/// IsRecalculatingRequired to decide when to refill them.
		/// </summary>
		public virtual void RecalculatePrice(bool SupportedCache) {
			
		}
		
		/// <summary>
		/// True when prices were never loaded, or when the active VAT country or currency differs
		/// from the recorded _IDCountry and _IDCurrency. For example, prices recorded in currency 1
		/// while currency 2 is now active give true. Nothing in this class sets these fields, so
		/// whoever recalculates must update them, or the result stays true.
		/// </summary>
		protected bool IsRecalculatingRequired()
		{
			bool Required = !_PricesLoaded;
			
			if (!Required) {
				Required = _IDCountry != _BusinessCore.PriceModule.ActiveVatCountry.IDCountry || !(_IDCurrency == _BusinessCore.PriceModule.ActiveCurrency.IDCurrency);
			}
			
		    return Required;
		}

        #region Discounts
		
		/// <summary>
		/// State read by IsRecalculatingRequired; int.MinValue stands for no recorded currency or
		/// country, and _PricesLoaded false forces the first calculation.
		/// </summary>
		protected bool _PricesLoaded = false;
		protected int _IDCurrency = int.MinValue;
		protected int _IDCountry = int.MinValue;
		
		protected AppliedDiscountCollection _AppliedDiscounts = null;
		/// <summary>
		/// The collection is created on first read, and RecalculatePrice(false) then runs on every
		/// read before the collection is returned.
		/// </summary>
		public AppliedDiscountCollection AppliedDiscounts
		{
			get { 
				if (_AppliedDiscounts == null) _AppliedDiscounts = new AppliedDiscountCollection(_BusinessCore, "AppliedDiscounts", this); 
				RecalculatePrice(false);
				return _AppliedDiscounts;
			}
		}
		
		/// <summary>
		/// Katalogova cena v mene katalogu a bez DPH po zaokrouhleni
		/// </summary>
        public virtual double CataloguePrice
        {
            get { RecalculatePrice(true); return _PartPriceValues.CataloguePrice; }
        }

        /// <summary>
        /// Katalogova cena v mene katalogu a s DPH po zaokrouhleni
        /// </summary>
        public virtual double CataloguePriceWithVat
        {
            get
            {
                RecalculatePrice(true);
                return _PartPriceValues.CataloguePriceWithVat;
            }
        }
		
		/// <summary>
        /// Cena k nakoupeni - s DPH
		/// </summary>
		public virtual double CustomerPriceWithVat
		{
			// Customer prices are the unit prices after discount; the ForRequiredCount pair below
			// returns the amount values instead.
			get
			{
				return this.UnitPartPriceWithVat;
			}
		}
		
		/// <summary>
        /// Cena k nakoupeni - bez DPH
		/// </summary>
		public virtual double CustomerPrice
		{
			get
			{
				return this.UnitPartPrice;
			}
		}
		
		/// <summary>
        /// Cena k nakoupeni pro požadované množství - bez DPH
		/// </summary>
		public virtual double CustomerPriceForRequiredCount
		{
			get
			{
				return this.PartPriceForRequiredAmount;
			}
		}
		
		/// <summary>
        /// Cena k nakoupeni pro požadované množství - s DPH
		/// </summary>
		public virtual double CustomerPriceForRequiredCountWithVat
		{
			get
			{
				return PartPriceForRequiredAmountWithVat;
			}
		}

		/// <summary>
        /// Cena po aplikování pevných slev i bez DPH
		/// </summary>
		public virtual double BasicPrice{
			get
			{
				return PartBasePrice;
			}
		}

		/// <summary>
        /// Cena po aplikování pevných slev i včetně DPH
		/// </summary>
		public virtual double BasicPriceWithVat{
			get
			{
				return PartBasePriceWithVat;
			}
		}

		/// <summary>
		/// Procentualne vyjádření slevy proti ceně v katalogu
		/// </summary>
        public virtual double ProcentualDiscountToCatPrice
        {
            get
            {
                // Divides the money discount by the rounded catalogue price, the same rounding
                // DiscountToCatPrice uses. For example, catalogue 200 and customer 150 give 50 /
                // 200 * 100 = 25. With a zero divisor the double division gives infinity or NaN
                // rather than throwing.
                return this.DiscountToCatPrice / RoundCatalogueNumberForDiscountCalc() * 100;
            }
        }
		
		/// <summary>
		/// Procentualne vyjádření slevy proti ceně v katalogu
		/// </summary>
        public virtual double ProcentualDiscountToCatPriceWithVat
		{
			get
            {
                // Unlike the net version, this divides by the unrounded CataloguePriceWithVat.
                return this.DiscountToCatPriceWithVat / this.CataloguePriceWithVat * 100;
			}
		}

		/// <summary>
		/// Procentualne vyjádření slevy proti ceně v katalogu pro XML feed
		/// </summary>
        public virtual double XmlProcentualDiscountWithVat
		{
			get
            {
                // Same ratio rounded to two decimals for the feed, for example 33.3333 becomes
                // 33.33.
                return Math.Round(this.DiscountToCatPriceWithVat / this.CataloguePriceWithVat * 100, 2);
			}
		}

        /// <summary>
        /// Sleva prachy bez DPH
        /// </summary>
        public double DiscountToCatPrice
        {
            get
            {
                // Both prices are rounded with the module's RoundType and the active currency's
                // product rounding before subtracting. The result is catalogue minus customer, so
                // a lower customer price gives a positive discount, for example 120 - 100 = 20. A
                // zero customer price returns the whole catalogue price, and with both prices zero
                // the result is 0.
                double curCustomerPrice = CalcPrice.RoundValueEx(this.CustomerPrice, _BusinessCore.PriceModule.RoundType, _BusinessCore.PriceModule.ActiveCurrency.RoundProductPrice);
                double curCatalogPrice = RoundCatalogueNumberForDiscountCalc();
                if (curCustomerPrice != 0) return -(curCustomerPrice - curCatalogPrice);
				else if (curCatalogPrice != 0) return curCatalogPrice;
				else return 0;
            }
        }

        /// <summary>
        /// Shared by DiscountToCatPrice and ProcentualDiscountToCatPrice, so the discount and its
        /// base are rounded the same way.
        /// </summary>
        private double RoundCatalogueNumberForDiscountCalc()
        {
			return CalcPrice.RoundValueEx(this.CataloguePrice, _BusinessCore.PriceModule.RoundType, _BusinessCore.PriceModule.ActiveCurrency.RoundProductPrice);
        }

		
        /// <summary>
        /// Sleva prachy s DPH
		/// </summary>
		public double DiscountToCatPriceWithVat
		{
			get
			{
                // Rounds to MAXROUNDNUMBER decimals instead of applying the currency rule. A zero
                // customer price gives 0 here, whereas the net version returns the catalogue
                // price.
                double curCustomerPrice = Math.Round(this.CustomerPriceWithVat, MAXROUNDNUMBER);
                double cutCatalogPrice = Math.Round(this.CataloguePriceWithVat, MAXROUNDNUMBER);
                if (curCustomerPrice != 0) return -(curCustomerPrice - cutCatalogPrice);
				else return 0;
			}
		}

		/// <summary>
		/// Procentualne vyjádření slevy proti ceně po aplikování pevných slev v katalogu
		/// </summary>
        public double ProcentualDiscountToBasicPrice
        {
            get
            {
                // For example, basic 100 and customer 90 give 10 / 100 * 100 = 10.
                return DiscountToBasicPrice / BasicPrice * 100;
            }
        }

        public bool IsBasicDiscount
        {
			get
			{
				// Tests the VAT-inclusive difference, so any nonzero gap between the basic and
				// catalogue prices with VAT counts, whatever its sign.
				return BasicDiscountWithVat != 0.0;
			}
        }

        public bool IsDiscountToBasicPrice
        {
            get
            {
                // Exact comparison with zero on the computed discount; any nonzero result,
                // including a negative one, counts.
                return DiscountToBasicPrice != 0.00;
            }
        }

        public bool IsDiscountToCatPrice
        {
            get
            {
                return DiscountToCatPrice != 0.00;
            }
        }

		/// <summary>
		/// Procentualne vyjádření slevy proti ceně po aplikování pevných slev v katalogu
		/// </summary>
		public double ProcentualDiscountToBasicPriceWithVat
		{
			get
			{
			    return DiscountToBasicPriceWithVat / BasicPriceWithVat * 100;
			}
		}

		/// <summary>
		/// Sleva proti ceně po aplikování pevných slev v katalogu
		/// </summary>
        public double DiscountToBasicPrice
        {
            get
            {
                // Only the customer price is rounded and BasicPrice is used as stored. The result
                // is BasicPrice minus the rounded customer price, or 0 when the rounded customer
                // price is zero.
                double curCustomerPrice = CalcPrice.RoundValueEx(this.CustomerPrice, _BusinessCore.PriceModule.RoundType, _BusinessCore.PriceModule.ActiveCurrency.RoundProductPrice);
                
                if (curCustomerPrice != 0) return -(curCustomerPrice - this.BasicPrice);
                else return 0;
            }
        }

        /// <summary>
        /// Sleva proti ceně po aplikování pevných slev v katalogu včetně DPH
        /// </summary>
        public double DiscountToBasicPriceWithVat
        {
            get
            {
                // Same as DiscountToBasicPrice, rounding the VAT-inclusive customer price with the
                // same rule.
                double curCustomerPrice = CalcPrice.RoundValueEx(this.CustomerPriceWithVat, _BusinessCore.PriceModule.RoundType, _BusinessCore.PriceModule.ActiveCurrency.RoundProductPrice);

                if (curCustomerPrice != 0) return -(curCustomerPrice - this.BasicPriceWithVat);
                else return 0;
            }
        }
		
        
		
        /// <summary>
        /// Procentní sreva proti katalogove cene
        /// </summary>
		public double ProcentualBasicDiscount
		{
			get
			{
				// For example, basic 80 and catalogue 100 give (1 - 0.8) * 100 = 20.
				return (1 - BasicPrice / CataloguePrice) * 100;
			}
		}
		
        /// <summary>
        /// Procentní sreva proti katalogove cene
        /// </summary>
		public double ProcentualBasicDiscountWithVat
		{
			get
			{
				return (1 - BasicPriceWithVat / CataloguePriceWithVat) * 100;
			}
		}
        /// <summary>
        /// Sleva k cene po aplikaci pevnych slev bez DPH
        /// </summary>
		public double BasicDiscount
		{
			get
			{
				// Catalogue minus basic price: catalogue 100 and basic 80 give 20.
				return -BasicPrice + CataloguePrice;
			}
		}

        /// <summary>
        /// Sleva k cene po aplikaci pevnych slev include DPH
        /// </summary>
		public double BasicDiscountWithVat
		{
			get
			{
				// Basic minus catalogue price with VAT: basic 96 and catalogue 120 give -24.
				// IsBasicDiscount only checks whether this is nonzero.
				return BasicPriceWithVat - CataloguePriceWithVat;
			}
		}

		#endregion Discounts


		/// <summary>
		/// Seznam poplatku (zaloh i za dopravu)
		/// </summary>
		List<ExtraPay> _ExtraPay = null;
		/// <summary>
		/// Stays null until it is assigned through this internal setter or by derived code.
		/// </summary>
		virtual internal List<ExtraPay> ExtraPay
		{
			get { return _ExtraPay; }
			set { _ExtraPay = value; }
		}
		/// <summary>
		/// Dopravne/zaloha bez DPH pri vyrovnani objednavky
		/// </summary>
		public virtual double SettlingExtraPay
		{
			// Calls RecalculatePrice only while ExtraPay is still null, then sums the net values
			// of entries whose definition type is EXTRAPAY_1. For example, entries of 50 and 30 of
			// that type plus 20 of another type give 80.
			get
			{
				if (ExtraPay == null) RecalculatePrice(true);
				double Ret = 0;
				for (int i = 0; i < ExtraPay.Count; i++)
				{
					if (ExtraPay[i].ExtraPayDef.DiscountType == (int)EnumDiscountType.EXTRAPAY_1)
					{
						Ret += ExtraPay[i].Value;
					}
				}
				return Ret;
			}
		}
		
		/// <summary>
		/// Dopravne/zaloha s DPH pri vyrovnani objednavky
		/// </summary>
		public virtual double SettlingExtraPayWithVat
		{
			get
			{
				double Ret = 0;
				if (ExtraPay == null) RecalculatePrice(true);
				for (int i = 0; i < ExtraPay.Count; i++)
				{
					if (ExtraPay[i].ExtraPayDef.DiscountType == (int)EnumDiscountType.EXTRAPAY_1)
					{
						Ret += ExtraPay[i].ValueWithVat;
					}
				}
				return Ret;
			}
		}
		
		/// <summary>
		/// Autorska odmena bez DPH
		/// </summary>
		public virtual double AuthorExtraPay
		{
			// Sums the net values of EXTRAPAY_2 entries. Unlike the settling sums, it does not
			// call RecalculatePrice first, so it reads the list as it stands.
			get
			{
				double Ret = 0;
				for (int i = 0; i < ExtraPay.Count; i++)
				{
					if (ExtraPay[i].ExtraPayDef.DiscountType == (int)EnumDiscountType.EXTRAPAY_2)
					{
						Ret += ExtraPay[i].Value;
					}
				}
				return Ret;
			}
		}
		
		/// <summary>
		/// Soucet poplatku daneho typu bez DPH a s DPH
		/// </summary>
		protected void RecalculatePay(EnumDiscountType type, out double Price, out double WithVat)
		{
            Price = 0;
            WithVat = 0;
			for (int i = 0; i < ExtraPay.Count; i++)
			{
                if (ExtraPay[i].ExtraPayDef.DiscountType == (int)type)
				{
				    Price = Price + ExtraPay[i].Value;
				    WithVat = WithVat + ExtraPay[i].ValueWithVat;

				}
			}
		}

		/// <summary>
		/// Autorska odmena s DPH
		/// </summary>
		public virtual double AuthorExtraPayWithVat
		{
			get
			{
				double Ret = 0;
				for (int i = 0; i < ExtraPay.Count; i++)
				{
					if (ExtraPay[i].ExtraPayDef.DiscountType == (int)EnumDiscountType.EXTRAPAY_2)
					{
						Ret += ExtraPay[i].ValueWithVat;
					}
				}
				return Ret;
			}
		}
		
		/// <summary>
		/// Jine poplatky za zbozi bez DPH
		/// </summary>
		public virtual double UserExtraPay1
		{
			// The three user extra pay pairs read EXTRAPAY_3, EXTRAPAY_4 and EXTRAPAY_5 in that
			// order. Like the author sums, they read ExtraPay without recalculating.
			get
			{
				double Ret = 0;
				for (int i = 0; i < ExtraPay.Count; i++)
				{
					if (ExtraPay[i].ExtraPayDef.DiscountType == (int)EnumDiscountType.EXTRAPAY_3)
					{
						Ret += ExtraPay[i].Value;
					}
				}
				return Ret;
			}
		}
		
		/// <summary>
		/// Jine poplatky za zbozi s DPH
		/// </summary>
		public virtual double UserExtraPayWithVat1
		{
			get
			{
				double Ret = 0;
				for (int i = 0; i < ExtraPay.Count; i++)
				{
					if (ExtraPay[i].ExtraPayDef.DiscountType == (int)EnumDiscountType.EXTRAPAY_3)
					{
						Ret += ExtraPay[i].ValueWithVat;
					}
				}
				return Ret;
			}
		}
		
		/// <summary>
		/// Jine poplatky za zbozi bez DPH
		/// </summary>
		public virtual double UserExtraPay2
		{
			// Net sum of the EXTRAPAY_4 entries.
			get
			{
				double Ret = 0;
				for (int i = 0; i < ExtraPay.Count; i++)
				{
					if (ExtraPay[i].ExtraPayDef.DiscountType == (int)EnumDiscountType.EXTRAPAY_4)
					{
						Ret += ExtraPay[i].Value;
					}
				}
				return Ret;
			}
		}
		
		/// <summary>
		/// Jine poplatky za zbozi s DPH
		/// </summary>
		public virtual double UserExtraPayWithVat2
		{
			get
			{
				double Ret = 0;
				for (int i = 0; i < ExtraPay.Count; i++)
				{
					if (ExtraPay[i].ExtraPayDef.DiscountType == (int)EnumDiscountType.EXTRAPAY_4)
					{
						Ret += ExtraPay[i].ValueWithVat;
					}
				}
				return Ret;
			}
		}
		
		/// <summary>
		/// Jine poplatky za zbozi bez DPH
		/// </summary>
		public virtual double UserExtraPay3
		{
			// Net sum of the EXTRAPAY_5 entries.
			get
			{
				double Ret = 0;
				for (int i = 0; i < ExtraPay.Count; i++)
				{
					if (ExtraPay[i].ExtraPayDef.DiscountType == (int)EnumDiscountType.EXTRAPAY_5)
					{
						Ret += ExtraPay[i].Value;
					}
				}
				return Ret;
			}
		}

        /// <summary>
        /// Jine poplatky za zbozi s DPH
        /// </summary>
        public virtual double UserExtraPayWithVat3
        {
            get
            {
                double Ret = 0;
                for (int i = 0; i < ExtraPay.Count; i++)
                {
                    if (ExtraPay[i].ExtraPayDef.DiscountType == (int)EnumDiscountType.EXTRAPAY_5)
                    {
                        Ret += ExtraPay[i].ValueWithVat;
                    }
                }
                return Ret;
            }
        }

		#endregion

        /// <summary>
        /// Reads the configured title property from the product and falls back to Product.Name when
        /// the result is null or empty. The value is cast to string, so a non-string property value
        /// throws InvalidCastException.
        /// </summary>
        public string FeedName
        {
            get
            {
                string val = string.Empty;
                if (!string.IsNullOrEmpty(_BusinessCore.XmlFeedSettings.TitleProperty) || GetPropertyInfo(_BusinessCore.XmlFeedSettings.TitleProperty) != null)
                    val = (string)this.Product.GetValue(_BusinessCore.XmlFeedSettings.TitleProperty);
                if (string.IsNullOrEmpty(val))
                {
                    val = this.Product.Name;
                }
                return val;
            }
        }

        /// <summary>
        /// A "512" in the configured property name is removed before the lookup and then caps the
        /// plain-text result. For example, "Description512" reads Description, strips its HTML and
        /// cuts a 700-character text to 512. An empty result falls back to
        /// Product.Description_PlainText512.
        /// </summary>
        public string FeedDescription
        {
            get
            {
                string val = string.Empty;
                if (!string.IsNullOrEmpty(_BusinessCore.XmlFeedSettings.DescriptionProperty) || GetPropertyInfo(_BusinessCore.XmlFeedSettings.DescriptionProperty) != null)
                {
                    string prop = _BusinessCore.XmlFeedSettings.DescriptionProperty.Replace("512", string.Empty);
                    val = (string)this.Product.GetValue(prop);
                    val = Misc.General.SafeHtml.HTMLToPlainText(val);
                    if (_BusinessCore.XmlFeedSettings.DescriptionProperty.Contains("512"))
                    {
                        if (val != null && val.Length > 512)
                            val = val.Substring(0, 512);
                    }
                }
                if (string.IsNullOrEmpty(val))
                {
                    val = this.Product.Description_PlainText512;
                }
                return val;
            }
        }

        public object FeedDeliveryTime
        {
            get
            {
                return this.Product.DeliveryTime;
            }
        }

        public string FeedCategoryUrl
        {
            get
            {
                return this.Product.CategoryUrl;
            }
        }
        /// <summary>
        /// Empty when the flag list is not configured. Otherwise it returns "0" when any listed
        /// flag is set on this part or its product and "1" when none is, the reverse of the two
        /// other flag getters.
        /// </summary>
        public string ZboziczTollFree
        {
            get
            {
                if (!string.IsNullOrEmpty(_BusinessCore.XmlFeedSettings.ZboziczPayClickEnabled))
                {
                    if (ProductHasSwitchFlag(_BusinessCore.XmlFeedSettings.ZboziczPayClickEnabled))
                        return "0";
                    else
                        return "1";
                }
                else
                    return string.Empty;
            }
        }
        /// <summary>
        /// Empty when unset; otherwise "1" when any listed flag is set and "0" when none is.
        /// </summary>
        public string ZboziczFirmycz
        {
            get
            {
                if (!string.IsNullOrEmpty(_BusinessCore.XmlFeedSettings.ZboziczShowOnFirmyCz))
                {
                    if (ProductHasSwitchFlag(_BusinessCore.XmlFeedSettings.ZboziczShowOnFirmyCz))
                        return "1";
                    else
                        return "0";
                }
                else
                    return string.Empty;
            }
        }
        /// <summary>
        /// Formats the configured product property with XmlFormatter.FormatWithNull and maps a null
        /// result to an empty string; an unset setting also gives an empty string.
        /// </summary>
        public string ZboziczMaxCPC
        {
            get
            {
                string ret = string.Empty;
                if (!string.IsNullOrEmpty(_BusinessCore.XmlFeedSettings.ZboziczPayClickValue))
                {
                    object val = this.Product.GetValue(_BusinessCore.XmlFeedSettings.ZboziczPayClickValue);
                    ret = Misc.Xml.XmlFormatter.FormatWithNull(val);
                    if (ret == null) ret = string.Empty;
                }
                return ret;
            }
        }

        /// <summary>
        /// Same formatting as ZboziczMaxCPC, driven by a separate setting.
        /// </summary>
        public string HeurekaMaxCPC
        {
            get
            {
                string ret = string.Empty;
                if (!string.IsNullOrEmpty(_BusinessCore.XmlFeedSettings.HeurekaczPayClickValue))
                {
                    object val = this.Product.GetValue(_BusinessCore.XmlFeedSettings.HeurekaczPayClickValue);
                    ret = Misc.Xml.XmlFormatter.FormatWithNull(val);
                    if (ret == null) ret = string.Empty;
                }
                return ret;
            }
        }

        /// <summary>
        /// Returns the configured property's ToString, or an empty string when the setting is unset
        /// or the value is null.
        /// </summary>
        public string HeurekaVideoUrl
        {
            get
            {
                string ret = string.Empty;
                if (!string.IsNullOrEmpty(_BusinessCore.XmlFeedSettings.HeurekaczVideoURL))
                {
                    object val = this.Product.GetValue(_BusinessCore.XmlFeedSettings.HeurekaczVideoURL);
                    if (val != null)
                    {
                        ret = val.ToString();
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Same flag logic as ZboziczFirmycz: "1" when any listed flag is set, "0" when none is,
        /// empty when unset.
        /// </summary>
        public string GoogleAdwordsEnabled
        {
            get
            {
                if (!string.IsNullOrEmpty(_BusinessCore.XmlFeedSettings.GoogleAdwordsEnabled))
                {
                    if (ProductHasSwitchFlag(_BusinessCore.XmlFeedSettings.GoogleAdwordsEnabled))
                        return "1";
                    else
                        return "0";
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// The setting is matched ignoring case. "firstlevelcategory" gives CategoryText, and
        /// "lastlevelcategory" gives the name of DefaultLevelForSearch.FirstLevel, or CategoryText
        /// when that level is null. Any other text is used as a product property name, and a null
        /// value leaves the result empty.
        /// </summary>
        public string GoogleAdwordsGrouping
        {
            get
            {
                string ret = string.Empty;
                if (!string.IsNullOrEmpty(_BusinessCore.XmlFeedSettings.GoogleAdwordsGrouping))
                {
                    switch (_BusinessCore.XmlFeedSettings.GoogleAdwordsGrouping.ToLower())
                    {
                        case "firstlevelcategory":
                            ret = this.Product.CategoryText;
                            break;
                        case "lastlevelcategory":
                            if (this.Product.DefaultLevelForSearch.FirstLevel != null)
                            {
                                ret = this.Product.DefaultLevelForSearch.FirstLevel.Name;
                            }
                            else
                            {
                                ret = this.Product.CategoryText;
                            }
                            break;
                        default:
                            object val = this.Product.GetValue(_BusinessCore.XmlFeedSettings.GoogleAdwordsGrouping);
                            if (val != null) ret = val.ToString();
                            break;
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Returns the configured product property as text, or an empty string when the setting is
        /// unset or the value is null.
        /// </summary>
        public string GoogleAdwordsLabels
        {
            get
            {
                string ret = string.Empty;
                if (!string.IsNullOrEmpty(_BusinessCore.XmlFeedSettings.GoogleAdwordsLabels))
                {
                    object val = this.Product.GetValue(_BusinessCore.XmlFeedSettings.GoogleAdwordsLabels);
                    if (val != null)
                    {
                        ret = val.ToString();
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Splits a comma-separated list, drops empty entries, and returns true at the first entry
        /// that is "all" in any case or that names a property holding boolean true. Entries are
        /// trimmed before the lookup but not before the "all" test. For example, "Action,New" is
        /// true if either property is true; null and non-boolean values count as false.
        /// </summary>
        private bool ProductHasSwitchFlag(string listFlags)
        {
            string[] vals = listFlags.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            bool flg;
            foreach (string p in vals)
            {
                if (p.ToLower() == "all")
                    return true;
                object val = this.GetValue(p.Trim());
                if (val != null && val is bool)
                {
                    flg = (bool)val;
                    if (flg) return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Parses the two inclusion settings into EnumLevelInclude, defaulting each to IFMORE when
        /// the upper-cased text is not a defined name. Enum.IsDefined compares case-sensitively, so
        /// the text is upper-cased for the test, while Enum.Parse ignores case. The results go to
        /// Product.GetFullFeedCategoryText together with the separator, the title property and the
        /// root flag.
        /// </summary>
        public string FeedFullCategoryText
        {
            get
            {
                Quaretix.InShop.BusinessLayer.XmlFeedSettings.EnumLevelInclude _reparseInclLevel = Quaretix.InShop.BusinessLayer.XmlFeedSettings.EnumLevelInclude.IFMORE;
                if (Enum.IsDefined(typeof(Quaretix.InShop.BusinessLayer.XmlFeedSettings.EnumLevelInclude), _BusinessCore.XmlFeedSettings.IncludeCategorization.ToUpper()))
                    _reparseInclLevel = (Quaretix.InShop.BusinessLayer.XmlFeedSettings.EnumLevelInclude)Enum.Parse(typeof(Quaretix.InShop.BusinessLayer.XmlFeedSettings.EnumLevelInclude), _BusinessCore.XmlFeedSettings.IncludeCategorization, true);
                Quaretix.InShop.BusinessLayer.XmlFeedSettings.EnumLevelInclude _inclDepPref = Quaretix.InShop.BusinessLayer.XmlFeedSettings.EnumLevelInclude.IFMORE;
                if (Enum.IsDefined(typeof(Quaretix.InShop.BusinessLayer.XmlFeedSettings.EnumLevelInclude), _BusinessCore.XmlFeedSettings.IncludeDepartmentCategory.ToUpper()))
                    _inclDepPref = (Quaretix.InShop.BusinessLayer.XmlFeedSettings.EnumLevelInclude)Enum.Parse(typeof(Quaretix.InShop.BusinessLayer.XmlFeedSettings.EnumLevelInclude), _BusinessCore.XmlFeedSettings.IncludeDepartmentCategory, true);
                return this.Product.GetFullFeedCategoryText(_BusinessCore.XmlFeedSettings.CategoryPathSeparator, _BusinessCore.XmlFeedSettings.TitleCategoryProperty, _inclDepPref, _reparseInclLevel, _BusinessCore.XmlFeedSettings.IncludeRootCategoryText);
            }
        }
	}
}
