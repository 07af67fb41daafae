namespace Quaretix.InShop.Modules.Scheduler.Service.mailService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;


    /// <summary>
    /// Proxy of the shop's mail web service (inshop/WebServices/MailService.asmx on the shop's web address): SOAP 1.1,
    /// document/literal. The worker sets Url from Shop.Connection.N/WWWAddress and signs in with its ServerUser and
    /// ServerPassword.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="MailServiceSoap", Namespace=MailService.NS)]
    public class MailService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public const string NS = "http://quaretix.cz/inshop/services";

        [SoapDocumentMethod(NS + "/SendMail", RequestNamespace=NS, ResponseNamespace=NS, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public RequestResult SendMail(string user, string password, string from, string to, string subject, string body, bool isHtml) {
            return (RequestResult)this.Invoke("SendMail", new object[] { user, password, from, to, subject, body, isHtml })[0];
        }
    }

    /// <summary>
    /// Result of a request; Error holds the service's message when Result is false.
    /// </summary>
    [XmlType(Namespace=MailService.NS)]
    public class RequestResult {
        public bool Result;
        public string Error;
    }
}
