using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Modules.Scheduler;
using Xunit;

namespace InShop.Tests.Scheduler
{
	/// <summary>
	/// The running service (SchedulerServiceRun): its worker runs tasks the Designer adds while it runs, the
	/// Designer's controller and the monitor follow it over remoting.
	/// </summary>
	[Collection("scheduler service")]
	public class SchedulerServiceTests
	{
		readonly SchedulerServiceRun run;
		// The controller's finalizer unregisters this process's first remoting channel: kept for the test run.
		static readonly List<TaskServiceController> controllers = new List<TaskServiceController>();

		public SchedulerServiceTests(SchedulerServiceRun run)
		{
			this.run = run;
		}

		[Fact]
		public void WorkerRunsADueTaskWritesItsRunAndLogAndPlansTheNextRun()
		{
			ScheduledTask task = run.AddDueTask("Obnova objednávek", "", false);
			DateTime start = task.TaskTiming.BaseDateTime;

			ScheduledTask done = run.WaitForFinishedRun(task.IDScheduledTask);

			ScheduledTaskRun lastRun = done.LastRun;
			Assert.Equal(TaskRunResultEnum.SUCCESS, lastRun.TaskResult);
			Assert.Equal(Environment.MachineName, lastRun.PC_Name);
			Assert.Equal("Refreshing", lastRun.Phase);
			Assert.Equal(TaskStateEnum.WAITING, done.TaskState);
			List<string> log = new List<string>();
			for (int i = 0; i < lastRun.Logs.Count; i++)
				log.Add(((ScheduledTaskLog)lastRun.Logs[i]).Message);
			Assert.Equal(new[] { "Start task Obnova objednávek from " + Environment.MachineName, "Task Obnova objednávek is finished" }, log.OrderBy(m => m, StringComparer.Ordinal).ToArray());
			// Hourly: the next run is an hour after the planned start, and the warehouse lock is released.
			Assert.Equal(start.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss"), done.NextPlannedTime.ToString("yyyy-MM-dd HH:mm:ss"));
			Assert.False(done.isTimeToRun());
			// the lock is released once the worker has written the run's result and told its clients
			using (DBEngine db = new DBEngine(SchedulerDatabase.ConnectionString(SchedulerDatabase.DatabaseName)))
			{
				for (DateTime until = DateTime.Now.AddSeconds(10); DateTime.Now < until && Convert.ToInt32(db.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM [dbo].[TaskLock]")) != 0; Thread.Sleep(200))
				{
				}
				Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM [dbo].[TaskLock]")));
			}
		}

		/// <summary>The task's runs are listed in full, as the task's detail lists its history, after a loop stopped at the first.</summary>
		[Fact]
		public void TheRunsOfATaskAreListedInFullAfterALoopStoppedAtTheFirst()
		{
			ScheduledTask done = run.WaitForFinishedRun(run.AddDueTask("Historie", "", false).IDScheduledTask);

			// a loop that stops at the run it looks for
			ScheduledTaskRun firstRun = null;
			foreach (ScheduledTaskRun taskRun in done.Runs)
			{
				firstRun = taskRun;
				break;
			}
			List<int> listed = new List<int>();
			foreach (ScheduledTaskRun taskRun in done.Runs)
				listed.Add(taskRun.PrimaryKey);

			Assert.Contains(firstRun.PrimaryKey, listed);
		}

		/// <summary>Above the memory limit the service builds its workers again (SelfRestart), and they go on running tasks.</summary>
		[Fact]
		public void WorkersRestartedAtTheMemoryLimitGoOnRunningTasks()
		{
			run.WaitForFinishedRun(run.AddDueTask("Před restartem", "", false).IDScheduledTask);
			for (DateTime until = DateTime.Now.AddSeconds(30); !run.ServiceLog().Contains("restarting the workers") && DateTime.Now < until; Thread.Sleep(200))
			{
			}
			Assert.Contains("Memory limit reached, restarting the workers", run.ServiceLog());

			ScheduledTask after = run.WaitForFinishedRun(run.AddDueTask("Po restartu", "", false).IDScheduledTask);

			Assert.Equal(TaskRunResultEnum.SUCCESS, after.LastRun.TaskResult);
		}

		[Fact]
		public void FailedTaskIsRecordedAndItsErrorMailGoesThroughTheShopsMailService()
		{
			ScheduledTask task = run.AddDueTask("Chybná úloha", "fail", true);

			ScheduledTask done = run.WaitForFinishedRun(task.IDScheduledTask);

			Assert.Equal(TaskRunResultEnum.FAILED, done.LastRun.TaskResult);
			Assert.Equal("ERROR in phase \"Refreshing\": Sample failure", done.LastRun.LastErrorDesc);
			Assert.Equal(TaskStateEnum.WAITINGWITHERROR, done.TaskState);
			string mail = null;
			for (DateTime until = DateTime.Now.AddSeconds(30); mail == null && DateTime.Now < until; Thread.Sleep(300))
				mail = Directory.Exists(run.MailFolder) ? Directory.GetFiles(run.MailFolder, "*.eml").Select(f => File.ReadAllText(f)).FirstOrDefault(m => m.Contains("Chybná úloha")) : null;
			Assert.True(mail != null, "no mail; the service's log: " + run.ServiceLog());
			Assert.Contains("To: " + SchedulerServiceRun.MailRecipient + "\r\n", mail);
			Assert.Contains("Subject: Chyba v plánované úloze Chybná úloha\r\n", mail);
			Assert.Contains("Content-Type: text/html", mail);
			Assert.Contains("Sample failure", mail);
		}

		/// <summary>
		/// The Designer's controller as frmMain makes it. Mono has no service manager (ServiceController is not
		/// implemented), so Init reports the service as not found; the proxy initServiceRemoting takes when the
		/// service manager reports it running is handed in, and the controller subscribes through its own code.
		/// </summary>
		[Fact]
		public void DesignerControllerReceivesTheTaskStatusOverRemoting()
		{
			BusinessCore core = run.Database.LoggedInCore();
			DesignerInfrastructure infrastructure = new DesignerInfrastructure(core.DBEngineMod, new LogObject(), new CacheManager(), null, core,
				null, new DesignerPaths(), null, null, null, new GlobalUtils(), new ModuleManager());
			infrastructure.WarehouseIndex = 0;
			TaskServiceController controller = new TaskServiceController();
			controllers.Add(controller);
			controller.Init(infrastructure);
			Assert.Equal(ServiceStatusEnum.NOTFOUND, controller.ServiceStatus);
			typeof(TaskServiceController).GetField("_service", BindingFlags.NonPublic | BindingFlags.Instance)
				.SetValue(controller, Activator.GetObject(typeof(ISchedulerServiceServer), "tcp://localhost:2233/InshopSchedulerService.rem"));
			List<TaskChangedEventArgs> changes = new List<TaskChangedEventArgs>();
			controller.TaskStatusChanged += delegate (object sender, TaskChangedEventArgs e) { lock (changes) changes.Add(e); };

			ScheduledTask task = run.AddDueTask("Sledovaná úloha", "", false);
			run.WaitForFinishedRun(task.IDScheduledTask);

			for (DateTime until = DateTime.Now.AddSeconds(10); DateTime.Now < until; Thread.Sleep(200))
				lock (changes)
					if (changes.Count(c => c.IDScheduledTask == task.IDScheduledTask) == 2)
						break;
			lock (changes)
			{
				Assert.Equal(2, changes.Count(c => c.IDScheduledTask == task.IDScheduledTask));
				Assert.All(changes, c => Assert.Equal(SchedulerServiceRun.ShopName, c.Warehouse.ShopName));
			}
		}

		/// <summary>The monitor's window (as its Main opens it) shows the running service and a tab for the warehouse.</summary>
		[Fact]
		public void MonitorWindowShowsTheRunningServiceWithATabPerWarehouse()
		{
			using (Quaretix.InShop.Modules.Scheduler.Service.Form1 form = new Quaretix.InShop.Modules.Scheduler.Service.Form1())
			{
				form.Show();
				TabControl tabs = (TabControl)form.Controls.Find("tabWarehouses", true)[0];
				for (DateTime until = DateTime.Now.AddSeconds(20); tabs.TabPages.Count == 0 && DateTime.Now < until; Thread.Sleep(50))
					Application.DoEvents();

				Assert.Equal(new[] { SchedulerServiceRun.ShopName }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text).ToArray());
				Assert.True(tabs.Visible);
				Assert.Contains(form.Controls.Find("lbMainStatus", true)[0].Text, new[] { "Služba je spuštěna", "Služba provádí úkol" });
				Assert.False(form.Controls.Find("btnStartService", true)[0].Enabled);
				Assert.True(form.Controls.Find("btnStopService", true)[0].Enabled);
			}
		}
	}
}
