/*
 * Tree control for levels, built on InshopBaseTree under the tree name "LevelTree". It shows each
 * level's "Name" value and exposes root, depth and count settings as plain values that default to
 * 0 or false. Reading Controls forces child controls to be created first.
 */
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;

using System.Web;

namespace Quaretix.InShop.Modules
{
  [ToolboxData("<{0}:LevelTree runat=server></{0}:LevelTree>")]  
  public class LevelTree : InshopBaseTree, INamingContainer  
  {
    #region Private Fields

    private int _IDRootLevel;
    private int _DepthLevel;
    private bool _ItemsCount;
    private bool _ItemsCountSubLevelsInclude;

    #endregion
    #region Common properties

    public override string TreeName
    {
      get
      {
        return "LevelTree";
      }
    }

    #endregion

    #region Specific properties

    [DisplayName("IDRootLevel"), Category("Data"), Bindable(true), NotParseable(true)]
    public int IDRootLevel
    {
      get { return _IDRootLevel; }
      set { _IDRootLevel = value; }
    }

    [DisplayName("DepthLevel"), Category("Data"), Bindable(true), NotParseable(true)]
    public int DepthLevel
    {
      get { return _DepthLevel; }
      set { _DepthLevel = value; }
    }

    [DisplayName("ItemsCount"), Category("Data"), Bindable(true), NotParseable(true)]
    public bool ItemsCount
    {
      get { return _ItemsCount; }
      set { _ItemsCount = value; }
    }

    [DisplayName("ItemsCountSubLevelsInclude"), Category("Data"), Bindable(true), NotParseable(true)]
    public bool ItemsCountSubLevelsInclude
    {
      get { return _ItemsCountSubLevelsInclude; }
      set { _ItemsCountSubLevelsInclude = value; }
    }

    #endregion


    #region Common methods

    /// <summary>
    /// Returns the raw "Name" value with no count suffix, even when ItemsCount is set.
    /// </summary>
    protected override string GetTreeNodeName(TreeItem treeItem)
    {
      return (string)(treeItem.Dataobject.GetValue("Name"));
    }

    #endregion

    public override ControlCollection Controls
    {
      get
      {
        // Builds the child controls on first access, so callers reading the collection never see
        // it empty before creation.
        EnsureChildControls();
        
        return base.Controls;
      }
    }

    protected override void Render(HtmlTextWriter output)
    {
      // Delegates straight to the base rendering.
      base.Render(output);
    }
  }
}
