using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Xml;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;

namespace InShop.Tests.Schema
{
	/// <summary>
	/// The shop database made once for the test classes from the shipped UpgradeDB folder on the SQL
	/// Server stand-in that .ci/run starts (address from INSHOP_SQLSERVER, default 127.0.0.1,14330),
	/// in the steps the installer code takes (the Wizard's CommandExecutor and InshopInstaller.RunInstall
	/// are in parts not yet in the build).
	/// </summary>
	public class ShopSchema
	{
		public const string DatabaseName = "InShopSchemaTests";
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";

		public static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		public static string Folder(string name)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
		}

		public ShopSchema()
		{
			string upgradeDB = Folder("UpgradeDB");
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + DatabaseName + "]", new SqlParameter("@database", DatabaseName));

			// First-run Wizard (WizardPage7): installdb.sql with the markers of installdb.sql.rep, batch by
			// batch on one connection.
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

			// InshopInstaller.RunInstall: objects, full text, start data, basic data and version in one transaction.
			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
			{
				db.BeginTransaction();
				foreach (string script in new string[] { "objectsdb.sql", "fulltextdb.sql" })
					foreach (string batch in Batches(Path.Combine(upgradeDB, script)))
						db.ExecuteNonQuery(CommandType.Text, batch);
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
				db.ExecuteNonQuery(CommandType.StoredProcedure, "UpdateVersionInfo",
					new SqlParameter("@MajorVersion", (object)1), new SqlParameter("@MinorVersion", (object)0), new SqlParameter("@SubVersion", (object)0));
				db.CommitTransaction();
			}
		}

		/// <summary>The GO-separated batches of a script, as CommandExecutor and InshopInstaller split them.</summary>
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

		/// <summary>The business core as InshopInstaller and the programs build it: log, cache, database layer, config folder.</summary>
		public BusinessCore CreateCore()
		{
			string work = Path.Combine(Path.GetTempPath(), "InShopSchemaTests");
			Directory.CreateDirectory(Path.Combine(work, "Log"));
			LogObject log = new LogObject(true, Path.Combine(work, "Log"));
			CacheManager cache = new CacheManager(Path.Combine(work, "Cache"));
			DBEngine db = new DBEngine(ConnectionString(DatabaseName), log, null);
			Hashtable configTable = new Hashtable();
			configTable.Add("ConfigPath", Folder("config"));
			return new BusinessCore(db, log, cache, configTable);
		}

		/// <summary>A core with the demo administrator logged in, working in the "Server" nest as the Designer does.</summary>
		public BusinessCore LoggedInCore()
		{
			BusinessCore core = CreateCore();
			core.Login("admin", "demo");
			core.UserSession.UserNest = core.GetNest("Server");
			return core;
		}
	}
}
