/*
 * Reads single ID columns of one product row: the caller passes a product ID and a ref variable to
 * receive the value. Six of the public Read methods hand both to a private Get helper. The helper
 * builds one @ID_product parameter, runs the sp_read_Product stored procedure through the database
 * engine of the shared _MicroCore, takes one int column by ordinal from the returned reader and
 * closes it. Each of these helpers catches any exception, writes it to the MicroCore error log
 * through _MicroCore.LogObjectMod and turns it into MSG_DATABASE_ERROR instead of letting it
 * propagate. Because every call runs the procedure anew, reading several IDs of one product costs
 * one database round trip per ID.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using Quaretix.InShop.MicroCore.Catalogue.Products;
using Quaretix.InShop.MicroCore.Users.Subjects;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.MicroCore.Catalogue.Products
{  
    /// <summary>
    /// Inherits _MicroCore from BaseModule; every query and log write in this class goes through
    /// it.
    /// </summary>
    public class ProductIDReadingModule : BaseModule
    {
        /// <summary>
        /// Hands the shared core to BaseModule; the class keeps no other state, so one instance can
        /// serve any product ID.
        /// </summary>
        public ProductIDReadingModule(MicroCoreModule inMicroCoreModule ):base(inMicroCoreModule)
        { }

        /// <summary>
        /// Asks for the ISObject ID of the product; the helper writes it straight into the caller's
        /// variable through the ref chain.
        /// </summary>
        public int ReadProductISObjectID( int inpProductID,
            ref int outISObjectID)
        {
            int ReturnValue = 0; 
           
            // ziska data z databaze 
            GetProductISObjectID( 
                inpProductID,
                ref outISObjectID);

            return ReturnValue;
        }

        // ziska data z database 
        private int GetProductISObjectID(
            int inpProductID, 
            ref int outISObjectID)
        {
            // Holds the status code: MSG_OK when the try block completes, MSG_DATABASE_ERROR after
            // any caught exception, so the 0 set here is overwritten on both paths.
            int ReturnValue = 0;                        
        
            // definice parametru funkce
            SqlParameter[] prm = new SqlParameter[1];
            // The name must match the parameter declared by sp_read_Product; a mismatch makes the
            // procedure call fail and ends in the catch block.
            prm[0] = new SqlParameter("@ID_product",DbType.Int32);
            prm[0].Value = inpProductID;            

            // spusteni sp
            try
            {
                SqlDataReader dbres = _MicroCore.DBEngineMod.ExecuteReader("sp_read_Product",prm);
                // The ReadProduct enum member is cast to int to give the column ordinal, so the
                // enum order must follow the column order sp_read_Product returns; a NULL in that
                // column makes GetInt32 throw, which the catch block below handles.
                outISObjectID = dbres.GetInt32(((int) ProductData.ReadProduct.IDISObject));
                dbres.Close();
                // return flags
                ReturnValue = (int) Messages.MSG_OK;
            }
            catch( Exception e )
            {
                // Any exception, SQL or not, lands here: its Source becomes the log description
                // and its Message the text, written as a standard-priority error to the MicroCore
                // log file.
                MessageLogRequest LogRequest = new MessageLogRequest();
                LogRequest.Description = e.Source;
                LogRequest.Message = e.Message;
                LogRequest.Priority = (int) LogPriority.Standard;
                LogRequest.LogFileID = LogFileIdentifier.MicroCore;
                LogRequest.RequestType = LogRequestType.Error;
                _MicroCore.LogObjectMod.WriteMessage( LogRequest );                                
                // If the failure came before the assignment above, the caller's variable keeps
                // whatever value it held on entry.
                ReturnValue = (int) Messages.MSG_DATABASE_ERROR;           
            }

            return ReturnValue;
        }

        /// <summary>
        /// Same pattern for the URL reference holder ID: a fresh sp_read_Product call, one column
        /// read into the caller's variable.
        /// </summary>
        public int ReadProductURLReferenceHolderID( int inpProductID,
            ref int outURLReferenceHolderID)
        {
            int ReturnValue = 0; 
           
            // ziska data z databaze 
            GetProductURLReferenceHolderID( 
                inpProductID,
                ref outURLReferenceHolderID);

            return ReturnValue;
        }

        // ziska data z database 
        private int GetProductURLReferenceHolderID(
            int inpProductID, 
            ref int outURLReferenceHolderID)
        {
            int ReturnValue = 0;                        
        
            // definice parametru funkce
            SqlParameter[] prm = new SqlParameter[1];
            prm[0] = new SqlParameter("@ID_product",DbType.Int32);
            prm[0].Value = inpProductID;            

            // spusteni sp
            try
            {
                SqlDataReader dbres = _MicroCore.DBEngineMod.ExecuteReader("sp_read_Product",prm);
                // The ordinal comes from the ReadProduct enum, so it depends on the procedure's
                // column order; a NULL in the column throws and is logged below.
                outURLReferenceHolderID = dbres.GetInt32(((int) ProductData.ReadProduct.IDURLReferenceHolder));
                dbres.Close();
                // return flags
                ReturnValue = (int) Messages.MSG_OK;
            }
            catch( Exception e )
            {
                // Failure path identical to the ISObject helper: log as a MicroCore error, report
                // MSG_DATABASE_ERROR.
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
        /// Product base ID reader; it runs sp_read_Product again even if another ID of the same
        /// product was just read.
        /// </summary>
        public int ReadProductProductBaseID( int inpProductID,
            ref int outProductBaseID)
        {
            int ReturnValue = 0; 
           
            // ziska data z databaze 
            GetProductProductBaseID( 
                inpProductID,
                ref outProductBaseID);

            return ReturnValue;
        }

        // ziska data z database 
        private int GetProductProductBaseID(
            int inpProductID, 
            ref int outProductBaseID)
        {
            int ReturnValue = 0;                        
        
            // definice parametru funkce
            SqlParameter[] prm = new SqlParameter[1];
            prm[0] = new SqlParameter("@ID_product",DbType.Int32);
            prm[0].Value = inpProductID;            

            // spusteni sp
            try
            {
                SqlDataReader dbres = _MicroCore.DBEngineMod.ExecuteReader("sp_read_Product",prm);
                // Takes the product base column by ordinal; the variable is written only once
                // GetInt32 succeeds.
                outProductBaseID = dbres.GetInt32(((int) ProductData.ReadProduct.IDProductBase));
                dbres.Close();
                // return flags
                ReturnValue = (int) Messages.MSG_OK;
            }
            catch( Exception e )
            {
                MessageLogRequest LogRequest = new MessageLogRequest();
                LogRequest.Description = e.Source;
                LogRequest.Message = e.Message;
                LogRequest.Priority = (int) LogPriority.Standard;
                LogRequest.LogFileID = LogFileIdentifier.MicroCore;
                LogRequest.RequestType = LogRequestType.Error;
                _MicroCore.LogObjectMod.WriteMessage( LogRequest );                                
                // Reached on any exception; outProductBaseID then keeps its value from entry if
                // the read never completed.
                ReturnValue = (int) Messages.MSG_DATABASE_ERROR;           
            }

            return ReturnValue;
        }

        /// <summary>
        /// Default buying price list ID reader, same flow as the others.
        /// </summary>
        public int ReadProductDefaultBuyingPriceList( int inpProductID,
            ref int outPriceListID)
        {
            int ReturnValue = 0; 
           
            // ziska data z databaze 
            GetProductDefaultBuyingPriceList( 
                inpProductID,
                ref outPriceListID);

            return ReturnValue;
        }

        // ziska data z database 
        private int GetProductDefaultBuyingPriceList(
            int inpProductID, 
            ref int outPriceListID)
        {
            int ReturnValue = 0;                        
        
            // definice parametru funkce
            SqlParameter[] prm = new SqlParameter[1];
            prm[0] = new SqlParameter("@ID_product",DbType.Int32);
            prm[0].Value = inpProductID;            

            // spusteni sp
            try
            {
                // Runs sp_read_Product with the one @ID_product parameter built above.
                SqlDataReader dbres = _MicroCore.DBEngineMod.ExecuteReader("sp_read_Product",prm);
                outPriceListID = dbres.GetInt32(((int) ProductData.ReadProduct.DefaultBuyingPriceList));
                dbres.Close();
                // return flags
                ReturnValue = (int) Messages.MSG_OK;
            }
            catch( Exception e )
            {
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
        /// Recommended end price list reader; it goes through its own helper and its own stored
        /// procedure call.
        /// </summary>
        public int ReadProductDefaultRecommedEndPriceList( int inpProductID,
            ref int outPriceListID)
        {
            int ReturnValue = 0; 
           
            // ziska data z databaze 
            GetProductDefaultRecommedEndPriceList( 
                inpProductID,
                ref outPriceListID);

            return ReturnValue;
        }

        // ziska data z database 
        private int GetProductDefaultRecommedEndPriceList(
            int inpProductID, 
            ref int outPriceListID)
        {
            int ReturnValue = 0;                        
        
            // definice parametru funkce
            SqlParameter[] prm = new SqlParameter[1];
            prm[0] = new SqlParameter("@ID_product",DbType.Int32);
            prm[0].Value = inpProductID;            

            // spusteni sp
            try
            {
                // A connection or procedure failure throws here and skips the assignment below.
                SqlDataReader dbres = _MicroCore.DBEngineMod.ExecuteReader("sp_read_Product",prm);
                outPriceListID = dbres.GetInt32(((int) ProductData.ReadProduct.DefaultBuyingPriceList));
                dbres.Close();
                // return flags
                ReturnValue = (int) Messages.MSG_OK;
            }
            catch( Exception e )
            {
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
        /// End price list reader, again a separate round trip to sp_read_Product.
        /// </summary>
        public int ReadProductDefaultEndPriceList( int inpProductID,
            ref int outPriceListID)
        {
            int ReturnValue = 0; 
           
            // ziska data z databaze 
            GetProductDefaultEndPriceList( 
                inpProductID,
                ref outPriceListID);

            return ReturnValue;
        }

        // ziska data z database 
        private int GetProductDefaultEndPriceList(
            int inpProductID, 
            ref int outPriceListID)
        {
            int ReturnValue = 0;                        
        
            // definice parametru funkce
            SqlParameter[] prm = new SqlParameter[1];
            prm[0] = new SqlParameter("@ID_product",DbType.Int32);
            prm[0].Value = inpProductID;            

            // spusteni sp
            try
            {
                SqlDataReader dbres = _MicroCore.DBEngineMod.ExecuteReader("sp_read_Product",prm);
                outPriceListID = dbres.GetInt32(((int) ProductData.ReadProduct.DefaultBuyingPriceList));
                dbres.Close();
                // return flags
                ReturnValue = (int) Messages.MSG_OK;
            }
            catch( Exception e )
            {
                // Logs the exception source and message, then maps the failure to
                // MSG_DATABASE_ERROR.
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
        /// outLevelIDList is passed by ref, so the helper can swap in a different list instance
        /// rather than only fill the caller's.
        /// </summary>
        public int ReadProductAssignedLevelIDs( int inpProductID,
            ref ArrayList outLevelIDList)
        {
            int ReturnValue = 0; 
           
            // ziska data z databaze 
            GetProductAssignedLevelIDs( 
                inpProductID,
                ref outLevelIDList);

            return ReturnValue;
        }

        private int GetProductAssignedLevelIDs(
            int inpProductID, 
            ref ArrayList outLevelIDList)
        {
            int ReturnValue = 0;                        

            return ReturnValue;
        }

    }
}
