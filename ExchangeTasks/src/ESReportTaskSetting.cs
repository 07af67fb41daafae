using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
	/// <summary>
	/// Nastaveni ulohy ESReport nad polemi ulohy (zapisuje primo do ni): Num1 obdobi reportu,
	/// Num2 sledovana uloha, Str1 konektor (druh ulohy ES), Str2 agendy.
	/// </summary>
	public class ESReportTaskSetting
	{
		public enum PeriodEnum
		{
			Day = 0, Week = 1, Month = 2
		}

		private TaskBase _task;

		public ESReportTaskSetting(TaskBase task)
		{
			_task = task;
		}

		public PeriodEnum Period
		{
			get { return _task.Num1 >= 0 && _task.Num1 <= 2 ? (PeriodEnum)_task.Num1 : PeriodEnum.Day; }
			set { _task.Num1 = (int)value; }
		}

		public int IDScheduledTask
		{
			get { return _task.Num2 == DBEngine.INT_NULL_VALUE ? 0 : _task.Num2; }
			set { _task.Num2 = value; }
		}

		public string ConnectorName
		{
			get { return _task.Str1 ?? string.Empty; }
			set { _task.Str1 = value; }
		}

		public string Agends
		{
			get { return _task.Str2 ?? string.Empty; }
			set { _task.Str2 = value; }
		}
	}
}
