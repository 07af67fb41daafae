using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Products ordered in an order, or the order lines of one product.
    /// </summary>
    public class OrderedProductCollection : BasicCollection
    {
        public OrderedProductCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        public OrderedProductCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }

        public OrderedProduct this[int index]
        {
            get { return (OrderedProduct)GetObject(index); }
        }
    }

    /// <summary>
    /// Base rows of ordered products (products and components), e.g. those issued from one
    /// storeroom.
    /// </summary>
    public class OrderedProductBaseCollection : BasicCollection
    {
        public OrderedProductBaseCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        public OrderedProductBaseCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }

        public OrderedProductBase this[int index]
        {
            get { return (OrderedProductBase)GetObject(index); }
        }
    }
}
