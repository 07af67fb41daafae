using System;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using System.IO;
using Quaretix.InShop.DataConnectors;


namespace Quaretix.InShop.PohodaConnectors
{
    public class PohodaSetuper : BaseSetuper
    {
        #region Private
        private PohodaPreferenceWraper _preferenceWraper;

        private string _appPath;
        private string _user;
        private string _password;
        private int _timeout;
        private string _dataFile;
        #endregion
        #region Public
        /// <summary>
        /// The settings are read only from the Export binding. The Import binding is overwritten
        /// from them in PrepareToSave.
        /// </summary>
        public PohodaSetuper(string configurationPath) : base(configurationPath)
        {
            Timeout = base.Configuration.Channels.Export.Binding.Timeout;
            AppPath = base.Configuration.Channels.Export.Binding.Address;
            User = base.Configuration.Channels.Export.Binding.GetParameterByIdentifier("user").Value;
            Password = base.Configuration.Channels.Export.Binding.GetParameterByIdentifier("password").Value;
            DataFile = base.Configuration.Channels.Export.Binding.GetMetadata("database").Value;
            _preferenceWraper = (PohodaPreferenceWraper)base.Configuration.GetPreferenceWraper<PohodaPreferenceWraper>();
        }

        /// <summary>
        /// Vrací nebo nastavuje cestu k aplikaci Pohoda
        /// appPath je cesta k souboru (string), max 255 znaků, maximální délka veškerých metadat vč. byuOrderCode = 512 (vypočítává se ze součtu všech metadat) jinak dojde k chybě v pohodě.
        /// </summary>
        public string AppPath
        {
            get { return _appPath; }
            set { _appPath = value; }
        }

        /// <summary>
        /// Vrací nebo nastavuje uživatelské jméno pro přístup k Pohodě.
        /// user je login uživatele (string)
        /// </summary>
        public string User
        {
            get { return _user; }
            set { _user = value; }
        }

        /// <summary>
        /// Vrací nebo nastavuje heslo pro přístup k Pohodě.
        /// password je heslo uživatele (string)
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Vrací nebo nastavuje soubor dat. Je to metadata byuOrderCode, maximální délka je 64 znaků (string).
        /// database je kód datového souboru
        /// </summary>
        public string DataFile
        {
            get { return _dataFile; }
            set { _dataFile = value; }
        }

        /// <summary>
        /// Vrací nebo nastavuje timeout pro metody (integer). Pokud není zadáno, jsou brány hodnoty z appendix file pro jednotlivé aplikace.
        /// </summary>
        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        /// <summary>
        /// Vrací PohodaPreferenceWraperu obecného nastavení
        /// </summary>
        public PohodaPreferenceWraper PreferenceWraper
        {
            get { return _preferenceWraper; }
        }

        /// <summary>
        /// Vrací cestu k adresáři (Data, Log, atp.), určenou v konfiguračním souboru PhDir.ini umístěném v hlavním adresáři Pohody
        /// </summary>
        /// <param name="appPath">Cesta k aplikaci Pohody</param>
        /// <param name="directory">Název adresáře, z jehož hodnoty z PhDir.ini se tiskové sestavy budou načítat</param>
        public static string GetDirectoryPath(string appPath, string directory)
        {
            // An empty path is rejected. A path to a file that does not exist throws
            // FileNotFoundException.
            if (string.IsNullOrEmpty(appPath))
                throw new ArgumentNullException("Není nastavena cesta k aplikaci Pohoda.");

            // cesta neexistuje
            if (File.Exists(appPath) == false)
                throw new FileNotFoundException(string.Format("Aplikace {0} nebyla nelezena.", appPath));

            string appDir = new FileInfo(appPath).DirectoryName;
            string sPhDirPath = Path.Combine(appDir, "PhDir.ini");
            IniFileHelper ini = new IniFileHelper();
            ini.Load(sPhDirPath);
            // Reads the value for the given directory from the [Dirs] section of PhDir.ini. If it
            // is empty, the All entry with the directory name appended is used.
            string sDataPath = ini["[Dirs]"].ExistKey(directory) ? ini["[Dirs]"][directory] : null;

            // v pripade, ze polozka All jeste existuje, pouzije tuto cestu i pro dany adresář
            if (sDataPath == "" || sDataPath == null)
            {
                string sAllPath = ini["[Dirs]"].ExistKey("All") ? ini["[Dirs]"]["All"] : null;
                if (sAllPath != null && sAllPath != "")
                {
                    // Strips one leading and one trailing double quote. Example: "\"C:\\Data\""
                    // gives C:\Data.
                    sAllPath = System.Text.RegularExpressions.Regex.Replace(sAllPath, "^\"|\"$", "");
                    return Path.Combine(sAllPath, directory);
                }
            }

            // Reached when neither the directory entry nor All has a value. sDataPath may then be
            // null here.
            sDataPath = System.Text.RegularExpressions.Regex.Replace(sDataPath ?? "", "^\"|\"$", "");
            return sDataPath;
        }

        /// <summary>
        /// Vrací cestu k adresáři Data, určenou v konfiguračním souboru PhDir.ini umístěném v hlavním adresáři Pohody
        /// </summary>
        /// <param name="appPath">Cesta k aplikaci Pohody</param>
        public static string GetDataPath(string appPath)
        {
            return GetDirectoryPath(appPath, "Data");
        }

        /// <summary>
        /// Vrací cestu k adresáři Log, určenou v konfiguračním souboru PhDir.ini umístěném v hlavním adresáři Pohody
        /// </summary>
        /// <param name="appPath">Cesta k aplikaci Pohody</param>
        public static string GetLogPath(string appPath)
        {
            return GetDirectoryPath(appPath, "Log");
        }

        /// <summary>
        /// Adds errors to the result of the base check. When AppPath is empty, the file-existence
        /// check is skipped.
        /// </summary>
        public override ValidResult Valid()
        {
            ValidResult valid = base.Valid();

            if (string.IsNullOrEmpty(this.PreferenceWraper.ExternalHomeCurrency))
                valid.Add("Není nastavena domácí měna.");

            if (string.IsNullOrEmpty(this.AppPath))
                valid.Add("Není nastavena cesta k aplikaci Pohoda.");
            else if (!File.Exists(this.AppPath))
                valid.Add(string.Format("Aplikace Pohoda nebyla na zadané cestě {0} nalezena.", this.AppPath));

            if (this.PreferenceWraper.ProductImportRequestType != ProductImportRequestTypes.None && string.IsNullOrEmpty(this.PreferenceWraper.ProductImportRequestValue))
                valid.Add("Není nastavena volba pro způsob načtení zboží z Pohody při importu do InShopu.");

            return valid;
        }

        /// <summary>
        /// Vrací logickou informaci, zda je napojení v pořádku.
        /// </summary>
        public override bool IsConnected()
        {
            // Only the base check and the application path count here. Currency and import
            // settings are not checked.
            ValidResult valid = base.Valid();

            if (string.IsNullOrEmpty(this.AppPath))
                valid.Add("Není nastavena cesta k aplikaci Pohoda.");
            if (!File.Exists(this.AppPath))
                valid.Add(string.Format("Aplikace Pohoda nebyla na zadané cestě {0} nalezena.", this.AppPath));

            return valid.Count == 0;
        }
        #endregion
        #region Protected
        protected override void PrepareToSave()
        {
            // A timeout of zero or less is saved as 10.
            if (Timeout < 1)
                Timeout = 10;

            // Both bindings get identical address, timeout, login and data file, so Import and
            // Export always point at the same application.
            base.Configuration.Channels.Import.Binding.Address = this.AppPath;
            base.Configuration.Channels.Export.Binding.Address = this.AppPath;
            

            // url timeout
            base.Configuration.Channels.Import.Binding.Timeout = Timeout;
            base.Configuration.Channels.Export.Binding.Timeout = Timeout;

            // cesta k ini
            base.Configuration.Channels.Import.Binding.GetParameterByIdentifier("ini").Value
                = Path.Combine(base.Configuration.Channels.Import.Locations.TemplateLocation, "PohodaIniFile.ini");
            base.Configuration.Channels.Export.Binding.GetParameterByIdentifier("ini").Value
                = Path.Combine(base.Configuration.Channels.Export.Locations.TemplateLocation, "PohodaIniFile.ini");

            // login to Pohoda
            base.Configuration.Channels.Import.Binding.GetParameterByIdentifier("user").Value = this.User;
            base.Configuration.Channels.Export.Binding.GetParameterByIdentifier("user").Value = this.User;

            // password to Pohoda
            base.Configuration.Channels.Import.Binding.GetParameterByIdentifier("password").Value = this.Password;
            base.Configuration.Channels.Export.Binding.GetParameterByIdentifier("password").Value = this.Password;

            // account file
            base.Configuration.Channels.Import.Binding.GetMetadata("database").Value = this.DataFile;
            base.Configuration.Channels.Export.Binding.GetMetadata("database").Value = this.DataFile;

            // directory settings
            base.Configuration.Channels.Import.Binding.GetMetadata("input_dir").Value = base.Configuration.Channels.Import.Locations.RequestLocation;
            base.Configuration.Channels.Import.Binding.GetMetadata("response_dir").Value = base.Configuration.Channels.Import.Locations.SourceDataLocation;
            base.Configuration.Channels.Export.Binding.GetMetadata("input_dir").Value = base.Configuration.Channels.Export.Locations.TargetDataLocation;
            base.Configuration.Channels.Export.Binding.GetMetadata("response_dir").Value = base.Configuration.Channels.Export.Locations.RequestLocation; 
        }
        #endregion
    }
}
