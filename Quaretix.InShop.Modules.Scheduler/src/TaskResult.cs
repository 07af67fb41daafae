/*
 * Snapshot of the outcome of a task's most recent run, taken at construction from
 * ScheduledTask.LastRun. It does not follow later changes to that run.
 */
using System;

using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Scheduler
{
	public class TaskResult
	{
		private TaskRunResultEnum _result;
		private DateTime _lastDone;
		private DateTime _lastErrorTime;
		private string _lastErrorMessage;
		private int _errorCounter;
		
		/// <summary>
		/// Leaves every field at its default value.
		/// </summary>
		public TaskResult()
		{
		}
		
		public TaskResult(ScheduledTask scheduledTask)
		{
			if(scheduledTask.LastRun == null)
			{
				// With no run yet, the result is int.MinValue cast to the enum and both dates hold
				// DATETIME_NULL_VALUE.
				_result = (TaskRunResultEnum)int.MinValue;
				_lastDone = DBEngine.DATETIME_NULL_VALUE;
				_lastErrorMessage = string.Empty;
				_errorCounter = 0;
				_lastErrorTime = DBEngine.DATETIME_NULL_VALUE;
			}
			else
			{
				_result = scheduledTask.LastRun.TaskResult;
				// LastDone is the run's Finish time, which stays DATETIME_NULL_VALUE while that
				// run is still executing.
				_lastDone = scheduledTask.LastRun.Finish;
				_lastErrorMessage = scheduledTask.LastRun.LastErrorDesc;
				_errorCounter = scheduledTask.LastRun.LastErrorCounter;
				_lastErrorTime = DateTime.MinValue;
			}
		}
		
		public TaskRunResultEnum Result
		{
			get { return _result; }
		}
		
		public DateTime LastDone
		{
			get { return _lastDone; }
		}
		
	
	}
}
