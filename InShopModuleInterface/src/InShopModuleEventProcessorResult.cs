using System.Collections.Generic;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Description of result of actionfailed, accept or reject events.
	/// </summary>
	public class InShopModuleEventProcessorResult : InShopModuleActionProcessorResult
	{
		private string _ModuleFullName;
		private bool _ActionFailed;
		private bool _UseEventTemplates = false;

		/// <summary>
		/// Flags enum: StopActionAndOtherEvents is 3, the bitwise OR of 1 and 2, so callers can
		/// test each bit separately.
		/// </summary>
		public enum EnumContinue
		{
			Continue = 0,
			StopAction = 1,
			StopOtherEvents = 2,
			StopActionAndOtherEvents = StopAction | StopOtherEvents
		}
		/// <summary>
		/// By default processing continues with both the action and the other events.
		/// </summary>
		private EnumContinue _Continue = EnumContinue.Continue;

		public InShopModuleEventProcessorResult(string ModuleFullName)
			: base()
		{
			// Module name is fixed at construction; the property exposes no setter.
			this._ModuleFullName = ModuleFullName;
		}

		#region getters and setters
		public string ModuleFullName
		{
			get
			{
				return _ModuleFullName;
			}
		}

		/// <summary>
		/// Does the action have special templates for accepted at reject events?
		/// </summary>
		public bool UseEventTemplates
		{
			get
			{
				return _UseEventTemplates;
			}
			set
			{
				_UseEventTemplates = value;
			}
		}

		/// <summary>
		/// Does the next actions originates from ActionFailed event?
		/// </summary>
		public bool ActionFailed
		{
			get
			{
				return _ActionFailed;
			}
			set
			{
				_ActionFailed = value;
			}
		}

		/// <summary>
		/// Should the server continue in other actions or other events?
		/// </summary>
		public EnumContinue Continue
		{
			get
			{
				return _Continue;
			}
			set
			{
				_Continue = value;
			}
		}
		#endregion getters and setters
	}

	/// <summary>
	/// Description of result of total event (all events) of all modules for one action
	/// </summary>
	public class InShopModuleTotalEventProcessorResult : InShopModuleEventProcessorResult
	{
		/// <summary>
		/// Starts as an empty list, but the setter can replace it with null.
		/// </summary>
		private List<InShopModuleEventProcessorResult> _EventsResult = new List<InShopModuleEventProcessorResult>();

		public InShopModuleTotalEventProcessorResult(string ModuleFullName)
			: base(ModuleFullName)
		{
		}
		#region getters and setters
		public List<InShopModuleEventProcessorResult> EventsResults
		{
			set
			{
				_EventsResult = value;
			}
			get
			{
				return _EventsResult;
			}
		}
		#endregion getters and setters
	}
}
