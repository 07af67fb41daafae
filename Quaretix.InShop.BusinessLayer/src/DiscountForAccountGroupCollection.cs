using Quaretix.InShop.BusinessLayer.DynSql;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
    /// Collection of Sales objects between catalog objects (products and categories) and account groups.
	/// </summary>
	public class DiscountForAccountGroupCollection : BasicCollection
	{
		/// <summary>
		/// Has no members of its own and relies on the base collection's parameterless constructor.
		/// </summary>
		public DiscountForAccountGroupCollection()
		{ }
	}
}
