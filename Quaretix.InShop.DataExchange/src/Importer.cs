/*
 * Imports one XML data file into business objects of a single ISObjectType, matching file records
 * to database objects by external ID and recording per-record outcomes in RecordCounts and an
 * import-error table. Import resolves the object type and counters, loads the document (from a
 * data connector's reader or from DataFile, optionally XSL-transformed) and derives the import
 * mode. It then may run a configured pre-import method, chooses a reader by mode and record count,
 * and hands it to importData. importData works in phases: walk the reader's objects to update,
 * skip or delete them; run deferred deletions; create objects for file records left unmatched;
 * then retry objects whose save hit certain known errors. Progress events with an out Cancel flag
 * let the caller stop between records, and BusinessCore caching flags plus _Mode are shared state
 * set in Import and read during importData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using System.Xml;
using System.Xml.Xsl;

using System.Threading;

using System.IO;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;

using Quaretix.InShop.DataConnectors;

using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.General;
using System.Xml.XPath;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// One instance holds the settings for an import run, and its _cancelled flag spans every
    /// Import call made on it. Callers set DataFile, ExchConfig and the optional flags before
    /// calling Import, then read Mode, RecordCounts and PicturesInfos afterwards.
    /// </summary>
    public class Importer
    {
        #region "Delegates"

        #region ReadIdentities
        /// <summary>
        /// Raised with a position while the reader collects record identities. Import attaches
        /// CatchReadIdentities to the reader only around its ReadObjectInfo call, and
        /// CatchReadIdentities forwards the value to OnReadIdentities when a handler exists.
        /// </summary>
        public delegate void ReadIdentities(int position);
        #region event OnReadIdentities

        public event ReadIdentities OnReadIdentities;
        public void CatchReadIdentities(int position)
        {
            if (OnReadIdentities != null)
                OnReadIdentities(position);
        }
        #endregion
        #endregion

        /// <summary>
        /// OnInitAction is raised with -1 at the start of Import, before any count is known;
        /// OnInitActionCount later receives the reader's object count plus the number of identities
        /// found in the file, as the maximum for the whole run.
        /// </summary>
        public delegate void InitAction(int maxprogress);
        #region event OnInitAction

        public event InitAction OnInitAction;
        #endregion

        #region event OnInitActionCount

        public event InitAction OnInitActionCount;
        #endregion

        /// <summary>
        /// Every delegate with an out Cancel parameter lets the handler stop the run: when it comes
        /// back true, importData returns CANCELLED at once, skipping any later phase, the final
        /// flush and the finish events.
        /// </summary>
        public delegate void InitCompare(int count, out bool Cancel);
        public event InitCompare OnInitCompare;

        /// <summary>
        /// position is the running Position counter from importData, which grows by one per reader
        /// object and once more for each object matched to a file record; compared is the loop
        /// index plus one.
        /// </summary>
        public delegate void Comparing(int position, int compared, string identity, out bool Cancel);
        public event Comparing OnComparing;

        public delegate void FinishCompare(int count);
        public event FinishCompare OnFinishCompare;

        public delegate void InitAdd(int count, out bool Cancel);
        public event InitAdd OnInitAdd;

        public delegate void Adding(int position, int inserted, string identity, out bool Cancel);
        public event Adding OnAdding;

        /// <summary>
        /// Raised from XmlReader_OnProgress while an XmlDocumentHolder preloads data; status is the
        /// event's UserState only when that is a string, otherwise null.
        /// </summary>
        public delegate void Preloading(int position, int maxCount, string status, out bool Cancel);
        public event Preloading OnPreloading;

        public delegate void FinishAdd(int count);
        public event FinishAdd OnFinishAdd;

        /// <summary>
        /// Receives the final EnumFinishState cast to int, raised only when importData reaches its
        /// end without cancelling.
        /// </summary>
        public delegate void FinishAction(int FinishState);
        public event FinishAction OnFinishAction;


        #endregion

        /// <summary>
        /// The numeric values matter because ForcedImportType is cast straight to this enum and
        /// importData passes (int)_Mode to the data connector's GetCanDeleteItem.
        /// </summary>
        public enum EnumImportMode
        {
            ALL = 0,
            CHANGES = 1,
            BIND = 2,
            BIND_CHANGES = 3
        }

        #region internal vars

        /// <summary>
        /// Default ceiling on the document's record count below which CHANGES and BIND_CHANGES use
        /// ChangeItemReader; at or above it the all-items readers are used. ActionParams entry
        /// ImportChangeLimitCount replaces it.
        /// </summary>
        const int BULHAR_MAX_BORDER_CHANGEMODE = 1000;

        private BusinessCore _BusinessCore;
        private UserData _UserData = null;
        /// <summary>
        /// Set when importData returns CANCELLED and not reset here; every later Import call on the
        /// same instance returns SKIPPED before touching any data.
        /// </summary>
        private bool _cancelled = false;
        private RecordCounts _RecordCounts = null;


        private string _ExportConfig;
        private XmlDocument _Data;
        private bool _PagingEnabled = false;
        private string _DataFile;
        /// <summary>
        /// Resolved from the configuration name in Import; supplies the primary key for readers,
        /// the type for new objects in the insert phase and the type key in WriteImportError.
        /// </summary>
        private ISObjectType isobjecttype;
        private string _ConfigName;
        /// <summary>
        /// Overwritten by SetDocumentMode on every Import, and switched from BIND_CHANGES to
        /// CHANGES when ChangeItemReader is chosen; importData branches on this field, not on the
        /// reader type.
        /// </summary>
        private EnumImportMode _Mode = EnumImportMode.CHANGES;
        private bool _OnlyInsert = false;
        private bool _ImportDisabled = false;
        private bool _Bind;
        private string _ActionName;
        /// <summary>
        /// -1 means no forced mode; any value from zero up makes SetDocumentMode cast it to
        /// EnumImportMode and ignore the document's Mode and ImportType attributes.
        /// </summary>
        private int _ForcedImportType = -1;
        /// <summary>
        /// An empty string means no transform; a non-empty path also stops loadDataDocument from
        /// building a file-based XmlDocumentHolder.
        /// </summary>
        private string _XslTransformFile = string.Empty;
        private ExchConfig _config;
        private EnumLocalImportVersionRule _LocalRule;
        private EnumServerImportVersionRule _ServerRule;

        private bool _CreatePictureList;
        private bool _AddToPictureListEnabled;
        /// <summary>
        /// Filled by InsertPictureInfo under a lock on the list itself, and never cleared here, so
        /// repeated Import calls add to the same list.
        /// </summary>
        private List<PictureInfo> _PicturesInfos = new List<PictureInfo>();
        private string _FileDirectory = null;

        #endregion

        /// <summary>
        /// Constructor for import tool
        /// </summary>
        /// <param name="inBusinessCore"></param>
        public Importer(BusinessCore inBusinessCore)
        {
            _BusinessCore = inBusinessCore;
        }

        /// <summary>
        /// Constructor for bussines server with user data
        /// </summary>
        /// <param name="inBusinessCore"></param>
        public Importer(BusinessCore inBusinessCore, UserData userData)
        {
            // With user data the importer can take its XML reader from the data connector, share
            // RecordCounts per object type, read ImportChangeLimitCount and ImportPagingEnabled
            // from ActionParams, and let the connector veto deletions.
            _BusinessCore = inBusinessCore;
            _UserData = userData;
        }

        /// <summary>
        /// Ruzum mozn; emulovat cteci mehanismus. Kvuli tomu musi user data tridy obsahovat
        /// vnitrni instanci tridy, ktera emulovane data poskytuje
        /// </summary>
        /// <returns></returns>
        public bool IsXMLReaderInDataConnectorEmulated()
        {
            // Returns true only when user data, its DataConnector, that connector's
            // IContinuousDataAccessProvider implementation and its
            // ImplementXmlReaderElementOperations flag are all present; any missing link gives
            // false.
            if (this._UserData != null)
                if (this._UserData.DataConnector != null)
                    if (this._UserData.DataConnector is IContinuousDataAccessProvider)
                        if ((this._UserData.DataConnector as IContinuousDataAccessProvider).ImplementXmlReaderElementOperations)
                            return true;
            return false;
        }

        #region properties


        #region nastaveni exportu
        public string ExportConfig
        {
            get
            {
                return _ExportConfig;
            }
            set
            {
                _ExportConfig = value;
            }
        }

        /// <summary>
        /// Null until Import loads it; afterwards either an XmlDocumentHolder or a plain
        /// XmlDataDocument, depending on the branch taken in loadDataDocument.
        /// </summary>
        public XmlDocument Data
        {
            get
            {
                return _Data;
            }
        }

        /// <summary>
        /// Null until Import runs; then the counter object the run wrote to, which may be shared
        /// through UserData.RecordCounts with earlier runs of the same object type.
        /// </summary>
        public RecordCounts RecordCounts
        {
            get
            {
                return _RecordCounts;
            }
        }

        /// <summary>
        /// Path passed to Data.Load in every branch of loadDataDocument, also when the data
        /// connector supplies the reader.
        /// </summary>
        public string DataFile
        {
            get
            {
                return _DataFile;
            }
            set
            {
                _DataFile = value;
            }
        }

        public bool PagingEnabled
        {
            get
            {
                return _PagingEnabled;
            }
            set
            {
                _PagingEnabled = value;
            }
        }

        /// <summary>
        /// Read-only; reflects the mode actually used only after Import, including the switch from
        /// BIND_CHANGES to CHANGES.
        /// </summary>
        public EnumImportMode Mode
        {
            get
            {
                return _Mode;
            }
        }

        /// <summary>
        /// When true, a matched object is loaded only if it is still in INSERTED state, and objects
        /// found only in the database are never deleted. SetDocumentMode can turn it on from
        /// ImportType but never turns it off.
        /// </summary>
        public bool OnlyInsert
        {
            get
            {
                return _OnlyInsert;
            }
            set
            {
                _OnlyInsert = value;
            }
        }
        
        /// <summary>
        /// Backed by _ImportDisabled. When true, any object whose total save state is INSERTED is
        /// skipped in both phases and counted as an ignored new record.
        /// </summary>
        public bool InsertDisabled
        {
            get
            {
                return _ImportDisabled;
            }
            set
            {
                _ImportDisabled = value;
            }
        }

        public int ForcedImportType
        {
            set
            {
                _ForcedImportType = value;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Does nothing unless cfg.PreImport is set. Loads the assembly by name, finds the class
        /// with case-insensitive lookup, creates an instance and invokes the named method with no
        /// arguments. Every exception inside the try, including the not-found ones thrown here, is
        /// rewrapped below, so the caller only ever sees EPreImportMethodFailed carrying the
        /// original as inner exception.
        /// </summary>
        private void LoadPreImportMethod(ExchConfig cfg)
        {
            try
            {
                if (cfg.PreImport)
                {
                    System.Reflection.Assembly myAssembly;
                    myAssembly = System.Reflection.Assembly.Load(cfg.PreImportAssembly);

                    if (myAssembly != null)
                    {

                        System.Type myType = myAssembly.GetType(cfg.PreImportClass, false, true);

                        if (myType != null)
                        {
                            object myInstance = myAssembly.CreateInstance(cfg.PreImportClass, true);
                            System.Reflection.MethodInfo MI = myType.GetMethod(cfg.PreImportMethod);
                            if (MI != null)
                            {
                                MI.Invoke(myInstance, null);
                            }
                            else
                            {
                                throw new EPreImportMethodFailed(string.Format("Method {0} not found!", cfg.PreImportMethod));
                            }
                        }
                        else
                        {
                            throw new EPreImportMethodFailed(String.Format("Class {0} not found!", cfg.PreImportClass));
                        }
                    }
                    else
                    {
                        throw new EPreImportMethodFailed(String.Format("Assemblz {0} not found!", cfg.PreImportAssembly));
                    }
                }
            }
            catch (Exception ex)
            {
                throw new EPreImportMethodFailed(ex.Message, ex);
            }
        }


        /// <summary>
        /// Reads the root through the XmlDocumentHolder's own DocumentElement when Data is a
        /// holder, and through the XmlDocument member otherwise; SetDocumentMode reads its
        /// attributes from here.
        /// </summary>
        private XmlNode getDataDocumentElement()
        {
            if (this.Data is XmlDocumentHolder)
                return (Data as XmlDocumentHolder).DocumentElement;

            return Data.DocumentElement;
        }

        /// <summary>
        /// Decides _Mode and possibly OnlyInsert or InsertDisabled. A forced type wins outright and
        /// is adjusted for Bind: forced 1 (CHANGES) with Bind set becomes BIND_CHANGES, forced 0
        /// becomes BIND. Without a forced type the Bind flag is not consulted.
        /// </summary>
        private void SetDocumentMode()
        {
            //jestlize vynuceny typ importu...
            if (_ForcedImportType > -1)
            {
                _Mode = (EnumImportMode)_ForcedImportType;
                if (this.Bind && (_Mode == EnumImportMode.ALL))
                    _Mode = EnumImportMode.BIND;
                else if (this.Bind && (_Mode == EnumImportMode.CHANGES))
                    _Mode = EnumImportMode.BIND_CHANGES;
            }
            else
            {
                //mode = all || changes
                string mode = StaticFunctions.GetAttributeValue(this.getDataDocumentElement(), "Mode", string.Empty);
                // Comparison is case-insensitive; a missing Mode attribute (empty default) or an
                // unknown value falls back to CHANGES, so Mode="ALL" gives ALL and Mode="full"
                // gives CHANGES.
                switch (mode.ToLower())
                {
                    case "all":
                        _Mode = EnumImportMode.ALL;
                        break;
                    case "changes":
                        _Mode = EnumImportMode.CHANGES;
                        break;
                    case "bind":
                        _Mode = EnumImportMode.BIND;
                        break;
                    case "bind_changes":
                        _Mode = EnumImportMode.BIND_CHANGES;
                        break;
                    default:
                        _Mode = EnumImportMode.CHANGES;
                        break;
                }
            
                //importtype = onlyinsert
                mode = StaticFunctions.GetAttributeValue(this.getDataDocumentElement(), "ImportType", string.Empty);
                // Only the two listed values have an effect and both only switch a flag on, so a
                // value set earlier on the instance survives a document without ImportType.
                switch (mode.ToLower())
                {
                    case "onlyinsert":
                        OnlyInsert = true;
                        break;
                    case "importdisabled":
                        InsertDisabled = true;
                        break;
                    default:
                        break;
                }
            }
        }


        ///<summary>
        ///priznak tzv. bind importu. Jedna se o import, kdy se ma pri
        ///loadu nacist pouze primarni cast objektu. Dalsi part se samozrejme taky
        ///vytvori a musi se naplnit vlastnosti partu, ale vlasntosti primarniho objektu
        ///se nenactou.
        ///</summary>
        public bool Bind
        {
            get
            {
                return this._Bind;
            }
            set
            {
                this._Bind = value;
            }
        }

        /// <summary>
        /// The count compared with the change-reader limit in Import: for a holder its RecordNodes,
        /// otherwise every child node of the root, text and comment nodes included.
        /// </summary>
        private int getChildNodesCount()
        {
            if (this.Data is XmlDocumentHolder)
                return (Data as XmlDocumentHolder).RecordNodes.Count;


            return Data.DocumentElement.ChildNodes.Count;
        }

        /// <summary>
        /// Bridges holder progress to OnPreloading; the handler's out argument is written straight
        /// into e.Cancel, so the holder can see a cancel request.
        /// </summary>
        private void XmlReader_OnProgress(object sender, ProgressEventArgs e)
        {
            if (this.OnPreloading != null)
            {
                string UserState = null;
                if (e.UserState is string)
                {
                    UserState = e.UserState as string;
                }
                this.OnPreloading(e.ProgressPercentage, e.MaxCount, UserState, out e.Cancel);
            }

        }

        /// <summary>
        /// Chooses where _Data comes from, in order: a reader from the data connector wrapped in a
        /// holder; else, with no XSL file, a holder over DataFile; else a plain XmlDataDocument
        /// whose XmlResolver is null, so external references are not fetched while loading.
        /// DataFile is loaded afterwards whichever branch ran.
        /// </summary>
        private void loadDataDocument()
        {

            //pres rozhrani IContinuousDataAccessProvider vybrat spravny Reader
            _Data = null;

            if (this._UserData != null)
            {
                if (this._UserData.DataConnector != null)
                {
                    if (this._UserData.DataConnector is IContinuousDataAccessProvider)
                    {
                        IXmlInshopDocumentReader xmlReader = (this._UserData.DataConnector as IContinuousDataAccessProvider)
                            .GetXmlReader();

                        if (xmlReader != null)
                        {
                            this._Data = new XmlDocumentHolder(xmlReader, this._BusinessCore.ServerMode);
                            (this._Data as XmlDocumentHolder).OnProgress +=
                                new ProgressEventHandler(XmlReader_OnProgress);
                        }
                    }
                }
            }

            //Pokud jiz mame query na data ....nebudume prejmenovavat docement element
            bool modifyMainElement = true;
            // With an XSL file the document must remain something TransformXml can transform and
            // reload, so the file-based holder branch is skipped; a connector-supplied holder is
            // still kept.
            if (this._XslTransformFile != string.Empty)
                modifyMainElement = false;

            if (_Data == null && modifyMainElement)
            {
                XmlDocumentHolder tempCheckerDoc = new XmlDocumentHolder(DataFile, true, this._BusinessCore.ServerMode);

                XmlNode root = tempCheckerDoc.RootNode;
            }

            if (_Data == null && modifyMainElement)
                _Data = new XmlDocumentHolder(DataFile, true, this._BusinessCore.ServerMode);
            else //nacteme jiz existujici dokument
            {
                if (_Data == null)
                {
                    _Data = new XmlDataDocument();
                    _Data.XmlResolver = null;
                }
            }
            Data.Load(DataFile);
        }

        /// <summary>
        /// Only an XmlDocumentHolder is released; a plain XmlDataDocument is left as it is. Import
        /// calls this after importData returns normally.
        /// </summary>
        public void releaseDataDocument()
        {
            if (this._Data != null)
                 if (this._Data is XmlDocumentHolder)
                     (this._Data as XmlDocumentHolder).Release();
        }

        /// <summary>
        /// The override applies only when ActionParams holds ImportChangeLimitCount boxed as an
        /// int; a long or string value is ignored and 1000 is returned. With the key set to 5000, a
        /// 3000-record file in CHANGES mode uses ChangeItemReader instead of the all-items reader.
        /// </summary>
        private int GetChangeReaderLimitCount(UserData userData)
        {
            int borderValue = BULHAR_MAX_BORDER_CHANGEMODE; //nutne zvetsit, tim se zpomali uvodni faze importu (vyhodnoceni zmen), ale zrychli se celkovy import, jelikoz zmensi pocet INSERT pres odkazy a provede se to vsechno v rade
            if ((userData != null)
                && (userData.ActionParams != null)
                && (userData.ActionParams.ContainsKey("ImportChangeLimitCount"))
                && (userData.ActionParams["ImportChangeLimitCount"] is int))
                borderValue = (int)userData.ActionParams["ImportChangeLimitCount"];

            return borderValue;
        }

        /// <summary>
        /// Nacte data z XML souboru do vnitriho DataReaderu
        /// </summary>
        /// <param name="ConfigName"></param>
        public EnumFinishState Import(string ConfigName)
        {
            // Manufacturer caching is switched off at the start and again after the run, so it
            // stays off while importData saves objects.
            _BusinessCore.CanUseManufacturerCache = false;

            _ConfigName = ConfigName;
            if (_cancelled)
                return EnumFinishState.SKIPPED;

            if (this.OnInitAction != null)
                this.OnInitAction(-1);

            //nacteni zakodovanych vychoich hodnot
            List<DefaultProps> defaultProps = null;
            // Also returns default property values that are handed to the all-items readers and
            // assigned to whichever reader is chosen.
            this.isobjecttype = StaticFuncs.GetIsObjectType(_BusinessCore, ConfigName, out defaultProps);
            if (this.isobjecttype == null)
                throw new EISObjectTypeNotExists(ConfigName);


            // ziskani interfacu obsahujiciho informace o poctech importovanych objektu
            RecordCounts recordCounts;

            // With registered counters in user data, each object type gets one shared
            // RecordCounts, so several Import calls for the same type add into it; otherwise a
            // fresh, unshared instance is used.
            if (_UserData != null)
            {
                if (_UserData.RecordCounts != null)
                {
                    _UserData.RecordCounts.EnsureObjectType(isobjecttype.IDISObjectType);
                    recordCounts = _UserData.RecordCounts[isobjecttype.IDISObjectType];
                }
                else
                    recordCounts = new RecordCounts(); // bez registrace v userData nema smysl
            }
            else
            {
                recordCounts = new RecordCounts();
            }
            _RecordCounts = recordCounts;

            // Nacist data
            loadDataDocument();
            // The transform runs before SetDocumentMode, so Mode and ImportType are read from the
            // transformed output, not from the source file.
            if (_XslTransformFile != string.Empty)
                TransformXml();

            //urceni modu a importtype z dokumentu
            SetDocumentMode();

            // The pre-import method runs after the data is loaded and the mode is known but before
            // any reader touches the database.
            if (this.ExchConfig != null)
                if (this.ExchConfig.PreImport == true)
                    this.LoadPreImportMethod(this.ExchConfig);

            IObjectReader dataReader = null;
            int maxCount = getChildNodesCount();

            // Worked case with the default limit of 1000: CHANGES with 800 records uses
            // ChangeItemReader and clears ExchangeAllMode; with 1500 records it uses
            // AllItemsReaderForImport, a branch that does not assign ExchangeAllMode. ALL always
            // uses the all-items reader and sets the flag.
            switch (Mode)
            {
                case EnumImportMode.ALL:
                    _BusinessCore.ExchangeAllMode = true; //priznak, ze prvky se nacitaji do ExchID						
                    dataReader = new AllItemsReaderForImport(this.isobjecttype.PrimaryKey, this._BusinessCore, this.Data, defaultProps);
                    break;
                case EnumImportMode.CHANGES:
                    if (maxCount < this.GetChangeReaderLimitCount(_UserData))
                    {
                        dataReader = new ChangeItemReader(this.isobjecttype.PrimaryKey, this._BusinessCore, this.Data);
                        _BusinessCore.ExchangeAllMode = false;
                    }
                    else
                        dataReader = new AllItemsReaderForImport(this.isobjecttype.PrimaryKey, this._BusinessCore, this.Data, defaultProps);
                    break;
                case EnumImportMode.BIND:
                    dataReader = new BindItemsReaderForImport(this.isobjecttype.PrimaryKey, this._BusinessCore, this.Data, this.ExchConfig);
                    break;
                case EnumImportMode.BIND_CHANGES:
                    if (maxCount < this.GetChangeReaderLimitCount(_UserData))
                    {
                        dataReader = new ChangeItemReader(this.isobjecttype.PrimaryKey, this._BusinessCore, this.Data);
                        // Downgrading _Mode here makes importData take the non-bind paths for the
                        // rest of this run, matching the change reader that was picked.
                        this._Mode = EnumImportMode.CHANGES;
                        _BusinessCore.ExchangeAllMode = false;
                    }
                    else
                    {
                        dataReader = new BindItemsReaderForImport(this.isobjecttype.PrimaryKey, this._BusinessCore, this.Data, this.ExchConfig);
                    }
                    break;
            }

            //paging pouze u bulharu...
            if ((dataReader is AllItemsReaderForImport) && (!(dataReader is BindItemsReaderForImport)))
            {
                if (_UserData != null)
                {
                    if ((_UserData.ActionParams != null) && _UserData.ActionParams.ContainsKey("ImportPagingEnabled") && (_UserData.ActionParams["ImportPagingEnabled"] is bool))
                    {
                        bool pagingEnabled = (bool)_UserData.ActionParams["ImportPagingEnabled"];
                        if (pagingEnabled)
                            (dataReader as AllItemsReaderForImport).PagingEnabled = true;
                    }
                }
                if (this._PagingEnabled)
                    (dataReader as AllItemsReaderForImport).PagingEnabled = true;
            }

            // - naplneni idu objektu v Hashtable
            dataReader.DefaultProps = defaultProps;
            ((IImportItems)dataReader).OnReadIdentities += new Quaretix.InShop.DataExchange.ReadIdentities(CatchReadIdentities);
            ((IImportItems)dataReader).ReadObjectInfo();
            ((IImportItems)dataReader).OnReadIdentities -= new Quaretix.InShop.DataExchange.ReadIdentities(CatchReadIdentities);

            // Object caching is turned off and its counters reset before the run, so the
            // statistics block below only logs if something re-enables caching during importData.
            _BusinessCore.ISObjectCachingEnabled = false;
            _BusinessCore.ResetContainerCounter();

            #region "Import");

            // Cancellation is remembered on the instance; WITHERRORS and SUCCESS are returned to
            // the caller unchanged.
            EnumFinishState finish = importData(dataReader, recordCounts);
            if (finish == EnumFinishState.CANCELLED)
                _cancelled = true;

            #endregion

            #region "release resources")


            releaseDataDocument();
            #region STATISTIKA CACHE (zatim na nic nemusime pouzit, nez pro ucely debugu)
            if (this._BusinessCore.ISObjectCachingEnabled)
            {
                double successRatio = 0;
                // Hit ratio in percent, guarded against a zero get count; 40 hits out of 200 gets
                // logs 20.0%.
                if (this._BusinessCore.ContainerGetCount > 0) successRatio = 100.0 * this._BusinessCore.ContainerHitCount / this._BusinessCore.ContainerGetCount;
                this.DebugLog(String.Format("ISObjectCaching - count of get: {0}, count of hit: {1}, success ratio: {2:f1}%",
                _BusinessCore.ContainerGetCount, _BusinessCore.ContainerHitCount, successRatio));
            }
            #endregion
            // Leaves BusinessCore with object caching off and its container and manufacturer cache
            // emptied, so nothing loaded in this run carries over to the next one.
            this._BusinessCore.ISObjectCachingEnabled = false;
            this._BusinessCore.ClearContainer();
            this._BusinessCore.ClearManufacturerCache();
            _BusinessCore.CanUseManufacturerCache = false;
            return finish;
            #endregion
        }


        public string XslTransformFile
        {
            get
            {
                return this._XslTransformFile;
            }
            set
            {
                this._XslTransformFile = value;
            }
        }
        /// <summary>
        /// Runs the stylesheet over the current _Data into an in-memory stream, then reloads the
        /// same _Data object from that stream, so callers holding Data see the transformed content.
        /// The flush must precede rewinding the stream or part of the output would be missing;
        /// closing the writer also closes the stream.
        /// </summary>
        private void TransformXml()
        {
            XslCompiledTransform xslTransformer = new XslCompiledTransform();

            xslTransformer.Load(this._XslTransformFile);

            MemoryStream ms = new MemoryStream();
            XmlTextWriter xmlWriter = new XmlTextWriter(ms, null);

            xslTransformer.Transform(this._Data, xmlWriter);

            xmlWriter.Flush();
            ms.Position = 0;
            this._Data.Load(xmlWriter.BaseStream);

            xmlWriter.Close();
        }

        /// <summary>
        /// Jmeno akce importu, chceme jej znat, abychom mohli zalogovat do protokoliu
        /// </summary>
        public string ActionName
        {
            get
            {
                return _ActionName;
            }
            set
            {
                _ActionName = value;
            }
        }

        /// <summary>
        /// Must be set before Import: every LoadFromXml call passes its RootItem, the bind reader
        /// receives it, and its PreImport settings drive LoadPreImportMethod.
        /// </summary>
        public ExchConfig ExchConfig
        {
            get
            {
                return this._config;
            }
            set
            {
                this._config = value;
            }
        }

        public EnumLocalImportVersionRule localRule
        {
            get
            {
                return _LocalRule;
            }
            set
            {
                _LocalRule = value;
            }
        }

        public EnumServerImportVersionRule ServerRule
        {
            get
            {
                return this._ServerRule;
            }
            set
            {
                this._ServerRule = value;
            }
        }

        /// <summary>
        /// Grows only while CreatePictureList and AddToPictureListEnabled are both true during
        /// loading of objects.
        /// </summary>
        public List<PictureInfo> PicturesInfos
        {
            get
            {
                return this._PicturesInfos;
            }
        }

        /// <summary>
        /// Priznak - chceme generovat seznam obrazku, ktere je potreba se synchronizovat
        /// </summary>
        public bool CreatePictureList
        {
            get
            {
                return this._CreatePictureList;
            }
            set
            {
                this._CreatePictureList = value;
            }
        }


        /// <summary>
        /// Priznak - muzeme pridavat definici obrazku do seznamu obrazku, ktere je potreba se synchronizovat
        /// </summary>
        public bool AddToPictureListEnabled
        {
            get
            {
                return this._AddToPictureListEnabled;
            }
            set
            {
                this._AddToPictureListEnabled = value;
            }
        }

        /// <summary>
        /// Gets the object's picture infos first, then rewrites the object's file paths when
        /// FileDirectory is set, and appends every info whose Path is not the empty string under a
        /// lock on the shared list. A null result from GetPictureInfos adds nothing.
        /// </summary>
        private void InsertPictureInfo(BaseBusinessObject busObject)
        {
            PictureInfo[] piList = busObject.GetPictureInfos();

            if (!String.IsNullOrEmpty(this._FileDirectory))
                busObject.ReUpdateFilePaths(this._FileDirectory);

            if (piList != null)
            {
                lock (this._PicturesInfos)
                {
                    foreach (PictureInfo item in piList)
                    {
                        if (item.Path != string.Empty)
                        {
                            this._PicturesInfos.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When non-empty, each object passed to InsertPictureInfo has ReUpdateFilePaths called
        /// with this directory.
        /// </summary>
        public string FileDirectory
        {
            get
            {
                return this._FileDirectory;
            }
            set
            {
                this._FileDirectory = value;
            }
        }

        /// <summary>
        /// Both overloads are silent no-ops when BusinessCore has no Logger.
        /// </summary>
        private void DebugLog(string line)
        {
            if (_BusinessCore.Logger != null)
                _BusinessCore.Logger.Write(line);
        }

        private void DebugLog(string line, Exception e)
        {
            if (_BusinessCore.Logger != null)
                _BusinessCore.Logger.LogError(line, e);
        }

        /// <summary>
        /// First phase walks the reader's objects (database side): a file record with the same
        /// external ID means load or skip, no file record means a possible deletion. Deferred
        /// deletions follow, then the second phase creates objects for file records not consumed,
        /// then objects whose save hit a recognised error are saved again.
        /// </summary>
        private EnumFinishState importData(IObjectReader dataReader, RecordCounts recordCounts)
        {
            // Stays UNDEFINED unless a record fails, when it becomes WITHERRORS; an untouched
            // UNDEFINED is turned into SUCCESS at the end.
            EnumFinishState result = EnumFinishState.UNDEFINED;

            BaseBusinessObject bo = null;
            BaseObjectInfo info = null;

            bool cancel = false;

            DebugLog("ImportData START: Action=" + ActionName + ", dataReader.count=" + dataReader.Count.ToString() + ", identities.Count=" + ((IImportItems)dataReader).IDs.Count.ToString());

            //pripravime si pole ISObjectu, ktere v ID nejsou
            Hashtable identities = ((IImportItems)dataReader).IDs;

            // An enabled cache is replaced by a fresh, disabled CacheManager for the rest of the
            // run.
            if (_BusinessCore.Cache.Enabled)
            {
                _BusinessCore.Cache = new CacheManager();
                _BusinessCore.Cache.Enabled = false;
            }

            int Position = 0;
            if (this.OnInitActionCount != null) 
                OnInitActionCount(dataReader.Count + identities.Count);
            if (this.OnInitCompare != null) 
                OnInitCompare(dataReader.Count, out cancel);
            if (cancel)
                return EnumFinishState.CANCELLED;

            // Taken before any save of this run; getIsObjectEditedNow compares created and changed
            // stamps against it to tell edited from unchanged objects.
            DateTime compareTime = DateTime.Now;
            if (recordCounts == null)
                recordCounts = new RecordCounts();

            // idsCount starts at the number of file records and loses one for every record matched
            // in the first phase; what remains is passed to OnInitAdd as the expected number of
            // additions. Example: 120 file records, 100 matched, OnInitAdd receives 20.
            int idsCount = identities.Count;
            int readerCount = dataReader.Count;
            bool compareStatisticsFirstTime = false;

            // Only a counter object whose TotalCountInFile is still zero gets the file and
            // database totals, and only then are existing, unchanged and ignored-new records
            // counted; a second run into a shared counter skips those statistics.
            if (recordCounts.TotalCountInFile == 0)
            {
                recordCounts.TotalCountInFile = identities.Count;
                recordCounts.OriginalCountInDB = readerCount;
                compareStatisticsFirstTime = true;
            }

            bool pagingEnabled = false;
            if (dataReader is AllItemsReader)
            {
                pagingEnabled = ((AllItemsReader)dataReader).PagingEnabled;
            }

            int notDeletedCount = 0;
            int deletedSaveCount = 0;

            #region Mazaci staronovy princip - je treba smazat objekty, ktere nemaji existovat - delete
            //objekty za importovanym katalogem si budeme pamatovat v deleteList, na konci zpracovani je oddelame
            System.DateTime progressTime = DateTime.Now;
            // Both deferred-deletion lists exist only with paging, and every branch that adds to
            // them also requires pagingEnabled, so with paging off they stay null and deletions
            // happen inline.
            System.Collections.Generic.List<BaseObjectDataInfo> deleteList = null;
            List<ISObjectBase> deleteListByQuery = null;
            if (pagingEnabled)
            {
                deleteList = new List<BaseObjectDataInfo>();
                deleteListByQuery = new List<ISObjectBase>();
            }
            #endregion
            // Collects objects whose save failed with EDELETELASTDEPARTMENT,
            // EDELETELASTCATEGORIZATION or DUPLICATECATALOGUENUMBER; they are saved again after
            // the insert phase and are not counted as failures in the first phase.
            List<BaseBusinessObject> problematicList = new List<BaseBusinessObject>();

            string resultCountQuery = string.Empty;
            if (dataReader is AllItemsReader)
            {
                AllItemsReader areader = dataReader as AllItemsReader;
                resultCountQuery = areader.Collection.UsedQuery;
            }

            // Each pass opens a tracer entry that the finally below closes, so the tracer is
            // balanced even when the loop body throws or returns.
            for (int i = 0; i < dataReader.Count; i++)
            {
                _BusinessCore.WriteTracer("ImportData", ActionName, i.ToString());
                Position++;
                try
                {
                    #region "Loading object");
                    bo = dataReader.GetObject(i);
                    string tmpResultQueryUsed = string.Empty;
                    if (dataReader is AllItemsReader)
                    {
                        AllItemsReader areader = dataReader as AllItemsReader;
                        tmpResultQueryUsed = areader.Collection.UsedQuery;
                    }

                    // A null object is not caught by the per-record handler: this exception is
                    // thrown outside the inner try and leaves importData and Import, carrying the
                    // paging flag, counts, index and the reader's last query for diagnosis.
                    if (bo == null)
                    {
                        int tmpDeleteListCount = -1;
                        if (deleteList != null)
                            tmpDeleteListCount = deleteList.Count;

                        throw new NullReferenceException(
                            "Objekt vraceny DataReaderem je NULL. isPaging=" + pagingEnabled.ToString()
                            + ", Count=" + dataReader.Count.ToString()
                            + ", Index=" + i.ToString()
                            + ", Deleted count=" + recordCounts.DeletedCount.ToString()
                            + ", DeleteList.Count=" + tmpDeleteListCount.ToString()
                            + "\n  - CountQuery: " + resultCountQuery
                             + "\n\n  - Last used query: " + tmpResultQueryUsed + "\n"
                       );
                    }

                    // Tracks what the object was about to become so a failure increments the
                    // matching failed-add, failed-edit or failed-delete counter in the catch
                    // below.
                    EnumSaveState beforeObjectPrepare = EnumSaveState.UPDATED;

                    bo.PrepareForUpdate();
                    if (bo is ISObjectBase)
                        StaticFuncs.SetInitProps(this._BusinessCore, this._ConfigName, bo as ISObjectBase);

                    String tmpExternalID;
                    // In bind modes the object may itself be an ISObject holding the external ID;
                    // otherwise the ID is read through the ISObject of an ISObjectBase.
                    if ((_Mode == EnumImportMode.BIND) || (_Mode == EnumImportMode.BIND_CHANGES))
                    {
                        if (bo is ISObject)
                            tmpExternalID = (bo as ISObject).ExternalID;
                        else
                            tmpExternalID = (bo as ISObjectBase).ISObject.ExternalID;
                    }
                    else
                        tmpExternalID = (bo as ISObjectBase).ISObject.ExternalID;

                    DebugLog("- importing object uid=" + tmpExternalID);
                    #endregion

                    //ignorovat pridani noveho objektu, ktery je oznacen ke smazani
                    if ((InsertDisabled) && (bo.GetTotalSaveState() == EnumSaveState.INSERTED))
                    {
                        if (identities.ContainsKey(tmpExternalID))
                        {
                            Position++;
                            (identities[tmpExternalID] as BaseObjectInfo).Node = null;
                        }
                        DebugLog("  adding disabled, ignoring");
                        if (compareStatisticsFirstTime)
                            recordCounts.IncIgnoredNewCount();
                        notDeletedCount++;
                    }
                    else
                    {
                        try
                        {
                            #region "Coomparing objects");
                            // Matched branch: the record exists both in the file and on the
                            // database side. Position is bumped a second time so progress counts
                            // the file record as well.
                            if (identities.ContainsKey(tmpExternalID)) //objekt se nachazi v exportu i v DB - edit nebo skip
                            {
                                idsCount--;
                                Position++;
                                DebugLog("  externalid found in xml");
                                if (compareStatisticsFirstTime && (bo.GetTotalSaveState() != EnumSaveState.INSERTED))
                                    recordCounts.IncExistingCount();


                                if (bo.GetTotalSaveState() == EnumSaveState.INSERTED)
                                    beforeObjectPrepare = EnumSaveState.INSERTED;
                                else
                                    beforeObjectPrepare = EnumSaveState.UPDATED;

                                // With OnlyInsert, an already stored object is left untouched and
                                // counted as ignored editing; only objects still in INSERTED state
                                // are loaded.
                                if (!OnlyInsert || ((bo.GetTotalSaveState() == EnumSaveState.INSERTED)))
                                {
                                    // import existujicich dat                            
                                    if ((_Mode == EnumImportMode.BIND) || (_Mode == EnumImportMode.BIND_CHANGES))
                                    {
                                        info = (BaseObjectInfo)identities[tmpExternalID];
                                        if (bo is ISObject)
                                        {
                                            (bo as ISObject).LoadFromXml((XmlElement)info.Node, this.ExchConfig.RootItem);
                                            if ((bo as ISObject).IsDeleted)
                                                recordCounts.IncDeletedCount();
                                        }
                                        else
                                        {
                                            if (!(bo as ISObjectBase).GetTotalSaveState().Equals(EnumSaveState.INSERTED))
                                            {
                                                beforeObjectPrepare = EnumSaveState.UPDATED;
                                                bool wasObjectAlreadyEdited = getWasObjectAlreadyEdited(bo);
                                                (bo as ISObjectBase).LoadFromXml((XmlElement)info.Node, this.ExchConfig.RootItem);
                                                if (CreatePictureList & AddToPictureListEnabled)
                                                    InsertPictureInfo(bo);

                                                if (!wasObjectAlreadyEdited)
                                                {
                                                    bool wasEdited = this.getIsObjectEditedNow(bo, compareTime);
                                                    if (wasEdited)
                                                        recordCounts.IncEditedCount();
                                                    else if (compareStatisticsFirstTime)
                                                        recordCounts.IncUnchangedCount();
                                                }
                                            }
                                        }
                                        info.releaseNode();
                                        // deletedSaveCount counts objects that were in INSERTED
                                        // state and is reported through OnFinishAdd;
                                        // notDeletedCount counts the others and is reported
                                        // through OnFinishCompare.
                                        if (beforeObjectPrepare == EnumSaveState.INSERTED)
                                            deletedSaveCount++;
                                        else
                                            notDeletedCount++;
                                    }
                                    else
                                    {
                                        // Non-bind path: a new object gets PrefillValues and is
                                        // counted as added; an existing one is counted as deleted,
                                        // edited or unchanged after loading.
                                        bool objectWasCreated = false;
                                        info = (BaseObjectInfo)identities[tmpExternalID];
                                        if (bo.GetTotalSaveState() == EnumSaveState.INSERTED)
                                        {
                                            DebugLog("  adding new record: " + tmpExternalID);
                                            bo.PrefillValues();
                                            objectWasCreated = true;
                                            beforeObjectPrepare = EnumSaveState.INSERTED;
                                        }
                                        else
                                        {
                                            DebugLog("  editing record: " + tmpExternalID);
                                            beforeObjectPrepare = EnumSaveState.UPDATED;
                                            bool wasObjectAlreadyEdited = getWasObjectAlreadyEdited(bo);
                                        }

                                        if (_Mode != EnumImportMode.BIND && _Mode != EnumImportMode.BIND_CHANGES)
                                        {
                                            //tajemny kod tridici objekty pro smazani
                                            bool objectLoad = true;
                                            // With paging in CHANGES mode, a file record with
                                            // Deleted set true for an ISObjectBase is not loaded;
                                            // the object is queued in deleteList and deleted after
                                            // the first phase. Monitor.Enter with the ref flag
                                            // lets the finally release the lock only if it was
                                            // taken.
                                            if (((pagingEnabled) && (_Mode == EnumImportMode.CHANGES)) && (info.Node.Attributes["Deleted"] != null))
                                            {
                                                if ((StaticFunctions.BoolFromString(info.Node.Attributes["Deleted"].Value))
                                                    && (bo is ISObjectBase))
                                                {
                                                    objectLoad = false;

                                                    bool locked = false;    //bezpecne pouziti objektoveho seznamu
                                                    try
                                                    {
                                                        Monitor.Enter(deleteList, ref locked);
                                                        deleteList.Add(
                                                            new BaseObjectDataInfo(
                                                                info,
                                                                bo as ISObjectBase
                                                                )
                                                            );
                                                    }
                                                    finally
                                                    {   //cokoliv se stane, odemkni seznam synchronizace
                                                        if (locked)
                                                            Monitor.Exit(deleteList);
                                                    }
                                                }
                                            }
                                            #region LOAD FROM XML

                                            if (objectLoad)
                                            {
                                                DebugLog("  calling LoadFromXml");
                                                bo.LoadFromXml((XmlElement)info.Node, this.ExchConfig.RootItem);

                                                DebugLog("  SUCCESS LoadFromXml");
                                                if (CreatePictureList & AddToPictureListEnabled)
                                                    InsertPictureInfo(bo);
                                            }
                                            #endregion
                                        }

                                        info.releaseNode();

                                        if (beforeObjectPrepare == EnumSaveState.INSERTED)
                                            deletedSaveCount++;
                                        else
                                            notDeletedCount++;

                                        // Counting rule: created objects count as added; otherwise
                                        // an object marked deleted counts as deleted, an object
                                        // created or changed since compareTime as edited, and
                                        // anything else as unchanged only on the first statistics
                                        // pass.
                                        if (objectWasCreated)
                                            recordCounts.IncAddedCount();
                                        else
                                        {
                                            if ((bo as ISObjectBase).IsDeleted)
                                            {   // podstata XML exportu je taková, že mnohdy výsledkem exportu není prázdná sada prvků, ale prvky v ní mají atribut Deleted=1
                                                recordCounts.IncDeletedCount();
                                            }
                                            else
                                            {
                                                bool wasEdited = this.getIsObjectEditedNow(bo, compareTime);
                                                if (wasEdited)
                                                    recordCounts.IncEditedCount();
                                                else
                                                    if (compareStatisticsFirstTime)
                                                        recordCounts.IncUnchangedCount();
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    recordCounts.IncIgnoredEditingCount();
                                    DebugLog("  editing disabled, record ignored: " + tmpExternalID);
                                    info = (BaseObjectInfo)identities[tmpExternalID];
                                    info.releaseNode();
                                }
                            }
                            #endregion
                            else
                            {
                                #region "Objekt ozanol jen v DB, je nutne zkontrolovat zda muze byt smazan"
                                // Database-only branch. Deletion needs OnlyInsert off, the data
                                // connector's consent when one exists, ALL mode and a non-built-in
                                // object. In CHANGES or bind modes such objects are only counted
                                // as ignored deletions.
                                beforeObjectPrepare = EnumSaveState.DELETED;
                                bool deleted = false;
                                bool registeredDelete = false;
                                if (!OnlyInsert)
                                {
                                    bool deletable = true;
                                    if (this._UserData != null)
                                        if (this._UserData.DataConnector != null)
                                            deletable = this._UserData.DataConnector.GetCanDeleteItem(bo, this._ConfigName, this.ExchConfig.RootItem, (int)this._Mode);

                                    if (deletable)
                                        if (_Mode == EnumImportMode.ALL)
                                        {
                                            bool builtIn = false;
                                            if (bo is ISObjectBase)
                                                builtIn = (bo as ISObjectBase).ISObject.BuiltIn;
                                            if (bo is ISObject)
                                                builtIn = (bo as ISObject).BuiltIn;

                                            if (!builtIn)
                                            {
                                                deletable = true;
                                                // With paging an ISObjectBase is not deleted now but
                                                // queued in deleteListByQuery; registeredDelete
                                                // keeps it from also being counted as an ignored
                                                // deletion.
                                                if (pagingEnabled)
                                                    if (bo is ISObjectBase)
                                                    {
                                                        deletable = false;
                                                        registeredDelete = true;
                                                        bool locked = false;
                                                        try
                                                        {
                                                            Monitor.Enter(deleteListByQuery, ref locked);
                                                            deleteListByQuery.Add(bo as ISObjectBase);
                                                        }
                                                        finally
                                                        {
                                                            if (locked)
                                                                Monitor.Exit(deleteListByQuery);
                                                        }
                                                    }

                                                if (deletable)
                                                {
                                                    // SignedAsDeleted followed by Save performs the
                                                    // deletion inline; notDeletedCount below is bumped
                                                    // for every ALL-mode candidate, whether or not it
                                                    // was deleted.
                                                    bo.SignedAsDeleted(false);
                                                    bo.Save();
                                                    deleted = true;
                                                }
                                            }
                                            notDeletedCount++;
                                        }
                                }
                                if (deleted)
                                    recordCounts.IncDeletedCount();
                                else if (!registeredDelete)
                                    recordCounts.IncIgnoredDeletingCount();
                                #endregion
                            }
                        }
                        #region chyceni chyb v 1. fazi
                        catch (Exception ex)
                        {
                            DebugLog("ERROR saving record " + tmpExternalID + ": ", ex);
                            // The error codes are searched through the exception chain; the three
                            // recognised codes send the object to problematicList for a later
                            // retry, with no error record and no change to the result.
                            if (StaticFunctions.ExceptionDeepSearch(ex, "EDELETELASTDEPARTMENT", false, true, false, false, false, false, null))
                            {
                                bool locked = false;
                                try
                                {
                                    Monitor.Enter(problematicList, ref locked);
                                    problematicList.Add(bo);
                                }
                                finally
                                {
                                    if (locked)
                                        Monitor.Exit(problematicList);
                                }
                            }
                            else
                                if (StaticFunctions.ExceptionDeepSearch(ex, "EDELETELASTCATEGORIZATION", false, true, false, false, false, false, null))
                                {
                                    bool locked = false;
                                    try
                                    {
                                        Monitor.Enter(problematicList, ref locked);
                                        problematicList.Add(bo);
                                    }
                                    finally
                                    {
                                        if (locked)
                                            Monitor.Exit(problematicList);
                                    }
                                }
                                else
                                    if (StaticFunctions.ExceptionDeepSearch(ex, "DUPLICATECATALOGUENUMBER", false, true, false, false, false, false, null))
                                    {
                                        bool locked = false;
                                        try
                                        {
                                            Monitor.Enter(problematicList, ref locked);
                                            problematicList.Add(bo);
                                        }
                                        finally
                                        {
                                            if (locked)
                                                Monitor.Exit(problematicList);
                                        }
                                    }
                                    else
                                    {
                                        // A reader exception flagged breakOnError is rethrown and
                                        // ends the whole import; other errors are logged per
                                        // record and the loop continues.
                                        if (ex is EXmlInshopDocumentReader)
                                            if ((ex as EXmlInshopDocumentReader).breakOnError)
                                                throw;

                                        result = EnumFinishState.WITHERRORS;
                                        string protocolIdentity = null;
                                        try
                                        {
                                            // The identity written with the error starts from
                                            // ProtocolIdentity for an ISObjectBase, else the
                                            // external ID, and may gain a suffix: an Account whose
                                            // error has EACCOUNTALREADYEXISTS gets Login='...'
                                            // appended after a comma, or alone if the identity was
                                            // empty.
                                            protocolIdentity = bo is ISObjectBase ? (bo as ISObjectBase).ProtocolIdentity : tmpExternalID;
                                        }
                                        catch
                                        { }
                                        try
                                        {
                                            if (StaticFunctions.ExceptionDeepSearch(ex, "DUPLICATECATALOGUENUMBER", false, true, false, false, false, false, null))
                                            {
                                                if (bo is Product)
                                                {
                                                    if (String.IsNullOrEmpty(protocolIdentity))
                                                        protocolIdentity = String.Empty;
                                                    else
                                                        protocolIdentity += ", ";
                                                    protocolIdentity += "CatNum='" + (bo as Product).CatalogueNumber + "'";
                                                }
                                            }
                                            else
                                                if (StaticFunctions.ExceptionDeepSearch(ex, "EACCOUNTALREADYEXISTS", false, true, false, false, false, false, null))
                                                {
                                                    if (bo is Account)
                                                    {
                                                        if (String.IsNullOrEmpty(protocolIdentity))
                                                            protocolIdentity = String.Empty;
                                                        else
                                                            protocolIdentity += ", ";
                                                        protocolIdentity += "Login='" + (bo as Account).Username + "'";
                                                    }
                                                }

                                        }
                                        catch { }


                                        WriteImportError(ex, tmpExternalID, ActionName, protocolIdentity);

                                        if (info != null)
                                        {
                                            // mazani node, ktery se nepovedl pouzit
                                            info.releaseNode();
                                        }
                                        // beforeObjectPrepare selects the failure counter; an
                                        // object that failed while being loaded as an update
                                        // counts as a failed edit.
                                        switch (beforeObjectPrepare)
                                        {
                                            case EnumSaveState.INSERTED:
                                                recordCounts.IncFailedAddCount();
                                                break;
                                            case EnumSaveState.UPDATED:
                                                recordCounts.IncFailedEditCount();
                                                break;
                                            case EnumSaveState.DELETED:
                                                recordCounts.IncFailedDeleteCount();
                                                break;
                                        }
                                    }
                        }
                        #endregion

                        #region ops
                        // Pending object changes are written every tenth index, starting at index
                        // zero, so memory held by changed objects stays bounded.
                        if (i % 10 == 0) _BusinessCore.WriteChangeObjects();
                        #endregion

                        // Runs only for objects that went through comparison; objects skipped
                        // because inserts are disabled are not cleared here.
                        dataReader.ClearItemFromMemory(i);
                    }

                    #region "OnProgress");
                    if (this.OnComparing != null)
                    {
                        // Reports on every 30th index, on the last object, or when more than 500
                        // ms passed since the last report; at index 60 a report is sent regardless
                        // of time.
                        if ((i % 30 == 0) || (i == readerCount - 1) || ((progressTime.AddMilliseconds(500)) < DateTime.Now))
                        {
                            this.OnComparing(Position, i + 1, tmpExternalID, out cancel);
                            progressTime = DateTime.Now;
                            if (cancel)
                                return EnumFinishState.CANCELLED;
                        }
                    }
                    #endregion
                }
                finally
                {
                    // FinishTracer closes the entry opened at the top of this pass; FlushTracer
                    // then writes it out.
                    _BusinessCore.FinishTracer();
                }
                _BusinessCore.FlushTracer();
            }

            #region deleting
            // Deferred deletions from paging in CHANGES mode: each queued object is marked deleted
            // and saved. A failure is logged with the catalogue number for a Product or the
            // UniqueID otherwise; the node is released and the slot nulled whatever happens.
            if (deleteList != null) //precteme si znovu data z note a vymazeme objekty, ktere nemaji byt po importu v DB nazocny
            {
                if (deleteList.Count > 0)
                {
                    for (int i = 0; i < deleteList.Count; i++)
                    {
                        BaseObjectDataInfo info_delete = deleteList[i];
                        if (info_delete != null)
                            if (info_delete.Node != null)
                                if (info_delete.ISObjectBase != null)
                                {
                                    try
                                    {
                                        info_delete.ISObjectBase.SignedAsDeleted(false);
                                        info_delete.ISObjectBase.Save();
                                        if (recordCounts != null)
                                            recordCounts.IncDeletedCount();
                                    }
                                    catch (Exception ex)
                                    {
                                        result = EnumFinishState.WITHERRORS;
                                        string protocolIdentity = info_delete.ISObjectBase.UniqueID;
                                        if (info_delete.ISObjectBase is Product)
                                            protocolIdentity = (info_delete.ISObjectBase as Product).CatalogueNumber;

                                        WriteImportError(ex, (info_delete.ExternalID), ActionName, protocolIdentity);
                                        if (recordCounts != null)
                                            recordCounts.IncFailedDeleteCount();
                                    }
                                    finally
                                    {
                                        info_delete.releaseNode();
                                        deleteList[i] = null;
                                    }
                                }
                    }
                }
            }

            // Deferred ALL-mode deletions from paging follow the same mark-and-save pattern but
            // hold no file node to release.
            if (deleteListByQuery != null)
            {
                if (deleteListByQuery.Count > 0)
                {
                    for (int i = 0; i < deleteListByQuery.Count; i++)
                    {
                        ISObjectBase info_delete = deleteListByQuery[i];
                        if (info_delete != null)
                        {
                            try
                            {
                                info_delete.SignedAsDeleted(false);
                                info_delete.Save();
                                if (recordCounts != null)
                                    recordCounts.IncDeletedCount();
                            }
                            catch (Exception ex)
                            {
                                result = EnumFinishState.WITHERRORS; // WITHERRORS
                                string protocolIdentity = info_delete.UniqueID;
                                if (info_delete is Product)
                                    protocolIdentity = (info_delete as Product).CatalogueNumber;

                                WriteImportError(ex, info_delete.UniqueID, ActionName, protocolIdentity);
                                if (recordCounts != null)
                                    recordCounts.IncFailedDeleteCount();
                            }
                        }
                    }
                }
            }

            #endregion

            _BusinessCore.WriteChangeObjects();

            //finish
            if (this.OnFinishCompare != null) OnFinishCompare(notDeletedCount);
            ISObjectBase lastisobject = null; //doc mozna zadne objekty ke vkladani a bude zkolacena spojka v det. cyklu, timhle se zlevni akce - BUGZILLA 2332
            // idsCount is the number of file records not matched in the first phase; a cancel here
            // skips the insert phase and the problematic retry.
            if (this.OnInitAdd != null) OnInitAdd(idsCount, out cancel);
            if (cancel)
                return EnumFinishState.CANCELLED;

            int position_found = 0;
            // Counted over all infos, including those whose Node is null, and used only to detect
            // the last record for progress reporting.
            int max_position_identity = ((IImportItems)dataReader).BaseObjectInfos.Count;

            // Second phase: any info whose Node is still set is a file record without a database
            // counterpart. The outer tracer entry opened here is closed after the if block; the
            // inner InsertData entry is closed by the inner finally.
            foreach (BaseObjectInfo info_found_insert in ((IImportItems)dataReader).BaseObjectInfos)
            {
                _BusinessCore.WriteTracer("ImportData", ActionName, info_found_insert.ExternalID);
                if (info_found_insert.Node != null) //take se muze stat, ze pri discase nebude vytvoren node
                {
                    recordCounts.IncNewCount();
                    _BusinessCore.WriteTracer("InsertData", ActionName, info_found_insert.ExternalID);

                    DebugLog("- adding record: " + info_found_insert.ExternalID);

                    Position++;

                    try
                    {
                        try
                        {
                            if (_Mode == EnumImportMode.BIND || _Mode == EnumImportMode.BIND_CHANGES)
                            {
                                // An empty bind record, one with no children or with a single
                                // child that itself has no children, such as an item element
                                // containing only one empty element, is logged and not loaded.
                                if ((info_found_insert.Node.ChildNodes.Count == 0)
                                || ((info_found_insert.Node.ChildNodes.Count == 1) && (info_found_insert.Node.ChildNodes[0].ChildNodes.Count == 0))
                                )
                                {
                                    DebugLog("  count bind record is empty" + info_found_insert.ExternalID);
                                }
                                else
                                {
                                    // In bind modes the object is fetched by external ID and
                                    // loaded with the extra true argument only when it is not in
                                    // INSERTED state.
                                    lastisobject = _BusinessCore.GetISObjectByExternalID(isobjecttype, info_found_insert.ExternalID);

                                    if (!(lastisobject.GetTotalSaveState().Equals(EnumSaveState.INSERTED)))
                                    {
                                        DebugLog("  loading new bind record " + info_found_insert.ExternalID);
                                        lastisobject.PrepareForUpdate();
                                        lastisobject.LoadFromXml((XmlElement)info_found_insert.Node, true, this.ExchConfig.RootItem);
                                        recordCounts.IncAddedCount();
                                        if (CreatePictureList & AddToPictureListEnabled)
                                            InsertPictureInfo(lastisobject);
                                    }
                                }
                            }
                            else
                            {
                                // Non-bind modes create the object by external ID; inserts
                                // disabled and an INSERTED state mean it is ignored, otherwise it
                                // is prefilled, given the configured initial properties and loaded
                                // from the file record.
                                lastisobject = _BusinessCore.CreateISObjectByExternalID(
                                    isobjecttype,
                                    info_found_insert.ExternalID
                                );

                                if (InsertDisabled && (lastisobject.GetTotalSaveState() == EnumSaveState.INSERTED))
                                {
                                    DebugLog("  adding disabled, ignoring record " + info_found_insert.ExternalID);
                                    recordCounts.IncIgnoredNewCount();
                                }
                                else
                                {
                                    DebugLog("  loading new record " + info_found_insert.ExternalID);
                                    lastisobject.PrefillValues();
                                    StaticFuncs.SetInitProps(this._BusinessCore, this._ConfigName, lastisobject);
                                    lastisobject.LoadFromXml((XmlElement)info_found_insert.Node, this.ExchConfig.RootItem);
                                    recordCounts.IncAddedCount();
                                    if (CreatePictureList & AddToPictureListEnabled)
                                        InsertPictureInfo(lastisobject);
                                }
                            }
                            // Incremented for every record of this phase that did not throw,
                            // including empty bind records and ignored ones.
                            deletedSaveCount++;
                        }
                        #region OBSLUHA CHYB VE 2. FAZI
                        catch (Exception ex)
                        {
                            DebugLog("ERROR loading and saving record " + info_found_insert.ExternalID + ": ", ex);

                            result = EnumFinishState.WITHERRORS;
                            string CatNumSec = string.Empty;
                            // The identity written with the error is uid=<external ID>, plus
                            // ,CN=<catalogue number> when lastisobject is a Product with a
                            // catalogue number; external ID A1 and catalogue number X9 give
                            // uid=A1,CN=X9.
                            if (lastisobject is Product)
                            {
                                CatNumSec = (lastisobject as Product).CatalogueNumber;
                                if (!String.IsNullOrEmpty(CatNumSec))
                                    CatNumSec = ",CN=" + CatNumSec;
                                else
                                    CatNumSec = string.Empty;
                            }
                            WriteImportError(ex, info_found_insert.ExternalID, ActionName,
                                String.Format("{0}={1}" + CatNumSec, "uid", info_found_insert.ExternalID));
                            recordCounts.IncFailedAddCount();
                        }
                        #endregion

                        position_found++;

                        #region FLUSH OBJ CACHE
                        // Pending changes are written after every 50 processed records.
                        if (position_found % 50 == 0) _BusinessCore.WriteChangeObjects();
                        #endregion

                        #region OnProgress
                        if (this.OnAdding != null)
                        {
                            // Reports on every 50th record, on the last info, or after 500 ms; the
                            // handler receives position_found plus one.
                            if ((position_found % 50 == 0) || (position_found == max_position_identity) || ((progressTime.AddMilliseconds(500)) < DateTime.Now))
                            {
                                this.OnAdding(Position, position_found + 1, info_found_insert.ExternalID, out cancel);
                                progressTime = DateTime.Now;

                                if (cancel)
                                    return EnumFinishState.CANCELLED;
                            }
                        }
                        #endregion
                    }
                    finally
                    {
                        _BusinessCore.FinishTracer();
                    }
                }
                _BusinessCore.FinishTracer();
                _BusinessCore.FlushTracer();
                // info still holds the last BaseObjectInfo touched in the first phase; its node is
                // released here if still attached to a parent.
                if (info != null)
                    if (info.Node != null)
                        if (info.Node.ParentNode != null)
                        {
                            info.releaseNode();
                        }
            }

            #region Problematical objects saving
            // The retry runs after all inserts, so objects that could not be saved earlier are
            // saved once more. count_problematic counts successful updates and deletions only;
            // successful inserts go to deletedSaveCount instead.
            int count_problematic = 0;
            for (int prob_pos = 0; prob_pos < problematicList.Count; prob_pos++)
            {
                EnumSaveState preSaveState = problematicList[prob_pos].GetTotalSaveState();
                try
                {
                    problematicList[prob_pos].Save();
                    switch (preSaveState)
                    {
                        case EnumSaveState.INSERTED:
                            deletedSaveCount++;
                            recordCounts.IncAddedCount();
                            break;
                        case EnumSaveState.UPDATED:
                            count_problematic++;
                            if (this.getIsObjectEditedNow(problematicList[prob_pos], compareTime))
                                recordCounts.IncEditedCount();
                            else if (compareStatisticsFirstTime)
                                recordCounts.IncUnchangedCount();
                            break;
                        case EnumSaveState.DELETED:
                            recordCounts.IncDeletedCount();
                            count_problematic++;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    DebugLog("Error while saving problematic object: ", ex);

                    result = EnumFinishState.WITHERRORS;
                    ISObjectBase prob = problematicList[prob_pos] as ISObjectBase;
                    string protocolIdentity = String.Empty;
                    try
                    {
                        if (prob != null)
                        {
                            protocolIdentity = prob.ProtocolIdentity;
                        }
                        // A duplicate catalogue number error on a Product appends cn=<catalogue
                        // number> unless the identity already starts with cn=; an empty catalogue
                        // number error appends EAN=<ean>, or name=<name> when the EAN is empty.
                        // Identity uid=7 with EAN 123 becomes uid=7, EAN=123.
                        if ((prob is Product)
                            && (StaticFunctions.ExceptionDeepSearch(ex, "DUPLICATECATALOGUENUMBER", false, true, false, false, false, false, null))
                            )
                            if (!(prob.ProtocolIdentity.ToLower().StartsWith("cn=")))
                            {
                                if (String.IsNullOrEmpty(protocolIdentity))
                                    protocolIdentity = String.Empty;
                                else
                                    protocolIdentity += ", ";

                                protocolIdentity += "cn=" + (prob as Product).CatalogueNumber;
                            }
                        if ((prob is Product)
                            && (StaticFunctions.ExceptionDeepSearch(ex, "EMPTYCATALOGUENUMBER", false, true, false, false, false, false, null))
                            )
                        {
                            if (String.IsNullOrEmpty(protocolIdentity))
                                protocolIdentity = String.Empty;
                            else
                                protocolIdentity += ", ";

                            string tmp_ean = (prob as Product).EAN;
                            if (!String.IsNullOrEmpty(tmp_ean))
                                protocolIdentity += "EAN=" + tmp_ean;
                            else
                            {
                                string tmp_name = (prob as Product).Name;
                                if (!String.IsNullOrEmpty(tmp_name))
                                    protocolIdentity += "name=" + tmp_name;
                            }
                        }
                    }
                    catch { }

                    // Failures of this retry are logged under the object's primary key and counted
                    // by the state it had before saving.
                    WriteImportError(ex, problematicList[prob_pos].PrimaryKey.ToString(), ActionName, protocolIdentity);
                    switch (preSaveState)
                    {
                        case EnumSaveState.INSERTED:
                            recordCounts.IncFailedAddCount();
                            break;
                        case EnumSaveState.UPDATED:
                            recordCounts.IncFailedEditCount();
                            break;
                        case EnumSaveState.DELETED:
                            recordCounts.IncFailedDeleteCount();
                            break;
                    }
                }
            }
            #endregion

            _BusinessCore.WriteChangeObjects();

            _BusinessCore.ClearCollectionStore(); // vychazi vstric, ze store kolekci, ktere se tu drzi jsou urceny pouze pro jednorazove ziskani

            // A second OnFinishCompare is sent only when retried updates or deletions succeeded,
            // with the total including them.
            if ((count_problematic > 0) && (this.OnFinishCompare != null)) OnFinishCompare(notDeletedCount + count_problematic);
                
            if (this.OnFinishAdd != null) OnFinishAdd(deletedSaveCount);
            if (result == EnumFinishState.UNDEFINED)
                result = EnumFinishState.SUCCESS;

            if (this.OnFinishAction != null) OnFinishAction((int)result);
            return result;
        }

        /// <summary>
        /// True when the object's ISObject was created, or the object itself changed, at or after
        /// BusinessCore.DateImportStart. Any object that is not an ISObjectBase, has no ISObject,
        /// or throws during the check gives false.
        /// </summary>
        private bool getWasObjectAlreadyEdited(BaseBusinessObject o)
        {
            try
            {
                if (o is ISObjectBase)
                    if ((o as ISObjectBase).ISObject != null)
                    {
                        ISObjectBase tmpo = o as ISObjectBase;
                        if (tmpo.ISObject.CreatedOn.CompareTo(this._BusinessCore.DateImportStart) >= 0 || tmpo.ChangedOn.CompareTo(this._BusinessCore.DateImportStart)>= 0)
                            return true;
                        return false;
                    }
                    else
                        return false;
                return false;
            }
            catch { return false; }
        }

        /// <summary>
        /// Same test against the given start time, but with the opposite default: a
        /// non-ISObjectBase object, a null ISObject or an exception all give true, so such objects
        /// count as edited.
        /// </summary>
        private bool getIsObjectEditedNow(BaseBusinessObject o, DateTime importStart)
        {
            try
            {
                if (o is ISObjectBase)

                    if ((o as ISObjectBase).ISObject != null)
                    {
                        ISObjectBase tmpo = o as ISObjectBase;

                        if (tmpo.ISObject.CreatedOn.CompareTo(importStart) >= 0)
                            return true;
                        if (tmpo.ChangedOn.CompareTo(importStart) >= 0)
                            return true;
                        return false;
                    }
                return true;
            }
            catch { return true; }
        }


        /// <summary>
        /// Builds the type name, ": " and the message, then appends the stack trace with no
        /// separator between message and trace.
        /// </summary>
        private string GetExceptionMessage(Exception E)
        {
            StringBuilder buf = new StringBuilder();

            buf.Append(E.GetType().Name);
            buf.Append(": ");
            buf.Append(E.Message);

            buf.Append(E.StackTrace);

            return buf.ToString();
        }

        /// <summary>
        /// Writes one failure row through a stored procedure chosen by ServerMode, with import
        /// state -1, the object type key and the current ExchangeID. Single quotes in the
        /// description and identity are doubled before being passed, and a null identity is sent as
        /// an empty string.
        /// </summary>
        private void WriteImportError(Exception e, string externalid, string Action, string ProtocolIdentity)
        {
            string ERROR_DESCRIPTION = Quaretix.InShop.Misc.General.StaticFunctions.ExceptionsToString(e, true, true, true);

            SqlParameter[] parameters = new SqlParameter[8];
            parameters[0] = new SqlParameter("@strExternalID", externalid);
            parameters[1] = new SqlParameter("@intISObjectType", isobjecttype.PrimaryKey);
            parameters[2] = new SqlParameter("@importstate", -1);
            parameters[3] = new SqlParameter("@strError", e.GetType().Name);
            parameters[4] = new SqlParameter("@strErrorDescription", ERROR_DESCRIPTION.Replace("'", "''"));
            parameters[5] = new SqlParameter("@strAction", Action);
            parameters[6] = new SqlParameter("@ExchangeID", _BusinessCore.ExchangeID);
            parameters[7] = new SqlParameter("@ProtocolIdentity", (ProtocolIdentity ?? String.Empty).Replace("'","''"));

            if (_BusinessCore.ServerMode)
                _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "sp_insert_import_error", parameters);
            else
                _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "sp_insert_import_error_client", parameters);
        }
    }
}
