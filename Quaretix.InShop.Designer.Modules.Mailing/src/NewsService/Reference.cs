/*
 * Calls a SOAP web service through the .NET SoapHttpClientProtocol base and maps its XML reply
 * onto plain classes. GetXml sends the user name and password as one wrapped, literal document
 * request. The reply is deserialized into a NewsResult, whose Emails array holds the
 * RegisteredEmail records.
 */
namespace Quaretix.InShop.Designer.Modules.Mailing.NewsService {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Klient sluzby obchodu inshop/webservices/newsservice.asmx: seznam e-mailu, ktere se na
    /// e-shopu prihlasily k odberu novinek. Url nastavuje volajici z adresy obchodu (WWWAddress).
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="NewsServiceSoap", Namespace="http://quaretix.cz/inshop/services")]
    public class NewsService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/GetXml", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NewsResult GetXml(string UserName, string Password) {
            // Invoke serializes the arguments in the order given and throws a SoapException when
            // the service answers with a SOAP fault, so such failures reach the caller as
            // exceptions rather than through the Error field.
            object[] results = this.Invoke("GetXml", new object[] {
                        UserName,
                        Password});
            // The first element of the results array is the method's return value, deserialized
            // into NewsResult.
            return ((NewsResult)(results[0]));
        }
    }
    
    /// <summary>
    /// Vysledek GetXml: uspech, text chyby a prihlasene e-maily.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://quaretix.cz/inshop/services")]
    public partial class NewsResult {
        
        public bool Result;
        
        public string Error;
        
        /// <summary>
        /// With IsNullable false, a null entry in the array is left out of the XML instead of being
        /// written as a nil element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public RegisteredEmail[] Emails;
    }
    
    /// <summary>
    /// Jeden odberatel novinek: e-mail, tri volitelna pole formulare a datum prihlaseni.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://quaretix.cz/inshop/services")]
    public partial class RegisteredEmail {
        
        public string Email;
        
        public string Text1;
        
        public string Text2;
        
        public string Text3;
        
        /// <summary>
        /// AddedOn is a non-nullable DateTime, so if the element is absent in the reply it keeps
        /// DateTime.MinValue.
        /// </summary>
        public System.DateTime AddedOn;
    }
}
