/*
 * Runs data exchanges for one shop between its local database and a remote server, and also
 * handles local file imports and exports. A constructor reads the config file into a UserData,
 * builds a BusinessCore with a database engine, file log and cache, then either logs in or
 * attaches to an existing session, and creates the DataTransporter. Each public run method sets
 * the paths and mode on that shared UserData, picks an ExchangeConfig, asks GetActionList for an
 * ordered list of actions, opens the protocol writers and starts a fresh ProcessBackgroundWorker.
 * On the worker thread processWorker_DoWork runs the actions and builds a ResultData. Progress
 * reaches clients through processWorker_ProgressChanged and the typed events, and completion
 * through onExchangeCompleted. Because UserData, the core and processWorker belong to the
 * instance, each new run overwrites the paths, flags and worker left by the previous one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Configuration;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.IO;
using System.Windows.Forms;
using System.Security.Principal;
using System.Security.Cryptography;
using System.ComponentModel;
using System.Reflection;
using System.Net;
using System.Threading;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Monitoring;
using System.Data.SqlClient;

namespace Quaretix.InShop.DataExchange
{
    public class MainExchanger : IDisposable
    {
        /// <summary>
        /// Relative remote roots for uploads and downloads. Each run appends the exchanger GUID, so
        /// with ExchangerID G an upload records ..\Inshop_Data\in\G as RemoteInDir and
        /// ..\Inshop_Data\in\G\zip as RemoteZipInDir.
        /// </summary>
        private const string REMOTEINDIR = "..\\Inshop_Data\\in";
        private const string REMOTEOUTDIR = "..\\Inshop_Data\\out";
        /// <summary>
        /// Read only by DeleteOldDirectories, where it sets how many old run folders must pile up
        /// on one side before all of them on both sides are removed.
        /// </summary>
        private const int MIN_OLD_DIRECTORIES_TO_DELETE = 10;
        /// <summary>
        /// Set by InitBusinessCore in every constructor. All actions, the protocol database write
        /// and Dispose go through this one core, so it also carries flags such as ImportFromServer
        /// between runs.
        /// </summary>
        private BusinessCore _BusinessCore;
        /// <summary>
        /// Created from _UserData after login or session attach. Every upload, download, mailing,
        /// page and test action receives this same transporter.
        /// </summary>
        private DataTransporter datatransfer = null;
        private string _OutputDir = string.Empty;
        /// <summary>
        /// The single mutable settings object of the instance: ReadConfig fills it, each run method
        /// rewrites its path, direction and mode fields, and the actions, the transporter and
        /// DoWork all receive this same object.
        /// </summary>
        private UserData _UserData = null;
        /// <summary>
        /// Replaced by every run method. CancelAsyncOperation and the guard in DownloadFromServer
        /// look only at the most recent worker.
        /// </summary>
        private ProcessBackgroundWorker processWorker = null;

        private bool _SaveProtocolToDb = true;
        /// <summary>
        /// Inverted into RunInExThread for the picture and file actions that GetActionList builds;
        /// nothing in this class assigns it after initialization.
        /// </summary>
        private bool MultiThreadingDisabled = true;

        /// <summary>
        /// Filled by ReadConfig from the storeroom's connection section and copied into DataStore
        /// by the constructors, so InitProtocol can record server, database and shop name.
        /// </summary>
        private WarehouseInfo _warehouseInfo;

        #region Constructors

        /// <summary>
        /// Absolute path of the exchange configuration file, resolved by ReadConfig. Run methods
        /// use it together with ExportType whenever the matching XML document on UserData is empty.
        /// </summary>
        private string _ConfigExchangeFile;

        public BusinessCore BusinessCore {
            get {
                return _BusinessCore;
            }
        }

        /// <summary>
        /// Set by each constructor from the warehouse info and read by InitProtocol; a null value
        /// leaves the DATASTORE element out of the protocol.
        /// </summary>
        public DataStoreInfo DataStore { get; set; }

        public string ConfigExchangeFile {
            get {
                return _ConfigExchangeFile;
            }
        }

        public UserData UserData {
            get {
                return _UserData;
            }
        }

        /// <summary>
        /// One table per instance, created with the exchanger ID and handed to every
        /// LocalImportAction, CSVTransform and FinishDownloadAction built here, so all import runs
        /// of the instance report into the same object.
        /// </summary>
        private ImportErrorTable _ImportErrorTable;

        /// <summary>
        /// Optional. When set, InitProtocol writes how the run was started and, for scheduled runs,
        /// the task and run IDs.
        /// </summary>
        public ExchangeInvokeInfo InvokeInfo { get; set; }

        /**
         * <summary>
         * Konstruktor
         * </summary>
         * <param Name="ConfigPath">Konfiguracni soubor</param>
         * <param Name="Storeroom">ID obchodu</param>
         * <param Name="User">Uzivatelske jmeno</param>
         * <param Name="Password">Heslo</param>
         * <param Name="ServerUser">Serverové uživatelské jmeno</param>
         * <param Name="ServerPassword">Serverové Heslo</param>
         * <exception cref="System.Exception">Neznámá chyba</exception>
         * <seealso cref="MainExchanger(string, string, string, string)" />
         */
        public MainExchanger(string ConfigPath, string Storeroom, string User, string Password, string ServerUser, string ServerPassword)
            : this(ConfigPath, Storeroom, User, Password) {
            // Runs after the chained constructor has finished, including login and transporter
            // creation, so these values replace any server credentials ReadConfig took from the
            // connection section.
            _UserData.ServerPassword = ServerPassword;
            _UserData.ServerUser = ServerUser;
        }

        /**
         * <summary>
         * Konstruktor pro inicializaci remote verze pro ostatní obchody (importer a exporter)
         * </summary>
         * <param Name="ConfigPath">Konfiguracni soubor</param>
         * <param Name="Storeroom">ID obchodu</param>
         * <param Name="SessionID">ID session</param>
         * <param Name="ServerUser">Serverové uživatelské jmeno</param>
         * <param Name="ServerPassword">Serverové Heslo</param>
         * <exception cref="System.Exception">Neznámá chyba</exception>
         * <seealso cref="ExchangerManager.CreateExchanger(string, BusinessCore, int)" />
         * <seealso cref="MainExchanger(string, string, string, string)" />
         */
        public MainExchanger(string ConfigPath, string Storeroom, int SessionID, string ServerUser, string ServerPassword)
            : this(ConfigPath, Storeroom, SessionID) {
            // As in the credentials constructor, these overwrite the server user and password read
            // from the config after the chained constructor has attached the session.
            _UserData.ServerPassword = ServerPassword;
            _UserData.ServerUser = ServerUser;
        }
        /**
         * <summary>
         * Konstruktor
         * </summary>
         * <param Name="ConfigPath">Konfiguracni soubor</param>
         * <param Name="Storeroom">ID obchodu</param>
         * <param Name="SessionID">ID session</param>
         * <exception cref="System.Exception">Neznámá chyba</exception>
         * <seealso cref="ExchangerManager.CreateExchanger(string, BusinessCore)" />
         */
        public MainExchanger(string ConfigPath, string Storeroom, int SessionID) {
            string connstring;
            string logDir, cacheDir, configDir;

            ConfigManager configManager;

            // Order matters: ReadConfig supplies the connection string and folders the core needs,
            // the core gets the exchange ID before the session is attached, and the transporter is
            // created last from the finished UserData. ReadConfig also assigns _ConfigExchangeFile
            // and _warehouseInfo directly through its out parameters.
            _UserData = ReadConfig(
                ConfigPath, Storeroom, out connstring,
                out logDir, out cacheDir, out configDir,
                out _ConfigExchangeFile, out configManager,
                out _warehouseInfo);

            if (_warehouseInfo != null)
                DataStore = new DataStoreInfo(_warehouseInfo.DBServerName, _warehouseInfo.DBName, _warehouseInfo.ShopName);

            // InitBusinessCore already stores the core in _BusinessCore; the assignment here
            // stores the same object again.
            _BusinessCore = InitBusinessCore(connstring, configDir, logDir, cacheDir, configManager);
            _BusinessCore.ExchangeID = _UserData.ExchangerID;

            // Attaches to an existing session by ID instead of logging in, and binds it to the
            // Server nest like LoginToCore.
            ConnectionCore(SessionID);
            datatransfer = InitTransporter();
            // Here the error table is created after the session attach, while the credentials
            // constructor creates it before login.
            _ImportErrorTable = new ImportErrorTable(_BusinessCore, _UserData.ExchangerID);
        }

        /**
         * <summary>
         * Konstruktor
         * </summary>
         * <param Name="ConfigPath">Konfiguracni soubor</param>
         * <param Name="Storeroom">ID obchodu</param>
         * <param Name="User">Uzivatelske jmeno</param>
         * <param Name="Password">Heslo</param>
         * <exception cref="System.Exception">Neznámá chyba</exception>
         * <seealso cref="ExchangerManager.CreateExchanger(string, BusinessCore)" />
         */
        public MainExchanger(string ConfigPath, string Storeroom, string User, string Password) {
            string connstring;
            string logDir, cacheDir, configDir;
            
            ConfigManager configManager;

            _UserData = ReadConfig(
                ConfigPath, Storeroom, out connstring,
                out logDir, out cacheDir, out configDir,
                out _ConfigExchangeFile, out configManager,
                out _warehouseInfo);

            if (_warehouseInfo != null)
                DataStore = new DataStoreInfo(_warehouseInfo.DBServerName, _warehouseInfo.DBName, _warehouseInfo.ShopName);

            _BusinessCore = InitBusinessCore(connstring, configDir, logDir, cacheDir, configManager);
            _BusinessCore.ExchangeID = _UserData.ExchangerID;
            _ImportErrorTable = new ImportErrorTable(_BusinessCore, _UserData.ExchangerID);
            // Login runs after the core and error table exist; if it throws, construction fails
            // and no transporter is created.
            LoginToCore(User, Password);

            datatransfer = InitTransporter();
        }

        /// <summary>
        /// Convenience overload for callers that only need the UserData. It still has every side
        /// effect of the full overload: folders are created and a new NestID may be written to the
        /// config file.
        /// </summary>
        public static UserData ReadConfig(string configPath, string storeroom) {
            string unused1, unused2, unused3, unused4, unused5;
            WarehouseInfo unused6;

            return ReadConfig(
                configPath, storeroom, out unused1,
                out unused2, out unused3, out unused4,
                out unused5, out unused6);
        }

        /// <summary>
        /// Same as the full overload but hides the ConfigManager from the caller.
        /// </summary>
        public static UserData ReadConfig(
            string configPath, string storeroom, out string connstring,
            out string logDir, out string cacheDir, out string configDir,
            out string configExchangeFile, out WarehouseInfo warehouseInfo) {

            ConfigManager configManager;

            return ReadConfig(configPath, storeroom, out connstring,
                out logDir, out cacheDir, out configDir,
                out configExchangeFile, out configManager, out warehouseInfo);
        }

        /// <summary>
        /// Builds the user data from the config file: flags, connection string, warehouse,
        /// directories, a persisted NestID, a fresh exchanger ID and the connection and proxy
        /// settings. It creates the log, cache and data directories as a side effect and can
        /// rewrite the config file.
        /// </summary>
        public static UserData ReadConfig(
            string configPath, string storeroom, out string connstring,
            out string logDir, out string cacheDir, out string configDir,
            out string configExchangeFile, out ConfigManager configManager,
            out WarehouseInfo warehouseInfo) {

            ConfigManager cfgMan = new ConfigManager();
            configManager = cfgMan;

            UserData ud = new UserData(new ConfigTable());
            // Version, computer name and Windows user are filled before the config is loaded, so
            // they never depend on the file's contents.
            ud.ManagerVersion = GetManagerVersion();
            ud.ClientComputerName = GetComputerName();
            ud.ClientUserName = GetUserName();

            // Every ReadValue call below reads from the file loaded here; the same path is used
            // again if a NestID has to be saved.
            cfgMan.LoadConfig(configPath);

            // Any casing of "true" enables long path names; every other value, including a missing
            // one, leaves them off.
            ud.AllowLongPathNames = string.Compare(cfgMan.ReadValue("Shop.Exchange.Config", "AllowLongPathNames"), "true", true) == 0;

            string workString = cfgMan.ReadValue("Shop.Exchange.Config", "ImportPagingEnabled");

            // Paging is set only when the value is "1" or "true"; otherwise ActionParams has no
            // ImportPagingEnabled entry at all.
            if (!string.IsNullOrEmpty(workString) && (workString == "1" || workString.ToLower() == "true"))
                ud.ActionParams["ImportPagingEnabled"] = true;

            workString = cfgMan.ReadValue("Shop.Exchange.Config", "ImportChangeLimitCount");
            int importChangeLimitCount;
            // A missing or non-numeric limit leaves the key absent instead of storing a default.
            if (int.TryParse(workString, out importChangeLimitCount))
                ud.ActionParams["ImportChangeLimitCount"] = importChangeLimitCount;

            // Per-shop values come from a section named after the storeroom, e.g. storeroom 3
            // reads Shop.DatabaseLayer.ConnectionString.3 for the CS template, server, database
            // and shop name.
            string storeroomKey = "Shop.DatabaseLayer.ConnectionString." + storeroom;

            // The section name is passed in, so GetConnectionString fills the template from the
            // same storeroom section.
            connstring = GetConnectionString(cfgMan, storeroomKey);

            string sqlserver = cfgMan.ReadValue(storeroomKey, "SQLSERVER");
            string databasename = cfgMan.ReadValue(storeroomKey, "DATABASENAME");
            string shopName = cfgMan.ReadValue(storeroomKey, "ShopName");
            // The storeroom string must be an integer, or int.Parse throws and the whole
            // construction fails.
            int idShop = int.Parse(storeroom);

            // The shop ID parsed from the storeroom string becomes part of the warehouse info that
            // the constructors turn into DataStore.
            warehouseInfo = new WarehouseInfo(idShop, sqlserver, databasename, shopName);


            Hashtable directories = cfgMan.ReadValues("Shop.Directories");

            // Log and cache folders sit under the common application data path shared by all users
            // of the machine, while DataDir below sits under the per-user local path.
            logDir = Path.Combine(Application.CommonAppDataPath, "Log");
            if (!System.IO.Win32.DirectoryFunctions.Exists(logDir, ud.AllowLongPathNames))
                System.IO.Win32.DirectoryFunctions.CreateDirectory(logDir, ud.AllowLongPathNames);


            String tempDir = Path.GetTempPath();

            // Created here if absent, with the same long-path setting read from the config above.
            cacheDir = Path.Combine(Application.CommonAppDataPath, "Cache");
            if (!System.IO.Win32.DirectoryFunctions.Exists(cacheDir, ud.AllowLongPathNames))
                System.IO.Win32.DirectoryFunctions.CreateDirectory(cacheDir, ud.AllowLongPathNames);

            //vzdy je relativní cesta
            configDir = cfgMan.ReadValue("Shop.Directories.BusinessCore", "Config");
            // A path starting with a backslash is kept as it is; anything else is resolved against
            // the installation root.
            if (!configDir.StartsWith("\\"))
                configDir = Path.Combine(InshopInstaller.GetRoot(), configDir);

            ud.ConfigTable.NestID = cfgMan.ReadValue("Shop.Exchange.Config", "NestID");
            // The first run generates a NestID and writes it back, so the same installation keeps
            // one stable NestID across runs.
            if (ud.ConfigTable.NestID == string.Empty) {
                ud.ConfigTable.NestID = System.Guid.NewGuid().ToString();
                cfgMan.WriteValue("Shop.Exchange.Config", "NestID", ud.ConfigTable.NestID);
                cfgMan.SaveConfig(configPath);
            }


            // Resolved like configDir: a value starting with a backslash is kept, any other value
            // is combined with the installation root from InshopInstaller.
            configExchangeFile = cfgMan.ReadValue("Shop.Exchange.Config", "ConfigFile");
            if (!configExchangeFile.StartsWith("\\"))
                configExchangeFile = Path.Combine(InshopInstaller.GetRoot(), configExchangeFile);

            // DataDir is the configured subfolder of the per-user local application data path. The
            // in and out run folders named after the exchanger GUID are later created below it.
            ud.ConfigTable.DataDir = Path.Combine(Application.LocalUserAppDataPath, cfgMan.ReadValue("Shop.Exchange.Config", "DataDir"));
            if (!System.IO.Win32.DirectoryFunctions.Exists(ud.ConfigTable.DataDir, ud.AllowLongPathNames))
                System.IO.Win32.DirectoryFunctions.CreateDirectory(ud.ConfigTable.DataDir, ud.AllowLongPathNames);

            //guid makléře
            ud.ExchangerID = Guid.NewGuid().ToString();

            //parametry pripojeni
            if (cfgMan.SectionExists("Shop.Connection." + storeroom)) {
                directories = cfgMan.ReadValues("Shop.Connection." + storeroom);

                //Check FTP address
                ud.ConfigTable.FtpAddress = ((string) directories["FtpAddress"]).StartsWith("ftp://") ?
                                                ((string) directories["FtpAddress"]) + "/inshop" :
                                                "ftp://" + ((string) directories["FtpAddress"]) + "/inshop";
                // These keys are read without a ContainsKey check, unlike the optional ones below;
                // a missing key gives null from the Hashtable, so FtpUser or FtpPassword simply
                // becomes null.
                ud.ConfigTable.FtpEnabled = StaticFunctions.BoolFromString((string) directories["FtpIsEnabled"]);
                ud.ConfigTable.FtpUID = (String) directories["FtpUser"];
                ud.ConfigTable.FtpPassword = (String) directories["FtpPassword"];
                ud.ConfigTable.WWWAddress = ((string) directories["WWWAddress"]).StartsWith("http://") ?
                                                ((string) directories["WWWAddress"]) :
                                                "http://" + ((string) directories["WWWAddress"]);
                ud.ServerPassword = (String) directories["ServerPassword"];
                ud.ServerUser = (string) directories["ServerUser"];
                // Each optional key below keeps the ConfigTable default when absent. Numeric ones
                // go through StringToInt32 with the current value as fallback, so an empty value
                // keeps the default but text such as abc throws and fails construction.
                if (directories.ContainsKey("PassiveMode"))
                    ud.ConfigTable.PassiveMode = StaticFunctions.BoolFromString(directories["PassiveMode"].ToString());

                // The stored integer is cast to the enum, and a C# enum cast does not check that
                // the value names a member.
                if (directories.ContainsKey("ProxyMode"))
                    ud.ConfigTable.ProxySettings.ProxyMode = (ProxyModeEnum) StringToInt32(directories["ProxyMode"].ToString(), (int) ud.ConfigTable.ProxySettings.ProxyMode);
                if (directories.ContainsKey("ProxyCredentialsMode"))
                    ud.ConfigTable.ProxySettings.ProxyCredentialsMode = (ProxyCredentialsModeEnum) StringToInt32(directories["ProxyCredentialsMode"].ToString(), (int) ud.ConfigTable.ProxySettings.ProxyCredentialsMode);

                if (directories.ContainsKey("WwwProxyHost"))
                    ud.ConfigTable.ProxySettings.WwwProxyHost = directories["WwwProxyHost"].ToString();
                if (directories.ContainsKey("WwwProxyPort"))
                    ud.ConfigTable.ProxySettings.WwwProxyPort = StringToInt32(directories["WwwProxyPort"].ToString(), ud.ConfigTable.ProxySettings.WwwProxyPort);

                if (directories.ContainsKey("FtpProxyHost"))
                    ud.ConfigTable.ProxySettings.FtpProxyHost = directories["FtpProxyHost"].ToString();
                if (directories.ContainsKey("FtpProxyPort"))
                    ud.ConfigTable.ProxySettings.FtpProxyPort = StringToInt32(directories["FtpProxyPort"].ToString(), ud.ConfigTable.ProxySettings.FtpProxyPort);

                if (directories.ContainsKey("ProxyUsername"))
                    ud.ConfigTable.ProxySettings.ProxyUsername = directories["ProxyUsername"].ToString();
                if (directories.ContainsKey("ProxyPassword"))
                    ud.ConfigTable.ProxySettings.ProxyPassword = directories["ProxyPassword"].ToString();
                if (directories.ContainsKey("ProxyDomain"))
                    ud.ConfigTable.ProxySettings.ProxyDomain = directories["ProxyDomain"].ToString();

                if (directories.ContainsKey("FtpProxyEnabled"))
                    ud.ConfigTable.ProxySettings.FtpProxyEnabled = StaticFunctions.BoolFromString(directories["FtpProxyEnabled"].ToString());


                //Rebuild proxy sering
                ud.ConfigTable.ProxySettings.RebuildWWWProxy();
                // Both proxy objects are rebuilt only after every proxy field above has been set,
                // so the WWWProxy and FTPProxy that InitProtocol reports reflect the final values
                // from this section.
                ud.ConfigTable.ProxySettings.RebuildFTPProxy();

            }

            return ud;
        }

        /// <summary>
        /// Static cache shared by every instance in the process; null means the version has not
        /// been read yet.
        /// </summary>
        private static string _ManagerVersionID = null;

        /// <summary>
        /// Reads the version of Manager.exe located next to this assembly, once per process. Any
        /// failure caches "UNKNOWN", so it is never retried.
        /// </summary>
        internal static string GetManagerVersion() {
            if (_ManagerVersionID == null) {
                try {
                    // Manager.exe is looked up in the folder of the executing assembly, not the
                    // startup folder. AssemblyName.GetAssemblyName reads its version from metadata
                    // and throws for a missing or non-assembly file, which the catch turns into
                    // UNKNOWN.
                    string fname = Assembly.GetExecutingAssembly().Location;

                    fname = Path.GetDirectoryName(fname);

                    fname = Path.Combine(fname, "Manager.exe");
                    AssemblyName assemblyName = AssemblyName.GetAssemblyName(fname);

                    _ManagerVersionID = assemblyName.Version.ToString();

                } catch {
                    _ManagerVersionID = "UNKNOWN";
                }
            }

            return _ManagerVersionID;
        }

        private static string GetUserName() {
            return System.Security.Principal.WindowsIdentity.GetCurrent().Name;
        }

        private static string GetComputerName() {
            return System.Environment.MachineName;
        }

        /// <summary>
        /// Returns the default only for null or empty input; any other non-numeric text throws.
        /// </summary>
        private static int StringToInt32(string S, int Default) {
            // E.g. "8080" gives 8080, while null or "" returns Default unchanged.
            if (string.IsNullOrEmpty(S))
                return Default;
            else
                return Int32.Parse(S);
        }

        #endregion

        #region Actions

        /**
         * <summary>
         * Vytvoreni adresare pro ukladani exportovanych dat
         * </summary>
         * <returns>Nazev adresare</returns>
         * <exception cref="System.Exception">Neznámá chyba</exception>
         */
        public String CreateOutputDirectory() {
            // Builds DataDir\out\ExchangerID, the same folder the upload and export methods assign
            // to OutputDir, creates it and returns the path.
            string id = Path.Combine(_UserData.ConfigTable.DataDir, "out");
            id = Path.Combine(id, _UserData.ExchangerID);
            System.IO.Win32.DirectoryFunctions.CreateDirectory(id, _UserData.AllowLongPathNames);
            return (id);
        }

        /**
         * <summary>
         * Vytvoreni adresare pro intermediate data z importu
         * </summary>
         * <returns>Nazev adresare</returns>
         * <exception cref="System.Exception">Neznámá chyba</exception>
         */
        public String CreateInputDirectory() {
            // Builds DataDir\in\ExchangerID, the same folder the download methods assign to
            // LocalInDir, creates it and returns the path.
            string id = Path.Combine(_UserData.ConfigTable.DataDir, "in");
            id = Path.Combine(id, _UserData.ExchangerID);
            System.IO.Win32.DirectoryFunctions.CreateDirectory(id, _UserData.AllowLongPathNames);
            return (id);
        }


        private List<ImportObjectTable> CreateImportObjectTable(ExchangeConfig exchCfg) {
            // One ImportObjectTable per child node of the configuration root, named after the node
            // and kept in document order; the capacity is preset to the child count.
            List<ImportObjectTable> result = new List<ImportObjectTable>(exchCfg.Configuration.ChildNodes.Count);

            foreach (XmlNode confignode in exchCfg.Configuration) {
                result.Add(new ImportObjectTable(confignode.Name));
            }

            return result;
        }

        /// <summary>
        /// Its delegate returns GUIDs through an out array. With several subscribers only the last
        /// one's array reaches SendActionListToClient, since a multicast call leaves the out value
        /// of the final invocation.
        /// </summary>
        public event BeforeAction OnBeforeAction = null;

        /// <summary>
        /// Sends the action type names to the client, which must return one GUID per action in the
        /// same order. Returning fewer GUIDs throws IndexOutOfRange, and a null array throws.
        /// </summary>
        private void SendActionListToClient(List<BaseExchangeAction> actions) {

            ArrayList actionNames = new ArrayList();

            // Names are the runtime class names, e.g. LocalExportAction, in list order, so
            // position j in the client's GUID array belongs to action j.
            for (int j = 0; j < actions.Count; j++) {
                actionNames.Add(actions[j].GetType().Name);
            }
            Guid[] guids;
            OnBeforeAction((string[]) actionNames.ToArray(typeof(string)), out guids);

            for (int j = 0; j < actions.Count; j++) {
                // GUIDs are assigned before ActionsCreated is raised, so that event already
                // carries the client's IDs.
                actions[j].Guid = guids[j];
            }

            // ActionsCreatedEventArgs snapshots every action and its tables into an ActionInfo
            // tree at this moment, so the client sees the GUIDs just assigned.
            if (OnActionsCreated != null) {
                ActionsCreatedEventArgs ev = new ActionsCreatedEventArgs(actions);
                OnActionsCreated(this, ev);
            }
        }

        public void UploadToServer() {
            // Uses whatever WithPictures currently holds, which an earlier UploadStoreToServer
            // leaves false.
            UploadToServer(_UserData.WithPictures);
        }

        /// <summary>
        /// Removes earlier in/out run directories, but only after one side has collected at least
        /// MIN_OLD_DIRECTORIES_TO_DELETE (10) of them. For example, 9 in and 9 out deletes nothing,
        /// while 10 in and 2 out deletes all 12, so cleanup happens in batches.
        /// </summary>
        private void DeleteOldDirectories() {
            // An empty DataDir skips cleanup entirely; otherwise GetDirsForDeletion creates the in
            // or out root when it does not exist yet.
            if (!string.IsNullOrEmpty(_UserData.ConfigTable.DataDir)) {
                string dirIn = Path.Combine(_UserData.ConfigTable.DataDir, "in");
                string dirOut = Path.Combine(_UserData.ConfigTable.DataDir, "out");

                string[] inToDelete = GetDirsForDeletion(dirIn);
                string[] outToDelete = GetDirsForDeletion(dirOut);

                if (Math.Max(inToDelete.Length, outToDelete.Length) < MIN_OLD_DIRECTORIES_TO_DELETE)
                    return;

                // Each directory from either side is deleted. These are names matched by "*-*-*",
                // which would also match the current exchanger's GUID directory if it already
                // existed.
                foreach (string dir in inToDelete)
                    System.IO.Win32.DirectoryFunctions.Delete(Path.Combine(dirIn, dir), true, _UserData.AllowLongPathNames);

                foreach (string dir in outToDelete)
                    System.IO.Win32.DirectoryFunctions.Delete(Path.Combine(dirOut, dir), true, _UserData.AllowLongPathNames);
            }
        }

        /// <summary>
        /// Returns the directories matching "*-*-*", the pattern of GUID-named run folders. A
        /// missing directory is created and yields an empty list.
        /// </summary>
        private string[] GetDirsForDeletion(string Path) {
            if (System.IO.Win32.DirectoryFunctions.Exists(Path, _UserData.AllowLongPathNames))
                return System.IO.Win32.DirectoryFunctions.GetDirectories(Path, "*-*-*", SearchOption.TopDirectoryOnly, _UserData.AllowLongPathNames);
            else {
                System.IO.Win32.DirectoryFunctions.CreateDirectory(Path, _UserData.AllowLongPathNames);
                return new String[] { };
            }
        }

        public static string GetRemoteInDir() {
            // Returns the constant relative root; the run methods append ExchangerID to it.
            return REMOTEINDIR;
        }

        public static string GetRemoteOutDir() {
            // Returns the constant relative root for downloads; download methods append
            // ExchangerID and zip to it.
            return REMOTEOUTDIR;
        }

        /// <summary>
        /// Uploads the store without pictures. Compared with UploadToServer it uses the
        /// UPLOAD_STORE list, which has no data check, no picture export and no mailing, and whose
        /// finish action has DisableUpdateISObject set.
        /// </summary>
        public void UploadStoreToServer() {
            DeleteOldDirectories();
            // WithPictures stays false on UserData after this run, so a later UploadToServer()
            // without arguments also skips pictures.
            _UserData.WithPictures = false;

            // ExchangeDirect 0 marks an upload; the download methods set 1.
            _UserData.ExchangeDirect = (byte) 0;
            // Worked paths: with DataDir D and ExchangerID G, OutputDir is D\out\G, ZipOutputDir
            // is D\out\G\zip, RemoteInDir is ..\Inshop_Data\in\G and RemoteZipInDir is
            // ..\Inshop_Data\in\G\zip.
            _UserData.OutputDir = Path.Combine(_UserData.ConfigTable.DataDir, "out");
            _UserData.OutputDir = Path.Combine(_UserData.OutputDir, _UserData.ExchangerID);
            _UserData.ZipOutputDir = Path.Combine(_UserData.OutputDir, "zip");
            string remoteDir = _UserData.RemoteInDir = Path.Combine(GetRemoteInDir(), _UserData.ExchangerID);
            _UserData.RemoteZipInDir = _UserData.RemoteInDir + @"\zip";
            // Only the two local folders are created; the remote ones are just recorded on
            // UserData.
            System.IO.Win32.DirectoryFunctions.CreateDirectory(_UserData.OutputDir, _UserData.AllowLongPathNames);
            System.IO.Win32.DirectoryFunctions.CreateDirectory(_UserData.ZipOutputDir, _UserData.AllowLongPathNames);

            ExchangeConfig exchCfg = null;

            // Only this method treats a null ExportXmlDocument as empty; the other entry points
            // compare with string.Empty, so null goes to the ExchangeConfig constructor.
            if (!string.IsNullOrEmpty(_UserData.ExportXmlDocument))
                exchCfg = new ExchangeConfig(_UserData.ExportXmlDocument);
            else
                exchCfg = new ExchangeConfig(_ConfigExchangeFile, _UserData.ExportType);

            List<BaseExchangeAction> list = GetActionList(EnumExchangeMethod.UPLOAD_STORE, exchCfg);

            // A fresh worker per run. The protocol writers are opened here on the calling thread
            // and closed in DoWork's finally block on the worker thread, and the three handlers
            // bind the worker to this instance.
            processWorker = new ProcessBackgroundWorker();
            processWorker.ProtocolWriter = InitProtocol(EnumExchangeMethod.UPLOAD_STORE);
            processWorker.ProtocolWriterSec = InitProtocolSec(EnumExchangeMethod.UPLOAD_STORE);

            processWorker.WorkerReportsProgress = true;
            processWorker.WorkerSupportsCancellation = true;
            processWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(processWorker_RunWorkerCompleted);
            processWorker.ProgressChanged += new ProgressChangedEventHandler(processWorker_ProgressChanged);
            processWorker.DoWork += new DoWorkEventHandler(processWorker_DoWork);

            // The client receives the action names and returns GUIDs before the worker starts, so
            // every progress event from this run can carry those GUIDs.
            if (OnBeforeAction != null)
                SendActionListToClient(list);
            // Hands the action list to DoWork as its argument; the result arrives later through
            // processWorker_RunWorkerCompleted and onExchangeCompleted.
            processWorker.RunWorkerAsync(list);
        }

        /// <summary>
        /// Full upload from the database: data check, export, optional picture export, upload,
        /// remote import, pregeneration, finish and optional mailing, in the order GetActionList
        /// builds them.
        /// </summary>
        public void UploadToServer(bool WithPictures) {
            DeleteOldDirectories();
            _UserData.WithPictures = WithPictures;

            _UserData.ExchangeDirect = (byte) 0;
            _UserData.OutputDir = Path.Combine(_UserData.ConfigTable.DataDir, "out");
            _UserData.OutputDir = Path.Combine(_UserData.OutputDir, _UserData.ExchangerID);
            _UserData.ZipOutputDir = Path.Combine(_UserData.OutputDir, "zip");
            string remoteDir = _UserData.RemoteInDir = Path.Combine(GetRemoteInDir(), _UserData.ExchangerID);
            _UserData.RemoteZipInDir = _UserData.RemoteInDir + @"\zip";
            System.IO.Win32.DirectoryFunctions.CreateDirectory(_UserData.OutputDir, _UserData.AllowLongPathNames);
            System.IO.Win32.DirectoryFunctions.CreateDirectory(_UserData.ZipOutputDir, _UserData.AllowLongPathNames);

            ExchangeConfig exchCfg = null;

            // The comparison is against string.Empty, so a null document is passed to
            // ExchangeConfig instead of falling back to the config file.
            if (_UserData.ExportXmlDocument != string.Empty)
                exchCfg = new ExchangeConfig(_UserData.ExportXmlDocument);
            else
                exchCfg = new ExchangeConfig(_ConfigExchangeFile, _UserData.ExportType);

            List<BaseExchangeAction> list = GetActionList(EnumExchangeMethod.UPLOADTOSERVERFROMDB, exchCfg);

            processWorker = new ProcessBackgroundWorker();
            processWorker.ProtocolWriter = InitProtocol(EnumExchangeMethod.UPLOADTOSERVERFROMDB);
            processWorker.ProtocolWriterSec = InitProtocolSec(EnumExchangeMethod.UPLOADTOSERVERFROMDB);

            processWorker.WorkerReportsProgress = true;
            processWorker.WorkerSupportsCancellation = true;
            processWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(processWorker_RunWorkerCompleted);
            processWorker.ProgressChanged += new ProgressChangedEventHandler(processWorker_ProgressChanged);
            processWorker.DoWork += new DoWorkEventHandler(processWorker_DoWork);

            if (OnBeforeAction != null)
                SendActionListToClient(list);
            processWorker.RunWorkerAsync(list);
        }

        /// <summary>
        /// Exports to DataDir\out\ExchangerID only, with no server step. Unlike the upload methods
        /// it creates no zip folder and leaves the remote paths on UserData as they were.
        /// </summary>
        public void OnlyExportFromDB() {
            DeleteOldDirectories();
            _UserData.ExchangeDirect = (byte) 0;
            _UserData.OutputDir = Path.Combine(_UserData.ConfigTable.DataDir, "out");
            _UserData.OutputDir = Path.Combine(_UserData.OutputDir, _UserData.ExchangerID);
            System.IO.Win32.DirectoryFunctions.CreateDirectory(_UserData.OutputDir, _UserData.AllowLongPathNames);

            ExchangeConfig exchCfg;

            // Same configuration choice as UploadToServer: a null document counts as set and goes
            // to the ExchangeConfig constructor.
            if (_UserData.ExportXmlDocument != string.Empty)
                exchCfg = new ExchangeConfig(_UserData.ExportXmlDocument);
            else
                exchCfg = new ExchangeConfig(_ConfigExchangeFile, _UserData.ExportType);

            List<BaseExchangeAction> list = GetActionList(EnumExchangeMethod.ONLYEXPORT, exchCfg);

            processWorker = new ProcessBackgroundWorker();
            processWorker.ProtocolWriter = InitProtocol(EnumExchangeMethod.ONLYEXPORT);
            processWorker.ProtocolWriterSec = InitProtocolSec(EnumExchangeMethod.ONLYEXPORT);
            // Local-only runs keep their protocol out of the database.
            processWorker.WriteProtocolToDbEnabled = false;

            processWorker.WorkerReportsProgress = true;
            processWorker.WorkerSupportsCancellation = true;
            processWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(processWorker_RunWorkerCompleted);
            processWorker.ProgressChanged += new ProgressChangedEventHandler(processWorker_ProgressChanged);
            processWorker.DoWork += new DoWorkEventHandler(processWorker_DoWork);

            if (OnBeforeAction != null)
                SendActionListToClient(list);
            // Only some entry points set _ActionRuning before starting; the others leave it false
            // while they run, which ExchangeAlreadyRuning relies on.
            _ActionRuning = true;
            processWorker.RunWorkerAsync(list);
        }


        public void DownloadFromServer() {
            // Uses the WithPictures value currently on UserData.
            DownloadFromServer(_UserData.WithPictures);
        }

        /// <summary>
        /// Runs one TestConnectionAction with no exchange configuration. It still clears old run
        /// folders, but sets no paths on UserData.
        /// </summary>
        public void TestConnection() {
            DeleteOldDirectories();
            List<BaseExchangeAction> list = GetActionList(EnumExchangeMethod.TESTCONNECTION, null);

            processWorker = new ProcessBackgroundWorker();
            processWorker.ProtocolWriter = InitProtocol(EnumExchangeMethod.TESTCONNECTION);
            processWorker.ProtocolWriterSec = InitProtocolSec(EnumExchangeMethod.TESTCONNECTION);

            processWorker.WorkerReportsProgress = true;
            processWorker.WorkerSupportsCancellation = true;
            processWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(processWorker_RunWorkerCompleted);
            processWorker.ProgressChanged += new ProgressChangedEventHandler(processWorker_ProgressChanged);
            processWorker.DoWork += new DoWorkEventHandler(processWorker_DoWork);

            if (OnBeforeAction != null)
                SendActionListToClient(list);
            processWorker.RunWorkerAsync(list);
        }

        public void DataTransformation() {
            // Runs one XslTransformAction built from UserData alone; no folder is cleared or
            // created and no path on UserData is set here.
            List<BaseExchangeAction> list = GetActionList(EnumExchangeMethod.DATATRANSFORMATION, null);

            processWorker = new ProcessBackgroundWorker();
            processWorker.ProtocolWriter = InitProtocol(EnumExchangeMethod.DATATRANSFORMATION);
            processWorker.ProtocolWriterSec = InitProtocolSec(EnumExchangeMethod.DATATRANSFORMATION);

            processWorker.WorkerReportsProgress = true;
            processWorker.WorkerSupportsCancellation = true;
            processWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(processWorker_RunWorkerCompleted);
            processWorker.ProgressChanged += new ProgressChangedEventHandler(processWorker_ProgressChanged);
            processWorker.DoWork += new DoWorkEventHandler(processWorker_DoWork);

            if (OnBeforeAction != null)
                SendActionListToClient(list);
            processWorker.RunWorkerAsync(list);
        }

        public void CompleteMailing() {
            // GetActionList sets UserData.CompleteMailing to true while building this list, and
            // nothing in this class sets it back.
            List<BaseExchangeAction> list = GetActionList(EnumExchangeMethod.COMPLETEMAILING, null);

            processWorker = new ProcessBackgroundWorker();
            processWorker.ProtocolWriter = InitProtocol(EnumExchangeMethod.COMPLETEMAILING);
            processWorker.ProtocolWriterSec = InitProtocolSec(EnumExchangeMethod.COMPLETEMAILING);

            processWorker.WorkerReportsProgress = true;
            processWorker.WorkerSupportsCancellation = true;
            processWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(processWorker_RunWorkerCompleted);
            processWorker.ProgressChanged += new ProgressChangedEventHandler(processWorker_ProgressChanged);
            processWorker.DoWork += new DoWorkEventHandler(processWorker_DoWork);

            if (OnBeforeAction != null)
                SendActionListToClient(list);
            processWorker.RunWorkerAsync(list);
        }

        public void UploadAuctions() {
            // The configuration comes only from ExportXmlDocument, with no fallback to the config
            // file. The upload paths are set after the list is built but before the worker starts,
            // and no local folder is created here.
            ExchangeConfig exchCfg = new ExchangeConfig(UserData.ExportXmlDocument);
            List<BaseExchangeAction> list = GetActionList(EnumExchangeMethod.UPLOADAUCTIONS, exchCfg);

            processWorker = new ProcessBackgroundWorker();

            _UserData.OutputDir = Path.Combine(_UserData.ConfigTable.DataDir, "out");
            _UserData.OutputDir = Path.Combine(_UserData.OutputDir, _UserData.ExchangerID);
            _UserData.ZipOutputDir = Path.Combine(_UserData.OutputDir, "zip");
            string remoteDir = _UserData.RemoteInDir = Path.Combine(GetRemoteInDir(), _UserData.ExchangerID);
            _UserData.RemoteZipInDir = _UserData.RemoteInDir + @"\zip";

            processWorker.ProtocolWriter = InitProtocol(EnumExchangeMethod.UPLOADAUCTIONS);
            processWorker.ProtocolWriterSec = InitProtocolSec(EnumExchangeMethod.UPLOADAUCTIONS);

            processWorker.WorkerReportsProgress = true;
            processWorker.WorkerSupportsCancellation = true;
            processWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(processWorker_RunWorkerCompleted);
            processWorker.ProgressChanged += new ProgressChangedEventHandler(processWorker_ProgressChanged);
            processWorker.DoWork += new DoWorkEventHandler(processWorker_DoWork);

            if (OnBeforeAction != null)
                SendActionListToClient(list);
            processWorker.RunWorkerAsync(list);
        }

        public void DownloadAuctions() {
            // Download counterpart of UploadAuctions: direction 1, local in and remote out paths
            // under ExchangerID, no folder creation and no cleanup of old run folders.
            ExchangeConfig exchCfg = new ExchangeConfig(UserData.ExportXmlDocument);
            List<BaseExchangeAction> list = GetActionList(EnumExchangeMethod.DOWNLOADAUCTIONS, exchCfg);

            processWorker = new ProcessBackgroundWorker();

            _UserData.ExchangeDirect = 1;
            _UserData.LocalInDir = Path.Combine(_UserData.ConfigTable.DataDir, "in");
            _UserData.LocalInDir = Path.Combine(_UserData.LocalInDir, _UserData.ExchangerID);
            _UserData.LocalZipInDir = Path.Combine(_UserData.LocalInDir, "zip");
            _UserData.RemoteOutDir = Path.Combine(GetRemoteOutDir(), _UserData.ExchangerID);
            _UserData.RemoteZipOutDir = _UserData.RemoteOutDir + @"\zip";

            processWorker.ProtocolWriter = InitProtocol(EnumExchangeMethod.DOWNLOADAUCTIONS);
            processWorker.ProtocolWriterSec = InitProtocolSec(EnumExchangeMethod.DOWNLOADAUCTIONS);

            processWorker.WorkerReportsProgress = true;
            processWorker.WorkerSupportsCancellation = true;
            processWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(processWorker_RunWorkerCompleted);
            processWorker.ProgressChanged += new ProgressChangedEventHandler(processWorker_ProgressChanged);
            processWorker.DoWork += new DoWorkEventHandler(processWorker_DoWork);

            if (OnBeforeAction != null)
                SendActionListToClient(list);
            processWorker.RunWorkerAsync(list);
        }

        public void SendNewMailing() {
            // Uses the document's configuration for export, upload and remote import; the list
            // ends with pregeneration and a MailingAction.
            ExchangeConfig exchCfg = new ExchangeConfig(UserData.ExportXmlDocument);
            List<BaseExchangeAction> list = GetActionList(EnumExchangeMethod.SENDNEWMAILING, exchCfg);

            processWorker = new ProcessBackgroundWorker();

            _UserData.OutputDir = Path.Combine(_UserData.ConfigTable.DataDir, "out");
            _UserData.OutputDir = Path.Combine(_UserData.OutputDir, _UserData.ExchangerID);
            _UserData.ZipOutputDir = Path.Combine(_UserData.OutputDir, "zip");
            string remoteDir = _UserData.RemoteInDir = Path.Combine(GetRemoteInDir(), _UserData.ExchangerID);
            _UserData.RemoteZipInDir = _UserData.RemoteInDir + @"\zip";

            processWorker.ProtocolWriter = InitProtocol(EnumExchangeMethod.SENDNEWMAILING);
            processWorker.ProtocolWriterSec = InitProtocolSec(EnumExchangeMethod.SENDNEWMAILING);

            processWorker.WorkerReportsProgress = true;
            processWorker.WorkerSupportsCancellation = true;
            processWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(processWorker_RunWorkerCompleted);
            processWorker.ProgressChanged += new ProgressChangedEventHandler(processWorker_ProgressChanged);
            processWorker.DoWork += new DoWorkEventHandler(processWorker_DoWork);

            if (OnBeforeAction != null)
                SendActionListToClient(list);
            processWorker.RunWorkerAsync(list);
        }

        public void SendMailingConfig() {
            // Export, upload and remote import only. No paths are set here, so the run uses the
            // OutputDir and remote folders left on UserData by construction or by an earlier run.
            ExchangeConfig exchCfg = new ExchangeConfig(UserData.ExportXmlDocument);
            List<BaseExchangeAction> list = GetActionList(EnumExchangeMethod.MAILINGCONFIG, exchCfg);

            processWorker = new ProcessBackgroundWorker();
            processWorker.ProtocolWriter = InitProtocol(EnumExchangeMethod.MAILINGCONFIG);
            processWorker.ProtocolWriterSec = InitProtocolSec(EnumExchangeMethod.MAILINGCONFIG);

            processWorker.WorkerReportsProgress = true;
            processWorker.WorkerSupportsCancellation = true;
            processWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(processWorker_RunWorkerCompleted);
            processWorker.ProgressChanged += new ProgressChangedEventHandler(processWorker_ProgressChanged);
            processWorker.DoWork += new DoWorkEventHandler(processWorker_DoWork);

            if (OnBeforeAction != null)
                SendActionListToClient(list);
            processWorker.RunWorkerAsync(list);
        }

        /// <summary>
        /// The parameter named Path hides System.IO.Path inside this method, which is why the
        /// combine below is written fully qualified.
        /// </summary>
        public void OnlyImportToDB(string Path) {
            _UserData.ExchangeDirect = 1;
            _UserData.LocalInDir = Path;


            // A positive IDSelectedLanguage switches the core's active language before the import;
            // zero or a negative value keeps the current one.
            if (UserData.IDSelectedLanguage > 0) {
                    _BusinessCore.ActiveLanguage = _BusinessCore.GetLanguage(UserData.IDSelectedLanguage);
            }


            // Files for the import are expected under the "Files\Files" subfolder of the given
            // directory.
            _UserData.LocalFilesInDir = System.IO.Path.Combine(_UserData.LocalInDir, "Files\\Files");

            ExchangeConfig exchCfg;
            // ExportFileType 0 means XML driven by an import document or the config file; any
            // other value uses the CSV schema.
            if (UserData.ExportFileType == 0) {
                if (_UserData.ImportXmlDocument != string.Empty)
                    exchCfg = new ExchangeConfig(_UserData.ImportXmlDocument);
                else
                    exchCfg = new ExchangeConfig(_ConfigExchangeFile, _UserData.ExportType);
            } else
                exchCfg = new ExchangeConfig(_UserData.ImportCSVSchema);

            List<BaseExchangeAction> list = GetActionList(EnumExchangeMethod.ONLYIMPORT, exchCfg);

            processWorker = new ProcessBackgroundWorker();
            processWorker.ProtocolWriter = InitProtocol(EnumExchangeMethod.ONLYIMPORT);
            processWorker.ProtocolWriterSec = InitProtocolSec(EnumExchangeMethod.ONLYIMPORT);

            processWorker.WorkerReportsProgress = true;
            processWorker.WorkerSupportsCancellation = true;
            processWorker.WriteProtocolToDbEnabled = false;
            processWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(processWorker_RunWorkerCompleted);
            processWorker.ProgressChanged += new ProgressChangedEventHandler(processWorker_ProgressChanged);
            processWorker.DoWork += new DoWorkEventHandler(processWorker_DoWork);

            if (OnBeforeAction != null)
                SendActionListToClient(list);
            processWorker.RunWorkerAsync(list);
        }

        private void debugMessage(string msg) {
            // Raises OnDebug directly on the calling thread, whereas debug payloads from the
            // worker arrive through processWorker_ProgressChanged.
            if (OnDebug != null)
                OnDebug(this, new DebugEventArgs {Message = msg});
        }

        /// <summary>
        /// Same configuration choice as OnlyImportToDB, but the list starts with
        /// ImportFromESToInshop before the local import, and LocalFilesInDir is not set here.
        /// </summary>
        public void ImportFromESToInShop(string InputDir) {

            _UserData.LocalInDir = InputDir;
            _UserData.ExchangeDirect = 1;

            if (UserData.IDSelectedLanguage > 0) {
                    _BusinessCore.ActiveLanguage = _BusinessCore.GetLanguage(UserData.IDSelectedLanguage);
            }

            ExchangeConfig exchCfg;
            if (UserData.ExportFileType == 0) {
                if (_UserData.ImportXmlDocument != string.Empty)
                    exchCfg = new ExchangeConfig(_UserData.ImportXmlDocument);
                else
                    exchCfg = new ExchangeConfig(_ConfigExchangeFile, _UserData.ExportType);
            } else
                exchCfg = new ExchangeConfig(_UserData.ImportCSVSchema);

            List<BaseExchangeAction> list = GetActionList(EnumExchangeMethod.IMPORTFROMESTOINSHOP, exchCfg);

            // Written before the worker exists, so this message always reaches OnDebug before any
            // progress of the run.
            debugMessage(string.Format("starting ImportFromESToInshop, protocolPath: {0}, inputDir: {1}", this._UserData.ProtocolPath, InputDir));

            processWorker = new ProcessBackgroundWorker();
            processWorker.ProtocolWriter = InitProtocol(EnumExchangeMethod.IMPORTFROMESTOINSHOP);
            processWorker.ProtocolWriterSec = InitProtocolSec(EnumExchangeMethod.IMPORTFROMESTOINSHOP);

            processWorker.WorkerReportsProgress = true;
            processWorker.WorkerSupportsCancellation = true;
            processWorker.WriteProtocolToDbEnabled = false;
            processWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(processWorker_RunWorkerCompleted);
            processWorker.ProgressChanged += new ProgressChangedEventHandler(processWorker_ProgressChanged);
            processWorker.DoWork += new DoWorkEventHandler(processWorker_DoWork);

            if (OnBeforeAction != null)
                SendActionListToClient(list);
            processWorker.RunWorkerAsync(list);
        }

        /// <summary>
        /// Exports changes for the ES side into DataDir\out\ExchangerID, then runs
        /// ExportFromInshopToES after the local export has finished.
        /// </summary>
        public void ExportFromInShopToES() {

            _UserData.ExchangeDirect = (byte) 0;
            _UserData.OutputDir = Path.Combine(_UserData.ConfigTable.DataDir, "out");

            // ESLastExports is emptied and IsEsExchange is set before the actions are built;
            // nothing in this class resets IsEsExchange afterwards.
            _UserData.ESLastExports.Clear();
            _UserData.IsEsExchange = true;

            _UserData.OutputDir = Path.Combine(_UserData.OutputDir, _UserData.ExchangerID);
            System.IO.Win32.DirectoryFunctions.CreateDirectory(_UserData.OutputDir, _UserData.AllowLongPathNames);

            // The mode is forced to CHANGES for this run and stays CHANGES on UserData afterwards.
            UserData.ExchangeMode = EnumExchangeMode.CHANGES;

            if (UserData.IDSelectedLanguage > 0) {
                            _BusinessCore.ActiveLanguage = _BusinessCore.GetLanguage(UserData.IDSelectedLanguage);
            }

            ExchangeConfig exchCfg;
            if (UserData.ExportFileType == 0) {
                if (_UserData.ExportXmlDocument != string.Empty)
                    exchCfg = new ExchangeConfig(_UserData.ExportXmlDocument);
                else
                    exchCfg = new ExchangeConfig(_ConfigExchangeFile, _UserData.ExportType);
            } else
                exchCfg = new ExchangeConfig(_UserData.ImportCSVSchema);


            List<BaseExchangeAction> list = GetActionList(EnumExchangeMethod.EXPORTFROMINSHOPTOES, exchCfg);

            debugMessage(string.Format("starting ExportFromInShopToES, protocolPath: {0}, outputDir: {1}", this._UserData.ProtocolPath, this._UserData.OutputDir));

            processWorker = new ProcessBackgroundWorker();
            processWorker.ProtocolWriter = InitProtocol(EnumExchangeMethod.EXPORTFROMINSHOPTOES);
            processWorker.ProtocolWriterSec = InitProtocolSec(EnumExchangeMethod.EXPORTFROMINSHOPTOES);

            processWorker.WorkerReportsProgress = true;
            processWorker.WorkerSupportsCancellation = true;
            processWorker.WriteProtocolToDbEnabled = false;
            processWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(processWorker_RunWorkerCompleted);
            processWorker.ProgressChanged += new ProgressChangedEventHandler(processWorker_ProgressChanged);
            processWorker.DoWork += new DoWorkEventHandler(processWorker_DoWork);

            if (OnBeforeAction != null)
                SendActionListToClient(list);
            processWorker.RunWorkerAsync(list);
        }

        /// <summary>
        /// Imports bundled demo data: all objects, inserts allowed, forced import type 0, pictures
        /// on and no generated import file list.
        /// </summary>
        public void FillDemoData() {
            _UserData.ExchangeDirect = 1;
            _UserData.ExchangeMode = EnumExchangeMode.ALL;
            _UserData.InsertDisabled = false;
            _UserData.ForcedImportType = (byte) 0;

            // Demo data is read from "..\demodata" relative to the executable, with language 1
            // forced and files taken from its FILES folder.
            _UserData.LocalInDir = Path.Combine(Application.StartupPath, @"..\demodata");
            _UserData.RemoteOutDir = _UserData.LocalInDir;
            _UserData.ImportXmlDocument = Path.Combine(_UserData.LocalInDir, "activeimport.xml");
            BusinessCore.ActiveLanguage = new Language(BusinessCore, 1);

            _UserData.ImportFileRootDir = Path.Combine(_UserData.LocalInDir, "FILES");
            UserData.ImportFileInfoPath = Path.Combine(_UserData.LocalInDir, @"FILES\fileinfos.xml");
            _UserData.CreateImportFileList = false;
            _UserData.WithPictures = true;
            _UserData.LocalFilesInDir = Path.Combine(_UserData.LocalInDir, "FILES");

            ExchangeConfig exchCfg;
            // ImportXmlDocument was set just above to activeimport.xml, so the XML branch always
            // reads that file and never falls back to the config file.
            if (UserData.ExportFileType == 0) {
                if (_UserData.ImportXmlDocument != string.Empty)
                    exchCfg = new ExchangeConfig(_UserData.ImportXmlDocument);
                else
                    exchCfg = new ExchangeConfig(_ConfigExchangeFile, _UserData.ExportType);
            } else
                exchCfg = new ExchangeConfig(_UserData.ImportCSVSchema);

            // FileInfos are loaded as the second configuration; only UploadDBFilesAction uses it
            // in FILLDEMODATA.
            ExchangeConfig exchCfgImport = new ExchangeConfig(UserData.ImportFileInfoPath);

            List<BaseExchangeAction> list = GetActionList(EnumExchangeMethod.FILLDEMODATA, exchCfg, exchCfgImport);

            processWorker = new ProcessBackgroundWorker();
            processWorker.ProtocolWriter = InitProtocol(EnumExchangeMethod.FILLDEMODATA);
            processWorker.ProtocolWriterSec = InitProtocolSec(EnumExchangeMethod.FILLDEMODATA);

            processWorker.WorkerReportsProgress = true;
            processWorker.WorkerSupportsCancellation = true;
            processWorker.WriteProtocolToDbEnabled = false;
            processWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(processWorker_RunWorkerCompleted);
            processWorker.ProgressChanged += new ProgressChangedEventHandler(processWorker_ProgressChanged);
            processWorker.DoWork += new DoWorkEventHandler(processWorker_DoWork);

            if (OnBeforeAction != null)
                SendActionListToClient(list);
            processWorker.RunWorkerAsync(list);
        }


        /// <summary>
        /// Runs only the data check. It falls back to protocol.xml in the local app-data folder
        /// when no protocol path is set, and never writes to the database.
        /// </summary>
        public void DataConsistencyCheck(bool isContextCheck) {
            if (string.IsNullOrEmpty(UserData.ProtocolPath))
                UserData.ProtocolPath = Path.Combine(Application.LocalUserAppDataPath, "protocol.xml");

            List<BaseExchangeAction> list = new List<BaseExchangeAction>();

            // isContextCheck is passed through to the action; the lists built in GetActionList use
            // the DataCheckAction constructor without it.
            list.Add(new DataCheckAction(_BusinessCore, _UserData, isContextCheck));

            processWorker = new ProcessBackgroundWorker();
            processWorker.ProtocolWriter = InitProtocol(EnumExchangeMethod.DATACHECK);
            processWorker.ProtocolWriterSec = InitProtocolSec(EnumExchangeMethod.DATACHECK);

            processWorker.WorkerReportsProgress = true;
            processWorker.WorkerSupportsCancellation = true;
            processWorker.WriteProtocolToDbEnabled = false;
            processWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(processWorker_RunWorkerCompleted);
            processWorker.ProgressChanged += new ProgressChangedEventHandler(processWorker_ProgressChanged);
            processWorker.DoWork += new DoWorkEventHandler(processWorker_DoWork);

            if (OnBeforeAction != null)
                SendActionListToClient(list);
            processWorker.RunWorkerAsync(list);
        }

        /// <summary>
        /// Set to true by some run methods before the worker starts and cleared in
        /// processWorker_RunWorkerCompleted; ActionRuning and ExchangeAlreadyRuning read it.
        /// </summary>
        private bool _ActionRuning = false;

        public bool ActionRuning {
            get {
                return _ActionRuning;
            }
        }

        /// <summary>
        /// Set only by CancelAsyncOperation; nothing in this class sets it back to false.
        /// </summary>
        private bool _CancelAction = false;

        public bool CancelAction {
            get {
                return _CancelAction;
            }
        }

        /// <summary>
        /// SynchronisationData prepares both the download and upload directory sets on the same
        /// UserData. ExchangeDirect first becomes 2 and is then overwritten with 0, so 0 is what
        /// the actions see.
        /// </summary>
        public void SynchronisationData() {
            DeleteOldDirectories();
            _ActionRuning = true;
            // CHANGES mode is forced for both the upload and the download half.
            UserData.ExchangeMode = EnumExchangeMode.CHANGES;

            //DownloadFromServer
            _UserData.ExchangeDirect = (byte) 2;
            _UserData.LocalInDir = Path.Combine(_UserData.ConfigTable.DataDir, "in");
            _UserData.LocalInDir = Path.Combine(_UserData.LocalInDir, _UserData.ExchangerID);
            _UserData.LocalZipInDir = Path.Combine(_UserData.LocalInDir, "zip");
            _UserData.RemoteOutDir = Path.Combine(GetRemoteOutDir(), _UserData.ExchangerID);
            _UserData.RemoteZipOutDir = _UserData.RemoteOutDir + @"\zip";

            // The in tree and the out tree are both created under the same ExchangerID, since one
            // synchronisation both downloads and uploads.
            System.IO.Win32.DirectoryFunctions.CreateDirectory(_UserData.LocalInDir, _UserData.AllowLongPathNames);
            System.IO.Win32.DirectoryFunctions.CreateDirectory(_UserData.LocalZipInDir, _UserData.AllowLongPathNames);

            //UploadToServer
            _UserData.ExchangeDirect = 0;
            _UserData.OutputDir = Path.Combine(_UserData.ConfigTable.DataDir, "out");
            _UserData.OutputDir = Path.Combine(_UserData.OutputDir, _UserData.ExchangerID);
            _UserData.ZipOutputDir = Path.Combine(_UserData.OutputDir, "zip");
            _UserData.RemoteInDir = Path.Combine(GetRemoteInDir(), _UserData.ExchangerID);
            _UserData.RemoteZipInDir = _UserData.RemoteInDir + @"\zip";
            System.IO.Win32.DirectoryFunctions.CreateDirectory(_UserData.OutputDir, _UserData.AllowLongPathNames);
            System.IO.Win32.DirectoryFunctions.CreateDirectory(_UserData.ZipOutputDir, _UserData.AllowLongPathNames);

            ExchangeConfig exchCfg;
            if (_UserData.ExportXmlDocument != string.Empty)
                exchCfg = new ExchangeConfig(_UserData.ExportXmlDocument);
            else
                exchCfg = new ExchangeConfig(_ConfigExchangeFile, _UserData.ExportType);

            ExchangeConfig exchCfgImport;
            // When no import document is set, the import configuration falls back to the same file
            // and type as the export.
            if (_UserData.ImportXmlDocument != string.Empty)
                exchCfgImport = new ExchangeConfig(_UserData.ImportXmlDocument);
            else
                exchCfgImport = new ExchangeConfig(_ConfigExchangeFile, _UserData.ExportType);

            // Upload actions receive exchCfg and download actions exchCfgImport; GetActionList
            // puts the whole upload half first.
            List<BaseExchangeAction> list = GetActionList(EnumExchangeMethod.SYNCHRONISATION, exchCfg, exchCfgImport);

            processWorker = new ProcessBackgroundWorker();
            processWorker.ProtocolWriter = InitProtocol(EnumExchangeMethod.SYNCHRONISATION);
            processWorker.ProtocolWriterSec = InitProtocolSec(EnumExchangeMethod.SYNCHRONISATION);

            processWorker.WorkerReportsProgress = true;
            processWorker.WorkerSupportsCancellation = true;
            processWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(processWorker_RunWorkerCompleted);
            processWorker.ProgressChanged += new ProgressChangedEventHandler(processWorker_ProgressChanged);
            processWorker.DoWork += new DoWorkEventHandler(processWorker_DoWork);

            if (OnBeforeAction != null)
                SendActionListToClient(list);
            processWorker.RunWorkerAsync(list);
        }

        public void DownloadPages(string PageDirectory) {
            // DownloadPages first takes the zip directory from the shared in directory, then
            // replaces LocalInDir with the page directory, so the zip files stay under
            // DataDir\in\zip.
            _ActionRuning = true;

            _UserData.WithPictures = false;
            _UserData.ExchangeDirect = (byte) 1;
            _UserData.LocalInDir = Path.Combine(_UserData.ConfigTable.DataDir, "in");
            // The protocol always goes to protocol.xml in the local app-data folder, replacing any
            // ProtocolPath the caller set.
            _UserData.ProtocolPath = Path.Combine(Application.LocalUserAppDataPath, "protocol.xml");
            _UserData.LocalZipInDir = System.IO.Path.Combine(_UserData.LocalInDir, "zip");
            _UserData.LocalInDir = PageDirectory;
            _UserData.RemoteOutDir = Path.Combine(GetRemoteOutDir(), _UserData.ExchangerID);
            _UserData.RemoteZipOutDir = _UserData.RemoteOutDir + @"\zip";

            // Creates the given page folder if needed, and DataDir\in\zip for the zip files.
            System.IO.Win32.DirectoryFunctions.CreateDirectory(_UserData.LocalInDir, _UserData.AllowLongPathNames);
            System.IO.Win32.DirectoryFunctions.CreateDirectory(_UserData.LocalZipInDir, _UserData.AllowLongPathNames);

            ExchangeConfig exchCfg = null;
            // A null configuration is passed; PageDownloadAction takes only UserData and the
            // transporter.
            List<BaseExchangeAction> list = GetActionList(EnumExchangeMethod.DOWNLOADPAGES, exchCfg);

            processWorker = new ProcessBackgroundWorker();
            // Download pages are recorded in the protocol under the DOWNLOADFROMSERVERTODB method,
            // not DOWNLOADPAGES.
            processWorker.ProtocolWriter = InitProtocol(EnumExchangeMethod.DOWNLOADFROMSERVERTODB);
            processWorker.ProtocolWriterSec = InitProtocolSec(EnumExchangeMethod.DOWNLOADFROMSERVERTODB);
            processWorker.WorkerReportsProgress = true;
            processWorker.WorkerSupportsCancellation = true;
            processWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(processWorker_RunWorkerCompleted);
            processWorker.ProgressChanged += new ProgressChangedEventHandler(processWorker_ProgressChanged);
            processWorker.DoWork += new DoWorkEventHandler(processWorker_DoWork);

            if (OnBeforeAction != null)
                SendActionListToClient(list);
            processWorker.RunWorkerAsync(list);
        }

        public void DownloadFromServer(bool WithPictures) {
            // Returns silently when a previous worker exists and any of these flags is set.
            // WorkerReportsProgress and WorkerSupportsCancellation are set to true on every worker
            // this class starts, so after any earlier run in this instance the call does nothing.
            if (processWorker != null) {
                if (processWorker.CancellationPending || processWorker.Continue || processWorker.ExThreadRun
                    || processWorker.IsBusy || processWorker.WorkerReportsProgress || processWorker.WorkerSupportsCancellation
                    || processWorker.WriteProtocolToDbEnabled) {

                    return;
                }
            }

            // Old folders are removed only after the guard above has let the call through.
            DeleteOldDirectories();
            _ActionRuning = true;

            _UserData.WithPictures = WithPictures;
            _UserData.ExchangeDirect = (byte) 1;
            _UserData.LocalInDir = Path.Combine(_UserData.ConfigTable.DataDir, "in");
            _UserData.LocalInDir = Path.Combine(_UserData.LocalInDir, _UserData.ExchangerID);
            _UserData.LocalZipInDir = Path.Combine(_UserData.LocalInDir, "zip");
            _UserData.RemoteOutDir = Path.Combine(GetRemoteOutDir(), _UserData.ExchangerID);
            _UserData.RemoteZipOutDir = _UserData.RemoteOutDir + @"\zip";

            System.IO.Win32.DirectoryFunctions.CreateDirectory(_UserData.LocalInDir, _UserData.AllowLongPathNames);
            System.IO.Win32.DirectoryFunctions.CreateDirectory(_UserData.LocalZipInDir, _UserData.AllowLongPathNames);

            ExchangeConfig exchCfg = null;

            // The import document, not the export one, drives the download; an empty one falls
            // back to the config file with ExportType.
            if (_UserData.ImportXmlDocument != string.Empty)
                exchCfg = new ExchangeConfig(_UserData.ImportXmlDocument);
            else
                exchCfg = new ExchangeConfig(_ConfigExchangeFile, _UserData.ExportType);

            List<BaseExchangeAction> list = GetActionList(EnumExchangeMethod.DOWNLOADFROMSERVERTODB, exchCfg);

            processWorker = new ProcessBackgroundWorker();
            processWorker.ProtocolWriter = InitProtocol(EnumExchangeMethod.DOWNLOADFROMSERVERTODB);
            processWorker.ProtocolWriterSec = InitProtocolSec(EnumExchangeMethod.DOWNLOADFROMSERVERTODB);
            processWorker.WorkerReportsProgress = true;
            processWorker.WorkerSupportsCancellation = true;
            processWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(processWorker_RunWorkerCompleted);
            processWorker.ProgressChanged += new ProgressChangedEventHandler(processWorker_ProgressChanged);
            processWorker.DoWork += new DoWorkEventHandler(processWorker_DoWork);

            if (OnBeforeAction != null)
                SendActionListToClient(list);
            processWorker.RunWorkerAsync(list);
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised once per run from processWorker_RunWorkerCompleted with the ResultData built at
        /// the end of DoWork.
        /// </summary>
        public event ExchangeCompleted onExchangeCompleted;

        /// <summary>
        /// Receives every non-debug progress report, always before the typed event for the same
        /// report.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.ProgressChangedEventArgs> OnProgressChanged;

        public event System.EventHandler<DebugEventArgs>  OnDebug;

        public event InitAction OnInitAction;

        public event NextAction OnNextAction;

        public event DurationAction OnDurationAction;

        /// <summary>
        /// Raised only from SendActionListToClient, which the run methods call only when
        /// OnBeforeAction has a subscriber.
        /// </summary>
        public event EventHandler<ActionsCreatedEventArgs> OnActionsCreated;

        public event ProgressAction OnProgressAction;

        public event ProgressPreloadingAction OnProgressPreloadAction;

        public event FinishAction OnFinishAction;

        public event FinishSubAction OnFinishSubAction;

        public void processWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // A result that is not a ResultData reaches the handler as null through the as cast.
            if (onExchangeCompleted != null)
                onExchangeCompleted(e.Result as ResultData);
            // The running flag is cleared only after the client has handled completion.
            _ActionRuning = false;
        }


        /// <summary>
        /// Sets the cancel flag and asks both the main worker and the side worker to stop. The
        /// actions notice this cooperatively, so the call returns before they stop.
        /// </summary>
        public void CancelAsyncOperation() {
            if (processWorker != null) {
                _CancelAction = true;
                processWorker.CancelAsync();

                // ExtWorker is the side worker for RunInExThread actions; it is null when none was
                // started.
                if (processWorker.ExtWorker != null)
                    processWorker.ExtWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Opens the primary protocol and writes the header sections: datastore, invocation,
        /// settings, user options and proxy diagnostics. Returns null when no protocol path is set,
        /// and DoWork would then fail on the null writer.
        /// </summary>
        private ProtocolWriter InitProtocol(EnumExchangeMethod method) {
            ProtocolWriter result = null;

            if (!string.IsNullOrEmpty(_UserData.ProtocolPath)) {
                result = new ProtocolWriter(_UserData.ProtocolPath);

                if (DataStore != null) {
                    // Each start element is paired with an end element in a finally block, so an
                    // exception in the middle still leaves well-nested XML.
                    result.Writer.WriteStartElement("DATASTORE"); //Datastore START
                    try {

                        result.Writer.WriteElementString("DBServerName", DataStore.DBServerName);
                        result.Writer.WriteElementString("DBName", DataStore.DBName);
                        result.Writer.WriteElementString("ShopName", DataStore.ShopName);
                    }
                    finally {
                        result.Writer.WriteEndElement(); //DataStore END
                    }
                }

                // Task and run IDs are written only for SCHEDULED invocations; other types record
                // just INVOKED.
                if (InvokeInfo != null) {
                    result.Writer.WriteStartElement("INVOKEINFO");
                    try {

                        result.Writer.WriteElementString("INVOKED", InvokeInfo.InvokeType.ToString());

                        if (InvokeInfo.InvokeType == EnumExchangeInvokeType.SCHEDULED) {
                            result.Writer.WriteElementString("IDScheduledTask", InvokeInfo.IDScheduledTask.ToString());
                            result.Writer.WriteElementString("IDRun", InvokeInfo.IDRun.ToString());
                        }
                    }
                    finally {
                        result.Writer.WriteEndElement();
                    }

                }

                // SETTINGS records method, mode, export type, picture flag and exchanger ID, the
                // same ID under which WriteProtocolToDB stores the protocol.
                result.Writer.WriteStartElement("SETTINGS");
                try {
                    result.Writer.WriteElementString("METHOD", method.ToString());
                    result.Writer.WriteElementString("MODE", _UserData.ExchangeMode.ToString());
                    result.Writer.WriteElementString("TYPE", _UserData.ExportType);
                    result.Writer.WriteElementString("WITHFILES", _UserData.WithPictures.ToString());
                    result.Writer.WriteElementString("ID", _UserData.ExchangerID);

                }
                finally {
                    result.Writer.WriteEndElement();
                }

                result.Writer.WriteStartElement("USER-OPTIONS");
                try {
                    result.Writer.WriteElementString("AllowLongPathNames", _UserData.AllowLongPathNames.ToString());

                    // The size is written in bytes with a B suffix, e.g. 1048576 B.
                    result.Writer.WriteElementString("DataPacking-MaxSize", _UserData.ConfigTable.ZipMaxSize.ToString() + " B");

                    result.Writer.WriteElementString("PassiveMode", _UserData.ConfigTable.PassiveMode.ToString());

                    result.Writer.WriteStartElement("PROXY-OPTIONS"); //PROXY START
                    try {
                        result.Writer.WriteElementString("ProxyMode", _UserData.ConfigTable.ProxySettings.ProxyMode.ToString());
                        result.Writer.WriteElementString("ProxyCredentialsMode", _UserData.ConfigTable.ProxySettings.ProxyCredentialsMode.ToString());

                        result.Writer.WriteElementString("WwwProxyHost", _UserData.ConfigTable.ProxySettings.WwwProxyHost);
                        result.Writer.WriteElementString("WwwProxyPort", _UserData.ConfigTable.ProxySettings.WwwProxyPort.ToString());

                        result.Writer.WriteElementString("FtpProxyHost", _UserData.ConfigTable.ProxySettings.FtpProxyHost);
                        result.Writer.WriteElementString("FtpProxyPort", _UserData.ConfigTable.ProxySettings.FtpProxyPort.ToString());

                        result.Writer.WriteElementString("ProxyUsername", _UserData.ConfigTable.ProxySettings.ProxyUsername);
                        // Only whether a proxy password is set is written into the protocol, which
                        // is later copied to the database.
                        result.Writer.WriteElementString("ProxyPassword", string.IsNullOrEmpty(_UserData.ConfigTable.ProxySettings.ProxyPassword) ? string.Empty : "********");
                        result.Writer.WriteElementString("ProxyDomain", _UserData.ConfigTable.ProxySettings.ProxyDomain);

                        result.Writer.WriteElementString("FtpProxyEnabled", _UserData.ConfigTable.ProxySettings.FtpProxyEnabled.ToString());


                    } finally {
                        result.Writer.WriteEndElement(); //PROXY END
                    }
                }
                finally {
                    result.Writer.WriteEndElement();
                }


                // A proxy lookup error is recorded as text inside the PROXY element instead of
                // aborting the run. Because the end element follows the catch block, the section
                // is always closed.
                result.Writer.WriteStartElement("PROXY");
                try {
                    // The system default proxy is passed for both WWW and FTP so that it can be
                    // compared with the configured pair written next.
                    WriteProxyToProtocol(WebRequest.DefaultWebProxy, WebRequest.DefaultWebProxy, "DEFAULT-PROXY", result);
                    WriteProxyToProtocol(_UserData.ConfigTable.ProxySettings.WWWProxy, _UserData.ConfigTable.ProxySettings.FTPProxy, "CURRENT-PROXY", result);
                }
                catch (Exception ex) {
                    result.Writer.WriteElementString("Proxy-Detection-Failed", ex.Message);
                }
                result.Writer.WriteEndElement();

                // Pushes the header to the file before DoWork begins appending the actions' output
                // through the same writer.
                result.Writer.Flush();
            }

            return result;
        }

        /// <summary>
        /// Writes an element named ProxyName with a WWW-Proxy and an FTP-Proxy child, each checked
        /// against the configured WWW or FTP address; the end element is written even when a child
        /// throws.
        /// </summary>
        private void WriteProxyToProtocol(IWebProxy WWWProxy, IWebProxy FTPProxy, string ProxyName, ProtocolWriter result) {
            result.Writer.WriteStartElement((ProxyName ?? "UnknownProxy")); //Write START

            try {

				WriteProxyUriToProtocol(WWWProxy, _UserData.ConfigTable.WWWAddress, "WWW", result);
				WriteProxyUriToProtocol(FTPProxy, _UserData.ConfigTable.FtpAddress, "FTP", result);

            } finally {
                result.Writer.WriteEndElement(); //Write END
            }

        }

      /// <summary>
      /// Records for one address whether the proxy is bypassed or which proxy URI it resolves to. A
      /// null proxy or an empty address writes a text note instead. An address that is not a valid
      /// absolute URI throws, and the caller catches it.
      /// </summary>
      private void WriteProxyUriToProtocol(IWebProxy Proxy, string URL, string ProxyName, ProtocolWriter result) {
         result.Writer.WriteStartElement((ProxyName ?? "UnknownProxy") + "-Proxy");

         try {
            if (Proxy == null)
               result.Writer.WriteString("No-Proxy");
            else if (string.IsNullOrEmpty(URL))
               result.Writer.WriteString("Detection failed: Address is empty.");
				else {
					Uri webURL = new Uri(URL);
						
					string proxyClass = Proxy.GetType().FullName;
					// The proxy is asked about the same URI twice: once whether it is bypassed,
					// once which address it resolves to.
					bool proxyBypassed = Proxy.IsBypassed(webURL);
					string proxiedURL = Proxy.GetProxy(webURL).ToString();

               // The Uri attribute must come before any child element, because an XmlWriter
               // accepts attributes only directly after a start element.
               result.Writer.WriteAttributeString("Uri", webURL.ToString());

               if (proxyBypassed)
                  result.Writer.WriteElementString("Proxy-Bypassed", "True");
               else {
                  result.Writer.WriteElementString("Proxy-Class", proxyClass);
                  result.Writer.WriteElementString("Proxied-Uri", proxiedURL);
               }

            }
         } finally {
            result.Writer.WriteEndElement();
         }
      }

      /// <summary>
      /// The secondary protocol is created only when its path is not exactly empty. A null path
      /// would pass this check and reach the ProtocolWriter constructor.
      /// </summary>
      private ProtocolWriter InitProtocolSec(EnumExchangeMethod method) {
            ProtocolWriter result = null;

            if (UserData.ProtocolPathSec != string.Empty) {
                result = new ProtocolWriter(_UserData.ProtocolPathSec);
                result.Flush();
            }

            return result;

        }

        /// <summary>
        /// Runs the prepared actions in order on the worker thread. Actions flagged RunInExThread
        /// go to a side worker, or are queued in ExActions while one is already running; other
        /// actions run inline after optionally waiting for the side worker. The loop stops once
        /// Continue turns false, and the result falls back to SUCCESS only when no action set a
        /// finish state.
        /// </summary>
        public void processWorker_DoWork(object sender, DoWorkEventArgs e) {
            // The file name is read before the try block because the finally block hands it to
            // WriteProtocolToDB after the writer has been closed.
            string protocolFileName = (sender as ProcessBackgroundWorker).ProtocolWriter.FileName;
            try {

                // The argument is the list the run method passed to RunWorkerAsync.
                List<BaseExchangeAction> list = e.Argument as List<BaseExchangeAction>;

                (sender as ProcessBackgroundWorker).ExThreadRun = false;
                // exWorker is handed back into RunBackgroundWorker on each call, so that method
                // receives the side worker started by an earlier call.
                MyBackgroundWorker exWorker = null;
                (sender as ProcessBackgroundWorker).ExActions = new List<BaseExchangeAction>();
                for (int i = 0; i < list.Count; i++) {

                    list[i].Protocol = (sender as ProcessBackgroundWorker).ProtocolWriter;
                    // Once Continue is false, the remaining actions are still assigned a protocol
                    // writer but are never started.
                    if ((sender as ProcessBackgroundWorker).Continue) {
                        if (list[i].RunInExThread) {
                            if ((sender as ProcessBackgroundWorker).ExThreadRun) {
                                (sender as ProcessBackgroundWorker).ExActions.Add(list[i]);
                            } else {
                                exWorker = (sender as ProcessBackgroundWorker).RunBackgroundWorker(exWorker,list[i]);
                            }
                        }else {
                            // An action flagged WaitToFinishThread blocks here, polling every 100
                            // ms, until the side worker has finished, so finishing steps see all
                            // output from the background file actions.
                            while ((list[i].WaitToFinishThread) && (sender as ProcessBackgroundWorker).ExThreadRun) {
                                Thread.Sleep(100);
                            }
                            // Handlers are attached only to actions run inline; the worker's own
                            // handlers forward these events through ReportProgress to the UI
                            // thread.
                            list[i].OnInitAction += new BaseExchangeAction.InitAction((sender as ProcessBackgroundWorker).action_OnInitAction);
                            list[i].OnNext += new BaseExchangeAction.NextSubAction((sender as ProcessBackgroundWorker).action_OnNext);
                            list[i].OnProcessing += new BaseExchangeAction.Processing((sender as ProcessBackgroundWorker).action_OnProcessing);
                            list[i].OnPreloading += new BaseExchangeAction.Preloading((sender as ProcessBackgroundWorker).action_OnPreloading);
                            list[i].OnFinishAction += new BaseExchangeAction.FinishAction((sender as ProcessBackgroundWorker).action_OnFinishAction);
                            list[i].OnFinishSubAction += new BaseExchangeAction.FinishSubAction((sender as ProcessBackgroundWorker).action_FinishSubAction);

                            list[i].RunAction();
                            list[i].RunCheckResult();
                            // Any state not listed here, such as SUCCESS, leaves the worker's
                            // state untouched, so an earlier WITHERRORS survives a later
                            // successful action.
                            switch (list[i].FinishState) {
                                case EnumFinishState.CANCELLED:
                                    // Cancellation is requested repeatedly until the side worker
                                    // stops, so CANCELLED never leaves a background file action
                                    // still running.
                                    while ((sender as ProcessBackgroundWorker).ExThreadRun) {
                                        if (!(sender as ProcessBackgroundWorker).CancellationPending) {
                                            (sender as ProcessBackgroundWorker).CancelAsync();
                                        }
                                        Thread.Sleep(100);
                                    }
                                    (sender as ProcessBackgroundWorker).Continue = false;
                                    (sender as ProcessBackgroundWorker).FinishState = EnumFinishState.CANCELLED;
                                    break;
                                // ABORT waits for the side worker like CANCELLED, but also copies
                                // the action's error, which ResultData.Error then reports.
                                case EnumFinishState.ABORT:
                                    while ((sender as ProcessBackgroundWorker).ExThreadRun) {
                                        if (!(sender as ProcessBackgroundWorker).CancellationPending) {
                                            (sender as ProcessBackgroundWorker).CancelAsync();
                                        }
                                        Thread.Sleep(100);
                                    }
                                    (sender as ProcessBackgroundWorker).FinishState = EnumFinishState.ABORT;
                                    (sender as ProcessBackgroundWorker).Error = list[i].Error;
                                    (sender as ProcessBackgroundWorker).Continue = false;
                                    break;
                                // WITHERRORS keeps Continue true, so the following actions still
                                // run. The error is replaced only when the action actually
                                // supplies one.
                                case EnumFinishState.WITHERRORS:
                                    (sender as ProcessBackgroundWorker).FinishState = EnumFinishState.WITHERRORS;
                                    if (list[i].Error != null)
                                        (sender as ProcessBackgroundWorker).Error = list[i].Error;
                                    break;
                            }
                        }
                        // Checked after each started action; in this method only the CANCELLED and
                        // ABORT cases clear Continue.
                        if (!(sender as ProcessBackgroundWorker).Continue) {
                            break;
                        }
                    }
                }
                // If anything above throws, this part is skipped and e.Result stays unset, while
                // the finally block still closes the writers and may store the protocol with the
                // state reached so far.
                ResultData resultData = new ResultData();
                // UNDEFINED at this point means no action reported a final state, and it is
                // counted as success.
                if ((sender as ProcessBackgroundWorker).FinishState == EnumFinishState.UNDEFINED)
                    (sender as ProcessBackgroundWorker).FinishState = EnumFinishState.SUCCESS;
                resultData.Result = (sender as ProcessBackgroundWorker).FinishState;
                // Errors is the error table on UserData, the same object the actions write into.
                resultData.Errors = _UserData.ErrorTable;
                resultData.Error = (sender as ProcessBackgroundWorker).Error;
                e.Result = resultData;
            } finally {

                // Both writers are closed before WriteProtocolToDB reads their files back from
                // disk.
                if ((sender as ProcessBackgroundWorker).ProtocolWriterSec != null)
                    (sender as ProcessBackgroundWorker).ProtocolWriterSec.Close();
                (sender as ProcessBackgroundWorker).ProtocolWriter.Close();

                // The secondary file name is read from the closed writer; null makes
                // WriteProtocolToDB store an empty secondary protocol.
                if ((sender as ProcessBackgroundWorker).WriteProtocolToDbEnabled)
                    WriteProtocolToDB((sender as ProcessBackgroundWorker).FinishState, protocolFileName, (sender as ProcessBackgroundWorker).ProtocolWriterSec != null ? (sender as ProcessBackgroundWorker).ProtocolWriterSec.FileName : null);
            }
        }

        /// <summary>
        /// Stores both protocol files for this exchange ID in the database, then deletes only the
        /// primary file. Any failure is swallowed, so a protocol that cannot be read or stored
        /// never changes the exchange result, and the file is then kept.
        /// </summary>
        private void WriteProtocolToDB(EnumFinishState totalstate, string protocolFile, string ProtocolSecFile) {
            try {
                SqlParameter[] param = new SqlParameter[5];

                // Rows are keyed by ExchangerID, which stays the same for every run of one
                // instance.
                param[0] = new SqlParameter("@strExchangeID", _UserData.ExchangerID);

                param[1] = new SqlParameter("@strProtocol", SqlDbType.NText);
                param[1].Value = System.IO.Win32.FileFunctions.ReadAllText(protocolFile, _UserData.AllowLongPathNames);

                param[2] = new SqlParameter("@strProtocolSec", SqlDbType.NText);
                param[2].Value = ProtocolSecFile != null ? System.IO.Win32.FileFunctions.ReadAllText(ProtocolSecFile, _UserData.AllowLongPathNames) : string.Empty;

                param[3] = new SqlParameter("@strDescription", _UserData.ExportType);

                // The enum value is stored as an int, so reordering EnumFinishState would change
                // the meaning of rows already stored.
                param[4] = new SqlParameter("@intStatus", (int) totalstate);

                // Only after the stored procedure succeeds is the primary file deleted; the
                // secondary file is left on disk either way.
                _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "sp_Exch_create_protocol", param);
                System.IO.Win32.FileFunctions.Delete(protocolFile, _UserData.AllowLongPathNames);
            } catch (Exception) {
            }

        }

        /// <summary>
        /// Debug payloads go only to OnDebug. Everything else reaches the generic progress event
        /// and at most one typed event, checked in this order; ProgressPreloadingActionArgs is
        /// tested before its base ProgressActionArgs so that it is not caught by the broader case.
        /// </summary>
        public void processWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {

            if (e.UserState is DebugEventArgs) {
                if (OnDebug != null)
                    OnDebug(this, e.UserState as DebugEventArgs);
            } else {

                if (OnProgressChanged != null) {
                    if (e.UserState is ProgressActionArgs) {
                        ProgressActionArgs arg = e.UserState as ProgressActionArgs;
                    }
                    OnProgressChanged(this, e);
                }
                if (e.UserState is InitActionArgs && OnInitAction != null) {
                    OnInitAction(e.UserState as InitActionArgs);
                } else if (e.UserState is NextActionArgs && OnNextAction != null) {
                    OnNextAction(e.UserState as NextActionArgs);
                } else if (e.UserState is ProgressPreloadingActionArgs && OnProgressPreloadAction != null) {
                    OnProgressPreloadAction(e.UserState as ProgressPreloadingActionArgs);
                } else if (e.UserState is ProgressActionArgs && OnProgressAction != null) {
                    OnProgressAction(e.UserState as ProgressActionArgs);
                } else if (e.UserState is FinishActionArgs && OnFinishAction != null) {
                    OnFinishAction(e.UserState as FinishActionArgs);
                } else if (e.UserState is FinishSubActionArgs && OnFinishSubAction != null) {
                    OnFinishSubAction(e.UserState as FinishSubActionArgs);
                }
            }

        }
        #region action_...
        /// <summary>
        /// Builds init args from the action's GUID and Count, and attaches the table for
        /// LocalExportAction, RemoteImportAction, RemoteExportAction and XslTransformAction. Every
        /// other action, including LocalImportAction, leaves UserData null.
        /// </summary>
        public void action_OnInitAction(BaseExchangeAction sender) {
            if (OnInitAction != null) {
                InitActionArgs arg = null;
                arg = new InitActionArgs();
                arg.GuidAction = sender.Guid;
                arg.MaxValue = sender.Count;
                if (sender is LocalExportAction)
                    arg.UserData = ((LocalExportAction) sender).Table;
                if (sender is RemoteImportAction)
                    arg.UserData = ((RemoteImportAction) sender).Table;
                if (sender is RemoteExportAction)
                    arg.UserData = ((RemoteExportAction) sender).Table;
                if (sender is XslTransformAction)
                    arg.UserData = ((XslTransformAction) sender).Table;
                    
                OnInitAction(arg);
            }

        }

        /// <summary>
        /// Reports the action's own GUID, so the client can match it with the GUID it returned from
        /// OnBeforeAction.
        /// </summary>
        public void action_OnFinishAction(BaseExchangeAction sender) {
            if (OnFinishAction != null) {
                OnFinishAction(new FinishActionArgs(sender.FinishState, sender.Guid));
            }
        }



        /// <summary>
        /// Forwards a sub-action start to the client and stores the GUID it picks as CurrentGuid,
        /// so later progress events carry it. Cancel stays false when nobody listens.
        /// </summary>
        public void action_OnNext(BaseExchangeAction sender, string @ActionName, out bool Cancel, long Count,
                                  EnumFinishState PreviousState) {
            Cancel = false;
            if (OnNextAction != null) {
                NextActionArgs arg = null;
                arg = new NextActionArgs();
                arg.Action = @ActionName;
                arg.MaxActionValue = Count;
                arg.ParentGuid = sender.Guid;
                arg.PreviousState = PreviousState;
                // Each table is indexed by sender.Cursor; the action must keep the cursor within
                // its table.
                if (sender is LocalExportAction)
                    arg.Guid = ((LocalExportAction) sender).Table[sender.Cursor].guid;

                // Import tables expose their GUID as Guid and export tables as guid, so each type
                // is read with its own field name.
                if (sender is LocalImportAction)
                    arg.Guid = ((LocalImportAction) sender).Table[sender.Cursor].Guid;

                if (sender is RemoteImportAction)
                    arg.Guid = ((RemoteImportAction) sender).Table[sender.Cursor].Guid;

                if (sender is RemoteExportAction)
                    arg.Guid = ((RemoteExportAction) sender).Table[sender.Cursor].guid;

                if (sender is XslTransformAction)
                    arg.Guid = ((XslTransformAction) sender).Table[sender.Cursor].guid;



                OnNextAction(arg);
                sender.CurrentGuid = arg.Guid;
                Cancel = arg.Cancel;
            }
        }

        /// <summary>
        /// Carries the CurrentGuid set by the latest action_OnNext, so each report belongs to the
        /// sub-action that started last. Cancel is read back from the args after the handler
        /// returns.
        /// </summary>
        public void action_OnProcessing(BaseExchangeAction sender, long Position, string Description, out bool Cancel) {

            Cancel = false;
            if (OnProgressAction != null) {
                ProgressActionArgs arg = null;
                arg = new ProgressActionArgs();
                arg.Description = Description;
                arg.Position = Position;
                arg.Guid = sender.CurrentGuid;

                OnProgressAction(arg);

                Cancel = arg.Cancel;
            }
        }


        /// <summary>
        /// Same as action_OnProcessing, with the preloading maximum added so the client can size a
        /// second progress bar.
        /// </summary>
        public void action_OnPreloading(BaseExchangeAction sender, long Position, long maxCount, string Description,
                                        out bool Cancel) {
            Cancel = false;
            if (OnProgressPreloadAction != null) {
                ProgressPreloadingActionArgs arg = null;
                arg = new ProgressPreloadingActionArgs();
                arg.Description = Description;
                arg.Position = Position;
                arg.MaxCount = maxCount;
                arg.Guid = sender.CurrentGuid;

                OnProgressPreloadAction(arg);

                Cancel = arg.Cancel;
            }
        }

        /// <summary>
        /// Raises an init with no action GUID. The long count is cast to int without a check, so a
        /// count above Int32.MaxValue wraps, e.g. 2147483648 becomes -2147483648.
        /// </summary>
        private void InitUploadFiles(long Count) {
            if (OnInitAction != null) {
                InitActionArgs arg = new InitActionArgs();

                arg.MaxValue = (int) Count;
                OnInitAction(arg);
            }
        }

        /// <summary>
        /// Same as InitUploadFiles, including the unchecked cast of the count to int.
        /// </summary>
        private void InitDownloadFiles(long Count) {
            if (OnInitAction != null) {
                InitActionArgs arg = new InitActionArgs();

                arg.MaxValue = (int) Count;
                OnInitAction(arg);
            }
        }

        /// <summary>
        /// Pushes the server version info of each row in the first table into the local objects
        /// through a stored procedure. It expects the columns intVersion, intISobjectType,
        /// strExternalID and intIDServerPrimaryKey, and an empty set does nothing.
        /// </summary>
        private void UpdateClientDB(DataSet dst) {
            try {
                // One parameter array is reused; every row replaces all four entries before the
                // stored procedure is called.
                SqlParameter[] param = new SqlParameter[4];
                if (dst.Tables.Count > 0) {
                    DurationActionArgs darg = null;

                    if (OnInitAction != null) {
                        InitActionArgs arg = new InitActionArgs();
                        arg.MaxValue = dst.Tables[0].Rows.Count;
                        OnInitAction(arg);
                    }
                    // darg exists only when a duration handler is attached, and the same object is
                    // reused for every report.
                    if (OnDurationAction != null)
                        darg = new DurationActionArgs();

                    // Ordinals are looked up once by column name. A missing column makes the name
                    // indexer return null, and reading Ordinal then throws before any row is
                    // written.
                    int colIntVersion = dst.Tables[0].Columns["intVersion"].Ordinal;
                    int colIntISobjectType = dst.Tables[0].Columns["intISobjectType"].Ordinal;
                    int colStrExternalID = dst.Tables[0].Columns["strExternalID"].Ordinal;
                    int colIntIDServerPrimaryKey = dst.Tables[0].Columns["intIDServerPrimaryKey"].Ordinal;

                    for (int i = 0; i < dst.Tables[0].Rows.Count; i++) {
                        param[0] = new SqlParameter("@intServerVersionID", dst.Tables[0].Rows[i][colIntVersion]);
                        param[1] = new SqlParameter("@intIDISobjectType",
                                                    dst.Tables[0].Rows[i][colIntISobjectType]);
                        param[2] = new SqlParameter("@strExternalID", dst.Tables[0].Rows[i][colStrExternalID]);
                        param[3] = new SqlParameter("@intServerPrimaryKey",
                                                    dst.Tables[0].Rows[i][colIntIDServerPrimaryKey]);
                        _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure,
                                                                  "sp_update_isobject_versioninfo", param);

                        // Progress is reported on rows 0, 100, 200 and so on, to limit callbacks.
                        if (OnDurationAction != null && i % 100 == 0) {
                            darg.Position = i;
                            OnDurationAction(darg);
                        }

                    }
                    // The finish event fires only when the DataSet has at least one table; an
                    // empty DataSet raises no events at all.
                    if (OnFinishAction != null)
                        OnFinishAction(new FinishActionArgs(EnumFinishState.SUCCESS));
                }
            } catch (Exception e) {
                // Rethrowing the caught variable resets the stack trace.
                throw e;
            }
        }

        /// <summary>
        /// Fills %SQLSERVER%, %DATABASENAME%, %UID% and %PWD% in the CS template from the same
        /// config section. A missing CS value makes Replace throw.
        /// </summary>
        private static string GetConnectionString(ConfigManager cfgMan, string storeroom) {
            string connectionString = cfgMan.ReadValue(storeroom, "CS");
            // E.g. a CS value Data Source=%SQLSERVER%;Initial Catalog=%DATABASENAME% with
            // SQLSERVER srv1 and DATABASENAME shop becomes Data Source=srv1;Initial Catalog=shop.
            // A missing value removes its token, since String.Replace with null inserts nothing.
            connectionString = connectionString.Replace("%SQLSERVER%", cfgMan.ReadValue(storeroom, "SQLSERVER"));
            connectionString = connectionString.Replace("%DATABASENAME%", cfgMan.ReadValue(storeroom, "DATABASENAME"));
            connectionString = connectionString.Replace("%UID%", cfgMan.ReadValue(storeroom, "UID"));
            connectionString = connectionString.Replace("%PWD%", cfgMan.ReadValue(storeroom, "PWD"));
            return connectionString;
        }

        /// <summary>
        /// Builds the business core with the exchanger's application name, a file log, a cache and
        /// an optional crypto provider. It also stores the result in _BusinessCore.
        /// </summary>
        private BusinessCore InitBusinessCore(string ConnectionString, string ConfigPath, string LogDir, string CacheDir, ConfigManager cfgManager) {
            // The builder throws on a malformed connection string, and setting ApplicationName
            // replaces any Application Name already in the template.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ConnectionString);
            builder.ApplicationName = "inShopDataEchanger";
            ConnectionString = builder.ConnectionString;

            LogObject log = new LogObject(true, LogDir);
            log.MinimalMessagePriority = 10;

            CacheManager cache = new CacheManager();
            cache.CacheDirectory = CacheDir;

            DBEngine dbEngine = new DBEngine(ConnectionString, log, null);

            Hashtable parameters = new Hashtable();
            // The config folder reaches the core only through this parameters table, under the key
            // ConfigPath.
            parameters.Add("ConfigPath", ConfigPath);

            _BusinessCore = new BusinessCore(dbEngine, log, cache, parameters);
            // Marks the core as used by the exchanger before the crypto provider is initialized
            // with it.
            _BusinessCore.ForExchange = true;

            if (cfgManager != null) {
                createCryptoProvider(_BusinessCore, cfgManager);
            }

            return _BusinessCore;
        }

        /// <summary>
        /// Loads the crypto provider type named in config. A type written as "Type, Assembly"
        /// supplies the assembly when none is configured separately. No assembly means no provider
        /// is set. The method always returns null; the outcome goes to BusinessCore.CryptoProvider,
        /// and errors are only logged.
        /// </summary>
        private IInShopCryptoProvider createCryptoProvider(BusinessCore BusinessCore, ConfigManager ConfigManager) {
            try {
                // E.g. Type My.Provider, MyAssembly with no Assembly value gives type My.Provider
                // from assembly MyAssembly. A bare type name without an Assembly value, including
                // the IInShopCryptoProvider default, creates nothing.
                string typeName = ConfigManager.ReadValue("Shop.CryptoProvider", "Type");
                if (string.IsNullOrEmpty(typeName))
                    typeName = "IInShopCryptoProvider";

                string assemblyName = ConfigManager.ReadValue("Shop.CryptoProvider", "Assembly");

                if (typeName.Contains(",")) {
                    // Splits at every comma but uses only the first two parts, so a full assembly
                    // name with Version or Culture parts keeps just the simple assembly name.
                    string[] parts = typeName.Split(',');
                    if (parts.Length > 1) {
                        typeName = parts[0].Trim();
                        if (string.IsNullOrEmpty(assemblyName))
                            assemblyName = parts[1].Trim();
                    }
                }

                if (!string.IsNullOrEmpty(assemblyName)) {
                    // Activator.CreateInstance with assembly and type names loads the assembly and
                    // runs the public parameterless constructor, returning a handle that Unwrap
                    // turns into the object.
                    System.Runtime.Remoting.ObjectHandle handle = Activator.CreateInstance(assemblyName, typeName);
                    if (handle != null) {
                        IInShopCryptoProvider provider = handle.Unwrap() as IInShopCryptoProvider;
                        if (provider != null)
                            provider.Initialize(BusinessCore, this);
                        // A type that does not implement the interface still assigns null here,
                        // clearing any provider set before.
                        BusinessCore.CryptoProvider = provider;
                    }
                }

                return null;
            } catch (Exception ex) {
                BusinessCore.WriteMessage("Exception initializing CryptoProvider: " + ex.Message, 1, LogRequestType.Error);
                return null;
            }
        }

        private void LoginToCore(string User, string Password) {
            Session session = _BusinessCore.Login(User, Password);
            // The session is always bound to the nest named "Server".
            Nest nest = _BusinessCore.GetNest("Server");
            session.UserNest = nest;
        }

        private void ConnectionCore(int IDSession) {
            // Same as LoginToCore but attaches to an existing session ID instead of authenticating
            // with user and password.
            Session session = _BusinessCore.ConnectSession(IDSession);
            Nest nest = _BusinessCore.GetNest("Server");
            session.UserNest = nest;
        }

        private DataTransporter InitTransporter() {
            return new DataTransporter(_UserData);
        }

        [Serializable]
        public class ActionInfoList : List<ActionInfo> {
            /// <summary>
            /// Searches only the top-level entries; FindGuidDeep also searches their sub-actions.
            /// </summary>
            public ActionInfo FindGuid(Guid value) {
                foreach (ActionInfo info in this) {
                    if (info.GUID.Equals(value))
                        return info;
                }
                return null;
            }

            /// <summary>
            /// Checks each entry and then its descendants, in list order, returning the first
            /// match; an entry is compared before its own sub-actions.
            /// </summary>
            public ActionInfo FindGuidDeep(Guid value) {
                foreach (ActionInfo info in this) {
                    ActionInfo buff = info.FindSubactionGuid(value);
                    if (buff != null)
                        return buff;
                }
                return null;
            }
        }

        /// <summary>
        /// Serializable snapshot of an action and its tables, built for ActionsCreatedEventArgs so
        /// a client gets names, labels and GUIDs without holding the action objects.
        /// </summary>
        [Serializable]
        public class ActionInfo {
            public Guid GUID;
            public Guid ParentGUID; //guid nadrizene akce
            public string Name;
            public string Label;
            /// <summary>
            /// Starts at -1; none of the constructors here sets it.
            /// </summary>
            public long MaxValue = -1;
            public ActionInfoList Subactions;

            /// <summary>
            /// Only the five action types with tables get Subactions, each child pointing back to
            /// the action through ParentGUID; for any other action Subactions stays null.
            /// </summary>
            public ActionInfo(BaseExchangeAction action) {
                GUID = action.Guid;
                Name = action.GetType().Name;

                List<ObjectTable> subtable = null;
                List<ImportObjectTable> subimporttable = null;

                if (action is LocalExportAction) {
                    subtable = ((LocalExportAction) action).Table;
                } else if (action is LocalImportAction) {
                    subimporttable = ((LocalImportAction) action).Table;
                } else if (action is RemoteExportAction) {
                    subtable = ((RemoteExportAction) action).Table;
                } else if (action is RemoteImportAction) {
                    subimporttable = ((RemoteImportAction) action).Table;
                } else if (action is XslTransformAction) {
                    subtable = ((XslTransformAction) action).Table;
                }

                if (subtable != null) {
                    Subactions = new ActionInfoList();
                    foreach (ObjectTable table in subtable) {
                        ActionInfo info = new ActionInfo(table);
                        info.ParentGUID = action.Guid;
                        Subactions.Add(info);
                    }
                }




                if (subimporttable != null) {
                    Subactions = new ActionInfoList();
                    foreach (ImportObjectTable table in subimporttable) {
                        ActionInfo info = new ActionInfo(table);
                        info.ParentGUID = action.Guid;
                        Subactions.Add(info);
                    }
                }
            }

            /// <summary>
            /// Table entries become leaf nodes: GUID from the table, ConfigName as Name and
            /// Description as Label. The caller sets ParentGUID.
            /// </summary>
            public ActionInfo(ObjectTable table) {
                GUID = table.guid;
                Name = table.ConfigName;
                Label = table.Description;
            }


            public ActionInfo(ImportObjectTable importTable) {
                GUID = importTable.Guid;
                Name = importTable.ConfigName;
                Label = importTable.Description;
            }

            /// <summary>
            /// Depth-first search that returns this node or the first descendant with a matching
            /// GUID.
            /// </summary>
            internal ActionInfo FindSubactionGuid(Guid value) {
                if (GUID.CompareTo(value) == 0)
                    return this;
                else {
                    if (Subactions != null) {
                        foreach (ActionInfo info in Subactions) {
                            ActionInfo buff = info.FindSubactionGuid(value);
                            if (buff != null)
                                return buff;
                        }
                    }
                    return null;
                }
            }
        }
        /// <summary>
        /// Třída hodnot pro export z Inshopu 
        /// </summary>
        public class ObjectTable {
            /// <summary>
            /// Identifies the table in progress events; action_OnNext reads it from the table at
            /// the action's cursor.
            /// </summary>
            public Guid guid;
            public string Description;
            public string DescriptionID;
            public string ConfigName = string.Empty;
            /// <summary>
            /// Int32.MinValue marks a count that has not been set yet.
            /// </summary>
            public long MaxCount = Int32.MinValue;
            public long position = 0;

            public ObjectTable(string name) {
                ConfigName = name;
            }

            public ObjectTable() {
            }
        }

        /// <summary>
        /// Třída hodnot pro import do Inshopu 
        /// </summary>
        public class ImportObjectTable {
            public Guid Guid;
            public string Description;
            public string ConfigName = string.Empty;
            public int SuccessUpdate = 0;
            public int UnSuccessUpdate = 0;
            public int SuccessInserted = 0;
            public int UnSuccessInserted = 0;
            /// <summary>
            /// Int32.MinValue in the two counts and in MaxProgress marks a value that is not known
            /// yet.
            /// </summary>
            public int CountForUpdate = Int32.MinValue;
            public int CountForInsert = Int32.MinValue;
            public int Updated = 0;
            public int Inserted = 0;

            public int MaxProgress = Int32.MinValue;
            public int Position = 0;

            public int PreloadingPosition = 0;
            public int PreloadingMaxCount = 0;

            public int State = 0; // 0 - undefined; 1 - running; 2 - success; 3 - abort;

            public ImportObjectTable(string name) {
                ConfigName = name;
            }
        }

        public class InitActionArgs : EventArgs {
            public Guid GuidAction;
            public int MaxValue;
            public bool Cancel;
            public object UserData; //specific data per actions
            /// <summary>
            /// Created unsignalled; whoever handles the init event is expected to set it.
            /// </summary>
            public readonly AutoResetEvent InitFinishedSignal = new AutoResetEvent(false);
        }

        public class ImportInitActionArgs : InitActionArgs {
            public List<ImportObjectTable> Table = new List<ImportObjectTable>();
        }

        public class ExportInitActionArgs : InitActionArgs {
            public List<ObjectTable> Table = new List<ObjectTable>();
        }

        [Serializable]
        public class MaxActionValueSetEventArgs : EventArgs {
            public Guid GuidAction;
            public long MaxValue;
        }

        [Serializable]
        public class ActionsCreatedEventArgs : EventArgs {
            public ActionInfoList Actions; //informace o vsech akcich
            /// <summary>
            /// The tree is built at construction and copies GUIDs and strings, so later changes to
            /// the actions' tables do not show in this event's data.
            /// </summary>
            public ActionsCreatedEventArgs(List<BaseExchangeAction> actions) {
                Actions = new ActionInfoList();
                foreach (BaseExchangeAction action in actions) {
                    ActionInfo info = new ActionInfo(action);
                    Actions.Add(info);
                }
            }
        }

        public class NextActionArgs : EventArgs {
            public string Action;
            public long MaxActionValue;
            public bool Cancel;
            public object UserData; //specific data per actions
            private Guid _Guid;
            public EnumFinishState PreviousState;
            /// <summary>
            /// ParentGuid holds the action's GUID and Guid the current table's, so the client can
            /// place the sub-action under its action.
            /// </summary>
            public Guid ParentGuid;

            public Guid Guid {
                get {
                    return _Guid;
                }
                set {
                    _Guid = value;
                }
            }
        }

        public class FinishSubActionArgs : EventArgs {
            public bool Cancel;
            private Guid _Guid;
            public EnumFinishState State;
            public Guid ParentGuid;

            public Guid Guid {
                get {
                    return _Guid;
                }
                set {
                    _Guid = value;
                }
            }
        }

        /// <summary>
        /// Handlers set Cancel, and action_OnProcessing reads it back to tell the action to stop.
        /// </summary>
        public class ProgressActionArgs : EventArgs {
            public string Description;
            public long Position;
            public bool Cancel;
            public Guid Guid;
        }

        public class ProgressPreloadingActionArgs : ProgressActionArgs {
            public long MaxCount;
        }

        public class DurationActionArgs : EventArgs {
            public int Position;
            public bool Cancel;
            public string Description;
        }


        public class FinishActionArgs : EventArgs {
            public Guid Guid;

            /// <summary>
            /// Without a GUID argument, a new random GUID is assigned, which matches no action.
            /// </summary>
            public FinishActionArgs(EnumFinishState state) : this(state, Guid.NewGuid(), null) {}

            public FinishActionArgs(EnumFinishState state, Guid guid) : this(state, guid, null) {}

            /// <summary>
            /// Like the one-argument constructor, this one also assigns a new random GUID.
            /// </summary>
            public FinishActionArgs(EnumFinishState state, string description) : this(state, Guid.NewGuid(), description) {}

            /// <summary>
            /// Field initializers run before the constructor body, which then overwrites both
            /// fields, so Description ends up null when a constructor without a description is
            /// used.
            /// </summary>
            public EnumFinishState FinishState = EnumFinishState.UNDEFINED;
            public string Description = string.Empty;

            public FinishActionArgs(EnumFinishState state, Guid guid, string description) {
                FinishState = state;
                Guid = guid;
                Description = description;
            }
        }

        public delegate void BeforeAction(string[] Actions, out Guid[] GuidActions);

        public delegate void InitAction(InitActionArgs args);

        public delegate void NextAction(NextActionArgs args);

        public delegate void ProgressAction(ProgressActionArgs args);

        public delegate void ProgressPreloadingAction(ProgressPreloadingActionArgs args);

        public delegate void DurationAction(DurationActionArgs args);

        public delegate void ExchangeCompleted(ResultData resultData);

        public delegate void FinishAction(FinishActionArgs args);

        public delegate void FinishSubAction(FinishSubActionArgs args);

        /// <summary>
        /// Receives the import error table from CheckServerSyncResult.
        /// </summary>
        public delegate void SyncImportError(DataTable ErrorTable);

        #endregion
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposing only closes the database connection and does not stop a running worker.
        /// </summary>
        void IDisposable.Dispose() {
            _BusinessCore.DBEngineMod.DisposeConnection();

        }

        #endregion

        #region getactionlist

        /// <summary>
        /// Binds five of the action's events straight to this instance's handlers, which raise the
        /// public events on the thread running the action; OnFinishSubAction is not bound here.
        /// </summary>
        private void AssignEventMethods(BaseExchangeAction action) {
            action.OnInitAction += new BaseExchangeAction.InitAction(action_OnInitAction);
            action.OnFinishAction += new BaseExchangeAction.FinishAction(action_OnFinishAction);
            action.OnNext += new BaseExchangeAction.NextSubAction(action_OnNext);
            action.OnProcessing += new BaseExchangeAction.Processing(action_OnProcessing);
            action.OnPreloading += new BaseExchangeAction.Preloading(action_OnPreloading);

        }

        /**
         * <summary>
         * Pripraveni akci podle parametru
         * </summary>
         * <param Name="exchangeMethod">Co se ma delat</param>
         * <param Name="exchCfg">Konfigurace exportu</param>
         * <returns>Pripravene akce v poradi</returns>
         * <exception cref="System.Exception">Neznámá chyba</exception>
         */

        private List<BaseExchangeAction> GetActionList(EnumExchangeMethod exchangeMethod, ExchangeConfig exchCfg) {
            // Lists that need no separate import configuration pass null for it.
            return GetActionList(exchangeMethod, exchCfg, null);
        }

        /**
         * <summary>
         * Pripraveni akci podle parametru
         * </summary>
         * <param Name="exchangeMethod">Co se ma delat</param>
         * <param Name="exchCfg">Konfigurace exportu</param>
         * <param Name="exchCfgImport">Konfigurace importu</param>
         * <returns>Pripravene akce v poradi</returns>
         * <exception cref="System.Exception">Neznámá chyba</exception>
         */

        private List<BaseExchangeAction> GetActionList(EnumExchangeMethod exchangeMethod, ExchangeConfig exchCfg,
                                                       ExchangeConfig exchCfgImport) {
            // Builds the ordered action list for a method. The order is the run order in DoWork.
            // Finish actions get WaitToFinishThread so that the side-thread file work is complete
            // first. DATACHECK returns an empty list because DataConsistencyCheck builds its own.
            List<BaseExchangeAction> ret = new List<BaseExchangeAction>();
            BaseExchangeAction action;
            switch (exchangeMethod) {
                case EnumExchangeMethod.DATACHECK:
                    break;

                case EnumExchangeMethod.UPLOADTOSERVERFROMDB:
                    
                    // The upload starts with a data check; an ABORT or CANCELLED state from it
                    // makes DoWork skip every later action.
                    ret.Add(new DataCheckAction(_BusinessCore, _UserData));

                    action = new LocalExportAction(_BusinessCore, _UserData, exchCfg);
                    ret.Add(action);

                    // File actions get RunInExThread only when MultiThreadingDisabled is false. It
                    // is always true in this class, so they run inline.
                    if (_UserData.WithPictures) {
                        action = new DBFileExportAction(_UserData, _BusinessCore);
                        action.RunInExThread = !this.MultiThreadingDisabled;
                        ret.Add(action);
                    }

                    // Upload moves the exported files, the remote import loads them on the server,
                    // then pregeneration runs and FinishUploadAction closes the upload.
                    action = new UploadDataAction(datatransfer, _UserData);
                    ret.Add(action);

                    action = new RemoteImportAction(datatransfer, _UserData, exchCfg);
                    ret.Add(action);

                    action = new RemotePregenerateAction(datatransfer, _UserData, _BusinessCore);
                    ret.Add(action);

                    action = new FinishUploadAction(datatransfer, _UserData, exchCfg, _BusinessCore);
                    action.WaitToFinishThread = true;
                    ret.Add(action);

                    // The mailing is appended only when SendNewsLetter is set, and it also waits
                    // for the side worker.
                    if (_UserData.SendNewsLetter) {
                        action = new MailingAction(datatransfer, _UserData);
                        action.WaitToFinishThread = true;
                        ret.Add(action);
                    }
                    break;
                case EnumExchangeMethod.UPLOAD_STORE:
                    action = new LocalExportAction(_BusinessCore, _UserData, exchCfg);
                    ret.Add(action);

                    action = new UploadDataAction(datatransfer, _UserData);
                    ret.Add(action);

                    action = new RemoteImportAction(datatransfer, _UserData, exchCfg);
                    ret.Add(action);

                    action = new RemotePregenerateAction(datatransfer, _UserData, _BusinessCore);
                    ret.Add(action);

                    action = new FinishUploadAction(datatransfer, _UserData, exchCfg, _BusinessCore);
                    ((FinishUploadAction) action).DisableUpdateISObject = true;
                    action.WaitToFinishThread = true;
                    ret.Add(action);
                    break;

                case EnumExchangeMethod.DOWNLOADPAGES:
                    ret.Add(new PageDownloadAction(_UserData, datatransfer));
                    break;
                // Order: data check, optional order creation, remote export on the server,
                // download, optional file download, local import, optional file upload into the
                // database, finish, and an optional copy of the downloaded XMLs.
                case EnumExchangeMethod.DOWNLOADFROMSERVERTODB:
                    ret.Add(new DataCheckAction(_BusinessCore, _UserData));
                    
                    // Orders are created from auctions before the export whenever the type name
                    // contains "orders", in any casing.
                    if (UserData.ExportType.ToLower().Contains("orders")) {
                        action = new CreateOrdersFromAuctions(_BusinessCore, _UserData);
                        ret.Add(action);
                    }

                    action = new RemoteExportAction(_UserData, datatransfer, exchCfg);
                    ret.Add(action);

                    // This sets the flag on the core while the list is built, before any action
                    // runs, and nothing here resets it.
                    _BusinessCore.ImportFromServer = true;
                    action = new DownLoadDataAction(_UserData, datatransfer, exchCfg);
                    ret.Add(action);
                    if (_UserData.WithPictures) {
                        action = new DownloadFilesAction(_UserData, exchCfg);
                        action.RunInExThread = !this.MultiThreadingDisabled;
                        ret.Add(action);
                    }

                    action = new LocalImportAction(_UserData, exchCfg, _BusinessCore, _ImportErrorTable);
                    ret.Add(action);

                    if (_UserData.WithPictures) {
                        action = new UploadDBFilesAction(_UserData, _BusinessCore, exchCfg);
                        action.RunInExThread = !this.MultiThreadingDisabled;
                        ret.Add(action);
                    }

                    action = new FinishDownloadAction(_BusinessCore, _UserData, datatransfer, _ImportErrorTable);
                    action.WaitToFinishThread = true;
                    ret.Add(action);

                    // The copy is added only when the flag is on and a destination folder is set;
                    // if either is missing it is skipped without notice.
                    if (_UserData.CopyDownloadedXMLs)
                        if (!String.IsNullOrEmpty(_UserData.CopyDownloadedXMLsDestDir)) {
                            action = new CopyDownloadedFilesAction(_UserData, exchCfg);
                            action.WaitToFinishThread = true;
                            ret.Add(action);
                        }
                    break;
                // A non-zero ExportFileType adds a CSV conversion right after the export, and
                // FinishLocalExportAction always ends the list.
                case EnumExchangeMethod.ONLYEXPORT:
                    action = new LocalExportAction(_BusinessCore, _UserData, exchCfg);
                    ret.Add(action);
                    if (_UserData.ExportFileType != 0) {
                        action = new ConvertToCSVAction(_UserData, exchCfg, _BusinessCore);
                        ret.Add(action);
                    }

                    if (_UserData.WithPictures) {
                        action = new DBFileExportToDir(_UserData, _BusinessCore);
                        action.RunInExThread = !this.MultiThreadingDisabled;
                        ret.Add(action);
                    }
                    action = new FinishLocalExportAction(_UserData);
                    ret.Add(action);
                    break;
                // Same as ONLYEXPORT, with ExportFromInshopToES added after the local export has
                // finished.
                case EnumExchangeMethod.EXPORTFROMINSHOPTOES:
                    action = new LocalExportAction(_BusinessCore, _UserData, exchCfg);
                    ret.Add(action);
                    if (_UserData.ExportFileType != 0) {
                        action = new ConvertToCSVAction(_UserData, exchCfg, _BusinessCore);
                        ret.Add(action);
                    }

                    if (_UserData.WithPictures) {
                        action = new DBFileExportToDir(_UserData, _BusinessCore);
                        action.RunInExThread = !this.MultiThreadingDisabled;
                        ret.Add(action);
                    }

                    action = new FinishLocalExportAction(_UserData);
                    ret.Add(action);

                    action = new ExportFromInshopToES(_UserData, exchCfg, _BusinessCore);
                    ret.Add(action);


                    break;
                // CSV input is first turned into import data by CSVTransform. The finish action
                // runs in OnlyFromFile mode and passes import errors to the client through
                // CheckServerSyncResult.
                case EnumExchangeMethod.ONLYIMPORT:
                    if (UserData.ExportFileType != 0) {
                        action = new CSVTransform(_BusinessCore, _UserData, exchCfg, _ImportErrorTable);
                        ret.Add(action);
                    }

                    action = new LocalImportAction(_UserData, exchCfg, _BusinessCore, _ImportErrorTable);
                    ret.Add(action);

                    if (_UserData.WithPictures) {
                        action = new UploadDBFilesAction(_UserData, _BusinessCore, exchCfg);
                        action.RunInExThread = !this.MultiThreadingDisabled;
                        ret.Add(action);
                    }

                    action = new FinishDownloadAction(_BusinessCore, _UserData, datatransfer, _ImportErrorTable);
                    action.WaitToFinishThread = true;
                    ((FinishDownloadAction) action).OnlyFromFile = true;
                    action.OnCheckResult += CheckServerSyncResult;
                    ret.Add(action);
                    break;
                // The ES import step comes first, then the same import, file upload and file-only
                // finish as ONLYIMPORT, without CSVTransform.
                case EnumExchangeMethod.IMPORTFROMESTOINSHOP:
                    action = new ImportFromESToInshop(_UserData, exchCfg, _BusinessCore);
                    ret.Add(action);

                    action = new LocalImportAction(_UserData, exchCfg, _BusinessCore, _ImportErrorTable);
                    ret.Add(action);

                    if (_UserData.WithPictures) {
                        action = new UploadDBFilesAction(_UserData, _BusinessCore, exchCfg);
                        action.RunInExThread = !this.MultiThreadingDisabled;
                        ret.Add(action);
                    }

                    action = new FinishDownloadAction(_BusinessCore, _UserData, datatransfer, _ImportErrorTable);
                    action.WaitToFinishThread = true;
                    ((FinishDownloadAction) action).OnlyFromFile = true;
                    action.OnCheckResult += CheckServerSyncResult;
                    ret.Add(action);


                    break;
                case EnumExchangeMethod.TESTCONNECTION:
                    action = new TestConnectionAction(datatransfer, _UserData);
                    ret.Add(action);
                    break;
                case EnumExchangeMethod.COMPLETEMAILING:
                    _UserData.CompleteMailing = true;
                    action = new MailingAction(datatransfer, _UserData);
                    ret.Add(action);
                    break;
                case EnumExchangeMethod.SENDNEWMAILING:
                    action = new LocalExportAction(_BusinessCore, _UserData, exchCfg);
                    ret.Add(action);

                    // AlreadyLogin is set in the mailing, auction, mailing-config and
                    // synchronisation lists, but not in the UPLOADTOSERVERFROMDB or UPLOAD_STORE
                    // lists.
                    action = new UploadDataAction(datatransfer, _UserData);
                    ((UploadDataAction) action).AlreadyLogin = true;
                    ret.Add(action);

                    action = new RemoteImportAction(datatransfer, _UserData, exchCfg);
                    ret.Add(action);
                    // The export type is switched to MAILING after the remote import is created
                    // but before pregeneration. The change stays on UserData after the run.
                    _UserData.ExportType = "MAILING";
                    action = new RemotePregenerateAction(datatransfer, _UserData, _BusinessCore);
                    ret.Add(action);

                    action = new MailingAction(datatransfer, _UserData);
                    ret.Add(action);
                    break;
                // No data check and no file actions; ImportFromServer is set on the core as in the
                // other download lists.
                case EnumExchangeMethod.DOWNLOADAUCTIONS:
                    action = new RemoteExportAction(_UserData, datatransfer, exchCfg);
                    ret.Add(action);

                    _BusinessCore.ImportFromServer = true;
                    action = new DownLoadDataAction(_UserData, datatransfer, exchCfg);
                    ret.Add(action);
                    action = new LocalImportAction(_UserData, exchCfg, _BusinessCore, _ImportErrorTable);
                    ret.Add(action);

                    action = new FinishDownloadAction(_BusinessCore, _UserData, datatransfer, _ImportErrorTable);
                    action.WaitToFinishThread = true;
                    ret.Add(action);
                    break;


                // Here FinishUploadAction does not wait for the side worker; AuctionPublishAction,
                // which comes last, does.
                case EnumExchangeMethod.UPLOADAUCTIONS:

                    action = new LocalExportAction(_BusinessCore, _UserData, exchCfg);
                    ret.Add(action);

                    action = new UploadDataAction(datatransfer, _UserData);
                    ((UploadDataAction) action).AlreadyLogin = true;
                    ret.Add(action);

                    action = new RemoteImportAction(datatransfer, _UserData, exchCfg);
                    ret.Add(action);

                    action = new FinishUploadAction(datatransfer, _UserData, exchCfg, _BusinessCore);
                    ret.Add(action);

                    action = new AuctionPublishAction(_BusinessCore, _UserData);
                    action.WaitToFinishThread = true;
                    ret.Add(action);

                    break;
                // Three actions only: export, upload and remote import, with no finish action
                // after them.
                case EnumExchangeMethod.MAILINGCONFIG:
                    ret.Add(new LocalExportAction(_BusinessCore, _UserData, exchCfg));
                    action = new UploadDataAction(datatransfer, _UserData);
                    ((UploadDataAction) action).AlreadyLogin = true;
                    ret.Add(action);
                    ret.Add(new RemoteImportAction(datatransfer, _UserData, exchCfg));
                    break;
                // Upload half first, forced to the UPLOAD direction, then the download half,
                // forced to DOWNLOAD and using the import configuration. Pregeneration runs only
                // after both halves, and an optional mailing closes the list.
                case EnumExchangeMethod.SYNCHRONISATION:
                    ret.Add(new DataCheckAction(_BusinessCore, _UserData));

                    //Export to server actions
                    action = new LocalExportAction(_BusinessCore, _UserData, exchCfg);
                    ((LocalExportAction) action).ForceDirection = EnumExchangeDirect.UPLOAD;
                    ret.Add(action);

                    if (_UserData.WithPictures) {
                        action = new DBFileExportAction(_UserData, _BusinessCore);
                        action.RunInExThread = !this.MultiThreadingDisabled;
                        ret.Add(action);
                    }

                    action = new UploadDataAction(datatransfer, _UserData);
                    ((UploadDataAction) action).AlreadyLogin = true;
                    ret.Add(action);

                    action = new RemoteImportAction(datatransfer, _UserData, exchCfg);
                    ret.Add(action);

                    action = new FinishUploadAction(datatransfer, _UserData, exchCfg, _BusinessCore);
                    action.WaitToFinishThread = true;
                    ret.Add(action);

                    // Download actions

                    _BusinessCore.ImportFromServer = true;
                    action = new RemoteExportAction(_UserData, datatransfer, exchCfgImport);
                    ((RemoteExportAction) action).ForceDirection = EnumExchangeDirect.DOWNLOAD;
                    ret.Add(action);

                    // In this list the file download comes before the data download, the reverse
                    // of the DOWNLOADFROMSERVERTODB order.
                    if (_UserData.WithPictures) {
                        action = new DownloadFilesAction(_UserData, exchCfgImport);
                        action.RunInExThread = !this.MultiThreadingDisabled;
                        ret.Add(action);
                    }

                    action = new DownLoadDataAction(_UserData, datatransfer, exchCfgImport);
                    ret.Add(action);

                    action = new LocalImportAction(_UserData, exchCfgImport, _BusinessCore, _ImportErrorTable);
                    ret.Add(action);

                    if (_UserData.WithPictures) {
                        action = new UploadDBFilesAction(_UserData, _BusinessCore, exchCfgImport);
                        action.RunInExThread = !this.MultiThreadingDisabled;
                        ret.Add(action);
                    }

                    action = new FinishDownloadAction(_BusinessCore, _UserData, datatransfer, _ImportErrorTable);
                    action.WaitToFinishThread = true;
                    action.OnCheckResult += CheckServerSyncResult;
                    ret.Add(action);
                    ret.Add(new RemotePregenerateAction(datatransfer, _UserData, _BusinessCore));
                    if (_UserData.SendNewsLetter) {
                        action = new MailingAction(datatransfer, _UserData);
                        action.WaitToFinishThread = true;
                        ret.Add(action);
                    }
                    break;
                case EnumExchangeMethod.DATATRANSFORMATION:
                    ret.Add(new XslTransformAction(_UserData));
                    break;
                // Only import, optional file upload and a finish in file-only mode; no data check
                // and no server step.
                case EnumExchangeMethod.FILLDEMODATA:
                    action = new LocalImportAction(_UserData, exchCfg, _BusinessCore, _ImportErrorTable);
                    ret.Add(action);

                    if (_UserData.WithPictures) {
                        // This passes exchCfgImport, the file-info configuration, and not exchCfg.
                        action = new UploadDBFilesAction(_UserData, _BusinessCore, exchCfgImport);
                        action.RunInExThread = !this.MultiThreadingDisabled;
                        ret.Add(action);
                    }
                    action = new FinishDownloadAction(_BusinessCore, _UserData, datatransfer, _ImportErrorTable);
                    action.WaitToFinishThread = true;
                    ((FinishDownloadAction) action).OnlyFromFile = true;
                    action.OnCheckResult += CheckServerSyncResult;
                    ret.Add(action);


                    break;
            }
            // A method value without a case returns an empty list, which DoWork runs without
            // starting any action.
            return ret;
        }

        #endregion

        /// <summary>
        /// Raised by CheckServerSyncResult, which is attached to the finish actions of the file
        /// imports, the demo fill and the synchronisation.
        /// </summary>
        public event SyncImportError OnSyncImportError = null;

        /// <summary>
        /// True when this instance is running, or when the database reports more than one exchange.
        /// In that case the hostnames are returned and the run is marked as remote.
        /// </summary>
        public bool ExchangeAlreadyRuning(out bool isRemoteExchange, out List<string> hostnames) {
            bool result = _ActionRuning;
            isRemoteExchange = false;
            hostnames = null;
            if (!result) {
                CheckConnection conn = new CheckConnection(_BusinessCore.DBEngineMod);
                List<string> workCount = conn.GetExchangeCount();
                // E.g. two host names give true and one gives false. Once the database is asked,
                // hostnames holds its list either way; it stays null when this instance is already
                // running.
                result = workCount.Count > 1;
                hostnames = workCount;
                if (result)
                    isRemoteExchange = true;
            }
            return result;
        }

        /// <summary>
        /// Reads the ESEnabled flag; anything that is not a bool counts as off. When it is on, the
        /// default language is also selected from the external ID stored in DEFLANG, and a lookup
        /// that finds nothing throws.
        /// </summary>
        public bool IsESEnabled() {
            bool result = false;
            GlobalSettSection settSect = this._BusinessCore.GetGlobalSettSection("ESSETTINGS");

            if (settSect != null) {
                object obj = settSect.FindValue("ESSETTINGS", "ESEnabled");
                if (obj != null)
                    if (obj is bool)
                        result = (bool)obj;

                //V případě že EStore je zapnut načti, jaký jazyk je default v EStore
                if (result) {
                    obj = settSect.FindValue("ESSETTINGS", "DEFLANG"); //Defaultní jazyk v EStore
                    if (obj != null)
                        UserData.IDSelectedLanguage = this._BusinessCore.GetISObjectByExternalID(_BusinessCore.GetISObjectType(11), obj.ToString()).PrimaryKey;
                }

            }
            return result;
        }

        /// <summary>
        /// Hands the import error table of the finished download action to the client. It assumes
        /// the action is a FinishDownloadAction, which holds wherever this handler is attached.
        /// </summary>
        public void CheckServerSyncResult(BaseExchangeAction Action) {
            if (OnSyncImportError != null)
                OnSyncImportError(((FinishDownloadAction) Action).UserData.ErrorTable);
        }
    }
}
