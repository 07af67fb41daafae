/*
 * Holds the value types that describe an exchange's direction and data kinds, the payload of the
 * progress event, and the step that runs the ES_TO_LOCAL import. ExchangeStep_ESToLocal_Joined
 * receives the parsed ExchangeParams, the settings, the file-name helper and an optional OSF batch
 * at construction. PrepareExecutorRunParams combines them into an ExecutorRunParams, deciding file
 * handling, schema, exchange mode and special product options. GetMode supplies a mode read from
 * the data files, which overrides the command-line mode. EvaluateResults then maps the outcome
 * onto the status slots of the data kinds the step handled.
 */
using System;
using System.Windows.Forms;
using System.Xml;

using Quaretix.InShop.DataTransfer;


namespace Quaretix.InShop.DataExchange
{
    #region Mode_LocalToServer

    /// <summary>
    /// Pair of direction flags from which the read-only properties derive combinations. For
    /// example, (true, false) makes OnlyDownload and Any true, and Both and None false.
    /// </summary>
    public struct DownloadUpload
    {
        public DownloadUpload(bool Download, bool Upload)
        {
            this.Download = Download;
            this.Upload = Upload;
        }

        public bool Download;
        public bool Upload;

        public bool Both { get { return Download && Upload; } }
        public bool None { get { return !Download && !Upload; } }
        public bool OnlyDownload { get { return Download && !Upload; } }
        public bool OnlyUpload { get { return !Download && Upload; } }
        public bool Any { get { return Download || Upload; } }
    }

    /// <summary>
    /// Struktura vyjadřující, co je v datech za datový typ (Katalog, Zákazníci, Objednávky)
    /// </summary>
    public struct ProcessingDataType
    {
        /// <summary>
        /// Shorter form that leaves both exchange modes null.
        /// </summary>
        public ProcessingDataType(bool Catalogue, bool Customers, bool Orders, bool NotKnown)
            : this(Catalogue, Customers, Orders, NotKnown, null, null)
        {
        }

        public ProcessingDataType(bool Catalogue, bool Customers, bool Orders, bool NotKnown, ExchMode? DownloadMode, ExchMode? UploadMode)
        {
            this.Catalogue = Catalogue;
            this.Customers = Customers;
            this.Orders = Orders;
            this.NotKnown = NotKnown;
            this.DownloadMode = DownloadMode;
            this.UploadMode = UploadMode;
        }

        /// <summary>
        /// true, pokud jsou v datech katalogová a podkladová data
        /// </summary>
        public bool Catalogue;
        /// <summary>
        /// true, pokud jsou v datech data o zákaznících
        /// </summary>
        public bool Customers;
        /// <summary>
        /// true, pokud jsou v datech data o objednávkách 
        /// </summary>
        public bool Orders;
        /// <summary>
        /// true, pokud datový typ není zaručeně znám - pro klienty, kteří nevracejí informace v data exportu.
        /// </summary>
        public bool NotKnown;

        /// <summary>
        /// Mód výměny pro downloadovanou ządost vracenou serverem.
        /// </summary>
        public ExchMode? DownloadMode;
        /// <summary>
        /// Mód výměny pro uploadovanou žádost vracenou serverem.
        /// </summary>
        public ExchMode? UploadMode;
    }

    #endregion

    #region Events

    /// <summary>
    /// EventArgs pro událost ProcessingProgress
    /// </summary>
    public class ProcessingProgress_EventArgs : EventArgs
    {
        public ProcessingProgress_EventArgs(int Progress)
        {
            this.Progress = Progress;
        }

        /// <summary>
        /// Procenat dokončení - od 0 (0%) do 100 (100%)
        /// </summary>
        public int Progress;
    }

    #endregion

    /// <summary>
    /// Spečifický výkonný krok - execuce importu z ES
    /// </summary>
    class ExchangeStep_ESToLocal_Joined : ExchangeStep_Base
    {
        /// <summary>
        /// Marks that no import mode has been determined yet; it is also written to
        /// ForcedImportType when nothing is forced.
        /// </summary>
        protected const EnumImportMode ImportModeNotSet = (EnumImportMode)(-1);

        /// <summary>
        /// May be null; when set, it can supply the picture file, so no import file list needs to
        /// be created.
        /// </summary>
        protected OsfBatch _OSF = null;

        public ExchangeStep_ESToLocal_Joined(int ID, int ActionID, ProcessingDataType DataType, DataExchangeSettings Settings, 
                                             ExchangeParams Params, ExchangeFileNames FileNames,
                                             ExecutorsManager ExecutorsManager,
                                             OsfBatch OSF)
            :
            base (ID, ActionID, DataType, Settings, Params, FileNames, ExecutorsManager)
        {
            _OSF = OSF;
        }

        #region Override from abstraktního bázového kroku výměny

        /// <summary>
        /// Each flag of the step's data type decides whether the result counts for its own status
        /// slot: catalogue for StoreUpload, customers for CustomersUpload and orders for
        /// OrdersUpload.
        /// </summary>
        protected override void EvaluateResults()
        {
            EvaluateExchangeStatusFromResult(Result, _DataType.Catalogue, ref _ExchangeStatusResults.StoreUpload);
            EvaluateExchangeStatusFromResult(Result, _DataType.Customers, ref _ExchangeStatusResults.CustomersUpload);
            EvaluateExchangeStatusFromResult(Result, _DataType.Orders, ref _ExchangeStatusResults.OrdersUpload);
        }

        protected override ExecutorRunParams PrepareExecutorRunParams(int SubStep)
        {
            // Starts from the base parameters and overrides only the import-specific ones;
            // everything not set here keeps the base value.
            ExecutorRunParams Result = base.PrepareExecutorRunParams(SubStep);

            Result.WithFiles = _DataType.Catalogue;     // Vyměna souborů je nutná jen při importu katalogu

            // When the settings say to reuse an existing file list, neither a new list nor a
            // picture file is requested.
            if ((Result.WithFiles) && (!_Settings.ES_TO_LOCAL_UseExistingFileList))
            {
                if (_OSF == null)
                    Result.CreateImportFileList = true;
                else
                {
                    // The OSF batch may name a picture file under the import root directory; a
                    // file list is created only when it names none.
                    Result.CSVImportPictureFile = _OSF.GetPictureFile(_FileNames.ImportFileRootDir(_Params, 
                                                                                                  _ExecutorsManager.InitParams, 
                                                                                                  _Settings));
                    if (string.IsNullOrEmpty(Result.CSVImportPictureFile))   // Creates fileList only if not overriden from OSF
                        Result.CreateImportFileList = true;
                }
            }

            // Imports without a catalogue get an empty path rather than null.
            if (_DataType.Catalogue)
                Result.ImportFileInfoPath = _FileNames.FileInfosXml(_Params, _ExecutorsManager.InitParams, _Settings);
            else
                Result.ImportFileInfoPath = string.Empty;

            Result.ImportFileRootDir = _FileNames.ImportFileRootDir(_Params, _ExecutorsManager.InitParams, _Settings);

            Result.InputDir = _FileNames.ImportCatalogueDir(_Params, _ExecutorsManager.InitParams, _Settings);
            Result.ExchangeMethod = EnumExchangeMethod.ONLYIMPORT;

            Result.ImportCSVSchema = new XmlDocument();
            Result.ImportCSVSchema = new XmlDocument();

            // Type precedence is the command-line type, then the settings type if custom schemas
            // are enabled there, and otherwise TXT. The schema file below is chosen in the same
            // order but independently, so a custom file can be paired with TXT.
            if (!string.IsNullOrEmpty(_Params.ES_TO_LOCAL_CustomTransformationSchemaType))
                Result.ExportTypeFile = GetTypeFile(_Params.ES_TO_LOCAL_CustomTransformationSchemaType);
            else if (_Settings.ES_TO_LOCAL_UseCustomTransformationSchema && !string.IsNullOrEmpty(_Settings.ES_TO_LOCAL_CustomTransformationSchemaType))
                    Result.ExportTypeFile = GetTypeFile(_Settings.ES_TO_LOCAL_CustomTransformationSchemaType);
            else
                Result.ExportTypeFile = EnumExchangeFile.TXT;

            string SchemaPath;
            if (!string.IsNullOrEmpty(_Params.ES_TO_LOCAL_CustomTransformationSchemaFile))
                SchemaPath = _FileNames.ExchangeClientRelative(_Params.ES_TO_LOCAL_CustomTransformationSchemaFile);
            else 
                if (_Settings.ES_TO_LOCAL_UseCustomTransformationSchema && !string.IsNullOrEmpty(_Settings.ES_TO_LOCAL_CustomTransformationSchemaFile))
                    SchemaPath = _FileNames.ExchangeClientRelative(_Settings.ES_TO_LOCAL_CustomTransformationSchemaFile);
                else
                    SchemaPath = _FileNames.Import_Inshop3_Cfg;

            // TXT imports load the schema now as a CSV schema and work out the exchange mode;
            // other types only pass the schema path on as ImportXmlSchema.
            if (Result.ExportTypeFile == EnumExchangeFile.TXT)
            {
                if (!_Params.ImportFromInShop3)
                    Result.InShop3Emulation = true;

                // XmlDocument.Load throws if the schema file is missing or malformed, which stops
                // preparation.
                Result.ImportCSVSchema.Load(SchemaPath);

                EnumImportMode ImportMode = ImportModeNotSet;

                // Files are probed in the order store.txt, customers.txt, orders.txt, each only if
                // its data kind is part of the step, and the first that yields a mode wins.
                // Example: for catalogue plus orders, if store.txt gives no answer, orders.txt
                // decides.
                if (_DataType.Catalogue)
                    ImportMode = GetMode(_FileNames.FileInCatalogueDir(_Params, _ExecutorsManager.InitParams, _Settings, "store.txt"));

                if ((ImportMode == ImportModeNotSet) && (_DataType.Customers))
                    ImportMode = GetMode(_FileNames.FileInCatalogueDir(_Params, _ExecutorsManager.InitParams, _Settings, "customers.txt"));

                if ((ImportMode == ImportModeNotSet) && (_DataType.Orders))
                    ImportMode = GetMode(_FileNames.FileInCatalogueDir(_Params, _ExecutorsManager.InitParams, _Settings, "orders.txt"));

                Result.ForcedImportType = ImportModeNotSet;

                if (_Params.ES_TO_LOCAL_InsertDisabled)
                    Result.InsertDisabled = true;

                // A mode found in the data files overrides the command line. If none was found,
                // CHANGES maps to CHANGES, INSERT maps to CHANGES with the import type forced to
                // INSERT, ALL maps to ALL, and an absent argument gives CHANGES. Any other
                // argument value leaves ExchangeMode as the base set it.
                switch (ImportMode)
                {
                    case EnumImportMode.ALL:
                        Result.ExchangeMode = (int)EnumExchangeMode.ALL;
                        break;
                    case EnumImportMode.CHANGES:
                        Result.ExchangeMode = (int)EnumExchangeMode.CHANGES;
                        break;
                    case ImportModeNotSet:
                        if (_Params.ES_TO_LOCAL_ImportMode != null)
                            switch (_Params.ES_TO_LOCAL_ImportMode)
                            {
                                case EnumImportMode.CHANGES:
                                    Result.ExchangeMode = (int)EnumExchangeMode.CHANGES;
                                    break;
                                case EnumImportMode.INSERT:
                                    Result.ExchangeMode = (int)EnumExchangeMode.CHANGES;
                                    Result.ForcedImportType = EnumImportMode.INSERT;
                                    break;
                                case EnumImportMode.ALL:
                                    Result.ExchangeMode = (int)EnumExchangeMode.ALL;
                                    break;
                            }
                        else
                            Result.ExchangeMode = (int)EnumExchangeMode.CHANGES;
                        break;
                    default:
                        throw new NotImplementedException("Nepodporovany typ datove vymeny: " + ImportMode.ToString());
                }
            }
            else
            {
                Result.ForcedImportType = ImportModeNotSet;
                Result.ImportXmlSchema = SchemaPath;
            }

            Result.ProtocolPath = AddProtocol(_FileNames.ProtocolPath_Import(_Params));

            Result.ExchangeType = CreateExchangeTypeString(_DataType);
            
            // Progress from the executor goes to Handle_Progress, with an update interval of 250.
            Result.ProgressHandler = Handle_Progress;
            Result.ProgressUpdateInterval = 250;

            // Importuji se speciální data?
            if ((_Params.SpecialImportProduct_SpecialWay != 0)
                || (_Params.SpecialImportProduct_Department != 0)
                || !String.IsNullOrEmpty(_Params.SpecialImportProduct_CategorizationTextID)
                || !String.IsNullOrEmpty(_Params.SpecialImportProduct_DepartmentTextID)
                || !String.IsNullOrEmpty(_Params.SpecialImportProduct_LevelTextID)
                || !String.IsNullOrEmpty(_Params.SpecialImportProduct_SupplierTextID)
                || _Params.SpecialImportProduct_PreserveEndPrices
                || _Params.SpecialImportProduct_PreserveLanguages != null
                || !String.IsNullOrEmpty(_Params.SpecialImportProduct_PriceListTextID)                
                            )
            {
                // An object already present on the base parameters is reused, and its fields are
                // overwritten.
                if (Result.SpecialImportData == null)
                    Result.SpecialImportData = new Quaretix.InShop.DataTransfer.SpecialImportProduct();

                Result.SpecialImportData.SpecialWay = _Params.SpecialImportProduct_SpecialWay;
                Result.SpecialImportData.Department = _Params.SpecialImportProduct_Department;
                Result.SpecialImportData.CategorizationTextID = _Params.SpecialImportProduct_CategorizationTextID;
                Result.SpecialImportData.DepartmentTextID = _Params.SpecialImportProduct_DepartmentTextID;
                Result.SpecialImportData.LevelTextID = _Params.SpecialImportProduct_LevelTextID;
                Result.SpecialImportData.SupplierTextID = _Params.SpecialImportProduct_SupplierTextID;
                Result.SpecialImportData.PreserveEndPrices = _Params.SpecialImportProduct_PreserveEndPrices;
                Result.SpecialImportData.PreserveLanguages = _Params.SpecialImportProduct_PreserveLanguages;

                // Price list and currency are copied only when non-empty, so otherwise a reused
                // object keeps its existing values.
                if (!String.IsNullOrEmpty(_Params.SpecialImportProduct_PriceListTextID))
                {
                    Result.SpecialImportData.PriceListTextID = _Params.SpecialImportProduct_PriceListTextID;
                }
                if (!String.IsNullOrEmpty(_Params.SpecialImportProduct_CurrencyCode))
                    Result.SpecialImportData.CurrencyCode = _Params.SpecialImportProduct_CurrencyCode;
            }
            return Result;
        }

        /// <summary>
        /// Asks Functions.getIsDeleteRecord about the file: true maps to ALL, false to CHANGES and
        /// null to ImportModeNotSet. ImportModeNotSet lets the caller try the next file or fall
        /// back to the command-line mode.
        /// </summary>
        protected EnumImportMode GetMode(string FileName)
        {
            bool? IsDelete = Functions.getIsDeleteRecord(FileName);

            if (IsDelete != null)
            {
                if (IsDelete == true)
                    return EnumImportMode.ALL;
                else
                    return EnumImportMode.CHANGES;
            }
            else
                return ImportModeNotSet;
        }

        #endregion
    }
}
