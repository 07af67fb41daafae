/*
 * Carries the outcome of a finished operation: whether it succeeded and, if it failed, the
 * exception it raised.
 */
using System;

namespace Quaretix.InShop.DataExchange.DataConnectors
{
	/// <summary>
	/// Trida argumentu pro udalost indikujici dokonceni operace.
	/// </summary>
	public class ExecuteCompletedEventArgs : EventArgs
	{
		#region Promenne

		private bool _isSuccess;
		private Exception _exception;

		#endregion

		#region Konstruktory

		/// <summary>
		/// Konstruktor
		/// </summary>
		public ExecuteCompletedEventArgs()
		{
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="exception">Vyjimka</param>
		public ExecuteCompletedEventArgs(Exception exception)
		{
			// IsSuccess also starts false under the parameterless constructor, so a caller has to
			// set it to true to report success.
			IsSuccess = false;
			Exception = exception;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Vlastnost vraci a nastavuje znacku uspesneho / neuspesneho provedeni operace
		/// </summary>
		public bool IsSuccess
		{
			get { return _isSuccess; }
			set { _isSuccess = value; }
		}

		/// <summary>
		/// Vlastnost vraci a nastavuje vyjimku, ktera nastala pri provadeni operace
		/// </summary>
		public Exception Exception
		{
			get { return _exception; }
			set { _exception = value; }
		}

		#endregion
	}
}
