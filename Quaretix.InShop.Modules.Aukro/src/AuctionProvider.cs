/*
 * Wraps one persisted auction-provider row (AuctionProviderAttributes) in an ISObjectBase subclass
 * and adds the provider's related data and defaults. Scalar properties read through
 * CheckAttributes and write through SetAttrribute into the row. Child collections are created
 * lazily on first access. Listing defaults and delivery ways are read from and written to the
 * PREDEFINED sub-section of a global settings section, loaded once by UniqueID. SaveAttrs then
 * writes the row, any loaded categories and any loaded settings section. A few direct SQL queries
 * against Aukro_Auction join ISObject so that only rows with bitIsDeleted = 0 count.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc;
using System.Security.Cryptography;

namespace Quaretix.InShop.Modules.Aukro
{
    /// <summary>
    /// Persisted row of an auction provider. int.MinValue and empty strings mean "not set".
    /// </summary>
    public class AuctionProviderAttributes : ISObjectBaseAttributes
    {
        /// <summary>
        /// This field is the row's primary key, exposed through the GetPrimaryKey and SetPrimaryKey
        /// pair below.
        /// </summary>
        public int IDProvider = int.MinValue;
        public int CountryCode = int.MinValue;
        public string Name = string.Empty;
        public string UserName = string.Empty;
        /// <summary>
        /// Holds the Base64 SHA-256 hash of the password, never the plain text, when it is set
        /// through UserPassword.
        /// </summary>
        public string UserPassword = string.Empty;
        public string AttributeVersion = string.Empty;
        public string CategoryVersion = string.Empty;
        /// <summary>
        /// CheckFillLoginData needs this, UserName and the password hash all to be non-empty.
        /// </summary>
        public string WebAPIkey = string.Empty;
        /// <summary>
        /// The base class reaches the key only through this pair, so assigning either IDProvider or
        /// the primary key changes the same field.
        /// </summary>
        public override int GetPrimaryKey()
        {
            return IDProvider;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDProvider = Value;
        }

    }

    public class AuctionProvider : ISObjectBase
    {
        /// <summary>
        /// STANDARD is 0 and BUYNOW is 1. PreferredAuctionType returns only BUYNOW.
        /// </summary>
        public enum AUCTIONTYPEENUM {STANDARD = 0, BUYNOW = 1};
        public enum EnumPriceDefinition { ENDPRICE, SPECIALPRICELIST };

        /// <summary>
        /// Each int default is boxed and handed to GetSettValue, then read back with an (int)
        /// unboxing cast. A stored setting must therefore also come back as a boxed Int32, or the
        /// Preferred* getter throws InvalidCastException.
        /// </summary>
        public const int DEFAULT_DURATION = 2;
        public const int DEFAULT_COUNTRY = 56;
        public const int DEFAULT_REGION = 0;
        public const int DEFAULT_MEASUREMENT_UNIT = 0;
        public const int DEFAULT_BILLING = 1;
        public const int DEFAULT_PREFERREDPAYWAY = 0;
        public const int DEFAULT_EXTRAPAYCONDS = 0;
        public const int DEFAULT_FREEPAYWAYS = 0;
        public const int DEFAULT_EXTRAELECTIONS = 0;
        public const int DEFAULT_ENDPRICEDEFINITION = 0;

        /// <summary>
        /// This is created with the object. CreateAttributes replaces it only when it is null.
        /// </summary>
        AuctionProviderAttributes _Attributes = new AuctionProviderAttributes();
        /// <summary>
        /// These four stay null until their property is first read. SaveAttrs relies on that to
        /// skip categories that were never loaded.
        /// </summary>
        ProviderAuctionCategoryCollection _Categories = null;
        ProviderAuctionAttributeCollection _Aukro_Attributes = null;
        AuctionCollectionForProvider _Auctions = null;
        AuctionDealCollectionForProvider _AuctionDeals = null;
        /// <summary>
        /// Lets the base class load, compare and save this instance's row.
        /// </summary>
        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }
        /// <summary>
        /// Returns the lowest status among the product's non-deleted auctions, or null when it has
        /// none. IDProduct is formatted straight into the SQL text.
        /// </summary>
        public EnumAuctionState? GetAuctionStateOfProduct(int IDProduct)
        {
            // TOP 1 combined with ORDER BY intStatus picks the smallest status. Example:
            // non-deleted auctions with statuses 3 and 1 give 1.
            const string QUERY = "SELECT TOP 1 intStatus FROM [AUKRO_Auction] inner join isobject on isobject.intidisobject = [Aukro_Auction].intidisobject WHERE intIDProduct = {0} and bitisdeleted=0 ORDER BY intStatus";
            object state = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, string.Format(QUERY, IDProduct));
            // ExecuteScalar gives null when no row matches and DBNull when the column is null.
            // Both end in a null result.
            if (state != null && state != DBNull.Value)
            {
                // Convert.ToInt32 accepts whatever numeric type the provider returns. The cast to
                // the enum does not check that the number is a defined member.
                return (EnumAuctionState)Convert.ToInt32(state);

            }
            return null;
        }

        protected override void CreateAttributes()
        {
            if (_Attributes == null) _Attributes = new AuctionProviderAttributes();
        }

        public int IDProvider
        {
            // CheckAttributes is given the property name before the field is read. The other
            // scalar getters follow the same pattern.
            get { CheckAttributes("IDProvider"); return _Attributes.IDProvider; }
            set { _Attributes.IDProvider = SetAttrribute(_Attributes.IDProvider, value); }
        }

        public int CountryCode
        {
            get { CheckAttributes("CountryCode"); return _Attributes.CountryCode; }
            set { _Attributes.CountryCode = SetAttrribute(_Attributes.CountryCode, value); }
        }

        [ExchangeAttrs(true)]
        public string Name
        {
            get { CheckAttributes("Name"); return _Attributes.Name; }
            set { _Attributes.Name = SetAttrribute(_Attributes.Name, value); }
        }

        [ExchangeAttrs(true)]
        public string UserName
        {
            get { CheckAttributes("UserName"); return _Attributes.UserName; }
            set { _Attributes.UserName = SetAttrribute(_Attributes.UserName, value); }
        }

        /// <summary>
        /// Write-only. The value is hashed before it is stored, so it cannot be read back. Use
        /// UserHashPassword to read or copy the stored hash.
        /// </summary>
        [ExchangeAttrs(true)]
        public string UserPassword
        {
            set
            {
                // Every assignment is hashed, including an empty string. "" therefore stores a
                // 44-character hash, which CheckFillLoginData then treats as a password that is
                // present. Assigning null fails inside UTF8Encoding.GetBytes with
                // ArgumentNullException.
                _Attributes.UserPassword = SetAttrribute(_Attributes.UserPassword, getHash(value));
            }
        }

        [ExchangeAttrs(true)]
        public string AttributeVersion
        {
            get { CheckAttributes("AttributeVersion"); return _Attributes.AttributeVersion; }
            set { _Attributes.AttributeVersion = SetAttrribute(_Attributes.AttributeVersion, value); }
        }

        [ExchangeAttrs(true)]
        public string CategoryVersion
        {
            get { CheckAttributes("CategoryVersion"); return _Attributes.CategoryVersion; }
            set { _Attributes.CategoryVersion = SetAttrribute(_Attributes.CategoryVersion, value); }
        }

        /// <summary>
        /// Reads and writes the stored hash as is, with no hashing. Use it to copy an existing
        /// hash, not to set a new password.
        /// </summary>
        [ExchangeAttrs(true)]
        public string UserHashPassword
        {
            // The name passed here is the field name "UserPassword", because this property shares
            // that field with the write-only UserPassword.
            get { CheckAttributes("UserPassword"); return _Attributes.UserPassword; }
            set { _Attributes.UserPassword = SetAttrribute(_Attributes.UserPassword, value); }
        }



        [ExchangeAttrs(true)]
        public string WebAPIkey
        {
            get { CheckAttributes("WebAPIkey"); return _Attributes.WebAPIkey; }
            set { _Attributes.WebAPIkey = SetAttrribute(_Attributes.WebAPIkey, value); }
        }

        private static byte[] StrToByteArray(string str)
        {
            // GetBytes returns only the encoded characters, with no byte-order mark, so the hash
            // depends on the text alone.
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            return encoding.GetBytes(str);
        }

        /// <summary>
        /// UTF-8 bytes are hashed with SHA-256 and encoded as Base64, giving a 44-character string.
        /// The same input always gives the same output because no salt is used.
        /// </summary>
        private string getHash(string pass)
        {
            // A new hasher is created on every call.
            SHA256 sha256 = new SHA256Managed();
            byte[] hash = sha256.ComputeHash(StrToByteArray(pass));
            return Convert.ToBase64String(hash);
        }

        /// <summary>
        /// Login is usable only when the user name, password hash and API key are all non-empty.
        /// </summary>
        public bool CheckFillLoginData()
        {
            // Reads go through the properties, so CheckAttributes runs for each one. The hash is
            // read through UserHashPassword because UserPassword has no getter.
            return !(string.IsNullOrEmpty(this.UserName) || string.IsNullOrEmpty(this.UserHashPassword) || string.IsNullOrEmpty(this.WebAPIkey));
        }

        public ProviderAuctionCategoryCollection Categories
        {
            get
            {
                // Built once and reused, so filters added to Categories.ViewFilter, as in
                // GetRootCategories, stay on this instance.
                if (_Categories == null)
                {
                    _Categories = new ProviderAuctionCategoryCollection(_BusinessCore, "Categories", this);
                }
                return _Categories;
            }
        }

         public ProviderAuctionAttributeCollection Aukro_Attributes
        {
            get
            {
                if (_Aukro_Attributes == null)
                {
                    _Aukro_Attributes = new ProviderAuctionAttributeCollection(_BusinessCore, "Aukro_Attributes", this);
                }
                return _Aukro_Attributes;
            }
        }
        /// <summary>
        /// Categories and settings are saved only when they were loaded, because the lazy fields
        /// stay null until first use. Aukro_Attributes is not saved here.
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            // The base row is written first. An exception there stops the save before categories
            // or settings are written.
            base.SaveAttrs(CheckVersion);
            // _Auctions and _AuctionDeals are not saved here either, even when they were loaded.
            if (_Categories != null)
                _Categories.SaveCollection(CheckVersion);
            // Delivery ways and Preferred* values live in SettingSection, so this save is what
            // persists them.
            if (SettingSection != null)
                SettingSection.Save(CheckVersion);
        }

       


        /// <summary>
        /// Null until PredefinedSettingSubSection is first read by a Preferred* accessor or a
        /// delivery way. Until then SaveAttrs has no settings to save.
        /// </summary>
        GlobalSettSection SettingSection = null;
        GlobalSettSubSection _PredefinedSettingSubSection = null;

        /// <summary>
        /// Each cached way keeps the sub-section reference it was created with and reads and writes
        /// through it on every property access.
        /// </summary>
        AukroPrefferedDeliveryWay _CashOnDelivery = null;
        AukroPrefferedDeliveryWay _CommercialParcel = null;
        AukroPrefferedDeliveryWay _AukroPoint = null;
        AukroPrefferedDeliveryWay _AukroPointCash = null;
        AukroPrefferedDeliveryWay _CourierService = null;
        AukroPrefferedDeliveryWay _CourierCashService = null;
        AukroPrefferedDeliveryWay _EMS = null;
        AukroPrefferedDeliveryWay _GeneralLetter = null;
        AukroPrefferedDeliveryWay _GeneralParcel = null;
        AukroPrefferedDeliveryWay _RecommendedParcel = null;
        AukroPrefferedDeliveryWay _ShipmentAbroad = null;
        AukroPrefferedDeliveryWay _ValuableLetter = null;
        AukroPrefferedDeliveryWay _ValuableParcel = null;

        /// <summary>
        /// These two are free ways that share one FREEPAYMENTS flag value instead of prefixed price
        /// keys.
        /// </summary>
        AukroPrefferedDeliveryWay _PersonCollect = null;
        AukroPrefferedDeliveryWay _EmailPayment = null;


        public AuctionProvider(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }
        public AuctionProvider(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        /// <summary>
        /// Uses the same first argument, 7001, as the external-ID constructor below.
        /// </summary>
        public AuctionProvider(BusinessCore inBusinessCore)
            : base(7001, inBusinessCore)
        {
        }

        public AuctionProvider(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
            : base(7001, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
        {
        }

        /// <summary>
        /// Returns the top-level categories, those whose parent is null. Any failure gives null
        /// instead of an exception, so callers must check for null.
        /// </summary>
        public ProviderAuctionCategoryCollection GetRootCategories()
        {
            ProviderAuctionCategoryCollection view = null;
            try
            {
                // The filter is added to the shared Categories collection's ViewFilter, so each
                // call adds another root filter to that collection.
                Quaretix.InShop.BusinessLayer.DynSql.WhereFilterValue fv = Categories.ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("ParentLevelID"));
                // ISNULL selects rows whose ParentLevelID constraint column is null, which are the
                // top-level entries.
                fv.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.ISNULL;
                fv.Value = 0;
                // The as-cast gives null, without throwing, when GetView returns some other
                // collection type.
                view = Categories.GetView() as ProviderAuctionCategoryCollection;
            }
            catch (Exception)
            {
                // Every exception is swallowed here, including database and configuration errors.
                view = null;
            }
            return view;
        }

        /// <summary>
        /// Mirrors GetRootCategories on the Aukro_Attributes collection. Each call adds another
        /// ISNULL filter to that shared collection's ViewFilter, and any failure returns null.
        /// </summary>
        public ProviderAuctionAttributeCollection GetRootAttributes()
        {
            ProviderAuctionAttributeCollection view = null;
            try
            {
                Quaretix.InShop.BusinessLayer.DynSql.WhereFilterValue fv = Aukro_Attributes.ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("ParentLevelID"));
                fv.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.ISNULL;
                fv.Value = 0;
                view = Aukro_Attributes.GetView() as ProviderAuctionAttributeCollection;
            }
            catch (Exception)
            {
                view = null;
            }
            return view;
        }

        public AuctionCollectionForProvider Auctions
        {
            get 
            {
                // The same lazy pattern as Categories: one instance per provider object.
                if (_Auctions == null)
                    _Auctions = new AuctionCollectionForProvider(_BusinessCore, "AuctionCollections", this);
                return _Auctions;
            }
        }

        public AuctionDealCollectionForProvider AuctionDeals
        {
            get
            {
                if (_AuctionDeals == null)
                    _AuctionDeals = new AuctionDealCollectionForProvider(_BusinessCore, "AuctionDealCollections", this);
                return _AuctionDeals;
            }
        }

        /// <summary>
        /// True when the product has any non-deleted auction with status 0, 1 or 2. ExecuteScalar
        /// returns null when there are no rows.
        /// </summary>
        public bool ProductInActiveAuction(int iDProduct)
        {
            const string QUERY =
@"SELECT intIDAuction FROM [Aukro_Auction] INNER JOIN [ISObject] on [ISObject].[intIDISObject] = [Aukro_Auction].[intIDISObject]
                            WHERE [intIDProduct] = {0} AND [ISObject].[bitIsDeleted] = 0
                            AND (intStatus = 0 OR intStatus = 1 OR intStatus = 2)";
            string query = string.Format(QUERY, iDProduct);
            // ExecuteScalar returns the first column of the first matching row, so one matching
            // auction is enough for true.
            object value = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, query);
            // Example: a product whose only auctions have statuses 3 and 5 matches no row, so the
            // result is false.
            return (value != null);
        }

        /// <summary>
        /// Returns null when no column exists for this provider and attribute. Other exceptions
        /// still propagate.
        /// </summary>
        public AttributeColumn GetAttributeColumn(int IDAuctionAttribute)
        {
            AttributeColumn column = null;
            try
            {
                // Reading IDProvider here runs its CheckAttributes first.
                column = new AttributeColumn(_BusinessCore, IDProvider, IDAuctionAttribute);
            }
            catch (Misc.Exceptions.EdbItmNotExists)
            { 
                
            }
            return column;
        }
        /// <summary>
        /// Always BUYNOW. This value is not read from settings.
        /// </summary>
        public AUCTIONTYPEENUM PreferredAuctionType
        {
            get 
            { 
                return AUCTIONTYPEENUM.BUYNOW;
            }
        }

        /// <summary>
        /// The Preferred* values below are defaults kept in the PREDEFINED sub-section, with the
        /// DEFAULT_* constants used when a key is missing.
        /// </summary>
        public int PreferredDuration
        {
            get
            {
                // Setters only change the in-memory sub-section. The new values reach storage when
                // SaveAttrs saves SettingSection.
                return (int)PredefinedSettingSubSection.GetSettValue("DURATION", DEFAULT_DURATION);
            }
            set
            {
                PredefinedSettingSubSection.SettGlobalValue("DURATION", value);
            }
        }

        public string PreferredCity
        {
            get
            {
                // A missing key returns string.Empty. A stored null passes the string cast and is
                // returned as null.
                return (string)PredefinedSettingSubSection.GetSettValue("CITY", string.Empty);
            }
            set
            {
                PredefinedSettingSubSection.SettGlobalValue("CITY", value);
            }
        }

        public string PreferredPostCode
        {
            get
            {
                return (string)PredefinedSettingSubSection.GetSettValue("POSTCODE", string.Empty);
            }
            set
            {
                PredefinedSettingSubSection.SettGlobalValue("POSTCODE", value);
            }
        }

        public string PreferredBankAccount1
        {
            get
            {
                return (string)PredefinedSettingSubSection.GetSettValue("BANKACCOUNT1", string.Empty);
            }
            set
            {
                PredefinedSettingSubSection.SettGlobalValue("BANKACCOUNT1", value);
            }
        }

        public string PreferredBankAccount2
        {
            get
            {
                return (string)PredefinedSettingSubSection.GetSettValue("BANKACCOUNT2", string.Empty);
            }
            set
            {
                PredefinedSettingSubSection.SettGlobalValue("BANKACCOUNT2", value);
            }
        }

        public string PreferredDeliveryInfo
        {
            get
            {
                return (string)PredefinedSettingSubSection.GetSettValue("DELIVERYINFO", string.Empty);
            }
            set
            {
                PredefinedSettingSubSection.SettGlobalValue("DELIVERYINFO", value);
            }
        }

        public int PreferredCountry
        {
            get
            {
                // When COUNTRY is missing, DEFAULT_COUNTRY is returned.
                return (int)PredefinedSettingSubSection.GetSettValue("COUNTRY", DEFAULT_COUNTRY);
            }
            set
            {
                PredefinedSettingSubSection.SettGlobalValue("COUNTRY", value);
            }
        }

        public int PreferredRegion
        {
            get
            {
                return (int)PredefinedSettingSubSection.GetSettValue("REGION", DEFAULT_REGION);
            }
            set
            {
                PredefinedSettingSubSection.SettGlobalValue("REGION", value);
            }
        }

        public int PreferredMeasurementUnit
        {
            get
            {
                return (int)PredefinedSettingSubSection.GetSettValue("MEASUREMENTUNIT", DEFAULT_MEASUREMENT_UNIT);
            }
            set
            {
                PredefinedSettingSubSection.SettGlobalValue("MEASUREMENTUNIT", value);
            }
        }

        public int PreferredBilling
        {
            get
            {
                return (int)PredefinedSettingSubSection.GetSettValue("BILLING", DEFAULT_BILLING);
            }
            set
            {
                PredefinedSettingSubSection.SettGlobalValue("BILLING", value);
            }
        }

        public int PreferredPayWay
        {
            get
            {
                return (int)PredefinedSettingSubSection.GetSettValue("PAYMENTS", DEFAULT_PREFERREDPAYWAY);
            }
            set
            {
                PredefinedSettingSubSection.SettGlobalValue("PAYMENTS", value);
            }
        }

        public int PreferredExtraPayConds
        {
            get
            {
                return (int)PredefinedSettingSubSection.GetSettValue("EXTRAPAYCONDITIONS", DEFAULT_EXTRAPAYCONDS);
            }
            set
            {
                PredefinedSettingSubSection.SettGlobalValue("EXTRAPAYCONDITIONS", value);
            }
        }

        public int PreferredExtraElections
        {
            get
            {
                return (int)PredefinedSettingSubSection.GetSettValue("EXTRAS", DEFAULT_EXTRAELECTIONS);
            }
            set
            {
                PredefinedSettingSubSection.SettGlobalValue("EXTRAS", value);
            }
        }

        public int PreferredEndPriceDefinition
        {
            get
            {
                // The default 0 equals the underlying value of EnumPriceDefinition.ENDPRICE, and
                // SPECIALPRICELIST is 1. The value is kept and returned as a plain int, not as the
                // enum.
                return (int)PredefinedSettingSubSection.GetSettValue("ENDPRICEDEFINITION", DEFAULT_ENDPRICEDEFINITION);
            }
            set
            {
                PredefinedSettingSubSection.SettGlobalValue("ENDPRICEDEFINITION", value);
            }
        }

        public string PreferredSpecialPriceList
        {
            get
            {
                // Read together with PreferredEndPriceDefinition, though nothing in this class
                // links the two.
                return (string)PredefinedSettingSubSection.GetSettValue("AUKROPRICELIST", string.Empty);
            }
            set
            {
                PredefinedSettingSubSection.SettGlobalValue("AUKROPRICELIST", value);
            }
        }

        /// <summary>
        /// The section is loaded once by UniqueID. When the section or its PREDEFINED sub-section
        /// is missing, this returns null and the Preferred* accessors will throw. After a missing
        /// sub-section is found, it is not looked up again.
        /// </summary>
        private GlobalSettSubSection PredefinedSettingSubSection
        {
            get
            {
                // The lookup repeats on each read while the section is missing. Once it is found,
                // the cached sub-section, or a null one, is returned from then on.
                if (SettingSection == null)
                {
                    // UniqueID comes from the base object, so each provider instance loads its own
                    // section.
                    SettingSection = _BusinessCore.GetGlobalSettSection(UniqueID);
                    if (SettingSection != null)
                        _PredefinedSettingSubSection = SettingSection.FindSubSection("PREDEFINED");
                }
                return _PredefinedSettingSubSection;
            }
        }



        public AukroPrefferedDeliveryWay CashOnDelivery
        {
            get
            {
                if (_CashOnDelivery == null)
                    _CashOnDelivery = new AukroPrefferedDeliveryWay("CASHONDELIVERY", PredefinedSettingSubSection);
                return _CashOnDelivery;
            }
        }

        public AukroPrefferedDeliveryWay CommercialParcel
        {
            get
            {
                if (_CommercialParcel == null)
                    _CommercialParcel = new AukroPrefferedDeliveryWay("COMMERCIALPARCEL", PredefinedSettingSubSection);
                return _CommercialParcel;
            }
        }

        public AukroPrefferedDeliveryWay AukroPoint
        {
            get
            {
                if (_AukroPoint == null)
                    _AukroPoint = new AukroPrefferedDeliveryWay("AUKROPOINT", PredefinedSettingSubSection);
                return _AukroPoint;
            }
        }

        public AukroPrefferedDeliveryWay AukroPointCash
        {
            get
            {
                if (_AukroPointCash == null)
                    _AukroPointCash = new AukroPrefferedDeliveryWay("AUKROPOINTCASH", PredefinedSettingSubSection);
                return _AukroPointCash;
            }
        }

        public AukroPrefferedDeliveryWay CourierService
        {
            get
            {
                if (_CourierService == null)
                    _CourierService = new AukroPrefferedDeliveryWay("COURIER", PredefinedSettingSubSection);
                return _CourierService;
            }
        }

        public AukroPrefferedDeliveryWay CourierCashService
        {
            get
            {
                if (_CourierCashService == null)
                    _CourierCashService = new AukroPrefferedDeliveryWay("CASHCOURIER", PredefinedSettingSubSection);
                return _CourierCashService;
            }
        }

        public AukroPrefferedDeliveryWay EMS
        {
            get
            {
                if (_EMS == null)
                    _EMS = new AukroPrefferedDeliveryWay("EMS", PredefinedSettingSubSection);
                return _EMS;
            }
        }

        public AukroPrefferedDeliveryWay GeneralLetter
        {
            get
            {
                if (_GeneralLetter == null)
                    _GeneralLetter = new AukroPrefferedDeliveryWay("GENERALLETTER", PredefinedSettingSubSection);
                return _GeneralLetter;
            }
        }

        public AukroPrefferedDeliveryWay GeneralParcel
        {
            get
            {
                if (_GeneralParcel == null)
                    _GeneralParcel = new AukroPrefferedDeliveryWay("GENERALPARCEL", PredefinedSettingSubSection);
                return _GeneralParcel;
            }
        }

        public AukroPrefferedDeliveryWay RecommendedParcel
        {
            get
            {
                if (_RecommendedParcel == null)
                    _RecommendedParcel = new AukroPrefferedDeliveryWay("RECOMMENDED", PredefinedSettingSubSection);
                return _RecommendedParcel;
            }
        }

        public AukroPrefferedDeliveryWay ShipmentAbroad
        {
            get
            {
                if (_ShipmentAbroad == null)
                    _ShipmentAbroad = new AukroPrefferedDeliveryWay("ABROAD", PredefinedSettingSubSection);
                return _ShipmentAbroad;
            }
        }

        public AukroPrefferedDeliveryWay ValuableLetter
        {
            get
            {
                if (_ValuableLetter == null)
                    _ValuableLetter = new AukroPrefferedDeliveryWay("VALUABLELETTER", PredefinedSettingSubSection);
                return _ValuableLetter;
            }
        }

        public AukroPrefferedDeliveryWay ValuableParcel
        {
            get
            {
                if (_ValuableParcel == null)
                    _ValuableParcel = new AukroPrefferedDeliveryWay("VALUABLEPARCEL", PredefinedSettingSubSection);
                return _ValuableParcel;
            }
        }

        /// <summary>
        /// Free ways share the FREEPAYMENTS flags: bit 1 for personal collection and bit 2 for
        /// email payment. Each new free way needs a distinct power of two.
        /// </summary>
        public AukroPrefferedDeliveryWay PersonCollect
        {
            get
            {
                if (_PersonCollect == null)
                    _PersonCollect = new AukroPrefferedDeliveryWay(PredefinedSettingSubSection, 1);
                return _PersonCollect;
            }
        }


        public AukroPrefferedDeliveryWay EmailPayment
        {
            get
            {
                // Bit 2 is independent of bit 1. A FREEPAYMENTS value of 3 enables both free ways.
                if (_EmailPayment == null)
                    _EmailPayment = new AukroPrefferedDeliveryWay(PredefinedSettingSubSection, 2);
                return _EmailPayment;
            }
        }

        /// <summary>
        /// Returns true when no non-deleted auction with status 0 has a product whose
        /// datServerUpdating is null. It returns false as soon as one such auction exists.
        /// </summary>
        public bool CheckProductsForPreparingAuctions()
        {
            // The auction's own ISObject row decides deletion, and a second ISObject join, aliased
            // pisobject, reads the product's datServerUpdating. Only auctions with intStatus 0 are
            // considered.
            const string QUERY = @"SELECT TOP 1 intIDAuction FROM 
                            [Aukro_Auction]
                            INNER JOIN [ISObject]
                            ON [Aukro_Auction].[intIDISObject] = [ISObject].[intIDISObject]
                            INNER JOIN [Product]
                            ON
                            [Product].[intIDProduct] = [Aukro_Auction].[intIDProduct]
                            INNER JOIN [ISObject] as pisobject
                            ON [product].[intIDISObject] = pisobject.[intIDISObject]
                            WHERE 
	                        [ISObject].[bitIsDeleted] = 0
	                        and pisobject.[datServerUpdating] is null
	                        and intStatus = 0";
            object value = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, QUERY);
            // Both the no-row null and a DBNull first column count as nothing found, which gives
            // true.
            return (value == null || value == DBNull.Value);
        }
    }
}
