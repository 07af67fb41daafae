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
    /// <summary>
    /// Stores and deletes the properties chosen for an ordered product through stored procedures;
    /// failures are logged and turned into a result state rather than thrown.
    /// </summary>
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



        private Int32 StoreDecidedProductProperty(DecidedProductPropertyAttributes inpDecidedProductProperty, Int32 inpOrderedProductBaseID, Int32 inpPropertyID)
        {
            Int32 intRESULT_STATE = (Int32)RESULT_STATE.INITIALIZED;
            
            // Only the four chosen values are sent; the ordered product and property IDs passed in
            // are not bound to any parameter.
            SqlParameter[] logParams = new SqlParameter[4];
            //DecidedProductProperty params
            logParams[0] = new SqlParameter("@chosen_date_value", DbType.DateTime);
            logParams[0].Value = inpDecidedProductProperty.ChosenDateValue;
            logParams[1] = new SqlParameter("@chosen_float_value", DbType.Double);
            logParams[1].Value = inpDecidedProductProperty.ChosenFloatValue;
            // The bool value is bound with an Int16 type, so the procedure receives it as a small
            // integer.
            logParams[2] = new SqlParameter("@chosen_bool_value", DbType.Int16);
            logParams[2].Value = inpDecidedProductProperty.ChosenBoolValue;
            logParams[3] = new SqlParameter("@charge", DbType.Double);
            logParams[3].Value = inpDecidedProductProperty.Charge;

            try
            {

                // Any exception from the call, not only SQL errors, lands in the catch below and
                // is reported as SQL_QUERY_ERROR.
                _MicroCore.DBEngineMod.ExecuteNonQuery("sp_create_DecidedProductProperty", logParams);
                intRESULT_STATE = (Int32)RESULT_STATE.FINISHED;

            }
            catch (Exception ex)
            {
                MessageLogRequest logRequest = new MessageLogRequest();
                // The exception source goes into Description and its message into Message; the
                // stack trace is not logged.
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
        /// Like the store wrapper, this returns the state that the delete reports.
        /// </summary>
        public Int32 DeleteDecidedProductPropertyDat(int inpDecidedProductPropertyID)
        {
            Int32 intRESULT_STATE = (Int32)RESULT_STATE.INITIALIZED;
            intRESULT_STATE = this.DeleteDecidedProductProperty(inpDecidedProductPropertyID);
            return intRESULT_STATE;
        }

        private Int32 DeleteDecidedProductProperty(int inpDecidedProductPropertyID)
        {
            Int32 intRESULT_STATE = (Int32)RESULT_STATE.INITIALIZED;

            // An empty parameter array: the ID passed in is not sent to the procedure.
            SqlParameter[] logParams = new SqlParameter[0];
            

            try
            {
                _MicroCore.DBEngineMod.ExecuteNonQuery("sp_delete_", logParams);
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
        /// Returns INITIALIZED without touching the language attributes.
        /// </summary>
        private Int32 AddLangAttrsToDecidedProdPropertyReq(DecidedProductPropertyLangAttrs inpDecidedProductPropertyLangAttrs)
        {
            Int32 intRESULT_STATE = (Int32)RESULT_STATE.INITIALIZED;
          
           
            return intRESULT_STATE;
        }
    }
}
