/*
 * Collection of filters owned by a FilterGroup; its only constructor requires that owner.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    public class FilterInGroupCollection : BasicCollection
    {
        public FilterInGroupCollection(BusinessCore inpBussinessCore, string inpName, FilterGroup Owner)
            : base(inpBussinessCore, inpName, Owner) { }
    }
}
