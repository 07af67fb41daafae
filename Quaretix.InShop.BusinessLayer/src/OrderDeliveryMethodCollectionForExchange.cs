/*
 * Collection of OrderDeliveryMethod objects on the same Orders.DeliveryMethod module as
 * OrderDeliveryMethodCollection, but its named constructor takes no owner. It is built either from
 * a name or from a parent collection, and the indexer casts each item.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    public class OrderDeliveryMethodCollectionForExchange : BasicCollection
    {
        public OrderDeliveryMethodCollectionForExchange(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        {
        }
        public OrderDeliveryMethodCollectionForExchange(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }
        #region Function
        internal override MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Orders.DeliveryMethod;
        }
        #endregion

        #region Item property
        /// <summary>
        /// Hides the base indexer; an item that is not an OrderDeliveryMethod fails the cast with
        /// InvalidCastException.
        /// </summary>
        public new OrderDeliveryMethod this[int index]
        {
            get
            {
                return (OrderDeliveryMethod)GetObject(index);
            }
        }
        #endregion


    }
}
