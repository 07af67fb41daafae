/*
 * Declares a component-group module and the attribute bags for component groups, groups on
 * products, components within a group and a group's default components. The public
 * ReadDefaultProductIDsForCompGroup hands its work to a private reader. That reader runs a stored
 * procedure through _MicroCore.DBEngineMod, closes the reader and returns RESULT_STATE.FINISHED.
 * If anything throws, it logs the exception through _MicroCore.LogObjectMod and returns
 * RESULT_STATE.SQL_QUERY_ERROR. Each attribute class maps GetPrimaryKey and SetPrimaryKey onto its
 * own ID field, and -2147483648, which is Int32.MinValue, marks an unset number.
 */
using System;
using System.Data.SqlClient;	// For parameter patterns...
using System.Collections;

using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.MicroCore.Catalogue.Products.Components
{
	#region ComponentGroup module

	/// <summary> Summary description for ComponentGroupModule. </summary>
	public	class ComponentGroupModule : BaseModule
	{
		/// <summary>
		/// The MicroCoreModule goes to BaseModule; the methods below reach the database and the log
		/// only through _MicroCore.
		/// </summary>
		public ComponentGroupModule( MicroCoreModule inMicroCoreModule)
		:	base( inMicroCoreModule )
		{	}

		/// <summary>
		/// Returns the private reader's state code unchanged and passes the caller's list reference
		/// straight through.
		/// </summary>
		public	int ReadDefaultProductIDsForCompGroup(int inpComponentGroupID, ref ArrayList outProductComponentIDList)
		{
			int				errState	= 0;

			errState	= GetDefaultProductIDsForCompGroup(inpComponentGroupID,
																   ref outProductComponentIDList);
		
			return errState;
		}

		 private int GetDefaultProductIDsForCompGroup(int inpComponentGroupID,
																   ref ArrayList outProductComponentIDList)
		{
			int					errState				= 0;
		   	
			SqlParameter[]		spParameters			= new SqlParameter[0];
		   	
			
			try
			{
				SqlDataReader	rsData	= _MicroCore.DBEngineMod.ExecuteReader
												(	
													"sp_read_DefaultComponentForCompGroup",
													spParameters
												);

				// If ExecuteReader throws, rsData is never assigned and control goes to the catch
				// block; a throw from Close lands there too.
				rsData.Close();	// Reading is succesfully finished...

				// The enum is cast to int because every method in this module reports its state as
				// an int.
				errState	= (int) RESULT_STATE.FINISHED;		// Set result state as OK...
			}
			catch (Exception	exl)	// DB layer error...
			{
				MessageLogRequest	logRequest	= new	MessageLogRequest();

				logRequest.Description	= exl.Source;
				logRequest.Message		= exl.Message;
				logRequest.Priority		= 1;

				// Logged to the business-layer log file as an error with priority 1; the
				// exception's Source becomes the description.
				logRequest.LogFileID	= LogFileIdentifier.BusinessLayer;
				logRequest.RequestType	= LogRequestType.Error;

				_MicroCore.LogObjectMod.WriteMessage(logRequest);

				errState	= (int) RESULT_STATE.SQL_QUERY_ERROR;
			}

			return errState;
		}



	 private int CreateComponentGroup ()
	{
		ComponentGroupAttributes	inComponentGroup	= new ComponentGroupAttributes();
		ISObjectData				inISObjectData		= new ISObjectData();
	
		int		isObjectID	= 0;


		int	errState	= 0;
		return errState;

	
	}


	private int StoreComponentGroup( ComponentGroupAttributes inpComponentGroup,  int inpISObjectID)
	{
		int errState	= 0;
		return errState;
	}


	private	int	AssignDefaultCompToCompGroupReq()
	{
		int errState	= 0;
		return errState;
	}	
	
	private	int	AssignComponentToComponentGroupReq()
	{	
		int errState	= 0;
		return errState;
	}

	private	int	AssignCompGroupNameToComponentGroupReq ()
	{		
		int errState	= 0;
		return errState;			
	}



	/// <summary>Splits attribute CompComponentGroupData into its parts.</summary>
	/// <param name="outComponentGroup">Resulting component group.</param>
	/// <returns>Result state, never returns null.</returns>
	private	int SplitComponentGroupData(ref ComponentGroupAttributes outComponentGroup,
			ref ISObjectData outISObjectData)
	{
		int errState	= 0;
		return errState;


	}


	}
	#endregion ComponentGroup module

	#region ComponentGroupForProduct attributes

	/// <summary>
	/// Underlines a ComponentGroupForProductAttributes object.
	/// </summary>
	[Serializable]
	public	class	ComponentGroupForProductAttributes : BaseAttributes
	{
		//derived class
		public	int		IDComponentGroupForProduct		= -2147483648;
		/// <summary>
		/// As with the ID fields, -2147483648 here means the ordering has not been set.
		/// </summary>
		public	int		GroupOrdering					= -2147483648;
		public	short	ChoosingMethod					= 0;
		/// <summary>
		/// DefaultAmount is a double but starts at the same -2147483648 marker as the integer IDs.
		/// </summary>
		public	double	DefaultAmount					= -2147483648;
		public	bool	CanChooseDifferentAmountThanDefault = false;
		public	bool	CanChooseMoreParts				= false;
		public	int		IDComponentGroup				= -2147483648;
		public	int		IDProductAssembly				= -2147483648;
		/// <summary>
		/// Required starts true, while the two other flags in this class start false.
		/// </summary>
		public	bool	Required						= true;

		/// <summary>
		/// The key is IDComponentGroupForProduct; IDComponentGroup and IDProductAssembly are plain
		/// links.
		/// </summary>
		public	override	int GetPrimaryKey()
		{
			return	this.IDComponentGroupForProduct;   
		}

		public	override	void SetPrimaryKey( int Value)	
		{
			this.IDComponentGroupForProduct	= Value;   
		}
	}
	#endregion ComponentGroupForProduct attributes

	#region ComponentGroup attributes

	/// <summary>
	/// Underlines a ComponentGroupAttributes object.
	/// </summary>
	[Serializable]
	public	class	ComponentGroupAttributes : ISObjectBaseAttributes
	{
		//derived class
		public	int		IDComponentGroup					= -2147483648;
		/// <summary>
		/// Starts as an empty string rather than null.
		/// </summary>
		public	string	Description							= string.Empty;
		public	int		IDComponentGroupName				= -2147483648;
		public	int		IDLanguageDependant					= -2147483648;

		/// <summary>
		/// Unlike the other three classes here, this one derives from ISObjectBaseAttributes; its
		/// key is IDComponentGroup.
		/// </summary>
		public	override	int GetPrimaryKey()
		{
			return	this.IDComponentGroup;   
		}

		public	override	void SetPrimaryKey( int Value)	
		{
			this.IDComponentGroup	= Value;   
		}
	}

	#endregion ComponentGroup attributes

	#region ComponentInComponent attributes

	/// <summary>
	/// Underlines a ComponentInComponentAttributes object.
	/// </summary>
	[Serializable]
	public	class	ComponentInComponentAttributes : BaseAttributes
	{
		//derived class
		public	int		IDRow								= -2147483648;
		public	int		IDComponentGroup					= -2147483648;
		public	int		IDProduct							= -2147483648;

		/// <summary>
		/// IDRow is the key, while IDComponentGroup and IDProduct hold the pair of linked records.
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
	#endregion ComponentInComponent attributes

	#region DefaultComponentForCompGroup attributes

	/// <summary>
	/// Underlines a DefaultComponentForCompGroupAttributes object.
	/// </summary>
	[Serializable]
	public	class	DefaultComponentForCompGroupAttributes : BaseAttributes
	{
		//derived class	
		public	int		IDProduct							= -2147483648;
		public	int		IDComponentGroupForProduct			= -2147483648;
		public	int		IDRow								= -2147483648;
		/// <summary>
		/// Starts false, so a new row does not mark its product as the default.
		/// </summary>
		public	bool		IsDefault							= false;

		/// <summary>
		/// The key is IDRow, even though IDProduct is declared first.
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
	#endregion DefaultComponentForCompGroup attributes

}
