/*
 * Holds a lazily loaded list of business objects described by a DynSql query, keeping the built
 * objects and the raw rows they come from in two lists aligned by index. Reading Count runs the
 * count query, through the cache or the base module, and fills the list with null slots. The
 * indexer then builds each object on first access from its row, reading that row's page from cache
 * or database when the row is absent. Loaded rows, or in attribute mode the objects' attributes,
 * are written back to the cache under a key derived from the query hash, and random selections
 * reuse cached index arrays per random version. Constructors set the business core and DynSql
 * before ResetCollectionConditions, and a change of query attributes clears loaded data so the
 * next Count reads again; removals, XML exchange, tree grouping and row patching all work on the
 * same two lists.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

using Quaretix.InShop.Modules;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.General;
using System.Data.SqlClient;
using System.Security.AccessControl;
using System.Security.Principal;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.MicroCore;
using System.Threading;
using Quaretix.InShop.Misc.Xml;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// List holds built objects or null placeholders, and _ObjectDataList holds the matching raw
    /// rows or null. Add, Insert, Remove and the clear-from-memory helpers touch both at the same
    /// index, so a slot's row is found by the slot's position.
    /// </summary>
    public class BasicCollection : InShopCollection, IInShopCollection
    {
        /// <summary>
        /// Prefix of the extra column-mapping keys added by FillConstraintToMappedColumns; a key
        /// such as CONSTRAINT_PRICE points at the same column index as the SQL field that carries
        /// that constraint.
        /// </summary>
        public const string CONSTRAINT_PREFIX = "CONSTRAINT_";
        public const int LOG_PRIORITY_OF_TAG = 7;

        /// <summary>
        /// Page size for database and cache reads; 0 means no paging, so GetPageIndex returns 0 and
        /// a read fetches the whole list.
        /// </summary>
        protected int _PageSize;
        private string _Name;
        private int _ParentID;
        private Filter _Filter;
        protected BaseBusinessObject _ParentObject;
        private BasicCollection _ParentCollection;
        protected BusinessCore _BusinessCore;
        protected BusinessCollectionConfig _Config;
        private ArrayList treeItems;

        /// <summary>
        /// Backing delegates for the events declared in the events region; the read paths raise
        /// them directly, and the custom add and remove accessors swap them with
        /// Interlocked.CompareExchange.
        /// </summary>
        private ReadCountInit ReadCountInitEvent;
        private ReadCountFinish ReadCountFinishEvent;
        private ReadItemsInit ReadItemsInitEvent;
        private ReadItemsFinish ReadItemsFinishEvent;
        private AssignItems AssignItemsEvent;
        private AddCollectionCondition AddCondition;

        /// <summary>
        /// Items removed from the list that were not newly inserted; Remove marks them with
        /// SignedAsDeleted, SaveCollection saves them and then drops the list, and Add takes an
        /// item back out when an object with the same positive key is added again.
        /// </summary>
        protected ArrayList _RemovedItems = null;
        protected int _ProgressStep = 100;
        /// <summary>
        /// Raw rows read from the database or cache, one per index; a null entry means the row for
        /// that slot has not been loaded yet, and a cache read can replace the whole list object.
        /// </summary>
        protected DataList _ObjectDataList = new DataList();
        private bool _ManuallyFilled = false;
        private bool _CacheEnabled = true;
        /// <summary>
        /// True when the items were built straight from a cached ObjectAttributesList; while set,
        /// GetObject and ReadCountItems rely on List rather than on rows, and SaveCollectionToCache
        /// writes nothing back.
        /// </summary>
        private bool _loadedAttributesFromCache = false;
        /// <summary>
        /// Enables the retry loop in ClearCollectionFromCache and the removal of a cache entry
        /// after a failed save.
        /// </summary>
        private bool _clearFromCacheOnError = false;


        /// <summary>
        /// Accumulates wall-clock time spent in database count and item reads; the reads here only
        /// ever add to it.
        /// </summary>
        private TimeSpan _openingTime = new TimeSpan(0);
        public TimeSpan OpeningTime {
            get { return _openingTime; }
            set { _openingTime = value; }
        }

        /// <summary>
        /// Linear, case-insensitive scan through the indexer, so every item up to the match is
        /// built and may trigger page reads. Returns the first ISObjectBase whose UniqueID matches,
        /// or null; uniqueID must not be null because ToLower is called on it.
        /// </summary>
        public ISObjectBase FindByUniqueID(string uniqueID)
        {
            ISObjectBase result = null;
            for (int i = 0; i < Count; i++) {
                if (this[i] is ISObjectBase) {
                    if ((this[i] as ISObjectBase).UniqueID.ToLower() == uniqueID.ToLower()) {
                        result = this[i] as ISObjectBase;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Collects the indexes of invalid items first and removes them from the highest down, so
        /// earlier indexes stay valid: invalid items at 1 and 3 are removed as 3, then 1. Returns
        /// true when anything was removed. Every item is built through the indexer to be checked.
        /// </summary>
        public bool ReCheckItemsValidity()
        {
            bool result = false;
            List<int> invalidIndexes = new List<int>();
            for (int i = 0; i < Count; i++) {
                if ((this[i] as BaseBusinessObject).IsInValidObject())
                    invalidIndexes.Add(i);
            }
            result = invalidIndexes.Count > 0;
            for (int i = invalidIndexes.Count - 1; i >= 0; i--) {
                ClearItemFromMemoryAndList(invalidIndexes[i]);
            }
            return result;
        }

        /// <summary>
        /// Returns the first index whose built item has the given primary key, or -1; reading
        /// this[i] builds each item on the way.
        /// </summary>
        public int IndexOf(int PrimaryKey)
        {
            int result = -1;
            for (int i = 0; i < Count; i++) {
                if (this[i] is BaseBusinessObject && (this[i] as BaseBusinessObject).PrimaryKey == PrimaryKey) {
                    result = i;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Compares by reference: both sides are cast to object, so any equality operator defined
        /// on business objects is bypassed and only the same instance matches.
        /// </summary>
        public int IndexOf(BaseBusinessObject item)
        {
            int result = -1;
            for (int i = 0; i < Count; i++) {
                if (this[i] is BaseBusinessObject && (object)(this[i] as BaseBusinessObject) == (object)item) {
                    result = i;
                    break;
                }
            }
            return result;
        }

        public int ProgressStep {
            get { return _ProgressStep; }
            set { _ProgressStep = value; }
        }

        public string Name {
            get { return _Name; }
        }

        public Filter ViewFilter {
            get { return _Filter; }
        }

        public BasicCollection ParentCollection {
            get { return _ParentCollection; }
        }

        public BaseBusinessObject ParentObject {
            get { return _ParentObject; }
            internal set { _ParentObject = value; }
        }

        /// <summary>
        /// Exchange hook used by BindIdentity.LoadValues for plain identity columns; returning true
        /// means Value was filled from the node and XML parsing is skipped. The default false makes
        /// LoadValues read and parse the child node itself.
        /// </summary>
        protected internal virtual bool IsSpecialUniqueIDForExchange(string name, XmlNode node, ref object Value)
        {
            return false;
        }

        /// <summary>
        /// Exchange hook used by BindIdentity.LoadValues when the node for an associated identity
        /// is missing from the XML; returning true supplies the identity in Value, while the
        /// default false makes LoadValues throw EExchangeItemMissing.
        /// </summary>
        protected internal virtual bool IsSpecialAssociateUniqueIDForExchange(string name, XmlNode node, ref string Value)
        {
            return false;
        }

        /// <summary>
        /// Created on first access and then reused. The query name is the uppercased runtime type
        /// name, the owner key is Int32.MinValue without a parent object and the language is 0
        /// without an active language. Subscribing ChangeConditions means any attribute change on
        /// the DynSql clears loaded items and rows. _BusinessCore must already be set when this
        /// runs, which the constructors do before touching it.
        /// </summary>
        public DynSql.DynSql DynamicSql {
            get {
                if (_DynamicSql == null) {
                    _DynamicSql = new DynSql.DynSql(
                        _BusinessCore.Config,
                        this.GetType().Name.ToUpper(),
                        _BusinessCore.UserSession.IDAccount,
                        (_ParentObject == null) ? Int32.MinValue : _ParentObject.PrimaryKey,
                        (_BusinessCore.ActiveLanguage == null) ? 0 : _BusinessCore.ActiveLanguage.IDLanguage
                        );
                    _DynamicSql.DefaultLangID = _BusinessCore.GetDefaultLanguageID();
                    _DynamicSql.ForCurrentLang = true;
                    _DynamicSql.OnChangedAttrs += new DynSql.DynSql.ChangeAttrs(this.ChangeConditions);
                }
                return _DynamicSql;
            }
        }

        public BusinessCore BusinessCore {
            get { return _BusinessCore; }
        }

        public int PageSize {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

        /// <summary>
        /// Looks up this collection's configuration by the uppercased runtime type name, so a
        /// subclass needs its own entry under that name.
        /// </summary>
        public BusinessCollectionConfig GetConfig()
        {
            string configName = this.GetType().Name.ToUpper();
            return (BusinessCollectionConfig)_BusinessCore.Config.Collections[configName];
        }

        /// <summary>
        /// Returns the index of the first loaded row whose lvl column holds 0, or -1 when there are
        /// no rows. Reading Count first gives the count read a chance to fill _ObjectDataList; only
        /// rows already present are inspected.
        /// </summary>
        public int GetTopItem()
        {
            int itemsCount = Count;
            if (_ObjectDataList.Count > 0) {
                int levelIndex = -1;
                if (_ObjectDataList.ColumnMapping.Count > 0)
                    levelIndex = (int)_ObjectDataList.ColumnMapping["lvl"];
                for (int i = 0; i < _ObjectDataList.Count; i++) {
                    if (Convert.ToInt32(((ArrayList)((BaseData)_ObjectDataList[i]).Data)[levelIndex]) == 0)
                        return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Decides whether loaded data may be written to cache. XML feed mode never caches.
        /// Otherwise the collection must not be filled by hand and must not be exporting
        /// everything. It must also either not be random or, for a random one, have random caching
        /// enabled here, an anonymous user and random collection caching turned on in the cache
        /// settings.
        /// </summary>
        public virtual bool CanBeCached()
        {
            if (_BusinessCore.XmlFeedMode)
                return false;
            return !ManuallyFilled
                && DynamicSql.ExportMode != EnumExportMode.ALL
                && (DynamicSql.RandomCount < 1
                    || (_randomCollectionCachingEnabled && _BusinessCore.UserSession.UserAccount.IsAnonymous && _BusinessCore.Cache.RandomCollectionCaching));
        }



        /// <summary>
        /// Passed together with CountMethodDisabled to ReadCollectionCount; the protected
        /// constructor sets it to 30 and CountMethodDisabled to false.
        /// </summary>
        public int MinCountForCountMethod {
            get => _minCountForCountMethod;
            set => _minCountForCountMethod = value;
        }
        public bool CountMethodDisabled {
            get => _countMethodDisabled;
            set => _countMethodDisabled = value;
        }



        /// <summary>
        /// Returns the number of items and leaves the rows in _ObjectDataList. The cache is tried
        /// first with page size 0 (whole list); on a hit the count comes from List when attributes
        /// were loaded and from the row list otherwise. On a miss the base module runs the count
        /// query, and a result other than FINISHED becomes an exception. Fresh rows are then
        /// stamped, cached and given constraint aliases. It reads the _DynamicSql field directly,
        /// so the DynamicSql property must already have run; without a selected procedure it throws
        /// ESQLQueryForCollectionNotFound.
        /// </summary>
        protected virtual int ReadCountItems()
        {
            // One Guid per logged span: FuncGuidRead covers the whole call and FuncGuid2 only the
            // database branch; each is later passed alone to LogFunctionDuration at the end of its
            // span.
            Guid FuncGuid2 = Guid.NewGuid();
            Guid FuncGuidRead = Guid.NewGuid();

            BaseModule baseModule = Get_Module();
            int OutCount = 0;



            if (ReadCountInitEvent != null)
                ReadCountInitEvent(EventArgs.Empty);

            if (_DynamicSql.SqlProcedure != null) {
                if (_BusinessCore.LogDurationEnabled()) {
                    if (ParentObject == null)
                        _BusinessCore.LogFunctionDuration("ReadCountItems", "Type: " + this.GetType().ToString(), ref FuncGuidRead);
                    else
                        _BusinessCore.LogFunctionDuration("ReadCountItems", "Type: " + this.GetType().ToString() + " for parenta " + ParentObject.PrimaryKey.ToString(), ref FuncGuidRead);
                }

                // On a cache hit the constraint aliases are rebuilt for the cached column mapping,
                // so lookups by CONSTRAINT_ keys work the same as after a database read.
                if (CacheEnabled && ReadItemsFromCache(0, 0)){
                    if (_ObjectDataList.Count > 0) {
                        FillConstraintToMappedColumns(DynamicSql.SqlProcedure.SelectedFields, _ObjectDataList.ColumnMapping);
                    }
                    if (ReadCountFinishEvent != null)
                        ReadCountFinishEvent(EventArgs.Empty);

                    _BusinessCore.LogFunctionDuration(FuncGuidRead);

                    // ReadAttributesListFromCache has already sized List and built the items while
                    // the row list was not replaced, so List.Count is the item count in this case.
                    if (_loadedAttributesFromCache)
                        return List.Count;

                    return _ObjectDataList.Count;
                }
                else {
                    if (_BusinessCore.LogDurationEnabled()) {
                        if (ParentObject == null)
                            _BusinessCore.LogFunctionDuration("ReadCountItemsFromDB", "Type: " + this.GetType().ToString(), ref FuncGuid2);
                        else
                            _BusinessCore.LogFunctionDuration("ReadCountItemsFromDB", "Type: " + this.GetType().ToString() + " for parenta " + ParentObject.PrimaryKey.ToString(), ref FuncGuid2);
                    }
                    // Pushes the active language id into both the DynSql and its procedure before
                    // the count query; without an active language the ids already set stay in
                    // force.
                    if (_BusinessCore.ActiveLanguage != null) {
                        DynamicSql.CurrentLangID = _BusinessCore.ActiveLanguage.IDLanguage;
                        DynamicSql.SqlProcedure.CurrentLanguageID = _BusinessCore.ActiveLanguage.IDLanguage;
                    }



                    // maxCount is still 0 when compared, so the condition reduces to a positive
                    // _MaxCount with a page size that is 0 or not negative; then _MaxCount is the
                    // limit, otherwise 0 is passed.
                    int maxCount = 0;
                    if (_MaxCount > 0 && (this._PageSize == 0 || this.PageSize >= maxCount))
                        maxCount = _MaxCount;

                    DateTime start = DateTime.Now;
                    // _ObjectDataList is passed by ref so the module may replace it; OutCount
                    // receives the item count, which is what this branch returns rather than the
                    // number of rows loaded.
                    var countState = baseModule.ReadCollectionCount(_DynamicSql.SqlProcedure, OnlyShortDataRequired, ref _ObjectDataList, ref OutCount, maxCount, MinCountForCountMethod, CountMethodDisabled);
                    UsedQuery = _ObjectDataList.UsedQuery;
                    OpeningTime += DateTime.Now - start;
                    if (ReadCountFinishEvent != null)
                        ReadCountFinishEvent(EventArgs.Empty);
                    // A failure becomes the exception mapped from the result state and the
                    // module's last exception, with maxCount, OutCount and the query name attached
                    // in Data for diagnosis.
                    if (countState != RESULT_STATE.FINISHED) {
                        var countException = _BusinessCore.GetExceptionByResult(countState, baseModule.LastException);
                        countException.Data.Add("maxCount", maxCount);
                        countException.Data.Add("outCount", OutCount);
                        if (DynamicSql != null && DynamicSql.SqlProcedure != null && DynamicSql.SqlProcedure.QueryConfig != null) countException.Data.Add("DynamicSql-Name", DynamicSql.SqlProcedure.QueryConfig.Name);
                        throw countException;
                    }

                    // The stamp is the time taken before the query; ReadItemsFromCache compares it
                    // with CacheExpirationTime to decide whether a later cache copy is too old.
                    if (_ObjectDataList != null && _ObjectDataList.Count > 0)
                        _ObjectDataList.DataLoadedFromDBTime = start;

                    // Saved before the constraint aliases are added below; SaveCollectionToCache
                    // itself decides whether this collection may be cached.
                    SaveCollectionToCache();


                    if (_ObjectDataList != null && _ObjectDataList.Count > 0) {
                        FillConstraintToMappedColumns(_DynamicSql.SqlProcedure.SelectedFields, _ObjectDataList.ColumnMapping);
                    }
                    _BusinessCore.LogFunctionDuration(FuncGuid2);
                    _BusinessCore.LogFunctionDuration(FuncGuidRead);

                    return OutCount;
                }
            }
            else {
                throw new ESQLQueryForCollectionNotFound(
                    String.Format(
                    "Query for collection {0} not found for conditions:{1}", ToString(), ToText()
                    ));
            }
        }




        /// <summary>
        /// Returns the module that runs the collection queries; overriding it routes both count and
        /// item reads of a subclass to another module.
        /// </summary>
        internal virtual BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Bases.BaseModule;
        }

        public string UsedQuery { get => _usedQuery; set => _usedQuery = value; }
        /// <summary>
        /// Backing fields declared after their properties: the count-method switch, the SQL text of
        /// the last read, and the threshold passed to the count read.
        /// </summary>
        bool _countMethodDisabled;
        string _usedQuery;
        int _minCountForCountMethod;



        /// <summary>
        /// Loads the rows of the page containing index from the database. GetPageIndex gives a
        /// 1-based page when paging (page size 20, index 45: ceiling of 46 / 20 = 3) and 0 without
        /// paging, so the whole list is read. A result other than FINISHED becomes an exception
        /// with the paging values in Data. Patch collections in ALWAYS mode then load the same
        /// page, and the rows are cached and given constraint aliases. Without a selected procedure
        /// it throws EProcedureNotSelected.
        /// </summary>
        protected void ReadItems(int index)
        {

            try {
                Guid funcGuid = Guid.NewGuid();

                if (DynamicSql.SqlProcedure != null) {
                    if (_BusinessCore.LogDurationEnabled()) {
                        if (ParentObject == null)
                            _BusinessCore.LogFunctionDuration("ReadItems_FromDB", "Type: " + this.GetType().ToString(), ref funcGuid);
                        else
                            _BusinessCore.LogFunctionDuration("ReadItems_FromDB", "Type: " + this.GetType().ToString() + " for parenta " + ParentObject.PrimaryKey.ToString(), ref funcGuid);
                    }

                    BaseModule baseModule = Get_Module();

                    if (ReadItemsInitEvent != null)
                        ReadItemsInitEvent(EventArgs.Empty);

                    string SqlText;
                    System.DateTime start = DateTime.Now;
                    bool onlyShortData = OnlyShortDataRequired;
                    // Taken before the request and copied onto the row list after it, so the stamp
                    // marks when the query started; ReadItemsFromCache later compares it with
                    // CacheExpirationTime.
                    _dataLoadedFromDBTime = DateTime.Now;
                    var readState = baseModule.ReadCollectionDataRequest(
                        DynamicSql.SqlProcedure,
                        onlyShortData,
                        _ObjectDataList,
                        _PageSize,
                        GetPageIndex(index),
                        MaxCount,
                        out SqlText);
                    _ObjectDataList.DataLoadedFromDBTime = _dataLoadedFromDBTime;
                    UsedQuery = SqlText;
                    OpeningTime += DateTime.Now - start;

                    _ObjectDataList.UsedQuery = UsedQuery;

                    if (ReadItemsFinishEvent != null)
                        ReadItemsFinishEvent(EventArgs.Empty);

                    if (readState != RESULT_STATE.FINISHED) {
                        var readException = _BusinessCore.GetExceptionByResult(readState, baseModule.LastException);
                        readException.Data.Add("index", index);
                        if (DynamicSql != null && DynamicSql.SqlProcedure != null && DynamicSql.SqlProcedure.QueryConfig != null) readException.Data.Add("DynamicSql-Name", DynamicSql.SqlProcedure.QueryConfig.Name);
                        readException.Data.Add("_PageSize", _PageSize);
                        readException.Data.Add("PageIndex", GetPageIndex(index));
                        readException.Data.Add("MaxCount", MaxCount);
                        if (ParentObject != null) readException.Data.Add("PrimaryKey", ParentObject.PrimaryKey);
                        throw readException;
                    }

                    //load patch data
                    bool loadPatched;
                    // Only patch collections in ALWAYS mode are loaded after a database read;
                    // other modes are loaded only on the cache path in ReadItemsFromCache.
                    if (_patchCollections != null) {
                        foreach (PatchCollection coll in _patchCollections) {
                            loadPatched = false;
                            if (coll.LoadingMode == PatchCollection.LoadingModeEnum.ALWAYS) {
                                loadPatched = true;
                            }
                            if (loadPatched)
                                coll.LoadData(true, GetPageIndex(index));
                        }
                    }

                    SaveCollectionToCache();

                    FillConstraintToMappedColumns(DynamicSql.SqlProcedure.SelectedFields, _ObjectDataList.ColumnMapping);
                    _BusinessCore.LogFunctionDuration(funcGuid);
                }
                else {
                    throw new EProcedureNotSelected(
                        String.Format(
                        "Procedure for collection {0} not found for conditions:{1}", ToString(), ToText()
                        ));
                }
            }
            catch (ESQLError) {
                throw;
            }
        }





        /// <summary>
        /// For each selected field, finds the column-mapping key equal to its SQL field name
        /// ignoring case, then adds or overwrites a CONSTRAINT_ key for the field's constraint
        /// pointing at the same column index. Field price_x mapped to column 5 with constraint
        /// Price yields CONSTRAINT_PRICE = 5. Fields with no matching key add nothing.
        /// </summary>
        private void FillConstraintToMappedColumns(SelectedFields Fields, Hashtable columnMapping)
        {
            for (int i = 0; i < Fields.Count; i++) {
                foreach (string key in columnMapping.Keys) {
                    // A field without an SQL name makes the procedure assign SQL definitions to
                    // all selected fields before the comparison, since the name is needed for the
                    // match.
                    if (Fields[i].SqlFieldName == null) {
                        //select attribute name 
                        _DynamicSql.SqlProcedure.AssignSqlDefinitionsToSelectedFields();
                    }
                    if (Fields[i].SqlFieldName.ToLower().CompareTo(key.ToString().ToLower()) == 0) {
                        if (columnMapping.Contains(BasicCollection.CONSTRAINT_PREFIX + Fields[i].ConstraintDef.Name.ToUpper())) {
                            columnMapping[BasicCollection.CONSTRAINT_PREFIX + Fields[i].ConstraintDef.Name.ToUpper()] = columnMapping[key];
                        }
                        else {
                            columnMapping.Add(BasicCollection.CONSTRAINT_PREFIX + Fields[i].ConstraintDef.Name.ToUpper(), columnMapping[key]);
                        }
                        // Leaving the Keys enumeration right after the table is changed keeps the
                        // loop from continuing over a Hashtable that was just modified, which
                        // would throw.
                        break;
                    }
                }
            }
        }

        public bool ManuallyFilled {
            get { return _ManuallyFilled; }
            set { _ManuallyFilled = value; }
        }




        #region collection methods

        /// <summary>
        /// Accepts only objects whose full type name equals the configured SubItem ignoring case;
        /// other objects are ignored without error. A matching object gets a null row so both lists
        /// stay aligned, and its parent collection and index are set. If its positive key is
        /// pending in _RemovedItems, that entry is dropped, so SaveCollection no longer saves that
        /// object as removed.
        /// </summary>
        public virtual void Add(BaseBusinessObject businessObject)
        {
            int index = Count;
            if (businessObject.GetType().ToString().ToLower().CompareTo(GetConfig().SubItem.ToLower()) == 0) {
                int indexInCollection = List.Add(businessObject);
                if (_ObjectDataList != null)
                    _ObjectDataList.Add(null);
                businessObject.ParentCollection = this;
                businessObject.CollectionIndex = indexInCollection;

                if (businessObject.PrimaryKey > 0 && _RemovedItems != null && _RemovedItems.Count > 0) {
                    foreach (BaseBusinessObject Item in _RemovedItems) {
                        if (Item.PrimaryKey == businessObject.PrimaryKey) {
                            _RemovedItems.Remove(Item);
                            // Breaking right after Remove keeps the loop from continuing an
                            // enumeration of the ArrayList that was just changed.
                            break;
                        }
                    }

                }

            }
        }


        /// <summary>
        /// Same type check and row placeholder as the business-object overload, but the item gets
        /// no parent collection or index.
        /// </summary>
        public virtual void Add(IInShopItem item)
        {
            int index = Count;
            if (item.GetType().ToString().ToLower().CompareTo(GetConfig().SubItem.ToLower()) == 0) {
                int indexInCollection = List.Add(item);
                if (_ObjectDataList != null)
                    _ObjectDataList.Add(null);
            }
        }


        /// <summary>
        /// Inserts at position in both lists so rows stay aligned with items, and records position
        /// as the object's CollectionIndex; non-matching types are ignored as in Add.
        /// </summary>
        public void Insert(BaseBusinessObject businessObject, int position)
        {
            int index = Count;
            if (businessObject.GetType().ToString().ToLower().CompareTo(GetConfig().SubItem.ToLower()) == 0) {
                List.Insert(position, businessObject);
                if (_ObjectDataList != null)
                    _ObjectDataList.Insert(position, null);
                businessObject.ParentCollection = this;
                businessObject.CollectionIndex = position;
            }
        }


        /// <summary>
        /// Drops all items, rows and tree indexes and resets the cache flags and load time;
        /// isCleared makes the next Count read the count again.
        /// </summary>
        protected virtual void Clear()
        {
            _loadedFromCache = false;
            _loading = false;
            this._dataLoadedFromDBTime = new DateTime();
            List.Clear();
            _ObjectDataList.Clear();
            treeIndexes = null;
            isCleared = true;
        }

        /// <summary>
        /// Removes from the last index down so remaining indexes stay valid; going through RemoveAt
        /// records stored items in _RemovedItems for the next SaveCollection.
        /// </summary>
        public void ClearItems()
        {
            if (Count > 0) {
                for (int i = Count - 1; i > -1; i--)
                    RemoveAt(i);
            }
        }

        #endregion

        #region constructors

        /// <summary>
        /// The business core is set before DynamicSql is first touched, because the lazy getter
        /// builds the DynSql from it. The view filter starts as copies of the DynSql's parts, and
        /// ResetCollectionConditions then adds the basic conditions and copies them into the
        /// filter.
        /// </summary>
        public BasicCollection(BusinessCore inpBussinessCore, string Name)
            : this()
        {
            _PageSize = 0;
            _BusinessCore = inpBussinessCore;
            DynamicSql.ForExchange = _BusinessCore.ForExchange;
            DynamicSql.ExportMode = _BusinessCore.ExportMode;
            DynamicSql.ServerMode = _BusinessCore.ServerMode;
            DynamicSql.ExchangeID = _BusinessCore.ExchangeID;

            _Name = Name;
            _Config = GetConfig();
            _Filter = new Filter(
                DynamicSql.Ordering.Copy(),
                DynamicSql.FilterRoot.Copy(),
                DynamicSql.ParamsFilterRoot.Copy(),
                DynamicSql.SelectedFields.Copy()
                );
            ResetCollectionConditions();
        }

        /// <summary>
        /// The owner is set before DynamicSql is first touched, so the lazily built DynSql gets the
        /// owner's key instead of Int32.MinValue. Subscribing to the owner's OnSave keeps that key
        /// current when the owner is saved.
        /// </summary>
        public BasicCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner)
            : this()
        {
            _PageSize = 0;
            _BusinessCore = inpBussinessCore;
            _Name = Name;
            _Config = GetConfig();
            _ParentObject = Owner;
            if (_ParentObject != null)
                _ParentObject.OnSave += new BaseBusinessObject.ChangeStateHandler(_ParentObject_OnSave);
            DynamicSql.ForExchange = _BusinessCore.ForExchange;
            DynamicSql.ServerMode = _BusinessCore.ServerMode;
            DynamicSql.ExchangeID = _BusinessCore.ExchangeID;
            DynamicSql.ExportMode = _BusinessCore.ExportMode;
            _Filter = new Filter(
                DynamicSql.Ordering.Copy(),
                DynamicSql.FilterRoot.Copy(),
                DynamicSql.ParamsFilterRoot.Copy(),
                DynamicSql.SelectedFields.Copy()
                    );
            ResetCollectionConditions();
        }

        /// <summary>
        /// Keeps the DynSql owner key equal to the key the parent gets when saved, so later queries
        /// use the stored parent's key.
        /// </summary>
        private void _ParentObject_OnSave(int Key)
        {
            DynamicSql.IDOwner = Key;
        }

        /// <summary>
        /// Snapshots the current DynSql parts, language flag and random count into ViewFilter;
        /// GetView builds new views from ViewFilter, so call this first when changes made on
        /// DynamicSql must carry over to views.
        /// </summary>
        public void CopyDynSqlToFilter()
        {
            _Filter = new Filter(
                DynamicSql.Ordering.Copy(),
                DynamicSql.FilterRoot.Copy(),
                DynamicSql.ParamsFilterRoot.Copy(),
                DynamicSql.SelectedFields.Copy()
                    );
            _Filter.ForCurrentLang = DynamicSql.ForCurrentLang;
            _Filter.RandomCount = DynamicSql.RandomCount;
        }


		/// <summary>
		/// Builds a view of another collection; GetView calls it through Activator. The chained
		/// constructor sets core, name and owner, then the DynSql is replaced by one built from
		/// copies of the parent's ViewFilter rather than its DynamicSql, with owner key 0 when
		/// there is no owner. Page size, short-data flag, manual fill, input arguments and random
		/// settings come from the parent.
		/// </summary>
		public BasicCollection(BasicCollection inParentCollection)
            : this(inParentCollection.BusinessCore, inParentCollection.Name, inParentCollection.ParentObject)
        {
                _ParentCollection = inParentCollection;
                _PageSize = ParentCollection._PageSize;
            OnlyShortDataRequired = ParentCollection.OnlyShortDataRequired;
            _Config = ParentCollection.GetConfig();
            SelectedFields FieldsCopy = ParentCollection.ViewFilter.SelectedFields.Copy();
            FilterRoot FilterCopy = ParentCollection.ViewFilter.FilterRoot.Copy();
            FilterRoot ParamFilterCopy = ParentCollection.ViewFilter.ParamFilterRoot.Copy();
            OrderingSet OrderCopy = ParentCollection.ViewFilter.Ordering.Copy();

            int IDOwner = (_ParentObject == null) ? 0 : _ParentObject.PrimaryKey;
            _DynamicSql = new DynSql.DynSql(
                _BusinessCore.Config,
                _Config.Name,
                _BusinessCore.UserSession.IDAccount,
                IDOwner,
                (_BusinessCore.ActiveLanguage == null) ? 0 : _BusinessCore.ActiveLanguage.IDLanguage,
                FilterCopy,
                ParamFilterCopy,
                OrderCopy,
                FieldsCopy
                );

            _DynamicSql.DefaultLangID = _BusinessCore.GetDefaultLanguageID();

            _DynamicSql.ForCurrentLang = ParentCollection.ViewFilter.ForCurrentLang;
            DynamicSql.ForExchange = _BusinessCore.ForExchange;
            DynamicSql.ServerMode = _BusinessCore.ServerMode;
            DynamicSql.ExchangeID = _BusinessCore.ExchangeID;
            DynamicSql.ExportMode = _BusinessCore.ExportMode;
            DynamicSql.InArgs = inParentCollection.DynamicSql.InArgs;
            DynamicSql.OnChangedAttrs += new DynSql.DynSql.ChangeAttrs(this.ChangeConditions);
            ManuallyFilled = inParentCollection.ManuallyFilled;
            _Filter = new Filter(
                OrderCopy.Copy(),
                FilterCopy.Copy(),
                ParamFilterCopy.Copy(),
                FieldsCopy.Copy()
            );
            this.DynamicSql.RandomCount = _ParentCollection.ViewFilter.RandomCount;
            MaxRandomCount = _ParentCollection.MaxRandomCount;
            // Random views get their index array here, drawn over the parent's item count; reading
            // the parent's Count may itself run the parent's count read.
            if (DynamicSql.RandomCount > 0)
                this.DynamicSql.RndIndexs = CreateRndIndexs(_ParentCollection.Count);

            _Filter.ForCurrentLang = _DynamicSql.ForCurrentLang;
        }
        #endregion


        /// <summary>
        /// Set by every Count read; SaveCollection only saves when this is set or the collection
        /// was filled by hand, so a collection never counted saves nothing.
        /// </summary>
        private bool IsInitializeForUpdate = false;
        /// <summary>
        /// True means the next Count must recount; ReDimCollection sets it false once the list is
        /// sized.
        /// </summary>
        protected bool isCleared = true;
        protected DynSql.DynSql _DynamicSql = null;


        #region rnd attributes section
        /// <summary>
        /// Allows cached random index arrays, and lets random collections use the cache at all (see
        /// ReadItemsFromCache and CanBeCached).
        /// </summary>
        private bool _randomCollectionCachingEnabled = true;

        /// <summary>
        /// Groups row positions by the value of one tree-parent column. Indexes maps a parent key
        /// to an ArrayList of row positions, which GetIndexArray swaps for an int[] on first use;
        /// LPropertyName caches the lowercased name and is reset whenever PropertyName changes.
        /// </summary>
        private class TreeIndexes
        {
            public string PropertyName {
                get { return _PropertyName; }
                set { _PropertyName = value; _lPropertyName = null; }
            }

            public string LPropertyName {
                get {
                    if (_lPropertyName == null)
                        _lPropertyName = _PropertyName.ToLower();
                    return _lPropertyName;
                }
            }

            public Hashtable Indexes {
                get { return _Indexes; }
                set { _Indexes = value; }
            }

            private string _PropertyName;
            private string _lPropertyName;
            private Hashtable _Indexes = new Hashtable();

        }

        /// <summary>
        /// Built on demand by GetIndexArray and dropped by Clear, since its positions refer to the
        /// current rows.
        /// </summary>
        private List<TreeIndexes> treeIndexes = null;

        /// <summary>
        /// Returns 1-based item positions for a random selection. A version below MaxRandomCount is
        /// drawn and a cached array for it is reused, so at most that many cached selections exist
        /// per query. With RandomCount at least count every position 1..count is taken; otherwise
        /// RandomCount distinct positions are drawn, probing right then left on a collision: count
        /// 5, RandomCount 2, draws 3 and 3 give 3 and 4. The array follows Hashtable order, not
        /// draw order, and stays null when RandomCount is not positive.
        /// </summary>
        private int[] CreateRndIndexs(int count)
        {
            Random rnd = new Random();
            int CollectionVersion = rnd.Next(_maxRandomCount);

            if (_randomCollectionCachingEnabled) {
                object indexes = getCachedRndIndexes(CollectionVersion);

                if (indexes != null && indexes is Int32[]) {
                    return indexes as Int32[];
                }
            }

            int[] indexArray = null;
            if (DynamicSql.RandomCount > 0) {
                if (DynamicSql.RandomCount >= count) {
                    indexArray = new int[count];
                    for (int i1 = 0; i1 < indexArray.Length; i1++)
                        indexArray[i1] = i1 + 1;
                }
                else {
                    double step = (double)(DynamicSql.RandomCount) / (double)count;

                    Hashtable list = new Hashtable();
                    for (int i1 = 0; i1 < DynamicSql.RandomCount; i1++) {
                        int r = rnd.Next(count) + 1;
                        if (!list.ContainsKey(r))
                            list.Add(r, r);
                        else { //Nahodne vybrany index se uz vyskytuje => najdu dalsi volny desne, resp. vlevo
                            bool isAdded = false;
                            for (int r1 = r + 1; r1 < count + 1; r1++) {
                                if (!list.ContainsKey(r1)) {
                                    list.Add(r1, r1);
                                    isAdded = true;
                                    break;
                                }
                            }
                            if (!isAdded) {
                                for (int r1 = 1; r1 < r; r1++) {
                                    if (!list.ContainsKey(r1)) {
                                        list.Add(r1, r1);
                                        isAdded = true;
                                        break;
                                    }
                                }
                            }

                        }
                    }

                    indexArray = new int[list.Count];
                    int index2 = 0;
                    foreach (object item in list.Values) {
                        indexArray[index2] = (int)item;
                        index2++;
                    }

                }
            }

            if (_randomCollectionCachingEnabled) {
                saveRandomIndexesToCache(CollectionVersion, indexArray);
            }
            return indexArray;
        }

        /// <summary>
        /// Looks up a cached index array under the query hash without random indexes plus the
        /// version, in a type key ending in .rndindexes and scoped to the user account.
        /// </summary>
        private object getCachedRndIndexes(int rndVersion)
        {
            string hash = getHash(false, rndVersion);
            string objectType = String.Format("$$__{0}__", GetType().ToString().ToLower() + ".rndindexes");
            object indexes = _BusinessCore.Cache.Get(
                objectType,
                hash,
                _BusinessCore.UserSession.IDAccount,
                0, 0, 0, 0
            );
            return indexes;
        }

        /// <summary>
        /// Stores the array in memory cache under the same key getCachedRndIndexes reads; the
        /// result of the add is ignored, so a failed store only means a new array is drawn next
        /// time.
        /// </summary>
        private void saveRandomIndexesToCache(int rndVersion, int[] indexes)
        {
            string hash = getHash(false, rndVersion);
            string objectType = String.Format("$$__{0}__", GetType().ToString().ToLower() + ".rndindexes");
            int dependencyHours = 1;
            bool res = _BusinessCore.Cache.Add(
                objectType,
                hash,
                indexes,
                _BusinessCore.UserSession.IDAccount,
                0, 0, 0, 0, //langID, iDSite, iDNest, index, pageSize = 0 => no index needed
                dependencyHours, 24,
                Quaretix.InShop.Misc.Cache.CacheType.Memory
            );
        }
        #endregion

        /// <summary>
        /// Maps each int value in the tree-parent column to the row positions holding it; non-int
        /// values such as database nulls are skipped. Rows with parent column 7, 7, null, 9 give 7
        /// -&gt; [0, 1] and 9 -&gt; [3].
        /// </summary>
        private TreeIndexes WriteIndexes(MappedColumn treeParent)
        {
            TreeIndexes inds = new TreeIndexes();
            inds.PropertyName = treeParent.Name;

            int itemIndex;

            if (_ObjectDataList.Count > 0) {

                int LLevelIndex = (int)_ObjectDataList.ColumnMapping[treeParent.LName];

                for (int i1 = 0; i1 < _ObjectDataList.Count; i1++) {
                    if (((ArrayList)((BaseData)_ObjectDataList[i1]).Data)[LLevelIndex] is int) {
                        itemIndex = (int)((ArrayList)((BaseData)_ObjectDataList[i1]).Data)[LLevelIndex];

                        if (!inds.Indexes.ContainsKey(itemIndex))
                            inds.Indexes[itemIndex] = new ArrayList();

                        (inds.Indexes[itemIndex] as ArrayList).Add(i1);
                    }
                }
            }

            return inds;
        }



        /// <summary>
        /// Returns the row positions of the children of ParentObject, a parameter that hides the
        /// property of the same name. The grouping for the subitem's tree-parent column is built
        /// once and kept; its ArrayList entries become int[] on first request and are stored back,
        /// and a key with no children yields an empty array. The positions index _ObjectDataList
        /// rows.
        /// </summary>
        public int[] GetIndexArray(BaseBusinessObject ParentObject)
        {
            BusinessObjectConfig subitemConfig = _Config.SubItemConfig;
            MappedColumn treeParent = subitemConfig.GetTreeParent();

            if (treeIndexes == null)
                treeIndexes = new List<TreeIndexes>();

            int foundInd = -1;

            // The scan does not stop at a match, so with several groupings for one property the
            // last one wins.
            for (int i = 0; i < treeIndexes.Count; i++) {
                if (String.Compare(treeIndexes[i].LPropertyName, treeParent.LName) == 0) {
                    foundInd = i;
                }
            }

            if (foundInd >= 0) {
                object oIndexes = treeIndexes[foundInd].Indexes[ParentObject.PrimaryKey];

                if (oIndexes != null && oIndexes is int[]) {
                    return oIndexes as int[];
                }
                else if (oIndexes != null && oIndexes is ArrayList) {
                    ArrayList arr = oIndexes as ArrayList;
                    int[] newArr = (int[])arr.ToArray(typeof(int));
                    treeIndexes[foundInd].Indexes[ParentObject.PrimaryKey] = newArr;
                    return newArr;
                }
                else {
                    return new int[0];
                }
            }
            else {
                TreeIndexes inds = WriteIndexes(treeParent);

                treeIndexes.Add(inds);

                ArrayList oIndexes = inds.Indexes[ParentObject.PrimaryKey] as ArrayList;

                if (oIndexes == null) {
                    return new int[0];
                }

                int[] newArr = (int[])oIndexes.ToArray(typeof(int));
                inds.Indexes[ParentObject.PrimaryKey] = newArr;
                return newArr;
            }
        }





        #region cache methods


        /// <summary>
        /// Sets the count-read defaults; every public constructor chains here first.
        /// </summary>
        protected BasicCollection()
        {
            MinCountForCountMethod = 30;
            CountMethodDisabled = false;
        }

        /// <summary>
        /// Builds a collection from cached attribute data instead of a query. The list is sized
        /// with null slots, which also keeps Count from querying, and each non-null entry is turned
        /// into an object by GetSubObject; null entries stay empty slots. _ObjectDataList stays
        /// empty.
        /// </summary>
        public BasicCollection(BusinessCore inpBussinessCore, ObjectAttributesList objAttrsList)
            : this()
        {
            _PageSize = 0;
            _BusinessCore = inpBussinessCore;
            DynamicSql.ForExchange = _BusinessCore.ForExchange;
            DynamicSql.ExportMode = _BusinessCore.ExportMode;
            DynamicSql.ServerMode = _BusinessCore.ServerMode;
            DynamicSql.ExchangeID = _BusinessCore.ExchangeID;

            _Name = Name;
            _Config = GetConfig();
            _Filter = new Filter(
                DynamicSql.Ordering.Copy(),
                DynamicSql.FilterRoot.Copy(),
                DynamicSql.ParamsFilterRoot.Copy(),
                DynamicSql.SelectedFields.Copy()
                );
            ResetCollectionConditions();

            this.ReDimCollection(objAttrsList.Count);
            for (int i = 0; i < objAttrsList.Count; i++) {
                var item = objAttrsList[i];

                if (item != null)
                    List[i] = GetSubObject(item);
            }
        }

        /// <summary>
        /// The owner is set only after the chained constructor built the items, so those items were
        /// created without the parent object; afterwards the DynSql owner key follows the owner's
        /// saves.
        /// </summary>
        public BasicCollection(BusinessCore inpBussinessCore, ObjectAttributesList objAttrsList, BaseBusinessObject Owner) : this(inpBussinessCore, objAttrsList)
        {
            _ParentObject = Owner;
            if (_ParentObject != null)
                _ParentObject.OnSave += new BaseBusinessObject.ChangeStateHandler(_ParentObject_OnSave);
        }

        /// <summary>
        /// Removes the cached row list for the current query, using the $$__type__ key format of
        /// SaveCollectionToCache and the procedure hash for MaxCount; nothing happens without a
        /// selected procedure.
        /// </summary>
        protected virtual void ClearCollectionFromCache()
        {
            if (DynamicSql.SqlProcedure != null) {
                string hash = _DynamicSql.SqlProcedure.ToHash(MaxCount);
                string objectType = String.Format("$$__{0}__", GetType().ToString().ToLower());
                ClearCollectionFromCache(objectType, hash);
            }
        }

        /// <summary>
        /// Removes one cache entry for the user account and, when the collection is language-bound,
        /// the active language. If removal fails and ClearFromCacheOnError is set, up to three more
        /// attempts are made, each passing 1000 as an extra argument.
        /// </summary>
        protected virtual void ClearCollectionFromCache(String objectType, string identity)
        {
            if (DynamicSql.SqlProcedure != null) {
                int langId = 0;
                if (DynamicSql.ForCurrentLang)
                    langId = _BusinessCore.ActiveLanguage.IDLanguage;

                bool result = _BusinessCore.Cache.Remove(
                    objectType, identity, _BusinessCore.UserSession.IDAccount, langId, 0, 0, 0);

                int cnt = 0;
                while (!result && cnt < 3 && _clearFromCacheOnError) {
                    result = _BusinessCore.Cache.Remove(
                               objectType, identity, _BusinessCore.UserSession.IDAccount, langId, 0, 0, 0, 1000
                               );
                    cnt++;
                }
            }
        }

        public virtual bool CacheEnabled { get { return _CacheEnabled; } set { _CacheEnabled = value; } }

        public bool ClearFromCacheOnError {
            get {
                return _clearFromCacheOnError;
            }
            set {
                _clearFromCacheOnError = value;
            }
        }

        protected virtual void SaveCollectionToCache()
        {
            SaveCollectionToCache(EnumCollectionCachingType.ObjectDataList);
        }


        public bool AttributesCachingEnabled { get { return _attributesCachingEnabled; } }


        /// <summary>
        /// Writes loaded data to cache unless there is no procedure, CanBeCached refuses or the
        /// items came from cached attributes. Random collections use dependency 3 and file storage,
        /// others dependency 2; a language-bound collection without an active language is not
        /// saved. In ObjectDataList mode the row list is stored; otherwise object attributes go
        /// under the type key with -attrs, and nothing is stored when they cannot be collected.
        /// </summary>
        public virtual void SaveCollectionToCache(EnumCollectionCachingType cachingType)
        {
            if (DynamicSql.SqlProcedure == null || !this.CanBeCached() || _loadedAttributesFromCache)
                return;


            int dependency = 2; //yes, database
            if (DynamicSql.RndIndexs != null) //randomCollection
                dependency = 3; //no database, file
            int langID = 0;
            if (DynamicSql.ForCurrentLang) {
                if (_BusinessCore.ActiveLanguage == null)
                    return;
                langID = _BusinessCore.ActiveLanguage.IDLanguage;
            }

            string hash = getHash();
            string objectType = String.Format("$$__{0}__", GetType().ToString().ToLower());

            // UsedQuery is cleared on the list held in memory, so this collection loses it too,
            // not only the stored copy.
            if (!_BusinessCore.Cache.CollectionSaveUsedQuery)
                _ObjectDataList.UsedQuery = null;

            bool saveRandomInFiles = !(DynamicSql.RndIndexs == null);    //dlouhodobe cachovani globalnich razeni (random)

            bool isCollectionSaved = false;

            if (cachingType == EnumCollectionCachingType.ObjectDataList)
                isCollectionSaved = _BusinessCore.Cache.Add(
                    objectType, hash, _ObjectDataList,
                    _BusinessCore.UserSession.IDAccount,
                    langID, 0, 0, 0, //langID, iDSite, iDNest, index, pageSize = 0 => no index needed
                    dependency, 24, Quaretix.InShop.Misc.Cache.CacheType.DiskStream, saveRandomInFiles
                    );
            else {
                Stopwatch lwatch = Stopwatch.StartNew();
                ObjectAttributesList objAttrsList = getObjectAttributesList();
                if (objAttrsList != null)
                    isCollectionSaved = _BusinessCore.Cache.Add(
                        objectType + "-attrs", hash, objAttrsList,
                        _BusinessCore.UserSession.IDAccount,
                        langID, 0, 0, 0, //langID, iDSite, iDNest, index, pageSize = 0 => no index needed
                        dependency, 24, Quaretix.InShop.Misc.Cache.CacheType.DiskStream, saveRandomInFiles
                        );
                lwatch.Stop();
                var X = lwatch.ElapsedMilliseconds.ToString();
            }

            if (!isCollectionSaved && _clearFromCacheOnError && _BusinessCore.Cache.RemoveUnsavedCollection) {
                ClearCollectionFromCache(objectType, hash);
            }
        }

        internal ObjectAttributesList getObjectAttributesList()
        {
            return getObjectAttributesList(0);
        }

        /// <summary>
        /// Collects the attributes of every built item for the attribute cache. Returns null beyond
        /// depth 7 or at depth above 1 with more than 30 items, and as soon as one built item
        /// yields no attributes, so a partial list is never stored. List[i] bypasses the indexer,
        /// so slots not yet built and non-business objects add null entries.
        /// </summary>
        internal ObjectAttributesList getObjectAttributesList(int deepLevel)
        {
            //pokud by byly data narocna (deepLevel > 7)
            if (deepLevel > 7 || (deepLevel > 1 && this.Count > 30))
                return null;

            ObjectAttributesList objAttrsList = new ObjectAttributesList();
            for (int i = 0; i < Count; i++) {
                ObjectAttributes attrs = null;

                if (List[i] != null) {
                    BaseBusinessObject bbo = List[i] as BaseBusinessObject;
                    if (bbo != null) {
                        attrs = bbo.GetObjectAttributes(deepLevel);
                        if (attrs == null || attrs.Attributes == null)
                            return null;
                    }
                }

                objAttrsList.Add(attrs);
            }




            // ReadAll travels with the list so a cache read can restore whether the whole list was
            // read.
            objAttrsList.ReadAll = ReadAll;
            return objAttrsList;
        }


        public string getHash()
        {
            return getHash(true, null);
        }

        /// <summary>
        /// The procedure hash for MaxCount, with or without random indexes, plus "#version" when a
        /// version is given: hash H and version 4 give H#4. Both cache reads and saves of row data
        /// use getHash(), so they agree on the key.
        /// </summary>
        private string getHash(bool withRndIndexes, int? version)
        {
            string hash = _DynamicSql.SqlProcedure.ToHash(MaxCount, withRndIndexes);
            if (version != null)
                hash = hash + "#" + version.Value.ToString();
            return hash;
        }

        /// <summary>
        /// Fills _ObjectDataList, or built items, from cache and reports success. A nested call
        /// while a read is under way returns true at once, and _loading is always reset in finally.
        /// Nothing is read for hand-filled, export-all or random collections without random
        /// caching, for a parent with a negative key, or for a language-bound collection without an
        /// active language. Attribute caching is tried first only for non-random SelectedProduct
        /// collections when enabled; otherwise, or when it fails, rows are read.
        /// </summary>
        protected virtual bool ReadItemsFromCache(int ItemIndex, int inPageSize)
        {
            if (_loading) {
                return true;
            }
            var loadResult = false;
            _loading = true;
            try {
                if (DynamicSql.SqlProcedure != null && !ManuallyFilled && DynamicSql.ExportMode != EnumExportMode.ALL && (!IsRandom || _randomCollectionCachingEnabled)) {
                    if (ParentObject != null && ParentObject.PrimaryKey < 0)
                        return false;

                    int langID = 0;
                    if (DynamicSql.ForCurrentLang) {
                        if (_BusinessCore.ActiveLanguage != null)
                            langID = _BusinessCore.ActiveLanguage.IDLanguage;
                        else
                            return false;
                    }

                    string hash = getHash();
                    string objectType = String.Format("$$__{0}__", GetType().ToString().ToLower());

                    bool loadAttributes = false;
                    if (SubItemType == typeof(SelectedProduct)) {
                        loadAttributes = !IsRandom;
                    }

                    if (_attributesCachingEnabled && loadAttributes) {
                        var lwatch = Stopwatch.StartNew();
                        loadResult = ReadAttributesListFromCache(ItemIndex, inPageSize, langID, hash, objectType);
                        _loadedAttributesFromCache = loadResult;
                        lwatch.Stop();

                        var loadingData1 = lwatch.ElapsedMilliseconds.ToString();
                    }

                    if (!loadResult)
                        loadResult = ReadDataListFromCache(ItemIndex, inPageSize, langID, hash, objectType);

                    TimeSpan dtExp;



                    // Cached rows are rejected when CacheExpirationTime is set and later than
                    // their load time and they are older than MinCacheLifeTime: with a 2-minute
                    // minimum, rows loaded 6 minutes ago are rejected and rows loaded 1 minute ago
                    // are kept.
                    if (loadResult) {
                        //... check CacheExpirationTime

                        if (CacheExpirationTime > DateTime.MinValue && CacheExpirationTime > _ObjectDataList.DataLoadedFromDBTime) {
                            dtExp = DateTime.Now - _ObjectDataList.DataLoadedFromDBTime;

                            if (dtExp > MinCacheLifeTime)
                                loadResult = false;
                        }
                    }

                    bool isInCond;

                    // On success the load time is taken over from the cached list, then patch
                    // collections load their page without cache checks: those in
                    // PARENTCACHEEXPIRED mode only when the cached data is not newer than their
                    // ParentCollectionExpiration, all others always.
                    if (loadResult) {
                        _loadedFromCache = true;

                        _dataLoadedFromDBTime = _ObjectDataList.DataLoadedFromDBTime;

                        //kontrola pripadnych patch-dat
                        if (_patchCollections != null) {
                            foreach (PatchCollection coll in _patchCollections) {
                                isInCond = true;
                                if (coll.LoadingMode == PatchCollection.LoadingModeEnum.PARENTCACHEEXPIRED) {
                                    //parent data zmeneny => zpet do databaze
                                    isInCond = _dataLoadedFromDBTime <= coll.ParentCollectionExpiration;
                                }
                                if (isInCond) {
                                    //nacteni patch dat, bez kontroly cache
                                    coll.LoadData(true, GetPageIndex(ItemIndex));
                                }
                            }
                        }


                    }
                }
            }

            finally {
                _loading = false;
            }
            return loadResult;
        }

        bool _attributesCachingEnabled = false;

        /// <summary>
        /// Without paging the whole cached DataList is requested; with paging only inPageSize rows
        /// starting at the first index of the page containing ItemIndex. A hit replaces
        /// _ObjectDataList with the cached object, stamps the language when one is given and
        /// restores UsedQuery.
        /// </summary>
        private bool ReadDataListFromCache(int ItemIndex, int inPageSize, int langid, string identity, string objectType) {
            var loadResult = false;
            object objValue = null;
            if (inPageSize == 0) {
                objValue = _BusinessCore.Cache.Get(
                    objectType, identity, _BusinessCore.UserSession.IDAccount,
                    langid, 0, 0, 0, // 0, 0, 0 => not indent required
                    typeof(DataList));
            } else {
                objValue = _BusinessCore.Cache.Get(
                objectType, identity, _BusinessCore.UserSession.IDAccount,
                langid, 0, 0, 0, // 0, 0, 0 => not indent required
                typeof(DataList), GetFirstIndexOnPage(GetPageIndex(ItemIndex)),
                inPageSize);
            }

            if (objValue != null && objValue is DataList) {
                _ObjectDataList = (DataList)objValue;
                if (langid > 0)
                    _ObjectDataList.IDLanguage = langid;

                UsedQuery = _ObjectDataList.UsedQuery;
                loadResult = true;
            }
            return loadResult;
        }

        /// <summary>
        /// Reads cached object attributes under the type key with -attrs. On a hit the list is
        /// sized to the full cached count and only the requested range is built: page size 10 and
        /// item 23 give page 3, first index 20, end index min(30, count). A null entry in the range
        /// makes the result false, though the other items in range stay built. ReadAll is taken
        /// from the cached list.
        /// </summary>
        private bool ReadAttributesListFromCache(int ItemIndex, int inPageSize, int langid, string identity, string objectType) {
            var loadResult = false;

            object objValue = null;
            int firstIndex = 0;
            objectType = objectType + "-attrs";


            if (inPageSize == 0) {
                objValue = _BusinessCore.Cache.Get(
                    objectType, identity, _BusinessCore.UserSession.IDAccount,
                    langid, 0, 0, 0, // 0, 0, 0 => not indent required
                    typeof(ObjectAttributesList));
            }
            else {
                firstIndex = GetFirstIndexOnPage(GetPageIndex(ItemIndex));

                objValue = _BusinessCore.Cache.Get(
                objectType, identity, _BusinessCore.UserSession.IDAccount,
                langid, 0, 0, 0, // 0, 0, 0 => not indent required
                typeof(ObjectAttributesList), firstIndex, inPageSize);
            }

            if (objValue != null && objValue is ObjectAttributesList) {
                int endIndex;
                ObjectAttributesList objAttrsList = (ObjectAttributesList)objValue;

                this.ReadAll = objAttrsList.ReadAll;

                endIndex = objAttrsList.Count;
                this.ReDimCollection(objAttrsList.Count);

                if (inPageSize > 0)
                    endIndex = Math.Min(firstIndex + inPageSize, objAttrsList.Count);

                loadResult = true;

                for (int i = firstIndex; i < endIndex; i++) {
                    var item = objAttrsList[i];

                    if (item != null)
                        this.List[i] = GetSubObject(objAttrsList[i]);
                    else
                        loadResult = false;
                }
            }
            return loadResult;
        }

        #endregion

        #region private methods
        /*
 *		This method is called when some of the 
 *		filters is changed. The colletion must be 
 *		cleared.
 */
        private void ChangeOrderingCollection(Object sender, EventArgs Args)
        {
            int ItemsCount = Count;
            Clear();
        }

        /*
 *		This method is called when a constraint condition ChangeEvent is fired.
 */
        private void ChangeConstraintConditions(Object sender, EventArgs Args)
        {
            // Keeps the item count but drops every built object; the rows stay, so GetObject
            // rebuilds items from them on access.
            int ItemsCount = Count;
            List.Clear();
            ReDimCollection(ItemsCount);
        }

        /*
 *		Dimension the empty collection with null
 */
        private void ReDimCollection(int c)
        {
            // Only List is resized; _ObjectDataList is left as it is, and isCleared becomes false
            // so Count returns the new size without querying again.
            if (List.Count > 0)
                List.Clear();

            BaseBusinessObject[] newList = new BaseBusinessObject[c];
            InnerList.Clear();
            if (c > 0)
                InnerList.AddRange(newList);

            //pokud "zdimenzovano" na velikost 0 => zbytecny call readItemsList z getObject
            isCleared = false;
        }

        /// <summary>
        /// True when every slot holds a built object; an empty list gives true.
        /// </summary>
        private bool CheckReadAll()
        {
            bool result = true;
            for (int i = 0; i < List.Count; i++)
            {
                if (List[i] == null)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        #endregion

        #region reflection stuff
        /*
 *  METHODS
 */
        public BusinessObjectConfig GetSubItemConfig()
        {
            // Resolves the configured SubItem type name in this collection's assembly and returns
            // the object config stored under its uppercased simple name. Any failure on the way,
            // including a type not found there, is logged and rethrown as ESubItemTypeUnKnown; an
            // empty SubItem throws the same exception.
            string SubItemName = _Config.SubItem;
            if (_Config.SubItem != String.Empty)
            {
                try
                {
                    // Get the type of object
                    Type objectType = this.GetType().Assembly.GetType(SubItemName);
                    return (BusinessObjectConfig)_BusinessCore.Config.BusinessObjects[objectType.Name.ToUpper()];
                }
                catch (Exception ex)
                {
                    _BusinessCore.MicroCore.WriteError(ex, 1);
                    throw new ESubItemTypeUnKnown(SubItemName, ex);
                }
            }
            else throw new ESubItemTypeUnKnown(SubItemName, new Exception("Config.SubItem is empty!"));
        }


        /// <summary>
        /// Picks constructor arguments for building an item from a row. With a parent object, a
        /// constructor taking exactly the core's type, the row data's type, a string and the
        /// parent's type is looked for, and if present the parent is passed fourth. Otherwise the
        /// item gets the core, the row data and the literal "this".
        /// </summary>
        protected virtual object[] GetConstructorParams(Type objectType, BaseData data)
        {
            bool hasParentConstructor = false;
            object[] oParams = null;

            if (this._ParentObject != null)
            {
                var types = new Type[] { this._BusinessCore.GetType(), data.Data.GetType(), typeof(String), _ParentObject.GetType() };
                var cInfo = objectType.GetConstructor(types);

                if (cInfo != null)
                    hasParentConstructor = true;
            }

            if (hasParentConstructor)
                oParams = new object[] { this._BusinessCore, data.Data, "this", this._ParentObject };
            else
                oParams = new object[] { this._BusinessCore, data.Data, "this" };

            return oParams;
        }

        /// <summary>
        /// Same choice for attribute data: (core, ObjectAttributes, parent) when such a constructor
        /// exists and a parent is set, else (core, ObjectAttributes).
        /// </summary>
        protected virtual object[] GetConstructorParams(Type objectType, ObjectAttributes attrs)
        {
            bool hasParentConstructor = false;
            object[] oParams = null;

            if (this._ParentObject != null)
            {
                Type[] types = new Type[] { this._BusinessCore.GetType(), typeof(ObjectAttributes), _ParentObject.GetType() };
                var cInfo = objectType.GetConstructor(types);

                if (cInfo != null)
                    hasParentConstructor = true;
            }

            if (hasParentConstructor)
                oParams = new object[] { this._BusinessCore, attrs, _ParentObject };
            else
                oParams = new object[] { this._BusinessCore, attrs };

            return oParams;

        }

        /// <summary>
        /// Builds one item from a row. The SubItem type is looked up in this collection's assembly,
        /// then in the assembly named by the subitem config, or in the business core's assembly
        /// when there is no config. Level, SelectedProduct and Product are built directly and never
        /// get the parent constructor; other types go through Activator with GetConstructorParams.
        /// Each sub-query then adds its value for the item's key as a constraint value, and any
        /// failure is rethrown as ESubItemTypeUnKnown.
        /// </summary>
        protected virtual BaseBusinessObject GetSubObject(BaseData data)
        {
            string SubItemName = _Config.SubItem;
            if (_Config.SubItem != String.Empty)
            {
                try
                {
                    // Get the type of object
                    Assembly thisAssembly = this.GetType().Assembly;
                    Type objectType = thisAssembly.GetType(SubItemName);
                    if (objectType == null) {
                        var subitemConfig = _Config.SubItemConfig;
                        if (subitemConfig != null) {
                            Assembly tAssembly = Assembly.Load(subitemConfig.Assembly);
                            objectType = tAssembly.GetType(SubItemName);
                        }
                        else {
                            Assembly tAssembly = _BusinessCore.GetType().Assembly;
                            objectType = tAssembly.GetType(SubItemName);
                        }
                    }

                    BaseBusinessObject newObject = null;

                    if (objectType == typeof(Level))
                        newObject = new Level(_BusinessCore, data.Data, "this");
                    else if (objectType == typeof(SelectedProduct))
                        newObject = new SelectedProduct(_BusinessCore, data.Data, "this");
                    else if (objectType == typeof(Product))
                        newObject = new Product(_BusinessCore, data.Data, "this");
                    else {
                        var lParams = GetConstructorParams(objectType, data);
                        newObject = (BaseBusinessObject)Activator.CreateInstance(objectType, lParams);
                    }

                    newObject.ParentCollection = this;

                    if (_SubQueries != null) {
                        for (int i = 0; i < _SubQueries.Count; i++) {
                            object value;
                            // A failing sub-query lookup is logged and stored as null, so one
                            // broken sub-query does not stop the item from being built.
                            try {
                                value = _SubQueries[i].FindValueByID(newObject.PrimaryKey);
                            }
                            catch (Exception ex) {
                                value = null;
                                _BusinessCore.MicroCore.WriteError(ex, 3);
                            }
                            newObject.AddConstrValue(_SubQueries[i].Name.ToUpper(), value);
                        }
                    }
                    return newObject;
                }
                catch (Exception ex)
                {
                    _BusinessCore.MicroCore.WriteError(ex, 1, GetType().Name);
                    throw new ESubItemTypeUnKnown(SubItemName, ex);
                }
            }
            else throw new ESubItemTypeUnKnown(SubItemName, new Exception("_Config.SubItem == String.Empty"));
        }



        /// <summary>
        /// Same type resolution and sub-query handling for cached attribute data; null attributes
        /// give a null item, which leaves the slot empty.
        /// </summary>
        protected virtual BaseBusinessObject GetSubObject(ObjectAttributes attrs)
        {
            if (attrs == null)
                return null;

            string SubItemName = _Config.SubItem;
            if (_Config.SubItem != String.Empty)
            {
                try
                {
                    // Get the type of object
                    Assembly thisAssembly = this.GetType().Assembly;
                    Type objectType = thisAssembly.GetType(SubItemName);
                    if (objectType == null) {
                        var subitemConfig = _Config.SubItemConfig;
                        if (subitemConfig != null)
                        {
                            Assembly tAssembly = Assembly.Load(subitemConfig.Assembly);
                            objectType = tAssembly.GetType(SubItemName);
                        }
                        else {
                            Assembly tAssembly = _BusinessCore.GetType().Assembly;
                            objectType = tAssembly.GetType(SubItemName);
                        }
                    }

                    BaseBusinessObject newObject = null;

                    if (objectType == typeof(Level))
                        newObject = new Level(_BusinessCore, attrs);
                    else if (objectType == typeof(SelectedProduct))
                        newObject = new SelectedProduct(_BusinessCore, attrs);
                    else if (objectType == typeof(Product))
                        newObject = new Product(_BusinessCore, attrs);
                    else {
                        var lParams = GetConstructorParams(objectType, attrs);
                        newObject = (BaseBusinessObject)Activator.CreateInstance(objectType, lParams);
                    }

                    newObject.ParentCollection = this;

                    if (_SubQueries != null) {
                        for (int i = 0; i < _SubQueries.Count; i++) {
                            object value;
                            try {
                                value = _SubQueries[i].FindValueByID(newObject.PrimaryKey);
                            }
                            catch (Exception ex) {
                                value = null;
                                _BusinessCore.MicroCore.WriteError(ex, 3);
                            }
                            newObject.AddConstrValue(_SubQueries[i].Name.ToUpper(), value);
                        }
                    }
                    return newObject;
                }
                catch (Exception ex)
                {
                    _BusinessCore.MicroCore.WriteError(ex, 1);
                    throw new ESubItemTypeUnKnown(SubItemName, ex);
                }
            }
            else throw new ESubItemTypeUnKnown(SubItemName, new Exception("_Config.SubItem == String.Empty"));

        }


        /// <summary>
        /// Order matters: Clear resets the lists, removing the cache entry keeps ReadCountItems
        /// from finding the old data, and the list is then sized to the new count.
        /// </summary>
        public virtual void Refresh()
        {
            Clear();
            ClearCollectionFromCache();
            int ItemsCount = ReadCountItems();
            ReDimCollection(ItemsCount);
        }

        /// <summary>
        /// 1-based page of an item: page size 20 gives page 1 for items 0 to 19 and page 3 for item
        /// 45, since ceiling((45 + 1) / 20) = 3. Returns 0 when paging is off.
        /// </summary>
        public int GetPageIndex(int ItemIndex)
        {
            int Page = 0;
            if (_PageSize > 0)
            {
                double d = Math.Ceiling((double)(ItemIndex + 1) / (double)_PageSize);
                Page = Convert.ToInt32(d);
            }
            return Page;
        }

        /// <summary>
        /// First item index of a 1-based page: page 3 of size 20 starts at 40. Page 0 gives a
        /// negative index.
        /// </summary>
        internal int GetFirstIndexOnPage(int Page)
        {
            return _PageSize * (Page - 1);
        }

        /// <summary>
        /// Last item index of a page, clamped to the last item: page 3 of size 20 ends at 59, or at
        /// 49 when Count is 50. Reading Count may run the count read.
        /// </summary>
        internal int GetLastIndexOnPage(int Page)
        {
            int Index = _PageSize * Page - 1;
            if (Index > (Count - 1)) Index = Count - 1;
            return Index;
        }

        /// <summary>
        /// Keys of the items on one page, or of all items when paging is off. Page 3 of size 20
        /// with 50 items gives 10 keys from items 40 to 49. The indexer builds each item; in the
        /// paged branch a null item gives key 0.
        /// </summary>
        public int[] GetPrimaryKeys(int PageIndex)
        {
            int[] Result;
            if (_PageSize > 0)
            {
                Result = new int[GetLastIndexOnPage(PageIndex) - GetFirstIndexOnPage(PageIndex) + 1];
                for (int i = 0; i < Result.Length; i++)
                {
                    BaseBusinessObject Item = (BaseBusinessObject)this[GetFirstIndexOnPage(PageIndex) + i];
                    if (Item != null)
                        Result[i] = Item.PrimaryKey;
                    else
                        Result[i] = 0;
                }
            }
            else
            {
                Result = new int[Count];
                for (int i = 0; i < Result.Length; i++)
                {
                    Result[i] = ((BaseBusinessObject)this[i]).PrimaryKey;
                }
            }

            return Result;
        }

        /// <summary>
        /// Same page range as GetPrimaryKeys but reads property Prop of each item, which must hold
        /// a boxed int for the cast to succeed.
        /// </summary>
        public int[] GetKeys(int PageIndex, string Prop)
        {
            int[] Result;
            if (_PageSize > 0)
            {
                Result = new int[GetLastIndexOnPage(PageIndex) - GetFirstIndexOnPage(PageIndex) + 1];
                for (int i = 0; i < Result.Length; i++)
                {
                    Result[i] = (int)((BaseBusinessObject)this[GetFirstIndexOnPage(PageIndex) + i]).GetValue(Prop);
                }
            }
            else
            {
                Result = new int[Count];
                for (int i = 0; i < Result.Length; i++)
                {
                    Result[i] = (int)((BaseBusinessObject)this[i]).GetValue(Prop);
                }
            }
            return Result;
        }


        #endregion

        #region events
        public delegate void ReadCountInit(EventArgs args);
        /// <summary>
        /// Raised in ReadCountItems before the cache is tried. The accessor reads the current
        /// delegate, combines, and retries until CompareExchange confirms no other thread replaced
        /// the field in between, so concurrent subscriptions are not lost; the other events below
        /// use the same loop.
        /// </summary>
        public event ReadCountInit OnReadCountInit {
            add {
                ReadCountInit nextRead;
                ReadCountInit orgRead;
                do {
                    orgRead = ReadCountInitEvent;
                    nextRead = (ReadCountInit)System.Delegate.Combine(orgRead, value);
                } while (orgRead != Interlocked.CompareExchange<ReadCountInit>(
                    ref ReadCountInitEvent, nextRead, orgRead));
            }
            remove {
                ReadCountInit nextRead;
                ReadCountInit orgRead;
                do {
                    orgRead = ReadCountInitEvent;
                    nextRead = (ReadCountInit)System.Delegate.Remove(orgRead, value);
                } while (orgRead != Interlocked.CompareExchange<ReadCountInit>(
                    ref ReadCountInitEvent, nextRead, orgRead));
            }
        }

        public delegate void ReadCountFinish(EventArgs args);
        /// <summary>
        /// Raised once the count is known, both on a cache hit and after a database count, before
        /// any failure is thrown.
        /// </summary>
        public event ReadCountFinish OnReadCountFinish {
            add {
                ReadCountFinish nextRead;
                ReadCountFinish orgRead;
                do {
                    orgRead = ReadCountFinishEvent;
                    nextRead = (ReadCountFinish)System.Delegate.Combine(orgRead, value);
                } while (orgRead != Interlocked.CompareExchange<ReadCountFinish>(
                    ref ReadCountFinishEvent, nextRead, orgRead));
            }
            remove {
                ReadCountFinish nextRead;
                ReadCountFinish orgRead;
                do {
                    orgRead = ReadCountFinishEvent;
                    nextRead = (ReadCountFinish)System.Delegate.Remove(orgRead, value);
                } while (orgRead != Interlocked.CompareExchange<ReadCountFinish>(
                    ref ReadCountFinishEvent, nextRead, orgRead));
            }
        }

        public delegate void ReadItemsInit(EventArgs args);
        /// <summary>
        /// Raised only in ReadItems, before the database request for a page.
        /// </summary>
        public event ReadItemsInit OnReadItemsInit {
            add {
                ReadItemsInit nextRead;
                ReadItemsInit orgRead;
                do {
                    orgRead = ReadItemsInitEvent;
                    nextRead = (ReadItemsInit)System.Delegate.Combine(orgRead, value);
                } while (orgRead != Interlocked.CompareExchange<ReadItemsInit>(
                    ref ReadItemsInitEvent, nextRead, orgRead));
            }
            remove {
                ReadItemsInit nextRead;
                ReadItemsInit orgRead;
                do {
                    orgRead = ReadItemsInitEvent;
                    nextRead = (ReadItemsInit)System.Delegate.Remove(orgRead, value);
                } while (orgRead != Interlocked.CompareExchange<ReadItemsInit>(
                    ref ReadItemsInitEvent, nextRead, orgRead));
            }
        }

        public delegate void ReadItemsFinish(EventArgs args);
        /// <summary>
        /// Raised in ReadItems after the request returns and before its result is checked.
        /// </summary>
        public event ReadItemsFinish OnReadItemsFinish {
            add {
                ReadItemsFinish nextRead;
                ReadItemsFinish orgRead;
                do {
                    orgRead = ReadItemsFinishEvent;
                    nextRead = (ReadItemsFinish)System.Delegate.Combine(orgRead, value);
                } while (orgRead != Interlocked.CompareExchange<ReadItemsFinish>(
                    ref ReadItemsFinishEvent, nextRead, orgRead));
            }
            remove {
                ReadItemsFinish nextRead;
                ReadItemsFinish orgRead;
                do {
                    orgRead = ReadItemsFinishEvent;
                    nextRead = (ReadItemsFinish)System.Delegate.Remove(orgRead, value);
                } while (orgRead != Interlocked.CompareExchange<ReadItemsFinish>(
                    ref ReadItemsFinishEvent, nextRead, orgRead));
            }
        }

        public delegate void AssignItems(AssignItemsEventArgs args);
        /// <summary>
        /// Raised from GetObject while items are built from rows, for each index that is a multiple
        /// of ProgressStep: with step 100, indexes 0, 100 and 200.
        /// </summary>
        public event AssignItems OnAssignItems {
            add {
                AssignItems nextRead;
                AssignItems orgRead;
                do {
                    orgRead = AssignItemsEvent;
                    nextRead = (AssignItems)System.Delegate.Combine(orgRead, value);
                } while (orgRead != Interlocked.CompareExchange<AssignItems>(
                    ref AssignItemsEvent, nextRead, orgRead));
            }
            remove {
                AssignItems nextRead;
                AssignItems orgRead;
                do {
                    orgRead = AssignItemsEvent;
                    nextRead = (AssignItems)System.Delegate.Remove(orgRead, value);
                } while (orgRead != Interlocked.CompareExchange<AssignItems>(
                    ref AssignItemsEvent, nextRead, orgRead));
            }
        }

        /// <summary>
        /// Carries the index of the item being built when OnAssignItems fires.
        /// </summary>
        public class AssignItemsEventArgs : EventArgs
        {
            private int _ActiveIndex;
            public int ActiveIndex
            {
                get { return _ActiveIndex; }
                set { _ActiveIndex = value; }
            }
        }

        /// <summary>
        /// Called through DynSql.OnChangedAttrs: drops built items and rows and marks the list
        /// cleared, so the next Count reads again with the changed query.
        /// </summary>
        private void ChangeConditions(EventArgs args)
        {
            List.Clear();
            _ObjectDataList.Clear();
            _loadedFromCache = false;
            isCleared = true;
        }


        #endregion

        #region views methods
        /// <summary>
        /// Created on first access; GetViewFromCollCache searches it.
        /// </summary>
        protected List<BasicCollection> CacheViewColls {
            get {
                if (_CacheViewColls == null)
                    _CacheViewColls = new List<BasicCollection>();
                return _CacheViewColls;
            }
        }

        /// <summary>
        /// Creates a new collection of this runtime type through its constructor taking one
        /// collection, passing this, so every subclass needs such a public constructor. A failure
        /// is logged with the caller's stack and rethrown.
        /// </summary>
        public BasicCollection GetView()
        {
            BasicCollection coll = null;

            Type objType = this.GetType();

            Object[] oParam = {
							this
						  };
            try {
                coll = (BasicCollection)Activator.CreateInstance(objType, oParam);
            }

            catch (Exception e) {
                var stack = StaticFunctions.StackSnapshot(2);
                var msg2 = String.Format("Can not create instance for type {0} called by: {1}.{3}Stack trace:{3}{2}",
                    objType.FullName, stack, e.StackTrace, Environment.NewLine);
                _BusinessCore.WriteMessage(msg2, 3, LogRequestType.Error);
                throw;
            }
            return coll;
        }

        /// <summary>
        /// Sets ForCurrentLang on this collection's own view filter before creating the view, and
        /// leaves it set afterwards.
        /// </summary>
        public BasicCollection GetViewForCurrentLangauage()
        {
            _Filter.ForCurrentLang = true;
            return GetView();
        }

        private List<BasicCollection> _CacheViewColls;

        /// <summary>
        /// Returns the first cached view whose DynSql filter, ordering, parameter filter and
        /// selected fields all have the same text as this collection's view filter, or null.
        /// </summary>
        private BasicCollection GetViewFromCollCache()
        {
            foreach (BasicCollection collVew in CacheViewColls) {
                if (ViewFilter.FilterRoot.ToText().CompareTo(
                        collVew.DynamicSql.FilterRoot.ToText()
                    ) == 0
                    &&
                    ViewFilter.Ordering.ToText().CompareTo(
                        collVew.DynamicSql.Ordering.ToText()
                    ) == 0
                    &&
                    ViewFilter.ParamFilterRoot.ToText().CompareTo(
                        collVew.DynamicSql.ParamsFilterRoot.ToText()
                    ) == 0
                    &&
                    ViewFilter.SelectedFields.ToText().CompareTo(
                        collVew.DynamicSql.SelectedFields.ToText()
                    ) == 0
                    )
                    return collVew;
            }
            return null;
        }
        #endregion

        #region SubQueries
        /// <summary>
        /// Each sub-query supplies one constraint value per built item, keyed by its uppercased
        /// name; the list is created on first use through SubQueries.
        /// </summary>
        private List<SubQueryCollection> _SubQueries;

        protected List<SubQueryCollection> SubQueries {
            get {
                if (_SubQueries == null)
                    _SubQueries = new List<SubQueryCollection>();
                return _SubQueries;
            }
        }

        public void AddNewSubQuery(ConstraintDef Constraint)
        {
            SubQueries.Add(new SubQueryCollection(this, Constraint));
        }
        #endregion

        public void SaveCollection() { SaveCollection(false); }

        /// <summary>
        /// Saves only when the list was counted or filled by hand. Removed items with a real key,
        /// not Int32.MinValue, are saved first and the removal list is dropped so a second save
        /// does not repeat them. Then each built item is saved with the version check flag; empty
        /// slots are skipped, so items never accessed are not saved.
        /// </summary>
        public void SaveCollection(bool CheckVersion)
        {
            if (IsInitializeForUpdate || ManuallyFilled)
            {
                if (_RemovedItems != null)
                {
                    for (int i = 0; i < _RemovedItems.Count; i++)
                    {
                        if (((BaseBusinessObject)_RemovedItems[i]).PrimaryKey != Int32.MinValue)
                            ((BaseBusinessObject)_RemovedItems[i]).Save();
                    }
                    _RemovedItems = null;
                }

                for (int i = 0; i < Count; i++)
                {
                    if (List[i] != null && List[i] is BaseBusinessObject)
                        ((BaseBusinessObject)this[i]).Save(CheckVersion);
                }
            }
        }

        /// <summary>
        /// Text description of the query state used in the not-found exception messages: account,
        /// levels count, parent key, levels count again, filter, ordering and selected fields,
        /// separated by semicolons.
        /// </summary>
        internal String ToText()
        {
            var sb = new StringBuilder();
            sb.Append(_BusinessCore.UserSession.IDAccount.ToString());
            sb.Append(";");
            sb.Append(this.DynamicSql.LevelsCount);
            sb.Append(";");
            if (ParentObject != null)
                sb.Append(ParentObject.PrimaryKey.ToString());
            sb.Append(";");
            sb.Append(this.DynamicSql.LevelsCount);
            sb.Append(";");
            sb.Append(DynamicSql.FilterRoot.ToText());
            sb.Append(";");

            if (DynamicSql.Ordering != null)
                sb.Append(DynamicSql.Ordering.ToText());
            sb.Append(";");
            if (DynamicSql.SelectedFields != null)
                sb.Append(DynamicSql.SelectedFields.ToText());

            return sb.ToString();
        }

        /// <summary>
        /// Builds the same kind of text without the levels count, encodes it as UTF-16, hashes it
        /// with MD5 and returns the Base64 form, a 24-character string; CompareTo relies on it.
        /// </summary>
        internal String ToHash()
        {
            var sb = new StringBuilder();
            sb.Append(_BusinessCore.UserSession.IDAccount.ToString());
            sb.Append(";");
            if (ParentObject != null)
                sb.Append(ParentObject.PrimaryKey.ToString());
            sb.Append(";");
            sb.Append(DynamicSql.FilterRoot.ToText());
            sb.Append(";");
            if (DynamicSql.Ordering != null)
                sb.Append(DynamicSql.Ordering.ToText());
            sb.Append(";");
            if (DynamicSql.SelectedFields != null)
                sb.Append(DynamicSql.SelectedFields.ToText());

            var enc = new UnicodeEncoding();

            byte[] buffer = enc.GetBytes(sb.ToString());
            var cryptoService = new MD5CryptoServiceProvider();
            byte[] md5Data = cryptoService.ComputeHash(buffer);

            return Convert.ToBase64String(md5Data);
        }



        /// <summary>
        /// The same instance is always equal; otherwise two collections are equal when their
        /// account, parent key, filter, ordering and selected fields give the same hash.
        /// </summary>
        public bool CompareTo(BasicCollection Coll)
        {
            if (Coll == this)
                return true;
            else
                return ToHash() == Coll.ToHash();
        }

        #region Tree functions

        public Tree GetTree(int TreeLevelsCount) { return this.GetTree(TreeLevelsCount, 0); }

        /// <summary>
        /// Builds a view, sets the number of tree levels and, when positive, the item limit, then
        /// clears and reads the count so the view reflects those settings before it is wrapped in a
        /// Tree.
        /// </summary>
        public Tree GetTree(int TreeLevelsCount, int MaxCount)
        {
            BasicCollection newColl = GetView();
            newColl.DynamicSql.LevelsCount = TreeLevelsCount;
            if (MaxCount > 0) newColl.MaxCount = MaxCount;
            newColl.Clear();
            int ItemsCount = newColl.ReadCountItems();
            newColl.ReDimCollection(ItemsCount);
            return new Tree(newColl);
        }
        #endregion


        #region RemovedSavedOjects
        public virtual void RemoveAt(int index)
        {
            // Delegates to Remove, so overriding Remove changes both.
            Remove(index);
        }

        /// <summary>
        /// Builds the item at index through the indexer. Items not in the INSERTED state are marked
        /// deleted and kept in _RemovedItems for SaveCollection, while inserted, unsaved ones are
        /// just dropped. The slot is removed, and the row too when one exists at that index.
        /// </summary>
        public virtual void Remove(int index)
        {
            BaseBusinessObject item = (BaseBusinessObject)this[index];
            if (item.SaveState != EnumSaveState.INSERTED) {
                item.SignedAsDeleted(false);

                if (_RemovedItems == null)
                    _RemovedItems = new ArrayList();
                _RemovedItems.Add(item);
            }
            List.RemoveAt(index);
            if (_ObjectDataList != null && _ObjectDataList.Count > index)
                _ObjectDataList.RemoveAt(index);
        }
        #endregion

        /// <summary>
        /// Replaces a built item with a new instance of the same type made from the business core
        /// and its primary key, then restores its parent collection and index. Empty or
        /// out-of-range slots are left alone, and the row at that index is not changed.
        /// </summary>
        public void RefreshCollectionItem(int index)
        {
            if (List != null && index < List.Count && index >= 0 && List[index] != null)
            {
                Type itemType = List[index].GetType();
                Object[] oParam = { _BusinessCore, ((BaseBusinessObject)List[index]).PrimaryKey };
                List[index] = (BaseBusinessObject)Activator.CreateInstance(itemType, oParam);
                ((BaseBusinessObject)List[index]).ParentCollection = this;
                ((BaseBusinessObject)List[index]).CollectionIndex = index;
            }
        }

        /// <summary>
        /// Linear scan that builds every item up to the match; returns null when no item has the
        /// key.
        /// </summary>
        public BaseBusinessObject GetObjectByID(int PrimaryKey)
        {
            for (int i = 0; i < Count; i++)
            {
                if (((BaseBusinessObject)this[i]).PrimaryKey == PrimaryKey)
                    return (BaseBusinessObject)this[i];
            }
            return null;
        }

        private bool _loadedFromCache = false;
        private bool _loading = false;

        /// <summary>
        /// Minimum age before cached rows can be rejected because of CacheExpirationTime; zero by
        /// default.
        /// </summary>
        private TimeSpan _minCacheLifeTime = new TimeSpan(0);
        public TimeSpan MinCacheLifeTime { get { return _minCacheLifeTime; } set { _minCacheLifeTime = value; } }


        private DateTime _dataLoadedFromDBTime = DateTime.MinValue;
        private DateTime _cacheExpirationTime = DateTime.MinValue;
        /// <summary>
        /// When set later than the cached rows' load time, rows older than MinCacheLifeTime are not
        /// used; DateTime.MinValue turns the check off.
        /// </summary>
        public DateTime CacheExpirationTime { get { return _cacheExpirationTime; } set { _cacheExpirationTime = value; } }

        /// <summary>
        /// Reading an item goes through GetObject, which builds it on first access.
        /// </summary>
        public override object this[int index]
        {
            get
            {
                return GetObject(index);
            }
        }


        /// <summary>
        /// Stored on the row list, so it is saved and restored along with cached data.
        /// </summary>
        private bool ReadAll {
            get { return _ObjectDataList.ReadAll; }
            set { _ObjectDataList.ReadAll = value; }
        }

        /// <summary>
        /// Returns the item at index, building it on first access. Index is checked against Count,
        /// which may run the count read. For an empty slot the cache is tried for the row's page,
        /// then the database unless the whole list was already read. A found row gets the
        /// procedure's tables, column mapping, short-data flag and language before GetSubObject
        /// builds the item. If no row turns up, the slot stays null and null is returned.
        /// </summary>
        protected virtual object GetObject(int index)
        {
            if (index > (Count - 1) || index < 0)
            {
                throw new EInvalidItemInCollection(
                    "\nindex = " + index.ToString() + ", Count = " + Count + ", List.Count = " + List.Count + ", _ObjectDataList.Count = " + _ObjectDataList.Count
                );
            }

            if (List[index] == null)
            {
                int id = index;

                //nejprve zkusim najit data v _ObjectDataList nactena z DB cache
                if (!_loadedAttributesFromCache && _ObjectDataList[id] == null && _CacheEnabled)
                    ReadItemsFromCache(id, _PageSize);

                // With ReadAll set the whole list has been read, so a missing row is not fetched
                // again from the database.
                if (_ObjectDataList[id] == null && !ReadAll)
                {
                    ReadItems(id);
                }

                if (!_loadedAttributesFromCache && _ObjectDataList[id] != null)
                {
                    if (index % _ProgressStep == 0 && AssignItemsEvent != null)
                    {
                        AssignItemsEventArgs args = new AssignItemsEventArgs();
                        args.ActiveIndex = index;
                        AssignItemsEvent(args);
                    }

                    BaseData data = (BaseData)_ObjectDataList[id];
                    data.Data.Tables = _DynamicSql.SqlProcedure.Tables;
                    data.Data.ColumnMapping = _ObjectDataList.ColumnMapping;
                    data.Data.OnlyShortData = OnlyShortDataRequired;
                    // A row with language -1 takes the list's language when that is positive, and
                    // a positive language is passed on to the row data.
                    if (data.IDLanguage == -1 && _ObjectDataList.IDLanguage > 0)
                        data.IDLanguage = _ObjectDataList.IDLanguage;

                    if (data.IDLanguage > 0)
                        data.Data.IDLanguage = data.IDLanguage;

                    List[index] = GetSubObject(data);
                    ((BaseBusinessObject)List[index]).ParentCollection = this;
                    ((BaseBusinessObject)List[index]).CollectionIndex = index;
                }
            }
            return List[index];
        }

        /// <summary>
        /// Every read marks the collection as counted for SaveCollection. The count is read only
        /// when the list was cleared and not filled by hand; a parent with key Int32.MinValue only
        /// clears the flag. A collection under a parent sub-query gets its rows from that sub-query
        /// for the parent's key, using the paged overloads when they apply, and adopts its DynSql.
        /// Otherwise a parent key at or below 0 gives 0 items, other cases run ReadCountItems, and
        /// the list is sized unless cached attributes already sized it.
        /// </summary>
        public override int Count
        {
            get
            {
                IsInitializeForUpdate = true;
                if (isCleared && !this._ManuallyFilled) { //jen pokud je count volan podruhe => vysledek se vezme z cache nactene v pamet
                    if (_ParentObject != null && _ParentObject.PrimaryKey == Int32.MinValue) {
                        isCleared = false;
                    }
                    else {
                        if (this._ParentSubQueryCollection != null && _ParentObject != null)
                        {
                            if(_ParentSubQueryCollection is SubQueryPageCollection2Ord)
                                ((SubQueryPageCollection2Ord)_ParentSubQueryCollection).FindValuesByID(ParentObject.PrimaryKey, _ObjectDataList, _ParentSubQueryItemIndex);
                            else if (_ParentSubQueryCollection is SubQueryPageCollection)
                                ((SubQueryPageCollection)_ParentSubQueryCollection).FindValuesByID(ParentObject.PrimaryKey, _ObjectDataList, _ParentSubQueryItemIndex);
                            else
                                _ParentSubQueryCollection.FindValuesByID(ParentObject.PrimaryKey, _ObjectDataList);
                            this.ReDimCollection(_ObjectDataList.Count);
                            _DynamicSql = _ParentSubQueryCollection.DynamicSql;
                        }
                        else
                        {

                            int itemsCount;

                            if (_ParentObject != null && _ParentObject.PrimaryKey <= 0)
                                itemsCount = 0;
                            else
                                itemsCount = ReadCountItems();


                            if (!_loadedAttributesFromCache)
                                ReDimCollection(itemsCount);
                        }
                    }
                }
                return List.Count;
            }
        }


        #region conditions methods
        /*
         *  This method redefines all the default 
         *	conditions of the collection. Each collection
         *	must have all the default conditions in this
         *	method, because custom filters for the collection
         *	doesnt select all default rows.
         */
        public void ResetCollectionConditions()
        {
            // Order matters: both the DynSql and the filter are cleared, subclass conditions and
            // OnResetConditions handlers add theirs to the DynSql, and only then is the filter
            // copied from it, so views built later include every condition.
            DynamicSql.ClearConditions();
            _Filter.ClearConditions();
            AddBasicConditions();
            if (AddCondition != null)
                AddCondition(_DynamicSql);
            _Filter.Copy(_DynamicSql);
            isCleared = true;
        }

        public delegate void AddCollectionCondition(DynSql.DynSql DynamicSql);

        /// <summary>
        /// Handlers receive the DynSql during ResetCollectionConditions to add conditions;
        /// subscriptions use the same lock-free loop as the read events.
        /// </summary>
        public event AddCollectionCondition OnResetConditions {
            add {
                AddCollectionCondition newCond;
                AddCollectionCondition oldCond;
                do {
                    oldCond = AddCondition;
                    newCond = (AddCollectionCondition)System.Delegate.Combine(oldCond, value);
                } while (oldCond != Interlocked.CompareExchange<AddCollectionCondition>(
                    ref AddCondition, newCond, oldCond));
            }
            remove {
                AddCollectionCondition nextRead;
                AddCollectionCondition orgRead;
                do {
                    orgRead = AddCondition;
                    nextRead = (AddCollectionCondition)System.Delegate.Remove(orgRead, value);
                } while (orgRead != Interlocked.CompareExchange<AddCollectionCondition>(
                    ref AddCondition, nextRead, orgRead));
            }
        }

        /// <summary>
        /// Override to add the conditions every query of the collection must have; runs before the
        /// OnResetConditions handlers.
        /// </summary>
        protected virtual void AddBasicConditions()
        {
        }
        #endregion

        /// <summary>
        /// When set together with a parent object, Count fills the rows from this sub-query instead
        /// of running its own query.
        /// </summary>
        private SubQueryCollection _ParentSubQueryCollection = null;

        public SubQueryCollection ParentSubQueryCollection {
            get {
                return _ParentSubQueryCollection;
            }
            set {
                _ParentSubQueryCollection = value;
            }
        }

        /// <summary>
        /// Passed to the paged sub-query lookups in Count; 1 by default.
        /// </summary>
        public int ParentSubQueryItemIndex {
            get { return _ParentSubQueryItemIndex; }
            set { _ParentSubQueryItemIndex = value; }
        }

        public BaseBusinessObject FindByPrimaryKey(int PrimaryKey)
        {
            for (int i = 0; i < Count; i++)
            {
                if (((BaseBusinessObject)this[i]).PrimaryKey == PrimaryKey)
                    return (BaseBusinessObject)this[i];
            }
            return null;
        }

        /// <summary>
        /// Item limit passed to item reads and used in the cache hash; for the count read only a
        /// positive value is passed on.
        /// </summary>
        private int _MaxCount = 0;

        public int MaxCount {
            get { return _MaxCount; }
            set { _MaxCount = value; }
        }

        private int _ParentSubQueryItemIndex = 1;

        /// <summary>
        /// Remembers, per lowercased property, whether the last search found the list ordered, and
        /// hands that to the next MKBinarySearch for the same property.
        /// </summary>
        private Hashtable BinarySearchProperties = null;

        public BaseBusinessObject[] FindObjectByProperty(string Property, Object Value)
        {
            if (BinarySearchProperties == null)
                BinarySearchProperties = new Hashtable();
            BaseBusinessObject[] objof;

            MKBinarySearch mksearch = new MKBinarySearch(this, Property, Value);
            if (BinarySearchProperties.ContainsKey(Property.ToLower()))
                mksearch.CollOrdered = (bool)BinarySearchProperties[Property.ToLower()];

            objof = mksearch.GetObjects();
            BinarySearchProperties[Property.ToLower()] = mksearch.CollOrdered.Value;

            return objof;
        }

        /// <summary>
        /// Searches the raw inner list, which may contain null slots for items not yet built.
        /// </summary>
        internal int BinarySearch(Object Value, IComparer Comparer)
        {
            return InnerList.BinarySearch(Value, Comparer);
        }

        /// <summary>
        /// UPDATED when removals are pending or any built item reports a state other than
        /// UNCHANGED; slots never built count as unchanged.
        /// </summary>
        public EnumSaveState GetTotalSaveState()
        {
            if (_RemovedItems != null && _RemovedItems.Count > 0)
                return EnumSaveState.UPDATED;

            for (int i = 0; i < List.Count; i++)
            {
                if (List[i] != null)
                    if ((List[i] as BaseBusinessObject).GetTotalSaveState() != EnumSaveState.UNCHANGED) return EnumSaveState.UPDATED;
            }

            return EnumSaveState.UNCHANGED;
        }

        #region Export

        /// <summary>
        /// Appends one element per item, named after the subitem config name uppercased, or the
        /// item's type name when there is no config, and lets the item write into it; every item is
        /// built through the indexer.
        /// </summary>
        public virtual void ToXml(XmlElement element, ExchConfigItem cfgItem)
        {
            for (int i = 0; i < Count; i++)
            {
                BusinessObjectConfig subitemconf =  GetSubItemConfig();
                string sNode = subitemconf == null ? sNode = this[i].GetType().Name.ToString().ToUpper() : subitemconf.Name.ToUpper();
                XmlNode node = element.AppendChild(element.OwnerDocument.CreateElement(sNode));
                (this[i] as BaseBusinessObject).ToXml(node as XmlElement, cfgItem);
            }
        }

        /// <summary>
        /// Streams items instead of building one large document: each item is written into a
        /// detached element, written raw to the writer and then released with ClearItemFromMemory,
        /// so memory does not grow with the list. Non-business items are skipped but still
        /// released.
        /// </summary>
        public virtual void ToXmlEx(System.Xml.XmlTextWriter writer, ExchConfigItem cfgItem)
        {
            XmlDocument doc = new XmlDocument();
            
            for (int i = 0; i < Count; i++)
            {
                BusinessObjectConfig subitemconf = GetSubItemConfig();
                string sNode = subitemconf == null ? sNode = this[i].GetType().Name.ToString().ToUpper() : subitemconf.Name.ToUpper();
                XmlNode node = doc.CreateElement(sNode);
                BaseBusinessObject bobj = this[i] as BaseBusinessObject;
                if (bobj != null) {
                    ToXmlObject(cfgItem, node, this[i] as BaseBusinessObject);
                    writer.WriteRaw(node.OuterXml);
                }
                ClearItemFromMemory(i);
            }
        }

        /// <summary>
        /// Override point for how one item is written during ToXmlEx.
        /// </summary>
        protected virtual void ToXmlObject(ExchConfigItem cfgItem, XmlNode xmlElement, BaseBusinessObject item)
        {
            item.ToXml(xmlElement as XmlElement, cfgItem);
        }

        /// <summary>
        /// Uvolni podrizene collekce SubQueryCollection
        /// </summary>
        public void ClearItemFromMemory(int index)
        {
            // Sub-query data for the index is released too; the slot and row are set to null but
            // stay in place, so the count is unchanged and a later access builds the item again.
            if (_SubQueries != null)
            {
                try
                {
                    foreach (SubQueryCollection subQueryColl in _SubQueries)
                    {
                        subQueryColl.ClearItemFromMemory(index);
                    }
                }
                catch
                {
                    //jde nejspis o definovane, ale nenactene subqueries- nema smysl trackovat
                }
            }
            if (index < List.Count)
                InnerList[index] = null;
            if (_ObjectDataList != null && index < _ObjectDataList.Count)
                _ObjectDataList[index] = null;
        }

        /// <summary>
        /// Removes the slot and its row outright, so later items move down by one index; sub-query
        /// data is not touched.
        /// </summary>
        public void ClearItemFromMemoryAndList(int index)
        {
            if (index < List.Count)
                InnerList.RemoveAt(index);
            if (_ObjectDataList != null && index < _ObjectDataList.Count)
                _ObjectDataList.RemoveAt(index);
        }
        #endregion

        #region Import

        /// <summary>
        /// is subitem type of ISObjectBase
        /// </summary>
        private bool IsISObjectBaseCollection(out Type SubType)
        {
            // Loads the subitem config's assembly and type and reports whether that type derives
            // from ISObjectBase; LoadFromXml uses this to pick the import path.
            BusinessObjectConfig objConfig = GetSubItemConfig();

            Assembly assembly = Assembly.Load(objConfig.Assembly);
            SubType = assembly.GetType(objConfig.ItemType);

            return StaticFunctions.IsAncestorType(SubType, typeof(ISObjectBase));
        }

        /// <summary>
        /// Builds a composite identity from the subitem's primary-key columns for one XML node,
        /// throwing when the configured identity column is itself a primary key. A key column whose
        /// association property equals Property (or ParentProperty when Property is empty or
        /// "this") takes the parent identity, and its position becomes ParentIndex. Other columns
        /// take the child node's text, or the identity of the associated child node.
        /// </summary>
        public BaseBusinessObject.BindObjectIdentity ReadIdentityFromXml(XmlNode node, string ParentProperty, string ParentIdentity, string Property)
        {
            BusinessObjectConfig subitemconf = GetSubItemConfig();
            MappedColumn mc = subitemconf.GetIdentity();

            BaseBusinessObject.BindObjectIdentity BindIdentity = new BaseBusinessObject.BindObjectIdentity();

            if (mc.IsPrimaryKey)
                throw new Exception("Identity not defined");


            List<MappedColumn> lmpC = new List<MappedColumn>();
            foreach (MappedColumn mcItem in subitemconf.MappedColumns) {
                if (mcItem.IsPrimaryKey)
                    lmpC.Add(mcItem);
            }
            

            string[] identity = new string[lmpC.Count];
            string[] columns = new string[lmpC.Count];
            string[] properties = new string[lmpC.Count];
            string lProperty = ((Property == string.Empty) || (Property == "this")) ? ParentProperty : Property;

            for (int i = 0; i < lmpC.Count; i++) {
                columns[i] = lmpC[i].Name.ToLower();
                properties[i] = lmpC[i].Property.ToLower();
                if (lmpC[i].AssocPropertyByForeignKey.ToLower() == lProperty.ToLower()) {
                    identity[i] = ParentIdentity;
                    BindIdentity.ParentIndex = i;
                } else {
                    XmlNode pNode;
                    if (lmpC[i].AssocPropertyByForeignKey == string.Empty) {
                        pNode = StaticFunctions.GetNode(node, lmpC[i].Property.ToUpper());
                        identity[i] = pNode.InnerText;
                    } else {
                        pNode = StaticFunctions.GetNode(node, lmpC[i].AssocPropertyByForeignKey.ToUpper());
                        identity[i] = BaseBusinessObject.GetIdentity(pNode);
                    }
                }
            }

            BindIdentity.values = identity;
            BindIdentity.columns = columns;
            BindIdentity.properties = properties;
            BindIdentity.asocproperties = BindIdentity.GetAssocProps(columns, subitemconf);

            return BindIdentity;
        }


        /// <summary>
        /// Maps each child node's lowercased identity to the node; two children with the same
        /// identity make Hashtable.Add throw.
        /// </summary>
        private Hashtable GetIdentities(XmlElement element)
        {
            Hashtable identities = new Hashtable();
            for (int i = 0; i < element.ChildNodes.Count; i++) {
                identities.Add(BaseBusinessObject.GetIdentity(element.ChildNodes[i]).ToLower(), element.ChildNodes[i]);
            }
            return identities;
        }

        /// <summary>
        /// One identity per child node, in child order.
        /// </summary>
        private List<BaseBusinessObject.BindObjectIdentity> GetBindIdentities(XmlElement element, string ParentProperty, string ParentIdentity, string Property)
        {
            //pouze pro bind objects
            List<BaseBusinessObject.BindObjectIdentity> identities = new List<BaseBusinessObject.BindObjectIdentity>();
            for (int i = 0; i < element.ChildNodes.Count; i++) {

                BaseBusinessObject.BindObjectIdentity identity = this.ReadIdentityFromXml(element.ChildNodes[i], ParentProperty, ParentIdentity, Property);
                identities.Add(identity);
            }
            return identities;
        }

        /// <summary>
        /// Returns the index of the last matching identity, since the loop does not stop at a
        /// match, or -1.
        /// </summary>
        private int FindIdentity(List<BaseBusinessObject.BindObjectIdentity> list, BaseBusinessObject.BindObjectIdentity identity)
        {
            int ind = -1;
            for (int i = 0; i < list.Count; i++) {
                if (list[i] != null)
                    if (list[i].Compare(identity))
                        ind = i;
            }
            return ind;
        }

        /// <summary>
        /// Setting Parent Object as property : typed by Property = obj.Property  = this.ParentObject
        /// or  this.Property = this.ParentObject[IndexProperty]
        /// </summary>
        private void SetParentObject(string ParentProperty, ISObjectBase obj, string Property)
        {
            // Exceptions from finding or setting the property are swallowed, so a missing property
            // leaves the item unlinked; nothing happens without a parent object.
            try
            {
                // Without an owner property the parent property names the item's link to the parent
                // itself, as for bind objects (LoadBindobjectsEx).
                if (Property == string.Empty) { Property = ParentProperty; ParentProperty = string.Empty; }
                if (Property != string.Empty && _ParentObject != null)
                {
                    System.Reflection.PropertyInfo objInfo = obj.GetPropertyInfo(Property);
                    if (objInfo != null)
                    {
                        if (ParentProperty == string.Empty)
                            objInfo.SetValue(obj, ParentObject, null);
                        else
                            objInfo.SetValue(obj, _ParentObject.GetValue(ParentProperty), null);
                    }

                }
            }
            catch (Exception)
            {
                //not found!
            }

        }

        /// <summary>
        /// Syncs this ISObjectBase list with the XML children, which are split into ones whose
        /// UniqueID maps to a stored id and new ones. Existing items matched by key are reloaded
        /// from XML when the node has child elements and taken off the pending map; unmatched items
        /// are marked deleted. Remaining stored ids become new items built from their id, and new
        /// UniqueIDs only when their node has content; inserted items are linked to the parent and
        /// loaded from XML.
        /// </summary>
        private void LoadISObjectEx(XmlElement element, Type subType, string ParentProperty, string ParentIdentity, string Property, ExchConfigItem exchConfigItem)
        {
            Hashtable table = _BusinessCore.GetIDsForExternalID(this.GetSubItemConfig().Name); //id prvku, ktere mam v db
            Hashtable newObjects;
            Hashtable identities = GetISObjectIdents(element, table, out newObjects);


            // Captured before items are added below, so the loop visits only items that were
            // already in the collection.
            int ListCount = Count;

            //objekty, ktere mam v DB, musi se zrusit
            for (int i = 0; i < ListCount; i++) {
                if (identities.Contains((this[i] as BaseBusinessObject).PrimaryKey)) {
                    XmlElement mNode = (XmlElement)identities[(this[i] as BaseBusinessObject).PrimaryKey];
                    if (mNode.ChildNodes.Count > 0) { // pokud ma nejake podrizene elementy, neoznacim je za smazane => refresh dat
                        (this[i] as ISObjectBase).LoadFromXml(
                            mNode,
                            exchConfigItem
                        );
                    }
                    identities[(this[i] as BaseBusinessObject).PrimaryKey] = null;
                } else {
                    (this[i] as ISObjectBase).SignedAsDeleted(false);
                }
            }

            foreach (object itemObj in identities.Keys) {
                object node = itemObj;
                if (identities[node] != null) {
                    bool hasChildrens = ((XmlNode)identities[node]).ChildNodes.Count > 0;
                    // The last argument is the negation of hasChildrens; the node is loaded into
                    // the item afterwards only when it has children.
                    var oParams = new object[] { _BusinessCore, node, _BusinessCore.UserSession.UserNest.IDNest, !hasChildrens };
                    ISObjectBase item = (ISObjectBase)Activator.CreateInstance(subType, oParams);
                    Add((BaseBusinessObject)item);
                    if (item.SaveState == EnumSaveState.INSERTED)
                        SetParentObject(ParentProperty, item, Property);
                    if (((XmlNode)identities[node]).ChildNodes.Count > 0)
                        item.LoadFromXml((XmlElement)identities[node], false, false, exchConfigItem);
                }
            }

            foreach (object itemObj in newObjects.Keys) {
                object node = itemObj;
                if (((XmlNode)newObjects[node]).ChildNodes.Count > 0) {
                    // For new UniqueIDs the key itself, a string, is passed to the constructor
                    // where the loop above passes a stored id.
                    var oParams = new object[] { _BusinessCore, node, _BusinessCore.UserSession.UserNest.IDNest, false };
                    ISObjectBase item = (ISObjectBase)Activator.CreateInstance(subType, oParams);
                    Add((BaseBusinessObject)item);
                    if (item.SaveState == EnumSaveState.INSERTED)
                        SetParentObject(ParentProperty, item, Property);
                    item.LoadFromXml((XmlElement)newObjects[node], false, false, exchConfigItem);
                }
            }
        }

        /// <summary>
        /// Returns stored id -&gt; node for children whose UniqueID is in table and puts the rest
        /// into newObjects keyed by UniqueID; a repeated UniqueID in the XML makes Hashtable.Add
        /// throw.
        /// </summary>
        private Hashtable GetISObjectIdents(XmlElement element, Hashtable table, out Hashtable newObjects)
        {
            newObjects = new Hashtable();
            string identity;
            Hashtable exists = new Hashtable();
            int index;
            for (int i = 0; i < element.ChildNodes.Count; i++) {
                identity = StaticFunctions.GetAttributeValue(element.ChildNodes[i], "UniqueID");
                if (table.ContainsKey(identity)) {
                    index = (int)table[identity];
                    exists.Add(index, element.ChildNodes[i]);
                } else {
                    newObjects.Add(identity, element.ChildNodes[i]);
                }
            }
            return exists;
        }

        /// <summary>
        /// A child whose values cannot all be resolved is marked deleted, so it neither matches an
        /// existing item nor is inserted.
        /// </summary>
        private List<BindIdentity> GetBindIdentitiesEx(XmlElement element, BindMask bindMask, Type subType, string ParentProperty, string ParentIdentity, string Property)
        {
            //pouze pro bind objects
            List<BindIdentity> identities = new List<BindIdentity>();

            foreach (XmlNode xmlNode in element.ChildNodes) {
                // Comments get a null entry, so positions in the list still match
                // ChildNodes.
                if( xmlNode.NodeType == XmlNodeType.Comment) {
                    identities.Add(null);
                    continue;
                }

                BindIdentity identity = new BindIdentity(_BusinessCore, this);
                identity.bindMask = bindMask;
                identity.IsDeleted = !identity.LoadValues(xmlNode, _BusinessCore);
                identities.Add(identity);
            }
            return identities;
        }

        /// <summary>
        /// Public instance properties matched by name ignoring case; a missing property leaves null
        /// at that position.
        /// </summary>
        private PropertyInfo[] GetProperties(List<MappedColumn> mpC, Type SubType)
        {
            PropertyInfo[] pInfos = new PropertyInfo[mpC.Count];
            for (int i = 0; i < mpC.Count; i++)
                pInfos[i] = SubType.GetProperty(mpC[i].Property, BindingFlags.Instance | BindingFlags.Public
                                      | BindingFlags.IgnoreCase);

            return pInfos;
        }

        /// <summary>
        /// Fills only positions whose column has an association property; the others stay null.
        /// </summary>
        private PropertyInfo[] GetAssocProperties(List<MappedColumn> mpC, Type SubType)
        {
            //pousze identity z nektereho vazebneho objektu => List hardcoded z toho duvodu
            PropertyInfo[] pInfos = new PropertyInfo[mpC.Count];
            for (int i = 0; i < mpC.Count; i++) {
                if (mpC[i].AssocPropertyByForeignKey != string.Empty) {
                    pInfos[i] = SubType.GetProperty(mpC[i].AssocPropertyByForeignKey, BindingFlags.Instance | BindingFlags.Public
                                      | BindingFlags.IgnoreCase);
                }
            }

            return pInfos;
        }



        /// <summary>
        /// The identity columns are the primary keys except the one linking to the parent property,
        /// compared ignoring case, since that part is the same for every item of the collection.
        /// </summary>
        private List<MappedColumn> CreateBindIdentity(string Property)
        {
            BusinessObjectConfig subitemconf = GetSubItemConfig();
            MappedColumn[] PKs = subitemconf.GetPrimaryKeys();

            List<MappedColumn> lmpC = new List<MappedColumn>();

            foreach (MappedColumn mcItem in PKs) {
                if (mcItem.AssocPropertyByForeignKey.ToLower() != Property.ToLower())
                    lmpC.Add(mcItem);
            }
            return lmpC;
        }

        /// <summary>
        /// Parallel arrays with one entry per identity column: the column, its property and, for
        /// associated columns, the associated property.
        /// </summary>
        private class BindMask {
            public List<MappedColumn> mpC = new List<MappedColumn>();
            public PropertyInfo[] pInfos;
            public PropertyInfo[] pAssocInfos;
        }

        /// <summary>
        /// Identity of an existing item, read from its current property values.
        /// </summary>
        BindIdentity GetObjectBindIdentity(BindMask bindMask, BaseBusinessObject bindObject)
        {
            BindIdentity identity = new BindIdentity(_BusinessCore, this);
            identity.bindMask = bindMask;
            identity.LoadObjectValues(bindObject);

            return identity;
        }

        private struct BindPropIdentity
        {
            public string AssocProperty;
            public string Property;
        }

        /// <summary>
        /// Values holds one resolved value per identity column; IsInsertedValues marks associated
        /// objects not stored yet, whose value is then their UniqueID string, and IsDeleted marks
        /// identities that could not be resolved.
        /// </summary>
        private class BindIdentity
        {
            public BindMask bindMask;
            public object[] Values;
            public bool[] IsInsertedValues;

            BusinessCore _Core;
            BasicCollection _Collection;

            public bool IsDeleted;

            public BindIdentity(BusinessCore Core, BasicCollection Collection)
            {
                _Core = Core;
                _Collection = Collection;
            }

            /// <summary>
            /// Position-by-position Equals over all values; cValues must have at least as many
            /// entries.
            /// </summary>
            public bool Compare(object[] cValues)
            {
                for (int i = 0; i < Values.Length; i++) {
                    if (!Values[i].Equals(cValues[i]))
                        return false;
                }

                return true;
            }

            /// <summary>
            /// Existing items never have pending associated inserts, so IsInsertedValues stays all
            /// false.
            /// </summary>
            public void LoadObjectValues(BaseBusinessObject baseobject)
            {
                Values = new object[bindMask.pInfos.Length];
                IsInsertedValues = new bool[bindMask.pInfos.Length];
                for (int i = 0; i < bindMask.pInfos.Length; i++)
                    Values[i] = bindMask.pInfos[i].GetValue(baseobject, null);
            }

            /// <summary>
            /// Resolves each identity column from the XML node, returning false when any value is
            /// missing. An associated column takes its child node's UniqueID, or a value from the
            /// exchange hook when the node is absent (else it throws), and is mapped to the stored
            /// id of the associated type. An unknown UniqueID keeps the string and marks an insert
            /// only when the node has child elements; a bare reference fails. A plain column uses
            /// the hook or parses the node text to the property type, failing on null.
            /// </summary>
            public bool LoadValues(XmlNode element, BusinessCore businessCore)
            {
                if (element.NodeType == XmlNodeType.Comment) return true;
                var identitySuccess = true;
                Values = new object[bindMask.pInfos.Length];
                IsInsertedValues = new bool[bindMask.pInfos.Length];
                XmlNode pNode;
                for (int i = 0; i < bindMask.pInfos.Length; i++) {
                    if (bindMask.mpC[i].AssocPropertyByForeignKey != string.Empty) {
                        pNode = StaticFunctions.GetNode(element, bindMask.mpC[i].AssocPropertyByForeignKey);
                        string asocIdentity;
                        if (pNode == null) {
                            asocIdentity = null;
                            if (_Collection.IsSpecialAssociateUniqueIDForExchange(bindMask.mpC[i].AssocPropertyByForeignKey, element, ref asocIdentity)) {
                                Values[i] = asocIdentity;
                            }
                            else
                                throw new EExchangeItemMissing(bindMask.mpC[i].AssocPropertyByForeignKey + " not exist in Xml. Not found in collection " + element.Name + "!");
                        }
                        else
                            asocIdentity = StaticFunctions.GetAttributeValue(pNode, "UniqueID", string.Empty);

                        //hodnoty id v DB
                        Hashtable Ids = businessCore.GetIDsForExternalID(bindMask.pAssocInfos[i].PropertyType.Name);
                        if (Ids.ContainsKey(asocIdentity)) {
                            Values[i] = Ids[asocIdentity];
                        } else { //prvek se jeste neexistuje
                            Values[i] = null;
                            //pokud nejde o komplet novy prvek, davam k nemu jeho identitu 
                            if (pNode == null || pNode.ChildNodes.Count == 0 || String.IsNullOrEmpty(asocIdentity))
                                identitySuccess = false;
                            else {
                                Values[i] = asocIdentity;
                                IsInsertedValues[i] = true;
                            }
                        }
                    } else {
                        if (!_Collection.IsSpecialUniqueIDForExchange(bindMask.mpC[i].Property, element, ref Values[i])) {
                            pNode = StaticFunctions.GetNode(element, bindMask.mpC[i].Property);
                            if (pNode == null)
                                throw new EExchangeItemMissing(bindMask.mpC[i].Property + " Not found in Xml: " + element.Name + "!");
                            Values[i] = XmlFormatter.Parse(pNode.InnerText, bindMask.pInfos[i].PropertyType);
                            if (Values[i] == null)
                                identitySuccess = false;
                        }
                    }
                }
                return identitySuccess;
            }
        }

        /// <summary>
        /// Returns the first non-deleted identity with equal values, or -1; null entries for
        /// comments and already matched children are skipped.
        /// </summary>
        private int FindIdentityEx(List<BindIdentity> identities, BindIdentity identity)
        {
            for (int i = 0; i < identities.Count; i++) {
                if (identities[i] != null) {
                    if (!identities[i].IsDeleted)
                        if (identities[i].Compare(identity.Values))
                            return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Syncs a list of bind objects with the XML children, with identity columns that leave out
        /// the parent link. Existing items matched by value are reloaded from their child and
        /// removed from the pending list; unmatched ones are marked deleted. Each remaining
        /// resolved child becomes a new item built from property and value arrays with one extra
        /// slot for the parent link. Associated objects not yet stored are first created from their
        /// UniqueID and loaded from their sub-node.
        /// </summary>
        private void LoadBindobjectsEx(XmlElement element, Type subType, string ParentProperty, string ParentIdentity, string Property, ExchConfigItem exchConfigItem)
        {
            bool overWrite = false;
            BindMask bindMask = new BindMask();

            string LLProperty = (Property == string.Empty) ? ParentProperty : Property;

            bindMask.mpC = CreateBindIdentity(LLProperty); //identita objektu
            bindMask.pInfos = GetProperties(bindMask.mpC, subType);          // vlastnosti a asociovane vlastnosti
            bindMask.pAssocInfos = GetAssocProperties(bindMask.mpC, subType); // Propertyinfo odpovidajici identite

            List<BindIdentity> newIdentities = GetBindIdentitiesEx(element, bindMask, subType, ParentProperty, ParentIdentity, Property);

            int ListCount = Count;

            for (int i = 0; i < ListCount; i++) {
                BindIdentity identity = GetObjectBindIdentity(bindMask, this[i] as BaseBusinessObject);
                int index = FindIdentityEx(newIdentities, identity);
                // The matched index is also a ChildNodes index, because comment nodes were given
                // null entries in the identity list.
                if (index > -1) {
                    (this[i] as BaseBusinessObject).LoadFromXml(
                        (XmlElement)(element.ChildNodes[index]),
                        exchConfigItem
                    );
                    newIdentities[index] = null; // nove objekty - zpracovat

                } else {
                    (this[i] as BaseBusinessObject).SignedAsDeleted(true);
                }
            }

            //kontrola vstupni identity oproti tem, ktere mam:
            //pokud nemam zaznam v tabulce, vkladam element a vytvarim zaznam v tabulce
            //else updatuji
            for (int i = 0; i < newIdentities.Count; i++) {
                if (newIdentities[i] != null && !newIdentities[i].IsDeleted) {
                    PropertyInfo[] prInfos = new PropertyInfo[bindMask.pInfos.Length + 1]; //pridam dalsi PropertyInfo, 
                    object[] pVals = new object[bindMask.pInfos.Length + 1];
                    for (int j = 0; j < bindMask.pInfos.Length; j++) {
                        if (newIdentities[i].IsInsertedValues[j]) {
                            prInfos[j] = bindMask.pAssocInfos[j]; // podle objektu vytvarim objekt
                            //identity is string
                            object[] oParams = { _BusinessCore, (string)newIdentities[i].Values[j], _BusinessCore.UserSession.UserNest.IDNest, false };
                            pVals[j] = Activator.CreateInstance(bindMask.pAssocInfos[j].PropertyType, oParams);
                            if (pVals[j] is ISObjectBase) {
                                (pVals[j] as ISObjectBase).PrefillValues();
                                (pVals[j] as ISObjectBase).LoadFromXml((XmlElement)(StaticFunctions.GetNodeEx(element.ChildNodes[i], bindMask.pAssocInfos[j].Name)), true, true, exchConfigItem);
                            }
                        } else {
                            prInfos[j] = bindMask.pInfos[j];
                            pVals[j] = newIdentities[i].Values[j];
                        }
                    }

                    // For an ISObject parent, unless Property is "isobject", the extra slot sets
                    // the column property linked to LLProperty to the stored id found for the
                    // parent's ExternalID; otherwise it sets the association property to the
                    // parent object itself.
                    if (ParentObject is ISObject && Property.ToLower() != "isobject") {//isobject-imagelist, promene

                        MappedColumn mc = GetSubItemConfig().FindColumnByAssocProperty(LLProperty);
                        PropertyInfo AssocInfo = subType.GetProperty(LLProperty, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
                        PropertyInfo mcInfo = subType.GetProperty(mc.Property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);

                        Hashtable Ids = _BusinessCore.GetIDsForExternalID(AssocInfo.PropertyType.Name);

                        prInfos[prInfos.Length - 1] = mcInfo;
                        pVals[prInfos.Length - 1] = Ids[(ParentObject as ISObject).ExternalID];
                    }
                    else {
                        PropertyInfo AssocInfo = subType.GetProperty(LLProperty, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
                        prInfos[prInfos.Length - 1] = AssocInfo;
                        pVals[prInfos.Length - 1] = ParentObject;
                    }


                    // Items are created through a constructor taking the core, the PropertyInfo
                    // array and the value array, then loaded from their XML child and added.
                    var oParams2 = new object[] { _BusinessCore, prInfos, pVals };
                    BaseBusinessObject newitem = Activator.CreateInstance(subType, oParams2) as BaseBusinessObject;
                    newitem.LoadFromXml((XmlElement)(element.ChildNodes[i]), exchConfigItem);
                    Add(newitem);
                }
            }
        }

        private Type _SubItemType = null;

        /// <summary>
        /// Resolved once from the subitem config's assembly and item type, then kept.
        /// </summary>
        public Type SubItemType {
            get {
                if (_SubItemType == null) {
                    BusinessObjectConfig objConfig = GetSubItemConfig();

                    Assembly assembly = Assembly.Load(objConfig.Assembly);
                    _SubItemType = assembly.GetType(objConfig.ItemType);
                }

                return _SubItemType;
            }
        }


        /// <summary>
        /// Picks the import path: identity by UniqueID for ISObjectBase subitems, identity by key
        /// column values for bind objects.
        /// </summary>
        public virtual void LoadFromXml(XmlElement element, string ParentProperty, string ParentIdentity, string Property, ExchConfigItem exchConfigItem)
        {
            ISObjectBase item;
            Type subType = null;

            if (IsISObjectBaseCollection(out subType)) 
                LoadISObjectEx(element, subType, ParentProperty, ParentIdentity, Property, exchConfigItem);
            else LoadBindobjectsEx(element, subType, ParentProperty, ParentIdentity, Property, exchConfigItem);

        }
        #endregion

        #region Delete

        /// <summary>
        /// Called when a row of AssocTable with PrimaryKey is deleted. If the subitem has key
        /// columns associated with that table, every item is built and told about the deletion, and
        /// those that become invalid are removed from the highest index down, so earlier indexes
        /// stay valid.
        /// </summary>
        internal void OnDeleteItem(int PrimaryKey, string AssocTable)
        {
            BusinessObjectConfig oconfig = GetSubItemConfig();
            MappedColumn[] PKs = BaseBusinessObject.IsAssociateObject(oconfig, AssocTable);
            List<int> indexescollection = new List<int>(); //misto otestovani vsech zaznamu, testuji jen ty, ktere byly platne prvne

            if (PKs.Length > 0) {
                BaseBusinessObject colitem;
                for (int i = 0; i < this.Count; i++) {
                    colitem = this[i] as BaseBusinessObject;
                    if (colitem != null) {
                        colitem.OnDeleteObject(PKs, PrimaryKey);
                        if (colitem.ObjectNotValid)
                            indexescollection.Add(i);
                    }
                }

                for (int i = indexescollection.Count - 1; i >= 0; i--) {
                    ClearItemFromMemoryAndList(indexescollection[i]);
                }
            }
        }
        #endregion
        #region cacheStuff
        /// <summary>
        /// Projde vsechny collection, ktere obsahuji object requir typu
        /// Typicky se vola, jestlize se v adminu upravi BussinessLayer.cfg
        /// </summary>
        internal static void RemoveFromCacheBySubitemType(string SubItemType, BusinessCore Core)
        {
            // Removes the cached row lists of each configured collection whose SubItem equals
            // SubItemType ignoring case, using the $$__name__ key format of SaveCollectionToCache
            // with the collection's configured item type. On failure the error is logged, the
            // collection type is attached to it and it is rethrown.
            string CollType = null;
            try {
                foreach (string collname in Core.Config.Collections.Keys) {
                    if (String.Equals(((BusinessCollectionConfig)Core.Config.Collections[collname]).SubItem, SubItemType, StringComparison.InvariantCultureIgnoreCase)) {
                        CollType = ((BusinessCollectionConfig)Core.Config.Collections[collname]).ItemType;
                        Core.Cache.RemoveAllByObjectType(String.Format("$$__{0}__", CollType.ToLower()));
                    }
                }
            }
            catch (Exception ex) {
                Core.MicroCore.WriteError(ex, 1);
                ex.Data.Add("collType", CollType);
                throw;
            }
        }

        /// <summary>
        /// Projde vsechny collection, ktere obsahuji object requir typu
        /// Typicky se vola, jestlize se v adminu upravi BussinessLayer.cfg
        /// </summary>
        public static void RemoveFromCacheBySubitemTypes(Type[] itemTypes, BusinessCore Core)
        {
            // Batch form: each type name is entered as given, uppercased and lowercased, and each
            // collection's SubItem is looked up uppercased, so matching ignores case. All matching
            // type keys are removed in one cache call; on failure the error is logged with the key
            // list attached and rethrown.
            List<string> removeList = new List<string>();
            try {

                var sList = new Hashtable();
                string tName;
                foreach (Type itemType in itemTypes) {
                    tName = itemType.ToString();
                    sList.Add(tName, itemType);
                    tName = itemType.ToString().ToUpper();
                    if (!sList.ContainsKey(tName))
                        sList.Add(tName, itemType);
                    tName = itemType.ToString().ToLower();
                    if (!sList.ContainsKey(tName))
                        sList.Add(tName, itemType);
                }

                string subitem;
                string collType;
                foreach (string collname in Core.Config.Collections.Keys) {
                    subitem = ((BusinessCollectionConfig)Core.Config.Collections[collname]).SubItem.ToUpper();
                    if (sList.ContainsKey(subitem)) {
                        collType = String.Format("$$__{0}__", ((BusinessCollectionConfig)Core.Config.Collections[collname]).ItemType.ToLower());
                        removeList.Add(collType);
                    }
                }

                Core.Cache.RemoveAllByObjectTypes(removeList.ToArray());
            }
            catch (Exception ex) {
                Core.MicroCore.WriteError(ex, 1);
                ex.Data.Add("collType",removeList.ToArray());
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Passed to both count and item reads and set on each row's data before an item is built.
        /// </summary>
        public bool OnlyShortDataRequired { get => _onlyShortDataRequired; set => _onlyShortDataRequired = value; }
        bool _onlyShortDataRequired;

        /// <summary>
        /// Number of random versions CreateRndIndexs draws from, 50 by default; the view
        /// constructor copies it from the parent.
        /// </summary>
        private int _maxRandomCount = 50;

        // maximalni pocet cachovanych  nahodnych verzi
        public int MaxRandomCount {
            get {
                return _maxRandomCount;
            }
            set {
                _maxRandomCount = value;
            }
        }


        EnumCollectionCachingType _collectionCachingType;
        private EnumCollectionCachingType _cachingType = EnumCollectionCachingType.ObjectDataList;

        /// <summary>
        /// ObjectDataList caches raw rows; ObjectAttributes caches the built items' attributes
        /// under the -attrs key (see SaveCollectionToCache).
        /// </summary>
        public enum EnumCollectionCachingType {
            ObjectDataList = 0,//dnesni stav
            ObjectAttributes = 1,

        }

        /// <summary>
        /// Defaults to ObjectDataList, the enum's zero value.
        /// </summary>
        public EnumCollectionCachingType CachingType { get => _collectionCachingType; set => _collectionCachingType = value; }

        /// <summary>
        /// True when either the DynSql or the view filter asks for a random selection.
        /// </summary>
        public bool IsRandom {
            get {
                return DynamicSql.RandomCount > 0 || ViewFilter.RandomCount > 0;
            }
        }

        /// <summary>
        /// Resolves the subitem type from its assembly-qualified name "SubItem,Assembly" and
        /// returns its business object config.
        /// </summary>
        private BusinessObjectConfig GetItemObjectConfig()
        {
            BusinessCollectionConfig iCfg = this.GetConfig();
            var qt = iCfg.SubItem + "," + iCfg.Assembly;
            var subitemType = Type.GetType(qt);

            return BaseBusinessObject.GetConfig(subitemType, this.BusinessCore);
        }

        /// <summary>
        ///     komplet metoda, ktera onacituje patchCollection(typicky Product) nad touto kolekci (typicky Level)
        /// </summary>
        internal int ApplyPatch(PatchCollection patchCollection, string PrimaryKeyName)
        {
            // Copies column values from patch rows into this collection's loaded rows with the
            // same primary key and returns how many rows changed. With paging only the patch's
            // page is visited: page 2 of size 20 covers rows 20 to 39, clamped to the last item.
            // Rows not yet loaded are skipped.
            if (patchCollection.Count == 0) return 0; //to je kopec casu usetreneho

            int updatedRows = 0;

            //pk
            int pk_Index = (int)_ObjectDataList.ColumnMapping[PrimaryKeyName.ToLower()];

            BusinessObjectConfig configItemObject = this.GetItemObjectConfig();
            BusinessObjectConfig patchItemObject = patchCollection.GetItemObjectConfig();

            BusinessObjectConfig OConfigPatch = patchItemObject;
            int startIndex = 0;
            int endIndex = _ObjectDataList.Count - 1;
            if (_PageSize > 0)
            {
                startIndex = GetFirstIndexOnPage(patchCollection.PageIndex);
                endIndex = GetLastIndexOnPage(patchCollection.PageIndex);
            }
            
            //pro kazdy prvek:
            for (int i = startIndex; i <= endIndex; i++)
            {
                if (_ObjectDataList[i] != null)
                {
                    var dataList = (BaseData)_ObjectDataList[i];
                    int PK = (int)dataList.Data[pk_Index];
                    if (patchCollection.DataList.ContainsKey(PK))
                    {
                        BaseData pData = patchCollection.DataList[PK];

                        bool rowChanged = false;

                        //pro kazdou pripustnou (prekryvajici se) tabulku (selected table)
                        foreach (PatchingSelectedTable selTable in patchCollection.DynamicSql.SqlProcedure.QueryConfig.SelectedTables)
                        {
                            // Each selected table of the patch query has its own object config;
                            // with a PatchProperty naming an associated property, columns in this
                            // row are located under that property's SQL prefix and in the
                            // associated type's config instead of this subitem's.
                            if (this.BusinessCore.Config.BusinessObjects[selTable.ObjectType.ToUpper()] != null)
                                OConfigPatch = (BusinessObjectConfig)this.BusinessCore.Config.BusinessObjects[selTable.ObjectType.ToUpper()];
                            else
                                OConfigPatch = null;
                            System.Diagnostics.Debug.Assert(OConfigPatch != null, $"invalid object type '{selTable.ObjectType}' specified in SqlQuery_Cfg for query '{patchCollection.DynamicSql.SqlProcedure.QueryConfig.Name}'");

                            var edit_OConfig = configItemObject;



                            string property = selTable.PatchProperty;
                            string propertyPrefix = string.Empty;
                            string sqlPrefix = selTable.Prefix;
                            string assocType = selTable.PatchPropertyType;



                            if (!string.IsNullOrEmpty(property) && property != "this") {
                                propertyPrefix = getSqlPropertyPrefix(property);

                                if (!string.IsNullOrEmpty(assocType))
                                    edit_OConfig = (BusinessObjectConfig)_BusinessCore.Config.BusinessObjects[assocType.ToUpper()];
                            }


                            // For each mapped column of the patch object, the value is copied when
                            // the column exists in both rows, is not this row's key column, and
                            // differs; rowChanged then counts the row once however many columns
                            // changed.
                            foreach (MappedColumn mC in OConfigPatch.MappedColumns) {
                                string attrName = mC.LProperty;
                                int iColumn = BaseBusinessObject.GetAttributeColumnIndex(edit_OConfig, dataList.Data, propertyPrefix, attrName);
                                pData.Data.ColumnMapping = patchCollection.ColumnMapping;
                                int iPatchColumn = BaseBusinessObject.GetAttributeColumnIndex(OConfigPatch, pData.Data, sqlPrefix, attrName);

                                if ((iColumn != -1) && (iPatchColumn != -1) && (iColumn != pk_Index)) //getAttributeColumnIndex muze vratit pk_column, pk_index je standardni serizovany pk
                                {
                                    if (!object.Equals(dataList.Data[iColumn], pData.Data[iPatchColumn])) {
                                        dataList.Data[iColumn] = pData.Data[iPatchColumn];
                                        rowChanged = true;
                                    }
                                }
                            }
                        }

                        if (rowChanged)
                            updatedRows++;
                    }
                    //pokud je zaznam prazdny v patchi, neresim
                }
            }
            return updatedRows;
        }

        /// <summary>
        /// Returns the SQL prefix of the mapped table in this collection's current query whose
        /// property equals the given one ignoring case, or an empty string.
        /// </summary>
        private string getSqlPropertyPrefix(string property)
        {
            var lProperty = property.ToLower();
            var bcConfig = GetConfig();
            var cSqlQuery = bcConfig.GetSqlQuery(DynamicSql.SqlProcedure.QueryConfig.Name);

            foreach (MappedTable mTable in cSqlQuery.MappedTables) {
                if (mTable.LProperty == lProperty)
                    return mTable.Prefix;
            }
            return string.Empty;
        }

        protected List<PatchCollection> _patchCollections;

        /// <summary>
        /// Patch collections registered here are loaded after database reads in ALWAYS mode and
        /// after cache reads.
        /// </summary>
        public void AddPatchCollection(PatchCollection patchCollection)
        {
            if (_patchCollections == null)
                _patchCollections = new List<PatchCollection>();
            _patchCollections.Add(patchCollection);
        }
    }
}
