// Stand-in for Microsoft SQL Server: what the session knows of its tables (from SQLite's schema),
// the catalog views (sys.*, INFORMATION_SCHEMA.*, the old sysobjects/sysprocesses) made as
// temporary views and tables over what the stand-in holds, server properties and @@ variables.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
	sealed class ColumnInfo
	{
		public string Name;
		public SqlType Type;
		public bool NotNull;
		public bool Identity;
		public bool Computed;
	}

	sealed class TableInfo
	{
		public string Name;
		public bool IsView;
		public bool Temp;
		public string IdentityColumn;
		public readonly List<ColumnInfo> Columns = new List<ColumnInfo>();

		public ColumnInfo Column(string name)
		{
			return Columns.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
		}
	}

	sealed partial class Session
	{
		readonly Dictionary<string, TableInfo> tables = new Dictionary<string, TableInfo>(StringComparer.OrdinalIgnoreCase);
		readonly HashSet<string> catalogReady = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>A table or view as SQLite holds it (temporary ones first); null when there is none.</summary>
		public TableInfo Table(string name)
		{
			TableInfo info;
			if (tables.TryGetValue(name, out info))
				return info;
			string type = null, sql = null, realName = null;
			bool temp = false;
			using (SqliteCommand command = Db.CreateCommand())
			{
				command.CommandText = "SELECT type, sql, name, 1 FROM sqlite_temp_master WHERE name = @n COLLATE NOCASE AND type IN ('table', 'view') "
					+ "UNION ALL SELECT type, sql, name, 0 FROM sqlite_master WHERE name = @n COLLATE NOCASE AND type IN ('table', 'view')";
				command.Parameters.AddWithValue("@n", name);
				using (SqliteDataReader reader = command.ExecuteReader())
				{
					if (reader.Read())
					{
						type = reader.GetString(0);
						sql = reader.IsDBNull(1) ? string.Empty : reader.GetString(1);
						realName = reader.GetString(2);
						temp = reader.GetInt64(3) == 1;
					}
				}
			}
			if (type == null)
				return null;
			info = new TableInfo { Name = realName, IsView = type == "view", Temp = temp };
			bool autoincrement = sql.IndexOf("AUTOINCREMENT", StringComparison.OrdinalIgnoreCase) >= 0;
			using (SqliteCommand command = Db.CreateCommand())
			{
				command.CommandText = "PRAGMA " + (temp ? "temp." : "main.") + "table_xinfo(" + Translator.Quote(realName) + ")";
				using (SqliteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						ColumnInfo column = new ColumnInfo
						{
							Name = reader.GetString(1),
							NotNull = reader.GetInt64(3) != 0,
							Computed = reader.GetInt64(6) >= 2
						};
						string decl = reader.IsDBNull(2) ? string.Empty : reader.GetString(2);
						bool key = reader.GetInt64(5) > 0;
						if (autoincrement && key && decl.Equals("INTEGER", StringComparison.OrdinalIgnoreCase))
						{
							column.Identity = true;
							info.IdentityColumn = column.Name;
							Match declared = Regex.Match(sql, Regex.Escape(Translator.Quote(column.Name)) + @" INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL /\*(\w+)\*/");
							column.Type = declared.Success ? SqlType.FromDecl(declared.Groups[1].Value) : SqlType.Int;
						}
						else
							column.Type = decl == "INTEGER" ? SqlType.Int : decl == "BLOB" || decl == "NUM" || decl == "NUMERIC" ? null : SqlType.FromDecl(decl);
						info.Columns.Add(column);
					}
				}
			}
			if (info.IsView && !temp)
			{
				// a view's computed columns have no declared type in SQLite; the types its query had are kept
				using (SqliteCommand command = Db.CreateCommand())
				{
					command.CommandText = "SELECT ordinal, type FROM \"__tsql_view_columns\" WHERE view = @n";
					command.Parameters.AddWithValue("@n", realName);
					using (SqliteDataReader reader = command.ExecuteReader())
						while (reader.Read())
						{
							int ordinal = (int)reader.GetInt64(0);
							if (ordinal < info.Columns.Count && info.Columns[ordinal].Type == null)
								info.Columns[ordinal].Type = Functions.TypeFromName(reader.GetString(1));
						}
				}
			}
			tables[name] = info;
			return info;
		}

		// ---- catalog views ----------------------------------------------------------------------

		/// <summary>Makes the catalog view of this name available to the current statement; returns its SQLite name.</summary>
		public string Catalog(string name)
		{
			string key = name.ToLowerInvariant();
			if (key.StartsWith("sys.") && !CatalogViews.ContainsKey(key) && CatalogViews.ContainsKey(key.Substring(4)))
				key = key.Substring(4);
			if (key == "sys.sysprocesses") key = "sysprocesses";
			if (key == "sys.sysdatabases") key = "sysdatabases";
			if (key == "sys.sysobjects") key = "sysobjects";
			if (key == "sys.syscolumns") key = "syscolumns";
			string view;
			if (key == "sys.all_objects")
				Catalog("sys.objects");
			if (key == "sysindexes")
				Catalog("sys.indexes");
			if (CatalogViews.TryGetValue(key, out view))
			{
				if (catalogReady.Add(key))
					NonQuery("DROP VIEW IF EXISTS temp." + Translator.Quote(key) + "; CREATE TEMP VIEW " + Translator.Quote(key) + " AS " + view);
				return key;
			}
			switch (key)
			{
				case "sys.databases":
				case "sysdatabases":
				case "sys.database_files":
				case "sysprocesses":
				case "sys.dm_exec_sessions":
					RefreshServerCatalog(key);
					return key;
			}
			throw new SqlError(208, 16, "Invalid object name '" + name + "'.");
		}

		const string TypeDesc = "CASE type WHEN 'U' THEN 'USER_TABLE' WHEN 'V' THEN 'VIEW' WHEN 'P' THEN 'SQL_STORED_PROCEDURE' WHEN 'FN' THEN 'SQL_SCALAR_FUNCTION' "
			+ "WHEN 'IF' THEN 'SQL_INLINE_TABLE_VALUED_FUNCTION' WHEN 'TF' THEN 'SQL_TABLE_VALUED_FUNCTION' WHEN 'PK' THEN 'PRIMARY_KEY_CONSTRAINT' WHEN 'UQ' THEN 'UNIQUE_CONSTRAINT' "
			+ "WHEN 'F' THEN 'FOREIGN_KEY_CONSTRAINT' WHEN 'D' THEN 'DEFAULT_CONSTRAINT' WHEN 'C' THEN 'CHECK_CONSTRAINT' ELSE type END";

		const string Columns = "SELECT o.object_id AS object_id, o.name AS table_name, o.type AS table_type, c.name AS name, c.cid + 1 AS column_id, c.type AS decl, "
			+ "c.\"notnull\" AS \"notnull\", c.dflt_value AS dflt_value, c.pk AS pk, c.hidden AS hidden FROM \"__tsql_objects\" o JOIN pragma_table_xinfo(o.name) c WHERE o.type IN ('U', 'V')";

		/// <summary>
		/// Every object is shown in schema 1 (dbo) and every index as type 2 NONCLUSTERED.
		/// sys.schemas holds only four fixed rows, whereas SQL Server also lists the db_ role
		/// schemas and reports clustered indexes with type 1.
		/// </summary>
		static readonly Dictionary<string, string> CatalogViews = new Dictionary<string, string>
		{
			["sys.objects"] = "SELECT name, object_id, NULL AS principal_id, 1 AS schema_id, parent_object_id, type, " + TypeDesc + " AS type_desc, create_date, modify_date, 0 AS is_ms_shipped, 0 AS is_published, 0 AS is_schema_published FROM \"__tsql_objects\"",
			["sys.all_objects"] = "SELECT * FROM \"sys.objects\"",
			["sys.tables"] = "SELECT name, object_id, NULL AS principal_id, 1 AS schema_id, parent_object_id, type, " + TypeDesc + " AS type_desc, create_date, modify_date, 0 AS is_ms_shipped, 0 AS max_column_id_used FROM \"__tsql_objects\" WHERE type = 'U'",
			["sys.views"] = "SELECT name, object_id, NULL AS principal_id, 1 AS schema_id, parent_object_id, type, " + TypeDesc + " AS type_desc, create_date, modify_date, 0 AS is_ms_shipped FROM \"__tsql_objects\" WHERE type = 'V'",
			["sys.procedures"] = "SELECT name, object_id, NULL AS principal_id, 1 AS schema_id, parent_object_id, type, " + TypeDesc + " AS type_desc, create_date, modify_date, 0 AS is_ms_shipped FROM \"__tsql_objects\" WHERE type = 'P'",
			["sys.sql_modules"] = "SELECT object_id, definition FROM \"__tsql_objects\" WHERE type IN ('P', 'V', 'FN', 'IF', 'TF')",
			["sys.schemas"] = "SELECT 'dbo' AS name, 1 AS schema_id, 1 AS principal_id UNION ALL SELECT 'guest', 2, 2 UNION ALL SELECT 'INFORMATION_SCHEMA', 3, 3 UNION ALL SELECT 'sys', 4, 4",
			["sys.columns"] = "SELECT object_id, name, column_id, tsql_declinfo(decl, 'system_type_id') AS system_type_id, tsql_declinfo(decl, 'system_type_id') AS user_type_id, "
				+ "tsql_declinfo(decl, 'max_length') AS max_length, tsql_declinfo(decl, 'precision') AS precision, tsql_declinfo(decl, 'scale') AS scale, "
				+ "CASE WHEN \"notnull\" = 0 THEN 1 ELSE 0 END AS is_nullable, CASE WHEN decl = 'INTEGER' AND pk > 0 THEN 1 ELSE 0 END AS is_identity, CASE WHEN hidden >= 2 THEN 1 ELSE 0 END AS is_computed FROM (" + Columns + ")",
			["sys.indexes"] = "SELECT o.object_id AS object_id, substr(i.name, length(o.name) + 2) AS name, i.seq + 1 AS index_id, 2 AS type, 'NONCLUSTERED' AS type_desc, i.\"unique\" AS is_unique, "
				+ "CASE WHEN i.origin = 'pk' THEN 1 ELSE 0 END AS is_primary_key, CASE WHEN i.origin = 'u' THEN 1 ELSE 0 END AS is_unique_constraint FROM \"__tsql_objects\" o JOIN pragma_index_list(o.name) i WHERE o.type = 'U'",
			["sys.foreign_keys"] = "SELECT o.name AS name, o.object_id AS object_id, 1 AS schema_id, o.parent_object_id AS parent_object_id, o.type AS type, 'FOREIGN_KEY_CONSTRAINT' AS type_desc, "
				+ "(SELECT r.object_id FROM \"__tsql_objects\" r WHERE r.name = o.definition AND r.type = 'U') AS referenced_object_id, o.create_date AS create_date, o.modify_date AS modify_date, "
				+ "0 AS is_disabled, 0 AS is_not_trusted FROM \"__tsql_objects\" o WHERE o.type = 'F'",
			["sys.default_constraints"] = "SELECT o.name AS name, o.object_id AS object_id, 1 AS schema_id, o.parent_object_id AS parent_object_id, o.type AS type, 'DEFAULT_CONSTRAINT' AS type_desc, "
				+ "(SELECT c.cid + 1 FROM \"__tsql_objects\" t JOIN pragma_table_info(t.name) c WHERE t.object_id = o.parent_object_id AND c.name = o.definition) AS parent_column_id, "
				+ "(SELECT c.dflt_value FROM \"__tsql_objects\" t JOIN pragma_table_info(t.name) c WHERE t.object_id = o.parent_object_id AND c.name = o.definition) AS definition, "
				+ "o.create_date AS create_date, o.modify_date AS modify_date FROM \"__tsql_objects\" o WHERE o.type = 'D'",
			["sys.check_constraints"] = "SELECT name, object_id, 1 AS schema_id, parent_object_id, type, 'CHECK_CONSTRAINT' AS type_desc, create_date, modify_date, 0 AS is_disabled FROM \"__tsql_objects\" WHERE type = 'C'",
			["sys.key_constraints"] = "SELECT name, object_id, 1 AS schema_id, parent_object_id, type, CASE type WHEN 'PK' THEN 'PRIMARY_KEY_CONSTRAINT' ELSE 'UNIQUE_CONSTRAINT' END AS type_desc, create_date, modify_date "
				+ "FROM \"__tsql_objects\" WHERE type IN ('PK', 'UQ')",
			["sys.types"] = "SELECT column1 AS name, column2 AS system_type_id, column2 AS user_type_id FROM (VALUES ('int', 56), ('bigint', 127), ('smallint', 52), ('tinyint', 48), ('bit', 104), ('float', 62), ('real', 59), "
				+ "('decimal', 106), ('numeric', 108), ('money', 60), ('datetime', 61), ('smalldatetime', 58), ('date', 40), ('uniqueidentifier', 36), ('nvarchar', 231), ('varchar', 167), ('nchar', 239), ('char', 175), "
				+ "('ntext', 99), ('text', 35), ('varbinary', 165), ('binary', 173), ('image', 34), ('xml', 241))",
			["sysobjects"] = "SELECT name, object_id AS id, type AS xtype, type, 1 AS uid, parent_object_id AS parent_obj, create_date AS crdate, 0 AS category FROM \"__tsql_objects\"",
			["syscolumns"] = "SELECT object_id AS id, name, column_id AS colid, tsql_declinfo(decl, 'system_type_id') AS xtype, tsql_declinfo(decl, 'max_length') AS length, "
				+ "CASE WHEN \"notnull\" = 0 THEN 1 ELSE 0 END AS isnullable FROM (" + Columns + ")",
			["sysindexes"] = "SELECT object_id AS id, name, index_id AS indid FROM \"sys.indexes\"",
			["information_schema.tables"] = "SELECT tsql_dbname() AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME, CASE type WHEN 'V' THEN 'VIEW' ELSE 'BASE TABLE' END AS TABLE_TYPE FROM \"__tsql_objects\" WHERE type IN ('U', 'V')",
			["information_schema.columns"] = "SELECT tsql_dbname() AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, table_name AS TABLE_NAME, name AS COLUMN_NAME, column_id AS ORDINAL_POSITION, dflt_value AS COLUMN_DEFAULT, "
				+ "CASE WHEN \"notnull\" = 0 THEN 'YES' ELSE 'NO' END AS IS_NULLABLE, tsql_declinfo(decl, 'name') AS DATA_TYPE, tsql_declinfo(decl, 'character_maximum_length') AS CHARACTER_MAXIMUM_LENGTH, "
				+ "tsql_declinfo(decl, 'numeric_precision') AS NUMERIC_PRECISION, tsql_declinfo(decl, 'numeric_scale') AS NUMERIC_SCALE FROM (" + Columns + ")",
			["information_schema.views"] = "SELECT tsql_dbname() AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME, definition AS VIEW_DEFINITION FROM \"__tsql_objects\" WHERE type = 'V'",
			["information_schema.routines"] = "SELECT tsql_dbname() AS ROUTINE_CATALOG, 'dbo' AS ROUTINE_SCHEMA, name AS ROUTINE_NAME, CASE type WHEN 'P' THEN 'PROCEDURE' ELSE 'FUNCTION' END AS ROUTINE_TYPE, "
				+ "definition AS ROUTINE_DEFINITION, create_date AS CREATED, modify_date AS LAST_ALTERED FROM \"__tsql_objects\" WHERE type IN ('P', 'FN', 'IF', 'TF')",
		};

		/// <summary>Server-wide catalogs: filled anew from the server's state each time a statement names them.</summary>
		void RefreshServerCatalog(string key)
		{
			string table = Translator.Quote(key);
			List<string> columns;
			List<object[]> rows = new List<object[]>();
			switch (key)
			{
				case "sys.databases":
					columns = new List<string> { "name nvarchar_128 COLLATE NOCASE", "database_id int", "source_database_id int", "owner_sid varbinary_85", "create_date datetime", "compatibility_level tinyint",
						"collation_name nvarchar_128", "user_access tinyint", "user_access_desc nvarchar_60", "is_read_only bit", "state tinyint", "state_desc nvarchar_60", "recovery_model tinyint", "recovery_model_desc nvarchar_60" };
					// Compatibility level, collation and the SIMPLE recovery model are the same
					// fixed values for every database here, unlike SQL Server, which reports each
					// database's own settings.
					foreach (var db in Server.Databases())
						rows.Add(new object[] { db.Key, (long)db.Value, null, null, File.GetCreationTime(Server.FindDatabase(db.Key)), 110L, "Latin1_General_CI_AS", 0L, "MULTI_USER", false, 0L, "ONLINE", 3L, "SIMPLE" });
					break;
				case "sysdatabases":
					columns = new List<string> { "name nvarchar_128 COLLATE NOCASE", "dbid smallint", "sid varbinary_85", "mode smallint", "status int", "crdate datetime", "cmptlevel tinyint", "filename nvarchar_260" };
					foreach (var db in Server.Databases())
						rows.Add(new object[] { db.Key, (long)db.Value, null, 0L, 0L, File.GetCreationTime(Server.FindDatabase(db.Key)), 110L, Server.FindDatabase(db.Key) });
					break;
				case "sys.database_files":
				{
					columns = new List<string> { "file_id int", "file_guid uniqueidentifier", "type tinyint", "type_desc nvarchar_60", "data_space_id int", "name nvarchar_128", "physical_name nvarchar_260",
						"state tinyint", "state_desc nvarchar_60", "size int", "max_size int", "growth int" };
					string file = Server.FindDatabase(Database);
					rows.Add(new object[] { 1L, null, 0L, "ROWS", 1L, Database, file, 0L, "ONLINE", new FileInfo(file).Length / 8192, -1L, 128L });
					rows.Add(new object[] { 2L, null, 1L, "LOG", 0L, Database + "_log", file + "-wal", 0L, "ONLINE", File.Exists(file + "-wal") ? new FileInfo(file + "-wal").Length / 8192 : 0L, -1L, 128L });
					break;
				}
				case "sysprocesses":
					columns = new List<string> { "spid smallint", "kpid smallint", "blocked smallint", "waittype binary_2", "waittime bigint", "dbid smallint", "uid smallint", "cpu int", "physical_io bigint",
						"memusage int", "login_time datetime", "last_batch datetime", "open_tran smallint", "status nchar_30", "hostname nchar_128 COLLATE NOCASE", "program_name nchar_128", "hostprocess nchar_10",
						"cmd nchar_16", "nt_domain nchar_128", "nt_username nchar_128", "net_address nchar_12", "net_library nchar_12", "loginame nchar_128" };
					foreach (Session s in Server.Sessions())
						rows.Add(new object[] { (long)s.Spid, 0L, 0L, null, 0L, (long)DatabaseId(s.Database), 1L, 0L, 0L, 0L, s.LoginTime, s.LastBatch, (long)s.TranCount,
							s == this ? "runnable" : "sleeping", s.HostName, s.AppName, string.Empty, s.Command, string.Empty, string.Empty, string.Empty, "TCP/IP", s.LoginName });
					break;
				default: // sys.dm_exec_sessions
					columns = new List<string> { "session_id smallint", "login_time datetime", "host_name nvarchar_128 COLLATE NOCASE", "program_name nvarchar_128", "login_name nvarchar_128", "status nvarchar_30",
						"database_id smallint", "last_request_start_time datetime", "is_user_process bit" };
					foreach (Session s in Server.Sessions())
						rows.Add(new object[] { (long)s.Spid, s.LoginTime, s.HostName, s.AppName, s.LoginName, s == this ? "running" : "sleeping", (long)DatabaseId(s.Database), s.LastBatch, true });
					break;
			}
			if (catalogReady.Add(key))
				NonQuery("DROP TABLE IF EXISTS temp." + table + "; CREATE TEMP TABLE " + table + " (" + string.Join(", ", columns.Select(c => Translator.Quote(c.Substring(0, c.IndexOf(' '))) + c.Substring(c.IndexOf(' ')))) + ")");
			NonQuery("DELETE FROM temp." + table);
			string insert = "INSERT INTO temp." + table + " VALUES (" + string.Join(", ", columns.Select((c, i) => "@a" + i)) + ")";
			foreach (object[] row in rows)
				Scalar(insert, row);
			tables.Remove(key);
		}

		public int DatabaseId(string name)
		{
			foreach (var db in Server.Databases())
				if (string.Equals(db.Key, name, StringComparison.OrdinalIgnoreCase))
					return db.Value;
			return 0;
		}

		public object ServerProperty(string property)
		{
			switch (property.ToLowerInvariant())
			{
				case "productversion": return Server.ProductVersion;
				// ProductLevel is fixed here, whereas SQL Server reports the level actually
				// installed.
				case "productlevel": return "SP4";
				case "edition": return Server.Edition;
				case "engineedition": return 4L;
				case "machinename": return Environment.MachineName;
				case "servername": return Server.Settings.ServerName;
				case "instancename": return null;
				case "collation": return "Latin1_General_CI_AS";
				case "isclustered": return 0L;
				case "isfulltextinstalled": return 0L;
				case "isintegratedsecurityonly": return 0L;
				case "processid": return (long)Environment.ProcessId;
				default: return null;
			}
		}

		public object GlobalVariable(string name, Frame frame)
		{
			switch (name.ToUpperInvariant())
			{
				case "@@IDENTITY": return LastIdentity.HasValue ? (object)(decimal)LastIdentity.Value : null;
				case "@@ROWCOUNT": return RowCount;
				case "@@ERROR": return (long)LastError;
				case "@@TRANCOUNT": return (long)TranCount;
				case "@@SPID": return (long)Spid;
				case "@@VERSION": return Server.Version;
				case "@@SERVERNAME": return Server.Settings.ServerName;
				case "@@SERVICENAME": return "MSSQLSERVER";
				case "@@FETCH_STATUS": return (long)FetchStatus;
				case "@@NESTLEVEL": return (long)frame.Depth;
				// @@LANGUAGE, @@DATEFIRST, @@OPTIONS, @@LOCK_TIMEOUT and @@TEXTSIZE are fixed in
				// this stub, while SQL Server changes them with the matching SET statements.
				case "@@LANGUAGE": return "us_english";
				case "@@DATEFIRST": return 7L;
				case "@@MAX_PRECISION": return 38L;
				// @@PROCID is always 0 here. Inside a procedure, function or trigger, SQL Server
				// gives the object ID of the running module.
				case "@@PROCID": return 0L;
				case "@@OPTIONS": return 5496L;
				case "@@LOCK_TIMEOUT": return -1L;
				case "@@TEXTSIZE": return 2147483647L;
				case "@@MICROSOFTVERSION": return 184556289L;
			}
			throw new SqlError(137, 15, "Must declare the scalar variable \"" + name + "\".");
		}

		public static SqlType GlobalVariableType(string name)
		{
			switch (name.ToUpperInvariant())
			{
				case "@@IDENTITY": return SqlType.Identity;
				case "@@VERSION": case "@@SERVERNAME": case "@@SERVICENAME": case "@@LANGUAGE": return SqlType.NVarCharMax;
				case "@@DATEFIRST": case "@@MAX_PRECISION": return new SqlType(SqlKind.TinyInt);
				default: return SqlType.Int;
			}
		}
	}
}
