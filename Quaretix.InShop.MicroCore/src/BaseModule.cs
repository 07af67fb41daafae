/*
 * Reads stored-procedure results into generic BaseData rows and DataList collections, and writes
 * BaseData back through parameters built by reflection. Single-object reads run a procedure
 * through the shared core's database engine. They copy only the first row, column by column, with
 * AssignObjectSQLData and then attach a name-to-ordinal map from CreateColumnMapping, which is
 * cached on the core under the procedure label plus the column count. Collection reads get their
 * SQL from SqlProcedure.ToSql. ReadCollectionCount can fill a list with null placeholders that
 * later paged calls to ReadCollectionDataRequest overwrite slot by slot. Most failures are caught,
 * logged through the core, and returned as RESULT_STATE values rather than thrown.
 */
using System;
using System.Collections;

using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using System.Collections.Generic;
using System.Reflection;
using System.Collections.Specialized;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Xml;

namespace Quaretix.InShop.MicroCore
{
	//-------------------------------------------------------------------
	public class BaseModule
	{
		/// <summary>
		/// Shared core that owns the database engine, the error log and the column-layout cache
		/// used by every method here.
		/// </summary>
		protected MicroCoreModule _MicroCore = null;

		/// <summary>
		/// Every method reaches the database, the error log and the mapping cache through this
		/// core, so it has to be set before any other call.
		/// </summary>
		public BaseModule(MicroCoreModule inMicroCoreModule)
		{
			_MicroCore = inMicroCoreModule;
		}
		//-------------------------------------------------------------------
		// read object data by object key from database using stored procedure
		public RESULT_STATE ReadObjectRequest(String[] ForeignKeys, object[] ForeignKeyValues, ref BaseData outData, String procedureName)
		{
			// Clearing the reference first means the caller gets null when no row is found or the
			// reader cannot be opened.
			outData = null;
			return this.ReadFromDB(ForeignKeys, ForeignKeyValues, ref outData, procedureName);
		}
		//-------------------------------------------------------------------
		private RESULT_STATE ReadFromDB(String[] ForeignKeys, object[] ForeignKeyValues, ref BaseData outData, String procedureName)
		{
			RESULT_STATE result = RESULT_STATE.INITIALIZED;

			// add primary key to parameter array
			SqlParameter[] parametersPK = new SqlParameter[ForeignKeys.Length];
			// Keys and values are paired by index, so ForeignKeyValues needs at least as many
			// entries as ForeignKeys. For example, keys { "IDA", "IDB" } become parameters @IDA
			// and @IDB, both typed Int32.
			for (int i = 0; i < ForeignKeys.Length; i++)
			{
				parametersPK[i] = new SqlParameter("@" + ForeignKeys[i], DbType.Int32);
				parametersPK[i].Value = ForeignKeyValues[i];
			}
			//------
			//read data request
			SqlDataReader reader = null;
			try
			{
				reader = this._MicroCore.DBEngineMod.ExecuteReader(CommandType.StoredProcedure, procedureName, parametersPK);
				// Only the first row is read. Any further rows the procedure returns are ignored.
				if (reader.Read())
				{
					// assign data to BaseData fields
					result = this.AssignObjectSQLData(ref outData, reader);
					// The column map is attached only when the row was copied successfully,
					// because outData is null otherwise.
					if (result == RESULT_STATE.FINISHED)
						CreateColumnMapping(reader, ref outData.Data.ColumnMapping, procedureName.ToLower());
				}
				else
					result = RESULT_STATE.DBITEMNOTEXISTS;
			}
			catch (Exception e)
			{
				// The procedure name goes into both the message and ProcedureName, so the logged
				// entry shows which call failed.
				EMicroSqlError eMS = new EMicroSqlError(procedureName + ": " + e.Message, e);
				eMS.ProcedureName = procedureName;
				this._MicroCore.WriteError(eMS, 1);
				result = RESULT_STATE.SQL_QUERY_ERROR;
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
					reader.Dispose();
					reader = null;
				}
			}
			return result;
		}
		//-------------------------------------------------------------------
		// read object data by object key from database using stored procedure
		public RESULT_STATE ReadObjectRequest(Int32 inpKeyID, ref BaseData outData, String ProcedureName,String primaryKeyLabel, int inpLanguageID)
		{
			// The language ID is passed to the procedure as @intIDLanguage next to the key
			// parameter.
			outData = null;
			return this.ReadFromDB(inpKeyID, ref outData, ProcedureName, primaryKeyLabel, inpLanguageID);
		}
		//-------------------------------------------------------------------
		// get object data by object key from database using stored procedure
		public RESULT_STATE ReadObjectRequest(Int32 inpKeyID, ref BaseData outData, String ProcedureName,String primaryKeyLabel)
		{
			// The key is sent as a single Int32 parameter named "@" plus primaryKeyLabel.
			outData = null;
			return this.ReadFromDB(inpKeyID, ref outData, ProcedureName, primaryKeyLabel);
		}
		//-------------------------------------------------------------------
		// get object data by object key from database using stored procedure
		public RESULT_STATE ReadObjectByParams(ref BaseData outAccountData, String ProcedureName, params SqlParameter[] myParams)
		{
			RESULT_STATE result = RESULT_STATE.INITIALIZED;
			SqlDataReader reader = null; 

			//------
			try
			{
				// The caller supplies the parameters ready-made, and unlike the other reads this
				// method does not clear outAccountData beforehand.
				reader = this._MicroCore.DBEngineMod.ExecuteReader(ProcedureName,myParams );

				if (reader.Read())
				{
					result = this.AssignObjectSQLData(ref outAccountData, reader);
					if (result == RESULT_STATE.FINISHED)
						CreateColumnMapping(reader, ref outAccountData.Data.ColumnMapping, ProcedureName.ToLower());
				}
				else
				{
					result = RESULT_STATE.DBITEMNOTEXISTS;
				}
			}
			catch (Exception e)
			{
				// The raw exception is logged without being wrapped in EMicroSqlError, so the
				// procedure name is not attached to it.
				this._MicroCore.WriteError(e, 1);
				result = RESULT_STATE.SQL_QUERY_ERROR;
			}
			finally
			{
				if (reader != null) reader.Close();
			}
			return result;
		}
		//-------------------------------------------------------------------
		// read object data by object key from database using stored procedure
		public RESULT_STATE ReadObjectRequestWithLang(Int32 inpKeyID, ref BaseData outData, String ProcedureName, String primaryKeyLabel, Int32 inpIDLanguage, Int32 inpIDDefLang)
		{
			RESULT_STATE result = RESULT_STATE.INITIALIZED;
			outData = null;
			SqlDataReader reader = null; 

			// add primary key to parameter array
			SqlParameter[] parametersPK = new SqlParameter[3];
			// The procedure has to accept the key parameter together with @intIDLanguage and
			// @intIDDefLanguage, which are both fixed names.
			parametersPK[0] = new SqlParameter("@" + primaryKeyLabel, SqlDbType.Int);
			parametersPK[0].Value = inpKeyID;
			//lang values
			parametersPK[1] = new SqlParameter("@intIDLanguage", SqlDbType.Int);
			parametersPK[1].Value = inpIDLanguage;
			parametersPK[2] = new SqlParameter("@intIDDefLanguage", SqlDbType.Int);
			parametersPK[2].Value = inpIDDefLang;
			//----
			//------
			try
			{
				
				reader = this._MicroCore.DBEngineMod.ExecuteReader(ProcedureName, parametersPK); 
				if (reader.Read())
				{
					// assign data to BaseData fields
					result = this.AssignObjectSQLData(ref outData, reader);

					if (result == RESULT_STATE.FINISHED)
						CreateColumnMapping(reader, ref outData.Data.ColumnMapping, ProcedureName.ToLower());
				}
				else
					result = RESULT_STATE.DBITEMNOTEXISTS;
			}
			catch (Exception e)
			{
				EMicroSqlError eMS = new EMicroSqlError(ProcedureName + ": " + e.Message, e);
				eMS.ProcedureName = ProcedureName;
				this._MicroCore.WriteError(eMS, 1);
				result = RESULT_STATE.SQL_QUERY_ERROR;
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
					reader.Dispose();
					reader = null;
				}
			}
			return result;
		}
		//-------------------------------------------------------------------
		private RESULT_STATE ReadFromDB(Int32 inpKey, ref BaseData outData, String procedureName, String PrimaryKey)
		{
			RESULT_STATE result = RESULT_STATE.INITIALIZED;  

			// add primary key to parameter array
			SqlParameter[] parametersPK = new SqlParameter[1];
			// The parameter name is "@" plus PrimaryKey, so callers pass the bare name. For
			// example, "intID" becomes @intID.
			parametersPK[0] = new SqlParameter("@" + PrimaryKey, SqlDbType.Int);
			parametersPK[0].Value = inpKey;
			//------
			//read data request
			SqlDataReader reader = null; 
			try
			{
				reader = this._MicroCore.DBEngineMod.ExecuteReader(CommandType.StoredProcedure, procedureName, parametersPK);  
				if (reader.Read())
				{
					// assign data to BaseData fields
					result = this.AssignObjectSQLData(ref outData, reader);
					if (result == RESULT_STATE.FINISHED)
						CreateColumnMapping(reader, ref outData.Data.ColumnMapping, procedureName.ToLower());
				}
				else
					result = RESULT_STATE.DBITEMNOTEXISTS;
			}
			catch (Exception e)
			{
				EMicroSqlError eMS = new EMicroSqlError(procedureName + ": " + e.Message, e);
				eMS.ProcedureName = procedureName;
				this._MicroCore.WriteError(eMS, 1);
				result = RESULT_STATE.SQL_QUERY_ERROR;
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
					reader.Dispose();
					reader = null;
				}
			}
			return result;
		}
		//-------------------------------------------------------------------
		private RESULT_STATE ReadFromDB(Int32 inpKey, ref BaseData outData, String procedureName, String PrimaryKey, int inpLanguageID)
		{
			RESULT_STATE result = RESULT_STATE.INITIALIZED;  

			// add primary key to parameter array
			SqlParameter[] parametersPK = new SqlParameter[2];
			parametersPK[0] = new SqlParameter("@" + PrimaryKey, SqlDbType.Int);
			parametersPK[0].Value = inpKey;
			// This overload differs from the one above only in this extra language parameter.
			parametersPK[1] = new SqlParameter("@intIDLanguage", SqlDbType.Int);
			parametersPK[1].Value = inpLanguageID;
			//read data request
			SqlDataReader reader = null; 
			try
			{
				reader = this._MicroCore.DBEngineMod.ExecuteReader(procedureName, parametersPK);  
				if (reader.Read())
				{
					// assign data to BaseData fields
					result = this.AssignObjectSQLData(ref outData, reader);
					if (result == RESULT_STATE.FINISHED)
						CreateColumnMapping(reader, ref outData.Data.ColumnMapping, procedureName.ToLower());
				}
				else
					result = RESULT_STATE.DBITEMNOTEXISTS;
			}
			catch (Exception e)
			{
				EMicroSqlError eMS = new EMicroSqlError(procedureName + ": " + e.Message, e);
				eMS.ProcedureName = procedureName;
				this._MicroCore.WriteError(eMS, 1);
				result = RESULT_STATE.SQL_QUERY_ERROR;
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
					reader.Dispose();
					reader = null;
				}
			}
			return result;
		}

		//-------------------------------------------------------------------
		protected RESULT_STATE AssignObjectSQLData(ref BaseData outData, SqlDataReader inpReader)
		{
			RESULT_STATE result = RESULT_STATE.INITIALIZED;
			try
			{
				 
				// The column count decides the capacity of the new BaseData, and every column is
				// copied.
				int numOfData =	inpReader.FieldCount;
				outData = new BaseData(numOfData); 
				
				for (int i = 0; i < numOfData; ++i)
				{
					// Values are stored by ordinal in result-set order, and a NULL column is
					// stored as DBNull.Value, so the column map is what ties names to these
					// positions.
					outData.Data.Add(inpReader.GetValue(i));
				}
				result = RESULT_STATE.FINISHED;
			}
			catch (System.Exception e)
			{
				// If a column read fails, outData may already hold a partly filled object.
				this._MicroCore.WriteError(e, 1);
				result = RESULT_STATE.SQL_QUERY_ERROR;
			}
			return result;
		}

		//-------------------------------------------------------------------
		protected virtual RESULT_STATE AssignFromCache(Int32 inpKeyID, ref BaseData outData)
		{
			// The base version only clears outData and reports NOTIMPLEMENT, so a subclass has to
			// override it for cache lookups to return data.
			outData = null;
			return RESULT_STATE.NOTIMPLEMENT;
		}
		//-------------------------------------------------------------------
		protected virtual RESULT_STATE SaveToCache(Int32 inpKeyID, BaseData outData)
		{
			// The base version stores nothing and reports NOTIMPLEMENT.
			return RESULT_STATE.NOTIMPLEMENT;
		}
		//----------------------------------------
		public virtual RESULT_STATE CreateObjectRequest(BaseData inpObjectData, List<MappedColumn> columns, string StoreProcedure)
		{
			SqlParameter[] Parameters = null;

			// If parameter building fails, for example with SQL_MISSINGATTRIBUTE, that state is
			// returned and the procedure is never run.
			RESULT_STATE result = this.CreateSqlParams(inpObjectData, columns, out Parameters);
			if (result == RESULT_STATE.FINISHED)
			{
				try
				{
					// The procedure is expected to return the new key as its scalar result.
					// Convert.ToInt32 turns a null scalar into 0, which then becomes the primary
					// key.
					object id = _MicroCore.DBEngineMod.ExecuteScalar(CommandType.StoredProcedure, StoreProcedure, Parameters);
					// Convert.ToInt32 throws on a non-numeric result, and that exception is
					// handled by the catch below.
					inpObjectData.Attributes.SetPrimaryKey(Convert.ToInt32(id));
					result = RESULT_STATE.FINISHED;
				}
				catch (Exception e)
				{
					// The procedure name and the parameter array are attached to the exception
					// before it is handed to the overridable error handler.
					e.Data.Add("StoreProcedure", StoreProcedure);
					e.Data.Add("Parameters", Parameters);
					result = this.ProcessStoreObjectError(e); 
				}
			}
			return result;
		}
		//-------------------------------------------------------------------
		public Exception LastException
		{
			get
			{
				// The value is read from the shared core rather than stored here, so every module
				// built on the same core sees the same value.
				return _MicroCore.LastException;
			}
		}
		//-------------------------------------------------------------------
		protected virtual RESULT_STATE ProcessStoreObjectError(Exception e)
		{
			// Subclasses can override this to map particular store failures to other result
			// states. The base version logs the error and returns SQL_QUERY_ERROR.
			this._MicroCore.WriteError(e, 1);
			return RESULT_STATE.SQL_QUERY_ERROR;
		}
		//-------------------------------------------------------------------
		public RESULT_STATE UpdateObjectRequest(BaseData inpObjectData, List<MappedColumn> columns, string StoreProcedure)
		{
			SqlParameter[] Parameters = null;
			// Parameters are built exactly as for create, but the procedure runs as a non-query,
			// so no key is written back.
			RESULT_STATE result = this.CreateSqlParams(inpObjectData, columns, out Parameters);
			if (result == RESULT_STATE.FINISHED)
			{
				try
				{
					_MicroCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, StoreProcedure, Parameters);
					result = RESULT_STATE.FINISHED;
				}
				catch (Exception e)
				{
					// Unlike CreateObjectRequest, no procedure name or parameters are attached to
					// the exception before it is handled.
					result = this.ProcessStoreObjectError(e);
				}
			}

			return result;
		}
		//-------------------------------------------------------------------
		protected RESULT_STATE CreateSqlParams(BaseData inpObjectData, List<MappedColumn> columns, out SqlParameter[] Parameters)
		{
			RESULT_STATE result = RESULT_STATE.INITIALIZED;
			// There is one parameter slot for each mapped column, in column order.
			Parameters = new SqlParameter[columns.Count];

			Type SType = inpObjectData.Attributes.GetType();
 
			FieldInfo atrMemberInfo = null;
			// This variable carries the type chosen by SetSqlValue from one column to the next,
			// but it is applied only when that call has just returned DBNull.
			DbType dataType = DbType.String;
			for (int i = 0; i < columns.Count; ++i)
			{
				// The lookup is by public instance field, ignoring case, so a member declared as a
				// property is not found. For example, column Property "title" matches a field
				// named Title.
				atrMemberInfo = SType.GetField(columns[i].Property, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public); 
				if (atrMemberInfo != null)
				{
					object fieldValue = atrMemberInfo.GetValue(inpObjectData.Attributes);
					fieldValue = SetSqlValue(fieldValue,ref dataType);
					// The parameter name comes from the column's Name and the value comes from its
					// Property field, so the two can differ.
					Parameters[i] = new SqlParameter("@" + columns[i].Name, fieldValue); 
					// A parameter built from DBNull has no inferred type, so the type chosen by
					// SetSqlValue is applied here.
					if (fieldValue == DBNull.Value)
						Parameters[i].DbType = dataType;
					// NText is forced after the value is set, so it overrides any type inferred
					// from the value.
					if (columns[i].IsNText)
						Parameters[i].SqlDbType = SqlDbType.NText;
				}
				else
				{
					// The loop stops at the first missing field, so the slots after it stay null
					// and the whole array is unusable.
					result = RESULT_STATE.SQL_MISSINGATTRIBUTE;
					break;
				}
			}
			// The state is still INITIALIZED only if every column found its field.
			if (result == RESULT_STATE.INITIALIZED)
				result = RESULT_STATE.FINISHED;
			
			return result;
		}
		//-------------------------------------------------------------------
		//-------------------------------------------------------------------
		private Object SetSqlValue(Object Value, ref DbType type)
		{
			// An int or a short of 0 is passed through as a real value. Only Int32.MinValue stands
			// for "no value" on ints.
			if ((Value is int) && ((int)Value == Int32.MinValue))
			{
				type = DbType.Int32;
				return DBNull.Value;
			}
			// A double equal to Int32.MinValue (-2147483648.0) also counts as "no value".
			if ((Value is double) && ((double)Value == Int32.MinValue))
			{
				type = DbType.Double;
				return DBNull.Value;
			}
			// An empty string is sent as NULL, so an empty value cannot be stored.
			if ((Value is string) && ((string)Value == String.Empty))
			{
				type = DbType.String;
				return DBNull.Value;
			}
			// A DateTime equal to the engine's null marker is sent as NULL. Any other value, of
			// any type, is passed through unchanged.
			if ((Value is DateTime) && ((DateTime)Value == DBEngine.DATETIME_NULL_VALUE))
			{
				type = DbType.DateTime;
				return DBNull.Value;
			}

			return Value;
		}
		//-------------------------------------------------------------------
		public RESULT_STATE DeleteObjectRequest(int inpPrimaryKey, bool inpForceDelete, String ProcedureName, String PrimaryKey)
		{
			RESULT_STATE result = RESULT_STATE.INITIALIZED;
			SqlParameter[] arrayParams = null;

			// DeleteObjectRequest does not check the return value, which is FINISHED in every
			// case.
			this.CreateDeleteParams(ref arrayParams, inpPrimaryKey, inpForceDelete, PrimaryKey);
			try
			{
				// The procedure receives both the key and the force flag, and any failure is
				// logged with the procedure name.
				_MicroCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, ProcedureName, arrayParams);
				result = RESULT_STATE.FINISHED;
			}
			catch (Exception e)
			{
				EMicroSqlError eMS = new EMicroSqlError(ProcedureName + ": " + e.Message, e);
				eMS.ProcedureName = ProcedureName;
				this._MicroCore.WriteError(eMS, 1);
				result = RESULT_STATE.SQL_QUERY_ERROR;
			}

			return result;


		}
		//-------------------------------------------------------------------
		private RESULT_STATE CreateDeleteParams(ref SqlParameter[] myParams, int inpKeyID, bool inpForceDelete, String PrimaryKey)
		{
			RESULT_STATE result = RESULT_STATE.INITIALIZED;
			myParams = new SqlParameter[2];

			// Unlike the read methods, PrimaryKey is used as the parameter name exactly as given,
			// with no "@" added.
			myParams[0] = new SqlParameter(PrimaryKey, SqlDbType.Int);
			myParams[0].Value = inpKeyID;
			// This flag is always sent under the fixed name @bitforceDelete.
			myParams[1] = new SqlParameter("@bitforceDelete", SqlDbType.Bit);
			myParams[1].Value = inpForceDelete;

			result = RESULT_STATE.FINISHED;
			return result;
		}

		//-------------------------------------------------------------------
		public RESULT_STATE ExecuteQuery(SqlProcedure Procedure, ref DataList List)
		{
			RESULT_STATE result = RESULT_STATE.INITIALIZED;
			CommandType cType;
			EnumProcedureType procType;
			SqlParameter[] myParams;
			SqlDataReader reader = null; 
			// ToSql runs outside the try, so an exception it throws reaches the caller instead of
			// being logged. The ALL type with a limit of 0 asks for the full result set.
			string query = Procedure.ToSql(EnumProcedureType.ALL, out cType, out myParams, out procType, 0);
			try
			{
				// The list is cleared before the reader opens, so it stays empty if the query
				// fails.
				List.Clear();
				reader = this._MicroCore.DBEngineMod.ExecuteReader(cType, query, myParams);

				// The list's existing map object is passed in. Either it is filled, or it is
				// replaced by the cached instance, which is then stored back on the list.
				Hashtable ht = List.ColumnMapping;

				if (List.ColumnMapping.Count==0)
					CreateColumnMapping(reader, ref ht, Procedure.QueryConfig.Name.ToLower());
				List.ColumnMapping = ht;

				// Every row becomes a new BaseData appended in reader order, and the state
				// returned by AssignObjectSQLData is not checked.
				while (reader.Read())
				{
					BaseData rep = null;
					this.AssignObjectSQLData(ref rep, reader); 
					List.Add(rep);
				}
				List.ReadAll = true;

				result = RESULT_STATE.FINISHED;
			}
			catch (Exception e)
			{
				EMicroSqlError eMS = new EMicroSqlError(Procedure.QueryConfig.Name + ": " + e.Message, e);
				eMS.ProcedureName = Procedure.QueryConfig.Name;
				this._MicroCore.WriteError(eMS, 1);
				result = RESULT_STATE.SQL_QUERY_ERROR;
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
					reader.Dispose();
					reader = null;
				}
			}
			return result;
		}
		//-------------------------------------------------------------------
		public RESULT_STATE ReadCollectionCount(SqlProcedure Procedure, ref DataList List, ref int Count, int MaxCount, int MinCountForCountMethod, bool CountMethodDisabled)
		{
			// This overload always asks for full rows rather than short data.
			return ReadCollectionCount(Procedure, false, ref List, ref Count, MaxCount, MinCountForCountMethod, CountMethodDisabled);
		}

		/// <summary>
		/// Returns the record count and sizes the list to match. The random method loads real rows.
		/// The count method is used only when it is supported, not disabled, and the cap is absent
		/// (MaxCount &lt;= 0) or at least MinCountForCountMethod. Otherwise all rows are loaded.
		/// </summary>
		public RESULT_STATE ReadCollectionCount(SqlProcedure Procedure, bool shortDataRequired, ref DataList List, ref int Count, int MaxCount, int MinCountForCountMethod, bool CountMethodDisabled)
		{
			RESULT_STATE result = RESULT_STATE.INITIALIZED;
			CommandType cType;
			SqlParameter[] myParams;
			string query;
			// The random method is checked first, so it wins even when a count method is also
			// supported.
			if (Procedure.IsSupportedRndMethod())
			{
				String usedQuery; 
				// The random read uses PageSize and PageIndex of 0, passes MaxCount on to ToSql,
				// and the count is simply the number of rows that arrived.
				result = ReadCollectionDataRequest(Procedure, shortDataRequired, List, 0,0, MaxCount, true, out usedQuery); 
				List.UsedQuery = usedQuery;
				Count = List.Count;
			}
			else if ((Procedure.IsSupportedCountMethod() && !CountMethodDisabled) && (MaxCount <= 0 || MaxCount >= MinCountForCountMethod))
			{
				EnumProcedureType procType;
				// ToSql is called outside the try, so an exception from it is not logged here.
				// MaxCount is passed on so the count query can apply the cap itself.
				query = Procedure.ToSql(EnumProcedureType.COUNT, out cType, out myParams, out procType, MaxCount);
				List.UsedQuery = query;
				try
				{
					object co = null;
					// The scalar is converted with Convert.ToInt32, so a DBNull result throws and
					// is logged as SQL_QUERY_ERROR.
					co = this._MicroCore.DBEngineMod.ExecuteScalar(cType, query, myParams);

					// A null scalar leaves Count at the value the caller passed in.
					if (co != null) Count = Convert.ToInt32(co);
					// The cap is applied again here. A MaxCount of 0 or less means no cap.
					if (MaxCount>0 && Count > MaxCount) Count = MaxCount;
					// The list is filled with Count null placeholders, to be replaced later by
					// paged reads. For example, a count of 250 with MaxCount 100 gives 100 null
					// entries.
					BaseData[] outData = new BaseData[Count];

					// The placeholders are appended after whatever the list already holds, because
					// the list is not cleared in this branch.
					List.AddRange(outData);
					result = RESULT_STATE.FINISHED;
				}
				catch (Exception e)
				{
					EMicroSqlError eMS = new EMicroSqlError(Procedure.QueryConfig.Name + ": " + e.Message, e);
					// The query text, command type and parameters are attached to the error, so
					// the logged entry can reproduce the count call.
					eMS.Data.Add("query", query);
					eMS.Data.Add("cType", cType);
					eMS.Data.Add("myParams",myParams);
					eMS.ProcedureName = Procedure.QueryConfig.Name;
					this._MicroCore.WriteError(eMS, 1);
					result = RESULT_STATE.SQL_QUERY_ERROR;
				}
			}
			else
			{
				String usedQuery;
				// With PageSize and PageIndex both 0, GetListIndex gives (0 - 1) * 0 + r = r. Rows
				// are therefore placed from slot 0 upward if ToSql returns a paged type.
				result = ReadCollectionDataRequest(Procedure, shortDataRequired, List , 0,0, MaxCount, out usedQuery);
				List.UsedQuery = usedQuery;
				Count = List.Count;
			}
			return result;
		}

		//-------------------------------------------------------------------
		public RESULT_STATE LoadExtIDByProp(string Column, string query, int langid, out StringDictionary dict)
		{
			RESULT_STATE result = RESULT_STATE.INITIALIZED;
			// A new dictionary is created even on failure, so the out value is never null.
			// StringDictionary compares keys without regard to case.
			dict = new StringDictionary();

			string ext;
			SqlParameter[] myParams;
			SqlDataReader reader = null;
			try
			{
				myParams = new SqlParameter[2];
				myParams[0] = new SqlParameter("@Column", Column);
				myParams[1] = new SqlParameter("@LangID", langid);
				// The query argument is the name of a stored procedure that must accept @Column
				// and @LangID.
				reader = this._MicroCore.DBEngineMod.ExecuteReader(CommandType.StoredProcedure, query, myParams);
				try
				{
					while (reader.Read())
					{
						// Column 1 gives the key and column 0 the value. Rows whose key column is
						// NULL are skipped.
						if (!reader.IsDBNull(1))
						{
							// The key is normalised through XmlFormatter before use, so two raw
							// values that format to the same text collide.
							ext = XmlFormatter.Format(reader.GetValue(1));
							if (!dict.ContainsKey(ext))
							{
								// For a duplicate key, the first row read wins and later rows are
								// ignored.
								dict.Add(ext, reader.GetString(0));
							}
						}
					}
				}
				finally
				{
					// The inner finally closes the reader even when a row fails, and the outer
					// catch then logs the error.
					reader.Close();
				}
				result = RESULT_STATE.FINISHED;
			}
			catch (Exception e)
			{
				  EMicroSqlError eMS = new EMicroSqlError(query + ": " + e.Message, e);
				  eMS.ProcedureName = query;
				  this._MicroCore.WriteError(eMS,1);

				result = RESULT_STATE.SQL_QUERY_ERROR; 
			}
			return result;
		}

		//-------------------------------------------------------------------
		public RESULT_STATE LoadExtIDByPropDefault(string Column, string Table, out StringDictionary dict)
		{
			RESULT_STATE result = RESULT_STATE.INITIALIZED;
			dict = new StringDictionary();

			string ext;
			SqlParameter[] myParams;
			SqlDataReader reader = null;
			try
			{
				myParams = new SqlParameter[2];
				// This is the same lookup as LoadExtIDByProp, but through a fixed procedure with a
				// table name instead of a language.
				myParams[0] = new SqlParameter("@Column", Column);
				// The table name is wrapped in brackets before it is passed to the procedure.
				myParams[1] = new SqlParameter("@Table", '[' + Table + ']');
				// The procedure name is fixed here, so only Column and Table vary between calls.
				reader = this._MicroCore.DBEngineMod.ExecuteReader(CommandType.StoredProcedure, "sp_read_extid_ByPropDef", myParams);
				try
				{
					while (reader.Read())
					{
						if (!reader.IsDBNull(1))
						{
							ext = XmlFormatter.Format(reader.GetValue(1));
							if (!dict.ContainsKey(ext))
							{
								dict.Add(ext, reader.GetString(0));
							}
						}
					}
				}
				finally
				{
					reader.Close();
				}
				result = RESULT_STATE.FINISHED;
			}
			catch (Exception e)
			{
				EMicroSqlError eMS = new EMicroSqlError("sp_read_extid_ByPropDef" + ": " + e.Message, e);
				eMS.ProcedureName = "sp_read_extid_ByPropDef";
				this._MicroCore.WriteError(eMS, 1);

				result = RESULT_STATE.SQL_QUERY_ERROR;
			}
			return result;
		}

		//-------------------------------------------------------------------
		public RESULT_STATE LoadPrimaryIDsFromExtID(string[] pInfos, string[] ExtIDs, string query, out int[] idS)
		{
			// Slots start at 0. A DBNull column gives Int32.MinValue, the same "no value" marker
			// that SetSqlValue maps back to NULL.
			idS = new int[pInfos.Length];//vsetky hodnoty 0

			SqlParameter[] myParams;
			SqlDataReader reader = null;
			try
			{
				// Each name in pInfos serves both as a parameter name and as the result column to
				// read back, and ExtIDs supplies the matching value by index.
				myParams = new SqlParameter[pInfos.Length];
				for (int i = 0; i < pInfos.Length; ++i)
				{
					// Values are passed as given, with the parameter type taken from the value.
					myParams[i] = new SqlParameter("@" + pInfos[i], ExtIDs[i]);
				}
				reader = this._MicroCore.DBEngineMod.ExecuteReader(CommandType.StoredProcedure, query, myParams);


				// Only the first row is used. No row gives DBITEMNOTEXISTS, with every slot left
				// at 0.
				if (reader.Read())
				{
					int x;
					for (int i = 0; i < pInfos.Length; ++i)
					{

						// Columns are located by name, so their order in the result does not have
						// to match pInfos.
						x = reader.GetOrdinal(pInfos[i]);
						if (x > -1)
						{
							if (reader.IsDBNull(x))
								idS[i] = Int32.MinValue;
							else
								idS[i] = reader.GetInt32(x);

						}
						else
						{
							// A name that is not found returns immediately, leaving the slots
							// after it at 0.
							return RESULT_STATE.DBITEMNOTEXISTS;
						}
					}
					return RESULT_STATE.FINISHED;
				}
				// The finally below still closes the reader after each return in this try.
				return RESULT_STATE.DBITEMNOTEXISTS;
			}
			catch (Exception e)
			{
				EMicroSqlError eMS = new EMicroSqlError(query + ": " + e.Message, e);
				eMS.ProcedureName = query;
				this._MicroCore.WriteError(eMS, 1);

				return RESULT_STATE.SQL_QUERY_ERROR;
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		//-------------------------------------------------------------------
		public RESULT_STATE ReadCollectionDataRequest(SqlProcedure Procedure, DataList List, int PageSize, int PageIndex,
													  int MaxCount, out String usedQuery)
		{

			// This overload always asks for full rows rather than short data.
			return ReadCollectionDataRequest(Procedure, false, List, PageSize, PageIndex, MaxCount, out usedQuery);
		}
		//-------------------------------------------------------------------
		public RESULT_STATE ReadCollectionDataRequest(SqlProcedure Procedure, bool shortDataRequired, DataList List, int PageSize, int PageIndex,
									   int MaxCount, out String usedQuery)
		{

			// This overload requests a paged read, not a random one.
			return ReadCollectionDataRequest(Procedure, shortDataRequired, List, PageSize, PageIndex, MaxCount, false, out usedQuery);
		}

		public RESULT_STATE ReadCollectionDataRequest(SqlProcedure Procedure, bool shortDataRequired, DataList List, int PageSize, int PageIndex, 
			int MaxCount, bool Rnd, out String usedQuery)
		{
			RESULT_STATE result = RESULT_STATE.INITIALIZED;

			CommandType cType;
			SqlParameter[] myParams;
			// Rnd chooses between the RANDOM and PAGE request types. The PageIndex, PageSize and
			// MaxCount values go to ToSql unchanged.
			EnumProcedureType procType = Rnd ? EnumProcedureType.RANDOM:EnumProcedureType.PAGE;
			// ToSql may change procType, so the type it returns, not the requested one, decides
			// below how rows are placed.
			string query = Procedure.ToSql(procType, shortDataRequired, out cType, out myParams, PageIndex, PageSize, out procType, MaxCount);
			usedQuery = query;
 
			SqlDataReader reader = null;
			int recCount = 0; 
			int index = 0;
			try
			{
				// Any failure from here on leaves the list holding whatever rows were already
				// placed.
				reader = this._MicroCore.DBEngineMod.ExecuteReader(cType, query, myParams);

				recCount = 0;
				index = 0;
				// Only a plain query starts from an empty list. Paged loads keep earlier pages and
				// placeholders in place.
				if (procType == EnumProcedureType.ALL) List.Clear();
 
				Hashtable ht = List.ColumnMapping;
				// The column map is built only once per list and then reused for later pages.
				if (List.ColumnMapping.Count == 0)
					CreateColumnMapping(reader, ref ht, Procedure.QueryConfig.Name.ToLower());
				List.ColumnMapping = ht;


				int idLang;
				// A value of -1 marks records whose procedure is not language dependent.
				if (Procedure.QueryConfig.IsLanguageDepend)
					idLang = Procedure.CurrentLanguageID;
				else idLang = -1;
				// The list and every record built below get the same language ID.
				List.IDLanguage = idLang;

				while (reader.Read())
				{
					// For a paged read, page 3 with size 20 puts the sixth record at (3 - 1) * 20
					// + 5 = 45. For other types the index is simply the running record count.
					index = GetListIndex((procType == EnumProcedureType.PAGE), PageIndex, recCount, PageSize);
					
					BaseData rep = null;
					AssignObjectSQLData(ref rep, reader);
					rep.IDLanguage = idLang;

					// Paged results overwrite slots that already exist, for example the
					// placeholders added by ReadCollectionCount. Records beyond the current count
					// are appended, which places them correctly only if the list is filled up to
					// that index.
					if ((procType == EnumProcedureType.PAGE) && (List.Count > index))
						List[index] = rep;
					else
						List.Add(rep);

					recCount++;
				}
				// ReadAll is set only when the whole result came from one query. A paged load
				// leaves the list marked as partial.
				List.ReadAll = (procType == EnumProcedureType.ALL);
				result = RESULT_STATE.FINISHED;

			}
			catch (Exception e)
			{
				EMicroSqlError eMS = new EMicroSqlError(Procedure.QueryConfig.Name + ": " + e.Message, e);
				eMS.ProcedureName = Procedure.QueryConfig.Name;
				this._MicroCore.WriteError(eMS, 1);
				result = RESULT_STATE.SQL_QUERY_ERROR;
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
					reader.Dispose();
					reader = null;
				}
			}
			return result;
		}
		//-------------------------------------------------------------------
		protected void CreateColumnMapping(SqlDataReader inReader, ref Hashtable colMapping, string ProcedureLabel)
		{
			bool cachedMappingFound = false;
			// The cache key is the lowercased label followed by the column count. For example,
			// "sp_items" with 5 columns gives "sp_items5", so one procedure returning different
			// column counts gets separate maps.
			if (_MicroCore.ColumnMapping.ContainsKey(ProcedureLabel.ToLower() + inReader.FieldCount.ToString()))
			{
				colMapping = (Hashtable)_MicroCore.ColumnMapping[ProcedureLabel.ToLower() + inReader.FieldCount.ToString()];
				// An empty or null cached map is dropped and rebuilt instead of being handed back.
				if ((colMapping != null) && (colMapping.Count > 0))
					cachedMappingFound = true;
				else _MicroCore.ColumnMapping.Remove(ProcedureLabel.ToLower() + inReader.FieldCount.ToString());
			}


			if (!cachedMappingFound)
			{
				// The columns are added into the map object that was passed in, so the caller's
				// list or data sees them without any copy.
				for (int i = 0; i < inReader.FieldCount; ++i)
				{
					string name = inReader.GetName(i).ToLower();

					// Names are lowercased, and only the first ordinal is kept for a duplicate
					// column name.
					if (!colMapping.ContainsKey(name)) colMapping.Add(name, i);

				}
				// The map object itself is stored in the shared cache, so every caller that gets
				// it back holds the same Hashtable instance.
				_MicroCore.ColumnMapping.Add(ProcedureLabel.ToLower() + inReader.FieldCount.ToString(), colMapping);
			}

		}
		//-------------------------------------------------------------------
		private int GetListIndex(bool IsPageList, int PageIndex, int RecIndex, int PageSize)
		{
			if (IsPageList)
			{
				// PageIndex counts from 1 here. For example, PageIndex 2 with PageSize 10 maps
				// record 0 to slot 10.
				return (PageIndex - 1) * PageSize + RecIndex; 
			}
			else
			{
				return RecIndex;
			}

		}
	

		//-------------------------------------------------------------------
		public RESULT_STATE LoadIDs(String Procedure, out Hashtable table)
		{
			RESULT_STATE result = RESULT_STATE.INITIALIZED;
			SqlParameter[] myParams = new SqlParameter[0];
			SqlDataReader reader = null;
			int id;
			string name;
			table = new Hashtable();
			try
			{
				// The procedure is called with no parameters and must return an int ID in column 0
				// and a string name in column 1.
				reader = this._MicroCore.DBEngineMod.ExecuteReader(Procedure, myParams);
				while (reader.Read())
				{
					id = reader.GetInt32(0);
					name = reader.GetString(1);
					// The table is keyed by name. A duplicate name or a NULL column throws, which
					// is logged as SQL_QUERY_ERROR and leaves the table holding the rows read
					// before it.
					table.Add(name, id);
				}
				result = RESULT_STATE.FINISHED;
			}
			catch (Exception e)
			{
				EMicroSqlError eMS = new EMicroSqlError(Procedure + ": " + e.Message, e);
				eMS.ProcedureName = Procedure;
				this._MicroCore.WriteError(eMS, 1);

				result = RESULT_STATE.SQL_QUERY_ERROR;
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
			return result;
		}
		//-------------------------------------------------------------------
		public RESULT_STATE LoadExternalIDs(String Procedure, out Hashtable table)
		{
			RESULT_STATE result = RESULT_STATE.INITIALIZED;

			SqlParameter[] myParams = new SqlParameter[0];

			SqlDataReader reader = null;
			int id;
			string name;
			table = new Hashtable();
			try
			{

				reader = this._MicroCore.DBEngineMod.ExecuteReader(Procedure, myParams);
				while (reader.Read())
				{
					id = reader.GetInt32(0);
					name = reader.GetString(1); 
					// This is the reverse of LoadIDs: the table is keyed by ID with the name as
					// its value, and a duplicate ID throws the same way.
					table.Add(id, name);
				}
				result = RESULT_STATE.FINISHED;
			}
			catch (Exception e)
			{
				EMicroSqlError eMS = new EMicroSqlError(Procedure + ": " + e.Message, e);
				eMS.ProcedureName = Procedure;
				this._MicroCore.WriteError(eMS, 1);

				result = RESULT_STATE.SQL_QUERY_ERROR;
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
			return result;
		}
		//----------------------------------------
		public RESULT_STATE GetExternalIDs(ref BaseData outData, String procedureName, int PrimaryKey)
		{
			RESULT_STATE result = RESULT_STATE.INITIALIZED;
			SqlParameter[] parametersPK = new SqlParameter[1];
			// The procedure must accept @intRowID, and only the first returned row is used.
			parametersPK[0] = new SqlParameter("@intRowID", PrimaryKey);

			SqlDataReader reader = null;
			try
			{
				// The row is copied and mapped just as in the single-object reads. outData is not
				// cleared first, but a successful read replaces it with a new object.
				reader = this._MicroCore.DBEngineMod.ExecuteReader(procedureName, parametersPK);
				if (reader.Read())
				{
					result = this.AssignObjectSQLData(ref outData, reader);
					if (result == RESULT_STATE.FINISHED)
						CreateColumnMapping(reader, ref outData.Data.ColumnMapping, procedureName.ToLower());
				}
				else
					result = RESULT_STATE.DBITEMNOTEXISTS;
			}
			catch (Exception e)
			{
				EMicroSqlError eMS = new EMicroSqlError(procedureName + ": " + e.Message, e);
				eMS.ProcedureName = procedureName;
				this._MicroCore.WriteError(eMS, 1);


				result = RESULT_STATE.SQL_QUERY_ERROR;
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
			return result;
		}
		//-------------------------------------------------------------------
	}
}
