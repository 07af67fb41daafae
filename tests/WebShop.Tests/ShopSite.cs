/*
 * Sets up a running web shop for the web tests. It installs a shop database through
 * DesignerInstall and builds a site folder of symbolic links to the web root, adding the test
 * pages. It then rewrites config.xml to name the test database and starts xsp4 under mono on a
 * free loopback port. The constructor returns only after a TCP connection to that port succeeds,
 * so BaseUrl is usable once it is built; Dispose kills the server. Scalar runs one SQL statement
 * against the test database.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Configuration;

namespace InShop.Tests.WebShop
{
	/// <summary>
	/// The web shop as README starts it: the web root out/ (copied as a tree of links, its bin/config/config.xml
	/// pointing at a test database) served by xsp4 as the application /inshop on 127.0.0.1, over a shop database
	/// installed as the Designer's first start installs it (DesignerInstall) on the SQL Server stand-in
	/// (INSHOP_SQLSERVER, default 127.0.0.1,14330).
	/// </summary>
	public class ShopSite : IDisposable
	{
		public const string DatabaseName = "InShopWebShopTests";
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";
		/// <summary>
		/// Two directory levels above the test assembly's base directory.
		/// </summary>
		public static readonly string WebRoot = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
		public readonly string SiteRoot = Path.Combine(Path.GetTempPath(), "InShopWebShopTests");
		public readonly string BaseUrl;
		readonly Process xsp;

		public static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		public ShopSite()
		{
			// The install uses its own folder, SiteRoot with an -install suffix, so deleting
			// SiteRoot below does not touch it.
			DesignerInstall.Run(WebRoot, Server, DatabaseName, SiteRoot + "-install");

			// The web root with every file linked, except config.xml, which names the test database.
			if (Directory.Exists(SiteRoot))
				Directory.Delete(SiteRoot, true);
			Directory.CreateDirectory(SiteRoot);
			// cp -rs recreates each top-level entry as a tree of symbolic links, skipping tests
			// and stubs; SiteRoot was emptied first so nothing from an earlier run remains.
			foreach (string entry in Directory.GetFileSystemEntries(WebRoot))
				if (Path.GetFileName(entry) != "tests" && Path.GetFileName(entry) != "stubs")
					Run("cp", "-rs \"" + entry + "\" \"" + SiteRoot + "/\"");
			// The test pages (pages/*.aspx), under scripts/tests/.
			Directory.CreateDirectory(Path.Combine(SiteRoot, "scripts", "tests"));
			foreach (string page in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pages")))
				File.Copy(page, Path.Combine(SiteRoot, "scripts", "tests", Path.GetFileName(page)));
			string configFile = Path.Combine(SiteRoot, "bin", "config", "config.xml");
			ConfigManager config = new ConfigManager();
			config.LoadConfig(configFile);
			// After cp -rs config.xml is a link into the web root, so it is read, the link
			// removed, and a real file saved in its place; saving through the link would alter the
			// web root's own file.
			File.Delete(configFile);
			// Keeps every other key of the existing connection string and replaces only the server
			// and the database.
			SqlConnectionStringBuilder connection = new SqlConnectionStringBuilder(config.ReadValue("Shop.DatabaseLayer", "SqlConnectionString"));
			connection.DataSource = Server;
			connection.InitialCatalog = DatabaseName;
			config.WriteValue("Shop.DatabaseLayer", "SqlConnectionString", connection.ConnectionString);
			config.SaveConfig(configFile);

			int port = FreePort();
			BaseUrl = "http://127.0.0.1:" + port + "/inshop/";
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(SiteRoot, "bin", "xsp4.exe") + "\" --applications \"/inshop:" + SiteRoot + "\" --address 127.0.0.1 --port " + port + " --nonstop");
			start.UseShellExecute = false;
			// Standard input is redirected so the server does not share the test runner's console
			// input.
			start.RedirectStandardInput = true;
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			xsp = Process.Start(start);
			// Polls up to 300 times with 100 ms pauses, about 30 seconds, returning on the first
			// accepted connection.
			for (int i = 0; i < 300; i++)
			{
				try { using (new TcpClient("127.0.0.1", port)) return; }
				catch (SocketException) { Thread.Sleep(100); }
			}
			throw new Exception("xsp4 did not start");
		}

		public void Dispose()
		{
			// Any exception, such as the process having already exited, is swallowed so disposal
			// does not throw.
			try { xsp.Kill(); } catch { }
		}

		static void Run(string program, string arguments)
		{
			ProcessStartInfo start = new ProcessStartInfo(program, arguments);
			start.UseShellExecute = false;
			// Blocks until the program has exited, so the linked tree is complete before the next
			// step.
			using (Process process = Process.Start(start))
				process.WaitForExit();
		}

		static int FreePort()
		{
			// Binding port 0 lets the system choose an unused loopback port, which is read and
			// then released for xsp4.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public object Scalar(string sql, params SqlParameter[] parameters)
		{
			// A fresh DBEngine is opened for each call and disposed after the single scalar query.
			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
				return db.ExecuteScalar(CommandType.Text, sql, parameters);
		}
	}
}
