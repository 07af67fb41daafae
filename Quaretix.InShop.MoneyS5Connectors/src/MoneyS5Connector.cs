/*
 * MyNodes keeps the incoming XML nodes in fixed arrays and, when asked for one, fills it on
 * demand: it reads SQL rows (one per item through per-item subqueries, or the next row of a shared
 * reader), transforms them, writes source and transformed files to the log folder and records a
 * load state per index. In the shared-reader path the transformed node is matched by UniqueID
 * against the input nodes, so a row may land on a later index and mark the skipped ones NotFound.
 * MoneyS5Connector is the DataConnector that supplies the provider, transformator, XML reader and
 * writer, builds the SQL data provider from binding parameters and stores per-entity transfer
 * start times. MyNodes needs SqlProvider, SqlParametrs, SqlCommand, DataTransformator,
 * PrecompiledTransform, TransformElement and DataConnector set before getMyNode is called, and
 * Release when it is done.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

using Quaretix.InShop.Utils;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer.SQLObjects;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Relations;

namespace Quaretix.InShop.MoneyS5Connectors
{
    /// <summary>
    /// Holds the input nodes, their transformed outputs and a load state in three parallel arrays
    /// of equal length, indexed by the node's position in the list passed to the constructor.
    /// </summary>
    public class MyNodes
    {
        /// <summary>
        /// Per-index state: getMyNode and TestAndSetUniqueIDs move NotLoaded to Loaded or NotFound,
        /// and deleteMyNode moves NotLoaded, Loaded and NotFound to the matching released state;
        /// releasing from any other state gives Error.
        /// </summary>
        public enum HashItem
        {
            /// <summary>
            /// Prvek zatím nebyl načten
            /// </summary>
            NotLoaded = 0,
            /// <summary>
            /// Prvek je načten a uložen na
            /// ArrayOutput[i], ArrayHash[i] je ale rovněž platný
            /// </summary>
            Loaded = 1,
            /// <summary>
            /// Prvek je již načten a uvolněn
            /// </summary>
            LoadedAndReleased = 2,
            /// <summary>
            /// Hledaný UniqueID nebyl nalezen na zadaném indexu indexu.
            /// Nicméně můze být nalezen dodatečně ... viz TestAndSetUniqueIDs
            /// </summary>
            NotFound = 3,
            /// <summary>
            /// Hledaný UniqueID nebyl nalezen na zadaném indexu indexu, nicméně uzlel byl již uvolněn, takže to není definitivní NotFound
            /// </summary>
            NotFoundAndReleased = 4,
            /// <summary>
            /// NotLoaded a uvolněn
            /// </summary>
            NotLoadedAndReleased = 5,
            /// <summary>
            /// Stav chyby zpracování uzlu
            /// </summary>
            Error = 6,
        }

        /// <summary>
        /// Pole vstupních XML uzlů
        /// </summary>
        private XmlNode[] _nodeArrayHash = null;
        /// <summary>
        /// Pole výstupních transformovaných XMLInshop uzlů, počet je stejný jako u vstupních uzlů
        /// </summary>
        private XmlNode[] _nodeArrayOutput = null;
        /// <summary>
        /// Pole informujíci o tom jaký stav je pro daný prvek pole NodeArray[] a NodeArrayOutput[]
        /// které má stejný index jako jsou tyto prvky v poli
        /// </summary>
        private HashItem[] _hashItemLoadStates = null;

        /// <summary>
        /// Poslední načtený index XMLInshop prvku.
        /// </summary>
        private int _lastLoadedItem = -1;

        /// <summary>
        /// Provider that runs the queries; its reader is handed back in Release.
        /// </summary>
        private MoneyS5SQLDataProvider _sqlProvider = null;
        private SqlParameter[] _sqlParametrs = null;
        /// <summary>
        /// Copy of SqlParametrs kept as a list so getParametersForOneItem can append and remove the
        /// per-item parameter without touching the array.
        /// </summary>
        private List<SqlParameter> _sqlListParametrs = null;
        private string _command = null;
        /// <summary>
        /// Reader kept open across getMyNode calls in the path without item subqueries, so each
        /// call continues with the next row; it starts as null and the provider opens it on first
        /// use.
        /// </summary>
        private SqlDataReader _sqlReader = null;

        private DataTransformator _transformator = null;
        private PrecompiledDataTransformElement _precompiledTranform = null;

        private Mode _modeDataRead = Mode.None;
        private TransformElement _myTransformElement = null;

        /// <summary>
        /// _loadedCount and _notFoundCount are raised in TestAndSetUniqueIDs, _releasedCount in
        /// deleteMyNode when a Loaded item is released.
        /// </summary>
        private int _loadedCount = 0;
        private int _releasedCount = 0;
        private int _notFoundCount = 0;

        /// <summary>
        /// Number of rows taken from the shared reader; RaisePreloadingProgress reports it as the
        /// current position.
        /// </summary>
        private int _cursor = 0;
        public event ProgressEventHandler OnProgress;

        /// <summary>
        /// Connector whose Configuration.LogService.CurrentFolder is the root for every file the
        /// save methods write.
        /// </summary>
        private MoneyS5Connector _dataConnector = null;

        public MoneyS5SQLDataProvider SqlProvider
        {
            get { return _sqlProvider; }
            set { _sqlProvider = value; }
        }

        /// <summary>
        /// The value must not be null, since the setter reads its Length; each assignment rebuilds
        /// _sqlListParametrs from the new array.
        /// </summary>
        public SqlParameter[] SqlParametrs
        {
            get { return _sqlParametrs; }
            set 
            { 
                _sqlParametrs = value;
                _sqlListParametrs = new List<SqlParameter>();
                for (int i = 0; i < _sqlParametrs.Length; i++)
                {
                    _sqlListParametrs.Add(_sqlParametrs[i]);
                }
            }
        }

        public string SqlCommand
        {
            get { return _command; }
            set { _command = value; }
        }

        public DataTransformator DataTransformator
        {
            get { return _transformator; }
            set { _transformator = value; }
        }

        public PrecompiledDataTransformElement PrecompiledTransform
        {
            get { return _precompiledTranform; }
            set { _precompiledTranform = value; }
        }

        public Mode ModeDataRead
        {
            get { return _modeDataRead; }
            set { _modeDataRead = value; }
        }

        public TransformElement TransformElement
        {
            get { return _myTransformElement; }
            set { _myTransformElement = value; }
        }

        public MoneyS5Connector DataConnector
        {
            get { return _dataConnector; }
            set { _dataConnector = value; }
        }

        /// <summary>
        /// Casts each element of a non-generic sequence to T lazily; an element of another type
        /// throws InvalidCastException when reached.
        /// </summary>
        public static IEnumerable<T> Shim<T>(IEnumerable enumerable)
        {
            foreach (T t in enumerable)
                yield return t;
        }
        
        /// <summary>
        /// Copies the list into an array once, so later changes to the XmlNodeList are not seen;
        /// every index starts NotLoaded with no output node.
        /// </summary>
        public MyNodes(XmlNodeList nodeList)
        {
            _nodeArrayHash = Shim<XmlNode>(nodeList).ToArray();

            _nodeArrayOutput = new XmlNode[_nodeArrayHash.Length];
            _hashItemLoadStates = new HashItem[_nodeArrayHash.Length];
            _lastLoadedItem = -1;

            for (int i = 0; i < _hashItemLoadStates.Length; i++)
            {
                _hashItemLoadStates[i] = HashItem.NotLoaded;
                _nodeArrayOutput[i] = null;
            }

            _sqlReader = null;
        }

        /// <summary>
        /// Throws for an index out of range; after deleteMyNode the slot is null and the result is
        /// an empty string.
        /// </summary>
        public string getHashNode(int index)
        {
            return getHashNode(_nodeArrayHash[index]);
        }
        
        public static string getHashNode(XmlNode node)
        {
            if (node != null)
                return node.OuterXml;
            else
                return string.Empty;
        }

        /// <summary>
        /// Releases one index: both node slots are cleared whatever the state, and only releasing a
        /// Loaded item counts toward _releasedCount.
        /// </summary>
        public void deleteMyNode(int index)
        {
            switch (_hashItemLoadStates[index])
            {
                case HashItem.Loaded:
                    _hashItemLoadStates[index] = HashItem.LoadedAndReleased;
                    _releasedCount++;
                    break;
                case HashItem.NotFound:
                    _hashItemLoadStates[index] = HashItem.NotFoundAndReleased;
                    break;
                case HashItem.NotLoaded:
                    _hashItemLoadStates[index] = HashItem.NotLoadedAndReleased;
                    break;
                // Loaded, NotFound and NotLoaded are handled above; any other state ends in Error.
                default:
                    _hashItemLoadStates[index] = HashItem.Error;
                    LogManager.TransformMessage(MessageType.Error, "Nelze uvolnovat Item, který nebyl načten!, aktualni stav: " + _hashItemLoadStates[index].ToString());
                    break;
            }
            _nodeArrayOutput[index] = null;
            _nodeArrayHash[index] = null;
        }

        /// <summary>
        /// Returns the transformed node for a Loaded index, the untouched input node for NotFound,
        /// and null for released, Error or cancelled. A NotLoaded index is loaded inside the loop,
        /// which runs again until the state changes, so one call may read several rows from the
        /// shared reader.
        /// </summary>
        public XmlNode getMyNode(int index)
        {
            XmlNode retNode = null;
            // Set only in the NotLoaded branch; every other state ends the loop on the same pass.
            bool retry = false;
            int iterCount = 0;
            do
            {
                retry = false;
                switch(_hashItemLoadStates[index])
                {
                    case HashItem.NotLoaded:

                        retry=true;

                        bool cancel;
                        // Progress is raised on the 50th, 100th and later attempts within this
                        // call, never on the first; a cancel from the handler returns null and
                        // leaves the state NotLoaded.
                        if ((iterCount % 50) == 0 && iterCount > 0)
                        {
                            cancel = false;
                            RaisePreloadingProgress(out cancel);
                            if (cancel)
                            {
                                return null;
                            }                                
                        }

                        iterCount++;

                        //transformovat neresolvovany item
                        SQLObjectTable sqlObjTable = null;
                        string column;
                        // With item subqueries the input node is identified by ExternalUniqueID
                        // and sent as a query parameter; otherwise its UniqueID is compared with
                        // the transformed row.
                        if (_myTransformElement.InputQuery.HasItemSubqueries)
                        {
                            column = @"ExternalUniqueID";
                        }
                        else
                        {
                            column = @"UniqueID";
                        }
                        XmlNode inNode = _nodeArrayHash[index];
                        XmlAttribute uID = inNode.Attributes[column];
                        // A node without the attribute becomes NotFound, so the next pass returns
                        // the input node itself.
                        if (uID == null)
                        {
                            LogManager.TransformMessage(MessageType.Error, String.Format("Neexistující atribut UniqueID/ExternalUniqueID: {0}", this.getHashNode(index)));
                            _hashItemLoadStates[index] = HashItem.NotFound;
                            break;
                        }
                        
                        if (_myTransformElement.InputQuery.HasItemSubqueries)
                        {
                            // Each item gets the shared parameters plus @ExternalUniqueID set to
                            // the attribute text.
                            SqlParameter[] sqlParamsForOneItem = getParametersForOneItem(uID.InnerText);
                            string query;
                            string forTable;
                            foreach (TransformElementInputSubquery sq in _myTransformElement.InputQuery.ItemSubqueries)
                            {
                                // The query for the current read mode is preferred and sq.Query is
                                // the fallback; a subquery with neither is skipped.
                                query = sq.getQuery(ModeDataRead);
                                if (String.IsNullOrEmpty(query))
                                {
                                    query = sq.Query;
                                }
                                if (!String.IsNullOrEmpty(query))
                                {
                                    // The query is a format string whose {0} receives
                                    // InputQuery.Column; the provider adds the rows to the same
                                    // sqlObjTable through ref, so all subqueries build one table.
                                    forTable = String.Format(query, _myTransformElement.InputQuery.Column);
                                    _sqlProvider.CreateItemRowsObjTable(forTable, sqlParamsForOneItem, sq.Name, sq.Type, ref sqlObjTable);
                                }
                            }
                        }
                        else
                        {
                            // The status message is sent only before the first row, while no
                            // reader exists yet.
                            if (_sqlReader == null) ReportStatus("opening data");

                            sqlObjTable = _sqlProvider.CreateObjTableOverOneRow(_command, _sqlParametrs, ref _sqlReader);

                            // An empty table with a non-empty command means the reader has no more
                            // rows, so this index becomes NotFound and the loop stops.
                            if ((sqlObjTable.Columns.Count == 0) && (sqlObjTable.Rows.Count == 0) && (!String.IsNullOrEmpty(_command)))
                            {
                                _hashItemLoadStates[index] = HashItem.NotFound;
                                break;
                            }
                            _cursor++;
                        }

                        //transform informace
                        XmlNode inTransNode = DataTransformator.StreamToXmlNodeAndDispose(sqlObjTable.Save());
                        // Without item subqueries the source file is saved under the placeholder
                        // LAST and renamed below once the real UniqueID is known.
                        string uidValue = "LAST";
                        if (_myTransformElement.InputQuery.HasItemSubqueries)
                            uidValue = uID.InnerText;
                        string outFileName = String.Empty;
                        // outFileName is empty if the save failed, and the rename below is then
                        // skipped because File.Exists returns false.
                        outFileName = saveXmlNodeToFile(inTransNode, "SourceFiles", "", _myTransformElement.SourceDataFile, uidValue);

                        XmlNode outNode = null;
                        // Only the first stream returned is used; the list is cleared after it is
                        // read.
                        List<MemoryStream> outStreams = _transformator.TransformElement(true, _precompiledTranform, inTransNode as XmlElement);
                        // With no output, item subqueries make the index NotFound; otherwise the
                        // state stays NotLoaded and the loop reads the next row.
                        if(outStreams.Count == 0)
                        {
                            if (_myTransformElement.InputQuery.HasItemSubqueries)
                            {
                                _hashItemLoadStates[index] = HashItem.NotFound;
                            }
                            break;
                        }

                        try
                        {
                            outNode = DataTransformator.StreamToXmlNodeAndDispose(outStreams[0]);
                            outStreams.Clear();

                            // A root element named empty is logged as information but still stored
                            // or matched like any other result.
                            if (outNode.Name == "empty")
                            {
                                LogManager.TransformMessage(MessageType.Info, "Transformace uzlu nevrací xml uzel: " + outNode.InnerXml);
                            }

                        }
                        catch (Exception)
                        {
                            LogManager.TransformMessage(MessageType.Error, "Transformace uzlu nevrací xml uzel.");
                            // The exception is logged and rethrown, so the caller of getMyNode
                            // sees the parse failure.
                            throw;
                        }

                        
                        // This save has no try block, so an I/O failure here leaves getMyNode with
                        // an exception and the index still NotLoaded.
                        string outTransFileName = saveXmlInshopNodeToFile(outNode, "TargetFiles", "Transformed-");

                        // With item subqueries the row was queried for this index, so it is stored
                        // without a UniqueID check.
                        if (_myTransformElement.InputQuery.HasItemSubqueries)
                        {
                            _hashItemLoadStates[index] = HashItem.Loaded;
                            _nodeArrayOutput[index] = outNode;
                        }
                        else
                        {
                            string uniqueId = getUniqueID(outNode);
                            if (File.Exists(outFileName) && !String.IsNullOrEmpty(uniqueId))
                            {
                                // Example: Src-LAST.xml becomes Src-42.xml; if that exists,
                                // Src-42#1.xml, then Src-42#2.xml, and so on.
                                string outFileWithRealUID = outFileName.Replace("-LAST.", "-" + uniqueId + ".");
                                string uniqueOutFileWithRealUID = outFileWithRealUID;
                                int copyNumber = 1;
                                string fileNameNoExt = Path.GetFileNameWithoutExtension(outFileWithRealUID);
                                string extensionFile = Path.GetExtension(outFileWithRealUID);
                                string dir = Path.GetDirectoryName(outFileWithRealUID);
                                while (File.Exists(uniqueOutFileWithRealUID))
                                {
                                    uniqueOutFileWithRealUID = fileNameNoExt + "#" + copyNumber.ToString() + extensionFile;
                                    uniqueOutFileWithRealUID = Path.Combine(dir, uniqueOutFileWithRealUID);
                                    copyNumber++;
                                }
                                // copyNumber above 1 means a file for this UniqueID already
                                // existed, so the item is logged as duplicated in the source.
                                if (copyNumber > 1) LogManager.DataProviderMessage(MessageType.Warning, String.Format("Položka {0} je ve zdroji duplicitně.", uniqueId));
                                File.Move(outFileName, uniqueOutFileWithRealUID);
                            }

                            // Either stores the node here or on a later index; if no index
                            // matches, this index stays NotLoaded and the loop reads another row.
                            TestAndSetUniqueIDs(index, uID.Value, outNode);
                        }


                        //break - provádím znovu
                        break;
                    // The input node is returned as it stands, not a transformed one.
                    case HashItem.NotFound:
                        retNode = _nodeArrayHash[index];
                        break;
                    case HashItem.Loaded:
                        retNode = _nodeArrayOutput[index];
                        break;
                    case HashItem.LoadedAndReleased:
                    case HashItem.NotFoundAndReleased:
                    case HashItem.NotLoadedAndReleased:
                        retNode =  null;
                        break;
                    case HashItem.Error:
                        retNode =  null;
                        break;
                }
            } while (retry);

            return retNode;
        }

        /// <summary>
        /// cancel stays false when nobody subscribes; the total passed is the number of input
        /// nodes.
        /// </summary>
        private void RaisePreloadingProgress(out bool cancel)
        {
            cancel = false;
            if (OnProgress != null)
            {
                ProgressEventArgs args = new ProgressEventArgs(_cursor, _hashItemLoadStates.Length, "MS5: preloading");
                OnProgress(this, args);
                cancel = args.Cancel;
            }
        }

        private void ReportStatus(string status)
        {
            if (OnProgress != null)
            {
                // Position -1 with total 0 carries a status text without progress.
                ProgressEventArgs args = new ProgressEventArgs(-1, 0, "MS5: "+status);
                OnProgress(this, args);
            }
        }

        /// <summary>
        /// The parameter is added and removed again, so _sqlListParametrs holds only the shared
        /// parameters between calls.
        /// </summary>
        private SqlParameter[] getParametersForOneItem(string hashUniqueID)
        {
            SqlParameter[] retSqlParametrs = null;
            SqlParameter UID = new SqlParameter("@ExternalUniqueID", hashUniqueID);
            _sqlListParametrs.Add(UID);
            retSqlParametrs = _sqlListParametrs.ToArray();
            _sqlListParametrs.Remove(UID);
            return retSqlParametrs;
        }

        private static string getUniqueID(XmlNode node)
        {
            string outValue = String.Empty;
            XmlNode uidNode = node.SelectSingleNode("@UniqueID");
            if(uidNode != null )
                outValue = uidNode.InnerText.Trim();
            return outValue;
        }

        /// <summary>
        /// Uloži Node jako formatovaný XML soubor
        /// </summary>
        /// <param name="stream">ukládaný uzel</param>
        /// <param name="dir">adresář od rootu logu</param>
        /// <param name="namePrefix">prefix jména souboru</param>
        /// <param name="name">jméno souboru (bez index)</param>
        /// <param name="index">index uzlu</param>
        /// <param name="uniqueID">UniqueID uzlu</param>
        /// <returns>vrací uloženou cestu k souboru, v případě chyby vrací string prázdný</returns>
        private string saveXmlNodeToFile(MemoryStream stream, string dir, string namePrefix, string name, int index, string uniqueID)
        {
            //prefix
            try
            {
                if (namePrefix == null)
                    namePrefix = string.Empty;
                // Example: prefix "T", name "Item", index 3 and UniqueID 42 give T-Item-3-42.xml
                // under the dir folder; the stream is reloaded into an XmlDocument before saving,
                // and any exception gives an empty string.
                string fileName = namePrefix + name + "-" + index.ToString() + "-" + uniqueID + ".xml";
                string fileFullName = Path.Combine(Path.Combine(DataConnector.Configuration.LogService.CurrentFolder, dir), fileName);
                string directory = Path.GetDirectoryName(fileFullName);
                if (!Directory.Exists(directory))
                    Directory.CreateDirectory(directory);

                XmlDocument doc = new XmlDocument();
                doc.Load(stream);
                doc.Save(fileFullName);

                return fileFullName;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private string saveXmlNodeToFile(XmlNode node, string dir, string namePrefix, string name, string uniqueID)
        {
            //prefix
            try
            {
                if (namePrefix == null)
                    namePrefix = string.Empty;
                // The name has no index, so a later save with the same UniqueID overwrites the
                // earlier file, which is deleted first.
                string fileName = namePrefix + name + "-" + uniqueID + ".xml";
                string fileFullName = Path.Combine(Path.Combine(DataConnector.Configuration.LogService.CurrentFolder, dir), fileName);
                string directory = Path.GetDirectoryName(fileFullName);
                if (!Directory.Exists(directory))
                    Directory.CreateDirectory(directory);

                if (File.Exists(fileFullName))
                    File.Delete(fileFullName);

                using (StreamWriter write = new StreamWriter(fileFullName, false))
                {
                    write.Write(node.OuterXml);
                }

                return fileFullName;
            }
            catch (Exception)
            {
                // Any failure, including a missing log folder setting, gives an empty path instead
                // of an exception.
                return string.Empty;
            }
        }

        private string saveXmlInshopNodeToFile(XmlNode node, string dir, string namePrefix)
        {
            //prefix
            if (namePrefix == null)
                namePrefix = string.Empty;
            string xmlNodeType = node.Name;

            string uniqueID = getUniqueID(node);

            // The name comes from the element name and its UniqueID, for example
            // Transformed-Product-42.xml; an element without UniqueID ends in a bare hyphen.
            string fileName = namePrefix + xmlNodeType + "-" + uniqueID + ".xml";
            string fileFullName = Path.Combine(Path.Combine(DataConnector.Configuration.LogService.CurrentFolder, dir), fileName);
            string directory = Path.GetDirectoryName(fileFullName);
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            if (File.Exists(fileFullName))
                File.Delete(fileFullName);

            using (StreamWriter write = new StreamWriter(fileFullName, false))
            {
                write.Write(node.OuterXml);
            }

            return fileFullName;
        }

        /// <summary>
        /// Úplně nejnutnější optimalizace prvního průchodu metody GET, tato metoda zoliduje UniqueID. při čem však
        /// využije toho, že nejčastěji po modifikaci XML z dB nedojde!!!
        /// </summary>
        /// <param name="indexHashID">index hash ID na které se pokouším načit</param>
        /// <param name="hashID">očekávané ID</param>
        /// <param name="transDbNode">transformovaná hodnota</param>
        public void TestAndSetUniqueIDs(int indexHashID, string hashID, XmlNode transDbNode)
        {
            // A transformed node without UniqueID is only logged; the requested index keeps its
            // state.
            XmlAttribute attrib = transDbNode.Attributes["UniqueID"];

            if (attrib == null)
            {
                LogManager.TransformMessage(MessageType.Info, String.Format("Neexistující atribut UniqueID: {0}", getHashNode(transDbNode)));
                return;
            }

            // The common case: the row belongs to the requested index. _lastLoadedItem is raised
            // by one here rather than set to indexHashID.
            if (String.Compare(hashID,attrib.Value) == 0)
            {
                _hashItemLoadStates[indexHashID] = HashItem.Loaded;
                _nodeArrayOutput[indexHashID] = transDbNode;
                _lastLoadedItem++;
                _loadedCount++;
                return;
            }

            // Search starts after the last matched index. Example: _lastLoadedItem is 2, index 3
            // expects A, the row carries C; indexes 3 (A) and 4 (B) differ, 5 holds C, so 5
            // becomes Loaded, _lastLoadedItem becomes 5 and 3 and 4 become NotFound.
            int index = _lastLoadedItem + 1;
            while (index < _hashItemLoadStates.Length)
            {
                XmlNode node = _nodeArrayHash[index];
                // A null slot is an index already released by deleteMyNode; it is logged and
                // skipped.
                if (node == null)
                {
                    LogManager.TransformMessage(MessageType.Warning, String.Format("Hash node je null na indexu {0}, hledany index {1}, hledany UniqueID={2}", index, indexHashID, attrib.Value));
                }
                else
                {
                    XmlAttribute internalAt = node.Attributes["UniqueID"];
                    if (internalAt == null)
                    {
                        LogManager.TransformMessage(MessageType.Info, String.Format("Neexistující atribut UniqueID: {0}", this.getHashNode(index)));
                        // An input node without UniqueID can never match, so it is marked NotFound
                        // while passing.
                        _hashItemLoadStates[index] = HashItem.NotFound;
                    }
                    else if (String.Compare(attrib.Value, internalAt.Value) == 0)
                    {
                        _hashItemLoadStates[index] = HashItem.Loaded;
                        _nodeArrayOutput[index] = transDbNode;
                        _lastLoadedItem = index;
                        _loadedCount++;

                        //označím si označím předchozí NotFound záznamy
                        for (int i = indexHashID; i < index; i++)
                        {
                            _hashItemLoadStates[i] = HashItem.NotFound;
                        }
                        return;
                    }
                }
                index++;
            }
            // No index after _lastLoadedItem matches; the row is dropped and the requested index
            // keeps its state.
            _notFoundCount++;
        }

        public void Release()
        {
            // The reader is null if no row was ever read through the shared reader.
            _sqlProvider.ReleaseReader(_sqlReader);
        }
    }


    /// <summary>
    /// Connector that creates the provider, transformator, XML reader and writer and the SQL data
    /// provider, and keeps per-entity transfer times.
    /// </summary>
    public sealed class MoneyS5Connector : DataConnector, IContinuousDataAccessProvider
    {
        public MoneyS5Connector(string configurationPath, IRelationDatabase relationDatabase, DataStoreInfo dataStore)
            : base(configurationPath, dataStore, relationDatabase)
        {
            // Only this constructor sets the base flag useOrderPreferenceLastChangeDate.
            base.useOrderPreferenceLastChangeDate = true;
        }

        public MoneyS5Connector(Configuration configuration, IRelationDatabase relationDatabase, DataStoreInfo dataStore)
            : base(configuration, dataStore, relationDatabase)
        {
            this.relationDatabase = relationDatabase;
        }

        private Mode _conversion;
        [ExchangeEntityMapper]
        public Mode Conversion
        {
            get { return _conversion; }
            set { _conversion = value; }
        }

        protected override DataProvider GetDataProvider()
        {
            return new MoneyS5DataProvider(Configuration, this.GetRelationDatabase());
        }

        protected override IRelationDatabase GetRelationDatabase()
        {
            return relationDatabase;
        }

        protected override DataConnectorTransformator GetDataTransformator()
        {
            return new MoneyS5DataTransformator(Configuration, this.GetRelationDatabase(), this);
        }

        protected override void BeforeExecuteImport(IEnumerable<ExchangeEntity> items)
        {
            // The source file location is cleared before each import starts.
            Configuration.Channels.Import.Locations.SourceFileLocation.TryClear();
        }

        protected override void BeforeExecuteExport(IEnumerable<ExchangeEntity> items)
        {
            // no operation
        }

        public override bool GetCanDeleteItem(BaseBusinessObject item, string ConfigName, ExchConfigItem config, int Mode)
        {
            // Deletion is limited only for a Product, once a reader exists, under the config name
            // PRODUCT in any case, with Mode 0 and a current transfer entity; every other case
            // allows it.
            if (item is Product && _reader != null && ConfigName.ToUpper() == "PRODUCT" && Mode == 0)
            {
                if (_reader.CurrentTransferEntity != null)
                {
                    Quaretix.InShop.DataConnectors.Mode importMode = ImportProduct;
                    // In the mirror modes deletion is always allowed.
                    if (importMode == Quaretix.InShop.DataConnectors.Mode.AllMirror
                        || importMode == Quaretix.InShop.DataConnectors.Mode.AllWithFilesMirror)
                    {
                        return true;
                    }
                    // In the All modes only products already known in the relation database may
                    // be deleted. Any other import mode forbids deletion.
                    if (importMode == Quaretix.InShop.DataConnectors.Mode.All
                        || importMode == Quaretix.InShop.DataConnectors.Mode.AllWithFiles)
                    {
                        // The item's UniqueID is looked up in the Products table of the relation
                        // database.
                        string uniqueId = (item as ISObjectBase).UniqueID;
                        return relationDatabase.ExistsByInShopID(uniqueId, "Products");
                    }
                    return false;
                }
            }
            return true;
        }

        private string _LastTransferEntitiesName = null;
        public string LastTransferEntitiesName
        {
            get { return _LastTransferEntitiesName; }
            set { _LastTransferEntitiesName = value; }
        }

        private System.Data.SqlTypes.SqlDateTime _LastTransfer;
        public System.Data.SqlTypes.SqlDateTime LastTransfer
        {
            get { return _LastTransfer; }
            set { _LastTransfer = value; }
        }

        private System.Data.SqlTypes.SqlDateTime _LastTransferNow;
        public System.Data.SqlTypes.SqlDateTime LastTransferNow
        {
            get { return _LastTransferNow; }
            set { _LastTransferNow = value; }
        }

        public System.Data.SqlTypes.SqlDateTime getLastTransfer(DBEngine dbManager, DataConnector connector, string entityName)
        {
            return DBLastTransfer.getLastTransfer(dbManager, connector, entityName);
        }

        private void setLastTransfer(DBEngine dbManager, string entityName, System.Data.SqlTypes.SqlDateTime dt)
        {
            DBLastTransfer.setLastTransfer(dbManager, this, entityName, dt);
        }

        private Dictionary<string, System.Data.SqlTypes.SqlDateTime> _entityTransferStartsTable;
        /// <summary>
        /// Only the first start time per entity is kept; later calls for the same entity are
        /// ignored.
        /// </summary>
        internal void SetTransferStart(string entity, System.Data.SqlTypes.SqlDateTime startTime)
        {
            if (_entityTransferStartsTable==null)
                _entityTransferStartsTable = new Dictionary<string, System.Data.SqlTypes.SqlDateTime>();

            if (!_entityTransferStartsTable.ContainsKey(entity))
            {
                _entityTransferStartsTable.Add(entity, startTime);
            }
        }

        /// <summary>
        /// Writes each stored start time as the entity's last transfer through the relation
        /// database engine; nothing happens if SetTransferStart was never called.
        /// </summary>
        public void WriteEntityTransferStarts()
        {
            if (_entityTransferStartsTable == null) return;
            foreach (string entity in _entityTransferStartsTable.Keys)
            {
                System.Data.SqlTypes.SqlDateTime value = _entityTransferStartsTable[entity];
                setLastTransfer(GetDbEngine(),entity, value);
            }
        }

        /// <summary>
        /// Latest reader from GetXmlReader; GetCanDeleteItem reads its current transfer entity.
        /// </summary>
        private MoneyS5XmlDocumentReader _reader = null;


        public bool ImplementXmlWriterElementOperations
        {
            get { return true; }
        }
        public IXmlInshopDocumentWriter GetXmlWriter()
        {
            return new MoneyS5XmlDocumentWriter(this);
        }

        public bool ImplementXmlReaderElementOperations
        {
            get { return true; }
        }
        public IXmlInshopDocumentReader GetXmlReader()
        {
            // Each call makes a new reader and replaces the one GetCanDeleteItem consults.
            _reader = new MoneyS5XmlDocumentReader(this);
            return _reader;
        }

        public DBEngine GetDbEngine()
        {
            return GetRelationDatabase().GetDBEngine() as DBEngine;
        }

        /// <summary>
        /// Builds the SQL provider from the current channel's binding parameters; every named
        /// parameter must exist, or reading Value fails.
        /// </summary>
        public MoneyS5SQLDataProvider getSqlDataProvider()
        {
            Quaretix.InShop.DataConnectors.DataExchangeLayer.Binding binding = this.CurrentChannel.Binding;
            string sqlServer = binding.GetParameterByName("SQLServerName").Value; ;
            string sqlInstance = binding.GetParameterByName("SQLInstanceName").Value;
            // Convert.ToBoolean accepts only true or false text in any case and throws
            // FormatException otherwise.
            bool sqlIntegratedSecurity = Convert.ToBoolean(binding.GetParameterByName("SQLAuthorization").Value);
            string sqlUserName = binding.GetParameterByName("SQLID").Value;
            string sqlUserPassword = binding.GetParameterByName("SQLPassword").Value;
            string sqlDBControlName = binding.GetParameterByName("SQLDB").Value;
            MoneyS5PreferenceWraper prefW = new MoneyS5PreferenceWraper(Configuration.PreferenceWraper);
            // The Temp folder is placed two path levels above the log folder. For example,
            // "C:\App\Log\Run" becomes "C:\App\Log", then "C:\App", and the result is
            // "C:\App\Temp". The path must contain a separator at that level, or Substring throws.
            string tempDir = Path.GetDirectoryName(this.Configuration.LogService.Folder);
            tempDir = tempDir.Substring(0,tempDir.LastIndexOf(Path.DirectorySeparatorChar));
            tempDir = Path.Combine(tempDir,"Temp");
            if (!Directory.Exists(tempDir))
            {
                try
                {
                    Directory.CreateDirectory(tempDir);
                }
                catch
                {
                    // If the folder cannot be created, an empty path is passed to the provider
                    // instead.
                    tempDir = String.Empty;
                }
            }
            // The data source is "server\instance", or the server alone. The provider gets the negated
            // SQLAuthorization value.
            MoneyS5SQLDataProvider sqlProvider = new MoneyS5SQLDataProvider(sqlDBControlName, string.IsNullOrEmpty(sqlInstance) ? sqlServer : sqlServer + "\\" + sqlInstance,
                                                        !sqlIntegratedSecurity, sqlUserPassword,
                                                        sqlUserName, prefW.SizeByteDBArrayToTempFile, tempDir);
            // The eShopGUID binding value is set on the provider after construction.
            string eShopGuid = binding.GetParameterByName("eShopGUID").Value;
            sqlProvider.eShopGUID = eShopGuid;
            return sqlProvider;
        }
    }
}
