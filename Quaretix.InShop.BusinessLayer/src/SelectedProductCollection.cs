/*
 * Holds the products picked by a business query and builds, on demand, the sub-queries that load
 * data tied to those products: properties, group parts, default components, discounts, component
 * discounts, prices, inlevels and product levels. Most getters create their sub-query once, keep
 * it in a field and return that instance on later calls. The two price getters rebuild when the
 * currency ID changes, and GetProperties builds a new one on every call. The Product-based
 * GetInlevels and GetProductInDiscounts instead load one collection for the current products and
 * split it into a per-product dictionary on first use. During XML export, ToXmlObject fills a
 * product's inlevels and product levels through these getters only when the export configuration
 * asks for them.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Modules;


namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// The collection of SelectedProduct objects, that represent Products selected by specific BusinessQuery
    /// </summary>
	public class SelectedProductCollection : BasicCollection
    {
		/// <summary>
		/// Each subquery field stays null until its getter first runs, then is reused for the life
		/// of this collection (the price queries while the currency stays the same).
		/// </summary>
		private SubQueryPageCollection _QueryPrices = null;
		private SubQueryPageCollection _QueryDiscounts = null;
		private SubQueryPageCollection _QueryDefCompsInGroups = null; 

		/// <summary>
		/// Only stored and returned through WithDefaultProps; it starts as true.
		/// </summary>
		private bool _WithDefaultProps = true;
		private SubQueryPageCollection _QueryGetPartsOfGroup = null;
		private SubQueryPageCollection2Ord _QueryCompProdsInDiscounts = null;
		private SubQueryPageCollection2Ord _QueryCompsInDiscounts = null;
		private SubQueryPageCollection2Ord _QueryCompPrices = null;
		/// <summary>
		/// Currency ID the cached price query was built for; int.MinValue means none has been built
		/// yet, and GetPrices rebuilds whenever the ID differs.
		/// </summary>
		private int _QueryPricesIDCurrency = int.MinValue;
		private int _QueryCompPricesIDCurrency = int.MinValue;
		/// <summary>
		/// Loaded once for all current products by GetInlevels(Product) and then split into
		/// _inlevelsForProductTable, keyed by product ID.
		/// </summary>
		private InlevelsCollection _inlevelsCollection;
		private Dictionary<int, InlevelsCollectionForProduct> _inlevelsForProductTable;
		/// <summary>
		/// Same role as _inlevelsCollection, for product-in-discount rows and
		/// _productInDiscountForProductTable.
		/// </summary>
		private ProductInDiscountCollection _productInDiscountCollection;
		private Dictionary<int, ProductInDiscountCollection> _productInDiscountForProductTable;
		private SubQueryPageCollection _inlevelsSubquery;
		private SubQueryPageCollection _productLevelsSubquery;
		/// <summary>
		/// Last config item seen by the two XML checks. When it changes, each check clears the
		/// other's cached flag, so both are worked out again for the new item.
		/// </summary>
		private ExchConfigItem _lastCfgItem;
		/// <summary>
		/// Null means the answer has not yet been worked out for _lastCfgItem.
		/// </summary>
		private bool? _InlevelsInXml;
		private bool? _ProductLevelsInXml;



		#region Constructors
		/// <summary>
		/// Another version of constructor, parameters are different
		/// </summary>
        /// <param name="inpBussinessCore"></param>
        /// <param name="Name"></param>
		public SelectedProductCollection(BusinessCore inpBussinessCore, string Name) 
			: base(inpBussinessCore, Name)
		{
		}

		/// <summary>
		/// Another version of constructor, parameters are different
		/// </summary>
		/// <param name="inpBussinessCore"></param>
		/// <param name="Name"></param>
        /// <param name="Owner"></param>
		public SelectedProductCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner)
            : base(inpBussinessCore, Name, Owner)
        {
        }


		/// <summary>
		/// Another version of constructor, parameters are different
		/// </summary>
		/// <param name="ParentCollection"></param>
		public SelectedProductCollection(BasicCollection ParentCollection)
			: base(ParentCollection)
		{
		}


		/// <summary>
		/// Another version of constructor, parameters are different
		/// </summary>
		/// <param name="inpBussinessCore"></param>
		/// <param name="objAttrsList"></param>
		public SelectedProductCollection(BusinessCore inpBussinessCore, ObjectAttributesList objAttrsList)
			: base (inpBussinessCore, objAttrsList)
		{
		}
		#endregion

		#region Public methods
		/// <summary>
		/// GetProperties
		/// </summary>
		/// <returns></returns>
		public SubQueryPageCollection GetProperties()
		{
			// Builds a new sub-query on every call, unlike the cached getters below. It is set up
			// with the intIDProduct column, the Product.IDProduct property path and the current
			// language only.
			SubQueryPageCollection InternalQueryProperties = new SubQueryPageCollection(this, typeof(ProductPropertyRefinementCollection), string.Empty);
			InternalQueryProperties.SqlColumn = "intIDProduct";
			InternalQueryProperties.InPropertyIndex = "Product.IDProduct";
			InternalQueryProperties.DynamicSql.ForCurrentLang = true;
			return InternalQueryProperties;
		}

		/// <summary>
		/// Gets a value indicating whether query with default properties
		/// </summary>
		public bool WithDefaultProps
		{
			get { return this._WithDefaultProps; }
			set { this._WithDefaultProps = value; }
		}

		/// <summary>
		/// Method GetPartsOfGroup
		/// </summary>
		/// <returns></returns>
		public SubQueryPageCollection GetPartsOfGroup()
		{
			// Built once; the filter keeps only rows whose IsGroupPart constraint equals "1", and
			// the sub-query is keyed by intIDProductAssembly.
			if (_QueryGetPartsOfGroup == null)
			{
				_QueryGetPartsOfGroup = new SubQueryPageCollection(this, typeof(ComponentOfProductCollection), string.Empty);
				FilterBindOperator DummyFilterComponentOfProduct = this._QueryGetPartsOfGroup.DynamicSql.FilterRoot;
				WhereFilterValue whDummyComponentOfProduct = DummyFilterComponentOfProduct.AddFilterValue(this._BusinessCore.Config.GetConstraint("IsGroupPart"));
				this._QueryGetPartsOfGroup.DynamicSql.ForCurrentLang = true;
				whDummyComponentOfProduct.CompareOperator = EnumCompareOperator.ISEQUAL;
				whDummyComponentOfProduct.Value = "1";
				_QueryGetPartsOfGroup.SqlColumn = "intIDProductAssembly";
				_QueryGetPartsOfGroup.InPropertyIndex = "Product.IDProduct";
			}
			return _QueryGetPartsOfGroup;
		}

		/// <summary>
		/// Method GetDefaultComponentsInGroups
		/// </summary>
		/// <returns></returns>
		public SubQueryPageCollection GetDefaultComponentsInGroups()
		{
			if (_QueryDefCompsInGroups == null)
			{
				_QueryDefCompsInGroups = new SubQueryPageCollection(this, typeof(DefaultComponentForAssemblyCollection), "ProductDiscounts");
				_QueryDefCompsInGroups.SqlColumn = "ComponentOfProduct_intIDProductAssembly";
				_QueryDefCompsInGroups.InPropertyIndex = "Product.IDProduct";
			}
			return _QueryDefCompsInGroups;
		}


		/// <summary>
		/// Method GetDiscounts
		/// </summary>
		/// <returns></returns>
		public SubQueryCollection GetDiscounts()
		{
			if (_QueryDiscounts == null)
			{
				// Built once with four sort keys, applied in this order: level depth, rights
				// holder type, the absolute-discount flag, then discount value. Reordering these
				// Add calls changes which key sorts first.
				_QueryDiscounts = new SubQueryPageCollection(this, typeof(ProductDiscountCollection), "ProductDiscounts");

				_QueryDiscounts.DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint("LevelDepth")));
				_QueryDiscounts.DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint("RightsHolderType")));
				_QueryDiscounts.DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint("IsAbsoluteDiscount")));
				_QueryDiscounts.DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint("DiscountValue")));
				_QueryDiscounts.SqlColumn = "intIDProduct";
			}			
			return _QueryDiscounts;
		}

		/// <summary>
		/// Method GetCompProductsInDiscount
		/// </summary>
		/// <returns></returns>
		public SubQueryPageCollection GetCompProductsInDiscount()
		{
			if (_QueryCompProdsInDiscounts == null)
			{
				// Same four sort keys as GetDiscounts, but this is the two-level sub-query kind,
				// named "SelectedComponents", with rows tied to the component's product ID.
				_QueryCompProdsInDiscounts = new SubQueryPageCollection2Ord(this, typeof(ProductDiscountCollection), string.Empty, "SelectedComponents");
				_QueryCompProdsInDiscounts.SqlColumn = "intIDProduct"; 
				_QueryCompProdsInDiscounts.InPropertyIndex = "ComponentOfProduct.IDProduct";

				_QueryCompProdsInDiscounts.DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint("LevelDepth")));
				_QueryCompProdsInDiscounts.DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint("RightsHolderType")));
				_QueryCompProdsInDiscounts.DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint("IsAbsoluteDiscount")));
				_QueryCompProdsInDiscounts.DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint("DiscountValue")));
			}
			return _QueryCompProdsInDiscounts;
		}

		/// <summary>
		/// Method GetComponentsOfProductInDiscount
		/// </summary>
		/// <returns></returns>
		public SubQueryPageCollection GetComponentsOfProductInDiscount()
		{
			if (_QueryCompsInDiscounts == null)
			{
				// Built once; rows are keyed by the component-of-product ID rather than by the
				// product ID.
				_QueryCompsInDiscounts = new SubQueryPageCollection2Ord(this, typeof(ComponentOfProductInDiscountCollection), string.Empty, "SelectedComponents");
				_QueryCompsInDiscounts.InPropertyIndex = "ComponentOfProduct.IDComponentOfProduct";
				_QueryCompsInDiscounts.SqlColumn = "intIDComponentOfProduct";			
			}
			return _QueryCompsInDiscounts;
		}

		/// <summary>
		/// Method GetComponentPrices
		/// </summary>
		/// <param name="inSelectedCurrency"></param>
		/// <returns></returns>
		public SubQueryPageCollection GetComponentPrices(Currency inSelectedCurrency)
		{
			// The currency given is built into the filter; a call with another currency builds
			// the query again.
			if (_QueryCompPrices == null || _QueryCompPricesIDCurrency != inSelectedCurrency.IDCurrency)
			{
				// The currency ID is stored before the query is rebuilt, so the next call with the
				// same currency reuses it; for example, calls with currency IDs 3, 3, 5 build,
				// reuse, then build again.
				_QueryCompPricesIDCurrency = inSelectedCurrency.IDCurrency;
				_QueryCompPrices = new SubQueryPageCollection2Ord(this, typeof(ComponentPriceBasicCollection), string.Empty, "SelectedComponents");
				_QueryCompPrices.InPropertyIndex = "ComponentOfProduct.IDProduct";

				// Adds three equality filters to the new query's root: default price list,
				// selected currency and default currency. All three are read at build time, so the
				// default values stay as they were until a call with another currency rebuilds the
				// query.
				FilterBindOperator FilterPrices = this._QueryCompPrices.DynamicSql.FilterRoot;

				WhereFilterValue whIDDefPriceList = FilterPrices.AddFilterValue(_BusinessCore.Config.GetConstraint("IDDefaultPriceList"));
				whIDDefPriceList.CompareOperator = EnumCompareOperator.ISEQUAL;
				whIDDefPriceList.Value = this._BusinessCore.PriceModule.IDDefaultPriceList;

				WhereFilterValue whIDSelCurrency = FilterPrices.AddFilterValue(_BusinessCore.Config.GetConstraint("IDSelectedCurrency"));
				whIDSelCurrency.CompareOperator = EnumCompareOperator.ISEQUAL;
				whIDSelCurrency.Value = inSelectedCurrency.IDCurrency;

				WhereFilterValue whIDDefCurrency = FilterPrices.AddFilterValue(_BusinessCore.Config.GetConstraint("IDDefaultCurrency"));
				whIDDefCurrency.CompareOperator = EnumCompareOperator.ISEQUAL;
				whIDDefCurrency.Value = this._BusinessCore.PriceModule.DefaultCurrency.IDCurrency;
				
				this._QueryCompPrices.DynamicSql.SelectedFields.Add(this._BusinessCore.Config.GetConstraint("BasicPriceType"));
			}
			return _QueryCompPrices;
		}

		/// <summary>
		/// Method GetPrices
		/// </summary>
		/// <param name="inSelectedCurrency"></param>
		/// <returns></returns>
		public SubQueryPageCollection GetPrices(Currency inSelectedCurrency)
		{
			// As with component prices, a call with another currency builds the query again.
			if (_QueryPrices == null || _QueryPricesIDCurrency != inSelectedCurrency.IDCurrency)
			{
				// Same rebuild rule and the same three filters as GetComponentPrices; here the
				// sub-query is the one-level kind over PriceBasicCollection, and no
				// InPropertyIndex is set.
				_QueryPricesIDCurrency = inSelectedCurrency.IDCurrency;
				_QueryPrices = new SubQueryPageCollection(this, typeof(PriceBasicCollection), string.Empty);

				FilterBindOperator FilterPrices = this._QueryPrices.DynamicSql.FilterRoot;

				WhereFilterValue whIDDefPriceList = FilterPrices.AddFilterValue(_BusinessCore.Config.GetConstraint("IDDefaultPriceList"));
				whIDDefPriceList.CompareOperator = EnumCompareOperator.ISEQUAL;
				whIDDefPriceList.Value = this._BusinessCore.PriceModule.IDDefaultPriceList;

				WhereFilterValue whIDSelCurrency = FilterPrices.AddFilterValue(_BusinessCore.Config.GetConstraint("IDSelectedCurrency"));
				whIDSelCurrency.CompareOperator = EnumCompareOperator.ISEQUAL;
				whIDSelCurrency.Value = inSelectedCurrency.IDCurrency;

				WhereFilterValue whIDDefCurrency = FilterPrices.AddFilterValue(_BusinessCore.Config.GetConstraint("IDDefaultCurrency"));
				whIDDefCurrency.CompareOperator = EnumCompareOperator.ISEQUAL;
				whIDDefCurrency.Value = this._BusinessCore.PriceModule.DefaultCurrency.IDCurrency;

				this._QueryPrices.DynamicSql.SelectedFields.Add(this._BusinessCore.Config.GetConstraint("BasicPriceType"));
			}
			return _QueryPrices;
		}

		/// <summary>
		/// Gets the selected product at the given index
		/// </summary>
		/// <param name="Index"></param>
		/// <returns></returns>
		public SelectedProduct this[int Index]
		{
			get
			{
				// Casts each stored object to SelectedProduct; the InArgs loops below read
				// IDProduct through it.
				return (SelectedProduct)GetObject(Index);
			}
		}
		#endregion 

		/// <summary>
		/// Method GetInlevels
		/// </summary>
		/// <param name="product"></param>
		/// <returns></returns>
		public InlevelsCollectionForProduct GetInlevels(Product product)
		{
			// On the first call, builds a short-data inlevels collection for the current products
			// and groups its rows into a dictionary by product ID; from then on, each product is
			// answered from that dictionary. Any exception is logged through WriteError and null
			// is returned.
			try
			{
				// fill sql collection when no elements 
				if (_inlevelsCollection == null)
				{
					_inlevelsCollection = new InlevelsCollection(this._BusinessCore, "SelectedInlevelsCollection");
					_inlevelsCollection.OnlyShortDataRequired = true;

					// Reuses this query's InArgs when they are set; otherwise it collects product
					// IDs from the collection itself.
					if (_DynamicSql.InArgs != null)
						_inlevelsCollection.DynamicSql.InArgs = _DynamicSql.InArgs;
					else
					{//generate InArgs from this
						// The array size is Count, capped by a positive PageSize: Count 50 with
						// PageSize 20 gives 20 IDs, and PageSize 0 gives 50. Null items are
						// skipped, and any slots they leave unfilled stay 0.
						int iPageSize = this.Count;
						if (this.PageSize > 0 && this.PageSize < this.Count)
							iPageSize = this.PageSize;
						int[] arrInArgs = new int[iPageSize];
						int j = 0;
						for (int i = 0; i < this.Count; i++)
						{
							if (this[i] != null)
							{
								arrInArgs[j] = this[i].IDProduct;
								++j;
								if (j >= iPageSize)
									break;
							}
						}
						_inlevelsCollection.DynamicSql.InArgs = arrInArgs;
					}
					
				}
				
				// Built only once. Rows with the same IDProduct go into one ManuallyFilled
				// collection, so later calls never read _inlevelsCollection again.
				if (_inlevelsForProductTable == null)
				{// fill tabele on first run for each product 
					Inlevels levels;
					InlevelsCollectionForProduct collectionForProduct;

					_inlevelsForProductTable = new Dictionary<int, InlevelsCollectionForProduct>();
					for (int i = 0; i < _inlevelsCollection.Count; i++)
					{
						levels = _inlevelsCollection[i];
						collectionForProduct = null;
						if (_inlevelsForProductTable.ContainsKey(levels.IDProduct))
							collectionForProduct = _inlevelsForProductTable[levels.IDProduct];
						else
						{
							collectionForProduct = new InlevelsCollectionForProduct(this._BusinessCore, "InlevelsForProduct", product);
							collectionForProduct.ManuallyFilled = true;
							_inlevelsForProductTable.Add(levels.IDProduct, collectionForProduct);
						}
						collectionForProduct.Add(levels);
					}
				}
				// A product with no rows gets a new, empty ManuallyFilled collection; it is
				// created again on each call and is not stored in the table.
				if (_inlevelsForProductTable != null)
				{
					if (_inlevelsForProductTable.ContainsKey(product.IDProduct))
						return _inlevelsForProductTable[product.IDProduct];
					else
					{
						// products without inlevels get an empty collection
						InlevelsCollectionForProduct collectionForProduct = new InlevelsCollectionForProduct(this._BusinessCore, "InlevelsForProduct", product);
						collectionForProduct.ManuallyFilled = true;

						return collectionForProduct;
					}
				}
				return null;
			}
			catch (Exception e)
			{
				this._BusinessCore.MicroCore.WriteError(e, 1);
				return null;
			}
		}

		/// <summary>
		/// Method GetInlevels
		/// </summary>
		/// <param name="selProduct"></param>
		/// <returns></returns>
		public InlevelsCollection GetInlevels(SelectedProduct selProduct)
		{
			// Path used by ToXmlObject. It keeps one cached sub-query on intIDProduct and looks a
			// product's rows up by its CollectionIndex in this collection, not by its ID.
			if (this._inlevelsSubquery == null)
			{
				this._inlevelsSubquery = new SubQueryPageCollection(this, typeof(InlevelsCollection), string.Empty);
				this._inlevelsSubquery.SqlColumn = "intIDProduct";
				this._inlevelsSubquery.InPropertyIndex = "Product.IDProduct";
			}
			return (InlevelsCollection)this._inlevelsSubquery.FindValuesByID(selProduct.CollectionIndex, string.Empty, true);
		}


		/// <summary>
		/// Method GetProductLevels
		/// </summary>
		/// <param name="selProduct"></param>
		/// <returns></returns>
		public ProductLevelCollection GetProductLevels(SelectedProduct selProduct)
		{
			if (this._productLevelsSubquery == null)
			{
				this._productLevelsSubquery = new SubQueryPageCollection(this, typeof(ProductLevelCollection), string.Empty);
				
				// Keeps only product levels whose InLevelsInherited constraint equals 0; this
				// filter is set once, when the sub-query is first built.
				WhereFilterValue whProductLevelInherited = this._productLevelsSubquery.DynamicSql.FilterRoot.AddFilterValue(this._BusinessCore.Config.GetConstraint("InLevelsInherited"));
				whProductLevelInherited.Value = 0;
				whProductLevelInherited.CompareOperator=EnumCompareOperator.ISEQUAL;				
				this._productLevelsSubquery.SqlColumn = "Inlevels_intIDProduct";
			}
			return (ProductLevelCollection)this._productLevelsSubquery.FindValuesByID(selProduct.CollectionIndex, string.Empty, true);
		}

		/// <summary>
		/// Method GetProductInDiscounts
		/// </summary>
		/// <param name="product"></param>
		/// <returns></returns>
		public ProductInDiscountCollection GetProductInDiscounts(Product product)
		{
			// Same load-once-then-split scheme as GetInlevels(Product), over product-in-discount
			// rows. The InArgs come from this query or from the first page of products, each
			// product ID gets one collection, and a product without rows gets a new empty
			// collection. A logged exception gives null.
			try
			{
				// fill sql collection when no elements
				if (_productInDiscountCollection == null)
				{
					_productInDiscountCollection = new ProductInDiscountCollection(this._BusinessCore, "SelectedProductInDiscountCollection");

					if (_DynamicSql.InArgs != null)
						_productInDiscountCollection.DynamicSql.InArgs = _DynamicSql.InArgs;
					else
					{//generate InArgs from this
						int iPageSize = this.Count;
						if (this.PageSize > 0 && this.PageSize < this.Count)
							iPageSize = this.PageSize;
						int[] arrInArgs = new int[iPageSize];
						int j = 0;
						for (int i = 0; i < this.Count; i++)
						{
							if (this[i] != null)
							{
								arrInArgs[j] = this[i].IDProduct;
								++j;
								if (j >= iPageSize)
									break;
							}
						}
						_productInDiscountCollection.DynamicSql.InArgs = arrInArgs;
					}
				}

				if (_productInDiscountForProductTable == null)
				{// fill tabele on first run for each product 
					ProductInDiscount productInDiscount;
					ProductInDiscountCollection collectionForProduct;

					_productInDiscountForProductTable = new Dictionary<int, ProductInDiscountCollection>();
					for (int i = 0; i < _productInDiscountCollection.Count; i++)
					{
						productInDiscount = _productInDiscountCollection[i];
						collectionForProduct = null;
						if (_productInDiscountForProductTable.ContainsKey(productInDiscount.IDProduct))
							collectionForProduct = _productInDiscountForProductTable[productInDiscount.IDProduct];
						else
						{
							collectionForProduct = new ProductInDiscountCollection(this._BusinessCore, "ProductInDiscountForProduct", product);
							collectionForProduct.ManuallyFilled = true;
							_productInDiscountForProductTable.Add(productInDiscount.IDProduct, collectionForProduct);
						}
						collectionForProduct.Add(productInDiscount);
					}
				}
				if (_productInDiscountForProductTable != null)
				{
					if (_productInDiscountForProductTable.ContainsKey(product.IDProduct))
						return _productInDiscountForProductTable[product.IDProduct];
					else
					{
						// products without discounts get an empty collection
						ProductInDiscountCollection collectionForProduct = new ProductInDiscountCollection(this._BusinessCore, "ProductInDiscountForProduct", product);
						collectionForProduct.ManuallyFilled = true;

						return collectionForProduct;
					}
				}
				return null;
			}
			catch (Exception e)
			{
				this._BusinessCore.MicroCore.WriteError(e, 1);
				return null;
			}
		}

		#region XML Generation methods

		/// <summary>
		/// Converts to XML object.
		/// </summary>
		/// <param name="cfgItem">The CFG item.</param>
		/// <param name="xmlElement">The XML element.</param>
		/// <param name="item">The item.</param>
		protected override void ToXmlObject(ExchConfigItem cfgItem, XmlNode xmlElement, BaseBusinessObject item)
		{
			// Inlevels and product levels are loaded only when the product has not filled them yet
			// and the config item asks for them. This happens before base.ToXmlObject, so they are
			// already set when it runs.
			SelectedProduct sp = item as SelectedProduct;
			if (!sp.Product.InlevelsFilled && this.inlevelsInXmlNeeded(cfgItem))
			{
				sp.Product.Inlevels = GetInlevels(sp);				
			}
			if (!sp.Product.ProductLevelsFilled && this.isProductLevelsInXmlNeeded(cfgItem))
			{
				sp.Product.ProductLevels = GetProductLevels(sp);
			}
			base.ToXmlObject(cfgItem, xmlElement, item);
		}

		/// <summary>
		/// The answer is cached per config item. It is true when an "inlevels" sub-item exists, or
		/// when a "url" sub-item exists and the friendly-URL manager is present, enabled and puts
		/// the category in product URLs.
		/// </summary>
		private bool inlevelsInXmlNeeded(ExchConfigItem cfgItem)
		{
			if (cfgItem == null)
				return false;

			if (this._lastCfgItem != cfgItem || !this._InlevelsInXml.HasValue)
			{
				this._InlevelsInXml = cfgItem.FindSubItem("inlevels") != null;
				if (!this._InlevelsInXml.Value)
				{
					if (cfgItem.FindSubItem("url") != null)
					{
						IFriendlyURLManager fu = this._BusinessCore.FriendlyUrlManager;
						this._InlevelsInXml = fu != null && fu.Enabled && fu.IsCategoryInProductUrl;
					}
				}
				// Moving to a new item clears the product-levels flag, so
				// isProductLevelsInXmlNeeded works it out again instead of returning the answer
				// for the old item.
				if (this._lastCfgItem != cfgItem)
					this._ProductLevelsInXml = null;
				this._lastCfgItem = cfgItem;
			}
			return this._InlevelsInXml.Value;
		}

		private bool isProductLevelsInXmlNeeded(ExchConfigItem cfgItem)
		{
			if (cfgItem == null)
				return false;
			if (this._lastCfgItem != cfgItem || !this._ProductLevelsInXml.HasValue)
			{
				// True when any of the sub-items "ProductLevels", "fullcategorytext" or
				// "categoryurl" exists; for example, an item with only "categoryurl" gives true.
				this._ProductLevelsInXml = cfgItem.FindSubItem("ProductLevels") != null;
				if (!this._ProductLevelsInXml.Value)
				{
					if (cfgItem.FindSubItem("fullcategorytext") != null)
						this._ProductLevelsInXml = true;
					else if (cfgItem.FindSubItem("categoryurl") != null)
						this._ProductLevelsInXml = true;
				}
				// Mirrors inlevelsInXmlNeeded: a new item clears the other flag before
				// _lastCfgItem moves on.
				if (this._lastCfgItem != cfgItem)
					this._InlevelsInXml = null;
				this._lastCfgItem = cfgItem;
			}
			return this._ProductLevelsInXml.Value;
		}

		#endregion


	}

}
