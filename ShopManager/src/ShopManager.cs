/*
 * Handles each storefront request from start to finish. The constructor fetches the
 * application-wide objects from HttpApplicationState, or creates them there when missing: config,
 * cache, performance counters and business-layer config. It also builds per-instance database,
 * business, tag, module and layout objects, logs in or reconnects the business session, and
 * applies the active profile. GetLayoutInfo drives a request: GetActionResult gathers query and
 * form parameters, runs any pre-action and the named action through the module manager, and the
 * resulting page identifier selects a cached or newly built LayoutInfo. Navigation state such as
 * level, skin, language, currency, filters and ordering lives in the ASP.NET session under fixed
 * string keys, while PageCache holds values for one page load only. Search and ordering filters
 * are kept as InshopTreeNode trees and copied into a collection's ViewFilter before it is opened.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Configuration;
using System.Web.Services;
using System.Web.SessionState;
using System.Web.UI;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Monitoring;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.StatLog;

namespace Quaretix.InShop.ShopManager
{
    /// <summary>
    /// Represents shop manager object which replaced the BISEx client application component.
    /// </summary>
    public class ShopManager : IDisposable, IBaseShopManager
    {
        /// <summary>
        /// Carries the outcome of OnActionDefined handlers; when a handler sets IsDefined, its
        /// ActionName replaces the action parameter taken from the request.
        /// </summary>
        public class ActionDefinedArgs
        {
            public string ActionName { get; set; }
            public bool IsDefined { get; set; }
        }

        /// <summary>
        /// Handlers are given one shared args object, so when several subscribers set IsDefined and
        /// ActionName the last one to run decides the action.
        /// </summary>
        public delegate void ActionDefinedHandler(ActionDefinedArgs args);

        /// <summary>
        /// Handlers receive the live parameter table and may add, change or remove entries before
        /// it is stored in the page cache and read by later code.
        /// </summary>
        public delegate void ParamsDefinedHandler(InShopModuleParametersTable parameters);

        /// <summary>
        /// Raised by GetActionParameters after the parameters have been gathered; if no handler
        /// sets IsDefined, the request's own action parameter stays in force.
        /// </summary>
        public event ActionDefinedHandler OnActionDefined;

        /// <summary>
        ///     Fires before parameters are first accessed from the request in the ShopManager object, enables
        ///     adding and changing parameters before other logic uses them
        /// </summary>
        public event ParamsDefinedHandler OnParamsDefined;

        /// <summary>
        /// Session key under which SaveUrlReferrer keeps the first referrer seen in a session;
        /// public so other code can read the same entry.
        /// </summary>
        public const string URLREFERRER_SESSION_LABEL = "UrlReferrer";
        /// <summary>
        /// Request parameter carrying the action name; GetActionParameters keeps only its first
        /// value even when it is repeated in the request.
        /// </summary>
        private const string URL_ACTION_PARAM_NAME = "action";
        /// <summary>
        /// Page identifier given to results when gathering parameters or running an action throws,
        /// so the error page layout is loaded instead.
        /// </summary>
        private const string DEFAULT_ERROR_PAGEIDENTIFIER = "error";
        private const string DEFAULT_INVALID_ACTION_PAGEIDENTIFIER = "invalidaction";
        /// <summary>
        /// Session key that mirrors basicSearchQueryForListing, so
        /// LoadBasicSearchQueryForListingFromSession can restore the pairs on a later request.
        /// </summary>
        private const string SESSION_BASICSEARCHQUERYFORLISTING = "basicsearchqueryforlisting";

        /// <summary>
        /// Result of the last GetLayoutInfo call for this instance, also exposed through the
        /// ActionResult property.
        /// </summary>
        private InShopModuleActionProcessorResult actionResult = null;
        private Error actionError = null;
        /// <summary>
        /// Cached Level object for the current level; SelectedLevel reloads it whenever its ID no
        /// longer matches ActualLevelID stored in the session.
        /// </summary>
        private Level actualLevel = null;
        private InShopModuleParametersTable _ActionParams = null;
        /// <summary>
        /// Statistics key/value pairs taken from the last action result; GetStatsParamsAsString
        /// joins them into a query-like string.
        /// </summary>
        private Dictionary<string, string> statsParams = null;
        /// <summary>
        /// Only stored and returned here; other code sets and reads it through ResponseExpirySet.
        /// </summary>
        private bool _ResponseExpirySet = false;
        /// <summary>
        /// Query pairs of the last basic search, reused to rebuild listing and ordering URLs; set
        /// by AssignBasicSearchQueryForListing and restored from the session.
        /// </summary>
        private Dictionary<string, string> basicSearchQueryForListing = null;
        /// <summary>
        /// Extra query pairs for ordering links, turned into an encoded string by
        /// OrderingQueryStringAsString.
        /// </summary>
        private Hashtable _OrderingQueryString = null;
        private Hashtable _OrderingTypeQueryString = null;
        /// <summary>
        /// Static so every instance shares one lock, which keeps concurrent requests from writing
        /// to the same log file at once in LogToFile.
        /// </summary>
        private static readonly Object LogFileLock = new Object();

        /// <summary>
        /// Errors gathered while the request runs; SetLastError with null clears it, which
        /// ProcessAction does before each action unless told otherwise.
        /// </summary>
        private ErrorList errorList;
        private object _SystemMessage;
        private int _ActualProductIndex;
        /// <summary>
        /// Path of the template being rendered; written through CurrentTemplate so the tag caching
        /// context hears of each new path.
        /// </summary>
        private string _currentTemplate;
        /// <summary>
        /// Runs actions, tags, events and collections for this instance; created in the constructor
        /// with the shared cache and per-instance business core.
        /// </summary>
        private InShopModuleManager moduleManager;
        private InshopTagManager tagManager;
        private Quaretix.InShop.LayoutModule.LayoutModule layoutModule;
        /// <summary>
        /// Collections opened for the page, keyed by unique strings; the ActualCollection*
        /// properties all read its most recently added entry.
        /// </summary>
        private InshopCollectionTable CollectionTable;
        private ArrayList collectionIDList;
        private Page page;
        private DBEngine dbEngine;
        /// <summary>
        /// Application-wide instance shared through HttpApplicationState; Dispose only drops the
        /// reference because other requests keep using the same object.
        /// </summary>
        private CacheManager cacheManager;
        private IInShopLoginProtector _LoginProtector;
        private BusinessCore businessCore;
        private ConfigManager configManager;
        private LogObject logObject;
        /// <summary>
        /// Created on first access by the Infrastructure getter and reused for the lifetime of this
        /// instance.
        /// </summary>
        private InShopModuleInfrastructure infrastructure;
        /// <summary>
        /// Records navigation events such as home page visits and product detail views; callers
        /// here swallow any logging failure so the page still renders.
        /// </summary>
        private Logger statLogger;

        public InShopModuleActionProcessorResult ActionResult
        {
            get { return actionResult; }
            set { actionResult = value; }
        }

        public Error ActionError
        {
            get { return actionError; }
            set { actionError = value; }
        }

        /// <summary>
        /// Runs the request's action and maps its result to a layout. A redirect yields a bare
        /// LayoutInfo with only redirect data. Statistics pages, and static pages without layout,
        /// get a layout without templates plus the action's own templates. Every other page is read
        /// from the cache by a key built from skin, page identifier, subtype and layout flag, or
        /// built by the layout module. The chosen LayoutInfo is stored in the page cache under
        /// "layoutinfo".
        /// </summary>
        public LayoutInfo GetLayoutInfo(HttpRequest request)
        {
            LayoutInfo layoutInfo = null;
            // Must run first: processing the action can change the level, language, skin and other
            // session values that the code below reads.
            actionResult = GetActionResult(request);
            if (!actionResult.Redirected)
            {
                // Returning to the welcome page resets navigation: level back to the domain
                // default, product list level cleared, parameter selections dropped from the
                // session and search filters emptied.
                if (actionResult.HasPageIdentifier("welcome"))
                {
                    if (ActualLevelID != DefaultLevelIDForDomain) SetActualLevelID(DefaultLevelIDForDomain);
                    // int.MinValue marks that no product list level is chosen, the same value
                    // ProductListLevelID returns when the session has none.
                    ProductListLevelID = int.MinValue;
                    // Session keys starting with ParamID_ hold per-parameter selections; removing
                    // them makes the home page start with none.
                    RemoveAllDataFromSessionWithKeyPrefix("ParamID_");
                    if (SearchFilters != null) SearchFilters.Clear();
                    // Logging the home visit is best effort; an exception from the stat logger is
                    // ignored so the page is still served.
                    try
                    {
                        LogActionInfo laInfo = new LogActionInfo();
                        statLogger.LogAction("home", laInfo);
                    }
                    catch { }
                }
                // && binds tighter than ||, so statistics pages always take this path while static
                // pages take it only when LayoutIncluded is false.
                if (actionResult.HasPageIdentifier("statistics") || actionResult.HasPageIdentifier("staticpage") && !actionResult.LayoutIncluded)
                {
                    layoutInfo = layoutModule.GetLayoutInfoWithoutTemplates();
                    AssignActionResultToLayoutInfo(layoutInfo, actionResult);
                }
                else
                {
                    // The key is the hash of a concatenation, e.g. skin 3, page productdetail,
                    // empty subtype and layout True give the hash of "3productdetailTrue".
                    int hashCode = (ActualSkinID.ToString() + actionResult.PageIdentifier + actionResult.PageIdentifierSubType + actionResult.LayoutIncluded.ToString()).GetHashCode();
                    // A brand-new session skips the cache read, so its first page is always built
                    // by the layout module.
                    if (!FrontEndSession.IsNewSession)
                        layoutInfo = (LayoutInfo)LoadDataFromCache(typeof(LayoutInfo), hashCode, BusinessCore.UserSession.IDSession, BusinessCore.ActiveLanguage.IDLanguage);
                    if (layoutInfo == null)
                    {
                        layoutInfo = layoutModule.GetLayoutInfo(actionResult, request);
                        // Without a layout for the page identifier the page cannot render, so this
                        // throws rather than returning null to the caller.
                        if (layoutInfo == null) throw new ELayoutForPageIdentifierNotFound();
                    }
                    else
                    {
                        // A cached LayoutInfo bypasses the layout module, which would otherwise
                        // set the skin, so the active skin is restored on the business core here.
                        BusinessCore.ActiveSkin = layoutModule.GetSkin(ActualSkinID);
                    }
                    // Static pages may carry template overrides from the action, for example from
                    // AssignActionResult, and these are written over the loaded layout's entries.
                    if (actionResult.HasPageIdentifier("staticpage"))
                    {
                        AssignActionResultToLayoutInfo(layoutInfo, actionResult);
                    }
                }
                // Copied from the action result on both the uncached and the cached path, so a
                // cached layout never keeps a stale value.
                layoutInfo.ReturnNotChanged = actionResult.ReturnNotChanged;
                // SaveDataToPageCache lowercases the key, so later reads of this entry use
                // "layoutinfo" in any case.
                SaveDataToPageCache("LayoutInfo", layoutInfo);
            }
            else
            {
                // A redirect needs no templates; only the target URL and the optional HTTP status
                // from the action's ResultData are carried.
                layoutInfo = new LayoutInfo();
                layoutInfo.Redirected = true;
                if (actionResult.ResultData["redirectionhttpstatus"] != null)
                    layoutInfo.RedirectStatus = actionResult.ResultData["redirectionhttpstatus"].ToString();
                layoutInfo.RedirectUrl = actionResult.RedirectUrl;
            }
            return layoutInfo;
        }

        /// <summary>
        /// Loads the layout for an explicit page identifier without running an action. The cache
        /// key hashes the skin ID plus the identifier, e.g. skin 3 and "basket" hash "3basket".
        /// There is no SaveDataToCache or page cache call here, and the layout's mainbar path is
        /// recorded as LastMainTemplate.
        /// </summary>
        public LayoutInfo GetLayoutInfo(string pageIdent, HttpRequest request)
        {
            LayoutInfo layoutInfo = null;
            int hashCode = (ActualSkinID.ToString() + pageIdent).GetHashCode();
            layoutInfo = (LayoutInfo)LoadDataFromCache(typeof(LayoutInfo), hashCode, BusinessCore.UserSession.IDSession, BusinessCore.ActiveLanguage.IDLanguage);
            if (layoutInfo == null)
            {
                // Builds an action result from the identifier alone so the layout module is
                // queried the same way as for a processed action.
                layoutInfo = layoutModule.GetLayoutInfo(new InShopModuleActionProcessorResult(true, pageIdent), request);
                if (layoutInfo == null) throw new ELayoutForPageIdentifierNotFound();
            }
            // Kept in the session, so a later request can see which main template this page used.
            LastMainTemplate = GetMainBar(layoutInfo);
            return layoutInfo;
        }

        /// <summary>
        /// Returns the path stored for the mainbar usage type, or an empty string when the layout
        /// has no mainbar template.
        /// </summary>
        private string GetMainBar(LayoutInfo layoutInfo)
        {
            if (layoutInfo.ContainsTemplate("mainbar"))
                return (string)layoutInfo.TemplatesPath["mainbar"];
            else
                return string.Empty;
        }

        /// <summary>
        /// Copies the action's template overrides into the layout. A value that is a bare file
        /// name, such as "about.ascx", is resolved inside the active template set directory, using
        /// its key as a TemplatePosition. A value with a directory part is used as it stands, and a
        /// null value becomes an empty path.
        /// </summary>
        private void AssignActionResultToLayoutInfo(LayoutInfo result, InShopModuleActionProcessorResult actionResult)
        {
            if (actionResult.TemplatesPath != null)
            {
                string usageType, templatePath;
                Quaretix.InShop.Misc.GlobalConstants.TemplatePosition position;
                foreach (DictionaryEntry entry in actionResult.TemplatesPath)
                {
                    usageType = entry.Key.ToString();
                    if (entry.Value != null) templatePath = entry.Value.ToString();
                    else templatePath = string.Empty;
                    // A bare file name equals its own Path.GetFileName, ignoring case; anything
                    // with a directory part differs and skips resolution.
                    if (templatePath.Equals(Path.GetFileName(templatePath), StringComparison.OrdinalIgnoreCase))
                    {
                        // The usage-type key must name a TemplatePosition, in any case; any other
                        // key makes Enum.Parse throw out of this method.
                        position = (Quaretix.InShop.Misc.GlobalConstants.TemplatePosition)Enum.Parse(typeof(Quaretix.InShop.Misc.GlobalConstants.TemplatePosition), usageType, true);
                        templatePath = GetTemplatePath(templatePath, position, ActualTemplateSetDirectory);
                    }
                    result.UpdateTemplateByUsageType(usageType, templatePath);
                }
            }
        }

        public object GetTemplate(string PageIdentifierName, string TemplateUsageTypeName)
        {
            return layoutModule.GetTemplate(ActualTemplateSetID, PageIdentifierName, TemplateUsageTypeName);
        }

        public string GetTemplatePath(string TemplatePath, Quaretix.InShop.Misc.GlobalConstants.TemplatePosition TemplatePosition, string TemplateSetDirectory)
        {
            return layoutModule.GetTemplatePath(TemplatePath, TemplatePosition, TemplateSetDirectory);
        }

        /// <summary>
        /// Renders a user-control template to a string by instantiating it into a Container on a
        /// ShopBasePage, rendering the container and detaching it again. When the current handler
        /// is not a page, a new ShopBasePage bound to this manager becomes the handler while the
        /// template loads and renders. Errors are recorded through SetLastError and the result is
        /// then an empty string.
        /// </summary>
        public string RenderFromTemplate(string TemplatePath)
        {
            // CurrentTemplate points at this template while it renders, so nested tags know which
            // template they belong to; the outer finally puts the previous value back.
            string previousTemplate = CurrentTemplate;
            CurrentTemplate = TemplatePath;
            try
            {
                string result = string.Empty;
                StringBuilder sb = new StringBuilder();
                StringWriter stringWriter = new StringWriter(sb);
                HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
                try
                {
                    try
                    {
                        ShopBasePage basePage;
                        ITemplate template;
                        Container container;
                        // A handler that is a Page but not a ShopBasePage renders nothing, so the
                        // result is the empty builder's text.
                        if (HttpContext.Current.Handler is Page)
                        {
                            basePage = HttpContext.Current.Handler as ShopBasePage;
                            if (basePage != null)
                            {
                                // False marks a file template, as opposed to the parsed markup
                                // that RenderFromString renders with the flag set to true.
                                basePage.IsTextTemplate = false;
                                template = basePage.LoadTemplate(TemplatePath);
                                container = new Container(basePage);
                                template.InstantiateIn(container);
                                // Adding the container to the page's control tree lets it render
                                // inside the page; removing it afterwards leaves the page's own
                                // control tree unchanged.
                                basePage.Controls.Add(container);
                                container.RenderControl(htmlWriter);
                                basePage.Controls.Remove(container);
                            }
                        }
                        else
                        {
                            basePage = new ShopBasePage();
                            basePage.ShopManager = this;
                            basePage.IsTextTemplate = false;
                            // LoadTemplate resolves paths relative to the page, so a page created
                            // here gets the application root as its virtual path.
                            if (string.IsNullOrEmpty(basePage.AppRelativeVirtualPath)) basePage.AppRelativeVirtualPath = "~/";
                            IHttpHandler originalHandler = HttpContext.Current.Handler;
                            // The new page serves as the current handler while the template is
                            // loaded and rendered; the original handler is put back once rendering
                            // is done.
                            HttpContext.Current.Handler = basePage;
                            template = basePage.LoadTemplate(TemplatePath);
                            container = new Container(basePage);
                            template.InstantiateIn(container);
                            basePage.Controls.Add(container);
                            container.RenderControl(htmlWriter);
                            basePage.Controls.Remove(container);
                            HttpContext.Current.Handler = originalHandler;
                        }
                        result = sb.ToString();
                    }
                    catch (Exception ex)
                    {
                        // Errors are recorded and logged to the database instead of being thrown,
                        // so a failing template renders as an empty string.
                        SetLastError(ex);
                    }
                }
                finally
                {
                    stringWriter.Dispose();
                    htmlWriter.Dispose();
                }
                return result;
            }
            finally
            {
                // An empty previous value is not written back, so after a top-level render
                // CurrentTemplate keeps the path just rendered.
                if (!string.IsNullOrEmpty(previousTemplate)) CurrentTemplate = previousTemplate;
            }
        }

        /// <summary>
        /// Works like RenderFromTemplate, but parses the given markup with ParseControl and marks
        /// the page as a text template. Any exception gives an empty string and, unlike
        /// RenderFromTemplate, is not recorded in the error list.
        /// </summary>
        public string RenderFromString(string InputString)
        {
            string result = string.Empty;
            StringBuilder sb = new StringBuilder();
            StringWriter stringWriter = new StringWriter(sb);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
            try
            {
                try
                {
                    ShopBasePage basePage;
                    Control control;
                    if (HttpContext.Current.Handler is Page)
                    {
                        basePage = HttpContext.Current.Handler as ShopBasePage;
                        basePage.IsTextTemplate = true;
                        control = basePage.ParseControl(InputString);
                        basePage.Controls.Add(control);
                        control.RenderControl(htmlWriter);
                        basePage.Controls.Remove(control);
                    }
                    else
                    {
                        ShopBasePage newPage = new ShopBasePage();
                        newPage.IsTextTemplate = true;
                        newPage.ShopManager = this;
                        if (string.IsNullOrEmpty(newPage.AppRelativeVirtualPath)) newPage.AppRelativeVirtualPath = "~/";
                        IHttpHandler originalHandler = HttpContext.Current.Handler;
                        HttpContext.Current.Handler = newPage;
                        control = newPage.ParseControl(InputString);
                        newPage.Controls.Add(control);
                        control.RenderControl(htmlWriter);
                        newPage.Controls.Remove(control);
                        HttpContext.Current.Handler = originalHandler;
                    }
                    result = sb.ToString();
                }
                catch { }
            }
            finally
            {
                stringWriter.Dispose();
                htmlWriter.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Looks the config tag up by name in the layout module; a null or empty name returns null
        /// without a lookup.
        /// </summary>
        public object GetConfig(string config)
        {
            object result = null;
            if (config != null && config != string.Empty) result = layoutModule.GetTag(config);
            return result;
        }

        /// <summary>
        /// Reads one property of a named config tag. Any exception from the layout module becomes
        /// null, so a failure looks the same as a missing value to callers.
        /// </summary>
        public object GetConfigValue(string config, string property)
        {
            try
            {
                return layoutModule.GetConfigValue(config, property);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Typed read: a null value gives DefaultValue, and anything else goes through
        /// ConvertValue, which also falls back to the default. For example "1" read as bool gives
        /// true and "abc" read as int gives DefaultValue. Unlike the other overloads, exceptions
        /// from the layout module are not caught.
        /// </summary>
        public object GetConfigValue(string config, string property, Type type, object DefaultValue)
        {
            object result = layoutModule.GetConfigValue(config, property);
            if (result == null) result = DefaultValue;
            else result = ConvertValue(result, type, DefaultValue);
            return result;
        }

        /// <summary>
        /// The config object must be a Tag; a wrong type makes the cast throw, and that exception
        /// also ends as null.
        /// </summary>
        public object GetConfigValue(object config, string property)
        {
            try
            {
                return layoutModule.GetConfigValue((Tag)config, property);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the property across several config tags through the layout module; any exception
        /// becomes null.
        /// </summary>
        public object GetConfigValue(List<object> configs, string property)
        {
            try
            {
                return layoutModule.GetConfigValue(configs, property);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// IgnoreValue is handed to the layout module unchanged; any exception becomes null.
        /// </summary>
        public object GetConfigValue(List<object> configs, string property, string IgnoreValue)
        {
            try
            {
                return layoutModule.GetConfigValue(configs, property, IgnoreValue);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns an empty string when there is no layout module, as during construction before it
        /// is created or after Dispose.
        /// </summary>
        public string GetTextValue(string textID)
        {
            if (layoutModule != null) return layoutModule.GetTextValue(textID);
            else return string.Empty;
        }

        public object GetProfile(int IDProfile)
        {
            return layoutModule.GetProfile(IDProfile);
        }

        /// <summary>
        /// Looks for a file in the active skin schema's directory first, then in the directory of
        /// its original schema. For example, schema "blue" with original "base" and suffix
        /// "css/a.css" checks ~/layout/schemata/blue/css/a.css, then
        /// ~/layout/schemata/base/css/a.css. Returns the first app-relative path that exists, or an
        /// empty string.
        /// </summary>
        public string GetSchemaExistsFilePath(string filePathSuffix)
        {
            Schema schema = (businessCore.ActiveSkin as Skin).Schema;
            Schema originalSchema = schema.OriginalSchema;
            string path = UrlPath.Combine(new string[] { "~/layout/schemata", schema.Directory, filePathSuffix });
            string originalPath;
            if (originalSchema == null) originalPath = string.Empty;
            else originalPath = UrlPath.Combine(new string[] { "~/layout/schemata", schema.OriginalSchema.Directory, filePathSuffix });
            // Page.Server maps the virtual path to disk, so Page must be set before this is
            // called.
            if (File.Exists(Page.Server.MapPath(path))) return path;
            else if (originalPath != string.Empty && File.Exists(Page.Server.MapPath(originalPath))) return originalPath;
            else return string.Empty;
        }

        /// <summary>
        /// True only for a non-null profile whose ID differs from the one stored in the session; a
        /// null profile never counts as a change.
        /// </summary>
        private bool ProfileChanged(Profile profile)
        {
            return profile != null && ActualProfileID != profile.IDProfile;
        }

        /// <summary>
        /// Compares the skin ID in the session, 0 when unset, with the ID of the skin active on the
        /// business core.
        /// </summary>
        private bool SkinChanged()
        {
            return (int)LoadDataFromSession("Skin.IDSkin", 0) != ((Skin)businessCore.ActiveSkin).IDSkin;
        }

        /// <summary>
        /// Stores the business session and account IDs in the ASP.NET session, then switches to the
        /// account's language when it has one, int.MinValue meaning none. Errors while loading the
        /// account are ignored so login can go on.
        /// </summary>
        public void UpdateSessionParams(Session session)
        {
            SaveDataToSession("BusinessCore.Session.IDSession", session.IDSession);
            SaveDataToSession("BusinessCore.Session.IDAccount", session.IDAccount);
            try
            {
                Account account = businessCore.GetAccount(session.IDAccount);
                if (account.IDLanguage != int.MinValue) SetActiveLanguageToBusinessCore(account.Language);
            }
            catch { }
        }

        /// <summary>
        /// Does nothing when there is no HTTP session. Existing entries are replaced through the
        /// indexer and new ones are added.
        /// </summary>
        public void SaveDataToSession(string name, object value)
        {
            if (FrontEndSession != null)
            {
                if (FrontEndSession[name] != null) FrontEndSession[name] = value;
                else FrontEndSession.Add(name, value);
            }
        }

        /// <summary>
        /// Unlike SaveDataToSession this does not check for a missing session, so it needs an HTTP
        /// context with session state.
        /// </summary>
        public object LoadDataFromSession(string name)
        {
            return FrontEndSession[name];
        }

        /// <summary>
        /// Returns defaultvalue when the key is missing or holds null. The typed getters cast the
        /// result, so a stored value of another type throws InvalidCastException.
        /// </summary>
        public object LoadDataFromSession(string name, object defaultvalue)
        {
            return FrontEndSession[name] ?? defaultvalue;
        }

        /// <summary>
        /// Enumerating HttpSessionState yields its keys. The prefix match ignores case, and the
        /// result is a new Hashtable mapping each matching key to its value.
        /// </summary>
        public object LoadAllDataFromSessionWithKeyPrefix(string prefix)
        {
            Hashtable result = new Hashtable();
            IEnumerator enumerator = FrontEndSession.GetEnumerator();
            while (enumerator.MoveNext())
            {
                string key = (string)enumerator.Current;
                if (key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) result.Add(key, FrontEndSession[key]);
            }
            return result;
        }

        /// <summary>
        /// Keys whose value is null stay in place, and nothing happens when there is no session.
        /// </summary>
        public void RemoveDataFromSession(string name)
        {
            if (FrontEndSession != null && FrontEndSession[name] != null) FrontEndSession.Remove(name);
        }

        /// <summary>
        /// The keys are copied to an array first, so entries can be removed inside the loop without
        /// touching the enumeration.
        /// </summary>
        public void RemoveAllDataFromSessionWithKeyPrefix(string prefix)
        {
            string[] keys = new string[FrontEndSession.Count];
            FrontEndSession.CopyTo(keys, 0);
            foreach (string key in keys)
            {
                if (key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) FrontEndSession.Remove(key);
            }
        }

        public Level GetParentForActualLevel(EnumLevelType levelType)
        {
            return null;
        }

        /// <summary>
        /// Falls back to the business layer's root level when the session has none. The fallback is
        /// an argument, so it is evaluated, and the root level fetched, on every read.
        /// </summary>
        public int RootLevelID
        {
            get { return (int)LoadDataFromSession("BusinessLayer.RootLevel.IDLevel", businessCore.GetLevelRoot().IDLevel); }
            set { SaveDataToSession("BusinessLayer.RootLevel.IDLevel", value); }
        }

        /// <summary>
        /// Reads the department level from the session, working it out on first use from the
        /// current level: its department's ID, or the level's own ID when it has no department. The
        /// computed value is stored as a string while the setter stores an int; int.Parse of
        /// ToString reads either. A failed lookup, or no session at all, gives ActualLevelID.
        /// </summary>
        public int ActualDepartmentID
        {
            get
            {
                if (FrontEndSession != null)
                {
                    if (FrontEndSession["BusinessLayer.Level.Department.IDLevel"] != null)
                        return int.Parse(FrontEndSession["BusinessLayer.Level.Department.IDLevel"].ToString());
                    else
                    {
                        try
                        {
                            Level level = businessCore.GetLevel(ActualLevelID, true);
                            int departmentID = level.Department != null ? level.Department.IDLevel : level.IDLevel;
                            FrontEndSession.Add("BusinessLayer.Level.Department.IDLevel", departmentID.ToString());
                            return departmentID;
                        }
                        catch
                        {
                            return ActualLevelID;
                        }
                    }
                }
                else return ActualLevelID;
            }
            set { SaveDataToSession("BusinessLayer.Level.Department.IDLevel", value); }
        }

        /// <summary>
        /// Same scheme as ActualDepartmentID, using the current level's categorization instead of
        /// its department.
        /// </summary>
        public int ActualCategorizationID
        {
            get
            {
                if (FrontEndSession != null)
                {
                    if (FrontEndSession["BusinessLayer.Level.Categorization.IDLevel"] != null)
                        return int.Parse(FrontEndSession["BusinessLayer.Level.Categorization.IDLevel"].ToString());
                    else
                    {
                        try
                        {
                            Level level = businessCore.GetLevel(ActualLevelID, true);
                            int categorizationID = level.Categorization != null ? level.Categorization.IDLevel : level.IDLevel;
                            FrontEndSession.Add("BusinessLayer.Level.Categorization.IDLevel", categorizationID.ToString());
                            return categorizationID;
                        }
                        catch
                        {
                            return ActualLevelID;
                        }
                    }
                }
                else return ActualLevelID;
            }
            set { SaveDataToSession("BusinessLayer.Level.Categorization.IDLevel", value); }
        }

        /// <summary>
        /// 0 when unset; EnsureProfileChanges sets it from the profile's default level when the
        /// profile changes.
        /// </summary>
        public int DefaultLevelID
        {
            get { return (int)LoadDataFromSession("BusinessLayer.DefaultLevel.IDLevel", 0); }
        }

        /// <summary>
        /// A positive domain default, set after a pre-action level change, wins; otherwise the
        /// profile default is used. For example, domain 0 and profile 15 give 15.
        /// </summary>
        public int DefaultLevelIDForDomain
        {
            get
            {
                int levelID = (int)LoadDataFromSession("Domain.DefaultLevel.IDLevel", 0);
                if (levelID <= 0) levelID = DefaultLevelID;
                return levelID;
            }
        }

        /// <summary>
        /// Read-only here; SetActualLevelID changes it together with the cached level,
        /// categorization and department.
        /// </summary>
        public int ActualLevelID
        {
            get { return (int)LoadDataFromSession("BusinessLayer.Level.IDLevel", 0); }
        }

        private void SetDefaultLevel(int LevelID)
        {
            SaveDataToSession("BusinessLayer.DefaultLevel.IDLevel", LevelID);
        }

        /// <summary>
        /// Set after a pre-action level change so later visits to the welcome page return to that
        /// level.
        /// </summary>
        private void SetDefaultLevelForDomain(int LevelID)
        {
            SaveDataToSession("Domain.DefaultLevel.IDLevel", LevelID);
        }

        public void SetActualLevelID(int LevelID)
        {
            SetActualLevelID(LevelID, true);
        }

        /// <summary>
        /// Saves the level ID, loads the level, and recomputes the categorization and department
        /// from it, each falling back to the level's own ID. The skin is applied again only when
        /// SetActiveSkin is true.
        /// </summary>
        public void SetActualLevelID(int LevelID, bool SetActiveSkin)
        {
            SaveDataToSession("BusinessLayer.Level.IDLevel", LevelID);
            actualLevel = businessCore.GetLevel(LevelID, true);
            ActualCategorizationID = actualLevel.Categorization != null ? actualLevel.Categorization.IDLevel : actualLevel.IDLevel;
            ActualDepartmentID = actualLevel.Department != null ? actualLevel.Department.IDLevel : actualLevel.IDLevel;
            // EnsureProfileChanges passes false because it applies the skin itself right
            // afterwards.
            if (SetActiveSkin) SetActiveSkinToBusinessCore();
        }

        /// <summary>
        /// int.MinValue means no product list level is chosen; the welcome page resets it to that
        /// value.
        /// </summary>
        public int ProductListLevelID
        {
            get { return (int)LoadDataFromSession("ProductList.Level.IDLevel", int.MinValue); }
            set { SaveDataToSession("ProductList.Level.IDLevel", value); }
        }

        /// <summary>
        /// Keeps the Level object in a field and reloads it only when the session's level ID has
        /// changed; a failed load gives null.
        /// </summary>
        public Level SelectedLevel
        {
            get
            {
                if (actualLevel == null || actualLevel.IDLevel != ActualLevelID)
                {
                    try
                    {
                        actualLevel = BusinessCore.GetLevel(ActualLevelID, true);
                    }
                    catch (Exception)
                    {
                        actualLevel = null;
                    }
                }
                return actualLevel;
            }
        }

        /// <summary>
        /// Loaded again on every read, without caching; any failure gives null.
        /// </summary>
        public Level SelectedDepartment
        {
            get
            {
                try
                {
                    return businessCore.GetLevel(ActualDepartmentID, true);
                }
                catch
                {
                    return null;
                }
            }
        }

        public Level SelectedCategorization
        {
            get
            {
                try
                {
                    return businessCore.GetLevel(ActualCategorizationID, true);
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Per-session map from level ID to visit count, stored under VisitedLevelsTable.
        /// </summary>
        private Hashtable VisitedLevels
        {
            get { return (Hashtable)FrontEndSession["VisitedLevelsTable"]; }
            set
            {
                if (FrontEndSession["VisitedLevelsTable"] != null) FrontEndSession["VisitedLevelsTable"] = value;
                else FrontEndSession.Add("VisitedLevelsTable", value);
            }
        }

        /// <summary>
        /// True only when the level is the current one and its count is above 1. For example a
        /// count of 1 gives false and a count of 2 gives true.
        /// </summary>
        public bool LevelFirstTimeVisited(int IDLevel)
        {
            if (VisitedLevels != null && VisitedLevels.ContainsKey(IDLevel) && ActualLevelID == IDLevel && (int)VisitedLevels[IDLevel] > 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The Hashtable is the object held in the session, so incrementing it in place updates the
        /// stored table without writing it back.
        /// </summary>
        public void UpdateVisitedLevels(int IDLevel)
        {
            if (VisitedLevels == null) VisitedLevels = new Hashtable();
            if (VisitedLevels.ContainsKey(IDLevel)) VisitedLevels[IDLevel] = (int)VisitedLevels[IDLevel] + 1;
            else VisitedLevels.Add(IDLevel, 1);
        }

        public int ActualProfileID
        {
            get { return (int)LoadDataFromSession("LayoutModule.Profile.IDProfile", 0); }
            set { SaveDataToSession("LayoutModule.Profile.IDProfile", value); }
        }

        /// <summary>
        /// GetActionResult updates it only for results that can be cached, moving the old value to
        /// LastPageIdentifier.
        /// </summary>
        public string ActualPageIdentifier
        {
            get { return (string)LoadDataFromSession("ActualPageIdentifier", string.Empty); }
            set { SaveDataToSession("ActualPageIdentifier", value); }
        }

        public string LastPageIdentifier
        {
            get { return (string)LoadDataFromSession("LastPageIdentifier", string.Empty); }
            set { SaveDataToSession("LastPageIdentifier", value); }
        }

        private bool PageIdentChanged()
        {
            return LastPageIdentifier.Equals(ActualPageIdentifier, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Set from the active skin's template set by SetActiveSkinToBusinessCore; bare template
        /// file names are resolved inside this directory.
        /// </summary>
        public string ActualTemplateSetDirectory
        {
            get { return (string)LoadDataFromSession("TemplateSet.Directory", string.Empty); }
            set { SaveDataToSession("TemplateSet.Directory", value); }
        }

        /// <summary>
        /// int.MinValue until a skin has been applied to the business core.
        /// </summary>
        public int ActualTemplateSetID
        {
            get { return (int)LoadDataFromSession("TemplateSet.ID", int.MinValue); }
            set { SaveDataToSession("TemplateSet.ID", value); }
        }

        /// <summary>
        /// 0 means no skin is stored; GetSkin then asks the layout module for the active profile's
        /// skin.
        /// </summary>
        public int ActualSkinID
        {
            get { return (int)LoadDataFromSession("Skin.IDSkin", 0); }
            set { SaveDataToSession("Skin.IDSkin", value); }
        }

        /// <summary>
        /// Uses the skin stored in the session when its ID is positive, otherwise the skin the
        /// layout module picks for the active profile.
        /// </summary>
        private Skin GetSkin()
        {
            return ActualSkinID > 0 ? layoutModule.GetSkin(ActualSkinID) : layoutModule.GetSkin((Profile)businessCore.ActiveProfile);
        }

        public Hashtable SkinsTable
        {
            get { return (Hashtable)LoadDataFromSession("SkinsTable"); }
            set { SaveDataToSession("SkinsTable", value); }
        }

        public int ActualProductID
        {
            get { return (int)LoadDataFromSession("BusinessLayer.Product.IDProduct", 0); }
            set { SaveDataToSession("BusinessLayer.Product.IDProduct", value); }
        }

        /// <summary>
        /// int.MinValue until SetLanguageAndCurrency stores a language ID.
        /// </summary>
        public int ActualLanguageID
        {
            get { return (int)LoadDataFromSession("BusinessCore.ActiveLanguage.IDLanguage", int.MinValue); }
            set { SaveDataToSession("BusinessCore.ActiveLanguage.IDLanguage", value); }
        }

        /// <summary>
        /// int.MinValue until SetActiveCurrencyToBusinessCore stores the currency for the active
        /// language.
        /// </summary>
        public int ActualCurrencyID
        {
            get { return (int)LoadDataFromSession("BusinessLayer.Currency.IDCurrency", int.MinValue); }
            set { SaveDataToSession("BusinessLayer.Currency.IDCurrency", value); }
        }

        /// <summary>
        /// Session copy of the mainbar template path recorded by GetLayoutInfo(pageIdent, request).
        /// </summary>
        public string LastMainTemplate
        {
            get { return (string)LoadDataFromSession("LastMainBar", string.Empty); }
            set { SaveDataToSession("LastMainBar", value); }
        }

        public int ActualManufacturerID
        {
            get { return (int)LoadDataFromSession("BusinessLayer.Manufacturer.IDManufacturer", int.MinValue); }
            set { SaveDataToSession("BusinessLayer.Manufacturer.IDManufacturer", value); }
        }

        public int ActualSupplierID
        {
            get { return (int)LoadDataFromSession("BusinessLayer.Supplier.IDSupplier", int.MinValue); }
            set { SaveDataToSession("BusinessLayer.Supplier.IDSupplier", value); }
        }

        /// <summary>
        /// Defaults to the InitialTemplate value of the Basic1 config; that default is read on
        /// every access, even when the session holds a value.
        /// </summary>
        public string ActualProductListDisplayType
        {
            get { return (string)LoadDataFromSession("Products.Display.Type", Convert.ToString(GetConfigValue("Basic1", "InitialTemplate"))); }
            set { SaveDataToSession("Products.Display.Type", value); }
        }

        public string SearchPhrase
        {
            get { return (string)LoadDataFromSession("SearchPhrase", string.Empty); }
            set { SaveDataToSession("SearchPhrase", value); }
        }

        /// <summary>
        /// Written by GetActionParameters with the action chosen for the current request.
        /// </summary>
        public string CurrectAction
        {
            get { return (string)LoadDataFromSession("CurrentAction", string.Empty); }
            set { SaveDataToSession("CurrentAction", value); }
        }

        /// <summary>
        /// Copied from each action result in GetActionResult; null when no result has set it.
        /// </summary>
        public InShopNextAction NextAction
        {
            get { return (InShopNextAction)LoadDataFromSession("NextAction"); }
            set { SaveDataToSession("NextAction", value); }
        }

        /// <summary>
        /// Defaults to 1 when the session has no value.
        /// </summary>
        public int ProductListPageIndex
        {
            get { return (int)LoadDataFromSession("ProductListPageIndex", 1); }
            set { SaveDataToSession("ProductListPageIndex", value); }
        }

        public int ProductDetailPageIndex
        {
            get { return (int)LoadDataFromSession("ProductDetailPageIndex", 1); }
            set { SaveDataToSession("ProductDetailPageIndex", value); }
        }

        /// <summary>
        /// Filters built from the profile that apply to every listing; created empty on first read
        /// and stored in the session. Returns null when there is no session.
        /// </summary>
        public LayoutFilters FullTimeFilters
        {
            get
            {
                if (FrontEndSession != null)
                {
                    if (FrontEndSession["FullTimeFilters"] != null) return (LayoutFilters)FrontEndSession["FullTimeFilters"];
                    else
                    {
                        FrontEndSession.Add("FullTimeFilters", new LayoutFilters());
                        return (LayoutFilters)FrontEndSession["FullTimeFilters"];
                    }
                }
                else return null;
            }
            set
            {
                if (FrontEndSession != null)
                {
                    if (FrontEndSession["FullTimeFilters"] != null) FrontEndSession["FullTimeFilters"] = value;
                    else FrontEndSession.Add("FullTimeFilters", value);
                }
            }
        }

        /// <summary>
        /// Filters from explicit user choices, such as the ordering set by the SetOrdering*
        /// methods; created empty on first read, and null without a session.
        /// </summary>
        public LayoutFilters AppliedFilters
        {
            get
            {
                if (FrontEndSession != null)
                {
                    if (FrontEndSession["AppliedFilters"] != null) return (LayoutFilters)FrontEndSession["AppliedFilters"];
                    else
                    {
                        FrontEndSession.Add("AppliedFilters", new LayoutFilters());
                        return (LayoutFilters)FrontEndSession["AppliedFilters"];
                    }
                }
                else return null;
            }
            set
            {
                if (FrontEndSession != null)
                {
                    if (FrontEndSession["AppliedFilters"] != null) FrontEndSession["AppliedFilters"] = value;
                    else FrontEndSession.Add("AppliedFilters", value);
                }
            }
        }

        /// <summary>
        /// int.MinValue means no page size is stored, whether the key is missing or there is no
        /// session.
        /// </summary>
        public int CountItemsOnPage
        {
            get
            {
                if (FrontEndSession != null)
                {
                    if (FrontEndSession["CountItemsOnPage"] != null) return (int)FrontEndSession["CountItemsOnPage"];
                    else return int.MinValue;
                }
                else return int.MinValue;
            }
            set
            {
                if (FrontEndSession != null)
                {
                    if (FrontEndSession["CountItemsOnPage"] != null) FrontEndSession["CountItemsOnPage"] = value;
                    else FrontEndSession.Add("CountItemsOnPage", value);
                }
            }
        }

        /// <summary>
        /// Filters from the latest search, with a separate tree for parameter constraints; created
        /// empty on first read and cleared when the welcome page is shown.
        /// </summary>
        public LayoutFilters SearchFilters
        {
            get
            {
                if (FrontEndSession != null)
                {
                    if (FrontEndSession["SearchFilters"] != null) return (LayoutFilters)FrontEndSession["SearchFilters"];
                    else
                    {
                        FrontEndSession.Add("SearchFilters", new LayoutFilters());
                        return (LayoutFilters)FrontEndSession["SearchFilters"];
                    }
                }
                else return null;
            }
            set
            {
                if (FrontEndSession != null)
                {
                    if (FrontEndSession["SearchFilters"] != null) FrontEndSession["SearchFilters"] = value;
                    else FrontEndSession.Add("SearchFilters", value);
                }
            }
        }

        /// <summary>
        /// Constraints from the full-time, applied and search filters are all added to the
        /// collection's view filter; ApplyAllOrdering then picks a single source for the ordering.
        /// </summary>
        public void ApplyAllFilters(BasicCollection collection, bool SetDefaultOrdering)
        {
            ApplyFullTimeFilters(collection);
            ApplyAppliedFilters(collection);
            ApplySearchFilters(collection);
            ApplyAllOrdering(collection, SetDefaultOrdering);
        }

        /// <summary>
        /// Search ordering beats applied ordering. The configured default is used only when neither
        /// has ordering, the collection has none yet and SetDefaultOrdering is true.
        /// </summary>
        private void ApplyAllOrdering(BasicCollection collection, bool SetDefaultOrdering)
        {
            if (SearchFilters.HasOrdering) SetViewFilterOrdering(collection, SearchFilters.Ordering);
            else if (AppliedFilters.HasOrdering) SetViewFilterOrdering(collection, AppliedFilters.Ordering);
            else if (collection.ViewFilter.Ordering.Count == 0 && SetDefaultOrdering) ApplyDefaultOrdering(collection);
        }

        /// <summary>
        /// Builds one condition from the Basic1 config: ImplicitOrdering, default ProductName, and
        /// IsDescOrdering, default ascending.
        /// </summary>
        private void ApplyDefaultOrdering(BasicCollection collection)
        {
            ArrayList orderingList = new ArrayList();
            string implicitOrdering = (string)GetConfigValue("Basic1", "ImplicitOrdering");
            if (implicitOrdering == null) implicitOrdering = "ProductName";
            OrderCondition condition = new OrderCondition(implicitOrdering, 1);
            object isDesc = GetConfigValue("Basic1", "IsDescOrdering");
            // IsDescOrdering must be stored as a bool here; any other type makes this cast throw.
            if (isDesc != null) condition.OrderType = (bool)isDesc;
            else condition.OrderType = false;
            orderingList.Add(condition);
            SetViewFilterOrdering(collection, orderingList);
        }

        /// <summary>
        /// Depth-first search of the constraint tree. Leaves are SelectConditions whose constraint
        /// name is compared ignoring case and, when valueCheck is set, whose PossibleValues must
        /// equal Value's string form. Every other node is searched recursively.
        /// </summary>
        private bool FindConstraint(InshopTreeNode root, string constraint, object Value, bool valueCheck)
        {
            SelectCondition condition = null;
            for (int i = 0; i < root.Nodes.Count; i++)
            {
                if (root.Nodes[i].Data is SelectCondition)
                {
                    condition = root.Nodes[i].Data as SelectCondition;
                    if (condition.Constraint.ToLower() == constraint.ToLower())
                    {
                        if (valueCheck)
                        {
                            if (condition.PossibleValues == Convert.ToString(Value)) return true;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    if (FindConstraint(root.Nodes[i], constraint, Value, valueCheck)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same walk as FindConstraint, but the first matching leaf is removed from its parent's
        /// node list and the search stops.
        /// </summary>
        public bool RemoveConstraint(InshopTreeNode root, string constraint, object Value, bool valueCheck)
        {
            SelectCondition condition = null;
            for (int i = 0; i < root.Nodes.Count; i++)
            {
                if (root.Nodes[i].Data is SelectCondition)
                {
                    condition = root.Nodes[i].Data as SelectCondition;
                    if (condition.Constraint.ToLower() == constraint.ToLower())
                    {
                        if (valueCheck)
                        {
                            if (condition.PossibleValues == Convert.ToString(Value))
                            {
                                root.Nodes.RemoveAt(i);
                                return true;
                            }
                        }
                        else
                        {
                            root.Nodes.RemoveAt(i);
                            return true;
                        }
                    }
                }
                else
                {
                    if (RemoveConstraint(root.Nodes[i], constraint, Value, valueCheck)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The parameter tree's top level holds pairs: node i names the property and node i+1 holds
        /// either one value or several value children. With several values, matching children are
        /// removed and the pair is dropped once it has none left. With a single value, a match
        /// removes the whole pair. For example [prop 5, values {red, blue}] with idproperty 5 and
        /// Value "red" becomes [prop 5, values {blue}].
        /// </summary>
        public bool RemoveParamConstraint(int idproperty, object Value, bool valueCheck)
        {
            KeyValuePair<int, string> paramItem;
            bool removed = false;
            // Steps by two over the pairs; a lone trailing node with no partner is never read.
            for (int i = 0; i <= SearchFilters.ParamsConstraints.Nodes.Count - 2; i += 2)
            {
                InshopTreeNode propertyNode = SearchFilters.ParamsConstraints.Nodes[i];
                InshopTreeNode valueNode = SearchFilters.ParamsConstraints.Nodes[i + 1];
                if (valueNode.Nodes.Count > 1)
                {
                    // Walking the children backwards lets RemoveAt(j) run without skipping the
                    // next child.
                    for (int j = valueNode.Nodes.Count - 1; j >= 0; j--)
                    {
                        InshopTreeNode childNode = valueNode.Nodes[j];
                        paramItem = GetParamItem(propertyNode, childNode);
                        if (paramItem.Key == idproperty)
                        {
                            if (valueCheck)
                            {
                                // String.CompareTo(object) needs Value to be a string; any other
                                // type throws ArgumentException.
                                if (paramItem.Value.CompareTo(Value) == 0)
                                {
                                    valueNode.Nodes.RemoveAt(j);
                                    removed = true;
                                }
                            }
                            else
                            {
                                valueNode.Nodes.RemoveAt(j);
                                removed = true;
                            }
                        }
                    }
                    if (valueNode.Nodes.Count == 0)
                    {
                        // The value node is removed before the property node, so index i still
                        // points at the property node for the second RemoveAt.
                        SearchFilters.ParamsConstraints.Nodes.RemoveAt(i + 1);
                        SearchFilters.ParamsConstraints.Nodes.RemoveAt(i);
                        break;
                    }
                }
                else
                {
                    paramItem = GetParamItem(propertyNode, valueNode);
                    if (paramItem.Key == idproperty)
                    {
                        if (valueCheck)
                        {
                            if (paramItem.Value.CompareTo(Value) == 0)
                            {
                                SearchFilters.ParamsConstraints.Nodes.RemoveAt(i + 1);
                                SearchFilters.ParamsConstraints.Nodes.RemoveAt(i);
                                removed = true;
                                break;
                            }
                        }
                        else
                        {
                            SearchFilters.ParamsConstraints.Nodes.RemoveAt(i + 1);
                            SearchFilters.ParamsConstraints.Nodes.RemoveAt(i);
                            removed = true;
                            break;
                        }
                    }
                }
            }
            return removed;
        }

        /// <summary>
        /// Searches only the general constraint tree; parameter constraints are never looked at
        /// here.
        /// </summary>
        public bool IsAppledConstraint(string constraint, object Value, bool valueCheck)
        {
            bool result = false;
            if (SearchFilters != null && SearchFilters.HasConstraints)
            {
                result = FindConstraint(SearchFilters.Constraints.Root, constraint, Value, valueCheck);
            }
            return result;
        }

        public string GetParamSearchValue(int idproperty)
        {
            return GetParamSearchValue(idproperty, null);
        }

        /// <summary>
        /// A null searchOperator matches any operator; otherwise the first pair for the property
        /// whose value node uses that operator wins.
        /// </summary>
        public string GetParamSearchValue(int idproperty, EnumSearchOperator? searchOperator)
        {
            if (SearchFilters != null && SearchFilters.ParamsConstraints.Nodes.Count >= 2)
            {
                return GetParamSearchValue(SearchFilters, idproperty, searchOperator);
            }
            else return null;
        }

        /// <summary>
        /// Reads one property/value pair. The property ID is parsed from node1's first child. The
        /// value is taken from node2 itself when it is a leaf condition, otherwise from its first
        /// child. Percent signs are stripped, e.g. "%red%" becomes "red".
        /// </summary>
        private KeyValuePair<int, string> GetParamItem(InshopTreeNode node1, InshopTreeNode node2)
        {
            int idProperty = int.Parse(((SelectCondition)node1.Nodes[0].Data).PossibleValues);
            string value = string.Empty;
            if (node2.Nodes.Count == 0 && node2.Data is SelectCondition)
            {
                value = ((SelectCondition)node2.Data).PossibleValues;
            }
            else value = ((SelectCondition)node2.Nodes[0].Data).PossibleValues;
            value = value.Replace("%", string.Empty);
            KeyValuePair<int, string> result = new KeyValuePair<int, string>(idProperty, value);
            return result;
        }

        private string GetParamSearchValue(LayoutFilters SearchFilters, int idproperty)
        {
            return GetParamSearchValue(SearchFilters, idproperty, null);
        }

        /// <summary>
        /// Scans the pairs in order and returns the value of the first pair for idproperty whose
        /// operator matches; null when none match or the tree has fewer than two nodes.
        /// </summary>
        private string GetParamSearchValue(LayoutFilters SearchFilters, int idproperty, EnumSearchOperator? searchOperator)
        {
            if (SearchFilters.ParamsConstraints.Nodes.Count >= 2)
            {
                KeyValuePair<int, string> paramItem;
                for (int i = 0; i <= SearchFilters.ParamsConstraints.Nodes.Count - 2; i += 2)
                {
                    InshopTreeNode propertyNode = SearchFilters.ParamsConstraints.Nodes[i];
                    InshopTreeNode valueNode = SearchFilters.ParamsConstraints.Nodes[i + 1];
                    paramItem = GetParamItem(propertyNode, valueNode);
                    if (paramItem.Key == idproperty)
                    {
                        bool matches = true;
                        if (searchOperator.HasValue)
                        {
                            EnumSearchOperator nodeOperator;
                            if (valueNode.Nodes.Count == 0 && valueNode.Data is SelectCondition)
                            {
                                nodeOperator = (EnumSearchOperator)((SelectCondition)valueNode.Data).SearchOperator;
                            }
                            else nodeOperator = (EnumSearchOperator)((SelectCondition)valueNode.Nodes[0].Data).SearchOperator;
                            matches = searchOperator.Value == nodeOperator;
                        }
                        if (matches) return paramItem.Value;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Adds each profile filter's database condition tree and ordering to the full-time
        /// filters. Condition nodes already present by ID are skipped, and ordering entries already
        /// in the list are not added again, so repeated calls for one profile add no duplicates.
        /// </summary>
        public void SetFullTimeFilters(object objProfile)
        {
            Profile profile = (Profile)objProfile;
            ProfileFilter profileFilter = null;
            InshopTreeNode rootNode = FullTimeFilters.Constraints.Root;
            for (int i = 0; i < profile.Filters.Count; i++)
            {
                profileFilter = (ProfileFilter)profile.Filters[i];
                SetDbConstraints(profileFilter.Filter.SelectConditionNode, rootNode);
                SetDbOrdering(profileFilter.Filter.OrderConditions, FullTimeFilters.Ordering);
            }
        }

        /// <summary>
        /// Adds the full-time constraint tree under the parent of the collection's filter root;
        /// nothing is added when there are no constraints.
        /// </summary>
        public void ApplyFullTimeFilters(BasicCollection collection)
        {
            if (FullTimeFilters.HasConstraints)
                SetViewFilter(collection, collection.ViewFilter.FilterRoot.Parent, FullTimeFilters.Constraints.Root);
        }

        public void SetAppliedFilters(InshopSearchTable searchTable, ArrayList orderingList)
        {
            SetAdHocFilters(AppliedFilters, searchTable, orderingList);
        }

        public void SetAppliedFilters(InshopSearchTable searchTable)
        {
            SetAdHocFilters(AppliedFilters, searchTable);
        }

        public void SetAppliedFilters(ArrayList orderingList)
        {
            SetAdHocFilters(AppliedFilters, orderingList);
        }

        /// <summary>
        /// Same attachment point as the full-time filters; the applied constraints are added
        /// alongside them.
        /// </summary>
        public void ApplyAppliedFilters(BasicCollection collection)
        {
            if (AppliedFilters.HasConstraints)
                SetViewFilter(collection, collection.ViewFilter.FilterRoot.Parent, AppliedFilters.Constraints.Root);
        }

        /// <summary>
        /// Reports the first non-empty ordering constraint. Applied filters are read after search
        /// filters and overwrite the search result whenever they have ordering. The configured
        /// implicit ordering, default ProductName, fills in when the result is still empty.
        /// </summary>
        public string ActualOrdering
        {
            get
            {
                string result = string.Empty;
                if (SearchFilters != null && SearchFilters.HasOrdering)
                {
                    for (int i = 0; i < SearchFilters.Ordering.Count; i++)
                    {
                        result = (SearchFilters.Ordering[i] as OrderCondition).Constraint;
                        if (!string.IsNullOrEmpty(result)) break;
                    }
                }
                if (AppliedFilters != null && AppliedFilters.HasOrdering)
                {
                    for (int i = 0; i < AppliedFilters.Ordering.Count; i++)
                    {
                        result = (AppliedFilters.Ordering[i] as OrderCondition).Constraint;
                        if (!string.IsNullOrEmpty(result)) break;
                    }
                }
                if (string.IsNullOrEmpty(result))
                {
                    result = (string)GetConfigValue("Basic1", "ImplicitOrdering");
                    if (result == null) result = "ProductName";
                }
                return result;
            }
        }

        public string ActualOrderingType
        {
            get
            {
                string result;
                if (AppliedFilters != null && AppliedFilters.HasOrdering)
                {
                    // Only the first applied ordering's direction is reported; an unset
                    // direction falls back to the configured default.
                    result = ((AppliedFilters.Ordering[0] as OrderCondition).OrderType ?? Convert.ToBoolean(GetConfigValue("Basic1", "IsDescOrdering"))) ? "DESC" : "ASC";
                }
                else
                {
                    result = Convert.ToBoolean(GetConfigValue("Basic1", "IsDescOrdering")) ? "DESC" : "ASC";
                }
                return result;
            }
        }

        public void SetSearchFilters(InshopSearchTable searchTable, ArrayList orderingList)
        {
            SetAdHocFilters(SearchFilters, searchTable, orderingList);
        }

        public void SetSearchFilters(InshopSearchTable searchTable, InshopSearchTable paramSearchTable, ArrayList orderingList)
        {
            SetAdHocFilters(SearchFilters, searchTable, paramSearchTable, orderingList);
        }

        /// <summary>
        /// True when the search holds any parameter constraint.
        /// </summary>
        public bool IsParamSearch()
        {
            return SearchFilters != null && SearchFilters.HasParamsConstraints;
        }

        /// <summary>
        /// With a property given, true only when some parameter constraint names a different
        /// property. For example, constraints on properties 5 and 7 with exceptProperty 5 give
        /// true, and constraints only on 5 give false.
        /// </summary>
        public bool IsParamSearch(Property exceptProperty)
        {
            return SearchFilters != null && hasParamsConstraintsExcept(SearchFilters, exceptProperty);
        }

        private bool hasParamsConstraintsExcept(LayoutFilters SearchFilters, Property property)
        {
            if (property == null) return SearchFilters.HasParamsConstraints;
            else
            {
                if (SearchFilters.ParamsConstraints != null && SearchFilters.ParamsConstraints.Nodes.Count > 0)
                {
                    foreach (InshopTreeNode node in SearchFilters.ParamsConstraints.Nodes)
                    {
                        if (hasPropertyExcept(node, property)) return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Recursive check over a node and its children for a PropertyID condition whose value
        /// differs from the property's ID.
        /// </summary>
        private bool hasPropertyExcept(InshopTreeNode node, Property property)
        {
            if (node.Data is SelectCondition)
            {
                SelectCondition condition = node.Data as SelectCondition;
                if (condition.Constraint == "PropertyID" && condition.PossibleValues != property.IDProperty.ToString()) return true;
            }
            if (node.Nodes != null)
            {
                foreach (InshopTreeNode childNode in node.Nodes)
                {
                    if (hasPropertyExcept(childNode, property)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Parameter constraints go under ParamFilterRoot through the overload that takes an
        /// explicit root, so they stay apart from the ordinary constraints.
        /// </summary>
        public void ApplyParamSearch(BasicCollection collection)
        {
            if (SearchFilters.HasParamsConstraints)
                SetViewFilter(collection, collection.ViewFilter.ParamFilterRoot, collection.ViewFilter.ParamFilterRoot.Parent, SearchFilters.ParamsConstraints.Root);
        }

        /// <summary>
        /// The condition for exceptProperty is skipped, so that property's own selection is left
        /// out of the filter while the others apply.
        /// </summary>
        public void ApplyParamSearch(BasicCollection collection, Property exceptProperty)
        {
            if (SearchFilters.HasParamsConstraints)
                SetViewFilter(collection, collection.ViewFilter.ParamFilterRoot, collection.ViewFilter.ParamFilterRoot.Parent, SearchFilters.ParamsConstraints.Root, exceptProperty);
        }

        /// <summary>
        /// Ordinary constraints join the main filter and parameter constraints join the parameter
        /// root; either set may be absent.
        /// </summary>
        public void ApplySearchFilters(BasicCollection collection)
        {
            if (SearchFilters.HasConstraints || SearchFilters.HasParamsConstraints)
            {
                if (SearchFilters.HasConstraints)
                    SetViewFilter(collection, collection.ViewFilter.FilterRoot.Parent, SearchFilters.Constraints.Root);
                if (SearchFilters.HasParamsConstraints)
                    SetViewFilter(collection, collection.ViewFilter.ParamFilterRoot, collection.ViewFilter.ParamFilterRoot.Parent, SearchFilters.ParamsConstraints.Root);
            }
        }

        /// <summary>
        /// Copies a database condition-node tree into the in-memory tree: a node with its
        /// conditions as leaves, then its child nodes recursively, then the node is attached to
        /// rootNode. A node whose ID is already in the tree container is skipped together with its
        /// whole subtree.
        /// </summary>
        private void SetDbConstraints(SelectConditionNode selectParentCondNode, InshopTreeNode rootNode)
        {
            if (selectParentCondNode != null && rootNode.TreeContainer.FindNode(selectParentCondNode.IDSelectConditionNode.ToString()) == null)
            {
                InshopTreeNode parentNode = new InshopTreeNode(selectParentCondNode, selectParentCondNode.IDSelectConditionNode.ToString());
                SelectConditionForParentCollection conditions = new SelectConditionForParentCollection(businessCore, "SelectConditionForParentCollection", selectParentCondNode);
                for (int i = 0; i < conditions.Count; i++)
                {
                    InshopTreeNode conditionNode = new InshopTreeNode((SelectCondition)conditions[i]);
                    parentNode.Nodes.Add(conditionNode);
                }
                SelectConditionNodeForParentCollection childNodes = new SelectConditionNodeForParentCollection(businessCore, "SelectConditionNodeForParentCollection", selectParentCondNode);
                for (int i = 0; i < childNodes.Count; i++)
                {
                    SetDbConstraints((SelectConditionNode)childNodes[i], parentNode);
                }
                rootNode.Nodes.Add(parentNode);
            }
        }

        /// <summary>
        /// Appends the database order conditions that are not yet in the list; Contains uses each
        /// condition's Equals.
        /// </summary>
        private void SetDbOrdering(OrderConditionForFilterCollection orderCondColl, ArrayList list)
        {
            if (orderCondColl != null)
            {
                for (int i = 0; i < orderCondColl.Count; i++)
                {
                    OrderCondition condition = (OrderCondition)orderCondColl[i];
                    if (!list.Contains(condition)) list.Add(condition);
                }
            }
        }

        /// <summary>
        /// Without a search table the filter is cleared. With one, its constraints are rebuilt and
        /// the ordering replaced when given. Parameter items are then added under the
        /// ParamsConstraints root.
        /// </summary>
        private void SetAdHocFilters(LayoutFilters layoutFilter, InshopSearchTable searchTable, InshopSearchTable paramSearchTable, ArrayList orderingList)
        {
            if (searchTable != null) SetAdHocFilters(layoutFilter, searchTable, orderingList);
            else layoutFilter.Clear();
            InshopTreeNode rootNode = layoutFilter.ParamsConstraints.Root;
            if (paramSearchTable != null)
            {
                foreach (InshopSearchTableItem item in paramSearchTable) SetAdHocConstraints(item, rootNode);
            }
        }

        /// <summary>
        /// Clears the filter before adding the items; the ordering is replaced only when a list is
        /// given, otherwise whatever Clear leaves stays.
        /// </summary>
        private void SetAdHocFilters(LayoutFilters layoutFilter, InshopSearchTable searchTable, ArrayList orderingList)
        {
            InshopTreeNode rootNode = layoutFilter.Constraints.Root;
            layoutFilter.Clear();
            foreach (InshopSearchTableItem item in searchTable) SetAdHocConstraints(item, rootNode);
            if (orderingList != null) layoutFilter.Ordering = orderingList;
        }

        /// <summary>
        /// Replaces the constraints only; the ordering and parameter constraints are kept. A null
        /// table leaves the constraints empty.
        /// </summary>
        private void SetAdHocFilters(LayoutFilters layoutFilter, InshopSearchTable searchTable)
        {
            InshopTreeNode rootNode = layoutFilter.Constraints.Root;
            layoutFilter.Constraints.Nodes.Clear();
            if (searchTable != null)
            {
                foreach (InshopSearchTableItem item in searchTable) SetAdHocConstraints(item, rootNode);
            }
        }

        /// <summary>
        /// Merges the ordering position by position. New positions are appended; an existing
        /// position takes the new constraint when it is non-empty and the new direction when it is
        /// set. For example, existing [Price asc] merged with [("", desc), (Name, null)] gives
        /// [Price desc, Name].
        /// </summary>
        private void SetAdHocFilters(LayoutFilters layoutFilter, ArrayList orderingList)
        {
            if (orderingList == null || orderingList.Count == 0) return;
            for (int i = 0; i < orderingList.Count; i++)
            {
                OrderCondition newCondition = (OrderCondition)orderingList[i];
                // Count - 1 < i means position i does not exist yet, so the new condition is
                // appended.
                if (layoutFilter.Ordering.Count - 1 < i)
                {
                    layoutFilter.Ordering.Add(newCondition);
                }
                else
                {
                    OrderCondition existingCondition = (OrderCondition)layoutFilter.Ordering[i];
                    if (newCondition.Constraint != string.Empty && existingCondition.Constraint != newCondition.Constraint)
                    {
                        existingCondition.Constraint = newCondition.Constraint;
                    }
                    if (newCondition.OrderType.HasValue && (!existingCondition.OrderType.HasValue || existingCondition.OrderType.Value != newCondition.OrderType.Value))
                    {
                        existingCondition.OrderType = newCondition.OrderType;
                    }
                }
            }
        }

        /// <summary>
        /// Splits a semicolon list into ordered conditions and merges them into the applied
        /// ordering. For example "Price;ProductName" gives Price at position 0 and ProductName at
        /// position 1.
        /// </summary>
        public void SetOrderingConstraint(string constraint)
        {
            ArrayList orderingList = new ArrayList();
            string[] constraints = constraint.Split(';');
            for (int i = 0; i < constraints.Length; i++)
            {
                OrderCondition condition = new OrderCondition(constraints[i], i);
                orderingList.Add(condition);
            }
            SetAppliedFilters(orderingList);
        }

        /// <summary>
        /// With notoverride, a position that already holds a different constraint keeps it, and
        /// empty or equal positions take the new one; without notoverride every position takes the
        /// new constraint.
        /// </summary>
        public void SetOrderingConstraint(string constraint, bool notoverride)
        {
            OrderCondition condition;
            ArrayList orderingList = new ArrayList();
            string[] constraints = constraint.Split(';');
            for (int i = 0; i < constraints.Length; i++)
            {
                string current = AppliedFilters.Ordering.Count > i ? (AppliedFilters.Ordering[i] as OrderCondition).Constraint : string.Empty;
                if (!notoverride || current == string.Empty || current.Equals(constraints[i], StringComparison.OrdinalIgnoreCase))
                    condition = new OrderCondition(constraints[i], i);
                else
                    condition = new OrderCondition(current, i);
                orderingList.Add(condition);
            }
            SetAppliedFilters(orderingList);
        }

        /// <summary>
        /// Each item must be a bool string, where true means descending; Convert.ToBoolean throws
        /// on text such as "1". Constraints stay empty, so the merge keeps the existing ones.
        /// </summary>
        public void SetOrderingType(string orderingType)
        {
            ArrayList orderingList = new ArrayList();
            string[] types = orderingType.Split(';');
            for (int i = 0; i < types.Length; i++)
            {
                OrderCondition condition = new OrderCondition(string.Empty, i);
                condition.OrderType = Convert.ToBoolean(types[i]);
                orderingList.Add(condition);
            }
            SetAppliedFilters(orderingList);
        }

        /// <summary>
        /// Uses ConvertToSystemType, which also accepts 1 and on. With notoverride, a position
        /// whose direction is already set gets a null direction here, so the merge leaves it
        /// unchanged.
        /// </summary>
        public void SetOrderingType(string orderingType, bool notoverride)
        {
            ArrayList orderingList = new ArrayList();
            string[] types = orderingType.Split(';');
            for (int i = 0; i < types.Length; i++)
            {
                OrderCondition condition = new OrderCondition(string.Empty, i);
                if (!notoverride || AppliedFilters.Ordering.Count <= i || !(AppliedFilters.Ordering[i] as OrderCondition).OrderType.HasValue)
                    condition.OrderType = (bool)ConvertToSystemType(types[i], typeof(bool));
                orderingList.Add(condition);
            }
            SetAppliedFilters(orderingList);
        }

        /// <summary>
        /// The two lists are indexed together, so orderingType needs at least as many items as
        /// constraint or the indexing throws.
        /// </summary>
        public void SetOrderingConstraintAndType(string constraint, string orderingType, bool notoverride)
        {
            OrderCondition condition;
            ArrayList orderingList = new ArrayList();
            string[] constraints = constraint.Split(';');
            string[] types = orderingType.Split(';');
            for (int i = 0; i < constraints.Length; i++)
            {
                string current = AppliedFilters.Ordering.Count > i ? (AppliedFilters.Ordering[i] as OrderCondition).Constraint : string.Empty;
                if (!notoverride || current == string.Empty || current.Equals(constraints[i], StringComparison.OrdinalIgnoreCase))
                    condition = new OrderCondition(constraints[i], i);
                else
                    condition = new OrderCondition(current, i);
                if (!notoverride || AppliedFilters.Ordering.Count <= i || !(AppliedFilters.Ordering[i] as OrderCondition).OrderType.HasValue)
                    condition.OrderType = Convert.ToBoolean(types[i]);
                orderingList.Add(condition);
            }
            SetAppliedFilters(orderingList);
        }

        private void SetAdHocConstraintsOld(ArrayList arrSearchConstraints, ArrayList arrSearchPhrase, int intSearchOperator, InshopTreeNode rootNode)
        {
            InshopTreeNode currentNode = null;
            if (!Enum.IsDefined(typeof(EnumBindOperator), arrSearchPhrase[0]))
            {
                currentNode = new InshopTreeNode(new SelectConditionNode(EnumBindOperator.AND));
                rootNode.Nodes.Add(currentNode);
            }
            else
            {
                currentNode = rootNode;
            }
            for (int i = 0; i < arrSearchPhrase.Count; i++)
            {
                if (Enum.IsDefined(typeof(EnumBindOperator), arrSearchPhrase[i]))
                {
                    InshopTreeNode operatorNode = new InshopTreeNode(new SelectConditionNode((EnumBindOperator)Enum.Parse(typeof(EnumBindOperator), arrSearchPhrase[i].ToString().ToUpper())));
                    currentNode.Nodes.Add(operatorNode);
                    currentNode = operatorNode;
                }
                else
                {
                    currentNode.Nodes.Add(SetAdHocLeaves(arrSearchConstraints, arrSearchPhrase[i].ToString(), intSearchOperator));
                }
            }
        }

        /// <summary>
        /// Builds tree nodes from one search item. An operator item becomes a bind node with its
        /// child items nested under it. A plain item's phrases are read in order: a bind-operator
        /// name opens a nested node that later phrases go under, an EnumSearchOperator value sets
        /// the compare operator for the phrases after it, and any other phrase becomes a leaf over
        /// the item's constraints. For example ["red", "OR", "blue"] gives AND(red, OR(blue)).
        /// </summary>
        private void SetAdHocConstraints(InshopSearchTableItem item, InshopTreeNode rootNode)
        {
            InshopTreeNode currentNode = rootNode;
            int searchOperator = item.Operator;
            ArrayList phrases = item.Phrases;
            EnumBindOperator bindOperator;
            SelectConditionNode conditionNode;
            InshopTreeNode operatorNode;
            if (item is InshopSearchTableOperator)
            {
                InshopSearchTableOperator tableOperator = item as InshopSearchTableOperator;
                bindOperator = (EnumBindOperator)Enum.Parse(typeof(EnumBindOperator), tableOperator.BindOperator, true);
                conditionNode = new SelectConditionNode(bindOperator);
                operatorNode = new InshopTreeNode(conditionNode);
                rootNode.Nodes.Add(operatorNode);
                foreach (InshopSearchTableItem childItem in tableOperator.Items)
                {
                    SetAdHocConstraints(childItem, operatorNode);
                }
            }
            else
            {
                if (phrases.Count > 0)
                {
                    if (!Enum.IsDefined(typeof(EnumBindOperator), phrases[0])) phrases.Insert(0, "AND");
                }
                for (int i = 0; i < phrases.Count; i++)
                {
                    // A boxed EnumSearchOperator in the list is recognised by its type, and its
                    // int value is used for the leaves that follow.
                    if (phrases[i] is EnumSearchOperator)
                    {
                        searchOperator = (int)phrases[i];
                    }
                    else
                    {
                        string phrase = phrases[i].ToString();
                        // Enum.IsDefined on a string matches names case-sensitively, so "or"
                        // becomes a leaf phrase while "OR" opens a node.
                        if (Enum.IsDefined(typeof(EnumBindOperator), phrase))
                        {
                            bindOperator = (EnumBindOperator)Enum.Parse(typeof(EnumBindOperator), phrase, true);
                            conditionNode = new SelectConditionNode(bindOperator);
                            operatorNode = new InshopTreeNode(conditionNode);
                            currentNode.Nodes.Add(operatorNode);
                            currentNode = operatorNode;
                        }
                        else
                        {
                            InshopTreeNode leafNode = SetAdHocLeaves(item.Constraints, phrase, searchOperator);
                            if (currentNode != null) currentNode.Nodes.Add(leafNode);
                            else rootNode.Nodes.Add(leafNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One constraint gives a single leaf. Several give an OR node with one leaf per
        /// constraint, or a CONTAINSOPERATOR node when the search operator is 8. For example,
        /// constraints [Name, Code] with phrase "tv" give OR(Name tv, Code tv).
        /// </summary>
        private InshopTreeNode SetAdHocLeaves(ArrayList arrSearchConstraints, string strSearchItem, int intSearchOperator)
        {
            InshopTreeNode result = null;
            if (arrSearchConstraints.Count > 1)
            {
                InshopTreeNode leafNode;
                if (intSearchOperator == 8)
                {
                    result = new InshopTreeNode(new SelectConditionNode(EnumBindOperator.CONTAINSOPERATOR));
                    for (int i = 0; i < arrSearchConstraints.Count; i++)
                    {
                        leafNode = new InshopTreeNode(new SelectCondition(arrSearchConstraints[i].ToString(), strSearchItem, intSearchOperator));
                        result.Nodes.Add(leafNode);
                    }
                }
                else
                {
                    result = new InshopTreeNode(new SelectConditionNode(EnumBindOperator.OR));
                    for (int i = 0; i < arrSearchConstraints.Count; i++)
                    {
                        leafNode = new InshopTreeNode(new SelectCondition(arrSearchConstraints[i].ToString(), strSearchItem, intSearchOperator));
                        result.Nodes.Add(leafNode);
                    }
                }
            }
            else
            {
                // Needs at least one constraint; an empty list makes the index throw.
                result = new InshopTreeNode(new SelectCondition(arrSearchConstraints[0].ToString(), strSearchItem, intSearchOperator));
            }
            return result;
        }

        /// <summary>
        /// Walks the tree depth-first. Each node's returned bind becomes the parent of its
        /// children; leaves add filter values, and operator nodes add bind operators, placed under
        /// the explicit filterRoot when there is no parent yet.
        /// </summary>
        private void SetViewFilter(BasicCollection coll, FilterRoot filterRoot, FilterBindOperator parentBind, InshopTreeNode parentNode)
        {
            if (parentNode != null)
            {
                parentBind = SetViewFilterValue(coll, filterRoot, parentBind, parentNode);
                if (parentNode.Nodes.Count > 0)
                {
                    for (int i = 0; i < parentNode.Nodes.Count; i++) SetViewFilter(coll, filterRoot, parentBind, parentNode.Nodes[i]);
                }
            }
        }

        /// <summary>
        /// Same walk, passing exceptProperty down so its PropertyID leaf is skipped at every depth.
        /// </summary>
        private void SetViewFilter(BasicCollection coll, FilterRoot filterRoot, FilterBindOperator parentBind, InshopTreeNode parentNode, Property exceptProperty)
        {
            if (parentNode != null)
            {
                parentBind = SetViewFilterValue(coll, filterRoot, parentBind, parentNode, exceptProperty);
                if (parentNode.Nodes.Count > 0)
                {
                    for (int i = 0; i < parentNode.Nodes.Count; i++) SetViewFilter(coll, filterRoot, parentBind, parentNode.Nodes[i], exceptProperty);
                }
            }
        }

        /// <summary>
        /// Variant without an explicit root; nodes without a parent are placed on the collection's
        /// main FilterRoot.
        /// </summary>
        private void SetViewFilter(BasicCollection coll, FilterBindOperator parentBind, InshopTreeNode parentNode)
        {
            if (parentNode != null)
            {
                parentBind = SetViewFilterValue(coll, parentBind, parentNode);
                if (parentNode.Nodes.Count > 0)
                {
                    for (int i = 0; i < parentNode.Nodes.Count; i++) SetViewFilter(coll, parentBind, parentNode.Nodes[i]);
                }
            }
        }

        private FilterBindOperator SetViewFilterValue(BasicCollection collection, FilterRoot filterRoot, FilterBindOperator parentBind, InshopTreeNode parentNode)
        {
            return SetViewFilterValue(collection, filterRoot, parentBind, parentNode, null);
        }

        /// <summary>
        /// Turns one tree node into view-filter entries. A leaf adds a filter value for its
        /// constraint definition, with its compare operator, value and the current language term,
        /// unless it is the excluded property's PropertyID condition. DeliveryTime leaves use a
        /// copy of the definition with SQL from the delivery time settings when those are
        /// configured. An operator node adds a bind operator, which becomes the parent of the
        /// node's children.
        /// </summary>
        private FilterBindOperator SetViewFilterValue(BasicCollection collection, FilterRoot filterRoot, FilterBindOperator parentBind, InshopTreeNode parentNode, Property exceptProperty)
        {
            if (parentNode.Data != null)
            {
                if (parentNode.Data is SelectCondition)
                {
                    SelectCondition condition = (SelectCondition)parentNode.Data;
                    bool apply = true;
                    if (exceptProperty != null)
                    {
                        if (condition.Constraint == "PropertyID" && condition.PossibleValues == exceptProperty.IDProperty.ToString()) apply = false;
                    }
                    if (apply)
                    {
                        ConstraintDef constraintDef = businessCore.Config.GetConstraint(condition.Constraint);
                        if (condition.Constraint == "DeliveryTime")
                        {
                            if (businessCore.DeliveryTimeSettings.IsSetting)
                            {
                                ConstraintDefEx constraintDefEx = new ConstraintDefEx(constraintDef, businessCore.Config);
                                constraintDefEx.FieldSQL = businessCore.DeliveryTimeSettings.getFieldSQL();
                                constraintDef = constraintDefEx;
                            }
                        }
                        WhereFilterValue filterValue = parentBind.AddFilterValue(constraintDef);
                        // SearchOperator is stored as an int and mapped by value onto
                        // EnumCompareOperator.
                        filterValue.CompareOperator = (EnumCompareOperator)Enum.ToObject(typeof(EnumCompareOperator), condition.SearchOperator);
                        if (condition.PossibleValues != null) filterValue.Value = condition.PossibleValues;
                        filterValue.CurrentLanguageTerm = GetLanguageTerm();
                    }
                }
                else
                {
                    SelectConditionNode conditionNode = (SelectConditionNode)parentNode.Data;
                    EnumBindOperator bindOperator = (EnumBindOperator)Enum.ToObject(typeof(EnumBindOperator), conditionNode.Operator);
                    FilterBindOperator newBind;
                    if (parentBind == null) newBind = filterRoot.AddFilterOperator(bindOperator);
                    else newBind = parentBind.AddFilterOperator(bindOperator);
                    parentBind = newBind;
                }
            }
            return parentBind;
        }

        /// <summary>
        /// Maps the active language's UniqueID to a language term: CS, SK and DE have their own,
        /// while EN, null and any other code give English.
        /// </summary>
        public EnumLanguageTerm GetLanguageTerm()
        {
            string languageID = Infrastructure.BusinessCore.ActiveLanguage.UniqueID;
            if (languageID != null)
            {
                switch (languageID)
                {
                    case "EN":
                        break;
                    case "CS":
                        return EnumLanguageTerm.Czech;
                    case "SK":
                        return EnumLanguageTerm.Slovak;
                    case "DE":
                        return EnumLanguageTerm.German;
                }
            }
            return EnumLanguageTerm.English;
        }

        /// <summary>
        /// Main-filter variant: a leaf without a parent is placed under a new AND operator on the
        /// collection's FilterRoot; no language term is set and no property is excluded.
        /// </summary>
        private FilterBindOperator SetViewFilterValue(BasicCollection collection, FilterBindOperator parentBind, InshopTreeNode parentNode)
        {
            if (parentNode.Data != null)
            {
                if (parentNode.Data is SelectCondition)
                {
                    SelectCondition condition = (SelectCondition)parentNode.Data;
                    ConstraintDef constraintDef = businessCore.Config.GetConstraint(condition.Constraint);
                    if (condition.Constraint == "DeliveryTime")
                    {
                        if (businessCore.DeliveryTimeSettings.IsSetting)
                        {
                            ConstraintDefEx constraintDefEx = new ConstraintDefEx(constraintDef, businessCore.Config);
                            constraintDefEx.FieldSQL = businessCore.DeliveryTimeSettings.getFieldSQL();
                            constraintDef = constraintDefEx;
                        }
                    }
                    if (parentBind == null) parentBind = collection.ViewFilter.FilterRoot.AddFilterOperator(EnumBindOperator.AND);
                    WhereFilterValue filterValue = parentBind.AddFilterValue(constraintDef);
                    filterValue.CompareOperator = (EnumCompareOperator)Enum.ToObject(typeof(EnumCompareOperator), condition.SearchOperator);
                    if (condition.PossibleValues != null) filterValue.Value = condition.PossibleValues;
                }
                else
                {
                    SelectConditionNode conditionNode = (SelectConditionNode)parentNode.Data;
                    EnumBindOperator bindOperator = (EnumBindOperator)Enum.ToObject(typeof(EnumBindOperator), conditionNode.Operator);
                    FilterBindOperator newBind;
                    if (parentBind == null) newBind = collection.ViewFilter.FilterRoot.AddFilterOperator(bindOperator);
                    else newBind = parentBind.AddFilterOperator(bindOperator);
                    parentBind = newBind;
                }
            }
            return parentBind;
        }

        /// <summary>
        /// Replaces the collection's ordering with the list. Empty constraints use the implicit
        /// ordering, default ProductName, and unset directions use IsDescOrdering. A null or empty
        /// list leaves the current ordering untouched.
        /// </summary>
        private void SetViewFilterOrdering(BasicCollection collection, ArrayList orderingList)
        {
            if (orderingList == null || orderingList.Count == 0) return;
            collection.ViewFilter.Ordering.Clear();
            string implicitOrdering = (string)GetConfigValue("Basic1", "ImplicitOrdering");
            if (string.IsNullOrEmpty(implicitOrdering)) implicitOrdering = "ProductName";
            bool isDescDefault = Convert.ToBoolean(GetConfigValue("Basic1", "IsDescOrdering"));
            OrderCondition condition = null;
            foreach (object item in orderingList)
            {
                condition = (OrderCondition)item;
                string constraint = condition.Constraint != string.Empty ? condition.Constraint : implicitOrdering;
                bool isDesc = condition.OrderType.HasValue ? condition.OrderType.Value : isDescDefault;
                Ordering ordering = new Ordering(businessCore.Config.GetConstraint(constraint));
                ordering.IsDesc = isDesc;
                collection.ViewFilter.Ordering.Add(ordering);
            }
        }

        /// <summary>
        /// Uses the current level only when the previous page was the catalogue or price-list
        /// product listing; otherwise the root level.
        /// </summary>
        public int GetLevelID()
        {
            if (LastPageIdentifier.CompareTo("productlist_catalogue") == 0 || LastPageIdentifier.CompareTo("productlist_pricelist") == 0)
                return ActualLevelID;
            else
                return RootLevelID;
        }

        /// <summary>
        /// Builds a parameter table from a tag control's properties. Tags implementing
        /// IPropertyListProvider supply their own list; otherwise only public properties of value
        /// type or string are read. A property still at its default takes the value configured for
        /// the tag, when the tag has advanced tag info. Strings containing "shop:" are parsed and
        /// written back to the tag if they change. Returns null when no property had a non-null
        /// value.
        /// </summary>
        public InShopModuleParametersTable GetTagParams(object tagObject)
        {
            InShopModuleParametersTable result = null;
            // Stored in the page cache as CurrentControl, so code running for this tag in the same
            // page load can reach the control.
            CurrentControl = tagObject as Control;
            object value;
            Type type;
            Tag tag = null;
            TagPropertiesCollection tagProperties = null;
            // Configured defaults apply only to tags whose GetAdvancedTagInfo is non-null; the
            // config tag is looked up by the control's class name.
            if (tagObject is IInShopAdvancedTag && ((IInShopAdvancedTag)tagObject).GetAdvancedTagInfo() != null)
            {
                try
                {
                    tag = layoutModule.GetTag(tagObject.GetType().Name);
                    tagProperties = tag.TagProperties;
                }
                catch (Exception ex)
                {
                    SetLastError(ex);
                }
            }
            PropertyInfo[] properties = null;
            bool skipClasses = true;
            if (tagObject is IPropertyListProvider)
            {
                properties = ((IPropertyListProvider)tagObject).getProperties();
                skipClasses = false;
            }
            else properties = tagObject.GetType().GetProperties();

            foreach (PropertyInfo property in properties)
            {
                // For plain tags, class-typed properties other than string are skipped, keeping
                // object properties such as Page out of the table.
                if (skipClasses && property.PropertyType.IsClass && property.PropertyType != typeof(string)) continue;
                try
                {
                    // Getters that throw TargetInvocationException are skipped instead of failing
                    // the whole tag.
                    value = property.GetValue(tagObject, null);
                    type = property.PropertyType;
                }
                catch (TargetInvocationException)
                {
                    continue;
                }
                // HasDefaultValue treats empty strings, int.MinValue and InShopBoolean.Default as
                // unset, which is when the configured value is used.
                if (tagProperties != null && HasDefaultValue(type, value))
                {
                    for (int i = 0; i < tagProperties.Count; i++)
                    {
                        try
                        {
                            TagProperties tagProperty = tagProperties[i];
                            if (property.Name.Equals(tagProperty.Name, StringComparison.Ordinal))
                            {
                                // Makes sure a profile is active before config values are read.
                                // The configured value is converted to the config's declared type,
                                // which then replaces the property type for the conversion further
                                // down.
                                if (businessCore.ActiveProfile == null) SetActiveProfileToBusinessCore(HttpContext.Current.Request);
                                type = tagProperty.Type;
                                value = Convert.ChangeType(tagProperty.TagValue.Value, type);
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            SetLastError(ex);
                        }
                    }
                }
                if (value != null)
                {
                    bool addValue = true;
                    if (value is string)
                    {
                        string stringValue = (string)value;
                        // Empty strings are not added to the table, though the table is still
                        // created for them.
                        addValue = !string.IsNullOrEmpty(stringValue);
                        if (stringValue != string.Empty)
                        {
                            // Only strings mentioning "shop:", in any case, go through the parser;
                            // a ParsingTypeAttribute on the property chooses the parse mode.
                            if (stringValue.IndexOf("shop:", StringComparison.OrdinalIgnoreCase) > -1)
                            {
                                object parsedValue = value;
                                try
                                {
                                    Parser parser = new Parser(this);
                                    if (Attribute.IsDefined(property, typeof(ParsingTypeAttribute)))
                                    {
                                        ParsingTypeAttribute parsingType = (ParsingTypeAttribute)Attribute.GetCustomAttribute(property, typeof(ParsingTypeAttribute));
                                        parsedValue = parser.Parse(value, parsingType.ParseType);
                                    }
                                    else
                                    {
                                        parsedValue = parser.Parse(value);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    string tagName = tagObject.GetType().Name;
                                    // The error message names the tag, the attribute and its raw
                                    // value so the failing markup can be found.
                                    throw new Exception(string.Format("shop:{2} :: Error parsing attribute \"{0}\"=\"{1}\". Message: " + ex.Message, property.Name, value, tagName), ex);
                                }
                                // Writes back only when parsing changed the value, through
                                // SetPropertyValue, which converts it to the property's type.
                                if (parsedValue == null || !parsedValue.Equals(value))
                                {
                                    value = parsedValue;
                                    SetPropertyValue(tagObject, property.Name, value);
                                }
                            }
                        }
                    }
                    if (result == null) result = new InShopModuleParametersTable();
                    object paramValue = value;
                    // Converts when the runtime type differs from the declared one, e.g. a parsed
                    // string for an int property; ConvertToSystemType returns types it does not
                    // handle unchanged.
                    if (paramValue == null || paramValue == DBNull.Value || type != paramValue.GetType()) paramValue = ConvertToSystemType(value, type);
                    if (addValue)
                    {
                        result.Add(property.Name, paramValue);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Assigns parameters named "prefix.Property" to obj, splitting at the last dot and
        /// comparing the prefix ignoring case. For example "Address.Street" sets Street when
        /// objPrefix is "address"; keys without a dot are skipped.
        /// </summary>
        public void AssignPropsFromParams(object obj, string objPrefix, InShopModuleParametersTable parameters)
        {
            if (parameters.Count != 0)
            {
                IDictionaryEnumerator enumerator = parameters.GetEnumerator();
                string[] nameParts = new string[2];
                while (enumerator.MoveNext())
                {
                    int dotIndex = enumerator.Key.ToString().LastIndexOf('.');
                    if (dotIndex != -1)
                    {
                        nameParts[0] = enumerator.Key.ToString().Substring(0, dotIndex);
                        nameParts[1] = enumerator.Key.ToString().Substring(dotIndex + 1);
                        if (objPrefix.ToLower().CompareTo(nameParts[0].ToLower()) == 0) SetPropertyValue(obj, nameParts[1], enumerator.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Throws EPropertyNotFound when there is no readable public instance property with that
        /// name, compared ignoring case.
        /// </summary>
        private object GetPropertyValue(object parentObject, string name)
        {
            object result = null;
            Type type = parentObject.GetType();
            PropertyInfo propertyInfo = type.GetProperty(name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            if (propertyInfo != null && propertyInfo.CanRead) result = propertyInfo.GetValue(parentObject, null);
            else throw new EPropertyNotFound();
            return result;
        }

        /// <summary>
        /// Sets a public instance property found by name, ignoring case, and converts with
        /// ConvertToSystemType when the value's type differs. Unknown names and any conversion or
        /// setter error are ignored.
        /// </summary>
        public void SetPropertyValue(object parentObj, string name, object propertyObj)
        {
            Type type = parentObj.GetType();
            PropertyInfo propertyInfo = type.GetProperty(name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            if (propertyInfo != null)
            {
                try
                {
                    object value = propertyObj;
                    if (value == null || value == DBNull.Value || propertyInfo.PropertyType != value.GetType()) value = ConvertToSystemType(propertyObj, propertyInfo.PropertyType);
                    propertyInfo.SetValue(parentObj, value, null);
                }
                catch { }
            }
        }

        /// <summary>
        /// Treats null or empty strings, ints equal to int.MinValue and InShopBoolean.Default as
        /// unset; every other type always counts as set.
        /// </summary>
        private bool HasDefaultValue(Type propertyType, object propertyValue)
        {
            bool result = false;
            if (propertyType.Equals(typeof(string)))
            {
                if (propertyValue == null || (string)propertyValue == "") result = true;
            }
            else if (propertyType.Equals(typeof(int)))
            {
                if ((int)propertyValue == int.MinValue) result = true;
            }
            else if (propertyType.Equals(typeof(InShopBoolean)))
            {
                if ((InShopBoolean)propertyValue == InShopBoolean.Default) result = true;
            }
            return result;
        }

        /// <summary>
        /// Converts a value to the target type. Booleans accept true, 1 and on in any case. DBNull
        /// and empty strings become false, 0, 0.0, DateTime.MinValue or an empty string. Types not
        /// listed, and failed conversions, return the input unchanged; for example "abc" converted
        /// to int returns "abc".
        /// </summary>
        public object ConvertToSystemType(object propertyValue, Type propertyType)
        {
            object result = propertyValue;
            if (propertyType.IsEnum)
            {
                // Enum.ToObject needs a numeric or enum value; a string name throws, and this case
                // is not caught.
                result = Enum.ToObject(propertyType, propertyValue);
            }
            else
            {
                if (propertyType == typeof(string))
                {
                    if (propertyValue != null && propertyValue is string) return (string)propertyValue;
                }
                switch (Type.GetTypeCode(propertyType))
                {
                    case TypeCode.Boolean:
                        try
                        {
                            if (propertyValue != null && propertyValue is bool) return (bool)propertyValue;
                            if (propertyValue == DBNull.Value || propertyValue.ToString() == string.Empty) result = false;
                            else
                            {
                                string lowerValue = propertyValue.ToString().ToLower();
                                result = lowerValue.CompareTo("true") == 0 || lowerValue.CompareTo("1") == 0 || lowerValue.CompareTo("on") == 0;
                            }
                        }
                        catch { }
                        break;
                    case TypeCode.Byte:
                        try
                        {
                            if (propertyValue == DBNull.Value || propertyValue.ToString() == string.Empty) result = (byte)0;
                            else result = Convert.ToByte(propertyValue);
                        }
                        catch { }
                        break;
                    case TypeCode.DateTime:
                        try
                        {
                            if (propertyValue == DBNull.Value || propertyValue.ToString() == string.Empty) result = DateTime.MinValue;
                            else result = Convert.ToDateTime(propertyValue);
                        }
                        catch { }
                        break;
                    case TypeCode.Double:
                        try
                        {
                            if (propertyValue != null && propertyValue is double) return (double)propertyValue;
                            if (propertyValue == DBNull.Value || propertyValue.ToString() == string.Empty) result = 0d;
                            else result = Convert.ToDouble(propertyValue);
                        }
                        catch { }
                        break;
                    case TypeCode.Int32:
                        try
                        {
                            if (propertyValue != null && propertyValue is int) return (int)propertyValue;
                            if (propertyValue == DBNull.Value || propertyValue.ToString() == string.Empty) result = 0;
                            else result = Convert.ToInt32(propertyValue);
                        }
                        catch { }
                        break;
                    case TypeCode.String:
                        try
                        {
                            if (propertyValue != null && propertyValue is string) return (string)propertyValue;
                            if (propertyValue == DBNull.Value) result = string.Empty;
                            else result = Convert.ToString(propertyValue);
                        }
                        catch { }
                        break;
                    case TypeCode.UInt32:
                        try
                        {
                            if (propertyValue == DBNull.Value || propertyValue.ToString() == string.Empty) result = 0u;
                            else result = Convert.ToUInt32(propertyValue);
                        }
                        catch { }
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Asks the registered friendly URL manager for a URL to the product with the given
        /// parameters. When no manager is registered, the product or manager is missing, or
        /// creation fails, a standard action URL is built instead.
        /// </summary>
        public static string CreateFriendlyUrl(ShopManager SM, SelectedProduct product, string action, Hashtable parameters)
        {
            string url = string.Empty;
            IFriendlyURLManager friendlyManager = FriendlyURLManagerAccessor.Current;
            if (friendlyManager != null)
            {
                if (product != null && SM != null)
                {
                    if (!friendlyManager.CreateFriendlyURLForObject(product.Product, true, parameters, null, SM.Infrastructure, true, out url)) url = null;
                }
            }
            if (string.IsNullOrEmpty(url))
            {
                UrlBuilder builder = new UrlBuilder(action, parameters, true);
                // Like the level overload, the fallback uses the builder's encoded form.
                url = builder.EncodedUrl;
            }
            return url;
        }

        /// <summary>
        /// Level variant; SM must not be null when a friendly URL manager is registered, since its
        /// Infrastructure is read.
        /// </summary>
        public static string CreateFriendlyUrl(ShopManager SM, Level level, string action, Hashtable parameters)
        {
            string url = string.Empty;
            IFriendlyURLManager friendlyManager = FriendlyURLManagerAccessor.Current;
            if (friendlyManager != null)
            {
                if (!friendlyManager.CreateFriendlyURLForObject(level, true, parameters, null, SM.Infrastructure, true, out url)) url = null;
            }
            if (string.IsNullOrEmpty(url))
            {
                UrlBuilder builder = new UrlBuilder(action, parameters, true);
                url = builder.EncodedUrl;
            }
            return url;
        }

        public ErrorList ErrorList
        {
            get { return errorList; }
        }

        /// <summary>
        /// Null when the error list has not been created.
        /// </summary>
        public Error GetFirstError()
        {
            Error result = null;
            if (errorList != null) result = errorList.GetFirstError();
            return result;
        }

        public Error GetLastError()
        {
            Error result = null;
            if (errorList != null) result = errorList.GetLastError();
            return result;
        }

        public void SetLastError(Exception lastException)
        {
            SetLastError(lastException, true);
        }

        /// <summary>
        /// A null exception clears the list instead of adding to it; LogToTB false keeps the
        /// exception out of the database log.
        /// </summary>
        public void SetLastError(Exception lastException, bool LogToTB)
        {
            if (lastException == null) errorList.Clear();
            else
            {
                errorList.Add(lastException);
                if (LogToTB) LogToDB(lastException);
            }
        }

        /// <summary>
        /// ProcessAction calls this with null so each action starts with an empty error list.
        /// </summary>
        public void SetLastError(Error error)
        {
            if (error == null) errorList.Clear();
            else
            {
                errorList.Add(error);
                LogToDB(error);
            }
        }

        /// <summary>
        /// Adds to the list, then logs a separate Error built from the same exception and message.
        /// </summary>
        public void SetLastError(Exception lastException, string userMessage)
        {
            errorList.Add(lastException, userMessage);
            Error error = new Error(lastException, userMessage, null);
            LogToDB(error);
        }

        public void SetLastError(Exception lastException, ArrayList userArray)
        {
            errorList.Add(lastException, userArray);
            Error error = new Error(lastException, null, userArray);
            LogToDB(error);
        }

        public void SetLastError(Exception lastException, string userMessage, ArrayList userArray)
        {
            errorList.Add(lastException, userMessage, userArray);
            Error error = new Error(lastException, userMessage, userArray);
            LogToDB(error);
        }

        /// <summary>
        /// Creates the Error on first use, so callers can start with a null reference and gather
        /// messages over several checks.
        /// </summary>
        public void UpdateLastError(ref Error error, Exception exc, string userArrayItem)
        {
            if (error == null)
            {
                error = new Error();
                error.LastException = exc;
            }
            if (error.UserArray == null) error.UserArray = new ArrayList();
            error.UserArray.Add(userArrayItem);
        }

        /// <summary>
        /// Any earlier value under the same key is replaced.
        /// </summary>
        public void UpdateLastError(ref Error error, Exception exc, object tableKey, object tableValue)
        {
            if (error == null)
            {
                error = new Error();
                error.LastException = exc;
            }
            if (error.UserTable == null) error.UserTable = new Hashtable();
            if (error.UserTable.Contains(tableKey)) error.UserTable.Remove(tableKey);
            error.UserTable.Add(tableKey, tableValue);
        }

        /// <summary>
        /// Walks the exception and its inner exceptions, appending the message and stack trace of
        /// each. It then adds either the entries of the exception's Data dictionary or the page's
        /// template control and the full exception text. A missing stack trace or a missing page
        /// ends the walk, keeping the text gathered so far.
        /// </summary>
        private string GetDetailException(Exception ex)
        {
            string result = string.Empty;
            Exception current = ex;
            try
            {
                for (; current != null; current = current.InnerException)
                {
                    result += string.Concat("\nError Message:", current.Message.ToString(), "\nStack Trace:", current.StackTrace.ToString());
                    result += "\nExtra details:\n";
                    if (current.Data != null && current.Data.Count > 0)
                    {
                        foreach (DictionaryEntry entry in current.Data)
                            result += string.Format("Variable '{0}' has value: {1}\n", entry.Key, entry.Value);
                    }
                    else
                    {
                        result += Page.TemplateControl.ToString();
                        result += current.ToString();
                    }
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Puts sections for the user array items and the user message, when present, in front of
        /// the exception detail, each followed by blank lines.
        /// </summary>
        public string GetDetailError(Error error)
        {
            string detail = GetDetailException(error.LastException);
            StringBuilder sb = null;
            if (error.UserArray != null && error.UserArray.Count > 0)
            {
                sb = new StringBuilder();
                sb.Append("Uživatelské pole:\r\n");
                foreach (string item in error.UserArray)
                {
                    sb.Append(item + "\r\n");
                }
                sb.Append("\r\n\r\n");
            }
            if (!string.IsNullOrEmpty(error.UserMessage))
            {
                if (sb == null) sb = new StringBuilder();
                sb.Append("Uživatelská zpráva:\r\n");
                sb.Append(error.UserMessage + "\r\n");
                sb.Append("\r\n\r\n");
            }
            if (sb == null) return detail;
            else return sb.ToString() + detail;
        }

        public object SystemMessage
        {
            get { return _SystemMessage; }
            set { _SystemMessage = value; }
        }

        /// <summary>
        /// Appends a timestamped entry to logfile.log, resolved relative to the current request's
        /// directory; all failures are ignored.
        /// </summary>
        public void LogToFile(object value)
        {
            try
            {
                string path;
                if (HttpContext.Current.CurrentHandler as Page != null)
                    path = (HttpContext.Current.CurrentHandler as Page).Server.MapPath("..\\logfile.log");
                else
                    path = HttpContext.Current.Server.MapPath("..\\logfile.log");
                string time = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString();
                string text = time + "\n" + value.ToString() + "\n\n\n";
                // The static lock lets only one writer at a time, across all instances, open the
                // file for appending.
                lock (LogFileLock)
                {
                    using (StreamWriter writer = new StreamWriter(path, true))
                    {
                        writer.WriteLine(text);
                        writer.WriteLine();
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Writes the error and the request URL to the inShopLogWriter event log, using the request
        /// host as source and creating the source when it is missing; all failures are ignored.
        /// </summary>
        public void LogToEventLog(Exception ex)
        {
            try
            {
                System.Diagnostics.EventLog eventLog = new System.Diagnostics.EventLog("inShopLogWriter");
                Uri url = HttpContext.Current.Request.Url;
                eventLog.Source = url.Host;
                if (!System.Diagnostics.EventLog.SourceExists(eventLog.Source)) System.Diagnostics.EventLog.CreateEventSource(eventLog.Source, "inShopLogWriter");
                string message = "Error in: " + url.ToString();
                eventLog.WriteEntry(message + GetDetailException(ex), System.Diagnostics.EventLogEntryType.Error);
                eventLog = null;
            }
            catch { }
        }

        /// <summary>
        /// Writes an exception, an Error or any object's text to the log database at priority 1,
        /// tagged with the active profile and account. Any failure, such as no active profile yet,
        /// is swallowed so logging never breaks the request.
        /// </summary>
        public void LogToDB(object obj)
        {
            if (obj == null) return;
            string message = string.Empty;
            string description = string.Empty;
            try
            {
                if (obj is Exception)
                {
                    message = (obj as Exception).Message;
                    description = GetDetailException(obj as Exception);
                }
                else if (obj is Error)
                {
                    // An Error without LastException throws here, and nothing is logged.
                    message = (obj as Error).LastException.Message;
                    description = GetDetailError(obj as Error);
                }
                else
                {
                    message = obj.ToString();
                }
                MessageLogRequest request = new MessageLogRequest(LogFileIdentifier.PresentationLayer, 1, businessCore.ActiveProfile.PrimaryKey, businessCore.UserSession.IDAccount, message, description);
                logObject.WriteMessage(request);
            }
            catch { }
        }

        /// <summary>
        /// Writes only when MinimalMessagePriority is 6 or more and the message is not empty.
        /// </summary>
        public void DebugToDB(string message, string description)
        {
            if (logObject.MinimalMessagePriority >= 6)
            {
                if (string.IsNullOrEmpty(message)) return;
                try
                {
                    MessageLogRequest request = new MessageLogRequest(LogFileIdentifier.DefaultLog, 6, message, description, DateTime.Now, LogRequestType.Information);
                    logObject.WriteMessage(request);
                }
                catch { }
            }
        }

        /// <summary>
        /// Builds the message from a caller stack frame as "file (line) - method"; file and line
        /// are only filled when debug symbols are present.
        /// </summary>
        public void DebugToDB(string description)
        {
            if (logObject.MinimalMessagePriority >= 6)
            {
                try
                {
                    // Frame 1 is the method that called this overload.
                    System.Diagnostics.StackFrame frame = new System.Diagnostics.StackFrame(1, true);
                    MethodBase method = frame.GetMethod();
                    string methodName = method != null ? method.Name : "";
                    string fileName = frame.GetFileName();
                    if (fileName != null) fileName = Path.GetFileName(fileName);
                    int lineNumber = frame.GetFileLineNumber();
                    string message = string.Format("{1} ({2}) - {0}", methodName, Convert.ToString(fileName), Convert.ToString(lineNumber));
                    DebugToDB(message, description);
                }
                catch { }
            }
        }

        public void DebugToDB()
        {
            DebugToDB(string.Empty);
        }

        /// <summary>
        /// Scans from the collection's current position and moves its cursor: a match leaves it on
        /// the item, no match leaves it at the end. Equality uses the item's Equals.
        /// </summary>
        public bool CollectionContains(IInShopCollection collection, IInShopItem item)
        {
            bool result = false;
            while (!collection.Eof())
            {
                if (collection.CurrentItem().Equals(item))
                {
                    result = true;
                    break;
                }
                collection.Next();
            }
            return result;
        }

        public void FillDataBoundControl(string name, System.Web.UI.WebControls.ListControl boundControl, InshopSelectTable table)
        {
            FillDataBoundControl(name, boundControl, table, true);
        }

        /// <summary>
        /// Binds the table through its name and value fields, then selects every item flagged
        /// IsSelected. When none is flagged and FirstItemSelectEnabled is true, the first item is
        /// selected. Items are matched by index, so the bound list must keep the table's order.
        /// </summary>
        public void FillDataBoundControl(string name, System.Web.UI.WebControls.ListControl boundControl, InshopSelectTable table, bool FirstItemSelectEnabled)
        {
            bool selectFirst = true;
            boundControl.DataSource = table;
            boundControl.DataTextField = "name";
            boundControl.DataValueField = "value";
            boundControl.DataBind();
            for (int i = 0; i < table.Count; i++)
            {
                if (table[i].IsSelected)
                {
                    boundControl.Items[i].Selected = true;
                    selectFirst = false;
                }
            }
            if (selectFirst && FirstItemSelectEnabled) boundControl.SelectedIndex = 0;
        }

        public ArrayList CollectionIDList
        {
            get { return collectionIDList; }
            set { collectionIDList = value; }
        }

        /// <summary>
        /// A new GUID string on every call; used as the key under which collections are stored in
        /// CollectionTable.
        /// </summary>
        public string GetUniqueKey()
        {
            return Guid.NewGuid().ToString();
        }

        public void RemoveCollectionFromTable(string UK)
        {
            CollectionTable.Remove(UK);
        }

        public IInShopCollection GetCollectionByKey(string UniqueKey)
        {
            return CollectionTable.GetCollection(UniqueKey);
        }

        public void LockOrUnLockCollection(string UniqueKey, bool Lock)
        {
            CollectionTable.LockOrUnlock(UniqueKey, Lock);
        }

        public IInShopCollection GetCollectionByType(Type type)
        {
            return CollectionTable.GetCollectionByType(type);
        }

        public string GetCollectionIdentity(string tagName)
        {
            return CollectionTable.GetCollectionIdentity(tagName);
        }

        public string GetCollectionIdentity()
        {
            return CollectionTable.GetCollectionIdentity();
        }

        public int ActualProductIndex
        {
            get { return _ActualProductIndex; }
            set { _ActualProductIndex = value; }
        }

        /// <summary>
        /// Item count of the most recently added collection, or 0 when none is registered.
        /// </summary>
        public int ActualCollectionItemsCount
        {
            get
            {
                if (CollectionTable.Count > 0) return CollectionTable.GetLastCollection().Count;
                else return 0;
            }
        }

        public string ActualCollectionUsedQuery
        {
            get
            {
                if (CollectionTable.Count > 0)
                {
                    BasicCollection collection = CollectionTable.GetLastCollection() as BasicCollection;
                    if (collection != null) return collection.UsedQuery;
                    else return null;
                }
                else return null;
            }
        }

        public TimeSpan ActualCollectionTime
        {
            get
            {
                if (CollectionTable.Count > 0)
                {
                    BasicCollection collection = CollectionTable.GetLastCollection() as BasicCollection;
                    if (collection != null) return collection.OpeningTime;
                    else return TimeSpan.MinValue;
                }
                else return TimeSpan.MinValue;
            }
        }

        /// <summary>
        /// 1-based position of the last collection's current record, whose RecNo is 0-based; the
        /// setter stores its value into RecNo unchanged.
        /// </summary>
        public int ActualCollectionItemIndex
        {
            get
            {
                if (CollectionTable.Count > 0) return CollectionTable.GetLastCollection().RecNo + 1;
                else return 0;
            }
            set { CollectionTable.GetLastCollection().RecNo = value; }
        }

        public int ActualCollectionItemIndexOnPage
        {
            // Position within the current page, e.g. item 23 on page 3 with page size 10 gives 23
            // - 2 * 10 = 3.
            get { return ActualCollectionItemIndex - (ActualCollectionPageIndex - 1) * ActualCollectionPageSize; }
        }

        public int ActualCollectionPageCount
        {
            get
            {
                if (CollectionTable.Count > 0) return CollectionTable.GetLastRecord().PageCount;
                else return 0;
            }
        }

        public IInShopCollection ActualCollection
        {
            get
            {
                if (CollectionTable.Count > 0) return CollectionTable.GetLastRecord().Collection;
                else return null;
            }
        }

        /// <summary>
        /// Finds the constraint in the last collection's SQL ordering by name, ignoring case, and
        /// returns true when that ordering is ascending; false when it is not in the ordering or no
        /// collection exists.
        /// </summary>
        public bool IsSortDescendant(string Constraint)
        {
            bool result = false;
            if (CollectionTable.Count > 0)
            {
                IInShopCollection collection = CollectionTable.GetLastRecord().Collection;
                OrderingSet orderingSet = (collection as BasicCollection).DynamicSql.Ordering;
                for (int i = 0; i < orderingSet.Count; i++)
                {
                    if (string.Compare(orderingSet[i].Constraint.Name, Constraint, true) == 0) return !orderingSet[i].IsDesc;
                }
            }
            return result;
        }

        public int ActualCollectionPageSize
        {
            get
            {
                if (CollectionTable.Count > 0) return CollectionTable.GetLastRecord().PageSize;
                else return 0;
            }
        }

        public int ActualCollectionPageIndex
        {
            get
            {
                if (CollectionTable.Count > 0) return CollectionTable.GetLastRecord().PageIndex;
                else return 0;
            }
        }

        /// <summary>
        /// Collects the request parameters the same way action processing does, including the
        /// OnParamsDefined and OnActionDefined events and the page cache entry.
        /// </summary>
        public InShopModuleParametersTable GetParameters(HttpRequest Request)
        {
            InShopModuleParametersTable parameters = new InShopModuleParametersTable();
            GetActionParameters(Request, parameters);
            return parameters;
        }

        public bool? ShowProductsFromSubLevels { get; set; }

        public Dictionary<string, string> GetStatsParams()
        {
            return statsParams;
        }

        /// <summary>
        /// Joins the pairs as key=value with &amp;, without URL encoding; null when no statistics
        /// data was taken.
        /// </summary>
        public string GetStatsParamsAsString()
        {
            string result = null;
            if (statsParams != null)
            {
                result = string.Empty;
                foreach (string key in statsParams.Keys)
                {
                    if (result != string.Empty) result += "&";
                    result += string.Format("{0}={1}", key, statsParams[key]);
                }
            }
            return result;
        }

        /// <summary>
        /// Gathers the parameters and action name and runs the pre-action when there is no action
        /// or the session is new. It then saves the referrer and runs the action, with the
        /// pre-action result kept as fallback. Results that can be cached shift the current page
        /// identifier into LastPageIdentifier. Any exception gives an error-page result, and its
        /// type name is stored in the session.
        /// </summary>
        private InShopModuleActionProcessorResult GetActionResult(HttpRequest request)
        {
            InShopModuleActionProcessorResult result = null;
            try
            {
                InShopModuleParametersTable parameters = new InShopModuleParametersTable();
                string actionName = GetActionParameters(request, parameters);
                // The pre-action applies start conditions such as skin, level, language and
                // currency found in the page cache entry STARTCONDITIONS.
                if (string.IsNullOrEmpty(actionName) || Infrastructure.FrontEndSession.IsNewSession) result = ProcessPreAction();
                SaveUrlReferrer();
                // With an empty action name ProcessAction keeps the pre-action result, or gives
                // the welcome page when there was none.
                result = ProcessAction(actionName, parameters, result);
                statsParams = result.GetGoogleData();
                if (result != null)
                {
                    if (result.canCache())
                    {
                        // The first cacheable page sets both identifiers to the same value.
                        if (FrontEndSession["LastPageIdentifier"] == null)
                        {
                            FrontEndSession.Add("LastPageIdentifier", result.PageIdentifier);
                            FrontEndSession.Add("ActualPageIdentifier", result.PageIdentifier);
                        }
                        else
                        {
                            FrontEndSession["LastPageIdentifier"] = FrontEndSession["ActualPageIdentifier"];
                            FrontEndSession["ActualPageIdentifier"] = result.PageIdentifier;
                        }
                    }
                    NextAction = result.NextAction;
                    SystemMessage = result.SystemMessage;
                }
                else throw new EActionResultIsNull();
            }
            catch (Exception ex)
            {
                // HttpSessionState.Add overwrites an existing key, so only the latest exception
                // type name is kept.
                FrontEndSession.Add("ExceptionType", ex.GetType().Name);
                SetLastError(ex);
                result = new InShopModuleActionProcessorResult();
                result.PageIdentifier = DEFAULT_ERROR_PAGEIDENTIFIER;
                result.Result = false;
            }
            return result;
        }

        /// <summary>
        /// Merges the query string and then the form into one collection and adds each value to the
        /// table. Repeated keys get numbered copies, e.g. color=a&amp;color=b gives color and
        /// color_1; the action parameter keeps only its first value. Image buttons post name.x, so
        /// when no ActionButton has been set, the first such key supplies it. The table goes to
        /// OnParamsDefined and then into the page cache, and the action name comes from
        /// OnActionDefined or the action parameter.
        /// </summary>
        private string GetActionParameters(HttpRequest request, InShopModuleParametersTable parameters)
        {
            string actionName = string.Empty;
            // The compiled regex is kept in the shared cache, so it is built once instead of on
            // every request.
            Regex regParamPrefix = (Regex)LoadDataFromCache(typeof(Regex), "regParamPrefix".GetHashCode());
            if (regParamPrefix == null)
            {
                // Matches the text after the last dollar sign, e.g. "ctl00$main$email" gives
                // "email", turning ASP.NET control names into plain parameter names.
                regParamPrefix = new Regex("(?<=\\$)(?!.*\\$).*", RegexOptions.Compiled);
                SaveDataToCache("regParamPrefix".GetHashCode(), regParamPrefix);
            }
            NameValueCollection allParams = new NameValueCollection();
            allParams.Add(request.QueryString);
            allParams.Add(request.Form);
            for (int i = 0; i <= allParams.Count - 1; i++)
            {
                string key = allParams.GetKey(i);
                if (key == null) continue;
                int valueCount = 1;
                // Only the action parameter is held to its first value; other repeated keys keep
                // all of theirs.
                if (allParams.GetValues(i).Length > 1 && key.ToLower() != URL_ACTION_PARAM_NAME) valueCount = allParams.GetValues(i).Length;
                for (int j = 0; j < valueCount; j++)
                {
                    object value = allParams.GetValues(i).GetValue(j);
                    string paramName = key;
                    if (j > 0) paramName += string.Format("_{0}", Convert.ToString(j));
                    AddValueToParameters(parameters, regParamPrefix, paramName, value);
                }
            }
            if (!parameters.IsDefined("ActionButton", string.Empty))
            {
                string actionButton = null;
                foreach (object key in parameters.Keys)
                {
                    if (key.ToString().Length > 2)
                    {
                        if (key.ToString().Substring(key.ToString().Length - 2) == ".x")
                        {
                            actionButton = key.ToString().Substring(0, key.ToString().Length - 2);
                            break;
                        }
                    }
                }
                if (actionButton != null) parameters.Add("ActionButton", actionButton);
            }
            // Handlers see the table before it is stored, so their changes reach every later
            // reader of the parameters.
            if (OnParamsDefined != null) OnParamsDefined(parameters);
            SaveDataToPageCache("parameters", parameters);
            ActionDefinedArgs args = new ActionDefinedArgs();
            if (OnActionDefined != null) OnActionDefined(args);
            if (args.IsDefined) actionName = args.ActionName;
            else if (parameters.ContainsKey(URL_ACTION_PARAM_NAME)) actionName = Convert.ToString(parameters[URL_ACTION_PARAM_NAME]);
            CurrectAction = actionName;
            return actionName;
        }

        /// <summary>
        /// Keeps the first referrer of a session; later requests leave it alone unless the stored
        /// value is null.
        /// </summary>
        private void SaveUrlReferrer()
        {
            object referrer = Infrastructure.BaseShopManager.LoadDataFromSession(URLREFERRER_SESSION_LABEL);
            if (Infrastructure.FrontEndSession.IsNewSession || referrer == null)
            {
                Infrastructure.BaseShopManager.SaveDataToSession(URLREFERRER_SESSION_LABEL, Infrastructure.BaseShopManager.Page.Request.UrlReferrer);
            }
        }

        /// <summary>
        /// Sorts each posted key. __EVENTTARGET sets ActionButton. __EVENTARGUMENT is split on
        /// semicolons into name=value pairs, with bare items going to ActionArgument. Any other key
        /// is added under its last $ segment, except keys starting with __ or btn and shop.form.
        /// </summary>
        private void AddValueToParameters(InShopModuleParametersTable parameters, Regex regParamPrefix, string key, object value)
        {
            if (key.Equals("__EVENTTARGET"))
            {
                string[] targetParts = value.ToString().Split('$');
                // e.g. "ctl00$content$Buy" gives ActionButton Buy, while a lone "ctl05" or an
                // empty target gives nothing.
                if (targetParts.Length == 1 && !targetParts[0].StartsWith("ctl") && targetParts[0] != string.Empty)
                    parameters.Add("ActionButton", targetParts[0]);
                else if (targetParts.Length >= 2)
                    parameters.Add("ActionButton", targetParts[targetParts.Length - 1]);
            }
            else if (key.Equals("__EVENTARGUMENT") && !string.IsNullOrEmpty(value as string))
            {
                // e.g. "page=2;next" sets page to 2 and ActionArgument to next; items with more
                // than one = are ignored.
                string[] arguments = Convert.ToString(value).Split(';');
                foreach (string argument in arguments)
                {
                    string[] pair = argument.Split('=');
                    if (pair.Length == 1) parameters.Update("ActionArgument", pair[0]);
                    else if (pair.Length == 2) parameters.Update(pair[0], pair[1]);
                }
            }
            else
            {
                if (!key.StartsWith("__") && !key.StartsWith("btn") && !key.Equals("shop.form", StringComparison.OrdinalIgnoreCase))
                {
                    if (regParamPrefix.IsMatch(key)) key = regParamPrefix.Match(key).Value;
                    parameters.AddDistinct(key, value);
                }
            }
        }

        private string GetActionName(HttpRequest request)
        {
            string actionName = string.Empty;
            ActionDefinedArgs args = new ActionDefinedArgs();
            if (OnActionDefined != null) OnActionDefined(args);
            if (!args.IsDefined)
            {
                string name = GetActionNameFromEventArgument(request.Form);
                if (name == null) name = GetActionNameFromEventTarget(request.Form);
                if (name != null)
                {
                    actionName = name;
                }
                else
                {
                    bool inForm = false;
                    bool inQuery = false;
                    NameValueCollection actions = null;
                    if (request.Form[URL_ACTION_PARAM_NAME] != null)
                    {
                        if (actions == null) actions = new NameValueCollection();
                        actions.Add(URL_ACTION_PARAM_NAME, request.Form[URL_ACTION_PARAM_NAME]);
                        inForm = true;
                    }
                    if (request.QueryString[URL_ACTION_PARAM_NAME] != null)
                    {
                        if (actions == null) actions = new NameValueCollection();
                        actions.Add(URL_ACTION_PARAM_NAME, request.QueryString[URL_ACTION_PARAM_NAME]);
                        inQuery = true;
                    }
                    if (actions != null)
                    {
                        string[] parts = actions.GetValues(0)[0].Split(',');
                        switch (parts.Length)
                        {
                            case 0:
                                actionName = string.Empty;
                                break;
                            case 1:
                                actionName = actions.GetValues(0).GetValue(0).ToString();
                                break;
                            default:
                                if (inForm && inQuery)
                                {
                                    string firstAction = actions.GetValues(0).GetValue(0).ToString();
                                    actionName = !firstAction.Contains(",") ? firstAction : GetActionNameFromEventTarget(request.Form);
                                }
                                else actionName = GetActionNameFromEventTarget(request.Form);
                                break;
                        }
                    }
                }
            }
            else actionName = args.ActionName;
            CurrectAction = actionName;
            return actionName;
        }

        private InShopModuleParametersTable GetActionParams(HttpRequest request)
        {
            InShopModuleParametersTable parameters = new InShopModuleParametersTable();
            Regex regParamPrefix = (Regex)LoadDataFromCache(typeof(Regex), "regParamPrefix".GetHashCode());
            if (regParamPrefix == null)
            {
                regParamPrefix = new Regex("(?<=\\$)(?!.*\\$).*", RegexOptions.Compiled);
                SaveDataToCache("regParamPrefix".GetHashCode(), regParamPrefix);
            }
            NameValueCollection allParams = new NameValueCollection();
            allParams.Add(request.Form);
            allParams.Add(request.QueryString);
            for (int i = 0; i <= allParams.Count - 1; i++)
            {
                string key = allParams.GetKey(i);
                object value = allParams.GetValues(i).GetValue(0);
                if (key.Equals("__EVENTTARGET"))
                {
                    string[] targetParts = value.ToString().Split('$');
                    if (targetParts.Length == 1 && !targetParts[0].StartsWith("ctl") && targetParts[0] != string.Empty)
                        parameters.Add("ActionButton", targetParts[0]);
                    else if (targetParts.Length >= 2)
                        parameters.Add("ActionButton", targetParts[targetParts.Length - 1]);
                }
                if (key.Equals("__EVENTARGUMENT") && !string.IsNullOrEmpty(value as string))
                {
                    string[] arguments = Convert.ToString(value).Split(';');
                    foreach (string argument in arguments)
                    {
                        string[] pair = argument.Split('=');
                        if (pair.Length == 1) parameters.Update("ActionArgument", pair[0]);
                        else if (pair.Length == 2) parameters.Update(pair[0], pair[1]);
                    }
                }
                if (!key.StartsWith("__") && !key.StartsWith("btn") && !key.Equals("shop.form", StringComparison.OrdinalIgnoreCase))
                {
                    if (regParamPrefix.IsMatch(key)) key = regParamPrefix.Match(allParams.GetKey(i)).Value;
                    parameters.AddDistinct(key, value);
                }
            }
            if (!parameters.IsDefined("ActionButton", string.Empty))
            {
                string actionButton = null;
                foreach (object key in parameters.Keys)
                {
                    if (key.ToString().Length > 2)
                    {
                        if (key.ToString().Substring(key.ToString().Length - 2) == ".x")
                        {
                            actionButton = key.ToString().Substring(0, key.ToString().Length - 2);
                            break;
                        }
                    }
                }
                if (actionButton != null) parameters.Add("ActionButton", actionButton);
            }
            if (OnParamsDefined != null) OnParamsDefined(parameters);
            SaveDataToPageCache("parameters", parameters);
            return parameters;
        }

        private string GetActionNameFromEventTarget(NameValueCollection RequestForm)
        {
            string actionName = null;
            string target = RequestForm["__EVENTTARGET"];
            if (target == null) return actionName;
            if (target == string.Empty || target == ",")
            {
                for (int i = 0; i < RequestForm.Count; i++)
                {
                    target = GetParamName(RequestForm.GetKey(i));
                    if (target.StartsWith("btn"))
                    {
                        actionName = target.Substring("btn".Length);
                        break;
                    }
                }
            }
            else
            {
                target = GetParamName(target);
                actionName = target.StartsWith("btn") ? target.Substring("btn".Length) : target;
            }
            if (actionName == null)
            {
                target = RequestForm[URL_ACTION_PARAM_NAME];
                actionName = target.Split(',')[0];
            }
            return actionName;
        }

        private string GetActionNameFromEventArgument(NameValueCollection nameValueCollection)
        {
            return null;
        }

        /// <summary>
        /// Converts through the value's string form and returns defaultvalue for failures and for
        /// types not listed. Booleans are true only for "true" in any case or "1", and an empty
        /// string gives the default; e.g. "yes" gives false. Numbers and dates are parsed with the
        /// current culture.
        /// </summary>
        public static object ConvertValue(object value, Type type, object defaultvalue)
        {
            object result = defaultvalue;
            string stringValue = value == null ? string.Empty : value.ToString();
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    try
                    {
                        if (stringValue == string.Empty) return defaultvalue;
                        result = stringValue.ToLower().CompareTo("true") == 0 || stringValue.CompareTo("1") == 0;
                    }
                    catch
                    {
                        result = defaultvalue;
                    }
                    break;
                case TypeCode.Byte:
                    try
                    {
                        result = Convert.ToByte(stringValue);
                    }
                    catch
                    {
                        result = defaultvalue;
                    }
                    break;
                case TypeCode.DateTime:
                    try
                    {
                        result = Convert.ToDateTime(stringValue);
                    }
                    catch
                    {
                        result = defaultvalue;
                    }
                    break;
                case TypeCode.Double:
                    try
                    {
                        result = Convert.ToDouble(stringValue);
                    }
                    catch
                    {
                        result = defaultvalue;
                    }
                    break;
                case TypeCode.Int32:
                    try
                    {
                        result = Convert.ToInt32(stringValue);
                    }
                    catch
                    {
                        // For Int32 the default must be a boxed int, otherwise this fallback cast
                        // throws out of the method.
                        result = (int)defaultvalue;
                    }
                    break;
                case TypeCode.String:
                    try
                    {
                        result = Convert.ToString(stringValue);
                    }
                    catch
                    {
                        result = defaultvalue.ToString();
                    }
                    break;
                case TypeCode.UInt32:
                    try
                    {
                        result = Convert.ToUInt32(stringValue);
                    }
                    catch
                    {
                        result = defaultvalue;
                    }
                    break;
            }
            return result;
        }

        private string GetParamName(string fullName)
        {
            int start = fullName.LastIndexOf('$') != -1 ? fullName.LastIndexOf('$') + 1 : 0;
            int end = (fullName.LastIndexOf('.') != -1 && fullName.LastIndexOf('.') > start) ? fullName.LastIndexOf('.') : fullName.Length;
            return fullName.Substring(start, end - start);
        }

        /// <summary>
        /// Only a real change is passed on to the tag caching context, which collects each template
        /// path it is given.
        /// </summary>
        public string CurrentTemplate
        {
            get { return _currentTemplate; }
            set
            {
                if (_currentTemplate != value)
                {
                    _currentTemplate = value;
                    if (TagCachingContext != null) TagCachingContext.AddTemplatePath(value);
                }
            }
        }

        public ITagCachingContext TagCachingContext { get; set; }

        /// <summary>
        /// Puts delim between items, e.g. [a, b, c] with "," gives "a,b,c"; an empty list gives an
        /// empty string.
        /// </summary>
        public string ListToString(List<string> list, string delim)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < list.Count; i++)
            {
                sb.Append(list[i]);
                if (i < list.Count - 1) sb.Append(delim);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Ordinal match ignoring case; a null entry in arr throws when it is reached.
        /// </summary>
        public bool ArrayContains(string[] arr, string str)
        {
            foreach (string item in arr)
            {
                if (item.Equals(str, StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }

        public string ClientIPAddress
        {
            get { return HttpContext.Current.Request.UserHostAddress; }
        }

        /// <summary>
        /// Compares the client address with each address in this machine's DNS entry and caches the
        /// answer in the session, so the lookup runs once per session.
        /// </summary>
        public bool IsLocalHost
        {
            get
            {
                if (FrontEndSession["IsLocalHost"] == null)
                {
                    bool isLocal = false;
                    IPHostEntry hostEntry = Dns.GetHostEntry(Dns.GetHostName());
                    IPAddress[] addresses = hostEntry.AddressList;
                    for (int i = 0; i < addresses.Length; i++)
                    {
                        if (HttpContext.Current.Request.UserHostAddress == addresses[i].ToString())
                        {
                            isLocal = true;
                            break;
                        }
                    }
                    FrontEndSession.Add("IsLocalHost", isLocal);
                }
                return (bool)FrontEndSession["IsLocalHost"];
            }
        }

        /// <summary>
        /// Resolves "Type.Name, Assembly" and calls the public parameterless constructor; a type
        /// without one leaves the constructor null and the Invoke call throws.
        /// </summary>
        public object CreateObject(string FullTypeName)
        {
            Type type = ResolveType(FullTypeName);
            if (type == null) throw new ArgumentException("Can't load type " + FullTypeName);
            ConstructorInfo constructor = type.GetConstructor(new Type[0]);
            object result = constructor.Invoke(null);
            if (result == null) throw new ArgumentException("Can't instantiate type " + FullTypeName);
            return result;
        }

        /// <summary>
        /// Splits at the first comma into type and assembly name; the type lookup ignores case and
        /// returns null when the type is missing. A string without a comma makes Substring throw.
        /// </summary>
        private Type ResolveType(string typeString)
        {
            int commaIndex = typeString.IndexOf(",");
            string typeName = typeString.Substring(0, commaIndex).Trim();
            string assemblyName = typeString.Substring(commaIndex + 1).Trim();
            Assembly assembly = null;
            try
            {
                assembly = Assembly.Load(assemblyName);
            }
            catch
            {
                try
                {
                    assembly = Assembly.Load(assemblyName);
                }
                catch
                {
                    throw new ArgumentException("Can't load assembly " + assemblyName);
                }
            }
            return assembly.GetType(typeName, false, true);
        }

        public Page Page
        {
            get { return page; }
            set { page = value; }
        }

        /// <summary>
        /// Read from HttpContext.Current on every access, so it is null outside a request and
        /// always follows the current context.
        /// </summary>
        public HttpSessionState FrontEndSession
        {
            get { return HttpContext.Current != null ? HttpContext.Current.Session : null; }
        }

        public DBEngine DBEngine
        {
            get { return dbEngine; }
        }

        public CacheManager CacheManager
        {
            get { return cacheManager; }
        }

        public IInShopLoginProtector LoginProtector
        {
            get { return _LoginProtector; }
            set { _LoginProtector = value; }
        }

        public BusinessCore BusinessCore
        {
            get { return businessCore; }
        }

        /// <summary>
        /// Lets a posted form choose the page. formpageidentifier sets the page identifier, and
        /// formtemplate sets the mainbar template, switching to staticpage when no identifier was
        /// given. Values with slashes, backslashes, colons, tildes, or made only of dots are
        /// ignored.
        /// </summary>
        public static void AssignActionResult(InShopModuleActionProcessorResult result, InShopModuleParametersTable parameters)
        {
            bool pageIdentifierSet = false;
            if (parameters.IsDefined("formpageidentifier", string.Empty))
            {
                result.PageIdentifier = (string)parameters.GetValue("formpageidentifier", typeof(string), string.Empty);
                pageIdentifierSet = true;
            }
            if (parameters.IsDefined("formtemplate", string.Empty))
            {
                string formTemplate = (string)parameters.GetValue("formtemplate", typeof(string), string.Empty);
                // the form template is a file name resolved inside the active template set
                if (!string.IsNullOrEmpty(formTemplate) && formTemplate.IndexOfAny(new char[] { '/', '\\', ':', '~' }) < 0 && formTemplate.Trim('.').Length > 0)
                {
                    if (!pageIdentifierSet) result.PageIdentifier = "staticpage";
                    if (result.TemplatesPath == null) result.TemplatesPath = new Hashtable();
                    result.TemplatesPath["mainbar"] = formTemplate;
                }
            }
        }

        public Quaretix.InShop.LayoutModule.LayoutModule LayoutModule
        {
            get { return layoutModule; }
        }

        public ConfigManager ConfigManager
        {
            get { return configManager; }
        }

        public LogObject LogObject
        {
            get { return logObject; }
        }

        public Quaretix.InShop.LayoutModule.Image GetImage(string ExternalID)
        {
            return layoutModule.GetImage(ExternalID);
        }

        /// <summary>
        /// Created on first access with the session of that moment; later reads reuse the same
        /// object.
        /// </summary>
        public InShopModuleInfrastructure Infrastructure
        {
            get
            {
                if (infrastructure == null)
                {
                    infrastructure = new InShopModuleInfrastructure(dbEngine, logObject, cacheManager, businessCore, FrontEndSession, this);
                }
                return infrastructure;
            }
        }

        public Logger StatLogger
        {
            get { return statLogger; }
            set { statLogger = value; }
        }

        public IInshopParser GetParser(InShopModuleInfrastructure infrastructure)
        {
            return new Parser(infrastructure);
        }

        /// <summary>
        /// Constructor  - for internal use only
        /// </summary>
        public ShopManager()
        {

            // Outside a request the working directory is used as the application path.
            string physicalAppPath;
            if (HttpContext.Current != null)
                physicalAppPath = HttpContext.Current.Request.PhysicalApplicationPath;
            else
                physicalAppPath = Path.GetFullPath(".");

            // Created before anything else so SetLastError works in the rest of construction.
            errorList = new ErrorList();

            // The web.config must_be kept to a minimum, so we didn't moved the configuration there.
            // ConfigManager is turned into an application lifetime because of the many objects that ask
            // for config value in each call and we don't want to read config file every time
            if (HttpContext.Current != null)
            {
                try
                {
                    // Application-wide objects are read from HttpApplicationState and created only
                    // when missing, so every instance shares them.
                    configManager = (ConfigManager)(HttpContext.Current.Application.Get("objectConfigManager"));
                }
                catch
                {
                    configManager = null;
                }
                // configManager is assigned only inside a request; every ReadValue below depends
                // on it.
                if (configManager == null)
                {
                    configManager = new ConfigManager();
                    // The config file is bin\config\config.xml under the application root.
                    configManager.LoadConfig(Path.Combine(physicalAppPath, "bin\\config\\config.xml"));
                    HttpContext.Current.Application.Add("objectConfigManager", configManager);
                }
            }

            // logObject is always null in a new instance, so each instance builds its own
            // LogObject from the monitoring settings.
            if (logObject == null)
            {
                logObject = new LogObject();
                logObject.ConnectionString = configManager.ReadValue("Shop.DatabaseLayer", "SqlConnectionString");
                logObject.WMIEventsEnabled = (configManager.ReadValue("Shop.Monitoring", "EnableWMIEvents") == "1" ? true : false);
                logObject.MinimalMessagePriority = System.Convert.ToInt32(configManager.ReadValue("Shop.Monitoring", "MinimalMessagePriority"));
                logObject.MinimalSQLMessagePriority = System.Convert.ToInt32(configManager.ReadValue("Shop.Monitoring", "MinimalSQLMessagePriority"));
                logObject.MinimalWMIMessagePriority = System.Convert.ToInt32(configManager.ReadValue("Shop.Monitoring", "MinimalWMIMessagePriority"));
            }
            // Debug messages reach the database only when MinimalMessagePriority is 6 or more.
            DebugToDB("Log object initialized");

            // Performance counter provider should be an application lifetime object
            // because of different browser sessions logging to the same performance counter instance
            PerformanceCounterProvider performanceCounterProvider = null;
            if (HttpContext.Current != null)
            {
                // Created once and stored in application state, so later instances log to the same
                // counter instance.
                performanceCounterProvider = (PerformanceCounterProvider)(HttpContext.Current.Application.Get("objectPerformanceCounterProvider"));
                if (performanceCounterProvider == null)
                {
                    performanceCounterProvider = new PerformanceCounterProvider( 
                        configManager.ReadValue("Shop.Info", "ShopName"), 
                        (configManager.ReadValue("Shop.Monitoring", "EnablePerformanceCounters") == "1" ? true : false) );
                    HttpContext.Current.Application.Add("objectPerformanceCounterProvider", performanceCounterProvider);
                }
            }
            DebugToDB("Performance counter initialized");

            // CacheManager is turned into an application lifetime because of the memory only caching
            // in the CacheManager - the application restart would mean we would lose all memory cached items
            // and would have to reinitialize them from disk
            string propValue;
            if (HttpContext.Current != null)
            {
                cacheManager = (CacheManager)(HttpContext.Current.Application.Get("objectCacheManager"));
                if (cacheManager == null)
                {
                    // The application lock keeps other requests out while the cache manager is
                    // built and stored; finally releases it even when a config value fails to
                    // parse.
                    HttpContext.Current.Application.Lock();
                    try
                    {
                        cacheManager = new CacheManager(Path.Combine(physicalAppPath, configManager.ReadValue("Shop.Cache", "CacheDirectory")), performanceCounterProvider);
                        cacheManager.MaxCacheCapacity = System.Convert.ToInt32(configManager.ReadValue("Shop.Cache", "MemoryCacheCapacity"));
                        cacheManager.MaxCacheDiskCapacity = System.Convert.ToInt32(configManager.ReadValue("Shop.Cache", "DiskCacheCapacity"));
                        // Flags accept 1, 0 or a bool string. A missing RemoveUnsavedCollection or
                        // CollectionSaveUsedQuery gives false, while a missing
                        // CacheRandomCollection leaves the manager's own setting.
                        propValue = configManager.ReadValue("Shop.Cache", "RemoveUnsavedCollection");
                        if (string.IsNullOrEmpty(propValue)) propValue = "false";
                        if (propValue == "1") cacheManager.RemoveUnsavedCollection = true;
                        else if (propValue == "0") cacheManager.RemoveUnsavedCollection = false;
                        else cacheManager.RemoveUnsavedCollection = System.Convert.ToBoolean(propValue);
                        propValue = configManager.ReadValue("Shop.Cache", "CacheRandomCollection");
                        if (!string.IsNullOrEmpty(propValue))
                        {
                            if (propValue == "1") cacheManager.RandomCollectionCaching = true;
                            else if (propValue == "0") cacheManager.RandomCollectionCaching = false;
                            else cacheManager.RandomCollectionCaching = System.Convert.ToBoolean(propValue);
                        }
                        propValue = configManager.ReadValue("Shop.Cache", "CollectionSaveUsedQuery");
                        if (string.IsNullOrEmpty(propValue)) propValue = "false";
                        if (propValue == "1") cacheManager.CollectionSaveUsedQuery = true;
                        else if (propValue == "0") cacheManager.CollectionSaveUsedQuery = false;
                        else cacheManager.CollectionSaveUsedQuery = System.Convert.ToBoolean(propValue);
                        cacheManager.RemoveFactorMemory = System.Convert.ToInt32(configManager.ReadValue("Shop.Cache", "MemoryCacheRemoveFactor"));
                        cacheManager.RemoveFactorDisk = System.Convert.ToInt32(configManager.ReadValue("Shop.Cache", "DiskCacheRemoveFactor"));
                        cacheManager.UsageWeight = System.Convert.ToInt32(configManager.ReadValue("Shop.Cache", "CacheUsageWeight"));
                        cacheManager.PriorityWeight = System.Convert.ToInt32(configManager.ReadValue("Shop.Cache", "CachePriorityWeight"));
                        cacheManager.ShadowCopyEnabled = (configManager.ReadValue("Shop.Cache", "EnableShadowCopy") == "1" ? true : false);
                        if (logObject != null) cacheManager.LogObject = logObject;
                        HttpContext.Current.Application.Add("objectCacheManager", cacheManager);
                    }
                    finally
                    {
                        HttpContext.Current.Application.UnLock();
                    }
                }
            }
            DebugToDB("CacheManager initialized");

            // DBEngine object is a per instance object. There are many DBEngine features that
            // would conflict at the application level and per browser session level
            dbEngine = new DBEngine(configManager.ReadValue("Shop.DatabaseLayer", "SqlConnectionString"), logObject, performanceCounterProvider);
            DebugToDB("DBEngine initialized");

            // Restrictions are loaded through this instance's DBEngine every time an instance is
            // constructed.
            RestrictionManager.Instance.LoadRestrictions(dbEngine);

            // BusinessCore object is a per instance object-  although this object is not disposed, it should
            // be per instance to due to the fact that some of its function can create unexpected data locks
            // in the database - DynSql class caches an entire SQL select statement including the where clause so
            // it would be impossible to create customer specific requests with per application lifetime object.
            Hashtable initializeParams = new Hashtable();
            // The module config path is relative to the application root.
            initializeParams.Add("ConfigPath", Path.Combine(physicalAppPath, configManager.ReadValue("Shop.Modules", "ConfigPath")));
            BusinessLayerConfig blConfig = null;
            if (HttpContext.Current != null)
            {
                blConfig = (BusinessLayerConfig)(HttpContext.Current.Application.Get("objectBLConfig"));
                if (blConfig == null)
                {
                    HttpContext.Current.Application.Lock();
                    try
                    {
                        blConfig = new BusinessLayerConfig(initializeParams["ConfigPath"].ToString()); // Reads value from BusinessInitConfig.xml
                        HttpContext.Current.Application.Add("objectBLConfig", blConfig);
                    } 
                    finally
                    {
                        HttpContext.Current.Application.UnLock();
                    }
                }
            }
            
            // Outside a request blConfig is still null and is passed as null.
            businessCore = new BusinessCore(dbEngine, logObject, cacheManager, initializeParams, blConfig);
            DebugToDB("BusinessCore initialized");

            Session session;
            if (FrontEndSession != null)
            {
                session = null;
                // Try guest login
                if (FrontEndSession["BusinessCore.Session.IDSession"] == null)
                {
                    // Without a stored business session ID a guest login is made; errors are
                    // recorded and leave session null.
                    try
                    {
                        session = businessCore.Login("Guest", "guest"); // Check for exception
                    }
                    catch (EUserAlreadyLogin ex) { SetLastError(ex); }
                    catch (Exception ex) { SetLastError(ex); }
                }
                // Try to connect current session
                else
                {
                    try
                    {
                        // Reconnects the stored business session. Only a deactivated session leads
                        // to logout and a new guest login; other exceptions leave the constructor.
                        session = businessCore.ConnectSession((int)FrontEndSession["BusinessCore.Session.IDSession"]);
                    }
                    catch (ESessionDeactivated ex)
                    {
                        SetLastError(ex);
                        // Set session to guest
                        try
                        {
                            businessCore.LogOut();
                            session = businessCore.Login("Guest", "guest");
                        }
                        catch (Exception ex2) { SetLastError(ex2); }
                    }
                    
                }
                if (session != null)
                {
                    // The session gets the Server nest before its IDs are written to the ASP.NET
                    // session.
                    session.UserNest = businessCore.GetNest("Server");
                    UpdateSessionParams(session);
                    DebugToDB("Session logged on.");
                }
            }

            // Null when no custom provider assembly is configured or the provider fails to load.
            BusinessCore.CryptoProvider = createCryptoProvider(physicalAppPath);

            LoginProtector = createLoginProtector(physicalAppPath);
            
            // These classes go as per instance objects because they use session object or caching objects
            tagManager = new InshopTagManager(dbEngine, cacheManager, logObject, configManager, businessCore, FrontEndSession, this);
            DebugToDB("TagManager initialized");
            CollectionTable = new InshopCollectionTable();
            // A new page cache per instance, so each page load starts with none of the previous
            // load's values.
            pageCache = new Hashtable();
            DebugToDB("Collection table and page cache initialized");
            // The stat logger and the layout module each get their own infrastructure object
            // instead of the one the Infrastructure property creates.
            statLogger = new Logger(new InShopModuleInfrastructure(dbEngine, logObject, cacheManager, businessCore, FrontEndSession, this));
            DebugToDB("StatLogger initialized");

            // ModuleManager goes as an application lifetime object due to the following reasons
            // 1) It uses an CodeDom compiler that cannot be recreated too often since it creates a whole statup structure - the application pool recycling fails after it has been used couple times
            // 2) The Generic modules are shared within the application - having them loaded into several ModuleManager objects may cause unexpected results and lead to the same error as above
            moduleManager = new InShopModuleManager(dbEngine, cacheManager, logObject, configManager, businessCore, FrontEndSession, this, statLogger);
            DebugToDB("ModuleManager initialized");

            HttpRequest request = HttpContext.Current != null ? HttpContext.Current.Request : null;

            // LayoutModule goes per instance because it tries to cache data that might be valid only for the given session
            // One of the methods for example register a string variable with caching manager with login name
            // this should be valid per instance object and not per several browser instances
            layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(new InShopModuleInfrastructure(dbEngine, logObject, cacheManager, businessCore, FrontEndSession, this, statLogger), request);
            DebugToDB("LayoutModule initialized");

            // Uses HttpContext.Current.Request; applying the profile sets language, currency,
            // level and skin in the business core and the session.
            SetActiveProfileToBusinessCore(HttpContext.Current.Request);
            DebugToDB("BusinessCore params setup completed");
        }

        /// <summary>
        /// Reads Shop.CryptoProvider. Type may be "Namespace.Type, Assembly", and the assembly part
        /// is used when Assembly is not set. Without an assembly no provider is created. The
        /// instance is initialized with the business core and this manager; any failure is logged
        /// and gives null.
        /// </summary>
        private IInShopCryptoProvider createCryptoProvider(string physicalAppPath)
        {
            try
            {
                string cryptoType = ConfigManager.ReadValue("Shop.CryptoProvider", "Type");
                if (String.IsNullOrEmpty(cryptoType)) cryptoType = "IInShopCryptoProvider";
                string cryptoAssemblyFile = ConfigManager.ReadValue("Shop.CryptoProvider", "Assembly");
                if (cryptoType.Contains(",")) // if it contains "comma" sign, there are two params in the Type - Type itself and Assembly!
                {
                    var typeparts = cryptoType.Split(',');
                    if (typeparts.Length > 1)
                    {
                        cryptoType = typeparts[0].Trim();
                        if (String.IsNullOrEmpty(cryptoAssemblyFile)) cryptoAssemblyFile = typeparts[1].Trim();
                    }
                }
                if (!String.IsNullOrEmpty(cryptoAssemblyFile))
                {
                    // CreateInstance with assembly and type names loads the assembly by name and
                    // needs a public parameterless constructor.
                    ObjectHandle oh = System.Activator.CreateInstance(cryptoAssemblyFile, cryptoType);
                    if (oh != null)
                    {
                        IInShopCryptoProvider obj = oh.Unwrap() as IInShopCryptoProvider; // can return null if not type of IInShopCryptoProvider
                        if (obj != null) obj.Initialize(BusinessCore, this);
                        return obj;
                    }
                }
                return null; // No custom crypto provider available
            }
            catch (Exception ex)
            {
                BusinessCore.WriteMessage("Exception initializing CryptoProvider: " + ex.Message, 1, LogRequestType.Error);
                return null;
            }
        }

        /// <summary>
        /// Reads Shop.LoginProtector. A non-empty Enabled value forces IsEnabled: 1 or true enables
        /// it, and any other text, including 0 and false, disables it. A custom type is loaded the
        /// same way as the crypto provider; otherwise BaseLoginProtector is created.
        /// </summary>
        private IInShopLoginProtector createLoginProtector(string physicalAppPath)
        {
            bool enabled = false;
            bool forceEnabled = false;
            string enParam = ConfigManager.ReadValue("Shop.LoginProtector", "Enabled");
            if (!String.IsNullOrEmpty(enParam))
            {
                if (enParam == "0" || enParam.ToLower() == "false")
                {
                    enabled = false;
                }
                if (enParam == "1" || enParam.ToLower() == "true")
                {
                    enabled = true;
                }
                forceEnabled = true;
            }

            string customType = ConfigManager.ReadValue("Shop.LoginProtector", "Type");
            if (String.IsNullOrEmpty(customType)) customType = "IInShopCryptoProvider";
            string customAssembly = ConfigManager.ReadValue("Shop.LoginProtector", "Assembly");
            if (customType.Contains(",")) // if it contains "comma" sign, there are two params in the Type - Type itself and Assembly!
            {
                var typeparts = customType.Split(',');
                if (typeparts.Length > 1)
                {
                    customType = typeparts[0].Trim();
                    if (String.IsNullOrEmpty(customAssembly)) customAssembly = typeparts[1].Trim();
                }
            }
            if (!String.IsNullOrEmpty(customAssembly))
            {
                ObjectHandle oh = System.Activator.CreateInstance(customAssembly, customType);
                if (oh != null)
                {
                    IInShopLoginProtector obj = oh.Unwrap() as IInShopLoginProtector; // can return null if not type of IInShopLoginProtector
                    if (obj != null) obj.Initialize(this, physicalAppPath);
                    if (forceEnabled) obj.IsEnabled = enabled;
                    return obj;
                }
            }
            IInShopLoginProtector baseObj = System.Activator.CreateInstance(typeof(BaseLoginProtector)) as IInShopLoginProtector;
            if (baseObj != null) baseObj.Initialize(this, physicalAppPath);
            if (forceEnabled) baseObj.IsEnabled = enabled;
            return baseObj;
        }

        /// <summary>
        ///  Properly dispose of the object
        /// </summary>
        public void Dispose()
        {
            // Drops references and disposes only the DBEngine, which this instance owns;
            // application-wide objects such as the cache manager stay alive for other requests.
            Page = null;

            moduleManager = null;
            businessCore = null;
            layoutModule = null;
            cacheManager = null;
            infrastructure = null;
            logObject = null;
            moduleManager = null;
            pageCache = null;

            if (dbEngine != null)
            {
                dbEngine.Dispose();
                dbEngine = null;
            }
        }

        /// <summary>
        /// Matches with LIKE, so % and _ in the name act as wildcards; single quotes are doubled
        /// before the name is put into the SQL text. True when a row is returned.
        /// </summary>
        public bool ModuleIsActivated(string moduleName)
        {
            moduleName = moduleName.Replace("'", "''");
            string sql = String.Format("select intModuleID from SMA_InshopModule WHERE strModuleName like '{0}'", moduleName);
            object oResult = BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, sql);
            return oResult != null;
        }

        /// <summary>
        /// Should not be touched
        /// </summary>
        public bool ResponseExpirySet
        {
            get { return _ResponseExpirySet; }
            set { _ResponseExpirySet = value; }
        }

        /// <summary>
        /// Returns a new Hashtable copy, so callers' changes never reach the stored dictionary;
        /// empty when nothing is stored.
        /// </summary>
        public Hashtable BasicSearchQueryForListing
        {
            get {
                Hashtable result = new Hashtable();
                if (basicSearchQueryForListing != null)
                {
                    foreach (string key in basicSearchQueryForListing.Keys)
                    {
                        result[key] = basicSearchQueryForListing[key];
                    }
                }
                return result;
            }
        }

        public Hashtable OrderingQueryString
        {
            get { return _OrderingQueryString; }
            set { _OrderingQueryString = value; }
        }

        /// <summary>
        /// Builds the form target for ordering links. A plain listing posts to the level's friendly
        /// URL, with its query pairs moved into parameters, or else to shop.aspx with dochangelevel
        /// and the level ID. A search posts to shop.aspx with dosearch. Basic search pairs and then
        /// ordering-type pairs are added, later ones overwriting earlier keys.
        /// </summary>
        public string GetOrderingFormData(out Dictionary<string, string> parameters)
        {
            parameters = new Dictionary<string, string>();
            string action = string.Empty;
            string url = string.Empty;

            // Any constraint in the search filters makes this a search listing instead of a level
            // listing.
            bool isStandardList = !SearchFilters.HasConstraints && !SearchFilters.HasParamsConstraints;
            if (isStandardList)
            {
                IFriendlyURLManager friendlyManager = FriendlyURLManagerAccessor.Current;
                if (friendlyManager != null)
                {
                    if (friendlyManager.CreateFriendlyURLForObject(SelectedLevel, true, null, null, this.Infrastructure, true, out url))
                    {
                        // Query pairs are split off the friendly URL so the form can post them as
                        // separate fields.
                        int p = url.IndexOf("?");
                        if (p > -1)
                        {
                            Dictionary<string, string> uriParams = UrlPath.GetQueryParameters(url);

                            url = url.Substring(0, p);
                            
                            foreach (string key in uriParams.Keys)
                            {
                                string k = key;
                                parameters[k] = uriParams[k];
                            }
                        }
                    }
                }
                if (string.IsNullOrEmpty(url))
                {
                    url = "~/scripts/shop.aspx";
                    parameters[URL_ACTION_PARAM_NAME] = "dochangelevel";
                    parameters["level"] = SelectedLevel.IDLevel.ToString();
                }
            }
            else
            {
                url = "~/scripts/shop.aspx";
                parameters[URL_ACTION_PARAM_NAME] = "dosearch";
            }
            if (this.BasicSearchQueryForListing != null)
            {
                foreach (string key in this.BasicSearchQueryForListing.Keys)
                {
                    string k = key;
                    parameters[k] = this.BasicSearchQueryForListing[k].ToString();
                }
            }
            if (OrderingTypeQueryString != null)
            {
                foreach (string key in OrderingTypeQueryString.Keys)
                {
                    string k = key;
                    parameters[k] = OrderingTypeQueryString[k].ToString();
                }
            }
            return url;
        }

        public Hashtable OrderingTypeQueryString
        {
            get { return _OrderingTypeQueryString; }
            set { _OrderingTypeQueryString = value; }
        }

        /// <summary>
        /// Each pair is URL-encoded and starts with &amp;, e.g. {sort: desc} gives
        /// "&amp;sort=desc", ready to append to an existing query.
        /// </summary>
        public string OrderingTypeQueryStringAsString
        {
            get
            {
                string result = string.Empty;
                if (_OrderingTypeQueryString != null)
                {
                    foreach (string key in _OrderingTypeQueryString.Keys)
                    {
                        result += string.Format("&{0}={1}",
                            UrlPath.UrlEncode(key),
                            UrlPath.UrlEncode(_OrderingTypeQueryString[key].ToString()));
                    }
                }
                return result;
            }
        }

        public string OrderingQueryStringAsString
        {
            get
            {
                string result = string.Empty;
                if (_OrderingQueryString != null)
                {
                    foreach (string key in _OrderingQueryString.Keys)
                    {
                        result += string.Format("&{0}={1}",
                            UrlPath.UrlEncode(key),
                            UrlPath.UrlEncode(_OrderingQueryString[key].ToString()));
                    }
                }
                return result;
            }
        }

        public string BasicSearchQueryForListingAsString
        {
            get
            {
                string result = string.Empty;
                if (basicSearchQueryForListing != null)
                {
                    foreach (string key in basicSearchQueryForListing.Keys)
                    {
                        result += string.Format("&{0}={1}",
                            UrlPath.UrlEncode(key),
                            UrlPath.UrlEncode(basicSearchQueryForListing[key]));
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Same as BasicSearchQueryForListingAsString, but can leave out the viewtype key, compared
        /// ignoring case.
        /// </summary>
        public string GetBasicSearchQueryForListingAsString(bool ignoreViewType)
        {
            string result = string.Empty;
            if (basicSearchQueryForListing != null)
            {
                foreach (string key in basicSearchQueryForListing.Keys)
                {
                    if (key.ToLower() == "viewtype" && ignoreViewType)
                    {
                        continue;
                    }
                    result += string.Format("&{0}={1}",
                        UrlPath.UrlEncode(key),
                        UrlPath.UrlEncode(basicSearchQueryForListing[key]));
                }
            }
            return result;
        }

        /// <summary>
        /// Keeps the list in the field and in the session; both refer to the same dictionary
        /// object.
        /// </summary>
        public void AssignBasicSearchQueryForListing(Dictionary<string, string> list)
        {
            basicSearchQueryForListing = list;
            FrontEndSession[SESSION_BASICSEARCHQUERYFORLISTING] = list;
        }

        public void LoadBasicSearchQueryForListingFromSession()
        {
            basicSearchQueryForListing = FrontEndSession[SESSION_BASICSEARCHQUERYFORLISTING] as Dictionary<string, string>;
        }

        /// <summary>
        /// The client's copy is valid when its If-Modified-Since time lies within the catalogue
        /// caching interval. It must also be no older than the cache creation, the application-wide
        /// invalidation, this session's invalidation and the last cart change. For example, with a
        /// 3-minute interval a header 2 minutes old passes the first test.
        /// </summary>
        public bool IsClientCacheValid()
        {
            if (Page == null || Page.Request == null) return false;
            DateTime checkTime;
            bool valid = isClientCacheValid(Page.Request, out checkTime);
            if (valid)
            {
                DateTime originTime = CacheManager.CacheCretedOn;
                if (checkTime < CacheManager.CacheCretedOn) return false;
                // A missing invalidation time falls back to the cache creation time, which
                // checkTime has already passed.
                DateTime cacheInvalidateTime = StaticFunctions.ConvertToDateTime(Page.Application["CacheInvalidatedTime"], originTime); 
                if (checkTime < cacheInvalidateTime) return false;
                cacheInvalidateTime = StaticFunctions.ConvertToDateTime(FrontEndSession["CacheInvalidatedTime"], originTime);
                if (checkTime < cacheInvalidateTime) return false;
                // User cart change time
                cacheInvalidateTime = StaticFunctions.ConvertToDateTime(FrontEndSession["CartModificationTime"], originTime);
                if (checkTime < cacheInvalidateTime) return false;
                return true;
            }
            else return false;
        }

        /// <summary>
        /// forAll invalidates every client through application state; otherwise only this session
        /// is affected.
        /// </summary>
        public void InvalidateClientCache(bool forAll)
        {
            if (Page == null) return;
            if (forAll)
                Page.Application["CacheInvalidatedTime"] = DateTime.Now;
            else
                FrontEndSession["CacheInvalidatedTime"] = DateTime.Now;
        }

        /// <summary>
        /// clientTime stays at now unless the header parses in the RFC 1123 "r" form; the result is
        /// true when that time is within the caching interval.
        /// </summary>
        private bool isClientCacheValid(HttpRequest request, out DateTime clientTime)
        {
            clientTime = DateTime.Now;
            if (request != null)
            {
                string val = request.Headers["If-Modified-Since"];
                if (val != null)
                {
                    DateTime checkTime;
                    if (DateTime.TryParseExact(val, "r", CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal, out checkTime))
                    {
                        clientTime = checkTime;
                        return DateTime.Now.AddMinutes(-CatalogueClientCachingInterval) <= checkTime;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Read once per instance from the appSettings key ClientCaching.Catalogue.Interval, in
        /// minutes, and then reused.
        /// </summary>
        private int? _catalogueClientCachingInterval;
        private int CatalogueClientCachingInterval
        {
            get
            {
                if (_catalogueClientCachingInterval.HasValue) return _catalogueClientCachingInterval.Value;
                else
                {
                    _catalogueClientCachingInterval = getClientCachingIntervalSetting("Catalogue");
                    return _catalogueClientCachingInterval.Value;
                }
            }
        }

        /// <summary>
        /// A missing or unconvertible setting gives 3 minutes.
        /// </summary>
        private int getClientCachingIntervalSetting(string configName)
        {
            int defaultInterval = 3;
            if (string.IsNullOrEmpty(configName)) configName = "Catalogue";
            object val = WebConfigurationManager.AppSettings["ClientCaching." + configName + ".Interval"];
            if (val != null)
            {
                try
                {
                    return (int)StaticFunctions.ConvertToSystemType(val, typeof(int));
                }
                catch (Exception)
                {
                    return defaultInterval;
                }
            }
            else return defaultInterval;
        }

        /// <summary>
        /// Loads data from cache. 
        /// </summary>
        /// <param name="DataType">Object type</param>
        /// <param name="HashCode">Hash Code</param>
        public object LoadDataFromCache(Type DataType, int HashCode)
        {
            return LoadDataFromCache(DataType, HashCode, 0);
        }

        /// <summary>
        /// Loads data from cache. 
        /// </summary>
        /// <param name="DataType">Object type</param>
        /// <param name="HashCode">Hash Code</param>
        /// <param name="IDUser">User ID - in Session LoadDataFromSession("BusinessCore.Session.IDSession")</param>
        public object LoadDataFromCache(Type DataType, int HashCode, int IDUser)
        {
            // The key is the upper-cased type name wrapped in a fixed pattern, plus the hash as a
            // string, e.g. typeof(Regex) gives "$$__SYSTEM.TEXT.REGULAREXPRESSIONS.REGEX_&_".
            string TypeName = DataType.ToString().ToUpper();
            TypeName = String.Format(@"$$__{0}_&_", TypeName);
            return CacheManager.Get(TypeName, HashCode.ToString(), IDUser, 0, 0, 0, 0);
        }

        /// <summary>
        /// Loads data from cache. 
        /// </summary>
        /// <param name="DataType">Object type</param>
        /// <param name="HashCode">Hash Code</param>
        /// <param name="IDUser">User ID - in Session LoadDataFromSession("BusinessCore.Session.IDSession")</param>
        /// <param name="IDLanguage">User language  - in Session  LoadDataFromSession("BusinessCore.Language.ActiveIDLanguage")</param>
        public object LoadDataFromCache(Type DataType, int HashCode, int IDUser, int IDLanguage)
        {
            // The user and language IDs narrow the entry; GetLayoutInfo passes the business
            // session ID and the language ID here.
            string TypeName = DataType.ToString().ToUpper();
            TypeName = String.Format(@"$$__{0}_&_", TypeName);
            return CacheManager.Get(TypeName, HashCode.ToString(), IDUser, IDLanguage, 0, 0, 0);
        }

        /// <summary>
        /// Save data in shared cache
        /// </summary>
        /// <param name="HashCode">THis hash code is transfomed into string.</param>
        /// <param name="Data">Object that will be cached. GetType().ToString() is used to determine object type.</param>
        public void SaveDataToCache(int HashCode, object Data)
        {
            SaveDataToCache(HashCode, Data, 0);
        }

        /// <summary>
        /// Save data in shared user cache. If only visible for current user.
        /// </summary>
        /// <param name="HashCode">This hash code is transfomed into string.</param>
        /// <param name="Data">Object that will be cached. GetType().ToString() is used to determine object type.</param>
        /// <param name="IDUser">User ID - in Session LoadDataFromSession("BusinessCore.Session.IDSession")</param>
        public void SaveDataToCache(int HashCode, object Data, int IDUser)
        {
            SaveDataToCache(HashCode, Data, IDUser, 0);
        }

        /// <summary>
        /// Save data in shared language cache. If only visible for current language.
        /// </summary>
        /// <param name="HashCode">This hash code is transfomed into string.</param>
        /// <param name="Data">Object that will be cached. GetType().ToString() is used to determine object type.</param>
        /// <param name="IDUser">User ID - in Session LoadDataFromSession("BusinessCore.Session.IDSession")</param>
        /// <param name="IDLanguage">User language  - in Session  LoadDataFromSession("BusinessCore.Language.ActiveIDLanguage")</param>
        /// <param name="validTime">Date time the object will be determined expired</param>
        public void SaveDataToCache(int HashCode, object Data, int IDUser, int IDLanguage, TimeSpan validTime)
        {
            // Saving uses Data's runtime type for the key, so a load must pass exactly that type,
            // not a base type or an interface.
            string TypeName = Data.GetType().ToString().ToUpper();
            TypeName = String.Format(@"$$__{0}_&_", TypeName);
            CacheManager.Add(TypeName, HashCode.ToString(), Data, IDUser, IDLanguage, 0, 0, 0,
                3, DateTime.Now + validTime);
        }

        public void SaveDataToCache(int HashCode, object Data, int IDUser, int IDlanguage)
        {
            // Entries saved without a lifetime expire 20 minutes after saving.
            SaveDataToCache(HashCode, Data, IDUser, IDlanguage, TimeSpan.FromMinutes(20));
        }

        #region IPageCache implementation

        private Hashtable pageCache;

        /// <summary>
        /// Cache for one loading of the page
        /// </summary>
        public Hashtable PageCache
        {
            get { return this.pageCache; }
            set { this.pageCache = value; }
        }

        /// <summary>
        /// String keys are lowercased, so lookups made through these methods ignore case; an
        /// existing entry is replaced.
        /// </summary>
        public void UpdatePageCache(object key, object value)
        {
            if (PageCache != null)
            {
                if (key is string) key = ((string)key).ToLower();
                if (PageCache.Contains(key)) PageCache.Remove(key);
                PageCache.Add(key, value);
            }
        }

        public bool IsPageCache(object key, object value)
        {
            if (PageCache != null)
            {
                if (key is string) key = ((string)key).ToLower();
                return PageCache.Contains(key);
            }
            else return false;
        }

        /// <summary>
        /// Reads from the request parameters stored under "parameters" by GetActionParameters; null
        /// when the key or the table is absent.
        /// </summary>
        public object LoadParamFromPageCache(string key)
        {
            object result = null;
            if (key != null)
            {
                if (PageCache != null && PageCache.Contains("parameters") && ((InShopModuleParametersTable)PageCache["parameters"]).Contains(key))
                    result = ((InShopModuleParametersTable)PageCache["parameters"])[key];
            }
            return result;
        }

        /// <summary>
        /// Prefix match ignoring case over the stored request parameters; returns null, not an
        /// empty table, when nothing matches.
        /// </summary>
        public Hashtable LoadPrefixedParamFromPageCache(string prefix)
        {
            Hashtable retTable = null;
            if (PageCache != null && PageCache.Contains("parameters"))
            {
                InShopModuleParametersTable paramTable = (InShopModuleParametersTable)PageCache["parameters"];
                foreach (DictionaryEntry entry in paramTable)
                {
                    if (entry.Key.ToString().ToLower().StartsWith(prefix.ToLower()))
                    {
                        if (retTable == null) retTable = new Hashtable();
                        retTable.Add(entry.Key, entry.Value);
                    }
                }
            }
            return retTable;
        }

        public Hashtable LoadPrefixedParamFromPageCache(string name, string prefix)
        {
            Hashtable retTable = null;
            if (PageCache != null && PageCache.Contains("parameters"))
            {
                InShopModuleParametersTable paramTable = (InShopModuleParametersTable)PageCache["parameters"];
                foreach (DictionaryEntry entry in paramTable)
                {
                    if (entry.Key.ToString().Equals(name, StringComparison.OrdinalIgnoreCase) ||
                        entry.Key.ToString().StartsWith(prefix, StringComparison.OrdinalIgnoreCase) )
                    {
                        if (retTable == null) retTable = new Hashtable();
                        retTable.Add(entry.Key, entry.Value);
                    }
                }
            }
            return retTable;
        }

        public void RemoveParamFromPageCache(string key)
        {
            if (PageCache != null && PageCache.Contains("parameters") && ((InShopModuleParametersTable)PageCache["parameters"]).Contains(key))
                ((InShopModuleParametersTable)PageCache["parameters"]).Remove(key);
        }

        public void UpdateParamInPageCache(string key, object value)
        {
            if (PageCache != null)
            {
                if (PageCache.Contains("parameters"))
                {
                    InShopModuleParametersTable paramTable = (InShopModuleParametersTable)PageCache["parameters"];
                    if (paramTable.Contains(key)) paramTable[key] = value;
                    else ((InShopModuleParametersTable)PageCache["parameters"]).Add(key, value);
                }
            }
        }

        /// <summary>
        /// Removes the key as given and in lowercase, then stores it under the lowercased key, so
        /// "LayoutInfo" and "layoutinfo" share one entry.
        /// </summary>
        public void SaveDataToPageCache(object key, object value)
        {
            if (pageCache.Contains(key)) pageCache.Remove(key);
            string lkey = key.ToString().ToLower();
            if (pageCache.Contains(lkey)) pageCache.Remove(lkey);
            pageCache.Add(lkey, value);
        }

        public object LoadDataFromPageCache(string key)
        {
            object result = null;
            if (PageCache != null && PageCache.Contains(key.ToLower()))
                result = pageCache[key.ToLower()];
            return result;
        }

        public bool IsDataInPageCache(string name)
        {
            bool result = false;
            if (pageCache != null) result = pageCache.Contains(name.ToLower());
            return result;
        }

        /// <summary>
        /// The comparison is case-sensitive against a lowercased prefix, so keys added with
        /// capitals straight into PageCache never match.
        /// </summary>
        public Hashtable LoadPrefixedDataFromPageCache(string prefix)
        {
            Hashtable retTable = null;
            foreach (DictionaryEntry entry in pageCache)
            {
                if (entry.Key.ToString().StartsWith(prefix.ToLower()))
                {
                    if (retTable == null) retTable = new Hashtable();
                    retTable.Add(entry.Key, entry.Value);
                }
            }
            return retTable;
        }

        #endregion IPageCache implementation
        /// <summary>
        /// Product for this page load. It is read from the page cache entry ActualSelectedProduct,
        /// or built from ActualProductID when that entry is missing. The setter replaces the stored
        /// product only when the value is null or the product ID differs. It logs a product-detail
        /// view for any non-null value.
        /// </summary>
        public SelectedProduct ActualSelectedProduct
        {
            get 
            {
                SelectedProduct selProd = null;

                if (PageCache != null && PageCache.Contains("ActualSelectedProduct")) selProd = (SelectedProduct)PageCache["ActualSelectedProduct"];
                if (selProd == null && ActualProductID > 0)
                {
                    var prd = new Product(BusinessCore, ActualProductID);
                    if (prd != null)
                    {
                        selProd = new SelectedProduct(BusinessCore, prd);
                        UpdatePageCache("ActualSelectedProduct", selProd);
                    }
                }

                return selProd;
            }
            set 
            {
                if (PageCache != null) {
                    if (PageCache.Contains("ActualSelectedProduct"))
                    {
                        if (value == null || PageCache["ActualSelectedProduct"] == null)
                            PageCache["ActualSelectedProduct"] = value; // if value is null it must_be replaced without id checking
                        else
                            if (((SelectedProduct)PageCache["ActualSelectedProduct"]).IDProduct != value.IDProduct) 
                                PageCache["ActualSelectedProduct"] = value;
                    }
                    else PageCache.Add("ActualSelectedProduct", value);
                }
                // if it is called via property setter, it must_be new product
                try
                {
                    if (value != null)
                    {
                        LogActionInfo laInfo = new LogActionInfo();
                        laInfo.IDItem = value.IDProduct;
                        statLogger.LogAction("DoViewProductDetail", laInfo);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Page-load slot for the product item being rendered; null when unset or when there is no
        /// page cache.
        /// </summary>
        public SelectedProduct CurrentProductItem
        {
            get
            {
                SelectedProduct selProd = null;

                if (PageCache != null && PageCache.Contains("CurrentProductItem")) selProd = (SelectedProduct)PageCache["CurrentProductItem"];

                return selProd;
            }
            set
            {
                if (PageCache != null)
                {
                    if (PageCache.Contains("CurrentProductItem")) PageCache["CurrentProductItem"] = value;
                    else PageCache.Add("CurrentProductItem", value);
                }
            }
        }

        /// <summary>
        /// On first read in a page load the product is loaded through the business core from
        /// ActualProductID; null when no product ID is set.
        /// </summary>
        public SelectedProduct ActualDetailedProduct
        {
            get
            {
                if (PageCache != null)
                {
                    if (PageCache["ActualDetailedProduct"] != null)
                        return (SelectedProduct)PageCache["ActualDetailedProduct"];
                    else if (ActualProductID != 0)
                    {
                        PageCache.Add("ActualDetailedProduct", businessCore.GetSelectedProduct(ActualProductID));
                        return (SelectedProduct)PageCache["ActualDetailedProduct"];
                    }
                }
                return null;
            }
            set
            {
                if (PageCache != null)
                {
                    if (PageCache["ActualDetailedProduct"] != null)
                        PageCache["ActualDetailedProduct"] = value;
                    else
                        PageCache.Add("ActualDetailedProduct", value);
                }
            }
        }

        public void UpdateActualSelectedProduct(SelectedProduct selProduct)
        {
            if (PageCache != null)
            {
                if (PageCache["ActualSelectedProduct"] != null)
                {
                    PageCache["ActualSelectedProduct"] = selProduct;
                }
                else
                    PageCache.Add("ActualSelectedProduct", selProduct);
            }
        }

        /// <summary>
        /// Page-load slot that GetTagParams sets to the tag control being processed.
        /// </summary>
        public Control CurrentControl
        {
            get
            {
                if (PageCache != null && PageCache["CurrentControl"] != null)
                    return (Control)PageCache["CurrentControl"];
                else return null;
            }
            set
            {
                if (PageCache != null)
                {
                    if (PageCache["CurrentControl"] != null)
                        PageCache["CurrentControl"] = value;
                    else
                        PageCache.Add("CurrentControl", value);
                }
            }
        }

        #region IViewStateStorage implementation

        /// <summary>
        /// Reads from a StateBag kept in the session under InshopViewState and converts with
        /// Convert.ChangeType; false when the key is absent or the value cannot be converted.
        /// </summary>
        public bool TryLoadViewState(string key, Type valuetype, out object value)
        {
            bool result = false;
            value = null;
            try
            {
                if (FrontEndSession != null && FrontEndSession["InshopViewState"] != null)
                {
                    StateBag viewState = (StateBag)this.FrontEndSession["InshopViewState"];
                    if (viewState[key] != null)
                    {
                        value = Convert.ChangeType(viewState[key], valuetype);
                        result = true;
                    }
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Same as TryLoadViewState, but conversion errors propagate to the caller.
        /// </summary>
        public object LoadViewState(string key, Type valuetype)
        {
            object result = null;
            if (FrontEndSession != null && FrontEndSession["InshopViewState"] != null)
            {
                StateBag viewState = (StateBag)this.FrontEndSession["InshopViewState"];
                if (viewState[key] != null) result = Convert.ChangeType(viewState[key], valuetype);
            }

            return result;
        }

        /// <summary>
        /// The StateBag is created to ignore case, so keys differing only in case share one entry.
        /// </summary>
        public void SaveViewState(string key, object value)
        {

            if (FrontEndSession != null)
            {
                if (FrontEndSession["InshopViewState"] == null) FrontEndSession["InshopViewState"] = new StateBag(true);
                StateBag viewState = (StateBag)this.FrontEndSession["InshopViewState"];
                viewState[key] = value;
            }
        }

        /// <summary>
        /// Removes an entry from the viewstate using key and/or prefix
        /// </summary>
        /// <param name="key">key against which to work</param>
        /// <param name="prefix">prefix against with to work</param>
        public void RemoveFromViewState(string key, string prefix)
        {
            // A key and a prefix may both be given; both removals then run.
            if (FrontEndSession != null && FrontEndSession["InshopViewState"] != null)
            {
                StateBag viewState = null;
                if (!string.IsNullOrEmpty(key))
                {
                    viewState = (StateBag)this.FrontEndSession["InshopViewState"];
                    viewState.Remove(key);
                }

                if (!string.IsNullOrEmpty(prefix))
                {
                    viewState = (StateBag)this.FrontEndSession["InshopViewState"];
                    // The keys are copied first so entries can be removed inside the loop.
                    ArrayList keys = new ArrayList(viewState.Keys);
                    foreach (object viewStateKey in keys)
                    {
                        if (viewStateKey.ToString().ToLower().StartsWith(prefix.ToLower()))
                            viewState.Remove(viewStateKey.ToString());
                    }
                }
            }
        }
        #endregion IViewStateStorage implementation

        #region IInShopActionProcessor implementation

        /// <summary>
        ///  Initialize the settings of the BusinessCore - Profile, Language, Currency, Skin 
        /// </summary>
        /// <param name="request"></param>
        public void SetActiveProfileToBusinessCore(HttpRequest request)
        {
            // The layout module picks the profile for the request; EnsureProfileChanges applies
            // it.
            Profile profile = layoutModule.GetProfile(request);
            EnsureProfileChanges(profile);
        }

        /// <summary>
        /// SetActiveProfileToBusinessCore
        /// </summary>
        /// <param name="IDProfile"></param>
        public void SetActiveProfileToBusinessCore(int IDProfile)
        {
            Profile profile = layoutModule.GetProfile(IDProfile);
            EnsureProfileChanges(profile);
        }


        /// <summary>
        /// EnsureProfileChanges
        /// </summary>
        /// <param name="profile"></param>
        private void EnsureProfileChanges(Profile profile)
        {
            // A changed profile sets language (only when none is active), default level, skin,
            // cached config values and full-time filters. An unchanged one only fills what the
            // business core is missing, using the IDs stored in the session. Both paths then cache
            // the skin's images and the profile's texts for the active language.
            bool hasProfileChanged = ProfileChanged(profile);
            if (hasProfileChanged)
            {
                businessCore.ActiveProfile = profile;

                ActualProfileID = profile.IDProfile;
                
                Language lang = profile.DefaultLanguage;
                // Falls back to the profile's first language; a profile with no language at all
                // throws ENoLanguageForProfile.
                if (lang == null)
                {
                    if (profile.ProfileLanguages.Count > 0)
                        lang = profile.ProfileLanguages[0].Language;
                    else
                        throw new ENoLanguageForProfile();
                }
                SetDefaultLanguageFromProfileToBusinessCore(lang);

                Level defaultLevel = layoutModule.GetDefaultLevel(profile);
                if (DefaultLevelID != defaultLevel.IDLevel) SetDefaultLevel(defaultLevel.IDLevel);
                // Only a session without a level moves to the default level.
                if (ActualLevelID == 0)
                    SetActualLevelID(defaultLevel.IDLevel, false);
                else
                    actualLevel = businessCore.GetLevel(defaultLevel.IDLevel, true);

                SetActiveSkinToBusinessCore(false);

                // The profile's config values are cached under the hash of "ConfigValues" for 20
                // minutes.
                SaveDataToCache("ConfigValues".GetHashCode(), layoutModule.GetConfigValues(profile));
                
                SetFullTimeFilters(profile);
            }
            else
            {
                if (businessCore.ActiveProfile == null) businessCore.ActiveProfile = profile;
                if (businessCore.ActiveLanguage == null) businessCore.ActiveLanguage = businessCore.GetLanguage(ActualLanguageID);
                // The currency is set again whenever it differs from the session's currency ID.
                if (businessCore.PriceModule.ActiveCurrency == null || businessCore.PriceModule.ActiveCurrency.IDCurrency != ActualCurrencyID)
                    businessCore.PriceModule.ActiveCurrency = (Currency)businessCore.PriceModule.Currencies.FindByPrimaryKey(ActualCurrencyID);
                if (actualLevel == null) actualLevel = businessCore.GetLevel(ActualLevelID, true);
                if (businessCore.ActiveSkin == null) businessCore.ActiveSkin = layoutModule.GetSkin(ActualSkinID);
            }

            layoutModule.SaveImagesToCache(((Skin)businessCore.ActiveSkin).Schema, businessCore.ActiveLanguage);
            layoutModule.SaveTextsToCache(profile, businessCore.ActiveLanguage, 0);
        }

        /// <summary>
        /// SetActiveLanguageToBusinessCore
        /// </summary>
        /// <param name="IDLanguage"></param>
        public void SetActiveLanguageToBusinessCore(int IDLanguage)
        {
            Language language = businessCore.GetLanguage(IDLanguage);
            SetActiveLanguageToBusinessCore(language);
        }

        /// <summary>
        /// SetActiveLanguageToBusinessCore
        /// </summary>
        public void SetActiveLanguageToBusinessCore(Language language)
        {
            // Switching language also resets the currency from it, applies the skin again without
            // images, then caches texts and images for the new language.
            SetLanguageAndCurrency(language);

            SetActiveSkinToBusinessCore(false);

            layoutModule.SaveTextsToCache((Profile)(businessCore.ActiveProfile), language, 0);
            layoutModule.SaveImagesToCache(((Skin)businessCore.ActiveSkin).Schema, language);
        }

        /// <summary>
        /// SetDefaultLanguageFromProfile
        /// </summary>
        private void SetDefaultLanguageFromProfileToBusinessCore(Language language)
        {
            // An already active language is left alone, so a profile change keeps the language the
            // user chose.
            if (businessCore.ActiveLanguage == null)
                SetLanguageAndCurrency(language);
        }

        /// <summary>
        /// SetLanguageAndCurrency
        /// </summary>
        /// <param name="language"></param>
        private void SetLanguageAndCurrency(Language language)
        {
            businessCore.ActiveLanguage = language;
            if (ActualLanguageID != language.IDLanguage) ActualLanguageID = language.IDLanguage;
            SetActiveCurrencyToBusinessCore();
        }

        /// <summary>
        /// Set currency according to the chosen language
        /// </summary>
        private void SetActiveCurrencyToBusinessCore()
        {
            // A language with its own currency uses it; otherwise the price module's default
            // currency is used.
            if (businessCore.ActiveLanguage.Currency != null)
            {
                businessCore.PriceModule.ActiveCurrency = businessCore.ActiveLanguage.Currency;
                if (ActualCurrencyID != businessCore.ActiveLanguage.IDCurrency) ActualCurrencyID = businessCore.ActiveLanguage.IDCurrency;
            }
            else
            {
                businessCore.PriceModule.ActiveCurrency = businessCore.PriceModule.DefaultCurrency;
                if (ActualCurrencyID != businessCore.PriceModule.DefaultCurrency.IDCurrency) ActualCurrencyID = businessCore.PriceModule.DefaultCurrency.IDCurrency;
            }
        }

        private void SetDefaultCurrencyToBusinessCore()
        {
            if (businessCore.PriceModule.ActiveCurrency == null)
            {
                SetActiveCurrencyToBusinessCore();
            }
        }

        public bool IsAnonymousUser
        {
            get
            {
                // Anonymous means the session account's username is guest, compared ignoring case.
                return businessCore.UserSession.UserAccount.Username.ToLower().CompareTo("guest") == 0;
            }
        }

        /// <summary>
        /// Sets the new actual skin from the current profile
        /// </summary>
        public void SetActiveSkinToBusinessCore()
        {
            SetActiveSkinToBusinessCore(true);
        }

        /// <summary>
        /// Sets the new actual skin from the current profile
        /// </summary>
        /// <param name="SaveImages">if true, tries to SaveImagesToCache(skin.Schema, businessCore.ActiveLanguage); false just tries to find skin</param>
        public void SetActiveSkinToBusinessCore(bool SaveImages)
        {
            // Skin order: an int skinid in the session, then skinuid, then the skin for the active
            // profile. The session's template set ID and directory are then synced to the chosen
            // skin.
            Skin skin = null;
            if (FrontEndSession["skinid"] != null && FrontEndSession["skinid"] is int)
            {
                int skinid = (int)FrontEndSession["skinid"];
                skin = layoutModule.GetSkin(skinid);
            }
            if (skin == null) if (FrontEndSession["skinuid"] != null)
                {
                    var skinuid = FrontEndSession["skinuid"].ToString();
                    skin = layoutModule.GetSkin(skinuid);
                }
            if (skin == null)
            {
                skin = layoutModule.GetSkin((Profile)businessCore.ActiveProfile);
            }

            businessCore.ActiveSkin = skin;

            if (ActualSkinID != skin.IDSkin) ActualSkinID = skin.IDSkin;

            if (ActualTemplateSetID != skin.TemplateSet.IDTemplateSet) ActualTemplateSetID = skin.TemplateSet.IDTemplateSet;
            if (ActualTemplateSetDirectory != skin.TemplateSet.Directory) ActualTemplateSetDirectory = skin.TemplateSet.Directory;
            if (SaveImages) layoutModule.SaveImagesToCache(skin.Schema, businessCore.ActiveLanguage);
        }

        /// <summary>
        /// Call module manager to register the module in the database structure
        /// </summary>
        /// <param name="moduleFileName">Full path and file of the module to be registered</param>
        public bool RegisterModule(string moduleFileName)
        {
            // Module file names are resolved under the ModulesFolder config path inside the
            // application root.
            string modulesDir = Path.Combine(HttpContext.Current.Request.PhysicalApplicationPath,
                configManager.ReadValue("Shop.Modules", "ModulesFolder"));
            return moduleManager.RegisterModule(Path.Combine(modulesDir, moduleFileName));
        }

        /// <summary>
        /// Call module manager to delete the module in the database structure
        /// </summary>
        /// <param name="moduleFileName">Full path and file of the module to be deleted</param>
        public bool DeleteModule(string moduleFileName)
        {
            string modulesDir = Path.Combine(HttpContext.Current.Request.PhysicalApplicationPath,
                configManager.ReadValue("Shop.Modules", "ModulesFolder"));
            return moduleManager.DeleteModule(Path.Combine(modulesDir, moduleFileName));
        }

        /// <summary>
        /// Enables Call module manager to process the tags in the database
        /// </summary>
        /// <param name="tagName">tag name that will be processed</param>
        /// <param name="parameters">run time parameters that is passed to module managet</param>
        /// <returns>string that is result of processing, depends on the template that is processed in the tagName</returns>
        public object ProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            // Any exception from the module manager becomes null, so callers cannot tell a failure
            // from an empty result.
            try
            {
                return moduleManager.ProcessTag(tagName, parameters);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// ProcessTag
        /// </summary>
        /// <param name="parentIdentity"></param>
        /// <param name="tagName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public object ProcessTag(string parentIdentity, string tagName, InShopModuleParametersTable parameters)
        {
            try
            {
                return moduleManager.ProcessTag(parentIdentity, tagName, parameters);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// IsProcessableTag
        /// </summary>
        /// <param name="tagName"></param>
        /// <returns></returns>
        public bool IsProcessableTag(string tagName)
        {
            return moduleManager.IsProcessableTag(tagName);
        }

        /// <summary>
        /// Call tag manager to register the tag in the database structure
        /// </summary>
        /// <param name="tagAssemblyFileName">Full path and file of the assembly that contains the tag</param>
        public bool RegisterTag(string tagAssemblyFileName)
        {
            string modulesDir = Path.Combine(HttpContext.Current.Request.PhysicalApplicationPath,
                configManager.ReadValue("Shop.Modules", "ModulesFolder"));
            return tagManager.RegisterTag(Path.Combine(modulesDir, tagAssemblyFileName));
        }

        /// <summary>
        /// Enables the tag, if tag is not disabled
        /// </summary>
        /// <param name="tagName">name of the tag that will be enabled</param>
        public bool EnableTag(string tagName)
        {
            return moduleManager.SetTagState(tagName, true);
        }

        /// <summary>
        /// Disables the tag, if tag is not enabled
        /// </summary>
        /// <param name="tagName">name of the tag that will be disabled</param>
        public bool DisableTag(string tagName)
        {
            return moduleManager.SetTagState(tagName, false);
        }

        /// <summary>
        /// Returns if the tag type is precompilable and the type of precompilation
        /// </summary>
        /// <param name="tagName">name of the tag that will be disabled</param>
        public bool CheckTagPreCompilableType(string tagName, out InShopModulePrecompilableType precompType)
        {
            // Processable and NeedToRender give true; any other type gives false, while still
            // reporting the type through precompType.
            bool result = false;
            precompType = moduleManager.GetTagPreCompilableType(tagName);
            if (precompType > InShopModulePrecompilableType.NotPrecompilable) // Something else than none
            {
                switch (precompType)
                {
                    case InShopModulePrecompilableType.Processable:
                        result = true;
                        break;
                    case InShopModulePrecompilableType.NeedToRender:
                        result = true;
                        break;
                    default:
                        break;
                }
            }
            return result;
        }


        /// <summary>
        /// determines if the shop is set to one skin
        /// </summary>
        /// <returns>If true one skin is set</returns>
        public bool IsOneSchema()
        {
            // Exactly one skin usage condition makes that skin active as a side effect; any error
            // gives false.
            bool ret = false;

            try
            {
                Profile profile = (Profile)businessCore.ActiveProfile;
                if (profile.AllSkinUsageConditions.Count == 1)
                {
                    ret = true;
                    businessCore.ActiveSkin = ((SkinUsageCondition)profile.AllSkinUsageConditions[0]).Skin;
                }
            }
            catch { }

            return ret;
        }

        /// <summary>
        /// Opens the collection, works out paging and registers it in CollectionTable under a new
        /// key; the key is returned even when no collection opened. PageSize 0 puts all items on
        /// one page, or uses 1000 when the collection is empty. The page count rounds up, e.g. 23
        /// items at 10 per page give 3 pages. A page index outside 1..pageCount resets to 1, and
        /// the cursor moves to that page's first record.
        /// </summary>
        public string ProcessCollectionTag(string tagName, string item, string identity, InShopModuleParametersTable parameters, out InshopCollectionItem collItem)
        {
            string UK = GetUniqueKey();
            collItem = null;

            IInShopCollection coll = GetCollection(tagName, identity, parameters);

            if (coll != null)
            {
                // PageSize and PageIdx must be boxed ints in the parameters; the casts throw
                // otherwise.
                int iPageSz = (int)parameters[@"PageSize"];
                if (iPageSz == 0)
                {
                    if (coll.Count > 0)
                        iPageSz = coll.Count;
                    else
                        iPageSz = 1000;
                }

                int iPageIdx = (int)parameters[@"PageIdx"];
                int pageCount = 0;
                try
                {
                    // An ESQLError while counting is recorded and leaves pageCount at 0, which
                    // forces page 1.
                    pageCount = coll.Count % iPageSz == 0 ? coll.Count / iPageSz : coll.Count / iPageSz + 1;
                }
                catch (ESQLError ex) { SetLastError(ex); }
                if (iPageIdx > pageCount || iPageIdx < 1) iPageIdx = 1;
                coll.RecNo = (iPageIdx - 1) * iPageSz;

                collItem = CollectionTable.Add(UK, coll, item, iPageSz, pageCount, iPageIdx);
            }

            return UK;
        }

        /// <summary>
        /// Moves to the first item when the collection is not empty; errors are recorded and give
        /// null.
        /// </summary>
        public IInShopCollection GetCollection(string tagName, string Identity, InShopModuleParametersTable parameters)
        {
            IInShopCollection Collection = null;
            try
            {
                Collection = PrepareCollection(tagName, Identity, parameters);
                if (Collection != null)
                {
                    if (Collection.Count > 0)
                        Collection.First();
                }
            }
            catch (Exception ex)
            {
                SetLastError(ex);
            }

            return Collection;
        }

        public IInShopCollection PrepareCollection(string tagName, string Identity, InShopModuleParametersTable parameters)
        {
            IInShopCollection Collection = null;
            try
            {
                // An empty identity uses the module manager's overload without identity.
                if (Identity == string.Empty)
                    Collection = moduleManager.GetCollection(tagName, parameters);
                else
                    Collection = moduleManager.GetCollection(tagName, Identity, parameters);
            }
            catch (Exception ex)
            {
                SetLastError(ex);
            }
            return Collection;
        }

        public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters)
        {
            return ProcessAction(actionName, parameters, false, null);
        }

        public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters, InShopModuleActionProcessorResult PreAction)
        {
            return ProcessAction(actionName, parameters, false, PreAction);
        }

        /// <summary>
        /// Applies start conditions from the page cache entry STARTCONDITIONS: skin by ID or UID,
        /// level by external text ID or numeric ID, language likewise, and currency by code or ID.
        /// Level, language and currency changes each run their Do* action, and the last action run
        /// gives the result. The result is null when nothing changed or no conditions exist. A
        /// level change also becomes the domain default level.
        /// </summary>
        public InShopModuleActionProcessorResult ProcessPreAction()
        {
            (Infrastructure.BaseShopManager as ShopManager).DebugToDB("starting");
            InShopModuleActionProcessorResult actionResult = null;
            int actLevel = Infrastructure.BaseShopManager.ActualLevelID;
            string actLevelID = string.Empty;
            int actLang = Infrastructure.BaseShopManager.ActualLanguageID;
            object PreActionConditions = infrastructure.BaseShopManager.LoadDataFromPageCache("STARTCONDITIONS");
            if (PreActionConditions != null && PreActionConditions is InShopModuleParametersTable)
            {
                InShopModuleParametersTable actParams = PreActionConditions as InShopModuleParametersTable;

                // set Skin
                if (actParams.ContainsKey("skinid"))
                {
                    int iSkinID = (int)actParams.GetValue("skinid", typeof(int), 0);
                    if (iSkinID > 0)
                    {
                        FrontEndSession["skinid"] = iSkinID;
                        SetActiveSkinToBusinessCore();
                    }
                }
                if (actParams.ContainsKey("skinuid"))
                {
                    string suid = (string)actParams.GetValue("skinuid", typeof(string), string.Empty);
                    if (!string.IsNullOrEmpty(suid))
                    {
                        FrontEndSession["skinuid"] = suid;
                        SetActiveSkinToBusinessCore();
                    }
                }

                // Set Level
                Level lev = null;
                // A level found by LevelTextID is written back as Level, so DoChangeLevel receives
                // its numeric ID.
                if (actParams.ContainsKey("LevelTextID"))
                {
                    actLevelID = (string)actParams.GetValue("LevelTextID", typeof(string), actLevelID);
                    lev = infrastructure.BaseShopManager.BusinessCore.GetLevelByExternalID(actLevelID);
                }
                if (lev == null)
                {
                    if (actParams.ContainsKey("Level"))
                    {
                        actLevel = (int)actParams.GetValue("Level", typeof(int), actLevel);
                    }
                }
                else
                {
                    actLevel = lev.IDLevel;
                    actParams["Level"] = actLevel;
                }

                // Set Language
                Language lang = null;
                if (actParams.ContainsKey("LangTextID"))
                {
                    string actLangID = string.Empty;
                    actLangID = (string)actParams.GetValue("LangTextID", typeof(string), actLangID);
                    lang = (infrastructure.BaseShopManager).BusinessCore.GetLanguageByExtID(actLangID);
                    if (lang != null) actLang = lang.IDLanguage;
                }
                if (lang == null)
                {
                    if (actParams.ContainsKey("LangID"))
                    {
                        actLang = (int)actParams.GetValue("LangID", typeof(int), actLang);
                    }
                }
                // perform action to redirect level or language
                if (actParams.ContainsKey("Level"))
                {
                    actionResult = ProcessAction("DoChangeLevel", actParams);
                    (infrastructure.BaseShopManager as ShopManager).SetDefaultLevelForDomain(infrastructure.BaseShopManager.ActualLevelID);
                }
                
                // Only a real language change runs DoChangeLanguage.
                if (actLang != infrastructure.BaseShopManager.ActualLanguageID) // redirect
                    actionResult = ProcessAction("DoChangeLanguage", actParams);

                // Set Currency
                int actCurr = (infrastructure.BaseShopManager).ActualCurrencyID;
                if (actParams.ContainsKey("Currency"))
                {
                    string currCode = (string)actParams.GetValue("Currency", typeof(string), string.Empty);
                    if (!string.IsNullOrEmpty(currCode))
                    {
                        Currency oldCurr = (infrastructure.BaseShopManager).BusinessCore.GetCurrency(infrastructure.BaseShopManager.ActualCurrencyID);
                        // The code is compared with the current currency's code first, so a
                        // request for the same currency runs no action.
                        if (oldCurr.Code != currCode)
                        {
                            Currency curr = (infrastructure.BaseShopManager).BusinessCore.GetCurrency(currCode);
                            actCurr = curr.IDCurrency;
                        }
                    }
                }
                else if (actParams.ContainsKey("CurrID"))
                {
                    actCurr = (int)actParams.GetValue("CurrID", typeof(int), 0);
                }
                if (actCurr != infrastructure.BaseShopManager.ActualCurrencyID)
                {
                    actionResult = ProcessAction("DoChangeCurrency", actParams);
                }
                
            }
            (Infrastructure.BaseShopManager as ShopManager).DebugToDB("finished");
            return actionResult;
        }

        public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters, bool IgnoreSetLastError)
        {
            return ProcessAction(actionName, parameters, IgnoreSetLastError, null);
        }


        /// <summary>
        /// Runs the named action through the module manager, first clearing errors unless
        /// IgnoreSetLastError is set. A true LayoutNotIncluded parameter turns the layout off and
        /// marks it as disabled by parameter. With no action name the PreAction is kept, or the
        /// welcome page used when it is null. Any exception is recorded and gives the error page.
        /// </summary>
        public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters, bool IgnoreSetLastError, InShopModuleActionProcessorResult PreAction)
        {
            InShopModuleActionProcessorResult actionResult = PreAction;
            if (!IgnoreSetLastError) SetLastError((Error)null);
            try
            {
                if (!string.IsNullOrEmpty(actionName))
                {
                    DebugToDB(String.Format("{0} - Started", actionName));
                    actionResult = moduleManager.ProcessAction(actionName, parameters);
                    DebugToDB(String.Format("{0} - Completed", actionName));

                    if (actionResult.LayoutIncluded &&
                        (parameters.IsDefined("LayoutNotIncluded", string.Empty)) &&
                        ((bool)parameters.GetValue("LayoutNotIncluded", typeof(bool), true)))
                    {
                        actionResult.LayoutIncluded = false;
                        actionResult.LayoutDisabledByParameter = true;
                    }
                }
                else
                {
                    if (PreAction == null)
                        actionResult = new InShopModuleActionProcessorResult(true, "welcome");
                }
            }
            catch (Exception ex)
            {
                SetLastError(ex);
                actionResult = new InShopModuleActionProcessorResult(false, DEFAULT_ERROR_PAGEIDENTIFIER);
            }
            return actionResult;

        }

        /// <summary>
        /// ProcessEvent
        /// </summary>
        /// <param name="InterfaceName"></param>
        /// <param name="Sender"></param>
        /// <param name="EventName"></param>
        /// <param name="EventArgs"></param>
        /// <returns></returns>
        public InShopModuleActionProcessorResult ProcessEvent(string InterfaceName, object Sender, string EventName, InshopEventArgs EventArgs)
        {
            return moduleManager.ProcessEvent(InterfaceName, Sender, EventName, EventArgs);
        }

        /// <summary>
        /// ProcessEvent
        /// </summary>
        /// <param name="Interface"></param>
        /// <param name="Sender"></param>
        /// <param name="EventName"></param>
        /// <param name="EventArgs"></param>
        /// <returns></returns>
        public InShopModuleActionProcessorResult ProcessEvent(System.Type Interface, object Sender, string EventName, InshopEventArgs EventArgs)
        {
            return moduleManager.ProcessEvent(Interface, Sender, EventName, EventArgs);
        }

        /// <summary>
        /// Enables the actions, if action is not disabled
        /// </summary>
        /// <param name="actionName">name of the action that will be enabled</param>
        public bool EnableAction(string actionName)
        {
            return moduleManager.SetActionState(actionName, true);
        }

        /// <summary>
        /// Disables the actions, if action is not enabled
        /// </summary>
        /// <param name="actionName">name of the action that will be disabled</param>
        public bool DisableAction(string actionName)
        {
            return moduleManager.SetActionState(actionName, false);
        }

        /// <summary>
        /// Check entries of the user for the given config
        /// </summary>
        /// <param name="strConfig">Config</param>
        /// <param name="parameters">User entries</param>
        public Error CheckEntriesValidity(string strConfig, string regType, InShopModuleParametersTable parameters)
        {
            // Checks the required entries for the named config tag, skipping firm fields when
            // regType is given and starts with person. If that passes and the config's
            // checkvalidity property is true, the regex rules are checked too. Null when the
            // config is missing or all checks pass.
            Error retError = null;
            if (strConfig != null && strConfig != String.Empty)
            {
                Tag config = null;
                try
                {
                    config = (Tag)GetConfig(strConfig);
                }
                catch (Quaretix.InShop.Misc.Exceptions.EdbItmNotExists)
                {
                }
                if (config != null)
                {
                    if (regType == string.Empty)
                        retError = CheckObligedEntries(config, parameters);
                    else
                        retError = CheckObligedEntries(config, regType, parameters);

                    if (retError == null)
                    {
                        TagProperties tagProperties = config.GetTagProperty("checkvalidity");
                        if (tagProperties != null && (bool)tagProperties.GetTagPropertyValue())
                        {
                            retError = CheckValidity(parameters);
                        }
                    }
                }
            }
            return retError;
        }

        /// <summary>
        /// Check entries of the user for the given config
        /// </summary>
        /// <param name="parameters">User entries</param>
        public Error CheckValidity(InShopModuleParametersTable parameters)
        {
            // Matches each parameter against every Shop.InputValidation rule whose key ends its
            // name, ignoring case; e.g. rule "email" applies to Customer.Email. A parameter is
            // checked when non-empty, or, when a name_dependant parameter exists, only when that
            // condition holds. A single name must be present, while "a&x&y" needs parameter a
            // present with value x or y. All failing names go into one Error with ENotValidEntry.
            Error retError = null;
            Hashtable validityRegTable = configManager.ReadValues("Shop.InputValidation");
            if (validityRegTable != null)
            {
                foreach (DictionaryEntry parameter in parameters)
                {
                    foreach (DictionaryEntry validationParameter in validityRegTable)
                    {
                        if (parameter.Key.ToString().ToLower().EndsWith(validationParameter.Key.ToString().ToLower()))
                        {
                            // check dependancy
                            bool check = false;
                            string depName = parameter.Key.ToString() + "_dependant";
                            if (parameters.IsDefined(depName, string.Empty) )
                            {
                                string dependancy = ((Hashtable)parameters)[depName].ToString();
                                int iOr = dependancy.IndexOf("&");
                                if (iOr < 0)
                                {
                                    check = parameters.IsDefined(dependancy, string.Empty);
                                }
                                else // there is more that one condition
                                {
                                    string[] orParts = dependancy.Split('&');
                                    if (parameters.IsDefined(orParts[0], string.Empty))
                                    {
                                        for (int i = 1; i < orParts.Length; i++)
                                        {
                                            if (String.Compare(orParts[i], ((Hashtable)parameters)[orParts[0]].ToString(), true) != 0)
                                                check = false;
                                            else
                                            {
                                                check = true;
                                                break;
                                            }
                                        }
                                    }
                                    else check = false;
                                }
                            }
                            else
                            {
                                // The value must be a string here; any other type makes the cast
                                // throw.
                                if ((string)parameter.Value != string.Empty) check = true;
                            }

                            // Values are trimmed first; Regex.IsMatch succeeds on a match anywhere
                            // in the value unless the rule is anchored.
                            if (check && !Regex.IsMatch(parameter.Value.ToString().Trim(), validationParameter.Value.ToString()))
                            {
                                if (retError == null) retError = new Error();
                                if (retError.UserArray == null) retError.UserArray = new ArrayList();
                                retError.LastException = new ENotValidEntry();
                                retError.UserArray.Add(parameter.Key.ToString());
                            }
                        }
                    }

                }
            }

            return retError;
        }

        /// <summary>
        /// Every config property whose value is true names a required parameter, except
        /// checkvalidity itself; each missing one is added to the Error's UserArray.
        /// </summary>
        private Error CheckObligedEntries(Tag config, InShopModuleParametersTable parameters)
        {
            Error retError = null;
            for (int i = 0; i < config.TagProperties.Count; i++)
            {
                if ((bool)config.TagProperties[i].GetTagPropertyValue())
                {
                    if (!parameters.IsDefinedEx(config.TagProperties[i].Name, string.Empty) &&
                        config.TagProperties[i].Name.ToLower() != "checkvalidity")
                    {
                        if (retError == null) retError = new Error();
                        if (retError.UserArray == null) retError.UserArray = new ArrayList();
                        retError.LastException = new EMissingEntry();
                        retError.UserArray.Add(config.TagProperties[i].Name);
                    }
                }
            }
            return retError;
        }

        /// <summary>
        /// Test whether all fields are present 
        /// </summary>
        /// <param name="fields">List of string</param>
        /// <param name="parameters">Table of user parameters</param>
        /// <returns>return error if list is incomplete</returns>
        public Error CheckObligedEntries(string[] fields, InShopModuleParametersTable parameters)
        {
            // All missing fields go into one Error with EMissingEntry; null when every field is
            // present.
            Error retError = null;
            foreach (string field in fields)
            {
                if (!parameters.IsDefinedEx(field, string.Empty))
                {
                    if (retError == null) retError = new Error();
                    if (retError.UserArray == null) retError.UserArray = new ArrayList();
                    retError.LastException = new EMissingEntry();
                    retError.UserArray.Add(field);
                }
            }
            return retError;
        }

        /// <summary>
        /// Test whether all fields are present 
        /// </summary>
        /// <param name="fields">List of string</param>
        /// <param name="parameters">Table of user parameters</param>
        /// <returns>return error if list is incomplete</returns>
        public Error CheckValidityEntries(string[] fields, InShopModuleParametersTable parameters)
        {
            // Same presence check as CheckObligedEntries on a field list, with the same
            // EMissingEntry result.
            Error retError = null;
            foreach (string field in fields)
            {
                if (!parameters.IsDefinedEx(field, string.Empty))
                {
                    if (retError == null) retError = new Error();
                    if (retError.UserArray == null) retError.UserArray = new ArrayList();
                    retError.LastException = new EMissingEntry();
                    retError.UserArray.Add(field);
                }
            }
            return retError;
        }

        /// <summary>
        /// As the overload without regType, but for registration types starting with person, after
        /// leading spaces, missing firm fields are not reported.
        /// </summary>
        private Error CheckObligedEntries(Tag config, string regType, InShopModuleParametersTable parameters)
        {
            Error retError = null;
            for (int i = 0; i < config.TagProperties.Count; i++)
            {
                if ((bool)config.TagProperties[i].GetTagPropertyValue())
                {
                    if (!parameters.IsDefinedEx(config.TagProperties[i].Name, string.Empty) &&
                        config.TagProperties[i].Name.ToLower() != "checkvalidity")
                    {
                        if (regType != string.Empty && regType.TrimStart().StartsWith("person"))
                        {
                            if (IsFirmField(config.TagProperties[i])) continue; // Do not display an error for missing firm
                        }

                        if (retError == null) retError = new Error();
                        if (retError.UserArray == null) retError.UserArray = new ArrayList();
                        retError.LastException = new EMissingEntry();
                        retError.UserArray.Add(config.TagProperties[i].Name);
                    }
                }
            }
            return retError;
        }

        /// <summary>
        /// Firm fields are names starting with Subject.Firm, or with the delivery address company
        /// ID, firm name or tax ID.
        /// </summary>
        private bool IsFirmField(TagProperties tgProperties)
        {
            bool result = false;
            result = tgProperties.Name.StartsWith("Subject.Firm");
            if (!result)
            {
                result = tgProperties.Name.StartsWith("DeliveryAddress.CompanyID");
                if (!result) result = tgProperties.Name.StartsWith("DeliveryAddress.FirmName");
                if (!result) result = tgProperties.Name.StartsWith("DeliveryAddress.TaxID");
            }
            return result;
        }

        #endregion IInShopActionProcessor implementation
    }
}
