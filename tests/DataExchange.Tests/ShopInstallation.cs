using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Misc.Configuration;

namespace DataExchange.Tests
{
	/// <summary>
	/// The shop database as a first start makes it: the Wizard runs installdb.sql (markers of
	/// installdb.sql.rep) on the SQL Server stand-in, the Designer then finds the database clean
	/// (InshopInstaller.CheckVersion) and installs it (InshopInstaller.RunInstall) from the UpgradeDB
	/// folder with the settings of config.xml, written with this run's folders.
	/// </summary>
	public class ShopInstallation
	{
		public const string DatabaseName = "InShopDataExchangeTests";
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";

		public readonly string Work = Path.Combine(Path.GetTempPath(), "DataExchange.Tests", Guid.NewGuid().ToString("N"));
		public readonly string ConfigPath;
		public readonly EnumVersionStatus StatusBeforeInstall;

		public static string Folder(string name)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
		}

		public static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		public ShopInstallation()
		{
			Directory.CreateDirectory(Work);
			ConfigPath = WriteConfig(DatabaseName);
			CreateDatabase(DatabaseName);
			InshopInstaller installer = new InshopInstaller(ConfigPath, "0", "admin", "demo");
			StatusBeforeInstall = installer.CheckVersion(1, 0, 0);
			installer.RunInstall("admin", "demo", 1, 0, 0);
		}

		/// <summary>config.xml of this run's folders with warehouse 0 in that database.</summary>
		public string WriteConfig(string database)
		{
			ConfigManager config = new ConfigManager();
			config.LoadConfig(Folder("config.xml"));
			config.WriteValue("Shop.Directories", "UpgradeDB", Folder("UpgradeDB"));
			config.WriteValue("Shop.Directories", "Bin", Folder(""));
			config.WriteValue("Shop.Directories.BusinessCore", "Config", Folder("config"));
			config.WriteValue("Shop.Exchange.Config", "ConfigFile", Folder(Path.Combine("config", "exchange_cfg.xml")));
			config.WriteValue("Shop.Exchange.Config", "DataDir", Path.Combine(Work, "Exchange"));
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER", Server);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME", database);
			string path = Path.Combine(Work, database + ".config.xml");
			config.SaveConfig(path);
			return path;
		}

		/// <summary>The Wizard's step: installdb.sql batch by batch (GO) on one connection, markers replaced.</summary>
		public static void CreateDatabase(string database)
		{
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + database + "]", new SqlParameter("@database", database));
			Hashtable markers = new Hashtable();
			foreach (string line in File.ReadAllLines(Folder(Path.Combine("UpgradeDB", "installdb.sql.rep"))))
				if (line.IndexOf('=') > 0)
					markers[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
			markers["<DBNAME>"] = database;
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

		/// <summary>The exchange as the client control starts it (config file, storeroom, login), with its protocol files.</summary>
		public MainExchanger CreateExchanger()
		{
			MainExchanger exchanger = new MainExchanger(ConfigPath, "0", "admin", "demo");
			string protocols = Path.Combine(Work, Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(protocols);
			exchanger.UserData.ProtocolPath = Path.Combine(protocols, "protocol.xml");
			return exchanger;
		}

		/// <summary>Starts one of the exchange's jobs and waits for its end (onExchangeCompleted).</summary>
		public static ResultData Run(MainExchanger exchanger, Action start)
		{
			ResultData result = null;
			using (System.Threading.ManualResetEvent done = new System.Threading.ManualResetEvent(false))
			{
				exchanger.onExchangeCompleted += r => { result = r; done.Set(); };
				start();
				if (!done.WaitOne(TimeSpan.FromMinutes(3)))
					throw new TimeoutException("The exchange did not finish.");
			}
			return result;
		}

		public static object Scalar(string sql, params SqlParameter[] parameters)
		{
			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
				return db.ExecuteScalar(CommandType.Text, sql, parameters);
		}
	}
}
