/*
 * Hosts the Designer in a test process against the shop's database. The constructor copies two
 * module assemblies into a Modules folder and wires log, cache, database, languages and business
 * core into the infrastructure. It routes the module manager's main-form and client-area requests
 * to a test form and panel, logs in, loads the SQL configuration, profile, default language and
 * root currency, and only then loads the modules and their menus. Open shows a content-tree agenda
 * and returns its control. Pump and WhenShown drive the message loop and answer modal windows, and
 * Dispose saves settings before releasing the modules.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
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

namespace InShop.Tests.Catalogue
{
	/// <summary>
	/// The Designer over the shop's database, started as frmMain starts it (CreateInfrastructure with the web root's
	/// business config, DoLogin with the demo administrator, the default language, the root currency, LoadModules) with
	/// the modules CodebookContainer (Quaretix.InShop.Designer.Modules.CodebookContainer) and Accounts (Quaretix.InShop.Designer.Modules.Accounts) in its Modules folder; an agenda is opened as the content
	/// tree's click opens it (ShowModule with the tree item).
	/// </summary>
	public class CatalogueDesigner : IDisposable
	{
		/// <summary>
		/// These are the main form handed to modules, the panel every module is shown in, and the
		/// manager that loads, shows and disposes the modules.
		/// </summary>
		readonly Form form = new Form();
		readonly Panel clientPanel = new Panel();
		readonly ModuleManager manager = new ModuleManager();

		public CatalogueDesigner()
		{
			// The Modules folder sits beside the test assemblies, while the work folder for log
			// and cache has a fixed name, so every run reuses it.
			string modules = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Modules"), work = Path.Combine(Path.GetTempPath(), "InShopCatalogueTests-designer");
			Directory.CreateDirectory(modules);
			Directory.CreateDirectory(Path.Combine(work, "Log"));
			// The assemblies are copied from the web root with overwrite, so a rerun replaces
			// copies left by an earlier one.
			foreach (string module in new string[] { "Quaretix.InShop.Designer.Modules.CodebookContainer.dll", "Quaretix.InShop.Designer.Modules.Accounts.dll" })
				File.Copy(Path.Combine(CatalogueSite.WebRoot, "Modules", module), Path.Combine(modules, module), true);
			clientPanel.Dock = DockStyle.Fill;
			form.Controls.Add(clientPanel);

			LogObject log = new LogObject(true, Path.Combine(work, "Log"));
			CacheManager cache = new CacheManager(Path.Combine(work, "Cache"), null);
			DBEngine dbe = new DBEngine(CatalogueSite.ConnectionString(CatalogueSite.DatabaseName), log, null);
			LanguageManager languages = new LanguageManager();
			languages.LanguageDirectory = Path.Combine(CatalogueSite.WebRoot, "Languages");
			languages.LoadLanguages();
			languages.SelectLanguage("cs-CZ");
			Hashtable businessConfig = new Hashtable();
			businessConfig.Add("ConfigPath", Path.Combine(CatalogueSite.WebRoot, "bin", "config"));
			BusinessCore core = new BusinessCore(dbe, log, cache, businessConfig);
			DesignerPaths paths = new DesignerPaths();
			paths.Modules = manager.ModulesDirectory = modules;
			paths.Languages = languages.LanguageDirectory;
			paths.Log = Path.Combine(work, "Log");
			manager.CoreModuleName = "core";
			// Only GetMainForm is answered, with the test form; other core actions leave the
			// result as it came.
			manager.OnCoreActionArrived += delegate(object sender, string methodName, ref object result, object[] parameters)
			{
				if (methodName == "GetMainForm")
					result = form;
			};
			// Every module gets the same panel, whatever layout type it asks for.
			manager.OnClientAreaNeeded += delegate(object sender, DesignerModuleLayoutType layoutType, ref ScrollableControl clientArea)
			{
				clientArea = clientPanel;
			};
			manager.MenuStrip = new MenuStrip();
			SQLConfig sqlConfig = new SQLConfig(dbe);
			FormPlacementManager placement = new FormPlacementManager();
			placement.DBEngine = dbe;
			placement.SQLConfig = sqlConfig;
			DesignerInfrastructure infrastructure = new DesignerInfrastructure(dbe, log, cache, new ConfigManager(true), core, languages, paths, null, placement,
				sqlConfig, new GlobalUtils(), manager);
			infrastructure.HelpProvider = new HelpProvider();
			manager.DesignerInfrastructure = infrastructure;
			infrastructure.InterModuleMethodInvoker = manager.InterModuleMethodInvoker;
			infrastructure.WarehouseIndex = 0;

			// This logs in as the demo administrator, and the session's account then keys the SQL
			// configuration, which is why AccountID is set before LoadConfig.
			infrastructure.Session = core.Login("admin", "demo");
			core.UserSession.UserNest = core.GetNest("Server");
			sqlConfig.AccountID = core.UserSession.IDAccount;
			sqlConfig.LoadConfig();
			core.ActiveProfile = new Quaretix.InShop.LayoutModule.LayoutModule(dbe, log, cache, core).GetDefaultProfile();
			infrastructure.DefaultLanguage = infrastructure.ActiveLanguage = core.GetDefaultLanguage();
			CurrencyCollection currencies = core.GetCurrencies();
			// The root currency becomes the default. With several roots the last one wins, and
			// with none DefaultCurrency is not set here.
			for (int i = 0; i < currencies.Count; i++)
				if (currencies[i].IsRoot)
					infrastructure.DefaultCurrency = currencies[i];

			// Modules are loaded after the session, language and currency are in place, and then
			// permanent modules and menu items are created.
			manager.LoadModules();
			manager.CreatePermanentModules();
			manager.CreateMenuItems();
			form.Show();
		}

		/// <summary>A click on an agenda of the content tree: the core shows the item's module with the item.</summary>
		public UserControl Open(int itemID)
		{
			// Single fails unless exactly one tree item has the id, and the assert fails if the
			// module is not shown. The pump lets the module finish its queued work before its
			// client control is returned.
			TreeItemInfo item = manager.TreeItems.Items.Single(i => i.ItemID == itemID);
			Assert.True(manager.ShowModule(item.ModuleID, item));
			Pump();
			return manager.GetModuleInfo(item.ModuleID).ModuleInstance.ClientInstance;
		}

		public static void Pump()
		{
			// This runs twenty rounds of message handling with 5 ms pauses, about 100 ms in all,
			// and waits for no particular condition.
			for (int i = 0; i < 20; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(5);
			}
		}

		/// <summary>The step is taken on the next modal window shown (in its own modal loop); the window is closed after it unless the step answered it.</summary>
		public static void WhenShown(Action<Form> step)
		{
			// Forms open now are remembered, so that only a window appearing later counts as
			// shown.
			Form[] before = Application.OpenForms.Cast<Form>().ToArray();
			Timer timer = new Timer();
			timer.Interval = 200;
			// The Windows Forms timer ticks through whatever message loop is running, including a
			// modal dialog's own loop, so the step runs while that dialog is open. It polls every
			// 200 ms and is disposed before the step, so the step runs once; a step can call
			// WhenShown again for a window it opens.
			timer.Tick += delegate
			{
				Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal && !before.Contains(f));
				if (shown == null)
					return;
				timer.Dispose();
				// If the step left no DialogResult, the window is closed so that its modal loop
				// ends.
				try { step(shown); }
				finally { if (shown.DialogResult == DialogResult.None) shown.Close(); }
			};
			timer.Start();
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			// This searches all nested controls and fails unless exactly one has the name.
			return (T)parent.Controls.Find(name, true).Single();
		}

		public void Dispose()
		{
			// Settings are saved while the module instances still exist, and then the instances
			// and the form are disposed.
			manager.SaveSettings();
			manager.DisposeModuleInstances();
			form.Dispose();
		}
	}
}
