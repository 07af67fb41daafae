using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule
{
  public class MethodInvoker : Actions.ModuleMethodInvoker
  {
    public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
    {

    }

    /// <summary>
    /// Metoda je volana pri prekladu desginera
    /// </summary>
    /// <param name="language">Novy jazyk</param>
    public void ActiveLanguageChanged(BusinessLayer.Language language)
    {
      // Instance can be null when the module has not been set up yet. A language change then
      // updates nothing here.
      if (InstanceInfo.Instance != null)
      {
        InstanceInfo.Instance.ChangeLanguage();
      }
    }

  }
}
