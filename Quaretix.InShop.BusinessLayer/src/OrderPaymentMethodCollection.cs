/*
 * Typed collection of order payment methods. It binds to the Orders.PaymentMethod module of
 * MicroCore, and its indexer casts each item that GetObject returns to OrderPaymentMethod.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.BusinessLayer
{
    public class OrderPaymentMethodCollection : BasicCollection
    {
        public OrderPaymentMethodCollection(BusinessCore inpBussinessCore, string inpName,BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner) { }
        public OrderPaymentMethodCollection(BasicCollection inParentCollection) : base(inParentCollection) { }

        internal override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Orders.PaymentMethod;
        }

        /// <summary>
        /// If GetObject returns an object of another type, the cast throws InvalidCastException. A
        /// null result passes through as null.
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
