/*
 * Delivery method request module constructed with the shared MicroCore module. Each of its eight
 * methods returns 0, and AddLangAttrsToDeliveryMethodReq is the only one callable from outside the
 * class.
 */
using System.Data.SqlClient;
using Quaretix.InShop.Misc;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.MicroCore.Users.Rights;
using Quaretix.InShop.MicroCore.Users.Accounts;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.MicroCore.Catalogue.Prices;
using Quaretix.InShop.MicroCore.Catalogue.Products;
using Quaretix.InShop.MicroCore.Orders;

namespace Quaretix.InShop.MicroCore.Orders {
	public class DeliveryMethodRequestsModule : BaseModule {

		// Constructor

		public DeliveryMethodRequestsModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule) {}

		// Private methods

		private int AddPostageIntervalLumpPriceToCountryR() {
			int RetVal = 0;

			return RetVal;
		}

		private int AddPackingIntervalToDeliveryMethodReq() {
			int RetVal = 0;

			return RetVal;
		}

		private int AddWeightIntervalPriceToCountryReq() {
			int RetVal = 0;

			return RetVal;
		}

		private int AddWeightIntervalToPostageIntervalReq() {
			int RetVal = 0;

			return RetVal;
		}

		private int AssignPackingVATRateToDeliMethodReq() {
			int RetVal = 0;

			return RetVal;
		}

		/// <summary>
		/// The result is held in a short and widened to int on return, and the two ref strings come
		/// back unchanged.
		/// </summary>
		private int ForbidDeliveryMethodToCountryReq(int inpCountryID, int inpDeliveryMethodID, int inpSessionID, ref string outAcceptInfo, ref string outRefusalReason) {
			short RetVal = 0;

			LoggedRequest mLoggedRequest;
			int mRequestStatus = 0;
			int mRequestType = 0;

			return RetVal;
		}

		private int AddPostageIntervalToDeliveryMethodReq() {
			int RetVal = 0;

			return RetVal;
		}

		/// <summary>
		/// Public entry point; it takes no arguments and returns 0.
		/// </summary>
		public int AddLangAttrsToDeliveryMethodReq() {
			int RetVal = 0;

			return RetVal;
		}

	}
}
