/*
 * Defines the records for a language-dependent item and for its per-language name and description.
 * LangDependantModule reads and writes them through stored procedures on DBEngineMod.
 * StoreLanguageDependantData creates the parent row and yields its new ID from the procedure's
 * scalar result, and that ID is what AddLangAttrsToLangDependant takes to store one language's
 * texts. ReadLangAttributes loads one row for a language and parent through a caller-named
 * procedure and fills in column mappings. Each database call turns an exception into
 * SQL_QUERY_ERROR after logging it.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.MicroCore
{
    /// <summary>
    /// One language's name, description and Disabled flag for a language-dependent item. IDRow is
    /// its key, and IDLanguageDependant links it to the parent. StoreLanguageAttrs sends only Name,
    /// Description and Disabled from this record and takes both IDs from its own parameters.
    /// </summary>
    public class LanguageAttrsAttributes : BaseAttributes
    {
        public int IDRow = Int32.MinValue;
        public string Name = String.Empty;
        public string Description = String.Empty;
        public int IDLanguage = Int32.MinValue;
        public int IDLanguageDependant = Int32.MinValue;
        public bool Disabled = false;

        // Mandatory methods implementation.
        override public int GetPrimaryKey()
        {
            return IDRow;
        }

        override public void SetPrimaryKey(int Value)
        {
            IDRow = Value;
        }
    }

    /// <summary>
    /// Parent record whose only field is its own key. The per-language rows point to it through
    /// IDLanguageDependant.
    /// </summary>
    public class LanguageDependantAttributes : BaseAttributes
    {
        public int IDLanguageDependant = Int32.MinValue;

        // Mandatory methods implementation.
        override public int GetPrimaryKey()
        {
            return IDLanguageDependant;
        }

        override public void SetPrimaryKey(int Value)
        {
            IDLanguageDependant = Value;
        }
    }

	public class LangDependantModule : BaseModule
	{
        public LangDependantModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule)
		{
		}

        /// <summary>
        /// Returns FINISHED only when the procedure yields a row and AssignObjectSQLData reports
        /// FINISHED for it. An empty result gives DBITEMNOTEXISTS, and any exception gives
        /// SQL_QUERY_ERROR. ProcedureName comes from the caller, so this one method serves any
        /// procedure that takes these two parameters.
        /// </summary>
        public RESULT_STATE ReadLangAttributes(int inpIDLanguage, int inpIDLanguageDependant, ref BaseData outData, string ProcedureName)
		{
            // INITIALIZED never reaches the caller on a normal run, because the found branch, the
            // not-found branch and the catch each assign a result.
            RESULT_STATE outResult = RESULT_STATE.INITIALIZED;
	
	        SqlParameter [] paramsField = new SqlParameter[2];
	        
	        paramsField[0] = new SqlParameter("@intIDLanguage",DbType.AnsiStringFixedLength	);
	        paramsField[0].Value = inpIDLanguage;

	        paramsField[1] = new SqlParameter("@intIDLanguageDependant",DbType.AnsiStringFixedLength	);
	        paramsField[1].Value = inpIDLanguageDependant;

	        SqlDataReader dr = null;
	        try
	        {
		        dr = _MicroCore.DBEngineMod.ExecuteReader(ProcedureName,paramsField);

		        // Only the first row is consumed; further rows from the procedure are ignored.
		        if (dr.Read())
		        {
                    outResult = AssignObjectSQLData(ref outData, dr);
			        // The mapping is built only after a successful assignment. It is given the
			        // lower-cased procedure name, so "SP_Read_X" and "sp_read_x" pass the same
			        // string.
			        if (outResult == RESULT_STATE.FINISHED) CreateColumnMapping(dr, ref outData.Data.ColumnMapping, ProcedureName.ToLower());
                }
                else
                {
                    outResult = RESULT_STATE.DBITEMNOTEXISTS;
                }
    			
	        }
	        catch (Exception err)
	        {
		        // Logged through MicroCore.WriteError, unlike the store methods, which build a
		        // MessageLogRequest themselves.
		        _MicroCore.WriteError(err,(int)LogPriority.High);
		        outResult = RESULT_STATE.SQL_QUERY_ERROR;
	        }
	        finally
	        {
		        // Closes the reader on every path, including when Read, the assignment or the
		        // mapping throws. dr is still null if ExecuteReader itself failed, hence the
		        // check.
		        if (dr != null) dr.Close();
	        }

	        return outResult;
		}

        /// <summary>
        /// The split result is ignored, and the method returns what the store step
        /// reports.
        /// </summary>
        public int StoreLanguageDependantData(LangDependantData inpLangDependantData, ref int outLangDependantID)
        {
            LanguageDependantAttributes LanguageDependant = new LanguageDependantAttributes();
            int outResult = (int)RESULT_STATE.FAILED; 

            SplitLanguageDependantData(inpLangDependantData, ref LanguageDependant);

            outResult = StoreLanguageDependant(LanguageDependant, ref outLangDependantID);
            
            return outResult;
        }

        /// <summary>
        /// Creates the parent row through a procedure called with an empty parameter array and
        /// takes the new ID from the procedure's scalar result.
        /// </summary>
        private int StoreLanguageDependant(LanguageDependantAttributes inpLanguageDependant, ref int outLangDependantID)
        {
            int outResult = (int)RESULT_STATE.FAILED; 
            SqlParameter [] paramsField = new SqlParameter[0];

        //.................... create database record ...............................
            try
            {
                // Convert.ToInt32 turns a null scalar into 0, and the call still reports FINISHED
                // with ID 0. A DBNull or non-numeric value throws instead, which ends in
                // SQL_QUERY_ERROR and leaves outLangDependantID as passed in.
                outLangDependantID = Convert.ToInt32(_MicroCore.DBEngineMod.ExecuteScalar("sp_create_LanguageDependant", paramsField));
                outResult = (int)RESULT_STATE.FINISHED;
            }
            catch (Exception e)
            {
                MessageLogRequest msgRequest = new MessageLogRequest();

                msgRequest.Description = e.Source;
                msgRequest.Message = e.Message;
                msgRequest.Priority = (int)LogPriority.High;
                msgRequest.LogFileID = LogFileIdentifier.MicroCore;
                msgRequest.RequestType = LogRequestType.Error;

                _MicroCore.LogObjectMod.WriteMessage(msgRequest);

                outResult = (int)RESULT_STATE.SQL_QUERY_ERROR;
            }


            return outResult;
        }

        /// <summary>
        /// Runs the split and update steps in that order and returns the FAILED code it starts
        /// with. Neither step's result is read.
        /// </summary>
        public int UpdateLanguageDependantData(LangDependantData inpLangDependantData)
        {
            LanguageDependantAttributes LanguageDependant = new LanguageDependantAttributes();
            int outResult = (int)RESULT_STATE.FAILED; 

            SplitLanguageDependantData(inpLangDependantData, ref LanguageDependant);

        UpdateLanguageDependant(LanguageDependant);

            return outResult;
        }

        private int UpdateLanguageDependant(LanguageDependantAttributes inpLanguageDependant)
        {
            int outResult = (int)RESULT_STATE.FAILED; 

            return outResult;
        }

        /// <summary>
        /// Returns what DeleteLanguageDependant reports.
        /// </summary>
        public int DeleteLanguageDependantData(int inpLangDependantID)
        {
            int outResult = (int)RESULT_STATE.FAILED; 

            outResult = DeleteLanguageDependant(inpLangDependantID);

            return outResult;
        }

        /// <summary>
        /// Deletes the record through sp_delete_LanguageDependant, not forced.
        /// </summary>
        private int DeleteLanguageDependant(int inpLangDependantID)
        {
            int outResult = (int)RESULT_STATE.FAILED; 

            // The force flag is fixed to false here, so no caller can request a forced delete
            // through this path.
            SqlParameter [] paramsField = new SqlParameter[2];
            paramsField[0] = new SqlParameter("@intIDLanguageDependant", DbType.Int32);
            paramsField[0].Value = inpLangDependantID;
            paramsField[1] = new SqlParameter("@bitforceDelete", DbType.Boolean);
            paramsField[1].Value = false;

        //.................... delete database record ...............................
            try
            {
                // Success means the procedure returned without raising. Whether a row was removed
                // is not checked, so an ID with no row still reports FINISHED unless the procedure
                // itself raises.
                _MicroCore.DBEngineMod.ExecuteNonQuery("sp_delete_LanguageDependant", paramsField);
                outResult = (int)RESULT_STATE.FINISHED;
            }
            catch (Exception e)
            {
                MessageLogRequest msgRequest = new MessageLogRequest();

                msgRequest.Description = e.Source;
                msgRequest.Message = e.Message;
                msgRequest.Priority = (int)LogPriority.High;
                msgRequest.LogFileID = LogFileIdentifier.MicroCore;
                msgRequest.RequestType = LogRequestType.Error;

                _MicroCore.LogObjectMod.WriteMessage(msgRequest);

                outResult = (int)RESULT_STATE.SQL_QUERY_ERROR;
            }

            return outResult;
        }

        /// <summary>
        /// Returns what StoreLanguageAttrs reports.
        /// </summary>
        public int AddLangAttrsToLangDependant(int inpLangDependantID, LanguageAttrsAttributes inpLanguageAttrs, int inpLanguageID)
		{
		    int outResult = (int)RESULT_STATE.FAILED;

            outResult = StoreLanguageAttrs(inpLangDependantID, inpLanguageAttrs, inpLanguageID);

		    return outResult;
		}

        /// <summary>
        /// Sends Name, Description and Disabled with inpLanguageID and inpLangDependantID, in the
        /// procedure's order.
        /// </summary>
        private int StoreLanguageAttrs(int inpLangDependantID, LanguageAttrsAttributes inpLanguageAttrs, int inpLanguageID)
        {
            int outResult = (int)RESULT_STATE.FAILED; 
            // IDRow and the record's own IDLanguage and IDLanguageDependant fields are never read.
            // The method parameters supply both IDs, so values in the record's copies have no
            // effect on the stored row.
            SqlParameter [] paramsField = new SqlParameter[5];

            paramsField[0] = new SqlParameter("@name", DbType.AnsiStringFixedLength);
            paramsField[0].Value = inpLanguageAttrs.Name;

            paramsField[1] = new SqlParameter("@description", DbType.AnsiStringFixedLength);
            paramsField[1].Value = inpLanguageAttrs.Description;

            paramsField[2] = new SqlParameter("@intIDLanguage", DbType.Int32);
            paramsField[2].Value = inpLanguageID;

            paramsField[3] = new SqlParameter("@intIDLanguageDependant", DbType.Int32);
            paramsField[3].Value = inpLangDependantID;

            paramsField[4] = new SqlParameter("@bitDisabled", DbType.Boolean);
            paramsField[4].Value = inpLanguageAttrs.Disabled;

            //.................... create database record ...............................
            try
            {
                // Any error the procedure raises becomes SQL_QUERY_ERROR. The specific SQL message
                // is kept only in the log entry below.
                _MicroCore.DBEngineMod.ExecuteNonQuery("sp_create_LanguageAttrs", paramsField);
                outResult = (int)RESULT_STATE.FINISHED;
            }
            catch (Exception e)
            {
                MessageLogRequest msgRequest = new MessageLogRequest();

                msgRequest.Description = e.Source;
                msgRequest.Message = e.Message;
                msgRequest.Priority = (int)LogPriority.High;
                msgRequest.LogFileID = LogFileIdentifier.MicroCore;
                msgRequest.RequestType = LogRequestType.Error;

                _MicroCore.LogObjectMod.WriteMessage(msgRequest);

                outResult = (int)RESULT_STATE.SQL_QUERY_ERROR;
            }


            return outResult;
        }

        /// <summary>
        /// Returns FAILED and leaves outLanguageDependant as the caller passed it. Both callers
        /// discard this result.
        /// </summary>
        private int SplitLanguageDependantData(LangDependantData inpLangDependantData, ref LanguageDependantAttributes outLanguageDependant)
        {
            int outResult = (int)RESULT_STATE.FAILED;

            return outResult;
        }
	}
}
