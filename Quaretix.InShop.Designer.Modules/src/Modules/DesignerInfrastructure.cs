/*
 * Holds the shared services that designer modules work with. The database engine, log, cache,
 * configuration, business core, languages, paths, form placement, SQL config, utilities and module
 * manager come in through the constructor and are read through properties. It also keeps
 * per-session state: the session, warehouse index, active and default language, default currency,
 * help provider, task controller, and a table of shared objects keyed by ObjectIdentifier.
 * WarehouseInfo and ShopInfo read connection settings from configuration sections named after
 * WarehouseIndex, and keep the result until the index changes. Dispose disposes the database
 * engine and cache manager and drops most of the other references.
 */
using System;
using System.Collections;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.DatabaseLayer;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules
{
    public class DesignerInfrastructure : IDisposable
    {
        private DBEngine dbEngine;
        private LogObject logObject;
        private CacheManager cacheManager;
        private ConfigManager configManager;
        private ConfigManager globalAppSettings;
        private BusinessCore businessCore;
        private Session session = null;
        private LanguageManager languageManager;
        private DesignerPaths designerPaths;
        private int warehouseIndex = -1;
        private FormPlacementManager formPlacementManager;
        private SQLConfig sqlConfig;
        private GlobalUtils globalUtils;
        private ModuleManager moduleManager;
        private Language defaultLanguage;
        private Language activeLanguage;
        private InterModuleMethodInvoker interModuleMethodInvoker;
        private Currency defaultCurrency;
        private Quaretix.InShop.Misc.Configuration.ShopInfo _shopInfo = null;

        /// <summary>
        /// Holds at most one entry per ObjectIdentifier. It is created in the constructor, so it is
        /// not null after construction.
        /// </summary>
        private Hashtable objects;    // container for all created entities, which are shared between modules
        /// <summary>
        ///  identifiers of special shared entities (only one instance at any time)
        /// </summary>
        public enum ObjectIdentifier
        {
            FilterManager = 0 
        }

        /// <summary>
        /// gets SharedObject entyties (only one instance at any time) according to the specified ObjectIdentifier
        /// </summary>
        /// <param name="objectIdentifier"></param>
        /// <returns></returns>
        public object GetObjectFromHashtable(ObjectIdentifier objectIdentifier)
        {
            // The Hashtable indexer returns null when nothing was stored under the identifier, so
            // callers must test the result for null; no exception is raised.
            return objects[objectIdentifier];
        }

        /// <summary>
        /// sets SharedObject entyty (only one instance at any time) to hashtable according to specified parameters
        /// </summary>
        /// <param name="objectIdentifier"></param>
        /// <param name="aObject"></param>
        public void SetObjectToHashtable(ObjectIdentifier objectIdentifier, object aObject)
        {
            // Hashtable.Add throws on a duplicate key, so an existing entry is overwritten in
            // place instead. Calling this twice with the same identifier leaves only the second
            // object.
            if (objects.ContainsKey(objectIdentifier))
                objects[objectIdentifier] = aObject;
            else
                objects.Add(objectIdentifier, aObject);
        }
        /// <summary>
        /// gets all container for all SharedObject entities (only one instance at any time) as Hashtable
        /// SharedObject entities are share between modules
        /// </summary>
        public Hashtable Objects
        {
            get
            {
                // Returns the live table, not a copy, so entries a caller adds or removes here are
                // seen by GetObjectFromHashtable.
                return objects;
            }
        }

        /// <summary>
        /// Needs HelpProvider to be assigned first, because all three calls go through it. The
        /// control then opens the help file at the given topic keyword when help is asked for on
        /// it.
        /// </summary>
        public void SetHelpTopic(Control control, string topic)
        {
            HelpProvider.SetShowHelp(control, true);
            HelpProvider.SetHelpNavigator(control, HelpNavigator.Topic);
            HelpProvider.SetHelpKeyword(control, topic);
        }

        /// <summary>
        /// Only stores the references it is given. Session, the languages, currency, help provider
        /// and method invoker stay unset until their setters run, and WarehouseIndex starts at -1.
        /// </summary>
        public DesignerInfrastructure(DBEngine dbEngine, LogObject logObject, CacheManager cacheManager, ConfigManager configManager, BusinessCore businessCore,
            LanguageManager languageManager, DesignerPaths designerPaths, ConfigManager globalAppSettings, FormPlacementManager formPlacementManager,
            SQLConfig sqlConfig, GlobalUtils globalUtils, ModuleManager moduleManager)
        {
            this.dbEngine = dbEngine;
            this.logObject = logObject;
            this.cacheManager = cacheManager;
            this.configManager = configManager;
            this.businessCore = businessCore;
            this.languageManager = languageManager;
            this.designerPaths = designerPaths;
            this.globalAppSettings = globalAppSettings;
            this.formPlacementManager = formPlacementManager;
            this.sqlConfig = sqlConfig;
            this.globalUtils = globalUtils;
            this.moduleManager = moduleManager;

            this.objects = new Hashtable();
        }

        /// <summary>
        /// Settable, so Dispose disposes whatever engine is assigned at that moment, not
        /// necessarily the one passed to the constructor.
        /// </summary>
        public DBEngine DbEngine
        {
            get { return dbEngine; }
            set { dbEngine = value; }
        }

        public ModuleManager ModuleManager
        {
            get { return moduleManager; }
        }

        public LogObject LogObject
        {
            get { return logObject; }
        }

        public CacheManager CacheManager
        {
            get { return cacheManager; }
        }

        public ConfigManager ConfigManager
        {
            get { return configManager; }
        }

        public ConfigManager GlobalAppSettings
        {
            get { return globalAppSettings; }
        }

        public BusinessCore BusinessCore
        {
            get { return businessCore; }
            set { businessCore = value; }
        }

        public LanguageManager LanguageManager
        {
            get { return languageManager; }
        }

        public DesignerPaths DesignerPaths
        {
            get { return designerPaths; }
        }

        public Session Session
        {
            get { return session; }
            set { session = value; }
        }

        /// <summary>
        /// Both WarehouseInfo and ShopInfo compare their cached index with this value, so changing
        /// it makes the next read of either property load again from configuration.
        /// </summary>
        public int WarehouseIndex
        {
            get { return warehouseIndex; }
            set { warehouseIndex = value ; }
        }

        public FormPlacementManager FormPlacementManager
        {
            get
            {
                return formPlacementManager;
            }
        }

        public SQLConfig SQLConfig
        {
            get { return sqlConfig; }
        }
        
        public GlobalUtils GlobalUtils
        {
            get { return globalUtils; }
        }

        /// <summary>
        /// raised when active language is changed
        /// </summary>
        public event EventHandler OnActiveLanguageChanged;

        /// <summary>
        /// Unlike ActiveLanguage and DefaultCurrency, this setter raises no event and does not pass
        /// the value on to BusinessCore.
        /// </summary>
        public Language DefaultLanguage
        {
            get
            {
                return defaultLanguage;
            }
            set
            {
                if (defaultLanguage != value)
                {
                    defaultLanguage = value;
                }
            }
        }

        public Language ActiveLanguage
        {
            get
            {
                return activeLanguage;
            }
            set
            {
                // Nothing happens when the same value is assigned again, so handlers run only on a
                // real change.
                if (activeLanguage != value)
                {
                    activeLanguage = value;
                    // BusinessCore is updated before the event is raised, so handlers already see
                    // the new language there. This needs businessCore to be set, which is no
                    // longer true after Dispose.
                    businessCore.ActiveLanguage = activeLanguage;
                    if (OnActiveLanguageChanged != null) OnActiveLanguageChanged(this, new EventArgs());
                }
            }
        }


        public InterModuleMethodInvoker InterModuleMethodInvoker
        {
            get
            {
                return interModuleMethodInvoker;
            }
            set
            {
                interModuleMethodInvoker = value;
            }
        }

        public Currency DefaultCurrency
        {
            get
            {
                return defaultCurrency;
            }
            set
            {
                // As with ActiveLanguage, OnDefaultCurrencyChanged is raised only when the
                // assigned value differs from the current one.
                if (defaultCurrency != value)
                {
                    defaultCurrency = value;
                    if (OnDefaultCurrencyChanged != null) OnDefaultCurrencyChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// raised when default currency is changed
        /// </summary>
        public event EventHandler OnDefaultCurrencyChanged;

        /// <summary>
        /// Replaces any existing ordering of the collection with one ordering by the named
        /// constraint, descending when isDescDirection is true.
        /// </summary>
        public void AddConstraintToCollection(BasicCollection collection, string constraintName, bool isDescDirection)
        {
            // Clearing happens before the lookup. When EConstraintMissing is raised and swallowed
            // below, the collection is left with no ordering at all, not with its previous one.
            collection.DynamicSql.Ordering.Clear();
            try
            {
                Quaretix.InShop.BusinessLayer.DynSql.Ordering ordering = new Quaretix.InShop.BusinessLayer.DynSql.Ordering(businessCore.Config.GetConstraint(constraintName));
                ordering.IsDesc = isDescDirection;
                collection.DynamicSql.Ordering.Add(ordering);
            }
            catch (Quaretix.InShop.BusinessLayer.BusinessConfig.EConstraintMissing) {}
        }

        private Quaretix.InShop.Misc.Configuration.WarehouseInfo _warehouseInfo;
        /// <summary>
        /// gets information about current warehouse database connection
        /// </summary>
        public Quaretix.InShop.Misc.Configuration.WarehouseInfo WarehouseInfo
        {
            get
            {
                  // information about current warehouse is read from the configuration
                  // only when it had not been read before or when current warehouse is changed

                  if (_warehouseInfo != null && _warehouseInfo.WarehouseIndex == WarehouseIndex)     // use cached value
                      return _warehouseInfo;
                  
                  // For example, WarehouseIndex 2 reads the section
                  // "Shop.DatabaseLayer.ConnectionString.2".
                  string sqlKey = "Shop.DatabaseLayer.ConnectionString." + WarehouseIndex;
                  string serverName = ConfigManager.ReadValue(sqlKey, "SQLSERVER");
                  string databaseName = ConfigManager.ReadValue(sqlKey, "DATABASENAME");
                  string shopName = ConfigManager.ReadValue(sqlKey, "ShopName");

                  // The index stored in the new object is what the cache test at the top compares
                  // against on the next read.
                  _warehouseInfo = new Quaretix.InShop.Misc.Configuration.WarehouseInfo(warehouseIndex, serverName, databaseName, shopName);

                  return _warehouseInfo;
            }
        }

        /// <summary>
        /// gets information about current web shop connection
        /// </summary>
        public Quaretix.InShop.Misc.Configuration.ShopInfo ShopInfo
        {
            get
            {
                // information about current web shop is read from the configuration
                // only when it had not been read before or when current warehouse is changed

                if (_shopInfo != null && _shopInfo.WarehouseIndex == WarehouseIndex)     // use cached value
                    return _shopInfo;
                
                // For example, WarehouseIndex 2 looks for the section "Shop.Connection.2".
                string sectionName = "Shop.Connection." + WarehouseIndex.ToString();

                // When the section does not exist, a ShopInfo holding only the index is built and
                // cached. The property therefore does not return null, and the missing section is
                // not checked again until the index changes.
                if (ConfigManager.SectionExists(sectionName))
                {
                    string shopWWWAddress = ConfigManager.ReadValue(sectionName, "WWWAddress");
                    string shopFtpAddress = ConfigManager.ReadValue(sectionName, "FtpAddress");
                    string shopFtpPassword = ConfigManager.ReadValue(sectionName, "FtpPassword");
                    string shopFtpUser = ConfigManager.ReadValue(sectionName, "FtpUser");
                    string shopServerUser = ConfigManager.ReadValue(sectionName, "ServerUser");
                    string shopServerPassword = ConfigManager.ReadValue(sectionName, "ServerPassword");

                    _shopInfo = new Quaretix.InShop.Misc.Configuration.ShopInfo(warehouseIndex, shopWWWAddress, shopFtpAddress, shopFtpUser, shopFtpPassword, shopServerUser, shopServerPassword);
                }
                else
                {
                    _shopInfo = new Quaretix.InShop.Misc.Configuration.ShopInfo(warehouseIndex);
                }

                return _shopInfo;
            }
        }

        /// <summary>
        /// Must be assigned before SetHelpTopic is called.
        /// </summary>
        private HelpProvider _helpProvider;
        public HelpProvider HelpProvider
        {
            get
            {
                return _helpProvider;
            }
            set
            {
                _helpProvider = value;
            }
        }


        private ITaskServiceController _taskServiceController;
        /// <summary>
        /// Creates the controller on first use by loading the named type from the assembly
        /// "TaskServiceController", which must be loadable at run time. Init receives this
        /// infrastructure. A controller assigned through the setter is returned as it is, without
        /// Init being called.
        /// </summary>
        private ITaskServiceController getTaskServiceController()
        {
            if (_taskServiceController != null)
                return _taskServiceController;
            _taskServiceController = (ITaskServiceController)Activator.CreateInstance("TaskServiceController", "Quaretix.InShop.Designer.Modules.Scheduler.TaskServiceController").Unwrap();
            _taskServiceController.Init(this);
            return _taskServiceController;
        }
        public ITaskServiceController TaskServiceController
        {
            get { return getTaskServiceController(); }
            // Assigning null makes the next read create and initialise a new controller.
            set { _taskServiceController = value; }
        }

        /// <summary>
        /// Only the database engine and cache manager are disposed; the other services are just
        /// dereferenced. The null checks make a second call harmless. After this call, getters
        /// return null, and members that reach businessCore or configManager would throw.
        /// </summary>
        public void Dispose()
        {
            if (dbEngine != null)
            {
                dbEngine.Dispose();
                dbEngine = null;
            }

            logObject = null;

            if (cacheManager != null)
            {
                cacheManager.Dispose();
                cacheManager = null;
            }

            configManager = null;

            globalAppSettings = null;
            
            businessCore = null;

            languageManager = null;

            designerPaths = null;

            session = null;

            formPlacementManager = null;

            sqlConfig = null;
     
            moduleManager = null;
        }
    }
}
