/*
 * Holds the forced attribute name/value pairs assigned to one delivery method and resolves its
 * module to the orders DeliveryMethod module. Names are looked up case-insensitively by lowering
 * both sides, so "Weight" and "WEIGHT" find the same entry.
 */
using System;
using Quaretix.InShop.Misc;
using Quaretix.InShop.BusinessLayer;
using Quaretix;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Kolekce prirazenych hodnot pevnych atributu pro zpusob dopravy.
    /// </summary>
    public class DeliveryMethodForcedAttrsCollection : BasicCollection
    {
        public DeliveryMethodForcedAttrsCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        public DeliveryMethodForcedAttrsCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }

        /// <summary>
        /// Returns the Value of the first entry whose name matches, or null when none does. A null
        /// result cannot tell a missing name apart from an entry whose value is null.
        /// </summary>
        public string FindValueByKey(string Key)
        {
            // vyhledani hodnoty podle klice
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Name.ToLower() == Key.ToLower())
                {
                    return this[i].Value;
                }
            }
            return null;
        }

        
        internal override MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Orders.DeliveryMethod;
        }


        public DeliveryMethodForcedAttrs this[int index]
        {
            get
            {
                return (DeliveryMethodForcedAttrs)GetObject(index);
            }
        }

        /// <summary>
        /// Uses the same match as FindValueByKey but returns the whole entry, the first one in
        /// collection order.
        /// </summary>
        public DeliveryMethodForcedAttrs this[string key]
        {
            get
            {
                for (int i = 0; i < Count; i++)
                {
                    if (this[i].Name.ToLower() == key.ToLower())
                        return (DeliveryMethodForcedAttrs)GetObject(i);
                }
                return null;
            }
        }

        /// <summary>
        /// No check is made for an existing entry with the same name, so a duplicate gets added and
        /// name lookups keep returning the first one in collection order.
        /// </summary>
        public DeliveryMethodForcedAttrs AddNewAttr(DeliveryMethod Delivery, string Name, string Value)
        {
            DeliveryMethodForcedAttrs deliveryAttr = new DeliveryMethodForcedAttrs(this.BusinessCore, Delivery);
            deliveryAttr.Name = Name;
            deliveryAttr.Value = Value;
            Add(deliveryAttr);
            return deliveryAttr;
        }
    }
}
