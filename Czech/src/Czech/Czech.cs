/*
 * Supplies Czech texts, flag, name and number and plural formatting to the host through
 * IInShopLanguage. Texts come from three places: the indexed CzechStringTable, other types in this
 * assembly that expose a public static string[] field named "strings", and the assembly's
 * resources for the "Normal" table. A table is found by reflection on first use and cached under
 * its lower-cased name in _tables. Its "[key]=value" lines are then parsed once into a dictionary
 * cached in _dictionaries. Key lookups run GetString or GetStrings, then getDictionary,
 * getTextTable and fillDictionary, and each cache is locked with Monitor on the cache object
 * itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Xml.Serialization;
using Czech.Properties;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Languages;

namespace Czech
{
    public class Czech : IInShopLanguage
    {
        /// <summary>
        /// Maps a lower-cased table name to its string array; a null value records a name that was
        /// searched for and not found, so later calls throw without scanning the assembly again.
        /// </summary>
        private Dictionary<string, string[]> _tables;
        /// <summary>
        /// Maps a lower-cased table name to the key/value dictionary parsed from that table's
        /// lines.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> _dictionaries;

        public Bitmap LanguageFlag
        {
            get
            {
                // Builds the resource name from the namespace, e.g. "Czech.flag.flag.bmp", and
                // decodes a new image on every get.
                return Image.FromStream(this.GetType().Assembly.GetManifestResourceStream($"{GetType().Namespace}.flag.flag.bmp")) as Bitmap;
            }
        }

        public string LanguageName
        {
            get
            {
                return "Čeština";
            }
        }

        public string LanguageCode
        {
            get
            {
                return "cs-CZ";
            }
        }

        public string LanguageAuthor
        {
            get
            {
                return "QUARETIX Software";
            }
        }

        public string FormatNumber(double value, string unit)
        {
            // The pattern groups thousands and keeps at most two decimals with trailing zeros
            // dropped, so 3.14159 prints as 3.14 and 2.0 as 2; separators follow the current
            // culture.
            return string.Format("{0} {1}", value.ToString("#,##0.##"), unit);
        }

        public string FormatNumber(double value, string unit, int numOfDecimalPlaces)
        {
            // Clamping to 0..9 keeps the index into decimalPatterns in range; 0 gives "#,##0."
            // which prints no decimals.
            if (numOfDecimalPlaces > 9)
                numOfDecimalPlaces = 9;
            if (numOfDecimalPlaces < 0)
                numOfDecimalPlaces = 0;
            // Element n holds n optional digits, so 3 gives "#,##0.###" and 2.5 prints as 2.5, not
            // 2.500.
            string[] decimalPatterns = new string[10] { "", "#", "##", "###", "####", "#####", "######", "#######", "########", "#########" };
            return string.Format("{0} {1}", value.ToString("#,##0." + decimalPatterns[numOfDecimalPlaces]), unit);
        }

        /// <summary>
        /// Handles each parameter index i in turn: plain "{i}" becomes the parameter's text, and
        /// the first "{i:forms}" block becomes one word form picked from the parameter's numeric
        /// value.
        /// </summary>
        public string FormatCountString(string format, params object[] parameters)
        {
            string input = format;
            for (int index = 0; index <= parameters.Length - 1; ++index)
            {
                // Plain "{i}" is replaced first; "{i:" does not match it, so in "{0}
                // {0:kus,kusy,kusů}" both parts are handled in one pass.
                input = input.Replace("{" + index.ToString() + "}", parameters[index].ToString());
                string blockStart = "{" + index.ToString() + ":";
                int position = input.IndexOf(blockStart);
                // Computed before the search result is checked, and used only when a block was
                // found.
                int startIndex = position + blockStart.Length;
                if (position > -1)
                {
                    // The forms run up to the first closing brace after the block start, so a form
                    // cannot contain "}".
                    int count = input.IndexOf("}", startIndex) - startIndex;
                    // Commas and semicolons both separate forms, and empty entries are dropped, so
                    // "a,,b" yields two forms.
                    string[] forms = input.Substring(startIndex, count).Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                    // Removes the whole "{i:...}" block including braces; the inserts below put
                    // the chosen form back at the same position.
                    input = input.Remove(startIndex - blockStart.Length, count + 1 + blockStart.Length);
                    try
                    {
                        // A parameter that does not convert to a number throws here; the empty
                        // catch leaves the block removed with nothing inserted.
                        double num = Convert.ToDouble(parameters[index]);
                        // Four forms mean zero, one, two to four, and the rest; with "{0:x,a,b,c}"
                        // a count of 3 picks b, 5 picks c, 1.5 picks b, and -1 picks c.
                        if (forms.Length == 4)
                        {
                            if (num == 0.0)
                                input = input.Insert(startIndex - blockStart.Length, forms[0]);
                            else if (num == 1.0)
                                input = input.Insert(startIndex - blockStart.Length, forms[1]);
                            else if (num > 1.0 && num < 5.0)
                                input = input.Insert(startIndex - blockStart.Length, forms[2]);
                            else
                                input = input.Insert(startIndex - blockStart.Length, forms[3]);
                        }
                        else if (forms.Length == 3)
                        {
                            // Three forms mean one, two to four, and the rest, so 0 picks the
                            // third form; any other number of forms inserts nothing.
                            if (num == 1.0)
                                input = input.Insert(startIndex - blockStart.Length, forms[0]);
                            else if (num > 1.0 && num < 5.0)
                                input = input.Insert(startIndex - blockStart.Length, forms[1]);
                            else
                                input = input.Insert(startIndex - blockStart.Length, forms[2]);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // Only the first block per index is replaced; a second "{i:...}" for the same index
            // stays as written.
            return input;
        }

        public string GetString(int stringID)
        {
            // An id outside the main table returns an empty string instead of throwing.
            if (stringID < 0 || stringID > CzechStringTable.strings.Length - 1)
                return string.Empty;
            else
                return CzechStringTable.strings[stringID];
        }

        /// <summary>
        /// Resolves a table name case-insensitively to a static string array, returning the cached
        /// result or throwing EUnknownTextTableException for names already known to be missing.
        /// </summary>
        private string[] getTextTable(string table)
        {
            if (_tables == null)
                _tables = new Dictionary<string, string[]>();
            object _lock = null;
            bool got = false;
            try
            {
                // The ref flag makes the finally block call Exit only when the lock was actually
                // taken.
                Monitor.Enter(_lock = _tables, ref got);
                string tableLower = table.ToLower();
                if (_tables.ContainsKey(tableLower))
                {
                    string[] result = _tables[tableLower];
                    if (result == null)
                        throw new EUnknownTextTableException(table);
                    return result;
                }
                Assembly asm = Assembly.GetExecutingAssembly();
                Type[] types = asm.GetTypes();
                foreach (Type type in types)
                {
                    string typeName = type.Name.ToLower();
                    // The main indexed table is never returned by name, even for names such as
                    // "Czech" or "CzechString".
                    if (typeName == "czechstringtable")
                        continue;
                    // Accepts the bare name or the name plus "stringtable", "table" or
                    // "texttable", e.g. "Menu" matches MenuTextTable; the first match in GetTypes
                    // order wins.
                    if (typeName == table.ToLower() || typeName == table.ToLower() + "stringtable" || typeName == table.ToLower() + "table" || typeName == table.ToLower() + "texttable")
                    {
                        // GetField with no flags finds only public fields, and GetValue(null)
                        // reads a static one.
                        FieldInfo fi = type.GetField("strings");
                        if (fi != null)
                        {
                            object fieldValue = fi.GetValue(null);
                            if ((fieldValue != null) && (fieldValue is string[]))
                            {
                                string[] result = fieldValue as string[];
                                _tables.Add(tableLower, result);
                                return result;
                            }
                        }
                    }
                }
                // Caches the miss as null so the next call throws at once.
                _tables.Add(tableLower, null);
                throw new EUnknownTextTableException(table);
            }
            finally
            {
                if (got)
                    Monitor.Exit(_lock);
            }
        }

        /// <summary>
        /// Returns the parsed dictionary for a table, building and caching it on first use.
        /// </summary>
        private Dictionary<string, string> getDictionary(string table)
        {
            if (_dictionaries == null)
                _dictionaries = new Dictionary<string, Dictionary<string, string>>();
            string tableLower = table.ToLower();
            Dictionary<string, string> result;
            object _lock = null;
            bool got = false;
            try
            {
                Monitor.Enter(_lock = _dictionaries, ref got);
                if (_dictionaries.ContainsKey(tableLower))
                    result = _dictionaries[tableLower];
                else
                {
                    // An unknown name throws inside getTextTable and propagates out; that call
                    // also takes the _tables lock while _dictionaries is still held.
                    string[] texts = getTextTable(table);
                    if (texts != null)
                    {
                        result = new Dictionary<string, string>();
                        fillDictionary(result, texts);
                        _dictionaries.Add(tableLower, result);
                    }
                    else
                    {
                        throw new EUnknownTextTableException(table);
                    }
                }

            }
            finally
            {
                if (got)
                    Monitor.Exit(_lock);
            }
            return result;
        }

        /// <summary>
        /// Adds an entry for each line shaped "[key]=value" and ignores all other lines.
        /// </summary>
        private void fillDictionary(Dictionary<string, string> dict, string[] texts)
        {
            object _lock = null;
            bool got = false;
            try
            {
                Monitor.Enter(_lock = dict, ref got);
                foreach (string s in texts)
                {
                    if (s.StartsWith("["))
                    {
                        // i > 0 requires "]=" after the opening bracket; "[ Save ]=Uložit" gives
                        // key "save" and value "Uložit".
                        int i = s.IndexOf("]=");
                        if (i > 0)
                        {
                            string key = s.Substring(1, i - 1).Trim().ToLower();
                            string value = s.Substring(i + 2);
                            // When a key repeats, the first line's value is kept.
                            if (!dict.ContainsKey(key))
                                dict.Add(key, value);
                        }
                    }
                }
            }
            finally
            {
                if (got)
                    Monitor.Exit(_lock);
            }
        }

        /// <summary>
        /// An empty table name falls back to the main indexed table, and an id past the end returns
        /// an empty string.
        /// </summary>
        public string GetString(string table, int stringID)
        {
            if (stringID < 0)
                return string.Empty;
            if (string.IsNullOrEmpty(table))
                return GetString(stringID);
            string[] strings = getTextTable(table);
            if (stringID < strings.Length)
                return strings[stringID];
            else
                return string.Empty;
        }

        public string GetString(string textKey)
        {
            return GetString("Normal", textKey);
        }

        public string GetString(string table, string textKey)
        {
            if (string.IsNullOrEmpty(textKey))
                throw new EInvalidStringIdentifier();
            if (string.IsNullOrEmpty(table))
                throw new EInvalidStringIdentifier();
            // For "Normal" the resources are checked first, with dots mapped to underscores, so
            // "Menu.File" reads resource "Menu_File". An empty or missing resource falls through
            // to the text table.
            if (table.ToLower() == "normal")
            {
                string res = global::Czech.Properties.Resources.ResourceManager.GetString(textKey.Replace('.', '_'));
                if (!string.IsNullOrEmpty(res))
                    return res;
            }
            Dictionary<string, string> dict = getDictionary(table);
            // Keys are compared in lower case, matching how fillDictionary stores them.
            if (((dict != null) && (dict.ContainsKey(textKey.ToLower()))))
                return dict[textKey.ToLower()];
            else
                return string.Empty;
        }

        public Dictionary<string, string> GetStrings(string prefix)
        {
            return GetStrings("Normal", prefix);
        }

        /// <summary>
        /// Collects every entry under "prefix." from resources (Normal only) and then from the text
        /// table, with the prefix and dot removed from each key.
        /// </summary>
        public Dictionary<string, string> GetStrings(string table, string prefix)
        {
            if (string.IsNullOrEmpty(prefix))
                throw new EInvalidStringIdentifier();
            if (string.IsNullOrEmpty(table))
                throw new EInvalidStringIdentifier();
            Dictionary<string, string> resourceStrings = null;
            if (table.ToLower() == "normal")
            {
                // Loads the current culture's resource set, creating it if needed and falling back
                // to parent cultures.
                System.Resources.ResourceSet rs = global::Czech.Properties.Resources.ResourceManager.GetResourceSet(System.Globalization.CultureInfo.CurrentCulture, true, true);
                Dictionary<string, string> tmpStr = getStringsFromResourceSet(rs, prefix);
                if (tmpStr != null && tmpStr.Count > 0)
                    resourceStrings = tmpStr;
            }
            // The trailing dot stops prefix "Menu" from matching keys like "MenuBar.x".
            string prefixLower = prefix.ToLower() + ".";
            Dictionary<string, string> dict = getDictionary(table);
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (resourceStrings != null)
            {
                foreach (string s in resourceStrings.Keys)
                {
                    // Resource names arrive with underscores turned into dots, so "Menu_File_Open"
                    // yields key "File.Open" with the original case kept.
                    if (s.ToLower().StartsWith(prefixLower))
                    {
                        String key = removePrefix(s, prefix);
                        result.Add(key, resourceStrings[s]);
                    }
                }
            }
            if (dict != null)
            {
                foreach (string s in dict.Keys)
                {
                    // Dictionary keys are lower-case, so keys taken from this part are lower-case;
                    // a key equal to one already added from resources makes Add throw.
                    if (s.ToLower().StartsWith(prefixLower))
                    {
                        String key = removePrefix(s, prefix);
                        result.Add(key, dict[s]);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The check ignores case, and the substring drops the prefix plus its dot.
        /// </summary>
        private static string removePrefix(string value, string prefix)
        {
            if (value.ToLower().StartsWith(prefix.ToLower() + "."))
            {
                return value.Substring(prefix.Length + 1);
            }
            else
                return value;
        }

        /// <summary>
        /// Matches resource names starting with the prefix and an underscore, ignoring case, and
        /// turns every underscore in the name into a dot, including those after the prefix.
        /// </summary>
        private Dictionary<string, string> getStringsFromResourceSet(System.Resources.ResourceSet rs, string prefix)
        {
            string p = prefix.ToLower() + "_";
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (System.Collections.DictionaryEntry de in rs)
            {
                string resId = de.Key.ToString();
                if (resId.ToLower().StartsWith(p))
                {
                    string key = resId.Replace('_', '.');
                    result.Add(key, de.Value.ToString());
                }
            }
            return result;
        }
    }
}
