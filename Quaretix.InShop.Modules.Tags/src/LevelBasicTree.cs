/*
 * Renders the shop's category (level) hierarchy as a tree control. Values not set in markup are
 * filled from the "LevelsTree" configuration section. CreateChildControls drives the work: it
 * reads the configuration first, then asks the ShopManager to process the "LevelTree" tag, then
 * walks the returned Tree recursively to add nodes. Each node gets a name with optional product
 * counts, a friendly or fallback URL, and selection and expansion flags based on the shop's
 * current level. Render clears the cached ShopManager and friendly-URL manager, so the next
 * request starts fresh.
 */
using System;

using System.Web.UI;
using System.Web;
using System.Collections;
using System.ComponentModel;


using Quaretix.InShop.BusinessLayer;

using squishyWARE.WebComponents.squishyTREE;

using Quaretix.InShop.ShopManager;

using System.Reflection;


namespace Quaretix.InShop.Modules
{
  [ToolboxData("<{0}:LevelBasicTree runat=server></{0}:LevelBasicTree>")]
  public class LevelBasicTree : TreeView, IInShopAdvancedTag
  {
    /// <summary>
    /// Section name passed to SM.GetConfigValue for every lookup in GetConfigValue.
    /// </summary>
    private const string CONFIG_LABEL = "LevelsTree";
    private enum EnumOrderingType { UnDefined, ByClient, Alphabetical };

    public LevelBasicTree()
      : base()
    {
    }

    /// <summary>
    /// First-level ID of the selected level, set only when the selected level has Type 1. It is
    /// compared with _currentFirstLevelID to limit IsParentOfSelected marking to the selected
    /// branch.
    /// </summary>
    int _selectedFirstLevelID = 0;
    /// <summary>
    /// Shared by PopulateNodes and the recursive PopulateNodes2. It is updated whenever the walk
    /// enters a Type 1 level whose parent has Type above 1, and it keeps that value until the next
    /// such level. A value of 0 means no such level has been entered yet.
    /// </summary>
    int _currentFirstLevelID = 0;
    private bool _Expanded = false;

    InShopAdvancedTagInfo IInShopAdvancedTag.GetAdvancedTagInfo()
    {
      // Returning null means this control publishes no advanced-tag description.
      return null;
    }

    #region Private Fields
    private ShopManager.ShopManager _SM;
    private IFriendlyURLManager _FriendlyURLManager;
    bool _ActionChanged = false;
    private string _Class;
    private string _Restrictions;
    private string _Action = "DoChangeLevel";
    private string _ParamsToUrl = string.Empty;
    private string _RootLevelType = "0";
    private int _IDRootLevel = 0;
    private string _RootLevel;
    private int _ExpandedLevelCount = 0;
    /// <summary>
    /// Null means "not set in markup", so ReadConfig fills the value from configuration. The public
    /// getters return false while a value is still null.
    /// </summary>
    private bool? _ShowNodeIcons = null;
    private bool? _ShowEmptyLevels = null;
    private bool? _ShowTopLevel = null;
    private bool? _ShowClasses = null;
    private bool? _ShowItemCount = null;
    private bool? _ShowItemsCountSubLevelsInclude = null;
    private bool? _ShowFilterTree = null;
    private bool? _showOneCategorization = null;
    private bool? _showCategorizations = null;
    private string _maxCountInDeepestLevel = null;
    /// <summary>
    /// Starts as false rather than null, and ReadConfig never looks it up.
    /// </summary>
    private bool? _ShowHidden = false;
    private bool? _TopItemLinkDisable = null;
    /// <summary>
    /// "UnDefined" is the sentinel that makes ReadConfig load OrderingType from configuration.
    /// </summary>
    private string _OrderingType = EnumOrderingType.UnDefined.ToString();

    /// <summary>
    /// Page identifiers on which the selected node's link is disabled when SelectedItemLinkDisabled
    /// is true.
    /// </summary>
    private static string[] catalogIdentifiers = new string[] { "productlist_pricelist", "productlist_catalogue", "productdetailpageable", "productdetailsimple" };
    #endregion

    #region Public/Protected Properties
    public ShopManager.ShopManager SM
    {
      get 
      {
        // When the handler is a shop page (IInShopBasePage), its ShopManager is used. Other
        // handlers get a new ShopManager.
        if (_SM == null)
        {
          {
            IHttpHandler page = HttpContext.Current.Handler;
            if (page is IInShopBasePage)
              _SM = ((IInShopBasePage)page).ShopManager;
            else
              _SM = new ShopManager.ShopManager();
          }
        }

        // The instance stays cached for every later call until Render sets _SM back to null.
        return _SM;
      }
    }

    public string Class
    {
      get { return _Class; }
      set { _Class = value; }
    }

    public bool Expanded
    {
      get { return _Expanded; }
      set { _Expanded = value; }
    }

    
    public string Restrictions
    {
      get { return _Restrictions; }
      set { _Restrictions = value; }
    }

    public string Action
    {
      get { return _Action; }
      set
      {
        _Action = value;
        // Any action other than "DoChangeLevel" (compared case-insensitively) makes getLevelUrl
        // skip both the URL cache and friendly URLs.
        _ActionChanged = (_Action.ToLower() != "dochangelevel");
      }
    }

    public string ParamsToUrl
    {
      get { return _ParamsToUrl; }
      set { _ParamsToUrl = value; }
    }

    [ParsingType(ParseType.SHOPTAG)]
    [Bindable(true)]
    public string RootLevelType
    {
      get { return _RootLevelType; }
      set { _RootLevelType = value; }
    }

    [Bindable(true)]
    public int IDRootLevel
    {
      get { return _IDRootLevel; }
      set { _IDRootLevel = value; }
    }

    [Bindable(true)]
    [DisplayName("RootLevel"), Category("Data"), ParsingType(ParseType.SHOPTAG)]
    public string RootLevel
    {
      get { return _RootLevel; }
      set { _RootLevel = value; }
    }

    [Bindable(true)]
    public int ExpandedLevelCount
    {
      get { return _ExpandedLevelCount; }
      set { _ExpandedLevelCount = value; }
    }

    [Bindable(true)]
    public bool ShowNodeIcons
    {
      get { return (_ShowNodeIcons.HasValue ? _ShowNodeIcons.Value : false); }
      set { _ShowNodeIcons = value; }
    }

    [Bindable(true)]
    public bool ShowEmptyLevels
    {
      get { return (_ShowEmptyLevels.HasValue ? _ShowEmptyLevels.Value : false); }
      set { _ShowEmptyLevels = value; }
    }

    public bool ShowClasses
    {
      get { return (_ShowClasses.HasValue ? _ShowClasses.Value : false); }
      set
      {
        // Forwards the value to the rendering agent only when the agent is a
        // StandardRenderingAgent.
        _ShowClasses = value;
        if (this.renderingAgent is StandardRenderingAgent)
        {
          ((StandardRenderingAgent)this.renderingAgent).ShowClasses = value;
        }
      }
    }

    [Bindable(true)]
    public bool ShowItemCount
    {
      get { return (_ShowItemCount.HasValue ? _ShowItemCount.Value : false); }
      set { _ShowItemCount = value; }
    }

    [Bindable(true)]
    public string ShowItemsCountSubLevelsInclude
    {
      // Returns bool.ToString() text, so the result is "True" or "False", and "False" while unset.
      get { return (_ShowItemsCountSubLevelsInclude.HasValue ? _ShowItemsCountSubLevelsInclude.Value.ToString () : false.ToString ()  ); }
      set 
      { 
        bool res; 
        // Unparseable text leaves the field null, so ReadConfig still fills it from
        // "ItemsCountSubLevelsInclude".
        if (bool.TryParse(value.Trim(), out res))
          _ShowItemsCountSubLevelsInclude = res ; 
      }
    }

    [Bindable(true)]
    public bool ShowFilterTree
    {
      get { return (_ShowFilterTree.HasValue ? _ShowFilterTree.Value : false); }
      set { _ShowFilterTree = value; }
    }

    public bool ShowHidden
    {
      get { return (_ShowHidden.HasValue ? _ShowHidden.Value : false); }
      set { _ShowHidden = value; }
    }

    public string OrderingType
    {
      get { return _OrderingType; }
      set { _OrderingType = value; }
    }

    [DisplayName("ShowTopLevel"), Category("Data")]
    [NotParseable(true), Bindable(true)]    
    public bool ShowTopLevel
    {
      get { return (_ShowTopLevel.HasValue ? _ShowTopLevel.Value : false); }
      set 
      {
        _ShowTopLevel = value;
      }
    }

    public bool ShowOneCategorization
    {
      // Defaults to true when unset. ReadConfig does not read this value or ShowCategorizations
      // from configuration.
      get { return (_showOneCategorization.HasValue ? _showOneCategorization.Value : true); }
      set
      {
        _showOneCategorization = value;
      }
    }

    public bool ShowCategorizations
    {
      get { return (_showCategorizations.HasValue ? _showCategorizations.Value : true); }
      set
      {
        _showCategorizations = value;
      }
    }

    public string MaxCountInDeepestLevel
    {
      get { return _maxCountInDeepestLevel; }
      set { _maxCountInDeepestLevel = value; }
    }

    [Bindable(true)]
    public bool TopItemLinkDisable
    {
      get { return (_TopItemLinkDisable.HasValue ? _TopItemLinkDisable.Value : false); }
      set { _TopItemLinkDisable = value; }
    }

    [Bindable(true)]
    public override string CollapsedImage
    {
      get { return base.CollapsedImage; }
      set { base.CollapsedImage = value; }
    }

    [Bindable(true)]
    public override string ExpandedImage
    {
      get { return base.ExpandedImage; }
      set { base.ExpandedImage = value; }
    }

    [Bindable(true)]
    public override string NonFolderImage
    {
      get { return base.NonFolderImage; }
      set { base.NonFolderImage = value; }
    }

    #endregion

    #region Private Methods
    private void populateTree()
    {
      // Matches the interface by its full name on the page type and throws when it is absent.
      if (Page.GetType().GetInterface("Quaretix.InShop.ShopManager.IInShopBasePage") == null)
        throw new Exception("Control must be placed on IInShopBasePage control!");

      InShopModuleParametersTable parameters = SM.GetTagParams(this);
      // Added to the tag parameters taken from this control before the "LevelTree" tag is
      // processed.
      parameters.Add("BasicData", true);

      object tree = SM.ProcessTag("LevelTree", parameters);

      // Any result that is not a Tree adds no nodes, so the control renders an empty tree.
      if (tree is Tree)
      {
        ((TreeItem)(tree)).Collection.OnlyShortDataRequired = true;
        PopulateNodes((Tree)tree);
      }// tree
      else
      {
      }// Not a business object
    }

    #region Private
    private object GetConfigValue(string Property, Type Type, object DefaultValue)
    {
      // Resolves a setting: a value already of the requested type is returned as is, and null or
      // empty text gives DefaultValue. Anything else goes through Convert.ChangeType, with
      // DefaultValue on failure. For example, "3" requested as int gives 3, and "abc" as int gives
      // the default.
      object res = SM.GetConfigValue(CONFIG_LABEL, Property);

      if (!(res is null) && res.GetType() == Type)
        return res;
      else
        if (res == null || (res is string && (string)(res) == string.Empty))
        return DefaultValue;
      else
      {
        try
        {
          res = Convert.ChangeType(res, Type);
        }
        catch
        {
          res = DefaultValue;
        }
        return res;
      }
    }
    #endregion

    private void ReadConfig()
    {
      // Markup values win and configuration fills only the gaps, so each check tests its sentinel:
      // 0, null, "UnDefined", "0", Undefined or empty text. A markup value equal to the sentinel,
      // such as ExpandedLevelCount="0", is therefore replaced by the configured value.
      if (this.LevelDepth == 0)
        this.LevelDepth = (int)GetConfigValue("DepthLevel", typeof(int), 1);

      if (_ExpandedLevelCount == 0)
        _ExpandedLevelCount = (int)GetConfigValue("ExpandedLevelCount", typeof(int), 1);

      if (!_ShowItemCount.HasValue)
        this.ShowItemCount = (bool)GetConfigValue("ItemsCount", typeof(bool), false);

      if (!_ShowFilterTree.HasValue)
        _ShowFilterTree = (bool)GetConfigValue("ShowFilterTree", typeof(bool), false);

      if (!_ShowItemsCountSubLevelsInclude.HasValue)
        _ShowItemsCountSubLevelsInclude = (bool)GetConfigValue("ItemsCountSubLevelsInclude", typeof(bool), false);

      // The comparison ignores case, so "undefined" also triggers the lookup. The default is
      // "ByClient".
      if (_OrderingType.ToLower() == EnumOrderingType.UnDefined.ToString().ToLower())
        _OrderingType = (string)GetConfigValue("OrderingType", typeof(string), EnumOrderingType.ByClient.ToString());

      // "0" marks the root level type as unset, and the configured default is "1".
      if (_RootLevelType == "0")
        _RootLevelType = (string)GetConfigValue("RootLevelType", typeof(string), "1");

      if (!_ShowEmptyLevels.HasValue)
        this.ShowEmptyLevels = (bool)GetConfigValue("ShowEmptyLevels", typeof(bool), false);

      if (!_ShowNodeIcons.HasValue)
        this.ShowNodeIcons = (bool)GetConfigValue("ShowNodeIcons", typeof(bool), true);

      if (!_ShowTopLevel.HasValue)
        ShowTopLevel = (bool)GetConfigValue("ShowTopLevel", typeof(bool), false);

      if (!_TopItemLinkDisable.HasValue)
        TopItemLinkDisable = (bool)GetConfigValue("TopItemLinkDisable", typeof(bool), false);

      if (this.TreeOutputStyle == TreeOutputStyle.Undefined)
      {
        string setting = (string)GetConfigValue("TreeOutputStyle", typeof(string), TreeOutputStyle.Bulleted.ToString());
        // Enum.IsDefined on a string is case-sensitive, so only exact member names pass. Any other
        // text, including a different casing, falls back to Bulleted, even though Parse is called
        // with ignoreCase.
        if (Enum.IsDefined(typeof(TreeOutputStyle), setting))
          this.TreeOutputStyle = (TreeOutputStyle)Enum.Parse(typeof(TreeOutputStyle), setting, true);
        else
          this.TreeOutputStyle = TreeOutputStyle.Bulleted;
      }

      // The base class exposes this setting and ShowChildLevelsCount as nullable getters, so
      // configuration applies only when neither was set.
      if (!base.GetSelectedItemLinkDisabled().HasValue)
        this.SelectedItemLinkDisabled = (bool)GetConfigValue("SelectedItemLinkDisabled", typeof(bool), false);

      if (_IDRootLevel == 0)
        IDRootLevel = (int)GetConfigValue("IDRootLevel", typeof(int), 0);

      if (!base.GetShowChildLevelsCount().HasValue)
        this.ShowChildLevelsCount = (bool)GetConfigValue("ShowChildLevelsCount", typeof(bool), false);

      if (CollapsedImage == string.Empty)
      {
        // A path found in the current schema comes first, then a fixed layout path. PopulateNodes
        // later replaces the collapsed and expanded images when ShowNodeIcons is true.
        CollapsedImage = SM.GetSchemaExistsFilePath("images/tp.gif");
        if (CollapsedImage == string.Empty)
          CollapsedImage = "/layout/img/tp.gif";
      }

      if (ExpandedImage == string.Empty )
      {
        ExpandedImage = SM.GetSchemaExistsFilePath("images/tm.gif");
        if (ExpandedImage == string.Empty )
          ExpandedImage = "/layout/img/tm.gif";
      }

      if (NonFolderImage == string.Empty)
      {
        NonFolderImage = SM.GetSchemaExistsFilePath("images/ctv.gif");
        if (NonFolderImage == string.Empty)
          NonFolderImage = "/layout/img/ctv.gif";
      }
    }

    /// <summary>
    /// Override this and return if the node should be visible
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    virtual protected bool getIsNodeVisible(Level level)
    {
      // Returning false for a level drops that level's node and its whole subtree in both
      // PopulateNodes and PopulateNodes2.
      return true;
    }

    protected Level SelectedLevel { get; set; }
	
    private void PopulateNodes(Tree tree)
    {
      TreeNode TreeNode;

      {
        // The shop's current level drives selection. PopulateNodes2 marks the node whose key
        // equals this ID as selected and expands it together with its parents.
        int actualLevel = SM.ActualLevelID;
        SelectedLevel = SM.BusinessCore.GetLevel(actualLevel, false);
        if (SelectedLevel.Type == 1)
          this._selectedFirstLevelID = SelectedLevel.FirstLevel.IDLevel;

        string itemName;
        string url = string.Empty;

        // With ShowTopLevel the tree's own root level becomes a single top node. Otherwise each
        // direct sub-item of the root becomes a top node.
        if (ShowTopLevel)
        {
          itemName = GetTreeNodeName(tree);
          url = this.getLevelUrl(tree);
          TreeNode = this.AddNode(itemName, url);
          TreeNode.LinkDisabled = TopItemLinkDisable;
          TreeNode.IDLevel = tree.Dataobject.PrimaryKey;
          // Pokud je vybrana radeji uroven, zobrazime pocet urovni (proto se zde opakuje soucast kodu)
          Level level = (Level)tree.Dataobject;
          if (this.TreeOutputStyle == TreeOutputStyle.Number)
          {
            // The top node counts the level's ChildLevels, while PopulateNodes2 counts the tree
            // item's children.
            TreeNode.ChildLevelsCount = level.ChildLevels.Count;
          }
          if (ShowClasses)
          {
            TreeNode.HasChildren = this.getSublevelsExist(tree);
          }

          this.PopulateNodes2(tree, TreeNode, actualLevel, 1);

          // Zero expands the whole tree. Otherwise the top node expands ExpandedLevelCount levels.
          if (ExpandedLevelCount == 0)
            this.ExpandAll();
          else
            TreeNode.Expand(ExpandedLevelCount);

        }
        else
        {
          TreeItem item;
          for (int ix = 0; ix < tree.Count; ix++)
          {
            item = tree.GetSubItem(ix);

            itemName = this.GetTreeNodeName(item);
            url = string.Empty;
            Level level = (Level)item.Dataobject;
            // Records the first-level ID when a Type 1 level sits directly under a higher-typed
            // root.
            if (((Level)(tree.Dataobject)).Type > 1 && level.Type == 1)
            {
              this._currentFirstLevelID = level.IDLevel;
            }
            bool visible = this.getIsNodeVisible(level);
            if (visible)
            {
              url = this.getLevelUrl(item);
              TreeNode = this.AddNode(itemName, url);
              TreeNode.IDLevel = item.Dataobject.PrimaryKey;
              TreeNode.IDParentLevel = item.ParentItem.Dataobject.PrimaryKey;

              // Pokud je vybrana radeji uroven, zobrazime pocet urovni (proto se zde opakuje soucast kodu)
              if (this.TreeOutputStyle == TreeOutputStyle.Number)
              {
                TreeNode.ChildLevelsCount = ((Level)item.Dataobject).ChildLevels.Count;
              }
              if (ShowClasses)
              {
                TreeNode.HasChildren = this.getSublevelsExist(item);
              }

              // Marks ancestors only inside the selected first-level branch, or when no
              // first-level ID has been recorded yet.
              if (this._currentFirstLevelID == 0 || this._selectedFirstLevelID == this._currentFirstLevelID)
              {
                if (SelectedLevel.getIsInLevel(level))
                {
                  TreeNode.IsParentOfSelected = true;
                }
              }
              PopulateNodes2(item, TreeNode, actualLevel, 1);
              if (ExpandedLevelCount == 0)
                this.ExpandAll();
              else
                TreeNode.Expand(ExpandedLevelCount - 1);
              // Runs after the expansion count, so the selected node and its parents are expanded
              // regardless of the count.
              SetNodeExpansion(item, actualLevel, TreeNode);
            }
          }
        }

        // Image base and icon paths are set after the nodes are built. When ShowNodeIcons is true
        // they override the images chosen in ReadConfig.
        this.WindowsLafImageBase = UrlPath.MakeVirtualPathAppAbsolute("~/layout/Img/");
        if (ShowNodeIcons)
        {
          CollapsedImage = UrlPath.MakeVirtualPathAppAbsolute("~/layout/Img/plus.gif");
          ExpandedImage = UrlPath.MakeVirtualPathAppAbsolute("~/layout/Img/minus.gif");
        }
        // "{0}" makes each node's URL from getLevelUrl the final link.
        this.NavigateUrlMask = "{0}";
      }
    }

    /// <summary>
    /// Expands the node and all its ancestors when the item is the selected level, so the selected
    /// node is visible.
    /// </summary>
    private static void SetNodeExpansion(TreeItem TreeItem, int selectedID, TreeNode node)
    {
      // Level is selected expand this node
      if (TreeItem.Dataobject.PrimaryKey == selectedID)
      {
        node.IsExpanded = true;
        node.ExpandParent();
      }// if selected node
    }

    protected virtual string GetTreeNodeName(TreeItem treeItem)
    {
      string res = string.Empty;

      res = ((Level)(treeItem.Dataobject)).ReadName();

      // Appends counts to the level name, and counts of 0 are left out. With a direct count of 4
      // and an including-sublevels count of 10, and both options on, the result is "Name (4/10)".
      // With only the second option on it is "Name (10)".
      if (this.ShowItemCount || (this._ShowItemsCountSubLevelsInclude.HasValue && this._ShowItemsCountSubLevelsInclude.Value))
      {
        string itemCountSubLevels = string.Empty;

        object count;
        int cnt;

        // The root Tree item never shows the direct count, only the including-sublevels count.
        if (!(treeItem is Tree))
        {
          // Counts are hidden when filters are applied and ShowFilterTree is true, because these
          // stored counts ignore the filters.
          if (this.ShowItemCount && (!SM.AppliedFilters.HasConstraints || !ShowFilterTree))
          {
            count = treeItem.Dataobject.GetConstraintValue("ProductCountInLevels");

            if (count != null && count is int)
            {
              cnt = (int)count;

              if (cnt > 0)
                itemCountSubLevels += " (" + count.ToString();
            }
          }// this.ShowItemCount
        }// not Tree

        if (this._ShowItemsCountSubLevelsInclude.HasValue && this._ShowItemsCountSubLevelsInclude.Value &&
          (!SM.AppliedFilters.HasConstraints || !ShowFilterTree))
        {
          count = treeItem.Dataobject.GetConstraintValue("ProductsAllICountInLevel");
          if (count != null && count is int)
          {
            cnt = (int)count;

            if (cnt > 0)
            {
              // Joins the second count with "/" after an existing direct count, or opens "(" when
              // none was added.
              itemCountSubLevels = (itemCountSubLevels != string.Empty) ? (itemCountSubLevels + "/") : (itemCountSubLevels + "(");
              itemCountSubLevels += cnt;
            }// if count > 0
          }// if count is type int
        }// this._ShowItemsCountSubLevelsInclude

        if (itemCountSubLevels != string.Empty)
        {
          res += itemCountSubLevels + ")";
        }
      }// this.ShowItemCount  || this._ShowItemsCountSubLevelsInclude

      return res;
    }// GetTreeNodeName

    private void PopulateNodes2(TreeItem treeItem, TreeNode treenode, int SelectedID, int Depth)
    {
      {
        // Marks the node for the selected level. On the catalogue pages listed in
        // catalogIdentifiers, that node's link is also disabled when SelectedItemLinkDisabled is
        // on.
        if (SelectedID == treeItem.Dataobject.PrimaryKey)
        {
          // page is in catalog show in product list
          if (this.SelectedItemLinkDisabled && Array.IndexOf<string>(catalogIdentifiers, SM.ActualPageIdentifier) != -1)
            treenode.LinkDisabled = true;

          treenode.IsSelected = true;
          this.SelectedNode = treenode;
        }

        TreeNode TreeNode;
        TreeItem item;
        string itemName, url;
        // Applies only on the depth just above LevelDepth and only with a positive limit. For
        // example, with LevelDepth 3 and a limit of "5", items at Depth 2 show 5 children, then a
        // "..." node.
        bool useNoLinkAfterMaxNodeCount = ((this.LevelDepth > 0) && (Depth == this.LevelDepth - 1) && this.getMaxCountInDeepestLevel() > 0);

        for (int ix = 0; ix < treeItem.Count; ix++)
        {
          if (useNoLinkAfterMaxNodeCount)
            if (ix >= this.getMaxCountInDeepestLevel())
            {
              // The "..." node reuses the parent's key and level IDs and gets class "shorthand".
              // The return stops the loop, so no further children are added.
              TreeNode = treenode.AddNode("...", treenode.Key);
              TreeNode.IDLevel = treenode.IDLevel;
              TreeNode.IDParentLevel = treenode.IDParentLevel;
              TreeNode.Class = "shorthand";
              return;
            }

          item = treeItem.GetSubItem(ix);

          Level level = (Level)item.Dataobject;
          if (((Level)(treeItem.Dataobject)).Type > 1 && level.Type == 1)
            this._currentFirstLevelID = level.IDLevel;

          bool visible = this.getIsNodeVisible(level);
          if (visible)
          {
            itemName = this.GetTreeNodeName(item);

            url = this.getLevelUrl(item);

            bool addInd = true;

            // A categorization level (Type 2) gets no node of its own when categorizations are
            // off, or when it is the only child and ShowOneCategorization is off.
            if (level.Type == 2 && ((!this.ShowOneCategorization && treeItem.Count == 1) || (!this.ShowCategorizations)))
            {
              addInd = false;
            }

            if (addInd)
            {
              TreeNode = treenode.AddNode(itemName, url);

              TreeNode.IDLevel = item.Dataobject.PrimaryKey;
              TreeNode.IDParentLevel = item.ParentItem.Dataobject.PrimaryKey;
            }// addInd
            else
            {
              // Without its own node, the categorization's children attach to the parent node, and
              // the flags below are set on that parent.
              TreeNode = treenode;
            }

            if (ShowClasses)
            {
              TreeNode.HasChildren = this.getSublevelsExist(item);
            }

            // Pokud je vybrana radeji uroven, zobrazime pocet urovni
            // (proto se zde opakuje soucast kodu)
            if (this.TreeOutputStyle == TreeOutputStyle.Number)
            {
              // Counts the item's children in the loaded tree, which may differ from the
              // ChildLevels count used in PopulateNodes.
              TreeNode.ChildLevelsCount = item.Count;
            }

            // Applies to the children of the selected level, because the check uses the parent
            // item's key.
            if (SelectedID == treeItem.Dataobject.PrimaryKey)
            {
              TreeNode.Class = "SelectedTreeItem";
            }
            else
            {
              if (this._currentFirstLevelID == 0 || this._selectedFirstLevelID == this._currentFirstLevelID)
              {
                if (SelectedLevel.getIsInLevel(level))
                  TreeNode.IsParentOfSelected = true;
              }
            }
            SetNodeExpansion(item, SelectedID, TreeNode);

            // The recursion walks depth-first with Depth + 1, so _currentFirstLevelID always
            // reflects the last first-level entered.
            PopulateNodes2(item, TreeNode, SelectedID, Depth + 1);
          }// visible
        }// for all subitems
      }
    }

    private int getMaxCountInDeepestLevel()
    {
      // Returns -1 when no value is set. Unparseable text returns 0 because int.TryParse writes 0
      // on failure, and both results switch the limit off.
      if (string.IsNullOrEmpty(this._maxCountInDeepestLevel))
        return -1;
      else
      {
        int ret = -1;
        int.TryParse(this._maxCountInDeepestLevel, out ret);
        return ret;
      }
    }

    private string getLevelUrl(TreeItem treeItem)
    {
      string url;

      {
        // One cache entry per level ID, stored under the key's hash code, for the current
        // language.
        string cacheKey = "LevelFriendlyUrl$level=" + treeItem.Dataobject.PrimaryKey.ToString() + "&0";
        
        object cacheObj = SM.LoadDataFromCache(typeof(string), cacheKey.GetHashCode(), 0, SM.ActualLanguageID);
        
        string tmp;

        // The cache is used only with the default action, because cached URLs assume it.
        if (!this._ActionChanged && cacheObj != null && cacheObj is string)
        {
          url = (string)cacheObj;
        }
        else        
        {
          Hashtable parameters = new Hashtable();
          parameters.Add("level", treeItem.Dataobject.PrimaryKey);
          if (!this._ActionChanged && _FriendlyURLManager != null
            && _FriendlyURLManager.CreateFriendlyURLForObject(treeItem.Dataobject as ISObjectBase, false, parameters
            , SM.Infrastructure.BaseShopManager.ActualLanguageID, SM.Infrastructure, true, out tmp))
          {
            url = tmp;

            // Only friendly URLs without a query string are cached. Fallback URLs are rebuilt on
            // every call.
            if (url != null && url.IndexOf('?') == -1)
              SM.SaveDataToCache(cacheKey.GetHashCode(), url, 0, SM.ActualLanguageID);
          }
          else
            url = UrlPath.MakeVirtualPathAppAbsolute(string.Format("~/scripts/shop.aspx?action=" + this._Action + "&amp;level={0}"
              , treeItem.Dataobject.PrimaryKey.ToString()));
        }// return level url
      }

      // Extra parameters are appended with "&amp;" when the URL already has a query, otherwise
      // after "?". Cached URLs never contain "?", so they get "?".
      if (!string.IsNullOrEmpty(this._ParamsToUrl))
      {
        if (url.Contains("?"))
          url += "&amp;";
        else
          url += "?";
        url += this._ParamsToUrl;
      }

      return url;
    }// getLevelUrl

    /// <summary>
    /// Return true if treeItem has sublevel that passes all filters and constraints
    /// </summary>
    /// <param name="treeItem"></param>
    /// <returns></returns>
    private bool getSublevelsExist(TreeItem treeItem)
    {
      // Accepts either bool true or int 1 as "has sublevels". Null or any other type gives false.
      object temp = treeItem.Dataobject.GetConstraintValue("SubLevelsExist");
      bool ret = false;

      if(temp != null)
      {
        if (temp is bool)
        {
          ret = (bool)temp;
        }
        else if (temp is int)
        {
          ret = (int)temp == 1;
        }
      }

      return ret;
    }// getSublevelsExist
    #endregion

    #region Override Methods
    override protected void CreateChildControls()
    {
      _FriendlyURLManager = FriendlyURLManagerAccessor.Current;

      // The return value is discarded here. populateTree calls GetTagParams again.
      SM.GetTagParams(this);

      // Configuration must be read before populateTree, because node building reads LevelDepth,
      // counts, icons and output style.
      this.ReadConfig();

      populateTree();

      this.NavigateUrlMask = "{0}"; 

      base.CreateChildControls();
    }

    override protected void Render(HtmlTextWriter writer)
    {
      EnsureChildControls();
      base.Render(writer);

      // Cleared so that SM and the friendly-URL manager are fetched again the next time this
      // instance is used.
      _SM = null;
      _FriendlyURLManager = null;
    }
    #endregion
  }
}
