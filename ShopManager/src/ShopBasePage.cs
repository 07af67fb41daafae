/*
 * Builds every shop page on a ShopManager. The manager is created when the page is first parsed or
 * initialized. It supplies the request's layout info, which either places the layout template into
 * the page (or into a MasterPage's "Container" control) or turns the response into a 304 or a
 * redirect. View state goes either into a single session slot or into the usual hidden field,
 * chosen by the ViewState app setting. During Render the header gets a base tag, schema
 * stylesheets and the head controls queued in the manager's PageCache under "htmlhead", and
 * relative link hrefs are rewritten against the application root. The manager is disposed in the
 * Unload handler.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.Caching;
using System.Web.Compilation;
using System.Web.Configuration;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.ShopManager
{
  public class ShopBasePage : System.Web.UI.Page, IInShopBasePage, System.Web.UI.ICallbackEventHandler
  {
    private const string category = "<Quaretix.InShop.Modules.Page>";
    /// <summary>
    /// Created on demand by InitializeComponent and disposed and set to null by the Unload handler,
    /// so it is null only before the first parse or init callback and after unload.
    /// </summary>
    private ShopManager shopManager;
    /// <summary>
    /// Set once in the constructor from the app setting; the load and save persistence overrides
    /// both branch on it.
    /// </summary>
    private ViewStateEnum viewStateType;

    public ShopManager ShopManager
    {
      get
      {
        return shopManager;
      }
      set
      {
        shopManager = value;
      }
    }
    public Boolean IsTextTemplate
    {
      get
      {
        return isTextTemplate;
      }
      set
      {
        isTextTemplate = value;
      }
    }

    // In parameters
    private System.Web.UI.Control dummy = null;

    // Internal Parameters
    private Boolean isTextTemplate = false;
    /// <summary>
    /// Not assigned in this class. When true, the persistence overrides use the LosFormatter path,
    /// and OnInit registers the view state handler unless an HtmlForm was parsed.
    /// </summary>
    public Boolean hasShopForms = false;
    /// <summary>
    /// Set by AddParsedSubObject when the parser hands over an HtmlForm; in SessionOnly mode it
    /// makes saving emit an empty __VIEWSTATE field.
    /// </summary>
    public Boolean hasHtmlForm = false;
    /// <summary>
    /// When true, VerifyRenderingInServerForm skips the base check, so server controls may render
    /// outside an HtmlForm.
    /// </summary>
    public Boolean inServerForm = false;
    /// <summary>
    /// Stays empty unless something outside this class assigns it; empty makes loading fall back to
    /// the standard hidden field.
    /// </summary>
    public string postBackForm = "";
    /// <summary>
    /// Receives the LosFormatter text of the saved state when shop forms are present.
    /// </summary>
    public string viewState = "";
    /// <summary>
    /// Null until GetLayoutInfo runs or when the manager returns no layout; Render adds schema
    /// stylesheet links only when it is set.
    /// </summary>
    private LayoutInfo LayInfo = null;

    /// <summary>
    /// Jmeno formulare, ktery zpusobil PostBack.
    /// Jedna-li se o HtmlForm, hodnota PostBackForm bude prazdna.
    /// </summary>
    [System.ComponentModel.Category("<Quaretix.InShop.Modules.Page>")]
    [System.ComponentModel.Description("Jmeno formulare, ktery zpusobil PostBack.  Jedna-li se o HtmlForm, hodnota PostBackForm bude prazdna.")]
    public string PostBackForm
    {
      get
      {
        return postBackForm;
      }
    }

    /// <summary>
    /// Zpusob sledovani ViewState
    /// </summary>
    [System.ComponentModel.Category("<Quaretix.InShop.Modules.Page>")]
    [System.ComponentModel.Description("Zpusob sledovani ViewState.  SessionOnly (Default), EachInstance a UpLevelSingle.")]
    [System.ComponentModel.DefaultValue(ViewStateEnum.SessionOnly)]
    public ViewStateEnum ViewStateType
    {
      get
      {
        return viewStateType;
      }
      set
      {
        viewStateType = value;
      }
    }

    #region Constructor


    /// <summary>
    /// Zakladni konstruktor instance tridy ShopPage.
    /// </summary>
    public ShopBasePage()
    {
      string viewStateTypeName = "Quaretix.InShop.Modules.ViewState";
      // The setting is compared upper-cased, so "eachinstance" selects EachInstance. A missing key
      // or any unknown value, for example "session", ends in SessionOnly.
      string viewStateValue = ConfigurationManager.AppSettings[viewStateTypeName];
      if (viewStateValue == null)
      {
        viewStateType = ViewStateEnum.SessionOnly;
      }
      else if (viewStateValue.ToUpper() == "EACHINSTANCE")
      {
        viewStateType = ViewStateEnum.EachInstance;
      }
      else if (viewStateValue.ToUpper() == "UPLEVELSINGLE")
      {
        viewStateType = ViewStateEnum.UpLevelSingle;
      }
      else
      {
        viewStateType = ViewStateEnum.SessionOnly;
      }
    }

    #endregion Constructor

    protected override void AddParsedSubObject(object obj)
    {
      // The parser calls this for each top-level parsed object, before OnInit. The manager and
      // layout are prepared on the first call, so the layout container enters Controls before the
      // page's own parsed content.
      this.InitializeComponent();
      if (dummy == null)
        this.GetLayoutInfo();

      // Recorded for the session-mode save path and for OnInit's choice about registering the view
      // state handler.
      if (obj is HtmlForm)
      {
        hasHtmlForm = true;
      }

      base.AddParsedSubObject(obj);
    }


    protected override System.Web.UI.ControlCollection CreateControlCollection()
    {
      return base.CreateControlCollection();
    }


    /// <summary>
    /// Provede inicializaci Page objektu
    /// </summary>
    /// <param name="e"></param>
    protected override void OnInit(System.EventArgs e)
    {
      // InitializeComponent only creates the manager when none exists, so repeating it here is
      // harmless and covers pages whose manager was not created during parsing.
      InitializeComponent();

      if (shopManager != null)
      {
        shopManager.DebugToDB("Page processing initialized");

        // With shop forms but no HtmlForm, Page.RegisterViewStateHandler is called so the view
        // state is still persisted.
        if (this.hasShopForms && !this.hasHtmlForm)
      		RegisterViewStateHandler();

        // Hook for derived pages; it runs with the manager available and before the page's Init
        // event is raised.
        this.InitPage();

        // Retries the layout when parsing did not add it, for instance because the template file
        // was missing on the first attempt and dummy stayed null.
        if (this.dummy == null)
          this.GetLayoutInfo();      
      }

      // The Load and Unload handlers are attached after the base call, so the manager is created
      // before any Init subscriber runs.
      base.OnInit(e);

      //
      // Creates basic handlers of events.
      //
      this.Load += new System.EventHandler(this.ShopBasePageLoad);
      this.Unload += new System.EventHandler(this.ShopBasePageUnload);
    }

    protected virtual void InitPage()
    {
    }


    protected override Object LoadPageStateFromPersistenceMedium()
    {
      //
      // Load Session state
      //
      Object viewState = null;
      // Every page in the session reads and overwrites the same "ViewState" slot, so a postback
      // gets whatever state the most recently saved page in that session stored.
      if (ViewStateType == ViewStateEnum.SessionOnly)
      {
        viewState = Session["ViewState"];
        return viewState;
      }
      else if (this.hasShopForms)
      {
        // An empty PostBackForm means the standard form posted back, so the normal hidden-field
        // loader is used.
        if (this.PostBackForm == "")
        {
          return base.LoadPageStateFromPersistenceMedium ();
        }
        else
        {
          // The formatter has MAC checking on, matching the one used in
          // SavePageStateToPersistenceMedium, so the posted __VIEWSTATE text must have been
          // produced by that path.
          LosFormatter viewstateFormatter = new LosFormatter(true, String.Empty);
          String viewStateString = Request ["__VIEWSTATE"];
          return viewstateFormatter.Deserialize (viewStateString);
        }
      }
      else
      {
        //
        // Using default ASP.NET ViewState.
        //
        viewState = base.LoadPageStateFromPersistenceMedium();
        return viewState;
      }
    }

		protected override void LoadViewState(Object savedState)
		{
			base.LoadViewState (savedState);
		}

    protected override void LoadControlState(Object savedState)
    {
      base.LoadControlState (savedState);
    }

    protected override void EnsureChildControls()
    {
      base.EnsureChildControls();
      System.Web.UI.ControlCollection cc;
      cc = this.Controls;
    }


    protected override void OnLoad (EventArgs  e)
    {
      // Buffering keeps headers changeable until the response is flushed, which the cache headers
      // below and any later status change rely on.
      Response.Buffer = true;

      // Manager-side code can claim the cache headers through ResponseExpirySet; only when it has
      // not does the page force the response to be uncached.
      if (!this.shopManager.ResponseExpirySet)
      {
        //
        // Disables client and proxy level caching of pages.
        //

        // IE7 fix: Response.ExpiresAbsolute must not be set later than "Year 2030".
        //          Response.Expires must not be set to -1.
        try
        {
          // Both expiry values lie in the past: yesterday as an absolute time, and -1500 minutes,
          // which is 25 hours back.
          Response.ExpiresAbsolute = DateTime.Now.AddDays (-1);
          Response.Expires = -1500;
          Response.CacheControl = "no-cache";
          Response.Cache.SetNoStore();
        }
        catch
        {
          // expires of cache does not matter.
        }
      }
      // Page Load handlers run between the cache setup and the completion log entry.
      base.OnLoad (e);

      this.shopManager.DebugToDB("Completed");
    }

		protected override void OnPreRenderComplete (EventArgs  e)
		{
			base.OnPreRenderComplete (e);
		}
    protected override object SaveViewState()
    {
      return base.SaveViewState();
    }

		protected override Object SaveControlState ()
		{
			return base.SaveControlState ();
		}

    protected override void SavePageStateToPersistenceMedium(Object viewState)
    {
      // Saving mirrors LoadPageStateFromPersistenceMedium, so both must keep the same branch order
      // for state to round-trip.
      if (this.ViewStateType == ViewStateEnum.SessionOnly)
      {
        Session["ViewState"] = viewState;
        if (this.hasHtmlForm)
        {
          // The empty field keeps __VIEWSTATE present in the post, which ASP.NET uses to recognise
          // a postback even though the real state lives in the session.
          ClientScript.RegisterHiddenField ("__VIEWSTATE", "");
        }
      }
      else if (this.hasShopForms)
			{
        LosFormatter viewstateFormatter = new LosFormatter(true, String.Empty);
				StringWriter stateWriter = new StringWriter();

				// The serialized text is kept in the public viewState field, and the state is also
				// written through the standard hidden field.
				viewstateFormatter.Serialize (stateWriter, viewState);
				this.viewState = stateWriter.ToString();
        base.SavePageStateToPersistenceMedium(viewState);
      }
      else
      {
        base.SavePageStateToPersistenceMedium(viewState);
      }
    }

// <Template methods>

    protected override void Render (HtmlTextWriter writer)
    {
      // Without a manager base.Render is never reached, so the page renders no output at all.
      if (shopManager != null)
      {
        shopManager.DebugToDB("Started");
        int offset = 0;

        // Header is non-null only when the page has a server-side head element.
        if (Header != null)
        {
          // posun odkazu
          string UrlBase = UrlPath.ResolveAbsoluteUrl("~");
          // Inserted at index 0, so every later relative URL in the head and body resolves against
          // the application root.
          string strBaseTag = "<base href=\""+ UrlBase +"\"/>";
          Header.Controls.AddAt(offset, new LiteralControl(strBaseTag));
          // offset is the next insertion index at the top of the head, so the base tag, original
          // schema link and schema link stay first and in that order.
          offset ++;
          // the server form posts back to this page under that base, not beside the page
          if (Form != null && string.IsNullOrEmpty(Form.Action))
            Form.Action = Request.AppRelativeCurrentExecutionFilePath.Substring(2) + Request.Url.Query;
          
          // pridani css kaskadovach stylu - manager
          bool isChecked = true; 

          // A missing IncludeCss value leaves the stylesheets enabled; a stored value must be a
          // bool or the cast throws.
          if (this.ShopManager.GetConfigValue ("Basic", "IncludeCss") != null)            
            isChecked = (bool)this.ShopManager.GetConfigValue ("Basic", "IncludeCss");
          
          object IsUsedTag;
          if (isChecked)
          {
            // A true "SchemaCssLinkUsed" flag in PageCache suppresses the schema links; any other
            // value or type leaves the decision unchanged.
            IsUsedTag = this.ShopManager.PageCache["SchemaCssLinkUsed"];
            
            if (IsUsedTag != null && IsUsedTag is bool)
              isChecked = !((bool)IsUsedTag);
          }

          if (isChecked
              && this.ShopManager.PageCache.Contains("htmlhead"))
          {
            // A queued head control whose type is named SchemaCssLink also suppresses the
            // automatic links.
            isChecked = !getIsUsedTagInHead(isChecked, "SchemaCssLink");            
          }

          if (isChecked && LayInfo != null)
          {
              // The original schema is inserted first, so where rules are equally specific the
              // later schema stylesheet wins.
              if (!string.IsNullOrEmpty(LayInfo.OriginalSchemaPath))
              {
                HtmlLink originalSchemaCss = new HtmlLink();
                originalSchemaCss.Href = LayInfo.OriginalSchemaPath;
                
                originalSchemaCss.Attributes["type"] = "text/css";
                originalSchemaCss.Attributes["rel"] = "stylesheet";
                Header.Controls.AddAt(offset, originalSchemaCss);
                offset ++;
              }

              HtmlLink SchemaCss = new HtmlLink();
              SchemaCss.Href = LayInfo.SchemaPath;
                
              SchemaCss.Attributes["type"] = "text/css";
              SchemaCss.Attributes["rel"] = "stylesheet";
              Header.Controls.AddAt(offset, SchemaCss);
              offset ++;              
          }

          // pridani zapsanych css kaskadovych stylu pres API
          if (this.ShopManager.PageCache.Contains ("htmlhead"))
          {
            // Each "htmlhead" entry holds either one Control or a collection of Controls; every
            // item must be a Control or the cast throws. Items are appended after the fixed tags,
            // in hashtable order.
            foreach (DictionaryEntry items 
              in (Hashtable)this.ShopManager.PageCache ["htmlhead"])
            {
              if (items.Value is System.Collections.ICollection)
              {
                foreach (object obj in (System.Collections.ICollection)items.Value)
                {
                  IsUsedTag = obj;
                  UpdateHeader((Control)IsUsedTag);
                }
              }
              else
                UpdateHeader ((Control)items.Value);
            }
          }
          
          // Run last so the schema links and queued links are rewritten too.
          CheckHeaderLinks (UrlBase);
        }

        base.Render (writer);
        shopManager.DebugToDB("Completed");

      }
    }

    private bool getIsUsedTagInHead (bool inclCss, string tagName)
    {
      // Expects "htmlhead" to hold a Hashtable; callers check Contains first. Matching uses the
      // simple type name, so a class of that name in any namespace counts.
      foreach (DictionaryEntry items in (Hashtable)this.ShopManager.PageCache["htmlhead"])
      {
        if (items.Value is System.Collections.ICollection)
        {
          foreach (object obj in (System.Collections.ICollection)items.Value)
          {
            if (obj.GetType().Name == tagName)
            {
              return true;
            }
          }
        }
        else
        {
          if (items.Value.GetType().Name == tagName)
          {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// "~/css/a.css" and "/css/a.css" become application-absolute, "css/a.css" is joined to
    /// UrlBase, and http or https URLs are left as they are.
    /// </summary>
    private void CheckHeaderLinks (string UrlBase)
    {
      //spravne pokryti vsech html tagu
      foreach (Control control in Header.Controls)
      {
        if (control is HtmlLink)
        {
          HtmlLink link = control as HtmlLink;

          try
          {
            if (link.Href.StartsWith ("~") || link.Href.StartsWith ("/"))
              link.Href = UrlPath.MakeVirtualPathAppAbsolute (link.Href);
            else if (!link.Href.ToLower ().StartsWith ("http://")
                     && !link.Href.ToLower ().StartsWith ("https://"))
              link.Href = UrlPath.SimpleCombine (UrlBase, link.Href);
          }
          catch (System.ArgumentOutOfRangeException e)
          {
            // A failure about the virtualPath argument leaves that href unchanged; any other
            // out-of-range error is rethrown.
            if (e.ParamName != "virtualPath")
              throw e;
          }
        }
      }
    }

    public override void VerifyRenderingInServerForm (Control control) 
    {
        if (!this.inServerForm)
        {
          base.VerifyRenderingInServerForm (control);
        }
    }

		protected override void OnUnload (EventArgs  e) 
		{			
      // Logged before base.OnUnload, because that call raises the Unload event whose handler
      // disposes the manager and sets it to null.
      if (shopManager != null)
        shopManager.DebugToDB("Page processing completed");

			base.OnUnload(e);
		}
		protected override void OnError(EventArgs e)
		{      
			// Request-validation failures store a new exception in the session under "error" and
			// redirect to the same path with action=showerror. Response.Redirect ends the
			// response, so base.OnError is not reached in that case. Other HttpExceptions write a
			// short text and continue to base.OnError.
			Exception httpException = Server.GetLastError().GetBaseException();
			if (httpException is HttpRequestValidationException)
			{
        InitializeComponent();
        this.ShopManager.SaveDataToSession("error", new HttpRequestValidationException());
        this.Response.Redirect("http://"+Request.Url.Host + this.Request.Url.AbsolutePath + "?action=showerror");
			}
			else if (httpException is HttpException)
			{				
				Response.Write("Nenene");
			}
			
			base.OnError (e);
		}

		#region Funkce pro praci s Header
		/// <summary>
		/// Inicializace tridy shopManager
		/// </summary>
		private void InitializeComponent()
		{
			if(shopManager == null)
			{
				shopManager = new ShopManager();
				shopManager.Page = this;
        shopManager.BusinessCore.ServerMode = true;
			}
		}

    /// <summary>
    /// Aktualizuje uvodni tag dokumentu v hlavicce html prohlizece
    /// </summary>
    /// <param name="ctrl"></param>
    private void UpdateHeader (Control ctrl)
    {
      if (Header != null)
      {
        // Titles and metas first drop one matching existing entry. Links pass through
        // RemoveControl too, but no branch there removes them, so they are simply appended.
        // Example: a queued meta named "Keywords" replaces an existing "keywords".
        if (ctrl.GetType() == typeof(HtmlTitle)
            || ctrl.GetType() == typeof(HtmlMeta)
            || ctrl.GetType() == typeof(HtmlLink))
          RemoveControl(ctrl);

        // aktualizace pozice pridanim controlu
        Header.Controls.Add (ctrl);
      }
    }

    /// <summary>
    /// Smaze control z hlavicky html prohlizece.
    /// </summary>
    /// <param name="type"></param>
		private void RemoveControl (Type type)
		{
		  // The loop stops right after removing, because continuing to enumerate a modified
		  // ControlCollection would throw.
		  if(Header != null)
      {
        ControlCollection coll = Header.Controls;
        foreach (Control ctrl in coll)
        {
          if (ctrl.GetType() == type)
          {
            Header.Controls.Remove(ctrl);
            break;
          }
        }
      }
		}

    private void RemoveControl(Control controlToRemove)
    {
      if (Header != null)
      {
        foreach (Control ctrl in Header.Controls)
        {
          // Only the first match is removed: any HtmlTitle, or an HtmlMeta whose Name equals
          // ignoring case. The break also avoids continuing over the changed collection.
          if (ctrl.GetType() == controlToRemove.GetType())
          {
            // odebirani duplicitniho title
            if (ctrl.GetType() == typeof(HtmlTitle))
            {
              Header.Controls.Remove(ctrl);
              break;
            }
            if (ctrl.GetType() == typeof(HtmlMeta))
            {
              // odebirani duplicitniho klicoveho slova v Html head headeru
              if (((HtmlMeta)ctrl).Name.Equals(((HtmlMeta)controlToRemove).Name, StringComparison.OrdinalIgnoreCase))
              {
                Header.Controls.Remove(ctrl);
                break;
              }
            }
          }
        }
      }
    }

    #endregion // Funkce pro praci s Header


		#region LoadTemplate

    //
    // Loads current template.
    //
    private void GetLayoutInfo()
    {
      // Runs from AddParsedSubObject or OnInit, so a redirect or 304 decided here takes effect
      // before the page builds its own content.
      this.shopManager.DebugToDB ("Started");

      LayInfo = this.ShopManager.GetLayoutInfo(HttpContext.Current.Request);

      if (LayInfo != null)
      {
        // Templates are instantiated only when the layout neither redirects nor reports the
        // content as unchanged.
        if (!LayInfo.Redirected && !LayInfo.ReturnNotChanged)
        {
          string oldTemplatePath = this.shopManager.CurrentTemplate;

          // Fallback order: the LAYOUT-position template, then the first template, then the fixed
          // default layout.ascx.
          string layoutTemplate =  LayInfo.GetTemplatePathByPosition (
            GlobalConstants.TemplatePosition.LAYOUT);
          
          if (string.IsNullOrEmpty (layoutTemplate)) 
            layoutTemplate = LayInfo.GetFirstTemplatePath ();

          if (string.IsNullOrEmpty (layoutTemplate))
          {
            shopManager.DebugToDB ("Layout Template is empty!!");
            layoutTemplate = @"~\layout\templates\default\layout.ascx";
          }

          // When the file is missing nothing is added and dummy stays null, so a later call may
          // try again.
          if (File.Exists(Server.MapPath(layoutTemplate)))
          {
            shopManager.DebugToDB ("loadTemplate "+ layoutTemplate);
            
            try
            {
              // CurrentTemplate names the template while it loads and instantiates. The finally
              // block restores the previous value only if one existed, so an empty previous value
              // leaves the layout path in place.
              this.shopManager.CurrentTemplate = layoutTemplate;

              DateTime compStart = DateTime.Now;
              System.Web.UI.ITemplate template = this.Page.LoadTemplate (layoutTemplate);
              TimeSpan compTime = DateTime.Now - compStart;
              // Only loads that take more than 1000 ms, usually those that compile the template,
              // are written to the log.
              if (compTime.TotalMilliseconds > 1000)
                shopManager.LogToDB (String.Format ("Templates compilated, time: {0}", compTime));

              shopManager.DebugToDB ("template loaded");

              // dummy is assigned before instantiation, so the layout counts as loaded even if
              // InstantiateIn throws.
              dummy = new Control();
              shopManager.DebugToDB ("instantiating template");
          
              template.InstantiateIn(dummy);
              shopManager.DebugToDB ("template instantiated");

              System.Web.UI.Control PageContainer = null;

              // With a MasterPage as the first control, the layout goes into the control with ID
              // "Container" found recursively; if none is found, it goes into the page itself.
              if (this.Controls.Count > 0) // found in MasterPage
              {
                if (this.Controls[0] is System.Web.UI.MasterPage)
                {
                  PageContainer = StaticFunctions.FindControlRecursive (this, "Container");
                }
              }

              if (PageContainer == null)
                PageContainer = this;

              shopManager.DebugToDB ("including template "+ layoutTemplate);
              PageContainer.Controls.Add (dummy);
              shopManager.DebugToDB ("template included "+ layoutTemplate);
            }
            finally 
            {
              if (!string.IsNullOrEmpty (oldTemplatePath))
                this.shopManager.CurrentTemplate = oldTemplatePath;
            }
          }
        }
        else
        {
          if (LayInfo.ReturnNotChanged)
          {
            // 304 with content suppressed: the lifecycle continues but no body is sent.
            this.Response.StatusCode = 304;
            this.Response.SuppressContent = true;
          }
          else
          {
            // Without a RedirectStatus the default is "302 Found". A short HTML body with the link
            // is written, then Response.End stops all further processing, including parsing when
            // called from AddParsedSubObject.
            if (!string.IsNullOrEmpty (LayInfo.RedirectStatus))
              this.Response.Status = LayInfo.RedirectStatus;
            else
              this.Response.Status = "302 Found";

            this.Response.RedirectLocation = LayInfo.RedirectUrl;
            this.Response.Write("<html><head><title>Object moved</title></head><body>\r\n");
            this.Response.Write("<h2>Object moved to <a href=\""+LayInfo.RedirectUrl+"\">here</a>.</h2>\r\n");
            this.Response.Write("</body></html>\r\n");
            this.Response.End();
          }

        }

        shopManager.DebugToDB ("Completed");
      }
      
    }

    private void GetLayoutInfo(string pageidentifier)
    {
      // Variant keyed by a page identifier. It takes the "layout" entry from TemplatesPath, where
      // a missing entry makes ToString throw, and the local container hides the field, so dummy is
      // not set here.
      LayInfo = this.ShopManager.GetLayoutInfo (pageidentifier, HttpContext.Current.Request);
      
      if (LayInfo != null)
      {
        if (!LayInfo.Redirected)
        {
          String layoutTemplate = LayInfo.TemplatesPath ["layout"].ToString();
          if (File.Exists(Server.MapPath(layoutTemplate)))
          {
            string oldTemplatePath = this.ShopManager.CurrentTemplate;
            try
            {
              this.ShopManager.CurrentTemplate = layoutTemplate;
              ITemplate template = this.Page.LoadTemplate(layoutTemplate);

              Control dummy = new Control();

              template.InstantiateIn(dummy);

              this.Controls.Add(dummy);
            }
            finally 
            {
              if (!string.IsNullOrEmpty (oldTemplatePath))
                this.ShopManager.CurrentTemplate = oldTemplatePath;

            }
          }
        }
        else
        {
          if (!string.IsNullOrEmpty (LayInfo.RedirectStatus))
            this.Response.Status = LayInfo.RedirectStatus;
                
          // Response.Redirect ends the response, so nothing after it runs.
          this.Response.Redirect(LayInfo.RedirectUrl);
        }
      }
    }
    #endregion // LoadTemplate


    /// <summary>
    /// Pokud tato page pouziva Template, pokusi se najit panel pro generovani obsahu.
    /// </summary>
    /// <returns>Nalezeny panel, nebo tuto page.</returns>
    private Control TryFindContentPanel()
    {
      // Follows only the first MasterPage, its first HtmlForm and that form's first
      // ContentPlaceHolder, looking for a Panel with ID "contentpanel" ignoring case; if none is
      // found, the page itself is returned.
      Control result = this;

      foreach (Control Ctrl in this.Controls)
      {
        if (Ctrl is System.Web.UI.MasterPage)
        {
          foreach (Control ctrl in Ctrl.Controls)
          {
            if (ctrl is System.Web.UI.HtmlControls.HtmlForm)
            {
              foreach (Control c in ctrl.Controls)
              {
                if (c is System.Web.UI.WebControls.ContentPlaceHolder)
                {
                  foreach (Control ctrll in c.Controls)
                  {
                    if (ctrll is System.Web.UI.WebControls.Panel && String.Compare(ctrll.ID, "contentpanel", true) == 0)
                    {
                      result = ctrll;
                      break;
                    }
                  } // foreach
                  break; // if (c is System.Web.UI.WebControls.ContentPlaceHolder)
                }
              } // foreach
              break; // if (ctrl is System.Web.UI.HtmlControls.HtmlForm)
            }
          } // foreach
          break; // if (Ctrl is System.Web.UI.MasterPage)
        }
      }
      return result;
    }
    #region Web Form Designer generated code


    /// <summary>
    /// Obsluha eventu nacteni page.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ShopBasePageLoad(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// Obsluha eventu unload, ktery se generuje pri ukonceni page.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ShopBasePageUnload(object sender, System.EventArgs e)
    {
      // The null check makes a second Unload harmless. Dispose is followed by nulling so later
      // code, such as Render or OnUnload, sees no manager.
      if (shopManager != null)
      {
        shopManager.Dispose();
        shopManager = null;

        //
        // Disable event handlers.
        //
        this.Load -= new System.EventHandler(this.ShopBasePageLoad);
        // Detaching the handlers releases the page's delegates to itself once the manager is gone.
        this.Unload -= new System.EventHandler(this.ShopBasePageUnload);
      }
    }


    #endregion

    #region ICallbackEventHandler Members

    public string GetCallbackResult()
    {
      throw new Exception("The method or operation is not implemented.");
    }

    public void RaiseCallbackEvent(string eventArgument)
    {
      throw new Exception("The method or operation is not implemented.");
    }

    #endregion
  }
}
