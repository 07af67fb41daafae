using System;
using System.IO;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Katalog cest, se kterými program DataExchange pracuje. Vše se odvozuje od adresáře programu
    /// (ApplicationPath, bin instalace):
    /// - nastavení programu: config\DataExchangeSettings.ini v adresáři programu,
    /// - konfigurace obchodu (sklady, připojení k serveru): ..\Config\config.xml,
    /// - konfigurace výměny (co se s daty katalogu, zákazníků a objednávek posílá): ..\ExchangeClient\,
    /// - data ekonomického systému: data\out (soubory k importu, cesty z .osf jsou relativní k adresáři programu)
    ///   a data\in (exporty pro ekonomický systém), při importu z inShop3 Data\Out jeho Designeru,
    /// - spojené konfigurace jednotlivých běhů: %TEMP%\Manager\,
    /// - protokoly: adresář protokolů ExchangeClientControl (Logs).
    /// </summary>
    public class ExchangeFileNames
    {
        private string _ApplicationPath;

        public ExchangeFileNames(string ApplicationPath)
        {
            _ApplicationPath = ApplicationPath;
        }

        public string ApplicationPath
        {
            get { return _ApplicationPath; }
        }

        /// <summary>Kořen instalace (nadřazený adresář programu).</summary>
        protected string Root
        {
            get { return Path.Combine(_ApplicationPath, ".."); }
        }

        #region Nastavení a konfigurace

        public string DataExchangeSettings_Ini
        {
            get { return Path.Combine(_ApplicationPath, InShop3Constants.DATA_EXCHANGE_INI_APP_RELATIVE_FILE_NAME.Replace('\\', Path.DirectorySeparatorChar)); }
        }

        /// <summary>Adresář s konfigurací obchodu (config.xml).</summary>
        public string ConfigPath
        {
            get { return Path.Combine(Root, "Config"); }
        }

        public string ConfigXml
        {
            get { return Path.Combine(ConfigPath, "config.xml"); }
        }

        public string ExchangeClientPath
        {
            get { return Path.Combine(Root, "ExchangeClient"); }
        }

        /// <summary>Soubor zadaný relativně k adresáři konfigurací výměny (absolutní cesta zůstane).</summary>
        public string ExchangeClientRelative(string FileName)
        {
            return Path.IsPathRooted(FileName) ? FileName : Path.Combine(ExchangeClientPath, FileName);
        }

        public string ExportCatalogueCfg { get { return ExchangeClientRelative("export_catalogue_cfg.xml"); } }
        public string ExportCustomersCfg { get { return ExchangeClientRelative("export_customers_cfg.xml"); } }
        public string ExportOrdersCfg { get { return ExchangeClientRelative("export_orders_cfg.xml"); } }
        public string ImportCatalogueCfg { get { return ExchangeClientRelative("import_catalogue_cfg.xml"); } }
        public string ImportCustomersCfg { get { return ExchangeClientRelative("import_customers_cfg.xml"); } }
        public string ImportOrdersCfg { get { return ExchangeClientRelative("import_orders_cfg.xml"); } }
        public string UploadStoreCfg { get { return ExchangeClientRelative("uploadstore_cfg.xml"); } }

        /// <summary>Převodní schémata souborů ekonomického systému (formát inShop3).</summary>
        public string Import_Catalogue_Inshop3_Cfg { get { return ExchangeClientRelative("import_catalogue_inshop3_cfg.xml"); } }
        public string Import_Customers_Inshop3_Cfg { get { return ExchangeClientRelative("import_customers_inshop3_cfg.xml"); } }
        public string Import_Orders_Inshop3_Cfg { get { return ExchangeClientRelative("import_orders_inshop3_cfg.xml"); } }
        public string Import_OrderItems_Inshop3_Cfg { get { return ExchangeClientRelative("import_orderitems_inshop3_cfg.xml"); } }

        /// <summary>CSV schéma obousměrné synchronizace.</summary>
        public string ExchangeClientImportCSVSchema(ProcessingDataType DataType)
        {
            return ExchangeClientRelative("import_csv_schema.xml");
        }

        #endregion

        #region Spojené konfigurace běhu

        protected string ManagerTempDir
        {
            get { return Path.Combine(Path.GetTempPath(), "Manager"); }
        }

        public string UploadToServerCfg { get { return Path.Combine(ManagerTempDir, "upload_cfg.xml"); } }
        public string DownloadFromServerCfg { get { return Path.Combine(ManagerTempDir, "download_cfg.xml"); } }
        public string Import_Inshop3_Cfg { get { return Path.Combine(ManagerTempDir, "import_inshop3_cfg.xml"); } }

        #endregion

        #region Data

        /// <summary>
        /// Kořen souborů importu: adresář Designeru inShop3 při importu z inShop3, jinak adresář programu.
        /// </summary>
        public string ImportFileRootDir(ExchangeParams Params, ExecutorInitParams InitParams, DataExchangeSettings Settings)
        {
            if (Params.ImportFromInShop3)
                return String.IsNullOrEmpty(InitParams.DesignerPath) ? Settings.SelectedDesignerPath : InitParams.DesignerPath;
            return _ApplicationPath;
        }

        /// <summary>Soubory (obrázky) odesílané s daty; cesty jsou relativní ke kořeni souborů importu.</summary>
        public string FileDir(ExchangeParams Params, ExecutorInitParams InitParams, DataExchangeSettings Settings)
        {
            return ImportFileRootDir(Params, InitParams, Settings);
        }

        /// <summary>Adresář s datovými soubory k importu (store.txt, customers.txt, orders.txt ...).</summary>
        public string ImportCatalogueDir(ExchangeParams Params, ExecutorInitParams InitParams, DataExchangeSettings Settings)
        {
            if (Params.ImportFromInShop3)
                return Path.Combine(Path.Combine(ImportFileRootDir(Params, InitParams, Settings), "Data"), "Out");
            return Path.Combine(Path.Combine(_ApplicationPath, "data"), "out");
        }

        public string FileInCatalogueDir(ExchangeParams Params, ExecutorInitParams InitParams, DataExchangeSettings Settings, string FileName)
        {
            return Path.Combine(ImportCatalogueDir(Params, InitParams, Settings), FileName);
        }

        public string FileInfosXml(ExchangeParams Params, ExecutorInitParams InitParams, DataExchangeSettings Settings)
        {
            return FileInCatalogueDir(Params, InitParams, Settings, "fileinfos.xml");
        }

        /// <summary>Adresář exportů pro ekonomický systém (customers.txt, orders.txt).</summary>
        public string ExportCatalogueDir
        {
            get { return Path.Combine(Path.Combine(_ApplicationPath, "data"), "in"); }
        }

        #endregion

        #region Protokoly

        public string ProtocolPath_Export()
        {
            return Path.Combine(ExchangeClientControl.GetProtocolDir(), "export_protocol.xml");
        }

        public string ProtocolPath_Import(ExchangeParams Params)
        {
            return Path.Combine(ExchangeClientControl.GetProtocolDir(), Params.ImportFromInShop3 ? "import_inshop3_protocol.xml" : "import_protocol.xml");
        }

        public string ProtocolPath_UploadToServer
        {
            get { return Path.Combine(ExchangeClientControl.GetProtocolDir(), "upload_protocol.xml"); }
        }

        public string ProtocolPath_SyncWithServer
        {
            get { return Path.Combine(ExchangeClientControl.GetProtocolDir(), "sync_protocol.xml"); }
        }

        public string ProtocolPath_DownloadFromServer
        {
            get { return Path.Combine(ExchangeClientControl.GetProtocolDir(), "download_protocol.xml"); }
        }

        /// <summary>Protokol celé výměny, spojený z protokolů akcí.</summary>
        public string ProtocolPath_JoinedLog()
        {
            return Path.Combine(ExchangeClientControl.GetProtocolDir(), "dataexchange_protocol.xml");
        }

        #endregion
    }
}
