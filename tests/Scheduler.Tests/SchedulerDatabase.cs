/*
 * Builds the test shop database on the SQL Server named by INSHOP_SQLSERVER. Create drops the
 * database and recreates it from installdb.sql, with the markers from installdb.sql.rep
 * substituted. The constructor then runs the object scripts, loads the start-data XML files
 * through their stored procedures and inserts the basic data, all in one transaction. Batches
 * splits a script at lines that hold only "go". LoggedInCore and AddTask let other tests get a
 * logged-in business core over any such database and save an hourly task in it.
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
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Modules.Scheduler;

namespace InShop.Tests.Scheduler
{
	/// <summary>
	/// The shop database made from the shipped UpgradeDB folder on the SQL Server stand-in that .ci/run starts
	/// (INSHOP_SQLSERVER, default 127.0.0.1,14330), in the installer's steps: installdb.sql with its markers,
	/// objectsdb.sql, the start data and the basic data.
	/// </summary>
	public class SchedulerDatabase
	{
		public const string DatabaseName = "InShopSchedulerTests";
		/// <summary>
		/// The environment variable wins when it is set; otherwise the local default server and
		/// port are used.
		/// </summary>
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";
		/// <summary>
		/// BaseDirectory ends with a slash, which is trimmed here so that the value is a plain
		/// folder path.
		/// </summary>
		public static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');

		public static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		public SchedulerDatabase()
		{
			string upgradeDB = Path.Combine(TestDir, "UpgradeDB");
			// Create runs first, so each instance starts from a freshly created database.
			Create(DatabaseName);

			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
			{
				// The commit comes only after every script batch, every start-data file and the
				// basic data have run.
				db.BeginTransaction();
				foreach (string script in new string[] { "objectsdb.sql", "fulltextdb.sql" })
					foreach (string batch in Batches(Path.Combine(upgradeDB, script)))
						db.ExecuteNonQuery(CommandType.Text, batch);
				// Each row pairs a stored procedure with the XML file whose whole text it receives
				// as @xmltext; the rows run in the order listed.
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
				db.CommitTransaction();
			}
		}

		/// <summary>The first-run Wizard's step: the database made anew by installdb.sql, its markers replaced.</summary>
		public static void Create(string database)
		{
			string upgradeDB = Path.Combine(TestDir, "UpgradeDB");
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + database + "]", new SqlParameter("@database", database));
			Hashtable markers = new Hashtable();
			// Each name=value line becomes a marker, and only the first '=' splits the line; for
			// example, "A=b=c" maps A to "b=c". Lines without '=' or starting with it are skipped.
			foreach (string line in File.ReadAllLines(Path.Combine(upgradeDB, "installdb.sql.rep")))
				if (line.IndexOf('=') > 0)
					markers[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
			// <DBNAME> is set after the file is read, so it always names the requested database.
			markers["<DBNAME>"] = database;
			// A plain connection to master runs the batches one by one, outside any transaction,
			// because CREATE DATABASE cannot run inside one.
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
		}

		static string[] Batches(string file)
		{
			ArrayList batches = new ArrayList();
			StringBuilder batch = new StringBuilder();
			foreach (string line in File.ReadAllLines(file))
			{
				// A separator is "go" in any case with optional surrounding spaces, such as "  GO
				// "; the separator line is dropped and closes the current batch.
				if (string.Compare(line.Trim(), "go", true) == 0)
				{
					// Empty batches, for example from two "go" lines in a row, are not returned.
					if (batch.ToString().Trim().Length > 0)
						batches.Add(batch.ToString());
					batch.Length = 0;
				}
				else
					batch.Append(line).Append('\n');
			}
			// Any text after the last "go" forms a final batch.
			if (batch.ToString().Trim().Length > 0)
				batches.Add(batch.ToString());
			return (string[])batches.ToArray(typeof(string));
		}

		/// <summary>A business core as the service builds it, the demo administrator logged in, in the "Server" nest.</summary>
		public BusinessCore LoggedInCore()
		{
			return LoggedInCore(DatabaseName);
		}

		public static BusinessCore LoggedInCore(string database)
		{
			// Every core made here shares one working folder under the temp path for its log and
			// cache.
			string work = Path.Combine(Path.GetTempPath(), "InShopSchedulerTests");
			Directory.CreateDirectory(Path.Combine(work, "Log"));
			LogObject log = new LogObject(true, Path.Combine(work, "Log"));
			Hashtable configTable = new Hashtable();
			configTable.Add("ConfigPath", Path.Combine(TestDir, "config"));
			BusinessCore core = new BusinessCore(new DBEngine(ConnectionString(database), log, null), log, new CacheManager(Path.Combine(work, "Cache")), configTable);
			core.Login("admin", "demo");
			// The nest is set on the session that Login has just created.
			core.UserSession.UserNest = core.GetNest("Server");
			return core;
		}

		/// <summary>
		/// A scheduled task saved as the Designer's scheduler module makes one: its parameters (TaskBase) and timing
		/// saved with it, repeated every hour from the given start.
		/// </summary>
		public static ScheduledTask AddTask(BusinessCore core, string name, string taskIdent, DateTime start, string str1, bool sendEmail)
		{
			// The timing is attached before Save so that both are stored together; Period 1 with
			// Hour means a run every hour from start.
			ScheduledTask task = new ScheduledTask(core);
			task.Name = name;
			task.TaskIdent = taskIdent;
			task.TaskBase.Str1 = str1;
			task.SendEmail = sendEmail;
			TaskTiming timing = new TaskTiming(core);
			timing.TimingType = TimingTypeEnum.Repeat;
			timing.Period = 1;
			timing.PeriodUnit = PeriodUnitEnum.Hour;
			timing.BaseDateTime = start;
			timing.Enabled = true;
			task.TaskTiming = timing;
			task.Save();
			return task;
		}
	}
}
