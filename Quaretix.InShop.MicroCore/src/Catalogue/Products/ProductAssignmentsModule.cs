/*
 * Holds product assignment requests on top of the shared MicroCore module given to the
 * constructor; none of them takes an argument, touches the database or changes shared state.
 */
using System.Data.SqlClient;
using Quaretix.InShop.Misc;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.MicroCore.Catalogue.Prices;
using Quaretix.InShop.MicroCore.Catalogue.Products;

namespace Quaretix.InShop.MicroCore.Catalogue.Products {
	/// <summary>
	/// Product assignment requests for VAT rate, alternate and coupled products, price lists and
	/// default currency. Each currently returns 0.
	/// </summary>
	public class ProductAssignmentsModule : BaseModule {

		// Constructor

		public ProductAssignmentsModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule) {}

		/// <summary>
		/// No argument names the product or the VAT rate, and the 0 returned is not one of the 4 or
		/// 1 status codes used by the database-backed modules.
		/// </summary>
		public int AssignVATRateToProductRequest() {
			int RetVal = 0;

			return RetVal;
		}

		public int AssignAlternateProductToProductReq() {
			int RetVal = 0;

			return RetVal;
		}

		public int AssignAmountPriceListToProductReq() {
			int RetVal = 0;

			return RetVal;
		}
		public int AssignBuyingPriceListToProductReq() {
			int RetVal = 0;

			return RetVal;
		}

		public int AssignCoupledProductToProductReq() {
			int RetVal = 0;

			return RetVal;
		}

		public int AssignDefaultCurrencyToProductReq() {
			int RetVal = 0;

			return RetVal;
		}

	}
}
