/*
 * Reads and writes rights records for a rights holder, function class and ISObject through stored
 * procedures run by the core's database engine. ReadByBindEntities runs a procedure named by the
 * caller with three IDs, fills outData from the first row and reports a RESULT_STATE. The store,
 * get and update methods call fixed procedures and return plain int codes. ReadByBindEntities
 * reports exceptions through the core's error writer, while the other three build a message log
 * request. The methods share no state besides the core, and none needs to be called before
 * another.
 */
using System;
using System.Data;
using Quaretix.InShop.MicroCore.Users.Rights;
using Quaretix.InShop.MicroCore.Bases;
using System.Data.SqlClient;
using Quaretix.InShop.Misc.Logging;



namespace Quaretix.InShop.MicroCore.Users.Rights
{
	public class RightsToISObjectModule : BaseModule
	{
		public RightsToISObjectModule(MicroCoreModule inMicroCoreModule)
			: base(inMicroCoreModule)
		{
		}

		/// <summary>
		/// Only the first row is read, and any further rows are ignored. Result becomes the value
		/// from AssignObjectSQLData, DBITEMNOTEXISTS when there is no row, or SQL_QUERY_ERROR for
		/// any exception, including one thrown while the column mapping is built.
		/// </summary>
		public RESULT_STATE ReadByBindEntities(int RightHolderID, int FunctionClassID, int IDISObject,
												  ref BaseData outData, string ProcedureName)
		{
			// outData stays null unless a row is read.
			outData = null;
			RESULT_STATE Result = RESULT_STATE.INITIALIZED;


			// The values below are set by index, so positions 0, 1 and 2 must stay in this name
			// order.
			SqlParameter[] _SqlParameters = new SqlParameter[]
			{
				new SqlParameter("@intIDRightHolder",DbType.AnsiStringFixedLength),
				new SqlParameter("@intIDFunctionClass", DbType.AnsiStringFixedLength),
				new SqlParameter("@intIDISObject",DbType.AnsiStringFixedLength)
			};

			_SqlParameters[0].Value = RightHolderID;
			_SqlParameters[1].Value = FunctionClassID;
			// Int32.MinValue for the object ID is sent as DBNull.
			_SqlParameters[2].Value = (IDISObject != System.Int32.MinValue) ? (object)IDISObject : (System.DBNull.Value);

			SqlDataReader _SqlDataReader = null;

			try
			{

				// The procedure name comes from the caller, so the same lookup can run against any
				// procedure that takes these three parameter names.
				_SqlDataReader = _MicroCore.DBEngineMod.ExecuteReader(ProcedureName, _SqlParameters);

				// checking result of operation
				if (_SqlDataReader.Read())
				{
					// AssignObjectSQLData decides the state. Any result other than FINISHED skips
					// the column mapping but is still returned.
					Result = AssignObjectSQLData(ref outData, _SqlDataReader);

					// Column mapping is built only after a successful assignment, keyed by the
					// lower-cased procedure name.
					if (Result == RESULT_STATE.FINISHED)
						CreateColumnMapping(_SqlDataReader, ref outData.Data.ColumnMapping,
							ProcedureName.ToLower());
				}
				else
				{
					Result = RESULT_STATE.DBITEMNOTEXISTS;
				}

			}
			catch (Exception e)
			{
				// The exception goes to the core's error writer with 1 as its second argument
				// before the state is set.
				_MicroCore.WriteError(e, 1);
				Result = RESULT_STATE.SQL_QUERY_ERROR;
			}
			finally
			{
				// close _SqlDataReader if initialized
				if (_SqlDataReader != null)
					_SqlDataReader.Close();
			}

			return Result;
		}

		// uložení
		public int StoreRightsToISObject (int inpISObjectID,
										int inpRightsHolderID,
										RightsToISObject inpRightsToISObject,
										ref int outRightsToISObjectID)
		{
			// Codes used here: 4 on success, 1 on a logged SQL error, 0 never returned.
			int Result = 0;

			// paremetry procedury
			SqlParameter[] _SqlParameters = new SqlParameter[]
			{
				new SqlParameter("@EXECUTE",DbType.Int16),
				new SqlParameter("@ACCESS", DbType.Int16),
				new SqlParameter("@READ",	DbType.Int16),
				new SqlParameter("@CHANGE",DbType.Int16),
				new SqlParameter("@CHANGE_RIGHTS",DbType.Int16),
				new SqlParameter("@WRITE", DbType.Int16),
				new SqlParameter("@DELETE",DbType.Int16)
			};

			// Flags are copied in the same positions as the parameter array, with CHANGERIGHTS
			// going to @CHANGE_RIGHTS.
			_SqlParameters[0].Value = inpRightsToISObject.EXECUTE;
			_SqlParameters[1].Value = inpRightsToISObject.ACCESS;
			_SqlParameters[2].Value = inpRightsToISObject.READ;
			_SqlParameters[3].Value = inpRightsToISObject.CHANGE;
			_SqlParameters[4].Value = inpRightsToISObject.CHANGERIGHTS;
			_SqlParameters[5].Value = inpRightsToISObject.WRITE;
			_SqlParameters[6].Value = inpRightsToISObject.DELETE;
			
			try
			{
				// The affected-row count is not checked, so success here means only that no
				// exception was thrown.
				_MicroCore.DBEngineMod.ExecuteNonQuery("sp_create_RightsToISObject",
															_SqlParameters);

				Result = 4;
			}
			catch (Exception e)
			{
				// Errors go to the SQL log at priority 1 with source and message; no rollback
				// happens here.
				MessageLogRequest _MessageLogRequest = new MessageLogRequest();
				_MessageLogRequest.Description = e.Source;
				_MessageLogRequest.Message = e.Message;
				_MessageLogRequest.Priority = 1;
				_MessageLogRequest.LogFileID = LogFileIdentifier.DatabaseLayer;
				_MessageLogRequest.RequestType = LogRequestType.Error;

				_MicroCore.LogObjectMod.WriteMessage(_MessageLogRequest);

				Result = 1;
			}


			return Result;
		}

		// čtení
		public int GetRightsToISObject(int inpISObjectID,
										int inpRightsHolderID,
										ref RightsToISObject outRightsToISObject)
		{
			// Both paths overwrite this value: 4 after the procedure call and reader close, or 1
			// after a logged exception.
			int Result = 0;

			// paremetry procedury
			SqlParameter[] _SqlParameters = new SqlParameter[]
			{
			};

			try
			{
				// The procedure runs with no parameters and the reader is closed unread, so
				// outRightsToISObject is not filled.
				SqlDataReader _SqlReader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_RightsToISObject",
															_SqlParameters);

				_SqlReader.Close();

				// Reaching here returns 4 whatever the procedure found.
				Result = 4;
			}
			catch (Exception e)
			{
				// Uses the same log fields as StoreRightsToISObject, so all three methods write
				// identical error entries.
				MessageLogRequest _MessageLogRequest = new MessageLogRequest();
				_MessageLogRequest.Description = e.Source;
				_MessageLogRequest.Message = e.Message;
				_MessageLogRequest.Priority = 1;
				_MessageLogRequest.LogFileID = LogFileIdentifier.DatabaseLayer;
				_MessageLogRequest.RequestType = LogRequestType.Error;

				_MicroCore.LogObjectMod.WriteMessage(_MessageLogRequest);

				Result = 1;
			}



			return Result;
		}

		// aktualizace
		public int UpdateRightsToISObject(int inpISObjectID,
											int inpRightsHolderID,
											RightsToISObject inpRightsToISObject)
		{
			int Result = 0;

			// paremetry procedury
			SqlParameter[] _SqlParameters = new SqlParameter[]
			{
				new SqlParameter("@EXECUTE",DbType.Int16),
				new SqlParameter("@ACCESS", DbType.Int16),
				new SqlParameter("@READ",	DbType.Int16),
				new SqlParameter("@CHANGE",DbType.Int16),
				new SqlParameter("@CHANGE_RIGHTS",DbType.Int16),
				new SqlParameter("@WRITE", DbType.Int16),
				new SqlParameter("@DELETE",DbType.Int16)
			};

			// Uses the same seven-flag mapping as StoreRightsToISObject; only the procedure called
			// below differs.
			_SqlParameters[0].Value = inpRightsToISObject.EXECUTE;
			_SqlParameters[1].Value = inpRightsToISObject.ACCESS;
			_SqlParameters[2].Value = inpRightsToISObject.READ;
			_SqlParameters[3].Value = inpRightsToISObject.CHANGE;
			_SqlParameters[4].Value = inpRightsToISObject.CHANGERIGHTS;
			_SqlParameters[5].Value = inpRightsToISObject.WRITE;
			_SqlParameters[6].Value = inpRightsToISObject.DELETE;
		
			try
			{
				_MicroCore.DBEngineMod.ExecuteNonQuery("sp_update_RightsToISObject",
															_SqlParameters);

				Result = 4;
			}
			catch (Exception e)
			{
				MessageLogRequest _MessageLogRequest = new MessageLogRequest();
				_MessageLogRequest.Description = e.Source;
				_MessageLogRequest.Message = e.Message;
				_MessageLogRequest.Priority = 1;
				_MessageLogRequest.LogFileID = LogFileIdentifier.DatabaseLayer;
				_MessageLogRequest.RequestType = LogRequestType.Error;

				_MicroCore.LogObjectMod.WriteMessage(_MessageLogRequest);

				Result = 1;
			}

			// Returns 4 when the call completes and 1 after a logged exception, the same as
			// StoreRightsToISObject.
			return Result;
		}
	}
}
