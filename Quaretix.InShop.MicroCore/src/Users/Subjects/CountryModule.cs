using System;

using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.MicroCore.Users.Subjects
{
	/// <summary>
	/// CountryModule provides functions for <c>Country</c> object manipulation
	/// </summary>
	public class CountryModule: BaseModule
	{
		/// <summary>
		/// Default value for the <c>AddressFormat</c> attribute
		/// </summary>
		public const string DEFAULT_ADDRESSFORMAT = "STANDARD"; //Start with a capital!!!!
		
		/// <summary>
		/// Class constructor - fake wrapper
		/// </summary>
		/// <param name="inMicroCoreModule">
		/// The <c>MicroCore</c> class which uses this module.
		/// </param>
		/// <remarks>
		/// This constructor is used by objects of the class MicroCore
		/// </remarks>
		public CountryModule(MicroCoreModule inMicroCoreModule):base(inMicroCoreModule) {
		}

		/// <summary>
		/// Reads the ID of the langDependant table record for the Country being read
		/// </summary>
		/// <param name="inpCountryID">
		/// ID of the Country whose langDependant record ID is being read.
		/// </param>
		/// <param name="outLangDependantID">
		/// ID of all other attributes of the Country.
		/// </param>
		/// <returns>
		///	success or a flld in the RETURN_VALUES enum.
		///</returns>
		///<remarks>
		///</remarks>
		public int ReadCountryLangDependantID(int inpCountryID, ref int outLangDependantID) {
			// The status returned is 0 unless the inner read fails with an exception.
			int	c = 0;

			if (GetCountryLangDependantID(inpCountryID, ref outLangDependantID) == 1) {
				c = 1;
			}

			return c;
		}
		
		private int GetCountryLangDependantID(int inpCountryID, ref int outLangDependantID) {
			int	outCall = 0;

			SqlParameter[] inParams = new SqlParameter[1];
			inParams[0] = new SqlParameter("@ID_country", DbType.Int32);
			inParams[0].Value = inpCountryID;

			try {
				SqlDataReader reader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_Country",inParams);

				// Only the first row is read; without one outLangDependantID keeps the value passed in.
				if (reader.Read()) {
					int column = reader.GetOrdinal("intIDLanguageDependant");
					outLangDependantID = reader.IsDBNull(column) ? DBEngine.INT_NULL_VALUE : reader.GetInt32(column);
				}
				reader.Close();

				outCall = 4;
			}
			catch(Exception exc) {
				// Exceptions go to the error log file at priority 1 and come back as code 1.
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
		/// Creation goes through StoreCountry, and its status is not propagated; the result is 0.
		/// </summary>
		private int CreateCountry() {
			int	outCall = 0;

			StoreCountry();

			return outCall;
		}
		
		private int StoreCountry() {
			int	outCall = 0;

			return outCall;
		}
		
		private int AddCountryVATRateRequest() {
			int	outCall = 0;

			return outCall;
		}
		
		private int SplitCountryData() {
			int	outCall = 0;

			return outCall;
		}
	}
}
