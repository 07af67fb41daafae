// Client of the hotline's protocol service (SendProtocol.asmx) that ProtocolForm sends an exchange
// protocol through; written from its caller (ProtocolForm.button3_Click, LoadSettings).
namespace Quaretix.InShop.Designer.Modules.Exchange.cz.inshop.www {
    using System;
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;


    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SendProtocolServiceSoap", Namespace="http://inshop4.cz/")]
    public partial class SendProtocolService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public SendProtocolService() {
            // This is the default endpoint. Every call goes to whatever Url holds when it is made,
            // so a caller can point the client elsewhere by assigning Url before invoking.
            this.Url = "http://protocol-service.example/ProtocolSender/SendProtocol.asmx";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://inshop4.cz/SendProtocolToHotline", RequestNamespace="http://inshop4.cz/", ResponseNamespace="http://inshop4.cz/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProtocolSendingError SendProtocolToHotline(string protocol, string protocolSec, string email, string subject, string note, DataExchnageSettings settings, string version, string key) {
            // Invoke sends the eight arguments as one wrapped, literal SOAP request. The array is
            // matched to the method's parameters by position, so its order must stay in step with
            // the parameter list.
            object[] results = this.Invoke("SendProtocolToHotline", new object[] {
                        protocol,
                        protocolSec,
                        email,
                        subject,
                        note,
                        settings,
                        version,
                        key});
            // The reply carries a single return value, deserialized as the enum by member name, so
            // renaming an enum member breaks the match with the service. A SOAP fault is thrown by
            // Invoke and never reaches this line.
            return ((ProtocolSendingError)(results[0]));
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://inshop4.cz/")]
    public partial class DataExchnageSettings {

        /// <summary>
        /// These are the backing fields of the settings sent to the service. The XML serializer
        /// reads and writes them only through the public properties below, whose names become the
        /// element names in the request.
        /// </summary>
        private string fTPServerField;

        private string loginNameField;

        private string wWWAddressField;

        private string exchangeLoginNameField;

        /// <remarks/>
        public string FTPServer {
            get { return this.fTPServerField; }
            set { this.fTPServerField = value; }
        }

        /// <remarks/>
        public string LoginName {
            get { return this.loginNameField; }
            set { this.loginNameField = value; }
        }

        /// <remarks/>
        public string WWWAddress {
            get { return this.wWWAddressField; }
            set { this.wWWAddressField = value; }
        }

        /// <remarks/>
        public string ExchangeLoginName {
            get { return this.exchangeLoginNameField; }
            set { this.exchangeLoginNameField = value; }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://inshop4.cz/")]
    public enum ProtocolSendingError {

        /// <remarks/>
        OK,

        /// <remarks/>
        UNSPECIFIED_ERROR,

        /// <remarks/>
        NOT_AUTHORIZED,

        /// <remarks/>
        INVALID_SENDER,

        /// <remarks/>
        INVALID_RECIPIENT,

        /// <remarks/>
        INVALID_PROTOCOL,

        /// <remarks/>
        EXCEPTION_OCCURED,
    }
}
