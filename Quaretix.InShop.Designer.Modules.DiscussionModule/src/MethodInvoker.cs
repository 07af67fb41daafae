/*
 * Receives designer notifications for this module: a language change is passed on to the shared
 * control, and content tree selection is ignored.
 */
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.DiscussionModule
{
    public class MethodInvoker: ModuleMethodInvoker
    {
        public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
        {
        }

        public void ActiveLanguageChanged(Quaretix.InShop.BusinessLayer.Language language)
        {
            // Skipped when no control has been created yet.
            if (InstanceInfo.Instance != null)
                InstanceInfo.Instance.ChangeLanguage();
        }
    }
}
