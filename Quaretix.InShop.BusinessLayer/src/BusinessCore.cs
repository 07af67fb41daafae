/*
 * BusinessCore is the per-user working context of the business layer. The constructors store the
 * database engine, log module, cache and config table, load or accept the business configuration,
 * and then connect a MicroCoreModule over the same resources. Login or ConnectSession must come
 * next, because UserSession throws when no session exists, and rights checks, nest-scoped lookups
 * and message logging all go through it. Most other members are factories that build business
 * objects and collections by passing this core to their constructors. Others keep lazily built
 * state on the instance, such as settings, price lists, the level root, external-ID tables and the
 * shared CollectionStore. Exchange mode collects changed objects and writes them out in
 * WriteChangeObjects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Specialized;

using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;

using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;


using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Misc.Xml;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Every business object and collection built here receives this instance, so they all share
    /// its session, active language, profile, caches and flags. Callers replace the state through
    /// setters or Release/Clear methods.
    /// </summary>
    public class BusinessCore
    {
        /// <summary>
        /// GetAnonymousAccount loads the account by this user name, and GenerateOrderingQByPrice
        /// relies on that account for its price and discount steps.
        /// </summary>
        private const String ANONYMOUS_USER = "GUEST";
        #region AfterChangeObjectHandler

        // for instance: yellow tape on IS objects
        internal void CallAfterChangeObject(int Key, EnumSaveState actionState, Type objectType, Int32? ParentID)
        {
            if (bl != null)
                bl(Key, actionState, objectType, ParentID);
        }

        /// <summary>
        /// Backing multicast delegate for AfterChangeObject. The add and remove accessors change
        /// it, and CallAfterChangeObject invokes it.
        /// </summary>
        private ISObjectBase.AfterSaveHandler bl;

        /// <summary>
        /// The accessors are written out by hand, so subscribing and unsubscribing update the
        /// backing field with a compare-and-swap loop rather than a lock.
        /// </summary>
        public event ISObjectBase.AfterSaveHandler AfterChangeObject
        {
            add
            {
                // The accessor takes a snapshot, combines the new handler into it and publishes
                // the result only if the field still holds the snapshot. If another thread changed
                // the field in between, CompareExchange returns that newer value and the loop
                // combines again. For example, two threads adding A and B at once both end up in
                // the list.
                ISObjectBase.AfterSaveHandler _handler = this.bl;
                ISObjectBase.AfterSaveHandler _obj;
                do
                {
                    _obj = _handler;
                    ISObjectBase.AfterSaveHandler _value = (ISObjectBase.AfterSaveHandler)Delegate.Combine(_obj, value);
                    _handler = System.Threading.Interlocked.CompareExchange(ref this.bl, _value, _obj);

                }
                while (_handler != _obj);
            }
            remove
            {

                // Removal uses the same retry loop. Removing a handler that was never added leaves
                // the delegate unchanged, and removing the last one sets the field to null, so
                // CallAfterChangeObject then does nothing.
                ISObjectBase.AfterSaveHandler _handler = this.bl;
                ISObjectBase.AfterSaveHandler _obj;
                do
                {
                    _obj = _handler;
                    ISObjectBase.AfterSaveHandler _value = (ISObjectBase.AfterSaveHandler)Delegate.Remove(_obj, value);
                    _handler = System.Threading.Interlocked.CompareExchange(ref this.bl, _value, _obj);

                }
                while (_handler != _obj);
            }
        }
        #endregion

        /// <summary>
        /// The constructor sets this value, either through ReadConfig or from the caller.
        /// RefreshConfiguration can replace it later. Lookups into its BusinessObjects and
        /// Collections tables use upper-cased keys throughout this class.
        /// </summary>
        public BusinessLayerConfig Config
        {
            get
            {
                return _Config;
            }
        }

        /// <summary>
        /// Read by GetDefaultLangForProfileFromDB, GetEnabledLangs and the Import*PriceList
        /// properties. Changing it does not reset price lists or languages that were already
        /// cached.
        /// </summary>
        public ISObjectBase ActiveProfile
        {
            get
            {
                return _ActiveProfile;
            }
            set
            {
                _ActiveProfile = value;
            }
        }

        public ISObjectBase ActiveSkin
        {
            get
            {
                return _ActiveSkin;
            }
            set
            {
                _ActiveSkin = value;
            }
        }

        /// <summary>
        /// GetStringTableForProperty dereferences this in its procedure path, so it must be set
        /// there. GetLevelRoot passes true to Level only when it is set on the first call.
        /// </summary>
        public Language ActiveLanguage
        {
            get
            {
                return _ActiveLanguage;
            }
            set
            {
                _ActiveLanguage = value;
            }
        }

        /// <summary>
        /// DeliveryTimeSettings checks for a null cache. ReadConfig and GetDefaultLanguageID
        /// dereference it directly, so it must be non-null when those run.
        /// </summary>
        public CacheManager Cache
        {
            get
            {
                return _Cache;
            }
            set
            {
                _Cache = value;
            }
        }

        public DBEngine DBEngineMod
        {
            get
            {
                return _DBEngine;
            }
        }

        public IInShopCryptoProvider CryptoProvider
        {
            get
            {
                return _CryptoProvider;
            }
            set
            {
                _CryptoProvider = value;
            }
        }

        public bool BuiltImportMode
        {
            get
            {
                return _BuiltImportMode;
            }
            set
            {
                _BuiltImportMode = value;
            }
        }

        /// <summary>
        /// Returns the external ID stored for a property value of a business type, or an empty
        /// string when the value is unknown. The type and property names are lower-cased and joined
        /// with an underscore, so ("Product", "Code") becomes the key "product_code". The table for
        /// a key is loaded once through GetStringTableForProperty and reused for later calls.
        /// </summary>
        public String GetExternalIDByProperty(String myType, String Property, object Value)
        {
            String result = String.Empty;
            // The outer table is created on first use and is never cleared in this class, so
            // loaded tables live as long as this core.
            if (_CacheExternalIDS == null)
                _CacheExternalIDS = new Hashtable();
            String key = myType.ToLower() + "_" + Property.ToLower();
            StringDictionary table;
            if (!_CacheExternalIDS.ContainsKey(key))
            {
                table = GetStringTableForProperty(myType, Property);
                _CacheExternalIDS.Add(key, table);
            }
            // Read back from the hashtable on both paths, so the table just added and a table
            // loaded earlier are handled the same way.
            table = _CacheExternalIDS[key] as StringDictionary;
            // The value is turned into text with XmlFormatter, the same formatter
            // AddExternaIDByProperty uses. That keeps lookups and additions keyed alike.
            // StringDictionary keys are case-insensitive.
            String formattedValue = XmlFormatter.Format(Value);
            if (table.ContainsKey(formattedValue))
                result = table[formattedValue];
            return result;
        }

        /// <summary>
        /// Records a new value-to-external-ID pair in the cached table so later
        /// GetExternalIDByProperty calls find it without reloading. It first makes sure the table
        /// for the type and property is loaded, so the entry lands in the same table lookups use.
        /// StringDictionary.Add throws if the formatted value is already present.
        /// </summary>
        public void AddExternaIDByProperty(String myType, String Property, object Value, String extid)
        {
            if (_CacheExternalIDS == null)
                _CacheExternalIDS = new Hashtable();
            String key = myType.ToLower() + "_" + Property.ToLower();
            StringDictionary table;
            if (!_CacheExternalIDS.ContainsKey(key))
            {
                table = GetStringTableForProperty(myType, Property);
                _CacheExternalIDS.Add(key, table);
            }
            table = _CacheExternalIDS[key] as StringDictionary;
            String formattedValue = XmlFormatter.Format(Value);
            table.Add(formattedValue, extid);
        }

        /// <summary>
        /// Builds the value-to-external-ID table for one property of a configured business type.
        /// Without a READEXTIDBYPROP procedure, the property must map to a column and the default
        /// loader reads the type's SQL table. With the procedure, a plain property picks a column
        /// name, and a dotted property resolves the parent's type and the procedure's table prefix.
        /// </summary>
        public StringDictionary GetStringTableForProperty(String myType, String Property)
        {
            StringDictionary table = null;
            // Configs are keyed by the upper-cased type name. A type without a config gives a null
            // cfg, and the next line then fails.
            BusinessObjectConfig cfg = (BusinessObjectConfig)Config.BusinessObjects[myType.ToUpper()];
            MappedColumn column;
            SimpleProcedure proc = cfg.FindProcedureByType("READEXTIDBYPROP");
            if (proc == null)
            {
                // The default path accepts only mapped columns and throws EInvalidReferField for
                // anything else.
                column = cfg.FindColumn(Property);
                if (column == null)
                    throw new EInvalidReferField(Property);
                MicroCore.Bases.BaseModule.LoadExtIDByPropDefault(column.Name, cfg.SqlTable, out table);
            }
            else
            {
                // LastIndexOf splits at the final dot. "Maker.Address.City" gives the parent path
                // "Maker.Address" and the leaf "City".
                int dotIndex = Property.LastIndexOf('.');
                if (dotIndex < 0)
                {
                    column = cfg.FindColumn(Property);
                    String columnName = Property;
                    // An unmapped property gets a column name made from a type prefix and the
                    // property name. A String "Name" becomes "strName", an Int32 or Int16 "Count"
                    // becomes "intCount", and a Double "Weight" becomes "numWeight". Any other
                    // type keeps the bare property name.
                    if (column == null)
                    {
                        Assembly ass = Assembly.Load(cfg.Assembly);
                        // The two true arguments make GetType throw when the type is missing and
                        // ignore case.
                        Type objType = ass.GetType(cfg.ItemType, true, true);
                        Type propType = BaseBusinessObject.GetPropertyType(objType, Property);
                        switch (propType.Name.ToLower())
                        {
                            case "string":
                                columnName = "str" + Property;
                                break;
                            case "int32":
                            case "int16":
                                columnName = "int" + Property;
                                break;
                            case "double":
                                columnName = "num" + Property;
                                break;
                        }
                    }
                    else
                        columnName = column.Name;
                    // Only this path checks the loader's result. Anything but FINISHED raises
                    // ESQLError carrying MicroCore's last error and exception.
                    if (MicroCore.Bases.BaseModule.LoadExtIDByProp(columnName, proc.SqlName, ActiveLanguage.IDLanguage, out table) != RESULT_STATE.FINISHED)
                        throw new ESQLError(_MicroCore.LastError, _MicroCore.LastException);
                }
                else
                {
                    // For "Maker.Name", the parent property "Maker" is resolved by reflection to
                    // its CLR type, that type's config is looked up, and "Name" must be a mapped
                    // column there.
                    String parentProperty = Property.Substring(0, dotIndex);
                    Assembly ass = Assembly.Load(cfg.Assembly);
                    Type objType = ass.GetType(cfg.ItemType, true, true);
                    Type parentType = BaseBusinessObject.GetPropertyType(objType, parentProperty);
                    // Configs are keyed by the upper-cased type name, as for the main config.
                    BusinessObjectConfig parentCfg = (BusinessObjectConfig)Config.BusinessObjects[parentType.Name.ToUpper()];
                    column = parentCfg.FindColumn(Property.Substring(dotIndex + 1));
                    if (column == null)
                        throw new EInvalidReferField(Property);
                    String prefix = null;
                    // The first mapped table of the procedure whose Property equals the parent
                    // property exactly (case-sensitive) supplies the prefix.
                    for (int i = 0; i < proc.MappedTables.Count; i++)
                    {
                        if (proc.MappedTables[i].Property == parentProperty)
                        {
                            prefix = proc.MappedTables[i].Prefix;
                            break;
                        }
                    }
                    if (prefix != null)
                    {
                        // An empty prefix keeps the bare column name. Otherwise prefix "m" and
                        // column "strName" give "m.strName".
                        String columnName = prefix == String.Empty ? column.Name : prefix + "." + column.Name;
                        // Unlike the plain-property path, the loader's result is not checked here,
                        // so the method returns whatever the loader put in the out table.
                        MicroCore.Bases.BaseModule.LoadExtIDByProp(columnName, proc.SqlName, ActiveLanguage.IDLanguage, out table);
                    }
                    else
                        throw new EInvalidReferField(parentProperty);
                }
            }
            return table;
        }

        /// <summary>
        /// Throws EUserNotLogin until Login or ConnectSession has stored a session. Every member
        /// that reads it inherits that precondition.
        /// </summary>
        public Session UserSession
        {
            get
            {
                if (_Session == null)
                    throw new EUserNotLogin();
                return _Session;
            }
        }

        public bool ForExchange
        {
            get
            {
                return _ForExchange;
            }
            set
            {
                _ForExchange = value;
            }
        }

        /// <summary>
        /// Null until ExchangeID is assigned. Each assignment replaces it with a new empty list.
        /// </summary>
        internal List<ChangeObjectInfo> ChangeObjects
        {
            get
            {
                return _ChangeObjects;
            }
        }

        /// <summary>
        /// Setting an exchange ID also turns on ForExchange and discards any change entries
        /// gathered so far.
        /// </summary>
        public String ExchangeID
        {
            get
            {
                return _ExchangeID;
            }
            set
            {
                _ExchangeID = value;
                _ForExchange = true;
                _ChangeObjects = new List<ChangeObjectInfo>();
            }
        }

        /// <summary>
        /// Writes the collected change entries to the database under the current exchange ID, but
        /// only when a list exists and ServerMode is on. Otherwise the list is kept as it is.
        /// </summary>
        public void WriteChangeObjects()
        {
            if (_ChangeObjects != null && ServerMode)
            {
                for (int i = 0; i < _ChangeObjects.Count; i++)
                {
                    // Only entries marked IsConfirmed are inserted. Unconfirmed ones are dropped
                    // by the Clear below without being written.
                    if (_ChangeObjects[i].IsConfirmed)
                    {
                        SqlParameter[] Parameters = new SqlParameter[5];
                        Parameters[0] = new SqlParameter("@strExternalID", _ChangeObjects[i].ExternalID);
                        Parameters[1] = new SqlParameter("@intVersionID", _ChangeObjects[i].VersionID);
                        Parameters[2] = new SqlParameter("@intISObjectType", _ChangeObjects[i].ISObjectType);
                        Parameters[3] = new SqlParameter("@intPrimaryKey", _ChangeObjects[i].PrimaryKey);
                        Parameters[4] = new SqlParameter("@ExchangeID", _ExchangeID);
                        // Each confirmed entry is one stored-procedure call. If a call throws, the
                        // Clear below is skipped and the list keeps every entry, including those
                        // already written.
                        DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "sp_insert_changeobjects", Parameters);
                    }
                }
                _ChangeObjects.Clear();
            }
        }

        public LogObject LogModule
        {
            get
            {
                return _LogModule;
            }
        }

        public MicroCoreModule MicroCore
        {
            get
            {
                return _MicroCore;
            }
        }


        private Language _ActiveLanguage=null;
        private Quaretix.InShop.Modules.PriceModule.PriceModule _PriceModule = null;
        private OrderNumberConstructor _OrderNumber = null;
        private IInShopCryptoProvider _CryptoProvider=null;
        private ISObjectBase _ActiveProfile =null;
        /// <summary>
        /// Holds the StringDictionary tables keyed by "type_property", as built in
        /// GetExternalIDByProperty.
        /// </summary>
        private Hashtable _CacheExternalIDS = null;
        private DBEngine _DBEngine;
        private CacheManager _Cache;
        private LogObject _LogModule;
        private MicroCoreModule _MicroCore;
        private Session _Session;
        /// <summary>
        /// Must contain a "ConfigPath" string for the first constructor and for
        /// RefreshConfiguration. It is also passed to MicroCoreModule.
        /// </summary>
        private Hashtable _ConfigTable;
        private BusinessLayerConfig _Config;
        private bool _ForExchange = false;
        private ISObjectBase _ActiveSkin;
        
        private bool _BuiltImportMode;
        private String _ExchangeID;
        private List<ChangeObjectInfo> _ChangeObjects=null;
        private XmlFeedSettings _XmlFeedSettings;
        private bool _XmlFeedMode = false;
        private bool _GenerateAutoFriendlyNameDisabled = false;
        /// <summary>
        /// GetRole keeps the customer role here after its first load. No other role is cached.
        /// </summary>
        private Role custRole = null;
        private bool _ImportFromServer;
        private DeliverySetting _DeliverySettings;
        private DeliveryTimeSetting _DeliveryTimeSettings;
        private OrderSetting _OrderSettings;
        /// <summary>
        /// Built by GetLevelRoot and dropped by ReleaseLevelRoot.
        /// </summary>
        private Level _LevelRoot = null;
        private bool _ServerMode;
        private bool _ExchangeAllMode;
        /// <summary>
        /// The Import*PriceList properties fill these price-list fields on first read and keep them
        /// afterwards.
        /// </summary>
        private PriceList _ImportEndPriceList;
        private PriceList _ImportBuyingPriceList;
        private PriceList _ImportRecommendedPriceList;
        private PriceList _ImportPriceListA;
        private PriceList _ImportPriceListB;
        private PriceList _ImportPriceListC;
        private PriceList _ImportPriceListD;
        private String _WebAppDomain;
        private String _TargetWebAppDomain = null;
        private IFriendlyURLManager _FriendlyUrlManager;
        private Tracer _tracer = null;
        private SpecialProductImport _SpecialProductImport;
        private SpecialPriceImportCond _SpecialPriceImportConds;
        private String _DomainForSEO = String.Empty;
        private Level _LevelRootForSEO;
        private DateTime? _dateImportStart;
        
        
        
        
        /// <summary>
        /// Per-core object store used by the AddObjectToContainer, GetObjectFromContainer and
        /// RemoveObjectFromContainer helpers. ClearContainer empties it.
        /// </summary>
        internal BusinessCoreContainer Container = new global::Quaretix.InShop.BusinessLayer.BusinessCoreContainer();
        
        
        /// <summary>
        /// GetObjectFromContainer counts every lookup here and every non-null result in
        /// ContainerHitCount. With 100 lookups and 80 hits the hit ratio is 0.8.
        /// ResetContainerCounter sets both to zero.
        /// </summary>
        public int ContainerGetCount = 0;
        public int ContainerHitCount = 0;

        
        /// <summary>
        /// The collection GetManufacturers returns on every call until ClearManufacturerCache sets
        /// this back to null.
        /// </summary>
        private ManufacturerCollection mc = null;
        
        
        /// <summary>
        /// One changed object recorded during an exchange. WriteChangeObjects sends its four values
        /// together with the exchange ID, and only when IsConfirmed is true.
        /// </summary>
        internal class ChangeObjectInfo
        {
            public String ExternalID;
            public int VersionID;
            public int ISObjectType;
            public int PrimaryKey;
            public bool IsConfirmed = false;
        }
        /// <summary>
        /// Cached by GetDefaultLanguage for the life of this core.
        /// </summary>
        internal Language _DefaultLanguage=null;
        /// <summary>
        /// Zero means not read yet. GetDefaultLanguageID uses this field only while the cache is
        /// disabled.
        /// </summary>
        private int _DefaultLangIDForCacheDisabled=0;
        
        
        

        //nastaveni exportu
        private Quaretix.InShop.BusinessLayer.BusinessConfig.EnumExportMode _ExportMode;
        private bool _ForCurrentLanguageDefault = true;
        
        
        
        /// <summary>
        /// Shared lookup store holding three kinds of entries with distinct keys.
        /// GetCollectionInAllExchangeMode keys collections by the lower-cased full type name.
        /// GetIDsForExternalID keys ID tables by the lower-cased config name. GetExternalsSForIDs
        /// keys external-ID tables by "x_" plus the lower-cased config name. ClearCollectionStore
        /// removes all three kinds at once.
        /// </summary>
        internal System.Collections.Hashtable CollectionStore=null;


        private Hashtable _ReflexeTable = new Hashtable();
        
        /// <summary>
        /// Fields are assigned before ReadConfig because ReadConfig reads the cache field. The
        /// configuration is loaded with caching enabled, and MicroCore is connected last over the
        /// same engine, log, cache and table.
        /// </summary>
        public BusinessCore(DBEngine inDBEngine, LogObject inLogModule, CacheManager inCache, Hashtable configTable)
        {          
            _LogModule = inLogModule;
            _DBEngine = inDBEngine;
            _Cache = inCache;
            _ConfigTable = configTable;
            // The "ConfigPath" entry is cast to String. A missing entry passes null to the loader.
            ReadConfig((String)_ConfigTable["ConfigPath"],true);
            _MicroCore = ConnectMicroCore();

        }

        /// <summary>
        /// Takes an already built configuration, so no file is read and the shared cache is neither
        /// consulted nor filled.
        /// </summary>
        public BusinessCore(DBEngine inDBEngine, LogObject inLogModule, CacheManager inCache, Hashtable configTable, BusinessLayerConfig configObject)
        {
            _LogModule = inLogModule;
            _DBEngine = inDBEngine;
            _Cache = inCache;
            _ConfigTable = configTable;
            _Config = configObject;
            _MicroCore = ConnectMicroCore();
        }

        /// <summary>
        /// Created on first access with this core. ReleasePriceModule drops it, so the next access
        /// builds a fresh module that sees the core's current state.
        /// </summary>
        public Quaretix.InShop.Modules.PriceModule.PriceModule PriceModule
        {
            get
            {
                if (_PriceModule == null)
                    _PriceModule = new global::Quaretix.InShop.Modules.PriceModule.PriceModule(this);
                return _PriceModule;
            }
        }
        
        public void ReleasePriceModule()
        {
            _PriceModule = null;
        }

        public Hashtable ConfigTable
        {
            get
            {
                return _ConfigTable;
            }
        }

        /// <summary>
        /// Built on first access and kept for the life of this core.
        /// </summary>
        public XmlFeedSettings XmlFeedSettings
        {
            get
            {
                if (_XmlFeedSettings == null)
                {
                    _XmlFeedSettings = new XmlFeedSettings(this);
                }
                return _XmlFeedSettings;
            }
        }

        public bool XmlFeedMode
        {
            get
            {
                return _XmlFeedMode;
            }
            set
            {
                _XmlFeedMode = value;
            }
        }

        /// <summary>
        /// A core holds at most one session. A second Login without LogOut throws EUserAlreadyLogin
        /// with the user name in its message.
        /// </summary>
        public Session Login(String inpUserName, String inpPassword)
        {
            if (_Session == null)
            {
                _Session = new Session(inpUserName, inpPassword, this);
                return _Session;
            }
            else
            {
                throw new EUserAlreadyLogin("userName=" + inpUserName);
            }
        }

        /// <summary>
        /// Same one-session rule as the name and password overload, with the session built from an
        /// existing Account.
        /// </summary>
        public Session Login(Account account)
        {
            if (_Session == null)
            {
                _Session = new Session(account, this);
                return _Session;
            }
            else
            {
                throw new EUserAlreadyLogin("userName=" + account.Username);
            }
        }


        public bool ImportFromServer
        {
            get
            {
                return _ImportFromServer;
            }
            set
            {
                _ImportFromServer = value;
            }
        }

        public bool GenerateAutoFriendlyNameDisabled
        {
            get
            {
                return _GenerateAutoFriendlyNameDisabled;
            }
            set
            {
                _GenerateAutoFriendlyNameDisabled = value;
            }
        }

        /// <summary>
        /// Stamps the logout time, marks the session inactive and saves it before forgetting it. If
        /// Save throws, the session stays attached. Calling without a session throws EUserNotLogin.
        /// </summary>
        public void LogOut()
        {
            if (_Session != null)
            {
                _Session.LoggedOut = System.DateTime.Now;
                _Session.Active = false;
                _Session.Save();
                _Session = null;
            }
            else
                throw new EUserNotLogin();
        }

        /// <summary>
        /// Shorthand for the two-argument overload with no inner exception.
        /// </summary>
        public Exception GetExceptionByResult(RESULT_STATE result)
        {
            return GetExceptionByResult(result, null);
        }

        /// <summary>
        /// Maps a MicroCore result code to an exception and returns it without throwing, so callers
        /// write "throw GetExceptionByResult(...)". Only INVALIDPASSWORD wraps the given inner
        /// exception. The SQL and duplicate-external-ID cases use MicroCore's last exception
        /// instead. Any code not listed, FINISHED included, gives a plain Exception.
        /// </summary>
        public Exception GetExceptionByResult(RESULT_STATE result, Exception InnerException)
        {
            Exception BSException = null;

            switch (result)
            {
                case RESULT_STATE.ACCOUNTNOTFOUND:
                    BSException = new EAccountNotFound();
                    break;
                case RESULT_STATE.SQL_QUERY_ERROR:
                    // An ESQLError already recorded by MicroCore is returned as it is instead of
                    // being wrapped a second time.
                    if (_MicroCore.LastException is ESQLError)
                        BSException = _MicroCore.LastException;
                    else
                        BSException = new ESQLError(null, _MicroCore.LastException);
                    break;
                case RESULT_STATE.INVALIDPASSWORD:
                    BSException = new EInvalidPassword(InnerException);
                    break;
                case RESULT_STATE.DISABLEDACCOUNT:
                    BSException = new EDisabledAccount();
                    break;
                case RESULT_STATE.NOTRIGHTS:
                    BSException = new EAccountHasNotRight();
                    break;
                case RESULT_STATE.ACCOUNTALREADYEXIST:
                    BSException = new EAccountAlreadyExists();
                    break;
                case RESULT_STATE.DUPLICATEDOBJECT:
                    BSException = new EObjectAlreadyExists();
                    break;
                case RESULT_STATE.DBITEMNOTEXISTS:
                    BSException = new EdbItmNotExists();
                    break;
                case RESULT_STATE.OLDVERSION:
                    BSException = new EObjectOldVersion();
                    break;
                case RESULT_STATE.DUPLICATEDEXTERNALID:
                    BSException = new EDuplicatedExternalID(null,_MicroCore.LastException);   // value is not filled - it is difficult to determine which External ID which caused problem
                    break;
                case RESULT_STATE.TEMPLATEUSAGETYPENOTFOUND:
                    BSException =new ETemplateUsageTypeNotFound();break;
                default:
                    BSException = new Exception();
                    break;
            }
            return BSException;
        }

        public Account GetAccount(Int32 inpAccountID)
        {
            return new Account(this, inpAccountID);
        }

        public Country GetCountry(Int32 inpCountryID)
        {
            return new Country(this, inpCountryID);
        }

        /// <summary>
        /// Looks the country up by external ID within the current user's nest, so a session is
        /// required. Only EdbItmNotExists turns into null, and other failures propagate.
        /// </summary>
        public Country GetCountryByExternalID(String CountryID)
        {
            try
            {
                return new Country(this,CountryID,UserSession.UserNest.IDNest,true);
            }
            catch (EdbItmNotExists)
            {
                return null;
            }
        }

        public Account CreateAccount()
        {
            return new Account(this);
        }


        /// <summary>
        /// Requires the current account to hold the right to function 14. Without it,
        /// EAccountHasNotRight is thrown and no Firm is built.
        /// </summary>
        public Firm CreateFirm()
        {
            if (UserHasRightToFunctionExecute(14))
                return new Firm(this);
            else
                throw new EAccountHasNotRight();
        }


        /// <summary>
        /// Same guard as CreateFirm, checked against function 10.
        /// </summary>
        public Subject CreateSubject()
        {
            if (UserHasRightToFunctionExecute(10))
                return new Subject(this);
            else
                throw new EAccountHasNotRight();
        }


        /// <summary>
        /// Only the customer role is cached, because GenerateOrderingQByPrice and callers like it
        /// ask for it repeatedly. Every other role is loaded again on each call.
        /// </summary>
        public Role GetRole(EnumRole IDRole)
        {
            if (IDRole == EnumRole.CUSTOMER && custRole != null)
                return custRole;

            Role objRole = new Role(this, IDRole);

            if (IDRole == EnumRole.CUSTOMER)
                custRole = objRole;

            return objRole;
        }

        /// <summary>
        /// Builds the order number constructor from the "ORDERSETTINGS" global section. OrderNumber
        /// calls this on first use, and calling it directly rebuilds the constructor from the
        /// current section.
        /// </summary>
        public void ReadOrdernumberClass()
        {
            GlobalSettSection s=new GlobalSettSection(this,"ORDERSETTINGS");  
            _OrderNumber=new OrderNumberConstructor(s);
        }
        /// <summary>
        /// The firm is loaded before the check against function 15 on its IS object. A refused
        /// check therefore still costs the load and then throws EAccountHasNotRight.
        /// </summary>
        public Firm GetFirm(Int32 IDFirm)
        {
            Firm objFirm = new Firm(this, IDFirm);
            if (CheckRights(15, objFirm.IDISObject))
                return objFirm;
            else
                throw new EAccountHasNotRight();
        }

        public Account GetAnonymousAccount()
        {
            Account objAccount = new Account(this, ANONYMOUS_USER);
            
            return objAccount;
        }

        public Account GetAccount(String UserName)
        {
            return new Account(this, UserName);
        }

        /// <summary>
        /// Loads by external ID with the arguments 1 and true. A missing customer gives null, and
        /// other errors propagate.
        /// </summary>
        public Account GetCustomer(String UniqueID)
        {
            try
            {
                return new Account(this, UniqueID,1,true);
            }
            catch (EdbItmNotExists)
            {
                return null;
            }
        }

        /// <summary>
        /// Provider NONE falls back to the user-name lookup, which does not catch anything. For
        /// other providers, both EdbItmNotExists and EAccountNotFound leave the result null.
        /// </summary>
        public Account GetAccount(String ProviderName, Account.EnumProviderID ProviderID)
        {
            if (ProviderID == Account.EnumProviderID.NONE)
                return GetAccount(ProviderName);
            Account act = null;
            try
            {
                act = new Account(this, ProviderName, (short)ProviderID);
            }
            catch (EdbItmNotExists exists)
            {
            }
            catch (EAccountNotFound nf)
            { }
            return act;
        }

        private void CheckRightsToGetFunction(Int32 IDISobject, Int32 FunctionRead, Int32 FunctionUpdate, Boolean ForUpdate)
        {
            Int32 IDFunction = FunctionRead;

            EnumRightType RightType = EnumRightType.ACCESS;
            if (ForUpdate)
            {
                IDFunction = FunctionUpdate;
                RightType = EnumRightType.WRITE;
            }
        }

        /// <summary>
        /// Same load-then-check pattern as GetFirm, checked against function 16.
        /// </summary>
        public Subject GetSubject(Int32 IDSubject)
        {
            Subject objSubject = new Subject(this, IDSubject);
            if (CheckRights(16, objSubject.IDISObject))
                return objSubject;
            else
                throw new EAccountHasNotRight();
        }

        private MicroCoreModule ConnectMicroCore()
        {
            return new MicroCoreModule(_DBEngine, _LogModule, _Cache, _ConfigTable);
        }

        public Nest GetNest(String NestIdentity)
        {
            try
            {
                return new Nest(this, NestIdentity);
            }
            catch (EdbItmNotExists)
            {
                return null;
            }
        }

        /// <summary>
        /// The nest is saved immediately, so the returned object is already persisted with the
        /// given TextID.
        /// </summary>
        public Nest CreateNest(String NestIdentity)
        {
            Nest newNest = new Nest(this);
            newNest.TextID = NestIdentity;
            newNest.Save();
            return newNest;
        }

        /// <summary>
        /// Reattaches a stored session by ID. An inactive session raises ESessionDeactivated and is
        /// not attached. An already connected core raises ESessionAlreadyConnected before anything
        /// is loaded.
        /// </summary>
        public Session ConnectSession(Int32 SessionID)
        {
            if (_Session == null)
            {
                Session objSession = new Session(this, SessionID);

                if (objSession.Active)
                    _Session = objSession;
                else
                    throw new ESessionDeactivated();
                return objSession;
            }
            else
                throw new ESessionAlreadyConnected();
        }

        /// <summary>
        /// Asks MicroCore whether the current account may run the function, so a session is
        /// required. A result other than FINISHED is converted through GetExceptionByResult and
        /// thrown. Otherwise the flag filled by MicroCore is returned.
        /// </summary>
        public Boolean UserHasRightToFunctionExecute(Int32 Function)
        {
            Boolean hasRight = false;
            RESULT_STATE mcResult = _MicroCore.Users.Rights.RightsChecking.CheckRightsFunctionExecute(UserSession.IDAccount, Function, ref hasRight);
            if (mcResult != RESULT_STATE.FINISHED)
                throw GetExceptionByResult(mcResult);
            return hasRight;
        }

        /// <summary>
        /// Like UserHasRightToFunctionExecute, but the right is checked against one IS object.
        /// </summary>
        internal Boolean CheckRights(Int32 Function, Int32 IDISObject)
        {
            Boolean hasRight = false;
            RESULT_STATE mcResult = _MicroCore.Users.Rights.RightsChecking.CheckRightsFunctionExecuteToISObject(UserSession.IDAccount, Function, IDISObject, ref hasRight);
            if (mcResult != RESULT_STATE.FINISHED)
                throw GetExceptionByResult(mcResult);
            return hasRight;
        }

        public FunctionClass CreateFunctionClass()
        {
            FunctionClass newFuncClass = null;
            newFuncClass = new FunctionClass(this);
            return newFuncClass;
        }

        public FunctionClassCollection GetFunctions()
        {
            FunctionClassCollection AllFuncClass = null;
            AllFuncClass = new FunctionClassCollection(this, "functions");
            return AllFuncClass;
        }
        
        public LanguageCollection GetLanguages()
        {
            LanguageCollection Langs = null;
            Langs = new LanguageCollection(this, "EnabledLanguages");
            return Langs;
        }


        /// <summary>
        /// Supports only accounts, subjects and roles. For roles, the numeric ID is cast to
        /// EnumRole. Subjects pass through GetSubject's rights check, and any other type throws.
        /// </summary>
        public ISObjectBase GetObjectByType(ISObjectTypeEnum type, int ID)
        {
            switch (type)
            {
                case ISObjectTypeEnum.ACCOUNT:
                    return GetAccount(ID);
                case ISObjectTypeEnum.SUBJECT:
                    return GetSubject(ID);
                case ISObjectTypeEnum.ROLE:
                    return GetRole((EnumRole)ID);
                default:
                    throw new Exception("Object Type not supported");
            }
        }

        /// <summary>
        /// Only countries whose IsDisabled value is null pass the filter. Value is assigned
        /// alongside, but the operator decides the test.
        /// </summary>
        public CountryCollection GetEnabledCountries()
        {
            CountryCollection allEnabledCountries = new CountryCollection(this,"EnabledCountries");
            WhereFilterValue filValue=allEnabledCountries.DynamicSql.FilterRoot.AddFilterValue(Config.GetConstraint("IsDisabled"));
            // compare operator is 6 = IS NULL
            filValue.CompareOperator = EnumCompareOperator.ISNULL;
            filValue.Value=1;
            return allEnabledCountries;
        }

        public CountryCollection GetCountries()
        {
            return new CountryCollection(this,"Countries");
        }

        public Country CreateCountry()
        {
            return new Country(this);
        }

        /// <summary>
        /// The collection is forced to the non-exchange query with no export mode, whatever this
        /// core's ForExchange and ExportMode hold.
        /// </summary>
        public CurrencyCollection GetCurrencies()
        {
            CurrencyCollection allEnabledCurrencies = new CurrencyCollection(this,"EnabledCurrencies");
            allEnabledCurrencies.DynamicSql.ForExchange = false;
            allEnabledCurrencies.DynamicSql.ExportMode = EnumExportMode.NONE;
            return allEnabledCurrencies;
        }

        public Currency CreateCurrency()
        {
            return new Currency(this);
        }

        /// <summary>
        /// Swallows every exception and returns null, unlike the code-based overload below, which
        /// catches only EdbItmNotExists.
        /// </summary>
        public Currency GetCurrency(Int32 IDCurrency)
        {
            try
            {
                return new Currency(this, IDCurrency);
            }
            catch 
            {
                return null;
            }
        }

        public PaymentMethod CreatePaymentMethod()
        {
            return new PaymentMethod(this);
        }

        public PaymentMethod GetPaymentMethod(Int32 IDPayment)
        {
            return new PaymentMethod(this, IDPayment);
        }

        public PaymentMethod GetPaymentMethod(String UniqueID)
        {
            try
            {
                return new PaymentMethod(this,UniqueID,1, true);
            }
            catch (EdbItmNotExists)
            {
                return null;
            }
        }

        /// <summary>
        /// With OnlyEnabled, a filter on the PaymentMethodEnabled constraint equal to 1 is added to
        /// the view filter and GetView's result is returned. Without it, the unfiltered collection
        /// itself is returned.
        /// </summary>
        public PaymentMethodCollection GetPayments(Boolean OnlyEnabled)
        {
            PaymentMethodCollection PayMethods;
            PayMethods = new PaymentMethodCollection(this, "Payments");
            if (OnlyEnabled)
            {
                ConstraintDef constraint = PayMethods.BusinessCore.Config.GetConstraint("PaymentMethodEnabled");
                WhereFilterValue filterValue = PayMethods.ViewFilter.FilterRoot.AddFilterValue(constraint);
                filterValue.CompareOperator = EnumCompareOperator.ISEQUAL;
                filterValue.Value = 1; // enabled
                return (PaymentMethodCollection)PayMethods.GetView();
            }
            return PayMethods;
        }

        /// <summary>
        /// Built on first access and kept for this core's lifetime. Changes saved elsewhere are not
        /// picked up until a new core is created.
        /// </summary>
        public DeliverySetting DeliverySettings
        {
            get
            {
                if (_DeliverySettings == null)
                {

                    _DeliverySettings = new DeliverySetting(this);

                }
                return _DeliverySettings;
            }
        }
        /// <summary>
        /// Tries this instance's field first, then the shared cache entry "DeliveryTimeSettings",
        /// and builds a new object only when both are empty. A new object goes back into the cache
        /// with a time twenty minutes ahead, so other cores sharing the cache can reuse it. This
        /// core keeps its own copy regardless.
        /// </summary>
        public DeliveryTimeSetting DeliveryTimeSettings
        {
            get
            {
                if (_DeliveryTimeSettings == null)
                {
                    if (Cache != null)
                    {
                        object obj = Cache.Get("DeliveryTimeSettings", "",0,0,0,0,0);
                        // An entry of any other type is ignored and a fresh object is built
                        // instead.
                        if (obj != null)
                            if (obj is DeliveryTimeSetting)
                                _DeliveryTimeSettings = obj as DeliveryTimeSetting;
                    }
                    if (_DeliveryTimeSettings==null)
                    {
                        _DeliveryTimeSettings = new DeliveryTimeSetting(this,true);
                        if (Cache != null)
                            Cache.Add("DeliveryTimeSettings", "", _DeliveryTimeSettings, 0,0, 0, 0, 0,0, DateTime.Now.AddMinutes(20));
                    }
                    
                }
                return _DeliveryTimeSettings;
            }
        }
        public OrderSetting OrderSettings
        {
            get
            {
                if (_OrderSettings == null)
                {

                    _OrderSettings = new OrderSetting(this);

                }
                return _OrderSettings;
            }
        }

        public Language CreateNewLanguage()
        {
            return new Language(this);
        }

        public Language GetLanguage(Int32 IDLanguage)
        {
            return new Language(this,IDLanguage);
        }

        /// <summary>
        /// Looks the language up by its code with the arguments 1 and true. A missing code is not
        /// caught here.
        /// </summary>
        public Language GetLanguage(String LanguageCode)
        {
            return new Language(this, LanguageCode, 1, true);
        }

        public Currency GetCurrency(String CurrencyCode)
        {
            try
            {
                return new Currency(this, CurrencyCode, 1, true);
            }
            catch (EdbItmNotExists)
            {
                return null;
            }
        }

        /// <summary>
        /// With WithActiveLanguageTexts, ActiveLanguage is passed so the level loads texts for it.
        /// A missing level returns null.
        /// </summary>
        public Level GetLevel(Int32 IDLevel, Boolean WithActiveLanguageTexts)
        {
            try
            {
                Level level = null;
                if (WithActiveLanguageTexts)
                    level = new Level(this, IDLevel, ActiveLanguage);
                else
                    level = new Level(this, IDLevel);
                return level;
            }
            catch (EdbItmNotExists)
            {
                return null;
            }
        }

        /// <summary>
        /// Every exception, not only a missing level, results in null.
        /// </summary>
        public Level GetLevelByExternalID(String UniqueID)
        {
            Level l=null;
            try
            {
                l= new Level(this,UniqueID,1,true);
            }
            catch
            {}
            return l;
        }

        /// <summary>
        /// Replaces the collection's default ordering with a single ordering by minimum price, so
        /// volume tiers come back ordered by the DiscountMinPrice constraint.
        /// </summary>
        public DiscountCollection GetVolumeDiscounts()
        {
            
            DiscountCollection allDiscounts = new DiscountCollection(this, "VolumeDiscounts");
            allDiscounts.DiscountType = EnumDiscountType.VOLUME;
            allDiscounts.DynamicSql.Ordering.Clear();
            allDiscounts.DynamicSql.Ordering.Add(new Ordering( Config.GetConstraint("DiscountMinPrice")));
            return allDiscounts;
        }

        /// <summary>
        /// A new volume discount starts as a non-absolute value. Callers set IsAbsolute themselves
        /// for a fixed amount.
        /// </summary>
        public Discount CreateVolumeDiscount()
        {
            Discount discount = new Discount(this);
            discount.DiscountType = (short)EnumDiscountType.VOLUME;
            discount.IsAbsolute = false;
            return discount;
        }

        public Discount GetDiscount(Int32 IDDiscount)
        {
            return new Discount(this, IDDiscount);
        }

        public DiscountCollection GetDiscounts()
        {
            return new DiscountCollection(this, "Discounts");
        }




        public void ImportObjectsFromXml(String FileName, String ConfigFile)
        {
        }

        /// <summary>
        /// With caching enabled, a BusinessLayerConfig found in the shared cache is reused, and a
        /// cached value of any other type is ignored. Otherwise the configuration is read from the
        /// directory and, when caching is enabled, stored for other cores. The field is cleared
        /// first, so if loading throws the core has no configuration.
        /// </summary>
        private void ReadConfig(String ConfigDir, Boolean IsEnabledCache)
        {
            _Config = null;
            if (IsEnabledCache)
            {
                object o = _Cache.Get(CacheObjectTypes.BsConfig, String.Empty, 0, 0, 0,0,0);
                if (o != null)
                {
                    if (o is BusinessLayerConfig)
                    {
                        _Config = (BusinessLayerConfig)o;
                    }
                }
            }
            if (_Config == null)
            {
                _Config = new BusinessLayerConfig(ConfigDir);
                if (IsEnabledCache)
                    _Cache.Add(CacheObjectTypes.BsConfig, String.Empty, _Config, 0, 0, 0, 0, 0, 1, 1000);
            }
        }

        public void RefreshConfiguration()
        {
            // Passes false, so the file is read again even when a cached copy exists. The cache is
            // not updated, and other cores keep getting the older cached configuration.
            ReadConfig((String)_ConfigTable["ConfigPath"], false);
        }

        public void ReleaseLevelRoot()
        {
            _LevelRoot = null;
        }

        /// <summary>
        /// The root is built once. Whether it uses language texts depends on ActiveLanguage at that
        /// first call, and later language changes take effect only after ReleaseLevelRoot.
        /// </summary>
        public Level GetLevelRoot()
        {
            if (_LevelRoot == null)
            {

                if (ActiveLanguage != null)
                {
                    _LevelRoot = new Level(this, true);
                }
                else
                    _LevelRoot = new Level(this, false);
            }
            return _LevelRoot;
        }

        public AccountCollection GetAccountCollection()
        {
            AccountCollection objCollection = new AccountCollection(this, "Accounts");

            return objCollection;
        }


      

        /// <summary>
        /// Keeps only accounts whose RoleID equals the role's numeric value.
        /// </summary>
        public AccountCollection GetAccountCollection(EnumRole role)
        {
            AccountCollection objCollection = new AccountCollection(this, "Accounts");
            WhereFilterValue filValue = objCollection.DynamicSql.FilterRoot.AddFilterValue(Config.GetConstraint("RoleID"));
            filValue.Value = (short)role;      
            filValue.CompareOperator = EnumCompareOperator.ISEQUAL;
            return objCollection;
        }


        public GlobalSettValue GetGlobalSettingValue(String Section, String SubSection, String Key)
        {
            return new GlobalSettValue(this, Section, SubSection, Key);
        }

        public GlobalSettSection CreateGlobalSettSection()
        {
            return new GlobalSettSection(this);
        }

        /// <summary>
        /// A missing section gives null, while GetGlobalSettValue and GetGlobalSettSubSection let
        /// their errors propagate.
        /// </summary>
        public GlobalSettSection GetGlobalSettSection(String Section)
        {
            try
            {
                return new GlobalSettSection(this, Section);
            }
            catch (EdbItmNotExists)
            {
                return null;
            }
        }

        public GlobalSettSubSection GetGlobalSettSubSection(String Section, String SubSection)
        {
            return new GlobalSettSubSection(this, Section, SubSection);
        }

        public DeliveryMethod CreateDeliveryMethod()
        {
            return new DeliveryMethod(this);
        }

        public DeliveryMethod GetDeliveryMethod(int PrimaryKey)
        {
            return new DeliveryMethod(this, PrimaryKey);
        }

        public DeliveryMethod GetDeliveryMethod(String ExternalID)
        {
            // Loads by external ID with 0 as the third argument, while most other external-ID
            // lookups here pass 1 or the nest ID. A missing method is not caught.
            return new DeliveryMethod(this, ExternalID, 0, true);
        }

        /// <summary>
        /// Same shape as GetPayments. With OnlyEnabled, the DeliveryMethodEnabled filter is set to
        /// 1 and the filtered view is returned.
        /// </summary>
        public DeliveryMethodCollection GetDeliveryMethods(Boolean OnlyEnabled)
        {
            DeliveryMethodCollection DelMethods;
            DelMethods = new DeliveryMethodCollection(this, "DeliveryMethods");
            if (OnlyEnabled)
            {
                ConstraintDef constraint = DelMethods.BusinessCore.Config.GetConstraint("DeliveryMethodEnabled");
                WhereFilterValue filterValue = DelMethods.ViewFilter.FilterRoot.AddFilterValue(constraint);
                filterValue.CompareOperator = EnumCompareOperator.ISEQUAL;
                filterValue.Value = 1; // enabled
                return (DeliveryMethodCollection)DelMethods.GetView();
            }
            return DelMethods;
        }

        /// <summary>
        /// Either branch returns null when the product does not exist. Other errors propagate.
        /// </summary>
        public Product GetProduct(Int32 IDProduct, Boolean WithActiveLanguageTexts)
        {
            Product product = null;
            if (WithActiveLanguageTexts)
            {
                try { product = new Product(this, IDProduct, ActiveLanguage); }
                catch (EdbItmNotExists e) { }
            }
            else
            {
                try { product = new Product(this, IDProduct); }
                catch (EdbItmNotExists e) { }
            }
            return product;
        }

        public Product GetProduct(String CatalogueNumber)
        {
            Product p = null;
            try
            {
                p = new Product(this, CatalogueNumber);
            }
            catch (EdbItmNotExists) { }
            return p;
        }

        /// <summary>
        /// Looks the product up by external ID within the current user's nest.
        /// </summary>
        public Product GetProductByUID(String UID)
        {
            Product p = null;
            try
            {
                p = new Product(this, UID, UserSession.UserNest.IDNest,true);
            }
            catch (EdbItmNotExists) { }
            return p;
        }

        internal void AddObjectToContainer(String key, String SubKey, Type DataType, object Data)
        {
            Container.AddObject(key, SubKey, DataType, Data);
        }

        public void ResetContainerCounter()
        {
            ContainerGetCount = 0;
            ContainerHitCount = 0;
        }

        /// <summary>
        /// Every lookup counts toward ContainerGetCount. Only a non-null result counts as a hit.
        /// </summary>
        internal object GetObjectFromContainer(String key, String SubKey, Type DataType)
        {
            ContainerGetCount++;
            object o = Container.GetObject(key, SubKey, DataType);
            if (o != null)
                ContainerHitCount++;

            return o;
        }

        internal void RemoveObjectFromContainer(String key, String SubKey,  Type DataType)
        {
            Container.Remove(key, SubKey, DataType);
        }


        /// <summary>
        /// Clears the stored objects and resets both counters, so hit statistics start over
        /// together with the store.
        /// </summary>
        public void ClearContainer()
        {
            Container.Clear();
            ResetContainerCounter();
        }



        /// <summary>
        /// Returns true only when the password validates and the account is not disabled.
        /// UserSession throws EUserNotLogin before the try block when no session exists. Inside the
        /// try, any failure, such as an unknown user name, is logged as an error at priority 3 and
        /// yields false.
        /// </summary>
        public Boolean IsValidAccount(String UserName, String Password)
        {
            Boolean Result = false;

            if (UserSession != null)
            {
                try
                {
                    Account tmpAccount = new Account(this, UserName);
                  
                    if (tmpAccount != null)
                    {
                       if (tmpAccount.ValidatePassword(Password))
                            Result = tmpAccount.Disabled == false;
                    }
                }
                catch(Exception)
                {
                    WriteMessage("Neplatný pokus o přihlášení uživatele " + UserName, 3, LogRequestType.Error);
                }
            }
            return Result;
        }

        /// <summary>
        /// Same checks as the two-argument overload, and the account's IDRole must also equal the
        /// given role. A valid password for an account with another role gives false.
        /// </summary>
        public Boolean IsValidAccount(String UserName, String Password, EnumRole role)
        {
            Boolean Result = false;

            if (UserSession != null)
            {
                try
                {
                    Account tmpAccount = new Account(this, UserName);

                    if (tmpAccount != null)
                    {
                        if (tmpAccount.ValidatePassword(Password))
                            Result = tmpAccount.Disabled == false;
                        if (Result)
                        {
                            Result = tmpAccount.IDRole == (int)role;
                        }
                    }
                }
                catch (Exception)
                {
                    WriteMessage("Neplatný pokus o přihlášení uživatele " + UserName, 3, LogRequestType.Error);
                }
            }
            return Result;
        }

        /// <summary>
        /// The message is logged under the current session's account ID, so it needs a session, and
        /// it goes to the business layer log file.
        /// </summary>
        public void WriteMessage(String Message, Int32 Priority, LogRequestType RequestType)
        {
            MessageLogRequest request = new MessageLogRequest(Priority, UserSession.IDAccount, Message);
            request.LogFileID = LogFileIdentifier.BusinessLayer;
            request.RequestType = RequestType;
            LogModule.WriteMessage(request);
        }

        /// <summary>
        /// Writes only when the log module's minimal message priority is 6 or more. Empty messages
        /// are skipped. The entry goes to the database layer log at priority 6, and any failure
        /// while writing is swallowed.
        /// </summary>
        public void DebugToDB(String message, String description)
        {
            if (LogModule.MinimalMessagePriority >= 6)
            {
                if (string.IsNullOrEmpty(message))
                    return;
                try
                {
                    MessageLogRequest request = new MessageLogRequest(LogFileIdentifier.DatabaseLayer, 6, message, description, System.DateTime.Now, LogRequestType.Information);
                    LogModule.WriteMessage(request);
                }
                catch 
                { }
            }
        }

        /// <summary>
        /// StackFrame(1, true) is the frame of whoever called this method. The location text is
        /// "file (line) - method", for example "Order.cs (120) - Save". Without debug symbols the
        /// file part is empty and the line is 0.
        /// </summary>
        public void DebugToDB(String description)
        {
            if (LogModule.MinimalMessagePriority >= 6)
            {
                StackFrame sfr;
                MethodBase medby;
                String module;
                String file;
                Int32 line;
                String mylocation;

                try
                {
                    sfr = new StackFrame(1, true);
                    medby = sfr.GetMethod();
                    module = (medby != null) ? medby.Name : "";
                    file = sfr.GetFileName();
                    if (file != null)
                        file = Path.GetFileName(file);
                    line = sfr.GetFileLineNumber();
                    mylocation = String.Format("{1} ({2}) - {0}", module, Convert.ToString(file), Convert.ToString(line));

                    DebugToDB(mylocation, description);
                }
                catch
                {
                }
            }
        }

        public void DebugToDB()
        {
            // DebugToDB(String) reads the frame one level above itself. The location logged
            // through this overload is therefore this method's own frame, not its caller's.
            DebugToDB(String.Empty);
        }

        public PriceList CreateNewPriceList()
        {
            return new PriceList(this);
        }


        public PriceListCollection GetPriceLists()
        {
            return new PriceListCollection(this, "PriceLists");
        }

        public PriceList GetPriceList(Int32 PrimaryKey)
        {
            return new PriceList(this, PrimaryKey);
        }
        /// <summary>
        /// Looked up within the current user's nest. A missing price list gives null.
        /// </summary>
        public PriceList GetPriceListByExternalID(String PriceListID)
        {
            try
            {
                return new PriceList(this,PriceListID,UserSession.UserNest.IDNest, true);
            }
            catch (EdbItmNotExists)
            {
                return null;
            }
        }

        public Supplier CreateSupplier()
        {
            Supplier newSupplier = null;
            newSupplier = new Supplier(this);
            return newSupplier;
        }

        public Supplier GetSupplier(Int32 PrimaryKey)
        {
            Supplier obj = null;
            obj = new Supplier(this, PrimaryKey);
            return obj;
        }

        public SupplierCollection GetSuppliers()
        {
            SupplierCollection suppliers = null;
            suppliers = new SupplierCollection(this, "Suppliers");
            return suppliers;
        }

        public Manufacturer CreateManufacturer()
        {
            Manufacturer obj = null;
            obj = new Manufacturer(this);
            return obj;
        }
        public Manufacturer GetManufacturer(Int32 PrimaryKey)
        {
            Manufacturer m=null;
            m=new Manufacturer(this,PrimaryKey);
            return m;
        }

        public Manufacturer GetManufacturer(String manufacturerUniqueID)
        {
            Manufacturer m = null;
            try{
                m=new Manufacturer(this,manufacturerUniqueID,1,true);
            }
            catch (EdbItmNotExists e)
            {
                m=null;
            }
            return m;
        }


        /// <summary>
        /// The first call builds the collection and later calls return that same instance until
        /// ClearManufacturerCache. CanUseManufacturerCache is not consulted here.
        /// </summary>
        public ManufacturerCollection GetManufacturers()
        {
            ManufacturerCollection manufacturers = null;
            if (mc == null)
            {
                manufacturers = new ManufacturerCollection(this,"Manufacturers");
                mc = manufacturers;
            }
            else
                manufacturers= mc;
            return manufacturers;
        }

        public void ClearManufacturerCache()
        {
            mc = null;
        }

        public VATRate CreateVatRate()
        {
            return new VATRate(this);
        }

        public VATRate GetVatRate(Int32 PrimaryKey)
        {
            return new VATRate(this, PrimaryKey);
        }

        /// <summary>
        /// External-ID lookup within the current nest. Not-found gives null.
        /// </summary>
        public VATRate GetVatRate(String UniqueID)
        {
            try
            {
                return new VATRate(this, UniqueID, UserSession.UserNest.IDNest, true);
            }
            catch (EdbItmNotExists)
            {
                return null;
            }
        }

        public VATRateCollection GetVatRates()
        {
            return new VATRateCollection(this, "VatRates");
        }

        /// <summary>
        /// Vytvori novou skupinu uživatelů.
        /// </summary>
        /// <param name="AccountGroupType">Typ skupiny.</param>
        /// <returns></returns>
        public AccountGroup CreateAccountGroup(AccountGroup.EnumAccountGroupType AccountGroupType)
        {
            // The enum value is stored as Int16 in Type, the same cast GetAccountGroups uses for
            // its filter.
            AccountGroup accountGroup=new AccountGroup(this);
            accountGroup.Type = (Int16)AccountGroupType;
            return accountGroup;
        }

        public AccountGroup GetAccountGroup(Int32 PrimaryKey)
        {
            return new AccountGroup(this, PrimaryKey);

        }

        public AccountGroup GetAccountGroup(String externalid)
        {
            AccountGroup acg=null;
            try
            { 
                // Loads by external ID with 2 as the third argument. Every exception results in
                // null.
                acg=new AccountGroup(this,externalid,2,true);  
            }
            catch (Exception e)
            {
                return null;
            }
            return acg;
        }

        public AccountGroupCollection GetAccountGroups()
        {
            return new AccountGroupCollection(this, "GetAccountGroups");
        }

        public AccountGroupCollection GetAccountGroups(AccountGroup.EnumAccountGroupType GroupType)
        {
            AccountGroupCollection accountGroups = new AccountGroupCollection(this, "GetAccountGroups");
            // Filters the groups to those whose AccountGroupType equals the enum's short value.
            WhereFilterValue filValue=accountGroups.DynamicSql.FilterRoot.AddFilterValue(accountGroups.BusinessCore.Config.GetConstraint("AccountGroupType"));
            filValue.Value = (short)GroupType;
            filValue.CompareOperator = EnumCompareOperator.ISEQUAL;
            return accountGroups;
        }

        public Discount CreateDiscount()
        {
            return new Discount(this);
        }

        public SelectedProduct GetSelectedProduct(Int32 IDProduct)
        {
            return new SelectedProduct(this, IDProduct);
        }

        public SelectedProduct GetSelectedProduct(Product product)
        {
            return new SelectedProduct(this, product);
        }

        /// <summary>
        /// A root is created only when GetLevelRoot returns null. Otherwise EdbExists is thrown.
        /// GetLevelRoot also caches whatever it builds.
        /// </summary>
        public Level CreateRootLevel()
        {
            Level newLevel = null;
            if (GetLevelRoot() == null)
            {
                newLevel = new Level(this, (short)EnumLevelType.ROOT);
                return newLevel;
            }
            else
                throw new EdbExists();
        }

        public CountryVATRate GetEmptyCountryVatRate(Country inCountry)
        {
            return new CountryVATRate(this, inCountry);
        }

        /// <summary>
        /// False when no log module is set. Otherwise the log module decides whether
        /// profile-function actions are currently logged.
        /// </summary>
        internal bool LogDurationEnabled()
        {
            if (LogModule == null)
                return false;
            return LogModule.CanLogActions((int)LogPriority.ProfileFunction,false);
        }

        /// <summary>
        /// Starts a timed action and hands its GUID back through the ref parameter. The caller
        /// passes it to LogFunctionDuration(Guid) to close the action. Unlike the closing overload,
        /// this one does not check LogDurationEnabled, and it needs both a session and a log
        /// module.
        /// </summary>
        internal void LogFunctionDuration(String Name, String Description, ref Guid mGuid)
        {
           
            ActionLogRequest request = new ActionLogRequest((int)LogPriority.ProfileFunction, "Function: " + Name);
            request.Description = Description;
            request.LogFileID = LogFileIdentifier.BusinessLayer;
            request.RequestType = LogRequestType.Information;
            request.UserID = UserSession.IDAccount;
            mGuid = LogModule.StartAction(request);            
        }

        /// <summary>
        /// Closes the action only when duration logging is enabled. A GUID from a start that did
        /// not run is ignored while logging is off.
        /// </summary>
        internal void LogFunctionDuration(Guid mGuid)
        {
            if (LogDurationEnabled())
                LogModule.FinishAction(mGuid);
        }

        public Address CreateAddress()
        {
            // Prefilled before it is returned, so callers receive an address with default values
            // already set.
            Address obj = new Address(this);
            obj.PrefillValues();
            return obj;
        }

        public OrderCollection GetOrders()
        {
            return new OrderCollection(this, "Orders");
        }

        /// <summary>
        /// Keeps orders whose ID is strictly higher. FromNumber 100 returns orders 101 and up.
        /// </summary>
        public OrderCollection GetOrders(Int32 FromNumber)
        {
            OrderCollection NewOrders = new OrderCollection(this, "Orders");
            WhereFilterValue wfb = NewOrders.DynamicSql.FilterRoot.AddFilterValue(Config.GetConstraint("IDOrder"));
            wfb.CompareOperator = EnumCompareOperator.HIGHER;
            wfb.Value = FromNumber;
            return NewOrders;
        }

        public Order GetOrder(Int32 IDOrder)
        {
            return new Order(this, IDOrder);
        }

        public Order CreateNewOrder()
        {
            return new Order(this);
        }


        public Product CreateNewProduct()
        {
            Product newProduct = null;
            newProduct = new Product(this);
            return newProduct;
        }

        /// <summary>
        /// Picks the first language flagged IsDefault and caches it. If none is flagged, the
        /// language with code "CS" is loaded, and that lookup throws if the code is missing.
        /// </summary>
        public Language GetDefaultLanguage()
        {
            if (_DefaultLanguage == null)
            {
                LanguageCollection langs = new LanguageCollection(this, "DefaultLangs");
                WhereFilterValue filValue=langs.DynamicSql.FilterRoot.AddFilterValue(Config.GetConstraint("IsDefault"));
                filValue.Value = 1;
                filValue.CompareOperator = EnumCompareOperator.ISEQUAL;
                if (langs.Count > 0)
                    _DefaultLanguage = langs[0];
                else
                    _DefaultLanguage = GetLanguage("CS");
            }
                return _DefaultLanguage;
        }

        public int DefaultLangIDForCacheDisabled
        {
            get
            {
                return _DefaultLangIDForCacheDisabled;
            }
            set
            {
                _DefaultLangIDForCacheDisabled=value;
            }
        }

        /// <summary>
        /// Resolves the default language ID in three steps: the globally flagged default language,
        /// then the active profile's default, then 1. With the cache disabled, the result is read
        /// once and kept in a field. With the cache enabled, the shared cache entry is tried before
        /// the database. Any value that is not an int, including no row, moves on to the next step.
        /// </summary>
        public int GetDefaultLanguageID()
        {
            object o = null;

            if (!Cache.Enabled)
            {
                // if caching is disabled read only once
                if (_DefaultLangIDForCacheDisabled > 0)
                    return _DefaultLangIDForCacheDisabled;

                // The argument passed to the helper is overwritten inside it, so only its return
                // value matters.
                o = GetDefaultLangFromDB(o);
                if (o!=null && o is int)
                 _DefaultLangIDForCacheDisabled = (int)o;
                else
                {
                    o = GetDefaultLangForProfileFromDB(o);
                    if (o != null && o is int)
                        _DefaultLangIDForCacheDisabled = (int)o;
                    else
                        _DefaultLangIDForCacheDisabled = 1;
                }
                return _DefaultLangIDForCacheDisabled;
            }
            else
            {
                // With the cache enabled, a cached int wins. Example: no language flagged globally
                // but profile default 3 gives 3, and with neither the result is 1.
                o = Cache.Get("DefaultLanguageID", "DefaultLanguageID",0,0,0,0,0);
                if (o == null)
                {
                    o = GetDefaultLangFromDB(o);
                }
                // when null took value from profile
                if (o != null && o is int)
                        return (int)o;
                else
                {
                    o = GetDefaultLangForProfileFromDB(o);
                    if (o != null && o is int)
                       return (int)o;
                    else
                        return 1;
                }
            }
        }

        /// <summary>
        /// Runs only with an active profile; without one, the argument comes back unchanged. The
        /// result is cached under the same key as the global default, so later cached reads return
        /// the profile's language first.
        /// </summary>
        private object GetDefaultLangForProfileFromDB(object langid)
        {
            if (_ActiveProfile != null)
            {
                 // Built by formatting the profile's primary key into the SQL text, for example
                 // intIDprofile=7 for key 7.
                 String sql= string.Format("SELECT intIDLanguage FROM [LAY_ProfileLanguage] WHERE intIDprofile={0} and isNull(bitIsDefault,0)=1", _ActiveProfile.PrimaryKey);
                 langid = DBEngineMod.ExecuteScalar(CommandType.Text, sql);

                 if (langid != null)
                     Cache.Add("DefaultLanguageID", "DefaultLanguageID", langid,0,0,0,0,0,1, System.DateTime.Now.AddDays(1));
            }
            return langid;
        }

        private object GetDefaultLangFromDB(object langid)
        {
            // The add call passes a time one day ahead. Only a non-null result is cached.
            String sql = "SELECT intIDLanguage FROM [Language] WHERE isNull(bitIsDefault,0)=1";
            langid = DBEngineMod.ExecuteScalar(CommandType.Text, sql);

            if (langid != null)
                Cache.Add("DefaultLanguageID", "DefaultLanguageID", langid,0,0,0,0,0,1, System.DateTime.Now.AddDays(1));
            return langid;
        }

        public PropertyCollection GetProperties(bool WithLangAttrs)
        {
            PropertyCollection allProperties = new PropertyCollection(this, "Properties");
            // With WithLangAttrs, the collection's query includes attributes for the current
            // language.
            if (WithLangAttrs)
                allProperties.DynamicSql.ForCurrentLang = true;
            return allProperties;
        }

        public Property CreateProperty()
        {
            return new Property(this);
        }

        public Property GetProperty(Int32 IDProperty)
        {
            return new Property(this, IDProperty);
        }

        public Property GetProperty(String UniqueID)
        {
            Property prop = null;
            try
            {
                prop = new Property(this, UniqueID, 1, true);
            }
            catch (EdbItmNotExists e)
            {
                prop = null;
            }
            return prop;
        }

        public PropertyGroupCollection GetPropertyGroups(bool WithLangAttrs)
        {
            PropertyGroupCollection allPropertyGroups = new PropertyGroupCollection(this, "PropertyGroups");
            if (WithLangAttrs)
                allPropertyGroups.DynamicSql.ForCurrentLang = true;
            return allPropertyGroups;
        }

        public PropertyGroup CreatePropertyGroup()
        {
            return new PropertyGroup(this);
        }

        public PropertyGroup GetPropertyGroup(Int32 IDPropertyGroup)
        {
            return new PropertyGroup(this, IDPropertyGroup);
        }
        /// <summary>
        /// Resolves the IS object type to its config name, its assembly and its item type, then
        /// creates the object through the constructor that takes this core and a primary key. A
        /// missing item type makes GetType return null, and CreateInstance then throws.
        /// </summary>
        public BaseBusinessObject GetISObjectByType(int Type, int PrimaryKey)
        {
            try
            {
                ISObjectType myType = new ISObjectType(this, Type);
                String myConfig = myType.ConfigName.ToUpper();
                BusinessObjectConfig cfg = (BusinessObjectConfig)Config.BusinessObjects[myConfig.ToUpper()];
                Assembly ass = Assembly.Load(cfg.Assembly);
                Type objType = ass.GetType(cfg.ItemType);

                Object[] args = new Object[2];
                args[0] = this;
                args[1] = PrimaryKey;

                return (BaseBusinessObject)Activator.CreateInstance(objType, args);
            }
            catch (EdbItmNotExists)
            {
                return null;
            }
        }
        /// <summary>
        /// Creates a new, unsaved object through the constructor that takes only this core and sets
        /// its external ID, so the first save stores it under that ID.
        /// </summary>
        public ISObjectBase CreateISObjectByExternalID(ISObjectType Type, String ExternalID)
        {
            String myConfig = Type.ConfigName.ToUpper();
            BusinessObjectConfig cfg = (BusinessObjectConfig)Config.BusinessObjects[myConfig.ToUpper()];
            Assembly ass = Assembly.Load(cfg.Assembly);
            Type objType = ass.GetType(cfg.ItemType);

            Object[] args = new Object[1];
            args[0] = this;
            ISObjectBase b = (ISObjectBase)Activator.CreateInstance(objType, args);
            b.ISObject.ExternalID = ExternalID;
            return b;
        }

        public ISObjectBase GetISObjectByExternalID(ISObjectType Type, String ExternalID)
        {
            return GetISObjectByExternalID(Type, ExternalID, false);
        }
        /// <summary>
        /// Calls the type's (core, external ID, nest ID, flag) constructor. The flag decides
        /// whether a missing external ID raises an error inside the object.
        /// </summary>
        public ISObjectBase GetISObjectByExternalID(ISObjectType Type, String ExternalID, Boolean InvokeErrorOnMissing)
        {
            String myConfig = Type.ConfigName.ToUpper();
            BusinessObjectConfig cfg = (BusinessObjectConfig)Config.BusinessObjects[myConfig];
            Assembly ass = Assembly.Load(cfg.Assembly);
            Type objType = ass.GetType(cfg.ItemType);

            Object[] args = new Object[4];
            args[0] = this;
            args[1] = ExternalID;
            args[2] = UserSession.UserNest.IDNest;
            args[3] = InvokeErrorOnMissing;

            ISObjectBase b = (ISObjectBase)Activator.CreateInstance(objType, args);
            // When the external ID was not found, the object comes back as INSERTED. Setting the
            // ID here makes a later save store the new object under it instead of creating a
            // duplicate without it.
            if (b.SaveState == EnumSaveState.INSERTED)
                b.ISObject.ExternalID = ExternalID;	// when object with external ID dies not exist POST will save with external ID	(was duplicit object)
            return b;
        }


        public ISObjectCollection GetISObjectsByISObjectType(ISObjectType Type)
        {
            return new ISObjectCollectionForISObjectType(this, Type);
        }

        /// <summary>
        /// WriteChangeObjects writes anything only while this is true.
        /// </summary>
        public Boolean ServerMode
        {
            get
            {
                return _ServerMode;
            }
            set
            {
                _ServerMode = value;
            }
        }

        public PaymentMethod GetPaymentMethodByName(String Name)
        {
            PaymentMethod pay;
            try
            {
                // The name is passed to the external-ID constructor along with the current nest
                // ID. Not-found gives null.
                pay = new PaymentMethod(this, Name, UserSession.UserNest.IDNest, true);
            }
            catch (EdbItmNotExists e)
            {
                pay = null;
            }
            return pay;
        }
        /// <summary>
        /// Any exception, not only a missing type, results in null.
        /// </summary>
        public ISObjectType GetISObjectType( int Type)
        {
            try
            {
                return new ISObjectType(this, Type);
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public ISObjectCollection GetBindCollection(ExchConfig cfg)
        {
            ISObjectCollection Collection = new ISObjectCollection(this);

            // Marked as manually filled before LoadCollection runs, and LoadCollection is called
            // with false.
            Collection.ManuallyFilled = true;
            Collection.LoadCollection(cfg, false);
            return Collection;
        }

        /// <summary>
        /// z dat v konfiguraci nacte jeden konkretni typ isobjectu, ktery je potreba vyexportovat
        /// .. napr. libovolny source object a jemu binduje sve zavisle vlastnosti, ktere je nutne vyexportovat
        /// </summary>
        /// <param name="cfg"></param>
        /// <returns></returns>
        public ISObjectCollection GetBindCollectionWithAllISObjects(ExchConfig cfg,int isobjecttype)
        {
            // Starts from every object of the given IS object type and then calls LoadCollection
            // with true, unlike GetBindCollection.
            ISObjectType isobjecttypeobj = new ISObjectType(this, isobjecttype);
            ISObjectCollection collection = this.GetISObjectsByISObjectType(isobjecttypeobj);

            collection.LoadCollection(cfg, true);

            return collection;
        }



        public BasicCollection GetCollectionByISObjectType(Int32 Type)
        {
            try
            {
                ISObjectType myType = new ISObjectType(this, Type);
                // The type's collection config name is upper-cased to match the keys in
                // Config.Collections and is also passed to the collection's (core, name)
                // constructor.
                String myCollection = myType.ConfigCollection.ToUpper();
                BusinessCollectionConfig cfg = (BusinessCollectionConfig)this.Config.Collections[myCollection];
                Assembly ass = Assembly.Load(cfg.Assembly);
                Type collectionType = ass.GetType(cfg.ItemType);
                Object[] args = new Object[2];
                args[0] = this;
                args[1] = myCollection;
                return (BasicCollection)Activator.CreateInstance(collectionType, args);
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public Quaretix.InShop.BusinessLayer.BusinessConfig.EnumExportMode ExportMode
        {
            get
            {
                return _ExportMode;
            }
            set
            {
                _ExportMode = value;
            }
        }

        public bool ForCurrentLanguageDefault
        {
            get
            {
                return _ForCurrentLanguageDefault;
            }
            set
            {
                _ForCurrentLanguageDefault = value;
            }
        }

        public BasicCollection GetEmptyCollectionByISObjectType(Int32 Type)
        {
            try
            {
                ISObjectType myType = new ISObjectType(this, Type);
                String myCollection = myType.ConfigCollection.ToUpper();
                BusinessCollectionConfig cfg = (BusinessCollectionConfig)this.Config.Collections[myCollection];
                Assembly ass = Assembly.Load(cfg.Assembly);
                Type collectionType = ass.GetType(cfg.ItemType);

                Object[] args = new Object[2];
                args[0] = this;
                args[1] = myCollection;
                // Built like GetCollectionByISObjectType, then marked ManuallyFilled so the caller
                // adds items itself.
                BasicCollection b = (BasicCollection)Activator.CreateInstance(collectionType, args);
               
                b.ManuallyFilled = true;
                
                return b;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public BasicCollection GetEmptyCollection(Type CollType)
        {
            try
            {
                Object[] args = new Object[2];
                args[0] = this;
                // The collection is named after the type's simple name. OrderCollection is created
                // with the name "OrderCollection".
                args[1] = CollType.Name;

                BasicCollection b = (BasicCollection)Activator.CreateInstance(CollType, args);

                b.ManuallyFilled = true;

                return b;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public ComponentGroup GetComponentGroup(Int32 IDComponentGroup)
        {
            ComponentGroup compGroup = null;
            try
            {
                compGroup = new ComponentGroup(this, IDComponentGroup);
            }
            catch (EdbItmNotExists) {; }
            return compGroup;
        }

        public ComponentGroup CreateComponentGroup()
        {
            ComponentGroup newCompGroup = null;
            newCompGroup = new ComponentGroup(this);
            return newCompGroup;
        }

        public ComponentGroupCollection GetComponentGroups()
        {
            ComponentGroupCollection allCompGroups = null;
            return allCompGroups = new ComponentGroupCollection(this, "ComponentGroups");
        }

        public ISObjectType GetISObjectTypeByConfigName(String Name)
        {
            return new ISObjectType(this, Name);
        }

        /// <summary>
        /// Looks up the order payment by variable symbol and payment method ID. Not-found gives
        /// null.
        /// </summary>
        public OrderPaymentMethod GetOrderPaymentMethodByVarSymbol(String VarSymbol, Int32 IDPaymentMethod)
        {
            OrderPaymentMethod orderPaymentMethod = null;
            try
            {
                orderPaymentMethod = new OrderPaymentMethod(this, VarSymbol, IDPaymentMethod);
            }
            catch (EdbItmNotExists) { }
            return orderPaymentMethod;
        }

        public Boolean ExchangeAllMode
        {
            // hack ..  universal mode
            get
            {
                return _ExchangeAllMode;
            }
            set
            {
                 _ExchangeAllMode=value;
            }
        }

        /// <summary>
        /// The constructor is built on first access from the ORDERSETTINGS section and reused
        /// afterwards.
        /// </summary>
        public OrderNumberConstructor OrderNumber
        {
            get
            {
                if (_OrderNumber == null)
                    ReadOrdernumberClass();
                return _OrderNumber;
            }
        }

        /// <summary>
        /// Returns one shared instance per collection type, keyed by the lower-cased full type name
        /// in CollectionStore. The first call creates it with (core, simple type name) and switches
        /// its query to exchange SQL. Later calls get the same object with whatever it already
        /// holds, until ClearCollectionStore.
        /// </summary>
        internal BasicCollection GetCollectionInAllExchangeMode(Type CollType)
        {
            BasicCollection Result;

            if ((CollectionStore != null) &&
                CollectionStore.ContainsKey(CollType.ToString().ToLower()))
                Result = CollectionStore[CollType.ToString().ToLower()] as BasicCollection;
            else
            {
                object[] args = new object[2];

                args[0] = this;
                args[1] = CollType.Name.ToString();
                Result = Activator.CreateInstance(CollType, args) as BasicCollection;
                // set EXCHANGE SQL
                Result.DynamicSql.ForExchange = true;
                
                if (CollectionStore == null)
                    CollectionStore = new Hashtable();

                CollectionStore.Add(CollType.ToString().ToLower(), Result);
            }

            return Result;
        }


        /// <summary>
        /// Returns an empty array without an active profile. Otherwise it reads the profile's
        /// ProfileLanguages collection and takes each item's Language value. An item whose value is
        /// not a Language contributes a null entry.
        /// </summary>
        public Language[] GetEnabledLangs()
        {
            List<Language> langs = new List<Language>();

            if (ActiveProfile !=null)
            {
                BasicCollection langCol = ActiveProfile.GetValue("ProfileLanguages") as BasicCollection;
                for (int i = 0; i < langCol.Count; i++)
                {
                    langs.Add((langCol[i] as BaseBusinessObject).GetValue("Language") as Language);
                }
            }
            return langs.ToArray();
        }

        public void ClearCollectionStore()
        {
            // Empties all three kinds of CollectionStore entries at once, so every later lookup
            // reloads from the database.
            if (CollectionStore != null)
                CollectionStore.Clear();
        }

        /// <summary>
        /// Calls the config's READIDS procedure through MicroCore. On failure it throws the mapped
        /// exception with the config name and procedure name added to its Data under "config" and
        /// "proc".
        /// </summary>
        private Hashtable GetIDsForExternalIDEx(String config)
        {
            BusinessObjectConfig cfg = (BusinessObjectConfig)Config.BusinessObjects[config.ToUpper()];            
            SimpleProcedure s = cfg.FindProcedureByType(EnumProcedureTypes.READIDS.ToString());
            String sql = s.SqlName;
            Hashtable ht;
            RESULT_STATE rs;
            if ((rs=_MicroCore.Bases.BaseModule.LoadIDs(sql, out ht))!=RESULT_STATE.FINISHED)
            {
                Exception e = GetExceptionByResult(rs, _MicroCore.Bases.BaseModule.LastException);
                e.Data.Add("config", config);
                e.Data.Add("proc", sql);
                throw e;
            }
            return ht;
        }

        /// <summary>
        /// Caches the table per lower-cased config name, so "Product" and "PRODUCT" share the key
        /// "product". The first call loads it through GetIDsForExternalIDEx, and later calls return
        /// the same table.
        /// </summary>
        public Hashtable GetIDsForExternalID(String objectypeconfig)
        {
            if (CollectionStore == null)
                CollectionStore = new Hashtable();

            if (CollectionStore.ContainsKey(objectypeconfig.ToLower()))
            {
                return (Hashtable)CollectionStore[objectypeconfig.ToLower()];
            }
            else
            {
                Hashtable ht= GetIDsForExternalIDEx(objectypeconfig);
                
                CollectionStore.Add(objectypeconfig.ToLower(), ht);
                return ht;
            }
        }

        public ISObjectTypeCollection GetISObjectTypeCollection()
        {
            
            return new ISObjectTypeCollection(this, "ISObjectTypes");
        }


        /// <summary>
        /// Přečeslování Q pro zobrazování produktů na webu
        /// Logika firm a gruo
        /// </summary>
        public void GenerateOrderingQByPriceForClient(Boolean Enhanced)
        {
            // Recomputes product ordering only when products changed after the last recorded run.
            // The timestamp is written only after the chosen variant finishes, so a failing
            // procedure leaves it unchanged and the next call tries again.
            if (ReOrderingNeeded())
            {
                if (Enhanced)
                    GenerateOrderingQByPrice();
                else
                    GenerateSimpleOrderingQByPrice();

                UpdateReOrderingDateTime();
            }
        }

        /// <summary>
        /// Compares the latest change or creation time among non-deleted IS objects of type 4 with
        /// the timestamp stored under CLIENTREORDERING. No such object, or a non-DateTime result,
        /// means no work. A missing timestamp means work is needed. Example: a change at 10:05
        /// against a stored 10:00 gives true.
        /// </summary>
        private Boolean ReOrderingNeeded()
        {
            String querydt="Select TOP 1 isNull(datChangedOn,datCreatedOn) as dt From [ISObject] WHERE [intIDISObjectType] = 4 AND bitIsDeleted = 0 ORDER BY isNull(datChangedOn,datCreatedOn) desc";
            object oo = DBEngineMod.ExecuteScalar(CommandType.Text, querydt);
            if ((oo == null) || (!(oo is DateTime)))
                return false;
            DateTime productsMaxChangedDate = (DateTime)oo;
            querydt = "SELECT strValue FROM [SVR_GARBAGE] WHERE [strKey] = 'CLIENTREORDERING'";
            oo = DBEngineMod.ExecuteScalar(CommandType.Text, querydt);
            if (oo == null)
                return true;
            // Parsed with XmlFormatter, matching the format UpdateReOrderingDateTime writes. The
            // stored time comes from the application's clock, while the change time comes from the
            // database.
            DateTime lastRecalculationOfOrderingDate = (DateTime)XmlFormatter.Parse(oo.ToString(), typeof(DateTime)); 
            return productsMaxChangedDate>lastRecalculationOfOrderingDate;
        }

        private void UpdateReOrderingDateTime()
        {
            SqlParameter[] Parameters = new SqlParameter[2];
            Parameters[0] = new SqlParameter("@strKey", "CLIENTREORDERING");
            // Stores the application's current time, formatted by XmlFormatter, under the same key
            // ReOrderingNeeded reads.
            Parameters[1] = new SqlParameter("@strValue", XmlFormatter.Format(System.DateTime.Now));
            DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "SVR_Insert_Garbage", Parameters);
        }

        /// <summary>
        /// Zjednodušené přepočítání potřadí pozic na menu a produktů bez firem
        /// </summary>
        public void GenerateSimpleOrderingQByPrice()
        {
            // The default price list, currency and country all come from PriceModule, which is
            // created on demand.
            SqlParameter[] Parameters = new SqlParameter[3];
            Parameters[0] = new SqlParameter("@IDDefPriceList", PriceModule.IDDefaultPriceList);
            Parameters[1] = new SqlParameter("@IDDefaultCurrency", PriceModule.DefaultCurrency.IDCurrency);
            Parameters[2] = new SqlParameter("@IDDefaultCountry", PriceModule.DefaultCountry.IDCountry);
            DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "spUpdateSimpleProductOrderingByPriceQ", Parameters);
        }

        /// <summary>
        /// Reads three margin values from the root level's customer-role discounts, each only when
        /// the matching PriceModule option is on and otherwise zero. It then runs five stored
        /// procedures in a fixed sequence. The first fills prices for the anonymous account, the
        /// second discounts for the anonymous account's and customer role's rights holders, the
        /// third simple prices using the margins, and the fourth component prices. The last updates
        /// the ordering and takes no parameters.
        /// </summary>
        public void GenerateOrderingQByPrice()
        {
            Double buyingMargin = 0;
            Double recommendedDiscount = 0;
            Double minEndMargin = 0;
            Level root = GetLevelRoot();
            SqlParameter[] parame = null;

            Discount myDisc;
            Role confirmedRole = GetRole(EnumRole.CUSTOMER);
            Account anonymousAccount = GetAnonymousAccount();
            if (PriceModule.UsingBuyingPrice)
            {
                // A missing discount of this type leaves the margin at zero instead of failing.
                myDisc = root.Discounts.FindCustomerRoleDiscount(EnumDiscountType.MARGINTOBUYINGPRICE);
                if (myDisc != null)
                    buyingMargin = myDisc.Value;
            }
            if (PriceModule.UsingRecommendedPrice)
            {
                myDisc = root.Discounts.FindCustomerRoleDiscount(EnumDiscountType.MARGINTORECOMMENDEDPRICE);
                if (myDisc != null)
                    recommendedDiscount = myDisc.Value;
            }
            if (PriceModule.CheckBuyingPriceEnabled)
            {
                myDisc = root.Discounts.FindCustomerRoleDiscount(EnumDiscountType.MINIMALMARGINTOBUYINGPRICE);
                if (myDisc != null)
                    minEndMargin = myDisc.Value;
            }

            parame = new SqlParameter[3];
            parame[0] = new SqlParameter("intAccountID", anonymousAccount.IDAccount);
            parame[1] = new SqlParameter("intIDDEfaultPriceList", PriceModule.IDDefaultPriceList);
            parame[2] = new SqlParameter("intIDDefaultCurrency", PriceModule.DefaultCurrency.IDCurrency);

            _DBEngine.ExecuteNonQuery(CommandType.StoredProcedure, "spInsertProductPricesToTemp", parame);

            parame = new SqlParameter[2];
            parame[0] = new SqlParameter("intAccountRH", anonymousAccount.IDRightsHolder);
            parame[1] = new SqlParameter("intRoleRH", confirmedRole.IDRightsHolder);

            _DBEngine.ExecuteNonQuery(CommandType.StoredProcedure, "spInsertProductDiscountToTemp", parame);

            parame = new SqlParameter[4];
            parame[0] = new SqlParameter("defRecDiscount", recommendedDiscount);
            parame[1] = new SqlParameter("defBuyingMargin", buyingMargin);
            parame[2] = new SqlParameter("defMinBuyingMargin", minEndMargin);
            parame[3] = new SqlParameter("defCountry", PriceModule.DefaultCountry.IDCountry);
            _DBEngine.ExecuteNonQuery(CommandType.StoredProcedure, "spInsertSimplePricesToTemp", parame);

            parame = new SqlParameter[1];
            parame[0] = new SqlParameter("@defCountry", PriceModule.DefaultCountry.IDCountry);
            _DBEngine.ExecuteNonQuery(CommandType.StoredProcedure, "spInsertCompPricesToTemp", parame);

            _DBEngine.ExecuteNonQuery(CommandType.StoredProcedure, "spUpdateProductOrderingByPriceQ", null);
        }

        public Hashtable ReflexeTable
        {
            get
            {
                return _ReflexeTable;
            }
        }

        /// <summary>
        /// Unlike GetIDsForExternalIDEx, a config without a READEXTERNALIDS procedure yields null.
        /// A load failure is reported through MicroCore.WriteError instead of being thrown, and the
        /// method returns whatever the loader put in the out table.
        /// </summary>
        private Hashtable GetExternalForIDEx(String config)
        {
            Hashtable ht=null;
            BusinessObjectConfig cfg = (BusinessObjectConfig)Config.BusinessObjects[config.ToUpper()];            
            SimpleProcedure s = cfg.FindProcedureByType(EnumProcedureTypes.READEXTERNALIDS.ToString());
            if (s!=null)
            {
                String sql = s.SqlName;
                RESULT_STATE rs;
                if ((rs = _MicroCore.Bases.BaseModule.LoadExternalIDs(sql, out ht)) != RESULT_STATE.FINISHED)
                {
                    Exception e = GetExceptionByResult(rs, _MicroCore.Bases.BaseModule.LastException);
                    e.Data.Add("config", config);
                    e.Data.Add("proc", sql);
                    _MicroCore.WriteError(e);
                }                
            }
            return ht;
        }

        /// <summary>
        /// Looks up the external ID for an object ID in the cached table for the config. A missing
        /// table, a missing ID or a non-string value gives null.
        /// </summary>
        public string GetExternalID(int idobject,string config)
        {
            string res = null;
            Hashtable hash=GetExternalsSForIDs(config);
            if (hash != null)
            {
                object o = hash[idobject];
                if (o != null && o is string)
                    res = (string)o;
            }

            return res;
        }

        public Hashtable GetExternalsSForIDs(String objectypeconfig)
        {
            // The "x_" prefix keeps this table apart from GetIDsForExternalID's entry for the same
            // config. "Product" uses "x_product" here and "product" there.
            string key = "x_" + objectypeconfig.ToLower();

            if (CollectionStore == null)
                CollectionStore = new Hashtable();

            if (CollectionStore.ContainsKey(key))
            {
                return (Hashtable)CollectionStore[key];
            }
            else
            {
                Hashtable ht = GetExternalForIDEx(objectypeconfig);

                // A null table is stored too, so a config without the procedure is not queried
                // again until ClearCollectionStore.
                CollectionStore.Add(key, ht);
                return ht;
            }
        }


        
                /// <summary>
                /// Resolved once and then cached. With an active profile, its DefaultPriceList is
                /// used. Without one, the price list of the profile row flagged as default is
                /// loaded. If neither gives a price list, the list with external ID
                /// "PRICELIST_ENDCUSTOMER" in the current nest is loaded, and that load is not
                /// caught.
                /// </summary>
                public PriceList ImportEndPriceList
        {
            get
            {
                if (_ImportEndPriceList == null)
                {
                    if (_ActiveProfile != null)
                    {
                        _ImportEndPriceList = _ActiveProfile.GetValue("DefaultPriceList") as PriceList;
                    }
                    else
                    {
                        object o = _DBEngine.ExecuteScalar(CommandType.Text,"select intdefaultpricelist  from LAY_Profile where bitisDefault = 1");
                        if (o != null && o is int)
                            _ImportEndPriceList = GetPriceList((int)o);
                    }
                    if (_ImportEndPriceList == null)
                    {
                        _ImportEndPriceList = new PriceList(this, "PRICELIST_ENDCUSTOMER",UserSession.UserNest.IDNest,true);
                    }
                }
                return _ImportEndPriceList;
            }
        }

        /// <summary>
        /// Same resolution order as ImportEndPriceList, using the profile's DefBuyingPriceList and
        /// falling back to "PRICELIST_BUYINGDEFAULT".
        /// </summary>
        public PriceList ImportBuyingPriceList
        {
            get
            {
                if (_ImportBuyingPriceList == null)
                {
                    if (_ActiveProfile != null)
                    {
                        _ImportBuyingPriceList = _ActiveProfile.GetValue("DefBuyingPriceList") as PriceList;
                    }
                    else
                    {
                        object o = _DBEngine.ExecuteScalar(CommandType.Text,"select intDefBuyingPriceListID  from LAY_Profile where bitisDefault = 1");
                        if (o != null && o is int)
                            _ImportBuyingPriceList = GetPriceList((int)o);
                    }
                    if (_ImportBuyingPriceList == null)
                    {
                        _ImportBuyingPriceList = new PriceList(this, "PRICELIST_BUYINGDEFAULT", UserSession.UserNest.IDNest,true);
                    }
                }
                return _ImportBuyingPriceList;
            }
        }

        /// <summary>
        /// Same resolution order again, using DefRecPriceList and falling back to
        /// "PRICELIST_RECOMMENDEDDEFAULT".
        /// </summary>
        public PriceList ImportRecommendedPriceList
        {
            get
            {
                if (_ImportRecommendedPriceList == null)
                {
                    if (_ActiveProfile != null)
                    {
                        _ImportRecommendedPriceList = _ActiveProfile.GetValue("DefRecPriceList") as PriceList;
                    }
                    else
                    {
                        object o = _DBEngine.ExecuteScalar(CommandType.Text, "select intDefRecPriceListID  from LAY_Profile where bitisDefault = 1");
                        if (o!=null &&  o is int)
                           _ImportRecommendedPriceList = GetPriceList((int)o);
                    }
                    if (_ImportRecommendedPriceList == null)
                    {
                        _ImportRecommendedPriceList = new PriceList(this, "PRICELIST_RECOMMENDEDDEFAULT", UserSession.UserNest.IDNest, true);
                    }
                }
                return _ImportRecommendedPriceList;
            }
        }

        /// <summary>
        /// Dealer group A's price list, resolved once through GetDealerPricelist and cached.
        /// </summary>
        public PriceList ImportEndPriceListA
        {
            get
            {
                if (_ImportPriceListA == null)
                {
                    _ImportPriceListA = GetDealerPricelist("A");
                }
                return _ImportPriceListA;
            }
        }

        /// <summary>
        /// Reads the external ID from global setting ESSETTINGS/ESSETTINGS under "PRICELIST" plus
        /// the group, e.g. "PRICELISTB", and ignores errors while reading it. An empty or missing
        /// setting, or a configured ID that fails to load, falls back to "PRICELIST_GROUP" plus the
        /// group, e.g. "PRICELIST_GROUPB". That fallback load is not caught.
        /// </summary>
        private PriceList GetDealerPricelist(string DealerGroup)
        {
            PriceList pl = null;
            
            String priceListExternalId = null;
            try
            {
                GlobalSettValue gs = GetGlobalSettingValue("ESSETTINGS", "ESSETTINGS", "PRICELIST" + DealerGroup);
                if (gs != null)
                    priceListExternalId = (string)gs.GetSettValue();
            }
            catch { }

            if (String.IsNullOrEmpty(priceListExternalId))
                pl = new PriceList(this, "PRICELIST_GROUP" + DealerGroup, UserSession.UserNest.IDNest, true);
            else
            {
                try
                {
                    pl = new PriceList(this, priceListExternalId, UserSession.UserNest.IDNest, true);
                }
                catch (Exception e)
                {
                    pl = new PriceList(this, "PRICELIST_GROUP" + DealerGroup, UserSession.UserNest.IDNest, true);
                }
            }
            return pl;
        }
        public PriceList ImportEndPriceListB
        {
            get
            {
                if (_ImportPriceListB == null)
                {
                    _ImportPriceListB = GetDealerPricelist("B");
                }
                return _ImportPriceListB;
            }
        }


        public PriceList ImportEndPriceListC
        {
            get
            {
                if (_ImportPriceListC == null)
                    _ImportPriceListC = GetDealerPricelist("C");
                return _ImportPriceListC;
            }
        }


        public String WebAppDomain
        {
            get
            {
                if (_WebAppDomain == null)
                {
                    // Outside an HTTP request this stays null and is retried on each read. For
                    // example, host "shop.local" with virtual path "/app" gives "shop.local/app",
                    // on port 8080 "shop.local:8080/app".
                    if (System.Web.HttpContext.Current != null)
                        if (System.Web.HttpContext.Current.Request != null)
                            _WebAppDomain = System.Web.HttpContext.Current.Request.Url.Authority + System.Web.HttpRuntime.AppDomainAppVirtualPath;
                }
                return _WebAppDomain;

            }
            // An assigned value replaces the request-derived one and also serves as the fallback
            // for TargetWebAppDomain.
            set
            {
                _WebAppDomain = value;
            }
        }

        public String TargetWebAppDomain
        {
            get
            {
                // Outside an HTTP request this stays null and is retried on each read. Inside one,
                // the friendly URL manager's target domain plus the virtual path is used, or
                // WebAppDomain when no manager exists.
                if (_TargetWebAppDomain == null)
                {
                    if (System.Web.HttpContext.Current != null)
                        if (System.Web.HttpContext.Current.Request != null)
                            if (FriendlyUrlManager != null)
                                _TargetWebAppDomain = FriendlyUrlManager.GetTargetDomain() + System.Web.HttpRuntime.AppDomainAppVirtualPath;
                            else
                                _TargetWebAppDomain = WebAppDomain;
                }
                return _TargetWebAppDomain;

            }
            set
            {
                _TargetWebAppDomain = value;
            }
        }

        public PriceList ImportEndPriceListD
        {
            get
            {
                if (_ImportPriceListD == null)
                    _ImportPriceListD = GetDealerPricelist("D");
                return _ImportPriceListD;
            }
        }


        public IFriendlyURLManager FriendlyUrlManager
        {
            get
            {
                // Taken from the accessor's Current on first read. A null result is retried on the
                // next read.
                if (_FriendlyUrlManager == null)
                    _FriendlyUrlManager = FriendlyURLManagerAccessor.Current;
                return _FriendlyUrlManager;
            }
        }

        internal Tracer Tracer
        {
            get
            {
                return _tracer;
            }
        }
        /// <summary>
        /// Creates the tracer only once. Later calls with another file name are ignored while a
        /// tracer exists. The write, finish and flush methods below do nothing until this has run.
        /// </summary>
        public void SwitchTracer(string filename)
        {
            if (_tracer == null)
                _tracer = new global::Quaretix.InShop.BusinessLayer.Tracer(filename);
        }

        public void WriteTracer(String Function, String Description, String Ident)
        {
            if (_tracer != null)
                _tracer.LogNewTracer(Function, Description, Ident);
        }

        public void FinishTracer()
        {
            if (_tracer != null)
                _tracer.FinishLastTracer();
        }

        public void FlushTracer()
        {
            if (_tracer != null)
                _tracer.Flush();
        }

        public SpecialProductImport SpecialProductImport
        {
            get
            {
                return _SpecialProductImport;
            }
            set
            {
                _SpecialProductImport = value;
            }
        }

        public SpecialPriceImportCond SpecialPriceImportConds
        {
            get
            {
                return _SpecialPriceImportConds;
            }
            set
            {
                _SpecialPriceImportConds = value;
            }
        }


        private LanguageCollection langs = null;

        /// <summary>
        /// Loads the language list on first use and keeps it, so languages added later are not
        /// seen. Matching lower-cases both sides, so "EN" finds "en". No match gives null.
        /// </summary>
        public Language GetLanguageByExtID(string ID)
        {
            if (langs == null)                
                langs = GetLanguages();

                for (int i = 0; i < langs.Count; i++)
                {
                    if (langs[i].UniqueID.ToLower() == ID.ToLower())
                        return langs[i];
                }
            return null;
        }

        public void ClearColumnMappingTable()
        {
            _MicroCore.ColumnMapping.Clear();
        }

        public Boolean AnyDeliveryMethodEnabled()
        {
            return AnyDeliveryMethodEnabled(0);
        }

        /// <summary>
        /// True when at least one enabled delivery method other than the given ID reports the
        /// Enabled state. For example, if only method 5 is enabled, the call with 5 gives false,
        /// while the overload without an argument passes 0 and gives true.
        /// </summary>
        public Boolean AnyDeliveryMethodEnabled(Int32 IDDelivery)
        {
            DeliveryMethodCollection enabledDeliveryMethods = GetDeliveryMethods(true);
            for (Int32 i = 0; i < enabledDeliveryMethods.Count; i++)
            {
                if (enabledDeliveryMethods[i].IDDeliveryMethod != IDDelivery)
                {
                    if (enabledDeliveryMethods[i].GetMethodState() == DeliveryMethod.EnumDeliveryMethodUsing.Enabled)
                        return true;
                }
            }
            return false;
        }

        public Boolean AnyPaymentMethodEnabled()
        {
            return AnyPaymentMethodEnabled(0);
        }

        /// <summary>
        /// Same test as AnyDeliveryMethodEnabled, applied to payment methods.
        /// </summary>
        public Boolean AnyPaymentMethodEnabled(Int32 IDPayment)
        {
            PaymentMethodCollection enabledPaymentMethods = GetPayments(true);
            for (Int32 i = 0; i < enabledPaymentMethods.Count; i++)
            {
                if (enabledPaymentMethods[i].IDPaymentMethod != IDPayment)
                {
                    if (enabledPaymentMethods[i].GetMethodState() == PaymentMethod.EnumPaymentMethodUsing.Enabled)
                        return true;
                }
            }
            return false;
        }

        public string DomainForSEO
        {
            get
            {
                return _DomainForSEO;
            }
            set
            {
                _DomainForSEO = value;

            }
        }

        #region "EVENT LISTENER"

        private Quaretix.InShop.BusinessLayer.EventListener.EventListener _EventListener = null;

        /// <summary>
        /// Setting true creates a listener only if none exists, so an existing one and its state
        /// are kept. Setting false discards it, and EventListener then returns null.
        /// </summary>
        public bool EventListenerEnabled
        {
            get
            {
                return _EventListener != null;
            }
            set
            {
                if (value)
                {
                    if (_EventListener == null)
                        _EventListener = new global::Quaretix.InShop.BusinessLayer.EventListener.EventListener(this);
                }
                else
                    _EventListener = null;
            }
        }

        public Quaretix.InShop.BusinessLayer.EventListener.EventListener EventListener
        {
            get
            {
                return _EventListener;
            }
        }
        #endregion // EVENT LISTENER

        public Level LevelRootForSEO
        {
            //muze vracet null !!
            get
            {
                return _LevelRootForSEO;
            }
            set
            {
                _LevelRootForSEO = value;
            }
        }

        /// <summary>
        /// Returns null for an empty or unparseable GUID and when no row matches. The SQL text is
        /// built from the parsed GUID's canonical form and two integers.
        /// </summary>
        public Byte[] GetSQLData(string guid, Int32 Level, int SubLevel)
        {
            if (String.IsNullOrEmpty(guid))
                return null;
            Guid parsedGuid;
            if (!Guid.TryParse(guid, out parsedGuid))
                return null;
            string Sql = string.Format("SELECT blobData, intSize FROM [DSG_SQLFS_File] WHERE guidID='{0}' AND intLevelID={1} AND intSubLevelID={2}", parsedGuid.ToString(), Level, SubLevel);
            Byte[] result = null;
            using (SqlDataReader reader = _DBEngine.ExecuteReader(CommandType.Text, Sql, CommandBehavior.SingleRow))
            {
                if (reader.Read())
                {
                    Int32 length = reader.GetInt32(1);
                    // The stored size only sizes the read buffer, clamped between 256 and
                    // 1,048,576 bytes. A size of 100 gives 256, 5,000 gives 5,000 and 3,000,000
                    // gives 1,048,576.
                    Int32 chunk = Math.Max(256, Math.Min(length, 1048576));
                    using (MemoryStream mem = new MemoryStream(chunk))
                    {
                        Byte[] data = new Byte[chunk];
                        Int64 count;
                        Int64 len = 0;
                        // GetBytes is read from the running offset until it returns 0, so the
                        // whole blob is returned even when it is larger than the buffer.
                        while ((count = reader.GetBytes(0, len, data, 0, chunk)) > 0)
                        {
                            mem.Write(data, 0, (Int32)count);
                            len += count;
                        }
                        result = mem.ToArray();
                    }
                }
            }
            return result;
        }


        public AccountCollection GetCustomers()
        {
            AccountCollection ac=new AccountCollection(this,"customers");
            // The role is set on the collection itself, so it returns only customer accounts.
            ac.IDRole = EnumRole.CUSTOMER;
            return ac;        
        }

        /// <summary>
        /// datum a cas zahajeni importu. Posouvaji se nastaveni v globalach (timer service)
        /// </summary>
        public DateTime DateImportStart
        {
            get
            {
                // Until a value is assigned, each read returns the current time, so two reads can
                // differ. After assignment the value stays fixed.
                if (_dateImportStart.HasValue)
                    return _dateImportStart.Value;
                else
                    return DateTime.Now;
            }
            set
            {
                _dateImportStart = value;
            }
        }


        public DebugLogger Logger
        {
            get { return _Logger; }
            set { _Logger = value; }
        }
        private DebugLogger _Logger;
        private bool _CanUseManufacturerCache = false;
        /// <summary>
        /// Only stored here. GetManufacturers does not read this flag.
        /// </summary>
        public bool CanUseManufacturerCache
        {
            get { return _CanUseManufacturerCache; }
            set { _CanUseManufacturerCache = value; }
        }

        private bool _ISObjectCachingEnabled = false;
        public bool ISObjectCachingEnabled
        {
            get { return _ISObjectCachingEnabled; }
            set { _ISObjectCachingEnabled = value; }
        }





    }
}
