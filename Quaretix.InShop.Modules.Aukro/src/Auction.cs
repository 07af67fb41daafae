/*
 * Models an auction listing as a business object. Fixed columns such as ids, status, prices and
 * dates live in an AuctionAttributes record. Most listing fields are strings in an
 * AuctionPropertyCollectionForAuction, keyed by numeric parameter ids, and typed properties
 * convert them to and from int, double, DateTime or Image. Many of those properties fall back to
 * the owning AuctionProvider's preferred value and write it back on a read that finds nothing
 * stored. PrefillValues fills a newly inserted auction from its Product, then its Provider, then
 * its category's attribute defaults, in that order. SaveAttrs persists the record and then the
 * parameters, and CloneItem copies parameters into a fresh auction and resets the provider-side
 * state.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.General;
using System.Data.SqlClient;
using System.Drawing;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Modules.Aukro
{
    /// <summary>
    /// Acts both as a persisted business object through ISObjectBase and as an IAuctionEditedItem
    /// carrying verify and cancel state. Every parameter-backed property routes through
    /// AuctionParameters, so reading any of them creates that collection on demand.
    /// </summary>
    public class Auction: ISObjectBase, IAuctionEditedItem
    {
        #region Defined Parameters
        //definice hodnot ID parametru aukce
        public const int AUCTIONPARAM_TITLE = 1;
        /// <summary>
        /// Ids of the parameters stored in AuctionParameters; each typed property below reads and
        /// writes one of them. The ids are not contiguous or sorted (POSTCODE is 32 and sits
        /// between 11 and 12 here), so always refer to a parameter by its constant, never by
        /// position or arithmetic.
        /// </summary>
        public const int AUCTIONPARAM_CATEGORY = 2;
        public const int AUCTIONPARAM_BEGINDATE = 3;
        public const int AUCTIONPARAM_DURATION = 4;
        public const int AUCTIONPARAM_AMMOUNT = 5;
        public const int AUCTIONPARAM_STARTPRICE = 6;
        public const int AUCTIONPARAM_RESERVEDPRICE = 7;
        public const int AUCTIONPARAM_BUYNOW = 8;
        public const int AUCTIONPARAM_COUNTRY = 9;
        public const int AUCTIONPARAM_REGION = 10;
        public const int AUCTIONPARAM_CITY = 11;
        public const int AUCTIONPARAM_POSTCODE = 32;
        public const int AUCTIONPARAM_BILLING = 12;
        public const int AUCTIONPARAM_EXTRADELIVERY = 13;
        public const int AUCTIONPARAM_PAYWAY = 14;
        public const int AUCTIONPARAM_PICTURE1 = 16;
        public const int AUCTIONPARAM_DELIVERYINFO = 27;
        public const int AUCTIONPARAM_MEASUREMENTUNIT = 28;
        public const int AUCTIONPARAM_SALESTYPE = 29;
        public const int AUCTIONPARAM_FREEPAYMENTS = 35;
        public const int AUCTIONPARAM_EXTRASERVICES = 15;
        public const int AUCTIONPARAM_BANKACCOUNT_1 = 33;
        public const int AUCTIONPARAM_BANKACCOUNT_2 = 34;
        public const int AUCTIONPARAM_DESCRIPTION = 24;

        //#######################################
        //DELIVERY - VERSION 3 - DYNAMICKA
        public const int AUCTIONPARAM_GENERALPARCEL_FIRST = 36;
        /// <summary>
        /// For each delivery way, the _NEXT id is the _FIRST id plus 100 and the _COUNT id is the
        /// _FIRST id plus 200; for example, general parcel uses 36, 136 and 236. Only the _FIRST id
        /// is handed to AukroDeliveryWay by the delivery properties further down.
        /// </summary>
        public const int AUCTIONPARAM_GENERALPARCEL_NEXT = 136;
        public const int AUCTIONPARAM_GENERALPARCEL_COUNT = 236;

        public const int AUCTIONPARAM_COMMERCIALPARCEL_FIRST = 37;
        public const int AUCTIONPARAM_COMMERCIALPARCEL_NEXT = 137;
        public const int AUCTIONPARAM_COMMERCIALPARCEL_COUNT = 237;

        public const int AUCTIONPARAM_VALUABLEPARCEL_FIRST = 38;
        public const int AUCTIONPARAM_VALUABLEPARCEL_NEXT = 138;
        public const int AUCTIONPARAM_VALUABLEPARCEL_COUNT = 238;

        public const int AUCTIONPARAM_EMS_FIRST = 39;
        public const int AUCTIONPARAM_EMS_NEXT = 139;
        public const int AUCTIONPARAM_EMS_COUNT = 239;

        public const int AUCTIONPARAM_GENERALLETTER_FIRST = 40;
        public const int AUCTIONPARAM_GENERALLETTER_NEXT = 140;
        public const int AUCTIONPARAM_GENERALLETTER_COUNT = 240;

        public const int AUCTIONPARAM_VALUABLELETTER_FIRST = 41;
        public const int AUCTIONPARAM_VALUABLELETTER_NEXT = 141;
        public const int AUCTIONPARAM_VALUABLELETTER_COUNT = 241;

        public const int AUCTIONPARAM_RECOMMENDEDLETTER_FIRST = 42;
        public const int AUCTIONPARAM_RECOMMENDEDLETTER_NEXT = 142;
        public const int AUCTIONPARAM_RECOMMENDEDLETTER_COUNT = 242;

        public const int AUCTIONPARAM_COURIER_FIRST = 44;
        public const int AUCTIONPARAM_COURIER_NEXT = 144;
        public const int AUCTIONPARAM_COURIER_COUNT = 244;

        public const int AUCTIONPARAM_SHIPMENTABROAD_FIRST = 46;
        public const int AUCTIONPARAM_SHIPMENTABROAD_NEXT = 146;
        public const int AUCTIONPARAM_SHIPMENTABROAD_COUNT = 246;

        public const int AUCTIONPARAM_CASHONDELIVERY_FIRST = 43;
        public const int AUCTIONPARAM_CASHONDELIVERY_NEXT = 143;
        public const int AUCTIONPARAM_CASHONDELIVERY_COUNT = 243;

        public const int AUCTIONPARAM_COURIERCASHONDELIVERY_FIRST = 45;
        public const int AUCTIONPARAM_COURIERCASHONDELIVERY_NEXT = 145;
        public const int AUCTIONPARAM_COURIERCASHONDELIVERY_COUNT = 245;

        public const int AUCTIONPARAM_AUKROPOINT_FIRST = 47;
        public const int AUCTIONPARAM_AUKROPOINT_NEXT = 147;
        public const int AUCTIONPARAM_AUKROPOINT_COUNT = 247;

        public const int AUCTIONPARAM_AUKROPOINTCASH_FIRST = 48;
        public const int AUCTIONPARAM_AUKROPOINTCASH_NEXT = 148;
        public const int AUCTIONPARAM_AUKROPOINTCASH_COUNT = 248;


        /// <summary>
        /// These are not parameter ids. They are the second argument of the
        /// AukroDeliveryWay(auction, value) constructor used by PersonCollect and EmailPayment.
        /// That constructor takes the auction first, unlike the (id, auction) constructor the other
        /// delivery ways use.
        /// </summary>
        public const int AUCTIONPARAM_VALUE_PERSON = 1;
        public const int AUCTIONPARAM_VALUE_EMAIL = 2;

        //stavy aukce (Status)
        public const int STATUSPREPARING = (int)EnumAuctionStatus.New;
        /// <summary>
        /// Status values are the integer forms of EnumAuctionStatus members, so Status compares
        /// against them directly. SignedAsDeleted, PrefillValues and CloneItem all depend on
        /// STATUSPREPARING.
        /// </summary>
        public const int STATUSWATING = (int)EnumAuctionStatus.Draft;
        public const int STATUSPUBLISHED = (int)EnumAuctionStatus.Started;
        public const int STATUSFINISHED = (int)EnumAuctionStatus.Finished;

        #endregion

        #region private
        /// <summary>
        /// Holds the fixed record columns; the Attributes override returns this same instance, so
        /// the base class and the typed properties below read and write one shared record.
        /// </summary>
        private AuctionAttributes _Attributes = new AuctionAttributes();
        protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        /// <summary>
        /// Recreates the record only when the field has been cleared, so an existing instance and
        /// its values are kept.
        /// </summary>
        protected override void CreateAttributes()
        {
            if (_Attributes == null)
                _Attributes = new AuctionAttributes();
        }
        #endregion
        #region Attributes properties

        # region Attributes

        /// <summary>
        /// Each getter calls CheckAttributes with its property name before reading the field. Each
        /// setter stores whatever SetAttrribute returns for the old and new value, so every change
        /// passes through the base class.
        /// </summary>
        public int IDAuction
        {
            get { CheckAttributes("IDAuction"); return _Attributes.IDAuction; }
            set { _Attributes.IDAuction = SetAttrribute(_Attributes.IDAuction, value); }
        }

        /// <summary>
        /// IDProduct has no public setter; it changes only through the internal Product setter,
        /// which passes this field by ref to SetProperty.
        /// </summary>
        public int IDProduct
        {
            get { CheckAttributes("IDProduct"); return _Attributes.IDProduct; }
        }

        /// <summary>
        /// Auction id on the provider's side, held as a long. LoadByProvider finds an auction by
        /// this id together with IDProvider. CloneItem resets it to Int32.MinValue so the copy is
        /// not tied to the original listing.
        /// </summary>
        public long IDProviderAuction
        {
            get { CheckAttributes("IDProviderAuction"); return _Attributes.IDProviderAuction; }
            set { _Attributes.IDProviderAuction = SetAttrribute(_Attributes.IDProviderAuction, value); }
        }

        /// <summary>
        /// Also written by the AuctionCategory setter through a ref to this field, so assigning the
        /// category object keeps this id in step.
        /// </summary>
        public int IDAuctionCategory
        {
            get { CheckAttributes("IDAuctionCategory"); return _Attributes.IDAuctionCategory; }
            set { _Attributes.IDAuctionCategory = SetAttrribute(_Attributes.IDAuctionCategory, value); }
        }

        /// <summary>
        /// Compared against the STATUS constants above; only STATUSPREPARING allows deletion in
        /// SignedAsDeleted.
        /// </summary>
        public int Status
        {
            get { CheckAttributes("Status"); return _Attributes.Status; }
            set { _Attributes.Status = SetAttrribute(_Attributes.Status, value); }
        }

        
        /// <summary>
        /// CloneItem resets QuantityAct and PriceAct to Int32.MinValue and leaves the Start values
        /// as the base clone produced them.
        /// </summary>
        public int QuantityAct
        {
            get { CheckAttributes("QuantityAct"); return _Attributes.QuantityAct; }
            set { _Attributes.QuantityAct = SetAttrribute(_Attributes.QuantityAct, value); }
        }

        public int QuantityStart
        {
            get { CheckAttributes("QuantityStart"); return _Attributes.QuantityStart; }
            set { _Attributes.QuantityStart = SetAttrribute(_Attributes.QuantityStart, value); }
        }


        public double PriceAct
        {
            get { CheckAttributes("PriceAct"); return _Attributes.PriceAct; }
            set { _Attributes.PriceAct = SetAttrribute(_Attributes.PriceAct, value); }
        }

        /// <summary>
        /// PriceStart and PriceBuyNow are record columns, separate from the StartPrice and
        /// BuyNowPrice parameters below; GetAuctionType reads only the parameters.
        /// </summary>
        public double PriceStart
        {
            get { CheckAttributes("PriceStart"); return _Attributes.PriceStart; }
            set { _Attributes.PriceStart = SetAttrribute(_Attributes.PriceStart, value); }
        }

        public double PriceBuyNow
        {
            get { CheckAttributes("PriceBuyNow"); return _Attributes.PriceBuyNow; }
            set { _Attributes.PriceBuyNow = SetAttrribute(_Attributes.PriceBuyNow, value); }
        }

        /// <summary>
        /// Begin and End are record columns, distinct from the BeginDate parameter. CloneItem
        /// clears both to DateTime.MinValue while setting BeginDate to the current time.
        /// </summary>
        public DateTime Begin
        {
            get { CheckAttributes("Begin"); return _Attributes.Begin; }
            set { _Attributes.Begin = SetAttrribute(_Attributes.Begin, value); }
        }

        public DateTime End
        {
            get { CheckAttributes("End"); return _Attributes.End; }
            set { _Attributes.End = SetAttrribute(_Attributes.End, value); }
        }

        #endregion

        #region Property Object
        /// <summary>
        /// Read-only here; the id is written by the Provider setter through a ref to the attribute
        /// field.
        /// </summary>
        public int IDProvider
        {
            get { CheckAttributes("IDProvider"); return _Attributes.IDProvider; }
        }


        private AuctionProvider _Provider = null;
        /// <summary>
        /// Source of the fallback values in the parameter getters below and of
        /// PrefillValuesFromProvider. Those getters dereference it without a null check, so an
        /// auction that reads an unset parameter needs a provider. The getter reloads through
        /// GetPropertyValue, keyed by IDProvider, and re-caches the result on each read.
        /// </summary>
        public AuctionProvider Provider
        {
            get { return _Provider = (AuctionProvider)GetPropertyValue("Provider", _Provider, IDProvider); }
            // Assigning null clears the link by passing Int32.MinValue as the new id.
            internal set { _Provider = (AuctionProvider)SetProperty(_Provider, value, ref _Attributes.IDProvider, (value != null) ? value.IDProvider : Int32.MinValue); }
        }
        #endregion
        #endregion

        #region Public
        #region Object relations

        private AuctionPropertyCollectionForAuction _AuctionParameters = null;
        /// <summary>
        /// Created on first access and bound to this auction. SaveAttrs saves it only if it exists,
        /// so an auction whose parameters were never touched saves just its record.
        /// </summary>
        [ExchangeAttrs(true, "Auction")]
        public AuctionPropertyCollectionForAuction AuctionParameters
        {
            get
            {
                if (_AuctionParameters == null)
                    _AuctionParameters = new AuctionPropertyCollectionForAuction(_BusinessCore, "AuctionParameres", this);
                return _AuctionParameters;
            }
        }

        private AuctionCategory _AuctionCategory = null;
        public AuctionCategory AuctionCategory
        {

            // Loaded through GetPropertyValue by IDAuctionCategory and cached in the field on each
            // read.
            get { return _AuctionCategory = (AuctionCategory)GetPropertyValue("AuctionCategory", _AuctionCategory, IDAuctionCategory); }
            internal set
            {
                // After the id is updated, CategoryParam is rewritten from the category's
                // IDCategory_Aukro so the category parameter matches the relation. Assigning null
                // leaves CategoryParam as it was.
                _AuctionCategory = (AuctionCategory)SetProperty(_AuctionCategory, value, ref _Attributes.IDAuctionCategory, (value != null) ? value.IDAuctionCategory : Int32.MinValue);
                if (_AuctionCategory != null)
                    CategoryParam = _AuctionCategory.IDCategory_Aukro.ToString();
            }
        }

        public Product _Product = null;
        public Product Product
        {
            
                
                get {
                    // Any exception while loading the product is swallowed: the cache is cleared
                    // and null is returned. Callers such as PrefillValues must therefore test for
                    // null rather than expect an error.
                    try { return _Product = (Product)GetPropertyValue("Product", _Product, IDProduct); }
                    catch { return _Product = null; }

                }
                internal set
                {
                    // Null stores Int32.MinValue as IDProduct.
                    _Product = (Product)SetProperty(_Product, value, ref _Attributes.IDProduct, (value != null) ? value.IDProduct : Int32.MinValue);
                }




            
        }

        private System.Drawing.Image _Picture = null;
        #endregion
        #region properties



        #endregion

        #region sub properties

        #region param - simple properties
        public string Title
        {
            // Title and Description are raw strings with no conversion and no provider fallback; a
            // missing parameter returns whatever GetPropertyValue gives for an absent id.
            get{ return AuctionParameters.GetPropertyValue(AUCTIONPARAM_TITLE); }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_TITLE, this, value); }
        }

        public string CategoryParam
        {
            // The AuctionCategory setter keeps this in step, but writing it directly does not
            // change IDAuctionCategory.
            get { return AuctionParameters.GetPropertyValue(AUCTIONPARAM_CATEGORY); }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_CATEGORY, this, value); }
        }

        public double BuyNowPrice
        {
            get {
                // A missing buy-now parameter reads as 0.0, so GetAuctionType sees no buy-now
                // price. Present values are parsed as double, and the setter formats through
                // XmlFormatter before storing.
                if (AuctionParameters.GetPropertyValue(AUCTIONPARAM_BUYNOW) == null)
                    return 0.0;
                return (double)Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_BUYNOW), typeof(double));
            }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_BUYNOW, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value)); }
        }

        public double StartPrice
        {
            get {
                // Unlike BuyNowPrice, a missing start price reads as Int32.MinValue converted to
                // double (-2147483648.0). That value is still <= 0, so GetAuctionType treats it as
                // no start price.
                if (AuctionParameters.GetPropertyValue(AUCTIONPARAM_STARTPRICE) == null)
                    return Int32.MinValue;
                return (double)Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_STARTPRICE), typeof(double));
            }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_STARTPRICE, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value)); }
        }

        public Image Picture1
        {
            // Kept as a string parameter: the getter decodes it with
            // AukroConnector.getImageFromString, and the setter encodes the image with
            // get50kStringImg before storing.
            get { return AukroConnector.getImageFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_PICTURE1)); }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_PICTURE1, this, AukroConnector.get50kStringImg(value, 50000)); }
        }

        public int StartAmmount
        {
            // No fallback here: the converted value is cast straight to int. PrefillValues sets it
            // from the product's stock.
            get { return (int)Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_AMMOUNT), typeof(int)); }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_AMMOUNT, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value)); }
        }

        public DateTime BeginDate
        {
            // Stored as formatted text and parsed back to DateTime on each read; CloneItem sets it
            // to DateTime.Now on a copy.
            get { return (DateTime)Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_BEGINDATE), typeof(DateTime)); }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_BEGINDATE, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value)); }
        }

        public int Duration
        {
            get
            {
                // This is the lazy-default pattern shared by the int getters below. A value that
                // converts to Int32.MinValue counts as unset; it is replaced by the provider's
                // preferred value and written back into AuctionParameters. A mere read therefore
                // marks the parameter as set, and the next SaveAttrs saves it. Example: with
                // nothing stored and a PreferredDuration of 7, the first read stores and returns
                // 7, and later reads find 7 directly.
                int inDuration = (int)Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_DURATION), typeof(int));
                if (inDuration == Int32.MinValue)
                {
                    // Provider is touched only in this branch, so a stored value does not require
                    // a provider.
                    inDuration = Provider.PreferredDuration;
                    AuctionParameters.SetPropertyValue(AUCTIONPARAM_DURATION, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(inDuration));
                }
                return inDuration;
            }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_DURATION, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value)); }
        }

        public string DurationTime
        {
            get {
                // Maps the numeric Duration to the display Description of the matching option on
                // the duration parameter's AttributeColumn, matching by Duration.ToString(). It
                // returns string.Empty when the parameter is not in the collection or no option
                // has that value. Because it reads Duration, it can first write the provider
                // default.
                AuctionProperty tmpProperty = AuctionParameters.FindAuctionProperty(AUCTIONPARAM_DURATION);
                if (tmpProperty != null)
                {
                    AttributeColumnOption tmpOptDes = tmpProperty.AttributeColumn.Options.FindOptionByValue(Duration.ToString());
                    if (tmpOptDes != null)
                        return tmpOptDes.Description;
                }

                return string.Empty;
            }
        }

        public int Payments
        {
            get
            {
                // Same lazy default as Duration, falling back to the provider's PreferredPayWay.
                int payments = (int)Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_PAYWAY), typeof(int));
                if (payments == Int32.MinValue)
                {
                    payments = Provider.PreferredPayWay;
                    AuctionParameters.SetPropertyValue(AUCTIONPARAM_PAYWAY, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(payments));
                }
                return payments;
            }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_PAYWAY, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value)); }
        }

        public int ExtraElections
        {
            get
            {
                // Stored under AUCTIONPARAM_EXTRASERVICES and defaulted from
                // PreferredExtraElections.
                int extraElections = (int)Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_EXTRASERVICES), typeof(int));
                if (extraElections == Int32.MinValue)
                {
                    extraElections = Provider.PreferredExtraElections;
                    AuctionParameters.SetPropertyValue(AUCTIONPARAM_EXTRASERVICES, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(extraElections));
                }
                return extraElections;
            }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_EXTRASERVICES, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value)); }
        }

        public int FreePayments
        {
            get
            {
                // Also falls back to PreferredPayWay, the same provider value Payments uses.
                // PrefillValuesFromProvider does not set it, so its first read is what fills it.
                int freePayments = (int)Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_FREEPAYMENTS), typeof(int));
                if (freePayments == Int32.MinValue)
                {
                    freePayments = Provider.PreferredPayWay;
                    AuctionParameters.SetPropertyValue(AUCTIONPARAM_FREEPAYMENTS, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(freePayments));
                }
                return freePayments;
            }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_FREEPAYMENTS, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value)); }
        }

        public int ExtraPaymentConditions
        {
            get
            {
                // Stored under AUCTIONPARAM_EXTRADELIVERY and defaulted from
                // PreferredExtraPayConds.
                int extraPaymentConditions = (int)Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_EXTRADELIVERY), typeof(int));
                if (extraPaymentConditions == Int32.MinValue)
                {
                    extraPaymentConditions = Provider.PreferredExtraPayConds;
                    AuctionParameters.SetPropertyValue(AUCTIONPARAM_EXTRADELIVERY, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(extraPaymentConditions));
                }
                return extraPaymentConditions;
            }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_EXTRADELIVERY, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value)); }
        }

        public int CountryIndex
        {
            get
            {
                // Country and region are stored as indexes, defaulting to the provider's
                // PreferredCountry and PreferredRegion.
                int countryIndex = (int)Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_COUNTRY), typeof(int));
                if (countryIndex == Int32.MinValue)
                {
                    countryIndex = Provider.PreferredCountry;
                    AuctionParameters.SetPropertyValue(AUCTIONPARAM_COUNTRY, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(countryIndex));
                }
                return countryIndex;
            }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_COUNTRY, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value)); }
        }

        public int RegionIndex
        {
            get
            {
                int regionIndex = (int)Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_REGION), typeof(int));
                if (regionIndex == Int32.MinValue)
                {
                    regionIndex = Provider.PreferredRegion;
                    AuctionParameters.SetPropertyValue(AUCTIONPARAM_REGION, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(regionIndex));
                }
                return regionIndex;
            }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_REGION, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value)); }
        }

        public string City
        {
            get
            {
                // String variant of the lazy default: null or empty counts as unset, and the
                // fallback passes through XmlFormatter.Format before storing. If the provider's
                // preferred value is itself empty, every read stores it again and returns it.
                string city = (string)Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_CITY), typeof(string));
                if (string.IsNullOrEmpty(city))
                {
                    city = Provider.PreferredCity;
                    AuctionParameters.SetPropertyValue(AUCTIONPARAM_CITY, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(city));
                }
                return city;
            }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_CITY, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value)); }
        }

        public string BankAccount1
        {
            get
            {
                // BankAccount1 and BankAccount2 default independently from the provider's two
                // preferred accounts.
                string bankAccount1 = (string)Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_BANKACCOUNT_1), typeof(string));
                if (string.IsNullOrEmpty(bankAccount1))
                {
                    bankAccount1 = Provider.PreferredBankAccount1;
                    AuctionParameters.SetPropertyValue(AUCTIONPARAM_BANKACCOUNT_1, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(bankAccount1));
                }
                return bankAccount1;
            }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_BANKACCOUNT_1, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value)); }
        }

        public string PostCode
        {
            get
            {
                string postCode = (string)Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_POSTCODE), typeof(string));
                if (string.IsNullOrEmpty(postCode))
                {
                    postCode = Provider.PreferredPostCode;
                    AuctionParameters.SetPropertyValue(AUCTIONPARAM_POSTCODE, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(postCode));
                }
                return postCode;
            }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_POSTCODE, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value)); }
        }

        public string BankAccount2
        {
            get
            {
                string bankAccount2 = (string)Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_BANKACCOUNT_2), typeof(string));
                if (string.IsNullOrEmpty(bankAccount2))
                {
                    bankAccount2 = Provider.PreferredBankAccount2;
                    AuctionParameters.SetPropertyValue(AUCTIONPARAM_BANKACCOUNT_2, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(bankAccount2));
                }
                return bankAccount2;
            }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_BANKACCOUNT_2, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value)); }
        }

        public string DeliveryInfo
        {
            get
            {
                string deliveryInfo = (string)Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_DELIVERYINFO), typeof(string));
                if (string.IsNullOrEmpty(deliveryInfo))
                {
                    deliveryInfo = Provider.PreferredDeliveryInfo;
                    AuctionParameters.SetPropertyValue(AUCTIONPARAM_DELIVERYINFO, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(deliveryInfo));
                }
                return deliveryInfo;
            }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_DELIVERYINFO, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value)); }
        }

        public int MeasurementUnitIndex
        {
            get
            {
                // Stored as an index and defaulted from PreferredMeasurementUnit, the same way as
                // CountryIndex.
                int measurementUnitIndex = (int)Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_MEASUREMENTUNIT), typeof(int));
                if (measurementUnitIndex == Int32.MinValue)
                {
                    measurementUnitIndex = Provider.PreferredMeasurementUnit;
                    AuctionParameters.SetPropertyValue(AUCTIONPARAM_MEASUREMENTUNIT, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(measurementUnitIndex));
                }
                return measurementUnitIndex;
            }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_MEASUREMENTUNIT, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value)); }
        }

        public int Billing
        {
            get
            {
                // Defaulted from PreferredBilling when the stored value converts to
                // Int32.MinValue.
                int billing = (int)Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(AuctionParameters.GetPropertyValue(AUCTIONPARAM_BILLING), typeof(int));
                if (billing == Int32.MinValue)
                {
                    billing = Provider.PreferredBilling;
                    AuctionParameters.SetPropertyValue(AUCTIONPARAM_BILLING, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(billing));
                }
                return billing;
            }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_BILLING, this, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(value)); }
        }


        public string Description
        {
            get
            {
                return AuctionParameters.GetPropertyValue(AUCTIONPARAM_DESCRIPTION);
            }
            set { AuctionParameters.SetPropertyValue(AUCTIONPARAM_DESCRIPTION, this, value); }

        }
        #endregion

        /// <summary>
        /// Delivery-way wrappers, each created on first use by its property below and cached for
        /// the life of this object.
        /// </summary>
        private AukroDeliveryWay _CashOnDelivery = null;
        private AukroDeliveryWay _AukroPoint = null;
        private AukroDeliveryWay _AukroPointCash = null;
        private AukroDeliveryWay _CommercialParcel = null;
        private AukroDeliveryWay _CourierService = null;
        private AukroDeliveryWay _CourierCashService = null;
        private AukroDeliveryWay _EMS = null;
        private AukroDeliveryWay _GeneralLetter = null;
        private AukroDeliveryWay _GeneralParcel = null;
        private AukroDeliveryWay _RecommendedParcel = null;
        private AukroDeliveryWay _ShipmentAbroad = null;
        private AukroDeliveryWay _ValuableLetter = null;
        private AukroDeliveryWay _ValuableParcel = null;
        private AukroDeliveryWay _PersonCollect = null;
        private AukroDeliveryWay _EmailPayment = null;
        #endregion
        #endregion
        #region add methods
        #region constructors
        /// <summary>
        /// Fills this object from the database by provider id and provider-side auction id, using
        /// the READBYPROVIDER procedure instead of a primary key. On RESULT_STATE.FINISHED, the
        /// procedure's mapped tables are attached, then the data prefix and primary key are taken
        /// from the result and the data is cached. Any other state throws the exception built by
        /// GetExceptionByResult from the module's last exception.
        /// </summary>
        protected void LoadByProvider(int IDProvider, long IDProviderAuction)
        {
            int primaryKey = Int32.MinValue;
            if (primaryKey == Int32.MinValue)
            {
                BaseData data = AssignDataToMicroCore();
                BaseModule tmpMod = _BusinessCore.MicroCore.Bases.BaseModule;
                SimpleProcedure tmpProc = GetProcedure("READBYPROVIDER");
                // The names must match the parameters of the stored procedure, since binding is by
                // name.
                SqlParameter[] tmpParamsSPC = new SqlParameter[2];
                tmpParamsSPC[0] = new SqlParameter("@intIDProvider", IDProvider);
                tmpParamsSPC[1] = new SqlParameter("@intIDProviderAuction", IDProviderAuction);

                RESULT_STATE state = tmpMod.ReadObjectByParams(ref data, tmpProc.SqlName, tmpParamsSPC);

                if (state == RESULT_STATE.FINISHED)
                {
                    _BusinessCore.DebugToDB("ReadAccountByUserName status=finished");
                    // The procedure's mapped table set replaces the read data's tables before the
                    // prefix and primary key are extracted from it.
                    data.Data.Tables = tmpProc.MappedTables;

                    _Prefix = GetDataPrefix(data);

                    _BusinessCore.DebugToDB("GetDataPrefix completed");
                    SetPrimaryKey(data.Data);
                    _BusinessCore.DebugToDB("SetPrimaryKey completed");
                    _BusinessCore.DebugToDB("SavePrimaryKeyForUserNameToCache completed");
                    SaveDataToCache(data.Data);
                    _BusinessCore.DebugToDB("SaveDataToCache completed");
                }
                else throw _BusinessCore.GetExceptionByResult(state, tmpMod.LastException);
            }
            else LoadByPrimaryKey(primaryKey);
        }

        /// <summary>
        /// The first three constructors defer entirely to the base class to load by external id, by
        /// primary key, or from existing ObjectData.
        /// </summary>
        public Auction(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) : base(7002, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing) { }
        public Auction(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
        public Auction(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }
        /// <summary>
        /// Calls the parameterless base constructor, so _BusinessCore must be assigned here before
        /// LoadByProvider, which uses it for the module, the procedure and debug logging.
        /// </summary>
        public Auction(BusinessCore inBusinessCore, int ProviderID, long IDProviderAuction)
        {
            _BusinessCore = inBusinessCore;
            LoadByProvider(ProviderID, IDProviderAuction);
        }
        /// <summary>
        /// Used by CloneItem(). Assigning Provider goes through the internal setter, which also
        /// stores the provider's id in the record.
        /// </summary>
        internal Auction(BusinessCore inBusinessCore, AuctionProvider provider): base(7002, inBusinessCore)
        {
            this.Provider = provider;
        }
        public Auction(BusinessCore inBusinessCore): base(7002, inBusinessCore) { }
        #endregion
        #region Collection Initializer


        #endregion
        #region Load simple methods

        #endregion
        #endregion

        #region Global methods

        /// <summary>
        /// Deletion is allowed only while the auction is STATUSPREPARING. For any other status this
        /// returns false without reaching the base, whatever ForceDelete says.
        /// </summary>
        public override bool SignedAsDeleted(bool ForceDelete)
        {
            if (Status == STATUSPREPARING)
                return base.SignedAsDeleted(ForceDelete);
            return false;
        }

        /// <summary>
        /// The record is saved first, then the parameter collection with the same CheckVersion
        /// flag.
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            base.SaveAttrs(CheckVersion);
            if (_AuctionParameters != null)
            {
                _AuctionParameters.SaveCollection(CheckVersion);
            }
        }

        /// <summary>
        /// Chooses the listing type from the prices. A positive StartPrice gives STANDARD, even if
        /// a buy-now price is also set; otherwise a positive BuyNowPrice gives BUYNOW; with neither
        /// positive, the provider's PreferredAuctionType decides. Example: StartPrice unset
        /// (Int32.MinValue) and BuyNowPrice 250 give BUYNOW; StartPrice 100 and BuyNowPrice 250
        /// give STANDARD.
        /// </summary>
        public AuctionProvider.AUCTIONTYPEENUM GetAuctionType()
        {
            if (this.StartPrice <= 0 && this.BuyNowPrice <= 0)
                return Provider.PreferredAuctionType;
            else if (this.StartPrice > 0) return AuctionProvider.AUCTIONTYPEENUM.STANDARD;
            return AuctionProvider.AUCTIONTYPEENUM.BUYNOW;
        }

        /// <summary>
        /// Runs only in the INSERTED save state. The steps run in a fixed order, so provider values
        /// overwrite product ones, and category defaults overwrite both where they share a
        /// parameter id.
        /// </summary>
        public override void PrefillValues()
        {
            if (_SaveState == EnumSaveState.INSERTED)
            {
                this.Status = STATUSPREPARING;

                // Product is null both when none is linked and when loading it failed, since its
                // getter swallows errors.
                if(this.Product != null)
                {
                    this.Title = Product.AuctionTitle;
                    this.Description = Product.AuctionDescription;
                    this.BuyNowPrice = Product.AuctionPrice;

                    // A stock of zero or less still lists one piece.
                    if (Product.AmountInStore > 0) this.StartAmmount = (int)Product.AmountInStore;
                    else this.StartAmmount = 1;

                    this.Picture1 = Product.AuctionPicture;                      
                }

                if (this.Provider != null)
                {
                    this.PrefillValuesFromProvider(this.Provider);
                }

                // Each category attribute with a non-empty DefaultValue is written under its
                // AuctionFID, used as a parameter id. Attributes without a default leave the
                // current value untouched.
                if (this.AuctionCategory != null)
                {
                    for (int i = 0; i < this.AuctionCategory.AllAttributes.Count; i++)
                    {
                        AttributeColumn TKat = this.AuctionCategory.AllAttributes[i];

                        if (string.IsNullOrEmpty(TKat.DefaultValue) == false)
                        {
                            SetPropertyValue(TKat.AuctionFID, TKat.DefaultValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Overwrites the listed parameters with the provider's preferences unconditionally, unlike
        /// the getters, which fall back only when a value is unset. Each delivery-way property is
        /// created on demand and then copies the matching provider way through CopyFromPreddefined.
        /// The provider must not be null, and FreePayments is not set here.
        /// </summary>
        public void PrefillValuesFromProvider(AuctionProvider provider)
        {
            this.BankAccount1 = provider.PreferredBankAccount1;
            this.BankAccount2 = provider.PreferredBankAccount2;
            this.City = provider.PreferredCity;
            this.CountryIndex = provider.PreferredCountry;
            this.DeliveryInfo = provider.PreferredDeliveryInfo;
            this.Duration = provider.PreferredDuration;
            this.ExtraElections = provider.PreferredExtraElections;
            this.ExtraPaymentConditions = provider.PreferredExtraPayConds;
            this.MeasurementUnitIndex = provider.PreferredMeasurementUnit;
            this.PostCode = provider.PreferredPostCode;
            this.Payments = provider.PreferredPayWay;
            this.RegionIndex = provider.PreferredRegion;
            this.Billing = provider.PreferredBilling;

            this.CashOnDelivery.CopyFromPreddefined(provider.CashOnDelivery);
            this.CourierCashService.CopyFromPreddefined(provider.CourierCashService);
            this.CourierService.CopyFromPreddefined(provider.CourierService);
            this.EmailPayment.CopyFromPreddefined(provider.EmailPayment);
            this.EMS.CopyFromPreddefined(provider.EMS);
            this.GeneralLetter.CopyFromPreddefined(provider.GeneralLetter);
            this.GeneralParcel.CopyFromPreddefined(provider.GeneralParcel);
            this.PersonCollect.CopyFromPreddefined(provider.PersonCollect);
            this.RecommendedParcel.CopyFromPreddefined(provider.RecommendedParcel);
            this.ShipmentAbroad.CopyFromPreddefined(provider.ShipmentAbroad);
            this.ValuableLetter.CopyFromPreddefined(provider.ValuableLetter);
            this.ValuableParcel.CopyFromPreddefined(provider.ValuableParcel);
            this.CommercialParcel.CopyFromPreddefined(provider.CommercialParcel);
            this.AukroPoint.CopyFromPreddefined(provider.AukroPoint);
            this.AukroPointCash.CopyFromPreddefined(provider.AukroPointCash);
        }

        #endregion

        #region IAuctionEditedItem Members

        /// <summary>
        /// Verification and cancellation results live only in these private fields, not in the
        /// record or the parameters that SaveAttrs writes. A new instance therefore starts with
        /// null, meaning not yet known.
        /// </summary>
        private bool? _IsVerified;
        private string _VerifyMessage;
        public bool? IsVerified
        {
            get
            {
                return _IsVerified;
            }
            set
            {
                _IsVerified = value;
            }
        }

        public string VerifyMessage
        {
            get
            {
                return _VerifyMessage;
            }
            set
            {
                _VerifyMessage = value;
            }
        }

        private bool? _IsCanceled;
        private string _CancelMessage;
        public bool? IsCanceled
        {
            get
            {
                return _IsCanceled;
            }
            set
            {
                _IsCanceled = value;
            }
        }

        public string CancelMessage
        {
            get
            {
                return _CancelMessage;
            }
            set
            {
                _CancelMessage = value;
            }
        }

        #region delivery methods NEW

        /// <summary>
        /// Delivery ways keyed by a _FIRST parameter id use the (id, auction) constructor on first
        /// access and are cached.
        /// </summary>
        public AukroDeliveryWay CashOnDelivery
        {
            get
            {
                if (_CashOnDelivery == null)
                    _CashOnDelivery = new AukroDeliveryWay(AUCTIONPARAM_CASHONDELIVERY_FIRST, this);
                return _CashOnDelivery;
            }
        }

        public AukroDeliveryWay AukroPoint
        {
            get
            {
                if (_AukroPoint == null)
                    _AukroPoint = new AukroDeliveryWay(AUCTIONPARAM_AUKROPOINT_FIRST, this);
                return _AukroPoint;
            }
        }

        public AukroDeliveryWay AukroPointCash
        {
            get
            {
                if (_AukroPointCash == null)
                    _AukroPointCash = new AukroDeliveryWay(AUCTIONPARAM_AUKROPOINTCASH_FIRST, this);
                return _AukroPointCash;
            }
        }

        public AukroDeliveryWay CommercialParcel
        {
            get
            {
                if (_CommercialParcel == null)
                    _CommercialParcel = new AukroDeliveryWay(AUCTIONPARAM_COMMERCIALPARCEL_FIRST, this);
                return _CommercialParcel;
            }
        }

        public AukroDeliveryWay CourierService
        {
            get
            {
                if (_CourierService == null)
                    _CourierService = new AukroDeliveryWay(AUCTIONPARAM_COURIER_FIRST, this);
                return _CourierService;
            }
        }

        public AukroDeliveryWay CourierCashService
        {
            get
            {
                if (_CourierCashService == null)
                    _CourierCashService = new AukroDeliveryWay(AUCTIONPARAM_COURIERCASHONDELIVERY_FIRST, this);
                return _CourierCashService;
            }
        }

        public AukroDeliveryWay EMS
        {
            get
            {
                if (_EMS == null)
                    _EMS = new AukroDeliveryWay(AUCTIONPARAM_EMS_FIRST, this);
                return _EMS;
            }
        }

        public AukroDeliveryWay GeneralLetter
        {
            get
            {
                if (_GeneralLetter == null)
                    _GeneralLetter = new AukroDeliveryWay(AUCTIONPARAM_GENERALLETTER_FIRST, this);
                return _GeneralLetter;
            }
        }

        public AukroDeliveryWay GeneralParcel
        {
            get
            {
                if (_GeneralParcel == null)
                    _GeneralParcel = new AukroDeliveryWay(AUCTIONPARAM_GENERALPARCEL_FIRST, this);
                return _GeneralParcel;
            }
        }

        public AukroDeliveryWay RecommendedParcel
        {
            get
            {
                if (_RecommendedParcel == null)
                    _RecommendedParcel = new AukroDeliveryWay(AUCTIONPARAM_RECOMMENDEDLETTER_FIRST, this);
                return _RecommendedParcel;
            }
        }

        public AukroDeliveryWay ShipmentAbroad
        {
            get
            {
                if (_ShipmentAbroad == null)
                    _ShipmentAbroad = new AukroDeliveryWay(AUCTIONPARAM_SHIPMENTABROAD_FIRST, this);
                return _ShipmentAbroad;
            }
        }

        public AukroDeliveryWay ValuableLetter
        {
            get
            {
                if (_ValuableLetter == null)
                    _ValuableLetter = new AukroDeliveryWay(AUCTIONPARAM_VALUABLELETTER_FIRST, this);
                return _ValuableLetter;
            }
        }

        public AukroDeliveryWay ValuableParcel
        {
            get
            {
                if (_ValuableParcel == null)
                    _ValuableParcel = new AukroDeliveryWay(AUCTIONPARAM_VALUABLEPARCEL_FIRST, this);
                return _ValuableParcel;
            }
        }

        /// <summary>
        /// PersonCollect and EmailPayment use the (auction, value) constructor with
        /// AUCTIONPARAM_VALUE_PERSON or AUCTIONPARAM_VALUE_EMAIL instead of a parameter id.
        /// </summary>
        public AukroDeliveryWay PersonCollect
        {
            get
            {
                if (_PersonCollect == null)
                    _PersonCollect = new AukroDeliveryWay(this, AUCTIONPARAM_VALUE_PERSON);
                return _PersonCollect;
            }
        }

        public AukroDeliveryWay EmailPayment
        {
            get
            {
                if (_EmailPayment == null)
                    _EmailPayment = new AukroDeliveryWay(this, AUCTIONPARAM_VALUE_EMAIL);
                return _EmailPayment;
            }
        }


        #endregion


        private ParentCollectionForAuction _ParentCategories = null;
        /// <summary>
        /// Built once on first read. A ParentCollectionForAuctionCategory is created for the
        /// current AuctionCategory, and its items are copied into a collection owned by this
        /// auction and marked ManuallyFilled. The result is cached, so changing AuctionCategory
        /// afterwards does not rebuild it.
        /// </summary>
        public ParentCollectionForAuction ParentCategories
        {
            get
            {
                if (_ParentCategories == null)
                {
                    ParentCollectionForAuctionCategory forAuctionCategory = new ParentCollectionForAuctionCategory(_BusinessCore, "ParentCategories", this.AuctionCategory);
                    _ParentCategories = new ParentCollectionForAuction(_BusinessCore, "ParentCategories", this);
                    _ParentCategories.ManuallyFilled = true;

                    for (int i = 0; i < forAuctionCategory.Count; i++)
                    {
                        _ParentCategories.Add(forAuctionCategory[i] as AuctionCategory);
                    }
                }
                return _ParentCategories;
            }
        }

        /// <summary>
        /// Joins the names in ParentCategories, in collection order, with '|'. For example, names
        /// Home, Garden and Tools give "Home|Garden|Tools", and an empty collection gives
        /// string.Empty.
        /// </summary>
        public string CategoryPath
        {
            get
            {
                string fin = string.Empty;

                for (int i = 0; i < ParentCategories.Count; i++)
                {
                    if (fin != string.Empty)
                        fin += "|";
                    fin += (ParentCategories[i] as AuctionCategory).Name;                    
                }

                return fin;
            }
        }
        
        /// <summary>
        /// Pass-throughs to AuctionParameters by provider attribute id. PrefillValues and CloneItem
        /// use them to write parameters that have no typed property.
        /// </summary>
        public string GetPropertyValue(int IDProviderAttribute)
        {
            return AuctionParameters.GetPropertyValue(IDProviderAttribute);
        }

        public void SetPropertyValue(int IDProviderAttribute, string value)
        {
            AuctionParameters.SetPropertyValue(IDProviderAttribute, this, value);
        }

        /// <summary>
        /// Makes a fresh auction bound to the same provider and hands it to the overriding
        /// CloneItem, which fills and resets it.
        /// </summary>
        public Auction CloneItem()
        {            
            Auction newAuc = new Auction(this._BusinessCore, Provider);
            return CloneItem(newAuc) as Auction;
        }

        /// <summary>
        /// After the base clone, every parameter is copied by id, then the category and product
        /// links are set. AuctionCategory is assigned after the copy, so its setter rewrites
        /// CategoryParam from the category.
        /// </summary>
        public override BaseBusinessObject CloneItem(BaseBusinessObject bO)
        {            
            Auction newAuc = base.CloneItem(bO) as Auction;
            for (int i = 0; i < AuctionParameters.Count; i++)
            {
                AuctionProperty prop = AuctionParameters[i];
                newAuc.SetPropertyValue(prop.IDProviderAttribute, prop.Value);
            }
            newAuc.AuctionCategory = this.AuctionCategory;
            newAuc.Product = this.Product;            
            // The provider-side state is reset so the copy becomes a new listing in preparation.
            // Begin and End are cleared, and BeginDate moves to now, replacing the copied value.
            // The provider auction id, current quantity and current price become Int32.MinValue,
            // and Status returns to STATUSPREPARING, so the copy can still be deleted.
            newAuc.Begin = DateTime.MinValue;
            newAuc.BeginDate = DateTime.Now;
            newAuc.IDProviderAuction = Int32.MinValue;
            newAuc.End = DateTime.MinValue;
            newAuc.QuantityAct = Int32.MinValue;
            newAuc.PriceAct = Int32.MinValue;
            newAuc.Status = STATUSPREPARING;

            return newAuc;
        }

        #endregion
    }
}
