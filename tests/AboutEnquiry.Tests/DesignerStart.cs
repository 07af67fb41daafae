/*
 * Builds the shared environment for the about-box and enquiry module tests. ShopDatabase is the
 * xUnit collection fixture: it copies the module DLLs, recreates a scratch folder and the database
 * from the install scripts, and starts the update service and shop web services processes on
 * loopback ports. Designer repeats the main window's start sequence against that database and
 * shows modules and menu items in a plain form. DialogAnswers works through modal dialogs that
 * open during a test, driven by a WinForms timer. Tests run one at a time because of the assembly
 * attribute, which matters because they share one database name, one work folder and the UI
 * message loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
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

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InShop.Tests.AboutEnquiry
{
	/// <summary>
	/// The shop database made once from the build's UpgradeDB folder on the SQL Server stand-in in the installer's
	/// steps, the two modules in a Modules folder, the update server stand-in on a free port of 127.0.0.1
	/// offering a Designer newer than the running one, and the shop's server stand-in (stubs/ShopWebServices) on free
	/// ports, whose web shop's settings (the shipped config.xml) name that database.
	/// </summary>
	public class ShopDatabase : IDisposable
	{
		public const string DatabaseName = "InShopAboutEnquiryTests";
		/// <summary>
		/// INSHOP_SQLSERVER wins when set; otherwise loopback port 14330 is used, in SQL Server's
		/// "host,port" form.
		/// </summary>
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";
		/// <summary>
		/// CodeBase is a URI, so LocalPath turns it into a file path; it names where the assembly
		/// was loaded from rather than a shadow-copy location.
		/// </summary>
		public static readonly string TestDir = Path.GetDirectoryName(new Uri(typeof(ShopDatabase).Assembly.CodeBase).LocalPath);
		/// <summary>
		/// Two levels above the test folder is the build output root, which holds Modules, stubs,
		/// bin, Languages and the config folder.
		/// </summary>
		public static readonly string OutDir = Path.GetFullPath(Path.Combine(TestDir, "..", ".."));
		public static readonly string ModulesDir = Path.Combine(TestDir, "Modules");
		/// <summary>
		/// The constructor deletes and recreates this folder, so nothing from an earlier run (logs,
		/// settings, shop root) reaches a new one.
		/// </summary>
		public static readonly string WorkDir = Path.Combine(Path.GetTempPath(), DatabaseName);
		/// <summary>The version the update stand-in offers: one above the running program's.</summary>
		public static readonly Version NewVersion = new Version(Assembly.GetEntryAssembly().GetName().Version.Major + 1, 0, 0, 0);

		/// <summary>
		/// Both processes belong to the fixture and are killed in Dispose.
		/// </summary>
		readonly Process updateService, shop;
		/// <summary>
		/// UpdatePort is later written into the Designer's update service address; ShopPort is the
		/// shop process's HTTP port.
		/// </summary>
		public readonly int UpdatePort, ShopPort;

		/// <summary>
		/// Used with "master" to drop and create the database, and with DatabaseName for everything
		/// else.
		/// </summary>
		public static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		/// <summary>
		/// The order matters: modules are copied before any Designer loads them, the database
		/// exists before the shop process reads the config that names it, and each process's first
		/// output line is awaited so tests never start before it is up.
		/// </summary>
		public ShopDatabase()
		{
			Directory.CreateDirectory(ModulesDir);
			foreach (string module in new string[] { "Quaretix.InShop.Designer.Modules.AboutBox.dll", "Quaretix.InShop.Designer.Modules.EnquiryModule.dll",
				"LayoutModuleConfigTexts.dll" /* the texts module: its TextGroupControl is on the polls settings form */ })
				File.Copy(Path.Combine(OutDir, "Modules", module), Path.Combine(ModulesDir, module), true);
			if (Directory.Exists(WorkDir))
				Directory.Delete(WorkDir, true);
			Directory.CreateDirectory(Path.Combine(WorkDir, "Log"));
			CreateDatabase(Path.Combine(TestDir, "UpgradeDB"));

			// Port 0 makes the OS choose a free loopback port, and the listener is stopped at once
			// so the update process can bind it (the same steps as FreePort).
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			UpdatePort = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			string settings = Path.Combine(WorkDir, "update.json");
			File.WriteAllText(settings, "{ \"Port\": " + UpdatePort + ", \"Folder\": \"files\", \"Files\": [ { \"Product\": \"Inshop45_Manager\", \"Version\": \""
				+ NewVersion + "\", \"File\": \"setup.exe\", \"Access\": [ \"public\" ] } ] }");
			// Output is redirected so the first line can serve as a readiness signal, and stderr
			// can be put into the error message.
			updateService = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(OutDir, "stubs", "UpdateService", "UpdateService.dll") + "\" --settings \"" + settings + "\"")
			{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
			// ReadLine blocks until the process writes a line; null means it closed its output,
			// usually by exiting, before saying anything.
			string started = updateService.StandardOutput.ReadLine();
			if (started == null || !started.Contains("listening"))
				throw new InvalidOperationException("The update service stand-in did not start: " + updateService.StandardError.ReadToEnd());

			string shopConfig = Path.Combine(WorkDir, "shop-config.xml");
			ConfigManager config = new ConfigManager();
			// The shipped config.xml is only a template: its connection string keeps the other
			// settings while the server and catalog are replaced, and the result goes to a copy in
			// WorkDir.
			config.LoadConfig(Path.Combine(OutDir, "bin", "config", "config.xml"));
			SqlConnectionStringBuilder connection = new SqlConnectionStringBuilder(config.ReadValue("Shop.DatabaseLayer", "SqlConnectionString"));
			connection.DataSource = Server;
			connection.InitialCatalog = DatabaseName;
			config.WriteValue("Shop.DatabaseLayer", "SqlConnectionString", connection.ConnectionString);
			config.SaveConfig(shopConfig);
			ShopPort = FreePort();
			// The FTP port is chosen fresh and only passed on the command line.
			shop = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(OutDir, "stubs", "ShopWebServices", "ShopWebServices.dll") + "\" --http-port " + ShopPort
				+ " --ftp-port " + FreePort() + " --root \"" + Path.Combine(WorkDir, "shop") + "\" --shop-config \"" + shopConfig + "\"")
			{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
			// Here any first line counts as started, unlike the "listening" check for the update
			// process.
			if (shop.StandardOutput.ReadLine() == null)
				throw new InvalidOperationException("The shop's server stand-in did not start: " + shop.StandardError.ReadToEnd());
		}

		static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		/// <summary>
		/// Opens a fresh DBEngine on the test database for each call and returns the command's
		/// scalar result, for assertions in tests.
		/// </summary>
		public static object Scalar(string sql, params SqlParameter[] parameters)
		{
			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
				return db.ExecuteScalar(CommandType.Text, sql, parameters);
		}

		public void Dispose()
		{
			// Kill throws if the process has already exited. Errors are swallowed so that a
			// failure with one process does not keep the other from being killed, and each wait is
			// capped at 5 seconds.
			try { updateService.Kill(); updateService.WaitForExit(5000); } catch { }
			try { shop.Kill(); shop.WaitForExit(5000); } catch { }
		}

		/// <summary>The first-run Wizard's installdb.sql and InshopInstaller.RunInstall's objects and start data.</summary>
		static void CreateDatabase(string upgradeDB)
		{
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + DatabaseName + "]", new SqlParameter("@database", DatabaseName));

			// Each "KEY = VALUE" line is split at its first '='. Lines without '=', or starting
			// with it, are skipped because IndexOf must be above 0; for example "<X> = y" maps
			// "<X>" to "y".
			Hashtable markers = new Hashtable();
			foreach (string line in File.ReadAllLines(Path.Combine(upgradeDB, "installdb.sql.rep")))
				if (line.IndexOf('=') > 0)
					markers[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
			// This is set after the file is read, so it overrides any <DBNAME> entry in it.
			markers["<DBNAME>"] = DatabaseName;
			using (SqlConnection connection = new SqlConnection(ConnectionString("master")))
			{
				connection.Open();
				foreach (string batch in Batches(Path.Combine(upgradeDB, "installdb.sql")))
				{
					StringBuilder sql = new StringBuilder(batch);
					// Every marker is replaced in every batch, in Hashtable enumeration order,
					// which is unspecified.
					foreach (string marker in markers.Keys)
						sql.Replace(marker, (string)markers[marker]);
					using (SqlCommand command = new SqlCommand(sql.ToString(), connection))
						command.ExecuteNonQuery();
				}
			}

			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
			{
				// Nothing is committed until every script and every start-data load has run.
				db.BeginTransaction();
				foreach (string script in new string[] { "objectsdb.sql", "fulltextdb.sql" })
					foreach (string batch in Batches(Path.Combine(upgradeDB, script)))
						db.ExecuteNonQuery(CommandType.Text, batch);
				// Each row pairs a stored procedure with an XML file from UpgradeDB; the rows run
				// in array order.
				string[,] startData = {
					{ "spInstallISObjectType", "isobjecttype.xml" }, { "spInstallDSGGrid", "DSG_Grid.xml" },
					{ "spInstallDSGGrid_Column", "DSG_GridColumn.xml" }, { "spInstallDSGFiltersConstraints", "DSG_Filters_Constraints.xml" },
					{ "spInstallDSGFilters", "DSG_Filters.xml" }, { "spInstallDSGFiltersLevels", "DSG_Filters_Levels.xml" },
					{ "spInstallDSGFiltersConditions", "DSG_Filters_Conditions.xml" }, { "spInstallGlobalRestrictions", "GlobalRestrictions.xml" } };
				for (int i = 0; i < startData.GetLength(0); i++)
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(Path.Combine(upgradeDB, startData[i, 1]));
					// The whole document goes in as one string in @xmltext.
					db.ExecuteNonQuery(CommandType.StoredProcedure, startData[i, 0], new SqlParameter("@xmltext", doc.OuterXml));
				}
				// Runs after all the XML loads, inside the same transaction.
				db.ExecuteNonQuery(CommandType.StoredProcedure, "spInsertBasicAppData");
				db.CommitTransaction();
			}
		}

		/// <summary>
		/// Splits a script at lines that are only GO (any case, whitespace ignored), because
		/// SqlCommand rejects GO. Lines are rejoined with '\n' and blank batches are dropped: "A",
		/// "go", "", "GO", "B" gives "A\n" and "B\n".
		/// </summary>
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

	/// <summary>
	/// Test classes marked [Collection("Designer")] share one ShopDatabase, which is created before
	/// the first of them and disposed after the last.
	/// </summary>
	[CollectionDefinition("Designer")]
	public class DesignerCollection : ICollectionFixture<ShopDatabase>
	{
	}

	/// <summary>
	/// The Designer's main window and its start as frmMain does them: CreateInfrastructure (warehouse 0 is the test
	/// database, the update server the stand-in), DoLogin with the demo administrator, the default profile, the active
	/// language and the root currency, LoadModules, CreateUI. A tree item opens its module as the core's ActivateModule does; a menu
	/// item is clicked as the menu strip does it (ModuleManager's OnMenuItemClick to the item's module).
	/// </summary>
	public class Designer : IDisposable
	{
		public readonly Form Form = new Form();
		public readonly MenuStrip Menu = new MenuStrip();
		public readonly Panel ClientPanel = new Panel();
		public readonly ModuleManager Manager = new ModuleManager();
		public DesignerInfrastructure Infrastructure;

		/// <summary>
		/// This follows the main window's start order: config, then services and business core,
		/// then infrastructure and manager wiring, then login and session data, and only then
		/// LoadModules, menus and Show.
		/// </summary>
		public Designer(ShopDatabase database)
		{
			Form.Text = "InShop Designer";
			Form.Size = new System.Drawing.Size(1000, 700);
			ClientPanel.Dock = DockStyle.Fill;
			Form.Controls.Add(ClientPanel);
			// Added last, the menu strip lies at the back of the z-order, and docking lays out
			// from the back, so the strip takes the top edge before the panel fills the rest.
			Form.Controls.Add(Menu);

			ConfigManager config = new ConfigManager(true);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER", ShopDatabase.Server);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME", ShopDatabase.DatabaseName);
			// Points the Designer's update check at the update process on the port the fixture
			// chose.
			config.WriteValue("Designer.Update", "ProductsUpdatingService", "http://127.0.0.1:" + database.UpdatePort + "/Update/ProductsUpdatingService.asmx");

			LogObject log = new LogObject(true, Path.Combine(ShopDatabase.WorkDir, "Log"));
			CacheManager cache = new CacheManager(Path.Combine(ShopDatabase.WorkDir, "Cache"), null);
			DBEngine dbe = new DBEngine(ShopDatabase.ConnectionString(ShopDatabase.DatabaseName), log, null);
			LanguageManager languages = new LanguageManager();
			languages.LanguageDirectory = Path.Combine(ShopDatabase.OutDir, "Languages");
			languages.LoadLanguages();
			languages.SelectLanguage("cs-CZ");
			Hashtable businessConfig = new Hashtable();
			// The business core reads its configuration from the test folder's config directory.
			businessConfig.Add("ConfigPath", Path.Combine(ShopDatabase.TestDir, "config"));
			BusinessCore core = new BusinessCore(dbe, log, cache, businessConfig);

			DesignerPaths paths = new DesignerPaths();
			// the program's root: the folder above the Designer's out/bin
			paths.ApplicationRoot = ShopDatabase.OutDir;
			paths.Modules = ShopDatabase.ModulesDir;
			paths.Languages = languages.LanguageDirectory;
			paths.Log = Path.Combine(ShopDatabase.WorkDir, "Log");
			Manager.ModulesDirectory = paths.Modules;
			Manager.CoreModuleName = "core";
			// Only GetMainForm is answered; for any other method the result is left as the caller
			// passed it.
			Manager.OnCoreActionArrived += delegate(object sender, string methodName, ref object result, object[] parameters)
			{
				if (methodName == "GetMainForm")
					result = Form;
			};
			// Every module gets the same ClientPanel, whatever its layout type.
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
			Manager.DesignerInfrastructure = Infrastructure;
			// The invoker comes from Manager, and Manager needs Infrastructure, so both sides are
			// wired after the constructor call.
			Infrastructure.InterModuleMethodInvoker = Manager.InterModuleMethodInvoker;
			// Index 0 matches the ConnectionString.0 section written above.
			Infrastructure.WarehouseIndex = 0;

			// DoLogin
			Infrastructure.Session = core.Login("admin", "demo");
			// UserNest and AccountID read the session, so they must follow Login; LoadConfig needs
			// AccountID.
			core.UserSession.UserNest = core.GetNest("Server");
			sqlConfig.AccountID = core.UserSession.IDAccount;
			sqlConfig.LoadConfig();
			// the default profile, whose languages the shop has enabled
			core.ActiveProfile = new Quaretix.InShop.LayoutModule.LayoutModule(dbe, log, cache, core).GetDefaultProfile();
			Infrastructure.DefaultLanguage = core.GetDefaultLanguage();
			Infrastructure.ActiveLanguage = Infrastructure.DefaultLanguage;
			CurrencyCollection currencies = core.GetCurrencies();
			// If there are several root currencies, the last one wins; if there is none,
			// DefaultCurrency stays unset.
			for (int i = 0; i < currencies.Count; i++)
				if (currencies[i].IsRoot)
					Infrastructure.DefaultCurrency = currencies[i];

			Manager.LoadModules();
			Manager.CreatePermanentModules();
			Manager.CreateMenuItems();
			// the core's Tools menu (frmMain.CreateUI)
			Manager.AddMenuItem(new MenuItemInfo(new Guid("{D40896FB-AA00-49A7-8EC1-ECAE60CABE7B}"), 30000, -1, 5000, new ToolStripMenuItem("Nástroje"), MenuItemVisibility.Permanent));
			// Showing the form creates the window handles, which DoEvents in Pump needs to deliver
			// messages.
			Form.Show();
		}

		/// <summary>A click on an agenda of the content tree: the core shows the item's module with the item.</summary>
		public UserControl Open(int itemID)
		{
			// Single throws if no tree item, or more than one, has this ID.
			TreeItemInfo item = Manager.TreeItems.Items.Single(i => i.ItemID == itemID);
			// A false result fails the test; Pump then lets the module finish loading before its
			// client control is returned.
			Assert.True(Manager.ShowModule(item.ModuleID, item));
			Pump();
			return Manager.GetModuleInfo(item.ModuleID).ModuleInstance.ClientInstance;
		}

		/// <summary>A module's menu item.</summary>
		public ToolStripItem MenuItem(int menuItemID)
		{
			// Items are matched by the MenuItemInfo in their Tag. Items without one are ignored,
			// and Single throws on zero or several matches.
			return MenuItems(Menu.Items).Single(i => i.Tag is MenuItemInfo && ((MenuItemInfo)i.Tag).MenuItemID == menuItemID);
		}

		/// <summary>A click on a module's menu item.</summary>
		public void Click(int menuItemID)
		{
			MenuItem(menuItemID).PerformClick();
			Pump();
		}

		/// <summary>
		/// Depth-first walk that yields each item before its drop-down children.
		/// </summary>
		static IEnumerable<ToolStripItem> MenuItems(ToolStripItemCollection items)
		{
			foreach (ToolStripItem item in items)
			{
				yield return item;
				if (item is ToolStripDropDownItem)
					foreach (ToolStripItem child in MenuItems(((ToolStripDropDownItem)item).DropDownItems))
						yield return child;
			}
		}

		/// <summary>
		/// 20 rounds of DoEvents with 5 ms sleeps (at least 100 ms) let queued messages,
		/// BeginInvoke calls and timer ticks run.
		/// </summary>
		public static void Pump()
		{
			for (int i = 0; i < 20; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(5);
			}
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			// Searches all descendants. Single throws unless exactly one control has the name, and
			// the cast throws on the wrong type.
			return (T)parent.Controls.Find(name, true).Single();
		}

		public void Dispose()
		{
			// Settings are saved while the module instances still exist.
			Manager.SaveSettings();
			Manager.DisposeModuleInstances();
			Form.Dispose();
		}
	}

	/// <summary>
	/// Answers the dialogs a job shows while it runs (one after another, each in its own modal loop): each step gets
	/// the first visible modal window that is not yet answered, with its texts, and acts on it.
	/// </summary>
	public class DialogAnswers : IDisposable
	{
		/// <summary>
		/// A WinForms timer ticks on the UI thread, so it only runs while a message loop is
		/// pumping, such as a dialog's modal loop or Pump.
		/// </summary>
		readonly Timer timer = new Timer();
		readonly Queue<Action<Form>> steps;
		/// <summary>
		/// Keeps a dialog from being taken twice while its step is still pending.
		/// </summary>
		readonly List<Form> answered = new List<Form>();
		public readonly List<string> Texts = new List<string>();

		public DialogAnswers(params Action<Form>[] steps)
		{
			this.steps = new Queue<Action<Form>>(steps);
			timer.Interval = 200;
			timer.Tick += delegate
			{
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal && !answered.Contains(f));
				// With no dialog waiting, or no steps left, the tick does nothing and any open
				// dialog stays open.
				if (form == null || this.steps.Count == 0)
					return;
				answered.Add(form);
				Texts.Add(Text(form));
				Action<Form> step = this.steps.Dequeue();
				// BeginInvoke runs the step after the tick returns, inside the dialog's own modal
				// loop.
				form.BeginInvoke(new MethodInvoker(delegate { step(form); }));
			};
			timer.Start();
		}

		/// <summary>A window's caption and the texts of its controls (list rows too).</summary>
		static string Text(Form form)
		{
			// The caption comes first, then the text of every non-button control. AVHTMLLabel is
			// read through its own Text, a ListView by its rows' subitems, and empty texts are
			// skipped: caption "Q", label "Sure?" and row "a","b" give "Q Sure? a b".
			return form.Text + " " + string.Join(" ", Descendants(form).Where(c => !(c is Button)).Select(c => c is AVHTMLLabel ? ((AVHTMLLabel)c).Text
				: c is ListView ? string.Join(" ", ((ListView)c).Items.Cast<ListViewItem>().Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)))) : c.Text)
				.Where(t => !string.IsNullOrEmpty(t)).ToArray());
		}

		static IEnumerable<Control> Descendants(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				yield return control;
				foreach (Control child in Descendants(control))
					yield return child;
			}
		}

		public static Action<Form> Close(DialogResult result)
		{
			// Setting DialogResult on a modal form ends its modal loop with that result.
			return form => form.DialogResult = result;
		}

		public bool Done
		{
			// True once every step has been taken, whether or not the dialogs have closed yet.
			get { return steps.Count == 0; }
		}

		public void Dispose()
		{
			timer.Stop();
			timer.Dispose();
		}
	}
}
