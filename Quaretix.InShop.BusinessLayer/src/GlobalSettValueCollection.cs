/*
 * Typed, assembly-internal collection of GlobalSettValue items. It can be built free-standing,
 * with any owner, or with an owning section.
 */
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
    public class GlobalSettValueCollection : BasicCollection
    {
        internal GlobalSettValueCollection(BusinessCore inpBussinessCore, string Name) : base(inpBussinessCore, Name) { }
        internal GlobalSettValueCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner)
             : base(inpBussinessCore, Name, Owner) {}
        internal GlobalSettValueCollection(BusinessCore inpBussinessCore, string Name, GlobalSettSection OwnerSection)
            : base(inpBussinessCore, Name, OwnerSection) {
            // Only the section overload adds the configured GlobalSettSection constraint to the
            // filter root. The argument's static type picks the constructor, so it decides whether
            // the values are filtered by section.
            DynamicSql.FilterRoot.AddFilterValue(inpBussinessCore.Config.GetConstraint("GlobalSettSection"));
        }

        new public GlobalSettValue this[int index]
        {
            get { return ((GlobalSettValue)(base.GetObject(index))); }
        }
    }
}
