/*
 * Handlers reached by name through InvokeMethod: tree selections are ignored, and a language
 * change is passed to the open control.
 */
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.EnquiryModule
{
    public class MethodInvoker : ModuleMethodInvoker
    {
        public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
        {
        }

        public void ActiveLanguageChanged(Quaretix.InShop.BusinessLayer.Language language)
        {
            // Instance is null before creation and after disposal.
            if (InstanceInfo.Instance != null)
                InstanceInfo.Instance.ChangeLanguage();
        }
    }
}
