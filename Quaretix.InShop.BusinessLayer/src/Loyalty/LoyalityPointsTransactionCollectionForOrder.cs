/*
 * Holds the loyalty-point transactions of one order, passing the order to the status-filtered base
 * collection as its owner.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.Loyalty
{
    /// <summary>
    /// Loyalty-point transactions belonging to one order.
    /// </summary>
    public class LoyalityPointsTransactionCollectionForOrder : LoyalityPointsTransactionCollection
    {

        /// <summary>
        /// The base constructor runs updateStateFilters, so each new instance starts with all four
        /// status flags enabled in its OR group.
        /// </summary>
        public LoyalityPointsTransactionCollectionForOrder(BusinessCore inpBussinessCore, string inpName, Order Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }
    }
}
