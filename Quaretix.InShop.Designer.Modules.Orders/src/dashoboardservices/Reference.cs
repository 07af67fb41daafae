namespace Quaretix.InShop.Designer.Modules.Orders.dashoboardservices {
    using System;
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;


    /// <summary>
    /// Proxy of the shop's dashboard web service (DashBoardServices.asmx): SOAP 1.1, document/literal.
    /// Url comes from the module's settings (Orders_dashoboardservices_DashBoardServices); the session
    /// cookie of SimpleLogin is kept in CookieContainer for the following calls.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DashBoardServicesSoap", Namespace=DashBoardServices.NS)]
    public class DashBoardServices : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public const string NS = "http://quaretix.cz/inshop/services";

        public DashBoardServices() {
            this.Url = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Settings.Default.Orders_dashoboardservices_DashBoardServices;
            this.CookieContainer = new System.Net.CookieContainer();
        }

        [SoapDocumentMethod(NS + "/SimpleLogin", RequestNamespace=NS, ResponseNamespace=NS, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public ResultResponse SimpleLogin(string user, string password, string loginType) {
            return (ResultResponse)this.Invoke("SimpleLogin", new object[] { user, password, loginType })[0];
        }

        [SoapDocumentMethod(NS + "/GetOrderDashBoardState", RequestNamespace=NS, ResponseNamespace=NS, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public OrdersStateResponse GetOrderDashBoardState() {
            return (OrdersStateResponse)this.Invoke("GetOrderDashBoardState", new object[0])[0];
        }
    }

    /// <summary>
    /// Result of a request; Error holds the service's message when Result is false.
    /// </summary>
    [XmlType(Namespace=DashBoardServices.NS)]
    public class ResultResponse {
        public bool Result;
        public string Error;
    }

    /// <summary>
    /// Orders of the shop summed for the dashboard: new ones, this month's and today's.
    /// </summary>
    [XmlType(Namespace=DashBoardServices.NS)]
    public class OrdersStateResponse : ResultResponse {
        public OrdersSummary NewOrders;
        public OrdersSummary MonthOrders;
        public OrdersSummary ToDayOrders;
    }

    /// <summary>
    /// Count of orders and their prices without and with VAT.
    /// </summary>
    [XmlType(Namespace=DashBoardServices.NS)]
    public class OrdersSummary {
        public int Count;
        public double Price;
        public double PriceWitVat;
    }
}
