using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc;
using System.Transactions;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.MicroCore.Catalogue.Levels;
using Quaretix.InShop.MicroCore.Catalogue.Properties;


namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Collection of the RightsHolder objects
    /// </summary>
    public class RightsHolderCollection : BasicCollection
    {
    }
}
