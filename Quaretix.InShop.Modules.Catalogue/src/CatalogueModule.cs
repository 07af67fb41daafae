/*
 * Serves the shop's catalogue. Template tags read levels and products, build links and do small
 * text jobs, and three actions change the shop manager's state and then name the page to show.
 * Every call goes through the infrastructure object that Initialize stores, so Initialize must run
 * before any tag or action. A tag nested in a collection tag gets that collection's key and reads
 * its current item first. It then falls back to explicit parameters, and last to the shop
 * manager's actual level or detailed product. The actions set the level, list page, search filters
 * or detailed product that these tags read on the next page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Modules.StatLog;

namespace Quaretix.InShop.Modules.Catalogue
{
    /// <summary>
    /// Modul katalogu: answers the catalogue tags of the tag library (level lists, the product list of a
    /// level, level and product properties, their links), the text tags and the actions DoChangeLevel,
    /// DoSearch and DoViewProductDetail, whose pages are productlist_catalogue (productlist_pricelist) and
    /// productdetailsimple.
    /// </summary>
    public class CatalogueModule : IInShopModule, IInShopModuleTagProcessor, IInShopModuleActionProcessor
    {
        /// <summary>
        /// Only a prefix: ShowProductList appends the lower-cased display type, so a display type
        /// of "Catalogue" gives "productlist_catalogue", one of the identifiers listed in
        /// GetSupportedPageIdentifiers.
        /// </summary>
        private const string PAGE_IDENTIFIER_PRODUCTLIST = "productlist_";
        private const string PAGE_IDENTIFIER_PRODUCTDETAIL = "productdetailsimple";
        private const string SHOP_SCRIPT = "~/scripts/shop.aspx";
        // the product list's constraints a search (DoSearch) looks in, each its parameter
        private static readonly string[] SEARCH_CONSTRAINTS = { "ProductName", "ProductCatalogueNumber" };

        /// <summary>
        /// Null until Initialize runs; every tag, collection and action method reads through it.
        /// </summary>
        private InShopModuleInfrastructure infrastructure;

        #region IInShopModule Members

        public string GetModuleName()
        {
            return "CatalogueModule";
        }

        public string GetModuleDescription()
        {
            return "Katalog zboží: kategorie, výpis a detail zboží";
        }

        public string GetAuthor()
        {
            return "Quaretix software a. s.";
        }

        public string GetCompany()
        {
            return "Quaretix software a. s.";
        }

        public string GetCopyright()
        {
            return "Copyright ©2005 Quaretix software a. s.";
        }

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

        #endregion

        #region IInShopModuleTagProcessor Members

        public bool RegisterTagProcessor()
        {
            return true;
        }

        public bool RegisterActionProcessor()
        {
            return true;
        }

        /// <summary>
        /// Only stores the infrastructure and always reports success; it must precede every other
        /// call that does work.
        /// </summary>
        public bool Initialize(InShopModuleInfrastructure infrastructure)
        {
            this.infrastructure = infrastructure;
            return true;
        }

        /// <summary>
        /// Registers only the names, descriptions and kinds of the tags. The two Collection tags
        /// are answered by GetCollection, and the Process tags by ProcessTag.
        /// </summary>
        public List<InShopModuleTagInfo> GetSupportedTags()
        {
            List<InShopModuleTagInfo> tags = new List<InShopModuleTagInfo>();

            tags.Add(new InShopModuleTagInfo("LevelList", "Seznam podřízených kategorií (RootLevel, jinak aktuální kategorie).", InShopModuleTagType.Collection));
            tags.Add(new InShopModuleTagInfo("ProductList", "Zboží kategorie (Level, jinak kategorie výpisu).", InShopModuleTagType.Collection));
            tags.Add(new InShopModuleTagInfo("GetLevel", "Vlastnost kategorie (položky seznamu, LevelID nebo aktuální).", InShopModuleTagType.Process));
            tags.Add(new InShopModuleTagInfo("GetProduct", "Vlastnost zboží (položky výpisu, ProductID, CatalogueNumber nebo detailu).", InShopModuleTagType.Process));
            tags.Add(new InShopModuleTagInfo("LevelUrl", "Odkaz na kategorii.", InShopModuleTagType.Process));
            tags.Add(new InShopModuleTagInfo("Link", "Odkaz na položku seznamu (kategorii nebo detail zboží).", InShopModuleTagType.Process));
            tags.Add(new InShopModuleTagInfo("ShopUrl", "Adresa obchodu.", InShopModuleTagType.Process));
            tags.Add(new InShopModuleTagInfo("SchemaCSSLink", "Odkaz na kaskádové styly schématu.", InShopModuleTagType.Process));
            tags.Add(new InShopModuleTagInfo("ModuleIsActivated", "Zda je modul (Property) zaregistrován.", InShopModuleTagType.Process));
            tags.Add(new InShopModuleTagInfo("Evaluate", "Porovná Parameter1 a Parameter2 operátorem Operator.", InShopModuleTagType.Process));
            tags.Add(new InShopModuleTagInfo("If", "Podle porovnání vrátí SuccessResult nebo AlternativeResult.", InShopModuleTagType.Process));
            tags.Add(new InShopModuleTagInfo("TextLen", "Délka textu Value.", InShopModuleTagType.Process));
            tags.Add(new InShopModuleTagInfo("FormatDate", "Datum Value ve formátu Format.", InShopModuleTagType.Process));

            return tags;
        }

        /// <summary>
        /// With an empty identity, GetCurrentItem returns null, so each tag falls straight to its
        /// parameters or to the shop manager's actual level or product.
        /// </summary>
        public object ProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            return ProcessTag(string.Empty, tagName, parameters);
        }

        /// <summary>
        /// parentIdentity is the collection of the enclosing collection tag; its current item is the level or
        /// product the tag speaks of.
        /// </summary>
        public object ProcessTag(string parentIdentity, string tagName, InShopModuleParametersTable parameters)
        {
            // Replaces null with an empty table, so the helpers can index it without checks and
            // every parameter reads as empty.
            if (parameters == null) parameters = new InShopModuleParametersTable();
            // Tag names match ignoring case; an unknown name falls through and returns null.
            switch (tagName.ToLower())
            {
                case "getlevel": return GetLevel(parentIdentity, parameters);
                case "getproduct": return GetProduct(parentIdentity, parameters);
                // Uses the same level lookup as GetLevel, so LevelUrl inside a level list links
                // the current item and outside it links LevelID or the actual level.
                case "levelurl": return GetLevelUrl(FindLevel(parentIdentity, parameters));
                case "link": return GetItemUrl(parentIdentity, parameters);
                case "shopurl": return UrlPath.ResolveAbsoluteUrl(SHOP_SCRIPT);
                case "schemacsslink": return GetSchemaCssLink(parameters);
                case "moduleisactivated": return infrastructure.BaseShopManager.ModuleIsActivated(GetString(parameters, "Property"));
                case "evaluate": return Compare(parameters);
                // Both results are read as strings, so a missing SuccessResult or
                // AlternativeResult yields an empty string, not null.
                case "if": return Compare(parameters) ? GetString(parameters, "SuccessResult") : GetString(parameters, "AlternativeResult");
                // A missing Value reads as an empty string, so the length is 0 rather than an
                // error.
                case "textlen": return GetString(parameters, "Value").Length;
                case "formatdate": return FormatDate(parameters);
            }
            return null;
        }

        /// <summary>
        /// Used for top-level collection tags: a level list here gets no parent level, so it lists
        /// RootLevel or the actual level.
        /// </summary>
        public IInShopCollection GetCollection(string tagName, InShopModuleParametersTable parameters)
        {
            switch (tagName.ToLower())
            {
                case "levellist": return GetLevelList(null, parameters);
                case "productlist": return GetProductList(parameters);
            }
            return null;
        }

        /// <summary>
        /// A level list inside another one lists the sub-levels of the outer list's current level.
        /// </summary>
        public IInShopCollection GetCollection(string tagName, string Identity, InShopModuleParametersTable parameters)
        {
            // If the outer collection's current item is not a Level, such as a product, the cast
            // gives null and the list falls back as if it were not nested; a RootLevel parameter
            // still wins over the outer level.
            if (tagName.ToLower() == "levellist")
                return GetLevelList(GetCurrentItem(Identity) as Level, parameters);
            return GetCollection(tagName, parameters);
        }

        #endregion

        #region Levels

        /// <summary>
        /// Sub-levels of RootLevel (id or external id), of the enclosing list's level, or of the actual
        /// level, in their order; hidden ones only with IncludeHidden, LevelType (a level type name or
        /// number) keeps one type, MaxCount limits the count.
        /// </summary>
        private IInShopCollection GetLevelList(Level parentLevel, InShopModuleParametersTable parameters)
        {
            // Root is picked in a fixed order: RootLevel, then the outer list's level, then the
            // shop's selected level.
            Level root = null;
            string rootLevel = GetString(parameters, "RootLevel");
            if (rootLevel != string.Empty) root = FindLevel(rootLevel);
            else if (parentLevel != null) root = parentLevel;
            else root = infrastructure.BaseShopManager.SelectedLevel;
            // With no level to start from there is nothing to list, and the tag receives null
            // instead of an empty collection.
            if (root == null) return null;

            LevelCollection levels = new LevelCollection(infrastructure.BusinessCore, "SubLevels", root);
            // Hidden levels are left out by default; only "true" or "1" in IncludeHidden, in any
            // case, keeps them.
            if (!GetBool(parameters, "IncludeHidden", false))
                AddFilter(levels, "Hidden", EnumCompareOperator.ISEQUAL, 0);
            string levelType = GetString(parameters, "LevelType");
            if (levelType != string.Empty)
                AddFilter(levels, "LevelType", EnumCompareOperator.ISEQUAL, (int)Enum.Parse(typeof(EnumLevelType), levelType, true));
            int maxCount;
            // A MaxCount that is not a number, zero or negative leaves the collection without a
            // limit.
            if (int.TryParse(GetString(parameters, "MaxCount"), out maxCount) && maxCount > 0)
                levels.MaxCount = maxCount;
            return levels.GetView();
        }

        private object GetLevel(string parentIdentity, InShopModuleParametersTable parameters)
        {
            Level level = FindLevel(parentIdentity, parameters);
            if (level == null) return null;
            // Property defaults to "Name" when missing or empty; the value comes from the level's
            // GetValue, so its type depends on the property.
            return level.GetValue(GetString(parameters, "Property", "Name"));
        }

        /// <summary>
        /// The current level of the enclosing list, else LevelID, else the actual level.
        /// </summary>
        private Level FindLevel(string parentIdentity, InShopModuleParametersTable parameters)
        {
            // The outer list's item comes first, so inside a level list LevelID is ignored.
            Level level = GetCurrentItem(parentIdentity) as Level;
            if (level == null)
            {
                string levelID = GetString(parameters, "LevelID");
                // LevelID goes through the text lookup, so "12" finds the level with id 12 and a
                // non-numeric text is taken as an external id.
                level = levelID != string.Empty ? FindLevel(levelID) : infrastructure.BaseShopManager.SelectedLevel;
            }
            return level;
        }

        /// <summary>
        /// A level by its id or, when the text is no number, by its external id.
        /// </summary>
        private Level FindLevel(string level)
        {
            int id;
            // Any text int.TryParse accepts, including one with surrounding spaces, is treated as
            // an id and never tried as an external id.
            if (int.TryParse(level, out id)) return infrastructure.BusinessCore.GetLevel(id, true);
            return infrastructure.BusinessCore.GetLevelByExternalID(level);
        }

        /// <summary>
        /// Tries the friendly URL manager first; when none is registered or it declines, falls back
        /// to the script link.
        /// </summary>
        private string GetLevelUrl(Level level)
        {
            if (level == null) return null;
            string url;
            IFriendlyURLManager friendlyManager = FriendlyURLManagerAccessor.Current;
            if (friendlyManager != null && friendlyManager.CreateFriendlyURLForObject(level, false, null, infrastructure.BaseShopManager.ActualLanguageID, infrastructure, true, out url))
                return url;
            // For level 12 this gives the shop script with "?action=DoChangeLevel&level=12", made
            // absolute to the application, so following it runs DoChangeLevel below.
            return UrlPath.MakeVirtualPathAppAbsolute(SHOP_SCRIPT + "?action=DoChangeLevel&level=" + level.IDLevel.ToString());
        }

        #endregion

        #region Products

        /// <summary>
        /// The products in Level (id or external id), else in the level of the product list, else in the
        /// actual level; a level that shows the products of its sub-levels takes its inherited placements
        /// too. Hidden products only with ShowHidden. Ordering (constraints separated by ';', Descending
        /// "true"/"false" for each), else the shop's filters and default ordering.
        /// </summary>
        private IInShopCollection GetProductList(InShopModuleParametersTable parameters)
        {
            IBaseShopManager shopManager = infrastructure.BaseShopManager;
            Level level = null;
            string levelParam = GetString(parameters, "Level");
            // An explicit Level wins. If the lookup finds nothing, the code goes on to the list
            // level an action stored, and only then to the selected level.
            if (levelParam != string.Empty) level = FindLevel(levelParam);
            // ProductListLevelID is set by ShowProductList, so after DoChangeLevel or DoSearch the
            // list shows the level those actions chose.
            if (level == null && shopManager.ProductListLevelID > 0) level = infrastructure.BusinessCore.GetLevel(shopManager.ProductListLevelID, true);
            if (level == null) level = shopManager.SelectedLevel;
            if (level == null) return null;

            SelectedProductCollection products = new SelectedProductCollection(infrastructure.BusinessCore, "ProductList");
            // Every product list is limited to one level; the filters below narrow it further.
            AddFilter(products, "IDLevel", EnumCompareOperator.ISEQUAL, level.IDLevel);
            // a search looks through the level's sub-levels too
            if (!level.ShowLeafProducts && !shopManager.SearchFilters.HasConstraints)
                AddFilter(products, "InLevelsInherited", EnumCompareOperator.ISEQUAL, 0);
            // As with levels, hidden products stay out unless ShowHidden reads "true" or "1".
            if (!GetBool(parameters, "ShowHidden", false))
                AddFilter(products, "Hidden", EnumCompareOperator.ISEQUAL, 0);

            // Empty entries are dropped from Ordering, so a trailing ';' adds no constraint; each
            // name is resolved through the configuration's constraints.
            string[] ordering = GetString(parameters, "Ordering").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // Descending pairs with Ordering by position: with Ordering "Name;Price" and
            // Descending "false;true", Name sorts ascending and Price descending; a missing slot
            // means ascending.
            string[] descending = GetString(parameters, "Descending").Split(';');
            for (int i = 0; i < ordering.Length; i++)
            {
                Ordering order = new Ordering(infrastructure.BusinessCore.Config.GetConstraint(ordering[i].Trim()));
                order.IsDesc = i < descending.Length && descending[i].Trim().ToLower() == "true";
                products.ViewFilter.Ordering.Add(order);
            }
            // Runs after the module's own filters and ordering have been added to the view filter;
            // it is the shop manager's own step, applied to every list.
            shopManager.ApplyAllFilters(products, true);
            return products.GetView();
        }

        private object GetProduct(string parentIdentity, InShopModuleParametersTable parameters)
        {
            // Like GetLevel, Property defaults to "Name", and a product that cannot be found gives
            // null.
            SelectedProduct product = FindProduct(parentIdentity, parameters);
            if (product == null) return null;
            return product.GetValue(GetString(parameters, "Property", "Name"));
        }

        /// <summary>
        /// The current product of the enclosing list, else ProductID, else CatalogueNumber, else the product
        /// of the detail page.
        /// </summary>
        private SelectedProduct FindProduct(string parentIdentity, InShopModuleParametersTable parameters)
        {
            SelectedProduct product = GetCurrentItem(parentIdentity) as SelectedProduct;
            if (product != null) return product;
            int id;
            // Only a positive ProductID is used; "0" or a non-number goes on to CatalogueNumber.
            if (int.TryParse(GetString(parameters, "ProductID"), out id) && id > 0)
                return infrastructure.BusinessCore.GetSelectedProduct(id);
            string catalogueNumber = GetString(parameters, "CatalogueNumber");
            // A given CatalogueNumber that matches no product returns null and does not fall back
            // to the detail product.
            if (catalogueNumber != string.Empty)
            {
                Product found = infrastructure.BusinessCore.GetProduct(catalogueNumber);
                return found != null ? infrastructure.BusinessCore.GetSelectedProduct(found) : null;
            }
            // The detail product is set by DoViewProductDetail, so on the detail page GetProduct
            // tags need no parameters.
            return infrastructure.BaseShopManager.ActualDetailedProduct;
        }

        /// <summary>
        /// Mirrors GetLevelUrl, but for a product; the fallback link runs DoViewProductDetail with
        /// the product's id.
        /// </summary>
        private string GetProductUrl(SelectedProduct product)
        {
            string url;
            IFriendlyURLManager friendlyManager = FriendlyURLManagerAccessor.Current;
            if (friendlyManager != null && friendlyManager.CreateFriendlyURLForObject(product.Product, false, null, infrastructure.BaseShopManager.ActualLanguageID, infrastructure, true, out url))
                return url;
            return UrlPath.MakeVirtualPathAppAbsolute(SHOP_SCRIPT + "?action=DoViewProductDetail&productid=" + product.IDProduct.ToString());
        }

        /// <summary>
        /// The link of a Link tag without Href: the detail of the list's product, else the list's level.
        /// </summary>
        private string GetItemUrl(string parentIdentity, InShopModuleParametersTable parameters)
        {
            // A current item that is a product links to its detail; any other case, including a
            // level list item, goes through the level lookup.
            SelectedProduct product = GetCurrentItem(parentIdentity) as SelectedProduct;
            if (product != null) return GetProductUrl(product);
            return GetLevelUrl(FindLevel(parentIdentity, parameters));
        }

        #endregion

        #region Texts

        /// <summary>
        /// The link element of the schema's style sheets (and of the layout's original sheet); the page then
        /// adds no link of its own. LinkVisible "false" writes nothing.
        /// </summary>
        private string GetSchemaCssLink(InShopModuleParametersTable parameters)
        {
            // No link is written without the layout information in the page cache, or when
            // LinkVisible is "false" in any case.
            LayoutInfo layoutInfo = infrastructure.BaseShopManager.LoadDataFromPageCache("LayoutInfo") as LayoutInfo;
            if (layoutInfo == null || GetString(parameters, "LinkVisible").ToLower() == "false") return null;
            // Set before the markup is built, and only when a link is actually returned, so the
            // page knows a schema link was already written.
            infrastructure.BaseShopManager.PageCache["SchemaCssLinkUsed"] = true;

            StringBuilder attributes = new StringBuilder(" type=\"text/css\" rel=\"stylesheet\"");
            // Only non-empty Title, Media and Charset become attributes. Names are lower-cased and
            // values attribute-encoded, so Title "Main" adds title="Main".
            foreach (string attribute in new string[] { "Title", "Media", "Charset" })
            {
                string value = GetString(parameters, attribute);
                if (value != string.Empty)
                    attributes.AppendFormat(" {0}=\"{1}\"", attribute.ToLower(), HttpUtility.HtmlAttributeEncode(value));
            }
            // Disabled follows GetBool, so "true" or "1" adds the attribute and anything else
            // leaves it out.
            if (GetBool(parameters, "Disabled", false)) attributes.Append(" disabled=\"disabled\"");

            StringBuilder result = new StringBuilder();
            // The same attributes go on both links, and the original schema's sheet, when there is
            // one, comes first.
            if (!string.IsNullOrEmpty(layoutInfo.OriginalSchemaPath))
                result.AppendFormat("<link href=\"{0}\"{1} />", UrlPath.MakeVirtualPathAppAbsolute(layoutInfo.OriginalSchemaPath), attributes);
            result.AppendFormat("<link href=\"{0}\"{1} />", UrlPath.MakeVirtualPathAppAbsolute(layoutInfo.SchemaPath), attributes);
            return result.ToString();
        }

        /// <summary>
        /// Parameter1 Operator Parameter2 ("=" when not given; "&lt;&gt;", "!=", "&lt;", "&gt;", "&lt;=",
        /// "&gt;="): as numbers when both are numbers, else as texts ignoring case.
        /// </summary>
        private bool Compare(InShopModuleParametersTable parameters)
        {
            string first = GetString(parameters, "Parameter1");
            string second = GetString(parameters, "Parameter2");
            double firstNumber, secondNumber;
            int comparison;
            // Both sides must parse as invariant numbers to compare numerically: "10" and "9" give
            // 10 > 9, a positive result. As text "10" would sort before "9".
            if (double.TryParse(first, NumberStyles.Float, CultureInfo.InvariantCulture, out firstNumber)
                && double.TryParse(second, NumberStyles.Float, CultureInfo.InvariantCulture, out secondNumber))
                comparison = firstNumber.CompareTo(secondNumber);
            else
                comparison = string.Compare(first, second, StringComparison.OrdinalIgnoreCase);

            // The operator is trimmed; a missing or unknown operator, "==" included, falls to the
            // equality default.
            switch (GetString(parameters, "Operator", "=").Trim())
            {
                case "<>":
                case "!=": return comparison != 0;
                case "<": return comparison < 0;
                case ">": return comparison > 0;
                case "<=": return comparison <= 0;
                case ">=": return comparison >= 0;
                default: return comparison == 0;
            }
        }

        /// <summary>
        /// Value read as a date (invariant, else the thread's culture), written with Format; an empty
        /// Value is the present moment.
        /// </summary>
        private string FormatDate(InShopModuleParametersTable parameters)
        {
            string value = GetString(parameters, "Value");
            DateTime date = DateTime.Now;
            // The invariant parse is tried first; only when it fails does DateTime.Parse use the
            // thread's culture, and a text neither accepts throws.
            if (value != string.Empty && !DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                date = DateTime.Parse(value);
            string format = GetString(parameters, "Format");
            // Without Format, the date is written by ToString() in the thread's culture; a Format
            // is passed to ToString as a date format string.
            return format == string.Empty ? date.ToString() : date.ToString(format);
        }

        #endregion

        #region IInShopModuleActionProcessor Members

        /// <summary>
        /// Action names match ignoring case; unlike ProcessTag, an unknown action throws instead of
        /// returning null.
        /// </summary>
        public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters)
        {
            switch (actionName.ToLower())
            {
                case "dochangelevel": return DoChangeLevel(parameters);
                case "dosearch": return DoSearch(parameters);
                case "doviewproductdetail": return DoViewProductDetail(parameters);
            }
            throw new EInShopModuleActionIsNotExists(actionName);
        }

        public List<InShopModuleActionInfo> GetSupportedActions()
        {
            List<InShopModuleActionInfo> actions = new List<InShopModuleActionInfo>();

            InShopModuleActionInfo info = new InShopModuleActionInfo("DoChangeLevel", "Zobrazí zboží kategorie");
            info.ActionParameters.Add(new InShopModuleActionInfoParam("Level", "Identifikátor kategorie", "0", false));
            info.ActionParameters.Add(new InShopModuleActionInfoParam("PageIndex", "Stránka výpisu", "1", false));
            actions.Add(info);

            info = new InShopModuleActionInfo("DoSearch", "Vyhledá zboží");
            // The DoSearch parameters are built from SEARCH_CONSTRAINTS, the same array DoSearch
            // reads. Adding a constraint there adds both the parameter and its filter.
            foreach (string constraint in SEARCH_CONSTRAINTS)
                info.ActionParameters.Add(new InShopModuleActionInfoParam(constraint, "Hledaný text", string.Empty, false));
            info.ActionParameters.Add(new InShopModuleActionInfoParam("Level", "Identifikátor kategorie", "0", false));
            info.ActionParameters.Add(new InShopModuleActionInfoParam("PageIndex", "Stránka výpisu", "1", false));
            actions.Add(info);

            info = new InShopModuleActionInfo("DoViewProductDetail", "Zobrazí detail zboží");
            info.ActionParameters.Add(new InShopModuleActionInfoParam("ProductID", "Identifikátor zboží", "0", true));
            actions.Add(info);

            return actions;
        }

        /// <summary>
        /// Both product list identifiers match what ShowProductList builds for the display types
        /// "catalogue" and "pricelist"; the third names the detail page.
        /// </summary>
        public List<InshopModulePageIdentifierInfo> GetSupportedPageIdentifiers()
        {
            List<InshopModulePageIdentifierInfo> pageIdentifiers = new List<InshopModulePageIdentifierInfo>();
            pageIdentifiers.Add(new InshopModulePageIdentifierInfo("productlist_catalogue", "Výpis zboží kategorie (katalog).", false, "catalogue"));
            pageIdentifiers.Add(new InshopModulePageIdentifierInfo("productlist_pricelist", "Výpis zboží kategorie (ceník).", false, "catalogue"));
            pageIdentifiers.Add(new InshopModulePageIdentifierInfo(PAGE_IDENTIFIER_PRODUCTDETAIL, "Detail zboží.", false, "catalogue"));
            return pageIdentifiers;
        }

        /// <summary>
        /// Makes the level (Level or LevelID) the actual level and the level of the product list, on page
        /// PageIndex (1 when not given); the page is the product list in the visitor's display type.
        /// </summary>
        private InShopModuleActionProcessorResult DoChangeLevel(InShopModuleParametersTable parameters)
        {
            IBaseShopManager shopManager = infrastructure.BaseShopManager;
            // Level is read first; LevelID is consulted only when Level is missing or not
            // positive.
            int id = (int)parameters.GetValue("Level", typeof(int), 0);
            if (id <= 0) id = (int)parameters.GetValue("LevelID", typeof(int), 0);
            // A non-positive id or one whose level is not found sets the last error and returns a
            // failed result with the "error" page; no state is changed.
            if (id <= 0 || infrastructure.BusinessCore.GetLevel(id, false) == null)
            {
                infrastructure.SetLastError(new Quaretix.InShop.Misc.Exceptions.EIncorrectInputFormat());
                return new InShopModuleActionProcessorResult(false, "error");
            }

            // The actual level is set before ShowProductList, which separately stores the same id
            // as the list level.
            shopManager.SetActualLevelID(id);
            return ShowProductList("DoChangeLevel", id, parameters);
        }

        /// <summary>
        /// The product list of the level on page PageIndex, the action logged for the level.
        /// </summary>
        private InShopModuleActionProcessorResult ShowProductList(string actionName, int levelID, InShopModuleParametersTable parameters)
        {
            IBaseShopManager shopManager = infrastructure.BaseShopManager;
            // Stored for GetProductList, which prefers it over the selected level.
            shopManager.ProductListLevelID = levelID;
            // PageIndex defaults to 1 when the parameter is absent.
            shopManager.ProductListPageIndex = (int)parameters.GetValue("PageIndex", typeof(int), 1);

            LogActionInfo info = new LogActionInfo();
            info.IDLevel = levelID;
            // Logging is skipped when no statistics logger is present; the action still succeeds.
            if (infrastructure.StatLogger != null) infrastructure.StatLogger.LogAction(actionName, info);

            // The page comes from the visitor's display type, so the same action may lead to the
            // catalogue or the price list page.
            return new InShopModuleActionProcessorResult(true, PAGE_IDENTIFIER_PRODUCTLIST + shopManager.ActualProductListDisplayType.ToLower());
        }

        /// <summary>
        /// The search: the products whose name (ProductName) or catalogue number (ProductCatalogueNumber)
        /// contains the given text, in the level Level (else the actual level) and its sub-levels, on page
        /// PageIndex. The texts are the shop's search filters and the query of the list's pages (Pager);
        /// without a text the level's own list.
        /// </summary>
        private InShopModuleActionProcessorResult DoSearch(InShopModuleParametersTable parameters)
        {
            IBaseShopManager shopManager = infrastructure.BaseShopManager;
            InshopSearchTable searchTable = new InshopSearchTable();
            Dictionary<string, string> query = new Dictionary<string, string>();
            foreach (string constraint in SEARCH_CONSTRAINTS)
            {
                // Each text is trimmed, and empty ones add neither a filter nor a query entry.
                string text = GetString(parameters, constraint).Trim();
                if (text == string.Empty) continue;
                // Each non-empty text becomes a LIKE pattern wrapped in '%', so " drill " becomes
                // "%drill%" and matches the word anywhere in the field.
                searchTable.Add(new InshopSearchTableItem(new ArrayList { constraint }, new ArrayList { "%" + text + "%" }, (int)EnumCompareOperator.LIKE));
                query[constraint] = text;
            }
            // Called even when no text was given, with an empty table. The same texts go to the
            // listing query, presumably so the pager links can carry the search to later pages.
            shopManager.SetSearchFilters(searchTable, null);
            shopManager.AssignBasicSearchQueryForListing(query);

            // Unlike DoChangeLevel, a missing or unknown Level is not an error; the actual level
            // stays as it was and the list uses it.
            int id = (int)parameters.GetValue("Level", typeof(int), 0);
            if (id > 0 && infrastructure.BusinessCore.GetLevel(id, false) != null) shopManager.SetActualLevelID(id);
            return ShowProductList("DoSearch", shopManager.ActualLevelID, parameters);
        }

        /// <summary>
        /// Makes the product (ProductID) the product of the detail page; a hidden product is refused as a
        /// missing one, as the product lists leave it out.
        /// </summary>
        private InShopModuleActionProcessorResult DoViewProductDetail(InShopModuleParametersTable parameters)
        {
            IBaseShopManager shopManager = infrastructure.BaseShopManager;
            int id = (int)parameters.GetValue("ProductID", typeof(int), 0);
            // A non-positive id skips the lookup and is refused the same way as a product that is
            // not found.
            Product product = id > 0 ? infrastructure.BusinessCore.GetProduct(id, true) : null;
            if (product == null || product.Hidden)
            {
                infrastructure.SetLastError(new Quaretix.InShop.Misc.Exceptions.EIncorrectInputFormat());
                return new InShopModuleActionProcessorResult(false, "error");
            }

            // The same selected product fills all three manager properties: the detail tags read
            // ActualDetailedProduct through FindProduct.
            SelectedProduct selected = infrastructure.BusinessCore.GetSelectedProduct(product);
            shopManager.ActualSelectedProduct = selected;
            shopManager.ActualProductID = selected.IDProduct;
            shopManager.ActualDetailedProduct = selected;
            return new InShopModuleActionProcessorResult(true, PAGE_IDENTIFIER_PRODUCTDETAIL);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The identity is the key of an enclosing collection. An empty key, or one the shop
        /// manager does not know, gives null, and callers then use their fallbacks.
        /// </summary>
        private IInShopItem GetCurrentItem(string identity)
        {
            if (string.IsNullOrEmpty(identity)) return null;
            IInShopCollection collection = infrastructure.BaseShopManager.GetCollectionByKey(identity);
            return collection != null ? collection.CurrentItem() : null;
        }

        /// <summary>
        /// Each call adds one condition under the view filter's root; the constraint is named by
        /// text and resolved through the collection's configuration.
        /// </summary>
        private static void AddFilter(BasicCollection collection, string constraint, EnumCompareOperator compareOperator, object value)
        {
            WhereFilterValue filter = collection.ViewFilter.FilterRoot.AddFilterValue(collection.BusinessCore.Config.GetConstraint(constraint));
            filter.CompareOperator = compareOperator;
            filter.Value = value;
        }

        private static string GetString(InShopModuleParametersTable parameters, string name)
        {
            return GetString(parameters, name, string.Empty);
        }

        /// <summary>
        /// A missing value, null, or one that converts to an empty string gives the default, so
        /// GetString(parameters, "Property", "Name") gives "Name" for both a missing and an empty
        /// Property.
        /// </summary>
        private static string GetString(InShopModuleParametersTable parameters, string name, string defaultValue)
        {
            object value = parameters[name];
            return value == null || Convert.ToString(value) == string.Empty ? defaultValue : Convert.ToString(value);
        }

        private static bool GetBool(InShopModuleParametersTable parameters, string name, bool defaultValue)
        {
            // Matches "true"/"1" and "false"/"0" in any case; anything else, such as "yes" or an
            // empty value, gives the default.
            string value = GetString(parameters, name).ToLower();
            if (value == "true" || value == "1") return true;
            if (value == "false" || value == "0") return false;
            return defaultValue;
        }

        #endregion
    }
}
