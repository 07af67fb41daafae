using System;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Modul agendy Kategorie: strom oddělení a kategorií s číselníkem podkategorií a editorem kategorie.
  /// Stav modulu je ve statické třídě InstanceInfo, kterou čte i CategorySelectorHelper volaný z jiných modulů.
  /// </summary>
  public class Categories : IDesignerModule
  {
    /// <summary>
    /// Položka stromu agend pod Katalogem zboží (111003), před Výrobky (rank 1101).
    /// </summary>
    public const int TREEITEM_CATEGORIES = 111002;

    #region IDesignerModule Members

    public Guid ModuleUniqueID
    {
      get { return new Guid("{2691A3A4-0AF7-462b-9BC8-71919F7EB9AF}"); }
    }

    public string ModuleName
    {
      // SQLConfig section "Modules.Categories" and the texts "Categories.*" go by this name.
      get { return this.GetType().Name; }
    }

    public DesignerModuleInstanceType InstanceType
    {
      get { return DesignerModuleInstanceType.StandardMode; }
    }

    public DesignerModuleLayoutType LayoutType
    {
      get { return DesignerModuleLayoutType.ClientArea; }
    }

    public UserControl ClientInstance
    {
      get { return InstanceInfo.Instance; }
    }

    public bool CanDispose
    {
      get { return true; }
    }

    public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
    {
      InstanceInfo.Infrastructure = infrastructure;
      InstanceInfo.Invoker = invoker;
      InstanceInfo.ModuleInstance = moduleInstance;
    }

    public void CreateMenuItems(MenuItems menuItems)
    {
    }

    public void CreateTreeItems(TreeItems treeItems)
    {
      string tooltip = InstanceInfo.Infrastructure.LanguageManager.GetString("Categories.AgendTreeItem1.ToolTip");
      string[] keywords = InstanceInfo.Infrastructure.LanguageManager.GetString("Categories.Keywords").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
      treeItems.Items.Add(new TreeItemInfo(ModuleUniqueID, TREEITEM_CATEGORIES, 111003, 1100,
        InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.Categories), tooltip, keywords, Properties.Resources.category_root));
    }

    public void CreateToolBars(ToolBars toolBars)
    {
    }

    public bool CreatingInstance()
    {
      InstanceInfo.Instance = new ModuleControl();
      return true;
    }

    public bool Show(ScrollableControl clientArea)
    {
      InstanceInfo.Instance.Dock = DockStyle.Fill;
      return true;
    }

    public bool DisposingInstance()
    {
      if (InstanceInfo.Instance != null)
      {
        lock (InstanceInfo.Instance)
        {
          // the tree's expanded nodes and the grid's layout are stored while the control still exists
          InstanceInfo.Instance.SaveSettings();
          InstanceInfo.Instance.Dispose();
          InstanceInfo.Instance = null;
        }
      }
      return true;
    }

    public object InvokeMethod(string methodName, params object[] parameters)
    {
      MethodInvoker invoker = new MethodInvoker();
      return invoker.InvokeMethod(methodName, parameters);
    }

    #endregion
  }
}
