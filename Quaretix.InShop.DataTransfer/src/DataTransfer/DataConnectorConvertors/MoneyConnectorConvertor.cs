namespace DataTransfer.DataConnectorConvertors {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="MoneyConnectorConvertorSoap", Namespace="http://quaretix.cz/inshop/services")]
    public class MoneyConnectorConvertor : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback IsServerConvertRequireOperationCompleted;
        
        private System.Threading.SendOrPostCallback ServerConvertOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetServerMoneySvrGarbageOperationCompleted;
        
        private System.Threading.SendOrPostCallback LoginOperationCompleted;
        
        private System.Threading.SendOrPostCallback LogOutOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        public MoneyConnectorConvertor() {
            this.Url = global::DataTransfer.Properties.Settings.Default.DataTransfer_DataConnectorConvertors_MoneyConnectorConvertor;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event IsServerConvertRequireCompletedEventHandler IsServerConvertRequireCompleted;
        
        /// <remarks/>
        public event ServerConvertCompletedEventHandler ServerConvertCompleted;
        
        /// <remarks/>
        public event GetServerMoneySvrGarbageCompletedEventHandler GetServerMoneySvrGarbageCompleted;
        
        /// <remarks/>
        public event LoginCompletedEventHandler LoginCompleted;
        
        /// <remarks/>
        public event LogOutCompletedEventHandler LogOutCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/IsServerConvertRequire", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RequestResult IsServerConvertRequire(string agenda) {
            object[] results = this.Invoke("IsServerConvertRequire", new object[] {
                        agenda});
            return ((RequestResult)(results[0]));
        }
        
        /// <remarks/>
        public void IsServerConvertRequireAsync(string agenda) {
            this.IsServerConvertRequireAsync(agenda, null);
        }
        
        /// <remarks/>
        public void IsServerConvertRequireAsync(string agenda, object userState) {
            if ((this.IsServerConvertRequireOperationCompleted == null)) {
                this.IsServerConvertRequireOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsServerConvertRequireOperationCompleted);
            }
            this.InvokeAsync("IsServerConvertRequire", new object[] {
                        agenda}, this.IsServerConvertRequireOperationCompleted, userState);
        }
        
        private void OnIsServerConvertRequireOperationCompleted(object arg) {
            if ((this.IsServerConvertRequireCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.IsServerConvertRequireCompleted(this, new IsServerConvertRequireCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/ServerConvert", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RequestResult ServerConvert(string agenda, string xmlFile) {
            object[] results = this.Invoke("ServerConvert", new object[] {
                        agenda,
                        xmlFile});
            return ((RequestResult)(results[0]));
        }
        
        /// <remarks/>
        public void ServerConvertAsync(string agenda, string xmlFile) {
            this.ServerConvertAsync(agenda, xmlFile, null);
        }
        
        /// <remarks/>
        public void ServerConvertAsync(string agenda, string xmlFile, object userState) {
            if ((this.ServerConvertOperationCompleted == null)) {
                this.ServerConvertOperationCompleted = new System.Threading.SendOrPostCallback(this.OnServerConvertOperationCompleted);
            }
            this.InvokeAsync("ServerConvert", new object[] {
                        agenda,
                        xmlFile}, this.ServerConvertOperationCompleted, userState);
        }
        
        private void OnServerConvertOperationCompleted(object arg) {
            if ((this.ServerConvertCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ServerConvertCompleted(this, new ServerConvertCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/GetServerMoneySvrGarbage", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetServerMoneySvrGarbage() {
            object[] results = this.Invoke("GetServerMoneySvrGarbage", new object[0]);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void GetServerMoneySvrGarbageAsync() {
            this.GetServerMoneySvrGarbageAsync(null);
        }
        
        /// <remarks/>
        public void GetServerMoneySvrGarbageAsync(object userState) {
            if ((this.GetServerMoneySvrGarbageOperationCompleted == null)) {
                this.GetServerMoneySvrGarbageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetServerMoneySvrGarbageOperationCompleted);
            }
            this.InvokeAsync("GetServerMoneySvrGarbage", new object[0], this.GetServerMoneySvrGarbageOperationCompleted, userState);
        }
        
        private void OnGetServerMoneySvrGarbageOperationCompleted(object arg) {
            if ((this.GetServerMoneySvrGarbageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetServerMoneySvrGarbageCompleted(this, new GetServerMoneySvrGarbageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/Login", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RequestResult Login(string UserID, string Password) {
            object[] results = this.Invoke("Login", new object[] {
                        UserID,
                        Password});
            return ((RequestResult)(results[0]));
        }
        
        /// <remarks/>
        public void LoginAsync(string UserID, string Password) {
            this.LoginAsync(UserID, Password, null);
        }
        
        /// <remarks/>
        public void LoginAsync(string UserID, string Password, object userState) {
            if ((this.LoginOperationCompleted == null)) {
                this.LoginOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoginOperationCompleted);
            }
            this.InvokeAsync("Login", new object[] {
                        UserID,
                        Password}, this.LoginOperationCompleted, userState);
        }
        
        private void OnLoginOperationCompleted(object arg) {
            if ((this.LoginCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LoginCompleted(this, new LoginCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/LogOut", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool LogOut() {
            object[] results = this.Invoke("LogOut", new object[0]);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void LogOutAsync() {
            this.LogOutAsync(null);
        }
        
        /// <remarks/>
        public void LogOutAsync(object userState) {
            if ((this.LogOutOperationCompleted == null)) {
                this.LogOutOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLogOutOperationCompleted);
            }
            this.InvokeAsync("LogOut", new object[0], this.LogOutOperationCompleted, userState);
        }
        
        private void OnLogOutOperationCompleted(object arg) {
            if ((this.LogOutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LogOutCompleted(this, new LogOutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://quaretix.cz/inshop/services")]
    public class RequestResult {
        
        private bool resultField;
        
        private string errorField;
        
        private string errorTypeField;
        
        /// <remarks/>
        public bool Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        /// <remarks/>
        public string Error {
            get {
                return this.errorField;
            }
            set {
                this.errorField = value;
            }
        }
        
        /// <remarks/>
        public string ErrorType {
            get {
                return this.errorTypeField;
            }
            set {
                this.errorTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class IsServerConvertRequireCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal IsServerConvertRequireCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public RequestResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((RequestResult)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ServerConvertCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ServerConvertCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public RequestResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((RequestResult)(this.results[0]));
            }
        }
    }
}
