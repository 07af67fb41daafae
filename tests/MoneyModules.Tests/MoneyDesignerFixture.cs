/*
 * Builds a complete Designer in this process for module tests. With install, it recreates the shop
 * database from the install script and the installer's first-start steps, and it copies the
 * accounting program's data and executable into the work folder. In every case it copies the two
 * module DLLs, writes a config pointing at the build output and creates the Designer objects in
 * dependency order. It then logs in, loads the SQL config for that account, picks the default
 * profile and its default language, loads the modules and shows the form. Dispose closes only the
 * form.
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

namespace InShop.Tests.MoneyModules
{
	/// <summary>
	/// The shop database made from the build's UpgradeDB folder on the SQL Server stand-in (the installer's steps), a
	/// Money S3 installation (the stand-in program with the agenda ABC, year 2024) in a temporary folder, and the
	/// Designer started in this process as frmMain does it: config, business core, Czech texts, login of the demo
	/// administrator, ModuleManager loading the Money module and the wizard framework from a Modules folder.
	/// </summary>
	public class MoneyDesignerFixture : IDisposable
	{
		/// <summary>The database (and work folder) of this process; the exchange runs' host program is given its own.</summary>
		public static readonly string DatabaseName = Environment.GetEnvironmentVariable("INSHOP_MONEY_DB") ?? "InShopMoneyModulesTests";
		public static readonly Guid MoneyID = new Guid("5C0D7E21-8A4B-4F3C-9E61-2B7A90D4C318");
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";
		/// <summary>
		/// CodeBase gives the assembly's build location rather than a shadow-copy folder, so the
		/// test data and executable beside it are found.
		/// </summary>
		public static readonly string TestDir = Path.GetDirectoryName(new Uri(typeof(MoneyDesignerFixture).Assembly.CodeBase).LocalPath);
		/// <summary>
		/// Two levels above the test folder is the build output that holds Modules, Config,
		/// UpgradeDB, Languages and bin.
		/// </summary>
		public static readonly string OutDir = Path.GetFullPath(Path.Combine(TestDir, "..", ".."));
		/// <summary>
		/// The work folder is named after the database, so a different INSHOP_MONEY_DB also gets a
		/// separate folder.
		/// </summary>
		public static readonly string Work = Path.Combine(Path.GetTempPath(), DatabaseName);

		public readonly Form Form = new Form();
		public readonly Panel ClientPanel = new Panel();
		public readonly ModuleManager Manager = new ModuleManager();
		public readonly DesignerInfrastructure Infrastructure;
		/// <summary>The stand-in Money S3 program (its data root with the agenda ABC beside it).</summary>
		public readonly string MoneyAppPath;

		public static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1;MultipleActiveResultSets=True";
		}

		public MoneyDesignerFixture() : this(true)
		{
		}

		/// <summary>Without <paramref name="install"/>, the Designer starts again over the database and Money of an earlier start.</summary>
		internal MoneyDesignerFixture(bool install)
		{
			// This is set in both modes, so a restart without install finds the program copied by
			// an earlier start.
			MoneyAppPath = Path.Combine(Work, "Money", "Program", "MoneyS3.exe");
			if (install)
			{
				// A full install starts from an empty work folder, and CreateDatabase drops any
				// earlier database of the same name.
				if (Directory.Exists(Work))
					Directory.Delete(Work, true);
				CreateDatabase();
				InstallMoney();
			}
			string modules = Path.Combine(TestDir, "Modules");
			Directory.CreateDirectory(modules);
			foreach (string dll in new[] { "Quaretix.InShop.Designer.Modules.MoneyConnectorModule.dll", "Quaretix.InShop.Designer.Modules.WizardModule.dll" })
				File.Copy(Path.Combine(OutDir, "Modules", dll), Path.Combine(modules, dll), true);
			Directory.CreateDirectory(Path.Combine(Work, "Config"));
			Directory.CreateDirectory(Path.Combine(Work, "User"));
			Directory.CreateDirectory(Path.Combine(Work, "Log"));
			Directory.CreateDirectory(Path.Combine(Work, "Temp"));
			CopyTree(Path.Combine(OutDir, "exchangeclient"), Path.Combine(Work, "exchangeclient"));

			ConfigManager config = new ConfigManager();
			config.LoadConfig(Path.Combine(OutDir, "Config", "config.xml"));
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER", Server);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME", DatabaseName);
			config.WriteValue("Shop.Directories.BusinessCore", "Config", Path.Combine(OutDir, "bin", "config"));
			config.WriteValue("Shop.Exchange.Config", "ConfigFile", Path.Combine(OutDir, "bin", "config", "exchange_cfg.xml"));
			// The config is saved to the work folder; the build's config.xml is only read.
			config.SaveConfig(Path.Combine(Work, "Config", "config.xml"));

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
			// Every layout type gets the same docked panel.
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
			Manager.DesignerInfrastructure = Infrastructure;
			Infrastructure.InterModuleMethodInvoker = Manager.InterModuleMethodInvoker;
			Infrastructure.WarehouseIndex = 0;

			// Login comes before the account-dependent steps, because sqlConfig needs the
			// session's account ID before LoadConfig.
			Infrastructure.Session = core.Login("admin", "demo");
			core.UserSession.UserNest = core.GetNest("Server");
			sqlConfig.AccountID = core.UserSession.IDAccount;
			sqlConfig.LoadConfig();
			LayoutModule layout = new LayoutModule(dbe, log, cache, core);
			// The default profile must be active before its languages are read. If several
			// languages are marked default, the last one wins; if none is, ActiveLanguage and
			// DefaultLanguage stay as they were.
			core.ActiveProfile = layout.GetDefaultProfile();
			ProfileLanguageCollection profileLanguages = ((Profile)core.ActiveProfile).ProfileLanguages;
			for (int i = 0; i < profileLanguages.Count; i++)
				if (profileLanguages[i].IsDefault)
					Infrastructure.ActiveLanguage = Infrastructure.DefaultLanguage = profileLanguages[i].Language;
			// Modules load only after the infrastructure and languages are set, and menu items are
			// created from the loaded modules.
			Manager.LoadModules();
			Manager.CreateMenuItems();
			Form.Show();
		}

		/// <summary>The stand-in Money S3 installed as MoneyConnectors.Tests' MoneyS3Site does it.</summary>
		void InstallMoney()
		{
			string root = Path.Combine(Work, "Money");
			CopyTree(Path.Combine(TestDir, "Data", "MoneyS3"), root);
			// CopyTree must run first because the Program folder of MoneyAppPath comes from the
			// copied data, and File.Copy throws if that folder is missing.
			File.Copy(Path.Combine(TestDir, "MoneyS3.exe"), MoneyAppPath);
			foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
				if (Path.GetExtension(file).ToUpperInvariant() == ".INI")
					File.WriteAllText(file, File.ReadAllText(file, Encoding.UTF8).Replace("%DIR%", root), Encoding.GetEncoding("windows-1250"));
		}

		/// <summary>
		/// Copies subfolders depth first, then files, overwriting any files already in the target.
		/// </summary>
		static void CopyTree(string source, string target)
		{
			Directory.CreateDirectory(target);
			foreach (string dir in Directory.GetDirectories(source))
				CopyTree(dir, Path.Combine(target, Path.GetFileName(dir)));
			foreach (string file in Directory.GetFiles(source))
				File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
		}

		static void CreateDatabase()
		{
			string upgradeDB = Path.Combine(OutDir, "UpgradeDB");
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + DatabaseName + "]", new SqlParameter("@database", DatabaseName));
			Hashtable markers = new Hashtable();
			// Each key=value line of the .rep file becomes a marker, and a line with no '=' or
			// with '=' as its first character is skipped. <DBNAME> is set afterwards, so this
			// process's database name wins over any value in the file.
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
					// Markers are replaced in each batch before it runs against master.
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
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER", Server);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME", DatabaseName);
			// The install config goes into its own folder, so it does not replace the Designer's
			// config written later to Work/Config.
			string configPath = Path.Combine(Work, "install", "config.xml");
			Directory.CreateDirectory(Path.GetDirectoryName(configPath));
			config.SaveConfig(configPath);
			new InshopInstaller(configPath, "0", "admin", "demo").RunInstall("admin", "demo", 1, 0, 0);
		}

		/// <summary>The GO-separated batches of a script, as the installer splits them.</summary>
		static string[] Batches(string file)
		{
			List<string> batches = new List<string>();
			StringBuilder batch = new StringBuilder();
			foreach (string line in File.ReadAllLines(file))
			{
				// Matches go in any case; unlike an iterator, the whole file is split before the
				// first batch runs.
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

		/// <summary>
		/// Only the form is disposed; the database and work folder stay, so a later fixture built
		/// without install can start over them.
		/// </summary>
		public void Dispose()
		{
			Form.Dispose();
		}
	}
}
