/*
 * Holds a price list and a currency for an import, with an Assigned flag that starts false. The
 * class only stores these values and sets nothing else itself.
 */
using System;

namespace Quaretix.InShop.BusinessLayer
{
    public class SpecialPriceImportCond
    {
        private PriceList _ImportedPriceList;
        public PriceList ImportedPriceList
        {
            get { return _ImportedPriceList; }
            set { _ImportedPriceList = value; }
        }
        private Boolean _Assigned = false;
        public Boolean Assigned
        {
            get { return _Assigned; }
            set { _Assigned = value; }
        }
        private Currency _ImportedCurrency;
        public Currency ImportedCurrency
        {
            get { return _ImportedCurrency; }
            set { _ImportedCurrency = value; }
        }
    }
}
