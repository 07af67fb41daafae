/*
 * Base web control for shop tags that render a data collection through header, body, footer and
 * empty templates. When child controls are built, it asks SM.ProcessCollectionTag for the
 * collection and paging values. It then either reuses cached HTML or renders the header, one body
 * per item up to PageSize, and the footer into a string. The finished HTML replaces the template
 * containers as literal controls. Parameters of an enclosing call template are placed in the page
 * cache around this work. SM.TagCachingContext and SM.CurrentProductItem are shared with nested
 * tags and are restored afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;

using Quaretix.InShop.ShopManager;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;
using System.Reflection;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Summary description for BaseTags.
	/// </summary>
	public class InShopBaseCollectionTagProvider : WebControl, INamingContainer
	{

		/*	zajistuje nahrazeni HTML tagu a vytvoreni obsahu TAGu	*/
        
        private string _Size = string.Empty;
                
        /// <summary>
        /// Text value. DoProcessCollectionTag copies it into PageSize when it parses as an int; a
        /// value such as "abc" is ignored.
        /// </summary>
        [Bindable(true), Category("Appearance"), ParsingType(ParseType.TEXT)]
            public string Size
            {
                get { return _Size; }
                set { _Size = value; }
            }

        /// <summary>
        /// PageSize bounds the body loop, and DoProcessCollectionTag overwrites these fields from
        /// the collection result. PageIdx and PageSize also become part of the cache key.
        /// </summary>
        private int _PageSize;
        private int _PageCount;
        private int _PageIdx;

		/// <summary>
		/// A value of zero or less renders no body items, though the header and footer still render
		/// when the collection has items.
		/// </summary>
		[NotParseable(true)]
		public virtual int PageSize
		{
			get { return _PageSize; }
			set { _PageSize = value; }
		}

		[NotParseable(true)]
		public int PageCount
		{
			get { return _PageCount; }
			set { _PageCount = value; }
		}
        
        [NotParseable(true)]
		public int PageIdx
		{
			get { return _PageIdx; }
			set { _PageIdx = value; }
		}
		
		
		/// <summary>
		/// Set from the return value of SM.ProcessCollectionTag. It is used to lock the collection
		/// while the Empty template renders and to remove the collection afterwards.
		/// </summary>
		protected string identity;

		// Obsah jednotlivych tagu

		private ITemplate tagHeader;
		private ITemplate tagBody;
		private ITemplate tagFooter;
		private ITemplate empty;

		/// <summary>
		/// Browsable(false) keeps each template property out of the list that getProperties builds.
		/// </summary>
		[Browsable(false), DefaultValue((string)null), PersistenceModeAttribute(PersistenceMode.InnerProperty)]
		public ITemplate TagHeader
		{
			get
			{
				return tagHeader;
			}
			set
			{
				tagHeader = value;
			}
		}

        [Browsable(false), DefaultValue((string)null), PersistenceModeAttribute(PersistenceMode.InnerProperty)]
		public ITemplate TagBody
		{
			get
			{
				return tagBody;
			}
			set
			{
				tagBody = value;
			}
		}

        [Browsable(false), DefaultValue((string)null), PersistenceModeAttribute(PersistenceMode.InnerProperty)]
		public ITemplate TagFooter
		{
			get
			{
				return tagFooter;
			}
			set
			{
				tagFooter = value;
			}
		}

        [Browsable(false), DefaultValue((string)null), PersistenceModeAttribute(PersistenceMode.InnerProperty)]
		public ITemplate Empty
		{
			get
			{
				return empty;
			}
			set
			{
				empty = value;
			}
		}



		private Quaretix.InShop.ShopManager.ShopManager _SM;
		/// <summary>
		/// Lazily takes the ShopManager from the current page when the handler implements
		/// IInShopBasePage, otherwise creates a new one.
		/// </summary>
		public Quaretix.InShop.ShopManager.ShopManager SM
		{
			get
			{
				// Resolved once per control instance and needs HttpContext.Current; later reads
				// return the same manager.
				if (_SM == null)
				{
					IHttpHandler currentHandler = HttpContext.Current.CurrentHandler;
					if (currentHandler is IInShopBasePage)
						_SM = (currentHandler as IInShopBasePage).ShopManager;
					else
						_SM = new Quaretix.InShop.ShopManager.ShopManager();
				}

				return _SM;
			}
		}


		/// <summary>
		/// Null until DoProcessCollectionTag has run.
		/// </summary>
		public string _TAGIDENT
		{
			get
			{
				return identity;
			}
		}


		/*	zakladni vlastnosti	*/
		public virtual string CollectionItem { get { return ""; } }
		/// <summary>
		/// Subclasses override these; the base returns empty strings, and PagerAction falls back to
		/// CollectionAction.
		/// </summary>
		public virtual string CollectionAction { get { return ""; } }
		public virtual string ParentCollectionAction { get { return ""; } }
        public virtual string PagerAction { get { return CollectionAction; } }



        /// <summary>
        /// The setter also records that a value was given explicitly. Otherwise
        /// CreateChildControlsInternal sets it to true only when the product list display type is
        /// "pricelist". When false, the header HTML becomes a separate literal in front of the
        /// body.
        /// </summary>
        [Bindable(true)]
        public bool ShowFormBeforeHeader
        {
            get
            {
                return _ShowFormBeforeHeader;
                
            }
            set
            {
                _ShowFormBeforeHeader = value;
                _ShowFormBeforeHeaderIsSett = true;
            }
        }
        protected bool _ShowFormBeforeHeader = true;
        protected bool _ShowFormBeforeHeaderIsSett = false;

        /// <summary>
        /// Holds SM.CurrentProductItem while the body loop runs, so it can be put back afterwards.
        /// </summary>
        private SelectedProduct parentProduct = null;

		
		/*	rozhrani k datovemu zdroji	*/
        private IInShopCollection datasource;

        [NotParseable(true)]
		public IInShopCollection DataSource 
		{
			get { return datasource; }
			set { datasource = value; }
		}
		
		#region ---------------------------------- STATICKE FUNKCE ---------------------------------
        /// <summary>
        /// Walks up the Parent chain, including the control itself, and returns the first control
        /// implementing ICalledTemplate, or null when none is found.
        /// </summary>
        public static System.Web.UI.Control FindParentCallTemplate(System.Web.UI.Control control)
	    {
		    if (control == null)
			    return control;
		    if (control is ICalledTemplate)
			    return control;
    		
		    return FindParentCallTemplate(control.Parent);		
	    }

		#endregion


		#region --------------------------- VIRTUALNI A OVERRIDE METODY ----------------------------
		protected override void OnInit(System.EventArgs e)
		{
			// Turned off before base.OnInit runs, so this tag keeps no view state.
			this.EnableViewState = false;
  
			base.OnInit(e);
		}

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

        }

		/// <summary>
		/// The base uses an empty identity; InshopBaseSubCollectionProvider asks SM for one
		/// instead.
		/// </summary>
		protected virtual string GetCollectionIdentity()
		{
			return String.Empty;
		}


		protected override void Render(HtmlTextWriter writer)
		{
            // Building child controls here renders the templates into literals, so base.Render
            // only writes that prepared HTML.
            this.EnsureChildControls();

            base.Render(writer);
		}

		/// <summary>
		/// Left empty so no wrapping element is written around the content, only the children.
		/// </summary>
		public override void RenderBeginTag(HtmlTextWriter writer)
		{
		}

		public override void RenderEndTag(HtmlTextWriter writer)
		{
		}

		public override ControlCollection Controls
		{
			get
			{
				// Any access to Controls triggers the build, including the Controls.Clear and Add
				// calls during rendering.
				EnsureChildControls();
				return base.Controls;
			}
		}

		/// <summary>
		/// The inner literal goes here when the collection has items. Subclasses can redirect it,
		/// while a split header literal stays in this control's own Controls.
		/// </summary>
		protected virtual ControlCollection GetTopControl()
		{
            return Controls;
		}






		/// <summary>
		/// Called before each body template is instantiated, with the data source positioned on the
		/// current item. ResetCurrentItem runs once Next() reports the end. Both do nothing in the
		/// base.
		/// </summary>
		protected virtual void SetCurrentItem(IInShopCollection DataSource)
		{
		}


		protected virtual void ResetCurrentItem()
		{
		}
		#endregion


		#region record the parameters passed to the tag
        /// <summary>
        /// Static, so it is shared by every instance and request. It is keyed by concrete type and
        /// locked on itself.
        /// </summary>
        protected static Dictionary<Type, PropertyInfo[]> _propertiesList = new Dictionary<Type, PropertyInfo[]>();


		/// <summary>
		/// Skips names already in the table, so when types are walked from the derived type upward
		/// the most derived declaration wins. It also drops properties whose first
		/// BrowsableAttribute says false, and those named Controls or SM.
		/// </summary>
		private static void appendProperties(Dictionary<string, PropertyInfo> table, List<PropertyInfo> list, PropertyInfo[] arr)
		{
			foreach (PropertyInfo property in arr)
			{
				if (!table.ContainsKey(property.Name))
				{
					bool bUse = true;
					object[] attrs = property.GetCustomAttributes(typeof(BrowsableAttribute), true);
					if (attrs != null && attrs.Length > 0)
					{
						BrowsableAttribute battr = attrs[0] as BrowsableAttribute;
						bUse = battr.Browsable;
					}
					if (bUse && property.Name != "Controls" && property.Name != "SM")
					{
						table.Add(property.Name, property);
						list.Add(property);
					}
				}
			}
		}


        private PropertyInfo[] getPropertyInfoList()
        {
            Type thisType = GetType();
            lock (_propertiesList)
            {
                PropertyInfo[] cached;
                if (_propertiesList.TryGetValue(thisType, out cached))
                    return cached;
            }
            return null;
        }
        /// <summary>
        /// Returns the cached array for this runtime type, or builds one by walking from GetType()
        /// up to and including this base class.
        /// </summary>
        public virtual PropertyInfo[] getProperties()
        {
            PropertyInfo[] arr = getPropertyInfoList();
            if (arr != null)
                return arr;

            //tvorba vlastniho obsahu
            Dictionary<string, PropertyInfo> table = new Dictionary<string, PropertyInfo>();
            List<PropertyInfo> list = new List<PropertyInfo>();
            PropertyInfo[] declaredProperties = null;
            Type current = GetType();
            Type origin = current;
            do
            {
                // DeclaredOnly returns each level's own properties, so WebControl members are
                // never collected. An overridden virtual property appears at several levels and is
                // deduplicated by the table.
                declaredProperties = current.GetProperties(BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance);
                appendProperties(table, list, declaredProperties);

                if (current == typeof(InShopBaseCollectionTagProvider))
                    break;

                current = current.BaseType;
            }
            while (true);

            arr = list.ToArray();
            
            // The lock object is the shared dictionary; concurrent builders may compute the list
            // twice, and the last one wins through the overwrite below.
            lock (_propertiesList)
            {
                if (!_propertiesList.ContainsKey(origin))
                    _propertiesList.Add(origin, arr);
                else
                    _propertiesList[origin] = arr;
            }
            return arr;
        }
		#endregion


        #region ------------------------------ VYPOCET OBSAHU ------------------------------------------
        protected override void CreateChildControls()
        {
            CreateChildControlsInternal();
        }

        /// <summary>
        /// Serializable cache entry holding the rendered HTML, when it was made, how long rendering
        /// took, the item IDs and the template paths that produced it.
        /// </summary>
        [Serializable]
        public class CachedCollectionTag
        {
            public CachedCollectionTag()
            { 
                CreationTime = System.DateTime.Now;
            }

            public CachedCollectionTag(string content, CollectionTagCachingContext cachingContext)
            {
                CreationTime = System.DateTime.Now;
                // StartTime comes from the caching context created before rendering, so this
                // measures the render time. It decides the cache priority in SaveToCache.
                CreationDuration = CreationTime - cachingContext.StartTime;
                Content = content;
                UsedTemplates = cachingContext.UsedTemplates;
            }


            private List<int> _idList;
            public List<int> IDList
            {
                get { return _idList; }
                set { _idList = value; }
            }

            private DateTime _creationTime;
            public DateTime CreationTime
            {
                get { return _creationTime; }
                set { _creationTime = value; }
            }

            private TimeSpan _creationDuration;
            public TimeSpan CreationDuration
            {
                get { return _creationDuration; }
                set { _creationDuration = value; }
            }

            private string _content;
            public string Content
            {
                get { return _content; }
                set { _content = value; }
            }

            private List<string> _usedTemplates;
            public List<string> UsedTemplates
            {
                get { return _usedTemplates; }
                set { _usedTemplates = value; }
            }
        }


        public enum EnumTagCachingMode
        { 
            disabled,
            enabled,
            auto
        }
        /// <summary>
        /// The base returns disabled, so only subclasses that override this ever read or write the
        /// cache.
        /// </summary>
        protected virtual EnumTagCachingMode getTagCachingMode()
        { 
            return EnumTagCachingMode.disabled;
        }


        /// <summary>
        /// Works only for BasicCollection sources. It looks up the entry under the same key
        /// SaveToCache uses. On a hit whose templates are unchanged, it replaces the children with
        /// the cached HTML and returns true so rendering is skipped.
        /// </summary>
        protected bool LoadFromCache()
        {
            if (DataSource == null)
                return false;
            if (!(DataSource is BasicCollection))
                return false;

            BasicCollection coll = DataSource as BasicCollection;
            string hashCode = getCacheHashCode(coll);

            // This prefix must match the one built in SaveToCache, or saved entries would never be
            // found.
            string objectType = typeof(CachedCollectionTag).ToString().ToUpper();
            objectType = string.Format("$$__{0}_&_", objectType);

            // The account and language are part of the lookup, so entries are kept separately per
            // account and language.
            int accountId = SM.BusinessCore.UserSession.IDAccount;
            int languageId = SM.ActualLanguageID;

            object objOut = SM.CacheManager.Get(objectType, hashCode, accountId, languageId, 0, 0, 0);
            if (objOut != null && objOut is CachedCollectionTag)
            {
                CachedCollectionTag outputData = objOut as CachedCollectionTag;

                bool updateCache;
                bool isRefresh = getIsRefreshRequired(outputData, out updateCache);

                if (!isRefresh)
                { 
                    LiteralContainer iContainer = new LiteralContainer();
                    iContainer.Text = outputData.Content;

                    Controls.Clear();
                    IncludeContainer(iContainer);

                    // Lets an override of getIsRefreshRequired extend an entry's life by stamping
                    // a new creation time and saving it again.
                    if (updateCache)
                    { 
                        outputData.CreationTime = DateTime.Now;
                        SaveToCache(hashCode, outputData);
                    }

                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Maps each template path to a file and reports a change when its last write time is at or
        /// after the cached time. Missing files, a null list or a missing Page all count as
        /// unchanged.
        /// </summary>
        private bool getIsTemplatesModified(DateTime cachedTime, List<string> usedTemplates)
        {
            if (usedTemplates == null)
                return false;
            if (Page == null)
                return false;

            foreach (string templatePath in usedTemplates)
            {
                string fileName = Page.MapPath(templatePath);
                if (File.Exists(fileName))
                {
                    DateTime lastWrite = File.GetLastWriteTime(fileName);
                    if (lastWrite >= cachedTime)
                        return true;
                }
            }
            return false;
        }
        protected virtual bool getIsRefreshRequired(CachedCollectionTag cachedData, out bool updateCache)
        {
            updateCache = false;
            return getIsTemplatesModified(cachedData.CreationTime, cachedData.UsedTemplates);
        }

        /// <summary>
        /// For example, hash "H", PageSize 10, PageIdx 2, template "/t/a.htm" and UniqueID "u" give
        /// "H$Page=2-10$Template=/t/a.htm$$u". The page part is left out when PageSize is 0 or
        /// less.
        /// </summary>
        private string getCacheHashCode(BasicCollection coll)
        {
            string hashCode = coll.getHash();
            if (PageSize > 0)
                hashCode += "$Page=" + PageIdx.ToString() + "-" + PageSize.ToString();

            string currentTemplatePath = getCurrentTemplate();
            if (!string.IsNullOrEmpty(currentTemplatePath))
                hashCode += "$Template=" + currentTemplatePath;
            hashCode += "$$" + this.UniqueID;
            return hashCode;
        }
        /// <summary>
        /// Prefers the template of the nearest including ancestor and falls back to
        /// SM.CurrentTemplate when that is null or empty.
        /// </summary>
        private string getCurrentTemplate()
        {
            string templatePath = getParentTemplatePath();
            if (string.IsNullOrEmpty(templatePath))
                templatePath = SM.CurrentTemplate;

            return templatePath;
        }
        /// <summary>
        /// Stops at the first IncludeTagProvider with a non-empty UsedTemplatePath, or at an
        /// EvaluateTagProvider whose runtime class name is exactly "CallTemplate". For the latter,
        /// TemplatePath is read by reflection and may come back empty.
        /// </summary>
        private string getParentTemplatePath()
        { 
            for (Control tag = this.Parent; tag != null; tag = tag.Parent)
            { 
                //  - vyzkoumava of nejake zdroje se muze plnit tento tag
                //      * include
                //      * call template

                if (tag is IncludeTagProvider)
                {
                    if (!string.IsNullOrEmpty((tag as IncludeTagProvider).UsedTemplatePath))
                        return (tag as IncludeTagProvider).UsedTemplatePath;
                }

                if (tag is EvaluateTagProvider)
                {
                    string className = tag.GetType().Name;
                    if (className == "CallTemplate")
                    {
                        System.Reflection.PropertyInfo pi = tag.GetType().GetProperty("TemplatePath");
                        if (pi != null)
                            return (string)pi.GetValue(tag, null);
                    }
                }
                
                
            }
            return null;
        }
        private bool SaveToCache(string content, CollectionTagCachingContext cachingContext)
        {
            if (DataSource == null)
                return false;
            if (!(DataSource is BasicCollection))
                return false;

            CachedCollectionTag contentData = new CachedCollectionTag(content, cachingContext);
            // The IDs are copied separately because the constructor copies only the content, the
            // timing and the templates.
            contentData.IDList = cachingContext.IDList;
            return SaveToCache(contentData);
        }
        private bool SaveToCache(CachedCollectionTag saveData)
        {
            BasicCollection coll = DataSource as BasicCollection;
            string hashCode = getCacheHashCode(coll);
            return SaveToCache(hashCode, saveData);
        }
        private bool SaveToCache(string hashCode, CachedCollectionTag saveData)
        {
            string objectType = typeof(CachedCollectionTag).ToString().ToUpper();
            objectType = string.Format("$$__{0}_&_", objectType);

            int accountId = SM.BusinessCore.UserSession.IDAccount;
            int languageId = SM.ActualLanguageID;

            // Entries expire after 20 minutes, or 720 minutes for anonymous users. Renders that
            // took longer than 1000 ms get priority 1 instead of 2.
            int havekeepIntervalMin = 20;
            if (SM.IsAnonymousUser)
                havekeepIntervalMin = 12 * 60;

            int priority = 2;
            if (saveData.CreationDuration.TotalMilliseconds > 1000)
                priority = 1;

            return SM.CacheManager.Add(objectType,
                                       hashCode,
                                       saveData,
                                       accountId,
                                       languageId,
                                       0,
                                       0,
                                       0,
                                       priority, DateTime.Now.AddMinutes(havekeepIntervalMin),
                                       Quaretix.InShop.Misc.Cache.CacheType.Memory);
        }


        /// <summary>
        /// Returns false as written, so in auto mode a cached entry can be loaded but
        /// RenderControlsInternal saves nothing.
        /// </summary>
        private bool detectIsCachingPossible()
        { 
            if (SM.TagCachingContext != null)
            { 
            }

            return false;
        }

        private void RenderControls()
        {
            EnumTagCachingMode cachingMode = getTagCachingMode();
            bool lookForInner = false;
            // Only enabled and auto modes try the cache; a miss or a required refresh falls
            // through to a full render.
            if ( cachingMode == EnumTagCachingMode.enabled || cachingMode == EnumTagCachingMode.auto)
            { 
                lookForInner = LoadFromCache();
            }
            
            if (!lookForInner)
                RenderControlsInternal(cachingMode);
        }

        private void IncludeContainer(LiteralContainer container)
        { 
            if (container != null)
                Controls.Add(container);
        }

        private void RenderControlsInternal(EnumTagCachingMode cachingMode)
        {
            // Kept so the finally block can restore whatever context an enclosing tag had set.
            ITagCachingContext outerCachingContext = SM.TagCachingContext;
            
            CollectionTagCachingContext innerContext = null;
            List<int> innerIDList = null;

            if (cachingMode != EnumTagCachingMode.disabled)
            {
                // Only a tag with no context already active becomes the cache owner and collects
                // IDs. A tag rendered inside another caching tag turns its own caching off, so its
                // HTML is cached as part of the outer tag's.
                if (SM.TagCachingContext == null)
                {
                    innerContext = createTagCachingContext();
                    innerIDList = new List<int>();
                    SM.TagCachingContext = innerContext;

                    
                }
                else 
                {
                    cachingMode = EnumTagCachingMode.disabled;
                }
            }

            try
            { 
                int iItemCount = 0;
                StringBuilder tagContent = new StringBuilder();

                string outerContent = string.Empty;

                StringWriter stringWriter = new StringWriter(tagContent);
                HtmlTextWriter writer = new HtmlTextWriter(stringWriter);
                LiteralControl outerControl = null;

                try
                {
                    // Count may run the query. An ESQLError is written as an HTML-encoded comment
                    // and disables caching, and with the count left at 0 the Empty template is
                    // used.
                    iItemCount = DataSource.Count;
                }
                catch (ESQLError sqle)
                {
                    tagContent.AppendLine(String.Format("<!--{0}-->", HttpUtility.HtmlEncode(sqle.Message)));
                    cachingMode = EnumTagCachingMode.disabled;
                }


                if (iItemCount > 0)
                {
                    if (TagHeader != null)
                    {
                        Container headerContainer = new Container();
                        TagHeader.InstantiateIn(headerContainer);
                        // Each template container is added to the tree before it renders and is
                        // removed again by Controls.Clear, so only the literals remain.
                        Controls.Add(headerContainer);
                        headerContainer.RenderControl(writer);
                    }
                    
                    if (!_ShowFormBeforeHeader)
                    {
                        if (cachingMode != EnumTagCachingMode.disabled)
                        {
                            // The header text is kept in outerContent only when caching, so the
                            // saved entry still includes the header.
                            outerContent = tagContent.ToString();
                            outerControl = new LiteralControl(outerContent);
                        }
                        else
                            outerControl = new LiteralControl(tagContent.ToString());
                        
                        // A fresh builder and writer are used from here, so body and footer HTML
                        // end up in resContent, separate from the header literal.
                        writer.Close();
                        tagContent = new StringBuilder();
                        stringWriter = new StringWriter(tagContent);
                        writer = new HtmlTextWriter(stringWriter);
                    }

                    parentProduct = SM.CurrentProductItem;

                    // With PageSize 10 and 3 items, bodies render for items 1 to 3. Next() then
                    // returns false, ResetCurrentItem runs and the loop ends.
                    for (int idx = 1; idx <= PageSize; ++idx)
                    {
                        SetCurrentItem(DataSource);

                        //  - print body collection
                        if (TagBody != null)
                        {
                            Container bodyContainer = new Container();
                            TagBody.InstantiateIn(bodyContainer);
                            // Primary keys are gathered only while this tag owns the caching
                            // context, that is, when innerIDList exists.
                            if (innerIDList != null && DataSource is BasicCollection && DataSource.Count > 0 && idx < DataSource.Count)
                            {
                                int currentID = (DataSource.CurrentItem() as BaseBusinessObject).PrimaryKey;
                                innerIDList.Add(currentID);
                            }

                            Controls.Add(bodyContainer);
                            bodyContainer.RenderControl(writer);
                        }
                        else
                        {
                        }

                        if (DataSource.Next() == false)
                        {
                            ResetCurrentItem();
                            break;
                        }
                    }

                    // Restores the product that was current before the loop, so nested templates
                    // don't leave it changed for the enclosing tag.
                    SM.CurrentProductItem = parentProduct;

                    // Přetížení serverů - tabulka selektů narůstá, je potřeba provést zamezení zapisování vybraných tabulek
                    if (datasource is BasicCollection)
                    {
                        BasicCollection collection = datasource as BasicCollection;
                        // Only ObjectDataList collections are stored here. Product collections
                        // that DoProcessCollectionTag switched to ObjectAttributes are therefore
                        // skipped.
                        if (collection.AttributesCachingEnabled && collection.CanBeCached() && collection.CachingType == BasicCollection.EnumCollectionCachingType.ObjectDataList && !collection.IsRandom)
                        {
                            collection.SaveCollectionToCache(BasicCollection.EnumCollectionCachingType.ObjectDataList);
                        }
                    }

                    if (TagFooter != null)
                    {
                        Container footerContainer = new Container();
                        TagFooter.InstantiateIn(footerContainer);
                        Controls.Add(footerContainer);
                        footerContainer.RenderControl(writer);
                    }
                }
                else
                {
                    if (Empty != null)
                    {
                        try
                        {
                            // The _SM field is already filled, because DoProcessCollectionTag went
                            // through SM. The finally block unlocks even when the template throws.
                            _SM.LockOrUnLockCollection(identity, true);

                            Container emptyContainer = new Container();
                            Empty.InstantiateIn(emptyContainer);
                            Controls.Add(emptyContainer);
                            emptyContainer.RenderControl(writer);
                        }
                        finally
                        {
                            _SM.LockOrUnLockCollection(identity, false);
                        }
                    }
                }

                string resContent = tagContent.ToString();
                LiteralControl innerControl = new LiteralControl(resContent);

                // Leaves only the optional header literal and the content literal. With items, the
                // content goes to GetTopControl; otherwise it goes to this control.
                Controls.Clear();
                if (outerControl != null)
                    Controls.Add(outerControl);
                
                if (iItemCount > 0)
                    GetTopControl().Add(innerControl);
                else
                    Controls.Add(innerControl);

                

                bool isCachingPossible = false;
                switch (cachingMode)
                { 
                    case EnumTagCachingMode.enabled:
                        isCachingPossible = true;
                        break;

                    case EnumTagCachingMode.auto:
                        isCachingPossible = detectIsCachingPossible();
                        break;

                }

                if (isCachingPossible)
                {
                    innerContext.IDList = innerIDList;

                    // outerContent is empty unless the header was split off; otherwise the header
                    // is already inside resContent.
                    SaveToCache(outerContent + resContent, innerContext);
                }
            }
            finally 
            {
                // The context is handed back only if this tag installed it, so an outer tag's
                // context is never replaced.
                if (SM.TagCachingContext != null && SM.TagCachingContext == innerContext)
                    SM.TagCachingContext = outerCachingContext;
            }

            



        }
		

        internal virtual CollectionTagCachingContext createTagCachingContext()
        { 
            CollectionTagCachingContext context = new CollectionTagCachingContext();

            // The template path recorded here ends up in UsedTemplates and is checked for changes
            // when the entry is loaded.
            string currentTemplatePath = getCurrentTemplate();
            if (!string.IsNullOrEmpty(currentTemplatePath))
                context.AddTemplatePath(currentTemplatePath);

            return context;
        }
        

		#endregion






        //blokove pridavani prvku dle vlastnosti collectionitem, tagcontent
        protected virtual void DoProcessCollectionTag()
        {
            //Doplnění PageSize ze atributu Size
            if (this.Size != string.Empty)
            {
                // Applied before SM.GetTagParams(this) runs. When ProcessCollectionTag returns a
                // result, its PageSize replaces this value.
                int iSize;
                if (int.TryParse(this.Size, out iSize))
                    this.PageSize = iSize;
            }

            InshopCollectionItem outRes = null;
            identity = SM.ProcessCollectionTag(
                        this.GetType().Name,
                        CollectionItem,
                        GetCollectionIdentity(),
                        SM.GetTagParams(this),
                        out outRes
                        );

            // When no result comes back, DataSource stays null and CreateChildControlsInternal
            // shows the last error instead.
            if (outRes != null)
            {
                DataSource = outRes.Collection;

                this.PageCount = outRes.PageCount;
                this.PageSize = outRes.PageSize;

                if (outRes.Collection is BasicCollection)
                {
                    BasicCollection coll = outRes.Collection as BasicCollection;
                    // Product collections with attribute caching switch to ObjectAttributes. The
                    // ObjectDataList save after the body loop then no longer applies to them.
                    if (coll.SubItemType == typeof(SelectedProduct) && coll.AttributesCachingEnabled)
                    { 
                        coll.CachingType = BasicCollection.EnumCollectionCachingType.ObjectAttributes;
                    }
                }
            }
        }


		#region ------------------------ TAG --------------------------
		/*	tady bude konstrukce tagu po kouskach	*/

		private void CreateChildControlsInternal()
		{
            ICalledTemplate callTemplate = null;
            // Pushes the call template's current parameters into the page cache for the duration
            // of this build. The finally block puts the parent's parameters back.
            callTemplate = InShopBaseCollectionTagProvider.FindParentCallTemplate(this) as ICalledTemplate;
            if (callTemplate != null)
            {
                SM.SaveDataToPageCache("CallTemplateParameters", callTemplate.CurrentParameters);
            }
            try
            {

                DoProcessCollectionTag();

                // An explicit ShowFormBeforeHeader value wins; otherwise it depends on the current
                // list display type.
                if (!_ShowFormBeforeHeaderIsSett)
                    _ShowFormBeforeHeader = SM.ActualProductListDisplayType.ToLower() == "pricelist";

                this.Controls.Clear();
                if (DataSource != null)
                {
                    RenderControls();
                }
                else
                {
                    // Shows the user message, then the exception message when it differs, then the
                    // stack trace. Each part is HTML-encoded and they are joined with <br />.
                    Error lastError = SM.GetLastError();
                    if (lastError != null)
                    {
                        string userMessage = string.Empty;
                        if (!string.IsNullOrEmpty(lastError.UserMessage))
                            userMessage += lastError.UserMessage;
                        string errorMessage = HttpUtility.HtmlEncode(userMessage);
                        if (lastError.LastException != null && lastError.LastException.Message != userMessage)
                        {
                            if (!string.IsNullOrEmpty(errorMessage))
                                errorMessage += "<br />";
                            errorMessage += HttpUtility.HtmlEncode(lastError.LastException.Message);
                        }

                        string stackTrace = lastError.LastException != null ? HttpUtility.HtmlEncode(lastError.LastException.StackTrace) : string.Empty;
                        LiteralControl lErrorText = new LiteralControl(errorMessage + "<br />" + stackTrace);
                        this.Controls.Add(lErrorText);
                    }
                }

                // Odstranim vse, co se tyka tag ctiverce
                SM.RemoveCollectionFromTable(identity);
            }
            finally 
            { 
                if (callTemplate != null)
                {
                    // Runs even when processing throws, so sibling tags see the enclosing
                    // parameters again.
                    SM.SaveDataToPageCache("CallTemplateParameters", callTemplate.ParentParameters);
                }
            }
		}
		#endregion

        /// <summary>
        /// Checks ctrl itself before its parents and returns null when no ancestor has the id.
        /// </summary>
        protected Control FindControlRecursiveUp(Control ctrl, string id)
        {
            if (ctrl == null)
                return null;
            if (ctrl.ID == id)
                return ctrl;

            return FindControlRecursiveUp(ctrl.Parent, id);
        }

        protected Control FindControlRecursiveUp(Control ctrl, Type RequestedBaseType)
        {
            if (ctrl == null)
                return null;
            // IsSubclassOf ignores an exact type match, so only controls of a strictly derived
            // type are returned.
            if (ctrl.GetType().IsSubclassOf(RequestedBaseType))
                return ctrl;

            return FindControlRecursiveUp(ctrl.Parent, RequestedBaseType);
        }

        /// <summary>
        /// Depth-first search that returns the first match. The container must not be null.
        /// </summary>
        protected Control FindControlRecursiveDown(Control container, string id)
        { 
            if (container.ID == id)
                return container;

            foreach (Control c in container.Controls)
            {
                if (c.ID == id)
                    return c;
                if (c.HasControls())
                {
                    Control found = FindControlRecursiveDown(c, id);

                    if (found != null && found.ID == id)
                        return found;
                }
            }
            return null;
        }
	}

    /// <summary>
    /// Collection tag whose collection identity comes from SM.GetCollectionIdentity. It also adds a
    /// Restrictions text attribute.
    /// </summary>
    public class InshopBaseSubCollectionProvider : InShopBaseCollectionTagProvider
    {
        #region --- SYSTEMOVE ATRIBUTY

        private string _Restrictions = string.Empty;
        [Bindable(true), Category("Data"), ParsingType(ParseType.TEXT)]
        public string Restrictions
        {
            get { return _Restrictions; }
            set { _Restrictions = value; }
        }

        #endregion

        #region --- ZDEDENE ATRIBUTY

        protected override string GetCollectionIdentity()
        {
            return SM.GetCollectionIdentity();
        }

        #endregion

        #region --- ZDEDENE METODY

        protected override void Render(HtmlTextWriter writer)
        {
            this.EnsureChildControls();

            base.Render(writer);
        }


        #endregion
    }

        


}
