/*
 * Stores and deletes properties chosen for an ordered product by running stored procedures through
 * the shared DBEngineMod. Each public ...Dat method forwards to a private method that fills a
 * SqlParameter array, runs the procedure and turns the outcome into a RESULT_STATE code. The code
 * is FINISHED once the call returns, or SQL_QUERY_ERROR after an exception from the procedure call
 * has been logged to the MicroCore log file. Those exceptions are not rethrown, so callers must
 * check the returned code. The language-attribute request returns INITIALIZED and does not touch
 * the database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Sql;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore.Orders.OrderProducts;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.MicroCore.Orders.OrderProducts
{
    public class DecidedProductPropertyModule : BaseModule
    {
        public DecidedProductPropertyModule(MicroCoreModule inMicroCoreModule)
            : base(inMicroCoreModule)
        { 
        }
        /// <summary>
        /// Returns the state produced by the private store call, so callers can tell success
        /// from a logged SQL error.
        /// </summary>
        public Int32 StoreDecidedProductPropertyDat(DecidedProductPropertyAttributes inpDecidedProductProperty, Int32 inpOrderedProductBaseID, Int32 inpPropertyID)
        {
            // Takes the state reported by the call below.
            Int32 intRESULT_STATE = (Int32)RESULT_STATE.INITIALIZED;
            intRESULT_STATE = this.StoreDecidedProductProperty(inpDecidedProductProperty, inpOrderedProductBaseID, inpPropertyID);
            return intRESULT_STATE;
        }



        /// <summary>
        /// The attribute object is read while the parameters are built, before the try block, so a
        /// null inpDecidedProductProperty throws to the caller instead of being logged; only the
        /// database call itself is guarded.
        /// </summary>
        private Int32 StoreDecidedProductProperty(DecidedProductPropertyAttributes inpDecidedProductProperty, Int32 inpOrderedProductBaseID, Int32 inpPropertyID)
        {
            Int32 intRESULT_STATE = (Int32)RESULT_STATE.INITIALIZED;
            
            // All the procedure's values are sent in its order; the ordered product and property
            // IDs come from the arguments.
            SqlParameter[] logParams = new SqlParameter[14];
            //DecidedProductProperty params
            logParams[0] = new SqlParameter("@ID_IS_object", DbType.Int32);
            logParams[0].Value = inpDecidedProductProperty.IDISObject;
            logParams[1] = new SqlParameter("@chosen_date_value", DbType.DateTime);
            // No chosen date (DBEngine.DATETIME_NULL_VALUE) goes as NULL, as the datetime column
            // cannot hold that value.
            logParams[1].Value = (inpDecidedProductProperty.ChosenDateValue != DBEngine.DATETIME_NULL_VALUE) ? (object)inpDecidedProductProperty.ChosenDateValue : DBNull.Value;
            // The float and charge values are sent as DbType.Double as they are, with no
            // conversion or rounding here.
            logParams[2] = new SqlParameter("@chosen_float_value", DbType.Double);
            logParams[2].Value = inpDecidedProductProperty.ChosenFloatValue;
            logParams[3] = new SqlParameter("@chosen_bool_value", DbType.Int16);
            logParams[3].Value = inpDecidedProductProperty.ChosenBoolValue;
            logParams[4] = new SqlParameter("@charge", DbType.Double);
            logParams[4].Value = inpDecidedProductProperty.Charge;
            logParams[5] = new SqlParameter("@charge_with_VAT", DbType.Double);
            logParams[5].Value = inpDecidedProductProperty.ChargeWithVat;
            logParams[6] = new SqlParameter("@ID_ordered_product_base", DbType.Int32);
            logParams[6].Value = inpOrderedProductBaseID;
            logParams[7] = new SqlParameter("@ID_property", DbType.Int32);
            logParams[7].Value = inpPropertyID;
            logParams[8] = new SqlParameter("@type", DbType.Int16);
            logParams[8].Value = inpDecidedProductProperty.Type;
            logParams[9] = new SqlParameter("@chosen_string_value_for_merch", DbType.String);
            logParams[9].Value = inpDecidedProductProperty.ChosenStringValueForMerch;
            logParams[10] = new SqlParameter("@chosen_string_value_for_cust", DbType.String);
            logParams[10].Value = inpDecidedProductProperty.ChosenStringValueForCust;
            logParams[11] = new SqlParameter("@property_name_for_merch", DbType.String);
            logParams[11].Value = inpDecidedProductProperty.PropertyNameForMerch;
            logParams[12] = new SqlParameter("@property_name_for_cust", DbType.String);
            logParams[12].Value = inpDecidedProductProperty.PropertyNameForCust;
            logParams[13] = new SqlParameter("@ID_chosen_text_value", DbType.Int32);
            logParams[13].Value = inpDecidedProductProperty.IDChosenTextValue;

            try
            {

                // FINISHED is set only when ExecuteNonQuery returns without throwing; its
                // affected-row count is not looked at, so a procedure that writes nothing still
                // reports FINISHED.
                _MicroCore.DBEngineMod.ExecuteNonQuery("sp_create_DecidedProductProperty", logParams);
                intRESULT_STATE = (Int32)RESULT_STATE.FINISHED;

            }
            catch (Exception ex)
            {
                // The error entry records the exception's Source as its description and its
                // Message as the text, at priority 1 and as an Error request in the MicroCore log
                // file; the stack trace is not part of the entry.
                MessageLogRequest logRequest = new MessageLogRequest();
                logRequest.Description = ex.Source;
                logRequest.Message = ex.Message;
                logRequest.Priority = 1;
                logRequest.LogFileID = LogFileIdentifier.MicroCore;
                logRequest.RequestType = LogRequestType.Error;
                _MicroCore.LogObjectMod.WriteMessage((IMessageLogRequest)logRequest);
                // SQL_QUERY_ERROR stands for every exception caught here, not only SQL ones.
                intRESULT_STATE = (Int32)RESULT_STATE.SQL_QUERY_ERROR;
            }            

            // INITIALIZED is never returned from here: the call either sets FINISHED, sets
            // SQL_QUERY_ERROR, or throws before the try.
            return intRESULT_STATE;

        }

        /// <summary>
        /// Like the store wrapper, this returns the state that the delete reports.
        /// </summary>
        public Int32 DeleteDecidedProductPropertyDat(int inpDecidedProductPropertyID)
        {
            // The INITIALIZED value is replaced at once by the private call's result, so it is
            // never what the caller gets.
            Int32 intRESULT_STATE = (Int32)RESULT_STATE.INITIALIZED;
            intRESULT_STATE = this.DeleteDecidedProductProperty(inpDecidedProductPropertyID);
            return intRESULT_STATE;
        }

        /// <summary>
        /// Logging and result codes follow the store method: FINISHED after the call returns,
        /// SQL_QUERY_ERROR after a logged exception.
        /// </summary>
        private Int32 DeleteDecidedProductProperty(int inpDecidedProductPropertyID)
        {
            Int32 intRESULT_STATE = (Int32)RESULT_STATE.INITIALIZED;

            // The ID passed in, not forced: the property is marked deleted.
            SqlParameter[] logParams = new SqlParameter[2];
            logParams[0] = new SqlParameter("@ID_decided_product_property", DbType.Int32);
            logParams[0].Value = inpDecidedProductPropertyID;
            logParams[1] = new SqlParameter("@force_delete", DbType.Boolean);
            logParams[1].Value = false;

            // Unlike the store method, nothing before this try reads an object, so the only
            // failure path is the logged database exception.
            try
            {
                _MicroCore.DBEngineMod.ExecuteNonQuery("sp_delete_DecidedProductProperty", logParams);
                intRESULT_STATE = (Int32)RESULT_STATE.FINISHED;

            }
            catch (Exception ex)
            {
                MessageLogRequest logRequest = new MessageLogRequest();
                logRequest.Description = ex.Source;
                logRequest.Message = ex.Message;
                logRequest.Priority = 1;
                logRequest.LogFileID = LogFileIdentifier.MicroCore;
                logRequest.RequestType = LogRequestType.Error;
                _MicroCore.LogObjectMod.WriteMessage((IMessageLogRequest)logRequest);
                intRESULT_STATE = (Int32)RESULT_STATE.SQL_QUERY_ERROR;
            }

            return intRESULT_STATE;

        }

        /// <summary>
        /// Returns INITIALIZED without reading its argument or calling the database.
        /// </summary>
        private Int32 AddLangAttrsToDecidedProdPropertyReq(DecidedProductPropertyLangAttrs inpDecidedProductPropertyLangAttrs)
        {
            Int32 intRESULT_STATE = (Int32)RESULT_STATE.INITIALIZED;
          
           
            return intRESULT_STATE;
        }
    }
}
