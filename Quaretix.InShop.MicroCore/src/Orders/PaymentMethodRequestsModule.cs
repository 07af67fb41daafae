/*
 * Wraps payment method requests for a MicroCoreModule. AddMerchantAttrsToPaymentMethodReq is the
 * only method that checks rights: it takes a function class ID and right type from its supply
 * helpers, calls CheckRights with the session ID, runs the merchant attribute step depending on
 * the refused flag, and then builds a log entry. The other methods return 0.
 */
using Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.MicroCore.Orders
{
	public class PaymentMethodRequestsModule:BaseModule
	{
		public PaymentMethodRequestsModule(MicroCoreModule inMicroCoreModule):base(inMicroCoreModule) {
		}
		private int AddPaymentAttrsToPaymentMethodReq()
		{
			int c = 0;

			return c;
		}
		
		public int AssignCurrencyToPaymentMethodReq() {
			int c = 0;

			return c;
		}

		public int RemoveCurrencyFromPaymentMethodReq() {
			int c = 0;

			return c;
		}

		/// <summary>
		/// As in the product requests, the attributes are added only when CheckRights sets
		/// tmpRefused to 1.
		/// </summary>
		public int AddMerchantAttrsToPaymentMethodReq(int inpPaymentMethodID, 
			PaymentMethodMerchantAttrsAttributes inpPaymentMethodMerchantAttrs, int inpSessionID, 
			ref string outRefusalReason) {
			int	tmpOperationFunctionClassID = 0; 
			short tmpOperationRightType = 0;
			LoggedRequest tmpLoggedRequestObj = default(LoggedRequest);
			short tmpRefused = 0;

			int	outCall = 0;
			
			// The supply helpers return without assigning, so CheckRights receives 0 for both the
			// function class ID and the right type.
			AddMerchantAttrsToPayMethodSupplyFCID(ref tmpOperationFunctionClassID);
			AddMerchantAttrsToPayMethodSupplyRT(ref tmpOperationRightType);
			_MicroCore.Users.Rights.RightsChecking.CheckRights (tmpOperationFunctionClassID, 0, tmpOperationRightType, inpSessionID,
				ref outRefusalReason, ref tmpRefused);

			//provadi se operace
			if (tmpRefused == 1)
			{
				/* Call a supporting method that does the specific job */
				AddMerchantAttrsToPaymentMethod(inpPaymentMethodID, inpPaymentMethodMerchantAttrs);
			}
			//priprava zaznamu z proceduralniho pozadavku pro logging
			AddMerchantAttrsToPayMethodLogEntry(inpPaymentMethodID, outRefusalReason, ref tmpLoggedRequestObj);
			// outCall is never set, so the request returns 0 whether the attributes were added or
			// refused; outRefusalReason is the only result passed back to the caller.
			return outCall;
		}

		private int AddMerchantAttrsToPayMethodSupplyFCID(ref int outFunctionClassID) {
			int	outCall = 0;

			return outCall;
		}

		private int AddMerchantAttrsToPayMethodSupplyRT(ref short outRightType) {
			int	outCall = 0;

			return outCall;
		}
		

		/// <summary>
		/// Returns 0 without using its inputs.
		/// </summary>
		private int AddMerchantAttrsToPaymentMethod(int inpPaymentMethodID, 
			PaymentMethodMerchantAttrsAttributes inpPaymentMethodMerchantAttrs) {
			int	outCall = 0;

			return outCall;
		}
		
		private int AddMerchantAttrsToPayMethodLogEntry(int inpPaymentMethodID,string inpRefusalReason, 
			ref LoggedRequest outLoggedRequest) {
			int	outCall = 0;

			return outCall;
		}
		
		private int AssignDelivMethodToPaymentMethodReq() {
			int c = 0;

			return c;
		}

		private int AddLangAttrsToPaymentMethodReq() {
			int c = 0;

			return c;
		}
	}
}
