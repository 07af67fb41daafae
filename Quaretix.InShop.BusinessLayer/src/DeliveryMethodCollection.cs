/*
 * Typed collection of DeliveryMethod items built on BasicCollection. The three constructors pass
 * through to the base. The first takes a core and a name, the second adds an owner object, and the
 * third derives from a parent collection.
 */
using System;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Kolekce dopravních metod
    /// </summary>
    public class DeliveryMethodCollection: BasicCollection
    {
        public DeliveryMethodCollection(
          BusinessCore inpBussinessCore, String inpName)
          : base(inpBussinessCore, inpName)
        {
        }

        public DeliveryMethodCollection(
          BusinessCore inpBussinessCore,
          String inpName, BaseBusinessObject Owner)
          : base(inpBussinessCore, inpName, Owner)
        {
        }

        public DeliveryMethodCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }

        internal override  Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Orders.PaymentMethod;
        }

        /// <summary>
        /// Hides the base indexer with new and casts GetObject's result to DeliveryMethod, so an
        /// element of another type throws InvalidCastException.
        /// </summary>
        public new DeliveryMethod this[int index]
        {
            get
            {
                return (DeliveryMethod)GetObject(index);
            }
        }
    }
}
