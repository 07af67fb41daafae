using System;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Users.Accounts;
using Quaretix.InShop.MicroCore.Users.Rights;

namespace Quaretix.InShop.MicroCore
{
	// ##################################################

	public class GlobalSettSectionAttributes : ISObjectBaseAttributes
	{
		/// <summary>
		/// The generic base works through these accessors. For a section the key is
		/// IDGlobalSettSection.
		/// </summary>
		public override int GetPrimaryKey() { return IDGlobalSettSection; }
		public override void SetPrimaryKey(int Value) { IDGlobalSettSection = Value; }


		/// <summary>
		/// cnstInvalOrUnass marks a record not yet stored. The database assigns the identity value.
		/// </summary>
		public int		IDGlobalSettSection = DBConst.cnstInvalOrUnass;		// IDENTITY
		public string	SectionCode			= string.Empty;					// code for application sintay (API)

	}

	public class GlobalSettSubSectionAttributes : BaseAttributes
	{
		/// <summary>
		/// For a subsection the key is IDGlobalSettSubSection. IDGlobalSettSection is only the link
		/// to its parent.
		/// </summary>
		public override int GetPrimaryKey() { return IDGlobalSettSubSection; }
		public override void SetPrimaryKey(int Value) { IDGlobalSettSubSection = Value; }


		public int		IDGlobalSettSubSection	= DBConst.cnstInvalOrUnass;		// IDENTITY
		/// <summary>
		/// This must point to an existing section row.
		/// </summary>
		public int		IDGlobalSettSection		= DBConst.cnstInvalOrUnass;		// options: product, suser, ... [Name to String Definitions Tables(DefinitionType = sGlobalSettingsSection)]
		public string	Description				= string.Empty;					// branch description
		public string	SubSectionCode			= string.Empty;					// code for application sintay (API)

	}

	public class GlobalSettValueAttributes : BaseAttributes
	{
		public override int GetPrimaryKey() { return IDGlobalSettValue; }
		public override void SetPrimaryKey(int Value) { IDGlobalSettValue = Value; }


		public int		IDGlobalSettValue		= DBConst.cnstInvalOrUnass;		// IDENTITY
		/// <summary>
		/// This must point to an existing subsection, so a value is found by section, subsection
		/// and key together.
		/// </summary>
		public int		IDGlobalSettSubSection	= DBConst.cnstInvalOrUnass;		// value branch
		public string	KeyName					= string.Empty;					// key name
		public string	Value					= string.Empty;					// current value
		/// <summary>
		/// Value and DefaultValue are always strings. ValueType tells readers how to convert them.
		/// </summary>
		public string	ValueType				= string.Empty;					// data type [String Definitions Table(DefinitionType = sGlobalSettingsValueType)]
		public string	DefaultValue			= string.Empty;					// default value

	}

	/// <summary>
	/// Modul pro práci s global settings
	/// </summary>
	public class GlobalSettingsModule : BaseModule
	{


		/// <summary>
		/// Konstruktor.
		/// </summary>
		public GlobalSettingsModule(MicroCoreModule inMicroCoreModule)
			: base(inMicroCoreModule)
		{
		}


		/// <summary>
		/// Zjistí nastavení
		/// </summary>
		public RESULT_STATE ReadSettingByKey(String inpSection, String inpSubSection, String inpKey,
														ref  BaseData outAccountData, String ProcedureName)
		{
			// Every path overwrites this state. Errors never propagate; they come back as
			// SQL_QUERY_ERROR.
			RESULT_STATE iRes = RESULT_STATE.INITIALIZED;
			System.Data.SqlClient.SqlParameter[] sqlParams = new System.Data.SqlClient.SqlParameter[3];


			// Section, subsection and key are all sent as fixed-length ANSI text. The named
			// procedure must take exactly these three parameters.
			sqlParams[0] = new System.Data.SqlClient.SqlParameter("@strSection", System.Data.DbType.AnsiStringFixedLength);
			sqlParams[0].Value = inpSection;
			sqlParams[1] = new System.Data.SqlClient.SqlParameter("@strSubSection", System.Data.DbType.AnsiStringFixedLength);
			sqlParams[1].Value = inpSubSection;
			sqlParams[2] = new System.Data.SqlClient.SqlParameter("@strKeyName", System.Data.DbType.AnsiStringFixedLength);
			sqlParams[2].Value = inpKey;


			System.Data.SqlClient.SqlDataReader sqlReader = null;
			try
			{
				//výsledek je datová sada se sloupcem svázaným s primárním klíčem
				sqlReader = _MicroCore.DBEngineMod.ExecuteReader(ProcedureName, sqlParams);

				//získat data z datové sady
				if (sqlReader.Read())
				{
					//zařazení do pole struktur
					iRes = AssignObjectSQLData(ref  outAccountData, sqlReader);
                    // The mapping is built only after the row was assigned successfully, using the
                    // lower-cased procedure name.
                    if (iRes == RESULT_STATE.FINISHED) CreateColumnMapping(sqlReader, ref outAccountData.Data.ColumnMapping,ProcedureName.ToLower());

				}
				else
				{
					// A missing setting is reported as DBITEMNOTEXISTS, not as an error, and
					// outAccountData is left untouched.
					iRes = RESULT_STATE.DBITEMNOTEXISTS;
				}

			}
			catch (Exception SettingsE)
			{
				// The exception is logged under GLOBAL_ERROR. The reader is closed in finally
				// whether or not this runs.
				_MicroCore.WriteError(SettingsE, (int)GeneralEnum.GLOBAL_ERROR);
				iRes = RESULT_STATE.SQL_QUERY_ERROR;
			}
			finally
			{
				//uzavřít ADO recordset
				if (sqlReader != null) sqlReader.Close();
			}
			return iRes;
		}


		/// <summary>
		/// Zjistí Sekci
		/// </summary>
		public RESULT_STATE ReadSectionByName(String inpSection,
											ref  BaseData outAccountData, String ProcedureName)
		{
			// Same flow as ReadSettingByKey, with only @strSection sent.
			RESULT_STATE iRes = RESULT_STATE.INITIALIZED;
			System.Data.SqlClient.SqlParameter[] sqlParams = new System.Data.SqlClient.SqlParameter[1];


			sqlParams[0] = new System.Data.SqlClient.SqlParameter("@strSection", System.Data.DbType.AnsiStringFixedLength);
			sqlParams[0].Value = inpSection;


			System.Data.SqlClient.SqlDataReader sqlReader = null;
			try
			{
				//výsledek je datová sada se sloupcem svázaným s primárním klíčem
				sqlReader = _MicroCore.DBEngineMod.ExecuteReader(ProcedureName, sqlParams);

				//získat data z datové sady
				if (sqlReader.Read())
				{
					//zařazení do pole struktur
					iRes = AssignObjectSQLData(ref  outAccountData, sqlReader);
                    // Only the first matching row is used.
                    if (iRes == RESULT_STATE.FINISHED) CreateColumnMapping(sqlReader, ref outAccountData.Data.ColumnMapping,ProcedureName.ToLower());

				}
				else
				{
					iRes = RESULT_STATE.DBITEMNOTEXISTS;
				}

			}
			catch (Exception SettingsE)
			{
				_MicroCore.WriteError(SettingsE, (int)GeneralEnum.GLOBAL_ERROR);
				iRes = RESULT_STATE.SQL_QUERY_ERROR;
			}
			finally
			{
				//uzavřít ADO recordset
				if (sqlReader != null) sqlReader.Close();
			}
			return iRes;
		}

		/// <summary>
		/// Zjistí podsekci
		/// </summary>
		public RESULT_STATE ReadSubSectionByName(String inpSection, String inpSubSection,
												ref  BaseData outAccountData, String ProcedureName)
		{
			// Same flow again, with section and subsection sent.
			RESULT_STATE iRes = RESULT_STATE.INITIALIZED;
			System.Data.SqlClient.SqlParameter[] sqlParams = new System.Data.SqlClient.SqlParameter[2];


			sqlParams[0] = new System.Data.SqlClient.SqlParameter("@strSection", System.Data.DbType.AnsiStringFixedLength);
			sqlParams[0].Value = inpSection;
			sqlParams[1] = new System.Data.SqlClient.SqlParameter("@strSubSection", System.Data.DbType.AnsiStringFixedLength);
			sqlParams[1].Value = inpSubSection;


			System.Data.SqlClient.SqlDataReader sqlReader = null;
			try
			{
				//výsledek je datová sada se sloupcem svázaným s primárním klíčem
				sqlReader = _MicroCore.DBEngineMod.ExecuteReader(ProcedureName, sqlParams);

				//získat data z datové sady
				if (sqlReader.Read())
				{
					//zařazení do pole struktur
					iRes = AssignObjectSQLData(ref  outAccountData, sqlReader);
                    // The mapping is built only on a FINISHED assignment.
                    if (iRes == RESULT_STATE.FINISHED) CreateColumnMapping(sqlReader, ref outAccountData.Data.ColumnMapping,ProcedureName.ToLower());

				}
				else
				{
					iRes = RESULT_STATE.DBITEMNOTEXISTS;
				}

			}
			catch (Exception SettingsE)
			{
				_MicroCore.WriteError(SettingsE, (int)GeneralEnum.GLOBAL_ERROR);
				iRes = RESULT_STATE.SQL_QUERY_ERROR;
			}
			finally
			{
				//uzavřít ADO recordset
				if (sqlReader != null) sqlReader.Close();
			}
			return iRes;
		}

		/// <summary>
		/// Zjistí IS group type pro min price list supply
		/// </summary>
		/// <param name="outAccountGroupType">ID IS group type</param>
		/// <returns>ErrorCode</returns>
		public int ReadAccountGroupTypeForPriceListSupply(ref short outAccountGroupType)
		{
			int iRes = 0;


			//Provést:
			GetAccountGroupTypeForPriceListSupply(ref outAccountGroupType);


			return iRes;
		}

		int GetAccountGroupTypeForPriceListSupply(ref short outAccountGroupType)
		{
			int iRes = 0;


			//Vrátit návratovou hodnotu:
			return iRes;
		}

		/// <summary>
		/// Zjistí ID defaultního ceníku = kandidáta na ceníkovou cenu
		/// </summary>
		/// <param name="outPriceListID">ID defaultního ceníku = kandidáta na ceníkovou cenu</param>
		/// <returns>ErrorCode</returns>
		public int ReadGlobalDefaultPriceList(ref int outPriceListID)
		{
			int iRes = 0;


			//Provést:
			GetGlobalDefaultPriceList(ref outPriceListID);


			//Vrátit výslednou hodnotu:
			return iRes;
		}

		int GetGlobalDefaultPriceList(ref int outPriceListID)
		{
			int iRes = 0;


			//Vrátit výslednou hodnotu:
			return iRes;
		}
	}
}
