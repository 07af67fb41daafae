/*
 * Builds, once for the "Designer infrastructure" collection, the infrastructure the Designer
 * utility tests use. It drops and recreates the test database from the install script, with that
 * script's markers replaced, and then runs the objects script in the new database. It loads the
 * Czech language plug-in and wraps the database engine and the languages in a
 * DesignerInfrastructure whose other services are null. Through DesignerSetupCollection, xUnit
 * creates a single instance and hands it to every test class marked with that collection name.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Xunit;

namespace InShop.Tests.DesignerUtilities
{
	/// <summary>
	/// The Designer's infrastructure as its start builds the parts these tools use: the Czech language
	/// plug-in from out/Languages and a database engine over a shop database made from the shipped
	/// installdb.sql (with its markers) and objectsdb.sql on the SQL Server stand-in (address from
	/// INSHOP_SQLSERVER, default 127.0.0.1,14330), made once per test run.
	/// </summary>
	public class DesignerSetup
	{
		public const string Collection = "Designer infrastructure";
		public const string DatabaseName = "InShopDesignerUtilitiesTests";
		/// <summary>
		/// The environment variable, when set, replaces the default server address.
		/// </summary>
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";
		/// <summary>
		/// The test output folder; the Languages folder is found two levels above it.
		/// </summary>
		static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory;

		public readonly DesignerInfrastructure Infrastructure;

		static string ConnectionString(string database)
		{
			// Every connection uses the same SQL login; only the catalog changes, between master
			// and the test database.
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		public DesignerSetup()
		{
			string upgradeDB = Path.Combine(TestDir, "UpgradeDB");
			// The database is dropped on master first, so each run starts from a database the
			// scripts build anew.
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + DatabaseName + "]", new SqlParameter("@database", DatabaseName));
			Hashtable markers = new Hashtable();
			// Each line of the form key=value adds a marker: the key is the text before the first
			// '=' and the value everything after it, both trimmed (" <X> = a=b " gives "<X>" and
			// "a=b"). Lines without '=', or starting with it, are skipped, and a repeated key
			// keeps its last value.
			foreach (string line in File.ReadAllLines(Path.Combine(upgradeDB, "installdb.sql.rep")))
				if (line.IndexOf('=') > 0)
					markers[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
			// Set after the file is read, so it overrides any <DBNAME> the file defines.
			markers["<DBNAME>"] = DatabaseName;
			// The install script runs on master over a plain connection, one command per batch,
			// with every marker replaced in each batch. Hashtable key order is unspecified, so
			// markers are replaced in no fixed order.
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
			// The objects script runs in the new database, batch by batch, after the install
			// script has created that database.
			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
				foreach (string batch in Batches(Path.Combine(upgradeDB, "objectsdb.sql")))
					db.ExecuteNonQuery(CommandType.Text, batch);

			LanguageManager languages = new LanguageManager();
			languages.LanguageDirectory = Path.GetFullPath(Path.Combine(TestDir, "..", "..", "Languages"));
			languages.LoadLanguages();
			// SelectLanguage returns false when no cs-CZ plug-in was loaded, so a missing plug-in
			// fails the fixture's construction.
			Assert.True(languages.SelectLanguage("cs-CZ"));
			DesignerPaths paths = new DesignerPaths();
			paths.Languages = languages.LanguageDirectory;
			// Only the database engine, the language manager and the paths are given; every other
			// argument is null.
			Infrastructure = new DesignerInfrastructure(new DBEngine(ConnectionString(DatabaseName)), null, null, null, null,
				languages, paths, null, null, null, null, null);
		}

		/// <summary>The GO-separated batches of a script, as the installer splits them.</summary>
		static string[] Batches(string file)
		{
			// A line that is "go", ignoring case and surrounding whitespace, ends a batch; lines
			// are joined with '\n', blank batches are dropped, and a last batch with no GO after
			// it is kept. For example "a", "GO", "", "go", "b" gives "a\n" and "b\n". A line such
			// as "GO 5" is not a separator.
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
	/// The collection name ties DesignerSetup, as a shared fixture, to every test class that has
	/// [Collection(DesignerSetup.Collection)].
	/// </summary>
	[CollectionDefinition(DesignerSetup.Collection)]
	public class DesignerSetupCollection : ICollectionFixture<DesignerSetup>
	{
	}
}
