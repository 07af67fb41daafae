/*
 * Sets up the Designer for UI tests of the scheduler module. ShopDatabase is built once for the
 * "Designer" collection. It copies the scheduler and settings module assemblies into the test's
 * Modules folder, writes config.xml, rebuilds the database from UpgradeDB and saves one disabled
 * task. Designer then builds the infrastructure, languages, paths and module manager over that
 * config and a new business core, logs in, loads the modules and shows a form whose panel is every
 * module's client area. Tests find the scheduler's tree item, open it to get its control, and
 * dispose the Designer afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Modules.Scheduler;
using Xunit;

namespace InShop.Tests.SchedulerModule
{
	/// <summary>
	/// The shop database made once from the build's UpgradeDB folder on the SQL Server stand-in (the installer's
	/// steps) with one scheduled task, the programs' folder (Config\config.xml naming it, bin, Modules, Languages as
	/// the build lays them out) and the scheduler and settings modules copied into the test's Modules folder.
	/// </summary>
	public class ShopDatabase
	{
		public const string DatabaseName = "InShopSchedulerModuleTests";
		/// <summary>
		/// The seeded task's name is public so that tests can refer to that task.
		/// </summary>
		public const string SeededTask = "Obnova objednávek";
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";
		static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory;
		// The build's layout: out/tests/SchedulerModule.Tests/ next to out/bin, out/Modules, out/Languages.
		public static readonly string OutDir = Path.GetFullPath(Path.Combine(TestDir, "..", ".."));
		/// <summary>
		/// Modules and Config live under the test's own folder, so the Designer loads only the two
		/// modules copied there.
		/// </summary>
		public static readonly string ModulesDir = Path.Combine(TestDir, "Modules");
		public static readonly string ConfigFile = Path.Combine(TestDir, "Config", "config.xml");

		public static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		public ShopDatabase()
		{
			// Copies overwrite earlier ones, so a rerun picks up the latest build of both modules.
			Directory.CreateDirectory(ModulesDir);
			foreach (string module in new[] { "Quaretix.InShop.Designer.Modules.Scheduler.dll", "Quaretix.InShop.Designer.Modules.Settings.dll" })
				File.Copy(Path.Combine(OutDir, "Modules", module), Path.Combine(ModulesDir, module), true);
			Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
			// The settings file only names the database, so it can be written before the database
			// exists.
			File.WriteAllText(ConfigFile, Config());

			string upgradeDB = Path.Combine(TestDir, "UpgradeDB");
			// The installer's steps: drop any existing database, run installdb.sql with its
			// markers replaced, then run the object scripts and start data in one transaction.
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + DatabaseName + "]", new SqlParameter("@database", DatabaseName));
			Hashtable markers = new Hashtable();
			// Each name=value line becomes a marker split at the first '='; lines without '=' or
			// starting with it are skipped, and <DBNAME> is then forced to this database.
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
				// No DSG filter files are loaded here, unlike in the scheduler tests' database.
				string[,] startData = {
					{ "spInstallISObjectType", "isobjecttype.xml" }, { "spInstallDSGGrid", "DSG_Grid.xml" },
					{ "spInstallDSGGrid_Column", "DSG_GridColumn.xml" }, { "spInstallGlobalRestrictions", "GlobalRestrictions.xml" } };
				for (int i = 0; i < startData.GetLength(0); i++)
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(Path.Combine(upgradeDB, startData[i, 1]));
					db.ExecuteNonQuery(CommandType.StoredProcedure, startData[i, 0], new SqlParameter("@xmltext", doc.OuterXml));
				}
				db.ExecuteNonQuery(CommandType.StoredProcedure, "spInsertBasicAppData");
				db.CommitTransaction();
			}

			// The shop's scheduled task, switched off (the service leaves it alone).
			BusinessCore core = NewCore();
			core.Login("admin", "demo");
			AddTask(core, SeededTask, "RefreshOrders", DateTime.Now.AddDays(1), false);
		}

		/// <summary>The programs' settings: warehouse 0 the test database, its shop server the services stand-in or the given one.</summary>
		public static string Config(string shopAddress = "127.0.0.1:18080", string serverUser = "exchange", string serverPassword = "Exchange-Test-1")
		{
			// Directory values are relative paths. CS is a template whose %...% placeholders name
			// the keys beside it, and the Language key selects cs-CZ.
			return @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <section name=""Shop.Directories"">
    <key name=""Bin"" value=""bin"" /><key name=""Modules"" value=""Modules"" /><key name=""Languages"" value=""Languages"" />
    <key name=""Log"" value=""Log"" /><key name=""Temp"" value=""Temp"" /><key name=""Cache"" value=""Cache"" />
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
    <key name=""SQLSERVER"" value=""" + Server + @""" /><key name=""DATABASENAME"" value=""" + DatabaseName + @""" />
    <key name=""UID"" value=""inshop"" /><key name=""PWD"" value=""InShop-Test-1"" /><key name=""ShopName"" value=""InShop"" />
    <key name=""BusinessLayerUID"" value=""admin"" /><key name=""BusinessLayerPWD"" value=""demo"" />
  </section>
  <section name=""Shop.Connection.0"">
    <key name=""WWWAddress"" value=""" + shopAddress + @""" /><key name=""ServerUser"" value=""" + serverUser + @""" /><key name=""ServerPassword"" value=""" + serverPassword + @""" />
  </section>
  <section name=""Shop.Application""><key name=""Language"" value=""cs-CZ"" /></section>
  <section name=""SchedulerService""><key name=""CheckingInterval"" value=""1"" /><key name=""MaxProcessMemoryUsage"" value=""750"" /></section>
</configuration>";
		}

		/// <summary>A scheduled task as the module saves one: its parameters and its timing (hourly from the given start).</summary>
		public static ScheduledTask AddTask(BusinessCore core, string name, string taskIdent, DateTime start, bool enabled)
		{
			// Unlike the other AddTask, this one sets no Str1 or SendEmail and takes the enabled
			// flag from the caller.
			ScheduledTask task = new ScheduledTask(core);
			task.Name = name;
			task.TaskIdent = taskIdent;
			TaskTiming timing = new TaskTiming(core);
			timing.TimingType = TimingTypeEnum.Repeat;
			timing.Period = 1;
			timing.PeriodUnit = PeriodUnitEnum.Hour;
			timing.BaseDateTime = start;
			timing.Enabled = enabled;
			task.TaskTiming = timing;
			task.Save();
			return task;
		}

		/// <summary>
		/// A line that is only "go" in any case, with optional spaces, closes a batch. Empty
		/// batches are skipped, and any text after the last separator becomes a final batch.
		/// </summary>
		public static string[] Batches(string file)
		{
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

		/// <summary>A business core of its own over the test database.</summary>
		public static BusinessCore NewCore()
		{
			// The log folder is shared, while the cache gets a new GUID folder for each core, so
			// several cores never share cache files.
			string work = Path.Combine(Path.GetTempPath(), DatabaseName);
			Directory.CreateDirectory(Path.Combine(work, "Log"));
			LogObject log = new LogObject(true, Path.Combine(work, "Log"));
			CacheManager cache = new CacheManager(Path.Combine(work, "Cache", Guid.NewGuid().ToString("N")), null);
			DBEngine dbe = new DBEngine(ConnectionString(DatabaseName), log, null);
			Hashtable businessConfig = new Hashtable();
			// The business configuration is read from the build's bin\config, not from the test
			// folder.
			businessConfig.Add("ConfigPath", Path.Combine(OutDir, "bin", "config"));
			return new BusinessCore(dbe, log, cache, businessConfig);
		}
	}

	/// <summary>
	/// Tests in the "Designer" collection share one ShopDatabase, created before the first of them,
	/// and xUnit runs them one after another.
	/// </summary>
	[CollectionDefinition("Designer")]
	public class DesignerCollection : ICollectionFixture<ShopDatabase>
	{
	}

	/// <summary>
	/// The Designer as frmMain starts it (infrastructure over Config\config.xml, warehouse 0, login of the demo
	/// administrator, LoadModules) with its client area; an agenda is opened as the core does for a chosen tree item.
	/// The scheduler's task plug-in is found as in the installed layout, ..\Modules from the programs' bin.
	/// </summary>
	public class Designer : IDisposable
	{
		public readonly Form Form = new Form();
		public readonly Panel ClientPanel = new Panel();
		public readonly ModuleManager Manager = new ModuleManager();
		public DesignerInfrastructure Infrastructure;

		/// <summary>The Designer over the fixture's Config\config.xml, or over the given settings file.</summary>
		public Designer(string configFile = null)
		{
			// The current directory becomes the build's bin, as for an installed program, so paths
			// such as ..\Modules resolve inside the build tree.
			Environment.CurrentDirectory = Path.Combine(ShopDatabase.OutDir, "bin");
			ClientPanel.Dock = DockStyle.Fill;
			Form.Size = new System.Drawing.Size(1000, 700);
			Form.Controls.Add(ClientPanel);

			ConfigManager config = new ConfigManager();
			// Whatever settings file is given, the business core below always works on the
			// database's test database.
			config.LoadConfig(configFile ?? ShopDatabase.ConfigFile);
			BusinessCore core = ShopDatabase.NewCore();
			DBEngine dbe = core.DBEngineMod;
			LanguageManager languages = new LanguageManager();
			languages.LanguageDirectory = Path.Combine(ShopDatabase.OutDir, "Languages");
			languages.LoadLanguages();
			languages.SelectLanguage("cs-CZ");

			DesignerPaths paths = new DesignerPaths();
			// Two GetDirectoryName steps go from Config\config.xml up to the folder that holds
			// Config.
			paths.ApplicationRoot = Path.GetDirectoryName(Path.GetDirectoryName(configFile ?? ShopDatabase.ConfigFile));
			paths.Modules = ShopDatabase.ModulesDir;
			paths.Languages = languages.LanguageDirectory;
			Manager.ModulesDirectory = paths.Modules;
			Manager.CoreModuleName = "core";
			// Every module asks for its client area through this event and always gets the one
			// panel, whatever layout it asks for.
			Manager.OnClientAreaNeeded += delegate (object sender, DesignerModuleLayoutType layoutType, ref ScrollableControl clientArea)
			{
				clientArea = ClientPanel;
			};
			FormPlacementManager placement = new FormPlacementManager();
			placement.DBEngine = dbe;
			SQLConfig sqlConfig = new SQLConfig(dbe);
			placement.SQLConfig = sqlConfig;
			Infrastructure = new DesignerInfrastructure(dbe, core.LogModule, core.Cache, config, core, languages, paths, null, placement,
				sqlConfig, new GlobalUtils(), Manager);
			// The manager and the infrastructure refer to each other, and the infrastructure uses
			// the manager's invoker for calls between modules.
			Manager.DesignerInfrastructure = Infrastructure;
			Infrastructure.InterModuleMethodInvoker = Manager.InterModuleMethodInvoker;
			Infrastructure.WarehouseIndex = 0;
			// Login's result becomes the Designer's session. The nest and the SQL settings'
			// account ID are read from the core's session only after that.
			Infrastructure.Session = core.Login("admin", "demo");
			core.UserSession.UserNest = core.GetNest("Server");
			sqlConfig.AccountID = core.UserSession.IDAccount;
			sqlConfig.LoadConfig();
			// Modules are loaded last, once the login, session and SQL settings are in place.
			Manager.LoadModules();
			Form.Show();
		}

		public TreeItemInfo SchedulerItem()
		{
			// The item is matched by its exact tree label, and Find returns null when no loaded
			// module adds an item with that text.
			return Manager.TreeItems.Items.Find(i => i.Text == "Plánované úlohy");
		}

		/// <summary>The agenda's tree item chosen in the content panel: the core's ActivateModule shows its module.</summary>
		public UserControl Open(TreeItemInfo item)
		{
			// ShowModule must report success; the returned control is the client control of the
			// shown module's instance.
			Assert.True(Manager.ShowModule(item.ModuleID, item));
			return Manager.GetModuleInfo(item.ModuleID).ModuleInstance.ClientInstance;
		}

		public void Dispose()
		{
			// Module instances are disposed before the form that holds their panel.
			Manager.DisposeModuleInstances();
			Form.Dispose();
		}
	}
}
