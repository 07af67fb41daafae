/*
 * Like OrderPaymentMethodCollection, it serves the Orders.PaymentMethod module through a casting
 * indexer, but its constructor takes only the core and a name, with no owning business object.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    public class OrderPaymentMethodCollectionForExchange: BasicCollection
    {
        public OrderPaymentMethodCollectionForExchange(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName) { }
        public OrderPaymentMethodCollectionForExchange(BasicCollection inParentCollection) : base(inParentCollection) { }

        internal override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Orders.PaymentMethod;
        }

        /// <summary>
        /// GetObject's result is cast directly, so an item of another type throws
        /// InvalidCastException.
        /// </summary>
        public OrderPaymentMethod this[int index]
        {
            get
            {
                return (OrderPaymentMethod)this.GetObject(index);
            }
        }
    }
}
