using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.ShopManager;
using Xunit;

namespace InShop.Tests.Catalogue
{
	/// <summary>
	/// The web shop as README starts it: the web root out/ (copied as a tree of links, with the test pages under
	/// scripts/tests/ and bin/config/config.xml naming a test database) served by xsp4 on 127.0.0.1, over a shop database made from the shipped UpgradeDB scripts in the
	/// installer's steps (InshopInstaller.RunInstall: objects, start data, basic data, version; then the modules of
	/// modules.txt) on the SQL Server stand-in (INSHOP_SQLSERVER, default 127.0.0.1,14330).
	/// </summary>
	public class CatalogueSite : IDisposable
	{
		public const string DatabaseName = "InShopCatalogueTests";
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";
		public static readonly string WebRoot = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
		public readonly string SiteRoot = Path.Combine(Path.GetTempPath(), "InShopCatalogueTests");
		public readonly string BaseUrl;
		readonly Process xsp;

		public static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		public CatalogueSite()
		{
			InstallDatabase();

			if (Directory.Exists(SiteRoot))
				Directory.Delete(SiteRoot, true);
			Directory.CreateDirectory(SiteRoot);
			foreach (string entry in Directory.GetFileSystemEntries(WebRoot))
				if (Path.GetFileName(entry) != "tests" && Path.GetFileName(entry) != "stubs")
					Run("cp", "-rs \"" + entry + "\" \"" + SiteRoot + "/\"");
			Directory.CreateDirectory(Path.Combine(SiteRoot, "scripts", "tests"));
			foreach (string page in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pages")))
				File.Copy(page, Path.Combine(SiteRoot, "scripts", "tests", Path.GetFileName(page)));
			string configFile = Path.Combine(SiteRoot, "bin", "config", "config.xml");
			ConfigManager config = new ConfigManager();
			config.LoadConfig(configFile);
			File.Delete(configFile);
			SqlConnectionStringBuilder connection = new SqlConnectionStringBuilder(config.ReadValue("Shop.DatabaseLayer", "SqlConnectionString"));
			connection.DataSource = Server;
			connection.InitialCatalog = DatabaseName;
			config.WriteValue("Shop.DatabaseLayer", "SqlConnectionString", connection.ConnectionString);
			config.SaveConfig(configFile);

			int port = FreePort();
			BaseUrl = "http://127.0.0.1:" + port + "/";
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(SiteRoot, "bin", "xsp4.exe") + "\" --root \"" + SiteRoot + "\" --address 127.0.0.1 --port " + port + " --nonstop");
			start.UseShellExecute = false;
			start.RedirectStandardInput = true;
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			xsp = Process.Start(start);
			for (int i = 0; i < 300; i++)
			{
				try { using (new TcpClient("127.0.0.1", port)) return; }
				catch (SocketException) { Thread.Sleep(100); }
			}
			throw new Exception("xsp4 did not start");
		}

		public void Dispose()
		{
			try { xsp.Kill(); } catch { }
		}

		/// <summary>A browser: one client with its cookies (the ASP.NET session).</summary>
		public static HttpClient Browser()
		{
			return new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
		}

		/// <summary>A page of the site (a path from the web root) as the browser gets it.</summary>
		public string Get(HttpClient browser, string url)
		{
			HttpResponseMessage response = browser.GetAsync(BaseUrl + url.TrimStart('~', '/')).Result;
			string html = response.Content.ReadAsStringAsync().Result;
			Assert.True(response.StatusCode == HttpStatusCode.OK, html);
			return html;
		}

		public object Scalar(string sql)
		{
			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
				return db.ExecuteScalar(CommandType.Text, sql);
		}

		public int Execute(string sql)
		{
			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
				return db.ExecuteNonQuery(CommandType.Text, sql);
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
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		void InstallDatabase()
		{
			string upgradeDB = Path.Combine(WebRoot, "UpgradeDB");
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(N'" + DatabaseName + "') IS NOT NULL DROP DATABASE [" + DatabaseName + "]");

			Hashtable markers = new Hashtable();
			foreach (string line in File.ReadAllLines(Path.Combine(upgradeDB, "installdb.sql.rep")))
				if (line.IndexOf('=') > 0)
					markers[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
			markers["<DBNAME>"] = DatabaseName;
			using (SqlConnection connection = new SqlConnection(ConnectionString("master")))
			{
				connection.Open();
				foreach (string batch in Batches(Path.Combine(upgradeDB, "installdb.sql")))
				{
					StringBuilder sql = new StringBuilder(batch);
					foreach (string marker in markers.Keys)
						sql.Replace(marker, (string)markers[marker]);
					using (SqlCommand command = new SqlCommand(sql.ToString(), connection))
						command.ExecuteNonQuery();
				}
			}

			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
			{
				db.BeginTransaction();
				foreach (string script in new string[] { "objectsdb.sql", "fulltextdb.sql" })
					foreach (string batch in Batches(Path.Combine(upgradeDB, script)))
						db.ExecuteNonQuery(CommandType.Text, batch);
				string[,] startData = {
					{ "spInstallISObjectType", "isobjecttype.xml" }, { "spInstallImageIdentifier", "LAY_ImageIdentifier.xml" },
					{ "spInstallTemplateUsageType", "LAY_TemplateUsageType.xml" }, { "spInstallPriceCalculationLevel", "PriceCalculationLevel.xml" },
					{ "spInstallDiscountType", "DiscountType.xml" }, { "spInstallGlobalRestrictions", "GlobalRestrictions.xml" } };
				for (int i = 0; i < startData.GetLength(0); i++)
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(Path.Combine(upgradeDB, startData[i, 1]));
					db.ExecuteNonQuery(CommandType.StoredProcedure, startData[i, 0], new SqlParameter("@xmltext", doc.OuterXml));
				}
				db.ExecuteNonQuery(CommandType.StoredProcedure, "spInsertBasicAppData");
				db.ExecuteNonQuery(CommandType.StoredProcedure, "UpdateVersionInfo",
					new SqlParameter("@MajorVersion", (object)1), new SqlParameter("@MinorVersion", (object)0), new SqlParameter("@SubVersion", (object)0));
				db.CommitTransaction();

				InShopModuleManager modules = new InShopModuleManager(db, null, null, null, null, null, null, null);
				foreach (string module in File.ReadAllLines(Path.Combine(upgradeDB, "modules.txt")))
					if (module.Trim().Length > 0)
						Assert.True(modules.RegisterModule(Path.Combine(WebRoot, "bin", module.Trim())), module);
			}
		}

		/// <summary>The GO-separated batches of a script, as CommandExecutor and InshopInstaller split them.</summary>
		static string[] Batches(string file)
		{
			ArrayList batches = new ArrayList();
			StringBuilder batch = new StringBuilder();
			foreach (string line in File.ReadAllLines(file))
			{
				if (string.Compare(line.Trim(), "go", true) == 0)
				{
					if (batch.ToString().Trim().Length > 0)
						batches.Add(batch.ToString());
					batch.Length = 0;
				}
				else
					batch.Append(line).Append('\n');
			}
			if (batch.ToString().Trim().Length > 0)
				batches.Add(batch.ToString());
			return (string[])batches.ToArray(typeof(string));
		}
	}
}
