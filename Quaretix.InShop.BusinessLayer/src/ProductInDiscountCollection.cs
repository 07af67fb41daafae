/*
 * Holds ProductInDiscount entries on top of BasicCollection and finds them by the type of their
 * linked Discount, or by comparing against a given Discount. Every lookup scans from index 0
 * upward through the typed indexer and returns the first match, so when several entries share a
 * type the earliest one wins. A miss gives null for object results and -1 for index results.
 * Get_Module ties the collection to the discount module under the catalogue prices.
 */
namespace Quaretix.InShop.BusinessLayer
{
    using System.Runtime.CompilerServices;
    using Quaretix.InShop.MicroCore;

    public class ProductInDiscountCollection : BasicCollection
    {
        public ProductInDiscountCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName)
        {
        }

        public ProductInDiscountCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner)
        {
        }

        public ProductInDiscountCollection(BasicCollection inParentCollection) : base(inParentCollection)
        {
        }

        public ProductInDiscountCollection(BusinessCore inpBussinessCore, ObjectAttributesList objAttrsList, BaseBusinessObject Owner) : base(inpBussinessCore, objAttrsList, Owner)
        {
        }

        /// <summary>
        /// Returns the first ACTION discount that also passes IsForCustomerRole; an ACTION discount
        /// that fails that check is skipped and the scan goes on.
        /// </summary>
        public Discount FindActionDiscount()
        {
            for (int c = 0; c < this.Count; c++)
            {
                if ((this[c].Discount.DiscountType == (int)EnumDiscountType.ACTION) && this[c].Discount.IsForCustomerRole())
                {
                    return this[c].Discount;
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike FindActionDiscount, this does not check IsForCustomerRole, so it can return an
        /// entry that FindActionDiscount would skip.
        /// </summary>
        public ProductInDiscount FindActionProductDiscount()
        {
            for (int c = 0; c < this.Count; c++)
            {
                if (this[c].Discount.DiscountType == (int)EnumDiscountType.ACTION)
                {
                    return this[c];
                }
            }
            return null;
        }

        public Discount FindDiscount(Quaretix.InShop.BusinessLayer.EnumDiscountType discounttype)
        {
            for (int c = 0; c < this.Count; c++)
            {
                if (this[c].Discount.DiscountType == ((short) discounttype))
                {
                    return this[c].Discount;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same match as FindProductDiscount but returns the position, so a match at the
        /// third entry gives 2.
        /// </summary>
        public int FindProductDiscountIndex(Quaretix.InShop.BusinessLayer.EnumDiscountType discounttype)
        {
            for (int c = 0; c < this.Count; c++)
            {
                if (this[c].Discount.DiscountType == ((short) discounttype))
                {
                    return c;
                }
            }
            return -1;
        }

        /// <summary>
        /// Matching uses Discount.Compare on each stored discount rather than reference equality.
        /// </summary>
        public int FindDiscount(Discount discount)
        {
            for (int c = 0; c < this.Count; c++)
            {
                if (this[c].Discount.Compare(discount))
                {
                    return c;
                }
            }
            return -1;
        }

        public ProductInDiscount FindProductDiscount(Quaretix.InShop.BusinessLayer.EnumDiscountType discounttype)
        {
            for (int c = 0; c < this.Count; c++)
            {
                if (this[c].Discount.DiscountType == ((short) discounttype))
                {
                    return this[c];
                }
            }
            return null;
        }

        /// <summary>
        /// Overrides the base member to point this collection at the discount module reached
        /// through the business core's MicroCore.
        /// </summary>
        internal override BaseModule Get_Module()
        {
            return this._BusinessCore.MicroCore.Catalogue.Prices.Discount;
        }

        public ProductInDiscount this[int index]
        {
            get
            {
                // GetObject's result is cast, so an element of any other type would throw
                // InvalidCastException here.
                return (ProductInDiscount) this.GetObject(index);
            }
        }
    }
}
