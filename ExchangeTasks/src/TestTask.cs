/*
 * Scheduler test task that appends a progress line to TestTask.log under the application root 50
 * times, pausing between lines. Stop sets a lock-guarded flag that Run checks before each line and
 * after every 500 ms sleep; when it is set, Run logs "cancelled" and returns CANCELLED.
 */
using System;
using Quaretix.InShop.Modules.Scheduler;
using System.Threading;
using System.IO;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
	public class TestTask : ITask
	{
		private TaskInfrastructure _Infrastructure;
		private string _lastPhase;

		private bool _stopping = false;
		/// <summary>
		/// The lock gives a consistent read of the flag that Stop sets from another thread.
		/// </summary>
		private bool isStopping()
		{
			lock (this)
			{
				return _stopping;
			}
		}

		#region ITask Members

		public string Message
		{
			get { return null; }
		}
		public Exception LastException
		{
			get { return null; }
		}
		public string LastPhase
		{
			get { return _lastPhase; }
			set { _lastPhase = value; }
		}
		public string ResultContext { get; set; }

		public bool Init(TaskInfrastructure infrastructure)
		{
			_Infrastructure = infrastructure;
			// Always succeeds; the stored infrastructure supplies the log directory.
			return true;
		}

		public TaskRunResultEnum Run(string taskName, TaskBase task)
		{
			return Run(taskName, task, 0, null);
		}

		public TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask)
		{
			// An uninterrupted run takes 50 × 4 × 500 ms, or about 100 s, and a stop request is
			// noticed within about 500 ms.
			for (int i = 0; i < 50; i++)
			{
				if (isStopping())
				{
					writeToFile("cancelled");
					return TaskRunResultEnum.CANCELLED;
				}
				writeToFile(RunID, scheduledTask, i);
				for (int j = 0; j < 4; j++)
				{
					Thread.Sleep(500);
					if (isStopping())
					{
						writeToFile("cancelled");
						return TaskRunResultEnum.CANCELLED;
					}
				}
			}
			return TaskRunResultEnum.SUCCESS;
		}

		private void writeToFile(int RunID, ScheduledTask scheduledTask, int index)
		{
			string s = "Test, RunID=" + RunID.ToString() + ", index=" + index.ToString();
			if (scheduledTask != null)
			{
				s += ", IDScheduledTask=" + scheduledTask.IDScheduledTask.ToString();
				if (!String.IsNullOrEmpty(scheduledTask.Name))
					s += ", TaskName=" + scheduledTask.Name;
			}
			writeToFile(s);
		}
		private void writeToFile(string msg)
		{
			string appDir = _Infrastructure.DesignerPaths.ApplicationRoot;
			string fn = System.IO.Path.Combine(appDir, "TestTask.log");
			// Opens in append mode and closes the file again after each line.
			using (StreamWriter wr = new StreamWriter(fn, true))
				wr.WriteLine(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + " - " + msg);
		}

		public event EventHandler<System.ComponentModel.ProgressChangedEventArgs> OnProgress;

		public void Stop()
		{
			lock (this)
			{
				_stopping = true;
			}
		}
		#endregion
	}
}
