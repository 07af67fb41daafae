/*
 * Provides a SOAP client that sends exchange log records to the control service, together with the
 * XML-serializable types of a record. A LogRecord names the connector, exchange type and source,
 * and carries an array of per-entity transfer counts. The LogRecord method sends a record and
 * blocks until the call ends. LogRecordAsync queues the call and raises LogRecordCompleted through
 * a callback that is created once, on first use. The URL comes from application settings when the
 * client is constructed.
 */
namespace Quaretix.InShop.DataExchange.InShopServices {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Client of the control service that collects data connector exchange records
    /// (DataConnectorLogerClient); its address is the DataExchanger_InShopServices_InShopControlService setting.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="InShopControlServiceSoap", Namespace="http://quaretix.cz/inshop/services")]
    public class InShopControlService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Created lazily by LogRecordAsync and reused for every later asynchronous call.
        /// </summary>
        private System.Threading.SendOrPostCallback LogRecordOperationCompleted;
        
        public InShopControlService() {
            // Each new client starts from the configured address; setting Url afterwards changes
            // it for that instance only.
            this.Url = global::Quaretix.InShop.DataExchange.Properties.Settings.Default.DataExchanger_InShopServices_InShopControlService;
        }
        
        /// <remarks/>
        public event LogRecordCompletedEventHandler LogRecordCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/LogRecord", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void LogRecord(LogRecord record) {
            // The operation returns nothing, so the result array is ignored; server faults surface
            // as exceptions from Invoke.
            this.Invoke("LogRecord", new object[] {
                        record});
        }
        
        /// <remarks/>
        public void LogRecordAsync(LogRecord record) {
            // With a null user state, the completion events of overlapping calls can't be told
            // apart by UserState.
            this.LogRecordAsync(record, null);
        }
        
        /// <remarks/>
        public void LogRecordAsync(LogRecord record, object userState) {
            if ((this.LogRecordOperationCompleted == null)) {
                this.LogRecordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLogRecordOperationCompleted);
            }
            // A non-null userState must be unique among calls that are still pending.
            this.InvokeAsync("LogRecord", new object[] {
                        record}, this.LogRecordOperationCompleted, userState);
        }
        
        private void OnLogRecordOperationCompleted(object arg) {
            // With no subscribers the completion is dropped, including any error it carries.
            if ((this.LogRecordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The arguments are rebuilt as a plain AsyncCompletedEventArgs, carrying the
                // error, the cancel flag and the user state but no result.
                this.LogRecordCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://quaretix.cz/inshop/services")]
    public class LogRecord {
        
        /// <summary>
        /// String fields default to null, and XmlSerializer leaves null elements out of the
        /// message.
        /// </summary>
        private string connectorNameField;
        
        private string exchangeTypeField;
        
        private string sourceField;
        
        /// <summary>
        /// A null array is omitted from the message, while an empty array is written as an empty
        /// element.
        /// </summary>
        private EntityTransferLogRecord[] entityTransfersField;
        
        /// <remarks/>
        public string ConnectorName {
            get {
                return this.connectorNameField;
            }
            set {
                this.connectorNameField = value;
            }
        }
        
        /// <remarks/>
        public string ExchangeType {
            get {
                return this.exchangeTypeField;
            }
            set {
                this.exchangeTypeField = value;
            }
        }
        
        /// <remarks/>
        public string Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        /// <remarks/>
        public EntityTransferLogRecord[] EntityTransfers {
            get {
                return this.entityTransfersField;
            }
            set {
                this.entityTransfersField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://quaretix.cz/inshop/services")]
    public class EntityTransferLogRecord {
        
        private string entityNameField;
        
        /// <summary>
        /// Count defaults to 0 and, being a value type, is always serialized.
        /// </summary>
        private int countField;
        
        /// <remarks/>
        public string EntityName {
            get {
                return this.entityNameField;
            }
            set {
                this.entityNameField = value;
            }
        }
        
        /// <remarks/>
        public int Count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }
    }
}
