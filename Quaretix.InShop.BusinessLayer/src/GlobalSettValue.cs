/*
 * Wraps one global setting row: key name, value type name, stored text value and default value,
 * under a parent subsection. LoadByKey finds the row from section, subsection and key: it first
 * checks the cache for a primary key saved under the path "Section\SubSection\Key", and otherwise
 * reads through the global settings module and caches both the primary key and the data.
 * GetSettValue turns the stored text into an object of the type named by ValueType through
 * XmlFormatter. The Value setter and GetSettValue share the STRINGEMPTY marker, so an empty string
 * survives a save and load round trip.
 */
using System;
using Quaretix.InShop.MicroCore;
using System.Data.SqlClient;
using Quaretix.InShop.Misc;
using System.Reflection;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
	public class GlobalSettValue: BaseBusinessObject
	{
        /// <summary>
        /// Written in place of an empty System.String value; GetSettValue turns it back into an
        /// empty string, or into a parse of null for any other value type.
        /// </summary>
        private const string STRINGEMPTY = "String.Empty";

        #region private variables
        private GlobalSettValueAttributes _Attributes=new GlobalSettValueAttributes(); 
        /// <summary>
        /// Parent subsection, filled lazily by the GlobalSettSubSection getter, or set directly by
        /// the key constructor when the key does not exist yet.
        /// </summary>
        private GlobalSettSubSection _GlobalSettSubSection = null;
        #endregion

        #region Public properties

        public int IDGlobalSettValue { get { return _Attributes.IDGlobalSettValue; } }
        public string KeyName { get { CheckAttributes("KeyName"); return _Attributes.KeyName; } set { _Attributes.KeyName = SetAttrribute(_Attributes.KeyName, value); } }
        public string ValueType { get { CheckAttributes("ValueType"); return _Attributes.ValueType; } set { _Attributes.ValueType = SetAttrribute(_Attributes.ValueType, value); } }
        /// <summary>
        /// Vraci hodnotu ulozenou v DB jako XML serializovany string..
        /// </summary>
        public string XmlValue { get { CheckAttributes("Value"); return _Attributes.Value; } set { _Attributes.Value = SetAttrribute(_Attributes.Value, value); } }
        /// <summary>
        /// Vraci hodnotu jako retezec. Metoda GetSettValue() pak vrati tuto hodnotu z XML formatu uz zpracovanou jako objekt
        /// </summary>
        public string Value
        { 
            get 
            { 
                CheckAttributes("Value"); 
                return _Attributes.Value; 
            } 
            // ValueType is compared ignoring case, so "System.String" and "system.string" both get
            // the marker; for ValueType "System.Int32" an empty string is stored as it is.
            set
            {
                //pokud je string prazdny, tak takovou hodnotu nelze ulozit. Misto toho se ulozi STRINGEMPTY
                if (value == string.Empty &&  _Attributes.ValueType.ToLower() == "system.string") 
                    _Attributes.Value = SetAttrribute(_Attributes.Value, STRINGEMPTY);
                else
                    _Attributes.Value = SetAttrribute(_Attributes.Value, value);
            } 
        }
        /// <summary>
        /// Read by GetSettValue only when Value is null or empty.
        /// </summary>
        public string DefaultValue { get { CheckAttributes("DefaultValue"); return _Attributes.DefaultValue; } set { _Attributes.DefaultValue = SetAttrribute(_Attributes.DefaultValue, value); } }
        /// <summary>Systemove id parent objektu</summary>
        public int IDGlobalSettSubSection {  get { CheckAttributes("IDGlobalSettSubSection"); return _Attributes.IDGlobalSettSubSection; } }        

        #endregion
      
        #region Public Objects
        /// <summary>
        /// The getter resolves the parent from IDGlobalSettSubSection and keeps it in the field;
        /// the setter also writes the parent's ID into the attributes, or int.MinValue when given
        /// null.
        /// </summary>
        public GlobalSettSubSection GlobalSettSubSection { get { return _GlobalSettSubSection = (GlobalSettSubSection)GetPropertyValue("GlobalSettSubSection", _GlobalSettSubSection, IDGlobalSettSubSection); } internal set { _GlobalSettSubSection = (GlobalSettSubSection)SetProperty(_GlobalSettSubSection, value, ref _Attributes.IDGlobalSettSubSection, value != null ? value.IDGlobalSettSubSection : int.MinValue); } }    
        #endregion
		/// <summary><para>Konstruktor pro hodnotu nastaveni. Tento konstruktor umi nacist hodnotu z DB podle jejiho id.</para></summary>
		/// <param name="inBusinessCore">
		/// Referencni promenna na BusinessCore.
		/// </param>
		/// <param name="PrimaryKey">
		/// Cislo hodnoty v DB.
		/// </param>
		public GlobalSettValue(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey){}
        /// <summary>Constructor pro data. Neprovadi se sp</summary>
        public GlobalSettValue(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property){}
        /// <summary>Constructor pro nezavisle objekty</summary>
        public GlobalSettValue(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects){}

        /// <summary>
        /// A missing key is not an error here: on EdbItmNotExists the object stays unloaded but
        /// carries the parent and key name, so it describes a new value for that key. Any other
        /// exception reaches the caller.
        /// </summary>
        internal GlobalSettValue(BusinessCore inBusinessCore, GlobalSettSubSection ParentSubSection, string Key): base(inBusinessCore)
        {
            try
            {
                LoadByKey(ParentSubSection.GlobalSettSection.SectionCode, ParentSubSection.SubSectionCode, Key);
            }
            catch (EdbItmNotExists)
            {
                _GlobalSettSubSection=ParentSubSection;
                _Attributes.IDGlobalSettSubSection= ParentSubSection.IDGlobalSettSubSection;
                _Attributes.KeyName=Key;
            }

        }

        /// <summary>
        /// Unlike the subsection constructor, any failure to find the key is thrown to the caller.
        /// </summary>
        internal GlobalSettValue(BusinessCore inBusinessCore, string Section, string SubSection, string Key)
            : base(inBusinessCore)
        {
            LoadByKey(Section, SubSection, Key);
        }

        protected void LoadByKey(string Section, string SubSection, string Key)
        {
            RESULT_STATE res; 
            
            // For example, section "LoyaltySetting", subsection "Basic" and key "ModuleEnabled"
            // give "LoyaltySetting\Basic\ModuleEnabled", joined by single backslashes.
            string sFullKey = Section+@"\"+SubSection+@"\"+Key;
            int iVariant=LoadPrimaryKeyForKeyFromCache(sFullKey);

            // int.MinValue means the cache holds no primary key for this path, so the setting has
            // to be read from the database.
            if (iVariant == int.MinValue)
            {
                BaseData data = AssignDataToMicroCore();
                GlobalSettingsModule module = _BusinessCore.MicroCore.GlobalSettings;
                BusinessConfig.SimpleProcedure procedure = GetProcedure("KEYNAME");
                res = module.ReadSettingByKey(Section, SubSection, Key, ref data, procedure.SqlName);
                if (res == RESULT_STATE.FINISHED)
                {
                    // The mapped tables must be assigned before the prefix and primary key are
                    // read from the data.
                    data.Data.Tables = procedure.MappedTables;
                    _Prefix = BaseBusinessObject.GetDataPrefix(data);
                    SetPrimaryKey(data.Data);
                    // Once the primary key is cached, the next load of the same path goes through
                    // LoadByPrimaryKey and skips the key procedure.
                    SavePrimaryKeyForKeyToCache(sFullKey,PrimaryKey);
                    SaveDataToCache(data.Data);
                }
                else
                    throw _BusinessCore.GetExceptionByResult(res);
            }
            else
                LoadByPrimaryKey(iVariant);
        }

        /// <summary>
        /// Metoda pro ulozeni primary keye objektu do cache pro nahodne identifikatory
        /// </summary>
        /// <param name="Key">Nahodny identifkator</param>
        /// <param name="Value">Primary key v db</param>
        protected void SavePrimaryKeyForKeyToCache(string Key, int Value)
        {
            // The cache name is built from the upper-cased runtime type name, so each subclass
            // type gets its own set of entries.
            string sObjName = GetType().ToString().ToUpper();
            sObjName = String.Format("$$__{0}_ByKey_&_", sObjName);
            _BusinessCore.Cache.Add(sObjName, Key, Value, 0, 0, 0, 0, 0, 3, System.DateTime.Now.AddMinutes(20));
        }

        /// <summary>
        /// Metoda pro ziskani primary keye z cache
        /// </summary>
        /// <param name="Key">Klic pod kterym je ulozen Primary key</param>
        /// <returns>Nalezena hodnota, int.MinValue pokud nenalezeno</returns>
        protected int LoadPrimaryKeyForKeyFromCache(string Key)
        {
            // Must produce exactly the same name as SavePrimaryKeyForKeyToCache; if the two
            // formats differ, every lookup misses.
            string tstcachename = GetType().ToString().ToUpper();
            tstcachename = String.Format("$$__{0}_ByKey_&_", tstcachename);
            object res = _BusinessCore.Cache.Get(tstcachename, Key, 0, 0, 0, 0, 0);
            // An entry that is missing or is not an int counts as a miss.
            if ((res != null) && (res is int))
                return (int)res;

            return int.MinValue;
        }

        /// <summary>
        /// Only serializes the object and returns the XML text; nothing is assigned to Value, so
        /// the caller has to store the result itself.
        /// </summary>
        public string SetValue(object Value)
        {
            //first serialize the given object
            return XmlFormatter.Format(Value);
        }

        /// <summary>Prevede hodnotu value v textu na objekt typu podle ValueType</summary>        
        public object GetSettValue()
        {
            try
            {
                // Passing false means an unknown type name gives null instead of an exception, and
                // passing true makes the lookup ignore case; unknown types are parsed as string.
                Type atype = Type.GetType(ValueType, false, true);
                if (atype == null)
                    atype = typeof(string);

                // When Value is null or empty, DefaultValue is parsed instead; if both are empty
                // the result is null.
                if (Value == string.Empty || Value==null)
                {
                    if (DefaultValue == string.Empty || DefaultValue == null)
                        return null;
                    return XmlFormatter.Parse(DefaultValue, atype);
                }

                // The marker is checked before the general parse so that it becomes an empty
                // string and is not parsed as the literal text.
                if (Value==STRINGEMPTY && ValueType.ToLower()==("system.string"))
                    return XmlFormatter.Parse(string.Empty, atype);

                if (Value ==STRINGEMPTY)
                    return XmlFormatter.Parse((string)null, atype);

                return XmlFormatter.Parse(Value, atype);
            }
            catch (Exception)
            {
                // Any parse or type failure also gives null, so a caller cannot tell a broken
                // value from a missing one.
                return null;
            }
        }
        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        /// <summary>
        /// This is the same module that LoadByKey uses to read the setting.
        /// </summary>
        protected override BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.GlobalSettings;
        }
	}
}
