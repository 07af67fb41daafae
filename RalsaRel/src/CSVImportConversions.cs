/*
 * Converts raw CSV field text into typed values for import. initImportTable stores the current
 * table name and picks the CSV quote handling, and getField then turns each string field into a
 * bool, int, decimal, double, DateTime or cleaned string, depending on the target type. Encoded
 * separators are restored first, number and date parsing falls back through several cultures, and
 * empty text mostly becomes null. getField reads the table name that initImportTable stores, so
 * initImportTable must run before that table's fields are converted. getCataloguePrice and
 * getConstant1 take the same parameters as getField; the first wraps it and the second replaces
 * it.
 */
using System;
using System.Text;
using System.Globalization;
using System.IO;

namespace RalsaRel
{
    /// <summary>
    /// Конвертиции для считывания инфы из CSV файла
    /// </summary>
    public class CSVImportConversions : Conversions_Base
    {
        /// <summary>
        /// Splits a levelpath value into segments; each segment is then trimmed with
        /// LevelPathTrimChars.
        /// </summary>
        private static char[] LevelPathSplitChars = new char[] { '/' };
        /// <summary>
        /// Characters stripped from both ends of each levelpath segment, so backslashes and
        /// whitespace next to a slash disappear from the rebuilt path.
        /// </summary>
        private static char[] LevelPathTrimChars = new char[] { '\\', ' ', '\t', '\n', '\r' };


        public CSVImportConversions(ZI3Context context) : base(context) { }
        
        
        /// <summary>
        /// Переопределенная функция для инициализации таблицы и признака обрамления CSV файла
        /// </summary>
        /// <param name="table">Таблица</param>
        /// <param name="CSVQuote">признак обрамления CSV файла</param>
        /// <param name="CSVQuoteHandling">Метод загрузки обрамления CSV файла</param>
        public override void initImportTable(string table, ref string CSVQuote,
            ref LumenWorks.Framework.IO.Csv.QuoteHandlingMethod CSVQuoteHandling)
        {//предварительная обработка таблицы перед импортом
            // Stored lowercased and without a .txt suffix, e.g. "Products.TXT" becomes "products";
            // getField compares ActualTable with lowercase names such as "storeparams".
            ActualTable = table.ToLower();
            if (ActualTable.EndsWith(".txt"))
            {
                ActualTable = ActualTable.Substring(0, ActualTable.Length - 4);
            }

            // The quote settings change only when ImportFromInshop3 is set; otherwise CSVQuote and
            // CSVQuoteHandling keep the values the caller passed in.
            if (Context.ImportFromInshop3)
            {
                CSVQuote = "\"";
                // IsQuoteEnclosedCSV is called on the table's .txt file in SourceDataDir; true
                // selects Strict quote handling and false selects Lenient.
                if (IsQuoteEnclosedCSV(Path.Combine(Context.SourceDataDir, ActualTable + ".txt")))
                {
                    CSVQuoteHandling = LumenWorks.Framework.IO.Csv.QuoteHandlingMethod.Strict;
                }
                else
                {
                    CSVQuoteHandling = LumenWorks.Framework.IO.Csv.QuoteHandlingMethod.Lenient;
                }
            }
        }

        
        /// <param name="sourceField">Исходное поле</param>
        /// <param name="targetField">Выходное поле</param>
        /// <param name="value">Значение</param>
        /// <param name="targetType">тип выходного поля</param>
        /// <param name="ignored">признак игнорирования значения</param>
        public override object getField(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {//функция преобразования значений таблицы по умолчанию
            ignored = false;
            object res = null;
            // table2 holds the lowercased source field name, not a table name; it is only compared
            // with "properties" below.
            string table2 = sourceField.ToLower();
            // Only string values are converted; a value of any other runtime type is returned
            // unchanged in the final else.
            if (value.GetType() == typeof(string))
            {
                // Encoded separators are turned back into characters before any parsing, so
                // "1&#00445" is read as "1,5".
                string s = Functions.ReturnSeparators(value.ToString());
                if (targetType == typeof(string)) s = Functions.RemoveInvalidXmlChars(s);
                // The "***" marker only sets ignored; the conversion below still runs on the same
                // text.
                ignored = (s == "***");
                if (targetType == typeof(bool))
                {
                    // Bool targets return at once through AsBool, so empty text gives false.
                    res = Functions.AsBool(s);
                    return res;
                }
                else
                {
                    int i = 0;
                    bool ok = false;

                    // Non-empty int text is parsed with Convert.ToInt32; the MinValue set for
                    // empty text is reset further down, so an empty field gives null.
                    if (targetType == typeof(int))
                    {
                        if (s == "")
                        {
                            i = Int32.MinValue;
                            ok = true;
                        }
                        else
                        {
                            i = Convert.ToInt32(s);
                            ok = true;
                        }
                    }
                    // Short text is parsed with Convert.ToInt16 but kept in the int i; empty text
                    // leaves i at 0.
                    if (targetType == typeof(short))
                    {
                        if (s != "") i = Convert.ToInt16(s);
                        ok = true;
                    }
                    if (targetType == typeof(string))
                    {
                        s = Functions.RemoveInvalidXmlChars(s);

                        //rozseknuti cesty na jednotlive casti s osekanim znaku, ktere nemusi byt soucasti vlastni cesty a ponechani prvni jen nejake '/' URL adresy stranek 
                        if (String.Compare(targetField, "levelpath", true) == 0)
                        {
                            // The path is rebuilt from its non-empty trimmed segments, joined by
                            // single slashes: " /a\ //b/ " splits into " ", "a\ ", "", "b", " "
                            // and becomes "a/b".
                            string[] paths = s.Split(LevelPathSplitChars);
                            StringBuilder sb = new StringBuilder(s.Length);
                            bool first = true;

                            for (int pathIndex = 0; pathIndex < paths.Length; pathIndex++)
                            {
                                paths[pathIndex] = paths[pathIndex].Trim(LevelPathTrimChars);

                                if (!String.IsNullOrEmpty(paths[pathIndex]))
                                {
                                    if (first)
                                        first = false;
                                    else
                                        sb.Append('/');

                                    sb.Append(paths[pathIndex]);
                                }
                            }

                            return sb.ToString();
                        }
                    }

                    // i_ marks the empty-text case, so that int and short targets return null
                    // instead of a number.
                    bool i_ = false;

                    // ok is set only for int and short targets; every other type goes to the else
                    // branch.
                    if (ok)
                    {
                        // Empty text overrides the int MinValue placeholder, so both int and short
                        // return null for an empty field.
                        if (s == "")
                        {
                            i = 0;
                            i_ = true;
                        }
                        // When the source field is "properties", the value 1 is stored as 2; other
                        // values pass through, e.g. 3 stays 3.
                        if (table2 == "properties")
                        {
                            if (i == 1) i = 2;
                        }
                        if (!i_)
                        {
                            res = i;
                            return res;
                        }
                        else
                        {
                            res = null;
                            return res;
                        }
                    }
                    else
                    {
                        // Apart from levelpath, which has already returned, empty text gives null
                        // for every target handled here.
                        if (s == "")
                        {
                            res = null;
                            return res;
                        }
                        else
                        {
                            if (targetType == typeof(decimal))
                            {
                                decimal dec;

                                // The first attempt uses Culture_WindowsLocaleUserOverrides with
                                // thousands separators disallowed, so text with a grouping
                                // separator fails here and the fallbacks below decide.
                                if (decimal.TryParse(s, NumberStyles.Number & ~NumberStyles.AllowThousands, Culture_WindowsLocaleUserOverrides, out dec))
                                {
                                    return dec;
                                }
                                else
                                {
                                    string decimalSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

                                    // When both separators occur, the later one is taken as the
                                    // decimal point: "1,234.5" parses under en-US as 1234.5, and
                                    // "1.234,5" loses its dots to "1234,5" and parses under cs-CZ
                                    // as 1234.5.
                                    if (s.Contains(".") && s.Contains(","))
                                    {
                                        var dotIndex = s.IndexOf('.');
                                        var commaIndex = s.IndexOf(',');

                                        if (dotIndex > commaIndex)
                                        {
                                            res = Convert.ToDecimal(s, new CultureInfo("en-US", false));
                                            return res;
                                        }

                                        res = Convert.ToDecimal(s.Replace(".", ""), new CultureInfo("cs-CZ", false));
                                        return res;
                                    }

                                    // A single kind of separator that differs from the current
                                    // culture's decimal separator is read with a culture that uses
                                    // it, e.g. "2.5" under a comma culture parses as en-US 2.5.
                                    if (s.Contains(".") && decimalSep != ".")
                                    {
                                        res = Convert.ToDecimal(s, new CultureInfo("en-US"));
                                        return res;
                                    }
                                    if (s.Contains(",") && decimalSep != ",")
                                    {
                                        res = Convert.ToDecimal(s, new CultureInfo("cs-CZ"));
                                        return res;
                                    }

                                    // Otherwise the current culture decides, and Convert.ToDecimal
                                    // throws if the text still does not parse.
                                    res = Convert.ToDecimal(s);
                                    return res;
                                }
                            }
                            else
                                if (targetType == typeof(double))
                                {
                                    Double dbl;

                                    // Uses the same order of attempts and fallbacks as the decimal
                                    // branch, but produces a double.
                                    if (Double.TryParse(s, NumberStyles.Number & ~NumberStyles.AllowThousands, Culture_WindowsLocaleUserOverrides, out dbl))
                                    {
                                        return dbl;
                                    }
                                    else
                                    {
                                        string decimalSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

                                        if (s.Contains(".") && s.Contains(","))
                                        {
                                            var dotIndex = s.IndexOf('.');
                                            var commaIndex = s.IndexOf(',');

                                            // This mixed-separator branch returns a double, like
                                            // the target type.
                                            if (dotIndex > commaIndex)
                                            {
                                                res = Convert.ToDouble(s, new CultureInfo("en-US"));
                                                return res;
                                            }

                                            res = Convert.ToDouble(s.Replace(".", ""), new CultureInfo("cs-CZ"));
                                            return res;
                                        }

                                        if (s.Contains(".") && decimalSep != ".")
                                        {
                                            res = Convert.ToDouble(s, new CultureInfo("en-US"));
                                            return res;
                                        }
                                        if (s.Contains(",") && decimalSep != ",")
                                        {
                                            res = Convert.ToDouble(s, new CultureInfo("cs-CZ"));
                                            return res;
                                        }

                                        res = Convert.ToDouble(s);
                                        return res;
                                    }
                                }
                                else
                                    if (targetType == typeof(DateTime))
                                    {
                                        DateTime dt;
                                        DateTimeStyles dateStyle =
                                            DateTimeStyles.AllowLeadingWhite |
                                            DateTimeStyles.AllowTrailingWhite |
                                            DateTimeStyles.AllowInnerWhite |
                                            DateTimeStyles.AssumeLocal;

                                        // Culture_WindowsLocaleUserOverrides is tried first, with
                                        // whitespace allowed anywhere and local time assumed.
                                        if (DateTime.TryParse(s, Culture_WindowsLocaleUserOverrides, dateStyle, out dt))
                                        {
                                            return dt;
                                        }
                                        // A slash selects Culture_EN and a dot selects Culture_CZ,
                                        // both through Convert.ToDateTime, which throws instead of
                                        // moving on; the cultures below are tried only for text
                                        // with neither character.
                                        if (s.Contains("/"))
                                        {
                                            res = Convert.ToDateTime(s, Culture_EN);
                                            return res;
                                        }
                                        if (s.Contains("."))
                                        {
                                            res = Convert.ToDateTime(s, Culture_CZ);
                                            return res;
                                        }
                                        // The remaining cultures are tried in a fixed order, and
                                        // the first successful parse wins.
                                        if (DateTime.TryParse(s, Culture_WindowsLocale, dateStyle, out dt))
                                        {
                                            return dt;
                                        }
                                        if (DateTime.TryParse(s, Culture_CZ, dateStyle, out dt))
                                        {
                                            return dt;
                                        }
                                        if (DateTime.TryParse(s, Culture_SK, dateStyle, out dt))
                                        {
                                            return dt;
                                        }
                                        if (DateTime.TryParse(s, Culture_EN, dateStyle, out dt))
                                        {
                                            return dt;
                                        }
                                        if (DateTime.TryParse(s, Culture_Invariant, dateStyle, out dt))
                                        {
                                            return dt;
                                        }

                                        // Text that no culture can parse becomes
                                        // DateTime.MinValue, not null.
                                        return DateTime.MinValue;
                                    }
                            // For the ParamValue column of storeparams, characters not allowed in
                            // XML are removed whatever the target type; the text is then returned
                            // as a string.
                            if (this.ActualTable == "storeparams" && String.Compare(targetField, "ParamValue", true) == 0)//odstrani divny znaky, kotre se v adresarich občas eoujevi a způsobuji pak problemy prov ložení do CDATA
                            {
                                s = Functions.RemoveInvalidXmlChars(s);
                            }
                            return s;
                        }
                    }
                }
            }
            else
            {
                return value;
            }
        }


        /// <summary>
        /// Treats an empty or "0" price as missing and returns Int32.MinValue; any other text goes
        /// through getField with the same target type, e.g. " 0 " gives MinValue while "12,5" is
        /// parsed as a number.
        /// </summary>
        public object getCataloguePrice(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;
            string sValue = value.ToString();
            if (String.IsNullOrEmpty(sValue))
                value = Int32.MinValue;
            else
            {
                if (((String)value).Trim() == "0")
                    value = Int32.MinValue;
                else value = this.getField(sourceField, targetField, sValue, targetType, out ignored);
            }

            return value;
        }


        /// <summary>
        /// Ignores its inputs and always returns the integer 1 with ignored set to false.
        /// </summary>
        public object getConstant1(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;
            return 1;
        }
    }
}
