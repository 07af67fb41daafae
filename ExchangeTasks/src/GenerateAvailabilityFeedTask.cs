/*
 * Writes the product availability feeds for one store with the search-engine feed exporter and
 * maps the exporter's finish state onto the scheduler result. Run reads feed definitions from the
 * config\feeds folder under the designer's bin path and writes into a per-store feeds folder under
 * the local user path, which it reports in ResultContext. Init must succeed first, since Run uses
 * the stored infrastructure and its business core. Stop is empty, so this task offers no way to
 * interrupt a running export.
 */
using System;
using System.ComponentModel;
using System.IO;

using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataExchange.SearchEngines;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
	/// <summary>
	/// Vytvoreni XML feedu dostupnosti zbozi (feedy "feedproduct") podle definic feedu v bin\config\feeds;
	/// soubory se ukladaji do slozky uzivatele pro dany sklad (feeds).
	/// </summary>
	public class GenerateAvailabilityFeedTask : ITask
	{
		private const string FEED_FILTER = "feedproduct";

		private TaskInfrastructure _infrastructure;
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
			return infrastructure != null && infrastructure.BusinessCore != null;
		}

		public TaskRunResultEnum Run(string taskName, TaskBase task)
		{
			return Run(taskName, task, 0, null);
		}

		public TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask)
		{
			_lastPhase = "GenerateFeed";
			// Progress 0 with the phase name is reported once, before the work starts; no further
			// progress events are raised.
			if (OnProgress != null)
				OnProgress(this, new ProgressChangedEventArgs(0, _lastPhase));
			try
			{
				string configDir = Path.Combine(Path.Combine(_infrastructure.DesignerPaths.Bin, "config"), "feeds");
				// Example: WarehouseId 5 gives LocalUser\5\feeds. The folder is created when
				// missing, before the exporter is handed it.
				string outputDir = Path.Combine(Path.Combine(_infrastructure.DesignerPaths.LocalUser, _infrastructure.WarehouseId.ToString()), "feeds");
				if (!Directory.Exists(outputDir))
					Directory.CreateDirectory(outputDir);
				SearchEngineSettings feeds = new SearchEngineSettings(configDir, outputDir);
				// the feeds are written for the default profile, the one the Designer's start makes active
				if (_infrastructure.BusinessCore.ActiveProfile == null)
					_infrastructure.BusinessCore.ActiveProfile = new Quaretix.InShop.LayoutModule.Profile(_infrastructure.BusinessCore, true);
				EnumFinishState state = feeds.ExportXml(_infrastructure.BusinessCore, true, FEED_FILTER);
				// ResultContext and Message are set for every finish state. The exporter's
				// LastException replaces any earlier one, even when it is null.
				ResultContext = outputDir;
				_lastException = feeds.LastException;
				_message = state.ToString();
				// SKIPPED counts as success, and any state not listed below becomes FAILED.
				switch (state)
				{
					case EnumFinishState.SUCCESS:
					case EnumFinishState.SKIPPED:
						return TaskRunResultEnum.SUCCESS;
					case EnumFinishState.WITHERRORS:
						return TaskRunResultEnum.FINISHEDWITHERROR;
					case EnumFinishState.CANCELLED:
						return TaskRunResultEnum.CANCELLED;
					default:
						return TaskRunResultEnum.FAILED;
				}
			}
			catch (Exception ex)
			{
				// Failures in path building, folder creation or the export itself all end as
				// FAILED with the exception message.
				_lastException = ex;
				_message = ex.Message;
				return TaskRunResultEnum.FAILED;
			}
		}

		public void Stop()
		{
		}
	}
}
