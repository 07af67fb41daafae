/*
 * Typed collection of PriceList objects backed by the MicroCore Catalogue.Prices.PriceList module.
 * It is built from a name, with or without an owning business object, and its indexer casts each
 * base item to PriceList.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.Prices;

namespace Quaretix.InShop.BusinessLayer
{
    public class PriceListCollection : BasicCollection
    {

        public PriceListCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { }

        public PriceListCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner) { }

        #region Function
        internal override MicroCore.BaseModule Get_Module() {
            return _BusinessCore.MicroCore.Catalogue.Prices.PriceList;
        }
        #endregion

        #region Item property
        /// <summary>
        /// Hides the base indexer; an item of another type fails the cast with
        /// InvalidCastException.
        /// </summary>
        public new PriceList this[int index] {
            get {
                return (PriceList)GetObject(index);
            }
        }
        #endregion
    }
}
