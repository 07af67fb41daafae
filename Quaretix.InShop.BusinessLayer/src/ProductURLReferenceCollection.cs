/*
 * Product-specific URL reference collection that adds no behaviour: each of its three constructors
 * passes its arguments unchanged to the URLReferenceCollection base.
 */
using System.Diagnostics.CodeAnalysis;

namespace Quaretix.InShop.BusinessLayer
{
    public class ProductURLReferenceCollection : URLReferenceCollection
    {
        public ProductURLReferenceCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName) { }

        public ProductURLReferenceCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner) { }

        public ProductURLReferenceCollection(BasicCollection ParentCollection)
            : base(ParentCollection) { }
    }   
}
