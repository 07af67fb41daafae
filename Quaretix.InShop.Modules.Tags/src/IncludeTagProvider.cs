/*
 * Resolves a template file for this control, either from an explicit TemplatePath (which tag
 * parameters can override) or from the page layout's position map, and builds child controls from
 * that file by its extension. .ascx files can be rendered to a string and cached, instantiated as
 * a live template, or (with Truncate) read as text with tags stripped. .html, .htm and .txt files
 * are parsed as markup, and image files become an Image control. SM.CurrentTemplate is switched to
 * the included file while children are built and restored afterwards. A parent walk over
 * IIncludedTemplate containers stops a template from including itself, and a reflection helper
 * caches each runtime type's public browsable properties.
 */
using System;
using System.Web;
using System.Web.UI;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;
using static Quaretix.InShop.Misc.GlobalConstants;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.General;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;

namespace Quaretix.InShop.Modules {
    /// <summary>
    /// Being an INamingContainer gives the IDs of controls from included templates their own naming
    /// scope under this control.
    /// </summary>
    public class IncludeTagProvider : Control, INamingContainer {
        /// <summary>
        /// When no TemplatePath is set, DoProcessTag uses this value's enum name as the key into
        /// LayoutInfo.TemplatesPath.
        /// </summary>
        TemplatePosition _templatePosition = TemplatePosition.NONE;
        string _templatePath = string.Empty;
        /// <summary>
        /// Filled by CreateChildControls with whatever DoProcessTag resolved, so it stays empty
        /// when resolution failed or found nothing.
        /// </summary>
        string _usedTemplatePath = string.Empty;

		// P÷íznak jestli se má nahrazovat klasický HTML kód za vložené obsahy
		bool _Truncate = false;

        // p÷íznak jestli se má používat cache pro templaty
        string _cachingEnabled = "false";

        // maximální poèet cached versions
        string _maxCachedVersions = "1";

        // p÷íznak jestli templatu v cache identifikovat pro v¿ech reseller·m 
        string _cachingForLevel = "false";
        // p÷íznak jestli templatu v cache identifikovat pro v¿echna oddìlení 
        string _cachingForDepartment = "false";

        // set when the last RenderFromTemplate call ended with an error
        bool _renderFailed = false;

        /// <summary>
        /// Resolved lazily by SM and set back to null at the end of CreateChildControls, so the
        /// next access resolves it again from the current handler.
        /// </summary>
        ShopManager.ShopManager _SM;
        /// <summary>
        /// Static, so it is shared by every instance on every request; all reads and writes go
        /// through a lock on the dictionary itself. The key is the runtime type of the control.
        /// </summary>
        protected static Dictionary<Type, PropertyInfo[]> _propertiesList = new Dictionary<Type, PropertyInfo[]>();

        /// <summary>
        /// The first access needs HttpContext.Current to be set, because the ShopManager is taken
        /// from the current handler.
        /// </summary>
        public ShopManager.ShopManager SM {
            get {
                if (_SM == null) {

					System.Web.IHttpHandler page = System.Web.HttpContext.Current.Handler;
                    // A handler that implements IInShopBasePage gives its ShopManager. Other
                    // handlers get their own ShopManager.
                    if (page is IInShopBasePage)
                        _SM = (page as IInShopBasePage).ShopManager;
                    else
                        _SM = new ShopManager.ShopManager();
                }
                return _SM;
            }
        }
				
		#region properties
		/// <summary>
		/// <para>Source on the local file</para>
		/// <para>If the property is emty the control will create empty string as the source.</para>
		/// <para>If the property will not define a valid file, the error message will be displayed.</para>
		/// </summary>
		[NotParseable(true)]
        [Category("Data"), Bindable(true)]
		public virtual TemplatePosition TemplatePosition {
			get { return _templatePosition; }
			set { _templatePosition = value; }
		}

		/// <summary>
		/// <para>Source on the local file</para>
		/// <para>If the property is emty the control will create empty string as the source.</para>
		/// <para>If the property will not define a valid file, the error message will be displayed.</para>
		/// </summary>
        [Category("Data"), Bindable(true)]
        [ParsingType(ParseType.TEXT)]
        public virtual string TemplatePath{
			 // The getter lowercases while the field keeps the value as it was set.
			 // GetTemplatePath therefore always receives a lowercase path.
			 get {return _templatePath.ToLower(); }
			 set { _templatePath = value; }
		}

        /// <summary>
        /// Aktuálnì používaný zdroj (cesta k templatù vèetnì templatesetu)
        /// </summary>
        public string UsedTemplatePath {
            get { return _usedTemplatePath; }
        }

        /// <summary>
        /// Any read of Controls builds the child controls first. EnsureChildControls only builds
        /// them once, so later reads see the same collection.
        /// </summary>
        public override ControlCollection Controls {
            get {
                this.EnsureChildControls();
                return  base.Controls;
            }
        }
		/// <summary>
		/// <para>Flag indicating whether the literal ASP.NET controls should be delared in the source code.</para>
		/// <para>If it is false, only the control that is delared in the intstance property will be displayed.</para>
		/// <para>Property should be used when the Visibility of different controls is controlled in the template.</para>
		/// <para>If the property is emty the <b>true</b> value is presumed.</para>
		/// <para><b>NOTE</b>: If it is not set as true, the template have to contain the literal ASP.NET control if it should be displayed.</para>
		/// <para><b>NOTE</b>: If this flag is set as false and the template will not contain any literal ASP.NET control, nothing will be displayed, even if it should be done so.</para>
		/// 
		/// </summary>
		[NotParseable(true)]
        [Category("Data"), Bindable(true)]
		public bool Truncate{
			get { return _Truncate;}
			set { _Truncate = value;}
		}

        /// <summary>
        /// Stored as text and interpreted by getCachingEnabled. An empty value counts as false.
        /// </summary>
        [NotParseable(true)]
        [Category("Data"), Bindable(true)]
        public string CachingEnabled {
            get { return _cachingEnabled; }
            set { _cachingEnabled = value; }
        }

        [NotParseable(true)]
        [Category("Data"), Bindable(true)]
        public string MaxCachedVersions {
            // Values above 1 make getTemplateCacheKey add a random variant suffix, so several
            // rendered copies of the same template can be cached side by side.
            get { return _maxCachedVersions; }
            set { _maxCachedVersions = value; }
        }

        [NotParseable(true)]
        [Category("Data"), Bindable(true)]
        public string CachingForLevel {
            // Chooses whether the cache key is scoped by SM.ActualLevelID (true) or by
            // SM.ActualCategorizationID (false).
            get { return _cachingForLevel; }
            set { _cachingForLevel = value; }
        }
        [NotParseable(true)]
        [Category("Data"), Bindable(true)]
        public string CachingForDepartment {
            get { return _cachingForDepartment; }
            set { _cachingForDepartment = value; }
        }

		#endregion properties




		/// <summary>
		/// Returns the virtual path of the template to include, or an empty string. An explicit
		/// path is resolved through GetTemplatePath against the current template set directory;
		/// otherwise the layout's TemplatesPath entry for the current position is used. Any
		/// exception is recorded with SetLastError and the method still returns the value gathered
		/// so far, normally empty.
		/// </summary>
		protected virtual string DoProcessTag() {
			string ret = string.Empty;
			InShopModuleParametersTable _prms = SM.GetTagParams(this);
			try {
				LayoutInfo _LayoutInfo = EnsureLayoutInfo();
				// A TemplatePath tag parameter overwrites the field, so the TemplatePath check on
				// the next line already sees the parameter, lowercased.
				if (_prms.Contains("TemplatePath")) _templatePath = (string)_prms["TemplatePath"];

				if (this.TemplatePath.Length > 0) {
					// TemplatePosition.NONE is passed here no matter what the property holds; the
					// position only matters in the else branch.
					ret = SM.GetTemplatePath(this.TemplatePath, TemplatePosition.NONE, SM.ActualTemplateSetDirectory);
				} else {
					// The Contains check lets a position with no entry in the layout leave the
					// result empty instead of throwing.
					if (_LayoutInfo.TemplatesPath.Contains(TemplatePosition.ToString())) ret = (string)_LayoutInfo.TemplatesPath[this.TemplatePosition.ToString()];
				}
			}catch(Exception ex) {
				((ShopBasePage)Page).ShopManager.SetLastError(ex);
			}
			return ret;
		}
        /// <summary>
        /// Vraci odkaz templaty, kter· se m· pou¾Ýt
        /// </summary>
        private LayoutInfo EnsureLayoutInfo() {
            // An empty TemplateSet.Directory in the front-end session selects the request-based
            // layout lookup. Otherwise the page cache is tried first, and the lookup by page
            // identifier runs only when the cache has no LayoutInfo.
            LayoutInfo layoutInfo = null;

            if (string.IsNullOrEmpty(SM.FrontEndSession["TemplateSet.Directory"].ToString())) {
                // jedueme v administraci
                layoutInfo = (SM.GetLayoutInfo(HttpContext.Current.Request));
            } else {
                // jsme ve front endu
                layoutInfo = (LayoutInfo)SM.LoadDataFromPageCache("LayoutInfo");
                if (layoutInfo == null) {
                    layoutInfo = SM.GetLayoutInfo(SM.ActualPageIdentifier, HttpContext.Current.Request);
                }
            }
            return layoutInfo;
        }


        /// <summary>
        /// Building children during Init puts the included template's controls into the tree before
        /// the page's Load phase.
        /// </summary>
        protected override void OnInit(EventArgs e) {
			this.EnsureChildControls();
			base.OnInit (e);
		}



		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
        }

        #region Cache
        /// <summary>
        /// Entries are stored under a fixed prefix built from the CachedTemplate type name and
        /// scoped by account and language, matching SaveTemplateToCache. A CachedTemplate is
        /// returned only if it was created after the file's last write time. For example, an entry
        /// created at 10:00 for a file saved at 10:05 yields null, which forces a fresh render. A
        /// non-null object of another type is returned unchanged, and the caller ignores it.
        /// </summary>
        protected object LoadTemplateFromCache(int cacheKey, DateTime templateDate) {
            Type tp = typeof(CachedTemplate);
            string controlString = tp.ToString().ToUpper();
            controlString = string.Format("$$__{0}_&_", controlString);

            int idAccount = SM.BusinessCore.UserSession.IDAccount; ;
            int languageId = SM.ActualLanguageID; ;

            // The key parts (prefix, key text, account, language and the three zeros) must line up
            // with the Add call in SaveTemplateToCache, or stored entries are never found.
            object o = SM.CacheManager.Get(controlString,
                cacheKey.ToString(),
                idAccount,
                languageId,
                0,
                0,
                0);
            if ((o != null) && (o is CachedTemplate)) {
                CachedTemplate tpl = o as CachedTemplate;

                if (tpl.CreationTime > templateDate)
                    return tpl;
                else
                    return null;
            } else
                return o;
        }
        /// <summary>
        /// Stores rendered HTML under the same prefix, account and language scope as
        /// LoadTemplateFromCache, in the disk cache.
        /// </summary>
        protected void SaveTemplateToCache(int cacheKey, string content) {
            Type tp = typeof(CachedTemplate);
            string controlString = tp.ToString().ToUpper();
            controlString = string.Format("$$__{0}_&_", controlString);

            int idAccount = SM.BusinessCore.UserSession.IDAccount; ;
            int languageId = SM.ActualLanguageID;

            // Logged-in users get entries that expire after 20 minutes; anonymous users get 720
            // minutes, which is 12 hours.
            int minut = 20;
            if (SM.IsAnonymousUser)
                minut = 720;

            // obsluha cache
            CachedTemplate ct = new IncludeTagProvider.CachedTemplate(content);
            SM.CacheManager.Add(controlString,
                cacheKey.ToString(),
                ct,
                idAccount,
                languageId,
                0,
                0,
                0,
                4,
                DateTime.Now.AddMinutes(minut),
                Misc.Cache.CacheType.Disk);
        }
        #endregion cache
        /// <summary>
        /// Marked Serializable and stored with CacheType.Disk. The creation time is stamped at
        /// construction and compared with the template file's write time on load.
        /// </summary>
        [Serializable]
        internal class CachedTemplate {
            private DateTime _creationTime;
            public DateTime CreationTime {
                get { return _creationTime; }
                set { _creationTime = value; }
            }

            private string _content;
            public string Content {
                get { return _content; }
                set { _content = value; }
            }

            public CachedTemplate() {
                CreationTime = DateTime.Now;
            }

            public CachedTemplate(string content) {
                CreationTime = DateTime.Now;
                Content = content;
            }
        }

        /// <summary>
        /// Returns a value from 0 to max - 1; for example, max 3 gives 0, 1 or 2.
        /// </summary>
        private int getRandom(int max) {
            Random x = new Random();
            return x.Next(max);
        }
        /// <summary>
        /// Returns the request host, or an empty string outside a request, which becomes an empty
        /// segment in the cache key.
        /// </summary>
        private string getCurrentDomain() {
            if (HttpContext.Current != null)
                return HttpContext.Current.Request.Url.Host;
            else
                return string.Empty;
        }
        /// <summary>
        /// Vrati string s vyrenderovanym templatem
        /// </summary>
        public string RenderFromTemplate(string TemplatePath) {
            string ret = string.Empty;
            // Reset on every call so the flag reflects only this render.
            _renderFailed = false;

            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            System.IO.StringWriter stringWriter = new System.IO.StringWriter(stringBuilder);
            HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWriter);

            try {
                if (HttpContext.Current.Handler is Page) {
                    ShopBasePage page = HttpContext.Current.Handler as ShopBasePage;
                    if (page != null) {
                        page.IsTextTemplate = false;

                        string aktTemplate = string.Empty;
                        if (page.ShopManager != null) {
                            // The previous template is remembered and CurrentTemplate points at
                            // the loaded file during load and render. The finally block restores
                            // the old value only when it was non-empty.
                            aktTemplate = page.ShopManager.CurrentTemplate;
                            page.ShopManager.CurrentTemplate = TemplatePath;
                        }


                        try {
                            Stopwatch compilation = Stopwatch.StartNew();

                            UserControl templateControl = (UserControl)page.LoadControl(TemplatePath);
                            // Loads slower than 200 ms are logged to the database with the elapsed
                            // time and the path.
                            if (compilation.ElapsedMilliseconds > 200) SM.LogToDB(string.Format("Templates compilated, time: {0}, template: {1}", compilation.Elapsed, TemplatePath));
                            // Backslashes become '$' in the control ID; for example, "tpl\a.ascx"
                            // becomes "tpl$a.ascx".
                            templateControl.ID = TemplatePath.Replace("\\", "$");

                            Container container = new Container(page);
                            container.Controls.Add(templateControl);
                            // The container is placed under this control only for the duration of
                            // RenderControl and removed right after, so the page keeps just the
                            // returned string and no live template controls.
                            Controls.Add(container);
                            container.RenderControl(htmlWrite);
                            Controls.Remove(container);
                        } finally {
                            if (page.ShopManager != null && !string.IsNullOrEmpty(aktTemplate)) page.ShopManager.CurrentTemplate = aktTemplate;
                        }
                    }

                }

                // The builder is read before the finally block disposes the writers.
                ret = stringBuilder.ToString();
            } catch (Exception ex) {
                _renderFailed = true;
                SM.SetLastError(ex);
            } finally {
                stringWriter.Dispose();
                htmlWrite.Dispose();
            }
            return ret;
        }

        /// <summary>
        /// An empty value gives false; anything else goes through StaticFunctions.BoolFromString.
        /// </summary>
        private bool getCachingEnabled() {
            if (string.IsNullOrEmpty(_cachingEnabled))
                return false;
            else
                return StaticFunctions.BoolFromString(_cachingEnabled);
        }
        private bool getCachingForLevel() {
            if (string.IsNullOrEmpty(_cachingForLevel))
                return false;
            else
                return StaticFunctions.BoolFromString(_cachingForLevel);
        }

        private bool getCachingForDepartment() {
            if (string.IsNullOrEmpty(_cachingForDepartment))
                return false;
            else
                return StaticFunctions.BoolFromString(_cachingForDepartment);
        }

        /// <summary>
        /// An empty value gives 1, and so does a value that fails conversion; for example, "abc"
        /// gives 1 and "3" gives 3.
        /// </summary>
        private int getMaxCachedVersions() {
            if (string.IsNullOrEmpty(_maxCachedVersions))
                return 1;
            else {
                try {
                    return (int)StaticFunctions.ConvertToSystemType(_maxCachedVersions, typeof(int));
                } catch { return 1; }
            }
        }


		#region CreateChildControls()
		/// <summary>
		/// Builds the children for the resolved file. It maps the path to disk, skips missing files
		/// and files an ancestor already includes, then branches on the extension. A failure
		/// anywhere inside becomes a literal error message. The previous SM.CurrentTemplate is
		/// restored in the outer finally, and _SM is cleared at the end.
		/// </summary>
		protected override void CreateChildControls(){
            string oldtemplate= SM.CurrentTemplate;
            try {

			// Clearing first means a second build does not pile up children from an earlier one.
			Controls.Clear();
			string fileName = string.Empty;
			
			try {
				fileName = DoProcessTag().ToString();
				_usedTemplatePath = fileName;

                // Included templates that read SM.CurrentTemplate see this file until the finally
                // block puts the old value back.
                SM.CurrentTemplate = fileName;

				if (fileName.Length > 0) {
					string strFile = Page.Server.MapPath (fileName);
					// check we are not already included in inside this tag - danger of recursion
                    if (System.IO.File.Exists(strFile) && !IsIncluded(fileName)) {
                        // The extension is compared in lowercase. Any extension not listed adds no
                        // children.
                        switch(System.IO.Path.GetExtension(strFile).ToLower()) {
                            case ".ascx":
                                if (Truncate == false) {
                                    bool do_normal = true;
                                    //produce cache
                                    string TemplateKey = getTemplateCacheKey(strFile);
                                    // The cache stores the entry under the string's hash code, not
                                    // under the full key text.
                                    int cacheKey = TemplateKey.GetHashCode();                                                                    
                                                                        
                                    if (getCachingEnabled()) {
                                        // file in the cache?
                                        DateTime lstModif = System.IO.File.GetLastWriteTime(strFile);
                                        // Passing the file's write time makes
                                        // LoadTemplateFromCache ignore entries older than the
                                        // latest edit of the template.
                                        object o = LoadTemplateFromCache(cacheKey, lstModif);
                                         if (o != null) { 
                                             if (o is CachedTemplate) {
                                                 #region p¿ijat template je v cachi a je zde n∞co s content
                                                 CachedTemplate ct = o as CachedTemplate;

                                                 LiteralContainer cont = new LiteralContainer();
                                                 cont.Text = ct.Content;

                                                 // Cached output is added as text in a
                                                 // LiteralContainer, so no controls from the template
                                                 // are created on a cache hit.
                                                 IncludeContainer(cont, fileName);

                                                 // Clearing do_normal skips rendering the template
                                                 // again.
                                                 do_normal = false;
                                                 #endregion p¿ijat template je v cachi a je zde n∞co s content                                                                                    
                                             }
                                         }
                                    }

                                    if (do_normal) {
                                        if (getCachingEnabled()) {
                                            #region normal under cache

                                            #region ignoruji cache jestli v tom chlap nem∞¿e
                                            bool allowCache = true;
                                            // Caching of the fresh render is skipped when
                                            // FriendlyURLManagerAccessor.Current is null, or when
                                            // it is enabled but not yet initialized.
                                            if (FriendlyURLManagerAccessor.Current == null || !FriendlyURLManagerAccessor.Current.IsInitialized && FriendlyURLManagerAccessor.Current.Enabled)
                                                allowCache = false;
                                            #endregion ignoruji cache jestli v tom chlap nem∞¿e

                                            // Rendering to a string lets the same output be shown
                                            // now and stored in the cache.
                                            string templateContents = RenderFromTemplate(fileName);

                                            LiteralContainer cont = new LiteralContainer();
                                            cont.Text = templateContents;

                                            IncludeContainer(cont, fileName);

                                            // A render that threw is not cached, so its empty
                                            // result is not served again from the cache.
                                            if (allowCache && !_renderFailed)
                                                SaveTemplateToCache(cacheKey, templateContents);

                                            #endregion normal under cache
                                        } else {
                                            #region normal without cache
                                            Stopwatch compilation = Stopwatch.StartNew();

                                            // Without caching, the template is instantiated into a
                                            // Container, so its controls stay live in the page
                                            // tree.
                                            System.Web.UI.ITemplate controlTemplate = Page.LoadTemplate(fileName);                                            
                                            if (compilation.ElapsedMilliseconds > 200) SM.LogToDB(string.Format("Templates compilated, time: {0}, template: {1}", compilation.Elapsed, fileName));
																						
                                            if (controlTemplate != null) {
                                                Container container = new Container ();
												controlTemplate.InstantiateIn (container);
                                                IncludeContainer(container, fileName);
                                            }
                                            #endregion normal without cache
                                        }
                                    }

                                } else {
                                    // In Truncate mode the file is read as UTF-8, CRLF pairs are
                                    // removed, SM.RenderFromString processes it, and every tag is
                                    // stripped. For example, "<b>Price</b>\r\n" ends up as
                                    // "Price".
                                    string content = System.IO.File.ReadAllText((Page.Server.MapPath(fileName)), System.Text.Encoding.UTF8);
                                    content = content.Replace("\r\n", String.Empty);
                                    content = SM.RenderFromString(content);
                                    //
                                    // Remove all tags between to simulate web control
                                    //
                                    content = (new Regex("<[^>]*>", RegexOptions.Compiled)).Replace(content, string.Empty).Trim();
                                    LiteralContainer cont = new LiteralContainer();
                                    cont.Text = content;

                                    IncludeContainer(cont, fileName);

                                }
                                break;
                            case ".html":
                            case ".htm":
                            case ".txt":
                                // need to create a model template control out of it and parse the contents
                                string html = StaticFunctions.GetHtml(Page.Server.MapPath(fileName));

                                // control should not contain carriage return
                                html = html.Trim();
                                // Only a parsed Container gets the template path recorded. Any
                                // other result is added without it and so is not seen by the
                                // recursion check.
                                Control parsedControl = Page.ParseControl(html);
                                if (parsedControl is Container) {
                                    IncludeContainer(parsedControl as Container, fileName);
                                } else {
                                    Controls.Add(parsedControl);
                                }                                                                
                                break;
                            case ".gif":
                            case ".jpg":
                            case ".jpeg":
                            case ".bmp":
                            case ".tiff":
                                // image - add Image Control
                                Image image = new Image();
                                image.ImageUrl = fileName;
                                image.AlternateText = System.IO.Path.GetFileName(fileName);
                                image.ToolTip = System.IO.Path.GetFileName(fileName);
                                this.Controls.Add(image);
                                break;
                            default:
                                break;
                        }
					}
				}
			}catch(Exception ex) {
				// The file name is written as given, while the exception message is HTML-encoded
				// before it is shown.
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.AppendFormat("Error in template {0}:<br />", fileName);
				sb.AppendLine(HttpUtility.HtmlEncode (ex.Message));
				// create literal
				LiteralControl lit = new LiteralControl(sb.ToString());
				Controls.Add (lit);
			}
            } finally {
                // Runs even when building failed, so templates outside this control see their own
                // CurrentTemplate again.
                SM.CurrentTemplate = oldtemplate;
            }
            _SM = null;
		}
        /// <summary>
        /// Vraci klic pro ulozeni templaty do cache
        /// </summary>
        private string getTemplateCacheKey(string strFile) {
            // For example, file t.ascx, MaxCachedVersions 3 with random 2, level caching off,
            // categorization 5, host h and profile 7 give "$$Template_t.ascx-#2-L5-h-Profile7".
            string TemplateKey = "$$Template_" + strFile;
            int max = getMaxCachedVersions();
            // Each request picks one of max variant keys at random, so up to max separately
            // rendered copies can sit in the cache.
            if (max > 1) TemplateKey += "-#" + getRandom(max);
            if (getCachingForLevel())
                TemplateKey += "-L" + SM.ActualLevelID;
            else
                TemplateKey += "-L" + SM.ActualCategorizationID;

            TemplateKey += "-" + getCurrentDomain();
            TemplateKey += "-Profile" + SM.ActualProfileID;

            return TemplateKey;
        }
        
		#endregion CreateChildControls()

        /// <summary>
        ///  Vrací flag, zda je trenend zaøezen do struktury templaty
        /// </summary>
		private bool IsIncluded(string strTemplatePath) {
			// The search starts at this control itself and then moves up through its parents.
			Control parentContainer = FindParentContainerByTemplatePath(this, strTemplatePath); 

			return (parentContainer != null);
		}
		/// <summary>
		/// Found closest container with the same template path
		/// </summary>
		/// <remarks>Callback to the parent control til it reaches the end of the tree or the control with the same template path</remarks>
		public static Control FindParentContainerByTemplatePath (Control control, string templatePath) {
			// no parent return null
			if (control == null) return control;
			// we found the same path :-/
			IIncludedTemplate ascx = control as IIncludedTemplate;
			// Matches a control implementing IIncludedTemplate whose stored path equals the given
			// one, ignoring case; otherwise the search recurses to the parent until it reaches
			// null.
			if (ascx != null && ascx.TemplatePath != null && ascx.TemplatePath.Equals (templatePath, StringComparison.OrdinalIgnoreCase)) return control;
			// keep going to the parent
			return FindParentContainerByTemplatePath(control.Parent, templatePath);
		}
        /// <summary>
        /// Pøidá container do struktury
        /// </summary>
        private void IncludeContainer(Control container, string path) {
            ((IIncludedTemplate)container).TemplatePath = path;
            // Callers pass LiteralContainer or Container, which are cast to IIncludedTemplate; the
            // path stored there is what FindParentContainerByTemplatePath matches.
            Controls.Add(container);
        }
        // extract needed properties for controls not to replace original
        private static void appendProperties(Dictionary<string, PropertyInfo> table, List<PropertyInfo> list, PropertyInfo[] arr) {
            // The first property with a given name wins. Because getProperties walks from the
            // derived type toward the base, a derived property hides a base one of the same name.
            // A property marked Browsable(false) is neither added nor recorded, so a same-named
            // base property can still be added later.
            foreach (PropertyInfo pr in arr) {
                if (!table.ContainsKey(pr.Name)) {
                    bool browsable = true;
                    object[] arrBrovsable = pr.GetCustomAttributes(typeof(BrowsableAttribute), true);
                    if (arrBrovsable != null && arrBrovsable.Length > 0) {
                        BrowsableAttribute att = arrBrovsable[0] as BrowsableAttribute;
                        browsable = att.Browsable;
                    }
                    if (browsable) {
                        table.Add(pr.Name, pr);
                        list.Add(pr);
                    }
                }
            }
        }
        // try to read properties for control from cached table
        private PropertyInfo[] getPropertyInfoList() {
            // Returns the cached array for the runtime type, or null when it has not been built
            // yet.
            Type t = GetType();
            lock (_propertiesList) {
                if (_propertiesList.ContainsKey(t))
                    return _propertiesList[t];
            }

            return null;
        }

        // return all properties for control
        public virtual PropertyInfo[] getProperties() {
            // Collects the public instance properties declared on each class from the runtime type
            // up to IncludeTagProvider, then stores the result for that type. Two threads may
            // build the list at the same time; whichever stores it later replaces the earlier
            // entry.
            PropertyInfo[] arrProperties = getPropertyInfoList();

            if (arrProperties != null)
                return arrProperties;

            Dictionary<string, PropertyInfo> ctrlPropDictionary = new Dictionary<string, PropertyInfo>();
            List<PropertyInfo> properties = new List<PropertyInfo>();

            PropertyInfo[] arrControl = null;

            Type type = GetType();
            Type initBaseType = type;
            do {
                arrControl = type.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);

                appendProperties(ctrlPropDictionary, properties, arrControl);

                // Stopping at IncludeTagProvider leaves out the properties of Control and its base
                // classes.
                if (type == typeof(IncludeTagProvider))
                    break;
                else
                    type = type.BaseType;
            } while (type != null);

            PropertyInfo[] ret = properties.ToArray();
            lock (_propertiesList) {
                if (!_propertiesList.ContainsKey(initBaseType))
                    _propertiesList.Add(initBaseType, ret);
                else
                    _propertiesList[initBaseType] = ret;
            }

            return ret;
        }

	}
}
