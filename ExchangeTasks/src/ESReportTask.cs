/*
 * Builds a summary of scheduled task runs for a period and mails it through the shop's web mail
 * service. Run first asks ESReportSummary for the body; a null body means the summary was stopped,
 * and the run returns Cancelled. It then picks the recipient, sender and subject, and calls the
 * service; a failed send or any exception gives Failed. Stop reaches only the summary created by
 * the current or last Run.
 */
using System;
using System.ComponentModel;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Modules.Scheduler.Service.mailService;
using Quaretix.inShop.DatabaseLayer.DBEngine;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
	/// <summary>
	/// Uloha ESReport: souhrnna zprava o spustenich planovanych uloh za obdobi (ESReportSummary)
	/// odeslana mailem pres mailovou sluzbu obchodu, jako chybove maily planovace. Prijemce je prijemce
	/// souhrnnych zprav, neni-li nastaven, prijemce chybovych zprav (zalozka Sprava chyb).
	/// </summary>
	public class ESReportTask : ITask
	{
		private TaskInfrastructure _infrastructure;
		private ESReportSummary _summary;
		private string _message;
		private Exception _lastException;
		private string _lastPhase;

		public string Message
		{
			get { return _message; }
		}

		public Exception LastException
		{
			get { return _lastException; }
		}

		public string LastPhase
		{
			get { return _lastPhase; }
			set { _lastPhase = value; }
		}

		public string ResultContext { get; set; }

		public event EventHandler<ProgressChangedEventArgs> OnProgress;

		public bool Init(TaskInfrastructure infrastructure)
		{
			_infrastructure = infrastructure;
			// The infrastructure is stored even when this returns false for a missing
			// infrastructure or BusinessCore.
			return infrastructure != null && infrastructure.BusinessCore != null;
		}

		public TaskRunResultEnum Run(string taskName, TaskBase task)
		{
			return Run(taskName, task, 0, null);
		}

		public TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask)
		{
			try
			{
				_lastPhase = "CreateReport";
				_summary = new ESReportSummary(_infrastructure, new ESReportTaskSetting(task));
				bool isHtml;
				string body = _summary.createMailBody(out isHtml);
				// null: zastaveno
				if (body == null)
					return TaskRunResultEnum.CANCELLED;

				_lastPhase = "SendReport";
				// The global SQL configuration is assigned before the settings object is created
				// and read.
				SqlSettingsProvider.SqlConfig = _infrastructure.SQLConfig;
				ScheduledTaskSettings settings = new ScheduledTaskSettings();
				string mailTo = settings.Report_recipient;
				if (string.IsNullOrEmpty(mailTo))
					mailTo = settings.Email_recipient;
				// Both recipient settings empty gives Misconfigured without sending, with the
				// message as the only detail.
				if (string.IsNullOrEmpty(mailTo))
				{
					_message = "No recipient of the report is set.";
					return TaskRunResultEnum.MISCONFIGURED;
				}

				// Connection values are read per warehouse, e.g. warehouse 3 uses section
				// "Shop.Connection.3".
				string sectionName = "Shop.Connection." + _infrastructure.WarehouseId.ToString();
				// A missing address becomes an empty string, so the Format and Replace calls below
				// never get null.
				string webAddress = _infrastructure.ConfigManager.ReadValue(sectionName, "WWWAddress") ?? string.Empty;
				string mailFrom = settings.Email_sender;
				if (string.IsNullOrEmpty(mailFrom))
					mailFrom = string.Format("no_reply@{0}", webAddress);

				string subject = null;
				if (_infrastructure.LanguageManager != null)
					subject = _infrastructure.LanguageManager.GetString("ScheduledTasks", "MailReport.Subject");
				if (string.IsNullOrEmpty(subject))
					subject = "Report o plánovaných úlohách inShop";

				MailService mailService = new MailService();
				mailService.Url = string.Format("https://{0}/inshop/WebServices/MailService.asmx", webAddress.Replace("http://", ""));
				RequestResult result = mailService.SendMail(_infrastructure.ConfigManager.ReadValue(sectionName, "ServerUser"),
					_infrastructure.ConfigManager.ReadValue(sectionName, "ServerPassword"), mailFrom, mailTo, subject, body, isHtml);
				if (!result.Result)
				{
					_message = result.Error;
					return TaskRunResultEnum.FAILED;
				}
				return TaskRunResultEnum.SUCCESS;
			}
			catch (Exception ex)
			{
				// LastPhase still names the step that failed, CreateReport or SendReport.
				_lastException = ex;
				_message = ex.Message;
				return TaskRunResultEnum.FAILED;
			}
		}

		public void Stop()
		{
			// Before any Run, _summary is null and this does nothing.
			if (_summary != null)
				_summary.Stop();
		}
	}
}
