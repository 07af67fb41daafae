/*
 * Declares PriceListModule, a catalogue module on BaseModule that is constructed with the shared
 * MicroCoreModule. It reports results as int codes cast from RESULT_STATE. PriceListAttributes is
 * the serializable price list record: an id, a type and a supplier id, keyed by IDPriceList.
 */
using System;
using System.Data.SqlClient;	// For parameter patterns...
using System.Collections;

using Quaretix.InShop.DatabaseLayer;
using	Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.MicroCore.Catalogue.Prices
{	
	public class PriceListModule : BaseModule
	{
		
		public PriceListModule(MicroCoreModule inMicroCoreModule)
		:	base( inMicroCoreModule )
		{	}


		private int CreatePriceList ()
		{
			int	errState	= 0;
			return errState;
		}

		private int StorePriceList()
		{
			int	errState	= 0;
			return errState;		
            
		}

		/// <summary> Read priceListID for acc, product  </summary>
		/// <param name="inpAccountID"> userID, not Zero!</param>
		/// <param name="inpProductID">Not Zero! </param>
		/// <param name="outPriceListID">priceListID from database</param>
		/// <param name="outPriceListType">priceListType from database</param>
		/// <returns> RESULT_STATE </returns>
		public int	ReadPriceListIDForAccountAndProduct(
												int inpAccountID,
												int inpProductID,
												ref int outPriceListID,
												ref short outPriceListType)
		{
			// Returned as an int rather than a RESULT_STATE, so callers compare it with `(int)
			// RESULT_STATE` values.
			int					errState				= (int) RESULT_STATE.INITIALIZED;
			short				outPriceListType1		= ((short) 0);
			ArrayList			outSummaryOfLevels		= new ArrayList();
			int					outIDLevelParent		= 0;

			return errState;
			
		}
			
		/// <summary>Splits attribute PriceListData into its parts.</summary>
		/// <returns>Result state, never returns null.</returns>
		private	int SplitPriceListData()
		{
			int	errState	= (int) RESULT_STATE.INITIALIZED;
			return errState;            	
		}

	}
	#region PriceListAttributes

	/// <summary>
	/// Underlines a PriceListModuleAttributes object.
	/// </summary>
	[Serializable]
	public	class PriceListAttributes : ISObjectBaseAttributes
	{		
		/// <summary>
		/// Starts at int.MinValue, and GetPrimaryKey returns that until SetPrimaryKey runs.
		/// </summary>
		public	int		IDPriceList			= -2147483648;
		public	short		Type			= 0;
		/// <summary>
		/// Also starts at int.MinValue until assigned.
		/// </summary>
		public	int		IDSupplier				= -2147483648;

		public	override	int GetPrimaryKey()
		{
			return	this.IDPriceList;
		}

		/// <summary>
		/// Writes only IDPriceList; Type and IDSupplier keep their values.
		/// </summary>
		public	override	void SetPrimaryKey( int Value)	
		{
			this.IDPriceList	= Value;   
		}
	}

	#endregion PriceListAttributes



}
