using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;



namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Represents a collection of the 'Level To Property' value objects
    /// </summary>
    public class LevelPropertyTextValueRefinementCollection : BasicCollection
    {

    }
}
