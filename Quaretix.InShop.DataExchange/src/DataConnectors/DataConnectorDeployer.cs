/*
 * Installs a data connector's working files and builds its configured setuper object. Deploy
 * creates the per-user application folder, the shared document root and its stylesheet folder, and
 * copies the XSLT templates and the default config file into place, preferring a UsersFilesES
 * folder one level above the application directory. It then constructs T from the copied config
 * path and fills in the log, import, export and stylesheet folders. Every folder path is derived
 * from the connector type's Name, and the shared documents root is looked up once and cached in a
 * static field.
 */
using System;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using System.IO;
using System.Reflection;
using Quaretix.InShop.DataConnectors;
using Microsoft.Win32;

namespace Quaretix.InShop.DataExchange.DataConnectors
{
    public static class DataConnectorDeployer
    {
        public const string LogFolderName = "Logovací služba";
        private const string RegShellPath = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders";
        private static string _commonDocumentsFolder;

        /// <summary>
        /// Copies overwrite existing files, so redeploying resets templates and config. T needs a
        /// public constructor taking one string, the config path; without it GetConstructor returns
        /// null and the Invoke call throws.
        /// </summary>
        public static T Deploy<T>(System.Type connectorType) where T:BaseSetuper
        {      
            string connectorName = connectorType.Name;      

            string appFolderPath = CreateFolder(GetDefaultAppFolder(connectorType));           
            
            string rootFolder = CreateFolder(GetDocumentRootFolder(connectorType));            
            string stylesheetFolderPath = CreateFolder(Path.Combine(rootFolder, @"Šablony\Výchozí šablony\"));

            FileInfo[] files;

            //Zde bude default folder
            string exportDir = Path.Combine(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."), @"UsersFilesES"), connectorName + "Templates");
            // For a connector type named X, templates come from ..\UsersFilesES\XTemplates when
            // that folder exists, otherwise from XTemplates beside the application. Only .xslt
            // files are copied, and a missing fallback folder makes GetFiles throw.
            if (Directory.Exists(exportDir))
                    files = new DirectoryInfo(exportDir).GetFiles("*.xslt");
            else
                    files = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, connectorName+"Templates")).GetFiles("*.xslt");

            foreach (FileInfo file in files)
            {
                File.Copy(file.FullName, Path.Combine(stylesheetFolderPath, file.Name), true); 
            }

            string configFilePath = GetConfigPath(connectorType);

            //Zde bude default file
            string configFileName = string.Format("{0}.config.xml", connectorType.Name);

            string esPathToConfig = Path.Combine(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."), @"UsersFilesES"), configFileName);
            // The config file X.config.xml follows the same preference and is written to
            // GetConfigPath, inside the document root created above.
            if (File.Exists(esPathToConfig))
                File.Copy(esPathToConfig, configFilePath, true);
            else
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configFileName), configFilePath, true);


            T setuperInstance = default(T); 
            ConstructorInfo info = typeof(T).GetConstructor(new Type[] { typeof(string) });
            setuperInstance = (T)info.Invoke(new object[] { configFilePath });


            // Only the current log folder is created; the old one under personal documents is just
            // a path.
            setuperInstance.LogFolder = CreateFolder(GetRootLogFolder(connectorType));
            setuperInstance.OldLogFolder = GetOldRootLogFolder(connectorType);
            setuperInstance.IsLogServiceEnable = true;
            setuperInstance.IsBackupIsEnable = true;

            // PrepateLocations sets every public location property, StylesheetLocation included,
            // so the two stylesheet assignments must follow it or they would be replaced by
            // Import\StylesheetLocation and Export\StylesheetLocation folders.
            DataConnectorDeployer.PrepateLocations(setuperInstance, appFolderPath);
            setuperInstance.ImportLocations.StylesheetLocation = stylesheetFolderPath;
            setuperInstance.ExportLocations.StylesheetLocation = stylesheetFolderPath;

            return setuperInstance;

        }

        /// <summary>
        /// For each public property of the import and export location objects, creates
        /// rootLocationsFolder\Import\&lt;property name&gt; or Export\&lt;property name&gt; and
        /// stores that path in the property. Each such property must be a writable string, or
        /// SetValue throws.
        /// </summary>
        public static void PrepateLocations(BaseSetuper setuper, string rootLocationsFolder)
        {
            PropertyInfo prop;
            PropertyInfo[] properties = setuper.ImportLocations.GetType().GetProperties();
            for (int i = 0; i < properties.Length; ++i)
            {
                prop = properties[i];
                prop.SetValue(setuper.ImportLocations, CreateFolder(Path.Combine(rootLocationsFolder, @"Import\" + prop.Name)), null);                
            }

            properties = setuper.ExportLocations.GetType().GetProperties();
            for (int i = 0; i < properties.Length; ++i)
            {
                prop = properties[i];
                prop.SetValue(setuper.ExportLocations, CreateFolder(Path.Combine(rootLocationsFolder, @"Export\" + prop.Name)), null); 
            }
        }

        public static string GetRootLogFolder(Type connectorType)
        {
            return Path.Combine(GetDocumentRootFolder(connectorType), string.Format(@"{0}\", LogFolderName));
        }

        public static string GetOldRootLogFolder(Type connectorType)
        {
            return Path.Combine(GetPersonalDocumentRootFolder(connectorType), string.Format(@"{0}\", LogFolderName));
        }

        public static string GetConfigPath(Type connectorType)
        {
            return Path.Combine(GetDocumentRootFolder(connectorType), string.Format("{0}.config.xml", connectorType.Name));
        }

        /// <summary>
        /// For a type named X this gives &lt;common documents&gt;\InShop4\Datové konektory\X\,
        /// ending in a separator, and the log and config paths are built beneath it.
        /// </summary>
        public static string GetDocumentRootFolder(Type connectorType)
        {
            return Path.Combine(getCommonDocumentsFolder(), string.Format(@"InShop4\Datové konektory\{0}\", connectorType.Name));
        }

        public static string GetPersonalDocumentRootFolder(Type connectorType)
        {            
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), string.Format(@"InShop4\Datové konektory\{0}\", connectorType.Name));
        }

        
        public static string GetDefaultAppFolder(Type connectorType)
        {
            return Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                string.Format(@"Quaretix InShop Manager\Datové konektory\{0}\", connectorType.Name));          
        }

        
        private static string CreateFolder(string path)
        {
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            return path;
        }
        #region Old and New Configuraction

        /// <summary>
        /// Reads Common Documents from the machine's Explorer Shell Folders key and swallows any
        /// exception there, such as shell being null when the key is missing. An empty result falls
        /// back to CommonApplicationData, and the answer is cached.
        /// </summary>
        private static string getCommonDocumentsFolder()
        {
	        if(!string.IsNullOrEmpty(_commonDocumentsFolder)) return _commonDocumentsFolder;

	        // Vrati spravne cestu i na XP kde existuje registr a je naplnen spravnymi hodnotami.
	        try
	        {
		        RegistryKey shell = Registry.LocalMachine.OpenSubKey(RegShellPath, false);
		        _commonDocumentsFolder = shell.GetValue("Common Documents") as string;
	        }
	        catch {}

	        if(string.IsNullOrEmpty(_commonDocumentsFolder))
	        {
		        // Windows 7, Vista - vraci C:\ProgramData 
		        _commonDocumentsFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
	        }

	        return _commonDocumentsFolder;
        }


        /// <summary>
        /// Both paths are lower-cased and split on / and \ with empty parts dropped, so case and
        /// trailing slashes don't matter. Segments must match pairwise, except the third, which may
        /// differ when the first path has public or all users there. Example:
        /// C:\Users\Public\Documents\T against c:/users/me/documents/t differs only at index 2,
        /// where the first path has public, so the result is true; with the arguments swapped it is
        /// false.
        /// </summary>
        public static bool IsStylesheetFolderEqual(string AllUsersFolder, string UserFolder)
        {
            string[] allUsersFolders = AllUsersFolder.ToLower().Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
            string[] userFolders = UserFolder.ToLower().Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);

            if (allUsersFolders.Length != userFolders.Length)
                return false;

            for (int i = 0; i < allUsersFolders.Length; ++i)
            {
                string fString = allUsersFolders[i];
                string sString = userFolders[i];

                if (!string.Equals(fString, sString))
                {
                    if (i == 2 && (string.Equals(fString, "public") || string.Equals(fString, "all users")))
                        continue;
                    else
                        return false;                    
                }
            }

            return true;
        }
        #endregion
        
    }
}
