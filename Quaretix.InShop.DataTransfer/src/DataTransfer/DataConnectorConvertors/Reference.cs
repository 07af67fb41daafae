#pragma warning disable 1591

// The event delegates of the MoneyConnectorConvertor proxy (they stood apart, in Quaretix.InShop.DataExchange's
// WebServices/Reference.cs, under the namespace Quaretix.InShop.DataExchange.WebServices).
namespace DataTransfer.DataConnectorConvertors {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void LoginCompletedEventHandler(object sender, LoginCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void LogOutCompletedEventHandler(object sender, LogOutCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetServerMoneySvrGarbageCompletedEventHandler(object sender, GetServerMoneySvrGarbageCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ServerConvertCompletedEventHandler(object sender, ServerConvertCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void IsServerConvertRequireCompletedEventHandler(object sender, IsServerConvertRequireCompletedEventArgs e);
}

#pragma warning restore 1591
