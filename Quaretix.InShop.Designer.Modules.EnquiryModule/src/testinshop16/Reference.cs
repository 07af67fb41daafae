using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Quaretix.InShop.Designer.Modules.EnquiryModule.testinshop16 {
    
    /// <summary>
    /// Klient webové služby obchodu EnquiryService.asmx: výsledky ankety a jejich vynulování. Adresu (Url)
    /// nastavuje volající podle adresy obchodu.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="EnquiryServiceSoap", Namespace="http://quaretix.cz/inshop/services")]
    public partial class EnquiryService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/GetEnquiryResult", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EnquiryResult GetEnquiryResult(string UserName, string Password, string EnquiryUniqueID) {
            object[] results = this.Invoke("GetEnquiryResult", new object[] {
                        UserName,
                        Password,
                        EnquiryUniqueID});
            return ((EnquiryResult)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/ResetCount", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EnquirySimpleResult ResetCount(string UserName, string Password, string EnquiryUniqueID) {
            object[] results = this.Invoke("ResetCount", new object[] {
                        UserName,
                        Password,
                        EnquiryUniqueID});
            return ((EnquirySimpleResult)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://quaretix.cz/inshop/services")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EnquiryResult))]
    public partial class EnquirySimpleResult {
        
        private bool resultField;
        
        private string errorField;
        
        /// <remarks/>
        public bool Result {
            get { return this.resultField; }
            set { this.resultField = value; }
        }
        
        /// <remarks/>
        public string Error {
            get { return this.errorField; }
            set { this.errorField = value; }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://quaretix.cz/inshop/services")]
    public partial class EnquiryResult : EnquirySimpleResult {
        
        /// <remarks/>
        public int Count1;
        /// <remarks/>
        public int Count2;
        /// <remarks/>
        public int Count3;
        /// <remarks/>
        public int Count4;
        /// <remarks/>
        public int Count5;
        /// <remarks/>
        public int Count6;
        /// <remarks/>
        public int Count7;
        /// <remarks/>
        public int Count8;
        /// <remarks/>
        public int Count9;
        /// <remarks/>
        public int Count10;
    }
}
