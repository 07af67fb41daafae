using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Catalogue;

namespace Quaretix.InShop.MicroCore
{
	/// <summary>
	/// Obsahuje moduly a submoduly nadstavby které pracují se strukturou katalogy --> skupiny-->produkty
	/// </summary>
	public class CatalogueModule : BaseModule
	{

		/// <summary>
		/// Obsluha produktů
		/// </summary>
		private ProductsModule _Products;

		/// <summary>
		/// Obsluha skladu
		/// </summary>
		private StoreroomModule _Storeroom;

		/// <summary>
		/// URL odkazy
		/// </summary>
		private URLReferenceModule _URLReference;

		/// <summary>
		/// Vazební tabulka URL odkazy
		/// </summary>
		private URLReferenceHolderModule _URLReferenceHolder;

		/// <summary>
		/// Obsluha uzlů katalogu produktů
		/// </summary>
		private LevelsModule _Levels;

		/// <summary>
		/// Obsluha cen produktů v rámci ceníků
		/// </summary>
		private PricesModule _Prices;

		/// <summary>
		/// Obsluha vlastností produktů
		/// </summary>
		private PropertiesModule _Properties;

		/// <summary>
		/// Obsluha výrobce
		/// </summary>
		private ManufacturerModule _Manufacturer;

		#region Read-Only Submoduls

		/// <summary>
		/// Basic product information services
		/// </summary>
		public ProductsModule Products
		{
			// The submodule is created on first access and shares this module's _MicroCore. Later
			// reads return the same instance.
			get
			{
				if (_Products == null) _Products = new ProductsModule(this._MicroCore);
				return _Products;
			}
		}

		/// <summary>
		/// Storeroom handling
		/// </summary>
		public StoreroomModule Storeroom
		{
			get
			{
				// The same lazy pattern applies to each property below.
				if (_Storeroom == null) _Storeroom = new StoreroomModule(this._MicroCore);
				return _Storeroom;
			}
		}

		/// <summary>
		/// URL reference handling
		/// </summary>
		public URLReferenceModule URLReference
		{
			get
			{
				if (_URLReference == null) _URLReference = new URLReferenceModule(this._MicroCore);
				return _URLReference;
			}
		}

		/// <summary>
		/// Relation table handling
		/// </summary>
		public URLReferenceHolderModule URLReferenceHolder
		{
			get
			{
				if (_URLReferenceHolder == null) _URLReferenceHolder = new URLReferenceHolderModule(this._MicroCore);
				return _URLReferenceHolder;
			}
		}

		/// <summary>
		/// Catalogue levels services
		/// </summary>
		public LevelsModule Levels
		{
			get
			{
				if (_Levels == null) _Levels = new LevelsModule(this._MicroCore);
				return _Levels;
			}
		}

		/// <summary>
		/// Product prices services
		/// </summary>
		public PricesModule Prices
		{
			get
			{
				if (_Prices == null) _Prices = new PricesModule(this._MicroCore);
				return _Prices;
			}
		}

		/// <summary>
		/// Product properties services
		/// </summary>
		public PropertiesModule Properties
		{
			get
			{
				if (_Properties == null) _Properties = new PropertiesModule(this._MicroCore);
				return _Properties;
			}
		}

		/// <summary>
		/// Manufacturer services
		/// </summary>
		public ManufacturerModule Manufacturer
		{
			get
			{
				if (_Manufacturer == null) _Manufacturer = new ManufacturerModule(this._MicroCore);
				return _Manufacturer;
			}
		}

		#endregion


		/// <summary>
		/// Konstruktor
		/// </summary>
		public CatalogueModule(MicroCoreModule inMicroCoreModule)
			: base(inMicroCoreModule)
		{
		}

		/// <summary>
		/// Release of all the submoduls
		/// </summary>
		public void ReleaseSubModuls()
		{
			// This drops every cached submodule. The next property access builds a fresh instance,
			// so state held by the old one is not carried over.
			if (_Products != null)
				_Products = null;
			if (_Storeroom != null)
				_Storeroom = null;
			if (_URLReference != null)
				_URLReference = null;
			if (_URLReferenceHolder != null)
				_URLReferenceHolder = null;
			if (_Levels != null)
				_Levels = null;
			if (_Prices != null)
				_Prices = null;
			if (_Properties != null)
				_Properties = null;
			if (_Manufacturer != null)
				_Manufacturer = null;
		}
	}
}
