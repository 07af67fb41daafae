// Stand-in for Microsoft SQL Server: one login's session. Runs T-SQL batches and RPC calls
// statement by statement on the SQLite file of the current database: control flow, variables,
// transactions and errors here; each data statement translated to SQLite by the Translator.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
	sealed class Variable
	{
		public SqlType Type;
		public object Value;
		/// <summary>For a table variable: the temporary table holding it.</summary>
		public string Table;

		public Variable(SqlType type, object value)
		{
			Type = type;
			Value = value;
		}
	}

	/// <summary>A scope of variables: a batch, a procedure or function call, a dynamic SQL string.</summary>
	sealed class Frame
	{
		public readonly Dictionary<string, Variable> Variables = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
		public readonly Dictionary<string, Cursor> Cursors = new Dictionary<string, Cursor>(StringComparer.OrdinalIgnoreCase);
		public readonly List<string> TempTables = new List<string>();
		public string Procedure = string.Empty;
		public bool InProc;
		public int Depth;
		public object ReturnValue;
		public long? ScopeIdentity;
	}

	sealed class Cursor
	{
		public SelectStatement Query;
		public List<object[]> Rows;
		public int Position;
	}

	/// <summary>An argument of a procedure call.</summary>
	sealed class Arg
	{
		public string Name;
		public object Value;
		public SqlType Type;
		public bool Output;
		public bool Default;
	}

	enum Flow { Normal, Break, Continue, Return }

	sealed partial class Session
	{
		public readonly Server Server;
		public readonly int Spid;
		public readonly string LoginName, HostName, AppName;
		public readonly DateTime LoginTime = DateTime.Now;
		public DateTime LastBatch = DateTime.Now;
		public string Database { get; private set; }
		readonly string loginDatabase;
		public SqliteConnection Db;
		IResultSink sink;

		public int TranCount;
		long transactionId;
		public long? LastIdentity;
		public long RowCount;
		public int LastError;
		public bool NoCount;
		public int FetchStatus = -1;
		/// <summary>The error a CATCH block handles (ERROR_MESSAGE() and the like).</summary>
		public SqlError CatchError;
		/// <summary>An error raised inside a SQLite function call, rethrown when the statement fails.</summary>
		public SqlError PendingError;
		public string Command = "AWAITING COMMAND";
		/// <summary>GETDATE() of the running statement: as under SQL Server, one value for all the rows a statement makes.</summary>
		public DateTime StatementTime = DateTime.Now;

		public const string ObjectsTableDdl =
			"CREATE TABLE IF NOT EXISTS \"__tsql_objects\" (\n\t\"object_id\" INTEGER PRIMARY KEY AUTOINCREMENT,\n\t\"name\" nvarchar_128 COLLATE NOCASE NOT NULL,\n\t\"type\" varchar_2 COLLATE NOCASE NOT NULL,\n\t" +
			"\"definition\" nvarchar_max,\n\t\"parent_object_id\" int NOT NULL DEFAULT 0,\n\t\"create_date\" datetime,\n\t\"modify_date\" datetime\n);\n"
			+ "CREATE TABLE IF NOT EXISTS \"__tsql_view_columns\" (\"view\" nvarchar_128 COLLATE NOCASE NOT NULL, \"ordinal\" int NOT NULL, \"type\" varchar_64 NOT NULL);";

		public Session(Server server, string login, string host, string app, string database)
		{
			Server = server;
			LoginName = login;
			HostName = host;
			AppName = app;
			loginDatabase = database;
			Open(database);
			Spid = server.Register(this);
		}

		void Open(string database)
		{
			string file = Server.FindDatabase(database);
			if (file == null)
				throw new SqlError(911, 16, "Database '" + database + "' does not exist. Make sure that the name is entered correctly.");
			SqliteConnection connection = new SqliteConnection("Data Source=" + file + ";Pooling=False;Default Timeout=30");
			connection.Open();
			if (Db != null)
				Db.Dispose();
			Db = connection;
			// "name" is always a name here, never a string (SQLite's double-quoted string fallback off)
			int ignored;
			SQLitePCL.raw.sqlite3_db_config(Db.Handle, 1013, 0, out ignored);
			SQLitePCL.raw.sqlite3_db_config(Db.Handle, 1014, 0, out ignored);
			Database = Path.GetFileNameWithoutExtension(file);
			Functions.Register(this);
			NonQuery("PRAGMA foreign_keys=ON; PRAGMA journal_mode=WAL; " + ObjectsTableDdl);
			ClearSchemaCache();
		}

		public void Close()
		{
			try
			{
				if (TranCount > 0)
					NonQuery("ROLLBACK");
			}
			catch (Exception) { }
			Db.Dispose();
			Server.Unregister(Spid);
		}

		/// <summary>A pooled connection taken again: no transaction, no temporary tables, no XML documents, the login's database.</summary>
		public void Reset()
		{
			if (TranCount > 0)
			{
				try { NonQuery("ROLLBACK"); } catch (SqliteException) { }
				TranCount = 0;
				ClearSchemaCache();
			}
			// local temporary tables and table variables end with the connection (global ## ones outlive it); otherwise the SQLite connection is kept
			bool temporary = Scalar("SELECT count(*) FROM sqlite_temp_master WHERE type = 'table' AND ((name LIKE '#%' AND name NOT LIKE '##%') OR name LIKE '@%')") is long n && n > 0;
			if (temporary || !string.Equals(Database, loginDatabase, StringComparison.OrdinalIgnoreCase))
				Open(loginDatabase);
			NoCount = false;
			xmlDocuments.Clear();
			LastIdentity = null;
			RowCount = 0;
			LastError = 0;
		}

		// ---- requests -------------------------------------------------------------------------

		long dataVersion = -1, schemaVersion = -1;

		/// <summary>Forgets what is known of tables and routines when another connection has changed the database since.</summary>
		void CheckChanges()
		{
			long data = Convert.ToInt64(Scalar("PRAGMA data_version"));
			long schema = Convert.ToInt64(Scalar("PRAGMA schema_version"));
			if (data != dataVersion || schema != schemaVersion)
			{
				tables.Clear();
				routines.Clear();
				dataVersion = data;
				schemaVersion = schema;
			}
		}

		public void ExecuteBatch(string sql, IResultSink sink)
		{
			this.sink = sink;
			LastBatch = DateTime.Now;
			CheckChanges();
			Frame frame = new Frame();
			bool failed = false;
			try
			{
				RunScript(sql, frame);
			}
			catch (SqlError e)
			{
				Report(e);
				failed = true;
			}
			finally
			{
				EndFrame(frame);
			}
			sink.Done(TdsWriter.TokenDone, (ushort)((failed ? TdsWriter.DoneError : 0) | (TranCount > 0 ? TdsWriter.DoneInXact : 0)), 0, 0);
		}

		public void ExecuteRpc(string name, List<RpcParameter> parameters, IResultSink sink, bool more)
		{
			this.sink = sink;
			LastBatch = DateTime.Now;
			CheckChanges();
			Frame caller = new Frame();
			List<Arg> args = parameters.Select(p => new Arg { Name = p.Name, Value = p.Value, Type = p.Type, Output = p.IsOutput, Default = p.IsDefault }).ToList();
			bool failed = false;
			int returnValue = 0;
			try
			{
				returnValue = CallProcedure(name, args, caller, true);
			}
			catch (SqlError e)
			{
				Report(e);
				failed = true;
			}
			finally
			{
				EndFrame(caller);
			}
			if (!failed)
			{
				sink.ReturnStatus(returnValue);
				for (int i = 0; i < args.Count; i++)
					if (args[i].Output)
						sink.ReturnValue(i, args[i].Name, args[i].Type, args[i].Value);
			}
			ushort status = (ushort)((failed ? TdsWriter.DoneError : 0) | (more ? TdsWriter.DoneMore : 0) | (TranCount > 0 ? TdsWriter.DoneInXact : 0));
			sink.Done(TdsWriter.TokenDoneProc, status, 0xE0, 0);
		}

		void Report(SqlError e)
		{
			LastError = e.Number;
			if (!e.Reported)
				sink.Error(e);
		}

		/// <summary>Parses a script (GO separates batches) and runs it statement by statement.</summary>
		public void RunScript(string sql, Frame frame)
		{
			TSqlScript script;
			try
			{
				script = Parse(sql);
			}
			catch (SqlError)
			{
				// a script whose later batch does not parse runs its batches up to that one, as a tool sending them one by one would
				string[] batches = System.Text.RegularExpressions.Regex.Split(sql, @"^[ \t]*GO[ \t]*\r?$", System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				if (batches.Length <= 1)
					throw;
				foreach (string batch in batches)
				{
					if (batch.Trim().Length == 0)
						continue;
					RunScript(batch, frame);
					frame.Variables.Clear();
					frame.Cursors.Clear();
				}
				return;
			}
			bool first = true;
			foreach (TSqlBatch batch in script.Batches)
			{
				// variables and cursors last one batch
				if (!first)
				{
					frame.Variables.Clear();
					frame.Cursors.Clear();
				}
				first = false;
				RunList(batch.Statements, frame, sql);
			}
		}

		public static TSqlScript Parse(string sql)
		{
			TSql160Parser parser = new TSql160Parser(true);
			IList<ParseError> errors;
			TSqlFragment fragment;
			using (StringReader reader = new StringReader(sql))
				fragment = parser.Parse(reader, out errors);
			if (errors != null && errors.Count > 0)
			{
				ParseError first = errors[0];
				throw new SqlError(102, 15, first.Message) { Line = first.Line };
			}
			return (TSqlScript)fragment;
		}

		/// <summary>Text of a statement as it stands in its script.</summary>
		public static string TextOf(TSqlFragment fragment, string script)
		{
			if (script != null && fragment.StartOffset >= 0 && fragment.StartOffset + fragment.FragmentLength <= script.Length)
				return script.Substring(fragment.StartOffset, fragment.FragmentLength);
			var sb = new System.Text.StringBuilder();
			for (int i = fragment.FirstTokenIndex; i <= fragment.LastTokenIndex; i++)
				sb.Append(fragment.ScriptTokenStream[i].Text);
			return sb.ToString();
		}

		/// <summary>Set when the client cancelled the running request (attention); the next statement stops it.</summary>
		public volatile bool Cancelled;

		public void Cancel()
		{
			Cancelled = true;
			try { SQLitePCL.raw.sqlite3_interrupt(Db.Handle); } catch (Exception) { }
		}

		public Flow RunList(IList<TSqlStatement> statements, Frame frame, string script)
		{
			foreach (TSqlStatement statement in statements)
			{
				if (Cancelled)
					throw new SqlError(3617, 25, "The query was cancelled.") { Reported = true };
				Flow flow;
				try
				{
					flow = Execute(statement, frame, script);
				}
				catch (SqlError e)
				{
					if (e.Line <= 1 && statement.StartLine > 1)
						e.Line = statement.StartLine;
					if (string.IsNullOrEmpty(e.Procedure))
						e.Procedure = frame.Procedure;
					throw;
				}
				catch (SqliteException e)
				{
					SqlError error = Translate(e);
					error.Line = statement.StartLine;
					error.Procedure = frame.Procedure;
					throw error;
				}
				if (flow != Flow.Normal)
					return flow;
			}
			return Flow.Normal;
		}

		/// <summary>A SQLite error as the SQL Server error of the same cause.</summary>
		SqlError Translate(SqliteException e)
		{
			if (PendingError != null)
			{
				SqlError pending = PendingError;
				PendingError = null;
				return pending;
			}
			string m = e.Message;
			int colon = m.IndexOf(": ");
			string detail = m;
			int at = m.IndexOf("Error ");
			if (m.StartsWith("SQLite Error"))
				detail = colon >= 0 ? m.Substring(colon + 2) : m;
			detail = detail.Trim().TrimEnd('.').Trim('\'');
			Func<string, string> after = prefix => detail.Substring(detail.IndexOf(prefix) + prefix.Length).Trim().Trim('\'');
			if (detail.Contains("UNIQUE constraint failed"))
			{
				string what = after("UNIQUE constraint failed:");
				string table = what.Split('.')[0];
				// The parentheses hold the failing table and column names that SQLite reports. SQL
				// Server's message instead names the constraint and shows the duplicate key values
				// themselves.
				return new SqlError(2627, 14, "Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key in object 'dbo." + table + "'. The duplicate key value is in (" + what + ").");
			}
			if (detail.Contains("NOT NULL constraint failed"))
			{
				string[] what = after("NOT NULL constraint failed:").Split('.');
				return new SqlError(515, 16, "Cannot insert the value NULL into column '" + what.Last() + "', table '" + Database + ".dbo." + what[0] + "'; column does not allow nulls. INSERT fails.");
			}
			// Every foreign key failure gets this one short message. SQL Server's message names
			// the statement kind and the constraint, and says in which database, table and column
			// the conflict occurred.
			if (detail.Contains("FOREIGN KEY constraint failed"))
				return new SqlError(547, 16, "The statement conflicted with a FOREIGN KEY constraint.");
			if (detail.Contains("CHECK constraint failed"))
				return new SqlError(547, 16, "The statement conflicted with the CHECK constraint (" + after("CHECK constraint failed:") + ").");
			if (detail.StartsWith("no such table"))
				return new SqlError(208, 16, "Invalid object name '" + after("no such table:") + "'.");
			if (detail.StartsWith("no such column"))
			{
				string column = after("no such column:");
				int hint = column.IndexOf(" - should this be", StringComparison.Ordinal);
				if (hint >= 0) column = column.Substring(0, hint);
				column = column.Trim('"');
				if (column.Contains('.')) column = column.Substring(column.LastIndexOf('.') + 1).Trim('"');
				return new SqlError(207, 16, "Invalid column name '" + column + "'.");
			}
			if (detail.StartsWith("ambiguous column name"))
				return new SqlError(209, 16, "Ambiguous column name '" + after("ambiguous column name:") + "'.");
			if (detail.Contains("already exists"))
				return new SqlError(2714, 16, "There is already an object named '" + detail.Split('"', '\'').ElementAtOrDefault(1) + "' in the database.");
			if (detail.Contains("database is locked") || detail.Contains("database table is locked"))
				return new SqlError(1222, 16, "Lock request time out period exceeded.");
			if (detail.Contains("datatype mismatch"))
				return new SqlError(245, 16, "Conversion failed: " + detail + ".");
			return new SqlError(50000, 16, "SQL Server stand-in (SQLite): " + detail + ".");
		}

		// ---- statements -----------------------------------------------------------------------

		public Flow Execute(TSqlStatement statement, Frame frame, string script)
		{
			Command = CommandName(statement);
			StatementTime = DateTime.Now;
			switch (statement)
			{
				case BeginEndBlockStatement block:
					return RunList(block.StatementList.Statements, frame, script);
				case IfStatement ifStatement:
					if (EvalBool(ifStatement.Predicate, frame))
						return Execute(ifStatement.ThenStatement, frame, script);
					if (ifStatement.ElseStatement != null)
						return Execute(ifStatement.ElseStatement, frame, script);
					return Flow.Normal;
				case WhileStatement loop:
					while (EvalBool(loop.Predicate, frame))
					{
						if (Cancelled)
							throw new SqlError(3617, 25, "The query was cancelled.") { Reported = true };
						Flow flow = Execute(loop.Statement, frame, script);
						if (flow == Flow.Break)
							break;
						if (flow == Flow.Return)
							return flow;
					}
					return Flow.Normal;
				case BreakStatement _:
					return Flow.Break;
				case ContinueStatement _:
					return Flow.Continue;
				case ReturnStatement ret:
					frame.ReturnValue = ret.Expression == null ? null : Eval(ret.Expression, frame);
					return Flow.Return;
				// GOTO and labels raise a not-supported error in this stub, unlike SQL Server,
				// which runs GOTO by jumping to the named label in the same batch or procedure.
				case GoToStatement _:
				case LabelStatement _:
					throw SqlError.NotSupported("GOTO and labels");
				case TryCatchStatement tryCatch:
					return TryCatch(tryCatch, frame, script);
				case DeclareVariableStatement declare:
					foreach (DeclareVariableElement element in declare.Declarations)
					{
						SqlType type = SqlType.FromReference(element.DataType);
						string name = element.VariableName.Value;
						if (frame.Variables.ContainsKey(name))
							throw new SqlError(134, 15, "The variable name '" + name + "' has already been declared. Variable names must be unique within a query batch or stored procedure.");
						object value = element.Value == null ? null : type.Convert(Eval(element.Value, frame));
						frame.Variables[name] = new Variable(type, value);
					}
					return Flow.Normal;
				case DeclareTableVariableStatement tableVariable:
					DeclareTableVariable(tableVariable.Body, frame);
					return Flow.Normal;
				case SetVariableStatement set:
					SetVariable(set, frame);
					return Flow.Normal;
				case SelectStatement select:
					Select(select, frame);
					return Flow.Normal;
				case InsertStatement _:
				case UpdateStatement _:
				case DeleteStatement _:
					DataModification((DataModificationStatement)statement, frame);
					return Flow.Normal;
				case ExecuteStatement execute:
					Exec(execute.ExecuteSpecification, frame);
					return Flow.Normal;
				case PrintStatement print:
					sink.Info(0, SqlType.ToText(Eval(print.Expression, frame) ?? string.Empty, -1), frame.Procedure, print.StartLine);
					return Flow.Normal;
				case RaiseErrorStatement raise:
					RaiseError(raise, frame);
					return Flow.Normal;
				case ThrowStatement throwStatement:
					Throw(throwStatement, frame);
					return Flow.Normal;
				case BeginTransactionStatement _:
					BeginTransaction(sink);
					return Flow.Normal;
				case CommitTransactionStatement _:
					CommitTransaction(sink);
					return Flow.Normal;
				case RollbackTransactionStatement rollback:
					RollbackTransaction(rollback.Name == null ? null : rollback.Name.Value, sink);
					return Flow.Normal;
				case SaveTransactionStatement save:
					SaveTransaction(save.Name.Value, sink);
					return Flow.Normal;
				// Of the predicate SET options only NOCOUNT has an effect in this stub; options
				// such as ANSI_NULLS, QUOTED_IDENTIFIER or ARITHABORT are accepted and ignored,
				// unlike SQL Server, which changes how later statements behave.
				case PredicateSetStatement setOption:
					if ((setOption.Options & SetOptions.NoCount) != 0)
						NoCount = setOption.IsOn;
					return Flow.Normal;
				// Each statement below is accepted and does nothing in this stub, unlike SQL
				// Server. There, SET ROWCOUNT limits the rows, SET IDENTITY_INSERT allows explicit
				// identity values, WAITFOR waits, and GRANT, DENY and REVOKE change permissions.
				case SetIdentityInsertStatement _:
				case SetTransactionIsolationLevelStatement _:
				case SetRowCountStatement _:
				case SetErrorLevelStatement _:
				case SetCommandStatement _:
				case SetStatisticsStatement _:
				case SetOnOffStatement _:
				case GrantStatement _:
				case DenyStatement _:
				case RevokeStatement _:
				case CreateSchemaStatement _:
				case CheckpointStatement _:
				case UpdateStatisticsStatement _:
				case AlterTableConstraintModificationStatement _:
				case AlterDatabaseStatement _:
				case DbccStatement _:
				case WaitForStatement _:
					return Flow.Normal;
				case UseStatement use:
					UseDatabase(use.DatabaseName.Value);
					return Flow.Normal;
				case CreateDatabaseStatement createDatabase:
					Server.CreateDatabaseFile(createDatabase.DatabaseName.Value);
					return Flow.Normal;
				case DropDatabaseStatement dropDatabase:
					foreach (Identifier name in dropDatabase.Databases)
						if (!dropDatabase.IsIfExists || Server.FindDatabase(name.Value) != null)
							Server.DropDatabaseFile(name.Value);
					return Flow.Normal;
				case DeclareCursorStatement declareCursor:
					DeclareCursor(declareCursor, frame);
					return Flow.Normal;
				case OpenCursorStatement open:
					OpenCursor(open.Cursor, frame);
					return Flow.Normal;
				case FetchCursorStatement fetch:
					FetchCursor(fetch, frame);
					return Flow.Normal;
				// CLOSE does nothing in this stub, so the cursor's rows stay fetchable. SQL Server
				// releases the result set on CLOSE and fails a FETCH on a closed cursor.
				case CloseCursorStatement _:
					return Flow.Normal;
				// Deallocating a cursor name that is not declared passes silently in this stub,
				// unlike SQL Server, which raises an error that the cursor does not exist.
				case DeallocateCursorStatement deallocate:
					frame.Cursors.Remove(deallocate.Cursor.Name.Value);
					return Flow.Normal;
				default:
					if (ExecuteDefinition(statement, frame, script))
						return Flow.Normal;
					throw SqlError.NotSupported("the statement " + statement.GetType().Name.Replace("Statement", string.Empty));
			}
		}

		static string CommandName(TSqlStatement statement)
		{
			if (statement is SelectStatement) return "SELECT";
			if (statement is InsertStatement) return "INSERT";
			if (statement is UpdateStatement) return "UPDATE";
			if (statement is DeleteStatement) return "DELETE";
			if (statement is ExecuteStatement) return "EXECUTE";
			return "EXECUTE";
		}

		Flow TryCatch(TryCatchStatement statement, Frame frame, string script)
		{
			try
			{
				tryDepth++;
				try
				{
					return RunList(statement.TryStatements.Statements, frame, script);
				}
				finally
				{
					tryDepth--;
				}
			}
			catch (SqlError e)
			{
				if (e.Class >= 20)
					throw;
				SqlError previous = CatchError;
				CatchError = e;
				LastError = e.Number;
				try
				{
					return RunList(statement.CatchStatements.Statements, frame, script);
				}
				finally
				{
					CatchError = previous;
				}
			}
		}

		void RaiseError(RaiseErrorStatement raise, Frame frame)
		{
			object first = Eval(raise.FirstParameter, frame);
			int severity = Convert.ToInt32(SqlType.Int.Convert(Eval(raise.SecondParameter, frame)));
			int state = Convert.ToInt32(SqlType.Int.Convert(Eval(raise.ThirdParameter, frame)));
			int number = 50000;
			string message;
			// A numeric first argument gives fixed text here without looking up sys.messages. SQL
			// Server uses the message stored for that number, or reports that no such message
			// exists.
			if (first is long)
			{
				number = (int)(long)first;
				message = "Error " + number + " raised.";
			}
			else
			{
				List<object> args = raise.OptionalParameters.Select(p => Eval(p, frame)).ToList();
				message = Functions.FormatMessage(SqlType.ToText(first ?? string.Empty, -1), args);
			}
			SqlError error = new SqlError(number, (byte)Math.Max(0, Math.Min(25, severity)), message) { State = (byte)state, Procedure = frame.Procedure, Line = raise.StartLine };
			LastError = number;
			if (severity <= 10)
			{
				sink.Info(number, message, frame.Procedure, raise.StartLine);
				return;
			}
			if (tryDepth > 0)
				throw error;
			// outside TRY the batch goes on after RAISERROR
			sink.Error(error);
		}

		/// <summary>How many TRY blocks are open; RAISERROR goes to the CATCH block only inside one.</summary>
		int tryDepth;

		void Throw(ThrowStatement statement, Frame frame)
		{
			if (statement.ErrorNumber == null)
			{
				if (CatchError == null)
					throw new SqlError(10704, 16, "To rethrow an error, a THROW statement must be used inside a CATCH block.");
				throw new SqlError(CatchError.Number, CatchError.Class, CatchError.Message) { State = CatchError.State, Procedure = CatchError.Procedure, Line = CatchError.Line };
			}
			// Any error number is thrown as given in this stub. SQL Server requires the number of
			// THROW to be at least 50000 and fails the statement otherwise.
			int number = Convert.ToInt32(SqlType.Int.Convert(Eval(statement.ErrorNumber, frame)));
			string message = SqlType.ToText(Eval(statement.Message, frame) ?? string.Empty, -1);
			int state = Convert.ToInt32(SqlType.Int.Convert(Eval(statement.State, frame)));
			throw new SqlError(number, 16, message) { State = (byte)state };
		}

		// ---- variables --------------------------------------------------------------------------

		public Variable GetVariable(string name, Frame frame)
		{
			Variable v;
			if (!frame.Variables.TryGetValue(name, out v))
				throw new SqlError(137, 15, "Must declare the scalar variable \"" + name + "\".");
			return v;
		}

		void SetVariable(SetVariableStatement set, Frame frame)
		{
			// A SET of a cursor variable raises a not-supported error in this stub, unlike SQL
			// Server, which supports cursor variables.
			if (set.CursorDefinition != null)
				throw SqlError.NotSupported("cursor variables");
			Variable v = GetVariable(set.Variable.Name, frame);
			object value = Eval(set.Expression, frame);
			v.Value = Assign(v, value, set.AssignmentKind);
		}

		object Assign(Variable v, object value, AssignmentKind kind)
		{
			if (kind == AssignmentKind.Equals)
				return v.Type.Convert(value);
			if (v.Value == null || value == null)
				return null;
			object current = v.Value;
			switch (kind)
			{
				case AssignmentKind.AddEquals:
					if (v.Type.IsString)
						return v.Type.Convert(SqlType.ToText(current, -1) + SqlType.ToText(value, -1));
					return v.Type.Convert(Functions.Arithmetic('+', current, value));
				case AssignmentKind.SubtractEquals: return v.Type.Convert(Functions.Arithmetic('-', current, value));
				case AssignmentKind.MultiplyEquals: return v.Type.Convert(Functions.Arithmetic('*', current, value));
				case AssignmentKind.DivideEquals: return v.Type.Convert(Functions.Arithmetic('/', current, value));
				case AssignmentKind.ModEquals: return v.Type.Convert(Functions.Arithmetic('%', current, value));
				case AssignmentKind.BitwiseAndEquals: return v.Type.Convert(Convert.ToInt64(SqlType.BigInt.Convert(current)) & Convert.ToInt64(SqlType.BigInt.Convert(value)));
				case AssignmentKind.BitwiseOrEquals: return v.Type.Convert(Convert.ToInt64(SqlType.BigInt.Convert(current)) | Convert.ToInt64(SqlType.BigInt.Convert(value)));
				case AssignmentKind.BitwiseXorEquals: return v.Type.Convert(Convert.ToInt64(SqlType.BigInt.Convert(current)) ^ Convert.ToInt64(SqlType.BigInt.Convert(value)));
			}
			return v.Type.Convert(value);
		}

		void DeclareTableVariable(DeclareTableVariableBody body, Frame frame)
		{
			string name = body.VariableName.Value;
			string table = name + "~" + Spid + "~" + (++tableVariableCount);
			CreateTable(table, body.Definition, true, frame, null);
			frame.Variables[name] = new Variable(null, null) { Table = table };
			frame.TempTables.Add(table);
		}
		int tableVariableCount;

		/// <summary>Drops what a scope made that ends with it: table variables and, for procedures, temporary tables.</summary>
		public void EndFrame(Frame frame)
		{
			foreach (string table in frame.TempTables)
			{
				try { NonQuery("DROP TABLE IF EXISTS temp." + Translator.Quote(table)); }
				catch (SqliteException) { }
			}
			frame.TempTables.Clear();
		}

		// ---- evaluation (through SQLite, so every function behaves the same everywhere) ------------

		public object Eval(ScalarExpression expression, Frame frame)
		{
			SqlType type;
			return Eval(expression, frame, out type);
		}

		public object Eval(ScalarExpression expression, Frame frame, out SqlType type)
		{
			type = null;
			if (expression == null)
				return null;
			object fast;
			if (TryFast(expression, frame, out fast, out type))
				return fast;
			Translator t = new Translator(this, frame);
			string sql = "SELECT " + t.Expr(expression);
			type = t.TypeOf(expression);
			List<ResultColumn> columns;
			List<object[]> rows = Query(sql, t, new[] { type }, out columns);
			type = columns[0].Type;
			return rows.Count == 0 ? null : rows[0][0];
		}

		public bool EvalBool(BooleanExpression expression, Frame frame)
		{
			bool? fast;
			if (TryFastBool(expression, frame, out fast))
				return fast == true;
			Translator t = new Translator(this, frame);
			string sql = "SELECT CASE WHEN " + t.Bool(expression) + " THEN 1 ELSE 0 END";
			List<ResultColumn> columns;
			List<object[]> rows = Query(sql, t, null, out columns);
			return rows.Count > 0 && Convert.ToInt64(rows[0][0]) == 1;
		}

		// ---- running SQL on SQLite ------------------------------------------------------------

		public int NonQuery(string sql, Translator t = null)
		{
			using (SqliteCommand command = Db.CreateCommand())
			{
				command.CommandText = sql;
				if (t != null)
					command.Parameters.AddRange(t.Parameters);
				return command.ExecuteNonQuery();
			}
		}

		public object Scalar(string sql, params object[] parameters)
		{
			using (SqliteCommand command = Db.CreateCommand())
			{
				command.CommandText = sql;
				for (int i = 0; i < parameters.Length; i++)
					command.Parameters.AddWithValue("@a" + i, SqlType.ToSqlite(parameters[i]));
				object result = command.ExecuteScalar();
				return result is DBNull ? null : result;
			}
		}

		/// <summary>
		/// Runs a query and reads all its rows. A column's type is the hint the translator gave, else
		/// its declared type in SQLite, else the type of its values; the values are converted to it.
		/// </summary>
		public List<object[]> Query(string sql, Translator t, IList<SqlType> hints, out List<ResultColumn> columns)
		{
			using (SqliteCommand command = Db.CreateCommand())
			{
				command.CommandText = sql;
				if (t != null)
					command.Parameters.AddRange(t.Parameters);
				using (SqliteDataReader reader = command.ExecuteReader())
				{
					int count = reader.FieldCount;
					columns = new List<ResultColumn>();
					SqlType[] declared = new SqlType[count];
					for (int i = 0; i < count; i++)
					{
						string decl = null;
						try { decl = reader.GetDataTypeName(i); } catch (InvalidOperationException) { }
						if (decl != "INTEGER" && decl != "REAL" && decl != "TEXT" && decl != "BLOB")
							declared[i] = SqlType.FromDecl(decl);
						string name = reader.GetName(i);
						if (name.StartsWith("__c", StringComparison.Ordinal))
							name = string.Empty;
						columns.Add(new ResultColumn(name, null));
					}
					List<object[]> rows = new List<object[]>();
					while (reader.Read())
					{
						object[] row = new object[count];
						reader.GetValues(row);
						rows.Add(row);
					}
					for (int i = 0; i < count; i++)
					{
						SqlType type = hints != null && i < hints.Count ? hints[i] : null;
						if (type == null)
							type = declared[i];
						if (type == null)
							type = Infer(rows, i);
						columns[i].Type = type;
						foreach (object[] row in rows)
							row[i] = type.FromSqlite(row[i]);
					}
					return rows;
				}
			}
		}

		static SqlType Infer(List<object[]> rows, int column)
		{
			SqlType type = null;
			foreach (object[] row in rows)
			{
				object v = row[column];
				if (v == null || v is DBNull)
					continue;
				SqlType t = v is string ? SqlType.NVarCharMax : v is byte[] ? SqlType.VarBinaryMax : v is double ? SqlType.Float : SqlType.OfValue(v);
				if (type == null || (t.Precedence > type.Precedence && !(type.IsString && !t.IsString)))
					type = t;
				if (t.IsString)
					type = t;
			}
			return type ?? SqlType.Int;
		}

		public void ClearSchemaCache()
		{
			tables.Clear();
			routines.Clear();
			catalogReady.Clear();
		}
	}
}
