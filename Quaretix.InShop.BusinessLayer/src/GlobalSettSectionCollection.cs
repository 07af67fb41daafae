/*
 * Typed collection of GlobalSettSection items. The indexer casts whatever
 * BasicCollection.GetObject returns, and the owner-taking constructor is internal, so only this
 * assembly can create an owned collection.
 */
namespace Quaretix.InShop.BusinessLayer
{
    public class GlobalSettSectionCollection : BasicCollection
    {
        public GlobalSettSectionCollection(BusinessCore inpBussinessCore, string Name) : base(inpBussinessCore, Name) { }
        internal GlobalSettSectionCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner)
            : base(inpBussinessCore, Name, Owner) { }
        new public GlobalSettSection this[int index]
        {
            get { return ((GlobalSettSection)(base.GetObject(index))); }
        }
    }
}
