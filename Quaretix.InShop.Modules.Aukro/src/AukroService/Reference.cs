/*
 * A SOAP client for the auction web service: each method sends its arguments through
 * SoapHttpClientProtocol.Invoke, in parameter order, and casts the first element of the returned
 * array to its result class. Login yields a session string, and every other call takes a session
 * as its first argument, so Login has to succeed first. All result classes derive from
 * RequestResult, so callers check Result and Error the same way. The data classes are plain public
 * fields that XmlSerializer maps under the NS namespace.
 */
using System;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Quaretix.InShop.AukroService
{
    /// <summary>
    /// Proxy of the auction web service (AukroService.asmx on the shop's web address, in front of
    /// the auction site): SOAP 1.1, document/literal. AukroConnector sets Url from the shop domain.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "AukroServiceSoap", Namespace = AukroService.NS)]
    public partial class AukroService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        /// <summary>
        /// NS is the prefix of every SOAP action and the namespace of every request, response and
        /// XML type here, so it must match the service's namespace exactly or no call will match.
        /// </summary>
        public const string NS = "http://tempuri.org/AukroService/";

        /// <summary>
        /// With the wrapped style, each parameter becomes a child element named after the
        /// parameter, so renaming userName or the others changes the message the service receives.
        /// </summary>
        [SoapDocumentMethod(NS + "Login", RequestNamespace = NS, ResponseNamespace = NS, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public LoginResult Login(string userName, string passwordHash, string webApiKey, int countryCode)
        {
            // Invoke returns the return value at index 0 of the array. A SOAP fault surfaces as a
            // SoapException rather than as Result being false.
            return (LoginResult)this.Invoke("Login", new object[] { userName, passwordHash, webApiKey, countryCode })[0];
        }

        [SoapDocumentMethod(NS + "GetVersions", RequestNamespace = NS, ResponseNamespace = NS, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public VersionsResult GetVersions(string session)
        {
            return (VersionsResult)this.Invoke("GetVersions", new object[] { session })[0];
        }

        [SoapDocumentMethod(NS + "GetCategories", RequestNamespace = NS, ResponseNamespace = NS, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CategoriesResult GetCategories(string session)
        {
            return (CategoriesResult)this.Invoke("GetCategories", new object[] { session })[0];
        }

        [SoapDocumentMethod(NS + "GetAttributes", RequestNamespace = NS, ResponseNamespace = NS, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AttributesResult GetAttributes(string session)
        {
            return (AttributesResult)this.Invoke("GetAttributes", new object[] { session })[0];
        }

        /// <summary>
        /// Sends the same field list as NewAuction but only gets back a fee, so the fields can be
        /// validated and priced before an auction is created.
        /// </summary>
        [SoapDocumentMethod(NS + "CheckAuction", RequestNamespace = NS, ResponseNamespace = NS, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CheckResult CheckAuction(string session, AuctionField[] fields)
        {
            return (CheckResult)this.Invoke("CheckAuction", new object[] { session, fields })[0];
        }

        /// <summary>
        /// The returned AuctionId is a long, matching the long IDProviderAuction that
        /// AuctionAttributes stores.
        /// </summary>
        [SoapDocumentMethod(NS + "NewAuction", RequestNamespace = NS, ResponseNamespace = NS, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public NewAuctionResult NewAuction(string session, AuctionField[] fields, int localId)
        {
            return (NewAuctionResult)this.Invoke("NewAuction", new object[] { session, fields, localId })[0];
        }

        /// <summary>
        /// Takes the service's long auction id, not the shop's int IDAuction key.
        /// </summary>
        [SoapDocumentMethod(NS + "GetAuctionState", RequestNamespace = NS, ResponseNamespace = NS, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AuctionStateResult GetAuctionState(string session, long auctionId)
        {
            return (AuctionStateResult)this.Invoke("GetAuctionState", new object[] { session, auctionId })[0];
        }

        [SoapDocumentMethod(NS + "CancelAuction", RequestNamespace = NS, ResponseNamespace = NS, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RequestResult CancelAuction(string session, long auctionId)
        {
            return (RequestResult)this.Invoke("CancelAuction", new object[] { session, auctionId })[0];
        }

        [SoapDocumentMethod(NS + "GetDeals", RequestNamespace = NS, ResponseNamespace = NS, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DealsResult GetDeals(string session)
        {
            return (DealsResult)this.Invoke("GetDeals", new object[] { session })[0];
        }
    }

    /// <summary>
    /// Result of a request; Error holds the service's message (or code, e.g. "loginempty") when
    /// Result is false.
    /// </summary>
    [XmlType(Namespace = AukroService.NS)]
    public class RequestResult
    {
        /// <summary>
        /// If the response omits this element, XmlSerializer leaves the default of false, so a bare
        /// response counts as a failure.
        /// </summary>
        public bool Result;
        public string Error;
    }

    [XmlType(Namespace = AukroService.NS)]
    public class LoginResult : RequestResult
    {
        /// <summary>
        /// This is the value to pass as the session argument of every other call.
        /// </summary>
        public string Session;
    }

    [XmlType(Namespace = AukroService.NS)]
    public class VersionsResult : RequestResult
    {
        public string CategoryVersion;
        public string AttributeVersion;
    }

    [XmlType(Namespace = AukroService.NS)]
    public class Category
    {
        public int Id;
        public int ParentId;
        public string Name;
        public int Position;
    }

    [XmlType(Namespace = AukroService.NS)]
    public class CategoriesResult : RequestResult
    {
        /// <summary>
        /// Stays null if the response has no categories element, so check for null before
        /// iterating.
        /// </summary>
        public Category[] Categories;
    }

    [XmlType(Namespace = AukroService.NS)]
    public class AttributeOption
    {
        public string Value;
        public string Description;
    }

    [XmlType(Namespace = AukroService.NS)]
    public class Attribute
    {
        /// <summary>
        /// The attribute number that AuctionField.Fid refers to when an auction's fields are sent.
        /// </summary>
        public int Fid;
        public int CategoryId;
        public int Type;
        public string Title;
        public string Description;
        public string Unit;
        public string DefaultValue;
        public AttributeOption[] Options;
    }

    [XmlType(Namespace = AukroService.NS)]
    public class AttributesResult : RequestResult
    {
        public Attribute[] Attributes;
    }

    /// <summary>
    /// One parameter of an auction: the attribute number (fid) and its value as text.
    /// </summary>
    [XmlType(Namespace = AukroService.NS)]
    public class AuctionField
    {
        public int Fid;
        /// <summary>
        /// Every value travels as text, so callers must format numbers and dates themselves before
        /// sending.
        /// </summary>
        public string Value;
    }

    [XmlType(Namespace = AukroService.NS)]
    public class CheckResult : RequestResult
    {
        /// <summary>Poplatek za vystaveni aukce.</summary>
        public double Price;
    }

    [XmlType(Namespace = AukroService.NS)]
    public class NewAuctionResult : RequestResult
    {
        public long AuctionId;
        public double Price;
    }

    [XmlType(Namespace = AukroService.NS)]
    public class AuctionStateResult : RequestResult
    {
        public long AuctionId;
        /// <summary>Same values as EnumAuctionStatus.</summary>
        public int Status;
        public double Price;
        public int QuantityStart;
        public int QuantityLeft;
        /// <summary>
        /// If the service leaves Begin or End out, the field stays DateTime.MinValue, which
        /// AuctionAttributes treats as not set.
        /// </summary>
        public DateTime Begin;
        public DateTime End;
    }

    /// <summary>
    /// One event of a deal (purchase) on the auction site; EventType as EnumDealType.
    /// </summary>
    [XmlType(Namespace = AukroService.NS)]
    public class Deal
    {
        public long DealId;
        /// <summary>
        /// An int for the same reason as Status: an event number outside EnumDealType does not
        /// break deserialization.
        /// </summary>
        public int EventType;
        public long AuctionId;
        public int BuyerId;
        public string BuyerLogin;
        public string BuyerName;
        public string BuyerEmail;
        public string BuyerStreet;
        public string BuyerCity;
        public string BuyerPostCode;
        public int Quantity;
        public double Price;
        public DateTime Time;
    }

    [XmlType(Namespace = AukroService.NS)]
    public class DealsResult : RequestResult
    {
        /// <summary>
        /// Null when the response carries no deals element, so callers must guard against null as
        /// well as an empty array.
        /// </summary>
        public Deal[] Deals;
    }
}
