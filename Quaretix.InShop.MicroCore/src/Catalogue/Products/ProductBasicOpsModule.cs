/*
 * Writes and removes product rows through named stored procedures run by _MicroCore.DBEngineMod.
 * Each database method fills a SqlParameter array from a ProductAttributes object or an ID and
 * runs the procedure inside try/catch. It then turns the outcome into an AMBReturnCodes value cast
 * to int: SUCCEEDED when the call returns, or FAILED when it throws, after an error entry has gone
 * to the MicroCore log through LogObjectMod. No exception from a database call leaves these
 * methods, so callers must test the returned code. DeleteProductData ties several modules
 * together: it first collects the product's assembly, URL reference holder, product base and IS
 * object IDs, then deletes the assembly, the product, the holder and the base in that order.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Users.Rights;

namespace Quaretix.InShop.MicroCore.Catalogue.Products
{
    /// <summary>
    /// Module with business functions targetted to administration of products.
    /// </summary>
    public class ProductBasicOpsModule : BaseModule
    {
        /// <summary>
        /// Passes the MicroCoreModule to BaseModule; the methods below reach the database and the
        /// log through the inherited _MicroCore.
        /// </summary>
        public ProductBasicOpsModule( MicroCoreModule inMicroCoreModule ) : base( inMicroCoreModule ) { }

        /// <summary>
        /// Stores product into the database.
        /// </summary>
        /// <param name="inpISObjectID"> ID of IS object. </param>
        /// <param name="inpProduct"> Product data. </param>
        /// <param name="inpProductBaseID"> ID of product base data. </param>
        /// <param name="inpURLReferenceHolderID"> ID of URL reference holder data. </param>
        /// <param name="outProductID"> ID of product in data base. </param>
        /// <returns></returns>
        private int StoreProduct( int inpISObjectID, ProductAttributes inpProduct, int inpProductBaseID, int inpURLReferenceHolderID, ref int outProductID )
        {
            // NETREADY is only the starting value; the try/catch below replaces it with SUCCEEDED
            // or FAILED.
            int _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_NETREADY;
            // Parameters sit at fixed indices, and UpdateProduct uses the same index for the same
            // column, so a new column has to be added in both places.
            SqlParameter[] _spaParameters = new SqlParameter[ 30 ];
            // Picture paths go as fixed-length ANSI strings; an unset field sends String.Empty,
            // not DBNull.
            _spaParameters[ 0 ] = new SqlParameter( "@thumbnail", DbType.AnsiStringFixedLength );
            _spaParameters[ 0 ].Value = inpProduct.Thumbnail;
            _spaParameters[ 1 ] = new SqlParameter( "@picture", DbType.AnsiStringFixedLength );
            _spaParameters[ 1 ].Value = inpProduct.Picture;
            _spaParameters[ 2 ] = new SqlParameter( "@added_on", DbType.DateTime );
            // An AddedOn that was never assigned is sent as DBEngine.DATETIME_NULL_VALUE.
            _spaParameters[ 2 ].Value = inpProduct.AddedOn;
            _spaParameters[ 3 ] = new SqlParameter( "@amount_in_store", DbType.Double );
            // An unset AmountInStore reaches the procedure as -2147483648.0; nothing here maps it
            // to DBNull.
            _spaParameters[ 3 ].Value = inpProduct.AmountInStore;
            // Flags are assigned as bool values to parameters declared Int16; every flag below
            // follows this pattern.
            _spaParameters[ 4 ] = new SqlParameter( "@inclusion_in_auto_offers", DbType.Int16 );
            _spaParameters[ 4 ].Value = inpProduct.InclusionInAutoOffers;
            _spaParameters[ 5 ] = new SqlParameter( "@daily_sale_simulation_amount", DbType.Double );
            _spaParameters[ 5 ].Value = inpProduct.DailySaleSimulationAmount;
            _spaParameters[ 6 ] = new SqlParameter( "@only_sell_whole_packages", DbType.Int16 );
            _spaParameters[ 6 ].Value = inpProduct.OnlySellWholePackages;
            _spaParameters[ 7 ] = new SqlParameter( "@action", DbType.Int16 );
            _spaParameters[ 7 ].Value = inpProduct.Action;
            _spaParameters[ 8 ] = new SqlParameter( "@hidden", DbType.Int16 );
            _spaParameters[ 8 ].Value = inpProduct.Hidden;
            // The New field is sent as @newbie, so the C# name and the parameter name differ.
            _spaParameters[ 9 ] = new SqlParameter( "@newbie", DbType.Int16 );
            _spaParameters[ 9 ].Value = inpProduct.New;
            _spaParameters[ 10 ] = new SqlParameter( "@not_in_store", DbType.Int16 );
            _spaParameters[ 10 ].Value = inpProduct.NotInStore;
            _spaParameters[ 11 ] = new SqlParameter( "@preparing", DbType.Int16 );
            _spaParameters[ 11 ].Value = inpProduct.Preparing;
            _spaParameters[ 12 ] = new SqlParameter( "@price_hidden", DbType.Int16 );
            _spaParameters[ 12 ].Value = inpProduct.PriceHidden;
            _spaParameters[ 13 ] = new SqlParameter( "@sale", DbType.Int16 );
            _spaParameters[ 13 ].Value = inpProduct.Sale;
            _spaParameters[ 14 ] = new SqlParameter( "@sale_forbidden", DbType.Int16 );
            _spaParameters[ 14 ].Value = inpProduct.SaleForbidden;
            _spaParameters[ 15 ] = new SqlParameter( "@tip", DbType.Int16 );
            _spaParameters[ 15 ].Value = inpProduct.Tip;
            // Of the Sign fields only Sign1 to Sign3 are passed; Sign4 to Sign10, like Weight, EAN
            // and the other later fields, get no parameter here.
            _spaParameters[ 16 ] = new SqlParameter( "@sign_1", DbType.Int16 );
            _spaParameters[ 16 ].Value = inpProduct.Sign1;
            _spaParameters[ 17 ] = new SqlParameter( "@sign_2", DbType.Int16 );
            _spaParameters[ 17 ].Value = inpProduct.Sign2;
            _spaParameters[ 18 ] = new SqlParameter( "@sign_3", DbType.Int16 );
            _spaParameters[ 18 ].Value = inpProduct.Sign3;
            // ID fields go over unchanged, so an ID that was never assigned arrives as
            // Int32.MinValue.
            _spaParameters[ 19 ] = new SqlParameter( "@ID_product_base", DbType.Int32 );
            _spaParameters[ 19 ].Value = inpProduct.IDProductBase;
            // IDISObject is not declared in ProductAttributes, so it comes from
            // ISObjectBaseAttributes.
            _spaParameters[ 20 ] = new SqlParameter( "@ID_IS_object", DbType.Int32 );
            _spaParameters[ 20 ].Value = inpProduct.IDISObject;
            _spaParameters[ 21 ] = new SqlParameter( "@ID_storeroom", DbType.Int32 );
            _spaParameters[ 21 ].Value = inpProduct.IDStoreroom;
            _spaParameters[ 22 ] = new SqlParameter( "@ID_supplier", DbType.Int32 );
            _spaParameters[ 22 ].Value = inpProduct.IDSupplier;
            _spaParameters[ 23 ] = new SqlParameter( "@ID_manufacturer", DbType.Int32 );
            _spaParameters[ 23 ].Value = inpProduct.IDManufacturer;
            _spaParameters[ 24 ] = new SqlParameter( "@ID_VAT_rate", DbType.Int32 );
            _spaParameters[ 24 ].Value = inpProduct.IDVATRate;
            // Indices 25 to 27 carry the end, recommended and buying price lists to the parameters
            // @ID_price_list, @ID_price_list1 and @ID_price_list2.
            _spaParameters[ 25 ] = new SqlParameter( "@ID_price_list", DbType.Int32 );
            _spaParameters[ 25 ].Value = inpProduct.IDEndPriceList;
            _spaParameters[ 26 ] = new SqlParameter( "@ID_price_list1", DbType.Int32 );
            _spaParameters[ 26 ].Value = inpProduct.IDRecommendedPriceList;
            _spaParameters[ 27 ] = new SqlParameter( "@ID_price_list2", DbType.Int32 );
            _spaParameters[ 27 ].Value = inpProduct.IDBuyingPriceList;
            _spaParameters[ 28 ] = new SqlParameter( "@ID_currency", DbType.Int32 );
            // Parameter names must match the stored procedure's; SQL Server rejects an unknown
            // name, which lands in the catch and returns FAILED.
            _spaParameters[ 28 ].Value = inpProduct.IDCurrency;

            try
            {
                // ExecuteScalar returns an object that is unboxed to the new product ID. If the
                // procedure yields null or a value that is not an int, the unboxing throws and
                // control goes to the catch. FAILED is then returned, and outProductID keeps the
                // value the caller passed in.
                outProductID = (int)_MicroCore.DBEngineMod.ExecuteScalar( "sp_create_Product", _spaParameters );
                // Set only after the ID was written, so SUCCEEDED always comes with a fresh
                // outProductID.
                _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_SUCCEEDED;
            }
            catch ( Exception _Exception )
            {
                // The exception is logged rather than rethrown: its Source becomes the description
                // and its Message the text, with priority 1, the MicroCore log file and the Error
                // request type.
                MessageLogRequest _LogRequest = new MessageLogRequest();
                _LogRequest.Description = _Exception.Source;
                _LogRequest.Message = _Exception.Message;
                _LogRequest.Priority = 1;
                _LogRequest.LogFileID = LogFileIdentifier.MicroCore;
                _LogRequest.RequestType = LogRequestType.Error;

                _MicroCore.LogObjectMod.WriteMessage( _LogRequest );
                _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_FAILED;
            }
            return _outResult;
        }

        /// <summary>
        /// Updates product data in the database.
        /// </summary>
        /// <param name="inpProductData"> Product data for update. </param>
        /// <returns></returns>
        public int UpdateProductData( ProductData inpProductData )
        {
            ISObjectData _isoISObjectData = new ISObjectData();
            URLReferenceHolderData _urlURLReferenceHolderData = default( URLReferenceHolderData );
            ProductAttributes _productProduct = new ProductAttributes();
            ProductBaseData _pbdProductBaseData = default( ProductBaseData );
            int _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_NETREADY;

            return _outResult;
        }

        /// <summary>
        /// Updates product data in the database.
        /// </summary>
        /// <param name="inpProduct"> Product data for update. </param>
        /// <returns></returns>
        private int UpdateProduct( ProductAttributes inpProduct )
        {
            // Builds the same parameters as StoreProduct, at the same indices for the columns it
            // sets, then runs sp_update_Product instead of a create.
            int _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_NETREADY;
            SqlParameter[] _spaParameters = new SqlParameter[ 30 ];
            _spaParameters[ 0 ] = new SqlParameter( "@thumbnail", DbType.AnsiStringFixedLength );
            _spaParameters[ 0 ].Value = inpProduct.Thumbnail;
            _spaParameters[ 1 ] = new SqlParameter( "@picture", DbType.AnsiStringFixedLength );
            _spaParameters[ 1 ].Value = inpProduct.Picture;
            _spaParameters[ 2 ] = new SqlParameter( "@added_on", DbType.DateTime );
            _spaParameters[ 2 ].Value = inpProduct.AddedOn;
            _spaParameters[ 3 ] = new SqlParameter( "@amount_in_store", DbType.Double );
            _spaParameters[ 3 ].Value = inpProduct.AmountInStore;
            _spaParameters[ 4 ] = new SqlParameter( "@inclusion_in_auto_offers", DbType.Int16 );
            _spaParameters[ 4 ].Value = inpProduct.InclusionInAutoOffers;
            _spaParameters[ 5 ] = new SqlParameter( "@daily_sale_simulation_amount", DbType.Double );
            _spaParameters[ 5 ].Value = inpProduct.DailySaleSimulationAmount;
            _spaParameters[ 6 ] = new SqlParameter( "@only_sell_whole_packages", DbType.Int16 );
            _spaParameters[ 6 ].Value = inpProduct.OnlySellWholePackages;
            _spaParameters[ 7 ] = new SqlParameter( "@action", DbType.Int16 );
            _spaParameters[ 7 ].Value = inpProduct.Action;
            _spaParameters[ 8 ] = new SqlParameter( "@hidden", DbType.Int16 );
            _spaParameters[ 8 ].Value = inpProduct.Hidden;
            _spaParameters[ 9 ] = new SqlParameter( "@newbie", DbType.Int16 );
            _spaParameters[ 9 ].Value = inpProduct.New;
            _spaParameters[ 10 ] = new SqlParameter( "@not_in_store", DbType.Int16 );
            _spaParameters[ 10 ].Value = inpProduct.NotInStore;
            _spaParameters[ 11 ] = new SqlParameter( "@preparing", DbType.Int16 );
            _spaParameters[ 11 ].Value = inpProduct.Preparing;
            _spaParameters[ 12 ] = new SqlParameter( "@price_hidden", DbType.Int16 );
            _spaParameters[ 12 ].Value = inpProduct.PriceHidden;
            _spaParameters[ 13 ] = new SqlParameter( "@sale", DbType.Int16 );
            _spaParameters[ 13 ].Value = inpProduct.Sale;
            _spaParameters[ 14 ] = new SqlParameter( "@sale_forbidden", DbType.Int16 );
            _spaParameters[ 14 ].Value = inpProduct.SaleForbidden;
            _spaParameters[ 15 ] = new SqlParameter( "@tip", DbType.Int16 );
            _spaParameters[ 15 ].Value = inpProduct.Tip;
            _spaParameters[ 16 ] = new SqlParameter( "@sign_1", DbType.Int16 );
            _spaParameters[ 16 ].Value = inpProduct.Sign1;
            _spaParameters[ 17 ] = new SqlParameter( "@sign_2", DbType.Int16 );
            _spaParameters[ 17 ].Value = inpProduct.Sign2;
            _spaParameters[ 18 ] = new SqlParameter( "@sign_3", DbType.Int16 );
            _spaParameters[ 18 ].Value = inpProduct.Sign3;
            _spaParameters[ 19 ] = new SqlParameter( "@ID_product_base", DbType.Int32 );
            // Unset IDs reach sp_update_Product as Int32.MinValue, as in StoreProduct.
            _spaParameters[ 19 ].Value = inpProduct.IDProductBase;
            _spaParameters[ 21 ] = new SqlParameter( "@ID_storeroom", DbType.Int32 );
            _spaParameters[ 21 ].Value = inpProduct.IDStoreroom;
            _spaParameters[ 22 ] = new SqlParameter( "@ID_supplier", DbType.Int32 );
            _spaParameters[ 22 ].Value = inpProduct.IDSupplier;
            _spaParameters[ 23 ] = new SqlParameter( "@ID_manufacturer", DbType.Int32 );
            _spaParameters[ 23 ].Value = inpProduct.IDManufacturer;
            _spaParameters[ 24 ] = new SqlParameter( "@ID_VAT_rate", DbType.Int32 );
            _spaParameters[ 24 ].Value = inpProduct.IDVATRate;
            _spaParameters[ 25 ] = new SqlParameter( "@ID_price_list", DbType.Int32 );
            _spaParameters[ 25 ].Value = inpProduct.IDEndPriceList;
            _spaParameters[ 26 ] = new SqlParameter( "@ID_price_list1", DbType.Int32 );
            _spaParameters[ 26 ].Value = inpProduct.IDRecommendedPriceList;
            _spaParameters[ 27 ] = new SqlParameter( "@ID_price_list2", DbType.Int32 );
            _spaParameters[ 27 ].Value = inpProduct.IDBuyingPriceList;
            _spaParameters[ 28 ] = new SqlParameter( "@ID_currency", DbType.Int32 );
            _spaParameters[ 28 ].Value = inpProduct.IDCurrency;

            try
            {
                // SUCCEEDED here means only that sp_update_Product ran without an exception.
                _MicroCore.DBEngineMod.ExecuteNonQuery( "sp_update_Product", _spaParameters );
                _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_SUCCEEDED;
            }
            catch ( Exception _Exception )
            {
                // Same logging as in StoreProduct: the error is written to the MicroCore log and
                // the caller sees FAILED.
                MessageLogRequest _LogRequest = new MessageLogRequest();
                _LogRequest.Description = _Exception.Source;
                _LogRequest.Message = _Exception.Message;
                _LogRequest.Priority = 1;
                _LogRequest.LogFileID = LogFileIdentifier.MicroCore;
                _LogRequest.RequestType = LogRequestType.Error;

                _MicroCore.LogObjectMod.WriteMessage( _LogRequest );
                _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_FAILED;
            }
            return _outResult;
        }

        /// <summary>
        /// Deletes product data from the database.
        /// </summary>
        /// <param name="inpProductID"> ID of product. </param>
        /// <returns></returns>
        public int DeleteProductData( int inpProductID )
        {
            int _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_NETREADY;
            // The IDs start at 0 and are filled through ref by the reads below; 0 is also the
            // value the assembly check treats as no assembly.
            int _iProductBaseID = 0;
            int _iURLReferenceHolderID = 0;
            int _iISObjectID = 0;
            int _iAssemblyID = 0;

            // All four lookups are keyed by the product ID, so they run before DeleteProduct
            // removes the product row.
            _MicroCore.Catalogue.Products.ProductAssembly.ReadAssemblyIDForProduct( inpProductID, ref _iAssemblyID);

            // The holder and base IDs are kept for the deletions that follow once the product
            // itself is gone.
            _MicroCore.Catalogue.Products.ProductIDReading.ReadProductURLReferenceHolderID( inpProductID, ref _iURLReferenceHolderID );
            _MicroCore.Catalogue.Products.ProductIDReading.ReadProductProductBaseID( inpProductID, ref _iProductBaseID );
            _MicroCore.Catalogue.Products.ProductIDReading.ReadProductISObjectID( inpProductID, ref _iISObjectID );

            //delete assembly if this product Is assembly....
            if ( _iAssemblyID != 0 )
            {
                // Example: for a product that is assembly 12, assembly 12 is deleted first, then
                // the product, its URL reference holder and its product base. A plain product
                // leaves _iAssemblyID at 0 and skips this step.
                _MicroCore.Catalogue.Products.ProductAssembly.DeleteProductAssembly( _iAssemblyID );
            }

            // The product row is deleted before the URL reference holder and product base rows,
            // which are removed by their own modules using the IDs read above.
            DeleteProduct( inpProductID );
            _MicroCore.Catalogue.URLReferenceHolder.DeleteURLReferenceHolderData( _iURLReferenceHolderID );
            _MicroCore.Catalogue.Products.ProductBase.DeleteProductBaseData( _iProductBaseID );
            return _outResult;
        }

        /// <summary>
        /// Deletes one product row by ID through sp_delete_Product, with the same SUCCEEDED/FAILED
        /// mapping and error logging as the other database methods.
        /// </summary>
        private int DeleteProduct( int inpProductID )
        {
            int _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_NETREADY;
            SqlParameter[] _spaParameters = new SqlParameter[ 1 ];
            _spaParameters[ 0 ] = new SqlParameter( "@ID_product", DbType.Int32 );
            _spaParameters[ 0 ].Value = inpProductID;

            try
            {
                _MicroCore.DBEngineMod.ExecuteNonQuery( "sp_delete_Product", _spaParameters );
                _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_SUCCEEDED;
            }
            catch ( Exception _Exception )
            {
                // Logged with priority 1 to the MicroCore file as an Error, like every catch in
                // this class.
                MessageLogRequest _LogRequest = new MessageLogRequest();
                _LogRequest.Description = _Exception.Source;
                _LogRequest.Message = _Exception.Message;
                _LogRequest.Priority = 1;
                _LogRequest.LogFileID = LogFileIdentifier.MicroCore;
                _LogRequest.RequestType = LogRequestType.Error;

                _MicroCore.LogObjectMod.WriteMessage( _LogRequest );
                _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_FAILED;
            }
            return _outResult;
        }

        private int SplitProductData( ProductData inpProductData, ref ISObjectData outISObjectData, ref ProductAttributes outProduct, ref ProductBaseData outProductBaseData, ref URLReferenceHolderData outURLReferenceHolderData )
        {
            int _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_NETREADY;
            return _outResult;
        }
    }
}
