/*
 * Computes a price for one calculation level from inputs set through the properties: base and
 * buying price, discount collection, currency, country VAT rate, extra pays and rounding type.
 * CalcPrice copies the incoming price and looks up the PriceCalculationLevel whose primary key
 * equals the level value. It applies that level's discount types by maximum, by priority or as a
 * sum. It may then raise the result to the buying price, adds the extra pays due at that level,
 * runs any external plugin modules and rounds. Each applied discount is appended to CalcDiscounts
 * and forwarded to the extra pays, but only while CalcDiscounts holds a list.
 */
using System;
using System.Collections.Generic;

using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.PriceModule
{
    public class PriceCalculator
    {
        private BusinessCore _BusinessCore;
        private DiscountCollection _Discounts = null;
        /// <summary>
        /// Used as the markup base for discounts when a level's apply-way is BASEPRICE.
        /// </summary>
        private CalcPrice _BasePrice = null;
        private CalcPrice.EnumRoundType _RoundType;
        /// <summary>
        /// Floor for the computed price at levels that check the buying price; CheckForBuyingPrice
        /// hands out a copy of it rather than the object itself.
        /// </summary>
        private CalcPrice _BuyingPrice = null;
        private string _CatalogueNumber = String.Empty;
        /// <summary>
        /// Overwritten with BUYINGPRICEWITHMINMARGIN when the buying-price floor is applied, so the
        /// property then shows which kind of price resulted.
        /// </summary>
        private EnumBasicPriceType _PriceType;
        private Currency _Currency = null;
        /// <summary>
        /// Passed to every discount computation and to the accumulator in ApplyDiscounts.
        /// </summary>
        private CountryVATRate _CountryVatRate = null;

        public PriceCalculator(BusinessCore inBusinessCore)
        {
            _BusinessCore = inBusinessCore;            
        }

        /// <summary>
        /// Stays null unless a caller assigns a list; while it is null, applied discounts are
        /// neither recorded nor passed on to extra pays.
        /// </summary>
        private List<CalcDiscount> _CalcDiscounts = null;
        public CalcPrice BasePrice
        {
            get { return _BasePrice; }
            set { _BasePrice = value; }
        }

        public DiscountCollection Discounts
        {
            get { return _Discounts; }
            set { _Discounts = value; }
        }

        public CalcPrice.EnumRoundType RoundType
        {
            get { return _RoundType; }
            set { _RoundType = value; }
        }

        public CalcPrice BuingPrice
        {
            get { return _BuyingPrice; }
            set { _BuyingPrice = value; }
        }

        public EnumBasicPriceType PriceType
        {
            get { return _PriceType; }
            set { _PriceType = value; }
        }

        public Currency Currency
        {
            get { return _Currency; }
            set { _Currency = value; }
        }

       public CountryVATRate CountryVatRate
        {
            get { return _CountryVatRate; }
            set { _CountryVatRate = value; }
        }

        public List<CalcDiscount> CalcDiscounts
        {
            get { return _CalcDiscounts; }
            set { _CalcDiscounts = value; }
        }

        /// <summary>
        /// Applies the single discount chosen by the MAX or PRIORITY rule. A null discount, or one
        /// whose type is EXTRAPAY_1 or above, leaves Price as it is. Otherwise the discount amount
        /// is worked out on the level's markup base (BasePrice, or Price itself), added to Price in
        /// place and recorded.
        /// </summary>
        public CalcPrice ApplyDiscount(CalcPrice Price, Discount Discount, PriceCalculationLevel CalculationLevelObject)
        {
            if (Discount != null && Discount.DiscountType < (int)EnumDiscountType.EXTRAPAY_1)
            {
                CalcPrice MarkUpBase = null;
                switch (CalculationLevelObject.DiscountApplyWayOnPrice)
                {
                    case (int)EnumDiscountApplyWayOnPrice.BASEPRICE:
                        MarkUpBase = this.BasePrice;
                        break;
                    case (int)EnumDiscountApplyWayOnPrice.LEVELPRICE:
                        MarkUpBase = Price;
                        break;
                }
                
                CalcDiscount calcDiscount = MarkUpBase.ApplyDiscount(Discount, this._CountryVatRate);
                Price.Add(calcDiscount);

                // The level's id is cast straight to EnumCalculationLevel, the same mapping
                // CalcPrice uses to find the level.
                AddCalcDiscount(calcDiscount, (EnumCalculationLevel)CalculationLevelObject.IDPriceCalculationLevel);
                return Price;
            }
            else
                return Price;
        }
        /// <summary>
        /// Both the list and the discount must be non-null; the discount is then recorded and
        /// applied to the extra pays.
        /// </summary>
        private void AddCalcDiscount(CalcDiscount CalcDiscount, EnumCalculationLevel CalcLevel)
        {
            if (this._CalcDiscounts != null && CalcDiscount != null)
            {
                this._CalcDiscounts.Add(CalcDiscount);
                ApplyDiscountOnExtraPay(CalcDiscount, CalcLevel);
            }
        }


        private List<ExtraPay> _ExtraPay = null;

        public List<ExtraPay> ExtraPays
        {
            get { return _ExtraPay; }
            set { _ExtraPay = value; }
        }
        /// <summary>
        /// Adds each extra pay to InitPrice in place, but only at the level matching its IncludeAt.
        /// PRODUCTPRICE at CARTITEM and CATALOGUEPRICE at UNIPRICEWITHPROPS add Value/ValueWithVat.
        /// SUMPRODUCTSPRICE at CARTBASEPRICE and ORDERPRICE at ORDER add the ValueForAmount pair.
        /// Any other pairing adds nothing, and a null list returns InitPrice untouched.
        /// </summary>
        public static CalcPrice ApplyExtraPay(CalcPrice InitPrice, EnumCalculationLevel CalcLevel, List<ExtraPay> extrapays)
        {
            if (extrapays != null)
            {
                for (int i = 0; i < extrapays.Count; i++)
                {
                    switch (extrapays[i].IncludeAt)
                    {
                        case ExtraPay.EnumExtraPayInclude.PRODUCTPRICE:
                            if (CalcLevel == EnumCalculationLevel.CARTITEM)
                                InitPrice.AddValues(extrapays[i].Value, extrapays[i].ValueWithVat);
                            break;
                        case ExtraPay.EnumExtraPayInclude.SUMPRODUCTSPRICE:
                            if (CalcLevel == EnumCalculationLevel.CARTBASEPRICE)
                                InitPrice.AddValues(extrapays[i].ValueForAmount, extrapays[i].ValueWithForAmount);
                            break;
                        case ExtraPay.EnumExtraPayInclude.ORDERPRICE:
                            if (CalcLevel == EnumCalculationLevel.ORDER)
                                InitPrice.AddValues(extrapays[i].ValueForAmount, extrapays[i].ValueWithForAmount);
                            break;
                        case ExtraPay.EnumExtraPayInclude.CATALOGUEPRICE:
                            if (CalcLevel == EnumCalculationLevel.UNIPRICEWITHPROPS)
                                InitPrice.AddValues(extrapays[i].Value, extrapays[i].ValueWithVat);
                            break;

                    }
                }
            }
            return InitPrice;

        }
        /// <summary>
        /// Uses the same level mapping as the static overload, run over the calculator's own
        /// ExtraPays list.
        /// </summary>
        public CalcPrice ApplyExtraPay(CalcPrice InitPrice, EnumCalculationLevel CalcLevel)
        {

            if (this._ExtraPay != null)
            {
                for (int i = 0; i < this._ExtraPay.Count; i++)
                {
                    switch (this._ExtraPay[i].IncludeAt)
                    { 
                        case ExtraPay.EnumExtraPayInclude.PRODUCTPRICE:
                            if (CalcLevel == EnumCalculationLevel.CARTITEM)
                                InitPrice.AddValues(this._ExtraPay[i].Value, this._ExtraPay[i].ValueWithVat);
                            break;
                        case ExtraPay.EnumExtraPayInclude.SUMPRODUCTSPRICE:
                            if (CalcLevel == EnumCalculationLevel.CARTBASEPRICE)
                                InitPrice.AddValues(this._ExtraPay[i].ValueForAmount, this._ExtraPay[i].ValueWithForAmount);
                            break;
                        case ExtraPay.EnumExtraPayInclude.ORDERPRICE:
                            if (CalcLevel == EnumCalculationLevel.ORDER)
                                InitPrice.AddValues(this._ExtraPay[i].ValueForAmount, this._ExtraPay[i].ValueWithForAmount);
                            break;
                        case ExtraPay.EnumExtraPayInclude.CATALOGUEPRICE:
                            if (CalcLevel == EnumCalculationLevel.UNIPRICEWITHPROPS)
                                InitPrice.AddValues(this._ExtraPay[i].Value, this._ExtraPay[i].ValueWithVat);
                            break;
                    }
                }
            }
            return InitPrice;
        }

        /// <summary>
        /// Passes a discount on to extra pays according to their ApplyOnDiscounts setting.
        /// ALLDISCOUNTS take every discount, PRODUCTDISCOUNTS only discounts from the five product
        /// and unit levels listed, and VOLUMEDISCOUNTS only discounts from CARTPRICE. For example,
        /// a CARTPRICE discount reaches ALLDISCOUNTS and VOLUMEDISCOUNTS extra pays but not
        /// PRODUCTDISCOUNTS ones.
        /// </summary>
        public void ApplyDiscountOnExtraPay(CalcDiscount discount, EnumCalculationLevel CalcLevel)
        {
            if (this._ExtraPay != null)
            {
                for (int i = 0; i<this._ExtraPay.Count; i++)
                    switch (this._ExtraPay[i].ApplyOnDiscounts)
                    { 
                        case ExtraPay.EnumExtraPayApplyDiscount.ALLDISCOUNTS:
                            this._ExtraPay[i].ApplyDiscount(discount);
                            break;
                        case ExtraPay.EnumExtraPayApplyDiscount.PRODUCTDISCOUNTS:
                            if (CalcLevel == EnumCalculationLevel.AMOUNTPARTBASEPRICE || CalcLevel == EnumCalculationLevel.UNIPARTBASEPRICE || CalcLevel == EnumCalculationLevel.PARTBASEPRICE || (CalcLevel == EnumCalculationLevel.UNIPRICEWITHPROPS) || (CalcLevel == EnumCalculationLevel.UNITPRICE))
                                this._ExtraPay[i].ApplyDiscount(discount);
                            break;
                        case ExtraPay.EnumExtraPayApplyDiscount.VOLUMEDISCOUNTS:
                            if (CalcLevel == EnumCalculationLevel.CARTPRICE)
                                this._ExtraPay[i].ApplyDiscount(discount);
                            break;
                    }

            }
        }
        
        /// <summary>
        /// Rounds as the level's rounding type says.
        /// </summary>
        public  CalcPrice CalcPrice(CalcPrice InitPrice, EnumCalculationLevel CalculationLevel) {
            return this.CalcPrice(InitPrice, CalculationLevel, false);
        }
        public CalcPrice CalcPrice(CalcPrice InitPrice, EnumCalculationLevel CalculationLevel, bool ForceDisableRounding)
        {            

            // Works on a copy so InitPrice stays as passed in, since it is handed to external
            // modules later as the full price.
            CalcPrice Price = InitPrice.Copy();

            // The level is found by the primary key equal to the enum's numeric value, so each
            // level value passed here needs a matching row.
            PriceCalculationLevel CalculationLevelObject = (PriceCalculationLevel)_BusinessCore.PriceModule.PriceCalculationLevels.FindByPrimaryKey((int)CalculationLevel);

            DiscountType[] discountTypes = this.ReadDiscountsForCalculationLevel(CalculationLevelObject);
            // An application type other than MAX, PRIORITY or SUM applies no discount at this
            // level.
            switch (CalculationLevelObject.DiscountApplicationType){
                case (int)EnumDiscountApplicationType.MAX:
                    // GetMaxDiscount compares the candidates against the price as it stands before
                    // discounting.
                    Price =  this.ApplyDiscount(Price, GetMaxDiscount(Price, discountTypes), CalculationLevelObject);
                    break;
                case (int)EnumDiscountApplicationType.PRIORITY:
                    Price = this.ApplyDiscount(Price, this.GetDiscountWithHighestPriority(discountTypes), CalculationLevelObject);
                    break;
                case (int)EnumDiscountApplicationType.SUM:
                    Price = this.ApplyDiscounts(discountTypes, Price, CalculationLevelObject);
                    break;
            }

            // Runs after the discounts but before the extra pays, so extra pays are added on top
            // of a floored price.
            if (CalculationLevelObject.CheckBuyingPrice && _BuyingPrice != null && _BusinessCore.PriceModule.CheckBuyingPriceEnabled)
            {
                Price = this.CheckForBuyingPrice(Price);
            }


            Price = ApplyExtraPay(Price, CalculationLevel);

            // The plugins see both the undiscounted InitPrice and the price computed so far.
            Price = CalcPriceByExternalModules(InitPrice, Price, CalculationLevelObject);
            // Rounding comes last, so plugin output is rounded too unless ForceDisableRounding is
            // set.
            if (!ForceDisableRounding) Price = RoundPrice(CalculationLevelObject, Price);
            return Price;
        }

        public string CatalogueNumber
        {
            get { return _CatalogueNumber; }
            set { _CatalogueNumber = value; }
        }

        #region PriceModule private
        /// <summary>
        /// Returns a copy of FinishPrice unchanged when the level defines no external module.
        /// Otherwise the interfaces run in order, each taking the previous one's output as its
        /// Price input, and the last output becomes the result. For example, with two modules where
        /// the first returns 90 and the second 85, the result is 85.
        /// </summary>
        private CalcPrice CalcPriceByExternalModules(CalcPrice InitPrice, CalcPrice FinishPrice, PriceCalculationLevel CalculationLevel)
        {
            CalcPrice Price = FinishPrice.Copy();
            if (CalculationLevel.IsDefinedExternalModule())
            {
                Quaretix.InShop.Modules.InshopPaymentPluginInterface.PluginInputParams pluginInputparams = new Quaretix.InShop.Modules.InshopPaymentPluginInterface.PluginInputParams();
                pluginInputparams.CatalogueNumber = this.CatalogueNumber;
                // The application path is taken as two directories above the config directory.
                pluginInputparams.AppPath = System.IO.Path.Combine(_BusinessCore.Config.ConfigDir, "..\\..\\");

                pluginInputparams.FullPrice = InitPrice.Value;
                pluginInputparams.FullPriceWithVat = InitPrice.ValueWithVat;
                // InitPrice must carry a CountryVatRate and a Currency whenever an external module
                // is defined.
                pluginInputparams.VatRate = InitPrice.CountryVatRate.Rate;
                pluginInputparams.CurrencyCode = InitPrice.Currency.Code;
                //vypocitane ceny
                pluginInputparams.Price = FinishPrice.Value;
                pluginInputparams.PriceWithVat = FinishPrice.ValueWithVat;

                pluginInputparams.InputActionParams = _BusinessCore.PriceModule.PriceCalcArgs;

                Quaretix.InShop.Modules.InshopPaymentPluginInterface.PluginOutput pluginOutput;

                Quaretix.InShop.Modules.InshopPaymentPluginInterface.IInshopPaymentPluginInterface[] iinterfaces = CalculationLevel.GetInterfaces();
                foreach (Quaretix.InShop.Modules.InshopPaymentPluginInterface.IInshopPaymentPluginInterface iinterface in iinterfaces)
                {
                    
                    pluginOutput = iinterface.ReCalcPrices(CalculationLevel.PrimaryKey, pluginInputparams);
                    // Obsolete params reported by a plugin are merged into the module-wide
                    // dictionary, overwriting keys already there. Keys the plugin reports as used
                    // are then removed from that dictionary.
                    if (pluginOutput.ObsoleteParams != null)
                    {
                        object key;
                        foreach (object o in pluginOutput.ObsoleteParams.Keys)
                        {
                            key = o;
                            if (_BusinessCore.PriceModule.ObsoleteParams.ContainsKey(key))
                                _BusinessCore.PriceModule.ObsoleteParams[key] = pluginOutput.ObsoleteParams[key];
                            else _BusinessCore.PriceModule.ObsoleteParams.Add(key, pluginOutput.ObsoleteParams[key]);
                        }


                        if (pluginOutput.UsedParams != null)
                            foreach (object o in pluginOutput.UsedParams.Keys)
                            {
                                key = o;
                                if (_BusinessCore.PriceModule.ObsoleteParams.ContainsKey(key))
                                    _BusinessCore.PriceModule.ObsoleteParams.Remove(key);
                            }
                    }                    
                    Price.Value = pluginOutput.Price;
                    Price.ValueWithVat = pluginOutput.PriceWithVat;
                    pluginInputparams.Price = pluginOutput.Price;
                    pluginInputparams.PriceWithVat = pluginOutput.PriceWithVat;
                }

            }

            return Price;
        }
        /// <summary>
        /// ORDERROUNDING and PRODUCTROUNDING call CalcPrice.RoundPrice with false and true
        /// respectively, plus the calculator's RoundType; any other rounding type leaves the price
        /// unrounded. The price is changed in place and also returned.
        /// </summary>
        internal CalcPrice RoundPrice(PriceCalculationLevel CalculationLevelObject, CalcPrice Price)
        {
            switch (CalculationLevelObject.RoundingType)
            {
                case (int)global::Quaretix.InShop.Modules.PriceModule.CalcPrice.EnumRounding.ORDERROUNDING:
                    Price.RoundPrice(false, _RoundType);
                    break;
                case (int)global::Quaretix.InShop.Modules.PriceModule.CalcPrice.EnumRounding.PRODUCTROUNDING:
                    Price.RoundPrice(true, _RoundType);
                    break;
            }
            return Price;
        }

        

        //kontrola nakupni ceny
        private CalcPrice CheckForBuyingPrice(CalcPrice Price)
        {
            // Price is kept only when it compares strictly above the buying price. An equal or
            // lower price is replaced by a copy of the buying price, so later extra pays and
            // rounding do not alter _BuyingPrice.
            if (Price.ComparePrice(this._BuyingPrice) > 0)
                return Price;
            else
            {
                this._PriceType = EnumBasicPriceType.BUYINGPRICEWITHMINMARGIN;
                return this._BuyingPrice.Copy();
            }
        }

        /// <summary>
        /// Priority is the order of the discount types, which follows PriceModule.DiscountTypes.
        /// The first non-extra-pay type with an applicable discount wins, and null comes back when
        /// none has one.
        /// </summary>
        private Discount GetDiscountWithHighestPriority(DiscountType[] discountTypes)
        {
            Discount ReturnDiscount = null;
            for (int i = 0; i < discountTypes.Length; i++)
            {
                if (discountTypes[i].IDDiscountType < (int)EnumDiscountType.EXTRAPAY_1)
                {
                    ReturnDiscount = this._Discounts.GetApplicableDiscount((EnumDiscountType)(discountTypes[i].IDDiscountType));
                    if (ReturnDiscount != null) return ReturnDiscount;

                }
            }
            return ReturnDiscount;
        }

        /// <summary>
        /// The first applicable discount becomes the candidate, and each later one replaces it when
        /// CompareDiscount against the undiscounted value returns a negative number. Types with no
        /// applicable discount are skipped, and while there is no candidate yet, the search moves
        /// on to the next type.
        /// </summary>
        private Discount GetMaxDiscount(CalcPrice InitPrice, DiscountType[] discountTypes)
        {
            Discount ReturnDiscount = null;
            Discount TestDiscount;
            double retVal = InitPrice.Value;
            for (int i = 0; i < discountTypes.Length; i++)
                if (discountTypes[i].IDDiscountType < (int)EnumDiscountType.EXTRAPAY_1)
                {
                    if (ReturnDiscount == null)
                        ReturnDiscount = this._Discounts.GetApplicableDiscount((EnumDiscountType)(discountTypes[i].IDDiscountType));
                    else
                    {
                        TestDiscount = this._Discounts.GetApplicableDiscount((EnumDiscountType)(discountTypes[i].IDDiscountType));
                        if (TestDiscount != null)
                            if (ReturnDiscount.CompareDiscount(TestDiscount, retVal) < 0)
                                ReturnDiscount = TestDiscount;
                    }
                }

            return ReturnDiscount;
        }

        /// <summary>
        /// Returns a new array without null entries or extra-pay types and leaves the input as it
        /// is.
        /// </summary>
        private DiscountType[] GetEnabledDiscountForPriceListType(DiscountType[] discountTypes)
        {
            System.Collections.ArrayList ReturnVal = new System.Collections.ArrayList();

            for (int i = 0; i < discountTypes.Length; i++)
            {
                if ((discountTypes[i] != null) && (discountTypes[i].IDDiscountType < (int)EnumDiscountType.EXTRAPAY_1))
                {
                    ReturnVal.Add(discountTypes[i]);
                }
            }
            return (DiscountType[])ReturnVal.ToArray(typeof(DiscountType));
        }
       
        /// <summary>
        /// Each discount is worked out on MarkUpBase (the base price, or Price as it stood before
        /// any of them, as the level's apply-way says), and their sum is added once at the end, so
        /// they do not compound.
        /// </summary>
        private CalcPrice ApplyDiscounts(DiscountType[] discountTypes, CalcPrice Price, PriceCalculationLevel PriceCalculationlevel)
        {
            // Unlike ApplyDiscount, an unknown apply-way falls back to the base price here.
            CalcPrice MarkUpBase;
            switch (PriceCalculationlevel.DiscountApplyWayOnPrice)
            {
                case (int)EnumDiscountApplyWayOnPrice.BASEPRICE:
                    MarkUpBase = this._BasePrice;
                    break;
                case (int)EnumDiscountApplyWayOnPrice.LEVELPRICE:
                    MarkUpBase = Price;
                    break;
                default:
                    MarkUpBase = this._BasePrice;
                    break;

            }

            Discount tmpDiscount;
            CalcDiscount tmpCalcDiscount=null;
            // The accumulator is built from the calculator's own currency and VAT rate, not from
            // those of Price.
            CalcPrice CalcPriceOfDiscounts = new CalcPrice(this._BusinessCore, this._Currency, this._CountryVatRate);
            for (int i = 0; i < discountTypes.Length; i++)
                if (discountTypes[i].PrimaryKey < (int)EnumDiscountType.EXTRAPAY_1)
                {
                    tmpDiscount = _Discounts.GetApplicableDiscount((EnumDiscountType)(discountTypes[i].IDDiscountType));
                    if (tmpDiscount != null)
                    {
                        tmpCalcDiscount = MarkUpBase.ApplyDiscount(tmpDiscount, this._CountryVatRate);
                        CalcPriceOfDiscounts.Add(tmpCalcDiscount);

                        // Each discount is recorded and passed to the extra pays one at a time,
                        // just as in ApplyDiscount.
                        AddCalcDiscount(tmpCalcDiscount, (EnumCalculationLevel)PriceCalculationlevel.IDPriceCalculationLevel);
                    }
                }
            Price.Add(CalcPriceOfDiscounts);
            return Price;
        }

        /// <summary>
        /// Filters types by their DisableDiscounts lists, nulling disabled entries directly in the
        /// caller's array. Types are walked in order, and each one still present is kept and
        /// disables others, so earlier types take precedence. For example, with A, B, C where A
        /// disables C and B disables A, A is kept and nulls C, then B is kept, giving A, B.
        /// </summary>
        private DiscountType[] GetEnabledDiscount(DiscountType[] discountTypes)
        {
            System.Collections.ArrayList ReturnVal = new System.Collections.ArrayList();
            for (int i = 0; i < discountTypes.Length; i++)
            {
                if (discountTypes[i] != null)
                {
                    for (int y = 0; y < discountTypes.Length; y++)
                    {
                        if (discountTypes[y] != null && discountTypes[i].DisableDiscounts.DiscountIsDisabled(discountTypes[y].PrimaryKey))
                            discountTypes[y] = null;
                    }
                    ReturnVal.Add(discountTypes[i]);
                }
            }
            return (DiscountType[])ReturnVal.ToArray(typeof(DiscountType));
        }



        #endregion
        #region Mix with BusinessLayer.DiscountCollection

        /// <summary>
        /// Selects the discount types tied to this level by IDPriceCalculationLevel and keeps the
        /// PriceModule order, which is the order used for priority and for the sum.
        /// </summary>
        private DiscountType[] ReadDiscountsForCalculationLevel(PriceCalculationLevel CalculationLevelObject)
        {
            System.Collections.ArrayList ReturnVal = new System.Collections.ArrayList();

            for (int i = 0; i < _BusinessCore.PriceModule.DiscountTypes.Count; i++)
            {
                if (_BusinessCore.PriceModule.DiscountTypes[i].IDPriceCalculationLevel == CalculationLevelObject.IDPriceCalculationLevel)
                {
                        ReturnVal.Add(_BusinessCore.PriceModule.DiscountTypes[i]);
                }
            }
            return (DiscountType[])ReturnVal.ToArray(typeof(DiscountType));
        }
        #endregion

    }
}
