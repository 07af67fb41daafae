/*
 * Typed collection class that adds no behaviour of its own; each of its three constructors passes
 * its arguments unchanged to the matching BasicCollection constructor.
 */
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Aukro
{
    public class AuctionProviderCollection : BasicCollection
    {
        public AuctionProviderCollection(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }
        public AuctionProviderCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        {
        }
        public AuctionProviderCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {

        }
    }
}
