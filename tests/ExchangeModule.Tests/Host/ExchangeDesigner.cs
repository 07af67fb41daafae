/*
 * Builds a running Designer host for tests over an existing shop database, in the order the
 * start-up needs. The build's config.xml is copied into the run's folder with warehouse 0 pointed
 * at the given server and database. Logging, cache, the database engine, Czech texts and the
 * business core are then created and handed together to one DesignerInfrastructure. The
 * ModuleManager is given the modules folder, the form's menu strip and a client-area callback that
 * always answers with ClientPanel. Login, the user's nest, the SQL config and the default
 * profile's language are all set before LoadModules and CreateMenuItems run.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Logging;

namespace InShop.Tests.ExchangeModule
{
	/// <summary>
	/// The Designer's start as frmMain does it, over an existing shop database: config (warehouse 0 pointed at the
	/// database), business core, Czech texts, login of the demo administrator, the default profile's language,
	/// ModuleManager loading the modules of a Modules folder (the Exchange module) and their menu items.
	/// </summary>
	public class ExchangeDesigner : IDisposable
	{
		public static readonly Guid ExchangeID = new Guid("{7A95AC5A-FF04-47C9-87EE-EC47F435BBCF}");
		/// <summary>
		/// When INSHOP_SQLSERVER is unset, a fixed local address is used; the same value goes into
		/// the config file and into ConnectionString.
		/// </summary>
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";

		public readonly Form Form = new Form();
		public readonly Panel ClientPanel = new Panel();
		public readonly MenuStrip Menu = new MenuStrip();
		public readonly ModuleManager Manager = new ModuleManager();
		public readonly DesignerInfrastructure Infrastructure;

		public static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		/// <param name="outDir">the build's out folder (Config, Languages, bin\config)</param>
		/// <param name="work">this run's folder: Config\config.xml, user files, logs</param>
		public ExchangeDesigner(string database, string outDir, string modules, string work)
		{
			ClientPanel.Dock = DockStyle.Fill;
			Form.Controls.Add(ClientPanel);
			// The panel is added before the menu so that docking places the menu along the top
			// first and the Fill panel takes the rest.
			Form.Controls.Add(Menu);
			// These folders are created before the config copy is saved into Config and before the
			// log and user paths point into them.
			Directory.CreateDirectory(Path.Combine(work, "Config"));
			Directory.CreateDirectory(Path.Combine(work, "User"));
			Directory.CreateDirectory(Path.Combine(work, "Log"));

			ConfigManager config = new ConfigManager();
			// The build's config is only read; the changed copy is saved under work, so each run
			// has its own config.
			config.LoadConfig(Path.Combine(outDir, "Config", "config.xml"));
			// Index 0 of this section belongs to warehouse 0, which matches the WarehouseIndex set
			// further down.
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER", Server);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME", database);
			config.WriteValue("Shop.Directories.BusinessCore", "Config", Path.Combine(outDir, "bin", "config"));
			config.WriteValue("Shop.Exchange.Config", "ConfigFile", Path.Combine(outDir, "bin", "config", "exchange_cfg.xml"));
			config.SaveConfig(Path.Combine(work, "Config", "config.xml"));

			LogObject log = new LogObject(true, Path.Combine(work, "Log"));
			CacheManager cache = new CacheManager(Path.Combine(work, "Cache"), null);
			// The engine is built from ConnectionString rather than from the config values written
			// above; both name the same server and database.
			DBEngine dbe = new DBEngine(ConnectionString(database), log, null);
			LanguageManager languages = new LanguageManager();
			languages.LanguageDirectory = Path.Combine(outDir, "Languages");
			languages.LoadLanguages();
			languages.SelectLanguage("cs-CZ");
			// The core reads its configuration folder from the ConfigPath key, which is the same
			// folder written under Shop.Directories.BusinessCore.
			Hashtable businessConfig = new Hashtable();
			businessConfig.Add("ConfigPath", Path.Combine(outDir, "bin", "config"));
			BusinessCore core = new BusinessCore(dbe, log, cache, businessConfig);

			DesignerPaths paths = new DesignerPaths();
			paths.ApplicationRoot = work;
			paths.LocalUser = Path.Combine(work, "User");
			paths.Modules = modules;
			paths.Languages = languages.LanguageDirectory;
			Manager.ModulesDirectory = modules;
			Manager.CoreModuleName = "core";
			Manager.CoreModuleUniqueID = new Guid("D40896FB-AA00-49a7-8EC1-ECAE60CABE7B");
			// Every module that asks for a client area gets ClientPanel, whatever its layout type,
			// so tests find opened controls there.
			Manager.OnClientAreaNeeded += delegate(object sender, DesignerModuleLayoutType layoutType, ref ScrollableControl clientArea)
			{
				clientArea = ClientPanel;
			};
			Manager.MenuStrip = Menu;
			SQLConfig sqlConfig = new SQLConfig(dbe);
			FormPlacementManager placement = new FormPlacementManager();
			placement.DBEngine = dbe;
			placement.SQLConfig = sqlConfig;
			Infrastructure = new DesignerInfrastructure(dbe, log, cache, config, core, languages, paths, null, placement,
				sqlConfig, new GlobalUtils(), Manager);
			// The manager and the infrastructure refer to each other, so the manager's side is set
			// as soon as the infrastructure exists and before modules load.
			Manager.DesignerInfrastructure = Infrastructure;
			Infrastructure.InterModuleMethodInvoker = Manager.InterModuleMethodInvoker;
			Infrastructure.WarehouseIndex = 0;

			// The session is needed before the nest, the SQL config's account and the default
			// profile can be read below.
			Infrastructure.Session = core.Login("admin", "demo");
			// This is a shared instance, so each new host replaces the infrastructure it holds.
			Quaretix.InShop.Designer.Codebooks.MSRestrictions.Instance.Infrastructure = Infrastructure;
			core.UserSession.UserNest = core.GetNest("Server");
			sqlConfig.AccountID = core.UserSession.IDAccount;
			sqlConfig.LoadConfig();
			LayoutModule layout = new LayoutModule(dbe, log, cache, core);
			core.ActiveProfile = layout.GetDefaultProfile();
			ProfileLanguageCollection profileLanguages = ((Profile)core.ActiveProfile).ProfileLanguages;
			// Every language flagged as default is applied, so the last one wins; if none is
			// flagged, both languages keep their previous values.
			for (int i = 0; i < profileLanguages.Count; i++)
				if (profileLanguages[i].IsDefault)
					Infrastructure.ActiveLanguage = Infrastructure.DefaultLanguage = profileLanguages[i].Language;
			// Modules load only now, once login, profile and languages are in place; their menu
			// items then go into Menu.
			Manager.LoadModules();
			Manager.CreateMenuItems();
			Form.Show();
		}

		/// <summary>Runs the message loop until the condition holds (a background exchange reports through it).</summary>
		public static void WaitFor(Func<bool> condition)
		{
			// The three-minute limit turns a condition that never comes true into a
			// TimeoutException instead of a hung test.
			DateTime end = DateTime.Now.AddMinutes(3);
			while (!condition())
			{
				if (DateTime.Now > end)
					throw new TimeoutException();
				// DoEvents lets work queued to the UI thread by background code run here; the
				// sleep keeps the loop from spinning.
				Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
		}

		public void Dispose()
		{
			// Disposing the form also disposes its child controls ClientPanel and Menu; the
			// manager, core and engine are not disposed here.
			Form.Dispose();
		}
	}
}
