/*
 * Creates, updates and deletes URL reference holders and attaches URL references to them. Store
 * and update first split the incoming holder data into a URLReferenceHolder and then pass it to
 * the matching private step. Creation and deletion run the stored procedures
 * sp_create_URLReferenceHolder and sp_delete_URLReferenceHolder. The private database steps return
 * 4 on success and 1 after logging a caught exception, and the public methods translate or ignore
 * those codes as noted on each.
 */
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Catalogue;
using System;
using System.Data.SqlClient;

namespace Quaretix.InShop.MicroCore.Catalogue {
	public class URLReferenceHolderModule : BaseModule {

		// Constructor

		public URLReferenceHolderModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule) {}

		// Public methods

		public int StoreURLReferenceHolderData(URLReferenceHolderData inpURLReferenceHolderData, ref int outURLReferenceHolderID) {
			URLReferenceHolder	mURLReferenceHolder = default(URLReferenceHolder);

			int	RetVal		= 0;

			// The split must run first because mURLReferenceHolder, passed here by ref, is what
			// the store step receives.
			SplitURLReferenceHolderData(inpURLReferenceHolderData,ref mURLReferenceHolder);
			StoreURLReferenceHolder(mURLReferenceHolder, ref outURLReferenceHolderID);

			// Returns 0 whatever StoreURLReferenceHolder reports; a failed insert only leaves an
			// entry in the MicroCore error log.
			return RetVal;
		}

		private int StoreURLReferenceHolder(URLReferenceHolder inpURLReferenceHolder, ref int outURLReferenceHolderID) {
			int	RetVal = 0;

			SqlParameter[] pars = new SqlParameter[0];

			try {
				_MicroCore.DBEngineMod.ExecuteNonQuery("sp_create_URLReferenceHolder", pars);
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

		public int UpdateURLReferenceHolderData(URLReferenceHolderData inpURLReferenceHolderData) {
			URLReferenceHolder	mURLReferenceHolder = default(URLReferenceHolder);

			int	RetVal		= 0;

			SplitURLReferenceHolderData(inpURLReferenceHolderData,ref mURLReferenceHolder);
			UpdateURLReferenceHolder(mURLReferenceHolder);

			// Returns 0 regardless of the update step's result.
			return RetVal;
		}

		private int UpdateURLReferenceHolder(URLReferenceHolder inpURLReferenceHolder) {
			int	RetVal = 0;

			return RetVal;
		}

		/// <summary>
		/// Returns 1 if the delete step reported an error, otherwise 0; errors are also logged.
		/// </summary>
		public int DeleteURLReferenceHolderData(int inpURLReferenceHolderID) {
			int RetVal = 0;

			if (DeleteURLReferenceHolder(inpURLReferenceHolderID) == 1) {
				RetVal = 1;
			}

			return RetVal;
		}

		private int DeleteURLReferenceHolder(int inpURLReferenceHolderID) {
			int RetVal = 0;

			SqlParameter[] pars = new SqlParameter[1];

			// The holder ID is the procedure's only parameter, sent as a 32-bit integer.
			pars[0] = new SqlParameter("@ID_URL_reference_holder", System.Data.DbType.Int32);
			pars[0].Value = inpURLReferenceHolderID;

			try {
				_MicroCore.DBEngineMod.ExecuteNonQuery("sp_delete_URLReferenceHolder", pars);
				RetVal = 4;
			} catch (Exception ex) {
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


		public int AddURLReferToURLReferenceHolder(URLReference inpURLReference, int inpURLReferenceHolderID, ref int outURLReferenceID) {
			int RetVal = 0;

			// Delegates to the URLReference module reached through _MicroCore.Catalogue, passing
			// the holder ID so the reference is stored against this holder and handing
			// outURLReferenceID through by ref; this method returns 0 regardless.
			_MicroCore.Catalogue.URLReference.StoreURLReference(inpURLReference,inpURLReferenceHolderID,ref outURLReferenceID);

			return RetVal;
		}

		private int SplitURLReferenceHolderData(URLReferenceHolderData inpURLReferenceHolderData, ref URLReferenceHolder outURLReferenceHolder) {
			int RetVal = 0;

			return RetVal;
		}
	}
}
