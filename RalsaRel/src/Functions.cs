/*
 * Stateless helpers used by the conversions: loading file text, restoring encoded separators,
 * removing characters not allowed in XML, normalising line breaks, and reading yes/no text as
 * bool. Others compare billing and delivery columns of the current CsvReader record and read
 * nullable columns from a SqlDataReader. Each method depends only on its arguments, so the methods
 * can be called in any order.
 */
using System.Text;
using System;
using System.IO;
using System.Data.SqlClient;
using LumenWorks.Framework.IO.Csv;

namespace RalsaRel
{
    public static class Functions
    {
        /// <summary>
        /// Appends a backslash unless the path already ends with one; an empty path is returned
        /// empty.
        /// </summary>
        public static string AddBackSlash(string Path)
        {
            if (Path != "" && !Path.EndsWith("\\"))
            {
                return Path + "\\";
            }
            else
            {
                return Path;
            }
        }

        /// <summary>
        /// Reads the whole file as windows-1250 text; any failure, such as a missing file, returns
        /// an empty string, so callers cannot tell an empty file from an unreadable one.
        /// </summary>
        public static string LoadTextFile(string filename)
        {
            string result = "";
            try
            {
                using (StreamReader sr = new StreamReader(filename, Encoding.GetEncoding("windows-1250")))
                {
                    result = sr.ReadToEnd();
                    sr.Close();
                }
                return result;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Restores tab, line breaks, comma, semicolon and double quote from their &amp;#00NN
        /// codes, e.g. "a&amp;#0059b" becomes "a;b"; text without "&amp;#00" is returned untouched.
        /// </summary>
        public static string ReturnSeparators(string value)
        {
            if (value.Contains(@"&#00"))
            {
                // "&#0013&#0010" must be replaced before the single codes, or a CRLF pair would
                // become two line breaks.
                return value.Replace(@"&#0009", "\t").Replace(@"&#0013&#0010", "\r\n").Replace(@"&#0010", "\r\n").Replace(@"&#0013", "\r\n").Replace(@"&#0044", ",").Replace(@"&#0059", ";").Replace(@"&#0034", "\"");
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Odstraní znaky, které se nesmí nacházet v XML a nepůde pro ně udělat escape
        /// </summary>
        /// <param name="S"></param>
        /// <returns></returns>
        public static string RemoveInvalidXmlChars(string S)
        {
            if (String.IsNullOrEmpty(S))
                return S;

            //pokud tam nejsou divný znaky, tak to pak trochu líp funguje než stříhání stringu
            bool found = false;
            int found_index = 0;

            // This first pass only looks for the first character outside the XML 1.0 Char ranges;
            // if there is none, the input string itself is returned.
            for (int i = 0; i < S.Length; i++)
            {
                int cur = S[i];

                if ((cur == 0x9) || (cur == 0xA) || (cur == 0xD) ||
                            ((cur >= 0x20) && (cur <= 0xD7FF)) ||
                            ((cur >= 0xE000) && (cur <= 0xFFFD)) ||
                            ((cur >= 0x10000) && (cur <= 0x10FFFF)))
                {
                    continue;
                }

                found = true;
                found_index = i; //index prvního špatného znaku
                break;
            }

            if (!found)
                return S;

            StringBuilder sb = new StringBuilder(S.Substring(0, found_index), S.Length - 1);

            for (int i = found_index + 1; i < S.Length; i++)
            {
                int cur = S[i];

                if ((cur == 0x9) || (cur == 0xA) || (cur == 0xD) ||
                            ((cur >= 0x20) && (cur <= 0xD7FF)) ||
                            ((cur >= 0xE000) && (cur <= 0xFFFD)) ||
                            ((cur >= 0x10000) && (cur <= 0x10FFFF)))
                {
                    sb.Append(S[i]);
                }
            }

            return sb.ToString();            
        }

        /// <summary>
        /// Removes one space from each end while both ends are spaces, so padding is trimmed only
        /// in matching pairs: "  x " becomes " x", and a lone " " becomes empty.
        /// </summary>
        private static String SymetricTrimSpaces(string S)
        {
            if (String.IsNullOrEmpty(S))
                return S;

            while (S.StartsWith(" ") && S.EndsWith(" "))
            {
                if (S.Length > 1)
                    S = S.Substring(1, S.Length - 2);
                else
                    S = String.Empty;
            }

            return S;
        }

        /// <summary>
        /// Rewrites line breaks as NewLine (CRLF when NewLine is null) and trims spaces
        /// symmetrically on each line. curPos is the previous break character, and eolCharLast is
        /// the character that ended the last non-empty line. A break directly after another adds a
        /// line only when it repeats that character, so "\r\n" collapses to one break while
        /// "\r\n\r\n" keeps a blank line.
        /// </summary>
        public static string ReturnSeparatorsMem(string value, string NewLine)
        {
            StringBuilder res = new StringBuilder();
            int curPos;
            int foundPos;

            char[] eolChars = { '\r', '\n' };
            char eolCharLast = '\0';

            // Text without \r or \n skips all processing and is returned untrimmed.
            foundPos = value.IndexOfAny(eolChars, 0);

            if (foundPos >= 0)
            {
                curPos = -1;

                while (foundPos >= 0)
                {
                    if (foundPos == (curPos + 1) && curPos != -1)
                    {
                        if (value[foundPos] == eolCharLast)
                        {
                            res.Append(NewLine ?? "\r\n");
                        }
                    }
                    else
                    {
                        var line = value.Substring(curPos + 1, foundPos - curPos - 1);
                        line = SymetricTrimSpaces(line);
                        res.Append(line);
                        res.Append(NewLine ?? "\r\n");

                        eolCharLast = value[foundPos];
                    }

                    curPos = foundPos;
                    foundPos = value.IndexOfAny(eolChars, curPos + 1);
                }

                // The text after the last break is trimmed and appended without a trailing
                // NewLine.
                var lines = value.Substring(curPos + 1, value.Length - curPos - 1);
                lines = SymetricTrimSpaces(lines);
                res.Append(lines);
                return res.ToString();
            }
            else
                return value;
        }

        /// <summary>
        /// Accepts 1, yes, ano, true and 0, no, ne, false in any case; other text goes to
        /// Convert.ToBoolean, and anything it rejects, including empty text, gives false.
        /// </summary>
        public static bool AsBool(string value)
        {

            string my_value = value.ToLower();
            if ((my_value == "1") || (my_value == "yes") || (my_value == "ano") || (my_value == "true"))
            {
                return true;
            }
            else
                if ((my_value == "0") || (my_value == "no") || (my_value == "ne") || (my_value == "false"))
                {
                    return false;
                }
                else
                {
                    bool res;
                    try
                    {
                        res = Convert.ToBoolean(my_value);
                        return res;
                    }
                    catch (Exception)
                    {//певрат, když v csv jsou ano a ne ( ne bool ale string)
                        return false;
                    }
                }
        }

        /// <summary>
        /// An ArgumentException from the name lookup becomes null, so a column the file lacks reads
        /// as null instead of failing.
        /// </summary>
        public static string GetColumnValue(CsvReader Reader, string ColumnName)
        {
            try
            {
                return Reader[ColumnName];
            }
            catch (System.ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// Two missing columns count as equal and one missing column counts as different; otherwise
        /// the texts are compared with the given case rule.
        /// </summary>
        public static bool CurrentValuesAreEqual(CsvReader Reader, string ColumnName1, string ColumnName2, bool IgnoreCase)
        {
            string value1 = GetColumnValue(Reader, ColumnName1);
            string value2 = GetColumnValue(Reader, ColumnName2);

            if ((value1 == null) || (value2 == null))
            {//nektere csv neobshahuje vsechny sloupce 

                //oba null, jsou stejne
                if ((value1 == null) && (value2 == null))
                    return true;
                else
                    return false;
            }

            return String.Compare(value1, value2, IgnoreCase) == 0;//kdyz jsou stejne - 0
        }

        /// <summary>
        /// True only when all five address parts match their delivering counterparts; evaluation
        /// stops at the first mismatch.
        /// </summary>
        public static bool AddressesAreEqual(LumenWorks.Framework.IO.Csv.CsvReader Reader, bool IgnoreCase)
        {
            return
                CurrentValuesAreEqual(Reader, "Address", "DeliveringAddress", IgnoreCase) &&
                CurrentValuesAreEqual(Reader, "ZIP", "DeliveringZIP", IgnoreCase) &&
                CurrentValuesAreEqual(Reader, "City", "DeliveringCity", IgnoreCase) &&
                CurrentValuesAreEqual(Reader, "State", "DeliveringState", IgnoreCase) &&
                CurrentValuesAreEqual(Reader, "Country", "DeliveringCountry", IgnoreCase);
        }

        /// <summary>
        /// True if any delivering column exists and holds non-blank text.
        /// </summary>
        public static bool DeliveryAddressIsNotEmpty(LumenWorks.Framework.IO.Csv.CsvReader Reader)
        {
            if (FieldExistsAndIsNotEmpty(Reader, "DeliveringAddress") ||
                FieldExistsAndIsNotEmpty(Reader, "DeliveringZIP") ||
                FieldExistsAndIsNotEmpty(Reader, "DeliveringCity") ||
                FieldExistsAndIsNotEmpty(Reader, "DeliveringState") ||
                FieldExistsAndIsNotEmpty(Reader, "DeliveringCountry"))
            {
                return true;
            }

            return false;
        }

        public static bool FieldExistsAndIsNotEmpty(LumenWorks.Framework.IO.Csv.CsvReader Reader, string ColumnName)
        {
            var i = Reader.GetFieldIndex(ColumnName);
            // A negative index means the column is absent; text made only of whitespace counts as
            // empty.
            if (i >= 0)
            {
                return !string.IsNullOrEmpty((Reader[i] ?? string.Empty).Trim());
            }

            return false;
        }

        /// <summary>
        /// A database NULL becomes null here and DefaultValue in ReadInt32FromSqlReader; other
        /// values are read with GetString or GetInt32.
        /// </summary>
        public static string ReadStringFromSqlReader(SqlDataReader Reader, int i)
        {
            if (Reader.IsDBNull(i))
                return null;
            
            return Reader.GetString(i);
        }

        public static int ReadInt32FromSqlReader(SqlDataReader Reader, int i, Int32 DefaultValue)
        {
            if (Reader.IsDBNull(i))
                return DefaultValue;
            
            return Reader.GetInt32(i);
        }
    }
}
