/*
 * Database work for IS objects: reading and checking object versions, storing an object through a
 * procedure the caller names, reading one by external ID within a nest, and saving change records.
 * Each public method builds an SqlParameter array, runs it through _MicroCore.DBEngineMod and
 * turns the outcome into a RESULT_STATE rather than letting the database exception escape. Store
 * failures are classified by the overridden ProcessStoreObjectError. Read failures are logged
 * through _MicroCore.WriteError. The external-ID read is split into three virtual steps so that
 * derived modules can hook in at any level.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.MicroCore.Bases
{
	public class ISObjectModule: BaseModule
	{
        public const string STOREPROC_GETISOBJECTVERSION = "sp_get_VersionID";
        public const string STOREPROC_CHECKISOBJECTVERSION = "sp_check_VersionID";
        /// <summary>
        /// This is compared with an upper-cased server message, so it must stay upper case to ever
        /// match.
        /// </summary>
        public const string SQLERROR_OLDVERSION_MESSAGE = "OLDVERSION";

		public ISObjectModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule)
		{
		}

		/// <summary>
		/// Maps a failed store call to a state. For any SqlException the base result is replaced: a
		/// message equal to DuplicatedStrExternalID, ignoring case, gives DUPLICATEDEXTERNALID, and
		/// every other SQL error gives SQL_QUERY_ERROR. Other exceptions keep the state the base
		/// class chose.
		/// </summary>
		protected override RESULT_STATE ProcessStoreObjectError(Exception e)
		{
			RESULT_STATE result = base.ProcessStoreObjectError(e);
			if (e is SqlException)
			{
				// The whole message must match, so a message such as "DuplicatedStrExternalID in
				// table" falls through to SQL_QUERY_ERROR.
				if(((SqlException)e).Message.ToUpper() == "DuplicatedStrExternalID".ToUpper())
					return RESULT_STATE.DUPLICATEDEXTERNALID;
				else
					return RESULT_STATE.SQL_QUERY_ERROR;

			}
			else
				return result;
		}

        /// <summary>
        /// Runs the version check for an object and version, and a run with no server error counts
        /// as FINISHED. The error is logged before it is classified, so an OLDVERSION outcome is
        /// also written as an error.
        /// </summary>
        public RESULT_STATE CheckObjectVersion(int inpIDISObject, int inpVersionID)
        {
            RESULT_STATE returnState = RESULT_STATE.INITIALIZED;

            SqlParameter[] parameters = new SqlParameter[2];

            parameters[0] = new SqlParameter("@intIDISObject", DbType.Int32);
            parameters[0].Value = inpIDISObject;

            parameters[1] = new SqlParameter("@intVersionID", DbType.Int32);
            parameters[1].Value = inpVersionID;

            try
            {
                _MicroCore.DBEngineMod.ExecuteNonQuery(ISObjectModule.STOREPROC_CHECKISOBJECTVERSION, parameters);
                returnState = RESULT_STATE.FINISHED;
            }
            catch (Exception e)
            {
                _MicroCore.WriteError(e, 1);
                
                if (e is SqlException)
                {
                    // For example, "OldVersion" upper-cases to OLDVERSION and matches, while
                    // "OLDVERSION 3" does not and gives SQL_QUERY_ERROR.
                    if (((SqlException)e).Message.ToUpper() == ISObjectModule.SQLERROR_OLDVERSION_MESSAGE)
                        returnState = RESULT_STATE.OLDVERSION;
                    else
                        returnState = RESULT_STATE.SQL_QUERY_ERROR;
                }
                else
                    returnState = RESULT_STATE.SQL_QUERY_ERROR;
            }

            return returnState;
        }

		#region StoreObject methods
		/// <summary>
		/// Stores an object through the named procedure and returns the new version. Parameters
		/// come from CreateSqlParams over the mapped columns. If that call does not return
		/// FINISHED, its state is returned, nothing is executed and VersionID stays -1. A database
		/// failure also leaves -1 and goes to the virtual ProcessStoreObjectError.
		/// </summary>
		public RESULT_STATE UpdateISObjectRequest(BaseData inpObjectData, System.Collections.Generic.List<MappedColumn> columns, string StoreProcedure, out int VersionID)
		{
			VersionID = -1;
			SqlParameter[] parameters = null;
			RESULT_STATE returnState = CreateSqlParams(inpObjectData, columns, out parameters);

			if (returnState == RESULT_STATE.FINISHED)
			{
				try
				{
					// Convert.ToInt32 turns a null scalar into 0, so a procedure that returns
					// nothing still yields FINISHED with VersionID 0.
					VersionID = Convert.ToInt32(_MicroCore.DBEngineMod.ExecuteScalar(CommandType.StoredProcedure, StoreProcedure, parameters));
					returnState = RESULT_STATE.FINISHED;
				}
				catch (Exception e)
				{
					returnState = ProcessStoreObjectError(e);
				}
			}

			return returnState;
		}

        /// <summary>
        /// Reads an object's current version. A null scalar gives DBITEMNOTEXISTS, and an exception
        /// is logged and gives SQL_QUERY_ERROR; both leave outVersionID at -1.
        /// </summary>
        public RESULT_STATE GetObjectVersion(int inpIDISObject, out int outVersionID)
        {
            RESULT_STATE returnState = RESULT_STATE.INITIALIZED;
            outVersionID = -1;

            SqlParameter[] parameters = new SqlParameter[1];

            parameters[0] = new SqlParameter("@intIDISObject", DbType.Int32);
            parameters[0].Value = inpIDISObject;

            try
            {
                object version = _MicroCore.DBEngineMod.ExecuteScalar(ISObjectModule.STOREPROC_GETISOBJECTVERSION, parameters);
                if (version != null)
                {
                    // Convert.ToInt32 throws on DBNull, so a NULL version ends in the catch as
                    // SQL_QUERY_ERROR, not DBITEMNOTEXISTS.
                    outVersionID = Convert.ToInt32(version);
                    returnState = RESULT_STATE.FINISHED;
                }
                else
                    returnState = RESULT_STATE.DBITEMNOTEXISTS;
            }
            catch (Exception e)
            {
                _MicroCore.WriteError(e, 1);
                returnState = RESULT_STATE.SQL_QUERY_ERROR;
            }

            return returnState;
        }
		#endregion

		#region ReadObject methods

        /// <summary>
        /// This method and ReadObjectDataByExternalID only forward the call; each is virtual so a
        /// derived module can add work at that level before ReadFromDBByExternalID runs.
        /// </summary>
        public virtual RESULT_STATE ReadObjectRequestByExternalID(string inpExternalID, int inpNestID, ref BaseData outData, string ProcedureName)
        {
            return ReadObjectDataByExternalID(inpExternalID, inpNestID, ref outData, ProcedureName);
        }

        protected virtual RESULT_STATE ReadObjectDataByExternalID(string inpExternalID, int inpNestID, ref BaseData outData, string ProcedureName)
        {
            return ReadFromDBByExternalID(inpExternalID, inpNestID, ref outData, ProcedureName);
        }

        /// <summary>
        /// Copies the first row returned for an external ID and nest into outData. No row gives
        /// DBITEMNOTEXISTS, and the reader is closed in finally on every path.
        /// </summary>
        protected virtual RESULT_STATE ReadFromDBByExternalID(string inpExternalID, int inpNestID, ref BaseData outData, string ProcedureName)
        {
            RESULT_STATE returnState = RESULT_STATE.INITIALIZED;

            SqlParameter[] parameters = new SqlParameter[2];

            parameters[0] = new SqlParameter("@ExternalID", DbType.String);
            parameters[0].Value = inpExternalID;

            parameters[1] = new SqlParameter("@NestID", DbType.Int32);
            parameters[1].Value = inpNestID;


            SqlDataReader reader = null;

            try
            {
                reader = _MicroCore.DBEngineMod.ExecuteReader(ProcedureName, parameters);

                if (reader.Read())
                {
                    returnState = AssignObjectSQLData(ref outData, reader);

                    // The mapping is built whatever state AssignObjectSQLData returned, and that
                    // state is what the method returns. A null outData.Data throws here and ends
                    // as SQL_QUERY_ERROR.
                    CreateColumnMapping(reader, ref outData.Data.ColumnMapping, ProcedureName.ToLower());
                }
                else
                {
                    returnState = RESULT_STATE.DBITEMNOTEXISTS;
                }
            }
            catch (Exception e)
            {
                _MicroCore.WriteError(e, 1);
                returnState = RESULT_STATE.SQL_QUERY_ERROR;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return returnState;
        }
		#endregion

		/// <summary>
		/// Sends one change record to exch_sp_save_objectchanges. The SqlParameter(name, value)
		/// form lets ADO.NET infer each type from its value. Any exception is dropped without
		/// logging and reported as SQL_QUERY_ERROR.
		/// </summary>
		public RESULT_STATE SaveObjectChanges(int PrimaryKey, int ISObjectType, int SaveState, int IDISObject, string ExternalID, string Props, string States, string ConfigName)
		{
			RESULT_STATE returnState;
			SqlParameter[] parameters = new SqlParameter[8];

			parameters[0] = new SqlParameter("@intIDObject", PrimaryKey);
			parameters[1] = new SqlParameter("@intISObjectType", ISObjectType);
			parameters[2] = new SqlParameter("@intIDISobject", IDISObject);
			parameters[3] = new SqlParameter("@intSaveState", SaveState);
			parameters[4] = new SqlParameter("@strProps", Props);
			parameters[5] = new SqlParameter("@strPropStates", States);
            parameters[6] = new SqlParameter("@strExternalID", ExternalID);
            parameters[7] = new SqlParameter("@strConfigName", ConfigName);

			try
			{
				_MicroCore.DBEngineMod.ExecuteNonQuery("exch_sp_save_objectchanges", parameters);
				returnState = RESULT_STATE.FINISHED;
			}
			catch (Exception)
			{
				returnState = RESULT_STATE.SQL_QUERY_ERROR;
			}

			return returnState;
		}
	}
}
