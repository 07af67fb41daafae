using System;
using System.Management.Instrumentation;

namespace Quaretix.InShop.Misc.Logging
{
	/// <summary>
	///Class representing WMI Log Request to log some message.
	/// </summary>
	public class WMIMessageLogRequest : BaseEvent
	{
		/// <summary>
		///The log file id.
		/// </summary>
		public int LogFileID;

		/// <summary>
		///The int log reqest priority.
		/// </summary>
		public int Priority;

		/// <summary>
		///The string containing the message to be logged.
		/// </summary>
		public string Message;
		
		/// <summary>
		///The description of the request, could be null.
		/// </summary>
		public string Description;

		/// <summary>
		///Timestamp of the log.
		/// </summary>
		public long TimeStamp;

		/// <summary>
		///Int type of the request (Information/Error/Warning/Critical).
		/// </summary>
		public int RequestType;

		/// <summary>
		///The ID of the request.
		/// </summary>
		public string MessageID;
		
		/// <summary>
		///The ShopID of the request.
		/// </summary>
		public int ShopID;
		
		/// <summary>
		///The UserID of the request.
		/// </summary>
		public int UserID;
	}
	
	
	
	
	/// <summary>
	///Class representing WMI Log Request to log some activity and duration associated.
	/// </summary>
	public class WMIActionLogRequest : BaseEvent
	{
		/// <summary>
		///The log file id.
		/// </summary>
		public int LogFileID;

		/// <summary>
		///The int log reqest priority.
		/// </summary>
		public int Priority;

		/// <summary>
		///The string containing the message to be logged.
		/// </summary>
		public string Message;
		
		/// <summary>
		///The description of the request, could be null.
		/// </summary>
		public string Description;

		/// <summary>
		///Timestamp of the log.
		/// </summary>
		public long TimeStamp;

		/// <summary>
		///Int type of the request (Information/Error/Warning/Critical).
		/// </summary>
		public int RequestType;

		/// <summary>
		///The ID of the request.
		/// </summary>
		public string ActionID;
		
		/// <summary>
		///The ShopID of the request.
		/// </summary>
		public int ShopID;
		
		/// <summary>
		///The UserID of the request.
		/// </summary>
		public int UserID;

		/// <summary>
		///Duration of the request.
		/// </summary>
		public double Duration;

		/// <summary>
		///Type of the action (true = Started, false = Failed).
		/// </summary>
		public bool ActionType;
	}


	/// <summary>
	///Class representing WMI Log Request caused by SQL call.
	/// </summary>
	public class WMISQLActionLogRequest : BaseEvent
	{
		/// <summary>
		///The log file id.
		/// </summary>
		public int LogFileID;

		/// <summary>
		///The int log reqest priority.
		/// </summary>
		public int Priority;

		/// <summary>
		///The string containing the message to be logged.
		/// </summary>
		public string Message;

		/// <summary>
		///The SQL query.
		/// </summary>
		public string SqlQuery;

		/// <summary>
		///The SQL parameters (passed directly).
		/// </summary>
		public string SqlParameters;

		/// <summary>
		///The SQL database name.
		/// </summary>
		public string SqlDatabaseName;

		/// <summary>
		///The SQL server name.
		/// </summary>
		public string SqlServerName;

		/// <summary>
		///Timestamp of the log.
		/// </summary>
		public long TimeStamp;

		/// <summary>
		///Int type of the request (Information/Error/Warning/Critical).
		/// </summary>
		public int RequestType;

		/// <summary>
		///The ID of the action request.
		/// </summary>
		public string ActionID;
		
		/// <summary>
		///The ShopID of the request.
		/// </summary>
		public int ShopID;
		
		/// <summary>
		///The UserID of the request.
		/// </summary>
		public int UserID;

		/// <summary>
		///Duration of the request.
		/// </summary>
		public double Duration;

		/// <summary>
		///Type of the action (true = Started, false = Failed).
		/// </summary>
		public bool ActionType;
	}
}
