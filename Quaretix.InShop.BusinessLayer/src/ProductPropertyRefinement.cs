/*
 * Manages one product's stored settings for a catalogue property. The product-level overrides
 * (defaults, date and number bounds, steps, ordering, selectability) are kept in _Attributes, and
 * where an override holds its unset marker the public getters return the Property's own value
 * instead. For STRING and VALUELIST properties it also keeps a collection of
 * ProductPropertyTextValueRefinement entries. PossibleValues, PossibleValuesWithLabels, ParamValue
 * and the AddNew methods edit that collection by linking, creating or removing PropertyTextValue
 * objects. Product, Property, the default text value and the collection are loaded lazily and
 * cached in fields. SaveAttrs writes the default text value first, then the record through the
 * base class, then the child collection.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.MicroCore.Catalogue.Products;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.DatabaseLayer;
using System.Collections;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Xml;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Integer keys use int.MinValue as the mark for not set, both for unsaved records and for
    /// cleared references, and many checks below depend on that marker.
    /// </summary>
    public class ProductPropertyRefinement : BaseBusinessObject
    {
        /// <summary>
        /// Holds every stored column. The DB_ properties read and write it directly, and
        /// SetProperty updates its ID fields by ref.
        /// </summary>
        private ProductPropertyRefinementAttributes _Attributes = new ProductPropertyRefinementAttributes();

        /// <summary>
        /// Filled on first read by the Product and Property getters through GetPropertyValue, using
        /// IDProduct and IDProperty. CreateNew sets both fields directly.
        /// </summary>
        private Product _Product = null;
        private Property _Property = null;
        /// <summary>
        /// Created on the first read of ProductPropertyTextValueRefinements. It stays null if never
        /// read, and SaveAttrs and GetPropertiesState then have no collection to handle.
        /// </summary>
        private ProductPropertyTextValueRefinementCollection _ProductPropertyTextValueRefinements = null;

        /// <summary>
        /// Cached entry in the collection for the default text value. While it is null, reading
        /// DefaultProductPropertyTextValueRefinement looks it up again.
        /// </summary>
        private ProductPropertyTextValueRefinement _DefaultProductPropertyTextValueRefinement = null;
        /// <summary>
        /// The product's own default text value, not the property-level one. Null means no product
        /// default is set.
        /// </summary>
        private PropertyTextValue _DefaultPropertyTextValue;

        public ProductPropertyRefinement(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }
        /// <summary>
        /// Loads by product key and property key only, with no Selectable filter, unlike the
        /// internal constructor below.
        /// </summary>
        public ProductPropertyRefinement(BusinessCore inBusinessCore, int IDProduct, int IDProperty)
            : base(inBusinessCore)
        {
            LoadByForeignKeys(new string[] { "intIDProduct", "intIDProperty" }, new object[] { IDProduct, IDProperty });
        }
        public ProductPropertyRefinement(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }
        public ProductPropertyRefinement(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        { }
        /// <summary>
        /// Loads the refinement for this product, property and Selectable flag. If none is stored,
        /// or either key is still int.MinValue (not yet saved), a new INSERTED record is created,
        /// but only when CreateNewIfNotExists is set; otherwise the exception is thrown.
        /// </summary>
        internal ProductPropertyRefinement(BusinessCore inBusinessCore, Product inProduct, Property inProperty, bool Selectable, bool CreateNewIfNotExists)
            : base(inBusinessCore)
        {
            // The null check runs first because both primary keys are read below.
            if (inProduct == null || inProperty == null) throw new ENullObject();

            if (inProduct.PrimaryKey != int.MinValue && inProperty.PrimaryKey != int.MinValue)
            {
                try
                {
                    // Column names and values are paired by position, so bitSelectable receives
                    // the Selectable flag.
                    LoadByForeignKeys(new string[] { "intIDProperty", "intIDProduct", "bitSelectable" }, new object[] { inProperty.PrimaryKey, inProduct.PrimaryKey, Selectable });
                }
                catch (EdbItmNotExists EdbItmNotExists)
                {
                    // Only a missing row is handled here, and any other exception from the load
                    // propagates. For example, product 12 and property 7 with no stored row and
                    // CreateNewIfNotExists set give a new INSERTED record holding IDs 12 and 7.
                    if (CreateNewIfNotExists) CreateNew(inProduct, inProperty);
                    else throw EdbItmNotExists;
                }
            }
            else
                if (CreateNewIfNotExists) CreateNew(inProduct, inProperty);
                else throw new EObjectNotInserted();
        }

        public ProductPropertyRefinement(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        { }

        public ProductPropertyRefinement(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        { }

        /// <summary>
        /// Sets both keys straight on _Attributes instead of through the internal ID setters. It
        /// also caches both objects, so the Product and Property getters need no load. Columns such
        /// as Selectable keep whatever a fresh ProductPropertyRefinementAttributes holds. INSERTED
        /// makes the next save create the row.
        /// </summary>
        private void CreateNew(Product inProduct, Property inProperty)
        {
            _Property = inProperty;
            _Product = inProduct;

            _Attributes.IDProperty = inProperty.PrimaryKey;
            _Attributes.IDProduct = inProduct.PrimaryKey;
            _SaveState = EnumSaveState.INSERTED;
        }

        /// <summary>
        /// Cache key example: "$$__&lt;TYPE NAME UPPERCASE&gt;_ByBinds_&amp;_" with the sub-key
        /// "12_7" for product 12 and property 7. Entries expire after 20 minutes.
        /// </summary>
        protected void SavePrimaryKeyForBindsToCache(int IDProduct, int IDProperty)
        {
            // GetType() gives the runtime type, so a derived class gets its own cache key.
            string CacheKey = GetType().ToString().ToUpper();
            CacheKey = string.Format("$$__{0}_ByBinds_&_", CacheKey);
            // The sub-key joins the product ID and the property ID with an underscore. The cached
            // value is this record's primary key taken from Attributes.
            _BusinessCore.Cache.Add(CacheKey, IDProduct.ToString() + "_" + IDProperty.ToString(), (object)Attributes.GetPrimaryKey(), 0, 0, 0, 0, 0, 3, DateTime.Now.AddMinutes(20));
        }

        /// <summary>
        /// Reads back what SavePrimaryKeyForBindsToCache stores, building the key and sub-key the
        /// same way. Both methods must build them alike for a lookup to hit.
        /// </summary>
        protected int LoadPrimaryKeyForBindsFromCache(int IDProduct, int IDProperty)
        {
            string CacheKey = GetType().ToString().ToUpper();
            CacheKey = string.Format("$$__{0}_ByBinds_&_", CacheKey);
            object CachedValue = _BusinessCore.Cache.Get(CacheKey, IDProduct.ToString() + "_" + IDProperty.ToString(), 0, 0, 0, 0, 0);
            // int.MinValue means nothing is cached, the same sentinel used for an unset key.
            if (CachedValue != null && CachedValue is int) return (int)CachedValue;
            else return int.MinValue;
        }

        /// <summary>
        /// The default text value is prepared together with this record because SaveAttrs may save
        /// it in the same pass.
        /// </summary>
        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            if (_DefaultPropertyTextValue != null) _DefaultPropertyTextValue.PrepareForUpdate();
        }

        //Atributy -------------------------------------------------------------------
        public int IDProductPropertyRefinement { get { return _Attributes.IDProductPropertyRefinement; } }
        /// <summary>
        /// Each getter below calls CheckAttributes with the column name before reading _Attributes.
        /// Each setter stores whatever SetAttrribute returns for the old and new values. The three
        /// ID setters are internal, so outside this assembly the keys change only through the
        /// object-typed properties.
        /// </summary>
        public int IDProperty
        {
            get { CheckAttributes("IDProperty"); return _Attributes.IDProperty; }
            internal set { _Attributes.IDProperty = SetAttrribute(_Attributes.IDProperty, value); }
        }
        public int IDProduct
        {
            get { CheckAttributes("IDProduct"); return _Attributes.IDProduct; }
            internal set { _Attributes.IDProduct = SetAttrribute(_Attributes.IDProduct, value); }
        }
        public int IDDefaultPropertyTextValue
        {
            get { CheckAttributes("IDDefaultPropertyTextValue"); return _Attributes.IDDefaultPropertyTextValue; }
            internal set { _Attributes.IDDefaultPropertyTextValue = SetAttrribute(_Attributes.IDDefaultPropertyTextValue, value); }
        }

        /// <summary>
        /// The DB_ properties expose the raw stored override. An unset override is null for bool?,
        /// int.MinValue for doubles and DBEngine.DATETIME_NULL_VALUE for dates. The unprefixed
        /// getters near the end return the Property's value when they see these markers.
        /// </summary>
        [ExchangeAttrs(true)]
        public bool? DB_MustChoose
        {
            get { CheckAttributes("MustChoose"); return _Attributes.MustChoose; }
            set { _Attributes.MustChoose = SetAttrribute(_Attributes.MustChoose, value); }
        }

        /// <summary>
        /// GetOrderingProperty returns this property's name as the ordering column.
        /// </summary>
        [ExchangeAttrs(true)]
        public int Ordering
        {
            get { CheckAttributes("Ordering"); return _Attributes.Ordering; }
            set { _Attributes.Ordering = SetAttrribute(_Attributes.Ordering, value); }
        }
        /// <summary>
        /// Also part of the lookup key in the internal constructor. When it is false, the
        /// DefaultPropertyTextValue setter trims the collection down to the default entry.
        /// </summary>
        [ExchangeAttrs(true)]
        public bool Selectable
        {
            get { CheckAttributes("Selectable"); return _Attributes.Selectable; }
            set { _Attributes.Selectable = SetAttrribute(_Attributes.Selectable, value); }
        }
        [ExchangeAttrs(true)]
        public double IntervalStep
        {
            get { CheckAttributes("IntervalStep"); return _Attributes.IntervalStep; }
            set { _Attributes.IntervalStep = SetAttrribute(_Attributes.IntervalStep, value); }
        }
        [ExchangeAttrs(true)]
        public double IntervalStepExtraCharge
        {
            get { CheckAttributes("IntervalStepExtraCharge"); return _Attributes.IntervalStepExtraCharge; }
            set { _Attributes.IntervalStepExtraCharge = SetAttrribute(_Attributes.IntervalStepExtraCharge, value); }
        }
        [ExchangeAttrs(true)]
        public double InitialCharge
        {
            get { CheckAttributes("InitialCharge"); return _Attributes.InitialCharge; }
            set { _Attributes.InitialCharge = SetAttrribute(_Attributes.InitialCharge, value); }
        }
        /// <summary>
        /// MinParamValue writes this column for DATETIMEINTERVAL properties, and MaxParamValue
        /// writes DB_DateTo.
        /// </summary>
        [ExchangeAttrs(true)]
        public DateTime DB_DateFrom
        {
            get { CheckAttributes("DateFrom"); return _Attributes.DateFrom; }
            set { _Attributes.DateFrom = SetAttrribute(_Attributes.DateFrom, value); }
        }
        [ExchangeAttrs(true)]
        public DateTime DB_DateTo
        {
            get { CheckAttributes("DateTo"); return _Attributes.DateTo; }
            set { _Attributes.DateTo = SetAttrribute(_Attributes.DateTo, value); }
        }
        [ExchangeAttrs(true)]
        public double DB_DateStep
        {
            get { CheckAttributes("DateStep"); return _Attributes.DateStep; }
            set { _Attributes.DateStep = SetAttrribute(_Attributes.DateStep, value); }
        }
        /// <summary>
        /// The int.MinValue marker is stored in a double, so the unset value compares as
        /// -2147483648.0. MinParamValue writes this for NUMERICINTERVAL properties.
        /// </summary>
        [ExchangeAttrs(true)]
        public double DB_NumberFrom
        {
            get { CheckAttributes("NumberFrom"); return _Attributes.NumberFrom; }
            set { _Attributes.NumberFrom = SetAttrribute(_Attributes.NumberFrom, value); }
        }
        [ExchangeAttrs(true)]
        public double DB_NumberTo
        {
            get { CheckAttributes("NumberTo"); return _Attributes.NumberTo; }
            set { _Attributes.NumberTo = SetAttrribute(_Attributes.NumberTo, value); }
        }
        [ExchangeAttrs(true)]
        public double DB_NumberStep
        {
            get { CheckAttributes("NumberStep"); return _Attributes.NumberStep; }
            set { _Attributes.NumberStep = SetAttrribute(_Attributes.NumberStep, value); }
        }
        /// <summary>
        /// DATETIME and DATETIMEINTERVAL properties share this one column in DefaultValue and
        /// ParamValue.
        /// </summary>
        [ExchangeAttrs(true)]
        public DateTime DB_DefaultDate
        {
            get { CheckAttributes("DefaultDate"); return _Attributes.DefaultDate; }
            set { _Attributes.DefaultDate = SetAttrribute(_Attributes.DefaultDate, value); }
        }
        [ExchangeAttrs(true)]
        public double DB_DefaultNumber
        {
            get { CheckAttributes("DefaultNumber"); return _Attributes.DefaultNumber; }
            set { _Attributes.DefaultNumber = SetAttrribute(_Attributes.DefaultNumber, value); }
        }
        [ExchangeAttrs(true)]
        public bool? DB_DefaultBool
        {
            get { CheckAttributes("DefaultBool"); return _Attributes.DefaultBool; }
            set { _Attributes.DefaultBool = SetAttrribute(_Attributes.DefaultBool, value); }
        }


        [ExchangeAttrs(true)]
        public PropertyTextValue DefaultPropertyTextValue
        {
            // Loads the object for IDDefaultPropertyTextValue through GetPropertyValue and keeps
            // it in the field for later reads.
            get { return _DefaultPropertyTextValue = (PropertyTextValue)GetPropertyValue("DefaultPropertyTextValue", _DefaultPropertyTextValue, IDDefaultPropertyTextValue); }
            set
            {
                // Assigning the value already set does nothing. A new default is added to the
                // product's refinements first; when the property is not selectable, every other
                // refinement is removed, leaving only the default.
                if (value != null && _DefaultPropertyTextValue != value)
                {
                    // AddProductPropertyTextValueRefinement returns the existing entry when the
                    // value is already linked, so choosing a listed value adds nothing. Example: a
                    // non-selectable property with entries x and y, given y as default, is left
                    // with only y.
                    _DefaultProductPropertyTextValueRefinement = AddProductPropertyTextValueRefinement(value);
                    if (!Selectable) ProductPropertyTextValueRefinements.RemoveAllExceptDefault(_DefaultProductPropertyTextValueRefinement);
                    // SetProperty writes the new IDPropertyTextValue into
                    // IDDefaultPropertyTextValue through the ref argument.
                    _DefaultPropertyTextValue =
                        (PropertyTextValue)SetProperty(_DefaultPropertyTextValue, value, ref _Attributes.IDDefaultPropertyTextValue,
                        (value != null) ? value.IDPropertyTextValue : int.MinValue);
                }
                else
                    if (value == null)
                    {
                        _DefaultPropertyTextValue =
                            (PropertyTextValue)SetProperty(_DefaultPropertyTextValue, value, ref _Attributes.IDDefaultPropertyTextValue,
                                                                                            (value != null) ? value.IDPropertyTextValue : int.MinValue);
                        // Once the default is cleared, a non-selectable property has no refinement
                        // left to keep, so RemoveAllExceptDefault receives null.
                        _DefaultProductPropertyTextValueRefinement = null;
                        if (!Selectable) ProductPropertyTextValueRefinements.RemoveAllExceptDefault(_DefaultProductPropertyTextValueRefinement);
                    }
            }
        }

        /// <summary>
        /// Gives the effective default: the product's own text value if set, otherwise the
        /// property's. Either one may be null.
        /// </summary>
        public PropertyTextValue Default_PropertyTextValue
        { get { if (DefaultPropertyTextValue == null) return Property.DefaultPropertyTextValue; else return DefaultPropertyTextValue; } }

        public ProductPropertyTextValueRefinement DefaultProductPropertyTextValueRefinement
        {
            get
            {
                // A null result is retried on every read, since nothing records that the lookup
                // has already run.
                if (_DefaultProductPropertyTextValueRefinement == null) SetDefaultProductPropertyTextValueRefinement();
                return _DefaultProductPropertyTextValueRefinement;
            }
        }

        /// <summary>
        /// When an explicit default ID is stored, the refinement comes from preloaded object data,
        /// or else is loaded by this record's key and the default's key. Otherwise it is looked up
        /// in the collection through the effective default, which may be the one inherited from the
        /// property.
        /// </summary>
        private void SetDefaultProductPropertyTextValueRefinement()
        {
            if (_Attributes.IDDefaultPropertyTextValue != int.MinValue)
            {
                if (IsExistsPropertyObjectData("DefaultProductPropertyTextValueRefinement"))
                {
                    try
                    {
                        _DefaultProductPropertyTextValueRefinement = new ProductPropertyTextValueRefinement(_BusinessCore, _ObjectData, "DefaultProductPropertyTextValueRefinement");
                    }
                    catch (Quaretix.InShop.Misc.Exceptions.EPrimaryKeyIsNull)
                    {
                        // Preloaded data without a key leaves the field null instead of failing
                        // the read.
                        _DefaultProductPropertyTextValueRefinement = null;
                    }
                }
                else
                    if (PrimaryKey != int.MinValue && IDDefaultPropertyTextValue != int.MinValue)
                        _DefaultProductPropertyTextValueRefinement = new ProductPropertyTextValueRefinement(_BusinessCore, PrimaryKey, IDDefaultPropertyTextValue);
            }
            else
            {
                // Default_PropertyTextValue falls back to the property's default, so
                // FindByTextValueID may find the entry for an inherited value. It may also give
                // null when the product never linked that value.
                if (Default_PropertyTextValue != null)
                    _DefaultProductPropertyTextValueRefinement = ProductPropertyTextValueRefinements.FindByTextValueID(Default_PropertyTextValue.IDPropertyTextValue);
            }
        }

        public Product Product
        {
            get
            {
                return _Product = (Product)GetPropertyValue("Product", _Product, IDProduct);
            }
            set
            {
                // A null value stores int.MinValue in IDProduct, the unset key.
                _Product =
                        (Product)SetProperty(_Product, value, ref _Attributes.IDProduct,
                        (value != null) ? value.IDProduct : int.MinValue);
            }

        }
        [ExchangeAttrs(true)]
        public Property Property
        {
            get
            {
                return _Property = (Property)GetPropertyValue("Property", _Property, IDProperty);
            }
            set
            {
                // Same pattern as Product: null clears IDProperty to int.MinValue. Most members
                // below read Property.Type through this getter.
                _Property =
                    (Property)SetProperty(_Property, value, ref _Attributes.IDProperty,
                                                                            (value != null) ? value.IDProperty : int.MinValue);
            }
        }

        [ExchangeAttrs(true, "ProductPropertyRefinement")]
        public ProductPropertyTextValueRefinementCollection ProductPropertyTextValueRefinements
        {
            get
            {
                // The collection gets this object as owner and the name
                // ProductPropertyTextValueRefinements, the same name GetPropertiesState passes
                // when writing save info.
                if (_ProductPropertyTextValueRefinements == null) _ProductPropertyTextValueRefinements = new ProductPropertyTextValueRefinementCollection(_BusinessCore, "ProductPropertyTextValueRefinements", this);
                // Only List and MultipleList collections are filled from the database. For every
                // other property type the collection is marked as filled by hand, and this flag is
                // set again on each read.
                _ProductPropertyTextValueRefinements.ManuallyFilled =
                    Property.Type != (int)EnumPropertyType.STRING && Property.Type != (int)EnumPropertyType.VALUELIST;
                return _ProductPropertyTextValueRefinements;
            }
        }

        /// <summary>
        /// The base class reads and writes the columns through this override, so it must return the
        /// same instance the properties use.
        /// </summary>
        protected override BaseAttributes Attributes { get { return _Attributes; } }
        protected override MicroCore.BaseModule Get_Module()
        {
            // Returns the catalogue module that MicroCore holds for this object type.
            return _BusinessCore.MicroCore.Catalogue.Products.ProductPropertyRefinement;
        }

        /// <summary>
        /// Captures the save state before base.SaveAttrs changes it, so the branch below can still
        /// tell whether this record was being deleted when the save began.
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            EnumSaveState OriSaveState = _SaveState;

            // The default text value is saved before this record, so a newly inserted value
            // already has its key when IDDefaultPropertyTextValue is written.
            if (_DefaultPropertyTextValue != null && _DefaultPropertyTextValue.GetTotalSaveState() != EnumSaveState.UNCHANGED)
                _DefaultPropertyTextValue.Save(CheckVersion);

            // base.SaveAttrs can change _SaveState, and the check below reads both the captured
            // state and the current one.
            base.SaveAttrs(CheckVersion);

            // A record deleted now, force-deleted, or already removed on an earlier save is
            // flagged as removed, and its child collection is then left unsaved.
            if (OriSaveState == EnumSaveState.DELETED ||
                _SaveState == EnumSaveState.FORCEDELETED ||
                (OriSaveState == EnumSaveState.UNCHANGED && RemovedItem))
            {
                RemovedItem = true;
            }
            else
            {
                RemovedItem = false;
                // The child collection is saved only if it was ever loaded; one that was never
                // read cannot hold changes.
                if (_ProductPropertyTextValueRefinements != null)
                    _ProductPropertyTextValueRefinements.SaveCollection(CheckVersion);
            }
        }

        protected override EnumSaveState GetPropertiesState()
        {
            EnumSaveState retVal = base.GetPropertiesState();

            // Any change in the child collection marks the whole record UPDATED even when no
            // column changed. Saving the record therefore reaches the collection through
            // SaveAttrs.
            retVal = (WriteCollectionToSaveInfos(_ProductPropertyTextValueRefinements, "ProductPropertyTextValueRefinements")
                     == EnumSaveState.UNCHANGED) ? retVal : EnumSaveState.UPDATED;
            return retVal;
        }

        /// <summary>
        /// int.MinValue, DATETIME_NULL_VALUE and a null bool mark a product-level value as unset,
        /// so the property's own value is used in its place.
        /// </summary>
        private DateTime GetDefaultDateValue()
        {
            if (DB_DefaultDate == DBEngine.DATETIME_NULL_VALUE)
                return Property.DefaultDate;
            else
                return DB_DefaultDate;
        }
        /// <summary>
        /// Example: a stored 2.5 is returned as is, while int.MinValue returns
        /// Property.DefaultNumber.
        /// </summary>
        private double GetDefaultNumberValue()
        {
            if (DB_DefaultNumber == int.MinValue)
                return Property.DefaultNumber;
            else
                return DB_DefaultNumber;
        }
        private Boolean GetDefaultLogValue()
        {
            if (DB_DefaultBool != null)
                return DB_DefaultBool.Value;
            else
                return Property.DefaultBool;
        }
        /// <summary>
        /// The product's default refinement takes precedence, and the property's text is used only
        /// when there is none. A refinement with no text value gives an empty string, not the
        /// property's text.
        /// </summary>
        private string GetDefaultTextValue()
        {
            string TextValue = string.Empty;
            if (DefaultProductPropertyTextValueRefinement != null)
            {
                if (DefaultProductPropertyTextValueRefinement.PropertyTextValue != null)
                    TextValue = DefaultProductPropertyTextValueRefinement.PropertyTextValue.Value;
            }
            else
            {
                if (Property.DefaultPropertyTextValue != null)
                    TextValue = Property.DefaultPropertyTextValue.Value;
            }
            return TextValue;
        }

        public object DefaultValue
        {
            get
            {
                // The two date types, the two numeric types and the two text types each share one
                // helper, and each helper applies the property fallback. Any other type returns an
                // empty string.
                switch (Property.Type)
                {
                    case (int)EnumPropertyType.DATETIME:
                        return GetDefaultDateValue();
                    case (int)EnumPropertyType.DATETIMEINTERVAL:
                        return GetDefaultDateValue();
                    case (int)EnumPropertyType.LOGICAL:
                        return GetDefaultLogValue();
                    case (int)EnumPropertyType.NUMERIC:
                        return GetDefaultNumberValue();
                    case (int)EnumPropertyType.NUMERICINTERVAL:
                        return GetDefaultNumberValue();
                    case (int)EnumPropertyType.STRING:
                        return GetDefaultTextValue();
                    case (int)EnumPropertyType.VALUELIST:
                        return GetDefaultTextValue();
                    default:
                        return string.Empty;
                }
            }
        }
        /// <summary>
        /// For List and MultipleList types this is the product's selectable text values, sorted and
        /// cached in _strValues. Every other type gives an empty list.
        /// </summary>
        public string PossibleValues
        {
            get
            {
                // The list is built once and reused until a setter sets _strValues back to null.
                // Other members, such as AddNewTextValue, do not clear it.
                if (_strValues == null)
                {
                    _strValues = new List<string>();
                    switch (Property.Type)
                    {
                        case (int)EnumPropertyType.STRING:
                        case (int)EnumPropertyType.VALUELIST:
                            for (int i = 0; i < ProductPropertyTextValueRefinements.Count; i++)
                            {
                                _strValues.Add(ProductPropertyTextValueRefinements[i].PropertyTextValue.Value);
                            }
                            break;
                    }
                    // Sorted so that the PossibleValues setter can walk it in step with its own
                    // sorted input.
                    _strValues.Sort();
                }
                return StaticFunctions.StringListToCommaString(_strValues);
            }
            set
            {
                // An empty or null value removes every text value refinement, working backwards so
                // the remaining indexes stay valid.
                if (string.IsNullOrEmpty(value))
                {
                    int max = ProductPropertyTextValueRefinements.Count;
                    for (int i = max - 1; i >= 0; i--)
                    {
                        ProductPropertyTextValueRefinements.Remove(i);
                    }
                    // Cleared so the next read lists the now empty collection.
                    _strValues = null;
                }
                else
                {
                    // Input is separated by semicolons, and empty entries are dropped, so "a;;b"
                    // gives two values.
                    string[] dummies = value.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                    List<string> ldummies = new List<string>(dummies.Length);
                    ldummies.AddRange(dummies);
                    ldummies.Sort();
                    // The rebuild runs only when the sorted new list differs from the cached one,
                    // compared case-insensitively. For example, "b;A" against a cached "a,B"
                    // leaves everything unchanged.
                    if (string.Compare(PossibleValues.ToLower(), StaticFunctions.StringListToCommaString(ldummies).ToLower()) != 0)
                    {
                        // ComparePossibleValuesInner walks both sorted lists the way a merge does.
                        // Each new value is matched against the head of _strValues, which it
                        // consumes. Whatever is left in _strValues afterwards appears only in the
                        // old list, and the loop below removes it.
                        int pos = 0;
                        // Example: cached values a, b, d and input "b;;a", which sorts to a, b.
                        // The joined texts differ, so the merge runs: a and b each consume the
                        // matching head, and d is left for the loop below to remove.
                        for (int i = 0; i < ldummies.Count; i++)
                        {
                            ComparePossibleValuesInner(ldummies, i);
                        }
                        if (_strValues.Count > 0)
                        {
                            for (int i = 0; i < _strValues.Count; i++)
                            {
                                // FindByValue returns -1 when no entry holds that text, and then
                                // nothing is removed.
                                pos = ProductPropertyTextValueRefinements.FindByValue(_strValues[i]);
                                if (pos > -1)
                                    ProductPropertyTextValueRefinements.Remove(pos);
                            }
                        }
                        // Clearing the cache makes the next read rebuild it from the collection,
                        // which has now changed.
                        _strValues = null;
                    }
                }
            }
        }
        /// <summary>
        /// Produces pairs of the form UniqueID=Value joined with ";", taken from the cached
        /// _strValuesWithLabel.
        /// </summary>
        public string PossibleValuesWithLabels
        {
            get
            {
                // Like _strValues, this cache is kept until the PossibleValuesWithLabels setter
                // clears it.
                if (_strValuesWithLabel == null)
                {
                    _strValuesWithLabel = new Dictionary<string, string>();
                    switch (Property.Type)
                    {
                        case (int)EnumPropertyType.STRING:
                        case (int)EnumPropertyType.VALUELIST:
                            for (int i = 0; i < ProductPropertyTextValueRefinements.Count; i++)
                            {
                                // Keyed by UniqueID, so two entries sharing one UniqueID give a
                                // single pair holding the later Value.
                                _strValuesWithLabel[ProductPropertyTextValueRefinements[i].PropertyTextValue.UniqueID] = ProductPropertyTextValueRefinements[i].PropertyTextValue.Value;
                            }
                            break;
                    }
                }
                // Example: text values with UniqueIDs u1 and u2 and values Red and Blue give
                // "u1=Red;u2=Blue", in the dictionary's enumeration order.
                return DictionaryListToString(_strValuesWithLabel);
            }
            set
            {
                // Clearing first makes the next read rebuild the pairs from the edited collection.
                _strValuesWithLabel = null;
                if (string.IsNullOrEmpty(value))
                {
                    int max = ProductPropertyTextValueRefinements.Count;
                    for (int i = max - 1; i >= 0; i--)
                    {
                        ProductPropertyTextValueRefinements.Remove(i);
                    }
                }
                else
                {
                    string[] dummies = value.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                    Dictionary<string, string> ldummies = new Dictionary<string, string>(dummies.Length);
                    foreach (string item in dummies)
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            // Each entry is either "key=label" or a bare "key". A bare key becomes
                            // its own label. Anything after a second "=" is ignored.
                            var vs = item.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                            switch (vs.Length)
                            {
                                case 0: break;
                                // Keys are prefixed with the property's UniqueID and lowercased,
                                // so they can be matched against the lowercased UniqueID of each
                                // existing text value below.
                                case 1: ldummies[String.Format("{0}_{1}", Property.UniqueID, vs[0]).ToLower()] = vs[0]; break;
                                // Example: with property UniqueID P, "red=Red;blue" maps p_red to
                                // Red and p_blue to blue. A repeated key overwrites the earlier
                                // label.
                                default: ldummies[string.Format("{0}_{1}", Property.UniqueID, vs[0]).ToLower()] = vs[1]; break;
                            }
                        }
                    }
                    // Indexes are collected first and then removed from the highest down, so
                    // removing one does not shift the indexes still waiting.
                    var toremove = new List<int>();
                    for (int i = 0; i < ProductPropertyTextValueRefinements.Count; i++)
                    {
                        // The lowercased UniqueID of each linked text value is compared with the
                        // prefixed lowercase keys built above.
                        var pid = ProductPropertyTextValueRefinements[i].PropertyTextValue.UniqueID.ToLower();
                        if (ldummies.ContainsKey(pid))
                        {
                            // A matched text value gets the new label and is saved at once.
                            // Removals instead go through the collection.
                            ProductPropertyTextValueRefinements[i].PropertyTextValue.Value = ldummies[pid];
                            ProductPropertyTextValueRefinements[i].PropertyTextValue.Save();
                            // A matched key is taken out of the dictionary, so only new keys
                            // remain for the AddNewTextValue loop below.
                            ldummies.Remove(pid);
                        }
                        else
                        {
                            toremove.Add(i);
                        }
                    }
                    for (int i = toremove.Count - 1; i >= 0; i--)
                    {
                        ProductPropertyTextValueRefinements.Remove(toremove[i]);
                    }
                    // Each remaining key is passed on as the UniqueID. A new STRING value takes
                    // the prefixed lowercase key as its ExternalID, and for VALUELIST,
                    // FindByUniqueID is looked up with that same key.
                    foreach (string item in ldummies.Keys)
                    {
                        AddNewTextValue(ldummies[item], item);
                    }
                }
            }
        }

        /// <summary>
        /// Pairs are written as key=value, with a semicolon between them and none at the end. An
        /// empty dictionary gives an empty string.
        /// </summary>
        private string DictionaryListToString(Dictionary<string,string> Values)
        {
            string retVal = string.Empty;
            foreach (string item in Values.Keys)
            {
                if (retVal.Length > 0) retVal += ";";
                retVal += string.Format("{0}={1}", item, Values[item]);
            }
            return retVal;
        }

        /// <summary>
        /// The merge step for one new value. If the head of the cached old list sorts after the new
        /// value, the new value is added. If the head sorts before it, that head exists only in the
        /// old list, so it is removed and the same value is tried again. If the two are equal, the
        /// head is consumed. For example, old [a,c] and new [b,c] give: b&lt;a is false and b&gt;a,
        /// so a is removed; then b&lt;c, so b is added; then c=c, so c is consumed.
        /// </summary>
        private void ComparePossibleValuesInner(List<string> ldummies, int i)
        {
            // Once the old list is used up, every remaining new value is added.
            if (_strValues.Count > 0)
            {
                // The comparison ignores case, matching the lowercased check in the PossibleValues
                // setter. Values differing only in case therefore count as the same.
                int res = string.Compare(ldummies[i], _strValues[0], true);
                if (res < 0)
                {
                    // The head stays in place, since it may still match a later new value.
                    AddNewTextValue(ldummies[i]);
                }
                else
                    if (res > 0)
                    {
                        int pos = ProductPropertyTextValueRefinements.FindByValue(_strValues[0]);
                        if (pos > -1) ProductPropertyTextValueRefinements.Remove(pos);
                        _strValues.RemoveAt(0);
                        // Recursion goes one level deeper for each old value removed ahead of this
                        // one, so its depth is bounded by the size of the cached list.
                        ComparePossibleValuesInner(ldummies, i);
                    }
                    else
                    {
                        // Equal values already have an entry, so nothing is added or removed.
                        _strValues.RemoveAt(0);
                    }
            }
            else
            {
                AddNewTextValue(ldummies[i]);
            }
        }

        /// <summary>
        /// Only STRING and VALUELIST properties are handled, and for any other type the call does
        /// nothing. A STRING property always gets a fresh text value, while VALUELIST first reuses
        /// one whose text matches through FindByTextValue. In both cases
        /// AddProductPropertyTextValueRefinement links the value at most once.
        /// </summary>
        public void AddNewTextValue(string Value)
        {
            PropertyTextValue ote;
            switch (Property.Type)
            {
                case (int)EnumPropertyType.STRING:
                    ote = Property.AddNewPropertyTextValueToProperty();
                    if (Value != null) ote.Value = Value;
                    ote.Save();
                    // PrefillValues runs after Save, on the saved value.
                    ote.PrefillValues();
                    AddProductPropertyTextValueRefinement(ote);
                    break;
                case (int)EnumPropertyType.VALUELIST:
                    ote = Property.PropertyTextValues.FindByTextValue(Value);
                    if (ote == null) ote = Property.AddNewPropertyTextValueToProperty();
                    ote.Value = Value;
                    ote.Save();
                    AddProductPropertyTextValueRefinement(ote);
                    break;
            }
        }

        /// <summary>
        /// Works like the overload above, but a VALUELIST match is found by UniqueID instead of by
        /// text. A newly created value gets UniqueID as its ExternalID when that is not empty. A
        /// value found this way has its Value overwritten, even with null.
        /// </summary>
        public void AddNewTextValue(string Value, string UniqueID)
        {
            PropertyTextValue ote;
            switch (Property.Type)
            {
                case (int)EnumPropertyType.STRING:
                    ote = Property.AddNewPropertyTextValueToProperty();
                    if (!string.IsNullOrEmpty(UniqueID)) ote.ISObject.ExternalID = UniqueID;
                    if (Value != null) ote.Value = Value;
                    ote.Save();
                    ote.PrefillValues();
                    AddProductPropertyTextValueRefinement(ote);
                    break;
                case (int)EnumPropertyType.VALUELIST:
                    ote = Property.PropertyTextValues.FindByUniqueID(UniqueID);
                    if (ote == null)
                    {
                        ote = Property.AddNewPropertyTextValueToProperty();
                        if (!string.IsNullOrEmpty(UniqueID)) ote.ISObject.ExternalID = UniqueID;
                    }
                    ote.Value = Value;
                    ote.Save();
                    AddProductPropertyTextValueRefinement(ote);
                    break;
            }
        }
        
        public object ParamValue
        {
            get
            {
                switch (Property.Type)
                {
                    case (int)EnumPropertyType.DATETIME:
                        // Unlike DefaultValue, ParamValue returns only the product's own value,
                        // giving null when it is unset and never falling back to the property.
                        return DB_DefaultDate == DBEngine.DATETIME_NULL_VALUE ? null : (object)DB_DefaultDate;
                    case (int)EnumPropertyType.DATETIMEINTERVAL:
                        return DB_DefaultDate == DBEngine.DATETIME_NULL_VALUE ? null : (object)DB_DefaultDate;
                    case (int)EnumPropertyType.LOGICAL:
                        return DB_DefaultBool;
                    case (int)EnumPropertyType.NUMERIC:
                        return DB_DefaultNumber == int.MinValue ? null : (object)DB_DefaultNumber;
                    case (int)EnumPropertyType.NUMERICINTERVAL:
                        return DB_DefaultNumber == int.MinValue ? null : (object)DB_DefaultNumber;
                    case (int)EnumPropertyType.STRING:
                        return DefaultPropertyTextValue == null ? null : DefaultPropertyTextValue.Value;
                    case (int)EnumPropertyType.VALUELIST:
                        return DefaultPropertyTextValue == null ? null : DefaultPropertyTextValue.Value;
                    default:
                        return string.Empty;
                }
            }
            set
            {
                // Non-null input is converted from its string form with XmlFormatter.Parse, so a
                // DateTime or double passed in goes through ToString first. Property types outside
                // the switch are left unchanged.
                if (value != null)
                {
                    switch (Property.Type)
                    {
                        case (int)EnumPropertyType.DATETIME:
                            DB_DefaultDate = (DateTime)XmlFormatter.Parse(value.ToString(), typeof(DateTime));
                            break;
                        case (int)EnumPropertyType.DATETIMEINTERVAL:
                            DB_DefaultDate = (DateTime)XmlFormatter.Parse(value.ToString(), typeof(DateTime));
                            break;
                        case (int)EnumPropertyType.LOGICAL:
                            DB_DefaultBool = (Boolean)XmlFormatter.Parse(value.ToString(), typeof(Boolean));
                            break;
                        case (int)EnumPropertyType.NUMERIC:
                            DB_DefaultNumber = (double)XmlFormatter.Parse(value.ToString(), typeof(double));
                            break;
                        case (int)EnumPropertyType.NUMERICINTERVAL:
                            DB_DefaultNumber = (double)XmlFormatter.Parse(value.ToString(), typeof(double));
                            break;
                        case (int)EnumPropertyType.STRING:
                            // For List types each product owns its default text value, so an
                            // existing one is edited in place rather than replaced.
                            if (DefaultPropertyTextValue == null)
                            {
                                ProductPropertyTextValueRefinement tvr = AddNewDefaultTextValue(value.ToString());
                                DefaultPropertyTextValue = tvr.PropertyTextValue;
                            }
                            else
                            {
                                DefaultPropertyTextValue.Value = value.ToString();
                            }
                            break;
                        // MultipleList reuses a property text value whose text matches, ignoring
                        // case, before creating a new one.
                        case (int)EnumPropertyType.VALUELIST:
                            // The scan stops at the first match, in the order of
                            // Property.PropertyTextValues. Example: the input RED matches a stored
                            // Red.
                            bool hit = false;
                            for (int i = 0; i < Property.PropertyTextValues.Count; i++)
                            {
                                if (Property.PropertyTextValues[i].Value != null &&
                                    Property.PropertyTextValues[i].Value.ToLower() == value.ToString().ToLower())
                                {
                                    // Assigning through the setter links the value into the
                                    // collection and, for a non-selectable property, removes every
                                    // other entry.
                                    DefaultPropertyTextValue = Property.PropertyTextValues[i];
                                    hit = true;
                                    break;
                                }
                            }
                            if (!hit)
                            {
                                ProductPropertyTextValueRefinement tvr = AddNewDefaultTextValue();
                                tvr.PropertyTextValue.Value = value.ToString();
                                DefaultPropertyTextValue = tvr.PropertyTextValue;
                            }
                            break;
                    }
                }
                else
                {
                    // Null writes each type's unset marker, so the fallback getters return the
                    // property's value afterwards.
                    switch (Property.Type)
                    {
                        case (int)EnumPropertyType.DATETIME:
                            DB_DefaultDate = DBEngine.DATETIME_NULL_VALUE;
                            break;
                        case (int)EnumPropertyType.DATETIMEINTERVAL:
                            DB_DefaultDate = DBEngine.DATETIME_NULL_VALUE;
                            break;
                        case (int)EnumPropertyType.LOGICAL:
                            DB_DefaultBool = null;
                            break;
                        case (int)EnumPropertyType.NUMERIC:
                            DB_DefaultNumber = int.MinValue;
                            break;
                        case (int)EnumPropertyType.NUMERICINTERVAL:
                            DB_DefaultNumber = int.MinValue;
                            break;
                        case (int)EnumPropertyType.STRING:
                            // Before a List default is cleared, its product-owned text value is
                            // marked as deleted.
                            if (DefaultPropertyTextValue != null) DefaultPropertyTextValue.SignedAsDeleted(false);
                            DefaultPropertyTextValue = null;
                            break;
                        case (int)EnumPropertyType.VALUELIST:
                            // For VALUELIST the shared text value is only unset as the default; it
                            // is not marked deleted.
                            DefaultPropertyTextValue = null;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Only the two interval types have a lower bound, and other types read as an empty string
        /// and ignore writes. The getter reads the effective DateFrom and NumberFrom, which already
        /// fall back to the property, while the setter writes the raw DB_ columns.
        /// </summary>
        public object MinParamValue
        {
            get
            {
                switch (Property.Type)
                {
                    case (int)EnumPropertyType.DATETIMEINTERVAL:
                        return DateFrom == DBEngine.DATETIME_NULL_VALUE ? null : (object)DateFrom;
                    case (int)EnumPropertyType.NUMERICINTERVAL:
                        return NumberFrom == int.MinValue ? null : (object)NumberFrom;
                    default:
                        return string.Empty;
                }
            }
            set
            {
                if (value != null)
                {
                    switch (Property.Type)
                    {
                        case (int)EnumPropertyType.DATETIMEINTERVAL:
                            DB_DateFrom = (DateTime)XmlFormatter.Parse(value.ToString(), typeof(DateTime));
                            break;
                        case (int)EnumPropertyType.NUMERICINTERVAL:
                            DB_NumberFrom = (double)XmlFormatter.Parse(value.ToString(), typeof(double));
                            break;
                    }
                }
                else
                {
                    switch (Property.Type)
                    {
                        case (int)EnumPropertyType.DATETIMEINTERVAL:
                            DB_DateFrom = DBEngine.DATETIME_NULL_VALUE;
                            break;
                        case (int)EnumPropertyType.NUMERICINTERVAL:
                            DB_NumberFrom = int.MinValue;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors MinParamValue for the upper bound, using DateTo and NumberTo when reading and
        /// DB_DateTo and DB_NumberTo when writing.
        /// </summary>
        public object MaxParamValue
        {
            get
            {
                switch (Property.Type)
                {
                    case (int)EnumPropertyType.DATETIMEINTERVAL:
                        return DateTo == DBEngine.DATETIME_NULL_VALUE ? null : (object)DateTo;
                    case (int)EnumPropertyType.NUMERICINTERVAL:
                        return NumberTo == int.MinValue ? null : (object)NumberTo;
                    default:
                        return string.Empty;
                }
            }
            set
            {
                if (value != null)
                {
                    switch (Property.Type)
                    {
                        case (int)EnumPropertyType.DATETIMEINTERVAL:
                            DB_DateTo = (DateTime)XmlFormatter.Parse(value.ToString(), typeof(DateTime));
                            break;
                        case (int)EnumPropertyType.NUMERICINTERVAL:
                            DB_NumberTo = (double)XmlFormatter.Parse(value.ToString(), typeof(double));
                            break;
                    }
                }
                else
                {
                    switch (Property.Type)
                    {
                        case (int)EnumPropertyType.DATETIMEINTERVAL:
                            DB_DateTo = DBEngine.DATETIME_NULL_VALUE;
                            break;
                        case (int)EnumPropertyType.NUMERICINTERVAL:
                            DB_NumberTo = int.MinValue;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reading the name loads Property if it is not cached yet.
        /// </summary>
        public string PropertyName { get { return Property.Name; } }

        public override bool IsInValidObject()
        {
            // A record with no property key counts as invalid without any lookup.
            if (IDProperty == int.MinValue) return true;
            return IsInValidISObjectBase(typeof(Property), IDProperty);
        }
        /// <summary>
        /// Returns true only when a stored default text value is found invalid and is cleared
        /// through the DefaultPropertyTextValue setter. A record with no default returns false.
        /// </summary>
        public override bool ReCheckItemValidity()
        {
            bool retVal = false;

            if (IDDefaultPropertyTextValue != int.MinValue)
            {
                if (IsInValidISObjectBase(typeof(PropertyTextValue), IDDefaultPropertyTextValue))
                {
                    DefaultPropertyTextValue = null;
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Finds the default text value's entry for LangID by a linear search. The result is null
        /// when there is no default, no entry for that language, or the entry's Value is null.
        /// </summary>
        public object GetParamValueForLang(int LangID)
        {
            PropertyTextValueLangAttrs retVal = null;
            if (DefaultPropertyTextValue == null)
            {
                return null;
            }
            else
            {
                for (int i = 0; i < DefaultPropertyTextValue.PropertyTextValueLangAttrss.Count; i++)
                    if (DefaultPropertyTextValue.PropertyTextValueLangAttrss[i].IDLanguage == LangID)
                    {
                        retVal = DefaultPropertyTextValue.PropertyTextValueLangAttrss[i];
                        break;
                    }

                if (retVal != null)
                    return retVal.Value;
                else
                    return null;
            }
        }

        /// <summary>
        /// With no default yet, a new default text value is created and given the language entry.
        /// Otherwise the existing language entry is found, and one is added if it is missing.
        /// </summary>
        public void SetParamValueForLang(int LangID, string value)
        {
            PropertyTextValueLangAttrs retVal = null;
            if (DefaultPropertyTextValue == null)
            {
                ProductPropertyTextValueRefinement tvr = AddNewDefaultTextValue();
                retVal = tvr.PropertyTextValue.AddNewLangTextValue(_BusinessCore.GetLanguage(LangID));
            }
            else
            {
                for (int i = 0; i < DefaultPropertyTextValue.PropertyTextValueLangAttrss.Count; i++)
                    if (DefaultPropertyTextValue.PropertyTextValueLangAttrss[i].IDLanguage == LangID)
                    {
                        retVal = DefaultPropertyTextValue.PropertyTextValueLangAttrss[i];
                        break;
                    }
            }
            // Either branch can leave retVal null. The entry is then added to the current default,
            // which the first branch has just set.
            if (retVal == null)
                retVal = DefaultPropertyTextValue.AddNewLangTextValue(_BusinessCore.GetLanguage(LangID));

            // If no entry could be made, the value is not stored.
            if (retVal != null)
                retVal.Value = value;
        }

        /// <summary>
        /// The getters from here on are read-only effective values. Each returns the product's
        /// override unless it holds its unset marker, and the property's value otherwise. Example:
        /// a DB_NumberStep of 0.5 gives 0.5, while int.MinValue gives Property.NumberStep.
        /// </summary>
        public bool MustChoose
        {
            get { if (DB_MustChoose != null) return DB_MustChoose.Value; else return Property.MustChoose; }
        }
        public DateTime DateFrom
        {
            get
            {
                if (DB_DateFrom != DBEngine.DATETIME_NULL_VALUE) return DB_DateFrom; else return Property.DateFrom;
            }
        }
        public DateTime DateTo
        {
            get
            {
                if (DB_DateTo != DBEngine.DATETIME_NULL_VALUE) return DB_DateTo; else return Property.DateTo;
            }
        }
        public double DateStep
        {
            get
            {
                if (DB_DateStep != int.MinValue) return DB_DateStep; else return Property.DateStep;
            }
        }
        public double NumberFrom
        {
            get
            {
                if (DB_NumberFrom != int.MinValue) return DB_NumberFrom; else return Property.NumberFrom;
            }
        }
        public double NumberTo
        {
            get
            {
                if (DB_NumberTo != int.MinValue) return DB_NumberTo; else return Property.NumberTo;
            }
        }
        public double NumberStep
        {
            get
            {
                if (DB_NumberStep != int.MinValue) return DB_NumberStep; else return Property.NumberStep;
            }
        }
        public DateTime DefaultDate
        {
            get
            {
                if (DB_DefaultDate != DBEngine.DATETIME_NULL_VALUE) return DB_DefaultDate; else return Property.DefaultDate;
            }
        }
        public double DefaultNumber
        {
            get
            {
                if (DB_DefaultNumber != int.MinValue) return DB_DefaultNumber; else return Property.DefaultNumber;
            }
        }
        public bool DefaultBool
        {
            get
            {
                if (DB_DefaultBool != null) return DB_DefaultBool.Value; else return Property.DefaultBool;
            }
        }

        public ProductPropertyTextValueRefinement AddProductPropertyTextValueRefinement(PropertyTextValue propertyTextValue)
        {
            // A position of -1 appends at the end.
            return AddProductPropertyTextValueRefinement(propertyTextValue, -1);
        }
        /// <summary>
        /// If an entry for this text value already exists it is returned and position is ignored,
        /// so each text value appears at most once. A position of -1 or one past the end appends.
        /// </summary>
        public ProductPropertyTextValueRefinement AddProductPropertyTextValueRefinement(PropertyTextValue propertyTextValue, int position)
        {
            for (int i = 0; i < ProductPropertyTextValueRefinements.Count; i++)
            {
                if (ProductPropertyTextValueRefinements[i].PropertyTextValue.Compare(propertyTextValue))
                    return ProductPropertyTextValueRefinements[i];
            }

            ProductPropertyTextValueRefinement NewProductPropertyTextValueRefinement = new ProductPropertyTextValueRefinement(_BusinessCore, this, propertyTextValue, true);

            // Example: with three entries, position 1 inserts at index 1, while 3 or -1 appends as
            // the fourth entry.
            if (position == -1 || position >= ProductPropertyTextValueRefinements.Count)
                ProductPropertyTextValueRefinements.Add(NewProductPropertyTextValueRefinement);
            else
                ProductPropertyTextValueRefinements.Insert(NewProductPropertyTextValueRefinement, position);

            return NewProductPropertyTextValueRefinement;
        }

        public ProductPropertyTextValueRefinement AddNewDefaultTextValue()
        {
            // Creates a default with no text.
            return AddNewDefaultTextValue((string)null);
        }
        public ProductPropertyTextValueRefinement AddNewDefaultTextValue(string Value)
        {
            return AddNewDefaultTextValue(Value, false);   
        }
        /// <summary>
        /// For List types the previous default text value is marked deleted and saved before a
        /// replacement is made. With useExisting, a property value whose text matches is reused.
        /// </summary>
        public ProductPropertyTextValueRefinement AddNewDefaultTextValue(string Value, bool useExisting)
        {
            if (DefaultPropertyTextValue != null && Property.Type == (int)EnumPropertyType.STRING)
            {
                DefaultPropertyTextValue.SignedAsDeleted(false);
                DefaultPropertyTextValue.Save();
            }
            PropertyTextValue newVal = null;
            if (useExisting)
            {
                newVal = Property.PropertyTextValues.FindByTextValue(Value);
            }
            // A fresh value is saved, then prefilled, and only then linked to the collection.
            if (newVal == null)
            {
                newVal = Property.AddNewPropertyTextValueToProperty();
                if (Value != null)
                    newVal.Value = Value;
                newVal.Save();
                newVal.PrefillValues();
            }
            // Linking returns an existing entry if the new value is already in the collection.
            ProductPropertyTextValueRefinement tmp = AddProductPropertyTextValueRefinement(newVal);
            _DefaultPropertyTextValue = tmp.PropertyTextValue;

            // Setting _DefaultPropertyTextValue directly skips SetProperty, so this line marks the
            // record as changed by hand.
            if (_SaveState == EnumSaveState.UNCHANGED) _SaveState = EnumSaveState.UPDATED;
            // Storing the entry lets DefaultProductPropertyTextValueRefinement return it without a
            // lookup.
            _DefaultProductPropertyTextValueRefinement = tmp;
            return tmp;
        }
        
        public override string GetOrderingProperty()
        {
            // The returned name matches the Ordering property above, which holds the stored order
            // column.
            return "Ordering";
        }

        /// <summary>
        /// base.CloneItem runs first, and the steps below then give the target its text values by
        /// property type. bO is returned as passed in.
        /// </summary>
        public override BaseBusinessObject CloneItem(BaseBusinessObject bO)
        {
            ProductPropertyRefinement newPropRef = bO as ProductPropertyRefinement;
            base.CloneItem(bO);

            // For List types the clone receives its own new text value holding the same text,
            // rather than sharing the source's value.
            if (Property.Type == (int)EnumPropertyType.STRING)
            {
                // The new value is created on the target's Property and takes the source's
                // effective default text, which may come from the property. With no default it is
                // saved with no text set.
                PropertyTextValue newVal = newPropRef.Property.AddNewPropertyTextValueToProperty();
                if (Default_PropertyTextValue != null)
                {
                    newVal.Value = Default_PropertyTextValue.Value;
                }
                newVal.Save();
                newVal.PrefillValues();
                ProductPropertyTextValueRefinement tmp = newPropRef.AddProductPropertyTextValueRefinement(newVal);
                // Setting the default through the setter also records IDDefaultPropertyTextValue
                // on the target.
                newPropRef.DefaultPropertyTextValue = newVal;
            }

            // For MultipleList types the shared property text values are linked into the clone,
            // and each refinement's settings are cloned onto the new entry.
            if (Property.Type == (int)EnumPropertyType.VALUELIST)
            {
                for (int i = 0; i < ProductPropertyTextValueRefinements.Count; i++)
                {
                    ProductPropertyTextValueRefinement tmp = newPropRef.AddProductPropertyTextValueRefinement(ProductPropertyTextValueRefinements[i].PropertyTextValue);
                    // Each source entry clones its settings onto the entry linked for the same
                    // text value in the target.
                    ProductPropertyTextValueRefinements[i].CloneItem(tmp);
                }
            }

            return bO;
        }

        /// <summary>
        /// Unlike CloneItem, CopyTo updates entries the target already has, matching them by
        /// primary key, and removes the ones the source lacks.
        /// </summary>
        public override void CopyTo(BaseBusinessObject bO)
        {
            ProductPropertyRefinement newPropRef = bO as ProductPropertyRefinement;
            base.CopyTo(bO);

            // The property is set before the type checks below, so the target works with the same
            // property as the source.
            newPropRef.Property = Property;

            if (Property.Type == (int)EnumPropertyType.STRING)
            {
                // curval is the target's effective default, so it may be the property-level value
                // when the target has none of its own.
                PropertyTextValue curval = newPropRef.Default_PropertyTextValue;
                bool newval = false;
                // A new PropertyTextValue is made only when the target has no default and the
                // source has one. newval is false in that case, which sends the value through
                // PrefillValues and linking below. Otherwise the existing curval is reused.
                if (curval == null && Default_PropertyTextValue != null)
                {
                    curval = new PropertyTextValue(_BusinessCore);
                    Default_PropertyTextValue.CopyTo(curval);
                    newval = false;
                }
                else
                    newval = true;
                
                if (Default_PropertyTextValue != null)
                {
                    Default_PropertyTextValue.CopyTo(curval);
                }

                if (Default_PropertyTextValue != null)
                {
                    if (!newval)
                    {
                        curval.PrefillValues();
                        ProductPropertyTextValueRefinement tmp = newPropRef.AddProductPropertyTextValueRefinement(curval);
                    }
                    newPropRef.DefaultPropertyTextValue = curval;
                }
                else
                    newPropRef.DefaultPropertyTextValue = null;
            }

            if (Property.Type == (int)EnumPropertyType.VALUELIST)
            {
                // processed starts with all of the target's refinements keyed by primary key. Each
                // one matched in the source is taken out, and those still in it are removed from
                // the target.
                Hashtable processed = new Hashtable();

                for (int i = 0; i < newPropRef.ProductPropertyTextValueRefinements.Count; i++)
                    processed.Add(newPropRef.ProductPropertyTextValueRefinements[i].PrimaryKey, newPropRef.ProductPropertyTextValueRefinements[i]);

                // Example: the target holds keys 5 and 8 and the source holds 5 and 9. Entry 5 is
                // cloned onto the target's 5 and taken out of processed. Entry 9 has no match, so
                // a new entry is linked for its text value and cloned. Key 8 stays in processed
                // and is removed.
                for (int i = 0; i < ProductPropertyTextValueRefinements.Count; i++)
                {
                    // IndexOf searches the target collection by the source entry's primary key.
                    int index = newPropRef.ProductPropertyTextValueRefinements.IndexOf(ProductPropertyTextValueRefinements[i].PrimaryKey);
                    if (index == -1)
                    {
                        ProductPropertyTextValueRefinement tmp = newPropRef.AddProductPropertyTextValueRefinement(ProductPropertyTextValueRefinements[i].PropertyTextValue);
                        ProductPropertyTextValueRefinements[i].CloneItem(tmp);
                    }
                    else
                    {
                        ProductPropertyTextValueRefinement tmp = newPropRef.ProductPropertyTextValueRefinements[index];
                        ProductPropertyTextValueRefinements[i].CloneItem(tmp);
                        processed.Remove(tmp.PrimaryKey);
                    }
                }
                // Entries added in the loop above were never put into processed, so they are not
                // removed here.
                foreach (int itm in processed.Keys)
                {
                    int index = newPropRef.ProductPropertyTextValueRefinements.IndexOf(itm);
                    if (index != -1)
                        newPropRef.ProductPropertyTextValueRefinements.Remove(index);
                }
            }
            base.CopyTo(bO);
        }

        /// <summary>
        /// Set by SaveAttrs after each save. An UNCHANGED record keeps a true value on later saves.
        /// </summary>
        private bool RemovedItem = false;
        /// <summary>
        /// Sorted cache behind PossibleValues, and null means it is rebuilt on the next read. The
        /// setter's merge consumes it in place, so it is set to null afterwards.
        /// </summary>
        private List<string> _strValues = null;
        /// <summary>
        /// Cache behind PossibleValuesWithLabels, keyed by text value UniqueID. Null means it is
        /// rebuilt on the next read.
        /// </summary>
        private Dictionary<string,string> _strValuesWithLabel = null;

    }
}
