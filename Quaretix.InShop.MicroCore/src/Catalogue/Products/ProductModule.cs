/*
 * Serves product requests for the MicroCore catalogue. The rights-checked requests follow one
 * order: get a function class ID and right type from their supply helpers, pass them with the
 * session ID to RightsChecking.CheckRights, run the supporting method only when CheckRights leaves
 * 1 in the refused flag, then build a log entry from the outcome. Supporting methods reach other
 * modules through _MicroCore, such as Prices, PriceList and URLReferenceHolder.
 * ReadProductByCatalogueNumber instead reads one row directly through a caller-named stored
 * procedure and reports a RESULT_STATE.
 */
using System;

using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.MicroCore.Catalogue.Prices;
using Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.MicroCore.Catalogue.Products
{
	public class ProductModule:BaseModule
	{
		/// <summary>
		/// Class constructor - fake wrapper
		/// </summary>
		/// <param name="inMicroCoreModule">
		/// The <c>MicroCore</c> class which uses this module.
		/// </param>
		/// <remarks>
		/// This constructor is used by objects of the class MicroCore
		/// </remarks>
		public ProductModule(MicroCoreModule inMicroCoreModule):base(inMicroCoreModule)
		{
		}		

		/// <summary>
		/// Private request for attaching a URL reference; outURLReferenceID can change only on the
		/// path where the operation runs, otherwise the caller's value is what goes into the log
		/// entry.
		/// </summary>
		private int AddURLReferenceToProductRequest(int inpProductID, int inpSessionID, URLReference inpURLReference, ref string outRefusalReason, ref int outURLReferenceID) {
			short tmpRefused = 0;
			int tmpOperationFunctionClassID = 0;
			short tmpOperationRightType = 0;
			LoggedRequest tmpLoggedRequestObj = default(LoggedRequest);
			int tmpURLReferenceHolderID;

			int	outCall = 0;

			// The supply helpers return without assigning, so CheckRights receives 0 for both the
			// function class ID and the right type, and its second argument is fixed at 0.
			AddURLReferenceToProductSupplyFCID(ref tmpOperationFunctionClassID);
			AddURLReferenceToProductSupplyRT(ref tmpOperationRightType);
			_MicroCore.Users.Rights.RightsChecking.CheckRights (tmpOperationFunctionClassID, 0, tmpOperationRightType, inpSessionID,
															ref outRefusalReason, ref tmpRefused);
			//provadi se operace
			if (tmpRefused == 1)
			{
				/* Call a supporting method that does the specific job */
				AddURLReferenceToProduct(inpProductID, inpURLReference, ref outURLReferenceID); 
			}

			//priprava zaznamu z proceduralniho pozadavku pro logging
			AddURLReferenceToProductLogEntry(inpProductID, outRefusalReason, outURLReferenceID, ref tmpLoggedRequestObj);
		
			//zalogovani pozadavku
			_MicroCore.LoggedRequest.StoreLoggedRequestData(tmpLoggedRequestObj);
			// outCall is never changed, so the request returns 0 whether it was refused or run.
			return outCall;
		}

		private int AddURLReferenceToProductSupplyFCID(ref int outFunctionClassID) {
			int	outCall = 0;

			return outCall;
		}

		private int AddURLReferenceToProductSupplyRT(ref short outRightType) {
			int	outCall = 0;

			return outCall;
		}
		
		/// <summary>
		/// Order matters: the product's URL reference holder ID is read first and then used as the
		/// target holder for the new reference, with tmpHolderID starting at 0 before the read.
		/// </summary>
		private int AddURLReferenceToProduct(int inpProductID, URLReference inpURLReference, 
			ref int outURLReferenceID) {
			int	outCall = 0;
			int tmpHolderID = 0;

			_MicroCore.Catalogue.Products.ProductIDReading.ReadProductURLReferenceHolderID(inpProductID, ref tmpHolderID);

			_MicroCore.Catalogue.URLReferenceHolder.AddURLReferToURLReferenceHolder(inpURLReference,tmpHolderID,ref outURLReferenceID);

			return outCall;
		}
        
		private int AddURLReferenceToProductLogEntry(int inpProductID, string inpRefusalReason, 
			int inpURLReferenceID, ref LoggedRequest outLoggedRequest) {
			int	outCall = 0;

			return outCall;
		}

		/// <summary>
		/// Public request for storing a price; the same rights gate applies, and outPriceID can
		/// change only when the price is stored.
		/// </summary>
		public int AddPriceToProductRequest(int inpCurrencyID, PriceAttributes inpPrice, int inpPriceListID, int inpProductID,
			int inpSessionID, ref int outPriceID, ref string outRefusalReason) {
			LoggedRequest	tmpLoggedRequest = default(LoggedRequest);
			short			tmpOperationRightType = 0;
			int				tmpOperationFunctionClassID = 0;
			short			tmpRefused = 0;
			int				outCall = 0;

			// As in the URL reference request, these helpers leave both values at 0 before
			// CheckRights.
			AddPriceToProductSupplyFCID(ref tmpOperationFunctionClassID);
			AddPriceToProductSupplyRT(ref tmpOperationRightType);
			_MicroCore.Users.Rights.RightsChecking.CheckRights (
				tmpOperationFunctionClassID, 0, tmpOperationRightType, inpSessionID,
				ref outRefusalReason, ref tmpRefused);

			if (tmpRefused == 1)
			{
				/* Call a supporting method that does the specific job */
				AddPriceToProduct(inpCurrencyID, inpPrice, inpPriceListID, inpProductID, ref outPriceID);
			}

			// The log entry is built even for a refused request, carrying outRefusalReason as
			// CheckRights set it.
			AddPriceToProductLogEntry(inpCurrencyID, inpPriceListID, inpProductID, outRefusalReason, ref tmpLoggedRequest);

			return outCall;
		}

		private int AddPriceToProductSupplyFCID(ref int outFunctionClassID) {
			int	outCall = 0;

			return outCall;
		}

		private int AddPriceToProductSupplyRT(ref short outRightType) {
			int	outCall = 0;

			return outCall;
		}
		
		/// <summary>
		/// Delegates storage to Prices.Price.StorePrice with all four inputs, passing outPriceID
		/// through by reference; the method's own status stays 0.
		/// </summary>
		private int AddPriceToProduct(int inpCurrencyID, Quaretix.InShop.MicroCore.Catalogue.Prices.PriceAttributes
			inpPrice, int inpPriceListID, int inpProductID, ref int outPriceID) {
			int	outCall = 0;

			_MicroCore.Catalogue.Prices.Price.StorePrice(inpCurrencyID, inpPrice, inpPriceListID, inpProductID, ref outPriceID);

			return outCall;
		}
		
		private int AddPriceToProductLogEntry(int inpCurrencyID, int inpPriceListID, int inpProductID,
			string inpRefusalReason, ref LoggedRequest outLoggedRequest) {
			int	outCall = 0;

			return outCall;
		}
		
		/// <summary>
		/// Public request for a product's price; the price list type and value come back through
		/// the ref parameters, and on a refused request they keep the caller's values.
		/// </summary>
		public int ReadProductPriceRequest(ArrayList inpCompOfProductChosenIDList, int inpCurrencyID, int inpProductID,
			int inpSessionID, ref short outPriceListType, ref double outPriceValue, ref string outRefusalReason) {
			short			tmpRefused = 0;
			int				tmpOperationFunctionClassID = 0;
			LoggedRequest	tmpLoggedRequestObj = default(LoggedRequest);
			short			tmpOperationRightType = 0;
			int				tmpEntryAccountID = 0;
			int				tmpPriceListID = 0;
			int				outCall = 0;

			ReadProductPriceSupplyFCID(ref tmpOperationFunctionClassID);
			ReadProductPriceSupplyRT(ref tmpOperationRightType);
			_MicroCore.Users.Rights.RightsChecking.CheckRights (tmpOperationFunctionClassID, 0, tmpOperationRightType, inpSessionID,
				ref outRefusalReason, ref tmpRefused);

			//provadi se operace
			if (tmpRefused == 1)
			{
				/* Call supporting methods that do the specific job */

				_MicroCore.Users.Logging.Session.ReadSessionOwnerAccountID(inpSessionID, ref tmpEntryAccountID);
				// The session owner's account, read just above, selects the price list: account
				// and product give the price list ID and type, and that ID is then handed to
				// ReadProductPrice, so the three calls must stay in this order.
				_MicroCore.Catalogue.Prices.PriceList.ReadPriceListIDForAccountAndProduct(tmpEntryAccountID, inpProductID, ref tmpPriceListID, ref outPriceListType);
				ReadProductPrice(tmpEntryAccountID, inpCompOfProductChosenIDList, inpCurrencyID, tmpPriceListID, inpProductID, ref outPriceValue);
			}

			//priprava zaznamu z proceduralniho pozadavku pro logging
			ReadProductPriceLogEntry(inpProductID, outRefusalReason, inpSessionID, ref tmpLoggedRequestObj);
		
			//zalogovani pozadavku
			_MicroCore.LoggedRequest.StoreLoggedRequestData(tmpLoggedRequestObj);

			return outCall;
		}
		
		private int ReadProductPriceSupplyFCID(ref int outFunctionClassID) {
			int	outCall = 0;

			return outCall;
		}
		
		private int ReadProductPriceSupplyRT(ref short outRightType){
			int	outCall = 0;

			return outCall;
		}
		
		/// <summary>
		/// outPriceValue is not assigned here, so ReadProductPriceRequest returns the caller's
		/// value for it.
		/// </summary>
		private int ReadProductPrice(int inpAccountID, ArrayList inpCompOfProductChosenIDList, int inpCurrencyID,
			int inpPriceListID, int inpProductID, ref double outPriceValue) {
			ArrayList tmpCompOfProductIDList = new ArrayList();
			double tmpPriceValue = 0;
			int	outCall = 0;

			return outCall;
		}
		
		/// <summary>
		/// Returns 0 without adding inpPriceValue to outPriceValue.
		/// </summary>
		private int AddTheReadPriceToTotalPrice(double inpPriceValue, ref double outPriceValue) {
			int	outCall = 0;

			return outCall;
		}
		
		private int ReadProductPriceLogEntry(int inpProductID, string inpRefusalReason, int inpSessionID,
			ref LoggedRequest outLoggedRequest) {
			int	outCall = 0;

			return outCall;
		}

		public int ReadProductURLReferencesRequest()
		{
			int outCall = 0;

			return outCall;
		}

		public int AddLangAttrsToProductRequest()
		{
			int outCall = 0;

			return outCall;
		}

		public int RemoveLangAttrsFromProductRequest()
		{
			int outCall = 0;

			return outCall;
		}

		/// <summary>
		/// Returns 0 and leaves outPriceListID and outPriceListType as passed.
		/// </summary>
		public int ReadDefaultPriceListForProduct(int inpProductID, ref int outPriceListID, ref short outPriceListType)
		{
			NestData tmpDefNestData;
			
			int outCall = 0;

			return outCall;
		}
		
		/// <summary>
		/// Each of the three supply helpers below returns 0 without assigning outPriceListType.
		/// </summary>
		private int ReadDefPriceListForProductSupplyDEPL(ref short outPriceListType)
		{
			int outCall;

			outCall = 0;
			return outCall;
		}

		private int ReadDefPriceListForProductSupplyDBPL(ref short outPriceListType)
		{
			int outCall;

			outCall = 0;
			return outCall;
		}
		
		private int ReadDefPriceListForProductSupplyREPL(ref short outPriceListType)
		{
			int outCall;

			outCall = 0;
			return outCall;
		}

		/// <summary>
		/// Reads the first row returned by the stored procedure named in ProcedureName for the
		/// given catalogue number into outAccountData; further rows are ignored.
		/// </summary>
		public RESULT_STATE ReadProductByCatalogueNumber(string inpCatalogueNumber, ref BaseData outAccountData, string ProcedureName)
		{
			RESULT_STATE tmpResult=RESULT_STATE.INITIALIZED;


			// The single parameter @cataloguenumber carries the catalogue number exactly as given,
			// with no trimming or padding here.
			SqlParameter[] param = new SqlParameter[1];
			param[0] = new SqlParameter("@cataloguenumber", DbType.AnsiStringFixedLength);
			param[0].Value = inpCatalogueNumber;

			// Declared outside the try so the finally block can close it; it stays null when
			// ExecuteReader throws, which the null check covers.
			SqlDataReader sqlDtr=null;

			try
			{
				sqlDtr = _MicroCore.DBEngineMod.ExecuteReader(ProcedureName,param);

				if(sqlDtr.Read())
				{
					tmpResult=AssignObjectSQLData(ref outAccountData,sqlDtr);

					// The column mapping is built only after a FINISHED assignment, keyed by the
					// lower-cased procedure name, so "SP_Read" and "sp_read" both pass "sp_read".
					if(tmpResult==RESULT_STATE.FINISHED)
						CreateColumnMapping(sqlDtr,ref outAccountData.Data.ColumnMapping,ProcedureName.ToLower());
				}
				else
				{
					// No row gives PRODUCTNOTFOUND, and outAccountData is left as passed.
					tmpResult=RESULT_STATE.PRODUCTNOTFOUND;
				}
			}
			catch (Exception exc)
			{
				// Any exception, including one from CreateColumnMapping after FINISHED was set, is
				// passed to WriteError with 1 as its second argument and turns the result into
				// SQL_QUERY_ERROR.
				_MicroCore.WriteError(exc, 1); 
				tmpResult=RESULT_STATE.SQL_QUERY_ERROR;
			}
			finally
			{
				// Closing in finally releases the reader on success, on the not-found path and
				// after an exception.
				if( sqlDtr !=null )
					sqlDtr.Close();
			}

			return tmpResult;

		}
	}
}
