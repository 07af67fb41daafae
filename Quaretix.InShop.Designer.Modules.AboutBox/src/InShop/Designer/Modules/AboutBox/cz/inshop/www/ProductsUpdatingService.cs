using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Web.Services;
using System.Xml.Serialization;
using System.Web.Services.Protocols;

namespace Quaretix.InShop.Designer.Modules.AboutBox.cz.inshop.www {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "1.1.4322.573")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ProductsUpdatingServiceSoap", Namespace="http://127.0.0.1/Update/")]
    public partial class ProductsUpdatingService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Adresa služby aktualizací je v nastavení programu (config.xml, sekce Designer.Update, klíč ProductsUpdatingService).
        /// </summary>
        public ProductsUpdatingService() {
            this.Url = InstanceInfo.Infrastructure.ConfigManager.ReadValue("Designer.Update", "ProductsUpdatingService");
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://127.0.0.1/Update/GetBestUpdatingFile", RequestNamespace="http://127.0.0.1/Update/", ResponseNamespace="http://127.0.0.1/Update/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetBestUpdatingFileResult")]
        public FileObject GetBestUpdatingFile(string ProductName, string Version, string AccessID) {
            object[] results = this.Invoke("GetBestUpdatingFile", new object[] {
                        ProductName,
                        Version,
                        AccessID});
            return ((FileObject)(results[0]));
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "1.1.4322.573")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://127.0.0.1/Update/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FileObject))]
    public partial class VersionFileObject {
        
        private System.DateTime dateField;
        
        private string versionField;
        
        private string productField;

        private string _Changes;

        /// <remarks/>
        public System.DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
        
        /// <remarks/>
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public string Product {
            get {
                return this.productField;
            }
            set {
                this.productField = value;
            }
        }

        public string Changes
        {
          get { return _Changes; }
          set { _Changes = value; }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "1.1.4322.573")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://127.0.0.1/Update/")]
    public partial class FileObject : VersionFileObject {
        
        private string commandLineField;
        
        private string uRLField;
        
        private long sizeField;

        private bool forceUpdate;
        
        /// <remarks/>
        public string CommandLine {
            get {
                return this.commandLineField;
            }
            set {
                this.commandLineField = value;
            }
        }
        
        /// <remarks/>
        public string URL {
            get {
                return this.uRLField;
            }
            set {
                this.uRLField = value;
            }
        }
        
        /// <remarks/>
        public long Size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
        public bool ForceUpdate
        {
          get { return forceUpdate; }
          set { forceUpdate = value; }
        }
      }
}
