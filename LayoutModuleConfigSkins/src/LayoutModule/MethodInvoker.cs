using System;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
	/// <summary>
	/// Metody modulu volane podle jmena (LayoutModuleConfigSkins.InvokeMethod); instance se vytvari
	/// pro kazde volani a pracuje jen pres InstanceInfo.
	/// </summary>
	public class MethodInvoker : ModuleMethodInvoker
	{
		/// <summary>
		/// Vybrana polozka stromu agend: modul ma jedinou, zobrazeni zajisti ModuleManager.
		/// </summary>
		public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
		{
		}

		/// <summary>
		/// Znovu nacte skiny vybraneho profilu.
		/// </summary>
		public void Refresh()
		{
			if (InstanceInfo.Instance != null)
				InstanceInfo.Instance.ShowSkinsInSelectedProfile();
		}
	}
}
