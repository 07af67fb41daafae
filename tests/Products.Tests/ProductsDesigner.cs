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
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Logging;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InShop.Tests.Products
{
	/// <summary>
	/// The shop database made once from the build's UpgradeDB folder on the SQL Server stand-in (the installer's
	/// steps, with the start data's catalogue: categories, products, prices, templates) under a licence that limits
	/// the products to three, and the products, categories and templates modules copied into the test's Modules folder.
	/// </summary>
	public class ShopDatabase
	{
		public const string DatabaseName = "InShopProductsTests";
		public static readonly string[] ModuleFiles = { "Quaretix.InShop.Designer.Modules.Categories.dll",
			"Quaretix.InShop.Designer.Modules.Products.dll", "LayoutModuleConfigTemplates.dll" };
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";

		static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory;
		// The build's layout: out/tests/Products.Tests/ next to out/Modules, out/Languages, out/Config, out/UpgradeDB, out/bin/config.
		public static readonly string OutDir = Path.GetFullPath(Path.Combine(TestDir, "..", ".."));
		public static readonly string ModulesDir = Path.Combine(TestDir, "Modules");

		public static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		public ShopDatabase()
		{
			Directory.CreateDirectory(ModulesDir);
			foreach (string moduleFile in ModuleFiles)
				File.Copy(Path.Combine(OutDir, "Modules", moduleFile), Path.Combine(ModulesDir, moduleFile), true);
			// Other modules (and this test) reach the library in the Modules folder, where ModuleManager loaded it.
			AppDomain.CurrentDomain.AssemblyResolve += delegate(object sender, ResolveEventArgs e)
			{
				string file = Path.Combine(ModulesDir, new AssemblyName(e.Name).Name + ".dll");
				return File.Exists(file) ? Assembly.LoadFrom(file) : null;
			};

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
				string[,] startData = {
					{ "spInstallISObjectType", "isobjecttype.xml" }, { "spInstallDSGGrid", "DSG_Grid.xml" },
					{ "spInstallDSGGrid_Column", "DSG_GridColumn.xml" }, { "spInstallDSGFiltersConstraints", "DSG_Filters_Constraints.xml" },
					{ "spInstallGlobalRestrictions", "GlobalRestrictions.xml" } };
				for (int i = 0; i < startData.GetLength(0); i++)
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(Path.Combine(upgradeDB, startData[i, 1]));
					db.ExecuteNonQuery(CommandType.StoredProcedure, startData[i, 0], new SqlParameter("@xmltext", doc.OuterXml));
				}
				db.ExecuteNonQuery(CommandType.StoredProcedure, "spInsertBasicAppData");
				// a licence's values over the shipped ones: no demo, at most three products
				db.ExecuteNonQuery(CommandType.Text, "UPDATE Global_Restrictions SET Value = @value WHERE KeyName = 'product_count'", new SqlParameter("@value", "3"));
				db.ExecuteNonQuery(CommandType.Text, "INSERT INTO Global_Restrictions (KeyName, Value, ValueType, BuyEnabled, LastModified) VALUES ('demo_state', 'false', 'System.Boolean', 0, GETDATE())");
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

		public static object Scalar(string sql, params SqlParameter[] parameters)
		{
			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
				return db.ExecuteScalar(CommandType.Text, sql, parameters);
		}
	}

	/// <summary>One database and one set of WinForms objects: the test classes run one after another.</summary>
	[CollectionDefinition("Designer")]
	public class DesignerCollection : ICollectionFixture<ShopDatabase>
	{
	}

	/// <summary>
	/// The Designer as frmMain starts it (CreateInfrastructure over the shipped Config/config.xml with warehouse 0
	/// pointed at the test database, login of the demo administrator, the default profile's language and the root
	/// currency, LoadModules) with its client area; an agenda is opened as the core's ActivateModule does it for a
	/// chosen tree item.
	/// </summary>
	public class Designer : IDisposable
	{
		public static readonly Guid ProductsID = new Guid("{1D518F87-CD77-405D-97EE-C0621487B75A}");
		public static readonly Guid TemplatesID = new Guid("{711F4A13-E470-47BE-9B6D-D1076F40DF86}");

		public readonly Form Form = new Form();
		public readonly Panel ClientPanel = new Panel();
		public readonly ModuleManager Manager = new ModuleManager();
		public DesignerInfrastructure Infrastructure;
		/// <summary>Message boxes nobody expected: one open for a whole tick of the guard is noted and closed.</summary>
		public readonly List<string> StrayDialogs = new List<string>();
		readonly Timer guard = new Timer();

		public Designer()
		{
			List<Form> seen = new List<Form>();
			guard.Interval = 3000;
			guard.Tick += delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToArray())
					if (seen.Contains(form))
					{
						StrayDialogs.Add(form is DropShadowForm ? form.Controls.OfType<AVHTMLLabel>().Single().Text : form.Text);
						form.DialogResult = DialogResult.Cancel;
					}
					else
						seen.Add(form);
			};
			guard.Start();

			ClientPanel.Dock = DockStyle.Fill;
			Form.Controls.Add(ClientPanel);
			Form.Size = new System.Drawing.Size(1000, 700);

			ConfigManager config = new ConfigManager();
			config.LoadConfig(Path.Combine(ShopDatabase.OutDir, "Config", "config.xml"));
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER", ShopDatabase.Server);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME", ShopDatabase.DatabaseName);

			string work = Path.Combine(Path.GetTempPath(), ShopDatabase.DatabaseName);
			Directory.CreateDirectory(Path.Combine(work, "Log"));
			LogObject log = new LogObject(true, Path.Combine(work, "Log"));
			CacheManager cache = new CacheManager(Path.Combine(work, "Cache", Guid.NewGuid().ToString("N")), null);
			DBEngine dbe = new DBEngine(ShopDatabase.ConnectionString(ShopDatabase.DatabaseName), log, null);
			Hashtable businessConfig = new Hashtable();
			businessConfig.Add("ConfigPath", Path.Combine(ShopDatabase.OutDir, "bin", "config"));
			BusinessCore core = new BusinessCore(dbe, log, cache, businessConfig);

			LanguageManager languages = new LanguageManager();
			languages.LanguageDirectory = Path.Combine(ShopDatabase.OutDir, "Languages");
			languages.LoadLanguages();
			languages.SelectLanguage("cs-CZ");

			DesignerPaths paths = new DesignerPaths();
			paths.Modules = ShopDatabase.ModulesDir;
			paths.Languages = languages.LanguageDirectory;
			paths.Temp = Path.Combine(work, "Temp");
			Directory.CreateDirectory(paths.Temp);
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
			Infrastructure = new DesignerInfrastructure(dbe, log, cache, config, core, languages, paths, null, placement,
				sqlConfig, new GlobalUtils(), Manager);
			Manager.DesignerInfrastructure = Infrastructure;
			Infrastructure.InterModuleMethodInvoker = Manager.InterModuleMethodInvoker;
			Infrastructure.HelpProvider = new HelpProvider();
			Infrastructure.WarehouseIndex = 0;

			Infrastructure.Session = core.Login("admin", "demo");
			core.UserSession.UserNest = core.GetNest("Server");
			sqlConfig.AccountID = core.UserSession.IDAccount;
			sqlConfig.EraseUserSettings();
			sqlConfig.LoadConfig();
			// frmMain.SetActiveLanguage / SetDefaultCurrency: the shop's default language, the root currency
			Infrastructure.DefaultLanguage = Infrastructure.ActiveLanguage = core.GetDefaultLanguage();
			CurrencyCollection currencies = core.GetCurrencies();
			for (int i = 0; i < currencies.Count; i++)
				if (currencies[i].IsRoot)
					Infrastructure.DefaultCurrency = currencies[i];
			MSRestrictions.Instance.Infrastructure = Infrastructure;
			Manager.LoadModules();
			Form.Show();
		}

		/// <summary>The module shown as the core's ActivateModule does it for a chosen tree item (or, without one, the module itself).</summary>
		public UserControl Open(Guid moduleID)
		{
			TreeItemInfo item = Manager.TreeItems.Items.Cast<TreeItemInfo>().FirstOrDefault(i => i.ModuleID == moduleID);
			Assert.True(item != null ? Manager.ShowModule(moduleID, item) : Manager.ShowModule(moduleID));
			Pump();
			return Manager.GetModuleInfo(moduleID).ModuleInstance.ClientInstance;
		}

		public static void Pump()
		{
			for (int i = 0; i < 20; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(5);
			}
		}

		/// <summary>Runs the action on the first message box shown (after recording its text) or window of type T opened.</summary>
		public static Func<string> OnDialog<T>(Action<T> action) where T : Form
		{
			string text = null;
			Timer timer = new Timer();
			timer.Interval = 100;
			int ticks = 0;
			timer.Tick += delegate
			{
				ticks++;
				T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (dialog != null && text == null)
				{
					text = dialog is DropShadowForm ? dialog.Controls.OfType<AVHTMLLabel>().Single().Text : dialog.Text;
					action(dialog);
				}
				if (text != null || ticks > 100)
					timer.Stop();
			};
			timer.Start();
			return () => text;
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		/// <summary>The controls of type T in the parent, at any depth.</summary>
		public static IEnumerable<T> All<T>(Control parent) where T : Control
		{
			foreach (Control child in parent.Controls)
			{
				if (child is T)
					yield return (T)child;
				foreach (T inner in All<T>(child))
					yield return inner;
			}
		}

		public void Dispose()
		{
			guard.Dispose();
			Manager.DisposeModuleInstances();
			Form.Dispose();
		}
	}
}
