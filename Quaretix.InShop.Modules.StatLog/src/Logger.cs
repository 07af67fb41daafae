/*
 * Records shop activity in statistics tables. A named action becomes an internal record, and
 * untracked or suppressed actions are dropped. The record is then tied to a visit: the visit ID is
 * taken from the session, or a new visit row is created on the first logged action. The action row
 * is written next, and the visit's account is updated when a registration happens or the logged-in
 * account changes. The session keys "Log-IDVisit", "Log-IDAccount" and "Log-IsNewRegistration"
 * carry this state between requests.
 */
using System;
using Quaretix.InShop.Modules;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace Quaretix.InShop.Modules.StatLog
{
    /// <summary>
    /// Implementace IStatLogger
    /// </summary>
    public class Logger:IStatLogger
    {
        /// <summary>
        /// Supplies the database engine, the session store and the current shop context used by
        /// every method here.
        /// </summary>
        private InShopModuleInfrastructure fInfrastructure;
        // spider detection
        private string[] robots =
		{ 
            "googlebot", 
			"seznambot",
			"msnbot",
			"alexa",
			"yahoo!",
			"speedy+spider", 
			"intelix", 
			"kalooga", 
			"naverbot", 
			"stackrambler",
			"morfeo.centrum",
			"holmes",
			"msrbot",
			"mmcrawler",
			"adsbot-google",
			"gigabot",
			"yetibot",
			"ia_archiver",
			"jyxobot",
			"webarchiv.cz_bot",
			"egothor",
			"twiceler",
			"+rv:",
			"+exabot",
			"snapbot",
			"mj12bot",
			"cazoodlebot",
			"nrsbot",
			"voyager",
			"ccubee",
			"ask+jeeves/teoma",
			"rgnutch",
			"pluggd/nutch",
			"vadixbot",
			"heritrix",
			"beast/nutch",
			"cydralspider",
			"sitemap+generator", 
			"sitemaps+generator", 
			"gaisbot",
			"visbot", 
			"surveybot", 
			"kompassbot", 
			"disco/nutch", 
			"ask jeeves", 
			"ask+jeeves", 
			"netcraft", 
			"harvest", 
			"compatible;+indy+library", 
			"crawler", 
			"zoohoobot",
			"+pogodak.co.yu",
			"w3c-checklink",
			"spider",
			"bot/",
			"bot+",
			"bot)"
		};
        /// <summary>
        /// Returns the 1-based position of the first pattern that occurs in the lowercased user
        /// agent, or 0 when nothing matches or there is no request or user agent. Because the
        /// search stops at the first hit, list order decides the stored number; for example, an
        /// agent containing "googlebot" gets 1 even though "bot/" may also match. The generic
        /// patterns sit at the end so specific names win.
        /// </summary>
        private int getRobotIndex()
        {
            if ((HttpContext.Current != null) && (HttpContext.Current.Request != null) && (HttpContext.Current.Request.UserAgent != null))
            {
                string userAgent = HttpContext.Current.Request.UserAgent.ToLower();
                int i = 0;
                foreach (string robot in robots)
                {
                    i++;
                    if (userAgent.Contains(robot))
                        return i;
                }
            }
            
            return 0;
        }
        /// <summary>
        /// Starts a new visit and returns its database ID, or -1 when the ID procedure returns no
        /// row. Only a positive ID creates the visit row and saves the session keys, so after a
        /// failure the next logged action tries again.
        /// </summary>
        private int initVisit(InternalActionInfo info)
        {
            info.isOldVisitor = false;
            // A returning visitor is recognised by a non-empty "visited" cookie, which is reset
            // below on every new visit with a two-year expiry.
            if  (HttpContext.Current.Request.Cookies["visited"]!=null)
            {   
                string value=HttpContext.Current.Request.Cookies["visited"].Value;
                if (value!=null && value!="") info.isOldVisitor = true;
            }
            info.Robot = getRobotIndex();
            HttpCookie cookie=new HttpCookie("visited");
            cookie.Path="/";
            cookie.Value="1";
            cookie.Expires=DateTime.Now.AddYears(2);
            HttpContext.Current.Response.SetCookie(cookie);

            int IDVisit = -1;
            string sql = "VLOG_spGetNewVisitID";
            SqlDataReader dr=fInfrastructure.DBEngine.ExecuteReader ( CommandType.StoredProcedure, sql);
        
            // The reader is closed once the first column of the first row has been read.
            if (!dr.IsClosed) 
            {
                if (dr.Read())
                {
                    IDVisit=Convert.ToInt32(dr[0]);
                }
                dr.Close();
            }

            if (IDVisit>0)
            {
                info.IDVisit = IDVisit;
                SqlParameter[] pams=new SqlParameter[12];
                pams[0]=new SqlParameter("@IDVisit", SqlDbType.Int);
                pams[0].Value=info.IDVisit;
                pams[1]=new SqlParameter("@entryPoint", SqlDbType.Int);
                pams[1].Value=(int)info.IDAction;

                pams[2]=new SqlParameter("@entryPointIDItem", SqlDbType.Int);
                // The entry point item depends on the first action: a category action stores the
                // level ID, a product action stores the product ID, and every other action stores
                // 0.
                switch (info.IDAction)
                {
                    case LogActionEnum.category :
                        pams[2].Value=info.IDLevel;
                        break;
                    case LogActionEnum.product :
                        pams[2].Value=info.IDItem;
                        break;
                    default :
                        pams[2].Value=0;
                        break;
                }

                string referer = info.Referer;
                // The referer was cut to 1000 characters when the record was built, but this
                // parameter holds only 255, so it is cut again here.
                if (referer != null && referer.Length > 255)
                    referer = referer.Substring(0, 255);

                string Campaign = info.Campaign;
                if (Campaign != null && Campaign.Length > 50) Campaign = Campaign.Substring(0, 50);

                pams[3]=new SqlParameter("@IPAddress", SqlDbType.NVarChar, 255);
                pams[3].Value=info.IPAddress;
                pams[4]=new SqlParameter("@isRegistered", SqlDbType.Bit);
                pams[4].Value=info.isRegistered;
                pams[5]=new SqlParameter("@Referer", SqlDbType.NVarChar, 255);
                pams[5].Value=referer;
                pams[6]=new SqlParameter("@Account", SqlDbType.Int);
                pams[6].Value=info.IDAccount;
                pams[7]=new SqlParameter("@AccountPartner", SqlDbType.Int);
                pams[7].Value=info.IDAccountPartner;
                pams[8]=new SqlParameter("@Profile", SqlDbType.Int);
                pams[8].Value=info.IDProfile;
                pams[9]=new SqlParameter("@Campaign", SqlDbType.NVarChar, 50);
                pams[9].Value=Campaign;
                pams[10]=new SqlParameter("@isOldVisitor", SqlDbType.Bit);
                pams[10].Value=info.isOldVisitor;
                pams[11] = new SqlParameter("@Robot", SqlDbType.Int);
                pams[11].Value=info.Robot;

                sql = "VLOG_spAddVisit";
			    int result=Convert.ToInt32(fInfrastructure.DBEngine.ExecuteScalar(CommandType.StoredProcedure, sql, pams));
				// Saving the visit ID makes later calls in this session reuse the visit instead of
				// creating another one. The saved account ID is the baseline that LogAction
				// compares against to detect a login or account change.
				fInfrastructure.BaseShopManager.SaveDataToSession("Log-IDVisit", info.IDVisit);
				object o=fInfrastructure.BaseShopManager.LoadDataFromSession("Log-IDVisit");
				fInfrastructure.BaseShopManager.SaveDataToSession("Log-IDAccount", info.IDAccount);
            }

            return IDVisit;
        }
        /// <summary>
        /// Writes one action row for the current visit, passing the action code, item, level,
        /// account, three generic integers, the count as a float, the remark and the result flag.
        /// </summary>
        private bool callDBLogAction(InternalActionInfo info)
        {
            SqlParameter[] pams=new SqlParameter[11];
            pams[0]=new SqlParameter("@IDVisit", SqlDbType.Int);
            pams[0].Value=info.IDVisit;
            pams[1]=new SqlParameter("@Action", SqlDbType.Int);
            pams[1].Value=(int)info.IDAction;
            pams[2]=new SqlParameter("@IDProduct", SqlDbType.Int);
            pams[2].Value=info.IDItem;
            pams[3]=new SqlParameter("@IDLevel", SqlDbType.Int);
            pams[3].Value=info.IDLevel;
            pams[4]=new SqlParameter("@IDAccount", SqlDbType.Int);
            pams[4].Value=info.IDAccount;
			pams[5]=new SqlParameter("@Par1", SqlDbType.Int);
			pams[5].Value=info.Par1;
			pams[6]=new SqlParameter("@Par2", SqlDbType.Int);
			pams[6].Value=info.Par2;
			pams[7]=new SqlParameter("@Par3", SqlDbType.Int);
			pams[7].Value=info.Par3;
			pams[8] = new SqlParameter("@numValue1", SqlDbType.Float);
			pams[8].Value = info.AddedCount;
            pams[9]=new SqlParameter("@strValue1", SqlDbType.NVarChar, 255);
            if (info.Remark != null && info.Remark.Length > 255)
            {
                pams[9].Value=info.Remark.Substring(1,255);
            }
            else
            {
                pams[9].Value=info.Remark;
            }
			pams[10] = new SqlParameter("@Result", SqlDbType.Bit);
			pams[10].Value = info.ActionResult;

            string procedureName = "VLOG_spAddVisitAction";
            int result = Convert.ToInt32(fInfrastructure.DBEngine.ExecuteScalar(CommandType.StoredProcedure, procedureName, pams));

            return true;
        }
        /// <summary>
        /// Maps a case-insensitive action name to its code, with several alias names sharing one
        /// code. A search counts as simple when Par1 is 0 and as detailed for any other value. Any
        /// name not listed here maps to unknown, which LogAction does not record. A null name
        /// throws, and LogAction catches the exception.
        /// </summary>
        private LogActionEnum getIDActionByName(string actionName, LogActionInfo info)
        {
            switch (actionName.ToLower())
            {
                case "home" :
                    return LogActionEnum.home;
                case "dochangelevel" :
                    return LogActionEnum.category;
                case "doviewproductdetail" :
                    return LogActionEnum.product;
                case "dosearch" : 
                    if (info.Par1 == 0)
                    {
                        return LogActionEnum.simplesearch;
                    }
                    else
                    {
                        return LogActionEnum.detailsearch;
                    }
				case "addproducttocart":
				case "addallproductstocart":
				case "addtocart":
				case "addquickordertocart":
				case "addconfigurableassemblytocart":
                    return LogActionEnum.additemtocart;
                case "doregisternewsubject" :
					return LogActionEnum.newcustomerregistration;
				case "dologin":
					return LogActionEnum.customerlogin;
				case "showshoppingcart":
					return LogActionEnum.entershoppingcart;
				case "showcheckout":
					return LogActionEnum.entercheckout;
				case "dosubmitorder":
				case "submitorder":
					return LogActionEnum.submitcheckout;
                case "blockedaccount":
                case "blockingaccount":
                    return LogActionEnum.blockedaccount;
                case "passwordchange":
                    return LogActionEnum.passwordchange;
                case "passwordresetrequest":
                case "passwordresetrequested":
                    return LogActionEnum.passwordresetrequest;
                case "passwordreset":
                    return LogActionEnum.passwordreset;
                default :
                    return LogActionEnum.unknown;
            }
        }

        /// <summary>
        /// Vraci strukturu InternalActionInfo naplnenou daty z action a info
        /// krome IDVisit
        /// </summary>
        private InternalActionInfo getActionInfo(string action, LogActionInfo info)
        {
            InternalActionInfo result=new InternalActionInfo();
            result.IDAccount=fInfrastructure.BusinessCore.UserSession.UserAccount.IDAccount;
            result.IDAccountPartner=0;
            result.IPAddress=fInfrastructure.BaseShopManager.ClientIPAddress;
            result.isRegistered=!(fInfrastructure.BaseShopManager.IsAnonymousUser);
            result.IDProfile=fInfrastructure.BaseShopManager.ActualProfileID;
            // An item or level ID of 0 means the caller gave none, so the product or level
            // currently shown by the shop is used instead.
            if (info.IDItem == 0)
            {
                result.IDItem=fInfrastructure.BaseShopManager.ActualProductID;
            }
            else
            {
                result.IDItem=info.IDItem;
            }
            if (info.IDLevel == 0)
            {
                result.IDLevel=fInfrastructure.BaseShopManager.ActualLevelID;
            }
            else
            {
                result.IDLevel=info.IDLevel;
            }
            result.Remark=info.Remark;
            // The remark is cut to 255 characters to fit the database column.
            if (result.Remark != null && result.Remark.Length > 255)
                result.Remark = result.Remark.Substring(0, 255);
            result.IDAction=getIDActionByName(action, info);
			result.AddedCount = info.AddedCount;
			result.ActionResult = info.ActionResult;
			result.Par1 = info.Par1;
			result.Par2 = info.Par2;
			result.Par3 = info.Par3;
            // Without a page there is no query string or referer, so the no-log flag stays false
            // and the referer stays null.
            if (fInfrastructure.BaseShopManager.Page != null)
            {
                string noLog = fInfrastructure.BaseShopManager.Page.Request.QueryString["NoLog"];
                // Only the exact value "1" suppresses logging; any other non-empty value sets the
                // flag to false.
                if (!string.IsNullOrEmpty(noLog))
                    result.isNoLog = (noLog == "1");

                result.Referer=fInfrastructure.BaseShopManager.Page.Request.ServerVariables["HTTP_Referer"];
                if (result.Referer != null && result.Referer.Length > 1000)
                result.Referer = result.Referer.Substring(0, 1000);
            }
            return result;
        }
        /// <summary>
        /// Updatuje informaci v tabulce Visits
        /// </summary>
        private void updateVisitAccount(InternalActionInfo info)
        {
			// The new-registration flag is stored in the session by LogAction when a registration
			// is logged. It stays set for the rest of the session, so later account updates also
			// report the visit as new.
			bool isNew=false;
			object o=fInfrastructure.BaseShopManager.LoadDataFromSession("Log-IsNewRegistration");
			if (o!=null)
			{
				isNew=(bool)o;
			}
            int len=4;
            SqlParameter[] pams=new SqlParameter[len];           
            pams[0]=new SqlParameter("@IDVisit", SqlDbType.Int);
            pams[0].Value=info.IDVisit;
            pams[1]=new SqlParameter("@NewAccount", SqlDbType.Int);
            pams[1].Value=info.IDAccount;
            pams[2]=new SqlParameter("@isRegistered", SqlDbType.Bit);
            pams[2].Value=info.isRegistered;
            pams[3]=new SqlParameter("@isNew", SqlDbType.Bit);
            pams[3].Value=isNew;

            string sql="VLOG_spUpdateVisitAccount";
            fInfrastructure.DBEngine.ExecuteNonQuery (sql, pams);
            // The saved account ID becomes the new baseline, so the same account does not trigger
            // another update on the next action.
            fInfrastructure.BaseShopManager.SaveDataToSession("Log-IDAccount", info.IDAccount);
        }

        #region IStatLogger Members
        /// <summary>
        /// Konstruktor
        /// </summary>
        public Logger(InShopModuleInfrastructure infrastructure)
        {
            fInfrastructure=infrastructure;
        }
        /// <summary>
        /// Loguje Akci v DB
        /// </summary>
        /// <param name="action">nazev zalogovane akce</param>
        /// <param name="info">informace o akci</param>
        public void LogAction(string action, LogActionInfo info)
        {
            // Any failure, including database errors or a missing session account, is reported
            // through the shop's last-error mechanism and not rethrown, so logging never
            // interrupts the page.
            try
            {
                InternalActionInfo i_info=getActionInfo(action, info);
                // The no-log flag and unknown actions are checked before any visit exists, so such
                // requests never create a visit row or set the cookie.
                if (i_info.isNoLog) return;
                if (i_info.IDAction==LogActionEnum.unknown)
                {
                    // Akce nebude zalogovana
                    return;
                }
                object o=fInfrastructure.BaseShopManager.LoadDataFromSession("Log-IDVisit");
                // The visit must be resolved before the action row is written, because the action
                // row references the visit ID.
                if (o==null)
                {
                    i_info.IDVisit=initVisit(i_info);
                }
                else
                {
                    i_info.IDVisit=(int)o;
                }
                callDBLogAction(i_info);

				bool _updateVisit = false;
				if (i_info.IDAction==LogActionEnum.newcustomerregistration)
				{
					fInfrastructure.BaseShopManager.SaveDataToSession("Log-IsNewRegistration", true);
					_updateVisit = true;
				}
				o=fInfrastructure.BaseShopManager.LoadDataFromSession("Log-IDAccount");
				if (o!=null)
				{
					int savedIDAccount=Convert.ToInt32(o);
					// An account change is detected by comparing the ID saved in the session with
					// the current one. For example, a saved 12 and a current 34 request an update,
					// while equal IDs do not, unless this action is a registration.
					_updateVisit = _updateVisit || (savedIDAccount != i_info.IDAccount);  
				}
				// Updates happen only for registered users, so an anonymous visitor's visit keeps
				// its original account.
				if (_updateVisit && i_info.isRegistered)
                {
                    updateVisitAccount(i_info);
                }
            }
            catch (Exception ex)
            {
                fInfrastructure.BaseShopManager.SetLastError(new Error(ex, "Error in LogAction", null));
            }
        }
        #endregion
    }
}
