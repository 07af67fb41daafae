/*
 * Declares a BasicCollection subclass whose only member is an empty parameterless constructor, so
 * all its behaviour comes from the base class.
 */
using Quaretix.InShop.BusinessLayer.DynSql;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Modules.PriceModule;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Collection of LevelPropertyRefinement objects
    /// </summary>
    public class LevelPropertyRefinementCollection : BasicCollection
    {
		/// <summary>
		/// Unlike the other collections' constructors, this one passes no business core, name or
		/// owner to the base class.
		/// </summary>
		public LevelPropertyRefinementCollection()
		{ }
    }
}
