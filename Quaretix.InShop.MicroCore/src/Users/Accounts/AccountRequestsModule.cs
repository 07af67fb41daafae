/*
 * Handles account-related requests on a module that shares the _MicroCore services through
 * BaseModule, with each method returning a RESULT_STATE integer. The delivery-method request runs
 * a fixed sequence. It obtains a function class ID and a right type, checks rights for the
 * session, and performs the assignment and fills the accept info only when the check result is OK.
 * It then builds a LoggedRequest and stores it whichever way the check went. The account-group
 * request has the same supply, branch-on-OK and log-entry shape, and order counting goes through
 * the shared list service's ListCountItems.
 */
using System;
using System.Data.SqlClient;
using System.Collections;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Users.Accounts;
using Quaretix.InShop.MicroCore.Users.Rights;
using Quaretix.InShop.MicroCore.Catalogue.Products;

namespace Quaretix.InShop.MicroCore.Users.Accounts
{
	public class AccountRequestsModule : BaseModule
	{
        public AccountRequestsModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule) { }

        /// <summary>
        /// outCount is passed by ref through ReadAccountNumberOfOrders to the list service.
        /// </summary>
        public int ReadAccountNumberOfOrdersRequest(int inpAccountID, ref int outCount)
        {
            int lRetVal = (int)RESULT_STATE.INITIALIZED;
            ReadAccountNumberOfOrders(inpAccountID, ref outCount);
            return lRetVal;
        }

        private int ReadAccountNumberOfOrders(int inpAccountID, ref int outCount)
        {
            int lRetVal = (int)RESULT_STATE.INITIALIZED;
            ArrayList lInputParByIDs = new ArrayList();

            // The count is delegated to the shared Bases.List service, which receives outCount by
            // ref.
            _MicroCore.Bases.List.ListCountItems(lInputParByIDs, ref outCount);
            return lRetVal;
        }

        #region Method AssignAccountToAccountGroupReq - Assigns Account to AccountGroup
        /// <summary>
        /// Assigns Account to AccountGroup. 
        /// </summary>
        /// <param name="inpAccountGroupID">Conveyed parameter.</param>
        /// <param name="inpAccountID">Conveyed parameter.</param>
        /// <param name="inpSessionID">Conveyed parameter.</param>
        /// <param name="outAcceptInfo">Returned parameter.</param>
        /// <param name="outRefusalReason">Returned parameter.</param>
        /// <returns>Returns RESULT_STATE</returns>
        public int AssignAccountToAccountGroupReq(int inpAccountGroupID, int inpAccountID, 
          int inpSessionID, ref String outAcceptInfo, ref String outRefusalReason)
        {
          // Starts as a default struct, with IDs 0, LoggedOn at DateTime.MinValue and Params null,
          // and is passed by ref to the log-entry helper.
          LoggedRequest lLoggedRequest = new LoggedRequest(); 
          int lRetVal = (int)RESULT_STATE.INITIALIZED;
          // Starts as Failed (0) and is compared with OK (1) as a short, so only a value equal to
          // OK lets the assignment run.
          short lCheckResult = (short)EnumCheckResult.Failed;
          int lFunctionClassID = 0;
         
          AssignAccntToAccountGroupSupplyFCID(ref lFunctionClassID);      

		  // On any result other than OK, neither the assignment nor the accept-info step runs, and
		  // outAcceptInfo keeps the caller's value.
		  if(lCheckResult == (short)EnumCheckResult.OK)
		  {
                AssignAccountToAccountGroup(inpAccountGroupID, inpAccountID);
                AssignAccntToAccountGroupSupplyAI(ref outAcceptInfo);
		  }
		  // Runs on both outcomes, so every attempt produces a log entry carrying the accept info
		  // or the refusal reason.
		  AssignAccntToAccountGroupLogEntry(outAcceptInfo, outRefusalReason, inpSessionID, ref lLoggedRequest);
          return lRetVal;

        }

        /// <summary>
        /// Supplies FunctionClassID for AssignAccountToAccountGroupReq. 
        /// </summary>
        /// <param name="outFunctionClassID">Returned parameter.</param>
        /// <returns>Returns RESULT_STATE</returns>
        private int AssignAccntToAccountGroupSupplyFCID(ref int outFunctionClassID)
        {
          int lRetVal = (int)RESULT_STATE.INITIALIZED;
          return lRetVal;
        }    

        /// <summary>
        /// Assigns Account to AccountGroup. 
        /// </summary>
        /// <param name="inpAccountGroupID">Conveyed parameter.</param>
        /// <param name="inpAccountID">Conveyed parameter.</param>
        /// <returns>Returns RESULT_STATE</returns>
        private int AssignAccountToAccountGroup(int inpAccountGroupID, int inpAccountID)
        {
          int lRetVal = (int)RESULT_STATE.INITIALIZED;
          return lRetVal;   
        }    

        /// <summary>
        /// Supplies AcceptInfo for AssignAccountToAccountGroupReq. 
        /// </summary>
        /// <param name="outAcceptInfo">Returned parameter.</param>
        /// <returns>Returns RESULT_STATE</returns>
        private int AssignAccntToAccountGroupSupplyAI(ref String outAcceptInfo)
        {
          int lRetVal = (int)RESULT_STATE.INITIALIZED;
          return lRetVal;

        }

        /// <summary>
        /// Suplements LogEntry. 
        /// </summary>
        /// <param name="inpAcceptInfo">Conveyed parameter.</param>
        /// <param name="inpRefusalReason">Conveyed parameter.</param>
        /// <param name="inpSessionID">Conveyed parameter.</param>
        /// <param name="outLoggedRequest">Returned parameter.</param>
        /// <returns>Returns RESULT_STATE</returns>
        private int AssignAccntToAccountGroupLogEntry(String inpAcceptInfo, 
          String inpRefusalReason, int inpSessionID, ref LoggedRequest outLoggedRequest)
        {
          int lRetVal = (int)RESULT_STATE.INITIALIZED;
          return lRetVal;
        }
		#endregion

        private int AssignCurrencyToAccountRequest1()
        {
          int lRetVal = (int)RESULT_STATE.INITIALIZED;
          return lRetVal;
        }

        private int UpdateAccountRightsToISObjectReq1()
        {
          int lRetVal = (int)RESULT_STATE.INITIALIZED;
          return lRetVal;

        }

        private int AddRightsToISObjectToAccountRequest1(int inpAccountID, int inpISObjectID,  
          RightsToISObject inpRightsToISObject, int inpSessionID, ref String outAcceptInfo, 
          ref String outRefusalReason, ref int outRightsToISObjectID)
        {
          short lRightsAre = 0;
          short lCheckResult = (short)EnumCheckResult.Failed;
          int lRetVal = (int)RESULT_STATE.INITIALIZED;
          LoggedRequest lLoggedRequest = new LoggedRequest(); 
          RightsToISObject lRightsToISObject = new RightsToISObject();
          return lRetVal;
        }

        private int AssignProductToAccountAsWishedReq1()
        {
          int lRetVal = (int)RESULT_STATE.INITIALIZED;
          return lRetVal;
        }

        #region Method AssignDeliveryMethodToAccountReq - Assigns DeliveryMethod to Account
		/// <summary>
		/// Assigns DeliveryMethod to Account. 
		/// </summary>
		/// <param name="inpAccountID">Conveyed parameter.</param>
		/// <param name="inpDeliveryMethodID">Conveyed parameter.</param>
		/// <param name="inpSessionID">Conveyed parameter.</param>
		/// <param name="outAcceptInfo">Returned parameter.</param>
		/// <param name="outRefusalReason">Returned parameter.</param>
		/// <returns>Returns RESULT_STATE</returns>
        private int AssignDeliveryMethodToAccountReq(int inpAccountID, int inpDeliveryMethodID, 
          int inpSessionID, ref String outAcceptInfo, ref String outRefusalReason)
        {
          // The function class ID and right type start at 0 and are passed by ref to the Supply
          // helpers before the rights check reads them.
          int lFunctionClassID = 0;
          short lRightType = 0;
          LoggedRequest lLoggedRequest = new LoggedRequest(); 
          int lRightsHolderID = 0;
          // Starts as Failed (0); CheckRights receives it by ref, and its value afterwards decides
          // whether the assignment runs.
          short lCheckResult = (short)EnumCheckResult.Failed;
          AccountData lAccountData = new AccountData();
          int lRetVal = (int)RESULT_STATE.INITIALIZED;

          AssignDelMethodToAccountSupplyFCID(ref lFunctionClassID);
          AssignDelMethodToAccountSupplyRT1(ref lRightType);

          // Checks rights for the function class, rights holder and right type within the session,
          // and writes any refusal reason straight into the caller's outRefusalReason. For
          // example, a result of RightsNotConfirmed (3) or HigherLevelCheckRequired (2) skips the
          // assignment, but the log entry is still built and stored.
          _MicroCore.Users.Rights.RightsChecking.CheckRights(lFunctionClassID, lRightsHolderID, 
              lRightType, inpSessionID, ref outRefusalReason, ref lCheckResult);
          if(lCheckResult == (short)EnumCheckResult.OK)
          {
            AssignDeliveryMethodToAccount(inpAccountID, inpDeliveryMethodID);
            AssignDelMethodToAccountSupplyAI(ref outAcceptInfo);
          }
          // The entry is built and then passed to StoreLoggedRequestData on both paths, so a
          // refused request is recorded with its refusal reason just as an accepted one is with
          // its accept info.
          AssignDelMethodToAccountLogEntry(outAcceptInfo, outRefusalReason, ref lLoggedRequest);
          _MicroCore.LoggedRequest.StoreLoggedRequestData(lLoggedRequest);
          return lRetVal; 
        }

        /// <summary>
        /// Supplies FunctionClassID for AssignDeliveryMethodToAccountReq. 
        /// </summary>
        /// <param name="outFunctionClassID">Returned parameter.</param>
        /// <returns>Returns RESULT_STATE</returns>
        private int AssignDelMethodToAccountSupplyFCID(ref int outFunctionClassID)
        {
          int lRetVal = (int)RESULT_STATE.INITIALIZED;
          return lRetVal;
        } 


        /// <summary>
        /// Supplies RightTypeID for AssignDeliveryMethodToAccountReq. 
        /// </summary>
        /// <param name="outRightType">Returned parameter.</param>
        /// <returns>Returns RESULT_STATE</returns>
        private int AssignDelMethodToAccountSupplyRT1(ref short outRightType)
        {
          int lRetVal = (int)RESULT_STATE.INITIALIZED;
          return lRetVal;
        }

        /// <summary>
        /// Assigns DeliveryMethod to Account. 
        /// </summary>
        /// <param name="inpAccountID">Conveyed parameter.</param>
        /// <param name="inpDeliveryMethodID">Conveyed parameter.</param>
        /// <returns>Returns RESULT_STATE</returns>
        private int AssignDeliveryMethodToAccount(int inpAccountID, int inpDeliveryMethodID)
        {
          int lRetVal = (int)RESULT_STATE.INITIALIZED;
          return lRetVal;

        }

        /// <summary>
        /// Supplies AcceptInfo for AssignDeliveryMethodToAccountReq. 
        /// </summary>
        /// <param name="outAcceptInfo">Returned parameter.</param>
        /// <returns>Returns RESULT_STATE</returns>
        private int AssignDelMethodToAccountSupplyAI(ref String outAcceptInfo)
        {
          int lRetVal = (int)RESULT_STATE.INITIALIZED;
          return lRetVal;
        }

        /// <summary>
        /// Suplements LogEntry. 
        /// </summary>
        /// <param name="inpAcceptInfo">Conveyed parameter.</param>
        /// <param name="inpRefusalReason">Conveyed parameter.</param>
        /// <param name="outLoggedRequest">Returned parameter.</param>
        /// <returns>Returns RESULT_STATE</returns>
        private int AssignDelMethodToAccountLogEntry(String inpAcceptInfo, 
          String inpRefusalReason, ref LoggedRequest outLoggedRequest)
        {
          int lRetVal = (int)RESULT_STATE.INITIALIZED;
                  
          return lRetVal;
        }
		#endregion
		
		public int AssignPaymentMethodToAccountReq()
		{
			int lRetVal = (int)RESULT_STATE.INITIALIZED;
			return lRetVal;
		}
    }
}
