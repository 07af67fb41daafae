/*
 * Exports the business objects of one configured object type into an XML file, and can then run an
 * XSL transformation over that file. ExportAll and ExportChanges resolve the object type and build
 * an ExchConfig from either ExportDocument or the ExportConfig file name, each read at ActiveNode.
 * They then open the writer through CreateXml, choose a reader and pass everything to ExportData,
 * which writes each object, collects picture infos, raises progress events and finally saves and
 * resets the writer. The writer comes from a data connector that implements
 * IContinuousDataAccessProvider, or else is the nested XmlBuilder, which either streams to the
 * file or buffers a document until Save. PrepareExport fills the change tables through stored
 * procedures, and ExportChanges calls it itself in server mode.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using System.Text;
using System.Collections.Generic;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.DataConnectors;
using System.Data;

namespace Quaretix.InShop.DataExchange
{
    
    /// <summary>
    /// Class realize export data into xml file
    /// </summary>
    public class Exporter
    {
        /// <summary>
        /// basic class
        /// </summary>
        private BusinessCore _BusinessCore;
        /// <summary>
        /// relation to data provider
        /// </summary>
        private UserData _UserData;
        /// <summary>
        /// reader of data
        /// </summary>
        private DataConnector _DataConnector = null;
        /// <summary>
        /// input xml configuration
        /// </summary>
        private string _ExportConfig;
        /// <summary>
        /// Xml document
        /// </summary>
        private XmlDocument _ExportDocument = null;
        /// <summary>
        /// include pictures
        /// </summary>
        private bool _WithPictures = false;

        /// <summary>
        /// Path of an XSL stylesheet; when it is not empty, ExportData calls TransformXml after the
        /// output file has been saved, and an empty string means the file is left as written.
        /// </summary>
        private string _XslTransformFile = string.Empty;

        /// <summary>
        /// Passed to XmlBuilder: true streams each inserted element straight to the output file,
        /// false keeps all elements in memory until Save; it is not used when a data connector
        /// supplies its own writer.
        /// </summary>
        private bool _WriteObjectsImmediately = true;
        /// <summary>
        /// list of exported pictures
        /// </summary>
        private List<PictureInfo> _PictureInfos = new List<PictureInfo>();
        /// <summary>
        /// Xml document builder
        /// </summary>
        private IXmlInshopDocumentWriter _XmlBuilder;
        /// <summary>
        /// Actived node in configuration xml
        /// </summary>
        private string _ActiveNode;
        /// <summary>
        /// current exchange id
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// output xml file
        /// </summary>
        private string _OutputFile;
        /// <summary>
        /// output count of exported nodes
        /// </summary>
        private int _OutputCount;
        /// <summary>
        /// last modify date
        /// </summary>
        private System.DateTime _LastModifiedDate;

        /// <summary>
        /// When true, CheckInsertedMode skips ISObjectBase items whose ISObject.ServerUpdating is
        /// not DateTime.MinValue, so only objects without a server update time are written.
        /// </summary>
        private bool _InsertedMode;

        /// <summary>
        /// Passed by CreateXml to the writer; in XmlBuilder it turns the Mode attribute of a
        /// non-bound full export from "all" into "changes".
        /// </summary>
        private bool _AppliedFilter;

        /// <summary>
        /// Set to CHANGES or ALL by ExportChanges and ExportAll before the export runs, and read
        /// through Mode.
        /// </summary>
        private EnumExchangeMode _Mode;

        private string _TransformData;

        /// <summary>
        /// Without user data there is no connector, so CreateXml always creates an XmlBuilder.
        /// </summary>
        public Exporter(BusinessCore inBusinessCore) {
            _BusinessCore = inBusinessCore;
        }
        /// <summary>
        /// new instance
        /// </summary>
        /// <param name="inBusinessCore">basic class</param>
        /// <param name="userData">relation to data provider</param>
        public Exporter(BusinessCore inBusinessCore, UserData userData) {
            _BusinessCore = inBusinessCore;
            _UserData = userData;
            // _DataConnector stays null when userData is null, which makes CreateXml fall back to
            // XmlBuilder.
            if (_UserData != null) _DataConnector = _UserData.DataConnector;
        }
        /// <summary>
        /// include or not include pictures
        /// </summary>
        public bool WithPictures { get { return _WithPictures; } set { _WithPictures = value; } }
        /// <summary>
        /// configuration file name
        /// </summary>
        public string ExportConfig { get { return _ExportConfig; } set { _ExportConfig = value; } }
        /// <summary>
        /// configuration xml document
        /// </summary>
        public XmlDocument ExportDocument { get { return _ExportDocument; } set { _ExportDocument = value; } }

        public string XslTransformFile { get { return _XslTransformFile; } set { _XslTransformFile = value; } }

        public bool WriteObjectsImmediately { get { return _WriteObjectsImmediately; } set { _WriteObjectsImmediately = value; } }

        /// <summary>
        /// Active node configuration
        /// </summary>
        public string ActiveNode { get { return _ActiveNode; } set { _ActiveNode = value; } }
        /// <summary>
        /// identifier of exchange
        /// </summary>
        public string ExchangeID { get { return _ExchangeID; } set { _ExchangeID = value; } }
        /// <summary>
        /// last modified date
        /// </summary>
        public System.DateTime LastModifiedDate { get { return _LastModifiedDate; } set { _LastModifiedDate = value; } }

        /// <summary>
        /// preparation of export objects
        /// </summary>
        public void PrepareExport() {
            PrepareExport(false);
        }

        /// <summary>
        /// preparation of export objects
        /// </summary>
        public void PrepareExport(bool ES) {
            // DateTime.MinValue together with false means no date is sent to the server procedure.
            PrepareExport(ES, System.DateTime.MinValue, false);
        }

        /// <summary>
        /// preparation of export objects
        /// </summary>
        public void PrepareExport(bool ES, System.DateTime from, bool UseSelectionCriteriaOnServer) {
            // In server mode the parameter array holds two entries, or three when
            // UseSelectionCriteriaOnServer adds @datDateFrom in the last slot; ES and the client
            // procedures are not used on this path.
            if (_BusinessCore.ServerMode) {
                SqlParameter[] parameter;
                if (!UseSelectionCriteriaOnServer) parameter = new SqlParameter[2]; else parameter = new SqlParameter[3];
                parameter[0] = new SqlParameter("@strExchangeID", ExchangeID);
                parameter[1] = new SqlParameter("@intNestID", _BusinessCore.UserSession.UserNest.IDNest);
                if (UseSelectionCriteriaOnServer) parameter[2] = new SqlParameter("@datDateFrom", from);
                _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "sp_prepare_changeobjects_server", parameter);
            } else {
                // The ES client path sends the current _LastModifiedDate as the lower bound and
                // leaves the field unchanged.
                if (ES) {
                    SqlParameter[] parameter = new SqlParameter[1];
                    parameter[0] = new SqlParameter("@datFrom", _LastModifiedDate);
                    _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "sp_prepare_changeobjects_client_for_es", parameter);
                } else {
                    // The plain client procedure is expected to return at least one row whose
                    // first column is a date; that date replaces _LastModifiedDate, and the reader
                    // is closed before returning.
                    SqlDataReader sqlReader = _BusinessCore.DBEngineMod.ExecuteReader(CommandType.StoredProcedure, "sp_prepare_changeobjects_client", null);
                    sqlReader.Read();
                    _LastModifiedDate = sqlReader.GetDateTime(0);
                    sqlReader.Close();
                    sqlReader.Dispose();
                }
            }
        }
        public bool AppliedFilter { get { return _AppliedFilter; } set { _AppliedFilter = value; } }

        /// <summary>
        /// create resultXml
        /// </summary>
        public void CreateXml(bool isChange, bool isBind, string ISObjectTypeConfig, ExchConfig config) {
            // A connector that implements IContinuousDataAccessProvider provides the writer;
            // otherwise, or when it returns null, a new XmlBuilder is opened on _OutputFile, so
            // OutputFile must be set first.
            if (_DataConnector != null) {
                IContinuousDataAccessProvider provider = _DataConnector as IContinuousDataAccessProvider;
                if (provider != null) _XmlBuilder = provider.GetXmlWriter();
            }
            if (_XmlBuilder == null) _XmlBuilder = new XmlBuilder(_OutputFile, _WriteObjectsImmediately);
            // Opens the DATA root element whose Mode attribute is derived from isChange, isBind
            // and AppliedFilter.
            _XmlBuilder.StartWriteWithMode(isChange, isBind, AppliedFilter, ISObjectTypeConfig, config);
        }

        /// <summary>
        /// export data for index changes
        /// </summary>
        /// <param name="From">Start.</param>
        /// <param name="ISObjectTypeConfig">Object type.</param>
        public EnumFinishState ExportChanges(System.DateTime From, string ISObjectTypeConfig) {
            return ExportChanges(From, ISObjectTypeConfig, false);
        }
        
        /// <summary>
        /// export data for index changes
        /// </summary>
        /// <param name="From">Start.</param>
        /// <param name="ISObjectTypeConfig">Object type.</param>
        public EnumFinishState ExportChanges(System.DateTime From, string ISObjectTypeConfig, bool useSelectionCriteriaOnServer) {
            // Only in server mode; the date filter is sent only when it is requested and From is a
            // real date, e.g. From = DateTime.MinValue drops @datDateFrom even with
            // useSelectionCriteriaOnServer true.
            if (_BusinessCore.ServerMode) PrepareExport(false, From, useSelectionCriteriaOnServer && From > DateTime.MinValue);
            _Mode = EnumExchangeMode.CHANGES;
            List<DefaultProps> dummy;
            // The lookup also returns default properties through dummy, which the reader receives;
            // an unknown type raises EISObjectTypeNotExists before any output file is opened.
            ISObjectType type = StaticFuncs.GetIsObjectType(_BusinessCore, ISObjectTypeConfig, out dummy);
            if (type == null) throw new EISObjectTypeNotExists(ISObjectTypeConfig);
            ExchConfig config;
            // A loaded ExportDocument takes precedence over the ExportConfig file name.
            if (_ExportDocument == null) config = new ExchConfig(ExportConfig, _ActiveNode); else config = new ExchConfig(ExportDocument, _ActiveNode);
            // config.Bind chooses both the Mode attribute of the root and which ChangeReader
            // constructor is used below.
            CreateXml(true, config.Bind, ISObjectTypeConfig, config);
            ChangeReader reader;
            if (config.Bind) {
                reader = new ChangeReader(config, _BusinessCore, From, type.PrimaryKey, dummy);
            } else reader = new ChangeReader(_BusinessCore, From, type.PrimaryKey, dummy);
            // OnReadConfig handlers get the same config object that ExportData then uses, after
            // the reader has been built.
            if (OnReadConfig != null) OnReadConfig(new ExportConfigEventArgs(config));
            // RootItem.Property gives the element name used for every exported object.
            return ExportData(reader, config, config.RootItem.Property);
        }
        /// <summary>
        /// preffered processing mode
        /// </summary>
        public EnumExchangeMode Mode { get { return _Mode; } }
        /// <summary>
        /// export all data from configuration mode
        /// </summary>
        /// <param name="ISObjectTypeConfig">Object type.</param>
        public EnumFinishState ExportAll(string ISObjectTypeConfig) {
            List<DefaultProps> dummy;
            ISObjectType type = StaticFuncs.GetIsObjectType(_BusinessCore, ISObjectTypeConfig, out dummy);
            _Mode = EnumExchangeMode.ALL;
            if (type == null) throw new EISObjectTypeNotExists(ISObjectTypeConfig);
            ExchConfig config;
            if (_ExportDocument == null) config = new ExchConfig(ExportConfig, _ActiveNode); else config = new ExchConfig(_ExportDocument, _ActiveNode);
            // isChange is false here, so the root Mode becomes "bind", "changes" or "all"
            // depending on Bind and AppliedFilter.
            CreateXml(false, config.Bind, ISObjectTypeConfig, config);
            AllItemsReader reader;
            // The bound reader also receives the configuration; the unbound one gets only the key,
            // core and default properties.
            if (config.Bind) reader = new AllItemsReader(type.PrimaryKey, config, _BusinessCore, dummy); else reader = new AllItemsReader(type.PrimaryKey, _BusinessCore, dummy);
            if (OnReadConfig != null) OnReadConfig(new ExportConfigEventArgs(config));
            return ExportData(reader, config, config.RootItem.Property);
        }
        /// <summary>
        /// export event
        /// </summary>
        public event Export OnExport;
        /// <summary>
        /// initialization export
        /// </summary>
        public event InitExport OnInitExport;
        /// <summary>
        /// read configuration event
        /// </summary>
        public event ChangeExchangeConfig OnReadConfig;
        /// <summary>
        /// Export xml event
        /// </summary>
        public event ChangeExchangeConfig BeforeExportXml;
        /// <summary>
        /// resulting xml data
        /// </summary>
        public string TransformData {
            get {
                return _TransformData;
            }
        }
        /// <summary>
        /// Cooperate with exported xml file
        /// </summary>
        private void TransformXml() {
            // The saved output is moved to a ".tmp" file, transformed back into the original name
            // as UTF-8, and the temporary file is removed.
            XslCompiledTransform transformer = new XslCompiledTransform();
            transformer.Load(_XslTransformFile);
            string temp = _OutputFile + ".tmp";
            // A leftover temporary file is deleted first, because File.Move does not overwrite an
            // existing target.
            if (System.IO.File.Exists(temp)) System.IO.File.Delete(temp);
            System.IO.File.Move(_OutputFile, temp);
            // The nested using blocks close both files before the temporary file is deleted, which
            // would otherwise fail while it is still open.
            using (XmlReader data = new XmlTextReader(temp))
            {
                using (XmlWriter result = new XmlTextWriter(_OutputFile, Encoding.UTF8))
                {
                    transformer.Transform(data, result);
                }
            }
            System.IO.File.Delete(temp);
        }
        /// <summary>
        /// resulting xml file
        /// </summary>
        public string OutputFile { get { return _OutputFile; } set { _OutputFile = value; } }
        /// <summary>
        /// list of pictures
        /// </summary>
        public List<PictureInfo> PictureInfos { get { return _PictureInfos; } }
        /// <summary>
        /// Add picture in xml file
        /// </summary>
        private void InsertPictureInfo(BaseBusinessObject busObject) {
            // A null array adds nothing, and infos with an empty Path are skipped; the list keeps
            // growing across exports because nothing here clears it.
            PictureInfo[] infos = busObject.GetPictureInfos();
            if (infos != null)
            {
                foreach (PictureInfo info in infos)
                {
                    if (info.Path != string.Empty) {
                        _PictureInfos.Add(info);
                    }
                }
            }
        }

        public bool InsertedMode { get { return _InsertedMode; } set { _InsertedMode = value; } }

        /// <summary>
        /// Returns true for every item when InsertedMode is off, and for items that are not
        /// ISObjectBase.
        /// </summary>
        private bool CheckInsertedMode(BaseBusinessObject bO) {
            bool result = true;
            if (InsertedMode) {
                if (bO is ISObjectBase) if ((bO as ISObjectBase).ISObject.ServerUpdating != DateTime.MinValue) result = false;
            }
            return result;
        }

        /// <summary>
        /// export process
        /// </summary>
        private EnumFinishState ExportData(IObjectReader dataReader, ExchConfig cfg, string name) {
            // The result starts as SUCCESS, becomes WITHERRORS when the writer rejects an element,
            // and the method returns CANCELLED as soon as an OnExport handler sets Cancel.
            EnumFinishState result = EnumFinishState.SUCCESS;
            if (OnInitExport != null) OnInitExport(new InitEventArgs(dataReader.Count, dataReader.Collection));
            // Caching is switched off for the export by installing a new, disabled CacheManager in
            // place of an enabled one.
            if (_BusinessCore.Cache.Enabled) {
                _BusinessCore.Cache = new Quaretix.InShop.Misc.Cache.CacheManager();
                _BusinessCore.Cache.Enabled = false;
            }
            BaseBusinessObject item;
            XmlElement element;

            ExportEventArgs exportEventArgs = new ExportEventArgs(0);
            // The reader subscribes to BeforeExportXml so it can adjust the configuration per
            // item; the finally block unsubscribes it so that later exports do not stack handlers.
            BeforeExportXml += dataReader.ChangeExchangeConfig;
            try {
                System.DateTime last = System.DateTime.Now;
                // uniqueID and catNum keep the last values seen and are used only in the error
                // message below.
                string uniqueID = string.Empty;
                string catNum = string.Empty;
                for (int i = 0; i < dataReader.Count; i++) {
                    try {
                        item = dataReader.GetObject(i);
                        if (CheckInsertedMode(item)) {
                            // Each element is created by the writer, so it belongs to the writer's
                            // own document.
                            element = _XmlBuilder.CreateElement(name);
                            // configArgs carries the item index; handlers may replace
                            // ExportConfig, and ToXml uses whatever RootItem is there once they
                            // return.
                            ExportConfigEventArgs configArgs = new ExportConfigEventArgs(cfg, i);
                            if (BeforeExportXml != null) BeforeExportXml(configArgs);
                            if (item is ISObjectBase) {
                                uniqueID = (item as ISObjectBase).UniqueID;
                                if (item is Product) {
                                    catNum = ((Product)item).CatalogueNumber;
                                }
                            }
                            item.ToXml(element, configArgs.ExportConfig.RootItem);
                            // XmlBuilder.InsertElement always returns true; a connector's writer
                            // can report failure, which marks the result WITHERRORS while the loop
                            // goes on.
                            if (!_XmlBuilder.InsertElement(element)) result = EnumFinishState.WITHERRORS;
                            if (_WithPictures) {
                                ISObjectBase folder = item as ISObjectBase;
                                if (folder != null) {
                                    // Picture infos are gathered only for ISObjectBase items that
                                    // are not marked deleted.
                                    if (!folder.ISObject.IsDeleted) {
                                        InsertPictureInfo(item);
                                    }
                                }
                            }
                            element = null;
                            // The item is released from the reader once it has been written, so
                            // the whole collection is not held in memory.
                            dataReader.ClearItemFromMemory(i);
                        }
                        // Progress is throttled: it is reported when i is a multiple of 256 (i &
                        // 255 == 0, e.g. 0, 256, 512) or when more than half a second has passed,
                        // and skipped items count as well.
                        if (OnExport != null && ((i & 255) == 0 || System.DateTime.Now.Subtract(last).TotalSeconds > 0.5)) {
                            exportEventArgs.Position = i;
                            OnExport(exportEventArgs);
                            // Returning here still runs the finally block, so the partial file is
                            // saved and transformed.
                            if (exportEventArgs.Cancel) return EnumFinishState.CANCELLED;
                            last = System.DateTime.Now;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Wraps the failure with the index and identifiers and keeps it as the
                        // inner exception, e.g. i = 12, uniqueID "A1", catNum "77" gives "ItemID
                        // 12, UniqueID: A1, CatNum: 77: " followed by the original message.
                        string info = "UniqueID: " + uniqueID;
                        if (!string.IsNullOrEmpty(catNum)) info += ", CatNum: " + catNum;
                        if (! string.IsNullOrEmpty(info)) info = ", " + info;
                        throw new Exception("ItemID " + i.ToString() + info + ": " + ex.Message, ex);
                    }
                }
                // A final event with Position equal to Count marks completion; it is not raised
                // after a cancel, because that path returns early.
                if (OnExport != null) {
                    exportEventArgs.Position = dataReader.Count;
                    OnExport(exportEventArgs);
                }
            }
            finally {
                // Runs after success, cancel or exception: it closes the root, saves, copies the
                // count and drops the writer so that the next CreateXml builds a new one.
                _XmlBuilder.CloseRootElement();
                _XmlBuilder.Save();
                // The count has to be read before the reference is cleared.
                _OutputCount = _XmlBuilder.Count;
                _XmlBuilder = null;
                _BusinessCore.ClearCollectionStore();
                // The transformation also runs after a cancel or an exception, on whatever was
                // saved.
                if (_XslTransformFile != string.Empty)
                    TransformXml();
                BeforeExportXml -= dataReader.ChangeExchangeConfig;
                _BusinessCore.ClearColumnMappingTable();
            }
            return result;
        }

        /// <summary>
        /// Count od exported rows
        /// </summary>
        public int OutputCount {
            // Taken from the writer's Count; for XmlBuilder this is the number of elements
            // inserted directly under the root.
            get {
                return _OutputCount;
            }
        }

        /// <summary>
        /// XmlBuilder tracks open elements in _Depth and counts elements inserted at depth 1. In
        /// streaming mode it writes through an XmlTextWriter; otherwise it appends nodes under
        /// _CurrentNode in an XmlDataDocument. Save closes everything and disposes the builder, so
        /// each instance serves one export.
        /// </summary>
        private class XmlBuilder : IDisposable, IXmlInshopDocumentWriter
        {
            /// <summary>
            /// Used as the element and attribute factory even in streaming mode.
            /// </summary>
            private XmlDataDocument _Data;
            private XmlWriter _Writer;
            private XmlNode _CurrentNode;
            private bool disposed = false;
            private bool _WriteStarted = false;
            private int _Depth = 0;
            private int _Count = 0;
            private string _FileName;
            private bool _WriteObjectsImmediately;
            /// <summary>
            /// default constructor
            /// </summary>
            public XmlBuilder(string FileName, bool WriteObjectsImmediately)
            {
                _Data = new XmlDataDocument();
                _CurrentNode = _Data;
                _FileName = FileName;
                _WriteObjectsImmediately = WriteObjectsImmediately;
                // In streaming mode the output file is created or overwritten as soon as the
                // builder is constructed.
                if (_WriteObjectsImmediately) _Writer = new XmlTextWriter(FileName, System.Text.Encoding.UTF8);
            }
            /// <summary>
            /// output file name
            /// </summary>
            public string FileName { get { return _FileName; } }
            /// <summary>
            /// error exception constructor
            /// </summary>
            private void ThrowDisposed()
            {
                throw new ObjectDisposedException("XmlBuilder(filename=" + _FileName + ")");
            }
            /// <summary>
            /// create attribute
            /// </summary>
            /// <param name="AttrName">Attribut name.</param>
            /// <returns>new attribute.</returns>
            private XmlAttribute CreateAttribute(string AttrName)
            {
                if (disposed) ThrowDisposed();
                return _Data.CreateAttribute(AttrName);
            }
            /// <summary>
            /// insert element
            /// </summary>
            private bool InsertElementAsCurrent(XmlElement Element)
            {
                _WriteStarted = true;
                if (disposed) ThrowDisposed();
                // A nested DATA element is refused with false once a root is open.
                if (_Depth > 0 && Element.Name == "DATA") return false;
                if (_Depth == 1) _Count++;
                if (_WriteObjectsImmediately)
                {
                    // Only the start tag, attributes and raw child markup are written; the end tag
                    // waits for CloseElement or Save.
                    _Writer.WriteStartElement(Element.Name);
                    foreach (XmlAttribute attr in Element.Attributes)
                        _Writer.WriteAttributeString(attr.Name, attr.Value);
                    foreach (XmlNode subnode in Element.ChildNodes)
                        _Writer.WriteRaw(subnode.OuterXml);
                }
                else
                {
                    // In buffered mode the element becomes the current node, so later
                    // InsertElement calls append beneath it.
                    _CurrentNode.AppendChild(Element);
                    _CurrentNode = Element;
                }
                _Depth++;
                return true;
            }
            /// <summary>
            /// insert element - end
            /// </summary>
            private void CloseElement()
            {
                if (disposed) ThrowDisposed();
                // At depth 0 nothing is open, and the call does nothing.
                if (_Depth > 0)
                {
                    if (_WriteObjectsImmediately) _Writer.WriteEndElement();
                    else _CurrentNode = _CurrentNode.ParentNode;
                    _Depth--;
                }
            }
            /// <summary>
            /// Cleans up all managed and unmanaged resources used.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (!disposed)
                {
                    // The finalizer path passes false and only sets the flag, leaving the writer
                    // and document untouched.
                    if (disposing)
                    {
                        if (_Writer != null) _Writer.Close();
                        _Data = null;
                        _Writer = null;
                        _CurrentNode = null;
                    }
                    disposed = true;
                }
            }
            /// <summary>
            /// Dispose on termination
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            /// <summary>
            /// XmlBuilder destructor
            /// </summary>
            ~XmlBuilder()
            {
                Dispose(false);
            }
            /// <summary>
            /// create element
            /// </summary>
            /// <param name="ElementName">Element name.</param>
            /// <returns>new element</returns>
            public XmlElement CreateElement(string ElementName)
            {
                if (disposed) ThrowDisposed();
                return _Data.CreateElement(ElementName);
            }
            /// <summary>
            /// start write with mode
            /// </summary>
            public void StartWriteWithMode(bool isChange, bool isBind, bool AppliedFilter, string ISObjectTypeConfig, ExchConfig config)
            {
                // Returns at once when a root is already open, so a second call keeps the existing
                // root.
                if (_Depth > 0) return;

                XmlElement data = CreateElement("DATA");
                XmlAttribute modeAttr = CreateAttribute("Mode");
                // For a change export Mode is "bind_changes" or "changes"; for a full export it is
                // "bind" when bound, otherwise "changes" with AppliedFilter or "all" without, e.g.
                // isChange false, AppliedFilter true and isBind false give "changes".
                if (isChange) modeAttr.Value = isBind ? "bind_changes" : "changes";
                else {
                    if (AppliedFilter) modeAttr.Value = isBind ? "bind" : "changes";
                    else modeAttr.Value = isBind ? "bind" : "all";
                }
                data.Attributes.Append(modeAttr);
                // The root becomes the open element at depth 1, so that object elements inserted
                // afterwards are counted.
                InsertElementAsCurrent(data);
            }
            /// <summary>
            /// insert element into list
            /// </summary>
            public bool InsertElement(XmlElement Element)
            {
                _WriteStarted = true;
                if (disposed) ThrowDisposed();
                // Object elements are leaves: depth and current node stay unchanged, and only
                // insertions directly under the root are counted.
                if (_Depth == 1) _Count++;
                if (_WriteObjectsImmediately)
                {
                    // The whole element, children included, is serialised in one raw write.
                    _Writer.WriteRaw(Element.OuterXml);
                }
                else _CurrentNode.AppendChild(Element);
                return true;
            }

            /// <summary>
            /// Close root element
            /// </summary>
            public void CloseRootElement()
            {
                // Closes only the innermost open element, which is the DATA root in this class's
                // use.
                CloseElement();
            }
            /// <summary>
            /// save output xml with selected name 
            /// </summary>
            public void Save()
            {
                // Streaming mode writes every remaining end tag and closes the writer; buffered
                // mode writes the whole file only now. In both modes the builder is then disposed.
                if (_WriteObjectsImmediately)
                {
                    while (_Depth > 0)
                    {
                        _Writer.WriteEndElement();
                        _Depth--;
                    }
                    _Writer.Close();
                }
                else
                {
                    _Data.Save(_FileName);
                }
                Dispose();
            }
            /// <summary>
            /// total count of nodes
            /// </summary>
            public int Count
            {
                get
                {
                    return _Count;
                }
            }
        }
        /// <summary>
        /// Initialization object
        /// </summary>
        public class InitEventArgs : EventArgs
        {
            /// <summary>
            /// items count
            /// </summary>
            private int _Count;
            /// <summary>
            /// new instance
            /// </summary>
            /// <param name="count">item count.</param>
            public InitEventArgs(int count)
            {
                _Count = count;
            }
            /// <summary>
            /// new instance
            /// </summary>
            /// <param name="count">data count.</param>
            public InitEventArgs(int count, BasicCollection Collection)
            {
                _Count = count;
                _Collection = Collection;
            }
            /// <summary>
            /// readed rows count
            /// </summary>
            public int Count
            {
                get
                {
                    return _Count;
                }
            }
            /// <summary>
            /// ExportData fills this with the reader's collection.
            /// </summary>
            private BasicCollection _Collection;
            public BasicCollection collection { get { return _Collection; } }
        }

        /// <summary>
        /// Carries the configuration and the index of the current item; ExportConfig can be set, so
        /// a handler can substitute the configuration for one item.
        /// </summary>
        public class ExportConfigEventArgs : EventArgs
        {
            /// <summary>
            /// configuration 
            /// </summary>
            private ExchConfig _ExportConfig;
            /// <summary>
            /// Stays 0 when the one-argument constructor is used, as for OnReadConfig.
            /// </summary>
            private int _Index = 0;
            public ExportConfigEventArgs(ExchConfig configuration)
            {
                _ExportConfig = configuration;
            }
            public ExportConfigEventArgs(ExchConfig configuration, int index)
            {
                _ExportConfig = configuration;
                _Index = index;
            }
            /// <summary>
            /// configuration
            /// </summary>
            public ExchConfig ExportConfig { get { return _ExportConfig; } set { _ExportConfig = value; } }
            public int index { get { return _Index; } }
        }
        /// <summary>
        /// Export object
        /// </summary>
        public class ExportEventArgs : EventArgs
        {
            /// <summary>
            /// current position
            /// </summary>
            private int _Position;
            bool _Cancel;
            /// <summary>
            /// Set by an OnExport handler and checked right after the event; ExportData reuses one
            /// instance, so once set it stays set.
            /// </summary>
            public bool Cancel { get { return _Cancel; } set { _Cancel = value; } }
            public ExportEventArgs(int position)
            {
                _Position = position;
            }
            /// <summary>
            /// current position
            /// </summary>
            public int Position { get { return _Position; } set { _Position = value; } }
        }
        /// <summary>
        /// Exchange configuration was changed
        /// </summary>
        public delegate void ChangeExchangeConfig(ExportConfigEventArgs args);
        /// <summary>
        /// export method
        /// </summary>
        public delegate void Export(ExportEventArgs args);
        /// <summary>
        /// initialization export method
        /// </summary>
        public delegate void InitExport(InitEventArgs args);
    }
}
