/*
 * Reads catalogue level rows through stored procedures whose names the caller supplies. Both
 * LevelModule methods follow one path: they bind integer id parameters, open a reader through
 * `_MicroCore.DBEngineMod`, and consume only the first row. That row goes to AssignObjectSQLData,
 * and only a FINISHED result leads to CreateColumnMapping. The reader is always closed in
 * `finally`. LevelAttributes and LevelLangAttributes are the serializable records for a level and
 * for its per-language texts. Their primary keys are IDLevel and IDRow respectively.
 */
using System;
using System.Data;
using System.Data.SqlClient;	// For parameter patterns...
using Quaretix.InShop.DatabaseLayer;


namespace Quaretix.InShop.MicroCore.Catalogue.Levels
{
	#region Level module
	/// <summary>
	/// Underlines a LevelModule object.
	/// </summary>
	public	class LevelModule : BaseModule
	{
	    public LevelModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule)
	    { }

		/// <summary>
		/// Read a root level (based on level_config) and reads according an instance of LevelData  (required 
		/// FriendlyName based on current language and default language)
		/// <param name="IDCurrentLanguage">Id of current language</param>
		/// <param name="outAccountData">Result LevelData instance</param>
		/// <param name="ProcedureName">Proc name etc sp_read_LevelRootData</param>
		/// <param name="IDDefLang">Default language ID</param>
		/// <returns> RESULT_STATE INITIALIZED - when error in stored procedure or sql server problem
		/// RESULT_STATE FINISHED and in DataPart there is structure with data </returns>
		/// </summary>
		public	RESULT_STATE ReadRootLevel(int IDCurrentLanguage, ref BaseData outAccountData, 
						string ProcedureName, int IDDefLang)
		{		
			// Every path through the try overwrites this with AssignObjectSQLData's result,
			// DBITEMNOTEXISTS or SQL_QUERY_ERROR.
			RESULT_STATE		outErrState		= RESULT_STATE.INITIALIZED;
			// Starts as null so the finally block can tell whether a reader was ever opened before
			// closing it.
			SqlDataReader		rsData =null;
			try
			{
				// The parameter names must match those declared by the stored procedure. The SQL
				// types are inferred from the int values.
				SqlParameter[]  spParameters	= new SqlParameter[2];
				spParameters[0]					= new SqlParameter("@IDCurrentLanguage", IDCurrentLanguage );
				spParameters[1]					= new SqlParameter("@IDDefLang", IDDefLang );
				rsData	= _MicroCore.DBEngineMod.ExecuteReader(ProcedureName,  spParameters);

				// Only the first row is consumed and any further rows are ignored. An empty result
				// returns DBITEMNOTEXISTS and leaves outAccountData untouched.
				if  (rsData.Read())
				{
					// outAccountData is passed by ref, so AssignObjectSQLData may replace the
					// caller's instance. CreateColumnMapping then works on the `Data` of whatever
					// instance is there afterwards. The procedure name is lowercased first, so
					// callers that differ only in letter case pass the same name.
					outErrState	= AssignObjectSQLData(ref outAccountData, rsData);					
					if (outErrState == RESULT_STATE.FINISHED)
						CreateColumnMapping( rsData, ref outAccountData.Data.ColumnMapping , ProcedureName.ToLower());
				}
				else
				{
					outErrState	= RESULT_STATE.DBITEMNOTEXISTS;
				}
			}
			catch (Exception exc)
			{
				// Any exception lands here, including one raised while assigning data. WriteError
				// records it as MicroCoreModule's last error and logs it at priority 1, and the
				// caller sees SQL_QUERY_ERROR.
				_MicroCore.WriteError(exc, 1);
				outErrState	= RESULT_STATE.SQL_QUERY_ERROR;
			}
			finally
			{
				// Runs on success, on an empty result and on failure alike, so the reader is never
				// left open by this method.
				if (rsData != null)
					rsData.Close();
			}
			return	outErrState;
		}
		
		/// <summary>
		/// Reads LevelLangAttributes from database and saves them into outData instance
		/// </summary>
		/// <param name="inpIDLevel">level id</param>
		/// <param name="inpIDLanguage">language id</param>
		/// <param name="ProcedureName">stored procedure name</param>
		/// <param name="outData">result</param>
		/// <returns>RESULT STATE</returns>
		public	RESULT_STATE ReadLevelLangAttrsByLevelAndLanguage (int inpIDLevel, int inpIDLanguage,
																string ProcedureName,  BaseData outData)
		{

			// Ends as the result of AssignObjectSQLData, DBITEMNOTEXISTS or SQL_QUERY_ERROR.
			// INITIALIZED is returned only if AssignObjectSQLData itself returns it.
			RESULT_STATE		outErrState		= RESULT_STATE.INITIALIZED;

			SqlParameter[]		spParameters	= new SqlParameter[2];
			
			// The Value assigned on the next line is what the procedure receives.
			spParameters[0]					= new SqlParameter("@intIDLevel", DbType.Int32);
			spParameters[0].Value			= inpIDLevel;

			spParameters[1]					= new SqlParameter("@intIDLanguage", DbType.Int32);
			spParameters[1].Value			= inpIDLanguage;

			// Starts as null so the finally block closes only a reader that was actually opened.
			SqlDataReader		rsData		= null;


			try
			{
				rsData	= _MicroCore.DBEngineMod.ExecuteReader(ProcedureName,  spParameters);

				if  (rsData.Read())	//there was at least a row!!!
				{
					// outData is a plain parameter, so the ref here only lets AssignObjectSQLData
					// rebind this local copy. The caller sees changes made to the object it passed
					// in, not a replacement.
					outErrState	= AssignObjectSQLData(ref outData, rsData);
					if (outErrState == RESULT_STATE.FINISHED)
						CreateColumnMapping( rsData, ref outData.Data.ColumnMapping , ProcedureName.ToLower());
				}
				else
					outErrState	= RESULT_STATE.DBITEMNOTEXISTS;
			}
			catch (Exception exc)
			{
				// Logs through WriteError, which also sets LastError and LastException, then
				// reports SQL_QUERY_ERROR.
				_MicroCore.WriteError(exc, 1);
				outErrState	= RESULT_STATE.SQL_QUERY_ERROR;
			}
			finally
			{
				// Closes the reader on every outcome, as in ReadRootLevel.
				if (rsData != null)
					rsData.Close();
			}
			return outErrState;
		}
	}
	#endregion Level module

	#region Level attributes
	/// <summary>
	/// Underlines a LevelAttributes object.
	/// </summary>
	[Serializable]
	public	class LevelAttributes : ISObjectBaseAttributes
	{
		//derived class	
		public	int							IDLevel						= -2147483648;
		public	short						Type						= 0;
		public	int							Ordering					= 1;
		public	string						Thumbnail					= string.Empty;
		public	string						Picture						= string.Empty;
		public	string						IDThumbnail					= string.Empty;
		public	string						IDPicture					= string.Empty;
		public	bool						Hidden						= false;
		public	bool						ShowLeafProducts			= false;
		public	bool						SaleForbidden				= false;
		/// <summary>
		/// Like IDLevel, this starts at int.MinValue until data is assigned.
		/// </summary>
		public	int							IDParentLevel				= -2147483648;
		public	DateTime					Date1						= DBEngine.DATETIME_NULL_VALUE;
		public	DateTime					Date2						= DBEngine.DATETIME_NULL_VALUE;
		public	DateTime					Date3						= DBEngine.DATETIME_NULL_VALUE;
		/// <summary>
		/// The int literal converts to the double -2147483648.0, so the numeric slots start at that
		/// value.
		/// </summary>
		public	double						Number1						= -2147483648;
		public	double						Number2						= -2147483648;
		public	double						Number3						= -2147483648;
		public	int							IDPropertyGroup				= -2147483648;

		/// <summary>
		/// Until SetPrimaryKey or a load assigns IDLevel, a new instance reports int.MinValue as
		/// its key.
		/// </summary>
		public	override	int GetPrimaryKey()  
		{			
			return	this.IDLevel;
		}
		public	override	void SetPrimaryKey( int Value)
		{			
			this.IDLevel	= Value;
		}

	}
	#endregion Level attributes

	#region Level Lang attributes

	/// <summary>
	/// Underlines a LevelLangAttributes object.
	/// </summary>
	[Serializable]
	public	class LevelLangAttributes : BaseAttributes
	{
		//derived class
		public	string						Name						= string.Empty;
		public	string						Keywords					= string.Empty;
		public	string						Description					= string.Empty;
		public	string						EnhancedDescription			= string.Empty;
		/// <summary>
		/// IDLevel and IDLanguage link the row to a level and a language, but neither is the key.
		/// </summary>
		public	int							IDLevel						= -2147483648;
		public	int							IDLanguage					= -2147483648;
		public	string						FriendlyName				= string.Empty;
		public	string						AutoFriendlyName			= string.Empty;
		public	string						Title						= string.Empty;
		public	string						PageDescription				= string.Empty;
		public	string						Text1						= string.Empty;
		public	string						Text2						= string.Empty;
		public	string						Text3						= string.Empty;
		public	string						Text4						= string.Empty;
		public	string						Text5						= string.Empty;
		public	bool						Disabled					= false;
		public	string						Banner						= string.Empty;
		public	string						IDBanner					= string.Empty;
		/// <summary>
		/// IDRow is what GetPrimaryKey and SetPrimaryKey read and write.
		/// </summary>
		public	int							IDRow						= -2147483648;

		/// <summary>
		/// Keyed on IDRow, so SetPrimaryKey leaves IDLevel and IDLanguage unchanged.
		/// </summary>
		public	override	int GetPrimaryKey()  
		{			
			return	this.IDRow;
		}
		public	override	void SetPrimaryKey( int Value)
		{			
			this.IDRow	= Value;
		}
	}
	#endregion Level Lang attributes

}
