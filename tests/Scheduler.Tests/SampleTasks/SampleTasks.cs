/*
 * Supplies a minimal task plug-in for the scheduler. The module object offers one task identifier,
 * RefreshOrders. The task reports one progress step, copies Str2 into its result context and
 * returns SUCCESS. When Str1 is "fail", it instead returns FAILED with a stored exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Modules.Scheduler;

namespace InShop.Tests.Scheduler.SampleTasks
{
	/// <summary>The plug-in's module object: one task, RefreshOrders.</summary>
	public class SampleTasksModule : ITaskModule
	{
		/// <summary>
		/// Nothing from the infrastructure is kept; every other member of the module answers with a
		/// fixed or echoed value.
		/// </summary>
		public void Init(TaskInfrastructure infrastructure) { }

		public List<TaskInfo> getTasks(string LangCode)
		{
			// The language code is ignored, so the label is the same in every language.
			TaskInfo info = new TaskInfo("RefreshOrders");
			info.Label = "Sample refresh";
			return new List<TaskInfo> { info };
		}

		public bool TaskIsPrepared(string taskIdent) { return true; }
		public string getTaskDescription(TaskBase task) { return task.TaskIdent; }
		public void ShowTaskRunResult(ScheduledTask task, int IDRunTask, string ResultContext) { }
		public string translateTaskAction(TaskBase task, string action) { return action; }
		public string translateTaskAction(string taskIdent, string action) { return action; }
	}

	/// <summary>
	/// The task RefreshOrders: reports one phase and finishes; with Str1 "fail" it fails with an exception
	/// (the scheduler's error path). Str2 is kept as the run's result context.
	/// </summary>
	public class RefreshOrdersTask : ITask
	{
		Exception _lastException;

		public string Message { get; private set; }
		public Exception LastException { get { return _lastException; } }
		public string LastPhase { get; set; }
		public string ResultContext { get; set; }
		public event EventHandler<ProgressChangedEventArgs> OnProgress;

		/// <summary>
		/// Init succeeds only when the infrastructure carries a business core.
		/// </summary>
		public bool Init(TaskInfrastructure infrastructure) { return infrastructure.BusinessCore != null; }

		public TaskRunResultEnum Run(string taskName, TaskBase task)
		{
			// The short overload forwards with int.MinValue as RunID and no scheduled task; the
			// long overload reads neither of them.
			return Run(taskName, task, int.MinValue, null);
		}

		public TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask)
		{
			// The phase is set and reported at 50 percent before the outcome is decided, so a
			// failed run shows it as well.
			LastPhase = "Refreshing";
			if (OnProgress != null)
				OnProgress(this, new ProgressChangedEventArgs(50, LastPhase));
			// ResultContext is set before the branch, so it holds Str2 on both the success and the
			// failure path.
			ResultContext = task.Str2;
			if (task.Str1 == "fail")
			{
				// The failure is not thrown: it is stored for LastException and reported as
				// FAILED, and Message stays unset.
				_lastException = new InvalidOperationException("Sample failure");
				return TaskRunResultEnum.FAILED;
			}
			Message = "Refreshed";
			return TaskRunResultEnum.SUCCESS;
		}

		public void Stop() { }
	}
}
