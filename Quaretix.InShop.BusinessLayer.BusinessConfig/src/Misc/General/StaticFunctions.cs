using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using System.Reflection;
using System.Data;
using System.Data.SqlTypes;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.DatabaseLayer;
using System.Web.UI;
using System.Web;
using System.Collections.Generic;
using System.Text.RegularExpressions;
 

namespace Quaretix.InShop.Misc.General
{
    public static class StaticFunctions
    {
        /// <summary>
        /// Falls back to string.Empty when no attribute name matches.
        /// </summary>
        public static string GetAttributeValue(XmlNode node, string name)
        {
            return GetAttributeValue(node, name, string.Empty);
        }
        /// <summary>
        /// Scans only the direct children and takes the first whose name matches after lowercasing
        /// both sides. Its InnerText goes through ConvertValueFromString, so an empty element and a
        /// missing one both yield GetNullValue's placeholder, for example int.MinValue when type is
        /// int.
        /// </summary>
        public static object GetNodeValue(XmlNode ParentNode, string name, Type type)
        {
            foreach (XmlNode n in ParentNode.ChildNodes)
            {
                if (n.Name.ToLower().CompareTo(name.ToLower()) == 0)
                {
                    return ConvertValueFromString(n.InnerText, type);                   
                }
            }
            return GetNullValue(type);
        }

        /// <summary>
        /// Names are lowercased on both sides before comparing, so asking for "ID" finds an
        /// attribute named id, and the first match wins. node must be an element, because
        /// XmlNode.Attributes is null for other node kinds and the loop would then throw.
        /// </summary>
        public static string GetAttributeValue(XmlNode node, string name, string DefaultValue)
        {
            foreach (XmlAttribute attr in node.Attributes)
            {
                if (attr.Name.ToLower().CompareTo(name.ToLower()) == 0) return attr.Value;
            }
            return DefaultValue;

        }
        /// <summary>
        /// The candidates are tested in order: BigEndianUnicode (FE FF), little-endian Unicode (FF
        /// FE), then UTF8 (EF BB BF). The first whose preamble equals the file's leading bytes is
        /// returned, so a UTF-8 file without a preamble is reported as Encoding.Default.
        /// </summary>
        public static Encoding GetFileEncoding(string FileName)
        {
            // Determine byte order mark (BOM) of the file by looking at the first 
            // few bytes of the file. Default is Encoding.Default.

            Encoding enc = null;
            FileInfo fi = new FileInfo(FileName);

            FileStream file = null;
            try
            {
                file = fi.OpenRead();

                // Try each supported encoding based on its known byte-order
                // mask.  Each encoding class provides a Preamble that returns
                // a byte array of the official byte-order mask for that encoding.  Then 
                // we compare the bytes we read from the file with the byte-order mask.

                Encoding[] supportedEncodings = { Encoding.BigEndianUnicode, Encoding.Unicode, Encoding.UTF8 };

                // enc == null in the loop condition ends the scan at the first matching preamble,
                // so a later candidate can't override an earlier one.
                for (int i = 0; enc == null && i < supportedEncodings.Length; i++)
                {
                    // Start reading from the beginning of the file each time.
                    file.Position = 0;

                    // Get an array of bytes that represents the byte-order mask
                    // of the encoding we're currently looping over.
                    byte[] knownMask = supportedEncodings[i].GetPreamble();

                    // Assume success.
                    bool maskMatches = true;

                    // Loop over each byte of the byte-order mask.
                    for (int j = 0; maskMatches && j < knownMask.Length; j++)
                    {
                        // Compare the byte-order mask byte with the byte
                        // read from the file.
                        maskMatches = knownMask[j] == file.ReadByte();
                    }

                    // A file shorter than the preamble can't match: ReadByte returns -1 at the end
                    // of the stream, and -1 never equals a byte value.
                    if (maskMatches)
                    {
                        // We found a byte order mask.
                        enc = supportedEncodings[i];
                    }
                }

            }
            catch (IOException) { }
            finally
            {
                // The stream is closed whether or not an IOException occurred; exceptions of other
                // types are not caught and still propagate after this runs.
                if (file != null) file.Close();
            }

            // Reached both when no preamble matched and when reading failed with an IOException,
            // for example a missing file, since FileNotFoundException derives from IOException.
            if (enc == null)
            {
                // No byte-order mask found, fall back to the system default encoding.
                enc = System.Text.Encoding.Default;
            }
            return enc;
        }

        /// <summary>
        /// Returns DefaultValue in three cases the caller cannot tell apart: no matching attribute,
        /// an empty value, and any exception from XmlFormatter.Parse. The lowercased name is
        /// computed once, outside the loop.
        /// </summary>
        public static object GetAttributeValue(XmlNode node, string name, Type ValueType, object DefaultValue)
        {
            string attrName = name.ToLower();
            foreach (XmlAttribute attr in node.Attributes)
            {
                if (attr.Name.ToLower().CompareTo(attrName) == 0)
                {
                    try
                    {
                        if (string.IsNullOrEmpty(attr.Value))
                        {
                            return DefaultValue;
                        }
                        else
                        {
                            return XmlFormatter.Parse(attr.Value, ValueType);
                        }
                    }
                    catch
                    {
                        return DefaultValue;
                    }
                }
            }
            return DefaultValue;
        }

        /// <summary>
        /// An existing attribute that matches ignoring case is updated and keeps its own casing, so
        /// setting "Id" on an element that has "ID" rewrites ID rather than adding a second
        /// attribute. A new attribute, named exactly as passed, is created only when none matches.
        /// node.OwnerDocument must be non-null, which excludes an XmlDocument itself.
        /// </summary>
        public static void SetAttributeValue(XmlNode node, string name, object Value)
        {
            XmlAttribute attr = null;
            foreach (XmlAttribute a in node.Attributes)
            {
                if (a.Name.ToLower().CompareTo(name.ToLower()) == 0)
                {
                    attr = a;
                    break;
                }
            }
            if (attr == null)
            {
                attr = node.OwnerDocument.CreateAttribute(name);
                node.Attributes.Append(attr);
            }
            attr.Value = XmlFormatter.Format(Value);
        }

        /// <summary>
        /// Looks only at direct children, not deeper descendants, and returns the first name match
        /// or null.
        /// </summary>
        public static XmlNode GetNode(XmlNode ParentNode, string name)
        {
            foreach (XmlNode node in ParentNode.ChildNodes)
            {
                if (node.Name.ToLower().CompareTo(name.ToLower()) == 0) return node;
            }
            return null;
        }

        /// <summary>
        /// Same search as GetNode, but the result is cast to XmlElement; a matching child that is
        /// not an element, such as a text node found by asking for "#text", makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public static XmlElement GetNodeEx(XmlNode ParentNode, string name)
        {
            foreach (XmlNode node in ParentNode.ChildNodes)
            {
                if (node.Name.ToLower().CompareTo(name.ToLower()) == 0) return (XmlElement)node;
            }
            return null;
        }

        /// <summary>
        /// Walks the BaseType chain upward from CompareType, so a type counts as its own ancestor;
        /// for example, ArgumentNullException reaches Exception via ArgumentException and
        /// SystemException. Interfaces never appear in BaseType, so an implemented interface gives
        /// false.
        /// </summary>
        public static bool IsAncestorType(Type CompareType, Type AncestorType)
        {
            if (CompareType == AncestorType) return true;
            else if (CompareType.BaseType != null) return IsAncestorType(CompareType.BaseType, AncestorType);
            else return false;
        }

        /// <summary>
        /// null and the empty string both map to the per-type placeholder from GetNullValue; any
        /// other text is parsed by XmlFormatter.Parse, and its exceptions reach the caller.
        /// </summary>
        public static object ConvertValueFromString(string Value, Type propType)
        {
            if (Value == null || Value == string.Empty)
            {
                return GetNullValue(propType);
            }
            else
            {
                return XmlFormatter.Parse(Value, propType);
            }
        }

        /// <summary>
        /// Placeholders for missing values: int.MinValue for int, the same number converted for
        /// double and float (-2147483648.0), 0 for short, false for bool, string.Empty for string
        /// and DBEngine.DATETIME_NULL_VALUE for DateTime. Any other type, including long, decimal
        /// and enums, gets null.
        /// </summary>
        private static object GetNullValue(Type propType)
        {
            if (propType == typeof(int)) return int.MinValue;
            else if (propType == typeof(short)) return (short)0;
            else if (propType == typeof(string)) return string.Empty;
            else if (propType == typeof(DateTime)) return DBEngine.DATETIME_NULL_VALUE;
            else if (propType == typeof(double)) return (double)int.MinValue;
            else if (propType == typeof(float)) return (float)int.MinValue;
            else if (propType == typeof(bool)) return false;
            else return null;
        }

       /// <summary>
		/// Konvertuje hodnotu na jednu z .Net struktur
		/// </summary>
		/// <param name="propertyValue">Hodnota</param>
		/// <param name="propertyType">Typ</param>
		/// <returns>Vraci odpovedajici hodnotu dle zadaneho typu</returns>
		public static object ConvertToSystemType(object propertyValue, Type propertyType) {
			// rVal starts as the input, so a type code the switch does not handle, or a conversion
			// whose exception is swallowed by an empty catch, returns the original object
			// unchanged rather than a value of propertyType.
			object rVal = propertyValue;
            // Enums are handled before the switch because Type.GetTypeCode reports an enum's
            // underlying integer code. Enum.ToObject is outside any try, so a non-integral value
            // such as a string throws ArgumentException.
            if (propertyType.IsEnum) {
                rVal = Enum.ToObject(propertyType,propertyValue);
                return rVal;
            } 
            switch (Type.GetTypeCode(propertyType)) {
				// A null input throws inside the try when ToString is called; the exception is
				// swallowed and null comes back, and ConvertToBool relies on the resulting cast
				// failure to pick its default.
				case TypeCode.Boolean: 
					try {
						// Only "true" is compared ignoring case; "1" and "on" must match exactly,
						// so "True" gives true, but "ON" and "yes" give false.
						if (propertyValue == System.DBNull.Value || propertyValue.ToString() == string.Empty)
							rVal = false;
						else 
							rVal = (((propertyValue.ToString().ToLower().CompareTo("true") == 0) || (propertyValue.ToString().CompareTo("1") == 0)  || (propertyValue.ToString().CompareTo("on") == 0) ) ? true: false);
					}
					catch {}
					break;
				// DBNull and empty text give 0. A value outside 0..255, such as 300, makes
				// Convert.ToByte throw OverflowException, which is swallowed, so the original 300
				// is returned.
				case TypeCode.Byte: 
					try {
						if (propertyValue == System.DBNull.Value || propertyValue.ToString() == string.Empty)
							rVal = (byte) 0;
						else
							rVal = Convert.ToByte(propertyValue);
					}
					catch {}
					break;
				// Empty maps to DateTime.MinValue here, whereas GetNullValue uses
				// DBEngine.DATETIME_NULL_VALUE for the same type. Strings are parsed by
				// Convert.ToDateTime with the current culture.
				case TypeCode.DateTime: 
					try {
						if (propertyValue == System.DBNull.Value || propertyValue.ToString() == string.Empty)
							rVal = DateTime.MinValue;
						else
							rVal = Convert.ToDateTime(propertyValue);
					}
					catch {}
					break;
				case TypeCode.Double: 
					try {
						if (propertyValue == System.DBNull.Value || propertyValue.ToString() == string.Empty)
							rVal = (double) 0;
						else
							rVal = Convert.ToDouble(propertyValue);
					}
					catch {}
					break;
				// A string with a fraction, such as "12.5", makes Convert.ToInt32 throw
				// FormatException, so the string itself is returned; a double 12.5, by contrast,
				// is rounded to even by Convert and gives 12.
				case TypeCode.Int32: 
					try {
						if (propertyValue == System.DBNull.Value || propertyValue.ToString() == string.Empty)
							rVal = 0;
						else
							rVal = Convert.ToInt32(propertyValue);
					}
					catch {}
					break;
				// Only DBNull is special-cased; an empty string passes through as itself.
				case TypeCode.String: 
					try 
					{
						if (propertyValue == System.DBNull.Value)
							rVal = string.Empty;
						else
							rVal = Convert.ToString(propertyValue);
					}
					catch {}
					break;
				case TypeCode.UInt32: 
					try {
						if (propertyValue == System.DBNull.Value || propertyValue.ToString() == string.Empty) 
							rVal = (uint) 0;
						else 
							rVal = Convert.ToUInt32(propertyValue);
					}
					catch {}
					break;
				// Other type codes, such as Int64, Decimal or Single, fall through and return the
				// input untouched.
				default:
					break;
			}
			return rVal;
		}


        /// <summary>
        /// Any non-null value whose ToString succeeds yields a bool from ConvertToSystemType, so
        /// defValue is used when value is null, because the returned null fails the unboxing cast.
        /// For example, ConvertToBool(null, true) is true, but ConvertToBool("yes", true) is false.
        /// </summary>
        public static bool ConvertToBool(object value, bool defValue)
        {
            try
            {
                return (bool)StaticFunctions.ConvertToSystemType(value, typeof(Boolean));
            }
            catch
            {
                return defValue;
            }
        }
        /// <summary>
        /// Empty text and DBNull yield DateTime.MinValue, not defValue. defValue comes back for
        /// null and for unparsable text, where ConvertToSystemType returns the original string and
        /// the cast to DateTime throws.
        /// </summary>
        public static DateTime ConvertToDateTime(object value, DateTime defValue)
        {
            if (value == null) return defValue;
            try
            {
                return (DateTime)StaticFunctions.ConvertToSystemType(value, typeof(DateTime));
            }
            catch
            {
                return defValue;
            }
        }

        /// <summary>
        /// Accepts "on" or "checked" in any case; unlike ConvertToSystemType, "true" and "1" count
        /// as unchecked here.
        /// </summary>
        public static bool IsCheckBoxChecked(object value)
        {
            string[] tokens = new string[2] { "on", "checked" };
            if (value != null)  return Array.IndexOf<string>(tokens, value.ToString().ToLower()) > -1;
            return false;
        }


        /// <summary>
        /// First parses with en-US rules. NumberStyles.Float does not allow group separators, so
        /// "1,5" fails there. The fallback learns the current culture's decimal mark by formatting
        /// 0.0, swaps ',' and '.' to match, and parses with Convert.ToSingle; under a culture whose
        /// decimal mark is a comma, "1,5" thus becomes 1.5. An error in the fallback reaches the
        /// caller.
        /// </summary>
        public static float ConvertToFloat(string Value)
        {
            string strRepl = Value;
            try { return float.Parse(Value, System.Globalization.NumberStyles.Float, new System.Globalization.CultureInfo("en-US")); }
            catch
            {
                double D = 0.0;
                String s = D.ToString("0.0");
                if (s.IndexOf('.') > -1) strRepl = Value.Replace(',', '.');
                else strRepl = Value.Replace('.', ',');
                return Convert.ToSingle(strRepl);
            }
        }
        /// <summary>
        /// Same two-step parse as ConvertToFloat, returning a double.
        /// </summary>
        public static double ConvertToDouble(string Value)
        {
            string strRepl = Value;
            try { return double.Parse(Value, System.Globalization.NumberStyles.Float, new System.Globalization.CultureInfo("en-US")); }
            catch
            {
                double D = 0.0;
                String s = D.ToString("0.0");
                if (s.IndexOf('.') > -1) strRepl = Value.Replace(',', '.');
                else strRepl = Value.Replace('.', ',');
                return Convert.ToDouble(strRepl);
            }
        }

        /// <summary>
        /// Bool goes through BoolFromString, so only "true" or "1" give true and null gives false.
        /// Other types use Convert.ChangeType with the current culture, which throws on text it
        /// can't convert.
        /// </summary>
        public static object ConvertFromXmlValueType(string Value, Type type)
        {

            if (type == typeof(bool)) return StaticFunctions.BoolFromString(Value);
            else return Convert.ChangeType(Value, type);

        }

        public static bool BoolFromString(string Value)
        {
            return BoolFromString(Value,false);
        }

        /// <summary>
        /// The comparison ignores case, so "TRUE" and "1" are true, while "on", "yes" and empty
        /// text are false; DefaultValue is used only for null.
        /// </summary>
        public static bool BoolFromString(string Value, bool DefaultValue)
        {
            if (Value != null) return (Value.ToLower().CompareTo("true") == 0 || Value.ToLower().CompareTo("1") == 0);
            else return DefaultValue;
        }

        /// <summary>
        /// Writes an ODBC timestamp escape with two-digit month, day, hour, minute and second, and
        /// drops milliseconds. Values earlier than SqlDateTime.MinValue, including
        /// DateTime.MinValue, are first raised to that minimum, the lowest value SqlDateTime
        /// accepts.
        /// </summary>
        public static string DateTimeToSql(DateTime Value)
        {
            if (Value < System.Data.SqlTypes.SqlDateTime.MinValue.Value) { Value = System.Data.SqlTypes.SqlDateTime.MinValue.Value; }
            // The year is not padded, which would only matter for years below 1000, and the clamp
            // above rules those out; month 3 becomes "03".
            return "{" + string.Format("ts '{0}-{1}-{2} {3}:{4}:{5}'", Value.Year, Value.Month.ToString().PadLeft(2, '0'), Value.Day.ToString().PadLeft(2, '0'), Value.Hour.ToString().PadLeft(2, '0'), Value.Minute.ToString().PadLeft(2, '0'), Value.Second.ToString().PadLeft(2, '0')) + "}";
        }

        /// <summary>
        /// The delimiter goes only between items, so [1,2,3] with "," gives "1,2,3"; a null or
        /// empty delimiter concatenates the items. A null element throws on ToString.
        /// </summary>
        public static string ArrayToString(ArrayList arrObj, string delim)
        {
            System.Text.StringBuilder result = new StringBuilder();
            for (int i = 0; i < arrObj.Count; i++)
            {
                result.Append(arrObj[i].ToString());
                if (i < arrObj.Count - 1)
                {
                    if (delim != null && delim != string.Empty) result.Append(delim);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Makes a shallow copy: keys and values are the same object references. The new table uses
        /// default key equality, not any comparer the input was built with.
        /// </summary>
        public static Hashtable CloneTable(Hashtable inTable)
        {

            Hashtable outTable = new Hashtable();
            IDictionaryEnumerator enumer = inTable.GetEnumerator();
            while (enumer.MoveNext())
            {
                outTable[enumer.Key] = enumer.Value;
            }
            return outTable;
        }

        /// <summary>
        /// Removals run in array order on the already reduced text, so order matters: "abc" with
        /// ["b","ac"] becomes "", but with ["ac","b"] it becomes "ac".
        /// </summary>
        public static string RemoveFromString(string str, string[] arrToRemove)
        {
            string Result = str;
            foreach (string toRemove in arrToRemove)
            {
                Result = Result.Replace(toRemove, string.Empty);
            }
            return Result;

        }

        /// <summary>
        /// FormD splits a precomposed letter into its base letter plus combining marks, and the
        /// loop drops the NonSpacingMark characters, so "é" becomes "e". Letters without a
        /// canonical decomposition, such as "ø", are kept, and the result stays in decomposed form.
        /// </summary>
        public static string RemoveDiacritics(string s)
        {
            s = s.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(s[i]) !=
                    System.Globalization.UnicodeCategory.NonSpacingMark)
                    sb.Append(s[i]);
            }
            return (sb.ToString());
        }


        /// <summary>
        /// Searches depth-first in pre-order: Root itself is tested first, then each child subtree
        /// in Controls order, and the first match is returned. IDs are compared with ==, so case
        /// matters, and when the same ID appears in different naming containers, whichever comes
        /// first is returned.
        /// </summary>
        public static Control FindControlRecursive(Control Root, string Id)
        {
            if (Root.ID == Id)
                return Root;

            foreach (Control Ctl in Root.Controls)
            {
                Control FoundCtl = FindControlRecursive(Ctl, Id);
                if (FoundCtl != null)
                    return FoundCtl;
            }

            return null;
        }

        /// <summary>
        /// Renders the control and its children through an HtmlTextWriter into an in-memory
        /// StringBuilder, and returns the markup as text without writing it to the response.
        /// </summary>
        public static string RenderControl(Control ctrl)
        {
            StringBuilder sb = new StringBuilder();
            StringWriter tw = new StringWriter(sb);
            HtmlTextWriter hw = new HtmlTextWriter(tw);

            ctrl.RenderControl(hw);
            
            return sb.ToString();
        }

        /// <summary>
        /// File.OpenText decodes the file as UTF-8; any error while opening or reading is rethrown
        /// to the caller.
        /// </summary>
        public static string GetHtml(string filePath)
        {
            StreamReader streamReader = null;
            try
            {
                //create a new stream reader with file path
                streamReader = File.OpenText(filePath);
                //read the contents of the file to a variable
                string doWhat = streamReader.ReadToEnd();
                streamReader.Close();
                //return the contents

                return doWhat;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Each result item is an ArrayList of [title, link, description], and the titles set the
        /// count. When arrLinks is shorter, later titles reuse its last link; descriptions work the
        /// same way, or null is stored when arrDescripts is empty. Example: 3 titles, links [a,b]
        /// and no descriptions give [t1,a,null], [t2,b,null], [t3,b,null]. An empty arrLinks with
        /// at least one title throws, since index -1 is read.
        /// </summary>
        public static ArrayList CreateCrumbLinks(ArrayList arrTitles, ArrayList arrLinks, ArrayList arrDescripts)
        {
            ArrayList lnks = new ArrayList();
            for (int i = 0; i < arrTitles.Count; i++)
            {
                ArrayList lnk = new ArrayList();
                lnk.Add(arrTitles[i]);
                if (i > arrLinks.Count - 1)
                    lnk.Add(arrLinks[arrLinks.Count - 1]);
                else
                    lnk.Add(arrLinks[i]);
                if (arrDescripts.Count > 0)
                {
                    if (i > arrDescripts.Count - 1) lnk.Add(arrDescripts[arrDescripts.Count - 1]);
                    else
                        lnk.Add(arrDescripts[i]);
                }
                else lnk.Add(null);
                lnks.Add(lnk);
            }
            return lnks;
        }


        /// <summary>
        /// frameLevel counts from this method: 0 is StackSnapshot itself and 1 its caller. The
        /// result reads "File.cs (line) - Method". Without debug symbols, the file name is empty
        /// and the line is 0, and a level past the top of the stack gives an empty method name.
        /// </summary>
        public static string StackSnapshot(int frameLevel)
        {
            System.Diagnostics.StackFrame currentFrame = new System.Diagnostics.StackFrame(frameLevel, true);
            MethodBase sampleMethod = currentFrame.GetMethod();
            string CallerName = sampleMethod != null ? sampleMethod.Name : "";

            string FileName = currentFrame.GetFileName();
            if (FileName != null) FileName = Path.GetFileName(FileName);
            int FileLine = currentFrame.GetFileLineNumber();
            return String.Format("{1} ({2}) - {0}", CallerName, Convert.ToString(FileName), Convert.ToString(FileLine));

        }
        /// <summary>
        /// Retrieves a child field value.
        /// </summary>
        /// <typeparam name="ResultType">Type of the result. Must match the type of the designated field.</typeparam>
        /// <param name="PropertyPath">The field path, including dots.</param>
        public static ResultType ReadValueByReflection<ResultType>(object O, string PropertyPath)
        {

            // Each dotted segment must name a field, because GetField does not resolve properties.
            // A missing field leaves info null, and a null intermediate value fails on GetType.
            // Private fields declared on a base class are not found through the derived type. The
            // final cast unboxes, so ResultType must be the exact stored type.
            string[] names = PropertyPath.Split('.');
            object ResultValue = O;
            for (int i = 0; i < names.Length; i++)
            {
                FieldInfo info = ResultValue.GetType().GetField(names[i], BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy | BindingFlags.GetField | BindingFlags.GetProperty);
                ResultValue = info.GetValue(ResultValue);
            }
            return (ResultType)ResultValue;

        }

        /// <summary>
        /// Converts any Exception object into a string form that is suitable for showing to users.
        /// </summary>
        /// <param name="E">The Exception object to convert. May be <c>NULL</c>.</param>
        /// <param name="ReverseExceptionOrder">If true, inner exceptions will be printed first.</param>
        /// <param name="IncludeData">If true, data from the Exception.Data property will be present in the output.</param>
        /// <param name="ShortenStackTrace">If true, long chains of system methods in stack trace will be shortened to de-clutter the output.</param>
        /// <returns>A string form of the given exception.</returns>
        public static string ExceptionsToString(Exception E, bool ReverseExceptionOrder, bool IncludeData, bool ShortenStackTrace)
        {
            // One fresh list is shared by every exception rendered in this call, including those
            // found in Data, so meeting the same instance twice throws "Circular exception
            // references." out of this method.
            StringBuilder sb = new StringBuilder();
            List<Exception> ProcessedExceptionsList = new List<Exception>();
            ExceptionsToString(E, ReverseExceptionOrder, IncludeData, ShortenStackTrace, sb, ProcessedExceptionsList);
            return sb.ToString();
        }

        /// <summary>
        /// The chain is collected first so that it can be reversed. For A with inner B with inner
        /// C, the output is A's text, a line break, ". INNER1:" and B's text, a line break, then ".
        /// INNER2:" and C's text. Reversed, C comes first, followed by ". OUTER1:" with B and ".
        /// OUTER2:" with A; the number is the position in printed order.
        /// </summary>
        private static void ExceptionsToString(Exception E, bool ReverseExceptionOrder, bool IncludeData, bool ShortenStackTrace, StringBuilder Result, List<Exception> ProcessedExceptionsList)
        {
            List<Exception> exceptions = new List<Exception>();
            for (Exception ex = E; ex != null; ex = ex.InnerException)
            {
                exceptions.Add(ex);
            }
            if (ReverseExceptionOrder)
                exceptions.Reverse();
            for (int i = 0; i < exceptions.Count; i++)
            {
                if (i > 0)
                {
                    if (ReverseExceptionOrder)
                        Result.Append(". OUTER");
                    else
                        Result.Append(". INNER");
                    Result.Append(i);
                    Result.Append(":");
                }
                ExceptionToString(exceptions[i], IncludeData, ShortenStackTrace, Result, ProcessedExceptionsList);
                if (i < exceptions.Count - 1)
                    Result.AppendLine();
            }
        }

        /// <summary>
        /// Converts any Exception object into a string form that is suitable for showing to users.
        /// </summary>
        /// <param name="E">The Exception object to convert. May be <c>NULL</c>.</param>
        /// <param name="IncludeData">If true, data from the Exception.Data property will be present in the output.</param>
        /// <param name="ShortenStackTrace">If true, long chains of system methods in stack trace will be shortened to de-clutter the output.</param>
        /// <returns>A string form of the given exception.</returns>
        public static string ExceptionToString(Exception E, bool IncludeData, bool ShortenStackTrace)
        {
            // Passes null for the list, so no repeat check is made, and InnerException is not
            // followed here; only exceptions stored in Data are nested.
            StringBuilder sb = new StringBuilder();
            ExceptionToString(E, IncludeData, ShortenStackTrace, sb, null);
            return sb.ToString();
        }

        private static void ExceptionToString(Exception E, bool IncludeData, bool ShortenStackTrace, StringBuilder Result, List<Exception> ProcessedExceptionsList)
        {
            if (E == null)
            {
                Result.Append(@"NULL");
            }
            else
            {
                // List.Contains uses Exception.Equals, which Exception does not override, so this
                // detects the same instance, not an equal-looking one.
                if (ProcessedExceptionsList != null)
                {
                    if (ProcessedExceptionsList.Contains(E))
                        throw new Exception("Circular exception references.");
                    ProcessedExceptionsList.Add(E);
                }
                Result.Append(E.GetType().Name);
                Result.Append(@":");
                // Messages of the form "Exception of type '...' was thrown." are skipped because
                // they only repeat the type name already written; the text is joined without a
                // space, as in "IOException:Disk full".
                if (!(E.Message.StartsWith("Exception of type") && E.Message.EndsWith("was thrown.")))
                    Result.Append(E.Message);
                if (E is System.Net.WebException)
                {
                    Result.Append(", Status:");
                    Result.Append(((System.Net.WebException)E).Status);
                }
                // Matched by a substring of the type name, not by type. ",ErrorCode:" is appended
                // before the reflective read, so when ReadValueByReflection throws, the label
                // stays without a number.
                if (E.GetType().Name.Contains("Win32Exception"))
                {
                    try
                    {
                        Result.Append(",ErrorCode:");
                        Result.Append(ReadValueByReflection<Int32>(E, "ErrorCode"));
                    }
                    catch
                    {
                    }
                }
                // Data entries are written as ",Data={k1=v1,k2=v2}". Only string keys are shown,
                // and those starting with "HelpLink." are skipped. An Exception value is rendered
                // recursively in place, an object[] value is summarized by ArrayToString with at
                // most 4 items, and anything else uses ToString. The opening brace is written
                // lazily at the first shown key, so the closing brace is added only if one was.
                if (IncludeData)
                {
                    if (E.Data != null)
                    {
                        if (E.Data.Count > 0)
                        {
                            bool First = true;
                            foreach (object k in E.Data.Keys)
                            {
                                string key = k as string;
                                if (key != null)
                                {
                                    if (!key.StartsWith("HelpLink."))
                                    {
                                        if (First)
                                        {
                                            Result.Append(",Data={");
                                            First = false;
                                        }
                                        else
                                            Result.Append(',');
                                        Result.Append(key);
                                        Result.Append('=');
                                        if (E.Data[k] != null)
                                        {
                                            if (E.Data[k] is Exception)
                                            {
                                                ExceptionToString((Exception)E.Data[k], IncludeData, ShortenStackTrace, Result, ProcessedExceptionsList);
                                            }
                                            else if (E.Data[k] is object[])
                                            {
                                                ArrayToString((object[])E.Data[k], 4, Result);
                                            }
                                            else
                                            {
                                                if (E.Data[k] != null)
                                                    Result.Append(E.Data[k].ToString());
                                            }
                                        }
                                    }
                                }
                            }
                            if (!First)
                                Result.Append('}');
                        }
                    }
                }
                // The trace follows the previous text with no separator. A null trace, as on an
                // exception that was never thrown, adds nothing on either path. If the parser
                // throws on an unexpected layout, the raw trace is used instead.
                if (ShortenStackTrace)
                {
                    try
                    {
                        Result.Append(DoShortenStackTrace(E.StackTrace));
                    }
                    catch
                    {
                        Result.Append(E.StackTrace);
                    }
                }
                else
                    Result.Append(E.StackTrace);
            }
        }

        /// <summary>
        /// Frames whose full name starts with "System." are hidden, except those under
        /// "System.IO.Win32". Each written frame takes the form "at Type.Method(name1,name2) in
        /// File.cs:line", using ShortName, parameter names only, and ShortSourceFileName.
        /// </summary>
        private static string DoShortenStackTrace(string StackTrace)
        {
            StackTraceInfo Methods = ParseStackTrace(StackTrace);
            StringBuilder Result = new StringBuilder();
            // The counter is null right after a shown frame and counts the hidden frames of the
            // current run. For frames S, H1, H2, H3, S2: H1 sets it to 0, H2 to 1 and H3 to 2, and
            // at S2 the run ends with " at [...omitted 2 system methods...]" before S2 is written.
            int? SequenceOfMethodsToOmit = 0;
            bool First = true;
            for (int i = 0; i < Methods.Count; i++)
            {
                StackTraceMethodInfo Method = Methods[i];
                bool ThisMethodShouldBeShown =
                    (!Method.Name.StartsWith("System.") || Method.Name.StartsWith("System.IO.Win32"));
                if (!ThisMethodShouldBeShown)
                {
                    if (!SequenceOfMethodsToOmit.HasValue)
                        SequenceOfMethodsToOmit = 0;
                    else
                        SequenceOfMethodsToOmit++;
                }
                // A run is closed at the next shown frame or at the last frame, so a trailing run
                // of hidden frames still gets its placeholder; the counter is then reset to null.
                if (ThisMethodShouldBeShown || i == Methods.Count - 1)
                {
                    if (SequenceOfMethodsToOmit > 0)
                    {
                        Result.Append(@" at [...omitted ");
                        Result.Append(SequenceOfMethodsToOmit.Value.ToString());
                        if (SequenceOfMethodsToOmit.Value > 1)
                            Result.Append(@" system methods...]");
                        else
                            Result.Append(@" system method...]");
                    }
                    SequenceOfMethodsToOmit = null;
                }
                // Besides shown frames, a hidden frame is written when the counter has just
                // reached 1, which is H2 in the example above, so one system frame of such a run
                // stays visible.
                if (ThisMethodShouldBeShown || SequenceOfMethodsToOmit == 1)
                {
                    if (First)
                        First = false;
                    else
                        Result.Append(" ");
                    Result.Append(@"at ");
                    Result.Append(Method.ShortName);
                    Result.Append(@"(");
                    bool First2 = true;
                    foreach (StackTraceMethodParamInfo Param in Method.Params)
                    {
                        if (First2)
                            First2 = false;
                        else
                            Result.Append(",");
                        Result.Append(Param.Name);
                    }
                    Result.Append(@")");
                    if (!string.IsNullOrEmpty(Method.SourceFileName))
                    {
                        Result.Append(@" in ");
                        Result.Append(Method.ShortSourceFileName);
                        if (!string.IsNullOrEmpty(Method.SourceLineNumber))
                        {
                            Result.Append(@":");
                            Result.Append(Method.SourceLineNumber);
                        }
                    }
                }
            }
            return Result.ToString();
        }

        /// <summary>
        /// null or empty text gives an empty list. StackTraceReader exceptions are not caught here;
        /// they reach ExceptionToString, which falls back to the raw trace.
        /// </summary>
        private static StackTraceInfo ParseStackTrace(string StackTrace)
        {
            StackTraceInfo Result = new StackTraceInfo();
            if (string.IsNullOrEmpty(StackTrace))
                return Result;
            StackTraceReader Reader = new StackTraceReader(StackTrace);
            StackTraceMethodInfo? Method;
            while ((Method = Reader.ReadMethod()) != null)
                Result.Add(Method.Value);
            return Result;
        }

        /// <summary>
        /// Writes the array length in parentheses, then up to MaxItems items in braces, with null
        /// items shown as "NULL" and ",..." when some are left out: six items with MaxItems 4 give
        /// "(6){a,b,c,d,...}". When the array is shorter than MaxItems, its length caps the loop.
        /// </summary>
        private static void ArrayToString(object[] A, int? MaxItems, StringBuilder Result)
        {
            int NumItemsToShow = MaxItems ?? Int32.MaxValue;
            if (A.Length < MaxItems && MaxItems != null)
                NumItemsToShow = A.Length;
            Result.Append('(');
            Result.Append(A.Length);
            Result.Append(')');
            Result.Append('{');
            for (int i = 0; i < NumItemsToShow; i++)
            {
                if (i > 0)
                    Result.Append(',');
                Result.Append((A[i] ?? "NULL").ToString());
            }
            if (A.Length > NumItemsToShow)
            {
                Result.Append(@",...");
            }
            Result.Append('}');
        }

        /// <summary>
        /// A null exception returns false before the search text is checked, and empty search text
        /// throws ArgumentException. A null MaxDepth means no depth limit. Checks run in the order
        /// full type name, message, source, stack trace, Data, inner exception, and the first hit
        /// returns true.
        /// </summary>
        public static bool ExceptionDeepSearch(Exception E, string StringToSearchFor, bool IncludeFullName, bool IncludeMessage, bool IncludeSource, bool IncludeStackTrace, bool IncludeData, bool IgnoreCase, int? MaxDepth)
        {
            if (E == null)
                return false;
            else
            {
                if (string.IsNullOrEmpty(StringToSearchFor))
                    throw new ArgumentException(@"Argument can't be empty.", "StringToSearchFor");
                return ExceptionDeepSearch(E, StringToSearchFor, IncludeFullName, IncludeMessage, IncludeSource, IncludeStackTrace, IncludeData, IgnoreCase, MaxDepth ?? Int32.MaxValue, new List<Exception>());
            }
        }

        private static bool ExceptionDeepSearch(Exception E, string StringToSearchFor, bool IncludeFullName, bool IncludeMessage, bool IncludeSource, bool IncludeStackTrace, bool IncludeData, bool IgnoreCase, int MaxDepth, List<Exception> ProcessedExceptionsList)
        {
            // Depth counts exception levels: the start exception uses one level, and each step
            // into InnerException or into an exception stored in Data uses another. With MaxDepth
            // 2, the start exception and its direct inner exception are searched, but not the
            // inner one's inner exception.
            if (MaxDepth <= 0)
                return false;
            else
            {
                // The list holds each exception visited in this search, so an instance reached
                // twice throws instead of returning false. This includes an exception that is
                // stored in Data and is also the InnerException: when no match was found in it, it
                // is met again after Data has been searched.
                if (ProcessedExceptionsList != null)
                {
                    if (ProcessedExceptionsList.Contains(E))
                        throw new Exception("Circular exception references.");
                    ProcessedExceptionsList.Add(E);
                }
                if (IncludeFullName)
                {
                    if (IsSubstring(StringToSearchFor, E.GetType().FullName, IgnoreCase))
                        return true;
                }
                if (IncludeMessage)
                {
                    if (IsSubstring(StringToSearchFor, E.Message, IgnoreCase))
                        return true;
                }
                if (IncludeSource)
                {
                    if (IsSubstring(StringToSearchFor, E.Source, IgnoreCase))
                        return true;
                }
                if (IncludeStackTrace)
                {
                    if (IsSubstring(StringToSearchFor, E.StackTrace, IgnoreCase))
                        return true;
                }
                if (IncludeData)
                {
                    if (E.Data != null)
                    {
                        // Keys and values are both searched by their ToString text, and a key or
                        // value that is itself an exception is also searched recursively with the
                        // depth reduced.
                        foreach (object k in E.Data.Keys)
                        {
                            if (k != null)
                            {
                                if (IsSubstring(StringToSearchFor, k.ToString(), IgnoreCase))
                                    return true;
                                if (k is Exception)
                                {
                                    if (ExceptionDeepSearch((Exception)k, StringToSearchFor, IncludeFullName, IncludeMessage, IncludeSource, IncludeStackTrace, IncludeData, IgnoreCase, MaxDepth - 1, ProcessedExceptionsList))
                                        return true;
                                }
                            }
                            object d = E.Data[k];
                            if (d != null)
                            {
                                if (IsSubstring(StringToSearchFor, d.ToString(), IgnoreCase))
                                    return true;
                                if (d is Exception)
                                {
                                    if (ExceptionDeepSearch((Exception)d, StringToSearchFor, IncludeFullName, IncludeMessage, IncludeSource, IncludeStackTrace, IncludeData, IgnoreCase, MaxDepth - 1, ProcessedExceptionsList))
                                        return true;
                                }
                            }
                        }
                    }
                }
                if (E.InnerException != null)
                {
                    if (ExceptionDeepSearch(E.InnerException, StringToSearchFor, IncludeFullName, IncludeMessage, IncludeSource, IncludeStackTrace, IncludeData, IgnoreCase, MaxDepth - 1, ProcessedExceptionsList))
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// A null WholeString, such as a missing Source, never matches. With IgnoreCase, both sides
        /// are upper-cased with the current culture, so "abc" is found in "xABCx".
        /// </summary>
        private static bool IsSubstring(string Substring, string WholeString, bool IgnoreCase)
        {
            if (WholeString == null)
                return false;
            if (IgnoreCase)
            {
                return WholeString.ToUpper().Contains(Substring.ToUpper());
            }
            else
                return WholeString.Contains(Substring);
        }

        /// <summary>
        /// The local part allows letters, digits, '_', '-' and '.'; the domain is dotted labels or
        /// a bracketed dotted-number prefix; the ending is 2 to 4 letters or 1 to 3 digits,
        /// optionally followed by ']'. A plus sign in the local part or a six-letter ending
        /// therefore fails. The pattern is rebuilt on each call.
        /// </summary>
        public static bool isEmail(string inputEmail)
        {
            if (!string.IsNullOrEmpty(inputEmail))
            {
                string strRegex = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
                @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))" +
                @"([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
                System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(strRegex);
                return re.IsMatch(inputEmail);
            }
            else
                return false;
        }

        public static bool IsUrl(string inputUrl)
        {
            if (!string.IsNullOrEmpty(inputUrl))
            {
                string RegexPattern = @"(((file|news|(ht|f|nn)tp(s?))://)|(www\.))+[\w()*\-!_%]+.[\w()*\-/.!_#%]+[\w()*\-/.!_#%]" +
                 @"*((\?\w+(\=[\w()*\-/.!_#%]*)?)(((&|&(?!\w+;))(\w+(\=[\w()*\-/.!_#%]*)?))+)?)?";
                Regex re = new Regex(RegexPattern, RegexOptions.IgnoreCase);
                return re.IsMatch(inputUrl);
            }
            else
                return false;
        }

        /// <summary>
        /// REMOTE_ADDR is the address of the directly connected peer, so behind a proxy it is the
        /// proxy's address. Outside an HTTP request, string.Empty is returned.
        /// </summary>
        public static string GetIPClient()
        {
            if (HttpContext.Current != null && HttpContext.Current.Request != null)
                return HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
            else
                return string.Empty;
        }

        /// <summary>
        /// Splits on '&amp;' and hands each piece to StringUtils.Divide for the key and value; no
        /// URL decoding is done here. Hashtable.Add throws ArgumentException on a repeated key, so
        /// "a=1&amp;a=2" fails rather than keeping one of the values. Null or empty input gives an
        /// empty table.
        /// </summary>
        public static Hashtable ParseQueryString(string ParamsStr)
        {
            string key;
            string val;
            Hashtable ht = new Hashtable();
            if (!string.IsNullOrEmpty(ParamsStr))
            {
                string[] arrParams = ParamsStr.Split(new char[] { '&' });
                foreach (string item in arrParams)
                {
                    StringUtils.Divide(item, "=", true, out key, out val);
                    ht.Add(key, val);
                }
            }
            return ht;
        }

        /// <summary>
        /// Joins with ";". The separator is added only once result is non-empty, so leading empty
        /// strings vanish: ["", "a"] gives "a", while ["a", "", "b"] gives "a;;b".
        /// </summary>
        public static string StringListToCommaString(List<string> Values)
        {
            string result = string.Empty;
            for (int i = 0; i < Values.Count; i++)
            {
                if (result.Length > 0)
                    result += ";";
                result += Values[i];
            }
            return result;
        }

        /// <summary>
        /// Holds one parsed stack frame. Name is the full dotted method name as it appears in the
        /// trace, and SourceLineNumber stays text because it is copied straight from a token.
        /// </summary>
        private struct StackTraceMethodInfo
        {
            public string Name;
            public StackTraceMethodParamInfo[] Params;
            public string SourceFileName;
            public string SourceLineNumber;
            public string ShortName
            {
                get
                {
                    return GetTextAfterSemifinalDot(Name);
                }
            }
            public string ShortSourceFileName
            {
                get
                {
                    if (SourceFileName != null && SourceFileName.EndsWith(@".cs"))
                        return GetTextAfterFinalBackslash(SourceFileName);
                    else
                        return SourceFileName;
                }
            }
            /// <summary>
            /// Keeps the last two dot-separated parts, so "Ns.Sub.Type.Run" becomes "Type.Run"; a
            /// name with one dot or none is returned whole. For a constructor such as
            /// "Ns.Type..ctor" the two dots are adjacent, and the result is just ".ctor".
            /// </summary>
            private static string GetTextAfterSemifinalDot(string Text)
            {
                if (Text == null)
                    return null;
                else
                {
                    int idx = Text.LastIndexOf('.');
                    if (idx > 0)
                    {
                        idx = Text.LastIndexOf('.', idx - 1);
                        if (idx >= 0)
                            return Text.Substring(idx + 1);
                        else
                            return Text;
                    }
                    else
                        return Text;
                }
            }
            /// <summary>
            /// Splits on backslash only, so a path with forward slashes is returned whole; a
            /// backslash at index 0 or at the very end also leaves the text unchanged.
            /// </summary>
            private static string GetTextAfterFinalBackslash(string Text)
            {
                if (Text == null)
                    return null;
                else
                {
                    int idx = Text.LastIndexOf('\\');
                    if (idx > 0 && idx < Text.Length - 1)
                        return Text.Substring(idx + 1);
                    else
                        return Text;
                }
            }
        }

        /// <summary>
        /// When a parameter appears without a separate name, Name is set to Type.
        /// </summary>
        private struct StackTraceMethodParamInfo
        {
            public string Type;
            public string Name;
        }

        private class StackTraceInfo : List<StackTraceMethodInfo>
        {
            public StackTraceInfo()
                : base()
            {
            }
        }

        /// <summary>
        /// Tokenizes the raw trace with one token of lookahead: PeekToken fills _PeekedToken, and
        /// ReadToken consumes it into CurrentToken before reading further. Mode decides how ':'
        /// ends a token.
        /// </summary>
        private class StackTraceReader
        {

            private string _StackTrace;
            private int _Pos = 0;
            private string _PeekedToken = null;
            private string _CurrentToken = null;

            public ModeEnum Mode = ModeEnum.Method;

            public enum ModeEnum
            {
                Method,
                FileName
            }

            public StackTraceReader(string StackTrace)
            {
                _StackTrace = StackTrace;
            }

            public string CurrentToken
            {
                get
                {
                    return _CurrentToken;
                }
            }
            public string PeekToken()
            {
                if (_PeekedToken != null)
                    return _PeekedToken;
                _PeekedToken = ReadTokenInternal();
                return _PeekedToken;
            }

            public string ReadToken()
            {
                if (_PeekedToken != null)
                {
                    _CurrentToken = _PeekedToken;
                    _PeekedToken = null;
                }
                else
                    _CurrentToken = ReadTokenInternal();
                return _CurrentToken;
            }

            /// <summary>
            /// Skips whitespace, then returns '(', ')', ',' or ':' as a one-character token, or
            /// otherwise a run of characters up to the next such delimiter or whitespace. Returns
            /// null at the end of the text.
            /// </summary>
            private string ReadTokenInternal()
            {
                if (_Pos >= _StackTrace.Length)
                    return null;

                while (_Pos < _StackTrace.Length && (_StackTrace[_Pos] == ' ' || _StackTrace[_Pos] == '\t' || _StackTrace[_Pos] == '\n' || _StackTrace[_Pos] == '\r'))
                {
                    _Pos++;
                }

                if (_StackTrace[_Pos] == '(' || _StackTrace[_Pos] == ')' || _StackTrace[_Pos] == ',' || _StackTrace[_Pos] == ':')
                    return _StackTrace[_Pos++].ToString();
                int PosStart = _Pos;
                int ColonCount = 0;
                while (_Pos < _StackTrace.Length)
                {
                    if (_StackTrace[_Pos] == ':')
                    {
                        if (Mode == ModeEnum.Method)
                        {
                            break;
                        }
                        else if (Mode == ModeEnum.FileName)
                        {
                            ColonCount++;
                            if (ColonCount > 1)
                            {
                                break;
                            }
                            else if (_Pos - PosStart == 5 && _StackTrace.Substring(PosStart, 4) != @"\\?\")
                            {
                                break;
                            }
                            else if (_Pos - PosStart != 1)
                            {
                                break;
                            }
                        }
                    }

                    if (_StackTrace[_Pos] == '(' || _StackTrace[_Pos] == ')' || _StackTrace[_Pos] == ',')
                        break;
                    if (_StackTrace[_Pos] == ' ' || _StackTrace[_Pos] == '\t' || _StackTrace[_Pos] == '\n' || _StackTrace[_Pos] == '\r')
                        break;
                    _Pos++;
                }
                if (PosStart == _Pos)
                    return null;
                return _StackTrace.Substring(PosStart, _Pos - PosStart);
            }

            public StackTraceMethodInfo? ReadMethod()
            {
                if (PeekToken() == null)
                    return null;
                ReadToken();
                // Mode goes back to Method for each frame, because the previous frame's file name
                // left it in FileName.
                if (CurrentToken == @"at" || CurrentToken == @"v" || CurrentToken == @"")
                    Mode = ModeEnum.Method;
                else
                    throw new Exception("StackTraceParser expected token 'at' or 'v'.");
                StackTraceMethodInfo Result = new StackTraceMethodInfo();
                Result.Name = ReadToken();
                if (Result.Name == null)
                    throw new Exception("StackTraceParser expected MethodName, but EOF was found.");
                List<StackTraceMethodParamInfo> Params = new List<StackTraceMethodParamInfo>();
                if (ReadToken() != @"(")
                    throw new Exception("StackTraceParser expected token '('.");
                while (PeekToken() != @")" && PeekToken() != null)
                {
                    if (Params.Count > 0)
                    {
                        if (ReadToken() != @",")
                            throw new Exception("StackTraceParser expected token ')' or ','.");
                    }
                    StackTraceMethodParamInfo Param = new StackTraceMethodParamInfo();
                    Param.Type = ReadToken();
                    // A following comma means the parameter has no separate name, so Name copies
                    // Type.
                    if (PeekToken() == @",")
                    {
                        Param.Name = Param.Type;
                    }
                    else
                        Param.Name = ReadToken();
                    Params.Add(Param);
                }
                if (PeekToken() == null)
                {
                    if (PeekToken() == null)
                        throw new Exception("StackTraceParser expected ')' or ',', but EOF was found.");
                }
                if (ReadToken() != @")")
                    throw new Exception("StackTraceParser expected ')'.");
                Result.Params = Params.ToArray();
                // Switching to FileName before reading the path keeps its drive-letter colon
                // inside the token.
                if (PeekToken() == @"in" || PeekToken() == @"v")
                {
                    Mode = ModeEnum.FileName;
                    ReadToken();
                    Result.SourceFileName = ReadToken();
                    if (PeekToken() == @":")
                    {
                        ReadToken();
                        if (ReadToken() != @"line")
                            throw new Exception("StackTraceParser expected token 'line'.");
                        Result.SourceLineNumber = ReadToken();
                    }
                }
                return Result;
            }

        }
    }
}
