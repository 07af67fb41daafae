using System;
using System.ComponentModel;

using Quaretix.InShop.DataExchange;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
	/// <summary>
	/// Vyhledani akce datove vymeny, ke ktere patri hlaseni prubehu, a jeji hlavni (nejvyssi) akce.
	/// </summary>
	internal static class ActionsHelper
	{
		/// <summary>
		/// Akce hlaseni prubehu podle GUID v jeho argumentech (zacatek, dalsi krok, prubeh akce);
		/// bez GUID nebo neznama akce vraci null.
		/// </summary>
		public static MainExchanger.ActionInfo findActionInfo(MainExchanger.ActionInfoList actions, ProgressChangedEventArgs e)
		{
			Guid guid = Guid.Empty;
			if (e.UserState is MainExchanger.InitActionArgs)
				guid = ((MainExchanger.InitActionArgs)e.UserState).GuidAction;
			else if (e.UserState is MainExchanger.NextActionArgs)
				guid = ((MainExchanger.NextActionArgs)e.UserState).ParentGuid;
			else if (e.UserState is MainExchanger.ProgressActionArgs)
				guid = ((MainExchanger.ProgressActionArgs)e.UserState).Guid;
			if (guid == Guid.Empty || actions == null)
				return null;
			MainExchanger.ActionInfo result = actions.FindGuid(guid);
			if (result == null)
				result = actions.FindGuidDeep(guid);
			return result;
		}

		/// <summary>
		/// Hlavni akce (akce seznamu, pod kterou zadana akce lezi), pro zobrazeni faze ulohy.
		/// </summary>
		public static ActionInfo getActionInfo(MainExchanger.ActionInfoList actions, MainExchanger.ActionInfo action)
		{
			if (action == null)
				return null;
			foreach (MainExchanger.ActionInfo root in actions)
			{
				if (contains(root, action.GUID))
					return new ActionInfo(root);
			}
			return new ActionInfo(action);
		}

		private static bool contains(MainExchanger.ActionInfo action, Guid guid)
		{
			if (action.GUID.Equals(guid))
				return true;
			if (action.Subactions != null)
				foreach (MainExchanger.ActionInfo sub in action.Subactions)
					if (contains(sub, guid))
						return true;
			return false;
		}
	}
}
