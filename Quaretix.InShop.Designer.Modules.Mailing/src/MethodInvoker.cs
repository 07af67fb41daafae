/*
 * Supplies a module method invoker whose two handlers, for content tree selection and active
 * language change, do nothing.
 */
namespace Quaretix.InShop.Designer.Modules.Mailing
{
    public class MethodInvoker : Actions.ModuleMethodInvoker
    {
        public void ContentTreeNodeSelected(Designer.Modules.Menu.TreeItemInfo treeItemInfo)
        {
        }

        public void ActiveLanguageChanged(BusinessLayer.Language language)
        {
        }
    }
}
