/*
 * Wraps a BasicCollection of DeliveryMethodMerchantAttrs items with typed access by position and a
 * case-insensitive lookup by Name. It ties the collection to the delivery-method module of the
 * micro core.
 */
using System;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
    public class DeliveryMethodMerchantAttrsCollection : BasicCollection
    {
        /// <summary>
        /// Constructs a default instance of the <see cref="DeliveryMethodMerchantAttrsCollection"/> class.
        /// </summary>
        public DeliveryMethodMerchantAttrsCollection(BusinessCore inpBussinessCore, String inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner) { }

        /// <summary>
        /// Builds the collection from an existing parent collection. The base constructor decides
        /// what is taken over from that parent.
        /// </summary>
        public DeliveryMethodMerchantAttrsCollection(BasicCollection inParentCollection): base(inParentCollection) {
        }

        internal override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Orders.DeliveryMethod ;
        }

        new public DeliveryMethodMerchantAttrs this[int index]
        {
            get { return ((DeliveryMethodMerchantAttrs)(base.GetObject(index))); }
        }

        new public DeliveryMethodMerchantAttrs this[String key]
        {
            get {
                for (int i = 0; i < base.Count; i++)
                {
                    // Both sides are lower-cased, so a key of "Post" matches a Name of "post". A
                    // null key or a null item Name throws NullReferenceException, and the first
                    // match in index order wins.
                    if (this[i].Name.ToLower() == key.ToLower())
                        return ((DeliveryMethodMerchantAttrs)(base.GetObject(i)));
                }
                return null;
            }
        }
    }
}
