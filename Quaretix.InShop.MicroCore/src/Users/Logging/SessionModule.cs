/*
 * Reads login sessions by ID and answers which account owns a session. SessionAttributes holds one
 * session row and uses IDSession as its primary key. ReadSessionOwnerAccountID first asks the
 * shared cache for a SessionAttributes stored under the session ID. On a miss it goes through
 * ReadSession and GetSession, which run sp_read_Session, fill the record and add it to the cache
 * for 30 minutes, so later lookups of the same session skip the database.
 */
using System;
using Quaretix.InShop.Misc;
using System.Data.SqlClient;
using Quaretix.InShop.DatabaseLayer;
using System.Data;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.Misc.Cache;

namespace Quaretix.InShop.MicroCore.Users.Logging
{
    /// <summary>
    /// GetSession fills IDSession, LoggedIn, LoggedOut and IDAccount only; Active keeps whatever
    /// value the passed object already had.
    /// </summary>
    public class SessionAttributes : BaseAttributes
    {
        public Int32 IDSession;
        public DateTime LoggedIn;
        public DateTime LoggedOut;
        public Boolean Active;
        public Int32 IDAccount;
        public override Int32 GetPrimaryKey()
        {
            return IDSession;
        }
        public override void SetPrimaryKey(int Value)
        {
            IDSession = Value;
        }
    }
    public class SessionModule : BaseModule
    {
        public SessionModule(MicroCoreModule inMicroCoreModule)
            : base(inMicroCoreModule)
        { 
        }        


        /// <summary>
        /// Provede cteni zaznamu "Owner account" pro dany identifikatot session
        /// </summary>
        /// <param name="inpSessionID">Identifikator session</param>
        /// <param name="outAccountID">Parametr, do ktereho se ulozi Owner account</param>        
        public RESULT_STATE ReadSessionOwnerAccountID(Int32 inpSessionID, ref Int32 outAccountID)
        {
            RESULT_STATE intRESULT_STATE = RESULT_STATE.INITIALIZED;
            SessionAttributes objSession = new SessionAttributes();

            // Cache
            object varValue = _MicroCore.CacheMod.Get(CacheObjectTypes.MicroCoreSession, inpSessionID.ToString(), 0, 0, 0, 0, inpSessionID);
            // Only a cached SessionAttributes counts as a hit; any other cached value is treated
            // as a miss and the session is read from the database.
            if ((varValue != null) && (varValue is SessionAttributes))
            {
                    outAccountID = ((SessionAttributes)varValue).IDAccount;
                    intRESULT_STATE = RESULT_STATE.FINISHED;
            }
            else
            {
                // The assignment inside the condition keeps the state from ReadSession as the
                // return value; when it is not FINISHED, outAccountID is left unchanged.
                if ((intRESULT_STATE = this.ReadSession(inpSessionID, ref objSession)) == RESULT_STATE.FINISHED)
                {
                    // ulozeni vysledku do promenne
                    this.GetSessionOwnerAccountID(objSession, ref outAccountID);
                }
            }

            return intRESULT_STATE;
        }



        /// <summary>
        /// This method provides read session store procedure.
        /// </summary>
        /// <returns></returns>
        public RESULT_STATE ReadSession(Int32 inpSessionID, ref SessionAttributes outSession)
        {
            // outSession must refer to an object, because GetSession writes into it inside its try
            // block; a null reference ends as a logged error and SQL_QUERY_ERROR.
            return this.GetSession(inpSessionID, ref outSession);
        }
        


        /// <summary>
        /// Provede vyhledani session a vyplneni outSessionAttributes
        /// </summary>
        /// <param name="inpSessionID">Identifikator sezeni</param>
        /// <param name="outSession">Struktura atributu sezeni, do ktere se ulozi nacitany zaznam</param>
        /// <returns></returns>
        private RESULT_STATE GetSession(Int32 inpSessionID, ref SessionAttributes outSession)
        {
            RESULT_STATE intRESULT_STATE = RESULT_STATE.INITIALIZED;
            SqlParameter[] logParams = new SqlParameter[1];
            logParams[0] = new SqlParameter("@inpIDSession", DbType.Int32);
            logParams[0].Value = inpSessionID;

            SqlDataReader objReader = null;
            try
            {
                objReader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_Session", logParams);
                // No matching row gives SQL_QUERY_ERROR without logging and without a cache entry,
                // so the next lookup queries the database again.
                if (objReader.Read())
                {
                    outSession.IDSession = objReader.GetInt32(objReader.GetOrdinal("intIDSession"));
                    outSession.LoggedIn = objReader.GetDateTime(objReader.GetOrdinal("datLoggedIn"));
                    // A NULL logout time becomes DBEngine.DATETIME_NULL_VALUE because the field is
                    // a non-nullable DateTime. LoggedIn and IDAccount have no NULL check, so a
                    // NULL in those columns throws inside the try and ends as a logged
                    // SQL_QUERY_ERROR.
                    outSession.LoggedOut = (objReader.IsDBNull(objReader.GetOrdinal("datLoggedOut"))) ? DBEngine.DATETIME_NULL_VALUE : objReader.GetDateTime(objReader.GetOrdinal("datLoggedOut"));
                    outSession.IDAccount = objReader.GetInt32(objReader.GetOrdinal("intIDAccount"));

                    // The entry uses the session ID both as key and as the last numeric argument,
                    // matching the Get in ReadSessionOwnerAccountID. It goes into the Session
                    // dependency group and expires 30 minutes after this read.
                    _MicroCore.CacheMod.Add(CacheObjectTypes.MicroCoreSession, outSession.IDSession.ToString(), outSession, 0, 0, 0, 0, outSession.IDSession, (int)MicroCoreCacheDependencyGroups.Session, DateTime.Now.AddMinutes(30));
                    intRESULT_STATE = RESULT_STATE.FINISHED;
                }
                else
                    intRESULT_STATE = RESULT_STATE.SQL_QUERY_ERROR;

            }
            catch (Exception CommonException)
            {
                // Errors are written at level 2 here, while the rights checks use level 1.
                _MicroCore.WriteError(CommonException, 2);
                intRESULT_STATE = RESULT_STATE.SQL_QUERY_ERROR;
            }
            finally
            {
                if (objReader != null) objReader.Close();
            }
            return intRESULT_STATE;
        }


        /// <summary>
        /// Provede ziskani AccountID vlastnika dane session
        /// </summary>
        /// <param name="inpSession">Populated structure with session attributes</param>
        /// <param name="outAccountID">Parametr, do ktereho se ulozi ID uctu vlastnika</param>
        /// <returns></returns>
        private RESULT_STATE GetSessionOwnerAccountID(SessionAttributes inpSession, ref Int32 outAccountID)
        {
            outAccountID = inpSession.IDAccount;
            return RESULT_STATE.FINISHED;
        }
    }
}
