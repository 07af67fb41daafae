// Stand-in for Microsoft SQL Server: translates one T-SQL statement (as parsed by ScriptDom) to
// SQLite SQL. Variables become SQLite parameters with their current values; T-SQL functions and
// conversions map to SQLite ones or to the tsql_* functions of Functions.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
	/// <summary>A table (or derived table) in a FROM clause, with its column names and types.</summary>
	sealed class Source
	{
		public string Alias;
		public string Table;
		public List<string> Names = new List<string>();
		public List<SqlType> Types = new List<SqlType>();
		public bool Known = true;
	}

	sealed class Scope
	{
		public Scope Parent;
		public readonly List<Source> Sources = new List<Source>();
	}

	sealed partial class Translator
	{
		readonly Session session;
		readonly Frame frame;
		public readonly List<SqliteParameter> Parameters;
		readonly Dictionary<string, string> variableParameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, Source> ctes = new Dictionary<string, Source>(StringComparer.OrdinalIgnoreCase);
		Scope scope;
		/// <summary>In an OUTPUT clause: the pseudo table (inserted/deleted) whose columns are the statement's own.</summary>
		string outputTable;

		public Translator(Session session, Frame frame)
			: this(session, frame, new List<SqliteParameter>())
		{
		}

		/// <summary>A translator for a nested scope (a function's query) adding to the same parameters.</summary>
		public Translator(Session session, Frame frame, List<SqliteParameter> parameters)
		{
			this.session = session;
			this.frame = frame;
			Parameters = parameters;
		}

		public static string Quote(string name)
		{
			return "\"" + name.Replace("\"", "\"\"") + "\"";
		}

		public static string Literal(string text)
		{
			return "'" + text.Replace("'", "''") + "'";
		}

		public string Param(object value)
		{
			string name = "@p" + Parameters.Count;
			Parameters.Add(new SqliteParameter(name, SqlType.ToSqlite(value)));
			return name;
		}

		/// <summary>SQL with the parameters written in as literals (for DDL, where SQLite takes no parameters).</summary>
		public string Inline(string sql)
		{
			for (int i = Parameters.Count - 1; i >= 0; i--)
			{
				object v = Parameters[i].Value;
				string literal = v == null || v is DBNull ? "NULL"
					: v is string ? Literal((string)v)
					: v is byte[] ? "X'" + Convert.ToHexString((byte[])v) + "'"
					: Convert.ToString(v, CultureInfo.InvariantCulture);
				sql = System.Text.RegularExpressions.Regex.Replace(sql, Parameters[i].ParameterName + @"(?![0-9A-Za-z_])", literal.Replace("$", "$$"));
			}
			return sql;
		}

		string VariableParam(string name)
		{
			string parameter;
			if (variableParameters.TryGetValue(name, out parameter))
				return parameter;
			Variable v = session.GetVariable(name, frame);
			if (v.Table != null)
				throw new SqlError(137, 15, "Must declare the scalar variable \"" + name + "\".");
			parameter = Param(v.Value);
			variableParameters[name] = parameter;
			return parameter;
		}

		// ---- names ------------------------------------------------------------------------------

		static readonly HashSet<string> OldCatalogs = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
			{ "sysobjects", "syscolumns", "sysprocesses", "sysdatabases", "sysindexes", "systypes", "syscomments", "sysusers" };

		/// <summary>SQLite name of a table, view or catalog view named in a statement.</summary>
		public string ObjectSql(SchemaObjectName name)
		{
			string database = name.DatabaseIdentifier == null ? null : name.DatabaseIdentifier.Value;
			string schema = name.SchemaIdentifier == null || string.IsNullOrEmpty(name.SchemaIdentifier.Value) ? null : name.SchemaIdentifier.Value;
			string baseName = name.BaseIdentifier.Value;
			if (schema != null && (schema.Equals("sys", StringComparison.OrdinalIgnoreCase) || schema.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase)))
				return Quote(session.Catalog(schema + "." + baseName));
			if ((schema == null || schema.Equals("dbo", StringComparison.OrdinalIgnoreCase)) && OldCatalogs.Contains(baseName))
				return Quote(session.Catalog("sys." + baseName));
			if (database != null && !database.Equals(session.Database, StringComparison.OrdinalIgnoreCase) && !database.Equals("tempdb", StringComparison.OrdinalIgnoreCase))
				throw SqlError.NotSupported("references to objects of another database (" + database + "." + baseName + ")");
			// Every schema other than sys and INFORMATION_SCHEMA is dropped, so dbo.t and s.t name
			// the same table here, whereas SQL Server keeps schemas apart; the server part of a
			// four-part name is never looked at either.
			return Quote(baseName);
		}

		// ---- scopes -----------------------------------------------------------------------------

		Source AddTable(string alias, string table)
		{
			Source source = new Source { Alias = alias, Table = table };
			Source cte;
			TableInfo info;
			if (ctes.TryGetValue(table, out cte))
			{
				source.Names = cte.Names;
				source.Types = cte.Types;
				source.Known = cte.Known;
			}
			else if ((info = session.Table(table)) != null)
			{
				foreach (ColumnInfo c in info.Columns)
				{
					source.Names.Add(c.Name);
					source.Types.Add(c.Type);
				}
			}
			else
				source.Known = false;
			if (scope != null)
				scope.Sources.Add(source);
			return source;
		}

		SqlType ColumnTypeOf(IList<Identifier> identifiers)
		{
			string column = identifiers[identifiers.Count - 1].Value;
			string qualifier = identifiers.Count >= 2 ? identifiers[identifiers.Count - 2].Value : null;
			for (Scope s = scope; s != null; s = s.Parent)
				foreach (Source source in s.Sources)
				{
					if (qualifier != null && !string.Equals(source.Alias, qualifier, StringComparison.OrdinalIgnoreCase))
						continue;
					int i = source.Names.FindIndex(n => string.Equals(n, column, StringComparison.OrdinalIgnoreCase));
					if (i >= 0)
						return source.Types[i];
				}
			return null;
		}

		// ---- queries ----------------------------------------------------------------------------

		/// <summary>A SELECT statement (with its common table expressions) as one SQLite query.</summary>
		public string Select(SelectStatement select, List<SqlType> hints, List<string> names = null)
		{
			if (select.ComputeClauses != null && select.ComputeClauses.Count > 0)
				throw SqlError.NotSupported("COMPUTE");
			return With(select.WithCtesAndXmlNamespaces) + Query(select.QueryExpression, hints, names);
		}

		public string With(WithCtesAndXmlNamespaces with)
		{
			if (with == null || with.CommonTableExpressions.Count == 0)
				return string.Empty;
			List<string> parts = new List<string>();
			foreach (CommonTableExpression cte in with.CommonTableExpressions)
			{
				string name = cte.ExpressionName.Value;
				List<SqlType> hints = new List<SqlType>();
				List<string> names = new List<string>();
				string sql = Query(cte.QueryExpression, hints, names);
				Source source = new Source { Alias = name, Table = name };
				if (cte.Columns.Count > 0)
					names = cte.Columns.Select(c => c.Value).ToList();
				source.Names = names;
				source.Types = hints.Count == names.Count ? hints : names.Select(n => (SqlType)null).ToList();
				ctes[name] = source;
				parts.Add(Quote(name) + (cte.Columns.Count > 0 ? "(" + string.Join(", ", cte.Columns.Select(c => Quote(c.Value))) + ")" : string.Empty) + " AS (" + sql + ")");
			}
			return "WITH RECURSIVE " + string.Join(", ", parts) + " ";
		}

		/// <summary>
		/// A query expression. hints gets the static type of each result column (null where unknown),
		/// names their names; wrapTypes converts each element to the type given (INSERT ... SELECT).
		/// </summary>
		public string Query(QueryExpression query, List<SqlType> hints, List<string> names, IList<SqlType> wrapTypes = null, IList<string> forcedNames = null)
		{
			if (query.ForClause != null)
				throw SqlError.NotSupported("FOR XML / FOR BROWSE");
			switch (query)
			{
				case QuerySpecification spec:
					return Specification(spec, hints, names, wrapTypes, forcedNames);
				case BinaryQueryExpression binary:
				{
					string first = Member(binary.FirstQueryExpression, hints, names, wrapTypes, forcedNames);
					string second = Member(binary.SecondQueryExpression, null, null, wrapTypes, null);
					string op = binary.BinaryQueryExpressionType == BinaryQueryExpressionType.Union ? (binary.All ? " UNION ALL " : " UNION ")
						: binary.BinaryQueryExpressionType == BinaryQueryExpressionType.Except ? " EXCEPT " : " INTERSECT ";
					return first + op + second + OrderBy(binary.OrderByClause) + Limit(null, binary.OffsetClause);
				}
				case QueryParenthesisExpression parenthesis:
				{
					string inner = Query(parenthesis.QueryExpression, hints, names, wrapTypes, forcedNames);
					if (parenthesis.OrderByClause == null && parenthesis.OffsetClause == null)
						return inner;
					return "SELECT * FROM (" + inner + ")" + OrderBy(parenthesis.OrderByClause) + Limit(null, parenthesis.OffsetClause);
				}
			}
			throw SqlError.NotSupported(query.GetType().Name);
		}

		/// <summary>A member of UNION/EXCEPT/INTERSECT: SQLite takes ORDER BY and LIMIT only on the whole.</summary>
		string Member(QueryExpression query, List<SqlType> hints, List<string> names, IList<SqlType> wrapTypes, IList<string> forcedNames)
		{
			string sql = Query(query, hints, names, wrapTypes, forcedNames);
			QuerySpecification spec = query as QuerySpecification;
			bool ordered = query.OrderByClause != null || query.OffsetClause != null || (spec != null && spec.TopRowFilter != null);
			if (query is QueryParenthesisExpression || ordered)
				return "SELECT * FROM (" + sql + ")";
			return sql;
		}

		string Specification(QuerySpecification spec, List<SqlType> hints, List<string> names, IList<SqlType> wrapTypes, IList<string> forcedNames)
		{
			Scope own = new Scope { Parent = scope };
			scope = own;
			try
			{
				string from = string.Empty;
				if (spec.FromClause != null)
					from = " FROM " + string.Join(", ", spec.FromClause.TableReferences.Select(TableRef));
				List<string> elements = new List<string>();
				bool hintsKnown = true;
				int index = 0;
				foreach (SelectElement element in spec.SelectElements)
				{
					switch (element)
					{
						case SelectStarExpression star:
						{
							List<Source> sources = own.Sources;
							if (star.Qualifier != null)
							{
								string qualifier = star.Qualifier.Identifiers.Last().Value;
								sources = own.Sources.Where(s => string.Equals(s.Alias, qualifier, StringComparison.OrdinalIgnoreCase)).ToList();
								elements.Add(Quote(qualifier) + ".*");
							}
							else
								elements.Add("*");
							foreach (Source source in sources)
							{
								if (!source.Known)
									hintsKnown = false;
								if (hints != null) hints.AddRange(source.Types);
								if (names != null) names.AddRange(source.Names);
								index += source.Names.Count;
							}
							break;
						}
						case SelectScalarExpression scalar:
						{
							string sql = Expr(scalar.Expression);
							SqlType type = TypeOf(scalar.Expression);
							string alias = scalar.ColumnName == null ? null : scalar.ColumnName.Value;
							if (forcedNames != null && index < forcedNames.Count)
								alias = forcedNames[index];
							if (wrapTypes != null && index < wrapTypes.Count)
							{
								sql = Wrap(sql, type, wrapTypes[index]);
								type = wrapTypes[index];
							}
							ColumnReferenceExpression column = scalar.Expression as ColumnReferenceExpression;
							string name = alias ?? (column != null && column.ColumnType == Microsoft.SqlServer.TransactSql.ScriptDom.ColumnType.Regular ? column.MultiPartIdentifier.Identifiers.Last().Value : null);
							elements.Add(sql + " AS " + Quote(name ?? "__c" + index));
							if (hints != null) hints.Add(type);
							if (names != null) names.Add(name ?? string.Empty);
							index++;
							break;
						}
						case SelectSetVariable _:
							throw new SqlError(141, 15, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
					}
				}
				if (!hintsKnown)
					KnownHints = false;
				return SpecificationTail(spec, string.Join(", ", elements), from);
			}
			finally
			{
				scope = own.Parent;
			}
		}

		/// <summary>False when a SELECT * covered a source whose columns are not known here (the hints then do not line up).</summary>
		public bool KnownHints = true;

		string SpecificationTail(QuerySpecification spec, string elements, string from)
		{
			string sql = "SELECT " + (spec.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : string.Empty) + elements + from;
			if (spec.WhereClause != null)
			{
				if (spec.WhereClause.Cursor != null)
					throw SqlError.NotSupported("WHERE CURRENT OF");
				sql += " WHERE " + Bool(spec.WhereClause.SearchCondition);
			}
			if (spec.GroupByClause != null)
				sql += " GROUP BY " + string.Join(", ", spec.GroupByClause.GroupingSpecifications.Select(g =>
				{
					ExpressionGroupingSpecification e = g as ExpressionGroupingSpecification;
					if (e == null)
						throw SqlError.NotSupported("GROUP BY " + g.GetType().Name);
					return Expr(e.Expression);
				}));
			if (spec.HavingClause != null)
				sql += " HAVING " + Bool(spec.HavingClause.SearchCondition);
			sql += OrderBy(spec.OrderByClause);
			sql += Limit(spec.TopRowFilter, spec.OffsetClause);
			return sql;
		}

		/// <summary>A query's select elements as plain expressions (for SELECT @v = ..., cursors).</summary>
		public string AssignmentQuery(QuerySpecification spec, List<SqlType> hints)
		{
			Scope own = new Scope { Parent = scope };
			scope = own;
			try
			{
				string from = string.Empty;
				if (spec.FromClause != null)
					from = " FROM " + string.Join(", ", spec.FromClause.TableReferences.Select(TableRef));
				List<string> elements = new List<string>();
				foreach (SelectElement element in spec.SelectElements)
				{
					SelectSetVariable set = element as SelectSetVariable;
					if (set == null)
						throw new SqlError(141, 15, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
					elements.Add(Expr(set.Expression) + " AS " + Quote("__c" + elements.Count));
					hints.Add(TypeOf(set.Expression));
				}
				return SpecificationTail(spec, string.Join(", ", elements), from);
			}
			finally
			{
				scope = own.Parent;
			}
		}

		string OrderBy(OrderByClause order)
		{
			if (order == null)
				return string.Empty;
			return " ORDER BY " + string.Join(", ", order.OrderByElements.Select(e =>
				Expr(e.Expression) + (e.SortOrder == SortOrder.Descending ? " DESC" : string.Empty)));
		}

		string Limit(TopRowFilter top, OffsetClause offset)
		{
			if (top != null)
			{
				if (top.Percent)
				{
					IntegerLiteral percent = (top.Expression is ParenthesisExpression ? ((ParenthesisExpression)top.Expression).Expression : top.Expression) as IntegerLiteral;
					if (percent != null && percent.Value == "100")
						return string.Empty;
					throw SqlError.NotSupported("TOP ... PERCENT other than 100 PERCENT");
				}
				// WITH TIES is never looked at, so rows tied with the last one are left out,
				// whereas SQL Server returns them.
				return " LIMIT " + Expr(top.Expression);
			}
			if (offset != null)
				return " LIMIT " + (offset.FetchExpression == null ? "-1" : Expr(offset.FetchExpression)) + " OFFSET " + Expr(offset.OffsetExpression);
			return string.Empty;
		}

		string TableRef(TableReference reference)
		{
			switch (reference)
			{
				case NamedTableReference named:
				{
					if (named.TableSampleClause != null)
						throw SqlError.NotSupported("TABLESAMPLE");
					string baseName = named.SchemaObject.BaseIdentifier.Value;
					string sql;
					string table;
					if (ctes.ContainsKey(baseName) && named.SchemaObject.SchemaIdentifier == null)
					{
						sql = Quote(baseName);
						table = baseName;
					}
					else
					{
						sql = ObjectSql(named.SchemaObject);
						table = sql.Substring(1, sql.Length - 2).Replace("\"\"", "\"");
					}
					string alias = named.Alias == null ? baseName : named.Alias.Value;
					AddTable(alias, table);
					return sql + " AS " + Quote(alias);
				}
				case VariableTableReference variable:
				{
					Variable v = session.GetVariable(variable.Variable.Name, frame);
					if (v.Table == null)
						throw new SqlError(1087, 15, "Must declare the table variable \"" + variable.Variable.Name + "\".");
					string alias = variable.Alias == null ? variable.Variable.Name : variable.Alias.Value;
					AddTable(alias, v.Table);
					return Quote(v.Table) + " AS " + Quote(alias);
				}
				case QualifiedJoin join:
				{
					string left = TableRef(join.FirstTableReference);
					string right = TableRef(join.SecondTableReference);
					string kind = join.QualifiedJoinType == QualifiedJoinType.Inner ? " JOIN "
						: join.QualifiedJoinType == QualifiedJoinType.LeftOuter ? " LEFT JOIN "
						: join.QualifiedJoinType == QualifiedJoinType.RightOuter ? " RIGHT JOIN " : " FULL JOIN ";
					return left + kind + right + " ON " + Bool(join.SearchCondition);
				}
				case UnqualifiedJoin join:
				{
					if (join.UnqualifiedJoinType != UnqualifiedJoinType.CrossJoin)
						throw SqlError.NotSupported("CROSS APPLY / OUTER APPLY");
					return TableRef(join.FirstTableReference) + " CROSS JOIN " + TableRef(join.SecondTableReference);
				}
				case JoinParenthesisTableReference parenthesis:
					return "(" + TableRef(parenthesis.Join) + ")";
				case QueryDerivedTable derived:
				{
					List<SqlType> hints = new List<SqlType>();
					List<string> names = new List<string>();
					IList<string> forced = derived.Columns.Count > 0 ? derived.Columns.Select(c => c.Value).ToList() : null;
					bool saved = KnownHints;
					KnownHints = true;
					string sql = Query(derived.QueryExpression, hints, names, null, forced);
					string alias = derived.Alias.Value;
					Source source = new Source { Alias = alias, Table = null, Names = forced != null ? forced.ToList() : names, Types = hints, Known = KnownHints };
					if (source.Types.Count != source.Names.Count)
						source.Types = source.Names.Select(n => (SqlType)null).ToList();
					KnownHints = saved;
					scope.Sources.Add(source);
					return "(" + sql + ") AS " + Quote(alias);
				}
				case InlineDerivedTable values:
				{
					string alias = values.Alias.Value;
					List<string> columns = values.Columns.Select(c => c.Value).ToList();
					string rows = string.Join(", ", values.RowValues.Select(r => "(" + string.Join(", ", r.ColumnValues.Select(Expr)) + ")"));
					// The column types come from the first row only, whereas SQL Server takes the
					// type of highest precedence over all rows.
					List<SqlType> types = values.RowValues[0].ColumnValues.Select(TypeOf).ToList();
					scope.Sources.Add(new Source { Alias = alias, Names = columns, Types = types });
					return "(SELECT " + string.Join(", ", columns.Select((c, i) => "column" + (i + 1) + " AS " + Quote(c))) + " FROM (VALUES " + rows + ")) AS " + Quote(alias);
				}
				case SchemaObjectFunctionTableReference function:
					return TableFunction(function);
				case OpenXmlTableReference openXml:
					return OpenXml(openXml);
			}
			throw SqlError.NotSupported("the table source " + reference.GetType().Name);
		}

		// ---- boolean expressions ----------------------------------------------------------------

		public string Bool(BooleanExpression expression)
		{
			switch (expression)
			{
				case BooleanComparisonExpression comparison:
				{
					string op;
					switch (comparison.ComparisonType)
					{
						case BooleanComparisonType.Equals: op = " = "; break;
						case BooleanComparisonType.GreaterThan: op = " > "; break;
						case BooleanComparisonType.LessThan: op = " < "; break;
						case BooleanComparisonType.GreaterThanOrEqualTo: case BooleanComparisonType.NotLessThan: op = " >= "; break;
						case BooleanComparisonType.LessThanOrEqualTo: case BooleanComparisonType.NotGreaterThan: op = " <= "; break;
						case BooleanComparisonType.NotEqualToBrackets: case BooleanComparisonType.NotEqualToExclamation: op = " <> "; break;
						default: throw SqlError.NotSupported("the comparison " + comparison.ComparisonType);
					}
					return Compare(comparison.FirstExpression, op, comparison.SecondExpression);
				}
				case BooleanBinaryExpression binary:
					return "(" + Bool(binary.FirstExpression) + (binary.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + Bool(binary.SecondExpression) + ")";
				case BooleanNotExpression not:
					return "NOT (" + Bool(not.Expression) + ")";
				case BooleanParenthesisExpression parenthesis:
					return "(" + Bool(parenthesis.Expression) + ")";
				case BooleanIsNullExpression isNull:
					return "(" + Expr(isNull.Expression) + (isNull.IsNot ? " IS NOT NULL)" : " IS NULL)");
				case InPredicate inPredicate:
				{
					SqlType type = TypeOf(inPredicate.Expression);
					string left = Expr(inPredicate.Expression);
					if (type != null && (type.IsString || type.Kind == SqlKind.UniqueIdentifier) && !(inPredicate.Expression is ColumnReferenceExpression))
						left += " COLLATE TSQL";
					string list;
					if (inPredicate.Subquery != null)
						list = Query(inPredicate.Subquery.QueryExpression, null, null);
					else
						list = string.Join(", ", inPredicate.Values.Select(v => Coerce(v, type)));
					return "(" + left + (inPredicate.NotDefined ? " NOT IN (" : " IN (") + list + "))";
				}
				case LikePredicate like:
				{
					string call = "tsql_like(" + Expr(like.FirstExpression) + ", " + Expr(like.SecondExpression) + ", " + (like.EscapeExpression == null ? "NULL" : Expr(like.EscapeExpression)) + ")";
					return like.NotDefined ? "(NOT " + call + ")" : call;
				}
				case ExistsPredicate exists:
					return "EXISTS (" + Query(exists.Subquery.QueryExpression, null, null) + ")";
				case BooleanTernaryExpression ternary:
				{
					SqlType type = TypeOf(ternary.FirstExpression);
					return "(" + Expr(ternary.FirstExpression) + (ternary.TernaryExpressionType == BooleanTernaryExpressionType.Between ? " BETWEEN " : " NOT BETWEEN ")
						+ Coerce(ternary.SecondExpression, type) + " AND " + Coerce(ternary.ThirdExpression, type) + ")";
				}
				case SubqueryComparisonPredicate subquery:
				{
					if (subquery.ComparisonType == BooleanComparisonType.Equals && subquery.SubqueryComparisonPredicateType != SubqueryComparisonPredicateType.All)
						return "(" + Expr(subquery.Expression) + " IN (" + Query(subquery.Subquery.QueryExpression, null, null) + "))";
					throw SqlError.NotSupported("ALL/ANY/SOME comparisons other than = ANY");
				}
				case FullTextPredicate _:
					throw SqlError.NotSupported("full-text search (CONTAINS, FREETEXT)");
			}
			throw SqlError.NotSupported("the condition " + expression.GetType().Name);
		}

		/// <summary>A comparison with T-SQL's implicit conversions and case-insensitive text.</summary>
		string Compare(ScalarExpression first, string op, ScalarExpression second)
		{
			SqlType a = TypeOf(first), b = TypeOf(second);
			string left = Coerce(first, b), right = Coerce(second, a);
			bool text = (a != null && (a.IsString || a.Kind == SqlKind.UniqueIdentifier)) || (b != null && (b.IsString || b.Kind == SqlKind.UniqueIdentifier));
			bool numeric = (a != null && a.IsNumeric) || (b != null && b.IsNumeric);
			return "(" + left + op + right + (text && !numeric ? " COLLATE TSQL" : string.Empty) + ")";
		}

		/// <summary>An expression converted where T-SQL converts it implicitly to the other side's type
		/// (text against a number, a date or a uniqueidentifier).</summary>
		string Coerce(ScalarExpression expression, SqlType other)
		{
			string sql = Expr(expression);
			SqlType own = TypeOf(expression);
			if (other == null || own == null || !own.IsString)
				return sql;
			if (other.IsDate || other.Kind == SqlKind.UniqueIdentifier || other.IsNumeric)
				return Wrap(sql, own, other.IsInteger ? SqlType.BigInt : other.IsNumeric ? SqlType.Float : other);
			return sql;
		}

		/// <summary>An expression converted to a target type where SQLite's column affinity would not.</summary>
		public static string Wrap(string sql, SqlType source, SqlType target)
		{
			if (target == null)
				return sql;
			if (source != null)
			{
				if (source.Kind == target.Kind && !target.IsDecimal)
					return sql;
				if (target.IsString && !source.IsDate && !(source.Kind == SqlKind.UniqueIdentifier))
					return sql;
				if (target.IsInteger && target.Kind != SqlKind.Bit && source.IsInteger && source.Kind != SqlKind.Bit)
					return sql;
			}
			if (target.IsString && source == null)
				return sql;
			if (target.IsBinary || target.Kind == SqlKind.SqlVariant)
				return sql;
			return "tsql_cast(" + sql + ", " + Literal(target.ToString()) + ", -1, " + Literal(source == null ? string.Empty : source.ToString()) + ")";
		}

		// ---- scalar expressions -----------------------------------------------------------------

		public string Expr(ScalarExpression expression)
		{
			string sql = ExprCore(expression);
			PrimaryExpression primary = expression as PrimaryExpression;
			// Only case-sensitive or binary collation names are told apart from the rest; the
			// accent, kana and width sensitivity and the code page of the named collation take no
			// effect here, unlike SQL Server.
			if (primary != null && primary.Collation != null)
				sql = "(" + sql + " COLLATE " + (primary.Collation.Value.IndexOf("_CS", StringComparison.OrdinalIgnoreCase) >= 0 || primary.Collation.Value.IndexOf("_BIN", StringComparison.OrdinalIgnoreCase) >= 0 ? "BINARY" : "TSQL") + ")";
			return sql;
		}

		string ExprCore(ScalarExpression expression)
		{
			switch (expression)
			{
				case ColumnReferenceExpression column:
					return Column(column);
				case IntegerLiteral integer:
					return integer.Value;
				case NumericLiteral numeric:
					return numeric.Value;
				case RealLiteral real:
					return real.Value;
				case MoneyLiteral money:
					return money.Value.TrimStart('$');
				case StringLiteral text:
					return Literal(text.Value);
				case OdbcLiteral odbc:
					// {ts '...'}, {d '...'}, {t '...'}: the value cast to the type the escape names
				{
					string value = odbc.Value;
					if (value.IndexOf('\'') >= 0)
						value = value.Substring(value.IndexOf('\'') + 1, value.LastIndexOf('\'') - value.IndexOf('\'') - 1);
					return "tsql_cast(" + Literal(value) + ", " + Literal(TypeOf(odbc).ToString()) + ", -1, " + Literal(new SqlType(SqlKind.VarChar, Math.Max(1, value.Length)).ToString()) + ")";
				}
				case IdentifierLiteral identifier:
					return Literal(identifier.Value);
				case NullLiteral _:
					return "NULL";
				case BinaryLiteral binary:
				{
					string hex = binary.Value.Substring(2);
					if (hex.Length % 2 == 1) hex = "0" + hex;
					return "X'" + hex + "'";
				}
				case DefaultLiteral _:
					throw SqlError.NotSupported("DEFAULT here");
				case VariableReference variable:
					return VariableParam(variable.Name);
				case GlobalVariableExpression global:
					return Param(session.GlobalVariable(global.Name, frame));
				case UnaryExpression unary:
					switch (unary.UnaryExpressionType)
					{
						case UnaryExpressionType.Negative: return "(-" + Expr(unary.Expression) + ")";
						case UnaryExpressionType.BitwiseNot: return "(~" + Expr(unary.Expression) + ")";
						default: return Expr(unary.Expression);
					}
				case BinaryExpression binary:
					return Binary(binary);
				case ParenthesisExpression parenthesis:
					return "(" + Expr(parenthesis.Expression) + ")";
				case FunctionCall call:
					return Function(call);
				case CastCall cast:
					return Cast(cast.Parameter, cast.DataType, null, false);
				case ConvertCall convert:
					return Cast(convert.Parameter, convert.DataType, convert.Style, false);
				case TryCastCall tryCast:
					return Cast(tryCast.Parameter, tryCast.DataType, null, true);
				case TryConvertCall tryConvert:
					return Cast(tryConvert.Parameter, tryConvert.DataType, tryConvert.Style, true);
				case SearchedCaseExpression searched:
					return "(CASE" + string.Concat(searched.WhenClauses.Select(w => " WHEN " + Bool(w.WhenExpression) + " THEN " + Expr(w.ThenExpression)))
						+ (searched.ElseExpression == null ? string.Empty : " ELSE " + Expr(searched.ElseExpression)) + " END)";
				case SimpleCaseExpression simple:
				{
					SqlType type = TypeOf(simple.InputExpression);
					string input = Expr(simple.InputExpression);
					if (type != null && type.IsString)
						input += " COLLATE TSQL";
					return "(CASE " + input + string.Concat(simple.WhenClauses.Select(w => " WHEN " + Coerce(w.WhenExpression, type) + " THEN " + Expr(w.ThenExpression)))
						+ (simple.ElseExpression == null ? string.Empty : " ELSE " + Expr(simple.ElseExpression)) + " END)";
				}
				case IIfCall iif:
					return "(CASE WHEN " + Bool(iif.Predicate) + " THEN " + Expr(iif.ThenExpression) + " ELSE " + Expr(iif.ElseExpression) + " END)";
				case CoalesceExpression coalesce:
					return "coalesce(" + string.Join(", ", coalesce.Expressions.Select(Expr)) + ")";
				case NullIfExpression nullIf:
					return "nullif(" + Expr(nullIf.FirstExpression) + ", " + Coerce(nullIf.SecondExpression, TypeOf(nullIf.FirstExpression)) + ")";
				case LeftFunctionCall left:
					return "tsql_left(" + string.Join(", ", left.Parameters.Select(Expr)) + ")";
				case RightFunctionCall right:
					return "tsql_right(" + string.Join(", ", right.Parameters.Select(Expr)) + ")";
				case ScalarSubquery subquery:
					return "(" + Query(subquery.QueryExpression, null, null) + ")";
				case ParameterlessCall parameterless:
					switch (parameterless.ParameterlessCallType)
					{
						case ParameterlessCallType.CurrentTimestamp: return "tsql_getdate()";
						case ParameterlessCallType.SystemUser: return Param(session.LoginName);
						// CURRENT_USER, SESSION_USER and USER give the fixed name dbo here,
						// whereas SQL Server gives the current database user's name.
						default: return Param("dbo");
					}
			}
			throw SqlError.NotSupported("the expression " + expression.GetType().Name);
		}

		string Column(ColumnReferenceExpression column)
		{
			switch (column.ColumnType)
			{
				case Microsoft.SqlServer.TransactSql.ScriptDom.ColumnType.Wildcard:
					return "*";
				case Microsoft.SqlServer.TransactSql.ScriptDom.ColumnType.Regular:
				{
					IList<Identifier> ids = column.MultiPartIdentifier.Identifiers;
					string name = ids[ids.Count - 1].Value;
					if (ids.Count >= 2)
					{
						string qualifier = ids[ids.Count - 2].Value;
						if (outputTable != null && (qualifier.Equals("inserted", StringComparison.OrdinalIgnoreCase) || qualifier.Equals("deleted", StringComparison.OrdinalIgnoreCase)))
							return Quote(name);
						return Quote(qualifier) + "." + Quote(name);
					}
					return Quote(name);
				}
				case Microsoft.SqlServer.TransactSql.ScriptDom.ColumnType.IdentityCol:
					throw SqlError.NotSupported("$IDENTITY");
				default:
					throw SqlError.NotSupported("the column reference " + column.ColumnType);
			}
		}

		string Binary(BinaryExpression binary)
		{
			SqlType a = TypeOf(binary.FirstExpression), b = TypeOf(binary.SecondExpression);
			string left = Expr(binary.FirstExpression), right = Expr(binary.SecondExpression);
			switch (binary.BinaryExpressionType)
			{
				case BinaryExpressionType.Add:
					if (a != null && a.IsDate && (b == null || !b.IsDate))
						return "tsql_dateadd('day', " + right + ", " + left + ")";
					if (b != null && b.IsDate && (a == null || !a.IsDate))
						return "tsql_dateadd('day', " + left + ", " + right + ")";
					if (a != null && b != null && a.IsString && b.IsString)
						return "(" + left + " || " + right + ")";
					if (a != null && b != null && a.IsNumeric && b.IsNumeric)
						return "(" + left + " + " + right + ")";
					return "tsql_add(" + left + ", " + right + ")";
				case BinaryExpressionType.Subtract:
					if (a != null && a.IsDate && (b == null || !b.IsDate))
						return "tsql_dateadd('day', -(" + right + "), " + left + ")";
					// Date minus date gives a whole number of days here, whereas SQL Server's
					// datetime minus datetime gives a datetime.
					if (a != null && a.IsDate && b != null && b.IsDate)
						return "tsql_datediff('day', " + right + ", " + left + ")";
					return "(" + left + " - " + right + ")";
				case BinaryExpressionType.Multiply:
					return "(" + left + " * " + right + ")";
				case BinaryExpressionType.Divide:
					return "tsql_divide(" + left + ", " + right + ")";
				case BinaryExpressionType.Modulo:
					return "(" + left + " % " + right + ")";
				case BinaryExpressionType.BitwiseAnd:
					return "(" + left + " & " + right + ")";
				case BinaryExpressionType.BitwiseOr:
					return "(" + left + " | " + right + ")";
				case BinaryExpressionType.BitwiseXor:
					return "((" + left + " | " + right + ") - (" + left + " & " + right + "))";
			}
			throw SqlError.NotSupported(binary.BinaryExpressionType.ToString());
		}

		/// <summary>The target type of CAST/CONVERT: a character type without a length has 30 there.</summary>
		static SqlType CastType(DataTypeReference dataType)
		{
			SqlType type = SqlType.FromReference(dataType);
			ParameterizedDataTypeReference parameterized = dataType as ParameterizedDataTypeReference;
			if ((type.IsString || type.IsBinary) && type.Length > 0 && (parameterized == null || parameterized.Parameters.Count == 0))
				return new SqlType(type.Kind, 30);
			return type;
		}

		string Cast(ScalarExpression parameter, DataTypeReference dataType, ScalarExpression style, bool tryCast)
		{
			SqlType target = CastType(dataType);
			SqlType source = TypeOf(parameter);
			return (tryCast ? "tsql_trycast(" : "tsql_cast(") + Expr(parameter) + ", " + Literal(target.ToString()) + ", " + (style == null ? "-1" : Expr(style)) + ", " + Literal(source == null ? string.Empty : source.ToString()) + ")";
		}

		// ---- static types -----------------------------------------------------------------------

		/// <summary>The T-SQL type of an expression where it can be told without running it; null otherwise.</summary>
		public SqlType TypeOf(ScalarExpression expression)
		{
			switch (expression)
			{
				case ColumnReferenceExpression column:
					return column.ColumnType == Microsoft.SqlServer.TransactSql.ScriptDom.ColumnType.Regular ? ColumnTypeOf(column.MultiPartIdentifier.Identifiers) : null;
				case IntegerLiteral integer:
				{
					long l;
					// An integer literal outside the int range is typed bigint here, whereas SQL
					// Server types it as decimal with a scale of 0.
					return long.TryParse(integer.Value, out l) && (l > int.MaxValue || l < int.MinValue) ? SqlType.BigInt : SqlType.Int;
				}
				case NumericLiteral numeric:
				{
					string digits = numeric.Value.TrimStart('-', '+');
					int dot = digits.IndexOf('.');
					int scale = dot < 0 ? 0 : digits.Length - dot - 1;
					int precision = Math.Max(1, digits.Replace(".", string.Empty).TrimStart('0').Length);
					return new SqlType(SqlKind.Decimal, 0, (byte)Math.Min(38, Math.Max(precision, scale)), (byte)scale);
				}
				case RealLiteral _:
					return SqlType.Float;
				case MoneyLiteral _:
					return SqlType.Money;
				case StringLiteral text:
					return new SqlType(text.IsNational ? SqlKind.NVarChar : SqlKind.VarChar, Math.Max(1, text.Value.Length));
				case OdbcLiteral odbc:
					return odbc.OdbcLiteralType == OdbcLiteralType.Guid ? SqlType.Guid : SqlType.DateTime;
				case BinaryLiteral _:
					// A binary literal is typed varbinary(max) here, whereas SQL Server gives it
					// the literal's own length.
					return SqlType.VarBinaryMax;
				case VariableReference variable:
				{
					Variable v;
					return frame.Variables.TryGetValue(variable.Name, out v) ? v.Type : null;
				}
				case GlobalVariableExpression global:
					return Session.GlobalVariableType(global.Name);
				case UnaryExpression unary:
					return TypeOf(unary.Expression);
				case ParenthesisExpression parenthesis:
					return TypeOf(parenthesis.Expression);
				case BinaryExpression binary:
				{
					SqlType a = TypeOf(binary.FirstExpression), b = TypeOf(binary.SecondExpression);
					if (a == null || b == null)
						return null;
					// Concatenation is typed with the maximum length here, whereas SQL Server adds
					// the two lengths up to the type's limit.
					if (a.IsString && b.IsString)
						return a.IsUnicode || b.IsUnicode ? SqlType.NVarCharMax : new SqlType(SqlKind.VarChar, -1);
					// This matches the day count that the translation produces, not SQL Server's
					// datetime result.
					if (binary.BinaryExpressionType == BinaryExpressionType.Subtract && a.IsDate && b.IsDate)
						return SqlType.Int;
					SqlType higher = SqlType.Higher(a, b);
					if (higher.Kind == SqlKind.Bit) return SqlType.Int;
					// Decimal division is always typed decimal(38,6) here, whereas SQL Server
					// derives precision and scale from both operands.
					if (higher.IsDecimal && binary.BinaryExpressionType == BinaryExpressionType.Divide)
						return new SqlType(SqlKind.Decimal, 0, 38, 6);
					return higher;
				}
				case CastCall cast: return CastType(cast.DataType);
				case ConvertCall convert: return CastType(convert.DataType);
				case TryCastCall tryCast: return CastType(tryCast.DataType);
				case TryConvertCall tryConvert: return CastType(tryConvert.DataType);
				case SearchedCaseExpression searched:
				{
					SqlType type = null;
					foreach (var w in searched.WhenClauses) type = SqlType.Common(type, TypeOf(w.ThenExpression));
					return SqlType.Common(type, searched.ElseExpression == null ? null : TypeOf(searched.ElseExpression));
				}
				case SimpleCaseExpression simple:
				{
					SqlType type = null;
					foreach (var w in simple.WhenClauses) type = SqlType.Common(type, TypeOf(w.ThenExpression));
					return SqlType.Common(type, simple.ElseExpression == null ? null : TypeOf(simple.ElseExpression));
				}
				case IIfCall iif:
					return SqlType.Common(TypeOf(iif.ThenExpression), TypeOf(iif.ElseExpression));
				case CoalesceExpression coalesce:
				{
					SqlType type = null;
					foreach (ScalarExpression e in coalesce.Expressions) type = SqlType.Common(type, TypeOf(e));
					return type;
				}
				case NullIfExpression nullIf:
					return TypeOf(nullIf.FirstExpression);
				// LEFT and RIGHT are typed nvarchar(max) here whatever their argument, whereas SQL
				// Server keeps varchar for non-Unicode input.
				case LeftFunctionCall _:
				case RightFunctionCall _:
					return SqlType.NVarCharMax;
				case ScalarSubquery subquery:
				{
					List<SqlType> hints = new List<SqlType>();
					Translator inner = new Translator(session, frame) { scope = scope };
					foreach (var cte in ctes) inner.ctes[cte.Key] = cte.Value;
					try
					{
						inner.Query(subquery.QueryExpression, hints, null);
					}
					catch (SqlError) { return null; }
					return hints.Count > 0 ? hints[0] : null;
				}
				case ParameterlessCall parameterless:
					return parameterless.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp ? SqlType.DateTime : SqlType.SysName;
				case FunctionCall call:
					return FunctionType(call);
			}
			return null;
		}
	}
}
