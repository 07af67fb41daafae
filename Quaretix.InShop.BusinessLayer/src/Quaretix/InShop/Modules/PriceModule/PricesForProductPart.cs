/*
 * Computes the price of one product part for a given currency, country and amount. The public
 * CalcPrice(currency, country, amount, ref calculator) drives the whole process. It reads the
 * product's discounts and picks the active and catalogue prices from the product's price list,
 * using amount tiers, through GetInitCalcPrice, GetInitPrice, SelectPricesByAmount and
 * GetCataloguePrice. It turns them into CalcPrice values with VAT, margins, extra pays, unit
 * division and currency exchange, then hands a trimmed discount set to a PriceCalculator for the
 * unit and amount prices. The steps pass their results through instance fields, so they must run
 * in this order. GetValue separately reads nested public properties by a dotted path.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using System.Reflection;

namespace Quaretix.InShop.Modules.PriceModule
{
    public class PricesForProductPart : IInShopItem
    {
        /// <summary>
        /// Supplies the price module settings, configuration constraints and currencies used by
        /// every step. It is set only by the public constructor.
        /// </summary>
        protected BusinessCore _BusinessCore;

        /// <summary>
        /// Amount from the latest CalcPrice call. CheckExtraPay copies it into each extra pay.
        /// </summary>
        private double _Amount;
        /// <summary>
        /// Raw price row chosen by GetInitPrice. It is null when no row matched, and then
        /// GetInitCalcPrice returns a zero price.
        /// </summary>
        private Price _InitPrice;
        /// <summary>
        /// Unconverted starting price from GetInitCalcPrice. The calculator gets it both as the
        /// base price (as a copy) and as the input for the unit price.
        /// </summary>
        protected CalcPrice _PartBasePrice;
        protected CalcPrice _AmountPartBasePrice;
        private Price _BuyingPrice;
        private CalcPrice _UnitPrice;
        private CalcPrice _UnitPartBasePrice;

        /// <summary>
        /// Type of the active price, set by GetInitPrice. It decides which margin discount
        /// CreateInitCalcPrice applies and whether discounts are kept in CalcPrice.
        /// </summary>
        protected EnumBasicPriceType _PriceType;
        /// <summary>
        /// Type of the price used as the catalogue price. When it equals _PriceType,
        /// CreateCataloguePrice just copies the active price.
        /// </summary>
        protected EnumBasicPriceType _CataloguePriceType;
        /// <summary>
        /// Catalogue price from the latest calculation, divided by the amount unit and exchanged to
        /// the selected currency. It is zero when no price row was found.
        /// </summary>
        public CalcPrice CatPrice;

        protected Price _CataloguePrice;
        protected Price _CatalogueBuyingPrice;

        protected Currency _SelectedCurrency;
        /// <summary>
        /// Source of the product data: the VAT rate id, amount unit, currency, catalogue number and
        /// discounts.
        /// </summary>
        protected ISubItemForPriceCalc _Product;
        /// <summary>
        /// VAT rate of the target country that matches the product's VAT rate id, set at the start
        /// of CalcPrice.
        /// </summary>
        protected CountryVATRate _CountryVatRate;

        #region GetValue

        /// <summary>
        /// Resolves a dotted path such as "Product.Product.CatalogueNumber" one public instance
        /// property at a time, starting from this object and ignoring case. Empty segments are
        /// dropped and each segment is trimmed. The walk stops at the first missing, unreadable or
        /// null property and returns null. An empty path yields no segments and also returns null.
        /// </summary>
        public object GetValue(string Name)
        {
            char[] Delim = { '.' };
            string[] parts = Name.Split(Delim,
                StringSplitOptions.RemoveEmptyEntries);

            string name = string.Empty;
            object parentObject = this;
            object retObject = null;

            for (int i = 0; i < parts.Length; i++)
            {
                name = parts[i].Trim();
                // Each step looks up the property on the runtime type of the previous result, so a
                // property found on a derived type can be followed.
                retObject = GetObject(parentObject, name);
                if (retObject == null)
                    break;
                parentObject = retObject;
            }

            return retObject;
        }

        /// <summary>
        /// Returns null when the property doesn't exist, can't be read, or throws. The catch
        /// swallows every exception, so one failing getter ends the path lookup quietly instead of
        /// reaching the caller.
        /// </summary>
        private object GetObject(Object parentObject, String name)
        {
            object retObject = null;
            try
            {
                Type parType = parentObject.GetType();
                PropertyInfo info = parType.GetProperty(name,
                    BindingFlags.IgnoreCase | BindingFlags.Instance |
                    BindingFlags.Public);

                if (info != null && info.CanRead)
                    retObject = info.GetValue(parentObject, null);
            }
            catch (Exception) { }

            return retObject;
        }

        #endregion /GetValue


        /// <summary>
        /// Lets a subscriber supply its own price collection through the ref parameter. GetPrices
        /// falls back to the product's stored prices only if the collection is still null after the
        /// handlers run.
        /// </summary>
        public delegate void GetPriceCollectionEvent(
            ref PriceBasicCollection priceCollection, Currency inCurrency);

        public event GetPriceCollectionEvent OnGetPriceCollection;

        /// <summary>
        /// Buying price converted to the country VAT rate and the selected currency, minus any
        /// minimal-margin discount. It is null when the product has no buying price.
        /// </summary>
        internal CalcPrice BuyingPriceWithMin { get { return _BuyingPriceWithMin; } }

        /// <summary>
        /// Buying price in the default country's VAT rate. CalcPrice multiplies it in place by the
        /// amount.
        /// </summary>
        public CalcPrice BuyingCalcPrice { get { return _BuyingCalcPrice; } }

        public Price InitPrice { get { return _InitPrice; } }
        public CalcPrice UnitPartBasePrice { get { return _UnitPartBasePrice; } }
        public CalcPrice AmountPartBasePrice { get { return _AmountPartBasePrice; } }
        public CalcPrice PartBasePrice { get { return _PartBasePrice; } }
        public Price BuyingPrice { get { return _BuyingPrice; } }
        public double Amount { get { return _Amount; } }
        public EnumBasicPriceType PriceType { get { return _PriceType; } }
        public Currency SelectedCurrency { get { return _SelectedCurrency; } }
        public ISubItemForPriceCalc Product { get { return _Product; } }
        public CountryVATRate CountryVATRate { get { return _CountryVatRate; } }

        /// <summary>
        /// Filled by GetBuyingPriceWithMinimalDiscount, which resets it to null at the start of
        /// each call.
        /// </summary>
        protected CalcPrice _BuyingPriceWithMin = null;
        private CalcPrice _PriceForDiscountApply = null;
        protected CalcPrice _BuyingCalcPrice = null;


        /// <summary>
        /// Working discount set. ReadDiscounts loads it, and CalcPrice may replace it with a
        /// filtered subset before it reaches the calculator.
        /// </summary>
        protected DiscountCollection _ProductDiscounts = null;

        /// <summary>
        /// True when the chosen price row has MinAmount &gt; 0, meaning it is a quantity tier
        /// price. CalcPrice uses it to decide which discounts survive.
        /// </summary>
        protected bool _IsAmountPrice = false;
        /// <summary>
        /// The same list instance is handed to the PriceCalculator on every call and cleared at the
        /// start of CalcPrice, so it only holds the latest calculation's discounts.
        /// </summary>
        private List<CalcDiscount> _CalcDiscounts = new List<CalcDiscount>();
        /// <summary>
        /// Built once per instance by CheckExtraPay from the discounts whose type is above 100.
        /// Later calls reuse it and only refresh its settings and prices.
        /// </summary>
        private List<ExtraPay> _ExtraPays = null;
        
        

        public PricesForProductPart(BusinessCore inBusinessCore,
            ISubItemForPriceCalc inProduct)
        {
            _Product = inProduct;
            _BusinessCore = inBusinessCore;
        }

        protected PricesForProductPart(BusinessCore inBusinessCore)
        { }

        public List<CalcDiscount> CalcDiscounts { get { return this._CalcDiscounts; } }

        /// <summary>
        /// Loads the product's discounts. When the product has discounts disabled, it keeps only
        /// delivery, voucher, coupon and coupon-for-use-offer discounts, plus any type above 99
        /// (the extra-pay types). It builds a new collection instead of removing items, so the
        /// product's own collection is left unchanged. It must run before CreateInitCalcPrice,
        /// which reads _ProductDiscounts.
        /// </summary>
        public virtual void ReadDiscounts()
        {
            _ProductDiscounts = _Product.ProductDiscounts;
            if (_Product.Product.DiscountsDisabled) 
            {
                ProductDiscountCollection coll = new ProductDiscountCollection(_BusinessCore,
                   "discounts", _Product as BaseBusinessObject);
                coll.ManuallyFilled = true;
                for (int i = 0; i < _ProductDiscounts.Count; i++)
                {
                    if ((_ProductDiscounts[i].DiscountType == (short)EnumDiscountType.DELIVERY) ||
                        ((int)_ProductDiscounts[i].DiscountType > 99) ||
                        (_ProductDiscounts[i].DiscountType == (short)EnumDiscountType.VOUCHER) ||
                        (_ProductDiscounts[i].DiscountType == (short)EnumDiscountType.COUPONFORUSEOFFER)||
                        (_ProductDiscounts[i].DiscountType == (short)EnumDiscountType.COUPON))
                        coll.Add(_ProductDiscounts[i]);
                }
                _ProductDiscounts = coll;
            }
        }

        /// <summary>
        /// The copy is also kept in _PriceForDiscountApply, and CalcPrice passes it to the
        /// calculator as its BasePrice.
        /// </summary>
        internal CalcPrice SetBasePriceForCalculator()
        {
            // A fresh copy of the current _PartBasePrice is made on every call.
            _PriceForDiscountApply = _PartBasePrice.Copy();
            return _PriceForDiscountApply;
        }

        /// <summary>
        /// Returns null when the current price row has no buying price. Otherwise it builds the
        /// buying price in the default VAT rate, moves it to the country rate and the selected
        /// currency, and subtracts the applicable minimal-margin discount if there is one.
        /// CalcPrice passes it the already filtered discount set.
        /// </summary>
        private CalcPrice GetBuyingPriceWithMinimalDiscount(CountryVATRate DefaultCountryVatRate,    DiscountCollection productDiscounts)
        {
            _BuyingPriceWithMin = null;
            if (_BuyingPrice != null)
            {
                _BuyingPriceWithMin = new CalcPrice(_BusinessCore, _BuyingPrice, DefaultCountryVatRate);
                _BuyingPriceWithMin.CalculatePricesForVat(_CountryVatRate);
                _BuyingPriceWithMin.ExchangeCurrency(_SelectedCurrency);

                Discount minMarginDiscount = productDiscounts.GetApplicableDiscount(EnumDiscountType.MINIMALMARGINTOBUYINGPRICE);
                if (minMarginDiscount != null)
                {
                    // BuyingPriceWithMin returns the same object as _BuyingPriceWithMin, so the
                    // discount is computed on the converted price and then subtracted from that
                    // same object.
                    CalcDiscount minDisc = BuyingPriceWithMin.ApplyDiscount(minMarginDiscount, DefaultCountryVatRate);
                    _BuyingPriceWithMin.Minus(minDisc);
                }
            }
            return _BuyingPriceWithMin;
        }

        /// <summary>
        /// returns correct rounding type for this.Product
        /// </summary>
        public virtual CalcPrice.EnumRoundType GetRoundingType()
        {
            return _BusinessCore.PriceModule.RoundType;
        }

        /// <summary>
        /// Runs the full calculation and leaves the results in UnitPartBasePrice,
        /// AmountPartBasePrice, CatPrice and CalcDiscounts. The currency and VAT rate are stored
        /// first because GetInitCalcPrice and its helpers read them from the fields. A
        /// caller-supplied calculator is reused and reconfigured. If null is passed, a new one is
        /// created and returned through the ref parameter.
        /// </summary>
        public virtual void CalcPrice(Currency inSelectedCurrency, Country inCountry, double inAmount, ref PriceCalculator priceCalculator)
        {
            if (CalcDiscounts != null)
                CalcDiscounts.Clear();

            _SelectedCurrency = inSelectedCurrency;
            _Amount = inAmount;

            // The default country's rate, found just below, is used to read stored prices. The
            // target country's rate is used to convert them.
            _CountryVatRate = inCountry.CountryVATRates.FindValueByVATRate(_Product.Product.IDVATRate);

            Currency _defCurrency = _BusinessCore.PriceModule.DefaultCurrency;
            CountryVATRate _defCountryVatRate = _BusinessCore.PriceModule.DefaultCountry.CountryVATRates.FindValueByVATRate(_Product.Product.IDVATRate);

            ReadDiscounts();
            
            //vypocita se uplna zakladni cena zbozi bez slev
            _PartBasePrice = GetInitCalcPrice(_defCurrency, _defCountryVatRate, inAmount);

            // Discounts stay off for group prices when NotApplyDiscountOnGroupPrice is set and for
            // individual prices when NotApplyDiscountOnIndividualPrice is set. Otherwise they are
            // on for ordinary prices, and for tier prices only when DiscountApplyOnAmountPrices is
            // nonzero. Example: an ACCOUNT price with the individual-price setting on gives false,
            // so only types 100 and above are kept.
            bool selectDiscounts = false;
            if ((_PriceType != EnumBasicPriceType.ACCOUNTGROUP ||
                !_BusinessCore.PriceModule.NotApplyDiscountOnGroupPrice) 
               && (_PriceType != EnumBasicPriceType.ACCOUNT ||
               !_BusinessCore.PriceModule.NotApplyDiscountOnIndividualPrice)
               )

            {
                selectDiscounts =
                    !_IsAmountPrice ||
                    _BusinessCore.PriceModule.DiscountApplyOnAmountPrices != 0;
            }

            // Without discounts, only types 100 and above are kept, which covers the extra-pay
            // entries that CheckExtraPay reads.
            if (!selectDiscounts)
            {
                DiscountCollection discounts = new DiscountCollection(_BusinessCore,
                    "discounts", this.Product as BaseBusinessObject);
                discounts.ManuallyFilled = true;

                for (int i = 0; i < _ProductDiscounts.Count; i++)
                {
                    if ((int)_ProductDiscounts[i].DiscountType >= 100)
                    {
                        discounts.Add(_ProductDiscounts[i]);
                    }
                }
                _ProductDiscounts = discounts;
            }
            else
                if (_IsAmountPrice && _BusinessCore.PriceModule.DiscountApplyOnAmountPrices == ((int)DCConsts.AMOUNTPRICEDISCOUNTMODE.DISCOUNT_MINIMAL))
                {
                    DiscountCollection discounts = new DiscountCollection(_BusinessCore,
                        "discounts", this.Product as BaseBusinessObject);
                    discounts.ManuallyFilled = true;

                    for (int i = 0; i < _ProductDiscounts.Count; i++)
                    {
                        if ((int)_ProductDiscounts[i].DiscountType >= 100)
                        {
                            discounts.Add(_ProductDiscounts[i]);
                        } else
                            if (_ProductDiscounts[i].DiscountType == (short)EnumDiscountType.PERSONAL)
                                discounts.Add(_ProductDiscounts[i]);
                    }
                    _ProductDiscounts = discounts;
                }

            // Each setting is assigned on every call, so a reused calculator carries nothing over
            // from another product.
            if (priceCalculator == null)
                priceCalculator = new PriceCalculator(_BusinessCore);

            priceCalculator.CatalogueNumber = this.Product.Product.CatalogueNumber;
            priceCalculator.CountryVatRate = _CountryVatRate;
            priceCalculator.Currency = _SelectedCurrency;
            priceCalculator.ExtraPays = _ExtraPays;
            priceCalculator.Discounts = _ProductDiscounts;
            priceCalculator.PriceType = _PriceType;
            priceCalculator.RoundType = GetRoundingType();
            priceCalculator.BasePrice = SetBasePriceForCalculator();
            priceCalculator.CalcDiscounts = _CalcDiscounts;
            priceCalculator.BuingPrice = GetBuyingPriceWithMinimalDiscount(_defCountryVatRate, _ProductDiscounts);

            // Components are priced at the UNIPRICEWITHPROPS and PRICEFORAMOUNT levels. Other
            // parts use UNIPARTBASEPRICE for both the unit and the amount result.
            if (this as PricesForComponent != null)
            {
                _UnitPartBasePrice = priceCalculator.CalcPrice(_PartBasePrice, EnumCalculationLevel.UNIPRICEWITHPROPS);

                if (_BuyingCalcPrice != null)
                    _BuyingCalcPrice.Multiply(inAmount);

                // The amount price is computed from whatever CalcAmountPrice returns. By default
                // that is the unit result just calculated.
                _AmountPartBasePrice = priceCalculator.CalcPrice(CalcAmountPrice(inAmount), EnumCalculationLevel.PRICEFORAMOUNT, true);
            }
            else
            {
                _UnitPartBasePrice = priceCalculator.CalcPrice(_PartBasePrice, EnumCalculationLevel.UNIPARTBASEPRICE);

                if(_BuyingCalcPrice != null)
                    _BuyingCalcPrice.Multiply(inAmount);

                _AmountPartBasePrice = priceCalculator.CalcPrice(CalcAmountPrice(inAmount), EnumCalculationLevel.UNIPARTBASEPRICE);
            }
        }

        /// <summary>
        /// Returns the extra pays built by the latest calculation, or null before the first one.
        /// </summary>
        public virtual List<ExtraPay> GetExtraPay()
        {
            return _ExtraPays;
        }

        /// <summary>
        /// Passes a null calculator, so every call through this overload creates a fresh
        /// PriceCalculator.
        /// </summary>
        public virtual void CalcPrice(Currency inSelectedCurrency, Country inCountry, double inAmount)
        {
            Quaretix.InShop.Modules.PriceModule.PriceCalculator pc = null;
            CalcPrice(inSelectedCurrency, inCountry, inAmount, ref pc);
        }

        /// <summary>
        /// Input for the amount-level calculation. This base version returns the unit price
        /// unchanged, and derived classes can override it.
        /// </summary>
        protected virtual CalcPrice CalcAmountPrice(double inAmount)
        {
            return _UnitPartBasePrice;
        }

        /// <summary>
        /// Prices a single unit (amount 1).
        /// </summary>
        public void CalcPrice(Currency inSelectedCurrency, Country inCountry)
        {
            CalcPrice(inSelectedCurrency, inCountry, 1);
        }

        /// <summary>
        /// Finds the price row for the amount and converts it. When no row exists, it sets the type
        /// to DEFAULT and returns zero prices (and a zero CatPrice) in the selected currency and
        /// country VAT rate, so later steps always get a non-null price.
        /// </summary>
        protected virtual CalcPrice GetInitCalcPrice(Currency defCurrency, CountryVATRate defCountryVatRate, double inAmount)
        {
            _InitPrice = GetInitPrice(_BusinessCore.PriceModule.IDDefaultPriceList, defCurrency, _BusinessCore.PriceModule.PaymentSetting, inAmount);

            if (_InitPrice != null)
                return CreateInitCalcPrice(defCountryVatRate, _BusinessCore.PriceModule.PaymentSetting);
            else
            {
                _PriceType = EnumBasicPriceType.DEFAULT;
                _IsAmountPrice = false;
                CalcPrice price = new CalcPrice(_BusinessCore, _SelectedCurrency, _CountryVatRate);
                price.Value = 0;
                price.ValueWithVat = 0;
                CatPrice = new CalcPrice(_BusinessCore, _SelectedCurrency, _CountryVatRate);
                CatPrice.Value = 0;
                CatPrice.ValueWithVat = 0;
                return price;
            }
        }

        /// <summary>
        /// Builds the catalogue price from the active price or from the separate catalogue row. It
        /// adds the margin for recommended or buying-based catalogue prices, converts to the
        /// country VAT rate and the selected currency, and adds the extra pays included at
        /// catalogue level. When buying-price checking is on and ComparePrice of the catalogue
        /// buying price against it is positive, the result is replaced by that buying price minus
        /// the minimal-margin discount, provided one applies.
        /// </summary>
        private CalcPrice CreateCataloguePrice(CountryVATRate DefaultCountryVATRate, GlobalSettSection inPaymentSetting, CalcPrice BasePrice)
        {
            CalcPrice catalogPrice;
            if (_PriceType == _CataloguePriceType)
            {
                // When both types match, the already processed active price is reused, and no
                // margin, conversion or extra pay is applied again here.
                catalogPrice = BasePrice.Copy();
            }
            else
            {
                catalogPrice = new CalcPrice(_BusinessCore, _CataloguePrice, DefaultCountryVATRate);

                // Types other than recommended and buying-based, such as PRODUCTEND or DEFAULT,
                // take no margin here and only get the conversions below.
                switch (_CataloguePriceType)
                {
                    case EnumBasicPriceType.PRODUCTRECOMMEND:
                        {
                            Discount recommendedMargination = _ProductDiscounts.GetApplicableDiscount(EnumDiscountType.MARGINTORECOMMENDEDPRICE);
                            if (recommendedMargination != null)
                            {
                                var recClcDisc = catalogPrice.ApplyDiscount(recommendedMargination, DefaultCountryVATRate);
                                catalogPrice.Add(recClcDisc);
                            }
                        }
                        break;
                    case EnumBasicPriceType.PRODUCTBUYING:
                        {
                            catalogPrice.CalculatePricesForVat(_CountryVatRate);
                            Discount margination = _ProductDiscounts.GetApplicableDiscount(EnumDiscountType.MARGINTOBUYINGPRICE);
                            if (margination != null)
                            {
                                var clcMarg = catalogPrice.ApplyDiscount(margination, DefaultCountryVATRate);
                                catalogPrice.Add(clcMarg);
                            }
                        }
                        break;
                }

                catalogPrice.CalculatePricesForVat(_CountryVatRate);
                catalogPrice.ExchangeCurrency(_SelectedCurrency);

                // Only extra pays marked CATALOGUEPRICE are added, using their amount-based values
                // with and without VAT.
                for (int i = 0; _ExtraPays != null && i < _ExtraPays.Count; i++)
                {
                    if (_ExtraPays[i].IncludeAt == ExtraPay.EnumExtraPayInclude.CATALOGUEPRICE)
                    {
                        catalogPrice.AddValues(_ExtraPays[i].ValueForAmount, _ExtraPays[i].ValueWithForAmount);
                    }
                }
            }

            if (_BusinessCore.PriceModule.CheckBuyingPriceEnabled)
            {
                if (_CatalogueBuyingPrice != null)
                {
                    CalcPrice buyingCatalogPrice = new CalcPrice(_BusinessCore, _CatalogueBuyingPrice, DefaultCountryVATRate);
                    var pom = buyingCatalogPrice.ComparePrice(catalogPrice);
                    if (pom > 0)
                    {
                        Discount minMargination = _ProductDiscounts.GetApplicableDiscount(EnumDiscountType.MINIMALMARGINTOBUYINGPRICE);
                        if (minMargination != null)
                        {
                            CalcDiscount mmClcDisc = buyingCatalogPrice.ApplyDiscount(minMargination, DefaultCountryVATRate);
                            buyingCatalogPrice.CalculatePricesForVat(_CountryVatRate);
                            buyingCatalogPrice.Minus(mmClcDisc);
                            // The replacement is only made when a minimal-margin discount exists.
                            // Otherwise the catalogue price stays as computed.
                            catalogPrice = buyingCatalogPrice;
                        }
                    }
                }
            }
            return catalogPrice;
        }

        /// <summary>
        /// Creates active price CalcPrice 
        /// </summary>
        /// <param name="DefaultCountryVATRate"></param>
        /// <param name="inPaymentSetting"></param>
        /// <returns></returns>
        internal CalcPrice CreateInitCalcPrice(CountryVATRate DefaultCountryVATRate, GlobalSettSection inPaymentSetting)
        {
            // It must run after GetInitPrice has set _InitPrice, _PriceType and _BuyingPrice, and
            // after ReadDiscounts has loaded _ProductDiscounts. Its order matters: the margin and
            // VAT are applied first, then the extra pays, then the catalogue price is derived, and
            // only then are both prices divided by the amount unit and exchanged.
            CalcPrice initPrice = new CalcPrice(_BusinessCore, _InitPrice, DefaultCountryVATRate);
            _IsAmountPrice = _InitPrice.MinAmount > 0;

            // A recommended or buying-based active price has its margin discount subtracted after
            // the VAT conversion. Any other type is only converted.
            switch (_PriceType)
            {
                case EnumBasicPriceType.PRODUCTRECOMMEND:
                    {
                        Discount recommendedMargination = _ProductDiscounts.GetApplicableDiscount(EnumDiscountType.MARGINTORECOMMENDEDPRICE);
                        initPrice.CalculatePricesForVat(_CountryVatRate);
                        if (recommendedMargination != null)
                        {
                            var initClcDisc = initPrice.ApplyDiscount(recommendedMargination, DefaultCountryVATRate);
                            initPrice.Minus(initClcDisc);
                        }

                    }
                    break;
                case EnumBasicPriceType.PRODUCTBUYING:
                    {
                        Discount margination = _ProductDiscounts.GetApplicableDiscount(EnumDiscountType.MARGINTOBUYINGPRICE);
                        initPrice.CalculatePricesForVat(_CountryVatRate);
                        if (margination != null)
                        {
                            var clcMarg = initPrice.ApplyDiscount(margination, DefaultCountryVATRate);
                            initPrice.Minus(clcMarg);
                        }

                        break;
                    }
                default:
                    initPrice.CalculatePricesForVat(_CountryVatRate);
                    break;
            }

            // When the current row has no buying price, _BuyingCalcPrice is not rebuilt here.
            if (_BuyingPrice != null)
                _BuyingCalcPrice = new CalcPrice(_BusinessCore, _BuyingPrice, DefaultCountryVATRate);

            // The catalogue price is derived from this extra-pay adjusted price, before the unit
            // division and the exchange that follow.
            initPrice = CheckExtraPay(initPrice);
            
            CatPrice = CreateCataloguePrice(DefaultCountryVATRate, inPaymentSetting, initPrice);

            if (CatPrice != null)
            {
                CatPrice = RecalculateForUnitAmount(CatPrice);
                CatPrice.ExchangeCurrency(_SelectedCurrency);
            }

            initPrice = RecalculateForUnitAmount(initPrice);
            initPrice.ExchangeCurrency(_SelectedCurrency); 
            
            return initPrice;
        }

        /// <summary>
        /// Divides both values in place by the product's amount unit, leaving int.MinValue entries,
        /// which stand for unset values, untouched. An amount unit of 1 or int.MinValue leaves the
        /// price as it is. Example: an amount unit of 10 turns a Value of 250 into 25. The same
        /// object is returned.
        /// </summary>
        private CalcPrice RecalculateForUnitAmount(CalcPrice price)
        {
            if (Product.Product.AmountUnit != int.MinValue && Product.Product.AmountUnit != 1)
            {
                if (price.Value != int.MinValue)
                {
                    price.Value = price.Value / Product.Product.AmountUnit;
                }
                if (price.ValueWithVat != int.MinValue)
                {
                    price.ValueWithVat = price.ValueWithVat / Product.Product.AmountUnit;
                }                
            }
            return price;
        }

        /// <summary>
        /// Works on a copy of the price. It returns the copy unchanged when the module has no
        /// extra-pay configuration.
        /// </summary>
        private CalcPrice CheckExtraPay(CalcPrice price)
        {
            CalcPrice newPrice = price.Copy();

            if (_BusinessCore.PriceModule.ExtraPay == null)
                return newPrice;

            object val = null;

            // Extra pays are built from discounts with type above 100, and the number of each
            // configured extra pay is its type minus 100. A component includes only those whose
            // INCLUDECOMPONENT setting is true, while other parts include all of them.
            if (_ExtraPays == null)
            {
                _ExtraPays = new List<ExtraPay>();
                for (int i = 0; i < _ProductDiscounts.Count; i++)
                {
                    if ((int)_ProductDiscounts[i].DiscountType > 100)
                    {
                        if (this as PricesForComponent != null)
                        {
                            val = _BusinessCore.PriceModule.ExtraPay.FindValue("EXTRAPAY_" + (_ProductDiscounts[i].DiscountType - 100).ToString(), "INCLUDECOMPONENT");
                            if (val != null && (bool)val)
                            {
                                ExtraPay ep = new ExtraPay();
                                ep.ExtraPayDef = _ProductDiscounts[i];
                                _ExtraPays.Add(ep);
                            }
                        }
                        else
                        {
                            ExtraPay ep = new ExtraPay();
                            ep.ExtraPayDef = _ProductDiscounts[i];
                            _ExtraPays.Add(ep);
                        }
                    }
                }
            }

            bool vypocitat = false;
            List<int> listVyp = new List<int>();
            // Only extra pay numbers 1 to 5 are checked. Those with EXTRAPAYINPRICE set enter the
            // price as types 101 to 105. Example: if only numbers 2 and 4 are set, listVyp holds
            // 102 and 104.
            for (int extraPayNo = 1; extraPayNo <= 5; extraPayNo++)
            {
                val = _BusinessCore.PriceModule.ExtraPay.FindValue("EXTRAPAY_" + extraPayNo.ToString(), "EXTRAPAYINPRICE");
                vypocitat = val != null && (bool)val;
                if (vypocitat)
                    listVyp.Add(100 + extraPayNo);
            }

            double percentageExtraPays = 0.0;
            CalcPrice absoluteExtraPays = new CalcPrice(_BusinessCore, _BusinessCore.PriceModule.DefaultCurrency, _CountryVatRate);
            for (int i = 0; i < _ExtraPays.Count; i++)
            {
                if (listVyp.IndexOf((int)_ExtraPays[i].ExtraPayDef.DiscountType) > -1)
                {
                    // Absolute extra pays are summed with their values negated, keeping
                    // int.MinValue as unset, and the sum is then passed to Minus on the price.
                    // Percentage extra pays are only added up here.
                    if (_ExtraPays[i].ExtraPayDef.IsAbsolute)
                    {
                        CalcPrice absoluteExtraPay = new CalcPrice(_BusinessCore, _BusinessCore.PriceModule.DefaultCurrency, _CountryVatRate);
                        absoluteExtraPay.Value =
                            _ExtraPays[i].ExtraPayDef.Value == int.MinValue ?
                            int.MinValue : -_ExtraPays[i].ExtraPayDef.Value;
                        absoluteExtraPay.ValueWithVat =
                            _ExtraPays[i].ExtraPayDef.ValueWithVat == int.MinValue ?
                            int.MinValue : -_ExtraPays[i].ExtraPayDef.ValueWithVat;
                        absoluteExtraPay.CalculatePricesForVat(absoluteExtraPay.CountryVatRate);
                        absoluteExtraPays.Add(absoluteExtraPay);
                    }
                    else
                    {
                        percentageExtraPays += _ExtraPays[i].ExtraPayDef.Value;
                    }
                }

                // These settings are refreshed for every extra pay on every call, whether or not
                // it enters the price. A missing setting falls back to NOTAPPLY, false, false and
                // SUMPRODUCTSPRICE.
                val = _BusinessCore.PriceModule.ExtraPay.FindValue("EXTRAPAY_" + (_ExtraPays[i].ExtraPayDef.DiscountType - 100).ToString(), "DISCOUNTONEXTRAPAY");
                _ExtraPays[i].ApplyOnDiscounts = (val == null)?ExtraPay.EnumExtraPayApplyDiscount.NOTAPPLY:(ExtraPay.EnumExtraPayApplyDiscount)val;

                val = _BusinessCore.PriceModule.ExtraPay.FindValue("EXTRAPAY_" + (_ExtraPays[i].ExtraPayDef.DiscountType - 100).ToString(), "EXTRAPAYONDELIVERY");
                _ExtraPays[i].IncludeForDelivery = val != null && (bool)val;

                val = _BusinessCore.PriceModule.ExtraPay.FindValue("EXTRAPAY_" + (_ExtraPays[i].ExtraPayDef.DiscountType - 100).ToString(), "EXTRAPAYONPAYMENT");
                _ExtraPays[i].IncludeForPayment = val != null && (bool)val;

                val = _BusinessCore.PriceModule.ExtraPay.FindValue("EXTRAPAY_" + (_ExtraPays[i].ExtraPayDef.DiscountType - 100).ToString(), "ORDEREXTRAPAYINCLUDE");
                _ExtraPays[i].IncludeAt = (val == null)?ExtraPay.EnumExtraPayInclude.SUMPRODUCTSPRICE:(ExtraPay.EnumExtraPayInclude)val;
            }
            newPrice.CalculatePricesForVat(newPrice.CountryVatRate);
            absoluteExtraPays.CalculatePricesForVat(absoluteExtraPays.CountryVatRate);
            newPrice.Minus(absoluteExtraPays);
            // percentageExtraPays sums the percentage extra pays. Example: percentages of 5 and 3 give a
            // factor of (100 + 8) / 100 = 1.08.
            percentageExtraPays = (100.0 + percentageExtraPays) / 100.0;
            newPrice.Multiply(percentageExtraPays);
            // The result is moved into the module's active currency, and each extra pay then gets
            // the current amount and computes its own price from it.
            newPrice = newPrice.Copy();
            newPrice.ExchangeCurrency(_BusinessCore.PriceModule.ActiveCurrency);
            for (int i = 0; i < _ExtraPays.Count; i++)
            {
                _ExtraPays[i].Amount = _Amount;
                _ExtraPays[i].CalcInitPrice(newPrice);
            }
            return newPrice;
        }

        

        /// <summary>
        /// Returns the collection supplied by an OnGetPriceCollection handler if there is one.
        /// Otherwise it resets the price type, the tier flag and the buying price, and loads the
        /// product's stored prices. The product's own currency is recorded as the default when its
        /// IDCurrency is set.
        /// </summary>
        protected virtual PriceBasicCollection GetPrices()
        {
            PriceBasicCollection pc = null;

            if (OnGetPriceCollection != null) OnGetPriceCollection(ref pc, _SelectedCurrency);

            if (pc == null)
            {
                Currency defCurrency = _BusinessCore.PriceModule.DefaultCurrency;

                if (_Product.Product.IDCurrency != int.MinValue)
                    defCurrency = _Product.Product.Currency;

                _PriceType = EnumBasicPriceType.DEFAULT;
                _IsAmountPrice = false;
                _BuyingPrice = null;

                pc = GetPriceCollection();
                pc.IDDefaultPriceList = _BusinessCore.PriceModule.IDDefaultPriceList;
                pc.IDSelectedCurrency = _SelectedCurrency.IDCurrency;
                pc.IDDefaultCurrency = defCurrency.IDCurrency;
            }
            return pc;
        }

        protected virtual PriceBasicCollection GetPriceCollection()
        {
            return new PriceBasicCollection(_BusinessCore, "BasicPrices",
                _Product.Product);
        }

        /// <summary>
        /// Searches the full price list in this order: an end price, then a recommended price if
        /// that is enabled, then a buying price if that is enabled, and finally the ACCOUNT price
        /// with the type set to DEFAULT. Whatever is found, it also records the buying row in
        /// _CatalogueBuyingPrice for the later buying-price check.
        /// </summary>
        public Price GetCataloguePrice(PriceBasicCollection Prices, ConstraintDef constrPriceType)
        {
            Price result = Prices.FindPriceByConstraint(constrPriceType, (int)EnumBasicPriceType.PRODUCTEND, _SelectedCurrency);

            _CatalogueBuyingPrice = Prices.FindPriceByConstraint(constrPriceType,
                (int)EnumBasicPriceType.PRODUCTBUYING, _SelectedCurrency);

            if (result != null)
            {
                _CataloguePriceType = EnumBasicPriceType.PRODUCTEND;
                return result;
            }
            else
            {
                if (_BusinessCore.PriceModule.UsingRecommendedPrice)
                {
                    _CataloguePriceType = EnumBasicPriceType.PRODUCTRECOMMEND;
                    result = Prices.FindPriceByConstraint(constrPriceType, (int)_CataloguePriceType, _SelectedCurrency);
                    if (result != null) return result;
                }

                if (_BusinessCore.PriceModule.UsingBuyingPrice)
                {
                    result = Prices.FindPriceByConstraint(constrPriceType, (int)EnumBasicPriceType.PRODUCTBUYING, _SelectedCurrency);
                    if (result == null)
                    {
                        _CataloguePriceType = EnumBasicPriceType.DEFAULT;
                        return Prices.FindPriceByConstraint(constrPriceType, (int)EnumBasicPriceType.ACCOUNT, _SelectedCurrency);
                    }
                    else
                    {
                        _CataloguePriceType = EnumBasicPriceType.PRODUCTBUYING;
                        return result;
                    }
                }
                else
                {
                    _CataloguePriceType = EnumBasicPriceType.DEFAULT;
                    return Prices.FindPriceByConstraint(constrPriceType, (int)EnumBasicPriceType.ACCOUNT, _SelectedCurrency);
                }
            }
        }

        /// <summary>
        /// Without ApplyAmountPrices it keeps only rows with MinAmount 0. With it, it treats each
        /// run of consecutive rows with the same price type as a group and keeps, per group, the
        /// rows of the highest tier valid for the amount. Groups are only detected as runs, so rows
        /// of one type must be adjacent.
        /// </summary>
        private PriceBasicCollection SelectPricesByAmount(PriceBasicCollection prices, double numAmount)
        {
            PriceBasicCollection pc = new PriceBasicCollection(_BusinessCore, "ceny", null);
            pc.ManuallyFilled = true;

            ConstraintDef constrPriceType = _BusinessCore.Config.GetConstraint("BasicPriceType");

            if (prices.Count > 0)
            {
                int constrValPred = 0;
                List<Price> arrPom = new List<Price>();
                for (int i = 0; i < prices.Count; i++)
                {
                    if (_BusinessCore.PriceModule.ApplyAmountPrices)
                    {
                        int constrVal = (int)prices[i].GetConstraintValue(constrPriceType);
                        // When the type changes, the finished group's chosen rows are written out
                        // and the new group starts with the current row.
                        if (constrValPred != constrVal)
                        {
                            if (arrPom.Count > 0)
                            {
                                foreach (Price priceHelp in arrPom)
                                {
                                    Price p = priceHelp;                                    
                                    pc.Add(p);
                                }
                                arrPom.Clear();
                                arrPom.Add(prices[i]);
                            }
                            else arrPom.Add(prices[i]);
                        }
                        else
                        {
                            if (arrPom.Count > 0)
                            {
                                // A row in the same tier as the current choice is kept beside it.
                                // A different tier replaces the choice only if IsValidAmountPrice
                                // accepts it. Example: for amount 15 and tiers 0, 10 and 20 the
                                // choice moves 0 to 10, then stays at 10, because 20 is not below
                                // 15.
                                if (arrPom[0].MinAmount == prices[i].MinAmount)
                                {
                                    arrPom.Add(prices[i]);
                                }
                                else
                                {
                                    if (IsValidAmountPrice(numAmount, arrPom[0].MinAmount, prices[i].MinAmount))
                                    {
                                        arrPom.Clear();
                                        arrPom.Add(prices[i]);
                                    }
                                }
                            }
                            else
                            {
                                arrPom.Add(prices[i]);
                            }
                        }
                        constrValPred = constrVal;
                    }
                    else
                    {
                        if (prices[i].MinAmount == 0) pc.Add(prices[i]);
                    }
                }
                // The last group has no type change after it, so its rows are written out here.
                if (arrPom.Count > 0)
                {
                    foreach (Price priceHelp in arrPom){ Price p = priceHelp; pc.Add(p); }
                }
            }

            return pc;
        }

        /// <summary>
        /// A new tier is accepted when it is at or above the current tier and below the amount, or
        /// at most the amount when IncludeMinAmountLowLimit is set. Example: amount 10 with a tier
        /// of 10 is accepted only with that setting.
        /// </summary>
        private bool IsValidAmountPrice(double numAmount, double activeAmount, double newAmount)
        {
            if (_BusinessCore.PriceModule.IncludeMinAmountLowLimit)
                return newAmount <= numAmount && newAmount >= activeAmount;
            else
                return newAmount < numAmount && newAmount >= activeAmount;
        }

        /// <summary>
        /// Returns null when no row survives the amount filter. The first surviving row decides the
        /// path. Types below PRODUCTRECOMMEND are used directly, with the catalogue price looked up
        /// in the unfiltered list. Otherwise the method falls back through recommended, buying and
        /// ACCOUNT prices and makes the catalogue type equal to the chosen type.
        /// </summary>
        public virtual Price GetInitPrice(int IDDefaultPriceList, Currency DefaultCurrency, GlobalSettSection inPaymentSetting, double inAmount)
        {
            PriceBasicCollection prices = GetPrices();
            PriceBasicCollection price = SelectPricesByAmount(prices, inAmount);

            _PriceType = EnumBasicPriceType.DEFAULT;
            _IsAmountPrice = false;
            _BuyingPrice = null;

            ConstraintDef constrPriceType = _BusinessCore.Config.GetConstraint("BasicPriceType");

            if (price.Count > 0)
            {

                int actualPriceType = (int)price[0].GetConstraintValue(constrPriceType);
                if (actualPriceType < (int)EnumBasicPriceType.PRODUCTRECOMMEND)//1,2,3,4
                {
                    _CataloguePrice = GetCataloguePrice(prices, constrPriceType);

                    _PriceType = (EnumBasicPriceType)actualPriceType;
                    // The buying price is taken from the tier-filtered rows, so it follows the
                    // same amount tier as the active price.
                    _BuyingPrice = price.FindPriceByConstraint(constrPriceType, (int)EnumBasicPriceType.PRODUCTBUYING, _SelectedCurrency);

                    price.FindPriceByConstraint(constrPriceType, (int)PriceType, _SelectedCurrency);

                    return price.FindPriceByConstraint(constrPriceType, actualPriceType, _SelectedCurrency);

                }
                else
                {
                    // When no recommended row exists, the branches below always overwrite the
                    // PRODUCTRECOMMEND type set here.
                    if (_BusinessCore.PriceModule.UsingRecommendedPrice)
                    {
                        _BuyingPrice = price.FindPriceByConstraint(constrPriceType, (int)EnumBasicPriceType.PRODUCTBUYING, _SelectedCurrency);
                        price.FindPriceByConstraint(constrPriceType, (int)PriceType, _SelectedCurrency);
                        _PriceType = EnumBasicPriceType.PRODUCTRECOMMEND;
                        _CataloguePriceType = _PriceType;
                        var recPrice = price.FindPriceByConstraint(constrPriceType, (int)PriceType, _SelectedCurrency);
                        if (recPrice != null) return recPrice;
                    }
                    if (_BusinessCore.PriceModule.UsingBuyingPrice)
                    {
                        Price buyingPrice = price.FindPriceByConstraint(constrPriceType, (int)EnumBasicPriceType.PRODUCTBUYING, _SelectedCurrency);
                        _BuyingPrice = buyingPrice;
                        if (buyingPrice == null)
                        {
                            _PriceType = EnumBasicPriceType.DEFAULT;
                            _CataloguePriceType = _PriceType;
                            return price.FindPriceByConstraint(constrPriceType, (int)EnumBasicPriceType.ACCOUNT, _SelectedCurrency);
                        }
                        else
                        {
                            _PriceType = EnumBasicPriceType.PRODUCTBUYING;
                            _CataloguePriceType = _PriceType;
                            return buyingPrice;
                        }
                    }
                    else
                    {
                        _PriceType = EnumBasicPriceType.DEFAULT;
                        _CataloguePriceType = _PriceType;
                        return price.FindPriceByConstraint(constrPriceType, (int)EnumBasicPriceType.ACCOUNT, _SelectedCurrency);

                    }
                }
            }
            else
                return null;
        }
    }
}
