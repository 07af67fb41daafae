/*
 * A CalcPrice that also keeps the Discount it came from; CalcPrice.ApplyDiscount creates it and
 * fills in its negative amounts.
 */
namespace Quaretix.InShop.Modules.PriceModule
{
    public class CalcDiscount : CalcPrice
    {
        private BusinessLayer.Discount _Discount;

        public BusinessLayer.Discount Discount
        {
            get { return _Discount; }
        }

        public CalcDiscount(BusinessLayer.BusinessCore inBusinessCore, BusinessLayer.Currency inCurrency, BusinessLayer.CountryVATRate inCountryVatRate, BusinessLayer.Discount inDiscount)
            : base(inBusinessCore, inCurrency, inCountryVatRate)
        {
            _Discount = inDiscount;
        }
    }
}
