/*
 * Builds and runs the whole web shop for tests. It installs the shop database through
 * DesignerInstall and mirrors the web root into a temporary directory as symbolic links. It gives
 * that copy its own config.xml and web.config, starts a local reCAPTCHA process, then starts xsp4
 * under mono and waits until the site accepts connections. The order matters: the config must name
 * the installed database, and the captcha URL must be in web.config before xsp4 starts. Dispose
 * kills both processes, and Scalar lets tests read the database directly.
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
using System.Xml;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Configuration;
using InShop.Tests.WebShop;

namespace InShop.Tests.ShopModulesWeb
{
	/// <summary>
	/// The web shop with its modules as README starts it: the web root out/ (copied as a tree of links, its
	/// bin/config/config.xml pointing at a test database, its web.config at the reCAPTCHA stand-in) served by
	/// xsp4 as the application /inshop on 127.0.0.1, over a shop database installed as the Designer's first start
	/// installs it (DesignerInstall) on the SQL Server stand-in (INSHOP_SQLSERVER, default 127.0.0.1,14330).
	/// </summary>
	public class ShopModulesSite : IDisposable
	{
		public const string DatabaseName = "InShopShopModulesTests";
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";
		/// <summary>
		/// Two levels above the test binaries is taken as the web root holding web.config, bin and
		/// stubs.
		/// </summary>
		public static readonly string WebRoot = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
		public readonly string SiteRoot = Path.Combine(Path.GetTempPath(), "InShopShopModulesTests");
		public readonly string BaseUrl, RecaptchaUrl;
		readonly Process xsp, recaptcha;

		public static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		public ShopModulesSite()
		{
			DesignerInstall.Run(WebRoot, Server, DatabaseName, SiteRoot + "-install");

			// A site left by an earlier run is removed so the link tree and config files start
			// fresh.
			if (Directory.Exists(SiteRoot))
				Directory.Delete(SiteRoot, true);
			Directory.CreateDirectory(SiteRoot);
			// cp -rs recreates each entry as a tree of symbolic links, so the site serves the web
			// root's files without copying them. The tests and stubs folders are left out.
			foreach (string entry in Directory.GetFileSystemEntries(WebRoot))
				if (Path.GetFileName(entry) != "tests" && Path.GetFileName(entry) != "stubs")
					Run("cp", "-rs \"" + entry + "\" \"" + SiteRoot + "/\"");
			Directory.CreateDirectory(Path.Combine(SiteRoot, "scripts", "tests"));
			foreach (string page in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pages")))
				File.Copy(page, Path.Combine(SiteRoot, "scripts", "tests", Path.GetFileName(page)));
			string configFile = Path.Combine(SiteRoot, "bin", "config", "config.xml");
			ConfigManager config = new ConfigManager();
			config.LoadConfig(configFile);
			// The site's config.xml is a link into the web root. The link is deleted and a real
			// file saved in its place, so the web root's own file is never written.
			File.Delete(configFile);
			// Only the server and database are replaced; the shipped connection string's other
			// settings are kept.
			SqlConnectionStringBuilder connection = new SqlConnectionStringBuilder(config.ReadValue("Shop.DatabaseLayer", "SqlConnectionString"));
			connection.DataSource = Server;
			connection.InitialCatalog = DatabaseName;
			config.WriteValue("Shop.DatabaseLayer", "SqlConnectionString", connection.ConnectionString);
			config.SaveConfig(configFile);

			// the reCAPTCHA stand-in on a free port, with the site's key pair of web.config
			int recaptchaPort = FreePort();
			XmlDocument webConfig = new XmlDocument();
			webConfig.Load(Path.Combine(WebRoot, "web.config"));
			XmlElement apiUrl = (XmlElement)webConfig.SelectSingleNode("/configuration/appSettings/add[@key='GoogleRecaptcha.ApiUrl']");
			RecaptchaUrl = "http://127.0.0.1:" + recaptchaPort + "/recaptcha/api";
			apiUrl.SetAttribute("value", RecaptchaUrl);
			// web.config is a link too, so it is removed before the edited document is saved as a
			// separate file.
			File.Delete(Path.Combine(SiteRoot, "web.config"));
			webConfig.Save(Path.Combine(SiteRoot, "web.config"));
			recaptcha = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(WebRoot, "stubs", "Recaptcha", "Recaptcha.dll") + "\" --port " + recaptchaPort
				+ " --public " + AppSetting(webConfig, "GoogleRecaptcha.PublicKey") + " --private " + AppSetting(webConfig, "GoogleRecaptcha.PrivateKey")) { UseShellExecute = false, RedirectStandardOutput = true });
			// Reading one line blocks until the captcha process writes its first output, so xsp4
			// starts only after that.
			recaptcha.StandardOutput.ReadLine();

			int port = FreePort();
			BaseUrl = "http://127.0.0.1:" + port + "/inshop/";
			// The site is served as the application /inshop, which is why BaseUrl ends in
			// /inshop/.
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(SiteRoot, "bin", "xsp4.exe") + "\" --applications \"/inshop:" + SiteRoot + "\" --address 127.0.0.1 --port " + port + " --nonstop");
			start.UseShellExecute = false;
			start.RedirectStandardInput = true;
			// MONO_IOMAP=all makes mono match file paths without regard to case and accept
			// backslash separators.
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			xsp = Process.Start(start);
			// Tries to connect up to 300 times, 100 ms apart (about 30 seconds). The constructor
			// returns on the first success and throws if none succeeds.
			for (int i = 0; i < 300; i++)
			{
				try { using (new TcpClient("127.0.0.1", port)) return; }
				catch (SocketException) { Thread.Sleep(100); }
			}
			throw new Exception("xsp4 did not start");
		}

		public void Dispose()
		{
			// Each kill is caught on its own, so a process that already exited does not keep the
			// other from being killed.
			try { xsp.Kill(); } catch { }
			try { recaptcha.Kill(); } catch { }
		}

		static string AppSetting(XmlDocument webConfig, string key)
		{
			// The node is cast and read without a check, so a key missing from appSettings throws
			// NullReferenceException.
			return ((XmlElement)webConfig.SelectSingleNode("/configuration/appSettings/add[@key='" + key + "']")).GetAttribute("value");
		}

		static void Run(string program, string arguments)
		{
			ProcessStartInfo start = new ProcessStartInfo(program, arguments);
			start.UseShellExecute = false;
			using (Process process = Process.Start(start))
				process.WaitForExit();
		}

		static int FreePort()
		{
			// Port 0 lets the system choose a free port. The listener is stopped before returning
			// so that another process can bind the same port.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public object Scalar(string sql, params SqlParameter[] parameters)
		{
			// Each query opens and disposes its own DBEngine on the test database.
			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
				return db.ExecuteScalar(CommandType.Text, sql, parameters);
		}
	}
}
