using Quaretix.InShop.Misc;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.MicroCore.Users;


namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Stores the relation between the DiscountForAccount records and the DiscountForAccountGroup records
    /// </summary>
    public class DiscountForAccountCollection : BasicCollection
    {

    }
}
