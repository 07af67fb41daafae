/*
 * Static helpers shared across the parser: loose conversion of values (strings, boxed numbers,
 * yes/no tokens) to bool, int, float and decimal with fallbacks, file copying and backup rotation,
 * page downloads through WebClient, reading and writing XmlNode values by XPath, and text
 * utilities for the HTML scanner. The text utilities cover whitespace collapsing, diacritic
 * stripping and bracket- and quote-aware splitting. The number converters build on one another:
 * AsIntegerDef and AsDecimalDef route strings through AsFloatDef, so its comma and dot handling
 * decides how every numeric string is read. Every member is static and no state is shared between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Xml;

namespace Quaretix.InShop.Modules.HtmlParser
{
    public static class Functions
    {
        /// <summary>
        /// Zajisti pridani zpetneho lomitka za cestu, pokud tam neni
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        public static string AddBackSlash(string Path)
        {
            // An empty path is returned unchanged rather than becoming a lone backslash; "C:\data"
            // becomes "C:\data\" and "C:\data\" stays as it is.
            if (Path != "" && !Path.EndsWith("\\"))
            {
                return Path + "\\";
            }
            return Path;
        }

        public static string loadTextFile(String fileName)
        {
            // Returns null, not an empty string, when the file does not exist, so callers can tell
            // a missing file from an empty one. The reader detects a byte-order mark and otherwise
            // decodes as UTF-8.
            if (File.Exists(fileName))
            {
                // Create an instance of StreamReader to read from our file.
                StreamReader file = new StreamReader(fileName, true);
                // use a string to view and process the contents
                // of the file.
                String result = file.ReadToEnd();
                file.Close();
                return result;
            }
            else
                return null;
        }

        public static bool downloadHtmlFile(string url, string target)
        {
            // EnsureDir runs outside the try block, so a failure creating the target directory
            // reaches the caller instead of producing false.
            EnsureDir(target);

            WebClient client = new WebClient();
            try
            {
                // Sends the credentials of the process's current security context to servers that
                // ask for authentication.
                client.UseDefaultCredentials = true;

                String dir = Path.GetDirectoryName(target);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                client.DownloadFile(url, target);

                return true;
            }
            catch(WebException ex)
            {
                // Both catch blocks do the same thing: print the message with the url to the
                // console and return false, so any exception, not only a network error, ends as
                // false.
                String message = ex.Message + ", url=" + url;
                Console.WriteLine("error downloading: " + message);
                return false;
            }
            catch (Exception ex)
            {
                String message = ex.Message + ", url=" + url;
                Console.WriteLine("error downloading: " + message);
                return false;
            }
        }

        public static byte[] downloadHtmlPage(string url)
        {
            WebClient client = new WebClient();
            try
            {
                client.UseDefaultCredentials = true;
                
                // Returns the raw response bytes without decoding, leaving charset handling to the
                // caller; any failure yields null after a console message.
                return client.DownloadData(url);
            }
            catch (WebException ex)
            {
                String message = ex.Message + ", url=" + url;
                Console.WriteLine("error downloading: " + message);
                return null;
            }
            catch (Exception ex)
            {
                String message = ex.Message + ", url=" + url;
                Console.WriteLine("error downloading: " + message);
                return null;
            }
        }

        internal static void EnsureDir(string fileName)
        {
            // Takes the directory part of a file path, so pass a file name: for "out\page.html" it
            // creates "out", but for "out\sub" it creates only "out".
            String directoryName = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }
        }

        public static string FullAppPath(string path)
        {
            // Resolves relative to the folder of the executing assembly, not the current working
            // directory; Path.Combine returns path itself when path is already rooted.
            string exePath = Assembly.GetExecutingAssembly().Location;
            exePath = Path.GetDirectoryName(exePath);
            return Path.Combine(exePath, path);
        }

        public static bool AsBool(object value)
        {
            if (value == null) return false;
            // Matching is done on the lower-cased text, so "YES" and "True" count as true. Any
            // other text goes to Convert.ToBoolean, and a parse failure gives false, so "maybe"
            // returns false.
            String svalue = value.ToString().ToLower();
            if (svalue == "1" || svalue == "yes" || svalue == "ano" || svalue == "true")
            {
                return true;
            }
            else
            if (svalue == "0" || svalue == "no" || svalue == "ne" || svalue == "false" || svalue == "")
            {
                return false;
            }
            else
            {
                try
                {
                    return Convert.ToBoolean(svalue);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        internal static bool AsBoolDef(object value, bool defValue)
        {
            // Unlike AsBool, null and empty input return defValue. Text that matches no token and
            // does not parse still returns false rather than defValue, so AsBoolDef("maybe", true)
            // is false.
            if (value == null) return defValue;
            String svalue = value.ToString().ToLower();
            if (svalue == "") return defValue;
            else
            if (svalue == "1" || svalue == "yes" || svalue == "ano" || svalue == "true")
            {
                return true;
            }
            else
                if (svalue == "0" || svalue == "no" || svalue == "ne" || svalue == "false" || svalue == "")
                {
                    return false;
                }
                else
                {
                    try
                    {
                        return Convert.ToBoolean(svalue);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
        }

        public static int AsIntegerDef(object value, int defValue)
        {
            if (value == null) return defValue;

            // Only a boxed int is returned directly; every other type, including long and double,
            // goes through AsFloatDef below.
            if (value.GetType() == typeof(int)) return Convert.ToInt32(value);

            String svalue = value.ToString().ToLower();
            if (svalue == "") return defValue;
            try
            {
                // float.MinValue marks "not parsed"; when AsFloatDef fails, Convert.ToInt32 gets a
                // second try and its exception maps to defValue. Math.Round uses banker's rounding
                // by default, so "2,5" gives 2 and "3,5" gives 4.
                float rValue = AsFloatDef(value, float.MinValue);
                if (rValue != float.MinValue) return (int)Math.Round(rValue);

                return Convert.ToInt32(value);
            }
            catch (Exception)
            {
                return defValue;
            }
        }

        public static float AsFloat(object value)
        {
            // Null, empty or unreadable input gives 0.
            return AsFloatDef(value, 0F);
        }
        public static float AsFloatDef(object value, float defValue)
        {
            if (value == null) return defValue;

            // Boxed double and float values are narrowed to float without any text parsing.
            if (value.GetType() == typeof(double) || value.GetType() == typeof(float)) return (float)Convert.ToDouble(value);

            String svalue = value.ToString().ToLower();
            if (svalue == "") return defValue; 
            try
            {
                // A comma is taken as the decimal point only when the text has no dot, so "1,5"
                // becomes "1.5" while "1,234.5" is left for the parser as it is.
                if (svalue.Contains(",") && !svalue.Contains(".")) svalue = svalue.Replace(',', '.');

                double dout;
                // If the dot form does not parse under the current culture, the dots are turned
                // into commas and double.Parse tries again, so whichever decimal separator the
                // culture accepts gets used. If that parse also throws, the catch returns
                // defValue.
                if (!double.TryParse(svalue, out dout))
                {
                    svalue = svalue.Replace('.', ',');
                }
                return (float)double.Parse(svalue);
            }
            catch (Exception)
            {
                return defValue;
            }
        }

        public static decimal AsDecimal(object value)
        {
            return AsDecimalDef(value, 0);
        }
        public static decimal AsDecimalDef(object value, decimal defValue)
        {
            if (value == null) return defValue;

            // Boxed decimal, float and double are converted directly. Everything else is read as
            // text through AsFloatDef, so a string such as "12.34" passes through float before it
            // becomes a decimal.
            if (value.GetType() == typeof(decimal) || value.GetType() == typeof(float) || value.GetType() == typeof(double)) 
                return Convert.ToDecimal(value);

            String svalue = value.ToString().ToLower();
            if (svalue == "") return defValue;
            try
            {
                // defValue is narrowed to float to serve as AsFloatDef's fallback. The catch also
                // covers Convert.ToDecimal overflow: "1e30" parses as a float but lies outside the
                // decimal range, so defValue is returned.
                return Convert.ToDecimal(AsFloatDef(svalue, (float)defValue));
            }
            catch (Exception)
            {
                return defValue;
            }
        }

        public static String StrToSql(String value)
        {
            if (value == null) return "";
            // Doubles every single quote so the text can sit inside a single-quoted SQL literal:
            // it's becomes it''s. Null becomes an empty string.
            return value.Replace("'", "''");
        }

        public static String AsString(object value, String defValue)
        {
            // Null maps to defValue; any other object, including an empty string, returns its
            // ToString result.
            if (value == null) return defValue;
            return value.ToString();
        }

        public static String AsString(object value)
        {
            return AsString(value, "");
        }

        #region File utils

        /// <summary>
        /// prejmenuje soubor na zalohu a zajisti uklid
        /// </summary>
        /// <param name="target"></param>
        internal static void RenameFileToBackup(string target)
        {
            RenameFileToBackup(target, "bak");
        }
        internal static void RenameFileToBackup(string target, string suffix)
        {
            // Keeps two generations. An existing target.bak is moved to target.bak~, after any
            // older .bak~ is deleted, and target then becomes target.bak. With suffix "bak",
            // "a.xml" ends as "a.xml.bak". Nothing happens if target does not exist.
            if (File.Exists(target))
            {
                String targetUsedName = target + "." + suffix;
                String backlastUsedName = target + "."+suffix+"~";

                if (File.Exists(targetUsedName))
                {
                    if (File.Exists(backlastUsedName)) File.Delete(backlastUsedName);
                    File.Move(targetUsedName, backlastUsedName);
                }
                File.Move(target, targetUsedName);
            }
        }


        #endregion

        /// <summary>
        /// doslouceni pole (do jedne textove hodnoty)
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        internal static string MergeArray(string[] list)
        {
            String result = "";
            if (list != null)
            {
                foreach (String value in list)
                {
                    // The separator is added only once result is non-empty, so leading empty items
                    // leave no trace: {"", "a"} gives "a", while {"a", "", "b"} gives "a;;b". A
                    // null array yields "".
                    if (!String.IsNullOrEmpty(result))
                    {
                        result += ";";
                    }
                    result += value;
                }
            }
            return result;
        }

        internal static int IndexInArray(string[] arr, string value)
        {
            // Exact, case-sensitive comparison that returns the first matching index or -1; arr
            // must not be null.
            for (int i = 0; i < arr.Length; i++)
            {
                String member = arr[i];
                if (member == value)
                {
                    return i;
                }
            }
            return -1;
        }
        internal static int IndexInArray(string[] arr, string value, bool caseInsensitive)
        {
            String valueToTest = value;
            // Both sides are lower-cased with the current culture before each comparison; with
            // caseInsensitive false this behaves like the two-argument overload.
            if (caseInsensitive) valueToTest = valueToTest.ToLower();

            for (int i = 0; i < arr.Length; i++)
            {
                String member = arr[i];
                if (caseInsensitive) member = member.ToLower();
                if (member == valueToTest)
                {
                    return i;
                }
            }
            return -1;
        }

        internal static string MergeList(List<string> items)
        {
            return MergeList(items, ";");
        }
        internal static string MergeList(List<string> items, string separator)
        {
            String result = "";
            if (items == null) return result;
            foreach (String value in items)
            {
                // Same rule as MergeArray: no separator is added while result is still empty, so
                // leading empty items leave no separator. A null list yields "".
                if (result != "") result += separator;
                result += value;
            }
            return result;
        }

                /// <summary>
        /// kopirovani adresare
        /// </summary>
        /// <param name="sourceDir"></param>
        /// <param name="targetDir"></param>
        internal static void CopyFiles(string sourceDir, string targetDir)
        {
            // Copies only top-level files, does not create targetDir and does not overwrite;
            // File.Copy throws when a target file already exists.
            String[] files = Directory.GetFiles(sourceDir);
            foreach (String file in files)
            {
                File.Copy(file, Path.Combine(targetDir, Path.GetFileName(file)));
            }
        }

        /// <summary>
        /// Kopirovani adresare
        /// </summary>
        /// <param name="sourceDir"></param>
        /// <param name="targetDir"></param>
        internal static void CopyFiles(string sourceDir, string targetDir, bool overwrite)
        {
            CopyFiles(sourceDir, targetDir, overwrite, false);
        }
        /// <summary>
        /// Kopirovani adresare
        /// </summary>
        /// <param name="sourceDir"></param>
        /// <param name="targetDir"></param>
        internal static int CopyFiles(string sourceDir, string targetDir, bool overwrite, bool onlyUpdated)
        {
            int copiedCount = 0;
            String[] files = Directory.GetFiles(sourceDir);
            // The target directory is created here, so callers need not prepare it. Only files
            // directly inside sourceDir are copied; subdirectories are handled by CopyDir.
            if (!Directory.Exists(targetDir)) Directory.CreateDirectory(targetDir);
            foreach (String fileSource in files)
            {

                bool needCopy = true;

                String fileTarget = Path.Combine(targetDir, Path.GetFileName(fileSource));

                // With onlyUpdated, a file that already exists in the target is copied only when
                // the source's last write time is strictly later, so equal timestamps skip it. The
                // returned count covers only files actually copied.
                if (onlyUpdated && File.Exists(fileTarget))
                {
                    DateTime dateTarget = File.GetLastWriteTime(fileTarget);
                    DateTime dateSource = File.GetLastWriteTime(fileSource);
                    needCopy = DateTime.Compare(dateSource, dateTarget) > 0;
                }

                if (needCopy)
                {
                    File.Copy(fileSource, fileTarget, overwrite);
                    copiedCount++;
                }
            }
            return copiedCount;
        }

        /// <summary>
        /// Updates file, only if source file is newer than target file
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        internal static bool UpdateFile(String source, String target)
        {
            bool needCopy = true;
            // A missing target is always copied; an existing one is overwritten only when the
            // source is strictly newer. The return value tells whether a copy happened.
            if (File.Exists(target))
            {
                DateTime dateSource = File.GetLastWriteTime(source);
                DateTime dateTarget = File.GetLastWriteTime(target);
                needCopy = DateTime.Compare(dateSource, dateTarget) > 0;
            }

            if (needCopy)
            {
                File.Copy(source, target, true);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// kopirovani celeho adresare vcetne adresaru
        /// </summary>
        /// <param name="sourceDir"></param>
        /// <param name="targetDir"></param>
        /// <param name="overwrite"></param>
        internal static void CopyDir(string sourceDir, string targetDir, bool overwrite)
        {
            CopyDir(sourceDir, targetDir, overwrite, false);
        }

        /// <summary>
        /// kopirovani celeho adresare vcetne adresaru
        /// </summary>
        /// <param name="sourceDir"></param>
        /// <param name="targetDir"></param>
        /// <param name="overwrite"></param>
        /// <param name="onlyUpdated"></param>
        internal static int CopyDir(string sourceDir, string targetDir, bool overwrite, bool onlyUpdated)
        {
            int copiedCount = 0;
            // Recurses depth-first. Each subdirectory is created in the target and filled before
            // the files of the current directory are copied, and the copy counts of all levels are
            // summed into the result.
            String[] dirs = Directory.GetDirectories(sourceDir);

            foreach (String sourcePath in dirs)
            {
                String dirname = Path.GetFileName(sourcePath);
                // Paths are joined by AddBackSlash and string concatenation rather than
                // Path.Combine.
                String targetPath = AddBackSlash(targetDir) + dirname;
                if (!Directory.Exists(targetPath)) Directory.CreateDirectory(targetPath);
                copiedCount += CopyDir(AddBackSlash(sourceDir) + dirname, targetPath, overwrite, onlyUpdated);
            }

            copiedCount += CopyFiles(sourceDir, targetDir, overwrite, onlyUpdated);
            return copiedCount;
        }

        internal static DateTime AsDate(string value)
        {
            // Parses with the current culture's date formats and throws FormatException on text it
            // cannot read.
            return Convert.ToDateTime(value);
        }

        internal static DateTime AsTime(string value)
        {
            // Uses the same parse as AsDate, so a time-only string such as "10:30" gets today's
            // date.
            return Convert.ToDateTime(value);
        }

        internal static string getNodeValue(XmlNode rootNode, string nodePath, String defValue)
        {
            // nodePath is an XPath relative to rootNode, so "@name" reads an attribute and "title"
            // reads a child element. Only the first match counts, and its InnerText, the text of
            // all its descendants, is returned.
            XmlNode node = rootNode.SelectSingleNode(nodePath);
            if (node != null)
            {
                return node.InnerText;
            }
            else
            {
                return defValue;
            }
        }

        internal static string getNodeValue(XmlNode rootNode, string nodePath)
        {
            // A missing node yields an empty string, the same result as a node with no text.
            return getNodeValue(rootNode, nodePath, string.Empty);
        }

        internal static string[] getNodesValues(XmlNode rootNode, string nodesPath)
        {
            // Returns one entry per matched node in document order, or an empty array when nothing
            // matches.
            XmlNodeList list = rootNode.SelectNodes(nodesPath);
            String[] values = new String[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                XmlNode node = list[i];
                values[i] = node.InnerText;
            }
            return values;
        }

        internal static void copyNode(XmlNode source, XmlNode target)
        {
            // Each child is recreated as a new element of the same name in target's document and
            // its inner markup is copied, so the content is duplicated but the child's own
            // attributes are not.
            foreach (XmlNode node in source.ChildNodes)
            {
                XmlNode createdNode = target.OwnerDocument.CreateElement(node.Name);
                target.AppendChild(createdNode);
                createdNode.InnerXml = node.InnerXml;
            }
        }

        internal static string getHashStr(String value)
        {
            // Returns the MD5 of the UTF-8 bytes as 32 upper-case hex digits, with the dashes from
            // BitConverter removed.
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            Byte[] byt = System.Text.Encoding.UTF8.GetBytes(value);
            byte[] hash = md5.ComputeHash(byt);
            return System.BitConverter.ToString(hash).Replace("-", "");
            
        }

        /// <summary>
        /// Pripravi hashtable mapovani keyName na XmlNode elementy
        /// </summary>
        /// <param name="rootNode"></param>
        /// <param name="XPath"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        internal static Hashtable createNodesTable(XmlNode rootNode, string XPath, string keyNodeName)
        {
            Hashtable result= new Hashtable();

            // Keys are the InnerText of keyNodeName, an XPath relative to each matched node. Nodes
            // without that key are skipped, and for duplicate keys the first node in document
            // order wins.
            XmlNodeList list = rootNode.SelectNodes(XPath);
            foreach (XmlNode node in list)
            {
                XmlNode key = node.SelectSingleNode(keyNodeName);
                if (key != null)
                {
                    if (!result.ContainsKey(key.InnerText)) result.Add(key.InnerText, node);
                }
            }

            return result;
        }

        /// <summary>
        /// Metoda pro nastaveni nody s defaultni hodnotou "" (pokud se rovna hodnote, neulozi se)
        /// </summary>
        /// <param name="rootNode"></param>
        /// <param name="nodeName"></param>
        /// <param name="value"></param>
        internal static void setNodeValue(XmlNode rootNode, string nodeName, string value)
        {
            // The empty string serves as the default here, so an empty value never creates a new
            // node.
            setNodeValue(rootNode, nodeName, value, "");
        }
        
        /// <summary>
        /// Metoda pro nastaveni nody s defaultni hodnotou (pokud se rovna hodnote, neulozi se)
        /// </summary>
        /// <param name="rootNode"></param>
        /// <param name="nodeName"></param>
        /// <param name="value"></param>
        internal static void setNodeValue(XmlNode rootNode, string nodeName, string value, string defvalue)
        {
            // An existing node is always overwritten, even with the default value. A missing node
            // is created only when value differs from defvalue. nodeName is used as an XPath for
            // the lookup and as a plain name for creation, so it must be a simple child name or
            // "@attribute".
            if (rootNode.SelectSingleNode(nodeName) != null)
            {
                rootNode.SelectSingleNode(nodeName).InnerText = value;
            }
            else
            {
                if (value != defvalue)
                {
                    if (!nodeName.StartsWith("@"))
                    {
                        XmlNode node = rootNode.OwnerDocument.CreateNode("element", nodeName, "");
                        node.InnerText = value;
                        rootNode.AppendChild(node);
                    }
                    else
                    {
                        // A leading "@" selects an attribute, so "@id" creates the attribute id on
                        // rootNode.
                        XmlAttribute attr = rootNode.OwnerDocument.CreateAttribute(nodeName.Substring(1));
                        attr.InnerText = value;
                        rootNode.Attributes.SetNamedItem(attr);
                    }
                }
            }
        }

        /// <summary>
        /// Encoding.ASCII replaces each character outside 7-bit ASCII with "?", so "é" comes out as
        /// "?". toAscii below maps accented letters to their base letters instead.
        /// </summary>
        public static string toAscii1(String value)
        {
            Encoding ascii = Encoding.ASCII;
            Encoding unicode = Encoding.Unicode;


            // Convert the string into a byte array.
            byte[] unicodeBytes = unicode.GetBytes(value);

            // Perform the conversion from one encoding to the other.
            byte[] asciiBytes = Encoding.Convert(Encoding.Unicode, Encoding.ASCII, unicodeBytes);

            // Convert the new byte[] into a char[] and then into a string.
            char[] asciiChars = ascii.GetChars(asciiBytes);
            return new string(asciiChars);
        }

        public static string toAscii(String value)
        {
            // The two strings are parallel: the character at index n of source is replaced by the
            // character at index n of target, so both strings must stay the same length. "Žluť"
            // becomes "Zlut", and characters not listed pass through unchanged.
            String source = "ÁÄÉĚËÍÏÓÖÚŮÜÝČĎŤŇŘŠŽáäéěëíïóöúůüýčďťňřšž";
            String target = "AAEEEIIOOUUUYCDTNRSZaaeeeiioouuuycdtnrsz";

            String output = string.Empty;

            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                int pozice1 = source.IndexOf(c);
                if (pozice1 != -1)
                    output += target[pozice1];
                else
                    output += c;
            }

            return output;
        }

        public static bool isWhiteSpace(Char c)
        {
            // Only space, tab, line feed and carriage return count here; other characters that
            // char.IsWhiteSpace accepts, such as the non-breaking space, are treated as text.
            String xml_whitespace = " \t\n\r"; // no form-feed ?
            if (xml_whitespace.IndexOf(c) == -1) return false;
            return true;
        }

        public static String clearWhiteSpace(string textValue)
        {
            return clearWhiteSpace(textValue, null);
        }

        public static String clearWhiteSpace(string textValue, HtmlDoc.HtmlTagTypeEnum? inTag)
        {
            // Collapses each whitespace run to one space and drops leading whitespace. Whitespace
            // at the very last index is never emitted, so "a b " gives "a b", but a longer
            // trailing run still leaves one space: "a b  " gives "a b ".
            bool anyLetter = false;
            String output = String.Empty;
            char lastOutputChar = '\0';
            for (int i = 0; i < textValue.Length; i++)
            {
                char c = textValue[i];
                if (isWhiteSpace(c))
                {
                    if (i < textValue.Length - 1)
                    {
                        if (anyLetter)
                        {
                            if (lastOutputChar != ' ') output += ' ';
                        }
                        lastOutputChar = ' ';
                    }
                }
                else
                {
                    anyLetter = true;
                    output += c;
                    lastOutputChar = c;
                }
            }

            // For inline and paragraph tags, input made only of whitespace keeps one space so
            // neighbouring words stay apart: "  " becomes " ". A single whitespace character still
            // yields "", because the last index never sets lastOutputChar.
            if (inTag == HtmlDoc.HtmlTagTypeEnum.INLINE ||
                inTag == HtmlDoc.HtmlTagTypeEnum.PARAGRAPH)
            {
                if (!anyLetter && lastOutputChar == ' ')
                {
                    output = " ";
                }
            }
            return output;
        }

        internal static bool isInvalidFirstCharInTagName(char c)
        {
            // Any listed character is rejected as the first character of a tag name; letters, "!",
            // "/", "?" and "_" are not listed.
            String invalidChars = ".\\\"'+-0123456789*'%^@$&()[]{}<>:;,";
            if (invalidChars.IndexOf(c) >= 0) return true;
            return false;
        }

        internal static string RemoveBrackets(string value)
        {
            // Strips one outer pair of round brackets, then one outer pair of square brackets, so
            // "([a])" gives "a".
            return RemoveBrackets(RemoveBrackets(value, '(', ')'), '[', ']');
        }

        internal static string RemoveBrackets(string value, char bracketOpening, char bracketClosing)
        {
            String result = value;
            // A leading opening character is dropped on its own; the closing character is removed
            // only if it is also the last one, so "(a" gives "a".
            if (value.StartsWith(String.Empty + bracketOpening))
            {
                result = value.Substring(1);
                if (result.EndsWith(String.Empty + bracketClosing))
                {
                    result = result.Substring(0, result.Length - 1);
                }
            }
            return result;
        }

        /// <summary>
        /// Splits text into top-level pieces, with each bracketed group forming its own piece:
        /// "ab[c[d]]e" gives "ab", "[c[d]]", "e". Nested brackets stay inside their outer piece,
        /// because the counters return to zero only at the outer close. With withQuotes, brackets
        /// between matching quote characters are ignored, so "x'[y'" stays one piece.
        /// </summary>
        internal static string[] SplitByBrackets(string value, bool withQuotes, bool removeBrackets)
        {
            List<String> list = new List<string>();
            int bracketOpenCount = 0;
            int bracketVariableOpenCount = 0;

            bool isInQuotes = false;
            char quoteChar = '\0';

            String value2 = string.Empty;

            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (!isInQuotes)
                {
                    if (c == '[')
                    {
                        if (bracketOpenCount == 0 && bracketVariableOpenCount == 0)
                        {
                            if (!String.IsNullOrEmpty(value2)) list.Add(value2);
                            value2 = string.Empty;
                        }
                        value2 += c;
                        bracketOpenCount++;
                    }
                    else if (c == '(')
                    {
                        if (bracketVariableOpenCount == 0 && bracketOpenCount == 0)
                        {
                            if (!String.IsNullOrEmpty(value2)) list.Add(value2);
                            value2 = string.Empty;
                        }
                        value2 += c;
                        bracketVariableOpenCount++;
                    }
                    else if (c == ']' && bracketOpenCount > 0)
                    {
                        value2 += c;
                        bracketOpenCount--;
                        if (bracketOpenCount == 0 && bracketVariableOpenCount == 0)
                        {
                            if (!String.IsNullOrEmpty(value2)) list.Add(value2);
                            value2 = string.Empty;
                        }
                    }
                    else if (c == ']' && bracketVariableOpenCount > 0)
                    {
                        value2 += c;
                        bracketVariableOpenCount--;
                        if (bracketVariableOpenCount == 0 && bracketOpenCount == 0)
                        {
                            if (!String.IsNullOrEmpty(value2)) list.Add(value2);
                            value2 = string.Empty;
                        }
                    }
                    else
                        if (withQuotes && (c == '"' || c == '\''))
                        {
                            value2 += c;
                            isInQuotes = true;
                            quoteChar = c;
                        }
                        else
                        {
                            value2 += c;
                        }
                }
                else
                {
                    value2 += c;
                    if (c == quoteChar)
                    {
                        isInQuotes = false;
                    }
                }
            }
            if (!String.IsNullOrEmpty(value2)) list.Add(value2);

            // With removeBrackets, each piece loses one outer pair of square brackets, so "[c[d]]"
            // becomes "c[d]".
            if (removeBrackets)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    String item=list[i];
                    item = RemoveBrackets(item, '[', ']');
                    item = RemoveBrackets(item, '(', ']');
                    list[i] = item;
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Splits on separator only outside brackets and quotes. After each ordinary character it
        /// checks whether the collected piece now ends with separator: "a,[b,c],d" with "," gives
        /// "a", "[b,c]", "d". Empty pieces between separators are kept, so "a,,b" gives "a", "",
        /// "b", but a trailing empty piece is dropped and "a," gives only "a".
        /// </summary>
        internal static string[] SplitBySeparatorUseBracketing(string value, string separator, bool withQuotes)
        {
            List<String> list = new List<string>();
            int bracketOpenCount = 0;
            int bracketVariableOpenCount = 0;

            bool isInQuotes = false;
            char quoteChar = '\0';

            String value2 = string.Empty;

            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (!isInQuotes)
                {
                    if (c == '[')
                    {
                        value2 += c;
                        bracketOpenCount++;
                    }
                    else if (c == '(')
                    {
                        value2 += c;
                        bracketVariableOpenCount++;
                    }
                    else if (c == ']' && bracketOpenCount > 0)
                    {
                        value2 += c;
                        bracketOpenCount--;
                    }
                    else if (c == ']' && bracketVariableOpenCount > 0)
                    {
                        value2 += c;
                        bracketVariableOpenCount--;
                    }
                    else
                        if (withQuotes && (c == '"' || c == '\''))
                        {
                            value2 += c;
                            isInQuotes = true;
                            quoteChar = c;
                        }
                        else
                        {
                            value2 += c;
                            if (bracketOpenCount == 0 && bracketVariableOpenCount == 0)
                            {
                                String right=Right(value2, separator.Length);
                                if (right == separator)
                                {
                                    // The separator is taken off the end of the piece; the last
                                    // piece is added below without this trim.
                                    value2 = value2.Substring(0, value2.Length - separator.Length);
                                    list.Add(value2);
                                    value2 = string.Empty;
                                }
                            }
                        }
                }
                else
                {
                    value2 += c;
                    if (c == quoteChar)
                    {
                        isInQuotes = false;
                    }
                }
            }
            if (!String.IsNullOrEmpty(value2)) 
            {
                list.Add(value2);
            }
            return list.ToArray();
        }

        private static string Right(string value, int count)
        {
            // Returns the whole string when count is at least its length and "" when count is zero
            // or less, so a separator longer than the piece collected so far does not match.
            if(count >= value.Length) 
            {
                return value;
            }

            if (count <= 0) return string.Empty;

            int index= value.Length - count;
            return value.Substring(index, count);
        }

        internal static bool CharIsNumber(char c)
        {
            // Accepts only ASCII '0' to '9', unlike char.IsDigit, which also accepts other Unicode
            // decimal digits.
            return c=='0' || c == '1' || c == '2' || c == '3' || c == '4' || c == '5' || c == '6' || c == '7' || c == '8' || c == '9';
        }
    }
}
