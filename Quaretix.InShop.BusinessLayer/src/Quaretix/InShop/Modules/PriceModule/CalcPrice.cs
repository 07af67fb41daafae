/*
 * Holds a price as a net and a gross amount with its currency and VAT rate, and does the price
 * arithmetic on it: currency exchange through root exchange rates, moving between VAT rates,
 * discounts, rounding to currency steps, and adding or subtracting other prices. Amounts use
 * int.MinValue to mark an unset value, which most operations either skip or fill from the other
 * side. Methods that take another CalcPrice first Copy it and bring the copy to this currency, so
 * the argument itself stays unchanged. GetValue reads nested public properties by a dotted name.
 */
using System;

namespace Quaretix.InShop.Modules.PriceModule
{
    public class CalcPrice : IInShopItem
    {
        /// <summary>
        /// Used for the active currency when no price is given, for the active VAT country in
        /// CalculatePricesForVat, and passed on to copies and discounts.
        /// </summary>
        private BusinessLayer.BusinessCore _BusinessCore;

        /// <summary>
        /// int.MinValue marks an unset side; comparing a double with it is exact because the int
        /// converts without loss. The first constructor leaves both amounts at 0, not unset.
        /// </summary>
        private double _Value;
        private double _ValueWithVat;
        private BusinessLayer.Currency _Currency;
        private BusinessLayer.CountryVATRate _CountryVatRate;

        /// <summary>
        /// Walks a dotted path from this object, so "Currency.IDCurrency" reads Currency and then
        /// its IDCurrency. Empty segments are dropped and each is trimmed; a null at any step ends
        /// the walk with null, as does a name with no segments. A null Name throws from Split.
        /// </summary>
        public object GetValue(string Name)
        {
            char[] lSplitor = { '.' };
            string[] lPropNames = Name.Split(lSplitor, StringSplitOptions.RemoveEmptyEntries);
            string lPropName = string.Empty;
            object lObj = this;
            object lRes = null;

            for (int i = 0; i < lPropNames.Length; i++)
            {
                lPropName = lPropNames[i].Trim();
                lRes = GetObject(lObj, lPropName);
                if (lRes == null)
                    break;
                lObj = lRes;
            }

            return lRes;
        }

        /// <summary>
        /// Finds a public instance property by name, ignoring case, and reads it; a missing or
        /// write-only property, an indexer, or any exception from the lookup or getter, such as an
        /// ambiguous match, gives null.
        /// </summary>
        private object GetObject(object parentObject, string name)
        {
            object Result = null;

            try
            {
                System.Type lType = parentObject.GetType();
                System.Reflection.PropertyInfo lProp =
                    lType.GetProperty(name,
                                      System.Reflection.BindingFlags.IgnoreCase |
                                      System.Reflection.BindingFlags.Instance |
                                      System.Reflection.BindingFlags.Public);
                if (lProp != null)
                    if (lProp.CanRead)
                        Result = lProp.GetValue(parentObject, null);
            }
            catch (System.Exception)
            {
            }
            return Result;
        }


        // Hodnota bez DPH v Aktualni mene
        public double Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        // Hodnota s DPH v Aktualni mene
        public double ValueWithVat
        {
            get { return _ValueWithVat; }
            set { _ValueWithVat = value; }
        }

        // Aktualni mena
        public BusinessLayer.Currency Currency
        {
            get { return _Currency; }
        }

        // DPH, se kterym se v aktualnim pricelevelu pracuje
        public BusinessLayer.CountryVATRate CountryVatRate
        {
            get { return _CountryVatRate; }
            set { _CountryVatRate = value; }
        }

        // ocekava, ze vstupni promene uz jsou konvertovany na aktualni menu a aktualni dph
        public CalcPrice(BusinessLayer.BusinessCore inBusinessCore, BusinessLayer.Currency inCurrency, BusinessLayer.CountryVATRate inCountryVatRate)
        {
            _BusinessCore = inBusinessCore;
            _Currency = inCurrency;
            _CountryVatRate = inCountryVatRate;
        }

        /// <summary>
        /// Amounts and currency come from inPrice; without one the price starts at 0 in the active
        /// currency. The VAT rate is always the one passed in.
        /// </summary>
        public CalcPrice(BusinessLayer.BusinessCore inBusinessCore, BusinessLayer.Price inPrice, BusinessLayer.CountryVATRate inCountryVatRate)
        {
            if (inPrice != null)
            {
                _Value = inPrice.Value;
                _ValueWithVat = inPrice.ValueWithVat;
                _Currency = inPrice.Currency;
            }
            else
            {
                _Value = 0;
                _ValueWithVat = 0;
                _Currency = inBusinessCore.PriceModule.ActiveCurrency;
            }
            _CountryVatRate = inCountryVatRate;
            _BusinessCore = inBusinessCore;
        }

        // vytvori kopii sebe sama se vsemi hodnotami
        public CalcPrice Copy()
        {
            // The copy shares the same Currency and CountryVATRate objects; only the amounts are
            // its own.
            CalcPrice Res = new CalcPrice(_BusinessCore, _Currency, _CountryVatRate);
            Res.Value = Value;
            Res.ValueWithVat = ValueWithVat;
            return Res;
        }

        public void ExchangeCurrency(BusinessLayer.Currency inCurrency)
        {
            if (Currency.IDCurrency != inCurrency.IDCurrency)
            {
                // An unset root rate counts as 1.0. The amount goes through the root currency: 100
                // at a local rate of 25 into a currency with rate 1 becomes 2500, rounded to two
                // decimals.
                double LocalRootCurrencyExchangeRate = (Currency.RootCurrencyExchangeRate == int.MinValue ? 1.0 : Currency.RootCurrencyExchangeRate);
                double NewRootCurrencyExchangeRate = (inCurrency.RootCurrencyExchangeRate == int.MinValue ? 1.0 : inCurrency.RootCurrencyExchangeRate);

                if (Value != int.MinValue)
                    Value = System.Math.Round(Value * LocalRootCurrencyExchangeRate / NewRootCurrencyExchangeRate * 100) / 100;
                if (ValueWithVat != int.MinValue)
                    ValueWithVat = System.Math.Round(ValueWithVat * LocalRootCurrencyExchangeRate / NewRootCurrencyExchangeRate * 100) / 100;
                _Currency = inCurrency;
            }
        }

        public static double ExchangeCurrency(BusinessLayer.Currency OldCurrency, BusinessLayer.Currency NewCurrency, double Price)
        {
            // Gives int.MinValue for an unset price; unlike the instance method it rounds to three
            // decimals and compares no currency IDs, so equal currencies still round the price.
            double Result = int.MinValue;

            double LocalOldRootCurrencyExchangeRate = (OldCurrency.RootCurrencyExchangeRate == int.MinValue ? 1.0 : OldCurrency.RootCurrencyExchangeRate);
            double LocalNewRootCurrencyExchangeRate = (NewCurrency.RootCurrencyExchangeRate == int.MinValue ? 1.0 : NewCurrency.RootCurrencyExchangeRate);

            if (Price != int.MinValue)
                Result = System.Math.Round(Price * LocalOldRootCurrencyExchangeRate / LocalNewRootCurrencyExchangeRate * 1000) / 1000;

            return Result;
        }

        public static double ExchangeCurrency(double Price, double Rate)
        {
            // Divides by Rate and rounds to three decimals, e.g. 10 at rate 4 gives 2.5; a zero
            // Rate gives an infinite or NaN result.
            double Result = int.MinValue;

            if (Price != int.MinValue)
                Result = System.Math.Round(Price / Rate * 1000) / 1000;

            return Result;
        }

        // vstupni sleva se vzdy zadava proti danni Currency
        public CalcDiscount ApplyDiscount(BusinessLayer.Discount inDiscount, BusinessLayer.CountryVATRate DefaultCountryVatRate)
        {
            // Stays null for a null discount and for one outside its validity window.
            CalcDiscount CalcDiscount = null;
            if (inDiscount != null)
            {
                // ValidSince must lie before the current moment, while ValidThru is compared with
                // today's date, so a discount ending today holds all day; a ValidThru of
                // DateTime.MinValue means open-ended.
                if (DateTime.Now > inDiscount.ValidSince && (inDiscount.ValidThru == DateTime.MinValue || inDiscount.ValidThru >= DateTime.Now.Date))
                {
                    if (inDiscount.IsAbsolute)
                    {
                        // An absolute discount is given in the default currency at
                        // DefaultCountryVatRate; its negated amounts are moved to this price's VAT
                        // rate first and only then exchanged into this price's currency.
                        CalcDiscount = new CalcDiscount(this._BusinessCore, _BusinessCore.PriceModule.DefaultCurrency, DefaultCountryVatRate, inDiscount);

                        // Unset amounts stay int.MinValue so CalculatePricesForVat can fill the
                        // missing side.
                        CalcDiscount._Value = (inDiscount.Value == int.MinValue ? int.MinValue : -inDiscount.Value);
                        CalcDiscount.ValueWithVat = (inDiscount.ValueWithVat == int.MinValue ? int.MinValue : -inDiscount.ValueWithVat);

                        CalcDiscount.CalculatePricesForVat(_CountryVatRate);
                        CalcDiscount.ExchangeCurrency(_Currency);
                    }
                    else
                    {
                        // A percentage discount is a negative share of this price: net 200 with a
                        // discount Value of 15 gives -30, and the same percentage applies to the
                        // gross. A side unset here stays 0 in the discount.
                        CalcDiscount = new CalcDiscount(this._BusinessCore, _Currency, _CountryVatRate, inDiscount);

                        if (Value != int.MinValue)
                            CalcDiscount.Value = -(Value * (inDiscount.Value * 0.01));

                        if (ValueWithVat != int.MinValue)
                            CalcDiscount.ValueWithVat = -(ValueWithVat * (inDiscount.Value * 0.01));
                    }
                }
            }
            else
                CalcDiscount = null;

            return CalcDiscount;
        }

        // prepocita _Value a _ValueWithVat na info o inCountryVatRate
        // pouziva se pri konverzi produktovych na objdnaavkoveho info
        // pokud je jedna hodnota NULL, dopocte se
        // pokud jsou obe hodnoty vyplnene, prepocitaji se na info, vypocet je zavisly na tom, jakym smerem se konvertuje
        // pokud je obe jsou NULL, NEchovaji se
        public void CalculatePricesForVat(BusinessLayer.CountryVATRate inCountryVatRate)
        {
            // Net is set: a missing gross is derived from it; otherwise the gross is moved to the
            // new rate and net stays, e.g. gross 110 at 10% becomes 121 at 21%. With a null target
            // a missing gross copies net.
            if (Value != int.MinValue)
            {
                if (inCountryVatRate == null)
                {
                    if (ValueWithVat == int.MinValue)
                        ValueWithVat = Value;
                }
                else
                {
                    if (ValueWithVat == int.MinValue)
                        ValueWithVat = Value * (1 + inCountryVatRate.Rate * 0.01);
                    else
                    {
                        // With the same rate ID and both sides set, nothing changes; a null
                        // current rate counts as 0%.
                        if (CountryVatRate == null || CountryVatRate.IDVATRate != inCountryVatRate.IDVATRate || ValueWithVat == int.MinValue)
                            ValueWithVat = ValueWithVat * (1 + inCountryVatRate.Rate * 0.01) / (1 + (CountryVatRate == null ? 0 : (CountryVatRate.Rate * 0.01)));
                    }
                }
            }
            else
            {
                // Only gross is set: a null target copies it to net, and at an unchanged rate net
                // is derived, e.g. 121 at 21% gives 100. When both sides are unset only the rate
                // changes.
                if (ValueWithVat != int.MinValue)
                {
                    if (inCountryVatRate == null)
                    {
                        Value = ValueWithVat;
                    }
                    else
                    {
                        if (CountryVatRate != null && CountryVatRate.IDVATRate == inCountryVatRate.IDVATRate)
                            Value = ValueWithVat / (1 + CountryVatRate.Rate * 0.01);
                        else
                        {
                            // Here gross is first moved to the new rate, then net is derived using
                            // the factor of the new rate rounded to 4 decimals.
                            ValueWithVat = ValueWithVat * (1 + inCountryVatRate.Rate * 0.01) / (1 + (CountryVatRate == null ? 0 : (CountryVatRate.Rate * 0.01)));
                            // Gross 121 at 21% gives the factor 0.8264 and net 99.9944, not 100.
                            Value = ValueWithVat * System.Math.Round(1 / (1 + inCountryVatRate.Rate * 0.01), 4);
                        }
                    }
                }
            }

            // The rate is stored last; a null target is replaced by a new CountryVATRate for the
            // active VAT country, so CountryVatRate is not null after this call.
            _CountryVatRate = inCountryVatRate;
            if (_CountryVatRate == null)
                _CountryVatRate = new BusinessLayer.CountryVATRate(_BusinessCore, _BusinessCore.PriceModule.ActiveVatCountry);
        }

        public double ComparePrice(CalcPrice inPrice)
        {
            // Works on a copy brought to this currency and VAT rate; the result is this net minus
            // the other's, positive when this price is higher.
            CalcPrice CalcPrice = inPrice.Copy();
            CalcPrice.ExchangeCurrency(_Currency);
            CalcPrice.CalculatePricesForVat(CountryVatRate);

            return Value - CalcPrice.Value;
        }

        public void CalculatePriceForCountry(BusinessLayer.Country inCountry)
        {
            // Runs only when the current rate has a country that differs from inCountry; the
            // target country's rate with the same IDVATRate is used, and a null lookup is handled
            // as a null rate.
            if (_CountryVatRate != null && _CountryVatRate.Country != null && !(_CountryVatRate.Country.Compare(inCountry)))
            {
                BusinessLayer.CountryVATRate Cvr = inCountry.CountryVATRates.FindValueByVATRate(_CountryVatRate.IDVATRate);
                CalculatePricesForVat(Cvr);
            }
        }

        public void Multiply(double Multiplier)
        {
            if (_Value != int.MinValue)
                Value = Value * Multiplier;
            if (_ValueWithVat != int.MinValue)
                ValueWithVat = ValueWithVat * Multiplier;
        }

        public void RoundPrice(bool isProductPrice, EnumRoundType roundType)
        {
            // The step is the currency's product or order rounding setting; unset sides and a step
            // of 0 or less keep their values.
            double rounding = (isProductPrice) ? _Currency.RoundProductPrice : _Currency.RoundOrderPrice;
            _Value = RoundValue(_Value, roundType, rounding);
            _ValueWithVat = RoundValue(_ValueWithVat, roundType, rounding);
        }

        public static double RoundPrice(bool isProductPrice, EnumRoundType roundType, BusinessLayer.Currency currency, double Value)
        {
            double rounding = (isProductPrice) ? currency.RoundProductPrice : currency.RoundOrderPrice;
            return RoundValue(Value, roundType, rounding);
        }

        public void RoundPrice(EnumRoundType roundType, BusinessLayer.PriceCalculationLevel calcLevel)
        {
            // NOTROUNDING and any other value leave the price unrounded.
            switch (calcLevel.RoundingType)
            {
                case (int)EnumRounding.ORDERROUNDING:
                    this.RoundPrice(false, roundType);
                    break;
                case (int)EnumRounding.PRODUCTROUNDING:
                    this.RoundPrice(true, roundType);
                    break;
            }
        }

        /// <summary>
        /// Adds per side; an unset side takes the given value, and an unset argument leaves the
        /// side as it is.
        /// </summary>
        public void AddValues(double value, double valueWithVat)
        {
            if (value != int.MinValue)
            {
                if (Value != int.MinValue)
                    Value += value;
                else
                    Value = value;
            }

            if (valueWithVat != int.MinValue)
            {
                if (ValueWithVat != int.MinValue)
                    ValueWithVat += valueWithVat;
                else
                    ValueWithVat = valueWithVat;
            }
        }

        /// <summary>
        /// Gives the rounded gross without storing it.
        /// </summary>
        public double RoundPriceWithValue(bool isProductPrice, EnumRoundType roundType)
        {
            double rounding = (isProductPrice) ? _Currency.RoundProductPrice : _Currency.RoundOrderPrice;
            return RoundValue(_ValueWithVat, roundType, rounding);
        }

        public static double RoundValue(double inValue, EnumRoundType roundType, double Rounding)
        {
            double res = inValue;
            // Rounds to a multiple of Rounding: 101.2 with step 5 gives 105 for CEILING and 100
            // otherwise. The 1e-12 nudge keeps a quotient such as 20.0000000000001 from float
            // error off the next step. Math.Round rounds halves to even, so 102.5 gives 100.
            if (res != int.MinValue && Rounding > 0)
            {
                switch (roundType)
                {
                    case (EnumRoundType.CEILING):
                        res = System.Math.Ceiling((res / Rounding) - 0.000000000001) * Rounding;
                        break;
                    case (EnumRoundType.FLOOR):
                        res = System.Math.Floor((res / Rounding) + 0.000000000001) * Rounding;
                        break;
                    default:
                        res = System.Math.Round(res / Rounding) * Rounding;
                        break;
                }
            }

            return res;
        }

        /// <summary>
        /// Same rounding, but the final product runs in decimal, so 3 × 0.1 gives 0.3 rather than
        /// 0.30000000000000004. Quotients outside decimal range use double without the nudge, and
        /// an unknown roundType leaves the value unchanged, unlike RoundValue.
        /// </summary>
        public static double RoundValueEx(double inValue, EnumRoundType roundType, double Rounding)
        {
            double res = inValue;
            if (res != int.MinValue && Rounding > 0)
            {
                double value = res / Rounding;
                if (value <= (double)Decimal.MaxValue && value >= (double)Decimal.MinValue)
                {
                    switch (roundType)
                    {
                        case (EnumRoundType.CEILING):
                            res = (double)((decimal)Math.Ceiling(value - 0.000000000001) * (decimal)Rounding);
                            break;
                        case (EnumRoundType.FLOOR):
                            res = (double)((decimal)Math.Floor(value + 0.000000000001) * (decimal)Rounding);
                            break;
                        case (EnumRoundType.ROUND):
                            res = (double)((decimal)Math.Round(value, 0) * (decimal)Rounding);
                            break;
                    }
                }
                else
                {
                    switch (roundType)
                    {
                        case (EnumRoundType.CEILING):
                            res = Math.Ceiling(value) * Rounding;
                            break;
                        case (EnumRoundType.FLOOR):
                            res = Math.Floor(value) * Rounding;
                            break;
                        case (EnumRoundType.ROUND):
                            res = Math.Round(value, 0) * Rounding;
                            break;
                    }
                }
            }

            return res;
        }

        public void Minus(CalcPrice inPrice)
        {
            // Works on a copy brought to this currency and VAT rate; an unset side in the argument
            // leaves this side as it is.
            if (inPrice != null)
            {
                CalcPrice CalcPrice = inPrice.Copy();
                CalcPrice.ExchangeCurrency(_Currency);
                CalcPrice.CalculatePricesForVat(_CountryVatRate);

                if (_Value == int.MinValue)
                    _Value = CalcPrice._Value;
                else if (CalcPrice.Value != int.MinValue)
                    _Value -= CalcPrice.Value;

                if (_ValueWithVat == int.MinValue)
                    _ValueWithVat = CalcPrice.ValueWithVat;
                else if (CalcPrice._ValueWithVat != int.MinValue)
                    _ValueWithVat -= CalcPrice.ValueWithVat;
            }
        }

        public void Add(CalcPrice inPrice)
        {
            if (inPrice != null)
            {
                CalcPrice CalcPrice = inPrice.Copy();
                CalcPrice.ExchangeCurrency(_Currency);
                // The copy keeps its own VAT rate: this only fills a missing side under that rate
                // and does not move it to this price's rate, as Minus does.
                CalcPrice.CalculatePricesForVat(CalcPrice.CountryVatRate);

                if (_Value == int.MinValue)
                    _Value = CalcPrice._Value;
                else if (CalcPrice.Value != int.MinValue)
                    _Value += CalcPrice.Value;

                if (_ValueWithVat == int.MinValue)
                    _ValueWithVat = CalcPrice.ValueWithVat;
                else if (CalcPrice._ValueWithVat != int.MinValue)
                    _ValueWithVat += CalcPrice.ValueWithVat;
            }
        }

        public enum EnumRoundType
        {
            CEILING = 1,
            FLOOR = 2,
            ROUND = 3,
        }

        /// <summary>
        /// Compared with PriceCalculationLevel.RoundingType to choose the rounding step.
        /// </summary>
        public enum EnumRounding
        {
            NOTROUNDING = 0,
            PRODUCTROUNDING = 1,
            ORDERROUNDING = 2,
        }
    }
}
