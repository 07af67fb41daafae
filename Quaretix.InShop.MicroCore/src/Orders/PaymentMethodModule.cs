/*
 * Handles payment method records in the database for a MicroCoreModule. The private Get methods
 * and UpdatePaymentMethod call stored procedures through DBEngineMod and return 4 on success, or 1
 * after writing the exception to the default log with priority 1. The public Read methods wrap the
 * Get methods and return 0 whatever the inner status. UpdatePaymentMethod maps seven attribute
 * fields to the parameters of sp_update_PaymentMethod.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.MicroCore.Orders
{
	public class PaymentMethodModule : BaseModule
	{
		public PaymentMethodModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule) {
		}
		/// <summary>
		/// sp_read_PaymentMethod runs with an empty parameter array and the reader is closed
		/// without reading a row, so outISObjectID keeps its incoming value and inpPaymentMethodID
		/// does not reach the query.
		/// </summary>
		private int GetPaymentMethodISObjectID(int inpPaymentMethodID, ref int outISObjectID) {
			int	outCall = 0;
	
			SqlParameter[] inParams = new SqlParameter[0];
			try {
				SqlDataReader reader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_PaymentMethod",inParams);

				
				reader.Close();

				outCall = 4;
			}
			catch(Exception exc) {
				// The error entry takes the exception's Source as Description and its Message as
				// Message, and is written as an Error request to the default log file.
				MessageLogRequest logRequest = new MessageLogRequest();
				logRequest.Description =  exc.Source;
				logRequest.Message = exc.Message;
				logRequest.Priority = 1;
				logRequest.LogFileID = LogFileIdentifier.DefaultLog;
				logRequest.RequestType = LogRequestType.Error;

				_MicroCore.LogObjectMod.WriteMessage(logRequest);

				outCall = 1;
			}
			return outCall;
		}

		/// <summary>
		/// The inner 4 or 1 is discarded, so callers get 0 even when the read failed and was
		/// logged.
		/// </summary>
		public int ReadPaymentMethodISObjectID(int inpPaymentMethodID, ref int outISObjectID) {
			int outCall = 0;

			GetPaymentMethodISObjectID(inpPaymentMethodID, ref outISObjectID);
			return outCall;
		}
		
		/// <summary>
		/// Makes the same call as GetPaymentMethodISObjectID: no parameters are sent and no row is
		/// read, so outLangDependantID is returned as passed.
		/// </summary>
		private int GetPaymentMethodLangDependantID(int inpPaymentMethodID, ref int outLangDependantID) {
			int	outCall = 0;
	
			SqlParameter[] inParams = new SqlParameter[0];
			try {
				SqlDataReader reader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_PaymentMethod",inParams);

				
				reader.Close();

				outCall = 4;
			}
			catch(Exception exc) {
				MessageLogRequest logRequest = new MessageLogRequest();
				logRequest.Description =  exc.Source;
				logRequest.Message = exc.Message;
				logRequest.Priority = 1;
				logRequest.LogFileID = LogFileIdentifier.DefaultLog;
				logRequest.RequestType = LogRequestType.Error;

				_MicroCore.LogObjectMod.WriteMessage(logRequest);

				outCall = 1;
			}
			return outCall;
		
		}
		

		/// <summary>
		/// Like ReadPaymentMethodISObjectID, this returns 0 regardless of the inner status.
		/// </summary>
		public int ReadPaymentMethodLangDependantID(int inpPaymentMethodID, ref int outLangDependantID) {
			int c = 0;

			GetPaymentMethodLangDependantID(inpPaymentMethodID, ref outLangDependantID);

			return c;
		}
		
		public int CreatePaymentMethod() {
			int c = 0;

			return c;
		}

		private int StorePaymentMethod() {
			int c = 0;

			return c;
		}

		/// <summary>
		/// Returns 0 and leaves outPaymentMethodData as passed.
		/// </summary>
		public int ReadPaymentMethodData(int inpExternalID, int inpNestID, int inpPaymentMethodID, 
			ref PaymentMethodData outPaymentMethodData) {
			int c = 0;

			return c;
		}

		/// <summary>
		/// Sends UsageEnabled, PaymentPrice, PaymentDiscount, IDISObject, IDLanguageDependant,
		/// IDCurrency and IDVATRate from the attribute object as the seven procedure parameters.
		/// </summary>
		private int UpdatePaymentMethod(PaymentMethodAttributes inpPaymentMethod) {
			int	outCall = 0;
	
			SqlParameter[] inParams = new SqlParameter[7];
			inParams[0] = new SqlParameter("@usage_enabled",DbType.Int16);
			inParams[0].Value = inpPaymentMethod.UsageEnabled;

			inParams[1] = new SqlParameter("@payment_price",DbType.Double);
			inParams[1].Value = inpPaymentMethod.PaymentPrice;

			inParams[2] = new SqlParameter("@payment_discount",DbType.Double);
			inParams[2].Value = inpPaymentMethod.PaymentDiscount;

			inParams[3] = new SqlParameter("@ID_IS_object",DbType.Int32);
			inParams[3].Value = inpPaymentMethod.IDISObject;

			inParams[4] = new SqlParameter("@ID_language_dependant",DbType.Int32);
			inParams[4].Value = inpPaymentMethod.IDLanguageDependant;

			inParams[5] = new SqlParameter("@ID_currency",DbType.Int32);
			inParams[5].Value = inpPaymentMethod.IDCurrency;

			inParams[6] = new SqlParameter("@ID_VAT_rate",DbType.Int32);
			inParams[6].Value = inpPaymentMethod.IDVATRate;

			try {
				// 4 is set only after ExecuteNonQuery returns; a thrown exception skips it and the
				// catch block yields 1.
				_MicroCore.DBEngineMod.ExecuteNonQuery("sp_update_PaymentMethod",inParams);
			
				outCall = 4;
			}
			catch(Exception exc) {
				MessageLogRequest logRequest = new MessageLogRequest();
				logRequest.Description =  exc.Source;
				logRequest.Message = exc.Message;
				logRequest.Priority = 1;
				logRequest.LogFileID = LogFileIdentifier.DefaultLog;
				logRequest.RequestType = LogRequestType.Error;

				_MicroCore.LogObjectMod.WriteMessage(logRequest);

				outCall = 1;
			}
			return outCall;
		}

		private int StorePayMethodMerchantAttrs(int inpPaymentMethodID, PaymentMethodMerchantAttrsAttributes inpPaymentMethodMerchantAttrs) {
			int c = 0;

			return c;
		}

		private int SplitPaymentMethodData(PaymentMethodData inpPaymentMethodData, 
			ref ISObjectData outISObjectData, ref LangDependantData outLangDependantData, 
			ref PaymentMethodAttributes outPaymentMethod) {
			int c = 0;

			return c;
		}
	}
}
