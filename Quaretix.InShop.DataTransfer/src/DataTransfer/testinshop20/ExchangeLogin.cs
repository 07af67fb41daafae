namespace DataTransfer.testinshop20 {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Client of the shop's exchange service (inshop/webservices/Exchange.asmx): login, import of
    /// uploaded packages, export and packing for download, and the shop's maintenance jobs. The
    /// callers set Url from the shop's address; KeepAliveEnabled switches HTTP keep-alive off after
    /// a dropped connection.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ExchangeLoginSoap", Namespace="http://quaretix.cz/inshop/services")]
    public class ExchangeLogin : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback ExportDataOperationCompleted;
        
        private bool keepAliveEnabled = true;
        
        public ExchangeLogin() {
            this.Url = global::DataTransfer.Properties.Settings.Default.DataTransfer_testinshop20_ExchangeLogin;
        }
        
        public bool KeepAliveEnabled {
            get {
                return this.keepAliveEnabled;
            }
            set {
                this.keepAliveEnabled = value;
            }
        }
        
        protected override System.Net.WebRequest GetWebRequest(System.Uri uri) {
            System.Net.WebRequest request = base.GetWebRequest(uri);
            System.Net.HttpWebRequest httpRequest = request as System.Net.HttpWebRequest;
            if ((httpRequest != null)) {
                httpRequest.KeepAlive = this.keepAliveEnabled;
            }
            return request;
        }
        
        /// <remarks/>
        public event ExportDataCompletedEventHandler ExportDataCompleted;
        
        /// <remarks/>
        public event GetExportStateCompletedEventHandler GetExportStateCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/Login", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.RequestResult Login(string UserID, string Password, string NestID, int ExchangeMode, int ExchangeDirect, string ExchangeType, string ExchangeID, string ClientComputerName, string ClientUserName, string ManagerVersion) {
            object[] results = this.Invoke("Login", new object[] {
                        UserID,
                        Password,
                        NestID,
                        ExchangeMode,
                        ExchangeDirect,
                        ExchangeType,
                        ExchangeID,
                        ClientComputerName,
                        ClientUserName,
                        ManagerVersion});
            return ((Quaretix.InShop.DataTransfer.RequestResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/SimpleLogin", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.RequestResult SimpleLogin(string UserID, string Password, string NestID) {
            object[] results = this.Invoke("SimpleLogin", new object[] {
                        UserID,
                        Password,
                        NestID});
            return ((Quaretix.InShop.DataTransfer.RequestResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/TestWebService", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.RequestResult TestWebService(string UserName, string Password, string NestID) {
            object[] results = this.Invoke("TestWebService", new object[] {
                        UserName,
                        Password,
                        NestID});
            return ((Quaretix.InShop.DataTransfer.RequestResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/GetModuleStatus", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.ModuleStatus GetModuleStatus(string ModuleName) {
            object[] results = this.Invoke("GetModuleStatus", new object[] {
                        ModuleName});
            return ((Quaretix.InShop.DataTransfer.ModuleStatus)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/InitImport", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.RequestResult InitImport(string ExchangeID) {
            object[] results = this.Invoke("InitImport", new object[] {
                        ExchangeID});
            return ((Quaretix.InShop.DataTransfer.RequestResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/UnPackingData", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.RequestResult UnPackingData(string ExchangeID) {
            object[] results = this.Invoke("UnPackingData", new object[] {
                        ExchangeID});
            return ((Quaretix.InShop.DataTransfer.RequestResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/UnPackingDataEx", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.RequestResult UnPackingDataEx(string ExchangeID, string Source, string Destination, string UserID, string Password, string NestID) {
            object[] results = this.Invoke("UnPackingDataEx", new object[] {
                        ExchangeID,
                        Source,
                        Destination,
                        UserID,
                        Password,
                        NestID});
            return ((Quaretix.InShop.DataTransfer.RequestResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/ImportDataAsynchronously", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ImportDataAsynchronously(string DataFile, System.Xml.XmlNode Config, string ExchangeID, string ISObjectType, string ActionName) {
            object[] results = this.Invoke("ImportDataAsynchronously", new object[] {
                        DataFile,
                        Config,
                        ExchangeID,
                        ISObjectType,
                        ActionName});
            return ((string)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/GetAsyncActionState", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.AsyncActionState GetAsyncActionState(string AsyncActionID, int MaxWaitTime) {
            object[] results = this.Invoke("GetAsyncActionState", new object[] {
                        AsyncActionID,
                        MaxWaitTime});
            return ((Quaretix.InShop.DataTransfer.AsyncActionState)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/GetImportStatus", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.ImportStateResult GetImportStatus(string ExchangeID) {
            object[] results = this.Invoke("GetImportStatus", new object[] {
                        ExchangeID});
            return ((Quaretix.InShop.DataTransfer.ImportStateResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/FinishExchange", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.RequestResult FinishExchange(string ExchangeID, int State) {
            object[] results = this.Invoke("FinishExchange", new object[] {
                        ExchangeID,
                        State});
            return ((Quaretix.InShop.DataTransfer.RequestResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/ExportData", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.RequestResult ExportData(int Mode, System.Xml.XmlNode Config, string ExchangeID, System.DateTime DateFrom, string ISObjectType, bool WithPictures) {
            object[] results = this.Invoke("ExportData", new object[] {
                        Mode,
                        Config,
                        ExchangeID,
                        DateFrom,
                        ISObjectType,
                        WithPictures});
            return ((Quaretix.InShop.DataTransfer.RequestResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/GetExportState", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetExportState(string ExchangeID) {
            object[] results = this.Invoke("GetExportState", new object[] {
                        ExchangeID});
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/PackingData", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.RequestResult PackingData(string ExchangeID) {
            object[] results = this.Invoke("PackingData", new object[] {
                        ExchangeID});
            return ((Quaretix.InShop.DataTransfer.RequestResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/PackingAddingFiles", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.RequestResult PackingAddingFiles(string ExchangeID) {
            object[] results = this.Invoke("PackingAddingFiles", new object[] {
                        ExchangeID});
            return ((Quaretix.InShop.DataTransfer.RequestResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/PackFolder", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.RequestResult PackFolder(string ExchangeID, string Folder) {
            object[] results = this.Invoke("PackFolder", new object[] {
                        ExchangeID,
                        Folder});
            return ((Quaretix.InShop.DataTransfer.RequestResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/GetLastExport", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.LastDownloadRequest GetLastExport(string ExchangeType) {
            object[] results = this.Invoke("GetLastExport", new object[] {
                        ExchangeType});
            return ((Quaretix.InShop.DataTransfer.LastDownloadRequest)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/FinishExportFromServer", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.RequestResult FinishExportFromServer(string ExchangeID, int State) {
            object[] results = this.Invoke("FinishExportFromServer", new object[] {
                        ExchangeID,
                        State});
            return ((Quaretix.InShop.DataTransfer.RequestResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/SendMailAboutOrderStateChangesEx", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.RequestResult SendMailAboutOrderStateChangesEx(DictionaryEntry[] ActionParameters) {
            object[] results = this.Invoke("SendMailAboutOrderStateChangesEx", new object[] {
                        ActionParameters});
            return ((Quaretix.InShop.DataTransfer.RequestResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/PrecompileTemplatesEx", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.RequestResult PrecompileTemplatesEx(bool All, string ExchangeID) {
            object[] results = this.Invoke("PrecompileTemplatesEx", new object[] {
                        All,
                        ExchangeID});
            return ((Quaretix.InShop.DataTransfer.RequestResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/ClearCache", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.RequestResult ClearCache() {
            object[] results = this.Invoke("ClearCache", new object[0]);
            return ((Quaretix.InShop.DataTransfer.RequestResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/GenerateFriendlyUrl", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.RequestResult GenerateFriendlyUrl() {
            object[] results = this.Invoke("GenerateFriendlyUrl", new object[0]);
            return ((Quaretix.InShop.DataTransfer.RequestResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/GenerateOrderingQByPrice", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.RequestResult GenerateOrderingQByPrice() {
            object[] results = this.Invoke("GenerateOrderingQByPrice", new object[0]);
            return ((Quaretix.InShop.DataTransfer.RequestResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/GenerateInLevels", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.RequestResult GenerateInLevels() {
            object[] results = this.Invoke("GenerateInLevels", new object[0]);
            return ((Quaretix.InShop.DataTransfer.RequestResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/SendInfoMail", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.RequestResult SendInfoMail() {
            object[] results = this.Invoke("SendInfoMail", new object[0]);
            return ((Quaretix.InShop.DataTransfer.RequestResult)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://quaretix.cz/inshop/services/CompleteInfoMailSending", RequestNamespace="http://quaretix.cz/inshop/services", ResponseNamespace="http://quaretix.cz/inshop/services", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Quaretix.InShop.DataTransfer.RequestResult CompleteInfoMailSending() {
            object[] results = this.Invoke("CompleteInfoMailSending", new object[0]);
            return ((Quaretix.InShop.DataTransfer.RequestResult)(results[0]));
        }
        /// <remarks/>
        public void ExportDataAsync(int Mode, System.Xml.XmlNode Config, string ExchangeID, System.DateTime DateFrom, string ISObjectType, bool WithPictures) {
            this.ExportDataAsync(Mode, Config, ExchangeID, DateFrom, ISObjectType, WithPictures, null);
        }
        
        /// <remarks/>
        public void ExportDataAsync(int Mode, System.Xml.XmlNode Config, string ExchangeID, System.DateTime DateFrom, string ISObjectType, bool WithPictures, object userState) {
            if ((this.ExportDataOperationCompleted == null)) {
                this.ExportDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExportDataOperationCompleted);
            }
            this.InvokeAsync("ExportData", new object[] {
                        Mode,
                        Config,
                        ExchangeID,
                        DateFrom,
                        ISObjectType,
                        WithPictures}, this.ExportDataOperationCompleted, userState);
        }
        
        private void OnExportDataOperationCompleted(object arg) {
            if ((this.ExportDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ExportDataCompleted(this, new ExportDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    /// <summary>
    /// One key and value handed to the shop (the order-state parameters of a mail job).
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://quaretix.cz/inshop/services")]
    public class DictionaryEntry {
        
        private object keyField;
        
        private object valueField;
        
        /// <remarks/>
        public object Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public object Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ExportDataCompletedEventHandler(object sender, ExportDataCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetExportStateCompletedEventHandler(object sender, GetExportStateCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ExportDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal ExportDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Quaretix.InShop.DataTransfer.RequestResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Quaretix.InShop.DataTransfer.RequestResult)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetExportStateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal GetExportStateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ImportDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal ImportDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Quaretix.InShop.DataTransfer.RequestResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Quaretix.InShop.DataTransfer.RequestResult)(this.results[0]));
            }
        }
    }
}
