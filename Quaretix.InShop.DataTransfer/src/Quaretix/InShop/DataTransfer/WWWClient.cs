/*
 * Forwards shop data exchange operations to the Exchange.asmx web service through one
 * ExchangeLogin proxy, created on first use and reused. Every operation calls InitSoapObject
 * first, so ProxySettings and the address must be set before the first call. Later changes to them
 * do not reach the existing proxy, though KeepAliveEnabled is pushed to it. Imports start a
 * server-side asynchronous action and poll its state until it finishes, retrying on web errors.
 * Exports run ExportDataAsync and spin, pumping UI messages, until a completion handler fills
 * ExportDataResult. Progress XML from both paths reaches listeners through OnRequestProcessing.
 */
using System;
using System.Net;
using System.Xml;
using DataTransfer.testinshop20;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Text;
using System.Threading;

namespace Quaretix.InShop.DataTransfer
{
    public class WWWClient
    {
        /// <summary>
        /// WWWAdress reads and writes straight through to this object's ConfigTable, so the address
        /// lives in the shared configuration rather than in this client.
        /// </summary>
        private UserData _UserData;
        private ProxySettings _ProxySettings;
        public ProxySettings ProxySettings
        {
            get { return _ProxySettings; }
            set { _ProxySettings = value; }
        }
        private bool _KeepAliveEnabled = true;
        public bool KeepAliveEnabled
        {
            get { return _KeepAliveEnabled; }
            set { 
                _KeepAliveEnabled = value;
                // The proxy may not exist yet; in that case InitSoapObject copies the field when
                // it creates the proxy.
                if (exchRequest != null)
                {
                    exchRequest.KeepAliveEnabled = _KeepAliveEnabled;
                }
            }
        }
        private RequestResult ImportDataResult = null;
        /// <summary>
        /// Null means the export has not completed yet; ExportData's wait loop ends only once
        /// ExportDataCompleted assigns it, even on failure.
        /// </summary>
        private RequestResult ExportDataResult = null;
        private bool isCompleted = false;
        /// <summary>
        /// Created once and reused, so cookies set by Login or SimpleLogin stay in its
        /// CookieContainer for every later call on this client.
        /// </summary>
        private ExchangeLogin exchRequest = null;

        public string WWWAdress
        {
            get { return _UserData.ConfigTable.WWWAddress; }
            set { _UserData.ConfigTable.WWWAddress = value; }
        }

        public WWWClient(UserData userData)
        {
            _UserData = userData;
        }

        internal LastDownloadRequest GetLastExport(string ExchangeType)
        {
            InitSoapObject();
            return exchRequest.GetLastExport(ExchangeType);
        }

        internal RequestResult ShopLogin(string UserID, string Password, string NestID, int ExchangeMode, int ExchangeDirect, string ExchangeType, string ExchangeID, string ClientComputerName, string ClientUserName, string ManagerVersion)
        {
            InitSoapObject();
            return exchRequest.Login(UserID, Password, NestID, ExchangeMode, ExchangeDirect, ExchangeType, ExchangeID, ClientComputerName, ClientUserName, ManagerVersion);
        }

        internal ImportStateResult GetImportStatus(string ExchangeID)
        {
            InitSoapObject();
            return exchRequest.GetImportStatus(ExchangeID);
        }

        internal RequestResult FinishUpload(string ExchangeID, int State)
        {
            InitSoapObject();
            return exchRequest.FinishExchange(ExchangeID, State);
        }

        public delegate void RequestProcessing(XmlNode UserData);
        public event RequestProcessing OnRequestProcessing;
        void UpdateProgress(XmlNode Node)
        {
            if (OnRequestProcessing != null)
                OnRequestProcessing(Node);
        }

        /// <summary>
        /// Retries only when a WebException is somewhere in the exception chain; other errors
        /// propagate at once. Sleeps run 5, 10, 20, 40, 80, 160 s, then 300 s four more times,
        /// about 25 minutes in total. The eleventh failure throws without sleeping.
        /// </summary>
        private AsyncActionState GetAsyncActionState(string AsyncActionID, int MaxWaitTime)
        {
            bool Success = false;
            int SleepTime = 1000 * 5;
            int RepeatCount = 0;
            AsyncActionState State = null;
            do
            {
                try
                {
                    State = exchRequest.GetAsyncActionState(AsyncActionID, MaxWaitTime);
                    Success = true;
                }
                catch (Exception E)
                {
                    if (!IsWebException(E))
                        throw E;
                    Success = false;
                    RepeatCount++;
                    if (RepeatCount > 10)
                        throw new Exception("Can't get status of async import/export - GetAsyncActionStatus failed " + RepeatCount + " times.", E);
                    System.Threading.Thread.Sleep(SleepTime);
                    // Doubling is capped at five minutes (300000 ms), so the seventh wait is 300 s
                    // instead of 320 s.
                    SleepTime = Math.Min(SleepTime * 2, 1000 * 60 * 5);
                }
            }
            while (!Success);
            return State;
        }

        /// <summary>
        /// Walks the InnerException chain so that a WebException wrapped by the SOAP layer still
        /// counts as a transient network failure; a null argument gives false.
        /// </summary>
        private bool IsWebException(Exception E)
        {
            while (E != null)
            {
                if (E is WebException)
                    return true;
                E = E.InnerException;
            }
            return false;
        }

        /// <summary>
        /// The server returns an action id at once; this call then blocks in GetAsyncActionResult
        /// until the server reports the import finished.
        /// </summary>
        internal RequestResult ImportRequest(string DataFile, XmlNode config, string ExchangerID, string ISObjectType, string ActionName)
        {
            ImportDataResult = null;
            InitSoapObject();
            string AsyncActionID = exchRequest.ImportDataAsynchronously(DataFile, config, ExchangerID, ISObjectType, ActionName);
            return GetAsyncActionResult(AsyncActionID);
        }

        /// <summary>
        /// Each poll passes 5000 as MaxWaitTime and reports the progress node to listeners,
        /// including the node from the final poll.
        /// </summary>
        internal RequestResult GetAsyncActionResult(string AsyncActionID)
        {
            AsyncActionState State;
            do
            {
                State = GetAsyncActionState(AsyncActionID, 5000);
                UpdateProgress(State.Progress);
            }
            while (!State.Finished);
            RequestResult Res = new RequestResult();
            // A null ResultState counts as failure; Error is copied whatever the outcome.
            Res.Result = (State.ResultState != null && State.ResultState == AsyncActionResultStateEnum.OK);
            Res.Error = State.Error;
            return Res;
        }

        /// <summary>
        /// Reading e.Result can throw when the asynchronous call failed; the catch turns that into
        /// a failed RequestResult carrying the full error text.
        /// </summary>
        public void ImportDataCompleted(Object sender, ImportDataCompletedEventArgs e)
        {
            try
            {
                ImportDataResult = e.Result;
            }
            catch (Exception E)
            {
                ImportDataResult = new RequestResult();
                ImportDataResult.Error = GetExceptionErrorString(E);
                ImportDataResult.Result = false;
            }
        }

        internal RequestResult InitImport(string ExchangeID)
        {
            InitSoapObject();
            return exchRequest.InitImport(ExchangeID);
        }

        internal RequestResult SimpleLogin(string UserID, string Password, string NestID)
        {
            InitSoapObject();
            return exchRequest.SimpleLogin(UserID, Password, NestID);
        }

        internal RequestResult PackingAddingFiles(string ExchangerID)
        {
            InitSoapObject();
            return exchRequest.PackingAddingFiles(ExchangerID);
        }
        /// <summary>
        /// Nothing in this class resets this to false, so after the first GetExportStateCompleted
        /// event the ExportData loop skips its own polling for the life of this client.
        /// </summary>
        private bool _IsExportStateRunning = false;

        /// <summary>
        /// Listeners get a clone of the state node, or null when reading the result throws.
        /// </summary>
        public void GetExportStateCompletedEventHandler(Object sender, GetExportStateCompletedEventArgs e)
        {
            XmlNode NewNode = null;
            try
            {
                _IsExportStateRunning = true;
                NewNode = e.Result.Clone();
            }
            catch (Exception) { NewNode = null; }
            if (OnRequestProcessing != null) OnRequestProcessing(NewNode);
        }

        /// <summary>
        /// Polling uses a second proxy, es, with the same URL but no cookie container or custom
        /// timeout, while exchRequest carries the running export.
        /// </summary>
        internal RequestResult ExportData(int Mode, string ExchangeID, XmlNode Config, DateTime DateFrom, string ISObjectType, bool WithPictures)
        {
            ExportDataResult = null;
            InitSoapObject();
            // Ticks starts at 100 and grows by 100 per pass, so Ticks % 15000 is first zero on the
            // 150th pass, roughly 15 s in, and again every 150 passes after that.
            long Ticks = 100;
            ExchangeLogin es = new ExchangeLogin();
            es.Url = exchRequest.Url;
            // Handlers are added per call and removed before returning, so repeated exports do not
            // stack subscriptions.
            exchRequest.ExportDataCompleted += new ExportDataCompletedEventHandler(ExportDataCompleted);
            exchRequest.ExportDataAsync(Mode, Config, ExchangeID, DateFrom, ISObjectType, WithPictures);

            System.Threading.Thread.Sleep(100);
            exchRequest.GetExportStateCompleted += new GetExportStateCompletedEventHandler(GetExportStateCompletedEventHandler);
            while (ExportDataResult == null)
            {
                System.Threading.Thread.Sleep(100);
                XmlNode ExportProgress;
                if (Ticks % 15000 == 0 && !_IsExportStateRunning)
                {
                    try
                    {
                        ExportProgress = es.GetExportState(ExchangeID);
                        if (OnRequestProcessing != null) OnRequestProcessing(ExportProgress);
                    }
                    catch (Exception) { }
                }
                Ticks += 100;
                // Keeps the calling thread's message loop running, so completion events delivered
                // through it can run and set ExportDataResult.
                System.Windows.Forms.Application.DoEvents();
            }
            // One last synchronous state read gives listeners the final export state after
            // completion.
            XmlNode ExportData = exchRequest.GetExportState(ExchangeID);
            // Removing a freshly created delegate works because delegates compare equal by target
            // and method.
            exchRequest.GetExportStateCompleted -= new GetExportStateCompletedEventHandler(GetExportStateCompletedEventHandler);
            exchRequest.ExportDataCompleted -= new ExportDataCompletedEventHandler(ExportDataCompleted);
            if (OnRequestProcessing != null) OnRequestProcessing(ExportData);

            return ExportDataResult;
        }

        /// <summary>
        /// Concatenates message, stack trace and Source of the outer exception, then message and
        /// stack trace of at most 10 inner exceptions, each starting on a new line.
        /// </summary>
        private string GetExceptionErrorString(Exception E)
        {
            StringBuilder str = new StringBuilder();
            str.Append(E.Message);
            str.Append(E.StackTrace);
            str.Append(" Source=");
            str.Append(E.Source);
            int Level = 0;
            Exception innerEx = E.InnerException;
            while (innerEx != null && Level < 10)
            {
                str.Append("\r\nInnerException=");
                str.Append(innerEx.Message);
                str.Append(innerEx.StackTrace);
                innerEx = innerEx.InnerException;
                Level++;
            }
            return str.ToString();
        }

        /// <summary>
        /// As with imports, any exception from e.Result becomes a failed result. Assigning a
        /// non-null value here is what releases ExportData's wait loop.
        /// </summary>
        public void ExportDataCompleted(Object sender, ExportDataCompletedEventArgs e)
        {
            try
            {
                ExportDataResult = e.Result;
            }
            catch (Exception E)
            {
                ExportDataResult = new RequestResult();
                ExportDataResult.Error = GetExceptionErrorString(E);
                ExportDataResult.Result = false;
            }
        }

        internal RequestResult UnPackingData(string ExchangeID)
        {
            InitSoapObject();
            return exchRequest.UnPackingData(ExchangeID);
        }

        internal RequestResult FinishExportFromServer(string ExchangeID, int State)
        {
            InitSoapObject();
            return exchRequest.FinishExportFromServer(ExchangeID, State);
        }

        internal RequestResult SendMailAboutChangeOrderState(string ExchangeID, DictionaryEntry[] ActionParameters)
        {
            InitSoapObject();
            return exchRequest.SendMailAboutOrderStateChangesEx(ActionParameters);
        }

        internal RequestResult PackingData(string ExchangeID)
        {
            InitSoapObject();
            return exchRequest.PackingData(ExchangeID);
        }

        internal RequestResult PackFolder(string ExchangeID, string Folder)
        {
            InitSoapObject();
            return exchRequest.PackFolder(ExchangeID, Folder);
        }

        internal RequestResult PrecompileTemplates(string ExchangeID)
        {
            InitSoapObject();
            return exchRequest.PrecompileTemplatesEx(false, ExchangeID);
        }

        internal RequestResult ClearCache()
        {
            InitSoapObject();
            return exchRequest.ClearCache();
        }

        internal RequestResult GenerateFriendlyUrl()
        {
            InitSoapObject();
            return exchRequest.GenerateFriendlyUrl();
        }

        internal RequestResult TestWebService(string UserName, string Password, string NestID)
        {
            InitSoapObject();
            return exchRequest.TestWebService(UserName, Password, NestID);
        }

        internal RequestResult UnPackingDataEx(string ExchangeID, string Source, string Dest, string UserID, string Password, string NestID)
        {
            InitSoapObject();
            return exchRequest.UnPackingDataEx(ExchangeID, Source, Dest, UserID, Password, NestID);
        }

        internal RequestResult GenerateOrderingQByPrice()
        {
            InitSoapObject();
            return exchRequest.GenerateOrderingQByPrice();
        }

        internal RequestResult GenerateInLevels()
        {
            InitSoapObject();
            return exchRequest.GenerateInLevels();
        }

        internal RequestResult SendMailing()
        {
            InitSoapObject();
            return exchRequest.SendInfoMail();
        }

        internal RequestResult CompleteMailing()
        {
            InitSoapObject();
            return exchRequest.CompleteInfoMailSending();
        }

        /// <summary>
        /// Builds the shared proxy only on the first call; later calls leave its settings
        /// untouched.
        /// </summary>
        private void InitSoapObject()
        {
            if (exchRequest == null)
            {
                exchRequest = new ExchangeLogin();
                // Two hours (7,200,000 ms) per synchronous call, so long server-side operations
                // are not cut off.
                exchRequest.Timeout = 2 * 60 * 60 * 1000;
                exchRequest.CookieContainer = new CookieContainer();
                // Dereferences _ProxySettings, so ProxySettings must be assigned before the first
                // operation.
                exchRequest.Proxy = _ProxySettings.WWWProxy;
                // The service path is appended as-is, so an address ending in a slash produces a
                // double slash.
                exchRequest.Url = WWWAdress + "/inshop/webservices/Exchange.asmx";
                exchRequest.KeepAliveEnabled = _KeepAliveEnabled;
            }
        }
    }
}
