/*
 * Typed collection of OrderDeliveryMethod objects backed by the MicroCore Orders.DeliveryMethod
 * module. It is built either from a name and owning business object or from a parent collection.
 * The indexer casts the base item to OrderDeliveryMethod.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    public class OrderDeliveryMethodCollection : BasicCollection
    {
        public OrderDeliveryMethodCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }
        public OrderDeliveryMethodCollection(BasicCollection inParentCollection)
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
        /// Hides the base indexer; an item of another type fails the cast with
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
