using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Collections.Generic;

using MicroCore = Quaretix.InShop.MicroCore;
using DBEngine = Quaretix.InShop.DatabaseLayer.DBEngine;
using ModUrlPath = Quaretix.InShop.Modules.UrlPath;
using ModPriceModule = Quaretix.InShop.Modules.PriceModule;
using MCCatalogue = Quaretix.InShop.MicroCore.Catalogue;
using MCProducts = Quaretix.InShop.MicroCore.Catalogue.Products;
using DynSql = Quaretix.InShop.BusinessLayer.DynSql;
using InshopEx = Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// A catalogue product. Scalar columns live in _Attributes, shared fields and texts live in
	/// ProductBase, and each related list sits in a field that stays null until its property is
	/// first read. Because SaveAttrs checks each of those fields for null before saving, a list
	/// that was never read is never written, and reading a property only to inspect it is enough to
	/// include that list in the next save.
	/// </summary>
	public class Product:ISObjectBase
	{
		/// <summary>
		/// Lower-case property names matched by the picture methods after Property.ToLower(), so
		/// "Pictures" and "PICTURES" both map here. The same strings form the folder part of the
		/// URLs built in FullPicturePath and FullThumbnailPath, so renaming them also moves those
		/// URLs.
		/// </summary>
		private const string PICTURES_PROPERTY = "pictures";
		private const string THUMBS_PROPERTY = "thumbs";

		/// <summary>
		/// Backing record for every column-backed property below. The keys of linked objects in it,
		/// such as IDSupplier or IDVATRate, are passed by reference to SetProperty, so the cached
		/// object and the stored key change in one call.
		/// </summary>
		private MCProducts.ProductAttributes _Attributes = new MCProducts.ProductAttributes();

		/// <summary>
		/// Cached linked objects. Each getter passes its field and the matching key from
		/// _Attributes to GetPropertyValue and stores the result back into the field on every read.
		/// </summary>
		private Supplier _Supplier = null;
		private VATRate _VATRate = null;
		private Storeroom _Storeroom = null;
		private ProductBase _ProductBase = null;
		private ProductAssembly _ProductAssembly = null;
		private PriceList _EndPriceList = null;
		private PriceList _RecommendedPriceList = null;
		private PriceList _BuyingPriceList = null;
		private Manufacturer _Manufacturer = null;
		private Currency _Currency = null;
		/// <summary>
		/// Related collections. Most are created on first read of their property and then kept for
		/// the object's lifetime; SaveAttrs and GetPropertiesState work on these fields directly,
		/// not through the properties.
		/// </summary>
		private RecommendedProductCollection _RecommendedProducts = null;
		private SpeciallyRecommendedProductCollection _SpeciallyRecommendedProducts = null;
		private BandedProductCollection _BandedProducts = null;
		private WantedProductForWeddingCollection _WantedProductForWeddings = null;
		private WishedProductCollection _WishedProducts = null;
		private SoldwithProductCollection _SoldwithProducts = null;
		private CoupledProductCollectionForProduct _CoupledProducts = null;
		private PriceCollection _Prices = null;
		private PriceCollection _AllPrices = null;
		private ProductPriceCollection _AmountEndPrices = null;
		private ProductInDiscountCollection _ProductInDiscounts = null;
		private ProductPropertyRefinementCollection _ProductPropertyRefinements = null;
		private ProductAmountPriceListCollection _ProductAmountPriceLists = null;
		private GroupedProductCollection _GroupedProducts = null;
		private GroupedWithProductCollection _GroupedWithProducts = null;
		private InlevelsCollection _Inlevels = null;
		private OrderedProductCollection _OrderedProducts = null;
		private DefaultComponentForCompGroupCollection _DefaultComponentForCompGroups = null;
		private DefaultComponentForAssemblyCollection _DefaultComponentsInGroups = null;
		private AlternateProductCollection _AlternateProducts = null;
		private ComponentInComponentGroupCollection _ComponentInComponentGroups = null;
		private ComponentOfProductCollection _ComponentOfProducts = null;
		private BookmarkedProductCollection _BookmarkedProducts = null;
		private ComponentGroupForProductCollection _ComponentGroupForProducts = null;
		private ComponentOfProductCollection _DefaultComponents = null;

		/// <summary>
		/// Staged stock update. The amount and its date are each kept with a flag, because
		/// SetAmmontStock changes AmountInStore only when both flags are set.
		/// </summary>
		private double _NewStoreAmount = DBEngine.NUMBER_NULL_VALUE;
		private Boolean _NewStoreAmountSet = false;
		private DateTime _NewStoreDatum = DBEngine.DATETIME_NULL_VALUE;
		private Boolean _NewStoreDatumSet = false;
		/// <summary>
		/// Null means not computed yet; InheritedSaleForbidden fills it on first read and keeps it.
		/// </summary>
		private Boolean? _InheritedSaleForbidden = null;

		// transport data
		private Discount _ActionDiscount = null;
		/// <summary>
		/// Views built on demand: the product's levels for the current language, and the parameter
		/// and selectable subsets of the property refinements.
		/// </summary>
		private LevelCollection _ProductLevels = null;
		private ProductPropertyRefinementCollection _ProductParameters = null;
		private ProductPropertyRefinementCollection _SelectableProps = null;
		
		// imported data
		private Level root = null;
		/// <summary>
		/// Per-currency price shortcuts. Each is looked up in Prices for the active currency on
		/// first read and then reused; the value setters assign a newly created price here directly
		/// so the getter does not search again.
		/// </summary>
		private Price _EndPriceForSelCurrency = null;
		private Price _PriceAForSelCurrency = null;
		private Price _PriceBForSelCurrency = null;
		private Price _PriceCForSelCurrency = null;
		private Price _ReccomendedPrice = null;
		private Price _PriceDForSelCurrency = null;
		private ProductPriceCollection _AmountPricesForSelCurrency = null;
		/// <summary>
		/// Staged quantity tiers from an import. Null means no tier property was written. SaveAttrs
		/// applies it to AmountEndPrices, and GetPropertiesState counts it as a pending change.
		/// </summary>
		private AmountPriceDataList _importedAmountPrices = null;
		/// <summary>
		/// Set once a level path was applied, or deletion was handled, for this product during a
		/// special import. It decides whether the LevelPath setter drops old links and whether
		/// SaveAttrs forces an empty path.
		/// </summary>
		private bool LevelPathAssigned = false;
		private Level _DefaultLevelForSearch = null;
		/// <summary>
		/// Checked by GetEndPrice before any lookup; its cached _EndPrice is returned only when the
		/// requested currency ID equals this one.
		/// </summary>
		private int _IDEndPriceCurrency;
		private Price _EndPrice = null;
		/// <summary>
		/// Empty until Url builds the address; the built string is then returned on every later
		/// read.
		/// </summary>
		private string _Url = string.Empty;
		/// <summary>
		/// Returned unchanged by CataloguePriceWithVat, Price and PriceWithVat near the end of the
		/// class.
		/// </summary>
		private double _CataloguePrice = DBEngine.NUMBER_NULL_VALUE;
		private double _CataloguePriceWithVat = DBEngine.NUMBER_NULL_VALUE;
		private double _Price = DBEngine.NUMBER_NULL_VALUE;
		private double _PriceWithVat = DBEngine.NUMBER_NULL_VALUE;
		/// <summary>
		/// Semicolon-separated code lists for departments and their categories. Each setter stores
		/// its list and calls SetDepartmentsCategories, which acts only when both lists are
		/// non-empty.
		/// </summary>
		private string _DepartmentCodes = string.Empty;
		private string _DepartmentCategoryCodes = string.Empty;


		#region Attributes

		[ExchangeAttrs(true)]
		public int IDProduct
		{
			get { return _Attributes.IDProduct; }
		}

		/// <summary>
		/// Combines the NotInStore flag with the stock figure. Example: NotInStore false with
		/// AmountInStore 3 gives true, with AmountInStore 0 gives false, and with the null marker
		/// gives true; NotInStore true gives false whatever the amount.
		/// </summary>
		public bool IsInStore
		{
			get {
				bool Result = ! NotInStore;
				if (Result)
				{
					// A missing stock figure counts as in stock. Only an explicit 0 or less means
					// out of stock.
					Result = (AmountInStore == DBEngine.NUMBER_NULL_VALUE) || (AmountInStore > 0);
				}
				return Result;
			}
		}

		[ExchangeAttrs(true)]
		public bool CanChooseFromAllParts
		{
			// Pattern used by most column properties below: the getter calls CheckAttributes with
			// the property's name before reading _Attributes, and the setter passes the old and
			// new value to SetAttrribute and stores what it returns.
			get { CheckAttributes("CanChooseFromAllParts");
				return _Attributes.CanChooseFromAllParts; }
			set { _Attributes.CanChooseFromAllParts = SetAttrribute(_Attributes.CanChooseFromAllParts, value); }
		}

		[ExchangeAttrs(true)]
		public bool FreeShipping
		{
			// Values 1 and 2 both read as true here, while FreeShippingForOrder reads true only
			// for 2 and above.
			get { return (DBFreeShipping > 0); }
			// DBFreeShipping is 0 for none, 1 for free shipping of the item, and 2 for free
			// shipping of the whole order. Turning this on keeps an existing 2.
			set { if (value) { if (DBFreeShipping != 2) DBFreeShipping = 1; } else { DBFreeShipping = 0; } }
		}

		[ExchangeAttrs(true)]
		public bool FreeShippingForOrder
		{
			// Example: with DBFreeShipping at 2, setting FreeShippingForOrder to false gives 1, so
			// FreeShipping still reads true; setting FreeShipping to false afterwards gives 0.
			get { return (DBFreeShipping > 1); }
			// Turning order-wide free shipping off falls back to item free shipping (1), not to 0.
			set { if (value) { DBFreeShipping = 2; } else { if (DBFreeShipping == 2) DBFreeShipping = 1; } }
		}

		[ExchangeAttrs(true)]
		public bool Forbidden
		{
			get { CheckAttributes("Forbidden");
				return _Attributes.Forbidden; }
			set { _Attributes.Forbidden = SetAttrribute(_Attributes.Forbidden, value); }
		}

		[ExchangeAttrs(true)]
		public bool XMLForbidden
		{
			get { CheckAttributes("XMLForbidden");
				return _Attributes.XMLForbidden; }
			set { _Attributes.XMLForbidden = SetAttrribute(_Attributes.XMLForbidden, value); }
		}

		[ExchangeAttrs(true)]
		public int DBFreeShipping
		{
			// Raw column behind FreeShipping and FreeShippingForOrder. Writing it directly skips
			// their rules, so any integer is stored; a value of 3 would read as order-wide free
			// shipping because that check is greater than 1.
			get { CheckAttributes("DBFreeShipping");
				return _Attributes.DBFreeShipping; }
			set { _Attributes.DBFreeShipping = SetAttrribute(_Attributes.DBFreeShipping, value); }
		}

		[ExchangeAttrs(true)]
		public bool DiscountsDisabled
		{
			get { CheckAttributes("DiscountsDisabled");
				return _Attributes.DiscountsDisabled; }
			set { _Attributes.DiscountsDisabled = SetAttrribute(_Attributes.DiscountsDisabled, value); }
		}

		[ExchangeAttrs(true)]
		public double Weight
		{
			get { CheckAttributes("Weight");
				return _Attributes.Weight; }
			set { _Attributes.Weight = SetAttrribute(_Attributes.Weight, value); }
		}

		[ExchangeAttrs(true)]
		public double PackingWeight
		{
			get { CheckAttributes("PackingWeight");
				return _Attributes.PackingWeight; }
			set { _Attributes.PackingWeight = SetAttrribute(_Attributes.PackingWeight, value); }
		}

		[ExchangeAttrs(true)]
		public double PointsGain
		{
			get { CheckAttributes("PointsGain");
				return _Attributes.PointsGain; }
			set { _Attributes.PointsGain = SetAttrribute(_Attributes.PointsGain, value); }
		}

		[ExchangeAttrs(true)]
		public short CanBuyForPoints
		{
			get { CheckAttributes("CanBuyForPoints");
				return _Attributes.CanBuyForPoints; }
			set { _Attributes.CanBuyForPoints = SetAttrribute(_Attributes.CanBuyForPoints, value); }
		}

		[ExchangeAttrs(true)]
		public double PriceInPoints
		{
			get { CheckAttributes("PriceInPoints");
				return _Attributes.PriceInPoints; }
			set { _Attributes.PriceInPoints = SetAttrribute(_Attributes.PriceInPoints, value); }
		}

		[ExchangeAttrs(true)]
		public Boolean Sign5
		{
			get {
				CheckAttributes("Sign5");
				return _Attributes.Sign5; }
			set { _Attributes.Sign5 = SetAttrribute(_Attributes.Sign5, value); }
		}

		[ExchangeAttrs(true)]
		public Boolean Sign4
		{
			get { CheckAttributes("Sign4");
				return _Attributes.Sign4; }
			set { _Attributes.Sign4 = SetAttrribute(_Attributes.Sign4, value); }
		}

		[ExchangeAttrs(true)]
		public Boolean Sign6
		{
			get { CheckAttributes("Sign6");
				return _Attributes.Sign6; }
			set { _Attributes.Sign6 = SetAttrribute(_Attributes.Sign6, value); }
		}

		[ExchangeAttrs(true)]
		public Boolean Sign7
		{
			get { CheckAttributes("Sign7");
				return _Attributes.Sign7; }
			set { _Attributes.Sign7 = SetAttrribute(_Attributes.Sign7, value); }
		}

		[ExchangeAttrs(true)]
		public Boolean Sign8
		{
			get { CheckAttributes("Sign8");
				return _Attributes.Sign8; }
			set { _Attributes.Sign8 = SetAttrribute(_Attributes.Sign8, value); }
		}

		[ExchangeAttrs(true)]
		public Boolean Sign9
		{
			get { CheckAttributes("Sign9");
				return _Attributes.Sign9; }
			set { _Attributes.Sign9 = SetAttrribute(_Attributes.Sign9, value); }
		}

		[ExchangeAttrs(true)]
		public Boolean Sign10
		{
			get { CheckAttributes("Sign10");
				return _Attributes.Sign10; }
			set { _Attributes.Sign10 = SetAttrribute(_Attributes.Sign10, value); }
		}

		public void DeleteFromDepartment(Level level)
		{
			// Reverse loop because links are removed while iterating. A link matches the level
			// itself or a level whose department is the given one.
			for(int i = Inlevels.Count - 1; i >= 0; i--)
			{
				if (level.Compare(Inlevels[i].Level))
				{
					Inlevels.Remove(i);
					continue;
				}
				// Links whose level has no department are checked only by the direct comparison
				// above; the null check keeps Department from being passed to Compare.
				if (Inlevels[i].Level.Department != null && level.Compare(Inlevels[i].Level.Department))
				{
					Inlevels.Remove(i);
					continue;
				}
			}
		}

		[ExchangeAttrs(true)]
		public string MeasurementUnit
		{
			get { CheckAttributes("MeasurementUnit");
				return _Attributes.MeasurementUnit; }
			set { _Attributes.MeasurementUnit = SetAttrribute(_Attributes.MeasurementUnit, value); }
		}

		[ExchangeAttrs(true)]
		public double AmountUnit
		{
			// The property is named AmountUnit, but both the attribute and the name passed to
			// CheckAttributes are UnitAmount.
			get { CheckAttributes("UnitAmount");
				return _Attributes.UnitAmount; }
			set { _Attributes.UnitAmount = SetAttrribute(_Attributes.UnitAmount, value); }
		}

		[ExchangeAttrs(true)]
		public double PieceAmount
		{
			get { CheckAttributes("PieceAmount");
				return _Attributes.PieceAmount; }
			set { _Attributes.PieceAmount = SetAttrribute(_Attributes.PieceAmount, value); }
		}

		[ExchangeAttrs(true)]
		public bool SupportPartialPacking
		{
			get { CheckAttributes("SupportPartialPacking");
				return _Attributes.SupportPartialPacking; }
			set { _Attributes.SupportPartialPacking = SetAttrribute(_Attributes.SupportPartialPacking, value); }
		}

		[ExchangeAttrs(true)]
		public string Thumbnail
		{
			get { CheckAttributes("Thumbnail");
				return _Attributes.Thumbnail; }
			// A path change, compared without case, clears the stored picture ID, so the old
			// stored file is not linked to the new path.
			set { string oldValue = _Attributes.Thumbnail.ToLower();
				_Attributes.Thumbnail = SetAttrribute(_Attributes.Thumbnail, value);
				// Example: changing "a.JPG" to "A.jpg" keeps IDThumbnail, while changing it to
				// "b.jpg" clears it. The lower-casing of the old value needs Thumbnail to hold a
				// string before the set.
				if (_Attributes.Thumbnail.ToLower() != oldValue) IDThumbnail = String.Empty;
			}
		}

		[ExchangeAttrs(true)]
		public string Picture
		{
			get { CheckAttributes("Picture");
				return _Attributes.Picture; }
			set { string oldValue = _Attributes.Picture.ToLower();
				  _Attributes.Picture = SetAttrribute(_Attributes.Picture, value);
				  // Same rule as Thumbnail: "x.png" to "X.PNG" keeps IDPicture, and "y.png" clears
				  // it so the stored file is no longer tied to the new path.
				  if (_Attributes.Picture.ToLower() != oldValue) IDPicture = String.Empty;
			}
		}

		/// <summary>
		/// Stored file ID of the thumbnail. GetPictureInfos parses it as a Guid to read the file
		/// date, and CloneItemTo copies the stored file behind it. It carries no ExchangeAttrs,
		/// unlike Thumbnail.
		/// </summary>
		public string IDThumbnail
		{
			get { CheckAttributes("IDThumbnail");
				return _Attributes.IDThumbnail; }
			set { _Attributes.IDThumbnail = SetAttrribute(_Attributes.IDThumbnail, value); }
		}

		public string IDPicture
		{
			get { CheckAttributes("IDPicture");
				return _Attributes.IDPicture; }
			set { _Attributes.IDPicture = SetAttrribute(_Attributes.IDPicture, value); }
		}

		[ExchangeAttrs(true)]
		public DateTime AddedOn
		{
			get { CheckAttributes("AddedOn");
			      return _Attributes.AddedOn; }
			set { _Attributes.AddedOn = SetAttrribute(_Attributes.AddedOn, value); }
		}

		[ExchangeAttrs(true)]
		public double AmountInStore
		{
			get { CheckAttributes("AmountInStore");
				return _Attributes.AmountInStore; }
			set { _Attributes.AmountInStore = SetAttrribute(_Attributes.AmountInStore, value); }
		}

		[ExchangeAttrs(true)]
		public DateTime NextSupply
		{
			get { CheckAttributes("NextSupply");
				return _Attributes.NextSupply; }
			set { _Attributes.NextSupply = SetAttrribute(_Attributes.NextSupply, value); }
		}

		[ExchangeAttrs(true)]
		public DateTime LastStoreUpdate
		{
			get
			{
				return DBEngine.DATETIME_NULL_VALUE;
			}
			set
			{
			}
		}

		public double NewStoreAmount
		{
			get {
				if (_BusinessCore.ServerMode) return AmountInStore;
				else return AmountInStore;
			}
			// Setting only stages the amount and raises its flag; AmountInStore is left unchanged
			// here and is written by SetAmmontStock.
			set
			{
				_NewStoreAmount = value;
				_NewStoreAmountSet = true;
			}
		}

		public DateTime NewStoreDatum
		{
			get {
				if (_BusinessCore.ServerMode) return _NewStoreDatum;
				else return _NewStoreDatum;
			}
			// Setting only stages the date and raises its flag; the stock amount itself changes in
			// SetAmmontStock.
			set
			{
				_NewStoreDatum = value;
				_NewStoreDatumSet = true;
			}
		}

		private void SetAmmontStock()
		{
			// Stock is applied only after both the amount and its date are set. A newer date
			// overwrites. An empty last update always accepts.
			if ((_NewStoreDatumSet) && (_NewStoreAmountSet))
			{
				if (LastStoreUpdate == DateTime.MinValue)
				{
					AmountInStore = _NewStoreAmount;
					LastStoreUpdate = _NewStoreDatum;
				}
				else
				{
					// Example: last update on day 1 and a new date on day 3 applies the staged
					// amount; a new date equal to or before day 1 leaves stock and date unchanged.
					if (_NewStoreDatum > LastStoreUpdate)
					{
						AmountInStore = _NewStoreAmount;
						LastStoreUpdate = _NewStoreDatum;
					}
				}
			}
		}
        
    	[ExchangeAttrs(true)]
		public bool InclusionInAutoOffers
		{
			get { CheckAttributes("InclusionInAutoOffers");
				return _Attributes.InclusionInAutoOffers; }
			set { _Attributes.InclusionInAutoOffers = SetAttrribute(_Attributes.InclusionInAutoOffers, value); }
		}

		[ExchangeAttrs(true)]
		public double DailySaleSimulationAmount
		{
			get { CheckAttributes("DailySaleSimulationAmount");
				return _Attributes.DailySaleSimulationAmount; }
			set { _Attributes.DailySaleSimulationAmount = SetAttrribute(_Attributes.DailySaleSimulationAmount, value); }
		}

		[ExchangeAttrs(true)]
		public bool OnlySellWholePackages
		{
			get { CheckAttributes("OnlySellWholePackages");
				return _Attributes.OnlySellWholePackages; }
			set { _Attributes.OnlySellWholePackages = SetAttrribute(_Attributes.OnlySellWholePackages, value); }
		}

		[ExchangeAttrs(true)]
		public bool Action
		{
			get { CheckAttributes("Action");
				return _Attributes.Action; }
			set { _Attributes.Action = SetAttrribute(_Attributes.Action, value); }
		}

		[ExchangeAttrs(true)]
		public bool Hidden
		{
			get { CheckAttributes("Hidden");
				   return _Attributes.Hidden; }
			set { _Attributes.Hidden = SetAttrribute(_Attributes.Hidden, value); }
		}

		[ExchangeAttrs(true)]
		public bool New
		{
			get { CheckAttributes("New");
				return _Attributes.New; }
			set { _Attributes.New = SetAttrribute(_Attributes.New, value); }
		}

		[ExchangeAttrs(true)]
		public bool NotInStore
		{
			get { CheckAttributes("NotInStore");
				return _Attributes.NotInStore; }
			set { _Attributes.NotInStore = SetAttrribute(_Attributes.NotInStore, value); }
		}

		/// <summary>
		/// Inverse view of NotInStore; writing true clears NotInStore and writing false sets it.
		/// </summary>
		public bool OnStore
		{
			get { return ! NotInStore; }
			set { NotInStore = ! value; }
		}

		[ExchangeAttrs(true)]
		public bool Preparing
		{
			get { CheckAttributes("Preparing");
				return _Attributes.Preparing; }
			set { _Attributes.Preparing = SetAttrribute(_Attributes.Preparing, value); }
		}

		[ExchangeAttrs(true)]
		public bool PriceHidden
		{
			get { CheckAttributes("PriceHidden");
				return _Attributes.PriceHidden; }
			set { _Attributes.PriceHidden = SetAttrribute(_Attributes.PriceHidden, value); }
		}

		[ExchangeAttrs(true)]
		public bool Sale
		{
			get { CheckAttributes("Sale");
				return _Attributes.Sale; }
			set { _Attributes.Sale = SetAttrribute(_Attributes.Sale, value); }
		}

		[ExchangeAttrs(true)]
		public bool SaleForbidden
		{
			get { CheckAttributes("SaleForbidden");
				return _Attributes.SaleForbidden; }
			set { _Attributes.SaleForbidden = SetAttrribute(_Attributes.SaleForbidden, value); }
		}

		public Boolean InheritedSaleForbidden
		{
			get
			{
				// Computed once and cached for the object's lifetime. The product's own flag wins.
				// Otherwise the first of its levels with sale forbidden decides.
				if (!_InheritedSaleForbidden.HasValue)
				{
					_InheritedSaleForbidden = SaleForbidden;
					// Reading ProductLevels here creates that collection for the current language
					// if it was not read before.
					if (!_InheritedSaleForbidden.Value)
						foreach(Level l in ProductLevels)
							if (l.SaleForbidden) { _InheritedSaleForbidden = l.SaleForbidden; break; }
				}
				return _InheritedSaleForbidden.Value;
			}
		}

		[ExchangeAttrs(true)]
		public bool Tip
		{
			get { CheckAttributes("Tip");
				return _Attributes.Tip; }
			set { _Attributes.Tip = SetAttrribute(_Attributes.Tip, value); }
		}

		[ExchangeAttrs(true)]
		public bool Sign1
		{
			get { CheckAttributes("Sign1");
				return _Attributes.Sign1; }
			set { _Attributes.Sign1 = SetAttrribute(_Attributes.Sign1, value); }
		}

		[ExchangeAttrs(true)]
		public bool Sign2
		{
			get { CheckAttributes("Sign2");
				return _Attributes.Sign2; }
			set { _Attributes.Sign2 = SetAttrribute(_Attributes.Sign2, value); }
		}

		[ExchangeAttrs(true)]
		public bool Sign3
		{
			get { CheckAttributes("Sign3");
				return _Attributes.Sign3; }
			set { _Attributes.Sign3 = SetAttrribute(_Attributes.Sign3, value); }
		}

		[ExchangeAttrs(true)]
		public string EAN
		{
			get { CheckAttributes("EAN");
				return _Attributes.EAN; }
			set { _Attributes.EAN = SetAttrribute(_Attributes.EAN, value); }
		}

		[ExchangeAttrs(true)]
		public string ProductNo
		{
			get { CheckAttributes("ProductNo");
				return _Attributes.ProductNo; }
			set { _Attributes.ProductNo = SetAttrribute(_Attributes.ProductNo, value); }
		}

		/// <summary>
		/// No setter: SaveAttrs writes this key from ProductBase right after saving the base, so a
		/// new product gets it during its first save.
		/// </summary>
		public int IDProductBase
		{
			get { CheckAttributes("IDProductBase");
				return _Attributes.IDProductBase; }
		}

		public int IDStoreroom
		{
			get { CheckAttributes("IDStoreroom");
				return _Attributes.IDStoreroom; }
		}

		public int IDSupplier
		{
			get { CheckAttributes("IDSupplier");
				return _Attributes.IDSupplier; }
		}

		public int IDManufacturer
		{
			get { CheckAttributes("IDManufacturer");
				return _Attributes.IDManufacturer; }
		}

		public int IDVATRate
		{
            get { CheckAttributes("IDVATRate");
				return _Attributes.IDVATRate; }
            // Used by VatRateValue to point at an existing rate by ID. It writes only the key in
            // _Attributes; the cached _VATRate field is not touched here.
            private set { _Attributes.IDVATRate = SetAttrribute(_Attributes.IDVATRate, value); }
		}

		/// <summary>
		/// Keys of the linked price lists. The null marker means none, which
		/// EndPriceForSelCurrency, AmountEndPrices and GetPriceListWithEndPrices each answer with
		/// their own fallback list.
		/// </summary>
		public int IDEndPriceList
		{
			get { CheckAttributes("IDEndPriceList");
				return _Attributes.IDEndPriceList; }
		}

		public int IDRecommendedPriceList
		{
			get { CheckAttributes("IDRecommendedPriceList");
				return _Attributes.IDRecommendedPriceList; }
		}

		public int IDBuyingPriceList
		{
			get { CheckAttributes("IDBuyingPriceList");
				return _Attributes.IDBuyingPriceList; }
		}

		public int IDCurrency
		{
			get { CheckAttributes("IDCurrency");
				return _Attributes.IDCurrency; }
		}

		public int AGIDTemplateProduct
		{
			get { CheckAttributes("AGIDTemplateProduct");
				return _Attributes.AGIDTemplateProduct; }
			set { _Attributes.AGIDTemplateProduct = SetAttrribute(_Attributes.AGIDTemplateProduct, value); }
		}

		[ExchangeAttrs(true)]
		public string CatalogueNumber
		{
			// From here to AllInOnePack the properties pass straight through to ProductBase.
			// Reading one goes through the ProductBase getter, and writing one changes
			// ProductBase, which SaveAttrs saves before the product row.
			get { return ProductBase.CatalogueNumber; }
			set { ProductBase.CatalogueNumber = value; }
		}
		
		[ExchangeAttrs(true)]
		public short Type
		{
			get { return ProductBase.Type; }
			set { ProductBase.Type = value; }
		}
		
		[ExchangeAttrs(true)]
		public short Kind
		{
			get { return ProductBase.Kind; }
			set { ProductBase.Kind = value; }
		}
		
		[ExchangeAttrs(true)]
		public double Guarantee
		{
			get { return ProductBase.Guarantee; }
			set { ProductBase.Guarantee = value; }
		}
		
		[ExchangeAttrs(true)]
		public double DeliveryTime
		{
			get { return ProductBase.DeliveryTime; }
			set { ProductBase.DeliveryTime = value; }
		}

		public string DeliveryTimeInHours
		{
			get
			{
				// Days times 24. A delivery time of 2 gives "48". It is empty when not set.
				if (ProductBase.DeliveryTime != DBEngine.NUMBER_NULL_VALUE)
					return (ProductBase.DeliveryTime * 24).ToString();
				else
					return String.Empty;
			}
		}
		
		[ExchangeAttrs(true)]
		public double PiecesInPackage
		{
			get { return ProductBase.PiecesInPackage; }
			set { ProductBase.PiecesInPackage = value; }
		}
		
		[ExchangeAttrs(true)]
		public bool AlwaysSeparatePack
		{
			get { return ProductBase.AlwaysSeparatePack; }
			set { ProductBase.AlwaysSeparatePack = value; }
		}
		
		[ExchangeAttrs(true)]
		public DateTime Date1
		{
			get { return ProductBase.Date1; }
			set { ProductBase.Date1 = value; }
		}
		
		[ExchangeAttrs(true)]
		public DateTime Date2
		{
			get { return ProductBase.Date2; }
			set { ProductBase.Date2 = value; }
		}
		
		[ExchangeAttrs(true)]
		public DateTime Date3
		{
			get { return ProductBase.Date3; }
			set { ProductBase.Date3 = value; }
		}
		
		[ExchangeAttrs(true)]
		public double Number1
		{
			get { return ProductBase.Number1; }
			set { ProductBase.Number1 = value; }
		}
		
		[ExchangeAttrs(true)]
		public double Number2
		{
			get { return ProductBase.Number2; }
			set { ProductBase.Number2 = value; }
		}
		
		[ExchangeAttrs(true)]
		public double Number3
		{
			get { return ProductBase.Number3; }
			set { ProductBase.Number3 = value; }
		}
		
		[ExchangeAttrs(true)]
		public bool AllInOnePack
		{
			get { return ProductBase.AllInOnePack; }
			set { ProductBase.AllInOnePack = value; }
		}

		[ExchangeAttrs(true, "Product", "ProductBase")]
		public ProductBaseLangAttrsCollection ProductLangAttrs
		{
			get
			{
				// The language text rows belong to ProductBase, not to the product row, so
				// products sharing a base would share these texts.
				return ProductBase.ProductBaseLangAttrs;
			}
		}

		#endregion

		#region Objects

		[ExchangeAttrs(true, "Product")]
		public Supplier Supplier
		{
			// Pattern used by the linked-object properties below: the cached field and the key
			// from _Attributes go to GetPropertyValue, and the result is stored back in the field.
			get { return _Supplier = (Supplier)GetPropertyValue("Supplier", _Supplier, IDSupplier); }
			set
			{
				// Example: with import supplier 5 and WriteSupplier on, setting supplier 5 passes,
				// while setting supplier 7 or null returns without a change.
				SpecialProductImport specProd = _BusinessCore.SpecialProductImport;
				// When the special import writes its own supplier, any attempt to set another
				// supplier, or null, is ignored.
				if (specProd != null && specProd.Supplier != null && specProd.WriteSupplier && (value == null || value.IDSupplier != specProd.Supplier.IDSupplier))
					return;

				// SetProperty receives the cached field, the new object, the key in _Attributes by
				// reference and the new key; a null value passes the null marker as key.
				_Supplier = (Supplier)SetProperty(_Supplier, value, ref _Attributes.IDSupplier, (value != null) ? value.IDSupplier : DBEngine.NUMBER_NULL_VALUE);
			}
		}

		[ExchangeAttrs(true, "Product")]
		public VATRate VATRate
		{
			get
			{
				// In XML feed mode, VAT rates are shared across products through the core
				// container, keyed by rate ID, to avoid one load per product.
				if (_BusinessCore.XmlFeedMode) 
				{
					// Example: IDVATRate 3 uses the key "$VATRATEOBJECT_3", so every product with
					// rate 3 in the same feed run reads the same object.
					string key = "$VATRATEOBJECT_" + IDVATRate;                    
                    if (_BusinessCore.Container.ContainsKey(key))
                    {
                        _VATRate = _BusinessCore.Container[key] as Quaretix.InShop.BusinessLayer.VATRate;
                        return _VATRate;
                    }
                    else
                    {
                        _VATRate = (VATRate)GetPropertyValue("VATRate", _VATRate, IDVATRate);
                        // A null result is stored too, so the next product with the same key gets
                        // null from the container without another lookup.
                        _BusinessCore.Container[key] = _VATRate;
                        return _VATRate;
                    }					
                        

				}
				else
					return _VATRate = (VATRate)GetPropertyValue("VATRate", _VATRate, IDVATRate);
			}
			// Setting null is ignored, so the VAT rate cannot be cleared through this property; a
			// non-null value updates both the cached object and IDVATRate.
			set { if (value != null) _VATRate = (VATRate)SetProperty(_VATRate, value, ref _Attributes.IDVATRate, (value != null) ? value.IDVATRate : DBEngine.NUMBER_NULL_VALUE); }
		}
		
		public Storeroom Storeroom
		{
			get { return _Storeroom = (Storeroom)GetPropertyValue("Storeroom", _Storeroom, IDStoreroom); }
			set { _Storeroom = (Storeroom)SetProperty(_Storeroom, value, ref _Attributes.IDStoreroom, (value != null) ? value.IDStoreroom : DBEngine.NUMBER_NULL_VALUE); }
		}
		
		public ProductBase ProductBase
		{
			// Read-only. The base is found by IDProductBase, or created by the constructors for a
			// new product, and every pass-through property reaches it through this getter.
			get { return _ProductBase = (ProductBase)GetPropertyValue("ProductBase", _ProductBase, IDProductBase); }
		}

		[ExchangeAttrs(true, "Product")]
		public PriceList EndPriceList
		{
			get { return _EndPriceList = (PriceList)GetPropertyValue("EndPriceList", _EndPriceList, IDEndPriceList); }
			set { _EndPriceList = (PriceList)SetProperty(_EndPriceList, value, ref _Attributes.IDEndPriceList, (value != null) ? value.IDPriceList : DBEngine.NUMBER_NULL_VALUE); }
		}

		[ExchangeAttrs(true, "Product")]
		public PriceList BuyingPriceList
		{
			get { return _BuyingPriceList = (PriceList)GetPropertyValue("BuyingPriceList", _BuyingPriceList, IDBuyingPriceList); }
			set { _BuyingPriceList = (PriceList)SetProperty(_BuyingPriceList, value, ref _Attributes.IDBuyingPriceList, (value != null) ? value.IDPriceList : DBEngine.NUMBER_NULL_VALUE); }
		}

		[ExchangeAttrs(true, "Product")]
		public PriceList RecommendedPriceList
		{
			get { return _RecommendedPriceList = (PriceList)GetPropertyValue("RecommendedPriceList", _RecommendedPriceList, IDRecommendedPriceList); }
			set { _RecommendedPriceList = (PriceList)SetProperty(_RecommendedPriceList, value, ref _Attributes.IDRecommendedPriceList, (value != null) ? value.IDPriceList : DBEngine.NUMBER_NULL_VALUE); }
		}

		[ExchangeAttrs(true, "Product")]
		public Manufacturer Manufacturer
		{
			get { return _Manufacturer = (Manufacturer)GetPropertyValue("Manufacturer", _Manufacturer, IDManufacturer); }
			set { _Manufacturer = (Manufacturer)SetProperty(_Manufacturer, value, ref _Attributes.IDManufacturer, (value != null) ? value.IDManufacturer : DBEngine.NUMBER_NULL_VALUE); }
		}

		public ProductAssembly ProductAssembly
		{
			// Looked up by the product's own key, not by a separate foreign key in _Attributes.
			get { return _ProductAssembly = (ProductAssembly)GetPropertyValue("ProductAssembly", _ProductAssembly, IDProduct); }
		}

		[ExchangeAttrs(true, "Product")]
		public Currency Currency
		{
			get { return _Currency = (Currency)GetPropertyValue("Currency", _Currency, IDCurrency); }
			set { _Currency = (Currency)SetProperty(_Currency, value, ref _Attributes.IDCurrency, (value != null) ? value.IDCurrency : DBEngine.NUMBER_NULL_VALUE); }
		}

		public WantedProductForWeddingCollection WantedProductForWeddings
		{
			get { return _WantedProductForWeddings; }
		}

		private WishedProductCollection WishedProducts
		{
			get { return _WishedProducts; }
		}

		private SoldwithProductCollection SoldwithProducts
		{
			get { return _SoldwithProducts; }
		}

		[ExchangeAttrs(false, "Product")]
		public CoupledProductCollection CoupledProducts
		{
			// Holds couplings of every kind for this product. CloneItemTo reads it to copy
			// couplings, while AddNewCoupledProduct writes into the per-kind collections instead.
			get
			{
				if (_CoupledProducts == null)
					_CoupledProducts = new CoupledProductCollectionForProduct(_BusinessCore, "CoupledProducts", this);
				return _CoupledProducts;
			}
		}

		[ExchangeAttrs(false, "Product")]
		public PriceCollection Prices
		{
			get
			{
				if (_Prices == null)
				{
					// This collection has AmountPriceFilter off, while AmountEndPrices sets it on.
					// The base-price lookups such as EndPriceForSelCurrency, PriceA to PriceD and
					// ReccomendedPrice all search here.
					_Prices = new ProductPriceCollection(_BusinessCore, "ProductPrices", this);
					((ProductPriceCollection)_Prices).AmountPriceFilter = false;
					if (_BusinessCore.ExchangeAllMode) ((ProductPriceCollection)_Prices).ReadFromAllItems(true);
				}
				return _Prices;
			}
		}

		[ExchangeAttrs(false, "Product")]
		public PriceCollection AllPrices
		{
			get
			{
				if (_AllPrices == null)
				{
					// A second price collection under another name. SaveAttrs saves it separately
					// from Prices and applies the same end-price preservation to it.
					_AllPrices = new ProductPriceCollection(_BusinessCore, "AllProductPrices", this);
					if (_BusinessCore.ExchangeAllMode) ((ProductPriceCollection)_AllPrices).ReadFromAllItems(false);
				}
				return _AllPrices;
			}
		}

		[ExchangeAttrs(false, "Product")]
		public PriceCollection AmountEndPrices
		{
			get
			{
				if (_AmountEndPrices == null)
				{
					// Built once; the price list chosen here stays for the object's lifetime even
					// if IDEndPriceList changes later.
					_AmountEndPrices = new ProductPriceCollection(_BusinessCore, "AmountPriceProductPrices", this);
					int IDPriceList = IDEndPriceList;
					// The tier collection uses the import end price list when the product has
					// none, and sorts by MinAmount. Tier index order depends on this.
					if (IDEndPriceList == DBEngine.NUMBER_NULL_VALUE) IDPriceList = _BusinessCore.ImportEndPriceList.IDPriceList;
					_AmountEndPrices.IDPriceList = IDPriceList;
					_AmountEndPrices.AmountPriceFilter = true;
					_AmountEndPrices.DynamicSql.Ordering.Add(new Quaretix.InShop.BusinessLayer.DynSql.Ordering(_BusinessCore.Config.GetConstraint("MinAmount")));
				}
				return _AmountEndPrices;
			}
		}

		[ExchangeAttrs(false, "Product")]
		public ProductInDiscountCollection ProductInDiscounts
		{
			get
			{
				if (_ProductInDiscounts == null)
					_ProductInDiscounts = new ProductInDiscountCollection(_BusinessCore, "ProductInDiscounts", this);
				return _ProductInDiscounts;
			}
			set { _ProductInDiscounts = value; }
		}

		public bool ProductInDiscountsFilled
		{
			// Lets callers test for loaded discount links without triggering the lazy creation in
			// ProductInDiscounts.
			get { return _ProductInDiscounts != null; }
		}

		public Discount ActionDiscount
		{
			get
			{
				// Only a found discount is cached. A null result is not kept, so each read
				// searches again until one is found or AddActionDiscount fills the field.
				if (_ActionDiscount == null) {
					_ActionDiscount = ProductInDiscounts.FindActionDiscount();
				}
				return _ActionDiscount;
			}
		}

		public double ActionDiscountValue
		{
			// -2147483648 is the "no action discount" marker for this property. It matches the
			// check in SaveAttrs.
			get { if (ActionDiscount != null) return _ActionDiscount.Value; else return -2147483648; }
			set
			{
				// An action discount is created only when a real value is set. Writing the marker
				// to a product without one is a no-op.
				if ((ActionDiscount == null) && (value != -2147483648))
					_ActionDiscount = AddActionDiscount();
				// Writing the marker to a product that already has an action discount stores the
				// marker as its value; SaveAttrs then treats it as "none", unlinks it and, if
				// stored, deletes it.
				if (_ActionDiscount != null)
					_ActionDiscount.Value = value;
			}
		}

        internal Discount AuthorExtraPay
        {
            get
            {
                // Returns the first linked EXTRAPAY_2 discount in collection order, or null.
                // SettlingExtraPay and the three UserExtraPay lookups below work the same way for
                // their own types.
                for (int i = 0; i < ProductInDiscounts.Count; i++)
                {
                    if (ProductInDiscounts[i].Discount.DiscountType == (int)EnumDiscountType.EXTRAPAY_2)
                    {
                        return ProductInDiscounts[i].Discount;
                    }
                }
                return null;
            }
        }
        public double AuthorExtraPayValue
        {
            get 
            {
                // Returns the stored value unchanged. Since the setter stores the negated value, a
                // surcharge of 50 written here reads back as -50.
                return (AuthorExtraPay == null) ? DBEngine.NUMBER_NULL_VALUE : AuthorExtraPay.Value; 
            }
            set
            {
                // The null marker unlinks every EXTRAPAY_2 discount, whatever its value and
                // whether or not it is absolute.
                if (value == DBEngine.NUMBER_NULL_VALUE)
                {
                    for (int i = ProductInDiscounts.Count - 1; i >= 0; i--)
                    {
                        if (ProductInDiscounts[i].Discount.DiscountType == (int)EnumDiscountType.EXTRAPAY_2)
                        {
                            ProductInDiscounts.RemoveAt(i);
                        }
                    }
                }
                else
                {
                    // Surcharges are stored as discounts with the negated value. Setting 50 looks
                    // for an absolute EXTRAPAY_2 discount of -50.
                    bool create = true;
                    if (AuthorExtraPay != null)
                        if (AuthorExtraPay.Value == -value)
                            create = false;
                    if (create)
                    {
                        // Discounts are shared rows. An existing absolute discount of the same
                        // type and value is reused before a new one is saved.
                        Discount dis = FindDiscountByValue((int)EnumDiscountType.EXTRAPAY_2, -value);
                        if (dis == null)
                        {
                            // A new surcharge is absolute and marked as a customer discount. Its
                            // TextID is a fixed prefix followed by the value as written, not
                            // negated.
                            dis = _BusinessCore.CreateDiscount();
                            dis.DiscountType = (int)EnumDiscountType.EXTRAPAY_2;
                            dis.Value = -value;
                            dis.TextID= "Příplatek " + value.ToString();
                            dis.IsAbsolute = true;
                            dis.CustomerDiscount = true;
                            // The new discount row is saved at once, apart from the product's own
                            // save, so it exists as a row even if the product is never saved.
                            dis.Save();
                        }
                        // Re-enters this setter with the null marker to unlink every EXTRAPAY_2
                        // discount first. Only one discount of this type then stays linked to the
                        // product.
                        AuthorExtraPayValue = DBEngine.NUMBER_NULL_VALUE; //smazat i s Value
                        // AddDiscount registers the discount with the customer and returns the
                        // existing link instead of adding a second one when the same discount is
                        // already linked.
                        AddDiscount(dis);
                    }
                    else
                    { //smazat nevyhovujici discounty
                        // Already linked with the wanted value, so nothing is created; only other
                        // absolute EXTRAPAY_2 links with a different value are dropped.
                        removeDiscountsOfTypeExceptValue(EnumDiscountType.EXTRAPAY_2, -value);
                    }
                }
            }
        }

        public double AuthorExtraPayValueWithVat
        {
            get
            {
                // Same lookup as AuthorExtraPayValue but reads ValueWithVat. Writing this after
                // AuthorExtraPayValue can link a different discount, because matching here is done
                // on ValueWithVat only.
                return (AuthorExtraPay == null) ? DBEngine.NUMBER_NULL_VALUE : AuthorExtraPay.ValueWithVat;
            }
            set
            {
                // The null marker clears every EXTRAPAY_2 link here as well, so it also removes
                // the surcharge set through the net property.
                if (value == DBEngine.NUMBER_NULL_VALUE)
                {
                    for (int i = ProductInDiscounts.Count - 1; i >= 0; i--)
                    {
                        if (ProductInDiscounts[i].Discount.DiscountType == (int)EnumDiscountType.EXTRAPAY_2)
                        {
                            ProductInDiscounts.RemoveAt(i);
                        }
                    }
                }
                else
                {
                    bool create = true;
                    if (AuthorExtraPay != null)
                        if (AuthorExtraPay.ValueWithVat == -value)
                            create = false;
                    if (create)
                    {
                        // Same scheme as the net setter, but it matches and stores the amount
                        // including VAT.
                        Discount dis = FindDiscountByValueWithVat((int)EnumDiscountType.EXTRAPAY_2, -value);
                        if (dis == null)
                        {
                            dis = _BusinessCore.CreateDiscount();
                            dis.DiscountType = (int)EnumDiscountType.EXTRAPAY_2;
                            dis.ValueWithVat = -value;
                            dis.TextID = "Příplatek " + value.ToString();
                            dis.IsAbsolute = true;
                            dis.CustomerDiscount = true;
                            dis.Save();
                        }
                        // Recursive call with the null marker clears all EXTRAPAY_2 links before
                        // the chosen discount is linked.
                        AuthorExtraPayValueWithVat = DBEngine.NUMBER_NULL_VALUE; //smazat i s Value
                        AddDiscount(dis);
                    }
                    else
                    { //smazat nevyhovujici discounty
                        // The wanted with-VAT value is already linked; other absolute EXTRAPAY_2
                        // links whose ValueWithVat differs are dropped.
                        removeDiscountsOfTypeExceptValueWithVat(EnumDiscountType.EXTRAPAY_2, -value);
                    }
                }
            }
        }

        
        ///prefixovana 1
        internal Discount SettlingExtraPay
        {
            get
            {
                for (int i = 0; i < ProductInDiscounts.Count; i++)
                {
                    if (ProductInDiscounts[i].Discount.DiscountType == (int)EnumDiscountType.EXTRAPAY_1)
                    {
                        return ProductInDiscounts[i].Discount;
                    }
                }
                return null;
            }
        }
        public double SettlingExtraPayValue
        {
            // The getter returns the stored value negated, so a stored -50 reads back as 50. The
            // Author and User variants return the stored value as is.
            get { return (SettlingExtraPay == null) ? DBEngine.NUMBER_NULL_VALUE : - SettlingExtraPay.Value; }
            set
            {
                // Same clearing rule as the author surcharge, for EXTRAPAY_1 links.
                if (value == DBEngine.NUMBER_NULL_VALUE)
                {
                    for (int i = ProductInDiscounts.Count - 1; i >= 0; i--)
                    {
                        if (ProductInDiscounts[i].Discount.DiscountType == (int)EnumDiscountType.EXTRAPAY_1)
                        {
                            ProductInDiscounts.RemoveAt(i);
                        }
                    }
                }
                else
                {
                    bool create = true;
                    if (SettlingExtraPay != null)
                        if (SettlingExtraPay.Value == -value)
                            create = false;
                    if (create)
                    {
                        // Matching uses the negated value: setting 30 looks for an absolute
                        // EXTRAPAY_1 discount of -30, and the getter then reads it back as 30.
                        Discount dis = FindDiscountByValue((int)EnumDiscountType.EXTRAPAY_1, -value);
                        if (dis == null)
                        {
                            dis = _BusinessCore.CreateDiscount();
                            dis.DiscountType = (int)EnumDiscountType.EXTRAPAY_1;
                            dis.Value = -value;
                            dis.TextID = "Příplatek " + value.ToString();
                            dis.IsAbsolute = true;
                            dis.CustomerDiscount = true;
                            dis.Save();
                        }
                        // Unlinks every EXTRAPAY_1 discount before linking the chosen one. Only
                        // one remains on the product.
                        SettlingExtraPayValue = DBEngine.NUMBER_NULL_VALUE; //smazat i s Value
                        AddDiscount(dis);
                    }
                    else
                    { //smazat nevyhovujici discounty
                        // Keeps the linked EXTRAPAY_1 discount of the wanted value and drops other
                        // absolute ones of that type.
                        removeDiscountsOfTypeExceptValue(EnumDiscountType.EXTRAPAY_1, -value);
                    }
                }
            }
        }

        /// <summary>
        /// Removes from this product's links every absolute discount of the given type except the
        /// one with exceptValue. The discount rows are not deleted.
        /// </summary>
        private void removeDiscountsOfTypeExceptValue(EnumDiscountType discType,double exceptValue){
            for (int i = ProductInDiscounts.Count - 1; i >= 0; i--)
            {
                // Non-absolute discounts of the type stay even when their value differs. Example:
                // type EXTRAPAY_2 with exceptValue -50 and absolute links of -20 and -50 leaves
                // only the -50 link.
                if (ProductInDiscounts[i].Discount.IsAbsolute&&
                    (ProductInDiscounts[i].Discount.DiscountType == (int)discType)&&
                    (ProductInDiscounts[i].Discount.Value != exceptValue))
                {
                    ProductInDiscounts.RemoveAt(i);
                }
            }
        }
        
        private void removeDiscountsOfTypeExceptValueWithVat(EnumDiscountType discType, double exceptValue)
        {
            // Same as removeDiscountsOfTypeExceptValue, but compares ValueWithVat instead of
            // Value.
            for (int i = ProductInDiscounts.Count - 1; i >= 0; i--)
            {
                if (ProductInDiscounts[i].Discount.IsAbsolute &&
                    (ProductInDiscounts[i].Discount.DiscountType == (int)discType) &&
                    (ProductInDiscounts[i].Discount.ValueWithVat != exceptValue))
                {
                    ProductInDiscounts.RemoveAt(i);
                }
            }
        }

        public double SettlingExtraPayValueWithVat
        {
            // Like the net getter, this one negates: a stored ValueWithVat of -60 reads as 60.
            get { return (SettlingExtraPay == null) ? DBEngine.NUMBER_NULL_VALUE : - SettlingExtraPay.ValueWithVat; }
            set
            {
                if (value == DBEngine.NUMBER_NULL_VALUE)
                {
                    for (int i = ProductInDiscounts.Count - 1; i >= 0; i--)
                    {
                        if (ProductInDiscounts[i].Discount.DiscountType == (int)EnumDiscountType.EXTRAPAY_1)
                        {
                            ProductInDiscounts.RemoveAt(i);
                        }
                    }
                }
                else
                {
                    bool create = true;
                    if (SettlingExtraPay != null)
                        if (SettlingExtraPay.ValueWithVat == -value)
                            create = false;
                    if (create)
                    {
                        // Looks for a shared absolute EXTRAPAY_1 discount whose ValueWithVat is
                        // the negated input before creating a new one.
                        Discount dis = FindDiscountByValueWithVat((int)EnumDiscountType.EXTRAPAY_1, -value);
                        if (dis == null)
                        {
                            dis = _BusinessCore.CreateDiscount();
                            dis.DiscountType = (int)EnumDiscountType.EXTRAPAY_1;
                            dis.ValueWithVat = -value;
                            dis.TextID = "Příplatek " + value.ToString();
                            dis.IsAbsolute = true;
                            dis.CustomerDiscount = true;
                            dis.Save();
                        }
                        // Clears every EXTRAPAY_1 link through the null-marker branch so only the
                        // chosen discount is linked afterwards.
                        SettlingExtraPayValueWithVat = DBEngine.NUMBER_NULL_VALUE; //smazat i s Value
                        AddDiscount(dis);
                    }
                    else
                    { //smazat nevyhovujici discounty
                        removeDiscountsOfTypeExceptValueWithVat(EnumDiscountType.EXTRAPAY_1, -value);
                    }
                }
            }
        }

        //prefix 3
        internal Discount UserExtraPay1
        {
            get
            {
                // UserExtraPay1 uses EXTRAPAY_3, UserExtraPay2 uses EXTRAPAY_4 and UserExtraPay3
                // uses EXTRAPAY_5. Each has a lookup, a net setter and a with-VAT setter following
                // the AuthorExtraPay scheme with its own type.
                for (int i = 0; i < ProductInDiscounts.Count; i++)
                {
                    if (ProductInDiscounts[i].Discount.DiscountType == (int)EnumDiscountType.EXTRAPAY_3)
                    {
                        return ProductInDiscounts[i].Discount;
                    }
                }
                return null;
            }
        }

        public double UserExtraPay1Value
        {
            get
            {
                // Returns the stored value without negation, unlike SettlingExtraPayValue, so a
                // written 20 reads back as -20.
                return (UserExtraPay1 == null) ? DBEngine.NUMBER_NULL_VALUE : UserExtraPay1.Value;
            }
            set
            {
                if (value == DBEngine.NUMBER_NULL_VALUE)
                {
                    for (int i = ProductInDiscounts.Count - 1; i >= 0; i--)
                    {
                        if (ProductInDiscounts[i].Discount.DiscountType == (int)EnumDiscountType.EXTRAPAY_3)
                        {
                            ProductInDiscounts.RemoveAt(i);
                        }
                    }
                }
                else
                {
                    bool create = true;
                    if (UserExtraPay1 != null)
                        if (UserExtraPay1.Value == -value)
                            create = false;
                    if (create)
                    {
                        Discount dis = FindDiscountByValue((int)EnumDiscountType.EXTRAPAY_3, -value);
                        if (dis == null)
                        {
                            dis = _BusinessCore.CreateDiscount();
                            dis.DiscountType = (int)EnumDiscountType.EXTRAPAY_3;
                            dis.Value = -value;
                            dis.TextID = "Příplatek " + value.ToString();
                            dis.IsAbsolute = true;
                            dis.CustomerDiscount = true;
                            dis.Save();
                        }
                        // The recursive call with the null marker unlinks all EXTRAPAY_3 discounts
                        // before AddDiscount links the chosen one.
                        UserExtraPay1Value = DBEngine.NUMBER_NULL_VALUE; //smazat i s Value
                        AddDiscount(dis);
                    }
                    else
                    { //smazat nevyhovujici discounty
                        // Existing link already has the wanted value; only absolute EXTRAPAY_3
                        // links with other values are removed.
                        removeDiscountsOfTypeExceptValue(EnumDiscountType.EXTRAPAY_3, -value);
                    }
                }
            }
        }

        public double UserExtraPay1ValueWithVat
        {
            get
            {
                // With-VAT view of the EXTRAPAY_3 surcharge, returned without negation.
                return (UserExtraPay1 == null) ? DBEngine.NUMBER_NULL_VALUE : UserExtraPay1.ValueWithVat;
            }
            set
            {
                if (value == DBEngine.NUMBER_NULL_VALUE)
                {
                    for (int i = ProductInDiscounts.Count - 1; i >= 0; i--)
                    {
                        if (ProductInDiscounts[i].Discount.DiscountType == (int)EnumDiscountType.EXTRAPAY_3)
                        {
                            ProductInDiscounts.RemoveAt(i);
                        }
                    }
                }
                else
                {
                    bool create = true;
                    if (UserExtraPay1 != null)
                        if (UserExtraPay1.ValueWithVat == -value)
                            create = false;
                    if (create)
                    {
                        Discount dis = FindDiscountByValueWithVat((int)EnumDiscountType.EXTRAPAY_3, -value);
                        if (dis == null)
                        {
                            dis = _BusinessCore.CreateDiscount();
                            dis.DiscountType = (int)EnumDiscountType.EXTRAPAY_3;
                            dis.ValueWithVat = -value;
                            dis.TextID = "Příplatek " + value.ToString();
                            dis.IsAbsolute = true;
                            dis.CustomerDiscount = true;
                            dis.Save();
                        }
                        // Clears all EXTRAPAY_3 links first, so the net and with-VAT setters never
                        // leave two EXTRAPAY_3 discounts linked after a create.
                        UserExtraPay1ValueWithVat = DBEngine.NUMBER_NULL_VALUE; //smazat i s Value
                        AddDiscount(dis);
                    }
                    else
                    { //smazat nevyhovujici discounty
                        removeDiscountsOfTypeExceptValueWithVat(EnumDiscountType.EXTRAPAY_3, -value);
                    }
                }
            }
        }
        
        //prefixovana 4
        internal Discount UserExtraPay2
        {
            get
            {
                // Lookup for EXTRAPAY_4; the first linked discount of that type wins.
                for (int i = 0; i < ProductInDiscounts.Count; i++)
                {
                    if (ProductInDiscounts[i].Discount.DiscountType == (int)EnumDiscountType.EXTRAPAY_4)
                    {
                        return ProductInDiscounts[i].Discount;
                    }
                }
                return null;
            }
        }

        public double UserExtraPay2Value
        {
            get
            {
                // Stored value returned as is, so a written value reads back negated.
                return (UserExtraPay2 == null) ? DBEngine.NUMBER_NULL_VALUE : UserExtraPay2.Value;
            }
            set
            {
                if (value == DBEngine.NUMBER_NULL_VALUE)
                {
                    for (int i = ProductInDiscounts.Count - 1; i >= 0; i--)
                    {
                        if (ProductInDiscounts[i].Discount.DiscountType == (int)EnumDiscountType.EXTRAPAY_4)
                        {
                            ProductInDiscounts.RemoveAt(i);
                        }
                    }
                }
                else
                {
                    bool create = true;
                    if (UserExtraPay2 != null)
                        if (UserExtraPay2.Value == -value)
                            create = false;
                    if (create)
                    {
                        Discount dis = FindDiscountByValue((int)EnumDiscountType.EXTRAPAY_4, -value);
                        if (dis == null)
                        {
                            dis = _BusinessCore.CreateDiscount();
                            dis.DiscountType = (int)EnumDiscountType.EXTRAPAY_4;
                            dis.Value = -value;
                            dis.TextID = "Příplatek " + value.ToString();
                            dis.IsAbsolute = true;
                            dis.CustomerDiscount = true;
                            dis.Save();
                        }
                        // Unlinks every EXTRAPAY_4 discount through the null-marker branch before
                        // the chosen one is linked.
                        UserExtraPay2Value = DBEngine.NUMBER_NULL_VALUE; //smazat i s Value
                        AddDiscount(dis);
                    }
                    else
                    { //smazat nevyhovujici discounty
                        removeDiscountsOfTypeExceptValue(EnumDiscountType.EXTRAPAY_4, -value);
                    }
                }
            }
        }

        public double UserExtraPay2ValueWithVat
        {
            get
            {
                // With-VAT view of the EXTRAPAY_4 surcharge, returned without negation.
                return (UserExtraPay2 == null) ? DBEngine.NUMBER_NULL_VALUE : UserExtraPay2.ValueWithVat;
            }
            set
            {
                if (value == DBEngine.NUMBER_NULL_VALUE)
                {
                    for (int i = ProductInDiscounts.Count - 1; i >= 0; i--)
                    {
                        if (ProductInDiscounts[i].Discount.DiscountType == (int)EnumDiscountType.EXTRAPAY_4)
                        {
                            ProductInDiscounts.RemoveAt(i);
                        }
                    }
                }
                else
                {
                    bool create = true;
                    if (UserExtraPay2 != null)
                        if (UserExtraPay2.ValueWithVat == -value)
                            create = false;
                    if (create)
                    {
                        Discount dis = FindDiscountByValueWithVat((int)EnumDiscountType.EXTRAPAY_4, -value);
                        if (dis == null)
                        {
                            dis = _BusinessCore.CreateDiscount();
                            dis.DiscountType = (int)EnumDiscountType.EXTRAPAY_4;
                            dis.ValueWithVat = -value;
                            dis.TextID = "Příplatek " + value.ToString();
                            dis.IsAbsolute = true;
                            dis.CustomerDiscount = true;
                            dis.Save();
                        }
                        // Clears all EXTRAPAY_4 links, then links the found or newly saved
                        // discount.
                        UserExtraPay2ValueWithVat = DBEngine.NUMBER_NULL_VALUE; //smazat i s Value
                        AddDiscount(dis);
                    }
                    else
                    { //smazat nevyhovujici discounty
                        removeDiscountsOfTypeExceptValueWithVat(EnumDiscountType.EXTRAPAY_4, -value);
                    }
                }
            }
        }

        //prefixed 5
        internal Discount UserExtraPay3
        {
            get
            {
                // Lookup for EXTRAPAY_5; returns null when no linked discount has that type.
                for (int i = 0; i < ProductInDiscounts.Count; i++)
                {
                    if (ProductInDiscounts[i].Discount.DiscountType == (int)EnumDiscountType.EXTRAPAY_5)
                    {
                        return ProductInDiscounts[i].Discount;
                    }
                }
                return null;
            }
        }

        public double UserExtraPay3Value
        {
            get
            {
                // Stored value returned as is, like the other user surcharges.
                return (UserExtraPay3 == null) ? DBEngine.NUMBER_NULL_VALUE : UserExtraPay3.Value;
            }
            set
            {
                if (value == DBEngine.NUMBER_NULL_VALUE)
                {
                    for (int i = ProductInDiscounts.Count - 1; i >= 0; i--)
                    {
                        if (ProductInDiscounts[i].Discount.DiscountType == (int)EnumDiscountType.EXTRAPAY_5)
                        {
                            ProductInDiscounts.RemoveAt(i);
                        }
                    }
                }
                else
                {
                    bool create = true;
                    if (UserExtraPay3 != null)
                        if (UserExtraPay3.Value == -value)
                            create = false;
                    if (create)
                    {
                        Discount dis = FindDiscountByValue((int)EnumDiscountType.EXTRAPAY_5, -value);
                        if (dis == null)
                        {
                            dis = _BusinessCore.CreateDiscount();
                            dis.DiscountType = (int)EnumDiscountType.EXTRAPAY_5;
                            dis.Value = -value;
                            dis.TextID = "Příplatek " + value.ToString();
                            dis.IsAbsolute = true;
                            dis.CustomerDiscount = true;
                            dis.Save();
                        }
                        // Unlinks every EXTRAPAY_5 discount before linking the chosen one.
                        UserExtraPay3Value = DBEngine.NUMBER_NULL_VALUE; //smazat i s Value
                        AddDiscount(dis);
                    }
                    else
                    { //smazat nevyhovujici discounty
                        removeDiscountsOfTypeExceptValue(EnumDiscountType.EXTRAPAY_5, -value);
                    }
                }
            }
        }


        public double UserExtraPay3ValueWithVat
        {
            get
            {
                // With-VAT view of the EXTRAPAY_5 surcharge, returned without negation.
                return (UserExtraPay3 == null) ? DBEngine.NUMBER_NULL_VALUE : UserExtraPay3.ValueWithVat;
            }
            set
            {
                if (value == DBEngine.NUMBER_NULL_VALUE)
                {
                    for (int i = ProductInDiscounts.Count - 1; i >= 0; i--)
                    {
                        if (ProductInDiscounts[i].Discount.DiscountType == (int)EnumDiscountType.EXTRAPAY_5)
                        {
                            ProductInDiscounts.RemoveAt(i);
                        }
                    }
                }
                else
                {
                    bool create = true;
                    if (UserExtraPay3 != null)
                        if (UserExtraPay3.ValueWithVat == -value)
                            create = false;
                    if (create)
                    {
                        Discount dis = FindDiscountByValueWithVat((int)EnumDiscountType.EXTRAPAY_5, -value);
                        if (dis == null)
                        {
                            dis = _BusinessCore.CreateDiscount();
                            dis.DiscountType = (int)EnumDiscountType.EXTRAPAY_5;
                            dis.ValueWithVat = -value;
                            dis.TextID = "Příplatek " + value.ToString();
                            dis.IsAbsolute = true;
                            dis.CustomerDiscount = true;
                            dis.Save();
                        }
                        // Clears all EXTRAPAY_5 links through the null-marker branch, then links
                        // the chosen discount.
                        UserExtraPay3ValueWithVat = DBEngine.NUMBER_NULL_VALUE; //smazat i s Value
                        AddDiscount(dis);
                    }
                    else
                    { //smazat nevyhovujici discounty
                        removeDiscountsOfTypeExceptValueWithVat(EnumDiscountType.EXTRAPAY_5, -value);
                    }
                }
            }
        }

        public Discount FindDiscountByValueWithVat(int discountType, double value)  
        {
            // Scans all discounts of the type, not just this product's. The first absolute one
            // whose with-VAT value is exactly equal wins.
            DiscountCollection dc = new DiscountCollection(_BusinessCore, "DiscountSelect");
            dc.DiscountType = (EnumDiscountType)discountType;
            // The loop checks IsAbsolute itself, so a non-absolute discount with the same number
            // is skipped. The comparison is exact: a stored 49.999 does not match 50.
            for (int i = 0; i < dc.Count; i++)
                if (dc[i].IsAbsolute)
                    if (dc[i].ValueWithVat == value) return dc[i];
            return null;
        }

        public Discount FindDiscountByValue(int discountType, double value)
        {
            // Net-value twin of FindDiscountByValueWithVat: the first absolute discount of the
            // type whose Value equals the argument exactly, or null.
            DiscountCollection dc = new DiscountCollection(_BusinessCore, "DiscountSelect");
            dc.DiscountType = (EnumDiscountType)discountType;
            for (int i = 0; i < dc.Count; i++)
                if (dc[i].IsAbsolute)
                    if (dc[i].Value == value) return dc[i];
            return null;
        }

        public DateTime ActionDiscountValidFrom
		{
			get { if (ActionDiscount != null) return _ActionDiscount.ValidSince;
				else return DBEngine.DATETIME_NULL_VALUE; }
			set 
			{ 
				// Like ActionDiscountValue: a real date creates the action discount on demand,
				// while the null date on a product without one changes nothing.
				if ((ActionDiscount == null) && (value != DBEngine.DATETIME_NULL_VALUE))
					_ActionDiscount = AddActionDiscount();
				if (_ActionDiscount != null)
					_ActionDiscount.ValidSince = value;
			}
		}

		public DateTime ActionDiscountValidTo
		{
			get { if (ActionDiscount != null) return _ActionDiscount.ValidThru;
				else return DBEngine.DATETIME_NULL_VALUE; }
			set 
			{ 
				// Setting only the end date also creates and links the action discount, leaving
				// its other fields as a new Discount has them.
				if ((ActionDiscount == null) && (value != DBEngine.DATETIME_NULL_VALUE))
					_ActionDiscount = AddActionDiscount();
				if (_ActionDiscount != null)
					_ActionDiscount.ValidThru = value;
			}
		}

		public Discount AddActionDiscount()
		{
			// Reuses the linked action discount. A new one is linked but saved only with the
			// product.
			Discount discount = ProductInDiscounts.FindActionDiscount();
			if (discount == null)
			{
				// Only the type is set here; value and validity come from the ActionDiscount
				// properties, or from the source in CloneItemTo.
				discount = new Discount(_BusinessCore);
				discount.DiscountType = (int)EnumDiscountType.ACTION;
				AddDiscount(discount);
			}
			return discount;
		}

        public double VatRateValue
        {
            get
            {
				double result = DBEngine.NUMBER_NULL_VALUE;
                // The active VAT country comes from the price module, so the same product can
                // report different rates when that country changes.
                Country activeVatCountry = _BusinessCore.PriceModule.ActiveVatCountry;
				// Returns the null marker when the product has no VAT rate or the rate has no
				// entry for the active VAT country.
				if (VATRate != null)
				{

					CountryVATRate rate = VATRate.CountryVATRates.FindValueByCountry(activeVatCountry.IDCountry);
					if (rate != null) result = rate.Rate;
				}
				return result;        
            }
            set
            {
                // Setting the null marker is ignored. Otherwise an existing VAT rate with this
                // value for the active VAT country is reused, or a new one is saved.
                if (value != DBEngine.NUMBER_NULL_VALUE)
                {
                 
                    // Equal values are skipped, so writing back the current rate never calls the
                    // stored procedure.
                    if (VatRateValue != value)
                    {

                        
                        SqlParameter[] param = new SqlParameter[2];
                        param[0] = new SqlParameter("@Rate", value);
                        param[1] = new SqlParameter("@Country", _BusinessCore.PriceModule.ActiveVatCountry.IDCountry);
                        // sp_Exist_VatRate gets the value and the active VAT country; a null
                        // result leads to creating a new rate, anything else is taken as the key
                        // of an existing one.
                        object result = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.StoredProcedure,
                            "sp_Exist_VatRate", param);
                        if (result == null)
                        {
                            
                            // The new rate gets a description of the value with a percent sign, so
                            // 21 gives "21 %". It gets one entry for the active VAT country and is
                            // saved before it is linked.
                            VATRate vatrate = new VATRate(_BusinessCore);
                            vatrate.Description = value.ToString() + " %";
                            CountryVATRate vatcountry = vatrate.AddVatRateForCountry(_BusinessCore.PriceModule.ActiveVatCountry);
                            vatcountry.Rate = value;
                            vatrate.Save();
                            VATRate = vatrate;
                        }
                        else
                        {
                            // Writes only the key through the private IDVATRate setter; the cached
                            // VATRate object is not replaced here.
                            IDVATRate = Convert.ToInt32(result);
                        }
                    }
                }
            }
        }

		#endregion

		#region Protected and Private Members

		protected override MicroCore.BaseAttributes Attributes
		{
			// Hands the base class the same record that all column properties read and write.
			get { return _Attributes; }
		}
	
		protected override MicroCore.BaseModule Get_Module()
		{
			// The base class gets the catalogue's product module through this override.
			return _BusinessCore.MicroCore.Catalogue.Products.Product;
		}
	
		#endregion

        internal ProductInDiscount AddDiscount(Discount inDiscount)
        {
			inDiscount.AddDiscountToCustomer();
			// A discount already linked, by Compare, is returned instead of linked twice. The
			// customer registration above happens in both cases.
			for(int i = 0; i < ProductInDiscounts.Count; i++ )
			{
				if (inDiscount.Compare(ProductInDiscounts[i].Discount))
					return ProductInDiscounts[i];
			}

			ProductInDiscount productInDiscount = new ProductInDiscount(_BusinessCore, this, inDiscount, true);
			ProductInDiscounts.Add(productInDiscount);
			// Returns the link, new or existing, so callers can work with the link itself.
			return productInDiscount;
		}
		public void RemoveActionDiscount()
		{
			// The cached action discount is cleared too, so the next read looks it up again.
			ProductInDiscount cr = ProductInDiscounts.FindActionProductDiscount();
			if (cr != null)
			{
				// Only the link is removed here; unlike SaveAttrs, the discount row is not marked
				// for deletion.
				ProductInDiscounts.Remove(cr.CollectionIndex);
				_ActionDiscount = null;
			}
		}

		public Discount DiscountToRecommendedPrice
		{
			get
			{
				// The three margin types below each have a getter, an Add method that reuses a
				// linked discount of the type, and a Remove method that unlinks by index, where -1
				// means none is linked.
				return ProductInDiscounts.FindDiscount(EnumDiscountType.MARGINTORECOMMENDEDPRICE);
			}
		}
		
		public Discount AddDiscountToRecommendedPrice()
		{
			Discount discount = ProductInDiscounts.FindDiscount(EnumDiscountType.MARGINTORECOMMENDEDPRICE);
			if (discount == null)
			{
				// A new margin discount carries only its type; CloneItemTo fills it from a source
				// product.
				discount = new Discount(_BusinessCore);
				discount.DiscountType = (int)EnumDiscountType.MARGINTORECOMMENDEDPRICE;
				AddDiscount(discount);
			}
			return discount;
		}

		public void RemoveDiscountToRecommendedPrice()
		{
			int IndexInCol = ProductInDiscounts.FindProductDiscountIndex(EnumDiscountType.MARGINTORECOMMENDEDPRICE);
			if (IndexInCol > -1)
			{
				ProductInDiscounts.Remove(IndexInCol);
			}
		}
		
		public Discount MarginToBuyingPrice
		{
			get
			{
				return ProductInDiscounts.FindDiscount(EnumDiscountType.MARGINTOBUYINGPRICE);
			}
		}
		
		public Discount AddMarginToBuyingPrice()
		{
			Discount discount = ProductInDiscounts.FindDiscount(EnumDiscountType.MARGINTOBUYINGPRICE);
			if (discount == null)
			{
				discount = new Discount(_BusinessCore);
				discount.DiscountType = (int)EnumDiscountType.MARGINTOBUYINGPRICE;
				AddDiscount(discount);
			}
			return discount;
		}

		public void RemoveMarginToToBuyingPrice()
		{
			int IndexInCol = ProductInDiscounts.FindProductDiscountIndex(EnumDiscountType.MARGINTOBUYINGPRICE);
			if (IndexInCol > -1)
			{
				ProductInDiscounts.Remove(IndexInCol);
			}
		}
		
		public Discount MinimalMarginToBuyingPrice
		{
			get
			{
				return ProductInDiscounts.FindDiscount(EnumDiscountType.MINIMALMARGINTOBUYINGPRICE);
			}
		}
		
		public Discount AddMinimalMarginToBuyingPrice()
		{
			Discount discount = ProductInDiscounts.FindDiscount(EnumDiscountType.MINIMALMARGINTOBUYINGPRICE);
			if (discount == null)
			{
				discount = new Discount(_BusinessCore);
				discount.DiscountType = (int)EnumDiscountType.MINIMALMARGINTOBUYINGPRICE;
				AddDiscount(discount);
			}
			return discount;
		}

		public void RemoveMinimalMarginToToBuyingPrice()
		{
			int IndexInCol = ProductInDiscounts.FindProductDiscountIndex(EnumDiscountType.MINIMALMARGINTOBUYINGPRICE);
			if (IndexInCol > -1)
			{
				ProductInDiscounts.Remove(IndexInCol);
			}
		}
		
		[ExchangeAttrs (false, "Product")]
		public ProductPropertyRefinementCollection ProductPropertyRefinements
		{
			get
			{
				if (_ProductPropertyRefinements == null)
				{
					// The full refinement list. ProductParameters and SelectableProps are separate
					// filtered collections under the same name, and the add and remove methods
					// update one view and this list together.
					_ProductPropertyRefinements = new ProductPropertyRefinementCollection(_BusinessCore, "ProductPropertyRefinements", this);
					if (_BusinessCore.ExchangeAllMode) _ProductPropertyRefinements.ReadFromAllItems();
				}
				return _ProductPropertyRefinements;
			}
		}

		[ExchangeAttrs(false, "Product")]
		public ProductPropertyRefinementCollection ProductParameters
		{
			get
			{
				if (_ProductParameters == null)
				{
					_ProductParameters = new ProductPropertyRefinementCollection(_BusinessCore, "ProductPropertyRefinements", this);
					// Selectable false limits this view to parameters; AddNewProductParameter adds
					// to it.
					_ProductParameters.Selectable = false;
				}
				return _ProductParameters;
			}
		}

		[ExchangeAttrs(false, "Product")]
		public ProductPropertyRefinementCollection SelectableProps
		{
			get
			{
				if (_SelectableProps == null)
				{
					_SelectableProps = new ProductPropertyRefinementCollection(_BusinessCore, "ProductPropertyRefinements", this);
					// Selectable true limits this view to selectable properties;
					// AddNewSelectableProperty adds to it.
					_SelectableProps.Selectable = true;
				}
				return _SelectableProps;
			}
		}
		
		public ProductAmountPriceListCollection ProductAmountPriceLists
		{
			get
			{
				return _ProductAmountPriceLists;
			}
		}

		[ExchangeAttrs(false, "Product")]
		public GroupedProductCollection GroupedProducts
		{
			get
			{
				if (_GroupedProducts == null)
					_GroupedProducts = new GroupedProductCollection(_BusinessCore, "GroupedProducts", this);
				return _GroupedProducts;
			}
		}

		public bool InlevelsFilled
		{
			// Lets callers test for loaded level links without creating the collection.
			get { return _Inlevels != null; }
		}

		[ExchangeAttrs(false, "Product")]
		public GroupedWithProductCollection GroupedWithProducts
		{
			get
			{
				if (_GroupedWithProducts == null)
					_GroupedWithProducts = new GroupedWithProductCollection(_BusinessCore, "GroupedWithProducts", this);
				return _GroupedWithProducts;
			}
		}

		[ExchangeAttrs(false, "Product")]
		public InlevelsCollection Inlevels
		{
			// Created for this product on first read. The setter can swap in another collection,
			// which SaveAttrs then saves in place of the original.
			get {if (_Inlevels == null) {
					_Inlevels = new InlevelsCollectionForProduct(_BusinessCore, "InLevelsForProduct", this);
					 if (_BusinessCore.ExchangeAllMode) ((InlevelsCollectionForProduct)_Inlevels).ReadFromAllItems();
				}
				return _Inlevels; 
			}
			set { _Inlevels = value; }
		}

		public OrderedProductCollection OrderedProducts
		{
			get
			{
				return _OrderedProducts;
			}
		}

		private DefaultComponentForCompGroupCollection related_DefaultComponentForCompGroups
		{
			get
			{
				return _DefaultComponentForCompGroups;
			}
		}

		[ExchangeAttrs(false, "Product")]
		public AlternateProductCollection AlternateProducts
		{
			get
			{
				if (_AlternateProducts == null)
					_AlternateProducts = new AlternateProductCollection(_BusinessCore, "AlternateProducts", this);
				return _AlternateProducts;
			}
		}
		
		private ComponentInComponentGroupCollection ComponentInComponentGroups
		{
			get
			{
				return _ComponentInComponentGroups;
			}
		}

		private BookmarkedProductCollection BookmarkedProducts
		{
			get
			{
				return _BookmarkedProducts;
			}
		}

		public CountryVATRate GetActiveVatRateForProduct()
		{
			// Reads only IDVATRate, so it does not load the VATRate object; the lookup is in the
			// active VAT country's rate list.
			return _BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(IDVATRate);
		}

		public Currency GetDefaultCurrency()
		{
			// The product's own currency wins, found in the price module's currency list; a
			// product without one gets the module's default currency.
			if (IDCurrency != DBEngine.NUMBER_NULL_VALUE)
				return (Currency)(_BusinessCore.PriceModule.Currencies.FindByPrimaryKey(IDCurrency));
			else
				return _BusinessCore.PriceModule.DefaultCurrency;
		}

		[ExchangeAttrs(true, "ProductAssembly")]
		public ComponentOfProductCollection ComponentOfProducts
		{
			get
			{
				if (_ComponentOfProducts == null)
					_ComponentOfProducts = new ComponentOfProductCollection(_BusinessCore, "ComponentsOfProducts", this);
				return _ComponentOfProducts;
			}
		}

		[ExchangeAttrs(false, "ProductAssembly")]
		public ComponentGroupForProductCollection ComponentGroupForProducts
		{
			get
			{
				// Only types 1 and 2 have component groups. For other types the list is cleared
				// and marked filled on every access, so it is never loaded.
				if (_ComponentGroupForProducts == null)
					_ComponentGroupForProducts = new ComponentGroupForProductCollection(_BusinessCore, "ComponenntGroupForProduct", this);

				// neoptimalizovato - nastaveno, aby se vypnulo unstale, pro future optimalizaci pro assemblies
				if( (this.Type != (int)EnumProductType.ASSEMBLY) && (this.Type != (int)EnumProductType.CONFIGURABLEASSEMBLY) )
				{
					_ComponentGroupForProducts.Clear();
					_ComponentGroupForProducts.ManuallyFilled = true;					
				}

				return _ComponentGroupForProducts;
			}
		}
		
		public ComponentGroupForProduct AddComponentGroup(ComponentGroup ComponentGroup)
		{
			// Matched by component group ID, so adding the same group twice returns the first
			// link.
			for(int i = 0; i < ComponentGroupForProducts.Count; i++)
			{
				if (ComponentGroupForProducts[i].IDComponentGroup == ComponentGroup.IDComponentGroup)
					return ComponentGroupForProducts[i];
			}

			ComponentGroupForProduct ret = new ComponentGroupForProduct(_BusinessCore, this, ComponentGroup, true);
			ComponentGroupForProducts.Add(ret);
			return ret;
		}

		public BaseBusinessObject AddNewProductAttrs(Language inLanguage)
		{
			ProductBaseLangAttrs newPBLAttrs = null;
			for (int i =0; i < ProductLangAttrs.Count; i++)
			{
				// An entry counts only when both its language and its ProductBase match this
				// product's.
				if(ProductLangAttrs[i].Language.Compare(inLanguage) && ProductLangAttrs[i].ProductBase.Compare(ProductBase))
				{
					newPBLAttrs = ProductLangAttrs[i];
					break;
				}
			}
			if (newPBLAttrs == null) //doesnt exist
			{
				// Missing texts are created for the language. They become the selected texts only
				// when it is the active language.
				newPBLAttrs = new ProductBaseLangAttrs(_BusinessCore, ProductBase, inLanguage, true);
				ProductLangAttrs.Add(newPBLAttrs);
				if (_BusinessCore.ActiveLanguage != null)
				{
					if (inLanguage.IDLanguage == _BusinessCore.ActiveLanguage.IDLanguage)
					{
						// Uses the _ProductBase field directly; the ProductBase getter, reached
						// through ProductLangAttrs in the loop, has already set it.
						_ProductBase.SelectedProductLangAttrs = newPBLAttrs;
					}
				}
			}
			return newPBLAttrs;
		}

		public ProductBaseLangAttrs GetProductLangAttrs (int IDLanguage)
		{
			if (ParentCollection is LevelCollection)
			{
				SubQueryPageCollection qc = ((ProductCollection)ParentCollection).QueryCollectionLang;
				int lid = ((ProductCollection)ParentCollection).IDQueryLanguage;
				// The language texts of a level listing are loaded once per collection and
				// language. Another language reloads them for all items.
				if(qc == null || IDLanguage != lid)
				{
					qc = ((ProductCollection)ParentCollection).GetProductLangs(IDLanguage);
					((ProductCollection)ParentCollection).IDQueryLanguage = IDLanguage;
				}
				// The match uses this item's position in the collection.
				object obj = qc.FindValueByID(this.CollectionIndex, string.Empty);
				// Any found object that is not a ProductBaseLangAttrs, and a null result, both
				// give null.
				if (obj != null && obj is ProductBaseLangAttrs)
				{
					return (ProductBaseLangAttrs)obj;
					
				}
				else
					return null;
			}
			else
				return ProductLangAttrs.FindValueByLanguage(IDLanguage);
		}

		[ExchangeAttrs(true, "Product", "ProductBase")]
		public ProductBaseLangAttrsCollection LanguageAttrs
		{
			get
			{
				// A second exchange name for the same collection as ProductLangAttrs.
				return ProductLangAttrs;
			}
		}

		[ExchangeAttrs(true, "Product", "ISObject")]
		public URLReferenceCollection ProductFiles
		{
			get
			{
				// Attached files live on the ISObject, not on the product row; CloneItemTo copies
				// them with new GUIDs.
				return ISObject.OtherUrlReferences; 
			}
		}

		#region Constructors

		public Product(BusinessCore inBusinessCore, int PrimaryKey)
			: base (inBusinessCore, PrimaryKey)
		{ }

		public Product(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
			: base (4, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
		{
			// When the base reports a new object, a fresh ProductBase is created so the
			// pass-through properties have something to write to.
			if (_SaveState == EnumSaveState.INSERTED)
				_ProductBase = new ProductBase(inBusinessCore);
		}
		internal Product(BusinessCore inBusinessCore, int PrimaryKey, Language Language)
			: base (inBusinessCore, PrimaryKey, Language)
		{ }

		public Product(BusinessCore inBusinessCore, MicroCore.ObjectData Data, string Property)
			: base (inBusinessCore, Data, Property)
		{ }

        public Product(BusinessCore inBusinessCore, MicroCore.ObjectAttributes objAttrs)
            : base(inBusinessCore, objAttrs)
        { }

		/// <summary>
		/// New product
		/// </summary>
		/// <param name="inBusinessCore"></param>
		public Product(BusinessCore inBusinessCore)
			: base (4, inBusinessCore)
		{
			// A new product starts with a new ProductBase, which SaveAttrs saves first and whose
			// key it then stores in this row.
			_ProductBase = new ProductBase(inBusinessCore);
		}

		internal Product(BusinessCore inBusinessCore, string CatalogueNumber)
		{
			// No base constructor with arguments runs here, so _BusinessCore is set by hand before
			// loading.
			_BusinessCore = inBusinessCore;
			LoadByCatalogueNumber(CatalogueNumber);
		}

		protected void LoadByCatalogueNumber(string CatalogueNumber)
		{
			// A catalogue-number lookup is cached for 20 minutes. A hit loads by primary key
			// instead of querying by number.
			int primaryKey = LoadPrimaryKeyForCatalogueNumberFromCache(CatalogueNumber);
			if (primaryKey == DBEngine.NUMBER_NULL_VALUE)
			{
				MicroCore.RESULT_STATE rs;
				MicroCore.BaseData baseData = AssignDataToMicroCore();
				MCProducts.ProductModule module = _BusinessCore.MicroCore.Catalogue.Products.Product;
				// The SQL name and the table mapping come from the configured procedure named
				// CatalogueNumber.
				BusinessConfig.SimpleProcedure proc = GetProcedure("CatalogueNumber");
				rs = module.ReadProductByCatalogueNumber(CatalogueNumber, ref baseData, proc.SqlName);
				// On FINISHED the mapped tables are attached, the key is taken from the data, and
				// both the number-to-key mapping and the data are cached; any other result becomes
				// an exception from the core.
				if (rs == MicroCore.RESULT_STATE.FINISHED)
				{
					baseData.Data.Tables = proc.MappedTables;
					_Prefix = GetDataPrefix(baseData);
					SetPrimaryKey(baseData.Data);
					// Must follow SetPrimaryKey, because the cache entry stores
					// Attributes.GetPrimaryKey().
					SavePrimaryKeyForCatalogueNumberToCache();
					SaveDataToCache (baseData.Data);
				}
				else
					throw _BusinessCore.GetExceptionByResult(rs);
			}
			else
				LoadByPrimaryKey(primaryKey);
		}

		protected void SavePrimaryKeyForCatalogueNumberToCache()
		{
			// The catalogue number stored with the key comes from the CatalogueNumber property, so
			// it is the number the loaded product reports, not the lookup argument.
			string TypeName = GetType().ToString().ToUpper();
			string KeyHead = string.Format("$$__{0}_ByCatalogueNumber_&_", TypeName);
			// The cache key head includes the runtime type name, so subclasses do not share
			// entries.
			_BusinessCore.Cache.Add(KeyHead, CatalogueNumber, Attributes.GetPrimaryKey(), 0, 0, 0, 0, 0, 3, DateTime.Now.AddMinutes(20));
		}

		protected int LoadPrimaryKeyForCatalogueNumberFromCache(string CatalogueNumber)
		{
			string TypeName = GetType().ToString().ToUpper();
			string KeyHead = string.Format("$$__{0}_ByCatalogueNumber_&_", TypeName);
			object tmpvalue = _BusinessCore.Cache.Get(KeyHead, CatalogueNumber, 0, 0, 0, 0, 0);
			// A miss, or an entry that is not an Int32, gives the null marker, which sends
			// LoadByCatalogueNumber to the database.
			if ((tmpvalue != null) && (tmpvalue is Int32))
				return (int)tmpvalue;
			else
				return DBEngine.NUMBER_NULL_VALUE;
		}

		public LevelCollection ProductLevels
		{
			get
			{
				if (_ProductLevels == null)
				{
					// Limited to the current language. InheritedSaleForbidden, IsInLevel and the
					// search-level logic all read this collection.
					_ProductLevels = new ProductLevelCollection(_BusinessCore, "ProductLevels", this);
					(_ProductLevels).DynamicSql.ForCurrentLang = true;	
				}
				return _ProductLevels;
			}
			internal set
			{
				_ProductLevels = value;
			}
		}

		public bool ProductLevelsFilled
		{
			get { return _ProductLevels != null; }
		}

		public bool IsInLevel(string levelUniqueID, bool withChildren)
		{
			Level level = _BusinessCore.GetLevelByExternalID(levelUniqueID);
			if (level != null)
			{
				return IsInLevel(level, withChildren);
			}
			else
			{
				// An unknown external ID throws EdbItmNotExists instead of returning false.
				throw new InshopEx.EdbItmNotExists();
			}
		}

		public bool IsInLevel(Level level, bool withChildren)
		{
			foreach (Level l in ProductLevels)
			{
				// Example: product in level 12 whose parents are 5 and 1: asking for 12 gives
				// true, and asking for 5 gives true only with withChildren.
				if (l.IDLevel == level.IDLevel) return true;
				if (withChildren)
				{
					foreach (Level p in l.ParentLevels)
						if (p.IDLevel == level.IDLevel) return true;
				}
			}

			return false;
		}

		public bool IsAssembly
		{
			// Both assembly types count here; IsConfigurableAssembly below accepts only the
			// configurable one.
			get { return (Type == (int)EnumProductType.ASSEMBLY) | (Type == (int)EnumProductType.CONFIGURABLEASSEMBLY); }
		}

		public bool IsConfigurableAssembly
		{
			get { return (Type == (int)EnumProductType.CONFIGURABLEASSEMBLY); }
		}

		public double ManagerEndPrice
		{
			get
			{
				// A stored end price is returned as it is. Otherwise the price is derived through
				// the VAT rate of the active VAT country.
				if (EndPriceValue != DBEngine.NUMBER_NULL_VALUE) return EndPriceValue;
				else
				{
					CountryVATRate vatRate = _BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(IDVATRate);
					if (vatRate == null) return DBEngine.NUMBER_NULL_VALUE;
					// The currency falls back to the active currency when the product has none.
					// The stored net and with-VAT values are both handed in, and
					// CalculatePricesForVat runs before the net value is read.
					ModPriceModule.CalcPrice price = new ModPriceModule.CalcPrice(_BusinessCore, (this.Currency == null) ? _BusinessCore.PriceModule.ActiveCurrency : this.Currency, vatRate);
					price.Value = EndPriceValue;
					price.ValueWithVat = EndPriceValueWithVat;
					price.CalculatePricesForVat(vatRate);
					return price.Value;
				}
			}
		}
		
		public double ManagerEndPriceWithVat
		{
			get
			{
				// Mirror of ManagerEndPrice: a stored price with VAT is returned as is, otherwise
				// the same CalcPrice steps run and the with-VAT value is returned.
				if (EndPriceValueWithVat != DBEngine.NUMBER_NULL_VALUE) return EndPriceValueWithVat;
				else
				{
					CountryVATRate vatRate = _BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(IDVATRate);
					if (vatRate == null) return DBEngine.NUMBER_NULL_VALUE;
					ModPriceModule.CalcPrice price = new ModPriceModule.CalcPrice(_BusinessCore, (this.Currency == null) ? _BusinessCore.PriceModule.ActiveCurrency : this.Currency, vatRate);
					price.Value = EndPriceValue;
					price.ValueWithVat = EndPriceValueWithVat;
					price.CalculatePricesForVat(vatRate);
					return price.ValueWithVat;
				}
			}
		}

		public override void PrepareForUpdate()
		{
			base.PrepareForUpdate();
			// A pending action discount is prepared together with the product.
			if (_ActionDiscount != null) _ActionDiscount.PrepareForUpdate();
			// The level root fetched here is re-added to Inlevels in SaveAttrs on every save.
			root = _BusinessCore.GetLevelRoot();

			// The lookup has no effect; the real inlevels work happens in SaveAttrs.
			if (_BusinessCore.SpecialProductImport != null && _BusinessCore.SpecialProductImport.IsSpecialInlevelsImport && !LevelPathAssigned)
			{
				if (Inlevels.Count > 0)
				{
					Inlevels level = Inlevels[0];
				}
			}
		}

		public override void LoadFromXml(System.Xml.XmlElement element, Boolean IsBind, DataExchangeConfig.ExchConfigItem exchConfigItem)
		{
			// The import supplier is assigned before the XML is read, so the Supplier setter then
			// rejects a different supplier from the file.
			if (_BusinessCore.SpecialProductImport != null
				&& _BusinessCore.SpecialProductImport.Supplier != null
				&& _BusinessCore.SpecialProductImport.WriteSupplier)
				Supplier = _BusinessCore.SpecialProductImport.Supplier;
			base.LoadFromXml(element, IsBind, exchConfigItem);
		}

		public override void Save(bool CheckVersion)
		{
			// While a special import is bound to a supplier, products of other suppliers are
			// silently not saved.
			if (_BusinessCore.SpecialProductImport != null
				&& _BusinessCore.SpecialProductImport.Supplier != null
				&& _BusinessCore.SpecialProductImport.Supplier.IDSupplier != IDSupplier)
				return;
			base.Save(CheckVersion);
		}

		protected override void SaveAttrs(bool CheckVersion)
		{
			// ProductBase is saved first, because the product row stores its generated key. A new
			// product would otherwise save without IDProductBase.
			if (_ProductBase != null)
			{
				ProductBase.Save(CheckVersion);
				_Attributes.IDProductBase = SetAttrribute(_Attributes.IDProductBase, ProductBase.IDProductBase);
			}
			// The product row is written after ProductBase and before every linked collection
			// below.
			base.SaveAttrs(CheckVersion);

			if (_ActionDiscount != null)
			{
				// An action discount of 0 or the marker means "none". A stored discount is
				// unlinked and deleted. One not yet inserted is just unlinked and dropped.
				if ((_ActionDiscount.Value == 0.0f) || (_ActionDiscount.Value == -2147483648))
				{
					// Only a discount that exists as a row is marked deleted and saved; the link
					// is removed first when the discount list is loaded.
					if (_ActionDiscount.SaveState != EnumSaveState.INSERTED)
					{
						if (_ProductInDiscounts != null)
						{
							int index = _ProductInDiscounts.FindDiscount(_ActionDiscount);
							if (index > -1) _ProductInDiscounts.Remove(index);
						}
						_ActionDiscount.SignedAsDeleted(true);
						_ActionDiscount.Save(CheckVersion);
					}
					else
					{
						// No null check on _ProductInDiscounts is needed here: a set
						// _ActionDiscount always came through ProductInDiscounts, which created
						// the field.
						int index = _ProductInDiscounts.FindDiscount(_ActionDiscount);
						if (index > -1) _ProductInDiscounts.Remove(index);
						// Undoes the customer registration that AddDiscount made, since this
						// discount will never be saved.
						_ActionDiscount.RemoveFromCustomer();
						_ActionDiscount = null;
					}
				}
				else
					_ActionDiscount.Save();
			}

			// In an inlevels import where no LevelPath arrived for this product, assigning an
			// empty path forces the drop rules to run.
			if (_BusinessCore.SpecialProductImport != null
				&& _BusinessCore.SpecialProductImport.IsSpecialInlevelsImport && !LevelPathAssigned)
				LevelPath = string.Empty; // vynuti smazani inlevels priazku u produktu
			if (_Inlevels != null)
			{
				// The root level is re-added on every save, so a product never loses its root
				// assignment. AddNewLevel returns the existing link if present.
				if(root != null) AddNewLevel(root);
				// Saved after the root re-add, so that link is part of this save.
				_Inlevels.SaveCollection(CheckVersion);
			}

			// Each remaining collection is saved only if its field was created, usually by reading
			// its property.
			if (_ProductPropertyRefinements != null)
				_ProductPropertyRefinements.SaveCollection(CheckVersion);
			if (_SelectableProps != null)
				_SelectableProps.SaveCollection(CheckVersion);
			if (_ProductParameters != null)
				_ProductParameters.SaveCollection(CheckVersion);
			if (_ComponentOfProducts != null)
				_ComponentOfProducts.SaveCollection(CheckVersion);
			if (_ComponentGroupForProducts != null)
				_ComponentGroupForProducts.SaveCollection(CheckVersion);
			if (_BandedProducts != null)
				_BandedProducts.SaveCollection(CheckVersion);
			if (_RecommendedProducts != null)
				_RecommendedProducts.SaveCollection(CheckVersion);
			if (_SpeciallyRecommendedProducts != null)
				_SpeciallyRecommendedProducts.SaveCollection(CheckVersion);
			if (_ProductInDiscounts != null)
				_ProductInDiscounts.SaveCollection(CheckVersion);
			if (_GroupedProducts != null)
				_GroupedProducts.SaveCollection(CheckVersion);
			if (_AlternateProducts != null)
				_AlternateProducts.SaveCollection(CheckVersion);
            if (_Prices != null)
            {
                // For imports that preserve end prices, the end-price rows marked force-deleted
                // are restored before the prices collection is written.
                if (_BusinessCore.SpecialProductImport != null && _BusinessCore.SpecialProductImport.PreserveEndPrices)
                {
                    importPreserveEndPrices(_Prices);
                }
                // The preserved prices are saved together with the rest of the collection.
                _Prices.SaveCollection(CheckVersion);
            }
			if (_AllPrices != null)
			{
				if (_BusinessCore.SpecialProductImport != null && _BusinessCore.SpecialProductImport.PreserveEndPrices)
				{
                    importPreserveEndPrices(_AllPrices);
				}
				_AllPrices.SaveCollection(CheckVersion);
			}
			// Imported tiers are applied before AmountEndPrices is saved, so the changes they make
			// are persisted in the same save.
			if (_importedAmountPrices != null)
			{
				// UpdateCollection may create AmountEndPrices through its property, so the check
				// on the field below then sees it and saves the tiers.
				_importedAmountPrices.UpdateCollection(this);
			}
			if (_AmountEndPrices != null)
			{
				_AmountEndPrices.SaveCollection(CheckVersion);
			}
			if (_CoupledProducts != null)
				_CoupledProducts.SaveCollection(CheckVersion);
		}

        /// <summary>
        /// A new product has no stored end prices to keep. A product being deleted keeps its
        /// deletion.
        /// </summary>
        private void importPreserveEndPrices(PriceCollection prices)
        {
            // Deleted and force-deleted products skip the loop too, so their prices keep their
            // state.
            if (SaveState == EnumSaveState.INSERTED)
                return;
            if ((SaveState != EnumSaveState.DELETED) &&
                (SaveState != EnumSaveState.FORCEDELETED))
            {
                // Used when the product has no end price list or that list has no UniqueID.
                String endPriceListUniqueID = "PRICELIST_ENDCUSTOMER"; //default, pokud neni placeholder nastaven
                if (EndPriceList != null && !String.IsNullOrEmpty(EndPriceList.UniqueID))
                {
                    endPriceListUniqueID = EndPriceList.UniqueID;
                }
                foreach (Price price in prices)
                {
                    // Example: with end list UniqueID "X", a force-deleted price in list "X" is
                    // revived, while a force-deleted price in another list stays deleted.
                    if (price.SaveState == EnumSaveState.FORCEDELETED && price.PriceList != null && price.PriceList.UniqueID == endPriceListUniqueID)
                    {
                        price.ResetDeleted();
                    }
                }
            }
        }

		protected override EnumSaveState GetPropertiesState()
		{
			EnumSaveState propertiesState = base.GetPropertiesState();
			// Starts from the base state and turns UPDATED as soon as ProductBase or any listed
			// collection reports a change. Each write call still runs after that, so every
			// collection records its save infos.
			propertiesState = (WriteSinglePropertyToSaveInfos(_ProductBase, "ProductBase") == EnumSaveState.UNCHANGED) ? propertiesState : EnumSaveState.UPDATED;
			propertiesState = (WriteCollectionToSaveInfos(_Inlevels, "InLevels") == EnumSaveState.UNCHANGED) ? propertiesState : EnumSaveState.UPDATED;
			propertiesState = (WriteCollectionToSaveInfos(_ProductPropertyRefinements, "ProductPropertyRefinements") == EnumSaveState.UNCHANGED) ? propertiesState : EnumSaveState.UPDATED;
			propertiesState = (WriteCollectionToSaveInfos(_ProductPropertyRefinements, "ProductPropertyRefinements") == EnumSaveState.UNCHANGED) ? propertiesState : EnumSaveState.UPDATED;
			propertiesState = (WriteCollectionToSaveInfos(_SelectableProps, "SelectableProps") == EnumSaveState.UNCHANGED) ? propertiesState : EnumSaveState.UPDATED;
			propertiesState = (WriteCollectionToSaveInfos(_ProductParameters, "ProductParameters") == EnumSaveState.UNCHANGED) ? propertiesState : EnumSaveState.UPDATED;
			propertiesState = (WriteCollectionToSaveInfos(_ComponentGroupForProducts, "ComponentGroupForProducts") == EnumSaveState.UNCHANGED) ? propertiesState : EnumSaveState.UPDATED;
			propertiesState = (WriteCollectionToSaveInfos(_BandedProducts, "BandedProducts") == EnumSaveState.UNCHANGED) ? propertiesState : EnumSaveState.UPDATED;
			propertiesState = (WriteCollectionToSaveInfos(_RecommendedProducts, "RecommendedProducts") == EnumSaveState.UNCHANGED) ? propertiesState : EnumSaveState.UPDATED;
			propertiesState = (WriteCollectionToSaveInfos(_SpeciallyRecommendedProducts, "SpeciallyRecommendedProducts") == EnumSaveState.UNCHANGED) ? propertiesState : EnumSaveState.UPDATED;
			propertiesState = (WriteCollectionToSaveInfos(_GroupedProducts, "GroupedProducts") == EnumSaveState.UNCHANGED) ? propertiesState : EnumSaveState.UPDATED;
			propertiesState = (WriteCollectionToSaveInfos(_AlternateProducts, "AlternateProducts") == EnumSaveState.UNCHANGED) ? propertiesState : EnumSaveState.UPDATED;
			propertiesState = (WriteCollectionToSaveInfos(_CoupledProducts, "CoupledProducts") == EnumSaveState.UNCHANGED) ? propertiesState : EnumSaveState.UPDATED;
			propertiesState = (WriteCollectionToSaveInfos(_ComponentOfProducts, "ComponentOfProducts") == EnumSaveState.UNCHANGED) ? propertiesState : EnumSaveState.UPDATED;
			propertiesState = (WriteCollectionToSaveInfos(_ProductInDiscounts, "ProductInDiscounts") == EnumSaveState.UNCHANGED) ? propertiesState : EnumSaveState.UPDATED;
			propertiesState = (WriteCollectionToSaveInfos(_Prices, "Prices") == EnumSaveState.UNCHANGED) ? propertiesState : EnumSaveState.UPDATED;
			propertiesState = (WriteCollectionToSaveInfos(_AllPrices, "AllPrices") == EnumSaveState.UNCHANGED) ? propertiesState : EnumSaveState.UPDATED;
			propertiesState = (WriteCollectionToSaveInfos(_AmountEndPrices, "AmountEndPrices") == EnumSaveState.UNCHANGED) ? propertiesState : EnumSaveState.UPDATED;
					  		
			// Pending imported tiers count as a change even when no collection reports one, so the
			// save is not skipped.
			if (propertiesState == EnumSaveState.UNCHANGED)
				if (_importedAmountPrices != null)
					propertiesState = EnumSaveState.UPDATED;

			return propertiesState;
		}
		#endregion

		#region Imports

		public string Name
		{
			get
			{
				// Reads fall back to the default-language texts and then to null. Writes never
				// touch the default language.
				if (ProductBase.SelectedProductLangAttrs != null)
					return ProductBase.SelectedProductLangAttrs.Name;
				else if (this.ProductBase.DefaultProductLangAttrs != null)
					return ProductBase.DefaultProductLangAttrs.Name;
				else
					return null;
			}
			set
			{			
				// With no texts for the selected language, they are created for the active
				// language before the value is written.
				if (ProductBase.SelectedProductLangAttrs == null)
				{ 
					this.AddNewProductAttrs(_BusinessCore.ActiveLanguage);
					// The new texts become the selected ones only when the passed language is the
					// active language, which holds here because ActiveLanguage is passed.
					this.ProductBase.SelectedProductLangAttrs.Name = value;
				}
				else
					ProductBase.SelectedProductLangAttrs.Name = value;
			}
		}

		public string EnhancedName
		{
			get
			{
				if (ProductBase.SelectedProductLangAttrs != null)
					return ProductBase.SelectedProductLangAttrs.EnhancedName;
				else if (this.ProductBase.DefaultProductLangAttrs != null)
					return ProductBase.DefaultProductLangAttrs.EnhancedName;
				else
					return null;
			}
			set
			{		
				if (ProductBase.SelectedProductLangAttrs == null)
				{ 
					this.AddNewProductAttrs(_BusinessCore.ActiveLanguage);
					this.ProductBase.SelectedProductLangAttrs.EnhancedName = value;
				}
				else
					ProductBase.SelectedProductLangAttrs.EnhancedName = value;
			}
		}

		public string FriendlyName
		{
			// Same fallback and creation rules as Name; every text property from here to Text5
			// follows this shape with its own field.
			get
			{
				if (ProductBase.SelectedProductLangAttrs != null)
					return ProductBase.SelectedProductLangAttrs.FriendlyName;
				else if (this.ProductBase.DefaultProductLangAttrs != null)
					return ProductBase.DefaultProductLangAttrs.FriendlyName;
				else
					return null;
			}
			set
			{
				if (ProductBase.SelectedProductLangAttrs == null) this.AddNewProductAttrs(_BusinessCore.ActiveLanguage);
				ProductBase.SelectedProductLangAttrs.FriendlyName = value;
			}
		}

		public string PageDescription
		{
			get
			{
				if (ProductBase.SelectedProductLangAttrs != null)
					return ProductBase.SelectedProductLangAttrs.PageDescription;
				else if (this.ProductBase.DefaultProductLangAttrs != null)
					return ProductBase.DefaultProductLangAttrs.PageDescription;
				else
					return null;
			}
			set
			{
				if (ProductBase.SelectedProductLangAttrs == null) this.AddNewProductAttrs(_BusinessCore.ActiveLanguage);
				ProductBase.SelectedProductLangAttrs.PageDescription = value;
			}
		}

		public string Title
		{
			get
			{
				if (ProductBase.SelectedProductLangAttrs != null)
					return ProductBase.SelectedProductLangAttrs.Title;
				else if (this.ProductBase.DefaultProductLangAttrs != null)
					return ProductBase.DefaultProductLangAttrs.Title;
				else
					return null;
			}
			set
			{
				if (ProductBase.SelectedProductLangAttrs == null) this.AddNewProductAttrs(_BusinessCore.ActiveLanguage);
				ProductBase.SelectedProductLangAttrs.Title = value;
			}
		}

		public string Keywords
		{
			get
			{
				if (ProductBase.SelectedProductLangAttrs != null)
					return ProductBase.SelectedProductLangAttrs.Keywords;
				else if (this.ProductBase.DefaultProductLangAttrs != null)
					return ProductBase.DefaultProductLangAttrs.Keywords;
				else
					return null;
			}
			set
			{
				if (ProductBase.SelectedProductLangAttrs == null) this.AddNewProductAttrs(_BusinessCore.ActiveLanguage);
				ProductBase.SelectedProductLangAttrs.Keywords = value;
			}
		}

		public string Description
		{
			get
			{
				if (ProductBase.SelectedProductLangAttrs != null)
					return ProductBase.SelectedProductLangAttrs.Description;
				else if (this.ProductBase.DefaultProductLangAttrs != null)
					return ProductBase.DefaultProductLangAttrs.Description;
				else
					return null;

			}
			set
			{
				if (ProductBase.SelectedProductLangAttrs == null) this.AddNewProductAttrs(_BusinessCore.ActiveLanguage);
				ProductBase.SelectedProductLangAttrs.Description = value;
			}
		}

		public string EnhancedDescription
		{
			get
			{
				if (ProductBase.SelectedProductLangAttrs != null)
					return ProductBase.SelectedProductLangAttrs.EnhancedDescription;
				else if (this.ProductBase.DefaultProductLangAttrs != null)
					return ProductBase.DefaultProductLangAttrs.EnhancedDescription;
				else
					return null;
			}
			set
			{
				if (ProductBase.SelectedProductLangAttrs == null) this.AddNewProductAttrs(_BusinessCore.ActiveLanguage);
				ProductBase.SelectedProductLangAttrs.EnhancedDescription = value;
			}
		}

		public string Text1
		{
			get
			{
				if (ProductBase.SelectedProductLangAttrs != null)
					return ProductBase.SelectedProductLangAttrs.Text1;
				else if (this.ProductBase.DefaultProductLangAttrs != null)
					return ProductBase.DefaultProductLangAttrs.Text1;
				else
					return null;
			}
			set
			{
				if (ProductBase.SelectedProductLangAttrs == null) this.AddNewProductAttrs(_BusinessCore.ActiveLanguage);
				ProductBase.SelectedProductLangAttrs.Text1 = value;
			}
		}

		public string Text2
		{
			get
			{
				if (ProductBase.SelectedProductLangAttrs != null)
					return ProductBase.SelectedProductLangAttrs.Text2;
				else if (this.ProductBase.DefaultProductLangAttrs != null)
					return ProductBase.DefaultProductLangAttrs.Text2;
				else
					return null;
			}
			set
			{
				if (ProductBase.SelectedProductLangAttrs == null) this.AddNewProductAttrs(_BusinessCore.ActiveLanguage);
				ProductBase.SelectedProductLangAttrs.Text2 = value;
			}
		}

		public string Text3
		{
			get
			{
				if (ProductBase.SelectedProductLangAttrs != null)
					return ProductBase.SelectedProductLangAttrs.Text3;
				else if (this.ProductBase.DefaultProductLangAttrs != null)
					return ProductBase.DefaultProductLangAttrs.Text3;
				else
					return null;
			}
			set
			{
				if (ProductBase.SelectedProductLangAttrs == null) this.AddNewProductAttrs(_BusinessCore.ActiveLanguage);
				ProductBase.SelectedProductLangAttrs.Text3 = value;
			}
		}

		public string Text4
		{
			get
			{
				if (ProductBase.SelectedProductLangAttrs != null)
					return ProductBase.SelectedProductLangAttrs.Text4;
				else if (this.ProductBase.DefaultProductLangAttrs != null)
					return ProductBase.DefaultProductLangAttrs.Text4;
				else
					return null;
			}
			set
			{
				if (ProductBase.SelectedProductLangAttrs == null) this.AddNewProductAttrs(_BusinessCore.ActiveLanguage);
				ProductBase.SelectedProductLangAttrs.Text4 = value;
			}
		}

		public string Text5
		{
			get
			{
				if (ProductBase.SelectedProductLangAttrs != null)
					return ProductBase.SelectedProductLangAttrs.Text5;
				else if (this.ProductBase.DefaultProductLangAttrs != null)
					return ProductBase.DefaultProductLangAttrs.Text5;
				else
					return null;
			}
			set
			{
				if (ProductBase.SelectedProductLangAttrs == null) this.AddNewProductAttrs(_BusinessCore.ActiveLanguage);
				ProductBase.SelectedProductLangAttrs.Text5 = value;
			}
		}

		public Boolean IsCountOnStore(double Count)
		{
			// Example: stock 5 allows a count of 5 but not 6; an unknown stock allows any count
			// unless NotInStore is set.
			bool Result = ! NotInStore;
			if (Result)
				if (AmountInStore != DBEngine.NUMBER_NULL_VALUE)
					Result = Count <= AmountInStore;
			return Result;
		}

		public DefaultComponentForAssemblyCollection DefaultComponentsInGroups
		{
			get
			{
				if (_DefaultComponentsInGroups == null)
					_DefaultComponentsInGroups = new DefaultComponentForAssemblyCollection(_BusinessCore, "DefaultComponentsInGroups", this);
				return _DefaultComponentsInGroups;
			}
		}

		[ExchangeAttrs(false, "Product")]
		public RecommendedProductCollection RecommendedProducts
		{
			get
			{
				if (_RecommendedProducts == null)
					_RecommendedProducts = new RecommendedProductCollection(_BusinessCore, "RecommendedProducts", this);
				return _RecommendedProducts;
			}
		}

		[ExchangeAttrs(false, "Product")]
		public SpeciallyRecommendedProductCollection SpeciallyRecommendedProducts
		{
			get
			{
				if (_SpeciallyRecommendedProducts == null)
					_SpeciallyRecommendedProducts = new SpeciallyRecommendedProductCollection(_BusinessCore, "SpeciallyRecommendedProducts", this);

				return _SpeciallyRecommendedProducts;
			}
		}

		[ExchangeAttrs(false, "Product")]
		public BandedProductCollection BandedProducts
		{
			get
			{
				if (_BandedProducts == null)
				{
					_BandedProducts = new BandedProductCollection(_BusinessCore, "BandedPrice", this);
				}
				return _BandedProducts;
			}
		}

		public CoupledProduct AddNewCoupledProduct(Product Product, CoupledProduct.EnumCoupledSignficance CoupledSignificance)
		{
			// A product cannot be coupled to itself. An existing coupling of the same kind is
			// returned instead of a duplicate.
			if (Compare(Product))
				throw new InshopEx.ESelfBandedProduct();
			CoupledProductCollection col = null;
			// Kinds outside the five listed return null and add nothing.
			switch (CoupledSignificance)
			{
				case CoupledProduct.EnumCoupledSignficance.ALTERNATIVE : col = AlternateProducts;
					break;
				case CoupledProduct.EnumCoupledSignficance.BANDED : col = BandedProducts;
					break;
				case CoupledProduct.EnumCoupledSignficance.GROUPED : col = GroupedProducts;
					break;
				case CoupledProduct.EnumCoupledSignficance.RECOMMENDED : col = RecommendedProducts;
					break;
				case CoupledProduct.EnumCoupledSignficance.SPECIALLYRECOMMENDED : col = SpeciallyRecommendedProducts;
					break;
			}
			if (col != null)
			{
				for (int i = 0; i < col.Count ; i ++)
				{
					// Duplicates are detected by the coupled product within one kind: coupling X
					// twice as BANDED returns the first link, while coupling X as RECOMMENDED as
					// well creates a separate link.
					if (col[i].BandedProduct.Compare(Product)) return col[i];
				}
				CoupledProduct coupled = null;
				switch (CoupledSignificance)
				{
					case CoupledProduct.EnumCoupledSignficance.ALTERNATIVE	: coupled = new AlternateProduct(_BusinessCore, this, Product, true);
						break;
					case CoupledProduct.EnumCoupledSignficance.BANDED : coupled = new BandedProduct(_BusinessCore, this, Product, true);
						break;
					case CoupledProduct.EnumCoupledSignficance.GROUPED : coupled = new GroupedProduct(_BusinessCore, this, Product, true);
						break;
					case CoupledProduct.EnumCoupledSignficance.RECOMMENDED : coupled = new RecommendedProduct(_BusinessCore, this, Product, true);
						break;
					case CoupledProduct.EnumCoupledSignficance.SPECIALLYRECOMMENDED : coupled = new SpeciallyRecommendedProduct(_BusinessCore, this, Product, true);
						break;
				}
				// The second switch lists the same five kinds as the first, so coupled is set
				// whenever col was.
				if (coupled != null) col.Add(coupled);
				return coupled;
			}
			else return null;
		}

		public Price AddNewPrice(Currency Currency, PriceList PriceList)
		{
			// One base price per currency and price list: a matching pair returns the existing
			// row, so import setters can call this repeatedly without adding rows.
			for(int i = 0; i < Prices.Count; i++)
			{
				if ((Prices[i].Currency.IDCurrency == Currency.IDCurrency) && (Prices[i].PriceList.IDPriceList == PriceList.IDPriceList))
					return Prices[i];
			}

			// The new price is tied to this product, the currency and the list, and then added to
			// Prices.
			Price price = new Price(_BusinessCore, this, Currency, PriceList, true);
			if (price != null) Prices.Add(price);
			return price;
		}

		/// <summary>
		/// Tiers with MinAmount 0 or less skip the duplicate check and always add a new price.
		/// </summary>
		public Price AddNewAmountPrice(Currency Currency, PriceList PriceList, double MinAmount)
		{
			if (MinAmount > 0)
			{
				for(int i = 0; i < AmountEndPrices.Count; i++)
				{
					// Example: tiers at 10 and 50 for the same currency and list: asking for 50
					// returns that tier, while asking for 20 adds a new one.
					if ((AmountEndPrices[i].Currency.IDCurrency == Currency.IDCurrency) && 
						(AmountEndPrices[i].PriceList.IDPriceList == PriceList.IDPriceList) &&
						(AmountEndPrices[i].MinAmount == MinAmount))
						return AmountEndPrices[i];
				}
			}

			Price price = new Price(_BusinessCore, this, Currency, PriceList, MinAmount, true);

			if (price != null) AmountEndPrices.Add(price);
			return price;
		}

		public Inlevels AddNewLevel(Level Level)
		{
			for(int i=0; i < this.Inlevels.Count; i++)
			{
				// Matched by level ID only, whatever the link's current save state.
				if (this.Inlevels[i].IDLevel == Level.IDLevel)
				{
					this.Inlevels[i].Inherited = false;
					// A link marked for deletion earlier in this unit of work is revived instead
					// of duplicated. It also becomes non-inherited.
					if (this.Inlevels[i].GetTotalSaveState() == EnumSaveState.DELETED || this.Inlevels[i].GetTotalSaveState() == EnumSaveState.FORCEDELETED)
						this.Inlevels[i].ResetDeleted();
					return this.Inlevels[i];
				}
			}


			// The new link gets its level and this product before it is added to the collection.
			Inlevels inLevels = new Inlevels(_BusinessCore);
			inLevels.Level = Level;
			inLevels.Product = this;
			if (inLevels != null)
			{
				this.Inlevels.Add(inLevels);
				inLevels.Inherited = false;
			}

			return inLevels;
		}

		public override void PrefillValues()
		{
			if (_SaveState == EnumSaveState.INSERTED)
			{
				// A new product is placed in the root level, stamped with the current time, and
				// given the end, recommended and buying lists found by type. It also gets the
				// standard VAT rate and texts for the active language.
				Level level = _BusinessCore.GetLevelRoot();
				// The root link is added through AddNewLevel, so an existing root link is reused.
				AddNewLevel(level);
				AddedOn = DateTime.Now;

				PriceListCollection PriceLists = _BusinessCore.GetPriceLists();
				for(int i=0; i < PriceLists.Count; i++)
				{
					// When several lists share a type, the last one wins.
					if (PriceLists[i].Type == ((int)PriceList.EnumPriceListType.DEFAULTENDPRICELIST)) EndPriceList = PriceLists[i];
					if (PriceLists[i].Type == ((int)PriceList.EnumPriceListType.RECOMMENDEDPRICELIST)) RecommendedPriceList = PriceLists[i];
					if (PriceLists[i].Type == ((int)PriceList.EnumPriceListType.BUYINGPRICELIST)) BuyingPriceList = PriceLists[i];
                    
				}
	  
				VATRateCollection VATRates = _BusinessCore.GetVatRates();
				for(int i=0; i < VATRates.Count; i++)
				{
					// External IDs are compared in upper case, so "vatrate_standard" also matches;
					// the first match wins.
					if (VATRates[i].ISObject.ExternalID.ToUpper() == "VATRATE_STANDARD") 
					{
						VATRate = VATRates[i];
						break;
					}
				}

				// Texts are created only when an active language exists.
				if (_BusinessCore.ActiveLanguage!=null)  AddNewProductAttrs(_BusinessCore.ActiveLanguage);
			}
		}

		public Price GetEndPrice(Currency Currency)
		{
			// Returns the cached end price only for the currency it was cached for.
			if (Currency.IDCurrency == _IDEndPriceCurrency && _EndPrice != null)
				return _EndPrice;
			else if (IDEndPriceList == DBEngine.NUMBER_NULL_VALUE)
				return null;
			{		
				// In a level listing, the price comes from a batch loaded for the whole
				// collection. That batch uses the product's own IDCurrency, not the argument.
				if(ParentCollection is ProductCollectionInLevel)
				{
					// The batch is filtered by product key, so a product missing from it gets
					// whatever FindPriceForProduct returns for an unknown key.
					PriceCollection prices = (ParentCollection as ProductCollectionInLevel).GetEndPrices(IDCurrency);
					return prices.FindPriceForProduct(IDProduct);
				}
				else
				{	
					try
					{
						// When the constructor throws EdbItmNotExists, the product has no end
						// price in that currency and list, and null is returned.
						return new Price(_BusinessCore, this, Currency, this.EndPriceList, false);
					}
					catch (InshopEx.EdbItmNotExists)
					{
						return null;
					}
				}
			}
		}

		private Price EndPriceForSelCurrency
		{
			get
			{ if (_EndPriceForSelCurrency == null)
				{
					// Without its own end price list, the product uses the import end price list.
					// The setters below create prices in that list.
					if (IDEndPriceList != DBEngine.NUMBER_NULL_VALUE)
					{
						_EndPriceForSelCurrency = ((ProductPriceCollection)Prices).FindBasePrice(_BusinessCore.PriceModule.ActiveCurrency.IDCurrency, IDEndPriceList);
					}
					else
					{
						_EndPriceForSelCurrency = ((ProductPriceCollection)Prices).FindBasePrice(_BusinessCore.PriceModule.ActiveCurrency.IDCurrency, _BusinessCore.ImportEndPriceList.IDPriceList);
					}
				}
				return _EndPriceForSelCurrency;
			}
		}
		
		internal Price PriceAForSelCurrency
		{
			get
			{ if (_PriceAForSelCurrency == null)
				{
					// Price lists A to D come only from the import configuration; the product's
					// own price lists are not consulted here.
					_PriceAForSelCurrency = ((ProductPriceCollection)Prices).FindBasePrice(_BusinessCore.PriceModule.ActiveCurrency.IDCurrency, _BusinessCore.ImportEndPriceListA.IDPriceList);
				}
			  return _PriceAForSelCurrency;
			}
		}
		
		private Price PriceBForSelCurrency
		{
			get
			{ if (_PriceBForSelCurrency == null)
				{
					_PriceBForSelCurrency = ((ProductPriceCollection)Prices).FindBasePrice(_BusinessCore.PriceModule.ActiveCurrency.IDCurrency, _BusinessCore.ImportEndPriceListB.IDPriceList);
				}
				return _PriceBForSelCurrency;
			}
		}

		internal Price ReccomendedPrice
		{
			get
			{
				// Tries the active currency first, then the default currency. Nothing is looked up
				// without a positive recommended list ID.
				if (IDRecommendedPriceList > 0)
				{
					if (_ReccomendedPrice == null)
					{
						_ReccomendedPrice = ((ProductPriceCollection)Prices).FindBasePrice(_BusinessCore.PriceModule.ActiveCurrency.IDCurrency, IDRecommendedPriceList);
						// Example: with no recommended row in the active currency but one in the
						// default currency, the default-currency price is returned and cached.
						if (_ReccomendedPrice == null)
							_ReccomendedPrice = ((ProductPriceCollection)Prices).FindBasePrice(_BusinessCore.PriceModule.DefaultCurrency.IDCurrency, IDRecommendedPriceList);
					}
				}
				return _ReccomendedPrice;
			}
		}

		private Price PriceCForSelCurrency
		{
			get
			{ if (_PriceCForSelCurrency == null)
				{
					_PriceCForSelCurrency = ((ProductPriceCollection)Prices).FindBasePrice(_BusinessCore.PriceModule.ActiveCurrency.IDCurrency, _BusinessCore.ImportEndPriceListC.IDPriceList);
				}
				return _PriceCForSelCurrency;
			}
		}

		private Price PriceDForSelCurrency
		{
			get
			{ if (_PriceDForSelCurrency == null)
				{
					_PriceDForSelCurrency = ((ProductPriceCollection)Prices).FindBasePrice(_BusinessCore.PriceModule.ActiveCurrency.IDCurrency, _BusinessCore.ImportEndPriceListD.IDPriceList);
				}
				return _PriceDForSelCurrency;
			}
		}

		public double EndPriceValue
		{
			get { return (EndPriceForSelCurrency != null) ? EndPriceForSelCurrency.Value : DBEngine.NUMBER_NULL_VALUE; }
			set
			{
				// Equal values are skipped, so reading and writing back an unchanged value creates
				// no price row.
				if (EndPriceValue != value)
				{ if (EndPriceForSelCurrency != null)
						 EndPriceForSelCurrency.Value = value;
					else
					{
						// A new price goes into the active currency and the import end price list;
						// the field is assigned directly so the getter does not search again.
						_EndPriceForSelCurrency = AddNewPrice(_BusinessCore.PriceModule.ActiveCurrency, _BusinessCore.ImportEndPriceList);
						EndPriceForSelCurrency.Value = value;
					}
				}
			}
		}

		public double EndPriceValueWithVat
		{
			get { return (EndPriceForSelCurrency != null) ? EndPriceForSelCurrency.ValueWithVat : DBEngine.NUMBER_NULL_VALUE; }
			set
			{
				if (EndPriceValueWithVat != value)
				{ if (EndPriceForSelCurrency != null)
						EndPriceForSelCurrency.ValueWithVat = value;
					else
					{
						_EndPriceForSelCurrency = AddNewPrice(_BusinessCore.PriceModule.ActiveCurrency, _BusinessCore.ImportEndPriceList);
						EndPriceForSelCurrency.ValueWithVat = value;
					}
				}
			}
		}
    
		public double PriceA
		{
			// The A to D properties read and write the import price lists A to D for the active
			// currency. AmountPriceDataList reads them in dealer mode to fill tiers 1 to 4.
			get { return (PriceAForSelCurrency != null) ? PriceAForSelCurrency.Value : DBEngine.NUMBER_NULL_VALUE; }
			set
			{
				if (PriceA != value)
				{ if (PriceAForSelCurrency != null)
						PriceAForSelCurrency.Value = value;
					else
					{
						_PriceAForSelCurrency = AddNewPrice(_BusinessCore.PriceModule.ActiveCurrency, _BusinessCore.ImportEndPriceListA);
						PriceAForSelCurrency.Value = value;
					}
				}
			}
		}

		public double PriceAWithVat
		{
			get { return (PriceAForSelCurrency != null) ? PriceAForSelCurrency.ValueWithVat : DBEngine.NUMBER_NULL_VALUE; }
			set
			{
				if (PriceAWithVat != value)
				{ if (PriceAForSelCurrency != null)
						PriceAForSelCurrency.ValueWithVat = value;
					else
					{
						_PriceAForSelCurrency = AddNewPrice(_BusinessCore.PriceModule.ActiveCurrency, _BusinessCore.ImportEndPriceListA);
						PriceAForSelCurrency.ValueWithVat = value;
					}
				}
			}
		}
    
		public double PriceB
		{
			get { return (PriceBForSelCurrency != null) ? PriceBForSelCurrency.Value : DBEngine.NUMBER_NULL_VALUE; }
			set
			{
				if (PriceB != value)
				{ if (PriceBForSelCurrency != null)
						PriceBForSelCurrency.Value = value;
					else
					{
						_PriceBForSelCurrency = AddNewPrice(_BusinessCore.PriceModule.ActiveCurrency, _BusinessCore.ImportEndPriceListB);
						PriceBForSelCurrency.Value = value;
					}
				}
			}
		}

		public double PriceBWithVat
		{
			get { return (PriceBForSelCurrency != null) ? PriceBForSelCurrency.ValueWithVat : DBEngine.NUMBER_NULL_VALUE; }
			set
			{
				if (PriceBWithVat != value)
				{ if (PriceBForSelCurrency != null)
						PriceBForSelCurrency.ValueWithVat = value;
					else
					{
						_PriceBForSelCurrency = AddNewPrice(_BusinessCore.PriceModule.ActiveCurrency, _BusinessCore.ImportEndPriceListB);
						PriceBForSelCurrency.ValueWithVat = value;
					}
				}
			}
		}

		public double PriceC
		{
			get { return (PriceCForSelCurrency != null) ? PriceCForSelCurrency.Value : DBEngine.NUMBER_NULL_VALUE; }
			set
			{
				if (PriceC != value)
				{ if (PriceCForSelCurrency != null)
						PriceCForSelCurrency.Value = value;
					else
					{
						_PriceCForSelCurrency = AddNewPrice(_BusinessCore.PriceModule.ActiveCurrency, _BusinessCore.ImportEndPriceListC);
						PriceCForSelCurrency.Value = value;
					}
				}
			}
		}

		public double PriceCWithVat
		{
			get { return (PriceCForSelCurrency != null) ? PriceCForSelCurrency.ValueWithVat : DBEngine.NUMBER_NULL_VALUE; }
			set
			{
				if (PriceCWithVat != value)
				{ if (PriceCForSelCurrency != null)
						PriceCForSelCurrency.ValueWithVat = value;
					else
					{
						_PriceCForSelCurrency = AddNewPrice(_BusinessCore.PriceModule.ActiveCurrency, _BusinessCore.ImportEndPriceListC);
						PriceCForSelCurrency.ValueWithVat = value;
					}
				}
			}
		}

		public double PriceD
		{
			get { return (PriceDForSelCurrency != null) ? PriceDForSelCurrency.Value : DBEngine.NUMBER_NULL_VALUE; }
			set
			{
				if (PriceD != value)
				{ if (PriceDForSelCurrency != null)
						PriceDForSelCurrency.Value = value;
					else
					{
						_PriceDForSelCurrency = AddNewPrice(_BusinessCore.PriceModule.ActiveCurrency, _BusinessCore.ImportEndPriceListD);
						PriceDForSelCurrency.Value = value;
					}
				}
			}
		}

		public double PriceDWithVat
		{
			get { return (PriceDForSelCurrency != null) ? PriceDForSelCurrency.ValueWithVat : DBEngine.NUMBER_NULL_VALUE; }
			set
			{
				if (PriceDWithVat != value)
				{ if (PriceDForSelCurrency != null)
						PriceDForSelCurrency.ValueWithVat = value;
					else
					{
						_PriceDForSelCurrency = AddNewPrice(_BusinessCore.PriceModule.ActiveCurrency, _BusinessCore.ImportEndPriceListD);
						PriceDForSelCurrency.ValueWithVat = value;
					}
				}
			}
		}

		public ProductPropertyRefinement AddNewProductParameter(Property property)
		{
			// New parameters go after the highest Ordering among non-selectable ones. With
			// orderings 100 and 300, the new one gets 400.
			int minOrdering = 0;
			//бегать по существующим свойствам, если нет - создать
			for (int i = 0; i < ProductPropertyRefinements.Count; i++)
			{
				if (ProductPropertyRefinements[i].Property.IDProperty == property.IDProperty)
				{
					// A property is either a parameter or selectable, not both. Existing
					// parameters are returned as they are.
					if (ProductPropertyRefinements[i].Selectable) throw new InshopEx.EPropertyRefinementExists();
					return ProductPropertyRefinements[i];
				}
				if (!ProductPropertyRefinements[i].Selectable) minOrdering = minOrdering > ProductPropertyRefinements[i].Ordering ? minOrdering: ProductPropertyRefinements[i].Ordering;
			}
			// The last constructor argument here is false, against true in
			// AddNewSelectableProperty; Selectable is also set explicitly just below.
			ProductPropertyRefinement newPR = new ProductPropertyRefinement(_BusinessCore, this, property, false, true);
			newPR.Selectable=false;
			newPR.Ordering = minOrdering +100;
			// The new refinement is added to both the filtered view and the full collection, so
			// either one saves it.
			ProductParameters.Add(newPR);
			ProductPropertyRefinements.Add(newPR);
			return newPR;

			
		}

		public ProductPropertyRefinement AddNewSelectableProperty(Property property)
		{
			// Mirror of AddNewProductParameter: the ordering counts only selectable entries, and
			// finding the property already used as a parameter throws.
			int minOrdering = 0;
			//бегать по существующим свойствам, если нет - создать
			for (int i = 0; i < ProductPropertyRefinements.Count; i++)
			{
				if (ProductPropertyRefinements[i].Property.IDProperty == property.IDProperty)
				{
					if (!ProductPropertyRefinements[i].Selectable) throw new InshopEx.EPropertyRefinementExists();
					return ProductPropertyRefinements[i];
				}
				if (ProductPropertyRefinements[i].Selectable) minOrdering = minOrdering > ProductPropertyRefinements[i].Ordering ? minOrdering: ProductPropertyRefinements[i].Ordering;
			}

			ProductPropertyRefinement newPR = new ProductPropertyRefinement(_BusinessCore, this, property, true, true);
			newPR.Selectable = true;
			newPR.Ordering = minOrdering +100;

			SelectableProps.Add(newPR);
			ProductPropertyRefinements.Add(newPR);
			return newPR;

		}


		public void RemoveSelectableProperty(Property prop)
		{
			bool existProperty = false;
			// Removed from the full collection only when it was found among selectable ones. This
			// leaves a parameter with the same property alone.
			for (int i = 0; i < SelectableProps.Count; i++)
			{
				if (prop.IDProperty == SelectableProps[i].IDProperty)
				{
					existProperty = true;
					SelectableProps.Remove(i);
					break;
				}
			}
			if (existProperty)
			{
				for (int i = 0; i < ProductPropertyRefinements.Count; i++)
				{
					if (prop.IDProperty == ProductPropertyRefinements[i].IDProperty)
					{
						ProductPropertyRefinements.Remove(i);
						break;
					}
				}
			}
		}
		public void RemoveParameter(Property prop)
		{
			bool existProperty = false;
			// Same two-step removal for parameters: the full list is touched only when the
			// property was found in ProductParameters, and only its first match there is removed.
			for (int i = 0; i < ProductParameters.Count; i++)
			{
				if (prop.IDProperty == ProductParameters[i].IDProperty)
				{
					existProperty = true;
					ProductParameters.Remove(i);
					break;
				}
			}
			if (existProperty)
			{
				for (int i = 0; i < ProductPropertyRefinements.Count; i++)
				{
					if (prop.IDProperty == ProductPropertyRefinements[i].IDProperty)
					{
						ProductPropertyRefinements.Remove(i);
						break;
					}
				}
			}
		}

		#region Pictures

		public override PictureInfo[] GetPictureInfos()
		{
			// The product's own picture and thumbnail always come first, at indexes 0 and 1,
			// followed by the base entries.
			PictureInfo[] piBase =  base.GetPictureInfos();

			PictureInfo[] pi = new PictureInfo[2];
			pi[0] = new PictureInfo();
			pi[0].Path = this.Picture;
			pi[0].PictureID= this.IDPicture;
			// The Property texts here are capitalised, while GetPictureGuid and the related
			// methods compare the lower-cased name.
			pi[0].Property = "Pictures";
			pi[0].ObjectDef = "Catalogue\\Products";
			pi[0].ExternalID = this.ISObject.ExternalID;
			pi[0].IDISObjectType = this.ISObject.IDISObjectType;
			// A file date is read only when an ID is stored. The ID must be in GUID form, or the
			// Guid constructor throws.
			if (!string.IsNullOrEmpty(this.IDPicture)) 
				pi[0].ChangedOn = this.ReadFileDateChange(new Guid(this.IDPicture));
			pi[0].ObjectServerUpdating = this.ISObject.ServerUpdating;

			pi[1] = new PictureInfo();
			pi[1].Path = this.Thumbnail;
			pi[1].PictureID = this.IDThumbnail;
			pi[1].Property = "Thumbs";
			pi[1].ObjectDef = "Catalogue\\Products";
			pi[1].ExternalID = this.ISObject.ExternalID;
			pi[1].IDISObjectType = this.ISObject.IDISObjectType;
			if (!string.IsNullOrEmpty(this.IDThumbnail))
				pi[1].ChangedOn = this.ReadFileDateChange(new Guid(this.IDThumbnail));
			pi[1].ObjectServerUpdating = this.ISObject.ServerUpdating;

			// Example: 3 base entries give an array of 5, with the product's two at 0 and 1 and
			// the base ones at 2 to 4.
			PictureInfo[] pis = new PictureInfo[piBase.Length + 2];
			for (int i = 0; i < pi.Length; i++)
			{
				pis[i] = pi[i];
			}
			for (int i = 0; i < piBase.Length; i++)
			{
				pis[i + 2] = piBase[i];
			}
			return pis;
		}

		public override void ReUpdateFilePaths(string AbsolutePath)
		{
			// Empty paths are skipped. Writing a changed path through the setters also clears the
			// stored picture ID when the value changes, ignoring case.
			if (!string.IsNullOrEmpty(Picture))                            
                Picture = ReUpdatePath(Picture, AbsolutePath);

			if (!string.IsNullOrEmpty(Thumbnail))
                Thumbnail = ReUpdatePath(Thumbnail, AbsolutePath);

			ISObject.ReUpdateFilePaths (AbsolutePath);
			
			// Saves right away, so the rewritten paths persist even when the caller saves nothing.
			Save();			
		}

        public static string ReUpdatePath(string OldPath, string AbsolutePath)
        {
            // URLs are kept. Rooted paths are cut to the file name. Relative paths are cut only
            // when the file exists under AbsolutePath. "img/a.jpg" becomes "a.jpg" if that file
            // exists.
            if (OldPath.ToLower().StartsWith("http://") ||  
                OldPath.ToLower().StartsWith("https://")) return OldPath;

            if (System.IO.Path.IsPathRooted(OldPath))
            {
                // Example: "C:\img\a.jpg" gives "a.jpg" whether or not that file exists.
                return System.IO.Path.GetFileName(OldPath);
            }
            else
            {
                if 
                    (System.IO.File.Exists(System.IO.Path.Combine(AbsolutePath, OldPath)))
                {
                    return System.IO.Path.GetFileName(OldPath);
                }
                else
                    return OldPath;
            }            
        }

		public override string GetPictureGuid(string Property)
		{
			// Attached-file properties are handled by the base class. Only "pictures" and "thumbs"
			// are mapped here, compared without case.
			if (IsFilesProp(Property))
			{
				return base.GetPictureGuid(Property);
			}
			switch (Property.ToLower())
			{
				case PICTURES_PROPERTY: return IDPicture;
				case THUMBS_PROPERTY: return IDThumbnail;
				default: return String.Empty;
			}
		}

		public override void SetPictureGuid(string Property, string guid)
		{
			if (IsFilesProp(Property))
			{
				base.SetPictureGuid(Property, guid);
			}
			else
			{
				// Unknown property names are ignored.
				switch (Property.ToLower())
				{
					case PICTURES_PROPERTY: IDPicture = guid; break;
					case THUMBS_PROPERTY: IDThumbnail = guid; break;
				}
			}
		}

		public override int GetPictureType(string Property)
		{
			if (IsFilesProp(Property))
			{
				// Attached files get their type from the base sub-level lookup.
				return base.GetPictureSubLevel(Property);
			}
			switch (Property.ToLower())
			{
				case PICTURES_PROPERTY: return (int)PictureType.Picture;
				case THUMBS_PROPERTY: return (int)PictureType.Thumbnail;
				default: return -1;
			}		
		}

		public override int GetPictureSubLevel(string Property)
		{
			if (IsFilesProp(Property))
			{
				return base.GetPictureSubLevel(Property);
			}
			// Product pictures use the product key as their sub-level.
			return PrimaryKey;
		}

		public override int GetPictureLevel(string Property)
		{
			if (IsFilesProp(Property))
			{
				return base.GetPictureLevel(Property);
			}
			// Every non-file property reports the product picture level.
			return (int)PictureLevel.Product;
		}

		public Image GetBigImage()
		{
			// Loads the stored default picture by its ID and product key. It returns null when
			// nothing is stored.
			byte[] imgdata = _BusinessCore.GetSQLData(IDPicture, (int)PictureType.Picture, PrimaryKey);
			
			if (imgdata != null)
			{
				// ImageConverter turns the stored bytes into an Image; the as cast gives null when
				// the result is not an Image.
				System.Drawing.ImageConverter converter = new System.Drawing.ImageConverter();
				return converter.ConvertFrom(imgdata) as Image;			

			}
			else
				return null;

		}

        public System.Drawing.Image AuctionPicture
        {
            get { return GetBigImage(); }
        }

		#endregion

		public string ManufacturerName
		{
			get
			{
				if (Manufacturer != null) return Manufacturer.Name;
				else return null;
			}
			// An empty name clears the manufacturer. An unknown name creates and saves a new
			// manufacturer at once and adds it to the collection returned by GetManufacturers.
			set
			{ if (String.IsNullOrEmpty(value)) Manufacturer = null;
				else
				{
					Manufacturer manufacturer = _BusinessCore.GetManufacturers().FindManufacturer(value);
					if (manufacturer != null) Manufacturer = manufacturer;
					else 
					{ 
						ManufacturerCollection manufacturers = _BusinessCore.GetManufacturers();
						manufacturer = new Manufacturer(_BusinessCore);
						manufacturer.Name = value;
						manufacturer.Save();
						Manufacturer = manufacturer;
						manufacturers.Add(manufacturer);
					}
				}
			}
		}

		public string SupplierName
		{
			get
			{
				if (Supplier != null) return Supplier.Name;
				else return null;
			}
			set
			{
				// An empty name clears the supplier. Unlike ManufacturerName, a new supplier is
				// saved but not added to a supplier list, and the Supplier setter may still refuse
				// it during a supplier-bound special import.
				if (String.IsNullOrEmpty(value)) Supplier = null;
				else
				{
					Supplier supplier = _BusinessCore.GetSuppliers().FindSupplier(value);
					if (supplier != null) Supplier = supplier;
					else  {
						supplier = new Supplier(_BusinessCore);
						supplier.Name = value;
						supplier.Save();
						Supplier = supplier;
					}
				}
			}
		}

		public string VatRateDescription
		{
			get
			{
				if (VATRate != null) return VATRate.Description;
				else return null;
			}
			set
			{
				if (String.IsNullOrEmpty(value)) VATRate = null;
				else
				{
					// Descriptions are compared exactly, case included; an unknown description
					// changes nothing.
					VATRateCollection vats = _BusinessCore.GetVatRates();
					for(int i=0; i < vats.Count; i++)
					{
						if (vats[i].Description == value)
						{
							VATRate = vats[i];
							break;
						}
					}
				}
			}
		}

		public int GetPriceListWithEndPrices()
		{
			// Without its own end price list, the product uses the profile's default list.
			if (IDEndPriceList == DBEngine.NUMBER_NULL_VALUE)
				return (Int32)_BusinessCore.ActiveProfile.GetValue("DefaultPricelistID");
			else
				return IDEndPriceList;
		}

		public PriceList GetPriceListWithEndPricesEx()
		{
			// Same fallback as GetPriceListWithEndPrices, but returns the price list object from
			// the profile's DefaultPriceList value.
			if (IDEndPriceList == DBEngine.NUMBER_NULL_VALUE)
				return (PriceList)_BusinessCore.ActiveProfile.GetValue("DefaultPriceList");
			else
				return EndPriceList;
		}

		public override Boolean ThumbIsDisabled(string property)
		{
			// Thumbnails are off for attached-file properties and on for the product picture
			// properties.
			if (IsFilesProp(property)) return true;
			else
				return false;
		}

		public bool PictureExists(string Name, short PictureType)
		{
			// Asks the stored procedure for matching pictures of this product by name and type.
			SqlParameter[] param = new SqlParameter[3];
			param[0] = new SqlParameter("@intIDProduct", PrimaryKey);
			param[1] = new SqlParameter("@strPictureName", Name);
			param[2] = new SqlParameter("@strPictureType", PictureType);

			Object recs = _BusinessCore.DBEngineMod.ExecuteScalar("sp_productpicture_exists", param);
			// Convert.ToInt32 gives 0 for a null result, which reads as "no picture".
			int recordsAffected = Convert.ToInt32(recs);
			return recordsAffected > 0;
		}

        public Product CloneItem()
        {
            // Clones with every option on, attached files included.
            return CloneItem(true);
        }

        private void CreateCloneProcedureForSingleImage()
        {
            // Creates in the database, only when it does not exist yet, a procedure that copies
            // one file row under a new GUID and selects that GUID, which CloneSimplePicture reads.
            string query = "\r\n\r\n\r\n"+
"/****** Object:  StoredProcedure [dbo].[DSG_SQLFS_File_Clone]    Script Date: 04/07/2011 14:01:17 ******/\r\n"+
"IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[DSG_SQLFS_File_Clone_ByGuid]') AND type in (N'P', N'PC'))\r\n"+
"EXEC\r\n"+
"(\r\n"+
"'CREATE PROCEDURE [dbo].[DSG_SQLFS_File_Clone_ByGuid]\r\n\r\n"+
"    \t@guidID uniqueidentifier\r\n"+
"WITH EXECUTE AS CALLER\r\n"+
"AS\r\n\r\n"+
"Declare @newguidID uniqueidentifier;\r\n"+
"SET @newguidID = newid();\r\n\r\n"+
"INSERT INTO  [DSG_SQLFS_File] \r\n"+
"(\r\n"+
"	guidID,\r\n"+
"	intLevelID,\r\n"+
"	intSubLevelID,\r\n"+
"	strOriginalfileName, \r\n"+
"	strOriginalExtension,\r\n"+
"	strOriginalPath,\r\n"+
"	intSize,\r\n"+
"	intDataWidth,\r\n"+
"	intDataHeight,\r\n"+
"	intType,\r\n"+
"	blobThumbnail,\r\n"+
"	blobData\r\n"+
")\r\n"+
"select\r\n"+
"	@newguidID,\r\n"+
"	intLevelID,\r\n"+
"	intSubLevelID,\r\n"+
"	strOriginalfileName,\r\n"+
"	strOriginalExtension,\r\n"+
"	strOriginalPath,\r\n"+
"	intSize,\r\n"+
"	intDataWidth,\r\n"+
"	intDataHeight,\r\n"+
"	intType,\r\n"+
"	blobThumbnail,\r\n"+
"	blobData\r\n"+
"	\r\n"+
"FROM\r\n"+
"DSG_SQLFS_File\r\n"+
"WHERE guidID = @guidID \r\n\r\n\r\n"+
"SELECT @newguidID AS guidID\r\n"+
"'\r\n\r\n"+
")\r\n\r\n\r\n";

            // Runs on each clone with pictures; the existence check inside the script makes repeat
            // runs do nothing.
            _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, query);
        }

        private void CreateCloneProcedureForIcon()
        {
            // Creates, when missing, a procedure that copies one file row to a GUID and sub-level
            // given by the caller; CloneIcon calls it.
            string query = "\r\n\r\n\r\n" +
"/****** Object:  StoredProcedure [dbo].[DSG_SQLFS_File_Clone]    Script Date: 04/07/2011 14:01:17 ******/\r\n" +
"IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[DSG_SQLFS_Icon_Clone]') AND type in (N'P', N'PC'))\r\n" +
"EXEC\r\n" +
"(\r\n" +
"'CREATE PROCEDURE [dbo].[DSG_SQLFS_Icon_Clone]\r\n\r\n" +
"    \r\n" +
"    \t@guidID uniqueidentifier,\r\n" +
"    \t@newguidid uniqueidentifier,\r\n" +
"    \t@sublevelid int\r\n" +
"WITH EXECUTE AS CALLER\r\n" +
"AS\r\n\r\n\r\n\r\n" +
"INSERT INTO  [DSG_SQLFS_File] \r\n" +
"(\r\n" +
"	guidID,\r\n" +
"	intLevelID,\r\n" +
"	intSubLevelID,\r\n" +
"	strOriginalfileName, \r\n" +
"	strOriginalExtension,\r\n" +
"	strOriginalPath,\r\n" +
"	intSize,\r\n" +
"	intDataWidth,\r\n" +
"	intDataHeight,\r\n" +
"	intType,\r\n" +
"	blobThumbnail,\r\n" +
"	blobData\r\n" +
")\r\n" +
"select\r\n" +
"	@newguidID,\r\n" +
"	intLevelID,\r\n" +
"	@sublevelid,\r\n" +
"	strOriginalfileName,\r\n" +
"	strOriginalExtension,\r\n" +
"	strOriginalPath,\r\n" +
"	intSize,\r\n" +
"	intDataWidth,\r\n" +
"	intDataHeight,\r\n" +
"	intType,\r\n" +
"	blobThumbnail,\r\n" +
"	blobData\r\n" +
"	\r\n" +
"FROM\r\n" +
"DSG_SQLFS_File\r\n" +
"WHERE guidID = @guidID \r\n\r\n\r\n" +
"SELECT @newguidID AS guidID\r\n" +
"'\r\n\r\n" +
")\r\n\r\n\r\n";

            _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, query);
        }

        private void CreateCloneProcedureForOtherFiles()
        {
            // Creates, when missing, a procedure that copies the rows of one level and old
            // sub-level hash under the new hash and selects the GUID, replacing a null GUID with a
            // new one; CloneOtherFile calls it.
            string query = "\r\n\r\n\r\n" +
"/****** Object:  StoredProcedure [dbo].[DSG_SQLFS_File_Clone]    Script Date: 04/07/2011 14:01:17 ******/\r\n" +
"IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[DSG_SQLFS_File_Clone]') AND type in (N'P', N'PC'))\r\n" +
"EXEC\r\n" +
"(\r\n" +
"'CREATE PROCEDURE [dbo].[DSG_SQLFS_File_Clone]\r\n\r\n" +
"    \t@guidID uniqueidentifier,\r\n" +
		"\t\t@newHash int,\r\n" +
		"\t\t@oldHash int,\r\n" +
		"\t\t@level int\r\n" +
"WITH EXECUTE AS CALLER\r\n" +
"AS\r\n\r\n" +
"IF (@guidID IS NULL)\r\n" +
"	SET @guidID = newid()\r\n\r\n" +
"INSERT INTO  [DSG_SQLFS_File] \r\n" +
"(\r\n" +
"	intLevelID,\r\n" +
"	intSubLevelID,\r\n" +
"	strOriginalfileName, \r\n" +
"	strOriginalExtension,\r\n" +
"	strOriginalPath,\r\n" +
"	intSize,\r\n" +
"	intDataWidth,\r\n" +
"	intDataHeight,\r\n" +
"	intType,\r\n" +
"	blobThumbnail,\r\n" +
"	blobData\r\n" +
")\r\n" +
"select\r\n" +
	"	@level,\r\n" +
	"	@newHash,\r\n" +
"	strOriginalfileName,\r\n" +
"	strOriginalExtension,\r\n" +
"	strOriginalPath,\r\n" +
"	intSize,\r\n" +
"	intDataWidth,\r\n" +
"	intDataHeight,\r\n" +
"	intType,\r\n" +
"	blobThumbnail,\r\n" +
"	blobData\r\n" +
"	\r\n" +
"FROM\r\n" +
"DSG_SQLFS_File\r\n" +
"WHERE intSubLevelID = @oldHash AND intLevelID = @level\r\n\r\n\r\n" +
"SELECT @guidID AS guidID'\r\n\r\n" +
")\r\n\r\n\r\n";

            _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, query);
        }

		public Product CloneItem(bool WithOtherFiles)
		{
			// The clone starts as a new product from the core and receives every copied part
			// through CloneItemTo.
			Product dummy = _BusinessCore.CreateNewProduct();

            CloneItemTo(dummy, new CloneProductOptions(true, WithOtherFiles));

			// Set after the copy so the clone carries the current time, not the source's date.
			dummy.AddedOn = DateTime.Now;
			return dummy;
		}

		public void CloneItemTo(Product dummy, CloneProductOptions options)
		{
            CloneItemTo(dummy, options, null);
		}

        public void CloneItemTo(Product dummy, CloneProductOptions options, string[] omitFields)
        {
            // A null options object means every part is copied.
            if (options == null) options = new CloneProductOptions(true);
            
			// Attributes are copied first, then the ProductBase. Without WithCatalogueNumber the
			// clone keeps its own catalogue number.
			this.CloneItem(dummy, omitFields);
			if (options.WithCatalogueNumber)
				this.ProductBase.CloneItem(dummy.ProductBase);
			else
				this.ProductBase.CloneItem(dummy.ProductBase, new string[] { "CatalogueNumber" });
			
			if (options.WithPictures)
            {
                // The SQL clone procedures are created only if missing, then called for each
                // stored picture. The clone gets new file IDs, not the source's.
                CreateCloneProcedureForSingleImage();
                // Only stored files are cloned; an empty ID leaves the clone's ID as it was.
                if (!string.IsNullOrEmpty(this.IDPicture)) dummy.IDPicture = CloneSimplePicture(this.IDPicture);
                if (!string.IsNullOrEmpty(this.IDThumbnail)) dummy.IDThumbnail = CloneSimplePicture(this.IDThumbnail);
            }

			if (options.WithLangAttrs)
			{
				// Texts are attached to the clone through AddNewProductAttrs, then copied without
				// IDProductBase, so they stay tied to the clone's ProductBase.
				for (int i = 0; i < this.ProductBase.ProductBaseLangAttrs.Count; i++)
				{
					ProductBaseLangAttrs cloned = (ProductBaseLangAttrs)dummy.AddNewProductAttrs(this.ProductBase.ProductBaseLangAttrs[i].Language);
					this.ProductBase.ProductBaseLangAttrs[i].CloneItem(cloned, new string[] { "IDProductBase" });
				}			
			}
			
			if (options.WithPrices)
			{
				// Prices go through AddNewPrice, so a clone that already has a price for the same
				// currency and list gets it overwritten instead of duplicated; IDProduct is left
				// out of the copy.
				for (int i = 0; i < this.Prices.Count; i++)
				{
					Price price = dummy.AddNewPrice(this.Prices[i].Currency, this.Prices[i].PriceList);
					this.Prices[i].CloneItem(price, new string[] { "IDProduct" });
				}
			}

			if (options.WithParameters)
			{
				// AddNewProductParameter throws if the clone already has the property as
				// selectable; this loop has no catch for that, unlike the selectable loop below.
				for (int i = 0; i < this.ProductParameters.Count; i++)
				{
					ProductPropertyRefinement newProductParameter = dummy.AddNewProductParameter(this.ProductParameters[i].Property);
					this.ProductParameters[i].CloneItem(newProductParameter, new string[] { "IDProduct" });
				}
			}

			if (options.WithSelectableProps)
			{
				for (int i = 0; i < this.SelectableProps.Count; i++)
				{
					// A property that is already a parameter of the clone throws. That selectable
					// property is skipped.
					try
					{
						ProductPropertyRefinement newSelectableProp = dummy.AddNewSelectableProperty(this.SelectableProps[i].Property);
						this.SelectableProps[i].CloneItem(newSelectableProp, new string[] { "IDProduct" });
					}
					catch (InshopEx.EPropertyRefinementExists) { }
				}
			}

			if (options.WithInlevels)
			{
				// AddNewLevel reuses the clone's existing links, such as a root link already
				// present, before the link fields are copied.
				for (int i = 0; i < this.Inlevels.Count; i++)
				{
					Inlevels inlevels = dummy.AddNewLevel(Inlevels[i].Level);
					this.Inlevels[i].CloneItem(inlevels, new string[] { "IDProduct" });
				}
			}

			if (options.WithCoupledProducts)
			{
				for (int i = 0; i < this.CoupledProducts.Count; i++)
				{
					CoupledProduct.EnumCoupledSignficance signif = (CoupledProduct.EnumCoupledSignficance)CoupledProducts[i].Significance;
					// Auto-grouped couplings are copied only when asked for.
					if ((signif != CoupledProduct.EnumCoupledSignficance.AUTOGROUPED) || options.WithAutoGroupedProducts)
					{
						CoupledProduct coupledProduct = dummy.AddNewCoupledProduct(CoupledProducts[i].BandedProduct, (CoupledProduct.EnumCoupledSignficance)CoupledProducts[i].Significance);
						this.CoupledProducts[i].CloneItem(coupledProduct, new string[] { "IDProduct" });
					}
				}
			}

			if (options.WithComponentGroups)
			{
				// Each group is linked, then each of its components is added and copied twice:
				// once into the component-of-product row and once into the group membership row.
				for (int i = 0; i < this.ComponentGroupForProducts.Count; i++)
				{
					ComponentGroupForProduct componentGroup = dummy.AddComponentGroup(this.ComponentGroupForProducts[i].ComponentGroup);
					this.ComponentGroupForProducts[i].CloneItem(componentGroup);
					for (int j = 0; j < this.ComponentGroupForProducts[i].Components.Count; j++)
					{
						ComponentForProductCompGroup newComponent = componentGroup.AddNewComponent(this.ComponentGroupForProducts[i].Components[j].Product);
						this.ComponentGroupForProducts[i].Components[j].CloneItem(newComponent.ComponentOfProduct);
						this.ComponentGroupForProducts[i].ComponentForProductCompGroups[j].CloneItem(newComponent);
					}
				}
			}

            if (options.WithOtherFiles)
            {
                // Both procedures are ensured before the loop, because the loop calls them for
                // each file record.
                CreateCloneProcedureForOtherFiles();
                CreateCloneProcedureForIcon();
                for (int i = 0; i < this.ProductFiles.Count; i++)
                {
                    URLReference of = new URLReference(_BusinessCore);
                    // Each copied file record gets a new GUID before cloning, and the clone is
                    // attached to the new product.
                    of.Guid = System.Guid.NewGuid().ToString();
                    of.ISObject = dummy.ISObject;
                    this.ProductFiles[i].CloneItem(of);

                    dummy.ProductFiles.Add(of);
                    if (!String.IsNullOrEmpty(ProductFiles[i].IconGuid))
                    {                        
                        of.IconGuid = System.Guid.NewGuid().ToString();
                        // Icon rows are copied under a new GUID, with the hash of the new record
                        // GUID as sub-level.
                        this.CloneIcon(ProductFiles[i].IconGuid, of.IconGuid, of.Guid.GetHashCode());
                    }

                    string[] filessplit = null;
                    string[] delimiter = new string[] { ";" };

                    // FileList holds file names separated by semicolons, and empty entries are
                    // dropped. Example: "a.pdf;;b.pdf" clones a.pdf with the record GUID and b.pdf
                    // with an empty GUID.
                    if (!String.IsNullOrEmpty(of.FileList))
                    {
                        filessplit = of.FileList.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);

						for (int j = 0; j < filessplit.Length; j++)
						{
							string fileName = filessplit[j];
							// Only the first file of a record takes the record GUID. The others
							// pass empty, so the procedure assigns its own ID.
							if (j == 0)
								CloneOtherFile(of.Guid, fileName, ProductFiles[i].Guid);	
							else
								CloneOtherFile(String.Empty, fileName, ProductFiles[i].Guid);
						}
                    }
                }

            }

			// Margins and discounts are linked through the clone's add methods, which reuse an
			// existing one of the same type, then filled from the source.
			if (this.MinimalMarginToBuyingPrice != null)
			{
				// Each margin is linked through the clone's Add method, which reuses a margin of
				// that type the clone already has, then filled from the source.
				Discount discount = dummy.AddMinimalMarginToBuyingPrice();
				this.MinimalMarginToBuyingPrice.CloneItem(discount);
			}

			if (this.MarginToBuyingPrice != null)
			{
				Discount discount = dummy.AddMarginToBuyingPrice();
				this.MarginToBuyingPrice.CloneItem(discount);
			}

			if (this.DiscountToRecommendedPrice != null)
			{
				Discount discount = dummy.AddDiscountToRecommendedPrice();
				this.DiscountToRecommendedPrice.CloneItem(discount);
			}

            // AddActionDiscount reuses an action discount the clone already has, so the source
            // values overwrite it.
            if (this.ActionDiscount != null)
            {
                Discount discount = dummy.AddActionDiscount();
                this.ActionDiscount.CloneItem(discount);

            }
		}

		private ProductPriceCollection AmountPricesForSelCurrency
		{
			// Tier prices of the active currency in the import end price list, built once from
			// AmountEndPrices; the slot properties below index into this list.
			get
			{ if (_AmountPricesForSelCurrency == null)
					_AmountPricesForSelCurrency = ((ProductPriceCollection)AmountEndPrices).GetPrices(_BusinessCore.PriceModule.ActiveCurrency.IDCurrency, _BusinessCore.ImportEndPriceList.IDPriceList, true, false);
			  return _AmountPricesForSelCurrency;
			}
		}

		private Price AmountPrice1ForSelCurrency
		{
			get
			{
				// Slots 1 to 4 map to positions 0 to 3; a missing position gives null.
				if ((AmountPricesForSelCurrency == null) || (AmountPricesForSelCurrency.Count == 0))
				{		
					return null;
				}
				else return AmountPricesForSelCurrency[0];
			}
		}

		private Price AmountPrice2ForSelCurrency
		{
			get
			{
				if ((AmountPricesForSelCurrency == null) || (AmountPricesForSelCurrency.Count < 2))
				{		
					return null;
				}
				else
				{
					return AmountPricesForSelCurrency[1];
				}
			}
		}

		private Price AmountPrice3ForSelCurrency
		{
			get
			{
				if ((AmountPricesForSelCurrency == null) || (AmountPricesForSelCurrency.Count < 3))
				{		
					return null;
				}
				else
				{
					return AmountPricesForSelCurrency[2];
				}
			}
		}

		private Price AmountPrice4ForSelCurrency
		{
			get
			{
				if ((AmountPricesForSelCurrency == null) || (AmountPricesForSelCurrency.Count < 4))
				{		
					return null;
				}
				else
				{
					return AmountPricesForSelCurrency[3];
				}
			}
		}
		private void createImportedAmountPrices()
		{
			// Creates the four-slot staging list on first use; later calls keep the existing one.
			if (_importedAmountPrices == null)
				_importedAmountPrices = new AmountPriceDataList(4);
		}
		private AmountPriceData getAmountPriceData(int index)
		{
			// Returns null when nothing was staged or the slot was never touched.
			if (_importedAmountPrices != null)
			{
				return _importedAmountPrices[index];
			}
			return null;
		}
		/// <summary>
		/// A slot is seeded from the stored tier at the same index before the new field is applied.
		/// Setting one field keeps the other two.
		/// </summary>
		private AmountPriceData createAmountPriceData(int index)
		{
			createImportedAmountPrices();
			AmountPriceData res = getAmountPriceData(index);
			if (res == null)
			{
				res = new AmountPriceData();
				// Starts from tier 1, and the switch moves to tiers 2 to 4 for indexes 1 to 3.
				// Example: index 2 with only two stored tiers seeds from null, so the slot starts
				// with all three fields at the null marker.
				Price price = AmountPrice1ForSelCurrency;
				switch (index)
				{
					case 1: price = AmountPrice2ForSelCurrency; break;
					case 2:	price = AmountPrice3ForSelCurrency; break;
					case 3:	price = AmountPrice4ForSelCurrency; break;
				}
				res.FillFromPrice(price);
				_importedAmountPrices[index] = res;
			}
			return res;
		}

		/// <summary>
		/// при 'true' указывает, что импорт в amount prices
		/// должен быть осудествлен из A, B, C, D цен 
		/// *current*, ignores default
		/// </summary>
		public bool AmountPricesByDealer
		{
			get
			{
				return false;
			}
			// The getter always returns false. Only setting true takes effect, and it marks the
			// tiers to take their values from price lists A–D at save.
			set
			{
				if (value)
				{
					createImportedAmountPrices();
					_importedAmountPrices.ByDealerPrices = true;
				}
			}
		}

		#region amount prices
		public double AmountPrice1
		{
            get
            {
                // A staged slot wins over the stored tier, so a value written during this import
                // reads back before the save.
                AmountPriceData td = getAmountPriceData(0);
                if (td != null) 
                    return td.Value;
                else
                    return (AmountPrice1ForSelCurrency != null) ? AmountPrice1ForSelCurrency.Value : DBEngine.NUMBER_NULL_VALUE;
            }
			set
			{
				// The comparison runs against that merged value, so writing the current value back
				// stages nothing.
				if (AmountPrice1 != value)
				{
					AmountPriceData td = createAmountPriceData(0);
						td.Value = value;
				}
			}
		}

		public double AmountPrice1WithVat
		{
            get
            {
                AmountPriceData td = getAmountPriceData(0);
                if (td != null) return td.ValueWithVat;
                else
                return (AmountPrice1ForSelCurrency != null) ? AmountPrice1ForSelCurrency.ValueWithVat : DBEngine.NUMBER_NULL_VALUE;
            }
			set
			{
				if (AmountPrice1WithVat != value)
				{
					AmountPriceData td = createAmountPriceData(0);				
						td.ValueWithVat = value;
				}
			}
		}

		public double MinAmount1
		{
            get
            {
                // MinAmount1 follows the same staged-then-stored lookup as AmountPrice1.
                AmountPriceData td = getAmountPriceData(0);
                if (td != null)
                    return td.MinAmount;
                else
                return (AmountPrice1ForSelCurrency != null) ? AmountPrice1ForSelCurrency.MinAmount : DBEngine.NUMBER_NULL_VALUE;
            }

			set
			{
				// Writing 0 while the tier has no amount is ignored, so empty import columns do
				// not create tiers.
				if ((MinAmount1 != value)&&((value != 0)||(MinAmount1 != DBEngine.NUMBER_NULL_VALUE)))
				{
					AmountPriceData td = createAmountPriceData(0);				
						td.MinAmount = value;
				}
			}
		}


		public double AmountPrice2
		{
            get
            {
                // Tier 2 uses slot 1; tiers 3 and 4 below use slots 2 and 3 with the same rules.
                AmountPriceData td = getAmountPriceData(1);
                if (td != null) return td.Value;
                else
                return (AmountPrice2ForSelCurrency != null) ? AmountPrice2ForSelCurrency.Value : DBEngine.NUMBER_NULL_VALUE;
            }
			set
			{
				if (AmountPrice2 != value)
				{
					AmountPriceData td = createAmountPriceData(1);				
						td.Value = value;
				}
			}
		}

		public double AmountPrice2WithVat
		{

            get
            {
                AmountPriceData td = getAmountPriceData(1);
                if (td != null) return td.ValueWithVat;
                else
                return (AmountPrice2ForSelCurrency != null) ? AmountPrice2ForSelCurrency.ValueWithVat : DBEngine.NUMBER_NULL_VALUE;
            }
			set
			{
				if (AmountPrice2WithVat != value)
				{
					AmountPriceData td = createAmountPriceData(1);				
						td.ValueWithVat = value;
				}
			}
		}

		public double MinAmount2
		{
            get
            {
                AmountPriceData td = getAmountPriceData(1);
                if (td != null) return td.MinAmount;
                else
                return (AmountPrice2ForSelCurrency != null) ? AmountPrice2ForSelCurrency.MinAmount : DBEngine.NUMBER_NULL_VALUE;
            }
			set
			{
				// Same zero guard as MinAmount1: writing 0 to a tier without an amount stages
				// nothing.
				if ((MinAmount2 != value) && ((value != 0) || (MinAmount2 != DBEngine.NUMBER_NULL_VALUE)))
				{
					AmountPriceData td = createAmountPriceData(1);				
						td.MinAmount = value;
				}
			}
		}

		public double AmountPrice3
		{
            get
            {
                AmountPriceData td = getAmountPriceData(2);
                if (td != null) return td.Value;
                else
                return (AmountPrice3ForSelCurrency != null) ? AmountPrice3ForSelCurrency.Value : DBEngine.NUMBER_NULL_VALUE;
            }
			set
			{
				if (AmountPrice3 != value)
				{
					AmountPriceData td = createAmountPriceData(2);				
						td.Value = value;
				}
			}
		}

		public double AmountPrice3WithVat
		{
            get
            {
                AmountPriceData td = getAmountPriceData(2);
                if (td != null) return td.ValueWithVat;
                else
                return (AmountPrice3ForSelCurrency != null) ? AmountPrice3ForSelCurrency.ValueWithVat : DBEngine.NUMBER_NULL_VALUE;
            }
			set
			{
				if (AmountPrice3WithVat != value)
				{
					AmountPriceData td = createAmountPriceData(2);				
						td.ValueWithVat = value;
				}
			}
		}

		public double MinAmount3
		{
            get
            {
                AmountPriceData td = getAmountPriceData(2);
                if (td != null) return td.MinAmount;
                else
                return (AmountPrice3ForSelCurrency != null) ? AmountPrice3ForSelCurrency.MinAmount : DBEngine.NUMBER_NULL_VALUE;
            }
			set
			{
				if ((MinAmount3 != value) && ((value != 0) || (MinAmount3 != DBEngine.NUMBER_NULL_VALUE)))
				{
					AmountPriceData td = createAmountPriceData(2);				
						td.MinAmount = value;
				}
			}
		}

		public double AmountPrice4
		{
            get
            {
                AmountPriceData td = getAmountPriceData(3);
                if (td != null) return td.Value;
                else
                return (AmountPrice4ForSelCurrency != null) ? AmountPrice4ForSelCurrency.Value : DBEngine.NUMBER_NULL_VALUE;
            }
			set
			{
				if (AmountPrice4 != value)
				{
					AmountPriceData td = createAmountPriceData(3);				
						td.Value = value;
				}
			}
		}

		public double AmountPrice4WithVat
		{
            get
            {
                AmountPriceData td = getAmountPriceData(3);
                if (td != null) return td.ValueWithVat;
                else
                return (AmountPrice4ForSelCurrency != null) ? AmountPrice4ForSelCurrency.ValueWithVat : DBEngine.NUMBER_NULL_VALUE;
            }
			set
			{
				if (AmountPrice4WithVat != value)
				{
					AmountPriceData td = createAmountPriceData(3);				
						td.ValueWithVat = value;
				}
			}
		}

		public double MinAmount4
		{
			get
			{
                AmountPriceData td = getAmountPriceData(3);
                if (td != null) return td.MinAmount;
                else
				return (AmountPrice4ForSelCurrency != null) ? AmountPrice4ForSelCurrency.MinAmount : DBEngine.NUMBER_NULL_VALUE;
			}
			set
			{
				if ((MinAmount4 != value)&&((value != 0)||(MinAmount4 != DBEngine.NUMBER_NULL_VALUE)))
				{
					AmountPriceData td = createAmountPriceData(3);				
						td.MinAmount = value;
				}
			}
		}
		#endregion

        private void CloneOtherFile(string guid, string fileName, string oldGuid)
        {
			List<SqlParameter> param = new List<SqlParameter>();
            // An empty GUID passes a parameter with a null value; any other text is parsed as a
            // Guid, so a text not in GUID form throws.
            if (String.IsNullOrEmpty(guid))
                param.Add(new SqlParameter("@guidID", null));
            else
                param.Add(new SqlParameter("@guidID", new System.Guid(guid)));
			// File rows are keyed by the hash of record GUID plus file name. The copy is stored
			// under the new record's hash and read from the old one's.
			param.Add(new SqlParameter("@newHash", (guid + fileName).GetHashCode()));
			// For every file after the first, guid is empty, so the new hash is the hash of the
			// file name alone.
			param.Add(new SqlParameter("@oldHash", (oldGuid + fileName).GetHashCode()));
			// The level is fixed to the files level, matching the level filter in the clone
			// procedure.
			param.Add(new SqlParameter("@level", (int)PictureLevel.Files));
            _BusinessCore.DBEngineMod.ExecuteNonQuery(System.Data.CommandType.StoredProcedure,
                "[DSG_SQLFS_File_Clone]", param.ToArray());
        }

		/// <summary>
		/// Returns the new file GUID as text, or null when the procedure returns nothing.
		/// </summary>
		private string CloneSimplePicture(string oldGuid)
		{
			string result = null;
            List<SqlParameter> param = new List<SqlParameter>();
			// oldGuid must be in GUID form; the Guid constructor throws otherwise.
			param.Add(new SqlParameter("@guidID", new System.Guid(oldGuid)));
			object guid = _BusinessCore.DBEngineMod.ExecuteScalar(System.Data.CommandType.StoredProcedure,
                "[DSG_SQLFS_File_Clone_ByGuid]", param.ToArray());
			if (guid != null)
				result = guid.ToString();
			return result;
		}

        private string CloneIcon(string oldGuid, string newGuid, int SubLevelID)
        {
            // Copies an icon row to newGuid under SubLevelID and returns the GUID the procedure
            // selects, or null.
            string result = null;
            List<SqlParameter> param = new List<SqlParameter>();
            param.Add(new SqlParameter("@guidID", new System.Guid(oldGuid)));
            param.Add(new SqlParameter("@newguidid", new System.Guid(newGuid)));
            param.Add(new SqlParameter("@sublevelid", SubLevelID));
            object guid = _BusinessCore.DBEngineMod.ExecuteScalar(System.Data.CommandType.StoredProcedure,
                "[DSG_SQLFS_Icon_Clone]", param.ToArray());
            if (guid != null)
                result = guid.ToString();
            return result;
        }

		#region import metody

		/// <summary>
		/// предварительное назначение product-а к левелу
		/// </summary>
		/// <param name="s">Path</param>
		/// <returns>Level, база для присоединение продукта</returns>
		private Level AssignLevelPath(string s)
		{
			// Each non-empty segment is found, case-insensitively, or created under the previous
			// one. "A//B" gives A then B. An empty string returns MainLevel.
			string[] levelNames = s.Split('/');
			Level supposedParentLvl;
			Level curLvl;

			// Segments attach under MainLevelForCategories, while a path with no non-empty segment
			// returns MainLevel itself.
			curLvl = _BusinessCore.SpecialProductImport.MainLevel;
			supposedParentLvl = _BusinessCore.SpecialProductImport.MainLevelForCategories;

			if (levelNames.Length > 0)
			{
				foreach (string levelName in levelNames)
				{
					if (levelName != string.Empty)
					{
						curLvl = SetChildLevel(supposedParentLvl, levelName);
						supposedParentLvl = curLvl;
					}
				}
			}
			return curLvl;
		}


		private Level SetChildLevel(Level ParentLevel, string level)
		{
			// Finds a child by name, ignoring case, or creates, names and saves one at once.
			// Example: children "Shoes" and "Bags": "shoes" returns Shoes, and "Hats" creates a
			// new child.
			for(int i=0; i<ParentLevel.ChildLevels.Count; i++)
			{
				if((ParentLevel.ChildLevels[i] as Level).Name.ToLower() == level.ToLower())
				{
					return ParentLevel.ChildLevels[i] as Level;
				}
			}
			Level lvl = ParentLevel.CreateSubLevel();
			lvl.Name = level;
			lvl.Save();
			return lvl;
	
		}

		/// <summary>
		/// Under a special import, deletion follows the import's drop rules. Returning true without
		/// calling base leaves the product stored.
		/// </summary>
		public override bool SignedAsDeleted(bool ForceDelete)
		{
			if (_BusinessCore.SpecialProductImport != null)
			{
				if (_BusinessCore.SpecialProductImport.Supplier != null)
				{
					// Products of another supplier are reported as handled but left untouched.
					if (IDSupplier != _BusinessCore.SpecialProductImport.Supplier.IDSupplier) return true;
				}
				
				// Marks the path as handled, so a later save does not run the empty-path drop
				// again.
				LevelPathAssigned = true;
				if (_BusinessCore.SpecialProductImport.MainLevel != null)
				{
					switch(_BusinessCore.SpecialProductImport.DropWay)
					{
						case SpecialProductImport.EnumDropWay.DELETEINLEVELS:
							// DELETEINLEVELS removes only the links under the main level and keeps
							// the product itself.
							DropFromSelectedLevel();
							return true;
						case SpecialProductImport.EnumDropWay.DELETESELDEPARTMENT:
							// Delete the product only if it sits under the import's main level.
							// Otherwise keep it.
							if (IsExistInSelCategory()) return base.SignedAsDeleted(ForceDelete);
							return true;
						default:
							// Any other drop way deletes the product as usual.
							return base.SignedAsDeleted(ForceDelete);
						 
					}
					
				}
				else
					return base.SignedAsDeleted(ForceDelete);
			}
			else
				return base.SignedAsDeleted(ForceDelete);
		}
		#endregion


		public string Description_PlainText 
		{
			get 
            {
                // The HTML is converted on each read; nothing is cached.
                return Misc.General.SafeHtml.HTMLToPlainText(this.Description);
            }
		}

		public string Name_PlainText
		{
			get
			{
				return Misc.General.SafeHtml.HTMLToPlainText(this.Name);
			}
		}

		public string Description_PlainText512
		{
			get
			{
				string descr = Misc.General.SafeHtml.HTMLToPlainText(this.Description);
				// The plain text is cut to at most 512 characters.
				if (!string.IsNullOrEmpty(descr) && descr.Length > 512) descr = descr.Substring(0, 512);	
				return descr;
			}
		}

		public string EnhancedDescription_PlainText
		{
			get
			{
                return Misc.General.SafeHtml.HTMLToPlainText(this.EnhancedDescription);
			}
		}

		#region GetFromNew
		
		private bool IsExistInSelCategory()
		{
			Level level;
			for(int i = 0; i < this.Inlevels.Count; i++)
			{
                // True when any link is the import's main level or lies beneath it.
                if (this.Inlevels[i].IDLevel == _BusinessCore.SpecialProductImport.MainLevel.IDLevel)
                {
                    level = this.Inlevels[i].Level;
                }
                else
                {
                    // FindByPrimaryKey on the link's parent levels finds the main level when it is
                    // an ancestor of the linked level.
                    level = (Level)this.Inlevels[i].Level.ParentLevels.FindByPrimaryKey(_BusinessCore.SpecialProductImport.MainLevel.IDLevel);
                }
				if (level != null)
					return true;  
 
			}
			return false;
		}

		#endregion

		public string FullPicturePath
		{
			get
			{
				string retempty = Picture;
				if (retempty.ToString() != string.Empty
					&& !retempty.ToString().StartsWith("http://"))
				{
                    if (string.IsNullOrEmpty(_BusinessCore.DomainForSEO))
                        retempty = ModUrlPath.GetAbsoluteUrl(ModUrlPath.Combine(
                            new string[] { "~/catalogue", "products", PICTURES_PROPERTY, Picture}));
                    else
                        retempty = ModUrlPath.GetAbsoluteUrl(ModUrlPath.Combine(
                            new string[] { "~/catalogue", "products", PICTURES_PROPERTY, Picture }), _BusinessCore.DomainForSEO);
					if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Request != null)
					{
						retempty = System.Web.HttpContext.Current.Server.UrlPathEncode(retempty);
					}
				}
				return retempty;
			}
		}
		public string PictureForSearchEngines
		{
			get
			{
				// Prefers the thumbnail URL and uses the picture when no thumbnail is set.
				if (String.IsNullOrEmpty(Thumbnail)) return FullPicturePath;
				else return FullThumbnailPath;
			}
		}

		public string CategoryText
		{
			get
			{
                // CategoryText, CategoryUrl, FullCategoryText and DefaultLevelForSearch all go
                // through SetDefaultLevelForSearchengine, which sets the field on first use.
                SetDefaultLevelForSearchengine();
                return _DefaultLevelForSearch.Name;
			}
		}

		public string CategoryUrl
		{
			get
			{
                SetDefaultLevelForSearchengine();
                return _DefaultLevelForSearch.Url;
			}
		}

		public string FullCategoryText
		{
			get { 
                SetDefaultLevelForSearchengine();
                // Joins the level names with "|".
                return _DefaultLevelForSearch.GetFullName("|", false);
			}
		}

		public Level DefaultLevelForSearch
		{
			get {
                SetDefaultLevelForSearchengine();
                return _DefaultLevelForSearch;
			}
		}

        private void SetDefaultLevelForSearchengine()
        {        
	        // Computed once. The first department under the SEO root wins, or any department when
	        // no SEO root is set. Otherwise the level with the lowest Type wins. The level root is
	        // the last fallback.
	        if (_DefaultLevelForSearch == null)
	        {
                Level l;
                for(int i = 0; i < ProductLevels.Count; i++)
                {   
                    l = ProductLevels[i] as Level;
                    if (l.Type != (Int32)EnumLevelType.ROOT)
                    {
                        if (l.Type == (Int32)EnumLevelType.DEPARTMENT)
                        {
                            if (_BusinessCore.LevelRootForSEO != null && _BusinessCore.LevelRootForSEO.Type != (Int32)EnumLevelType.ROOT)
                            {
                                // Example: SEO root 7 and departments 3, under 7, and 4, not under
                                // 7: department 4 is skipped and department 3 is taken.
                                if ((l.IDLevel == _BusinessCore.LevelRootForSEO.IDLevel) || (l.ParentLevels.FindByPrimaryKey(_BusinessCore.LevelRootForSEO.IDLevel) != null))
                                {
                                    _DefaultLevelForSearch = l;
                                    break;
                                }

                            }
                            else
                            {
                                _DefaultLevelForSearch = l;
                                break;
                            }

                        }
                        else
                        {
                            // Example: non-department levels of Type 5 and Type 3 leave the Type 3
                            // level, while a department found later still replaces it.
                            if (_DefaultLevelForSearch == null || _DefaultLevelForSearch.Type > l.Type)
                            {
                                _DefaultLevelForSearch = l;
                            }
                        }
                    }
                }
                if (_DefaultLevelForSearch == null)
                    _DefaultLevelForSearch = _BusinessCore.GetLevelRoot();
	        }
            
        }

		public int DefaultLevelID
		{
			get 
			{
                SetDefaultLevelForSearchengine();
                // After SetDefaultLevelForSearchengine the field falls back to the level root, so
                // 1 is returned only when GetLevelRoot gives null.
                if (_DefaultLevelForSearch == null)
					return 1;
				else return _DefaultLevelForSearch.IDLevel;
			}
		}

		public string Url
		{
			get
			{
				// Built once. The friendly URL is used when available, otherwise the plain product
				// detail address on the SEO domain or the web app domain.
				if (_Url == string.Empty)
				{
					// The friendly URL manager writes _Url through its out parameter. A false
					// result or a missing manager builds the plain shop address with the product
					// key instead.
					if (_BusinessCore.FriendlyUrlManager == null || 
                        !_BusinessCore.FriendlyUrlManager.CreateFriendlyURLForObject(this, true, null, null, null, true, _BusinessCore.DomainForSEO, false, out _Url))
                    {
                        if (string.IsNullOrEmpty(_BusinessCore.DomainForSEO))
                            _Url = "http://" + _BusinessCore.WebAppDomain + "/scripts/shop.aspx?action=doviewproductdetail&productid=" + this.PrimaryKey;
                        else
                            _Url = "http://" + _BusinessCore.DomainForSEO + "/scripts/shop.aspx?action=doviewproductdetail&productid=" + PrimaryKey;
                    }
				}
				return _Url;
			}
		}

		public string FullThumbnailPath
		{
			get
			{
				// Same URL rules as FullPicturePath, with the thumbs folder.
				string retempty = this.Thumbnail;
				if (retempty.ToString() != string.Empty
					&& !retempty.ToString().StartsWith("http://"))
				{
                    if (string.IsNullOrEmpty(_BusinessCore.DomainForSEO))
                        retempty = ModUrlPath.GetAbsoluteUrl(ModUrlPath.Combine(
                            new string[] { "~/catalogue", "products", THUMBS_PROPERTY, Thumbnail}));
                    else
                        retempty = ModUrlPath.GetAbsoluteUrl(ModUrlPath.Combine(
                            new string[] { "~/catalogue", "products", THUMBS_PROPERTY, Thumbnail }), _BusinessCore.DomainForSEO);
					if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Request != null)
					{
						retempty = System.Web.HttpContext.Current.Server.UrlPathEncode(retempty);
					}
				}
				return retempty;
			}
		}

		public double CataloguePriceWithVat
		{
			get
			{
				return _CataloguePriceWithVat;
			}
		}

		public double Price
		{
			get
			{
					return _Price;
			}
		}

		public double PriceWithVat
		{
			get
			{
					return _PriceWithVat;
			}
		}
	
		public string LevelPath
		{
			get
			{
				if (_BusinessCore.ActiveLanguage == null) return string.Empty;
				// Choose one level to show. A non-inherited link is preferred over inherited ones.
				// Among those, the lower Type wins, and a non-inherited department ends the
				// search.
				bool okToPickBoss = false;
				Level lev = null;
				// Example: a direct non-department link followed by an inherited link of lower
				// Type keeps the direct one, since once a direct link is chosen inherited ones are
				// skipped.
				foreach (Inlevels inLevel in Inlevels)
				{
					if (lev != null)
					{
						if (okToPickBoss && inLevel.Inherited)
							continue;
						if (!(inLevel.Level.Type < lev.Type)) continue;
					}
					lev = inLevel.Level;
					okToPickBoss = !inLevel.Inherited;
					if (okToPickBoss && lev.Type == (int)EnumLevelType.DEPARTMENT) break;
				}
				if (lev == null) return string.Empty;
				// Picking the root level yields an empty path, as does a level without a parent
				// collection.
				if (lev.Type == (int)EnumLevelType.ROOT)
					return string.Empty;
				System.Collections.Generic.List<string> names = new List<string>();
				names.Add(lev.Name);
				LevelParentCollection par = lev.ParentLevels;
				if (par == null) return string.Empty;
				foreach (Level parent in par)
				{
					// Root parents are skipped, so the path begins below the root.
					if (parent.Type == (int)EnumLevelType.ROOT) continue;
					names.Add(parent.Name);
				}
				// The parents are added after the level, so reversing gives a root-first path such
				// as "Parent/Child". TEMPMENU levels are left out.
				names.Reverse();
				return String.Join("/", names.ToArray());
			}
			// The setter works only inside a special import. Elsewhere the value is ignored.
			set
			{
				if (_BusinessCore.SpecialProductImport != null)
				{
					// With AssignOnlyNew, existing products keep their levels. The flag is set
					// only to stop the save-time drop.
					if (_BusinessCore.SpecialProductImport.AssignOnlyNew
						&& SaveState != EnumSaveState.INSERTED)
					{
						LevelPathAssigned = true;
					}
					else
					{
						if (_BusinessCore.SpecialProductImport.DropOldInLevels)
						{
							// The old levels are dropped only on the first path assigned to this
							// product. Later paths in the same import are added alongside it.
							if (!LevelPathAssigned)
							{
								DropFromSelectedLevel();
							}
						}
						// Example: "Shoes/Men" links the product to Men under Shoes beneath
						// MainLevelForCategories, creating both levels if they are missing.
						Level lvl = AssignLevelPath(value);

						if (lvl != null)
							AddNewLevel(lvl);

						LevelPathAssigned = true;
					}
				}
			}
		}

		/// <summary>
		/// Removes every link to the import's main level or to any level below it. It iterates
		/// backwards so the removals don't shift unvisited indexes.
		/// </summary>
		private void DropFromSelectedLevel()
		{
			Level level;
			int count = this.Inlevels.Count;
			for(int i = count-1; i >=0; i--)
			{
				if (this.Inlevels[i].Level.IDLevel == _BusinessCore.SpecialProductImport.MainLevel.IDLevel)
					level = this.Inlevels[i].Level;
				else level = (Level)this.Inlevels[i].Level.ParentLevels.FindByPrimaryKey(_BusinessCore.SpecialProductImport.MainLevel.IDLevel);
				if (level != null)
						this.Inlevels.Remove(i);
			}

		}
    
    	public double ImportedPrice
		{
			// Reads the base price in the currency and list named by the special price-import
			// conditions; without those conditions reads give the null marker and writes are
			// ignored.
			get {
				if (_BusinessCore.SpecialPriceImportConds != null)
				{
					{
						Price price = ((ProductPriceCollection)Prices).FindBasePrice(_BusinessCore.SpecialPriceImportConds.ImportedCurrency.IDCurrency, _BusinessCore.SpecialPriceImportConds.ImportedPriceList.PrimaryKey);
						return (price != null) ? price.Value : DBEngine.NUMBER_NULL_VALUE;
					}
				}
				else return DBEngine.NUMBER_NULL_VALUE;
			}

			set
			{
				if (_BusinessCore.SpecialPriceImportConds != null)
				{
					// AddNewPrice reuses an existing row of that currency and list, so repeated
					// writes update one price.
					Price price = AddNewPrice(_BusinessCore.SpecialPriceImportConds.ImportedCurrency, _BusinessCore.SpecialPriceImportConds.ImportedPriceList);
						price.Value = value;
				}
			}
		}

		public object ImportedPropertyMaxValue1
		{
			get
			{
				int index = 0;
				return GetImportedPropertyMaxValue(index);
			}
			set
			{
				int index = 0;
				SetImportedPropertyMaxValue (value, index);
			}
		}

		public object ImportedPropertyMinValue1
		{
			get
			{
				int index = 1;
				return GetImportedPropertyMinValue(index);
			}
			set
			{
				int index = 1;
				SetImportedPropertyMinValue (value, index);
			}
		}
    
		public object ImportedPropertyValue1
		{
			// ImportedPropertyValue1 to ImportedPropertyValue5 map to slots 0 to 4 of the import's
			// ImportedProperties list, each slot holding a property ID.
			get
			{
				int index = 0;
				return GetImportedPropertyValue(index);
			}
			set
			{
				int index = 0;
				SetImportedPropertyValue (value, index);
			}
		}
		public object ImportedPropertyValue2
		{
			get
			{
				int index = 1;
				return GetImportedPropertyValue(index);
			}
			set
			{
				int index = 1;
				SetImportedPropertyValue (value, index);
			}
		}
		public object ImportedPropertyValue3
		{
			get
			{
				int index = 2;
				return GetImportedPropertyValue(index);
			}
			set
			{
				int index = 2;
				SetImportedPropertyValue (value, index);
			}
		}
		public object ImportedPropertyValue4
		{
			get
			{
				int index = 3;
				return GetImportedPropertyValue(index);
			}
			set
			{
				int index = 3;
				SetImportedPropertyValue (value, index);
			}
		}
		public object ImportedPropertyValue5
		{
			get
			{
				int index = 4;
				return GetImportedPropertyValue(index);
			}
			set
			{
				int index = 4;
				SetImportedPropertyValue (value, index);
			}
		}    
        
        
        
		private void SetImportedPropertyMinValue(object value, int index)
		{
			// An imported property value applies only when the import sets a positive property ID
			// at that index. The parameter is created on first write.
			if (_BusinessCore.SpecialProductImport != null && _BusinessCore.SpecialProductImport.ImportedProperties !=  null
				&& _BusinessCore.SpecialProductImport.ImportedProperties[index] > 0)
			{
				ProductPropertyRefinement propref = ProductParameters.FindByProperty(_BusinessCore.SpecialProductImport.ImportedProperties[index]);
				if (propref == null)
					propref = AddNewProductParameter(_BusinessCore.GetProperty(_BusinessCore.SpecialProductImport.ImportedProperties[index]));
				propref.MinParamValue = value;
			}
		}
		private void SetImportedPropertyMaxValue(object value, int index)
		{
			if (_BusinessCore.SpecialProductImport != null && _BusinessCore.SpecialProductImport.ImportedProperties != null
				&& _BusinessCore.SpecialProductImport.ImportedProperties[index] > 0)
			{
				// Same as the min-value setter, but writes MaxParamValue.
				ProductPropertyRefinement propref = ProductParameters.FindByProperty(_BusinessCore.SpecialProductImport.ImportedProperties[index]);
				if (propref == null)
					propref = AddNewProductParameter(_BusinessCore.GetProperty(_BusinessCore.SpecialProductImport.ImportedProperties[index]));
				propref.MaxParamValue = value;
			}
		}

		private void SetImportedPropertyValue(object value, int index)
		{
			if (_BusinessCore.SpecialProductImport != null && _BusinessCore.SpecialProductImport.ImportedProperties != null
				&& _BusinessCore.SpecialProductImport.ImportedProperties[index] > 0)
			{
				ProductPropertyRefinement propref = ProductParameters.FindByProperty(_BusinessCore.SpecialProductImport.ImportedProperties[index]);
				if (propref == null)
					propref = AddNewProductParameter(_BusinessCore.GetProperty(_BusinessCore.SpecialProductImport.ImportedProperties[index]));
				propref.ParamValue = value;
			}
		}

		private object GetImportedPropertyValue(int index)
		{
			
			if (_BusinessCore.SpecialProductImport != null && _BusinessCore.SpecialProductImport.ImportedProperties != null
				&& _BusinessCore.SpecialProductImport.ImportedProperties[index] > 0)
			{
				// Reads never create a parameter; a missing parameter, or an import without a
				// property at that slot, gives null.
				ProductPropertyRefinement propref = ProductParameters.FindByProperty(_BusinessCore.SpecialProductImport.ImportedProperties[index]);
				if (propref != null)
					return propref.ParamValue;
			}
			return null;
		}

		private object GetImportedPropertyMinValue(int index)
		{
			
			if (_BusinessCore.SpecialProductImport != null && _BusinessCore.SpecialProductImport.ImportedProperties != null
				&& _BusinessCore.SpecialProductImport.ImportedProperties[index] > 0)
			{
				ProductPropertyRefinement propref = ProductParameters.FindByProperty(_BusinessCore.SpecialProductImport.ImportedProperties[index]);
				if (propref != null)
					return propref.MinParamValue;
			}
			return null;
		}

		private object GetImportedPropertyMaxValue(int index)
		{
			if (_BusinessCore.SpecialProductImport != null && _BusinessCore.SpecialProductImport.ImportedProperties != null
				&& _BusinessCore.SpecialProductImport.ImportedProperties[index] > 0)
			{
				ProductPropertyRefinement propref = ProductParameters.FindByProperty(_BusinessCore.SpecialProductImport.ImportedProperties[index]);
				if (propref != null)
					return propref.MaxParamValue;
			}
			return null;
		}

		protected override string ReferIDValue
		{
			get
			{
				// The catalogue number serves as this object's reference ID in the base class.
				return CatalogueNumber;
			}
		}

        #region XMLFeed

        public string GetFullFeedCategoryText(string separator, string property, XmlFeedSettings.EnumLevelInclude IncludeDepartment, XmlFeedSettings.EnumLevelInclude IncludeCategorization, bool IncludeRoot)
        {
            // Builds the feed category path from the default search level; the last argument is a
            // fixed prefix passed on to GetFullName.
            SetDefaultLevelForSearchengine();
            return _DefaultLevelForSearch.GetFullName(property, separator, IncludeDepartment, IncludeCategorization, IncludeRoot, "FEEDFULLLEVELNAME_");
        }
        #endregion

		public override void CopyLangTexts(Language lang)
		{
			// Copies the default-language texts into the given language, created if needed. The
			// language is set again afterwards because the clone overwrote it.
			ProductBaseLangAttrs defaultAttrs = ProductLangAttrs.FindValueByLanguage(_BusinessCore.GetDefaultLanguage().IDLanguage);
			// Without default-language texts nothing is copied.
			if (defaultAttrs != null)
			{
				ProductBaseLangAttrs newAttrs = AddNewProductAttrs(lang) as ProductBaseLangAttrs;
				defaultAttrs.CloneItem(newAttrs);
				newAttrs.Language = lang;
			}
		}

		public double ImportedPriceWithVat
		{
			// With-VAT counterpart of ImportedPrice, with the same currency, list and null rules.
			get
			{
				if (_BusinessCore.SpecialPriceImportConds != null)
				{
					Price price = ((ProductPriceCollection)Prices).FindBasePrice(_BusinessCore.SpecialPriceImportConds.ImportedCurrency.IDCurrency, _BusinessCore.SpecialPriceImportConds.ImportedPriceList.PrimaryKey);
					return (price != null) ? price.ValueWithVat : DBEngine.NUMBER_NULL_VALUE;
				}
				else return DBEngine.NUMBER_NULL_VALUE;
			}
			set
			{
				if (_BusinessCore.SpecialPriceImportConds != null)
				{
					Price price = AddNewPrice(_BusinessCore.SpecialPriceImportConds.ImportedCurrency, _BusinessCore.SpecialPriceImportConds.ImportedPriceList);
					price.ValueWithVat = value;
				}
			}
		}

		public override bool ExistLangTexts(Language lang)
		{
			BaseBusinessObject langAttrs = ProductLangAttrs.FindValueByLanguage(lang.IDLanguage);
			// Texts created in this unit of work do not count as existing.
			return (langAttrs != null) && (langAttrs.SaveState != EnumSaveState.INSERTED);
		}

		public string MetaDescription
		{
			get
			{
				// Uses PageDescription when set, otherwise Description, both turned into plain
				// text.
				return string.IsNullOrEmpty(PageDescription) ? Misc.General.SafeHtml.HTMLToPlainText(Description) : Misc.General.SafeHtml.HTMLToPlainText(PageDescription);
			}
		}

		public string MetaTitle
		{
			get
			{
				// Uses Title when set, otherwise Name, both turned into plain text.
				return string.IsNullOrEmpty(Title) ? Misc.General.SafeHtml.HTMLToPlainText(Name) : Misc.General.SafeHtml.HTMLToPlainText(Title);
			}
		}

		/// <summary>
		/// Example: catalogue number "A-1" gives "cn=A-1", and an empty number with name "Lamp"
		/// gives "name=Lamp".
		/// </summary>
		public override string ProtocolIdentity
		{
			get
			{
				// Identifies the product in logs by catalogue number, then by name, then by the
				// base identity.
				if (!string.IsNullOrEmpty(CatalogueNumber))
					return string.Format("{0}={1}", "cn", CatalogueNumber);
				else if (!string.IsNullOrEmpty(Name))
					return string.Format("{0}={1}", "name", Name);
				else
					return base.ProtocolIdentity;
			}
		}

		public string AuctionTitle
		{
			get { return Name; }
		}

		public string AuctionDescription
		{
			get { return Description; }
		}

		public double AuctionPrice
		{
			get
			{
				CountryVATRate vatRate = null;
				if (VATRate != null)
					vatRate = _BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(VATRate.IDVATRate);
				// Uses the active-currency end price. The VAT rate is null when the product has
				// none or the active country lacks it.
				ModPriceModule.CalcPrice price = new ModPriceModule.CalcPrice(_BusinessCore, EndPriceForSelCurrency, vatRate);
				// The calls run in order: adjustment for the active VAT country, VAT calculation,
				// then rounding with ROUND; only the with-VAT value is returned.
				price.CalculatePriceForCountry(_BusinessCore.PriceModule.ActiveVatCountry);
				price.CalculatePricesForVat(vatRate);
				price.RoundPrice(true, ModPriceModule.CalcPrice.EnumRoundType.ROUND);
				return price.ValueWithVat;
			}
		}

		public string DepartmentCodes
		{
			get { return _DepartmentCodes; }
			set
			{
				_DepartmentCodes = value;
				// Both code setters rebuild the links, so setting the second list completes the
				// pairs. Links are only added, never removed.
				SetDepartmentsCategories(true);
			}
		}

		public string DepartmentCategoryCodes
		{
			get { return _DepartmentCategoryCodes; }
			set
			{
				_DepartmentCategoryCodes = value;
				SetDepartmentsCategories(true);
			}
		}

		/// <summary>
		/// Builds the level chain by cumulative external IDs. Code "X/Y" looks up or creates "X",
		/// then "X/Y" under it.
		/// </summary>
		private Level CreateLevelByCode(string Code, bool ignoreCategorization)
		{
			string[] delimiter = new string[] { "/" };
			string[] parts = Code.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
			Level parentLevel = _BusinessCore.GetLevelRoot();
			Level level = null;
			string parentCode = string.Empty;
			string code = string.Empty;
			foreach (string part in parts)
			{
				// Example: parts "A", "B", "C" give codes "A", "A/B" and "A/B/C"; each missing
				// code creates a level named after its last part.
				code = string.IsNullOrEmpty(parentCode) ? part : parentCode + "/" + part;
				level = _BusinessCore.GetLevelByExternalID(code);
				if (level == null)
				{
					level = parentLevel.CreateSubLevel();
					level.ISObject.ExternalID = code;
					level.Name = part;
					level.Save();
				}
				// A category level gets one generated child to attach to. It is reused when any
				// child exists: the first child, whatever it is.
				if (level.Type == (int)EnumLevelType.CATEGORY && ignoreCategorization)
				{
					if (level.ChildLevels.Count == 0)
					{
						level = level.CreateSubLevel();
						level.ISObject.ExternalID = code + "_Categorization";
						// The generated child's external ID is the code plus a fixed suffix, and
						// its name is a fixed prefix plus the part.
						level.Name = "Členění " + part;
						level.Save();
					}
					else
					{
						level = level.ChildLevels[0] as Level;
					}
				}
				parentLevel = level;
				parentCode = code;
			}
			return level;
		}

		/// <summary>
		/// Links the product to every department/category pair, with codes uppercased. Two
		/// departments and three categories give six levels. Nothing happens until both lists are
		/// non-empty.
		/// </summary>
		private void SetDepartmentsCategories(bool ignoreCategorization)
		{
			if (!string.IsNullOrEmpty(_DepartmentCodes) && !string.IsNullOrEmpty(_DepartmentCategoryCodes))
			{
				string[] delimiter = new string[] { ";" };
				string[] departments = _DepartmentCodes.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
				string[] categories = _DepartmentCategoryCodes.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
				foreach (string department in departments)
				{
					foreach (string category in categories)
					{
						string code = (department + "/" + category).ToUpper();
						// A level with the combined code is used directly, otherwise
						// CreateLevelByCode builds the chain. The departments are not linked on
						// their own, only the combined levels.
						Level level = _BusinessCore.GetLevelByExternalID(code);
						if (level == null) level = CreateLevelByCode(code, ignoreCategorization);
						AddNewLevel(level);
					}
				}
			}
		}

		/// <summary>
		/// Field initializers are all true, but both constructors overwrite every field from the
		/// all argument.
		/// </summary>
		public class CloneProductOptions
		{
			public bool WithCatalogueNumber = true;
			public bool WithPrices = true;
			public bool WithOtherFiles = true;
			public bool WithParameters = true;
			public bool WithSelectableProps = true;
			public bool WithInlevels = true;
			public bool WithCoupledProducts = true;
			public bool WithAutoGroupedProducts = true;
			public bool WithComponentGroups = true;
			public bool WithLangAttrs = true;
			public bool WithPictures = true;

			/// <summary>
			/// One switch sets every copy option. The two-argument form then overrides only the
			/// attached files option.
			/// </summary>
			public CloneProductOptions(bool all)
			{
				WithCatalogueNumber = all;
				WithPrices = all;
				WithOtherFiles = all;
				WithParameters = all;
				WithSelectableProps = all;
				WithInlevels = all;
				WithCoupledProducts = all;
				WithAutoGroupedProducts = all;
				WithComponentGroups = all;
				WithLangAttrs = all;
				WithPictures = all;
			}

			public CloneProductOptions(bool all, bool withOtherFiles)
				: this(all)
			{
				WithOtherFiles = withOtherFiles;
			}
		}

		private class AmountPriceData
		{
			internal void FillFromPrice(Price price)
			{
				// A null price leaves all three fields at the null marker.
				if (price != null)
				{
					this.MinAmount = price.MinAmount;
					this.Value = price.Value;
					this.ValueWithVat = price.ValueWithVat;
				}	
			}
			
		
		
		/// <summary>
		/// The null marker in MinAmount, Value or ValueWithVat means the field was not given.
		/// </summary>
		public double MinAmount = DBEngine.NUMBER_NULL_VALUE;
			public double Value = DBEngine.NUMBER_NULL_VALUE;
			public double ValueWithVat = DBEngine.NUMBER_NULL_VALUE;
			public bool ByDealerPrice = false;

			/// <summary>
			/// A tier can be written only with a positive MinAmount and at least one of the two
			/// values.
			/// </summary>
			public bool IsValid
			{
				get
				{
					return (MinAmount > 0) && ((Value != DBEngine.NUMBER_NULL_VALUE) || (ValueWithVat != DBEngine.NUMBER_NULL_VALUE));
				}
			}
			public bool IsEmpty
			{
				get
				{
					// A tier with only MinAmount set counts as empty.
					return (Value == DBEngine.NUMBER_NULL_VALUE) && (ValueWithVat == DBEngine.NUMBER_NULL_VALUE);
				}
			}
			public bool IsAmountMissing
			{
				get
				{
					// True for zero or negative amounts.
					return (MinAmount <= 0);
				}
			}
		}

		private class AmountPriceDataList : List<AmountPriceData>
		{
			public bool ByDealerPrices = false;
			/// <summary>
			/// Pre-filled with nulls so tiers can be set by index in any order. Null means "not
			/// touched by this import".
			/// </summary>
			public AmountPriceDataList(int maxCount)
				: base()
			{
				// Slot i stands for tier i+1 and is filled by the AmountPrice, MinAmount and
				// AmountPricesByDealer properties.
				Capacity = maxCount;
				
				for (int i = 0; i < maxCount; i++)
					Add(null);
				
			}
			

			/// <summary>
			/// Applies the four imported quantity tiers to AmountEndPrices. Slot i maps to the i-th
			/// stored tier price, ordered by MinAmount. It runs in three passes: trim trailing
			/// emptied tiers, optionally overwrite values from the A–D price lists, then write or
			/// validate each slot in order.
			/// </summary>
			public void UpdateCollection(Product product)
			{
			
				// Reading AmountEndPrices here creates it if the product never read it, so the
				// save right after this call includes the tiers.
				PriceCollection endPrices = product.AmountEndPrices;
			
				// Start from the last index that exists both in this list and in the stored
				// prices. With 4 slots and 2 stored prices, the trim pass looks only at indexes 1
				// and 0.
				int count = Math.Min(this.Count - 1, endPrices.Count - 1);
				// Walk backwards so only a trailing run of emptied tiers is removed. The first
				// slot that still has data, or was never touched, ends the trim.
				for (int i = count; i >= 0; i--)
				{
					if (this[i] != null)
					{
						if (this[i].IsEmpty)
						{
							// The stored price of the emptied tier is removed and the slot is
							// cleared, so the write pass skips it.
							if (i < endPrices.Count)
								endPrices.Remove(i);
							// Example: slots 2 and 3 emptied, slot 1 with data and four stored
							// tiers: stored tiers 4 and 3 are removed in that order, then the loop
							// stops at slot 1.
							this[i] = null;
						}
						else
						{
							break;
						}
					}
					else // таки одна из ценовых групп остается свойственным для данного продукта
					{
						break;
					}
				}
				// In dealer mode, Value and ValueWithVat of every touched slot are replaced by
				// price list A, B, C or D in slot order. MinAmount is kept from the import.
				if (ByDealerPrices)
				{
					// Only slots touched by the import are overwritten; untouched slots stay null
					// and are skipped by the write pass too.
					for (int i = 0; i < this.Count; i++)
					{
						if (this[i] != null)
						{
							switch (i)
							{
								case 0	:
									this[i].Value = product.PriceA;
									this[i].ValueWithVat = product.PriceAWithVat;
									break;
								case 1	:
									this[i].Value = product.PriceB;
									this[i].ValueWithVat = product.PriceBWithVat;
									break;
								case 2	:
									this[i].Value = product.PriceC;
									this[i].ValueWithVat = product.PriceCWithVat;
									break;
								case 3	:
									this[i].Value = product.PriceD;
									this[i].ValueWithVat = product.PriceDWithVat;
									break;
							}
						}
					}
				}

				// Write pass in slot order, so a tier appended at index Count raises Count before
				// the next slot is checked.
				for (int i = 0; i < this.Count; i++)
				{
					if (this[i] != null)
					{
						// Tiers must be contiguous. Slot i may append at most one tier after the
						// stored ones. With 1 stored price, slot 1 may be added, but slot 2
						// throws.
						if (i > endPrices.Count)
						{
							throw new EAmountPriceMissing(
								string.Format("Nelze zadat AmountPrice{0}, chybi-li AmountPrice{1}", i + 1, i));
						}
						if (this[i].IsValid)
						{
							Price endPrice = null;
							// An index equal to the stored count appends a new tier in the active
							// currency and the import end price list.
							if (i == endPrices.Count)
							{
								endPrice = product.AddNewAmountPrice(
									product._BusinessCore.PriceModule.ActiveCurrency,
									product._BusinessCore.ImportEndPriceList, this[i].MinAmount);
							}
							else
							{
								endPrice = endPrices[i];
								// The tier's MinAmount is part of the stored price's identity. A
								// changed amount replaces the price at the same position instead
								// of editing it.
								if (endPrice.MinAmount != this[i].MinAmount)
								{
									endPrices.Remove(i);
									endPrice = new Price(product._BusinessCore,
										product,
										product._BusinessCore.PriceModule.ActiveCurrency,
										product._BusinessCore.ImportEndPriceList,
										this[i].MinAmount, true);
									endPrices.Insert(endPrice, i);
								}
							}
							// Both values are copied as staged, so a tier written with Value only
							// passes the null marker to ValueWithVat.
							endPrice.Value = this[i].Value;
							endPrice.ValueWithVat = this[i].ValueWithVat;
						}
						else
						{
							// A slot with a value but no positive MinAmount is rejected.
							if (!this[i].IsEmpty && this[i].IsAmountMissing)
							{
								throw new EAmountPriceInvalid(
									string.Format("AmountPrice{0}: Chybi minimalni mnozstvi", i + 1));
							}
							else if (this[i].IsEmpty)
							{
								// Defaults to Count when no later tier is found.
								int nonEmpty = this.Count;
								// Looks for the next tier that still matters: a later staged slot
								// with data, or an untouched slot that still has a stored price.
								// Example: slot 1 emptied while slot 2 has data throws, naming 1
								// and 2.
								for (int j = i + 1; j < this.Count; j++)
								{
									if (this[j] != null)
									{
										if (!this[j].IsEmpty)
										{
											nonEmpty = j;
											break;
										}
									}
									else
									{
										if (j < endPrices.Count)
										{
											nonEmpty = j;
											break;
										}
									}
								}
								throw new EAmountPriceMissing(
									string.Format("Nelze odstranit AmountPrice{0}, je-li zadano AmountPrice{1}.", i, nonEmpty));
							}
						}
					}
				}
				
			}
		}

		#endregion
	}
}
