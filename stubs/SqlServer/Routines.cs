// Stand-in for Microsoft SQL Server: stored procedures and functions (kept as T-SQL text, run
// statement by statement in their own scope), EXEC of procedures and of SQL strings, and the system
// procedures SqlClient calls (sp_executesql, sp_procedure_params_100_managed).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
	/// <summary>A procedure, function or view of the current database.</summary>
	sealed class RoutineInfo
	{
		public string Name;
		public string Type;
		public string Definition;
		public ProcedureStatementBody Procedure;
		public FunctionStatementBody Function;
		public SqlType ReturnType;
	}

	sealed partial class Session
	{
		readonly Dictionary<string, RoutineInfo> routines = new Dictionary<string, RoutineInfo>(StringComparer.OrdinalIgnoreCase);
		static readonly ConcurrentDictionary<string, TSqlStatement> parsedDefinitions = new ConcurrentDictionary<string, TSqlStatement>();

		public RoutineInfo Routine(string name)
		{
			name = Functions.ObjectName(name);
			RoutineInfo routine;
			if (routines.TryGetValue(name, out routine))
				return routine;
			using (var command = Db.CreateCommand())
			{
				command.CommandText = "SELECT name, type, definition FROM \"__tsql_objects\" WHERE name = @name AND type IN ('P', 'FN', 'IF', 'TF', 'V')";
				command.Parameters.AddWithValue("@name", name);
				using (var reader = command.ExecuteReader())
				{
					if (!reader.Read())
						return null;
					routine = new RoutineInfo { Name = reader.GetString(0), Type = reader.GetString(1), Definition = reader.IsDBNull(2) ? null : reader.GetString(2) };
				}
			}
			if (routine.Type != "V" && routine.Definition != null)
			{
				TSqlStatement statement = parsedDefinitions.GetOrAdd(routine.Definition, text => Parse(text).Batches[0].Statements[0]);
				routine.Procedure = statement as ProcedureStatementBody;
				routine.Function = statement as FunctionStatementBody;
				ScalarFunctionReturnType scalar = routine.Function == null ? null : routine.Function.ReturnType as ScalarFunctionReturnType;
				if (scalar != null)
					routine.ReturnType = SqlType.FromReference(scalar.DataType);
			}
			routines[name] = routine;
			return routine;
		}

		// ---- EXEC ---------------------------------------------------------------------------------

		void Exec(ExecuteSpecification spec, Frame frame)
		{
			// EXEC ... AT throws not-supported here, whereas SQL Server runs the command on the
			// linked server.
			if (spec.LinkedServer != null)
				throw SqlError.NotSupported("EXEC ... AT a linked server");
			switch (spec.ExecutableEntity)
			{
				case ExecutableProcedureReference reference:
				{
					string name;
					if (reference.ProcedureReference.ProcedureVariable != null)
						name = SqlType.ToText(GetVariable(reference.ProcedureReference.ProcedureVariable.Name, frame).Value, -1);
					else
					{
						SchemaObjectName schemaName = reference.ProcedureReference.ProcedureReference.Name;
						name = schemaName.BaseIdentifier.Value;
						// A procedure qualified with another database is rejected unless its name
						// starts with sp_, and such an sp_ name is then looked up by its base name
						// alone in the current database; SQL Server runs procedures of other
						// databases through their qualified name.
						if (schemaName.DatabaseIdentifier != null && !schemaName.DatabaseIdentifier.Value.Equals(Database, StringComparison.OrdinalIgnoreCase)
							&& !name.StartsWith("sp_", StringComparison.OrdinalIgnoreCase))
							throw SqlError.NotSupported("calling procedures of another database");
					}
					List<Arg> args = new List<Arg>();
					foreach (ExecuteParameter parameter in reference.Parameters)
					{
						Arg arg = new Arg { Name = parameter.Variable == null ? null : parameter.Variable.Name, Output = parameter.IsOutput };
						if (parameter.ParameterValue is DefaultLiteral)
							arg.Default = true;
						else
						{
							SqlType type;
							arg.Value = Eval(parameter.ParameterValue, frame, out type);
							arg.Type = type;
						}
						args.Add(arg);
					}
					int result = CallProcedure(name, args, frame, false);
					for (int i = 0; i < args.Count; i++)
					{
						VariableReference target = reference.Parameters[i].ParameterValue as VariableReference;
						if (args[i].Output && target != null)
						{
							Variable v = GetVariable(target.Name, frame);
							v.Value = v.Type.Convert(args[i].Value);
						}
					}
					if (spec.Variable != null)
						GetVariable(spec.Variable.Name, frame).Value = (long)result;
					return;
				}
				case ExecutableStringList strings:
				{
					string sql = string.Concat(strings.Strings.Select(s => SqlType.ToText(Eval(s, frame) ?? string.Empty, -1)));
					Frame inner = new Frame { InProc = true, Depth = frame.Depth, Procedure = frame.Procedure };
					bool noCount = NoCount;
					try
					{
						RunScript(sql, inner);
					}
					finally
					{
						NoCount = noCount;
						EndFrame(inner);
					}
					return;
				}
			}
			throw SqlError.NotSupported("this form of EXEC");
		}

		/// <summary>Runs a procedure; output arguments get their values back. Returns the return value.</summary>
		public int CallProcedure(string name, List<Arg> args, Frame caller, bool rpc)
		{
			string baseName = Functions.ObjectName(name);
			switch (baseName.ToLowerInvariant())
			{
				case "sp_executesql":
					return ExecuteSql(args, caller);
				case "sp_procedure_params_100_managed":
				case "sp_procedure_params_managed":
					ProcedureParams(args, caller);
					return 0;
				case "sp_rename":
					Rename(args);
					return 0;
				case "sp_reset_connection":
					Reset();
					return 0;
				case "sp_xml_preparedocument":
					PrepareXmlDocument(args);
					return 0;
				case "sp_xml_removedocument":
					RemoveXmlDocument(args);
					return 0;
			}
			RoutineInfo routine = Routine(baseName);
			if (routine == null || routine.Type != "P")
				throw new SqlError(2812, 16, "Could not find stored procedure '" + baseName + "'.");
			if (caller.Depth >= 32)
				throw new SqlError(217, 16, "Maximum stored procedure, function, trigger, or view nesting level exceeded (limit 32).");
			ProcedureStatementBody body = routine.Procedure;
			Frame frame = new Frame { InProc = true, Procedure = routine.Name, Depth = caller.Depth + 1 };
			BindParameters(routine.Name, body.Parameters, args, frame, caller, true);
			bool noCount = NoCount;
			try
			{
				RunList(body.StatementList == null ? new List<TSqlStatement>() : body.StatementList.Statements, frame, routine.Definition);
			}
			finally
			{
				// SET options made inside a procedure end with it
				NoCount = noCount;
				EndFrame(frame);
			}
			CopyOutputs(body.Parameters, args, frame);
			return frame.ReturnValue == null ? 0 : Convert.ToInt32(SqlType.Int.Convert(frame.ReturnValue));
		}

		void BindParameters(string routine, IList<ProcedureParameter> parameters, List<Arg> args, Frame frame, Frame caller, bool procedure)
		{
			int position = 0;
			HashSet<Arg> used = new HashSet<Arg>();
			foreach (ProcedureParameter parameter in parameters)
			{
				string name = parameter.VariableName.Value;
				SqlType type = SqlType.FromReference(parameter.DataType);
				Arg arg = args.FirstOrDefault(a => a.Name != null && string.Equals(a.Name.TrimStart('@'), name.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
				// Positional arguments that follow named ones are accepted here and matched by
				// parameter position; SQL Server rejects that order and asks for the later
				// parameters as '@name = value'.
				if (arg == null && position < args.Count && string.IsNullOrEmpty(args[position].Name))
					arg = args[position];
				position++;
				object value;
				if (arg != null && !arg.Default)
					value = type.Convert(arg.Value);
				else if (parameter.Value != null)
					value = type.Convert(Eval(parameter.Value, caller));
				else
					throw procedure
						? new SqlError(201, 16, "Procedure or function '" + routine + "' expects parameter '" + name + "', which was not supplied.")
						: new SqlError(313, 16, "An insufficient number of arguments were supplied for the procedure or function " + routine + ".");
				if (arg != null)
					used.Add(arg);
				frame.Variables[name] = new Variable(type, value);
			}
			foreach (Arg arg in args)
				if (!used.Contains(arg))
				{
					if (!string.IsNullOrEmpty(arg.Name))
						throw new SqlError(8145, 16, arg.Name + " is not a parameter for procedure " + routine + ".");
					throw new SqlError(8144, 16, "Procedure or function " + routine + " has too many arguments specified.");
				}
		}

		static void CopyOutputs(IList<ProcedureParameter> parameters, List<Arg> args, Frame frame)
		{
			for (int i = 0; i < args.Count; i++)
			{
				Arg arg = args[i];
				if (!arg.Output)
					continue;
				ProcedureParameter parameter = parameters.FirstOrDefault(p => arg.Name != null && string.Equals(p.VariableName.Value.TrimStart('@'), arg.Name.TrimStart('@'), StringComparison.OrdinalIgnoreCase))
					?? (string.IsNullOrEmpty(arg.Name) && i < parameters.Count ? parameters[i] : null);
				// An OUTPUT argument whose parameter is not declared OUTPUT is skipped here
				// without error, whereas SQL Server raises an error for it.
				if (parameter == null || parameter.Modifier != ParameterModifier.Output)
					continue;
				Variable v = frame.Variables[parameter.VariableName.Value];
				arg.Value = v.Value;
				arg.Type = v.Type;
			}
		}

		/// <summary>sp_executesql @stmt, @params, @p1 = ..., ...: the statement runs in its own scope with the declared parameters.</summary>
		int ExecuteSql(List<Arg> args, Frame caller)
		{
			if (args.Count == 0 || args[0].Value == null)
				throw new SqlError(201, 16, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
			string sql = SqlType.ToText(args[0].Value, -1);
			string declaration = args.Count > 1 ? SqlType.ToText(args[1].Value ?? string.Empty, -1) : string.Empty;
			IList<ProcedureParameter> parameters = new List<ProcedureParameter>();
			if (declaration.Trim().Length > 0)
			{
				TSqlStatement statement = parsedDefinitions.GetOrAdd("sp_executesql " + declaration, d => Parse("CREATE PROCEDURE sp_executesql_parameters " + declaration + " AS RETURN").Batches[0].Statements[0]);
				parameters = ((ProcedureStatementBody)statement).Parameters;
			}
			List<Arg> values = args.Skip(2).ToList();
			Frame frame = new Frame { InProc = true, Depth = caller.Depth + 1 };
			BindParameters("sp_executesql", parameters, values, frame, caller, true);
			bool noCount = NoCount;
			try
			{
				RunScript(sql, frame);
			}
			finally
			{
				NoCount = noCount;
				EndFrame(frame);
			}
			CopyOutputs(parameters, values, frame);
			return frame.ReturnValue == null ? 0 : Convert.ToInt32(SqlType.Int.Convert(frame.ReturnValue));
		}

		/// <summary>
		/// sp_procedure_params_100_managed: one row per parameter of a procedure, the return value first
		/// (what SqlCommandBuilder.DeriveParameters reads).
		/// </summary>
		void ProcedureParams(List<Arg> args, Frame caller)
		{
			string name = args.Count > 0 ? SqlType.ToText(args[0].Value ?? string.Empty, -1) : string.Empty;
			RoutineInfo routine = Routine(name);
			List<ResultColumn> columns = new List<ResultColumn>
			{
				new ResultColumn("PARAMETER_NAME", SqlType.SysName),
				new ResultColumn("PARAMETER_TYPE", SqlType.SmallInt),
				new ResultColumn("DATA_TYPE", SqlType.SmallInt),
				new ResultColumn("MANAGED_DATA_TYPE", SqlType.SmallInt),
				new ResultColumn("CHARACTER_MAXIMUM_LENGTH", SqlType.Int),
				new ResultColumn("NUMERIC_PRECISION", SqlType.SmallInt),
				new ResultColumn("NUMERIC_SCALE", SqlType.SmallInt),
				new ResultColumn("TYPE_CATALOG_NAME", SqlType.SysName),
				new ResultColumn("TYPE_SCHEMA_NAME", SqlType.SysName),
				new ResultColumn("TYPE_NAME", SqlType.SysName),
				new ResultColumn("XML_CATALOGNAME", SqlType.SysName),
				new ResultColumn("XML_SCHEMANAME", SqlType.SysName),
				new ResultColumn("XML_SCHEMACOLLECTIONNAME", SqlType.SysName),
				new ResultColumn("SS_DATETIME_PRECISION", SqlType.SmallInt)
			};
			List<object[]> rows = new List<object[]>();
			if (routine != null && routine.Type == "P")
			{
				rows.Add(new object[] { "@RETURN_VALUE", 4L, 4L, (long)ManagedType(SqlType.Int), null, 10L, 0L, null, null, "int", null, null, null, null });
				foreach (ProcedureParameter p in routine.Procedure.Parameters)
				{
					SqlType type = SqlType.FromReference(p.DataType);
					object length = type.IsString || type.IsBinary ? (object)(long)(type.Length < 0 ? 0 : type.Length) : null;
					rows.Add(new object[] { p.VariableName.Value, p.Modifier == ParameterModifier.Output ? 2L : 1L, 0L, (long)ManagedType(type), length,
						type.IsDecimal || type.IsInteger ? (object)(long)(type.Precision == 0 ? 10 : type.Precision) : null, type.IsDecimal ? (object)(long)type.Scale : null,
						null, null, type.Name, null, null, null, null });
				}
			}
			sink.ResultSet(columns, rows);
			Done(new Frame { InProc = true }, TdsWriter.CmdSelect, rows.Count, true);
		}

		/// <summary>The System.Data.SqlDbType number of a T-SQL type.</summary>
		static int ManagedType(SqlType type)
		{
			switch (type.Kind)
			{
				case SqlKind.BigInt: return 0;
				case SqlKind.Binary: return 1;
				case SqlKind.Bit: return 2;
				case SqlKind.Char: return 3;
				case SqlKind.DateTime: return 4;
				case SqlKind.Decimal: return 5;
				case SqlKind.Float: return 6;
				case SqlKind.Image: return 7;
				case SqlKind.Int: return 8;
				case SqlKind.Money: return 9;
				case SqlKind.NChar: return 10;
				case SqlKind.NText: return 11;
				case SqlKind.NVarChar: return 12;
				case SqlKind.Real: return 13;
				case SqlKind.UniqueIdentifier: return 14;
				case SqlKind.SmallDateTime: return 15;
				case SqlKind.SmallInt: return 16;
				case SqlKind.SmallMoney: return 17;
				case SqlKind.Text: return 18;
				case SqlKind.Timestamp: return 19;
				case SqlKind.TinyInt: return 20;
				case SqlKind.VarBinary: return 21;
				case SqlKind.VarChar: return 22;
				case SqlKind.SqlVariant: return 23;
				case SqlKind.Xml: return 25;
				case SqlKind.Date: return 31;
				// Kinds without a case are reported as 12, the SqlDbType number of NVarChar,
				// instead of their own SqlDbType number as the real procedure gives.
				default: return 12;
			}
		}

		/// <summary>sp_rename 'table', 'new' or sp_rename 'table.column', 'new', 'COLUMN'.</summary>
		void Rename(List<Arg> args)
		{
			string from = SqlType.ToText(args[0].Value ?? string.Empty, -1);
			string to = SqlType.ToText(args[1].Value ?? string.Empty, -1);
			string kind = args.Count > 2 ? SqlType.ToText(args[2].Value ?? string.Empty, -1) : string.Empty;
			if (kind.Equals("COLUMN", StringComparison.OrdinalIgnoreCase))
			{
				string[] parts = from.Split('.').Select(p => p.Trim('[', ']')).ToArray();
				string table = parts[parts.Length - 2];
				NonQuery("ALTER TABLE " + Translator.Quote(table) + " RENAME COLUMN " + Translator.Quote(parts[parts.Length - 1]) + " TO " + Translator.Quote(to));
			}
			else
			{
				// Unless the kind is COLUMN, the name must resolve through Table or error 15248
				// follows, so other kinds such as INDEX are not told apart here; SQL Server's
				// sp_rename handles them and also prints a caution about breaking scripts, which
				// this stub does not.
				string name = Functions.ObjectName(from);
				TableInfo info = Table(name);
				if (info == null)
					throw new SqlError(15248, 11, "Either the parameter @objname is ambiguous or the claimed @objtype () is wrong.");
				NonQuery("ALTER TABLE " + Translator.Quote(info.Name) + " RENAME TO " + Translator.Quote(to));
				Scalar("UPDATE \"__tsql_objects\" SET name = @a1 WHERE name = @a0", info.Name, to);
			}
			ClearSchemaCache();
			routines.Clear();
		}

		// ---- functions ------------------------------------------------------------------------------

		public Frame FunctionFrame(RoutineInfo routine, List<object> values, Frame caller)
		{
			Frame frame = new Frame { InProc = true, Procedure = routine.Name, Depth = caller.Depth + 1 };
			if (frame.Depth > 32)
				throw new SqlError(217, 16, "Maximum stored procedure, function, trigger, or view nesting level exceeded (limit 32).");
			List<Arg> args = values.Select(v => new Arg { Value = v }).ToList();
			BindParameters(routine.Name, routine.Function.Parameters, args, frame, caller, false);
			return frame;
		}

		/// <summary>A scalar function called from a query (tsql_udf).</summary>
		public object CallScalarFunction(string name, object[] values)
		{
			RoutineInfo routine = Routine(name);
			Frame frame = FunctionFrame(routine, values.ToList(), new Frame { Depth = currentDepth });
			IResultSink saved = sink;
			int savedDepth = currentDepth;
			currentDepth = frame.Depth;
			try
			{
				RunList(routine.Function.StatementList.Statements, frame, routine.Definition);
			}
			finally
			{
				sink = saved;
				currentDepth = savedDepth;
				EndFrame(frame);
			}
			return routine.ReturnType.Convert(frame.ReturnValue);
		}
		int currentDepth;

		/// <summary>A multi-statement table-valued function: runs it and gives the table holding its result.</summary>
		public string RunTableFunction(RoutineInfo routine, List<object> values, Frame caller)
		{
			Frame frame = FunctionFrame(routine, values, caller);
			TableValuedFunctionReturnType returns = (TableValuedFunctionReturnType)routine.Function.ReturnType;
			DeclareTableVariable(returns.DeclareTableVariableBody, frame);
			string table = frame.Variables[returns.DeclareTableVariableBody.VariableName.Value].Table;
			frame.TempTables.Remove(table);
			caller.TempTables.Add(table);
			try
			{
				RunList(routine.Function.StatementList.Statements, frame, routine.Definition);
			}
			finally
			{
				EndFrame(frame);
			}
			return table;
		}
	}
}
