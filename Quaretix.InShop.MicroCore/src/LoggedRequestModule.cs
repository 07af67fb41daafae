/*
 * Declares LoggedRequestModule, a BaseModule that takes LoggedRequest records from the logging
 * library. StoreLoggedRequestData returns RESULT_STATE.INITIALIZED cast to int, and the private
 * helpers return 0.
 */
using System.Data.SqlClient;	// For parameter patterns...
using Quaretix.InShop.Misc.Logging;


namespace Quaretix.InShop.MicroCore
{
	/// <summary> Summary description for LoggedRequestModule. </summary>
	public class LoggedRequestModule : BaseModule
	{
		public LoggedRequestModule(MicroCoreModule inMicroCoreModule)
		:	base( inMicroCoreModule )
		{	}

		#region PUBLIC METHODS

		/// <param name="inpLoggedRequest">Vstupni struktura</param>
		public int StoreLoggedRequestData( LoggedRequest inpLoggedRequest)
		{
			// Cast to int, so callers compare the result with `(int) RESULT_STATE` values.
			int				outErrState		= (int)RESULT_STATE.INITIALIZED;
			
			return	outErrState;
		}
		#endregion PUBLIC METHODS

		#region PRIVATE METHODS

		private int StoreLoggedRequest (LoggedRequest inpLoggedRequest)
		{
			int	errState									= 0;
			return errState;

		}
	   

		private int ReadLoggedRequestRequest ()
		{
			int	errState	= 0;
			return errState;
			
		}

		#endregion PRIVATE METHODS

		
		
	}
}
