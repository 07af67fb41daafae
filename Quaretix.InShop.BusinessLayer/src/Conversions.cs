using System;
using System.Globalization;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Conversions of imported codes to display values.
    /// </summary>
    internal static class Conversions
    {
        /// <summary>
        /// English name of the country with the ISO 3166 code (e.g. "CZ" gives "Czech Republic");
        /// a code that names no country is returned as it is.
        /// </summary>
        public static string GetCountryName(string CountryCode)
        {
            if (string.IsNullOrEmpty(CountryCode))
                return CountryCode;
            try
            {
                return new RegionInfo(CountryCode.Trim()).EnglishName;
            }
            catch (ArgumentException)
            {
                return CountryCode;
            }
        }
    }
}
