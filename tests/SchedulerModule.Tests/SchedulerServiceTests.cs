using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataExchange.DataConnectors.MoneyS5;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Xunit;

namespace InShop.Tests.SchedulerModule
{
	/// <summary>
	/// Tasks of the plug-in (030, ExchangeTasks.dll) run by the scheduler service as installed: mono-service over a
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

		/// <summary>The programs' folder as installed (bin a copy, Modules and Languages links) with the given settings.</summary>
		static string programs(string config)
		{
			string root = Path.Combine(Path.GetTempPath(), "InShopSchedulerModuleRun-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(root, "Config"));
			File.WriteAllText(Path.Combine(root, "Config", "config.xml"), config);
			// A copy: mono-service takes the folder of the program with its links resolved.
			run("cp", "-r \"" + Path.Combine(ShopDatabase.OutDir, "bin") + "\" \"" + Path.Combine(root, "bin") + "\"");
			run("ln", "-s \"" + Path.Combine(ShopDatabase.OutDir, "Modules") + "\" \"" + Path.Combine(root, "Modules") + "\"");
			run("ln", "-s \"" + Path.Combine(ShopDatabase.OutDir, "Languages") + "\" \"" + Path.Combine(root, "Languages") + "\"");
			return root;
		}

		/// <summary>A task due once now, as the module saves one.</summary>
		static ScheduledTask dueTask(BusinessCore core, string name, string taskIdent, Action<TaskBase> parameters)
		{
			ScheduledTask task = new ScheduledTask(core);
			task.Name = name;
			task.TaskIdent = taskIdent;
			parameters(task.TaskBase);
			TaskTiming timing = new TaskTiming(core);
			timing.TimingType = TimingTypeEnum.OnceOnly;
			timing.BaseDateTime = DateTime.Now.AddMinutes(-1);
			timing.Enabled = true;
			task.TaskTiming = timing;
			task.Save();
			return task;
		}

		/// <summary>
		/// The service started as the README starts it: Mono running the copy of mono-service.exe in the programs' bin.
		/// </summary>
		static Process startService(string root)
		{
			string bin = Path.Combine(root, "bin");
			ProcessStartInfo start = new ProcessStartInfo("mono", "mono-service.exe -l:\"" + Path.Combine(root, "service.lock") + "\" -d:\""
				+ bin + "\" InshopSchedulerService.exe");
			start.UseShellExecute = false;
			start.WorkingDirectory = bin;
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			// MONO_IOMAP finds ..\Modules\ExchangeTasks.dll (TaskModulesManager) but Mono keeps the backslashes in its
			// location, so the plug-in's neighbours in Modules (045, 027) are not found beside it: named here.
			start.EnvironmentVariables["MONO_PATH"] = Path.Combine(root, "Modules");
			start.EnvironmentVariables["HOME"] = Path.Combine(root, "home");
			return Process.Start(start);
		}

		static string serviceLog(string root)
		{
			string log = Path.Combine(root, "Log", "InshopSchedulerService.log");
			return File.Exists(log) ? File.ReadAllText(log) : "(none)";
		}

		/// <summary>The task read anew once its run has finished.</summary>
		static ScheduledTask waitForRun(string root, BusinessCore core, ScheduledTask task)
		{
			ScheduledTask done = null;
			for (DateTime until = DateTime.Now.AddSeconds(120); done == null && DateTime.Now < until; Thread.Sleep(500))
			{
				core.Cache.ClearCache();
				ScheduledTask read = new ScheduledTask(core, task.IDScheduledTask);
				if (read.LastRun != null && read.LastRun.Finish != DBEngine.DATETIME_NULL_VALUE)
					done = read;
			}
			Assert.True(done != null, "the task did not run; the service's log: " + serviceLog(root));
			return done;
		}

		static void stopService(Process service)
		{
			run("kill", "-TERM " + service.Id);
			if (!service.WaitForExit(30000))
				service.Kill();
		}

		/// <summary>The service started over the programs' folder until the task's run has finished: the task read anew.</summary>
		static ScheduledTask runService(string root, BusinessCore core, ScheduledTask task)
		{
			Process service = startService(root);
			try
			{
				return waitForRun(root, core, task);
			}
			finally
			{
				stopService(service);
			}
		}

		[Fact]
		public void AClearExchangeDataTaskRunByTheServiceDeletesTheOldConnectorLogs()
		{
			string root = programs(ShopDatabase.Config());
			try
			{
				// the connectors' data folder as the task names it, in the service's home
				string logRoot = Path.Combine(root, "home", @"InShop4\Datové konektory", "MoneyConnector", "Logovací služba");
				string old = logFile(logRoot, DateTime.Now.AddDays(-10));
				string recent = logFile(logRoot, DateTime.Now.AddDays(-1));

				BusinessCore core = ShopDatabase.NewCore();
				core.Login("admin", "demo");
				ScheduledTask task = dueTask(core, "Úklid logů", "ClearExchangeData", t => { t.Str1 = "Money"; t.Num1 = 5; });

				ScheduledTask done = runService(root, core, task);
				Assert.Equal(TaskRunResultEnum.SUCCESS, done.LastRun.TaskResult);
				Assert.False(File.Exists(old));
				// a run younger than the task's five days is kept
				Assert.True(File.Exists(recent));
				// once only: done and switched off
				Assert.False(done.TaskTiming.Enabled);
			}
			finally
			{
				run("rm", "-rf \"" + root + "\"");
			}
		}

		/// <summary>
		/// A task planned once, due now, in the agenda while the service runs: after its run the service's log and the
		/// monitor's page (the remoting object's form data) no longer name it as the next task, and the agenda, its tree
		/// item chosen again, shows it done and not planned.
		/// </summary>
		[Fact]
		public void AOnceOnlyTaskRunByTheServiceIsNoLongerTheNextTaskAndTheAgendaShowsItDone()
		{
			// the shipped check interval: the service names its next task at each check, at most every 15 seconds
			string root = programs(ShopDatabase.Config().Replace("\"CheckingInterval\" value=\"1\"", "\"CheckingInterval\" value=\"15\""));
			Process service = startService(root);
			try
			{
				logFile(Path.Combine(root, "home", @"InShop4\Datové konektory", "MoneyConnector", "Logovací služba"), DateTime.Now.AddDays(-10));
				for (DateTime until = DateTime.Now.AddSeconds(60); !serviceLog(root).Contains("plánovač spuštěn") && DateTime.Now < until; Thread.Sleep(200))
				{
				}
				// the task planned while the service runs
				using (Designer designer = new Designer())
				{
					BaseCodebook codebook = SchedulerModuleTests.Codebook(designer.Open(designer.SchedulerItem()));
					ScheduledTask task = dueTask(designer.Infrastructure.BusinessCore, "Jednorázový úklid", "ClearExchangeData", t => { t.Str1 = "Money"; t.Num1 = 5; });
					codebook.RefreshGrid();
					Assert.Equal("Čeká", row(codebook, "Jednorázový úklid").Cells["state"].Value);

					ScheduledTask done = waitForRun(root, ShopDatabase.NewCore(), task);
					Assert.Equal(TaskRunResultEnum.SUCCESS, done.LastRun.TaskResult);
					if (ChannelServices.GetChannel("tcp") == null)
						ChannelServices.RegisterChannel(new TcpClientChannel(), false);
					ISchedulerServiceServer server = (ISchedulerServiceServer)Activator.GetObject(typeof(ISchedulerServiceServer), "tcp://localhost:2233/InshopSchedulerService.rem");
					// the pass that ran it is over once the next one has begun
					string check = server.DownloadAllPages()[0].txLastCheck;
					for (DateTime until = DateTime.Now.AddSeconds(40); server.DownloadAllPages()[0].txLastCheck == check && DateTime.Now < until; Thread.Sleep(200))
					{
					}
					Assert.NotEqual(check, server.DownloadAllPages()[0].txLastCheck);
					Assert.NotEqual("Jednorázový úklid", server.DownloadAllPages()[0].txNextRunName);
					string log = serviceLog(root);
					Assert.DoesNotContain("first is \"Jednorázový úklid\"", log.Substring(log.IndexOf("TASK FINISHED")));

					designer.Open(designer.SchedulerItem());
					DataGridViewRow finished = row(codebook, "Jednorázový úklid");
					Assert.Equal("Dokončen úspěšně", finished.Cells["state"].Value);
					Assert.Equal("Nenaplánován", finished.Cells["nextrun"].Value);
				}
			}
			finally
			{
				stopService(service);
				run("rm", "-rf \"" + root + "\"");
			}
		}

		static DataGridViewRow row(BaseCodebook codebook, string name)
		{
			return codebook.DataGrid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["name"].Value == name);
		}

		/// <summary>
		/// The daily report of all tasks (ESReport) mailed by the service through the shop's mail service (its
		/// stand-in, at the shop's address) to the report's recipient set on the error-handling tab.
		/// </summary>
		[Fact]
		public void AnESReportTaskRunByTheServiceMailsTheDaysRunsOfTheTasks()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			string root = programs(ShopDatabase.Config("127.0.0.1:" + port));
			string mailFolder = Path.Combine(root, "mail");
			Process mail = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(ShopDatabase.OutDir, "stubs", "MailService", "MailService.dll")
				+ "\" --port " + port + " --mail \"" + mailFolder + "\"") { UseShellExecute = false });
			try
			{
				BusinessCore core = ShopDatabase.NewCore();
				core.Login("admin", "demo");
				// the addresses as the module's settings form stores them for the administrator
				SQLConfig sqlConfig = new SQLConfig(core.DBEngineMod);
				sqlConfig.AccountID = core.UserSession.IDAccount;
				sqlConfig.LoadConfig();
				SqlSettingsProvider.SqlConfig = sqlConfig;
				ScheduledTaskSettings settings = new ScheduledTaskSettings();
				settings.Email_recipient = "errors@shop.test";
				settings.Email_sender = "scheduler@shop.test";
				settings.Report_recipient = "report@shop.test";
				settings.Save();
				sqlConfig.ApplyChanges();

				// two runs of a task today as the service records them, the later one failed
				ScheduledTask refresh = ShopDatabase.AddTask(core, "Obnova katalogu", "RefreshOrders", DateTime.Now.AddDays(1), false);
				refresh.setAsExecuting();
				refresh.setAsFinished(string.Empty, TaskRunResultEnum.SUCCESS, string.Empty);
				refresh.setAsExecuting();
				refresh.setAsFinished("Server neodpovídá", TaskRunResultEnum.FAILED, string.Empty);
				ScheduledTask report = dueTask(core, "Denní report", "ESReport", t => t.Num1 = 0);  // the last day

				ScheduledTask done = runService(root, core, report);
				Assert.Equal(TaskRunResultEnum.SUCCESS, done.LastRun.TaskResult);
				string sent = File.ReadAllText(Directory.GetFiles(mailFolder, "*.eml").Single());
				Assert.Contains("To: report@shop.test\r\n", sent);
				Assert.Contains("Subject: Report o plánovaných úlohách inShop\r\n", sent);
				string block = sent.Substring(sent.IndexOf("Úkol Obnova katalogu")).Split(new string[] { "\n\n" }, StringSplitOptions.None)[0];
				Assert.Contains("Spuštěn celkem:     2 x", block);
				Assert.Contains("s výsledkem: FAILED", block);
				Assert.Contains("Počet úspěšných:    1 x", block);
				Assert.Contains("Počet neúspěšných:  1 x", block);
				Assert.Contains("Poslední chyba:  Server neodpovídá", block);
			}
			finally
			{
				mail.Kill();
				run("rm", "-rf \"" + root + "\"");
			}
		}

		/// <summary>
		/// A Money S5 exchange (MoneyS5Exchange) run by the service: the connector's settings (the module's, for the
		/// Money S5 database stand-in stubs/MoneyS5Db) pass its check, but a task with no agenda chosen is refused.
		/// </summary>
		[Fact]
		public void AMoneyS5ExchangeTaskWithoutAnAgendaIsRefusedAsMisconfigured()
		{
			string moneyS5 = ShopDatabase.DatabaseName + "_S5";
			using (SqlConnection connection = new SqlConnection(ShopDatabase.ConnectionString("master")))
			{
				connection.Open();
				new SqlCommand("IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + moneyS5 + "]; CREATE DATABASE [" + moneyS5 + "]", connection) { Parameters = { new SqlParameter("@database", moneyS5) } }.ExecuteNonQuery();
				connection.ChangeDatabase(moneyS5);
				foreach (string batch in ShopDatabase.Batches(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MoneyS5Db.sql")))
					new SqlCommand(batch, connection).ExecuteNonQuery();
			}
			string root = programs(ShopDatabase.Config());
			try
			{
				BusinessCore core = ShopDatabase.NewCore();
				core.Login("admin", "demo");
				// the module's settings as it stores them for the administrator
				SQLConfig sqlConfig = new SQLConfig(core.DBEngineMod);
				sqlConfig.AccountID = core.UserSession.IDAccount;
				sqlConfig.LoadConfig();
				SqlSettingsProvider.SqlConfig = sqlConfig;
				MoneyS5ConnectorManagerSettings settings = new MoneyS5ConnectorManagerSettings();
				settings.Reload();
				settings.SQLServerName = ShopDatabase.Server;
				settings.SQLInstanceName = string.Empty;
				settings.SQLAuthorization = true;
				settings.SQLID = "inshop";
				settings.SQLPassword = "InShop-Test-1";
				settings.SQLDB = moneyS5;
				settings.eShopGUID = "e5e5e5e5-0000-4000-8000-000000000001";
				settings.Save();
				sqlConfig.ApplyChanges();

				// an import (Num1 bit 0) of all data (DataConnectors.Mode.All) with no agenda (Str2)
				ScheduledTask task = dueTask(core, "Import z Money S5", "MoneyS5Exchange", t => { t.Str1 = "MoneyS5"; t.Num1 = 1; t.Num2 = 1; });
				ScheduledTask done = runService(root, core, task);
				Assert.Equal(TaskRunResultEnum.MISCONFIGURED, done.LastRun.TaskResult);
				Assert.Equal("Není zvolena žádná agenda", done.LastRun.LastErrorDesc);
			}
			finally
			{
				run("rm", "-rf \"" + root + "\"");
			}
		}
	}
}
