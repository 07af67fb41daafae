/*
 * Plain data holders passed between exchange steps and executors: login and path settings for
 * initialising an executor, and the many per-run options for one executor call. A third holder
 * carries data handed to an executor run alongside those options.
 */
using System;
using System.Xml;
using Quaretix.InShop.DataTransfer;

namespace Quaretix.InShop.DataExchange
{
    public class ExecutorInitParams
    {
        public string UserName;
        public string Password;
        public string StoreRoom;
        /// <summary>
        /// Nullable, so a missing session is distinct from any number.
        /// </summary>
        public int? SessionID;
        public string ShopKey;
        public string DesignerPath;
        public string DownloadFromServerPath;
    }

    /// <summary>
    /// Fields without initialisers start at the type defaults; steps fill only what their executor
    /// needs, as the PrepareExecutorRunParams overrides do.
    /// </summary>
    public class ExecutorRunParams
    {
        public string InputDir;
        public bool CreateImportFileList;
        public string ProtocolPath;
        public bool WithFiles;
        public string ImportFileInfoPath;
        public string ImportFileRootDir;
        public EnumExchangeFile ExportTypeFile = EnumExchangeFile.XML;
        public EnumExchangeMethod ExchangeMethod;
        public XmlDocument ImportCSVSchema;
        public string ImportXmlSchema;
        public string ExportXmlSchema;
        public bool InShop3Emulation;
        /// <summary>
        /// Defaults: column labels on, ";" as column separator and a double quote as idiom
        /// separator.
        /// </summary>
        public bool ColumnLabelsEnabled = true;
        public string ColumnSeparator = ";";
        public string IdiomSeparator = "\"";
        public int ExchangeMode;
        public string ExchangeType;
        public EnumImportMode ForcedImportType = EnumImportMode.UNDEFINED;
        public EventHandler<ProcessingProgress_EventArgs> ProgressHandler;
        public int ProgressUpdateInterval;
        public bool ImportFromInShop;
        public string CSVImportPictureFile;
        public string DestDir;
        public bool CopyDownloadedXMLs;
        public string CopyDownloadedXMLsDestDir;
        public string XslInputDir;
        public string XslOutputDir;
        public string XslTransformationTemplateDir;
        public XslTransformationList XslTransformations;
        public string TxtTransformAssembly = "RalsaRel";
        public string TxtTransformType = "RalsaRel.CSVImportConversions";
        public bool StorePathWithDownloadedData;
        public bool InsertDisabled = false;
        public SpecialImportProduct SpecialImportData;

        public DateTime DateFrom;
    }

    /// <summary>
    /// Passed to each executor run together with its run parameters; it carries the path that holds
    /// downloaded data.
    /// </summary>
    public class InterchangeData
    {
        public string PathWithDownloadedData;
    }
}
