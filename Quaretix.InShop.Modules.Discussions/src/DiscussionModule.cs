/*
 * Runs product discussions for the shop. It covers threaded posts per product, moderation of those
 * posts, product rating ballots and reCAPTCHA checks, all exposed to a host through template tags
 * and request actions. The host calls Initialize first, then GetCollection or ProcessTag while
 * rendering templates and ProcessAction while handling requests. Actions pass their state to the
 * later tag and collection calls through the shop manager's page cache under the CACHE_* keys,
 * which hold the shown product, the current post and the admin view settings. Admin settings also
 * live in the front-end session. Every write stamps the application value LastDiscussionTime,
 * which discussion collections use as their cache reference time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Collections.Specialized;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.General;
using static Quaretix.InShop.Misc.GlobalConstants;

namespace Quaretix.InShop.Modules.Discussions
{
    /// <summary>
    /// One instance holds the infrastructure references that Initialize sets, plus a log path that
    /// WriteLog resolves lazily. Tag processing, action processing and module identification all go
    /// through this single object.
    /// </summary>
    public class DiscussionModule : IInShopModule, IInShopModuleTagProcessor, IInShopModuleActionProcessor
    {
        /// <summary>
        /// Page-cache key for the DiscussionAdminSetting of the current request. AdminDiscussions
        /// and ShowAdminDiscItem store it. GetAdminDiscussions and GetDiscAdminSettings read it and
        /// fall back to defaults or null when it is absent.
        /// </summary>
        public const string CACHE_ADMINDISCITEMSETTING = @"admindiscs";
        /// <summary>
        /// Page-cache key for the SelectedProduct whose discussion is being shown.
        /// AssignActionParams, AddItemToDiscussion and ShowAdminDiscItem write it.
        /// DiscussionCollection and GetUrlForDiscProduct read it.
        /// </summary>
        public const string CACHE_DISCPRODUCT = @"disc_product";
        /// <summary>
        /// Page-cache key for the current Discussions post. A null value means the whole product
        /// discussion is shown rather than one thread. GetDiscItemProperty also reads it as the
        /// root post when it computes relative node levels.
        /// </summary>
        public const string CACHE_DISCITEM = @"disc_item";
        
        #region Properties

        /// <summary>
        /// AdminDiscussions parses the "mode" request parameter into this enum after upper-casing
        /// it, so request values match in any letter case. The member names must therefore stay
        /// upper-case.
        /// </summary>
        public enum EnumAdminView
        {
            SHOWPRODUCT,
            SHOWTEMA,
            SHOWALL
        }

        /// <summary>
        /// GetAdminDiscussions turns SHOWENABLED into the condition Forbidden = 0 and SHOWDISABLED
        /// into Forbidden = 1. SHOWALL adds no Forbidden condition, so posts in both states are
        /// listed.
        /// </summary>
        public enum EnumAdminEnabledMode
        {
            SHOWENABLED,
            SHOWDISABLED,
            SHOWALL
        }

        /// <summary>
        /// Holds the paging, ordering, filtering and view state of the admin discussion list.
        /// AdminDiscussions and ShowAdminDiscItem keep one instance per session in
        /// FrontEndSession["AdminDiscs"] and change that same object on each request.
        /// </summary>
        public class DiscussionAdminSetting
        {
            /// <summary>
            /// No code in this class changes this value; GetDiscAdminSettings only reports it under
            /// the property "pageindex".
            /// </summary>
            public int PageIndex = 1;
            /// <summary>
            /// AdminDiscussions overwrites this on every request with the "pagesize" parameter,
            /// which defaults to 50. A request without that parameter therefore resets the page
            /// size to 50.
            /// </summary>
            public int PageSize = 50;
            /// <summary>
            /// GetAdminDiscussions resolves this name with Config.GetConstraint to build the
            /// ordering. When AdminDiscussions changes the column it stores the name in lower case,
            /// and the comparison that toggles the direction lower-cases both sides, so this
            /// mixed-case default still matches.
            /// </summary>
            public string OrderBy = "LastChanged";
            public bool OrderByDesc = true;

            /// <summary>
            /// Keys are lower-cased constraint names and values are the raw request strings.
            /// SetFilters fills the table, ApplyFilters turns it into SQL conditions, and
            /// GetDiscAdminSettings exposes entries through the "filter_" property prefix.
            /// </summary>
            public Hashtable Filter = new Hashtable();

            public EnumAdminView AdminView = EnumAdminView.SHOWTEMA;
            public EnumAdminEnabledMode AdminEnabledMode = EnumAdminEnabledMode.SHOWALL;

            /// <summary>
            /// ShowAdminDiscItem keeps at most one of IDProduct and IDDiscItem non-zero. A positive
            /// post id wins and clears the product id.
            /// </summary>
            public int IDProduct = 0;
            public int IDDiscItem = 0;
        }

        private static string PAGE_IDENTIFICATOR_DISC = "Disc";
        /// <summary>
        /// This identifier names the discussion list page. GetDiscussions uses it as the follow-up
        /// action after login, and ShowDiscForm falls back to it when the form is refused.
        /// </summary>
        private static string PAGE_IDENTIFICATOR_DISCSHOW = "discussions";
        /// <summary>
        /// AddItemToDiscussion returns this page on every validation or save failure, so the
        /// visitor sees the form again together with the stored error.
        /// </summary>
        private static string PAGE_IDENTIFICATOR_DISCFORM = "discform";

        /// <summary>
        /// In admin mode, failure results place this control in the main bar so that the
        /// administrator stays in the reply form.
        /// </summary>
        private static string PAGE_ADMIN_DISCFORM = "~/admin/pages/AdminReply.ascx";
        /// <summary>
        /// GetObligedFields reads a required flag for each of these names from the config section.
        /// The names must match the posted form parameters, because CheckObligedEntries checks them
        /// against the request.
        /// </summary>
        private static string[] fieldsNames = new string[] {"Name", "Email", "WWW", "Subject", "Body"};

        #endregion

        #region Privates

        /// <summary>
        /// Initialize sets these three fields. Every entry point dereferences them, so any call
        /// made before Initialize throws a NullReferenceException.
        /// </summary>
        private InShopModuleInfrastructure _Infrastructure = null;
        private BusinessCore _BusinessCore = null;
        private DiscussionCore _DiscussionCore = null;
        
        #endregion

        #region IInShopModule Members

        /// <summary>
        /// The identification getters return fixed metadata for the host to display. None of them
        /// depends on the module's state.
        /// </summary>
        public string GetModuleName()
        {
            return "DiscussonModule";
        }

        public string GetModuleDescription()
        {
            return "Diskusní forum";
        }

        public string GetAuthor()
        {
            return "Jan Novak";
        }

        public string GetCompany()
        {
            return "Quaretix software a. s.";
        }

        public string GetCopyright()
        {
            return "Copyright ©2005 Quaretix software a. s.";
        }

        /// <summary>
        /// Together with GetMinorVersion, this reports the module version as 0.1.
        /// </summary>
        public int GetMajorVersion()
        {
            return 0;
        }

        public int GetMinorVersion()
        {
            return 1;
        }

        public string GetActivationKey()
        {
            return "1234567890";
        }

        /// <exception cref="EAttributesMissing">attribute missing</exception>
        /// <exception cref="EAttributesMultipleEntry">attribute multiple entrized</exception>
        public IInShopCollection GetCollection(string tagName, string Identity, InShopModuleParametersTable parameters)
        {
            // Trimming throws when Identity is null. Only the getdiscussions tag uses the
            // identity, as the key of its parent collection.
            Identity = Identity.Trim();

            // Tag names are lower-cased before the switch, so template spelling in any letter case
            // works. Unknown tags fall through and return null.
            switch (tagName.ToLower())
            {
                // A non-empty identity makes DiscussionCollection look up the product from the
                // enclosing collection instead of from the page cache. The admin list always
                // ignores the identity.
                case @"getdiscussions": return DiscussionCollection(Identity, parameters);
                case @"getadmindiscussions": return GetAdminDiscussions(string.Empty, parameters);
            }

            return null;
        }

        /// <summary>
        /// Same dispatch as the other overload, but with an empty parent identity.
        /// DiscussionCollection then takes its source from the page cache or the current product.
        /// </summary>
        public IInShopCollection GetCollection(string tagName, InShopModuleParametersTable parameters)
        {
            switch (tagName.ToLower())
            {
                case @"getdiscussions": return DiscussionCollection(string.Empty, parameters);
                case @"getadmindiscussions": return GetAdminDiscussions(string.Empty, parameters);
            }

            return null;
        }

        /// <summary>
        /// Builds the admin post list of the PRODUCTDISCUSSION forum. Ordering, page size and the
        /// root-item flag come from the stored settings and the tag parameters. A Forbidden
        /// condition comes from either the "forbidden" parameter or the stored enabled mode. The
        /// text filters are applied to the resulting view.
        /// </summary>
        private AdminDiscussionsCollection GetAdminDiscussions(string ParentIdentity, InShopModuleParametersTable parameters)
        {            
            Forum _Forum = _DiscussionCore.GetForum("PRODUCTDISCUSSION"); 

            AdminDiscussionsCollection Discussions = _Forum.GetDiscussions();

            // The setting is only present when AdminDiscussions or ShowAdminDiscItem ran earlier
            // in this request. Otherwise a fresh default is used: ordered by LastChanged
            // descending, 50 rows, all states. That default is not stored anywhere.
            DiscussionAdminSetting Setting = (DiscussionAdminSetting)_Infrastructure.BaseShopManager.LoadDataFromPageCache(CACHE_ADMINDISCITEMSETTING); 

            if (Setting == null)
                Setting = new DiscussionAdminSetting();
            
            // The OrderBy name must be a constraint known to the business configuration.
            // OrderByDesc then sets the direction.
            Ordering newOrdering = new Ordering(_Infrastructure.BusinessCore.Config.GetConstraint(Setting.OrderBy));
            newOrdering.IsDesc = Setting.OrderByDesc;

            Discussions.ViewFilter.Ordering.Add(newOrdering);
            Discussions.PageSize = Setting.PageSize;
            // The tag parameter named "IDParentItem" is read as a boolean with default false and
            // sets RootItem on the collection.
            Discussions.RootItem = (bool)parameters.GetValue("IDParentItem", typeof(bool), false);

            // When this branch is taken, the forbidden parameter takes precedence over the stored
            // AdminEnabledMode. The chosen mode is written back into Setting, so its reported
            // enabled mode matches the filter actually applied.
            bool? forbidden = null;
            if (parameters.ContainsValue(@"forbidden"))
            {
                forbidden = (bool)parameters.GetValue("forbidden", typeof(bool), true);

                if (forbidden.HasValue)
                {
                    WhereFilterValue filterValue = Discussions.ViewFilter.FilterRoot.AddFilterValue(_Infrastructure.BusinessCore.Config.GetConstraint(@"Forbidden"));
                    filterValue.CompareOperator = EnumCompareOperator.ISEQUAL;

                    // forbidden = true lists only allowed posts (Forbidden = 0), and false lists
                    // only forbidden ones (Forbidden = 1). For example, a template that passes
                    // forbidden=false gets a moderation queue.
                    if (forbidden.Value)
                    {
                        Setting.AdminEnabledMode = EnumAdminEnabledMode.SHOWENABLED;
                        filterValue.Value = 0;
                    }
                    else
                    {
                        Setting.AdminEnabledMode = EnumAdminEnabledMode.SHOWDISABLED;
                        filterValue.Value = 1;
                    }
                }
            }
            else
            {
                // Without the parameter, the stored mode decides. SHOWALL skips the condition
                // entirely, and the switch handles the other two values.
                if (Setting.AdminEnabledMode != EnumAdminEnabledMode.SHOWALL)
                {
                    WhereFilterValue filterValue = Discussions.ViewFilter.FilterRoot.AddFilterValue(_Infrastructure.BusinessCore.Config.GetConstraint(@"Forbidden"));

			        filterValue.CompareOperator = EnumCompareOperator.ISEQUAL;

                    switch (Setting.AdminEnabledMode)
                    {
                        case EnumAdminEnabledMode.SHOWDISABLED:
                            filterValue.Value = 1;
                            break;
                        case EnumAdminEnabledMode.SHOWENABLED:
                            filterValue.Value = 0;
                            break;
                    }

                    
                }
            }

            // Ordering, page size, root flag and the Forbidden condition are placed on ViewFilter
            // before GetView, which is why they come first. The free-text filters go onto the
            // resulting view's DynamicSql afterwards.
            Discussions = Discussions.GetView() as AdminDiscussionsCollection;

            ApplyFilters(Discussions, Setting);

            return Discussions;
        }




        /// <summary>
        /// Chooses whose posts to list. With no parent identity, it prefers the cached current
        /// post, then the cached product, then the current product item or the actual selected
        /// product. With a parent identity, it uses the product of an enclosing
        /// SelectedProductCollection. It then adds the allowed-only filter and a fixed order, and
        /// ties the collection's cache to LastDiscussionTime. It returns null when the forum check
        /// fails or no source is found.
        /// </summary>
        private DiscussionsCollection DiscussionCollection(string ParentIdentity, InShopModuleParametersTable parameters)
        {
            DiscussionsCollection Discussions = null;
          	Forum _Forum = _DiscussionCore.GetForum("PRODUCTDISCUSSION");
            bool _IsFormRefused = false;

			// Defaults to true, so public pages hide forbidden posts unless the template passes
			// onlyallowed=false.
			bool _FilterType = (bool)parameters.GetValue("onlyallowed", typeof(bool), true);
            // The value of the "descending" parameter becomes IsDesc of the rootid ordering.
            // Passing true sorts threads by rootid in descending order.
            bool _ViewPostsSortByAscending = (bool)parameters.GetValue("descending", typeof(bool), false);

            SelectedProduct _SelectedProduct = null;
			Discussions _ActDiscussion = null;
			
			_SelectedProduct = _Infrastructure.BaseShopManager.LoadDataFromPageCache(CACHE_DISCPRODUCT) as SelectedProduct;
            _ActDiscussion = _Infrastructure.BaseShopManager.LoadDataFromPageCache(CACHE_DISCITEM) as Discussions;

            // This is a read check (reply and write are both false). Under AccessType showlogin,
            // an anonymous visitor fails it and gets a null collection; the refusal flag is not
            // used here.
            if (CheckForum(_Forum, false, false, @"Disc_Settings", out _IsFormRefused))
            {
                // A missing or unconvertible application value becomes DateTime.MinValue.
                DateTime obligedLastDate = StaticFunctions.ConvertToDateTime(_Infrastructure.BaseShopManager.Page.Application["LastDiscussionTime"], DateTime.MinValue);

                if (ParentIdentity == String.Empty)
                {
                    if (_ActDiscussion != null)
                    {
                        // AssignActionParams caches a post when a ParentID was requested, and then
                        // the list shows the thread below that post.
                        Discussions = _DiscussionCore.GetDiscCollection(_ActDiscussion, _Forum.PrimaryKey);
                    }
                    else if (_SelectedProduct != null)
                    {
                        Discussions = _DiscussionCore.GetDiscCollection(_SelectedProduct.Product.ISObject, _Forum.PrimaryKey);
						int tmp = Discussions.Count;
                        Discussions.ManuallyFilled = false;
                    }
                    else
                    {
                        // The current product item (for example inside a product listing) takes
                        // precedence over the actual selected product. When neither exists, the
                        // result stays null.
                        _SelectedProduct = (_Infrastructure.BaseShopManager.CurrentProductItem != null ? _Infrastructure.BaseShopManager.CurrentProductItem : _Infrastructure.BaseShopManager.ActualSelectedProduct);
                        if (_SelectedProduct != null) 
                            Discussions = _DiscussionCore.GetDiscCollection(_SelectedProduct.Product.ISObject, _Forum.PrimaryKey); 
						else
							Discussions = null;
					    		
                    }
                }
                else
                {
                    // Get Item by Key -> Redraw
                    // Otherwise load from PageCache
                    IInShopCollection icollection = _Infrastructure.BaseShopManager.GetCollectionByKey(ParentIdentity); 

                    if(icollection is SelectedProductCollection)
                    {
                        
                        // The shop's current or actual product takes precedence over the enclosing
                        // collection's row. The row at RecNo is used only when both are null. Any
                        // other collection type leaves Discussions null.
                        _SelectedProduct = (_Infrastructure.BaseShopManager.CurrentProductItem != null ? _Infrastructure.BaseShopManager.CurrentProductItem : _Infrastructure.BaseShopManager.ActualSelectedProduct);

                        if(_SelectedProduct == null)
                            _SelectedProduct = ((SelectedProductCollection)icollection)[icollection.RecNo];

                        Discussions = _DiscussionCore.GetDiscCollection(_SelectedProduct.Product.ISObject, _Forum.PrimaryKey);
                    }

                }

                if (Discussions != null)
                {
                    // Adds the condition forbidden = 0 so that only posts allowed by moderation
                    // are listed.
                    if (_FilterType) //only allowed discussions
                    {
                        WhereFilterValue whereFilterValue = Discussions.DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("forbidden"));
                        whereFilterValue.Value = 0;
                        whereFilterValue.CompareOperator = EnumCompareOperator.ISEQUAL;
                    }

                    // Clearing first discards any ordering that GetDiscCollection set. The final
                    // order is then exactly rootid followed by path ascending, which keeps each
                    // thread together and its posts in path order.
                    Discussions.DynamicSql.Ordering.Clear();
                    Ordering order = new Ordering(_Infrastructure.BusinessCore.Config.GetConstraint("rootid"));
                    order.IsDesc = _ViewPostsSortByAscending;
                    Discussions.DynamicSql.Ordering.Add(order);
					Discussions.DynamicSql.Ordering.Add(new Ordering(_Infrastructure.BusinessCore.Config.GetConstraint("path")));

                    // The last discussion write time is passed as the collection's cache reference
                    // time, with a minimum lifetime of one minute. Writes in AddItemToDiscussion
                    // and the state-change actions update LastDiscussionTime.
                    Discussions.CacheExpirationTime = obligedLastDate;
                    Discussions.MinCacheLifeTime = new TimeSpan(0, 1, 0);
                }
            }

            return Discussions;

        }


        /// <summary>
        /// Declares the tags to the host. Each name must match a lower-cased case in GetCollection
        /// or ProcessTag. The two discussion lists are collection tags; the rest are process tags
        /// that return a single value.
        /// </summary>
        public List<InShopModuleTagInfo> GetSupportedTags()
        {
            List<InShopModuleTagInfo> tags = new List<InShopModuleTagInfo>();

            #region InShopModuleTagInfo GetProperties

            string descr = "Vrátí kolekci položek v diskusi.";
            
            InShopModuleTagInfo tag = new InShopModuleTagInfo(
                "GetDiscussions", 
                descr,
                InShopModuleTagType.Collection,
                InShopModulePrecompilableType.NotPrecompilable);
            tags.Add(tag);

            

            descr = "Vrátí kolekci položek v diskusi.";
            
            tag = new InShopModuleTagInfo(
                "GetAdminDiscussions", 
                descr,
                InShopModuleTagType.Collection,
                InShopModulePrecompilableType.NotPrecompilable);
            tags.Add(tag);

            descr = "Vrátí položku diskusního příspěvku.";
            
            tag = new InShopModuleTagInfo(
                "GetDiscItem",
                descr,
                InShopModuleTagType.Process,
                InShopModulePrecompilableType.NotPrecompilable);
            // Property selects which field of the current post GetDiscItemProperty returns.
            tag.TagParameters.Add(new InShopModuleTagInfoParam("Property", "Název vlastnosti", " ", true));
            tags.Add(tag);

            

            descr = "Vrátí položku v hlasování.";
            tag = new InShopModuleTagInfo(
                "GetBallot",
                descr,
                InShopModuleTagType.Process,
                InShopModulePrecompilableType.NotPrecompilable);
            tag.TagParameters.Add(new InShopModuleTagInfoParam("Property", "Název vlastnosti", " ", true));
            tags.Add(tag);

            descr = "Vrátí parametr fora.";
            tag = new InShopModuleTagInfo(
                "GetDiscForum",
                descr,
                InShopModuleTagType.Process,
                InShopModulePrecompilableType.NotPrecompilable);
            tags.Add(tag);

            descr = "Vrátí nastaveni zobrazeni prehledu diskusi";
            tag = new InShopModuleTagInfo(
                "GetDiscAdminSettings",
                descr,
                InShopModuleTagType.Process,
                InShopModulePrecompilableType.NotPrecompilable);
            tags.Add(tag);


            descr = "Vloží HTML kód pro zobrazení google Recaptcha (recaptcha.net).";
            tag = new InShopModuleTagInfo(
                "GoogleRecaptcha",
                descr,
                InShopModuleTagType.Process,
                InShopModulePrecompilableType.NotPrecompilable);
            // When PublicKey is empty, GetGoogleRecaptcha falls back to the appSettings key
            // GoogleRecaptcha.PublicKey.
            tag.TagParameters.Add(new InShopModuleTagInfoParam("PublicKey", "Váš klíč", "", false));
            tags.Add(tag);

            #endregion

            return tags;
        }

        /// <summary>
        /// Dispatch is by lower-cased tag name, and unknown tags return null. getballot and
        /// googlerecaptcha are only handled here, not in the overload that takes a parent identity.
        /// </summary>
        public object ProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            object result = null;

            switch (tagName.ToLower())
            {
                case @"getballot": result = GetBallotProperty(parameters); break;
                // With an empty parent identity, GetDiscItemProperty reads the post cached under
                // CACHE_DISCITEM.
                case @"getdiscitem": result = GetDiscItemProperty(string.Empty, parameters); break;
                case @"getdiscforum": result = GetDiscForum(parameters); break;
                case @"getdiscadminsettings": result = GetDiscAdminSettings(parameters); break;
                case @"googlerecaptcha": result = GetGoogleRecaptcha(parameters); break;
            }

            return result;
        }

        /// <summary>
        /// Reports one field of the admin settings cached for this request. It returns null when
        /// neither AdminDiscussions nor ShowAdminDiscItem has run, or when the property is unknown.
        /// Enum values come back as their names, such as "SHOWTEMA".
        /// </summary>
        public object GetDiscAdminSettings(InShopModuleParametersTable parameters)
        {
            object result = null;

            string property = (string)parameters.GetValue("property", typeof(string), string.Empty);

            DiscussionAdminSetting Setting = _Infrastructure.BaseShopManager.LoadDataFromPageCache(CACHE_ADMINDISCITEMSETTING) as DiscussionAdminSetting;

            if (Setting != null)
            {
                switch (property.ToLower())
                {
                    case @"mode": result = Setting.AdminView.ToString(); break;
                    case @"enabledmode": result = Setting.AdminEnabledMode.ToString(); break;
                    case @"pageindex": result = Setting.PageIndex; break;
                    case @"pagesize": result = Setting.PageSize; break;
                    case @"orderby": result = Setting.OrderBy; break;
                    case @"orderbydesc": result = Setting.OrderByDesc; break;
                    default:
                        // The prefix test uses the lower-cased property, while the key is cut from
                        // the original text and then lower-cased. For example, "Filter_Author"
                        // yields Filter["author"], which is the form SetFilters stores.
                        if (property.ToLower().StartsWith(@"filter_"))
                            return Setting.Filter[property.Substring(@"filter_".Length).ToLower()];
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Inside a collection loop, getdiscitem reads the loop's current post. getballot and
        /// googlerecaptcha are not available through this overload.
        /// </summary>
        public object ProcessTag(string parentIdentity, string tagName, InShopModuleParametersTable parameters)
        {
            object result = null;

            switch (tagName.ToLower())
            {
                case @"getdiscitem": result = GetDiscItemProperty(parentIdentity, parameters); break;
                case @"getdiscforum": result = GetDiscForum(parameters); break;
                case @"getdiscadminsettings": result = GetDiscAdminSettings(parameters); break;
            }

            return result;
        }

        /// <summary>
        /// Builds the absolute unsubscribe link from the EmailCode parameter in the page cache.
        /// AddItemToDiscussion sets EmailCode to each recipient's GUID when it sends reply mails.
        /// Without a code the result is an empty string.
        /// </summary>
        private string GetUrlDisc(InShopModuleParametersTable parameters)
        {
            string _result = string.Empty;

            string _idGUID = (string)_Infrastructure.BaseShopManager.LoadParamFromPageCache("EmailCode");
            if (!string.IsNullOrEmpty(_idGUID))
            {
                // The query separator is written as the HTML entity for the ampersand, so the link
                // can be inserted into HTML mail as it is.
                _result = @"/inshop/scripts/shop.aspx?action=discUnsubscribe&amp;id={0}";
                _result = string.Format(_result, _idGUID);
                _result = UrlPath.GetAbsoluteUrl(_result);
            }

            return _result;
        }

        /// <summary>
        /// Absolute link to the discussion list of the product cached under CACHE_DISCPRODUCT.
        /// Without a cached product the result is an empty string.
        /// </summary>
        private string GetUrlForDiscProduct(InShopModuleParametersTable parameters)
        {
            string _result = string.Empty;

            SelectedProduct _selectedprod = _Infrastructure.BaseShopManager.LoadDataFromPageCache(CACHE_DISCPRODUCT) as SelectedProduct;
            if (_selectedprod != null)
            {
                _result = string.Format(@"/inshop/scripts/shop.aspx?action=getdiscussions&productid={0}", _selectedprod.Product.PrimaryKey);
                _result = UrlPath.GetAbsoluteUrl(_result);
            }

            return _result;
        }

        /// <summary>
        /// Absolute link that opens the discussion list below the given post, passing its
        /// IDDiscItem as parentid. A null post yields an empty string.
        /// </summary>
        private string GetUrlForDiscItem(Discussions discItem, InShopModuleParametersTable parameters)
        {
            string _result = string.Empty;

            if (discItem != null)
            {
                _result = string.Format(@"/inshop/scripts/shop.aspx?action=getdiscussions&parentid={0}", discItem.IDDiscItem);
                _result = UrlPath.GetAbsoluteUrl(_result);
            }

            return _result;
        }

        /// <summary>
        /// Reads a parameter of the default discussion forum, which GetDefaultDiscussionForum
        /// returns. adminemail comes from DiscussionEmailReport/AdminAddress, falling back to
        /// MailBasic/SenderAddress. Other properties are passed on to the forum's GetValue. Without
        /// a forum, "enabled" returns false so that templates can hide the discussion, and every
        /// other property returns null.
        /// </summary>
        public object GetDiscForum(InShopModuleParametersTable parameters)
        {
            object result = null;

            string property = (string)parameters.GetValue("Property", typeof(string), string.Empty);

            Forum _Forum = _DiscussionCore.GetDefaultDiscussionForum();
            if (_Forum != null)
            {
                switch (property.ToLower())
                {
                    case @"adminemail":
                        {
                            string _EmailAddress;

                            _EmailAddress = (string)_Infrastructure.BaseShopManager.GetConfigValue("DiscussionEmailReport", "AdminAddress", typeof(string), string.Empty);
                            if (string.IsNullOrEmpty(_EmailAddress))
                            {
                                _EmailAddress = (string)_Infrastructure.BaseShopManager.GetConfigValue("MailBasic", "SenderAddress", typeof(string), string.Empty);
                            }

                            return _EmailAddress;
                        }
                    default:
                        return _Forum.GetValue(property);
                }
            }
            else
                if (property.ToLower() == "enabled")
                    return false;
                else
                    return null;
            
        }

        /// <summary>
        /// The source post is the current item of the parent collection when a parent identity
        /// resolves, and otherwise the post cached under CACHE_DISCITEM. The result is null when
        /// there is no post. With format "text", text fields go through SafeHtml.SimpleFilter; the
        /// default "html" returns the stored value.
        /// </summary>
        public object GetDiscItemProperty(string parentIdentity, InShopModuleParametersTable parameters)
        {
            object result = null;
            IInShopCollection tempCollection = null;

            if (!string.IsNullOrEmpty(parentIdentity))
                tempCollection = _Infrastructure.BaseShopManager.GetCollectionByKey(parentIdentity);

            Discussions mytemp = null;

            if (tempCollection != null)
            {
                // The parent collection must hold Discussions items, because the direct cast fails
                // for any other item type.
                mytemp = (Discussions)(tempCollection.CurrentItem());
            }
            else
            {
                mytemp = _Infrastructure.BaseShopManager.LoadDataFromPageCache(CACHE_DISCITEM) as Discussions;
            }

            if (mytemp != null)
            {
                string property = (string)parameters.GetValue("Property", typeof(string), string.Empty);
                string format = (string)parameters.GetValue("format", typeof(string), "html");

                switch (property.ToLower())
                {
                    // The URL properties only need some post to exist. Only absoluteurl depends on
                    // which post it is.
                    case @"urlforunsubscribe":
                        return GetUrlDisc(parameters);

                    case @"urlfordiscproduct":
                        return GetUrlForDiscProduct(parameters);

                    case @"absoluteurl":
                        return GetUrlForDiscItem(mytemp, parameters);

                    // The count int.MinValue means "not set" and is reported as 0.
                    case @"cntchildren":
                        result = mytemp.CntChildren;
                        if (mytemp.CntChildren == int.MinValue) result = 0;

                        break;

                    // field1 to field3 map to Atr7 to Atr9, the same mapping AddItemToDiscussion
                    // uses when it saves the form.
                    case @"field1":
                        result = (format == "text") ? SafeHtml.SimpleFilter(mytemp.Atr7) : mytemp.Atr7;
                        break;

                    case @"field2":
                        result = (format == "text") ? SafeHtml.SimpleFilter(mytemp.Atr8) : mytemp.Atr8;
                        break;

                    case @"field3":
                        result = (format == "text") ? SafeHtml.SimpleFilter(mytemp.Atr9) : mytemp.Atr9;
                        break;

                    case @"subject":
                        result = (format == "text") ? SafeHtml.SimpleFilter(mytemp.Subject) : mytemp.Subject;
                        break;

                    case @"content":
                        result = (format == "text") ? SafeHtml.SimpleFilter(mytemp.Content) : mytemp.Content;

                        break;
                    
                    // Inside a collection loop below a cached root post, the level is reported
                    // relative to that root. For example, a root at level 2 and a child at level 4
                    // give 2. Outside a loop, or without a cached post, the absolute NodeLevel is
                    // returned.
                    case"nodelevel":

                        if(tempCollection != null) // node item and it is not root collection
                        {
                            bool bHaveRootCollection;

                            Discussions root_disc = (_Infrastructure.BaseShopManager.LoadDataFromPageCache(CACHE_DISCITEM) as Discussions);
                            bHaveRootCollection = (root_disc == null);

                            if (!bHaveRootCollection)
                                return mytemp.NodeLevel - root_disc.NodeLevel;
                        }

                        return mytemp.NodeLevel;
                    default:
                        // Any other property name is looked up on the post through GetValue.
                        result = mytemp.GetValue(property);
                        break;
                }
            }
            
            return result;
        }

        /// <summary>
        /// Reads the ballot of the current product item, or of the actual selected product. A
        /// product must be available, because its Product is dereferenced without a check. The
        /// property name is compared case-sensitively with "Average".
        /// </summary>
        public object GetBallotProperty(InShopModuleParametersTable parameters)
        {
            object _result = null;

            string _prop = Convert.ToString(parameters["Property"]);
            SelectedProduct prod = (_Infrastructure.BaseShopManager.CurrentProductItem != null ? _Infrastructure.BaseShopManager.CurrentProductItem : _Infrastructure.BaseShopManager.ActualSelectedProduct);

            Ballot _ballot = _DiscussionCore.GetBallotByISObject(prod.Product.ISObject);
 
            if (_prop == "Average")
            {
                // Average is Suma divided by Voices. For example, Suma 14 and Voices 4 give
                // "3.50", with the decimal separator of the current culture.
                double _avg = Convert.ToDouble(_ballot.GetValue("Suma")) / Convert.ToDouble(_ballot.GetValue("Voices"));
                // A ballot with no votes gives 0/0, which is NaN and is reported as 0, formatted
                // as "0.00".
                if (double.IsNaN(_avg)) _avg = 0;
                _result = string.Format("{0:f2}", _avg);
            }
            else
                _result = _ballot.GetValue(_prop);

            return _result;
        }

        /// <summary>
        /// Emits the challenge script of the reCAPTCHA version 1 API, plus a noscript fallback with
        /// an iframe and the fields recaptcha_challenge_field and recaptcha_response_field.
        /// getRecaptchaParameters reads those two fields back when the form is submitted.
        /// </summary>
        public object GetGoogleRecaptcha(InShopModuleParametersTable parameters)
        {
            string publicKey = Convert.ToString(parameters["PublicKey"]);

            if (String.IsNullOrEmpty(publicKey))
            {
                publicKey = WebConfigurationManager.AppSettings["GoogleRecaptcha.PublicKey"];
            };
     
            string _result = "<script type=\"text/javascript\"\n" +
                    "     src=\"" + RecaptchaApiUrl + "/challenge?k=" + publicKey + "\">\n" +
                    "  </script>\n";

            _result += "<noscript>\n";

            _result += "<iframe src=\"" + RecaptchaApiUrl + "/noscript?k=" + publicKey + "\"\n";
            _result += "      height=\"300\" width=\"500\" frameborder=\"0\"></iframe><br />\n";
            _result += "  <textarea name=\"recaptcha_challenge_field\" rows=\"3\" cols=\"40\">\n";
            _result += "  </textarea>\n";
            // In the noscript fallback, the user pastes the challenge into the text area, and the
            // hidden response carries the fixed value manual_challenge.
            _result += "  <input type=\"hidden\" name=\"recaptcha_response_field\" "+
                       "   value=\"manual_challenge\">\n";
            _result += "</noscript>";

            return _result;
        }

        /// <summary>
        /// The reCAPTCHA service (web.config appSettings GoogleRecaptcha.ApiUrl, else Google's).
        /// </summary>
        private static string RecaptchaApiUrl
        {
            // /challenge, /noscript and /verify are appended to this base, so a configured value
            // must have no trailing slash.
            get { return WebConfigurationManager.AppSettings["GoogleRecaptcha.ApiUrl"] ?? "http://www.google.com/recaptcha/api"; }
        }

        /// <summary>
        /// Verifies a reCAPTCHA answer on the server by POSTing the four form-encoded fields to the
        /// /verify endpoint. A null parameter object or a missing private key throws
        /// EAttributesMissing. Network failures do not throw: they return result false with the
        /// exception message in errCode.
        /// </summary>
        public static RecaptchaResult ValidateGoogleRecaptcha(RecaptchaParameters parameters)
        {
            RecaptchaResult result = new RecaptchaResult();

            if (parameters == null)
            {
                throw new EAttributesMissing("Recaptcha Parameters empty");
            }

            if (String.IsNullOrEmpty(parameters.privateKey))
            {
                throw new EAttributesMissing("Recaptcha PrivateKey missing");
            }

            // Each value is URL-encoded, so a null client IP or challenge becomes an empty field
            // in the body.
            string url = RecaptchaApiUrl + "/verify";
            string post =
             String.Format("privatekey={0}&remoteip={1}&challenge={2}&response={3}",
                                HttpUtility.UrlEncode(parameters.privateKey),
                                HttpUtility.UrlEncode(parameters.clientIP),
                                HttpUtility.UrlEncode(parameters.challenge),
                                HttpUtility.UrlEncode(parameters.response));

            // After URL encoding the body contains only ASCII characters, so the ASCII encoding
            // loses nothing.
            byte[] postBytes = Encoding.ASCII.GetBytes(post);

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            // The request uses HTTP 1.0, a 30-second timeout and the form content type that the
            // verify endpoint parses.
            webRequest.ProtocolVersion = HttpVersion.Version10;
            webRequest.Timeout = 30 * 1000;
            webRequest.Method = "POST";
            webRequest.UserAgent = "reCAPTCHA/ASP.NET";
            webRequest.ContentType = "application/x-www-form-urlencoded";

            // The request stream is disposed in the finally block, which completes the body before
            // GetResponse is called.
            Stream stream = webRequest.GetRequestStream();
            try
            {
                stream.Write(postBytes, 0, postBytes.Length);
            }
            finally
            {
                if (stream != null)
                    stream.Dispose();
            }

            string[] response;
            try
            {
                using (WebResponse webResponse = webRequest.GetResponse())
                {
                    using (TextReader reader = new StreamReader(webResponse.GetResponseStream(), Encoding.UTF8))
                    {
                        // The response is split on real newlines and also on the literal
                        // two-character sequence backslash n, dropping empty entries. For example,
                        // "false\nincorrect-captcha-sol" becomes two lines, and the second one
                        // becomes errCode.
                        response = reader.ReadToEnd().Split(new[] { "\n", "\\n" }, StringSplitOptions.RemoveEmptyEntries);
                    }
                }
            }
            catch (WebException ex)
            {
                // Timeouts and HTTP errors end here with result false and errCode set to the
                // exception message.
                result.errCode = ex.Message;
                return result;
            }

            // Split never returns null, so this check only catches an empty body, which is
            // reported as invalid_response.
            if (response != null && response.Length > 0)
            {
                if (response[0] == @"true")
                {
                    result.result = true;
                }
                else
                {
                    // A "false" answer without a second line leaves errCode unset.
                    if (response.Length > 1)
                        result.errCode = response[1];
                }
            }
            else
            {
                result.errCode = "invalid_response";
            }

            return result;
        }

        /// <summary>
        /// Collects the reCAPTCHA fields for ValidateGoogleRecaptcha. The client IP comes from
        /// HttpContext.Current, so this must run inside a web request. The private key comes from
        /// the appSettings key GoogleRecaptcha.PrivateKey.
        /// </summary>
        public static RecaptchaParameters getRecaptchaParameters(InShopModuleParametersTable parameters)
        {
            RecaptchaParameters result = new RecaptchaParameters();
            
            result.clientIP = HttpContext.Current.Request.UserHostAddress;
            result.challenge = (string)parameters.GetValue("recaptcha_challenge_field", typeof(string), string.Empty);
            result.response = (string)parameters.GetValue("recaptcha_response_field", typeof(string), string.Empty);
            result.privateKey = WebConfigurationManager.AppSettings["GoogleRecaptcha.PrivateKey"];

            return result;
        }

        #endregion

        #region IInShopModuleActionProcessor Members

        /// <summary>
        /// Always returns true, registering this module as a tag processor.
        /// </summary>
        public bool RegisterTagProcessor()
        {
            return true;
        }

        /// <summary>
        /// Declares the actions to the host. Each name must match a lower-cased case in
        /// ProcessAction. Only AddItemToDiscussion lists parameters; AddItemToDiscussion itself
        /// reads the author text from the "Name" field.
        /// </summary>
        public List<InShopModuleActionInfo> GetSupportedActions()
        {
            List<InShopModuleActionInfo> lstInfo = new List<InShopModuleActionInfo>();

            InShopModuleActionInfo mInfo = new InShopModuleActionInfo("AddItemToDiscussion", "Přidá příspěvek do diskuse");
            mInfo.ActionParameters.Add(new InShopModuleActionInfoParam("ParentID", "", null, false));
            mInfo.ActionParameters.Add(new InShopModuleActionInfoParam("Author", "", "", false));//POZOR jmeno je Author
            mInfo.ActionParameters.Add(new InShopModuleActionInfoParam("Email", "", "", false));
            mInfo.ActionParameters.Add(new InShopModuleActionInfoParam("IPAddress", "", "", false));
            mInfo.ActionParameters.Add(new InShopModuleActionInfoParam("Subject", "", "", false));
            mInfo.ActionParameters.Add(new InShopModuleActionInfoParam("Content", "", "", false));
            mInfo.ActionParameters.Add(new InShopModuleActionInfoParam("NodeLevel", "", 0, false));
            mInfo.ActionParameters.Add(new InShopModuleActionInfoParam("CntChildren", "", 0, false));
            mInfo.ActionParameters.Add(new InShopModuleActionInfoParam("Hidden", "", true, false));
            mInfo.ActionParameters.Add(new InShopModuleActionInfoParam("Forbidden", "", false, false));
            lstInfo.Add(mInfo);

            mInfo = new InShopModuleActionInfo("ShowDiscForm", "Zobrazí formular k pridani diskusi");
            lstInfo.Add(mInfo);

            mInfo = new InShopModuleActionInfo("GetDiscussions", "Zobrazí obsah diskuse");
            lstInfo.Add(mInfo);

            mInfo = new InShopModuleActionInfo("AddBallot", "Hlasování o výrobku");
            lstInfo.Add(mInfo);

            mInfo = new InShopModuleActionInfo("EnableItemInDiscussion", "Nastavení povolení zobrazení diskusního příspěvku");
            lstInfo.Add(mInfo);

            mInfo = new InShopModuleActionInfo("RemoveDiscRoot", "Odstranění diskusních přispěvků pod stejným původcem (rootem)");
            lstInfo.Add(mInfo);

            mInfo = new InShopModuleActionInfo("AdminDiscussions", "Rozhrani pro administraci diskuzi");
            lstInfo.Add(mInfo);

            mInfo = new InShopModuleActionInfo("DiscUnsubscribe", "Odhlásí uživatele z příjmu diskuzních přízpěvků určitého tématu");
            lstInfo.Add(mInfo);

            mInfo = new InShopModuleActionInfo("ShowAdminDiscItem", "Zobrazi detail prispevku administratorovi");
            lstInfo.Add(mInfo);
            
            mInfo = new InShopModuleActionInfo("AdminReplyForm", "Zobrazi detail prispevku administratorovi");
            lstInfo.Add(mInfo);

            mInfo = new InShopModuleActionInfo("AdminReplyForm", "Zobrazi formular pro administratora");
            lstInfo.Add(mInfo);

            mInfo = new InShopModuleActionInfo("AdminReplyDiscItem", "Odpoveď na otázku");
            lstInfo.Add(mInfo);

            mInfo = new InShopModuleActionInfo("enablediscitem", "Povolit odpoved");
            lstInfo.Add(mInfo);

            mInfo = new InShopModuleActionInfo("disablediscitem", "Zakázat odpoved");
            lstInfo.Add(mInfo);

            mInfo = new InShopModuleActionInfo("validategooglerecaptcha", "Ověřit platnost Google Recaptcha");
            lstInfo.Add(mInfo);

            mInfo = new InShopModuleActionInfo("changestateitemsindiscussion", "Hromadná změna stavu diskusních příspěvků");
            lstInfo.Add(mInfo);

            return lstInfo;
        }

        /// <summary>
        /// The identifiers "discussions" and "discform" match the page identifiers that the actions
        /// return. DiscussionEmailReport and DiscussionEmailReply are the MailIdentifier values
        /// AddItemToDiscussion passes to SendMail.
        /// </summary>
        public List<InshopModulePageIdentifierInfo>  GetSupportedPageIdentifiers()
        {
            List<InshopModulePageIdentifierInfo> lstInfo = new List<InshopModulePageIdentifierInfo>();

            InshopModulePageIdentifierInfo identInfo = new InshopModulePageIdentifierInfo("discussions", "Šablona pro zobrazení diskusí", false, "DISCUSSION");
            lstInfo.Add(identInfo);

            identInfo = new InshopModulePageIdentifierInfo("discform", "Šablona pro přidáni nového diskusního příspěvku", false, "DISCUSSION");
            lstInfo.Add(identInfo);

            identInfo = new InshopModulePageIdentifierInfo("discmail", "Mailová šablona pro diskusi", false, "DISCUSSION");
            lstInfo.Add(identInfo);

            identInfo = new InshopModulePageIdentifierInfo("DiscussionEmailReport", "Mailová šablona pro diskusi administrátorovi", false, "DISCUSSION");
            lstInfo.Add(identInfo);

            identInfo = new InshopModulePageIdentifierInfo("DiscussionEmailReply", "Mailová šablona - info o reply", false, "DISCUSSION");
            lstInfo.Add(identInfo);

            return lstInfo;
        }

        /// <summary>
        /// Must run before any other member. It stores the host infrastructure and creates a
        /// separate DiscussionCore bound to the business core, and it always returns true.
        /// </summary>
        public bool Initialize(InShopModuleInfrastructure infrastructure)
        {
            _Infrastructure = infrastructure;
            _BusinessCore = _Infrastructure.BusinessCore;

            _DiscussionCore = new DiscussionCore();
            _DiscussionCore.Initialize(_BusinessCore);

            return true;
        }

        #region UnSubscribe

        //------------------------------------------------------------------
        // [area] UnSubscribe
        //------------------------------------------------------------------
        InShopModuleActionProcessorResult UnSubscribe(InShopModuleParametersTable parameters)
        {
            // Handles the unsubscribe link built by GetUrlDisc. The "id" GUID selects the
            // subscription, and "all" passes @bitAllShop to the stored procedure. The success
            // message and the static page are returned even when no id was supplied, in which case
            // no database call is made.
            InShopModuleActionProcessorResult mResult = new InShopModuleActionProcessorResult();

            string _ID = (string) parameters.GetValue("id", typeof(string), string.Empty);

            if (!string.IsNullOrEmpty(_ID))
            {
                bool _AllShop = (bool)parameters.GetValue("all", typeof(bool), false);

                SqlParameter[] sqlPars = new SqlParameter[2];
                sqlPars[0] = new SqlParameter("@strGUID", _ID);
                sqlPars[1] = new SqlParameter("@bitAllShop", _AllShop);

                _Infrastructure.BaseShopManager.BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, @"[sp_DISC_UnsubscribeEmail]", sqlPars);
            }
        
            
            string msgText = _Infrastructure.BaseShopManager.GetTextValue("Disc_SuccessUnsubscribe");

            mResult.SystemMessage = msgText;
            mResult.Result = true;

            mResult.PageIdentifier = "staticpage";

            mResult.TemplatesPath = new Hashtable();
            // The main bar template name is used exactly as written here.
            mResult.TemplatesPath["mainbar"] = "discunsubsribe";

            return mResult;
        }


        #endregion

        /// <summary>
        /// Dispatches by lower-cased action name, and unknown actions return null. enablediscitem
        /// and disablediscitem only differ in the "enabled" value they write into the parameters
        /// before both call ChangeStateItemInDiscussion.
        /// </summary>
        public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult mResult = null;

            switch (actionName.ToLower())
            {
                case @"additemtodiscussion": mResult = AddItemToDiscussion(parameters); break;
                case @"adminreplydiscitem": mResult = AdminReplyDiscItem(parameters); break;
                case @"showadmindiscitem": mResult = ShowAdmindiscItem(parameters); break;
                case @"getdiscussions": mResult = GetDiscussions(parameters); break;
                case @"showdiscform": mResult = ShowDiscForm(parameters); break;
                case @"addballot": mResult = AddBallot(parameters); break;
                case @"enablediscitem":
                    parameters["enabled"] = true;
                    mResult = ChangeStateItemInDiscussion(parameters);
                    break;
                case @"disablediscitem":
                    parameters["enabled"] = false;
                    mResult = ChangeStateItemInDiscussion(parameters);
                    break;
                case @"removediscroot": mResult = RemoveDiscussionRoot(parameters); break;
                case @"admindiscussions": mResult = AdminDiscussions(parameters); break;
                case @"adminreplyform": mResult = ShowReplyAdminForm(parameters); break;
                case @"discunsubscribe": mResult = UnSubscribe(parameters); break;
                case @"validategooglerecaptcha": mResult = ProcessValidateGoogleRecaptcha(parameters); break;
                case @"changestateitemsindiscussion": mResult = ChangeStateItemsInDiscussion(parameters); break;
            }

            return mResult;
        }

        #region AdminReplyDiscItem

        //------------------------------------------------------------------
        // [area] AdminReplyDiscItem
        //------------------------------------------------------------------
        public InShopModuleActionProcessorResult AdminReplyDiscItem(InShopModuleParametersTable parameters)
        {
            // Keeps a caller-supplied path. Because "path" is always set, a successful save shows
            // this control as a static page instead of redirecting.
            if (!parameters.ContainsKey("path"))
            {
                parameters["path"] = "~/admin/pages/AdminDiscItem.ascx";
            }

            // The admin flag only changes which template the failure results place in the main
            // bar.
            parameters["admin"] = true;

            return AddItemToDiscussion(parameters);
        }
        #endregion

        /// <summary>
        /// Standalone reCAPTCHA check that reports the outcome only through Result. An empty
        /// response fails without calling the service.
        /// </summary>
        public InShopModuleActionProcessorResult ProcessValidateGoogleRecaptcha(InShopModuleParametersTable parameters)
        {
            bool validationResult = false;

            RecaptchaParameters _recaptchaParams = getRecaptchaParameters(parameters);
            if (String.IsNullOrEmpty(_recaptchaParams.response))
            {
                WriteLog("  GoogleRecaptcha nebyla zadana");
                validationResult = false;
            }
            else
            {
                RecaptchaResult _recaptchaResult = ValidateGoogleRecaptcha(_recaptchaParams);
                WriteLog("  GoogleRecaptcha response=" + _recaptchaParams.response.ToString());
                WriteLog("  GoogleRecaptcha result=" + _recaptchaResult.result.ToString());
                if (!_recaptchaResult.result)
                    WriteLog("    GoogleRecaptcha error=" + _recaptchaResult.errCode);
                validationResult = _recaptchaResult.result;
            }

            InShopModuleActionProcessorResult mResult = new InShopModuleActionProcessorResult();
            mResult.Result = validationResult;
            return mResult;
        }

        // Akce : AddItemToDiscussion
        public InShopModuleActionProcessorResult AddItemToDiscussion(InShopModuleParametersTable parameters)
        {
            // Validates and saves a new post or reply, and may mail the administrator and the
            // thread's subscribers. The order is captcha, required fields, email and web format,
            // forum access, then save. Each failed step returns the form page with an error and
            // stops before any write, so nothing is saved or mailed.
            InShopModuleActionProcessorResult mResult = new InShopModuleActionProcessorResult();

            bool _adminaction = (bool)parameters.GetValue("admin", typeof(bool), false);
            // The local captcha is checked when the Disc_Settings config enables captchas or when
            // the request carries a captchacode field.
            bool _isCaptchaRequest = (bool)_Infrastructure.BaseShopManager.GetConfigValue("Disc_Settings", "captchaenabled") || parameters.ContainsKey("captchacode");

            string _captchacode = (string) parameters.GetValue("captchacode", typeof(string), string.Empty);
            bool _isCaptchaCorrect = false;
            string _validCode = string.Empty;

            if (!_isCaptchaRequest)
            {
                _isCaptchaCorrect = true;
            }
            else
            {
                // The prefix is added to the same parameter table that is then handed to the
                // host's ValidateCaptcha action. The valid code it returns is only written to the
                // log.
                parameters.Add("captchaprefix", "disc");
                InShopModuleActionProcessorResult _resultvalidation = _Infrastructure.BaseShopManager.ProcessAction("ValidateCaptcha", parameters);
                _isCaptchaCorrect = _resultvalidation.Result;
                if (_resultvalidation.ResultData["validCode"] != null)
                    _validCode = _resultvalidation.ResultData["validCode"].ToString();
            }


            // HTML is stripped from the subject before it is logged and saved.
            string _subject = SafeHtml.HTMLToPlainText((string)parameters.GetValue("Subject", typeof(string), ""));

            bool _isCaptchaEnabled = (bool)_Infrastructure.BaseShopManager.GetConfigValue("Disc_Settings", "captchaenabled");
            // The reCAPTCHA path is taken when both reCAPTCHA fields were posted, or when captchas
            // are enabled and the appSettings key Discussion.GoogleRecaptcha is "1". Its outcome
            // then replaces, rather than combines with, the local captcha result.
            bool _isReCaptcha = parameters.ContainsKey("recaptcha_response_field") && parameters.ContainsKey("recaptcha_challenge_field");
            if (_isCaptchaEnabled && !_isReCaptcha)
                _isReCaptcha = WebConfigurationManager.AppSettings["Discussion.GoogleRecaptcha"] == "1";


            // Each step of the submission appends a line to Discussion.log through WriteLog.
            WriteLog("Adding discussion item, subject=\"" + _subject + "\"");
            WriteLog("  IsCaptchaRequest=" + _isCaptchaRequest.ToString());
            WriteLog("  Setting CaptchaEnabled=" + _isCaptchaEnabled.ToString());
            WriteLog("  IsCaptchaCorrect=" + _isCaptchaCorrect.ToString());
            WriteLog("  captchacode=" + _captchacode);
            WriteLog("  validCaptchaCode=" + _validCode);
            if (_isReCaptcha)
            {
                RecaptchaParameters _recaptchaParams = getRecaptchaParameters(parameters);
                if (String.IsNullOrEmpty(_recaptchaParams.response))
                {
                    WriteLog("  GoogleRecaptcha nebyla zadana");
                    _isCaptchaCorrect = false;
                }
                else
                {
                    RecaptchaResult _recaptchaResult = ValidateGoogleRecaptcha(_recaptchaParams);
                    WriteLog("  GoogleRecaptcha response=" + _recaptchaParams.response.ToString());
                    WriteLog("  GoogleRecaptcha result=" + _recaptchaResult.result.ToString());
                    if (!_recaptchaResult.result)
                        WriteLog("    GoogleRecaptcha error=" + _recaptchaResult.errCode);
                    _isCaptchaCorrect = _recaptchaResult.result;
                }
            }

            // This failure pattern repeats below: record the error, return Result false on the
            // form page, and in admin mode put the admin reply control in the main bar.
            if (!_isCaptchaCorrect)
            {
                // captcha
                Error errCaptcha = new Error(new EInvalidCaptcha(), string.Empty, (ArrayList)null);
                _Infrastructure.SetLastError(errCaptcha);

                mResult.Result = false;
                mResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;
                mResult.SystemMessage = _Infrastructure.BaseShopManager.GetTextValue("EInvalidCaptcha");
                
                if (_adminaction)
                {
                    mResult.TemplatesPath = new Hashtable();
                    mResult.TemplatesPath[TemplatePosition.MAINBAR.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
                }

                WriteLog("  returning InvalidCaptcha");
                return mResult;
            }
            else
            {
                string _configname = "ObligedEntriesForDiscussion";
                string[] _configFieldArray = GetObligedFields(_configname);

                // Only EMissingEntry and ENotValidEntry stop the submission here. An error
                // carrying any other exception lets processing continue.
                Error _errObliged = _Infrastructure.BaseShopManager.CheckObligedEntries(_configFieldArray, parameters);
                if (_errObliged != null)
                {
                    if (_errObliged.LastException is EMissingEntry)
                    {
                        _Infrastructure.SetLastError(_errObliged);

                        mResult.Result = false;
                        mResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;
                        mResult.SystemMessage = _Infrastructure.BaseShopManager.GetTextValue("EMissingEntry");

                        if (_adminaction)
                        {
                            mResult.TemplatesPath = new Hashtable();
                            mResult.TemplatesPath[TemplatePosition.MAINBAR.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
                        }

                        WriteLog("  returning MissingEntry");
                        return mResult;
                    }
                    else if (_errObliged.LastException is ENotValidEntry)
                    {
                        _Infrastructure.SetLastError(_errObliged);

                        mResult.Result = false;
                        mResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;
                        mResult.SystemMessage = _Infrastructure.BaseShopManager.GetTextValue("ENotValidEntry");

                        if (_adminaction)
                        {
                            mResult.TemplatesPath = new Hashtable();
                            mResult.TemplatesPath[TemplatePosition.MAINBAR.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
                        }

                        WriteLog("  returning ENotValidEntry");
                        return mResult;
                    }
                }


                // data to check
                string _email = (string)parameters.GetValue("Email", typeof(string), string.Empty);
                // CheckEmail fails only for a non-empty value that is not a valid address while
                // the config requires a valid email. The message text receives the submitted value
                // through string.Format.
                if (!CheckEmail(_configname, _email))
                {
                    mResult.SystemMessage = string.Format(_Infrastructure.BaseShopManager.GetTextValue("Disc_InvalidEmail"), _email);
                    mResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;

                    if (_adminaction)
                    {
                        mResult.TemplatesPath = new Hashtable();
                        mResult.TemplatesPath[TemplatePosition.MAINBAR.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
                    }

                    WriteLog("  returning " + mResult.SystemMessage);
                    return mResult;
                }

                // Same rule as the email check, applied to the WWW field with ValidWWW.
                string _www = (string)parameters.GetValue("WWW", typeof(string), "");
                if (!CheckWWW(_configname, _www))
                {
                    mResult.SystemMessage = string.Format(_Infrastructure.BaseShopManager.GetTextValue("Disc_InvalidWWW"), _www);
                    mResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;

                    if (_adminaction)
                    {
                        mResult.TemplatesPath = new Hashtable();
                        mResult.TemplatesPath[TemplatePosition.MAINBAR.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
                    }

                    WriteLog("  returning " + mResult.SystemMessage);
                    return mResult;
                }


                // The author text comes from the form field "Name" and the content from "Body".
                // Both are stripped of HTML before storage, as are field1 to field3.
                string _author = SafeHtml.HTMLToPlainText((string)parameters.GetValue("Name", typeof(string), ""));
                string _content = SafeHtml.HTMLToPlainText((string)parameters.GetValue("Body", typeof(string), ""));
                // GetAnswers defaults to 1 and is stored as the post's SendReply flag after a cast
                // to short.
                int _getanswers = (int)parameters.GetValue("GetAnswers", typeof(int), 1);
                bool _atr1 = (bool)parameters.GetValue("BitAtr1", typeof(bool), false);
                bool _atr2 = (bool)parameters.GetValue("BitAtr2", typeof(bool), false);
                bool _atr3 = (bool)parameters.GetValue("BitAtr3", typeof(bool), false);
                // int.MinValue marks the integer attributes that the form did not send.
                int _atr4 = (int)parameters.GetValue("IntAtr4", typeof(int), int.MinValue);
                int _atr5 = (int)parameters.GetValue("IntAtr5", typeof(int), int.MinValue);
                int _atr6 = (int)parameters.GetValue("IntAtr6", typeof(int), int.MinValue);
                string _atr7 = SafeHtml.HTMLToPlainText((string)parameters.GetValue("field1", typeof(string), string.Empty));
                string _atr8 = SafeHtml.HTMLToPlainText((string)parameters.GetValue("field2", typeof(string), string.Empty));
                string _atr9 = SafeHtml.HTMLToPlainText((string)parameters.GetValue("field3", typeof(string), string.Empty));
                int _bltvoice = (int)parameters.GetValue("BltVoice", typeof(int), 0);

                // ParentID 0 starts a new thread, and a positive value makes the post a reply.
                int _parentid = (int)parameters.GetValue("ParentID", typeof(int), 0);
                int _idproduct = (int)parameters.GetValue("ProductID", typeof(int), 0);

                Forum _discForum = _DiscussionCore.GetForum("PRODUCTDISCUSSION");

                bool _isFormRefused = false;
                // The access check asks for write rights, as a reply when ParentID is positive. A
                // refusal by AccessType sends the visitor to login_request, with a follow-up
                // ShowDiscForm that carries the ids so the form reopens after login. A refusal for
                // any other reason, such as the forum not being set up for the profile or replies
                // not being allowed, returns the form with an error.
                if (!CheckForum(_discForum, _parentid > 0, true, "Disc_Settings", out _isFormRefused)) 
                {
                    if (_isFormRefused)
                    {
                        // access denied
                        _Infrastructure.SetLastError(new EAccountHasNotRight());
                        mResult.Result = false;
                        mResult.PageIdentifier = "login_request";

                        InShopModuleParametersTable nextActionParameters = new InShopModuleParametersTable();
                        nextActionParameters.Add("ParentID", _parentid);
                        nextActionParameters.Add("ProductID", _idproduct);
                        mResult.NextAction = new InShopNextAction("ShowDiscForm", nextActionParameters);
                        return mResult;
                    }
                    else
                    {
                        // access denied
                        _Infrastructure.SetLastError(new EAccountHasNotRight());
                        mResult.Result = false;
                        mResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;

                        if (_adminaction)
                        {
                            mResult.TemplatesPath = new Hashtable();
                            mResult.TemplatesPath[TemplatePosition.MAINBAR.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
                        }

                        return mResult;
                    }
                }
                else
                {
                    WriteLog("  writing discussion item, subject=" + _subject);

                    // The new post is attached to the same PRODUCTDISCUSSION forum that the access
                    // check used.
                    Discussions newDisc = new Discussions(_BusinessCore);

                    newDisc.Forum = _discForum;

                    SelectedProduct selProduct = null;

                    // Without a ProductID, the current or actual product is used and its key
                    // replaces _idproduct. With neither available, the dereference throws outside
                    // the try block.
                    if (_idproduct > 0)
                        selProduct = _BusinessCore.GetSelectedProduct(_idproduct);
                    else
                    {
                        selProduct = (_Infrastructure.BaseShopManager.CurrentProductItem != null ? _Infrastructure.BaseShopManager.CurrentProductItem : _Infrastructure.BaseShopManager.ActualSelectedProduct);
                        _idproduct = selProduct.Product.PrimaryKey;
                    }

                    // Both 0 and int.MinValue mean "no parent". For a reply the level is the
                    // parent's plus one; for example, a parent at level 1 gives a post at level 2.
                    if ((_parentid != 0) && (_parentid != int.MinValue))
                    {
                        newDisc.ParentItem = _DiscussionCore.GetDiscussions(_parentid);
                        Discussions parentDisc = _DiscussionCore.GetDiscussions(_parentid);
                        newDisc.NodeLevel = parentDisc.NodeLevel + 1;
                        newDisc.CntChildren = (int)parameters.GetValue("CntChildren", typeof(int), 0);

                    }
                    else
                        newDisc.NodeLevel = 0;

                    // Every assignment and the Save call are inside the try block. Any exception
                    // returns the form with the error, and nothing is cached or mailed.
                    try
                    {
                        newDisc.Account = _BusinessCore.UserSession.UserAccount;
                        newDisc.ISObject = selProduct.Product.ISObject;
                        newDisc.IDISObjectType = selProduct.Product.ISObject.IDISObjectType;
                        newDisc.Author = _author;
                        newDisc.Email = _email;
                        // The stored IP address is read on the server from the client connection;
                        // the declared IPAddress parameter is not used.
                        newDisc.IPAddress = StaticFunctions.GetIPClient();
                        newDisc.Subject = _subject;
                        newDisc.Content = _content;
                        // New posts are stored visible and allowed. Moderation happens afterwards
                        // through the enable and disable actions.
                        newDisc.Hidden = false;
                        newDisc.Forbidden = false;
                        newDisc.Added = DateTime.Now;
                        newDisc.Atr1 = _atr1;
                        newDisc.Atr2 = _atr2;
                        newDisc.Atr3 = _atr3;
                        newDisc.Atr4 = _atr4;
                        newDisc.Atr5 = _atr5;
                        newDisc.Atr6 = _atr6;
                        newDisc.Atr7 = _atr7;
                        newDisc.Atr8 = _atr8;
                        newDisc.Atr9 = _atr9;
                        newDisc.BltVoice = _bltvoice;
                        newDisc.BltSuma = 0;
                        newDisc.SendReply = (short)_getanswers;
                        newDisc.Save();
                    }
                    catch (Exception _ex)
                    {
                        String msg = _ex.ToString();

                        _Infrastructure.SetLastError(_ex);

                        mResult.Result = false;
                        mResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;

                        if (_adminaction)
                        {
                            mResult.TemplatesPath = new Hashtable();
                            mResult.TemplatesPath[TemplatePosition.MAINBAR.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
                        }

                        return mResult;
                    }

                    // Only after a successful save are the new post and its product placed in the
                    // page cache and made the shop's actual product.
                    _Infrastructure.BaseShopManager.PageCache.Add(CACHE_DISCITEM, newDisc);

                    _Infrastructure.BaseShopManager.ActualSelectedProduct = selProduct;
                    _Infrastructure.BaseShopManager.ActualProductID = _Infrastructure.BaseShopManager.ActualSelectedProduct.PrimaryKey;
                    _Infrastructure.BaseShopManager.ActualDetailedProduct = selProduct;
                    _Infrastructure.BaseShopManager.PageCache.Add(CACHE_DISCPRODUCT, selProduct);

                    bool mailSend = false;

                    // The admin report is sent only when DiscussionEmailReport/SendReportsToAdmin
                    // is true. The whole request parameter table goes to SendMail, so the template
                    // can use the submitted form fields.
                    mailSend = (bool)_Infrastructure.BaseShopManager.GetConfigValue("DiscussionEmailReport", "SendReportsToAdmin", typeof(bool), false);

                    if (mailSend)
                    {
                        // send mail								
                        if (parameters.Contains("MailIdentifier"))
                            parameters.Remove("MailIdentifier");

                        parameters.Add("MailIdentifier", "DiscussionEmailReport");

                        // Removing Recipients means the report mail carries no recipient taken
                        // from the request.
                        if (parameters.Contains("Recipients"))
                            parameters.Remove("Recipients");

                        InShopModuleActionProcessorResult rSendMail = _Infrastructure.BaseShopManager.ProcessAction("SendMail", parameters);
                    }

                    // Only replies notify earlier participants. The stored procedure returns, for
                    // the new post, rows of an email address and a GUID.
                    if (newDisc.IDParentItem > 0)
                    {
                        // Reply to every item
                        SqlParameter[] _sqlParams;
                        SqlDataReader drReader = null;

                        _sqlParams = new SqlParameter[1];
                        _sqlParams[0] = new SqlParameter("@intIDDiscItem", newDisc.IDDiscItem);

                        try
                        {
                            StringCollection kontrolniCollection = new StringCollection();

                            drReader = _Infrastructure.BaseShopManager.BusinessCore.DBEngineMod.ExecuteReader(CommandType.StoredProcedure, @"[sp_get_DiscussEmails]", _sqlParams);
                            while (drReader.Read())
                            {
                                string _recipientEmail = null;
                                string _emailGuid = null;

                                if (!drReader.IsDBNull(0))
                                    _recipientEmail = drReader.GetString(0);
                                if (!drReader.IsDBNull(1))
                                    _emailGuid = drReader.GetString(1);

                                // Rows with a null or empty address are skipped.
                                if (_recipientEmail != null && _recipientEmail != string.Empty && kontrolniCollection.IndexOf(_recipientEmail.ToLower()) < 0)
                                {
                                    kontrolniCollection.Add(_recipientEmail.ToLower());

                                    
                                    // The same parameter table is reused for every recipient.
                                    // MailIdentifier, Recipients and EmailCode are overwritten on
                                    // each pass.
                                    parameters["MailConfig"] = "DiscussionEmailReport";
                                    if (parameters.Contains("MailIdentifier"))
                                        parameters.Remove("MailIdentifier");
                                    parameters.Add("MailIdentifier", "DiscussionEmailReply");

                                    parameters["RecFromParams"] = true;
                                    if (parameters.Contains("Recipients"))
                                        parameters.Remove("Recipients");
                                    parameters.Add("Recipients", _recipientEmail);

                                    // EmailCode carries the recipient's GUID, from which
                                    // GetUrlDisc builds that recipient's unsubscribe link.
                                    parameters["EmailCode"] = _emailGuid;

                                    InShopModuleActionProcessorResult rSendMail = _Infrastructure.BaseShopManager.ProcessAction("SendMail", parameters);
                                }
                            }
                        }
                        finally
                        {
                            // The reader is closed even when SendMail throws. Such an exception
                            // still leaves the method, after the post has been saved.
                            if( drReader != null )
                                drReader.Close();
                        }
                    }

                    // Where to go on success: a "path" shows that control as a static page;
                    // otherwise a "redirect" parameter wins; otherwise the visitor is redirected
                    // to the product's discussion list, for example productid=42.
                    string _path = (string)parameters.GetValue("path", typeof(string), string.Empty);
                    if (!string.IsNullOrEmpty(_path))
                    {
                        mResult.PageIdentifier = "staticpage";

                        mResult.TemplatesPath = new Hashtable();
                        mResult.TemplatesPath[@"mainbar"] = _path;
                    }
                    else
                    {
                        string _redirect = (string) parameters.GetValue("redirect", typeof(string), string.Empty);
                        if (!string.IsNullOrEmpty(_redirect))
                        {
                            mResult.RedirectUrl = _redirect;    
                            mResult.Redirected = true;
                        }
                        else
                        {
                            mResult.Redirected = true;
                            mResult.RedirectUrl = string.Format("/inshop/scripts/shop.aspx?action=getdiscussions&productid={0}", selProduct.IDProduct);
                        }
                    }

                    mResult.Result = true;

                    // spravovani cache
                    _Infrastructure.BaseShopManager.ActualSelectedProduct = selProduct;
                    _Infrastructure.BaseShopManager.ActualProductID = _Infrastructure.BaseShopManager.ActualSelectedProduct.PrimaryKey;
                    _Infrastructure.BaseShopManager.ActualDetailedProduct = selProduct;

                    // CACHE_DISCITEM is cleared here so the rendered page lists the whole product
                    // discussion rather than only the new post's thread.
                    _Infrastructure.BaseShopManager.PageCache[CACHE_DISCPRODUCT] = selProduct;
                    _Infrastructure.BaseShopManager.PageCache[CACHE_DISCITEM] = null;

                    // Stamping LastDiscussionTime moves the reference time that
                    // DiscussionCollection gives to discussion collections.
                    if(_Infrastructure.BaseShopManager.Page != null)
                        _Infrastructure.BaseShopManager.Page.Application["LastDiscussionTime"] = DateTime.Now;
                    return mResult;
                }

            }
        }

        // required fields are in array of string (i.e. ["Name", "Email", "WWW", "Subject", "Body"]
        string[] GetObligedFields(string config)
        {
            // Returns the names from fieldsNames whose flag is true in the config section, plus
            // field1 and field2 when their "Enabled" flags are true. For example, Name, Email and
            // field1Enabled set to true give ["Name", "Email", "field1"]. field3 is never added.
            List<string> ObligedFields = new List<string>();
            
            foreach(string fieldName in fieldsNames)
                if ((bool)_Infrastructure.BaseShopManager.GetConfigValue(config, fieldName, typeof(bool), false))
                    ObligedFields.Add(fieldName);

            string feldName = String.Empty;
            if ((bool)_Infrastructure.BaseShopManager.GetConfigValue(config, "field1Enabled", typeof(bool), false))
            {
                ObligedFields.Add("field1");
            }
            if ((bool)_Infrastructure.BaseShopManager.GetConfigValue(config, "field2Enabled", typeof(bool), false))
            {
                ObligedFields.Add("field2");
            }

            return ObligedFields.ToArray();
        }

        bool CheckEmail(string config, string email)
        {
            // Format is checked only when the section marks Email as required, ValidEmail is true
            // and the value is non-empty. An empty value passes here, because the required-field
            // check reports it. For example, "abc" under both flags fails.
            bool bResult = true;

            // check, if record is obliged
            if ((bool)_Infrastructure.BaseShopManager.GetConfigValue(config, "Email", typeof(bool), false))
            {
                // check, if entry is (really) email
                if (!string.IsNullOrEmpty(email) && (bool)_Infrastructure.BaseShopManager.GetConfigValue(config, "ValidEmail", typeof(bool), false))
                {
                    bResult = StaticFunctions.isEmail(email);
                }
            }

            return bResult;
        }


        bool CheckWWW(string config, string www)
        {
            // Same rule as CheckEmail, using the WWW and ValidWWW flags with
            // StaticFunctions.IsUrl.
            bool bResult = true;

            // check, if record is obliged
            if ((bool)_Infrastructure.BaseShopManager.GetConfigValue(config, "WWW", typeof(bool), false))
            {
                // check, if entry is (really) url
                if (!string.IsNullOrEmpty(www) && (bool)_Infrastructure.BaseShopManager.GetConfigValue(config, "ValidWWW", typeof(bool), false))
                {
                    bResult = (StaticFunctions.IsUrl(www));
                }
            }

            return bResult;
        }

        /// <param name="reply">false if new discussion, true if a reply</param>
        bool CheckForum(Forum forum, bool reply, bool write, string config, out bool customeregistrationneeded)
        {
            // Returns true only when the account may read (or write, when write is true) and, for
            // a reply, may answer. The out flag is true only when the AccessType setting denied
            // access, which tells callers to offer a login.
            bool bResult = false;

            // Roles 2 and 3 count as admin here. Admins skip the check that the forum is defined
            // for the active profile.
            bool isAdminRoleForum = (_Infrastructure.BusinessCore.UserSession.UserAccount.IDRole == 3 || _Infrastructure.BusinessCore.UserSession.UserAccount.IDRole == 2);
            
            customeregistrationneeded = false;
            bool Access = false;

            // A non-admin account on a forum not set up for the active profile gets false with the
            // out flag false.
            if (isAdminRoleForum || forum.ForumInProfileCollection.ForumIsDefinedForProfile(_Infrastructure.BusinessCore.ActiveProfile.PrimaryKey))
            {
                // AccessType defaults to writeall. A value other than the three cases leaves
                // Access false, so it is treated as a login refusal.
                string _AccessType = (string)_Infrastructure.BaseShopManager.GetConfigValue(config, "AccessType", typeof(string), "writeall");        // write:{all, login}, show: {login, all}
                switch (_AccessType)
                {
                    case "writeall":
                        Access = true;
                        break;
                    case "writelogin":
                        // For writelogin, reads always pass, and writes pass only for logged-in
                        // users; an anonymous write therefore gives Access false.
                        Access = (write && !_Infrastructure.BaseShopManager.IsAnonymousUser ? true : !write);
                        break;
                    case "showlogin":
                        Access = (!_Infrastructure.BaseShopManager.IsAnonymousUser);
                        break;
                }

                if (Access)
                {
                    // Role 1 may answer only when AnswerAllowed is true and AnswerOnlyAdmin is
                    // false. Admin roles may answer when either flag is true. Any other role gets
                    // false for replies. For example, role 1 with both flags true is refused.
                    if (reply)  // reply
                    {
                        // pro obyc. uzivatela muze odpovedet jen kdyz povolene existujici diskuse -> forum.AnswerAllowed && !_Forum.AnswerOnlyAdmin
                        if (_Infrastructure.BusinessCore.UserSession.UserAccount.IDRole == 1)
                            bResult = forum.AnswerAllowed && !forum.AnswerOnlyAdmin;

                        if (isAdminRoleForum)
                            bResult = forum.AnswerOnlyAdmin || forum.AnswerAllowed;
                    }
                    else
                        bResult = true;
                }
                else
                {
                    customeregistrationneeded = true;
                }

            }

            return bResult;
        }

        private string _logFile;
        /// <summary>
        /// Resolves the log path once with Page.MapPath, so the first call needs a non-null Page.
        /// Each call then opens the file in append mode, writes one timestamped line and closes it.
        /// </summary>
        private void WriteLog(string text)
        {
            if (String.IsNullOrEmpty(_logFile))
                _logFile = this._Infrastructure.BaseShopManager.Page.MapPath("~/Discussion.log");

            using (StreamWriter sw = new StreamWriter(_logFile, true))
            {
                string msg = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + " - " + text;
                sw.WriteLine(msg);
            }
        }

        /// <summary>
        /// Records which post or product the admin detail view shows. The session setting is reused
        /// or created and placed in the page cache. When a positive item id resolves to a post,
        /// that post and its product are cached for the tags.
        /// </summary>
        public InShopModuleActionProcessorResult ShowAdminDiscItem(InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult mResult = new InShopModuleActionProcessorResult();

            int _iddiscitem = (int) parameters.GetValue("iddiscitem", typeof(int), 0);
            int _idproduct = (int) parameters.GetValue("idproduct", typeof(int), 0);

            DiscussionAdminSetting Setting = null;

            if (_Infrastructure.FrontEndSession[@"AdminDiscs"] != null)
                Setting = (DiscussionAdminSetting)_Infrastructure.FrontEndSession[@"AdminDiscs"];
            else
            {
                Setting = new DiscussionAdminSetting();
                _Infrastructure.FrontEndSession[@"AdminDiscs"] = Setting;
            }

            _Infrastructure.BaseShopManager.UpdatePageCache(CACHE_ADMINDISCITEMSETTING, Setting);

            // A positive iddiscitem takes precedence and clears the product id. Otherwise the item
            // id is cleared and idproduct, default 0, is kept.
            if (_iddiscitem > 0)
            {
                Setting.IDDiscItem = _iddiscitem;
                Setting.IDProduct = 0;
            }
            else
            {
                Setting.IDDiscItem = 0;
                Setting.IDProduct = _idproduct;
            }
            
            if (Setting.IDDiscItem > 0)
            {
                Discussions _disc = _DiscussionCore.GetDiscussions(Setting.IDDiscItem);
                if (_disc != null)
                {
                    // CACHE_DISCPRODUCT receives the post's Product value, which is what
                    // GetUrlForDiscProduct and DiscussionCollection read back.
                    _Infrastructure.BaseShopManager.UpdatePageCache(CACHE_DISCITEM, _disc);
                    _Infrastructure.BaseShopManager.UpdatePageCache(CACHE_DISCPRODUCT, _disc.Product);
                }
                else if (Setting.IDProduct > 0)
                {
                    _Infrastructure.BaseShopManager.UpdatePageCache(CACHE_DISCITEM, null);
                    _Infrastructure.BaseShopManager.UpdatePageCache(CACHE_DISCPRODUCT, _BusinessCore.GetSelectedProduct(Setting.IDProduct));
                }
            }

            return mResult;
        }


        public bool RegisterActionProcessor()
        {
            return true;
        }

        #endregion

        #region [Collection Properties]
        /// <summary>
        /// Reads one named property from the current post of the collection keyed by
        /// parentIdentity. It returns null when no such collection exists.
        /// </summary>
        public object GetDiscussionsProperty(string parentIdentity, InShopModuleParametersTable parameters)
        {
            object result = null;

            IInShopCollection myCol = _Infrastructure.BaseShopManager.GetCollectionByKey(parentIdentity); 

            if (myCol != null)
                result = ((Discussions)myCol.CurrentItem()).GetValue(Convert.ToString(parameters["Property"]));

            return result;
        }

        #endregion

        #region Asp questions
        /// <summary>
        /// Action that opens a discussion list. After a read check, AssignActionParams caches the
        /// requested post or product, and "path" selects between a static page showing that control
        /// and the "discussions" page.
        /// </summary>
        public InShopModuleActionProcessorResult GetDiscussions(InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult mResult = new InShopModuleActionProcessorResult();

            Forum _Forum = _DiscussionCore.GetForum("PRODUCTDISCUSSION");

            bool _IsFormRefused = false;
            if (!CheckForum(_Forum, false, false, "disc_settings", out _IsFormRefused))
            {
                // A refusal by AccessType sends the visitor to login_request, with the
                // "discussions" identifier as the follow-up action and no parameters.
                if (_IsFormRefused)
                {
                    // access denied
                    _Infrastructure.SetLastError(new EAccountHasNotRight());
                    mResult.Result = false;
                    mResult.PageIdentifier = "login_request";

                    InShopModuleParametersTable nextActionParameters = new InShopModuleParametersTable();
                    mResult.NextAction = new InShopNextAction(PAGE_IDENTIFICATOR_DISCSHOW, nextActionParameters);



                    return mResult;
                }
                else
                {
                    // access denied
                    _Infrastructure.SetLastError(new EAccountHasNotRight());
                    // Any other refusal only sets the error and Result false, without naming a
                    // page.
                    mResult.Result = false;

                    return mResult;
                }
            }
            else // show discussion
            {
                int _idparentitem = (int)parameters.GetValue("ParentID", typeof(int), 0);
                int _idproduct = (int)parameters.GetValue("ProductID", typeof(int), 0);

                bool? _forbidden = null;
                
                if (parameters.ContainsValue(@"forbidden"))
                {
                    _forbidden = (bool)parameters.GetValue("forbidden", typeof(bool), true);
                }

                // ParentID (a post) and ProductID (a product) decide what is cached under
                // CACHE_DISCITEM and CACHE_DISCPRODUCT for the list tags.
                AssignActionParams(_Forum, _idparentitem, _idproduct);

                string _path = (string)parameters.GetValue("path", typeof(string), string.Empty);
                if (!string.IsNullOrEmpty(_path))
                {
                    mResult.TemplatesPath = new Hashtable();
                    mResult.TemplatesPath[@"mainbar"] = _path;

                    mResult.PageIdentifier = @"staticpage";
                }
                else
                {
                    mResult.PageIdentifier = @"discussions";
                }

                mResult.Result = true;
                return mResult;
            }
        }

        /// <summary>
        /// Resolves what a discussion page shows. A post is used only when it belongs to the given
        /// forum; its product then becomes the shop's actual product. Otherwise the product is
        /// loaded by id. Both page-cache entries are written, and a null post means a product-level
        /// view.
        /// </summary>
        private void AssignActionParams(Forum forum, int tempIDDiscItem, int tempIDProduct)
        {
            Discussions tempDiscItem = null;
            SelectedProduct tempProduct = null;

            if (tempIDDiscItem > 0)
            {
                tempDiscItem = _DiscussionCore.GetDiscussions(tempIDDiscItem);
                if (tempDiscItem != null)
                {
                    // discDiscItem belongs to discDiscFrom?
                    if (tempDiscItem.IDForum != forum.IDForum)
                    {
                        // A post from another forum is dropped. For example, a ParentID from
                        // another forum falls back to the ProductID.
                        tempDiscItem = null;
                    }
                    else
                    {
                        tempProduct = _BusinessCore.GetSelectedProduct(tempDiscItem.Product);
                        _Infrastructure.BaseShopManager.ActualSelectedProduct = tempProduct;
                        _Infrastructure.BaseShopManager.ActualProductID = _Infrastructure.BaseShopManager.ActualSelectedProduct.PrimaryKey;
                        _Infrastructure.BaseShopManager.ActualDetailedProduct = tempProduct;
                    }

                }
            }

            if (tempDiscItem == null)
            {
                tempProduct = _BusinessCore.GetSelectedProduct(tempIDProduct);
                _Infrastructure.BaseShopManager.ActualSelectedProduct = tempProduct;
                _Infrastructure.BaseShopManager.ActualProductID = _Infrastructure.BaseShopManager.ActualSelectedProduct.PrimaryKey;
                _Infrastructure.BaseShopManager.ActualDetailedProduct = tempProduct;
            }

            // The values are added with Add rather than through the indexer.
            _Infrastructure.BaseShopManager.PageCache.Add(CACHE_DISCPRODUCT, tempProduct);
            _Infrastructure.BaseShopManager.PageCache.Add(CACHE_DISCITEM, tempDiscItem);
        }
        #endregion

        #region Admin Discussions

        /// <summary>
        /// Rebuilds the stored filters from the request. The allowed filter names are the where
        /// constraints of the SQL config AdminDiscsSimple. Earlier filters are always discarded
        /// first.
        /// </summary>
        private void SetFilters(InShopModuleParametersTable parameters, DiscussionAdminSetting settings)
        {
            Hashtable dynSqls = _Infrastructure.BusinessCore.Config.SqlQueryConfigs;
            DynSqlConfig discs = (DynSqlConfig)dynSqls[@"AdminDiscsSimple"];

            settings.Filter.Clear();
            ConstraintDef constraintDef;

            if (discs != null)
            {
                foreach (AvailableWhereConstraint whereConstraint in discs.AvalaibleWhereConstraints)
                {
                    constraintDef = _Infrastructure.BusinessCore.Config.GetConstraint(whereConstraint.Constraint);

                    if (parameters.IsDefined(whereConstraint.Constraint, string.Empty))
                    {
                        // Keys are stored lower-cased with the raw string value, the form that
                        // ApplyFilters and the filter_ tag property expect.
                        settings.Filter[whereConstraint.Constraint.ToLower()] = parameters.GetValue(whereConstraint.Constraint, typeof(string), string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one condition to the view's DynamicSql for each stored filter. The stored key is
        /// resolved back to its constraint definition, whose type selects the operator.
        /// </summary>
        private void ApplyFilters(AdminDiscussionsCollection discussions, DiscussionAdminSetting settings)
        {
            if (settings.Filter != null)
            {
                ConstraintDef constraintDef = null;
                WhereFilterValue filterValue;
                foreach (string key in settings.Filter.Keys)
                {
                    constraintDef = _BusinessCore.Config.GetConstraint(key);
                    filterValue = discussions.DynamicSql.FilterRoot.AddFilterValue(constraintDef);
                    switch (constraintDef.ConstraintType.ToLower())
                    {
                        // Text constraints match as a substring; for example, "abc" becomes LIKE
                        // '%abc%'.
                        case @"string":
                            filterValue.CompareOperator = EnumCompareOperator.LIKE;
                            filterValue.Value = string.Format("%{0}%", settings.Filter[key]);
                            break;
                        case @"int":
                        case @"int32":
                            filterValue.CompareOperator = EnumCompareOperator.ISEQUAL;
                            filterValue.Value = string.Format("%{0}%", settings.Filter[key]);
                            break;
                        // Bit constraints compare equal to true only for the checkbox value "on";
                        // every other value compares to false.
                        case @"bit":
                            filterValue.CompareOperator = EnumCompareOperator.ISEQUAL;
                            if (settings.Filter[key].ToString() == @"on") filterValue.Value = true;
                            else filterValue.Value = false;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Admin list action, for role 3 only. Other roles get Result true with the admin login
        /// control in the main frame layout. For role 3 it updates the session settings from the
        /// request and returns the AdminDiscussions control, whose GetAdminDiscussions tag runs the
        /// query while the page renders.
        /// </summary>
        private InShopModuleActionProcessorResult AdminDiscussions(InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult mResult;

            if (_Infrastructure.BusinessCore.UserSession.UserAccount.IDRole != 3)
            {
                mResult = new InShopModuleActionProcessorResult();
                mResult.Result = true;
                mResult.PageIdentifier = @"statistics";
                mResult.TemplatesPath = new Hashtable();
                mResult.TemplatesPath.Add("layout", "~/admin/pages/mainframe.ascx");
                mResult.TemplatesPath.Add("mainbar", "~/admin/pages/login.ascx");

                return mResult;
            }
            else
            {
                DiscussionAdminSetting Setting = null;

                if (_Infrastructure.FrontEndSession[@"AdminDiscs"] != null)
                    Setting = (DiscussionAdminSetting)_Infrastructure.FrontEndSession[@"AdminDiscs"];
                else
                {
                    Setting = new DiscussionAdminSetting();
                    _Infrastructure.FrontEndSession[@"AdminDiscs"] = Setting;
                }

                // The same session object goes into the page cache, so the changes below are
                // visible to the tags of this request.
                _Infrastructure.BaseShopManager.UpdatePageCache(CACHE_ADMINDISCITEMSETTING, Setting);

                // Requesting the current column again flips the direction. Requesting a new column
                // switches to it in ascending order. For example, with OrderBy "lastchanged"
                // descending, orderby=LastChanged makes it ascending, and orderby=Subject gives
                // "subject" ascending.
                if (parameters.ContainsKey("orderby"))
                {
                    if (parameters["orderby"].ToString().ToLower() == Setting.OrderBy.ToLower()) Setting.OrderByDesc = !Setting.OrderByDesc;
                    else
                    {
                        Setting.OrderBy = parameters["orderby"].ToString().ToLower();
                        Setting.OrderByDesc = false;
                    }
                }

                // Empty or unknown mode values are not defined in the enum and leave the stored
                // view unchanged. The same holds for enabledmode.
                string mode = (string)parameters.GetValue("mode", typeof(string), string.Empty);
                if (Enum.IsDefined(typeof(EnumAdminView), mode.ToUpper()))
                {
                    Setting.AdminView = (EnumAdminView)Enum.Parse(typeof(EnumAdminView), mode.ToUpper());
                }

                mode = (string)parameters.GetValue("enabledmode", typeof(string), string.Empty);
                if (Enum.IsDefined(typeof(EnumAdminEnabledMode), mode.ToUpper()))
                {
                    Setting.AdminEnabledMode = (EnumAdminEnabledMode)Enum.Parse(typeof(EnumAdminEnabledMode), mode.ToUpper());
                }



                Setting.PageSize = (int)parameters.GetValue(@"pagesize", typeof(int), 50);

                // filter=1 rebuilds the filters from the request. resetfilter=1 then clears them,
                // so a request sending both ends with no filters.
                int _filter = (int) parameters.GetValue("filter", typeof(int), 0);
                if (_filter == 1)
                    SetFilters(parameters, Setting);

                int _resetfilter = (int) parameters.GetValue("resetfilter", typeof(int), 0);
                if (_resetfilter == 1)
                    Setting.Filter.Clear();

                mResult = new InShopModuleActionProcessorResult();
                mResult.Result = true;
                mResult.PageIdentifier = @"statistics";
                mResult.TemplatesPath = new Hashtable();

                mResult.TemplatesPath.Add("layout", "~/admin/pages/mainframe.ascx");
                mResult.TemplatesPath.Add("mainbar", "~/admin/pages/AdminDiscussions.ascx");
                return mResult;
            }
        }

        /// <summary>
        /// Shows the admin post detail. It defaults the path to the admin item control and reuses
        /// GetDiscussions, so the access check and page-cache setup are the same as for the public
        /// list.
        /// </summary>
        public InShopModuleActionProcessorResult ShowAdmindiscItem(InShopModuleParametersTable parameters)
        {
            if (!parameters.ContainsKey("path"))
            {
                parameters["path"] = "~/admin/pages/admindiscitem.ascx";
            }

            return GetDiscussions(parameters);
        }
        #endregion


        #region Discussion Forms

        /// <summary>
        /// Defaults the path to the admin reply control and reuses ShowDiscForm for the access
        /// check and page-cache setup.
        /// </summary>
        public InShopModuleActionProcessorResult ShowReplyAdminForm(InShopModuleParametersTable parameters)
        {
            if (!parameters.ContainsKey("path"))
            {
                // default path for show admin form
                parameters["path"] = "~/admin/pages/adminreply.ascx";
            }

            return ShowDiscForm(parameters);
        }

        /// <summary>
        /// Opens the post form after a write check, treating the request as a reply when ParentID
        /// is positive. A login refusal returns login_request with a follow-up ShowDiscForm
        /// carrying both ids. Any other refusal returns the discussion list page with an error. On
        /// success, AssignActionParams caches the post or product for the form tags.
        /// </summary>
        public InShopModuleActionProcessorResult ShowDiscForm(InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult mResult = new InShopModuleActionProcessorResult();

            int _idproduct = (int)parameters.GetValue("ProductID", typeof(int), 0);
            int _idparentitem = (int)parameters.GetValue("ParentID", typeof(int), 0);

            Forum _DiscFrom = _DiscussionCore.GetForum("PRODUCTDISCUSSION");

            bool _IsFormRefused = false;
            if (!CheckForum(_DiscFrom, _idparentitem > 0, true, "disc_settings", out _IsFormRefused))
            {
                if (_IsFormRefused)
                {
                    // access denied
                    _Infrastructure.SetLastError(new EAccountHasNotRight());
                    mResult.Result = false;
                    mResult.PageIdentifier = "login_request";
                    InShopModuleParametersTable nextActionParameters = new InShopModuleParametersTable();
                    nextActionParameters.Add("ParentID", _idparentitem);
                    nextActionParameters.Add("ProductID", _idproduct);
                    mResult.NextAction = new InShopNextAction("ShowDiscForm", nextActionParameters);
                    return mResult;
                }
                else
                {
                    // access denied
                    _Infrastructure.SetLastError(new EAccountHasNotRight());
                    mResult.Result = false;
                    mResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCSHOW;
                    return mResult;
                }
            }
            else
            {

                AssignActionParams(_DiscFrom, _idparentitem, _idproduct);

                string _path = (string)parameters.GetValue("path", typeof(string), string.Empty);
                if (!string.IsNullOrEmpty(_path))
                {
                    mResult.PageIdentifier = @"staticpage";
                    mResult.TemplatesPath = new Hashtable();
                    mResult.TemplatesPath[@"mainbar"] = _path;
                }
                else
                {
                    mResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;
                }

                mResult.Result = true;
                return mResult;
            }
        }


        #endregion

        #region Discussion State

        /// <summary>
        /// Sets Forbidden to the inverse of ediscenabled, which defaults to true. Save errors are
        /// swallowed, and LastDiscussionTime is stamped only when the save succeeds. The result is
        /// success on the current page either way.
        /// </summary>
        public InShopModuleActionProcessorResult EnableItemInDiscussion(InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult mResult = new InShopModuleActionProcessorResult();

            bool _request = (bool)parameters.GetValue("ediscenabled", typeof(bool), true);
            int _idDiscItem = (int)parameters.GetValue("iddisc", typeof(int), -1);
            
            Discussions _DiscItem = _DiscussionCore.GetDiscussions(_idDiscItem);

            _DiscItem.Forbidden = !_request;

            try
            {
                _DiscItem.Save();
                if (_Infrastructure.BaseShopManager.Page != null)
                    _Infrastructure.BaseShopManager.Page.Application["LastDiscussionTime"] = DateTime.Now;
            }
            catch (Exception)
            {
            }

            mResult.PageIdentifier = _Infrastructure.BaseShopManager.ActualPageIdentifier;
            mResult.Result = true;

            return mResult;
        }

        /// <summary>
        /// Moderation of one post, limited to roles 2 and 3; other roles get the admin login
        /// control. The "parentid" parameter holds the post's id. Save errors are swallowed, but
        /// the discussion collection cache is cleared in every case, and the admin is redirected to
        /// the post's detail view.
        /// </summary>
        public InShopModuleActionProcessorResult ChangeStateItemInDiscussion(InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult mResult = new InShopModuleActionProcessorResult();

            bool _request = (bool)parameters.GetValue("enabled", typeof(bool), true);
            int _iddisc = (int)parameters.GetValue("parentid", typeof(int), -1);

            if( _Infrastructure.BusinessCore.UserSession.UserAccount.IDRole != 2 &&_Infrastructure.BusinessCore.UserSession.UserAccount.IDRole != 3)
            {
                mResult.Result = false;
                mResult.PageIdentifier = "staticpage";
                mResult.TemplatesPath = new Hashtable();
                mResult.TemplatesPath[TemplatePosition.MAINBAR.ToString().ToLower()] = "~/admin/pages/login.ascx";

                InShopModuleParametersTable nextActionParameters = new InShopModuleParametersTable();
                nextActionParameters.Add("ParentID", _iddisc);
                mResult.NextAction = new InShopNextAction("ShowDiscForm", nextActionParameters);
                return mResult;
            }
            else
            {

                Discussions _DiscItem = _DiscussionCore.GetDiscussions(_iddisc);

                // Forbidden is the inverse of "enabled", which ProcessAction sets for
                // enablediscitem and disablediscitem.
                _DiscItem.Forbidden = !_request;

                try
                {
                    _DiscItem.Save();
                    if (_Infrastructure.BaseShopManager.Page != null)
                        _Infrastructure.BaseShopManager.Page.Application["LastDiscussionTime"] = DateTime.Now;
                }
                catch (Exception)
                {
                }

                // reset discussionscollection cache
                string _dataidentity = string.Format("$$__{0}__", "DiscussionsCollection".ToLower());
                // "DiscussionsCollection" is lower-cased into the identity
                // "$$__discussionscollection__", and every cached object of that type is removed
                // so the lists reload.
                _Infrastructure.CacheManager.RemoveAllByObjectType(_dataidentity);

                mResult.Redirected = true;
                mResult.RedirectUrl = string.Format(@"shop.aspx?action=webadmin&subaction=showadmindiscitem&parentid={0}", _iddisc);

                mResult.Result = true;
                }
            return mResult;
        }

        /// <summary>
        /// Bulk moderation from the admin list, limited to roles 2 and 3. For each posted
        /// OldEnabled_&lt;id&gt; key, the post is saved only when that value differs from
        /// SetEnabled_&lt;id&gt;. Afterwards LastDiscussionTime is stamped, the collection cache is
        /// cleared and the admin is redirected to the list.
        /// </summary>
        public InShopModuleActionProcessorResult ChangeStateItemsInDiscussion(InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult mResult = new InShopModuleActionProcessorResult();

            int _iddisc = (int)parameters.GetValue("parentid", typeof(int), -1);

            if( _Infrastructure.BusinessCore.UserSession.UserAccount.IDRole != 2 &&_Infrastructure.BusinessCore.UserSession.UserAccount.IDRole != 3)
            {
                mResult.Result = false;
                mResult.PageIdentifier = "staticpage";
                mResult.TemplatesPath = new Hashtable();
                mResult.TemplatesPath[TemplatePosition.MAINBAR.ToString().ToLower()] = "~/admin/pages/login.ascx";

                InShopModuleParametersTable nextActionParameters = new InShopModuleParametersTable();
                nextActionParameters.Add("ParentID", _iddisc);
                mResult.NextAction = new InShopNextAction("ShowDiscForm", nextActionParameters);
                return mResult;
            }
            else
            {
                foreach (string key in parameters.Keys)
                {
                    if (key.StartsWith("OldEnabled_"))
                    {
                        bool disabled = (bool)parameters.GetValue(key, typeof(bool), false);
                        // The id is the key suffix; for example, "OldEnabled_12" gives 12. A
                        // non-numeric suffix skips the key.
                        string id = key.Substring("OldEnabled_".Length);
                        int idDisc = 0;

                        if (int.TryParse(id, out idDisc))
                        {
                            // A checkbox posts "on" when ticked and nothing when not, so a missing
                            // SetEnabled_<id> counts as false. For example, OldEnabled_12=false
                            // with SetEnabled_12=on differ, and post 12 is saved with Forbidden
                            // false.
                            bool setEnabled = (bool)parameters.GetValue("SetEnabled_" + id, typeof(bool), false) || (string)parameters.GetValue("SetEnabled_" + id, typeof(string), string.Empty) == "on";
                            if (disabled != setEnabled)
                            {
                                Discussions _DiscItem = _DiscussionCore.GetDiscussions(idDisc);

                                if (_DiscItem != null)
                                {
                                    // Posts that no longer exist are skipped, and save errors are
                                    // swallowed, so one failing post does not stop the rest.
                                    _DiscItem.Forbidden = !setEnabled;

                                    try
                                    {
                                        _DiscItem.Save();
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }
                    }
                }

                // Unlike the single-post action, this stamps LastDiscussionTime whether or not the
                // saves succeeded.
                if (_Infrastructure.BaseShopManager.Page != null)
                    _Infrastructure.BaseShopManager.Page.Application["LastDiscussionTime"] = DateTime.Now;

                // reset discussionscollection cache
                string _dataidentity = string.Format("$$__{0}__", "DiscussionsCollection".ToLower());
                _Infrastructure.CacheManager.RemoveAllByObjectType(_dataidentity);

                mResult.Redirected = true;
                mResult.RedirectUrl = string.Format(@"shop.aspx?action=webadmin&subaction=admindiscussions", _iddisc);

                mResult.Result = true;
            }
            return mResult;
        }


        #endregion

        #region Discussion Root and Lookup

        public InShopModuleActionProcessorResult RemoveDiscussionRoot(InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult mResult = new InShopModuleActionProcessorResult();

            mResult.PageIdentifier = _Infrastructure.BaseShopManager.ActualPageIdentifier;
            mResult.Result = true;

            return mResult;
        }



        #endregion

        #region Ballot management

        /// <summary>
        /// Hlasovani v ankete
        /// </summary>
        /// <exception cref="EBallotMultiple">
        /// Opakovane hlasovani ze stejneho zdroje pred uplynutim periody
        /// </exception>
        public InShopModuleActionProcessorResult AddBallot(InShopModuleParametersTable parameters)
        {
            // Adds one vote to the ballot of the current product item or the actual selected
            // product. Mark 1 to 10 increments the matching counter. Every call, whatever the
            // mark, adds one voice and adds the mark to Suma. When the ballot definition enables
            // source checks, a repeat vote from the same client within the period throws
            // EBallotMultiple before anything is saved.
            InShopModuleActionProcessorResult mResult = new InShopModuleActionProcessorResult();

            Product _Product = (_Infrastructure.BaseShopManager.CurrentProductItem != null ? _Infrastructure.BaseShopManager.CurrentProductItem.Product : _Infrastructure.BaseShopManager.ActualSelectedProduct.Product);

            Ballot _Ballot = _DiscussionCore.GetBallotByISObject(_Product.ISObject);

            // kdyz hodnota hlasu neexistuje -> vytvor hlasovani
            if (_Ballot.Voices == 0)
            {
                // A ballot with zero voices is replaced by a new zeroed ballot bound to the
                // product and to ballot definition 1.
                _Ballot = new Ballot(_BusinessCore);
                
                _Ballot.ISObject = _Product.ISObject;
                _Ballot.IDISObjectType = _Product.ISObject.IDISObjectType;
                _Ballot.Mark5 = _Ballot.Mark4 = _Ballot.Mark3 = _Ballot.Mark2 = _Ballot.Mark1 = 0;
                _Ballot.Mark10 = _Ballot.Mark9 = _Ballot.Mark8 = _Ballot.Mark7 = _Ballot.Mark6 = 0;
                _Ballot.Voices = _Ballot.Suma = 0;
                BallotDef _BallotDef = _DiscussionCore.GetBallotDef(1);
                _Ballot.BallotDef = _BallotDef;
            }

            // A mark outside 1 to 10, including the default 0, increments no counter but is still
            // counted in Voices and added to Suma.
            int _mark = (int)parameters.GetValue("Mark", typeof(int), 0);
            switch (_mark)
            {
                case 1: _Ballot.Mark1++; break;
                case 2: _Ballot.Mark2++; break;
                case 3: _Ballot.Mark3++; break;
                case 4: _Ballot.Mark4++; break;
                case 5: _Ballot.Mark5++; break;
                case 6: _Ballot.Mark6++; break;
                case 7: _Ballot.Mark7++; break;
                case 8: _Ballot.Mark8++; break;
                case 9: _Ballot.Mark9++; break;
                case 10: _Ballot.Mark10++; break;
            }
            _Ballot.Voices++;
            _Ballot.Suma += _mark;

            // The definition is reloaded through the ballot's own IDBallotDefinition, which
            // decides whether source checks apply and how long the period is.
            BallotDef _BallotDefLocal = _DiscussionCore.GetBallotDef(_Ballot.IDBallotDefinition);

            if (_BallotDefLocal.AllowCheckSource)
            {
                bool doUpdate = false;
                bool doInsert = false;

                // The client is identified by IP address, browser, browser version and platform,
                // all taken from HttpContext.Current.
                string platform = HttpContext.Current.Request.Browser.Platform;
                string hostAddress = HttpContext.Current.Request.UserHostAddress;
                string browser = HttpContext.Current.Request.Browser.Browser;
                string version = HttpContext.Current.Request.Browser.Version;

                DateTime lastTime = _DiscussionCore.GetBallotSessions(_Ballot.IDBallot, hostAddress, browser, version, platform);

                // DateTime.MinValue means no earlier vote from this client: the ballot is saved
                // and a new session row is created.
                if (lastTime == DateTime.MinValue)
                {
                    doUpdate = true;
                    doInsert = true;
                }
                else
                {
                    // For example, with BallotPeriodMinutes 60, a client that last voted 61
                    // minutes ago is accepted and its session time updated, while one that voted
                    // 45 minutes ago gets EBallotMultiple.
                    TimeSpan period = DateTime.Now - lastTime;
                    if (period.TotalMinutes >= _BallotDefLocal.BallotPeriodMinutes)
                    {
                        doUpdate = true;
                        doInsert = false;
                    }
                    else
                    {
                        throw new EBallotMultiple();
                    }
                }

                // The ballot is saved before the session row is written, so a failing save leaves
                // the client's last vote time unchanged.
                if (doUpdate)
                {
                    _Ballot.Save();
                    if (doInsert)
                        _DiscussionCore.CreateBallotSessions(_Ballot.IDBallot, hostAddress, browser, version, platform, DateTime.Now);
                    else
                        _DiscussionCore.UpdateBallotSessions(_Ballot.IDBallot, hostAddress, browser, version, platform, DateTime.Now);
                }
            }
            else
                _Ballot.Save();

            mResult.PageIdentifier = _Infrastructure.BaseShopManager.ActualPageIdentifier;
            mResult.Result = true;

            // Stamps the application value LastBallotTime after the vote has been counted.
            if(_Infrastructure.BaseShopManager.Page != null)
                _Infrastructure.BaseShopManager.Page.Application["LastBallotTime"] = DateTime.Now;

            return mResult;
        }

        #endregion

    }
}
