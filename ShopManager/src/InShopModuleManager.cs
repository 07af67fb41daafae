/*
 * Loads shop extension assemblies from a configured modules folder and routes template tags,
 * actions and events to processor objects inside them, using metadata rows kept in the database.
 * RegisterModules and RegisterModule reflect over each assembly and write its rows in one
 * transaction: module, event interfaces, tag and action processors, tags, actions, parameters,
 * page identifiers and event subscriptions. ProcessTag, GetCollection, ProcessAction and
 * ProcessEvent later read those rows back through a per-instance dictionary, the shared cache and
 * stored procedures to find the class to create. Loaded assemblies sit in a container shared
 * through the application state, while created processors and event lookups live only as long as
 * one manager instance. Supplied parameters are checked against the registered ones, filled with
 * stored defaults, and converted or rejected before the processor is called.
 */
#pragma warning disable 1591

namespace Quaretix.InShop.ShopManager
{
    using System;
    using System.Web;
    using System.IO;
    using System.Reflection;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    
    using Quaretix.InShop.DatabaseLayer;
    using Quaretix.InShop.Misc.Configuration;
    using Quaretix.InShop.Misc.Logging;
    using Quaretix.InShop.Misc.Cache;
    using Quaretix.InShop.Misc;
    using Quaretix.InShop.Modules;
    using Quaretix.InShop.Modules.StatLog;
    using Quaretix.InShop.BusinessLayer;

    using EInShopModuleTagIsNotExists = Quaretix.InShop.Modules.EInShopModuleTagIsNotExists;
    using EInShopModuleTagIsDisabled = Quaretix.InShop.Modules.EInShopModuleTagIsDisabled;
    using EInShopModuleIncorrectTagType = Quaretix.InShop.Modules.EInShopModuleIncorrectTagType;
    using EInShopModuleTagMissingRequiredParameter = Quaretix.InShop.Modules.EInShopModuleTagMissingRequiredParameter;
    using EInShopModuleTagParameterDataTypeMismatch = Quaretix.InShop.Modules.EInShopModuleTagParameterDataTypeMismatch;


	/// <summary>
	/// Each instance keeps its own tag infos, event subscriber lists and created processors for its
	/// lifetime. A new instance therefore starts with empty processor containers, but it reuses
	/// assemblies already loaded into the shared module container.
	/// </summary>
	public class InShopModuleManager
	{
        /// <summary>
        /// These dependencies are handed unchanged to each InShopModuleInfrastructure passed to a
        /// processor's Initialize. dbEngine also runs every metadata query and every registration
        /// insert.
        /// </summary>
        private DBEngine dbEngine;
        private Quaretix.InShop.Misc.Cache.CacheManager cacheManager;
        private Quaretix.InShop.Misc.Logging.LogObject logObject;
        private Quaretix.InShop.Misc.Configuration.ConfigManager configManager;
        private BusinessCore businessCore;

        /// <summary>
        /// Shared with other managers when running under an HttpContext, so an assembly loaded for
        /// one request is found by ModuleID in later ones.
        /// </summary>
        private InShopModuleManager.InShopModuleContainer inshopModuleContainer = null;
        /// <summary>
        /// Both processor containers hold only processors created by this instance. A lookup by ID
        /// that misses creates, initializes and adds a new processor.
        /// </summary>
        private InShopModuleManager.InShopTagProcessorContainer inshopTagProcessorContainer = null;
        private InShopModuleManager.InShopActionProcessorContainer inshopActionProcessorContainer = null;

        private HttpSessionState frontEndSession;

        /// <summary>
        /// Also cast to ShopManager for the DebugToDB calls made while loading processors, so those
        /// paths need a ShopManager instance here.
        /// </summary>
        private IBaseShopManager shopManager;

        private Quaretix.InShop.Modules.StatLog.Logger statLogger;

        /// <summary>
        /// Subscribers per event interface, keyed by the upper-cased interface name and created on
        /// first use by getEventProcessorInfos. Lists are kept even when empty, so each interface
        /// is queried at most once per instance.
        /// </summary>
        private Dictionary<string,List<InShopModuleManager.InShopEventInfo>> eventProcessorInfosTable = null;
        //in shop tag info
        private Dictionary<string, InShopModuleManager.InShopTagInfo> _tagInfos = new Dictionary<string, InShopModuleManager.InShopTagInfo>();

        /// <summary>
        /// Stores the dependencies and picks the module container. With a current HttpContext it
        /// uses the one under the application key objectInShopModuleContainer, creating and storing
        /// it on first use; otherwise it uses a container private to this instance.
        /// </summary>
        public InShopModuleManager(DBEngine dbEngine, CacheManager cacheManager, LogObject logObject, ConfigManager configManager, BusinessCore businessCore, 
                                    HttpSessionState frontEndSession, IBaseShopManager shopManager, Quaretix.InShop.Modules.StatLog.Logger statLogger) {
            this.dbEngine = dbEngine;
            this.cacheManager = cacheManager;
            this.logObject = logObject;
            this.configManager = configManager;
            this.businessCore = businessCore;

            this.frontEndSession = frontEndSession;

            this.shopManager = shopManager;
            this.statLogger = statLogger;

			if ( HttpContext.Current != null ) {
				inshopModuleContainer = (InShopModuleManager.InShopModuleContainer)HttpContext.Current.Application.Get("objectInShopModuleContainer");

				//pokud takovy objekt neexistuje vytvorime jej a ulozime do aplikace
				if ( inshopModuleContainer == null ) {
					inshopModuleContainer = new InShopModuleManager.InShopModuleContainer();
					HttpContext.Current.Application["objectInShopModuleContainer"] = inshopModuleContainer;
				}
            } else
                //Vypadek..
				inshopModuleContainer = new InShopModuleManager.InShopModuleContainer();

            // The processor containers are always new, so processors are created and Initialize is
            // called again for every manager instance, even when their assembly is already loaded.
            inshopTagProcessorContainer = new InShopModuleManager.InShopTagProcessorContainer();
            inshopActionProcessorContainer = new InShopModuleManager.InShopActionProcessorContainer();
            
           
        }

        #region class InShopModuleContainer

            /// <summary>
            /// List of loaded module assemblies. Add and both lookups lock on the container because
            /// one instance can be reached by concurrent requests through the application state.
            /// </summary>
            internal class InShopModuleContainer
            {
                private List<InShopModuleManager.InShopModuleInfo> modules = new List<InShopModuleManager.InShopModuleInfo>();
                #region constructor

                public InShopModuleContainer() {
                }
        
                #endregion

                #region properties

                public List<InShopModuleManager.InShopModuleInfo> Modules
                {
                    get {
                        return modules; 
                    }
                }
                #endregion

                #region add
                public void Add(InShopModuleManager.InShopModuleInfo mInfo)
                {
                    lock (this) {
                        modules.Add(mInfo);
                    }
                }
                #endregion

                #region get module by ID

                /// <summary>
                /// Linear scan that returns the first entry with a matching ModuleID, skipping null
                /// entries. Returns null when nothing matches, which makes the callers load the
                /// assembly.
                /// </summary>
                public InShopModuleManager.InShopModuleInfo GetModuleByID(int moduleID) {
                    lock (this) {
                        InShopModuleManager.InShopModuleInfo Result = null;

                        for (int i = 0; i < modules.Count; i++)
                        {
                            InShopModuleManager.InShopModuleInfo mInfo = modules[i];

                            if (mInfo != null && mInfo.ModuleID == moduleID) {
                                Result = mInfo; break;
                            }
                        }

                        return Result;
                    }
                }

                #endregion

                #region get module by name

                /// <summary>
                /// Matches names case-insensitively by lowering both sides, so "Catalog" and
                /// "CATALOG" find the same entry. Returns null when nothing matches; moduleName
                /// must be non-null.
                /// </summary>
                public InShopModuleManager.InShopModuleInfo GetModuleByName(string moduleName) {
                    lock (this) {
                        InShopModuleManager.InShopModuleInfo Result = null;

                        foreach (InShopModuleManager.InShopModuleInfo mInfo in modules) {
                            if (mInfo.ModuleName.ToLower().CompareTo(moduleName.ToLower()) == 0) {
                                Result = mInfo; break;
                            }
                        }

                        return Result;
                    }
                }

                #endregion

            }
        #endregion

        #region class InShopModuleInfo

			/// <summary>
			/// Describes one loaded assembly: its registered ID, its full path on disk and the
			/// Assembly returned by Assembly.LoadFrom.
			/// </summary>
			internal class InShopModuleInfo
			{
				private int moduleID;
				private string moduleName;
				private string moduleFileName;
				private Assembly assemblyInstance;

				#region properties

				public int ModuleID
				{ get { return moduleID; } set { moduleID = value; } }
				public string ModuleName
				{ get { return moduleName; } set { moduleName = value; } }
				public string ModuleFileName
				{ get { return moduleFileName; } set { moduleFileName = value; } }
				public Assembly AssemblyInstance
				{ get { return assemblyInstance; } set { assemblyInstance = value; } }

				#endregion

				#region constructor

				public InShopModuleInfo() {
				}

				#endregion
			}
		
        #endregion

        #region  class InShopTagProcessorContainer

            /// <summary>
            /// Per-manager list of created tag processors; unlike the module container, it takes no
            /// lock.
            /// </summary>
            internal class InShopTagProcessorContainer
            {
                private List<InShopModuleManager.InShopTagProcessorInfo> tagProcessors = new List<InShopModuleManager.InShopTagProcessorInfo>();

                #region properties

                public List<InShopModuleManager.InShopTagProcessorInfo> TagProcessors {
                    get { return tagProcessors; }
                }

                #endregion

                #region get tag processor instance by ID

                /// <summary>
                /// Returns the first processor with the given TagProcessorID, or null, which tells
                /// GetTagProcessorInstance to create one.
                /// </summary>
                public InShopModuleManager.InShopTagProcessorInfo GetTagProcessorByID(int tagProcessorID) {
                    InShopModuleManager.InShopTagProcessorInfo Result = null;

                    foreach (InShopModuleManager.InShopTagProcessorInfo tInfo in tagProcessors) {
                        if (tInfo.TagProcessorID == tagProcessorID) {
                            Result = tInfo; break;
                        }
                    }

                    return Result;
                }
                #endregion
            }

        #endregion

        #region class TagProcessorInfo
			/// <summary>
			/// Pairs a registered tag processor ID with its created and initialized instance.
			/// </summary>
			internal class InShopTagProcessorInfo
			{
				private int tagProcessorID;
				private IInShopModuleTagProcessor tagProcessorInstance;

				public InShopTagProcessorInfo() {
				}

				public InShopTagProcessorInfo(int tagProcessorID, IInShopModuleTagProcessor tagProcessorInstance) {
					this.tagProcessorID = tagProcessorID;
					this.tagProcessorInstance = tagProcessorInstance;
				}

				#region properties

				public int TagProcessorID { get { return tagProcessorID; } set { tagProcessorID = value; } }
				public IInShopModuleTagProcessor TagProcessorInstance { get { return tagProcessorInstance; } set { tagProcessorInstance = value; } }

				#endregion
			}
        #endregion

        #region class TagInfo

			/// <summary>
			/// Tag metadata read from the database by GetTagInfo and GetTagPreCompilableType.
			/// TagType is cast to InShopModuleTagType and PreCompilableType to
			/// InShopModulePrecompilableType where they are used.
			/// </summary>
			internal class InShopTagInfo
			{
				private int tagID;
				private int tagProcessorID;
				private int moduleID;
				private string moduleFileName;
				private string className;
				private string tagName;
				private int tagType;
				private bool enabled;
				private int precompilableType;
				private List<InShopModuleManager.InShopTagParameterInfo> tagParameters;

				#region properties

				public int TagID { get { return tagID; } set { tagID = value; } }
				public int TagProcessorID { get { return tagProcessorID; } set { tagProcessorID = value; } }
				public int ModuleID { get { return moduleID; } set { moduleID = value; } }
				public string ModuleFileName { get { return moduleFileName; } set { moduleFileName = value; } }
				public string ClassName { get { return className; } set { className = value; } }
				public string TagName { get { return tagName; } set { tagName = value; } }
				public int TagType { get { return tagType; } set { tagType = value; } }
				public bool Enabled { get { return enabled; } set { enabled = value; } }
				public int PreCompilableType { get { return precompilableType; } set { precompilableType = value; } }

				public List<InShopModuleManager.InShopTagParameterInfo> TagParameters {
					get { return tagParameters; }
					set { tagParameters = value; }
				}
				#endregion

				#region constructor

				public InShopTagInfo() {
				}

				#endregion
			}


			/// <summary>
			/// One registered tag parameter. DefaultValue is already converted to ParamType, and
			/// its runtime type is what supplied values are compared against.
			/// </summary>
			internal class InShopTagParameterInfo
			{
				private int paramID;
				private string paramName;
				private Type paramType;
				private object defaultValue;

				private bool required;

				#region properties

				public int ParamID { get { return paramID; } set { paramID = value; } }
				public string ParamName { get { return paramName; } set { paramName = value; } }
				public Type ParamType { get { return paramType; } set { paramType = value; } }
				public object DefaultValue { get { return defaultValue; } set { defaultValue = value; } }
				public bool Required { get { return required; } set { required = value; } }
				#endregion
			}

		#endregion

        #region class ActionProcessorContainer
            /// <summary>
            /// Per-manager list of created action processors. Event subscribers use the same list,
            /// since they are identified by action processor IDs.
            /// </summary>
            internal class InShopActionProcessorContainer
            {
                private List<InShopModuleManager.InShopActionProcessorInfo> actionProcessors = new List<InShopModuleManager.InShopActionProcessorInfo>();

                #region properties

                public List<InShopModuleManager.InShopActionProcessorInfo> ActionProcessors {
                    get { return actionProcessors; }
                }

                #endregion

                #region get action processor instance by ID

                /// <summary>
                /// Returns the first entry with the given ActionProcessorID, or null, which makes
                /// the caller run InitActionProcessor.
                /// </summary>
                public InShopModuleManager.InShopActionProcessorInfo GetActionProcessorByID(int actionProcessorID) {
                    InShopModuleManager.InShopActionProcessorInfo Result = null;

                    foreach (InShopModuleManager.InShopActionProcessorInfo aInfo in actionProcessors) {
                        if (aInfo.ActionProcessorID == actionProcessorID) {
                            Result = aInfo;
                            break;
                        }
                    }

                    return Result;
                }
                #endregion
            }

        #endregion

        #region class ActionProcessorInfo
			/// <summary>
			/// Pairs a registered action processor ID with its initialized instance.
			/// </summary>
			internal class InShopActionProcessorInfo
			{
				private int actionProcessorID;
				private IInShopModuleActionProcessor actionProcessorInstance;

				public InShopActionProcessorInfo() {
				}

				public InShopActionProcessorInfo(int actionProcessorID, IInShopModuleActionProcessor actionProcessorInstance) {
					this.actionProcessorID = actionProcessorID;
					this.actionProcessorInstance = actionProcessorInstance;
				}

				#region properties

				public int ActionProcessorID { get { return actionProcessorID; } set { actionProcessorID = value; } }
				public IInShopModuleActionProcessor ActionProcessorInstance { get { return actionProcessorInstance; } set { actionProcessorInstance = value; } }
				#endregion

			}

		#endregion

        #region class EventInfo
			/// <summary>
			/// One subscriber row for an event interface, as read by getEventProcessorInfos. It
			/// carries what InitActionProcessor needs to load the assembly and create the class.
			/// </summary>
			internal class InShopEventInfo
			{
				private int actionProcessorID;
				private int moduleID;
				private string moduleFileName;
				private string className;

				#region properties
				public int ActionProcessorID { get { return actionProcessorID; } set { actionProcessorID = value; } }
				public int ModuleID { get { return moduleID; } set { moduleID = value; } }
				public string ModuleFileName { get { return moduleFileName; } set { moduleFileName = value; } }
				public string ClassName { get { return className; } set { className = value; } }
				#endregion
			}
		#endregion

        #region class ActionInfo
			/// <summary>
			/// Action metadata loaded by GetActionInfo, with the processor class and module file
			/// needed to create its processor.
			/// </summary>
			internal class InShopActionInfo
			{
				private int actionID;
				private int actionProcessorID;
				private int moduleID;
				private string moduleFileName;
				private string className;
				private string actionName;
				private bool enabled;
				private List<InShopModuleManager.InShopActionParameterInfo> actionParameters;
				#region properties

				public int ActionID { get { return actionID; } set { actionID = value; } }

				public int ActionProcessorID { get { return actionProcessorID; } set { actionProcessorID = value; } }

				public int ModuleID {
					get { return moduleID; }
					set { moduleID = value; }
				}
				public string ModuleFileName {
					get { return moduleFileName; }
					set { moduleFileName = value; }
				}

				public string ClassName {
					get { return className; }
					set { className = value; }
				}
				public string ActionName {
					get { return actionName; }
					set { actionName = value; }
				}
				public bool Enabled {
					get { return enabled; }
					set { enabled = value; }
				}

				public List<InShopModuleManager.InShopActionParameterInfo> ActionParameters {
					get { return actionParameters; }
					set { actionParameters = value; }
				}
				#endregion
			}

			/// <summary>
			/// One registered action parameter; DefaultValue is converted to ParamType by the shop
			/// manager when loaded.
			/// </summary>
			internal class InShopActionParameterInfo
			{
				private int paramID;
				private string paramName;
				private Type paramType;
				private object defaultValue;

				private bool required;

				#region properties

				public int ParamID {
					get { return paramID; }
					set { paramID = value; }
				}
				public string ParamName {
					get { return paramName; }
					set { paramName = value; }
				}
				public Type ParamType {
					get { return paramType; }
					set { paramType = value; }
				}
				public object DefaultValue {
					get { return defaultValue; }
					set { defaultValue = value; }
				}
				public bool Required {
					get { return required; }
					set { required = value; }
				}
				#endregion
			}

		#endregion

        #region get ActionProcessor instance by action name
        /// <summary>
        /// Resolves action metadata by lower-cased name, first from the cache and otherwise from
        /// two stored procedures: the action row, then its parameter rows. The result is cached for
        /// one day. An unknown name throws EInShopModuleActionIsNotExists, so the method never
        /// returns null.
        /// </summary>
        private InShopModuleManager.InShopActionInfo GetActionInfo(string actionName) {
            string actName = actionName.ToLower();

            //Pokusi se ziskat informace o akci z cache
            InShopModuleManager.InShopActionInfo actInfo = (InShopModuleManager.InShopActionInfo)(cacheManager.Get(CacheObjectTypes.ActionInfo, 
                                                                                                    actName, 0, 0, 0, 0, 0));
            //pokud akce v cache neni, nacte se z databaze
            if (actInfo == null) {
                // The procedure receives the lower-cased name, and only the first returned row is
                // read.
                using (SqlDataReader read = dbEngine.ExecuteReader("SMA_InShopModuleAction_GetActionInfo", actName)) {
                    if (read.Read()) {
                        actInfo = new InShopModuleManager.InShopActionInfo();

                        actInfo.ClassName = Convert.ToString(read["strClassName"]);
                        actInfo.Enabled = Convert.ToBoolean(read["bitEnabled"]);
                        actInfo.ModuleFileName = Convert.ToString(read["strModuleFileName"]);
                        actInfo.ModuleID = Convert.ToInt32(read["intModuleID"]);
                        actInfo.ActionID = Convert.ToInt32(read["intActionID"]);
                        actInfo.ActionName = Convert.ToString(read["strActionName"]);
                        actInfo.ActionProcessorID = Convert.ToInt32(read["intActionProcessorID"]);
                        actInfo.ActionParameters = new List<InShopModuleManager.InShopActionParameterInfo>();

                        using (SqlDataReader readParams = dbEngine.ExecuteReader("SMA_InShopModuleActionParameter_GetActionParameters", actInfo.ActionID)) {
                            while (readParams.Read()) {
                                InShopModuleManager.InShopActionParameterInfo pInfo = new InShopModuleManager.InShopActionParameterInfo();

                                pInfo.ParamID = Convert.ToInt32(readParams["intParamID"]);
                                pInfo.ParamName = Convert.ToString(readParams["strParamName"]);
                                pInfo.Required = Convert.ToBoolean(readParams["bitRequired"]);
                                // Type.GetType needs a name it can resolve, such as System.Int32;
                                // an unresolvable name leaves ParamType null.
                                pInfo.ParamType = Type.GetType(Convert.ToString(readParams["strParamType"]));

                                // Action defaults go through the shop manager's conversion,
                                // whereas tag defaults use ConvertStoredDefault.
                                pInfo.DefaultValue = shopManager.ConvertToSystemType(readParams["strDefaultValue"], pInfo.ParamType);

                                actInfo.ActionParameters.Add(pInfo);
                            }
                        }

                        //ulozi akci do cache po dobu 24 hodin
                        cacheManager.Add(CacheObjectTypes.ActionInfo, actName, actInfo, 0, 0, 0, 0, 0, 1, DateTime.Now.AddDays(1));
                    } else
                        throw new EInShopModuleActionIsNotExists(actionName);
                }
            }

            return actInfo;
        }

        /// <summary>
        /// Returns the processor kept for the action's ActionProcessorID, creating and initializing
        /// one on its first request in this manager instance.
        /// </summary>
        private IInShopModuleActionProcessor GetActionProcessorInstance(InShopModuleManager.InShopActionInfo actionInfo) {
            InShopModuleManager.InShopActionProcessorInfo apInfo = inshopActionProcessorContainer.GetActionProcessorByID(actionInfo.ActionProcessorID);

            if (apInfo != null) {
                return apInfo.ActionProcessorInstance;
            } else {
                apInfo = InitActionProcessor(actionInfo.ActionProcessorID, actionInfo.ModuleID, actionInfo.ClassName, actionInfo.ModuleFileName);

                return apInfo.ActionProcessorInstance;
            }
        }
        /// <summary>
        /// Same lookup for an event subscriber row. Events and actions share ActionProcessorID, so
        /// a processor created for one serves the other within the same instance.
        /// </summary>
        private IInShopModuleActionProcessor GetActionProcessorInstance(InShopModuleManager.InShopEventInfo eventInfo)
        {
            InShopModuleManager.InShopActionProcessorInfo apInfo = inshopActionProcessorContainer.GetActionProcessorByID(eventInfo.ActionProcessorID);

            if (apInfo != null) {
                return apInfo.ActionProcessorInstance;
            } else {
                apInfo = InitActionProcessor(eventInfo.ActionProcessorID, eventInfo.ModuleID, eventInfo.ClassName, eventInfo.ModuleFileName);

                return apInfo.ActionProcessorInstance;
            }
        }

        #region init action processor
        /// <summary>
        /// Loads the module assembly if no shared container entry has this ModuleID, then creates
        /// ClassName from it. The processor is kept only if Initialize returns true; otherwise
        /// EInShopModuleInitError names the module file. Because GetType is called with
        /// throwOnError true, a class missing from the assembly throws.
        /// </summary>
        private InShopModuleManager.InShopActionProcessorInfo InitActionProcessor(int ActionProcessorID, int ModuleID, string ClassName, string ModuleFileName) {
            (shopManager as ShopManager).DebugToDB("InitActionProcessor starting");
            InShopModuleManager.InShopModuleInfo mInfo = inshopModuleContainer.GetModuleByID(ModuleID);

            if (mInfo == null) {
                (shopManager as ShopManager).DebugToDB("InitActionProcessor loading");
                //kontejner s nactenymi moduly neobsahuje pozadovany modul, zkusi se modul nacist
                mInfo = new InShopModuleManager.InShopModuleInfo();
                // The full path is the application's physical root, then the ModulesFolder value
                // of the Shop.Modules section, then the registered file name. Loading a new
                // assembly therefore needs a current HttpContext.
                mInfo.ModuleFileName = Path.Combine(Path.Combine(HttpContext.Current.Request.PhysicalApplicationPath, configManager.ReadValue("Shop.Modules", "ModulesFolder")), ModuleFileName);
                mInfo.ModuleID = ModuleID;
                mInfo.AssemblyInstance = Assembly.LoadFrom(mInfo.ModuleFileName);
                (shopManager as ShopManager).DebugToDB("InitActionProcessor loaded");
            inshopModuleContainer.Add(mInfo);
            }

            InShopModuleManager.InShopActionProcessorInfo apInfo = new InShopModuleManager.InShopActionProcessorInfo();
            apInfo.ActionProcessorID = ActionProcessorID;
            (shopManager as ShopManager).DebugToDB("InitActionProcessor CreateInstance");

            // Activator.CreateInstance needs a public parameterless constructor, and a class that
            // does not implement IInShopModuleActionProcessor fails the cast.
            apInfo.ActionProcessorInstance = (IInShopModuleActionProcessor)Activator.CreateInstance(mInfo.AssemblyInstance.GetType(ClassName, true));
            (shopManager as ShopManager).DebugToDB("InitActionProcessor Initialize");
            // Each processor receives its own infrastructure object built from this manager's
            // dependencies.
            if (apInfo.ActionProcessorInstance.Initialize(new InShopModuleInfrastructure(dbEngine, logObject, cacheManager, businessCore, frontEndSession, shopManager, statLogger))) {
                inshopActionProcessorContainer.ActionProcessors.Add(apInfo);
                (shopManager as ShopManager).DebugToDB("action processor initialized");
                return apInfo;
            } else
                throw new EInShopModuleInitError(mInfo.ModuleFileName);
        }

        #endregion

        #endregion

        #region get InShop module tag info by tag name
        /// <summary>
        /// Resolves tag metadata by lower-cased name in three levels: this instance's dictionary,
        /// then the shared cache, then the tag and parameter procedures. Whichever source answers,
        /// the result is stored in the dictionary, so later calls in this instance skip the cache.
        /// An unknown tag throws EInShopModuleTagIsNotExists and nothing is stored.
        /// </summary>
        private InShopModuleManager.InShopTagInfo GetTagInfo(string tagName) {
            string actTagName = tagName.ToLower();
                // local storage, for speedup during one http request
            if (_tagInfos.ContainsKey(actTagName))
                return _tagInfos[actTagName];

            //Pokusi se ziskat informace o tagu z cache
            InShopModuleManager.InShopTagInfo tagInfo = (InShopModuleManager.InShopTagInfo)(cacheManager.Get(CacheObjectTypes.TagInfo, 
                                                                                            actTagName, 0, 0, 0, 0, 0));
            //pokud tag v cache neni, nacte se z databaze
            if (tagInfo == null) {
                using (SqlDataReader read = dbEngine.ExecuteReader("SMA_InShopModuleTag_GetTagInfo", actTagName)) {
                    if (read.Read()) {
                        tagInfo = new InShopModuleManager.InShopTagInfo();

                        tagInfo.ClassName = Convert.ToString(read["strClassName"]);
                        tagInfo.Enabled = Convert.ToBoolean(read["bitEnabled"]);
                        tagInfo.ModuleFileName = Convert.ToString(read["strModuleFileName"]);
                        tagInfo.ModuleID = Convert.ToInt32(read["intModuleID"]);
                        tagInfo.TagID = Convert.ToInt32(read["intTagID"]);
                        tagInfo.TagName = Convert.ToString(read["strTagName"]);
                        tagInfo.TagProcessorID = Convert.ToInt32(read["intTagProcessorID"]);
                        tagInfo.TagType = Convert.ToInt32(read["intTagType"]);
                        tagInfo.PreCompilableType = Convert.ToInt32(read["intPrecompilableType"]);
                        tagInfo.TagParameters = new List<InShopModuleManager.InShopTagParameterInfo>();

                        using (SqlDataReader readParams = dbEngine.ExecuteReader("SMA_InShopModuleTagParameter_GetTagParameters", tagInfo.TagID)) {
                            while (readParams.Read()) {
                                InShopModuleManager.InShopTagParameterInfo pInfo = new InShopModuleManager.InShopTagParameterInfo();

                                pInfo.ParamID = Convert.ToInt32(readParams["intParamID"]);
                                pInfo.ParamName = Convert.ToString(readParams["strParamName"]);
                                pInfo.Required = Convert.ToBoolean(readParams["bitRequired"]);
                                pInfo.ParamType = Type.GetType(Convert.ToString(readParams["strParamType"]));

                                pInfo.DefaultValue = ConvertStoredDefault(readParams["strDefaultValue"], pInfo.ParamType);

                                tagInfo.TagParameters.Add(pInfo);
                            }
                        }

                        //ulozi tag do cache po dobu 24 hodin
                        cacheManager.Add(CacheObjectTypes.TagInfo, actTagName, tagInfo, 0, 0, 0, 0, 0, 1, DateTime.Now.AddDays(1));
                    } else
                        throw new EInShopModuleTagIsNotExists(tagName);
                }
            }

            // Reached only with a non-null tagInfo; the ContainsKey check at the top keeps this
            // Add from meeting a duplicate key.
            _tagInfos.Add(actTagName, tagInfo);

            return tagInfo;
        }
        /// <summary>
        /// Answers whether the tag name is known: true when the cache has an entry or the tag
        /// procedure returns a row, false otherwise. It builds no tag info and does not look at
        /// Enabled.
        /// </summary>
        public bool IsProcessableTag(string tagName)
        {
            bool res = true;
            string actTagName = tagName.ToLower();
            InShopModuleManager.InShopTagInfo tagInfo = (InShopModuleManager.InShopTagInfo)(cacheManager.Get(CacheObjectTypes.TagInfo, actTagName, 0, 0, 0, 0, 0));
            //pokud tag v cache neni, nacte se z databaze
            if (tagInfo == null)
            {
                using (SqlDataReader read = dbEngine.ExecuteReader("SMA_InShopModuleTag_GetTagInfo", actTagName))
                {
                    if (read.Read())
                    {
                        //ulozi tag do cache po dobu 24 hodin
                        cacheManager.Add(CacheObjectTypes.TagInfo, actTagName, tagInfo, 0, 0, 0, 0, 0, 1, DateTime.Now.AddDays(1));
                    }
                    else
                        res = false;
                }
            }

            return res;
        }
        /// <summary>
        /// Returns the registered precompilable type for a tag. It loads and caches the tag info
        /// the same way GetTagInfo does, but without the per-instance dictionary. Every failure, an
        /// unknown tag included, is swallowed by the empty catch, so the result falls back to
        /// NotPrecompilable instead of throwing.
        /// </summary>
        public InShopModulePrecompilableType GetTagPreCompilableType(string tagName)
        {
            InShopModulePrecompilableType res = InShopModulePrecompilableType.NotPrecompilable;
            InShopModuleManager.InShopTagInfo tagInfo = null;

            string actTagName = tagName.ToLower();

            try
            {
                //Pokusi se ziskat informace o tagu z cache
                tagInfo = (InShopModuleManager.InShopTagInfo)(cacheManager.Get(CacheObjectTypes.TagInfo,
                                                                                                actTagName, 0, 0, 0, 0, 0));
                //pokud tag v cache neni, nacte se z databaze
                if (tagInfo == null)
                {
                    using (SqlDataReader read = dbEngine.ExecuteReader("SMA_InShopModuleTag_GetTagInfo", actTagName))
                    {
                        if (read.Read())
                        {
                            tagInfo = new InShopModuleManager.InShopTagInfo();

                            tagInfo.ClassName = Convert.ToString(read["strClassName"]);
                            tagInfo.Enabled = Convert.ToBoolean(read["bitEnabled"]);
                            tagInfo.ModuleFileName = Convert.ToString(read["strModuleFileName"]);
                            tagInfo.ModuleID = Convert.ToInt32(read["intModuleID"]);
                            tagInfo.TagID = Convert.ToInt32(read["intTagID"]);
                            tagInfo.TagName = Convert.ToString(read["strTagName"]);
                            tagInfo.TagProcessorID = Convert.ToInt32(read["intTagProcessorID"]);
                            tagInfo.TagType = Convert.ToInt32(read["intTagType"]);
                            tagInfo.PreCompilableType = Convert.ToInt32(read["intPrecompilableType"]);
                            tagInfo.TagParameters = new List<InShopModuleManager.InShopTagParameterInfo>();

                            using (SqlDataReader readParams = dbEngine.ExecuteReader("SMA_InShopModuleTagParameter_GetTagParameters", tagInfo.TagID))
                            {
                                while (readParams.Read())
                                {
                                    InShopModuleManager.InShopTagParameterInfo pInfo = new InShopModuleManager.InShopTagParameterInfo();

                                    pInfo.ParamID = Convert.ToInt32(readParams["intParamID"]);
                                    pInfo.ParamName = Convert.ToString(readParams["strParamName"]);
                                    pInfo.Required = Convert.ToBoolean(readParams["bitRequired"]);
                                    pInfo.ParamType = Type.GetType(Convert.ToString(readParams["strParamType"]));

                                    pInfo.DefaultValue = ConvertStoredDefault(readParams["strDefaultValue"], pInfo.ParamType);

                                    tagInfo.TagParameters.Add(pInfo);
                                }
                            }

                            //ulozi tag do cache po dobu 24 hodin
                            cacheManager.Add(CacheObjectTypes.TagInfo, actTagName, tagInfo, 0, 0, 0, 0, 0, 1, DateTime.Now.AddDays(1));
                        }
                        else
                            throw new EInShopModuleTagIsNotExists(tagName);
                    }
                }
            }
            catch { 
            }

            // Enum.ToObject accepts any integer, so a stored number with no named member still
            // comes back as that number cast to the enum.
            if (tagInfo != null)
                res = (InShopModulePrecompilableType)Enum.ToObject(typeof(InShopModulePrecompilableType), tagInfo.PreCompilableType);

            return res;
        }
        #endregion

        #region get tag processor instance by tag name
        /// <summary>
        /// Returns the tag processor registered under the tag's TagProcessorID, creating it on
        /// first use in this instance. Creation loads or reuses the assembly by ModuleID, creates
        /// ClassName, calls Initialize, and keeps the processor only when that returns true. Tags
        /// that share one processor ID therefore share one instance.
        /// </summary>
        private IInShopModuleTagProcessor GetTagProcessorInstance(InShopModuleManager.InShopTagInfo tagInfo) {
            InShopModuleManager.InShopTagProcessorInfo tpInfo = inshopTagProcessorContainer.GetTagProcessorByID(tagInfo.TagProcessorID);

            if (tpInfo != null) {
                return tpInfo.TagProcessorInstance;
            } else {
                InShopModuleManager.InShopModuleInfo mInfo = inshopModuleContainer.GetModuleByID(tagInfo.ModuleID);

                if (mInfo == null) {
                    //kontejner s nactenymi moduly neobsahuje pozadovany modul, zkusi se modul nacist
                    (shopManager as ShopManager).DebugToDB("tag processor loading");
                    mInfo = new InShopModuleManager.InShopModuleInfo();
                    // Same path rule as InitActionProcessor, so a current HttpContext is needed
                    // when the assembly is not yet loaded.
                    mInfo.ModuleFileName = Path.Combine(Path.Combine(HttpContext.Current.Request.PhysicalApplicationPath, configManager.ReadValue("Shop.Modules", "ModulesFolder")), tagInfo.ModuleFileName);
                    mInfo.ModuleID = tagInfo.ModuleID;
                    mInfo.AssemblyInstance = Assembly.LoadFrom(mInfo.ModuleFileName);

                    inshopModuleContainer.Add(mInfo);
                    (shopManager as ShopManager).DebugToDB("tag processor loaded");
                }

                tpInfo = new InShopModuleManager.InShopTagProcessorInfo();
                tpInfo.TagProcessorID = tagInfo.TagProcessorID;
                // GetType with throwOnError true throws for a missing class, and the cast fails
                // when the class does not implement IInShopModuleTagProcessor.
                tpInfo.TagProcessorInstance = (IInShopModuleTagProcessor)Activator.CreateInstance(mInfo.AssemblyInstance.GetType(tagInfo.ClassName, true));

                (shopManager as ShopManager).DebugToDB("tag processor initialize start");
                if (tpInfo.TagProcessorInstance.Initialize(new InShopModuleInfrastructure(dbEngine, logObject, cacheManager, businessCore, frontEndSession, shopManager, statLogger))) {
                    (shopManager as ShopManager).DebugToDB("tag processor initialize finished");
                    inshopTagProcessorContainer.TagProcessors.Add(tpInfo);

                    return tpInfo.TagProcessorInstance;
                } else
                    throw new EInShopModuleInitError(mInfo.ModuleFileName);
            }
        }

        #endregion

        #region process tag
        /// <summary>
        /// Runs a tag of Process type; the tag must exist and be enabled. Its processor is created
        /// before the type check, and a non-Process tag then throws EInShopModuleIncorrectTagType.
        /// With a parameter table, each registered parameter is checked: a missing required one
        /// throws, and a missing optional one or a null value takes the default. A value of another
        /// type is converted by ChangeParamType; a null table skips all of this and is passed on as
        /// null.
        /// </summary>
        public object ProcessTag(string tagName, InShopModuleParametersTable parameters) {
            InShopModuleManager.InShopTagInfo tagInfo = GetTagInfo(tagName);
            if (tagInfo.Enabled == false)
                throw new EInShopModuleTagIsDisabled(tagName);

            IInShopModuleTagProcessor tagProcessor = GetTagProcessorInstance(tagInfo);
            
            if ((InShopModuleTagType)tagInfo.TagType != InShopModuleTagType.Process)
                throw new EInShopModuleIncorrectTagType();

            if (parameters != null) {
                // Example with a registered Int32 parameter count whose default is 10. If absent
                // or null it becomes 10; given as the string "5", ChangeParamType returns 5. Given
                // as "abc", the conversion fails and EInShopModuleTagParameterDataTypeMismatch is
                // thrown.
                foreach (InShopModuleManager.InShopTagParameterInfo pInfo in tagInfo.TagParameters) {
                    if (pInfo.Required == true && !parameters.ContainsKey(pInfo.ParamName))
                        throw new EInShopModuleTagMissingRequiredParameter(tagName + ";" + pInfo.ParamName);

                    //vlozi do parametru defaultni hodnotu
                    if (!parameters.ContainsKey(pInfo.ParamName))
                        parameters.Add(pInfo.ParamName, pInfo.DefaultValue);

                    if (parameters[pInfo.ParamName] == null)
                        parameters[pInfo.ParamName] = pInfo.DefaultValue;
                    else {
                        object currentType = parameters[pInfo.ParamName];

                        // The comparison uses the runtime type of the default, so every registered
                        // default must be non-null here.
                        if ( currentType.GetType() != pInfo.DefaultValue.GetType() )
                            parameters[pInfo.ParamName] = ChangeParamType(tagName, pInfo.ParamName, currentType, pInfo.DefaultValue);
                    }
                }
            }

            return tagProcessor.ProcessTag(tagName, parameters);
        }
        /// <summary>
        /// Same checks as the two-argument ProcessTag, except that a value of the wrong type is not
        /// converted. It throws EInShopModuleTagParameterDataTypeMismatch with the expected and
        /// supplied type names. The parent identity is passed through to the processor.
        /// </summary>
        public object ProcessTag(string parentIdentity, string tagName, InShopModuleParametersTable parameters) {
            InShopModuleManager.InShopTagInfo tagInfo = GetTagInfo(tagName);
            if (tagInfo.Enabled == false)
                throw new EInShopModuleTagIsDisabled(tagName);

            IInShopModuleTagProcessor tagProcessor = GetTagProcessorInstance(tagInfo);
            
            if ((InShopModuleTagType)tagInfo.TagType != InShopModuleTagType.Process)
                throw new EInShopModuleIncorrectTagType();

            if (parameters != null) {
                foreach (InShopModuleManager.InShopTagParameterInfo pInfo in tagInfo.TagParameters) {
                    if (pInfo.Required == true && !parameters.ContainsKey(pInfo.ParamName))
                        throw new EInShopModuleTagMissingRequiredParameter(tagName + ";" + pInfo.ParamName);
                    //vlozi do parametru defaultni hodnotu
                    if (!parameters.ContainsKey(pInfo.ParamName))
                        parameters.Add(pInfo.ParamName, pInfo.DefaultValue);
                    else if (parameters[pInfo.ParamName] == null)
                        parameters[pInfo.ParamName] = pInfo.DefaultValue;
                    else if (parameters[pInfo.ParamName].GetType() != pInfo.DefaultValue.GetType())
                        throw new EInShopModuleTagParameterDataTypeMismatch(tagName, pInfo.ParamName, pInfo.DefaultValue.GetType().FullName, parameters[pInfo.ParamName].GetType().FullName);
                }
            }

            return tagProcessor.ProcessTag(parentIdentity, tagName, parameters);
        }

        #endregion
        /// <summary>
        /// Dispatches an event to the subscribers of the named interface. Subscriber rows come from
        /// getEventProcessorInfos and each becomes an action processor; only instances that
        /// implement IInshopEventProcessor and report IsEnabled reach ProcessEventList. A
        /// subscriber that fails to load or initialize is skipped. Any other failure is returned as
        /// a total result with Result false and the exception as ActionError, rather than being
        /// thrown.
        /// </summary>
        public InShopModuleTotalEventProcessorResult ProcessEvent(string InterfaceName, object Sender, string EventName, InshopEventArgs EventArgs)
        {


            try
            {
                List<InShopModuleManager.InShopEventInfo> eventProcessors = getEventProcessorInfos(InterfaceName);
                List<IInShopModuleActionProcessor> subscribersInstances = new List<IInShopModuleActionProcessor>();
                for (int i = 0; i < eventProcessors.Count; i++)
                {
                    try
                    {
                        // Instances come from the per-instance action processor container, so each
                        // subscriber is created and initialized once per manager.
                        IInShopModuleActionProcessor instance = GetActionProcessorInstance(eventProcessors[i]);
                        if (instance is IInshopEventProcessor)
                        {

                            if ((instance as IInshopEventProcessor).IsEnabled())
                                subscribersInstances.Add(instance);
                            else
                            {
                                //do nothing, thats not a problem in this place
                            }

                        }
                    }
                    catch (Exception e)
                    {
                        //keep for future editing and faster debuging
                    }
                }

                // EventName becomes the method name looked up on the interface for each
                // subscriber.
                return ProcessEventList(subscribersInstances, Sender, EventArgs, EventName, InterfaceName);

            }
            catch (Exception e)
            {
                Quaretix.InShop.Modules.InShopModuleTotalEventProcessorResult res = new InShopModuleTotalEventProcessorResult(InterfaceName);
                res.ActionError = new Quaretix.InShop.Modules.Error(e, e.Message, null);
                res.Result = false;
                return res;

            }

        }
        #region eventsProcessroTable
        /// <summary>
        /// Returns the subscriber rows for an event interface, querying once per upper-cased name
        /// and keeping the list, empty or not, for this instance. A name containing a dot, such as
        /// Shop.Events.IOrderEvents, goes to the full-name procedure; a bare name such as
        /// IOrderEvents goes to the short-name one. Only the dictionary lookup ignores case; the
        /// procedure receives the name as passed.
        /// </summary>
        private List<InShopModuleManager.InShopEventInfo> getEventProcessorInfos(string InterfaceName)
        {
            if (eventProcessorInfosTable == null)
                eventProcessorInfosTable =  new Dictionary<string,List<InShopModuleManager.InShopEventInfo>>();

            List<InShopModuleManager.InShopEventInfo> res = null;

            if (eventProcessorInfosTable.ContainsKey(InterfaceName.ToUpper()))
            {
                res = eventProcessorInfosTable[InterfaceName.ToUpper()];

                return res;
            }
                        
            string sqlCmd = InterfaceName.Contains(".") ? "SMA_InshopModuleEvent_GetProcessors_By_FullName" : "SMA_InshopModuleEvent_GetProcessors_By_ShortName";


            // The reader is not in a using block, so the finally below is what closes it, even
            // when a read throws.
            SqlDataReader reader = dbEngine.ExecuteReader(CommandType.StoredProcedure, sqlCmd, new SqlParameter[] { 
                                                                    new SqlParameter("@strName", InterfaceName) 
                                                                });

            res = new List<InShopEventInfo>();
            try
            {
                while (reader.Read())
                {
                    InShopEventInfo evInfo = new InShopEventInfo();
                    // Columns are read by position: processor ID, class name, module file name,
                    // module ID. A DBNull in any of them throws.
                    evInfo.ActionProcessorID = reader.GetInt32(0);
                    evInfo.ClassName = reader.GetString(1);
                    evInfo.ModuleFileName = reader.GetString(2);
                    evInfo.ModuleID = reader.GetInt32(3);

                    res.Add(evInfo);
                }
            }
            finally 
            { 
                reader.Close(); 

            }

            eventProcessorInfosTable.Add(InterfaceName.ToUpper(),res);

           
            return res;
            

        }
        #endregion


        /// <summary>
        /// Calls the event method on each processor in order through reflection and merges the
        /// results into one total. The interface is found on each processor's type by name,
        /// ignoring case, and the method by name with the runtime types of Sender and Args as its
        /// parameter types. The loop stops once a processor asks to stop other events. A failed
        /// processor sets Result false and passes on ActionFailed; only the first error and the
        /// first template request are kept.
        /// </summary>
        public InShopModuleTotalEventProcessorResult ProcessEventList(List<IInShopModuleActionProcessor> procs, object Sender, InshopEventArgs Args, string Method, string InterfaceName) {
            System.Reflection.MethodInfo m;

            InShopModuleEventProcessorResult MPRes;
            InShopModuleTotalEventProcessorResult TPRes = new InShopModuleTotalEventProcessorResult(InterfaceName);
            TPRes.Result = true;


            // Sender and Args must be non-null, since their runtime types select the method. A
            // null throws before any processor is called, and when called from ProcessEvent that
            // becomes a failed total.
            Type[] Types = new Type[2] { Sender.GetType(), Args.GetType()};

            object[] @params = new object[2] { Sender, Args };

            bool Continue = true;
            for (int i = 0; i < procs.Count && Continue; i++)
            {
                try
                {
                    //!Varianta s Invoke
                    IInShopModuleActionProcessor ap = procs[i];
                    // If the processor does not implement the interface, interfaceType is null and
                    // the next line throws. A method that is not found fails at Invoke instead;
                    // the generic catch records both cases as failures.
                    Type interfaceType = ap.GetType().GetInterface(InterfaceName,true);
                    m = interfaceType.GetMethod(Method,Types);
                    
                    // A method that returns anything other than InShopModuleEventProcessorResult
                    // fails this cast and is recorded as a failure too.
                    MPRes = (InShopModuleEventProcessorResult)m.Invoke(procs[i], @params);
                    TPRes.EventsResults.Add(MPRes);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    // Exceptions thrown inside the called method arrive wrapped, so the inner
                    // exception is reported to show the module's own failure. Results built in
                    // either catch are not added to EventsResults.
                    MPRes = new InShopModuleEventProcessorResult(procs[i].GetType().ToString());
                    MPRes.Result = false;
                    if (e.InnerException != null)
                        MPRes.ActionError = new Error(e.InnerException, e.InnerException.Message, null);
                    else
                        MPRes.ActionError = new Error(e, e.Message, null);
                }
                catch (Exception e)
                {
                    MPRes = new InShopModuleEventProcessorResult(procs[i].GetType().ToString());
                    MPRes.Result = false;
                    MPRes.ActionError = new Error(e, e.Message, null);
                }

                // Example: three processors, where the second returns StopOtherEvents with Result
                // false. The third is never called, the total's Continue is StopOtherEvents and
                // Result becomes false. Its ActionError is the second's error, and EventsResults
                // holds two entries. Continue values other than the three listed leave the total's
                // Continue unchanged.
                switch (MPRes.Continue)
                {
                    case InShopModuleEventProcessorResult.EnumContinue.StopActionAndOtherEvents:
                    case InShopModuleEventProcessorResult.EnumContinue.StopOtherEvents:
                        TPRes.Continue = MPRes.Continue;
                        Continue = false;
                        break;
                    case InShopModuleEventProcessorResult.EnumContinue.Continue:
                        TPRes.Continue = MPRes.Continue;
                        break;
                }

                if (MPRes.Result == false)
                {
                    TPRes.Result = false;
                    if (MPRes.ActionFailed)
                        TPRes.ActionFailed = true;
                    // Only the first error is kept; later failures still clear Result but do not
                    // replace it.
                    if (TPRes.ActionError == null)
                        TPRes.ActionError = MPRes.ActionError;
                }
                // The first processor that asks for event templates sets PageIdentifier and
                // TemplatesPath, and later requests are ignored.
                if ( !TPRes.UseEventTemplates && MPRes.UseEventTemplates )
                {
                    TPRes.PageIdentifier = MPRes.PageIdentifier;
                    TPRes.TemplatesPath = MPRes.TemplatesPath;
                    TPRes.UseEventTemplates = true;
                }
            }

            return TPRes;
        }
        
        /// <summary>
        /// Passes the interface's full name, which contains a dot, so the lookup goes to the
        /// full-name procedure.
        /// </summary>
        public InShopModuleEventProcessorResult ProcessEvent(Type Interface, object Sender, string EventName, InshopEventArgs EventArgs) {
            return ProcessEvent(Interface.FullName,Sender, EventName, EventArgs); 
        
        }

        /// <summary>
        /// Returns the initialized processor for an enabled action without calling it. A disabled
        /// action throws EInShopModuleActionIsDisabled, and an unknown one throws the not-exists
        /// exception from GetActionInfo.
        /// </summary>
        public IInShopModuleActionProcessor GetActionProcessor(string actionName)
        {
            InShopModuleManager.InShopActionInfo actInfo = GetActionInfo(actionName);
            if (actInfo == null)
                throw new EInShopModuleActionIsNotExists(actionName);            
            if (actInfo.Enabled == false)
                throw new EInShopModuleActionIsDisabled(actionName);

            IInShopModuleActionProcessor actionProcessor = GetActionProcessorInstance(actInfo);
                        
            return actionProcessor;
        }

        #region process action
        /// <summary>
        /// Runs an action, which must exist and be enabled; its processor is created or reused.
        /// With a parameter table, every registered parameter is checked, defaulted and converted
        /// before ProcessAction is called on the processor. A null table skips the checks and is
        /// passed on as null.
        /// </summary>
        public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters) {
            InShopModuleManager.InShopActionInfo actInfo = GetActionInfo(actionName);

            if (actInfo.Enabled == false)
                throw new EInShopModuleActionIsDisabled(actionName);

            IInShopModuleActionProcessor actionProcessor = GetActionProcessorInstance(actInfo);

            if (parameters != null)
            {
                foreach (InShopModuleManager.InShopActionParameterInfo pInfo in actInfo.ActionParameters)
                {
                    // This exception takes action and parameter as separate arguments, unlike the
                    // semicolon-joined text of the tag checks.
                    if (pInfo.Required == true && !parameters.ContainsKey(pInfo.ParamName))
                        throw new EInShopModuleActionMissingRequiredParameter(actionName, pInfo.ParamName);

                    //vlozi do parametru defaultni hodnotu
                    if (!parameters.ContainsKey(pInfo.ParamName))
                        parameters.Add(pInfo.ParamName, pInfo.DefaultValue);
                    else if (parameters[pInfo.ParamName] == null)
                        parameters[pInfo.ParamName] = pInfo.DefaultValue;

                    // After defaulting, a mismatched value goes through the shop manager's
                    // ConvertToSystemType with the default's type. If that throws, the mismatch
                    // exception reports the expected type and the type of the value as supplied.
                    // The default must be non-null for the comparison.
                    if ((parameters[pInfo.ParamName].GetType() != pInfo.DefaultValue.GetType()) )
                    {
                        try
                        {
                            parameters[pInfo.ParamName] = shopManager.ConvertToSystemType(parameters[pInfo.ParamName], pInfo.DefaultValue.GetType());
                        }
                        catch {
                            throw new EInShopModuleActionParameterDataTypeMismatch(actionName, pInfo.ParamName,
                                                                                    pInfo.DefaultValue.GetType().FullName,
                                                                                    parameters[pInfo.ParamName].GetType().FullName);
                        }
                    }
                }                
            }

            return actionProcessor.ProcessAction(actionName, parameters);
        }
        #endregion
        
        #region Get Collection
        /// <summary>
        /// Returns a collection from a tag of Collection type, with the same existence, enabled and
        /// parameter checks as the three-argument ProcessTag. Missing required parameters and
        /// values of another type throw, and missing or null ones take the default. The parameter
        /// table is used without a null check, so it must not be null.
        /// </summary>
        public IInShopCollection GetCollection(string tagName, InShopModuleParametersTable parameters) {
            InShopModuleManager.InShopTagInfo tagInfo = GetTagInfo(tagName);
            if (tagInfo.Enabled == false)
                throw new EInShopModuleTagIsDisabled(tagName);

            IInShopModuleTagProcessor tagProcessor = GetTagProcessorInstance(tagInfo);

            if ((InShopModuleTagType)tagInfo.TagType != InShopModuleTagType.Collection)
                throw new EInShopModuleIncorrectTagType();


            foreach (InShopModuleManager.InShopTagParameterInfo pInfo in tagInfo.TagParameters) {
                if (pInfo.Required == true && !parameters.ContainsKey(pInfo.ParamName))
                    throw new EInShopModuleTagMissingRequiredParameter(tagName + ";" + pInfo.ParamName);

                //vlozi do parametru defaultni hodnotu
                if (!parameters.ContainsKey(pInfo.ParamName))
                    parameters.Add(pInfo.ParamName, pInfo.DefaultValue);
                else if (parameters[pInfo.ParamName] == null)
                    parameters[pInfo.ParamName] = pInfo.DefaultValue;

                if (parameters[pInfo.ParamName].GetType() != pInfo.DefaultValue.GetType())
                    throw new EInShopModuleTagParameterDataTypeMismatch(tagName, pInfo.ParamName, pInfo.DefaultValue.GetType().FullName, parameters[pInfo.ParamName].GetType().FullName);
            }

            return tagProcessor.GetCollection(tagName, parameters);
        }

        /// <summary>
        /// Same as the two-argument GetCollection, with Identity passed through to the processor.
        /// </summary>
        public IInShopCollection GetCollection(string tagName, string Identity, InShopModuleParametersTable parameters) {
            InShopModuleManager.InShopTagInfo tagInfo = GetTagInfo(tagName);
            if (tagInfo.Enabled == false)
                throw new EInShopModuleTagIsDisabled(tagName);

            IInShopModuleTagProcessor tagProcessor = GetTagProcessorInstance(tagInfo);

            if ((InShopModuleTagType)tagInfo.TagType != InShopModuleTagType.Collection)
                throw new EInShopModuleIncorrectTagType();


            foreach (InShopModuleManager.InShopTagParameterInfo pInfo in tagInfo.TagParameters) {
                if (pInfo.Required == true && !parameters.ContainsKey(pInfo.ParamName))
                    throw new EInShopModuleTagMissingRequiredParameter(tagName + ";" + pInfo.ParamName);

                //vlozi do parametru defaultni hodnotu
                if (!parameters.ContainsKey(pInfo.ParamName))
                    parameters.Add(pInfo.ParamName, pInfo.DefaultValue);
                else if (parameters[pInfo.ParamName] == null)
                    parameters[pInfo.ParamName] = pInfo.DefaultValue;

                if (parameters[pInfo.ParamName].GetType() != pInfo.DefaultValue.GetType())
                    throw new EInShopModuleTagParameterDataTypeMismatch(tagName, pInfo.ParamName, pInfo.DefaultValue.GetType().FullName, parameters[pInfo.ParamName].GetType().FullName);
            }

            return tagProcessor.GetCollection(tagName, Identity, parameters);
        }
        #endregion

        #region ChangeParamType
        /// <summary>
        /// Metoda prevede parametr ktery dostala na typ parametru ktery dostala jako default parametr,
        /// navratova hodnota je zmenena hodnota. V pripade neuspechu
        /// se vyvola vyjimka EInShopModuleTagParameterDataTypeMismatch s patricnym vysvetlenim
        /// </summary>
        /// <param name="tagName">jmeno tagu</param>
        /// <param name="currentParamName">aktualni jmeno parametru</param>
        /// <param name="currentParam">aktualni hodnota</param>
        /// <param name="defaultParam">defaultni hodnota</param>
        /// <returns>navratova hodnota</returns>
        private object ChangeParamType(string tagName, string currentParamName, object currentParam, object defaultParam) {
            // Example: a Unit of 12.7 pixels has Value 12.7, which is cast to the integer 12 and
            // returned as Int32 whatever the default's type is. A string "5" against an Int32
            // default goes through Convert.ChangeType and gives 5.
            try {
                Type currentType = currentParam.GetType();
                Type defaultType = defaultParam.GetType();

                //pokud to je hodnota typu Unit, vratime jeji hodnotu jako cele cislo

                if (currentType.Equals(typeof(Unit))) {
                    Unit currentUnit = (Unit)currentParam;
                    // The cast truncates toward zero and drops the unit type, so 50% and 50px both
                    // become 50.
                    int intValue = (int)currentUnit.Value;

                    return intValue;
                }

                //jinak provedeme pouze Convert
                return Convert.ChangeType(currentParam, defaultType);
            } catch (Exception ex) {
                // The reported current type is the type name followed directly by the conversion
                // message, with no separator.
                throw new EInShopModuleTagParameterDataTypeMismatch(tagName, currentParamName,
                                                    defaultParam.GetType().FullName,
                                                    currentParam.GetType().FullName +  ex.Message);
            }
        }
        #endregion

        #region RuleModules
        /// <summary>
        /// Function is used for registeration all modules which are stored in modules folder for UnInstall / Install purpose. After
        /// one restart of application is only one chance for run this method without problems !!! Function return value is true for 
        /// successfull result, false otherwise.
        /// </summary>
        /// <returns>result of operation</returns>
        public bool RegisterModules() {
	        // Needs a current HttpContext for the path. It returns false when the folder is
	        // missing, and returns true with no DLLs, leaving stored registrations untouched.
	        // Otherwise all registrations are deleted first, and each DLL is registered in file
	        // order until the first failure.
	        bool bRes = true;
	        string sModulesPath;

            //Zjisti cestu k modulum z nastaveni
            sModulesPath = Path.Combine(HttpContext.Current.Request.PhysicalApplicationPath, configManager.ReadValue("Shop.Modules", "ModulesFolder"));

	        if (!Directory.Exists(sModulesPath))
                return false;

	        string[] ModulesFileNames = Directory.GetFiles(sModulesPath, "*.dll");

	        if ( ModulesFileNames.Length > 0)
	        {
		        // Because everything is deleted first, a stop part way leaves only the modules
		        // registered before it. For example, with files A, B and C where RegisterModule
		        // returns false for B, C is never attempted, A's rows stay and the method returns
		        // false. An exception from loading an assembly propagates out of here.
		        DeleteModules();

		        foreach(string sModuleFileName in ModulesFileNames) {
			        if ( !RegisterModule(sModuleFileName)) {
				        bRes = false;
				        break;
			        }
                }
            }

	        return bRes;
        }

        /// <summary>
        /// Reads a stored parameter default back as the parameter's type. GetStringRepresentationOfValue
        /// stores a Boolean as 1 or 0, which Convert.ChangeType does not read, so those two are read here.
        /// </summary>
        private static object ConvertStoredDefault(object storedDefault, Type paramType) {
            string sDefault = Convert.ToString(storedDefault);
            // Example: a stored "1" for a Boolean gives true and "0" gives false without reaching
            // ChangeType; a stored "10" for Int32 gives 10.
            if (paramType == typeof(bool) && (sDefault == "1" || sDefault == "0"))
                return sDefault == "1";
            return Convert.ChangeType(storedDefault, paramType);
        }

        /// <summary>
        /// Type name stored for an action parameter: the default's runtime type, or System.Int32
        /// when the default is null. That pairs with the Int32.MinValue text
        /// GetStringRepresentationOfValue stores for null.
        /// </summary>
        private string GetTypeFullName(object value) {
            string Result = string.Empty;

	        if ( value != null)
		        Result = value.GetType().FullName;
	        else
		        Result = typeof(int).FullName;

	        return Result;
        }

        /// <summary>
        /// Text stored as a parameter default. Null becomes -2147483648; strings and 16-, 32- and
        /// 64-bit integers are stored as Convert.ToString gives them, and Booleans as 1 or 0. Float
        /// and double use en-US formatting, so 1.5 never becomes 1,5. A DateTime is stored as its
        /// tick count, and any other type as an empty string.
        /// </summary>
        private string GetStringRepresentationOfValue(object value) {
	        if ( value == null)
                return Int32.MinValue.ToString();

	        if (value.GetType() == typeof(String) || value.GetType() == typeof(Int16) || value.GetType() == typeof(Int32) || value.GetType() == typeof(Int64))
		        return Convert.ToString(value);
	        else if (value.GetType() == typeof(bool))
		        return ((bool)value) == true ? "1" : "0";
	        else if (value.GetType() == typeof(float))
		        return ((float)value).ToString(new CultureInfo("en-US"));
	        else if (value.GetType() == typeof(double))
		        return ((double)value).ToString(new CultureInfo("en-US"));
	        else if (value.GetType() == typeof(DateTime))
                return ((DateTime)value).Ticks.ToString();

	        return string.Empty;
        }

        /// <summary>
        /// Returns the distinct module file names whose action processors subscribe to an event
        /// interface declared by the module with the given file name. A null name is sent as
        /// DBNull.
        /// </summary>
        private List<string> GetEventProcesors(string eventModule) {
            List<string> result = new List<string>();
            string cmd = @"SELECT distinct SMA_InShopModule.strModuleFileName from
                        SMA_InShopModule
                        inner join
                        SMA_InShopModuleActionProcessor
                        on SMA_InShopModule.intModuleID = SMA_InShopModuleActionProcessor.intModuleID
                        inner join 
                        SMA_InshopModuleEventProcessor
                        on
                        SMA_InShopModuleActionProcessor.intActionProcessorID = SMA_InshopModuleEventProcessor.intIDActionProcessor
                        inner join
                        SMA_InShopModuleEventInterface
                        on 
                        SMA_InshopModuleEventProcessor.intIDEventInterface = SMA_InShopModuleEventInterface.intEventsInterfaceID
						inner join
						SMA_InShopModule as SMA_InShopModule1
						on SMA_InShopModule1.intModuleID = SMA_InShopModuleEventInterface.intModuleID
                        WHERE
                        SMA_InShopModule1.strModuleFileName = @strModuleFileName";

            using (SqlDataReader reader = dbEngine.ExecuteReader(CommandType.Text, cmd, new SqlParameter[] {
                                                                    new SqlParameter("@strModuleFileName", (object)eventModule ?? DBNull.Value)
                                                                }))
            {
                while (reader.Read())
                {
                    result.Add(reader.GetString(0));
                }
            }

            return result;
        }

        /// <summary>
        /// Registers one assembly. The file InShopModuleInterface.dll is skipped with true, and an
        /// assembly with no public concrete IInShopModule type is left alone and also returns true.
        /// Otherwise the module's old rows are deleted and all its metadata rows are inserted,
        /// inside a transaction this method starts only when none is active. Any exception from
        /// these steps rolls back that own transaction, is recorded through SetLastError and gives
        /// false.
        /// </summary>
        public bool RegisterModule(string moduleFileName) {
	        bool bRes = true;

	        //modul instalace neni modulem a nerozpozname jej
	        if ( Path.GetFileName(moduleFileName).ToLower().CompareTo( "InShopModuleInterface.dll".ToLower()) == 0)
		        return bRes;

	        // Assembly.LoadFrom and GetTypes run outside the try, so a file that is not a loadable
	        // assembly throws out of this method instead of returning false.
	        Assembly InShopModule = Assembly.LoadFrom(moduleFileName);
	        Type[] types = InShopModule.GetTypes();
	
            bool bIsInShopModule = false;
	        Type theClass = null;

	        Type candidate;
            foreach (Type moduleType in types) {
                candidate = moduleType;
                if (candidate.IsPublic && !candidate.IsAbstract)
                if (candidate.GetInterface("Quaretix.InShop.Modules.IInShopModule") != null) {
                        bIsInShopModule = true;
                        theClass = candidate;
                        break;
                    }
            }

	        if (bIsInShopModule && bRes != false && theClass != null)
	        {
		        IInShopModule module = (IInShopModule)Activator.CreateInstance(theClass);
		        bool bTransactionStarted = true;

		        // When the caller already runs a transaction, this method neither commits nor
		        // rolls back, leaving both to the caller.
		        if (!dbEngine.IsTransactionActive)
			        dbEngine.BeginTransaction();
		        else
			        bTransactionStarted = false;
		        try
		        {
                    // Taken before DeleteModule, so the list shows the modules subscribed to this
                    // module's interfaces as they were. Those modules are registered again after
                    // the inserts below.
                    List<string> eventList = GetEventProcesors(Path.GetFileName(moduleFileName));
                    DeleteModule(Path.GetFileName(moduleFileName));
			        SqlParameter[] pars = new SqlParameter[9];

			        pars[0] = new SqlParameter("@strModuleName", SqlDbType.NVarChar, 255);
			        pars[0].Value = module.GetModuleName();

			        pars[1] = new SqlParameter("@strModuleFileName", SqlDbType.NVarChar, 255);
			        pars[1].Value = Path.GetFileName(moduleFileName);

			        pars[2] = new SqlParameter("@strModuleDescription", SqlDbType.NVarChar, 2048);
			        pars[2].Value = module.GetModuleDescription();

			        pars[3] = new SqlParameter("@intModuleMajorVersion", SqlDbType.Int);
			        pars[3].Value = module.GetMajorVersion();

			        pars[4] = new SqlParameter("@intModuleMinorVersion", SqlDbType.Int);
			        pars[4].Value = module.GetMinorVersion();

			        pars[5] = new SqlParameter("@strAuthor", SqlDbType.NVarChar, 255);
			        pars[5].Value = module.GetAuthor();

			        pars[6] = new SqlParameter("@strCompany", SqlDbType.NVarChar, 255);
			        pars[6].Value = module.GetCompany();

			        pars[7] = new SqlParameter("@strCopyright", SqlDbType.NVarChar, 255);
			        pars[7].Value = module.GetCopyright();

			        pars[8] = new SqlParameter("@strActivationKey", SqlDbType.NVarChar, 255);
			        pars[8].Value = module.GetActivationKey();

			        // The insert procedure returns the new module ID, which all rows below are
			        // linked to.
			        int moduleId = Convert.ToInt32(dbEngine.ExecuteScalar(CommandType.StoredProcedure, "SMA_InShopModule_Insert", pars));
			
			        foreach (Type t in types)
			        {
                        // Public interfaces in the assembly that derive from IInshopEventProcessor
                        // are recorded as event interfaces of this module.
                        if (t.IsPublic && t.IsInterface && t.GetInterface("Quaretix.InShop.Modules.IInshopEventProcessor") != null)
                        {
                            if (t.IsInterface && t.GetInterface("Quaretix.InShop.Modules.IInshopEventProcessor") != null)
                            {
                                List<string> eventModules = GetEventProcesors(t.FullName);

                                int eventInterfaceId = Convert.ToInt32(dbEngine.ExecuteScalar(CommandType.StoredProcedure, "SMA_InShopModuleEventInterface_Insert",
                                       new SqlParameter("@intModuleID", moduleId),
                                       new SqlParameter("@strClassName", t.FullName)
                                       ));

                            }
                        }
				        // A type implementing both processor interfaces gets both a tag processor
				        // row and an action processor row.
				        if (t.IsPublic && !t.IsAbstract)
				        {
                            if (t.GetInterface("Quaretix.InShop.Modules.IInShopModuleTagProcessor") != null)
					        {
						        int tagProcId = Convert.ToInt32(dbEngine.ExecuteScalar(CommandType.StoredProcedure, "SMA_InShopModuleTagProcessor_Insert",
							        new SqlParameter("@intModuleID", moduleId),
							        new SqlParameter("@strClassName", t.FullName)
							        ));

						        // Created through a public parameterless constructor only to read
						        // its tag list; Initialize is not called on it.
						        IInShopModuleTagProcessor tp = (IInShopModuleTagProcessor)Activator.CreateInstance(t);
						        List<InShopModuleTagInfo> lstInfo = tp.GetSupportedTags();

						        if (lstInfo != null)
						        {							
							        foreach ( InShopModuleTagInfo tInfo in lstInfo )
							        {
								        // The inserted tag's returned ID links its parameter rows.
								        int tagId = Convert.ToInt32(dbEngine.ExecuteScalar(CommandType.StoredProcedure, "SMA_InShopModuleTag_Insert",
									                                                        new SqlParameter("@intTagProcessorID", tagProcId),
									                                                        new SqlParameter("@strTagName", tInfo.TagName),
									                                                        new SqlParameter("@strTagDescription", tInfo.TagDescription == null ? string.Empty : tInfo.TagDescription),
									                                                        new SqlParameter("@intTagType", (int)tInfo.TagType),
                                                                                            new SqlParameter("@intPrecompilableType", (int)tInfo.PrecompilableType)
									                                                        ));
										
								        foreach ( InShopModuleTagInfoParam pInfo in tInfo.TagParameters )
								        {
									        dbEngine.ExecuteNonQuery("SMA_InShopModuleTagParameter_Insert", 
																		new SqlParameter("@intTagID", tagId),
																		new SqlParameter("@strParamName", pInfo.ParamName),
																		new SqlParameter("@strParamDescription", pInfo.ParamDescription == null ? string.Empty : pInfo.ParamDescription),
																		new SqlParameter("@strParamType", pInfo.DefaultValue.GetType().FullName),
																		new SqlParameter("@strDefaultValue", GetStringRepresentationOfValue(pInfo.DefaultValue)),
																		new SqlParameter("@bitRequired", pInfo.Required)
																		);
								        }
							        }

						        }
					        }
					
					        if (t.GetInterface("Quaretix.InShop.Modules.IInShopModuleActionProcessor") != null)
					        {

						        int actProcId = Convert.ToInt32(dbEngine.ExecuteScalar(CommandType.StoredProcedure, "SMA_InShopModuleActionProcessor_Insert",
							        new SqlParameter("@intModuleID", moduleId),
							        new SqlParameter("@strClassName", t.FullName)
							        ));

						        // Created only to read its actions and page identifiers;
						        // Initialize is not called on it.
						        IInShopModuleActionProcessor ap = (IInShopModuleActionProcessor)Activator.CreateInstance(t);
						        List<InShopModuleActionInfo> lstInfo = ap.GetSupportedActions();

						        if (lstInfo != null)
						        {							
							        foreach ( InShopModuleActionInfo tInfo in lstInfo )
							        {
								        int actId = Convert.ToInt32(dbEngine.ExecuteScalar(CommandType.StoredProcedure, "SMA_InShopModuleAction_Insert",
									                                                        new SqlParameter("@intActionProcessorID", actProcId),
									                                                        new SqlParameter("@strActionName", tInfo.ActionName),
									                                                        new SqlParameter("@strActionDescription", tInfo.ActionDescription)
									                                                        ));
										
								        foreach ( InShopModuleActionInfoParam pInfo in tInfo.ActionParameters )
								        {
									        dbEngine.ExecuteNonQuery("SMA_InShopModuleActionParameter_Insert", 
																		new SqlParameter("@intActionID", actId),
																		new SqlParameter("@strParamName", pInfo.ParamName),
																		new SqlParameter("@strParamDescription", pInfo.ParamDescription == null ? string.Empty : pInfo.ParamDescription),
																		new SqlParameter("@strParamType", GetTypeFullName(pInfo.DefaultValue)),
																		new SqlParameter("@strDefaultValue", GetStringRepresentationOfValue(pInfo.DefaultValue)),																		
																		new SqlParameter("@bitRequired", pInfo.Required)
																		);
								        }
							        }						
						        }

						        // Page identifiers are stored against the module ID, not against
						        // the processor.
						        List<InshopModulePageIdentifierInfo> listPageIdentifiers = ap.GetSupportedPageIdentifiers();
						        if ( listPageIdentifiers != null )
						        {
							        foreach (InshopModulePageIdentifierInfo info in listPageIdentifiers)
							        {
                                        dbEngine.ExecuteNonQuery("SMA_InShopModulePageIdentifier_Insert",
                                                                    new SqlParameter("@strPageIdentName", info.PageIdentName),
                                                                    new SqlParameter("@intModuleID", moduleId),
                                                                    new SqlParameter("@bitDefault", info.IsDefault),
                                                                    new SqlParameter("@strPageIdentDescription", info.PageIdentDescription == null ? string.Empty : info.PageIdentDescription),
                                                                    new SqlParameter("@strKeyword", info.Keyword == null ? string.Empty : info.Keyword)
                                                                    );
							        }

						        }

                                // Each implemented interface that itself derives from
                                // IInshopEventProcessor is recorded by full name as a subscription
                                // of this processor. These rows are what getEventProcessorInfos
                                // later returns for ProcessEvent.
                                Type[] intTypes = t.GetInterfaces();
                                foreach (Type intT in intTypes){
                                    if (intT.GetInterface("Quaretix.InShop.Modules.IInshopEventProcessor") != null)
                                    {
                                        dbEngine.ExecuteNonQuery("SMA_InShopModuleEventProcessor_Insert",
                                                                    new SqlParameter("@intIDActionProcessor", actProcId),
                                                                    new SqlParameter("@interface", intT.FullName)
                                                                    );
                                    }
                                }

                                    
					        }
        			
				        }
			        }

                    // Modules that subscribed to this module's interfaces are registered again
                    // through the shop manager, after this module's interfaces have been inserted.
                    foreach (string evModFile in eventList)
                        if (!shopManager.RegisterModule(evModFile))
                            bRes = false;

			        if (bTransactionStarted)
                        dbEngine.CommitTransaction();

			        bRes = true;
		        }
		        catch (Exception ex)
		        {
			        if (bTransactionStarted)
				        dbEngine.RollbackTransaction();

			        bRes = false;

                    shopManager.SetLastError(ex);
		        }
                module = null;
	        }
	        InShopModule = null;

	        return bRes;
        }

        /// <summary>
        /// Removes every module registration with one procedure; a failure is recorded through
        /// SetLastError and returns false.
        /// </summary>
        public bool DeleteModules() {
	        try
	        {
		        dbEngine.ExecuteNonQuery(CommandType.StoredProcedure, "SMA_InShopModule_DeleteAllModules");
		        return true;
	        }
	        catch (Exception e)
	        {
                shopManager.SetLastError(e);
		        return false;
	        }
        }

        /// <summary>
        /// Deletes by file name only, stripping any directory, so a full path and the bare file
        /// name act alike. Any failure returns false without recording it.
        /// </summary>
        public bool DeleteModule(string moduleFileName) {
	        try
	        {
		        dbEngine.ExecuteNonQuery("SMA_InShopModule_Delete", Path.GetFileName(moduleFileName));
		        return true;
	        }
	        catch
	        {
		        return false;
	        }
        }

        /// <summary>
        /// Updates the enabled flag, then drops the shared cache entry under the lower-cased name
        /// so the next cache miss reloads the row. Any failure returns false, and a failed update
        /// leaves the cache entry in place.
        /// </summary>
        public bool SetTagState(string tagName, bool state) {
	        try
	        {
		        dbEngine.ExecuteNonQuery("SMA_InShopModuleTag_SetTagState", tagName, state);
                cacheManager.Remove(CacheObjectTypes.TagInfo, tagName.ToLower(), 0, 0, 0, 0, 0);
		        return true;	
	        }
	        catch
	        {
		        return false;
	        }
        }

        /// <summary>
        /// Same as SetTagState, for actions. GetActionInfo has no per-instance copy, so its next
        /// call after the cache entry is removed reloads the action.
        /// </summary>
        public bool SetActionState(string actionName, bool state) {
	        try
	        {
		        dbEngine.ExecuteNonQuery("SMA_InShopModuleAction_SetActionState", actionName, state);
                cacheManager.Remove(CacheObjectTypes.ActionInfo, actionName.ToLower(), 0, 0, 0, 0, 0);
		        return true;
	        }
	        catch
	        {
		        return false;
	        }
        }
        #endregion
    }
}
