using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Modules.Scheduler;
using Xunit;

namespace InShop.Tests.SchedulerModule
{
	/// <summary>
	/// A task of the plug-in (030, ExchangeTasks.dll) run by the scheduler service as installed: mono-service over a
	/// folder with bin\ (a copy of the build's bin), Modules\ and Languages\ (the build's), Config\config.xml naming
	/// the test database; the service's home folder is the test's own.
	/// </summary>
	[Collection("Designer")]
	public class SchedulerServiceTests
	{
		static void run(string program, string arguments)
		{
			Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false }).WaitForExit();
		}

		/// <summary>A run folder of the Money S3 connector's log (named by its start) with one file written then.</summary>
		static string logFile(string logRoot, DateTime time)
		{
			string dir = Path.Combine(logRoot, time.ToString("dd-MM-yyyy-HH-mm-ss", CultureInfo.InvariantCulture), "TargetFiles");
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, "orders.xml");
			File.WriteAllText(file, "<orders />");
			File.SetLastWriteTime(file, time);
			return file;
		}

		[Fact]
		public void AClearExchangeDataTaskRunByTheServiceDeletesTheOldConnectorLogs()
		{
			string root = Path.Combine(Path.GetTempPath(), "InShopSchedulerModuleRun-" + Guid.NewGuid().ToString("N"));
			string home = Path.Combine(root, "home");
			Directory.CreateDirectory(Path.Combine(root, "Config"));
			File.WriteAllText(Path.Combine(root, "Config", "config.xml"), ShopDatabase.Config());
			// A copy: mono-service takes the folder of the program with its links resolved.
			run("cp", "-r \"" + Path.Combine(ShopDatabase.OutDir, "bin") + "\" \"" + Path.Combine(root, "bin") + "\"");
			run("ln", "-s \"" + Path.Combine(ShopDatabase.OutDir, "Modules") + "\" \"" + Path.Combine(root, "Modules") + "\"");
			run("ln", "-s \"" + Path.Combine(ShopDatabase.OutDir, "Languages") + "\" \"" + Path.Combine(root, "Languages") + "\"");

			// the connectors' data folder as the task names it, in the service's home
			string logRoot = Path.Combine(home, @"InShop4\Datové konektory", "MoneyConnector", "Logovací služba");
			string old = logFile(logRoot, DateTime.Now.AddDays(-10));
			string recent = logFile(logRoot, DateTime.Now.AddDays(-1));

			BusinessCore core = ShopDatabase.NewCore();
			core.Login("admin", "demo");
			ScheduledTask task = new ScheduledTask(core);
			task.Name = "Úklid logů";
			task.TaskIdent = "ClearExchangeData";
			task.TaskBase.Str1 = "Money";
			task.TaskBase.Num1 = 5;
			TaskTiming timing = new TaskTiming(core);
			timing.TimingType = TimingTypeEnum.OnceOnly;
			timing.BaseDateTime = DateTime.Now.AddMinutes(-1);
			timing.Enabled = true;
			task.TaskTiming = timing;
			task.Save();

			ProcessStartInfo start = new ProcessStartInfo("mono-service", "--no-daemon -l:\"" + Path.Combine(root, "service.lock") + "\" -d:\""
				+ Path.Combine(root, "bin") + "\" \"" + Path.Combine(root, "bin", "InshopSchedulerService.exe") + "\"");
			start.UseShellExecute = false;
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			// MONO_IOMAP finds ..\Modules\ExchangeTasks.dll (TaskModulesManager) but Mono keeps the backslashes in its
			// location, so the plug-in's neighbours in Modules (045, 027) are not found beside it: named here.
			start.EnvironmentVariables["MONO_PATH"] = Path.Combine(root, "Modules");
			start.EnvironmentVariables["HOME"] = home;
			Process service = Process.Start(start);
			try
			{
				ScheduledTask done = null;
				for (DateTime until = DateTime.Now.AddSeconds(120); done == null && DateTime.Now < until; Thread.Sleep(500))
				{
					core.Cache.ClearCache();
					ScheduledTask read = new ScheduledTask(core, task.IDScheduledTask);
					if (read.LastRun != null && read.LastRun.Finish != DBEngine.DATETIME_NULL_VALUE)
						done = read;
				}
				string log = Path.Combine(root, "Log", "InshopSchedulerService.log");
				Assert.True(done != null, "the task did not run; the service's log: " + (File.Exists(log) ? File.ReadAllText(log) : "(none)"));

				Assert.Equal(TaskRunResultEnum.SUCCESS, done.LastRun.TaskResult);
				Assert.False(File.Exists(old));
				// a run younger than the task's five days is kept
				Assert.True(File.Exists(recent));
				// once only: done and switched off
				Assert.False(done.TaskTiming.Enabled);
			}
			finally
			{
				run("kill", "-TERM " + service.Id);
				if (!service.WaitForExit(30000))
					service.Kill();
				run("rm", "-rf \"" + root + "\"");
			}
		}
	}
}
