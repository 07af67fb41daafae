/*
 * Prepares everything the exchange module tests need, once for the "Exchange designer" collection.
 * It creates the shop database the way the installer does, copies the module, the exchange
 * configurations and the Czech texts into the test folder, and starts ExchangeDesigner over that
 * database. It then launches the shop web services on two free loopback ports and waits until the
 * HTTP port accepts connections. Run executes a test-host scenario under mono in its own process
 * and returns its output, Scalar and ScalarIn query a database directly, and Dispose stops the
 * shop process before disposing the Designer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Misc.Configuration;
using Xunit;

namespace InShop.Tests.ExchangeModule
{
	/// <summary>
	/// The shop database made from the build's UpgradeDB folder on the SQL Server stand-in (the installer's steps), the
	/// test's layout (Modules\ with the Exchange module, ExchangeClient\ with the exchange configurations and the
	/// wizard's column definitions, bin\ with the test host) and the Designer started in this process over it.
	/// </summary>
	public class ExchangeDesignerFixture : IDisposable
	{
		public const string DatabaseName = "InShopExchangeModuleTests";
		/// <summary>
		/// CodeBase gives the assembly's location as a URI; its LocalPath's folder is the test
		/// folder.
		/// </summary>
		public static readonly string TestDir = Path.GetDirectoryName(new Uri(typeof(ExchangeDesignerFixture).Assembly.CodeBase).LocalPath);
		/// <summary>
		/// The build output folder, two levels above the test folder, holds UpgradeDB, Config,
		/// Languages and the ExchangeClient files.
		/// </summary>
		public static readonly string OutDir = Path.GetFullPath(Path.Combine(TestDir, "..", ".."));
		public static readonly string Work = Path.Combine(Path.GetTempPath(), DatabaseName);
		public readonly ExchangeDesigner Designer;
		/// <summary>The shop server stand-in of these tests (stubs/ShopWebServices): its hosting folder, its addresses.</summary>
		public static readonly string ShopRoot = Path.Combine(Work, "shop");
		/// <summary>
		/// The HTTP address first, then the FTP address, separated by ';'.
		/// </summary>
		public readonly string ShopAddresses;
		readonly Process shop;

		public ExchangeDesignerFixture()
		{
			// The database is created first, so the Designer below starts over a freshly installed
			// database.
			CreateDatabase(DatabaseName);
			string modules = Path.Combine(TestDir, "Modules");
			Directory.CreateDirectory(modules);
			// Copies overwrite, so a rerun over an existing test folder does not fail.
			File.Copy(Path.Combine(TestDir, "Quaretix.InShop.Designer.Modules.Exchange.dll"), Path.Combine(modules, "Quaretix.InShop.Designer.Modules.Exchange.dll"), true);
			Directory.CreateDirectory(Path.Combine(TestDir, "ExchangeClient"));
			foreach (string file in Directory.GetFiles(Path.Combine(OutDir, "ExchangeClient")))
				File.Copy(file, Path.Combine(TestDir, "ExchangeClient", Path.GetFileName(file)), true);
			// the exchange programs' texts (ExchangeClientControl reads <root>\languages)
			Directory.CreateDirectory(Path.Combine(TestDir, "languages"));
			File.Copy(Path.Combine(OutDir, "Languages", "Czech.dll"), Path.Combine(TestDir, "languages", "Czech.dll"), true);
			Designer = new ExchangeDesigner(DatabaseName, OutDir, modules, Work);
			int port = FreePort(), ftpPort = FreePort();
			// The shop's hosting folder is emptied, so the server starts without files from an
			// earlier run.
			if (Directory.Exists(ShopRoot))
				Directory.Delete(ShopRoot, true);
			shop = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(OutDir, "stubs", "ShopWebServices", "ShopWebServices.dll")
				+ "\" --http-port " + port + " --ftp-port " + ftpPort + " --root \"" + ShopRoot + "\"") { UseShellExecute = false });
			ShopAddresses = "127.0.0.1:" + port + ";127.0.0.1:" + ftpPort;
			// The loop polls up to 100 times, 100 ms apart (about ten seconds), and break leaves
			// it at the first successful connection. If the port never opens, the loop simply
			// ends.
			for (int i = 0; i < 100; i++)
				try
				{
					using (new System.Net.Sockets.TcpClient("127.0.0.1", port))
						break;
				}
				catch (System.Net.Sockets.SocketException)
				{
					System.Threading.Thread.Sleep(100);
				}
		}

		static int FreePort()
		{
			// Port 0 lets the system pick a free port; the listener is stopped again so the shop
			// process can bind it.
			System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			listener.Start();
			int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		/// <summary>The test host's scenario (a wizard of the module in its own process): its output lines.</summary>
		public string Run(string scenario, string path, string objectName = "", string database = DatabaseName)
		{
			// The scenario's working folder is Work\<scenario> for the default database, and
			// Work\<database>-<scenario> for any other, so runs against different databases keep
			// separate folders.
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(TestDir, "bin", "ExchangeModuleTestHost.exe") + "\" " + database
				+ " \"" + OutDir + "\" \"" + Path.Combine(Work, database == DatabaseName ? scenario : database + "-" + scenario) + "\" " + scenario + " \"" + path + "\" " + objectName);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			// MONO_IOMAP=all lets mono resolve Windows-style paths regardless of letter case and
			// backslashes.
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process process = Process.Start(start))
			{
				// The output is read asynchronously before the wait, so a full output pipe cannot
				// block the host while this process waits for it to exit.
				System.Threading.Tasks.Task<string> read = process.StandardOutput.ReadToEndAsync();
				// After four minutes the host is killed, and the exception carries whatever output
				// it had printed.
				if (!process.WaitForExit(240000))
				{
					process.Kill();
					throw new TimeoutException(scenario + ": " + read.Result);
				}
				return read.Result;
			}
		}

		/// <summary>A data store as the Designer's install makes it (the Wizard's installdb.sql, the first start's install).</summary>
		public static void CreateDatabase(string database)
		{
			string upgradeDB = Path.Combine(OutDir, "UpgradeDB");
			using (DBEngine master = new DBEngine(ExchangeDesigner.ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + database + "]", new SqlParameter("@database", database));
			Hashtable markers = new Hashtable();
			foreach (string line in File.ReadAllLines(Path.Combine(upgradeDB, "installdb.sql.rep")))
				if (line.IndexOf('=') > 0)
					markers[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
			// Set after the file is read, so it overrides any <DBNAME> the file defines. Keys are
			// replaced in Hashtable order, which is unspecified.
			markers["<DBNAME>"] = database;
			using (SqlConnection connection = new SqlConnection(ExchangeDesigner.ConnectionString("master")))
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
			// the first start's install steps (objects, install data: price lists, VAT rates ...)
			ConfigManager config = new ConfigManager();
			config.LoadConfig(Path.Combine(OutDir, "Config", "config.xml"));
			config.WriteValue("Shop.Directories", "UpgradeDB", upgradeDB);
			config.WriteValue("Shop.Directories", "Bin", Path.Combine(OutDir, "bin"));
			config.WriteValue("Shop.Directories.BusinessCore", "Config", Path.Combine(OutDir, "bin", "config"));
			config.WriteValue("Shop.Exchange.Config", "ConfigFile", Path.Combine(OutDir, "bin", "config", "exchange_cfg.xml"));
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER", ExchangeDesigner.Server);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME", database);
			string configPath = Path.Combine(Work, "install-" + database, "config.xml");
			Directory.CreateDirectory(Path.GetDirectoryName(configPath));
			config.SaveConfig(configPath);
			new InshopInstaller(configPath, "0", "admin", "demo").RunInstall("admin", "demo", 1, 0, 0);
			// the shop's mail addresses (the first-run wizard's page), which an upload needs
			using (DBEngine db = new DBEngine(ExchangeDesigner.ConnectionString(database)))
				db.ExecuteNonQuery(CommandType.Text, "INSERT INTO [TagPropertiesValues] ([intIDTagProperties], [intIDProfile], [strValue]) SELECT TP.[intIDTagProperties], P.[intIDProfile], N'obchod@example.com' "
					+ "FROM [TagProperties] TP INNER JOIN [Tag] T ON T.[intIDTag] = TP.[intIDTag] CROSS JOIN [LAY_Profile] P WHERE T.[strName] = N'MailBasic'");
		}

		/// <summary>The GO-separated batches of a script, as the installer splits them.</summary>
		static string[] Batches(string file)
		{
			// A line that is "go", ignoring case and surrounding whitespace, ends a batch; blank
			// batches are dropped, and a last batch with no GO after it is kept.
			List<string> batches = new List<string>();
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
			return batches.ToArray();
		}

		public static object Scalar(string sql, params SqlParameter[] parameters)
		{
			return ScalarIn(DatabaseName, sql, parameters);
		}

		public static object ScalarIn(string database, string sql, params SqlParameter[] parameters)
		{
			// Each call opens its own engine on the given database and disposes it once the value
			// has been read.
			using (DBEngine db = new DBEngine(ExchangeDesigner.ConnectionString(database)))
				return db.ExecuteScalar(CommandType.Text, sql, parameters);
		}

		public void Dispose()
		{
			// The shop process is killed and waited for before the Designer is disposed, so its
			// ports are free when Dispose returns.
			shop.Kill();
			shop.WaitForExit();
			Designer.Dispose();
		}
	}

	[CollectionDefinition("Exchange designer")]
	public class ExchangeDesignerCollection : ICollectionFixture<ExchangeDesignerFixture>
	{
	}
}
