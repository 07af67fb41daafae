/*
 * Converts typed values to culture-invariant XML text and parses such text back into typed values.
 * FormatWithNull and Format share the same per-type conversions with the en-US culture, and
 * FormatWithNull also maps sentinel "null" values to null through IsValueNull. ParseInner does the
 * reverse for a requested type, with Parse letting errors escape and TryParse turning them into a
 * false result. BoolParse and TryBoolParse accept true/false words or integers.
 */
namespace Quaretix.InShop.Misc.Xml
{
  using System;
  using System.Globalization;
  using System.Xml;
  using System.Xml.XPath;
  using Quaretix.InShop.Misc;
  using Quaretix.InShop.Misc.General;
  using Quaretix.InShop.DatabaseLayer;


  /// <summary>
  /// All members are static; the public constructor creates an instance with no state.
  /// </summary>
  public class XmlFormatter
  {
    public XmlFormatter() { }

    /// <summary>
    /// Method to convert the XML tag values to the output XML string
    /// For the null value this method returns null
    /// </summary>
    /// <param name="Value"></param>
    /// <returns></returns>
    public static string FormatWithNull(object Value)
    {

      CultureInfo enUSCulture = new CultureInfo("en-US");

      #region ZADANY PARAMETER NENI INICIALIZOVAN

      // A real null stays null rather than becoming an empty string.
      if (Value == null)
        return null;

      #endregion

      #region IDENTIFIKACE TYPU A PREMENA NA JEHO STRING

      Type valueType = Value.GetType();

      #region PRAZDNA (NULL) HODNOTA

      // Sentinel values standing for a database null are turned into null here, before any
      // formatting.
      if (IsValueNull(Value, valueType))
      {
        return null;
      }

      #endregion

      // string
      if (valueType == typeof(string))
      {
        // Strings come back unchanged; the culture does not alter them.
        return ((String)Value).ToString(enUSCulture);
      }

      // int
      if (valueType == typeof(Int32))
        return ((Int32)Value).ToString(enUSCulture);

      if (valueType == typeof(Int16))
        return ((Int16)Value).ToString(enUSCulture);

      if (valueType == typeof(Int64))
        return ((Int64)Value).ToString(enUSCulture);

      if (valueType == typeof(Decimal))
        return ((Decimal)Value).ToString(enUSCulture);

      // custom format conversions
      if (valueType == typeof(double))
        return ((double)Value).ToString("R", enUSCulture);

      // "R" gives round-trip text for double and float, so parsing the output back yields the same
      // value.
      if (valueType == typeof(float))
        return ((float)Value).ToString("R", enUSCulture);

      // custom format conversions
      if (valueType == typeof(DateTime))
        return ((DateTime)Value).ToString("s", enUSCulture);

      // Types with no case above, for example bool or Guid, use their own ToString under the
      // current culture.
      return Value.ToString();

      #endregion

    }
    /// <summary>
    /// Zkontroluje jeslti hodnota je NULL hodnota
    /// </summary>
    /// <param name="Value">Hodnota</param>
    /// <param name="valueType">Typ hodnoty</param>
    /// <returns></returns>
    private static bool IsValueNull(object Value, Type valueType)
    {
      // Each numeric type has a fixed sentinel: Int32.MinValue for Int32, zero for Int16, and the
      // value of Int32.MinValue (-2147483648) for Int64, Decimal, double and float, so
      // FormatWithNull((short)0) returns null while Format((short)0) returns "0".
      if (valueType == typeof(string))
        return Value == null;

      else if (valueType == typeof(Int32))
        return ((Int32)Value) == Int32.MinValue;

      else if (valueType == typeof(Int16))
        return ((Int16)Value) == (Int16)0;

      else if (valueType == typeof(Int64))
        return ((Int64)Value) == (Int64)Int32.MinValue;

      else if (valueType == typeof(Decimal))
        return ((Decimal)Value) == (Decimal)Int32.MinValue;

      else if (valueType == typeof(double))
        return ((double)Value) == (double)Int32.MinValue;

      else if (valueType == typeof(float))
        return ((float)Value) == (float)Int32.MinValue;

      else if (valueType == typeof(DateTime))
        return ((DateTime)Value) == DBEngine.DATETIME_NULL_VALUE;

      // Any type not listed, strings included after the earlier null check, never counts as null.
      return false;
    }
    /// <summary>
    /// Method to convert the XML tag values to the output XML string
    /// </summary>
    public static string Format(Object Value)
    {
      // Same conversions as FormatWithNull but without the sentinel check, so sentinel values are
      // written as ordinary numbers or dates.
      CultureInfo enUSCulture = new CultureInfo("en-US");

      #region ZADANY PARAMETER NENI INICIALIZOVAN

      if (Value == null)
        return null;

      #endregion

      #region IDENTIFIKACE TYPU A PREMENA NA JEHO STRING

      Type valueType = Value.GetType();

      // string
      if (valueType == typeof(string))
      {
        return ( (String)Value).ToString(enUSCulture);
      }

      // int
      if (valueType == typeof(Int32))
        return ((Int32)Value).ToString(enUSCulture);

      if (valueType == typeof(Int16))
        return ((Int16)Value).ToString(enUSCulture);

      if (valueType == typeof(Int64))
        return ((Int64)Value).ToString(enUSCulture);

      if (valueType == typeof(Decimal))
        return ((Decimal)Value).ToString(enUSCulture);

      // custom format conversions
      if (valueType == typeof(double))
        return ((double)Value).ToString("R", enUSCulture);

      if (valueType == typeof(float))
        return ((float)Value).ToString("R", enUSCulture);

      // custom format conversions
      if (valueType == typeof(DateTime))
        return ((DateTime)Value).ToString("s", enUSCulture);

      // The "s" format above writes dates as yyyy-MM-ddTHH:mm:ss with no time zone.
      return Value.ToString();

      #endregion

    }

    #region ZPETNA KONVERZE LDXML dat



    /// <summary>
    /// OutValue stays null whenever parsing throws, so a false return always comes with null.
    /// </summary>
    public static bool TryParse(string Value, Type type, out Object OutValue)
    {
      OutValue = null;
      bool retValue = false;
      
      try 
      {
        OutValue = ParseInner(Value, type);
        retValue = true;
      }
      catch (Exception){}
      
      // Any exception type, not only format errors, leads to false.
      return retValue;
    }

    /// <summary>
    /// Method to evaluate the XML string content to the object of the given type
    /// </summary>
    public static Object Parse(String Value, Type type)
    {
      // Exceptions from the per-type parsers reach the caller unchanged.
      return ParseInner(Value, type);
    }

    /// <summary>
    /// Converts text to the requested type with the en-US culture, so "1.5" parses as one and a
    /// half for Decimal.
    /// </summary>
    private static Object ParseInner(String Value, Type type)
    {
      CultureInfo enUSCulture = CultureInfo.GetCultureInfo("en-US");

      if (type == typeof(string))
        return Value;

      if (type == typeof(Int32))
        return Int32.Parse(Value, enUSCulture);

      if (type == typeof(Int16))
        return Int16.Parse(Value, enUSCulture);

      if (type == typeof(Int64))
        return Int64.Parse(Value, enUSCulture);

      if (type == typeof(Decimal))
        return Decimal.Parse(Value, enUSCulture);

      if (type == typeof(float))
        return StaticFunctions.ConvertToFloat(Value);

      if (type == typeof(double))
        return StaticFunctions.ConvertToDouble(Value);

      // AdjustToUniversal converts text that carries an offset to UTC, so the result may differ
      // from the written clock time.
      if (type == typeof(DateTime))
        return DateTime.Parse(Value, enUSCulture, DateTimeStyles.AdjustToUniversal);

      // Nullable bool goes through the same parser, so empty text gives false rather than null.
      if (type == typeof(Boolean) || type == typeof(Boolean?))
        return BoolParse(Value);

      // Unlisted types get the input string back unconverted.
      return Value;
    }


    /// <summary>
      /// Parse the XML boolean value to the object
      /// </summary>
    public static object BoolParse(string Value)
    {
      // Whitespace-only text is false; "true"/"false" match case-insensitively; any other text
      // must be an integer, where non-zero such as "2" gives true and non-numeric text throws.
      if (Value.Trim() == string.Empty)
        return false;
      else
        if (Value.ToLower() == bool.FalseString.ToLower())
        return false;
      else
        if (Value.ToLower() == bool.TrueString.ToLower())
        return true;
      else
        return Convert.ToBoolean(int.Parse(Value));
    }

    /// <summary>
    /// Returns whether the text was understood and puts the parsed value in boolValue, which is
    /// false when the text is rejected.
    /// </summary>
    public static bool TryBoolParse(string Value, out bool boolValue)
    {
      boolValue = false;
      try
      {
        // Trimmed lower-case text is matched first, so " TRUE " and "1" succeed without integer
        // parsing.
        switch (Value.ToLower().Trim())
        {
          case "0":
          case "false":
            boolValue = false;
            break;

          case "1":
          case "true":
            boolValue = true;
            break;

          default:
            // Other integers fall back to non-zero meaning true, for example "5" gives true and
            // "-1" gives true.
            boolValue = Convert.ToBoolean(int.Parse(Value));
            break;
        }

        return true;
      }
      catch (Exception)
      {
      }

      // A null input also ends here, because the exception from ToLower is caught.
      return false;
    }

    #endregion

  }
}
