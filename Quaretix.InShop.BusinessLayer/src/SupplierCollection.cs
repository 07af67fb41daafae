using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Suppliers of the shop.
    /// </summary>
    public class SupplierCollection : BasicCollection
    {
        public SupplierCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        {
        }

        public SupplierCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }

        public Supplier this[int index]
        {
            get { return (Supplier)GetObject(index); }
        }

        /// <summary>
        /// First supplier with the name (case-insensitive); null when there is none.
        /// </summary>
        public Supplier FindSupplier(string Name)
        {
            for (int i = 0; i < Count; i++)
                if (string.Compare(this[i].Name, Name, true) == 0)
                    return this[i];
            return null;
        }
    }
}
