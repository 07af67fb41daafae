using System;
namespace Quaretix.InShop.Misc.Logging
{
	/// <summary>
	///Class representing the action request.
	///Is containing information regarding action logging.
	/// </summary>
	public class ActionLogRequest : IActionLogRequest
	{
		/// <summary>
		///Cinstructor producing request with no sql information and empty message, request type Information
		///and default priority of 10.
		/// </summary>
		public ActionLogRequest()
		{
			// The parameterless constructor defaults priority to 10, unlike MessageLogRequest's 5.
			logFileID = LogFileIdentifier.DefaultLog;
			priority = 10;
			timeStamp = System.DateTime.Now;
			requestType = LogRequestType.Information;
			userID = 0;
			shopID = 0;
			message = string.Empty;
			description = string.Empty;
		}
		/// <summary>
		///Constructor producing request with no sql information.
		///Priorities over the bounderies 1,10 will have value set to the boundary.
		/// </summary>
		public ActionLogRequest(LogFileIdentifier logFileIdetifier, int priority, string message, string description, System.DateTime timeStamp, LogRequestType requestType)
		{
			logFileID = logFileIdetifier;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			this.timeStamp = timeStamp;
			this.requestType = requestType;
			userID = 0;
			shopID = 0;
		}
		/// <summary>
		///Constructor producing request with no sql information for current log file.
		///Priorities over the bounderies 1,10 will have value set to the boundary.
		/// </summary>
		public ActionLogRequest(int priority, string message, string description, System.DateTime timeStamp, LogRequestType requestType)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			this.timeStamp = timeStamp;
			this.requestType = requestType;
			userID = 0;
			shopID = 0;
		}
		/// <summary>
		///Constructor producing request with no sql information.
		///Priorities over the bounderies 1,10 will have value set to the boundary.
		///Timestamp will be set to System.DateTime.Now.
		/// </summary>
		public ActionLogRequest(int priority, string message, string description, LogRequestType requestType)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			timeStamp = System.DateTime.Now;
			this.requestType = requestType;
			userID = 0;
			shopID = 0;
		}
		/// <summary>
		///Constructor producing request with no sql information.
		///Priorities over the bounderies 1,10 will have value set to the boundary.
		///Timestamp will be set to System.DateTime.Now.
		///The description is set to an empty string.
		/// </summary>
		public ActionLogRequest(int priority, string message, LogRequestType requestType)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			description = string.Empty;
			timeStamp = System.DateTime.Now;
			this.requestType = requestType;
			userID = 0;
			shopID = 0;
		}
		/// <summary>
		///Constructor producing request with no sql information.
		///Priorities over the bounderies 1,10 will have value set to the boundary.
		///Timestamp will be set to System.DateTime.Now.
		///Request type is set to Information.
		///Description is set to an empty string.
		/// </summary>
		public ActionLogRequest(int priority, string message)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			description = string.Empty;
			timeStamp = System.DateTime.Now;
			requestType = LogRequestType.Information;
			userID = 0;
			shopID = 0;
		}
		/// <summary>
		///Constructor producing request with no sql information.
		///Priorities over the bounderies 1,10 will have value set to the boundary.
		/// </summary>
		public ActionLogRequest(LogFileIdentifier logFileIdetifier, int priority, int userID, string message, string description, System.DateTime timeStamp, LogRequestType requestType)
		{
			logFileID = logFileIdetifier;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			this.timeStamp = timeStamp;
			this.requestType = requestType;
			this.userID = userID;
			shopID = 0;
		}
		/// <summary>
		///Constructor producing request with no sql information.
		///Priorities over the bounderies 1,10 will have value set to the boundary.
		///Timestamp is set to system default time.
		/// </summary>
		public ActionLogRequest(LogFileIdentifier logFileIdetifier, int priority, int userID, string message, string description, LogRequestType requestType)
		{
			logFileID = logFileIdetifier;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			timeStamp = System.DateTime.Now;
			this.requestType = requestType;
			this.userID = userID;
			shopID = 0;
		}
		/// <summary>
		///Constructor producing request with no sql information.
		///Priorities over the bounderies 1,10 will have value set to the boundary.
		///Timestamp is set to system default time.
		///Request type is Information by default.
		/// </summary>
		public ActionLogRequest(LogFileIdentifier logFileIdetifier, int priority, int userID, string message, string description)
		{
			logFileID = logFileIdetifier;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			timeStamp = System.DateTime.Now;
			requestType = LogRequestType.Information;
			this.userID = userID;
			shopID = 0;
		}
		/// <summary>
		///Constructor producing request with no sql information.
		///Priorities over the bounderies 1,10 will have value set to the boundary.
		/// </summary>
		public ActionLogRequest(int priority, int userID, string message, string description, System.DateTime timeStamp, LogRequestType requestType)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			this.timeStamp = timeStamp;
			this.requestType = requestType;
			this.userID = userID;
			shopID = 0;
		}
		/// <summary>
		///Constructor producing request with no sql information.
		///Priorities over the bounderies 1,10 will have value set to the boundary.
		///Timestamp is set to system default time.
		/// </summary>
		public ActionLogRequest(int priority, int userID, string message, string description, LogRequestType requestType)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			timeStamp = System.DateTime.Now;
			this.requestType = requestType;
			this.userID = userID;
			shopID = 0;
		}
		/// <summary>
		///Constructor producing request with no sql information.
		///Priorities over the bounderies 1,10 will have value set to the boundary.
		///Timestamp is set to system default time.
		///Description is set to an empty string.
		/// </summary>
		public ActionLogRequest(int priority, int userID, string message, LogRequestType requestType)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			description = string.Empty;
			timeStamp = System.DateTime.Now;
			this.requestType = requestType;
			this.userID = userID;
			shopID = 0;
		}
		/// <summary>
		///Constructor producing request with no sql information.
		///Priorities over the bounderies 1,10 will have value set to the boundary.
		///Timestamp is set to system default time.
		///Request type is Information.
		/// </summary>
		public ActionLogRequest(int priority, int userID, string message)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			description = string.Empty;
			timeStamp = System.DateTime.Now;
			requestType = LogRequestType.Information;
			this.userID = userID;
			shopID = 0;
		}
		/// <summary>
		///Constructor producing request with no sql information.
		///Priorities over the bounderies 1,10 will have value set to the boundary.
		/// </summary>
		public ActionLogRequest(LogFileIdentifier logFileIdetifier, int priority, int shopID, int userID, string message, string description, System.DateTime timeStamp, LogRequestType requestType)
		{
			logFileID = logFileIdetifier;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			this.timeStamp = timeStamp;
			this.requestType = requestType;
			this.userID = userID;
			this.shopID = shopID;
		}
		/// <summary>
		///Constructor producing request with no sql information.
		///Priorities over the bounderies 1,10 will have value set to the boundary.
		/// </summary>
		public ActionLogRequest(int priority, int shopID, int userID, string message, string description, System.DateTime timeStamp, LogRequestType requestType)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			this.timeStamp = timeStamp;
			this.requestType = requestType;
			this.userID = userID;
			this.shopID = shopID;
		}
		/// <summary>
		///Constructor producing request with no sql information.
		///Priorities over the bounderies 1,10 will have value set to the boundary.
		///Timestamp is set to system default time.
		/// </summary>
		public ActionLogRequest(int priority, int shopID, int userID, string message, string description, LogRequestType requestType)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			timeStamp = System.DateTime.Now;
			this.requestType = requestType;
			this.userID = userID;
			this.shopID = shopID;
		}
		/// <summary>
		///Constructor producing request with no sql information.
		///Priorities over the bounderies 1,10 will have value set to the boundary.
		///Timestamp is set to system default time.
		///Description is an empty string.
		/// </summary>
		public ActionLogRequest(int priority, int shopID, int userID, string message, LogRequestType requestType)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			description = string.Empty;
			timeStamp = System.DateTime.Now;
			this.requestType = requestType;
			this.userID = userID;
			this.shopID = shopID;
		}
		/// <summary>
		///Constructor producing request with no sql information.
		///Priorities over the bounderies 1,10 will have value set to the boundary.
		///Timestamp is set to system default time.
		///Request type is Information.
		///Description is an empty string.
		/// </summary>
		public ActionLogRequest(int priority, int shopID, int userID, string message)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			description = string.Empty;
			timeStamp = System.DateTime.Now;
			requestType = LogRequestType.Information;
			this.userID = userID;
			this.shopID = shopID;
		}

		//Priority, message, description, timestamp and requesttype

		/// <summary>
		///Gets or sets the log file identifier ("Main", "GraphicsEngine", "SQL", "Integration" or custom specified log file).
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
		///Gets or sets the priority activity priority (ImportanceValue of activity).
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
		///Gets or sets the Description field of the Log file entry.
		/// </summary>
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}

		/// <summary>
		///Gets or sets the TimeStam field of the Log file entry.
		///Typically System Date and Time of the Action started.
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
		///Gets or sets the Duration field of the Log file entry.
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
		///Gets or sets the MessageType field of the Log file entry.
		///Can be Information,Warning, Error or Critical.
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
		///Gets or sets the ActionType field of the Log file entry.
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
		///Gets or sets the ActionID field of the Log file entry.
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
		///Gets or sets the UserID field of the Log file entry.
		///0 (zero) is NULL.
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
		///Gets or sets the shopID field of the Log file entry.
		///0 (zero) is NULL.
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
		/// Serialize Action log request to a string representation.
		/// </summary>
		public override string ToString()
		{
			string strDuration;
			// -1 marks the duration as unset and serializes as an empty field. The field starts at
			// 0.0, not -1, and no constructor sets it, so an unset duration prints as "0" unless
			// the caller assigns -1.
			if (duration != -1)
				strDuration = (duration * 1000).ToString(new System.Globalization.CultureInfo("en-US"));
			else
				strDuration = string.Empty;

			// An ActionStart line ("AS") has nine fields with no result or duration. Any other
			// action type gives an "AF" line with result and duration added at the end, so readers
			// must branch on the leading tag.
			if (actionType == ActionType.ActionStart) // Result does not exist
				return string.Format("AS;{0};{1};{2};{3};{4};{5};{6};{7};{8}"
															 , priority, QuoteString(actionID.ToString().ToUpper()), QuoteString(timeStamp.ToString("d.M.yyyy HH:mm:ss.fff"))
															 , shopID, userID, QuoteString(System.Environment.MachineName), (int)requestType, QuoteString(message), QuoteString(description));
			else // Result exists
				return string.Format("AF;{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10}"
															 , priority, QuoteString(actionID.ToString().ToUpper()), QuoteString(timeStamp.ToString("d.M.yyyy HH:mm:ss.fff"))
															 , shopID, userID, QuoteString(System.Environment.MachineName), (int)requestType, QuoteString(message), QuoteString(description), QuoteString(result != null ? result.ToString() : "(void)"), strDuration);
		}
		//Set the log string into the quotes if needed.
		private string QuoteString(string s)
		{
			// Uses the same quoting rules as MessageLogRequest.QuoteString; keep the copies in
			// step so all log lines parse alike.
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
		private string message;
		private string description;
		private System.DateTime timeStamp;
		private double duration;
		private LogRequestType requestType;
		private ActionType actionType;
		private int userID;
		private int shopID;
		private object result;
	}
}
