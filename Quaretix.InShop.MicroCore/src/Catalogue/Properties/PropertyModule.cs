using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.MicroCore.Catalogue.Prices;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.MicroCore.Catalogue.Properties
{
	/// <summary>
	/// PropertyModule provides functions for <c>Property</c> object manipulation
	/// </summary>
	public class PropertyModule:BaseModule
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
		public PropertyModule(MicroCoreModule inMicroCoreModule):base(inMicroCoreModule) {
		}

		/// <summary>
		/// Reads the ID of the langDependant table record for the Property being read
		/// </summary>
		/// <param name="inpPropertyID">
		/// ID of the Property whose langDependant record ID is being read.
		/// </param>
		/// <param name="outLangDependantID">
		/// ID of all other attributes of the Property.
		/// </param>
		/// <returns>
		///	success or a flld in the RETURN_VALUES enum.
		///</returns>
		///<remarks>
		///</remarks>
		public int ReadPropertyLangDependantID(int inpPropertyID, ref int outLangDependantID) {
			// The returned status is 0 unless the read fails, which gives 1.
			int c = 0;

			if (GetPropertyLangDependantID(inpPropertyID, ref outLangDependantID) == 1) {
				c = 1;
			}

			return c;
		}
		
		private int GetPropertyLangDependantID(int inpPropertyID, ref int outLangDependantID)
		{
			int outCall = 0;

			SqlParameter[] inParams = new SqlParameter[1];
			inParams[0] = new SqlParameter("@ID_property", DbType.Int32);
			inParams[0].Value = inpPropertyID;

			try 
			{
				// The reader is closed without reading a row, so outLangDependantID keeps the
				// value the caller passed in.
				SqlDataReader reader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_Property",inParams);
				reader.Close();

				outCall = 4;
			}
			catch(Exception exc) 
			{
				// Failures are logged to the error log file at priority 1 and become code 1 rather
				// than an exception.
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
		/// Reads the ID of the ISObject table record for the Property being read
		/// </summary>
		/// <param name="inpPropertyID">
		/// ID of the Property whose ISObject record ID is being read.
		/// </param>
		/// <param name="outISObjectID">
		/// ID of the pertinent ISObject record.
		/// </param>
		/// <returns>
		///	success or a flld in the RETURN_VALUES enum.
		///</returns>
		///<remarks>
		///</remarks>
		public int ReadPropertyISObjectID(int inpPropertyID, ref int outISObjectID) {
			// Delegates to GetPropertyISEntityID; the status returned is 0 unless the read fails,
			// which gives 1.
			int c = 0;

			if (GetPropertyISEntityID(inpPropertyID, ref outISObjectID) == 1) {
				c = 1;
			}

			return c;
		}
		
		/// <summary>
		/// Same procedure and parameter as the other property reads. It returns 4 or 1 and leaves
		/// outISObjectID as passed in.
		/// </summary>
		private int GetPropertyISEntityID(int inpPropertyID, ref int outISObjectID) {
			int outCall = 0;

			SqlParameter[] inParams = new SqlParameter[1];
			inParams[0] = new SqlParameter("@ID_property", DbType.Int32);
			inParams[0].Value = inpPropertyID;
			try {
				SqlDataReader reader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_Property",inParams);

				
				reader.Close();

				outCall = 4;
			}
			catch(Exception exc) {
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
		/// Reads the ID of the PropertyBase record for the Property being read
		/// </summary>
		/// <param name="inpPropertyID">
		/// ID of the Property whose PropertyBase record ID is being read.
		/// </param>
		/// <param name="outPropertyBaseID">
		/// ID of the PropertyBase object.
		/// </param>
		/// <returns>
		///	success or a flld in the RETURN_VALUES enum.
		///</returns>
		///<remarks>
		///</remarks>
		public int ReadPropertyPropertyBaseID(int inpPropertyID, ref int outPropertyBaseID) {
			int c = 0;

			if (GetPropertyPropertyBaseID(inpPropertyID, ref outPropertyBaseID) == 1) {
				c = 1;
			}

			return c;
		}
		
		/// <summary>
		/// Reads the PropertyBase ID from result column 5 (zero-based) of the first row of
		/// sp_read_Property.
		/// </summary>
		private int GetPropertyPropertyBaseID(int inpPropertyID, ref int outPropertyBaseID) {
			int outCall = 0;

			SqlParameter[] inParams = new SqlParameter[1];
			inParams[0] = new SqlParameter("@ID_property", DbType.Int32);
			inParams[0].Value = inpPropertyID;
			try {
				SqlDataReader reader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_Property",inParams);

				// If no row comes back, outPropertyBaseID keeps its incoming value and the method
				// still returns 4.
				if (reader.Read()) {
					// GetInt32 throws on a NULL or non-integer column; that lands in the catch and
					// gives code 1.
					outPropertyBaseID = reader.GetInt32(5);
				}
				reader.Close();

				outCall = 4;
			}
			catch(Exception exc) {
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
		/// Holds temporary attributes, lang-dependant, base and ISObject data; IDs start at 0 and
		/// the result is 0.
		/// </summary>
		private int CreateProperty(PropertyData inpPropertyData) {
			PropertyAttributes	tmpPropertyAttributes = new PropertyAttributes();
			LangDependantData	tmpLangDependantData;
			PropertyBaseData	tmpPropertyBaseData;
			ISObjectData		tmpISObjectData = new ISObjectData();

			int	tmpPropertyID = 0, tmpLangDependantID = 0, tmpISObjectID = 0;
			
			int	outCall = 0;

			return outCall;
		}
				
		private int StoreProperty(int inpISObjectID, int inpLangDependantID, PropertyAttributes inpProperty, int inpPropertyBaseID) {
			int	outCall = 0;

			return outCall;
		}
		
		/// <summary>
		/// The four ref outputs correspond to the split parts of one PropertyData.
		/// </summary>
		private int SplitPropertyData(PropertyData inpPropertyData, ref ISObjectData outISObjectData,
			ref LangDependantData outLangDependantData, ref PropertyAttributes outProperty, 
			ref PropertyBaseData outPropertyBaseData) {
			int	outCall = 0;

			return outCall;
		}
	}
}
