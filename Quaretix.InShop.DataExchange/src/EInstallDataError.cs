/*
 * Exception for data installation errors; the two-argument constructor takes the inner exception
 * first.
 */
namespace Quaretix.InShop.DataExchange{
	using System;

	public class EInstallDataError : System.Exception
	{
		public EInstallDataError() {}
		public EInstallDataError(Exception exception, String message) : base(message, exception) {}
		public EInstallDataError(String message) : base(message) {}
	}
}
