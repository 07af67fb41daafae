/*
 * Provides static helpers for locating the application's data and program folders, backing up,
 * copying and deleting files, and converting loosely typed values (text or boxed objects) into
 * bool, int, float, decimal, date and string. It also reads and writes XML through XPath-like
 * paths, creating missing elements and attributes on the way, and compares, copies and streams XML
 * nodes. The remaining helpers work on text: removing diacritics, splitting text into word groups,
 * detecting a declared XML or HTML encoding, and cleaning URLs and file names. The only shared
 * mutable state is the relative data folder name, so anything that changes it through dataDirName
 * affects every later dataDir and FullDataPath result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Globalization;
using System.Security.Cryptography;
using System.Reflection;

namespace Quaretix.InShop.Designer.GUI
{
    static class Functions
    {
        /// <summary>
        /// Relative folder of the older data layout, appended to the application data root by
        /// oldDataDir.
        /// </summary>
        static string _oldAppDirName = "Quaretix Software s.r.o\\Quaretix inShop Multiimport";
        /// <summary>
        /// Relative folder of the current data layout; the dataDirName setter can replace it at run
        /// time, and dataDir and FullDataPath read it on every call.
        /// </summary>
        static string _appDirName = "Quaretix Software\\Quaretix inShop Multiimport";
        /// <summary>
        /// Evaluated once, when the type is initialized: the current user's ApplicationData special
        /// folder, the root for both data layouts.
        /// </summary>
        static string _rootDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        /// <summary>
        /// Comparison for List.Sort that puts longer strings first, for example "abcd" before "ab".
        /// Equal lengths return 0, and List.Sort is not stable, so strings of the same length may
        /// end up in any order.
        /// </summary>
        private static int shorterLastComparision(string s1, string s2)
        {
            if (s1.Length == s2.Length) return 0;
            else if (s1.Length > s2.Length) return -1;
            else return 1;
        }

        /// <summary>
        /// Appends a trailing backslash unless the path already ends with one. An empty path is
        /// returned unchanged so that it does not turn into a root "\"; a null path throws when
        /// EndsWith is called.
        /// </summary>
        public static string AddBackSlash(string Path)
        {
            if (Path != "" && !Path.EndsWith("\\"))
                return Path + "\\";
            else
                return Path;
        }

        /// <summary>
        /// Reads the whole file as windows-1250 text.
        /// </summary>
        public static string LoadTextFile(string filename)
        {
            string content = "";
            try
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(filename, System.Text.Encoding.GetEncoding("windows-1250")))
                {
                    content = reader.ReadToEnd();
                    reader.Close();
                }
                // Any exception, such as a missing file or denied access, gives an empty string,
                // so callers cannot tell a failed read from an empty file.
                return content;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Decodes escape tokens for tab, newline, comma and semicolon, for example "a&amp;#0059b"
        /// becomes "a;b". The Contains check skips all four Replace calls for values without any
        /// token. "&amp;#0013" becomes "\n".
        /// </summary>
        public static string ReturnSeparators(string value)
        {
            if (value.Contains("&#00"))
                return value.Replace("&#0009", "\t").Replace("&#0013", "\n").Replace("&#0044", ",").Replace("&#0059", ";");
            else
                return value;
        }

        /// <summary>
        /// Vrací starý datový adresář Quaretix v10
        /// </summary>
        public static string oldDataDir
        { get { return System.IO.Path.Combine(_rootDataDir, _oldAppDirName); } }
        /// <summary>
        /// Vrací název starého datového adresáře Quaretix v10
        /// </summary>
        public static string oldDataDirName
        { get { return _oldAppDirName; } }
        /// <summary>
        /// Vrací datový adresář Quaretix v10
        /// </summary>
        public static string dataDir
        { get { return System.IO.Path.Combine(_rootDataDir, _appDirName); } }

        /// <summary>
        /// Vrací název datového adresáře
        /// </summary>
        public static string dataDirName
        {
            get { return _appDirName; }
            // Changes the relative folder for all later dataDir and FullDataPath calls; the value
            // is not checked.
            set { _appDirName = value; }
        }
        /// <summary>
        /// Builds root\dataFolder\path. Path.Combine returns path itself when path is rooted, so an
        /// absolute argument bypasses the data folder.
        /// </summary>
        public static string FullDataPath(string path)
        {
            string dir = _rootDataDir;
            dir = System.IO.Path.Combine(dir, _appDirName);
            return System.IO.Path.Combine(dir, path);
        }
        /// <summary>
        /// Resolves path against the folder that holds the assembly containing this class, not
        /// against the current working directory.
        /// </summary>
        public static string FullAppPath(string path)
        {
            string dir = System.Reflection.Assembly.GetExecutingAssembly().Location;
            dir = System.IO.Path.GetDirectoryName(dir);
            return System.IO.Path.Combine(dir, path);
        }

        /// <summary>
        /// Přejmenuje soubory s danou maskou v adresáři na bak soubory
        /// </summary>
        /// <param name="mask">Maska</param>
        /// <param name="dir">Adresář</param>
        internal static void RenameFilesToBackup(string mask, string dir)
        {
            // GetFiles throws when dir does not exist; the mask uses file-system wildcards and
            // only the top level is searched.
            string[] files = System.IO.Directory.GetFiles(dir, mask);
            foreach (string f in files)
                RenameFileToBackup(f);
        }
        /// <summary>
        /// Přejmeuje daný soubor na bak; pokud existuje bak soubor, tak ho smaže
        /// </summary>
        /// <param name="target"></param>
        internal static void RenameFileToBackup(string target)
        {
            // Uses "bak" as the suffix, so "x.xml" becomes "x.xml.bak".
            RenameFileToBackup(target, "bak");
        }
        /// <summary>
        /// Přejmeuje daný soubor na suffix; pokud existuje suffix soubor, tak ho smaže
        /// </summary>
        /// <param name="target"></param>
        /// <param name="suffix"></param>
        internal static void RenameFileToBackup(string target, string suffix)
        {
            // A missing target is silently ignored.
            if (System.IO.File.Exists(target))
            {
                // Keeps two generations: for "data.xml", an existing "data.xml.bak" is moved to
                // "data.xml.bak~", then "data.xml" becomes "data.xml.bak".
                string suffixName = target + "." + suffix;
                string suffixNameBak = target + "." + suffix + "~";
                if (System.IO.File.Exists(suffixName))
                {
                    // The oldest generation is deleted first, because File.Move throws when the
                    // destination already exists.
                    if (System.IO.File.Exists(suffixNameBak))
                        System.IO.File.Delete(suffixNameBak);
                    System.IO.File.Move(suffixName, suffixNameBak);
                }
                System.IO.File.Move(target, suffixName);
            }
        }

        /// <summary>
        /// Joins the items with ';'. A separator is added only when the result so far is non-empty,
        /// so leading empty items leave no separator: {"", "a", "b"} gives "a;b", while {"a", "",
        /// "b"} gives "a;;b". A null array gives "".
        /// </summary>
        internal static string MergeArray(string[] list)
        {
            string result = "";
            if (list != null)
            {
                foreach (string s in list)
                {
                    if (!String.IsNullOrEmpty(result))
                    {
                        result += ";";
                    }
                    result += s;
                }
            }
            return result;
        }

        #region Návraty hodnot
        /// <summary>
        /// Navrací bool výsledek na základě zadaného objektu
        /// </summary>
        /// <param name="value">char varianty pro TRUE: 1, yes, ano, true, false pro FALSE: 0, no, ne, false</param>
        /// <returns></returns>
        public static bool AsBool(object value)
        {
            // Null is false; other values are compared through ToString in lower case against
            // English and Czech tokens ("ano" is yes, "ne" is no), and an empty string is false.
            if (value == null)
                return false;
            string v = value.ToString().ToLower();
            if ((v == "1") || (v == "yes") || (v == "ano") || (v == "true"))
                return true;
            else
                if ((v == "0") || (v == "no") || (v == "ne") || (v == "false") || (v == ""))
                return false;
            else
            {
                try
                {
                    // Only forms that Boolean parsing accepts beyond the exact tokens above, such
                    // as " true " with surrounding spaces, get here with success; anything else
                    // throws and is read as false.
                    return Convert.ToBoolean(v);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Ordinal == comparison that returns the first matching index, or -1 when nothing matches
        /// or the array is null. A null value matches the first null element.
        /// </summary>
        internal static int IndexInArray(string[] arr, string value)
        {
            if (arr == null) return -1;
            for (int i = 0; i < arr.Length; i++)
            {
                string s = arr[i];
                if (s == value)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Same search for characters: the first index of value, or -1 for a null array or no
        /// match.
        /// </summary>
        internal static int IndexInArray(char[] arr, char value)
        {
            if (arr == null) return -1;
            for (int i = 0; i < arr.Length; i++)
            {
                char c = arr[i];
                if (c == value)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// With caseInsensitive, both sides are lower-cased with the current culture and null
        /// elements compare as empty strings; value must then be non-null, because ToLower is
        /// called on it. Without the flag it behaves like the two-argument overload.
        /// </summary>
        internal static int IndexInArray(string[] arr, string value, bool caseInsensitive)
        {
            if (arr == null) return -1;
            string val1 = value;
            if (caseInsensitive)
                val1 = val1.ToLower();
            for (int i = 0; i < arr.Length; i++)
            {
                string s = arr[i];
                if (caseInsensitive)
                {
                    if (s == null) s = String.Empty;
                    s = s.ToLower();
                }
                if (s == val1)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Joins the items with ';', with the same rule as MergeArray that a separator is added
        /// only after a non-empty result. A null list gives "".
        /// </summary>
        internal static string MergeList(List<string> items)
        {
            string result = "";
            if (items == null) return result;
            foreach (string s in items)
            {
                if (result != "")
                    result += ";";
                result += s;
            }

            return result;
        }

        /// <summary>
        /// Takes a file path and creates its parent directory, including any missing intermediate
        /// folders, when it does not exist.
        /// </summary>
        internal static void EnsureDir(string fileName)
        {
            string dir = System.IO.Path.GetDirectoryName(fileName);
            if (!System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }
        }

        /// <summary>
        /// Copies the top-level files of sourceDir except those whose extension ends in "bak" or
        /// "~", which covers both backup generations written by RenameFileToBackup. File.Copy is
        /// called without overwrite, so an existing target file throws.
        /// </summary>
        internal static void CopyFilesWithoutBak(string sourceDir, string targetDir, BatchProgressHandler progressChanged)
        {
            string[] files = System.IO.Directory.GetFiles(sourceDir);
            for (int i = 0; i < files.Length; i++)
            {
                string f = files[i];
                string ext = System.IO.Path.GetExtension(f).ToLower();
                bool isBackup = ext.EndsWith("bak") || ext.EndsWith("~");
                if (!isBackup)
                {
                    System.IO.File.Copy(f, System.IO.Path.Combine(targetDir, System.IO.Path.GetFileName(f)));
                    // Progress gives the 1-based position among all listed files, skipped ones
                    // included, so values can jump: with 5 files where #2 is skipped the calls are
                    // 1, 3, 4, 5 of 5.
                    if (progressChanged != null)
                        progressChanged(i + 1, files.Length);
                }
            }
            // Final call that reports completion even when the last files were skipped.
            if (progressChanged != null)
                progressChanged(files.Length, files.Length);
        }

        /// <summary>
        /// Copies only the top-level files; targetDir must exist, and an existing target file makes
        /// File.Copy throw.
        /// </summary>
        internal static void CopyFiles(string sourceDir, string targetDir)
        {
            string[] files = System.IO.Directory.GetFiles(sourceDir);
            foreach (string f in files)
            {
                System.IO.File.Copy(f, System.IO.Path.Combine(targetDir, System.IO.Path.GetFileName(f)));
            }
        }

        /// <summary>
        /// Copies everything regardless of timestamps and discards the count.
        /// </summary>
        internal static void CopyFiles(string sourceDir, string targetDir, bool overwrite)
        {
            CopyFiles(sourceDir, targetDir, overwrite, false);
        }

        /// <summary>
        /// Returns the number of files actually copied and creates targetDir when it is missing.
        /// Subdirectories are not handled here; CopyDir recurses through them.
        /// </summary>
        internal static int CopyFiles(string sourceDir, string targetDir, bool overwrite, bool onlyUpdated)
        {
            int count = 0;
            string[] files = System.IO.Directory.GetFiles(sourceDir);
            if (!System.IO.Directory.Exists(targetDir))
                System.IO.Directory.CreateDirectory(targetDir);
            foreach (string f in files)
            {
                bool copy = true;
                string targetFile = System.IO.Path.Combine(targetDir, System.IO.Path.GetFileName(f));
                // With onlyUpdated, a file that already exists in the target is copied only if the
                // source's last write time is strictly later; equal times count as up to date.
                if (onlyUpdated && System.IO.File.Exists(targetFile))
                {
                    DateTime targetTime = System.IO.File.GetLastWriteTime(targetFile);
                    DateTime sourceTime = System.IO.File.GetLastWriteTime(f);
                    copy = DateTime.Compare(sourceTime, targetTime) > 0;
                }
                if (copy)
                {
                    // With overwrite false, copying over a target that exists (for example a newer
                    // source under onlyUpdated) throws.
                    System.IO.File.Copy(f, targetFile, overwrite);
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Copies source over target when the target is missing or the source is strictly newer,
        /// and returns whether it copied. Equal timestamps return false.
        /// </summary>
        internal static bool UpdateFile(string source, string target)
        {
            bool copy = true;
            if (System.IO.File.Exists(target))
            {
                DateTime sourceTime = System.IO.File.GetLastWriteTime(source);
                DateTime targetTime = System.IO.File.GetLastWriteTime(target);
                copy = DateTime.Compare(sourceTime, targetTime) > 0;
            }
            if (copy)
            {
                System.IO.File.Copy(source, target, true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Recursive copy that ignores timestamps and discards the count.
        /// </summary>
        internal static void CopyDir(string sourceDir, string targetDir, bool overwrite)
        {
            CopyDir(sourceDir, targetDir, overwrite, false);
        }

        /// <summary>
        /// Depth-first: every subdirectory is recreated and copied before the files of the current
        /// level, and the returned count sums the files copied at all levels. A missing sourceDir
        /// returns 0 without error.
        /// </summary>
        internal static int CopyDir(string sourceDir, string targetDir, bool overwrite, bool onlyUpdated)
        {
            int count = 0;
            if (System.IO.Directory.Exists(sourceDir))
            {
                string[] dirs = System.IO.Directory.GetDirectories(sourceDir);
                foreach (string d in dirs)
                {
                    string dirName = System.IO.Path.GetFileName(d);
                    // Child paths are joined with AddBackSlash plus the folder name, so a target
                    // given without a trailing backslash still gets a separator.
                    string targetSubDir = AddBackSlash(targetDir) + dirName;
                    if (!System.IO.Directory.Exists(targetSubDir))
                        System.IO.Directory.CreateDirectory(targetSubDir);
                    count += CopyDir(AddBackSlash(sourceDir) + dirName, targetSubDir, overwrite, onlyUpdated);
                }
                // CopyFiles creates targetDir when it is missing, which covers the top-level
                // target.
                count += CopyFiles(sourceDir, targetDir, overwrite, onlyUpdated);
            }
            return count;
        }

        /// <summary>
        /// Unlike AsBool, null and empty input return defValue, but an unrecognised string that
        /// Boolean parsing rejects still returns false and not defValue: AsBoolDef("maybe", true)
        /// is false.
        /// </summary>
        internal static bool AsBoolDef(object value, bool defValue)
        {
            if (value == null)
                return defValue;
            string v = value.ToString().ToLower();
            if (v == "")
                return defValue;
            if ((v == "1") || (v == "yes") || (v == "ano") || (v == "true"))
                return true;
            else
                if ((v == "0") || (v == "no") || (v == "ne") || (v == "false") || (v == ""))
                return false;
            else
            {
                try
                {
                    return Convert.ToBoolean(v);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// A boxed Int32 is returned as is; any other type, long included, goes through its text.
        /// </summary>
        public static int AsIntegerDef(object value, int defValue)
        {
            if (value == null)
                return defValue;
            else if (value.GetType() == typeof(Int32))
                return Convert.ToInt32(value);
            var v = value.ToString().ToLower();
            if (v == "")
                return defValue;
            try
            {
                // Parsing as float first accepts decimal text with either separator.
                // float.MinValue marks a failed parse, and Math.Round rounds halves to even: "2.5"
                // gives 2 and "3.5" gives 4.
                var fres = AsFloatDef(value, float.MinValue);
                if (fres != float.MinValue)
                    return (int)Math.Round(fres);
                // Reached only when the float parse failed; Convert.ToInt32 on the original object
                // either succeeds or throws into the defValue branch.
                return Convert.ToInt32(value);
            }
            catch (Exception)
            {
                return defValue;
            }
        }
        /// <summary>
        /// Lenient float conversion whose fallback is 0.
        /// </summary>
        public static float AsFloat(object value)
        { return AsFloatDef(value, 0); }
        /// <summary>
        /// Navrací float výsledek na základě zadaného objektu
        /// </summary>
        /// <param name="value">objekt, resp. jeho string výsledek která obsahuje validní float</param>
        /// <returns></returns>
        public static float AsFloatDef(object value, float defValue)
        {
            // Boxed double and float are converted directly; every other type, integers included,
            // is parsed from its lower-cased text.
            if (value == null)
                return defValue;
            else if ((value.GetType() == typeof(double)) || (value.GetType() == typeof(float)))
                return (float)Convert.ToDouble(value);
            var v = value.ToString().ToLower();
            if (v == "")
                return defValue;
            try
            {
                // Text with a comma but no dot treats the comma as the decimal separator: "1,5"
                // becomes "1.5". Text containing both, such as "1,234.5", is left alone.
                if (v.Contains(",") && !v.Contains("."))
                    v = v.Replace(',', '.');
                double converted;
                // Parsing uses the current culture. If the dotted form fails there, for example in
                // a culture whose decimal separator is a comma, dots are turned into commas and
                // parsed again: "1.5" becomes "1,5".
                if (!Double.TryParse(v, out converted))
                {
                    v = v.Replace('.', ',');
                }

                // A final failure in double.Parse is caught and returns defValue.
                return (float)double.Parse(v);
            }
            catch (Exception)
            {
                return defValue;
            }
        }
        /// <summary>
        /// Lenient decimal conversion whose fallback is 0.
        /// </summary>
        public static decimal AsDecimal(object value)
        { return AsDecimalDef(value, 0); }
        /// <summary>
        /// Boxed decimal, float and double are converted directly; other input is parsed through
        /// AsFloatDef, so the result carries float precision. Converting a float to decimal keeps
        /// at most seven significant digits, so "123.456789" gives 123.4568.
        /// </summary>
        public static decimal AsDecimalDef(object value, decimal defValue)
        {
            if (value == null)
                return defValue;
            else if ((value.GetType() == typeof(Decimal)) || (value.GetType() == typeof(float)) || (value.GetType() == typeof(double)))
                return Convert.ToDecimal(value);
            var v = value.ToString().ToLower();
            if (v == "")
                return defValue;
            try
            {
                return Convert.ToDecimal(AsFloatDef(v, (float)defValue));
            }
            catch (Exception)
            {
                return defValue;
            }
        }
        #endregion


        /// <summary>
        /// Converts value to safe SQL using quotes
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string StrToSql(string value)
        {
            // Doubles every single quote so the text can sit inside a quoted SQL literal: "O'Neil"
            // becomes "O''Neil". The surrounding quotes are not added, and null gives an empty
            // string.
            if (value == null) return "";
            return value.Replace("'", "''");
        }

        /// <summary>
        /// ToString of the value, or defValue when it is null.
        /// </summary>
        public static string AsString(object value, string defValue)
        {
            if (value == null) return defValue;
            return value.ToString();
        }
        public static string AsString(object value)
        {
            return AsString(value, "");
        }

        /// <summary>
        /// Empty or null input and any parse failure give DateTime.MinValue. Text ending in AM or
        /// PM, or containing '/', is parsed with the fixed US patterns; anything else goes through
        /// Convert.ToDateTime in the current culture.
        /// </summary>
        internal static DateTime AsDate(string value)
        {
            try
            {
                if (String.IsNullOrEmpty(value))
                    return DateTime.MinValue;
                if (value.EndsWith("AM") || value.EndsWith("PM") || value.Contains("/"))
                {
                    return asUsDate(value);
                }
                else
                    return Convert.ToDateTime(value);
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        internal static DateTime asUsDate(string value)
        {
            // Every pattern includes a time part, so a slash date without a time matches none of
            // them. ParseExact then throws FormatException, which AsDate turns into MinValue.
            string[] FormatPatterns = {
                                          "M/d/yyyy h:mm:ss tt",
                                          "M/d/yyyy h:mm tt", 
                                          "MM/dd/yyyy hh:mm:ss",
                                          "M/d/yyyy h:mm:ss", 
                                          "M/d/yyyy hh:mm tt",
                                          "M/d/yyyy hh tt",
                                          "M/d/yyyy h:mm", 
                                          "M/d/yyyy h:mm",
                                          "MM/dd/yyyy hh:mm",
                                          "M/dd/yyyy hh:mm"};
            // The en-US culture fixes the meaning of the AM/PM designators and of the separators,
            // and AssumeLocal marks the result as local time.
            return DateTime.ParseExact(value, FormatPatterns, new System.Globalization.CultureInfo("en-US"), DateTimeStyles.AssumeLocal);
        }
        internal static DateTime AsTime(string value)
        {
            try
            {
                // Parses with the current culture. Only FormatException is caught and turned into
                // year 1, the same value as DateTime.MinValue.
                return Convert.ToDateTime(value);
            }
            catch (FormatException)
            {
                return new DateTime(1, 1, 1);
            }
        }
        /// <summary>
        /// Returns the InnerText of the first node matched by the XPath, which for an element is
        /// the joined text of all its descendants. An empty path or no match gives defValue.
        /// </summary>
        internal static string getNodeValue(XmlNode rootNode, string nodePath, string defValue)
        {
            if (!String.IsNullOrEmpty(nodePath))
            {
                XmlNode node = rootNode.SelectSingleNode(nodePath);
                if (node != null)
                {
                    return node.InnerText;
                }
            }
            return defValue;
        }
        internal static string getNodeValue(XmlNode rootNode, string nodePath)
        {
            // Same lookup with an empty string as the fallback.
            return getNodeValue(rootNode, nodePath, String.Empty);
        }
        /// <summary>
        /// InnerText of every node matched by the XPath, in document order; no match gives an empty
        /// array.
        /// </summary>
        internal static string[] getNodesValues(XmlNode rootNode, string nodesPath)
        {
            XmlNodeList nodes = rootNode.SelectNodes(nodesPath);
            string[] result = new string[nodes.Count];
            for (int i = 0; i < nodes.Count; i++)
            {
                XmlNode node = nodes[i];
                result[i] = node.InnerText;
            }
            return result;
        }
        /// <summary>
        /// For each child of source, appends an element with the same name to target and copies the
        /// child's InnerXml into it. Attributes of the children are not copied. Every child of
        /// source must be an element, because names such as "#text" or "#comment" are not valid
        /// element names for CreateElement.
        /// </summary>
        internal static void copyNode(XmlNode source, XmlNode target)
        {
            foreach (XmlNode node in source.ChildNodes)
            {
                XmlNode newNode = target.OwnerDocument.CreateElement(node.Name);
                target.AppendChild(newNode);
                newNode.InnerXml = node.InnerXml;
            }
        }
        /// <summary>
        /// Each entry of children is a relative path. If source has a node there, the matching
        /// target node is found or created along the path and then gets the source node's inner XML
        /// and attributes. Paths missing in source leave target untouched.
        /// </summary>
        internal static void copyNodeChildren(XmlNode source, XmlNode target, string[] children)
        {
            foreach (string child in children)
            {
                XmlNode tn = source.SelectSingleNode(child);
                XmlNode scopy = target.SelectSingleNode(child);
                if (tn != null)
                {
                    if (scopy == null) scopy = createChildNode(target, child);
                    copyFullNode(tn, scopy);
                }
            }
        }
        /// <summary>
        /// Vrací potomka pro zadanou cestu oddělenou lomítky;
        /// chybějící prvky a atributy (@) na cestě vytvoří.
        /// </summary>
        /// <param name="targetNode"></param>
        /// <param name="xpath"></param>
        /// <returns></returns>
        internal static XmlNode createChildNode(XmlNode targetNode, string xpath)
        {
            // The path is split on '/' and walked one step at a time from targetNode. A step that
            // already matches as XPath is followed; a missing step is created as an element, or as
            // an attribute when it starts with '@'. For example "a/b/@id" on an empty node creates
            // <a><b id="" /></a> and returns the attribute. Missing steps must be plain names,
            // since a step such as "item[1]" would be passed to CreateElement.
            string[] nodes = xpath.Split('/');
            XmlNode parent = targetNode;
            for (int i = 0; i < nodes.Length; i++)
            {
                string t = nodes[i];
                XmlNode tparent = parent.SelectSingleNode(t);
                if (tparent != null)
                    parent = tparent;
                else
                {
                    if (!t.StartsWith("@"))
                    {
                        tparent = parent.OwnerDocument.CreateElement(t);
                        parent.AppendChild(tparent);
                    }
                    else
                    {
                        tparent = parent.OwnerDocument.CreateAttribute(t.Substring(1));
                        parent.Attributes.SetNamedItem(tparent);
                    }
                    parent = tparent;
                }
            }
            return parent;
        }
        internal static void copyFullNode(XmlNode source, XmlNode target)
        {
            target.InnerXml = source.InnerXml;
            for (int n = 0; n < source.Attributes.Count; n++)
            {
                string value = source.Attributes[n].Value;
                string nodeName = "@" + source.Attributes[n].Name;
                setNodeValue(target, nodeName, value);
            }
        }
        /// <summary>
        /// Vrací hash z textu
        /// </summary>
        /// <param name="value"> text</param>
        /// <returns></returns> 
        internal static string getHashStr(string value)
        {
            // MD5 of the UTF-8 bytes, written as 32 uppercase hex digits once the dashes from
            // BitConverter are removed. A null value throws in GetBytes.
            System.Security.Cryptography.MD5 hash = System.Security.Cryptography.MD5.Create();
            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(value);
            byte[] hashBytes = hash.ComputeHash(inputBytes);
            return System.BitConverter.ToString(hashBytes).Replace("-", "");
        }
        /// <summary>
        /// metoda vytváří hash tabulku ke každému prvku podle klíče
        /// </summary>
        /// <param name="rootNode"></param>
        /// <param name="XPath"></param>
        /// <param name="keyNodeName"></param>
        /// <returns></returns>
        internal static Hashtable createNodesTable(XmlNode rootNode, string XPath, string keyNodeName)
        {
            // Maps the InnerText of each matched node's keyNodeName child to that node. Nodes
            // without the key child are skipped, and for duplicate keys the first node in document
            // order wins.
            Hashtable hashList = new Hashtable();
            XmlNodeList nodeProduct = rootNode.SelectNodes(XPath);
            foreach (XmlNode node in nodeProduct)
            {
                XmlNode keyNode = node.SelectSingleNode(keyNodeName);
                if (keyNode != null)
                    if (!hashList.ContainsKey(keyNode.InnerText))
                        hashList.Add(keyNode.InnerText, node);
            }
            return hashList;
        }
        /// <summary>
        /// A set of the matched nodes, keyed by the node objects themselves, with true as every
        /// value; it serves to test whether a node belongs to the XPath result.
        /// </summary>
        internal static Hashtable createNodesTable(XmlNode rootNode, string XPath)
        {
            Hashtable hashList = new Hashtable();
            XmlNodeList nodeProduct = rootNode.SelectNodes(XPath);
            foreach (XmlNode node in nodeProduct)
            {
                if (!hashList.ContainsKey(node))
                    hashList.Add(node, true);
            }
            return hashList;
        }

        #region Zápis

        /// <summary>
        /// nastavuje hodnotu ve XmlNodech
        /// </summary>
        /// <param name="rootNode"></param>
        /// <param name="nodeName"></param>
        /// <param name="value"></param>
        public static void setNodeValue(XmlNode rootNode, string nodeName, string value)
        {
            // Uses "" as the default, so a missing node is created only for a non-empty value.
            setNodeValue(rootNode, nodeName, value, "");
        }
        /// <summary>
        /// nastavuje hodnotu ve XmlNodech
        /// </summary>
        /// <param name="rootNode"></param>
        /// <param name="nodeName"></param>
        /// <param name="value"></param>
        public static void setNodeValue(XmlNode rootNode, string nodeName, string value, string defvalue)
        {
            // An existing node of any kind the XPath reaches, element or attribute, is overwritten
            // even when value equals the default.
            if (rootNode.SelectSingleNode(nodeName) != null)
            {
                rootNode.SelectSingleNode(nodeName).InnerText = value;
            }
            else
            {
                // A missing node is not created when value equals defvalue, so default values
                // never add empty elements or attributes to the document.
                if (value != defvalue)
                {
                    // Multi-step paths go through createChildNode, which creates every missing
                    // step and returns the last one for the value.
                    if (nodeName.Contains("/"))
                    {
                        XmlNode parent = createChildNode(rootNode, nodeName);
                        parent.InnerText = value;
                    }
                    else
                    {
                        if (!nodeName.StartsWith("@"))
                        {
                            // The new element is created with an empty namespace URI and appended
                            // after the existing children.
                            XmlNode newNode = rootNode.OwnerDocument.CreateNode("element", nodeName, "");
                            newNode.InnerText = value;
                            rootNode.AppendChild(newNode);
                        }
                        else
                        {
                            // "@name" adds an attribute named without the '@'; SetNamedItem
                            // replaces any attribute with the same name.
                            XmlAttribute xatr = rootNode.OwnerDocument.CreateAttribute(nodeName.Substring(1));
                            xatr.InnerText = value;
                            rootNode.Attributes.SetNamedItem(xatr);
                        }
                    }
                }
            }
        }
        #endregion

        #region Transformace řetězce

        /// <summary>
        /// Converts through the ASCII encoding, whose default replacement turns every non-ASCII
        /// character into '?': "Žluť" becomes "?lu?".
        /// </summary>
        public static string toAscii1(string value)
        {
            Encoding ascii_enc = Encoding.ASCII;
            Encoding uni_enc = Encoding.Unicode;

            byte[] bytes = uni_enc.GetBytes(value);
            byte[] asciiBytes = Encoding.Convert(Encoding.Unicode, Encoding.ASCII, bytes);

            char[] asciiChars = new char[ascii_enc.GetCharCount(asciiBytes, 0, asciiBytes.Length)];
            ascii_enc.GetChars(asciiBytes, 0, asciiBytes.Length, asciiChars, 0);
            return new string(asciiChars);
        }

        /// <summary>
        /// Removes Czech and a few other diacritics by position: the two strings must stay the same
        /// length and aligned, since the index found in the first string picks the replacement in
        /// the second. "Příliš" becomes "Prilis", and characters not in the table are copied
        /// unchanged.
        /// </summary>
        public static string toAscii(string value)
        {
            string ascii = "ÁÄÉĚËÍÏÓÖÚŮÜÝČĎŤŇŘŠŽáäéěëíïóöúůüýčďťňřšž";
            string univer = "AAEEEIIOOUUUYCDTNRSZaaeeeiioouuuycdtnrsz";
            string result = string.Empty;
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                int index = ascii.IndexOf(c);
                if (index == -1)
                    result += c;
                else
                    result += univer[index];

            }

            return result;
        }

        /// <summary>
        /// Navrací prvek pro cestu xpath; na rozdíl od XmlNode.SelectSingleNode
        /// zkouší i názvy velkými písmeny
        /// </summary>
        /// <param name="rootNode"></param>
        /// <param name="xpath"></param>
        /// <returns></returns>
        internal static XmlNode SelectSingleNode(XmlNode rootNode, string xpath)
        {
            // Splits off the first step of the path. A '/' inside a bracket predicate is not a
            // separator, because after a '[' the search continues only past the matching ']'.
            char[] separators = { '/', '[' };
            int pos = xpath.IndexOfAny(separators);
            if (pos != -1)
            {
                if (xpath[pos] == '[')
                {
                    int predicateEnd = xpath.IndexOf(']', pos + 1);
                    pos = xpath.IndexOfAny(separators, predicateEnd + 1);
                }
            }
            // With a single step left, the lookup tries the path as given, then with only the name
            // part uppercased and the predicate kept, and finally a scan of the direct children
            // for one whose uppercased name equals the step as given.
            if (pos == -1)
            {
                int predicateStart = xpath.IndexOf('[');
                string upperXpath = xpath.ToUpper();
                if (predicateStart != -1)
                {
                    string right = xpath.Substring(predicateStart, xpath.Length - predicateStart);
                    upperXpath = xpath.Substring(0, predicateStart).ToUpper() + right;
                }
                XmlNode result = rootNode.SelectSingleNode(xpath);
                if (result == null)
                    result = rootNode.SelectSingleNode(upperXpath);
                if (result == null)
                    if (rootNode.HasChildNodes)
                    {
                        foreach (XmlNode n in rootNode.ChildNodes)
                        {
                            if (n.Name.ToUpper() == xpath)
                            {
                                result = n;
                                break;
                            }
                        }
                    }
                return result;

            }
            // Multi-step paths are resolved one step at a time: "Shop/Item[@id='a/b']/Name" looks
            // up "Shop", then "Item[@id='a/b']", then "Name", with each step getting the same
            // fallbacks. A failed step returns null at once.
            string firstStep = xpath.Substring(0, pos);
            XmlNode firstNode = SelectSingleNode(rootNode, firstStep);
            if (firstNode == null) return null;
            string restPath = xpath.Substring(pos + 1);
            return SelectSingleNode(firstNode, restPath);
        }


        #endregion

        /// <summary>
        /// Appends '/' unless the text already ends with one; null or empty input is returned
        /// unchanged.
        /// </summary>
        internal static string AddSlash(string url)
        {
            if (!String.IsNullOrEmpty(url) && url[url.Length - 1] != '/')
                return url + "/";
            else
                return url;
        }

        /// <summary>
        /// Vrací url bez prvního lomítka
        /// </summary>
        /// <param name="url">url</param>
        /// <returns></returns>
        internal static string RemoveFirstSlash(string url)
        {
            // Removes at most one leading '/'; a null url throws.
            if (url.StartsWith("/"))
                return url.Substring(1);
            else
                return url;
        }

        internal static string RemoveFirstBackSlash(string url)
        {
            // Removes at most one leading backslash; a null url throws.
            if (url.StartsWith("\\"))
                return url.Substring(1);
            else return url;
        }

        internal static void DeleteFiles(string mask, string dir)
        {
            // Deletes the top-level files matching the wildcard mask; subfolders are not searched.
            string[] files = System.IO.Directory.GetFiles(dir, mask);
            foreach (string f in files)
            {
                System.IO.File.Delete(f);
            }
        }

        internal static void BackupFilesSimple(string mask, string dir)
        {
            string[] files = System.IO.Directory.GetFiles(dir, mask);
            DeleteFiles(mask + ".bak", dir);
            foreach (string f in files)
            {
                string bakname = f + ".bak";
                System.IO.File.Move(f, bakname);
            }
        }

        /// <summary>
        /// Writes true and false as "1" and "0", tokens that AsBool and AsBoolDef read back.
        /// </summary>
        internal static string BoolToStr(bool value)
        {
            if (value)
                return "1";
            return "0";
        }

        /// <summary>
        /// Rozdělí text na slova a skupiny po sobě jdoucích slov.
        /// Oddělovačem je konec řádky, čárka, tečka, mezera, lomítko, uvozovky, otazník, středník, vykřičník.
        /// Výsledek je seřazen od nejdelšího.
        /// </summary>
        /// <param name="value">Text</param>
        /// <param name="maxWordsLen">Max počet slov ve skupině</param>
        /// <returns></returns>
        internal static string[] SplitWords(string value, int maxWordsLen)
        {
            // Both the word list and the later groups are built only when the first delimiter lies
            // after index 0. Text with no delimiter, or text starting with one, is returned
            // unsplit as a single element.
            char[] delimiters = { '\n', ',', '.', ' ', '/', '"', '?', ';', '!' };
            int delimPos = value.IndexOfAny(delimiters);
            int lastpos = -1;
            if (delimPos > 0)
            {
                var result = new List<string>();
                var positions = new List<PosLen>();
                while (delimPos >= 0)
                {
                    // když jsou dva oddělovací znaky vedle sebe, tak se slovo nevytváří
                    int wordlength = delimPos - lastpos - 1;
                    // Adjacent delimiters give a zero length, so no empty word is added, but
                    // lastpos still moves on.
                    if (wordlength > 0)
                    {
                        // The start and length of each word are kept so that groups can be cut
                        // from the original text later.
                        positions.Add(new PosLen(lastpos + 1, wordlength));
                        string word1 = value.Substring(lastpos + 1, wordlength);
                        result.Add(word1);
                        lastpos = delimPos;
                    }
                    else
                    {
                        lastpos = delimPos;
                    }
                    delimPos = value.IndexOfAny(delimiters, delimPos + 1);
                }
                // Adds the word after the last delimiter, if there is one.
                int last = value.Length - lastpos - 1;
                if (last > 0)
                {
                    positions.Add(new PosLen(lastpos + 1, last));
                    result.Add(value.Substring(lastpos + 1, last));
                }

                // Adds groups of i+1 consecutive words for i from 1 up to maxWordsLen-1; a value
                // of 1 or less leaves only the single words.
                for (int i = 1; i < maxWordsLen; i++)
                {
                    // The bound j < Count - i keeps j + i inside the word list.
                    for (int j = 0; j < positions.Count - i; j++)
                    {
                        // A group runs from the start of word j to the end of word j+i and keeps
                        // the original delimiters between them. For "red big car" with maxWordsLen
                        // 2, the words are (0,3), (4,3) and (8,3), and the groups are "red big"
                        // (length 4-0+3=7) and "big car".
                        int wordLen = positions[j + i].pos - positions[j].pos + positions[j + i].len;
                        string word1 = value.Substring(positions[j].pos, wordLen);
                        result.Add(word1);
                    }
                }
                // Longest first, so the full groups precede their single words.
                result.Sort(shorterLastComparision);
                return result.ToArray();
            }
            else
            {
                return new string[] { value };
            }
        }

        internal static string RepairDoubleSlashesInUrl(string url)
        {
            int strippos = url.IndexOf("://");
            if (strippos > 0)
                strippos += 3;
            else
                strippos = 0;
            string prefix = String.Empty;
            string url1;
            if (strippos > 0)
            {
                prefix = url.Substring(0, strippos);
                url1 = url.Substring(strippos, url.Length - strippos);
            }
            else
            {
                url1 = url;
            }
            return prefix + url1.Replace(@"//", @"/");
        }

        internal static long AsLong(string sid)
        {
            try
            {
                // Parses with the current culture; null, malformed or out-of-range input gives 0.
                return Int64.Parse(sid);
            }
            catch
            {
                return 0;
            }
        }

        internal static bool isUrl(string sValue)
        {
            string val = sValue.ToLower();
            if ((val.StartsWith("http:")) || (val.StartsWith("www.")) || (val.StartsWith("https:")))
            { return true; }
            else { return false; }
        }

        /// <summary>
        /// Opens the file with byte-order-mark detection and collects lines until one contains
        /// "encoding=", then parses the collected text with getEncoding. If no line has it, the
        /// whole file is read and UTF-8 is returned.
        /// </summary>
        internal static Encoding getXmlFileEncoding(string fileName)
        {
            System.Text.Encoding encoding = System.Text.Encoding.UTF8;
            using (System.IO.StreamReader reader = new System.IO.StreamReader(fileName, true))
            {
                String cont = string.Empty;
                while (!reader.EndOfStream)
                {
                    string l = reader.ReadLine();
                    bool hasenc = l.IndexOf("encoding=") >= 0;
                    cont += l;
                    if (hasenc)
                    {
                        return getEncoding(cont);
                    }
                }
            }
            return encoding;
        }

        /// <summary>
        /// Reads the encoding attribute of the XML declaration and resolves it with
        /// Encoding.GetEncoding, which throws for names it does not know.
        /// </summary>
        internal static Encoding getEncoding(string source)
        {
            //find xml head
            int encprefpos = source.IndexOf("<?xml");
            if (encprefpos >= 0)
            {
                int encposend = source.IndexOf("?>", encprefpos + 4);
                // Cuts out the declaration from "<?xml" through "?>" so that the attribute search
                // cannot match text later in the document.
                string xmlhead = source.Substring(encprefpos, encposend - encprefpos + 2);
                int xmlencodepos = xmlhead.IndexOf("encoding=\"", 0, StringComparison.InvariantCultureIgnoreCase);

                if (xmlencodepos > 0)
                {
                    int xmlencodendpos = xmlhead.IndexOf("\"", xmlencodepos + 11);
                    // The offset 10 is the length of encoding=" so the value runs up to the next
                    // quote: encoding="windows-1250" gives "windows-1250".
                    string codepage = xmlhead.Substring(xmlencodepos + 10, xmlencodendpos - xmlencodepos - 10);
                    return Encoding.GetEncoding(codepage);
                }
            }
            // Without an encoding in an XML declaration, an HTML meta-based name is tried, then
            // UTF-8.
            string encNameFromMeta = getEncodingByMeta(source);
            if (!String.IsNullOrEmpty(encNameFromMeta))
                return Encoding.GetEncoding(encNameFromMeta);
            else
                return Encoding.UTF8;
        }

        internal static string getHtmlHead(string source)
        {
            // Case-insensitive search for a bare "<head>" tag; the value 6 used below is its
            // length. The text between the tags is returned without them, and a missing tag gives
            // an empty string.
            int encprefpos = source.IndexOf("<head>", 0, StringComparison.InvariantCultureIgnoreCase);
            if (encprefpos >= 0)
            {
                int encposend = source.IndexOf("</head>", encprefpos + 6, StringComparison.InvariantCultureIgnoreCase);
                if (encposend > 0)
                {
                    return source.Substring(encprefpos + 6, encposend - encprefpos - 6);
                }
            }

            return String.Empty;
        }

        internal static string getEncodingByMeta(string source)
        {
            // Reads the head section, collects its meta tags and looks at each one's http-equiv
            // and content attributes.
            string head = getHtmlHead(source);
            if (!String.IsNullOrEmpty(head))
            {
                List<string> mtags = getHtmlTags(head, "meta");
                foreach (string meta in mtags)
                {
                    string equiv = getHtmlTagAttribute(meta, "http-equiv");
                    if (equiv.ToLower() == "content-type")
                    {
                        string cnt = getHtmlTagAttribute(meta, "content");
                    }

                }
            }

            return String.Empty;
        }

        internal static string getHtmlTagAttribute(string tagSource, string attribName)
        {
            // Searches from index 1, past the tag's '<', ignoring case, and expects name="value"
            // with a double-quoted value and no spaces around '='.
            int eqpos = tagSource.IndexOf(attribName + "=\"", 1, StringComparison.InvariantCultureIgnoreCase);
            if (eqpos > 0)
            {
                // Skips the name, the '=' and the opening quote, so the value runs up to the next
                // quote: content="text/html" gives "text/html". Without a closing quote the result
                // is empty.
                eqpos = eqpos + attribName.Length + 2;
                int epos = tagSource.IndexOf('\"', eqpos);
                if (epos > 0)
                {
                    return tagSource.Substring(eqpos, epos - eqpos);
                }

            }
            return String.Empty;
        }

        internal static List<string> getHtmlTags(string source, string tagName)
        {
            List<string> result = new List<string>();
            int startidx = -1;
            // Each result runs from '<' up to, but not including, the closing '>'.
            int tagPos = source.IndexOf("<" + tagName, startidx + 1, StringComparison.InvariantCultureIgnoreCase);
            while (tagPos >= 0)
            {
                int endpos = source.IndexOf('>', tagPos + 1 + tagName.Length);
                if (endpos > 0)
                {
                    string metatag = source.Substring(tagPos, endpos - tagPos);
                    result.Add(metatag);
                    startidx = endpos;
                }
                else
                {
                    // When a tag start has no '>', the search resumes just past that tag start so
                    // the loop still moves forward.
                    startidx = tagPos;
                }
                tagPos = source.IndexOf("<" + tagName, startidx + 1);
            }

            return result;
        }

        internal static string byteToString(byte[] source)
        {
            // The first pass decodes the bytes as ASCII, only to find the declared encoding;
            // non-ASCII bytes become '?', which does not matter because the declaration itself is
            // ASCII.
            byte[] ascii = Encoding.Convert(Encoding.ASCII, Encoding.Unicode, source);

            string xmlContent = Encoding.Unicode.GetString(ascii);
            Encoding enca = getEncoding(xmlContent);
            // The second pass decodes the original bytes with the detected encoding.
            ascii = Encoding.Convert(enca, Encoding.Unicode, source);
            return Encoding.Unicode.GetString(ascii);
        }

        internal static string AddFirstBackSlash(string path)
        {
            // Null or empty paths are returned unchanged; others get exactly one leading
            // backslash.
            if (string.IsNullOrEmpty(path))
                return path;
            if (path.StartsWith("\\"))
                return path;
            else return "\\" + path;
        }

        /// <summary>
        /// Nahradí znaky v názvu souboru
        /// </summary>
        /// <param name="value">textový řetězec</param>
        /// <param name="withSlash">Nahradit i Slash /</param>
        /// <param name="withBackSlash">Nahradit i BackSlash \</param>
        /// <returns></returns>
        internal static string ReplaceNonFileChars(string value, bool withSlash, bool withBackSlash)
        {
            // Each forbidden character found is replaced everywhere at once by '_', and the search
            // resumes after it: "a*b?c" becomes "a_b_c". The slash and backslash are replaced only
            // when their flags are set.
            char[] notAsciiSymbols = { '\'', '\"', '\n', '\r', '\t', '*', '?', '#', '@', '+' };

            string result = value;
            int pos = result.IndexOfAny(notAsciiSymbols);
            while (pos >= 0)
            {
                result = result.Replace(result[pos], '_');
                pos = result.IndexOfAny(notAsciiSymbols, pos + 1);
            }
            if (withSlash)
            {
                result = result.Replace('/', '_');
            }
            if (withBackSlash)
            {
                result = result.Replace('\\', '_');
            }
            return result;
        }

        internal static XmlNode getXmlNodeFromStr(XmlDocument doc, string nodeStr)
        {
            // Parses the fragment by assigning it to the InnerXml of a temporary "NODE" element,
            // so malformed text throws. The returned first child belongs to doc, but its parent is
            // still the temporary element until it is appended somewhere.
            XmlNode newnode = doc.CreateElement("NODE");
            newnode.InnerXml = nodeStr;
            return newnode.ChildNodes[0];
        }

        /// <summary>
        /// Writes only the reader's current node, so the caller must call Read and this method once
        /// per node. Node types not listed in the switch, such as comments or processing
        /// instructions, are not written.
        /// </summary>
        internal static void CopyXmlReader(XmlReader reader, XmlWriter writer)
        {
            if (!reader.EOF)
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // An empty element is opened and closed right away; a non-empty one stays
                        // open until its EndElement node arrives.
                        if (reader.IsEmptyElement)
                        {
                            writer.WriteStartElement(reader.Name);
                            if (reader.HasAttributes) // Attributes
                            {
                                // Copies the attributes of the current element; false leaves
                                // default attributes from a schema or DTD out.
                                writer.WriteAttributes(reader, false);
                            }
                            writer.WriteEndElement();
                        }
                        else
                        {
                            writer.WriteStartElement(reader.Name);
                            if (reader.HasAttributes) // Attributes
                            {
                                writer.WriteAttributes(reader, false);
                            }
                        }
                        break;
                    case XmlNodeType.Document:
                        writer.WriteStartDocument();
                        break;
                    case XmlNodeType.CDATA:
                        writer.WriteCData(reader.Value);
                        break;
                    case XmlNodeType.Text:
                        writer.WriteString(reader.Value);
                        break;
                    case XmlNodeType.Whitespace:
                    case XmlNodeType.SignificantWhitespace:
                        writer.WriteWhitespace(reader.Value);
                        break;
                    case XmlNodeType.EndElement:
                        writer.WriteEndElement();
                        break;
                    case XmlNodeType.EntityReference:
                        writer.WriteEntityRef(reader.Name);
                        break;
                }
            }
        }

        /// <summary>
        /// Nodes are equal when they have the same name, Value, attribute set (matched by name, in
        /// any order), and element children compared recursively in order. Only element children
        /// are compared, since "*" does not select the text nodes that hold an element's text.
        /// </summary>
        internal static bool compareXmlNodes(XmlNode oldNode, XmlNode newNode)
        {
            if (oldNode.Name != newNode.Name) return false;
            if ((oldNode.Attributes == null) && (newNode.Attributes != null)) return false;
            if ((oldNode.Attributes != null) && (newNode.Attributes == null)) return false;
            if (oldNode.Value != newNode.Value) return false;
            if ((oldNode.Attributes != null) && (newNode.Attributes != null))
            {
                if (oldNode.Attributes.Count != newNode.Attributes.Count) return false;
                foreach (XmlAttribute attrib in oldNode.Attributes)
                {
                    XmlAttribute attrib1 = newNode.Attributes[attrib.Name];
                    if (attrib1 == null) return false;
                    if (attrib.Value != attrib1.Value) return false;
                }
            }
            if (oldNode.HasChildNodes || newNode.HasChildNodes)
            {
                XmlNodeList childs = oldNode.SelectNodes("*");
                XmlNodeList childs1 = newNode.SelectNodes("*");

                if (childs.Count != childs1.Count) return false;
                if (childs.Count > 0)
                {
                    for (int i = 0; i < childs.Count; i++)
                    {
                        XmlNode child = childs[i];
                        XmlNode child1 = childs1[i];
                        bool compareResult = compareXmlNodes(child, child1);
                        if (!compareResult) return false;
                    }
                }
            }

            return true;
        }

        internal static bool StringEndsWithNewLine(string p)
        {
            // True when the text ends with either a line feed or a carriage return; a null value
            // throws.
            return p.EndsWith("\n") || p.EndsWith("\r");
        }
        /// <summary>
        /// Maps to a Monday-based index from 0 to 6, unlike DayOfWeek, where Sunday is 0.
        /// </summary>
        internal static int DayOfWeekToInt(DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Monday: return 0;
                case DayOfWeek.Tuesday: return 1;
                case DayOfWeek.Wednesday: return 2;
                case DayOfWeek.Thursday: return 3;
                case DayOfWeek.Friday: return 4;
                case DayOfWeek.Saturday: return 5;
                case DayOfWeek.Sunday: return 6;
                default: return 0;
            }
        }

        /// <summary>
        /// Mazani souboru z adresare, ktery je starsi jak datum before
        /// </summary>
        /// <param name="dir">Adresar</param>
        /// <param name="before">Datum, kdy soubory uz zmanzou</param>
        internal static void DeleteOldFiles(string dir, string mask, DateTime before)
        {
            // Deletes the top-level files matching mask whose last write time, in local time, is
            // strictly earlier than before.
            string[] files = System.IO.Directory.GetFiles(dir, mask);
            foreach (string f in files)
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(f);
                if (fi.LastWriteTime.CompareTo(before) < 0)
                    System.IO.File.Delete(f);
            }
        }

        /// <summary>
        /// Returns all n! orderings of the array, so three items give 6 arrays. The first entry is
        /// the input array itself and the others are fresh copies; duplicate items produce
        /// duplicate orderings.
        /// </summary>
        internal static List<String[]> permutateArray(String[] arr)
        {
            return permutateArray(arr, 0);
        }
        private static List<String[]> permutateArray(String[] arr, int startIndex)
        {
            var result = new List<String[]>();
            // The last position has nothing left to swap, so the current arrangement is complete;
            // an empty input also ends here and gives one entry.
            if (startIndex + 1 >= arr.Length)
                result.Add(arr);
            else
                result.AddRange(permutateArray(arr, startIndex + 1));

            // Puts each later item into startIndex by swapping it into a copy, then permutes the
            // positions after it; the first recursion above covers the case where the item at
            // startIndex stays in place.
            for (int i = startIndex + 1; i < arr.Length; i++)
            {
                String[] tmp = new String[arr.Length];
                arr.CopyTo(tmp, 0);
                String val = tmp[startIndex];
                tmp[startIndex] = tmp[i];
                tmp[i] = val;

                List<String[]> arrs = permutateArray(tmp, startIndex + 1);
                result.AddRange(arrs);
            }
            
            return result;
        }
    }
}
