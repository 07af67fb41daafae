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
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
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
	/// Tasks of the plug-in (ExchangeTasks.dll) run by the scheduler service as installed: mono-service over a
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
			// location, so the plug-in's neighbours in Modules (Quaretix.InShop.Designer.Modules.Scheduler, Quaretix.InShop.Designer.Modules.Exchange) are not found beside it: named here.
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
		static ScheduledTask waitForRun(string root, BusinessCore core, ScheduledTask task, int seconds = 120)
		{
			ScheduledTask done = null;
			for (DateTime until = DateTime.Now.AddSeconds(seconds); done == null && DateTime.Now < until; Thread.Sleep(500))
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
		static ScheduledTask runService(string root, BusinessCore core, ScheduledTask task, int seconds = 120)
		{
			Process service = startService(root);
			try
			{
				return waitForRun(root, core, task, seconds);
			}
			finally
			{
				stopService(service);
			}
		}

		/// <summary>
		/// "Testovací úloha" (Test), the first type the task editor offers, run by the service: its fifty steps, one
		/// every two seconds, in TestTask.log of the programs' folder, and a successful run.
		/// </summary>
		[Fact]
		public void ATestTaskRunByTheServiceWritesItsStepsToItsLog()
		{
			string root = programs(ShopDatabase.Config());
			try
			{
				BusinessCore core = ShopDatabase.NewCore();
				core.Login("admin", "demo");
				ScheduledTask task = dueTask(core, "Zkouška plánovače", "Test", t => { });

				ScheduledTask done = runService(root, core, task, 240);
				Assert.Equal(TaskRunResultEnum.SUCCESS, done.LastRun.TaskResult);
				string[] steps = File.ReadAllLines(Path.Combine(root, "TestTask.log"));
				Assert.Equal(50, steps.Length);
				Assert.EndsWith(", index=49, IDScheduledTask=" + task.IDScheduledTask + ", TaskName=Zkouška plánovače", steps[49]);
			}
			finally
			{
				run("rm", "-rf \"" + root + "\"");
			}
		}

		/// <summary>
		/// The availability feed (GenerateAvailabilityFeed) generated by the service for the shop's default profile:
		/// the products in store of the start data in heureka_availability.xml of the warehouse's feeds folder.
		/// </summary>
		[Fact]
		public void AnAvailabilityFeedTaskRunByTheServiceWritesTheFeedOfTheProducts()
		{
			string root = programs(ShopDatabase.Config());
			try
			{
				BusinessCore core = ShopDatabase.NewCore();
				core.Login("admin", "demo");
				ScheduledTask task = dueTask(core, "Dostupnostní feed", "GenerateAvailabilityFeed", t => { });

				ScheduledTask done = runService(root, core, task);
				Assert.True(TaskRunResultEnum.SUCCESS == done.LastRun.TaskResult, done.LastRun.LastErrorDesc + "; the service's log: " + serviceLog(root));
				XDocument feed = XDocument.Load(Path.Combine(root, "0", "feeds", "heureka_availability.xml"));
				Assert.Equal(new[] { "HRA-01", "LEV-01", "NUZ-01" }, feed.Root.Elements("item").Select(i => (string)i.Attribute("id")).ToArray());
			}
			finally
			{
				run("rm", "-rf \"" + root + "\"");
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

		/// <summary>
		/// A run's log opened from the agenda: a refresh of orders run by the service with the shop's server (its
		/// stand-in, which a copy of its settings lets offer the scheduler module, so the agenda is enabled); a
		/// double-click on the run in the history of the task's detail shows the run's exchange protocol.
		/// </summary>
		[Fact]
		public void ADoubleClickOnARunInTheTasksHistoryShowsTheRunsProtocol()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0), ftpListener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			ftpListener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port, ftpPort = ((IPEndPoint)ftpListener.LocalEndpoint).Port;
			listener.Stop();
			ftpListener.Stop();
			string config = ShopDatabase.Config("127.0.0.1:" + port).Replace("<section name=\"SchedulerService\">", @"<section name=""Shop.Exchange.Config"">
    <key name=""ConfigFile"" value=""bin\config\exchange_cfg.xml"" /><key name=""DataDir"" value=""Exchange"" /><key name=""NestID"" value="""" />
    <key name=""ImportPagingEnabled"" value=""0"" /><key name=""AllowLongPathNames"" value=""false"" />
  </section>
  <section name=""SchedulerService"">").Replace("<section name=\"Shop.Connection.0\">", @"<section name=""Shop.Connection.0"">
    <key name=""FtpAddress"" value=""127.0.0.1:" + ftpPort + @""" /><key name=""FtpIsEnabled"" value=""1"" /><key name=""FtpUser"" value=""inshopftp"" /><key name=""FtpPassword"" value=""Ftp-Test-1"" />");
			string root = programs(config);
			foreach (string folder in new[] { "languages", "ExchangeClient" })
				run("ln", "-s \"" + Path.Combine(ShopDatabase.OutDir, folder) + "\" \"" + Path.Combine(root, folder) + "\"");
			string shopDir = Path.Combine(ShopDatabase.OutDir, "stubs", "ShopWebServices");
			// beside the shipped settings, whose paths are relative to their file
			string shopSettings = Path.Combine(shopDir, "settings-" + Path.GetFileName(root) + ".json");
			File.WriteAllText(shopSettings, File.ReadAllText(Path.Combine(shopDir, "settings.json"))
				.Replace("\"EnabledModules\": [ \"Exchange\" ]", "\"EnabledModules\": [ \"Exchange\", \"scheduletasks_enabled\" ]"));
			Process shop = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(shopDir, "ShopWebServices.dll") + "\" --settings \"" + shopSettings
				+ "\" --http-port " + port + " --ftp-port " + ftpPort + " --root \"" + Path.Combine(root, "shop") + "\"") { UseShellExecute = false });
			string protocol = null;
			try
			{
				BusinessCore core = ShopDatabase.NewCore();
				core.Login("admin", "demo");
				ScheduledTask task = dueTask(core, "Obnova objednávek z agendy", "RefreshOrders", t => { });
				// the service with the Designer's user's home, where the Designer looks for the run's protocol
				ProcessStartInfo start = new ProcessStartInfo("mono", "mono-service.exe -l:\"" + Path.Combine(root, "service.lock") + "\" -d:\""
					+ Path.Combine(root, "bin") + "\" InshopSchedulerService.exe") { UseShellExecute = false, WorkingDirectory = Path.Combine(root, "bin") };
				start.EnvironmentVariables["MONO_IOMAP"] = "all";
				start.EnvironmentVariables["MONO_PATH"] = Path.Combine(root, "Modules");
				Process service = Process.Start(start);
				ScheduledTask done;
				try
				{
					done = waitForRun(root, core, task, 180);
				}
				finally
				{
					stopService(service);
				}
				protocol = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "InShop4", "Datové výměny", done.LastRun.ResultContext);
				Assert.True(File.Exists(protocol), protocol + "; the run: " + done.LastRun.TaskResult + " " + done.LastRun.LastErrorDesc + "; the service's log: " + serviceLog(root));

				string configFile = Path.Combine(root, "Config", "config.xml");
				using (Designer designer = new Designer(configFile))
				{
					UserControl module = designer.Open(designer.SchedulerItem());
					Control content = module.Controls.Find("pModuleContent", true).Single();
					for (DateTime until = DateTime.Now.AddSeconds(20); !content.Enabled && DateTime.Now < until; Thread.Sleep(50))
						Application.DoEvents();
					Assert.True(content.Enabled);
					BaseCodebook codebook = SchedulerModuleTests.Codebook(module);
					// the task chosen in the list: its detail below it
					codebook.DataGrid.CurrentCell = row(codebook, "Obnova objednávek z agendy").Cells["name"];
					DataGridView history = (DataGridView)codebook.DetailClientArea.Controls.Find("dgHistory", true).Single();
					Control name = history.Parent.Controls.Find("lblName", false).Single();
					for (DateTime until = DateTime.Now.AddSeconds(10); name.Text != "Obnova objednávek z agendy" && DateTime.Now < until; Thread.Sleep(50))
						Application.DoEvents();
					// within the detail panel as the agenda shows it
					Assert.True(history.Visible && history.Bottom <= history.Parent.ClientSize.Height && history.Height > 40, history.Bounds + " in " + history.Parent.ClientSize);
					Assert.Equal("Obnova objednávek z agendy", name.Text);
					Assert.Equal(1, history.Rows.Count);

					// the user's double-click on the run: the window it opens is read and closed
					string shown = null;
					System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 200 };
					timer.Tick += delegate
					{
						Form opened = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
						if (opened == null)
							return;
						timer.Stop();
						PropertyInfo file = opened.GetType().GetProperty("ProtocolFile");
						// the program's path keeps its backslash (MONO_IOMAP)
						shown = opened.GetType().Name + ": " + (file != null ? ((string)file.GetValue(opened, null)).Replace('\\', '/') : opened.Text);
						opened.Close();
					};
					timer.Start();
					typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(history, new object[] { new DataGridViewCellEventArgs(0, 0) });
					timer.Stop();
					Assert.Equal("ProtocolForm: " + protocol, shown);
				}
			}
			finally
			{
				shop.Kill();
				File.Delete(shopSettings);
				if (protocol != null)
					File.Delete(protocol);
				run("rm", "-rf \"" + root + "\"");
			}
		}

		static DataGridViewRow row(BaseCodebook codebook, string name)
		{
			return codebook.DataGrid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["name"].Value == name);
		}

		/// <summary>
		/// The daily report of all tasks (ESReport) mailed by the service through the shop's mail service (the shop's
		/// server stand-in at the shop's address, over HTTPS, handing it to the mail stand-in; the service's user trusts the
		/// stand-in's certificate, as the README has the user trust it) to the report's recipient set on the error-handling tab.
		/// </summary>
		[Fact]
		public void AnESReportTaskRunByTheServiceMailsTheDaysRunsOfTheTasks()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0), ftpListener = new TcpListener(IPAddress.Loopback, 0),
				mailListener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			ftpListener.Start();
			mailListener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port, ftpPort = ((IPEndPoint)ftpListener.LocalEndpoint).Port,
				mailPort = ((IPEndPoint)mailListener.LocalEndpoint).Port;
			listener.Stop();
			ftpListener.Stop();
			mailListener.Stop();
			string root = programs(ShopDatabase.Config("127.0.0.1:" + port));
			string mailFolder = Path.Combine(root, "mail");
			Process mail = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(ShopDatabase.OutDir, "stubs", "MailService", "MailService.dll")
				+ "\" --port " + mailPort + " --mail \"" + mailFolder + "\"") { UseShellExecute = false });
			string shopDir = Path.Combine(ShopDatabase.OutDir, "stubs", "ShopWebServices");
			Process shop = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(shopDir, "ShopWebServices.dll") + "\" --http-port " + port
				+ " --ftp-port " + ftpPort + " --root \"" + Path.Combine(root, "shop") + "\" --service /inshop/webservices/mailservice.asmx=http://127.0.0.1:" + mailPort)
			{ UseShellExecute = false, RedirectStandardOutput = true });
			shop.StandardOutput.ReadLine();
			ProcessStartInfo trust = new ProcessStartInfo("cert-sync", "--quiet --user \"" + Path.Combine(shopDir, "ShopWebServices.crt") + "\"") { UseShellExecute = false };
			trust.EnvironmentVariables["HOME"] = Path.Combine(root, "home");
			Process.Start(trust).WaitForExit();
			try
			{
				// the addresses typed on the settings' tab "Správa chyb" and saved
				using (Designer designer = new Designer())
				{
					UserControl settingsModule = designer.Open(designer.Manager.TreeItems.Items.Single(i => i.ItemID == 900160));
					Assert.Equal("Správa chyb", designer.Manager.TreeItems.Items.Single(i => i.ItemID == 900160).Text);
					settingsModule.Controls.Find("Email_recipient", true).Single().Text = "errors@shop.test";
					settingsModule.Controls.Find("Email_sender", true).Single().Text = "scheduler@shop.test";
					settingsModule.Controls.Find("Report_recipient", true).Single().Text = "report@shop.test";
					ToolStripItem save = settingsModule.Controls.Find("toolStrip1", true).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Name == "btnSaveChanges");
					Assert.True(save.Enabled);
					save.PerformClick();
					Assert.False(save.Enabled);
				}
				BusinessCore core = ShopDatabase.NewCore();
				core.Login("admin", "demo");

				// two runs of a task today as the service records them, the later one failed
				ScheduledTask refresh = ShopDatabase.AddTask(core, "Obnova katalogu", "RefreshOrders", DateTime.Now.AddDays(1), false);
				refresh.setAsExecuting();
				refresh.setAsFinished(string.Empty, TaskRunResultEnum.SUCCESS, string.Empty);
				refresh.setAsExecuting();
				refresh.setAsFinished("Server neodpovídá", TaskRunResultEnum.FAILED, string.Empty);
				// the report's period ends at its run's DateTime.Now written to the second (DateTimeToSql): the runs lie in
				// an earlier second than the report's run
				for (DateTime recorded = DateTime.Now; DateTime.Now.Second == recorded.Second; Thread.Sleep(10))
				{
				}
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
				shop.Kill();
				run("rm", "-rf \"" + root + "\"");
			}
		}

		/// <summary>
		/// A Money S5 exchange (MoneyS5Exchange) run by the service: the connector's settings (the module's, for the
		/// Money S5 database stand-in stubs/MoneyS5Db) pass its check, but a task with no agenda chosen is refused, and the
		/// agenda shows the task, planned once, finished without success.
		/// </summary>
		[Fact]
		public void AMoneyS5ExchangeTaskWithoutAnAgendaIsRefusedAsMisconfiguredAndShownFailed()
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
				using (Designer designer = new Designer())
					Assert.Equal("Dokončen neúspěšně", row(SchedulerModuleTests.Codebook(designer.Open(designer.SchedulerItem())), "Import z Money S5").Cells["state"].Value);
			}
			finally
			{
				run("rm", "-rf \"" + root + "\"");
			}
		}
	}
}
