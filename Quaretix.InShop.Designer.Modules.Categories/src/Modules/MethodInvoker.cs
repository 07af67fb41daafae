using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Actions;

namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Metody modulu Kategorie volané jádrem a ostatními moduly (podle jména a počtu parametrů).
  /// </summary>
  public class MethodInvoker : ModuleMethodInvoker
  {
    /// <summary>
    /// Znovu načte strom a číselník kategorií (po importu, po obnovení stromu).
    /// </summary>
    public void Refresh()
    {
      if (InstanceInfo.Instance != null)
        InstanceInfo.Instance.CategoriesCodebook.RefreshGrid();
    }

    /// <summary>
    /// Předá změnu aktivního jazyka číselníku kategorií.
    /// </summary>
    public void ActiveLanguageChanged(Language language)
    {
      if (InstanceInfo.Instance != null)
        InstanceInfo.Instance.CategoriesCodebook.ActiveLanguageChanged(language);
    }
  }
}
