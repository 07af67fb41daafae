using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer.DynSql;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Orders;
using Quaretix.InShop.Modules.PriceModule;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Ðídící tøída pro prácii s typy plateb v e-shopu
    /// </summary>
    public class PaymentMethod : ISObjectBase
    {
        // Properties
        // Atributes
		private PaymentMethodAttributes _Attributes = new PaymentMethodAttributes();
        // Objects
        private VATRate _VATRate;
        /// <summary>
        /// Created directly only for a new payment method; otherwise it is loaded through the
        /// LanguageDependant property.
        /// </summary>
        private LanguageDependant _LanguageDependant;
        private Currency _Currency;
        private PaymentDeliveryComboCollection _PaymentDeliveryCombos;
        /// <summary>
        /// Parent payment; while IDParentPayment is int.MinValue there is no parent, and
        /// identifiers and attributes come from this method alone.
        /// </summary>
        private PaymentMethod _ParentPayment = null;
        /// <summary>
        /// Forced attributes are applied last in AllPaymentAttrs and override every other source.
        /// </summary>
        private PaymentMethodForcedAttrsCollection _PaymentMethodForcedAttrs;
        private PaymentMethodMerchantAttrsCollection _PaymentMethodMerchantAttrs;
        private PaymentMethodPaymentAttrsCollection _PaymentMethodPaymentAttrs;

        // KONSTRUKTORY /////////////////////////////////////

        public PaymentMethod(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        /// <summary>
        /// Loads or creates the method by external ID. A new, not yet stored method gets its own
        /// LanguageDependant so texts can be added before the first save.
        /// </summary>
        public PaymentMethod(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
            : base(15, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
        {
            // Only an inserted (new) object needs a fresh text container; an existing one loads
            // its container from IDLanguageDependant.
            if (_SaveState == EnumSaveState.INSERTED)
                _LanguageDependant = new LanguageDependant(inBusinessCore);
        }

        public PaymentMethod(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }

        /// <summary>
        /// Creates a new payment method together with an empty text container; SaveAttrs later
        /// stores the container and links its ID.
        /// </summary>
        public PaymentMethod(BusinessCore inBusinessCore)
            : base(15, inBusinessCore)
        {
            _LanguageDependant = new LanguageDependant(inBusinessCore);
        }

        // PROPERTY /////////////////////////////////////////

        public int IDPaymentMethod
        {
            get
            {
                return _Attributes.IDPaymentMethod;
            }
        }

        /// <summary>
        /// Return true if the payment is enabled, otherwise false is returned
        /// </summary>
        [ExchangeAttrs(true)]
        public bool UsageEnabled
        {
            get
            {
                CheckAttributes("UsageEnabled");
                return _Attributes.UsageEnabled;
            }
            set
            {
                _Attributes.UsageEnabled = SetAttrribute(_Attributes.UsageEnabled, value);
            }
        }

        /// <summary>
        /// Payment price of order without VAT (Value member of CalcPrice).
        /// </summary>
        [ExchangeAttrs(true)]
        public double PaymentPrice
        {
            get
            {
                CheckAttributes("PaymentPrice");
                return _Attributes.PaymentPrice;
            }
            set
            {
                _Attributes.PaymentPrice = SetAttrribute(_Attributes.PaymentPrice, value);
            }
        }

        /// <summary>
        /// Max. price for payment method
        /// </summary>
        [ExchangeAttrs(true)]
        public double MaxPrice
        {
            get
            {
                CheckAttributes("MaxPrice");
                return _Attributes.MaxPrice;
            }
            set
            {
                _Attributes.MaxPrice = SetAttrribute(_Attributes.MaxPrice, value);
            }
        }
        
        /// <summary>
        /// Cache for RealPaymentPrice. It is computed once per object and is not reset when prices,
        /// currency or VAT change afterwards.
        /// </summary>
        private CalcPrice paymentPrice = null;

		private CalcPrice CalcPaymentPrice()
		{
			// Looks up the VAT rate of the active VAT country that matches this method's rate; if
			// none matches, a new rate object is created for that country.
			CountryVATRate vatRate = _BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(this.IDVATRate);
			if (vatRate == null) vatRate = new CountryVATRate(_BusinessCore, _BusinessCore.PriceModule.ActiveVatCountry);

			CalcPrice price = new CalcPrice(_BusinessCore, _BusinessCore.PriceModule.DefaultCurrency, vatRate);
            
			// Both stored prices start out in the default currency; the result is converted to the
			// active currency and the VAT values are then recalculated from the chosen rate.
			price.Value = PaymentPrice;
            price.ValueWithVat = this.PaymentPriceWithVat;
			price.ExchangeCurrency(_BusinessCore.PriceModule.ActiveCurrency);
			price.CalculatePricesForVat(vatRate);
			// The rounding level is taken from the price module by a fixed primary key.
			PriceCalculationLevel pcl = (PriceCalculationLevel)_BusinessCore.PriceModule.PriceCalculationLevels.FindByPrimaryKey(13);
			// Rounding comes last, so it applies to the converted price that includes VAT.
			price.RoundPrice(_BusinessCore.PriceModule.RoundType, pcl);
			return price;
		}

        /// <summary>
        /// Return real payment price (after cacling).
        /// </summary>
        public CalcPrice RealPaymentPrice
        {
            get
            {
                // The first read computes the price and every later read returns the cached value,
                // even if the active currency has changed since.
                if (paymentPrice == null) paymentPrice = CalcPaymentPrice();
                return paymentPrice;
            }
        }

        /// <summary>
        /// Payment price of order with VAT
        /// </summary>
        [ExchangeAttrs(true)]
        public double PaymentPriceWithVat
        {
            get
            {
                CheckAttributes("PaymentPriceWithVAt");
                return _Attributes.PaymentPriceWithVat;
            }
            set
            {
                _Attributes.PaymentPriceWithVat = SetAttrribute(_Attributes.PaymentPriceWithVat, value);
            }
        }
		
        /// <summary>
        /// Sleva (v procentech nebo v háléøích podle hodnoty PaymentDiscountType)
        /// </summary>
        [ExchangeAttrs(true)]
        public double PaymentDiscount
        {
            get
            {
                CheckAttributes("PaymentDiscount");
                return _Attributes.PaymentDiscount;
            }
            set
            {
                _Attributes.PaymentDiscount = SetAttrribute(_Attributes.PaymentDiscount, value);
            }
        }

        /// <summary>
        /// Minimalni cena pro platebni metodu
        /// </summary>
        [ExchangeAttrs(true)]
        public double MinPrice
        {
            get
            {
                CheckAttributes("MinPrice");
                return _Attributes.MinPrice;
            }
            set
            {
                _Attributes.MinPrice = SetAttrribute(_Attributes.MinPrice, value);
            }
        }

        /// <summary>
        /// Typy kont, pro ktere je platba povolena. Je Flag.
        /// </summary>
        [ExchangeAttrs(true)]
        public short AccountType
        {
            get
            {
                CheckAttributes("AccountType");
                return _Attributes.AccountType;
            }
            set
            {
                _Attributes.AccountType = SetAttrribute(_Attributes.AccountType, value);
            }
        }
        
        /// <summary>
        /// Vrati zda je typ konta povolen v dane platbe 
        /// </summary>
        /// <param name="type">Typ konta</param>
        /// <returns>Zda je povoleno</returns>
        public bool IsEnabledForAccountType(EnumAccountType type)
        {
            // AccountType is a bit flag set and 0 means every account type is allowed. For
            // example, AccountType 3 allows types 1 and 2 but not 4.
            return ((short)type & this.AccountType) == (short)type || this.AccountType == 0;
        }

        /// <summary>
        /// MinPrice is read as a price with VAT in the default currency and is returned converted
        /// to the active currency, without rounding.
        /// </summary>
        public double GetMinPriceForActiveCurrency()
        {
            CalcPrice total = new CalcPrice(_BusinessCore, _BusinessCore.PriceModule.DefaultCurrency, new CountryVATRate(this._BusinessCore, _BusinessCore.PriceModule.ActiveVatCountry));
            total.ValueWithVat = this.MinPrice;
            total.ExchangeCurrency(_BusinessCore.PriceModule.ActiveCurrency);
            return total.ValueWithVat;
        }

        /// <summary>
        /// Return ID of LanguageDependant
        /// </summary>
        public int IDLanguageDependant
        {
            get
            {
                CheckAttributes("IDLanguageDependant");
                return _Attributes.IDLanguageDependant;
            }
        }

        /// <summary>
        /// Return ID for Currency
        /// </summary>
        public int IDCurrency
        {
            get
            {
                CheckAttributes("IDCurrency");
                return _Attributes.IDCurrency;
            }
        }

        /// <summary>
        /// ID of the parent payment.
        /// </summary>
        public int IDParentPayment
        {
            get
            {
                CheckAttributes("IDParentPayment");
                return _Attributes.IDParentPayment;
            }
        }

        /// <summary>
        /// Return ID of VAT rate.
        /// </summary>
        public int IDVATRate
        {
            get
            {
                CheckAttributes("IDVATRate");
                return _Attributes.IDVATRate;
            }
        }

        /// <summary>
        /// Return sales tax rate object.
        /// </summary>
        [ExchangeAttrs(true)]
        public VATRate VATRate
        {
            get
            {
                _VATRate = (VATRate)GetPropertyValue("VATRate", _VATRate, IDVATRate);
                return _VATRate;
            }
            set
            {
                _VATRate = (VATRate)SetProperty(_VATRate, value, ref _Attributes.IDVATRate, value != null ? value.IDVATRate : int.MinValue);
            }
        }

        /// <summary>
        /// Original ID of the payment. If IDParentPayment is set, the ID is taken from the parent payment.
        /// </summary>
        public string PaymentOriginalID
        {
            get
            {
                // Without a parent this method's own UniqueID is used. With a parent the call goes
                // up the chain recursively, so the top ancestor supplies the value.
                if (IDParentPayment == int.MinValue)
                    return UniqueID;
                else
                    return ParentPayment.PaymentOriginalID;
            }
        }

        /// <summary>
        /// Return LanguageDependant object
        /// </summary>
        public LanguageDependant LanguageDependant
        {
            get
            {
                _LanguageDependant = (LanguageDependant)GetPropertyValue("LanguageDependant", _LanguageDependant, IDLanguageDependant);
                return _LanguageDependant;
            }
        }

        [ExchangeAttrs(true)]
        public Currency Currency
        {
            get
            {
                _Currency = (Currency)GetPropertyValue("Currency", _Currency, IDCurrency);
                return _Currency;
            }
            set
            {
                _Currency = (Currency)SetProperty(_Currency, value, ref _Attributes.IDCurrency, value != null ? value.IDCurrency : int.MinValue);
            }
        }

        [ExchangeAttrs(true)]
        public PaymentMethod ParentPayment
        {
            get
            {
                _ParentPayment = (PaymentMethod)GetPropertyValue("ParentPayment", _ParentPayment, IDParentPayment);
                return _ParentPayment;
            }
            set
            {
                _ParentPayment = (PaymentMethod)SetProperty(_ParentPayment, value, ref _Attributes.IDParentPayment, value != null ? value.IDPaymentMethod : int.MinValue);
            }
        }
        /// <summary>
        /// Returns list of Objects that represent combinations of Delivery methods and Payment Methods
        /// </summary>
        public PaymentDeliveryComboCollection PaymentDeliveryCombos
        {
            get
            {
                // Created on first access; only this instance of the collection is kept for the
                // object.
                if (_PaymentDeliveryCombos == null)
                    _PaymentDeliveryCombos = new PaymentDeliveryComboCollectionForPayment(_BusinessCore, "PaymentDeliveries", this);
                return _PaymentDeliveryCombos;
            }
        }

        /// <summary>
        /// Kolekce vynucených atributù platební metody
        /// </summary>
        public PaymentMethodForcedAttrsCollection PaymentMethodForcedAttrs
        {
            get
            {
                if (_PaymentMethodForcedAttrs == null)
                    _PaymentMethodForcedAttrs = new PaymentMethodForcedAttrsCollection(_BusinessCore, "PaymentMethodForcedAttrs", this);
                return _PaymentMethodForcedAttrs;
            }
        }

        /// <summary>
        /// Kolekce atributù obchodníka pro platební metodu
        /// </summary>
        [ExchangeAttrs(true, "PaymentMethod")]
        public PaymentMethodMerchantAttrsCollection PaymentMethodMerchantAttrs
        {
            get
            {
                if (_PaymentMethodMerchantAttrs == null)
                    _PaymentMethodMerchantAttrs = new PaymentMethodMerchantAttrsCollection(_BusinessCore, "PaymentMethodMerchantAttrs", this);
                return _PaymentMethodMerchantAttrs;
            }
        }

        /// <summary>
        /// Kolekce platebních atributù platební metody
        /// </summary>
        [ExchangeAttrs(true, "PaymentMethod")]
        public PaymentMethodPaymentAttrsCollection PaymentMethodPaymentAttrs
        {
            get
            {
                if (_PaymentMethodPaymentAttrs == null)
                    _PaymentMethodPaymentAttrs = new PaymentMethodPaymentAttrsCollection(_BusinessCore, "PaymentMethodPaymentAttrss", this);
                return _PaymentMethodPaymentAttrs;
            }
        }

        /// <summary>
        /// Gives the base class access to this class's attribute holder for loading and saving.
        /// </summary>
        protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        protected override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Orders.PaymentMethod;
        }

        /// <summary>
        /// The text container is saved first so that a newly inserted method can store the
        /// container's new ID as its own foreign key before the base attributes are written.
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            if (_LanguageDependant != null)
            {
                _LanguageDependant.Save(CheckVersion);
                // Only a new method takes over the ID; an existing method already points to its
                // container.
                if (_SaveState == EnumSaveState.INSERTED)
                    _Attributes.IDLanguageDependant = _LanguageDependant.IDLanguageDependant;
            }
            base.SaveAttrs(CheckVersion);
			// The attribute collections are saved after the method itself, so they are stored only
			// once the method row exists. Collections that were never loaded stay null and are
			// skipped.
			if (this._PaymentMethodMerchantAttrs != null) this._PaymentMethodMerchantAttrs.SaveCollection(CheckVersion);
			if (this._PaymentMethodPaymentAttrs != null) this._PaymentMethodPaymentAttrs.SaveCollection(CheckVersion);
        }

        protected override EnumSaveState GetPropertiesState()
        {
            EnumSaveState state = base.GetPropertiesState();
            // Any changed sub-object or collection marks the whole method as UPDATED; UNCHANGED
            // results keep the base state.
            state = WriteSinglePropertyToSaveInfos(_LanguageDependant, "LanguageDependant") == EnumSaveState.UNCHANGED ? state : EnumSaveState.UPDATED;
			state = WriteCollectionToSaveInfos(this._PaymentMethodMerchantAttrs, "PaymentMethodMerchantAttrs") == EnumSaveState.UNCHANGED ? state : EnumSaveState.UPDATED;
			state = WriteCollectionToSaveInfos(this._PaymentMethodPaymentAttrs, "PaymentMethodPaymentAttrs") == EnumSaveState.UNCHANGED ? state : EnumSaveState.UPDATED;
            return state;
        }

        /// <summary>
        /// Ident. of the payment. If IDParentPayment is set, identification is from parent payment.
        /// </summary>
        public string PaymentIdent
        {
            get
            {
                // Resolved the same way as PaymentOriginalID: the top ancestor's UniqueID is used.
                if (IDParentPayment == int.MinValue)
                    return UniqueID;
                else
                    return ParentPayment.PaymentIdent;
            }
        }

        /// <summary>
        /// Merged attribute cache, built once by AllPaymentAttrs and never rebuilt afterwards.
        /// </summary>
        private Dictionary<string, string> _AllPaymentAttrs = null;
        /// <summary>
        /// Doplní do slovníku platební atributy rodièovských plateb a pak platební atributy této metody.
        /// </summary>
        /// <param name="PaymentAttrs">Slovník, do kterého se atributy zapisují</param>
        internal void ReadPaymentAttrs(ref Dictionary<string, string> PaymentAttrs)
        {
            // 1) Nejdrive zpracuji atributy rodice
            if (this.IDParentPayment != int.MinValue)
                // Atributy rodice resim rekurzivne pointerem na parenta
                this.ParentPayment.ReadPaymentAttrs(ref PaymentAttrs);
            // 2) Ted je potreba na konec jeste v PaymentAttrs doplnit atributy, ktere jsou v této metodì ulo¾ene
            for (int i = 0; i < this.PaymentMethodPaymentAttrs.Count; i++)
            {
                // The indexer overwrites an existing key, so a duplicate name keeps the last value
                // written.
                PaymentAttrs[this.PaymentMethodPaymentAttrs[i].Name] = this.PaymentMethodPaymentAttrs[i].Value;
            }
        }

        /// <summary>
        /// Merge order, from lowest to highest priority: payment attributes of the ancestors, then
        /// this method's payment attributes, then merchant attributes, then forced attributes.
        /// </summary>
        public Dictionary<string, string> AllPaymentAttrs
        {
            get
            {
                if (this._AllPaymentAttrs == null)
                {
                    // Attribute names are matched without regard to case, so "Key" and "KEY" refer
                    // to the same entry.
                    this._AllPaymentAttrs = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                    this.ReadPaymentAttrs(ref this._AllPaymentAttrs);
                    // Na konec doplnim atributy specificke pro merchant
                    for (int i = 0; i < this.PaymentMethodMerchantAttrs.Count; i++)
                    {
                        this._AllPaymentAttrs[this.PaymentMethodMerchantAttrs[i].Name] = this.PaymentMethodMerchantAttrs[i].Value;
                    }
                    // Obdobnì doplním i PaymentForced atributy - ty pøepisují v¹echny pøedchozí
                    for (int i = 0; i < this.PaymentMethodForcedAttrs.Count; i++)
                    {
                        this._AllPaymentAttrs[this.PaymentMethodForcedAttrs[i].Name] = this.PaymentMethodForcedAttrs[i].Value;
                    }
                }
                return this._AllPaymentAttrs;
            }
        }

        #region Internationals and multilanguage funcionality

        /// <summary>
        /// Return collection od LanguageAttrs
        /// </summary>
        [ExchangeAttrs(true, "PaymentMethod", "LanguageDependant")]
        public LanguageAttrsCollection LanguageAttrs
        {
            get
            {
                return (LanguageAttrsCollection)this.LanguageDependant.LanguageAttrs;
            }
        }

        /// <summary>
        /// Return LanguageAtrs for the SelectLanguage option
        /// </summary>
        public LanguageAttrs SelectedLangAttrs
        {
            get
            {
                return this.LanguageDependant.SelectedLangAttrs;
            }
        }

        /// <summary>
        /// Add combination between payment and delivery method
        /// </summary>
        /// <param name="Delivery">Combined delivery method</param>
        /// <returns>Return new Combination object</returns>
        public PaymentDeliveryCombo AddDeliveryMethod(DeliveryMethod Delivery)
        {
            // If the delivery is already combined with this method, the existing combo is returned
            // and no duplicate is added.
            for (int i = 0; i < PaymentDeliveryCombos.Count; i++)
                if (Delivery.Compare(PaymentDeliveryCombos[i].DeliveryMethod))
                    return PaymentDeliveryCombos[i];

            // The combo is only added to the collection here; it is stored when the collection is
            // saved.
            PaymentDeliveryCombo combo = new PaymentDeliveryCombo(_BusinessCore, this, Delivery, true);            

            PaymentDeliveryCombos.Add(combo);
            return combo;
        }

        /// <summary>
        /// Remove combination between payment and delivery method
        /// </summary>
        /// <param name="Delivery">Combined delivery method</param>
        public void RemoveDeliveryMethod(DeliveryMethod Delivery)
        {
            // Only the first matching combo is removed.
            for (int i = 0; i < PaymentDeliveryCombos.Count; i++)
                if (Delivery.Compare(PaymentDeliveryCombos[i].DeliveryMethod))
                {
                    PaymentDeliveryCombos.Remove(i);
                    return;
                }
            // Thrown when the delivery is not combined with this method.
            throw new EdbItmNotExists();
        }

        /// <summary>
        /// Sets state of unchanged objects and subobjects as changed
        /// </summary>
        public void MarkUnchangedAsChanged()
        {
            // Only UNCHANGED is promoted to UPDATED; INSERTED and other states are left as they
            // are, so a new object is still inserted.
            if (_SaveState == EnumSaveState.UNCHANGED)
            {
                _SaveState = EnumSaveState.UPDATED;
            }
        }

        /// <summary>
        /// Return or set Name for selected language if exists otherwise return Name for default Language if eXists otherwise null.
        /// If SelectedLangAttrs is NULL when setting, new LanguageAttrs is added automaticaly.
        /// </summary>
        public string Name
        {
            get
            {
                // Falls back to the default language text when the active language has no text.
                if (this.SelectedLangAttrs != null)
                    return this.SelectedLangAttrs.Name;
                else if (this.DefaultLangAttrs != null)
                    return DefaultLangAttrs.Name;
                else return null;
            }
            set
            {
                // A setter never writes to the default language; it first creates the text for the
                // active language if it is missing.
                if (this.SelectedLangAttrs == null) AddLanguageAttrs(_BusinessCore.ActiveLanguage);
                SelectedLangAttrs.Name = value;
            }
        }

        /// <summary>
        /// Return or set Description for selected language if exists otherwise return Description for default Language otherwise null.
        /// If SelectedLangAttrs is NULL when setting, new LanguageAttrs is added automaticaly.
        /// </summary>
        public string Description
        {
            get
            {
                if (this.SelectedLangAttrs != null)
                    return this.SelectedLangAttrs.Description;
                else if (this.DefaultLangAttrs != null)
                    return DefaultLangAttrs.Description;
                else return null;
            }
            set
            {
                if (this.SelectedLangAttrs == null) AddLanguageAttrs(_BusinessCore.ActiveLanguage);
                SelectedLangAttrs.Description = value;
            }
        }

        /// <summary>
        /// Return LanguageAttrs for the language if exists within available LanguageAttrs,
        /// otherwise creates new and return it.
        /// </summary>
        /// <param name="Language">Object language for LanguageAttrs</param>
        /// <returns>founded/created LanguageAttrs</returns>
        public LanguageAttrs AddLanguageAttrs(Language Language)
        {
            // Returns the existing texts for the language, so a language never gets a second
            // entry.
            for (int i = 0; i < this.LanguageAttrs.Count; i++)
                if (this.LanguageAttrs[i].IDLanguage == Language.IDLanguage) return this.LanguageAttrs[i];
            LanguageAttrs newLangAttrs = new LanguageAttrs(_BusinessCore, this.LanguageDependant, Language, true);
            this.LanguageAttrs.Add(newLangAttrs);
            return newLangAttrs;
        }

        private int _LangID = int.MinValue;
        private LanguageAttrs _LanguageAttrs = null;
        /// <summary>
        /// Find out LangAttrs for concrete language.
        /// </summary>
        /// <param name="IDLanguage">ID of Language we are looking for.</param>
        /// <returns>LangAttrs for the required language. If LangAttrs not found, return null.</returns>
        public LanguageAttrs GetLanguageAttrs(int IDLanguage)
        {
            // Single-entry cache keyed by language ID. A null result is cached as well, and the
            // cache is not reset when texts are added later.
            if (this._LangID == IDLanguage)
                return this._LanguageAttrs;
            else
            {
                this._LanguageAttrs = this.LanguageDependant.GetLanguageAttrs(IDLanguage);
                this._LangID = IDLanguage;
                return this._LanguageAttrs;
            }
        }

        /// <summary>
        /// Prefill LangAttr with default values if active language is known
        /// </summary>
        public override void PrefillValues()
        {
            // Without an active language, no texts are prefilled.
            if (_BusinessCore.ActiveLanguage != null)
                AddLanguageAttrs(_BusinessCore.ActiveLanguage);
        }

        /// <summary>
        /// Return or set Name for Czech langauge.
        /// </summary>
        public string DefaultNameCS
        {
            get
            {
                return this.LanguageDependant.DefaultNameCS;
            }
            set
            {
                this.LanguageDependant.DefaultNameCS = value;
            }
        }

        /// <summary>
        /// Return or set Name for Slovak langauge.
        /// </summary>
        public string DefaultNameSK
        {
            get
            {
                return this.LanguageDependant.DefaultNameSK;
            }
            set
            {
                this.LanguageDependant.DefaultNameSK = value;
            }
        }

        /// <summary>
        /// Return or set Name for German langauge.
        /// </summary>
        public string DefaultNameDE
        {
            get
            {
                return this.LanguageDependant.DefaultNameDE;
            }
            set
            {
                this.LanguageDependant.DefaultNameDE = value;
            }
        }

        /// <summary>
        /// Return or set Name for English langauge.
        /// </summary>
        public string DefaultNameEN
        {
            get
            {
                return this.LanguageDependant.DefaultNameEN;
            }
            set
            {
                this.LanguageDependant.DefaultNameEN = value;
            }
        }

        private LanguageAttrs _DefaultLangAttrs = null;

        /// <summary>
        /// Return default LangAttrs value or null if default langauge is not set.
        /// </summary>
        public LanguageAttrs DefaultLangAttrs
        {
            get
            {
                // Stays null and is looked up again on every read while the default language has
                // no texts.
                if (_DefaultLangAttrs == null)
                    SetDefLangAttrs(this._BusinessCore.GetDefaultLanguage());
                return _DefaultLangAttrs;
            }
        }

        /// <summary>
        /// Set _DefaultLangAttr attribut to LangAttrs for given language.
        /// </summary>
        /// <param name="language">Langauge for which we want LangeAttrs</param>
        private void SetDefLangAttrs(Language language)
        {
            // Throws when there is no default language, although the exception type refers to the
            // active language.
            if (_BusinessCore.GetDefaultLanguage() != null)
            {
                if (_DefaultLangAttrs == null || this._DefaultLangAttrs.IDLanguage != language.IDLanguage)
                {
                    // Prefers texts already present in the loaded object data under "<property
                    // path>.DefaultLanguageAttrs" and avoids a separate load.
                    String propName = GetThisPropertyName();
                    propName = propName == string.Empty ? "DefaultLanguageAttrs" : propName + ".DefaultLanguageAttrs";
                    if (this.IsExistsPropertyObjectData(propName))
                    {
                        try
                        {
                            this._DefaultLangAttrs = new LanguageAttrs(_BusinessCore, this._ObjectData, propName);
                        }
                        catch (EPrimaryKeyIsNull)
                        {
                            this._DefaultLangAttrs = null;
                        }
                    }
                    else
                    {
                        try
                        {
                            this._DefaultLangAttrs = new LanguageAttrs(_BusinessCore, this.LanguageDependant, language, false);
                        }
                        catch (EObjectNotInserted)
                        {
                            this._DefaultLangAttrs = null;
                        }
                        catch (EdbItmNotExists)
                        {
                            this._DefaultLangAttrs = null;
                        }
                    }
                }
            }
            else throw new EActiveLanguageNotSet();
        }

        public override void CopyLangTexts(Language lang)
        {
            this.LanguageDependant.CopyLangTexts(lang);
        }

        public override bool ExistLangTexts(Language lang)
        {
            return this.LanguageDependant.ExistLangTexts(lang);
        }
        #endregion

        public PaymentMethod.EnumPaymentMethodUsing GetMethodState()
        {
            // Disabled comes before any check of deliveries.
            if (!UsageEnabled)
                return EnumPaymentMethodUsing.Disabled;
            else
            {
                bool delivs = false;
                // The method counts as usable once at least one combined delivery is enabled; an
                // empty combo list gives DeliversNotSuported.
                for (int i = 0; i < PaymentDeliveryCombos.Count; i++)
                {
                    delivs = false;
                    if (PaymentDeliveryCombos[i].DeliveryMethod.UsageEnabled)
                    {
                        delivs = true;
                        break;
                    }

                }
                if (!delivs)
                    return EnumPaymentMethodUsing.DeliversNotSuported;
                else
                    return EnumPaymentMethodUsing.Enabled;
            }
        }

        public enum EnumPaymentMethodUsing
        {
            Enabled = 0,
            Disabled = 1,
            DeliversNotSuported = 2,
        }

    }
}
