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
		/// Stores the price for the given currency, price list and product; the new price ID comes
		/// back in outPriceID. Returns 4 on success and 1 on a logged database error.
		/// </summary>
		public int StorePrice(int inpCurrencyID, PriceAttributes inpPrice, int inpPriceListID, int inpProductID, ref int outPriceID)
		{
			int returnValue = 0;

			// The values are matched to the procedure's arguments by position, in its order.
			SqlParameter[] parameters = new SqlParameter[6];

			parameters[0] = new SqlParameter("@numValue", DbType.Double);
			parameters[0].Value = inpPrice.Value;

			parameters[1] = new SqlParameter("@numValueWithVat", DbType.Double);
			parameters[1].Value = inpPrice.ValueWithVat;

			parameters[2] = new SqlParameter("@intIDCurrency", DbType.Int32);
			parameters[2].Value = inpCurrencyID;

			parameters[3] = new SqlParameter("@intIDProduct", DbType.Int32);
			parameters[3].Value = inpProductID;

			parameters[4] = new SqlParameter("@intIDPriceList", DbType.Int32);
			parameters[4].Value = inpPriceListID;

			parameters[5] = new SqlParameter("@numMinAmount", DbType.Double);
			parameters[5].Value = inpPrice.MinAmount;

			try
			{
				// Exceptions are caught below and become a return code, so callers must check the
				// result.
				outPriceID = Convert.ToInt32(_MicroCore.DBEngineMod.ExecuteScalar("sp_create_Price", parameters));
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
		/// The value of the first row is read into outPriceValue; if no row is returned,
		/// outPriceValue keeps whatever the caller passed in.
		/// </summary>
		private int GetPrice(int inpCurrencyID, int inpPriceListID, int inpProductID, ref double outPriceValue)
		{
			int returnState = 0;

			// The values are matched to the procedure's arguments by position, in its order.
			SqlParameter[] parameters = new SqlParameter[4];

			parameters[0] = new SqlParameter("@intIDProduct", DbType.Int32);
			parameters[0].Value = inpProductID;

			parameters[1] = new SqlParameter("@intIDCurrency", DbType.Int32);
			parameters[1].Value = inpCurrencyID;

			parameters[2] = new SqlParameter("@intIDPriceList", DbType.Int32);
			parameters[2].Value = inpPriceListID;

			// The price from the first piece on, the procedure's default amount.
			parameters[3] = new SqlParameter("@numMinAmount", DbType.Double);
			parameters[3].Value = 0.0;

			try
			{
				// If the call throws, the reader stays null and nothing is left open to close.
				SqlDataReader reader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_Price_ByForeignKeys", parameters);
				if (reader.Read())
				{
					outPriceValue = Convert.ToDouble(reader["numValue"]);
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
