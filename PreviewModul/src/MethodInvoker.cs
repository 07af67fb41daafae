using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Menu;

namespace PreviewModule
{
	/// <summary>
	/// Trida implementujici rozhrani IMethodInvoker.
	/// </summary>
	public class MethodInvoker : Quaretix.InShop.Designer.Modules.Actions.ModuleMethodInvoker
	{
		/// <summary>
		/// Vybrana polozka stromu agend; nahled nema dalsi polozky, nic se nedeje.
		/// </summary>
		public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
		{
		}

		/// <summary>
		/// Zmena aktivniho jazyka obchodu.
		/// </summary>
		public void ActiveLanguageChanged(Language language)
		{
			if (InstanceInfo.Instance == null)
				return;
			InstanceInfo.Instance.ChangeLanguage();
		}
	}
}
