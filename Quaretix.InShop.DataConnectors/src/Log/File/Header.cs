/*
 * Holds the header of a log protocol: the action, result state, start and end times, target data
 * store, invocation info, messages, per-table record counts and the exchanged entities. All of it
 * is shaped for XmlSerializer, so LogProtocol.LoadHeader can deserialize the header on its own.
 * The constructor fills every list and nested info object, so a new header has no null members.
 * getEntityDescription turns ExchangeEntityInfos into one comma-separated readable line. For each
 * text it asks an optional localization delegate and falls back to built-in Czech wording when
 * that gives nothing. ExchangeEntityInfo is the name and mode pair stored for each entity.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.Utils;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;

namespace Quaretix.InShop.DataConnectors.Log.File
{
    /// <summary>
    /// Provides object for header information to log protocol
    /// </summary>
    public class Header
    {
        #region Fields
        private Action _action;
        private States _resultState;
        private DateTime _start;
        private DateTime _end;
        private List<Message> _messages;
        private List<TransferRecordTable> _transferRecordTables;
        private List<ExchangeEntityInfo> _exchangeEntityInfos;

        private DataStoreInfo _dataStore;
        private ExchangeInvokeInfo _invokeInfo;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialize new instance of <see cref="Header"/> class.
        /// </summary>
        public Header()            
        {
            // Lists start empty rather than null because getEntityDescription iterates
            // ExchangeEntityInfos directly, and a null list would throw there.
            this.Messages = new List<Message>();
            this.TransferRecordTables = new List<TransferRecordTable>();
            this.ExchangeEntityInfos = new List<ExchangeEntityInfo>();

            // DataStore and InvokeInfo start as empty objects, so their fields can be set on a new
            // header without allocating them first.
            this.DataStore = new DataStoreInfo();
            this.InvokeInfo = new ExchangeInvokeInfo();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get or set destination store info
        /// </summary>
        [XmlElement]
        public DataStoreInfo DataStore
        {
            get { return _dataStore; }
            set { _dataStore = value; }
        }

        /// <summary>
        /// Get or set info about exchange invokement
        /// </summary>
        [XmlElement]
        public ExchangeInvokeInfo InvokeInfo
        {
            get { return _invokeInfo; }
            set { _invokeInfo = value; }
        }


        /// <summary>
        /// Get or set operation action
        /// </summary>
        /// <value>The action.</value>
        [XmlElement]
        public Action Action
        {
            get { return _action; }
            set { _action = value; }
        }

        /// <summary>
        /// Get or set operation result state
        /// </summary>
        /// <value>The result state.</value>
        public States ResultState
        {
            get { return _resultState; }
            set { _resultState = value; }
        }

        /// <summary>
        /// Get or set date and time operation start
        /// </summary>
        /// <value>The start.</value>
        [XmlElement]
        public DateTime Start
        {
            get { return _start; }
            set { _start = value; }
        }

        /// <summary>
        /// Get or set date and time operation end
        /// </summary>
        /// <value>The end.</value>
        [XmlElement]
        public DateTime End
        {
            get { return _end; }
            set { _end = value; }
        }
    
        /// <summary>
        /// Get or set messages informations
        /// </summary>
        /// <value>The messages.</value>
        [XmlArray]
        public List<Message> Messages
        {
            get { return _messages; }
            set { _messages = value; }
        }

        /// <summary>
        /// Get or set list of transfer record tables
        /// </summary>
        /// <value>The transfer record tables.</value>
        public List<TransferRecordTable> TransferRecordTables
        {
            get { return _transferRecordTables; }
            set { _transferRecordTables = value; }
        }

        /// <summary>
        /// Entries appear in the description text in the same order as in this list.
        /// </summary>
        public List<ExchangeEntityInfo> ExchangeEntityInfos
        {
            get { return _exchangeEntityInfos; }
            set { _exchangeEntityInfos = value; }
        }
        #endregion
        #region Methods
        /// <summary>
        /// getEntityDescription
        /// </summary>
        /// <param name="lmGetString">localize text delegate</param>
        /// <param name="modeExtend">extend text info about mode</param>
        /// <returns>vraci popis exportovanych entit</returns>
        public string getEntityDescription(LanguageManagerGetString lmGetString, bool modeExtend)
        {
            // Example: ImportOrder/All and ExportCustomer/OnlyChange, with modeExtend true and no
            // delegate, give "objednávky: vše, zákazníci: jen změny".
            string result = string.Empty;
            foreach (ExchangeEntityInfo eee in ExchangeEntityInfos)
            {
                // The separator test looks at the text built so far, so an empty list returns an
                // empty string and the first entity gets no leading comma.
                if (!string.IsNullOrEmpty(result)) result += ", ";
                result += getEntityDescription(eee.Name, lmGetString);
                if(modeExtend)result+=getEntityModeDescription(eee.Mode, lmGetString);
            }

            return result;
        }

        private string getEntityDescription(string entity, LanguageManagerGetString lmGetString)
        {
            string result=string.Empty;
            // Matching ignores case through ToLower, and a null Name throws here. Import and
            // export variants ask the localizer for one shared key per group, so they read the
            // same. Unknown names return the fixed English "Unknown entity" without asking the
            // localizer.
            switch (entity.ToLower())
            {
                case "importproduct":
                case "importcatalog":
                case "importcatalogue":
                    result = getTextLogProtocol("catalog", lmGetString);
                    if (string.IsNullOrEmpty(result)) result = "katalog";
                    break;
                case "importorder":
                case "exportorder":
                    result = getTextLogProtocol("order", lmGetString);
                    if (string.IsNullOrEmpty(result)) result = "objednávky";
                    break;
                case "importcustomer":
                case "exportcustomer":
                    result = getTextLogProtocol("customer", lmGetString);
                    if (string.IsNullOrEmpty(result)) result = "zákazníci";
                    break;
                case "importstorestate":
                    result = getTextLogProtocol("storestate", lmGetString);
                    if (string.IsNullOrEmpty(result)) result = "stav skladu";
                    break;
                default: return "Unknown entity";
            }
            return result;
        }

        private string getEntityModeDescription(Mode mode, LanguageManagerGetString lmGetString)
        {
            // The localizer key is built from the enum name, so Mode.OnlyChange asks for
            // "LogProtocol.ModeOnlyChange". Only a null or empty answer falls back to the built-in
            // texts. The result always begins with ": ", so it can follow the entity name
            // directly.
            string result = getTextLogProtocol("Mode" + mode.ToString(), lmGetString);
            if (string.IsNullOrEmpty(result))
                switch (mode)
                {
                    case Mode.None: result = "neznámý"; break;
                    case Mode.All: result = "vše"; break;
                    case Mode.OnlyChange: result = "jen změny"; break;
                    case Mode.AllWithFiles: result = "vše se soubory"; break;
                    case Mode.OnlyChangeWithFiles: result = "jen změny se soubory"; break;
                    case Mode.AllMirror: result = "vše 1:1"; break;
                    case Mode.OnlyChangeMirror: result = "jen změny 1:1"; break;
                    case Mode.AllWithFilesMirror: result = "vše se soubory 1:1"; break;
                    case Mode.OnlyChangeWithFilesMirror: result = "jen změny se soubory 1:1"; break;
                    // Reached for a Mode value not listed above, such as an integer cast to the
                    // enum.
                    default: result = "unknown mode"; break;
                }

            return ": " + result;
            
        }

        private string getTextLogProtocol(string textKey, LanguageManagerGetString lmGetString)
        {
            // Every key is looked up in the "Exchanges" section with the "LogProtocol." prefix.
            // Without a delegate the result is empty, which makes each caller use its built-in
            // fallback text.
            if (lmGetString != null) return lmGetString("Exchanges", "LogProtocol." + textKey);
            else return string.Empty;
        }
        #endregion

    }

    /// <summary>
    /// Name and mode of one exchanged entity as written in the header. XmlSerializer needs the
    /// parameterless constructor to rebuild instances when a header is read back.
    /// </summary>
    public class ExchangeEntityInfo
    {
        #region Fields
        private string _name;
        private Mode _mode;
        #endregion
        
        #region Constructors
        public ExchangeEntityInfo()
        {

        }

        public ExchangeEntityInfo(string name, Mode mode)
        {
            Name = name;
            Mode = mode;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>The mode.</value>
        [XmlAttribute]
        public Mode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }
        #endregion
    }
}
