using System;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.Prices;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.MicroCore.Orders;
using System.Data.SqlClient;


namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Represents a catalogue pricelist.
    /// </summary>
    public class PriceList : ISObjectBase
    {
        #region Nested Types
        /// <summary>
        /// Represents available pricelist types.
        /// </summary>
        public enum EnumPriceListType : int
        {
            /// <summary>
            /// Buying price list.
            /// </summary>
            BUYINGPRICELIST = 0, 
            /// <summary>
            /// Recommended price list.
            /// </summary>
            RECOMMENDEDPRICELIST = 1, 
            /// <summary>
            /// Final price list.
            /// </summary>
            ENDRICELIST = 2, 
            /// <summary>
            /// Undefined price type.
            /// </summary>
            UNASSIGNED = 3, 
            /// <summary>
            /// Default pricelist for buying price list.
            /// </summary>
            DEFAULTBUYINGPRICELIST = 4, 
            /// <summary>
            /// Default pricelist for recommended price list.
            /// </summary>
            DEFAULTRECOMMENDEDPRICELIST = 5,  
            /// <summary>
            /// Default pricelist for end price list.
            /// </summary>
            DEFAULTENDPRICELIST = 6
        }
        #endregion Nested Types 


        /// <summary>
        /// This is the single attribute store for the object. It is returned by the Attributes
        /// override, and IDSupplier is passed from it by reference when the supplier changes.
        /// </summary>
        private PriceListAttributes _Attributes = new PriceListAttributes();
        /// <summary>
        /// Returns index attribute of the pricelist.
        /// </summary>
        public int IDPriceList
        {
            get
            {
                return _Attributes.IDPriceList;
            }
        }

        /// <summary>
        /// Returns or sets object description.
        /// </summary>
        [ExchangeAttrs(true)]
        public string Description
        {
            // The description lives in the underlying ISObject's TextID, not in the pricelist
            // attributes. It is therefore not covered by CheckAttributes.
            get { return ISObject.TextID; }
            set { ISObject.TextID = value; }
        }

        /// <summary>
        /// Returns or sets type of pricelist.
        /// </summary>
        [ExchangeAttrs(true)]
        public Int16 Type
        {
            // CheckAttributes runs before the stored value is returned, so a read never hands back
            // an attribute that has not been checked. The value is expected to be one of the
            // EnumPriceListType codes, 0 to 6.
            get { CheckAttributes("Type"); return _Attributes.Type; }
            // The setter routes through SetAttrribute and stores its result, rather than writing
            // the new value directly.
            set { _Attributes.Type = SetAttrribute(_Attributes.Type, value); }
        }

        /// <summary>
        /// Holds the last Supplier object obtained. It is refreshed on every read of Supplier and
        /// on every assignment.
        /// </summary>
        private Supplier _Supplier; //Последний полученный объект типа Supplier

        /// <summary>
        /// Returns index attribute of linked supplier.
        /// </summary>
        public int IDSupplier
        {
            get { CheckAttributes("IDSupplier"); return _Attributes.IDSupplier; }
        }

        /// <summary>
        /// Returns or sets supplier who is assigned to pricelist.
        /// </summary>
        [ExchangeAttrs(true)]
        public Supplier Supplier
        {
            // The last object returned is kept in _Supplier and passed back in, so the lookup can
            // reuse it for the current IDSupplier. Reading IDSupplier first goes through
            // CheckAttributes.
            get { return _Supplier = (Supplier)GetPropertyValue("Supplier", _Supplier, IDSupplier); }
            // Assigning null stores int.MinValue as IDSupplier, which is the value used here for
            // "no supplier". SetProperty receives the key by reference, so the attribute and the
            // cached _Supplier are updated together.
            set { _Supplier = (Supplier)SetProperty(_Supplier, value, ref _Attributes.IDSupplier, value != null ? value.IDSupplier : int.MinValue); }
        }

        /// <summary>
        /// Returns collection of prices for the given pricelist.
        /// </summary>
        public PriceCollection Prices
        {
            get
            {
                // The collection is created on first access and reused after that. It is bound to
                // this pricelist as owner under the name "PricesForPriceList".
                if (_Prices == null) _Prices = new PriceCollectionForPriceList(_BusinessCore, "PricesForPriceList", this);
                return _Prices;
            }
        }

        private PriceCollection _Prices;

        /// <summary>
        /// Creates a new instance of PriceList
        /// </summary>
        /// <param name="inBusinessCore">Reference to the business core.</param>
        /// <param name="PrimaryKey">The primary attribute value.</param>
        public PriceList(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }


        /// <summary>
        /// Creates a new instance of PriceList
        /// </summary>
        /// <param name="inBusinessCore">Reference to the business core.</param>
        /// <param name="inExternalID">The external ID attribute value.</param>
        /// <param name="NestID">The nest attribute value.</param>
        /// <param name="InvokeErrorOnMissing">Determines whether to generate error in case that record does not exists.</param>
        public PriceList(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) : 
            base(10, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing) { }


        /// <summary>
        /// Creates a new instance of PriceList
        /// </summary>
        /// <param name="inBusinessCore">Reference to the business core.</param>
        /// <param name="Data">Object data.</param>
        /// <param name="Property">Attribute name.</param>
        public PriceList(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }


        /// <summary>
        /// Creates a new instance of PriceList
        /// </summary>
        /// <param name="inBusinessCore">Reference to the business core.</param>
        public PriceList(BusinessCore inBusinessCore) : base(10, inBusinessCore) { }

        /// <summary>
        /// Returns reference to the object attributes storage.
        /// </summary>
        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        #region Get_Module Members
        /// <summary>
        /// Returns reference to the mapped business module.
        /// </summary>
        protected override BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Catalogue.Prices.PriceList;
        }

        #endregion Get_Module Members 

        /// <summary>
        /// Saves all modified object attributes into database.
        /// </summary>
        /// <param name="CheckVersion">Determines whether the object version must be checked or not.</param>
        protected override void SaveAttrs(bool CheckVersion)
        {
            // This only delegates to the base implementation. Pricelist attributes are saved by
            // the base logic with the same version check flag.
            base.SaveAttrs(CheckVersion);
        }
   
    }

    /// <summary>
    /// Represents a collection of lump prices for postages entered into shop.
    /// </summary>
    public class PostageIntervalLumpPriceToCountryCollection : BasicCollection
    {
        /// <summary>
        /// Creates a new instance of BasicCollection.
        /// </summary>
        /// <param name="inpBussinessCore">Referenct to the BusinessCore.</param>
        /// <param name="inpName">Name of the container.</param>
        /// <param name="Owner">Referenct to the parent object.</param>
        public PostageIntervalLumpPriceToCountryCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { }

        /// <summary>
        /// Returns reference to the mapped business module.
        /// </summary>
        internal override BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Orders.PaymentMethod;
        }

        /// <summary>
        /// Returns a reference to the PostageIntervalLumpPriceToCountry on the specified index.
        /// </summary>
        public PostageIntervalLumpPriceToCountry this[int index]
        {
            get { return (PostageIntervalLumpPriceToCountry)GetObject(index); }
        }
    }
    
    /// <summary>
    /// LanguageISObjectBase is a base class for all BussinessObjects, 
    /// which holds one record relational data in the tables form. 
    /// The LanguageISObjectBase is the base object for related objects: Categories,Products, NewsMessages, ObjMessages
    /// The LanguageISObjectBase contains a common methods, which are used to get and set textual informations from/to
    /// Text table.
    /// </summary>
    public class LanguageISObjectBase : ISObjectBase
    {
        internal LanguageISObjectBase(int ISObjectType, BusinessCore inBusinessCore) : base(ISObjectType, inBusinessCore)        { }
        
        /// <summary>
        /// Constructor for descendant caalses only. Constructors of descendant classes might necessity to setting the
        /// object type depends on actual business needs.
        /// </summary>
        protected LanguageISObjectBase(BusinessCore inBusinessCore) : base(inBusinessCore) { }
        internal LanguageISObjectBase(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) {}
        internal LanguageISObjectBase(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }
        protected LanguageISObjectBase() { }


        /// <summary>
        /// Constructor for descendant caalses only. Constructors of descendant classes might necessity to setting the
        /// object type depends on actual business needs.
        /// </summary>
        protected LanguageISObjectBase(BusinessCore inBusinessCore, int PrimaryKey, Language inLanguage) : base(inBusinessCore)
        {
            // The state is set to UNREAD before either load call runs. The loaders are then
            // expected to read the record exactly once, so a second load is not triggered for the
            // same object.
            _SaveState = EnumSaveState.UNREAD;  //Metoda LoadByPrimaryKey- nechci aby docházelo k dvojímu načtení
            // A language index of zero or below means no specific language. In that case the
            // record is loaded through the base overload without a language. Any positive index
            // selects the language-specific load and cache entry.
            if(inLanguage.IDLanguage > 0)
            {
                LoadByPrimaryKey(PrimaryKey,inLanguage.IDLanguage);
            }
            else
            {
                LoadByPrimaryKey(PrimaryKey);
            }
        }

        /// <summary>
        /// The object type number is passed to the base class here, together with the external ID
        /// and nest ID used to locate the record.
        /// </summary>
        public LanguageISObjectBase(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing, int ISObjectType) :
            base(ISObjectType, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing) { }

        /// <summary>
        /// Performs detail object loading. The PrimaryKey always manage the real value of the primary key 
        /// ( not an external key!).
        /// The detail object data could be loaded from cache manager, if is configured so. If the corresponding object data, 
        /// mathcing the PrimaryKey, is not available in the cahce manager (cache is allowed) then would be detail record loaded 
        /// from datbase. In that case a loaded object data are stored into the cache manager.
        /// </summary>
        /// <param name="PrimaryKey">The primary key attribute. Should match the table primary key. Always manage real value
        /// in the tables PK.</param>
        /// <param name="LanguageID">Index of the language the object is loaded with.</param>
        protected void LoadByPrimaryKey(int PrimaryKey, int LanguageID)
        {
            RESULT_STATE lResult;
            BaseData lData;
            SimpleProcedure lspGetBObject;


            lData = AssignDataToMicroCore();
            // The cache is tried first, keyed by object type, primary key and language. When no
            // matching entry exists, the call returns null and the database read below runs
            // instead.
            lData.Data = LoadDataFromCache(PrimaryKey,LanguageID); // nacitaji se serializovana data podle ID objektu
            if (lData.Data == null)
            {
                BaseModule lModule = Get_Module();
                lspGetBObject = GetProcedure(EnumProcedureTypes.READBYPRIMARYKEY.ToString());
                string lPrimaryKeyLabel = GetPrimaryKeyLabel();

                // ReadObjectRequest fills lData by reference. On success, lData.Data holds the
                // record read by the procedure's SQL name, filtered by the primary key column name
                // and the language.
                lResult = lModule.ReadObjectRequest(PrimaryKey, ref lData, lspGetBObject.SqlName, lPrimaryKeyLabel, LanguageID);

                // Any result other than RESULT_OK becomes an exception here. Because of that,
                // nothing below runs on a failed read, so a failed read is never cached or used as
                // a primary key.
                if (lResult != RESULT_STATE.FINISHED)
                    throw _BusinessCore.GetExceptionByResult(lResult);

                // The mapped tables come from the procedure definition. They are attached only on
                // the database path, so data taken from the cache keeps whatever tables it was
                // stored with.
                lData.Data.Tables = lspGetBObject.MappedTables;

                // The prefix is derived from freshly read data only. On a cache hit, _Prefix keeps
                // its current value.
                _Prefix = BaseBusinessObject.GetDataPrefix(lData);

                // Storing happens only after a successful database read. A record is therefore
                // cached under this language only once it has been read without error.
                SetPrimaryKey(lData.Data);
                SaveDataToCache(this._ObjectData, LanguageID);
            }

            // The primary key is set from the loaded data on both paths, whether the data came
            // from the cache or from the database.
            SetPrimaryKey(lData.Data);
        }

        /// <summary>
        /// Method to save common data of object to cache.
        /// </summary>
        /// <param name="Data">Object data to store.</param>
        /// <param name="LanguageID">Index of the language the data belong to.</param>
        protected virtual void SaveDataToCache(ObjectData Data, int LanguageID)
        {
            // The key prefix is the upper-cased full type name, so each subclass gets its own key
            // space. For example, a type Quaretix.InShop.BusinessLayer.PriceList gives
            // "$$__QUARETIX.INSHOP.BUSINESSLAYER.PRICELIST_&_". The primary key string and the
            // language index complete the key. Entries are added with COPY_DATA and expire 20
            // minutes after they are stored.
            string keyPrefix = this.GetType().ToString().ToUpper();
            keyPrefix = string.Format("$$__{0}_&_", keyPrefix);

            // Ukládají se všechna společná data objektu do cache
            this._BusinessCore.Cache.Add(keyPrefix, Attributes.GetPrimaryKey().ToString(), Data, 
                                         0, LanguageID, 0, 0, 0, 
                                         OBJECTPRIORITY, 
                                         DateTime.Now.AddMinutes(20));
        }

        /// <summary>
        /// Method to load common data of object from cache.
        /// </summary>
        /// <param name="PrimaryKey">The primary key of the object.</param>
        /// <param name="LanguageID">Index of the language the data belong to.</param>
        protected virtual ObjectData LoadDataFromCache(int PrimaryKey, int LanguageID)
        {
            // This prefix must be built exactly as in SaveDataToCache, or entries written there
            // will never be found here.
            string keyPrefix = this.GetType().ToString().ToUpper();
            keyPrefix = string.Format("$$__{0}_&_", keyPrefix);

            // The key must match SaveDataToCache in every part: the primary key as a string, 0,
            // the language index, 0, 0, 0. If any part differs, the lookup never hits.
            object cacheData = this._BusinessCore.Cache.Get(keyPrefix, PrimaryKey.ToString(), 0, LanguageID, 0, 0, 0);

            // An entry of any other type under the same key is treated as a miss, which sends the
            // caller to the database rather than failing on a cast.
            if (cacheData != null && cacheData is ObjectData)
                return (ObjectData)cacheData;
            else
                return null;
        }
    }

    /// <summary>
    /// Represents collection of ISObjectType objects.
    /// </summary>
    public class ISObjectTypeCollection : BasicCollection
    {
        public ISObjectTypeCollection(BasicCollection ParentCollection) : base(ParentCollection) { }
        public ISObjectTypeCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { }

        /// <summary>
        /// Returns reference to the mapped business module.
        /// </summary>
        internal override BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Catalogue.Prices.Discount;
        }
        
        /// <summary>
        /// Returns a reference to the ISObjectType on the specified index.
        /// </summary>
        public ISObjectType this[int index]
        {
            get { return (ISObjectType)GetObject(index); }
        }
    }

    /// <summary>
    /// Represents a discount given to particular account.
    /// </summary>
    public class DiscountForAccount
    {
        private int _IDAccount;        
        private int _IDDiscount;
        private Discount _related_Discount;
        private Account _related_Account;

        /// <summary>
        /// Returns index part of related account.
        /// </summary>
        public int IDAccount { get { return _IDAccount; } }

        /// <summary>
        /// Returns index part of related discount.
        /// </summary>
        public int IDDiscount { get { return _IDDiscount; } }        

        /// <summary>
        /// Returns or sets a reference to the appropriate discount.
        /// </summary>
        private Discount related_Discount
        {
            set { _related_Discount = value; }
            get { return _related_Discount; }
        }

        /// <summary>
        /// Returns or sets a reference to the appropriate account.
        /// </summary>
        private Account related_Account
        {
            set { _related_Account = value; }
            get { return _related_Account; }
        }
        /// <summary>
        /// The account and discount indexes keep their default of 0, and the related objects stay
        /// null. This type exposes no way to set them.
        /// </summary>
        public DiscountForAccount()
	{
	}
    }
}
