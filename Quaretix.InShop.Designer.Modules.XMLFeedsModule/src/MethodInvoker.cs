using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.XMLFeedsModule
{
    /// <summary>
    /// Trida implementujici rozhrani IMethodInvoker. 
    /// </summary>
    public class MethodInvoker : Quaretix.InShop.Designer.Modules.Actions.ModuleMethodInvoker
    {
        #region IMethodInvoker Members

        /// <summary>
        /// Called when a content tree item is selected; the body is empty, so selection has no
        /// effect in this module.
        /// </summary>
        public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
        {
		}

        /// <summary>
        /// metoda IMethodInvoker rozhrani, ktera se aktivuje pri zmene aktivniho jazyka obchodu
        /// </summary>
        public void ActiveLanguageChanged(Language language)
        {
		  // Without a current instance the method returns early, so a language change has no
		  // effect here.
		  if (InstanceInfo.Instance == null)
		    return;
        }

        #endregion
    }
}
