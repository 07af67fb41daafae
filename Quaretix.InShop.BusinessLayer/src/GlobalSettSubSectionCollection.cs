/*
 * Typed collection of GlobalSettSubSection items that can only be built inside this assembly, with
 * or without an owning business object. The indexer casts the base GetObject result, so an item of
 * another type throws InvalidCastException.
 */
namespace Quaretix.InShop.BusinessLayer
{
    public class GlobalSettSubSectionCollection : BasicCollection
    {
        internal GlobalSettSubSectionCollection(BusinessCore inpBussinessCore, string Name)
            : base(inpBussinessCore, Name) { }
        internal GlobalSettSubSectionCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner)
            : base(inpBussinessCore, Name, Owner) { }
        new public GlobalSettSubSection this[int index]
        {
            get { return ((GlobalSettSubSection)(base.GetObject(index))); }
        }
    }
}
