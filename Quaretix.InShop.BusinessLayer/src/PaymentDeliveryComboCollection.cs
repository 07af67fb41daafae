/*
 * Typed collection of PaymentDeliveryCombo items on BasicCollection. Only the protected
 * constructor takes an owner object, so collections bound to an owner are created through the two
 * subclasses. Those subclasses add no members, and their type alone tells whether the owner is a
 * payment or a delivery method.
 */
using System;
using System.Data.Common;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Kolekce platebních metod
    /// </summary>
    public class PaymentDeliveryComboCollection : BasicCollection
    {
        internal PaymentDeliveryComboCollection(BusinessCore inpBussinessCore, String Name)
            : base(inpBussinessCore, Name)
        {
        }

        protected PaymentDeliveryComboCollection(BusinessCore inpBussinessCore, String Name, BaseBusinessObject Owner)
            : base(inpBussinessCore, Name, Owner)
        {
        }

        internal PaymentDeliveryComboCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }

        internal override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Orders.PaymentMethod;
        }
        /// <summary>
        /// Hides the base indexer with new and casts GetObject's result to PaymentDeliveryCombo, so
        /// an element of another type throws InvalidCastException.
        /// </summary>
        public new PaymentDeliveryCombo this[int index]
        {
            get
            {
                return (PaymentDeliveryCombo)GetObject(index);
            }
        }
    }

    /// <summary>
    /// Reuses the protected owner constructor, making the owner-bound form available internally
    /// under a payment-specific type.
    /// </summary>
    public class PaymentDeliveryComboCollectionForPayment : PaymentDeliveryComboCollection
    {
        internal PaymentDeliveryComboCollectionForPayment(BusinessCore inpBussinessCore, String Name, BaseBusinessObject Owner)
            : base(inpBussinessCore, Name, Owner)
        {
        }

        internal PaymentDeliveryComboCollectionForPayment(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }
    }

    /// <summary>
    /// Same as the payment variant, but marks the collection as belonging to a delivery owner.
    /// </summary>
    public class PaymentDeliveryComboCollectionForDelivery : PaymentDeliveryComboCollection
    {
        internal PaymentDeliveryComboCollectionForDelivery(BusinessCore inpBussinessCore, String Name, BaseBusinessObject Owner)
            : base(inpBussinessCore, Name, Owner)
        {
        }

        internal PaymentDeliveryComboCollectionForDelivery(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }
    }
}
