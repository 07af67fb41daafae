/*
 * Holds the stored record that links an order to a delivery method, along with several typed
 * collections and a mechanism for patching collections. OrderDeliveryMethod wraps one
 * OrderDeliveryMethodAttributes field bag. It exposes the fields through accessors, resolves the
 * linked Order and DeliveryMethod objects on demand, and lists which delivery states may follow
 * the current one. PatchCollection reads an extra set of rows for a parent collection, optionally
 * only rows changed since a given time. It indexes those rows by a key column through KeyDataList
 * and can hand itself to the parent's ApplyPatch. The load path is LoadData, then ReadItems, then
 * base.ReadItems, then ApplyPatchToParentCollection.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Plain field bag for OrderDeliveryMethod; the SetPrimaryKey and GetPrimaryKey overrides tie
    /// the base class's primary key to IDOrderDeliveryMethod.
    /// </summary>
    public class OrderDeliveryMethodAttributes : ISObjectBaseAttributes
    {
        public override void SetPrimaryKey(int Value) { IDOrderDeliveryMethod = Value; }
        public override int GetPrimaryKey() { return IDOrderDeliveryMethod; }
        /// <summary>
        /// Keys start at int.MinValue, the same value the Order and DeliveryMethod setters pass
        /// when they are given null.
        /// </summary>
        public int IDOrderDeliveryMethod = int.MinValue;
        public string NameForCust = string.Empty;
        public string NameForMerch = string.Empty;
        /// <summary>
        /// The numeric fields start at int.MinValue converted to double (-2147483648.0), not at 0,
        /// so a real zero price or rate can be told apart from one that was never set.
        /// </summary>
        public double PostageVATRate = int.MinValue;
        public double PackingVATRate = int.MinValue;
        public double PostagePrice = int.MinValue;
        public double PostagePriceWithVAT = int.MinValue;
        public double PackingPrice = int.MinValue;
        public double PackingPriceWithVAT = int.MinValue;
        public double SumPrice = int.MinValue;
        public double SumPriceWithVAT = int.MinValue;
        /// <summary>
        /// A new record starts in state 1, for which AvalaibleDeliveryStates offers EXPEDITED,
        /// ONTHEROAD and DELIVERED.
        /// </summary>
        public short DeliveryState = 1;
        public string PackagesInfo = string.Empty;
        public bool OriginallyConfirmedByCustomer = true;
        public bool DeliveryCancelled = false;
        public int IDOrder = int.MinValue;
        public int IDDeliveryMethod = int.MinValue;
        #region Zasilkovna
        /// <summary>
        /// The three string fields in this region default to empty, not null, so callers reading
        /// them on a fresh record get "" back.
        /// </summary>
        public string ShippingCode = string.Empty;
        public string IDDeliveryPoint = string.Empty;
        public string DeliveryPointName = string.Empty;
        #endregion
    }
    /// <summary>
    /// Every getter calls CheckAttributes with its own property name before it reads _Attributes,
    /// and every setter stores whatever SetAttrribute returns when given the old and new values.
    /// </summary>
    public class OrderDeliveryMethod : ISObjectBase
    {
        /// <summary>
        /// Read-only here; the key is changed only through SetPrimaryKey on the attributes object.
        /// </summary>
        public int IDOrderDeliveryMethod { get { return _Attributes.IDOrderDeliveryMethod; } }
        /// <summary>
        /// The raw key properties IDOrder, IDDeliveryMethod, IDDeliveryPoint and DeliveryPointName,
        /// and the Order navigation property, carry no ExchangeAttrs attribute; the other settable
        /// properties do.
        /// </summary>
        [ExchangeAttrs(true)]
        public   string NameForCust
        {
            get
            {
                // The string passed to CheckAttributes is the property's own name, so keep it in
                // step if the property is renamed.
                CheckAttributes("NameForCust");
                return _Attributes.NameForCust;
            }
            set { _Attributes.NameForCust = SetAttrribute(_Attributes.NameForCust, value); }
        }
        #region Zasilkovna
        [ExchangeAttrs(true)]
        public string ShippingCode
        {
            get
            {
                CheckAttributes("ShippingCode");
                return _Attributes.ShippingCode;
            }
            set { _Attributes.ShippingCode = SetAttrribute(_Attributes.ShippingCode, value); }
        }

        #endregion
        [ExchangeAttrs(true)]
        public   string NameForMerch
        {
            get
            {
                CheckAttributes("NameForMerch");
                return _Attributes.NameForMerch;
            }
            set { _Attributes.NameForMerch = SetAttrribute(_Attributes.NameForMerch, value); }
        }
        [ExchangeAttrs(true)]
        public   double PostageVATRate
        {
            get
            {
                CheckAttributes("PostageVATRate");
                return _Attributes.PostageVATRate;
            }
            set { _Attributes.PostageVATRate = SetAttrribute(_Attributes.PostageVATRate, value); }
        }
        [ExchangeAttrs(true)]
        public   double PackingVATRate
        {
            get
            {
                CheckAttributes("PackingVATRate");
                return _Attributes.PackingVATRate;
            }
            set { _Attributes.PackingVATRate = SetAttrribute(_Attributes.PackingVATRate, value); }
        }
        [ExchangeAttrs(true)]
        public   double PostagePrice
        {
            get
            {
                CheckAttributes("PostagePrice");
                return _Attributes.PostagePrice;
            }
            set { _Attributes.PostagePrice = SetAttrribute(_Attributes.PostagePrice, value); }
        }
        [ExchangeAttrs(true)]
        public   double PostagePriceWithVAT
        {
            get
            {
                CheckAttributes("PostagePriceWithVAT");
                return _Attributes.PostagePriceWithVAT;
            }
            set { _Attributes.PostagePriceWithVAT = SetAttrribute(_Attributes.PostagePriceWithVAT, value); }
        }
        [ExchangeAttrs(true)]
        public   double PackingPrice
        {
            get
            {
                CheckAttributes("PackingPrice");
                return _Attributes.PackingPrice;
            }
            set { _Attributes.PackingPrice = SetAttrribute(_Attributes.PackingPrice, value); }
        }
        [ExchangeAttrs(true)]
        public   double PackingPriceWithVAT
        {
            get
            {
                CheckAttributes("PackingPriceWithVAT");
                return _Attributes.PackingPriceWithVAT;
            }
            set { _Attributes.PackingPriceWithVAT = SetAttrribute(_Attributes.PackingPriceWithVAT, value); }
        }
        [ExchangeAttrs(true)]
        public   double SumPrice
        {
            get
            {
                CheckAttributes("SumPrice");
                return _Attributes.SumPrice;
            }
            set { _Attributes.SumPrice = SetAttrribute(_Attributes.SumPrice, value); }
        }
        [ExchangeAttrs(true)]
        public   double SumPriceWithVAT
        {
            get
            {
                CheckAttributes("SumPriceWithVAT");
                return _Attributes.SumPriceWithVAT;
            }
            set { _Attributes.SumPriceWithVAT = SetAttrribute(_Attributes.SumPriceWithVAT, value); }
        }
        /// <summary>
        /// Stored as a short; AvalaibleDeliveryStates reads the values 0 to 4 as the states named
        /// in its case comments.
        /// </summary>
        [ExchangeAttrs(true)]
        public   short DeliveryState
        {
            get
            {
                CheckAttributes("DeliveryState");
                return _Attributes.DeliveryState;
            }
            set { _Attributes.DeliveryState = SetAttrribute(_Attributes.DeliveryState, value); }
        }
        [ExchangeAttrs(true)]
        public   string PackagesInfo
        {
            get
            {
                CheckAttributes("PackagesInfo");
                return _Attributes.PackagesInfo;
            }
            set { _Attributes.PackagesInfo = SetAttrribute(_Attributes.PackagesInfo, value); }
        }
        [ExchangeAttrs(true)]
        public   bool OriginallyConfirmedByCustomer
        {
            get
            {
                CheckAttributes("OriginallyConfirmedByCustomer");
                return _Attributes.OriginallyConfirmedByCustomer;
            }
            set { _Attributes.OriginallyConfirmedByCustomer = SetAttrribute(_Attributes.OriginallyConfirmedByCustomer, value); }
        }
        [ExchangeAttrs(true)]
        public   bool DeliveryCancelled
        {
            get
            {
                CheckAttributes("DeliveryCancelled");
                return _Attributes.DeliveryCancelled;
            }
            set { _Attributes.DeliveryCancelled = SetAttrribute(_Attributes.DeliveryCancelled, value); }
        }
        /// <summary>
        /// The same field is also written by the Order setter, so setting Order replaces a value
        /// set here.
        /// </summary>
        public   int IDOrder
        {
            get
            {
                CheckAttributes("IDOrder");
                return _Attributes.IDOrder;
            }
            set { _Attributes.IDOrder = SetAttrribute(_Attributes.IDOrder, value); }
        }
        /// <summary>
        /// The same field is also written by the DeliveryMethod setter.
        /// </summary>
        public   int IDDeliveryMethod
        {
            get
            {
                CheckAttributes("IDDeliveryMethod");
                return _Attributes.IDDeliveryMethod;
            }
            set { _Attributes.IDDeliveryMethod = SetAttrribute(_Attributes.IDDeliveryMethod, value); }
        }
        #region Zasilkovna
        public string IDDeliveryPoint
        {
            get
            {
                CheckAttributes("IDDeliveryPoint");
                return _Attributes.IDDeliveryPoint;
            }
            set { _Attributes.IDDeliveryPoint = SetAttrribute(_Attributes.IDDeliveryPoint, value); }
        }
        public string DeliveryPointName
        {
            get
            {
                CheckAttributes("DeliveryPointName");
                return _Attributes.DeliveryPointName;
            }
            set { _Attributes.DeliveryPointName = SetAttrribute(_Attributes.DeliveryPointName, value); }
        }
        #endregion

        /// <summary>
        /// The getter passes the cached _Order and IDOrder to GetPropertyValue and caches the
        /// result. The setter passes a ref to the stored key along with the new key: the order's
        /// IDOrder, or int.MinValue for null.
        /// </summary>
        public Order Order { get { return _Order = (Order)GetPropertyValue("Order", _Order, IDOrder); } set { _Order = (Order)SetProperty(_Order, value, ref _Attributes.IDOrder, value != null ? value.IDOrder : int.MinValue); } }
        /// <summary>
        /// Works like Order, but is keyed on IDDeliveryMethod, and unlike Order it carries
        /// ExchangeAttrs.
        /// </summary>
        [ExchangeAttrs(true)]
        public   DeliveryMethod DeliveryMethod { get { return _DeliveryMethod = (DeliveryMethod)GetPropertyValue("DeliveryMethod", _DeliveryMethod, IDDeliveryMethod); } set { _DeliveryMethod = (DeliveryMethod)SetProperty(_DeliveryMethod, value, ref _Attributes.IDDeliveryMethod, value != null ? value.IDDeliveryMethod : int.MinValue); } }
        
        /// <summary>
        /// This instance is the only store of field values, and the Attributes override hands the
        /// same object to the base class.
        /// </summary>
        private   OrderDeliveryMethodAttributes _Attributes = new OrderDeliveryMethodAttributes();
        private   Order _Order = null;
        private   DeliveryMethod _DeliveryMethod = null;

        /// <summary>
        /// The constructors load by primary key, look up by external ID within a nest (optionally
        /// raising an error when missing), build from ObjectData, or create a new object; only the
        /// last two pass the ORDERDELIVERYMETHOD type code.
        /// </summary>
        public   OrderDeliveryMethod(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
        public   OrderDeliveryMethod(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) : base((int)ISObjectTypeEnum.ORDERDELIVERYMETHOD, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing) { }
        public   OrderDeliveryMethod(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }
        public   OrderDeliveryMethod(BusinessCore inBusinessCore) : base((int)ISObjectTypeEnum.ORDERDELIVERYMETHOD, inBusinessCore) { }

        /// <summary>
        /// Assigns through the Order and DeliveryMethod setters rather than the fields, so IDOrder
        /// and IDDeliveryMethod are filled from the passed objects, or set to int.MinValue when an
        /// argument is null.
        /// </summary>
        internal   OrderDeliveryMethod(BusinessCore inBusinessCore, Order order, DeliveryMethod deliveryMethod) : base((int)ISObjectTypeEnum.ORDERDELIVERYMETHOD, inBusinessCore)
        {
            Order = order;
            DeliveryMethod = deliveryMethod;        
        }


        /// <summary>
        /// Builds the list of states offered from the current DeliveryState. For example, state 2
        /// yields [ONTHEROAD, DELIVERED], state 1 yields [EXPEDITED, ONTHEROAD, DELIVERED], and
        /// state 4 or any value outside 0 to 4 yields an empty array.
        /// </summary>
        public EnumDeliveryState[] AvalaibleDeliveryStates()
        {
            ArrayList result = new ArrayList();
            EnumDeliveryState d;
            // Each call reads DeliveryState through its property, so it goes through
            // CheckAttributes.
            switch (this.DeliveryState)
            {
                // EnumDeliveryState.WAITINGFOREXPEDITION
                case 0:
                    d = EnumDeliveryState.WAITINGFOREXPEDITION;
                    result.Add(d);
                    d = EnumDeliveryState.NoTDEFINED;
                    d = EnumDeliveryState.EXPEDITED;
                    result.Add(d);
                    d = EnumDeliveryState.ONTHEROAD;
                    result.Add(d);
                    d = EnumDeliveryState.DELIVERED;
                    result.Add(d);
                    break;

                // EnumDeliveryState.NOTDEFINED
                case 1:
                    d = EnumDeliveryState.NoTDEFINED;
                    d = EnumDeliveryState.EXPEDITED;
                    result.Add(d);
                    d = EnumDeliveryState.ONTHEROAD;
                    result.Add(d);
                    d = EnumDeliveryState.DELIVERED;
                    result.Add(d);
                    break;

                // EnumDeliveryState.EXPEDITED
                case 2:
                    d = EnumDeliveryState.ONTHEROAD;
                    result.Add(d);
                    d = EnumDeliveryState.DELIVERED;
                    result.Add(d);
                    break;

                // EnumDeliveryState.ONTHEROAD
                case 3:
                    d = EnumDeliveryState.DELIVERED;
                    result.Add(d);
                    break;

                // EnumDeliveryState.DELIVERED
                case 4:
                    break;

            }
            // ToArray with typeof(EnumDeliveryState) returns a typed array, which may be empty but
            // is never null.
            return (EnumDeliveryState[])result.ToArray(typeof(EnumDeliveryState));
        }

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        /// <summary>
        /// Adds nothing to the base save; the CheckVersion flag is passed straight through.
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            base.SaveAttrs(CheckVersion);
        }

    }

    /// <summary>
    /// A typed wrapper over BasicCollection whose items are LanguageAttrs objects.
    /// </summary>
    public class LanguageAttrsCollection : BasicCollection
    {
        public LanguageAttrsCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { }
        public LanguageAttrsCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { }

        internal override BaseModule Get_Module() { return _BusinessCore.MicroCore.Orders.PaymentMethod; }

        public LanguageAttrs this[int index] { get { return (LanguageAttrs)GetObject(index); } }
        /// <summary>
        /// Linear scan that returns the first item whose Language has the given IDLanguage, or null
        /// when none matches or the collection is empty.
        /// </summary>
        public LanguageAttrs FindValueByLanguage(int inIDLanguage)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Language.IDLanguage == inIDLanguage) 
                    return this[i];
            }
            return null;
        }   
    }
    /// <summary>
    /// Adds only constructors; it exists as a separate type name for the language-dependent case.
    /// </summary>
    public class LanguageAttrsCollectionForLangDependant : LanguageAttrsCollection
    {
        public LanguageAttrsCollectionForLangDependant(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { }
        public LanguageAttrsCollectionForLangDependant(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { }
    }
    /// <summary>
    /// The protected constructor without an owner is open only to subclasses such as
    /// ComponentForProductCompGroupCollExchange.
    /// </summary>
    public class DefaultComponentForCompGroupCollection : BasicCollection
    {
        public DefaultComponentForCompGroupCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { }
        protected DefaultComponentForCompGroupCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { }

        public DefaultComponentForCompGroupCollection(BusinessCore inpBussinessCore, ObjectAttributesList objAttrsList) : base(inpBussinessCore, objAttrsList) { }

        internal override BaseModule Get_Module() { return _BusinessCore.MicroCore.Catalogue.Prices.Currency; }

        public DefaultComponentForCompGroup this[int index] { get { return (DefaultComponentForCompGroup)GetObject(index); } }
    }

    public class DefaultComponentForAssemblyCollection : DefaultComponentForCompGroupCollection
    {
        public DefaultComponentForAssemblyCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { }

        public DefaultComponentForAssemblyCollection(BusinessCore inpBussinessCore, ObjectAttributesList objAttrsList) : base(inpBussinessCore, objAttrsList) { }
    }

    /// <summary>
    /// Serves as the shared source list that
    /// ComponentForProductCompGroupCollection.ReadFromAllItems takes its items from.
    /// </summary>
    public class ComponentForProductCompGroupCollExchange : DefaultComponentForCompGroupCollection
    {
        public ComponentForProductCompGroupCollExchange(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { }

        public ComponentForProductCompGroup this[int index] { get { return (ComponentForProductCompGroup)GetObject(index); } }
    }
    public class ComponentForProductCompGroupCollection : DefaultComponentForCompGroupCollection
    {
        public ComponentForProductCompGroupCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { }

        /// <summary>
        /// Fills this collection from the shared exchange collection instead of querying; outside
        /// ExchangeAllMode it does nothing. It relies on items of one group lying next to each
        /// other in the shared list.
        /// </summary>
        internal void ReadFromAllItems()
        {
            if (_BusinessCore.ExchangeAllMode)
            {
                ComponentForProductCompGroupCollExchange cfpcgceall = _BusinessCore.GetCollectionInAllExchangeMode(typeof(ComponentForProductCompGroupCollExchange)) as ComponentForProductCompGroupCollExchange;
                // Set before adding, so the collection is marked as filled by hand rather than by
                // its own read.
                this.ManuallyFilled = true;
                bool readed = false;
                List<int> rslt = new List<int>();
                // Once a run of matches has started, the first non-match ends it. For example,
                // with matches at 3, 4 and 5 and none at 6, indices 5, 4 and 3 are removed from
                // the shared list and the loop stops. If the matches run to the end of the list,
                // nothing is removed.
                for (int i = 0; i < cfpcgceall.Count; i++)
                    if (cfpcgceall[i].IDComponentGroupForProduct == this.ParentObject.PrimaryKey)
                    {
                        readed = true;
                        rslt.Add(i);
                        this.Add(cfpcgceall[i]);
                    }
                    else if (readed)
                        {
                            // Removes in reverse order, so each removal leaves the smaller indices
                            // still in rslt valid.
                            for (int j = rslt.Count - 1; j >= 0; j--)
                                cfpcgceall.ClearItemFromMemoryAndList(rslt[j]);
                            break;
                        }
            }
        }


        public ComponentForProductCompGroup this[int index] { get { return (ComponentForProductCompGroup)GetObject(index); } }

        /// <summary>
        /// Returns the index of the first item whose product UniqueID equals uid, ignoring case, or
        /// -1 if there is none.
        /// </summary>
        public int FindByProductUID(string uid) 
        {
            for (int i = 0; i < Count; i++) if(string.Compare(this[i].Product.UniqueID,uid,true)==0) return i;
            return -1;
        }
    }

    /// <summary>
    /// Items are CountryVATRate objects. Both Find methods scan in order and return the first
    /// match, or null.
    /// </summary>
    public class CountryVATRateCollection : BasicCollection
    {
        public CountryVATRateCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { }
        public CountryVATRateCollection(BasicCollection inParentCollection) : base(inParentCollection) { }

        internal override BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Catalogue.Prices.PriceList;
        }

        public CountryVATRate this[int index] { get { return (CountryVATRate)GetObject(index); } }

        public CountryVATRate FindValueByVATRate(int VATRateID)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].IDVATRate == VATRateID) return this[i];
            }
            return null;
        }
        public CountryVATRate FindValueByCountry(int IDCountry)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].IDCountry == IDCountry) return this[i];
            }
            return null;
        }
        /// <summary>
        /// In XmlFeedMode caching is always allowed; otherwise the base rule decides.
        /// </summary>
        public override bool CanBeCached() {
            if (BusinessCore.XmlFeedMode) return true;
            return base.CanBeCached();
        }
    }

    public class CountryVATRateCollectionForCountry : CountryVATRateCollection
    {
        public CountryVATRateCollectionForCountry(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { }
        public CountryVATRateCollectionForCountry(BasicCollection inParentCollection) : base(inParentCollection) { }
    }

    /// <summary>
    /// A dictionary from each row's primary-key value to its BaseData row, built from a DataList;
    /// it keeps the source's column mapping.
    /// </summary>
    public class KeyDataList : Dictionary<int, BaseData>
    {
        #region Members
        private Hashtable _ColumnMapping;
        #endregion
        #region Properties
        public Hashtable ColumnMapping
        {
            get
            {
                return _ColumnMapping;
            }
        }
        #endregion

        public KeyDataList(DataList source, string PrimaryKeyName)
        {
            _ColumnMapping = source.ColumnMapping;
            // The column name is lowercased before the lookup, so the mapping keys must be
            // lowercase. If the name is missing, unboxing the null result throws.
            int idx = (int)_ColumnMapping[PrimaryKeyName.ToLower()];
            foreach (BaseData rec in (ArrayList)source)
            {
                // The key value must be a boxed int. For example, with the mapping {"intidproduct"
                // → 0} and a row [42, …], the key is 42. Dictionary.Add throws ArgumentException
                // if two rows share a key.
                int key = (int)((ArrayList)rec.Data)[idx];
                this.Add(key, rec);
            }
        }

    }
    /// <summary>
    /// A page collection of extra rows that are matched to a parent collection by a key column and
    /// applied to it through ApplyPatch.
    /// </summary>
    public class PatchCollection : SubQueryPageCollection
    {
        protected Type _collType;
        /// <summary>
        /// Stored and exposed through LoadingMode, but no code in this class reads it.
        /// </summary>
        protected LoadingModeEnum _loadingMode;
        
        /// <summary>
        /// Built on first access by getKeyDataList and then kept; it is not rebuilt afterwards.
        /// </summary>
        private KeyDataList _keyDataList;
        
        /// <summary>
        /// Specify the mode of loading current collection.
        /// ALWAYS - load always.
        /// PARENTCACHED - load always, when parent is cached.
        /// PARENTCACHEEXPIRED - load only, when cache expires (in any way).
        /// </summary>
        public LoadingModeEnum LoadingMode
        {
            get {
                return _loadingMode;
            }
        }

        /// <summary>
        /// Create the patch collection
        /// </summary>
        /// <param name="inParentCollection"></param>
        /// <param name="collType"></param>
        /// <param name="PropertyName"></param>
        /// <param name="loadingMode"></param>
        public PatchCollection(BasicCollection inParentCollection, Type collType, string PropertyName, LoadingModeEnum loadingMode) : base(inParentCollection, collType, PropertyName) {
            _loadingMode = loadingMode;
            _collType = collType;
            // MinValue means no changed-since filter; set a later time before reading to fetch
            // only rows changed after it.
            ParentCollectionExpiration = DateTime.MinValue;
        }

        /// <summary>
        /// Allows for specify the parent cache expiration to speed-up query of only items changed since parent cach was valid.
        /// </summary>
        public System.DateTime ParentCollectionExpiration { get; set; }

        public KeyDataList DataList { get { return getKeyDataList(); } }
        private KeyDataList getKeyDataList() {
            if (_keyDataList == null) _keyDataList = new KeyDataList(_ObjectDataList, PrimaryKeyName);
            return _keyDataList;
        }
        /// <summary>
        /// Chooses the key column in this order: _SqlColumn if set, then the column mapped to
        /// _PropertyName in the parent's sub-item config, then "intIDProduct". The first two are
        /// lowercased here, and KeyDataList lowercases the final name before its lookup.
        /// </summary>
        protected string PrimaryKeyName {
            get {
                string fk = "intIDProduct";
                if (_SqlColumn!=string.Empty) {
                    fk = _SqlColumn.ToLower();
                } else
                if (_PropertyName != string.Empty) {
                    // FindColumn's result is dereferenced at once, so the property must be mapped
                    // in the parent's sub-item config.
                    Quaretix.InShop.BusinessLayer.BusinessConfig.MappedColumn mc = ParentCollection.GetSubItemConfig().FindColumn(_PropertyName);
                    fk = mc.Name.ToLower();
                }
                return fk;
            }
        }
        /// <summary>
        /// Set by LoadData before ReadItems runs; when true, ReadItems patches the parent straight
        /// after a successful read.
        /// </summary>
        public bool ApplyOnLoad { get; set; }

        /// <summary>Obtain current list of data.</summary>
        protected override void ReadItems()
        {
            // Adds a filter on the "ObjectChanged" constraint with the HIGHER operator, so only
            // rows changed after ParentCollectionExpiration are read.
            if (ParentCollectionExpiration > DateTime.MinValue) {
                //changed since filter
                DynSql.WhereFilterValue changedSince = DynamicSql.FilterRoot.AddFilterValue(BusinessCore.Config.GetConstraint("ObjectChanged"));
                changedSince.CompareOperator = DynSql.EnumCompareOperator.HIGHER;
                changedSince.Value = ParentCollectionExpiration;
            }
            // Any exception from the read or from applying the patch is caught and discarded, as
            // the inline note describes for a missing table. The collection is then left with
            // whatever was read, and the parent may not have been patched.
            try {
                base.ReadItems();
                if (ApplyOnLoad)
                    ApplyPatchToParentCollection();
            }catch(Exception){ //800016:Tabulka StoreStatePatchCollection neexistuje, nebo neobsahuje zadanou polozku.
                
            }
        }

        /// <summary>
        /// Hands this whole collection and the resolved key column name to the parent, which does
        /// the matching.
        /// </summary>
        private void ApplyPatchToParentCollection() {
            _ParentCollection.ApplyPatch(this, PrimaryKeyName);
        }

        /// <summary>
        /// Looks up the collection config under the upper-cased simple name of the collection type
        /// given to the constructor.
        /// </summary>
        internal BusinessConfig.BusinessCollectionConfig GetConfig() {
            string typeName = _collType.Name.ToUpper();
            return (BusinessConfig.BusinessCollectionConfig)_BusinessCore.Config.Collections[typeName];
        }

        internal BusinessConfig.BusinessObjectConfig GetItemObjectConfig() {
            BusinessConfig.BusinessCollectionConfig bcc = GetConfig();
            string mixedTypeName = bcc.SubItem + "," + bcc.Assembly;
            // Builds an assembly-qualified name from the config's SubItem and Assembly, for
            // example "Ns.Item,Asm". Type.GetType returns null if that type can't be found.
            Type subItemType = Type.GetType(mixedTypeName);
            return BaseBusinessObject.GetConfig(subItemType, BusinessCore);
        }

        /// <summary>
        /// Looks up an object config directly by item type name, upper-cased to match the keys of
        /// the config table.
        /// </summary>
        internal BusinessConfig.BusinessObjectConfig GetItemObjectConfig(string itemTypeName) {
            return (BusinessConfig.BusinessObjectConfig)BusinessCore.Config.BusinessObjects[itemTypeName.ToUpper()];
        }

        public enum LoadingModeEnum : int
        {
            ALWAYS = 0, 
            PARENTCACHED = 1,
            PARENTCACHEEXPIRED = 2
        }

        /// <summary>
        /// Does nothing if the collection was already read. Otherwise it sets PageIndex and
        /// ApplyOnLoad first, because ReadItems reads both.
        /// </summary>
        internal void LoadData(bool apply, int PageIndex) {
            if (!_IsRead) {
                this.PageIndex = PageIndex;
                ApplyOnLoad = apply;
                ReadItems();
            }
        }

        /// <summary>
        /// Returns the mapping of the raw data list, the same mapping KeyDataList copies.
        /// </summary>
        internal Hashtable ColumnMapping
        {
            get {
                return _ObjectDataList.ColumnMapping;
            }
        }
    }

    /// <summary>
    /// Adds only a constructor; it is the type name the note in ReadItems refers to.
    /// </summary>
    public class StoreStatePatchCollection : PatchCollection
    {
        public StoreStatePatchCollection(BasicCollection inParentCollection, Type collType, string PropertyName, LoadingModeEnum loadingMode) : base(inParentCollection, collType, PropertyName, loadingMode) { }
    }
}
