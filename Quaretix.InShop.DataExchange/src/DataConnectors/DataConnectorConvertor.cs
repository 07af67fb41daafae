using System;
using System.IO;
using System.Xml;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors;

namespace Quaretix.InShop.DataExchange.DataConnectors
{
    /// <summary>
    /// Convertor data - convertuje data a ulozi entity do InShopu
    /// </summary>
    public abstract class DataConnectorConvertor
    {
        private BusinessCore businessCore = null;
        private DataConnectorRelationDatabase relationDatabase = null;


        //Event pro uzivatelske rozhrani, ze je operace ukoncena
        public event EventHandler<ExecuteCompletedEventArgs> ConvertCompleted;
        //Event pro uzivatelske rozhrani, ze se zmenilo kolik entit je prevedeno
        public event EventHandler<EventArgsSetCountConvert> ConvertCountItems;

        #region Metody, ktere musi k funkcnosti implementovat potomci


        /// <summary>
        /// Vrati odkaz na datovy zdroj/kanal
        /// </summary>
        /// <returns></returns>
        protected abstract DataConnector  GetDataConnector();


        /// <summary>
        /// Vrati klíč konvertoru  použitý pro záznam v tabulce SVR_GARBAGE
        /// </summary>
        /// <returns></returns>
        protected abstract string GetConvertorKey();


#endregion

        #region Konstruktory a destruktory

        /// <summary>
        /// Convertor ctor
        /// </summary>
        /// <param name="businessCore"></param>
        /// <param name="relationDatabaseName"></param>
        protected DataConnectorConvertor(BusinessCore businessCore, string relationDatabaseName)
        {
            this.BusinessCore = businessCore;
            this.relationDatabase = new DataConnectorRelationDatabase(businessCore.DBEngineMod, relationDatabaseName);

        }

#endregion

        /// <summary>
        /// Jadro business vrstvy
        /// </summary>
        protected BusinessCore BusinessCore
        {
            get { return businessCore; }
            private set { businessCore = value; }
        }

        #region Pomocne metody


        /// <summary>
        /// Vrati zda je povolen prevod XML do InShop, podle konfigurace DataConnectoru
        /// </summary>
        public bool IsConvertRequire()
        {
            // The convertor runs only while no SVR_GARBAGE row exists under its key; MarkAsConvert
            // writes that row, so a finished conversion is not repeated until the row is removed.
            return (int)BusinessCore.DBEngineMod.ExecuteScalar(System.Data.CommandType.Text,
                "SELECT count(*) FROM SVR_GARBAGE WHERE strKey = @key",
                new System.Data.SqlClient.SqlParameter("@key", GetConvertorKey())) == 0;

        }


        /// <summary>
        /// Oznaci, ze import byl uz proveden
        /// </summary>
        public void MarkAsConvert()
        {
            // Delete then insert keeps exactly one row per key, and strValue is refreshed to the
            // time of the latest conversion.
            this.BusinessCore.DBEngineMod.ExecuteNonQuery(System.Data.CommandType.Text,
                  "IF EXISTS (SELECT * FROM SVR_GARBAGE WHERE strKey = @key) DELETE FROM SVR_GARBAGE WHERE strKey = @key; " +
                        "INSERT INTO SVR_GARBAGE (strKey, strValue) VALUES (@key, GETDATE())",
                  new System.Data.SqlClient.SqlParameter("@key", this.GetConvertorKey()));
        }

#endregion




        #region Pomocne metody


        /// <summary>
        /// Ukládá záznamy do tabulky odkazů ve stylu inShopId, externalId, tableName
        /// </summary>
        /// <param name="inShopID">ID objektu v inshopu</param>
        /// <param name="externalID">Externí ID objektu, které přišlo přes připojení napojovatelného zdroje</param>
        /// <param name="table">Název tabulky</param>
        protected void RelationDatabaseUpdate(string inShopID, string externalID, string table)
        {
            // An empty inShop ID records nothing, so a failed entity save leaves no dangling
            // mapping.
            if (String.IsNullOrEmpty(inShopID))
                return;
            // Both sides are cleared before inserting so each inShop ID and each external ID maps
            // to at most one partner in the table; deleting only one side would leave a stale pair
            // when an external ID moves to a new entity.
            relationDatabase.DeleteByInShopID(inShopID, table);
            relationDatabase.DeleteByExternalID(externalID, table);
            relationDatabase.Insert(inShopID, externalID, table);
        }

#endregion


#region Event pro volajici formular

        /// <summary>
        /// Event pro prevod, ukoncenou operaci
        /// </summary>
        /// <param name="args"></param>
        protected void OnConvertCompleted(ExecuteCompletedEventArgs args)
        {
            if (ConvertCompleted != null)
                ConvertCompleted(this, args);
        }

        protected void OnChangedCountItems(EventArgsSetCountConvert args)
        {
            if (ConvertCountItems != null)
                ConvertCountItems(this, args);
        }

#endregion


#region Standardni vystupy do XML - konvertor 1.0

        /// <summary>
        /// Převod dat z kanálu do inshopu
        /// </summary>
        public void ConvertAsXml(DataConnector connector)
        {
            //Prepojeni udalosti connectoru do concretniho konvertoru
            connector.ExecuteFailed +=
                delegate(object sender, ExecutedFailEventArgs e)
                {
                    // A failure in the connector ends the whole conversion; the UI receives the
                    // exception through ConvertCompleted.
                    this.OnConvertCompleted(new ExecuteCompletedEventArgs(e.Exception));
                };

            connector.ExecuteCompleted += delegate(object sender, ExecutedCompletedEventArgs e)
            {
                // Only a completed import is converted; otherwise ConvertCompleted is not raised
                // from this handler.
                if (e.IsExecuteCompleted)
                {
                    //Uloz importni data
                    ExecuteCompletedEventArgs endExecute = new ExecuteCompletedEventArgs();
                    // Any exception from a record conversion stops the remaining files and is
                    // reported through ConvertCompleted, so MarkAsConvert runs only when every
                    // route converted.
                    try
                    {
                        //Konvertuj importni data
                        foreach (ExchangeEntity exchanged in e.ExchangeEntites)
                        {
                            foreach (Transfer transfer in exchanged.Transfers)
                            {
                                // The cast assumes every Transfer of an import entity is a
                                // Transform; another subtype throws InvalidCastException and ends
                                // the conversion as failed.
                                Transform transform = (Transform)transfer;
                                foreach (Route route in transform.Routes)
                                {
                                    // Route files are resolved relative to the import target
                                    // location, where the connector wrote them.
                                    string targetConvertFile = Path.Combine(connector.Configuration.Channels.Import.Locations.TargetDataLocation,
                                        route.TargetDataFile);
                                    //Based on: http://support.microsoft.com/kb/555481
                                    XmlReader reader = XmlReader.Create(targetConvertFile);
                                    try
                                    {
                                        while (reader.Read())
                                        {
                                            // Records are dispatched by the type attribute; record
                                            // elements with any other type, or none, are skipped.
                                            if (reader.Name == "record")
                                            {
                                                if (reader["type"] == "product")
                                                    this.ConvertProduct(reader);
                                                else if (reader["type"] == "order")
                                                    this.ConvertOrder(reader);
                                                else if (reader["type"] == "customer")
                                                    this.ConvertCustomer(reader);
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        // The reader is disposed even when a conversion throws, so
                                        // the file is not left locked.
                                        if (reader != null)
                                            ((IDisposable)reader).Dispose();
                                    }
                                }
                            }
                        }
                        // Marked only after all files converted without error.
                        MarkAsConvert(); //oznaci provedeni konvertu
                        endExecute.IsSuccess = true;
                    }
                    catch (Exception convertException)
                    {
                        endExecute.IsSuccess = false;
                        endExecute.Exception = convertException;
                    }
                    this.OnConvertCompleted(endExecute);
                }
            };
            connector.ExecuteImport();
        }
#endregion


#region novejsi konvertor 1.5 - napr. Aukro, XML prepnuty do staticke pameti


        //XML pri prichodu do compu je drzen ve staticke pameti - je serazen do 3 0ta souboru Customer.xml, Product.xml, Order.xml
        //budou cteny pomoci XmlSequenceReader, postupnym nacitanim by nemelo dojit k velkemu zateseni, oproti drive velmi rychle v 2 radech rychlejsi nacitani

        public class EventArgsSetCountConvert : EventArgs
        {
            /// <summary>
            /// Progress state shared with the UI; a single instance is reused and mutated for every
            /// progress event of one object type.
            /// </summary>
            private int _actualItem;
            private int _countItems;
            private string _convertObjName;
            /// <summary>
            /// When true, the UI should read only ActualItem; when false, both ActualItem and
            /// CountItems are current.
            /// </summary>
            private bool _bUseOnlyActualProperty; //false, musi se modfikovat obe - ActualItem i CountItems - i kdyz se meni jen jedna, true znamena, ze se meni ActualItem
            
            /// <summary>
            /// Ctor
            /// </summary>
            /// <param name="countItems">Celkový počet prvků k jakým se to vztahuje</param>
            /// <param name="convertObjName"></param>
            public EventArgsSetCountConvert(int countItems, string convertObjName) 
            {
                this._actualItem = 0;
                this._countItems = countItems;
                this._convertObjName = convertObjName;
                this._bUseOnlyActualProperty = false;
            }

            public string ConvertName
            {
                get { return _convertObjName; }
                set { _convertObjName = value; }
            }

            public int ActualItem
            {
                get { return this._actualItem; }
                set
                {
                    this._actualItem = value;
                }
            }

            public int CountItems
            {
                get { return this._countItems; }
                set
                {
                    this._countItems = value;
                }
            }

            public bool UseOnlyActual
            {
                get { return this._bUseOnlyActualProperty; }
                set
                {
                    this._bUseOnlyActualProperty = value;
                }
            }
        }


        /// <summary>
        /// Vyhledání definice entity zadaného jména
        /// </summary>
        /// <param name="EntitesName">Jméno entity</param>
        /// <returns>Vrací odkaz entitu daného jména</returns>
        private ExchangeEntity findEntity(string EntitesName, DataConnector connector)
        {
            // Null or empty name returns null without scanning.
            if (!String.IsNullOrEmpty(EntitesName))
            {
                foreach (ExchangeEntity entity in connector.Configuration.Channels.Import.Entites)
                {
                    // Ordinal, case-sensitive match; the first entity with the name wins.
                    if (String.Compare(entity.Name, EntitesName) == 0)
                    {
                        return entity;
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// zjištění zda existuje transformace na vstupním XML souboru
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private bool existTranform(ExchangeEntity entity, string fileName)
        {
            if (entity != null && entity.TransferElements != null)
            {
                foreach (Transfer elemTran in entity.TransferElements)
                {
                    // Assumes every transfer element is a TransformElement; another subtype throws
                    // InvalidCastException.
                    TransformElement currTransform = (TransformElement)elemTran;
                    // The source file is compared with a bare name such as CONVERT_CUSTOMER,
                    // without the .xml extension.
                    if (!String.IsNullOrEmpty(currTransform.SourceDataFile) && String.Compare(currTransform.SourceDataFile, fileName) == 0)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Metoda pro asynchronni volani -> parametr je zabalen jako object - potomek DataConnector  jinak nelze predat paramatr metode pro asynchroni volani -> System.Threading.Thread
        /// </summary>
        /// <param name="data"></param>
        public void AsynchConvertAsIContinuousDataAccessProvider(object data)
        {
            // Runs on a worker thread; the result is reported only through ConvertCompleted, so
            // every path must reach OnConvertCompleted.
            ExecuteCompletedEventArgs execEndAction = new ExecuteCompletedEventArgs();
            try
            {
                //nutno pouzit custom dataconnector, protoze nelze bezproblemu 3 connectory pouzit, musely by mit 3 ruzne popisy konfiguraci - cloveku co to bude nastavovat stejne nic nerekne jmeno kanalu, kdyz by tam byly napr. 3 identicke, jen by mel 3 exchange context.
                DataConnector connector = data as DataConnector; 
                // The channel is switched to Import before the reader is requested from the
                // provider.
                connector.CurrentChannel = connector.Configuration.Channels.Import;

                IContinuousDataAccessProvider dataAccessProvider = connector as IContinuousDataAccessProvider;
                IXmlNodeConnectorConvertor convertVersion = this as IXmlNodeConnectorConvertor;

                ExchangeEntity entity = findEntity("Convert", connector);
                // When the Convert entity, the provider or the node convertor is missing, nothing
                // is converted but the run is still marked as converted and reported as
                // successful.
                if (entity != null && dataAccessProvider != null && convertVersion!= null)
                {
                    // names and convertObjectNames are parallel arrays; index j must refer to the
                    // same object type in both.
                    string[] names = new string[] { "CONVERT_CUSTOMER", "CONVERT_PRODUCT", "CONVERT_ORDER" };
                    string[] convertObjectNames = new string[] { "Customers", "Products", "Orders" }; //pro uzivatelske rozhrani - informativni popisek

                    // Order customers, products, orders lets orders reference customers and
                    // products already converted in the same run.
                    for (int j = 0; j < names.Length; j++)
                    {
                        //zatim pro vsechny reporty nastavíme nulové procento
                        EventArgsSetCountConvert argOnStart = new EventArgsSetCountConvert(0, convertObjectNames[j]);
                        // Each object type first reports a total of 0, so the UI resets even when
                        // that type has no transformation and is skipped.
                        OnChangedCountItems(argOnStart);

                        IXmlInshopDocumentReader reader = dataAccessProvider.GetXmlReader();
                        // A fresh reader is requested for each object type and released after it.
                        if (reader != null && existTranform(entity, names[j]))
                        {
                            try
                            {
                                // For example CONVERT_PRODUCT becomes CONVERT_PRODUCT.xml.
                                reader.Load(names[j]+".xml");
                                XmlNodeList nodeList = reader.RecordNodes;

                                argOnStart.CountItems = nodeList.Count;
                                OnChangedCountItems(argOnStart);

                                // From here on only the position changes, so the UI can skip
                                // rereading the total.
                                argOnStart.UseOnlyActual = true;
                                for (int i = 0; i < nodeList.Count; i++)
                                {
                                    XmlNode node = reader.getNode(i);
                                    // ActualItem is zero-based, so the last event for 10 records
                                    // reports 9 of 10.
                                    argOnStart.ActualItem = i;
                                    OnChangedCountItems(argOnStart);
                                    // Node names are matched case-sensitively; any other node is
                                    // skipped but still released.
                                    switch (node.Name)
                                    {
                                        case "CUSTOMER":
                                            convertVersion.ConvertCustomer(node);
                                            break;
                                        case "PRODUCT":
                                            convertVersion.ConvertProduct(node);
                                            break;
                                        case "ORDER":
                                            convertVersion.ConvertOrder(node);
                                            break;
                                    }
                                    // Each node is released after conversion to keep memory low
                                    // while walking large files; a throwing conversion skips this
                                    // and relies on Release in finally.
                                    reader.releaseNode(i);
                                }
                            }
                            finally
                            {
                                reader.Release(); //uvolnit reader, kvuli mozsli chybe pri snazsim volani, aby se i primo zavolala                                
                            }
                        }
                    }
                }
                // Reached also when the guard above skipped all work.
                MarkAsConvert(); //oznács provedení convertu
                execEndAction.IsSuccess = true;
            }
            catch (Exception convertException)
            {
                execEndAction.IsSuccess = false;
                execEndAction.Exception = convertException;
            }
            OnConvertCompleted(execEndAction);
        }


        public void ConvertAsIContinuousDataAccessProvider(DataConnector connector) 
        {
            // Conversion runs on a background thread, so progress and completion events are raised
            // off the UI thread and handlers must marshal to it.
            System.Threading.Thread thread = new System.Threading.Thread(AsynchConvertAsIContinuousDataAccessProvider);
            thread.Start(connector);
            return;
        }

#endregion
        
        /// <summary>
        /// Provádí konvert, po skončení se vyvolá událost ConvertCompleted
        /// </summary>
        public void Convert()
        {
            DataConnector connector = GetDataConnector();

            bool bStandartConvertor = true;
            // The node-based path needs both a provider connector and a convertor that implements
            // IXmlNodeConnectorConvertor; otherwise the file-based XML path is used.
            if (connector is IContinuousDataAccessProvider && this as IXmlNodeConnectorConvertor != null)
            {
                IContinuousDataAccessProvider dataAccessProvider = (IContinuousDataAccessProvider)connector;
                // A provider that does not support node operations falls back to the standard XML
                // path.
                if (dataAccessProvider.ImplementXmlReaderElementOperations)
                {
                    bStandartConvertor = false;
                    ConvertAsIContinuousDataAccessProvider(connector);
                }
            }

            if (bStandartConvertor)
            {
                ConvertAsXml(connector);
            }
        }


        /// <summary>
        /// Metoda, která se provede pro konvert Produktů z XML encoru do inshopu
        /// </summary>
        /// <param name="reader">XmlReader na vstupní XML verzi 1.0 - aktuální záznam run = true</param>
        protected abstract void ConvertProduct(System.Xml.XmlReader reader);

        /// <summary>
        /// Metoda, která se provede pro konvert objednávek z XML connectoru do inshopu
        /// </summary>
        /// <param name="reader">XmlReader na vstupní XML verzi 1.0, - aktuální záznam run = true</param>
        protected abstract void ConvertOrder(System.Xml.XmlReader reader);

        /// <summary>
        /// Metoda, která se provede pro konvert Zakazniku z XML connectoru do inshopu
        /// </summary>
        /// <param name="reader">XmlReader na vstupní XML verzi 1.0 - aktuální  záznam run = true</param>
        protected abstract void ConvertCustomer(System.Xml.XmlReader reader);
    }
}
