/*
 * Currency business object: each persisted field lives in a CurrencyAttributes instance, and the
 * per-language texts (Name, Description) live in a LanguageDependant object that falls back to
 * default-language attributes. Price formatting works in two stages. The public format methods
 * first read three format strings from the BusinessCore container, keyed by this currency's
 * primary key. On a miss they load one setting from the CURRENCYFORMATS section, split it into an
 * integer format, a decimal format and a composite "number plus symbol" format, and store all
 * three back into the container. Dual-currency formatting follows the same path under separate
 * DUALCURRENCY_* keys, and saving writes the language texts before the currency's own attributes.
 */
namespace Quaretix.InShop.BusinessLayer
{
    using System;

    using Quaretix.InShop.MicroCore;
    using Quaretix.InShop.MicroCore.Catalogue.Prices;


    /// <summary>
    /// Equality compares only IDCurrency, so two instances loaded separately for the same currency
    /// are equal.
    /// </summary>
    public class Currency : ISObjectBase, IEquatable<Currency>
    {
        /// Konstanty pro cache
        private const string FORMAT_CURRENCY_SECTION = "CURRENCYFORMATS";
        private const string FORMAT_PRICE_SECTION = "PRICE";
        /// Promenne pro jiz nacitane objekty
        private LanguageDependant _LanguageDependant;
        /// Atributy pro objekt
        private Quaretix.InShop.MicroCore.Catalogue.Prices.CurrencyAttributes _Attributes = new Quaretix.InShop.MicroCore.Catalogue.Prices.CurrencyAttributes();
        private PaymentMethodCollection _PaymentMethods;
        private PriceCollection _Prices;
        private ProductCollection _Products;
        /// <summary>
        /// Cached dual currency, resolved from IDDualCurrency by the DualCurrency getter.
        /// </summary>
        private Currency _DualCurrency = null;
        private LanguageCollection _Languages;
        /// <summary>
        /// Null means either not yet resolved or not loadable, so the DefaultLangAttrs getter
        /// retries the lookup on every access while it stays null.
        /// </summary>
        private LanguageAttrs _DefaultLangAttrs = null;

        public Currency(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { } // const

        /// <summary>
        /// When the base reports INSERTED there is no stored language record to load, so a fresh
        /// LanguageDependant is created; SaveAttrs later saves it and links its ID.
        /// </summary>
        public Currency(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) : base(14, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing) // const
        {
            if (_SaveState == EnumSaveState.INSERTED)
                _LanguageDependant = new LanguageDependant(inBusinessCore);
        }
        
        public Currency(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { } // const

        /// <summary>
        /// The LanguageDependant is created at once, so the Name/Description setters and SaveAttrs
        /// have an object to write into before the first save.
        /// </summary>
        public Currency(BusinessCore inBusinessCore) : base((int)ISObjectTypeEnum.CURRENCY, inBusinessCore) // const
        {
            _LanguageDependant = new LanguageDependant(inBusinessCore);// const
        }

        /// <summary>
        /// Unlike the other getters, this one skips CheckAttributes and returns the raw key, which
        /// Equals relies on.
        /// </summary>
        public int IDCurrency { get { return _Attributes.IDCurrency; } } // prop
        [ExchangeAttrs(true)]
        public string Code
        {
            // Each getter calls CheckAttributes with its own property name before reading the
            // field. Each setter passes the old and new value through SetAttrribute and stores
            // what it returns.
            get { CheckAttributes("Code"); return _Attributes.Code; }
            set { _Attributes.Code = SetAttrribute(_Attributes.Code, value); }
        } // prop
        [ExchangeAttrs(true)]
        public string DualPriceFormat
        {
            get { CheckAttributes("DualPriceFormat"); return _Attributes.DualPriceFormat; }
            set { _Attributes.DualPriceFormat = SetAttrribute(_Attributes.DualPriceFormat, value); }
        } // prop
        [ExchangeAttrs(true)]
        public double RoundProductPrice
        {
            get { CheckAttributes("RoundProductPrice"); return _Attributes.RoundProductPrice; }
            set { _Attributes.RoundProductPrice = SetAttrribute(_Attributes.RoundProductPrice, value); }
        } // prop
        [ExchangeAttrs(true)]
        public double RoundOrderPrice
        {
            get { CheckAttributes("RoundOrderPrice"); return _Attributes.RoundOrderPrice; }
            set { _Attributes.RoundOrderPrice = SetAttrribute(_Attributes.RoundOrderPrice, value); }
        } // prop
        [ExchangeAttrs(true)]
        public string CurrencyFormat
        {
            get { CheckAttributes("CurrencyFormat"); return _Attributes.CurrencyFormat; }
            set { _Attributes.CurrencyFormat = SetAttrribute(_Attributes.CurrencyFormat, value); 
                // The new value is stored first, then the three cached primary formats are
                // evicted, so the next FormatPrice call rebuilds them from the new format name
                // instead of reusing the old strings.
                _BusinessCore.RemoveObjectFromContainer(this.PrimaryKey.ToString(), "CURRENCY_INTPRICEFORMAT", this.GetType());
                _BusinessCore.RemoveObjectFromContainer(this.PrimaryKey.ToString(), "CURRENCY_DECIMALFORMAT", this.GetType());
                _BusinessCore.RemoveObjectFromContainer(this.PrimaryKey.ToString(), "CURRENCY_PRICEWITHCURRENCYFORMAT", this.GetType());
            }
        } // prop
        [ExchangeAttrs(true)]
        public string Symbol
        {
            get { CheckAttributes("Symbol"); return _Attributes.Symbol; }
            set { _Attributes.Symbol = SetAttrribute(_Attributes.Symbol, value); }
        } // prop
        [ExchangeAttrs(true)]
        public bool IsRoot
        {
            get { CheckAttributes("IsRoot"); return _Attributes.IsRoot; }
            set
            {
                _Attributes.IsRoot = SetAttrribute(_Attributes.IsRoot, value);
                // The currency list is refreshed after the root flag changes. Any exception from
                // the refresh is swallowed, so the setter itself does not fail because of it.
                try { _BusinessCore.PriceModule.RefreshCurrencies(); } catch (Exception) { }
            }
        } // prop
        [ExchangeAttrs(true)]
        public double RootCurrencyExchangeRate
        {
            get { CheckAttributes("RootCurrencyExchangeRate"); return _Attributes.RootCurrencyExchangeRate; }
            set { _Attributes.RootCurrencyExchangeRate = SetAttrribute(_Attributes.RootCurrencyExchangeRate, value); }
        } // prop

        /// <summary>
        /// Read-only here; SaveAttrs fills it with the new LanguageDependant's ID when the currency
        /// is first inserted.
        /// </summary>
        public int IDLanguageDependant { get { CheckAttributes("IDLanguageDependant"); return _Attributes.IDLanguageDependant; } } // prop
        [ExchangeAttrs(true)]
        public int IDDualCurrency
        {
            get { CheckAttributes("IDDualCurrency"); return _Attributes.IDDualCurrency; }
            set { _Attributes.IDDualCurrency = SetAttrribute(_Attributes.IDDualCurrency, value); }
        } // prop
        [ExchangeAttrs(true)]
        public double DualCurrencyRate
        {
            get { CheckAttributes("DualCurrencyRate"); return _Attributes.DualCurrencyRate; }
            set { _Attributes.DualCurrencyRate = SetAttrribute(_Attributes.DualCurrencyRate, value); }
        } // prop
        [ExchangeAttrs(true)]
        public double DualRoundProductPrice
        {
            get { CheckAttributes("DualRoundProductPrice"); return _Attributes.DualRoundProductPrice; }
            set { _Attributes.DualRoundProductPrice = SetAttrribute(_Attributes.DualRoundProductPrice, value); }
        } // prop
        [ExchangeAttrs(true)]
        public double DualRoundOrderPrice
        {
            get { CheckAttributes("DualRoundOrderPrice"); return _Attributes.DualRoundOrderPrice; }
            set { _Attributes.DualRoundOrderPrice = SetAttrribute(_Attributes.DualRoundOrderPrice, value); }
        } // prop
        [ExchangeAttrs(true)]
        public string DualCurrencyFormat
        {
            get { CheckAttributes("DualCurrencyFormat"); return _Attributes.DualCurrencyFormat; }
            set { _Attributes.DualCurrencyFormat = SetAttrribute(_Attributes.DualCurrencyFormat, value); }
        } // prop
        [ExchangeAttrs(true)]
        public short DualCurrencyRoundType
        {
            get { CheckAttributes("DualCurrencyRoundType"); return _Attributes.DualCurrencyRoundType; }
            set { _Attributes.DualCurrencyRoundType = SetAttrribute(_Attributes.DualCurrencyRoundType, value); }
        } // prop

        /// <summary>
        /// GetPropertyValue receives the current cached object and the stored ID, and its result
        /// replaces the cache field on every read.
        /// </summary>
        public LanguageDependant LanguageDependant { get { return _LanguageDependant = (LanguageDependant)GetPropertyValue("LanguageDependant", _LanguageDependant, IDLanguageDependant); } } // prop
        [ExchangeAttrs(true)]
        public Currency DualCurrency
        {
            get { return _DualCurrency = (Currency)GetPropertyValue("DualCurrency", _DualCurrency, IDDualCurrency); }
            // SetProperty updates both the cached object and IDDualCurrency through the ref.
            // Assigning null passes int.MinValue as the ID.
            set { _DualCurrency = (Currency)SetProperty(_DualCurrency, value, ref _Attributes.IDDualCurrency,
                (value != null ? value.IDCurrency : int.MinValue)); }
        } // prop
        private PaymentMethodCollection PaymentMethods { get { return _PaymentMethods; } } // prop
        private PriceCollection Prices { get { return _Prices; } } // prop
        private ProductCollection Products { get { return _Products; } } // prop
        private LanguageCollection Languages { get { return _Languages; } set { _Languages = value; } } // prop

        protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes { get { return _Attributes; } } // prop

        protected override BaseModule Get_Module() { return _BusinessCore.MicroCore.Catalogue.Prices.Currency; } // ovrd

        protected override void SaveAttrs(bool CheckVersion) // ovrd
        {
            // The language record is saved before the base attributes. On insert its freshly
            // assigned ID is copied into _Attributes, so the currency row is written with the
            // link; reversing the order would write the row before the ID is known.
            if (_LanguageDependant != null)
            {
                _LanguageDependant.Save(CheckVersion);
                if (_SaveState == EnumSaveState.INSERTED)
                    _Attributes.IDLanguageDependant = _LanguageDependant.IDLanguageDependant;
            }

            base.SaveAttrs(CheckVersion);
        }

        protected override EnumSaveState GetPropertiesState() // ovrd
        {
            EnumSaveState State = base.GetPropertiesState();

            // Any change reported for the language object turns the whole state into UPDATED,
            // whatever the base returned. For example, UNCHANGED from the base plus an edited
            // language record gives UPDATED.
            State = (WriteSinglePropertyToSaveInfos(_LanguageDependant, "LanguageDependant") == EnumSaveState.UNCHANGED ? State : EnumSaveState.UPDATED);

            return State;
        }

        [ExchangeAttrs(true, "LanguageDependant", "LanguageDependant")]
        public LanguageAttrsCollection LanguageAttrs { get { return (LanguageAttrsCollection)LanguageDependant.LanguageAttrs; } } // prop

        public LanguageAttrs SelectedLangAttrs { get { return LanguageDependant.SelectedLangAttrs; } } // prop
        /// <summary>
        /// Retrieve or Set Custom name for Currency in current LanguageCore being Indexed to
        /// </summary>
        public string Name
        {
            // Fallback chain: the selected language's name, then the default language's name, then
            // null. Reaching DefaultLangAttrs can throw when no default language is configured.
            get { if (SelectedLangAttrs != null) return SelectedLangAttrs.Name; /*const*/ else if (DefaultLangAttrs != null) return DefaultLangAttrs.Name; /*const*/ else return null; /*const*/ }
            // If no attributes are selected, a set is added for the active language first. The
            // following write dereferences SelectedLangAttrs again, so that call must leave a
            // non-null selection.
            set { if (SelectedLangAttrs == null)/*const*/ LanguageDependant.AddLanguageAttrs(_BusinessCore.ActiveLanguage); SelectedLangAttrs.Name = value; /*const*/ }
        } // prop

        /// <summary>
        /// Prefills values to the new item.
        /// </summary>
        public override void PrefillValues() // vrtl
        {
          // Calls this class's AddLanguageAttrs, which reuses an existing entry for the language
          // instead of adding a second one.
          if (_BusinessCore.ActiveLanguage != null)  AddLanguageAttrs(_BusinessCore.ActiveLanguage);          
        }

        /// <summary>
        /// Retrieve or Set Custom description for Currency in current LanguageCore being Indexed to
        /// </summary>
        public string Description
        {
            // Same fallback chain as Name.
            get { if (SelectedLangAttrs != null) return SelectedLangAttrs.Description; /*const*/ else if (DefaultLangAttrs != null) return DefaultLangAttrs.Description; /*const*/ else return null; /*const*/ }
            // Same add-then-write sequence as the Name setter.
            set { if (SelectedLangAttrs == null)/*const*/ LanguageDependant.AddLanguageAttrs(_BusinessCore.ActiveLanguage); SelectedLangAttrs.Description = value; /*const*/ }
        } // prop

        /// <summary>
        /// Linear scan by IDLanguage returns the existing entry, so this method never adds two
        /// entries for one language. Only when none matches is a new LanguageAttrs created and
        /// appended.
        /// </summary>
        public LanguageAttrs AddLanguageAttrs(Language Language)
        {

            for (int i = 0; i < LanguageAttrs.Count; i++)
            {
                if (LanguageAttrs[i].IDLanguage == Language.IDLanguage)
                    return LanguageAttrs[i];
            }

            LanguageAttrs attr = new LanguageAttrs(_BusinessCore, LanguageDependant, Language, true); // const
            LanguageAttrs.Add(attr);
            return attr;

        }

        public string DefaultNameCS { get { return LanguageDependant.DefaultNameCS; } set { LanguageDependant.DefaultNameCS = value; } } // prop
        public string DefaultNameSK { get { return LanguageDependant.DefaultNameSK; } set { LanguageDependant.DefaultNameSK = value; } } // prop
        public string DefaultNameEN { get { return LanguageDependant.DefaultNameEN; } set { LanguageDependant.DefaultNameEN = value; } } // prop
        public string DefaultNameDE { get { return LanguageDependant.DefaultNameDE; } set { LanguageDependant.DefaultNameDE = value; } } // prop
        /// <summary>
        /// The result comes from the cached or freshly loaded primary format strings. Any exception
        /// along the way yields the plain "price symbol" text instead of propagating.
        /// </summary>
        public string FormatPrice(double Price)
        {

            try
            {
                // int.MinValue serves as an "unset" price and is formatted as 0.
                if (Price == int.MinValue)
                    Price = 0;

                string IntPriceFormat = null; string DecimalFormat = null; string PriceWithCurrencyFormat = null;
                object o = _BusinessCore.GetObjectFromContainer(this.PrimaryKey.ToString(), "CURRENCY_INTPRICEFORMAT", this.GetType());
                if (o != null && o is string)
                    IntPriceFormat = o.ToString();

                o = _BusinessCore.GetObjectFromContainer(this.PrimaryKey.ToString(), "CURRENCY_DECIMALFORMAT", this.GetType());
                if (o != null && o is string)
                    DecimalFormat = o.ToString();

                o = _BusinessCore.GetObjectFromContainer(this.PrimaryKey.ToString(), "CURRENCY_PRICEWITHCURRENCYFORMAT", this.GetType());
                if (o != null && o is string)
                    PriceWithCurrencyFormat = o.ToString();

                // If any one of the three cached strings is missing, all three are reloaded
                // together. If the global setting itself is missing, the refs keep whatever was
                // cached or null, and formatting may then fall to the catch.
                if (IntPriceFormat == null || DecimalFormat == null || PriceWithCurrencyFormat == null)
                {
                    ReadFormatPriceSetting(ref IntPriceFormat, ref DecimalFormat, ref PriceWithCurrencyFormat);
                }

                return FormatPrice(Price, IntPriceFormat, DecimalFormat, PriceWithCurrencyFormat);
            }
            catch (Exception)
            {
                // Fallback uses the default double ToString, for example "12.5" followed by a
                // space and the symbol.
                return Price.ToString() + " " + this.Symbol;
            }
        }

        /// <summary>
        /// Mirrors FormatPrice but uses the DUALCURRENCY_* cache keys and the dual setting. The
        /// symbol inserted is still this currency's Symbol, both in formatting and in the fallback.
        /// </summary>
        public string DualFormatPrice(double Price)
        {

            try
            {
                if (Price == int.MinValue)
                    Price = 0;

                string IntPriceFormat = null; string DecimalFormat = null; string PriceWithCurrencyFormat = null;
                object o = _BusinessCore.GetObjectFromContainer(this.PrimaryKey.ToString(), "DUALCURRENCY_INTPRICEFORMAT", this.GetType());
                if (o != null && o is string)
                    IntPriceFormat = o.ToString();

                o = _BusinessCore.GetObjectFromContainer(this.PrimaryKey.ToString(), "DUALCURRENCY_DECIMALFORMAT", this.GetType());
                if (o != null && o is string)
                    DecimalFormat = o.ToString();

                o = _BusinessCore.GetObjectFromContainer(this.PrimaryKey.ToString(), "DUALCURRENCY_PRICEWITHCURRENCYFORMAT", this.GetType());
                if (o != null && o is string)
                    PriceWithCurrencyFormat = o.ToString();

                // A single missing cached value triggers a reload of all three dual formats.
                if (IntPriceFormat == null || DecimalFormat == null || PriceWithCurrencyFormat == null)
                {
                    ReadFormatDualPriceSetting(ref IntPriceFormat, ref DecimalFormat, ref PriceWithCurrencyFormat);
                }

                return FormatPrice(Price, IntPriceFormat, DecimalFormat, PriceWithCurrencyFormat);
            }
            catch (Exception)
            {
                return Price.ToString() + " " + this.Symbol;
            }
        }

        /// <summary>
        /// The integer format is used when the price has no fractional part, the decimal format
        /// otherwise. With "#,##0.00" and "{0} {1}", 12.5 becomes "12.50" and then "12.50 " plus
        /// Symbol, with separators taken from the current culture.
        /// </summary>
        public string FormatPrice(double Price, string IntPriceFormat, string DecimalFormat, string PriceWithCurrencyFormat)
        {
            string DoubleFormatted;
            try
            {
                if ((Price - Math.Truncate(Price)) == 0)
                    DoubleFormatted = Price.ToString(IntPriceFormat);
                else
                    DoubleFormatted = Price.ToString(DecimalFormat);

                object[] args = { DoubleFormatted, Symbol };
                // In the composite format, {0} is the formatted number and {1} is Symbol; any
                // other placeholder index makes string.Format throw, which the catch turns into
                // the fallback text.
                DoubleFormatted = string.Format(PriceWithCurrencyFormat, args);
            }
            catch (Exception)
            {
                return Price.ToString() + " " + this.Symbol;
            }

           return DoubleFormatted;
        }

        /// <summary>
        /// With ShowCurrency false the composite format is ignored and only the formatted number is
        /// returned.
        /// </summary>
        public string FormatPrice(double Price, string IntPriceFormat, string DecimalFormat, string PriceWithCurrencyFormat, bool ShowCurrency)
        {
            string DoubleFormatted;

            try
            {
                if ((Price - Math.Truncate(Price)) == 0)
                    DoubleFormatted = Price.ToString(IntPriceFormat);
                else
                    DoubleFormatted = Price.ToString(DecimalFormat);

                if (ShowCurrency)
                {
                    object[] args = { DoubleFormatted, Symbol };
                    DoubleFormatted = string.Format(PriceWithCurrencyFormat, args);
                }
            }
            catch (Exception)
            {
                return Price.ToString() + " " + this.Symbol;
            }

            return DoubleFormatted;
        }

        /// <summary>
        /// Returns the cached integer format, loading the setting on a miss. The locals start as
        /// string.Empty, so a missing setting yields an empty string rather than null.
        /// </summary>
        public string WholePriceFormat
        {
            get
            {
                object o = _BusinessCore.GetObjectFromContainer(this.PrimaryKey.ToString(), "CURRENCY_INTPRICEFORMAT", this.GetType());
                if (o != null && o is string)
                    return o.ToString();
                else
                {
                    string IntPriceFormat = string.Empty;
                    string DecimalFormat = string.Empty;
                    string PriceWithCurrencyFormat = string.Empty;
                    ReadFormatPriceSetting(ref IntPriceFormat, ref DecimalFormat, ref PriceWithCurrencyFormat);
                    return IntPriceFormat;
                }
            }
        }

        /// <summary>
        /// Same lookup as WholePriceFormat, returning the decimal format.
        /// </summary>
        public string DecimalPriceFormat
        {
            get
            {
                object o = _BusinessCore.GetObjectFromContainer(this.PrimaryKey.ToString(), "CURRENCY_DECIMALFORMAT", this.GetType());
                if (o != null && o is string)
                    return o.ToString();
                else
                {
                    string IntPriceFormat = string.Empty;
                    string DecimalFormat = string.Empty;
                    string PriceWithCurrencyFormat = string.Empty;
                    ReadFormatPriceSetting(ref IntPriceFormat, ref DecimalFormat, ref PriceWithCurrencyFormat);
                    return DecimalFormat;
                }
            }
        }

        /// <summary>
        /// Same lookup, returning the composite format.
        /// </summary>
        public string PriceWithCurrencyFormat
        {
            get
            {
                object o = _BusinessCore.GetObjectFromContainer(this.PrimaryKey.ToString(), "CURRENCY_PRICEWITHCURRENCYFORMAT", this.GetType());
                if (o != null && o is string)
                    return o.ToString();
                else
                {
                    string IntPriceFormat = string.Empty;
                    string DecimalFormat = string.Empty;
                    string PriceWithCurrencyFormat = string.Empty;
                    ReadFormatPriceSetting(ref IntPriceFormat, ref DecimalFormat, ref PriceWithCurrencyFormat);
                    return PriceWithCurrencyFormat;
                }
            }
        }

        /// <summary>
        /// Dual counterpart of WholePriceFormat, read from the DUALCURRENCY_* cache and the dual
        /// setting.
        /// </summary>
        public string WholeDualPriceFormat
        {
            get
            {
                object o = _BusinessCore.GetObjectFromContainer(this.PrimaryKey.ToString(), "DUALCURRENCY_INTPRICEFORMAT", this.GetType());
                if (o != null && o is string)
                    return o.ToString();
                else
                {
                    string IntPriceFormat = string.Empty;
                    string DecimalFormat = string.Empty;
                    string PriceWithCurrencyFormat = string.Empty;
                    ReadFormatDualPriceSetting(ref IntPriceFormat, ref DecimalFormat, ref PriceWithCurrencyFormat);
                    return IntPriceFormat;
                }
            }
        }

        /// <summary>
        /// Dual counterpart returning the decimal format.
        /// </summary>
        public string DecimalDualPriceFormat
        {
            get
            {
                object o = _BusinessCore.GetObjectFromContainer(this.PrimaryKey.ToString(), "DUALCURRENCY_DECIMALFORMAT", this.GetType());
                if (o != null && o is string)
                    return o.ToString();
                else
                {
                    string IntPriceFormat = string.Empty;
                    string DecimalFormat = string.Empty;
                    string PriceWithCurrencyFormat = string.Empty;
                    ReadFormatDualPriceSetting(ref IntPriceFormat, ref DecimalFormat, ref PriceWithCurrencyFormat);
                    return DecimalFormat;
                }
            }
        }

        /// <summary>
        /// Dual counterpart returning the composite format.
        /// </summary>
        public string DualPriceWithCurrencyFormat
        {
            get
            {
                object o = _BusinessCore.GetObjectFromContainer(this.PrimaryKey.ToString(), "DUALCURRENCY_PRICEWITHCURRENCYFORMAT", this.GetType());
                if (o != null && o is string)
                    return o.ToString();
                else
                {
                    string IntPriceFormat = string.Empty;
                    string DecimalFormat = string.Empty;
                    string PriceWithCurrencyFormat = string.Empty;
                    ReadFormatDualPriceSetting(ref IntPriceFormat, ref DecimalFormat, ref PriceWithCurrencyFormat);
                    return PriceWithCurrencyFormat;
                }
            }
        }

        /// <summary>
        /// Looks up CURRENCYFORMATS / CurrencyFormat / PRICE and uses the setting value unless it
        /// is empty, in which case its DefaultValue is used. The parsed formats are cached under
        /// this currency's key. When the setting is absent, nothing is cached and the refs stay
        /// unchanged, so the next call looks it up again.
        /// </summary>
        private void ReadFormatPriceSetting(ref string IntPriceFormat, ref string DecimalFormat, ref string PriceWithCurrencyFormat)
        {
            GlobalSettValue GS = _BusinessCore.GetGlobalSettingValue(FORMAT_CURRENCY_SECTION, this.CurrencyFormat, FORMAT_PRICE_SECTION); // const
            if (GS != null)
            {
                ParsePriceFormat((GS.GetSettValue().ToString() != string.Empty ? GS.GetSettValue().ToString() : GS.DefaultValue.ToString()), out IntPriceFormat, out DecimalFormat, out PriceWithCurrencyFormat);                                        // vrtl
                _BusinessCore.AddObjectToContainer(this.PrimaryKey.ToString(), "CURRENCY_INTPRICEFORMAT", this.GetType(), IntPriceFormat);
                _BusinessCore.AddObjectToContainer(this.PrimaryKey.ToString(), "CURRENCY_DECIMALFORMAT", this.GetType(), DecimalFormat);
                _BusinessCore.AddObjectToContainer(this.PrimaryKey.ToString(), "CURRENCY_PRICEWITHCURRENCYFORMAT", this.GetType(), PriceWithCurrencyFormat);
            }
        }// vroid

        private void ReadFormatDualPriceSetting(ref string IntPriceFormat, ref string DecimalFormat, ref string PriceWithCurrencyFormat)
        {
            // The setting named by DualCurrencyFormat is tried first. A lookup that throws or
            // returns null falls back to the setting named "DUAL".
            GlobalSettValue GS = null;

            try
            {
                GS = _BusinessCore.GetGlobalSettingValue(FORMAT_CURRENCY_SECTION, this.DualCurrencyFormat, FORMAT_PRICE_SECTION); // const
            }
            catch
            {
                // This fallback runs inside the catch, so an exception raised here propagates to
                // the caller; DualFormatPrice catches it.
                GS = _BusinessCore.GetGlobalSettingValue(FORMAT_CURRENCY_SECTION, "DUAL", FORMAT_PRICE_SECTION); // const
            }

            if (GS == null)
                GS = _BusinessCore.GetGlobalSettingValue(FORMAT_CURRENCY_SECTION, "DUAL", FORMAT_PRICE_SECTION); // const

            if (GS != null)
            {
                ParsePriceFormat((GS.GetSettValue().ToString() != string.Empty ? GS.GetSettValue().ToString() : GS.DefaultValue.ToString()), out IntPriceFormat, out DecimalFormat, out PriceWithCurrencyFormat);                                        // vrtl
                _BusinessCore.AddObjectToContainer(this.PrimaryKey.ToString(), "DUALCURRENCY_INTPRICEFORMAT", this.GetType(), IntPriceFormat);
                _BusinessCore.AddObjectToContainer(this.PrimaryKey.ToString(), "DUALCURRENCY_DECIMALFORMAT", this.GetType(), DecimalFormat);
                _BusinessCore.AddObjectToContainer(this.PrimaryKey.ToString(), "DUALCURRENCY_PRICEWITHCURRENCYFORMAT", this.GetType(), PriceWithCurrencyFormat);
            }
        }// vroid

        /// <summary>
        /// Public variant that takes the format name directly. It has no "DUAL" fallback and caches
        /// nothing; when the setting is absent, the refs keep their incoming values.
        /// </summary>
        public void ReadFormatDualPriceSetting(string DualCurrencyFormat, ref string IntPriceFormat, ref string DecimalFormat, ref string PriceWithCurrencyFormat)
        {
            GlobalSettValue GS = _BusinessCore.GetGlobalSettingValue(FORMAT_CURRENCY_SECTION, DualCurrencyFormat, FORMAT_PRICE_SECTION); // const
            if (GS != null)
            {
                ParsePriceFormat((GS.GetSettValue().ToString() != string.Empty ? GS.GetSettValue().ToString() : GS.DefaultValue.ToString()), out IntPriceFormat, out DecimalFormat, out PriceWithCurrencyFormat);                                        // vrtl
                
            }
        }// vroid

        /// <summary>
        /// Expects quoted parts joined by ";". For "\"#,##0.\";\"#,##0.00\";\"{0} {1}\"", the outer
        /// quotes are stripped and the rest is split on the quote-semicolon-quote separator into
        /// three formats. Parts beyond the third are ignored.
        /// </summary>
        private void ParsePriceFormat(string text, out string IntPriceFormat, out string DecimalFormat, out string PriceWithCurrencyFormat)
        {
            string[] array;
            if (text != string.Empty)
            {
              // A one-character text makes Substring throw ArgumentOutOfRangeException, which the
              // calling format methods catch.
              string textTmp = text.Substring(1, text.Length - 2);
              array = textTmp.Split(new string[] { "\";\"" }, System.StringSplitOptions.None);
            }
            else
                array = new string[]{string.Empty};

            // Fewer than three parts means the built-in defaults are used, and they are what gets
            // cached.
            if (array.Length < 3)
            {
                IntPriceFormat = "#,##0.";
                DecimalFormat = "#,##0.00";
                PriceWithCurrencyFormat = "{0} {1}";
            }
            else
            {
                IntPriceFormat = array[0];
                DecimalFormat = array[1];
                PriceWithCurrencyFormat = array[2];
            }
        }
        
        /// <summary>
        /// Defaultni LanguageCore atributs. Defaultni je pouzit, kdyz neexistuje !null aktivni !null atributs. Defaultni atributs 
        /// se pouzije v pripade, kdyz zadny z atributu aktivniho LanguageCore neni nastaven.
        /// </summary>
        public LanguageAttrs DefaultLangAttrs
        {
            // Resolved on first access for the business core's default language. It stays null,
            // and is looked up again, if loading failed.
            get { if (_DefaultLangAttrs == null) SetDefLangAttrs(_BusinessCore.GetDefaultLanguage()); return _DefaultLangAttrs; } // prop
        }

        private void SetDefLangAttrs(Language language)
        {
            // Throws EActiveLanguageNotSet when there is no default language, so callers such as
            // the Name getter can throw in that case.
            if (_BusinessCore.GetDefaultLanguage() != null)
            {
                // Rebuilds only when nothing is loaded yet or the loaded attributes belong to a
                // different language.
                if (_DefaultLangAttrs == null || _DefaultLangAttrs.IDLanguage != language.IDLanguage)
                {
                    string FullName = GetThisPropertyName();
                    // The property path is extended: an empty name gives "DefaultLanguageAttrs",
                    // and a name such as "DualCurrency" gives "DualCurrency.DefaultLanguageAttrs".
                    FullName = (FullName == string.Empty ? "DefaultLanguageAttrs" : FullName + ".DefaultLanguageAttrs");

                    // Attributes already present in the loaded object data are preferred.
                    // Otherwise they are read through the LanguageDependant for the given
                    // language.
                    if (IsExistsPropertyObjectData(FullName))
                    {
                        try { _DefaultLangAttrs = new LanguageAttrs(_BusinessCore, _ObjectData, FullName); }  // const
                        catch (Quaretix.InShop.Misc.Exceptions.EPrimaryKeyIsNull) { _DefaultLangAttrs = null; }                       
                    }
                    else
                    {
                        // The false flag is passed where AddLanguageAttrs passes true. A record
                        // that is not inserted or does not exist leaves the value null instead of
                        // throwing.
                        try { _DefaultLangAttrs = new LanguageAttrs(_BusinessCore, LanguageDependant, language, false); }// const
                        catch (Quaretix.InShop.Misc.Exceptions.EObjectNotInserted) { _DefaultLangAttrs = null; }
                        catch (Quaretix.InShop.Misc.Exceptions.EdbItmNotExists) { _DefaultLangAttrs = null; }
                    }


                }
            }
            else throw new Quaretix.InShop.Misc.Exceptions.EActiveLanguageNotSet();
        }

        public override void CopyLangTexts(Language lang)
        {
             // Delegates to the LanguageDependant, resolving it first if it is not yet loaded.
             LanguageDependant.CopyLangTexts(lang);
        }

        public override bool ExistLangTexts(Language lang)
        {
            return LanguageDependant.ExistLangTexts(lang);
        }

        #region Equality by Value implementation

        public bool Equals(Currency other)
        {
            // Compares IDs only; other must not be null, since its IDCurrency is read directly.
            return this.IDCurrency == other.IDCurrency;
        }

        #endregion
    }
}
