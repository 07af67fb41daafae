/*
 * Lists VAT rates and opens VATRatesCodebookEdit for one of them. PrepareData wraps BusinessCore's
 * VAT rates in a SortedCollection, and HeaderTextID supplies the header's text ID.
 */
using System;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Sazby DPH a jejich vyse v jednotlivych zemich.
    /// </summary>
    public class VATRatesCodebook : SettingsCodebook
    {
        protected override Type EditControlType
        {
            get { return typeof(VATRatesCodebookEdit); }
        }

        protected override int HeaderTextID
        {
            get { return 5633; }
        }

        public override void PrepareData()
        {
            DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetVatRates());
        }
    }
}
