/*
 * Installs and upgrades the shop's SQL Server database and fills it with base data, reading script
 * and XML files from an install folder resolved against the folder above the program. The first
 * constructor reads an archive config to build its own BusinessCore and _UserData. The second
 * takes an existing core and leaves _UserData for the methods that create it themselves.
 * RunInstall and Upgrade run SQL scripts split at GO lines, load the start data through stored
 * procedures, and stamp the version in one transaction. Afterwards they import data sets through
 * exchange actions and register the plugin modules listed in modules.txt. Progress from every
 * stage goes out through the OnProgressInstall event.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;

using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.DatabaseLayer;
using System.Data.SqlClient;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Configuration;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using Quaretix.InShop.Misc;
using Quaretix.InShop.DataExchange;
using System.Globalization;
using System.Reflection;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Every method shares one BusinessCore and one _UserData. Public entry points rewrite
    /// InstallDir and several _UserData paths before the steps that read them, so each step depends
    /// on the state that its entry point or ReadConfig set just before.
    /// </summary>
    public class InshopInstaller
    {
        /// <summary>
        /// A version as read from or written to the APP_Version row. CompareVersion compares it
        /// part by part, major first.
        /// </summary>
        private struct VersionInfo
        {
            /// <summary>
            /// GetDBVersion leaves all three parts at 0 when the table or its 'DB' row is missing,
            /// and CheckVersion reads that as a clean database.
            /// </summary>
            public int MajorVersion;
            public int MinorVersion;
            public int SubVersion;
            /// <summary>
            /// Tells whether the stored version's data import finished. It defaults to false, so a
            /// VersionInfo built in code counts as unfinished until set. CompareVersion turns an
            /// otherwise equal version into UNSUCCESSDATA when the database side has it false.
            /// </summary>
            public bool DataSuccess;
        }

        #region Delegates

        /// <summary>
        /// Progress callback: Value steps done out of Max, with a text for the stage. Script and
        /// start-data steps pass INSTALLOBJECTS, and the exchange-action handlers pass WRITEDATA.
        /// </summary>
        public delegate void ProgressInstall(int Value, int Max, string Description);

        #endregion

        #region Fields
       
        /// <summary>
        /// Script and XML file names, each resolved against InstallDir. SQL_UPGRADEDB is a name
        /// prefix rather than a file: GetVersionFromFile strips it from names such as
        /// upgradedb2_5_13.sql to read the version.
        /// </summary>
        private const string SQL_INSTALLDB = "installdb.sql";
        private const string SQL_OBJECTSDB = "objectsdb.sql";
        private const string SQL_UPGRADEDB = "upgradedb";
        private const string SQL_FULLTEXTDB = "fulltextdb.sql";
        private const string XML_ISOBJECTTYPES = "isobjecttype.xml";
        private const string XML_DSGGRID = "DSG_Grid.xml";
        private const string XML_DSGGRIDCOLUMN = "DSG_GridColumn.xml";
        private const string XML_DSGFILTERCONSTRAINT = "DSG_Filters_Constraints.xml";
        private const string XML_DSGFILTERS = "DSG_Filters.xml";
        private const string XML_DSGFILTERSCONDITIONS = "DSG_Filters_Conditions.xml";
        private const string XML_DSGFILTERSLEVELS = "DSG_Filters_Levels.xml";
        private const string XML_RESTRICTIONS = "GlobalRestrictions.xml";

        /// <summary>
        /// Progress slots for the steps that are not script lines. RunInstall, Upgrade and
        /// UpgradeData start their progress maximum from it and add script line counts on top.
        /// InstallStartData by itself advances Value by 12.
        /// </summary>
        private const int OTHER_ACTIONS = 13;

        /// <summary>
        /// Stage texts passed to OnProgressInstall. This one is used while scripts and start data
        /// run; WRITEDATA is used by the action_ handlers during data import.
        /// </summary>
        private const string INSTALLOBJECTS = "Vytvářím objekty databáze...";
        private const string WRITEDATA = "Zapisuji data aplikace...";

        /// <summary>
        /// Core used for every database call and transaction. InitBusinessCore builds it, or the
        /// second constructor receives it.
        /// </summary>
        private BusinessCore _BusinessCore;
        /// <summary>
        /// Path of the exchange config that ExchangeConfig reads for each import. The import
        /// methods combine it with GetRoot, which leaves an already rooted path unchanged.
        /// </summary>
        private string _ConfigExchangeFile = string.Empty;
        /// <summary>
        /// Install paths, nest ID and exchanger ID shared with the exchange actions. The import
        /// methods set LocalInDir, LocalFilesInDir and BuiltMode on it before each run.
        /// </summary>
        private UserData _UserData;
        /// <summary>
        /// Folder with the scripts and XML files. Each public entry point sets it before
        /// InstallStartData, InsertData or InsertDesignerData read from it.
        /// </summary>
        private string InstallDir;
        /// <summary>
        /// Folder that the DLLs listed in modules.txt are loaded from. Only ReadConfig sets it.
        /// </summary>
        private string ModulesDir;
        /// <summary>
        /// When true, InstallDBObjects asks the user whether to go on after an 'already an object
        /// named' SQL error instead of failing the script.
        /// </summary>
        private bool _canContinueOnExistingObject = false;


        #endregion

        #region Constructors

        /// <summary>
        /// Reads the archive config at ConfigPath for the Storeroom section and builds a
        /// BusinessCore from it. ReadConfig returns connection string, log dir, cache dir and
        /// config dir in that order. They are passed on in InitBusinessCore's order: connection
        /// string, config dir, log dir, cache dir.
        /// </summary>
        public InshopInstaller(string ConfigPath, string Storeroom, string User, string Password)
        {
            string s, l, c, i;
            ReadConfig(ConfigPath, Storeroom, out s, out l, out c, out i);
            _BusinessCore = InitBusinessCore(s,i,l,c);
        }

        /// <summary>
        /// Uses a core made elsewhere, with exchange_cfg.xml in ConfigPath as the exchange config.
        /// _UserData, InstallDir and ModulesDir stay unset. Methods that read _UserData before
        /// setting it need the other constructor; InstallTemplates and UpgradeServerData create a
        /// _UserData of their own.
        /// </summary>
        public InshopInstaller(BusinessCore core, string ConfigPath)
        {

              _BusinessCore = core;
              _ConfigExchangeFile = Path.Combine(ConfigPath, "exchange_cfg.xml");           
           
        }

        #endregion

        #region Methods
        #region Private Methods

        /// <summary>
        /// Builds the logger, the cache manager and the DBEngine that make up the core, and passes
        /// the config directory under the 'ConfigPath' key. Every core made here has ForExchange
        /// switched on. The core is stored in _BusinessCore as well as returned.
        /// </summary>
        private BusinessCore InitBusinessCore(string ConnectionString, string ConfigPath, string LogDir, string CacheDir)
        {           
            LogObject log = new LogObject(true, LogDir);
            log.MinimalMessagePriority = 10;
            Quaretix.InShop.Misc.Cache.CacheManager oCacheManager = new Quaretix.InShop.Misc.Cache.CacheManager();
            oCacheManager.CacheDirectory = CacheDir;

            DBEngine db = new Quaretix.InShop.DatabaseLayer.DBEngine(ConnectionString, log, null);
            Hashtable ht = new Hashtable();
            ht.Add("ConfigPath", ConfigPath);
            _BusinessCore = new BusinessCore(db, log, oCacheManager, ht);
            _BusinessCore.ForExchange = true;
            return _BusinessCore;
        }

        /// <summary>
        /// Vrací identifikátor připojovacího řetězce k databázi určeného pomocí konstanty konfiguračního souboru
        /// </summary>
        /// <returns>řetězec připojení</returns>
        /// <remarks>Metoda slouží pro přečtení připojovacího řetěžce z konfigu, ke kterému může být doplněno 
        /// nastavení několika vlastností databázového serveru. Tyto hodnoty, určené konstantami, jsou doplněny
        /// na místa vyhrazená v připojovacím řetězci pro hodnoty konstant.</remarks>
        private string GetConnectionString(ConfigManager cfgMan, string storeroom)
        {            
            // Reads the template from the section's CS value, then replaces each %NAME%
            // placeholder with the value of the same name from that section. A placeholder absent
            // from the template is simply not replaced, since Replace does nothing without a
            // match.
            string cstr = cfgMan.ReadValue(storeroom, "CS");

            cstr = cstr.Replace("%SQLSERVER%", cfgMan.ReadValue(storeroom, "SQLSERVER"));
            cstr = cstr.Replace("%DATABASENAME%", cfgMan.ReadValue(storeroom, "DATABASENAME"));
            cstr = cstr.Replace("%UID%", cfgMan.ReadValue(storeroom, "UID"));
            cstr = cstr.Replace("%PWD%", cfgMan.ReadValue(storeroom, "PWD"));

            return cstr;
        }

        /// <summary>
        /// Metoda pro získání základních údajů pro konfiguraci dll 
        /// z konfigu archivu zadaného v parametru ConfigPath
        /// </summary>
        /// <param name="ConfigPath">cesta k archivu s konfigurací</param>
        /// <param name="Storeroom">"Center" nebo "Prague"</param>
        /// <param name="connstring">string s připojovacími parametry</param>
        /// <param name="LogDir">Adresář pro log z aplikace</param>
        /// <param name="CacheDir">Adresář, kde budou uloženy ne příliš potřebné informace</param>
        /// <param name="configDir">Adresář, kam se zapíší informace potřebné pro aplikaci</param>        
        private void ReadConfig(string ConfigPath, string Storeroom, out string connstring, out string LogDir, out string CacheDir, out string configDir)
        {            
            ConfigManager cfgMan = new ConfigManager();
            // _UserData starts with an empty ConfigTable. The rest of this method fills in its
            // nest ID, install folder, data folder and exchanger ID.
            _UserData = new UserData (new ConfigTable());
            cfgMan.LoadConfig(ConfigPath);

            // Storeroom picks the connection string section; for example 'Center' gives
            // Shop.DatabaseLayer.ConnectionString.Center.
            string key = "Shop.DatabaseLayer.ConnectionString." + Storeroom;
            
            connstring = GetConnectionString(cfgMan, key);
            Hashtable confdirs = cfgMan.ReadValues("Shop.Directories");
            
            // Log and cache folders come from the common application data path, not from the
            // config. CreateDirectory does nothing when the folder already exists.
            LogDir = Path.Combine(Application.CommonAppDataPath, "Log");            
            Directory.CreateDirectory(LogDir);

            string configTemp = Path.GetTempPath();
            
            CacheDir = Path.Combine(Application.CommonAppDataPath, "Cache");
            Directory.CreateDirectory(CacheDir);

            configDir = cfgMan.ReadValue("Shop.Directories.BusinessCore", "Config");
            // A value that doesn't start with a backslash is taken relative to GetRoot, the folder
            // above the executable's folder.
            if (!configDir.StartsWith(@"\"))
                configDir = Path.Combine(GetRoot(), configDir);

            _UserData.ConfigTable.NestID = cfgMan.ReadValue("Shop.Exchange.Config", "NestID");
            // InstallDBDir stays relative here. RunInstall and the upgrade methods combine it with
            // GetRoot to get InstallDir.
            _UserData.InstallDBDir = cfgMan.ReadValue("Shop.Directories", "UpgradeDB");
            // The web shop's modules are in the program's bin folder (the shop's web root is the folder above it).
            ModulesDir = Path.Combine(GetRoot(), (string)confdirs["Bin"]);
            // An empty NestID gets a new GUID, which is written back to the config file and saved,
            // so later runs read the same nest ID.
            if (_UserData.ConfigTable.NestID == string.Empty)
            {
                _UserData.ConfigTable.NestID = Guid.NewGuid().ToString();
                cfgMan.WriteValue("Shop.Exchange.Config", "NestID", _UserData.ConfigTable.NestID);
                cfgMan.SaveConfig(ConfigPath);

            }
            // The exchange config path is made absolute the same way as the config folder above.
            _ConfigExchangeFile = cfgMan.ReadValue("Shop.Exchange.Config", "ConfigFile");
            if (!_ConfigExchangeFile.StartsWith(@"\"))
                _ConfigExchangeFile = Path.Combine(GetRoot(), _ConfigExchangeFile);

            // The DataDir value from the config is placed under the per-user application data path
            // and created there.
            _UserData.ConfigTable.DataDir = Path.Combine(Application.LocalUserAppDataPath, cfgMan.ReadValue("Shop.Exchange.Config", "DataDir"));            
            Directory.CreateDirectory(_UserData.ConfigTable.DataDir);

            // A new exchanger ID is made for each instance. ImportErrorTable is keyed by it, so
            // each import's error rows are kept apart.
            _UserData.ExchangerID = System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Ověřuje verzi aktuální databáze s verzí aktuální aplikace a vrací enumerát s EnumVersionStatus
        /// </summary>
        /// <param name="MajorVersion"></param>
        /// <param name="MinorVersion"></param>
        /// <returns>
        ///     OK - verze jsou stiné 
        ///     OLDDB - stará verze databáze, je potřeba databázi upgradovat (install.sql upgrade nebo objects.sql upgrade, canupgradedata.dtd)
        ///     OLDAPP - stará verze aplikace (zatím nepodporováno) - ((da60.38.04p) vyšší verze objektů sql, menší číslo verze je v ořezávací kopii, obsažené v testovacích datech)
        ///     CLEAN - čistá databáze (install.sql, objects.sql, installdata.dtd)
        /// </returns>
        public EnumVersionStatus CheckVersion(int MajorVersion, int MinorVersion, int SubVersion)
        {
            // GetDBVersion returns 0.0.0 when APP_Version or its 'DB' row is missing.
            VersionInfo dbver = GetDBVersion();

            VersionInfo appver;
            appver = new VersionInfo();
            appver.MajorVersion = MajorVersion;
            appver.MinorVersion = MinorVersion;
            appver.SubVersion = SubVersion;

            // Only major and minor are tested here, so a stored 0.0.x also counts as CLEAN.
            if ((dbver.MinorVersion == 0) && (dbver.MajorVersion == 0))
                return EnumVersionStatus.CLEAN;
            else
            {
                // Example: app 2.5.13 against database 2.5.10 gives OLDDB at the sub part, and
                // against database 2.6.0 gives OLDAPP at the minor part.
                return this.CompareVersion(appver, dbver);
            }
        }       

        /// <summary>
        /// Porovnává verzi aplikace s verzí databáze
        /// </summary>
        /// <param name="AppVersion"></param>
        /// <param name="DBVersion"></param>
        /// <returns></returns>
        private EnumVersionStatus CompareVersion(VersionInfo AppVersion, VersionInfo DBVersion)
        {
            EnumVersionStatus ret;
            // Parts are compared in order and the first unequal part decides. App 3.0.0 against
            // database 2.9.9 is OLDDB at the major part, and the minor and sub parts are never
            // looked at.
            ret = CompareVersionPart(AppVersion.MajorVersion, DBVersion.MajorVersion);
            if (ret == EnumVersionStatus.OK)
            {
                ret = CompareVersionPart(AppVersion.MinorVersion, DBVersion.MinorVersion);
                if (ret == EnumVersionStatus.OK)
                    ret = CompareVersionPart(AppVersion.SubVersion, DBVersion.SubVersion);
            }
            // An equal version whose database-side data import didn't finish is reported as
            // UNSUCCESSDATA. An unequal version keeps its OLDDB or OLDAPP result whatever the flag
            // says.
            if ((ret == EnumVersionStatus.OK) && (!DBVersion.DataSuccess))
                ret = EnumVersionStatus.UNSUCCESSDATA;

            return ret;
        }

        private EnumVersionStatus CompareVersionPart(int AppVersion, int DBVersion)
        {
            // A database part above the application's gives OLDAPP, and one below gives OLDDB.
            if (DBVersion == AppVersion)
                return EnumVersionStatus.OK;
            else if (DBVersion > AppVersion)
                return EnumVersionStatus.OLDAPP;
            else
                return EnumVersionStatus.OLDDB;

        }

        /// <summary>
        /// Raised for script progress, start-data steps and exchange-action progress. Every raise
        /// checks for null first, so running without a subscriber is fine.
        /// </summary>
        public event ProgressInstall OnProgressInstall;

        private VersionInfo GetDBVersion()
        {
            bool objectexists = false;
            VersionInfo ret;
            ret = new VersionInfo();
            ret.MajorVersion = 0;
            ret.MinorVersion = 0;
            // Asks sys.objects whether the user table APP_Version exists first, so an empty
            // database yields 0.0.0 instead of a query error.
            SqlDataReader dr = _BusinessCore.DBEngineMod.ExecuteReader(CommandType.Text, "SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[APP_Version]') AND type in (N'U')");
            try
            {
                objectexists = dr.Read();
            }
            finally
            {
                // Closing the reader in finally frees the connection for the next query, even when
                // Read throws.
                dr.Close();
            }
            if (objectexists)
            {
                dr = _BusinessCore.DBEngineMod.ExecuteReader(CommandType.Text, "SELECT * FROM [APP_Version] WHERE strKey = 'DB'");
                try
                {
                    // Columns are read by position: major from 1, minor from 2, sub from 3 and the
                    // success flag from 4. Without a 'DB' row the version stays 0.0.0.
                    if (dr.Read())
                    {
                        if (!dr.IsDBNull(0))
                            ret.MajorVersion = dr.GetInt32(1);
                        if (!dr.IsDBNull(1))
                            ret.MinorVersion = dr.GetInt32(2);

                        // Handles table layouts with fewer columns. Without a sub column the sub
                        // part is 0, and without a flag column the data counts as successful, so
                        // such databases never report UNSUCCESSDATA. A NULL flag leaves
                        // DataSuccess false.
                        if (dr.FieldCount > 3)
                        {
                            if (!dr.IsDBNull(3))
                                ret.SubVersion = dr.GetInt32(3);
                        }
                        else
                            ret.SubVersion = 0;
                        if (dr.FieldCount > 4)
                        {
                            if (!dr.IsDBNull(4))
                                ret.DataSuccess = dr.GetBoolean(4);
                        }
                        else
                            ret.DataSuccess = true;
                    }
                }
                finally
                {
                    dr.Close();
                }
            }

            return ret;
        }

        /// <summary>
        /// The caller sets this before RunInstall or an upgrade to get the per-object Yes/No prompt
        /// in InstallDBObjects.
        /// </summary>
        public bool CanContinueOnExistingObject
        {
            get { return _canContinueOnExistingObject; }
            set { _canContinueOnExistingObject = value; }
        }

        /// <summary>
        /// Returns the folder above the executable's folder, as a path ending in '..'. Relative
        /// install, config, skin and module paths are resolved against it.
        /// </summary>
        public static string GetRoot()
        {
            return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "..");
        }

        /// <summary>
        /// Reads the MajorVersion and MinorVersion attributes of the ACTUALVERSION element in
        /// InstallDir\VersionInfo.xml and stores them through UpdateVersionInfo, without a sub
        /// version. A missing file, node or attribute throws.
        /// </summary>
        private void UpdateVersion(string InstallDir)
        {
            XmlDocument doc = new XmlDocument();            
            string file = Path.Combine(InstallDir, "VersionInfo.xml");
            doc.Load(file);
            
            XmlNode node = doc.DocumentElement.SelectSingleNode("ACTUALVERSION");
            XmlNode attr = node.Attributes.GetNamedItem("MajorVersion");
            int MajorVersion = Convert.ToInt32(attr.Value);
            attr = node.Attributes.GetNamedItem("MinorVersion");
            int MinorVersion = Convert.ToInt32(attr.Value);
            SqlParameter[] spPars = new SqlParameter[2];
            spPars[0] = new SqlParameter("@MajorVersion", MajorVersion);
            spPars[1] = new SqlParameter("@MinorVersion", MinorVersion);            
            _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "UpdateVersionInfo", spPars);
        }

        /// <summary>
        /// Stores the three version numbers through UpdateVersionInfo. DataSuccess isn't passed as
        /// a parameter; the bitDataSucces flag is set by the UPDATE statements in the import
        /// methods.
        /// </summary>
        private void UpdateVersion(VersionInfo VersionInfo)
        {                 
            SqlParameter[] spPars = new SqlParameter[3];
            spPars[0] = new SqlParameter("@MajorVersion", VersionInfo.MajorVersion);
            spPars[1] = new SqlParameter("@MinorVersion", VersionInfo.MinorVersion);
            spPars[2] = new SqlParameter("@SubVersion", VersionInfo.SubVersion);
            _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "UpdateVersionInfo", spPars);
        }

        /// <summary>
        /// Runs every upgrade script newer than the stored version, reloads the start data and
        /// stamps the new version in one transaction. Then it imports the upgrade data and
        /// registers modules through UpgradeData. The progress maximum starts at OTHER_ACTIONS and
        /// grows by the line count of the chosen scripts.
        /// </summary>
        public void Upgrade(string UserName, string Password, int MajorVersion, int MinorVersion, int SubVersion)
        {
            int maxcount = OTHER_ACTIONS;
            int progress = 0;

            this.InstallDir = Path.Combine(GetRoot(), this._UserData.InstallDBDir);            
            // The stored version is read before the transaction starts. It decides which upgradedb
            // scripts count as new.
            VersionInfo ver = GetDBVersion();
            _BusinessCore.DBEngineMod.BeginTransaction();
            try
            {
                UpgradeDbObjects(this.InstallDir, MajorVersion, MinorVersion, SubVersion, ref maxcount, ref progress, ver);                
                // Server is false here, so global restrictions are loaded with the other designer
                // data.
                progress = InstallStartData(maxcount, progress, false);

                VersionInfo newverinfo;
                newverinfo = new VersionInfo();
                newverinfo.MajorVersion = MajorVersion;
                newverinfo.MinorVersion = MinorVersion;                
                newverinfo.SubVersion = SubVersion;

                this.UpdateVersion(newverinfo);
               
                // The schema and version are committed before UpgradeData runs. The data import
                // then reloads the start data once more and works against the new version stamp.
                _BusinessCore.DBEngineMod.CommitTransaction();

                this.UpgradeData(UserName, Password, this.InstallDir);

            }
            catch (Exception exc)
            {
                _BusinessCore.DBEngineMod.RollbackTransaction();
                throw exc;                
            }
            

        }

        public void UpgradeData(string UserName, string Password)
        {
            // Resolves InstallDir from the configured folder and runs only the data half of an
            // upgrade, with no scripts and no version change.
            this.InstallDir = Path.Combine(GetRoot(), this._UserData.InstallDBDir);
            this.UpgradeData(UserName, Password, this.InstallDir);
        }

        public void SpecialUpgradeDb()
        {
            // Runs InstallDir\sql_upgrade.sql in its own transaction if the file exists, then
            // deletes it. A failed script throws before the delete and leaves the file in place. A
            // failed delete is ignored, so the file would run again on the next call.
            this.InstallDir = Path.Combine(GetRoot(), this._UserData.InstallDBDir);
            string file = Path.Combine(InstallDir, "sql_upgrade.sql");
            if (File.Exists(file))
            {
                this.UpgradeDbObjects(file);
                try
                {
                    File.Delete(file);
                }
                catch (Exception)
                {                    
                }
            }
        }

        public void SpecialUpgradeData(string UserName, string Password)
        {
            // Imports the SPECIALUPGRADE set from the SpecialData folder under GetRoot. It logs in
            // first and uploads files afterwards.
            this.InstallDir = Path.Combine(GetRoot(), this._UserData.InstallDBDir);
            this.InstallSpecialData(UserName, Password, "SPECIALUPGRADE", true, false, true);
        }

        public void UpgradeData(string UserName, string Password, string InstallDir)
        {
            // Reloads the start data, imports the UPGRADE set with login and file upload, then
            // registers modules. The InstallDir given here replaces the field for all three steps.
            // maxcount and progress only feed InstallStartData's progress events.
            int maxcount = OTHER_ACTIONS;
            int progress = 0;

            this.InstallDir = InstallDir;
            progress = InstallStartData(maxcount, progress, false);
            this.InstallOtherData(UserName, Password, "UPGRADE");
            // The web shop's modules of modules.txt, as RunInstall registers them.
            this.RegisterModules(ModulesDir, InstallDir);
        }

        public void UpgradeServerData(string UserName, string Password, string InstallDir)
        {
            // Server-side variant. It creates _UserData if the instance has none, points
            // InstallDBDir at the given folder, loads start data without global restrictions, and
            // imports the UPGRADESERVER set without login or file upload.
            int maxcount = OTHER_ACTIONS;
            int progress = 0;

            this.InstallDir = InstallDir;
            if (_UserData == null)
            {
                ConfigTable _configTable = new ConfigTable();
                _UserData = new UserData(_configTable);
            }
            // InstallOtherServerData combines this with GetRoot. An absolute InstallDir stays as
            // it is, because Path.Combine returns a rooted second argument unchanged.
            _UserData.InstallDBDir = InstallDir;            
            progress = InstallStartData(maxcount, progress, true);
            this.InstallOtherServerData(UserName, Password, "UPGRADESERVER", true, true);
        }

        
        private void UpgradeDbObjects(string FileName)
        {
            
            // Runs one script file in its own transaction, with progress running from 0 to the
            // file's line count. InstallDBObjects finds the transaction already active and leaves
            // the commit to this method.
            SortedList allobjects = new SortedList();

            string[] objs = File.ReadAllLines(FileName);            
            int maxCount = objs.Length;

            _BusinessCore.DBEngineMod.BeginTransaction();
            try
            {                   
                InstallDBObjects(objs, maxCount, 0);
                _BusinessCore.DBEngineMod.CommitTransaction();
            }
            catch (Exception exc)
            {
                _BusinessCore.DBEngineMod.RollbackTransaction();                
                throw exc;
            }
        }

        private void UpgradeDbObjects(string InstallDir, int MajorVersion, int MinorVersion, int SubVersion, ref int maxCount, ref int Value, VersionInfo vDB)
        {
            // Collects the upgradedb*.sql files whose name carries a version above the database's,
            // sorts them by version, and runs them in that order in one transaction. Value and
            // maxCount are ref, so the caller's progress continues from where these scripts end.
            string[] files = Directory.GetFiles(InstallDir, "upgradedb*.sql");

            VersionInfo ver;
            SortedList allobjects = new SortedList();
            int ordernum;
            foreach(string fullname in files)
            {
                if (this.GetVersionFromFile(fullname, out ver))
                {
                    // OLDDB here means the file's version is above the stored one. With the
                    // database at 2.5.10, upgradedb2_5_13.sql runs and upgradedb2_5_10.sql is
                    // skipped. Files whose name can't be parsed are skipped too.
                    if (CompareVersion(ver, vDB) == EnumVersionStatus.OLDDB)
                    {
                        // Builds a sortable key from the version, for example 2.5.13 gives
                        // 2005013. SortedList compares these keys as integers, so the order is
                        // numeric. A minor or sub
                        // part of 1000 or more would carry into the next part. Two files with the
                        // same version give the same key, and Add then throws.
                        ordernum = ver.MajorVersion * 1000000 + ver.MinorVersion * 1000 + ver.SubVersion;
                        allobjects.Add(ordernum, fullname);
                    }
                }
            }
            string[] objs;
            // Every chosen file is read once to add its lines to the progress maximum before
            // anything runs, then read again to execute.
            for(int i = 0;i < allobjects.Count;i++)
            {              
                objs = System.IO.File.ReadAllLines((string)allobjects.GetByIndex(i));
                maxCount += objs.Length;
            }

            this._BusinessCore.DBEngineMod.BeginTransaction();
            try
            {
                for (int i = 0; i < allobjects.Count; i++)
                {
                    objs = System.IO.File.ReadAllLines((string)allobjects.GetByIndex(i));
                    // Each file's batches continue the shared Value counter, so progress keeps
                    // climbing across files.
                    Value = this.InstallDBObjects(objs , maxCount, Value);
                }
                this._BusinessCore.DBEngineMod.CommitTransaction();
            }
            catch (Exception exc)
            {
                this._BusinessCore.DBEngineMod.RollbackTransaction();
                throw exc;
            }

        }

        private bool GetVersionFromFile(string FileName, out VersionInfo version)
        {
            // Parses the version from a file name. upgradedb2_5_13.sql loses its extension and the
            // upgradedb prefix, leaving 2_5_13, which splits into 2, 5 and 13. It returns true
            // only for exactly three parts that all parse as integers; upgradedb2_5_x.sql fails on
            // the third part.
            bool ret = false;
            version = new VersionInfo();
            string name = Path.GetFileNameWithoutExtension(FileName);
            name = name.Substring(SQL_UPGRADEDB.Length);
            Char[] sep = new Char[] { '_' };
            // RemoveEmptyEntries lets a leading or doubled underscore through, so
            // upgradedb_2_5_13.sql also reads as 2.5.13.
            string[] parts = name.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 3)
            {
                int number;
                for(int i = 0;i < parts.Length;i++)
                {
                    if(int.TryParse(parts[i], out number))
                    {
                        switch(i)
                        {
                            case 0:
                                version.MajorVersion = number;   
                                break;
                            case 1:
                                version.MinorVersion = number;
                                break;
                            case 2:
                                version.SubVersion = number;
                                // Success is set only at the third part, so a non-numeric earlier
                                // part leaves the loop with false.
                                ret = true;
                                break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            return ret;            
        }

        public void RunInstall(string UserName, string Password, int MajorVersion, int MinorVersion, int SubVersion)
        {
            // Full install into a clean database. In one transaction it runs objectsdb.sql and
            // fulltextdb.sql, loads start and basic app data, and stamps the version. Outside that
            // transaction it imports the INSTALL and INSTALLOTHER data sets and registers modules.
            // The progress maximum is both scripts' line counts plus OTHER_ACTIONS.
            int maxcount;
            
            VersionInfo ver;
            ver = new VersionInfo();
            ver.MajorVersion = MajorVersion;
            ver.MinorVersion = MinorVersion;
            ver.SubVersion = SubVersion;

            this.InstallDir = Path.Combine(GetRoot(), this._UserData.InstallDBDir);
            // Both scripts are read before the transaction starts, so a missing file fails before
            // any object is created.
            string[] objs = File.ReadAllLines(Path.Combine(InstallDir, SQL_OBJECTSDB));
            string[] fulltext = File.ReadAllLines(Path.Combine(InstallDir, SQL_FULLTEXTDB));
            int Value = 0;
            
            maxcount = objs.Length + fulltext.Length + OTHER_ACTIONS;
            if (this.OnProgressInstall != null)
                OnProgressInstall(Value, maxcount, INSTALLOBJECTS);
            _BusinessCore.DBEngineMod.BeginTransaction();
            try
            {
                // Afterwards Value equals the objects script's line count, because
                // InstallDBObjects starts at 0 and adds one per line.
                Value = this.InstallDBObjects(objs, maxcount);
                // Dropping the references to the line arrays lets them be garbage-collected before
                // the longer data steps.
                objs = null;
                Value = CreateFullTextObjects(fulltext, maxcount, Value);
                fulltext = null;

                Value = this.InstallStartData(maxcount, Value, false);

                // (bulk)insert do default AD nest
                // pro inicializaci moznosti nastavovat restrikce
                this.InsertBasicAppData();
                Value++;

                if (this.OnProgressInstall != null)
                    OnProgressInstall(Value, maxcount, INSTALLOBJECTS);
                // The version is stored inside the transaction, so it is rolled back together with
                // the objects on failure.
                this.UpdateVersion(ver);
                _BusinessCore.DBEngineMod.CommitTransaction();
            }
            catch (Exception exc)
            {
                _BusinessCore.DBEngineMod.RollbackTransaction();
                // InstallDBObjects wraps its failures in an exception that carries the batch text.
                // Here the inner, original exception is rethrown whenever there is one.
                if (exc.InnerException != null)
                    throw exc.InnerException;
                else
                    throw exc;
            }
            Value++;
            if (this.OnProgressInstall != null)
                OnProgressInstall(Value, maxcount , INSTALLOBJECTS);
            // INSTALL logs in and runs in BuiltIn mode with file upload. INSTALLOTHER reuses that
            // login (Connected true) with BuiltIn false, and it still uploads files because the
            // five-argument overload passes WithPictures true.
            this.InstallOtherData(UserName, Password, "INSTALL");
            this.InstallOtherData(UserName, Password, "INSTALLOTHER", false, true);
            // The web shop's modules of modules.txt, so that the shop finds its tags and actions.
            this.RegisterModules(ModulesDir, InstallDir);
            // DataSuccess is set on the local copy before this second call. See UpdateVersion for
            // which fields reach the database.
            ver.DataSuccess = true;
            this.UpdateVersion(ver);
        }

        private int InstallStartData(int maxCount, int Value, bool Server)
        {
            // Loads the fixed lookup data from XML files in InstallDir, each through its own
            // stored procedure in a fixed order, with progress raised after each. Value grows by
            // 12: object types, ten InsertData files and the designer data. Server is passed on so
            // that InsertDesignerData can leave out global restrictions.
            this.FillISObjectTypes();
            Value++;
            if (this.OnProgressInstall != null)
                OnProgressInstall(Value, maxCount, INSTALLOBJECTS);


            string sql = "spInstallImageIdentifier";
            // Each of these steps sends a whole XML file as @xmltext to the named procedure
            // through InsertData. A missing or malformed file throws and stops the remaining
            // steps.
            this.InsertData(sql, "LAY_ImageIdentifier.xml");
            Value++;

            if (this.OnProgressInstall != null)
                OnProgressInstall(Value, maxCount, INSTALLOBJECTS);


            sql = "spInstallTemplateUsageType";
            this.InsertData(sql, "LAY_TemplateUsageType.xml");
            Value++;

            if (this.OnProgressInstall != null)
                OnProgressInstall(Value, maxCount, INSTALLOBJECTS);


            sql = "spInstallPriceCalculationLevel";
            this.InsertData(sql, "PriceCalculationLevel.xml");
            Value++;

            if (this.OnProgressInstall != null)
                OnProgressInstall(Value, maxCount, INSTALLOBJECTS);


            sql = "spInstallDiscountType";
            this.InsertData(sql, "DiscountType.xml");
            Value++;

            if (this.OnProgressInstall != null)
                OnProgressInstall(Value, maxCount, INSTALLOBJECTS);


            sql = "spInstallStat_Config";
            this.InsertData(sql, "STAT_Config.xml");
            Value++;

            if (this.OnProgressInstall != null)
                OnProgressInstall(Value, maxCount, INSTALLOBJECTS);


            sql = "spInstallSTAT_Views";
            this.InsertData(sql, "STAT_Views.xml");
            Value++;

            if (this.OnProgressInstall != null)
                OnProgressInstall(Value, maxCount, INSTALLOBJECTS);


            sql = "spInstallSTAT_Reports";
            this.InsertData(sql, "STAT_Reports.xml");
            Value++;

            if (this.OnProgressInstall != null)
                OnProgressInstall(Value, maxCount, INSTALLOBJECTS);


            sql = "spInstallSTAT_SearchEngines";
            this.InsertData(sql, "STAT_SearchEngines.xml");
            Value++;

            if (this.OnProgressInstall != null)
                OnProgressInstall(Value, maxCount, INSTALLOBJECTS);


            sql = "spInstallSTAT_View_Report";
            this.InsertData(sql, "STAT_View_Report.xml");
            Value++;

            if (this.OnProgressInstall != null)
                OnProgressInstall(Value, maxCount, INSTALLOBJECTS);

            sql = "spInstallSTAT_View_Report_Options";
            this.InsertData(sql, "STAT_View_Report_Options.xml");
            Value++;

            if (this.OnProgressInstall != null)
                OnProgressInstall(Value, maxCount, INSTALLOBJECTS);


            if (this.OnProgressInstall != null)
                OnProgressInstall(Value, maxCount, INSTALLOBJECTS);
            // Loads the designer grids and filters, plus global restrictions unless Server is
            // true.
            this.InsertDesignerData(Server);
            Value++;
            if (this.OnProgressInstall != null)
                OnProgressInstall(Value, maxCount, INSTALLOBJECTS);

            return Value;
        }

        public void RunInstallSkin(string UserName, string Password, string Directory)
        {
            // Imports a skin from the folder named by Directory, resolved against GetRoot; see
            // InstallSkinData.
            this.InstallSkinData(UserName, Password, Directory);
        }

        private void LoginToCore(string User, string Password)
        {
            // Logs the user in and sets the session's nest to the nest named 'Server'. The import
            // methods call this whenever Connected is false.
            Session ses = _BusinessCore.Login(User, Password);
            Nest nest = _BusinessCore.GetNest("Server");
            ses.UserNest = nest;
        }

        public void InstallTemplates(string configpath, string installdir)
        {
            // Imports the TEMPLATES set from installdir without logging in. It builds a fresh
            // _UserData and reads exchange_cfg.xml from configpath, so it also works on an
            // instance made with the second constructor.
            string config = "TEMPLATES";
            _ConfigExchangeFile = Path.Combine(configpath, "exchange_cfg.xml");
            _UserData = new UserData(new ConfigTable());
            _UserData.InstallDBDir = installdir;
            this.InstallDir = installdir;
            InstallOtherData(string.Empty, string.Empty, config, true, true, true);

        }

        private void InstallOtherData(string UserName, string Password, string config)
        {
            // Shorthand for a BuiltIn import that logs in and uploads files.
            InstallOtherData(UserName, Password, config, true, false);
        }

        private void InstallOtherServerData(string UserName, string Password, string config, bool BuiltIn, bool Connected)
        {
            // Imports one exchange set without file upload and writes the protocol to protocol.xml
            // in the folder above InstallDBDir. Any finish state other than ABORT or CANCELLED
            // goes on to the error check. With no error rows, the 'DB' row of App_Version gets
            // bitDataSucces = 1.
            if (!Connected)
                LoginToCore(UserName, Password);
            this._UserData.LocalInDir = Path.Combine(GetRoot(), this._UserData.InstallDBDir);
            this._UserData.LocalFilesInDir = Path.Combine(this._UserData.LocalInDir, "FILES");
            this._UserData.BuiltMode = BuiltIn;
            this._UserData.WithPictures = false;
            ProtocolWriter _ProtocolWriter = new ProtocolWriter(System.IO.Path.Combine(_UserData.InstallDBDir, "..\\protocol.xml"));
            try
            {
                // A rooted _ConfigExchangeFile, as ReadConfig always leaves it, comes back
                // unchanged from Path.Combine. A relative one is resolved against GetRoot.
                string expfile = Path.Combine(GetRoot(), _ConfigExchangeFile);
                ExchangeConfig _ExchangeConfig = new ExchangeConfig(expfile, config);
                ImportErrorTable importerror = new ImportErrorTable(_BusinessCore, _UserData.ExchangerID);
                // The error table is created for this import, keyed by ExchangerID, and read back
                // after the action to decide whether it succeeded.
                importerror.Create();

                LocalImportAction localimport = new LocalImportAction(_UserData, _ExchangeConfig, _BusinessCore, importerror);
                localimport.OnInitAction += new BaseExchangeAction.InitAction(action_OnInitAction);
                localimport.OnNext += new BaseExchangeAction.NextSubAction(action_OnNext);
                localimport.OnFinishAction += new BaseExchangeAction.FinishAction(action_OnFinishAction);

                _ProtocolWriter.AddActionElement(localimport.GetType().Name);
                localimport.RunAction();
                // ABORT rethrows the action's own error here. The other import methods wrap it in
                // EInstallDataError instead.
                switch (localimport.FinishState)
                {
                    case EnumFinishState.ABORT:
                        _ProtocolWriter.WriteException(localimport.Error);
                        throw localimport.Error;

                    case EnumFinishState.CANCELLED:
                        throw new EInstallDataError("Cancelled");

                    case EnumFinishState.SKIPPED:
                    default:
                        {
                            // Error rows from the import go to the protocol first. Any row fails
                            // with 'WithErrors' before the success flag is written.
                            _UserData.ErrorTable = importerror.ReadErrors();
                            WriteErrorTable(_UserData.ErrorTable, _ProtocolWriter);                            
                                if (_UserData.ErrorTable.Rows.Count > 0)
                                    throw new EInstallDataError("WithErrors");


                            string sql = "Update App_Version SET " +
                                             " bitDataSucces = 1" +
                                             " WHERE strKEY ='DB'";
                            this._BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, sql);
                            _ProtocolWriter.EndActionElement();
                            importerror.Destroy();
                        }
                        break;
                }
            }
            finally
            {
                // Closes the protocol writer on every path, including the throws above.
                _ProtocolWriter.Close();
            }
        }

        private void InstallOtherData(string UserName, string Password, string config, bool BuiltIn, bool Connected)
        {
            // Shorthand that turns file upload on.
            this.InstallOtherData(UserName, Password, config, BuiltIn, Connected, true);
        }

        private void InstallSpecialData(string UserName, string Password, string config, bool BuiltIn, bool Connected, bool WithPictures)
        {            
            // Works like InstallOtherData but reads from the SpecialData folder under GetRoot and
            // never sets bitDataSucces. _UserData.WithPictures isn't changed here; the
            // WithPictures argument only decides whether UploadDBFilesAction runs.
            if (!Connected)
                LoginToCore(UserName, Password);

            this._UserData.LocalInDir = Path.Combine(GetRoot(), "SpecialData");
            this._UserData.LocalFilesInDir = Path.Combine(this._UserData.LocalInDir, "FILES");
            this._UserData.BuiltMode = BuiltIn;
            ProtocolWriter _ProtocolWriter = new ProtocolWriter(System.IO.Path.Combine(Application.LocalUserAppDataPath, "protocol.xml"));
            try
            {
                string expfile = Path.Combine(GetRoot(), _ConfigExchangeFile);
                ExchangeConfig _ExchangeConfig = new ExchangeConfig(expfile, config);
                ImportErrorTable importerror = new ImportErrorTable(_BusinessCore, _UserData.ExchangerID);
                importerror.Create();

                LocalImportAction localimport = new LocalImportAction(_UserData, _ExchangeConfig, _BusinessCore, importerror);
                localimport.OnInitAction += new BaseExchangeAction.InitAction(action_OnInitAction);
                localimport.OnNext += new BaseExchangeAction.NextSubAction(action_OnNext);
                localimport.OnFinishAction += new BaseExchangeAction.FinishAction(action_OnFinishAction);

                _ProtocolWriter.AddActionElement(localimport.GetType().Name);
                localimport.RunAction();
                switch (localimport.FinishState)
                {
                    case EnumFinishState.ABORT:
                        _ProtocolWriter.WriteException(localimport.Error);
                        throw new EInstallDataError(localimport.Error, "Aborted");

                    case EnumFinishState.CANCELLED:
                        throw new EInstallDataError("Cancelled");
                    case EnumFinishState.SKIPPED:
                    default:
                        {
                            _UserData.ErrorTable = importerror.ReadErrors();
                            WriteErrorTable(_UserData.ErrorTable, _ProtocolWriter);
                            // Any error row stops the method here, before the upload starts.
                            if (_UserData.ErrorTable.Rows.Count > 0)
                                throw new EInstallDataError("WithErrors");



                            _ProtocolWriter.EndActionElement();
                            if (WithPictures)
                            {
                                UploadDBFilesAction upload = new UploadDBFilesAction(_UserData, _BusinessCore, _ExchangeConfig);
                                upload.DeleteUnreferencedFiles = false;
                                upload.OnInitAction += new BaseExchangeAction.InitAction(action_OnInitAction);
                                upload.OnNext += new BaseExchangeAction.NextSubAction(action_OnNext);
                                upload.OnFinishAction += new BaseExchangeAction.FinishAction(action_OnFinishAction);
                                _ProtocolWriter.AddActionElement(upload.GetType().Name);
                                upload.RunAction();
                                switch (upload.FinishState)
                                {
                                    case EnumFinishState.ABORT:
                                        _ProtocolWriter.WriteException(upload.Error);
                                        throw new EInstallDataError(upload.Error, "Aborted");

                                    case EnumFinishState.CANCELLED:
                                        throw new EInstallDataError("Cancelled");

                                    case EnumFinishState.WITHERRORS:
                                        _UserData.ErrorTable = importerror.ReadErrors();
                                        WriteErrorTable(_UserData.ErrorTable, _ProtocolWriter);
                                        throw new EInstallDataError("WithErrors");
                                    case EnumFinishState.SUCCESS:
                                        break;
                                }
                                _ProtocolWriter.EndActionElement();
                            }
                            importerror.Destroy();
                        }
                        break;
                }
            }
            finally
            {
                _ProtocolWriter.Close();
            }

        }

        private void InstallOtherData(string UserName, string Password, string config, bool BuiltIn, bool Connected, bool WithPictures)
        {
            // Logs in unless Connected, points the import at InstallDBDir under GetRoot with its
            // FILES subfolder, runs LocalImportAction for the given set, and then optionally
            // UploadDBFilesAction. Progress from both actions reaches OnProgressInstall through
            // the action_ handlers. bitDataSucces is set only after an upload that ends in
            // SUCCESS, so with WithPictures false the flag is left as it was.
            if (!Connected)
                LoginToCore(UserName, Password);
           
            this._UserData.LocalInDir = Path.Combine(GetRoot(), _UserData.InstallDBDir);
            this._UserData.LocalFilesInDir = Path.Combine(this._UserData.LocalInDir, "FILES");
            this._UserData.BuiltMode = BuiltIn;
            ProtocolWriter _ProtocolWriter = new ProtocolWriter(System.IO.Path.Combine(Application.LocalUserAppDataPath, "protocol.xml"));
            try
            {
                string expfile = Path.Combine(GetRoot(), _ConfigExchangeFile);
                ExchangeConfig _ExchangeConfig = new ExchangeConfig(expfile, config);
                ImportErrorTable importerror = new ImportErrorTable(_BusinessCore, _UserData.ExchangerID);
                importerror.Create();

                LocalImportAction localimport = new LocalImportAction(_UserData, _ExchangeConfig, _BusinessCore, importerror);
                localimport.OnInitAction += new BaseExchangeAction.InitAction(action_OnInitAction);
                localimport.OnNext += new BaseExchangeAction.NextSubAction(action_OnNext);
                localimport.OnFinishAction += new BaseExchangeAction.FinishAction(action_OnFinishAction);

                _ProtocolWriter.AddActionElement(localimport.GetType().Name);
                localimport.RunAction();
                switch (localimport.FinishState)
                {
                    case EnumFinishState.ABORT:
                        _ProtocolWriter.WriteException(localimport.Error);
                        throw new EInstallDataError(localimport.Error, "Aborted");

                    case EnumFinishState.CANCELLED:
                        throw new EInstallDataError("Cancelled");
                    case EnumFinishState.SKIPPED:
                    default:
                        {
                            _UserData.ErrorTable = importerror.ReadErrors();
                            WriteErrorTable(_UserData.ErrorTable, _ProtocolWriter);
                            // Any error row from the import stops the method with 'WithErrors',
                            // before the upload starts.
                            if (_UserData.ErrorTable.Rows.Count > 0)
                                throw new EInstallDataError("WithErrors");

                            
                            
                            _ProtocolWriter.EndActionElement();
                            if (WithPictures)
                            {
                                UploadDBFilesAction upload = new UploadDBFilesAction(_UserData, _BusinessCore, _ExchangeConfig);
                                upload.DeleteUnreferencedFiles = false;
                                upload.OnInitAction += new BaseExchangeAction.InitAction(action_OnInitAction);
                                upload.OnNext += new BaseExchangeAction.NextSubAction(action_OnNext);
                                upload.OnFinishAction += new BaseExchangeAction.FinishAction(action_OnFinishAction);
                                _ProtocolWriter.AddActionElement(upload.GetType().Name);
                                upload.RunAction();
                                // ABORT wraps the upload error, while CANCELLED and WITHERRORS
                                // throw after WITHERRORS has written the import's error rows.
                                // SUCCESS marks the data as complete. Any other state just ends
                                // the protocol element.
                                switch (upload.FinishState)
                                {
                                    case EnumFinishState.ABORT:
                                        _ProtocolWriter.WriteException(upload.Error);
                                        throw new EInstallDataError(upload.Error, "Aborted");

                                    case EnumFinishState.CANCELLED:
                                        throw new EInstallDataError("Cancelled");

                                    case EnumFinishState.WITHERRORS:
                                        _UserData.ErrorTable = importerror.ReadErrors();
                                        WriteErrorTable(_UserData.ErrorTable, _ProtocolWriter);
                                        throw new EInstallDataError("WithErrors");
                                    case EnumFinishState.SUCCESS:
                                        {
                                            string sql = "Update App_Version SET " +
                                                            " bitDataSucces = 1" +
                                                            " WHERE strKEY ='DB'";
                                            this._BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, sql);
                                        }
                                        break;
                                }
                                _ProtocolWriter.EndActionElement();
                            }
                            
                            importerror.Destroy();
                        }
                        break;
                }
            }
            finally
            {
                _ProtocolWriter.Close();
            }
        }

        private void InstallSkinData(string UserName, string Password, string SkinData)
        {
            // Imports the INSTALLSKIN set from the SkinData folder under GetRoot, taking files
            // from its FILES\FILES subfolder, and then uploads files. Unlike the other import
            // methods, it also fails directly on an import that ends WITHERRORS. It doesn't write
            // ABORT errors to the protocol, and it doesn't touch bitDataSucces.
            LoginToCore(UserName, Password);
            _UserData.LocalInDir = Path.Combine(GetRoot(), SkinData);
            _UserData.LocalFilesInDir = Path.Combine(_UserData.LocalInDir, @"FILES\FILES");
            ProtocolWriter _ProtocolWriter = new ProtocolWriter(System.IO.Path.Combine(Application.LocalUserAppDataPath, "protocol.xml"));
            try
            {
                string expfile = Path.Combine(GetRoot(), _ConfigExchangeFile);
                ExchangeConfig _ExchangeConfig = new ExchangeConfig(expfile, "INSTALLSKIN");
                ImportErrorTable importerror = new ImportErrorTable(_BusinessCore, _UserData.ExchangerID);
                importerror.Create();

                LocalImportAction localimport = new LocalImportAction(_UserData, _ExchangeConfig, _BusinessCore, importerror);
                localimport.OnInitAction += new BaseExchangeAction.InitAction(action_OnInitAction);
                localimport.OnNext += new BaseExchangeAction.NextSubAction(action_OnNext);
                localimport.OnFinishAction += new BaseExchangeAction.FinishAction(action_OnFinishAction);

                _ProtocolWriter.AddActionElement(localimport.GetType().Name);
                localimport.RunAction();
                switch (localimport.FinishState)
                {
                    case EnumFinishState.ABORT:
                        throw new EInstallDataError(localimport.Error, "Aborted");
                    case EnumFinishState.CANCELLED:
                        throw new EInstallDataError("Cancelled");
                    case EnumFinishState.WITHERRORS:
                        _UserData.ErrorTable = importerror.ReadErrors();
                        WriteErrorTable(_UserData.ErrorTable, _ProtocolWriter);
                        throw new EInstallDataError("WithErrors");
                    default:
                        {
                            _UserData.ErrorTable = importerror.ReadErrors();
                            WriteErrorTable(_UserData.ErrorTable, _ProtocolWriter);
                            if (_UserData.ErrorTable.Rows.Count > 0)
                                throw new EInstallDataError("WithErrors");
                            _ProtocolWriter.EndActionElement();
                            UploadDBFilesAction upload = new UploadDBFilesAction(_UserData, _BusinessCore, _ExchangeConfig);
                            upload.DeleteUnreferencedFiles = false;
                            upload.OnInitAction += new BaseExchangeAction.InitAction(action_OnInitAction);
                            upload.OnNext += new BaseExchangeAction.NextSubAction(action_OnNext);
                            upload.OnFinishAction += new BaseExchangeAction.FinishAction(action_OnFinishAction);
                            _ProtocolWriter.AddActionElement(upload.GetType().Name);
                            upload.RunAction();
                            switch (upload.FinishState)
                            {
                                case EnumFinishState.ABORT:
                                    throw new EInstallDataError(upload.Error, "Aborted");

                                case EnumFinishState.CANCELLED:
                                    throw new EInstallDataError("Cancelled");

                                case EnumFinishState.WITHERRORS:
                                    _UserData.ErrorTable = importerror.ReadErrors();
                                    WriteErrorTable(_UserData.ErrorTable, _ProtocolWriter);
                                    throw new EInstallDataError("WithErrors");
                                default:
                                    importerror.Destroy();
                                    // Returns straight from the switch after an upload that didn't
                                    // fail. The finally block still closes the protocol.
                                    return;
                            }
                        }

                }
            }
            finally
            {
                _ProtocolWriter.Close();
            }
        }

        private void WriteErrorTable(DataTable errorTable, ProtocolWriter _ProtocolWriter)
        {
            // Writes one ITEM per error row inside an INVALIDITEMS element, with each non-null
            // cell as a node named after its column. DBNull cells aren't null, so they are written
            // as empty text. With a null or empty table nothing is written, but the writer is
            // still flushed.
            if ((errorTable != null) && (errorTable.Rows.Count > 0))
            {
                _ProtocolWriter.Writer.WriteStartElement("INVALIDITEMS");
                for (int idx = 0; idx < errorTable.Rows.Count; ++idx)
                {
                    _ProtocolWriter.Writer.WriteStartElement("ITEM");
                    for (int j = 0; j < errorTable.Columns.Count; j++)
                    {
                        if (errorTable.Rows[idx][j] != null)
                            _ProtocolWriter.WriteSingleNode(errorTable.Columns[j].ColumnName, errorTable.Rows[idx][j].ToString());
                    }
                    _ProtocolWriter.Writer.WriteEndElement();//ITEM
                }
                _ProtocolWriter.Writer.WriteEndElement();//INVALIDITEMS
            }
            _ProtocolWriter.Flush();
        }


        public void action_OnFinishAction(BaseExchangeAction sender)
        {
            // Reports an action's end as full progress, Count out of Count.
            if (this.OnProgressInstall != null)
                this.OnProgressInstall(sender.Count, sender.Count, WRITEDATA);

        }

        public void action_OnInitAction(BaseExchangeAction sender)
        {
            // Reports an action's start as 0 out of its Count.
            if (this.OnProgressInstall != null)
                this.OnProgressInstall(0, sender.Count, WRITEDATA);
        }

        public void action_OnNext(BaseExchangeAction sender, string ActionName, out bool Cancel, long Count, EnumFinishState previousstate)
        {
            // Reports the action's cursor position. Cancel is always false, so these handlers
            // never stop an action.
            Cancel = false;
            if (this.OnProgressInstall != null)
                this.OnProgressInstall(sender.Cursor, sender.Count, WRITEDATA);
        }


        private void InsertBasicAppData()
        {
            // Runs spInsertBasicAppData without parameters, inside RunInstall's transaction.
            string sql = "spInsertBasicAppData";
            _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, sql);
        }

        private void InsertDesignerData(bool Server)
        {

            // Sends six designer XML files from InstallDir, whole, to their stored procedures in
            // this order: grids, grid columns, filter constraints, filters, filter levels, filter
            // conditions. GlobalRestrictions.xml follows only when Server is false. A missing or
            // malformed file throws from XmlDocument.Load and skips the remaining steps.
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(InstallDir, XML_DSGGRID));

            SqlParameter spPar = new SqlParameter("@xmltext", doc.OuterXml);
            
            string sql = "spInstallDSGGrid";

            _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure,sql, spPar);

            doc = new XmlDocument();
            doc.Load(Path.Combine(InstallDir, XML_DSGGRIDCOLUMN));

            spPar = new SqlParameter("@xmltext", doc.OuterXml);
            sql = "spInstallDSGGrid_Column";
            _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, sql, spPar);

            doc = new XmlDocument();
            doc.Load(Path.Combine(InstallDir, XML_DSGFILTERCONSTRAINT));

            spPar = new SqlParameter("@xmltext", doc.OuterXml);
            sql = "spInstallDSGFiltersConstraints";
            _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, sql, spPar);

            doc = new XmlDocument();
            doc.Load(Path.Combine(InstallDir, XML_DSGFILTERS));

            spPar = new SqlParameter("@xmltext", doc.OuterXml);
            sql = "spInstallDSGFilters";
            _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, sql, spPar);

            doc = new XmlDocument();
            doc.Load(Path.Combine(InstallDir, XML_DSGFILTERSLEVELS));

            spPar = new SqlParameter("@xmltext", doc.OuterXml);
            sql = "spInstallDSGFiltersLevels";
            _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, sql, spPar);

            doc = new XmlDocument();
            doc.Load(Path.Combine(InstallDir, XML_DSGFILTERSCONDITIONS));

            spPar = new SqlParameter("@xmltext", doc.OuterXml);
            sql = "spInstallDSGFiltersConditions";
            _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, sql, spPar);

            if (!Server)
            {
                doc = new XmlDocument();
                doc.Load(Path.Combine(InstallDir, XML_RESTRICTIONS));

                spPar = new SqlParameter("@xmltext", doc.OuterXml);
                sql = "spInstallGlobalRestrictions";
                _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, sql, spPar);
            }
        }

        private void FillISObjectTypes()
        {
            // First step of the start data: loads the object types from isobjecttype.xml.
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(InstallDir, XML_ISOBJECTTYPES));

            SqlParameter spPar = new SqlParameter("@xmltext", doc.OuterXml);
            string sql = "spInstallISObjectType";
            _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, sql, spPar);
        }

        private int CreateFullTextObjects(string[] sqls, int MaxCount, int Value)
        {
            // Runs the full-text script, split into batches at lines that are just GO (any case,
            // surrounding spaces ignored), and raises progress after each batch. Value grows by
            // the line count. Example: lines 'CREATE A', 'GO', 'CREATE B' with Value 5 run 'CREATE
            // A' at position 7, then 'CREATE B' after the loop at position 8, and return 8.
            int position = Value;
            string batch = string.Empty;
            foreach(string line in sqls)
            {
                position++;
                if (line.Trim().ToUpper().CompareTo("GO") == 0)
                {                   
                    this._BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, batch);
                    if (this.OnProgressInstall != null)
                        OnProgressInstall(position, MaxCount, INSTALLOBJECTS);
                    batch = string.Empty;
                }
                else
                    batch = batch + line + "\n";
            }
            if (batch != string.Empty)
            {               
                this._BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, batch);
                if (this.OnProgressInstall != null)
                    OnProgressInstall(position, MaxCount, INSTALLOBJECTS);
            }
            return position;
        }

        private void InsertData(string sql, string file)
        {
            // Loads an XML file from InstallDir and passes its whole markup as @xmltext to the
            // stored procedure named by sql.
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(InstallDir, file));

            SqlParameter spPar = new SqlParameter("@xmltext", doc.OuterXml);
          
            this._BusinessCore.DBEngineMod.ExecuteNonQuery( CommandType.StoredProcedure, sql, spPar);

        }

        private int InstallDBObjects(string[] sqls, int MaxCount)
        {
            // Runs a script with progress counted from 0.
            return this.InstallDBObjects(sqls, MaxCount, 0);
        }

        private int InstallDBObjects(string[] sqls, int MaxCount, int StartValue)
        {
            // Runs a script batch by batch, split at GO lines as in CreateFullTextObjects, and
            // skips batches that are only whitespace. It returns StartValue plus the script's line
            // count.
            int Value = StartValue;
            int poc = 0;
            string batch = string.Empty;            
            
            try
            {
                bool trans = false;
                // Opens a transaction only when none is active. trans records whether this call
                // owns it, so a call inside a caller's transaction leaves the commit to the
                // caller.
                if (!_BusinessCore.DBEngineMod.IsTransactionActive)
                {
                    _BusinessCore.DBEngineMod.BeginTransaction();
                    trans = true;
                }
                foreach (string line in sqls)
                {                    
                    Value++;
                    if (line.Trim().ToUpper().CompareTo("GO") == 0)
                    {
                        if (batch.Trim() != string.Empty)
                        {
                            try
                            {
                                this._BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, batch);
                            }
                            catch (SqlException e)
                            {
                                // With CanContinueOnExistingObject set, a SQL Server 'There is
                                // already an object named' error asks the user. Yes skips this
                                // batch and continues, and No rethrows. The test matches English
                                // message text; any other SQL error rethrows.
                                if (_canContinueOnExistingObject && (e.Message.Contains("There is already an object named")))
                                {

                                    string dbObjname = getObjectName(e.Message);
                                    string question = String.Format("Chyba, objekt '{0}' již v databázi existuje. Pokračovat?", dbObjname);
                                    if (MessageBox.Show(question, "Chyba při vytváření objektu v DB", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                                        throw;
                                }
                                else
                                {
                                    throw;
                                }
                            }
                        }
                        batch = string.Empty;
                        poc++;
                        // Progress is raised only at every tenth GO. With 25 GO lines it is raised
                        // after the 10th and 20th batches, reporting the line count reached at
                        // that point.
                        if ((this.OnProgressInstall != null) && (poc%10 == 0))
                            OnProgressInstall(Value, MaxCount, INSTALLOBJECTS);
                    }
                    else
                        batch = batch + line + "\n";
                }
                // A last batch without a closing GO still runs, with the same existing-object
                // handling.
                if (batch.Trim() != string.Empty)
                {
                    try
                    {
                        this._BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, batch);
                    }
                    catch (SqlException e)
                    {
                        if ((_canContinueOnExistingObject) && (e.Message.Contains("There is already an object named")))
                        {
                            string dbObjname = getObjectName(e.Message);
                            string question = String.Format("Chyba, objekt '{0}' již v databázi existuje. Pokračovat?", dbObjname);
                            if (MessageBox.Show(question, "Chyba při vytváření objektu v DB", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                                throw;
                        }
                        else
                        {
                            throw;
                        }

                    }
                }

                if (trans)
                    this._BusinessCore.DBEngineMod.CommitTransaction();
            }
            catch (Exception exc)
            {
               
                // Rolls back the active transaction, whether this call or its caller began it.
                this._BusinessCore.DBEngineMod.RollbackTransaction();
                // batch holds the text of the batch that failed, which helps locate the statement in
                // the script.
                throw new Exception("dotaz:'" + batch + "'", exc);
            }
            return Value;
        }

        /// <summary>
        /// Ze zpáryvy vyjme název objektu v DB, která už existuje
        /// </summary>
        /// <param name="message">zpráva ve výjimce SQL exception</param>
        /// <returns></returns>
        private string getObjectName(string message)
        {
            // Takes the quoted name after 'object named'. For "There is already an object named
            // 'Orders' in the database." it returns Orders, and without a match it returns an
            // empty string.
            Regex regex = new Regex(@"object named '([^']+)'");
            Match m = regex.Match(message);

            if (m.Groups != null && m.Groups.Count > 1)
                return m.Groups[1].Value;
            else
                return string.Empty;
        }

        private string GetStringRepresentationOfValue(object value)
        {

            // Turns a default value into the text stored as @strDefaultValue. Null gives the text
            // of int.MinValue; strings and 16-, 32- and 64-bit integers give their ToString.
            // Booleans give '1' or '0', and float and double use en-US text, so 1.5 stays '1.5'
            // under any culture. DateTime gives its tick count, and any other type gives an empty
            // string.
            if (value == null)
                return int.MinValue.ToString();
            else if (value.GetType() == typeof(System.String) || value.GetType() == typeof(System.Int16) ||
                     value.GetType() == typeof(System.Int32) || value.GetType() == typeof(System.Int64))
                return value.ToString();
            else if (value.GetType() == typeof(System.Boolean))
                return ((bool)value ? "1" : "0");
            else if (value.GetType() == typeof(System.Single))
                return ((float)value).ToString(new CultureInfo("en-US"));
            else if (value.GetType() == typeof(System.Double))
                return ((double)value).ToString(new CultureInfo("en-US"));
            else if (value.GetType() == typeof(System.DateTime))
                return ((DateTime)value).Ticks.ToString();
            else
                return string.Empty;
        }

        private string GetTypeFullName(object value)
        {
            // Type name stored as @strParamType. Null counts as System.Int32, matching the
            // int.MinValue text that GetStringRepresentationOfValue gives for null.
            string ret = string.Empty;
            if (value != null)
                ret = value.GetType().FullName;
            else
                ret = typeof(int).FullName;
            return ret;
        }

        private bool RegisterModule(string moduleFileName)
        {
            // Loads one plugin DLL, finds its first public non-abstract IInShopModule type, and
            // replaces the module's registration in one transaction. It returns false only when a
            // database step threw and was rolled back. The skipped interface DLL and DLLs without
            // a module type return true with nothing changed. Errors from loading, GetTypes or
            // creating the module object aren't caught.
            bool errorsOccured = true;

            DBEngine db = this._BusinessCore.DBEngineMod;
            // The DLL named InShopModuleInterface.dll, compared case-insensitively, is never
            // registered.
            if (Path.GetFileName(moduleFileName).ToLower().CompareTo("InShopModuleInterface.dll".ToLower()) == 0)
                return errorsOccured;

            Assembly assembly = Assembly.LoadFrom(moduleFileName);
            Type[] types = assembly.GetTypes();
            Type tModule = null;
            bool bInterfaceImplemented = false;

            // na vstupu je DLL soubor pluginu
            // pokusíme se najít typ, implementující modulové rozhraní Quaretix.InShop.Modules.IInShopModule;

            foreach (Type t in types)
            {
                // Types are matched by the interface's full name through GetInterface, and the
                // first match wins. Activator.CreateInstance below needs a public parameterless
                // constructor on it.
                if (t.IsPublic && !t.IsAbstract && t.GetInterface("Quaretix.InShop.Modules.IInShopModule") != null)
                {
                    bInterfaceImplemented = true;
                    tModule = t;
                    break;
                }
            }

            // errorsOccured is still true at this point, so only finding a module type decides
            // this test.
            if (bInterfaceImplemented && errorsOccured && tModule != null)
            {
                IInShopModule module = (IInShopModule)Activator.CreateInstance(tModule);

                db.BeginTransaction();
                try
                {
                    //nejprve provedeu čištění databáze modulů a přidruženích záznamů od předchozího pokusu o registraci                                                                         
                    db.ExecuteNonQuery("SMA_InShopModule_Delete", Path.GetFileName(moduleFileName));

                    //nyní zaregistruji modul jako takový
                    SqlParameter[] moduleInsertParams = new SqlParameter[9];
                    moduleInsertParams[0] = new SqlParameter("@strModuleName", SqlDbType.NVarChar, 255);
                    moduleInsertParams[0].Value = module.GetModuleName();
                    moduleInsertParams[1] = new SqlParameter("@strModuleFileName", SqlDbType.NVarChar, 255);
                    moduleInsertParams[1].Value = Path.GetFileName(moduleFileName);
                    moduleInsertParams[2] = new SqlParameter("@strModuleDescription", SqlDbType.NVarChar, 2048);
                    moduleInsertParams[2].Value = module.GetModuleDescription();
                    moduleInsertParams[3] = new SqlParameter("@intModuleMajorVersion", SqlDbType.Int);
                    moduleInsertParams[3].Value = module.GetMajorVersion();
                    moduleInsertParams[4] = new SqlParameter("@intModuleMinorVersion", SqlDbType.Int);
                    moduleInsertParams[4].Value = module.GetMinorVersion();
                    moduleInsertParams[5] = new SqlParameter("@strAuthor", SqlDbType.NVarChar, 255);
                    moduleInsertParams[5].Value = module.GetAuthor();
                    moduleInsertParams[6] = new SqlParameter("@strCompany", SqlDbType.NVarChar, 255);
                    moduleInsertParams[6].Value = module.GetCompany();
                    moduleInsertParams[7] = new SqlParameter("@strCopyright", SqlDbType.NVarChar, 255);
                    moduleInsertParams[7].Value = module.GetCopyright();
                    moduleInsertParams[8] = new SqlParameter("@strActivationKey", SqlDbType.NVarChar, 255);
                    moduleInsertParams[8].Value = module.GetActivationKey();

                    // The insert's scalar result is the new module ID, which every later row of
                    // this module refers to.
                    int intModuleId = Convert.ToInt32(db.ExecuteScalar(CommandType.StoredProcedure, "SMA_InShopModule_Insert", moduleInsertParams));


                    //jsou registrovány všechny procesory: tag-procesory, event-procesory a action-procesory a všechny ostatní 
                    //entity náležející k danému modulovému plugínu
                    foreach (Type type in types)
                    {
                        // registrace modulových rozhraní

                        // pomocí refexe zjistím, zda uvažovaný typ implementuje :
                        //  - event procesor (Quaretix.InShop.Modules.IInshopEventProcessor)
                        //  - tag procesor (Quaretix.InShop.Modules.IInShopModuleTagProcessor)
                        //  - action procesor (Quaretix.InShop.Modules.IInShopModuleActionProcessor)
                        // Pokud uvažovaný typ implementuje některý z uvedených interface, pak zaregistruji procesor v databázi a případně i jeho přidružené entity

                      
                        if (type.IsPublic && type.IsInterface && type.GetInterface("Quaretix.InShop.Modules.IInshopEventProcessor") != null)
                        {
                            // Only interfaces derived from IInshopEventProcessor pass, because
                            // GetInterface on an interface type searches its base interfaces.
                            // IInshopEventProcessor itself is therefore never registered.
                            if (type.IsInterface && type.GetInterface("Quaretix.InShop.Modules.IInshopEventProcessor") != null)
                            {
                                int intEventProcessorID = Convert.ToInt32(db.ExecuteScalar(CommandType.StoredProcedure, "SMA_InShopModuleEventInterface_Insert", new SqlParameter("@intModuleID", intModuleId), new SqlParameter("@strClassName", type.FullName)));
                            }
                        }

                        // A type that implements both the tag and the action processor interface
                        // is registered, and instantiated, once for each.
                        if (type.IsPublic && !type.IsAbstract)
                        {
                            if (type.GetInterface("Quaretix.InShop.Modules.IInShopModuleTagProcessor") != null)
                            {

                                int intTagProcessorID = Convert.ToInt32(db.ExecuteScalar(CommandType.StoredProcedure, "SMA_InShopModuleTagProcessor_Insert", new SqlParameter("@intModuleID", intModuleId), new SqlParameter("@strClassName", type.FullName)));


                                #region Parametrizace registrace tag-procesoru a všech přidružených prvků (tagy, parametry tagů)

                                // The processor is created to ask for its tags. Any exception
                                // while reading tags or their parameters goes to the catch below
                                // and rolls back the whole module.
                                IInShopModuleTagProcessor tagProcessor = (IInShopModuleTagProcessor)Activator.CreateInstance(type);
                                List<InShopModuleTagInfo> tagInfo = tagProcessor.GetSupportedTags();

                                if (tagInfo != null)
                                {
                                    foreach (InShopModuleTagInfo tag in tagInfo)
                                    {
                                        int intTagID = Convert.ToInt32(db.ExecuteScalar(CommandType.StoredProcedure,
                                                                        "SMA_InShopModuleTag_Insert",
                                                                        new SqlParameter("@intTagProcessorID", intTagProcessorID),
                                                                        new SqlParameter("@strTagName", tag.TagName),
                                                                        new SqlParameter("@strTagDescription", tag.TagDescription == null ? string.Empty : tag.TagDescription),
                                                                        new SqlParameter("@intTagType", (int)tag.TagType),
                                                                        new SqlParameter("@intPrecompilableType", (int)tag.PrecompilableType)));

                                        // Each parameter row stores its type and default as
                                        // produced by GetTypeFullName and
                                        // GetStringRepresentationOfValue; a default of true gives
                                        // System.Boolean and '1'.
                                        foreach (InShopModuleTagInfoParam tagParam in tag.TagParameters)
                                        {
                                            db.ExecuteNonQuery("SMA_InShopModuleTagParameter_Insert",
                                                              new SqlParameter("@intTagID", intTagID),
                                                              new SqlParameter("@strParamName", tagParam.ParamName),
                                                              new SqlParameter("@strParamDescription", tagParam.ParamDescription == null ? string.Empty : tagParam.ParamDescription),
                                                              new SqlParameter("@strParamType", this.GetTypeFullName(tagParam.DefaultValue)),
                                                              new SqlParameter("@strDefaultValue", GetStringRepresentationOfValue(tagParam.DefaultValue)),
                                                              new SqlParameter("@bitRequired", tagParam.Required));
                                        }
                                    }
                                }
                                #endregion

                            }

                            // podobně jako tag-procesor vyřešíme registraci action procesoru
                            if (type.GetInterface("Quaretix.InShop.Modules.IInShopModuleActionProcessor") != null)
                            {

                                // Action processors follow the tag pattern: a processor row, then
                                // each action and its parameters.
                                int intActionProcessorID = Convert.ToInt32(db.ExecuteScalar(CommandType.StoredProcedure, "SMA_InShopModuleActionProcessor_Insert", new SqlParameter("@intModuleID", intModuleId), new SqlParameter("@strClassName", type.FullName)));


                                #region Parametrizace registrace action-procesoru a všech přidružených prvků (accce, parametry akce)

                                IInShopModuleActionProcessor actionProcessor = (IInShopModuleActionProcessor)Activator.CreateInstance(type);
                                List<InShopModuleActionInfo> actionInfo = actionProcessor.GetSupportedActions();

                                if (actionInfo != null)
                                {
                                    foreach (InShopModuleActionInfo action in actionInfo)
                                    {
                                        int intActionID = Convert.ToInt32(db.ExecuteScalar(CommandType.StoredProcedure,
                                                                        "SMA_InShopModuleAction_Insert",
                                                                        new SqlParameter("@intActionProcessorID", intActionProcessorID),
                                                                        new SqlParameter("@strActionName", action.ActionName),
                                                                        new SqlParameter("@strActionDescription", action.ActionDescription)));

                                        foreach (InShopModuleActionInfoParam actionParam in action.ActionParameters)
                                        {
                                            db.ExecuteNonQuery("SMA_InShopModuleActionParameter_Insert",
                                                              new SqlParameter("@intActionID", intActionID),
                                                              new SqlParameter("@strParamName", actionParam.ParamName),
                                                              new SqlParameter("@strParamDescription", actionParam.ParamDescription == null ? string.Empty : actionParam.ParamDescription),
                                                              new SqlParameter("@strParamType", this.GetTypeFullName(actionParam.DefaultValue)),
                                                              new SqlParameter("@strDefaultValue", GetStringRepresentationOfValue(actionParam.DefaultValue)),
                                                              new SqlParameter("@bitRequired", actionParam.Required));
                                        }
                                    }
                                }

                                // Page identifiers are linked to the module ID, not to the action
                                // processor ID.
                                List<InshopModulePageIdentifierInfo> moduleAliases = actionProcessor.GetSupportedPageIdentifiers();

                                if (moduleAliases != null)
                                {
                                    foreach (InshopModulePageIdentifierInfo aliasesInfo in moduleAliases)
                                    {


                                        db.ExecuteNonQuery("SMA_InShopModulePageIdentifier_Insert",
                                                          new SqlParameter("@strPageIdentName", aliasesInfo.PageIdentName),
                                                          new SqlParameter("@intModuleID", intModuleId),
                                                          new SqlParameter("@bitDefault", aliasesInfo.IsDefault),
                                                          new SqlParameter("@strPageIdentDescription", aliasesInfo.PageIdentDescription == null ? string.Empty : aliasesInfo.PageIdentDescription),
                                                          new SqlParameter("@strKeyword", aliasesInfo.Keyword == null ? string.Empty : aliasesInfo.Keyword));
                                    }
                                }

                                #endregion

                                // pomocí refexe zjistím, jaké události uvažovaný akční procesor implementuje
                                // zaregistruju si do databáze všechny rozhraní implementovaná akčním procesorem 
                                Type[] intf = type.GetInterfaces();
                                // Links the action processor by full name to each of its
                                // interfaces that derives from IInshopEventProcessor.
                                foreach (Type t in intf)
                                {
                                    if (t.GetInterface("Quaretix.InShop.Modules.IInshopEventProcessor") != null)
                                    {                                                                                
                                        db.ExecuteNonQuery("SMA_InShopModuleEventProcessor_Insert",
                                                          new SqlParameter("@intIDActionProcessor", intActionProcessorID),
                                                          new SqlParameter("@interface", t.FullName));
                                        
                                    }
                                }
                            }
                        }
                    }

                    db.CommitTransaction();
                }
                catch (Exception)
                {                  
                    db.RollbackTransaction();
                    // A failure rolls back every row of this module, including the delete of the
                    // previous registration. It is reported only through the false result.
                    errorsOccured = false;
                }

                module = null;
            }

            assembly = null;

            return errorsOccured;
        }

        public void RegisterModules(string ModuleDir, string InstallDir)
        {
            // Registers each file named in InstallDir\modules.txt, one name per line, resolved
            // against ModuleDir, and sets the InstallDir field. RegisterModule's result isn't
            // checked, so a rolled-back module doesn't stop the rest, while a load error does.
            this.InstallDir = InstallDir;

            string modlist = Path.Combine(this.InstallDir, "modules.txt");

            // File.ReadAllLines throws when modules.txt is missing, so every caller needs the file
            // in its install folder.
            string[] modinstallfiles = System.IO.File.ReadAllLines(modlist);
            string file , fullname;
            foreach (string str in modinstallfiles)
            {
                file = str;
                fullname = Path.Combine(ModuleDir, file);
                 this.RegisterModule(fullname);
            }
                                  
        }
        #endregion
        #endregion
    }
}
