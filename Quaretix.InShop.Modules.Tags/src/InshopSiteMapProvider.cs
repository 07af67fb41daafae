/*
 * Supplies an ASP.NET site map that is a single chain of breadcrumb nodes for the current shop
 * request: an optional home link, the ancestor levels, the current level and, on a product detail
 * page, the product. BuildSiteMap takes the request's ShopManager from the current page. It reuses
 * a breadcrumb list stored in the page cache under "breadcrumbs", or else works out the level and
 * product and turns them into title, link and description lists. Each crumb becomes a node whose
 * parent is the previous crumb, so the first crumb is the root and the last is the current node.
 * Because AddNode and RemoveNode set the rebuild flag again, each read of RootNode or CurrentNode
 * rebuilds the chain.
 */
using System;
using System.Web;
using System.Collections;
using System.Collections.Specialized;
using System.Web.Caching;
using System.Security.Permissions;

using Quaretix.InShop.ShopManager;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Modules
{
  // <summary>
  // Poskytovatel InSHop InshopSiteMapProvider.
  // </summary>
  public class InshopSiteMapProvider : StaticSiteMapProvider
  {

    #region Fields

    /// <summary>
    /// Values of Level.Type. Only Information levels are matched against the current level when
    /// choosing a product's level, and category, department and root levels can each be left out of
    /// the trail by parameters.
    /// </summary>
    private const int LevelTypeInformation = 1;
    private const int LevelTypeCategory = 2;
    private const int LevelTypeDepartment = 3;
    private const int LevelTypeRoot = 4;

    /// <summary>
    /// Root of the last built chain; null after Clear or when nothing was built.
    /// </summary>
    private SiteMapNode _rootNode;
    /// <summary>
    /// Set by the constructors, cleared while building and set again by every AddNode and
    /// RemoveNode call; while it is false BuildSiteMap only returns _rootNode.
    /// </summary>
    private Boolean _rebuildSiteMap;
    /// <summary>
    /// Module parameters read by the crumb builders; only the second constructor sets it, so with
    /// the parameterless one, and no cached breadcrumbs, the build throws and BuildSiteMap's catch
    /// leaves a null root.
    /// </summary>
    private InShopModuleParametersTable _parameters;

    #endregion

    #region Constructor

    public InshopSiteMapProvider()
		{
      this._rebuildSiteMap = true;
		}


    public InshopSiteMapProvider(InShopModuleParametersTable parameters)
    {
      this._rebuildSiteMap = true;
      this._parameters = parameters;
    }

    #endregion

    #region Functions

    public override void Initialize(string name, NameValueCollection attributes)
    {
      base.Initialize(name, attributes);
    }


    /// <summary>
    /// Metoda k sestavení Site map
    /// </summary>
    public override SiteMapNode BuildSiteMap()
    {
      ShopManager.ShopManager SM;
      ArrayList dynamicCrumbs;

      // Any exception is swallowed: a failure after Clear returns null, one before it returns the
      // previous root.
      try
      {
        // <Performance optimization> - Do not allow multiple threads to update the SiteMap at the same time.
        lock (this)
        {
          // <Performance optimization> - Only build the SiteMap if there is no SiteMap or if we are told to rebuild it
          if (this._rebuildSiteMap)
          {
            // Requires the current handler to be a Page implementing IInShopBasePage; otherwise
            // the cast throws into the catch below.
            SM = ((IInShopBasePage)(System.Web.UI.Page)HttpContext.Current.CurrentHandler).ShopManager;
            
            //  aby site map byla pokaždé sestavena nanovo i když provider existuje
            this.Clear();

            // A list cached for the page under this key takes precedence over building crumbs from
            // the level and product.
            dynamicCrumbs = (ArrayList)SM.LoadDataFromPageCache("breadcrumbs");

            if (dynamicCrumbs == null) 
              dynamicCrumbs = this.CreateDynamicCrumbLinks(SM);

            // Reset before nodes are added; the AddNode calls in CreateRootNode set it back to
            // true, which makes the next call rebuild. If no crumb is added it stays false and
            // later calls return the stored null root.
            this._rebuildSiteMap = false;

            this._rootNode = CreateRootNode(dynamicCrumbs);
          }
        }
      }
      catch { }

      return this._rootNode;
    }


    /// <summary>
    /// Vrací úroveň k danému produktu
    /// </summary>
    /// <param name="product"></param>
    /// <param name="ActualLevel"></param>
    /// <returns></returns>
    private Level GetProductLevel(Product product, Level ActualLevel)
    {
      // Three passes choose the level the trail goes through: an Information level that is the
      // current level or, outside a hidden branch, has it among its parents; then the first
      // ancestor of the current level matched the same way; finally the last non-root product
      // level. Exceptions return whatever result holds at that point.
      Level result = null;

      try
      {
        LevelCollection productLevels = product.ProductLevels;

        // možné je, aby produkt existoval ve dvou základních
        // větvích (např. "Akce" | "Zboží" )
        for (int i = 0; i < productLevels.Count; i++)
        {
          Level indxLevel = (Level)productLevels[i];

          // Each Information level is tried while no match is held; a rejected candidate sets
          // result back to null so the next one is tried.
          if (indxLevel.Type == LevelTypeInformation)
          {
            if (result == null)
            {
              result = indxLevel;

              // Control active level
              if (result.IDLevel == ActualLevel.PrimaryKey)
                break;
              // Neexistuje: Lze použít úroveň produktu?
              else if (!(productLevels[i] as Level).ParentLevels.IsHiddenBranch())  // Ale ne pro skrytou větev, tj. dle očekávání
              {
                // Null when the current level is not among this level's parents, which leaves
                // result null and the loop going on.
                result = indxLevel.ParentLevels.FindByPrimaryKey(ActualLevel.PrimaryKey) as Level;
                if (result != null)
                {
                  result = indxLevel;
                  break;
                }
              }
              // We didn't find any active or adequate level
              else
                result = null;
            }
          }
        }

        // Aktivní nebo vhodná úroveň neexistuje, pak v DB jsou definovány úrovně v pozici,
        // u kterých needntuje, jsou-li aktivní, ale podstatné je, zda lze v nich definovat produkt
        if (result == null)
        {
          // Ancestors are tried from index 0, stopping at the first one that an Information level
          // outside a hidden branch equals or has among its parents; e.g. ancestors [A, B] with
          // product levels only under B match at index 1.
          for (int level = 0; level < ActualLevel.ParentLevels.Count; level++)
          {
            for (int testLevel = 0; testLevel < productLevels.Count; testLevel++)
            {
              if ((productLevels[testLevel] as Level).Type == LevelTypeInformation)
              {
                if (!(productLevels[testLevel] as Level).ParentLevels.IsHiddenBranch())
                {
                  // případný control aktivní úrovně
                  if ((productLevels[testLevel] as Level).IDLevel == (ActualLevel.ParentLevels[level] as Level).PrimaryKey)
                  {
                    result = productLevels[testLevel] as Level;
                    break;
                  }
                  // Search, eventělně hledat v jejich potomcích
                  else if ((productLevels[testLevel] as Level).ParentLevels.FindByPrimaryKey((ActualLevel.ParentLevels[level] as Level).PrimaryKey) != null)
                  {
                    result = productLevels[testLevel] as Level;
                    break;
                  }
                }
              }
            }

            // Nalezeno - konec
            if (result != null)
              break;
          }
        }

        // Vhodná úroveň neexistuje - použije se poslední úroveň produktu, která není kořenová
        if (result == null)
        {
          // No break, so the last non-root entry wins: product levels [Root, X, Y] give Y; if all
          // are Root, result stays null.
          for (int i = 0; i < product.ProductLevels.Count; i++)
          {
            if (!((product.ProductLevels[i] as Level).Type == LevelTypeRoot))
            {
              result = product.ProductLevels[i] as Level;
            }
          }
        }

      }
      catch { }

      return result;
    }


    /// <summary>
    /// Method that creates the breadcrumb links
    /// </summary>
    /// <returns></returns>
    private ArrayList CreateDynamicCrumbLinks(ShopManager.ShopManager SM)
    {
      ArrayList crumbLinks = new ArrayList();
      Level lvl = null;
      Product prod = null;
      ArrayList arrTitles, arrLinks, arrDescripts;
 
      // Without a Level parameter the level comes from the request: on pages whose identifier
      // starts with productdetail (any case) it is the selected product's chosen level, with the
      // product as last crumb; elsewhere it is the actual level. No selected product leaves lvl
      // null, so only the home crumb can appear.
      if (!this._parameters.IsDefined("Level", String.Empty))
      {
        if (SM.ActualPageIdentifier.ToLower().StartsWith("productdetail"))
        {
          if (SM.ActualSelectedProduct != null)
          {
            lvl = GetProductLevel(SM.ActualSelectedProduct.Product, SM.SelectedLevel);
            prod = SM.ActualSelectedProduct.Product;
          }
        }
        else
        {
          lvl = SM.BusinessCore.GetLevel(SM.ActualLevelID, true);
        }
      }
      else
      {
        int id;
        // A Level value that is not an integer falls back to the actual level, e.g. "abc" gives
        // ActualLevelID.
        if (!int.TryParse(this._parameters["Level"].ToString(), out id))
          id = SM.ActualLevelID;

        lvl = SM.BusinessCore.GetLevel(id, true);
      }

      // The three lists are index-aligned; CreateRootNode expects the combined result to hold one
      // list per crumb, read as [title, url, description].
      this.GetBCLists(lvl, prod, out arrTitles, out arrLinks, out arrDescripts);
      
      crumbLinks = StaticFunctions.CreateCrumbLinks(arrTitles, arrLinks, arrDescripts);
      return crumbLinks;
    }


    /// <summary>
    /// Method that build array list of Links and names of Breadcrumb links
    /// </summary>
    /// <param name="level"></param>
    /// <param name="product"></param>
    /// <param name="arrTitles"></param>
    /// <param name="arrLinks"></param>
    /// <param name="arrDescripts"></param>
    private void GetBCLists(Level level, Product product, out ArrayList arrTitles, out ArrayList arrLinks, out ArrayList arrDescripts)
    {
      arrTitles = new ArrayList();
      arrLinks = new ArrayList();
      arrDescripts = new ArrayList();

      bool boolValue;
      // A value that does not parse keeps the default, so home, categories and departments are
      // shown and root levels hidden unless set otherwise.
      bool withIndexPage = bool.TryParse(this._parameters["WithHome"].ToString(), out boolValue) ? boolValue : true ;
      bool withCategories = bool.TryParse(this._parameters["Categorization"].ToString(), out boolValue) ? boolValue : true;
      bool withDepartments = bool.TryParse(this._parameters["Department"].ToString(), out boolValue) ? boolValue : true;
      bool withRoot = bool.TryParse(this._parameters["Root"].ToString(), out boolValue) ? boolValue : false;
      string homeTitle = (string)this._parameters.GetValue("HomeTitle", typeof(string), "Home");
      string homeDescription = (string)this._parameters.GetValue("HomeDescription", typeof(string), "Home");
      string homeUrl = (string)this._parameters.GetValue("HomeUrl", typeof(string), String.Empty);
      // GetFriendlyUrl asks for a friendly level URL only when this is DoChangeLevel (any case);
      // any other action gives UrlBuilder links with that action.
      string BCAction = (string)this._parameters.GetValue("LevelAction", typeof(string), "DoChangeLevel");
      string paramsToURL = (string)this._parameters.GetValue("ParamsToUrl", typeof(string), String.Empty);
      InShopModuleInfrastructure infrastructure = (InShopModuleInfrastructure)this._parameters["Infrastructure"];      

      // Reused for every link and cleared before each use, so each call sees only its own Level or
      // ProductID entry.
      InShopModuleParametersTable iParams = new InShopModuleParametersTable();
      // App-relative path of the executing page without its query, used for the home link and,
      // with the query, for the product link.
      string indexPath = HttpContext.Current.Request.AppRelativeCurrentExecutionFilePath;
      string query = HttpContext.Current.Request.Url.Query;

      // Index page
      if (withIndexPage)
      {
        string indexUrl = String.Empty;

        // HomeUrl is used as given; otherwise the current page path is converted to a friendly
        // URL.
        if (String.IsNullOrEmpty(homeUrl))
          indexUrl = GetFriendlyUrl(null, indexPath, infrastructure, null, null);
        else
          indexUrl = homeUrl;

        arrLinks.Add(indexUrl);
        arrTitles.Add(homeTitle);
        arrDescripts.Add(homeDescription);
      }


      if (level != null)
      {
        #region Possible parent cycle

        // Ancestors are added from the last ParentLevels index to the first, so the trail shows
        // them in reverse list order, followed by the level itself.
        for (int i = level.ParentLevels.Count - 1;i >= 0; i--)
        {
          Level parent = level.ParentLevels[i] as Level;

          // A level is skipped only when its type is switched off: Category by Categorization,
          // Department by Department, Root by Root; Information levels always appear.
          if ((!(parent.Type == LevelTypeCategory && !withCategories) && 
               !(parent.Type == LevelTypeDepartment && !withDepartments) &&
               !(parent.Type == LevelTypeRoot && !withRoot)))
          {
            string url;
            iParams.Clear();
            iParams.Add("Level", parent.IDLevel);
              
            url = this.GetFriendlyUrl(parent, null, infrastructure, iParams, BCAction);
            // The suffix joins with ? or & depending on whether the URL already has a query, e.g.
            // /cat?Level=5 plus a=1 gives /cat?Level=5&a=1.
            if (!String.IsNullOrEmpty(paramsToURL))
            {
              if (url.Contains("?"))
                url += "&";
              else
                url += "?";

              url += paramsToURL;
            }

            arrLinks.Add(url);

            arrTitles.Add(parent.Name_PlainText);
            arrDescripts.Add(parent.Description_PlainText);
          }
        }
        #endregion
        // The current level obeys the same type switches as its ancestors.
        if ((!(level.Type == LevelTypeCategory && !withCategories) && 
             !(level.Type == LevelTypeDepartment && !withDepartments) && 
             !(level.Type == LevelTypeRoot && !withRoot)))
        {
          #region Actual level
          string url = String.Empty;
          iParams.Clear();
          iParams.Add("Level", level.IDLevel);
          
          url = this.GetFriendlyUrl(level, null, infrastructure, iParams, BCAction);
          if (!String.IsNullOrEmpty(paramsToURL))
          {
            if (url.Contains("?"))
              url += "&";
            else
              url += "?";

            url += paramsToURL;
          }


          arrLinks.Add(url);

          arrTitles.Add(level.Name_PlainText);
          arrDescripts.Add(level.Description_PlainText);
          #endregion
        }
      }


      // The product crumb gets no ParamsToUrl suffix.
      if (product != null)
      {
        string url = String.Empty;

        // With no query the product URL is built from its ID with DoViewProductDetail; otherwise
        // the current path plus query is converted, so the crumb points at the page as requested.
        if (query == String.Empty)
        {
          iParams.Clear();
          iParams.Add("ProductID", product.IDProduct);
          url = this.GetFriendlyUrl(product, null, infrastructure, iParams, "DoViewProductDetail");
        }
        else
        {
          url = indexPath + query;
          url = this.GetFriendlyUrl(null, url, infrastructure, null, null);
        }
        
        arrLinks.Add(url);
        arrTitles.Add(product.Name_PlainText);
        arrDescripts.Add(product.Description_PlainText);
      }
    }


    /// <summary>
    /// Asks the current friendly URL manager for an object's URL (skipped for a Level unless the
    /// action is DoChangeLevel) or converts a native URL, made app-absolute first when relative. A
    /// failed or skipped conversion, or no manager, ends in an internal UrlBuilder URL from the
    /// given action and parameters, both null for the home link.
    /// </summary>
    private string GetFriendlyUrl(ISObjectBase inObject, string inUrl, InShopModuleInfrastructure infrastructure, InShopModuleParametersTable inParams, string inAction)
    {      
      string url = String.Empty;
      IFriendlyURLManager friendlyURLManager = FriendlyURLManagerAccessor.Current;
      if (friendlyURLManager != null)
      {
        if (inObject != null)
        {
          if ((!(inObject is Level) || inAction.ToLower() == "dochangelevel"))
          {
            if (!friendlyURLManager.CreateFriendlyURLForObject(inObject, false, inParams, null, infrastructure, true, out url))
              url = null;
          }
        }
        else if (!String.IsNullOrEmpty(inUrl))
        {
          if (UrlPath.IsRelativeUrl(inUrl))
            inUrl = UrlPath.MakeVirtualPathAppAbsolute(inUrl);

          if (!friendlyURLManager.NativeURLToFriendlyURL(inUrl, infrastructure, true, out url))
            url = null;
        }
      }

      if (String.IsNullOrEmpty(url))
      {
        // create internal URL
        UrlBuilder builder = new UrlBuilder(inAction, inParams, true);
        url = builder.Url;
      }
      
      return url;
    }


    /// <summary>
    /// Turns crumbs into nodes in order, each a child of the previous, and returns the first as
    /// root; an empty list gives null.
    /// </summary>
    private SiteMapNode CreateRootNode(ArrayList crumbLinks)
    {
      SiteMapNode result = null;
      SiteMapNode parentNode = null;
      
      foreach (ArrayList crumbItem in crumbLinks)
      {
        // Build list of Breadcrumbs
        CreateSiteMapNode(ref result, ref parentNode, crumbItem);
      }

      return result;
    }

    /// <summary>
    /// Builds one node from [title, url, description], adds it under parentNode and makes it the
    /// parent for the next crumb; the first node becomes result. The key is url then title, e.g.
    /// /cat and Shoes give /catShoes. An absolute http URL is added in virtual form, empty if it
    /// cannot be converted, and the original address is put back afterwards. A duplicate dropped by
    /// AddNode still becomes the next crumb's parent.
    /// </summary>
    private void CreateSiteMapNode(ref SiteMapNode result, ref SiteMapNode parentNode, ArrayList crumbItem)
    {
      string key = ((string)crumbItem[1]) + ((string)crumbItem[0]);
      string title = (string)crumbItem[0];
      string description = (string)crumbItem[2];
      string url = (string)crumbItem[1];
      bool externalUrl = UrlPath.StartsHttpProtocol(url);

      if (externalUrl)
      {
        url = UrlPath.AbsoluteToVirtual(url);
        if (url == null)
          url = string.Empty;
      }
      
      SiteMapNode node = new SiteMapNode(this, key, url, title, description);      

      this.AddNode(node, parentNode);

      if (externalUrl)
        node.Url = (string)crumbItem[1];
      
      if (parentNode == null)
        result = node;

      // Next node
      parentNode = node;
    }
    
    /// <summary>
    /// Zneplatňuje cache RootNode
    /// </summary>
    protected override void Clear()
    {
      // Reentrant with the lock in BuildSiteMap, which calls this while holding it.
      lock (this)
      {
        this._rootNode = null;
        base.Clear();  
      }
    }

    /// <summary>
    /// Like RootNode, rebuilds the chain whenever the rebuild flag is set.
    /// </summary>
    protected override SiteMapNode GetRootNodeCore()
    {
      return this.BuildSiteMap();
    }

    /// <summary>
    /// Each read runs BuildSiteMap, so the root reflects the current request.
    /// </summary>
    public override SiteMapNode RootNode
    {
      get
      {
        return BuildSiteMap();
      }
    }

    /// <summary>
    /// The last crumb added: the product on a product detail page, otherwise the deepest level
    /// shown or home.
    /// </summary>
    public override SiteMapNode CurrentNode
    {
      get
      {
        return FindCurrentNode(BuildSiteMap());
      }
    }

    public override SiteMapNode FindSiteMapNode(string rawUrl)
    {
      return base.FindSiteMapNode(rawUrl);
    }

    public override SiteMapNode FindSiteMapNodeFromKey(string key)
    {
      return base.FindSiteMapNodeFromKey(key);
    }

    /// <summary>
    /// Follows the first child down to a node without children; null stays null.
    /// </summary>
    protected SiteMapNode FindCurrentNode(SiteMapNode parentNode)
    {
      if (parentNode != null && parentNode.HasChildNodes)
        return FindCurrentNode(parentNode.ChildNodes[0]);

      return parentNode;
    }

    /// <summary>
    /// An InvalidOperationException from the base class, as thrown for a duplicate key or URL, is
    /// ignored; the rebuild flag is set either way.
    /// </summary>
    protected override void AddNode(SiteMapNode node, SiteMapNode parentNode)
    {
      try
      {
        base.AddNode(node, parentNode);
      }
      catch (InvalidOperationException) { }

      this._rebuildSiteMap = true;
    }

    /// <summary>
    /// Nodes added here are dropped at the next BuildSiteMap, which clears the map before building.
    /// </summary>
    public void AddNewNode(SiteMapNode node, SiteMapNode parentNode)
    {
      this.AddNode(node, parentNode);
    }

    public void Remove(SiteMapNode node)
    {
      this.RemoveNode(node);
    }

    /// <summary>
    /// Marks the map for rebuilding after the removal.
    /// </summary>
    protected override void RemoveNode(SiteMapNode node)
    {
      base.RemoveNode(node);
      this._rebuildSiteMap = true;
    }

    #endregion

  } 
}
