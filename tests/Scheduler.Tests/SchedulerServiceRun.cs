using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Threading;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.inShop.DatabaseLayer.DBEngine;

namespace InShop.Tests.Scheduler
{
	/// <summary>
	/// The scheduler service as installed beside the Designer, run with the copy of mono-service.exe: a folder with bin\ (from this
	/// test's output: the service, its libraries, SchedulerClient.config, bin\config), Modules\ (the sample task
	/// plug-in), Languages\ and Config\config.xml naming one warehouse, the test database, whose remembered login is
	/// the demo administrator and whose shop address is the shop's server stand-in's, which hands its mail service to the mail stand-in
	/// (the service trusts the stand-in's certificate, as the README has the user trust it); its memory limit (1 MB) makes the service
	/// restart its workers after every task run. This process is a remoting client as
	/// the Designer and the monitor are (SchedulerClient.config).
	/// </summary>
	public class SchedulerServiceRun : IDisposable
	{
		public const string ShopName = "Testovací obchod";
		public const string MailRecipient = "errors@shop.test";
		public readonly SchedulerDatabase Database = new SchedulerDatabase();
		public readonly string Root = Path.Combine(Path.GetTempPath(), "InShopSchedulerRun-" + Guid.NewGuid().ToString("N"));
		public readonly string MailFolder;
		public readonly ISchedulerServiceServer Server;
		readonly Process mail, shop, service;
		static bool remotingConfigured;

		public SchedulerServiceRun()
		{
			string testDir = SchedulerDatabase.TestDir;
			Directory.CreateDirectory(Path.Combine(Root, "Config"));
			// A copy: mono-service takes the folder of the program with its links resolved.
			copy(testDir, Path.Combine(Root, "bin"));
			copy(Path.Combine(testDir, "config"), Path.Combine(Root, "bin", "config"));
			symlink(Path.Combine(testDir, "Modules"), Path.Combine(Root, "Modules"));
			symlink(Path.GetFullPath(Path.Combine(testDir, "..", "..", "Languages")), Path.Combine(Root, "Languages"));

			int mailPort = FreePort();
			MailFolder = Path.Combine(Root, "mail");
			mail = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.GetFullPath(Path.Combine(testDir, "..", "..", "stubs", "MailService", "MailService.dll"))
				+ "\" --port " + mailPort + " --mail \"" + MailFolder + "\"") { UseShellExecute = false });
			int shopPort = FreePort();
			shop = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.GetFullPath(Path.Combine(testDir, "..", "..", "stubs", "ShopWebServices", "ShopWebServices.dll")) + "\" --http-port " + shopPort
				+ " --ftp-port " + FreePort() + " --root \"" + Path.Combine(Root, "shop") + "\" --service /inshop/webservices/mailservice.asmx=http://127.0.0.1:" + mailPort)
			{ UseShellExecute = false, RedirectStandardOutput = true });
			shop.StandardOutput.ReadLine();
			ProcessStartInfo trust = new ProcessStartInfo("cert-sync", "--quiet --user \"" + Path.GetFullPath(Path.Combine(testDir, "..", "..", "stubs", "ShopWebServices", "ShopWebServices.crt")) + "\"") { UseShellExecute = false };
			trust.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(Root, "user");
			Process.Start(trust).WaitForExit();
			File.WriteAllText(Path.Combine(Root, "Config", "config.xml"), Config(shopPort));

			// The addresses the error mail uses (ScheduledTaskSettings), stored for the administrator in the database
			// as the Designer stores its settings (SQLConfig.ApplyChanges).
			BusinessCore core = Database.LoggedInCore();
			SQLConfig sqlConfig = new SQLConfig(core.DBEngineMod);
			sqlConfig.AccountID = core.UserSession.IDAccount;
			sqlConfig.LoadConfig();
			SqlSettingsProvider.SqlConfig = sqlConfig;
			ScheduledTaskSettings settings = new ScheduledTaskSettings();
			settings.Email_recipient = MailRecipient;
			settings.Email_sender = "scheduler@shop.test";
			settings.Save();
			sqlConfig.ApplyChanges();

			// as the README starts it: Mono running the copy of mono-service.exe the build puts beside the service
			File.Copy(Path.Combine(testDir, "..", "..", "bin", "mono-service.exe"), Path.Combine(Root, "bin", "mono-service.exe"));
			ProcessStartInfo start = new ProcessStartInfo("mono", "mono-service.exe -l:\"" + Path.Combine(Root, "service.lock") + "\" -d:\""
				+ Path.Combine(Root, "bin") + "\" InshopSchedulerService.exe");
			start.UseShellExecute = false;
			start.WorkingDirectory = Path.Combine(Root, "bin");
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(Root, "user");
			service = Process.Start(start);

			lock (typeof(SchedulerServiceRun))
			{
				if (!remotingConfigured)
					RemotingConfiguration.Configure(Path.Combine(testDir, "SchedulerClient.config"), false);
				remotingConfigured = true;
			}
			Server = (ISchedulerServiceServer)Activator.GetObject(typeof(ISchedulerServiceServer), "tcp://localhost:2233/InshopSchedulerService.rem");
			Exception last = null;
			for (DateTime until = DateTime.Now.AddSeconds(90); DateTime.Now < until; Thread.Sleep(500))
			{
				try
				{
					if (Server.DownloadAllPages().Count == 1)
						return;
				}
				catch (Exception e)
				{
					last = e;
				}
			}
			Dispose();
			throw new Exception("The service does not answer; its log: " + ServiceLog(), last);
		}

		public string ServiceLog()
		{
			string log = Path.Combine(Root, "Log", "InshopSchedulerService.log");
			return File.Exists(log) ? File.ReadAllText(log) : "(none)";
		}

		string Config(int shopPort)
		{
			return @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <section name=""Shop.Directories"">
    <key name=""Bin"" value=""bin"" /><key name=""Modules"" value=""Modules"" /><key name=""Languages"" value=""Languages"" />
    <key name=""Log"" value=""Log"" /><key name=""Temp"" value=""" + Path.GetFileName(Root) + @"\Temp"" /><key name=""Cache"" value=""" + Path.GetFileName(Root) + @"\Cache"" />
  </section>
  <section name=""Shop.Directories.BusinessCore""><key name=""Config"" value=""bin\config"" /></section>
  <section name=""Shop.Monitoring""><key name=""MinimalMessagePriority"" value=""5"" /><key name=""EnableShadowCopy"" value=""0"" /></section>
  <section name=""Shop.Cache"">
    <key name=""MemoryCacheCapacity"" value=""1000"" /><key name=""DiskCacheCapacity"" value=""10000"" /><key name=""MemoryCacheRemoveFactor"" value=""10"" />
    <key name=""DiskCacheRemoveFactor"" value=""10"" /><key name=""CachePriorityWeight"" value=""1"" /><key name=""CacheUsageWeight"" value=""1"" />
  </section>
  <section name=""Shop.DatabaseLayer.Config""><key name=""CSCount"" value=""1"" /></section>
  <section name=""Shop.DatabaseLayer.ConnectionString.0"">
    <key name=""CS"" value=""Data Source=%SQLSERVER%;Initial Catalog=%DATABASENAME%;User ID=%UID%;Password=%PWD%"" />
    <key name=""SQLSERVER"" value=""" + SchedulerDatabase.Server + @""" /><key name=""DATABASENAME"" value=""" + SchedulerDatabase.DatabaseName + @""" />
    <key name=""UID"" value=""inshop"" /><key name=""PWD"" value=""InShop-Test-1"" /><key name=""ShopName"" value=""" + ShopName + @""" />
    <key name=""BusinessLayerUID"" value=""admin"" /><key name=""BusinessLayerPWD"" value=""demo"" />
  </section>
  <section name=""Shop.Connection.0"">
    <key name=""WWWAddress"" value=""127.0.0.1:" + shopPort + @""" /><key name=""ServerUser"" value=""exchange"" /><key name=""ServerPassword"" value=""Exchange-Test-1"" />
  </section>
  <section name=""Shop.Application""><key name=""Language"" value=""cs-CZ"" /></section>
  <section name=""SchedulerService""><key name=""CheckingInterval"" value=""1"" /><key name=""MaxProcessMemoryUsage"" value=""1"" /></section>
</configuration>";
		}

		/// <summary>A scheduled task due now (hourly from a minute ago), as the Designer adds it while the service runs.</summary>
		public ScheduledTask AddDueTask(string name, string str1, bool sendEmail)
		{
			return SchedulerDatabase.AddTask(Database.LoggedInCore(), name, "RefreshOrders", DateTime.Now.AddMinutes(-1), str1, sendEmail);
		}

		/// <summary>The task read anew once its run has finished.</summary>
		public ScheduledTask WaitForFinishedRun(int idScheduledTask)
		{
			BusinessCore core = Database.LoggedInCore();
			for (DateTime until = DateTime.Now.AddSeconds(60); DateTime.Now < until; Thread.Sleep(500))
			{
				core.Cache.ClearCache();
				ScheduledTask task = new ScheduledTask(core, idScheduledTask);
				if (task.LastRun != null && task.LastRun.Finish != DBEngine.DATETIME_NULL_VALUE)
					return task;
			}
			throw new TimeoutException("The task did not run; the service's log: " + ServiceLog());
		}

		internal static void copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from))
				File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
		}

		internal static void symlink(string target, string link)
		{
			Process ln = Process.Start(new ProcessStartInfo("ln", "-s \"" + target + "\" \"" + link + "\"") { UseShellExecute = false });
			ln.WaitForExit();
		}

		internal static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		/// <summary>The service is stopped as the service manager stops it (SIGTERM to mono-service: OnStop).</summary>
		public void Dispose()
		{
			Process.Start(new ProcessStartInfo("kill", "-TERM " + service.Id) { UseShellExecute = false }).WaitForExit();
			if (!service.WaitForExit(30000))
				service.Kill();
			mail.Kill();
			shop.Kill();
			// rm: the links to this test's folders are removed, not followed.
			Process.Start(new ProcessStartInfo("rm", "-rf \"" + Root + "\"") { UseShellExecute = false }).WaitForExit();
		}
	}

	[Xunit.CollectionDefinition("scheduler service")]
	public class SchedulerServiceCollection : Xunit.ICollectionFixture<SchedulerServiceRun>
	{
	}
}
