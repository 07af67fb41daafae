/*
 * Builds an e-mail summary of scheduled task runs over a recent period, either for one configured
 * task or for every task matching the connector and agenda filters. evaluateData fills the
 * per-task result map and a combined aggregate. createMailBody then either renders an HTML
 * template through PrintingCore or composes a plain-text body from localized texts with Czech
 * defaults. The stop flag lets evaluation end early, leaving partial results.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.ComponentModel;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Printing;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
	public class ESReportSummary
	{
		private TaskInfrastructure _infrastructure;
		/// <summary>
		/// Report settings: the period, an optional single task ID, an optional connector name and
		/// an optional agenda keyword list.
		/// </summary>
		private ESReportTaskSetting _setting;
		/// <summary>
		/// Set by evaluateData and used for the period shown in both mail bodies.
		/// </summary>
		private TimeInterval _timeInterval;
		private bool _stopping = false;

		/// <summary>
		/// Per-task run results. In multi-task mode it holds only tasks that ran at least once.
		/// </summary>
		private Dictionary<ScheduledTask, AggregatedTaskRunResults> _taskResults;
		/// <summary>
		/// Combined results across the tasks in _taskResults, or the single task's results when one
		/// task ID is configured.
		/// </summary>
		private AggregatedTaskRunResults _aggregatedResults;
		


		public ESReportSummary(TaskInfrastructure infrastructure, ESReportTaskSetting setting)
		{
			_infrastructure = infrastructure;
			_setting = setting;
		}

		public TimeInterval TimeInterval
		{
			get { return _timeInterval; }
		}
		/// <summary>
		/// Sets a flag under lock; evaluateData checks it before and between tasks.
		/// </summary>
		public void Stop()
		{
			lock(this)
			{
				_stopping = true;
			}
		}
		private bool isStopping()
		{
			lock (this)
			{
				return _stopping;
			}
		}

		/// <summary>
		/// Recomputes both result fields from scratch. It returns false when stopped, leaving
		/// whatever was collected so far.
		/// </summary>
		private bool evaluateData()
		{
			_taskResults = new Dictionary<ScheduledTask, AggregatedTaskRunResults>();
			_aggregatedResults = new AggregatedTaskRunResults();

			TimeInterval interval = getTimeInterval(_setting.Period);
			_timeInterval = interval;
			if (isStopping())
				return false;

			// Single-task mode adds that task's results even when it never ran, unlike the
			// filtered loop below.
			if (_setting.IDScheduledTask > 0)
			{
				ScheduledTask task = new ScheduledTask(_infrastructure.BusinessCore, _setting.IDScheduledTask);

				AggregatedTaskRunResults results = task.getResultsForPeriod(interval);
				_aggregatedResults = results;

				_taskResults.Add(task, results);
			}
			else
			{
				ScheduledTaskCollection tasks = new ScheduledTaskCollection(_infrastructure.BusinessCore, "ScheduledTasksCollection");
				for (int index = 0; index < tasks.Count; index++)
				{
					if (isStopping())
						return false;

					ScheduledTask task = tasks[index] as ScheduledTask;

					// podminky na zachyceni tasku            
					if (!string.IsNullOrEmpty(_setting.ConnectorName))
					{
						// With a connector filter, only tasks whose identifier equals the reduced
						// connector name plus "exchange" are kept, compared case-insensitively.
						string conName = getESName(_setting.ConnectorName);
						if (task.TaskIdent.ToLower() != conName.ToLower() + "exchange")
						{
							continue;
						}
					}
					// Agenda filters apply only to exchange tasks. Each keyword present in Agends
					// requires the matching flag, so "catalog;order" keeps only tasks doing both.
					if (task.TaskIdent.ToLower().EndsWith("exchange"))
					{
						ESTaskData data = new ESTaskData(task.TaskBase);
						if (!string.IsNullOrEmpty(_setting.Agends))
						{
							if (_setting.Agends.ToLower().Contains("catalog") && !data.Catalog)
								continue ;
							if (_setting.Agends.ToLower().Contains("order") && !data.Orders)
								continue;
							if (_setting.Agends.ToLower().Contains("customer") && !data.Customers)
								continue;
						}
					}
					// Tasks with no runs in the period are left out of both the map and the
					// aggregate.
					AggregatedTaskRunResults taskResults = task.getResultsForPeriod(interval);
					if (taskResults.RunCount > 0)
					{
						_taskResults.Add(task, taskResults);
						_aggregatedResults.Add(taskResults);
					}
				}
			}
				
            

			return true;
		}
        /// <summary>
        /// Strips a trailing "DataConnector" and then a trailing "ExchangeTask" by their lengths,
        /// 13 and 12 characters; for example, "AbcDataConnector" becomes "Abc".
        /// </summary>
        private string getESName(string connectorName)
        {
            string dataConName = connectorName;
            if (dataConName.ToLower().EndsWith("dataconnector"))
                dataConName = dataConName.Substring(0, dataConName.Length - 13);
            if (dataConName.ToLower().EndsWith("exchangetask"))
                dataConName = dataConName.Substring(0, dataConName.Length - 12);

            return dataConName;
        }
        /// <summary>
        /// The interval ends now and reaches back one day, week or month. Any other period leaves
        /// From as the TimeInterval constructor sets it.
        /// </summary>
        private TimeInterval getTimeInterval(ESReportTaskSetting.PeriodEnum period)
		{
			TimeInterval interval = new TimeInterval();

			interval.To = DateTime.Now;
			switch (period)
			{
				case ESReportTaskSetting.PeriodEnum.Day:
					interval.From = interval.To.AddDays(-1);
					break;
				case ESReportTaskSetting.PeriodEnum.Week:
					interval.From = interval.To.AddDays(-7);
					break;
				case ESReportTaskSetting.PeriodEnum.Month:
					interval.From = interval.To.AddMonths(-1);
					break;
			}
			return interval;
		}

		/// <summary>
		/// Looks up the "MailReport.Body." key in the ScheduledTasks section, returning the default
		/// when there is no language manager or the text is empty.
		/// </summary>
		private string getText(string key, string def)
		{
			if(_infrastructure != null && _infrastructure.LanguageManager != null)
			{
				string text = _infrastructure.LanguageManager.GetString("ScheduledTasks", "MailReport.Body." + key);
				if(string.IsNullOrEmpty(text))
					return def;
				return text;
			}
			return def;
		}
		/// <summary>
		/// Falls back to a description built from the task definition when the task has no name.
		/// </summary>
		private string getTaskName(ScheduledTask scheduledTask)
		{
			if(!string.IsNullOrEmpty(scheduledTask.Name))
				return scheduledTask.Name;


			return ExchangeTasksModule.getTaskDescription(scheduledTask.TaskBase, _infrastructure.LanguageManager);
		}

		/// <summary>
		/// Chooses HTML when a template exists for the selected language, and plain text otherwise.
		/// </summary>
		internal string createMailBody(out bool isHtml)
		{
			isHtml = false;
			// The template path is LanguageDirectory/Templates/<language code>/ESTaskReport.htm.
			string templateFile = Path.Combine(_infrastructure.LanguageManager.LanguageDirectory, "Templates");
			templateFile = Path.Combine(templateFile, _infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
			templateFile = Path.Combine(templateFile, "ESTaskReport.htm");
			if(!File.Exists(templateFile))
			{
				isHtml = false;
				return createDefMailBody();
			}
			else
			{
				// Evaluates lazily, so results computed earlier are reused.
				if (_aggregatedResults == null)
					evaluateData();

				isHtml = true;
				return parseTemplate(templateFile);
			}
		}
		/// <summary>
		/// Feeds two collections to PrintingCore: "summary" with at most one row of combined
		/// results, and "tasks" with one row per collected task.
		/// </summary>
		private string parseTemplate(string templateFile)
		{

			AggregatedTaskRunResultsCollection sum;
			// The summary row exists only when something ran. Its task is null unless one task ID
			// is configured.
			if (_aggregatedResults.RunCount > 0)
			{
				ScheduledTask scheduledTask = null;
				if(_setting.IDScheduledTask > 0)
				{
					scheduledTask = new ScheduledTask(_infrastructure.BusinessCore, _setting.IDScheduledTask);
				}
				
				sum = new AggregatedTaskRunResultsCollection(new TaskAggregatedResults[] { new TaskAggregatedResults(scheduledTask, _aggregatedResults, _timeInterval) });
				
			}
			else
				sum = new AggregatedTaskRunResultsCollection(new TaskAggregatedResults[0]);

			sum.Tag = "summary";
			sum.First();

			// tasky
			List<TaskAggregatedResults> results = new List<TaskAggregatedResults>();
			// Unnamed tasks get their generated description written into Name, so the template
			// sees a name for each row.
			foreach (ScheduledTask task in _taskResults.Keys)
			{
				if(string.IsNullOrEmpty(task.Name))
					task.Name = getTaskName(task);
				results.Add(new TaskAggregatedResults(task, _taskResults[task], null));
			}
			AggregatedTaskRunResultsCollection tasks = new AggregatedTaskRunResultsCollection(results.ToArray());
			tasks.Tag = "tasks";
			

			PrintingCore core = new PrintingCore();
			core.TemplatesDir = Path.GetDirectoryName(templateFile);

			core.Collections.Add(sum);
			core.Collections.Add(tasks);

			return core.ParseTemplate(templateFile, true);
		}
		/// <summary>
		/// Returns null when evaluation was stopped. The heading is chosen in this order: a single
		/// task, then a connector, then the generic title.
		/// </summary>
		private string createDefMailBody()
		{
			if (_taskResults == null)
				if (!evaluateData())
					return null;

			string title = getText("CommonTitle", "SOUHRNNÝ PŘEHLED O VYKONANÝCH PLÁNOVANÝCH ÚLOHÁCH");
			string taskName = string.Empty;

			if (_setting.IDScheduledTask > 0)
			{
				ScheduledTask task = new ScheduledTask(_infrastructure.BusinessCore, _setting.IDScheduledTask);
				taskName = getTaskName(task);
				title = string.Format(getText("TitleForTask", "SOUHRNNÝ PŘEHLED O SPUŠTĚNÍCH ÚLOHY {0}"), taskName);
				
			}
			else if(!string.IsNullOrEmpty(_setting.ConnectorName))
			{
				string connName = getESName(_setting.ConnectorName);
                title = string.Format(getText("TitleForES", "SOUHRNNÝ PŘEHLED O PLÁNOVANÝCH DATOVÝCH VÝMĚNÁCH s ES {0}"), connName);
            }
           title += "\n\n";
			title += string.Format(getText("InTimePeriod", "Ve sledovaném období {0} - {1}"), _timeInterval.From, _timeInterval.To) + " ";
			title += "\n";
			// Single-task mode reports on that task alone, even when it never ran.
			if (_setting.IDScheduledTask > 0)
			{
				if (_aggregatedResults.RunCount == 0)
				{
					title += string.Format(getText("oneTaskNoRun", "nebyl úkol {0} spuštěn"), taskName);
				}
				else
				{
					title += string.Format(getText("oneTaskStart", "byl úkol {0} ") + " ", taskName);
					title += "\n";
					AggregatedTaskRunResults results = _aggregatedResults;

					title += string.Format(getText("TaskRunSummary", "Spuštěn celkem:     {0} x, naposledy: {1}  s výsledkem: {2}"), results.RunCount, results.LastRun, results.LastResult);
                    title += "\n";
					title += string.Format(getText("SuccessRunCount", "Počet úspěšných:    {0} x,  naposledy: {1}"), results.SuccessCount, results.LastSuccess);
                    title += "\n";
					// The failure count adds failed, misconfigured and finished-with-error runs;
					// for example, 2 + 1 + 3 gives 6.
					title += string.Format(getText("FailedRunCount", "Počet neúspěšných:  {0} x,  naposledy: {1}"), results.FailedCount + results.MisconfiguredCount + results.WithErrorsCount, results.LastErrorTime);
                    title += "\n";

					if(!string.IsNullOrEmpty(results.LastErrorMessage))
						title += "         " + string.Format(getText("LastErrorMessage", "Poslední chyba:  {0}"), results.LastErrorMessage);

					title += "\n";
					
				}
			}
			else
			{
				// Multi-task mode lists every task kept by evaluateData, each as a block under a
				// dashed separator.
				if (_aggregatedResults.RunCount == 0)
				{
					title += getText("MoreTasksNoRun", "nebyla spuštěna žádná plánovaná úloha");
				}
				else
				{
					title += string.Format(getText("MoreTasksStart", "bylo alespoň 1x spuštěno {0} různých plánovaných úloh:"), _taskResults.Count);
                    title += "\n\n";
					foreach (ScheduledTask task in _taskResults.Keys)
					{
						AggregatedTaskRunResults results = _taskResults[task];
						taskName = getTaskName(task);
						title += string.Format(getText("MoreTasksOneStart", "Úkol {0}") + " ", taskName);
						title += "\n";
						title += "-------------------------------------------------------------------------------------";
						title += "\n";
						title += string.Format(getText("TaskRunSummary", "Spuštěn celkem:     {0} x, naposledy: {1}  s výsledkem: {2}"), results.RunCount, results.LastRun, results.LastResult);
                        title += "\n";
						title += string.Format(getText("SuccessRunCount", "Počet úspěšných:    {0} x,  naposledy: {1}"), results.SuccessCount, results.LastSuccess);
                        title += "\n";
						title += string.Format(getText("FailedRunCount", "Počet neúspěšných:  {0} x,  naposledy: {1}"), results.FailedCount + results.MisconfiguredCount + results.WithErrorsCount, results.LastErrorTime);
                        title += "\n";

						if (!string.IsNullOrEmpty(results.LastErrorMessage))
							title += "         " + string.Format(getText("LastErrorMessage", "Poslední chyba:  {0}"), results.LastErrorMessage);
                        title += "\n";
                        title += "\n";

					}
				}
			}
			return title;
		}
	}
}
