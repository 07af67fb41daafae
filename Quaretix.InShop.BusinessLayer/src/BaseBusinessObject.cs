/*
 * Defines the base for business objects that live as one row of a shared result set (ObjectData)
 * and are mapped onto a typed Attributes object by column names taken from a per-type config.
 * Construction only records where the data is: a primary key, or a prefix into a parent's row. The
 * row is copied into Attributes lazily by CheckAttributes when a setter or getter first needs it,
 * with a database read by primary key as the fallback. Setters go through SetAttrribute, which
 * moves the save state from UNCHANGED to UPDATED. Save then runs the insert, update or delete
 * procedure inside a transaction it opens only if none is active, and drops cache entries
 * afterwards. A reflection layer walks dotted property paths for GetValue and SetValue, and XML
 * import and export, compact export and save-state reporting are built on it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Data;
using System.Diagnostics;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Modules;
using Quaretix.InShop.BusinessLayer.Compact;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Concrete types supply the Attributes object and usually typed properties that call
    /// SetAttrribute and GetPropertyValue. A type's config is found by its ConfigAttribute name or,
    /// without one, by its upper-case type name.
    /// </summary>
    public class BaseBusinessObject : IInShopItem
    {
        #region Fields

        /// <summary>
        /// Log priority used when GetValue takes longer than 100 ms to evaluate a path.
        /// </summary>
        public const int LOG_PRIORITY_OF_TAG = 10;
        /// <summary>
        /// Cache priority for the entries written by SaveDataToCache and
        /// SavePrimaryKeyForForeginKeysToCache.
        /// </summary>
        public const int OBJECTPRIORITY = 3;
        /// <summary>
        /// Lifetime in minutes of those cache entries; each one expires 20 minutes after it is
        /// written.
        /// </summary>
        public const int OBJECTCACHEDURATION = 20;

        /// <summary>
        /// Gives access to the database module, caches, config and logging, and every load and save
        /// goes through it. The parameterless constructor does not set it.
        /// </summary>
        protected BusinessCore _BusinessCore;

        /// <summary>
        /// Set by the owning collection together with the index below; int.MinValue means no known
        /// position in a collection.
        /// </summary>
        protected BasicCollection _ParentCollection = null;
        protected int _CollectionIndex = int.MinValue;

        /// <summary>
        /// Lifecycle marker. INSERTED marks new objects and UNREAD marks objects for which only the
        /// key or row position is known. UNCHANGED follows once the row is copied into Attributes,
        /// UPDATED follows a setter change, and DELETED or FORCEDELETED follow SignedAsDeleted.
        /// </summary>
        protected EnumSaveState _SaveState = EnumSaveState.UNREAD;

        /// <summary>
        /// Per-type mapping config, fetched on first need by GetProcedureName, GetProcedure,
        /// GetPrimaryKeyLabel and the key checks, then reused.
        /// </summary>
        private BusinessObjectConfig _Config = null;
        /// <summary>
        /// Reprezentuje celý objekt ve formě řádku tabulky
        /// </summary>
        protected ObjectData _ObjectData = null;
        /// <summary>
        /// Obsahuje ID jazyka pro kterej byl přečten aktuální objekt
        /// </summary>
        protected int _ObjectDataLang = -1;

        /// <summary>
        /// Prefix slouzici k identifikaci dynamicke komponenty objektu v $ObjectData
        /// </summary>
        protected string _Prefix = string.Empty;
        /// <summary>
        /// Prefix slouzici k identifikaci dynamicke komponenty objektu v $ObjectData
        /// </summary>
        protected string _lPrefix = string.Empty;
        /// <summary>
        /// Dotted path of this object inside the owner's shared row, as given to the row-sharing
        /// constructor. The value this stands for the root object, and GetThisPropertyName turns it
        /// into an empty string.
        /// </summary>
        protected string _PropertyName = string.Empty;
        /// <summary>
        /// Set when copying the row into Attributes failed, so that CheckAttributes(Name) then
        /// reads only the requested field instead of retrying the whole row. SetPrimaryKey and
        /// AssignDataFromMicroCore clear it.
        /// </summary>
        private bool _ErrorOnDataLoaded = false;
        /// <summary>
        /// Created by GetTotalSaveState and filled with one entry per changed part during the last
        /// state query.
        /// </summary>
        private SaveInfos _SaveInfos = null;
        /// <summary>
        /// Identity description, built by CreateIdentity from the config on first need.
        /// </summary>
        protected BaseIdentity _Identity = null;
        /// <summary>
        /// Raised by OnDeleteObject when a row that one of this object's primary key columns refers
        /// to has been deleted.
        /// </summary>
        private bool _ObjectNotValid = false;

        #endregion

        /// <summary>
        /// Signature of the OnSave event, which receives the primary key after a successful Save.
        /// </summary>
        public delegate void ChangeStateHandler(int Key);

        #region Validity

        /// <summary>
        /// Checks with a direct query whether a row of the given type with this identity value
        /// exists and its ISObject row is not flagged deleted. It returns true when nothing is
        /// found. The table and identity column come from the type's config, and the int ID is
        /// formatted into the SQL text. Example: table Product, identity intIDProduct and ID 12
        /// give the condition [Product].[intIDProduct]=12.
        /// </summary>
        public bool IsInValidISObjectBase(Type typeObject, int ID)
        {
            BusinessObjectConfig cfg = GetConfig(typeObject);
            string identityColumn = cfg.GetIdentity().Name;
            string query = string.Format("SELECT {1} FROM {0} inner join ISObject on ISObject.intIDISObject = [{0}].[intIDISobject] and bitIsDeleted=0 WHERE [{0}].[{1}]={2}", cfg.SqlTable, identityColumn, ID);
            object result = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, query);
            // ExecuteScalar yields null or DBNull when no row matches, and either counts as
            // invalid.
            return result == null || result == DBNull.Value;
        }

        /// <summary>
        /// The base class never reports an object invalid; subclasses override this with their own
        /// checks.
        /// </summary>
        public virtual bool IsInValidObject()
        {
            return false;
        }

        /// <summary>
        /// The base class returns false without checking anything.
        /// </summary>
        public virtual bool ReCheckItemValidity()
        {
            return false;
        }

        /// <summary>
        /// Visible only inside the assembly; other callers see the combined state of the object and
        /// its parts through GetTotalSaveState.
        /// </summary>
        internal EnumSaveState SaveState
        {
            get { return _SaveState; }
        }

        public int CollectionIndex
        {
            get { return _CollectionIndex; }
            set { _CollectionIndex = value; }
        }

        public BasicCollection ParentCollection
        {
            get { return _ParentCollection; }
            set { _ParentCollection = value; }
        }

        /// <summary>
        /// Reads a value stored in the row under the column CONSTRAINT_ plus the upper-cased
        /// constraint name. It returns null when that column is not mapped. It throws
        /// EFieldValueUnknown when no row is loaded, unlike GetColumnValue, which returns null in
        /// that case.
        /// </summary>
        public object GetConstraintValue(ConstraintDef constr)
        {
            if (_ObjectData != null)
            {
                // The code treats a null result from the mapping as an unmapped name; a mapped
                // value is the column's position in the row list.
                object index = _ObjectData.ColumnMapping["CONSTRAINT_" + constr.Name.ToUpper()];
                if (index != null)
                    return ((ArrayList)_ObjectData)[(int)index];
                else
                    return null;
            }
            else
                throw new EFieldValueUnknown("RecordSet not found!");
        }

        /// <summary>
        /// Looks the constraint definition up by name in the business config and then reads it as
        /// above.
        /// </summary>
        public object GetConstraintValue(string constr)
        {
            return GetConstraintValue(_BusinessCore.Config.GetConstraint(constr));
        }

        /// <summary>
        /// Reads a raw column value from the shared row by case-insensitive name, because the
        /// mapping keys are lower case. It returns null both when no row is loaded and when the
        /// column is absent. A column that is present but holds DBNull comes back as DBNull.Value.
        /// </summary>
        public object GetColumnValue(string column)
        {
            if (_ObjectData != null)
            {
                object index = null;
                if (_ObjectData.ColumnMapping.ContainsKey(column.ToLower()))
                    index = _ObjectData.ColumnMapping[column.ToLower()];
                if (index != null)
                    return ((ArrayList)_ObjectData)[(int)index];
                else
                    return null;
            }
            else
                return null;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Every constructor that takes a core chains to this one. It marks the object as new and
        /// calls the virtual CreateAttributes, so the derived Attributes getter runs before the
        /// derived constructor body does.
        /// </summary>
        protected BaseBusinessObject(BusinessCore inBusinessCore)
        {
            _SaveState = EnumSaveState.INSERTED;
            _BusinessCore = inBusinessCore;
            CreateAttributes();
        }

        /// <summary>
        /// Loads through LoadByIdLang in the given language. The object-data cache is not read for
        /// it, because the cache key is only type plus primary key.
        /// </summary>
        internal BaseBusinessObject(BusinessCore inBusinessCore, int PrimaryKey, Language inpLanguage)
            : this(inBusinessCore)
        {
            // Loading constructors overwrite the INSERTED state set by the chained constructor
            // with UNREAD before they read.
            _SaveState = EnumSaveState.UNREAD;
            // Uses the procedure type READBYPRIMARYKEY_LANGTEXTS, so the type's config must define
            // that procedure, or GetProcedure throws EProcedureMissing.
            LoadByPrimaryKey(PrimaryKey, EnumProcedureTypes.READBYPRIMARYKEY_LANGTEXTS.ToString(), inpLanguage);
        }

        /// <summary>
        /// Loads the row at once by primary key and tries the object-data cache first. The read
        /// ends with AssignDataFromObjectData, which leaves the state UNCHANGED.
        /// </summary>
        protected BaseBusinessObject(BusinessCore inBusinessCore, int PrimaryKey)
            : this(inBusinessCore)
        {
            _SaveState = EnumSaveState.UNREAD;
            LoadByPrimaryKey(PrimaryKey);            
        }

        /// <summary>
        /// Returns the column prefix of the mapped table for a property path, or null when the row
        /// has no such table. BusinessObjectIsNotNull reports false on that null.
        /// </summary>
        private static string FindPrefix(ObjectData Data, string PropertyName) {
            string Prefix = null;
            MappedTable mTable = Data.FindTable(PropertyName);                        
            if (mTable != null) {
                Prefix = mTable.Prefix;
            }
            return Prefix;
        }

        /// <summary>
        /// Builds a child object over a parent's loaded row without a database read. The mapped
        /// table for the property path gives the column prefix, and SetPrimaryKey reads this
        /// object's key from the prefixed key column. The other attributes are copied only later,
        /// when CheckAttributes runs. Example: path Category with prefix cat makes the key column
        /// cat_ followed by the lower-case identity name.
        /// </summary>
        protected BaseBusinessObject(BusinessCore inBusinessCore, ObjectData Data, string PropertyName)
            : this(inBusinessCore)
        {
            _SaveState = EnumSaveState.UNREAD;
            MappedTable mTable = Data.FindTable(PropertyName);                        
            if (mTable != null)
            {
                _Prefix = mTable.Prefix;
                _lPrefix = mTable.LPrefix;
                _PropertyName = PropertyName;
                // SetPrimaryKey stores the row as well and resets the state to UNREAD, so the row
                // object is shared with the parent, not copied.
                SetPrimaryKey(Data);
                _ObjectData = Data;
            }
            else
                throw new EPropertyMissing("Property " + PropertyName + " Not Found in Ocollection ObjectData");
        }

        /// <summary>
        /// Vytvori BusinessObject jako kompakt nactenej z XML
        /// </summary>
        /// <param name="inBusinessCore"></param>
        protected BaseBusinessObject(BusinessCore inBusinessCore, ObjectAttributes objAttrs)
            : this(inBusinessCore)
        {
            _SaveState = EnumSaveState.UNREAD;
            MappedTable mTable = new MappedTable();

            // Restores the object from serialized attributes: SetObjectAttributes assigns the
            // attribute object and rebuilds sub-objects. The state then becomes UNCHANGED, so Save
            // writes nothing until a setter changes a value.
            SetObjectAttributes(objAttrs);
            _SaveState = EnumSaveState.UNCHANGED;
        }

        /// <summary>
        /// Constructor without a core. The object starts as INSERTED and still creates its
        /// Attributes.
        /// </summary>
        protected BaseBusinessObject()
        {
            _SaveState = EnumSaveState.INSERTED;
            CreateAttributes();
        }

        /// <summary>
        /// Builds a new object from key objects by assigning the i-th object to the i-th property.
        /// KeyObjects needs at least as many entries as propertyInfos.
        /// </summary>
        public BaseBusinessObject(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : this(inBusinessCore)
        {
            for (int i = 0; i < propertyInfos.Length; i++)
                propertyInfos[i].SetValue(this, KeyObjects[i], null);
        }
    
        /// <summary>
        /// Takes mixed key values. Properties of business-object type receive the object through
        /// their setter. Any other value is written straight into the public Attributes field whose
        /// name matches the property name, ignoring case, which bypasses the property setter and
        /// save-state tracking.
        /// </summary>
        public BaseBusinessObject(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
            : this(inBusinessCore)
        {
            for (int i = 0; i < propertyInfos.Length; i++)
            {
                if (StaticFunctions.IsAncestorType(propertyInfos[i].PropertyType, typeof(BaseBusinessObject)))
                    propertyInfos[i].SetValue(this, KeyObjects[i], null);
                else
                {
                    FieldInfo fieldInfo = Attributes.GetType().GetField(propertyInfos[i].Name,
                        BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                    fieldInfo.SetValue(Attributes, KeyObjects[i]);
                }
            }
        }

        /// <summary>
        /// Builds a new object from external IDs. Each business-object property contributes two
        /// items at the same index: the attribute property of its associated config column and the
        /// external ID. Any other property receives the string as is. The collected pairs go with
        /// the READIDS procedure to LoadPrimaryIDsFromExtID. A result other than FINISHED throws
        /// the core's exception for that result, with the query, IDs and result attached.
        /// </summary>
        public BaseBusinessObject(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, string[] ExtIDs)
            : this(inBusinessCore)
        {
            bool notNull = false;

            string sqlQuery;

            MappedColumn mcPrimary;

            ArrayList Props = new ArrayList();
            ArrayList ExtProps = new ArrayList();
            ArrayList BindProps = new ArrayList();


            for (int i = 0; i < propertyInfos.Length; i++)
            {
                if (StaticFunctions.IsAncestorType(propertyInfos[i].PropertyType, typeof(BaseBusinessObject)))
                {
                    // The config is looked up by this object's type once for each business-object
                    // property.
                    BusinessObjectConfig cfg = GetConfig();
                    mcPrimary = cfg.FindColumnByAssocProperty(propertyInfos[i].Name);
                    PropertyInfo pInfo = Attributes.GetType().GetProperty(mcPrimary.Property, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                    BindProps.Add(pInfo);
                    Props.Add(pInfo.Name);
                    ExtProps.Add(ExtIDs[i]);
                     
                }
                else
                    propertyInfos[i].SetValue(this, ExtIDs[i], null);
			}
            
            sqlQuery = GetProcedureName(EnumProcedureTypes.READIDS.ToString());            
            int[] ids = null;
            RESULT_STATE result = _BusinessCore.MicroCore.Bases.BaseModule.LoadPrimaryIDsFromExtID((string[])Props.ToArray(typeof(string)), (string[])ExtProps.ToArray(typeof(string)), sqlQuery, out ids);            
            if (result != RESULT_STATE.FINISHED)
            {
                // LastException is read inside its own try, so if reading it throws, the exception
                // is built from the result state alone.
                System.Exception exception = null;
                try { 
                    exception = _BusinessCore.MicroCore.Bases.BaseModule.LastException; 
                } catch {}
                Exception ex = _BusinessCore.GetExceptionByResult(result, exception);

                ex.Data.Add("query", sqlQuery);
                ex.Data.Add("ExtIDs", ExtIDs);
                ex.Data.Add("result", result.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Maps each property to the name of the config column associated with it by foreign key. A
        /// property with no such column throws EAttributesMissing. The method reads _Config
        /// directly, so the config must already be loaded.
        /// </summary>
        private string[] LoadAssociativeList(PropertyInfo[] propertyInfos) {
            string[] result = new string[propertyInfos.Length];

            MappedColumn mcPrimary;
            for (int i = 0; i < propertyInfos.Length; i++)
            {
                mcPrimary = _Config.FindColumnByAssocProperty(propertyInfos[i].Name);
                if (mcPrimary == null)
                {
                    throw new EAttributesMissing(string.Format("Property {0} not associated with attribute at Config", propertyInfos[i].Name));
                }
                result[i] = mcPrimary.Name;
            }
            
            return result;
        }
        /// <summary>
        /// Funkce vezme ObjectData a ptá se na konkretní property zda je ve výsledcích dotazu NULL. Vzniklo pro 
        /// usnadnění konstrukce dat pro funkci LoadByForeignKeys.
        /// </summary>
        /// <param name="Property">property kde se má v ObjectData hledat</param>
        /// <param name="ObjectType">Type objektu na kterém se zavolá funkce GetConfig()</param>
        /// <returns>true ak je prvek na pozici (Property.<GetConfig(ObjectType).GetIdentity() je NULL), false pokud je prvek na dané pozici jiný, než NULL.</returns>
        public bool ObjectIsNullInRec(string Property, Type ObjectType)
        {
            BusinessObjectConfig cfg = GetConfig(ObjectType);
            string strPrimaryKey = cfg.GetIdentityName();

            MappedTable mt = _ObjectData.FindTable(Property);
            // Prefixed tables name their columns prefix_column, while the root table uses bare
            // names. Example: table prefix p1 and identity intIDProduct give the key
            // p1_intidproduct after lower-casing.
            strPrimaryKey = mt.Prefix == string.Empty ? strPrimaryKey : mt.Prefix + "_" + strPrimaryKey;            
            // The cast fails when the column is missing, so the property's table must contain the
            // identity column.
            int lastCount = (int)_ObjectData.ColumnMapping[strPrimaryKey.ToLower()];

            return ((ArrayList)_ObjectData)[lastCount] == DBNull.Value;
        }
        

        /// <summary>
        /// Creates one ISObjectBase per foreign key value through a constructor taking the core,
        /// the value as a string, the user's nest ID and true. Each object is assigned to the
        /// property at the same index. The returned array holds the created objects' primary keys
        /// in the same order.
        /// </summary>
        private object[] LoadAssociateEntities(object[] foreignKeysValues, PropertyInfo[] propertyInfos){
            ISObjectBase entity = null;
            object[] result = new object[foreignKeysValues.Length];
			BaseBusinessObject[] bindedObjects = new BaseBusinessObject[foreignKeysValues.Length];
            object[] param;

			for(int i=0;i<foreignKeysValues.Length;i++){
				param = new object[]{_BusinessCore,foreignKeysValues[i].ToString(),_BusinessCore.UserSession.UserNest.IDNest,true};
				bindedObjects[i] = (ISObjectBase)Activator.CreateInstance(propertyInfos[i].PropertyType,param);
                propertyInfos[i].SetValue(this,bindedObjects[i],null);
				result[i] = bindedObjects[i].PrimaryKey;
			}
			
			return result;
        }
        /// <summary>
        /// Shared setter for a reference property that is kept both as an object and as an ID,
        /// where the ID decides whether anything changed. A non-null new value with a different ID
        /// takes that ID, and a null value resets a differing ID to int.MinValue. In both cases an
        /// UNCHANGED object becomes UPDATED. The new object is returned as given, so an equal ID
        /// still swaps in the new instance.
        /// </summary>
        protected BaseBusinessObject SetProperty(BaseBusinessObject Value, BaseBusinessObject newValue, ref int ValueID, int newValueID)
        {
	        BaseBusinessObject Result = null;
	        // CheckAttributes first loads the row while the object is UNREAD, so the old ID
	        // compared below is the stored one and a later lazy load cannot overwrite the value
	        // set here.
	        CheckAttributes();
	        // Objects based on ISObjectBase also load their ISObject attributes first; here that
	        // happens even when nothing changes.
	        if (this is ISObjectBase)
		        ((ISObjectBase)this).ISObject.LoadISObjectAttribute();
    
			if (newValue !=null){
				if (ValueID != newValueID){
					Result = newValue;
					ValueID = newValueID;
					if (_SaveState == EnumSaveState.UNCHANGED)
						_SaveState = EnumSaveState.UPDATED;
				}
				else
					Result = newValue;
			}
			else{
				Result = null;
				if (ValueID != newValueID) {
					ValueID = int.MinValue;
					if (_SaveState == EnumSaveState.UNCHANGED)
						_SaveState = EnumSaveState.UPDATED;
				}
			}
        
	        return Result;
        }

        /// <summary>
        /// Typed setter. It compares the current and new value; on a difference it loads ISObject
        /// attributes for ISObject-based objects, returns the new value and turns UNCHANGED into
        /// UPDATED. Callers store the returned value back into their attribute field.
        /// </summary>
        protected int SetAttrribute(int Value, int newValue)
        {
	        int Result = Value;
	        CheckAttributes();
	        if (Value != newValue)
	        {
		        if (this is ISObjectBase)
			        ((ISObjectBase)this).ISObject.LoadISObjectAttribute();
		        Result = newValue;
		        // Only UNCHANGED moves to UPDATED, so a new object stays INSERTED and is still
		        // inserted on Save, and a deleted mark survives a later setter call.
		        if (_SaveState == EnumSaveState.UNCHANGED)
			        _SaveState = EnumSaveState.UPDATED;
	        }
	        return Result;
        }

        /// <summary>
        /// Same change rule as the int overload, for long values.
        /// </summary>
        protected long SetAttrribute(long Value, long newValue)
        {
	        long Result = Value;
	        CheckAttributes();
	        if (Value != newValue)
	        {
		        if (this is ISObjectBase)
			        ((ISObjectBase)this).ISObject.LoadISObjectAttribute();
		        Result = newValue;
		        if (_SaveState == EnumSaveState.UNCHANGED)
			        _SaveState = EnumSaveState.UPDATED;
	        }
	        return Result;
        }

        /// <summary>
        /// Same rule for doubles, compared with !=, so an old NaN value always counts as changed.
        /// </summary>
        protected double SetAttrribute(double Value, double newValue)
        {
	        double Result = Value;
	        CheckAttributes();
	        if (Value != newValue)
	        {
		        if (this is ISObjectBase)
			        ((ISObjectBase)this).ISObject.LoadISObjectAttribute();            
		        Result = newValue;
		        if (_SaveState == EnumSaveState.UNCHANGED)
			        _SaveState = EnumSaveState.UPDATED;            
	        }
	        return Result;
        }

        /// <summary>
        /// Same rule for bool values.
        /// </summary>
        protected bool SetAttrribute(bool Value, bool newValue)
        {
	        bool Result = Value;
	        CheckAttributes();
	        if (Value != newValue)
	        {
		        if (this is ISObjectBase)
			        ((ISObjectBase)this).ISObject.LoadISObjectAttribute();
		        Result = newValue;
		        if (_SaveState == EnumSaveState.UNCHANGED)
			        _SaveState = EnumSaveState.UPDATED;
	        }
	        return Result;
        }

        /// <summary>
        /// Nullable form: two nulls count as equal and leave the state alone, while null against a
        /// value or two different values count as a change.
        /// </summary>
        protected bool? SetAttrribute(bool? Value, bool? newValue)
        {
	        bool? Result = Value;
	        CheckAttributes();
            if ((Value != null || newValue != null) && Value!=newValue)
	        {
                if (this is ISObjectBase)
			        ((ISObjectBase)this).ISObject.LoadISObjectAttribute();
		        Result = newValue;
		        if (_SaveState == EnumSaveState.UNCHANGED)
			        _SaveState = EnumSaveState.UPDATED;
	        }            
	        return Result;
        }

        /// <summary>
        /// Same rule for DateTime, whose == operator compares ticks and ignores Kind.
        /// </summary>
        protected DateTime SetAttrribute(DateTime Value, DateTime newValue)
        {
	        DateTime Result = Value;
	        CheckAttributes();
	        if (Value != newValue)
	        {
		        if (this is ISObjectBase)
			        ((ISObjectBase)this).ISObject.LoadISObjectAttribute();
		        Result = newValue;
		        if (_SaveState == EnumSaveState.UNCHANGED)
			        _SaveState = EnumSaveState.UPDATED;
	        }
	        return Result;
        }
        /// <summary>
        /// Untyped setter used by the generic overload. When both values are non-null and share one
        /// of the listed types, it defers to that typed overload, so equal boxed values are not
        /// taken as changes. Otherwise it compares references: two nulls are equal, null against a
        /// value is a change, and two distinct instances count as changed even if they hold the
        /// same data.
        /// </summary>
        protected object SetAttrribute(object Value, object newValue)
        {
            object result = Value;
            CheckAttributes();
            if (Value != null && newValue != null)
            {
                if (Value is string && newValue is string)
                    return SetAttrribute((string)Value, (string)newValue);
                if (Value is int && newValue is int)
                    return SetAttrribute((int)Value, (int)newValue);
                if (Value is bool && newValue is bool)
                    return SetAttrribute((bool)Value, (bool)newValue);
                if (Value is bool? && newValue is bool?)
                    return SetAttrribute((bool?)Value, (bool?)newValue);
                if (Value is short && newValue is short)
                    return SetAttrribute((short)Value, (short)newValue);
                if (Value is double && newValue is double)
                    return SetAttrribute((double)Value, (double)newValue);
                if (Value is long && newValue is long)
                    return SetAttrribute((long)Value, (long)newValue);                
                if (Value is DateTime && newValue is DateTime)
                    return SetAttrribute((DateTime)Value, (DateTime)newValue);
            }
            if (Value != newValue)
            {
                if (this is ISObjectBase)
                    ((ISObjectBase)this).ISObject.LoadISObjectAttribute();
                result = newValue;
                if (_SaveState == EnumSaveState.UNCHANGED)
                    _SaveState = EnumSaveState.UPDATED;
            }
            return result;
        }

        /// <summary>
        /// String setter. A null current value always counts as a change, even when the new value
        /// is null too. Otherwise CompareTo decides, which is culture-aware, and a null new value
        /// against stored text counts as a change.
        /// </summary>
        protected string SetAttrribute(string Value, string newValue)
        {
	        string Result = Value;
	        CheckAttributes();
	        if (Value == null || Value.CompareTo(newValue) != 0)
	        {
		        if (this is ISObjectBase)
			        ((ISObjectBase)this).ISObject.LoadISObjectAttribute();
		        Result = newValue;
		        if (_SaveState == EnumSaveState.UNCHANGED)
			        _SaveState = EnumSaveState.UPDATED;
	        }
	        return Result;
        }


        /// <summary>
        /// Short setter. After CheckAttributes it repeats the row copy if the state is still
        /// UNREAD, then applies the same change rule as the other overloads.
        /// </summary>
        protected short SetAttrribute(short Value, short newValue)
        {
            short Result = Value;
            CheckAttributes();
            if (_SaveState == EnumSaveState.UNREAD)
                AssignDataFromObjectData(_ObjectData);
            if (Value != newValue)
            {
                if (this is ISObjectBase)
                    ((ISObjectBase)this).ISObject.LoadISObjectAttribute();
                Result = newValue;
                if (_SaveState == EnumSaveState.UNCHANGED)
                    _SaveState = EnumSaveState.UPDATED;
            }
            return Result;
        }

        /// <summary>
        /// Typed form for callers that name the type; the value goes through the object overload,
        /// which compares the known primitive types by value.
        /// </summary>
        protected T SetAttrribute<T>(T Value, T newValue)
        {
            // A value type is boxed on the way in, so an int or short reaches its typed overload,
            // and the cast back unboxes the result. Types not listed in the object overload are
            // compared there as references.
            return (T)SetAttrribute((object)Value, (object)newValue);
        }

        /// <summary>
        /// Must be overridden to return the object's attribute container; the base getter throws.
        /// It is called from the base constructor through CreateAttributes, before the derived
        /// constructor body runs, and by the load, save and copy steps.
        /// </summary>
        protected virtual BaseAttributes Attributes
        {
            get
            {
                throw new Exception("Get Attributes Not Implemented");
            }
        }


        /// <summary>
        /// Runs from the constructors and throws when the override returns null, so the attributes
        /// must exist by the time the base constructor finishes.
        /// </summary>
        protected virtual void CreateAttributes()
        {
            if (Attributes == null)
                throw new Exception("CreateAttributes Not Implemented");
        }

        /// <summary>
        /// Picks constructor arguments for a collection rebuilt from serialized attributes. When
        /// the type has a constructor taking exactly the core's type, the attributes' type and this
        /// object's type, the parent is passed as a third argument. Otherwise only the core and the
        /// attributes are passed.
        /// </summary>
        protected virtual object[] GetConstructorParams(Type objectType, ObjectAttributes attrs)
        {
            bool hasTwoParams = false;
            object[] param = null;
            Type[] types = new Type[] { _BusinessCore.GetType(), attrs.GetType(), this.GetType()};
            ConstructorInfo cInf = objectType.GetConstructor(types);
            if (cInf != null)
                hasTwoParams = true;
	        if (hasTwoParams)
		        param = new object[] {_BusinessCore, attrs, this};
	        else
		        param = new object[] {_BusinessCore, attrs };
            return param;
        }



        /// <summary>
        /// Restores the object from ObjectAttributes by reflection over its own fields. Every field
        /// whose type derives from BaseAttributes receives the serialized attribute object. A field
        /// named like a child entry is rebuilt: business objects through a (core, attributes)
        /// constructor, collections through GetConstructorParams. A child that fails to build
        /// leaves its field unset, because the exception is caught and dropped. No children map, or
        /// no BaseAttributes field at all, throws EAttributesMissing.
        /// </summary>
        protected virtual void SetObjectAttributes(ObjectAttributes objAttrs)
        {
            FieldInfo[] fieldInfos = GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            bool haveAttributesObject = false;
            
            if (objAttrs == null || objAttrs.children == null)
            {
                throw new EAttributesMissing();
            }
            
            foreach (FieldInfo fInfo in fieldInfos)
            {
                if (fInfo.FieldType.IsSubclassOf(typeof(BaseAttributes)))
                {
                    haveAttributesObject = true;
                    fInfo.SetValue(this, objAttrs.Attributes);
                    // With no children there is nothing more to restore, so the scan stops at the
                    // first attributes field.
                    if (objAttrs.children.Count == 0)
                        break;
                }
                if (objAttrs.children.ContainsKey(fInfo.Name))
                {   
                    try
                    {
                        if (fInfo.FieldType.IsSubclassOf(typeof(BaseBusinessObject)))
                        {
                            object[] param = new object[] { _BusinessCore, objAttrs.children[fInfo.Name] };
                            BaseBusinessObject bb = (BaseBusinessObject)Activator.CreateInstance(fInfo.FieldType, param);
                            fInfo.SetValue(this, bb);
                        }
                        else if (fInfo.FieldType.IsSubclassOf(typeof(BasicCollection)))
                        {
                            object[] param = GetConstructorParams(fInfo.FieldType, objAttrs.children[fInfo.Name]);
                            BasicCollection bc = (BasicCollection)Activator.CreateInstance(fInfo.FieldType, param);
                            fInfo.SetValue(this, bc);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }                
            }
            if (haveAttributesObject == false ) throw new EAttributesMissing();
            
        }        

        //--------------------------------------------------------------------- 
        protected void CheckAttributes(string Name)
        {
            // Lazy load for reading a single field, active only while UNREAD. Without an earlier
            // load error it copies the whole row and, if that throws, reads just the named field;
            // after an earlier error it goes straight to the single field. If that also fails, the
            // object is reloaded from the database by its key. Reading a single field leaves the
            // state UNREAD, so the next call tries again.
            if (_SaveState == EnumSaveState.UNREAD)
                try
                {
                    if (!_ErrorOnDataLoaded)
                    {
                        try
                        {
                            AssignDataFromObjectData(_ObjectData);
                        }
                        catch
                        {
                            GetValueFromDataObject(_Prefix, Name, _ObjectData);
                        }
                    }
                    else
                        GetValueFromDataObject(_Prefix, Name, _ObjectData);
                }
                catch
                {
                    LoadByPrimaryKey(Attributes.GetPrimaryKey());
                }
        }

        protected void CheckAttributes()
        {
            // Lazy load used by the setters. While UNREAD it copies the shared row into
            // Attributes. Any failure there, including a missing row, falls back to a database
            // read by the key that SetPrimaryKey or a constructor stored.
            if (_SaveState == EnumSaveState.UNREAD)
                try
                {
                    AssignDataFromObjectData(_ObjectData);
                }
                catch
                {
                    LoadByPrimaryKey(Attributes.GetPrimaryKey());
                }
        }

        /// <summary>
        /// True when the reference property is already materialized or has no ID (int.MinValue).
        /// False means GetPropertyValue still has to create the object.
        /// </summary>
        protected bool IsPropertyLoaded(BaseBusinessObject Object, int ObjectID)
        {
            CheckAttributes();
            return ((Object != null) || (ObjectID == int.MinValue));
        }

        /// <summary>
        /// True when the shared row contains a mapped table for the given property path, meaning a
        /// child object can be built from the row without a query.
        /// </summary>
        protected bool IsExistsPropertyObjectData(string PropertyName)
        {
            if (_ObjectData != null)        
                return (_ObjectData.FindTable(PropertyName)!=null);
            return false;
        }



        protected string GetThisPropertyName()
        {
            // The root object is stored as this and yields an empty path, so child paths start
            // without a leading dot.
            if (_PropertyName.CompareTo("this") == 0)
                return string.Empty;
            else
                return _PropertyName;
        }


        //------------------------------------------------


        public PropertyInfo GetPropertyInfo(string Name)
        {
            // Resolves a property of this object through the cached lookup below.
            return GetPropertyInfo(this, Name);
        }


        /// <summary>
        /// Resolves a public instance property by case-insensitive name and caches it in the core's
        /// ReflexeTable under P_, the parent's ToString() and the lower-case name. For types that
        /// do not override ToString the key holds the full type name, so one entry serves all
        /// instances of a type. Only found properties are cached, so a miss repeats the reflection
        /// each time.
        /// </summary>
        public PropertyInfo GetPropertyInfo(object ParentObject, string Name)
        {
            string hash = "P_" + ParentObject.ToString() + "_" + Name.ToLower();
            if (_BusinessCore.ReflexeTable.ContainsKey(hash))
                // nasli se properties u daneho objektu
                return (PropertyInfo)_BusinessCore.ReflexeTable[hash];
            else
            {
                PropertyInfo pInfo = ParentObject.GetType().GetProperty(Name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                if (pInfo != null)
                {
                    _BusinessCore.ReflexeTable.Add(hash, pInfo);
                }
                return pInfo;
            }
        }

        /// <summary>
        /// Builds a child object that shares this object's row. The path is this object's path plus
        /// the property name, e.g. Product.Category under a child stored as Product. The property
        /// type needs a constructor taking (core, ObjectData, path). It returns null when the row
        /// has no table for that path.
        /// </summary>
        protected BaseBusinessObject GetPropertyValue(string PropertyName, BaseBusinessObject Object)
        {
            object[] param;
            PropertyInfo pInfo = null;

			string Property = GetThisPropertyName();

            if (Property!=string.Empty)
                Property += ".";

            if (IsExistsPropertyObjectData(Property + PropertyName))
            {                
                pInfo = GetPropertyInfo(PropertyName);
                if (pInfo == null)
                    throw new EPropertyMissing(string.Format("Property {0} not exist at object {1}",PropertyName, GetType().ToString()));

                param = new object[]{_BusinessCore,_ObjectData,Property + PropertyName};
                
                Object = (BaseBusinessObject)Activator.CreateInstance(pInfo.PropertyType,param);
                return Object;
            }
            else
                return null;

        }
        /// <summary>
        /// Naplní parametr Object o vlastní instanci objektu konkrétního typu 
        /// </summary>
        /// <param name="PropertyName"></param>
        /// <param name="Object"></param>
        /// <param name="BindPropertyID"></param>
        /// <returns></returns>
        protected BaseBusinessObject GetPropertyValue(string PropertyName, BaseBusinessObject Object, int BindPropertyID)
        {
            object[] Params;

            PropertyInfo pInfo = null;
            try
            {
                // Lazily materializes a reference property, and only when the object is missing
                // and an ID is set. It builds the child from the shared row first if the row holds
                // its table. Next, for cacheable ISObject types with caching on, it takes the
                // instance from the core's container by ID. Otherwise it constructs the type with
                // (core, ID), which reads the database.
                if (Object == null && BindPropertyID != int.MinValue)
                {
                    string strPropertyName = GetThisPropertyName();
                    if (strPropertyName != string.Empty)
                        strPropertyName += ".";

                    if (IsExistsPropertyObjectData(strPropertyName + PropertyName))
                    {
                        pInfo = GetPropertyInfo(PropertyName);
                        if (pInfo == null)
                            throw new EPropertyMissing(string.Format("Property {0} not exist at object {1}", PropertyName, GetType().ToString()));

                        Params = new object[] { _BusinessCore, _ObjectData, strPropertyName + PropertyName, };

                        Object = (BaseBusinessObject)Activator.CreateInstance(pInfo.PropertyType, Params);
                        return Object;
                    }

                    // Without a row table the property is still resolved on the type, because its
                    // type drives the cache check and the constructor.
                    if(pInfo==null)
                        pInfo = this.GetType().GetProperty(PropertyName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                    bool inCache = false;
                    // inCache records that the container was consulted, so that a freshly loaded
                    // instance is added to it under the same ID key.
                    if (_BusinessCore.ISObjectCachingEnabled && pInfo.PropertyType.IsSubclassOf(typeof(ISObjectBase)) && IsCacheableISObject(pInfo.PropertyType)) {
                        Object = (BaseBusinessObject)_BusinessCore.GetObjectFromContainer(BindPropertyID.ToString(), "id", pInfo.PropertyType);
                        inCache = true;
                    }
                    
                    if (Object == null) {
                        Params = new object[] { _BusinessCore, BindPropertyID };
                        Object = (BaseBusinessObject)Activator.CreateInstance(pInfo.PropertyType, Params);
                        if (inCache)
                            _BusinessCore.AddObjectToContainer(BindPropertyID.ToString(), "id", pInfo.PropertyType, Object);
                    }
                    
                }
                return Object;
            }
            catch (TargetInvocationException tex)
            {
                // Activator wraps constructor failures in TargetInvocationException. The inner
                // exception is rewrapped with the property name, its type and this type, logged at
                // high priority and thrown.
                Exception inner = tex.InnerException == null ? (Exception)tex : tex.InnerException;
                Exception ex = new Exception("CreateInstance of property \"" + PropertyName + "\" of type \"" +
                    (pInfo != null ? pInfo.PropertyType.Name : "unknown") + "\" failed in object of type \"" + GetType().Name + "\".", inner);
                ex.Data.Add("PropertyName", PropertyName);
                ex.Data.Add("BindPropertyID", BindPropertyID);
                ex.Data.Add("this-Type", GetType().Name);
                if (pInfo != null)
                    ex.Data.Add("PropertyType", pInfo.PropertyType.FullName);
                _BusinessCore.MicroCore.WriteError(ex, (int)LogPriority.High);
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure is logged with the ID and rethrown unchanged.
                _BusinessCore.MicroCore.WriteError(ex, (int)LogPriority.High, string.Format("BindPropertyID :{0}", BindPropertyID));
                throw;
            }
        }

        /// <summary>
        /// Finds this type's config by its ConfigAttribute name or, without the attribute, by the
        /// upper-case type name. inherit is false, so a subclass does not pick up its base class's
        /// attribute.
        /// </summary>
        public virtual BusinessObjectConfig GetConfig()
        {
            string ConfigName;
            object[] attrs = GetType().GetCustomAttributes(typeof(ConfigAttribute), false);
            if (attrs.Length > 0)
                ConfigName = ((ConfigAttribute)attrs[0]).Name;
            else          
                ConfigName = GetType().Name.ToUpper();
            return (BusinessObjectConfig)_BusinessCore.Config.BusinessObjects[ConfigName];
        }
        /// <summary>
        /// Vraci konfiguraci objektu dle jeho typu (pokud je objekt nejakeho typu pouzivam static metodu)
        /// </summary>        
        public BusinessObjectConfig GetConfig(Type BussObject)
        {
            // Same lookup for another type, using this object's core.
            string ConfigName;
            object[] attrs = BussObject.GetCustomAttributes(typeof(ConfigAttribute), false);
            if (attrs.Length > 0)
                ConfigName = ((ConfigAttribute)attrs[0]).Name;
            else
                ConfigName = BussObject.Name.ToUpper();
            return (BusinessObjectConfig)_BusinessCore.Config.BusinessObjects[ConfigName];

        }
        /// <summary>
        /// Static form for callers without an instance, such as GetPrimaryKeyLabel(Type, core) and
        /// GetObjectIdentity.
        /// </summary>
        public static BusinessObjectConfig GetConfig(Type BussObject, BusinessCore core)
        {
            string ConfigName;
            object[] attrs = BussObject.GetCustomAttributes(typeof(ConfigAttribute), false); 
        
            if (attrs.Length > 0)
                ConfigName = ((ConfigAttribute)attrs[0]).Name;
            else
                ConfigName = BussObject.Name.ToUpper();

            return (BusinessObjectConfig)core.Config.BusinessObjects[ConfigName];
        }

        /// <summary>
        /// Drops cached collections whose items are of this type, so that lists are rebuilt after a
        /// change.
        /// </summary>
        protected virtual void RemoveCollectionFromCache()
        {
            BasicCollection.RemoveFromCacheBySubitemType(this.GetType().ToString(), _BusinessCore);
        }

        /// <summary>
        /// Invalidates copies that could be stale after a save or delete. It removes the container
        /// entry by primary key and, for ISObject-based objects, the uid entry. When the cache is
        /// enabled it also removes the type's cache entries and the cached collections of this
        /// type. Errors are logged, tagged with the key and rethrown, and the tracer started here
        /// is always finished.
        /// </summary>
        protected void RemoveFromCache()
        {          
            _BusinessCore.WriteTracer("RemoveFromCache", this.GetType().Name, string.Empty);
            try
            {
                try
                {
                    _BusinessCore.Container.RemoveByKeys(this.PrimaryKey.ToString(), this.GetType());
                    if (this is ISObjectBase)                        
                        _BusinessCore.Container.Remove(((this as ISObjectBase)).UniqueID, "uid", this.GetType());
                    if (_BusinessCore.Cache.Enabled) RemoveThisObjectFromCache();
                    if (_BusinessCore.Cache.Enabled) RemoveCollectionFromCache();
                }
                catch (Exception ex)
                {
                    _BusinessCore.MicroCore.WriteError(ex, (int)LogPriority.High);
                    ex.Data.Add("this.PrimeryKey", this.PrimaryKey);
                    throw;
                }
            }
            finally
            {
                _BusinessCore.FinishTracer();
            }
        }

        /// <summary>
        /// Clears every cache entry registered for this type, not only this object's. A failure
        /// gets the upper-case type name attached and is rethrown.
        /// </summary>
        protected virtual void RemoveThisObjectFromCache()
        {
            try
            {
                _BusinessCore.Cache.RemoveAllByObjectType(GetType());
            }
            catch (Exception ex)
            {
                _BusinessCore.MicroCore.WriteError(ex, (int)LogPriority.High);
                ex.Data.Add("this.GetType()", GetType().ToString().ToUpper());
                throw ex;
            }
        }

        /// <summary>
        /// Caches the raw row under $$__ plus the upper-case full type name plus _&amp;_, with the
        /// primary key as the subkey; LoadByPrimaryKey reads it back. Example: key 15 of type
        /// Shop.Product is stored under $$__SHOP.PRODUCT_&amp;_ with subkey 15.
        /// </summary>
        protected virtual void SaveDataToCache(ObjectData Data)
        {
            string objKey = this.GetType().ToString().ToUpper();

            objKey = string.Format("$$__{0}_&_", objKey);

            _BusinessCore.Cache.Add(objKey, this.Attributes.GetPrimaryKey().ToString(), (object)Data,
                0, 0, 0, 0, 0,
                OBJECTPRIORITY,
                System.DateTime.Now.AddMinutes(OBJECTCACHEDURATION));

        }

        /// <summary>
        /// Returns the cached row for a primary key, or null when none is cached or the entry is
        /// not an ObjectData. The language is not part of the key.
        /// </summary>
        protected virtual ObjectData LoadDataFromCache(int PrimaryKey)
        {
            string objKey = this.GetType().ToString().ToUpper();

            objKey = string.Format("$$__{0}_&_", objKey);

            object Data = _BusinessCore.Cache.Get(objKey, PrimaryKey.ToString(), 0, 0, 0, 0, 0);
            if (Data != null && Data is ObjectData)
                return (ObjectData)Data;
            else
                return null;
        }

        /// <summary>
        /// Records that the given foreign key values resolve to this object's primary key.
        /// </summary>
        protected void SavePrimaryKeyForForeginKeysToCache(string[] ForeignKeys, object[] ForeignKeyValues)
        {
            SavePrimaryKeyForForeginKeysToCache(ForeignKeys, ForeignKeyValues, this.Attributes.GetPrimaryKey());
        }

        /// <summary>
        /// Builds the subkey by joining name=value pairs with underscores and caches the key under
        /// it. Example: keys A and B with values 3 and 7 give A=3_B=7. LoadByForeignKeys also
        /// stores -1 here to remember that no row exists.
        /// </summary>
        protected virtual void SavePrimaryKeyForForeginKeysToCache(string[] ForeignKeys, object[] ForeignKeyValues, int id)
        {
            string objKey = this.GetType().ToString().ToUpper();

            objKey = string.Format("$$__{0}_&_", objKey);

            string searchKey = string.Empty;

            int i;
            for (i = 0; i < ForeignKeys.Length; i++)
            {
                if (searchKey != string.Empty)
                    searchKey += "_";
                searchKey += ForeignKeys[i] + "=";
                searchKey += ForeignKeyValues[i].ToString();
            }
            _BusinessCore.Cache.Add(objKey, searchKey, (object)id,
                0, 0, 0, 0, 0,
                OBJECTPRIORITY,
                System.DateTime.Now.AddMinutes(OBJECTCACHEDURATION));

        }

        /// <summary>
        /// Looks up the primary key cached for foreign key values, using the same subkey format. It
        /// returns int.MinValue on a miss and -1 for a remembered missing row.
        /// </summary>
        protected virtual int LoadPrimaryKeyForForeginKeysToCache(string[] ForeignKeys, object[] ForeignKeyValues)
        {
            string objKey = this.GetType().ToString().ToUpper();
            objKey = string.Format("$$__{0}_&_", objKey);

            string searchKey = string.Empty;

            int i;
            for (i = 0; i < ForeignKeys.Length; i++)
            {
                if (searchKey != string.Empty)
                    searchKey += "_";
                searchKey += ForeignKeys[i] + "=";
                searchKey += ForeignKeyValues[i].ToString();
            }

            object objPrimaryKey = _BusinessCore.Cache.Get(objKey, searchKey, 0, 0, 0, 0, 0);

            if (objPrimaryKey != null && objPrimaryKey is int)
                return (int)objPrimaryKey;
            else
                return int.MinValue;
        }

		/// <summary>
		/// Compares with object.Equals, so equal boxed values of different instances count as
		/// equal.
		/// </summary>
		internal bool CompareValues(string[] propertyNames, object[] PropertyValues){
			object iValue;
			// Every listed path must match its value under object.Equals through GetValue. The
			// first mismatch returns false, and empty arrays return true.
			for(int i=0;i<propertyNames.Length;i++){
				iValue = GetValue(propertyNames[i]);
				if(!object.Equals(iValue, PropertyValues[i]))
					return false;
			}
			return true;
		}
        /// <summary>
        /// Single-path form of the same check.
        /// </summary>
        internal bool CompareValue(string propertyName, object PropertyValue)
        {
            object iValue=GetValue(propertyName);
            return object.Equals(iValue, PropertyValue);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Read from Attributes without CheckAttributes, so it is available while the object is
        /// still UNREAD once a key has been set.
        /// </summary>
        public int PrimaryKey
        {
            get { return Attributes.GetPrimaryKey(); }
        }

        /// <summary>
        /// Appends a value to the row and maps the name to its index. If the name is already
        /// mapped, the value is still appended but the mapping keeps the old index.
        /// </summary>
        internal void AddConstrValue(string Constraint, object Value)
        {
            int Index = _ObjectData.Add(Value);
            if (!_ObjectData.ColumnMapping.ContainsKey(Constraint))
                _ObjectData.ColumnMapping.Add(Constraint, Index);
        }

        #endregion

        #region Methods

        //--------------------------------------------------------------------- 
        public virtual void Refresh()
        {
            // Reloads the row by primary key past the object-data cache and copies it into
            // Attributes, leaving UNCHANGED and discarding unsaved changes. The fresh row is then
            // written to the cache.
            LoadByPrimaryKey(this.PrimaryKey, false);
        }
        /// <summary>
        /// Creates another instance of the concrete type by loading it again by primary key. The
        /// type needs a public constructor taking the core and an int, and unsaved changes on this
        /// object are not carried over.
        /// </summary>
        public BaseBusinessObject Copy()
        {
            Type t = GetType();

            object[] parameters = new object[2] {_BusinessCore,this.PrimaryKey};
            return (BaseBusinessObject)Activator.CreateInstance(t,parameters);
        }
        /// <summary>
        /// Hook called before delete marking, XML import and cloning; subclasses may override it.
        /// </summary>
        public virtual void PrepareForUpdate()
        {
            if (this is ISObjectBase)
            {
                int versionID = (this as ISObjectBase).ISObject.VersionID;
            }
        }
        /// <summary>
        /// Runs before insert and update. AssignObjects first fills foreign key attributes from
        /// their linked objects. Then every primary key column tied to a foreign-key property must
        /// hold a value other than int.MinValue, or EPrimaryObjectsNotAssigned is thrown with the
        /// field name.
        /// </summary>
        protected virtual void CheckPrimaryKeyObjects()
        {
            if (_Config == null)
                _Config = GetConfig();
            AssignObjects();
            FieldInfo fInfo;
            foreach (MappedColumn mc in _Config.MappedColumns)
            {
                if (mc.IsPrimaryKey)
                {
                    if (mc.AssocPropertyByForeignKey != string.Empty)
                    {
                        fInfo = Attributes.GetType().GetField(mc.Property, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                        if ((int)fInfo.GetValue(Attributes) == int.MinValue)
                            throw new EPrimaryObjectsNotAssigned(fInfo.Name);
                    }
                }
            }
        }

        /// <summary>
        /// For each config column linked to a property, a negative attribute value means unset, and
        /// the linked object's primary key is copied in when that object exists. If the copied key
        /// is still negative, the linked object has not been saved and EPrimaryObjectsNotSaved is
        /// thrown, so linked objects must be saved first. Attribute fields named by such columns
        /// must be of type int.
        /// </summary>
        protected virtual void AssignObjects()
        {
            PropertyInfo pInfo;
            FieldInfo fInfo;
            foreach (MappedColumn mc in _Config.MappedColumns)
            {
                if (mc.AssocPropertyByForeignKey != string.Empty)
                {
                    fInfo = Attributes.GetType().GetField(mc.Property, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                    int val = (int)fInfo.GetValue(Attributes);
                    if (val < 0)
                    {
                        pInfo = GetType().GetProperty(mc.AssocPropertyByForeignKey,
                                    BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);

                        object obj = pInfo.GetValue(this, null);
                        if (obj != null)
                        {
                            fInfo.SetValue(Attributes, ((BaseBusinessObject)obj).PrimaryKey);
                            if ((int)fInfo.GetValue(Attributes) < 0) // Hodnota se nepodarilo priradit, propagujeme vyjimku
                                throw new EPrimaryObjectsNotSaved(fInfo.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prefills some values defined in config to new object on insert.  
        /// </summary>
        public virtual void PrefillValues() 
        {
            //generic implementation is not presented 
        }

        //--------------------------------------------------------------------- 

        #endregion
        #region ISaveable Members

        public object Tag { get; set; }

        public event ChangeStateHandler OnSave;

        /// <summary>
        /// Saves this object in one transaction and opens one only when none is active. Deleted
        /// states call Delete and all others call SaveAttrs, between the before and after triggers.
        /// When this call owns the transaction it commits and confirms the core's pending change
        /// records, and OnSave then fires with the key. Any exception rolls back the active
        /// transaction, even one an outer caller started, and is logged and rethrown.
        /// </summary>
        public virtual void Save(bool CheckVersion)
        {
            bool primaryTransaction = StartTransaction();
            try
            {
                Trigger_BeforeSave(CheckVersion);

                if ((SaveState == EnumSaveState.FORCEDELETED) || (SaveState == EnumSaveState.DELETED))
                    Delete(SaveState == EnumSaveState.FORCEDELETED);
                else
                    SaveAttrs(CheckVersion);

                Trigger_AfterSave(CheckVersion);

                if (primaryTransaction)
                {
                    _BusinessCore.DBEngineMod.CommitTransaction();
                    // when transaction is committed, mark the not yet confirmed changes as confirmed
                    if (_BusinessCore.ChangeObjects != null)
                        for (int i = _BusinessCore.ChangeObjects.Count - 1; i > -1; i--)
                        {
                            // Walks back from the newest change record and stops at the first
                            // confirmed one, so only records added since the last commit are
                            // marked. Example: with records 1 and 2 confirmed and 3 and 4 not, it
                            // marks 4 and 3 and stops at 2.
                            if (_BusinessCore.ChangeObjects[i].IsConfirmed)
                                break;
                            _BusinessCore.ChangeObjects[i].IsConfirmed = true;
                        }
                }
                // When this call owns the transaction the event fires after the commit; inside an
                // outer transaction it fires before that transaction commits.
                if (OnSave != null)
                    OnSave(PrimaryKey);
            }
            catch (Exception ex)
            {
                _BusinessCore.DBEngineMod.RollbackTransaction();
                _BusinessCore.MicroCore.WriteError(ex.GetBaseException(), (int)LogPriority.High);
                throw;
            }
        }

        /// <summary>
        /// Hooks around the save work. They run inside the transaction, so an exception from either
        /// one rolls the save back.
        /// </summary>
        protected virtual void Trigger_BeforeSave(bool CheckVersion) { }
        protected virtual void Trigger_AfterSave(bool CheckVersion) { }


        /// <summary>
        /// Saves without a version check.
        /// </summary>
        public void Save()
        {
            Save(false);
        }

        /// <summary>
        /// Returns true only when this call began the transaction, so a save nested in an outer
        /// transaction does not commit it.
        /// </summary>
        private bool StartTransaction()
        {
            bool Primary = false;
            if (!_BusinessCore.DBEngineMod.IsTransactionActive)
            {
                _BusinessCore.DBEngineMod.BeginTransaction();
                Primary = true;
            }
            return Primary;
        }

        /// <summary>
        /// Dispatches on the save state. INSERTED and UPDATED check and fill key objects and then
        /// run the insert or update procedure. DELETED and FORCEDELETED delete. UNCHANGED or UNREAD
        /// only clear caches. Each successful insert, update or delete sets UNCHANGED.
        /// </summary>
        protected virtual void SaveAttrs(bool CheckVersion)
        {
			_BusinessCore.WriteTracer("SaveAttrs", this.GetType().Name, string.Empty);
			try
			{
				switch (SaveState)
				{
					case EnumSaveState.INSERTED:
					{
                        CheckPrimaryKeyObjects();
					    Insert();
						break;
					}
					case EnumSaveState.UPDATED:
                    {
                        CheckPrimaryKeyObjects();        
                        Update();
						break;
					}
					case EnumSaveState.DELETED:
					{
						Delete(false);
						break;
					}
					case EnumSaveState.FORCEDELETED:
					{
						Delete(true);
						break;
					}
					default: // UNCHANGED
					{
						RemoveFromCache();
						break;
					}
				}
			}
			finally
			{
				_BusinessCore.FinishTracer();
			}
        }
        
        /// <summary>
        /// Returns the SQL name of the configured procedure for a procedure type and loads the
        /// config on first use. A missing config throws EConfigMissing; a missing procedure throws
        /// EProcedureMissing naming the type and config.
        /// </summary>
        protected string GetProcedureName(string ProcedureType)
        {
            if (_Config == null)
                _Config = GetConfig();
            if (_Config != null)
            {
                SimpleProcedure SProcedure = _Config.FindProcedureByType(ProcedureType);
                if (SProcedure != null)
                    return SProcedure.SqlName;
                else

                    throw new EProcedureMissing("Procedure for " + ProcedureType + " missing in config " + _Config.Name);
            }
            else
                throw new EConfigMissing("Config missing for  " + GetType().Name);
        }


        /// <summary>
        /// Same lookup, returning the whole procedure, whose MappedTables the loaders attach to
        /// each row they read.
        /// </summary>
        protected virtual SimpleProcedure GetProcedure(string ProcedureType)
        {
            if (_Config == null)
                _Config = GetConfig();
            if (_Config != null)
            {
                SimpleProcedure SProcedure = _Config.FindProcedureByType(ProcedureType);
                if (SProcedure != null)
                    return SProcedure;
                else
                    throw new EProcedureMissing("Procedure for " + ProcedureType + " missing in config " + _Config.Name);
            }
            else
                throw new EConfigMissing("Config missing for  " + GetType().Name);
        }

        /// <summary>
        /// Name of the identity column from the config; a null or empty name throws EConfigMissing.
        /// </summary>
        protected string GetPrimaryKeyLabel()
        {
            if (_Config == null)
                _Config = GetConfig();
            if (_Config != null)
            {
                string PkLabel = _Config.GetIdentityName();
                if (PkLabel != null && PkLabel != string.Empty)
                    return PkLabel;
                else
                    throw new EConfigMissing("Missing definition of PrimaryKey" + _Config.Name);
            }
            else
                throw new EConfigMissing("Config missing for  " + GetType().Name);
        }


        /// <summary>
        /// Lower-case form, matching the lower-case keys of the row's column mapping that
        /// SetPrimaryKey reads.
        /// </summary>
        protected string GetPrimaryKeyLabelLower()
        {
            if (_Config == null)
                _Config = GetConfig();
            if (_Config != null)
            {
                string PkLabel = _Config.GetIdentityNameLower();
                if (PkLabel != null && PkLabel != string.Empty)
                    return PkLabel;
                else
                    throw new EConfigMissing("Missing definition of PrimaryKey" + _Config.Name);
            }
            else
                throw new EConfigMissing("Config missing for  " + GetType().Name);
        }

        /// <summary>
        /// Static form that returns null when the type has no config.
        /// </summary>
        internal static string GetPrimaryKeyLabel(Type bussObject, BusinessCore core)
        {
            string result = null;
            BusinessObjectConfig cfg = GetConfig(bussObject,core);
            if (cfg != null)
                result = cfg.GetIdentityName();
            return result;
        }

        /// <summary>
        /// Tells from a row alone whether the reference under Property points at an object: the
        /// column prefix_identity of the given type must hold an int greater than zero. A missing
        /// table, DBNull or a non-int value gives false. Example: prefix man and identity
        /// intIDManufacturer read man_intidmanufacturer, where 0 or DBNull gives false and 8 gives
        /// true.
        /// </summary>
        public static bool BusinessObjectIsNotNull(ObjectData data, Type bussObject, BusinessCore core,string Property)
        {
            bool result = false;
            string prefix = FindPrefix(data, Property);
            if (prefix != null)
            {
                string fkColumn = GetPrimaryKeyLabel(bussObject, core);
                string columnName = string.Empty;
                columnName += prefix;
                                
                // An empty prefix means the root table, whose columns carry neither prefix nor
                // underscore.
                if (columnName != string.Empty)
                    columnName += "_";

                columnName += fkColumn;

                // The cast needs the column to be mapped; a missing column throws instead of
                // returning false.
                int fkid = (int)data.ColumnMapping[columnName.ToLower()];

                if (fkid >= 0)
                {
                    object val = ((ArrayList)data)[fkid];
                    if (val != null && val is int)
                        result = ((int)val) > 0;
                }
            }
            return result;
        }

        /// <summary>
        /// Setting primary key from  ObjectData
        /// </summary>
        public void SetPrimaryKey(ObjectData data)
        {
            // Stores the row and reads only this object's key from it. The state becomes UNREAD,
            // so CheckAttributes copies the rest on first use.
            _ObjectData = data;
            string LabelName = GetPrimaryKeyLabelLower();
            string tempColumnName = string.Empty;
            // The test is on _Prefix, but the column name uses its lower-case copy to match the
            // lower-case mapping keys. Example: prefix Cat and label intidcategory give
            // cat_intidcategory.
            if (!string.IsNullOrEmpty(_Prefix))
            {
                tempColumnName += this._lPrefix;
                tempColumnName += "_";
            }            
            tempColumnName += LabelName;
            int index = 0;
            try
            {                
                index = (int)data.ColumnMapping[tempColumnName];
                object o = ((ArrayList)data)[index];                
                // A DBNull key means the row holds no object at this position. EPrimaryKeyIsNull
                // is passed on unwrapped, so callers can tell it apart from a broken mapping.
                if (!(o is int) && (o == DBNull.Value))
                    throw new EPrimaryKeyIsNull();

                int tempInt;
                // Non-int key values, such as long or decimal, are converted; a value outside the
                // int range throws and ends in the general catch below.
                if (o is int)
                    tempInt = (int)o;
                else
                    tempInt = Convert.ToInt32(o);
                Attributes.SetPrimaryKey(tempInt);
                _SaveState = EnumSaveState.UNREAD;
                _ErrorOnDataLoaded = false;
            }
            catch(EPrimaryKeyIsNull ex)
            {                
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a missing key column, is logged with the prefix,
                // label and mapped tables and rethrown as EAttributesMissing carrying the index
                // tried.
                string strData = string.Empty;
                if (_ObjectData != null && _ObjectData.Tables != null)
                    strData = data.TablesToStr();
                string strLog = string.Format("prefix:{0}; label:{1};tables:{2}", _Prefix, LabelName,strData);
                _BusinessCore.MicroCore.WriteError(ex, (int)LogPriority.High, GetType().ToString(), strLog);
                EAttributesMissing eAttribMiss = new EAttributesMissing("Missing PrimaryKey in RecordSet", ex);
                eAttribMiss.Data.Add("index", index);
                if (((ArrayList)data)[index] != null)
                    eAttribMiss.Data.Add("data[index]", ((ArrayList)data)[index].ToString());
                throw eAttribMiss;
            }
        }


        /// <summary>
        /// Sends Attributes with the insert columns to the INSERT procedure. A result other than
        /// FINISHED throws with the procedure and result attached; success sets UNCHANGED and
        /// clears caches.
        /// </summary>
        private void Insert()
        {
            BaseData Data = AssignDataToMicroCore();
            BaseModule Module = Get_Module();
            List<MappedColumn> MappedList = CreateInsertMappedList();

            string strProcedureName = GetProcedureName(EnumProcedureTypes.INSERT.ToString());
            RESULT_STATE Result = Module.CreateObjectRequest(Data, MappedList, strProcedureName);
            
            if (Result != RESULT_STATE.FINISHED)
            {
                Exception ex = _BusinessCore.GetExceptionByResult(Result, Module.LastException);
                ex.Data.Add("procedure", strProcedureName);
                ex.Data.Add("result", Result.ToString());
                throw ex;
            }


            _SaveState = EnumSaveState.UNCHANGED;
            RemoveFromCache();
        }


        /// <summary>
        /// Same flow as Insert, using the UPDATE procedure and the update columns.
        /// </summary>
        protected virtual void Update()
        {
            BaseData Data = AssignDataToMicroCore();
            BaseModule Module = Get_Module();
            List<MappedColumn> MappedList = CreateUpdateMappedList();
            string strProcedureName = GetProcedureName(EnumProcedureTypes.UPDATE.ToString());
            RESULT_STATE Result = Module.UpdateObjectRequest(Data, MappedList, strProcedureName);

            if (Result != RESULT_STATE.FINISHED)
            {
                Exception ex = _BusinessCore.GetExceptionByResult(Result, Module.LastException);
                ex.Data.Add("procedure", strProcedureName);
                ex.Data.Add("result", Result.ToString());
                throw ex;
            }

            _SaveState = EnumSaveState.UNCHANGED;
            RemoveFromCache();
        }

        /// <summary>
        /// Insert columns are the config columns enabled for insert, leaving out the identity
        /// column.
        /// </summary>
        protected virtual List<MappedColumn> CreateInsertMappedList()
        {
            List<MappedColumn> List = new List<MappedColumn>();
            BusinessObjectConfig boCfg = GetConfig();
            if (boCfg != null)
            {
                for (int i = 0; i < boCfg.MappedColumns.Count; i++)
                    if ((!boCfg.MappedColumns[i].IsIdentity) && (boCfg.MappedColumns[i].InsertEnabled))
                        List.Add(boCfg.MappedColumns[i]);
                return List;
            }
            else
                throw new EConfigMissing("Missing config for " + GetType().Name);
        }

        /// <summary>
        /// Builds the ISObject part of a child property from the shared row by looking under
        /// Property.ISObject, or ISObject at the root, for the external ID column. If the value is
        /// present it returns a new ISObject over the row; if it is DBNull it sets IsNull. If the
        /// row lacks the table or column it returns null with IsNull false, which callers read as
        /// not present in the row.
        /// </summary>
        internal ISObject CreateISObject(string Property, out bool IsNull)
        {
            // pokud je ISObject.EXternalID is Null, nejedna se o chybu, ale vraci se NULL
            ISObject Obj = null;
            IsNull = false;
            string Column = "strExternalID";

            if (Property != "ISObject")
                Property += ".ISObject";

            if (_ObjectData != null)
            {
                MappedTable mTable = _ObjectData.FindTable(Property);
                if (mTable != null)
                {
                    // Example: prefix cat gives the key cat_strexternalid, and the root table
                    // gives strexternalid.
                    Column = mTable.Prefix == string.Empty ? Column.ToLower() : (mTable.Prefix + "_" + Column).ToLower();
                    if (_ObjectData.ColumnMapping.Contains(Column))
                    {                        
                        object obj = ((ArrayList)_ObjectData)[(int)_ObjectData.ColumnMapping[Column]];
                        if (obj == DBNull.Value)                        
                            IsNull = true;                        
                        else
                            Obj = new ISObject(_BusinessCore, _ObjectData, mTable.Property);                        
                    }
                }
            }
            return Obj;
        }

        /// <summary>
        /// Reads the external ID of a child's ISObject from the shared row, using the same path and
        /// column rules; null when the table or column is absent.
        /// </summary>
        internal string ReadIExternalIDFromRecordSet(string Property)
        {            
            string Column = "strExternalID";

            if (Property != "ISObject")
                Property += ".ISObject";

            if (_ObjectData != null)
            {
                MappedTable mTable = _ObjectData.FindTable(Property);
                if (mTable != null)
                {
                    Column = mTable.Prefix == string.Empty ? Column.ToLower() : (mTable.Prefix + "_" + Column).ToLower();
                    if (_ObjectData.ColumnMapping.Contains(Column))
                    {                        
                        return (string)((ArrayList)_ObjectData)[(int)_ObjectData.ColumnMapping[Column]];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Update columns are those enabled for update plus the identity column, so the update
        /// procedure always receives the key.
        /// </summary>
        protected virtual List<MappedColumn> CreateUpdateMappedList()
        {
            List<MappedColumn> List = new List<MappedColumn>();
            BusinessObjectConfig boCfg = GetConfig();
            if (boCfg != null)
            {
                for (int i = 0; i < boCfg.MappedColumns.Count; i++)
                    if ((boCfg.MappedColumns[i].UpdateEnabled) || (boCfg.MappedColumns[i].IsIdentity))
                        List.Add(boCfg.MappedColumns[i]);
                return List;
            }
            else
                throw new EConfigMissing("Missing config for " + GetType().Name);
        }

        /// <summary>
        /// Runs the DELETE procedure with the key, its column name and the force flag. On success
        /// the core's event listener, when enabled, gets the key and table, the state becomes
        /// UNCHANGED and caches are cleared. On failure it throws with the procedure, key label and
        /// result attached and leaves the state unchanged.
        /// </summary>
        protected virtual void Delete(bool ForceDelete)
        {            
            BaseModule Module = Get_Module();
            string strProcedureName = GetProcedureName(EnumProcedureTypes.DELETE.ToString());
            string strPrimaryKeyLabel = GetPrimaryKeyLabel();
            RESULT_STATE result = Module.DeleteObjectRequest(Attributes.GetPrimaryKey(), ForceDelete, strProcedureName, strPrimaryKeyLabel);
            if (result == RESULT_STATE.FINISHED)
            {
                if (_BusinessCore.EventListenerEnabled) 
                    _BusinessCore.EventListener.OnDeleteItem(PrimaryKey, GetConfig().SqlTable);
                _SaveState = EnumSaveState.UNCHANGED;
                RemoveFromCache();
            }
            else
            {
                Exception ex = _BusinessCore.GetExceptionByResult(result, Module.LastException);
                ex.Data.Add("procedure", strProcedureName);
                ex.Data.Add("primaryKeyLabel", strPrimaryKeyLabel);
                ex.Data.Add("result", result.ToString());
                throw ex;
            }
        }


        /// <summary>
        /// Default load: the primary key procedure, with the cache.
        /// </summary>
        protected void LoadByPrimaryKey(int PrimaryKey)
        {
            LoadByPrimaryKey(PrimaryKey, true);            
        }

        /// <summary>
        /// Default procedure with optional cache use; Refresh passes false.
        /// </summary>
        protected void LoadByPrimaryKey(int PrimaryKey, bool useCache)
        {
            LoadByPrimaryKey(PrimaryKey, EnumProcedureTypes.READBYPRIMARYKEY.ToString(), useCache);
        }

        protected void LoadByPrimaryKey(int PrimaryKey, string ProcedureName)
        {
            LoadByPrimaryKey(PrimaryKey, ProcedureName, true);
        }

        /// <summary>
        /// Core loader. A cache hit reuses the cached row. A miss runs the procedure, attaches the
        /// procedure's mapped tables to the new row and caches it. Both paths set the root prefix
        /// and copy the row into Attributes, which leaves UNCHANGED. A failed read throws with the
        /// key, procedure names, key label, result and type attached.
        /// </summary>
        protected void LoadByPrimaryKey(int PrimaryKey, string ProcedureName, bool useCache)
        {            
            RESULT_STATE Result;
            // BaseData carries Attributes, so the module can fill the row for this object.
            BaseData Data = AssignDataToMicroCore();
            if (useCache)               
                Data.Data = LoadDataFromCache(PrimaryKey);
            else
                Data.Data = null;
            if (Data.Data == null)
            {
                BaseModule Module = Get_Module();
                SimpleProcedure SProcedure = GetProcedure(ProcedureName);
                string PrimaryKeyLabel = GetPrimaryKeyLabel();
                Result = Module.ReadObjectRequest(PrimaryKey, ref Data, SProcedure.SqlName, PrimaryKeyLabel);
                if (Result != RESULT_STATE.FINISHED)
                {
                    Exception ex = _BusinessCore.GetExceptionByResult(Result, Module.LastException);
                    ex.Data.Add("PrimaryKey", PrimaryKey);
                    ex.Data.Add("ProcedureName", ProcedureName);
                    if (SProcedure.SqlName != ProcedureName)
                        ex.Data.Add("procedure.SqlName", SProcedure.SqlName);
                    ex.Data.Add("PrimaryKeyLabel", PrimaryKeyLabel);
                    ex.Data.Add("result", Result.ToString());
                    ex.Data.Add("this-Type", GetType().Name);
                    throw ex;
                }

                // Tables must be set before GetDataPrefix, which searches them for the root entry;
                // child objects built over the row rely on them too.
                Data.Data.Tables = SProcedure.MappedTables;
                _ObjectData = Data.Data;
                _Prefix = GetDataPrefix(Data);
                _lPrefix = _Prefix.ToLower();
                AssignDataFromObjectData(Data.Data);
                SaveDataToCache(_ObjectData);
            }
            else
            {
                // A cached row already carries the tables attached when it was first read.
                _ObjectData = Data.Data;
                _Prefix = GetDataPrefix(Data);
                _lPrefix = _Prefix.ToLower();
                AssignDataFromObjectData(Data.Data);
            }
        }

        /// <summary>
        /// Does not read the object-data cache, whose key holds no language, so the row comes from
        /// the database in the requested language; the row read is still saved under that key.
        /// </summary>
        protected void LoadByPrimaryKey(int PrimaryKey, string ProcedureName, Language inLanguage)
        {
            // Reads in the requested language and passes the core's default language ID along with
            // it. The procedure must exist in the config, because GetProcedure throws otherwise.
            SimpleProcedure SProcedure = GetProcedure(ProcedureName);
            if (SProcedure != null)
            {
                RESULT_STATE Result;
                BaseData Data = AssignDataToMicroCore();
                Data.Data = null;
                if (Data.Data == null)
                {
                    BaseModule Module = Get_Module();
                    if (SProcedure == null)
                        SProcedure = GetProcedure(EnumProcedureTypes.READBYPRIMARYKEY.ToString());
                    string PrimaryKeyLabel = GetPrimaryKeyLabel();
                    // The module receives the language's primary key and the default language ID.
                    Result = Module.ReadObjectRequestWithLang(PrimaryKey, ref Data, SProcedure.SqlName, PrimaryKeyLabel, inLanguage.PrimaryKey, _BusinessCore.GetDefaultLanguageID());
                    if (Result != RESULT_STATE.FINISHED)
                    {
                        Exception ex = _BusinessCore.GetExceptionByResult(Result, Module.LastException);
                        ex.Data.Add("PrimaryKey", PrimaryKey);
                        ex.Data.Add("ProcedureName", ProcedureName);
                        if (inLanguage != null)
                            ex.Data.Add("inLanguage.IDLanguage", inLanguage.IDLanguage);
                        if (SProcedure.SqlName != ProcedureName)
                            ex.Data.Add("procedure.SqlName", SProcedure.SqlName);
                        ex.Data.Add("PrimaryKeyLabel", PrimaryKeyLabel);
                        ex.Data.Add("result", Result.ToString());
                        throw ex;
                    }

                    Data.Data.Tables = SProcedure.MappedTables;
                    _ObjectData = Data.Data;
                    _Prefix = GetDataPrefix(Data);
                    _lPrefix = _Prefix.ToLower();
                    AssignDataFromObjectData(Data.Data);
                    SaveDataToCache(_ObjectData);
                }
                else
                {
                    _ObjectData = Data.Data;
                    _Prefix = GetDataPrefix(Data);
                    _lPrefix = _Prefix.ToLower();
                    AssignDataFromObjectData(Data.Data);
                }
            }
        }

        /// <summary>
        /// Loads the object identified by foreign key values, asking the foreign-key cache first. A
        /// cached -1 means an earlier read found nothing and throws DBITEMNOTEXISTS without a
        /// query. A real key goes to LoadByPrimaryKey. On a miss (int.MinValue) the foreign keys
        /// procedure runs: not found is remembered as -1 before throwing, and a found row gets its
        /// tables, prefix and key set and is cached by key and by the foreign key values.
        /// </summary>
        protected void LoadByForeignKeys(string[] ForeignKeys, object[] ForeignKeyValues)
        {
            RESULT_STATE Result;
            BaseData Data = AssignDataToMicroCore();
            int PrimaryKey = LoadPrimaryKeyForForeginKeysToCache(ForeignKeys, ForeignKeyValues);
            if (PrimaryKey == -1)
            {
                Exception notExists = _BusinessCore.GetExceptionByResult(RESULT_STATE.DBITEMNOTEXISTS, null);
                notExists.Data.Add("PrimaryKey", PrimaryKey);
                notExists.Data.Add("ForeignKeys", ForeignKeys);
                throw notExists;
            }
            if (PrimaryKey == int.MinValue)
            {
                BaseModule Module = Get_Module();
                SimpleProcedure SProcedure = GetProcedure(EnumProcedureTypes.READBYFOREIGNKEYS.ToString());
                Result = Module.ReadObjectRequest(ForeignKeys, ForeignKeyValues, ref Data, SProcedure.SqlName);
                if (Result != RESULT_STATE.FINISHED)
                {
                    if (Result == RESULT_STATE.DBITEMNOTEXISTS)
                    {
                        SavePrimaryKeyForForeginKeysToCache(ForeignKeys, ForeignKeyValues, -1);
                    }
                    
                    Exception ex = _BusinessCore.GetExceptionByResult(Result, Module.LastException);
                    ex.Data.Add("procedure.SqlName", SProcedure.SqlName);
                    ex.Data.Add("PrimaryKey", PrimaryKey);
                    ex.Data.Add("ForeignKeys", ForeignKeys);
                    ex.Data.Add("result", Result.ToString());
                    throw ex;
                }

                Data.Data.Tables = SProcedure.MappedTables;
                _Prefix = GetDataPrefix(Data);
                _lPrefix = _Prefix.ToLower();
                // SetPrimaryKey stores the row in _ObjectData, so the cache write below uses the
                // new row; attributes stay UNREAD until first use.
                SetPrimaryKey(Data.Data);

                SaveDataToCache(_ObjectData);
                SavePrimaryKeyForForeginKeysToCache(ForeignKeys, ForeignKeyValues);
            }
            else            
            {
                LoadByPrimaryKey(PrimaryKey);
            }
        }

        /// <summary>
        /// Vykona posledni stav objektu ( pouzitim SaveState )
        /// </summary>
        public virtual bool SignedAsDeleted(bool ForceDelete)
        {
            // Only marks the object, and the delete runs on the next Save. This base form always
            // returns true.
            PrepareForUpdate();
            if (ForceDelete)
                _SaveState = EnumSaveState.FORCEDELETED;
            else
                _SaveState = EnumSaveState.DELETED;
            return true;
        }


        /// <summary>
        /// Undoes a delete mark by setting UNCHANGED, not the state held before marking, so an
        /// object that was INSERTED or UPDATED before the mark saves nothing after the reset.
        /// </summary>
        public void ResetDeleted()
        {
            if ((this._SaveState == EnumSaveState.FORCEDELETED)
                || (this._SaveState == EnumSaveState.DELETED))
                this._SaveState = EnumSaveState.UNCHANGED;
        }

        #endregion
        #region get_module

        /// <summary>
        /// Module that runs this object's procedures; subclasses may supply another one.
        /// </summary>
        protected virtual BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Bases.BaseModule;
        }

        #endregion
        #region Assign data

        /// <summary>
        /// Takes a row delivered by the module, together with its language ID, clears the load
        /// error flag and copies the row into Attributes.
        /// </summary>
        protected void AssignDataFromMicroCore(BaseData inData)
        {
            _ErrorOnDataLoaded = false;
            _ObjectData = inData.Data;
            _ObjectDataLang = inData.IDLanguage;
            _Prefix = GetDataPrefix(inData);
            _lPrefix = _Prefix.ToLower();            
            AssignDataFromObjectData(inData.Data);
        }

        /// <summary>
        /// Returns the prefix of the first table mapped to the root (property this or empty), or an
        /// empty string when there is none. Tables must be set.
        /// </summary>
        protected static string GetDataPrefix(BaseData inData)
        {
            string result = "";
            for (int i = 0; i < inData.Data.Tables.Count; i++)
            {
                if (inData.Data.Tables[i].Property.CompareTo("this") == 0 || inData.Data.Tables[i].Property.CompareTo(string.Empty) == 0)
                {
                    result = inData.Data.Tables[i].Prefix;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Wraps the current Attributes object for the module; reads fill it and writes take their
        /// values from it.
        /// </summary>
        protected BaseData AssignDataToMicroCore()
        {
            BaseData inBaseData = new BaseData();
			inBaseData.Attributes = Attributes;
            return inBaseData;
        }

        /// <summary>
        /// Copies a single field from the row. It finds the public Attributes field by
        /// case-insensitive name, then its config column, then the value at prefix_column. A field
        /// without a config column, or a column missing from the row, sets the load error flag, so
        /// later reads keep using this path, and throws EAttributesMissing.
        /// </summary>
        private void GetValueFromDataObject(string prefix, string property, ObjectData data)
        {
            Type AttributesType = Attributes.GetType();

            FieldInfo fInfo = AttributesType.GetField(property, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            if (fInfo == null)
                throw new EConfigMissing(string.Format("Missing definition of field {0}", property));

            if (_Config == null)
                _Config = GetConfig();
            if (_Config == null)
                throw new EConfigMissing("Missing definition of PrimaryKey" + _Config.Name);

            MappedColumn mCol = _Config.FindColumn(property);
            if (mCol == null)
            {
                _ErrorOnDataLoaded = true;
                throw new EAttributesMissing("Missing " + property + "Attribute in Config File. MappedColumn not found");
            }

            try
            {
                string tempStr = prefix == string.Empty ? prefix : prefix + "_";
                int index = (int)data.ColumnMapping[(tempStr + mCol.Name).ToLower()];
                SetAttributeValue(fInfo, ((ArrayList)data)[index]);
            }
            catch (Exception ex)
            {
                _BusinessCore.MicroCore.WriteError(ex, (int)LogPriority.High);
                _ErrorOnDataLoaded = true;
                throw new EAttributesMissing("Missing " + property + "Attribute in RecordSet", ex);
            }
        }

        /// <summary>
        /// Lists the fields that AssignDataFromObjectData copies. An override can return
        /// EnhFieldInfo wrappers whose lower-case names are computed only once.
        /// </summary>
        protected virtual IEnumerable<FieldInfo> GetAttributeFields()
        {
            Type AttributesType = Attributes.GetType();
            return AttributesType.GetFields();
        }
        /// <summary>
        /// Vraci index sloupce v tabulce odpovidajici danemu atributu; pokud se zjisti, ze atribut nebyl v datech nalezen zkusi se vytazit data z objektu;
        /// </summary>
        internal static Int32 GetAttributeColumnIndex(BusinessObjectConfig confg, ObjectData inObjectData, String ParentPropertyName, String attributeName)
        {
            // Finds a column index and memoizes it in the row's own mapping. The key * plus
            // optional parent path plus attribute name is tried first. On a miss, the config
            // column's lower-case name is looked up under the parent prefix and the result is
            // stored under the * key. Example: parent Cat and attribute Name try *cat_name, then
            // cat_ plus the config column name, such as cat_strname.
            Int32 result = -1;
            MappedColumn mCol = null;
            object val = null;
            string tempStr = string.Empty;            
            String attrName = attributeName.ToLower();
            String fullAttrName;
            Boolean hasParent = false;
            String parentProp = string.Empty;
            if (ParentPropertyName != null)
                parentProp = ParentPropertyName.ToLower();

            if (!String.IsNullOrEmpty(parentProp))
            {
                tempStr = parentProp + "_";
                hasParent = true;
             }
            
            fullAttrName = "*" + tempStr + attrName;

            val = inObjectData.ColumnMapping[fullAttrName];

            if (val == null)
            {
                mCol = confg.FindLowercaseColumn(attrName);
                if (mCol == null)
                {
                    throw new EAttributesMissing("Missing " + attributeName + " Attribute in Config File");
                }
                string tstr;
                if (hasParent)
                    tstr = tempStr + mCol.LName;
                else
                    tstr = mCol.LName;
                val = inObjectData.ColumnMapping[tstr];

                // An index of -1 is not memoized, so such a column is looked up again each time;
                // an unknown column returns -1.
                if (val != null && (int)val != -1)
                    inObjectData.ColumnMapping.Add(fullAttrName, val);                
            }           
            if (val != null && val is int)
                result = (int)val;

            return result;
        }


        /// <summary>
        /// Copies every attribute field from the row. Each field tries the memo key * plus prefix_
        /// plus lower-case name, then the config column name under the prefix, and memoizes hits.
        /// An optional column missing from the row gets the null default. A missing required column
        /// or a conversion error sets the load error flag and throws EAttributesMissing with row
        /// details. Success sets UNCHANGED, which ends lazy loading.
        /// </summary>
        protected virtual void AssignDataFromObjectData(ObjectData inObjectData)
        {

            string tempStr = string.Empty;            
            String str = string.Empty;
            String name = string.Empty;
            Type type = null;
            IEnumerable<FieldInfo> fieldItr = GetAttributeFields();

            // Falls back to the public fields when an override returns null.
            if (fieldItr == null)
            {
                type = Attributes.GetType();
                fieldItr = type.GetFields();
            }

            int ind = -1;
            //---
            int fieldsCount = 0;
            if (fieldItr is FieldInfo[])
                fieldsCount = (fieldItr as FieldInfo[]).Length - 1;
            // This object's columns are addressed by its lower-case prefix plus an underscore,
            // e.g. cat_ for prefix cat, and bare at the root.
            tempStr = _lPrefix;

            Boolean hasPrefix = false;
            if (tempStr != string.Empty)
            {
                tempStr += "_";
                hasPrefix = true;
            }

            BusinessObjectConfig confg = null;
            
            foreach (FieldInfo fieldInfo in fieldItr)
            {
               
                name = fieldInfo.Name;
                FieldInfo sourceInf = fieldInfo;
                String lname;
                // Wrapped fields supply a precomputed lower-case name and the real field to write
                // through.
                if (fieldInfo is EnhFieldInfo)
                {
                    lname = (fieldInfo as EnhFieldInfo).LName;
                    sourceInf = (fieldInfo as EnhFieldInfo).Source;
                }
                else
                    lname = name.ToLower();
                MappedColumn mCol = null;
                
                object val = null;

                str = "*" + tempStr + lname;

                val = inObjectData.ColumnMapping[str];

                if (val == null)
                {
                    if (confg == null)
                    {
                        confg = GetConfig();
                    }
                    // The config is looked up at most once per call, and only when a memo miss
                    // needs it.
                    mCol = confg.FindLowercaseColumn(lname);

                    if (mCol == null)
                    {
                        _ErrorOnDataLoaded = true;
                        throw new EAttributesMissing("Missing " + name + " Attribute in Config File");
                    }                    
                    string tstr;
                    if (hasPrefix)
                        tstr = tempStr + mCol.LName;
                    else
                        tstr = mCol.LName;

                    val = inObjectData.ColumnMapping[tstr];

                    // Hits are remembered under the * key, so later objects built over the same
                    // row skip the config lookup.
                    if (val != null && (int)val != -1)
                        inObjectData.ColumnMapping.Add(str, val);
                }

                try
                {
                    if (val != null)
                        ind = (int)val;
                    else
                    {
                        System.Diagnostics.Debug.Assert(mCol != null, "Chyba: mCol je prazdny");

                        // An optional column absent from the row counts as null, so the field gets
                        // its null default instead of failing.
                        if (mCol.IsOptional)
                            ind = -1;
                        else
                        {
                            if (this is ISObject)
                                throw new Exception(string.Format("ColumnMapping does not contain {0} in isobject query: [{1}]",tempStr + mCol.Name, inObjectData.TablesToStr()));
                            else
                                throw new Exception(string.Format("ColumnMapping does not contain {0} in object {1}", tempStr + mCol.Name, GetType().Name));
                        }
                    }

                    // An index of -1 in the mapping is treated like a missing value.
                    if (ind != -1)
                    {
                        object o = null;
                        o = ((ArrayList)inObjectData)[ind];
                        SetAttributeValue(sourceInf, o);
                    }
                    else
                    {
                        SetAttributeValue(sourceInf, null);
                    }
                }
                catch (Exception ex)
                {
                    _BusinessCore.MicroCore.WriteError(ex, (int)LogPriority.High);
                    _ErrorOnDataLoaded = true;

                    string info = string.Format("fields:{0}; mappings:{1}; columns:{2}", inObjectData.Count, inObjectData.ColumnMapping.Count, inObjectData.ColumnsToStr());

                    EAttributesMissing eAttribMiss = new EAttributesMissing("Missing " + name + "Attribute in RecordSet For Object " + GetType().ToString() + " (" + inObjectData.TablesToStr() + ")\n"+info);
                    _BusinessCore.MicroCore.WriteError(eAttribMiss, (int)LogPriority.High);
                    throw eAttribMiss;
                }

            }
            _SaveState = EnumSaveState.UNCHANGED;
        }

        #endregion

        #region Compare

        /// <summary>
        /// Two objects are equal when they are the same instance, or are of exactly the same type
        /// with the same primary key. A compared key of int.MinValue (not saved) never matches.
        /// </summary>
        public virtual bool Compare(BaseBusinessObject CompareObject)
        {
            if (CompareObject == this)
                return true;

            if (CompareObject == null)
                return false;

            if (CompareObject.GetType() != GetType())
                return false;

            else
            {
                if (CompareObject.PrimaryKey != int.MinValue)
                {
                    if (CompareObject.PrimaryKey == this.PrimaryKey)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fills foreign key attributes from linked objects, then checks that key columns tied to
        /// them are set, throwing EPrimaryObjectsNotAssigned otherwise.
        /// </summary>
        protected virtual void ComparePrimaryKeyObjects(BaseBusinessObject CompareObject)
        {
            if (_Config == null)
                _Config = GetConfig();
            AssignObjects();
            FieldInfo fInfo;
            foreach (MappedColumn mc in _Config.MappedColumns)
            {
                if (mc.IsPrimaryKey)
                {
                    if (mc.AssocPropertyByForeignKey != string.Empty)
                    {
                        fInfo = Attributes.GetType().GetField(mc.Property, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                        if ((int)fInfo.GetValue(Attributes) == int.MinValue)
                            throw new EPrimaryObjectsNotAssigned(fInfo.Name);
                    }
                }
            }
        }

        #endregion

        #region public SetValue GetValue

        /// <summary>
        /// Writes one row value into an Attributes field. Null or DBNull becomes the field type's
        /// null marker: int.MinValue for int, 0 for short, DBEngine.DATETIME_NULL_VALUE for
        /// DateTime, an empty string for string and null for bool?; fields of other types keep
        /// their value. Non-null values are wrapped for bool?, or converted with Convert.ChangeType
        /// when the types differ, e.g. a long 42 into an int field gives 42, while an out-of-range
        /// value throws.
        /// </summary>
        protected virtual void SetAttributeValue(FieldInfo fInfo, object colData)
        {
            // The int and string tests skip the DBNull comparison for the most common non-null
            // values.
            if (colData == null || (!(colData is int) && !(colData is string) && colData == DBNull.Value))
            {                
                switch (Type.GetTypeCode(fInfo.FieldType))
                {
                    case TypeCode.Int32: 
                        fInfo.SetValue(Attributes, int.MinValue);                        
                        break;
                    case TypeCode.Int16:                        
                        fInfo.SetValue(Attributes, (short)0);
                        break;                        
                    case TypeCode.DateTime:                     
                        fInfo.SetValue(Attributes, DBEngine.DATETIME_NULL_VALUE);
                        break;
                    case TypeCode.String: 
                        fInfo.SetValue(Attributes, string.Empty);
                        break;
                    default:
                        if(fInfo.FieldType == typeof(bool?))
                        {
                            fInfo.SetValue(Attributes,null);
                        }
                        break;
                }
            }
            else
            {
                
                if (fInfo.FieldType == typeof(bool?))
                {
                    // A bool? field expects the column to hold a bool; the unboxing cast fails for
                    // other types.
                    bool? tempVal = new bool?((bool)colData);
                    fInfo.SetValue(Attributes, tempVal);
                }
                else
                {
                    object tempVal = colData;
                    if (colData.GetType() != fInfo.FieldType)
                    {
                        tempVal = Convert.ChangeType(colData, fInfo.FieldType);
                    }
                    fInfo.SetValue(Attributes, tempVal);
                }
            }
        }

        /// <summary>
        /// Sets a dotted path such as Address.City. Each segment except the last is read to reach
        /// the owner, which must not be null, or EObjectIsNull is thrown. The last segment is set
        /// through its public setter by reflection, so setter logic and save-state tracking apply.
        /// </summary>
        public virtual void SetValue(String Name, Object NewValue)
        {
            
            string[] List = Name.Split(new Char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            string strName = string.Empty;
            object parentObject = this;
            PropertyInfo pInfo = null;
            object currObject = null;
            for (int i = 0; i < List.Length; i++)
            {
                strName = List[i].Trim();
                pInfo = GetPropertyInfo(strName);                
                if (i == List.Length - 1)
                {
                    if (parentObject != null)
                    {
                        SetPInfoValue(GetPropertyInfo(parentObject, strName), parentObject, NewValue, null);
                    }
                }
                else
                {
                    if (GetPropertyInfo(parentObject, strName) != null)
                        currObject = GetObject(parentObject, strName);                    

                    if (currObject == null)
                        throw new EObjectIsNull(strName);
                    parentObject = currObject;
                }
            }
        }

        /// <summary>
        /// Reads a dotted path one segment at a time. A missing property or a null along the way
        /// ends the walk and returns null, so callers cannot tell the two apart. Getters run
        /// normally, so reading a reference may load it from the database. Evaluations slower than
        /// 100 ms are logged.
        /// </summary>
        public virtual object GetValue(String Name)
        {
            DateTime start = DateTime.Now;
            string[] List = Name.Split(new Char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            string strName = string.Empty;
            object parentObject = this;
            object currObject = null;
            for (int i = 0; i < List.Length; i++)
            {
                strName = List[i].Trim();
                if(GetPropertyInfo(parentObject, strName) != null)
                    currObject = GetObject(parentObject, strName);
                else
                    currObject = null;

                if (currObject == null)                
                    break;                
                parentObject = currObject;
            }
            TimeSpan timeNeeded = DateTime.Now - start;
            if (timeNeeded.TotalMilliseconds > 100)
                LogEvaluateTag(Name,timeNeeded.TotalMilliseconds);
            return currObject;
        }
        /// <summary>
        /// Nacte objekt popisujici property Name
        /// </summary>
        public PropertyInfo GetPropertyInfoEx(String Name)
        {
            // Resolves a dotted path on types alone, without instances or the reflection cache; a
            // missing segment returns null.
            string[] List = Name.Split(new Char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            string strName = string.Empty;
            Type parentObjectType = GetType();
            PropertyInfo pInfo = null;            
            for (int i = 0; i < List.Length; i++)
            {
                strName = List[i].Trim();
                pInfo = GetPropertyInfoEx(parentObjectType, List[i]);
                
                if (pInfo == null)
                    break;
                parentObjectType = pInfo.PropertyType;
            }            
            return pInfo;
        }

        /// <summary>
        /// Z typu objektu ParentObject nacte objekt popisujici property Name
        /// </summary>
        public PropertyInfo GetPropertyInfoEx(Type ParentObject, String Name)
        {
            // Case-insensitive lookup of a public instance property; null when absent.
            return ParentObject.GetProperty(Name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
        }

        /// <summary>
        /// Writes an information message to the default log with the path, the elapsed milliseconds
        /// and the session's account.
        /// </summary>
        private void LogEvaluateTag(string Name, double msec)
        {
            MessageLogRequest mrg = new MessageLogRequest(LOG_PRIORITY_OF_TAG, "Function GetValue: " + Name + " : total time:" + msec.ToString());
            {
                mrg.LogFileID = LogFileIdentifier.DefaultLog;
                mrg.RequestType = LogRequestType.Information;
                mrg.UserID = _BusinessCore.UserSession.IDAccount;
            }
            _BusinessCore.LogModule.WriteMessage(mrg);
        }
        /// <summary>
        /// Ziska Typ property Name z typu parentObject
        /// </summary>
        public static Type GetPropertyType(Type parentType, string Name)
        {
            // Static path walk over types that throws EPropertyNotFound, carrying the type and
            // segment, for a missing segment; GetPropertyTypeEx returns null instead.
            string[] List = Name.Split(new Char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            string strName = string.Empty;
            
            Type type = null;
            for (int i = 0; i < List.Length; i++)
            {
                strName = List[i].Trim();
                type = GetPropertyTypeIn(parentType, strName);

                if (type == null)
                    break;
                parentType = type;
            }
            return type;
        }

        /// <summary>
        /// Ziska Typ property Name z typu parentObject
        /// </summary>
        public static Type GetPropertyTypeEx(Type parentType, string Name)
        {
            // Null-returning counterpart of GetPropertyType.
            string[] List = Name.Split(new Char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            string strName = string.Empty;

            Type type = null;
            for (int i = 0; i < List.Length; i++)
            {
                strName = List[i].Trim();
                type = GetPropertyTypeInEx(parentType, strName);

                if (type == null)
                    break;
                parentType = type;
            }
            return type;
        }

        private static Type GetPropertyTypeInEx(Type ParentType, string Name)
        {
            Type result = null;
            PropertyInfo pInfo = ParentType.GetProperty(Name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            if (pInfo != null)
                result = pInfo.PropertyType;
            else
                result = null;
            return result;
        }

        private static Type GetPropertyTypeIn(Type ParentType, string Name)
        {
            Type result = null;
            PropertyInfo pInfo = ParentType.GetProperty(Name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            if (pInfo != null)
                result = pInfo.PropertyType;
            else
            {
                EPropertyNotFound ex = new EPropertyNotFound();
                ex.Data.Add("ParentType", ParentType.Name);
                ex.Data.Add("Name", Name);
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Reads a property value when the property exists and is readable; null otherwise.
        /// </summary>
        private object GetObject(object parentObject, PropertyInfo pInfo)
        {
            object result = null;
            
            if (pInfo != null && pInfo.CanRead)
                result = pInfo.GetValue(parentObject, null);
            return result;
        }

        /// <summary>
        /// Name-based form that throws EPropertyNotFound for a missing or unreadable property
        /// instead of returning null.
        /// </summary>
        private object GetObject(object parentObject, string name)
        {
            object result = null;
            PropertyInfo pInfo = GetPropertyInfo(parentObject, name);
            if (pInfo != null && pInfo.CanRead) 
                result = pInfo.GetValue(parentObject, null);
            else
            {
                EPropertyNotFound ex = new EPropertyNotFound(name);
                ex.Data.Add("name", name);
                throw ex;
            }
            return result;
        }
        #endregion

        #region tags

        public SaveInfos SaveInfos
        {
            get { return _SaveInfos; }
        }

        /// <summary>
        /// Reports the state of the object together with its parts. Deleted and inserted states
        /// return at once. UPDATED records a this entry and lets GetPropertiesState add entries for
        /// changed parts. UNCHANGED or UNREAD objects report what GetPropertiesState finds, so a
        /// changed child makes the parent count as changed. SaveInfos is cleared on each call and
        /// exists before GetPropertiesState runs, which the Write helpers rely on.
        /// </summary>
        public EnumSaveState GetTotalSaveState()
        {
            if (_SaveInfos != null) _SaveInfos.Clear();
            switch (SaveState)
            {
                case EnumSaveState.DELETED:
                    return EnumSaveState.DELETED;
                case EnumSaveState.FORCEDELETED:
                    return EnumSaveState.FORCEDELETED;
                case EnumSaveState.INSERTED:
                    return EnumSaveState.INSERTED;
                case EnumSaveState.UPDATED:
                    if (_SaveInfos == null)
                        _SaveInfos = new SaveInfos();
                    _SaveInfos.Add(new SaveInfo("this", SaveState));
                    GetPropertiesState();
                    return EnumSaveState.UPDATED;
                default:
                    if (_SaveInfos == null)
                        _SaveInfos = new SaveInfos();
                    return GetPropertiesState();
            }
        }

        /// <summary>
        /// Base objects track no parts; overrides call the Write helpers below and return the
        /// combined state.
        /// </summary>
        protected virtual EnumSaveState GetPropertiesState()
        {
            return EnumSaveState.UNCHANGED;
        }

        /// <summary>
        /// Records a changed collection as one UPDATED entry under the lower-case property name and
        /// returns the collection's own state; a null collection counts as unchanged.
        /// </summary>
        protected EnumSaveState WriteCollectionToSaveInfos(BasicCollection Coll, string property)
        {
            EnumSaveState state = EnumSaveState.UNCHANGED;
            if (Coll != null)
                if ((state = Coll.GetTotalSaveState()) != EnumSaveState.UNCHANGED)
                    _SaveInfos.Add(new SaveInfo(property.ToLower(), EnumSaveState.UPDATED));
            return state;
        }

        /// <summary>
        /// Copies a child's state into this object's SaveInfos. A deleted or inserted child adds
        /// one entry under the lower-case name, and an unchanged child adds nothing. An updated
        /// child has each of its entries re-keyed under the property name as given: entry this
        /// becomes Address, and entry city becomes Address.city.
        /// </summary>
        protected EnumSaveState WriteSinglePropertyToSaveInfos(BaseBusinessObject propObject, string property)
        {
            EnumSaveState state = EnumSaveState.UNCHANGED;
            if (propObject != null)
            {
                state = propObject.GetTotalSaveState();
                switch (state)
                {
                    case EnumSaveState.DELETED:
                        _SaveInfos.Add(new SaveInfo(property.ToLower(), EnumSaveState.DELETED));
                        break;
                    case EnumSaveState.FORCEDELETED:
                        _SaveInfos.Add(new SaveInfo(property.ToLower(), EnumSaveState.FORCEDELETED));
                        break;
                    case EnumSaveState.INSERTED:
                        _SaveInfos.Add(new SaveInfo(property.ToLower(), EnumSaveState.INSERTED));
                        break;
                    case EnumSaveState.UPDATED:
                        foreach (SaveInfo info in propObject.SaveInfos)
                        {
                            if (info.Property == "this")
                                this.SaveInfos.Add(new SaveInfo(property, info.SaveState));
                            else
                                this.SaveInfos.Add(new SaveInfo(property + "." + info.Property, info.SaveState));
                        }
                        break;
                }
            }
            return state;
        }

        /// <summary>
        /// True when the named property exists and its type derives from ISObjectBase.
        /// </summary>
        private bool PropertyISObjectBase(string name)
        {
            bool result = false;
            PropertyInfo pInfo = GetPropertyInfo(name);
            result = pInfo != null && StaticFunctions.IsAncestorType(pInfo.PropertyType, typeof(ISObjectBase));
            return result;
        }

        /// <summary>
        /// True when the named property exists and its type derives from BasicCollection.
        /// </summary>
        private bool PropertyIsCollection(string name)
        {
            bool result = false;
            PropertyInfo pInfo = GetPropertyInfo(name);
            result = pInfo != null && StaticFunctions.IsAncestorType(pInfo.PropertyType, typeof(BasicCollection));
            return result;
        }

        /// <summary>
        /// Gets the external ID of a referenced object without loading the object. The config
        /// column linked to the property gives the ID attribute, and a positive int value there is
        /// mapped by the core to an external ID using the property type's name. It returns null
        /// when there is no link, no property or no ID above zero.
        /// </summary>
        private string GetExternalIDForProperty(string Property)
        {
            string result = null;
            BusinessObjectConfig cfg = GetConfig();
            if (cfg != null)
            {
                MappedColumn mcCol = cfg.FindColumnByAssocProperty(Property);
                PropertyInfo pInfo = GetPropertyInfo(Property);
                if (mcCol != null && pInfo != null)
                {
                    object classID = GetValue(mcCol.Property);
                    if (classID != null && classID is int && ((int)classID) > 0)
                    {

                        result = _BusinessCore.GetExternalID((int)classID, pInfo.PropertyType.Name);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Writes an element named by the upper-case property that carries only a UniqueID
        /// attribute. It returns false and writes nothing when no external ID is found.
        /// </summary>
        private bool WriteExternalToNode(XmlNode parent, string Property)
        {
            bool res = false;
            XmlNode node;
            string extID = GetExternalIDForProperty(Property);
            if (!string.IsNullOrEmpty(extID))
            {
                XmlAttribute uidAttr = parent.OwnerDocument.CreateAttribute("UniqueID");
                uidAttr.Value = extID;
                node = parent.OwnerDocument.CreateElement(Property.ToUpper());
                node.Attributes.Append(uidAttr);
                parent.AppendChild(node);
                res = true;
            }
            return res;
        }

        #region XML Import/Export

        /// <summary>
        /// Exports the properties listed in the exchange config as child elements named in upper
        /// case. For a leaf ISObject reference it tries the ISObject in the shared row first, then
        /// a reference-only element via the external ID, and only then reads the property, which
        /// may load it. Collections and business objects recurse with their sub-config, and other
        /// values become formatted text. Values that IsNull treats as empty leave an empty element.
        /// A missing property is logged and skipped.
        /// </summary>
        public virtual void ToXml(XmlElement element, ExchConfigItem cfgItem)
        {
            for (int i = 0; i < cfgItem.ChildItems.Length; i++)
            {
                try
                {
                    object o = null;
                    bool isNull;
                    bool doGetValue = true;
                    isNull = false;
                    ExchConfigItem childItem = cfgItem.ChildItems[i];                  
                    if (childItem.ChildItems.Length == 0 && PropertyISObjectBase(childItem.Property)){
                        bool isIS = false;
                        o = CreateISObject(cfgItem.ChildItems[i].Property, out isNull);

                        if (o == null && !isNull && WriteExternalToNode(element, cfgItem.ChildItems[i].Property))
                            doGetValue = false;
                    }

                    if (doGetValue){
                        if (o == null && (!isNull))
                        {
                            o = GetValue(childItem.Property);
                        }

                        XmlElement childElement = (XmlElement)element.AppendChild(element.OwnerDocument.CreateElement(childItem.Property.ToUpper()));
                        if (!IsNull(o))
                        {
                            if (o is BasicCollection)
                            {
                                (o as BasicCollection).ToXml(childElement, childItem);
                            }
                            else if (o is BaseBusinessObject)
                            {
                                (o as BaseBusinessObject).ToXml(childElement, childItem);
                            }
                            else
                                childElement.InnerText = XmlFormatter.Format(o);
                        }
                    }
                }
                catch (EPropertyNotFound ex)
                {
                    _BusinessCore.MicroCore.WriteError(ex, (int)LogPriority.Standard);
                }
            }
        }

        /// <summary>
        /// Converts node text to the property type and sets it through the setter, trimming the
        /// text first for non-string types. A conversion error is rethrown as FormatException
        /// naming the value, property and object type. Read-only properties are skipped silently.
        /// </summary>
        private void SetSimpleProperty(XmlNode node, PropertyInfo pInfo)
        {
            if (pInfo != null && pInfo.CanWrite)
            {
                object value = null;
                try
                {
                    string str = node.InnerText;
                    if (pInfo.PropertyType != typeof(string) && str != null)
                        str = str.Trim();
                    value = StaticFunctions.ConvertValueFromString(str, pInfo.PropertyType);
                    SetPInfoValue(pInfo, this, value, null);
                }
                catch (FormatException fex)
                {
                    string errMsg = string.Format("Chyba při konverzi hodnoty '{0}' vlastnosti '{1}' objektu '{2}'", node.InnerText, pInfo.Name,this.GetType().Name);
                    throw new FormatException(errMsg, fex);
                }
            }
        }

        /// <summary>
        /// Reads the UniqueID attribute; a node with no attributes gives an empty string.
        /// </summary>
        public static String GetIdentity(XmlNode node)
        {
            if (node.Attributes.Count > 0)
            {
                XmlNode uniqueNode = node.Attributes.GetNamedItem("UniqueID");
                return uniqueNode.Value;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Imports a reference to an ISObject-based object by its UniqueID, and an empty ID clears
        /// the property. A node without children is only a reference: the current external ID is
        /// compared case-insensitively and the object reloads only when it differs. A node with
        /// children updates the current object in place when the IDs match, and reloads otherwise.
        /// A reload builds the object by UID, tolerates a missing object as null, and imports the
        /// node's children into it.
        /// </summary>
        private void SetISObjectProperty(XmlNode node, PropertyInfo pInfo, ExchConfigItem exchConfigItem)
        {            
            ISObjectBase obj;
            
            ISObjectBase TargetObject = null;
            string currentUID = GetIdentity(node);

            if (currentUID == string.Empty || currentUID == null)
            {
                if (pInfo.CanWrite)
                    pInfo.SetValue(this, null, null);
            }
            else
            {
                bool needReload = false;
                if (node.ChildNodes.Count == 0)
                {
                    bool nullISObject;
                    ISObject tempIS = CreateISObject(pInfo.Name, out nullISObject);

                    // The row does not hold this ISObject, so the current property value decides,
                    // and reading it may load the object.
                    if (tempIS == null && !nullISObject)
                    {
                        
                        obj = (ISObjectBase)pInfo.GetValue(this, null);
                            
                        if (obj != null)
                        {
                            bool notCaching = false;
                            // An object without its ISObject data is swapped for a cached copy
                            // that has it, so reading the ExternalID below can avoid a query; an
                            // object that was not cached is added afterwards.
                            if(!obj.ISObjectAssigned && 
                                _BusinessCore.ISObjectCachingEnabled &&
                                (pInfo != null && IsCacheableISObject(pInfo.PropertyType)))
                            {
                                ISObjectBase cachedObj = (ISObjectBase)_BusinessCore.GetObjectFromContainer(obj.PrimaryKey.ToString(), "id", pInfo.PropertyType);
                                notCaching = (cachedObj == null || !cachedObj.ISObjectAssigned);                                
                                if(cachedObj != null && cachedObj.ISObjectAssigned)
                                    obj = cachedObj;
                            }
                            needReload = !(obj.ISObject.ExternalID.ToLower().CompareTo(currentUID.ToLower()) == 0);
                            if (notCaching && _BusinessCore.ISObjectCachingEnabled)
                            {                                
                                _BusinessCore.AddObjectToContainer(obj.PrimaryKey.ToString(), "id", obj.GetType(), obj);
                            }
                        }
                        else
                            needReload = true;
                    }
                    else
                    {
                        // The row held an ISObject or a null marker, and a null marker always
                        // means reload.
                        needReload = tempIS != null ? !(tempIS.ExternalID.ToLower().CompareTo(currentUID.ToLower()) == 0) : tempIS == null;
                    }
                }
                else
                {
                    obj = (ISObjectBase)pInfo.GetValue(this, null);
                    if (obj != null && obj.ISObject.ExternalID.ToLower().CompareTo(currentUID.ToLower()) == 0)
                    {
                        obj.LoadFromXml((XmlElement)node, exchConfigItem);
                    }
                    else
                        needReload = true;
                }
                
                if (needReload)
                {
                    if (pInfo.CanWrite)
                    {
                        bool addToCache = false;
                        if (_BusinessCore.ISObjectCachingEnabled && IsCacheableISObject(pInfo.PropertyType))
                        {
                            if (node.ChildNodes.Count == 0)
                            {
                                addToCache = true;
                                TargetObject = (ISObjectBase)_BusinessCore.GetObjectFromContainer(currentUID, "uid", pInfo.PropertyType);
                            }
                        }

                        object[] param;
                        // The last constructor argument is true for a reference-only node and
                        // false when the node carries data.
                        if (node.ChildNodes.Count == 0)
                        {
                            param = new object[] { _BusinessCore, currentUID, _BusinessCore.UserSession.UserNest.IDNest, true };
                        }
                        else
                        {
                            param = new object[] { _BusinessCore, currentUID, _BusinessCore.UserSession.UserNest.IDNest, false };
                        }
                        
                        try
                        {
                            if (TargetObject == null)
                            {
                                TargetObject = (ISObjectBase)Activator.CreateInstance(pInfo.PropertyType, param);
                                if (addToCache)
                                    _BusinessCore.AddObjectToContainer(currentUID, "uid", pInfo.PropertyType, TargetObject);
                            }
                        }
                        catch (Exception ex2)
                        {
                            Exception ex = ex2;
                            if (ex2.InnerException != null)
                                ex = ex2.InnerException;
                            // A missing target object is allowed and leaves the property null;
                            // other construction errors are rethrown.
                            if (ex is EdbItmNotExists)
                            {
                                TargetObject = null;
                            }
                            else
                            {
                                throw ex2;
                            }
                        }
                        if (node.ChildNodes.Count > 0 && TargetObject != null)
                        {
                            // New objects get their configured default values before the imported
                            // data, so imported values override them.
                            if (TargetObject.GetTotalSaveState() == EnumSaveState.INSERTED)
                                TargetObject.PrefillValues();
                            TargetObject.LoadFromXml((XmlElement)node, exchConfigItem);
                        }
                        SetPInfoValue(pInfo, this, TargetObject, null);
                    }
                }
            }
        }

        /// <summary>
        /// ISObject-based types whose instances the core container may share by ID or UID. Only the
        /// ten listed types qualify; every other type returns false.
        /// </summary>
        public static bool IsCacheableISObject(Type type)
        {
            if (type.IsSubclassOf(typeof(ISObjectBase)))
            {
                bool res = type == typeof (Level);
                res = res || type == typeof (Manufacturer);
                res = res || type == typeof(PriceList);
                res = res || type == typeof(Currency);
                res = res || type == typeof(Language);
                res = res || type == typeof(VATRate);
                res = res || type == typeof(Property);
                res = res || type == typeof(Supplier);
                res = res || type == typeof(Country);
                res = res || type == typeof(PropertyTextValue);
                return res;
            }
            else
                return false;
        }

        /// <summary>
        /// FieldInfo wrapper that caches the lower-case field name for row lookups and forwards the
        /// other reflection calls, reads and writes to the wrapped field. AssignDataFromObjectData
        /// writes through Source.
        /// </summary>
        protected class EnhFieldInfo : FieldInfo
        {
            private string _lName = null;
            private FieldInfo _source;

            public string LName {
                get {
                    // Computed on first use and kept afterwards.
                    if (_lName == null)
                        _lName = _source.Name.ToLower();
                    return _lName;
                }
            }

            public FieldInfo Source
            {
                get { return _source; }
            }
            
            public EnhFieldInfo(FieldInfo source)
            {
                _source = source;
            }

            public override Type ReflectedType
            {
                get { return _source.ReflectedType; }
            }

            public override Type DeclaringType
            {
                get { return _source.DeclaringType; }
            }

            public override Type FieldType
            {
                get { return _source.FieldType; }
            }

            public override string Name
            {
                get { return _source.Name; }
            }

            public override bool IsDefined(Type attributeType, bool inherit)
            {
                return _source.IsDefined(attributeType, inherit);
            }

            public override object[] GetCustomAttributes(bool inherit)
            {
                return _source.GetCustomAttributes(inherit);
            }

            public override object[] GetCustomAttributes(Type attributeType, bool inherit)
            {
                return _source.GetCustomAttributes(attributeType, inherit);
            }

            public override FieldAttributes Attributes
            {
                get { return _source.Attributes; }                
            }

            public override RuntimeFieldHandle FieldHandle
            {
                get { return _source.FieldHandle; }                
            }

            /// <summary>
            /// Delegates to the wrapped field's Equals with the other object.
            /// </summary>
            public override bool Equals(object obj)
            {
                return _source.Equals(obj);
            }

            public override IList<CustomAttributeData> GetCustomAttributesData()
            {
                return _source.GetCustomAttributesData();
            }

            public override void SetValue(object obj, object value, BindingFlags invokeAttr, Binder binder, System.Globalization.CultureInfo culture)
            {
                _source.SetValue(obj, value, invokeAttr, binder, culture);
            }

            public override object GetValue(object obj)
            {
                return _source.GetValue(obj);
            }
        }

        /// <summary>
        /// Single place for the reflection writes done by import and path setting.
        /// </summary>
        private void SetPInfoValue(PropertyInfo pInfo, object target, object value, object[] index)
        {
            pInfo.SetValue(target, value, index);
        }

        /// <summary>
        /// Reads the ExchangeAttrs of a collection property. It returns the attribute's ParentProp
        /// and writes its OwnerProperty into the ref argument; without the attribute both stay
        /// empty.
        /// </summary>
        private String GetPropertyParent(PropertyInfo pInfo, ref String Property)
        {
            String res = string.Empty;
            object[] attrs = pInfo.GetCustomAttributes(typeof(ExchangeAttrs),true);
            if (attrs.Length > 0)
            {
                res = (attrs[0] as ExchangeAttrs).ParentProp;
                Property = (attrs[0] as ExchangeAttrs).OwnerProperty;
            }
            return res;
        }

        /// <summary>
        /// A null element is ignored; this entry point imports without bind mode.
        /// </summary>
        public void LoadFromXml(XmlElement element, ExchConfigItem exchConfigItem)
        {
            if (element == null)
                return;
            LoadFromXml(element, false, exchConfigItem);
        }

        /// <summary>
        /// Imports child elements onto same-named properties, matched case-insensitively; an
        /// unknown element throws EPropertyNodDefined. The exchange config's import mode decides
        /// per property: no sub-config or ALWAYS applies it, ONLYNEW applies it only to new objects
        /// or to updated ISObjects created after the import started, and NONE skips it. Plain
        /// business-object properties are not imported. Errors are rethrown with the element name
        /// prefixed, so a nested failure reads like Items: Price: message.
        /// </summary>
        public virtual void LoadFromXml(XmlElement element, bool IsBind, ExchConfigItem exchConfigItem)        
        {
            PrepareForUpdate();

            PropertyInfo pInfo;
            BasicCollection coll;
            ExchConfigItem subCfg = null;

            for (int i = 0; i < element.ChildNodes.Count; i++) {

                if (element.ChildNodes[i].NodeType == XmlNodeType.Comment || element.ChildNodes[i].NodeType == XmlNodeType.Whitespace) 
                    continue;

                try
                {
                    pInfo = GetPropertyInfo(element.ChildNodes[i].Name);
                    if (pInfo == null)
                    {
                        EPropertyNodDefined ePrNotDef = new EPropertyNodDefined();
                        ePrNotDef.Data.Add("PropertyName", element.ChildNodes[i].Name);
                        ePrNotDef.Data.Add("ObjectName", GetType().ToString());
                        throw ePrNotDef;
                    }

                    bool processItem = false;

                        subCfg = null;
                    if (exchConfigItem != null)                    
                        subCfg = exchConfigItem.FindSubItem(pInfo.Name);
                    

                    if (subCfg == null)
                        processItem = true;
                    else
                    {
                        switch (subCfg.ImportMode){
                            case ExchConfigItem.EnumItemImportMode.ALWAYS:
                                processItem = true;
                                break;
                            case ExchConfigItem.EnumItemImportMode.ONLYNEW:
                                {
                                    // UNCHANGED and UNREAD objects never take ONLYNEW properties.
                                    if (_SaveState == EnumSaveState.INSERTED)
                                        processItem = true;
                                    else if (_SaveState == EnumSaveState.UPDATED)
                                    {
                                        if (this is ISObjectBase)
                                        {
                                            if (((ISObjectBase)this).ISObject != null)
                                            {
                                                DateTime created = ((ISObjectBase)this).ISObject.CreatedOn;
                                                DateTime importStart = _BusinessCore.DateImportStart;
                                                if (DateTime.Compare(created, importStart) > 0)
                                                    processItem = true;
                                            }
                                        }
                                    }

                                    break;
                                }
                            case ExchConfigItem.EnumItemImportMode.NONE:
                                break;
                        }
                    }

                    if (processItem)
                    {
                        if (StaticFunctions.IsAncestorType(pInfo.PropertyType, typeof(BasicCollection)))
                        {
                            _BusinessCore.WriteTracer("LoadCollection", pInfo.Name, string.Empty);
                            try {
                                // je typu Collection - naplnit strukturu
                                coll = pInfo.GetValue(this, null) as BasicCollection;
                                var bindAttr = StaticFunctions.GetAttributeValue(element.ChildNodes[i], "BindCollection", string.Empty);
                                // In bind mode a BindCollection attribute marks the collection as
                                // filled by hand.
                                if (IsBind && bindAttr != string.Empty)
                                    coll.ManuallyFilled = true;
                                String parentProp = string.Empty;
                                String ownerProper = GetPropertyParent(pInfo, ref parentProp);
                                coll.LoadFromXml(((XmlElement)element.ChildNodes[i]), ownerProper, this is ISObjectBase ? (this as ISObjectBase).ISObject.ExternalID : string.Empty, parentProp, subCfg);
                            } finally {
                                _BusinessCore.FinishTracer();
                            }
                        }
                        else
                        {
                            if (StaticFunctions.IsAncestorType(pInfo.PropertyType, typeof(ISObjectBase)))
                            {
                                BusinessObjectConfig cfgObj = GetConfig();
                                // References that are part of the primary key are skipped by the
                                // import.
                                if (!cfgObj.AsspocPropertyIsPrimaryKey(pInfo.Name))
                                {
                                    _BusinessCore.WriteTracer("SetISObjectProperty", pInfo.Name, string.Empty);
                                    try {
                                        // A read-only reference cannot be replaced. With child
                                        // data, the existing object is updated through its own
                                        // LoadFromXml, and a missing object throws; a bare
                                        // reference is ignored.
                                        if (!pInfo.CanWrite)
                                        {
                                            if (element.ChildNodes[i].ChildNodes.Count > 0)
                                            {
                                                ISObjectBase subObj = GetObject(this, pInfo) as ISObjectBase;
                                                if (subObj != null)
                                                {
                                                    bool canUpdate = subObj.CanSaveInLoadFromXml(this);
                                                    if (subObj != null)
                                                       subObj.LoadFromXml(element.ChildNodes[i] as XmlElement, IsBind, canUpdate, subCfg);
                                                }
                                                else
                                                {
                                                    string uid = StaticFunctions.GetAttributeValue(element.ChildNodes[i], "UniqueID");
                                                    throw new Exception(string.Format("Nelze importovat vlastnosti neexistujícího objektu {0} s uid='{1}'", pInfo.Name, uid));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            SetISObjectProperty(element.ChildNodes[i], pInfo, subCfg);
                                        }
                                    } finally {
                                        _BusinessCore.FinishTracer();
                                    }
                                }
                            }
                            else if (StaticFunctions.IsAncestorType(pInfo.PropertyType, typeof(BaseBusinessObject)))
                            {
                                // neresit.. 
                            }
                            else
                            {
                                // v opacnem pripade je property jednoducheho typu - naplnit
                                // simple property
                                _BusinessCore.WriteTracer("SetSimpleProperty", pInfo.Name, string.Empty);
                                try {
                                  SetSimpleProperty(element.ChildNodes[i], pInfo);
                                } finally {
                                  _BusinessCore.FinishTracer();
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(element.ChildNodes[i].Name + ": " + ex.Message, ex);
                }
            }
        }

        #endregion XML Import/Export

        #endregion tags
        #region clone functions

        private void CloneAttributes(BaseAttributes attrs)
        {
            // Clone without omitted fields.
            CloneAttributes(attrs, null);
        }

        /// <summary>
        /// Copies editable values into another attribute object. Only fields with a config column
        /// that is neither primary key nor identity and is enabled for update are copied, and names
        /// in omitFields, matched case-sensitively, are left out. The row is loaded first, so an
        /// unread object copies real values.
        /// </summary>
        private void CloneAttributes(BaseAttributes attrs, string[] omitFields)
        {
            CheckAttributes();

            FieldInfo[] infos = Attributes.GetType().GetFields();
            BusinessObjectConfig cfg = GetConfig();
            foreach (FieldInfo fInfo in infos)
            {
                MappedColumn col = cfg.FindColumn(fInfo.Name);
                if (col != null)
                {
                    if ((!(col.IsPrimaryKey || col.IsIdentity)) && col.UpdateEnabled)
                    {
                        bool copy = true;
                        if (omitFields != null)
                        {
                            int tempInd = Array.IndexOf(omitFields, fInfo.Name);
                            if (tempInd != -1)
                                copy = false;
                        }
                        if (copy)
                            fInfo.SetValue(attrs, fInfo.GetValue(Attributes));
                    }
                }                
            }
        }

        /// <summary>
        /// Copies every field that has a config column, keys and identity included, after loading
        /// this object's row.
        /// </summary>
        private void CopyAttributes(BaseAttributes attrs)
        {
            CheckAttributes();

            FieldInfo[] infos = Attributes.GetType().GetFields();
            BusinessObjectConfig cfg = GetConfig();
            foreach (FieldInfo fInfo in infos)
            {
                MappedColumn col = cfg.FindColumn(fInfo.Name);
                if (col != null)
                {
                        fInfo.SetValue(attrs, fInfo.GetValue(Attributes));
                }
                
            }
        }

        /// <summary>
        /// Clone without omitted fields.
        /// </summary>
        public virtual BaseBusinessObject CloneItem(BaseBusinessObject bO)
        {
            return CloneItem(bO, null);
        }

        /// <summary>
        /// Fills bO with this object's editable values and returns the same instance; bO's save
        /// state is not changed here.
        /// </summary>
        public virtual BaseBusinessObject CloneItem(BaseBusinessObject bO, string[] omitFields)
        {
            PrepareForUpdate();

            CloneAttributes(bO.Attributes, omitFields);
            return bO;
        }

        /// <summary>
        /// Kopíruje Attributes z objektu target do sebe.         
        /// </summary>
        /// <remarks>Primarni klic sebe zachovava, jedna se v podstate o kopirovani serializovatelne casti objektu</remarks>
        /// <param name="target"></param>
        public virtual void CopyTo(BaseBusinessObject target)
        {
            // Values flow from this object into target's Attributes, keys included, and target
            // then takes this object's save state.
            CopyAttributes(target.Attributes);
            target._SaveState = _SaveState;
        }

        #endregion

        #region public Methods


        /// <summary>
        /// Zjisti zda je execObject na konkretním místě NULL nebo nikoliv.
        /// </summary>
        /// <param name="Value">Hodnota která se má zjišťovat</param>
        /// <returns>[true] ak je Value == NULL; [false] ak je Value != NULL.</returns>
        protected bool IsNull(object Value)
        {
            // Treats the attribute null markers as empty: int.MinValue for int and for double,
            // DBEngine.DATETIME_NULL_VALUE for DateTime, 0 for short and an empty string for
            // string. Other non-null values, including bools, business objects and collections,
            // count as not empty.
            if (Value == null)
                return true;
            else
            {
                string valueType = Value.GetType().ToString();

                if (Value is Nullable<bool> && !(Value is bool))
                {
                    bool? bVal = (bool?)Value;
                    return bVal.HasValue;
                }
                switch (valueType)
                {                    
                    case "System.Int32":
                        return (int)Value == int.MinValue;                        
                    case "System.DateTime":
                        return (DateTime)Value == DBEngine.DATETIME_NULL_VALUE;                        
                    case "System.Double":
                        return (double)Value == int.MinValue;                        
                    case "System.Int16":
                        return (short)Value == 0;                        
                    case "System.String":
                        return (string)Value == string.Empty;                    
                }
                return (Value == null);
            }
        }

        /// <summary>
        /// Identity of an object keyed by several columns, held as parallel arrays of column names,
        /// values and associated properties; ParentIndex marks the column that refers to the
        /// parent.
        /// </summary>
        public class BindObjectIdentity : IIdentity    
        {
            public int ParentIndex = -1;
            public string[] columns;
            public string[] values;
            public string[] asocproperties;
            public string[] properties;
            
            /// <summary>
            /// Case-insensitive position of a column name; -1 when absent.
            /// </summary>
            public int FindProperty(string name)
            {
                for (int i = 0; i < columns.Length;i++)
                {
                    if (name.ToLower() == columns[i].ToLower())
                        return i;
                }
                return -1;
            }

            public string FindValue(string property)
            {
                return values[FindProperty(property)];
            }

            /// <summary>
            /// Equal when both hold the same number of values and each value matches the other
            /// identity's value for the same column name, so column order may differ. Two empty
            /// identities are not equal.
            /// </summary>
            public bool Compare(IIdentity Identity)
            {
                bool result = false;
                bool res = false;
                if (Identity is BindObjectIdentity)
                {
                    if (values.Length == (Identity as BindObjectIdentity).values.Length)
                    {
                        for (int i = 0; i < values.Length; i++)
                        {
                            res = true;
                            if (values[i] != (Identity as BindObjectIdentity).FindValue(columns[i]))
                            {
                                res = false;
                                break;
                            }
                        }
                        if (res)
                            result = true;
                    }
                }
                
                return result;
            }

            /// <summary>
            /// For each table column name, returns the associated foreign-key property from the
            /// config, or an empty string when no column matches.
            /// </summary>
            internal string[] GetAssocProps(string[] tableIDs, BusinessObjectConfig cfg)
            {
                string[] result = new string[tableIDs.Length];
                for (int i = 0; i < tableIDs.Length; i++)
                {
                    result[i] = string.Empty;
                    for (int j = 0; j < cfg.MappedColumns.Count; j++)
                    {
                        if (cfg.MappedColumns[j].Name.ToLower() == tableIDs[i].ToLower())
                        {
                            result[i] = cfg.MappedColumns[j].AssocPropertyByForeignKey;
                            break;
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Identity of an ISObject-based object, compared by its external ID with string.CompareTo.
        /// </summary>
        public class ISObjectIdentity : IIdentity
        {
            public string ExternalID;
            public bool Compare(IIdentity Identity)
            {
                bool res = false;
                if (Identity is ISObjectIdentity)
                    res = ExternalID.CompareTo((Identity as ISObjectIdentity).ExternalID) == 0;
                return res;
            }
        }

        /// <summary>
        /// Common comparison contract for the identity types.
        /// </summary>
        public interface IIdentity
        {
            bool Compare(IIdentity Identity);
        }

        /// <summary>
        /// Builds the multi-column identity of an object whose identity column is not a primary
        /// key; objects whose identity column is a primary key throw. The READEXTERNALIDS procedure
        /// returns external IDs for this key. Each primary-key column takes its value from the
        /// result column named after its associated property, or after its attribute when it has
        /// none. The column linked to the parent becomes ParentIndex and first gets the given
        /// ExternalID, which a matching result column replaces.
        /// </summary>
        public virtual IIdentity GetIdentity(String Parent, String Property, String ExternalID)
        {
            BusinessObjectConfig cfg = GetConfig();
            MappedColumn mc = cfg.GetIdentity();
            BindObjectIdentity id = new BindObjectIdentity();
            if (mc.IsPrimaryKey)
            {
                throw new Exception("Identity not defined");
            }
            else
            {
                BaseData baseData = AssignDataToMicroCore();
                BaseModule module = Get_Module();
                string procedure = GetProcedureName(EnumProcedureTypes.READEXTERNALIDS.ToString());
                RESULT_STATE state = module.GetExternalIDs(ref baseData, procedure, PrimaryKey);
                if (state != RESULT_STATE.FINISHED)
                {
                    Exception ex = _BusinessCore.GetExceptionByResult(state, module.LastException);
                    ex.Data.Add("procedure", procedure);
                    ex.Data.Add("sqlresult", state.ToString());
                    ex.Data.Add("Parent", Parent);
                    ex.Data.Add("Property", Property);
                    ex.Data.Add("ExternalID", ExternalID);
                    throw ex;
                }
                else
                {
                    List<MappedColumn> columns = new List<MappedColumn>();
                    // An empty or this property means the link is named by Parent.
                    string parentProp = Property == string.Empty || Property == "this" ? Parent : Property;
                    foreach(MappedColumn col in cfg.MappedColumns)
                    {
                        if (col.IsPrimaryKey) 
                            columns.Add(col);
                    }

                    string[] tableIDs = new string[columns.Count];
                    string[] values = new string[columns.Count];
                    string[] types = new string[columns.Count];
                    string[] AssocProps = new string[columns.Count];
                    int i;
                    for(i = 0; i < columns.Count; i++)
                    {
                        tableIDs[i] = columns[i].Name;
                        types[i] = columns[i].Property;
                        AssocProps[i] = columns[i].AssocPropertyByForeignKey;
                        if (columns[i].AssocPropertyByForeignKey.ToLower() == parentProp.ToLower())
                        {
                            id.ParentIndex = i;
                            values[i] = ExternalID;
                        }

                        foreach (string str in baseData.Data.ColumnMapping.Keys)
                        {
                            if (AssocProps[i] != null && AssocProps[i] != string.Empty)
                            {
                                if (str.ToLower() == AssocProps[i].ToLower())
                                    values[i] = (string)((ArrayList)baseData.Data)[(int)baseData.Data.ColumnMapping[str]];
                            }
                            else
                            {
                                if (str.ToLower() == types[i].ToLower())
                                    values[i] = (string)((ArrayList)baseData.Data)[(int)baseData.Data.ColumnMapping[str]];
                            }
                        }
                    }
                    id.columns = tableIDs;
                    id.values = values;
                    id.asocproperties = AssocProps;
                }
            }
            return id;
        }

        public virtual PictureInfo[] GetPictureInfos()
        {            
            return null;
        }

        public virtual void ReUpdateFilePaths(string AbsolutePath)
        {            
        }

        public virtual bool ThumbIsDisabled(string property)
        {
            return false;
        }


        /// <summary>
        /// Builds the identity description from this type's config.
        /// </summary>
        private void CreateIdentity()
        {
               _Identity = GetObjectIdentity(GetConfig(), GetType(), _BusinessCore.Config, string.Empty);                
        }

        private void SetIdentity()
        {
            if (_Identity == null)
                CreateIdentity();
            if (_Identity is ISIdentityValue)
                (_Identity as ISIdentityValue).Value = (this as ISObjectBase).ISObject.ExternalID;
            else
                if (_Identity is IdentityValue)
                    (_Identity as ISIdentityValue).Value = this.PrimaryKey;
                else
                    if (_Identity is IdentityNode)
                        foreach (BaseIdentity item in (_Identity as IdentityNode).Values)
                        { }
        }

        private object GetValueFromRecordSet(BaseIdentity identity, string ParentProperty)
        {
            object result = null;
            if (identity is ISIdentityValue)
            {
                string property = ParentProperty + "." + identity.Property;
                if (_PropertyName != string.Empty)
                    property = _PropertyName + "." + property;

            }
            return result;
        }

        private object ReadValueFromRec(string Property, string ParentProperty)
        {
            object result = null;
            if (_ObjectData != null)
            {
                MappedTable mTable = _ObjectData.FindTable(ParentProperty);
                string Column;
                if (mTable != null)
                {
                    
                    Column = Property;
                }
            }
            return result;
        }

        /// <summary>
        /// Describes how an object type is identified. ISObject-based types use ISObject.ExternalID
        /// in strExternalID. Types with a single primary key that is also the identity use that
        /// column. All others get a node with one entry per key column, recursing into the linked
        /// type for foreign-key columns. Example: a type keyed by a product column and a category
        /// column gives a node holding both linked types' identities.
        /// </summary>
        public static BaseIdentity GetObjectIdentity(BusinessObjectConfig config, Type type, BusinessLayerConfig boCfg, string Property)
        {
            BaseIdentity res = null;

            if (StaticFunctions.IsAncestorType(type, typeof(ISObjectBase)))
            {
                res = new IdentityValue("ISObject.ExternalID", "strExternalID", false);
            }
            else
            {
                PropertyInfo pInfo;
                BusinessObjectConfig mConfg;
                MappedColumn mcId = config.GetIdentity();
                MappedColumn[] mcPrimary = config.GetPrimaryKeys();

                if (mcPrimary.Length == 1 && mcId.IsPrimaryKey)
                    res = new IdentityValue(mcId.Property, mcId.Name, true);
                else
                {
                    res = new IdentityNode(Property, false);                    
                    foreach (MappedColumn mc in mcPrimary)
                    {
                        if (mc.AssocPropertyByForeignKey != string.Empty)
                        {
                            pInfo = type.GetProperty(mc.AssocPropertyByForeignKey, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                            object[] cfgAttrs = pInfo.PropertyType.GetCustomAttributes(typeof(ConfigAttribute), false);
                            // The linked type's config is found as GetConfig finds it, by
                            // ConfigAttribute name or upper-case type name.
                            mConfg = (BusinessObjectConfig)boCfg.BusinessObjects[cfgAttrs.Length > 0 ? ((ConfigAttribute)cfgAttrs[0]).Name : pInfo.PropertyType.Name.ToUpper()];
                            (res as IdentityNode).Values.Add(GetObjectIdentity(mConfg, pInfo.PropertyType, boCfg, mc.AssocPropertyByForeignKey));
                        }
                        else
                        {
                            (res as IdentityNode).Values.Add(new IdentityValue(mc.Property, mc.Name, true));
                        }
                    }
                }
            }
            return res;
        }


        #region virtual export language

        /// <summary>
        /// No ordering property by default.
        /// </summary>
        public virtual string GetOrderingProperty()
        {
            return string.Empty;
        }

        /// <summary>
        /// The base class reports texts as present for every language.
        /// </summary>
        public virtual bool ExistLangTexts(Language lang)
        {
            return true;
        }

        /// <summary>
        /// Nothing to copy in the base class.
        /// </summary>
        public virtual void CopyLangTexts(Language lang)
        {
        }

        /// <summary>
        /// Set by OnDeleteObject; the object stays usable but reports itself invalid.
        /// </summary>
        public bool ObjectNotValid {
            get { return _ObjectNotValid; }
        }


        /// <summary>
        /// Returns the config columns that point at the given table, matched case-insensitively, in
        /// the form the first OnDeleteObject overload takes.
        /// </summary>
        internal static MappedColumn[] IsAssociateObject(BusinessObjectConfig cfg, String AssocTable)
        {
            List<MappedColumn> result = new List<MappedColumn>();
            foreach (MappedColumn mc in cfg.MappedColumns)
            {
                if (mc.AssociateTable.ToLower() == AssocTable.ToLower())
                {
                    result.Add(mc); 
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Reacts to deletion of the row with the given key in a table these columns point at. If
        /// this object holds that key in a primary key column, it becomes invalid. Otherwise the
        /// linked property is set to null through SetValue, which goes through the setter and its
        /// change tracking. Values that are not int are ignored.
        /// </summary>
        internal void OnDeleteObject(MappedColumn[] mpCs, int PrimaryKey)
        {
            foreach (MappedColumn mc in mpCs)
            {
                object obj = GetValue(mc.Property);
                if (obj != null && obj is int)
                {
                    int ID = (int)obj;
                    if (PrimaryKey == ID)
                    {
                        if (mc.IsPrimaryKey)
                            _ObjectNotValid = true;
                        else
                        {
                            SetValue(mc.AssocPropertyByForeignKey, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same reaction, picking the columns by table name from the config on each call.
        /// </summary>
        internal void OnDeleteObject(string AssocTable, int PrimaryKey)
        {
            BusinessObjectConfig cfg = GetConfig();
            foreach (MappedColumn mc in cfg.MappedColumns)
            {
                if (mc.AssociateTable.ToLower() == AssocTable.ToLower())
                {                    
                    object obj = GetValue(mc.Property);
                    if (obj != null && obj is int)
                    {
                        int ID = (int)obj;
                        if (PrimaryKey == ID)
                        {
                            if(mc.IsPrimaryKey)
                                _ObjectNotValid = true;
                            else
                            {
                                SetValue(mc.AssocPropertyByForeignKey, null);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Export to Compact

        
        /// <summary>
        /// Adds exactly one compact attribute per template child. For a known property, a
        /// business-object value becomes a nested compact object built with the child template and
        /// tagged ISobjectBaseCompactObject or BaseCompactObject. A collection gets only its name,
        /// and any other value is stored with its type name. An unknown name yields an attribute
        /// with null value and type.
        /// </summary>
        protected virtual void FillCompactObject(BaseCompactObject compactObject, XmlNode Template)
        {
            ObjectAttribute oAttr;
            object val;
            BaseCompactObject objToSave;
            PropertyInfo pInfo;
            foreach (XmlNode templNode in Template.ChildNodes)
            {
                pInfo = GetPropertyInfo(templNode.Name);
                if (pInfo != null)
                {
                    val = GetValue(templNode.Name);
                    oAttr = new ObjectAttribute();
                    oAttr.Name = pInfo.Name;

                    if (StaticFunctions.IsAncestorType(pInfo.PropertyType, typeof(BaseBusinessObject)) && val != null)
                    {
                        objToSave = (val as BaseBusinessObject).CreateCompactObject(templNode);
                        oAttr.Value = objToSave;
                        if (val is ISObjectBase)
                        {
                            oAttr.Type = "ISobjectBaseCompactObject";
                        }
                        else
                            oAttr.Type = "BaseCompactObject";
                    }
                    else
                    {
                        if (!StaticFunctions.IsAncestorType(pInfo.PropertyType, typeof(BasicCollection)))
                        {
                            oAttr.Value = val;
                            oAttr.Type = pInfo.PropertyType.Name;
                        }
                    }
                 }
                else
                {
                    //property neexistuje - odstranit!
                    oAttr = new ObjectAttribute();
                    oAttr.Name = templNode.Name;
                    oAttr.Value = null;
                    oAttr.Type = null;
                }
                compactObject.Attributes.Add(oAttr);
            }
        }

        /// <summary>
        /// Starts a compact object with the config name as its type and the primary key as its ID.
        /// </summary>
        protected virtual BaseCompactObject InitBaseCompactObject()
        {
            BaseCompactObject bco = CompactLayer.CreateBaseCompactObject();
            bco.Type = GetConfig().Name;
            bco.ID = PrimaryKey;
            return bco;
        }

        /// <summary>
        /// Builds and fills a compact object from a template whose child element names are property
        /// paths.
        /// </summary>
        public BaseCompactObject CreateCompactObject(XmlNode Template)
        {
            BaseCompactObject bco = InitBaseCompactObject();
            FillCompactObject(bco, Template);
            return bco;
        }

        #endregion

        #region encryption support
        /// <summary>
        /// Encryptuje hodnotu kterou je ziskana provola prostrednictvim property s nazvem property,v pripade ze je nastaveny provider a je mozno szrazovat tuto property
        /// dany objekt
        /// </summary>
        /// <param name="Value"></param>
        /// <param name="newValue"></param>
        /// <param name="property">string jmeno property novou hodnotu se bude ziskat podle zadaneho jmena</param>
        /// <returns></returns>
        protected string SetAttributeEncrypted(string Value, string newValue, string property)
        {
            // Without a provider the value is stored as given. Values that need no encryption, or
            // that the provider already sees as encrypted, are stored as given too, so a value is
            // not encrypted twice. Otherwise the encrypted text is compared with the stored text
            // and saved through the string setter.
            IInShopCryptoProvider encrProv = _BusinessCore.CryptoProvider;

            if (encrProv == null)
                return SetAttrribute(Value, newValue);
            else
                if (!encrProv.NeedEncryption(this, property) || encrProv.getIsEncrypted(newValue))
                    return SetAttrribute(Value, newValue);
                else
                {
                    string EncValue = (string)encrProv.EncryptProperty(this, property, newValue);
                    return SetAttrribute(Value, EncValue);
                }
        }
        /// <summary>
        /// Desifruji hodnotu na zaklade property definice v konfiguraci pokud je nastaven crypto Provider a je mozno dekryptovat  value v dane property
        /// </summary>
        /// <param name="Value"></param>
        /// <param name="property">jmeno property v ramci objektu ve kterem se jedna o dekryptovani property objektu</param>
        /// <returns></returns>
        protected string GetAttributeDecrypted(string Value, string property)
        {
            // Mirror of the setter: it decrypts only when a provider exists, the property needs
            // encryption and the value looks encrypted, so plain values stored earlier come back
            // unchanged.
            IInShopCryptoProvider encrProv = _BusinessCore.CryptoProvider;

            if (encrProv == null)
                return Value;
            else
                if (!encrProv.NeedEncryption(this, property) || !encrProv.getIsEncrypted(Value))
                    return Value;
                else
                    return (string)encrProv.DecryptProperty(this, property, Value);

        }

        #endregion

        #region Export to objectattributes
        /// <summary>
        /// Serializes the object for SetObjectAttributes: the attribute object, then, keyed by
        /// field name, sub-objects whose attribute class is Serializable and collections, which
        /// receive deepLevel plus one. Sub-objects keep the same level. It returns null when the
        /// object has no attributes or their class is not Serializable.
        /// </summary>
        internal ObjectAttributes GetObjectAttributes(int deepLevel)
        {
            if (Attributes == null || !HasSerializableAttributes())
                return null;
            ObjectAttributes list = new ObjectAttributes(Attributes);
            FieldInfo[] infos = GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (FieldInfo info in infos)
            {
                if (info.FieldType.IsSubclassOf(typeof(BaseBusinessObject)))
                {
                    BaseBusinessObject subObject = info.GetValue(this) as BaseBusinessObject;
                    if (subObject != null)
                    {
                        if (subObject.HasSerializableAttributes())
                        {
                            ObjectAttributes subList = subObject.GetObjectAttributes(deepLevel);
                            list.Add(info.Name, subList);
                        }
                    }
                }
                if (info.FieldType.IsSubclassOf(typeof(BasicCollection)))
                {
                    BasicCollection subCol = info.GetValue(this) as BasicCollection;
                    if (subCol != null)
                    {
                        ObjectAttributesList listAttrs = subCol.getObjectAttributesList(deepLevel + 1);
                        if (listAttrs != null)
                            list.Add(info.Name, listAttrs);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// True when the Attributes class itself carries SerializableAttribute; an attribute on a
        /// base class is not considered here.
        /// </summary>
        private bool HasSerializableAttributes()
        {
            object[] results = Attributes.GetType().GetCustomAttributes(typeof(SerializableAttribute), false);
            if (results != null && results.Length > 0)
                return true;
            else
                return false;
        }

        #endregion
    }
}
