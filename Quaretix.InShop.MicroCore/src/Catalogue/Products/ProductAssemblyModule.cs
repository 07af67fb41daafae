/*
 * Reads, creates and deletes product assembly records through stored procedures, and adds
 * components to a product's assembly behind a rights check. Two public reads hand off to private
 * Get helpers that run a reader procedure. StoreProductAssemblyData splits assembly data into an
 * attributes object before the create procedure runs. The component path reads the product's IS
 * object id and checks rights for the session. It creates an assembly when the product's assembly
 * id reads as 0, stores the component link, and logs the request either way. Each method that
 * calls the database returns 4 on success or 1 after logging an exception.
 */
namespace Quaretix.InShop.MicroCore.Catalogue.Products
{
	#region Using directives

	using System;
	using System.Collections.Generic;
	using Quaretix.InShop.Misc.Logging;
	using System.Data.SqlClient;
	using Quaretix.InShop.DatabaseLayer;
	using Quaretix.InShop.MicroCore.Catalogue;
	using Quaretix.InShop.MicroCore.Catalogue.Products;
	using Quaretix.InShop.MicroCore.Catalogue.Products.Components;
	using static Quaretix.InShop.MicroCore.LoggedRequest;
	using Quaretix.InShop.MicroCore.Users.Rights;
	#endregion // Using directives

	
	/// <summary>
	/// Database, logging, catalogue, rights, list and request-log services are all reached through
	/// _MicroCore, which is inherited from BaseModule; the constructor only hands the
	/// MicroCoreModule to the base constructor.
	/// </summary>
	public class ProductAssemblyModule : Quaretix.InShop.MicroCore.BaseModule
	{
		
		#region Native constructor

		// *--------------------------------------------------------
		// | Method: ProductAssemblyModule()
		// *--------------------------------------------------------
		public ProductAssemblyModule (MicroCoreModule inMicroCoreModule) : base (inMicroCoreModule)
		{

		}
		#endregion // Native constructor

		
		// *--------------------------------------------------------
		// | Method: ReadAssemblyIDForProduct()
		// | ReadAssemblyIDForProduct reads assembly id for product.
		// *--------------------------------------------------------
		public int ReadAssemblyIDForProduct (int inpProductID, ref int outProductAssemblyID)
		
		{
			int retVal = 0;

			// The caller's ref variable is handed straight to GetAssemblyIDForProduct.
			// AssignComponentToAssembly treats an id of 0 left in it as a product that has no
			// assembly yet.
			GetAssemblyIDForProduct(inpProductID, ref outProductAssemblyID);

			return retVal;
		}

		#region Native code - private methods
		// *--------------------------------------------------------
		// | Method: GetAssemblyIDForProduct()
		// | GetAssemblyIDForProduct gets assembly id for entered product.
		// *--------------------------------------------------------
		private int GetAssemblyIDForProduct (int inpProductID, ref int outProductAssemblyID)
		
		{
			int retVal = 0;

			// An empty parameter array is sent, so the procedure is called with no arguments.
			SqlParameter[] iDBEngineParams = new SqlParameter[0];
			try {
				// ExecuteReader on the shared DBEngineMod runs sp_read_ProductAssembly. The reader
				// is closed at once, which releases it so the connection can serve the next
				// command.
				SqlDataReader lReader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_ProductAssembly", iDBEngineParams);
				lReader.Close();
				// 4 is the success code that every database method in this module sets once its
				// call has not thrown.
				retVal = 4;
			}
			catch (Exception ex) {
				// Any exception from the call or from closing the reader lands here. It is written
				// to the log as an entry instead of being rethrown, with the exception's Source as
				// the description and its Message as the text.
				MessageLogRequest info = new MessageLogRequest(); 
				info.Description = ex.Source; 
				info.Message = ex.Message; 

				info.Priority = 1;
				info.LogFileID = LogFileIdentifier.DefaultLog;		
				info.RequestType = LogRequestType.Error;

				this._MicroCore.LogObjectMod.WriteMessage (info);

				// 1 tells the caller that the failure has already been logged, so callers need no
				// handler of their own for database errors.
				retVal = 1;
			}

			return retVal;
		}
		#endregion // Native code - private methods

		// *--------------------------------------------------------
		// | Method: ReadCompOfProductIDsForAssembly()
		// *--------------------------------------------------------
		public int ReadCompOfProductIDsForAssembly (int inpProductAssemblyID, ref System.Collections.ArrayList outCompOfProductIDList)
		
		{
			int retVal = 0;

			return retVal;
		}

		#region Native code - private methods
		// *--------------------------------------------------------
		// | Method: GetCompOfProductIDsForAssembly()
		// | GetCompOfProductIDsForAssembly gets ids of all part products for entered
		// | product assembly.
		// *--------------------------------------------------------
		private int GetCompOfProductIDsForAssembly (int inpProductAssemblyID, ref System.Collections.ArrayList outCompOfProductIDList)
		
		{
			int retVal = 0;

			// Follows the same pattern as GetAssemblyIDForProduct with sp_read_ComponentOfProduct
			// and no parameters: the reader is closed, then 4 is set, or the exception is logged
			// and 1 is returned.
			SqlParameter[] iDBEngineParams = new SqlParameter[0];
			try {
				SqlDataReader lReader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_ComponentOfProduct", iDBEngineParams);
				lReader.Close();
				retVal = 4;
			}
			catch (Exception ex) {
				// The error entry has priority 1, targets the default log file and has the Error
				// request type, the same as the other catch blocks here.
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

		// *--------------------------------------------------------
		// | Method: ReadComponentGroupIDsForAssembly()
		// | ReadComponentGroupIDsForAssembly reads ids of component groups for entered
		// | assembly.
		// *--------------------------------------------------------
		public int ReadComponentGroupIDsForAssembly (int inpProductAssemblyID, ref System.Collections.ArrayList outComponentGroupIDList)
		
		{
			int retVal = 0;

			// The caller's list reference is passed by ref to GetComponentGroupIDsForAssembly.
			// ReadDefaultComponentIDsForAssembly depends on this call for the group ids it loops
			// over.
			GetComponentGroupIDsForAssembly(inpProductAssemblyID, ref outComponentGroupIDList);

			return retVal;
		}

		#region Native code - private methods
		// *--------------------------------------------------------
		// | Method: GetComponentGroupIDsForAssembly()
		// | GetComponentGroupIDsForAssembly gets ids of component groups for entered
		// | product assembly.
		// *--------------------------------------------------------
		private int GetComponentGroupIDsForAssembly (int inpProductAssemblyID, ref System.Collections.ArrayList outComponentGroupIDList)
		
		{
			int retVal = 0;

			SqlParameter[] iDBEngineParams = new SqlParameter[0];
			try {
				// sp_read_ComponentGroupForProduct is run without parameters, and the reader is
				// closed before the status is set to 4.
				SqlDataReader lReader = _MicroCore.DBEngineMod.ExecuteReader("sp_read_ComponentGroupForProduct", iDBEngineParams);
				lReader.Close();
				retVal = 4;
			}
			catch (Exception ex) {
				MessageLogRequest info = new MessageLogRequest(); 
				info.Description = ex.Source; 
				info.Message = ex.Message; 

				info.Priority = 1;
				info.LogFileID = LogFileIdentifier.DefaultLog;		
				info.RequestType = LogRequestType.Error;

				this._MicroCore.LogObjectMod.WriteMessage (info);

				// After the exception is logged, 1 is returned and nothing is rethrown.
				retVal = 1;
			}

			return retVal;
		}
		#endregion // Native code - private methods

		#region Native code - private methods
		// *--------------------------------------------------------
		// | Method: ReadDefaultComponentIDsForAssembly()
		// | ReadDefaultComponentIDsForAssembly reads ids of products component of which
		// | is component group to which is assembly assigned.
		// *--------------------------------------------------------
		private int ReadDefaultComponentIDsForAssembly (int inpProductAssemblyID, ref System.Collections.ArrayList outProductComponentIDList)
		
		{
			// A fresh, empty list is created for the group ids, so the loop below sees only what
			// ReadComponentGroupIDsForAssembly places in it.
			System.Collections.ArrayList getComponentGroupIDs = new System.Collections.ArrayList();
			// Starts at 0 and is passed by ref to ListRead on each pass of the loop.
			int getProductComponentID = 0;
			int retVal = 0;

			// The group ids must be read first, because the loop below iterates over them.
			this.ReadComponentGroupIDsForAssembly(inpProductAssemblyID, ref getComponentGroupIDs);
			// The output list is handed to SupplyEmptyDefaultComponentIDList before any default
			// ids are read for it.
			this.SupplyEmptyDefaultComponentIDList(ref outProductComponentIDList);
			// Runs while getComponentGroupIDs has entries. On each pass, ListRead gets the list
			// and getProductComponentID by ref, and the resulting value picks the component group
			// whose default product ids are read.
			while(getComponentGroupIDs.Count > 0) {
				_MicroCore.Bases.List.ListRead(getComponentGroupIDs, ref getProductComponentID);
				// The caller's outProductComponentIDList is passed by ref to the component group
				// reader.
				_MicroCore.Catalogue.Products.Components.ComponentGroup.ReadDefaultProductIDsForCompGroup(getProductComponentID, ref outProductComponentIDList);
				_MicroCore.Bases.List.ListAddList(outProductComponentIDList, ref outProductComponentIDList);
			}

			return retVal;
		}

		// *--------------------------------------------------------
		// | Method: SupplyEmptyDefaultComponentIDList()
		// *--------------------------------------------------------
		private int SupplyEmptyDefaultComponentIDList (ref System.Collections.ArrayList outProductComponentIDList)
		
		{
			int retVal = 0;

			return retVal;
		}
		#endregion // Native code - private methods

		#region Native code - private methods
		// *--------------------------------------------------------
		// | Method: SupplyProductAssemblyData()
		// *--------------------------------------------------------
		private int SupplyProductAssemblyData (ref ProductAssemblyData outProductAssemblyData)

		{
			int retVal = 0;

			return retVal;
		}
		#endregion // Native code - private methods

		// *--------------------------------------------------------
		// | Method: StoreProductAssemblyData()
		// | StoreProductAssemblyData stores complete product assembly data.
		// *--------------------------------------------------------
		public int StoreProductAssemblyData (ProductAssemblyData inpProductAssemblyData, int inpProductID, ref int outProductAssemblyID)
		
		{
			// Scratch attributes object: SplitProductAssemblyData receives it by ref, and
			// StoreProductAssembly then reads it.
			ProductAssemblyAttributes getProductAssembly = new ProductAssemblyAttributes();
			int retVal = 0;

			// Splitting must come first, because StoreProductAssembly builds its parameters only
			// from the attributes object and not from inpProductAssemblyData.
			this.SplitProductAssemblyData(inpProductAssemblyData, ref getProductAssembly);
			// outProductAssemblyID is forwarded by ref, so the store step receives the caller's
			// own variable.
			this.StoreProductAssembly(getProductAssembly, inpProductID, ref outProductAssemblyID);

			return retVal;
		}

		#region Native code - private methods
		// *--------------------------------------------------------
		// | Method: StoreProductAssembly()
		// | StoreProductAssembly stores separated product assembly attributes.
		// *--------------------------------------------------------
		private int StoreProductAssembly (ProductAssemblyAttributes inpProductAssembly, int inpProductID, ref int outProductAssemblyID)

		{
			int retVal = 0;

			// Both bound values come from the attributes object, so @ID_product carries
			// inpProductAssembly.IDProduct and @can_choose_from_all_parts carries
			// CanChooseFromAllParts.
			SqlParameter[] iDBEngineParams = new SqlParameter[2];
			iDBEngineParams[0] = new SqlParameter("@can_choose_from_all_parts", System.Data.DbType.Int16);
			iDBEngineParams[0].Value = inpProductAssembly.CanChooseFromAllParts;	
			iDBEngineParams[1] = new SqlParameter("@ID_product", System.Data.DbType.Int32);
			iDBEngineParams[1].Value = inpProductAssembly.IDProduct;	
			try {
				// ExecuteNonQuery runs sp_create_ProductAssembly. Success is shown only by the
				// call returning without an exception, which leads to 4.
				_MicroCore.DBEngineMod.ExecuteNonQuery("sp_create_ProductAssembly", iDBEngineParams);
				retVal = 4;
			}
			catch (Exception ex) {
				// A failure is logged as a priority-1 error in the default log, using the
				// exception's Source and Message, and is then reported as 1.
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
		// | Method: DeleteProductAssembly()
		// | DeleteProductAssembly deletes product assembly entered by value.
		// *--------------------------------------------------------
		public int DeleteProductAssembly (int inpProductAssemblyID)
		
		{
			int retVal = 0;

			// The single parameter @ID_product_assembly carries the id of the assembly to delete.
			SqlParameter[] iDBEngineParams = new SqlParameter[1];
			iDBEngineParams[0] = new SqlParameter("@ID_product_assembly", System.Data.DbType.Int32);
			iDBEngineParams[0].Value = inpProductAssemblyID;
			try {
				// The method reports only 4 on success or 1 on a logged exception.
				_MicroCore.DBEngineMod.ExecuteNonQuery("sp_delete_ProductAssembly", iDBEngineParams);
				retVal = 4;
			}
			catch (Exception ex) {
				// The exception is logged with the same fields as the other catch blocks, and the
				// caller only sees the 1 set below.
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

		// *--------------------------------------------------------
		// | Method: AssignComponentGroupToAssemblyReq()
		// *--------------------------------------------------------
		private int AssignComponentGroupToAssemblyReq()
		
		{
			int retVal = 0;

			return retVal;
		}

		#region Native code - private methods
		// *--------------------------------------------------------
		// | Method: AssignComponentToAssemblyReq()
		// *--------------------------------------------------------
		private int AssignComponentToAssemblyReq (CompOfProductData inpCompOfProductData, int inpProductComponentID,
			int inpProductID, int inpSessionID, ref int outCompOfProductID, ref string outRefusalReason)

		{
			// Built empty and passed by ref to AssignComponentToAssemblyLogEntry, then stored as
			// the request log on every path.
			LoggedRequest writtenLog = new LoggedRequest();
			// getFunctionClassID, getISObjectID and getRightType start at 0. They are passed by
			// ref to the three calls below and then handed to CheckRights.
			int getFunctionClassID = new int();
			int getISObjectID = new int();
			System.Int16 getRightType = new System.Int16();
			int retVal = new int();
			// new Int16() is 0, so sessionLimited stays 0 unless CheckRights sets it. The
			// assignment runs only when it becomes exactly 1.
			System.Int16 sessionLimited = new System.Int16();

			// Order matters: the product's IS object id, the function class id and the right type
			// must all be obtained before CheckRights is called with them and the session id.
			_MicroCore.Catalogue.Products.ProductIDReading.ReadProductISObjectID(inpProductID, ref getISObjectID);
			this.AssignComponentToAssemblySupplyFCID(ref getFunctionClassID);
			this.AssignComponentToAssemblySupplyRT(ref getRightType);
			// outRefusalReason is passed by ref, so any reason CheckRights sets goes back to the
			// caller and into the log entry.
			_MicroCore.Users.Rights.RightsChecking.CheckRights(getFunctionClassID, getISObjectID, getRightType, inpSessionID, ref outRefusalReason, ref sessionLimited);
			if (sessionLimited == 1)
			{
				// Example: if CheckRights leaves sessionLimited at 0, this call is skipped and
				// outCompOfProductID keeps the caller's value. Only the log entry below is then
				// written.
				this.AssignComponentToAssembly(inpCompOfProductData, inpProductComponentID, inpProductID, ref outCompOfProductID);
			}
			// The log entry is built and stored whether the change was allowed or refused, using
			// the component link id and refusal reason as they stand at this point.
			this.AssignComponentToAssemblyLogEntry(outCompOfProductID, inpProductComponentID, inpProductID, outRefusalReason, ref writtenLog);
			_MicroCore.LoggedRequest.StoreLoggedRequestData(writtenLog);

			return retVal;
		}

		// *--------------------------------------------------------
		// | Method: AssignComponentToAssemblySupplyFCID()
		// *--------------------------------------------------------
		private int AssignComponentToAssemblySupplyFCID (ref int outFunctionClassID)
		
		{
			int retVal = 0;

			return retVal;
		}

		// *--------------------------------------------------------
		// | Method: AssignComponentToAssemblySupplyRT()
		// *--------------------------------------------------------
		private int AssignComponentToAssemblySupplyRT (ref System.Int16 outRightType)
		
		{
			int retVal = 0;

			return retVal;
		}

		// *--------------------------------------------------------
		// | Method: AssignComponentToAssembly()
		// *--------------------------------------------------------
		private int AssignComponentToAssembly (CompOfProductData inpCompOfProductData, int inpProductComponentID, int inpProductID, ref int outCompOfProductID)
		
		{
			// Starts at 0. If ReadAssemblyIDForProduct leaves it at 0, control goes into the
			// branch that creates an assembly.
			int getProductAssemblyID = new int();
			ProductAssemblyData myProductAssemblyData = new ProductAssemblyData();
			int retVal = 0;

			// An assembly is created for the product only when this lookup leaves the id at 0.
			// Otherwise the existing id is used for the component link.
			this.ReadAssemblyIDForProduct(inpProductID, ref getProductAssemblyID);
			if (getProductAssemblyID == 0) {
				this.SupplyProductAssemblyData(ref myProductAssemblyData);
				// getProductAssemblyID is passed by ref as the out id of the store, and the
				// component link below is stored against whatever value it then holds.
				this.StoreProductAssemblyData(myProductAssemblyData, inpProductID, ref getProductAssemblyID);
			}
			// The link is stored against the assembly id and the component id. outCompOfProductID
			// is passed by ref so the caller's variable receives the link id.
			_MicroCore.Catalogue.Products.Components.ComponentOfProduct.StoreComponentOfProductData(inpCompOfProductData, getProductAssemblyID, inpProductComponentID, ref outCompOfProductID);

			return retVal;
		}

		// *--------------------------------------------------------
		// | Method: AssignComponentToAssemblyLogEntry()
		// *--------------------------------------------------------
		private int AssignComponentToAssemblyLogEntry (int inpCompOfProductID, int inpProductComponentID, int inpProductID,
			string inpRefusalReason, ref LoggedRequest outLoggedRequest)

		{
			int retVal = 0;

			return retVal;
		}
		#endregion // Native code - private methods

		// *--------------------------------------------------------
		// | Method: RemoveComponentFromAssemblyReq()
		// *--------------------------------------------------------
		private int RemoveComponentFromAssemblyReq()
		
		{
			int retVal = 0;

			return retVal;
		}

		#region Native code - private methods
		// *--------------------------------------------------------
		// | Method: SplitProductAssemblyData()
		// *--------------------------------------------------------
		private int SplitProductAssemblyData (ProductAssemblyData inpProductAssemblyData, ref ProductAssemblyAttributes outProductAssembly)

		{
			int retVal = 0;

			return retVal;
		}
		#endregion // Native code - private methods
	}
}
