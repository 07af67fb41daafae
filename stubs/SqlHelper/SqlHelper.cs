// Stand-in for Microsoft.ApplicationBlocks.Data.SqlHelper (Data Access Application Block), outside
// code that no package registry serves. Only the overloads called by Quaretix.InShop.DatabaseLayer
// (DBEngine) and Quaretix.InShop.Misc.Logging (LogObject); every call does its work over ADO.NET
// (System.Data.SqlClient).
using System;
using System.Data;
using System.Data.SqlClient;

namespace Microsoft.ApplicationBlocks.Data
{
	/// <summary>
	/// Static helpers running commands and stored procedures on SQL Server.
	/// A stored procedure given with plain values gets its parameters from the server
	/// (SqlCommandBuilder.DeriveParameters) and the values assigned by position.
	/// A connection handed in open stays open; one handed in closed is opened for the call and closed after it
	/// (except for a reader, which needs it open).
	/// </summary>
	public sealed class SqlHelper
	{
		private SqlHelper() { }

		#region private helpers

		/// <summary>
		/// Creates a command on the connection (and transaction), opening the connection if needed.
		/// </summary>
		private static SqlCommand PrepareCommand(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters, out bool mustCloseConnection)
		{
			if (connection == null) throw new ArgumentNullException("connection");
			if (commandText == null || commandText.Length == 0) throw new ArgumentNullException("commandText");

			mustCloseConnection = false;
			if (connection.State != ConnectionState.Open)
			{
				connection.Open();
				mustCloseConnection = true;
			}

			SqlCommand command = new SqlCommand(commandText, connection);
			command.CommandType = commandType;
			if (transaction != null) command.Transaction = transaction;
			if (commandParameters != null)
			{
				foreach (SqlParameter p in commandParameters)
				{
					if (p == null) continue;
					// a null input value is sent as database NULL
					if ((p.Direction == ParameterDirection.Input || p.Direction == ParameterDirection.InputOutput) && p.Value == null)
						p.Value = DBNull.Value;
					command.Parameters.Add(p);
				}
			}
			return command;
		}

		/// <summary>
		/// Parameters of a stored procedure as the server declares them, without the return value.
		/// </summary>
		private static SqlParameter[] DeriveParameters(SqlConnection connection, SqlTransaction transaction, string spName)
		{
			if (spName == null || spName.Length == 0) throw new ArgumentNullException("spName");

			bool mustClose;
			using (SqlCommand command = PrepareCommand(connection, transaction, CommandType.StoredProcedure, spName, null, out mustClose))
			{
				try
				{
					SqlCommandBuilder.DeriveParameters(command);
				}
				finally
				{
					if (mustClose) connection.Close();
				}

				if (command.Parameters.Count > 0 && command.Parameters[0].Direction == ParameterDirection.ReturnValue)
					command.Parameters.RemoveAt(0);

				SqlParameter[] parameters = new SqlParameter[command.Parameters.Count];
				command.Parameters.CopyTo(parameters, 0);
				command.Parameters.Clear();
				return parameters;
			}
		}

		/// <summary>
		/// Procedure parameters with the values assigned by position (a SqlParameter given as value gives its Value).
		/// </summary>
		private static SqlParameter[] GetSpParameters(SqlConnection connection, SqlTransaction transaction, string spName, object[] parameterValues)
		{
			if (parameterValues == null || parameterValues.Length == 0)
				return null;

			// The parameter list is asked of the server on every call, on the caller's connection
			// and inside its transaction when one is given; the published SqlHelper keeps derived
			// sets in SqlHelperParameterCache after the first call, so here each stored procedure
			// call with plain values or a DataRow costs one more round trip.
			SqlParameter[] parameters = DeriveParameters(connection, transaction, spName);
			if (parameters.Length != parameterValues.Length)
				throw new ArgumentException("Parameter count does not match Parameter Value count.");

			for (int i = 0; i < parameters.Length; i++)
			{
				object value = parameterValues[i] is IDataParameter ? ((IDataParameter)parameterValues[i]).Value : parameterValues[i];
				parameters[i].Value = value ?? DBNull.Value;
			}
			return parameters;
		}

		/// <summary>
		/// Procedure parameters with the values taken from the row's columns of the same names (without '@').
		/// </summary>
		private static SqlParameter[] GetSpParameters(SqlConnection connection, string spName, DataRow dataRow)
		{
			if (dataRow == null || dataRow.ItemArray.Length == 0)
				return null;

			SqlParameter[] parameters = DeriveParameters(connection, null, spName);
			foreach (SqlParameter parameter in parameters)
			{
				string columnName = parameter.ParameterName.TrimStart('@');
				if (dataRow.Table.Columns.Contains(columnName))
					parameter.Value = dataRow[columnName];
			}
			return parameters;
		}

		private static int ExecuteNonQuery(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			bool mustClose;
			using (SqlCommand command = PrepareCommand(connection, transaction, commandType, commandText, commandParameters, out mustClose))
			{
				try
				{
					return command.ExecuteNonQuery();
				}
				finally
				{
					command.Parameters.Clear();
					if (mustClose) connection.Close();
				}
			}
		}

		private static object ExecuteScalar(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			bool mustClose;
			using (SqlCommand command = PrepareCommand(connection, transaction, commandType, commandText, commandParameters, out mustClose))
			{
				try
				{
					return command.ExecuteScalar();
				}
				finally
				{
					command.Parameters.Clear();
					if (mustClose) connection.Close();
				}
			}
		}

		private static SqlDataReader ExecuteReader(SqlConnection connection, SqlTransaction transaction, CommandType commandType, CommandBehavior behavior, string commandText, SqlParameter[] commandParameters)
		{
			bool mustClose;
			SqlCommand command = PrepareCommand(connection, transaction, commandType, commandText, commandParameters, out mustClose);
			// A closed connection handed in is opened by PrepareCommand and then closed together
			// with the reader; the published class asks for CommandBehavior.CloseConnection only
			// on connections it built from a connection string, so there a caller's connection
			// stays open after the reader ends.
			try
			{
				// a connection opened here is closed together with the reader
				SqlDataReader reader = command.ExecuteReader(mustClose ? behavior | CommandBehavior.CloseConnection : behavior);
				// input-only parameters are detached, so the caller may pass them to another command
				bool canClear = true;
				foreach (SqlParameter parameter in command.Parameters)
					if (parameter.Direction != ParameterDirection.Input) canClear = false;
				if (canClear) command.Parameters.Clear();
				return reader;
			}
			catch
			{
				if (mustClose) connection.Close();
				throw;
			}
		}

		private static void FillDataset(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames, SqlParameter[] commandParameters)
		{
			if (dataSet == null) throw new ArgumentNullException("dataSet");

			bool mustClose;
			using (SqlCommand command = PrepareCommand(connection, transaction, commandType, commandText, commandParameters, out mustClose))
			using (SqlDataAdapter adapter = new SqlDataAdapter(command))
			{
				try
				{
					// result sets go to the given tables: Table -> tableNames[0], Table1 -> tableNames[1]...
					if (tableNames != null)
					{
						for (int i = 0; i < tableNames.Length; i++)
						{
							if (tableNames[i] == null || tableNames[i].Length == 0)
								throw new ArgumentException("The tableNames parameter must contain a list of tables, a value was provided as null or empty string.", "tableNames");
							// Mappings follow the names the adapter gives its result sets, Table,
							// Table1, Table2 and so on; the published class appends each index to
							// the previous name, so from the third table name on its mappings
							// differ from these.
							adapter.TableMappings.Add(i == 0 ? "Table" : "Table" + i, tableNames[i]);
						}
					}
					adapter.Fill(dataSet);
				}
				finally
				{
					command.Parameters.Clear();
					if (mustClose) connection.Close();
				}
			}
		}

		private static DataSet ExecuteDataset(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			DataSet dataSet = new DataSet();
			FillDataset(connection, transaction, commandType, commandText, dataSet, null, commandParameters);
			return dataSet;
		}

		#endregion

		#region ExecuteNonQuery

		public static int ExecuteNonQuery(string connectionString, string spName, params object[] parameterValues)
		{
			if (connectionString == null || connectionString.Length == 0) throw new ArgumentNullException("connectionString");
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				connection.Open();
				return ExecuteNonQuery(connection, spName, parameterValues);
			}
		}

		public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText)
		{
			return ExecuteNonQuery(connection, null, commandType, commandText, null);
		}

		public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return ExecuteNonQuery(connection, null, commandType, commandText, commandParameters);
		}

		public static int ExecuteNonQuery(SqlConnection connection, string spName, params object[] parameterValues)
		{
			return ExecuteNonQuery(connection, null, CommandType.StoredProcedure, spName, GetSpParameters(connection, null, spName, parameterValues));
		}

		public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText)
		{
			return ExecuteNonQuery(TransactionConnection(transaction), transaction, commandType, commandText, null);
		}

		public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return ExecuteNonQuery(TransactionConnection(transaction), transaction, commandType, commandText, commandParameters);
		}

		public static int ExecuteNonQuery(SqlTransaction transaction, string spName, params object[] parameterValues)
		{
			SqlConnection connection = TransactionConnection(transaction);
			return ExecuteNonQuery(connection, transaction, CommandType.StoredProcedure, spName, GetSpParameters(connection, transaction, spName, parameterValues));
		}

		public static int ExecuteNonQueryTypedParams(SqlConnection connection, string spName, DataRow dataRow)
		{
			return ExecuteNonQuery(connection, null, CommandType.StoredProcedure, spName, GetSpParameters(connection, spName, dataRow));
		}

		#endregion

		#region ExecuteDataset

		public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText)
		{
			return ExecuteDataset(connection, null, commandType, commandText, null);
		}

		public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return ExecuteDataset(connection, null, commandType, commandText, commandParameters);
		}

		public static DataSet ExecuteDataset(SqlConnection connection, string spName, params object[] parameterValues)
		{
			return ExecuteDataset(connection, null, CommandType.StoredProcedure, spName, GetSpParameters(connection, null, spName, parameterValues));
		}

		public static DataSet ExecuteDataset(SqlTransaction transaction, CommandType commandType, string commandText)
		{
			return ExecuteDataset(TransactionConnection(transaction), transaction, commandType, commandText, null);
		}

		public static DataSet ExecuteDataset(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return ExecuteDataset(TransactionConnection(transaction), transaction, commandType, commandText, commandParameters);
		}

		public static DataSet ExecuteDataset(SqlTransaction transaction, string spName, params object[] parameterValues)
		{
			SqlConnection connection = TransactionConnection(transaction);
			return ExecuteDataset(connection, transaction, CommandType.StoredProcedure, spName, GetSpParameters(connection, transaction, spName, parameterValues));
		}

		public static DataSet ExecuteDatasetTypedParams(SqlConnection connection, string spName, DataRow dataRow)
		{
			return ExecuteDataset(connection, null, CommandType.StoredProcedure, spName, GetSpParameters(connection, spName, dataRow));
		}

		#endregion

		#region ExecuteReader

		public static SqlDataReader ExecuteReader(SqlConnection connection, CommandType commandType, CommandBehavior behavior, string commandText)
		{
			return ExecuteReader(connection, null, commandType, behavior, commandText, null);
		}

		public static SqlDataReader ExecuteReader(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return ExecuteReader(connection, null, commandType, CommandBehavior.Default, commandText, commandParameters);
		}

		public static SqlDataReader ExecuteReader(SqlConnection connection, string spName, params object[] parameterValues)
		{
			return ExecuteReader(connection, null, CommandType.StoredProcedure, CommandBehavior.Default, spName, GetSpParameters(connection, null, spName, parameterValues));
		}

		public static SqlDataReader ExecuteReader(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return ExecuteReader(TransactionConnection(transaction), transaction, commandType, CommandBehavior.Default, commandText, commandParameters);
		}

		public static SqlDataReader ExecuteReader(SqlTransaction transaction, string spName, params object[] parameterValues)
		{
			SqlConnection connection = TransactionConnection(transaction);
			return ExecuteReader(connection, transaction, CommandType.StoredProcedure, CommandBehavior.Default, spName, GetSpParameters(connection, transaction, spName, parameterValues));
		}

		public static SqlDataReader ExecuteReaderTypedParams(SqlConnection connection, string spName, DataRow dataRow)
		{
			return ExecuteReader(connection, null, CommandType.StoredProcedure, CommandBehavior.Default, spName, GetSpParameters(connection, spName, dataRow));
		}

		#endregion

		#region ExecuteScalar

		public static object ExecuteScalar(SqlConnection connection, CommandType commandType, string commandText)
		{
			return ExecuteScalar(connection, null, commandType, commandText, null);
		}

		public static object ExecuteScalar(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return ExecuteScalar(connection, null, commandType, commandText, commandParameters);
		}

		public static object ExecuteScalar(SqlConnection connection, string spName, params object[] parameterValues)
		{
			return ExecuteScalar(connection, null, CommandType.StoredProcedure, spName, GetSpParameters(connection, null, spName, parameterValues));
		}

		public static object ExecuteScalar(SqlTransaction transaction, CommandType commandType, string commandText)
		{
			return ExecuteScalar(TransactionConnection(transaction), transaction, commandType, commandText, null);
		}

		public static object ExecuteScalar(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return ExecuteScalar(TransactionConnection(transaction), transaction, commandType, commandText, commandParameters);
		}

		public static object ExecuteScalar(SqlTransaction transaction, string spName, params object[] parameterValues)
		{
			SqlConnection connection = TransactionConnection(transaction);
			return ExecuteScalar(connection, transaction, CommandType.StoredProcedure, spName, GetSpParameters(connection, transaction, spName, parameterValues));
		}

		public static object ExecuteScalarTypedParams(SqlConnection connection, string spName, DataRow dataRow)
		{
			return ExecuteScalar(connection, null, CommandType.StoredProcedure, spName, GetSpParameters(connection, spName, dataRow));
		}

		#endregion

		#region FillDataset / UpdateDataset

		public static void FillDataset(SqlConnection connection, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames)
		{
			FillDataset(connection, null, commandType, commandText, dataSet, tableNames, null);
		}

		public static void FillDataset(SqlConnection connection, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames, params SqlParameter[] commandParameters)
		{
			FillDataset(connection, null, commandType, commandText, dataSet, tableNames, commandParameters);
		}

		public static void FillDataset(SqlTransaction transaction, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames)
		{
			FillDataset(TransactionConnection(transaction), transaction, commandType, commandText, dataSet, tableNames, null);
		}

		public static void FillDataset(SqlTransaction transaction, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames, params SqlParameter[] commandParameters)
		{
			FillDataset(TransactionConnection(transaction), transaction, commandType, commandText, dataSet, tableNames, commandParameters);
		}

		/// <summary>
		/// Writes the changed rows of the table back through the given commands.
		/// </summary>
		public static void UpdateDataset(SqlCommand insertCommand, SqlCommand deleteCommand, SqlCommand updateCommand, DataSet dataSet, string tableName)
		{
			if (insertCommand == null) throw new ArgumentNullException("insertCommand");
			if (deleteCommand == null) throw new ArgumentNullException("deleteCommand");
			if (updateCommand == null) throw new ArgumentNullException("updateCommand");
			if (tableName == null || tableName.Length == 0) throw new ArgumentNullException("tableName");

			using (SqlDataAdapter adapter = new SqlDataAdapter())
			{
				adapter.InsertCommand = insertCommand;
				adapter.UpdateCommand = updateCommand;
				adapter.DeleteCommand = deleteCommand;
				adapter.Update(dataSet, tableName);
				dataSet.AcceptChanges();
			}
		}

		#endregion

		private static SqlConnection TransactionConnection(SqlTransaction transaction)
		{
			if (transaction == null) throw new ArgumentNullException("transaction");
			if (transaction.Connection == null) throw new ArgumentException("The transaction was rollbacked or commited, please provide an open transaction.", "transaction");
			return transaction.Connection;
		}
	}
}
