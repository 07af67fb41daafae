/*
 * Converts enum setting values to text with ToString and back by case-insensitive parsing,
 * yielding null when reading fails.
 */
using System;

namespace Quaretix.inShop.DatabaseLayer.DBEngine
{
    /// <summary>
    /// Serializes enums
    /// </summary>
    public class EnumSqlSettingSerializer : ISqlSettingSerializer
    {
        public string Serialize(object sourceValue, Type sourceValueType, string propertyName)
        {
            // A null value is stored as an empty string, which Deserialize cannot parse and so
            // reads back as null.
            if (sourceValue == null) return string.Empty;
            return sourceValue.ToString();
        }
        public object Deserialize(object sourceValue, Type targetValueType, string propertyName)
        {
            try
            {
                string str = sourceValue as string;
                return str != null ? Enum.Parse(targetValueType, str, true) : null;
            }
            catch (Exception)
            {
                // Unknown names and non-enum target types come back as null instead of throwing.
                return null;
            }
        }
    }
}
