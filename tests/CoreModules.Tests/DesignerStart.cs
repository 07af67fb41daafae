/*
 * Builds the environment for the Designer module tests. ShopDatabase is shared once by the
 * "Designer" test collection; it recreates the shop database from the build's install scripts and
 * sets up its default profile. ShopDatabase itself goes through Designer.CreateInfrastructure and
 * its BusinessCore to add English and the profile, so the infrastructure must work before any
 * module is loaded. A test calls Start, which logs in, erases the user's stored settings, picks
 * the active language and root currency, loads the modules and builds the menu, tree, tool bars
 * and status bar. The test then drives the modules through Invoke, Module, Control and MenuItem,
 * while the modules' requests to the core go through CoreInvoker, which records activations in
 * CoreCalls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using Image = System.Drawing.Image;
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
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Logging;
using Xunit;

namespace InShop.Tests.CoreModules
{
	/// <summary>
	/// The shop database made once from the build's UpgradeDB folder on the SQL Server stand-in (the installer's
	/// steps), with the shop's default profile offering Czech (its default) and English.
	/// </summary>
	public class ShopDatabase
	{
		public const string DatabaseName = "InShopCoreModulesTests";
		/// <summary>
		/// The server comes from INSHOP_SQLSERVER when that variable is set; otherwise a local
		/// instance on port 14330 is used, in SQL Server's host,port form.
		/// </summary>
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";

		/// <summary>
		/// CodeBase is a file URI, and going through Uri.LocalPath turns it into a plain path, from
		/// which the test assembly's folder is taken.
		/// </summary>
		static readonly string TestDir = Path.GetDirectoryName(new Uri(typeof(ShopDatabase).Assembly.CodeBase).LocalPath);
		// The build's layout: out/tests/CoreModules.Tests/ next to out/Modules, out/Languages, out/Config, out/UpgradeDB, out/bin/config.
		public static readonly string OutDir = Path.GetFullPath(Path.Combine(TestDir, "..", ".."));
		/// <summary>
		/// Modules are loaded from this folder, not from the output's Modules folder, so only the
		/// copied core modules and the modules placed beside the tests are found.
		/// </summary>
		public static readonly string ModulesDir = Path.Combine(TestDir, "Modules");

		/// <summary>
		/// Every connection uses the same SQL login and differs only in its catalog: master for
		/// dropping and creating the database, the test database for everything else.
		/// </summary>
		public static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		/// <summary>
		/// Runs once for the whole collection, before its first test. The steps depend on this
		/// order: copying the modules, dropping and creating the database, the schema and start
		/// data, and then the languages and profile set through a Designer.
		/// </summary>
		public ShopDatabase()
		{
			// the Designer's two core modules next to the test's agenda module
			foreach (string module in new string[] { "Quaretix.InShop.Designer.Modules.ContentPanel.dll", "Quaretix.InShop.Designer.Modules.StatusBar.dll" })
				File.Copy(Path.Combine(OutDir, "Modules", module), Path.Combine(ModulesDir, module), true);

			string upgradeDB = Path.Combine(OutDir, "UpgradeDB");
			// Dropping first makes each run start from the scripts rather than from data a
			// previous run left. DB_ID takes the name as a parameter, but DROP DATABASE can't, so
			// the name goes into the statement text.
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + DatabaseName + "]", new SqlParameter("@database", DatabaseName));

			// installdb.sql.rep holds lines of the form marker=replacement, with both sides
			// trimmed; a line without '=', or whose first '=' is its first character, is skipped.
			// For example "A = b" maps "A" to "b".
			Hashtable markers = new Hashtable();
			foreach (string line in File.ReadAllLines(Path.Combine(upgradeDB, "installdb.sql.rep")))
				if (line.IndexOf('=') > 0)
					markers[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
			// Set after the file is read, so the test database's name overrides any <DBNAME> line
			// in it.
			markers["<DBNAME>"] = DatabaseName;
			// installdb.sql runs against master on a plain connection, one batch at a time, and
			// each batch has every marker replaced before it is sent.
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

			// The two schema scripts, the two XML imports and the basic data run in one
			// transaction, and CommitTransaction is reached only if every step succeeded.
			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
			{
				db.BeginTransaction();
				foreach (string script in new string[] { "objectsdb.sql", "fulltextdb.sql" })
					foreach (string batch in Batches(Path.Combine(upgradeDB, script)))
						db.ExecuteNonQuery(CommandType.Text, batch);
				// Each pair names a stored procedure and the XML file whose whole text it receives
				// as @xmltext; these calls run after objectsdb.sql and fulltextdb.sql in the same
				// transaction.
				foreach (string[] data in new string[][] { new[] { "spInstallISObjectType", "isobjecttype.xml" }, new[] { "spInstallGlobalRestrictions", "GlobalRestrictions.xml" } })
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(Path.Combine(upgradeDB, data[1]));
					db.ExecuteNonQuery(CommandType.StoredProcedure, data[0], new SqlParameter("@xmltext", doc.OuterXml));
				}
				db.ExecuteNonQuery(CommandType.StoredProcedure, "spInsertBasicAppData");
				db.CommitTransaction();
			}

			// Here the Designer serves only for its BusinessCore and the layout module: no modules
			// are loaded, and the form is disposed when the using block ends.
			using (Designer designer = new Designer())
			{
				BusinessCore core = designer.CreateInfrastructure();
				core.Login("admin", "demo");
				// UserNest is set to the "Server" nest right after login, just as Login does for
				// every start.
				core.UserSession.UserNest = core.GetNest("Server");

				// the start data's default profile with Czech (its default) and English, added where missing
				Language czech = core.GetDefaultLanguage();
				// English is looked up by ExternalID "EN", and if several languages match, the
				// last one wins. If none matches, English is created with the Czech language's
				// currency.
				Language english = null;
				LanguageCollection languages = core.GetLanguages();
				for (int i = 0; i < languages.Count; i++)
					if (languages[i].ISObject.ExternalID == "EN")
						english = languages[i];
				if (english == null)
				{
					english = new Language(core);
					english.Name = "English";
					english.ISObject.ExternalID = "EN";
					english.Currency = czech.Currency;
					english.Save();
				}

				Quaretix.InShop.LayoutModule.LayoutModule layout = new Quaretix.InShop.LayoutModule.LayoutModule(designer.Infrastructure.DbEngine,
					designer.Infrastructure.LogObject, designer.Infrastructure.CacheManager, core);
				// An existing default profile is reused and renamed; a new profile is made only
				// when there are no profiles at all.
				Profile profile = layout.GetProfiles().Count > 0 ? layout.GetDefaultProfile() : new Profile(core);
				profile.Name = "DEFAULT";
				profile.IsDefault = true;
				profile.AddLanguage(czech);
				profile.AddLanguage(english);
				// Afterwards Czech is the profile's only default language, whatever defaults the
				// profile carried before; SetActiveLanguage later takes it as DefaultLanguage.
				for (int i = 0; i < profile.ProfileLanguages.Count; i++)
					profile.ProfileLanguages[i].IsDefault = profile.ProfileLanguages[i].IDLanguage == czech.IDLanguage;
				profile.Save();
			}
		}

		/// <summary>The GO-separated batches of a script, as the installer splits them.</summary>
		static string[] Batches(string file)
		{
			List<string> batches = new List<string>();
			StringBuilder batch = new StringBuilder();
			foreach (string line in File.ReadAllLines(file))
			{
				// A line that holds only GO, in any case and with any surrounding whitespace, ends
				// the current batch and is itself dropped.
				if (string.Compare(line.Trim(), "go", true) == 0)
				{
					// A batch of only whitespace is skipped, so consecutive GO lines or a leading
					// GO add nothing.
					if (batch.ToString().Trim().Length > 0)
						batches.Add(batch.ToString());
					batch.Length = 0;
				}
				else
					batch.Append(line).Append('\n');
			}
			// A last batch without a closing GO is kept. For example the lines "A", "go", "",
			// "GO", "B" give two batches, "A\n" and "B\n".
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
	/// The Designer's main window and its start as frmMain does them: CreateInfrastructure (the shipped
	/// Config/config.xml, warehouse 0 pointed at the test database), DoLogin with the demo administrator,
	/// LoadConfigFromDatabaseForAccount, SetActiveLanguage, SetDefaultCurrency, LoadModules, CreateUI;
	/// Logout (DisposeAllModules, login, CreateUI again). The modules are loaded from the test's Modules folder.
	/// </summary>
	public class Designer : IDisposable
	{
		/// <summary>
		/// The identity under which the Designer itself acts as the core module; the permanent menu
		/// item added in CreateUI belongs to it.
		/// </summary>
		public static readonly Guid CoreID = new Guid("D40896FB-AA00-49a7-8EC1-ECAE60CABE7B");

		/// <summary>
		/// These fields are built with the instance, so the controls exist before
		/// CreateInfrastructure hands them to the ModuleManager.
		/// </summary>
		public readonly Form Form = new Form();
		public readonly ToolStripContainer Container = new ToolStripContainer();
		public readonly MenuStrip Menu = new MenuStrip();
		public readonly ToolStrip Left = new ToolStrip(), Right = new ToolStrip(), Bottom = new ToolStrip();
		public readonly Panel ClientPanel = new Panel();
		public readonly HelpProvider HelpProvider = new HelpProvider();
		public readonly ModuleManager Manager = new ModuleManager();
		/// <summary>
		/// CoreInvoker adds one entry per activated tree item, in the form
		/// "ActivateModule:&lt;ItemID&gt;".
		/// </summary>
		public readonly List<string> CoreCalls = new List<string>();
		/// <summary>
		/// Null until CreateInfrastructure runs; Start, Login and every helper that reads it need
		/// that call first.
		/// </summary>
		public DesignerInfrastructure Infrastructure;

		public Designer()
		{
			Form.Text = "InShop Designer";
			Container.Dock = DockStyle.Fill;
			// Only the menu strip goes into the container's panels.
			Container.TopToolStripPanel.Controls.Add(Menu);
			// frmMain keeps the side strips in the container's side panels; Mono crashes showing a vertical
			// ToolStripPanel whose strip has no shown item, so here they stay outside the window.
			ClientPanel.Dock = DockStyle.Fill;
			Container.ContentPanel.Controls.Add(ClientPanel);
			Form.Controls.Add(Container);
		}

		public BusinessCore CreateInfrastructure()
		{
			// The shipped configuration is changed only in memory: warehouse 0's server and
			// database name are pointed at the test database, and nothing is saved back.
			ConfigManager config = new ConfigManager();
			config.LoadConfig(Path.Combine(ShopDatabase.OutDir, "Config", "config.xml"));
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER", ShopDatabase.Server);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME", ShopDatabase.DatabaseName);

			// The log and cache live in a temp folder named after the test database, which every
			// Designer instance of a run shares; the Log folder is created before LogObject is
			// given it.
			string work = Path.Combine(Path.GetTempPath(), ShopDatabase.DatabaseName);
			Directory.CreateDirectory(Path.Combine(work, "Log"));
			LogObject log = new LogObject(true, Path.Combine(work, "Log"));
			CacheManager cache = new CacheManager(Path.Combine(work, "Cache"), null);
			DBEngine dbe = new DBEngine(ShopDatabase.ConnectionString(ShopDatabase.DatabaseName), log, null);

			LanguageManager languages = new LanguageManager();
			languages.LanguageDirectory = Path.Combine(ShopDatabase.OutDir, "Languages");
			languages.LoadLanguages();
			// Czech is selected, so strings read through GetString come from the Czech language
			// file.
			languages.SelectLanguage("cs-CZ");

			Hashtable businessConfig = new Hashtable();
			businessConfig.Add("ConfigPath", Path.Combine(ShopDatabase.OutDir, "bin", "config"));
			BusinessCore core = new BusinessCore(dbe, log, cache, businessConfig);

			DesignerPaths paths = new DesignerPaths();
			paths.Modules = ShopDatabase.ModulesDir;
			paths.Languages = languages.LanguageDirectory;

			Manager.ModulesDirectory = paths.Modules;
			// Each call a module makes to the core is answered by a new CoreInvoker, and the
			// result goes back through the ref parameter.
			Manager.OnCoreActionArrived += delegate(object sender, string methodName, ref object result, object[] parameters)
			{
				result = new CoreInvoker(this).InvokeMethod(methodName, parameters);
			};
			Manager.CoreModuleName = "core";
			Manager.CoreModuleUniqueID = CoreID;
			// Window and modal layouts get the form itself as their client area; every other
			// layout gets ClientPanel, which is where the status strip is later found.
			Manager.OnClientAreaNeeded += delegate(object sender, DesignerModuleLayoutType layoutType, ref ScrollableControl clientArea)
			{
				clientArea = layoutType == DesignerModuleLayoutType.WindowsForm || layoutType == DesignerModuleLayoutType.ModalForm
					? (ScrollableControl)Form : ClientPanel;
			};
			Manager.LeftToolStrip = Left;
			Manager.BottomToolStrip = Bottom;
			Manager.RightToolStrip = Right;
			Manager.MenuStrip = Menu;
			Manager.ToolStripContainer = Container;

			FormPlacementManager placement = new FormPlacementManager();
			placement.DBEngine = dbe;
			// The same SQLConfig serves form placement and the infrastructure, so both read and
			// write the same user settings.
			SQLConfig sqlConfig = new SQLConfig(dbe);
			placement.SQLConfig = sqlConfig;

			Infrastructure = new DesignerInfrastructure(dbe, log, cache, config, core, languages, paths, null, placement,
				sqlConfig, new GlobalUtils(), Manager);
			// A change of ActiveLanguage or DefaultCurrency on the infrastructure is passed on as
			// a broadcast module call, which is how the status bar sees both changes in the
			// language test.
			Infrastructure.OnActiveLanguageChanged += delegate
			{
				Manager.InvokeModuleMethod("__$$ModuleBroadcast$_", "ActiveLanguageChanged", Infrastructure.ActiveLanguage);
			};
			Infrastructure.OnDefaultCurrencyChanged += delegate
			{
				Manager.InvokeModuleMethod("__$$ModuleBroadcast$_", "DefaultCurrencyChanged");
			};
			// The manager and the infrastructure point at each other, and the invoker is taken
			// from the manager only after the manager has its infrastructure.
			Manager.DesignerInfrastructure = Infrastructure;
			Infrastructure.InterModuleMethodInvoker = Manager.InterModuleMethodInvoker;
			Infrastructure.HelpProvider = HelpProvider;
			// Index 0 matches the ConnectionString.0 section changed above, which CreateUI reads
			// again for the status bar.
			Infrastructure.WarehouseIndex = 0;
			// The core is returned so that ShopDatabase can use it without going through Start.
			return core;
		}

		/// <summary>A new start with a user who has no stored settings yet.</summary>
		public Designer Start()
		{
			// The order is: infrastructure, then the login that gives SQLConfig its account, then
			// the stored settings, the language and the currency, and only then the modules and
			// their UI.
			CreateInfrastructure();
			Login();
			// Erasing before loading keeps a language chosen in an earlier test, stored as
			// core.Settings/ActiveLanguage, from carrying into this start.
			Infrastructure.SQLConfig.EraseUserSettings();
			Infrastructure.SQLConfig.LoadConfig();
			SetActiveLanguage();
			SetDefaultCurrency();
			Manager.LoadModules();
			CreateUI();
			Form.Show();
			return this;
		}

		void Login()
		{
			BusinessCore core = Infrastructure.BusinessCore;
			Infrastructure.Session = core.Login("admin", "demo");
			core.UserSession.UserNest = core.GetNest("Server");
			// SQLConfig reads and writes settings for this account, and the account is set here,
			// before Start erases and loads those settings.
			Infrastructure.SQLConfig.AccountID = core.UserSession.IDAccount;
		}

		/// <summary>frmMain.SetActiveLanguage: the default profile, its default language, the stored active language.</summary>
		void SetActiveLanguage()
		{
			BusinessCore core = Infrastructure.BusinessCore;
			Quaretix.InShop.LayoutModule.LayoutModule layout = new Quaretix.InShop.LayoutModule.LayoutModule(Infrastructure.DbEngine,
				Infrastructure.LogObject, Infrastructure.CacheManager, core);
			core.ActiveProfile = layout.GetDefaultProfile();
			ProfileLanguageCollection profileLanguages = ((Profile)core.ActiveProfile).ProfileLanguages;
			// With no stored value, active is int.MinValue, which no language ID equals, so the
			// default language stays active.
			int active = Infrastructure.SQLConfig.ValueExists("core.Settings", "ActiveLanguage")
				? Infrastructure.SQLConfig.ReadInteger("core.Settings", "ActiveLanguage") : int.MinValue;
			// If several profile languages were marked default, the last would win; the same holds
			// for several matches in the second loop.
			for (int i = 0; i < profileLanguages.Count; i++)
				if (profileLanguages[i].IsDefault)
					Infrastructure.DefaultLanguage = profileLanguages[i].Language;
			Infrastructure.ActiveLanguage = Infrastructure.DefaultLanguage;
			for (int i = 0; i < profileLanguages.Count; i++)
				if (profileLanguages[i].IDLanguage == active)
					Infrastructure.ActiveLanguage = profileLanguages[i].Language;
		}

		/// <summary>frmMain.SetDefaultCurrency: the root currency.</summary>
		void SetDefaultCurrency()
		{
			// The last currency marked as root becomes the default; if none is, DefaultCurrency
			// keeps whatever it had.
			CurrencyCollection currencies = Infrastructure.BusinessCore.GetCurrencies();
			for (int i = 0; i < currencies.Count; i++)
				if (currencies[i].IsRoot)
					Infrastructure.DefaultCurrency = currencies[i];
		}

		/// <summary>frmMain.CreateUI after InitializeComponents.</summary>
		void CreateUI()
		{
			// Permanent modules are created before any menu item, tree item or tool bar is
			// collected from the modules.
			Manager.CreatePermanentModules();
			// The core's own top-level menu item, ID 100 with no parent (-1), takes its text from
			// the language file.
			Manager.AddMenuItem(new MenuItemInfo(CoreID, 100, -1, 1, new ToolStripMenuItem(Infrastructure.LanguageManager.GetString(60)), MenuItemVisibility.Permanent));
			Manager.CreateMenuItems();
			// The ContentPanel module fills the tree, receiving the manager's TreeItems collection
			// to add to.
			Manager.InvokeModuleMethod("ContentPanel", "CreateTreeItems", Manager.TreeItems);
			Manager.CreateToolBars();
			Manager.LoadToolBarSettings();
			// frmMain.UpdateUserNameAndShopNameInStatusBar
			Manager.InvokeModuleMethod("StatusBar", "UpdateStatusLabelUserName", Infrastructure.BusinessCore.UserSession.UserAccount.Username);
			Manager.InvokeModuleMethod("StatusBar", "UpdateStatusLabelShopName",
				Infrastructure.ConfigManager.ReadValue("Shop.DatabaseLayer.ConnectionString." + Infrastructure.WarehouseIndex, "ShopName"));
			// The warehouse label joins the server and the database name with a backslash, which
			// StatusBarTests compares with Server + "\\" + DatabaseName.
			Manager.InvokeModuleMethod("StatusBar", "UpdateStatusLabelWarehouse",
				Infrastructure.ConfigManager.ReadValue("Shop.DatabaseLayer.ConnectionString." + Infrastructure.WarehouseIndex, "SQLSERVER") + "\\"
				+ Infrastructure.ConfigManager.ReadValue("Shop.DatabaseLayer.ConnectionString." + Infrastructure.WarehouseIndex, "DATABASENAME"));
		}

		/// <summary>frmMain.Logout: DisposeAllModules, then the same user logs in again.</summary>
		public void Logout()
		{
			// Settings are saved before the menus, dock panels, tool bars and tree items are
			// removed and the module instances disposed; the business core logs out last.
			Manager.InvokeModuleMethod("StatusBar", "UpdateStatusLabelInfo", Infrastructure.LanguageManager.GetString(32));
			Manager.SaveSettings();
			Manager.RemoveMenuItems();
			Manager.RemoveDockPanels();
			Manager.RemoveToolBars();
			Manager.RemoveTreeItems();
			Manager.DisposeModuleInstances();
			Infrastructure.BusinessCore.LogOut();
			Form.Hide();

			// The user's settings are loaded again but not erased, so the new UI starts from what
			// SaveSettings stored above; the active language and currency are not chosen again.
			Login();
			Infrastructure.SQLConfig.LoadConfig();
			Manager.LoadModules();
			CreateUI();
			Form.Show();
		}

		public object Invoke(string module, string methodName, params object[] parameters)
		{
			return Manager.InvokeModuleMethod(module, methodName, parameters);
		}

		public IDesignerModule Module(string name)
		{
			// The module is looked up by the GUID that ModuleID gives for its name.
			return Manager.GetModuleInfo(ModuleID(name)).ModuleInstance;
		}

		static Guid ModuleID(string name)
		{
			switch (name)
			{
				case "ContentPanel": return new Guid("{3EA6C474-9FF0-4D18-A3BE-AD2DBD6B24DB}");
				case "StatusBar": return new Guid("{C24814E8-9D31-457D-9C64-5C9665ADB07E}");
				// Any name other than the two core modules maps to Agendas.ID.
				default: return new Guid("{8C2E5A10-4F3B-4D6E-9A71-0B5C3D2E1F40}");
			}
		}

		/// <summary>A control of a module's instance, found by its name.</summary>
		public T Control<T>(string module, string name) where T : Control
		{
			// The search covers all nested controls. Single throws if no control or more than one
			// has the name, and the cast throws if the control is of another type.
			return (T)Module(module).ClientInstance.Controls.Find(name, true).Single();
		}

		public ToolStripMenuItem MenuItem(params string[] path)
		{
			ToolStripItemCollection items = Menu.Items;
			ToolStripMenuItem item = null;
			foreach (string text in path)
			{
				// Each step looks only among the current level's menu items, by exact text. A
				// missing or repeated text throws, and an empty path returns null.
				item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
				items = item.DropDownItems;
			}
			return item;
		}

		public void Dispose()
		{
			// Disposing the form also disposes the controls placed in it, among them the container
			// with the menu and ClientPanel.
			Form.Dispose();
		}

		/// <summary>frmMain.CoreMethodInvoker: what the modules ask of the core.</summary>
		public class CoreInvoker : ModuleMethodInvoker
		{
			readonly Designer designer;
			public CoreInvoker(Designer designer) { this.designer = designer; }

			public void ActivateModule(Guid moduleID, TreeItemInfo selectedTreeItemInfo)
			{
				// A null tree item is ignored: nothing is recorded and no module is shown.
				if (selectedTreeItemInfo != null)
				{
					designer.CoreCalls.Add("ActivateModule:" + selectedTreeItemInfo.ItemID);
					designer.Manager.ShowModule(moduleID, selectedTreeItemInfo);
				}
			}

			public void AddDockPanel(string panelCaption, string description, Image panelImage, string panelID,
				Guid ownerModuleID, DesignerModuleLayoutType layoutType, UserControl userControl)
			{
				designer.Manager.AddDockPanel(panelCaption, description, panelImage, panelID, ownerModuleID, layoutType, userControl);
			}

			public Form GetMainForm() { return designer.Form; }

			/// <summary>
			/// The tests need nothing from these two calls, so they are accepted and do nothing.
			/// </summary>
			public void LostFocus(Guid moduleID, object info) { }

			public void OnMenuItemClick(MenuItemInfo menuItemInfo) { }
		}
	}
}
