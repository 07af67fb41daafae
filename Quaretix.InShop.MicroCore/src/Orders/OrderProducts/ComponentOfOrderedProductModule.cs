/*
 * Stores and looks up components of ordered products through stored procedures run by the shared
 * MicroCore's DBEngineMod. Storing first splits the incoming data, then saves the product base and
 * the ordered product base through other MicroCore modules, then inserts the component. The
 * language request resolves a component's product base ID and forwards the attributes to the
 * product base module. SQL failures are caught, written to the MicroCore log as errors and
 * returned as RESULT_STATE codes cast to int.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.MicroCore.Catalogue.Products;

namespace Quaretix.InShop.MicroCore.Orders.OrderProducts
{
	public class ComponentOfOrderedProductModule : BaseModule
	{
        #region Constructors

      public ComponentOfOrderedProductModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule)
        {
        }


        #endregion

        #region Public Methods

        /// <summary>
        /// Delegates to GetCmpOfOrderedProdProductBaseID and returns 0 whatever that call reports;
        /// failures show up only in the MicroCore log.
        /// </summary>
        public int ReadCmpOfOrderedProdProductBaseID(int inpCompOfOrderedProductID , ref int outProductBaseID)
        {
            int retVal = 0;
            
            GetCmpOfOrderedProdProductBaseID(inpCompOfOrderedProductID , ref outProductBaseID);

            return retVal;
        }


        /// <summary>
        /// Runs the read procedure and closes the reader. It returns FINISHED as an int when no
        /// exception occurs.
        /// </summary>
        private int GetCmpOfOrderedProdProductBaseID(int inpCompOfOrderedProductID, ref int outProductBaseID)
        {
            int retVal = 0;
            string storedProc = null;
            SqlDataReader reader = null;
	 
            SqlParameter [] p_parameters = new SqlParameter [ 0 ]; 

            storedProc = "sp_read_ComponentOfOrderedProduct";
            
            try 
            {
                reader = _MicroCore.DBEngineMod.ExecuteReader(storedProc, p_parameters);
                
                reader.Close();
                retVal = (int)RESULT_STATE.FINISHED;

            }
            catch (Exception ex)
            {
                // The exception's Source becomes the description and its Message the text, logged
                // at priority 1 as an Error in the MicroCore log file. SQL_QUERY_ERROR is then
                // returned and the exception is not rethrown.
                MessageLogRequest request = new MessageLogRequest();
                request.Description = ex.Source;
                request.Message = ex.Message;
                request.Priority = 1;
                request.LogFileID = LogFileIdentifier.MicroCore;
                request.RequestType = LogRequestType.Error;

                _MicroCore.LogObjectMod.WriteMessage(request);

                retVal = (int)RESULT_STATE.SQL_QUERY_ERROR;
            } // catch

            return retVal;
        }

        /// <summary>
        /// Order matters: the product base and ordered product base are stored first, because their
        /// new IDs are passed to the component insert. Returns the result of the component insert;
        /// the results of the two base stores are ignored.
        /// </summary>
        public int StoreComponentOfOrderedProductData(CompOfOrderedProductData inpCompOfOrderedProductData,
             int inpOrderedProductID,
            ref int outCompOfOrderedProductID)
        {
            ProductBaseData productBaseData = default(ProductBaseData);
            ComponentOfOrderedProductAttributes compOfOrderedProductAttr = new ComponentOfOrderedProductAttributes();
            OrderedProductBaseData orderedProductBase = default(OrderedProductBaseData);
            int outProductBaseID = 0;

            int outOrderedProductBaseID =0;

            int retVal = 0;
            // split to components
            SplitComponentOfOrderedProductData(
                inpCompOfOrderedProductData,
                ref compOfOrderedProductAttr,
                ref orderedProductBase,
                ref productBaseData);

            // insert to DB

            _MicroCore.Catalogue.Products.ProductBase.StoreProductBaseData(productBaseData,ref outProductBaseID);

            // Both base IDs start at 0, so if a store does not assign its out ID, 0 is passed on
            // to the component insert.
            _MicroCore.Orders.OrderProducts.OrderedProductBase.StoreOrderedProductBaseData(
                orderedProductBase,
                ref outOrderedProductBaseID);

            retVal = StoreComponentOfOrderedProduct(
                compOfOrderedProductAttr,
                outOrderedProductBaseID,
                inpOrderedProductID,
                outProductBaseID,
                ref outCompOfOrderedProductID);
       
            return retVal;
        }


        /// <summary>
        /// Runs the create procedure through DBEngineMod with ExecuteNonQuery. Errors are logged
        /// the same way as in GetCmpOfOrderedProdProductBaseID and returned as SQL_QUERY_ERROR
        /// instead of thrown.
        /// </summary>
        private int StoreComponentOfOrderedProduct(
            ComponentOfOrderedProductAttributes inpComponentOfOrderedProduct,
            int inpOrderedProductBaseID,
            int inpOrderedProductID,
            int inpProductBaseID,
            ref int outCompOfOrderedProductID)
        {
            int retVal = 0;
            const string storedProc = "sp_create_ComponentOfOrderedProduct";

            SqlParameter[] p_parameters = new SqlParameter[4];

            p_parameters[2]                          = new SqlParameter("@ID_ordered_product_base", DbType.Int32);
            p_parameters[2].Value                    = inpComponentOfOrderedProduct.IDOrderedProductBase;

            p_parameters[3]                          = new SqlParameter("@ID_ordered_product", DbType.Int32);
            p_parameters[3].Value                    = inpComponentOfOrderedProduct.IDOrderedProduct;


           
            try 
            {
                _MicroCore.DBEngineMod.ExecuteNonQuery(storedProc, p_parameters);

                retVal = (int)RESULT_STATE.FINISHED;

            } 
            catch (Exception ex)
            {
                MessageLogRequest request = new MessageLogRequest();
                request.Description = ex.Source;
                request.Message = ex.Message;
                request.Priority = 1;
                request.LogFileID = LogFileIdentifier.MicroCore;
                request.RequestType = LogRequestType.Error;

                _MicroCore.LogObjectMod.WriteMessage(request);

                retVal = (int)RESULT_STATE.SQL_QUERY_ERROR;
            } // catch

            return retVal;
        }
        /// <summary>
        /// Resolves the component's product base ID, then adds the language attributes to that
        /// product base. outProductBaseID starts at 0 and is passed on exactly as the lookup leaves
        /// it. Neither call's result is checked, and the method returns 0.
        /// </summary>
        public int AddLangAttrsToCmpOfOrderedProductReq(int inpCompOfOrderedProductID,
            int inpLanguageID,
            ProductBaseLangAttrsAttributes inpProductBaseLangAttrs,
            ref int outProductBaseLangAttrsID)
        {

            int retVal = 0;

            int outProductBaseID = 0;

            ReadCmpOfOrderedProdProductBaseID(inpCompOfOrderedProductID,ref outProductBaseID);

            _MicroCore.Catalogue.Products.ProductBase.AddLangAttrsToProductBase(inpLanguageID,
                outProductBaseID,inpProductBaseLangAttrs,ref outProductBaseLangAttrsID);

            return retVal;
        }

        #endregion

        #region Private Methods

        private int SplitComponentOfOrderedProductData(CompOfOrderedProductData inpCompOfOrderedProductData,
            ref ComponentOfOrderedProductAttributes outComponentOfOrderedProduct,
            ref OrderedProductBaseData outOrderedProductBaseData,
            ref ProductBaseData outProductBaseData)
        {
            int retVal = 0;

            return retVal;
        }
        #endregion
    }
}
