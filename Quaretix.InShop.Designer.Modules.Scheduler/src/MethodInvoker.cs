using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
	/// <summary>
	/// Metody modulu volane ostatnimi moduly a jadrem (podle jmena a poctu parametru).
	/// </summary>
	public class MethodInvoker : Quaretix.InShop.Designer.Modules.Actions.ModuleMethodInvoker
	{
		/// <summary>
		/// Vyber polozky stromu agend: seznam uloh se nacte znovu z databaze (stav a cas spusteni meni sluzba).
		/// </summary>
		public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
		{
			if (InstanceInfo.Instance == null)
				return;
			InstanceInfo.Instance.CodeBook.RefreshAllData();
			InstanceInfo.Instance.ShowScheduledTaskDetail();
		}

		/// <summary>
		/// Zmena aktivniho jazyka obchodu: popisy uloh se prekresli.
		/// </summary>
		public void ActiveLanguageChanged(Language language)
		{
			if (InstanceInfo.Instance == null)
				return;
			InstanceInfo.Instance.CodeBook.DataGrid.Invalidate();
		}

		/// <summary>
		/// Obnoveni seznamu uloh (napr. po zmene z jineho modulu).
		/// </summary>
		public void Refresh()
		{
			if (InstanceInfo.Instance == null)
				return;
			InstanceInfo.Instance.CodeBook.RefreshAllData();
			InstanceInfo.Instance.ShowScheduledTaskDetail();
		}
	}
}
