/*
 * Wraps the Microsoft Application Blocks SqlHelper behind one long-lived SqlConnection and at most
 * one open SqlTransaction. Every Execute, Fill and Update call follows the same path: it starts
 * the performance counter, then writes a log entry that holds the parameter text. Next it makes
 * sure the connection is open and hands the command to SqlHelper, using the transaction when one
 * exists. Last, it closes the log entry and the counter in nested finally blocks. The connection,
 * the transaction, the query start time and the last log id are instance state, so one instance
 * serves one caller at a time. A rollback drops the connection and a changed connection string
 * closes it, and in both cases the next call opens it again.
 */
namespace Quaretix.InShop.DatabaseLayer
{
    using System;
    using Quaretix.InShop.Misc.Monitoring;
    using Quaretix.InShop.Misc.Logging;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;
    using Microsoft.ApplicationBlocks.Data;

    /// <summary>
    /// Wraps one SqlConnection and at most one SqlTransaction; every Execute* call reuses that
    /// connection, opening it on first use, and logs and times the call when a log object or
    /// counter provider is set.
    /// </summary>
    public class DBEngine : IDisposable
    {
        /// <summary>
        /// Marker values for "no value", used by callers in place of database NULL; ExecuteScalar
        /// with SqlParameters returns INT_NULL_VALUE when no connection could be made.
        /// </summary>
        public static DateTime DATETIME_NULL_VALUE = DateTime.MinValue;
        public const int INT_NULL_VALUE = Int32.MinValue;
        /// <summary>
        /// Unlike the other markers, the short marker is 0, so an unset smallint and a stored zero
        /// compare equal.
        /// </summary>
        public const short SMALLINT_NULL_VALUE = 0;
        /// <summary>
        /// Int32.MinValue marks an unset number, for ids and doubles alike, and an unset amount of money.
        /// </summary>
        public const int NUMBER_NULL_VALUE = Int32.MinValue;
        /// <summary>
        /// Int32.MinValue converts to the double -2147483648.0 exactly, so comparing an amount
        /// against this marker with == is reliable.
        /// </summary>
        public const double CURRENCY_NULL_VALUE = Int32.MinValue;

        /// <summary>
        /// Doubles single quotes so text can sit inside a '...' literal, e.g. O'Brien becomes
        /// O''Brien; a null argument throws.
        /// </summary>
        public static string ToSqlString(string sql)
        {
            // Only single quotes change; every other character passes through as it is.
            return sql.Replace("'", "''");
        }

        /// <summary>
        /// Null after the parameterless constructor; until it is set, EstablishInternalConnection
        /// creates no connection.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Created lazily on the first call. It is null again after DisposeConnection or after a
        /// rollback that had an open transaction.
        /// </summary>
        private SqlConnection sqlConnection;
        /// <summary>
        /// When null, every logging step is skipped, including the early connection open in
        /// LogStartAction.
        /// </summary>
        private LogObject logObject = null;
        private PerformanceCounterProvider performanceCounterProvider = null;
        /// <summary>
        /// While this is non-null, most Execute and Fill overloads send their command through it
        /// instead of through the bare connection.
        /// </summary>
        private SqlTransaction sqlTransaction = null;

        /// <summary>
        /// Leaves the connection string null, so ConnectionString must be set before the first
        /// database call.
        /// </summary>
        public DBEngine()
        {
        }

        public DBEngine(String connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// Either the log object or the counter provider may be null; each null one simply switches
        /// off its logging or timing.
        /// </summary>
        public DBEngine(String connectionString, LogObject logObject, PerformanceCounterProvider performanceCounterMonitorInstance)
        {
            this.connectionString = connectionString;
            this.logObject = logObject;
            this.performanceCounterProvider = performanceCounterMonitorInstance;
        }

        public PerformanceCounterProvider PerformanceCounterProvider
        {
            get { return performanceCounterProvider; }
            set { performanceCounterProvider = value; }
        }

        public String ConnectionString
        {
            get { return connectionString; }
            // A null current string counts as a change for any new value. Assigning the same text
            // again does nothing and keeps the open connection.
            set
            {
                // A change closes the open connection and points it at the new string; the next
                // call reopens it through EstablishInternalConnection.
                if (connectionString == null || connectionString.CompareTo(value) != 0)
                {
                    connectionString = value;
                    if (sqlConnection != null)
                    {
                        // SqlConnection only allows its ConnectionString to be changed while it is
                        // closed, so the close has to come first.
                        sqlConnection.Close();
                        sqlConnection.ConnectionString = connectionString;
                    }
                }
            }
        }

        public SqlConnection SqlConnection
        {
            // Can be null before the first call, after DisposeConnection or after a rollback, so
            // callers must check it before using it.
            get { return sqlConnection; }

        }

        /// <summary>
        /// The default priority 6 goes into every SQLActionLogRequest this instance writes,
        /// including those for opening the connection.
        /// </summary>
        private Int32 logMessagePriority = 6;

        public Int32 LogMessagePriority
        {
            get { return logMessagePriority; }
            set
            {
                // Clamps to 1..10, e.g. 0 becomes 1 and 15 becomes 10.
                if ((value >= 1) && (value <= 10))
                    logMessagePriority = value;
                else
                    if (value > 10)
                        logMessagePriority = 10;
                    else
                        logMessagePriority = 1;
            }
        }

        public LogObject LogObjectInstance
        {
            set { logObject = value; }
            get { return logObject; }
        }

        /// <summary>
        /// Shared by all calls on this instance, so the timing and the log action id hold for only
        /// one call at a time.
        /// </summary>
        private DateTime queryStartTimeStamp;
        /// <summary>
        /// Set by LogStartAction and read by LogFinishAction. EstablishInternalConnection keeps its
        /// own local id, so its nested log entry does not overwrite this one.
        /// </summary>
        private Guid lastMessageID;

        public Boolean IsTransactionActive
        {
            // True from a successful BeginTransaction until CommitTransaction or
            // RollbackTransaction clears the field.
            get { return sqlTransaction != null; }
        }

        #region Private methods

        /// <summary>
        /// Errors from the counter provider are swallowed, so a monitoring failure never stops the
        /// query it measures.
        /// </summary>
        private void StartPerformanceCounterQuery()
        {
            try
            {
                if (performanceCounterProvider != null)
                {
                    // The start time is set only when a provider exists, which matches the finish
                    // step, where it is read only when a provider exists.
                    queryStartTimeStamp = DateTime.Now;
                    // One increment per query feeds the queries-per-second rate.
                    performanceCounterProvider.IncrementCounter("DBEngineSQLQueriesPerSecond");
                }
            }
            catch { }
        }


        /// <summary>
        /// The matching finish step runs in the outer finally of each Execute method, so the
        /// duration is recorded even when the query throws.
        /// </summary>
        private void FinishPerformanceCounterQuery()
        {
            try
            {
                if (performanceCounterProvider != null)
                {
                    // Elapsed milliseconds feed the average counter; the base counter gets one
                    // step per query so the average divides by the query count.
                    performanceCounterProvider.IncrementCounter("DBEngineAverageSQLQueryDuration", Convert.ToInt64(DateTime.Now.Subtract(queryStartTimeStamp).TotalMilliseconds));
                    performanceCounterProvider.IncrementCounter("DBEngineAverageSQLQueryDurationBaseCounter");
                }
            }
            catch { }
        }
        /// <summary>
        /// Because this runs before the Execute method's own EstablishInternalConnection, that
        /// later call usually finds the connection already open and does nothing.
        /// </summary>
        private void LogStartAction(String message, String parameters, String sqlquery)
        {
            // Opens the connection first, because the log entry reads DataSource and Database from
            // it.
            if (sqlConnection == null)
                EstablishInternalConnection();

            // With an empty connection string no connection exists, so nothing is logged.
            if (sqlConnection == null)
                return;

            // The log entry names the server and database of the live connection together with the
            // command text and parameter string.
            if (logObject != null)

                lastMessageID = logObject.StartAction(new SQLActionLogRequest(LogFileIdentifier.DatabaseLayer, logMessagePriority, sqlquery, sqlConnection.DataSource, sqlConnection.Database, message, parameters));
        }

        /// <summary>
        /// Closes the entry whose id the most recent LogStartAction stored in lastMessageID.
        /// </summary>
        private void LogFinishAction()
        {
            if (logObject != null)
                logObject.FinishAction(lastMessageID);
        }

        /// <summary>
        /// Builds a loggable form of the connection string: the whole string is upper-cased and the
        /// password value is masked, e.g. "Server=a;Pwd=x;" gives "SERVER=A;PWD=*****;".
        /// </summary>
        private String RemovePasswordFromConnectionString(String connectionString)
        {
            // Upper-casing lets the search match any casing, such as Password or pwd. It also
            // means the logged string keeps no original casing.
            String tmp = connectionString.Trim().ToUpper();
            // A key such as "Persist Security Info" does not contain PASSWORD, so it is not taken
            // for the password.
            Int32 passwordIndex = tmp.IndexOf("PASSWORD");

            // PASSWORD is tried before PWD; the first match decides which value is masked.
            if (passwordIndex == -1)
                passwordIndex = tmp.IndexOf("PWD");

            // Example: "Data Source=x;Password=abc;User=u" becomes "DATA
            // SOURCE=X;PASSWORD=*****;USER=U", because the slice runs from after '=' to the next
            // ';'.
            if (passwordIndex > -1)
            {
                // IndexOf returns -1 when no '=' follows, giving 0, so the mask is then placed at
                // the start.
                Int32 startPosition = tmp.IndexOf("=", passwordIndex + 1) + 1;
                // The search starts one past the value's first character, so a value that starts
                // with ';' is still masked up to the next ';'.
                Int32 endPosition = tmp.IndexOf(";", startPosition + 1);

                // No ';' after the password means it runs to the end of the string.
                if (endPosition == -1)
                    endPosition = tmp.Length;

                // With no PASSWORD or PWD key at all, the method returns an empty string, so the
                // log then carries no connection text.
                return tmp.Substring(0, startPosition) + "*****" + tmp.Substring(endPosition);
            }
            else
                return "";
        }

        /// <summary>
        /// Handles three cases: with no connection object it creates and opens one, with a
        /// connection that is not open it reopens it, and with an open connection it does nothing.
        /// Every database call goes through here.
        /// </summary>
        private void EstablishInternalConnection()
        {
            // Stays Guid.Empty when there is no log object. FinishAction is called only when a log
            // object exists, so the empty id is never passed on.
            Guid actionGuid = Guid.Empty;

            if (sqlConnection == null)
            {
                if (logObject != null)
                    actionGuid = logObject.StartAction(new SQLActionLogRequest(LogFileIdentifier.DatabaseLayer, logMessagePriority, RemovePasswordFromConnectionString(connectionString), String.Empty, String.Empty, GetType().Name + ".EstablishInternalConnection", "sqlConnection = new SqlConnection(connectionString)"));

                try
                {
                    // An empty connection string leaves sqlConnection null without throwing;
                    // callers must allow for that.
                    if (!String.IsNullOrEmpty(connectionString))
                    {
                        // The field is assigned before Open. If Open throws, the closed object
                        // stays in place and the next call takes the reopen branch below.
                        sqlConnection = new SqlConnection(connectionString);
                        sqlConnection.Open();
                    }
                }
                catch (SqlException expect)
                {
                    // The connection string is attached to the exception before rethrow so
                    // handlers can see which database failed; it is not masked here.
                    expect.Data["ConnectionString"] = connectionString;
                    // The bare throw keeps the original stack trace. Exceptions other than
                    // SqlException pass through without the added connection string.
                    throw;
                }
                finally
                {
                    if (logObject != null)
                        logObject.FinishAction(actionGuid);
                }
            }
            else
            {
                // Connecting and Executing states also count as not open here, so they too are
                // closed and reopened.
                if (sqlConnection.State != ConnectionState.Open)
                {
                    if (logObject != null)
                        actionGuid = logObject.StartAction(new SQLActionLogRequest(LogFileIdentifier.DatabaseLayer, logMessagePriority, RemovePasswordFromConnectionString(connectionString), String.Empty, String.Empty, GetType().Name + ".EstablishInternalConnection", "(sqlConnection.State != ConnectionState.Open)"));
                    try
                    {
                        // A connection that is neither Open nor Closed, for example Broken, is
                        // closed before reopening, since Open throws unless the state is Closed.
                        if (sqlConnection.State != ConnectionState.Closed)
                            sqlConnection.Close();

                        // Reopening uses the connection's current ConnectionString, which the
                        // ConnectionString setter may have replaced.
                        sqlConnection.Open();
                    }
                    finally
                    {
                        if (logObject != null)
                            logObject.FinishAction(actionGuid);
                    }
                }
            }
        }

        /// <summary>
        /// Used only for logging. Any error while formatting is caught and gives an empty string,
        /// so a parameter that cannot be formatted never blocks the query.
        /// </summary>
        private String GetParametersString(params SqlParameter[] commandParameters)
        {
            StringBuilder sb = new StringBuilder();

            try
            {
                if (commandParameters != null)
                {
                    // Null entries in the array are skipped and leave no separator.
                    foreach (SqlParameter commandParameter in commandParameters)
                        if (commandParameter != null)
                        {
                            if (sb.Length > 0)
                                sb.Append(", ");

                            // Input values are logged in full with newlines flattened, so the log
                            // holds the parameter data; Output and ReturnValue log only their
                            // names, as they have no input value yet.
                            if (commandParameter.Direction == System.Data.ParameterDirection.Input)
                                sb.Append("(" + commandParameter.DbType + ")" + commandParameter.ParameterName + "=" + ((commandParameter.Value != null) ? commandParameter.Value.ToString().Replace(System.Environment.NewLine, " ") : String.Empty));
                            else
                                if (commandParameter.Direction == System.Data.ParameterDirection.InputOutput)
                                    sb.Append("(" + commandParameter.DbType + ")[InputOutput]" + commandParameter.ParameterName + "=" + ((commandParameter.Value != null) ? commandParameter.Value.ToString().Replace(System.Environment.NewLine, " ") : String.Empty));
                                else
                                    if (commandParameter.Direction == System.Data.ParameterDirection.Output)
                                        sb.Append("(" + commandParameter.DbType + ")[Output]" + commandParameter.ParameterName);
                                    else
                                        sb.Append("(" + commandParameter.DbType + ")[ReturnValue]" + commandParameter.ParameterName);
                        }
                    
                    // Example: an input parameter @Id of type Int32 with value 5, followed by an
                    // output @Total, gives "(Int32)@Id=5, (Int32)[Output]@Total".
                    return sb.ToString().Trim();
                }
            }
            catch
            {
                return String.Empty;
            }
            // A null parameter array logs as empty.
            return String.Empty;
        }


        /// <summary>
        /// Plain values get positional names parameter1, parameter2, and the count moves only for
        /// non-SqlParameter items; a null item or a SqlParameter with a null Value logs as empty.
        /// </summary>
        private String GetParametersString(params object[] parameterValues)
        {
            // Unlike the SqlParameter overload, this one has no try block, so a formatting error
            // here propagates to the calling Execute method.
            StringBuilder sb = new StringBuilder();
            Int32 parameterOrder = 1;

            // Example: the values "abc" and 5 give "(String)parameter1=abc, (Int32)parameter2=5".
            foreach (object parameterValue in parameterValues)
            {
                if (sb.Length > 0)
                    sb.Append(", ");

                if (parameterValue is SqlParameter)
                    sb.Append("(" + ((SqlParameter)parameterValue).DbType + ")" + ((SqlParameter)parameterValue).ParameterName + "=" + ((((SqlParameter)parameterValue).Value != null) ? ((SqlParameter)parameterValue).Value.ToString().Replace(System.Environment.NewLine, " ") : String.Empty));
                else
                {
                    // The type name is the short .NET name, such as String or Int32, not the SQL
                    // type.
                    sb.Append("(" + ((parameterValue != null) ? parameterValue.GetType().Name : "null") + ")parameter" + parameterOrder + "=" + ((parameterValue != null) ? parameterValue.ToString().Replace(System.Environment.NewLine, " ") : String.Empty));
                    ++parameterOrder;
                }
            }

            return sb.ToString().Trim();
        }

        /// <summary>
        /// DBNull values print as empty text, because DBNull.ToString returns an empty string.
        /// </summary>
        private String GetParametersString(DataRow dataRow)
        {
            StringBuilder sb = new StringBuilder();

            // The columns of the row's table decide what is logged, whether or not the procedure
            // has a matching parameter for each one.
            foreach (DataColumn dataColumn in dataRow.Table.Columns)
            {
                if (sb.Length > 0)
                    sb.Append(", ");

                // Logs every column of the row with its .NET type, e.g. (System.Int32)Id=5.
                sb.Append("(" + dataColumn.DataType.ToString() + ")" + dataColumn.ColumnName.ToString() + "=" + dataRow[dataColumn].ToString().Replace(System.Environment.NewLine, " "));
            }

            return sb.ToString().Trim();
        }

        #endregion


        /// <summary>
        /// Nulling the field makes the next database call create and open a brand-new connection.
        /// The transaction field is left as it is.
        /// </summary>
        public void DisposeConnection()
        {
            if (sqlConnection != null)
            {
                sqlConnection.Dispose();
                sqlConnection = null;
            }
            // Calling this twice is harmless, because the second call finds the field null.
            return;
        }

        /// <summary>
        /// Opens a separate throwaway connection, so the engine's own connection and transaction
        /// are untouched; any open error is returned as text, not thrown.
        /// </summary>
        public Boolean CheckConnectionString(String connectionString, out String errorMessage)
        {
            // The parameter shadows the connectionString field, so the engine's own string is
            // neither checked nor changed.
            Boolean result = true;
            errorMessage = String.Empty;

            // The constructor runs outside the try, so a malformed connection string throws from
            // here instead of coming back as errorMessage.
            SqlConnection sqlConnectionCheck = new SqlConnection(connectionString);
            try
            {
                sqlConnectionCheck.Open();
            }
            catch (Exception expect)
            {
                // Only the top-level message is returned. Inner exception details are dropped.
                errorMessage = expect.Message;
                result = false;
            }

            if (sqlConnectionCheck != null)
                sqlConnectionCheck.Dispose();

            return result;
        }


        #region Transactions
        public Boolean BeginTransaction()
        {
            // Unspecified leaves the choice of isolation level to the server's default.
            return this.BeginTransaction(IsolationLevel.Unspecified);
        }

        public Boolean BeginTransaction(IsolationLevel isolationLevel)
        {
            // LogStartAction may open the connection itself, before the transaction logic below
            // runs.
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".BeginTransaction", "Isolation level: " + isolationLevel.ToString(), string.Empty);
           
            try
            {
                // Starting a transaction while one is open rolls the open one back first; the
                // rollback also disposes the connection.
                if (sqlTransaction != null)
                    RollbackTransaction();

                // Opens again after the rollback above, which left sqlConnection null, or reopens a
                // closed connection.
                if (sqlConnection == null || sqlConnection.State != ConnectionState.Open)
                    EstablishInternalConnection();

                // If no connection could be made this throws, which the catch turns into false.
                sqlTransaction = sqlConnection.BeginTransaction(isolationLevel);
                // From here on, most Execute and Fill calls on this instance join the transaction
                // until it is committed or rolled back.
                return true;
            }
            catch
            {
                sqlTransaction = null;
                // Every failure, including one from opening the connection, is reported only as
                // false; the exception itself is lost.
                return false;
            }
            finally
            {
                if (logObject != null)
                    LogFinishAction();
            }
        }

        public Boolean CommitTransaction()
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".CommitTransaction", string.Empty, string.Empty);

            try
            {
                // Returns false, not an error, when no transaction is open.
                if (sqlTransaction != null)
                {
                    // If Commit throws, the field stays set and the exception escapes after
                    // logging finishes, so the caller can still call RollbackTransaction.
                    sqlTransaction.Commit();
                    sqlTransaction.Dispose();
                    sqlTransaction = null;

                    // The connection stays open after a commit, unlike after a rollback, so later
                    // calls reuse it.
                    return true;
                }
                else
                    return false;
            }
            finally
            {
                if (logObject != null)
                    LogFinishAction();
            }
        }

        public Boolean RollbackTransaction()
        {
            if (logObject != null)
                LogStartAction(this.GetType().Name + ".RollbackTransaction", string.Empty, string.Empty);

            try
            {
                if (sqlTransaction != null)
                {
                    try
                    {
                        // Any error from Rollback is ignored, so the transaction and the
                        // connection are still released below.
                        sqlTransaction.Rollback();
                    }
                    catch (Exception) { }
                    sqlTransaction.Dispose();
                    sqlTransaction = null;

                    // The connection is dropped after a rollback, so the next call opens a fresh
                    // one.
                    sqlConnection.Dispose();
                    sqlConnection = null;
                    // Returns true even when the rollback itself failed, as long as a transaction
                    // had been open.
                    return true;
                }
                else
                    return false;
            }
            finally
            {
                if (logObject != null)
                    LogFinishAction();
            }
        }
        #endregion

        #region ExecuteNonQuery

        /// <summary>
        /// Returns the affected row count that SqlHelper reports. The counter wraps the whole call,
        /// and the logging wraps only the database work.
        /// </summary>
        public Int32 ExecuteNonQuery(CommandType commandType, String commandText)
        {
            StartPerformanceCounterQuery();
            try
            {
                if (logObject != null)
                    LogStartAction(this.GetType().Name + ".ExecuteNonQuery", String.Empty, commandText);

                try
                {
                    EstablishInternalConnection();
                    // Inside a transaction commands must run on the transaction, or SqlClient
                    // rejects them.
                    return sqlTransaction == null
                    ? SqlHelper.ExecuteNonQuery(sqlConnection, commandType, commandText)
                    : SqlHelper.ExecuteNonQuery(sqlTransaction, commandType, commandText)
                    ;
                }
                finally
                {
                    if (logObject != null)
                        LogFinishAction();
                }
            }
            finally
            {
                FinishPerformanceCounterQuery();
            }
        }

        /// <summary>
        /// Parameters are formatted for the log only when a log object exists, so the formatting
        /// costs nothing otherwise.
        /// </summary>
        public Int32 ExecuteNonQuery(CommandType commandType, String commandText, params SqlParameter[] commandParameters)
        {
            StartPerformanceCounterQuery();
            try
            {
                if (logObject != null)
                    LogStartAction(this.GetType().Name + ".ExecuteNonQuery", GetParametersString(commandParameters), commandText);

                try
                {
                    EstablishInternalConnection();
                    return sqlTransaction == null
                    ? SqlHelper.ExecuteNonQuery(sqlConnection, commandType, commandText, commandParameters)
                    : SqlHelper.ExecuteNonQuery(sqlTransaction, commandType, commandText, commandParameters)
                    ;
                }
                finally
                {
                    if (logObject != null)
                        LogFinishAction();
                }
            }
            finally
            {
                FinishPerformanceCounterQuery();
            }
        }

        /// <summary>
        /// SqlHelper matches the values to the stored procedure's parameters by position, so their
        /// order must follow the procedure's parameter list.
        /// </summary>
        public Int32 ExecuteNonQuery(String spName, params Object[] parameterValues)
        {
            StartPerformanceCounterQuery();
            try
            {
                if (logObject != null)
                    LogStartAction(this.GetType().Name + ".ExecuteNonQuery", GetParametersString(parameterValues), spName);

                try
                {
                    EstablishInternalConnection();
                    return sqlTransaction == null
                    ? SqlHelper.ExecuteNonQuery(sqlConnection, spName, parameterValues)
                    : SqlHelper.ExecuteNonQuery(sqlTransaction, spName, parameterValues)
                    ;
                }
                finally
                {
                    if (logObject != null)
                        LogFinishAction();
                }
            }
            finally
            {
                FinishPerformanceCounterQuery();
            }
        }

        #endregion

        #region ExecuteDataset

        /// <summary>
        /// Returns the DataSet that SqlHelper fills, with one table per result set.
        /// </summary>
        public DataSet ExecuteDataset(CommandType commandType, String commandText)
        {
            StartPerformanceCounterQuery();
            try
            {
                if (logObject != null)
                    LogStartAction(this.GetType().Name + ".ExecuteDataset", string.Empty, commandText);

                try
                {
                    EstablishInternalConnection();
                    // Inside a transaction commands must run on the transaction, or SqlClient
                    // rejects them.
                    return sqlTransaction == null
                    ? SqlHelper.ExecuteDataset(sqlConnection, commandType, commandText)
                    : SqlHelper.ExecuteDataset(sqlTransaction, commandType, commandText)
                    ;
                }
                finally
                {
                    if (logObject != null)
                        LogFinishAction();
                }
            }
            finally
            {
                FinishPerformanceCounterQuery();
            }

        }

        /// <summary>
        /// Inside a transaction the call runs on the transaction, as in the other overloads.
        /// </summary>
        public DataSet ExecuteDataset(CommandType commandType, String commandText, params SqlParameter[] commandParameters)
        {
            StartPerformanceCounterQuery();
            try
            {
                if (logObject != null)
                    LogStartAction(this.GetType().Name + ".ExecuteDataset", GetParametersString(commandParameters), commandText);

                try
                {
                    EstablishInternalConnection();
                    return sqlTransaction == null
                    ? SqlHelper.ExecuteDataset(sqlConnection, commandType, commandText, commandParameters)
                    : SqlHelper.ExecuteDataset(sqlTransaction, commandType, commandText, commandParameters)
                    ;
                }
                finally
                {
                    if (logObject != null)
                        LogFinishAction();
                }
            }
            finally
            {
                FinishPerformanceCounterQuery();
            }
        }

        /// <summary>
        /// The values map to the procedure's parameters by position, as in the ExecuteNonQuery
        /// overload of the same shape.
        /// </summary>
        public DataSet ExecuteDataset(String spName, params Object[] parameterValues)
        {
            StartPerformanceCounterQuery();
            try
            {
                if (logObject != null)
                    LogStartAction(this.GetType().Name + ".ExecuteDataset", GetParametersString(parameterValues), spName);

                try
                {
                    EstablishInternalConnection();
                    return sqlTransaction == null
                    ? SqlHelper.ExecuteDataset(sqlConnection, spName, parameterValues)
                    : SqlHelper.ExecuteDataset(sqlTransaction, spName, parameterValues)
                    ;
                }
                finally
                {
                    if (logObject != null)
                        LogFinishAction();
                }
            }
            finally
            {
                FinishPerformanceCounterQuery();
            }
        }

        #endregion

        #region ExecuteReader

        /// <summary>
        /// Runs on the connection only, never on an open transaction, since SqlHelper takes no
        /// transaction with a CommandBehavior.
        /// </summary>
        public SqlDataReader ExecuteReader(CommandType commandType, String commandText)
        {
            return ExecuteReader(commandType, commandText, CommandBehavior.Default);
        }

        /// <summary>
        /// A Behavior of CloseConnection closes the shared connection when the reader is closed.
        /// EstablishInternalConnection then reopens it on the next call.
        /// </summary>
        public SqlDataReader ExecuteReader(CommandType commandType, String commandText, CommandBehavior Behavior)
        {
            StartPerformanceCounterQuery();
            try
            {
                if (logObject != null)
                    LogStartAction(this.GetType().Name + ".ExecuteReader", string.Empty, commandText);
                
                try
                {
                    EstablishInternalConnection();
                    // The reader keeps using the shared connection; no other command may run on it
                    // until the reader is closed.
                    return SqlHelper.ExecuteReader(sqlConnection, commandType, Behavior, commandText);
                }
                finally
                {
                    if (logObject != null)
                        LogFinishAction();
                }
            }
            finally
            {
                FinishPerformanceCounterQuery();
            }
        }

        /// <summary>
        /// Unlike the overload that takes a CommandBehavior, this one does run on the open
        /// transaction when there is one.
        /// </summary>
        public SqlDataReader ExecuteReader(CommandType commandType, String commandText, params SqlParameter[] commandParameters)
        {
            StartPerformanceCounterQuery();
            try
            {
                if (logObject != null)
                    LogStartAction(this.GetType().Name + ".ExecuteReader", GetParametersString(commandParameters), commandText);

                try
                {
                    EstablishInternalConnection();
                    return sqlTransaction == null ?
                    SqlHelper.ExecuteReader(sqlConnection, commandType, commandText, commandParameters) :
                    SqlHelper.ExecuteReader(sqlTransaction, commandType, commandText, commandParameters)
                    ;
                }
                finally
                {
                    if (logObject != null)
                        LogFinishAction();
                }
            }
            finally
            {
                FinishPerformanceCounterQuery();
            }
        }

        /// <summary>
        /// The reader stays tied to the shared connection or transaction, so it has to be closed
        /// before the next command on this instance.
        /// </summary>
        public SqlDataReader ExecuteReader(String spName, params Object[] parameterValues)
        {
            StartPerformanceCounterQuery();
            try
            {
                if (logObject != null)
                    LogStartAction(this.GetType().Name + ".ExecuteReader", GetParametersString(parameterValues), spName);

                try
                {
                    EstablishInternalConnection();
                    return sqlTransaction == null ?
                    SqlHelper.ExecuteReader(sqlConnection, spName, parameterValues) :
                    SqlHelper.ExecuteReader(sqlTransaction, spName, parameterValues)
                    ;
                }
                finally
                {
                    if (logObject != null)
                        LogFinishAction();
                }
            }
            finally
            {
                FinishPerformanceCounterQuery();
            }
        }

        #endregion

        #region ExecuteScalar

        /// <summary>
        /// With no connection string, this overload does not return the INT_NULL_VALUE marker the
        /// way the SqlParameter overload does.
        /// </summary>
        public Object ExecuteScalar(CommandType commandType, String commandText)
        {
            StartPerformanceCounterQuery();
            try
            {
                if (logObject != null)
                    LogStartAction(this.GetType().Name + ".ExecuteScalar", string.Empty, commandText);

                try
                {
                    EstablishInternalConnection();
                    return sqlTransaction == null ?
                    SqlHelper.ExecuteScalar(sqlConnection, commandType, commandText) :
                    SqlHelper.ExecuteScalar(sqlTransaction, commandType, commandText)
                    ;
                }
                finally
                {
                    if (logObject != null)
                        LogFinishAction();
                }
            }
            finally
            {
                FinishPerformanceCounterQuery();
            }
        }

        /// <summary>
        /// Callers that compare the result against INT_NULL_VALUE can tell a missing connection
        /// apart from a database NULL, which comes back as DBNull.
        /// </summary>
        public Object ExecuteScalar(CommandType commandType, String commandText, params SqlParameter[] commandParameters)
        {
            StartPerformanceCounterQuery();
            try
            {
                if (logObject != null)
                    LogStartAction(this.GetType().Name + ".ExecuteScalar", GetParametersString(commandParameters), commandText);

                try
                {
                    EstablishInternalConnection();
                    // Only this overload checks for a missing connection and returns
                    // INT_NULL_VALUE instead of throwing.
                    return sqlTransaction == null
                    ? sqlConnection == null 
                        ? INT_NULL_VALUE 
                        : SqlHelper.ExecuteScalar(sqlConnection, commandType, commandText, commandParameters) 
                    : SqlHelper.ExecuteScalar(sqlTransaction, commandType, commandText, commandParameters)
                    ;
                }
                finally
                {
                    if (logObject != null)
                        LogFinishAction();
                }
            }
            finally
            {
                FinishPerformanceCounterQuery();
            }
        }

        /// <summary>
        /// The values map to the procedure's parameters by position.
        /// </summary>
        public Object ExecuteScalar(String spName, params Object[] parameterValues)
        {
            StartPerformanceCounterQuery();
            try
            {
                if (logObject != null)
                    LogStartAction(this.GetType().Name + ".ExecuteScalar", GetParametersString(parameterValues), spName);

                try
                {
                    EstablishInternalConnection();
                    return sqlTransaction == null
                    ? SqlHelper.ExecuteScalar(sqlConnection, spName, parameterValues)
                    : SqlHelper.ExecuteScalar(sqlTransaction, spName, parameterValues)
                    ;
                }
                finally
                {
                    if (logObject != null)
                        LogFinishAction();
                }
            }
            finally
            {
                FinishPerformanceCounterQuery();
            }
        }

        #endregion

        #region FillDataset

        /// <summary>
        /// The tableNames entries name the tables the result sets go into, taken in order, inside
        /// the caller's DataSet.
        /// </summary>
        public void FillDataset(CommandType commandType, String commandText, DataSet dataSet, String[] tableNames)
        {
            StartPerformanceCounterQuery();
            try
            {
                if (logObject != null)
                    LogStartAction(this.GetType().Name + ".FillDataset", string.Empty, commandText);

                try
                {
                    EstablishInternalConnection();
                    // Inside a transaction the fill runs on the transaction.
                    if (sqlTransaction == null)
                        SqlHelper.FillDataset(sqlConnection, commandType, commandText, dataSet, tableNames);
                    else
                        SqlHelper.FillDataset(sqlTransaction, commandType, commandText, dataSet, tableNames);
                }
                finally
                {
                    if (logObject != null)
                        LogFinishAction();
                }
            }
            finally
            {
                FinishPerformanceCounterQuery();
            }
        }

        /// <summary>
        /// The caller's DataSet receives the rows directly; nothing is returned.
        /// </summary>
        public void FillDataset(CommandType commandType, String commandText, DataSet dataSet, String[] tableNames, params SqlParameter[] commandParameters)
        {
            StartPerformanceCounterQuery();
            try
            {
                if (logObject != null)
                    LogStartAction(this.GetType().Name + ".FillDataset", GetParametersString(commandParameters), commandText);

                try
                {
                    EstablishInternalConnection();
                    if (sqlTransaction == null)
                        SqlHelper.FillDataset(sqlConnection, commandType, commandText, dataSet, tableNames, commandParameters);
                    else
                        SqlHelper.FillDataset(sqlTransaction, commandType, commandText, dataSet, tableNames, commandParameters);
                }
                finally
                {
                    if (logObject != null)
                        LogFinishAction();
                }
            }
            finally
            {
                FinishPerformanceCounterQuery();
            }
        }

        #endregion

        #region UpdateDataset

        /// <summary>
        /// Runs on the connections of the given commands, not on this engine's connection, so it is
        /// not opened here.
        /// </summary>
        public void UpdateDataset(SqlCommand insertCommand, SqlCommand deleteCommand, SqlCommand updateCommand, DataSet dataSet, String tableName)
        {
            // The caller must prepare the connections and any transaction of the three commands.
            // This engine's transaction does not apply to them.
            StartPerformanceCounterQuery();
            try
            {
                if (logObject != null)
                    LogStartAction(this.GetType().Name + ".UpdateDataset", tableName, insertCommand + " / " + updateCommand + " / " + deleteCommand);

                try
                {
                    SqlHelper.UpdateDataset(insertCommand, deleteCommand, updateCommand, dataSet, tableName);
                }
                finally
                {
                    if (logObject != null)
                        LogFinishAction();
                }
            }
            finally
            {
                FinishPerformanceCounterQuery();
            }
        }

        #endregion

        #region Typed parameters

        /// <summary>
        /// The connection argument is not used; the call always runs on the engine's own connection
        /// and outside any transaction.
        /// </summary>
        public Int32 ExecuteNonQueryTypedParams(SqlConnection connection, String spName, DataRow dataRow)
        {
            // SqlHelper takes the parameter values from the columns of dataRow. The whole row is
            // logged through the DataRow formatter.
            StartPerformanceCounterQuery();
            try
            {
                if (logObject != null)
                    LogStartAction(this.GetType().Name + ".ExecuteNonQueryTypedParams", GetParametersString(dataRow), spName);

                try
                {
                    EstablishInternalConnection();
                    return SqlHelper.ExecuteNonQueryTypedParams(sqlConnection, spName, dataRow);
                }
                finally
                {
                    if (logObject != null)
                        LogFinishAction();
                }
            }
            finally
            {
                FinishPerformanceCounterQuery();
            }
        }

        /// <summary>
        /// Like the other typed-parameter methods, this one ignores the connection argument and any
        /// open transaction on this instance.
        /// </summary>
        public DataSet ExecuteDatasetTypedParams(SqlConnection connection, String spName, DataRow dataRow)
        {
            StartPerformanceCounterQuery();
            try
            {
                if (logObject != null)
                    LogStartAction(this.GetType().Name + ".ExecuteDatasetTypedParams", GetParametersString(dataRow), spName);
                try
                {
                    EstablishInternalConnection();
                    return SqlHelper.ExecuteDatasetTypedParams(sqlConnection, spName, dataRow);
                }
                finally
                {
                    if (logObject != null)
                        LogFinishAction();
                }
            }
            finally
            {
                FinishPerformanceCounterQuery();
            }
        }

        /// <summary>
        /// The returned reader holds the engine's shared connection until it is closed.
        /// </summary>
        public SqlDataReader ExecuteReaderTypedParams(SqlConnection connection, String spName, DataRow dataRow)
        {
            StartPerformanceCounterQuery();
            try
            {
                if (logObject != null)
                    LogStartAction(this.GetType().Name + ".ExecuteReaderTypedParams", GetParametersString(dataRow), spName);

                try
                {
                    EstablishInternalConnection();
                    return SqlHelper.ExecuteReaderTypedParams(sqlConnection, spName, dataRow);
                }
                finally
                {
                    if (logObject != null)
                        LogFinishAction();
                }
            }
            finally
            {
                FinishPerformanceCounterQuery();
            }
        }

        /// <summary>
        /// Runs outside any open transaction, even while IsTransactionActive is true.
        /// </summary>
        public Object ExecuteScalarTypedParams(SqlConnection connection, String spName, DataRow dataRow)
        {
            StartPerformanceCounterQuery();
            try
            {
                if (logObject != null)
                    LogStartAction(this.GetType().Name + ".ExecuteScalarTypedParams", GetParametersString(dataRow), spName);

                try
                {
                    EstablishInternalConnection();
                    return SqlHelper.ExecuteScalarTypedParams(sqlConnection, spName, dataRow);
                }
                finally
                {
                    if (logObject != null)
                        LogFinishAction();
                }
            }
            finally
            {
                FinishPerformanceCounterQuery();
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposing closes the connection but leaves an open transaction object unreleased; roll
        /// back or commit before disposing.
        /// </summary>
        public void Dispose()
        {
            // The instance can still be used after Dispose, because the next database call opens a
            // new connection.
            DisposeConnection();
        }

        #endregion
    }
}
