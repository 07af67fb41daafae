// Stand-in for Microsoft SQL Server: CREATE/ALTER/DROP of tables, indexes, views, procedures and
// functions. Tables become SQLite tables (IDENTITY as AUTOINCREMENT, T-SQL types kept as declared
// types); views are translated; procedures and functions are kept as text in __tsql_objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
	sealed partial class Session
	{
		/// <summary>
		/// ExecuteDefinition sends each DDL statement to the helpers below and returns false for
		/// any statement it does not handle. Tables are built from ColumnDdl and TableConstraintDdl
		/// and registered, with their named constraints, in __tsql_objects. Later ALTER TABLE
		/// changes go through RewriteTable, which edits the stored CREATE TABLE text element by
		/// element. It relies on ElementColumn, TopLevelIndex, ConstraintIndex and RemoveDefault to
		/// find those elements. Most changes end with ClearSchemaCache.
		/// </summary>
		bool ExecuteDefinition(TSqlStatement statement, Frame frame, string script)
		{
			switch (statement)
			{
				case CreateTableStatement create:
				{
					// Graph tables (AS NODE, AS EDGE), which SQL Server supports, are refused
					// here, as is the AS SELECT form.
					if (create.AsNode || create.AsEdge || create.SelectStatement != null)
						throw SqlError.NotSupported("this form of CREATE TABLE");
					string table = create.SchemaObjectName.BaseIdentifier.Value;
					bool temp = table.StartsWith("#");
					CreateTable(table, create.Definition, temp, frame, TextOf(create, script));
					if (temp && frame.InProc && !table.StartsWith("##"))
						frame.TempTables.Add(table);
					return true;
				}
				case AlterTableAddTableElementStatement add:
					AlterAdd(TableName(add.SchemaObjectName), add.Definition, frame);
					return true;
				case AlterTableAlterColumnStatement alter:
					AlterColumn(TableName(alter.SchemaObjectName), alter, frame);
					return true;
				case AlterTableDropTableElementStatement drop:
					AlterDrop(TableName(drop.SchemaObjectName), drop);
					return true;
				// ALTER TABLE SET, trigger enable/disable and change-tracking changes succeed here
				// without doing anything, whereas SQL Server applies them.
				case AlterTableSetStatement _:
				case AlterTableTriggerModificationStatement _:
				case AlterTableChangeTrackingModificationStatement _:
					return true;
				case DropTableStatement dropTable:
					foreach (SchemaObjectName name in dropTable.Objects)
						DropTable(name, dropTable.IsIfExists);
					return true;
				case TruncateTableStatement truncate:
				{
					string table = TableName(truncate.TableName);
					// TRUNCATE is a plain DELETE here, so it is allowed even on a table that a
					// foreign key references, which SQL Server refuses.
					NonQuery("DELETE FROM " + Translator.Quote(table));
					ResetIdentity(table);
					return true;
				}
				case CreateIndexStatement index:
					CreateIndex(index, frame);
					return true;
				case DropIndexStatement dropIndex:
					foreach (DropIndexClauseBase clause in dropIndex.DropIndexClauses)
					{
						string table, name;
						if (clause is DropIndexClause)
						{
							table = ((DropIndexClause)clause).Object.BaseIdentifier.Value;
							name = ((DropIndexClause)clause).Index.Value;
						}
						else
						{
							ChildObjectName child = ((BackwardsCompatibleDropIndexClause)clause).Index;
							table = child.BaseIdentifier.Value;
							name = child.ChildIdentifier.Value;
						}
						if (Scalar("SELECT count(*) FROM (SELECT name FROM sqlite_master UNION ALL SELECT name FROM sqlite_temp_master) WHERE name = @a0 COLLATE NOCASE", table + "." + name) is long n && n == 0)
						{
							if (dropIndex.IsIfExists) continue;
							throw new SqlError(3701, 11, "Cannot drop the index '" + table + "." + name + "', because it does not exist or you do not have permission.");
						}
						NonQuery("DROP INDEX " + Translator.Quote(table + "." + name));
					}
					ClearSchemaCache();
					return true;
				case ViewStatementBody view:
					DefineView(view, frame, script);
					return true;
				case DropViewStatement dropView:
					foreach (SchemaObjectName name in dropView.Objects)
					{
						string view = name.BaseIdentifier.Value;
						if (Routine(view) == null || !IsType(view, "V"))
						{
							if (dropView.IsIfExists) continue;
							throw new SqlError(3701, 11, "Cannot drop the view '" + view + "', because it does not exist or you do not have permission.");
						}
						NonQuery("DROP VIEW IF EXISTS " + Translator.Quote(view));
						Scalar("DELETE FROM \"__tsql_view_columns\" WHERE view = @a0", view);
						UnregisterObject(view);
					}
					return true;
				case ProcedureStatementBody procedure:
				{
					string name = procedure.ProcedureReference.Name.BaseIdentifier.Value;
					DefineRoutine(name, "P", statement, script);
					return true;
				}
				case FunctionStatementBody function:
				{
					string name = function.Name.BaseIdentifier.Value;
					string type = function.ReturnType is ScalarFunctionReturnType ? "FN" : function.ReturnType is SelectFunctionReturnType ? "IF" : "TF";
					DefineRoutine(name, type, statement, script);
					return true;
				}
				case DropProcedureStatement dropProcedure:
					DropRoutines(dropProcedure.Objects, dropProcedure.IsIfExists, "P", "procedure");
					return true;
				case DropFunctionStatement dropFunction:
					DropRoutines(dropFunction.Objects, dropFunction.IsIfExists, null, "function");
					return true;
			}
			return false;
		}

		string TableName(SchemaObjectName name)
		{
			string table = name.BaseIdentifier.Value;
			if (Table(table) == null)
				throw new SqlError(4902, 16, "Cannot find the object \"" + table + "\" because it does not exist or you do not have permissions.");
			return table;
		}

		// ---- object registry (__tsql_objects) -----------------------------------------------------

		public void RegisterObject(string name, string type, string definition)
		{
			Scalar("INSERT INTO \"__tsql_objects\" (name, type, definition, create_date, modify_date) VALUES (@a0, @a1, @a2, @a3, @a3)", name, type, definition, DateTime.Now);
			routines.Remove(name);
		}

		const string TopLevelTypes = "('U', 'V', 'P', 'FN', 'IF', 'TF')";

		void UnregisterObject(string name)
		{
			Scalar("DELETE FROM \"__tsql_objects\" WHERE parent_object_id IN (SELECT object_id FROM \"__tsql_objects\" WHERE name = @a0 AND type IN " + TopLevelTypes + ")", name);
			Scalar("DELETE FROM \"__tsql_objects\" WHERE name = @a0 AND type IN " + TopLevelTypes, name);
			routines.Remove(name);
			ClearSchemaCache();
		}

		/// <summary>
		/// A named constraint of a table (PK, UQ, F, D, C) as an object of its own, as the catalog views show
		/// it; detail holds the referenced table (F) or the column (D).
		/// </summary>
		void RegisterConstraint(string name, string type, TableInfo table, string detail)
		{
			if (table == null || table.Temp || name == null)
				return;
			Scalar("INSERT INTO \"__tsql_objects\" (name, type, definition, parent_object_id, create_date, modify_date) VALUES (@a0, @a1, @a2, "
				+ "(SELECT object_id FROM \"__tsql_objects\" WHERE name = @a3 AND type = 'U'), @a4, @a4)", name, type, detail, table.Name, DateTime.Now);
		}

		void UnregisterConstraint(string name)
		{
			Scalar("DELETE FROM \"__tsql_objects\" WHERE name = @a0 AND type IN ('PK', 'UQ', 'F', 'D', 'C')", name);
		}

		void RegisterConstraints(TableInfo table, IEnumerable<ConstraintDefinition> constraints, string column)
		{
			foreach (ConstraintDefinition constraint in constraints)
			{
				// Unnamed constraints are not registered, so the catalog views leave them out. SQL
				// Server gives such constraints system-generated names and lists them.
				if (constraint.ConstraintIdentifier == null)
					continue;
				string name = constraint.ConstraintIdentifier.Value;
				switch (constraint)
				{
					case UniqueConstraintDefinition unique:
						RegisterConstraint(name, unique.IsPrimaryKey ? "PK" : "UQ", table, null);
						break;
					case ForeignKeyConstraintDefinition foreign:
						RegisterConstraint(name, "F", table, foreign.ReferenceTableName.BaseIdentifier.Value);
						break;
					case CheckConstraintDefinition _:
						RegisterConstraint(name, "C", table, null);
						break;
					case DefaultConstraintDefinition def:
						RegisterConstraint(name, "D", table, def.Column == null ? column : def.Column.Value);
						break;
				}
			}
		}

		bool IsType(string name, params string[] types)
		{
			object type = Scalar("SELECT type FROM \"__tsql_objects\" WHERE name = @a0", name);
			return type != null && types.Contains((string)type, StringComparer.OrdinalIgnoreCase);
		}

		bool ObjectExists(string name)
		{
			return Scalar("SELECT count(*) FROM \"__tsql_objects\" WHERE name = @a0", name) is long n && n > 0
				|| Table(name) != null;
		}

		void DefineRoutine(string name, string type, TSqlStatement statement, string script)
		{
			string text = TextOf(statement, script);
			bool exists = ObjectExists(name);
			bool create = statement is CreateProcedureStatement || statement is CreateFunctionStatement;
			bool alter = statement is AlterProcedureStatement || statement is AlterFunctionStatement;
			if (create && exists)
				throw new SqlError(2714, 16, "There is already an object named '" + name + "' in the database.");
			if (alter && !exists)
				throw new SqlError(208, 16, "Invalid object name '" + name + "'.");
			if (exists)
			{
				Scalar("UPDATE \"__tsql_objects\" SET definition = @a1, type = @a2, modify_date = @a3 WHERE name = @a0", name, text, type, DateTime.Now);
				routines.Remove(name);
			}
			else
				RegisterObject(name, type, text);
		}

		void DropRoutines(IList<SchemaObjectName> names, bool ifExists, string type, string what)
		{
			foreach (SchemaObjectName n in names)
			{
				string name = n.BaseIdentifier.Value;
				RoutineInfo routine = Routine(name);
				if (routine == null || (type != null ? routine.Type != type : routine.Type == "P" || routine.Type == "V"))
				{
					if (ifExists) continue;
					throw new SqlError(3701, 11, "Cannot drop the " + what + " '" + name + "', because it does not exist or you do not have permission.");
				}
				UnregisterObject(name);
			}
		}

		// ---- views ------------------------------------------------------------------------------

		void DefineView(ViewStatementBody view, Frame frame, string script)
		{
			string name = view.SchemaObjectName.BaseIdentifier.Value;
			bool exists = IsType(name, "V");
			if (view is CreateViewStatement && ObjectExists(name))
				throw new SqlError(2714, 16, "There is already an object named '" + name + "' in the database.");
			if (view is AlterViewStatement && !exists)
				throw new SqlError(208, 16, "Invalid object name '" + name + "'.");
			Translator t = new Translator(this, frame);
			List<SqlType> hints = new List<SqlType>();
			string sql = t.Inline(t.Select(view.SelectStatement, hints));
			string columns = view.Columns.Count > 0 ? "(" + string.Join(", ", view.Columns.Select(c => Translator.Quote(c.Value))) + ")" : string.Empty;
			if (exists)
			{
				NonQuery("DROP VIEW IF EXISTS " + Translator.Quote(name));
				Scalar("DELETE FROM \"__tsql_objects\" WHERE name = @a0", name);
			}
			NonQuery("CREATE VIEW " + Translator.Quote(name) + columns + " AS " + sql);
			RegisterObject(name, "V", TextOf(view, script));
			Scalar("DELETE FROM \"__tsql_view_columns\" WHERE view = @a0", name);
			if (t.KnownHints)
				for (int i = 0; i < hints.Count; i++)
					if (hints[i] != null)
						Scalar("INSERT INTO \"__tsql_view_columns\" (view, ordinal, type) VALUES (@a0, @a1, @a2)", name, (long)i, hints[i].ToString());
			ClearSchemaCache();
		}

		// ---- tables -----------------------------------------------------------------------------

		public void CreateTable(string table, TableDefinition definition, bool temp, Frame frame, string text)
		{
			if (Table(table) != null)
				throw new SqlError(2714, 16, "There is already an object named '" + table + "' in the database.");
			Translator t = new Translator(this, frame);
			List<ColumnDefinition> columns = definition.ColumnDefinitions.ToList();
			ColumnDefinition identity = columns.FirstOrDefault(c => c.IdentityOptions != null);
			HashSet<string> keyColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			foreach (ConstraintDefinition constraint in definition.TableConstraints)
			{
				UniqueConstraintDefinition unique = constraint as UniqueConstraintDefinition;
				if (unique != null && unique.IsPrimaryKey)
					foreach (ColumnWithSortOrder c in unique.Columns)
						keyColumns.Add(c.Column.MultiPartIdentifier.Identifiers.Last().Value);
			}
			List<string> elements = columns.Select(c => ColumnDdl(table, c, identity, keyColumns, t)).ToList();
			foreach (ConstraintDefinition constraint in definition.TableConstraints)
			{
				string element = TableConstraintDdl(table, constraint, identity, t);
				if (element != null)
					elements.Add(element);
			}
			NonQuery("CREATE " + (temp ? "TEMP " : string.Empty) + "TABLE " + Translator.Quote(table) + " (\n\t" + string.Join(",\n\t", elements) + "\n)");
			if (identity != null)
			{
				// Only the seed is used here. The IDENTITY increment is ignored and AUTOINCREMENT
				// always steps by 1, whereas SQL Server steps by the declared increment.
				long seed = identity.IdentityOptions.IdentitySeed == null ? 1 : Convert.ToInt64(SqlType.BigInt.Convert(Eval(identity.IdentityOptions.IdentitySeed, frame)));
				if (seed != 1)
					Scalar("INSERT INTO " + (temp ? "temp." : string.Empty) + "sqlite_sequence (name, seq) VALUES (@a0, @a1)", table, seed - 1);
			}
			if (!temp)
				RegisterObject(table, "U", null);
			ClearSchemaCache();
			if (!temp)
			{
				TableInfo info = Table(table);
				foreach (ColumnDefinition column in columns)
				{
					RegisterConstraints(info, column.Constraints, column.ColumnIdentifier.Value);
					if (column.DefaultConstraint != null)
						RegisterConstraint(column.DefaultConstraint.ConstraintIdentifier != null ? column.DefaultConstraint.ConstraintIdentifier.Value : "DF__" + table + "__" + column.ColumnIdentifier.Value, "D", info, column.ColumnIdentifier.Value);
				}
				RegisterConstraints(info, definition.TableConstraints, null);
			}
			foreach (IndexDefinition index in definition.Indexes)
			{
				string name = index.Name.Value;
				NonQuery("CREATE " + (index.Unique ? "UNIQUE " : string.Empty) + "INDEX " + (temp ? "temp." : string.Empty) + Translator.Quote(table + "." + name) + " ON " + Translator.Quote(table)
					+ " (" + string.Join(", ", index.Columns.Select(c => Translator.Quote(c.Column.MultiPartIdentifier.Identifiers.Last().Value) + (c.SortOrder == SortOrder.Descending ? " DESC" : string.Empty))) + ")");
			}
		}

		string ColumnDdl(string table, ColumnDefinition column, ColumnDefinition identity, HashSet<string> keyColumns, Translator t)
		{
			string name = column.ColumnIdentifier.Value;
			StringBuilder sb = new StringBuilder(Translator.Quote(name));
			if (column.ComputedColumnExpression != null)
			{
				SqlType computed = t.TypeOf(column.ComputedColumnExpression);
				sb.Append(" " + (computed == null ? string.Empty : computed.SqliteDecl) + " GENERATED ALWAYS AS (" + t.Inline(t.Expr(column.ComputedColumnExpression)) + ") VIRTUAL");
				return sb.ToString();
			}
			SqlType type = SqlType.FromReference(column.DataType);
			bool key = keyColumns.Contains(name);
			if (column == identity)
			{
				// the rowid alias: SQLite numbers it, and AUTOINCREMENT never reuses a number, like IDENTITY
				sb.Append(" INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL");
				if (type.Kind != SqlKind.Int)
					sb.Append(" /*" + type.SqliteDecl + "*/");
			}
			else
			{
				sb.Append(" " + type.SqliteDecl);
				if (type.IsString || type.Kind == SqlKind.UniqueIdentifier)
					sb.Append(" COLLATE " + (column.Collation != null && (column.Collation.Value.IndexOf("_CS", StringComparison.OrdinalIgnoreCase) >= 0 || column.Collation.Value.IndexOf("_BIN", StringComparison.OrdinalIgnoreCase) >= 0) ? "BINARY" : "TSQL"));
				NullableConstraintDefinition nullable = column.Constraints.OfType<NullableConstraintDefinition>().FirstOrDefault();
				bool primary = column.Constraints.OfType<UniqueConstraintDefinition>().Any(u => u.IsPrimaryKey);
				if ((nullable != null && !nullable.Nullable) || key || primary)
					sb.Append(" NOT NULL");
			}
			foreach (ConstraintDefinition constraint in column.Constraints)
			{
				string prefix = constraint.ConstraintIdentifier == null ? string.Empty : " CONSTRAINT " + Translator.Quote(constraint.ConstraintIdentifier.Value);
				switch (constraint)
				{
					case UniqueConstraintDefinition unique:
						if (unique.IsPrimaryKey && column == identity)
							break;
						sb.Append(prefix + (unique.IsPrimaryKey && identity == null ? " PRIMARY KEY" : " UNIQUE"));
						break;
					case ForeignKeyConstraintDefinition foreign:
						sb.Append(prefix + References(foreign));
						break;
					case CheckConstraintDefinition check:
						sb.Append(prefix + " CHECK (" + t.Inline(t.Bool(check.CheckCondition)) + ")");
						break;
				}
			}
			if (column.DefaultConstraint != null)
			{
				string constraintName = column.DefaultConstraint.ConstraintIdentifier != null ? column.DefaultConstraint.ConstraintIdentifier.Value : "DF__" + table + "__" + name;
				sb.Append(" CONSTRAINT " + Translator.Quote(constraintName) + " DEFAULT (" + t.Inline(Translator.Wrap(t.Expr(column.DefaultConstraint.Expression), t.TypeOf(column.DefaultConstraint.Expression), type)) + ")");
			}
			return sb.ToString();
		}

		static string References(ForeignKeyConstraintDefinition foreign)
		{
			string sql = " REFERENCES " + Translator.Quote(foreign.ReferenceTableName.BaseIdentifier.Value);
			if (foreign.ReferencedTableColumns.Count > 0)
				sql += " (" + string.Join(", ", foreign.ReferencedTableColumns.Select(c => Translator.Quote(c.Value))) + ")";
			sql += Action(" ON DELETE ", foreign.DeleteAction) + Action(" ON UPDATE ", foreign.UpdateAction);
			return sql;
		}

		static string Action(string prefix, DeleteUpdateAction action)
		{
			switch (action)
			{
				case DeleteUpdateAction.Cascade: return prefix + "CASCADE";
				case DeleteUpdateAction.SetNull: return prefix + "SET NULL";
				case DeleteUpdateAction.SetDefault: return prefix + "SET DEFAULT";
				default: return string.Empty;
			}
		}

		string TableConstraintDdl(string table, ConstraintDefinition constraint, ColumnDefinition identity, Translator t)
		{
			string prefix = constraint.ConstraintIdentifier == null ? string.Empty : "CONSTRAINT " + Translator.Quote(constraint.ConstraintIdentifier.Value) + " ";
			switch (constraint)
			{
				case UniqueConstraintDefinition unique:
				{
					List<string> columns = unique.Columns.Select(c => c.Column.MultiPartIdentifier.Identifiers.Last().Value).ToList();
					if (unique.IsPrimaryKey && identity != null && columns.Count == 1 && string.Equals(columns[0], identity.ColumnIdentifier.Value, StringComparison.OrdinalIgnoreCase))
						return null;
					return prefix + (unique.IsPrimaryKey && identity == null ? "PRIMARY KEY" : "UNIQUE") + " (" + string.Join(", ", columns.Select(Translator.Quote)) + ")";
				}
				case ForeignKeyConstraintDefinition foreign:
					return prefix + "FOREIGN KEY (" + string.Join(", ", foreign.Columns.Select(c => Translator.Quote(c.Value))) + ")" + References(foreign);
				case CheckConstraintDefinition check:
					return prefix + "CHECK (" + t.Inline(t.Bool(check.CheckCondition)) + ")";
				case DefaultConstraintDefinition _:
					return null;
			}
			throw SqlError.NotSupported("the constraint " + constraint.GetType().Name);
		}

		void DropTable(SchemaObjectName name, bool ifExists)
		{
			string table = name.BaseIdentifier.Value;
			TableInfo info = Table(table);
			if (info == null || info.IsView)
			{
				if (ifExists) return;
				throw new SqlError(3701, 11, "Cannot drop the table '" + table + "', because it does not exist or you do not have permission.");
			}
			NonQuery("DROP TABLE " + (info.Temp ? "temp." : string.Empty) + Translator.Quote(info.Name));
			if (!info.Temp)
				UnregisterObject(info.Name);
			ClearSchemaCache();
		}

		void ResetIdentity(string table)
		{
			try
			{
				Scalar("DELETE FROM sqlite_sequence WHERE name = @a0 COLLATE NOCASE", table);
			}
			catch (SqliteException) { }
			try
			{
				Scalar("DELETE FROM temp.sqlite_sequence WHERE name = @a0 COLLATE NOCASE", table);
			}
			catch (SqliteException) { }
		}

		void CreateIndex(CreateIndexStatement index, Frame frame)
		{
			string table = TableName(index.OnName);
			TableInfo info = Table(table);
			string name = table + "." + index.Name.Value;
			// CLUSTERED and INCLUDE are not read, so every index here is a plain index on its key
			// columns. SQL Server would build a clustered index or carry the included columns.
			string sql = "CREATE " + (index.Unique ? "UNIQUE " : string.Empty) + "INDEX " + (info.Temp ? "temp." : string.Empty) + Translator.Quote(name) + " ON " + Translator.Quote(info.Name)
				+ " (" + string.Join(", ", index.Columns.Select(c => Translator.Quote(c.Column.MultiPartIdentifier.Identifiers.Last().Value) + (c.SortOrder == SortOrder.Descending ? " DESC" : string.Empty))) + ")";
			if (index.FilterPredicate != null)
			{
				Translator t = new Translator(this, frame);
				sql += " WHERE " + t.Inline(t.Bool(index.FilterPredicate));
			}
			NonQuery(sql);
			ClearSchemaCache();
		}

		// ---- ALTER TABLE: SQLite adds columns itself; other changes rewrite the table's definition text ----

		void AlterAdd(string table, TableDefinition definition, Frame frame)
		{
			TableInfo info = Table(table);
			Translator t = new Translator(this, frame);
			foreach (ColumnDefinition column in definition.ColumnDefinitions)
			{
				if (column.IdentityOptions != null)
					throw SqlError.NotSupported("adding an IDENTITY column to an existing table");
				string name = column.ColumnIdentifier.Value;
				if (info.Column(name) != null)
					throw new SqlError(2705, 16, "Column names in each table must be unique. Column name '" + name + "' in table '" + table + "' is specified more than once.");
				string full = ColumnDdl(info.Name, column, null, new HashSet<string>(), t);
				if (column.ComputedColumnExpression != null)
				{
					NonQuery("ALTER TABLE " + Translator.Quote(info.Name) + " ADD COLUMN " + full);
					continue;
				}
				SqlType type = SqlType.FromReference(column.DataType);
				NonQuery("ALTER TABLE " + Translator.Quote(info.Name) + " ADD COLUMN " + Translator.Quote(name) + " " + type.SqliteDecl
					+ (type.IsString || type.Kind == SqlKind.UniqueIdentifier ? " COLLATE TSQL" : string.Empty));
				bool notNull = column.Constraints.OfType<NullableConstraintDefinition>().Any(n => !n.Nullable);
				if (column.DefaultConstraint != null && (notNull || column.DefaultConstraint.WithValues))
					NonQuery("UPDATE " + Translator.Quote(info.Name) + " SET " + Translator.Quote(name) + " = " + t.Inline(Translator.Wrap(t.Expr(column.DefaultConstraint.Expression), t.TypeOf(column.DefaultConstraint.Expression), type)));
				// The NOT NULL and the constraints enter only through the rewritten definition
				// text, so existing rows keep NULL in a NOT NULL column added without a default.
				// SQL Server refuses to add such a column to a table that has rows.
				RewriteTable(info, elements =>
				{
					int i = elements.FindIndex(e => ElementColumn(e) != null && string.Equals(ElementColumn(e), name, StringComparison.OrdinalIgnoreCase));
					elements[i] = full;
					return elements;
				});
				ClearSchemaCache();
				info = Table(table);
				RegisterConstraints(info, column.Constraints, name);
				if (column.DefaultConstraint != null)
					RegisterConstraint(column.DefaultConstraint.ConstraintIdentifier != null ? column.DefaultConstraint.ConstraintIdentifier.Value : "DF__" + info.Name + "__" + name, "D", info, name);
			}
			RegisterConstraints(info, definition.TableConstraints, null);
			foreach (ConstraintDefinition constraint in definition.TableConstraints)
			{
				string constraintName = constraint.ConstraintIdentifier == null ? null : constraint.ConstraintIdentifier.Value;
				switch (constraint)
				{
					case UniqueConstraintDefinition unique:
						// An added PRIMARY KEY or UNIQUE constraint becomes only a unique index.
						// Unlike SQL Server, a primary key here does not require NOT NULL columns,
						// and the unique index admits more than one NULL.
						NonQuery("CREATE UNIQUE INDEX " + (info.Temp ? "temp." : string.Empty) + Translator.Quote(info.Name + "." + (constraintName ?? (unique.IsPrimaryKey ? "PK_" : "UQ_") + info.Name)) + " ON " + Translator.Quote(info.Name)
							+ " (" + string.Join(", ", unique.Columns.Select(c => Translator.Quote(c.Column.MultiPartIdentifier.Identifiers.Last().Value))) + ")");
						break;
					case DefaultConstraintDefinition def:
					{
						string column = def.Column.Value;
						ColumnInfo target = info.Column(column);
						if (target == null)
							throw new SqlError(1752, 16, "Column '" + column + "' in table '" + table + "' is invalid for creating a default constraint.");
						string clause = " CONSTRAINT " + Translator.Quote(constraintName ?? "DF__" + info.Name + "__" + column) + " DEFAULT (" + t.Inline(Translator.Wrap(t.Expr(def.Expression), t.TypeOf(def.Expression), target.Type)) + ")";
						RewriteTable(info, elements =>
						{
							int i = elements.FindIndex(e => string.Equals(ElementColumn(e), column, StringComparison.OrdinalIgnoreCase));
							elements[i] = RemoveDefault(elements[i]) + clause;
							return elements;
						});
						break;
					}
					default:
					{
						string element = TableConstraintDdl(info.Name, constraint, null, t);
						if (element != null)
							RewriteTable(info, elements => { elements.Add(element); return elements; });
						break;
					}
				}
				ClearSchemaCache();
			}
		}

		void AlterColumn(string table, AlterTableAlterColumnStatement alter, Frame frame)
		{
			TableInfo info = Table(table);
			string name = alter.ColumnIdentifier.Value;
			ColumnInfo column = info.Column(name);
			if (column == null)
				throw new SqlError(4924, 16, "ALTER TABLE ALTER COLUMN failed because column '" + name + "' does not exist in table '" + table + "'.");
			// ALTER COLUMN forms that give no data type succeed here without effect, whereas SQL
			// Server applies them.
			if (alter.DataType == null)
				return;
			if (column.Identity)
				throw SqlError.NotSupported("altering an IDENTITY column");
			SqlType type = SqlType.FromReference(alter.DataType);
			bool notNull = alter.AlterTableAlterColumnOption == AlterTableAlterColumnOption.NotNull;
			string head = Translator.Quote(column.Name) + " " + type.SqliteDecl + (type.IsString || type.Kind == SqlKind.UniqueIdentifier ? " COLLATE TSQL" : string.Empty) + (notNull ? " NOT NULL" : string.Empty);
			// Only the definition text changes: stored values are neither converted to the new
			// type nor checked against NOT NULL. SQL Server converts each value and fails when one
			// does not fit or is NULL.
			RewriteTable(info, elements =>
			{
				int i = elements.FindIndex(e => string.Equals(ElementColumn(e), column.Name, StringComparison.OrdinalIgnoreCase));
				int constraints = TopLevelIndex(elements[i], "CONSTRAINT");
				elements[i] = head + (constraints >= 0 ? " " + elements[i].Substring(constraints) : string.Empty);
				return elements;
			});
			ClearSchemaCache();
		}

		void AlterDrop(string table, AlterTableDropTableElementStatement drop)
		{
			foreach (AlterTableDropTableElement element in drop.AlterTableDropTableElements)
			{
				TableInfo info = Table(table);
				string name = element.Name.Value;
				if (element.TableElementType == TableElementType.Column)
				{
					if (info.Column(name) == null)
					{
						if (element.IsIfExists) continue;
						throw new SqlError(4924, 16, "ALTER TABLE DROP COLUMN failed because column '" + name + "' does not exist in table '" + table + "'.");
					}
					NonQuery("ALTER TABLE " + Translator.Quote(info.Name) + " DROP COLUMN " + Translator.Quote(name));
				}
				else
				{
					string index = info.Name + "." + name;
					if (Scalar("SELECT count(*) FROM (SELECT type, name FROM sqlite_master UNION ALL SELECT type, name FROM sqlite_temp_master) WHERE type = 'index' AND name = @a0 COLLATE NOCASE", index) is long n && n > 0)
					{
						NonQuery("DROP INDEX " + Translator.Quote(index));
						UnregisterConstraint(name);
					}
					else
					{
						bool found = false;
						RewriteTable(info, elements =>
						{
							List<string> result = new List<string>();
							foreach (string e in elements)
							{
								int at = ConstraintIndex(e, name);
								if (at < 0)
									result.Add(e);
								else if (at == 0)
									found = true;
								else
								{
									found = true;
									int next = TopLevelIndex(e.Substring(at + 10), "CONSTRAINT");
									result.Add((e.Substring(0, at).TrimEnd() + (next >= 0 ? " " + e.Substring(at + 10 + next) : string.Empty)).TrimEnd());
								}
							}
							return result;
						});
						if (!found && !element.IsIfExists)
							throw new SqlError(3728, 16, "'" + name + "' is not a constraint.");
						UnregisterConstraint(name);
					}
				}
				ClearSchemaCache();
			}
		}

		/// <summary>The column an element of a table definition defines; null for a table constraint.</summary>
		static string ElementColumn(string element)
		{
			if (!element.StartsWith("\""))
				return null;
			int end = 1;
			while (end < element.Length)
			{
				if (element[end] == '"')
				{
					if (end + 1 < element.Length && element[end + 1] == '"') { end += 2; continue; }
					break;
				}
				end++;
			}
			return element.Substring(1, end - 1).Replace("\"\"", "\"");
		}

		/// <summary>Position of a keyword outside quotes and parentheses; -1 when absent.</summary>
		static int TopLevelIndex(string text, string keyword)
		{
			int depth = 0;
			char quote = '\0';
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (quote != '\0')
				{
					if (c == quote) quote = '\0';
					continue;
				}
				if (c == '\'' || c == '"') { quote = c; continue; }
				if (c == '(') depth++;
				else if (c == ')') depth--;
				else if (depth == 0 && string.Compare(text, i, keyword, 0, keyword.Length, StringComparison.OrdinalIgnoreCase) == 0
					&& (i == 0 || char.IsWhiteSpace(text[i - 1])) && (i + keyword.Length < text.Length && char.IsWhiteSpace(text[i + keyword.Length])))
					return i;
			}
			return -1;
		}

		/// <summary>Position of "CONSTRAINT name" in an element; -1 when absent.</summary>
		static int ConstraintIndex(string element, string name)
		{
			int offset = 0;
			while (true)
			{
				int at = TopLevelIndex(element.Substring(offset), "CONSTRAINT");
				if (at < 0)
					return -1;
				at += offset;
				string rest = element.Substring(at + 10).TrimStart();
				if (rest.StartsWith(Translator.Quote(name), StringComparison.OrdinalIgnoreCase) || rest.StartsWith(name + " ", StringComparison.OrdinalIgnoreCase))
					return at;
				offset = at + 10;
			}
		}

		static string RemoveDefault(string element)
		{
			int offset = 0;
			while (true)
			{
				int at = TopLevelIndex(element.Substring(offset), "CONSTRAINT");
				if (at < 0)
					return element;
				at += offset;
				int next = TopLevelIndex(element.Substring(at + 10), "CONSTRAINT");
				string segment = next < 0 ? element.Substring(at) : element.Substring(at, 10 + next);
				if (TopLevelIndex(segment.Substring(10), "DEFAULT") >= 0 || segment.Contains(" DEFAULT ("))
					return (element.Substring(0, at).TrimEnd() + (next < 0 ? string.Empty : " " + element.Substring(at + 10 + next))).TrimEnd();
				offset = at + 10;
			}
		}

		/// <summary>Edits the definition text of a table in the SQLite schema (for changes that leave its rows as they are).</summary>
		void RewriteTable(TableInfo info, Func<List<string>, List<string>> edit)
		{
			string master = info.Temp ? "sqlite_temp_master" : "sqlite_master";
			string sql = (string)Scalar("SELECT sql FROM " + master + " WHERE type = 'table' AND name = @a0 COLLATE NOCASE", info.Name);
			int open = sql.IndexOf('(');
			int close = sql.LastIndexOf(')');
			List<string> elements = SplitTopLevel(sql.Substring(open + 1, close - open - 1));
			elements = edit(elements);
			string text = sql.Substring(0, open) + "(\n\t" + string.Join(",\n\t", elements) + "\n)";
			string schema = info.Temp ? "temp." : string.Empty;
			long version = Convert.ToInt64(Scalar("PRAGMA " + schema + "schema_version"));
			NonQuery("PRAGMA writable_schema=ON");
			try
			{
				Scalar("UPDATE " + master + " SET sql = @a0 WHERE type = 'table' AND name = @a1 COLLATE NOCASE", text, info.Name);
				NonQuery("PRAGMA " + schema + "schema_version=" + (version + 1));
			}
			finally
			{
				NonQuery("PRAGMA writable_schema=OFF");
			}
			ClearSchemaCache();
		}

		static List<string> SplitTopLevel(string body)
		{
			List<string> parts = new List<string>();
			int depth = 0, start = 0;
			char quote = '\0';
			for (int i = 0; i < body.Length; i++)
			{
				char c = body[i];
				if (quote != '\0')
				{
					if (c == quote) quote = '\0';
					continue;
				}
				if (c == '\'' || c == '"') quote = c;
				else if (c == '(') depth++;
				else if (c == ')') depth--;
				else if (c == ',' && depth == 0)
				{
					parts.Add(body.Substring(start, i - start).Trim());
					start = i + 1;
				}
			}
			parts.Add(body.Substring(start).Trim());
			return parts.Where(p => p.Length > 0).ToList();
		}
	}
}
