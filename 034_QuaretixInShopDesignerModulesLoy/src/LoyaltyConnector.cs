using System.Net;
using System.Net.Cache;
using System.Web;
using LoyaltyConnector.LoyaltyService;
using LoyaltyService = LoyaltyConnector.LoyaltyService;



namespace Quaretix.InShop.Designer.Modules.Loyalty
{
    /// <summary>
    /// Loayalty Web Service connector
    /// </summary>
    public class LoyaltyConnector
    {
        private LoyaltyService.LoyaltyService _LoyaltyService = new LoyaltyService.LoyaltyService();
        private string _ServerUser = string.Empty;
        private string _ServerPassword = string.Empty;

        private string _ShopDomain = string.Empty;

        /// <summary>
        /// Signs in as soon as the connector is built. The login result is not checked, so a failed
        /// login does not stop construction and only shows up when later calls fail.
        /// </summary>
        public LoyaltyConnector(string shopUrl, string user, string password)
        {
            
            // The cookie container must be set before Login so the session cookie is kept and sent
            // with every later call. Without it the account calls would run without a session.
            _LoyaltyService.CookieContainer = new System.Net.CookieContainer();

            this.url = shopUrl;
            
            RequestResult loginResult = this._LoyaltyService.Login(user, password);
            
                                    
        }

        public string url
        {
            get { return _LoyaltyService.Url; }
            set { _LoyaltyService.Url = string.Format("https://{0}/inshop/WebServices/LoyaltyService.asmx", value); }
        }

        public LoyaltyService.LoyaltyTransactionFilterSetting getTransactionsFilterSetting()
        {
            // All four transaction states are included, and only the first page of up to 100
            // transactions is asked for.
            LoyaltyService.LoyaltyTransactionFilterSetting filterSetting = new LoyaltyService.LoyaltyTransactionFilterSetting();
            filterSetting.Committed = true;
            filterSetting.Prepared = true;
            filterSetting.Canceled = true;
            filterSetting.NotValid = true;
            filterSetting.Page = 1;
            filterSetting.TransacionsPerPage = 100;

            return filterSetting;
        }

        /// <summary>
        /// cancelWaiting is not used. The service is always sent true in its place.
        /// </summary>
        public LoyaltyAccountRequestResult[] setValues(string[] uniqueIDs, double value, bool cancelWaiting, string remark)
        {
            LoyaltyAccountRequestResult[] results = this._LoyaltyService.setAccountsPointsValues(
                uniqueIDs,
                value,
                remark,
                true,
                this.getTransactionsFilterSetting());

            return results;
        }

        public LoyaltyAccountRequestResult[] makeTransactions(string[] uniqueIDs, double value, string remark)
        {
            LoyaltyAccountRequestResult[] results = this._LoyaltyService.makeDeposits(
                uniqueIDs,
                value, 
                remark,
                string.Empty,
                this.getTransactionsFilterSetting());

            return results;
        }

        public LoyaltyRequestResult[] suspendAccounts(string[] uniqueIDs, string remark)
        {
            LoyaltyRequestResult[] results = this._LoyaltyService.SuspendAccounts(uniqueIDs, remark);
            return results;
        }

        public LoyaltyRequestResult[] resumeAccounts(string[] uniqueIDs, string remark)
        {
            LoyaltyRequestResult[] results = this._LoyaltyService.ResumeAccounts(uniqueIDs, remark);
            return results;
        }
        
    }

}
