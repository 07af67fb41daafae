using System;

namespace Quaretix.InShop.Misc.Logging
{
	/// <summary>
	///The SQLActionLogRequest class represents SQLAction request to save message to the log file.
	/// </summary>
	public class SQLActionLogRequest : IActionLogRequest
	{
		/// <summary>
		///Initializes a new instance of the SQLActionLogRequest class using the specified log file identifier, priority, SQL Query and SQL server parameters.
		///The timestamp is set to current system date and time and the request type to Information.
		///Used when the action is starting.
		/// </summary>
		public SQLActionLogRequest(LogFileIdentifier logFileIdetifier, int priority, string sqlQuery, string sqlServerName, string sqlDatabaseName, string message, string description)
		{
			logFileID = logFileIdetifier;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			// The description argument is stored in 'parameters'. The Description property and the
			// parameters column of the log line both read this field.
			this.parameters = description;
			this.sqlQuery = sqlQuery;
			this.sqlDatabaseName = sqlDatabaseName;
			this.sqlServerName = sqlServerName;
			// This is the only constructor, so the timestamp is always set to creation time and
			// the type to Information unless changed afterwards.
			this.timeStamp = System.DateTime.Now;
			this.requestType = LogRequestType.Information;
			shopID = 0;
			userID = 0;
		}
		//Priority, message, description, timestamp and requesttype


		/// <summary>
		///Gets or sets the log file identifier ("Main", "SQL", "Integration" or any other custom log file).
		/// </summary>
		public LogFileIdentifier LogFileID
		{
			get
			{
				return logFileID;
			}
			set
			{
				logFileID = value;
			}
		}

		/// <summary>
		///Gets or sets the priority (importance) of the request.
		///The priority must be between 1 and 10, otherwise will be set to boundary.
		/// </summary>
		public int Priority
		{
			get
			{
				return priority;
			}
			set
			{
				if (value < 1)
					priority = 1;
				else if (value > 10)
					priority = 10;
				else
					priority = value;
			}
		}

		/// <summary>
		///The description of the specified action.
		/// </summary>
		public string Description
		{
			get
			{
				return parameters;
			}
			set
			{
				parameters = value;
			}
		}

		/// <summary>
		///The timestamp of the request.
		/// </summary>
		public DateTime TimeStamp
		{
			get
			{
				return timeStamp;
			}
			set
			{
				timeStamp = value;
			}
		}

		/// <summary>
		///The duration of the action run.
		/// </summary>
		public double Duration
		{
			get
			{
				return duration;
			}
			set
			{
				duration = value;
			}
		}

		/// <summary>
		///The request type (Information/Error/Warning/Critical).
		/// </summary>
		public LogRequestType RequestType
		{
			get
			{
				return requestType;
			}
			set
			{
				requestType = value;
			}
		}

		/// <summary>
		///The type of the action (Action start or action failure).
		///If action is started with Action start type, when action end, then action typy should be used Action failure.
		/// </summary>
		public ActionType ActionType
		{
			get
			{
				return actionType;
			}
			set
			{
				actionType = value;
			}
		}

		/// <summary>
		///The identification of the action. Each action has an unique identification.
		/// </summary>
		public Guid ActionID
		{
			get
			{
				return actionID;
			}
			set
			{
				actionID = value;
			}
		}

		/// <summary>
		///The SQL Server query.
		/// </summary>
		public string SQLQuery
		{
			get
			{
				return sqlQuery;
			}
			set
			{
				sqlQuery = value;
			}
		}

		/// <summary>
		///The SQL Server name.
		/// </summary>
		public string SqlServerName
		{
			get
			{
				return sqlServerName;
			}
			set
			{
				sqlServerName = value;
			}
		}


		/// <summary>
		///The identification of the user which requested the action.
		/// </summary>
		public int UserID
		{
			get
			{
				return userID;
			}
			set
			{
				userID = value;
			}
		}

		/// <summary>
		///The identification of the shop where the request was realized.
		/// </summary>
		public int ShopID
		{
			get
			{
				return shopID;
			}
			set
			{
				shopID = value;
			}
		}
		
		/// <summary>
		///Gets or sets the Message field of the Log file entry.
		/// </summary>
		public string Message
		{
			get
			{
				return message;
			}
			set
			{
				message = value;
			}
		}

		/// <summary>
		///The SQL Server database name.
		/// </summary>
		public string SqlDatabaseName
		{
			get
			{
				return sqlDatabaseName;
			}
			set
			{
				sqlDatabaseName = value;
			}
		}

		/// <summary>
		///Gets or sets the Result of the action.
		///The result is serialized using its ToString method; a null result is written as "(void)".
		/// </summary>
		public object Result
		{
			get
			{
				return result;
			}
			set
			{
				result = value;
			}
		}

		/// <summary>
		/// Serialize SQL Action log request to a string representation.
		/// </summary>
		public override string ToString()
		{
			string strDuration;
			// Like ActionLogRequest, -1 means no duration and leaves an empty field; the value is
			// scaled by 1000 with en-US formatting.
			if (duration != -1)
				strDuration = (duration * 1000).ToString(new System.Globalization.CultureInfo("en-US"));
			else
				strDuration = string.Empty;

			// Field order after the common prefix is message, query, parameters, server, database,
			// then the query again. "AS" lines have 13 fields; "AF" lines add result and duration
			// for 15.
			if (actionType == ActionType.ActionStart) // Result does not exist
				return string.Format("AS;{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11};{12}"
				                     , priority, QuoteString(actionID.ToString().ToUpper()), QuoteString(timeStamp.ToString("d.M.yyyy HH:mm:ss.fff"))
				                     , shopID, userID, QuoteString(System.Environment.MachineName), (int)requestType, QuoteString(message), QuoteString(sqlQuery), QuoteString(parameters), QuoteString(sqlServerName), QuoteString(sqlDatabaseName), QuoteString(sqlQuery));
			else // Result exists
				return string.Format("AF;{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11};{12};{13};{14}"
				                     , priority, QuoteString(actionID.ToString().ToUpper()), QuoteString(timeStamp.ToString("d.M.yyyy HH:mm:ss.fff"))
				                     , shopID, userID, QuoteString(System.Environment.MachineName), (int)requestType, QuoteString(message), QuoteString(sqlQuery), QuoteString(parameters), QuoteString(sqlServerName), QuoteString(sqlDatabaseName), QuoteString(sqlQuery), QuoteString(result != null ? result.ToString() : "(void)"), strDuration);
		}
		//Set the log string into the quotes if needed.
		private string QuoteString(string s)
		{
			// Uses the same quoting rules as the other request classes. SQL text with spaces is
			// always quoted, and its inner quotes are doubled.
			if ((s == null) || (s == string.Empty))
				return "";
			else if ((s.IndexOf("\"") != -1) || (s.IndexOf(" ") != -1) || (s.IndexOf(";") != -1))
				return "\"" + s.Replace("\r\n", "\t").Replace("\"", "\"\"") + "\"";
			else
				return s.Replace("\r\n", "\t");
		}


		//Variables
		private Guid actionID;
		private LogFileIdentifier logFileID;
		private int priority;
		private string parameters;
		private System.DateTime timeStamp;
		private double duration;
		private LogRequestType requestType;
		private ActionType actionType;
		private int userID;
		private int shopID;
		private string message;
		
		private string sqlQuery;
		private string sqlServerName;
		private string sqlDatabaseName;
		private object result;
	}
}
