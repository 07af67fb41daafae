/*
 * Layout lookups for page idents, image idents, user texts, tags, template usage types and
 * profiles, each read by a name, identifier or default flag through a stored procedure the caller
 * names. Every read follows one path: a single parameter, ExecuteReader, the first row copied by
 * AssignObjectSQLData, and the column mapping built only when that copy returns FINISHED. Each
 * kind has its own not-found state except user texts. Exceptions are logged through
 * _MicroCore.WriteError and become SQL_QUERY_ERROR, and the reader is closed in finally. The
 * version and external-ID methods come unchanged from ISObjectModule.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.MicroCore
{
	public class LayoutModule: ISObjectModule
	{
		public LayoutModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule)
		{
		}

		#region ReadPageIdent Methods

		/// <summary>
		/// Reads a page ident by name; no row gives PAGEIDENTNOTFOUND.
		/// </summary>
		public RESULT_STATE ReadPageIdentByName(string inpPageIdentName, ref BaseData outPageIdentData, string ProcedureName)
		{
			RESULT_STATE returnState = RESULT_STATE.INITIALIZED;

			SqlParameter[] parameters = new SqlParameter[1];

			parameters[0] = new SqlParameter("@pageidentname", DbType.AnsiStringFixedLength);
			parameters[0].Value = inpPageIdentName;

			SqlDataReader reader = null;

			try
			{
				reader = _MicroCore.DBEngineMod.ExecuteReader(ProcedureName, parameters);

				// Only the first row counts, and any further rows are ignored.
				if (reader.Read())
				{
					returnState = AssignObjectSQLData(ref outPageIdentData, reader);

					if (returnState == RESULT_STATE.FINISHED)
					{
                        CreateColumnMapping(reader, ref outPageIdentData.Data.ColumnMapping, ProcedureName.ToLower());
					}
				}
				else
				{
					returnState = RESULT_STATE.PAGEIDENTNOTFOUND;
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

		/// <summary>
		/// Reads the first page ident row the procedure returns for the given default flag; no row
		/// gives PAGEIDENTNOTFOUND.
		/// </summary>
		public RESULT_STATE ReadPageIdentByDefaultBit(bool inpDefaultBit, ref BaseData outPageIdentData, string ProcedureName)
		{
			RESULT_STATE returnState = RESULT_STATE.INITIALIZED;

			SqlParameter[] parameters = new SqlParameter[1];

			parameters[0] = new SqlParameter("@defaultbit", DbType.AnsiStringFixedLength);
			parameters[0].Value = inpDefaultBit;

			SqlDataReader reader = null;

			try
			{
				reader = _MicroCore.DBEngineMod.ExecuteReader(ProcedureName, parameters);

				if (reader.Read())
				{
					returnState = AssignObjectSQLData(ref outPageIdentData, reader);

					if (returnState == RESULT_STATE.FINISHED)
					{
                        CreateColumnMapping(reader, ref outPageIdentData.Data.ColumnMapping, ProcedureName.ToLower());
					}
				}
				else
				{
					returnState = RESULT_STATE.PAGEIDENTNOTFOUND;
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

		#region ReadImageIdent Methods

		/// <summary>
		/// Reads an image ident by name; no row gives IMAGEIDENTNOTFOUND.
		/// </summary>
		public RESULT_STATE ReadImageIdentByName(string inpImageIdentName, ref BaseData outImageIdentData, string ProcedureName)
		{
			RESULT_STATE returnState = RESULT_STATE.INITIALIZED;

			SqlParameter[] parameters = new SqlParameter[1];

			parameters[0] = new SqlParameter("@imageidentname", DbType.AnsiStringFixedLength);
			parameters[0].Value = inpImageIdentName;

			SqlDataReader reader = null;

			try
			{
				reader = _MicroCore.DBEngineMod.ExecuteReader(ProcedureName, parameters);

				if (reader.Read())
				{
					returnState = AssignObjectSQLData(ref outImageIdentData, reader);

					if (returnState == RESULT_STATE.FINISHED)
					{
                        CreateColumnMapping(reader, ref outImageIdentData.Data.ColumnMapping, ProcedureName.ToLower());
					}
				}
				else
				{
					returnState = RESULT_STATE.IMAGEIDENTNOTFOUND;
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

		#region ReadUserTextIdent Methods

		/// <summary>
		/// Reads a user text by its identifier. Unlike the other lookups in this class, a missing
		/// row reports the generic DBITEMNOTEXISTS.
		/// </summary>
		public RESULT_STATE ReadUserTextByIdent(string inpUserTextIdent, ref BaseData outUserTextIdentData, string ProcedureName)
		{
			RESULT_STATE returnState = RESULT_STATE.INITIALIZED;

			SqlParameter[] parameters = new SqlParameter[1];

			parameters[0] = new SqlParameter("@strUserTextIdentifier", DbType.AnsiStringFixedLength);
			parameters[0].Value = inpUserTextIdent;

			SqlDataReader reader = null;

			try
			{
				reader = _MicroCore.DBEngineMod.ExecuteReader(ProcedureName, parameters);

				if (reader.Read())
				{
					returnState = AssignObjectSQLData(ref outUserTextIdentData, reader);

					if (returnState == RESULT_STATE.FINISHED)
					{
                        CreateColumnMapping(reader, ref outUserTextIdentData.Data.ColumnMapping, ProcedureName.ToLower());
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

		#region ReadTag Methods

		/// <summary>
		/// Reads a tag by name; no row gives TAGNOTFOUND.
		/// </summary>
		public RESULT_STATE ReadTagByName(string inpTagName, ref BaseData outTagData, string ProcedureName)
		{
			RESULT_STATE returnState = RESULT_STATE.INITIALIZED;

			SqlParameter[] parameters = new SqlParameter[1];

			parameters[0] = new SqlParameter("@tagname", DbType.AnsiStringFixedLength);
			parameters[0].Value = inpTagName;

			SqlDataReader reader = null;

			try
			{
				reader = _MicroCore.DBEngineMod.ExecuteReader(ProcedureName, parameters);

				if (reader.Read())
				{
					returnState = AssignObjectSQLData(ref outTagData, reader);

					if (returnState == RESULT_STATE.FINISHED)
					{
                        CreateColumnMapping(reader, ref outTagData.Data.ColumnMapping, ProcedureName.ToLower());
					}
				}
				else
				{
					returnState = RESULT_STATE.TAGNOTFOUND;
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

		#region ReadTemplateUsageType Methods

		/// <summary>
		/// Reads a template usage type by name; no row gives TEMPLATEUSAGETYPENOTFOUND.
		/// </summary>
		public RESULT_STATE ReadTemplateUsageTypeByName(string inpTemplateUsageTypeName, ref BaseData outTemplateUsageTypeData, string ProcedureName)
		{
			RESULT_STATE returnState = RESULT_STATE.INITIALIZED;

			SqlParameter[] parameters = new SqlParameter[1];

			parameters[0] = new SqlParameter("@strTemplateUsageTypeName", DbType.AnsiStringFixedLength);
			parameters[0].Value = inpTemplateUsageTypeName;

			SqlDataReader reader = null;

			try
			{
				reader = _MicroCore.DBEngineMod.ExecuteReader(ProcedureName, parameters);

				if (reader.Read())
				{
					returnState = AssignObjectSQLData(ref outTemplateUsageTypeData, reader);

					if (returnState == RESULT_STATE.FINISHED)
					{
                        CreateColumnMapping(reader, ref outTemplateUsageTypeData.Data.ColumnMapping, ProcedureName.ToLower());
					}
				}
				else
				{
					returnState = RESULT_STATE.TEMPLATEUSAGETYPENOTFOUND;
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

		#region ReadProfile Methods

		/// <summary>
		/// Reads the first profile row returned for the given default flag; no row gives
		/// PROFILENOTFOUND.
		/// </summary>
		public RESULT_STATE ReadProfileByDefaultBit(bool inpDefaultBit, ref BaseData outProfileData, string ProcedureName)
		{
			RESULT_STATE returnState = RESULT_STATE.INITIALIZED;

			SqlParameter[] parameters = new SqlParameter[1];

			parameters[0] = new SqlParameter("@defaultbit", DbType.AnsiStringFixedLength);
			parameters[0].Value = inpDefaultBit;

			SqlDataReader reader = null;

			try
			{
				reader = _MicroCore.DBEngineMod.ExecuteReader(ProcedureName, parameters);

				if (reader.Read())
				{
					returnState = AssignObjectSQLData(ref outProfileData, reader);
					// The table is read into a local before the FINISHED check. A null
					// outProfileData or Data therefore throws here and ends as SQL_QUERY_ERROR.
					Hashtable columnMapping = outProfileData.Data.ColumnMapping;

					if (returnState == RESULT_STATE.FINISHED)
					{
						// Passed by ref through the local, so entries added to the existing
						// Hashtable are seen through outProfileData. If CreateColumnMapping
						// assigns a new table, only the local receives it.
						CreateColumnMapping(reader, ref columnMapping, ProcedureName.ToLower());
					}
				}	
				else
				{
					returnState = RESULT_STATE.PROFILENOTFOUND;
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
