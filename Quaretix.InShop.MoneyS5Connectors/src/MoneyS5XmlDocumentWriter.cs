/*
 * Receives exported shop records as XML elements and writes them into the MoneyS5 SQL database
 * through the connector's transformation pipeline. StartWriteWithMode must run first: it picks the
 * export entity for the object type, opens the export step on the connector and precompiles that
 * entity's transforms. Each InsertElement call then runs every precompiled transform on one
 * element, turns the output into SQL object tables, saves them inside a database transaction and
 * keeps copies of the XML under the log folder. Save closes the export step with the accumulated
 * state, and Count reports how many InsertElement calls ran to the end.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using System.IO;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer.SQLObjects;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log.File;

namespace Quaretix.InShop.MoneyS5Connectors
{
    public class MoneyS5XmlDocumentWriter : IXmlInshopDocumentWriter
    {
        private MoneyS5Connector _connector;
        private ExchangeEntity _entityTransfer;
        private Channel _myChannel;
        /// <summary>
        /// Becomes Failed when preparing the transforms or writing an element fails, and is handed
        /// to the connector in Save.
        /// </summary>
        private States _state;
        private TransformElement _currentElement;
        private MoneyS5SQLDataProvider _sqlProvider = null;
        private XmlDocument _xmlDoc;
        /// <summary>
        /// Raised only at the end of InsertElement, so elements skipped as deleted or refused at
        /// the start are not counted.
        /// </summary>
        int _Count;
        List<SqlParameter> _sqlOptionParams;
        private List<PrecompiledDataTransformElement> _precompiledTranforms;
        /// <summary>
        /// Starts true and is cleared by the first failed element; its final value goes to
        /// ExecuteExportElementEnd in Save.
        /// </summary>
        private bool _breakOnFailed;
        private bool _canContinueOnError = true;

        /// <summary>
        /// Points the connector's current channel at the export channel and takes the connector's
        /// SQL provider. That provider must be a MoneyS5SQLDataProvider, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public MoneyS5XmlDocumentWriter(MoneyS5Connector connector)
        {
            _connector = connector;
            _entityTransfer = null;
            _myChannel  =null;
            _state = States.Success;
            _xmlDoc = new XmlDocument();
            _Count = 0;
            _sqlOptionParams = new List<SqlParameter>();
            _precompiledTranforms = null;

            Binding myBinding = _connector.Configuration.Channels.Export.Binding;
            _connector.CurrentChannel  = _connector.Configuration.Channels.Export; ;
            _sqlProvider = (MoneyS5SQLDataProvider)_connector.getSqlDataProvider();
            _breakOnFailed = true;
        }

        /// <summary>
        /// Maps the object type to an export entity name: CUSTOMER gives ExportCustomer and ORDER
        /// gives ExportOrder. Any other value leaves the name empty, so no entity is chosen and no
        /// export step is opened.
        /// </summary>
        public void StartWriteWithMode(bool isChange, bool isBind, bool AppliedFilter, string ISObjectTypeConfig,
            ExchConfig config)
        {
            string entityName =string.Empty;
            switch (ISObjectTypeConfig)
            {
                case "CUSTOMER" :
                    entityName = "ExportCustomer";
                    break;
                case "ORDER" :
                    entityName = "ExportOrder";
                    // The order preference becomes the @_InsertExistOrder parameter, as "1" or
                    // "0", for the SQL saves.
                    if (_connector.Configuration.PreferenceWraper.WithAlreadyExportedOrders)
                    {
                        _sqlOptionParams.Add(new SqlParameter("@_InsertExistOrder", "1"));
                    }
                    else 
                    {
                        _sqlOptionParams.Add(new SqlParameter("@_InsertExistOrder", "0"));
                    }
                    break;
            }
            if (!string.IsNullOrEmpty(entityName))
            {
                // Exact, case-sensitive name match against the export channel's entities; the
                // first match wins.
                foreach (ExchangeEntity tentity in _connector.Configuration.Channels.Export.Entites )
                {
                    if (string.Compare(tentity.Name, entityName) == 0)
                    {
                        _entityTransfer = tentity;
                        break;
                    }
                }
            }

            

            if (_entityTransfer != null)
            {

                string PropertyTransform = config.RootItem.Property;
                // A single transfer element is used directly; otherwise the element is looked up
                // by the root item's Property from the exchange configuration.
                if (_entityTransfer.TransferElements.Count == 1)
                {
                    _currentElement = (TransformElement)_entityTransfer.TransferElements[0];
                }
                else 
                {
                    _currentElement = (TransformElement)_entityTransfer.getElementBySourceFile(PropertyTransform);
                }

                // A channel holding only this entity is built, so the connector's begin, failure
                // and end callbacks see just this entity.
                _myChannel = new Channel();
                _myChannel.Entites.Add(_entityTransfer);
                // The transfer counts as first when the connector has no entity name recorded yet;
                // the name is stored inside the try below, so later calls get false.
                bool firstTrans = _connector.LastTransferEntitiesName == null;

                _state = _connector.ExecuteExportElementBegin(_myChannel, firstTrans);

                LogManager.AddExchangeEntityInfo(new ExchangeEntityInfo() { Name = entityName, Mode = _entityTransfer.Mode });
                LogManager.LogMessage(MessageType.Info, string.Format("TransformEntity: \"{0}\"", entityName));

                try
                {
                    _connector.LastTransferEntitiesName = _entityTransfer.Name;
                    _connector.DataTransformator.PrepareTransformElement(
                        _entityTransfer, _connector.Configuration.Channels.Export.Locations);
                    _precompiledTranforms = _connector.DataTransformator.GeneratePreCompiledTranforms(_entityTransfer);

                }
                catch (Exception ex)
                {
                    // Clearing the entity makes later InsertElement calls skip all transforms and
                    // return false, and keeps Save from calling ExecuteExportElementEnd.
                    _entityTransfer = null;
                    _state = States.Failed;
                    _connector.ExecuteExportElementFailed(_myChannel, ex);
                }
               
            }
        }
        #region IXmlInshopDocumentWriter Members


        public XmlElement CreateElement(string name)
        {
            return _xmlDoc.CreateElement(name);
        }

        /// <summary>
        /// Returns true when the element is skipped as deleted or all transforms save without
        /// error. Returns false when the write fails or no entity is active.
        /// </summary>
        public bool InsertElement(XmlElement node)
        {
            if (_state != States.Success && !_canContinueOnError)
            {
                return false;
            }
            bool result = false;

            //Deleted
            if (null != node)
            {
                XmlAttribute deleteAttr = node.Attributes["Deleted"];
                if (null != deleteAttr && deleteAttr.Value != null)
                {
                    // A Deleted value of "1", or "true" in any casing, skips the element and
                    // returns true before the counter is raised; "0" or any other text lets the
                    // element through.
                    bool deleted = deleteAttr.Value == "1" || deleteAttr.Value.ToLower() == "true";
                    if (deleted) return true;
                }
            }
            
            
            


            if (_entityTransfer != null)
            {
                try
                {
                    string nodeUId = getUniqueID(node);


                    // Iterates over an array copy of the precompiled transform list.
                    PrecompiledDataTransformElement[] activePrecompiledTranforms = _precompiledTranforms.ToArray();

                    foreach (PrecompiledDataTransformElement tranform in activePrecompiledTranforms)
                    {
                        bool isDebugOn = true;
                        //Debug info
                        string srcTorageFileName = string.Empty;
                        
                        // The source element is saved first, e.g. as
                        // SourceFiles/Exported-Order-A_1.xml. It is deleted only after a
                        // transaction for it commits, so it remains when the transform yields no
                        // output or the save is rolled back.
                        if (isDebugOn) 
                        {
                            srcTorageFileName = saveXmlInshopNodeToFile(
                                node, "SourceFiles", string.Format("Exported-"));
                            
                        }
                        List<MemoryStream> destNodes = _connector.DataTransformator.TransformElement(false, tranform, node);
                       
                        // Each transform's output streams are saved in one transaction, so a
                        // failure rolls back only this transform's rows; tables already committed
                        // by earlier transforms for the same element stay in the database.
                        if (destNodes.Count > 0)
                        {
                            try
                            {
                                _sqlProvider.DBEngine.BeginTransaction();
                                int count = 1;
                                foreach (MemoryStream memoryStream in destNodes)
                                {
                                    MemoryStream transformationData = memoryStream;
                                    // count is raised before use, so the first stream's file gets
                                    // index 2, the second index 3.
                                    count++;
                                    string transtorageFileName = string.Empty;
                                    if (isDebugOn)
                                    {
                                        transtorageFileName = saveXmlNodeToFile(
                                            transformationData, "TargetFiles",
                                            string.Format("Transformed-"), node.Name, count, nodeUId);
                                    }

                                    // Rewinds the stream so SQLObjectTable.Load reads from its
                                    // first byte.
                                    transformationData.Seek(0, SeekOrigin.Begin);

                                    try
                                    {
                                        SQLObjectTable objTtable = SQLObjectTable.Load(transformationData);
                                        bool isEmpty = false;
                                        
                                        // Empty tables are skipped, so no SQL runs for them.
                                        if (!objTtable.IsEmpty())
                                        {                
                                            if (!isEmpty)
                                            { 
                                                  _sqlProvider.SaveObjTable(objTtable,_sqlOptionParams);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        if (!isDebugOn)
                                        {
                                            saveXmlNodeToFile(
                                                transformationData, "TargetFiles",
                                                "Error-", node.Name, count, nodeUId);
                                        }

                                        throw ex;
                                    }
                                }
                                 // The commit happens only after every stream of this transform
                                 // has been saved.
                                 _sqlProvider.DBEngine.CommitTransaction();


                                //Debug inf
                                if (isDebugOn && System.IO.File.Exists(
                                    srcTorageFileName)) System.IO.File.Delete(srcTorageFileName);
                            }
                            catch (Exception ex)
                            {
                                //Debug info
                                _sqlProvider.DBEngine.RollbackTransaction();
                                if (!isDebugOn) 
                                {
                                    saveXmlInshopNodeToFile(
                                        node, "SourceFiles", string.Format("Error-"));
                                }

                                throw ex;
                            }
                        }
                    }
                    result = true;
                }
                catch (Exception ex)
                {
                    // With the flag cleared here, the branch below that rethrows is not taken. The
                    // failure is logged, the state becomes Failed and the method returns false, so
                    // the caller can go on with the next element.
                    _breakOnFailed = false;
                    MemoryStream ms = new MemoryStream();
                    // The node is attached to the writer's XmlDocument only to serialize it for
                    // the log, then removed, since an XmlDocument holds one root element and the
                    // next failure must append again. This relies on the node having been made by
                    // this writer's CreateElement.
                    _xmlDoc.AppendChild(node);
                    _xmlDoc.Save(ms);
                    _xmlDoc.RemoveChild(node);
                    ms.Seek(0, SeekOrigin.Begin);
                    StreamReader sr = new StreamReader(ms);
                    LogManager.TransformMessage(MessageType.Error, String.Format("Input node: {0}", sr.ReadToEnd()));

                    _state = States.Failed;
                    ActionsIdentifier failedStateID = ActionsIdentifier.TransformData;

                    // SQL errors are reported as a data-provider update failure; everything else
                    // counts as a transform failure.
                    if (ex is SqlException)
                    {
                        failedStateID = ActionsIdentifier.DataProviderUpdateData;
                    }


                    if (_breakOnFailed)
                    {
                        _connector.ExecuteExportElementFailed(failedStateID, _myChannel, ex);
                        throw;
                    }
                     LogManager.TransformMessage(MessageType.Error, ex.GetBaseException().Message, ex);
                    result = false;
                }
            }

            _Count++;
            return result;
        }

        /// <summary>
        /// Returns the trimmed UniqueID attribute, or an empty string when the element has none; it
        /// is used only to name the copied files.
        /// </summary>
        private static string getUniqueID(XmlNode node)
        {
            string uid = string.Empty;
            XmlNode uIDNode = node.SelectSingleNode("@UniqueID");
            if (uIDNode != null)
            {
                uid = uIDNode.InnerText.Trim();
            }


            return uid;
        }

        /// <summary>
        /// Replaces each character that is not allowed in file names with '_', e.g. "A/1" becomes
        /// "A_1"; null or empty input is returned unchanged.
        /// </summary>
        private static string toFileNamePart(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            foreach (char invalidChar in Path.GetInvalidFileNameChars())
            {
                value = value.Replace(invalidChar, '_');
            }
            return value;
        }

        /// <summary>
        /// Writes the stream under LogService.CurrentFolder/dir as prefix, name, index and
        /// sanitized UniqueID, e.g. Transformed-Order-2-A_1.xml. It creates the folder if needed
        /// and overwrites an existing file. Only the first Length bytes of the underlying buffer
        /// are written, so unused capacity is left out.
        /// </summary>
        string saveXmlNodeToFile(MemoryStream stream, string dir, string namePrefix, string name, int index, string uniqueID)
        {

            if (namePrefix == null)
            {
                namePrefix = string.Empty;
            }

            string fName = namePrefix + name + "-" + index.ToString() + "-" +
                toFileNamePart(uniqueID) + ".xml";

            string dPath = Path.Combine(Path.Combine(
                _connector.Configuration.LogService.CurrentFolder, dir), fName);
            string Dir = Path.GetDirectoryName(dPath);
            if (!Directory.Exists(Dir))
            {
                Directory.CreateDirectory(Dir);
            }
            using (System.IO.FileStream fs = new System.IO.FileStream(dPath, System.IO.FileMode.Create))
            {
                fs.Write(stream.GetBuffer(), 0, (int)stream.Length);
            }

            return dPath;

        }


        /// <summary>
        /// Saves the element's outer XML as prefix + element name + "-" + sanitized UniqueID +
        /// ".xml", deleting any earlier file of that name first. Elements without a UniqueID all
        /// map to a name ending in "-.xml" and replace each other's file.
        /// </summary>
        string saveXmlInshopNodeToFile(XmlNode node, string dir, string namePrefix)
        {

            if (namePrefix == null)
            {
                namePrefix = string.Empty;
            }

            string name = node.Name;
            string uniqueID = toFileNamePart(getUniqueID(node));

            string fName = namePrefix + name + "-" + uniqueID + ".xml";

            string Path = System.IO.Path.Combine(System.IO.Path.Combine(
                _connector.Configuration.LogService.CurrentFolder, dir), fName);
            string Dir = System.IO.Path.GetDirectoryName(Path);
            if (!System.IO.Directory.Exists(Dir))
            {
                System.IO.Directory.CreateDirectory(Dir);
            }
            if (System.IO.File.Exists(Path))
            {
                System.IO.File.Delete(Path);
            }
            using (StreamWriter sw = new StreamWriter(Path, false))
            {
                sw.Write(node.OuterXml);
            }

            return Path;

        }

        #endregion

        #region IXmlInshopDocumentWriter Members


        /// <summary>
        /// Nothing to finish here; each element is already written to the database in
        /// InsertElement.
        /// </summary>
        public void CloseRootElement()
        {

        }

        /// <summary>
        /// Reports the end of the export step only when an entity was prepared, passing the chosen
        /// element, the final state and the failure flag.
        /// </summary>
        public void Save()
        {
            if (_entityTransfer  != null)
            {
                _connector.ExecuteExportElementEnd(_myChannel, _entityTransfer, _currentElement,  _state, _breakOnFailed );
            }
        }

        /// <summary>
        /// Counts InsertElement calls that reached the end, whether they succeeded or failed.
        /// </summary>
        public int Count
        {
            get { return _Count; }
        }

        #endregion
    }
}
