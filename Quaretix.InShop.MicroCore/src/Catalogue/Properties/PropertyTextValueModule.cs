/*
 * Defines the records for a property text value and for one language's text of it, plus a module
 * that writes them through stored procedures. Each public Add method forwards to a private Store
 * method. That method runs a procedure through DBEngineMod.ExecuteNonQuery and turns the outcome
 * into a RESULT_STATE code. A normal return gives FINISHED. An exception is logged through
 * LogObjectMod as a high-priority MicroCore error and gives SQL_QUERY_ERROR.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.MicroCore.Catalogue.Properties
{
    /// <summary>
    /// Both ID fields start at Int32.MinValue. A freshly built instance therefore reports that
    /// value as its primary key until SetPrimaryKey or other code assigns one. ValueType starts at
    /// 0.
    /// </summary>
    [Serializable]
    public class PropertyTextValueAttributes : ISObjectBaseAttributes
    {
        public int IDPropertyTextValue = Int32.MinValue;
        public int IDProperty = Int32.MinValue;
        public Int16 ValueType = 0;

        // Mandatory methods implementation.
        override public int GetPrimaryKey()
        {
            // IDPropertyTextValue serves as the primary key, and SetPrimaryKey writes the same
            // field, so the key and the field never differ.
            return IDPropertyTextValue;
        }

        override public void SetPrimaryKey(int Value)
        {
            IDPropertyTextValue = Value;
        }
    }
    
    /// <summary>
    /// Holds one language's text for a text value. IDRow is its own key, and IDPropertyTextValue
    /// and IDLanguage link it to the parent value and the language. Unlike
    /// PropertyTextValueAttributes, it derives from BaseAttributes and is not marked Serializable.
    /// </summary>
    public class PropertyTextValueLangAttributes : BaseAttributes
    {
        public int IDRow = Int32.MinValue;
        public string Value = String.Empty;
        public int IDLanguage = Int32.MinValue;
        public int IDPropertyTextValue = Int32.MinValue;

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
	/// Holds no state of its own; every database call goes through the inherited _MicroCore.
	/// </summary>
	public class PropertyTextValueModule : BaseModule
	{
        public PropertyTextValueModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule)
		{
		}

        /// <summary>
        /// Returns whatever StorePropertyTextValue reports. outPropertyTextValueID is only passed through.
        /// </summary>
        public int AddPropertyTextValueToPropertyRequest(int inpPropertyID, PropertyTextValueAttributes inpPropertyTextValue, ref int outPropertyTextValueID)
		{
		    int outResult = (int)RESULT_STATE.FAILED;

            outResult = StorePropertyTextValue(inpPropertyID, inpPropertyTextValue, ref outPropertyTextValueID);

		    
		    return outResult;
		}

        private int StorePropertyTextValue(int inpPropertyID, PropertyTextValueAttributes inpPropertyTextValue, ref int outPropertyTextValueID)
        {
            int outResult = (int)RESULT_STATE.FAILED; 
            SqlParameter [] paramsField = new SqlParameter[2];

        //.................... create database record ...............................
            try
            {
                // The int that ExecuteNonQuery returns is discarded. Any return without an
                // exception counts as success, whatever the number of rows affected.
                _MicroCore.DBEngineMod.ExecuteNonQuery("sp_create_PropertyTextValue", paramsField);
                outResult = (int)RESULT_STATE.FINISHED;
            }
            catch (Exception e)
            {
                // The exception is logged before the code is set. The caller sees only
                // SQL_QUERY_ERROR, while the exception's source and message go to the MicroCore
                // log file.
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
        /// Returns whatever the store step reports, and only passes the out ID on.
        /// </summary>
        public int AddLangAttrsToPropTextValueReq(int inpLanguageID, int inpPropertyTextValueID, PropertyTextValueLangAttributes inpPropertyTextValueLangAttrs, ref int outPropertyTextValueLangAttrsID)
        {
            int outResult = (int)RESULT_STATE.FAILED;

            outResult = StorePropertyTextValueLangAttrs(inpLanguageID, inpPropertyTextValueID, inpPropertyTextValueLangAttrs, ref outPropertyTextValueLangAttrsID);
            
            return outResult;

        }

        private int StorePropertyTextValueLangAttrs(int inpLanguageID, int inpPropertyTextValueID, PropertyTextValueLangAttributes inpPropertyTextValueLangAttrs, ref int outPropertyTextValueLangAttrsID)
        {
            int outResult = (int)RESULT_STATE.FAILED;
            SqlParameter[] paramsField = new SqlParameter[1];

            // The text goes out as DbType.AnsiStringFixedLength, a non-Unicode fixed-length string
            // type. Characters outside the server's code page are not kept as typed.
            paramsField[0] = new SqlParameter("@value", DbType.AnsiStringFixedLength);
            paramsField[0].Value = inpPropertyTextValueLangAttrs.Value;

            //.................... create database record ...............................
            try
            {
                // As in StorePropertyTextValue, success means only that the procedure returned
                // without raising. The affected-row count is not checked.
                _MicroCore.DBEngineMod.ExecuteNonQuery("sp_create_PropertyTextValueLangAttrs", paramsField);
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

	}
}
