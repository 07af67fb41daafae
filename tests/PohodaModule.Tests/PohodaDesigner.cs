using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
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
using Xunit;

namespace InShop.Tests.PohodaModule
{
	/// <summary>
	/// The shop database made once from the build's UpgradeDB folder on the SQL Server stand-in (the first-run Wizard's
	/// installdb.sql, then the first login's install), and the Pohoda connector module copied into the test's Modules folder.
	/// </summary>
	public class ShopDatabase
	{
		public const string DatabaseName = "InShopPohodaModuleTests";
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";

		// the test's folder (PohodaModuleTestHost.exe runs from its bin\)
		public static readonly string TestDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
			File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PohodaModuleTestHost.exe")) ? ".." : "."));
		// The build's layout: out/tests/PohodaModule.Tests/ next to out/Modules, out/Languages, out/Config, out/UpgradeDB, out/bin/config.
		public static readonly string OutDir = Path.GetFullPath(Path.Combine(TestDir, "..", ".."));
		public static readonly string ModulesDir = Path.Combine(TestDir, "Modules");

		public static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		public ShopDatabase()
		{
			Directory.CreateDirectory(ModulesDir);
			// with the wizard module its exchange wizard runs in
			foreach (string module in new[] { "Quaretix.InShop.Designer.Modules.PohodaConnectorModule.dll", "Quaretix.InShop.Designer.Modules.WizardModule.dll" })
				File.Copy(Path.Combine(OutDir, "Modules", module), Path.Combine(ModulesDir, module), true);

			// the exchange control's texts: <folder of the running exe>\..\languages (the test host's, in bin\)
			string languages = Directory.CreateDirectory(Path.Combine(TestDir, "languages")).FullName;
			File.Copy(Path.Combine(OutDir, "Languages", "Czech.dll"), Path.Combine(languages, "Czech.dll"), true);

			string upgradeDB = Path.Combine(OutDir, "UpgradeDB");
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + DatabaseName + "]", new SqlParameter("@database", DatabaseName));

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

			// the first login's install (InshopInstaller.RunInstall: objects, start data, the shop's modules)
			ConfigManager config = new ConfigManager();
			config.LoadConfig(Path.Combine(OutDir, "Config", "config.xml"));
			config.WriteValue("Shop.Directories", "UpgradeDB", upgradeDB);
			config.WriteValue("Shop.Directories", "Bin", Path.Combine(OutDir, "bin"));
			config.WriteValue("Shop.Directories.BusinessCore", "Config", Path.Combine(OutDir, "bin", "config"));
			config.WriteValue("Shop.Exchange.Config", "ConfigFile", Path.Combine(OutDir, "bin", "config", "exchange_cfg.xml"));
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER", Server);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME", DatabaseName);
			string configPath = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), DatabaseName, "install")).FullName, "config.xml");
			config.SaveConfig(configPath);
			new Quaretix.InShop.DataExchange.InshopInstaller(configPath, "0", "admin", "demo").RunInstall("admin", "demo", 1, 0, 0);
		}

		/// <summary>The GO-separated batches of a script, as the installer splits them.</summary>
		static string[] Batches(string file)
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
	}

	/// <summary>One database and one set of WinForms objects: the test classes run one after another.</summary>
	[CollectionDefinition("Designer")]
	public class DesignerCollection : ICollectionFixture<ShopDatabase>
	{
	}

	/// <summary>
	/// The Designer as frmMain starts it (CreateInfrastructure over the shipped Config/config.xml with warehouse 0
	/// pointed at the test database, login of the demo administrator, LoadModules) with its client area; an agenda
	/// is opened as the core's ActivateModule does it for a chosen tree item.
	/// </summary>
	public class Designer : IDisposable
	{
		public readonly Form Form = new Form();
		public readonly Panel ClientPanel = new Panel();
		public readonly ModuleManager Manager = new ModuleManager();
		public DesignerInfrastructure Infrastructure;

		public Designer()
		{
			ClientPanel.Dock = DockStyle.Fill;
			Form.Controls.Add(ClientPanel);

			ConfigManager config = new ConfigManager();
			config.LoadConfig(Path.Combine(ShopDatabase.OutDir, "Config", "config.xml"));
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER", ShopDatabase.Server);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME", ShopDatabase.DatabaseName);
			// the installation the exchange reads (<root>\Config\config.xml, its folders given whole: the running exe is the test host)
			string root = Path.Combine(Path.GetTempPath(), ShopDatabase.DatabaseName, "Root");
			config.WriteValue("Shop.Directories.BusinessCore", "Config", Path.Combine(ShopDatabase.OutDir, "bin", "config"));
			config.WriteValue("Shop.Exchange.Config", "ConfigFile", Path.Combine(ShopDatabase.OutDir, "bin", "config", "exchange_cfg.xml"));
			config.SaveConfig(Path.Combine(Directory.CreateDirectory(Path.Combine(root, "Config")).FullName, "config.xml"));
			Directory.CreateDirectory(Path.Combine(root, "exchangeclient"));
			foreach (string schema in Directory.GetFiles(Path.Combine(ShopDatabase.OutDir, "exchangeclient")))
				File.Copy(schema, Path.Combine(root, "exchangeclient", Path.GetFileName(schema)), true);

			BusinessCore core = NewCore();
			DBEngine dbe = core.DBEngineMod;
			LanguageManager languages = new LanguageManager();
			languages.LanguageDirectory = Path.Combine(ShopDatabase.OutDir, "Languages");
			languages.LoadLanguages();
			languages.SelectLanguage("cs-CZ");

			DesignerPaths paths = new DesignerPaths();
			paths.ApplicationRoot = root;
			paths.Temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), ShopDatabase.DatabaseName, "Temp")).FullName;
			paths.LocalUser = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), ShopDatabase.DatabaseName, "User")).FullName;
			paths.Modules = ShopDatabase.ModulesDir;
			paths.Languages = languages.LanguageDirectory;
			Manager.ModulesDirectory = paths.Modules;
			Manager.CoreModuleName = "core";
			Manager.OnClientAreaNeeded += delegate(object sender, DesignerModuleLayoutType layoutType, ref ScrollableControl clientArea)
			{
				clientArea = ClientPanel;
			};

			FormPlacementManager placement = new FormPlacementManager();
			placement.DBEngine = dbe;
			SQLConfig sqlConfig = new SQLConfig(dbe);
			placement.SQLConfig = sqlConfig;
			Infrastructure = new DesignerInfrastructure(dbe, core.LogModule, core.Cache, config, core, languages, paths, null, placement,
				sqlConfig, new GlobalUtils(), Manager);
			Manager.DesignerInfrastructure = Infrastructure;
			Infrastructure.InterModuleMethodInvoker = Manager.InterModuleMethodInvoker;
			Infrastructure.WarehouseIndex = 0;

			Infrastructure.Session = core.Login("admin", "demo");
			core.UserSession.UserNest = core.GetNest("Server");
			sqlConfig.AccountID = core.UserSession.IDAccount;
			sqlConfig.LoadConfig();
			// SetActiveLanguage (the default profile and its default language), SetDefaultCurrency (the root currency)
			core.ActiveProfile = new Quaretix.InShop.LayoutModule.LayoutModule(dbe, core.LogModule, core.Cache, core).GetDefaultProfile();
			Infrastructure.DefaultLanguage = core.GetDefaultLanguage();
			Infrastructure.ActiveLanguage = Infrastructure.DefaultLanguage;
			Manager.LoadModules();
			Form.Show();
		}

		/// <summary>A business core of its own over the test database (what another Designer or the shop reads).</summary>
		public static BusinessCore NewCore()
		{
			string work = Path.Combine(Path.GetTempPath(), ShopDatabase.DatabaseName);
			Directory.CreateDirectory(Path.Combine(work, "Log"));
			LogObject log = new LogObject(true, Path.Combine(work, "Log"));
			// each core its own cache: what one stores, another reads from the database
			CacheManager cache = new CacheManager(Path.Combine(work, "Cache", Guid.NewGuid().ToString("N")), null);
			DBEngine dbe = new DBEngine(ShopDatabase.ConnectionString(ShopDatabase.DatabaseName), log, null);
			Hashtable businessConfig = new Hashtable();
			businessConfig.Add("ConfigPath", Path.Combine(ShopDatabase.OutDir, "bin", "config"));
			return new BusinessCore(dbe, log, cache, businessConfig);
		}

		/// <summary>The agenda's tree item chosen in the content panel: the core's ActivateModule shows its module.</summary>
		public UserControl Open(TreeItemInfo item)
		{
			Assert.True(Manager.ShowModule(item.ModuleID, item));
			return Manager.GetModuleInfo(item.ModuleID).ModuleInstance.ClientInstance;
		}

		public void Dispose()
		{
			// unsaved changes: the agenda asks before it closes; the question is dismissed
			Timer timer = new Timer() { Interval = 200 };
			timer.Tick += delegate
			{
				foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToArray())
					dialog.Close();
			};
			timer.Start();
			Manager.DisposeModuleInstances();
			timer.Dispose();
			Form.Dispose();
		}
	}
}
