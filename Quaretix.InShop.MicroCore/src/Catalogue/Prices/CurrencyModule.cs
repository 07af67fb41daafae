/*
 * Reads a currency's record through the sp_read_Currency procedure, keyed by the currency ID, and
 * defines a default currency format and default rounding constants. The read follows the module's
 * status convention: the private step returns 4 on success and 1 after logging a caught exception.
 * The public wrapper reduces that to 1 for failure and 0 otherwise.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.MicroCore.Catalogue.Prices;

namespace Quaretix.InShop.MicroCore.Catalogue.Prices {
	public class CurrencyModule : BaseModule {
		
		// Default values
		public const string DEFAULT_CURRENCYFORMAT = "STANDARD";
		/// <summary>
		/// Because these are const, their values are copied into every assembly that uses them, so
		/// a change reaches those callers only after they are rebuilt.
		/// </summary>
		public const double DEFAULT_PRODUCTROUNDING	= 0.5;
		public const double DEFAULT_ORDERROUNDING = 0.5;
		
		// Constructor

		public CurrencyModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule) {}

		// Public Methods

		public int ReadCurrencyLangDependantID(int inpCurrencyID, ref int outLangDependantID) {
			int RetVal = 0;

			// Only the failure code 1 is passed on; the success code 4 becomes 0.
			if (GetCurrencyLangDependantID(inpCurrencyID,ref outLangDependantID) == 1) {
				RetVal = 1;
			}

			return RetVal;
		}
 
		private int GetCurrencyLangDependantID(int inpCurrencyID, ref int outLangDependantID) {
			int RetVal = 0;

			SqlParameter[] pars = new SqlParameter[1];
 
			pars[0] = new SqlParameter("@ID_currency", DbType.Int32);
			pars[0].Value = inpCurrencyID;

			try {
				SqlDataReader Reader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_Currency", pars);
				Reader.Close();
				RetVal = 4;
			} catch(Exception ex) {
				MessageLogRequest MessageRequest = new MessageLogRequest();
				MessageRequest.Description = ex.Source;
				MessageRequest.Message = ex.Message;
				MessageRequest.Priority = 1;
				MessageRequest.LogFileID = LogFileIdentifier.MicroCore;
				MessageRequest.RequestType = LogRequestType.Error;
				_MicroCore.LogObjectMod.WriteMessage(MessageRequest);
				RetVal = 1;
			}

			return RetVal;
		}

		private int CreateCurrency() {
			int RetVal = 0;

			StoreCurrency();

			return RetVal;
		}

		private int StoreCurrency() {
			int RetVal = 0;

			return RetVal;
		}

		private int AddLangAttrsToCurrencyRequest() {
			int RetVal = 0;

			return RetVal;
		}

		private int SplitCurrencyData() {
			int	RetVal = 0;

			return RetVal;
		}

	}
}
