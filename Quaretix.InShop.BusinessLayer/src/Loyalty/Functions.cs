/*
 * Internal static helpers that turn loosely typed setting values, such as the results of
 * GlobalSettSection.FindValue, into bool, double, decimal or an enum. Each helper returns the
 * supplied default when the value is null, of an unhandled type, or cannot be parsed.
 */
using System;

namespace Quaretix.InShop.BusinessLayer.Loyalty
{
    class Functions
    {
        public static bool asBool(object value, bool defValue)
        {
            // A string gives true only for "1" or for "true" in any letter case; other text, such
            // as "yes" or "0", gives false rather than defValue.
            if (value != null && value is bool) return (bool)value;
            if (value != null && value is string)
            {
                if (value==string.Empty) return defValue;
                return (value.ToString() == "1" || value.ToString().ToLower() == "true");
            }

            return defValue;
        }

        /// <summary>
        /// A boxed int is not handled and gives defValue, while asDecimal converts it, so
        /// asDecimal(5, 0m) returns 5m.
        /// </summary>
        public static double asDouble(object value, double defValue)
        {
            if (value == null) return defValue;
            if (value != null && value is double) { return (double)value; }
            if (value is string)
            {
                string sv = (string)value;
                try
                {
                    return Convert.ToDouble(sv);
                }
                catch  { return defValue; }
            }

            return defValue;
        }

        public static decimal asDecimal(object value, decimal defValue)
        {
            if (value == null) return defValue;
            if (value != null && value is decimal) { return (decimal)value; }
            if (value is string)
            {
                string sv = (string)value;
                try
                {
                    return Convert.ToDecimal(sv);
                }
                catch { return defValue; }
            }

            // int cast
            if (value is int) return (decimal)((int)value);
            return defValue;
        }

        /// <summary>
        /// A boxed int is unboxed straight to T. A string goes through Enum.TryParse, which accepts
        /// member names or numeric text, case-sensitively.
        /// </summary>
        public static T asEnum<T>(object value, T defValue) where T : struct, IConvertible
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }

            if (value == null) return defValue;
            
            T outValue;
            // TryParse resets outValue on failure, so the ternary puts defValue back.
            if (value is T) 
                outValue = (T)value;
            else if (value is int)
                outValue = (T)value;
            else if (value is string)
                outValue = Enum.TryParse<T>(value as string, out outValue) ? outValue : defValue;
            else
                outValue =defValue;

            return outValue;
        }
    }
}
