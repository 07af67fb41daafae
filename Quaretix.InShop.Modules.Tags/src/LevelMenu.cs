/*
 * Menu counterpart of the level tree, built on InshopBaseMenu under the menu name "LevelTree".
 * Nodes show the level's "Name" value and link through UrlBuilder with the "DoChangeLevel" action
 * and a LevelID parameter. The four Data properties start at int.MinValue or
 * InShopBoolean.Default, which mark them as not set. GetAdvancedTagInfo describes the tag and
 * these parameters with example values.
 */
using System.ComponentModel;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;


namespace Quaretix.InShop.Modules
{
  [ToolboxData("<{0}:LevelMenu runat=server></{0}:LevelMenu>")]  
  public class LevelMenu : InshopBaseMenu, IInShopAdvancedTag
  {
    #region Common properties

    /// <summary>
    /// Name of menu.
    /// </summary>
    public override string MenuName
    {
      get
      {
        // Shares the name "LevelTree" with the tree control, while GetAdvancedTagInfo registers
        // the tag as "LevelMenu".
        return "LevelTree";
      }
    }

    #endregion

    #region Specific properties

    /// <summary>
    /// int.MinValue marks the value as not set in markup. The same applies to _DepthLevel.
    /// </summary>
    private int _IDRootLevel = int.MinValue;
    [DisplayName("IDRootLevel"), Category("Data"), Bindable(true), NotParseable(true)]
    public int IDRootLevel
    {
      get { return _IDRootLevel; }
      set { _IDRootLevel = value; }
    }

    private int _DepthLevel = int.MinValue;
    [DisplayName("DepthLevel"), Category("Data"), Bindable(true), NotParseable(true)]
    public int DepthLevel
    {
      get { return _DepthLevel; }
      set { _DepthLevel = value; }
    }

    private InShopBoolean _ItemsCount = InShopBoolean.Default;
    [DisplayName("ItemsCount"), Category("Data"), Bindable(true), NotParseable(true)]
    public InShopBoolean ItemsCount
    {
      get { return _ItemsCount; }
      set { _ItemsCount = value; }
    }

    private InShopBoolean _ItemsCountSubLevelsInclude = InShopBoolean.Default;
    [DisplayName("ItemsCountSubLevelsInclude"), Category("Data"), Bindable(true), NotParseable(true)]
    public InShopBoolean ItemsCountSubLevelsInclude
    {
      get { return _ItemsCountSubLevelsInclude; }
      set { _ItemsCountSubLevelsInclude = value; }
    }

    #endregion

    #region Common methods

    protected override string GetTreeNodeName(TreeItem treeItem)
    {
      // Uses the raw "Name" value without any count suffix. The cast fails if that value is not a
      // string.
      return (string)(treeItem.Dataobject.GetValue("Name"));
    }

    public override string SetUrl(TreeItem item)
    {
      Hashtable parameters = new Hashtable();
      parameters.Add("LevelID", item.Dataobject.PrimaryKey);
      // The level ID goes in as "LevelID", which is a different key from the "level" parameter
      // used by LevelBasicTree URLs.
      UrlBuilder URLBuilder = new UrlBuilder("DoChangeLevel", parameters);
      return URLBuilder.Url;
    }

    #endregion

    #region IInShopAdvancedTag Members

    public InShopAdvancedTagInfo GetAdvancedTagInfo()
    {
      // Each parameter carries a description and one example value; the final 1 in each
      // constructor is passed through as is.
      InShopAdvancedTagInfo res = new InShopAdvancedTagInfo("LevelMenu", "Menu zobrazující kategorie zboží", 1);
      InShopAdvancedTagParamInfo paramInfo;

      paramInfo = new InShopAdvancedTagParamInfo("ItemsCount", "Příznak pro zobrazování počtu výrobků v kategorii");
      paramInfo.ParamValues.Add(new InShopAdvancedTagParamValueInfo(true, 1));      
      res.TagParams.Add(paramInfo);

      paramInfo = new InShopAdvancedTagParamInfo("ItemsCountSubLevelsInclude", "Příznak pro zobrazování počtu vyrobku včetně subkategorií");
      paramInfo.ParamValues.Add(new InShopAdvancedTagParamValueInfo(false, 1));
      res.TagParams.Add(paramInfo);

      paramInfo = new InShopAdvancedTagParamInfo("DepthLevel", "Počet zobrazovaných úrovní");
      paramInfo.ParamValues.Add(new InShopAdvancedTagParamValueInfo(3, 1));
      res.TagParams.Add(paramInfo);

      paramInfo = new InShopAdvancedTagParamInfo("IDRootLevel", "Korenova uroven menu");
      paramInfo.ParamValues.Add(new InShopAdvancedTagParamValueInfo(500, 1));
      res.TagParams.Add(paramInfo);
      return res;
    }

    #endregion
  }
}
