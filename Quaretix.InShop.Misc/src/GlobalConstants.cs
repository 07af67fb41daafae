/*
 * Holds the shared string keys and literal values the shop's layers use to name application-level
 * objects, per-session values, page-cache entries, configuration sections and keys, and folder and
 * template paths, plus one enumeration of template positions. Nothing here runs or keeps state;
 * other code reads these members so that the place storing an item and the place fetching it agree
 * on one name. Because every member is const, its value is copied into each assembly that uses it
 * at build time, so a changed value reaches other assemblies only after they are rebuilt.
 */
using System;

namespace Quaretix.InShop.Misc
{
	/// <summary>
	/// The class is not static, so it can still be instantiated or inherited, but no member needs
	/// an instance; the consts and the nested enum are reached through the type name, as in
	/// GlobalConstants.TemplatePosition.
	/// </summary>
	public class GlobalConstants
	{
		//**********************************************************
		// Application string constants
		//**********************************************************

		public const string APPLICATION_STRING_CACHE_MANAGER = @"objectCacheManager";
		/// <summary>
		/// Each APPLICATION_STRING value is the key text for one application-level object; changing
		/// a value breaks any lookup of an entry stored under the old text, while renaming only the
		/// constant affects nothing but the source that refers to it.
		/// </summary>
		public const string APPLICATION_STRING_BL_CONFIG = @"objectBLConfig";
		public const string APPLICATION_STRING_DBENGINE = @"objectDatabaseEngine";
		public const string APPLICATION_STRING_LOG_OBJECT = @"objectLogObject";
		public const string APPLICATION_STRING_CONFIG_MANAGER = @"objectConfigManager";
		public const string APPLICATION_STRING_CONFIG_SHOP_MANAGER = @"objectShopManager";
		public const string APPLICATION_STRING_PERFORMANCE_COUNTER_PROVIDER = @"objectPerformanceCounterProvider";
		public const string APPLICATION_STRING_MODULE_CONTAINER = @"objectInShopModuleContainer";

		//**********************************************************
		// Session object constants
		//**********************************************************

		// Core
		public const string SESSION_BUSINESSCORE_SESSION = @"BusinessCore.Session";
		/// <summary>
		/// Session keys are plain text, and their dotted prefixes give no structure to whatever
		/// store holds them; two constants with equal text would address the same slot, so a new
		/// key must not reuse an existing value.
		/// </summary>
		public const string SESSION_BUSINESSCORE_SESSION_ID = @"BusinessCore.Session.IDSession";
		public const string SESSION_BUSINESSCORE_ACCOUNT_ID = @"BusinessCore.Session.IDAccount";

		public const string SESSION_LOGIN_USERNAME = @"FrontEnd.Login.UserName";
		public const string SESSION_LOGIN_PASSWORD = @"FrontEnd.Login.Password";
		public const string SESSION_ERROR_LIST = @"FrontEnd.ErrorList";
		public const string SESSION_PRODUCTLIST_DISPLAY_TYPE = @"Products.Display.Type";

		/// <summary>
		/// PAGE_IDENTIFIER members are the identifying values themselves rather than storage keys,
		/// written in lowercase with underscores unlike the session keys around them.
		/// </summary>
		public const string PAGE_IDENTIFIER_PRODUCTLIST_PRICELIST = @"productlist_pricelist";
		public const string PAGE_IDENTIFIER_PRODUCTLIST_CATALOGUE = @"productlist_catalogue";
		public const string PAGE_IDENTIFIER_WELCOMEPAGE = @"welcome";
		public const string PAGE_IDENTIFIER_STATICPAGE = @"staticpage";
		public const string PAGE_IDENTIFIER_STATISTICS = @"statistics";
		// Profile
		public const string SESSION_ACTUAL_PROFILE_ID = @"LayoutModule.Profile.IDProfile";

		// Level
		public const string SESSION_ROOT_LEVEL_ID = @"BusinessLayer.RootLevel.IDLevel";
		public const string SESSION_ACTUAL_LEVEL_ID = @"BusinessLayer.Level.IDLevel";
		public const string SESSION_DEFAULT_LEVEL_ID = @"BusinessLayer.DefaultLevel.IDLevel";
		public const string SESSION_DEFAULT_LEVEL_ID_FOR_DOMAIN = @"Domain.DefaultLevel.IDLevel";
		public const string SESSION_PRODUCTLIST_LEVEL_ID = @"ProductList.Level.IDLevel";
		public const string SESSION_ACTUAL_DEPARTMENT_ID = @"BusinessLayer.Level.Department.IDLevel";
		public const string SESSION_ACTUAL_CATEGORIZATION_ID = @"BusinessLayer.Level.Categorization.IDLevel";
		// Product
		public const string SESSION_ACTUAL_PRODUCT_ID = @"BusinessLayer.Product.IDProduct"; //actual collection item
		public const string SESSION_VISITED_LEVELS = @"VisitedLevelsTable";

		//Page cache constants
		public const string PAGECACHE_ACTUAL_DETAILEDPRODUCT = @"ActualDetailedProduct";
		/// <summary>
		/// The PAGECACHE keys are single unprefixed words, unlike the dotted session keys, so they
		/// stay apart from other keys only as long as no other key uses the same word in the same
		/// store.
		/// </summary>
		public const string PAGECACHE_ACTUAL_SELECTEDPRODUCT = @"ActualSelectedProduct";
		public const string PAGECACHE_CURRENT_PRODUCT_ITEM = @"CurrentProductItem";
		public const string PAGECACHE_CURRENTCONTROL = @"CurrentControl";

		// Manufacturer
		public const string SESSION_ACTUAL_MANUFACTURER_ID = @"BusinessLayer.Manufacturer.IDManufacturer";
		public const string SESSION_ACTUAL_SUPPLIER_ID = @"BusinessLayer.Supplier.IDSupplier";
		// Language
		public const string SESSION_ACTUAL_LANGUAGE_ID = @"BusinessCore.ActiveLanguage.IDLanguage";
		// Currency
		public const string SESSION_ACTUAL_CURRENCY_ID = @"BusinessLayer.Currency.IDCurrency";
		// Skin
		public const string SESSION_LAST_SKIN_ID = @"Skin.IDSkin";
		public const string SESSION_SKINS_TABLE = @"SkinsTable";
		// PageIdentifier
		public const string SESSION_LAST_PAGEIDENTIFIER = @"LastPageIdentifier";

		public const string SESSION_COUNTITEMSONPAGE = @"CountItemsOnPage";
		public const string SESSION_ACTUAL_PAGEIDENTIFIER = @"ActualPageIdentifier";
		public const string SESSION_ACTUAL_TEMPLATESET_DIRECTORY = @"TemplateSet.Directory";
		public const string SESSION_ACTUAL_TEMPLATESET_ID = @"TemplateSet.ID";
		public const string SESSION_COLLECTION_ITEMINDEX = @"Collection.RecNo";
		/// <summary>
		/// PageIndex, PageCount and PageSize are short generic names; the product-list and
		/// product-detail indexes below have their own distinct keys, so values stored under those
		/// never overwrite the one under PageIndex.
		/// </summary>
		public const string SESSION_COLLECTION_PAGEINDEX = @"PageIndex";
		public const string SESSION_COLLECTION_PAGECOUNT = @"PageCount";
		public const string SESSION_COLLECTION_PAGESIZE = @"PageSize";
		public const string SESSION_COLLECTION_PARENT_ACTION_STRING = @"ParentCollectionActionString";
		public const string SESSION_SEARCH_PHRASE = @"SearchPhrase";

		public const string SESSION_ACTUAL_PRODUCTLIST_PAGEINDEX = @"ProductListPageIndex";
		public const string SESSION_ACTUAL_PRODUCTDETAIL_PAGEINDEX = @"ProductDetailPageIndex";

		//**********************************************************
		// Internal login constants
		//**********************************************************

		public const string LOGIN_GUEST_USERNAME = @"Guest";
		public const string LOGIN_GUEST_PASSWORD = @"guest";
		public const string SERVER_NEST_ID = @"Server";

		//**********************************************************
		// Filtering Constants
		//**********************************************************
		public const string SESSION_FULL_TIME_FILTERS = @"FullTimeFilters";
		/// <summary>
		/// Each filter kind has its own session key, so full-time, applied and search filters are
		/// stored and fetched separately rather than in one shared entry.
		/// </summary>
		public const string SESSION_APPLIED_FILTERS = @"AppliedFilters";
		public const string SESSION_SEARCH_FILTERS = @"SearchFilters";
		public const string SESSION_CURRENT_ACTION = @"CurrentAction";
		public const string SESSION_NEXT_ACTION = @"NextAction";
		public const string SESSION_ISLOCALHOST = @"IsLocalHost";
		public const string SESSION_LAST_MAINBAR = @"LastMainBar";

		//**********************************************************
		// Config file constants
		//**********************************************************

		// SECTION DEFINITIONS
		public const string CONFIG_FILE_SECTION_SHOP_DATABASE_LAYER = @"Shop.DatabaseLayer";
		/// <summary>
		/// Section names all carry the Shop. prefix, while the key names that follow are plain
		/// words with no section part, so which section a key is read from is decided by the code
		/// that reads it.
		/// </summary>
		public const string CONFIG_FILE_SECTION_SHOP_MONITORING = @"Shop.Monitoring";
		public const string CONFIG_FILE_SECTION_SHOP_CACHE = @"Shop.Cache";
		public const string CONFIG_FILE_SECTION_SHOP_INFO = @"Shop.Info";
		public const string CONFIG_FILE_SECTION_SHOP_MODULES = @"Shop.Modules";
		public const string CONFIG_FILE_SECTION_SHOP_INPUTVALIDATION = @"Shop.InputValidation";

		// KEY DEFINITIONS
		public const string CONFIG_FILE_KEY_SQL_CONNECTION_STRING = @"SqlConnectionString";
		public const string CONFIG_FILE_KEY_LOG_MESSAGE_PRIORITY = @"LogMessagePriority";
		public const string CONFIG_FILE_KEY_ENABLE_PERFORMANCE_COUNTERS = @"EnablePerformanceCounters";
		public const string CONFIG_FILE_KEY_ENABLE_WMI_EVENTS = @"EnableWMIEvents";
		public const string CONFIG_FILE_KEY_MINIMAL_MESSAGE_PRIORITY = @"MinimalMessagePriority";
		public const string CONFIG_FILE_KEY_MINIMAL_SQL_MESSAGE_PRIORITY = @"MinimalSQLMessagePriority";
		public const string CONFIG_FILE_KEY_MINIMAL_WMI_MESSAGE_PRIORITY = @"MinimalWMIMessagePriority";

		/// <summary>
		/// Cache keys are names only; nothing here sets their types, defaults or allowed ranges,
		/// which are left to the code that parses the values.
		/// </summary>
		public const string CONFIG_FILE_KEY_CACHE_DIRECTORY = @"CacheDirectory";
		public const string CONFIG_FILE_KEY_MEMORY_CACHE_CAPACITY = @"MemoryCacheCapacity";
		public const string CONFIG_FILE_KEY_DISK_CACHE_CAPACITY = @"DiskCacheCapacity";
		public const string CONFIG_FILE_KEY_REMOVE_UNSAVED_COLLECTION = @"RemoveUnsavedCollection";
		public const string CONFIG_FILE_KEY_CACHE_RANDOM_COLLECTION = @"CacheRandomCollection";
		public const string CONFIG_FILE_KEY_COLLECTION_SAVE_USEDQUERY = @"CollectionSaveUsedQuery";
		public const string CONFIG_FILE_KEY_MEMORY_CACHE_REMOVE_FACTOR = @"MemoryCacheRemoveFactor";
		public const string CONFIG_FILE_KEY_DISK_CACHE_REMOVE_FACTOR = @"DiskCacheRemoveFactor";
		public const string CONFIG_FILE_KEY_CACHE_PRIORITY_WEIGHT = @"CachePriorityWeight";
		public const string CONFIG_FILE_KEY_CACHE_USAGE_WEIGHT = @"CacheUsageWeight";
		public const string CONFIG_FILE_KEY_ENABLE_SHADOW_COPY = @"EnableShadowCopy";
		public const string CONFIG_FILE_KEY_SHOPNAME = @"ShopName";
		public const string CONFIG_FILE_KEY_MODULES_FOLDER = @"ModulesFolder";

		public const string MODULE_MANAGER_INSHOP_MODULE_INTERFACE_FILENAME = @"InShopModuleInterface.dll";

		public const string CONFIG_PATH = @"ConfigPath";
		public const string OFFLINE_CONFIG_PATH = @"OfflineConfigPath";

		/// <summary>
		/// CONFIG_FILENAME repeats this folder with config.xml appended instead of being built from
		/// it, so moving the config folder means changing both values; the backslashes are literal
		/// in these verbatim strings and form Windows-style relative paths.
		/// </summary>
		public const string CONFIG_PATH_COMPLEMENT = @"bin\config\";
		public const string CONFIG_FILENAME = @"bin\config\config.xml";
		public const string XML_IDENTITY_TAG_BUSINESSOBJECT = @"identity";
		public const string TAG_INCLUDEBUTTON_PREFIX = @"btn";

		/// <summary>
		/// Values starting with ~/ are application-root-relative in ASP.NET notation and must be
		/// resolved before use as file paths; bare names below, such as emails or products, carry
		/// no root and need a base folder joined in front.
		/// </summary>
		public const string PATH_SCHEMA = @"~/layout/schemata";
		public const string PATH_TEMPLATE = @"~/layout/templates";
		public const string PATH_PAGES = @"~/layout/pages";
		/// <summary>
		/// A composite format string with two placeholders, so it must go through String.Format
		/// with two arguments; for example String.Format(PATH_PRECOMPILED, 3, 1) gives
		/// ~/precompiled/prof_3_lang_1.
		/// </summary>
		public const string PATH_PRECOMPILED = @"~/precompiled/prof_{0}_lang_{1}";

		public const string PATH_EMAIL = @"emails";
		public const string PATH_IMAGE = @"images";
		public const string PATH_SCRIPT = @"scripts";

		public const string PATH_CATALOGUE = @"~/catalogue";

		public const string PATH_PRODUCT = @"products";
		public const string PATH_LEVEL = @"levels";
		public const string PATH_MANUFACTURER = @"manufacturers";

		public const string PATH_LOGO = @"logo";
		public const string PATH_THUMB = @"thumbs";
		public const string PATH_PICTURE = @"pictures";
		public const string PATH_BANNER = @"banners";

		public const string PATH_FILES = @"files";

		public const string PATH_FLAGS = @"~/layout/img/flags";
		public const string PATH_DEFAULTFLAGS = @"~/images/flags";

		/// <summary>
		/// Template names are ASP.NET user-control file names without a folder, so a directory has
		/// to be joined in front before they can be loaded.
		/// </summary>
		public const string TEMPLATE_PRICELIST = @"pricelist.ascx";
		public const string TEMPLATE_CATALOGUE = @"catalogue.ascx";
		public const string TEMPLATE_WELCOMEPAGE = @"main.ascx";
		public const string TEMPLATE_LEVELSTARTPAGE = @"levelstartpage.ascx";

		public const string CACHE_CONFIGVALUES = @"ConfigValues";
		/// <summary>
		/// This starts with a plain slash rather than ~/, so it is not relative to the application
		/// root the way the layout and catalogue paths are.
		/// </summary>
		public const string FORM_ATTACHMENTS_DIR = @"/inshop_data/userfiles";
		/// <summary>
		/// Being a const bool, the true value is fixed at build time in every assembly that reads
		/// it, so turning watermarking off this way needs a rebuild of those assemblies rather than
		/// a configuration change.
		/// </summary>
		public const bool AUTOWATERMARKING_ENABLED = true;
		public const string APPLICATION_STRING_WATERMARKING_SETTINGS = @"AllWatermarkingSettings";

		public enum TemplatePosition
		{
			/// <summary>
			/// Numbering starts at 1, so the default value of a TemplatePosition field, 0, matches
			/// no named member; NONE is the explicit value 1, not that default.
			/// </summary>
			NONE = 1,
			LAYOUT = 2,
			HEADER = 3,
			LEFTBAR = 4,
			MAINBAR = 5,
			RIGHTBAR = 6,
			FOOTER = 7,
			LOGINBAR = 8,
			SHOPPINGCARTBAR = 9,
			NAVIGATIONBAR = 10,
			SELECTBAR = 11,
			GROUPBAR = 12,
			/// <summary>
			/// Every member has an explicit number, so reordering the lines keeps all values, while
			/// renumbering changes what any integer converted to or from this enum maps to.
			/// </summary>
			EMAIL = 13
		}
	}
}
