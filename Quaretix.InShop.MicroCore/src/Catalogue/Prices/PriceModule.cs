using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.MicroCore.Catalogue.Prices
{
	public class PriceModule: BaseModule
	{
		public PriceModule(MicroCoreModule inMicroCoreModule): base(inMicroCoreModule)
		{
		}

		#region StorePrice Methods

		/// <summary>
		/// Only the price value is sent to the procedure, so the currency, price list, product and
		/// outPriceID arguments have no effect here. Returns 4 on success and 1 on a logged
		/// database error.
		/// </summary>
		public int StorePrice(int inpCurrencyID, PriceAttributes inpPrice, int inpPriceListID, int inpProductID, ref int outPriceID)
		{
			int returnValue = 0;

			// The array has one slot, so a new procedure argument means enlarging it first.
			SqlParameter[] parameters = new SqlParameter[1];

			parameters[0] = new SqlParameter("@value", DbType.Double);
			parameters[0].Value = inpPrice.Value;

			try
			{
				// Exceptions are caught below and become a return code, so callers must check the
				// result.
				_MicroCore.DBEngineMod.ExecuteNonQuery("sp_create_Price", parameters);
				returnValue = 4;
			}
			catch (Exception e)
			{
				MessageLogRequest request = new MessageLogRequest();
				request.Description = e.Source;
				request.Message = e.Message;
				request.Priority = 1;
				request.LogFileID = LogFileIdentifier.DatabaseLayer;
				request.RequestType = LogRequestType.Error;
				_MicroCore.LogObjectMod.WriteMessage(request);

				returnValue = 1;
			}

			return returnValue;
		}
		#endregion

		#region ReadPrice Methods
		/// <summary>
		/// Returns the result of GetPrice: 4 on success and 1 on a logged database error.
		/// </summary>
		public int ReadPrice(int inpCurrencyID, int inpPriceListID, int inpProductID, ref double outPriceValue)
		{
			int returnState = 0;

			returnState = GetPrice(inpCurrencyID, inpPriceListID, inpProductID, ref outPriceValue);

			return returnState;
		}

		/// <summary>
		/// The first column of the first row is read into outPriceValue; if no row is returned,
		/// outPriceValue keeps whatever the caller passed in.
		/// </summary>
		private int GetPrice(int inpCurrencyID, int inpPriceListID, int inpProductID, ref double outPriceValue)
		{
			int returnState = 0;

			SqlParameter[] parameters = new SqlParameter[3];

			parameters[0] = new SqlParameter("@ID_currency", DbType.Int32);
			parameters[0].Value = inpCurrencyID;

			parameters[1] = new SqlParameter("@ID_product", DbType.Int32);
			parameters[1].Value = inpProductID;

			parameters[2] = new SqlParameter("@ID_price_list", DbType.Int32);
			parameters[2].Value = inpPriceListID;

			try
			{
				// If the call throws, the reader stays null and nothing is left open to close.
				SqlDataReader reader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_Price", parameters);
				if (reader.Read())
				{
					outPriceValue = Convert.ToDouble(reader[0]);
				}
				reader.Close();

				returnState = 4;
			}
			catch (Exception e)
			{
				MessageLogRequest request = new MessageLogRequest();
				request.Description = e.Source;
				request.Message = e.Message;
				request.Priority = 1;
				request.LogFileID = LogFileIdentifier.DatabaseLayer;
				request.RequestType = LogRequestType.Error;
				_MicroCore.LogObjectMod.WriteMessage(request);

				returnState = 1;
			}

			return returnState;
		}
		#endregion
	}
}
