/*
 * Collection of input conditions, created standalone by name, owned by a Profile through the
 * protected constructor, or built from a parent collection passed to BasicCollection.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    public class InputConditionCollection : BasicCollection
    {
        public InputConditionCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { }

        protected InputConditionCollection(BusinessCore inpBussinessCore, string inpName, Profile Owner)
            : base(inpBussinessCore, inpName, Owner) { }

        public InputConditionCollection(BasicCollection ParentCollection) : base(ParentCollection)
        {
        }
    }
}
