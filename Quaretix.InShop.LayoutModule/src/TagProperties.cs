/*
 * Represents one configurable property of a tag as a business object. Its persisted fields live in
 * a TagPropertiesAttributes instance that is read through CheckAttributes and written through
 * SetAttrribute. Per-profile values and per-profile-and-language values sit in two child
 * collections that are created on first use. GetTagPropertyValue resolves a typed value in this
 * order: the language row for the active profile and language when the property is language
 * dependent, then the active profile's value, then the default. GetOverTypedValue converts each of
 * these into the stored Type. Possible values and texts are kept as semicolon-joined strings and
 * parsed back into cached lists, and saving writes the attributes before any child collection that
 * has been created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Reflection;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Tag Property.
    /// </summary>
    public class TagProperties : BaseBusinessObject
    {
        /// <summary>
        /// Holds every persisted field; the Attributes override hands it to the base class, and
        /// each property below reads or writes one of its fields.
        /// </summary>
        private TagPropertiesAttributes _Attributes = new TagPropertiesAttributes();
        private Tag _Tag;
        private TagPropertiesValuesCollection _TagPropertiesValues;
        private TagPropertyLangValueCollection _TagPropertyLangValues;
        /// <summary>
        /// Assigned only by CreateTagPropertiesValue; the TagValue property performs its own lookup
        /// by the active profile and does not read this field.
        /// </summary>
        private TagPropertiesValues _TagValue;

        /// <summary>
        /// Cache for Type, filled from the stored type name on the first read that resolves it.
        /// </summary>
        private Type _Type;
        /// <summary>
        /// Cache of the default converted to Type; while it is null, each read of DefaultValue
        /// converts the stored default again.
        /// </summary>
        private object _DefaultValue;
        /// <summary>
        /// Parsed forms of StrPossibleValues and StrPossibleTexts; each stays null while its stored
        /// string is empty, so it is parsed again on the next read.
        /// </summary>
        private List<object> _PossibleValues;
        private List<string> _PossibleTexts;

        public TagProperties(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }
        public TagProperties(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        public TagProperties(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
            
        }
        public TagProperties(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }

        public TagProperties(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }
        
        
        protected override BaseAttributes Attributes
        {
            get
            {
                return _Attributes;
            }
        }
        
        /// <summary>
        /// Own attributes are saved before the children; a child collection that was never created
        /// through its property is null and is skipped.
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            base.SaveAttrs(CheckVersion);
            if (_TagPropertiesValues != null)
                _TagPropertiesValues.SaveCollection(CheckVersion);
            if (_TagPropertyLangValues != null)
                _TagPropertyLangValues.SaveCollection(CheckVersion);
        }

        /// <summary>
        /// Pridani hodnoty pro property
        /// </summary>
        public void CreateTagPropertiesValue()
        {
            // The new value is tied to this property and to the active profile before it is added;
            // reading TagPropertiesValues creates that collection if it does not exist yet.
            this._TagValue = new TagPropertiesValues(_BusinessCore);
            this._TagValue.TagProperties = this;
            this._TagValue.Profile = _BusinessCore.ActiveProfile as Profile;
            this.TagPropertiesValues.Add(this._TagValue);
        }

        /// <summary>
        /// Vrati hodnotu objektu ve spravnem typu. DEF.string, str.NULL = str.Empty
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public object GetOverTypedValue(object strValue)
        {
            // Needs Type to resolve to a non-null type, because the static overload calls
            // IsSubclassOf on it first.
            return GetOverTypedValue(strValue, this.Type);
        }

        public static object GetOverTypedValue(object strValue, Type typeProperty)
        {
            // Stays null when conversion fails: every branch except the enum one catches the
            // conversion error, so bad text yields null instead of an exception.
            object oResult = null;

            // Enums are handled before the switch because an enum type reports the TypeCode of its
            // underlying integer; empty input leaves null, and a name that Enum.Parse rejects
            // throws, since this branch has no catch.
            if (typeProperty.IsSubclassOf(typeof(Enum)))
            {
                if (strValue != null && strValue != DBNull.Value && strValue.ToString() != String.Empty)
                    oResult = Enum.Parse(typeProperty, strValue.ToString());

            }

            else
                switch (Type.GetTypeCode(typeProperty))
                {

                    // Lowercasing first makes "true" match in any casing, while "1" and "on" must
                    // match exactly, so "True" gives true but "ON" gives false; null, DBNull and
                    // empty text give false.
                    case TypeCode.Boolean:
                        {
                            try
                            {
                                if (strValue != null && strValue != DBNull.Value && strValue.ToString() != String.Empty)
                                    oResult = (strValue.ToString().ToLower().CompareTo("true") == 0 || strValue.ToString().CompareTo("1") == 0 || strValue.ToString().CompareTo("on") == 0 ? true : false);
                                else
                                    oResult = false;
                            }
                            catch
                            {
                            }
                            break;
                        }
                    // Null, DBNull and empty text give (byte)0; text outside 0 to 255 fails and
                    // yields null.
                    case TypeCode.Byte:
                        {
                            try
                            {
                                if (strValue != null && strValue != DBNull.Value && strValue.ToString() != String.Empty)
                                    oResult = (Convert.ToByte(strValue, new System.Globalization.CultureInfo("en-US")));
                                else
                                    oResult = (byte)0;
                            }
                            catch
                            {
                            }
                            break;
                        }
                    // Null, DBNull and empty text give DateTime.MinValue; other text is read with
                    // en-US conventions, month before day.
                    case TypeCode.DateTime:
                        {
                            try
                            {
                                if (strValue != null && strValue != DBNull.Value && strValue.ToString() != String.Empty)
                                    oResult = (Convert.ToDateTime(strValue, new System.Globalization.CultureInfo("en-US")));
                                else
                                    oResult = DateTime.MinValue;
                            }
                            catch
                            {
                            }
                            break;
                        }
                    // Because en-US fixes the decimal point, "3.5" reads as three and a half
                    // whatever the thread culture is; empty input gives 0.0.
                    case TypeCode.Double:
                        {
                            try
                            {
                                if (strValue != null && strValue != DBNull.Value && strValue.ToString() != String.Empty)
                                    oResult = (Convert.ToDouble(strValue, new System.Globalization.CultureInfo("en-US")));
                                else
                                    oResult = (double)0;
                            }
                            catch
                            {
                            }
                            break;
                        }
                    // Unlike the other numeric branches, int.Parse here uses the current culture;
                    // "12" gives 12, while "12.0" fails and yields null.
                    case TypeCode.Int32:
                        {
                            try
                            {
                                if (strValue != null && strValue != DBNull.Value && strValue.ToString() != String.Empty)
                                    oResult = (int.Parse(strValue.ToString()));
                                else
                                    oResult = 0;
                            }
                            catch
                            {
                            }
                            break;
                        }
                    // Null, DBNull and empty text all become string.Empty, never null.
                    case TypeCode.String:
                        {
                            try
                            {
                                if (strValue != null && strValue != DBNull.Value && strValue.ToString() != String.Empty)
                                    oResult = (Convert.ToString(strValue, new System.Globalization.CultureInfo("en-US")));
                                else
                                    oResult = (string.Empty);
                            }
                            catch
                            {
                            }
                            break;
                        }
                    // Empty input gives 0; a negative number such as "-1" fails and yields null.
                    case TypeCode.UInt32:
                        {
                            try
                            {
                                if (strValue != null && strValue != DBNull.Value && strValue.ToString() != String.Empty)
                                    oResult = (Convert.ToUInt32(strValue, new System.Globalization.CultureInfo("en-US")));
                                else
                                    oResult = (UInt32)0;
                            }
                            catch
                            {
                            }
                            break;
                        }
                    // Any other TypeCode goes through Convert.ChangeType with en-US; empty input
                    // returns string.Empty whatever the target type is.
                    default:
                        {
                            try
                            {
                                if (strValue != null && strValue != DBNull.Value && strValue.ToString() != String.Empty)
                                    oResult = (Convert.ChangeType(strValue, typeProperty, new System.Globalization.CultureInfo("en-US")));
                                else
                                    oResult = string.Empty;
                            }
                            catch
                            {
                            }
                            break;
                        }
                }

            return oResult;
        }

        /// <summary>
        /// Vrati hodnotu pro daný tag, DEFAULT neni, pokud tak priradi hodnotu NULL.
        /// </summary>
        private object GetTagPropertyNonLangValue()
        {
            object strResult = null;

            
            // The active profile's stored value takes precedence; when that profile has no value
            // row, the stored default is converted instead.
            if (TagValue != null)
                strResult = GetOverTypedValue(TagValue.Value);
            else
                strResult = GetOverTypedValue(DefaultValue);

            return strResult;
        }

        /// <summary>
        /// Dostane hodnotu tagu. Pokud je LangDependat, vraci se nasledujici hodnota:
        /// lang.value, pokud exe tak ve vychozim jazyce vraci value, nenastaveno nedefaultni_vychozi_jazyk.defaultvalue, nebo nastaveno.value
        /// </summary>
        public object GetTagPropertyValue()
        {
            object ret;
            // A language-dependent property first looks for the row of the active profile and
            // active language; if that row is missing, it falls back to the profile value or the
            // default, so an untranslated language shows the non-language value.
            if (LangDependant)
            {
                TagPropertyLangValue t = TagPropertyLangValues.GetByProfileAndLanguage(_BusinessCore.ActiveProfile.PrimaryKey, _BusinessCore.ActiveLanguage.IDLanguage);
                if (t == null)
                {
                    ret = GetTagPropertyNonLangValue();
                }
                else
                {
                    ret = GetOverTypedValue(t.Value);
                }
            }
            else
                ret = GetTagPropertyNonLangValue();
            return ret;
        }

        public object GetTagPropertyLangValue(int IDLanguage, int IDProfile)
        {
            // When the property is not language dependent, ret stays null and the conversion below
            // turns it into Type's empty value, for example 0 for Int32 or false for Boolean.
            object ret = null;
            if (LangDependant)
            {
                ret = TagPropertyLangValues.GetValue(IDProfile, IDLanguage, Type);
            }
            ret = GetOverTypedValue(ret);
            return ret;
        }

        public void SetTagPropertyLangValue(int IDLanguage, int IDProfile, object Value)
        {
            // A property that is not language dependent ignores the call and stores nothing.
            if (LangDependant)
            {
                TagPropertyLangValue t = TagPropertyLangValues.GetByProfileAndLanguage(IDProfile, IDLanguage);

                if (t == null)
                {
                    // A row for this profile and language is created and added on the first set
                    // and reused on later sets.
                    t = new TagPropertyLangValue(_BusinessCore, IDTagProperties, IDProfile, IDLanguage, true);
                    TagPropertyLangValues.Add(t);
                }
                // The value is first converted to Type and then stored as text, so reads convert
                // it back through GetOverTypedValue; a null conversion result stores null.
                object obj = StaticFunctions.ConvertToSystemType(Value, Type);
                if (obj != null)
                    t.strValue = obj.ToString();
                else
                    t.strValue = null;
            }
        }

        public void ResetTagPropertyLangValue(int IDLanguage, int IDProfile)
        {
            if (LangDependant)
            {
                // Drops the row for that profile and language, if it exists, so later reads fall
                // back to the profile value or the default.
                TagPropertyLangValues.RemoveProfileAndLanguage(IDProfile, IDLanguage);
            }
        }

        #region Properties

        /// <summary>
        /// Every attribute getter below calls CheckAttributes with the field name before reading,
        /// and every setter passes the old and the new value through SetAttrribute, storing what
        /// that call returns.
        /// </summary>
        public int IDTagProperties
        {
            get
            {
                base.CheckAttributes("IDTagProperties");
                return _Attributes.IDTagProperties;
            }
        }
        public int Using
        {
            get
            {
                base.CheckAttributes("Using");
                return _Attributes.Using;
            }
            set
            {
                _Attributes.Using = base.SetAttrribute(_Attributes.Using, value);
            }
        }
        public int Priority
        {
            get
            {
                base.CheckAttributes("Priority");
                return _Attributes.Priority;
            }
            set
            {
                _Attributes.Priority = base.SetAttrribute(_Attributes.Priority, value);
            }
        }
        public int Hidden
        {
            get
            {
                base.CheckAttributes("Hidden");
                return _Attributes.Hidden;
            }
            set
            {
                _Attributes.Hidden = base.SetAttrribute(_Attributes.Hidden, value);
            }
        }
        public string Name
        {
            get
            {
                base.CheckAttributes("Name");
                return _Attributes.Name;
            }
            set
            {
                _Attributes.Name = base.SetAttrribute(_Attributes.Name, value);
            }
        }
        public bool LangDependant
        {
            get
            {
                base.CheckAttributes("LangDependant");
                return _Attributes.LangDependant;
            }
            set
            {
                _Attributes.LangDependant = base.SetAttrribute(_Attributes.LangDependant, value);
            }
        }
        public bool ManagerHidden
        {
            get
            {
                base.CheckAttributes("ManagerHidden");
                return _Attributes.ManagerHidden;
            }
            set
            {
                _Attributes.ManagerHidden = base.SetAttrribute(_Attributes.ManagerHidden, value);
            }
        }

        public string TextID
        {
            get
            {
                base.CheckAttributes("TextID");
                return _Attributes.TextID;
            }
            set
            {
                _Attributes.TextID = base.SetAttrribute(_Attributes.TextID, value);
            }
        }
        public string Description
        {
            get
            {
                base.CheckAttributes("Description");
                return _Attributes.Description;
            }
            set
            {
                _Attributes.Description = base.SetAttrribute(_Attributes.Description, value);
            }
        }

        public int IDTag
        {
            get
            {
                base.CheckAttributes("IDTag");
                return _Attributes.IDTag;
            }
            set
            {
                _Attributes.IDTag = base.SetAttrribute(_Attributes.IDTag, value);
            }
        }


        public System.Type Type
        {
            get
            {
                // System.Type.GetType finds a plain full name only in the calling assembly or
                // mscorlib, and otherwise needs an assembly-qualified name; an unresolved name
                // leaves null, and resolution is retried on the next read.
                if (this._Type == null)
                {
                    base.CheckAttributes("Type");
                    this._Type = System.Type.GetType(_Attributes.Type);
                }
                return this._Type;
            }
            set
            {
                // A null assignment is ignored; otherwise the type's FullName, not its
                // assembly-qualified name, is what gets stored.
                if (value != null)
                {
                    this._Type = value;
                    _Attributes.Type = base.SetAttrribute(_Attributes.Type, _Type.FullName);
                }
            }

        }
        /// <summary>
        /// Raw stored type name; writing it does not clear the cached Type.
        /// </summary>
        public string strType
        {
            get
            {
                base.CheckAttributes("Type");
                return _Attributes.Type;
            }
            set
            {
                _Attributes.Type = base.SetAttrribute(_Attributes.Type, value);
            }
        }

        /// <summary>
        /// The state becomes UPDATED when either child collection reports anything other than
        /// UNCHANGED; a collection that was never created is passed as null.
        /// </summary>
        protected override EnumSaveState GetPropertiesState()
        {
            EnumSaveState state = base.GetPropertiesState();

            if (WriteCollectionToSaveInfos(_TagPropertiesValues, "TagPropertiesValues") != EnumSaveState.UNCHANGED)
                state = EnumSaveState.UPDATED;

            if (WriteCollectionToSaveInfos(_TagPropertyLangValues, "TagPropertyLangValues") != EnumSaveState.UNCHANGED)
                state = EnumSaveState.UPDATED;

            return state;
        }

        public string StrDefaultValue
        {
            get
            {
                base.CheckAttributes("DefaultValue");
                // A null stored default is shown as string.Empty; any other value is shown through
                // ToString.
                return _Attributes.DefaultValue == null ? string.Empty : _Attributes.DefaultValue.ToString();
            }
            set
            {
                _Attributes.DefaultValue = base.SetAttrribute(_Attributes.DefaultValue, value);
            }
        }
        public object DefaultValue
        {
            get
            {
                // The stored default, converted to Type, is cached here; the setter stores the raw
                // value as given and does not convert it.
                if (_DefaultValue == null)
                {
                    base.CheckAttributes("DefaultValue");
                    _DefaultValue = GetOverTypedValue(_Attributes.DefaultValue);
                }
                return _DefaultValue;
            }
            set
            {
                _Attributes.DefaultValue = base.SetAttrribute(_Attributes.DefaultValue, value);
            }
        }
        public string StrPossibleValues
        {
            get
            {
                base.CheckAttributes("PossibleValues");
                return _Attributes.PossibleValues;
            }
            set
            {
                _Attributes.PossibleValues = base.SetAttrribute(_Attributes.PossibleValues, value);
            }
        }

        public string StrPossibleTexts
        {
            get
            {
                base.CheckAttributes("PossibleTexts");
                return _Attributes.PossibleTexts;
            }
            set
            {
                _Attributes.PossibleTexts = base.SetAttrribute(_Attributes.PossibleTexts, value);
            }
        }

        public List<object> PossibleValues
        {
            get
            {
                if (_PossibleValues == null)
                {
                    try
                    {
                        base.CheckAttributes("PossibleValues");

                        // Parsed on first read by splitting on semicolons outside double quotes
                        // and converting each piece to Type; for example, "1;2;\"3;4\"" with Int32
                        // gives 1, 2 and then null, because "3;4" fails int.Parse.
                        if (_Attributes.PossibleValues != null && _Attributes.PossibleValues != string.Empty)
                        {
                            _PossibleValues = new List<object>();
                            string[] strPossibleValues = SplitBySemiColon(_Attributes.PossibleValues);
                            foreach (string str in strPossibleValues)
                            {
                                _PossibleValues.Add(GetOverTypedValue(str));
                            }
                        }
                    }
                    catch
                    {
                    }

                }
                return _PossibleValues;
            }
            set
            {
                // A null list is ignored; otherwise items are joined with ";" and no quoting, so
                // [1, 2, 3] is stored as "1;2;3" and an empty list as "".
                if (value != null)
                {
                    _PossibleValues = value;
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < _PossibleValues.Count; i++)
                    {
                        sb.Append(_PossibleValues[i].ToString());
                        if (i < _PossibleValues.Count - 1)
                            sb.Append(";");
                    }
                    _Attributes.PossibleValues = base.SetAttrribute(_Attributes.PossibleValues, sb.ToString());
                }
            }
        }

        public List<string> PossibleTexts
        {
            get
            {
                if (_PossibleTexts == null)
                {
                    try
                    {
                        base.CheckAttributes("PossibleTexts");

                        // Uses the same quote-aware split as PossibleValues, but the pieces are
                        // kept as strings with no type conversion.
                        if (_Attributes.PossibleTexts != null && _Attributes.PossibleTexts != string.Empty)
                        {
                            _PossibleTexts = new List<string>();
                            string[] strPossibleValues = SplitBySemiColon(_Attributes.PossibleTexts);
                            foreach (string str in strPossibleValues)
                            {
                                _PossibleTexts.Add(str);
                            }
                        }
                    }
                    catch
                    {
                    }

                }
                return _PossibleTexts;
            }
            set
            {
                if (value != null)
                {
                    _PossibleTexts = value;
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < _PossibleTexts.Count; i++)
                    {
                        sb.Append(_PossibleTexts[i].ToString());
                        if (i < _PossibleTexts.Count - 1)
                            sb.Append(";");
                    }
                    _Attributes.PossibleTexts = base.SetAttrribute(_Attributes.PossibleTexts, sb.ToString());
                }
            }
        }

        public Tag Tag
        {
            get
            {
                base.CheckAttributes("IDTag");
                // The tag is loaded by IDTag on first read and then cached; later changes to IDTag
                // through its own setter do not reload it.
                if (_Tag == null)
                    _Tag = new Tag(_BusinessCore, IDTag);
                return _Tag;

            }
            set
            {
                // SetProperty also writes the new tag's IDTag into the attributes; a null tag
                // writes int.MinValue, the unset marker.
                _Tag = (Tag)SetProperty(_Tag, value, ref _Attributes.IDTag, value != null ? value.IDTag : int.MinValue);
            }
        }
        /// <summary>
        /// Lepsi alias pro tag
        /// </summary>
        public Tag TagItem
        {
            get
            {
                return Tag;
            }
            set
            {
                Tag = value;
            }
        }
        [ExchangeAttrs(true, "TagProperties")]
        public TagPropertiesValuesCollection TagPropertiesValues
        {
            get
            {
                // Created on first read with this property as owner and then reused, which is also
                // what makes SaveAttrs and GetPropertiesState include it.
                if (_TagPropertiesValues == null)
                    _TagPropertiesValues = new TagPropertiesValuesCollection(_BusinessCore, "TagPropertiesValuesCollection", this);
                return _TagPropertiesValues;
            }
        }

        [ExchangeAttrs(true, "TagProperties")]
        public TagPropertyLangValueCollection TagPropertyLangValues
        {
            get
            {
                if (_TagPropertyLangValues == null)
                {
                    // Both branches build the same collection; only the non-language-dependent
                    // case marks it ManuallyFilled.
                    if (LangDependant)
                    {
                        _TagPropertyLangValues = new TagPropertyLangValueCollection(_BusinessCore, "TagPropertyLangValues", this);
                    }
                    else
                    {
                        _TagPropertyLangValues = new TagPropertyLangValueCollection(_BusinessCore, "TagPropertyLangValues", this);
                        _TagPropertyLangValues.ManuallyFilled = true;
                    }
                }
                return _TagPropertyLangValues;
            }
        }

        public void RemoveValueForProfile(int IDProfile)
        {
            // Removes the value of the given profile, if there is one.
            TagPropertiesValues profileValue = TagPropertiesValues.GetByProfile(new Profile(_BusinessCore, IDProfile));
            // The match is removed by its position in the collection.
            if (profileValue != null)
                TagPropertiesValues.Remove(profileValue.CollectionIndex);
        }


        /// <summary>
        /// Kdyby to nekdo potreboval.
        /// </summary>
        public TagPropertiesValues TagValue
        {
            get
            {
                // Looked up again on every read for the active profile; null when that profile has
                // no value row.
                return TagPropertiesValues.GetByProfile(_BusinessCore.ActiveProfile as Profile);
            }
        }
        #endregion

        #region Split by semicolon helper routines
        /// <summary>
        /// Double quotes toggle a quoted section and are dropped, and a semicolon inside quotes
        /// stays in the piece; "a;\"b;c\";" splits into "a" and "b;c" because a trailing empty
        /// piece is not added, while "a;;b" splits into "a", "" and "b".
        /// </summary>
        private string[] SplitBySemiColon(string str)
        {
            ArrayList retVal = new ArrayList();
            ArrayList charMaterial = new ArrayList();

            char[] charArray = (str).ToCharArray();

            bool openedString = false;

            foreach (char c in charArray)
            {
                if (c.CompareTo('\"') == 0)
                {
                    openedString = !openedString ? true : false;
                    continue;
                }
                if (c.CompareTo(';') == 0 && !openedString)
                {
                    retVal.Add(ArrayListToString(charMaterial));
                    charMaterial.Clear();
                    continue;
                }
                charMaterial.Add(c);
            }
            if (charMaterial.Count > 0)
                retVal.Add(ArrayListToString(charMaterial));

            return (string[])retVal.ToArray(typeof(string));
        }
        /// <summary>
        /// Concatenates the collected characters, in order, into one string.
        /// </summary>
        private string ArrayListToString(ArrayList arrObj)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < arrObj.Count; i++)
                sb.Append(arrObj[i].ToString());

            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// Held only on this instance, outside the attributes object, so SaveAttrs and
        /// GetPropertiesState do not include it.
        /// </summary>
        private string _DependsOn;
        /// <summary>
        /// No value row for the active profile counts as default; a null stored value or a null
        /// default counts as not default; otherwise both are compared as text, so a value of 5 and
        /// a default of "5" match.
        /// </summary>
        private bool isDefaultValue()
        {
            bool vysledek;
            if (this.TagValue == null)
                return true;

            if (this.TagValue.Value == null)
                return false;
            else
                if (this.DefaultValue != null)
                {
                    string valueText = this.TagValue.Value.ToString();
                    string defaultText = this.DefaultValue.ToString();
                    vysledek = valueText.Equals(defaultText);
                    return vysledek;
                }



            return false;
        }


        public string DependsOn
        {
            get
            {
                return _DependsOn;
            }
            set
            {
                _DependsOn = value;
            }
        }
        /// <summary>
        /// pokud je volan v pripade TagPropertiesValue s null hodnotou, tak v pripade hodnota property = null vraci true
        /// </summary>
        public bool IsDefault
        {
            get { return isDefaultValue(); }
        }
    }


}
