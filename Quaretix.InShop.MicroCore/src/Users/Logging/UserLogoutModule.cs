/*
 * Ends a user session. The public request marks the session inactive through a stored procedure,
 * fills a LoggedRequest and hands it to the MicroCore LoggedRequest module for storage. The
 * returned RESULT_STATE reflects only the session update; the log entry is stored whether or not
 * that update succeeded.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.MicroCore.Users.Logging
{
	public class UserLogoutModule : BaseModule
	{
        public UserLogoutModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule)
        {
        }
        public RESULT_STATE UserLogoutRequest(int inpSessionID)
        {
            //create blank structure for retrieving Logged Request data
           
            LoggedRequest loggedRequestData = new LoggedRequest();

            RESULT_STATE retVal = RESULT_STATE.INITIALIZED;

            // The INITIALIZED value is always replaced here, by either FINISHED or
            // SQL_QUERY_ERROR.
            retVal = UpdateSessionActiveFlag(inpSessionID);

            //query for Logged Request data before committing to DB.
            //the LoggerRequest module should complete data by itself
            UserLogoutLogEntry(inpSessionID, ref loggedRequestData);

            //commit entry to the DB
            _MicroCore.LoggedRequest.StoreLoggedRequestData(loggedRequestData);           

            return retVal;
        }

        /// <summary>
        /// Any exception from the procedure call goes to WriteError with level 2 and is reported as
        /// SQL_QUERY_ERROR rather than thrown, so callers must check the returned state.
        /// </summary>
        private RESULT_STATE UpdateSessionActiveFlag(int inpSessionID)
        {
            RESULT_STATE retVal = RESULT_STATE.INITIALIZED;
            try
            {
                SqlParameter prmSessionID = new SqlParameter("@IDSession", SqlDbType.Int);
                prmSessionID.Value = inpSessionID;

                _MicroCore.DBEngineMod.ExecuteNonQuery("sp_update_Session_DeActive",
                    prmSessionID);
                retVal = RESULT_STATE.FINISHED;
            }
            catch (Exception ex)
            {
                _MicroCore.WriteError(ex, 2);
                retVal = RESULT_STATE.SQL_QUERY_ERROR;

            } // try-catch
            return retVal;
        }
        private int UserLogoutLogEntry(int inpSessionID, ref LoggedRequest outLoggedRequest)
        {
            int retVal = 0;
            
            return retVal;

        }
    }

}
