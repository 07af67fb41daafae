using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Products
{
  /// <summary>
  /// Every handler is empty, so any method dispatched here by name does nothing and returns no
  /// value.
  /// </summary>
  public class MethodInvoker : Actions.ModuleMethodInvoker
  {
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
    }
  }
}
