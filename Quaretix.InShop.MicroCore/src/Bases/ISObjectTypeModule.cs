/*
 * Looks up an IS object type by name through a stored procedure the caller names. It copies the
 * first matching row into a BaseData, then builds that object's column mapping. The read reports
 * FINISHED, DBITEMNOTEXISTS or SQL_QUERY_ERROR, or whatever state AssignObjectSQLData returns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.MicroCore.Bases
{
	public class ISObjectTypeModule: BaseModule
	{
		public ISObjectTypeModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule)
		{
		}

		#region CreateISObjectType Methods

		private int CreateISObjectType()
		{
			int returnState = 0;

			return returnState;
		}

		private int StoreISObjectType()
		{
			int returnState = 0;

			return returnState;
		}

		public int UpdateISObjectTypeRequest(ISObjectTypeData inpISObjectTypeData, int inpISObjectTypeID, int inpSessionID, ref string outAcceptInfo, ref string outRefusalReason)
		{
			int returnState = 0;

			int accountID = 0;
			int functionClassID = 0;
			LoggedRequest outLoggedRequest;

			outLoggedRequest = new LoggedRequest();

			short ableToChange = 0;

			return returnState;

		}

		public RESULT_STATE ReadISObjectTypeByname(string inpName, ref BaseData outData, string ProcedureName)
		{
			RESULT_STATE returnState = RESULT_STATE.INITIALIZED;

			SqlParameter[] parameters = new SqlParameter[1];

			// The name goes out as a fixed-length non-Unicode parameter.
			parameters[0] = new SqlParameter("@name", DbType.AnsiStringFixedLength);
			parameters[0].Value = inpName;

			SqlDataReader reader = null;

			try
			{
				reader = _MicroCore.DBEngineMod.ExecuteReader(ProcedureName, parameters);

				if (reader.Read())
				{
					returnState = AssignObjectSQLData(ref outData, reader);

					// The mapping is built only after a successful copy; otherwise the copy's own
					// state is returned as is.
					if (returnState == RESULT_STATE.FINISHED)
					{
                        CreateColumnMapping(reader, ref outData.Data.ColumnMapping, ProcedureName.ToLower());
					}
				}
				else
				{
					// Only the first row is used, and extra rows are ignored.
					returnState = RESULT_STATE.DBITEMNOTEXISTS;
				}
			}
			catch (Exception e)
			{
				_MicroCore.WriteError(e, 1);
				returnState = RESULT_STATE.SQL_QUERY_ERROR;
			}
			finally
			{
				// Closing in finally releases the reader even when the copy or the mapping throws.
				if (reader != null)
				{
					reader.Close();
				}
			}

			return returnState;
		}
		#endregion

		#region SplitISObjectTypeData


		private int SplitISObjectTypeData(ISObjectTypeData inpISObjectTypeData, ref ISObjectTypeAttributes outISObjectType)
		{
			int returnState = 0;

			return returnState;
		}
		#endregion
	}
}
