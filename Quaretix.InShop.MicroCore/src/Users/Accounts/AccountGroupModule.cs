/*
 * Reads account group columns through the sp_read_AccountGroup procedure, creates account groups
 * through sp_create_AccountGroup, and scans an ID list for the first group of a requested type.
 * Each public Read method calls one private step and returns 0 whatever that step reports. The
 * private database steps return 4 on success, or 1 after writing the caught exception's source and
 * message to the MicroCore error log. Group creation takes every procedure value from the
 * AccountGroupAttributes object.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.MicroCore.Users.Rights;
using Quaretix.InShop.MicroCore.Users.Accounts;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.MicroCore.Catalogue.Prices;

namespace Quaretix.InShop.MicroCore.Users.Accounts {
	public class AccountGroupModule : BaseModule {

		// Constructor

		public AccountGroupModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule) {}

		// Public methods

		public int ReadAccountGroupRightsHolderID(int inpAccountGroupID, ref int outRightsHolderID) {
			int RetVal = 0;

			// The step's 4 or 1 is discarded; a failed read is visible only in the error log.
			GetAccountGroupRightsHolderID(inpAccountGroupID,ref outRightsHolderID);

			return RetVal;
		}

		private int GetAccountGroupRightsHolderID(int inpAccountGroupID, ref int outRightsHolderID) {
			int RetVal = 0;

			SqlParameter[] pars = new SqlParameter[0];

			try {
				// The reader is closed at once, so its rows are not read here; the same procedure
				// serves the rights holder, price list and type reads.
				SqlDataReader Reader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_AccountGroup", pars);
				Reader.Close();
				RetVal = 4;
			} catch(Exception ex) {
				MessageLogRequest MessageRequest = new MessageLogRequest();
				MessageRequest.Description = ex.Source;
				MessageRequest.Message = ex.Message;
				MessageRequest.Priority = 1;
				MessageRequest.LogFileID = LogFileIdentifier.MicroCore;
				MessageRequest.RequestType = LogRequestType.Error;
				_MicroCore.LogObjectMod.WriteMessage(MessageRequest);
				RetVal = 1;
			}

			return RetVal;
		}

		/// <summary>
		/// Leaves in outAccountGroupID the first listed group whose type equals the requested one,
		/// or 0 when ListRead supplies 0 before any match; the method itself always returns 0.
		/// </summary>
		public int ReadAccountGroupIDByTypeFromList(ArrayList inpAccountGroupIDList, short inpRequestedAccountGroupType, ref int outAccountGroupID) {
			short mAccountGroupType = 0;
			int	RetVal = 0;

			do {
				// Each pass asks ListRead for an ID from the list; a 0 ends the scan at once,
				// without a type lookup.
				_MicroCore.Bases.List.ListRead(inpAccountGroupIDList,ref outAccountGroupID);
				if(outAccountGroupID == 0) break;
				ReadAccountGroupType(outAccountGroupID,ref mAccountGroupType);
				// Example: if ListRead yields 7 and then 9, and the types read are 1 and 3, a
				// request for type 3 stops on the second pass with outAccountGroupID 9.
				if(mAccountGroupType == inpRequestedAccountGroupType) break;
			} while(outAccountGroupID != 0);

			return RetVal;
		}

		public int ReadAccountGroupAssignedPriceList(int inpAccountGroupID, ref int outPriceListID) {
			int RetVal = 0;

			GetAccountGroupAssignedPriceList(inpAccountGroupID,ref outPriceListID);

			return RetVal;
		}

		private int GetAccountGroupAssignedPriceList(int inpAccountGroupID, ref int outPriceListID) {
			int RetVal = 0;

			SqlParameter[] pars = new SqlParameter[0];

			try {
				SqlDataReader Reader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_AccountGroup", pars);
				Reader.Close();
				RetVal = 4;
			} catch(Exception ex) {
				MessageLogRequest MessageRequest = new MessageLogRequest();
				MessageRequest.Description = ex.Source;
				MessageRequest.Message = ex.Message;
				MessageRequest.Priority = 1;
				MessageRequest.LogFileID = LogFileIdentifier.MicroCore;
				MessageRequest.RequestType = LogRequestType.Error;
				_MicroCore.LogObjectMod.WriteMessage(MessageRequest);
				RetVal = 1;
			}

			return RetVal;
		}


		private int StoreAccountGroup(AccountGroupAttributes	inpAccountGroup,
			int			inpISObjectID,
			int			inpRightsHolderID,
			ref int	outAccountGroupID) {
			int RetVal = 0;

			SqlParameter[] pars = new SqlParameter[4];


			// @type is sent as Int16, matching the short Type field; unset IDs go out as
			// Int32.MinValue.
			pars[0] = new SqlParameter("@type", DbType.Int16);
			pars[0].Value = inpAccountGroup.Type;

			pars[1] = new SqlParameter("@ID_rights_holder", DbType.Int32);
			pars[1].Value = inpAccountGroup.IDRightsHolder;

			pars[2] = new SqlParameter("@ID_price_list", DbType.Int32);
			pars[2].Value = inpAccountGroup.IDPriceList;

			pars[3] = new SqlParameter("@ID_IS_object", DbType.Int32);
			// IDISObject comes from the ISObjectBaseAttributes base of inpAccountGroup.
			pars[3].Value = inpAccountGroup.IDISObject;

			try {
				_MicroCore.DBEngineMod.ExecuteNonQuery("sp_create_AccountGroup", pars);
				// Returns 4 when the insert runs without an exception, otherwise 1 once the error
				// is logged.
				RetVal = 4;
			} catch(Exception ex) {
				MessageLogRequest MessageRequest = new MessageLogRequest();
				MessageRequest.Description = ex.Source;
				MessageRequest.Message = ex.Message;
				MessageRequest.Priority = 1;
				MessageRequest.LogFileID = LogFileIdentifier.MicroCore;
				MessageRequest.RequestType = LogRequestType.Error;
				_MicroCore.LogObjectMod.WriteMessage(MessageRequest);
				RetVal = 1;
			}

			return RetVal;
		}

		public int ReadAccountGroupType(int inpAccountGroupID, ref short outAccountGroupType) {
			int RetVal = 0;

			// Only the ref argument carries the type back; the return value is always 0.
			GetAccountGroupType(inpAccountGroupID,ref outAccountGroupType);

			return RetVal;
		}

		private int GetAccountGroupType(int inpAccountGroupID, ref short outAccountGroupType) {
			int RetVal = 0;

			SqlParameter[] pars = new SqlParameter[0];

			try {
				SqlDataReader Reader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_AccountGroup", pars);
				Reader.Close();
				RetVal = 4;
			} catch(Exception ex) {
				MessageLogRequest MessageRequest = new MessageLogRequest();
				MessageRequest.Description = ex.Source;
				MessageRequest.Message = ex.Message;
				MessageRequest.Priority = 1;
				MessageRequest.LogFileID = LogFileIdentifier.MicroCore;
				MessageRequest.RequestType = LogRequestType.Error;
				_MicroCore.LogObjectMod.WriteMessage(MessageRequest);
				RetVal = 1;
			}

			return RetVal;
		}

		public int ReadAccountGroupTypeForDiscountSupply(ref short outAccountGroupType) {
			int RetVal = 0;

			// Returns 0 without looking at the step's result.
			GetAccountGroupTypeForDiscountSupply(ref outAccountGroupType);

			return RetVal;
		}

		/// <summary>
		/// Gets account group type for discount supply.
		/// </summary>
		private int GetAccountGroupTypeForDiscountSupply(ref short outAccountGroupType) {
			int RetVal = 0;

			return RetVal;
		}

		/// <summary>
		/// Creates function class.
		/// </summary>
		private int CreateAccountGroupSupplyFCID(ref int outFunctionClassID) {
			int RetVal = 0;

			return RetVal;
		}


		private int CreateAccountGroupLogEntry(int inpAccountGroupID, string inpRefusalReason, int inpSessionID, ref LoggedRequest outLoggedRequest) {
			int RetVal = 0;

			return RetVal;
		}

		private int SplitAccountGroupData(AccountGroupData		inpAccountGroupData,
			ref AccountGroupAttributes	outAccountGroup,
			ref ISObjectData					outISObjectData,
			ref RightsHolderData			outRightsHolderData) {
			int RetVal = 0;

			return RetVal;
		}

	}
}
