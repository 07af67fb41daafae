/*
 * Fills markers of the form {:Name:} or {:Name|rules:} in a template with values of the derived
 * object's properties that carry StringFormatorMarkerAttribute. Format splits the template on "{:"
 * and each piece on ":}", then resolves the marker name through GetPropertyValue, which reads
 * every marked property by reflection. The value can then be mapped through a rules list. The
 * rules text is split on ";" into ValueToReplace entries of the form if=use, and an entry without
 * "=" becomes the fallback used when nothing else matches. Malformed markers and unknown names
 * raise ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;

namespace Quaretix.InShop.DataConnectors.Utils
{
    /// <summary>
    /// Trida slouzi k formatovani stringu pro nahrazovani markeru v zavislosti na stavu objektu
    /// </summary>
    public abstract class StringFormator
    {
        #region Methods
        /// <summary>
        /// Formatuje string
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public string Format(string source)
        {
            StringBuilder resultString = new StringBuilder();

            // Example: marked property State returns "1" and the template is "State:
            // {:State|1=ok;failed:}.". The second piece yields the name State and the rules
            // "1=ok;failed". The value "1" maps to "ok", then the text after ":}" is appended,
            // which gives "State: ok.".
            foreach (string str in source.Split(new string[] { "{:" }, StringSplitOptions.None))
            {
                string[] tarr = str.Split(new string[] { ":}" }, StringSplitOptions.None);
                // A piece with more than one ":}" is rejected, and a piece with none is plain text
                // copied unchanged. That includes the text before the first marker.
                if (tarr.Length > 2) throw new ArgumentException(String.Format("Input string {0} has invalid format!", source));
                if (tarr.Length == 1) resultString.Append(str);
                else
                {
                    string[] sarr = tarr[0].Split(new string[] { "|" }, StringSplitOptions.None);
                    // The property is resolved before the pipe count is checked, so an unknown
                    // name is reported ahead of a malformed rules list.
                    string stringValue = GetPropertyValue(sarr[0]);

                    if (sarr.Length > 2) throw new ArgumentException(String.Format("Input string {0} has invalid format!", source));
                    if (sarr.Length == 2)
                    {
                        ValueToReplaceList vrl = ValueToReplace.GetValuesToReplace(sarr[1]);
                        // When no rule matches and there is no fallback, getValue returns null.
                        // StringBuilder appends nothing for null, so the marker disappears from
                        // the output.
                        stringValue = vrl.getValue(stringValue);
                    }
                    resultString.Append(stringValue);
                    resultString.Append(tarr[1]);
                }
            }
            return resultString.ToString();
        }

        /// <summary>
        /// Gets the property value.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns></returns>
        protected virtual string GetPropertyValue(string propertyName)
        {
            // Names match ignoring case and surrounding spaces, so {: state :} finds State. The
            // first matching entry from GetAttributes wins.
            foreach (StringFormatorMarkerAttribute attribut in GetAttributes(this))
                if (attribut.PropertyName.ToLower().Trim() == propertyName.ToLower().Trim()) return attribut.Value;
            throw new ArgumentException(String.Format("{0} is uknow property name", propertyName));
        }

        /// <summary>
        /// Reads the value of every marked property. A null property value gives a null Value.
        /// </summary>
        public static List<StringFormatorMarkerAttribute> GetAttributes(object o)
        {
            List<StringFormatorMarkerAttribute> attrs = new List<StringFormatorMarkerAttribute>();
            // Every call reads all public properties again, so the values reflect the object's
            // state at formatting time. A property value becomes a string through ToString.
            foreach (PropertyInfo pi in o.GetType().GetProperties())
                foreach (Object attr in pi.GetCustomAttributes(typeof(StringFormatorMarkerAttribute), true))
                {
                    StringFormatorMarkerAttribute aclattr = (StringFormatorMarkerAttribute)attr;
                    object propertyValue = pi.GetValue(o, null);
                    aclattr.Value = propertyValue == null ? null : propertyValue.ToString();
                    // A marker attribute without an explicit name is matched by the property's own
                    // name.
                    if (String.IsNullOrEmpty(aclattr.PropertyName)) aclattr.PropertyName = pi.Name;

                    attrs.Add(aclattr);
                }
            return attrs;
        }
        #endregion

        #region Static context

        /// <summary>
        /// Atribut tridy
        /// </summary>
        [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
        public sealed class StringFormatorMarkerAttribute : System.Attribute
        {
            #region Fileds
            private string propertyName;
            private string _description;
            private string _value;
            #endregion

            #region Constructors
            public StringFormatorMarkerAttribute()
            {

            }

            public StringFormatorMarkerAttribute(string propertyName)
                : this(propertyName, null)
            {
            }

            public StringFormatorMarkerAttribute(string propertyName, string description)
            {
                PropertyName = propertyName;
                Description = description;
            }
            
            #endregion

            #region Properties
            public string PropertyName
            {
                get { return propertyName; }
                set { propertyName = value; }
            }

            public string Description
            {
                get { return _description; }
                set { _description = value; }
            }

            internal string Value
            {
                get { return _value; }
                set { _value = value; }
            }
            #endregion
        }

        /// <summary>
        /// Class for manipulation with collections of <see cref="ValueToReplace"></see> instances.
        /// </summary>
        internal class ValueToReplaceList : List<ValueToReplace>
        {
            #region Fields
            private ValueToReplace _otherwiseValue;
            #endregion

            #region Properties
            /// <summary>
            /// Gets the otherwise value.
            /// </summary>
            public ValueToReplace Otherwise
            {
                get { return _otherwiseValue; }
            }
            #endregion

            #region Methods

            /// <summary>
            /// new hides List.Add, so the fallback is recorded only when Add is called through a
            /// ValueToReplaceList reference.
            /// </summary>
            public new void Add(ValueToReplace item)
            {
                base.Add(item);
                if (item.IsOtherwise) _otherwiseValue = item;
            }

            /// <summary>
            /// Gets the calue for property value.
            /// </summary>
            internal string getValue(string propertyValue)
            {
                foreach (ValueToReplace vtr in this)
                {
                    // Entries are tried in the given order, and the first exact, case-sensitive
                    // match wins. Fallback entries are skipped here and used only after the loop.
                    if (vtr.IfValue == propertyValue && !vtr.IsOtherwise)
                    {
                        return vtr.UseValue;
                    }
                }

                if (_otherwiseValue != null) return _otherwiseValue.UseValue;
                else return null;
            }
            #endregion
        }

        /// <summary>
        /// Class for manipulations with word of format
        /// </summary>
        internal class ValueToReplace
        {
            #region Fields
            public string IfValue;
            public string UseValue;
            private bool _isOtherwise = false;
            #endregion

            public ValueToReplace(string toFormat)
            {
                // Only the first "=" separates the condition from the replacement, so "a=b=c"
                // gives "b". Text without "=" becomes a fallback entry whose replacement is the
                // whole text.
                string[] arr = toFormat.Split(new char[] { '=' }, StringSplitOptions.None);
                IfValue = arr[0];
                if (arr.Length > 1) UseValue = arr[1];
                else
                {
                    UseValue = arr[0];
                    IfValue = string.Empty;
                    _isOtherwise = true;
                }

            }

            /// <summary>
            /// Gets the values to replace.
            /// </summary>
            /// <returns></returns>
            public static ValueToReplaceList GetValuesToReplace(string toFormat)
            {
                ValueToReplaceList list = new ValueToReplaceList();
                // An empty rules text, as in {:Name|:}, still yields one entry: a fallback that
                // replaces any value with an empty string.
                string[] strarr = toFormat.Split(new string[] { ";" }, StringSplitOptions.None);
                foreach (string str in strarr)
                {
                    ValueToReplace vtr = new ValueToReplace(str);
                    bool add = true;

                    if (vtr.IsOtherwise)
                    {
                        // Only the first fallback is kept, so the rules "x;y" fall back to "x".
                        if (list.Otherwise != null) add = false;
                    }
                    if (add) list.Add(vtr);
                }

                return list;
            }

            /// <summary>
            /// Gets if is a otherwise word.
            /// </summary>
            public bool IsOtherwise
            {
                get { return _isOtherwise; }
            }
        }
        #endregion
    }
}
