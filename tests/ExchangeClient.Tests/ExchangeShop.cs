using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Text;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Misc.Configuration;
using Xunit;

namespace ExchangeClient.Tests
{
	/// <summary>
	/// An installation as the build lays it out (bin with the programs and config\, Config\config.xml,
	/// languages\, ExchangeClient\), copied into a folder of this run, with its shop database installed
	/// on the SQL Server stand-in the way a first start does (installdb.sql, InshopInstaller.RunInstall).
	/// The programs find their files next to the running executable, so the tests start them from here.
	/// </summary>
	public class ExchangeShop
	{
		public const string DatabaseName = "InShopExchangeClientTests";
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";

		public readonly string Root = Path.Combine(Path.GetTempPath(), "ExchangeClient.Tests", Guid.NewGuid().ToString("N"));
		public string Bin { get { return Path.Combine(Root, "bin"); } }
		public string ConfigPath { get { return Path.Combine(Root, "Config", "config.xml"); } }

		public static string Folder(string name)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
		}

		public static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		public ExchangeShop()
		{
			Copy(AppDomain.CurrentDomain.BaseDirectory, Bin);
			Copy(Folder("config"), Path.Combine(Bin, "config"));
			Copy(Folder("ExchangeClient"), Path.Combine(Root, "ExchangeClient"));
			Directory.CreateDirectory(Path.Combine(Root, "languages"));
			File.Copy(Folder("Czech.dll"), Path.Combine(Root, "languages", "Czech.dll"));

			ConfigManager config = new ConfigManager();
			config.LoadConfig(Folder("config.xml"));
			config.WriteValue("Shop.Directories", "UpgradeDB", Folder("UpgradeDB"));
			config.WriteValue("Shop.Directories", "Bin", Path.GetFullPath(Folder(Path.Combine("..", "..", "bin"))));
			config.WriteValue("Shop.Directories.BusinessCore", "Config", Path.Combine(Bin, "config"));
			config.WriteValue("Shop.Exchange.Config", "ConfigFile", Path.Combine(Bin, "config", "exchange_cfg.xml"));
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER", Server);
			Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
			config.SaveConfig(ConfigPath);

			CreateDatabase();
			new InshopInstaller(ConfigPath, "0", "admin", "demo").RunInstall("admin", "demo", 1, 0, 0);
		}

		static void Copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from))
				File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
		}

		/// <summary>The Wizard's step: installdb.sql batch by batch (GO) on one connection, markers replaced.</summary>
		static void CreateDatabase()
		{
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + DatabaseName + "]", new SqlParameter("@database", DatabaseName));
			Hashtable markers = new Hashtable();
			foreach (string line in File.ReadAllLines(Folder(Path.Combine("UpgradeDB", "installdb.sql.rep"))))
				if (line.IndexOf('=') > 0)
					markers[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
			markers["<DBNAME>"] = DatabaseName;
			using (SqlConnection connection = new SqlConnection(ConnectionString("master")))
			{
				connection.Open();
				StringBuilder batch = new StringBuilder();
				foreach (string line in File.ReadAllLines(Folder(Path.Combine("UpgradeDB", "installdb.sql"))))
				{
					if (string.Compare(line.Trim(), "go", true) != 0)
					{
						batch.Append(line).Append('\n');
						continue;
					}
					foreach (string marker in markers.Keys)
						batch.Replace(marker, (string)markers[marker]);
					if (batch.ToString().Trim().Length > 0)
						using (SqlCommand command = new SqlCommand(batch.ToString(), connection))
							command.ExecuteNonQuery();
					batch.Length = 0;
				}
			}
		}

		/// <summary>Writes a DataExchange setting (config\DataExchangeSettings.ini of the installation; a later
		/// key wins); null: the shipped settings again.</summary>
		public void Setting(string section, string key, string value)
		{
			string ini = Path.Combine(Bin, "config", "DataExchangeSettings.ini");
			if (section == null)
				File.Copy(Folder(Path.Combine("config", "DataExchangeSettings.ini")), ini, true);
			else
				File.AppendAllText(ini, "[" + section + "]\r\n" + key + "=" + value + "\r\n");
		}

		/// <summary>Starts a program of the installation (mono, under this test run's display) and waits for its end.</summary>
		public int Run(string program, string arguments, out string output)
		{
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, program) + "\" " + arguments);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			start.WorkingDirectory = Bin;
			using (Process process = Process.Start(start))
			{
				System.Threading.Tasks.Task<string> read = process.StandardOutput.ReadToEndAsync();
				if (!process.WaitForExit(180000))
				{
					process.Kill();
					throw new TimeoutException(program + " " + arguments + " did not end.");
				}
				output = read.Result;
				return process.ExitCode;
			}
		}

		public static object Scalar(string sql, params SqlParameter[] parameters)
		{
			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
				return db.ExecuteScalar(CommandType.Text, sql, parameters);
		}
	}

	[CollectionDefinition("Exchange shop")]
	public class ExchangeShopCollection : ICollectionFixture<ExchangeShop>
	{
	}
}
