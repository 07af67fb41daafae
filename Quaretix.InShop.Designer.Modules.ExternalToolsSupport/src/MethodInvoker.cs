/*
 * Reacts to designer events: selecting a content tree node passes that node's item ID to the
 * shared InstanceInfo instance, and language changes are ignored.
 */
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.ExternalToolsSupport
{
    public class MethodInvoker : Actions.ModuleMethodInvoker
    {
        public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
        {
            int textID = treeItemInfo.ItemID;
            InstanceInfo.Instance.SetClientControl(textID);
        }

        /// <summary>
        /// The body is empty, so a language switch changes nothing here.
        /// </summary>
        public void ActiveLanguageChanged(Quaretix.InShop.BusinessLayer.Language language)
        {
        }
    }
}
