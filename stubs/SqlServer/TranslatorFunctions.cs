// Stand-in for Microsoft SQL Server: T-SQL built-in and user-defined function calls, translated to
// SQLite (and the types they return).
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
	sealed partial class Translator
	{
		static readonly HashSet<string> DatePartFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "dateadd", "datediff", "datediff_big", "datepart", "datename" };

		static readonly HashSet<string> CustomFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			"len", "datalength", "upper", "lower", "charindex", "patindex", "replace", "replicate", "space", "reverse", "stuff", "str",
			"quotename", "concat", "isnumeric", "isdate", "round", "ceiling", "floor", "power", "sqrt", "sign", "square", "log", "log10",
			"exp", "pi", "rand", "datename", "datepart", "dateadd", "datediff", "year", "month", "day", "eomonth", "checksum",
			"binary_checksum", "format", "concat_ws", "datefromparts",
			"degrees", "radians", "sin", "cos", "tan", "asin", "acos", "atan", "atn2", "cot"
		};

		static readonly HashSet<string> WindowFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
			{ "row_number", "rank", "dense_rank", "ntile", "lag", "lead", "first_value", "last_value", "percent_rank", "cume_dist" };

		string Function(FunctionCall call)
		{
			string name = call.FunctionName.Value.ToLowerInvariant();
			IList<ScalarExpression> parameters = call.Parameters;

			if (call.CallTarget != null)
			{
				MultiPartIdentifierCallTarget target = call.CallTarget as MultiPartIdentifierCallTarget;
				if (target == null)
					throw SqlError.NotSupported("method calls (" + name + ")");
				// The call target is not used: dbo.f(1) and any other schema's f(1) both go to the
				// routine found by name alone, where SQL Server resolves the function in the
				// schema the call names.
				return UserFunction(call.FunctionName.Value, parameters);
			}

			Func<int, string> arg = i => Expr(parameters[i]);
			Func<string> all = () => string.Join(", ", parameters.Select(Expr));
			string distinct = call.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : string.Empty;

			if (call.OverClause != null)
			{
				string over = " OVER (";
				if (call.OverClause.Partitions.Count > 0)
					over += "PARTITION BY " + string.Join(", ", call.OverClause.Partitions.Select(Expr));
				if (call.OverClause.OrderByClause != null)
					over += OrderBy(call.OverClause.OrderByClause);
				over += ")";
				string inner = name == "count" && parameters.Count == 1 && IsWildcard(parameters[0]) ? "*" : all();
				return name + "(" + distinct + inner + ")" + over;
			}

			switch (name)
			{
				case "count":
				case "count_big":
					return "count(" + distinct + (parameters.Count == 1 && IsWildcard(parameters[0]) ? "*" : all()) + ")";
				case "sum":
				case "min":
				case "max":
					return name + "(" + distinct + all() + ")";
				case "avg":
				{
					SqlType type = TypeOf(parameters[0]);
					// AVG of an integer column is an integer in T-SQL
					if (type != null && type.IsInteger)
						return "CAST(avg(" + distinct + all() + ") AS INTEGER)";
					return "avg(" + distinct + all() + ")";
				}
				case "stdev": case "stdevp": case "var": case "varp":
					// These four aggregates are rejected here, though SQL Server computes them.
					throw SqlError.NotSupported("the aggregate " + name.ToUpperInvariant());
				case "isnull":
					return "ifnull(" + arg(0) + ", " + Coerce(parameters[1], TypeOf(parameters[0])) + ")";
				case "coalesce":
					return "coalesce(" + all() + ")";
				case "nullif":
					return "nullif(" + all() + ")";
				case "getdate": case "sysdatetime": case "current_timestamp": case "sysdatetimeoffset":
					return "tsql_getdate()";
				case "getutcdate": case "sysutcdatetime":
					return "tsql_getutcdate()";
				case "newid": case "newsequentialid":
					return "tsql_newid()";
				case "ltrim": case "rtrim": case "trim": case "abs":
					return name + "(" + all() + ")";
				case "substring":
					return "substr(" + all() + ")";
				case "left":
					return "tsql_left(" + all() + ")";
				case "right":
					return "tsql_right(" + all() + ")";
				case "char": case "nchar":
					return "char(" + all() + ")";
				case "ascii": case "unicode":
					return "unicode(" + all() + ")";
				case "object_id":
				{
					string objectName = "tsql_objname(" + arg(0) + ")";
					string type = parameters.Count > 1 ? " AND type = trim(" + arg(1) + ")" : string.Empty;
					return "(CASE WHEN substr(" + objectName + ", 1, 1) = '#' THEN (SELECT -rowid FROM sqlite_temp_master WHERE type = 'table' AND name = " + objectName + " COLLATE NOCASE)"
						+ " ELSE (SELECT object_id FROM \"__tsql_objects\" WHERE name = " + objectName + type + ") END)";
				}
				case "object_name":
					return "(SELECT name FROM \"__tsql_objects\" WHERE object_id = " + arg(0) + ")";
				case "objectproperty":
				case "objectpropertyex":
				{
					StringLiteral property = parameters[1] as StringLiteral;
					if (property == null)
						throw SqlError.NotSupported("OBJECTPROPERTY with a property that is not a literal");
					string types;
					switch (property.Value.ToLowerInvariant())
					{
						case "isprocedure": types = "'P'"; break;
						case "isusertable": case "istable": types = "'U'"; break;
						case "isview": types = "'V'"; break;
						case "isscalarfunction": types = "'FN'"; break;
						case "istablefunction": types = "'IF', 'TF'"; break;
						case "isinlinefunction": types = "'IF'"; break;
						case "isexecuted": types = "'P', 'FN', 'IF', 'TF'"; break;
						// Only the properties above are known; any other throws here, where SQL
						// Server knows many more and gives NULL for a property name it does not
						// know.
						default: throw SqlError.NotSupported("OBJECTPROPERTY " + property.Value);
					}
					return "(SELECT CASE WHEN type IN (" + types + ") THEN 1 ELSE 0 END FROM \"__tsql_objects\" WHERE object_id = " + arg(0) + ")";
				}
				case "col_length":
					return "tsql_col_length(" + all() + ")";
				case "db_name":
					if (parameters.Count == 0)
						return Param(session.Database);
					return "(SELECT name FROM " + Quote(session.Catalog("sys.databases")) + " WHERE database_id = " + arg(0) + ")";
				case "db_id":
					if (parameters.Count == 0)
						return Param(session.DatabaseId(session.Database));
					return "(SELECT database_id FROM " + Quote(session.Catalog("sys.databases")) + " WHERE name = " + arg(0) + " COLLATE NOCASE)";
				case "serverproperty":
				{
					StringLiteral property = parameters[0] as StringLiteral;
					if (property == null)
						throw SqlError.NotSupported("SERVERPROPERTY with a property that is not a literal");
					return Param(session.ServerProperty(property.Value));
				}
				case "databasepropertyex":
					// DATABASEPROPERTYEX always gives NULL here, whatever database and property it
					// is asked for, where SQL Server returns the property's value.
					return Param(null);
				case "scope_identity":
					return Param(frame.ScopeIdentity.HasValue ? (object)(decimal)frame.ScopeIdentity.Value : null);
				case "ident_current":
					return "(SELECT seq FROM sqlite_sequence WHERE name = tsql_objname(" + arg(0) + ") COLLATE NOCASE)";
				case "host_name":
					return Param(session.HostName);
				case "app_name":
					return Param(session.AppName);
				case "suser_sname": case "suser_name": case "system_user": case "original_login":
					return Param(session.LoginName);
				// The user and schema are always dbo with id 1, and the membership and access
				// checks below always pass, where SQL Server answers for the actual login, user
				// and database.
				case "user_name": case "current_user": case "session_user": case "schema_name":
					return Param("dbo");
				case "user_id": case "schema_id":
					return Param(1L);
				case "is_member": case "is_srvrolemember": case "has_dbaccess":
					return Param(1L);
				case "error_message":
					return Param(session.CatchError == null ? null : session.CatchError.Message);
				case "error_number":
					return Param(session.CatchError == null ? null : (object)(long)session.CatchError.Number);
				case "error_severity":
					return Param(session.CatchError == null ? null : (object)(long)session.CatchError.Class);
				case "error_state":
					return Param(session.CatchError == null ? null : (object)(long)session.CatchError.State);
				case "error_line":
					return Param(session.CatchError == null ? null : (object)(long)session.CatchError.Line);
				case "error_procedure":
					return Param(session.CatchError == null ? null : session.CatchError.Procedure);
				case "xact_state":
					// Only 1 or 0 comes out here, never the -1 that SQL Server gives inside a
					// transaction that can no longer be committed.
					return Param(session.TranCount > 0 ? 1L : 0L);
				case "iif":
					// IIF is rejected when it reaches this method, though SQL Server accepts it as
					// a function.
					throw SqlError.NotSupported("IIF here");
			}

			if (DatePartFunctions.Contains(name))
			{
				List<string> args = new List<string> { Literal(DatePart(parameters[0])) };
				for (int i = 1; i < parameters.Count; i++)
					args.Add(Expr(parameters[i]));
				return "tsql_" + (name == "datediff_big" ? "datediff" : name) + "(" + string.Join(", ", args) + ")";
			}
			if (CustomFunctions.Contains(name))
				return "tsql_" + name + "(" + all() + ")";
			if (WindowFunctions.Contains(name))
				throw SqlError.NotSupported(name.ToUpperInvariant() + " without OVER");
			return UserFunction(call.FunctionName.Value, parameters);
		}

		static bool IsWildcard(ScalarExpression e)
		{
			ColumnReferenceExpression c = e as ColumnReferenceExpression;
			return c != null && c.ColumnType == Microsoft.SqlServer.TransactSql.ScriptDom.ColumnType.Wildcard;
		}

		static string DatePart(ScalarExpression e)
		{
			ColumnReferenceExpression c = e as ColumnReferenceExpression;
			if (c != null)
				return c.MultiPartIdentifier.Identifiers.Last().Value.ToLowerInvariant();
			Literal s = e as Literal;
			if (s != null)
				return s.Value.ToLowerInvariant();
			throw SqlError.NotSupported("a date part given as " + e.GetType().Name);
		}

		string UserFunction(string name, IList<ScalarExpression> parameters)
		{
			RoutineInfo routine = session.Routine(name);
			if (routine == null || routine.Type != "FN")
				throw new SqlError(195, 15, "'" + name + "' is not a recognized built-in function name.");
			return "tsql_udf(" + Literal(routine.Name) + (parameters.Count > 0 ? ", " + string.Join(", ", parameters.Select(Expr)) : string.Empty) + ")";
		}

		/// <summary>FROM dbo.f(...): an inline table-valued function expands to its query; a multi-statement one runs first.</summary>
		string TableFunction(SchemaObjectFunctionTableReference reference)
		{
			string name = reference.SchemaObject.BaseIdentifier.Value;
			RoutineInfo routine = session.Routine(name);
			if (routine == null || (routine.Type != "IF" && routine.Type != "TF"))
				throw new SqlError(208, 16, "Invalid object name '" + name + "'.");
			List<object> values = reference.Parameters.Select(p => session.Eval(p, frame)).ToList();
			string alias = reference.Alias == null ? name : reference.Alias.Value;
			if (routine.Type == "IF")
			{
				Frame inner = session.FunctionFrame(routine, values, frame);
				Translator translator = new Translator(session, inner, Parameters);
				List<SqlType> hints = new List<SqlType>();
				List<string> names = new List<string>();
				SelectFunctionReturnType returns = (SelectFunctionReturnType)routine.Function.ReturnType;
				string sql = translator.Select(returns.SelectStatement, hints, names);
				scope.Sources.Add(new Source { Alias = alias, Names = names, Types = hints.Count == names.Count ? hints : names.Select(n => (SqlType)null).ToList() });
				return "(" + sql + ") AS " + Quote(alias);
			}
			string table = session.RunTableFunction(routine, values, frame);
			AddTable(alias, table);
			return Quote(table) + " AS " + Quote(alias);
		}

		SqlType FunctionType(FunctionCall call)
		{
			string name = call.FunctionName.Value.ToLowerInvariant();
			IList<ScalarExpression> p = call.Parameters;
			if (call.CallTarget != null)
			{
				RoutineInfo routine = session.Routine(call.FunctionName.Value);
				return routine == null ? null : routine.ReturnType;
			}
			switch (name)
			{
				case "getdate": case "getutcdate": case "sysdatetime": case "sysutcdatetime": case "current_timestamp": case "dateadd": case "eomonth": case "datefromparts": case "sysdatetimeoffset":
					return SqlType.DateTime;
				case "newid": case "newsequentialid":
					return SqlType.Guid;
				case "len": case "charindex": case "patindex": case "datalength": case "datediff": case "datepart": case "year": case "month": case "day":
				case "count": case "row_number": case "rank": case "dense_rank": case "ntile": case "ascii": case "unicode": case "isnumeric": case "isdate":
				case "object_id": case "db_id": case "checksum": case "binary_checksum": case "col_length": case "user_id": case "schema_id": case "xact_state":
				case "error_number": case "error_severity": case "error_state": case "error_line": case "objectproperty": case "difference":
					return SqlType.Int;
				case "count_big": case "datediff_big":
					return SqlType.BigInt;
				case "sum": case "min": case "max": case "avg": case "abs": case "round": case "ceiling": case "floor": case "sign": case "power":
				case "lag": case "lead": case "first_value": case "last_value":
					if (p.Count == 0) return null;
					SqlType t = TypeOf(p[0]);
					if (t != null && t.Kind == SqlKind.Bit && name != "min" && name != "max") return SqlType.Int;
					if (t != null && (name == "sum" || name == "avg") && (t.Kind == SqlKind.TinyInt || t.Kind == SqlKind.SmallInt)) return SqlType.Int;
					if (t != null && t.IsDecimal && t.Kind == SqlKind.Decimal && name == "sum") return new SqlType(SqlKind.Decimal, 0, 38, t.Scale);
					return t;
				case "isnull":
					return TypeOf(p[0]) ?? TypeOf(p[1]);
				case "coalesce":
				{
					SqlType type = null;
					foreach (ScalarExpression e in p) type = SqlType.Common(type, TypeOf(e));
					return type;
				}
				case "nullif":
					return TypeOf(p[0]);
				case "sqrt": case "square": case "log": case "log10": case "exp": case "pi": case "rand": case "sin": case "cos": case "tan": case "asin":
				case "acos": case "atan": case "atn2": case "cot": case "degrees": case "radians": case "percent_rank": case "cume_dist":
					return SqlType.Float;
				case "scope_identity": case "ident_current":
					return SqlType.Identity;
				case "upper": case "lower": case "ltrim": case "rtrim": case "trim": case "substring": case "left": case "right": case "replace": case "stuff":
				case "reverse": case "replicate":
				{
					SqlType type = p.Count > 0 ? TypeOf(p[0]) : null;
					return type != null && type.IsString ? new SqlType(type.IsUnicode ? SqlKind.NVarChar : SqlKind.VarChar, -1) : SqlType.NVarCharMax;
				}
				case "space": case "str": case "quotename": case "char": case "nchar": case "concat": case "concat_ws": case "datename": case "db_name": case "host_name":
				case "app_name": case "suser_sname": case "suser_name": case "system_user": case "user_name": case "object_name": case "serverproperty": case "error_message":
				case "error_procedure": case "format": case "soundex": case "original_login": case "schema_name": case "current_user": case "session_user":
				case "translate": case "string_escape": case "formatmessage":
					return SqlType.NVarCharMax;
			}
			RoutineInfo udf = session.Routine(call.FunctionName.Value);
			return udf == null ? null : udf.ReturnType;
		}
	}
}
