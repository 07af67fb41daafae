/*
 * Module method invoker: a language change tells the running instance, when there is one, to
 * change language; tree-node selection does nothing.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Actions;


using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
  public class MethodInvoker : ModuleMethodInvoker
  {

    public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
    {

    }

    public void ActiveLanguageChanged(Language language)
    {
      if (InstanceInfo.Instance != null) InstanceInfo.Instance.ChangeLanguage();
    }

  }
}
