/*
 * Reads a role's rights holder through sp_read_Role and applies rights on an IS object for a role
 * through that holder. The update path resolves the session's account, then checks that account's
 * rights to a function class. Only when the check sets ableToChange to 1 does it update the
 * holder's rights. The request is logged and stored whether or not the change ran. The private
 * read returns 4 on success and 1 on a logged error, while the public read and the update return
 * 0.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Users.Rights;


namespace Quaretix.InShop.MicroCore.Users.Accounts
{
	public class RoleModule: BaseModule
	{
		public RoleModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule)
		{
		}

		#region ReadRole Methods

		/// <summary>
		/// Returns 0 whatever happens, because the 4 or 1 from GetRoleRightsHolderID is dropped. A
		/// missing role or a failed read shows only as outRightsHolderID keeping its incoming
		/// value.
		/// </summary>
		public int ReadRoleRightsHolderID(int inpRoleID, ref int outRightsHolderID)
		{
			int returnState = 0;

			GetRoleRightsHolderID(inpRoleID, ref outRightsHolderID);

			return returnState;
		}

		private int GetRoleRightsHolderID(int inpRoleID, ref int outRightsHolderID)
		{
			int returnState = 0;

			SqlParameter[] parameters = new SqlParameter[1];

			parameters[0] = new SqlParameter("@ID_role", DbType.Int32);
			parameters[0].Value = inpRoleID;

			try
			{
				SqlDataReader reader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_Role", parameters);
				if (reader.Read())
				{
					// The holder ID is the first column of the first row. A NULL there makes
					// GetInt32 throw, which ends as 1.
					outRightsHolderID = reader.GetInt32(0);
				}
				reader.Close();

				returnState = 4;
			}
			catch (Exception e)
			{
				// The failure goes to the database-layer log with priority 1, using the
				// exception's source and message.
				MessageLogRequest request = new MessageLogRequest();
				request.Description = e.Source;
				request.Message = e.Message;
				request.Priority = 1;
				request.LogFileID = LogFileIdentifier.DatabaseLayer;
				request.RequestType = LogRequestType.Error;
				_MicroCore.LogObjectMod.WriteMessage(request);

				returnState = 1;
			}

			return returnState;
		}
		#endregion

		#region CreateRole Methods

		private int CreateRole()
		{
			int returnState = 0;

			return returnState;
		}

		private int StoreRole()
		{
			int returnState = 0;

			return returnState;
		}
		#endregion

		#region UpdateRoleRightsToISObjectRequest Methods

		/// <summary>
		/// The steps run in order: the account comes from the session, and the rights check fills
		/// outRefusalReason and ableToChange. Only a value of 1 lets the update and the accept info
		/// run. The log entry and StoreLoggedRequestData run in every case, and the method returns
		/// 0 whatever the outcome.
		/// </summary>
		private int UpdateRoleRightsToISObjectRequest(int inpISObjectID, RightsToISObject inpRightsToISObject, int inpRoleID,
																	 int inpSessionID, ref string outAcceptInfo, ref string outRefusalReason)
		{
			int returnState = 0;

			int accountID = 0;
			int functionClassID = 0;
			LoggedRequest outLoggedRequest;

			outLoggedRequest = new LoggedRequest();

			short ableToChange = 0;

			_MicroCore.Users.Logging.Session.ReadSessionOwnerAccountID(inpSessionID, ref accountID);

			UpdateRoleRightsToISObjectSupplyFcID(ref functionClassID);

			_MicroCore.Users.Rights.RightsChecking.CheckRightsToFunctionClass(accountID, functionClassID, ref outRefusalReason, ref ableToChange);

			if (ableToChange == 1)
			{
				UpdateRoleRightsToISObject(inpISObjectID, inpRightsToISObject, inpRoleID);
				UpdateRoleRightsToISObjectSupplyAI(ref outAcceptInfo);
			}

			UpdateRoleRightsToISObjectLogEntry(outAcceptInfo, outRefusalReason, inpRoleID, ref outLoggedRequest);

			_MicroCore.LoggedRequest.StoreLoggedRequestData(outLoggedRequest);

			return returnState;
		}

		private int UpdateRoleRightsToISObjectSupplyFcID(ref int outFunctionClassID)
		{
			int returnState = 0;

			return returnState;
		}

		private int UpdateRoleRightsToISObject(int inpISObjectID, RightsToISObject inpRightsToISObject, int inpRoleID)
		{
			int returnState = 0;

			// rhID stays 0 if the role is not found or the read fails, and
			// UpdateRightsHolderRghtsToISObject is still called with that 0.
			int rhID = 0;

			ReadRoleRightsHolderID(inpRoleID, ref rhID);


			_MicroCore.Users.Rights.RightsHolder.UpdateRightsHolderRghtsToISObject(inpISObjectID, rhID, inpRightsToISObject);

			return returnState;
		}

		private int UpdateRoleRightsToISObjectSupplyAI(ref string outAcceptInfo)
		{
			int returnState = 0;

			return returnState;
		}

		private int UpdateRoleRightsToISObjectLogEntry(string inpAcceptInfo, string inpRefusalReason, int inpRoleID, ref LoggedRequest outLoggedRequest)
		{
			int returnState = 0;

			return returnState;
		}
		#endregion

		private int SplitRoleData()
		{
			int returnState = 0;

			return returnState;
		}
	}
}
