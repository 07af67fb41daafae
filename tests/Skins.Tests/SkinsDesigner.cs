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
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Logging;
using Xunit;

namespace InShop.Tests.Skins
{
	/// <summary>
	/// The shop database made once from the build's UpgradeDB folder on the SQL Server stand-in (the installer's
	/// steps), and the skins module copied from the build's Modules folder to this test's Modules folder.
	/// </summary>
	public class ShopDatabase
	{
		public const string DatabaseName = "InShopSkinsTests";
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";
		static readonly string TestDir = Path.GetDirectoryName(new Uri(typeof(ShopDatabase).Assembly.CodeBase).LocalPath);
		// The build's layout: out/tests/Skins.Tests/ next to out/Modules, out/Languages, out/UpgradeDB, out/bin/config.
		public static readonly string OutDir = Path.GetFullPath(Path.Combine(TestDir, "..", ".."));
		public static readonly string ModulesDir = Path.Combine(TestDir, "Modules");
		public static readonly string[] Modules = { "LayoutModuleConfigSkins.dll", "Quaretix.InShop.Designer.Modules.WizardModule.dll" };

		public static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		public ShopDatabase()
		{
			Directory.CreateDirectory(ModulesDir);
			foreach (string module in Modules)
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
					new[] { "spInstallDSGGrid", "DSG_Grid.xml" }, new[] { "spInstallDSGGrid_Column", "DSG_GridColumn.xml" } })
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
	/// The Designer's start as frmMain does it: infrastructure over the test database, login of the demo
	/// administrator in the Server nest, the default profile and its default language, ModuleManager loading the
	/// modules from the test's Modules folder, the main window.
	/// </summary>
	public class Designer : IDisposable
	{
		public static readonly Guid CoreID = new Guid("D40896FB-AA00-49a7-8EC1-ECAE60CABE7B");

		public readonly Form Form = new Form();
		public readonly Panel ClientPanel = new Panel();
		public readonly ModuleManager Manager = new ModuleManager();
		public readonly DesignerInfrastructure Infrastructure;
		/// <summary>The texts of the modal dialogs a test's handler or the guard closed.</summary>
		public readonly List<string> Dialogs = new List<string>();
		readonly Timer guard = new Timer();
		readonly Queue<Func<Form, bool>> modalHandlers = new Queue<Func<Form, bool>>();

		public Designer()
		{
			string work = Path.Combine(Path.GetTempPath(), ShopDatabase.DatabaseName);
			Directory.CreateDirectory(Path.Combine(work, "Log"));
			LogObject log = new LogObject(true, Path.Combine(work, "Log"));
			CacheManager cache = new CacheManager(Path.Combine(work, "Cache"), null);
			DBEngine dbe = new DBEngine(ShopDatabase.ConnectionString(ShopDatabase.DatabaseName), log, null);

			LanguageManager languages = new LanguageManager();
			languages.LanguageDirectory = Path.Combine(ShopDatabase.OutDir, "Languages");
			languages.LoadLanguages();
			languages.SelectLanguage("cs-CZ");

			Hashtable businessConfig = new Hashtable();
			businessConfig.Add("ConfigPath", Path.Combine(ShopDatabase.OutDir, "bin", "config"));
			BusinessCore core = new BusinessCore(dbe, log, cache, businessConfig);

			DesignerPaths paths = new DesignerPaths();
			paths.Modules = ShopDatabase.ModulesDir;
			paths.Languages = languages.LanguageDirectory;
			// frmMain: the programs' folder and the temporary folder (the texts' pictures are put there)
			paths.Bin = Path.Combine(ShopDatabase.OutDir, "bin");
			paths.Temp = Path.Combine(work, "Temp");
			Directory.CreateDirectory(paths.Temp);
			Manager.ModulesDirectory = paths.Modules;
			Manager.CoreModuleName = "core";
			Manager.CoreModuleUniqueID = CoreID;
			Manager.OnCoreActionArrived += delegate(object sender, string methodName, ref object result, object[] parameters)
			{
				result = new CoreInvoker(this).InvokeMethod(methodName, parameters);
			};
			Manager.OnClientAreaNeeded += delegate(object sender, DesignerModuleLayoutType layoutType, ref ScrollableControl clientArea)
			{
				clientArea = layoutType == DesignerModuleLayoutType.WindowsForm || layoutType == DesignerModuleLayoutType.ModalForm
					? (ScrollableControl)Form : ClientPanel;
			};
			Manager.MenuStrip = new MenuStrip();

			SQLConfig sqlConfig = new SQLConfig(dbe);
			FormPlacementManager placement = new FormPlacementManager();
			placement.DBEngine = dbe;
			placement.SQLConfig = sqlConfig;
			ConfigManager config = new ConfigManager();
			config.LoadConfig(Path.Combine(ShopDatabase.OutDir, "Config", "config.xml"));
			Infrastructure = new DesignerInfrastructure(dbe, log, cache, config, core, languages, paths, null, placement,
				sqlConfig, new GlobalUtils(), Manager);
			Manager.DesignerInfrastructure = Infrastructure;
			Infrastructure.InterModuleMethodInvoker = Manager.InterModuleMethodInvoker;
			Infrastructure.WarehouseIndex = 0;

			Infrastructure.Session = core.Login("admin", "demo");
			core.UserSession.UserNest = core.GetNest("Server");
			sqlConfig.AccountID = core.UserSession.IDAccount;
			// frmMain.SetActiveLanguage: the default profile and its default language
			LayoutModule layout = Layout();
			core.ActiveProfile = layout.GetDefaultProfile();
			ProfileLanguageCollection profileLanguages = ((Profile)core.ActiveProfile).ProfileLanguages;
			for (int i = 0; i < profileLanguages.Count; i++)
				if (profileLanguages[i].IsDefault)
					Infrastructure.DefaultLanguage = profileLanguages[i].Language;
			Infrastructure.ActiveLanguage = Infrastructure.DefaultLanguage;

			Manager.LoadModules();
			Manager.CreatePermanentModules();
			Manager.CreateMenuItems();

			// Mono's file dialogs start in the folder they last closed in (~/.mono/mwf_config); when that folder is gone they
			// start in a desktop folder that a test machine may lack, and refuse every file: they start in the temporary folder
			Type mwfConfig = typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig");
			if (mwfConfig != null)
				mwfConfig.GetMethod("SetValue").Invoke(null, new object[] { "FileDialog", "LastFolder", Path.GetTempPath() });

			ClientPanel.Dock = DockStyle.Fill;
			Form.Controls.Add(ClientPanel);
			Form.Size = new System.Drawing.Size(1000, 800);
			Form.Show();

			// a modal dialog is handed to the test's handler; one nobody expects is noted and closed
			guard.Interval = 300;
			guard.Tick += delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
					if (form != Form && form.Visible && form.Modal)
					{
						Func<Form, bool> handler = modalHandlers.Count > 0 ? modalHandlers.Dequeue() : null;
						bool handled = false;
						try
						{
							handled = handler != null && handler(form);
						}
						catch (Exception ex)
						{
							Dialogs.Add("handler failed: " + ex);
						}
						if (!handled)
						{
							// Mono's message box draws its text: read it from the form
							System.Reflection.FieldInfo message = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
							Dialogs.Add(string.Join(" ", Texts(form).ToArray()) + (message != null ? " " + message.GetValue(form) : string.Empty));
							form.DialogResult = DialogResult.Cancel;
						}
					}
			};
			guard.Start();
		}

		/// <summary>The next modal dialogs go to the handlers in turn (false: close it as an unexpected one).</summary>
		public void OnModal(params Func<Form, bool>[] handlers)
		{
			foreach (Func<Form, bool> handler in handlers)
				modalHandlers.Enqueue(handler);
		}

		static IEnumerable<string> Texts(Control control)
		{
			yield return control.Text;
			foreach (Control child in control.Controls)
				foreach (string text in Texts(child))
					yield return text;
		}

		public LayoutModule Layout()
		{
			return new LayoutModule(Infrastructure.DbEngine, Infrastructure.LogObject, Infrastructure.CacheManager, Infrastructure.BusinessCore);
		}

		/// <summary>The tree item a module put in the agenda tree, shown as the content panel shows it.</summary>
		public void ShowTreeItem(Guid moduleID, int itemID)
		{
			TreeItemInfo item = Manager.TreeItems.Items.Cast<TreeItemInfo>().Single(i => i.ModuleID == moduleID && i.ItemID == itemID);
			Assert.True(Manager.ShowModule(moduleID, item));
		}

		public IDesignerModule Module(Guid moduleID)
		{
			return Manager.GetModuleInfo(moduleID).ModuleInstance;
		}

		/// <summary>A type of a module's assembly as ModuleManager loaded it.</summary>
		public Type ModuleType(Guid moduleID, string typeName)
		{
			return Manager.GetModuleInfo(moduleID).AssemblyInstance.GetType(typeName, true);
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		public void Dispose()
		{
			guard.Dispose();
			Manager.DisposeModuleInstances();
			Form.Dispose();
		}

		/// <summary>frmMain.CoreMethodInvoker: what the modules ask of the core.</summary>
		public class CoreInvoker : ModuleMethodInvoker
		{
			readonly Designer designer;
			public CoreInvoker(Designer designer) { this.designer = designer; }

			public Form GetMainForm() { return designer.Form; }

			public void ActivateModule(Guid moduleID, TreeItemInfo selectedTreeItemInfo)
			{
				designer.Manager.ShowModule(moduleID, selectedTreeItemInfo);
			}
		}
	}
}
