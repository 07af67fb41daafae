namespace Quaretix.InShop.Designer.Modules.Loyalty.LoyaltyService {
    using System;
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using Quaretix.InShop.BusinessLayer.Loyalty;


    /// <summary>
    /// Proxy of the shop's loyalty web service (LoyaltyService.asmx on the shop's web address): SOAP 1.1,
    /// document/literal. LoyaltyConnector sets Url from the shop domain; the session cookie of Login is
    /// kept in CookieContainer. Transaction states and types are the business layer's enums.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="LoyaltyServiceSoap", Namespace=LoyaltyService.NS)]
    public class LoyaltyService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public const string NS = "http://quaretix.cz/inshop/services";

        [SoapDocumentMethod(NS + "/Login", RequestNamespace=NS, ResponseNamespace=NS, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public RequestResult Login(string user, string password) {
            return (RequestResult)this.Invoke("Login", new object[] { user, password })[0];
        }

        [SoapDocumentMethod(NS + "/setAccountsPointsValues", RequestNamespace=NS, ResponseNamespace=NS, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public LoyaltyAccountRequestResult[] setAccountsPointsValues(string[] uniqueIDs, double value, string remark, bool cancelWaiting, LoyaltyTransactionFilterSetting filterSetting) {
            return (LoyaltyAccountRequestResult[])this.Invoke("setAccountsPointsValues", new object[] { uniqueIDs, value, remark, cancelWaiting, filterSetting })[0];
        }

        [SoapDocumentMethod(NS + "/makeDeposits", RequestNamespace=NS, ResponseNamespace=NS, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public LoyaltyAccountRequestResult[] makeDeposits(string[] uniqueIDs, double value, string remark, string uniqueID, LoyaltyTransactionFilterSetting filterSetting) {
            return (LoyaltyAccountRequestResult[])this.Invoke("makeDeposits", new object[] { uniqueIDs, value, remark, uniqueID, filterSetting })[0];
        }

        [SoapDocumentMethod(NS + "/SuspendAccounts", RequestNamespace=NS, ResponseNamespace=NS, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public LoyaltyRequestResult[] SuspendAccounts(string[] uniqueIDs, string remark) {
            return (LoyaltyRequestResult[])this.Invoke("SuspendAccounts", new object[] { uniqueIDs, remark })[0];
        }

        [SoapDocumentMethod(NS + "/ResumeAccounts", RequestNamespace=NS, ResponseNamespace=NS, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public LoyaltyRequestResult[] ResumeAccounts(string[] uniqueIDs, string remark) {
            return (LoyaltyRequestResult[])this.Invoke("ResumeAccounts", new object[] { uniqueIDs, remark })[0];
        }

        [SoapDocumentMethod(NS + "/getOrderTransactions", RequestNamespace=NS, ResponseNamespace=NS, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public LoyaltyOrderRequestResult getOrderTransactions(int idOrder) {
            return (LoyaltyOrderRequestResult)this.Invoke("getOrderTransactions", new object[] { idOrder })[0];
        }

        [SoapDocumentMethod(NS + "/commitOrderTransactions", RequestNamespace=NS, ResponseNamespace=NS, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public LoyaltyOrderRequestResult commitOrderTransactions(int idOrder) {
            return (LoyaltyOrderRequestResult)this.Invoke("commitOrderTransactions", new object[] { idOrder })[0];
        }

        [SoapDocumentMethod(NS + "/cancelOrderTransactions", RequestNamespace=NS, ResponseNamespace=NS, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public LoyaltyOrderRequestResult cancelOrderTransactions(int idOrder) {
            return (LoyaltyOrderRequestResult)this.Invoke("cancelOrderTransactions", new object[] { idOrder })[0];
        }
    }

    /// <summary>
    /// Result of a request; Error holds the service's message when Result is false.
    /// </summary>
    [XmlType(Namespace=LoyaltyService.NS)]
    public class RequestResult {
        public bool Result;
        public string Error;
    }

    /// <summary>
    /// Result of a request for one account (in the order of the UniqueIDs sent).
    /// </summary>
    [XmlType(Namespace=LoyaltyService.NS)]
    public class LoyaltyRequestResult : RequestResult {
    }

    /// <summary>
    /// Result for one account with its points after the request and its transactions the filter asked for.
    /// </summary>
    [XmlType(Namespace=LoyaltyService.NS)]
    public class LoyaltyAccountRequestResult : LoyaltyRequestResult {
        public double PointsValue;
        public basicTransactionInfo[] transactions;
    }

    /// <summary>
    /// Result of a request for an order: the order's points transactions.
    /// </summary>
    [XmlType(Namespace=LoyaltyService.NS)]
    public class LoyaltyOrderRequestResult : RequestResult {
        public basicTransactionInfo[] transactions;
    }

    /// <summary>
    /// One points transaction. The account sums are Int32.MinValue while the transaction is not committed.
    /// </summary>
    [XmlType(Namespace=LoyaltyService.NS)]
    public class basicTransactionInfo {
        public string Description;
        public double PointsValue;
        public double AccountPointsSumBeforeCommit;
        public double AccountPointsSumAfterCommit;
        public EnumPointsTransactionType Type;
        public EnumPointsTransactionState State;
        public DateTime Created;
        public DateTime Committed;
    }

    /// <summary>
    /// Which transactions of an account a result lists: the states ticked, one page of them.
    /// </summary>
    [XmlType(Namespace=LoyaltyService.NS)]
    public class LoyaltyTransactionFilterSetting {
        public bool Committed;
        public bool Prepared;
        public bool Canceled;
        public bool NotValid;
        public int Page;
        public int TransacionsPerPage;
    }
}
