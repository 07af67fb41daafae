/*
 * Declares the ASP.NET server controls that act as shop template tags, in three groups. Collection
 * tags derive from InShopBaseCollectionTagProvider and name their item tags through
 * CollectionItem. Item tags derive from InshopBaseCollectionItemProvider and mostly carry
 * attribute values. Value tags override DoProcessTag to return one figure or HTML string, built
 * from SM's ActualCollection members. The paging tags share that SM state: PageIndexes takes
 * PagerAction from an enclosing collection before it builds its children, PageIndexer turns the
 * page count and current page into a pager, and GetFirstItemOnPage and GetLastItemOnPage give the
 * 1-based item range of the page.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;

using Quaretix.InShop.Modules;
using Quaretix.InShop.BusinessLayer;


namespace  Quaretix.InShop.Modules
{
    /// <summary>
    /// Collection tag whose items are GetSubjectOptionalField tags. Apart from the item name, it
    /// only keeps its own PageSize and returns an empty CollectionAction.
    /// </summary>
    [ToolboxData("<{0}:GetSubjectOptionalFields runat=server></{0}:GetSubjectOptionalFields>")]
    public  class  GetSubjectOptionalFields : InShopBaseCollectionTagProvider
    {
        /// <summary>
        /// Holds 0 until a tag attribute or a caller sets PageSize. The same pattern repeats in the
        /// other collection tags below.
        /// </summary>
        private int _PageSize = 0;
        public override int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }        
        /// <summary>
        /// The returned string is the class name of the item tag declared next in this file.
        /// </summary>
        public override string CollectionItem
        {
            get { return "GetSubjectOptionalField"; }
        }
        public override string CollectionAction
        {
            get { return ""; }
        }

    }

    /// <summary>
    /// Item tag whose only own state is Name, a text-parsed attribute. Render and
    /// CreateChildControls pass straight through to the base class.
    /// </summary>
    [ToolboxData("<{0}:GetSubjectOptionalField  runat=server />")]
    public class GetSubjectOptionalField : InshopBaseCollectionItemProvider
    {
        private string _Name;
        [ParsingType(ParseType.TEXT)]
        [Category("Data"), Bindable(true)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        protected override void Render(HtmlTextWriter output)
        {
            base.Render(output);
        }
        protected override void CreateChildControls()
        {   

            base.CreateChildControls();
        }
    }


    /// <summary>
    /// Declares no members, so its behaviour is wholly that of SimpleRepeater.
    /// </summary>
    [ToolboxData("<{0}:QuickOrder runat=server></{0}:QuickOrder>")]
    public class QuickOrder : SimpleRepeater
    {
    }

    [ToolboxData("<{0}:GetContainer runat=server/>")]
    public class GetContainer : InShopBaseTagProvider
    {
    }   

    /// <summary>
    /// Sub-collection whose items are GetUrlReference tags. ReferenceType, FileExtension and
    /// FileNameContains are only stored here as bindable attributes.
    /// </summary>
    [ToolboxData("<{0}:UrlReferences runat=server></{0}:UrlReferences>")]
    public class UrlReferences : InshopBaseSubCollectionProvider
    {

        /// <summary>
        /// Not initialised, so it holds the enum's default value until ReferenceType is set.
        /// fileExtension and fileNameContains likewise start as null.
        /// </summary>
        URLReference.EnumUrlReferenceType referenceType;

        public override string CollectionItem
        {
            get { return "GetUrlReference"; }
        }
        public override string CollectionAction
        {
            get { return ""; }
        }
        [Category("Data"), Bindable(true)]
        public URLReference.EnumUrlReferenceType ReferenceType
        {
            get { return referenceType; }
            set { referenceType = value; }
        }

        string fileExtension;
        [Category("Data"), Bindable(true)]
        public string FileExtension
        {
            get { return fileExtension; }
            set { fileExtension = value; }
        }

        string fileNameContains;
        [Category("Data"), Bindable(true)]
        public string FileNameContains
        {
            get { return fileNameContains; }
            set { fileNameContains = value; }
        }

    }

    [ToolboxData("<{0}:GetUrlReference runat=server />")]
    public class GetUrlReference : InshopBaseCollectionItemProvider
    {

        /// <summary>
        /// Starts at DEFAULT, and renderAsTable starts at false, so a bare GetUrlReference tag has
        /// defined settings without any attributes.
        /// </summary>
        URLReference.EnumLinkDisplayType linkDisplayType = URLReference.EnumLinkDisplayType.DEFAULT;
        [Category("Data"), Bindable(true)]
        public URLReference.EnumLinkDisplayType LinkDisplayType
        {
            get { return linkDisplayType; }
            set { linkDisplayType = value; }
        }

        bool renderAsTable = false;
        [Category("Data"), Bindable(true)]
        public bool RenderAsTable
        {
            get { return renderAsTable; }
            set { renderAsTable = value; }
        }

    }


    /// <summary>
    /// Collection tag over GetListValue items. Its inputs are Values, a single string, and
    /// Separator, which defaults to ";". The numbers and flags are held as strings, such as "-1"
    /// and "true", rather than as int or bool.
    /// </summary>
    [ToolboxData("<{0}:GetValueList runat=server></{0}:GetValueList>")]
    public class ValueList : InShopBaseCollectionTagProvider
    {

        private int _PageSize = 0;
        public override int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

        public override string CollectionItem
        {
            get { return "GetListValue"; }
        }
        public override string CollectionAction
        {
            get { return ""; }
        }

        private string _Values = String.Empty;
        [ParsingType(ParseType.TEXT)]
        [Category("Data"), Bindable(true)]
        public string Values
        {
            get { return _Values; }
            set { _Values = value; }
        }

        private string _Separator = ";";
        [ParsingType(ParseType.TEXT)]
        [Category("Data"), Bindable(true)]
        public string Separator
        {
            get { return _Separator; }
            set { _Separator = value; }
        }

				/// <summary>
				/// SelectedValue, SelectedIndex, IncludeSelected and MaxCount read backing fields
				/// declared after them. C# field initialisers run before the constructor, so
				/// declaring them later does not change their starting values.
				/// </summary>
				[Category("Data"), Bindable(true)]
				[ParsingType(ParseType.TEXT)]
				public string SelectedValue
				{
					get { return _SelectedValue; }
					set { _SelectedValue = value; }
				}
				[Bindable(true)]
				[ParsingType(ParseType.TEXT)]
				public string SelectedIndex 
				{
					get { return _SelectedIndex; }
					set { _SelectedIndex = value; }
				}

				[ParsingType(ParseType.TEXT)]
				[Bindable(true)]
				public string IncludeSelected 
				{
					get { return _IncludeSelected; }
					set { _IncludeSelected = value; }
				}				

				[ParsingType(ParseType.TEXT)]
				[Bindable(true)]
				public string MaxCount
				{
					get { return _MaxCount; }
					set { _MaxCount = value; }
				}

				private string _SelectedValue = String.Empty;
				private string _SelectedIndex = "-1";
				private string _IncludeSelected = "true";
				private string _MaxCount = "-1";
			
    }

    /// <summary>
    /// Collection tag with an empty CollectionItem and CollectionAction. Its only own setting is
    /// MaxCount, kept as the string "-1" by default.
    /// </summary>
    [ToolboxData("<{0}:Loop runat=server></{0}:Loop>")]
    public class Loop : InShopBaseCollectionTagProvider
    {
        private int _PageSize = 0;
        public override int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }
        public override string CollectionItem
        {
            get { return ""; }
        }
        public override string CollectionAction
        {
            get { return ""; }
        }

				private string _MaxCount = "-1";
				[Bindable(true)]
				[ParsingType(ParseType.TEXT)]
				public string MaxCount
				{
					get { return _MaxCount; }
					set { _MaxCount = value; }
				}
    }

    /// <summary>
    /// Collection over GetListValue items. From, To and Step are text attributes, each starting as
    /// "1", so a tag without attributes has From and To equal.
    /// </summary>
    [ToolboxData("<{0}:ForTo runat=server></{0}:Loop>")]
    public class ForTo : InShopBaseCollectionTagProvider
    {
        private int _PageSize = 0;
        public override int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }
        public override string CollectionItem
        {
            get { return "GetListValue"; }
        }
        public override string CollectionAction
        {
            get { return ""; }
        }
			private string _Step = "1";
			[Bindable(true)]
			[ParsingType(ParseType.TEXT)]
			public string Step 
			{
				get { return _Step; }
				set { _Step = value; }
			}

			private string _From = "1";
			[Bindable(true)]
			[ParsingType(ParseType.TEXT)]
			public string From
			{
				get { return _From; }
				set { _From = value; }
			}

			private string _To = "1";
			[Bindable(true)]
			[ParsingType(ParseType.TEXT)]
			public string To
			{
				get { return _To; }
				set { _To = value; }
			}
    }

    /// <summary>
    /// Collection over GetManufacturer items with a text Level attribute. ApplyFilters starts as
    /// "false" and WithLogo as null. Unlike Level, these two carry no Bindable or ParsingType
    /// attributes.
    /// </summary>
    [ToolboxData("<{0}:ManufacturerList runat=server></{0}:ManufacturerList>")]
    public class ManufacturerList : InShopBaseCollectionTagProvider
    {
        private int _PageSize = 0;

        private string _Level;
        [Category("Data")]
        [Bindable(true)]
        [ParsingType(ParseType.TEXT)]
        public string Level
        {
            get { return _Level; }
            set { _Level = value; }
        }
        public override int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

        public override string CollectionItem
        {
            get { return "GetManufacturer"; }
        }

        /// <summary>
        /// Stored as the string "false", not a bool, so any comparison against it works on text.
        /// </summary>
        private string _ApplyFilters = "false";
        public string ApplyFilters
        {
            get { return _ApplyFilters; }
            set { _ApplyFilters = value; }
        }

        private string _WithLogo;

        public string WithLogo
        {
            get
            {
                return _WithLogo;
            }
            set
            {
                _WithLogo = value;
            }
        }

        public override string CollectionAction
        {
            get { return ""; }
        }
    }


    [ToolboxData("<{0}:LanguageList runat=server></{0}:LanguageList>")]
    public class LanguageList : InShopBaseCollectionTagProvider
    {
        private int _PageSize = 0;
        public override int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }


        public override string CollectionItem
        {
            get { return "GetLanguage"; }
        }
        public override string CollectionAction
        {
            get { return ""; }
        }
    }

    [ToolboxData("<{0}:CurrencyList runat=server></{0}:CurrencyList>")]
    public class CurrencyList : InShopBaseCollectionTagProvider
    {
        private int _PageSize = 0;
        public override int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }


        public override string CollectionItem
        {
            get { return "GetCurrency"; }
        }
        public override string CollectionAction
        {
            get { return ""; }
        }
    }

    /// <summary>
    /// Mirrors ManufacturerList for GetSupplier items, with Level and ApplyFilters but no WithLogo.
    /// </summary>
    [ToolboxData("<{0}:SupplierList runat=server></{0}:SupplierList>")]
    public class SupplierList : InShopBaseCollectionTagProvider
    {
        private int _PageSize = 0;

        private string _Level;
        [Category("Data")]
        [ParsingType(ParseType.TEXT)]
        [Bindable(true)]
        public string Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        public override int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }
        private string _ApplyFilters = "false";

        public override string CollectionItem
        {
            get { return "GetSupplier"; }
        }

        public string ApplyFilters
        {
            get { return _ApplyFilters; }
            set { _ApplyFilters = value; }
        }


        public override string CollectionAction
        {
            get { return ""; }
        }
    }

    /// <summary>
    /// Item tag carrying only a ManufacturerID string, which is null until set.
    /// </summary>
    [ToolboxData("<{0}:GetManufacturer runat=server />")]
    public class GetManufacturer : InshopBaseCollectionItemProvider
    {
        private string _ManufacturerID;

        public string ManufacturerID
        {
            get { return _ManufacturerID; }
            set { _ManufacturerID = value; }
        }
    }


    /// <summary>
    /// Item tag carrying only a SupplierID string, which is null until set.
    /// </summary>
    [ToolboxData("<{0}:GetSupplier runat=server />")]
    public class GetSupplier : InshopBaseCollectionItemProvider
    {
        private string _SupplierID;

        public string SupplierID
        {
            get { return _SupplierID; }
            set { _SupplierID = value; }
        }
    }



    /// <summary>
    /// Item tag with no own members. ValueList and ForTo both name it as their CollectionItem.
    /// </summary>
    [ToolboxData("<{0}:GetListValue runat=server />")]
    public class GetListValue : InshopBaseCollectionItemProvider
    {

    }

    /// <summary>
    /// Returns SM.ActualCollectionItemIndex unchanged. The value therefore depends on which
    /// collection item SM is positioned at when the tag is processed.
    /// </summary>
    [ToolboxData("<{0}:GetItemIndex runat=server />")]
    public class GetItemIndex : InShopBaseTagProvider, IPropertyListProvider
    {
        protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            return SM.ActualCollectionItemIndex;
        }
    }

    /// <summary>
    /// Adds no behaviour: DoProcessTag hands the tag straight to the base implementation.
    /// </summary>
    [ToolboxData("<{0}:GetProductListProperty runat=server />")]
    public class GetProductListProperty : InShopBaseTagProvider
    {
        protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            return base.DoProcessTag(tagName, parameters);
        }
    }
    

    /// <summary>
    /// Renders an anchor that reloads the ordering form target with this tag's Ordering value and a
    /// sort direction.
    /// </summary>
    [ToolboxData("<{0}:GetSortLink runat=server />")]
    public class GetSortLink : InShopBaseTagProvider
    {

        /// <summary>
        /// Takes the base URL and its parameters from SM.GetOrderingFormData and makes the URL
        /// absolute. It then overwrites two parameters and rebuilds the query from the whole
        /// dictionary. For example, with Ordering "price" and IsSortDescendant("price") true, the
        /// dictionary gains ordertype=desc and Ordering=price before the link is formatted with
        /// Text.
        /// </summary>
        protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {            
            Dictionary<String, String> paramDict;
            string url = SM.GetOrderingFormData(out paramDict);

            url = UrlPath.GetAbsoluteUrl(url);

            // Assigning through the Dictionary indexer adds a missing key or replaces an existing
            // one. Any ordertype or Ordering already in the form data is therefore superseded.
            // This relies on GetOrderingFormData having filled paramDict with a dictionary, not
            // null.
            paramDict["ordertype"] = SM.IsSortDescendant(_Ordering) ? "desc" : "asc";
            paramDict["Ordering"] = _Ordering;

            // Setting UriBuilder.Query replaces the whole query part of url, so only the
            // parameters now in paramDict appear in the link.
            UriBuilder uriBuilder = new UriBuilder(url);
            uriBuilder.Query = UrlPath.CreateQSFromDictionary(paramDict);            
            return string.Format("<a href=\"{0}\">{1}</a>", uriBuilder.ToString(), _Text);
        }

        private string _Ordering;
        [Bindable(true)]
        public string Ordering
        {
            get { return _Ordering; }
            set { _Ordering = value; }
        }

        private string _Text;
        [ParsingType(ParseType.TEXT)]
        [Bindable(true)]
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
    }

    /// <summary>
    /// Returns SM.ActualCollectionItemIndexOnPage, so its counterpart GetItemIndex gives the
    /// overall position while this gives the position within the current page.
    /// </summary>
    [ToolboxData("<{0}:GetItemIndexOnPage runat=server />")]
    public class GetItemIndexOnPage : InShopBaseTagProvider
    {
        protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
           
            return SM.ActualCollectionItemIndexOnPage;            
        }
    }

    /// <summary>
    /// Passes the same tag name and parameters on to SM.ProcessTag and parses the string form of
    /// the result as an int. Convert.ToInt32 throws FormatException on non-numeric text, and a null
    /// result fails at ToString before parsing.
    /// </summary>
    [ToolboxData("<{0}:GetItemsCount runat=server />")]
    public class GetItemsCount : InShopBaseTagProvider
    {
        protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            return Convert.ToInt32(SM.ProcessTag(tagName, parameters).ToString());
        }
    }

    /// <summary>
    /// Returns SM.ActualCollectionUsedQuery as is. No ToolboxData is declared, unlike most tags
    /// here.
    /// </summary>
    public class GetUsedQuery : InShopBaseTagProvider
    {
        protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            return SM.ActualCollectionUsedQuery;
        }
    }

    /// <summary>
    /// Returns SM.ActualCollectionTime as is.
    /// </summary>
    public class GetCollectionTime : InShopBaseTagProvider
    {
        protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            return SM.ActualCollectionTime;
        }
    }   

    /// <summary>
    /// Item tag of PageIndexes with a PageIdentifier string, which is null until set.
    /// </summary>
    [ToolboxData("<{0}:GetPageIndex runat=server/>")]
    public class GetPageIndex : InshopBaseCollectionItemProvider
    {
        private string _PageIdentifier;
        public string PageIdentifier
        {
            get { return _PageIdentifier; }
            set { _PageIdentifier = value; }
        }
    }

    /// <summary>
    /// Collection of page-index items. CollectionItem lists two item names separated by a
    /// semicolon, GetPageIndex and GetPageUrl.
    /// </summary>
    [ToolboxData("<{0}:GetPageIndex runat=server/>")]
    public class PageIndexes : InShopBaseCollectionTagProvider
    {

        /// <summary>
        /// MaxCount starts at 11 through the constructor. Range has no initialiser and starts at 0.
        /// </summary>
        public PageIndexes()
        {            
            MaxCount = 11;
        }

        private int _MaxCount;
        public int MaxCount
        {
            get { return _MaxCount; }
            set { _MaxCount = value; }
        }

        private int _Range;
        public int Range
        {
            get { return _Range; }
            set { _Range = value; }
        }

        private int _PageSize = 0;
        public override int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

        public override string CollectionItem
        {
            get { return "GetPageIndex;GetPageUrl"; }
        }

        /// <summary>
        /// Empty until CreateChildControls copies in an enclosing collection's PagerAction. There
        /// is no setter, so that method is the only place it changes.
        /// </summary>
        private string _CollectionAction = String.Empty;
        public override string CollectionAction
        {
            get { return _CollectionAction; }
        }


        /// <summary>
        /// The action must be resolved before base.CreateChildControls so that the children it
        /// creates see it. The upward search starts at Parent, and this control is itself an
        /// InShopBaseCollectionTagProvider. If no enclosing collection exists, CollectionAction
        /// stays empty and the lookup runs again on the next call.
        /// </summary>
        protected override void CreateChildControls()
        {
            if (String.IsNullOrEmpty(CollectionAction))
            {
                Control container = FindControlRecursiveUp(this.Parent, typeof(Quaretix.InShop.Modules.InShopBaseCollectionTagProvider));
                if (container != null) _CollectionAction = ((Quaretix.InShop.Modules.InShopBaseCollectionTagProvider)container).PagerAction;
            }
            base.CreateChildControls();
        }
    }



    /// <summary>
    /// Stores Direction and DisplayType as plain strings. DoProcessTag only defers to the base
    /// implementation.
    /// </summary>
    [ToolboxData("<{0}:GetProductListOrderingUrl runat=server/>")]
    public class GetProductListOrderingUrl : InShopBaseTagProvider
    {
        private string _Direction;
        public string Direction
        {
            get { return _Direction; }
            set { _Direction = value; }
        }

        private string _DisplayType;
        public string DisplayType
        {
            get { return _DisplayType; }
            set { _DisplayType = value; }
        }

        protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            return base.DoProcessTag(tagName, parameters);
        }
    }

    /// <summary>
    /// Converts the 1-based page index to the number of the first item on that page. For example,
    /// page 3 with page size 20 gives (3 - 1) * 20 + 1 = 41.
    /// </summary>
    [ToolboxData("<{0}:GetFirstItemOnPage runat=server/>")]
    public class GetFirstItemOnPage : InShopBaseTagProvider
    {
        protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            return (SM.ActualCollectionPageIndex - 1) * SM.ActualCollectionPageSize + 1;
        }
    }

    /// <summary>
    /// Gives page index times page size, capped at the total item count so a short last page
    /// reports its real end. For example, page 3, size 20 and 45 items gives 60, capped to 45. With
    /// 0 items this gives 0 while GetFirstItemOnPage gives 1.
    /// </summary>
    [ToolboxData("<{0}:GetLastItemOnPage runat=server/>")]
    public class GetLastItemOnPage : InShopBaseTagProvider
    {
        protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            int lastItemOnPage = SM.ActualCollectionPageIndex * SM.ActualCollectionPageSize;

            if (lastItemOnPage > SM.ActualCollectionItemsCount) return SM.ActualCollectionItemsCount;

            return lastItemOnPage;
        }
    }

    [ToolboxData("<{0}:GetPageCount runat=server/>")]
    public class GetPageCount : InShopBaseTagProvider
    {
        protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            return SM.ActualCollectionPageCount;
        }
    }


    /// <summary>
    /// Builds the pager as one HTML string: the current page as a span with class
    /// selectedpageindex, other pages as links, and NextString links that jump past either end of
    /// the visible window.
    /// </summary>
    [ToolboxData("<{0}:PageIndexer runat=server/>")]
    public class PageIndexer : InShopBaseTagProvider
    {
      
        /// <summary>
        /// The Category and Bindable attributes here sit on the field _RightPageCount, not on the
        /// RightPageCount property. The value sets how many page numbers are shown on each side of
        /// the current page, so 4 gives windows of 9.
        /// </summary>
        [Category("Appearance")]
        [Bindable(true)]
        int _RightPageCount = 4;
        public int RightPageCount
        {
            get { return _RightPageCount; }
            set { _RightPageCount = value; }
        }

        /// <summary>
        /// Link text for the jumps just before and just after the visible window of page numbers.
        /// </summary>
        string _NextString = "...";
        public string NextString
        {
            get { return _NextString; }
            set { _NextString = value; }
        }       

        /// <summary>
        /// The enclosing collection is found only to read its CollectionAction. Without one, action
        /// stays empty and the showorders form is never chosen.
        /// </summary>
        protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {            
            Control container = FindControlRecursiveUp(this, typeof(Quaretix.InShop.Modules.InShopBaseCollectionTagProvider));
            Quaretix.InShop.Modules.InShopBaseCollectionTagProvider collectionContainer = ((Quaretix.InShop.Modules.InShopBaseCollectionTagProvider)container);

        	String action = String.Empty;
        	if(collectionContainer != null)
        		action = collectionContainer.CollectionAction;


            int pageCount = SM.ActualCollectionPageCount;
            int currentPageIndex = SM.ActualCollectionPageIndex;

            Hashtable newPageParams = new Hashtable();
            string ret = String.Empty;
            string nextItem;

            // True when neither kind of search constraint is set. In that case page links are
            // friendly level URLs built by CreateFriendlyUrl with "dochangelevel". When
            // constraints exist, the links are dosearch URLs that repeat the search, ordering and
            // ordering type query strings.
            bool searchRequest = (!SM.SearchFilters.HasConstraints && !SM.SearchFilters.HasParamsConstraints);

            // Compared in lower case, so "ShowOrders" and "showorders" both select the plain
            // shop.aspx order-list links.
            bool isOrders = (action.ToLower() == "showorders");


            // At most one of these is filled: Template wins over ViewType. The value is
            // URL-encoded and appended only to dosearch links.
            string templateShopAspx = String.Empty;
            string viewtypeShopAspx = String.Empty;

            if (HttpContext.Current.Request.QueryString["Template"] != null)
                templateShopAspx = "&template=" + HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString["Template"]);
            else if (HttpContext.Current.Request.QueryString["ViewType"] != null)
                viewtypeShopAspx = "&viewtype=" + HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString["ViewType"]);

            // When every page fits in a window of 2 * RightPageCount + 1 (9 by default), all pages
            // 1..pageCount are listed with no jump links. A pageCount of 0 gives an empty string.
            if (pageCount <= _RightPageCount * 2 + 1)
            {
                for (int i = 1; i <= pageCount; i++)
                {
                    if (i == currentPageIndex)
                        ret += "<span class=\"selectedpageindex\">" + i.ToString() + "</span>";
                    else
                    {
                        if (isOrders)
                        {
                            // newPageParams is shared by every link this method builds. Each
                            // branch overwrites "pageindex" before the value is used.
                            newPageParams["pageindex"] = i;
                            ret += "<a href=\"scripts/shop.aspx?action=showorders&pageindex=" + i.ToString() + "\">" + i.ToString() + "</a>";
                        }
                        else if (searchRequest)
                        {                            
                            newPageParams["pageindex"] = i;
                            ret += "<a href=\"" + ShopManager.ShopManager.CreateFriendlyUrl(SM, SM.SelectedLevel, "dochangelevel", newPageParams) + "\">" + i.ToString() + "</a>";
                        }
                        else
                        {
                            nextItem = "scripts/shop.aspx?action=dosearch" + SM.BasicSearchQueryForListingAsString +  SM.OrderingQueryStringAsString+ SM.OrderingTypeQueryStringAsString+"&pageindex=" + i.ToString() + templateShopAspx + viewtypeShopAspx;
                            ret += "<a href=\"" + nextItem + "\">" + i.ToString() + "</a>";
                        }
                    }
                }
            }
            else
            {
                // Window sizing: each side starts at the pages available on it, capped at
                // RightPageCount, and then takes the other side's shortfall. With R=4 and 20
                // pages: current 2 gives left 1 and right 7, so pages 1..9; current 19 gives left
                // 7 and right 1, so pages 12..20; current 10 gives pages 6..14. The window always
                // spans 2R+1 pages.
                int left = currentPageIndex - 1;
                if (left > _RightPageCount)
                {
                    left = _RightPageCount;
                }
                int right = pageCount - currentPageIndex;
                if (right > _RightPageCount) right = _RightPageCount;

                // Keeps the capped left count before left is changed, because the right side's
                // share must be computed from the value before the swap.
                int pom = left;

                left += _RightPageCount - right;
                right += _RightPageCount - pom;

                // Shown only when pages exist before the window. The link goes to the page just
                // before it, so for window 6..14 it points to page 5.
                if (currentPageIndex - left > 1)
                {
                    newPageParams["pageindex"] = currentPageIndex - left - 1;
                    if (isOrders)
                    {
                        ret += "<a href=\"scripts/shop.aspx?action=showorders&pageindex=" + (currentPageIndex - left - 1).ToString() + "\">" + _NextString + "</a>";
                    }
                    else if (searchRequest)
                    {                        
                        ret += "<a href=\"" + ShopManager.ShopManager.CreateFriendlyUrl(SM, SM.SelectedLevel, "dochangelevel", newPageParams) + "\">" + _NextString + "</a>";
                    }
                    else
                    {
                        nextItem = "scripts/shop.aspx?action=dosearch" + SM.BasicSearchQueryForListingAsString + SM.OrderingQueryStringAsString + SM.OrderingTypeQueryStringAsString + "&pageindex=" + (currentPageIndex - left - 1).ToString()  + templateShopAspx + viewtypeShopAspx;
                        ret += "<a href=\"" + nextItem + "\">" + _NextString + "</a>";
                    }
                }

                // Walks the window computed above. Because pageCount exceeds 2R+1, only one side
                // can fall short, so the bounds never leave 1..pageCount.
                for (int i = currentPageIndex - left; i <= currentPageIndex + right; i++)
                {
                    if (i == currentPageIndex)
                        ret += "<span class=\"selectedpageindex\">" + i.ToString() + "</span>";
                    else
                    { 
                        if (isOrders)
                        {
                            newPageParams["pageindex"] = i;
                             ret += "<a href=\"scripts/shop.aspx?action=showorders&pageindex=" + i.ToString() + "\">" + i.ToString() + "</a>";
                        }
                        else if (searchRequest)
                        {                            
                            newPageParams["pageindex"] = i;
                            ret += "<a href=\"" + ShopManager.ShopManager.CreateFriendlyUrl(SM, SM.SelectedLevel, "dochangelevel", newPageParams) + "\">" + i.ToString() + "</a>";
                        }
                        else
                        {
                            nextItem = "scripts/shop.aspx?action=dosearch" + SM.BasicSearchQueryForListingAsString + SM.OrderingQueryStringAsString +SM.OrderingTypeQueryStringAsString+"&pageindex=" + i.ToString() + templateShopAspx + viewtypeShopAspx;
                            ret += "<a href=\"" + nextItem + "\">" + i.ToString() + "</a>";
                        }
                    }
                }

                // The trailing jump goes to the first page after the window. For window 6..14 of
                // 20 that is page 15, and it is omitted when the window already ends at pageCount.
                if (currentPageIndex + right < pageCount)
                {   
                    if (isOrders)
                    {
                        ret += "<a href=\"scripts/shop.aspx?action=showorders&pageindex=" + (currentPageIndex + right + 1).ToString() + "\">" + _NextString + "</a>";
                    }
                    else if (searchRequest)
                    {
                        newPageParams["pageindex"] = currentPageIndex + right + 1;
                        ret += "<a href=\"" + ShopManager.ShopManager.CreateFriendlyUrl(SM, SM.SelectedLevel, "dochangelevel", newPageParams) + "\">" + _NextString + "</a>";
                    }
                    else
                    {
                        nextItem = "scripts/shop.aspx?action=dosearch" + SM.BasicSearchQueryForListingAsString + SM.OrderingQueryStringAsString + SM.OrderingTypeQueryStringAsString + "&pageindex=" + (currentPageIndex + right + 1).ToString() + templateShopAspx + viewtypeShopAspx;
                        ret += "<a href=\"" + nextItem + "\">" + _NextString + "</a>";
                    }
                }
            }
            // The pieces are concatenated with no separators between them, so any spacing between
            // page numbers must come from CSS or the surrounding template.
            return ret;
        }
    }



     /// <summary>
     /// Returns SM.ActualCollectionPageSize, the same factor GetFirstItemOnPage and
     /// GetLastItemOnPage use.
     /// </summary>
     [ToolboxData("<{0}:GetPageSize runat=server/>")]
    public class GetPageSize : InShopBaseTagProvider
    {
        protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            return SM.ActualCollectionPageSize;
        }
    }


    // kontejner pro nic nedelajici tagy
    public class LayoutContainer : System.Web.UI.WebControls.WebControl, System.Web.UI.INamingContainer
    {
        /// <summary>
        /// Both overrides write nothing, so WebControl emits no wrapping element of its own and
        /// only the child content is rendered. INamingContainer still gives the children their own
        /// ID scope.
        /// </summary>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
        }
        public override void RenderEndTag(HtmlTextWriter writer)
        {
        }
    }

}
