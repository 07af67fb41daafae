/*
 * Represents a country as an ISObjectBase business object. Its scalar attributes live in a
 * CountryAttributes instance. Its names and descriptions live in a LanguageDependant object linked
 * one to one through IDLanguageDependant. On save, that LanguageDependant is saved first, and for
 * a new country its generated key is copied into the country's attributes before the base save
 * runs. Name and Description read the selected-language texts, fall back to the default-language
 * texts, and otherwise give null; setting them first adds texts for the active language when the
 * selected ones are missing. VAT rates and enabled delivery methods are collections created on
 * first access and owned by the country.
 */
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Users.Subjects;
using Exceptions = Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Country in view
    /// </summary>
    public class Country : ISObjectBase 
    {
        /// <summary>
        /// Starts filled with a fresh CountryAttributes, so attribute getters and setters have a
        /// target even before any load.
        /// </summary>
        private Quaretix.InShop.MicroCore.Users.Subjects.CountryAttributes _Attributes = new Quaretix.InShop.MicroCore.Users.Subjects.CountryAttributes();
        private LanguageDependant _LanguageDependant;
        private ISObjectBase _related_ISObject;
        private LanguageDependant _related_LanguageDependant;
        private PostageIntervalLumpPriceToCountryCollection _related_PostageIntervalLumpPriceToCountries;
        private WeightIntervalPriceToCountryCollection _related_WeightIntervalPriceToCountries;
        private CountryForbiddenDeliveryMethodCollection _related_CountryForbiddenDeliveryMethods;
        private CountryVATRateCollection _CountryVATRates = null;
        private DeliveryMethodPostLumpPriceToCountryCollection _related_DeliveryMethodPostLumpPriceToCountries;
        private AddressCollection _related_Addresss;

        #region Data_Core

        protected override MicroCore.BaseAttributes Attributes
        {
            get { return _Attributes; }
            
        }

        protected override MicroCore.BaseModule Get_Module()
        {
            // Ties the country to the Users.Subjects.Country module of the core.
            return _BusinessCore.MicroCore.Users.Subjects.Country;
        }

        protected override void CreateAttributes()
        {
            // A new CountryAttributes replaces the current one only when the field is not null.
            if (_Attributes != null) 
                _Attributes = new CountryAttributes();
        }

        protected override void SaveAttrs(bool CheckVersion)
        {

            // The LanguageDependant is saved before the base save so that, for a new country, its
            // generated IDLanguageDependant can be written into the country's own attributes; in
            // the other order the country row would be stored without that key.
            if (_LanguageDependant != null)
            {
                _LanguageDependant.Save(CheckVersion);
                // The key is copied only on insert; an existing country keeps the link it was
                // loaded with.
                if (_SaveState == EnumSaveState.INSERTED)
                    _Attributes.IDLanguageDependant = _LanguageDependant.IDLanguageDependant;
            }

            base.SaveAttrs(CheckVersion);
        }

        protected override EnumSaveState GetPropertiesState()
        {
            EnumSaveState result;

            result = base.GetPropertiesState();

            // Any change inside the LanguageDependant marks the whole country UPDATED even when
            // its own attributes are unchanged; for example, a base state of UNCHANGED with only a
            // renamed text yields UPDATED.
            result = WriteSinglePropertyToSaveInfos(_LanguageDependant, "LanguageDependant") == EnumSaveState.UNCHANGED ? result : EnumSaveState.UPDATED;


            return result;
        }

        #endregion

        #region Atributes

        /// <summary>
        /// Country identifier
        /// </summary>
        public int IDCountry
        {
            get { return _Attributes.IDCountry; }
        }

        /// <summary>
        /// ISO code of the country (2 letters, i.e. CZ)
        /// </summary>
        [ExchangeAttrs(true)]
        public string TextCode
        {
            get
            {
                // Every attribute getter calls CheckAttributes with its property name before
                // reading the field.
                CheckAttributes("TextCode");
                return _Attributes.TextCode;
            }
            set
            {
                _Attributes.TextCode = SetAttrribute(_Attributes.TextCode, value);
            }
        }

        /// <summary>
        /// Name of the country
        /// </summary>
        [ExchangeAttrs(true)]
        public string TextID
        {
            // TextID is not stored in the country attributes; both directions go to the ISObject.
            get { return ISObject.TextID;}
            set { ISObject.TextID = value;}
        }

        /// <summary>
        /// Is country disabled
        /// </summary>
        [ExchangeAttrs(true)]
        public bool Disabled
        {
            get
            {
                CheckAttributes("Disabled");
                return _Attributes.Disabled;
            }
            set
            {
                _Attributes.Disabled = SetAttrribute(_Attributes.Disabled, value);
            }
        }

        /// <summary>
        /// format output adresy
        /// </summary>
        [ExchangeAttrs(true)]
        public string AddressFormat
        {
            get
            {
                CheckAttributes("AddressFormat");
                return _Attributes.AddressFormat;
            }
            set
            {
                _Attributes.AddressFormat = SetAttrribute(_Attributes.AddressFormat, value);
            }
        }

        /// <summary>
        /// Default language ID (holds names)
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
        /// LanguageDependant objekt 1:1
        /// </summary>
        public LanguageDependant LanguageDependant
        {
            get
            {
                // The loaded object is written back into the field, and GetPropertyValue receives
                // the cached instance and the key. There is no setter, so the link is made only by
                // the constructors or by this lookup.
                return _LanguageDependant = (LanguageDependant)GetPropertyValue("LanguageDependant", _LanguageDependant, IDLanguageDependant);
            }

        }

        #endregion

        #region Collections_Related

        private PostageIntervalLumpPriceToCountryCollection related_PostageIntervalLumpPriceToCountries
        {
            get { return _related_PostageIntervalLumpPriceToCountries; }
            set { _related_PostageIntervalLumpPriceToCountries = value; }
        }

        private WeightIntervalPriceToCountryCollection related_WeightIntervalPriceToCountries
        {
            get { return _related_WeightIntervalPriceToCountries; }
            set { _related_WeightIntervalPriceToCountries = value; }
        }

        private CountryForbiddenDeliveryMethodCollection related_CountryForbiddenDeliveryMethods
        {
            get { return _related_CountryForbiddenDeliveryMethods; }
            set { _related_CountryForbiddenDeliveryMethods = value; }
        }

        public CountryVATRateCollection CountryVATRates
        {
            get 
            {
                // Created once, on first read, with this country as owner and "CountryVatRate" as
                // its name; later reads return the same instance.
                if (_CountryVATRates == null) 
                    _CountryVATRates = new CountryVATRateCollectionForCountry(_BusinessCore, "CountryVatRate", this);
                return _CountryVATRates; 
            }
        }

        private DeliveryMethodPostLumpPriceToCountryCollection related_DeliveryMethodPostLumpPriceToCountries
        {
            get { return _related_DeliveryMethodPostLumpPriceToCountries; }
            set { _related_DeliveryMethodPostLumpPriceToCountries = value; }
        }

        private AddressCollection related_Addresss
        {
            get { return _related_Addresss; }
            set { _related_Addresss = value; }
        }

        #endregion

        public Country(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        public Country(BusinessCore inBusinessCore)
            : base((int)ISObjectTypeEnum.COUNTRY, inBusinessCore)
        {
            // A new country gets an empty LanguageDependant so that texts can be added before the
            // first save; SaveAttrs then inserts it and copies its key.
            _LanguageDependant = new LanguageDependant(_BusinessCore);
        }


        public Country(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }

        public Country(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
            : base((int)ISObjectTypeEnum.COUNTRY, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
        {
            // Only when the base constructor leaves the object in the INSERTED state does it get a
            // fresh LanguageDependant; otherwise the LanguageDependant property looks it up by
            // IDLanguageDependant.
            if (_SaveState == EnumSaveState.INSERTED)
                _LanguageDependant = new LanguageDependant(_BusinessCore);
        }
        

        #region LanguageDependText
        
        /// <summary>
        /// Cached texts of the default language; null until DefaultLangAttrs is first read or when
        /// loading them failed.
        /// </summary>
        private LanguageAttrs _DefaultLangAttrs = null;

        public LanguageAttrs SelectedLangAttrs
        {
            get { return LanguageDependant.SelectedLangAttrs; }
        }

        public LanguageAttrs DefaultLangAttrs
        {
            get
            {
                // A null cache triggers a load on every read, so a failed load is retried each
                // time.
                if (_DefaultLangAttrs == null)
                    SetDefLangAttrs(_BusinessCore.GetDefaultLanguage());

                return _DefaultLangAttrs;

            }
        }

        private void SetDefLangAttrs(Language language)
        {
            // The check is made on the core's default language, not on the argument; without one,
            // EActiveLanguageNotSet is thrown.
            if (_BusinessCore.GetDefaultLanguage() != null)
            {


                // Reloads only when nothing is cached or the cached texts belong to a different
                // language than the one requested.
                if (_DefaultLangAttrs == null || _DefaultLangAttrs.IDLanguage != language.IDLanguage)
                {
                    string prefix = this.GetThisPropertyName();
                    
                    // For example, when this object is held under the property name "Country", the
                    // prefix becomes "Country.DefaultLanguageAttrs"; with no property name it is
                    // just "DefaultLanguageAttrs".
                    prefix = prefix == string.Empty ? "DefaultLanguageAttrs" : prefix + ".DefaultLanguageAttrs";

                    // Texts already present in the object data under that prefix are used first;
                    // only otherwise are they looked up through the LanguageDependant for the
                    // given language.
                    if (IsExistsPropertyObjectData(prefix))
                    {
                        try
                        {
                            _DefaultLangAttrs = new LanguageAttrs(_BusinessCore, _ObjectData, prefix);
                        }
                        catch (EPrimaryKeyIsNull)
                        {
                            // A missing primary key in the object data means there are no default
                            // texts, so the cache stays null instead of failing.
                            _DefaultLangAttrs = null;
                        }
                    }
                    else
                    {
                        try
                        {
                            // A country that is not yet inserted, or that has no texts for this
                            // language, ends with a null cache instead of an exception.
                            _DefaultLangAttrs = new LanguageAttrs(_BusinessCore, LanguageDependant, language, false);
                        }
                        catch (EObjectNotInserted)
                        {
                            _DefaultLangAttrs = null;
                        }
                        catch (EdbItmNotExists)
                        {
                            _DefaultLangAttrs = null;
                        }

                    }
                }
            }
            else
                throw new EActiveLanguageNotSet();
        }

        [ExchangeAttrs(true, "Country", "LanguageDependant")]
        public LanguageAttrsCollection LanguageAttrs
        {
            get
            {
                // The texts of all languages come from the LanguageDependant, so this getter also
                // triggers its lookup when it is not yet loaded.
                return (LanguageAttrsCollection)LanguageDependant.LanguageAttrs;
            }
        }

        #endregion

        
        #region Methods


        public DeliveryMethodCollection EnabledDeliveryMethods
        {
            get
            {
                // Created once, on first read, with this country as owner under the name
                // "EnabledDeliveryMethods".
                if (_DeliveryMethods == null)
                {
                    _DeliveryMethods = new DeliveryMethodCollectionForCountry(_BusinessCore, "EnabledDeliveryMethods", this);
                }


                return _DeliveryMethods;
            }
        }

        private DeliveryMethodCollection _DeliveryMethods = null;

        public string Name
        {
            get
            {
                // Fallback order: selected-language texts, then default-language texts, then null.
                // For example, with no selected texts and a default name of "Germany", the getter
                // returns "Germany".
                if (SelectedLangAttrs != null)
                    return SelectedLangAttrs.Name;
                else if (DefaultLangAttrs != null)
                    return DefaultLangAttrs.Name;
                else
                    return null;
            }
            set
            {
                // When there are no selected texts yet, texts for the active language are added
                // first, and the value is then written through SelectedLangAttrs.
                if (SelectedLangAttrs == null)
                    AddLanguageAttrs(_BusinessCore.ActiveLanguage);
                SelectedLangAttrs.Name = value;
            }
        }

        public string Description
        {
            get
            {
                if (SelectedLangAttrs != null)
                    return SelectedLangAttrs.Description;
                else if (DefaultLangAttrs != null)
                    return DefaultLangAttrs.Description;
                else
                    return null;
            }
            set
            {
                if (SelectedLangAttrs == null)
                    AddLanguageAttrs(_BusinessCore.ActiveLanguage);
                SelectedLangAttrs.Description = value;
            }
        }

        public override void PrefillValues()
        {
            // Without an active language nothing is prefilled.
            if (_BusinessCore.ActiveLanguage != null)
                AddLanguageAttrs(_BusinessCore.ActiveLanguage);
        }

        public LanguageAttrs AddLanguageAttrs(Language Language)
        {
            // A linear search by IDLanguage returns existing texts, so repeated calls for the same
            // language never add a duplicate.
            for (int i=0; i< LanguageAttrs.Count;i++)
            {
                if (LanguageAttrs[i].IDLanguage == Language.IDLanguage)
                    return LanguageAttrs[i];
            }

            // The new texts are tied to this country's LanguageDependant and added to its
            // collection, so they are saved with it.
            LanguageAttrs tLanguageAttrs = new LanguageAttrs(_BusinessCore, LanguageDependant, Language, true);
            LanguageAttrs.Add(tLanguageAttrs);
            return tLanguageAttrs;
        }

        
        /// <summary>
        /// The fixed-language default names below all read and write straight through to the
        /// LanguageDependant.
        /// </summary>
        public string DefaultNameCS
        {
            get
            {
                return LanguageDependant.DefaultNameCS;
            }
            set
            {
                LanguageDependant.DefaultNameCS = value;
            }
        }

        public string DefaultNameEN
        {
            get
            {
                return LanguageDependant.DefaultNameEN;
            }
            set
            {
                LanguageDependant.DefaultNameEN = value;
            }
        }

        public string DefaultNameSK
        {
            get
            {
                return LanguageDependant.DefaultNameSK;
            }
            set
            {
                LanguageDependant.DefaultNameSK = value;
            }
        }


        
        public string DefaultNameDE
        {
            get
            {
                return LanguageDependant.DefaultNameDE;
            }
            set
            {
                LanguageDependant.DefaultNameDE = value;
            }
        }


        public override void CopyLangTexts(Language lang)
        {
            // Copying and checking texts for a language are both delegated to the
            // LanguageDependant, which owns every text of the country.
            LanguageDependant.CopyLangTexts(lang);
        }
        public override bool ExistLangTexts(Language lang)
        {
            return LanguageDependant.ExistLangTexts(lang);
        }



        #endregion

        
    }
}
