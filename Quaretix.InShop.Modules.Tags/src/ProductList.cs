/*
 * Renders a paged product list tag. CreateChildControls first runs ReadConfig, which merges tag
 * attributes with a named configuration section to settle ordering, descending flags and page
 * size; the section falls back to the shop manager's current display type. DoProcessCollectionTag
 * picks the page index and size, asks the shop manager to build the collection, and adopts the
 * returned collection, page count and page size. Unless FormDisabled is set, items sit inside an
 * add-to-cart post form. Cached results are invalidated by comparing application-wide and
 * per-product timestamps with the cache creation time.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.General;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:ProductList runat=server></{0}:ProductList>")]
    public class ProductList : InShopBaseCollectionTagProvider
    {
        /// <summary>
        /// Holds the ordering after the Ordering setter has parsed it. ReadConfig fills it from
        /// configuration only while it is still empty, and may prepend the pre-ordering to it.
        /// </summary>
        [System.ComponentModel.Bindable(true)]
        private string _Ordering = String.Empty;
        /// <summary>
        /// Descending flags as text, kept in step with _Ordering. Once a pre-ordering is prepended
        /// this becomes a semicolon list such as "true;false".
        /// </summary>
        private string _Descending = String.Empty;
        /// <summary>
        /// Name of the configuration section that GetConfigValue reads. When it is empty,
        /// ReadConfig substitutes the shop manager's ActualProductListDisplayType.
        /// </summary>
        private string _Config = String.Empty;
        /// <summary>
        /// Kept as text. ReadConfig treats a non-numeric, zero or negative value as not set.
        /// </summary>
        private string _ItemsCountOnPage = String.Empty;
        /// <summary>
        /// Re-read from configuration on every ReadConfig, with "none" as the default.
        /// </summary>
        private string _PreOrdering = String.Empty;
        private string _LevelID;
        private string _PageIndex;
        private bool _FormDisabled;
        private string _Restrictions;

        /// <summary>
        /// Each product is rendered with the GetProduct item tag.
        /// </summary>
        public override string CollectionItem
        {
            get { return "GetProduct"; }
        }

        public override string CollectionAction
        {
            get { return "DoChangeLevel"; }
        }

        public string Ordering
        {
            get
            {
                return _Ordering;
            }
            set
            {
                _Ordering = value;
                // The assigned value is run through the shop parser as text at once, so the getter
                // returns the parsed result, not the raw markup value.
                _Ordering = (string)SM.GetParser(SM.Infrastructure).Parse(_Ordering, ParseType.TEXT);
            }
        }

        public string ShowHidden { get; set; }
        public string ShowAGHidden { get; set; }
        [System.ComponentModel.Bindable(true)]
        public string Descending
        {
            get
            {
                return _Descending;
            }
            set
            {
                _Descending = value;
            }
        }

        /// <summary>
        /// Set from markup to choose a configuration section. ReadConfig may overwrite an empty
        /// value.
        /// </summary>
        public string Config
        {
            get
            {
                return _Config;
            }
            set
            {
                _Config = value;
            }

        }

        /// <summary>
        /// A positive number here takes precedence over every other page size source in ReadConfig.
        /// </summary>
        [System.ComponentModel.Bindable(true)]
        public string ItemsCountOnPage
        {
            get
            {
                return _ItemsCountOnPage;
            }
            set
            {
                _ItemsCountOnPage = value;
            }
        }

        /// <summary>
        /// Only stored in this class. The ParsingType attribute marks it for text parsing.
        /// </summary>
        [System.ComponentModel.Category("Data")]
        [ParsingType(ParseType.TEXT)]
        [System.ComponentModel.Bindable(true)]
        public string Level
        {
            get
            {
                return _LevelID;
            }
            set
            {
                _LevelID = value;
            }
        }

        /// <summary>
        /// When it parses as an integer, DoProcessCollectionTag uses it instead of the shop
        /// manager's ProductListPageIndex.
        /// </summary>
        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.Bindable(true)]
        public string PageIndex
        {
            get
            {
                return _PageIndex;
            }
            set
            {
                _PageIndex = value;
            }
        }

        /// <summary>
        /// GetTopControl
        /// </summary>
        /// <returns></returns>
        protected override ControlCollection GetTopControl()
        {
            // When the form is enabled, it is added to this control and its child collection is
            // returned, so items render inside a post form aimed at the shop script with a hidden
            // action of addtocart. When the form is disabled, items go straight into this
            // control's Controls.
            if (!FormDisabled)
            {
                
                Form form = new Form();
                form.Action = "~/scripts/shop.aspx";
                form.ID = "addtocart";
                form.Method = MethodEnum.post;
                Hidden control = new Hidden();
                control.Name = "action";
                control.Value = "addtocart";
                form.Controls.Add(control);
                // A one-pixel image input gives the form a submit element.
                form.Controls.Add(new LiteralControl("<input type=\"image\" class=\"pixel-image\" src=\"layout/img/1px.gif\" alt=\"\" />"));
                this.Controls.Add(form);

                return form.Controls;
            }
            
            
            return Controls;
        }


        /// <summary>
        /// PagerAction
        /// </summary>
        /// <returns></returns>
        public override string PagerAction
        {
            // Always empty, whatever the base class would supply.
            get
            {
                return String.Empty;
            }
        }
        /// <summary>
        /// Defaults to false, so the add-to-cart form is built unless markup turns it off.
        /// </summary>
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Category("Data")]
        public bool FormDisabled
        {
            get { return _FormDisabled; }
            set { _FormDisabled = value; }
        }

        /// <summary>
        /// Only stored in this class.
        /// </summary>
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Category("Data")]
        [ParsingType(ParseType.TEXT)]
        public string Restrictions
        {
            get { return _Restrictions; }
            set { _Restrictions = value; }
        }

        /// <summary>
        /// Text switch read by getTagCachingMode; null when not set in markup.
        /// </summary>
        public string CachingEnabled { get; set; }

        protected override EnumTagCachingMode getTagCachingMode()
        {
            // Mapping: null gives disabled, "1" or "true" in any letter case gives enabled, "auto"
            // in any case gives auto, and anything else, including an empty string, gives
            // disabled. Example: "TRUE" lowercases to "true" and enables caching. "1" is compared
            // exactly.
            if (CachingEnabled == null)
                return EnumTagCachingMode.disabled;
            else if (CachingEnabled == "1" || CachingEnabled.ToLower() == "true")
                return EnumTagCachingMode.enabled;
            else if (CachingEnabled.ToLower() == "auto")
                return EnumTagCachingMode.auto;
            // take default one
            return EnumTagCachingMode.disabled;
        }

        /// <summary>
        /// SetCurrentItem
        /// </summary>
        /// <param name="DataSource"></param>
        protected override void SetCurrentItem(IInShopCollection DataSource)
        {
            (Page as IInShopBasePage).ShopManager.CurrentProductItem = (SelectedProduct)DataSource.CurrentItem();
        }
        /// <summary>
        /// ResetCurrentItem
        /// </summary>
        protected override void ResetCurrentItem()
        {
            (Page as IInShopBasePage).ShopManager.CurrentProductItem = null;
        }

        /// <summary>
        /// Reads Property from the section named by _Config, so it depends on ReadConfig having
        /// settled Config first.
        /// </summary>
        private object GetConfigValue(string Property, Type Type, object DefaultValue)
        {
            return SM.GetConfigValue(_Config, Property, Type, DefaultValue);
        }

        private void ReadConfig()
        {
            // If the tag did not set the show-form-before-header flag, it is forced to false.
            if (!_ShowFormBeforeHeaderIsSett)
                _ShowFormBeforeHeader = false;
            // if child does not include ProductListCondition it must read all settings
            if (Config == String.Empty)
                Config = (Page as IInShopBasePage).ShopManager.ActualProductListDisplayType;
            
            // Config is still empty if the shop manager reports no display type; then nothing
            // below runs and the page size is left unchanged.
            if (Config != String.Empty)
            {
                // orderingLoaded marks ordering taken from configuration rather than markup. Only
                // in that case is the pre-ordering prepended below.
                bool orderingLoaded = false;
                bool descendingLoaded = false;

                // An "inherited" value in any letter case redirects to the PreOrdering key of the
                // Basic1 section, again defaulting to "none".
                _PreOrdering = (string)GetConfigValue("PreOrdering", typeof(string), "none");
                if (_PreOrdering.ToLower() == "inherited")
                {
                    _PreOrdering = (string)SM.GetConfigValue(EnumSM.ConfigSections.Basic1.ToString(), EnumSM.Basic1.PreOrdering.ToString(), typeof(string), "none");
                }

                // Ordering given in markup wins. Configuration ordering is loaded only when none
                // was given.
                if (_Ordering == String.Empty)
                {
                    _Ordering = (string)GetConfigValue("Ordering", typeof(string), String.Empty);
                    orderingLoaded = true;
                }
                // "inherited" in any case, whether from markup or configuration, takes both
                // ordering and descending from the Basic1 section and overwrites any Descending
                // from markup. The descending default there is "false".
                if (_Ordering.ToLower() == "inherited")
                {
                    _Ordering = (string)SM.GetConfigValue(EnumSM.ConfigSections.Basic1.ToString(), EnumSM.Basic1.ImplicitOrdering.ToString());
                    orderingLoaded = true;
                    _Descending = (string)SM.GetConfigValue(EnumSM.ConfigSections.Basic1.ToString(), EnumSM.Basic1.IsDescOrdering.ToString(), typeof(string), "false");
                    descendingLoaded = true;
                }
                if (_Descending == String.Empty)
                {
                    // Read from the section's Desceding key, defaulting to an empty string.
                    _Descending = (string)GetConfigValue("Desceding", typeof(string), String.Empty);
                    descendingLoaded = true;
                }

                // Example: PreOrdering "stock", configured Ordering "price" and Descending "false"
                // give Ordering "stock;price" and Descending "true;false". The pre-ordering field
                // always sorts descending, and both lists stay matched by position.
                if (orderingLoaded)
                {
                    if (_PreOrdering != string.Empty && _PreOrdering.ToLower() != "none")
                    {
                        _Ordering = _PreOrdering + ";" + _Ordering;
                        _Descending = "true" + ";" + _Descending;
                        descendingLoaded = true;
                    }
                }

                // Page size precedence: a positive numeric ItemsCountOnPage, then a positive shop
                // manager CountItemsOnPage, then the section's PageSize, which defaults to 0.
                // Example: "abc" fails TryParse and leaves 0, so the fallback chain is used.
                int PageSize = 0;
                if (!String.IsNullOrEmpty(_ItemsCountOnPage))
                {
                    int.TryParse(_ItemsCountOnPage, out PageSize);
                }
                if (PageSize > 0)
                    base.PageSize = PageSize;
                else
                {
                    if (SM.CountItemsOnPage > 0)
                        base.PageSize = SM.CountItemsOnPage;
                    else
                        base.PageSize = (int)GetConfigValue("PageSize", typeof(int), 0);
                }
            }
        }

        protected override void DoProcessCollectionTag()
        {
            // The interface is looked up by its full name. Every later cast of Page to
            // IInShopBasePage in this class relies on this check passing.
            if (Page.GetType().GetInterface("Quaretix.InShop.ShopManager.IInShopBasePage") == null)
                throw new Exception("Control must be placed on IInShopBasePage control!");

            int tmp;
            // A numeric PageIndex attribute wins. Otherwise the product list page index held by
            // the shop manager is used.
            if (!string.IsNullOrEmpty(this.PageIndex) && int.TryParse(this.PageIndex, out tmp))
            {
                base.PageIdx = tmp;
            }
            else
            {

                base.PageIdx = (Page as IInShopBasePage).ShopManager.ProductListPageIndex;
            }

            // Without a config ReadConfig chooses no size, so the shop manager count is used;
            // only Size and the collection result change it afterwards.
            if (Config == String.Empty)
                base.PageSize = SM.CountItemsOnPage;

            // A numeric Size from the base tag overrides any page size chosen so far.
            if (base.Size != String.Empty && int.TryParse(base.Size, out tmp))
                this.PageSize = tmp;

            InshopCollectionItem ShowProduct = null;
            
            // The shop manager builds the collection from this tag's type name, its item tag and
            // its tag parameters. It returns an identity value, and through ShowProduct the
            // collection together with its paging.
            identity = (Page as IInShopBasePage).ShopManager.ProcessCollectionTag(GetType().Name, 
                CollectionItem, String.Empty, 
                (Page as IInShopBasePage).ShopManager.GetTagParams(this), out ShowProduct);
            // When no item comes back, DataSource, PageCount and PageSize keep their previous
            // values.
            if (ShowProduct != null)
            {
                DataSource  = ShowProduct.Collection;
                PageCount   = ShowProduct.PageCount;
                // The page size the collection actually used replaces the one computed above.
                base.PageSize    = ShowProduct.PageSize;

                if (ShowProduct.Collection is BasicCollection)
                {
                    BasicCollection bs = ShowProduct.Collection as BasicCollection;
                    // Only collections whose item type is SelectedProduct are switched to
                    // ObjectAttributes caching; other BasicCollections keep their caching type.
                    if (bs.SubItemType == typeof(SelectedProduct))
                    {
                        bs.CachingType = BasicCollection.EnumCollectionCachingType.ObjectAttributes;
                    }
                }
            }
        }//DoProcessCollectionTag


        /// <summary>
        /// ReadConfig runs before the base call, so ordering, descending and page size are set
        /// before base.CreateChildControls runs.
        /// </summary>
        protected override void CreateChildControls()
        {
            ReadConfig();
            base.CreateChildControls();
        }

        /// <summary>
        /// Looks up if actual cached data are still relevant
        /// if rerun is returned true and updateCache true, collection will be cached
        /// agein and no call of producing method will be done
        /// </summary>
        /// <returns></returns>
        protected override bool getIsRefreshRequired(CachedCollectionTag cachedData, out bool updateCache)
        {
            // The base check runs first and can already demand a refresh. Its updateCache value
            // stands unless a later check sets it to true.
            if (base.getIsRefreshRequired(cachedData, out updateCache)) return true;

            // The three checks below follow one pattern. An application value is converted to a
            // time, with the cache creation time as the default. If that time is newer than the
            // cache, the database is asked for the newest matching time among the cached product
            // IDs. A newer product time forces a refresh; otherwise updateCache is set so the
            // cache is rewritten without rerunning the collection.
            if (base.SM != null && base.SM.Page != null)
            {
                // Without a cached ID list none of the checks run, and the cached data count as
                // current.
                if (cachedData.IDList != null)
                {
                    #region - discusion & discusion writes -
                    DateTime LastDiscussionTime = StaticFunctions.ConvertToDateTime(base.SM.Page.Application["LastDiscussionTime"],
                        cachedData.CreationTime);

                    // Example: cache created 10:00, LastDiscussionTime 10:05, newest discussion
                    // write for the cached products 10:03. The change concerned other products, so
                    // updateCache becomes true and checking continues.
                    if (LastDiscussionTime > cachedData.CreationTime)
                    {
                        DateTime lastWrite = getLastDiscussionWriteForProducts(cachedData.IDList);
                        // change - return true, need to re-run collection writes
                        if (lastWrite > cachedData.CreationTime)
                            return true;

                        // no change - but last write exists, no need to look more
                        updateCache = true;
                    }
                    #endregion


                    #region - updated   -
                    // Same test for store state updates, using each product's last change date.
                    DateTime lastDateChange = StaticFunctions.ConvertToDateTime(base.SM.Page.Application["StoreStateUpdateTime"],
                        cachedData.CreationTime);
                    if (lastDateChange > cachedData.CreationTime)
                    {
                        DateTime updated = getLastDateChangeForProducts(cachedData.IDList);
                        // change - return true, need to re-run collection writes
                        if (updated > cachedData.CreationTime)
                            return true;

                        // no change - but last write exists, no need to look more
                        updateCache = true;
                    }
                    #endregion

                    #region - anketa    -
                    // Same test for ballots, using the newest ballot time of the cached products.
                    DateTime LastBallotTime = StaticFunctions.ConvertToDateTime(base.SM.Page.Application["LastBallotTime"],
                        cachedData.CreationTime);
                    if (LastBallotTime > cachedData.CreationTime)
                    {
                        DateTime lastWrite = getLastBallotTimeForProducts(cachedData.IDList);
                        // change - return true, need to re-run collection writes
                        if (lastWrite > cachedData.CreationTime)
                            return true;

                        // no change - but last write exists, no need to look more
                        updateCache = true;
                    }
                    #endregion
                }
            }

            // No source showed a change affecting the cached products, so no refresh is needed.
            return false;
        }

        /// <summary>
        /// Runs the configured query LastDiscussionTimeForProductsIN with the cached IDs as its IN
        /// list. Returns the first column of the first row, or DateTime.MinValue when there is no
        /// row or the value is NULL; that value is never later than a cache creation time.
        /// </summary>
        private DateTime getLastDiscussionWriteForProducts(List<int> idList)
        {
            DateTime result = DateTime.MinValue;

            Quaretix.InShop.BusinessLayer.BusinessConfig.SqlReadQueryConfig Query = base.SM.BusinessCore.Config.GetSqlQuery("LastDiscussionTimeForProductsIN");

            SqlProcedure SProcedure = new SqlProcedure(new FilterRoot(),
                                           new OrderingSet(),
                                           Query,
                                           new Quaretix.InShop.BusinessLayer.BusinessConfig.MappedTableList(),
                                           base.SM.BusinessCore.UserSession.IDAccount);

            SProcedure.SelectedFields = new Quaretix.InShop.BusinessLayer.DynSql.SelectedFields();

            // The product IDs become the IN operator list of the generated SQL.
            SProcedure.InOperatorList = idList.ToArray();

            CommandType outCommandType;
            System.Data.SqlClient.SqlParameter[] outCommandParameters;
            EnumProcedureType type;

            // ToSql produces the command text and command type that are passed to ExecuteReader.
            string SqlCommand = SProcedure.ToSql(EnumProcedureType.ALL, out outCommandType, out outCommandParameters, out type, 0);
            // The using block disposes the reader after its single read.
            using (SqlDataReader RR = base.SM.DBEngine.ExecuteReader(outCommandType, SqlCommand))
            {
                if (RR.Read())
                {
                    if (!RR.IsDBNull(0))
                        result = RR.GetDateTime(0);
                }
            }

            return result;
        }

        /// <summary>
        /// Works like getLastDiscussionWriteForProducts but runs the LastBallotTimeForProductsIN
        /// query; it likewise returns DateTime.MinValue for no row or NULL.
        /// </summary>
        private DateTime getLastBallotTimeForProducts(List<int> idList)
        {
            DateTime result = DateTime.MinValue;

            Quaretix.InShop.BusinessLayer.BusinessConfig.SqlReadQueryConfig Query = base.SM.BusinessCore.Config.GetSqlQuery("LastBallotTimeForProductsIN");

            SqlProcedure SProcedure = new SqlProcedure(new FilterRoot(),
                                           new OrderingSet(),
                                           Query,
                                           new Quaretix.InShop.BusinessLayer.BusinessConfig.MappedTableList(),
                                           base.SM.BusinessCore.UserSession.IDAccount);

            SProcedure.SelectedFields = new Quaretix.InShop.BusinessLayer.DynSql.SelectedFields();

            SProcedure.InOperatorList = idList.ToArray();

            CommandType outCommandType;
            System.Data.SqlClient.SqlParameter[] outCommandParameters;
            EnumProcedureType type;

            string SqlCommand = SProcedure.ToSql(EnumProcedureType.ALL, out outCommandType, out outCommandParameters, out type, 0);
            using (SqlDataReader RR = base.SM.DBEngine.ExecuteReader(outCommandType, SqlCommand))
            {
                if (RR.Read())
                {
                    if (!RR.IsDBNull(0))
                        result = RR.GetDateTime(0);
                }
            }

            return result;
        }

        /// <summary>
        /// Works like getLastDiscussionWriteForProducts but runs the LastDateChangeForProductsIN
        /// query, feeding the store-state check.
        /// </summary>
        private DateTime getLastDateChangeForProducts(List<int> idList)
        {
            DateTime result = DateTime.MinValue;

            Quaretix.InShop.BusinessLayer.BusinessConfig.SqlReadQueryConfig Query = base.SM.BusinessCore.Config.GetSqlQuery("LastDateChangeForProductsIN");

            SqlProcedure SProcedure = new SqlProcedure(new FilterRoot(),
                                           new OrderingSet(),
                                           Query,
                                           new Quaretix.InShop.BusinessLayer.BusinessConfig.MappedTableList(),
                                           base.SM.BusinessCore.UserSession.IDAccount);

            SProcedure.SelectedFields = new Quaretix.InShop.BusinessLayer.DynSql.SelectedFields();

            SProcedure.InOperatorList = idList.ToArray();

            CommandType outCommandType;
            System.Data.SqlClient.SqlParameter[] outCommandParameters;
            EnumProcedureType type;

            string SqlCommand = SProcedure.ToSql(EnumProcedureType.ALL, out outCommandType, out outCommandParameters, out type, 0);
            using (SqlDataReader RR = base.SM.DBEngine.ExecuteReader(outCommandType, SqlCommand))
            {
                if (RR.Read())
                {
                    if (!RR.IsDBNull(0))
                        result = RR.GetDateTime(0);
                }
            }

            return result;
        }
    }
}
