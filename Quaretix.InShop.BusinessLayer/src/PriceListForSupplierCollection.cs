/*
 * Price list collection that keeps all of PriceListCollection's behaviour and can only be created
 * with an owning business object.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.Prices;

namespace Quaretix.InShop.BusinessLayer
{
    public class PriceListForSupplierCollection : PriceListCollection
    {

        public PriceListForSupplierCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        { }

    }
}
