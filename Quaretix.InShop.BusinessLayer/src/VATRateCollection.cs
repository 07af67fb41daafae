/*
 * Typed view over the base collection that casts each item to VATRate when it is read by index.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// VAT rates of the shop.
    /// </summary>
    public class VATRateCollection : BasicCollection
    {
        /// <summary>
        /// This constructor takes only a name and no owner object.
        /// </summary>
        public VATRateCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        {
        }

        public VATRateCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }

        public VATRate this[int index]
        {
            get { return (VATRate)GetObject(index); }
        }
    }
}
