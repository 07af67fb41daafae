/*
 * Serves the web administration as a shop module. The host calls Initialize to supply the
 * infrastructure, then sends the actions "Login" and "WebAdmin" to ProcessAction. A visitor who is
 * the anonymous account, or whose role ID is neither 2 nor 3, gets a login layout, and the
 * requested address is kept in the session. Login signs in through the shop's login protector,
 * then redirects to that address or runs the interrupted action again. Allowed accounts get the
 * admin layout, whose main bar getMainBarFile picks from a subaction: either a built-in page or
 * the templates of a shop action run under that name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules.WebAdmin
{
    /// <summary>
    /// Declares a callback type that takes one DataRow and returns nothing.
    /// </summary>
    public delegate void DataRowAssigned(DataRow row);

    /// <summary>
    /// Essential class for every ShopModule
    /// </summary>
	public class WebAdmin : IInShopModule, IInShopModuleActionProcessor, IInShopModuleTagProcessor
    {
        /// <summary>
        /// True while the current session's account ID equals the anonymous account's ID, that is,
        /// while nobody has signed in. Initialize must have run first.
        /// </summary>
        private bool IsAnonymousAccount()
        {
            return (this._Infrastructure.BusinessCore.GetAnonymousAccount().IDAccount == (this._Infrastructure.BusinessCore.UserSession.IDAccount));
        }

        #region IInShopModuleActionProcessor members
        /// <summary>
        /// Gets list of supported page identifiers
        /// </summary>
		List<InshopModulePageIdentifierInfo> IInShopModuleActionProcessor.GetSupportedPageIdentifiers()
		{
			// The module registers no page identifiers.
			return new List<InshopModulePageIdentifierInfo>();
		}
        /// <summary>
        /// Gets list of supported actions
        /// </summary>
        List<InShopModuleActionInfo> IInShopModuleActionProcessor.GetSupportedActions()
        {
            // The two action names listed here are the ones ProcessAction matches,
            // case-insensitively.
            List<InShopModuleActionInfo> actions = new List<InShopModuleActionInfo>();
            InShopModuleActionInfo action;

            action = new InShopModuleActionInfo("WebAdmin", "Webová administrace");
            action.ActionParameters.Add(new InShopModuleActionInfoParam("SubAction", "Popisuje subakci, tj. co se bude administrovat", string.Empty, false));
            actions.Add(action);

            action = new InShopModuleActionInfo("Login", "Přihlášení do webové administrace");
            action.ActionParameters.Add(new InShopModuleActionInfoParam("UserName", "Uživatelské jméno", string.Empty, false));
            action.ActionParameters.Add(new InShopModuleActionInfoParam("Password", "Heslo", string.Empty, false));
            actions.Add(action);
            return actions;
        }

        /// <summary>
        /// The login form of the web administration (login.ascx): when the shop's login protector lets the
        /// attempt through and the password is right, the visitor's session passes from the guest to the
        /// account; a refused attempt is recorded and the guest stays, with the error for the form. The action
        /// the login interrupted (the shop's NextAction, else the form's nextaction) then goes on: after a
        /// login, at its own address (a redirect), whose query its page reads and its forms post back to;
        /// else in this response, which shows its login form again with the error.
        /// </summary>
        private InShopModuleActionProcessorResult Login(InShopModuleParametersTable parameters)
        {
            IBaseShopManager shopManager = _Infrastructure.BaseShopManager;
            // A missing UserName or Password defaults to an empty string.
            string userName = (string)parameters.GetValue("UserName", typeof(string), string.Empty);
            string password = (string)parameters.GetValue("Password", typeof(string), string.Empty);
            string address = HttpContext.Current.Request.UserHostAddress;
            InShopNextAction next = shopManager.NextAction;
            if (next == null)
                next = new InShopNextAction((string)parameters.GetValue("nextaction", typeof(string), "WebAdmin"), parameters);
            // Uses the address that ProcessAction stored in the session. Otherwise it builds one
            // from the next action's name: "WebAdmin" gives "shop.aspx?action=WebAdmin".
            string nextAddress = (string)shopManager.LoadDataFromSession("WebAdmin.NextAddress") ?? "shop.aspx?action=" + HttpUtility.UrlEncode(next.NextActionName);

            Session session = null;
            // When the protector refuses, no login is tried and the current session stays as it
            // is.
            if (shopManager.LoginProtector.CanLogin(address, userName))
            {
                // Logging out first means a failed attempt cannot leave an earlier account signed
                // in: the catch block then signs in as Guest.
                _Core.LogOut();
                try
                {
                    session = _Core.Login(userName, password);
                    // Reached only when Login did not throw, so session.UserAccount is the account
                    // that just signed in.
                    shopManager.LoginProtector.WriteSuccessLogin(session.UserAccount, address);
                }
                catch (Exception ex)
                {
                    // Records the refused attempt with the protector and keeps the exception as
                    // the last error. It then falls back to a guest session. An exception from the
                    // guest login itself is not caught.
                    shopManager.LoginProtector.WriteFailedLogin(userName, password, address);
                    _Infrastructure.SetLastError(ex);
                    session = _Core.Login("Guest", "guest");
                }
                // Runs for both the signed-in and the guest session, so either one gets the
                // "Server" nest and updated session parameters.
                session.UserNest = _Core.GetNest("Server");
                shopManager.UpdateSessionParams(session);
            }
            else
                _Infrastructure.SetLastError(new Quaretix.InShop.Misc.Exceptions.EDisabledAccount());

            // Success is judged by the current account, not by the try block. A refused protector
            // check keeps the existing session, so an account that was already signed in is still
            // redirected.
            if (!IsAnonymousAccount())
            {
                InShopModuleActionProcessorResult redirect = new InShopModuleActionProcessorResult();
                redirect.Result = true;
                redirect.Redirected = true;
                redirect.RedirectUrl = nextAddress;
                return redirect;
            }
            return shopManager.ProcessAction(next.NextActionName, next.Parameters, true);
        }

        /// <summary>
        /// Maps a subaction, case-insensitively, to the main-bar control path, with MainPage.ascx
        /// as the default. An unknown subaction is run as a shop action with the same parameters.
        /// Redirect is set to true only when that action succeeds with a redirect, and then the
        /// returned string is the redirect URL, not a control path.
        /// </summary>
        private string getMainBarFile(string subaction, InShopModuleParametersTable parameters, out bool Redirect)
        {
            string mbf = "~/admin/pages/MainPage.ascx";
            Redirect = false;

            switch (subaction.ToLower())
            {
                case "enquirylist":
                    { mbf = "~/admin/pages/EnquiryList.ascx"; break; };
                case "enquirydetail":
                    { mbf = "~/admin/pages/EnquiryDetail.ascx"; break; };
                case "newslist":
                    { mbf = "~/admin/pages/NewsList.ascx"; break; };
                case "discussionlist":
                    { mbf = "~/admin/pages/DiscussionList.ascx"; break; };
                case "testeditor":
                    { mbf = "~/admin/pages/sample02.ascx"; break; };
                case "partnerslist":
                    { mbf = "~/admin/pages/PartnersList.ascx"; break; };
                default:
                    {
                        InShopModuleActionProcessorResult r = _Infrastructure.BaseShopManager.ProcessAction(subaction, parameters);
                        if (r.Result)
                        {
                            string nextsubaction = (string)parameters.GetValue("nextsubaction", typeof(string), string.Empty);
                            if (!string.IsNullOrEmpty(nextsubaction) && !string.Equals(nextsubaction, subaction, StringComparison.OrdinalIgnoreCase))
                            {
                                // Follows nextsubaction when it differs from the current
                                // subaction. For example, if a subaction "SaveNews" succeeds with
                                // nextsubaction "newslist", the result is NewsList.ascx. In the
                                // nested call the two names are equal, so it goes at most one
                                // level deep.
                                mbf = getMainBarFile(nextsubaction, parameters, out Redirect);
                                return mbf;
                            }

                            if (r.Redirected)
                            {
                                Redirect = true;
                                mbf = r.RedirectUrl;

                            }
                            else
                            {
                                // A successful action without a redirect supplies the main bar
                                // through its "mainbar" template entry. Without that entry, the
                                // result is an empty string.
                                if ((r.TemplatesPath != null) && (r.TemplatesPath.Contains("mainbar")))
                                {
                                    mbf = (string)r.TemplatesPath["mainbar"];
                                }
                                else
                                {
                                    mbf = string.Empty;
                                }
                            }

                        }
                        else
                        {
                            if ((r.TemplatesPath != null) && (r.TemplatesPath.Contains(GlobalConstants.TemplatePosition.MAINBAR.ToString().ToLower())))
                            {
                                mbf = (string)r.TemplatesPath["mainbar"];
                            }
                            else
                            {
                                // A failed action without a mainbar template falls back to the
                                // shop manager's LastMainTemplate.
                                mbf = _Infrastructure.BaseShopManager.LastMainTemplate;
                            }
                        }
                        break;
                    }
            }

            return mbf;
        }

        /// <summary>
        /// Process the action
        /// </summary>
        InShopModuleActionProcessorResult IInShopModuleActionProcessor.ProcessAction(string actionName, InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult retVal = new InShopModuleActionProcessorResult();
            // Reads the role of the current session's account. This needs Initialize and an
            // existing session, and runs even for the login action.
            int idRole = _Infrastructure.BusinessCore.UserSession.UserAccount.IDRole;
            bool redirect = false;
            // Login is checked before the role check, so guests can reach it.
            if (actionName.ToLower() == "login")
                return Login(parameters);
            if (actionName.ToLower() == "webadmin")
            {
                // Only a non-anonymous account with role ID 2 or 3 gets past this check to the
                // admin pages.
                if ((IsAnonymousAccount()) || ((idRole != 2) && (idRole != 3)))
                {
                    // Uzivatel je anonym - musime ho nechat prihlasit
                    retVal.Result = true;
                    retVal.PageIdentifier = "statistics";
                    retVal.TemplatesPath = new Hashtable();
                    retVal.TemplatesPath.Add(GlobalConstants.TemplatePosition.LAYOUT, "../admin/pages/Layout.ascx");
                    retVal.TemplatesPath.Add(GlobalConstants.TemplatePosition.MAINBAR, "../admin/pages/login.ascx");
                    retVal.TemplatesPath.Add(GlobalConstants.TemplatePosition.HEADER, "../admin/pages/Header.ascx");
                    retVal.TemplatesPath.Add(GlobalConstants.TemplatePosition.LEFTBAR, "../admin/pages/LeftBar.ascx");
                    // Records WebAdmin with the current parameters as the action to resume after
                    // the login form.
                    retVal.NextAction = new InShopNextAction();
                    retVal.NextAction.NextActionName = "WebAdmin";
                    retVal.NextAction.Parameters = parameters;
                    // the page's own address, where a login goes on (a refused login shows the page again and keeps it)
                    if (!string.Equals(_Infrastructure.BaseShopManager.CurrectAction, "login", StringComparison.OrdinalIgnoreCase))
                        _Infrastructure.BaseShopManager.SaveDataToSession("WebAdmin.NextAddress", HttpContext.Current.Request.RawUrl);
                    return retVal;
                }
                string MainBarFile = string.Empty;
                // co dal ? V parametrech musi byt urcena subsekvence akce, jinak se jedna o uvodni stranku
                if ((!parameters.IsAnyDefined("subaction", string.Empty)) ||
                    (parameters.GetValue("subaction", typeof(System.String), string.Empty).ToString().ToLower() == "mainpage"))
                {
                    // With no subaction, or the subaction "mainpage" in any case, the main page is
                    // shown without calling getMainBarFile.
                    MainBarFile = "~/admin/pages/MainPage.ascx";
                }
                else
                {
                    string subaction = parameters.GetValue("SubAction", typeof(System.String), string.Empty).ToString();
                    // getMainBarFile sets redirect when the subaction's own action asked for a
                    // redirect.
                    MainBarFile = getMainBarFile(subaction, parameters, out redirect);
                }

                if (redirect)
                {
                    // A redirecting result carries no templates, only the URL returned by
                    // getMainBarFile.
                    retVal.Redirected = true;
                    retVal.RedirectUrl = MainBarFile;
                }
                else
                {
                    retVal.PageIdentifier = "staticpage";
                    retVal.TemplatesPath = new Hashtable();

                    // The admin pages always use the same layout, header, left bar and footer, and
                    // only the main bar varies.
                    retVal.TemplatesPath.Add("layout", "~/admin/pages/Layout.ascx");
                    retVal.TemplatesPath.Add("header", "~/admin/pages/Header.ascx");
                    retVal.TemplatesPath.Add("leftbar", "~/admin/pages/LeftBar.ascx");
                    retVal.TemplatesPath.Add("mainbar", MainBarFile);
                    retVal.TemplatesPath.Add("footer", "~/admin/pages/Footer.ascx");
                }

                retVal.Result = true;
            }
            else
            {
                // Any action name other than Login and WebAdmin fails, with "error" as the main
                // bar.
                retVal.PageIdentifier = "staticpage";
                retVal.TemplatesPath = new Hashtable();
                retVal.TemplatesPath.Add("mainbar", "error");
                retVal.Result = false;
            }
            return retVal;
        }
        #endregion

        #region IInShopModuleTagProcessor members
        /// <summary>
        /// RegisterTagProcessor method 
        /// </summary>
        public bool RegisterTagProcessor()
        {
            return true;
        }

        /// <summary>
        /// ProcessTag method 
        /// </summary>
        public object ProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            object retVal = null;
            // Only DrawDataGridView is handled, case-insensitively; any other tag name returns
            // null.
            switch (tagName.ToLower())
            {
                case "drawdatagridview":
                    retVal = GetDataGridView(string.Empty, parameters);
                    break;
            }
            return retVal;
        }

        public object ProcessTag(string ParentIdentity, string tagName, InShopModuleParametersTable parameters)
        {
            object retVal = null;
            switch (tagName.ToLower())
            {
                case "drawdatagridview":
                    retVal = GetDataGridView(ParentIdentity, parameters);
                    break;
            }
            return retVal;
        }


        public object GetDataGridView(string ParentIdentity, InShopModuleParametersTable parameters)
        {
            
            // Returns a boxed false for any input, so the DrawDataGridView tag always yields
            // false.
            return false;  
        }

        /// <summary>
        /// Renders the control into an Html32TextWriter over a StringWriter and returns the
        /// collected markup, apart from the page's own output.
        /// </summary>
        public static string RenderControlToString(System.Web.UI.Control c)
        {
            StringWriter myStringWriter = new StringWriter();            
            HtmlTextWriter myHtmlTextWriter = new Html32TextWriter(myStringWriter);                        
            c.RenderControl(myHtmlTextWriter);
            return myStringWriter.ToString();
        }
        
        /// <summary>
        /// Gets list of supported tags
        /// </summary>
		public List<InShopModuleTagInfo> GetSupportedTags()
		{
			List<InShopModuleTagInfo> retVal = new List<InShopModuleTagInfo>();

            InShopModuleTagInfo tag1 = new InShopModuleTagInfo("DrawDataGridView", "Vrátí data grid view", InShopModuleTagType.Process, InShopModulePrecompilableType.Processable);
            tag1.TagParameters.Add(new InShopModuleTagInfoParam("CollectionName", "Název kolekce", string.Empty, true));
            retVal.Add(tag1);

            // DrawDataGridViewForEnquiry is advertised here, but ProcessTag returns null for it.
            InShopModuleTagInfo tag2 = new InShopModuleTagInfo("DrawDataGridViewForEnquiry", "Vrátí data grid view pro ankety",  InShopModuleTagType.Process, InShopModulePrecompilableType.Processable);
            retVal.Add(tag2);
			return retVal;
		}
        
        #endregion
        
        /// <summary>
        /// Gets module name
        /// </summary>
		public string GetModuleName()
		{
			return "WebAdmin";
		}
        /// <summary>
        /// Gets module description
        /// </summary>
		public string GetModuleDescription()
		{
			return "WebAdmin - administrace z webu";
		}
        /// <summary>
        /// Gets author of the module
        /// </summary>
		public string GetAuthor()
		{
			return "Jan Novák";
		}
        /// <summary>
        /// Gets company of author of the module
        /// </summary>
		public string GetCompany()
		{
			return "Quaretix a. s.";
		}
        /// <summary>
        /// Gets copyright of the module
        /// </summary>
		public string GetCopyright()
		{
			return "© Quaretix a. s.";
		}
        /// <summary>
        /// Gets major version of the module
        /// </summary>
		public int GetMajorVersion()
		{
			return 1;
		}
        /// <summary>
        /// Gets minor version of the module
        /// </summary>
		public int GetMinorVersion()
		{
			return 1;
		}
        /// <summary>
        /// Gets activation key of the module
        /// </summary>
		public string GetActivationKey()
		{
            return "1234567890";
		}

		/// <summary>
		/// Register action processor for the module
		/// </summary>
		public bool RegisterActionProcessor()
		{
            return true;
		}
        
        /// <summary>
        /// Interface to called after the module loading
        /// </summary>
		public bool Initialize(InShopModuleInfrastructure infrastructure)
		{
			// Every member that uses _Infrastructure or _Core needs this call first, because both
			// fields start as null.
			this._Infrastructure = infrastructure;
            this._Core = this._Infrastructure.BusinessCore;
			return true;
		}
        #region IInShopModuleTagProcessor Members

        /// <summary>
        /// Register tag processor for the module
        /// </summary>
        bool IInShopModuleTagProcessor.RegisterTagProcessor()
        {
            return true;
        }

        /// <summary>
        /// Both GetCollection overloads return null for every tag.
        /// </summary>
        IInShopCollection IInShopModuleTagProcessor.GetCollection(string tagName, InShopModuleParametersTable parameters)
        {
            return null;
        }

        IInShopCollection IInShopModuleTagProcessor.GetCollection(string tagName, string Identity, InShopModuleParametersTable parameters)
        {
            return null;
        }

        #endregion
        /// <summary>
        /// The business core taken from the infrastructure in Initialize. Login and LogOut in Login
        /// go through it.
        /// </summary>
        private BusinessCore _Core = null;
        #region private properties

		private InShopModuleInfrastructure _Infrastructure = null;

        /// <summary>
        /// Static, so these writers are shared by every instance of the module.
        /// </summary>
        private static StringBuilder myStringBuilder = new StringBuilder();
        private static StringWriter myStringWriter = new StringWriter(myStringBuilder);
        private static HtmlTextWriter myHtmlTextWriter = new HtmlTextWriter(myStringWriter);

        #endregion

    }
}
