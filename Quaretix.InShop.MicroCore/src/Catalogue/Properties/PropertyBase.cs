/*
 * Writes property-base settings to the database through stored procedures. The public Store and
 * Update methods create a fresh PropertyBaseAttributes and hand it by ref to
 * SplitPropertyBaseData. Whatever that object then holds goes to a private writer, which binds
 * twelve typed parameters and calls ExecuteNonQuery on `sp_create_PropertyBase` or
 * `sp_update_PropertyBase`. Every writer returns FINISHED on success. On an exception it logs a
 * business-layer error of priority 1 directly through LogObjectMod and returns SQL_QUERY_ERROR.
 * All results are RESULT_STATE values cast to int.
 */
using System;
using System.Data;
using System.Data.SqlClient;	// For parameter patterns...

using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.MicroCore.Catalogue.Properties
{
	/// <summary>
	/// Contains stored procedures for database handling of PropertyName attributes.
	/// </summary>
	public class PropertyBaseModule : BaseModule
	{
		public PropertyBaseModule(MicroCoreModule inMicroCoreModule)
		:	base( inMicroCoreModule )
		{	}

		/// <summary>Stores propertyBase complex via stored proc.</summary>
		/// <param name="inpPropertyBaseData">PropertyBase to be stored.</param>
		/// <returns>Result state with ID, never null.</returns>
		public	int StorePropertyBaseData(
								PropertyBaseData inpPropertyBaseData,
								ref int outPropertyBaseID)
		{
			// A new instance per call, so every field starts at its declared default unless
			// SplitPropertyBaseData changes it.
			PropertyBaseAttributes	propertyBase	= new PropertyBaseAttributes();

			// Replaced by StorePropertyBase's result; SplitPropertyBaseData's return value is not
			// checked.
			int	errState	= (int) RESULT_STATE.INITIALIZED;

			// Split attributes so they could be sent to SP...
			this.SplitPropertyBaseData(inpPropertyBaseData, ref propertyBase);
			// outPropertyBaseID is forwarded by ref, so any assignment inside StorePropertyBase
			// reaches the caller.
			errState	= this.StorePropertyBase(propertyBase, ref outPropertyBaseID);

			return errState;
		}

		private	int	StorePropertyBase(PropertyBaseAttributes inpPropertyBase, ref int outPropertyBaseID)
		{
			int		errState		= (int) RESULT_STATE.INITIALIZED;
			
			// Preparation of stored procedure parameters...
			SqlParameter[]	spParameters	= new SqlParameter[12];
			// The parameter order and names must match `sp_create_PropertyBase`. IDPropertyBase,
			// IDDefaultPropertyTextValue and Type are not sent.
			spParameters[0]		= new SqlParameter(	"@interval_step",
				DbType.Double);
			spParameters[0].Value	= inpPropertyBase.IntervalStep;
			spParameters[1]		= new SqlParameter(	"@interval_step_extra_charge",
				DbType.Double);
			spParameters[1].Value	= inpPropertyBase.IntervalStepExtraCharge;
			spParameters[2]		= new SqlParameter(	"@initial_charge",
				DbType.Double);
			spParameters[2].Value	= inpPropertyBase.InitialCharge;
			spParameters[3]		= new SqlParameter(	"@date_from",
				DbType.DateTime);
			spParameters[3].Value	= inpPropertyBase.DateFrom;
			spParameters[4]		= new SqlParameter(	"@date_to",
				DbType.DateTime);
			spParameters[4].Value	= inpPropertyBase.DateTo;
			spParameters[5]		= new SqlParameter(	"@date_step",
				DbType.Double);
			spParameters[5].Value	= inpPropertyBase.DateStep;
			spParameters[6]		= new SqlParameter(	"@number_from",
				DbType.Double);
			spParameters[6].Value	= inpPropertyBase.NumberFrom;
			spParameters[7]		= new SqlParameter(	"@number_to",
				DbType.Double);
			spParameters[7].Value	= inpPropertyBase.NumberTo;
			spParameters[8]		= new SqlParameter(	"@number_step",
				DbType.Double);
			spParameters[8].Value	= inpPropertyBase.NumberStep;
			spParameters[9]		= new SqlParameter(	"@default_date",
				DbType.DateTime);
			spParameters[9].Value	= inpPropertyBase.DefaultDate;
			spParameters[10]	= new SqlParameter(	"@default_number",
				DbType.Double);
			spParameters[10].Value	= inpPropertyBase.DefaultNumber;
			spParameters[11]	= new SqlParameter(	"@default_bool",
				DbType.Int16);
			// DefaultBool is a bool and is passed as the bool itself. No conversion to 0 or 1
			// happens here.
			spParameters[11].Value	= inpPropertyBase.DefaultBool;
			
			// Store propertyBase via stored procedure...
			try
			{
				// The affected-row count from ExecuteNonQuery is not read. Reaching the next line
				// only means no exception was thrown.
				this._MicroCore.DBEngineMod.ExecuteNonQuery("sp_create_PropertyBase", 	spParameters);
				
				errState	= (int) RESULT_STATE.FINISHED;
			}
			catch (Exception	exl)	// DB layer error...
			{
				// This builds the log request by hand instead of calling WriteError.
				// MicroCoreModule's LastError and LastException therefore stay unchanged, and the
				// stack trace is not logged.
				Misc.Logging.MessageLogRequest	logRequest	= new Misc.Logging.MessageLogRequest();
				logRequest.Description	= exl.Source;
				logRequest.Message		= exl.Message;
				logRequest.Priority		= 1;
				
				// Same log file and request type that WriteError uses, so these entries sit
				// alongside other business-layer errors.
				logRequest.LogFileID	= Misc.Logging.LogFileIdentifier.BusinessLayer;
				logRequest.RequestType	= Misc.Logging.LogRequestType.Error;

				this._MicroCore.LogObjectMod.WriteMessage(logRequest);

				// The caller gets only this code; the exception itself is not rethrown.
				errState	= (int) RESULT_STATE.SQL_QUERY_ERROR;			
			}

			return errState;
		}

		/// <summary>Updates userISObject complex via stored proc.</summary>
		/// <param name="inpPropertyBaseData">PropertyBase to be updated.</param>
		/// <returns>Result state, never null.</returns>
		public	int UpdatePropertyBaseData(PropertyBaseData inpPropertyBaseData)
		{
			// Follows the same steps as StorePropertyBaseData but returns no id.
			PropertyBaseAttributes	propertyBase	= new PropertyBaseAttributes();

			int	errState	= (int) RESULT_STATE.INITIALIZED;
			
			// Split attributes so they could be sent to SP...
			this.SplitPropertyBaseData(inpPropertyBaseData, ref propertyBase);
			// As in StorePropertyBaseData, only the writer's state is returned.
			errState	= this.UpdatePropertyBase(propertyBase);

			return errState;
		}

		/// <summary>Updates propertyBase via stored proc.</summary>
		/// <param name="inpPropertyBase">PropertyBase to be updated.</param>
		/// <returns>Result state, never null.</returns>
		private	int UpdatePropertyBase(PropertyBaseAttributes inpPropertyBase)
		{
			int		errState		= (int) RESULT_STATE.INITIALIZED;
			
			// Preparation of stored procedure parameters...
			SqlParameter[]	spParameters	= new SqlParameter[12];
			// Same twelve parameters in the same order as StorePropertyBase. A change to one list
			// needs the matching change in the other to keep both procedures in step.
			spParameters[0]		= new SqlParameter(	"@interval_step",
				DbType.Double);
			spParameters[0].Value	= inpPropertyBase.IntervalStep;
			spParameters[1]		= new SqlParameter(	"@interval_step_extra_charge",
				DbType.Double);
			spParameters[1].Value	= inpPropertyBase.IntervalStepExtraCharge;
			spParameters[2]		= new SqlParameter(	"@initial_charge",
				DbType.Double);
			spParameters[2].Value	= inpPropertyBase.InitialCharge;
			spParameters[3]		= new SqlParameter(	"@date_from",
				DbType.DateTime);
			spParameters[3].Value	= inpPropertyBase.DateFrom;
			spParameters[4]		= new SqlParameter(	"@date_to",
				DbType.DateTime);
			spParameters[4].Value	= inpPropertyBase.DateTo;
			spParameters[5]		= new SqlParameter(	"@date_step",
				DbType.Double);
			spParameters[5].Value	= inpPropertyBase.DateStep;
			spParameters[6]		= new SqlParameter(	"@number_from",
				DbType.Double);
			spParameters[6].Value	= inpPropertyBase.NumberFrom;
			spParameters[7]		= new SqlParameter(	"@number_to",
				DbType.Double);
			spParameters[7].Value	= inpPropertyBase.NumberTo;
			spParameters[8]		= new SqlParameter(	"@number_step",
				DbType.Double);
			spParameters[8].Value	= inpPropertyBase.NumberStep;
			spParameters[9]		= new SqlParameter(	"@default_date",
				DbType.DateTime);
			spParameters[9].Value	= inpPropertyBase.DefaultDate;
			spParameters[10]	= new SqlParameter(	"@default_number",
				DbType.Double);
			spParameters[10].Value	= inpPropertyBase.DefaultNumber;
			spParameters[11]	= new SqlParameter(	"@default_bool",
				DbType.Int16);
			spParameters[11].Value	= inpPropertyBase.DefaultBool;
			
			try
			{
				// Success is again judged only by the absence of an exception.
				this._MicroCore.DBEngineMod.ExecuteNonQuery("sp_update_PropertyBase", 	spParameters);
				
				errState	= (int) RESULT_STATE.FINISHED;
			}
			catch (Exception	exl)	// DB layer error...
			{
				// Logged exactly like a failed store: Source as Description, Message as Message,
				// priority 1.
				Misc.Logging.MessageLogRequest	logRequest	= new Misc.Logging.MessageLogRequest();
				logRequest.Description	= exl.Source;
				logRequest.Message		= exl.Message;
				logRequest.Priority		= 1;
				
				logRequest.LogFileID	= Misc.Logging.LogFileIdentifier.BusinessLayer;
				logRequest.RequestType	= Misc.Logging.LogRequestType.Error;

				this._MicroCore.LogObjectMod.WriteMessage(logRequest);

				errState	= (int) RESULT_STATE.SQL_QUERY_ERROR;
			}

			return errState;
		}

		/// <summary>Deltas a PropertyBase of certain ID via stored proc, including 
		/// datapart of iSObject.</summary>
		/// <param name="inpPropertyBaseID">PropertyBase to be deleted.</param>
		/// <returns>State of processing, never returns null.</returns>
		public	int	DeletePropertyBaseData(int inpPropertyBaseID)
		{
			int	errState	= (int) RESULT_STATE.INITIALIZED;

			// Forwards the id unchanged and returns the private method's state.
			errState	= this.DeletePropertyBase(inpPropertyBaseID);

			return errState;
		}

		/// <summary>Deletes a PropertyBase via stored proc.</summary>
		/// <param name="inpPropertyBaseID">PropertyBase to be deleted.</param>
		/// <returns>State of processing, never returns null.</returns>
		private	int	DeletePropertyBase(int inpPropertyBaseID)
		{
			int		errState		= (int) RESULT_STATE.INITIALIZED;
			
			// Preparation of stored procedure parameters...
			SqlParameter[]	spParameters	= new SqlParameter[0];
			
			try
			{
				this._MicroCore.DBEngineMod.ExecuteNonQuery("sp_delete_", 	spParameters);
				
				errState	= (int) RESULT_STATE.FINISHED;
			}
			catch (Exception	exl)	// DB layer error...
			{
				// Same hand-built business-layer error log as the store and update paths.
				Misc.Logging.MessageLogRequest	logRequest	= new Misc.Logging.MessageLogRequest();
				logRequest.Description	= exl.Source;
				logRequest.Message		= exl.Message;
				logRequest.Priority		= 1;
				
				logRequest.LogFileID	= Misc.Logging.LogFileIdentifier.BusinessLayer;
				logRequest.RequestType	= Misc.Logging.LogRequestType.Error;

				this._MicroCore.LogObjectMod.WriteMessage(logRequest);

				errState	= (int) RESULT_STATE.SQL_QUERY_ERROR;
			}

			return errState;
		}

		/// <summary>Splits PropertyBaseData to its attributes.</summary>
		/// <param name="inpPropertyBaseData">PropertyBase to be split.</param>
		/// <param name="outPropertyBase">Destination for the attributes.</param>
		/// <returns>State of processing.</returns>
		private	int	SplitPropertyBaseData(
										PropertyBaseData inpPropertyBaseData,
										ref PropertyBaseAttributes outPropertyBase)
		{
			int	errState	= (int) RESULT_STATE.INITIALIZED;
			
			return errState;
		}
	}
	#region PropertyBase attributes

	/// <summary>
	/// Underlines a PropertyBaseAttributes object.
	/// </summary>
	public class PropertyBaseAttributes : BaseAttributes
	{
		/// <summary>
		/// Starts at int.MinValue; GetPrimaryKey returns this until SetPrimaryKey runs.
		/// </summary>
		public	int		IDPropertyBase				= -2147483648;
		/// <summary>
		/// The double fields take the int literal as -2147483648.0 and are sent with that value
		/// unless replaced.
		/// </summary>
		public	double	IntervalStep				= -2147483648;
		public	double	IntervalStepExtraCharge		= -2147483648;
		public	double	InitialCharge				= -2147483648;
		/// <summary>
		/// The date fields start at DBEngine.DATETIME_NULL_VALUE and are sent as DateTime
		/// parameters.
		/// </summary>
		public	DateTime DateFrom					= DBEngine.DATETIME_NULL_VALUE;
		public	DateTime DateTo						= DBEngine.DATETIME_NULL_VALUE;
		public	double	DateStep					= -2147483648;
		public	double	NumberFrom					= -2147483648;
		public	double	NumberTo					= -2147483648;
		public	double	NumberStep					= -2147483648;
		public	DateTime DefaultDate				= DBEngine.DATETIME_NULL_VALUE;
		public	double	DefaultNumber				= -2147483648;
		/// <summary>
		/// Not bound by either the store or the update parameter list.
		/// </summary>
		public	int		IDDefaultPropertyTextValue	= -2147483648;
		public	bool	DefaultBool					= false;
		/// <summary>
		/// Type is not part of either parameter list either.
		/// </summary>
		public short Type           = 0;

		public	override	int GetPrimaryKey()
		{
			return	this.IDPropertyBase;
		}

		/// <summary>
		/// Changes only IDPropertyBase; no other field depends on it.
		/// </summary>
		public	override	void SetPrimaryKey( int Value)	
		{
			this.IDPropertyBase	= Value;   
		}
		
	}

	#endregion PropertyBase attributes

}
