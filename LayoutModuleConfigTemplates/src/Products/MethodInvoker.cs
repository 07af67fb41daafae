using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Products
{
  /// <summary>
  /// Methods of the products module called by name (ModuleMethodInvoker): Refresh (other modules
  /// after data changes), RefreshCategory (categories module after its tree changed) and the
  /// Designer's notifications.
  /// </summary>
  public class MethodInvoker : Actions.ModuleMethodInvoker
  {
    public void Refresh()
    {
      if (InstanceInfo.Instance != null && InstanceInfo.Instance.ProductsCodebook != null)
        InstanceInfo.Instance.ProductsCodebook.RefreshGrid();
    }

    /// <summary>
    /// The category tree changed: a shown module reloads its tree now, a hidden one on its next
    /// Show (ProductsModule.RefreshCategory).
    /// </summary>
    public void RefreshCategory()
    {
      if (InstanceInfo.Instance != null && InstanceInfo.Instance.Visible && InstanceInfo.Instance.CategoryTreeViewControl != null)
      {
        InstanceInfo.Instance.CategoryTreeViewControl.CategoryTreeView.RefreshTree(true);
        Refresh();
      }
      else if (InstanceInfo.ModuleInstance is ProductsModule)
        ((ProductsModule)InstanceInfo.ModuleInstance).RefreshCategory = true;
    }

    public void OnMenuItemClick(MenuItemInfo menuItemInfo)
    {
    }

    public void OnDockPanelShow(DockPanelInfo dpi)
    {
    }

    public void OnDockPanelHide(DockPanelInfo dpi)
    {
    }

    public void OnDockPanelClosed(DockPanelInfo dpi)
    {
    }

    public void OnDockPanelReopened(DockPanelInfo dpi)
    {
    }

    public void OnDockPanelPinnedUp(DockPanelInfo dpi)
    {
    }

    public void ActiveLanguageChanged(BusinessLayer.Language language)
    {
      if (InstanceInfo.Instance != null && InstanceInfo.Instance.ProductsCodebook != null)
        InstanceInfo.Instance.ProductsCodebook.ActiveLanguageChanged(language);
    }
  }
}
