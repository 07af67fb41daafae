/*
 * Prices one component of an assembly by specialising PricesForProductPart. The inherited _Product
 * holds the component, and Component casts it back to ICompItemForPriceCalc. Discounts come from
 * the component's own ComponentDiscounts, and basic prices come from a
 * ComponentPriceBasicCollection built for the component's product. When the ComponentOfProduct
 * link has UseGivenPrice set, the starting price is the link's fixed price instead of the base
 * calculation.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.Modules.PriceModule;

namespace Quaretix.InShop.Modules.PriceModule
{
    public class PricesForComponent : PricesForProductPart
    {
        #region Privates
        /// <summary>
        /// Re-casts on every access. The constructor stores the component in _Product, so the cast
        /// holds unless a subclass replaces it.
        /// </summary>
        protected ICompItemForPriceCalc Component
        {
            get
            {
                return ((ICompItemForPriceCalc)_Product);
            }
        }

        protected IItemForPriceCalc _Assembly = null;
        public IItemForPriceCalc Assembly
        {
            get
            {
                return _Assembly;
            }
        }
        #endregion


        protected override PriceBasicCollection GetPrices()
        {
            PriceBasicCollection ret;
            ret = base.GetPrices();

            return ret;
        }

        protected override PriceBasicCollection GetPriceCollection()
        {
            // Builds a new collection on each call, named "BasicPrices" and owned by the
            // component's Product cast to BaseBusinessObject.
            return (new ComponentPriceBasicCollection(_BusinessCore, "BasicPrices", (BaseBusinessObject)_Product.Product));
        }

        /// <summary>
        /// Read product discounts.
        /// </summary>
        public override void ReadDiscounts()
        {
            _ProductDiscounts = Component.ComponentDiscounts;
        }

        public override void CalcPrice(Currency inSelectedCurrency, Country inCountry, double Amount, ref PriceCalculator priceCalculator)
        {
            base.CalcPrice(inSelectedCurrency, inCountry, Amount, ref priceCalculator);
        }


        public PricesForComponent(BusinessCore inBusinessCore, ICompItemForPriceCalc inComponent)
            : base(inBusinessCore, inComponent)
        {
            _Product = inComponent;
            // Assembly is taken from the component's SelectedProduct once, when the object is
            // constructed.
            _Assembly = inComponent.SelectedProduct;
        }

        /// <summary>
        /// With UseGivenPrice set, builds a CalcPrice from the link's Price and PriceWithVAT,
        /// recomputes it for _CountryVatRate and converts it to _SelectedCurrency. It then copies
        /// the result into CatPrice, so the catalogue price equals the given one, and records
        /// COMPONENTOFPRICE. Amount is used only in the base branch.
        /// </summary>
        protected override CalcPrice GetInitCalcPrice(Currency defCurrency, CountryVATRate defCountryVatRate, double Amount)
        {
            CalcPrice ret;

            //Nemá se kalkulovat podle slevy ale bere se cena, která je u komponenty zadaná.
            if (Component.ComponentOfProduct.UseGivenPrice)
            {
                ret = new CalcPrice(_BusinessCore, defCurrency, defCountryVatRate);
                ret.Value = Component.ComponentOfProduct.Price;
                ret.ValueWithVat = Component.ComponentOfProduct.PriceWithVAT;
                ret.CalculatePricesForVat(_CountryVatRate);
                ret.ExchangeCurrency(_SelectedCurrency);

                CatPrice = ret.Copy();
                _PriceType = EnumBasicPriceType.COMPONENTOFPRICE;
            }
            else
            {
                ret = base.GetInitCalcPrice(defCurrency, defCountryVatRate, Amount);

            }
            return ret;
        }

    }
}
