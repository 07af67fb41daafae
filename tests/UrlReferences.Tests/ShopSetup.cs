/*
 * Builds the test shop database and the Designer infrastructure on top of it, shared through the
 * collection fixture by every test class in the "Shop database" collection. The constructor drops
 * and recreates the database by running installdb.sql on master with its markers replaced. It then
 * runs the object and full-text scripts, the XML start data and the basic data in one transaction.
 * Last, it wires the log, cache, languages and business core together and logs in. The steps must
 * keep this order, because the infrastructure needs the filled database and the login needs the
 * business core.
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
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Xunit;

namespace InShop.Tests.UrlReferences
{
	/// <summary>
	/// The shop database made once from the shipped UpgradeDB folder on the SQL Server stand-in (the
	/// installer's steps: installdb.sql with its markers, objectsdb.sql, fulltextdb.sql, start data,
	/// basic data) and the Designer's infrastructure built as frmMain.CreateInfrastructure and DoLogin
	/// build it, with the demo administrator logged in and the default language active.
	/// </summary>
	public class ShopSetup
	{
		public const string Collection = "Shop database";
		public const string DatabaseName = "InShopUrlReferencesTests";
		/// <summary>
		/// INSHOP_SQLSERVER takes precedence when it is set; otherwise a local address with its own
		/// port is used.
		/// </summary>
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";
		static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory;

		public readonly DesignerInfrastructure Infrastructure;

		static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		public ShopSetup()
		{
			string upgradeDB = Path.Combine(TestDir, "UpgradeDB");
			// Drops a database left over from an earlier run so that each run starts empty; the
			// name is put into the statement itself because DROP DATABASE takes an identifier, not
			// a parameter.
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + DatabaseName + "]", new SqlParameter("@database", DatabaseName));
			Hashtable markers = new Hashtable();
			// Each line with an = after at least one character gives a marker and its replacement,
			// both trimmed, so "<X> = y" gives "<X>" and "y"; lines with no = or with = first are
			// ignored, and a later duplicate key overwrites an earlier one.
			foreach (string line in File.ReadAllLines(Path.Combine(upgradeDB, "installdb.sql.rep")))
				if (line.IndexOf('=') > 0)
					markers[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
			// <DBNAME> is always the test database, whatever the file says.
			markers["<DBNAME>"] = DatabaseName;
			using (SqlConnection connection = new SqlConnection(ConnectionString("master")))
			{
				connection.Open();
				// Each batch runs against master on one open connection, with every marker
				// replaced in it first.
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
				// The scripts and the data are committed together, and only after the last step
				// has run.
				db.BeginTransaction();
				foreach (string script in new string[] { "objectsdb.sql", "fulltextdb.sql" })
					foreach (string batch in Batches(Path.Combine(upgradeDB, script)))
						db.ExecuteNonQuery(CommandType.Text, batch);
				// Each pair names a stored procedure and the XML file whose whole content it
				// receives as @xmltext.
				foreach (string[] data in new string[][] { new string[] { "spInstallISObjectType", "isobjecttype.xml" }, new string[] { "spInstallGlobalRestrictions", "GlobalRestrictions.xml" } })
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(Path.Combine(upgradeDB, data[1]));
					db.ExecuteNonQuery(CommandType.StoredProcedure, data[0], new SqlParameter("@xmltext", doc.OuterXml));
				}
				db.ExecuteNonQuery(CommandType.StoredProcedure, "spInsertBasicAppData");
				db.CommitTransaction();
			}

			// The log, cache and temp folders sit under a temp directory named after the database.
			string work = Path.Combine(Path.GetTempPath(), DatabaseName);
			Directory.CreateDirectory(Path.Combine(work, "Log"));
			LogObject log = new LogObject(true, Path.Combine(work, "Log"));
			CacheManager cache = new CacheManager(Path.Combine(work, "Cache"), null);
			DBEngine dbe = new DBEngine(ConnectionString(DatabaseName), log, null);

			LanguageManager languages = new LanguageManager();
			// Languages are loaded from a folder two levels above the test output, and cs-CZ must
			// be selectable.
			languages.LanguageDirectory = Path.GetFullPath(Path.Combine(TestDir, "..", "..", "Languages"));
			languages.LoadLanguages();
			Assert.True(languages.SelectLanguage("cs-CZ"));

			Hashtable businessConfig = new Hashtable();
			businessConfig.Add("ConfigPath", Path.Combine(TestDir, "config"));
			BusinessCore core = new BusinessCore(dbe, log, cache, businessConfig);
			DesignerPaths paths = new DesignerPaths();
			paths.Languages = languages.LanguageDirectory;
			paths.Temp = Path.Combine(work, "Temp");
			SQLConfig sqlConfig = new SQLConfig(dbe);
			Infrastructure = new DesignerInfrastructure(dbe, log, cache, null, core, languages, paths, null, null,
				sqlConfig, new GlobalUtils(), null);

			// The session's nest is set to "Server" after the login and before the default
			// language is taken from the core.
			core.Login("admin", "demo");
			core.UserSession.UserNest = core.GetNest("Server");
			Infrastructure.DefaultLanguage = core.GetDefaultLanguage();
			Infrastructure.ActiveLanguage = core.GetDefaultLanguage();
		}

		public BusinessCore Core
		{
			get { return Infrastructure.BusinessCore; }
		}

		/// <summary>The GO-separated batches of a script, as the installer splits them.</summary>
		static string[] Batches(string file)
		{
			// Splits the script on lines that are GO in any letter case, ignoring surrounding
			// whitespace; GO lines are dropped, batches that are only whitespace are skipped, and
			// the last batch is kept even without a closing GO, so "a", "GO", "", "go", "b" gives
			// "a\n" and "b\n".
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

	/// <summary>
	/// Binds the collection name to ShopSetup, so that xunit creates one instance for all test
	/// classes in the collection and passes it to their constructors.
	/// </summary>
	[CollectionDefinition(ShopSetup.Collection)]
	public class ShopSetupCollection : ICollectionFixture<ShopSetup>
	{
	}
}
