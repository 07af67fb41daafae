/*
 * Defines the exception type for failed stored-procedure calls, keeping the inner exception and
 * the procedure's name.
 */
using System;

namespace Quaretix.InShop.MicroCore
{

	#region Exceptions

	public class EMicroSqlError : Exception
	{
		public string ProcedureName;

		public EMicroSqlError(string Message, Exception innerException)
			: base(Message, innerException)
		{
		}
	}

	#endregion

}
