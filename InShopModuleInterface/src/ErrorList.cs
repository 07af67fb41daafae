using System;
using System.Collections;


namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Collection of errors
	/// </summary>
	public class ErrorList : ArrayList
	{
		/// <summary>
		/// Method place the detailed error in Array while program was running
		/// </summary>
		/// <param name="error">Error structure</param>
		public int Add(Error error)
		{
			return base.Add(error);
		}

		/// <summary>
		/// Method place the detailed error in Array while program was running
		/// </summary>
		/// <param name="value">Exception that was reached while program ran</param>
		public int Add(Exception value)
		{
			// Wraps the exception with no user message or array.
			return base.Add(new Error(value, null, null));
		}

		/// <summary>
		/// Method place the  detailed error in Array while program was running
		/// </summary>
		/// <param name="value">Exception that was reached while program ran</param>
		/// <param name="userMessage">Text with additional infoprmation that helps user to understand the error.
		/// (eg. to help fill a form, or to provide list of free names for a file)</param>
		public int Add(Exception value, string userMessage)
		{
			return base.Add(new Error(value, userMessage, null));
		}

		/// <summary>
		/// Method place the  detailed error in Array while program was running
		/// </summary>
		/// <param name="value">Exception that was reached while program ran</param>
		/// <param name="userArray">Informations that helps user to understand the error</param>
		/// <remarks>The parameter can not be a two-dimension array. Can be used as ArrayList or multidimension array of ArrayList. The structure is processed separately.</remarks>
		public int Add(Exception value, ArrayList userArray)
		{
			return base.Add(new Error(value, null, userArray));
		}

		/// <summary>
		/// Method place the  detailed error in Array while program was running
		/// </summary>
		/// <param name="value">Exception that was reached while program ran</param>
		/// <param name="userMessage">Text with additional infoprmation that helps user to understand the error.
		/// (eg. to help fill a form, or to provide list of free names for a file)</param>
		/// <param name="userArray">Informations that helps user to understand the error</param>
		/// <remarks>The parameter can not be a two-dimension array.
		/// Can be used as ArrayList or multidimension array of ArrayList.
		/// The structure is processed separately.</remarks>
		public int Add(Exception value, string userMessage, ArrayList userArray)
		{
			return base.Add(new Error(value, userMessage, userArray));
		}

		/// <summary>
		/// Is the object in the list?
		/// </summary>
		/// <param name="item">Exception op object.
		/// If this object is exception - the list is serched for the object with the same underlying exception
		/// If this is a string, it is consider to be the name of the exception type.</param>
		/// <returns>true in case of successfull serching, false otherwise</returns>
		public override bool Contains(object item)
		{
			bool result = false;
			// An exception argument is matched by its type name. A string argument is
			// compared against each error's exception type name, ignoring case.
			string exceptionName = (item is Exception) ? item.GetType().Name : item.ToString();		//this enables both to enter type as string, or to enter exceptionclass as Exception
			foreach (Error err in this)
			{
				// Throws NullReferenceException if any stored error has no exception.
				if (string.Compare(err.LastException.GetType().Name, exceptionName, true) == 0)
				{
					result = true;
					break;
				}
			}
			return (result);
		}
		/// <summary>
		/// Access the item specified by ist insertuib index.
		/// </summary>
		/// <param name="index">Insertion index.</param>
		/// <returns>Error item</returns>
		public new Error this[int index]
		{
			get
			{
				// The cast throws InvalidCastException if a non-Error object was added through the
				// base ArrayList methods.
				return (Error)base[index];
			}
		}

		/// <summary>
		/// Method return the first error of last try 
		/// </summary>
		/// <returns>Error structure or null</returns>
		public Error GetFirstError()
		{
			Error error = null;
			if (this.Count > 0) error = this[0];

			return error;
		}

		/// <summary>
		/// Method return the last error of last try 
		/// </summary>
		/// <returns>Error structure or null</returns>
		public Error GetLastError()
		{
			Error error = null;
			// The last error is the one added most recently, at index Count - 1.
			if (this.Count > 0) error = this[this.Count - 1];

			return error;
		}

		/// <summary>
		/// Method return all errors of last try like string 
		/// </summary>
		/// <returns>String Error combined from module and command.</returns>
		public string GetAllErrorsFormated()
		{
			string errors = string.Empty;
			string formatString =
				"--- Zpráva ---<br/>" +
				"{0}<br/>" +
				"--- Zdroj ---<br/>" +
				"{1}<br/>" +
				"--- Zásobník ---<br/>" +
				"{2}<br/>" +
					"--- Skript ---<br/>" +
				"{3}<br/>" +
					"--- Detail ---<br/>" +
				"{4}<br/>" +
					"--- Extra detail ---<br/>" +
				"{5}<br/>" +
				"<br/>";

			//if this errorlist exists and contains data
			if (this.Count > 0)
			{
				//cycle through all error
				foreach (Error error in this)
				{
					Exception excp = error.LastException;
					string innerExceps = string.Empty;
					string extraData = string.Empty;

					//while there is deeper level of error
					while (excp != null)
					{
						//add next level of error
						innerExceps += excp.ToString();

						// try to read even more deep one.
						excp = excp.InnerException;
					}

					//-- This section outputs the additional data of the exception.
					if (error.LastException.Data != null)
						foreach (System.Collections.DictionaryEntry entry in error.LastException.Data)
						{
							extraData += String.Format("Klic: '{0}' / hodnota:  {1}", entry.Key, entry.Value);
						}

					errors +=
						String.Format(formatString, error.LastException.Message,
							error.LastException.Source, error.LastException.StackTrace,
							error.LastException.TargetSite, innerExceps, extraData);
				}
			}

			return errors;
		}

	}
}
