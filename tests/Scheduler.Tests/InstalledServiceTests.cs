/*
 * Runs the scheduler service end to end against a real database and the shop services process. It
 * builds a private copy of the program tree in a new temporary folder, starts the shop process on
 * two free ports, and writes a config.xml that points every folder, the database and the shop
 * connection at that copy. It then installs the database, saves a task that is already due, and
 * starts the service under Mono. It polls the database until the task's last run has a finish
 * time, and checks the run's result, the orders' server version and the shop's stored ORDERS.xml.
 * The service and the polling core share only the database, and the finally block always stops the
 * service, the shop process and the folder, in that order.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Xunit;

namespace InShop.Tests.Scheduler
{
	/// <summary>
	/// The service with the real task plug-in, started as the README starts it: the build's installation (out/: bin,
	/// Modules, Languages, ExchangeClient, Config\config.xml) in a folder of this run, under xvfb-run, Mono running the
	/// copy of mono-service.exe in bin. Its data store is a database installed as the Designer's first login installs
	/// it, with the login the Designer's login dialog remembers; its shop server is the shop services stand-in.
	/// </summary>
	public class InstalledServiceTests
	{
		const string DatabaseName = "InShopSchedulerInstalled";
		/// <summary>
		/// Two levels up from the test output folder is the build's out folder, which holds bin,
		/// Modules, Languages, UpgradeDB, Config and stubs.
		/// </summary>
		static readonly string OutDir = Path.GetFullPath(Path.Combine(SchedulerDatabase.TestDir, "..", ".."));

		[Fact]
		public void ScheduledRefreshOfOrdersSynchronizesTheOrdersWithTheShopAndIsRecorded()
		{
			// A new GUID for each run keeps runs from sharing files; the whole folder is removed
			// in the finally block.
			string root = Path.Combine(Path.GetTempPath(), "InShopSchedulerInstalled-" + Guid.NewGuid().ToString("N"));
			string bin = Path.Combine(root, "bin");
			// bin and its config subfolder are copied into the run's folder by two separate calls,
			// while the shared folders below are only symlinked.
			SchedulerServiceRun.copy(Path.Combine(OutDir, "bin"), bin);
			SchedulerServiceRun.copy(Path.Combine(OutDir, "bin", "config"), Path.Combine(bin, "config"));
			// Both spellings of the languages folder are linked, so a lookup with either case
			// finds it on a case-sensitive file system.
			foreach (string folder in new[] { "Modules", "Languages", "languages", "ExchangeClient" })
				SchedulerServiceRun.symlink(Path.Combine(OutDir, folder), Path.Combine(root, folder));
			// One port is for HTTP and one for FTP; both go to the shop process and are written
			// into Shop.Connection.0 below.
			int port = SchedulerServiceRun.FreePort(), ftpPort = SchedulerServiceRun.FreePort();
			Process shop = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(OutDir, "stubs", "ShopWebServices", "ShopWebServices.dll")
				+ "\" --http-port " + port + " --ftp-port " + ftpPort + " --root \"" + Path.Combine(root, "shop") + "\"") { UseShellExecute = false });
			Process service = null;
			try
			{
				// The build's config.xml is loaded and rewritten key by key, so that every path
				// points into this run's folder and the connection names this test's database and
				// the shop's ports.
				ConfigManager config = new ConfigManager();
				config.LoadConfig(Path.Combine(OutDir, "Config", "config.xml"));
				config.WriteValue("Shop.Directories", "UpgradeDB", Path.Combine(OutDir, "UpgradeDB"));
				config.WriteValue("Shop.Directories", "Bin", bin);
				config.WriteValue("Shop.Directories.BusinessCore", "Config", Path.Combine(bin, "config"));
				config.WriteValue("Shop.Exchange.Config", "ConfigFile", Path.Combine(bin, "config", "exchange_cfg.xml"));
				config.WriteValue("Shop.Exchange.Config", "DataDir", Path.Combine(root, "Exchange"));
				config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER", SchedulerDatabase.Server);
				config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME", DatabaseName);
				config.WriteValue("Shop.Connection.0", "WWWAddress", "127.0.0.1:" + port);
				config.WriteValue("Shop.Connection.0", "FtpAddress", "127.0.0.1:" + ftpPort);
				// the Designer's login with "Zapamatovat přihlášení" (frmMain.DoLogin)
				config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "BusinessLayerUID", "admin", true);
				config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "BusinessLayerPWD", "demo", true);
				Directory.CreateDirectory(Path.Combine(root, "Config"));
				// The saved file sits in root/Config, which is the same place relative to bin as
				// in the build's layout; the installer is pointed at it next.
				config.SaveConfig(Path.Combine(root, "Config", "config.xml"));
				// The database is dropped and recreated empty, and the installer then fills it
				// through the saved config for warehouse "0".
				SchedulerDatabase.Create(DatabaseName);
				new InshopInstaller(Path.Combine(root, "Config", "config.xml"), "0", "admin", "demo").RunInstall("admin", "demo", 1, 0, 0);
				// The hourly timing starts a minute in the past, so the task is already due when
				// the service makes its first check.
				ScheduledTask task = SchedulerDatabase.AddTask(SchedulerDatabase.LoggedInCore(DatabaseName), "Obnova objednávek", "RefreshOrders", DateTime.Now.AddMinutes(-1), "", false);

				// With -a, xvfb-run picks a free display number. -l names the lock file that the
				// finally block reads to stop the service, and -d makes bin the service's
				// directory.
				ProcessStartInfo start = new ProcessStartInfo("xvfb-run", "-a mono mono-service.exe -l:\"" + Path.Combine(root, "service.lock") + "\" -d:\"" + bin + "\" InshopSchedulerService.exe");
				start.UseShellExecute = false;
				start.WorkingDirectory = bin;
				// MONO_IOMAP=all makes Mono resolve file paths regardless of case and backslashes,
				// and MONO_PATH lets the service load assemblies from Modules.
				start.EnvironmentVariables["MONO_IOMAP"] = "all";
				start.EnvironmentVariables["MONO_PATH"] = Path.Combine(root, "Modules");
				service = Process.Start(start);

				// A separate logged-in core reads the task back while the service process writes
				// its run.
				BusinessCore core = SchedulerDatabase.LoggedInCore(DatabaseName);
				ScheduledTask done = null;
				// The loop polls every half second for up to three minutes and stops early if the
				// service process exits; done stays null when no run finished.
				for (DateTime until = DateTime.Now.AddMinutes(3); done == null && DateTime.Now < until && !service.HasExited; Thread.Sleep(500))
				{
					// The cache is cleared on each pass, so the run is read from the database and
					// not from this core's cache.
					core.Cache.ClearCache();
					ScheduledTask read = new ScheduledTask(core, task.IDScheduledTask);
					// A run counts as finished only once its Finish is no longer the database
					// layer's null date.
					if (read.LastRun != null && read.LastRun.Finish != DBEngine.DATETIME_NULL_VALUE)
						done = read;
				}
				string log = Path.Combine(root, "Log", "InshopSchedulerService.log");
				// The service's log is attached to the failure message so that a missing or failed
				// run can be diagnosed.
				Assert.True(done != null, "no finished run; the service's log: " + (File.Exists(log) ? File.ReadAllText(log) : "(none)"));
				Assert.True(TaskRunResultEnum.SUCCESS == done.LastRun.TaskResult, done.LastRun.LastErrorDesc + "; the service's log: " + File.ReadAllText(log));
				// the demo order went to the shop and came back with the shop's version
				using (DBEngine db = new DBEngine(SchedulerDatabase.ConnectionString(DatabaseName)))
					Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar(CommandType.Text,
						"SELECT MIN(ISO.[intServerVersionID]) FROM [dbo].[Order] O INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = O.[intIDISObject]")));
				// The shop process keeps what it receives under root/shop, so the demo order's
				// document number must appear in its ORDERS.xml.
				Assert.Contains("<DOCUMENTNUMBER>00001</DOCUMENTNUMBER>", File.ReadAllText(Path.Combine(root, "shop", "Inshop_Data", "store", "ORDERS.xml")));
			}
			finally
			{
				// stopped as the README stops it: kill $(cat lock file)
				if (service != null)
				{
					// The lock file holds the service's process ID, and kill sends it the default
					// termination signal; if xvfb-run has not exited within a minute, it is
					// killed.
					if (File.Exists(Path.Combine(root, "service.lock")))
						Process.Start(new ProcessStartInfo("kill", File.ReadAllText(Path.Combine(root, "service.lock")).Trim()) { UseShellExecute = false }).WaitForExit();
					if (!service.WaitForExit(60000))
						service.Kill();
				}
				shop.Kill();
				// rm -rf removes the symlinks themselves without following them into the build's
				// folders.
				Process.Start(new ProcessStartInfo("rm", "-rf \"" + root + "\"") { UseShellExecute = false }).WaitForExit();
			}
		}
	}
}
