using System;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
	/// <summary>
	/// Radek sablony reportu (ESTaskReport.htm): souhrnne vysledky spusteni, k nim uloha (muze chybet)
	/// a sledovane obdobi (From, To; muze chybet).
	/// </summary>
	public class TaskAggregatedResults : IInShopItem
	{
		private ScheduledTask _task;
		private AggregatedTaskRunResults _results;
		private TimeInterval _interval;

		public TaskAggregatedResults(ScheduledTask task, AggregatedTaskRunResults results, TimeInterval interval)
		{
			_task = task;
			_results = results;
			_interval = interval;
		}

		/// <summary>
		/// From a To jsou meze obdobi; jinak hodnota vysledku (RunCount, LastRun, ...) a nema-li ji,
		/// hodnota ulohy (Name, TaskIdent, ...).
		/// </summary>
		public object GetValue(string Name)
		{
			if (_interval != null)
			{
				if (string.Compare(Name, "From", true) == 0)
					return _interval.From;
				if (string.Compare(Name, "To", true) == 0)
					return _interval.To;
			}
			object value = _results.GetValue(Name);
			if (value == null && _task != null)
				value = _task.GetValue(Name);
			return value;
		}
	}

	/// <summary>
	/// Kolekce radku reportu pro PrintingCore (Tag je jmeno kolekce v sablone).
	/// </summary>
	public class AggregatedTaskRunResultsCollection : InShopCollection
	{
		public AggregatedTaskRunResultsCollection(TaskAggregatedResults[] items)
			: base(items)
		{
		}

		public override int Count
		{
			get { return List.Count; }
		}

		public override object this[int index]
		{
			get { return List[index]; }
		}
	}
}
