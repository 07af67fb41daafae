using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Defines a collection with Soldwith2Products
    /// </summary>
    public class SoldwithProductCollection : BasicCollection
    {
    }
}
