/*
 * Handles a payment method read request that goes through a rights check first.
 * ReadPaymentMethodRequest looks up the payment method's IS object id and gets the function class
 * id and right type from its supply helpers. It passes these, with the session id, to
 * RightsChecking.CheckRights. The data is read only when the check sets sessionLimited to 1.
 */
namespace Quaretix.InShop.MicroCore.Orders
{
	#region Using directives

	using System;
	using Quaretix.InShop.Misc.Logging;

	using Quaretix.InShop.MicroCore.Catalogue;
	using static Quaretix.InShop.MicroCore.LoggedRequest;
	using Quaretix.InShop.MicroCore.Users.Rights;
	#endregion // Using directives

	
	public class PaymentMethodBasicRequestsModule : Quaretix.InShop.MicroCore.BaseModule
	{
		
		#region Native constructor

		// *--------------------------------------------------------
		// | Method: PaymentMethodBasicRequestsModule()
		// *--------------------------------------------------------
		public PaymentMethodBasicRequestsModule(MicroCoreModule inMicroCoreModule) : base (inMicroCoreModule)
		{

		}
		#endregion // Native constructor

		
		#region Native code - private methods
		// *--------------------------------------------------------
		// | Method: ReadPaymentMethodRequest()
		// *--------------------------------------------------------
		private int ReadPaymentMethodRequest (int inpExternalID, int inpNestID, int inpPaymentMethodID,
			int inpSessionID, ref PaymentMethodData outPaymentMethodData, ref string outRefusalReason)

		{
			// All locals start at 0 through new int() and new Int16(), so sessionLimited is 0
			// unless CheckRights changes it.
			int getFunctionClassID = new int();
			int getISObjectID = new int();
			System.Int16 getRightType = new System.Int16();
			int retVal = new int();
			System.Int16 sessionLimited = new System.Int16();

			// The IS object id must be known before CheckRights, since it is one of the values the
			// check receives.
			_MicroCore.Orders.PaymentMethod.ReadPaymentMethodISObjectID(inpPaymentMethodID, ref getISObjectID);
			// The function class id and right type are passed by ref to their supply helpers, and
			// then passed to CheckRights.
			this.ReadPaymentMethodSupplyFCID(ref getFunctionClassID);
			this.ReadPaymentMethodSupplyRT(ref getRightType);
			// outRefusalReason is passed straight through by ref, so any reason CheckRights writes
			// reaches the caller.
			_MicroCore.Users.Rights.RightsChecking.CheckRights(getFunctionClassID, getISObjectID, getRightType, inpSessionID, ref outRefusalReason, ref sessionLimited);
			// Example: with sessionLimited left at 0, nothing reads into outPaymentMethodData, so
			// it keeps whatever the caller passed in.
			if (sessionLimited == 1) {
				// inpExternalID and inpNestID are used only here, for the data read, and play no
				// part in the rights check.
				_MicroCore.Orders.PaymentMethod.ReadPaymentMethodData(inpExternalID, inpNestID, inpPaymentMethodID, ref outPaymentMethodData);
			}

			return retVal;
		}

		// *--------------------------------------------------------
		// | Method: ReadPaymentMethodSupplyFCID()
		// *--------------------------------------------------------
		private int ReadPaymentMethodSupplyFCID (ref int outFunctionClassID)
		
		{
			int retVal = 0;

			return retVal;
		}

		// *--------------------------------------------------------
		// | Method: ReadPaymentMethodSupplyRT()
		// *--------------------------------------------------------
		private int ReadPaymentMethodSupplyRT (ref System.Int16 outRightType)
		
		{
			int retVal = 0;

			return retVal;
		}

		// *--------------------------------------------------------
		// | Method: UpdatePaymentMethodSupplyFCID()
		// *--------------------------------------------------------
		private int UpdatePaymentMethodSupplyFCID (ref int outFunctionClassID)
		
		{
			int retVal = 0;

			return retVal;
		}

		// *--------------------------------------------------------
		// | Method: UpdatePaymentMethodSupplyRT()
		// *--------------------------------------------------------
		private int UpdatePaymentMethodSupplyRT (ref System.Int16 outRightType)
		
		{
			int retVal = 0;

			return retVal;
		}

		// *--------------------------------------------------------
		// | Method: UpdatePaymentMethodLogEntry()
		// *--------------------------------------------------------
		private int UpdatePaymentMethodLogEntry (string inpAcceptInfo, int inpPaymentMethodID, string inpRefusalReason,
			ref LoggedRequest outLoggedRequest)

		{
			int retVal = 0;

			return retVal;
		}

		// *--------------------------------------------------------
		// | Method: UpdatePaymentMethodSupplyAI()
		// *--------------------------------------------------------
		private int UpdatePaymentMethodSupplyAI (ref string outAcceptInfo)
		
		{
			int retVal = 0;

			return retVal;
		}
		#endregion // Native code - private methods
	}
}
