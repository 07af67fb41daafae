/*
 * Sets up what the codebook tests run against. ShopDatabase, the collection fixture, copies three
 * module assemblies into a Modules folder, empties a work folder and builds the database by
 * running the install scripts batch by batch and then loading the start data. Designer builds a
 * main window, infrastructure and module manager in a fixed order: configuration and core, login,
 * language and currency, then module loading. Pump drains the message loop and rethrows exceptions
 * raised in it, and DialogAnswers answers modal dialogs from a timer. Parallel runs are switched
 * off because every test shares the one database and the WinForms state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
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

namespace InShop.Tests.CodebookModules
{
	/// <summary>
	/// The shop database made once from the build's UpgradeDB folder on the SQL Server stand-in in the
	/// installer's steps, and the three modules in a Modules folder.
	/// </summary>
	public class ShopDatabase : IDisposable
	{
		/// <summary>
		/// The database's name, also put in place of the install script's &lt;DBNAME&gt; marker.
		/// </summary>
		public const string DatabaseName = "InShopCodebookModulesTests";
		/// <summary>
		/// The server comes from the INSHOP_SQLSERVER environment variable, with a fixed fallback.
		/// </summary>
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";
		/// <summary>
		/// CodeBase gives the test assembly's original folder, which holds UpgradeDB and config.
		/// </summary>
		public static readonly string TestDir = Path.GetDirectoryName(new Uri(typeof(ShopDatabase).Assembly.CodeBase).LocalPath);
		// out/tests/CodebookModules.Tests/ next to out/Modules and out/Languages
		public static readonly string OutDir = Path.GetFullPath(Path.Combine(TestDir, "..", ".."));
		public static readonly string ModulesDir = Path.Combine(TestDir, "Modules");
		/// <summary>
		/// Logs and cache go to this folder under the temp directory.
		/// </summary>
		public static readonly string WorkDir = Path.Combine(Path.GetTempPath(), DatabaseName);

		public static string ConnectionString(string database)
		{
			// SQL Server login with a fixed test account; database selects either master or the
			// test database.
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		public ShopDatabase()
		{
			Directory.CreateDirectory(ModulesDir);
			foreach (string module in new string[] { "Quaretix.InShop.Designer.Modules.CodebookContainer.dll",
				"Quaretix.InShop.Designer.Modules.Discounts.dll", "Quaretix.InShop.Designer.Modules.Accounts.dll" })
				File.Copy(Path.Combine(OutDir, "Modules", module), Path.Combine(ModulesDir, module), true);
			// The work folder is recreated empty, so logs and cache from earlier runs do not carry
			// over.
			if (Directory.Exists(WorkDir))
				Directory.Delete(WorkDir, true);
			Directory.CreateDirectory(Path.Combine(WorkDir, "Log"));

			CreateDatabase(Path.Combine(TestDir, "UpgradeDB"));
		}

		public static object Scalar(string sql, params SqlParameter[] parameters)
		{
			// Each call opens its own DBEngine and disposes it; the result is the first column of
			// the first row.
			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
				return db.ExecuteScalar(CommandType.Text, sql, parameters);
		}

		public void Dispose()
		{
		}

		/// <summary>The first-run Wizard's installdb.sql and InshopInstaller.RunInstall's objects and start data.</summary>
		static void CreateDatabase(string upgradeDB)
		{
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + DatabaseName + "]", new SqlParameter("@database", DatabaseName));

			Hashtable markers = new Hashtable();
			// Each line of the .rep file reads "marker=value" and is split at its first '='; lines
			// without '=' or starting with it are skipped, e.g. "<X> = abc" maps "<X>" to "abc".
			foreach (string line in File.ReadAllLines(Path.Combine(upgradeDB, "installdb.sql.rep")))
				if (line.IndexOf('=') > 0)
					markers[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
			// <DBNAME> is overridden so the script creates the test database whatever the .rep
			// file says.
			markers["<DBNAME>"] = DatabaseName;
			using (SqlConnection connection = new SqlConnection(ConnectionString("master")))
			{
				connection.Open();
				// installdb.sql runs on master because it creates the database; each batch is sent
				// separately with every marker replaced.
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
				// Objects, full-text setup and start data run in one transaction, committed only
				// after spInsertBasicAppData.
				db.BeginTransaction();
				foreach (string script in new string[] { "objectsdb.sql", "fulltextdb.sql" })
					foreach (string batch in Batches(Path.Combine(upgradeDB, script)))
						db.ExecuteNonQuery(CommandType.Text, batch);
				string[,] startData = {
					{ "spInstallISObjectType", "isobjecttype.xml" }, { "spInstallDSGGrid", "DSG_Grid.xml" },
					{ "spInstallDSGGrid_Column", "DSG_GridColumn.xml" }, { "spInstallDSGFiltersConstraints", "DSG_Filters_Constraints.xml" },
					{ "spInstallDSGFilters", "DSG_Filters.xml" }, { "spInstallDSGFiltersLevels", "DSG_Filters_Levels.xml" },
					{ "spInstallDSGFiltersConditions", "DSG_Filters_Conditions.xml" }, { "spInstallGlobalRestrictions", "GlobalRestrictions.xml" },
					{ "spInstallDiscountType", "DiscountType.xml" } };
				// Each start data file is loaded as XML and passed whole as @xmltext to its
				// procedure, in the array's order.
				for (int i = 0; i < startData.GetLength(0); i++)
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(Path.Combine(upgradeDB, startData[i, 1]));
					db.ExecuteNonQuery(CommandType.StoredProcedure, startData[i, 0], new SqlParameter("@xmltext", doc.OuterXml));
				}
				db.ExecuteNonQuery(CommandType.StoredProcedure, "spInsertBasicAppData");
				db.CommitTransaction();
			}
		}

		/// <summary>
		/// Splits a script at lines that read "go" in any case, since GO is not T-SQL; blank
		/// batches are dropped. "A", "GO", "", "go", "B" gives "A\n" and "B\n".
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

	/// <summary>One database and one set of WinForms objects: the test classes run one after another.</summary>
	[CollectionDefinition("Designer")]
	public class DesignerCollection : ICollectionFixture<ShopDatabase>
	{
	}

	/// <summary>
	/// The Designer's main window and its start as frmMain does them: CreateInfrastructure (warehouse 0 is
	/// the test database), DoLogin with the demo administrator, the active
	/// language and the root currency, LoadModules, CreateUI. An agenda is opened as the content tree's
	/// click does it (the core's ActivateModule: ShowModule with the tree item).
	/// </summary>
	public class Designer : IDisposable
	{
		public readonly Form Form = new Form();
		public readonly MenuStrip Menu = new MenuStrip();
		public readonly Panel ClientPanel = new Panel();
		/// <summary>
		/// The module manager that loads the modules and opens their agendas in ClientPanel.
		/// </summary>
		public readonly ModuleManager Manager = new ModuleManager();
		/// <summary>
		/// Set in the constructor and read by tests for the active language, the default currency
		/// and the business core.
		/// </summary>
		public DesignerInfrastructure Infrastructure;

		public Designer(ShopDatabase database)
		{
			Form.Text = "InShop Designer";
			Form.Size = new System.Drawing.Size(1000, 700);
			ClientPanel.Dock = DockStyle.Fill;
			Form.Controls.Add(ClientPanel);
			Form.Controls.Add(Menu);

			ConfigManager config = new ConfigManager(true);
			// Connection settings for warehouse 0, the index chosen with WarehouseIndex below.
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER", ShopDatabase.Server);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME", ShopDatabase.DatabaseName);

			LogObject log = new LogObject(true, Path.Combine(ShopDatabase.WorkDir, "Log"));
			CacheManager cache = new CacheManager(Path.Combine(ShopDatabase.WorkDir, "Cache"), null);
			DBEngine dbe = new DBEngine(ShopDatabase.ConnectionString(ShopDatabase.DatabaseName), log, null);
			LanguageManager languages = new LanguageManager();
			languages.LanguageDirectory = Path.Combine(ShopDatabase.OutDir, "Languages");
			languages.LoadLanguages();
			// cs-CZ is selected so that tree texts and captions are the Czech ones the tests
			// expect.
			languages.SelectLanguage("cs-CZ");
			Hashtable businessConfig = new Hashtable();
			businessConfig.Add("ConfigPath", Path.Combine(ShopDatabase.TestDir, "config"));
			BusinessCore core = new BusinessCore(dbe, log, cache, businessConfig);

			DesignerPaths paths = new DesignerPaths();
			paths.Modules = ShopDatabase.ModulesDir;
			paths.Languages = languages.LanguageDirectory;
			paths.Log = Path.Combine(ShopDatabase.WorkDir, "Log");
			Manager.ModulesDirectory = paths.Modules;
			Manager.CoreModuleName = "core";
			// Modules that ask the core for the main window get this Form.
			Manager.OnCoreActionArrived += delegate(object sender, string methodName, ref object result, object[] parameters)
			{
				if (methodName == "GetMainForm")
					result = Form;
			};
			// Every module gets ClientPanel as its client area, whatever its layout type.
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
			// Changes of the active language and default currency are forwarded to all modules as
			// broadcasts; the default currency test relies on this.
			Infrastructure.OnActiveLanguageChanged += delegate
			{
				Manager.InvokeModuleMethod("__$$ModuleBroadcast$_", "ActiveLanguageChanged", Infrastructure.ActiveLanguage);
			};
			Infrastructure.OnDefaultCurrencyChanged += delegate
			{
				Manager.InvokeModuleMethod("__$$ModuleBroadcast$_", "DefaultCurrencyChanged");
			};
			Infrastructure.HelpProvider = new HelpProvider();
			Manager.DesignerInfrastructure = Infrastructure;
			Infrastructure.InterModuleMethodInvoker = Manager.InterModuleMethodInvoker;
			Infrastructure.WarehouseIndex = 0;

			// DoLogin
			Infrastructure.Session = core.Login("admin", "demo");
			core.UserSession.UserNest = core.GetNest("Server");
			sqlConfig.AccountID = core.UserSession.IDAccount;
			sqlConfig.LoadConfig();
			// SetActiveLanguage (the default profile and its default language), SetDefaultCurrency (the root currency)
			core.ActiveProfile = new Quaretix.InShop.LayoutModule.LayoutModule(dbe, log, cache, core).GetDefaultProfile();
			Infrastructure.DefaultLanguage = core.GetDefaultLanguage();
			Infrastructure.ActiveLanguage = Infrastructure.DefaultLanguage;
			CurrencyCollection currencies = core.GetCurrencies();
			// The root currency becomes the default; if there are several, the last one wins.
			for (int i = 0; i < currencies.Count; i++)
				if (currencies[i].IsRoot)
					Infrastructure.DefaultCurrency = currencies[i];

			Manager.LoadModules();
			Manager.CreatePermanentModules();
			Manager.CreateMenuItems();
			// The form is shown so its controls get handles and can report Visible as true.
			Form.Show();
		}

		/// <summary>The tree item of a module with the given item id.</summary>
		public TreeItemInfo TreeItem(int itemID)
		{
			// Single fails if no tree item, or more than one, has the id.
			return Manager.TreeItems.Items.Single(i => i.ItemID == itemID);
		}

		/// <summary>A click on an agenda of the content tree: the core shows the item's module with the item.</summary>
		public UserControl Open(int itemID)
		{
			TreeItemInfo item = TreeItem(itemID);
			// ShowModule returns whether the module was shown; the Pump after it lets the module
			// lay out before its client control is returned.
			Assert.True(Manager.ShowModule(item.ModuleID, item));
			Pump();
			return Manager.GetModuleInfo(item.ModuleID).ModuleInstance.ClientInstance;
		}

		/// <summary>An exception in the message loop (painting, events) fails the test instead of opening the error dialog.</summary>
		static Exception loopException;

		static Designer()
		{
			// A ThreadException handler replaces the default error dialog, so a loop exception is
			// stored instead of blocking the test.
			Application.ThreadException += (sender, e) => loopException = loopException ?? e.Exception;
		}

		public static void Pump()
		{
			// Twenty rounds of DoEvents with 5 ms pauses, so queued messages, BeginInvoke calls
			// and timers get to run.
			for (int i = 0; i < 20; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(5);
			}
			Exception e = loopException;
			// The stored exception is cleared before it is thrown, so the next Pump starts clean.
			loopException = null;
			if (e != null)
				throw new InvalidOperationException("The message loop failed", e);
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			// Searches all descendants; Single fails if the name is missing or shared.
			return (T)parent.Controls.Find(name, true).Single();
		}

		public void Dispose()
		{
			// Settings are saved while the module instances still exist, then the instances are
			// disposed.
			Manager.SaveSettings();
			Manager.DisposeModuleInstances();
			Form.Dispose();
		}
	}

	/// <summary>
	/// Answers the dialogs a job shows while it runs (one after another, each in its own modal loop):
	/// each step gets the first visible modal window that is not yet answered and acts on it.
	/// </summary>
	public class DialogAnswers : IDisposable
	{
		/// <summary>
		/// A WinForms timer ticks on the UI thread, only while a message loop runs, such as a modal
		/// dialog's loop or Pump.
		/// </summary>
		readonly Timer timer = new Timer();
		readonly Queue<Action<Form>> steps;
		/// <summary>
		/// Forms already given a step; without this, the same dialog would be answered again on the
		/// next tick.
		/// </summary>
		readonly List<Form> answered = new List<Form>();
		public readonly List<string> Texts = new List<string>();

		public DialogAnswers(params Action<Form>[] steps)
		{
			this.steps = new Queue<Action<Form>>(steps);
			timer.Interval = 200;
			timer.Tick += delegate
			{
				// Takes the first visible modal window not yet answered; with none or no steps
				// left, the tick waits for the next one.
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal && !answered.Contains(f));
				if (form == null || this.steps.Count == 0)
					return;
				answered.Add(form);
				Texts.Add(Text(form));
				Action<Form> step = this.steps.Dequeue();
				// The step is posted with BeginInvoke so the tick handler returns first and the
				// step runs inside the dialog's own loop.
				form.BeginInvoke(new MethodInvoker(delegate { step(form); }));
			};
			timer.Start();
		}

		/// <summary>A framework message box keeps its text in a field; other windows show it in their caption and controls.</summary>
		static string Text(Form form)
		{
			// A form with a private msgbox_text field yields that text; other forms yield their
			// caption plus the texts of all controls that are not buttons.
			FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			if (field != null)
				return (string)field.GetValue(form);
			return form.Text + " " + string.Join(" ", Descendants(form).Where(c => !(c is Button)).Select(c => c is AVHTMLLabel ? ((AVHTMLLabel)c).Text : c.Text).Where(t => !string.IsNullOrEmpty(t)).ToArray());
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

		/// <summary>Clicks the button of a message box that gives the result.</summary>
		public static Action<Form> Click(DialogResult result)
		{
			// Clicks the first button whose DialogResult matches or whose name equals the result's
			// name, e.g. "Yes"; First throws if there is none.
			return form => Buttons(form).First(b => b.DialogResult == result || b.Name == result.ToString()).PerformClick();
		}

		static IEnumerable<Button> Buttons(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				if (control is Button)
					yield return (Button)control;
				foreach (Button button in Buttons(control))
					yield return button;
			}
		}

		public bool Done
		{
			// True once the last step has been dequeued, which is when it is posted to its dialog.
			get { return steps.Count == 0; }
		}

		public void Dispose()
		{
			// The timer is stopped so it does not answer dialogs shown after the using block.
			timer.Stop();
			timer.Dispose();
		}
	}
}
