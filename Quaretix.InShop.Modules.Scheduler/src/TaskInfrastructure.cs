/*
 * Bundles the services a scheduled task needs: database engine, logging, cache, configuration,
 * business core, languages, designer paths, SQL config and global utilities. It can be built from
 * the individual services, from an existing DesignerInfrastructure, or from just a
 * LanguageManager. createDesignerInfrastructure turns the bundle back into a
 * DesignerInfrastructure, copies the warehouse index and prepares the business core's language and
 * user nest. The object also carries a session, a user name and password, and warehouse data for
 * the task.
 */
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Modules.Scheduler
{
    public class TaskInfrastructure
    {
        /// <summary>
        /// The database engine, log, cache, SQL config and utilities are left null. DBEngine,
        /// SQLConfig and GlobalUtils can be filled in later through their setters, but LogObject
        /// and CacheManager have no setters and stay null.
        /// </summary>
        public TaskInfrastructure(ConfigManager configManager, 
            BusinessCore businessCore, 
            LanguageManager languageManager,
            DesignerPaths designerPaths, 
            ConfigManager globalAppSettings        
        )
        {
            this.dbEngine = null;
            this.logObject = null;
            this.cacheManager = null;
            this.configManager    = configManager   ;
            this.businessCore     = businessCore    ;
            this.languageManager  = languageManager ;
            this.designerPaths   = designerPaths  ;
            this.globalAppSettings = globalAppSettings;
            this.sqlConfig = null;
            this.globalUtils = null;         
        }

        /// <summary>
        /// Every reference is read from dgi, so dgi must not be null.
        /// </summary>
        public TaskInfrastructure(Quaretix.InShop.Designer.Modules.DesignerInfrastructure dgi)
        {
            this.dbEngine = dgi.DbEngine;
            this.logObject = dgi.LogObject;
            this.cacheManager = dgi.CacheManager;
            this.configManager    = dgi.ConfigManager   ;
            this.businessCore     = dgi.BusinessCore    ;
            this.languageManager  = dgi.LanguageManager ;
            this.designerPaths   = dgi.DesignerPaths  ;
            this.globalAppSettings = dgi.GlobalAppSettings;
            this.sqlConfig = dgi.SQLConfig;
            this.globalUtils = dgi.GlobalUtils;    
        }

        /// <summary>
        /// Only the language manager is set. Every other reference stays null and WarehouseId stays
        /// -1.
        /// </summary>
        public TaskInfrastructure(LanguageManager langManager)
        {
            this.languageManager = langManager;
        }

        public TaskInfrastructure(DBEngine dbEngine,
            LogObject logObject,
            CacheManager cacheManager,
            ConfigManager configManager, 
            BusinessCore businessCore, 
            LanguageManager languageManager,
            DesignerPaths designerPaths,
            ConfigManager globalAppSettings, 
            SQLConfig sqlConfig,
            GlobalUtils globalUtils
        )
        {
            this.dbEngine = dbEngine;
            this.logObject = logObject;
            this.cacheManager = cacheManager;
            this.configManager    = configManager   ;
            this.businessCore     = businessCore    ;
            this.languageManager  = languageManager ;
            this.designerPaths     = designerPaths   ;
            this.globalAppSettings = globalAppSettings;
            this.sqlConfig = sqlConfig;
            this.globalUtils = globalUtils;    
        }

        #region attributes

        private DBEngine dbEngine;
        private LogObject logObject;
        private Quaretix.InShop.Misc.Cache.CacheManager cacheManager;
        private ConfigManager configManager     ;
        private ConfigManager globalAppSettings ;
        private BusinessCore businessCore       ;
        private LanguageManager languageManager ;
        private Quaretix.InShop.Designer.Modules.DesignerPaths designerPaths;
        private SQLConfig sqlConfig;
        private Quaretix.InShop.Designer.Modules.GlobalUtils globalUtils;
        private Language defaultLanguage;
        private Language activeLanguage;
        private Session session = null;

        private InterModuleMethodInvoker interModuleMethodInvoker;

        private Currency defaultCurrency;

        #endregion
        #region properties

        public BusinessCore BusinessCore
        {
            get { return businessCore; }
            set { businessCore = value; }
        }

        public DBEngine DBEngine
        {
            get { return dbEngine; }
            set { dbEngine = value; }
        }

        public LogObject LogObject
        {
            get
            {
                return logObject;
            }
        }

        public Quaretix.InShop.Misc.Cache.CacheManager CacheManager
        {
            get
            {
                return cacheManager;
            }
        }

        private string uid;

        private string password;



        public ConfigManager ConfigManager
        {
            get { return configManager; }
        }

        public ConfigManager GlobalAppSettings
        {
            get { return globalAppSettings; }
        }


        public LanguageManager LanguageManager
        {
            get { return languageManager; }
        }

        public Quaretix.InShop.Designer.Modules.DesignerPaths DesignerPaths
        {
            get { return designerPaths; }
        }

        public Session Session
        {
            get 
            { 
                return session; 
            }
            set 
            { 
                session = value; 
            }
        }

        public Quaretix.InShop.Designer.Modules.GlobalUtils GlobalUtils
        {
            get { return globalUtils; }
            set { globalUtils = value; }
        }

        public SQLConfig SQLConfig
        {
            get { return sqlConfig; }
            set { sqlConfig = value; }
        }

        /// <summary>
        /// The default is -1 until set, and createDesignerInfrastructure copies it into the
        /// designer's WarehouseIndex.
        /// </summary>
        private int warehouseIndex = -1;

        public int WarehouseId
        {
            get { return warehouseIndex; }
            set { warehouseIndex = value; }
        }

        public string UserName
        {
            get { return uid; }
            set { uid = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        #endregion

        /// <summary>
        /// A FormPlacementManager of null and a final null argument are passed to
        /// DesignerInfrastructure. Each call sets the business core's ActiveLanguage to the default
        /// language. The "Server" nest is assigned only when a user session exists without a nest,
        /// so an existing nest is kept. The null check is on this object's BusinessCore while the
        /// changes go through pdi.BusinessCore.
        /// </summary>
        public DesignerInfrastructure createDesignerInfrastructure()
        {
            FormPlacementManager fpm = null;
            DesignerInfrastructure pdi = new DesignerInfrastructure(DBEngine, 
                    logObject, 
                    CacheManager, 
                    ConfigManager, 
                    BusinessCore, 
                    LanguageManager, 
                    DesignerPaths, 
                    GlobalAppSettings, 
                    fpm, 
                    SQLConfig, 
                    GlobalUtils, 
                    null);
            pdi.WarehouseIndex = warehouseIndex;
            if (BusinessCore != null)
            {
                pdi.BusinessCore.ActiveLanguage = pdi.BusinessCore.GetDefaultLanguage();
                if (pdi.BusinessCore.UserSession != null && pdi.BusinessCore.UserSession.UserNest == null)
                {
                    pdi.BusinessCore.UserSession.UserNest = pdi.BusinessCore.GetNest("Server");
                }
            }      
            return pdi;
        }

        private Quaretix.InShop.Misc.Configuration.WarehouseInfo warehouse;
        
        /// <summary>
        /// This is separate from WarehouseId, and createDesignerInfrastructure passes only the
        /// index, not this WarehouseInfo.
        /// </summary>
        public WarehouseInfo Warehouse
        {
            get { return warehouse; }            
            set { warehouse = value; }
        }        
    }
}
