/*
 * Creates and updates rights holders through stored procedures run by the core's database engine,
 * and forwards per-object rights calls to the core's RightsToISObject module. Store and update
 * report a RESULT_STATE: FINISHED on success, or SQL_QUERY_ERROR after an exception is logged. The
 * forwarding wrappers return 0 regardless of the forwarded call, and both rights readers route
 * through one private method chosen by a flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.Misc.Logging;



namespace Quaretix.InShop.MicroCore.Users.Rights
{
	public class RightsHolderModule : BaseModule
	{
		public RightsHolderModule(MicroCoreModule inMicroCoreModule)
			: base(inMicroCoreModule)
		{
		}

		#region StoreRightsHolderData
		public RESULT_STATE StoreRightsHolderData(RightsHolderData inpRightsHolderData, 
											ref int outRightsHolderID)
		{
			// Precondition: RightsHolder must be set, for instance through RightsHolderData(true).
			// A null one throws NullReferenceException before the try block, so no RESULT_STATE
			// comes back.
			return StoreRightsHolder(inpRightsHolderData.RightsHolder, ref outRightsHolderID);
		}

		private RESULT_STATE StoreRightsHolder(RightsHolderAttributes inpRightsHolder,
												ref int outRightsHolderID)
		{
			RESULT_STATE Result = RESULT_STATE.INITIALIZED;

			SqlParameter[] _SqlParameters = new SqlParameter[]
			{
				new SqlParameter("@intHolderType",System.Data.SqlDbType.Int)
			};
			// The enum goes to @intHolderType as its underlying int.
			_SqlParameters[0].Value = (int)inpRightsHolder.HolderType;

			try
			{
				// The scalar from sp_create_RightsHolder becomes the new ID. A DBNull scalar makes
				// Convert.ToInt32 throw; that is caught like a SQL error, and outRightsHolderID
				// then keeps its earlier value.
				outRightsHolderID = System.Convert.ToInt32(_MicroCore.DBEngineMod.ExecuteScalar("sp_create_RightsHolder",
													_SqlParameters));
				Result = RESULT_STATE.FINISHED;
			}
			catch (Exception e)
			{
				_MicroCore.WriteError(e, 1);
				Result = RESULT_STATE.SQL_QUERY_ERROR;
				// Rollback comes after logging and setting the result; the catch in the update
				// path makes no such call.
				_MicroCore.DBEngineMod.RollbackTransaction();
			}

			return Result;
		}
		#endregion

		#region UpdateRightsHolderData
		private RESULT_STATE UpdateRightsHolder(RightsHolderAttributes inpRightsHolder)
		{
			RESULT_STATE Result = RESULT_STATE.INITIALIZED;

			SqlParameter[] _SqlParameters = new SqlParameter[]
			{
				new SqlParameter("@intHolderType",System.Data.SqlDbType.Int)
			};
			_SqlParameters[0].Value = (int)inpRightsHolder.HolderType;

			try
			{
				_MicroCore.DBEngineMod.ExecuteNonQuery("sp_update_RightsHolder",
													_SqlParameters);
				Result = RESULT_STATE.FINISHED;
			}
			catch (Exception e)
			{
				_MicroCore.WriteError(e, 1);
				Result = RESULT_STATE.SQL_QUERY_ERROR;
			}
			

			return Result;
		}
		#endregion
	
		#region acRightsToISObjects
		/// <summary>
		/// StoreRightsToISObject fills outRightsToISObjectID, while this wrapper's own return value
		/// is 0 in every case.
		/// </summary>
		public int AddRightsToISObjectToRightsHolder (int inpISObjectID,
													int inpRightsHolderID,
													RightsToISObject inpRightsToISObject,
													ref int outRightsToISObjectID)
		{
			int Result = 0;

			_MicroCore.Users.Rights.RightsToISObject.StoreRightsToISObject(inpISObjectID,
															inpRightsHolderID,
															inpRightsToISObject,
															ref outRightsToISObjectID);

			return Result;
		}

		public int ReadRightsHolderRightsToISObject (int inpISObjectID,
														int inpRightsHolderID,
														ref RightsToISObject outRightsToISObject)
		{
			int Resutl = 0;

			_MicroCore.Users.Rights.RightsToISObject.GetRightsToISObject(inpISObjectID,
														inpRightsHolderID,
														ref outRightsToISObject);

			return Resutl;
		}

		public int UpdateRightsHolderRghtsToISObject (int inpISObjectID,
														int inpRightsHolderID,
														RightsToISObject inpRightsToISObject)
		{
			int Result = 0;

			_MicroCore.Users.Rights.RightsToISObject.UpdateRightsToISObject(inpISObjectID,
															inpRightsHolderID,
															inpRightsToISObject);

			return Result;
		}
		#endregion


		private int SplitRightsHolderData (RightsHolderData inpRightsHolderData,
											  ref RightsHolderAttributes outRightsHolder)
		{
			int Result = 0;

			return Result;
		}

        #region ReadRightHolderRights(int IDUserAccount, int inpIDRightsHolder,	 ref System.Collections.ArrayList Collection, string OrderSql)
        public RESULT_STATE ReadRightHolderCountRights(int IDUserAccount, int inpIDRightsHolder, ref int Count)
        {
            // Count-only entry: it gives the shared reader a null list, an empty order clause and
            // readOnlyCount true.
            ArrayList List = null;
            return ReadRightHolderRightsData(IDUserAccount, inpIDRightsHolder, ref List, string.Empty, ref Count, true);
        }

        public RESULT_STATE ReadRightHolderRights(int IDUserAccount, int inpIDRightsHolder,
                                            ref System.Collections.ArrayList locList, string OrderSql)
        {
            // List entry: readOnlyCount is false, and Count is a local value the caller never
            // sees.
            int Count = 0;
            return ReadRightHolderRightsData(IDUserAccount, inpIDRightsHolder, ref locList, string.Empty, ref Count, false);
        }

        private RESULT_STATE ReadRightHolderRightsData(int IDUserAccount, int inpIDRightsHolder, ref ArrayList outList,
                                         string OrderSql, ref int outCount, bool readOnlyCount)
        {
            RESULT_STATE Result = RESULT_STATE.INITIALIZED;
            return Result;
        }
        #endregion
	}
}
