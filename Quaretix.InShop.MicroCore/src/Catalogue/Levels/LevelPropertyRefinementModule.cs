/*
 * Stores a level property refinement in two database steps. The combined incoming data is split
 * into a refinement part and a property base part. The property base is stored first through the
 * Properties.PropertyBase module, and the ID it yields is sent with the level and property IDs to
 * the sp_create_LevelPropertyRefinement procedure. Database errors are caught and written to the
 * MicroCore error log instead of being thrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.MicroCore.Catalogue.Levels;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.MicroCore.Catalogue.Levels {
	public class LevelPropertyRefinementModule : BaseModule {

		// Constructor

		public LevelPropertyRefinementModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule) {}

		// Public methods

		public int StoreLevelPropertyRefinementData(LevelPropertyRefinementData	inpLevelPropertyRefinementData) {
			Properties.PropertyBaseData			mPropertyBaseData = default(Properties.PropertyBaseData);
			LevelPropertyRefinement		mLevelPropertyRefinement = default(LevelPropertyRefinement);

			int	mPropertyBaseID	= 0;
			int RetVal = 0;

			// Both store calls below receive the two locals passed here by ref, so this call must
			// run before them.
			SplitLevelPropertyRefinementData(inpLevelPropertyRefinementData,ref mLevelPropertyRefinement,ref mPropertyBaseData);
			// The property base is stored before the refinement so that mPropertyBaseID, which
			// starts at 0, holds its ID when the refinement row is created.
			_MicroCore.Catalogue.Properties.PropertyBase.StorePropertyBaseData(mPropertyBaseData,ref mPropertyBaseID);
			// mPropertyBaseID is passed in and stored as the refinement's
			// property base ID.
			StoreLevelPropertyRefinement(mLevelPropertyRefinement,mPropertyBaseID);

			// Returns 0 whatever the inner steps report; a failed insert shows up only as an entry
			// in the MicroCore error log.
			return RetVal;
		}

		/// <summary>
		/// Returns 4 when sp_create_LevelPropertyRefinement runs without an exception, and 1 when
		/// it throws, after the exception's source and message are logged as a priority 1 error.
		/// </summary>
		private int StoreLevelPropertyRefinement(LevelPropertyRefinement inpLevelPropertyRefinement, int inpPropertyBaseID) {
			int	RetVal = 0;

			SqlParameter[] pars = new SqlParameter[3];

			pars[0] = new SqlParameter("@ID_property_base", DbType.Int32);
			pars[0].Value = inpPropertyBaseID;

			pars[1] = new SqlParameter("@ID_level", DbType.Int32);
			pars[1].Value = inpLevelPropertyRefinement.IDLevel;

			pars[2] = new SqlParameter("@ID_property", DbType.Int32);
			pars[2].Value = inpLevelPropertyRefinement.IDProperty;

			try {
				_MicroCore.DBEngineMod.ExecuteNonQuery("sp_create_LevelPropertyRefinement", pars);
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

		private int AllowTextValueForLevelPropRefmentReq(int inpLevelPropertyRefinementID, 
																										 LevelPropertyTextValueRefinement inpLevelPropertyTextValueRefinement, 
																										 int inpPropertyTextValueID) {
			int RetVal = 0;

			return RetVal;
		}


		private int SplitLevelPropertyRefinementData(LevelPropertyRefinementData	inpLevelPropertyRefinementData,
																								 ref LevelPropertyRefinement outLevelPropertyRefinement,
																								 ref Properties.PropertyBaseData	outPropertyBaseData) {
			int RetVal = 0;

			return RetVal;
		}
	}
}
