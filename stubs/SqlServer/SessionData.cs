// Stand-in for Microsoft SQL Server: SELECT (results, variable assignment, INTO), INSERT/UPDATE/
// DELETE, cursors, transactions and USE for a session.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
	sealed partial class Session
	{
		void Done(Frame frame, ushort command, long count, bool counted)
		{
			RowCount = count;
			if (NoCount && !counted)
				return;
			ushort status = (ushort)(TdsWriter.DoneMore | (NoCount ? 0 : TdsWriter.DoneCount) | (TranCount > 0 ? TdsWriter.DoneInXact : 0));
			sink.Done(frame.InProc ? TdsWriter.TokenDoneInProc : TdsWriter.TokenDone, status, command, count);
		}

		void Select(SelectStatement select, Frame frame)
		{
			QuerySpecification spec = select.QueryExpression as QuerySpecification;
			if (spec != null && spec.SelectElements.Count > 0 && spec.SelectElements.All(e => e is SelectSetVariable))
			{
				SelectAssign(select, spec, frame);
				return;
			}
			if (select.Into != null)
			{
				SelectInto(select, frame);
				return;
			}
			Translator t = new Translator(this, frame);
			List<SqlType> hints = new List<SqlType>();
			string sql = t.Select(select, hints);
			List<ResultColumn> columns;
			List<object[]> rows = Query(sql, t, t.KnownHints ? hints : null, out columns);
			sink.ResultSet(columns, rows);
			Done(frame, TdsWriter.CmdSelect, rows.Count, true);
		}

		void SelectAssign(SelectStatement select, QuerySpecification spec, Frame frame)
		{
			Translator t = new Translator(this, frame);
			List<SqlType> hints = new List<SqlType>();
			string sql = t.With(select.WithCtesAndXmlNamespaces) + t.AssignmentQuery(spec, hints);
			List<ResultColumn> columns;
			List<object[]> rows = Query(sql, t, hints, out columns);
			if (rows.Count > 0)
			{
				// T-SQL assigns row by row; the last row's values remain (+= adds up every row)
				foreach (object[] row in rows)
					for (int i = 0; i < spec.SelectElements.Count; i++)
					{
						SelectSetVariable set = (SelectSetVariable)spec.SelectElements[i];
						Variable v = GetVariable(set.Variable.Name, frame);
						if (set.AssignmentKind == AssignmentKind.Equals && row != rows[rows.Count - 1])
							continue;
						v.Value = Assign(v, row[i], set.AssignmentKind);
					}
			}
			RowCount = rows.Count;
		}

		void SelectInto(SelectStatement select, Frame frame)
		{
			SchemaObjectName into = select.Into;
			string table = into.BaseIdentifier.Value;
			if (Table(table) != null)
				throw new SqlError(2714, 16, "There is already an object named '" + table + "' in the database.");
			Translator t = new Translator(this, frame);
			List<SqlType> hints = new List<SqlType>();
			string sql = t.Select(select, hints);
			// the column types: run the query without rows to read its declared types, then create a typed table
			List<ResultColumn> columns;
			Query("SELECT * FROM (" + sql + ") LIMIT 0", t, t.KnownHints ? hints : null, out columns);
			bool temp = table.StartsWith("#");
			// A result column with no name is created here as "Column" plus its position, where
			// SQL Server rejects SELECT INTO with an unnamed column (error 1038).
			string ddl = "CREATE " + (temp ? "TEMP " : string.Empty) + "TABLE " + Translator.Quote(table) + " (\n\t"
				+ string.Join(",\n\t", columns.Select((c, i) => Translator.Quote(c.Name.Length == 0 ? "Column" + i : c.Name) + " " + (c.Type ?? SqlType.NVarCharMax).SqliteDecl + ((c.Type != null && (c.Type.IsString || c.Type.Kind == SqlKind.UniqueIdentifier)) ? " COLLATE TSQL" : string.Empty)))
				+ "\n)";
			NonQuery(ddl);
			if (temp)
			{
				if (frame.InProc)
					frame.TempTables.Add(table);
			}
			else
				RegisterObject(table, "U", null);
			ClearSchemaCache();
			int count = NonQuery("INSERT INTO " + Translator.Quote(table) + " " + sql, t);
			Done(frame, TdsWriter.CmdSelect, count, true);
		}

		void DataModification(DataModificationStatement statement, Frame frame)
		{
			Translator t = new Translator(this, frame);
			DmlPlan plan;
			if (statement is InsertStatement)
				plan = t.Insert((InsertStatement)statement);
			else if (statement is UpdateStatement)
				plan = t.Update((UpdateStatement)statement);
			else
				plan = t.Delete((DeleteStatement)statement);

			long count = 0;
			if (plan.Execute != null)
				count = InsertExec(plan, frame);
			else if (plan.Returning)
			{
				List<ResultColumn> columns = null;
				List<object[]> all = new List<object[]>();
				foreach (string sql in plan.Statements)
				{
					all.AddRange(Query(sql, t, plan.OutputHints, out columns));
				}
				sink.ResultSet(columns, all);
				count = all.Count;
			}
			else
			{
				foreach (string sql in plan.Statements)
					count += NonQuery(sql, t);
			}
			if (plan.Command == TdsWriter.CmdInsert && count > 0 && plan.Target != null && plan.Target.IdentityColumn != null)
			{
				long id = Convert.ToInt64(Scalar("SELECT last_insert_rowid()"));
				LastIdentity = id;
				frame.ScopeIdentity = id;
			}
			Done(frame, plan.Command, count, false);
		}

		/// <summary>INSERT ... EXEC: runs the procedure, taking its result rows instead of sending them.</summary>
		long InsertExec(DmlPlan plan, Frame frame)
		{
			CaptureSink capture = new CaptureSink(sink);
			IResultSink saved = sink;
			sink = capture;
			try
			{
				Exec(plan.Execute, frame);
			}
			finally
			{
				sink = saved;
			}
			long count = 0;
			string sql = "INSERT INTO " + Translator.Quote(plan.TargetName) + " (" + string.Join(", ", plan.Columns.Select(Translator.Quote)) + ") VALUES ("
				+ string.Join(", ", plan.Columns.Select((c, i) => "@a" + i)) + ")";
			foreach (object[] row in capture.Rows)
			{
				if (row.Length != plan.Columns.Count)
					throw new SqlError(213, 16, "Column name or number of supplied values does not match table definition.");
				object[] values = row.Select((v, i) => plan.ColumnTypes[i] == null ? v : plan.ColumnTypes[i].Convert(v)).ToArray();
				Scalar(sql, values);
				count++;
			}
			return count;
		}

		/// <summary>Takes the rows of result sets; passes everything else on.</summary>
		sealed class CaptureSink : IResultSink
		{
			readonly IResultSink next;
			public readonly List<object[]> Rows = new List<object[]>();
			public CaptureSink(IResultSink next) { this.next = next; }
			public void ResultSet(List<ResultColumn> columns, List<object[]> rows) { Rows.AddRange(rows); }
			public void Done(byte token, ushort status, ushort command, long count) { }
			public void Info(int number, string message, string procedure, int line) { next.Info(number, message, procedure, line); }
			public void Error(SqlError error) { next.Error(error); }
			public void DatabaseChanged(string newName, string oldName) { next.DatabaseChanged(newName, oldName); }
			public void TransactionChanged(byte kind, long descriptor) { next.TransactionChanged(kind, descriptor); }
			public void ReturnStatus(int value) { }
			public void ReturnValue(int ordinal, string name, SqlType type, object value) { }
		}

		// ---- cursors (read-only, forward over the rows as they were at OPEN) ------------------------

		void DeclareCursor(DeclareCursorStatement declare, Frame frame)
		{
			// Declaring a cursor under a name that is already declared silently replaces the old
			// one here, where SQL Server raises error 16915.
			frame.Cursors[declare.Name.Value] = new Cursor { Query = declare.CursorDefinition.Select };
		}

		Cursor FindCursor(CursorId id, Frame frame)
		{
			Cursor cursor;
			if (!frame.Cursors.TryGetValue(id.Name.Value, out cursor))
				throw new SqlError(16916, 16, "A cursor with the name '" + id.Name.Value + "' does not exist.");
			return cursor;
		}

		void OpenCursor(CursorId id, Frame frame)
		{
			Cursor cursor = FindCursor(id, frame);
			Translator t = new Translator(this, frame);
			List<SqlType> hints = new List<SqlType>();
			string sql = t.Select(cursor.Query, hints);
			List<ResultColumn> columns;
			cursor.Rows = Query(sql, t, t.KnownHints ? hints : null, out columns);
			cursor.Position = -1;
		}

		void FetchCursor(FetchCursorStatement fetch, Frame frame)
		{
			Cursor cursor = FindCursor(fetch.Cursor, frame);
			if (cursor.Rows == null)
				throw new SqlError(16917, 16, "Cursor is not open.");
			FetchOrientation orientation = fetch.FetchType == null ? FetchOrientation.Next : fetch.FetchType.Orientation;
			switch (orientation)
			{
				// PRIOR, FIRST and LAST are accepted on any cursor here, where SQL Server refuses
				// them on a cursor not declared SCROLL.
				case FetchOrientation.Next: case FetchOrientation.None: cursor.Position++; break;
				case FetchOrientation.Prior: cursor.Position--; break;
				case FetchOrientation.First: cursor.Position = 0; break;
				case FetchOrientation.Last: cursor.Position = cursor.Rows.Count - 1; break;
				default: throw SqlError.NotSupported("FETCH " + orientation);
			}
			if (cursor.Position < 0 || cursor.Position >= cursor.Rows.Count)
			{
				FetchStatus = -1;
				return;
			}
			FetchStatus = 0;
			object[] row = cursor.Rows[cursor.Position];
			// A FETCH without INTO sends no result set here, unlike SQL Server, which returns the
			// row. The number of variables is also not checked against the number of columns,
			// where SQL Server raises error 16924.
			for (int i = 0; i < fetch.IntoVariables.Count; i++)
			{
				Variable v = GetVariable(fetch.IntoVariables[i].Name, frame);
				v.Value = v.Type.Convert(row[i]);
			}
		}

		// ---- transactions -----------------------------------------------------------------------

		public void BeginTransaction(IResultSink sink)
		{
			if (TranCount == 0)
			{
				NonQuery("BEGIN IMMEDIATE");
				transactionId++;
				sink.TransactionChanged(8, ((long)Spid << 32) | transactionId);
			}
			TranCount++;
		}

		public void CommitTransaction(IResultSink sink)
		{
			if (TranCount == 0)
				throw new SqlError(3902, 16, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
			TranCount--;
			if (TranCount == 0)
			{
				NonQuery("COMMIT");
				sink.TransactionChanged(9, ((long)Spid << 32) | transactionId);
			}
		}

		public void RollbackTransaction(string name, IResultSink sink)
		{
			if (TranCount == 0)
				throw new SqlError(3903, 16, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
			// A name that is not a known savepoint rolls back the whole transaction here. SQL
			// Server does that only for the name of the outer transaction and raises error 6401
			// for any other unknown name.
			if (!string.IsNullOrEmpty(name) && savepoints.Contains(name))
			{
				NonQuery("ROLLBACK TO " + Translator.Quote(name));
				return;
			}
			NonQuery("ROLLBACK");
			TranCount = 0;
			savepoints.Clear();
			ClearSchemaCache();
			sink.TransactionChanged(10, ((long)Spid << 32) | transactionId);
		}

		public void SaveTransaction(string name, IResultSink sink)
		{
			if (TranCount == 0)
				throw new SqlError(628, 16, "Cannot issue SAVE TRANSACTION when there is no active transaction.");
			NonQuery("SAVEPOINT " + Translator.Quote(name));
			savepoints.Add(name);
		}

		readonly HashSet<string> savepoints = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		void UseDatabase(string name)
		{
			if (Server.FindDatabase(name) == null)
				throw new SqlError(911, 16, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.");
			// SQL Server allows USE inside an open transaction; this stub refuses it.
			if (TranCount > 0)
				throw SqlError.NotSupported("USE inside a transaction");
			string old = Database;
			Open(name);
			sink.DatabaseChanged(Database, old);
		}
	}
}
