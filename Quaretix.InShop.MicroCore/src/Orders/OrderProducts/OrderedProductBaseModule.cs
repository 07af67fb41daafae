/*
 * Stores ordered-product base rows. StoreOrderedProductBaseData takes an OrderedProductBaseData,
 * creates a fresh OrderedProductBaseAttributes and hands it by ref to SplitOrderedProductBaseData.
 * It then passes the attributes to StoreOrderedProductBase and returns that step's status code.
 * StoreOrderedProductBase maps ten of the attribute fields onto named parameters and runs
 * sp_create_OrderedProductBase as a non-query through the shared database engine. It logs any
 * exception and reports MSG_DATABASE_ERROR.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.MicroCore.Orders.OrderProducts
{
    public class OrderedProductBaseModule: BaseModule
    {
        public OrderedProductBaseModule( MicroCoreModule inMicroCoreModule ):base( inMicroCoreModule )
        { }

        /// <summary>
        /// The split step must run before the store call: the new attributes object starts with
        /// every numeric field at Int32.MinValue and every string empty, and the store step sends
        /// whatever values it holds.
        /// </summary>
        public int StoreOrderedProductBaseData( OrderedProductBaseData inpOrderedProductBaseData, ref int outOrderedProductBaseID )
        {
            // konverze inputni struktury
            OrderedProductBaseAttributes OrderedProductBase = new OrderedProductBaseAttributes();
            
            // Ends up holding the store step's code, MSG_OK or MSG_DATABASE_ERROR.
            int ReturnValue = 0;                         

            // rozdeli vstupni strukturu
            SplitOrderedProductBaseData(
                inpOrderedProductBaseData,
                ref OrderedProductBase );

            // zalozi zpracovatelsky pozadavek pro praci s databazi
            ReturnValue = StoreOrderedProductBase( 
                OrderedProductBase,
                ref outOrderedProductBaseID );

            return ReturnValue;
        }

        /// <summary>
        /// Only the price, quantity and ID fields reach the database here; string fields of the
        /// attributes, such as CatalogueNumber or EAN, are not among the parameters.
        /// </summary>
        private int StoreOrderedProductBase(
            OrderedProductBaseAttributes    inpOrderedProductBase,
            ref int                         outOrderedProductBaseID )
        {
            int ReturnValue = 0;                        
        
            // definice parametru funkce
            SqlParameter[] prm = new SqlParameter[10];
            // Values are sent as they stand: a field never set goes out as -2147483648, its
            // Int32.MinValue start value.
            prm[ 0 ] = new SqlParameter( "@VAT_rate" ,DbType.Double ); prm[ 0 ].Value = inpOrderedProductBase.VATRate;
            prm[ 1 ] = new SqlParameter( "@catalogue_price" ,DbType.Double ); prm[ 1 ].Value = inpOrderedProductBase.CataloguePrice;
            prm[ 2 ] = new SqlParameter( "@catalogue_price_with_VAT" ,DbType.Double ); prm[ 2 ].Value = inpOrderedProductBase.CataloguePriceWithVAT;
            prm[ 3 ] = new SqlParameter( "@pieces" ,DbType.Double ); prm[ 3 ].Value = inpOrderedProductBase.Pieces;
            prm[ 4 ] = new SqlParameter( "@piece_price" ,DbType.Double ); prm[ 4 ].Value = inpOrderedProductBase.PiecePrice;
            prm[ 5 ] = new SqlParameter( "@piece_price_with_VAT" ,DbType.Double ); prm[ 5 ].Value = inpOrderedProductBase.PiecePriceWithVAT;
            prm[ 6 ] = new SqlParameter( "@all_pieces_price" ,DbType.Double ); prm[ 6 ].Value = inpOrderedProductBase.AllPiecesPrice;
            prm[ 7 ] = new SqlParameter( "@all_pieces_price_with_VAT" ,DbType.Double ); prm[ 7 ].Value = inpOrderedProductBase.AllPiecesPriceWithVAT;
            prm[ 8 ] = new SqlParameter( "@ID_VAT_rate" ,DbType.Int32 ); prm[ 8 ].Value = inpOrderedProductBase.IDVATRate;
            prm[ 9 ] = new SqlParameter( "@ID_storeroom" ,DbType.Int32 ); prm[ 9 ].Value = inpOrderedProductBase.IDStoreroom;            

            // spusteni sp
            try
            {
                // No result set is read; the call reports success only by not throwing.
                _MicroCore.DBEngineMod.ExecuteNonQuery( "sp_create_OrderedProductBase", prm );
                ReturnValue = (int) Messages.MSG_OK;
            }
            catch( Exception e )
            {
                // Any exception is logged to the MicroCore error log with its source and message,
                // then reported as MSG_DATABASE_ERROR.
                MessageLogRequest LogRequest = new MessageLogRequest();
                LogRequest.Description = e.Source;
                LogRequest.Message = e.Message;
                LogRequest.Priority = (int) LogPriority.Standard;
                LogRequest.LogFileID = LogFileIdentifier.MicroCore;
                LogRequest.RequestType = LogRequestType.Error;
                _MicroCore.LogObjectMod.WriteMessage( LogRequest );                                
                ReturnValue = (int) Messages.MSG_DATABASE_ERROR;           
            }

            return ReturnValue;
        }

        /// <summary>
        /// The attributes are passed by ref, so assigning a new instance here would replace the
        /// caller's.
        /// </summary>
        private int SplitOrderedProductBaseData(
            OrderedProductBaseData          inpOrderedProductBaseData,
            ref OrderedProductBaseAttributes    outOrderedProductBase )
        {
            int ReturnValue = 0;
            
            return ReturnValue;            
        }        
    }
}
