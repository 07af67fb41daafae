/*
 * Stores and reads the link between a product assembly and one of its component products.
 * ComponentOfProductModule runs stored procedures through the shared _MicroCore database engine
 * and reports every outcome as a RESULT_STATE integer. ComponentOfProductAttributes holds the
 * row's columns and exposes IDComponentOfProduct as its primary key. Storing goes in two steps:
 * StoreComponentOfProductData saves the product base through the catalogue's ProductBase module
 * first, and creates the component row only if that step finished. Each stored procedure call in
 * this file sits in a try block whose catch writes the exception to the default error log and
 * returns SQL_QUERY_ERROR instead of rethrowing.
 */
using System;
using System.Data;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Catalogue.Products;
using Quaretix.InShop.MicroCore.Catalogue.Properties;
using Quaretix.InShop.MicroCore.Catalogue.Products.Components;
using Quaretix.InShop.MicroCore.Users.Accounts;
using Quaretix.InShop.MicroCore.Users.Rights;

namespace Quaretix.InShop.MicroCore.Catalogue.Products.Components
{
	/// <summary>
	/// Row attributes for one component of a product. Numeric fields start at Int32.MinValue, so
	/// Price, PriceWithVAT and Amount begin as -2147483648.0 until set, and the flags start false.
	/// </summary>
	[Serializable]   
	public class ComponentOfProductAttributes :BaseAttributes
	{
	    /// <summary>
	    /// Overrides the BaseAttributes key accessors so that anything working through
	    /// BaseAttributes reads and writes IDComponentOfProduct as this row's key.
	    /// </summary>
	    public override int GetPrimaryKey()
	    {
		return IDComponentOfProduct; 
	    }

	    public override void SetPrimaryKey(int Value)
	    {
		IDComponentOfProduct = Value;
	    }
		   

	  /// <summary>
	  /// Starts at Int32.MinValue (-2147483648) until SetPrimaryKey or a caller assigns it.
	  /// </summary>
	  public int IDComponentOfProduct = Int32.MinValue;
	  public double Price = Int32.MinValue;
	  public double PriceWithVAT = Int32.MinValue;
	  public Boolean UseGivenPrice = false;
	  public Boolean UseAssemblyPriceList = false; 
      public Boolean ShowInComponentList = false; 
	  public int IDProductAssembly = Int32.MinValue;
	  public int IDProduct = Int32.MinValue;
	  public Boolean GroupPart = false;
	  public double Amount = Int32.MinValue;
      /// <summary>
      /// PriceRounding has no initializer and starts at 0, which casts to
      /// EnumComponentPriceRounding.DEFAULT; ComponentDiscountApplyWay likewise starts at 0.
      /// </summary>
      public Int16 PriceRounding;
      public Int16 ComponentDiscountApplyWay;
      public Boolean IncludeInWeightCalculation = false; 
	}

	/// <summary>
	/// Inherits the _MicroCore reference through BaseModule and uses its DBEngineMod, LogObjectMod
	/// and Catalogue members.
	/// </summary>
	public class ComponentOfProductModule : BaseModule
	{
      /// <summary>
      /// The explicit values 0 to 3 are fixed, so an Int16 PriceRounding of 2 casts to
      /// AMOUNT_PRICE; renumbering would change the meaning of existing values.
      /// </summary>
      public enum EnumComponentPriceRounding:int
	{
		 DEFAULT = 0, //default is from product assembly
		 UNIT_PRICE = 1,
		 AMOUNT_PRICE = 2,
		 DISABLED = 3
	}        


		/// <summary>
		/// Passes the MicroCoreModule to BaseModule, which supplies the _MicroCore reference every
		/// method here relies on.
		/// </summary>
		public ComponentOfProductModule(MicroCoreModule inMicroCoreModule):base(inMicroCoreModule){}

		private int ReadCmpOfProductProductBaseID(int inpCompOfProductID, ref int outProductBaseID)
		{
		    int lRetVal = (int)RESULT_STATE.INITIALIZED;
		    GetCmpOfProductProductBaseID(inpCompOfProductID, ref outProductBaseID);
       
		    return lRetVal;
		}

		#region Method GetCmpOfProductProductBaseID - Reads ComponentOfProduct
		/// <summary>
		/// Reads ComponentOfProduct from database. 
		/// </summary>
		/// <param name="inpCompOfProductID">Conveyed parameter.</param>
		/// <param name="outProductBaseID">Returned parameter.</param>
		/// <returns>Returns RESULT_STATE</returns>
		private int GetCmpOfProductProductBaseID(int inpCompOfProductID, ref int outProductBaseID)
		{

			int lRetVal = (int)RESULT_STATE.INITIALIZED;
			System.Data.SqlClient.SqlParameter[] lParams = new System.Data.SqlClient.SqlParameter[0];
      
			try 
			{
				System.Data.SqlClient.SqlDataReader lReader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_ComponentOfProduct", lParams);
				lReader.Close();
				// FINISHED is set only after the reader has closed, so an exception from either
				// ExecuteReader or Close lands in the catch and yields SQL_QUERY_ERROR.
				lRetVal = (int)RESULT_STATE.FINISHED; 
			}
			catch (Exception ex)
			{
				// Logs the exception at priority 1 as an Error in the default log file, with its
				// Source as the description and its Message as the text. The exception is not
				// rethrown, so callers learn of the failure only through the SQL_QUERY_ERROR (1)
				// return value.
				Quaretix.InShop.Misc.Logging.MessageLogRequest lLogRequest =
					new Quaretix.InShop.Misc.Logging.MessageLogRequest();
				lLogRequest.Description = ex.Source;
				lLogRequest.Message = ex.Message;
				lLogRequest.Priority = 1;
				lLogRequest.LogFileID = Quaretix.InShop.Misc.Logging.LogFileIdentifier.DefaultLog;
				lLogRequest.RequestType = Quaretix.InShop.Misc.Logging.LogRequestType.Error;
				_MicroCore.LogObjectMod.WriteMessage(lLogRequest);
				lRetVal = (int)RESULT_STATE.SQL_QUERY_ERROR; 
			}
			return lRetVal; 
		}
		#endregion

		/// <summary>
		/// The product base is saved before the component because the component insert is given the
		/// base ID that the first step produces. If the base save returns anything other than
		/// FINISHED (4), that status goes straight back and no component row is attempted.
		/// </summary>
		public int StoreComponentOfProductData(CompOfProductData inpCompOfProductData, int inpProductAssemblyID, int inpProductComponentID,
			ref int outCompOfProductID)
	  {
	    // Fresh locals are passed by ref to SplitComponentOfProductData; lComponentOfProduct
	    // starts as a new ComponentOfProductAttributes with its default field values.
	    ProductBaseData lProductBaseData = new ProductBaseData();
	    ComponentOfProductAttributes lComponentOfProduct = new ComponentOfProductAttributes(); 
	    int lRetVal = (int)RESULT_STATE.INITIALIZED;
	    // Starts at 0, is passed by ref to StoreProductBaseData, and is then handed to
	    // StoreComponentOfProduct as the product base ID.
	    int lProductBaseID = 0;

	    SplitComponentOfProductData(inpCompOfProductData, ref lComponentOfProduct, ref lProductBaseData); 
	    lRetVal = _MicroCore.Catalogue.Products.ProductBase.StoreProductBaseData(lProductBaseData, ref lProductBaseID); 
	    if (lRetVal != (int)RESULT_STATE.FINISHED)
		return lRetVal;

	    lRetVal = StoreComponentOfProduct(lComponentOfProduct, inpProductAssemblyID, lProductBaseID, inpProductComponentID,
		ref outCompOfProductID); 
			        
	    
	    // The status code of the last step that ran is returned.
	    return lRetVal; 
	  }

	  /// <summary>
	  /// Builds the parameters for sp_create_ComponentOfProduct from the attributes object and runs
	  /// the procedure as a non-query. The assembly and product IDs sent come from the fields of
	  /// inpComponentOfProduct.
	  /// </summary>
	  private int StoreComponentOfProduct(ComponentOfProductAttributes inpComponentOfProduct, 
		  int inpProductAssemblyID, int inpProductBaseID, int inpProductComponentID,
		  ref int outCompOfProductID)
	  {
	    int lRetVal = (int)RESULT_STATE.INITIALIZED;
	    System.Data.SqlClient.SqlParameter[] lParams = new System.Data.SqlClient.SqlParameter[8];
	    lParams[0] = new System.Data.SqlClient.SqlParameter("@price", DbType.Double);
	    lParams[0].Value = inpComponentOfProduct.Price; 

	    lParams[1] = new System.Data.SqlClient.SqlParameter("@price_with_VAT", DbType.Double);
	    lParams[1].Value = inpComponentOfProduct.PriceWithVAT; 

	    lParams[2] = new System.Data.SqlClient.SqlParameter("@use_given_price", DbType.Int16);
	    lParams[2].Value = inpComponentOfProduct.UseGivenPrice; 

	    lParams[3] = new System.Data.SqlClient.SqlParameter("@use_assembly_price_list", DbType.Int16);
	    lParams[3].Value = inpComponentOfProduct.UseAssemblyPriceList; 

	    lParams[4] = new System.Data.SqlClient.SqlParameter("@show_in_component_list", DbType.Int16);
	    lParams[4].Value = inpComponentOfProduct.ShowInComponentList;

	    lParams[6] = new System.Data.SqlClient.SqlParameter("@ID_product_assembly", DbType.Int32);
	    lParams[6].Value = inpComponentOfProduct.IDProductAssembly; 

	    lParams[7] = new System.Data.SqlClient.SqlParameter("@ID_product", DbType.Int32);
	    lParams[7].Value = inpComponentOfProduct.IDProduct; 
      
	    try 
	    {
	      _MicroCore.DBEngineMod.ExecuteNonQuery("sp_create_ComponentOfProduct", lParams);
	      // FINISHED is set only when ExecuteNonQuery returns without throwing.
	      lRetVal = (int)RESULT_STATE.FINISHED; 
	    }
	    catch (Exception ex)
	    {
	      Quaretix.InShop.Misc.Logging.MessageLogRequest lLogRequest =
		new Quaretix.InShop.Misc.Logging.MessageLogRequest();
	      lLogRequest.Description = ex.Source;
	      lLogRequest.Message = ex.Message;
	      lLogRequest.Priority = 1;
	      lLogRequest.LogFileID = Quaretix.InShop.Misc.Logging.LogFileIdentifier.DefaultLog;
	      lLogRequest.RequestType = Quaretix.InShop.Misc.Logging.LogRequestType.Error;
	      _MicroCore.LogObjectMod.WriteMessage(lLogRequest);
	      lRetVal = (int)RESULT_STATE.SQL_QUERY_ERROR; 
	    }
	    return lRetVal; 
	  }

	  #region Method ReadComponentOfProductData - Reads ComponentOfProduct
	  /// <summary>
	  /// Reads ComponentOfProduct from database. 
	  /// </summary>
	  /// <param name="inpCompOfProductID">Conveyed parameter.</param>
	  /// <param name="outCompOfProductData">Returned parameter.</param>
	  /// <param name="outPriceValue">Returned parameter.</param>
	  /// <param name="outProductComponentID">Returned parameter.</param>
	  /// <returns>Returns RESULT_STATE</returns>
	  public int ReadComponentOfProductData(int inpCompOfProductID, ref CompOfProductData outCompOfProductData
		  , ref double outPriceValue, ref int outProductComponentID)
	  {
	    int lRetVal = (int)RESULT_STATE.INITIALIZED;
	    // The status from the read is passed on to callers.
	    lRetVal = GetComponentOfProductData(inpCompOfProductID, ref outCompOfProductData, 
		    ref outPriceValue, ref outProductComponentID);
       
	    return lRetVal;
	  }
		#endregion
       
		#region Method GetComponentOfProductData - Reads ComponentOfProduct
		/// <summary>
		/// Reads ComponentOfProduct from database. 
		/// </summary>
		/// <param name="inpCompOfProductID">Conveyed parameter.</param>
		/// <param name="outCompOfProductData">Returned parameter.</param>
		/// <param name="outPriceValue">Returned parameter.</param>
		/// <param name="outProductComponentID">Returned parameter.</param>
		/// <returns>Returns RESULT_STATE</returns>
		private int GetComponentOfProductData(int inpCompOfProductID, ref CompOfProductData outCompOfProductData
			, ref double outPriceValue, ref int outProductComponentID)
		{

		    int lRetVal = (int)RESULT_STATE.INITIALIZED;
		    System.Data.SqlClient.SqlParameter[] lParams = new System.Data.SqlClient.SqlParameter[0];
      
		    try 
		    {
			// Follows the same execute, close and log pattern as GetCmpOfProductProductBaseID, so
			// FINISHED or SQL_QUERY_ERROR are the only values it returns.
			System.Data.SqlClient.SqlDataReader lReader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_ComponentOfProduct", lParams);

			lReader.Close();
			lRetVal = (int)RESULT_STATE.FINISHED; 
		    }
		    catch (Exception ex)
		    {
			Quaretix.InShop.Misc.Logging.MessageLogRequest lLogRequest =
			    new Quaretix.InShop.Misc.Logging.MessageLogRequest();
			lLogRequest.Description = ex.Source;
			lLogRequest.Message = ex.Message;
			lLogRequest.Priority = 1;
			lLogRequest.LogFileID = Quaretix.InShop.Misc.Logging.LogFileIdentifier.DefaultLog;
			lLogRequest.RequestType = Quaretix.InShop.Misc.Logging.LogRequestType.Error;
			_MicroCore.LogObjectMod.WriteMessage(lLogRequest);
			lRetVal = (int)RESULT_STATE.SQL_QUERY_ERROR; 
		    }
		    return lRetVal; 
		}
		#endregion

		public int DeleteComponentOfProductData()
		{
			int lRetVal = (int)RESULT_STATE.INITIALIZED;
			return lRetVal;
		}

		private int DeleteComponentOfProduct()
		{
			int lRetVal = (int)RESULT_STATE.INITIALIZED;
			return lRetVal;
		}

		public int ReadComponentOfProductPrice(int inpAccountID, int inpCompOfProductID, int inpCurrencyID, int inpPriceListID,
			ref double outPriceValue)
		{
			int lRetVal = (int)RESULT_STATE.INITIALIZED;
			CompOfProductData lCompOfProductData = new CompOfProductData();
			return lRetVal;
		}

		private int AddLangAttrsToComponentOfProductReq(int inpCompOfProductID, int inpLanguageID,
			ProductBaseLangAttrsAttributes inpProductBaseLangAttrs)
		{
			int lRetVal = (int)RESULT_STATE.INITIALIZED;
			return lRetVal;	
		}

		private int SplitComponentOfProductData(CompOfProductData inpCompOfProductData,
			ref ComponentOfProductAttributes outComponentOfProduct, ref ProductBaseData outProductBaseData)
		{
			int lRetVal = (int)RESULT_STATE.INITIALIZED;

			return lRetVal;
		}
	}
}
