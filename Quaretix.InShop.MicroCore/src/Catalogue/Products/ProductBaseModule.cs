/*
 * Sends product base records and their per-language texts to stored procedures run through
 * _MicroCore.DBEngineMod. Each public method hands its input to a private method of the same
 * purpose. In the store and update paths the input first passes through SplitProductBaseData into
 * a new ProductBaseAttributes. Each private method builds a SqlParameter array, makes one
 * ExecuteNonQuery call and returns a status: 4 once the call returns, or 1 after an exception. The
 * exception is logged through _MicroCore.LogObjectMod instead of being rethrown.
 */
using System;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;
using System.Data.SqlClient;
using System.Data;

namespace Quaretix.InShop.MicroCore.Catalogue.Products
{
    /// <summary>
    /// Modul zajistuje prevod dat reprezentovanych tridou Quaretix.InShop.MicroCore.Catalogue.Products.ProductBaseData do databaze a naopak
    /// </summary>
    public class ProductBaseModule : BaseModule
    {

        #region Konstruktory

        /// <summary>
        /// Konstruktor modulu
        /// </summary>
        /// <param name="inMicroCoreModule">MicroCore</param>
        public ProductBaseModule(MicroCoreModule inMicroCoreModule)
            : base(inMicroCoreModule)
        {


        }

        #endregion       

        #region Ukladani produktu

        /// <summary>
        /// Uloz produkt
        /// </summary>
        /// <param name="inpProductBaseData">Produkt</param>
        /// <param name="outProductBaseID">ID produktu</param>
        /// <returns>Stav produktu</returns>
        public int StoreProductBaseData(ProductBaseData inpProductBaseData, ref int outProductBaseID)
        {
            // A new ProductBaseAttributes is created on every call, so nothing from an earlier
            // call leaks into the parameters.
            ProductBaseAttributes ProductBase = new ProductBaseAttributes();
            int retValue = 0;

            // The split has to run before StoreProductBase, because the parameters are read from
            // ProductBase and not from the input object.
            SplitProductBaseData(inpProductBaseData, ref ProductBase);

            retValue = StoreProductBase(ProductBase, ref outProductBaseID);

            // Returns the result of StoreProductBase: 4 on success, 1 after a failed insert.
            return retValue;
        }

        /// <summary>
        /// Uloz produkt
        /// </summary>
        /// <param name="inpProductBase">Produkt</param>
        /// <param name="outProductBaseID">ID produktu</param>
        /// <returns>Stav produktu</returns>
        private int StoreProductBase(ProductBaseAttributes inpProductBase, ref int outProductBaseID)
        {
            int retValue = 0;

            // The array has exactly eight slots, and all eight are filled before the call. Adding
            // a parameter means enlarging the array as well; otherwise the new assignment throws
            // IndexOutOfRangeException.
            SqlParameter[] Params = new SqlParameter[8];
            Params[0] = new SqlParameter("@catalogue_number", System.Data.DbType.AnsiStringFixedLength);
            // Values are copied from the attributes without substitution. A field still at its
            // default, such as PiecesInPackage at Int32.MinValue, is sent as that number.
            Params[0].Value = inpProductBase.CatalogueNumber;
            Params[1] = new SqlParameter("@type", System.Data.DbType.Int16);
            Params[1].Value = inpProductBase.Type;
            Params[2] = new SqlParameter("@kind", System.Data.DbType.Int16);
            Params[2].Value = inpProductBase.Kind;
            Params[3] = new SqlParameter("@guarantee", System.Data.DbType.Double);
            Params[3].Value = inpProductBase.Guarantee;
            Params[4] = new SqlParameter("@delivery_time", System.Data.DbType.Double);
            Params[4].Value = inpProductBase.DeliveryTime;
            Params[5] = new SqlParameter("@pieces_in_package", System.Data.DbType.Double);
            Params[5].Value = inpProductBase.PiecesInPackage;
            Params[6] = new SqlParameter("@always_separate_pack", System.Data.DbType.Int16);
            Params[6].Value = inpProductBase.AlwaysSeparatePack;
            Params[7] = new SqlParameter("@all_in_one_pack", System.Data.DbType.Int16);
            Params[7].Value = inpProductBase.AllInOnePack;


            // Only the procedure call is inside the try; the parameters are built before it.
            try
            {
                _MicroCore.DBEngineMod.ExecuteNonQuery("sp_create_ProductBase", Params);
                // 4 is set only after ExecuteNonQuery returns without throwing. Its result is not
                // inspected, so a call that changes no row still yields 4.
                retValue = 4;
            }
            catch (Exception e)
            {
                // The exception is not rethrown. Its Source and Message go to the default log as
                // an Error at priority 1, and the caller sees only the status 1 below.
                MessageLogRequest pRequest = new MessageLogRequest();
                pRequest.Description = e.Source;
                pRequest.Message = e.Message;
                pRequest.Priority = 1;
                pRequest.LogFileID = LogFileIdentifier.DefaultLog;
                pRequest.RequestType = LogRequestType.Error;
                _MicroCore.LogObjectMod.WriteMessage(pRequest);
                retValue = 1;
            }

            return retValue;
        }

        /// <summary>
        /// Uloz produkt
        /// </summary>
        /// <param name="inpProductBaseData">Produkt</param>
        /// <returns>Stav prouduktu</returns>
        public int UpdateProductBaseData(ProductBaseData inpProductBaseData)
        {
            // Same preparation as in StoreProductBaseData: a new attributes object is passed
            // through SplitProductBaseData before the private update runs.
            ProductBaseAttributes ProductBase = new ProductBaseAttributes();
            int retValue = 0;

            SplitProductBaseData(inpProductBaseData, ref ProductBase);

            UpdateProductBase(ProductBase);

            return retValue;
        }

        /// <summary>
        /// Uloz produkt
        /// </summary>
        /// <param name="inpProductBase">Produkt</param>
        /// <returns>Stav produktu</returns>
        private int UpdateProductBase(ProductBaseAttributes inpProductBase)
        {
            int retValue = 0;

            // Same eight parameters in the same order as in StoreProductBase; only the procedure
            // name differs. When the procedures change, keep the two lists in step.
            SqlParameter[] Params = new SqlParameter[8];
            Params[0] = new SqlParameter("@catalogue_number", System.Data.DbType.AnsiStringFixedLength);
            Params[0].Value = inpProductBase.CatalogueNumber;
            Params[1] = new SqlParameter("@type", System.Data.DbType.Int16);
            Params[1].Value = inpProductBase.Type;
            Params[2] = new SqlParameter("@kind", System.Data.DbType.Int16);
            Params[2].Value = inpProductBase.Kind;
            Params[3] = new SqlParameter("@guarantee", System.Data.DbType.Double);
            Params[3].Value = inpProductBase.Guarantee;
            Params[4] = new SqlParameter("@delivery_time", System.Data.DbType.Double);
            Params[4].Value = inpProductBase.DeliveryTime;
            Params[5] = new SqlParameter("@pieces_in_package", System.Data.DbType.Double);
            Params[5].Value = inpProductBase.PiecesInPackage;
            Params[6] = new SqlParameter("@always_separate_pack", System.Data.DbType.Int16);
            Params[6].Value = inpProductBase.AlwaysSeparatePack;
            Params[7] = new SqlParameter("@all_in_one_pack", System.Data.DbType.Int16);
            Params[7].Value = inpProductBase.AllInOnePack;


            try
            {
                // Runs sp_update_ProductBase; success and failure map to 4 and 1 exactly as in the
                // store path.
                _MicroCore.DBEngineMod.ExecuteNonQuery("sp_update_ProductBase", Params);
                retValue = 4;
            }
            catch (Exception e)
            {
                // Logged with the same fields as the store path. Errors from create and update can
                // be told apart only by their source and message text.
                MessageLogRequest pRequest = new MessageLogRequest();
                pRequest.Description = e.Source;
                pRequest.Message = e.Message;
                pRequest.Priority = 1;
                pRequest.LogFileID = LogFileIdentifier.DefaultLog;
                pRequest.RequestType = LogRequestType.Error;
                _MicroCore.LogObjectMod.WriteMessage(pRequest);
                retValue = 1;
            }

            return retValue;
        }

        #endregion

        #region Mazani produktu

        /// <summary>
        /// Smaz produkt
        /// </summary>
        /// <param name="inpProductBaseID">ID produktu</param>
        /// <returns>Stav prouduktu</returns>
        public int DeleteProductBaseData(int inpProductBaseID)
        {
            int retValue = 0;

            DeleteProductBase(inpProductBaseID);

            return retValue;
        }

        /// <summary>
        /// Smaz produkt
        /// </summary>
        /// <param name="inpProductBaseID">ID produktu</param>
        /// <returns>Stav produktu</returns>
        private int DeleteProductBase(int inpProductBaseID)
        {
            int retValue = 0;

            // A single parameter, the product key, identifies the row for sp_delete_ProductBase.
            SqlParameter[] Params = new SqlParameter[1];
            Params[0] = new SqlParameter("@ID_product_base", System.Data.DbType.Int32);
            Params[0].Value = inpProductBaseID;

            // The code does not check whether the row existed. Deleting an unknown ID still
            // returns 4 unless the procedure itself raises an error.
            try
            {
                _MicroCore.DBEngineMod.ExecuteNonQuery("sp_delete_ProductBase", Params);
                retValue = 4;
            }
            catch (Exception e)
            {
                MessageLogRequest pRequest = new MessageLogRequest();
                pRequest.Description = e.Source;
                pRequest.Message = e.Message;
                pRequest.Priority = 1;
                pRequest.LogFileID = LogFileIdentifier.DefaultLog;
                pRequest.RequestType = LogRequestType.Error;
                _MicroCore.LogObjectMod.WriteMessage(pRequest);
                retValue = 1;
            }

            return retValue;
        }
        #endregion

        #region Lokalizovaná data produktu

        /// <summary>
        /// Pridej produktu jazykovy zavisle parametry
        /// </summary>
        /// <param name="inpLanguageID">Jazyk</param>
        /// <param name="inpProductBaseID">Produkt</param>
        /// <param name="inpProductBaseLangAttrs">Jazykove zavisle parametry</param>
        /// <param name="outProductBaseLangAttrsID">Nove jazykove zavisle parametry produktu</param>
        /// <returns>Stav produktu</returns>
        public int AddLangAttrsToProductBase(int inpLanguageID, int inpProductBaseID, ProductBaseLangAttrsAttributes inpProductBaseLangAttrs, ref int outProductBaseLangAttrsID)
        {
            int retValue = 0;

            // The attributes object is passed by reference, and its fields are read only while the
            // parameters are built. Changes the caller makes after this call returns do not affect
            // what was sent.
            StoreProductBaseLangAttrs(inpLanguageID, inpProductBaseID, inpProductBaseLangAttrs, ref outProductBaseLangAttrsID);

            return retValue;
        }

        /// <summary>
        /// Uloz jazykove zavisle parametry produktu
        /// </summary>
        /// <param name="inpLanguageID">Jazyk</param>
        /// <param name="inpProductBaseID">Produkt</param>
        /// <param name="inpProductBaseLangAttrs">Jazykove zavisle parametry</param>
        /// <param name="outProductBaseLangAttrsID">ID jazykove zavislych parametru</param>
        /// <returns>Stav produktu</returns>
        private int StoreProductBaseLangAttrs(int inpLanguageID, int inpProductBaseID, ProductBaseLangAttrsAttributes inpProductBaseLangAttrs, ref int outProductBaseLangAttrsID)
        {
            int retValue = 0;

            // Four text fields of the language record are sent, in this order: Name, Keywords,
            // Description and EnhancedDescription.
            SqlParameter[] Params = new SqlParameter[4];
            Params[0] = new SqlParameter("@name", System.Data.DbType.AnsiStringFixedLength);
            Params[0].Value = inpProductBaseLangAttrs.Name;
            Params[1] = new SqlParameter("@keywords", System.Data.DbType.AnsiStringFixedLength);
            Params[1].Value = inpProductBaseLangAttrs.Keywords;
            Params[2] = new SqlParameter("@description", System.Data.DbType.AnsiStringFixedLength);
            Params[2].Value = inpProductBaseLangAttrs.Description;
            Params[3] = new SqlParameter("@enhanced_description", System.Data.DbType.String);
            Params[3].Value = inpProductBaseLangAttrs.EnhancedDescription;

            // Same guard as the other private methods: 4 after the call returns, 1 after a logged
            // exception.
            try
            {
                _MicroCore.DBEngineMod.ExecuteNonQuery("sp_create_ProductBaseLangAttrs", Params);
                retValue = 4;
            }
            catch (Exception e)
            {
                MessageLogRequest pRequest = new MessageLogRequest();
                pRequest.Description = e.Source;
                pRequest.Message = e.Message;
                pRequest.Priority = 1;
                pRequest.LogFileID = LogFileIdentifier.DefaultLog;
                pRequest.RequestType = LogRequestType.Error;
                _MicroCore.LogObjectMod.WriteMessage(pRequest);
                retValue = 1;
            }

            return retValue;
        }

        /// <summary>
        /// Odstrani zaznam v databazi o jazykove zavislych datech produktu
        /// </summary>
        /// <param name="inpLanguageID">Jazyk</param>
        /// <param name="inpProductBaseID">Produkt</param>
        /// <returns>Stav produktu</returns>
        public int RemoveLangAttrsFromProductBase(int inpLanguageID, int inpProductBaseID)
        {
            int retValue = 0;

            DeleteProductBaseLangAttrs(inpLanguageID, inpProductBaseID);

            return retValue;
        }

        /// <summary>
        /// Smaz jazykove zavisle parametry produktu
        /// </summary>
        /// <param name="inpLanguageID">Jazyk</param>
        /// <param name="inpProductBaseID">Produkt</param>
        /// <returns>Stav produktu</returns>
        private int DeleteProductBaseLangAttrs(int inpLanguageID, int inpProductBaseID)
        {
            int retValue = 0;

            SqlParameter[] Params = new SqlParameter[0];

            try
            {
                _MicroCore.DBEngineMod.ExecuteNonQuery("sp_delete_", Params);
                retValue = 4;
            }
            catch (Exception e)
            {
                // The log entry has the same shape as elsewhere in this module: Source as
                // description, Message as message, Error type, priority 1, default log file.
                MessageLogRequest pRequest = new MessageLogRequest();
                pRequest.Description = e.Source;
                pRequest.Message = e.Message;
                pRequest.Priority = 1;
                pRequest.LogFileID = LogFileIdentifier.DefaultLog;
                pRequest.RequestType = LogRequestType.Error;
                _MicroCore.LogObjectMod.WriteMessage(pRequest);
                retValue = 1;
            }

            return retValue;
        }

        #endregion

        #region Privatni metody

        /// <summary>
        /// Rozdel strukturu na jednotlive casti
        /// </summary>
        /// <param name="inpProductBaseData">vstup</param>
        /// <param name="outProductBase">vystup: casti produktu</param>
        /// <returns>Stav</returns>
        private int SplitProductBaseData(ProductBaseData inpProductBaseData, ref ProductBaseAttributes outProductBase)
        {
            int retValue = 0;

            return retValue;
        }

        #endregion
    }
}
