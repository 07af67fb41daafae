/*
 * Account data access built on ISObjectModule. It reads an account by username or by provider name
 * and ID, stores, reads and disables new-password requests, and caches AccountData objects. A read
 * runs a stored procedure and fills the output from the first row with AssignObjectSQLData. When
 * that succeeds, it records the column mapping for the procedure. Errors are written through
 * _MicroCore.WriteError and reported as RESULT_STATE values instead of being thrown. The cache
 * overrides store and look up accounts under the account ID turned into a string.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.MicroCore.Users.Accounts
{
    /// <summary>
    /// Modul zajistujici zpracovani datove casti ucetnich zaznamu
    /// </summary>
    public class AccountModule: ISObjectModule 
    {
        #region Konstruktory

        /// <summary>
        /// Konstruktor tridy
        /// </summary>
        /// <param name="inMicroCoreModule">Modul systemu</param>
        public AccountModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule)
        {

        }

        #endregion

        #region Override trid

        protected override RESULT_STATE ProcessStoreObjectError(Exception e)
        {
            // The base result is kept only for exceptions that are not SqlException. Every
            // SqlException is mapped below instead.
            RESULT_STATE   ret = base.ProcessStoreObjectError(e);

            if (e is SqlException)
            {
                // The whole message must match, ignoring case through ToUpper.
                // "duplicatedusername" maps to ACCOUNTALREADYEXIST, but a message with any extra
                // text falls through to SQL_QUERY_ERROR.
                if (((SqlException)e).Message.ToUpper() == "DuplicatedUserName".ToUpper())
                    return RESULT_STATE.ACCOUNTALREADYEXIST;
                else
                    return RESULT_STATE.SQL_QUERY_ERROR;
            }

            return ret;
        }

        #endregion
        #region Rozsireni podminek nacitani

        public RESULT_STATE ReadAccountByUsername(string inpUsername, ref BaseData outAccountData, string ProcedureName)
        {
            RESULT_STATE    retValue = RESULT_STATE.INITIALIZED;
            SqlParameter[] Params  = new SqlParameter[1];
 
            Params[0] = new SqlParameter("@username",System.Data.DbType.AnsiStringFixedLength);
            Params[0].Value = inpUsername;

            SqlDataReader Reader = null;
            try
            {
                // This call uses the ExecuteReader overload without a CommandType, unlike
                // ReadAccountByProvider. Only the first row is used, and no row at all gives
                // ACCOUNTNOTFOUND.
                Reader = _MicroCore.DBEngineMod.ExecuteReader(ProcedureName, Params);
                if (Reader.Read())
                {
                    retValue = AssignObjectSQLData(ref outAccountData, Reader);
                    // The column mapping is recorded only when AssignObjectSQLData returned
                    // FINISHED, and it is given the lowercased procedure name.
                    if (retValue == RESULT_STATE.FINISHED)
                        CreateColumnMapping(Reader, ref outAccountData.Data.ColumnMapping, ProcedureName.ToLower());
                }
                else
                {
                    retValue = RESULT_STATE.ACCOUNTNOTFOUND;
                }

            }
            catch (Exception NetSqlException)
            {
                // Any exception ends as SQL_QUERY_ERROR after being written to the error log,
                // including one thrown by AssignObjectSQLData or CreateColumnMapping.
                _MicroCore.WriteError(NetSqlException);
                retValue = RESULT_STATE.SQL_QUERY_ERROR;
            }
            finally
            {
                // The reader is closed on every path, including after an exception. It is null
                // only if ExecuteReader threw or returned null.
                if (Reader != null)
                    Reader.Close();
            }

            return retValue;
        }

        public RESULT_STATE ReadAccountByProvider(string inpProviderName, short inpProviderID, ref BaseData outAccountData, string ProcedureName)
        {
            RESULT_STATE retValue = RESULT_STATE.INITIALIZED;
            SqlParameter[] Params = new SqlParameter[2];

            Params[0] = new SqlParameter("@strProviderName", System.Data.DbType.AnsiStringFixedLength);
            Params[0].Value = inpProviderName;

            Params[1] = new SqlParameter("@intProviderID", System.Data.DbType.Int16);
            Params[1].Value = inpProviderID;

            SqlDataReader Reader = null;
            try
            {
                // Same flow as ReadAccountByUsername, but the lookup uses the provider name and
                // numeric ID, and CommandType.StoredProcedure is given explicitly.
                Reader = _MicroCore.DBEngineMod.ExecuteReader(CommandType.StoredProcedure, ProcedureName, Params);
                if (Reader.Read())
                {
                    retValue = AssignObjectSQLData(ref outAccountData, Reader);
                    if (retValue == RESULT_STATE.FINISHED)
                        CreateColumnMapping(Reader, ref outAccountData.Data.ColumnMapping, ProcedureName.ToLower());
                }
                else
                {
                    retValue = RESULT_STATE.ACCOUNTNOTFOUND;
                }

            }
            catch (Exception NetSqlException)
            {
                _MicroCore.WriteError(NetSqlException);
                retValue = RESULT_STATE.SQL_QUERY_ERROR;
            }
            finally
            {
                if (Reader != null)
                    Reader.Close();
            }

            return retValue;
        }

        #endregion

        #region Zapisovani pozadavku na nove heslo

        public RESULT_STATE WriteRequestForNewPassword(string Code, int IDAccount)
        {
            RESULT_STATE retValue = RESULT_STATE.INITIALIZED;
            SqlParameter[] Params = new SqlParameter[2];

            Params[0] = new SqlParameter("@strNewPasswordCode", System.Data.DbType.AnsiStringFixedLength);
            Params[0].Value = Code;

            Params[1] = new SqlParameter("@intIDAccount", System.Data.DbType.Int32);
            Params[1].Value = IDAccount;

            try
            {
                _MicroCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "sp_write_Account_RequestNewPassw", Params);
                // FINISHED means only that the procedure ran without an exception; nothing is read
                // back.
                retValue = RESULT_STATE.FINISHED;

            }
            catch (Exception e)
            {
                _MicroCore.WriteError(e);
                retValue = RESULT_STATE.SQL_QUERY_ERROR;
            }

            return retValue;
        }

        public RESULT_STATE ReadRequestForNewPassword(int IDAccount, out string Code, out DateTime Deadline)
        {
            RESULT_STATE retValue = RESULT_STATE.INITIALIZED;
            SqlParameter[] Params = new SqlParameter[1];
            
            Params[0] = new SqlParameter("@intIDAccount", System.Data.DbType.Int32);
            Params[0].Value = IDAccount;

            // The out values are set before the try so they hold their defaults on every path.
            // That covers a missing row, where the result stays INITIALIZED, and a failed query.
            Deadline = DateTime.MinValue;
            Code = string.Empty;

            SqlDataReader Reader = null;
            try
            {
                Reader = _MicroCore.DBEngineMod.ExecuteReader(CommandType.StoredProcedure, "sp_read_Account_RequestNewPassw", Params);
                if (Reader.Read())
                {
                    // Column 0 is the code and column 1 the deadline. A NULL in either becomes
                    // String.Empty or DateTime.MinValue, and the result is still FINISHED.
                    Code = (Reader.IsDBNull(0) ? String.Empty : Reader.GetString(0));
                    Deadline = (Reader.IsDBNull(1) ? DateTime.MinValue : Reader.GetDateTime(1));
                    retValue = RESULT_STATE.FINISHED;
                }

            }
            catch (Exception e)
            {
                _MicroCore.WriteError(e);
                retValue = RESULT_STATE.SQL_QUERY_ERROR;
            }
            finally
            {
                if (Reader != null)
                    Reader.Close();
            }

            return retValue;
        }

        public RESULT_STATE DisableRequestForNewPassword(int IDAccount)
        {
            RESULT_STATE retValue = RESULT_STATE.INITIALIZED;
            SqlParameter[] Params = new SqlParameter[1];

            Params[0] = new SqlParameter("@intIDAccount", System.Data.DbType.Int32);
            Params[0].Value = IDAccount;

            try
            {
                // As with writing a request, FINISHED means only that
                // sp_disable_Account_RequestNewPassw did not throw.
                _MicroCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "sp_disable_Account_RequestNewPassw", Params);
                retValue = RESULT_STATE.FINISHED;
            }
            catch (Exception e)
            {
                _MicroCore.WriteError(e);
                retValue = RESULT_STATE.SQL_QUERY_ERROR;
            }

            return retValue;
        }

        #endregion

        protected override RESULT_STATE AssignFromCache(Int32 inpKeyID, ref BaseData outData)
        {
            // outData is cleared first, and FINISHED is returned on both a hit and a miss, so the
            // caller must test outData for null. An entry that is not AccountData also counts as a
            // miss. Example: ID 42 is looked up under the key "42".
            outData = null;
            Object CachedObject = _MicroCore.CacheMod.Get(CacheObjectTypes.MicroCoreAccount, inpKeyID.ToString());
            if (CachedObject != null && CachedObject is AccountData)
            {
                outData = ((AccountData)CachedObject);
            }
             
            return RESULT_STATE.FINISHED;
        }

        protected override RESULT_STATE SaveToCache(Int32 inpKeyID, BaseData inpData)
        {
            // Uses the same cache type and the same ToString key as AssignFromCache, so the two
            // must change together. The entry expires 20 minutes after the local current time.
            _MicroCore.CacheMod.Add(CacheObjectTypes.MicroCoreAccount, inpKeyID.ToString(),
                    inpData, 0, 0, 0, 0, 0, 7, System.DateTime.Now.AddMinutes(20));

            return RESULT_STATE.FINISHED;
        }
    }
}
