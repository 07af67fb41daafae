/*
 * Collection of filters built on BasicCollection, created standalone by name or, through the
 * protected constructor, owned by a FilterGroup.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    public  class FilterCollection : BasicCollection
    {
        public FilterCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { }

        protected FilterCollection(BusinessCore inpBussinessCore, string inpName, FilterGroup Owner)
            : base(inpBussinessCore, inpName, Owner) { }
    }
}
