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

namespace InShop.Tests.Mailing
{
	/// <summary>
	/// The shop database made once from the build's UpgradeDB folder on the SQL Server stand-in (the installer's
	/// steps), and the mailing module copied into the test's Modules folder.
	/// </summary>
	public class ShopDatabase
	{
		public const string DatabaseName = "InShopMailingTests";
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";

		// the test's folder (MailingTestHost.exe runs from its bin\)
		public static readonly string TestDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
			File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MailingTestHost.exe")) ? ".." : "."));
		// The build's layout: out/tests/Mailing.Tests/ next to out/Modules, out/Languages, out/Config, out/UpgradeDB, out/bin/config.
		public static readonly string OutDir = Path.GetFullPath(Path.Combine(TestDir, "..", ".."));
		public static readonly string ModulesDir = Path.Combine(TestDir, "Modules");

		public static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		public ShopDatabase()
		{
			Directory.CreateDirectory(ModulesDir);
			// the mailing module and the layout modules whose controls it shows (their infrastructure is set as they load)
			foreach (string module in new string[] { "Quaretix.InShop.Designer.Modules.Mailing.dll", "LayoutModuleConfigTagProperties.dll", "LayoutModuleConfigTexts.dll" })
				File.Copy(Path.Combine(OutDir, "Modules", module), Path.Combine(ModulesDir, module), true);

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

			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
			{
				db.BeginTransaction();
				foreach (string script in new string[] { "objectsdb.sql", "fulltextdb.sql" })
					foreach (string batch in Batches(Path.Combine(upgradeDB, script)))
						db.ExecuteNonQuery(CommandType.Text, batch);
				foreach (string[] data in new string[][] { new[] { "spInstallISObjectType", "isobjecttype.xml" }, new[] { "spInstallGlobalRestrictions", "GlobalRestrictions.xml" },
					new[] { "spInstallPriceCalculationLevel", "PriceCalculationLevel.xml" }, new[] { "spInstallDiscountType", "DiscountType.xml" } })
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(Path.Combine(upgradeDB, data[1]));
					db.ExecuteNonQuery(CommandType.StoredProcedure, data[0], new SqlParameter("@xmltext", doc.OuterXml));
				}
				db.ExecuteNonQuery(CommandType.StoredProcedure, "spInsertBasicAppData");
				db.CommitTransaction();
			}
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

		public Designer() : this(null)
		{
		}

		/// <param name="wwwAddress">the shop's address of the connection (Shop.Connection.0), with its server account</param>
		public Designer(string wwwAddress) : this(wwwAddress, null)
		{
		}

		/// <param name="ftpAddress">the FTP address of the connection (the exchange's uploads), its account as shipped</param>
		public Designer(string wwwAddress, string ftpAddress)
		{
			ClientPanel.Dock = DockStyle.Fill;
			Form.Controls.Add(ClientPanel);

			ConfigManager config = new ConfigManager();
			config.LoadConfig(Path.Combine(ShopDatabase.OutDir, "Config", "config.xml"));
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER", ShopDatabase.Server);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME", ShopDatabase.DatabaseName);
			if (wwwAddress != null)
			{
				config.WriteValue("Shop.Connection.0", "WWWAddress", wwwAddress);
				config.WriteValue("Shop.Connection.0", "ServerUser", "exchange");
				config.WriteValue("Shop.Connection.0", "ServerPassword", "Exchange-Test-1");
			}
			if (ftpAddress != null)
				config.WriteValue("Shop.Connection.0", "FtpAddress", ftpAddress);
			// the program's folder: its Config\config.xml is what the exchange reads
			string root = Path.Combine(Path.GetTempPath(), ShopDatabase.DatabaseName, "Designer");
			Directory.CreateDirectory(Path.Combine(root, "Config"));
			Directory.CreateDirectory(Path.Combine(root, "User"));
			config.WriteValue("Shop.Directories.BusinessCore", "Config", Path.Combine(ShopDatabase.OutDir, "bin", "config"));
			config.WriteValue("Shop.Exchange.Config", "ConfigFile", Path.Combine(ShopDatabase.OutDir, "bin", "config", "exchange_cfg.xml"));
			config.SaveConfig(Path.Combine(root, "Config", "config.xml"));

			BusinessCore core = NewCore();
			DBEngine dbe = core.DBEngineMod;
			LanguageManager languages = new LanguageManager();
			languages.LanguageDirectory = Path.Combine(ShopDatabase.OutDir, "Languages");
			languages.LoadLanguages();
			languages.SelectLanguage("cs-CZ");

			DesignerPaths paths = new DesignerPaths();
			paths.Modules = ShopDatabase.ModulesDir;
			paths.Languages = languages.LanguageDirectory;
			paths.ApplicationRoot = root;
			paths.LocalUser = Path.Combine(root, "User");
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
			// frmMain's login: the licence check's infrastructure (the exchange window's too)
			Quaretix.InShop.Designer.Codebooks.MSRestrictions.Instance.Infrastructure = Infrastructure;
			core.UserSession.UserNest = core.GetNest("Server");
			sqlConfig.AccountID = core.UserSession.IDAccount;
			// frmMain.SetActiveLanguage: the default profile and its default language
			core.ActiveProfile = new Quaretix.InShop.LayoutModule.LayoutModule(dbe, core.LogModule, core.Cache, core).GetDefaultProfile();
			Quaretix.InShop.LayoutModule.ProfileLanguageCollection profileLanguages = ((Quaretix.InShop.LayoutModule.Profile)core.ActiveProfile).ProfileLanguages;
			for (int i = 0; i < profileLanguages.Count; i++)
				if (profileLanguages[i].IsDefault)
					Infrastructure.DefaultLanguage = profileLanguages[i].Language;
			Infrastructure.ActiveLanguage = Infrastructure.DefaultLanguage;
			sqlConfig.LoadConfig();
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
			Manager.DisposeModuleInstances();
			Form.Dispose();
		}
	}
}
