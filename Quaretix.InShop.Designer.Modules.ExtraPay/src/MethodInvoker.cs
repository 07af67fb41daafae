/*
 * Module methods that ExtraPay.InvokeMethod calls by name; selecting the module's tree node shows
 * the codebook in the module control.
 */
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.ExtraPay
{
  public class MethodInvoker : ModuleMethodInvoker
  {

    public void Refresh()
    {
    }

    public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
    {
      InstanceInfo.Instance.ShowCodeBook();
    }

  }
}
