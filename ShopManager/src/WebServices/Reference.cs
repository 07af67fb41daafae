#pragma warning disable 1591

namespace Quaretix.InShop.ShopManager.WebServices {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    /// Proxy sluzby RestrictionLogger (protokol o restrikcich obchodu); adresa je v nastaveni
    /// ShopManager_WebServices_RestrictionLoggerService (applicationSettings webu).
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="RestrictionLoggerSoap", Namespace="http://tempuri.org/")]
    public partial class RestrictionLoggerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback WriteToLogOperationCompleted;
        
        /// <remarks/>
        public RestrictionLoggerService() {
            this.Url = global::Quaretix.InShop.ShopManager.Properties.Settings.Default.ShopManager_WebServices_RestrictionLoggerService;
        }
        
        /// <remarks/>
        public event WriteToLogCompletedEventHandler WriteToLogCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/WriteToLog", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void WriteToLog(string message) {
            this.Invoke("WriteToLog", new object[] {
                        message});
        }
        
        /// <remarks/>
        public void WriteToLogAsync(string message) {
            this.WriteToLogAsync(message, null);
        }
        
        /// <remarks/>
        public void WriteToLogAsync(string message, object userState) {
            if ((this.WriteToLogOperationCompleted == null)) {
                this.WriteToLogOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWriteToLogOperationCompleted);
            }
            this.InvokeAsync("WriteToLog", new object[] {
                        message}, this.WriteToLogOperationCompleted, userState);
        }
        
        private void OnWriteToLogOperationCompleted(object arg) {
            if ((this.WriteToLogCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WriteToLogCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void WriteToLogCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}

#pragma warning restore 1591
