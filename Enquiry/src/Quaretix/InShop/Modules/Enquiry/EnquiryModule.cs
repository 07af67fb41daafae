/*
 * Runs a site poll module: it declares its actions and template tags, picks the poll to show,
 * serves its properties to templates, and counts votes behind captcha, IP and cookie checks. A
 * vote goes from ProcessAction through getCaptchaParameters to AnswerIncrement, which writes the
 * chosen count column and leaves its outcome in the page cache. LoadEnquiry must run before
 * GetEnquiry without a parent identity, because it stores the chosen poll and its settings under
 * ENQUIRY_PAGECACHE and ENQUIRYSETTINGS_PAGECACHE. Version 2 captchas depend on getCaptcha2Html
 * having stored each encrypted challenge in a session list, which getCaptchaParameters and
 * validateCaptchaCode later check and use up. Database calls go through _Core, which only
 * Initialize assigns.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Cache;

namespace Quaretix.InShop.Modules.Enquiry
{
    /// <summary>
    /// Modul produktu
    /// </summary>
    public class EnquiryModule : IInShopModule, IInShopModuleActionProcessor, IInShopModuleTagProcessor
    {
        /// <summary>
        /// Page cache key for the Enquiry chosen by LoadEnquiry; GetEnquiry reads it back when no
        /// parent identity is given. A null is stored too when no poll is available.
        /// </summary>
        public const string ENQUIRY_PAGECACHE = "currentenquiry";
        /// <summary>
        /// Page cache key for the Hashtable of display settings (mode, showresults,
        /// answerselecttype, SumVoice, VotedDisabled) that LoadEnquiry builds and GetEnquiry reads.
        /// </summary>
        public const string ENQUIRYSETTINGS_PAGECACHE = "currentenquirysettings";

        #region fields
        /// <summary>
        /// Business core used for direct database calls, for the Enquiry loads in AnswerIncrement
        /// and RuleOfProportion(int), and for the domain in the captcha image URLs. Only Initialize
        /// assigns it.
        /// </summary>
        private BusinessCore _Core = null;
        /// <summary>
        /// Shared services: BusinessCore for sessions and accounts, BaseShopManager for the page
        /// cache, configuration values, text lookups and collections.
        /// </summary>
        private InShopModuleInfrastructure _Infrastructure = null;
        #endregion

        #region constructors

        /// <summary>
        /// Leaves both fields null, so Initialize has to be called before any member that uses
        /// them.
        /// </summary>
        public EnquiryModule()
        {
        }

        /// <summary>
        /// Builds the infrastructure from the given services but leaves _Core unset; members that
        /// go through _Core still depend on Initialize.
        /// </summary>
        public EnquiryModule(DBEngine dbEngine, LogObject logObject, CacheManager cacheManager, BusinessCore businessCore)
        {
            _Infrastructure = new InShopModuleInfrastructure(dbEngine, logObject, cacheManager, businessCore, null, null);
        }
        #endregion

        /// <summary>
        /// Compares the account ID of the current session with the ID of the shop's anonymous
        /// account, so an equal ID means the visitor is not logged in.
        /// </summary>
        private bool IsAnonymousAccount()
        {
            // Prihlasen je anonymni ucet
            return (_Infrastructure.BusinessCore.GetAnonymousAccount().IDAccount == _Infrastructure.BusinessCore.UserSession.IDAccount);
        }

        #region IInShopModuleActionProcessor Members

        /// <summary>
        /// An empty list, so the module declares no page identifiers of its own.
        /// </summary>
        List<InshopModulePageIdentifierInfo> IInShopModuleActionProcessor.GetSupportedPageIdentifiers()
        {
            return new List<InshopModulePageIdentifierInfo>();
        }

        /// <summary>
        /// Describes the actions that ProcessAction handles; ProcessAction matches these names
        /// after lower-casing them, so their case here does not affect dispatch.
        /// </summary>
        List<InShopModuleActionInfo> IInShopModuleActionProcessor.GetSupportedActions()
        {
            List<InShopModuleActionInfo> result = new List<InShopModuleActionInfo>();
            
            InShopModuleActionInfo actionInfo = new InShopModuleActionInfo("EnquiryVote", "Hlasování v anketě");
            result.Add(actionInfo);
            actionInfo.ActionParameters.Add(new InShopModuleActionInfoParam("answer", "Číslo odpovědi", "", false));
            actionInfo.ActionParameters.Add(new InShopModuleActionInfoParam("captchacode", "Opsaný kód captchy", "", false));
            result.Add(actionInfo);

            actionInfo = new InShopModuleActionInfo("EnquiryAdministration", "Administrace ankety pro vynulování / odebrání");
            result.Add(actionInfo);

            actionInfo = new InShopModuleActionInfo("ResetCount", "Vynuluje anketu");
            actionInfo.ActionParameters.Add(new InShopModuleActionInfoParam("ide", "Číslo ankety", "", false));
            result.Add(actionInfo);


            InShopModuleActionInfo actionInfo3 = new InShopModuleActionInfo("ValidateCaptcha", "Validuje captchu");
            result.Add(actionInfo3);

            return result;


        }


        /// <summary>
        /// Loads a poll by its external ID. Only EdbItmNotExists is caught and turned into a null
        /// result; any other exception from the Enquiry constructor reaches the caller.
        /// </summary>
        public Enquiry GetEnquiry(string ExternalID)
        {
            Enquiry enquiry = null;
            try
            {
                enquiry = new Enquiry(_Infrastructure.BusinessCore, ExternalID, 1, true);
            }
            catch (Misc.Exceptions.EdbItmNotExists)
            {
                // Anketa není k dispozici
            }
            return enquiry;
        }

        /// <summary>
        /// Dispatches on the lower-cased action name; an unknown name returns the freshly created
        /// default result. The role ID is read before the switch, so the session must have a user
        /// account even for the vote and captcha actions.
        /// </summary>
        InShopModuleActionProcessorResult IInShopModuleActionProcessor.ProcessAction(string actionName, InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult actionResult = new InShopModuleActionProcessorResult();
            int roleID = _Infrastructure.BusinessCore.UserSession.UserAccount.IDRole;
            switch (actionName.ToLower())
            {
                case "enquiryvote":
                    // hlasování v anketě 
                    String captchacode;
                    // A missing or unparsable answer defaults to 0 and skips the vote. Only 1 to
                    // 10 pass, matching the ten count columns AnswerIncrement can update; for
                    // example, answer=11 leaves the counts untouched and just redisplays the page.
                    int answer = (int)parameters.GetValue("answer", typeof(int), 0);
                    if ((answer > 0) && (answer < 11))
                    {
                        // ziskani vstupnich parametru
                        captchacode = (string)parameters.GetValue("captchacode", typeof(string), string.Empty);
                        // With no captchaprefix parameter, this prefix makes getCaptchaParameters
                        // use "enquiry_" names: form fields enquiry_captchacode and
                        // enquiry_challenge, and session keys enquiry_challenge and
                        // enquiry_CAPTCHA.
                        parameters.Add("prefix", "enquiry");

                        CaptchaParameters captchaParameters = getCaptchaParameters(parameters);
                        // Replaces the code getCaptchaParameters found under the prefixed field
                        // with the plain "captchacode" value read above, so the vote form must
                        // post the code under that name.
                        captchaParameters.enteredCode = captchacode;
                        // zavolani metody
                        int IDEnquiry = (int)parameters.GetValue("enquiryid", typeof(int), 0);
                        // The returned flag is ignored; the result the page later displays comes
                        // from the page cache values AnswerIncrement writes.
                        AnswerIncrement(answer, captchaParameters, IDEnquiry);
                    }
                    // Voting, whether counted or not, keeps the visitor on the page they came
                    // from, where the message property of GetEnquiry reports the outcome.
                    actionResult.PageIdentifier = _Infrastructure.BaseShopManager.ActualPageIdentifier;
                    break;
                // Anonymous visitors and accounts whose role ID is neither 2 nor 3 are sent to the
                // login request page, with EnquiryAdministration as the next action and the
                // original parameters carried along.
                case "enquiryadministration":
                    // provede zobrazení stránky pro administraci, případně vyvolá přihlášení
                    if (IsAnonymousAccount() || (roleID != 2 && roleID != 3))
                    {
                        // prihlaseni
                        actionResult = new InShopModuleActionProcessorResult();
                        actionResult.Result = true;
                        actionResult.PageIdentifier = "login_request";
                        actionResult.NextAction = new InShopNextAction();
                        actionResult.NextAction.NextActionName = "EnquiryAdministration";
                        actionResult.NextAction.Parameters = parameters;
                        // The early return skips the shared return at the end of the method; the
                        // result built here is the one that goes back to the caller.
                        return actionResult;
                    }
                    else
                    {
                        // zobrazeni stranky
                        actionResult.PageIdentifier = "staticpage";
                        // Shows the administration template in the "mainbar" slot of the static
                        // page.
                        actionResult.TemplatesPath = new Hashtable();
                        actionResult.TemplatesPath.Add("mainbar", "EnquiryAdministration");
                        actionResult.Result = true;
                    }
                    break;
                // Gated like the administration action; when login is required, the next action
                // after it is also EnquiryAdministration, with the same parameters.
                case "resetcount":
                    // provede odebrání / vynulování, případně vyvolá přihlášení
                    if (IsAnonymousAccount() || (roleID != 2 && roleID != 3))
                    {
                        // prihlaseni
                        actionResult = new InShopModuleActionProcessorResult();
                        actionResult.Result = true;
                        actionResult.PageIdentifier = "login_request";
                        actionResult.NextAction = new InShopNextAction();
                        actionResult.NextAction.NextActionName = "EnquiryAdministration";
                        actionResult.NextAction.Parameters = parameters;
                        return actionResult;
                    }
                    else
                    {
                        // zjisteni vstupnich parametru
                        int ide = (int)parameters.GetValue("ide", typeof(int), 0);
                        // skutecny vynulovani
                        SqlParameter[] myParams = new SqlParameter[1] {
							new SqlParameter("@intIDEnquiry", ide)
							};
                        // A missing "ide" parameter is passed as 0. The stored procedure does the
                        // reset; the page then shows the administration template again, as in the
                        // administration action.
                        _Core.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "sp_update_ENQ_ResetCount", myParams);
                        // zobrazeni stranky
                        actionResult.PageIdentifier = "staticpage";
                        actionResult.TemplatesPath = new Hashtable();
                        actionResult.TemplatesPath.Add("mainbar", "EnquiryAdministration");
                        actionResult.Result = true;
                    }
                    break;
                case "validatecaptcha":
                    // The captcha check result replaces the default result object entirely; no
                    // page identifier is set for this action.
                    actionResult = validateCaptcha(parameters);
                    break;
            }
            return actionResult;
        }
        #endregion

        #region private methods

        /// <summary>
        /// <para> Metoda otestuje pro dane ip adresu, jestli v poslednich 10 pozadavcich na akci nebylo hlasovano, v pripade, ze ne a je to pozadovano, pak nahraje novy radek</para>
        /// <para> Dodano 5935</para>
        /// </summary>
        /// <returns>True pokud IP adresa v poslednich 10 pozadavcich nehlasovala</returns>
        private bool GetIPAddressByDate(int intIDEnquiry, string IPAddress, bool CreateNew)
        {
            // An empty address is replaced by the literal text "NULL" before it is sent to both
            // stored procedures, so all blank addresses are checked and recorded under that one
            // value.
            bool returnValue = false;
            SqlParameter[] myParams = new SqlParameter[2];
            if (IPAddress == string.Empty)
            {
                IPAddress = "NULL";
            }
            myParams[0] = new SqlParameter("@intIDEnquiry", intIDEnquiry);
            myParams[1] = new SqlParameter("@strIPAddress", IPAddress);
            object command = _Core.DBEngineMod.ExecuteScalar(CommandType.StoredProcedure, "sp_read_ENQ_EnquiryVoted_TESTALL", myParams);
            // Only a scalar of exactly 1 means the address may vote; a null scalar converts to 0
            // and so counts as already voted. Database exceptions are not caught here; both
            // callers catch them.
            returnValue = (Convert.ToInt32(command) == 1);
            // The vote row is written only on a pass and only when the caller asks for it: CanVote
            // reads without writing, AnswerIncrement writes, with the server's local time.
            if (returnValue && CreateNew)
            {
                myParams = new SqlParameter[3];
                myParams[0] = new SqlParameter("@intIDEnquiry", intIDEnquiry);
                myParams[1] = new SqlParameter("@strIPAddress", IPAddress);
                myParams[2] = new SqlParameter("@datLastVoted", System.DateTime.Now);
                _Core.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "sp_create_ENQ_EnquiryVoted", myParams);

            }
            return returnValue;
        }

        /// <summary>
        /// Copies the fields from CaptchaParameters.toTable into ResultData for the caller, then
        /// sets Result from validateCaptchaCode; a successful check removes the challenge from the
        /// session list, so the same challenge cannot pass a second time.
        /// </summary>
        public static InShopModuleActionProcessorResult validateCaptcha(InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult result = new InShopModuleActionProcessorResult();
            CaptchaParameters captchaParameters = getCaptchaParameters(parameters);

            Hashtable parameterHash = captchaParameters.toTable();
            foreach (object key in parameterHash.Keys)
            {
                result.ResultData.Add(key, parameterHash[key]);
            }
            result.Result = validateCaptchaCode(captchaParameters);
            return result;
        }

        /// <summary>
        /// Working state for one captcha check, filled by getCaptchaParameters and consumed by
        /// validateCaptchaCode. issuedChallenges is the list read from the session, and removing
        /// from it is how a solved challenge is used up.
        /// </summary>
        internal class CaptchaParameters
        {
            public string challenge;
            public string enteredCode;
            public string sessionCode;
            public string validCode;
            public string prefix;
            public ArrayList issuedChallenges;

            /// <summary>
            /// Holds the five string fields; the issued challenge list is not included.
            /// </summary>
            public Hashtable toTable()
            {
                Hashtable result = new Hashtable();
                result.Add("challenge", challenge);
                result.Add("enteredCode", enteredCode);
                result.Add("sessionCode", sessionCode);
                result.Add("validCode", validCode);
                result.Add("prefix", prefix);
                return result;
            }
        }

        /// <summary>
        /// Resolves the names of the form fields and session keys from a prefix. Example: prefix
        /// "enquiry" gives field enquiry_captchacode (falling back to captchacode), field
        /// enquiry_challenge and session keys enquiry_challenge and enquiry_CAPTCHA; an empty
        /// prefix gives captchacode, challenge and CAPTCHA.
        /// </summary>
        private static CaptchaParameters getCaptchaParameters(InShopModuleParametersTable parameters)
        {
            CaptchaParameters result = new CaptchaParameters();
            // revize 69031: prednost má atribut captchaprefix
            result.prefix = (string)parameters.GetValue("captchaprefix", typeof(string), string.Empty);
            // pokud nebyl captchaprefix nastaven, pak bereme prefix z atributu prefix
            if (string.IsNullOrEmpty(result.prefix)) result.prefix = (string)parameters.GetValue("prefix", typeof(string), string.Empty);
            // The underscore is added only to a non-empty prefix, so an empty prefix yields
            // unprefixed names rather than names starting with "_".
            string captchaProtectionPrefix = result.prefix;
            if (!string.IsNullOrEmpty(captchaProtectionPrefix)) captchaProtectionPrefix += "_";

            // ziskani kodu zobrazene captchy z formulare
            string captchaCodeName = captchaProtectionPrefix + "captchacode";
            // A captchaCodeName parameter overrides the computed field name; an empty override
            // falls back to the computed one on the next line.
            captchaCodeName = (string)parameters.GetValue("captchaCodeName", typeof(string), captchaCodeName);
            if (string.IsNullOrEmpty(captchaCodeName)) captchaCodeName = captchaProtectionPrefix + "captchacode";
            result.enteredCode = (string)parameters.GetValue(captchaCodeName, typeof(string), string.Empty);
            // The unprefixed "captchacode" fallback applies only when a prefix exists, since
            // without one the field name was already "captchacode".
            if (string.IsNullOrEmpty(result.enteredCode) && !string.IsNullOrEmpty(captchaProtectionPrefix)) result.enteredCode = (string)parameters.GetValue("captchacode", typeof(string), string.Empty);

            // Overeni captcha kodu
            string challenge = (string)parameters.GetValue(captchaProtectionPrefix + "challenge", typeof(string), string.Empty);
            result.challenge = challenge;
            // A non-empty challenge means a version 2 captcha: the expected code is recovered by
            // decrypting the hidden field, if this session was given that challenge and has not
            // solved it yet. Otherwise the version 1 code is read from the session.
            if (!string.IsNullOrEmpty(result.challenge))
            {
                // Captcha2 - overeni
                EVBENIAAntiBot myAntiBot = new EVBENIAAntiBot();
                // The session list is stored under the same name as the hidden challenge field,
                // which is what getCaptcha2Html adds to. It needs a current HttpContext with
                // session state.
                result.issuedChallenges = System.Web.HttpContext.Current.Session[captchaProtectionPrefix + "challenge"] as ArrayList;
                // validCode stays null when this session was never given the challenge or has
                // already solved it. Because validateCaptchaCode only compares a non-empty entered
                // code, a null validCode makes that check fail.
                if (result.issuedChallenges != null && result.issuedChallenges.Contains(challenge)) result.validCode = myAntiBot.Decrypt(challenge);
            }
            else
            {
                // Captcha1 - overeni nazpet
                result.sessionCode = Convert.ToString(System.Web.HttpContext.Current.Session[captchaProtectionPrefix + "CAPTCHA"]);
            }
            return result;
        }

        /// <summary>
        /// An empty entered code always fails. The comparison is ordinal and case-sensitive,
        /// against the decrypted challenge when one was posted, otherwise against the session code.
        /// A solved challenge is taken from the session, so it passes once.
        /// </summary>
        private static bool validateCaptchaCode(CaptchaParameters parameters)
        {
            // Starts as false, so an empty entered code or a failed comparison both return false.
            bool returnvalue = false;
            if (!string.IsNullOrEmpty(parameters.enteredCode))
            {
                if (!string.IsNullOrEmpty(parameters.challenge))
                {
                    returnvalue = (parameters.validCode == parameters.enteredCode);
                    // validCode is set only when issuedChallenges was found and contained the
                    // challenge, so a match here means the list is not null when Remove is called.
                    if (returnvalue) parameters.issuedChallenges.Remove(parameters.challenge);
                }
                else returnvalue = (parameters.enteredCode == parameters.sessionCode);
            }
            return returnvalue;
        }

        /// <summary>
        /// Read-only cookie test used by CanVote. Browsers do not send a cookie's expiry, so a
        /// request cookie's Expires is DateTime.MinValue; a present EnquiryNextVote cookie naming
        /// this poll therefore fails the date test and blocks voting, while one naming another poll
        /// is dropped and allows it.
        /// </summary>
        private bool CanVoteByCookies(int IDEnquiry)
        {
            System.Web.HttpCookieCollection writecookies = System.Web.HttpContext.Current.Response.Cookies;
            System.Web.HttpCookieCollection readcookies = System.Web.HttpContext.Current.Request.Cookies;
            System.Web.HttpCookie cookie = new System.Web.HttpCookie("EnquiryNextVote", Convert.ToString(IDEnquiry));
            object IDCookie = string.Empty;
            object daycookie = string.Empty;
            try
            {
                System.Web.HttpCookie testCookie = readcookies.Get("EnquiryNextVote");
                if (testCookie != null)
                {
                    daycookie = (Convert.ToDateTime(testCookie.Expires));
                    // The cookie value holds the ID of the last poll voted on, so only a cookie
                    // for this same poll is taken into account.
                    if (readcookies.Get("EnquiryNextVote").Value != Convert.ToString(IDEnquiry))
                    {
                        // Removing the cookie from the request collection affects only this
                        // request's view of the cookies; nothing is sent to the browser.
                        readcookies.Remove("EnquiryNextVote");
                        daycookie = string.Empty;
                    }
                }
            }
            catch
            {
                // Any failure while reading the cookie counts as having no cookie, which allows
                // voting.
                daycookie = string.Empty;
            }
            return (Convert.ToString(daycookie) == string.Empty || Convert.ToDateTime(daycookie) > System.DateTime.Now);
        }

        /// <summary>
        /// Decides, without writing anything, whether the visitor may still vote; the voted,
        /// votenabled and message properties in GetEnquiry use it.
        /// </summary>
        private bool CanVote(int IDEnquiry)
        {
            // Config value CheckUnique defaults to "all". "cookies" marks the cookie test as
            // already passed, so only the IP test runs; "ipaddress" marks the IP test as passed,
            // so only the cookie test runs; "all" and any other value run both.
            string CheckUnique = (string)_Infrastructure.BaseShopManager.GetConfigValue("enquiryconfig", "CheckUnique", System.Type.GetType("System.String"), "all");
            bool blnCookiesDone = false;
            bool blnHostAddressDone = false;
            switch (CheckUnique)
            {
                case "all":
                    break;
                case "cookies":
                    blnCookiesDone = true;
                    blnHostAddressDone = false;
                    break;
                case "ipaddress":
                    blnCookiesDone = false;
                    blnHostAddressDone = true;
                    break;
            }


            string userIPAddress = System.Web.HttpContext.Current.Request.UserHostAddress;
            if (!blnHostAddressDone)
            {
                // Ponechat podchyceni vyjimky
                try
                {
                    // CreateNew is false, so this only asks the stored procedure and records no
                    // vote row.
                    bool returnValue = GetIPAddressByDate(Convert.ToInt32(IDEnquiry), userIPAddress, false);
                    if (returnValue)
                    {
                        // IP adresa muze hlasovat
                        blnHostAddressDone = true;
                    }
                    else
                    {
                        // IP adresa uz hlasovala
                        blnHostAddressDone = false;
                    }
                }
                catch
                {
                    // doslo k chybe, kontrola IP adresy se neuplatni
                    blnHostAddressDone = true;
                }
            }
            if (!blnCookiesDone)
            {
                blnCookiesDone = CanVoteByCookies(IDEnquiry);
            }
            // Both tests must pass. Example: in "all" mode, an IP that already voted makes the
            // result false even when the cookie allows it.
            return (blnCookiesDone && blnHostAddressDone);
        }

        /// <summary>
        /// Counts a vote if the poll is current and the checks pass. It returns the cookie flag,
        /// not whether a count was written; the real outcome is left in the page cache under
        /// "enquiryresult" and "enquiryresultmessage" for the message property.
        /// </summary>
        internal bool AnswerIncrement(int SelectedAnswer, CaptchaParameters captchaParameters, int idenquiry)
        {
            InShopModuleActionProcessorResult result = new InShopModuleActionProcessorResult();

            Enquiry enquiry = null;
            // Same CheckUnique mapping as CanVote: a flag set to true here means that test is
            // skipped and treated as passed.
            string CheckUnique = (string)_Infrastructure.BaseShopManager.GetConfigValue("enquiryconfig", "CheckUnique", System.Type.GetType("System.String"), "all");
            bool blnCookiesDone = false;
            bool blnHostAddressDone = false;
            switch (CheckUnique)
            {
                case "all":
                    break;
                case "cookies":
                    blnCookiesDone = true;
                    blnHostAddressDone = false;
                    break;
                case "ipaddress":
                    blnCookiesDone = false;
                    blnHostAddressDone = true;
                    break;
            }

            try
            {
                // The poll must exist and be ACTUAL; otherwise the method returns false before
                // writing anything to the page cache.
                enquiry = new Enquiry(_Core, idenquiry);
                if (enquiry.Enabled != Enquiry.EnumEnquiryAvailability.ACTUAL) enquiry = null;
            }
            catch
            {
                // anketa neexistuje
            }
            // anketa neexistuje nebo neni aktualní, nelze nic updatovat
            if (enquiry == null)
            {
                return false;
            }
            else
            {
                // ulozeni zavolané odpovědi do cache, aby se po zobrazen templatu bylo mzoné MSG zobrazit 
                _Infrastructure.BaseShopManager.UpdatePageCache("answerenquiryid", idenquiry);

                bool IsAllOk = true;

                // The captcha is checked only when the poll's "Captcha" value is true; otherwise
                // it counts as passed.
                bool isCaptchaAvailable = Convert.ToBoolean(enquiry.GetValue("Captcha"));

                #region vratit kontolu captchy
                bool captchaOk = false;
                if (!isCaptchaAvailable)
                {
                    captchaOk = true;
                }
                else
                {
                    if (!validateCaptchaCode(captchaParameters))
                    {
                        // The stored key is later resolved by GetTextValue in GetEnquiry's message
                        // property, which shows that text in place of the generic unsuccessful
                        // message.
                        _Infrastructure.BaseShopManager.UpdatePageCache("enquiryresultmessage", "EInvalidCaptcha");
                        captchaOk = false;
                    }
                    else captchaOk = true;
                }
                IsAllOk = captchaOk;
                // A failed captcha skips both the IP and cookie tests, which leaves their flags as
                // set by the mode switch.
                if (IsAllOk && !blnHostAddressDone)
                {
                    string userIPAddress = null;
                    userIPAddress = System.Web.HttpContext.Current.Request.UserHostAddress;
                    // Ponechat podchyceni vyjimky
                    try
                    {
                        // CreateNew is true, so a passing address is recorded right away, before
                        // the cookie test runs; the row exists even when the cookie test then
                        // rejects the vote.
                        bool returnValue = GetIPAddressByDate(enquiry.IDEnquiry, userIPAddress, true);
                        if (returnValue)
                        {
                            // IP adresa muze hlasovat
                            blnHostAddressDone = true;
                        }
                        else
                        {
                            // IP adresa uz hlasovala
                            blnHostAddressDone = false;
                        }
                    }
                    catch
                    {
                        // doslo k chybe, kontrola IP adresy se neuplatni
                        blnHostAddressDone = true;
                    }
                    IsAllOk = blnHostAddressDone;
                }
                if (IsAllOk && !blnCookiesDone)
                {
                    System.Web.HttpCookieCollection writecookies = System.Web.HttpContext.Current.Response.Cookies;
                    System.Web.HttpCookieCollection readcookies = System.Web.HttpContext.Current.Request.Cookies;
                    System.Web.HttpCookie cookie = new System.Web.HttpCookie("EnquiryNextVote", Convert.ToString(enquiry.IDEnquiry));
                    object IDCookie = string.Empty;
                    object daycookie = string.Empty;
                    try
                    {
                        // When the cookie is missing, Get returns null and reading Expires throws;
                        // the catch below then treats it as no cookie, which allows the vote.
                        daycookie = (Convert.ToDateTime(readcookies.Get("EnquiryNextVote").Expires));
                        if (daycookie != null)
                        {
                            if (readcookies.Get("EnquiryNextVote").Value != Convert.ToString(enquiry.IDEnquiry))
                            {
                                readcookies.Remove("EnquiryNextVote");
                                daycookie = string.Empty;
                            }
                        }
                    }
                    catch
                    {
                        daycookie = string.Empty;
                    }
                    // Same test as CanVoteByCookies. On a pass, the cookie is written with this
                    // poll's ID and an expiry Period days ahead.
                    if (Convert.ToString(daycookie) == string.Empty || Convert.ToDateTime(daycookie) > System.DateTime.Now)
                    {
                        blnCookiesDone = true;
                        cookie.Value = Convert.ToString(enquiry.IDEnquiry);
                        // A negative Period becomes 10 days on the loaded object. Example: Period
                        // 7 sets the cookie to expire seven days from now.
                        if (enquiry.Period < 0) enquiry.Period = 10;
                        cookie.Expires = System.DateTime.Now.AddDays(Convert.ToDouble(enquiry.Period));
                        writecookies.Add(cookie);
                    }
                    else
                    {
                        blnCookiesDone = false;
                    }
                }
                #endregion

                // hlasuje se, pokud IP adresa prosla kontrolou a zaroven prosly cookies nebo captcha
                if ((blnCookiesDone && blnHostAddressDone) || (!blnCookiesDone && blnHostAddressDone && captchaOk))
                {
                    // hlasuji
                    try
                    {
                        // A count is written when the IP test passed and either the cookie test or
                        // the captcha passed. Example: in "ipaddress" mode with a correct captcha,
                        // a vote still counts when the cookie test fails, while a failed captcha
                        // never counts.
                        switch (SelectedAnswer)
                        {
                            case 1:
                                // Each branch writes the loaded value plus one, and a negative
                                // value (such as int.MinValue) restarts at 1. Example: Count1 = 41
                                // writes 42 to intCount1.
                                int Count1 = enquiry.Count1 < 0 ? 1 : enquiry.Count1 + 1;
                                _Core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "UPDATE ENQ_Enquiry SET intCount1=@intCount WHERE intIDEnquiry=@intIDEnquiry", new SqlParameter[] { new SqlParameter("@intCount", Count1), new SqlParameter("@intIDEnquiry", enquiry.IDEnquiry) });
                                break;
                            case 2:
                                int Count2 = enquiry.Count2 < 0 ? 1 : enquiry.Count2 + 1;
                                _Core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "UPDATE ENQ_Enquiry SET intCount2=@intCount WHERE intIDEnquiry=@intIDEnquiry", new SqlParameter[] { new SqlParameter("@intCount", Count2), new SqlParameter("@intIDEnquiry", enquiry.IDEnquiry) });
                                break;
                            case 3:
                                int Count3 = enquiry.Count3 < 0 ? 1 : enquiry.Count3 + 1;
                                _Core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "UPDATE ENQ_Enquiry SET intCount3=@intCount WHERE intIDEnquiry=@intIDEnquiry", new SqlParameter[] { new SqlParameter("@intCount", Count3), new SqlParameter("@intIDEnquiry", enquiry.IDEnquiry) });
                                break;
                            case 4:
                                int Count4 = enquiry.Count4 < 0 ? 1 : enquiry.Count4 + 1;
                                _Core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "UPDATE ENQ_Enquiry SET intCount4=@intCount WHERE intIDEnquiry=@intIDEnquiry", new SqlParameter[] { new SqlParameter("@intCount", Count4), new SqlParameter("@intIDEnquiry", enquiry.IDEnquiry) });
                                break;
                            case 5:
                                int Count5 = enquiry.Count5 < 0 ? 1 : enquiry.Count5 + 1;
                                _Core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "UPDATE ENQ_Enquiry SET intCount5=@intCount WHERE intIDEnquiry=@intIDEnquiry", new SqlParameter[] { new SqlParameter("@intCount", Count5), new SqlParameter("@intIDEnquiry", enquiry.IDEnquiry) });
                                break;
                            case 6:
                                int Count6 = enquiry.Count6 < 0 ? 1 : enquiry.Count6 + 1;
                                _Core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "UPDATE ENQ_Enquiry SET intCount6=@intCount WHERE intIDEnquiry=@intIDEnquiry", new SqlParameter[] { new SqlParameter("@intCount", Count6), new SqlParameter("@intIDEnquiry", enquiry.IDEnquiry) });
                                break;
                            case 7:
                                int Count7 = enquiry.Count7 < 0 ? 1 : enquiry.Count7 + 1;
                                _Core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "UPDATE ENQ_Enquiry SET intCount7=@intCount WHERE intIDEnquiry=@intIDEnquiry", new SqlParameter[] { new SqlParameter("@intCount", Count7), new SqlParameter("@intIDEnquiry", enquiry.IDEnquiry) });
                                break;
                            case 8:
                                int Count8 = enquiry.Count8 < 0 ? 1 : enquiry.Count8 + 1;
                                _Core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "UPDATE ENQ_Enquiry SET intCount8=@intCount WHERE intIDEnquiry=@intIDEnquiry", new SqlParameter[] { new SqlParameter("@intCount", Count8), new SqlParameter("@intIDEnquiry", enquiry.IDEnquiry) });
                                break;
                            case 9:
                                int Count9 = enquiry.Count9 < 0 ? 1 : enquiry.Count9 + 1;
                                _Core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "UPDATE ENQ_Enquiry SET intCount9=@intCount WHERE intIDEnquiry=@intIDEnquiry", new SqlParameter[] { new SqlParameter("@intCount", Count9), new SqlParameter("@intIDEnquiry", enquiry.IDEnquiry) });
                                break;
                            case 10:
                                int Count10 = enquiry.Count10 < 0 ? 1 : enquiry.Count10 + 1;
                                _Core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "UPDATE ENQ_Enquiry SET intCount10=@intCount WHERE intIDEnquiry=@intIDEnquiry", new SqlParameter[] { new SqlParameter("@intCount", Count10), new SqlParameter("@intIDEnquiry", enquiry.IDEnquiry) });
                                break;
                        }
                        // Set only when the update did not throw; a swallowed database error
                        // leaves it unset, so the message property shows the unsuccessful text.
                        _Infrastructure.BaseShopManager.UpdatePageCache("enquiryresult", true);
                    }
                    catch (Exception)
                    {
                    }
                }
            } // konec else anketa neni null
            // This flag is true when the cookie test passed or was skipped by the mode, even if no
            // count was written.
            return blnCookiesDone;
        }


        /// <summary>
        /// Naformatuje výstupní hodnotu dle typu zobrazení
        /// </summary>
        /// <param name="CurrentValue">Aktuální hodnota</param>
        /// <param name="enq">instance ankety</param>
        /// <param name="showresults">Typ zobrazení</param>
        /// <returns>Naformátovaná výstupní hodnota</returns>
        public object FormatValue(int CurrentValue, Enquiry enq, string showresults)
        {
            // A null showresults, as happens when no settings were cached, takes the default
            // "count" branch. Values like 12345 come out with the current culture's thousands
            // separator.
            switch (showresults)
            {
                case "procentual":
                    // int.MinValue is treated as zero, in the same way GetEnquiry's raw count
                    // properties treat it.
                    if (CurrentValue == int.MinValue) CurrentValue = 0;
                    // Example: a count of 25 out of a poll Sum of 80 gives 100*25/80 = 31 after
                    // integer division, shown as "31 %".
                    return string.Format("{0} %", RuleOfProportion(CurrentValue, enq).ToString("#,##0"));
                case "none":
                    return string.Empty;
                case "count":
                default:
                    if (CurrentValue == int.MinValue) CurrentValue = 0;
                    return CurrentValue.ToString("#,##0");
            }
        }
        /// <summary>
        /// Share of the poll's Sum in whole percent, truncated; zero when either the sum or the
        /// count is not positive, which also avoids dividing by zero.
        /// </summary>
        public int RuleOfProportion(int CurrentValue, Enquiry enq)
        {
            int intCount100 = 0;
            // pokud je součet odpovědí větší než nula, pak provádím výpočet
            if (enq.Sum > 0 && CurrentValue > 0) intCount100 = 100 * CurrentValue / enq.Sum;

            return intCount100;
        }

        /// <summary>
        /// Scales a value against the largest of the ten counts of the current poll, loaded here
        /// through _Core, rather than against the total. Example: counts with a maximum of 40 and a
        /// value of 10 give 25.
        /// </summary>
        public object RuleOfProportion(int CurrentValue)
        {
            Enquiry enq = new Enquiry(_Core, true);
            int max = 0;

            // The loop with a switch visits Count1 through Count10 once each; max starts at 0, so
            // negative counts never become the maximum.
            for (int i = 1; i < 11; i++)
            {
                switch (i)
                {
                    case 1:
                        if (enq.Count1 > max)
                        {
                            max = enq.Count1;
                        }
                        break;
                    case 2:
                        if (enq.Count2 > max)
                        {
                            max = enq.Count2;
                        }
                        break;
                    case 3:
                        if (enq.Count3 > max)
                        {
                            max = enq.Count3;
                        }
                        break;
                    case 4:
                        if (enq.Count4 > max)
                        {
                            max = enq.Count4;
                        }
                        break;
                    case 5:
                        if (enq.Count5 > max)
                        {
                            max = enq.Count5;
                        }
                        break;
                    case 6:
                        if (enq.Count6 > max)
                        {
                            max = enq.Count6;
                        }
                        break;
                    case 7:
                        if (enq.Count7 > max)
                        {
                            max = enq.Count7;
                        }
                        break;
                    case 8:
                        if (enq.Count8 > max)
                        {
                            max = enq.Count8;
                        }
                        break;
                    case 9:
                        if (enq.Count9 > max)
                        {
                            max = enq.Count9;
                        }
                        break;
                    case 10:
                        if (enq.Count10 > max)
                        {
                            max = enq.Count10;
                        }
                        break;
                }
            }
            int intCount100 = 0;
            try
            {
                // When no count is positive, max stays 0 and the resulting DivideByZeroException
                // is caught, giving 0.
                intCount100 = 100 * CurrentValue / max;
            }
            catch
            {
                intCount100 = 0;
            }
            return intCount100;
        }

        /// <summary>
        /// Only the "getenquires" tag name is recognised, in any case; other names return null.
        /// Identity is trimmed before use.
        /// </summary>
        public IInShopCollection GetCollection(string tagName, string Identity, InShopModuleParametersTable parameters)
        {
            Identity = Identity.Trim();
            switch (tagName.ToLower())
            {
                case "getenquires":
                    return ShowEnquiryCollection(Identity, parameters);
            }
            return null;
        }

        /// <summary>
        /// Same as the overload above, but with an empty parent identity.
        /// </summary>
        public IInShopCollection GetCollection(string tagName, InShopModuleParametersTable parameters)
        {
            switch (tagName.ToLower())
            {
                case "getenquires":
                    return ShowEnquiryCollection(string.Empty, parameters);
            }
            return null;
        }

        private EnquiryCollection ShowEnquiryCollection(string ParentIdentity, InShopModuleParametersTable parameters)
        {
            EnquiryCollection returnValue = null;
            // Each call builds a new collection under the key "enquires" from the business core.
            returnValue = new EnquiryCollection(_Infrastructure.BusinessCore, "enquires");
            return returnValue;
        }
        #endregion

        /// <summary>
        /// The "includeenquiry" tag has to run before "getenquiry" on a page, since it fills the
        /// page cache that GetEnquiry reads when there is no parent identity.
        /// </summary>
        public object ProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            object result = null;
            switch (tagName.ToLower())
            {
                case "getenquiry":
                    result = this.GetEnquiry(string.Empty, parameters);
                    break;
                case "includeenquiry":
                    result = LoadEnquiry(parameters);
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Each setting is taken from the tag parameter, then from the "Enquiryconfig"
        /// configuration, then from the default given here (mode "new", showresults "count",
        /// answerselecttype "radio", SumVoice and VotedDisabled true).
        /// </summary>
        public object LoadEnquiry(InShopModuleParametersTable parameters)
        {
            Hashtable enquirySettings = new Hashtable();
            int id = (int)parameters.GetValue("enquiryid", typeof(int), 0);
            enquirySettings["mode"] = (string)parameters.GetValue("mode", typeof(string), (string)_Infrastructure.BaseShopManager.GetConfigValue("Enquiryconfig", "mode", typeof(string), "new"));
            enquirySettings["showresults"] = (string)parameters.GetValue("showresults", typeof(string), (string)_Infrastructure.BaseShopManager.GetConfigValue("Enquiryconfig", "showresults", typeof(string), "count"));
            enquirySettings["answerselecttype"] = (string)parameters.GetValue("AnswerSelectType", typeof(string), (string)_Infrastructure.BaseShopManager.GetConfigValue("Enquiryconfig", "AnswerSelectType", typeof(string), "radio"));
            enquirySettings["SumVoice"] = (bool)parameters.GetValue("SumVoice", typeof(bool), (bool)_Infrastructure.BaseShopManager.GetConfigValue("Enquiryconfig", "SumVoice", typeof(bool), true));
            enquirySettings["VotedDisabled"] = (bool)parameters.GetValue("VotedDisabled", typeof(bool), (bool)_Infrastructure.BaseShopManager.GetConfigValue("Enquiryconfig", "VotedDisabled", typeof(bool), true));

            // pokud bylo takto precteno id pro hlasovani
            if ((string)enquirySettings["mode"] == "random")
            {
                // In random mode, when AnswerIncrement has cached the voted poll ID in this page
                // cache, that poll replaces both the requested ID and a new random pick, so the
                // visitor sees the poll they just voted on along with its message.
                object answeredIDEnquiry = _Infrastructure.BaseShopManager.LoadDataFromPageCache("answerenquiryid");
                if (answeredIDEnquiry != null && answeredIDEnquiry is int) id = (int)answeredIDEnquiry;
            }

            Enquiry enquiry = null;
            if (id > 0)
            {
                try
                {
                    enquiry = new Enquiry(_Infrastructure.BusinessCore, id);
                }
                catch
                {
                    // anketa neexistuje
                }
                // A poll requested by ID is shown only if it is ACTUAL; a load failure or any
                // other state leaves no poll.
                if (enquiry != null && enquiry.Enabled != Enquiry.EnumEnquiryAvailability.ACTUAL) enquiry = null;
            }
            else
            {
                // nacitani ankety podle typu zobrazeni
                switch ((string)enquirySettings["mode"])
                {
                    case "random":
                        // loaduje vsechny aktivni ankety seradene podle ID
                        EnquiryCollection enquires = new EnquiryCollection(_Infrastructure.BusinessCore, "enquires");
                        enquires.ValidEnquiry = true;
                        // pokud nejaka existuje
                        if (enquires.Count > 0)
                        {
                            // udelam random
                            Random rnd = new Random();
                            // Next(n) returns a value from 0 to n-1, so any loaded poll can be
                            // chosen, and an empty collection never gets this far.
                            int rndNumb = rnd.Next(enquires.Count);
                            enquiry = enquires[rndNumb];
                        }
                        break;
                    case "new":
                    default:
                        // nacitani aktualni ankety
                        try
                        {
                            // "new" and any unrecognised mode load the current poll. Only
                            // EdbItmNotExists is caught; other exceptions reach the caller.
                            enquiry = new Enquiry(_Infrastructure.BusinessCore, true);
                        }
                        catch (Misc.Exceptions.EdbItmNotExists)
                        {
                            enquiry = null;
                        }
                        break;
                }
            }
            // A null is stored as well, which makes GetEnquiry report "enabled" as false and
            // return null for the other properties.
            _Infrastructure.BaseShopManager.UpdatePageCache(ENQUIRY_PAGECACHE, enquiry);

            _Infrastructure.BaseShopManager.UpdatePageCache(ENQUIRYSETTINGS_PAGECACHE, enquirySettings);
            // Returns a boxed bool that templates can test to decide whether to render the poll.
            return (enquiry != null);
        }

        /// <summary>
        /// Serves "getenquiry" for a poll taken from a parent collection, and the captcha tags.
        /// "captcha" uses version 1 unless version=2 is given; "captcha2" always uses version 2.
        /// </summary>
        public object ProcessTag(string ParentIdentity, string tagName, InShopModuleParametersTable parameters)
        {
            object result = null;
            switch (tagName.ToLower())
            {
                case "getenquiry":
                    result = this.GetEnquiry(ParentIdentity, parameters);
                    break;
                case "captcha":
                    // version 2 je lepsi, 1 je stara a levna
                    int protectionVersion = (int)parameters.GetValue("version", typeof(int), 1);
                    if (protectionVersion == 2) result = getCaptcha2Html(parameters);
                    else result = getCaptchaHtml(parameters);
                    break;
                case "captcha2":
                    result = getCaptcha2Html(parameters);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Version 1 image. The prefix goes into the query string URL-encoded and then
        /// attribute-encoded; getCaptchaParameters reads the matching code from the session key
        /// prefix + "_CAPTCHA".
        /// </summary>
        private string getCaptchaHtml(InShopModuleParametersTable parameters)
        {
            string result = string.Empty;
            string prefix = (string)parameters.GetValue("prefix", typeof(string), string.Empty);
            if (string.IsNullOrEmpty(prefix)) result = "<img src=\"http://" + _Core.WebAppDomain + "/Scripts/captcha.ashx\" alt=\"Captcha\" />";
            else result = "<img src=\"http://" + _Core.WebAppDomain + "/Scripts/captcha.ashx?prefix=" + System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.UrlEncode(prefix)) + "\" alt=\"Captcha\" />";
            return result;
        }

        private string getCaptcha2Html(InShopModuleParametersTable parameters)
        {
            string result = string.Empty;
            string prefix = (string)parameters.GetValue("prefix", typeof(string), string.Empty);
            // chceme i kod jako ciste cislo ?
            int length = (int)parameters.GetValue("length", typeof(int), 5);
            // Codes shorter than four characters are raised to four.
            if (length < 4) length = 4;
            bool allowRefresh = (bool)parameters.GetValue("refresh", typeof(bool), true);
            bool refreshScriptInserted = false;
            bool contentOnly = (bool)parameters.GetValue("contentonly", typeof(bool), false);
            // kod jen z malych pismen
            bool onlyLowerCase = (bool)parameters.GetValue("onlyLowerCase", typeof(bool), false);
            // kod jen z velkych pismen
            bool onlyUpperCase = (bool)parameters.GetValue("onlyUpperCase", typeof(bool), false);
            // kod jen z cislic
            bool onlyNumbers = prefix.ToLower() != "disc";
            // Codes are digits only unless the prefix is "disc" in any case; an explicit
            // onlynumbers parameter overrides either default.
            if (parameters.IsDefined("onlynumbers", string.Empty)) onlyNumbers = (bool)parameters.GetValue("onlynumbers", typeof(bool), onlyNumbers);

            // vkládá skript pro refresh
            object objscriptinserted = _Infrastructure.BaseShopManager.PageCache["CaptchaRefreshScriptInserted"];
            // The flag in the page cache makes the refresh script appear only once per page,
            // however many captchas it holds.
            if (objscriptinserted != null && objscriptinserted is bool) refreshScriptInserted = (bool)objscriptinserted;

            EVBENIAAntiBot myAntiBot = new EVBENIAAntiBot();
            myAntiBot.OnlyUpperCase = onlyUpperCase;
            myAntiBot.OnlyLowerCase = onlyLowerCase;
            string rnd;
            if (!onlyNumbers) rnd = myAntiBot.GetRandomText(length);
            else rnd = myAntiBot.GetRandomNumber(length);
            // The random code is encrypted into the challenge. getCaptchaParameters decrypts it
            // back from the posted hidden field, so the server does not have to store the code
            // itself.
            string challenge = myAntiBot.Encrypt(rnd);

            string refreshPrefix = prefix;
            if (string.IsNullOrEmpty(prefix)) result = "<img src=\"http://" + _Core.WebAppDomain + "/Scripts/captcha2.ashx?challenge={2}\" alt=\"Captcha\" />";
            else result = "<img src=\"http://" + _Core.WebAppDomain + "/Scripts/captcha2.ashx?challenge={2}\" alt=\"Captcha\" />";
            // The {0}, {1} and {2} (URL-encoded challenge) placeholders are filled by the string.Format below. This must happen
            // before any other text containing braces is added.
            result += "<input type=\"hidden\" name=\"{1}\" value=\"{0}\" />";
            // The underscore is appended only after the image markup is built; the field names
            // below become, for example, "enquiry_challenge" and "enquiry_captcha".
            if (!string.IsNullOrEmpty(prefix)) prefix += "_";
            string sourceFormFieldName = prefix + "captcha";
            // UniqueID defaults to the prefixed "captcha" name and becomes the id of the wrapping
            // span that the refresh call reloads; any '$' in it is replaced with '_' below.
            string uniqueID = (string)parameters.GetValue("UniqueID", typeof(string), sourceFormFieldName);
            string challengeFieldName = prefix + "challenge";
            // the challenges this session was given, kept under the hidden field's name
            ArrayList issuedChallenges = System.Web.HttpContext.Current.Session[challengeFieldName] as ArrayList;
            // The list is created on first use and grows by one challenge per render. Example:
            // after an initial render and one refresh, both challenges pass, each at most once.
            if (issuedChallenges == null) System.Web.HttpContext.Current.Session[challengeFieldName] = issuedChallenges = new ArrayList();
            issuedChallenges.Add(challenge);
            // Fills {0} with the raw challenge, {1} with the attribute-encoded field name and {2}
            // with the URL-encoded challenge.
            result = string.Format(result, challenge, System.Web.HttpUtility.HtmlAttributeEncode(challengeFieldName), System.Web.HttpUtility.UrlEncode(challenge));
            uniqueID = uniqueID.Replace('$', '_');
            // With contentonly, only the image and hidden field are returned, without the wrapping
            // span, refresh button or script.
            if (!contentOnly)
            {
                // obrázek + cele pole SPAN
                result = "<span id=\"" + System.Web.HttpUtility.HtmlAttributeEncode(uniqueID) + "\">" + result + "</span>";
                // obrázek + tlačítko Refresh + cele pole SPAN
                if (allowRefresh)
                {
                    // The refresh call is given the original prefix (without the underscore), the
                    // digits-only flag and the length, so the reloaded captcha uses the same
                    // settings and session key. The value is JavaScript-encoded and then
                    // attribute-encoded.
                    string onClick = "captchaRefresh('#" + System.Web.HttpUtility.JavaScriptStringEncode(uniqueID) + "','" + System.Web.HttpUtility.JavaScriptStringEncode(refreshPrefix) + "', " + onlyNumbers.ToString().ToLower() + "," + length.ToString() + ")";
                    result = result + "<span class=\"captchaRefresh btn\" onclick=\"" + System.Web.HttpUtility.HtmlAttributeEncode(onClick) + "\"><i class=\"icon-repeat\"></i>&nbsp;</span>";
                }

            }
            if (!refreshScriptInserted && !contentOnly)
            {
                // The jQuery load replaces the span's content with captcha2.ascx rendered without
                // layout. Each reload renders a new challenge, which is added to the session list.
                string script = "<script type=\"text/javascript\">\r\n";
                script += "   function captchaRefresh(elementID, prefix, onlynumbers, length){\r\n";
                script += "      $(elementID).load('scripts/shop.aspx?action=viewtemplate&path=captcha2.ascx&LayoutNotIncluded=1&prefix='+encodeURIComponent(prefix)+'&onlynumbers='+onlynumbers+'&length='+length);\r\n";
                script += "    }\r\n";
                script += "</script>\r\n";
                result = script + result;
                _Infrastructure.BaseShopManager.PageCache["CaptchaRefreshScriptInserted"] = true;
            }
            return result;
        }

        /// <summary>
        /// With a parent identity, the poll is the current item of that collection and no settings
        /// hash is available; without one, both the poll and the settings come from the page cache
        /// that LoadEnquiry filled.
        /// </summary>
        public object GetEnquiry(string ParentIdentity, InShopModuleParametersTable parameters)
        {
            object returnValue = null;
            Enquiry enquiry;
            Hashtable EnquiryHash = null;

            if (!string.IsNullOrEmpty(ParentIdentity))
            {
                IInShopCollection myCollection = _Infrastructure.BaseShopManager.GetCollectionByKey(ParentIdentity);
                enquiry = (Enquiry)myCollection.CurrentItem();
            }
            else
            {
                enquiry = _Infrastructure.BaseShopManager.LoadDataFromPageCache(ENQUIRY_PAGECACHE) as Enquiry;
                EnquiryHash = _Infrastructure.BaseShopManager.LoadDataFromPageCache(ENQUIRYSETTINGS_PAGECACHE) as System.Collections.Hashtable;
            }
            // The property name is matched in lower case; unknown names are passed unchanged to
            // Enquiry.GetValue.
            string Property = Convert.ToString(parameters.GetValue("Property", typeof(string), string.Empty));
            if (enquiry != null)
            {
                string showresults = EnquiryHash != null ? (string)EnquiryHash["showresults"] : null;
                switch (Property.ToLower())
                {
                    case "enabled":
                        // "enabled" is true whenever a poll was found and false when none was;
                        // when there is no poll, all other properties return null.
                        returnValue = true;
                        break;
                    case "voted":
                        {
                            // Uses the read-only CanVote, so reading this property records
                            // nothing.
                            returnValue = !(this.CanVote(enquiry.IDEnquiry));
                            break;
                        }
                    case "votenabled":
                    case "votelinkenabled":
                        {
                            bool votenabled = CanVote(enquiry.IDEnquiry);
                            // With VotedDisabled false, the vote link stays enabled even for
                            // visitors who have already voted.
                            if (!votenabled) votenabled = !(bool)EnquiryHash["VotedDisabled"];
                            returnValue = votenabled;
                            break;
                        }

                    case "sumvoice":
                        returnValue = (bool)EnquiryHash["SumVoice"];
                        break;
                    case "widthcount1":
                        // Whole percent of the poll's Sum, from 0 to 100, suitable as a bar width.
                        returnValue = this.RuleOfProportion(enquiry.Count1, enquiry);
                        break;
                    case "widthcount2":
                        returnValue = this.RuleOfProportion(enquiry.Count2, enquiry);
                        break;
                    case "message":
                        // For the poll voted on during this request, this gives the success text,
                        // the cached error key's text (for example EInvalidCaptcha) or the generic
                        // unsuccessful text. For any other poll it gives the already-voted text
                        // when CanVote fails, and an empty string otherwise.
                        int IDEnquiry = 0;
                        object voted = _Infrastructure.BaseShopManager.LoadDataFromPageCache("answerenquiryid");
                        if (voted != null && voted is int) IDEnquiry = (int)voted;
                        if (enquiry.IDEnquiry == IDEnquiry)
                        {
                            object result = _Infrastructure.BaseShopManager.LoadDataFromPageCache("enquiryresult");
                            if (result != null && result is bool && (bool)result)
                                returnValue = _Infrastructure.BaseShopManager.GetTextValue("Enquiry_SuccessVoice");
                            else
                            {
                                object message = _Infrastructure.BaseShopManager.LoadDataFromPageCache("enquiryresultmessage");
                                if (message != null && message is string && !string.IsNullOrEmpty((string)message))
                                    returnValue = _Infrastructure.BaseShopManager.GetTextValue((string)message);
                                else
                                    returnValue = _Infrastructure.BaseShopManager.GetTextValue("Enquiry_UnSuccessVoice");
                            }
                        }
                        else if (!(this.CanVote(enquiry.IDEnquiry)))
                            returnValue = _Infrastructure.BaseShopManager.GetTextValue("Enquiry_AlreadyVoted");
                        else returnValue = string.Empty;
                        break;
                    case "widthcount3":
                        returnValue = this.RuleOfProportion(enquiry.Count3, enquiry);
                        break;
                    case "widthcount4":
                        returnValue = this.RuleOfProportion(enquiry.Count4, enquiry);
                        break;
                    case "widthcount5":
                        returnValue = this.RuleOfProportion(enquiry.Count5, enquiry);
                        break;
                    case "widthcount6":
                        returnValue = this.RuleOfProportion(enquiry.Count6, enquiry);
                        break;
                    case "widthcount7":
                        returnValue = this.RuleOfProportion(enquiry.Count7, enquiry);
                        break;
                    case "widthcount8":
                        returnValue = this.RuleOfProportion(enquiry.Count8, enquiry);
                        break;
                    case "widthcount9":
                        returnValue = this.RuleOfProportion(enquiry.Count9, enquiry);
                        break;
                    case "widthcount10":
                        returnValue = this.RuleOfProportion(enquiry.Count10, enquiry);
                        break;
                    case "mode":
                        // typ zobrazeni ankety
                        if (EnquiryHash != null) returnValue = EnquiryHash["mode"];
                        break;
                    case "showresults":
                        // zobrazeni vysledku ankety
                        if (EnquiryHash != null) returnValue = EnquiryHash["showresults"];
                        break;
                    case "answerselecttype":
                        // typ zobrazeni vyberu odpovedi (otazek), radio / checkbox
                        if (EnquiryHash != null) returnValue = EnquiryHash["answerselecttype"];
                        // Captcha-protected polls always report "radio", whatever the settings
                        // say, so only one answer is offered.
                        if (enquiry.Captcha) returnValue = "radio";
                        break;
                    case "count1":  // surový
                        // Raw counts, with int.MinValue reported as 0, matching FormatValue.
                        returnValue = enquiry.Count1 == int.MinValue ? 0 : enquiry.Count1;
                        break;
                    case "count2": // surový
                        returnValue = enquiry.Count2 == int.MinValue ? 0 : enquiry.Count2;
                        break;
                    case "count3": // surový
                        returnValue = enquiry.Count3 == int.MinValue ? 0 : enquiry.Count3;
                        break;
                    case "count4": // surový
                        returnValue = enquiry.Count4 == int.MinValue ? 0 : enquiry.Count4;
                        break;
                    case "count5": // surový
                        returnValue = enquiry.Count5 == int.MinValue ? 0 : enquiry.Count5;
                        break;
                    case "count6": // surový
                        returnValue = enquiry.Count6 == int.MinValue ? 0 : enquiry.Count6;
                        break;
                    case "count7": // surový
                        returnValue = enquiry.Count7 == int.MinValue ? 0 : enquiry.Count7;
                        break;
                    case "count8": // surový
                        returnValue = enquiry.Count8 == int.MinValue ? 0 : enquiry.Count8;
                        break;
                    case "count9": // surový
                        returnValue = enquiry.Count9 == int.MinValue ? 0 : enquiry.Count9;
                        break;
                    case "count10": // surový
                        returnValue = enquiry.Count10 == int.MinValue ? 0 : enquiry.Count10;
                        break;
                    case "formatedcount1":
                        // Formatting follows the cached showresults setting, so it needs the page
                        // cache path; with a parent identity the setting is null and the plain
                        // count format is used.
                        returnValue = this.FormatValue(enquiry.Count1, enquiry, showresults);
                        break;
                    case "formatedcount2":
                        returnValue = this.FormatValue(enquiry.Count2, enquiry, showresults);
                        break;
                    case "formatedcount3":
                        returnValue = this.FormatValue(enquiry.Count3, enquiry, showresults);
                        break;
                    case "formatedcount4":
                        returnValue = this.FormatValue(enquiry.Count4, enquiry, showresults);
                        break;
                    case "formatedcount5":
                        returnValue = this.FormatValue(enquiry.Count5, enquiry, showresults);
                        break;
                    case "formatedcount6":
                        returnValue = this.FormatValue(enquiry.Count6, enquiry, showresults);
                        break;
                    case "formatedcount7":
                        returnValue = this.FormatValue(enquiry.Count7, enquiry, showresults);
                        break;
                    case "formatedcount8":
                        returnValue = this.FormatValue(enquiry.Count8, enquiry, showresults);
                        break;
                    case "formatedcount9":
                        returnValue = this.FormatValue(enquiry.Count9, enquiry, showresults);
                        break;
                    case "formatedcount10":
                        returnValue = this.FormatValue(enquiry.Count10, enquiry, showresults);
                        break;
                    default:
                        // Any other property name is passed unchanged to Enquiry.GetValue.
                        returnValue = enquiry.GetValue(Property);
                        break;
                }
            }
            else
                if (Property.ToLower() == "enabled") returnValue = false;
            return returnValue;
        }



        /// <summary>
        /// Declares five tags. "GetEnquires" is served by GetCollection, "IncludeEnquiry" only by
        /// the two-argument ProcessTag, the captcha tags only by the three-argument ProcessTag, and
        /// "GetEnquiry" by both.
        /// </summary>
        public List<InShopModuleTagInfo> GetSupportedTags()
        {
            List<InShopModuleTagInfo> result = new List<InShopModuleTagInfo>();

            InShopModuleTagInfo tag = new InShopModuleTagInfo("GetEnquiry", "Vrátí vlastnost ankety", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            result.Add(tag);

            tag = new InShopModuleTagInfo("GetEnquires", "Vrátí seznam anket", InShopModuleTagType.Collection, InShopModulePrecompilableType.NotPrecompilable);
            result.Add(tag);

            tag = new InShopModuleTagInfo("Captcha", "Zobrazí obrázek cpatchy, instance session je uložena jako SESSION_CAPTCHA", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            result.Add(tag);

            tag = new InShopModuleTagInfo("Captcha2", "Zobrazí obrázek cpatchy, kód se předává šifrovaný ve skrytém formulářovém poli s názvem challenge", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            result.Add(tag);

            tag = new InShopModuleTagInfo("IncludeEnquiry", "Vlozi sablonu enquiry", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            result.Add(tag);

            return result;
        }

        #region IInShopModule Members

        /// <summary>
        /// Constant module metadata, returned without any state.
        /// </summary>
        public string GetModuleName()
        {
            return "Enquiry";
        }

        public string GetModuleDescription()
        {
            return "Enquiry - kategorie a clanky";
        }

        public string GetAuthor()
        {
            return "Karel Dvořák";
        }

        public string GetCompany()
        {
            return "Quaretix a. s.";
        }

        public string GetCopyright()
        {
            return "© Quaretix a. s.";
        }

        public int GetMajorVersion()
        {
            return 1;
        }

        public int GetMinorVersion()
        {
            return 1;
        }

        public string GetActivationKey()
        {
            return "1234567890";
        }

        public bool RegisterActionProcessor()
        {
            return true;
        }

        /// <summary>
        /// Assigns both fields; after this, _Core and _Infrastructure.BusinessCore refer to the
        /// same object.
        /// </summary>
        public bool Initialize(InShopModuleInfrastructure infrastructure)
        {
            _Infrastructure = infrastructure;
            _Core = _Infrastructure.BusinessCore;
            return true;
        }

        #endregion

        #region IInShopModuleTagProcessor Members

        bool IInShopModuleTagProcessor.RegisterTagProcessor()
        {
            return true;
        }

        #endregion

    }
}
