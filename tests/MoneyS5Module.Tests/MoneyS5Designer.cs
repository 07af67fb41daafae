/*
 * Sets up, once per test collection, a Designer running in this process over real SQL Server
 * databases. Unless Hosted is set, the constructor first calls Prepare. Prepare wipes the work
 * folder under the temp path and rebuilds the shop database from the build's install script and
 * installer. It rebuilds the accounting database from MoneyS5Db.sql plus seed rows, and copies
 * module DLLs, exchange client files and a language DLL into place. The constructor then builds
 * the log, cache, database engine, languages and business core, and joins them with the
 * ModuleManager through a DesignerInfrastructure. It logs in, takes the profile's default language
 * and loads the modules. RunHost starts the separate host executable and returns what it printed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Logging;
using Xunit;

namespace InShop.Tests.MoneyS5Module
{
	/// <summary>
	/// The shop database made by the installer from the build's UpgradeDB folder on the SQL Server stand-in, a Money S5
	/// database (stubs/MoneyS5Db) with two e-shops beside it, and the Designer started in this process as frmMain does
	/// it: config, business core, Czech texts, login of the demo administrator, ModuleManager loading the Money S5
	/// module and the wizard framework from a Modules folder.
	/// </summary>
	public class MoneyS5Designer : IDisposable
	{
		public const string DatabaseName = "InShopMoneyS5ModuleTests";
		public const string MoneyS5Database = "InShopMoneyS5ModuleTests_S5";
		public const string Shop = "E5E5E5E5-0000-4000-8000-000000000001";
		public static readonly Guid ModuleID = new Guid("9E9151BD-67BE-4F8B-9D02-A5AD5BCBF069");
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";
		/// <summary>
		/// CodeBase is a file URI, so it goes through Uri.LocalPath to become a plain path before
		/// its folder is taken; the Modules, languages and bin folders used below all sit under it.
		/// </summary>
		public static string TestDir = Path.GetDirectoryName(new Uri(typeof(MoneyS5Designer).Assembly.CodeBase).LocalPath);
		/// <summary>In the test host (bin\ of the test folder): the Designer only, over what the tests prepared.</summary>
		public static bool Hosted;
		static string OutDir { get { return Path.GetFullPath(Path.Combine(TestDir, "..", "..")); } }
		/// <summary>
		/// The folder is fixed by the database name rather than made per run, so a host process
		/// started later finds the same Log, Cache, User and Temp folders; Prepare deletes it whole
		/// on each non-hosted start.
		/// </summary>
		public static readonly string Work = Path.Combine(Path.GetTempPath(), DatabaseName);

		public readonly Form Form = new Form();
		public readonly Panel ClientPanel = new Panel();
		public readonly ModuleManager Manager = new ModuleManager();
		public readonly DesignerInfrastructure Infrastructure;

		public static string ConnectionString(string database)
		{
			// Multiple active result sets are switched on, so one connection can hold several open
			// readers; every database on Server is reached with the same login.
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1;MultipleActiveResultSets=True";
		}

		public MoneyS5Designer()
		{
			string modules = Path.Combine(TestDir, "Modules");
			// In a hosted process the databases, the modules folder and the work folders must
			// already exist, so only the Designer itself is built below.
			if (!Hosted)
				Prepare(modules);
			// An in-memory configuration rebuilt from the build's config.xml; Prepare saves the
			// same values to disk, but the infrastructure gets this object.
			ConfigManager config = Config();

			ClientPanel.Dock = DockStyle.Fill;
			Form.Controls.Add(ClientPanel);
			LogObject log = new LogObject(true, Path.Combine(Work, "Log"));
			CacheManager cache = new CacheManager(Path.Combine(Work, "Cache"), null);
			DBEngine dbe = new DBEngine(ConnectionString(DatabaseName), log, null);
			LanguageManager languages = new LanguageManager();
			languages.LanguageDirectory = Path.Combine(OutDir, "Languages");
			languages.LoadLanguages();
			languages.SelectLanguage("cs-CZ");
			Hashtable businessConfig = new Hashtable();
			businessConfig.Add("ConfigPath", Path.Combine(OutDir, "bin", "config"));
			BusinessCore core = new BusinessCore(dbe, log, cache, businessConfig);

			DesignerPaths paths = new DesignerPaths();
			paths.ApplicationRoot = Work;
			paths.LocalUser = Path.Combine(Work, "User");
			paths.Temp = Path.Combine(Work, "Temp");
			paths.Modules = modules;
			paths.Languages = languages.LanguageDirectory;
			Manager.ModulesDirectory = modules;
			Manager.CoreModuleName = "core";
			Manager.CoreModuleUniqueID = new Guid("D40896FB-AA00-49a7-8EC1-ECAE60CABE7B");
			// Every module is handed the one fill-docked panel, whatever layout type it asks for.
			Manager.OnClientAreaNeeded += delegate(object sender, DesignerModuleLayoutType layoutType, ref ScrollableControl clientArea)
			{
				clientArea = ClientPanel;
			};
			Manager.MenuStrip = new MenuStrip();
			SQLConfig sqlConfig = new SQLConfig(dbe);
			FormPlacementManager placement = new FormPlacementManager();
			placement.DBEngine = dbe;
			placement.SQLConfig = sqlConfig;
			Infrastructure = new DesignerInfrastructure(dbe, log, cache, config, core, languages, paths, null, placement,
				sqlConfig, new GlobalUtils(), Manager);
			// The manager and the infrastructure refer to each other, so both links are set once
			// the infrastructure exists and before any module is loaded.
			Manager.DesignerInfrastructure = Infrastructure;
			Infrastructure.InterModuleMethodInvoker = Manager.InterModuleMethodInvoker;
			Infrastructure.WarehouseIndex = 0;

			// Login comes first because SQLConfig loads its settings for the account ID taken from
			// the session it opens, and LoadConfig must follow that assignment.
			Infrastructure.Session = core.Login("admin", "demo");
			core.UserSession.UserNest = core.GetNest("Server");
			sqlConfig.AccountID = core.UserSession.IDAccount;
			sqlConfig.LoadConfig();
			LayoutModule layout = new LayoutModule(dbe, log, cache, core);
			// The active profile has to be set before its languages are read. If no profile
			// language is marked default, both languages stay unset; if several are, the last one
			// wins.
			core.ActiveProfile = layout.GetDefaultProfile();
			ProfileLanguageCollection profileLanguages = ((Profile)core.ActiveProfile).ProfileLanguages;
			for (int i = 0; i < profileLanguages.Count; i++)
				if (profileLanguages[i].IsDefault)
					Infrastructure.ActiveLanguage = Infrastructure.DefaultLanguage = profileLanguages[i].Language;
			Manager.LoadModules();
			Manager.CreateMenuItems();
			Form.Show();
		}

		static void Prepare(string modules)
		{
			// The whole work folder goes first, before CreateShopDatabase writes its install
			// config into it, so nothing from an earlier run survives.
			if (Directory.Exists(Work))
				Directory.Delete(Work, true);
			CreateShopDatabase();
			CreateMoneyS5Database();
			Directory.CreateDirectory(modules);
			foreach (string dll in new[] { "Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.dll", "Quaretix.InShop.Designer.Modules.WizardModule.dll" })
				File.Copy(Path.Combine(OutDir, "Modules", dll), Path.Combine(modules, dll), true);
			foreach (string dir in new[] { "Config", "User", "Log", "Temp", "exchangeclient" })
				Directory.CreateDirectory(Path.Combine(Work, dir));
			// These copies have no overwrite flag, which works only because exchangeclient was
			// recreated empty just above; a file already there would make File.Copy throw.
			foreach (string file in Directory.GetFiles(Path.Combine(OutDir, "exchangeclient")))
				File.Copy(file, Path.Combine(Work, "exchangeclient", Path.GetFileName(file)));
			Config().SaveConfig(Path.Combine(Work, "Config", "config.xml"));
			// the exchange's texts, which ExchangeClientControl reads from languages\ beside the host's bin\
			Directory.CreateDirectory(Path.Combine(TestDir, "languages"));
			File.Copy(Path.Combine(OutDir, "Languages", "Czech.dll"), Path.Combine(TestDir, "languages", "Czech.dll"), true);
		}

		/// <summary>The test host (bin\MoneyS5ModuleTestHost.exe) running jobs of the module; its output. A host still running
		/// after two minutes a job is killed.</summary>
		public static string RunHost(string jobs)
		{
			System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + Path.Combine(TestDir, "bin", "MoneyS5ModuleTestHost.exe") + "\" " + jobs);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (System.Diagnostics.Process host = System.Diagnostics.Process.Start(start))
			{
				// Reading starts before the wait so the host cannot stall on a full output pipe
				// while this process waits for it to exit.
				System.Threading.Tasks.Task<string> output = host.StandardOutput.ReadToEndAsync();
				// Each space-separated word of jobs adds 60 seconds: "a b" gives 120000 × 2 / 2 =
				// 120000 ms, and four words give 240000 ms.
				bool ended = host.WaitForExit(120000 * jobs.Split(' ').Length / 2);
				if (!ended)
					host.Kill();
				// the host's output ends with it; all it wrote, or that it wrote nothing readable
				string written = output.Wait(10000) ? output.Result : "no output";
				return ended ? written : written + "\ntimeout";
			}
		}

		static ConfigManager Config()
		{
			ConfigManager config = new ConfigManager();
			config.LoadConfig(Path.Combine(OutDir, "Config", "config.xml"));
			config.WriteValue("Shop.Directories", "UpgradeDB", Path.Combine(OutDir, "UpgradeDB"));
			config.WriteValue("Shop.Directories", "Bin", Path.Combine(OutDir, "bin"));
			config.WriteValue("Shop.Directories.BusinessCore", "Config", Path.Combine(OutDir, "bin", "config"));
			config.WriteValue("Shop.Exchange.Config", "ConfigFile", Path.Combine(OutDir, "bin", "config", "exchange_cfg.xml"));
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER", Server);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME", DatabaseName);
			return config;
		}

		/// <summary>The shop database as the installer makes it (installdb.sql, then the first start's install steps).</summary>
		static void CreateShopDatabase()
		{
			Hashtable markers = new Hashtable();
			// Each line of the form key=value becomes a marker with both sides trimmed, and a
			// later key overrides an earlier one; a line without '=' or starting with it is
			// skipped.
			foreach (string line in File.ReadAllLines(Path.Combine(OutDir, "UpgradeDB", "installdb.sql.rep")))
				if (line.IndexOf('=') > 0)
					markers[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
			markers["<DBNAME>"] = DatabaseName;
			// DB_ID takes the name as a parameter, but DROP DATABASE cannot take a parameter for
			// its target, so the constant name goes into the text in brackets.
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + DatabaseName + "]", new SqlParameter("@database", DatabaseName));
			List<string> batches = new List<string>();
			foreach (string batch in Batches(Path.Combine(OutDir, "UpgradeDB", "installdb.sql")))
			{
				StringBuilder sql = new StringBuilder(batch);
				foreach (string marker in markers.Keys)
					sql.Replace(marker, (string)markers[marker]);
				batches.Add(sql.ToString());
			}
			// Run against master because the test database was dropped just above and cannot be
			// the connection's catalog; all batches share that one connection.
			Run("master", batches.ToArray());
			string configPath = Path.Combine(Work, "install", "config.xml");
			Directory.CreateDirectory(Path.GetDirectoryName(configPath));
			Config().SaveConfig(configPath);
			new InshopInstaller(configPath, "0", "admin", "demo").RunInstall("admin", "demo", 1, 0, 0);
		}

		/// <summary>A Money S5 company with two e-shops, their price lists, languages and delivery/payment pairs.</summary>
		static void CreateMoneyS5Database()
		{
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + MoneyS5Database + "]", new SqlParameter("@database", MoneyS5Database));
			Run("master", "CREATE DATABASE [" + MoneyS5Database + "]");
			Run(MoneyS5Database, new List<string>(Batches(Path.Combine(TestDir, "MoneyS5Db.sql"))).ToArray());
			// One batch with @shop bound to Shop. The first e-shop gets a default price list, two
			// price lists, a language, two delivery/payment pairs and the company link; the second
			// has only its own row with a null default price list.
			Run(MoneyS5Database, @"INSERT INTO S5_Obchod (ID, Kod, Nazev, TypCen, VychoziCenik_ID) VALUES
	(@shop, N'ESHOP', N'Hlavní e-shop', 1, 'C1C1C1C1-0000-4000-8000-000000000001'),
	('E5E5E5E5-0000-4000-8000-000000000002', N'VO', N'Velkoobchod', 0, NULL)
INSERT INTO S5_Cenik (ID, Obchod_ID, Nazev) VALUES
	('C1C1C1C1-0000-4000-8000-000000000001', @shop, N'Základní'),
	('C1C1C1C1-0000-4000-8000-000000000002', @shop, N'Akce')
INSERT INTO S5_ObchodJazyk (Obchod_ID, Kod, Nazev) VALUES (@shop, N'cs', N'Čeština')
INSERT INTO S5_ZpusobDopravy (ID, Nazev) VALUES ('D0D0D0D0-0000-4000-8000-000000000001', N'PPL'), ('D0D0D0D0-0000-4000-8000-000000000002', N'Česká pošta')
INSERT INTO S5_ZpusobPlatby (ID, Nazev) VALUES ('B0B0B0B0-0000-4000-8000-000000000001', N'Dobírka'), ('B0B0B0B0-0000-4000-8000-000000000002', N'Převodem')
INSERT INTO S5_DopravaPlatba (ID, Obchod_ID, ZpusobDopravy_ID, ZpusobPlatby_ID) VALUES
	('DB000000-0000-4000-8000-000000000001', @shop, 'D0D0D0D0-0000-4000-8000-000000000001', 'B0B0B0B0-0000-4000-8000-000000000001'),
	('DB000000-0000-4000-8000-000000000002', @shop, 'D0D0D0D0-0000-4000-8000-000000000002', 'B0B0B0B0-0000-4000-8000-000000000002')
INSERT INTO S5_Firma (ID, Nazev, ICO, DIC, Ulice, Misto, PSC, Email, Telefon, Zmeneno) VALUES
	('F0000000-0000-4000-8000-000000000001', N'Dřevo Novák s.r.o.', N'12345678', N'CZ12345678', N'Dlouhá 12', N'Praha', N'11000', N'novak@drevo.cz', N'+420603123456', '2024-03-01T10:00:00')
INSERT INTO S5_FirmaObchod (Firma_ID, Obchod_ID) VALUES ('F0000000-0000-4000-8000-000000000001', @shop)", new SqlParameter("@shop", Shop));
		}

		/// <summary>The batches one after another on one connection (a USE in one holds for the next).</summary>
		public static void Run(string database, params string[] batches)
		{
			// Each batch is its own command on the same open connection. The first one that fails
			// throws and the rest never run, while those before it stay done, since no transaction
			// wraps them.
			using (SqlConnection connection = new SqlConnection(ConnectionString(database)))
			{
				connection.Open();
				foreach (string sql in batches)
					using (SqlCommand command = new SqlCommand(sql, connection))
						command.ExecuteNonQuery();
			}
		}

		/// <summary>One batch with its parameters.</summary>
		public static void Run(string database, string sql, params SqlParameter[] parameters)
		{
			using (SqlConnection connection = new SqlConnection(ConnectionString(database)))
			using (SqlCommand command = new SqlCommand(sql, connection))
			{
				command.Parameters.AddRange(parameters);
				connection.Open();
				command.ExecuteNonQuery();
			}
		}

		/// <summary>The GO-separated batches of a script, as the installer splits them.</summary>
		static IEnumerable<string> Batches(string file)
		{
			StringBuilder batch = new StringBuilder();
			foreach (string line in File.ReadAllLines(file))
			{
				// A line that is just "go", in any case and with any blanks around it, ends a
				// batch and is dropped; blank batches are skipped, so the lines a, GO, (empty),
				// GO, b give "a\n" and "b\n".
				if (string.Compare(line.Trim(), "go", true) == 0)
				{
					if (batch.ToString().Trim().Length > 0)
						yield return batch.ToString();
					batch.Length = 0;
				}
				else
					batch.Append(line).Append('\n');
			}
			// The text after the last separator is a batch too, so a script need not end in GO.
			if (batch.ToString().Trim().Length > 0)
				yield return batch.ToString();
		}

		public void Dispose()
		{
			Form.Dispose();
		}
	}

	/// <summary>
	/// xUnit builds one MoneyS5Designer for all test classes in this collection before the first of
	/// them runs and disposes it after the last, so the databases are prepared once per run.
	/// </summary>
	[CollectionDefinition("Money S5 designer")]
	public class MoneyS5DesignerCollection : ICollectionFixture<MoneyS5Designer>
	{
	}
}
