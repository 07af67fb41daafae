using Quaretix.InShop.Modules.PriceModule;

namespace Quaretix.InShop.BusinessLayer
{
	public partial class ProductPropertyTextValueRefinement
	{
		/// <summary>
		/// Extra charge of this value worked out as a price; dropped by Refresh of an unsaved
		/// refinement together with the cached parents.
		/// </summary>
		private CalcPrice _AdditionalPayment = null;
	}
}
