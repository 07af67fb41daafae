using System;
using System.Collections;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Detailed description of operation's error
	/// </summary>
	public class Error
	{
		#region Properties
		private Exception lastException;
		/// <summary>
		/// Exception, that return Io operation.
		/// </summary>
		public Exception LastException
		{
			get { return lastException; }
			set { lastException = value; }
		}
		private string userMessage;
		/// <summary>
		/// Text with additional infoprmation that helps user to understand the error.
		/// </summary>
		public string UserMessage
		{
			get { return userMessage; }
			set { userMessage = value; }
		}
		private ArrayList userArray;
		/// <summary>
		/// Structured information that helps user to understand the error.
		/// May a two-dimensional array of ArrayLists or ArrayList
		/// </summary>
		public ArrayList UserArray
		{
			get { return userArray; }
			set { userArray = value; }
		}
		private Hashtable userTable;
		/// <summary>
		/// Informations that helps user to understand the error in the structured form.
		/// </summary>
		public Hashtable UserTable
		{
			get { return userTable; }
			set { userTable = value; }
		}
		#endregion

		#region Constructor
		public Error()
		{ }
		public Error(Exception lastException, string userMessage, ArrayList userArray)
		{
			this.lastException = lastException;
			this.userMessage = userMessage;
			this.userArray = userArray;
		}
		public Error(Exception lastException, string userMessage, ArrayList userArray, Hashtable userTable)
		{
			this.lastException = lastException;
			this.userMessage = userMessage;
			this.userArray = userArray;
			this.userTable = userTable;
		}
		#endregion

		public string Formated()
		{
			string formatedError = string.Empty;
			string formatString=
				"--- Zpráva ---<br/>" +
				"{0}<br/>" +
				"--- Zdroj ---<br/>" +
				"{1}<br/>" +
				"--- Zásobník ---<br/>" +
				"{2}<br/>" +
					"--- Skript ---<br/>" +
				"{3}<br/>" +
				"<br/>";

			// Returns an empty string when there is no exception; userMessage and userArray are
			// not part of the output.
			if (this.lastException != null)
				formatedError = string.Format(formatString, this.lastException.Message,
					this.lastException.Source, this.lastException.StackTrace, this.lastException.TargetSite);
			return formatedError;
		}
	}


}
