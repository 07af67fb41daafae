/*
 * A business object for one subsection of global settings. It owns a lazily created collection of
 * key/value entries. A subsection loads either by primary key or by its section and subsection
 * names. A name lookup caches the primary key, and later lookups go through LoadByPrimaryKey. The
 * getters match keys case-insensitively. Each add or update clears the parent section's cached
 * table, provided a parent object is held. Saving writes the subsection first and then its values,
 * and only if the values collection was ever created.
 */
namespace Quaretix.InShop.BusinessLayer {
    using System;
    using Quaretix.InShop.MicroCore;
    using Quaretix.InShop.BusinessLayer.BusinessConfig;
    public class GlobalSettSubSection : BaseBusinessObject {
        #region Protected properties
        private Quaretix.InShop.MicroCore.GlobalSettSubSectionAttributes
           _Attributes = new Quaretix.InShop.MicroCore.GlobalSettSubSectionAttributes();
        protected override BaseAttributes Attributes {
            get {
                return _Attributes;
            }
        }
        #endregion
        #region Attributes properties
        public int IDGlobalSettSubSection {
            get {
                return _Attributes.IDGlobalSettSubSection;
            }
        }
        public string SubSectionCode {
            get {
                CheckAttributes("SubSectionCode");
                return _Attributes.SubSectionCode;
            }
            set {
                _Attributes.SubSectionCode = SetAttrribute(_Attributes.SubSectionCode, value);
            }
        }
        public string Description {
            get {
                CheckAttributes("Description");
                return _Attributes.Description;
            }
            set {
                _Attributes.Description = SetAttrribute(_Attributes.Description, value);
            }
        }
        public int IDGlobalSettSection {
            get {
                CheckAttributes("IDGlobalSettSection");
                return _Attributes.IDGlobalSettSection;
            }
        }
        GlobalSettSection _GlobalSettSection = null;
        public GlobalSettSection GlobalSettSection {
            get {
                return _GlobalSettSection = (GlobalSettSection)GetPropertyValue("GlobalSettSection", _GlobalSettSection, IDGlobalSettSection);
            }
            internal set {
                _GlobalSettSection = (GlobalSettSection)SetProperty(_GlobalSettSection, value, ref _Attributes.IDGlobalSettSection, value != null ? value.IDGlobalSettSection : int.MinValue);
            }
        }
        #endregion
        /// <summary>
        /// Null until Values is first read, so a subsection that never touched its values does not
        /// save them.
        /// </summary>
        GlobalSettValueCollection _Values = null;
        #region Constructor registration
        public GlobalSettSubSection(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
        public GlobalSettSubSection(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, System.Object[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }
        public GlobalSettSubSection(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        /// <summary>
        /// Builds a new subsection under ParentSection and copies its key at once. ParentSection
        /// must not be null.
        /// </summary>
        internal GlobalSettSubSection(BusinessCore inBusinessCore, GlobalSettSection ParentSection)
            : base(inBusinessCore) {
            _GlobalSettSection = ParentSection;
            _Attributes.IDGlobalSettSection = ParentSection.IDGlobalSettSection;
        }

        internal GlobalSettSubSection(BusinessCore inBusinessCore, string Section, string SubSection)
            : base(inBusinessCore) {
            LoadBySubSection(Section, SubSection);
        }

        #endregion
        #region Loading methods

        /// <summary>
        /// The cache key joins both names with a backslash, for example "ORDERSETTINGS\GENERAL". A
        /// cache hit skips the procedure call entirely.
        /// </summary>
        protected void LoadBySubSection(string Section, string SubSection) {
            // pokusit se nacist PK z Cache
            string key = Section + @"\" + SubSection;
            int pk = LoadPrimaryKeyForSubSectionFromCache(key);
            if (pk == int.MinValue) {  // neni v cache, cist z databaze
                BaseData Data = AssignDataToMicroCore();
                SimpleProcedure Procedure = GetProcedure("SUBSECTION");
                RESULT_STATE result = _BusinessCore.MicroCore.GlobalSettings.ReadSubSectionByName(Section, SubSection, ref Data, Procedure.SqlName);
                // Only FINISHED counts as success. Any other result is turned into an exception by
                // the business core.
                if (result == RESULT_STATE.FINISHED) {
                    Data.Data.Tables = Procedure.MappedTables;
                    _Prefix = GetDataPrefix(Data);
                    // The primary key must be set before SavePrimaryKeyForSubSectionToCache, which
                    // reads it from Attributes.
                    SetPrimaryKey(Data.Data);
                    SavePrimaryKeyForSubSectionToCache(key);
                    SaveDataToCache(Data.Data);
                }
                else throw _BusinessCore.GetExceptionByResult(result);
            }
            else LoadByPrimaryKey(pk);
        }

        /// <summary>
        /// Ulozi podklic zaznamu z BD do cache pro rychle vyhledavani z cache
        /// Pro jeden subsection ulozime o odkaz je.
        /// </summary>
        protected void SavePrimaryKeyForSubSectionToCache(string Key) {
            // The cache category is built from the upper-cased runtime type name, so derived types
            // keep separate entries.
            string cachedType = GetType().ToString().ToUpper();
            cachedType = string.Format("$$__{0}_BySubSection_&_", cachedType);
            // Stores the current primary key under the section\subsection key, with a time 20
            // minutes from now.
            _BusinessCore.Cache.Add(cachedType, Key, Attributes.GetPrimaryKey(), 0, 0, 0, 0, 0, 3, DateTime.Now.AddMinutes(20));
        }

        /// <summary>
        /// Nacte z cache podklic pro zasebnove v parametru metody.
        /// Cache by mela ovladat i nastaven casovy udaj, jelikoz muze
        /// dojit ke zmene v databazi mimo interface BE.
        /// </summary>
        protected int LoadPrimaryKeyForSubSectionFromCache(string Key) {
            string cachedType = GetType().ToString().ToUpper();
            cachedType = string.Format("$$__{0}_BySubSection_&_", cachedType);
            object o = _BusinessCore.Cache.Get(cachedType, Key, 0, 0, 0, 0, 0);
            // Anything other than an int is treated as a miss, and int.MinValue tells the caller
            // to read from the database.
            if (o != null && o is int) return (int)o;
            else return int.MinValue;
        }

        #endregion
        #region Save methods
        #endregion
        #region add support functions
        /// <summary>
        /// Vytvori polozku ve struktue, je potreba volat save.
        /// </summary>
        public GlobalSettValue AddKey(string Key) {
            // Clears the parent's table before creating the entry, so cached section data is
            // rebuilt later.
            if ((_GlobalSettSection != null))
                _GlobalSettSection.ClearTable();
            return new GlobalSettValue(_BusinessCore, this, Key);
        }
        #endregion

        #region Creators
        [ExchangeAttrs(true, "GlobalSettSubSection")]
        public GlobalSettValueCollection Values {
            get {
                if (_Values == null)
                    _Values = new GlobalSettValueCollection(_BusinessCore, "Values", this);
                return _Values;
            }
        }
        #endregion
        #region GetSettValue functions
        /// <summary>
        /// Compares lower-cased keys and returns the value of the first match. It returns null when
        /// no key matches.
        /// </summary>
        public object GetSettValue(string Key) {
            for (int i = 0; i < Values.Count; i++) {
                if (Values[i].KeyName.ToLower().CompareTo(Key.ToLower()) == 0)
                    return Values[i].GetSettValue();
            }
            return null;
        }

        public GlobalSettValue GetSettValueObject(string Key) {
            for (int i = 0; i < Values.Count; i++) {
                if (Values[i].KeyName.ToLower().CompareTo(Key.ToLower()) == 0)
                    return Values[i];
            }
            return null;
        }

        /// <summary>
        /// The default is returned both when the key is missing and when the stored value is null.
        /// </summary>
        public object GetSettValue(string Key, object DefaultValue) {
            object ObjValue = DefaultValue;
            for (int i = 0; i < Values.Count; i++) {
                if (Values[i].KeyName.ToLower().CompareTo(Key.ToLower()) == 0) {
                    ObjValue = Values[i].GetSettValue();
                    if (ObjValue == null)
                        ObjValue = DefaultValue;
                    break;
                }
            }
            return ObjValue;
        }
        #endregion
        #region SettGlobalValue functions
        /// <summary>
        /// Updates an existing key only. A missing key is ignored.
        /// </summary>
        public void SettGlobalValue(string Key, object Value) {
            SettGlobalValue(Key, Value, false);
        }

        public void SettGlobalValue(string Key, object Value, bool addIfMissing) {
            bool bKeyFound = false;

            for (int i = 0; i < Values.Count; i++) {
                if (Values[i].KeyName.ToLower().CompareTo(Key.ToLower()) == 0) {
                    // SetValue's result is assigned to Value, and the search stops at the first
                    // matching key.
                    Values[i].Value = Values[i].SetValue(Value);
                    bKeyFound = true;
                    break;
                }
            }
            // pokud nebyl klic nalezen a je nastaven add -> pridat
            if (addIfMissing && !bKeyFound) {
                if (!bKeyFound) {
                    // A missing key is added only with a non-null value. Its type name comes from
                    // Value.GetType(), for example "System.Int32". A null value for a missing key
                    // changes nothing.
                    if (Value != null)
                        AddGlobalSettValue(Key, Value, Value.GetType().ToString());
                    // else toto je chyba a nelze nic udelat, protoztoze pridavat string je
					// v esscenci duplikace nasledujiciho AddGlobalValue
                }
            }
            // aktualizace cache
            if ((_GlobalSettSection != null))
                _GlobalSettSection.ClearTable();
        }

        /// <summary>
        /// Unlike the boolean overload, this always adds a missing key, using the caller's
        /// ValueType even when Value is null.
        /// </summary>
        public void SettGlobalValue(string Key, object Value, string ValueType) {
            bool bKeyFound = false;

            for (int i = 0; i < Values.Count; i++) {
                if (Values[i].KeyName.ToLower().CompareTo(Key.ToLower()) == 0) {
                    Values[i].Value = Values[i].SetValue(Value);
                    bKeyFound = true;
                    break;
                }
            }
            // pokud nebyl klic nalezen pridat sysntaxi
            if (!bKeyFound) {
                this.AddGlobalSettValue(Key, Value, ValueType);
            }
            // aktualizace cache
            if ((_GlobalSettSection != null))
                _GlobalSettSection.ClearTable();
        }

        /// <summary>
        /// The value is set through SetValue before ValueType is assigned, then the entry is added
        /// to Values and saved with the subsection.
        /// </summary>
        public void AddGlobalSettValue(string key, object Value, string ValueType) {
            GlobalSettValue Val = new GlobalSettValue(_BusinessCore, this, key);
            Val.Value = Val.SetValue(Value);
            Val.ValueType = ValueType;
            Values.Add(Val);
            // aktualizace cache
            if ((_GlobalSettSection != null))
                _GlobalSettSection.ClearTable();
        }
        #endregion
        #region Other methods
        protected override Quaretix.InShop.MicroCore.BaseModule Get_Module() {
            return _BusinessCore.MicroCore.GlobalSettings;
        }
        /// <summary>
        /// The subsection's own row is saved first, then the values.
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion) {
            base.SaveAttrs(CheckVersion);
            if (_Values != null)
                Values.SaveCollection(CheckVersion);
        }
        protected override EnumSaveState GetPropertiesState() {
            EnumSaveState iRetSaveState = base.GetPropertiesState();
            // Any change in the values collection marks the whole subsection UPDATED. Otherwise
            // the base state is kept.
            iRetSaveState = WriteCollectionToSaveInfos(_Values, "Values") == EnumSaveState.UNCHANGED ? iRetSaveState : EnumSaveState.UPDATED;
            return iRetSaveState;
        }
        #endregion
    } // class
} // Quaretix.InShop.BusinessLayer
