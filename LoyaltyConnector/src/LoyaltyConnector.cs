/*
 * Wraps a SOAP proxy for the shop's loyalty web service. A constructor points the proxy at the
 * shop's endpoint, gives it a cookie container and logs in, and the methods then send account and
 * order operations over that same session. The shop host comes either from the caller or from the
 * Designer's config file. No method checks Connected before calling the service.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Web;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Designer.Modules.Loyalty.LoyaltyService;
using LoyaltyService = Quaretix.InShop.Designer.Modules.Loyalty.LoyaltyService;



namespace Quaretix.InShop.Designer.Modules.Loyalty
{
    /// <summary>
    /// Loayalty Web Service connector
    /// </summary>
    public class LoyaltyConnector
    {
        /// <summary>
        /// Each connector owns its own proxy, so each instance holds its own login session.
        /// </summary>
        private LoyaltyService.LoyaltyService _LoyaltyService = new LoyaltyService.LoyaltyService();
        private string _ServerUser = string.Empty;
        private string _ServerPassword = string.Empty;

        private string _ShopDomain = string.Empty;
        private bool _Connected = false;

        /// <summary>
        /// Signs in as soon as the connector is built. A failed login does not stop construction;
        /// Connected tells it, and later calls fail.
        /// </summary>
        public LoyaltyConnector(string shopUrl, string user, string password)
        {
            
            // Set before Login so the session cookie returned by the login is kept and sent with
            // every later call.
            _LoyaltyService.CookieContainer = new System.Net.CookieContainer();

            // Must come before Login, because the setter is what builds the endpoint the login
            // goes to.
            this.url = shopUrl;
            
            // A WebException from Login is not caught here, unlike in the parameterless
            // constructor, so it leaves the constructor.
            RequestResult loginResult = this._LoyaltyService.Login(user, password);
            _Connected = loginResult.Result;
                                    
        }

        /// <summary>
        /// Connector of the shop of the warehouse selected in the Designer's settings (Config\config.xml in
        /// the folder above the program's: Shop.BusinessLayer.Login SelectedWarehouse, then
        /// Shop.Connection.N WWWAddress, ServerUser and ServerPassword), for the edit tabs that build it
        /// before they get the infrastructure. A shop that is not set or can't be reached leaves
        /// Connected false.
        /// </summary>
        public LoyaltyConnector()
        {
            _LoyaltyService.CookieContainer = new System.Net.CookieContainer();

            // Trimming the trailing separator makes GetDirectoryName return the parent folder: a
            // base of C:\App\bin\ becomes C:\App\bin, giving root C:\App.
            string root = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/'));
            string configFileName = Path.Combine(Path.Combine(root, "Config"), "config.xml");
            // On this early return and the one below, url is never set, so the proxy keeps its own
            // default endpoint.
            if (!File.Exists(configFileName))
                return;

            ConfigManager config = new ConfigManager();
            config.LoadConfig(configFileName);
            int warehouseIndex;
            // A missing or non-numeric SelectedWarehouse falls back to 0, and the same index
            // chooses the Shop.Connection.N section for the credentials.
            if (!int.TryParse(config.ReadValue("Shop.BusinessLayer.Login", "SelectedWarehouse"), out warehouseIndex))
                warehouseIndex = 0;
            string shopDomain = config.GetShopDomain(warehouseIndex);
            if (string.IsNullOrEmpty(shopDomain))
                return;

            this.url = shopDomain;
            // Only WebException is swallowed, leaving Connected false; any other exception
            // propagates.
            try
            {
                RequestResult loginResult = this._LoyaltyService.Login(config.ReadValue("Shop.Connection." + warehouseIndex.ToString(), "ServerUser"),
                                                                       config.ReadValue("Shop.Connection." + warehouseIndex.ToString(), "ServerPassword"));
                _Connected = loginResult.Result;
            }
            catch (WebException)
            {
            }
        }

        /// <summary>
        /// The service accepted the login.
        /// </summary>
        public bool Connected
        {
            get { return _Connected; }
        }

        public string url
        {
            get { return _LoyaltyService.Url; }
            set { _LoyaltyService.Url = string.Format("https://{0}/inshop/WebServices/LoyaltyService.asmx", value); }
        }

        /// <summary>
        /// A new filter on each call, with all four transaction states selected, page 1 and 100 per
        /// page; used by setValues and makeTransactions.
        /// </summary>
        public LoyaltyService.LoyaltyTransactionFilterSetting getTransactionsFilterSetting()
        {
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
        /// cancelWaiting and remark are swapped relative to this method's parameter order when
        /// forwarded.
        /// </summary>
        public LoyaltyAccountRequestResult[] setValues(string[] uniqueIDs, double value, bool cancelWaiting, string remark)
        {
            return this._LoyaltyService.setAccountsPointsValues(
                uniqueIDs,
                value,
                remark,
                cancelWaiting,
                this.getTransactionsFilterSetting());
        }

        public LoyaltyAccountRequestResult[] makeTransactions(string[] uniqueIDs, double value, string remark)
        {
            return this._LoyaltyService.makeDeposits(
                uniqueIDs,
                value, 
                remark,
                string.Empty,
                this.getTransactionsFilterSetting());
        }

        /// <summary>
        /// Passed straight through with no transaction filter, as is resumeAccounts.
        /// </summary>
        public LoyaltyRequestResult[] suspendAccounts(string[] uniqueIDs, string remark)
        {
            return this._LoyaltyService.SuspendAccounts(uniqueIDs, remark);
        }

        public LoyaltyRequestResult[] resumeAccounts(string[] uniqueIDs, string remark)
        {
            return this._LoyaltyService.ResumeAccounts(uniqueIDs, remark);
        }

        /// <summary>
        /// Only the order's IDOrder is sent; a null order throws NullReferenceException here, as in
        /// the two methods below.
        /// </summary>
        public LoyaltyOrderRequestResult getOrderTransactions(Order order)
        {
            return this._LoyaltyService.getOrderTransactions(order.IDOrder);
        }

        public LoyaltyOrderRequestResult commitOrderTransactions(Order order)
        {
            return this._LoyaltyService.commitOrderTransactions(order.IDOrder);
        }

        public LoyaltyOrderRequestResult cancelOrderTransactions(Order order)
        {
            return this._LoyaltyService.cancelOrderTransactions(order.IDOrder);
        }
        
    }

}
