// Stand-in for Microsoft SQL Server: INSERT, UPDATE and DELETE translated to SQLite, including
// T-SQL's UPDATE/DELETE ... FROM joins and OUTPUT inserted/deleted (as RETURNING).
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
	/// <summary>A data modification as SQLite statements.</summary>
	sealed class DmlPlan
	{
		public readonly List<string> Statements = new List<string>();
		public TableInfo Target;
		public string TargetName;
		public ushort Command;
		/// <summary>The statements return rows (OUTPUT clause).</summary>
		public bool Returning;
		public List<SqlType> OutputHints = new List<SqlType>();
		/// <summary>INSERT ... EXEC: the procedure call whose result rows are inserted.</summary>
		public ExecuteSpecification Execute;
		public List<string> Columns;
		public List<SqlType> ColumnTypes;
	}

	sealed partial class Translator
	{
		string Target(TableReference target, out TableInfo info, out string alias)
		{
			switch (target)
			{
				case NamedTableReference named:
				{
					string sql = ObjectSql(named.SchemaObject);
					string table = sql.Substring(1, sql.Length - 2).Replace("\"\"", "\"");
					alias = named.Alias == null ? named.SchemaObject.BaseIdentifier.Value : named.Alias.Value;
					info = session.Table(table);
					if (info == null)
						throw new SqlError(208, 16, "Invalid object name '" + named.SchemaObject.BaseIdentifier.Value + "'.");
					return table;
				}
				case VariableTableReference variable:
				{
					Variable v = session.GetVariable(variable.Variable.Name, frame);
					if (v.Table == null)
						throw new SqlError(1087, 15, "Must declare the table variable \"" + variable.Variable.Name + "\".");
					alias = variable.Variable.Name;
					info = session.Table(v.Table);
					return v.Table;
				}
			}
			throw SqlError.NotSupported("modifying " + target.GetType().Name);
		}

		string Returning(OutputClause output, OutputIntoClause into, TableInfo target, DmlPlan plan)
		{
			// This stub rejects OUTPUT ... INTO as not supported, unlike SQL Server, which accepts
			// it and writes the returned rows into the named table or table variable instead of
			// sending them to the client.
			if (into != null)
				throw SqlError.NotSupported("OUTPUT ... INTO");
			if (output == null)
				return string.Empty;
			plan.Returning = true;
			outputTable = "inserted";
			Scope own = new Scope { Parent = scope };
			foreach (string pseudo in new[] { "inserted", "deleted" })
				own.Sources.Add(new Source { Alias = pseudo, Table = target.Name, Names = target.Columns.Select(c => c.Name).ToList(), Types = target.Columns.Select(c => c.Type).ToList() });
			scope = own;
			try
			{
				List<string> elements = new List<string>();
				foreach (SelectElement element in output.SelectColumns)
				{
					switch (element)
					{
						case SelectStarExpression _:
							elements.Add("*");
							plan.OutputHints.AddRange(target.Columns.Select(c => c.Type));
							break;
						case SelectScalarExpression scalar:
						{
							ColumnReferenceExpression column = scalar.Expression as ColumnReferenceExpression;
							string name = scalar.ColumnName != null ? scalar.ColumnName.Value
								: column != null ? column.MultiPartIdentifier.Identifiers.Last().Value : "__c" + elements.Count;
							elements.Add(Expr(scalar.Expression) + " AS " + Quote(name));
							plan.OutputHints.Add(TypeOf(scalar.Expression));
							break;
						}
						default:
							throw SqlError.NotSupported("this OUTPUT column");
					}
				}
				return " RETURNING " + string.Join(", ", elements);
			}
			finally
			{
				scope = own.Parent;
				outputTable = null;
			}
		}

		public DmlPlan Insert(InsertStatement statement)
		{
			InsertSpecification spec = statement.InsertSpecification;
			DmlPlan plan = new DmlPlan { Command = TdsWriter.CmdInsert };
			TableInfo info;
			string alias;
			string table = Target(spec.Target, out info, out alias);
			plan.Target = info;
			plan.TargetName = table;
			List<string> columns = spec.Columns.Count > 0
				? spec.Columns.Select(c => c.MultiPartIdentifier.Identifiers.Last().Value).ToList()
				: info.Columns.Where(c => !c.Identity && !c.Computed).Select(c => c.Name).ToList();
			foreach (string c in columns)
				if (info.Column(c) == null)
					throw new SqlError(207, 16, "Invalid column name '" + c + "'.");
			List<SqlType> types = columns.Select(c => info.Column(c).Type).ToList();
			plan.Columns = columns;
			plan.ColumnTypes = types;
			string with = With(statement.WithCtesAndXmlNamespaces);
			string returning = Returning(spec.OutputClause, spec.OutputIntoClause, info, plan);
			string head = with + "INSERT INTO " + Quote(table);
			switch (spec.InsertSource)
			{
				case ValuesInsertSource values:
				{
					if (values.IsDefaultValues)
					{
						plan.Statements.Add(head + " DEFAULT VALUES" + returning);
						break;
					}
					bool defaults = values.RowValues.Any(r => r.ColumnValues.Any(v => v is DefaultLiteral));
					foreach (RowValue row in values.RowValues)
						if (row.ColumnValues.Count != columns.Count)
							throw row.ColumnValues.Count > columns.Count
								? new SqlError(110, 15, "There are fewer columns in the INSERT statement than values specified in the VALUES clause. The number of values in the VALUES clause must match the number of columns specified in the INSERT statement.")
								: new SqlError(109, 15, "There are more columns in the INSERT statement than values specified in the VALUES clause. The number of values in the VALUES clause must match the number of columns specified in the INSERT statement.");
					if (!defaults)
					{
						plan.Statements.Add(head + " (" + string.Join(", ", columns.Select(Quote)) + ") VALUES "
							+ string.Join(", ", values.RowValues.Select(r => "(" + string.Join(", ", r.ColumnValues.Select((v, i) => Wrap(Expr(v), TypeOf(v), types[i]))) + ")")) + returning);
						break;
					}
					// DEFAULT in VALUES: each row names only the columns it gives
					foreach (RowValue row in values.RowValues)
					{
						List<int> given = Enumerable.Range(0, columns.Count).Where(i => !(row.ColumnValues[i] is DefaultLiteral)).ToList();
						if (given.Count == 0)
							plan.Statements.Add(head + " DEFAULT VALUES" + returning);
						else
							plan.Statements.Add(head + " (" + string.Join(", ", given.Select(i => Quote(columns[i]))) + ") VALUES ("
								+ string.Join(", ", given.Select(i => Wrap(Expr(row.ColumnValues[i]), TypeOf(row.ColumnValues[i]), types[i]))) + ")" + returning);
					}
					break;
				}
				case SelectInsertSource select:
					plan.Statements.Add(head + " (" + string.Join(", ", columns.Select(Quote)) + ") " + Query(select.Select, null, null, types) + returning);
					break;
				case ExecuteInsertSource execute:
					if (returning.Length > 0)
						throw SqlError.NotSupported("OUTPUT with INSERT ... EXEC");
					plan.Execute = execute.Execute;
					break;
				default:
					throw SqlError.NotSupported("this INSERT source");
			}
			return plan;
		}

		/// <summary>
		/// UPDATE. With a FROM clause the new values are computed by a query over that FROM (which names
		/// the target or its alias) and applied by rowid.
		/// </summary>
		public DmlPlan Update(UpdateStatement statement)
		{
			UpdateSpecification spec = statement.UpdateSpecification;
			DmlPlan plan = new DmlPlan { Command = TdsWriter.CmdUpdate };
			TableInfo info;
			string alias;
			string table = Target(spec.Target, out info, out alias);
			string with = With(statement.WithCtesAndXmlNamespaces);
			Scope own = new Scope { Parent = scope };
			scope = own;
			try
			{
				string from = null;
				string targetRef;
				if (spec.FromClause != null)
				{
					from = string.Join(", ", spec.FromClause.TableReferences.Select(TableRef));
					Source source = own.Sources.FirstOrDefault(s => string.Equals(s.Alias, alias, StringComparison.OrdinalIgnoreCase));
					if (source == null || source.Table == null)
					{
						AddTable(alias, table);
						from = Quote(table) + " AS " + Quote(alias) + ", " + from;
					}
					else
					{
						table = source.Table;
						info = session.Table(table) ?? info;
					}
					targetRef = Quote(alias);
				}
				else
				{
					AddTable(alias, table);
					targetRef = Quote(table);
				}
				plan.Target = info;
				plan.TargetName = table;

				List<string> columns = new List<string>();
				List<string> values = new List<string>();
				foreach (SetClause clause in spec.SetClauses)
				{
					AssignmentSetClause assignment = clause as AssignmentSetClause;
					// This stub rejects any SET item that assigns a variable, such as SET @v = col
					// or SET @v = col = expr, unlike SQL Server, which accepts variable assignment
					// in UPDATE.
					if (assignment == null || assignment.Variable != null || assignment.Column == null)
						throw SqlError.NotSupported("this SET clause of UPDATE (variables, methods)");
					string column = assignment.Column.MultiPartIdentifier.Identifiers.Last().Value;
					ColumnInfo target = info.Column(column);
					if (target == null)
						throw new SqlError(207, 16, "Invalid column name '" + column + "'.");
					string value = Expr(assignment.NewValue);
					SqlType type = TypeOf(assignment.NewValue);
					if (assignment.AssignmentKind != AssignmentKind.Equals)
					{
						string current = (from != null ? targetRef : Quote(table)) + "." + Quote(column);
						switch (assignment.AssignmentKind)
						{
							case AssignmentKind.AddEquals: value = target.Type != null && target.Type.IsString ? "(" + current + " || " + value + ")" : "(" + current + " + " + value + ")"; break;
							case AssignmentKind.SubtractEquals: value = "(" + current + " - " + value + ")"; break;
							case AssignmentKind.MultiplyEquals: value = "(" + current + " * " + value + ")"; break;
							case AssignmentKind.DivideEquals: value = "tsql_divide(" + current + ", " + value + ")"; break;
							// Only +=, -=, *= and /= are translated here, so %=, &=, |= and ^=
							// throw not supported in this stub, unlike SQL Server, which accepts
							// all of these compound assignments in UPDATE.
							default: throw SqlError.NotSupported("the assignment " + assignment.AssignmentKind);
						}
						type = target.Type;
					}
					columns.Add(column);
					values.Add(Wrap(value, type, target.Type));
				}
				string where = spec.WhereClause == null ? string.Empty : " WHERE " + Bool(spec.WhereClause.SearchCondition);
				string limit = spec.TopRowFilter == null ? string.Empty : Limit(spec.TopRowFilter, null);
				string returning = Returning(spec.OutputClause, spec.OutputIntoClause, info, plan);
				if (from != null)
				{
					plan.Statements.Add(with + "UPDATE " + Quote(table) + " SET " + string.Join(", ", columns.Select((c, i) => Quote(c) + " = \"__src\".\"__v" + i + "\""))
						+ " FROM (SELECT " + targetRef + ".rowid AS \"__rid\", " + string.Join(", ", values.Select((v, i) => v + " AS \"__v" + i + "\""))
						+ " FROM " + from + where + limit + ") AS \"__src\" WHERE " + Quote(table) + ".rowid = \"__src\".\"__rid\"" + returning);
				}
				else if (limit.Length > 0)
				{
					plan.Statements.Add(with + "UPDATE " + Quote(table) + " SET " + string.Join(", ", columns.Select((c, i) => Quote(c) + " = " + values[i]))
						+ " WHERE rowid IN (SELECT rowid FROM " + Quote(table) + where + limit + ")" + returning);
				}
				else
				{
					plan.Statements.Add(with + "UPDATE " + Quote(table) + " SET " + string.Join(", ", columns.Select((c, i) => Quote(c) + " = " + values[i])) + where + returning);
				}
				return plan;
			}
			finally
			{
				scope = own.Parent;
			}
		}

		public DmlPlan Delete(DeleteStatement statement)
		{
			DeleteSpecification spec = statement.DeleteSpecification;
			DmlPlan plan = new DmlPlan { Command = TdsWriter.CmdDelete };
			TableInfo info;
			string alias;
			string table = Target(spec.Target, out info, out alias);
			string with = With(statement.WithCtesAndXmlNamespaces);
			Scope own = new Scope { Parent = scope };
			scope = own;
			try
			{
				string from = null;
				string targetRef = Quote(table);
				if (spec.FromClause != null)
				{
					from = string.Join(", ", spec.FromClause.TableReferences.Select(TableRef));
					Source source = own.Sources.FirstOrDefault(s => string.Equals(s.Alias, alias, StringComparison.OrdinalIgnoreCase));
					if (source == null || source.Table == null)
					{
						AddTable(alias, table);
						from = Quote(table) + " AS " + Quote(alias) + ", " + from;
					}
					else
					{
						table = source.Table;
						info = session.Table(table) ?? info;
					}
					targetRef = Quote(alias);
				}
				else
					AddTable(alias, table);
				plan.Target = info;
				plan.TargetName = table;
				string where = spec.WhereClause == null ? string.Empty : " WHERE " + Bool(spec.WhereClause.SearchCondition);
				string limit = spec.TopRowFilter == null ? string.Empty : Limit(spec.TopRowFilter, null);
				string returning = Returning(spec.OutputClause, spec.OutputIntoClause, info, plan);
				if (from != null)
					plan.Statements.Add(with + "DELETE FROM " + Quote(table) + " WHERE rowid IN (SELECT " + targetRef + ".rowid FROM " + from + where + limit + ")" + returning);
				else if (limit.Length > 0)
					plan.Statements.Add(with + "DELETE FROM " + Quote(table) + " WHERE rowid IN (SELECT rowid FROM " + Quote(table) + where + limit + ")" + returning);
				else
					plan.Statements.Add(with + "DELETE FROM " + Quote(table) + where + returning);
				return plan;
			}
			finally
			{
				scope = own.Parent;
			}
		}
	}
}
