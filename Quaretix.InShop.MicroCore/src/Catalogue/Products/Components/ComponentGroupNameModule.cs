/*
 * Handles component group names, reading a name's language-dependant ID through the
 * sp_read_ComponentGroupName procedure, alongside creation, storage, deletion and
 * language-attribute requests. Reads follow a status convention: the private step returns 4 on
 * success and 1 after logging a caught exception to the MicroCore error log. The public wrapper
 * passes 1 on and turns everything else into 0.
 */
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.MicroCore.Catalogue.Prices;
using Quaretix.InShop.MicroCore.Catalogue.Products;
using Quaretix.InShop.MicroCore.Catalogue.Products.Components;
using System;
using System.Data.SqlClient;

namespace Quaretix.InShop.MicroCore.Catalogue.Products.Components {
	public class ComponentGroupNameModule : BaseModule {

		// Constructor

		public ComponentGroupNameModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule) {}

		// Public methods

		public int ReadCompGroupNameLangDependantID(int inpComponentGroupNameID, ref int outLangDependantID) {
			int RetVal = 0;

			// For example, a successful read yields 4 from the private step and 0 here, while a
			// logged database exception yields 1 in both.
			if (GetCompGroupNameLangDependantID(inpComponentGroupNameID,ref outLangDependantID) == 1) RetVal = 1;

			return RetVal;
		}

		private int GetCompGroupNameLangDependantID(int inpComponentGroupNameID, ref int outLangDependantID) {
			int RetVal = 0;

			SqlParameter[] pars = new SqlParameter[0];

			try {
				// The reader is closed straight after the call, so its rows are not read by this
				// method.
				SqlDataReader Reader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_ComponentGroupName", pars);
				Reader.Close();
				RetVal = 4;
			} catch(Exception ex) {
				// The exception's source goes into Description and its text into Message, logged
				// as a priority 1 error in the MicroCore log file.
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
		/// Calls GetCompGroupNameISEntityID and returns 0 regardless of its result.
		/// </summary>
		public int ReadCompGroupNameISEntityID() {
			int RetVal = 0;

			GetCompGroupNameISEntityID();

			return RetVal;
		}

		private int GetCompGroupNameISEntityID() {
			int RetVal = 0;

			return RetVal;
		}

		private int CreateComponentGroupName() {
			LangDependantData    mLangDependantData;
			ComponentGroupName   mComponentGroupName;
			ISObjectData         mISObjectData = new ISObjectData();

			int RetVal = 0;
			int mISObjectID = 0;
			int mLangDependantID = 0;

			return RetVal;
		}

		private int StoreComponentGroupName(ComponentGroupName		inpComponentGroupName,
																int										inpISObjectID,
																int										inpLangDependantID) {
			int RetVal = 0;

			return RetVal;
		}

		public int DeleteComponentGroupNameRequest() {
			int RetVal = 0;

			return RetVal;
		}

		public int AddLangAttrsToCompGroupNameReq(int inpComponentGroupNameID, LanguageAttrsAttributes inpLanguageAttrs, int inpLanguageID) {
			int RetVal = 0;

			int mLangDependantID = 0;

			return RetVal;
		}


		private int SplitComponentGroupNameData(ref ComponentGroupName				outComponentGroupName,
																						ref ISObjectData							outISObjectData,
																						ref LangDependantData					outLangDependantData) {
			int RetVal = 0;

			return RetVal;
		}
	}
}
