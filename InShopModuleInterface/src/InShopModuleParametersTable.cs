/*
 * Hashtable of named module parameters with typed reads, prefix queries and copy helpers. Keys are
 * matched by the CaseInsensitiveEqualityComparer handed to the base table, while the prefix
 * helpers do their own StartsWith checks, most of them ignoring case. GetValue and TryGetValue
 * convert a stored object to a requested Type by its TypeCode, and fall back to a caller default
 * when the key is missing or a conversion fails. GetAttribute builds on GetValue. Among the prefix
 * helpers, only GetAndRemoveParamsWithKeyPrefix changes the table.
 */
using System;
using System.Collections;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    public class InShopModuleParametersTable : Hashtable
    {
        /// <summary>
        /// Orders DictionaryEntry objects by the string form of their keys, using a
        /// culture-sensitive, case-sensitive String.Compare; GetSortParamsWithKeyPrefix sorts with
        /// it.
        /// </summary>
        private class DictionaryComparer : IComparer
        {
            #region IComparer Members

            int IComparer.Compare(object x, object y) 
            {
                return String.Compare(((DictionaryEntry) x).Key.ToString(), ((DictionaryEntry) y).Key.ToString());
            }

            #endregion
        }

        /// <summary>
        /// Every table, including copies made by Clone, is built with this comparer, so key lookups
        /// behave the same in all instances.
        /// </summary>
        public InShopModuleParametersTable() : base(new CaseInsensitiveEqualityComparer())
        {
        }

        /// <summary>
        /// Hides Hashtable.Add so only string keys are accepted; like the base call, it throws
        /// ArgumentException when the key is already present.
        /// </summary>
        new public void Add(string key, object value )
        {
            base.Add( key, value );
        }

        /// <summary>
        /// Adds entry to parameters collection only if entry (key-value) doesn't exists in collection.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void AddDistinct(string key, object value)
        {
            // Keeps the first value: a call with an existing key is ignored instead of throwing as
            // Add would or overwriting as Update does.
            if (!ContainsKey(key))
                Add(key, value);
        }

        /// <summary>
        /// Returns defaultvalue when the key is missing or the stored value is null. Enums are
        /// recognised by BaseType and everything else by TypeCode. A TypeCode with no case below,
        /// such as Int16, Single, Decimal or Char, also yields defaultvalue even when a value is
        /// stored. The result is boxed, so callers cast it, as GetAttribute does with bool.
        /// </summary>
        public object GetValue( object key, Type type, object defaultvalue )
		{
			object result = defaultvalue;

			if( Contains(key) )
			{
				object value = this[key];	

				  if (value == null)
                    return defaultvalue;			

				// Empty text counts as unset; otherwise parsing ignores case, so "red" finds a
				// member named Red, and numeric text such as "2" also parses.
				if( type.BaseType == typeof(Enum))
				{
					if(value is string && (string)value==String.Empty)
					{
						result=defaultvalue;
					}
					else
					{
						try
						{
							result = Enum.Parse(type, value.ToString(), true);
						}
						catch {result = defaultvalue;}
					}
				}
				else
                    switch( Type.GetTypeCode( type ) )
				{
					case TypeCode.Boolean :
						try
						{
							// Only "true" in any case, or "1", gives true; any other text, such as
							// "yes" or "0", gives false rather than the default.
							if(value is bool)
								result = (bool) value;
							else
							{
								string strValue = value.ToString();
								result = ( strValue.ToLower().CompareTo("true")==0 || strValue.CompareTo("1")==0 ) ? true : false;
							}
						}
						catch
						{
							result = defaultvalue;
						}
						break;

					case TypeCode.Byte :
						try
						{
							result = Convert.ToByte( value );
						}
						catch
						{
							result = defaultvalue;
						}
						break;

					case TypeCode.DateTime :
						try
						{
							result = Convert.ToDateTime( value );
						}
						catch
						{
							result = defaultvalue;
						}
						break;

					case TypeCode.Double :
						
						// A boxed double is returned at once. Text containing a dot is parsed with
						// en-US rules, so "1,234.5" gives 1234.5. Text without a dot uses the
						// current culture, so "3,5" gives 3.5 under a culture whose decimal
						// separator is a comma.
						if (value is Double)
						    return (double)value;

						string doubleValue = value.ToString();

						System.Globalization.CultureInfo en_USCulture = (doubleValue.Contains(".")) ? new System.Globalization.CultureInfo("en-US") : System.Globalization.CultureInfo.CurrentCulture;
						System.Globalization.NumberFormatInfo nfi = en_USCulture.NumberFormat;

						double sinkdouble;
						if (Double.TryParse(doubleValue, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, nfi, out sinkdouble))						
							result = sinkdouble;						
						else
						{
						    // On a failed parse, a double default is returned as is. Any other
						    // default is itself parsed with NumberStyles.Any and the same format
						    // info, and 0 results if that also fails.
						    if (defaultvalue is Double)							
								result = (double)defaultvalue;							
							else
							{
								if (Double.TryParse(defaultvalue.ToString(), System.Globalization.NumberStyles.Any, nfi, out sinkdouble))									
									result = sinkdouble;								
								else									
									result = 0d;
							}
						}
						break;

					case TypeCode.Int32 :

						// The default must be a boxed int here, because both fallbacks unbox it;
						// empty text returns that default without trying Convert.
						if (value is int)
						    return (int)value;

						if (value is string && (string)value == String.Empty)
						    return (int)defaultvalue;

						try
						{
							    result = Convert.ToInt32( value );
						}
						catch
						{
							    result = (int)defaultvalue;
						}
						break;

					case TypeCode.Int64 :
						try
						{
							result = Convert.ToInt64( value );
						}
						catch
						{
                            // The fallback is converted to long, so an int or long default gives
                            // a long result.
                            result = Convert.ToInt64(defaultvalue);
						}
						break;

					case TypeCode.String :
						if (value is string)
						    result = (string)value;
						else
						{
							try
							{
								result = Convert.ToString(value);
							}
							catch
							{
								result = defaultvalue.ToString();
							}
						}
						break;

					case TypeCode.UInt32 :
						try
						{
							result = Convert.ToUInt32( value );
						}
						catch
						{
							result = defaultvalue;
						}
						break;
				}
			}
			return result;


		}
        /// <summary>
        /// 
        /// </summary>
        /// <param name="key"></param>
        /// <param name="type"></param>
        /// <param name="defaultvalue"></param>
        /// <param name="result"></param>
        /// <returns>Returns false if parameter does not exists or value is invalid</returns>
        public bool TryGetValue(object key, Type type, object defaultvalue, out object result)
        {
            // Works like GetValue, but the return value reports success: false when the key is
            // missing or a conversion throws, and result then comes from the default. A null
            // stored value is not short-circuited: Convert-based cases turn it into 0, an empty
            // string or DateTime.MinValue and report true, while ToString-based cases fall back
            // and report false. Empty text gets no special handling for enums.
            bool returnResult = true;
            
            if (Contains(key))
            {
                if (type.BaseType == typeof(Enum))
                {
                    try
                    {
                        result = Enum.Parse(type, this[key].ToString(), true);
                    }
                    catch
                    {
                        result = defaultvalue;
                        returnResult = false;
                    }
                }
                else
                    switch (Type.GetTypeCode(type))
                    {
                        case TypeCode.Boolean:
                            try
                            {
                                // As in GetValue, any text other than "true" in any case, or "1",
                                // gives false and still reports success.
                                result = (this[key].ToString().ToLower().CompareTo("true") == 0  || this[key].ToString().CompareTo("1") == 0) ? true : false;
                            }
                            catch
                            {
                                result = defaultvalue;
                                returnResult = false;
                            }
                            break;

                        case TypeCode.Byte:
                            try
                            {
                                result = Convert.ToByte(this[key]);
                            }
                            catch
                            {
                                result = defaultvalue;
                                returnResult = false;
                            }
                            break;

                        case TypeCode.DateTime:
                            try
                            {
                                result = Convert.ToDateTime(this[key]);
                            }
                            catch
                            {
                                result = defaultvalue;
                                returnResult = false;
                            }
                            break;

                        // The Double path reads a null stored value or a null default as empty
                        // text, and a failed parse returns false.
                        case TypeCode.Double:
                            string doubleValue = Convert.ToString(this[key]);

                            System.Globalization.CultureInfo en_USCulture = (doubleValue.Contains(".")) ? new System.Globalization.CultureInfo("en-US") : System.Globalization.CultureInfo.CurrentCulture;
                            System.Globalization.NumberFormatInfo nfi = en_USCulture.NumberFormat;

                            double sinkdouble;
                            if (Double.TryParse(doubleValue, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, nfi, out sinkdouble))                   
                                result = sinkdouble;
                            else
                            {
                                // The flag is cleared even though result is still filled from the
                                // parsed default, or 0 when the default cannot be parsed either.
                                returnResult = false;
                                if (Double.TryParse(Convert.ToString(defaultvalue), System.Globalization.NumberStyles.Any, nfi, out sinkdouble))
                                    result = sinkdouble;
                                else
                                    result = 0d;
                            }
                            break;

                        case TypeCode.Int32:
                            try
                            {
                                result = Convert.ToInt32(this[key]);
                            }
                            catch
                            {
                                result = (int)defaultvalue;
                                returnResult = false;
                            }
                            break;

                        case TypeCode.String:
                            try
                            {
                                result = Convert.ToString(this[key]);
                            }
                            catch
                            {
                                result = defaultvalue.ToString();
                                returnResult = false;
                            }
                            break;

                        case TypeCode.UInt32:
                            try
                            {
                                result = Convert.ToUInt32(this[key]);
                            }
                            catch
                            {
                                result = defaultvalue;
                                returnResult = false;
                            }
                            break;

                        // Types with no case here return the stored object unconverted and count
                        // as success, whereas GetValue returns the default for them.
                        default :
                            result = this[key];
                            break;
                    }
            }
            else
            {
                result = defaultvalue;
                returnResult = false;
            }
            return returnResult; 
        }


        public bool ContainsKey( string key )
        {
            return base.ContainsKey( key );
        }

        public void Remove(string key)
        {
            base.Remove(key);
        }

        /// <summary>
        /// Returns True if collection contents [key] and value (parameter) is not equal. Pokud polozka neni definovana, vraci False
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public bool IsDefined(string key, object defaultValue)
        {
            // Returns true only when key is present and its value differs from defaultValue. With
            // a null default, any non-null value counts. Otherwise the two are compared as strings
            // ignoring case, so a stored "Yes" against a default "yes" gives false.
            bool result = false;
            // Pokud je polozka definovana tak true, jinak false
            if (Contains(key))
            {
                if (defaultValue == null)
                {
                    if (this[key] != null)
                        result = true;
                }
                else if (!this[key].ToString().Equals(defaultValue.ToString(), StringComparison.OrdinalIgnoreCase))
                    result = true;
            }
            return result;
        }

        public bool IsDefinedEx(string key, object defaultValue)
        {
            // Same test as IsDefined, but only the stored text is trimmed, not the default: " 0 "
            // against "0" gives false, while "0" against " 0" gives true.
            bool result = false;
            // Pokud je polozka definovana tak true, jinak false
            if (Contains(key))
            {
                if (defaultValue == null)
                {
                    if (this[key] != null)
                        result = true;
                }
                else if (!this[key].ToString().Trim().Equals(defaultValue.ToString(), StringComparison.OrdinalIgnoreCase)) result = true;
            }
            return result;
        }

        /// <summary>
        /// If some entry is defined in collection with prefix, return true
        /// </summary>
        /// <param name="keyPrefix"></param>
        /// <returns></returns>
        public bool IsAnyDefined(string keyPrefix)
        {
            // The prefix is matched ignoring case, so "sel" finds a key SELECT1; values are not
            // examined.
            bool result = false;

            foreach (DictionaryEntry de in this)
                if (de.Key.ToString().StartsWith(keyPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    result = true;
                    break;
                }

            return result;
        }

        /// <summary>
        /// If some entry with prefix with prefix is defined in collection and value is different to defaultValue return true, otherwise return false
        /// </summary>
        /// <param name="keyPrefix"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public bool IsAnyDefined(string keyPrefix, object defaultValue)
        {
            // Here the value must also differ from defaultValue, and that comparison is
            // case-sensitive, so a stored "YES" counts as different from a default "yes".
            bool result = false;

            foreach (DictionaryEntry de in this)
                if (de.Key.ToString().StartsWith(keyPrefix, StringComparison.OrdinalIgnoreCase) && !de.Value.ToString().Equals(defaultValue.ToString()))
                {
                    result = true;
                    break;
                }

            return result;
        }

        /// <summary>
        /// If some entry is defined with keyPrefix in collection except columns in exceptlist, return true
        /// </summary>
        /// <param name="keyPrefix"></param>
        /// <param name="defaultValue"></param>
        /// <param name="exceptList"></param>
        /// <returns></returns>
        public bool IsAnyDefinedExcept(string keyPrefix, object defaultValue, string exceptList)
        {
            // A key counts when it starts with keyPrefix, its trimmed value differs from the
            // trimmed default ignoring case (a null value counts as empty text), and it is not
            // named in the semicolon-separated exceptList. With prefix SELECT, an empty default
            // and exceptList "SELECT1;SELECT3", a key SELECT2 holding "x" makes the result true,
            // but SELECT1 holding "x" does not.
            bool result = false;
            string key;
            string val;
            string defVal = defaultValue.ToString().Trim();

            string[] ExceptListArray = exceptList.Split(';'); // oddelovac je ';'

            foreach (DictionaryEntry de in this)
            {
                key = de.Key.ToString();
                val = de.Value == null ? string.Empty : de.Value.ToString().Trim();

                if (key.StartsWith(keyPrefix, StringComparison.OrdinalIgnoreCase) && !val.Equals(defVal, StringComparison.OrdinalIgnoreCase)
                    && !IsInList(de.Key.ToString(), ExceptListArray))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Zjisti zda key je v ramci pole (array)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="array"></param>
        /// <returns></returns>
        private bool IsInList(string key, string[] array)
        {
            // Compares the whole key with each list item using a case-insensitive String.Compare,
            // without trimming, so the list "A; B" does not match a key B.
            bool result = false;

            foreach (string s in array)
                if (String.Compare(key, s, true) == 0)
                {
                    result = true;
                    break;
                }

            return result;
        }

        public override bool Equals(object obj)
        {
            // Two tables are equal when they hold the same keys with equal values. GetHashCode is
            // not overridden to match.
            InShopModuleParametersTable other = obj as InShopModuleParametersTable;
            if (other == null || other.Count != this.Count)
                return false;
            foreach (DictionaryEntry de in this)
                if (!other.Contains(de.Key) || !Object.Equals(de.Value, other[de.Key]))
                    return false;
            return true;
        }

        public bool HasKeyPrefix(string prefix)
        {
            // Unlike IsAnyDefined, StartsWith here is case-sensitive, so "sel" does not match a
            // key SELECT1.
            bool result = false;

            foreach (DictionaryEntry de in this)
                if (de.Key.ToString().StartsWith(prefix))
                {
                    result = true;
                    break;
                }

            return result;
        }

        public ArrayList GetValuesWithKeyPrefix(string prefix)
        {
            // Collects the text of matching values, skips empty ones and sorts the rest as
            // strings. When nothing qualifies, the result is null rather than an empty list.
            ArrayList resultArr = null;

            foreach (DictionaryEntry de in this)
                if (de.Key.ToString().StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    string val = de.Value.ToString();

                    if (val != string.Empty)
                    {
                        if (resultArr == null) resultArr = new ArrayList();
                        resultArr.Add(de.Value.ToString());
                    }
                }

            if (resultArr != null)
                resultArr.Sort();

            return resultArr;
        }

        public Hashtable GetParamsWithKeyPrefix(string prefix)
        {
            // The result is a plain Hashtable with the default key comparer, and its entries share
            // the value objects of this table.
            Hashtable tableOfParams = new Hashtable();

            foreach (DictionaryEntry de in this)
                if (de.Key.ToString().StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    tableOfParams.Add(de.Key, de.Value);

            return tableOfParams;
        }
        /// <summary>
        /// Suitable for parameters like: SELECT1, SELECT2
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public ArrayList GetSortParamsWithKeyPrefix(string prefix)
        {
            // Sorts matching entries by key with DictionaryComparer and returns only their values.
            // The order is by string, not by number, so keys SELECT1, SELECT2 and SELECT10 come
            // back in the order SELECT1, SELECT10, SELECT2. With no match, the list is empty
            // rather than null.
            ArrayList tableOfParams = new ArrayList();
            foreach (DictionaryEntry de in this)
                if (de.Key.ToString().StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    tableOfParams.Add(de);

            tableOfParams.Sort(new DictionaryComparer());

            ArrayList result = new ArrayList();

            for (int i = 0; i < tableOfParams.Count; i++)
                result.Add(((DictionaryEntry)tableOfParams[i]).Value);

            return result;
        }

        public Hashtable GetAndRemoveParamsWithKeyPrefix(string prefix, bool removeFromOriginalTable)
        {
            Hashtable tableOfParams = new Hashtable();

            // Matches are removed while scanning, so the entries are first copied into an array;
            // removing from the Hashtable during its own enumeration would make the enumerator
            // throw.
            DictionaryEntry[] enumTheHashtable = new DictionaryEntry[this.Count];

            this.CopyTo(enumTheHashtable, 0);
            
            foreach (DictionaryEntry de in enumTheHashtable)
                if (de.Key.ToString().StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    tableOfParams.Add(de.Key, de.Value);
                    this.Remove(de.Key);
                }

            return tableOfParams;
        }

        /// <summary>
        /// Pokud existuje jiz pozadovany key, tak pouze nastavi pozadovanou hodnotu. Pokud ne, tak prida polozku, do parametru
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Update(object key, object value)
        {
            // Overwrites the value of an existing key or adds a new entry, so unlike Add it does
            // not throw on a duplicate key.
            if (base.ContainsKey(key))
                this[key] = value;
            else
                base.Add(key, value);
        }

        /// <summary>
        /// Vraci kopii instance table
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // Builds the copy through this class's constructor, so it keeps the class and its key
            // comparer; keys and values are the same object references, not copies.
            InShopModuleParametersTable newHashtable = new InShopModuleParametersTable();

            IDictionaryEnumerator iEnum = this.GetEnumerator();
            while (iEnum.MoveNext())
            {
                newHashtable[iEnum.Key] = iEnum.Value;
            }
            return newHashtable;
        }

        /// <summary>
        /// Returns parameter attribute
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetAttribute(string name)
        {
            // The HasAttributes flag is read as bool with false as the default, so a missing flag,
            // or text other than "true" or "1", returns null without looking at Attributes.
            bool hasAttrs = (bool)this.GetValue("HasAttributes", typeof(bool), false);
            if (hasAttrs)
            {
                try
                {
                    // The Attributes entry must hold a System.Web.UI.AttributeCollection; any
                    // other object or a missing entry leaves attrs null, and the method returns
                    // null.
                    AttributeCollection attrs = this["Attributes"] as AttributeCollection;
                    if (attrs != null)
                    {
                        return attrs[name];
                    }
                }
                catch
                {
                    return null;
                }
            }
            return null;
        }
    }
}
