/*
 * Reads order and payment records and creates orders through stored procedures run by the shared
 * core module's database engine. ReadOrderPaymentByVarSymbol runs a procedure chosen by the
 * caller, loads its first row into a BaseData, and reports the outcome as a RESULT_STATE.
 * GetOrderISObjectID and StoreOrder use fixed procedure names and plain integer codes instead: 4
 * after success and 1 after an exception, which they log through LogObjectMod rather than rethrow.
 * ReadOrderISObjectID is the public entry point for GetOrderISObjectID.
 */
using System;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.MicroCore.Bases;


namespace Quaretix.InShop.MicroCore.Orders
{


	/// <summary>
	/// Adds no state of its own; every query goes through the MicroCore instance held by
	/// BaseModule.
	/// </summary>
	public class OrderModule : BaseModule
	{



		/// <summary>
		/// The core module passed here becomes _MicroCore, and all three database calls in this
		/// class depend on it.
		/// </summary>
		public OrderModule(MicroCoreModule inMicroCoreModule)
			: base(inMicroCoreModule)
		{
		}


		/// <summary>
		/// Zjistí informace o platbě
		/// </summary>
		/// <param name="inpVarSymbol">variabilní symbol platby</param>
		/// <param name="inpPaymentID">ID platby</param>
		/// <param name="outAccountData">získaná data</param>
		/// <param name="ProcedureName">název SQL procedury</param>
		public RESULT_STATE ReadOrderPaymentByVarSymbol(string inpVarSymbol, int inpPaymentID, 
				ref  BaseData outAccountData, String ProcedureName)
		{
			// Every path below replaces this value: the assignment result, DBITEMNOTEXISTS or
			// SQL_QUERY_ERROR.
			RESULT_STATE iRes = RESULT_STATE.INITIALIZED;
			// Parameters are bound by name, so the procedure named by ProcedureName must declare
			// @strVarSymbol and @intIDPayment.
			System.Data.SqlClient.SqlParameter[] sqlParams = new System.Data.SqlClient.SqlParameter[2];


			// Sent as a non-Unicode fixed-length string, unchanged from the caller.
			sqlParams[0] = new System.Data.SqlClient.SqlParameter("@strVarSymbol", System.Data.DbType.AnsiStringFixedLength);
			sqlParams[0].Value = inpVarSymbol;

			sqlParams[1] = new System.Data.SqlClient.SqlParameter("@intIDPayment", System.Data.DbType.Int32);
			sqlParams[1].Value = inpPaymentID;


			// Declared outside the try so that finally can close it after a failure in Read or in
			// the mapping step; it is still null when ExecuteReader itself throws, which is why
			// finally checks for null.
			System.Data.SqlClient.SqlDataReader sqlReader = null;
			try
			{
				// The caller chooses the procedure, so this method serves any procedure taking
				// these two parameters and returning one row.
				sqlReader = _MicroCore.DBEngineMod.ExecuteReader(ProcedureName, sqlParams);

				// Only the first row is used; any further rows are ignored.
				if (sqlReader.Read())
				{
					// Copies the current row into outAccountData, and its result becomes this
					// method's result.
					iRes = AssignObjectSQLData(ref  outAccountData, sqlReader);
                    // The column mapping is built only when the assignment reports FINISHED. It is
                    // keyed on the lowercased procedure name, so spellings of one name that differ
                    // only in case produce the same key.
                    if (iRes == RESULT_STATE.FINISHED) CreateColumnMapping(sqlReader, ref outAccountData.Data.ColumnMapping,ProcedureName.ToLower());

				}
				else
				{
					// No row matched. outAccountData is left as the caller passed it.
					iRes = RESULT_STATE.DBITEMNOTEXISTS;
				}

			}
			catch (Exception OrdersE)
			{
				// A failure in the query, the read, the assignment or the mapping is logged with
				// GLOBAL_ERROR and reported as SQL_QUERY_ERROR instead of propagating.
				_MicroCore.WriteError(OrdersE, (int)GeneralEnum.GLOBAL_ERROR);
				iRes = RESULT_STATE.SQL_QUERY_ERROR;
			}
			finally
			{
				//uzavřít ADO recordset
				if (sqlReader != null) sqlReader.Close();
			}
			return iRes;
		}




		/// <summary>
		/// Zjistí ID InShop objektu objednávky.
		/// </summary>
		/// <param name="inpOrderID">ID objednávky</param>
		/// <returns>ErrorCode</returns>
		public int ReadOrderISObjectID(int inpOrderID, ref int outISObjectID)
		{
			// outISObjectID keeps the caller's value when the order row is missing or the query
			// fails, so any value the caller sets beforehand survives those cases.
			int iRes = 0;


			//Provést:
			GetOrderISObjectID(inpOrderID, ref outISObjectID);


			//Vrátit:
			return iRes;
		}




		/// <summary>
		/// Zjistí ID InShop objektu objednávky.
		/// </summary>
		/// <param name="inpOrderID">ID objednávky</param>
		/// <param name="outISObjectID">ID InShop objektu objednávky</param>
		/// <returns>ErrorCode</returns>
		int GetOrderISObjectID(int inpOrderID, ref int outISObjectID)
		{
			// This value is always replaced: 4 once the reader has been read and closed, or 1
			// after a logged exception.
			int iRes = 0;


			//Sestavit příslušné pole parametrů:
			System.Data.SqlClient.SqlParameter[] sqlParams = new System.Data.SqlClient.SqlParameter[1];
			//...parametry dle potřeby:
			sqlParams[0] = new System.Data.SqlClient.SqlParameter("@ID_order", System.Data.DbType.Int32);
			// sp_read_Order receives this order ID. The object ID is then taken from column
			// ordinal 28 of the first row, so a change in that procedure's column order changes
			// what is read here.
			sqlParams[0].Value = inpOrderID;

			
			//Provést:
			try
			{
				//Spustit uloženou proceduru a získat pointer na výstupní sadu výsledku:
				System.Data.SqlClient.SqlDataReader sqlReader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_Order", sqlParams);

				//Zjistit požadovaný výsledný údaj:
				if (sqlReader.Read())
					outISObjectID = sqlReader.GetInt32(28);

				//Uvolnit ADO Recordset:
				sqlReader.Close();


				//Nastavit hodnotu dobře proběhlé funkce:
				iRes = 4;
			}
			catch (Exception GetOrderISObjectIDException)
			{
				//Zjistit informace o chybě:
				Misc.Logging.MessageLogRequest outMessageLogRequest = new Misc.Logging.MessageLogRequest();
				// The exception's source and message become an error entry in the DatabaseLayer
				// log at standard priority; the stack trace is not recorded.
				outMessageLogRequest.Description = GetOrderISObjectIDException.Source;
				outMessageLogRequest.Message = GetOrderISObjectIDException.Message;
				outMessageLogRequest.Priority = (int)Misc.Logging.LogPriority.Standard;
				outMessageLogRequest.LogFileID = Misc.Logging.LogFileIdentifier.DatabaseLayer;
				outMessageLogRequest.RequestType = Misc.Logging.LogRequestType.Error;


				//Provést zaznamenání zprávy do logu:
				_MicroCore.LogObjectMod.WriteMessage(outMessageLogRequest);


				//Nastavit hodnotu neúspěšné funkce:
				iRes = 1;
			}


			//Vrátit návratovou hodnotu:
			return iRes;
		}




		///////////////////////////////////////////////////////
		//  Funkce pracující s InShop objektem objednávky  //
		/////////////////////////////////////////////////////


		/// <summary>
		/// Uloží údaje o objednávce do příslušných tabulek.
		/// </summary>
		/// <param name="inpOrder">Atributy objednávky</param>
		/// <param name="outOrderID">Vytvořené ID InShop objednávky</param>
		/// <returns>ErrorCode</returns>
		int StoreOrder(int inpISObjectID, OrderAttributes inpOrder,
													ref int outOrderID)
		{
			// Ends as 4 when sp_create_Order returns a scalar that casts to int, or 1 after a
			// logged failure. outOrderID changes only in the success case.
			int iRes = 0;


			//Sestavit příslušné pole parametrů:
			System.Data.SqlClient.SqlParameter[] sqlParams = new System.Data.SqlClient.SqlParameter[34];
			//...parametry dle potřeby:
			sqlParams[0] = new System.Data.SqlClient.SqlParameter("@ID_IS_object", System.Data.DbType.Int32);
			// The ISObject ID is passed separately from inpOrder, ahead of the order's own fields.
			sqlParams[0].Value = inpISObjectID;

			sqlParams[1] = new System.Data.SqlClient.SqlParameter("@document_number", System.Data.DbType.Int32);
			// Indexes 1 through 33 copy OrderAttributes fields in turn. Each DbType sets how
			// SqlClient sends the value, for example Int16 for the state and flag fields and
			// Double for the amounts.
			sqlParams[1].Value = inpOrder.DocumentNumber;

			sqlParams[2] = new System.Data.SqlClient.SqlParameter("@subject_info", System.Data.DbType.AnsiStringFixedLength);
			sqlParams[2].Value = inpOrder.SubjectInfo;

			sqlParams[3] = new System.Data.SqlClient.SqlParameter("@created_on", System.Data.DbType.DateTime);
			sqlParams[3].Value = inpOrder.CreatedOn;

			sqlParams[4] = new System.Data.SqlClient.SqlParameter("@accepted_on", System.Data.DbType.DateTime);
			sqlParams[4].Value = inpOrder.AcceptedOn;

			sqlParams[5] = new System.Data.SqlClient.SqlParameter("@executed_on", System.Data.DbType.DateTime);
			sqlParams[5].Value = inpOrder.ExecutedOn;

			sqlParams[6] = new System.Data.SqlClient.SqlParameter("@cancel_possible_till", System.Data.DbType.DateTime);
			sqlParams[6].Value = inpOrder.CancelPossibleTill;

			sqlParams[7] = new System.Data.SqlClient.SqlParameter("@expires_on", System.Data.DbType.DateTime);
			sqlParams[7].Value = inpOrder.ExpiresOn;

			sqlParams[8] = new System.Data.SqlClient.SqlParameter("@order_state", System.Data.DbType.Int16);
			// Sent as Int16, so OrderState must fit that range when SqlClient converts it.
			sqlParams[8].Value = inpOrder.OrderState;

			sqlParams[9] = new System.Data.SqlClient.SqlParameter("@cancel_requested", System.Data.DbType.Int16);
			sqlParams[9].Value = inpOrder.CancelRequested;

			sqlParams[10] = new System.Data.SqlClient.SqlParameter("@cancel_due_to_merge_requested", System.Data.DbType.Int16);
			sqlParams[10].Value = inpOrder.CancelDueToMergeRequested;

			sqlParams[11] = new System.Data.SqlClient.SqlParameter("@sequential_execution_requested", System.Data.DbType.Int16);
			sqlParams[11].Value = inpOrder.SequentialExecutionRequested;

			sqlParams[12] = new System.Data.SqlClient.SqlParameter("@execute_sequentially", System.Data.DbType.Int16);
			sqlParams[12].Value = inpOrder.ExecuteSequentially;

			sqlParams[13] = new System.Data.SqlClient.SqlParameter("@accounted", System.Data.DbType.Int16);
			sqlParams[13].Value = inpOrder.Accounted;

			sqlParams[14] = new System.Data.SqlClient.SqlParameter("@exchange_rate_used_for_conversion", System.Data.DbType.Double);
			// The exchange rate and every price amount below are sent as Double.
			sqlParams[14].Value = inpOrder.ExchangeRateUsedForConversion;

			sqlParams[15] = new System.Data.SqlClient.SqlParameter("@comment", System.Data.DbType.AnsiStringFixedLength);
			sqlParams[15].Value = inpOrder.Comment;

			sqlParams[16] = new System.Data.SqlClient.SqlParameter("@customer_price", System.Data.DbType.Double);
			sqlParams[16].Value = inpOrder.CustomerPrice;

			sqlParams[17] = new System.Data.SqlClient.SqlParameter("@customer_price_with_VAT", System.Data.DbType.Double);
			sqlParams[17].Value = inpOrder.CustomerPriceWithVAT;

			sqlParams[18] = new System.Data.SqlClient.SqlParameter("@customer_price_and_postage_packing", System.Data.DbType.Double);
			sqlParams[18].Value = inpOrder.CustomerPriceAndPostagePacking;

			sqlParams[19] = new System.Data.SqlClient.SqlParameter("@customer_price_and_postage_packing_with_VAT", System.Data.DbType.Double);
			sqlParams[19].Value = inpOrder.CustomerPriceAndPostagePackingWithVAT;

			sqlParams[20] = new System.Data.SqlClient.SqlParameter("@customer_price_and_payment", System.Data.DbType.Double);
			sqlParams[20].Value = inpOrder.CustomerPriceAndPayment;

			sqlParams[21] = new System.Data.SqlClient.SqlParameter("@customer_price_and_payment_with_VAT", System.Data.DbType.Double);
			sqlParams[21].Value = inpOrder.CustomerPriceAndPaymentWithVAT;

			sqlParams[22] = new System.Data.SqlClient.SqlParameter("@merchant_price", System.Data.DbType.Double);
			sqlParams[22].Value = inpOrder.MerchantPrice;

			sqlParams[23] = new System.Data.SqlClient.SqlParameter("@merchant_price_with_VAT", System.Data.DbType.Double);
			sqlParams[23].Value = inpOrder.MerchantPriceWithVAT;

			sqlParams[24] = new System.Data.SqlClient.SqlParameter("@merchant_price_and_postage_packing", System.Data.DbType.Double);
			sqlParams[24].Value = inpOrder.MerchantPriceAndPostagePacking;

			sqlParams[25] = new System.Data.SqlClient.SqlParameter("@merchant_price_and_postage_packing_with_VAT", System.Data.DbType.Double);
			sqlParams[25].Value = inpOrder.MerchantPriceAndPostagePackingWithVAT;

			sqlParams[26] = new System.Data.SqlClient.SqlParameter("@merchant_price_and_payment", System.Data.DbType.Double);
			sqlParams[26].Value = inpOrder.MerchantPriceAndPayment;

			sqlParams[27] = new System.Data.SqlClient.SqlParameter("@merchant_price_and_payment_with_VAT", System.Data.DbType.Double);
			sqlParams[27].Value = inpOrder.MerchantPriceAndPaymentWithVAT;

			sqlParams[28] = new System.Data.SqlClient.SqlParameter("@ID_IS_object", System.Data.DbType.Int32);
			sqlParams[28].Value = inpOrder.IDISObject;

			sqlParams[29] = new System.Data.SqlClient.SqlParameter("@ID_currency", System.Data.DbType.Int32);
			sqlParams[29].Value = inpOrder.IDCurrency;

			sqlParams[30] = new System.Data.SqlClient.SqlParameter("@ID_root_currency", System.Data.DbType.Int32);
			sqlParams[30].Value = inpOrder.IDRootCurrency;

			sqlParams[31] = new System.Data.SqlClient.SqlParameter("@ID_account", System.Data.DbType.Int32);
			// The field and parameter names differ here: IDOrderingAccount is bound to
			// @ID_account.
			sqlParams[31].Value = inpOrder.IDOrderingAccount;

			sqlParams[32] = new System.Data.SqlClient.SqlParameter("@ID_account_partner", System.Data.DbType.Int32);
			sqlParams[32].Value = inpOrder.IDAccountPartner;

			sqlParams[33] = new System.Data.SqlClient.SqlParameter("@ID_merged_order", System.Data.DbType.Int32);
			// IDMergingOrder is bound to @ID_merged_order. Once this last parameter is set, the
			// array is passed to ExecuteScalar, whose single returned value becomes outOrderID.
			sqlParams[33].Value = inpOrder.IDMergingOrder;


			//Provést:
			try
			{
				//Spustit uloženou proceduru a získat výslednou hodnotu:
				outOrderID = (int)_MicroCore.DBEngineMod.ExecuteScalar("sp_create_Order", sqlParams);

				//Nastavit hodnotu dobře proběhlé funkce:
				iRes = 4;
			}
			catch (Exception StoreOrderException)
			{
				//Zjistit informace o chybě:
				Misc.Logging.MessageLogRequest outMessageLogRequest = new Misc.Logging.MessageLogRequest();
				// The exception is logged the same way as in GetOrderISObjectID: source as
				// description, message as text, a standard-priority error in the DatabaseLayer
				// log.
				outMessageLogRequest.Description = StoreOrderException.Source;
				outMessageLogRequest.Message = StoreOrderException.Message;
				outMessageLogRequest.Priority = (int)Misc.Logging.LogPriority.Standard;
				outMessageLogRequest.LogFileID = Misc.Logging.LogFileIdentifier.DatabaseLayer;
				outMessageLogRequest.RequestType = Misc.Logging.LogRequestType.Error;


				//Provést zaznamenání zprávy do logu:
				_MicroCore.LogObjectMod.WriteMessage(outMessageLogRequest);


				//Nastavit hodnotu neúspěšné funkce:
				iRes = 1;
			}


			//Vrátit návratovou hodnotu:
			return iRes;
		}




		int IssueOrderSupplyFCID(ref int outFunctionClassID)
		{
			int iRes = 0;




			//Vrátit výslednou hodnotu:
			return iRes;
		}




		int IssueOrderLogEntry(int inpOrderID, string inpRefusalReason, int inpSessionID,
																		ref LoggedRequest outLoggedRequest)
		{
			int iRes = 0;




			//Vrátit výslednou hodnotu:
			return iRes;
		}


		int SplitOrderData(OrderData inpOrderData, ref ISObjectData outISObjectData,
			ref OrderAttributes outOrder)
		{
			int iRes = 0;




			//Vrátit návratovou hodnotu:
			return iRes;
		}


	}
}
