/*
 * Reads a nest by its text identifier through a stored procedure the caller names, copying the
 * first row into a BaseData. The column mapping is built only after that copy reports FINISHED. No
 * row gives DBITEMNOTEXISTS. Any exception is logged through _MicroCore.WriteError and gives
 * SQL_QUERY_ERROR, and the reader is closed in finally.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.MicroCore.Bases
{
	public class NestModule: BaseModule
	{
		public NestModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule)
		{
		}

		#region ReadNestData method
		public RESULT_STATE ReadNestDataByIdentify(string inpIdentity, ref BaseData outNestData, string ProcedureName)
		{
			RESULT_STATE returnState = RESULT_STATE.INITIALIZED;

			SqlParameter[] parameters = new SqlParameter[1];

			// The text ID is sent as a fixed-length non-Unicode parameter.
			parameters[0] = new SqlParameter("@strTextID", DbType.AnsiStringFixedLength);
			parameters[0].Value = inpIdentity;

			SqlDataReader reader = null;

			try
			{
				reader = _MicroCore.DBEngineMod.ExecuteReader(ProcedureName, parameters);

				if (reader.Read())
				{
					returnState = AssignObjectSQLData(ref outNestData, reader);

					if (returnState == RESULT_STATE.FINISHED)
					{
                        CreateColumnMapping(reader, ref outNestData.Data.ColumnMapping, ProcedureName.ToLower());
					}
				}
				else
				{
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
				if (reader != null)
				{
					reader.Close();
				}
			}

			return returnState;
		}
		#endregion
	}

}
