/*
 * Builds a fresh shop database once for the Designer test collection and a Designer infrastructure
 * over it. The constructor first drops any earlier database through master. Next it runs
 * installdb.sql batch by batch with markers from installdb.sql.rep substituted. Then, in one
 * transaction, it runs the object and full-text scripts, three XML start-data procedures and the
 * basic data procedure. After that it wires logging, cache, languages, the business core, form
 * placement, settings and a module manager into a DesignerInfrastructure, logs in and registers a
 * FilterManager, which the Core and FilterManager properties read back.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Xml;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Xunit;

namespace InShop.Tests.DesignerTools
{
	/// <summary>
	/// The shop database made once from the shipped UpgradeDB folder on the SQL Server stand-in (steps of
	/// the installer: installdb.sql with its markers, objectsdb.sql, fulltextdb.sql, start data, basic
	/// data), the filter constraints of a test module installed as a module ships them (the start data
	/// procedure), and the Designer's infrastructure built the way frmMain.CreateInfrastructure and
	/// DoLogin build it, with the demo administrator logged in.
	/// </summary>
	public class DesignerFixture
	{
		public const string DatabaseName = "InShopDesignerToolsTests";
		/// <summary>
		/// The INSHOP_SQLSERVER environment variable, when set, replaces the built-in server for
		/// every connection string.
		/// </summary>
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";
		/// <summary>The module whose constraints Data/FilterConstraints.xml holds.</summary>
		public static readonly Guid ModuleID = new Guid("{6E1D4C2A-93B7-4F0E-8A51-3C7D2B9E0F61}");

		/// <summary>
		/// The data folders (UpgradeDB, Data, config) are resolved from here.
		/// </summary>
		static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory;
		// The build's layout: out/tests/DesignerTools.Tests/ next to out/Languages/.
		static readonly string LanguagesDir = Path.GetFullPath(Path.Combine(TestDir, "..", "..", "Languages"));

		public readonly DesignerInfrastructure Infrastructure;

		/// <summary>
		/// The same account serves master, for dropping and creating the database, and the test
		/// database itself.
		/// </summary>
		public static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		public DesignerFixture()
		{
			string upgradeDB = Path.Combine(TestDir, "UpgradeDB");
			// A database cannot be dropped while connected to it, so this runs on master before
			// anything else.
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + DatabaseName + "]", new SqlParameter("@database", DatabaseName));

			Hashtable markers = new Hashtable();
			// Each line with '=' after its first character gives a marker before the first '=' and
			// a replacement after it, both trimmed. For example, "X = y" sets markers["X"] to "y".
			// Lines without '=' or starting with it are skipped.
			foreach (string line in File.ReadAllLines(Path.Combine(upgradeDB, "installdb.sql.rep")))
				if (line.IndexOf('=') > 0)
					markers[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
			// Set after the file is read, so the database name always wins over any <DBNAME> line
			// in the file.
			markers["<DBNAME>"] = DatabaseName;
			// A plain connection without a transaction, because database creation cannot run
			// inside one.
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
				// The scripts and start data either all land or none do, so a failing step leaves
				// no half-filled database.
				db.BeginTransaction();
				foreach (string script in new string[] { "objectsdb.sql", "fulltextdb.sql" })
					foreach (string batch in Batches(Path.Combine(upgradeDB, script)))
						db.ExecuteNonQuery(CommandType.Text, batch);
				// Each row pairs a procedure with its XML file. The filter constraints come from
				// the test's own Data folder, which installs them the way a module ships them.
				string[,] startData = {
					{ "spInstallISObjectType", Path.Combine(upgradeDB, "isobjecttype.xml") },
					{ "spInstallGlobalRestrictions", Path.Combine(upgradeDB, "GlobalRestrictions.xml") },
					{ "spInstallDSGFiltersConstraints", Path.Combine(TestDir, "Data", "FilterConstraints.xml") } };
				for (int i = 0; i < startData.GetLength(0); i++)
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(startData[i, 1]);
					// The file is parsed and serialized again through OuterXml, so the procedure
					// receives one well-formed XML string as @xmltext.
					db.ExecuteNonQuery(CommandType.StoredProcedure, startData[i, 0], new SqlParameter("@xmltext", doc.OuterXml));
				}
				// Basic data goes in after the start data above, within the same transaction.
				db.ExecuteNonQuery(CommandType.StoredProcedure, "spInsertBasicAppData");
				db.CommitTransaction();
			}

			string work = Path.Combine(Path.GetTempPath(), DatabaseName);
			// Log and cache live in a temp folder named after the database; only Log is created
			// here.
			Directory.CreateDirectory(Path.Combine(work, "Log"));
			LogObject log = new LogObject(true, Path.Combine(work, "Log"));
			CacheManager cache = new CacheManager(Path.Combine(work, "Cache"), null);
			DBEngine dbe = new DBEngine(ConnectionString(DatabaseName), log, null);

			LanguageManager languages = new LanguageManager();
			languages.LanguageDirectory = LanguagesDir;
			languages.LoadLanguages();
			languages.SelectLanguage("cs-CZ");

			Hashtable businessConfig = new Hashtable();
			businessConfig.Add("ConfigPath", Path.Combine(TestDir, "config"));
			BusinessCore core = new BusinessCore(dbe, log, cache, businessConfig);

			DesignerPaths paths = new DesignerPaths();
			paths.Languages = LanguagesDir;
			FormPlacementManager placement = new FormPlacementManager();
			placement.DBEngine = dbe;
			SQLConfig sqlConfig = new SQLConfig(dbe);
			placement.SQLConfig = sqlConfig;
			// No modules directory is set, so nothing is loaded; the manager exists to serve as
			// the infrastructure's method invoker.
			ModuleManager modules = new ModuleManager();

			Infrastructure = new DesignerInfrastructure(dbe, log, cache, null, core, languages, paths, null, placement,
				sqlConfig, new GlobalUtils(), modules);
			// This repeats the two-way wiring the host tests use: the manager receives the
			// infrastructure, and the infrastructure exposes the manager's invoker.
			modules.DesignerInfrastructure = Infrastructure;
			Infrastructure.InterModuleMethodInvoker = modules.InterModuleMethodInvoker;

			core.Login("admin", "demo");
			// UserSession exists only after Login, so the nest is set after it.
			core.UserSession.UserNest = core.GetNest("Server");

			// BaseCodebook registers the shared filter manager the filter dialogs take.
			Infrastructure.SetObjectToHashtable(DesignerInfrastructure.ObjectIdentifier.FilterManager, new FilterManager(Infrastructure));
		}

		public BusinessCore Core
		{
			get { return Infrastructure.BusinessCore; }
		}

		public FilterManager FilterManager
		{
			get { return (FilterManager)Infrastructure.GetObjectFromHashtable(DesignerInfrastructure.ObjectIdentifier.FilterManager); }
		}

		/// <summary>The GO-separated batches of a script, as the installer splits them.</summary>
		static string[] Batches(string file)
		{
			ArrayList batches = new ArrayList();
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
			return (string[])batches.ToArray(typeof(string));
		}
	}

	/// <summary>One database and one set of WinForms objects: the test classes run one after another.</summary>
	[CollectionDefinition("Designer")]
	public class DesignerCollection : ICollectionFixture<DesignerFixture>
	{
	}
}
