/*
 * Typed collection of a product's quantity price tiers; each item is taken from the base
 * collection through GetObject and cast to ProductAmountPriceList.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Quantity price tiers of a product.
    /// </summary>
    public class ProductAmountPriceListCollection : BasicCollection
    {
        public ProductAmountPriceListCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        public ProductAmountPriceListCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }

        public ProductAmountPriceList this[int index]
        {
            // A non-null item of another type makes this cast throw InvalidCastException.
            get { return (ProductAmountPriceList)GetObject(index); }
        }
    }
}
