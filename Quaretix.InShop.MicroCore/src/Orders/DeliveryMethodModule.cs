/*
 * Delivery method module built on the shared MicroCoreModule. Its ID readers pair a Read method
 * with a private Get helper that receives the delivery method ID and the caller's ref variable.
 * The helper runs sp_read_DeliveryMethod through _MicroCore.DBEngineMod and closes the reader.
 * Success is reported as MSG_OK; any exception is written to the MicroCore error log with its
 * source and message and reported as MSG_DATABASE_ERROR, so callers get a status code instead of
 * an exception.
 */
using System;
using System.Data.SqlClient;

using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Users.Subjects;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.MicroCore.Orders
{
    /// <summary>
    /// Inherits _MicroCore from BaseModule, the single source of the database engine and logger
    /// used here.
    /// </summary>
    public class DeliveryMethodModule: BaseModule
    {
        /// <summary>
        /// Only forwards the core to BaseModule.
        /// </summary>
        public DeliveryMethodModule( MicroCoreModule inMicroCoreModule ):base( inMicroCoreModule )
        { }


        /// <summary>
        /// Public entry for the ISObject ID of a delivery method; the ref variable is handed on to
        /// the helper unchanged.
        /// </summary>
        public int ReadDeliveryMethodISObjectID( int inpDeliveryMethodID,
            ref int outISObjectID)
        {
            int ReturnValue = 0; 
           
            // ziska data z databaze 
            GetDeliveryMethodISObjectID( 
                inpDeliveryMethodID,
                ref outISObjectID);

            return ReturnValue;
        }

        // ziska data z database 
        private int GetDeliveryMethodISObjectID(
            int inpDeliveryMethodID, 
            ref int outISObjectID)
        {
                        
            // Set to MSG_OK at the end of the try block or to MSG_DATABASE_ERROR in the catch, so
            // the 0 here never leaves the method.
            int ReturnValue = 0;                        

            // definice parametru funkce
            SqlParameter[] prm = new SqlParameter[0];
            
            // spusteni sp
            try
            {
                // The engine call throws on a connection or procedure failure, which jumps to the
                // catch block below.
                SqlDataReader dbres = _MicroCore.DBEngineMod.ExecuteReader( "sp_read_DeliveryMethod", prm );

                dbres.Close();
                
                // return flags
                ReturnValue = (int) Messages.MSG_OK;
            }
            catch( Exception e )
            {
                // Builds one error log entry: exception Source as the description, Message as the
                // text, standard priority, MicroCore log file.
                MessageLogRequest LogRequest = new MessageLogRequest();
                LogRequest.Description = e.Source;
                LogRequest.Message = e.Message;
                LogRequest.Priority = (int) LogPriority.Standard;
                LogRequest.LogFileID = LogFileIdentifier.MicroCore;
                LogRequest.RequestType = LogRequestType.Error;
                _MicroCore.LogObjectMod.WriteMessage( LogRequest );                                
                // Callers branch on this code; the exception itself is not rethrown.
                ReturnValue = (int) Messages.MSG_DATABASE_ERROR;           
            }

            return ReturnValue;
        }

        /// <summary>
        /// Private reader for the language-dependant ID, callable only from within this class; it
        /// follows the same helper pattern.
        /// </summary>
        private int ReadDeliveryMethodLangDependantID( int inpDeliveryMethodID,
            ref int outLangDependantID)
        {
            int ReturnValue = 0; 
           
            // ziska data z databaze 
            GetDeliveryMethodLangDependantID( 
                inpDeliveryMethodID,
                ref outLangDependantID);

            return ReturnValue;
        }

        // ziska data z database 
        private int GetDeliveryMethodLangDependantID(
            int inpDeliveryMethodID, 
            ref int outLangDependantID)
        {
            // Overwritten on both paths, with MSG_OK or MSG_DATABASE_ERROR.
            int ReturnValue = 0;                        

            // definice parametru funkce
            SqlParameter[] prm = new SqlParameter[0];
            
            // spusteni sp
            try
            {
                // Runs the same sp_read_DeliveryMethod procedure as the ISObject helper, as a
                // separate database call.
                SqlDataReader dbres = _MicroCore.DBEngineMod.ExecuteReader( "sp_read_DeliveryMethod", prm );

                dbres.Close();
                
                // return flags
                ReturnValue = (int) Messages.MSG_OK;
            }
            catch( Exception e )
            {
                // Same logging as the ISObject helper, written to the MicroCore log as an Error
                // request.
                MessageLogRequest LogRequest = new MessageLogRequest();
                LogRequest.Description = e.Source;
                LogRequest.Message = e.Message;
                LogRequest.Priority = (int) LogPriority.Standard;
                LogRequest.LogFileID = LogFileIdentifier.MicroCore;
                LogRequest.RequestType = LogRequestType.Error;
                _MicroCore.LogObjectMod.WriteMessage( LogRequest );                                
                ReturnValue = (int) Messages.MSG_DATABASE_ERROR;           
            }

            return ReturnValue;
        }

        private int StoreDeliveryMethod(
            DeliveryMethodAttributes                        inpDeliveryMethod,
            int                                             inpISObjectID,
            int                                             inpLangDependantID,
            ref int                                         outDeliveryMethodID )
        {
            int ReturnValue = 0;

            return ReturnValue;
        }

        private int CreateDeliveryMethodRequest(                       
            DeliveryMethodData                  inpDeliveryMethodData,
            int                                 inpSessionID,
            ref int                             outDeliveryMethodID,
            ref int                             outISObjectID,
            ref int                             outLangDependantID,            
            ref string                          outRefusalReason )
        {
            int                     ReturnValue = 0;
            int                     RetVal = 0;   
            LoggedRequest           GenReq = default(LoggedRequest);
            short                   NumOfRequestFailed = 0;
            int                     ValuesNoConvReturnFlags = 0;

            return ValuesNoConvReturnFlags;            
        }


        private int DeleteDeliveryMethodRequest(   )
        {
            int ReturnValue = 0;
            return ReturnValue;            
        }
        
        private int SplitDeliveryMethodData(
            DeliveryMethodData              inpDeliveryMethodData,
            ref DeliveryMethodAttributes    outDeliveryMethod,
            ref ISObjectData                outISObjectData,
            ref LangDependantData           outLangDependantData )
        {
            int ReturnValue = 0;

            return ReturnValue;            
        }
    }
}
