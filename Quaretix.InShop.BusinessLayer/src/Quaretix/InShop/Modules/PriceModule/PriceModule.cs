/*
 * Collects the price-calculation settings for one BusinessCore. The constructor reads the
 * PRICESETTINGS section and resolves the default country, price lists and currency. It also pushes
 * the DISCOUNTWAY and SPDISCOUNTWAY settings onto the price calculation levels and the special
 * discount way. Most flags are read lazily on first access into nullable fields. They fall back to
 * fixed defaults when the stored value is missing or of another type, and they stay cached until a
 * setter or ClearPrices changes them. The active VAT country and active currency are resolved on
 * demand from the user account and the defaults.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;
using System.Collections;
using Quaretix.InShop.Modules.InshopPaymentPluginInterface;
using System.Data;

namespace Quaretix.InShop.Modules.PriceModule {
  public class PriceModule {
    public const int ExtrapayCount = 5;
    public const string EXTRAPAY_EXTRAPAYINPRICE = "EXTRAPAYINPRICE";
    public const string EXTRAPAY_INCLUDECOMPONENT = "INCLUDECOMPONENT";
    public const string EXTRAPAY_ORDEREXTRAPAYINCLUDE = "ORDEREXTRAPAYINCLUDE";
    public const string EXTRAPAY_DISCOUNTONEXTRAPAY = "DISCOUNTONEXTRAPAY";
    public const string EXTRAPAY_EXTRAPAYONDELIVERY = "EXTRAPAYONDELIVERY";
    public const string EXTRAPAY_EXTRAPAYONPAYMENT = "EXTRAPAYONPAYMENT";
    public const string EXTRAPAY_SUBSECTION = "EXTRAPAY_";
    private BusinessCore _BusinessCore = null;

    private GlobalSettSection _PaymentSetting = null;
    private CurrencyCollection _Currencies;
    private Country _DefaultCountry;
    private PriceList _DefBuyingPriceList = null;
    private PriceList _DefRecPriceList = null;
    private PriceList _DefEndPriceList = null;
    private Currency _DefaultCurrency;
    private int _IDDefaultPriceList;
    private DiscountTypeCollection _DiscountTypes;
    private PriceCalculationLevelCollection _PriceCalculationLevels;
    private Currency _ActiveCurrency = null;
    private Country _ActiveVatCountry = null;
    /// <summary>
    /// Created once with the module. Only a getter exposes it, so callers add modules to this same
    /// list.
    /// </summary>
    private List<IInshopPaymentPluginInterface> _ExtModules = new List<IInshopPaymentPluginInterface>();
    private Hashtable _PriceCalcArgs = new Hashtable();
    private Hashtable _ObsoleteParams = null;
    /// <summary>
    /// Null in each of these fields means the matching property has not yet read its value from
    /// PRICESETTINGS; the first read fills it in.
    /// </summary>
    private CalcPrice.EnumRoundType? _RoundType = null;
    private bool? _UsingRecommendedPrice = null;
    private bool? _UsingBuyingPrice = null;
    private bool? _NotApplyDiscountOnIndividualPrice = null;
    private bool? _NotApplyDiscountOnGroupPrice = null;
    private int? _DiscountApplyOnAmountPrices = null;
    private bool? _PreferAmountPrice = null;
    private bool? _CheckAmountPrices = null;
    private bool? _ApplyAmountPrices = null;
    private bool? _IncludeMinAmountLowLimit = null;
    private EnumComponentDiscountApplyWay? _ComponentDiscountApplyWay = null;
    private bool? _CheckBuyingPriceEnabled = null;

    private GlobalSettSection _ExtraPay = null;
    #region Properties

    public Country DefaultCountry {
      get { return _DefaultCountry; }
    }

    public PriceList DefBuyingPriceList {
      get { return _DefBuyingPriceList; }
    }

    public PriceList DefRecommendedPriceList {
      get { return _DefRecPriceList; }
    }

    public Country ActiveVatCountry {
      get {
        // Resolved once and cached. Anonymous users get the default country. Other users get the
        // country of their subject's contact address, and the default country whenever the
        // subject, the address or its country is null.
        if (_ActiveVatCountry == null) {
          if (_BusinessCore.UserSession.UserAccount.IsAnonymous) {
            _ActiveVatCountry = _DefaultCountry;
          } else {
            if (_BusinessCore.UserSession.UserAccount.Subject != null && _BusinessCore.UserSession.UserAccount.Subject.ContactAddress != null)
              _ActiveVatCountry = _BusinessCore.UserSession.UserAccount.Subject.ContactAddress.Country;

            if (_ActiveVatCountry == null) _ActiveVatCountry = _DefaultCountry;
          }
        }
        return _ActiveVatCountry;
      }
      // Assigning null makes the next read resolve the country again from the current user
      // account.
      set { _ActiveVatCountry = value; }
    }

    public List<IInshopPaymentPluginInterface> ExtModules {
      get { return _ExtModules; }
    }

    public Hashtable PriceCalcArgs {
      get { return _PriceCalcArgs; }
      set { _PriceCalcArgs = value; }
    }

    public Hashtable ObsoleteParams {
      get { return _ObsoleteParams; }
      set { _ObsoleteParams = value; }
    }

    public Currency ActiveCurrency {
      get {
        // An unset active currency falls back to the default currency, and that value is then
        // kept.
        if (_ActiveCurrency == null) _ActiveCurrency = _DefaultCurrency;
        return _ActiveCurrency;
      }
      set { _ActiveCurrency = value; }
    }

    public GlobalSettSection PaymentSetting {
      get { return _PaymentSetting; }
    }

    public CurrencyCollection Currencies {
      get { return _Currencies; }
    }
    /// <summary>
    /// Typ zaokrouhlov√°n√≠ v cen√≠kov√©m modulu
    /// </summary>
    public CalcPrice.EnumRoundType RoundType {
      get {
        if (!_RoundType.HasValue) {
          // Only a boxed int is accepted; any other type, or no value, gives ROUND. There is no
          // setter and ClearPrices leaves this field alone, so the first read holds for the
          // module's life.
          object o = _PaymentSetting.FindValue("BASIC", "COMPONENTROUNDINGTYPE");
          if (o != null && o is int)
            _RoundType = (CalcPrice.EnumRoundType)o;
          else
            _RoundType = CalcPrice.EnumRoundType.ROUND;
        }
        return _RoundType.Value;
      }
    }
    /// <summary>
    /// Pou≈æit√≠ extern√≠ doporuƒçen√© ceny v cen√≠kov√©m modulu
    /// </summary>
    public bool UsingRecommendedPrice {
      get {
        if (!_UsingRecommendedPrice.HasValue) {
          object o = _PaymentSetting.FindValue("BASIC", "USINGRECOMMENDEDPRICE");
          // A value that is not a bool, such as an int 1, counts as missing and gives false.
          if (o != null && o is bool) {
            _UsingRecommendedPrice = (bool)o;
          } else {
            _UsingRecommendedPrice = false;
          }
        }
        return _UsingRecommendedPrice.Value;
      }
      // An assigned value overrides the stored setting until ClearPrices resets the field to null,
      // after which the setting is read again.
      set {
        _UsingRecommendedPrice = value;
      }
    }
    /// <summary>
    /// Pou≈æit√≠ extern√≠ n√°kupn√≠ ceny v cen√≠kov√©m modulu
    /// </summary>
    public bool UsingBuyingPrice {
      get {
        if (!_UsingBuyingPrice.HasValue) {
          object o = _PaymentSetting.FindValue("BASIC", "USINGBUYINGPRICE");
          if (o != null && o is bool) {
            _UsingBuyingPrice = (bool)o;
          } else {
            _UsingBuyingPrice = false;
          }
        }
        return _UsingBuyingPrice.Value;
      }
      set {
        _UsingBuyingPrice = value;
      }
    }
    /// <summary>
    /// Nebudou se aplikovat slevy (AMOUNT/PERCENTAGE/MIN)  na individu√°lni ceny
    /// </summary>
    public bool NotApplyDiscountOnIndividualPrice {
      get {
        if (!_NotApplyDiscountOnIndividualPrice.HasValue) {
          object o = _PaymentSetting.FindValue("BASIC", "NOTAPPPLYDISCOUNTONTINDIVIDUALPRICE");
          if (o != null && o is bool) {
            _NotApplyDiscountOnIndividualPrice = (bool)o;
          } else {
            // When the value is missing or not a bool, the default is true, so the flag is on
            // unless the setting holds false.
            _NotApplyDiscountOnIndividualPrice = true;
          }
        }
        return _NotApplyDiscountOnIndividualPrice.Value;
      }
    }
    /// <summary>
    /// Nebudou se aplikovat slevy (AMOUNT/PERCENTAGE/MIN) na cen√≠kov√© ceny
    /// </summary>
    public bool NotApplyDiscountOnGroupPrice {
      get {
        if (!_NotApplyDiscountOnGroupPrice.HasValue) {
          object o = _PaymentSetting.FindValue("BASIC", "NOTAPPPLYDISCOUNTONTGROUPPRICE");
          if (o != null && o is bool) {
            _NotApplyDiscountOnGroupPrice = (bool)o;
          } else {
            _NotApplyDiscountOnGroupPrice = true;
          }
        }
        return _NotApplyDiscountOnGroupPrice.Value;
      }
    }
    /// <summary>
    /// Aplikuj slevy na mno≈æstevn√≠ ceny
    /// </summary>
    public int DiscountApplyOnAmountPrices {
      get {
        if (!_DiscountApplyOnAmountPrices.HasValue) {
          // This value comes from the AMOUNTPRICES subsection and must be a boxed int; anything
          // else gives 0.
          object o = _PaymentSetting.FindValue("AMOUNTPRICES", "DISCOUNTAPPLY");
          if (o != null && o is int) {
            _DiscountApplyOnAmountPrices = ((int)o);
          } else {
            _DiscountApplyOnAmountPrices = 0;
          }
        }
        return _DiscountApplyOnAmountPrices.Value;
      }
    }
    /// <summary>
    /// Prefer mno≈æstevn√≠ ceny
    /// </summary>
    public bool PreferAmmountPrice {
      get {
        if (!_PreferAmountPrice.HasValue) {
          object o = _PaymentSetting.FindValue("AMOUNTPRICES", "PREFERAMOUNTPRICE");
          if (o != null && o is bool) {
            _PreferAmountPrice = (bool)o;
          } else {
            _PreferAmountPrice = false;
          }
        }
        return _PreferAmountPrice.Value;
      }
    }
    /// <summary>
    /// Kontrola MIN mno≈æstv√≠
    /// </summary>
    public bool CheckAmountPrices {
      get {
        if (!_CheckAmountPrices.HasValue) {
          object o = _PaymentSetting.FindValue("AMOUNTPRICES", "CHECKPRICES");
          if (o != null && o is bool) {
            _CheckAmountPrices = (bool)o;
          } else {
            _CheckAmountPrices = false;
          }
        }
        return _CheckAmountPrices.Value;
      }
    }
    /// <summary>
    /// Pou≈æit√≠ mno≈æstevn√≠ch cen pro levely
    /// </summary>
    public bool ApplyAmountPrices {
      get {
        if (!_ApplyAmountPrices.HasValue) {
          object o = _PaymentSetting.FindValue("AMOUNTPRICES", "APPLYAMOUNTPRICES");
          if (o != null && o is bool) {
            _ApplyAmountPrices = (bool)o;
          } else {
            // When the value is missing or not a bool, the default is true. ClearPrices does not
            // reset this field.
            _ApplyAmountPrices = true;
          }
        }
        return _ApplyAmountPrices.Value;
      }
    }
    /// <summary>
    /// Ber do √∫vahy doln√≠ hranici pro posledn√≠ pr√°h
    /// </summary>
    public bool IncludeMinAmountLowLimit {
      get {
        if (!_IncludeMinAmountLowLimit.HasValue) {
          object o = _PaymentSetting.FindValue("AMOUNTPRICES", "INCLUDEMINLIMIT");
          if (o != null && o is bool) {
            _IncludeMinAmountLowLimit = (bool)o;
          } else {
            _IncludeMinAmountLowLimit = true;
          }
        }
        return _IncludeMinAmountLowLimit.Value;
      }
    }
    /// <summary>
    /// Clear flats for cleared prices
    /// </summary>
    public void ClearPrices() {
      // Resets seven cached fields so that their next reads go back to the settings. RoundType,
      // ApplyAmountPrices, IncludeMinAmountLowLimit, ComponentDiscountApplyWay and
      // CheckBuyingPriceEnabled keep their cached values.
      _UsingRecommendedPrice = null;
      _UsingBuyingPrice = null;
      _NotApplyDiscountOnIndividualPrice = null;
      _NotApplyDiscountOnGroupPrice = null;
      _DiscountApplyOnAmountPrices = null;
      _PreferAmountPrice = null;
      _CheckAmountPrices = null;
    }
    /// <summary>
    /// Aplikauj cenov√© √∫rovnƒõ na s√©riov√© komponenty
    /// </summary>
    public EnumComponentDiscountApplyWay ComponentDiscountApplyWay {
      get {
        if (!_ComponentDiscountApplyWay.HasValue) {
          object o = _PaymentSetting.FindValue("BASIC", "ComponentDiscountApplyWay");
          if (o != null && o is int) {
            // The boxed int is cast straight to the enum, so an int with no named member is kept
            // as is. A missing or non-int value gives ALL.
            _ComponentDiscountApplyWay = ((EnumComponentDiscountApplyWay)o);
          } else {
            _ComponentDiscountApplyWay = EnumComponentDiscountApplyWay.ALL;
          }
        }
        return _ComponentDiscountApplyWay.Value;
      }
    }

    public int IDDefaultPriceList {
      get { return _IDDefaultPriceList; }
    }

    public Currency DefaultCurrency {
      get { return _DefaultCurrency; }
    }

    public BusinessCore BusinessCore {
      get { return _BusinessCore; }
    }
    public bool CheckBuyingPriceEnabled {
      // An assigned value is kept for the module's life, because ClearPrices does not reset this
      // field.
      set { _CheckBuyingPriceEnabled = value; }
      get {
        if (!_CheckBuyingPriceEnabled.HasValue) {
          object o = _PaymentSetting.FindValue("BASIC", "CHECKPRICEVERSUSBUYING");
          if (o != null && o is bool) {
            _CheckBuyingPriceEnabled = ((bool)o);
          } else {
            _CheckBuyingPriceEnabled = false;
          }
        }
        return _CheckBuyingPriceEnabled.Value;
      }
    }
    #endregion
    #region Constructors

    public PriceModule(BusinessCore inBusinessCore) {
      // _BusinessCore must be set first, because the helper calls at the end reach
      // PriceCalculationLevels, which builds its collection from _BusinessCore.
      _BusinessCore = inBusinessCore;
      _PaymentSetting = inBusinessCore.GetGlobalSettSection("PRICESETTINGS");
      _Currencies = inBusinessCore.GetCurrencies();
      CountryCollection countries = inBusinessCore.GetCountries();
      GlobalSettSubSection subsection = PaymentSetting.FindSubSection("BASIC");
      GlobalSettValue countryValue = _BusinessCore.GetGlobalSettingValue("PRICESETTINGS", "BASIC", "DEFAULTCOUNTRY");
      // An empty stored setting falls back to the setting's DefaultValue, and the result is looked
      // up as a country external ID.
      _DefaultCountry = _BusinessCore.GetCountryByExternalID(countryValue.GetSettValue().ToString() == String.Empty ? countryValue.DefaultValue.ToString() : countryValue.GetSettValue().ToString());
      // If no country matches that external ID, the country with external ID "CZ" is used.
      if (_DefaultCountry == null) _DefaultCountry = _BusinessCore.GetCountryByExternalID("CZ");
      // Starts at 1. The active profile's DefaultPriceListID can replace it, and any result of
      // zero or below is reset to 1. For example, a profile value of 0 becomes 1, and a value of 5
      // stays 5.
      _IDDefaultPriceList = 1;
      ISObjectBase profile = _BusinessCore.ActiveProfile;

      object priceListID = null;
      if (profile != null)
        priceListID = _BusinessCore.ActiveProfile.GetValue("DefaultPriceListID");

      // The unboxing cast needs the profile to return a boxed int; another type throws
      // InvalidCastException.
      if (priceListID != null)
        _IDDefaultPriceList = (int)priceListID;

      if (_IDDefaultPriceList <= 0) _IDDefaultPriceList = 1;
      if (profile != null)
        _DefBuyingPriceList = _BusinessCore.ActiveProfile.GetValue("DefBuyingPriceList") as PriceList;
      // If there is no profile, or its value is not a PriceList, the price list with this external
      // ID is used. The recommended price list below follows the same rule.
      if (_DefBuyingPriceList == null) _DefBuyingPriceList = _BusinessCore.GetPriceListByExternalID("PRICELIST_DEFAULTBUYING");
      if (profile != null)
        _DefRecPriceList = _BusinessCore.ActiveProfile.GetValue("DefRecPriceList") as PriceList;
      if (_DefRecPriceList == null) _DefRecPriceList = _BusinessCore.GetPriceListByExternalID("PRICELIST_DEFAULTREC");
      _DefaultCurrency = _Currencies.GetDefaultCurrency();
      // If GetDefaultCurrency returns null, the first currency in the collection is used.
      if (_DefaultCurrency == null) _DefaultCurrency = _Currencies[0];

      // Both helpers read the BASIC subsection fetched above.
      AppPriceSettsOnPriceCalcLevels(subsection);

      ReadSpDiscountWay(subsection);

      // Read last and exposed unchanged through the ExtraPay property.
      _ExtraPay = _BusinessCore.GetGlobalSettSection("EXTRAPAY");
    }


    public GlobalSettSection ExtraPay {
      get { return _ExtraPay; }
    }
    private void AppPriceSettsOnPriceCalcLevels(GlobalSettSubSection subsection) {
      // An EPropertyNotFound thrown while reading or applying the setting is swallowed, and the
      // levels keep whatever types they already have.
      try {
        PriceCalculationLevel pcl;
        object obj = subsection.GetSettValue("DISCOUNTWAY");
        if (obj != null && (obj is short || obj is int)) {
          // Convert.ToInt16 throws OverflowException for an int outside the short range, and the
          // catch below does not handle that exception.
          short iDiscountApplicationType = System.Convert.ToInt16(obj);

          // Proto≈æe na na≈°i stranƒõ je EnumDiscountApplicationType definov√°n
          // trochu jinak (o jeden ni≈æ) ne≈æ jako je tome ve starch verz√≠ch
          iDiscountApplicationType++;

          // Example: a stored DISCOUNTWAY of 2 becomes 3 and is written only to levels whose
          // current DiscountApplicationType is above zero; levels at zero or below keep theirs.
          for (int i = 0; i < PriceCalculationLevels.Count; i++) {
            pcl = PriceCalculationLevels[i];
            // pokud je ji≈æ nastaven obehod slev pou≈æij ho
            if (pcl.DiscountApplicationType > 0)
              pcl.DiscountApplicationType = iDiscountApplicationType;
          }
        }
      }
      catch (EPropertyNotFound) {
      }
    }

    /// <summary>
    /// MAX stays in force when SPDISCOUNTWAY is missing or is neither a short nor an int.
    /// </summary>
    private EnumSpecialDiscountWay _SpecialDiscountWay = EnumSpecialDiscountWay.MAX;

    private void ReadSpDiscountWay(GlobalSettSubSection subsection) {
      try {
        object obj = subsection.GetSettValue("SPDISCOUNTWAY");
        if (obj != null && (obj is short || obj is int)) {
          // The value goes through Convert.ToInt16 before the enum cast, so the same short-range
          // rule applies as for DISCOUNTWAY.
          _SpecialDiscountWay = (EnumSpecialDiscountWay)(System.Convert.ToInt16(obj));
        }
      }
      catch (EPropertyNotFound) {
      }
    }

    public EnumSpecialDiscountWay SpecialDiscountWay {
      get { return _SpecialDiscountWay; }
    }
    #endregion Constructors
    #region Public methods

    public PriceList DefaultPriceList {
      get {
        // Looked up by IDDefaultPriceList on first access. A null result is not cached, so the
        // lookup runs again on the next read.
        if (_DefEndPriceList == null) _DefEndPriceList = _BusinessCore.GetPriceList(IDDefaultPriceList);
        return _DefEndPriceList;
      }
    }
    public DiscountTypeCollection DiscountTypes {
      get {
        // Built on first access and then reused.
        if (_DiscountTypes == null) _DiscountTypes = new DiscountTypeCollection(_BusinessCore, "DiscountTypes");
        return _DiscountTypes;
      }
    }
    public PriceCalculationLevelCollection PriceCalculationLevels {
      get {
        // Built on first access. The constructor already triggers this through
        // AppPriceSettsOnPriceCalcLevels.
        if (_PriceCalculationLevels == null) _PriceCalculationLevels = new PriceCalculationLevelCollection(_BusinessCore, "PriceCalculationLevels");
        return _PriceCalculationLevels;
      }
    }
    internal void RefreshCurrencies() {
      // Clearing the active currency discards any explicit choice, so the next ActiveCurrency read
      // returns the newly read default.
      _ActiveCurrency = null;
      _DefaultCurrency = _Currencies.GetDefaultCurrency();
      if (_DefaultCurrency == null) _DefaultCurrency = _Currencies[0];
    }

    #endregion

  }
}
