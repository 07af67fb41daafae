using System;
using System.Data.SqlClient;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.MicroCore.Catalogue.Properties
{
	/// <summary>
	/// PropertyGroupModule provides functions for <c>PropertyGroup</c> object manipulation
	/// </summary>
	/// <remarks>
	/// Operates with objects of class <c>PropertyGroupData</c> - contains data on one ProperyGroup
	/// </remarks>
	public class PropertyGroupModule:BaseModule
	{
		/// <summary>
		/// Class constructor - fake wrapper
		/// </summary>
		/// <param name="inMicroCoreModule">
		/// The <c>MicroCore</c> class which uses this module.
		/// </param>
		/// <remarks>
		/// This constructor is used by objects of the class MicroCore
		/// </remarks>
		public PropertyGroupModule(MicroCoreModule inMicroCoreModule):base(inMicroCoreModule)
		{
		}

		/// <summary>
		/// Reads the group's row through sp_read_PropertyGroup; if no row is returned,
		/// outLangDependantID keeps the value passed in. Returns 4 on success and 1 after a logged
		/// exception.
		/// </summary>
		private int GetPropertyGroupLangDependantID(int inpPropertyGroupID, ref int outLangDependantID) {
			int outCall = 0;

			SqlParameter[] inParams = new SqlParameter[1];
			inParams[0] = new SqlParameter("@intIDPropertyGroup", System.Data.DbType.Int32);
			inParams[0].Value = inpPropertyGroupID;
			try {
				SqlDataReader reader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_PropertyGroup",inParams);

				if (reader.Read()) {
					outLangDependantID = Convert.ToInt32(reader["intIDLanguageDependant"]);
				}
				// Closing releases the reader and its connection before the status is set.
				reader.Close();

				outCall = 4;
			}
			catch(Exception exc) {
				// Exceptions are written to the error log file with priority 1 and reported as
				// code 1 instead of being rethrown.
				MessageLogRequest logRequest = new MessageLogRequest();
				logRequest.Description =  exc.Source;
				logRequest.Message = exc.Message;
				logRequest.Priority = 1;
				logRequest.LogFileID = LogFileIdentifier.DefaultLog;
				logRequest.RequestType = LogRequestType.Error;

				_MicroCore.LogObjectMod.WriteMessage(logRequest);

				outCall = 1;
			}
			return outCall;
		}

		/// <summary>
		/// Reads the ID of the langDependant table record for the PropertyGroup being read
		/// </summary>
		/// <param name="inpPropertyGroupID">
		/// ID of the PropertyGroup whose langDependant record ID is being read.
		/// </param>
		/// <param name="outLangDependantID">
		/// ID of all other attributes of the PropertyGroup.
		/// </param>
		/// <returns>
		///	success or a flld in the RETURN_VALUES enum.
		///</returns>
		///<remarks>
		///</remarks>
		public int ReadPropertyGroupLangDependantID(int inpPropertyGroupID, ref int outLangDependantID) {
			// The status returned to the caller is 0 on success, otherwise the inner call's
			// code.
			int c = 0;

			int innerCall = GetPropertyGroupLangDependantID(inpPropertyGroupID, ref outLangDependantID);
			if (innerCall != 4) {
				c = innerCall;
			}

			return c;
		}
		private int CreatePropertyGroup() {
			int c = 0;

			return c;
		}

		private int StorePropertyGroup() {
			int c = 0;

			return c;
		}

		private int SplitPropertyGroupData() {
			int c = 0;

			return c;
		}
	}
}
