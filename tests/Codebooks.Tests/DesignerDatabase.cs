/*
 * Builds a fresh shop database and a working Designer infrastructure once for the test class that
 * uses it as a fixture. The constructor drops and recreates the database from the UpgradeDB
 * scripts and start data, then connects logging, cache, database engine, languages, business core,
 * form placement and module manager into a DesignerInfrastructure, and shows a main form whose
 * panel is every module's client area. A 3 s timer then closes modal dialogs seen on two ticks in
 * a row and records them in StrayDialogs. Scalar and Execute open a short-lived connection per
 * call so tests can read and change rows outside the business layer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Linq;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Logging;

namespace InShop.Tests.Codebooks
{
	/// <summary>
	/// The shop database made from the shipped UpgradeDB folder on the SQL Server stand-in (address from
	/// INSHOP_SQLSERVER, default 127.0.0.1,14330) in the installer's steps, and the Designer's
	/// infrastructure over it as frmMain builds it (CreateInfrastructure, login as the demo administrator
	/// in the "Server" nest, the main window's module host).
	/// </summary>
	public class DesignerDatabase : IDisposable
	{
		public const string DatabaseName = "InShopCodebooksTests";
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";
		/// <summary>
		/// CodeBase gives the assembly location as a URI; LocalPath turns it into the folder where
		/// UpgradeDB and config are expected to be.
		/// </summary>
		static readonly string TestDir = Path.GetDirectoryName(new Uri(typeof(DesignerDatabase).Assembly.CodeBase).LocalPath);

		public readonly string LogDirectory;
		public readonly DesignerInfrastructure Infrastructure;
		public readonly Form MainForm = new Form();
		public readonly Panel ClientArea = new Panel();

		public static string ConnectionString(string database)
		{
			// Every connection, including the one to master used for drop and create, uses the
			// same SQL login; only the catalog differs.
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		public DesignerDatabase()
		{
			// Runs first, because the engine and the login below need the database to exist.
			CreateDatabase(Path.Combine(TestDir, "UpgradeDB"));

			string work = Path.Combine(Path.GetTempPath(), "InShopCodebooksTests");
			LogDirectory = Path.Combine(work, "Log");
			// Emptied at start so the log checks in the tests read only output from this run.
			if (Directory.Exists(LogDirectory))
				Directory.Delete(LogDirectory, true);
			Directory.CreateDirectory(LogDirectory);

			DesignerPaths paths = new DesignerPaths();
			paths.ApplicationRoot = TestDir;
			paths.Log = LogDirectory;
			paths.Cache = Path.Combine(work, "Cache");
			paths.Languages = Path.GetFullPath(Path.Combine(TestDir, "..", "..", "Languages"));
			paths.Modules = Path.Combine(work, "Modules");
			Directory.CreateDirectory(paths.Modules);

			LogObject log = new LogObject(true, paths.Log);
			CacheManager cache = new CacheManager(paths.Cache, null);
			DBEngine db = new DBEngine(ConnectionString(DatabaseName), log, null);
			LanguageManager languages = new LanguageManager();
			languages.LanguageDirectory = paths.Languages;
			languages.LoadLanguages();
			languages.SelectLanguage("cs-CZ");
			Hashtable configTable = new Hashtable();
			configTable.Add("ConfigPath", Path.Combine(TestDir, "config"));
			BusinessCore core = new BusinessCore(db, log, cache, configTable);
			// Logging in comes before the nest is set on UserSession.
			core.Login("admin", "demo");
			core.UserSession.UserNest = core.GetNest("Server");

			SQLConfig sqlConfig = new SQLConfig(db);
			FormPlacementManager placement = new FormPlacementManager();
			placement.DBEngine = db;
			placement.SQLConfig = sqlConfig;

			ModuleManager modules = new ModuleManager();
			modules.ModulesDirectory = paths.Modules;
			modules.MenuStrip = new MenuStrip();
			// Whatever layout a module asks for, it gets the shared panel, which is where the
			// tests look for instantiated codebooks.
			modules.OnClientAreaNeeded += delegate(object sender, DesignerModuleLayoutType layoutType, ref ScrollableControl clientArea) { clientArea = ClientArea; };

			Infrastructure = new DesignerInfrastructure(db, log, cache, new ConfigManager(true), core, languages, paths,
				new ConfigManager(true), placement, sqlConfig, new GlobalUtils(), modules);
			// Set after construction, because the infrastructure itself is built with the module
			// manager.
			modules.DesignerInfrastructure = Infrastructure;
			// SetActiveLanguage without a profile: the shop's default language.
			Infrastructure.DefaultLanguage = core.GetDefaultLanguage();
			Infrastructure.ActiveLanguage = Infrastructure.DefaultLanguage;
			Infrastructure.InterModuleMethodInvoker = modules.InterModuleMethodInvoker;

			ClientArea.Dock = DockStyle.Fill;
			MainForm.Controls.Add(ClientArea);
			MainForm.Controls.Add(modules.MenuStrip);
			MainForm.Size = new System.Drawing.Size(800, 600);
			// Showing the form creates the window handles that codebooks, owned forms and the
			// guard timer rely on.
			MainForm.Show();
			// A message box nobody expects would hold a test up: one open for a whole tick is noted and closed.
			Timer guard = new Timer();
			guard.Interval = 3000;
			List<Form> seen = new List<Form>();
			guard.Tick += delegate
			{
				// OpenForms is copied with ToArray because closing a form during the loop changes
				// the collection.
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
					if (form != MainForm && form.Visible && form.Modal)
					{
						// A form must be visible and modal on two consecutive ticks, so between 3
						// and 6 s, before it is closed; seen only grows, so a later dialog of the
						// same instance is closed on its first tick.
						if (seen.Contains(form))
						{
							StrayDialogs.Add(form.GetType().Name + ": " + DialogText(form));
							form.DialogResult = DialogResult.Cancel;
						}
						else
							seen.Add(form);
					}
			};
			guard.Start();
		}

		/// <summary>The message boxes the guard had to close.</summary>
		public readonly List<string> StrayDialogs = new List<string>();

		static string DialogText(Form form)
		{
			// A framework message box keeps its text in a field; the Designer's dialogs show it in a label.
			System.Reflection.FieldInfo field = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			if (field != null)
				return (string)field.GetValue(form);
			return string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text).ToArray());
		}

		public static object Scalar(string sql, params SqlParameter[] parameters)
		{
			// A new engine per call, disposed at once, keeps these helpers independent of the
			// infrastructure's connection and transaction.
			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
				return db.ExecuteScalar(CommandType.Text, sql, parameters);
		}

		public static void Execute(string sql, params SqlParameter[] parameters)
		{
			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
				db.ExecuteNonQuery(CommandType.Text, sql, parameters);
		}

		public void Dispose()
		{
			// The database is left in place; the next CreateDatabase drops it before rebuilding.
			MainForm.Dispose();
		}

		/// <summary>The first-run Wizard's installdb.sql and InshopInstaller.RunInstall's objects and start data.</summary>
		static void CreateDatabase(string upgradeDB)
		{
			// Drops the database only when DB_ID finds it; the name is bracketed into the
			// statement and passed as a parameter for the check.
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + DatabaseName + "]", new SqlParameter("@database", DatabaseName));

			Hashtable markers = new Hashtable();
			// Each line of the form key=value maps the trimmed key to the trimmed value, so "A =
			// B" replaces A with B; lines without '=' or starting with it are skipped.
			foreach (string line in File.ReadAllLines(Path.Combine(upgradeDB, "installdb.sql.rep")))
				if (line.IndexOf('=') > 0)
					markers[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
			// Overrides whatever the replacement file gives for this marker, so the script creates
			// the test database.
			markers["<DBNAME>"] = DatabaseName;
			using (SqlConnection connection = new SqlConnection(ConnectionString("master")))
			{
				connection.Open();
				// These batches run against master because the script creates the database they
				// later use.
				foreach (string batch in Batches(Path.Combine(upgradeDB, "installdb.sql")))
				{
					StringBuilder sql = new StringBuilder(batch);
					foreach (string marker in markers.Keys)
						sql.Replace(marker, (string)markers[marker]);
					// Each marker is replaced in the batch text before it runs, so the batch
					// executes with the substituted values.
					using (SqlCommand command = new SqlCommand(sql.ToString(), connection))
						command.ExecuteNonQuery();
				}
			}

			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
			{
				// The object scripts and all start data run in one transaction that is committed
				// only after the version is recorded.
				db.BeginTransaction();
				foreach (string script in new string[] { "objectsdb.sql", "fulltextdb.sql" })
					foreach (string batch in Batches(Path.Combine(upgradeDB, script)))
						db.ExecuteNonQuery(CommandType.Text, batch);
				// Pairs of stored procedure and XML file, run in the listed order; each file goes
				// to its procedure whole as one @xmltext string.
				string[,] startData = {
					{ "spInstallISObjectType", "isobjecttype.xml" }, { "spInstallDSGGrid", "DSG_Grid.xml" },
					{ "spInstallDSGGrid_Column", "DSG_GridColumn.xml" }, { "spInstallDSGFiltersConstraints", "DSG_Filters_Constraints.xml" },
					{ "spInstallDSGFilters", "DSG_Filters.xml" }, { "spInstallDSGFiltersLevels", "DSG_Filters_Levels.xml" },
					{ "spInstallDSGFiltersConditions", "DSG_Filters_Conditions.xml" }, { "spInstallGlobalRestrictions", "GlobalRestrictions.xml" } };
				for (int i = 0; i < startData.GetLength(0); i++)
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(Path.Combine(upgradeDB, startData[i, 1]));
					db.ExecuteNonQuery(CommandType.StoredProcedure, startData[i, 0], new SqlParameter("@xmltext", doc.OuterXml));
				}
				db.ExecuteNonQuery(CommandType.StoredProcedure, "spInsertBasicAppData");
				// Records the database version as 1.0.0.
				db.ExecuteNonQuery(CommandType.StoredProcedure, "UpdateVersionInfo",
					new SqlParameter("@MajorVersion", (object)1), new SqlParameter("@MinorVersion", (object)0), new SqlParameter("@SubVersion", (object)0));
				db.CommitTransaction();
			}
		}

		static string[] Batches(string file)
		{
			ArrayList batches = new ArrayList();
			StringBuilder batch = new StringBuilder();
			foreach (string line in File.ReadAllLines(file))
			{
				// A batch ends at a line that is only "go" in any letter case, ignoring
				// surrounding whitespace; for "A", "GO", "", "go", "B" the result is two batches,
				// A and B.
				if (string.Compare(line.Trim(), "go", true) == 0)
				{
					// Empty or blank batches are dropped, so consecutive go lines run nothing.
					if (batch.ToString().Trim().Length > 0)
						batches.Add(batch.ToString());
					batch.Length = 0;
				}
				else
					batch.Append(line).Append('\n');
			}
			// Text after the last go line is kept as a final batch.
			if (batch.ToString().Trim().Length > 0)
				batches.Add(batch.ToString());
			return (string[])batches.ToArray(typeof(string));
		}
	}
}
