using System;
namespace Quaretix.InShop.Misc.Logging
{
	/// <summary>
	///The MessageLogRequest class represents request to save message to the log file.
	/// </summary>
	public class MessageLogRequest : IMessageLogRequest
	{
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class.
		///The default log file identifier, priority 5, message "" and description ""  parameters are used.
		/// </summary>
		public MessageLogRequest()
		{
			// The parameterless constructor sets priority 5 directly rather than through the
			// boundary checker, since 5 already lies within 1-10.
			logFileID = LogFileIdentifier.DefaultLog;
			priority = 5;
			// DateTime.Now is local time, so log lines from machines in different time zones
			// cannot be compared directly.
			timeStamp = System.DateTime.Now;
			requestType = LogRequestType.Information;
			userID = 0;
			shopID = 0;
			message = string.Empty;
			description = string.Empty;
			SetMessageID();
		}
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class using the specified log file identifier, priority, message and description strings.
		///Priorities over the bounderies 1-10 will have value set to the boundary.
		/// </summary>
		public MessageLogRequest(LogFileIdentifier logFileIdetifier, int priority, string message, string description, System.DateTime timeStamp, LogRequestType requestType)
		{
			logFileID = logFileIdetifier;
			// Every constructor clamps priority into 1-10 through the checker, as the Priority
			// setter does, so the field never holds a value outside that range.
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			this.timeStamp = timeStamp;
			this.requestType = requestType;
			// Constructors that take no shop or user set both to 0, which serializes as 0 in those
			// fields.
			shopID = 0;
			userID = 0;
			SetMessageID();
		}
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class using current log file.
		///Priorities over the bounderies 1-10 will have value set to the boundary.
		/// </summary>
		public MessageLogRequest(int priority, string message, string description, System.DateTime timeStamp, LogRequestType requestType)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			this.timeStamp = timeStamp;
			this.requestType = requestType;
			shopID = 0;
			userID = 0;
			SetMessageID();
		}
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class using current log file.
		///Priorities over the bounderies 1-10 will have value set to the boundary.
		///The timestamp will be set to current system date and time.
		/// </summary>
		public MessageLogRequest(int priority, string message, string description, LogRequestType requestType)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			timeStamp = System.DateTime.Now;
			this.requestType = requestType;
			shopID = 0;
			userID = 0;
			SetMessageID();
		}
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class using current log file.
		///Priorities over the bounderies 1-10 will have value set to the boundary.
		///The timestamp will be set to current system date and time.
		///There will be no description of the message.
		/// </summary>
		public MessageLogRequest(int priority, string message, LogRequestType requestType)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			description = string.Empty;
			timeStamp = System.DateTime.Now;
			this.requestType = requestType;
			shopID = 0;
			userID = 0;
			SetMessageID();
		}
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class using current log file.
		///Priorities over the bounderies 1-10 will have value set to the boundary.
		///The timestamp will be set to current system date and time.
		///There will be no description of the message.
		///The request type will be set to Information.
		/// </summary>
		public MessageLogRequest(int priority, string message)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			description = string.Empty;
			timeStamp = System.DateTime.Now;
			requestType = LogRequestType.Information;
			shopID = 0;
			userID = 0;
			SetMessageID();
		}
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class using current log file.
		///Priorities over the bounderies 1-10 will have value set to the boundary.
		///The timestamp will be set to current system date and time.
		///The request type will be set to Information.
		/// </summary>
		public MessageLogRequest(int priority, string message, string description)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			timeStamp = System.DateTime.Now;
			requestType = LogRequestType.Information;
			shopID = 0;
			userID = 0;
			SetMessageID();
		}
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class using specified parameters.
		///Priorities over the bounderies 1-10 will have value set to the boundary.
		/// </summary>
		public MessageLogRequest(LogFileIdentifier logFileIdetifier, int priority, int userID, string message, string description, System.DateTime timeStamp, LogRequestType requestType)
		{
			logFileID = logFileIdetifier;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			this.timeStamp = timeStamp;
			this.requestType = requestType;
			this.userID = userID;
			shopID = 0;
			SetMessageID();
		}
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class using current log file.
		///Priorities over the bounderies 1-10 will have value set to the boundary.
		///Logging user ID will be set to the value userID.
		/// </summary>
		public MessageLogRequest(int priority, int userID, string message, string description, System.DateTime timeStamp, LogRequestType requestType)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			this.timeStamp = timeStamp;
			this.requestType = requestType;
			this.userID = userID;
			shopID = 0;
			SetMessageID();
		}
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class using current log file.
		///Priorities over the bounderies 1-10 will have value set to the boundary.
		///The timestamp will be set to current system date and time.
		///Logging user ID will be set to the value userID.
		/// </summary>
		public MessageLogRequest(int priority, int userID, string message, string description, LogRequestType requestType)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			timeStamp = System.DateTime.Now;
			this.requestType = requestType;
			this.userID = userID;
			shopID = 0;
			SetMessageID();
		}
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class using current log file.
		///Priorities over the bounderies 1-10 will have value set to the boundary.
		///The timestamp will be set to current system date and time.
		///Logging user ID will be set to the value userID.
		///There will be no description.
		/// </summary>
		public MessageLogRequest(int priority, int userID, string message, LogRequestType requestType)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			description = string.Empty;
			timeStamp = System.DateTime.Now;
			this.requestType = requestType;
			this.userID = userID;
			shopID = 0;
			SetMessageID();
		}
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class using current log file.
		///Priorities over the bounderies 1-10 will have value set to the boundary.
		///The timestamp will be set to current system date and time.
		///Logging user ID will be set to the value userID.
		///There will be no description.
		///The request type will be set to Information.
		/// </summary>
		public MessageLogRequest(int priority, int userID, string message)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			description = string.Empty;
			timeStamp = System.DateTime.Now;
			requestType = LogRequestType.Information;
			this.userID = userID;
			shopID = 0;
			SetMessageID();
		}
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class using current log file.
		///Priorities over the bounderies 1-10 will have value set to the boundary.
		///The timestamp will be set to current system date and time.
		///Logging user ID will be set to the value userID.
		///The request type will be set to Information.
		/// </summary>
		public MessageLogRequest(int priority, int userID, string message, string description)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			timeStamp = System.DateTime.Now;
			requestType = LogRequestType.Information;
			this.userID = userID;
			shopID = 0;
			SetMessageID();
		}
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class using specified parameters.
		///Priorities over the bounderies 1-10 will have value set to the boundary.
		/// </summary>
		public MessageLogRequest(LogFileIdentifier logFileIdetifier, int priority, int shopID, int userID, string message, string description, System.DateTime timeStamp, LogRequestType requestType)
		{
			logFileID = logFileIdetifier;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			this.timeStamp = timeStamp;
			this.requestType = requestType;
			this.userID = userID;
			this.shopID = shopID;
			SetMessageID();
		}
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class using the specified log file.
		///Priorities over the bounderies 1-10 will have value set to the boundary.
		///The timestamp will be set to current system date and time.
		/// </summary>
		public MessageLogRequest(LogFileIdentifier logFileIdetifier, int priority, int shopID, int userID, string message, string description, LogRequestType requestType)
		{
			logFileID = logFileIdetifier;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			timeStamp = System.DateTime.Now;
			this.requestType = requestType;
			this.userID = userID;
			this.shopID = shopID;
			SetMessageID();
		}
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class using the specified log file.
		///Priorities over the bounderies 1-10 will have value set to the boundary.
		///The timestamp will be set to current system date and time.
		///Request type will be set to Information.
		/// </summary>
		public MessageLogRequest(LogFileIdentifier logFileIdetifier, int priority, int shopID, int userID, string message, string description)
		{
			logFileID = logFileIdetifier;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			timeStamp = System.DateTime.Now;
			requestType = LogRequestType.Information;
			this.userID = userID;
			this.shopID = shopID;
			SetMessageID();
		}
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class using current log file.
		///Priorities over the bounderies 1-10 will have value set to the boundary.
		/// </summary>
		public MessageLogRequest(int priority, int shopID, int userID, string message, string description, System.DateTime timeStamp, LogRequestType requestType)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			this.timeStamp = timeStamp;
			this.requestType = requestType;
			this.userID = userID;
			this.shopID = shopID;
			SetMessageID();
		}
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class using current log file.
		///Priorities over the bounderies 1-10 will have value set to the boundary.
		///The timestamp will be set to current system date and time.
		/// </summary>
		public MessageLogRequest(int priority, int shopID, int userID, string message, string description, LogRequestType requestType)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			timeStamp = System.DateTime.Now;
			this.requestType = requestType;
			this.userID = userID;
			this.shopID = shopID;
			SetMessageID();
		}
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class using current log file.
		///Priorities over the bounderies 1-10 will have value set to the boundary.
		///The timestamp will be set to current system date and time.
		///There will be no description.
		/// </summary>
		public MessageLogRequest(int priority, int shopID, int userID, string message, LogRequestType requestType)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			description = string.Empty;
			timeStamp = System.DateTime.Now;
			this.requestType = requestType;
			this.userID = userID;
			this.shopID = shopID;
			SetMessageID();
		}
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class using current log file.
		///Priorities over the bounderies 1-10 will have value set to the boundary.
		///The timestamp will be set to current system date and time.
		///There will be no description.
		///The request type is set to Information.
		/// </summary>
		public MessageLogRequest(int priority, int shopID, int userID, string message)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			description = string.Empty;
			timeStamp = System.DateTime.Now;
			requestType = LogRequestType.Information;
			this.userID = userID;
			this.shopID = shopID;
			SetMessageID();
		}
		/// <summary>
		///Initializes a new instance of the MessageLogRequest class using current log file.
		///Priorities over the bounderies 1-10 will have value set to the boundary.
		///The timestamp will be set to current system date and time.
		///The request type is set to Information.
		/// </summary>
		public MessageLogRequest(int priority, int shopID, int userID, string message, string description)
		{
			logFileID = LogFileIdentifier.DefaultLog;
			this.priority = PriorityBoundariesChecker.CheckBoundary(priority);
			this.message = message;
			this.description = description;
			timeStamp = System.DateTime.Now;
			requestType = LogRequestType.Information;
			this.userID = userID;
			this.shopID = shopID;
			SetMessageID();
		}

		//Priority, message, description, timestamp and requesttype

		/// <summary>
		///Gets or sets the log file identifier ("Main", "SQL", "Integration", "GraphicsEngine"  or any other custom log file).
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
				// Clamps rather than rejects: 0 or a negative value becomes 1, and 11 or more
				// becomes 10.
				if (value < 1)
					priority = 1;
				else if (value > 10)
					priority = 10;
				else
					priority = value;
			}
		}

		/// <summary>
		///The message of the request to be logged.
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
		///The string with the message description.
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
		///The timestamp of the request time.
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
		///The identification of the user which requested the logging.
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
		///The identification of the shop where the logging was requeted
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
		///The ID of the request.
		/// </summary>
		public Guid MessageID
		{
			get
			{
				return messageID;
			}
			set
			{
				messageID = value;
			}
		}

		/// <summary>
		///Serialize message log request to a string representation.
		/// </summary>
		public override string ToString()
		{
			// Fields are written in a fixed order after the "M" tag: priority, message ID,
			// timestamp, shop, user, machine, request type, message, description. A reader that
			// splits on ';' relies on this order, so new fields belong at the end.
			return string.Format("M;{0};{1};{2};{3};{4};{5};{6};{7};{8}", priority, QuoteString(messageID.ToString().ToUpper()), QuoteString(timeStamp.ToString("d.M.yyyy HH:mm:ss.fff")), shopID, userID, QuoteString(System.Environment.MachineName), (int)requestType, QuoteString(message), QuoteString(description));
		}

		//Set the log string into the quotes if needed.
		private string QuoteString(string s)
		{
			// Null and empty both become an empty field, so a reader cannot tell a null message
			// from an empty one.
			if ((s == null) || (s == string.Empty))
				return "";
			else if ((s.IndexOf("\"") != -1) || (s.IndexOf(" ") != -1) || (s.IndexOf(";") != -1))
				return "\"" + s.Replace("\r\n", "\t").Replace("\"", "\"\"") + "\"";
			else
				return s.Replace("\r\n", "\t");
		}

		/// <summary>
		/// Every constructor calls this, so each new request gets a fresh ID; the MessageID setter
		/// can overwrite it afterwards.
		/// </summary>
		private void SetMessageID()
		{
			messageID = Guid.NewGuid();
		}

		//Variables
		private LogFileIdentifier logFileID;
		private int priority;
		private int userID;
		private string message;
		private string description;
		private System.DateTime timeStamp;
		private LogRequestType requestType;
		private Guid messageID;
		/// <summary>
		/// Set only by its constructor or the ShopID setter; 0 when neither supplies a value.
		/// </summary>
		private int shopID;
	}
}
