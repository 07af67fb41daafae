/*
 * Reads and creates ordered product records through stored procedures on _MicroCore.DBEngineMod,
 * and hands component records to the component-of-ordered-product module. Storing an ordered
 * product splits the incoming data into three parts. It then writes a product base record, an
 * ordered product base record and finally the ordered product row, stopping at the first step that
 * does not report success. The database steps return 4 on success and 1 after logging an
 * exception.
 */
namespace Quaretix.InShop.MicroCore.Orders.OrderProducts
{
	#region Using directives

	using System;
	using Quaretix.InShop.Misc.Logging;
	using System.Data.SqlClient;
	using Quaretix.InShop.DatabaseLayer;
	using Quaretix.InShop.MicroCore.Catalogue.Products;

	#endregion // Using directives

	public class OrderedProductModule : Quaretix.InShop.MicroCore.BaseModule
	{
		
		#region Native constructor
		// *--------------------------------------------------------
		// | Method: OrderedProductModule()
		// *--------------------------------------------------------
		public OrderedProductModule(MicroCoreModule inMicroCoreModule) : base (inMicroCoreModule)
		{
		
		}
		#endregion // Native constructor

		// *--------------------------------------------------------
		// | Method: ReadOrderedProductProductBaseID()
		// *--------------------------------------------------------
		public int ReadOrderedProductProductBaseID (int inpOrderedProductID, ref int outProductBaseID)
	
		{
			int retVal = 0;

			// The caller's ref variable is handed straight to GetOrderedProductProductBaseID.
			GetOrderedProductProductBaseID(inpOrderedProductID, ref outProductBaseID);

			return retVal;
		}

		#region Native code - private methods
		// *--------------------------------------------------------
		// | Method: GetOrderedProductProductBaseID()
		// *--------------------------------------------------------
		private int GetOrderedProductProductBaseID (int inpOrderedProductID, ref int outProductBaseID)
	
		{
			int retVal = 0;

			// No parameters are bound, so sp_read_OrderedProduct runs without arguments. The
			// reader is closed as soon as the call returns, which frees it for later commands.
			SqlParameter[] iDBEngineParams = new SqlParameter[0];
			try {
				SqlDataReader lReader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_OrderedProduct", iDBEngineParams);
				lReader.Close();
				retVal = 4;
			}
			catch (Exception ex) {
				// An exception is logged as a priority-1 error in the default log, and 1 is
				// returned instead of rethrowing.
				MessageLogRequest info = new MessageLogRequest(); 
				info.Description = ex.Source; 
				info.Message = ex.Message; 

				info.Priority = 1;
				info.LogFileID = LogFileIdentifier.DefaultLog;		
				info.RequestType = LogRequestType.Error;

				this._MicroCore.LogObjectMod.WriteMessage (info);

				retVal = 1;
			}

			return retVal;
		}
		#endregion // Native code - private methods

		#region Native code - private methods
		// *--------------------------------------------------------
		// | Method: StoreOrderedProductData()
		// *--------------------------------------------------------
		private int StoreOrderedProductData(int inpOrderID, OrderedProductData inpOrderedProductData,  int inpProductID, ref int outOrderedProductID)
		
		{
			// These three scratch objects receive the split parts of inpOrderedProductData by ref,
			// one for each store step below.
			MicroCore.Catalogue.Products.ProductBaseData myProductBaseData = new MicroCore.Catalogue.Products.ProductBaseData();
			OrderedProductAttributes myOrderedProduct = new OrderedProductAttributes();
			OrderedProductBaseData myOrderedProductBaseData = new OrderedProductBaseData();
			// Both ids start at 0 and are passed by ref to the two base stores, then passed on to
			// StoreOrderedProduct.
			int getOrderedProductBaseID = new int();
			int getProductBaseID = new int();
			int retVal = 0;

			// Splitting comes first, because each store below works only on one of the split
			// parts.
			this.SplitOrderedProductData(inpOrderedProductData, ref myOrderedProduct, ref myOrderedProductBaseData, ref myProductBaseData);
			retVal = this._MicroCore.Catalogue.Products.ProductBase.StoreProductBaseData(myProductBaseData, ref getProductBaseID);
			// Example: if the product base store returns 1, that 1 is returned at once and neither
			// the ordered product base nor the ordered product is written.
			if (retVal != 4) return retVal;
			retVal = this._MicroCore.Orders.OrderProducts.OrderedProductBase.StoreOrderedProductBaseData(myOrderedProductBaseData, ref getOrderedProductBaseID);
			// Here success is tested against Messages.MSG_OK instead of the literal 4 used above.
			// Any other code ends the method with that code.
			if (retVal != (int)Messages.MSG_OK) return retVal;
			// The status of the last step becomes the method's result.
			retVal = this.StoreOrderedProduct(inpOrderID, myOrderedProduct, getOrderedProductBaseID, getProductBaseID, inpProductID, ref outOrderedProductID);

			return retVal;
		}	

		// *--------------------------------------------------------
		// | Method: StoreOrderedProduct()
		// *--------------------------------------------------------
		private int StoreOrderedProduct (int inpOrderID, OrderedProductAttributes inpOrderedProduct, int inpOrderedProductBaseID,
			int inpProductBaseID, int inpProductID, ref int outOrderedProductID)

		{
			int retVal = 0;

			SqlParameter[] iDBEngineParams = new SqlParameter[6];
			// The values bound here come from the attributes object, including the order and
			// product ids bound to @ID_order and @ID_product.
			iDBEngineParams[0] = new SqlParameter("@cancelled", System.Data.DbType.Int16);
			iDBEngineParams[0].Value = inpOrderedProduct.Cancelled;	
			iDBEngineParams[1] = new SqlParameter("@was_in_original_order", System.Data.DbType.Int16);
			iDBEngineParams[1].Value = inpOrderedProduct.WasInOriginalOrder;	
			iDBEngineParams[4] = new SqlParameter("@ID_order", System.Data.DbType.Int32);
			iDBEngineParams[4].Value = inpOrderedProduct.IDOrder;	
			iDBEngineParams[5] = new SqlParameter("@ID_product", System.Data.DbType.Int32);
			iDBEngineParams[5].Value = inpOrderedProduct.IDProduct;	
			try {
				// sp_create_OrderedProduct runs as a non-query. Reaching the next line means it
				// did not throw, so 4 is set.
				_MicroCore.DBEngineMod.ExecuteNonQuery("sp_create_OrderedProduct", iDBEngineParams);
				retVal = 4;
			}
			catch (Exception ex) {
				// The exception's Source and Message become the error entry's description and text
				// before 1 is returned.
				MessageLogRequest info = new MessageLogRequest();
					info.Description = ex.Source;
					info.Message = ex.Message;

				info.Priority = 1;
				info.LogFileID = LogFileIdentifier.DefaultLog;
				info.RequestType = LogRequestType.Error;

				this._MicroCore.LogObjectMod.WriteMessage(info);
				retVal = 1;
			}

			return retVal;
		}
		#endregion // Native code - private methods

		// *--------------------------------------------------------
		// | Method: AddCompOfOrderedProdToOrderedProductReq()
		// *--------------------------------------------------------
		public int AddCompOfOrderedProdToOrderedProductReq (CompOfOrderedProductData inpCompOfOrderedProductData, int inpOrderedProductID, ref int outCompOfOrderedProductID)
		
		{
			int retVal = 0;

			// The status code of the component store is returned to the caller.
			retVal = this._MicroCore.Orders.OrderProducts.ComponentOfOrderedProduct.StoreComponentOfOrderedProductData(inpCompOfOrderedProductData, inpOrderedProductID, ref outCompOfOrderedProductID);

			return retVal;
		}

		#region Native code - private methods
		// *--------------------------------------------------------
		// | Method: SplitOrderedProductData()
		// *--------------------------------------------------------
		private int SplitOrderedProductData(OrderedProductData inpOrderedProductData, ref OrderedProductAttributes outOrderedProduct, ref OrderedProductBaseData outOrderedProductBaseData, 
				ref MicroCore.Catalogue.Products.ProductBaseData outProductBaseData)

		{
			int retVal = 0;

			return retVal;
		}
		#endregion // Native code - private methods
	}
}
