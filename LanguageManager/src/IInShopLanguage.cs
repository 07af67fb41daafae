using System.Collections.Generic;
using System.Drawing;

namespace Quaretix.InShop.Designer.Languages
{
    /// <summary>
    /// Represents language used by InShop
    /// </summary>
    public interface IInShopLanguage
    {
        /// <summary>
        /// Gets the flag image associated with this language
        /// </summary>
        Bitmap LanguageFlag { get; }

        /// <summary>
        /// Gets user readable name of this language
        /// </summary>
        string LanguageName { get; }

        /// <summary>
        /// Gets language code for this language.
        /// The language code is in form 2-letter-code_4-letter-country-code
        /// </summary>
        string LanguageCode { get; }

        /// <summary>
        /// Gets name of author of this language
        /// </summary>
        string LanguageAuthor { get; }

        /// <summary>
        /// Gets the string by its identifier from default string table
        /// </summary>
        string GetString(int stringID);

        /// <summary>
        /// Gets the string by its identifier from given string table
        /// </summary>
        string GetString(string table, int stringID);

        /// <summary>
        /// Gets the string by its name from given string table
        /// </summary>
        string GetString(string table, string key);

        /// <summary>
        /// Gets the string by its name from default string table
        /// </summary>
        string GetString(string key);

        /// <summary>
        /// Get strings table
        /// </summary>
        Dictionary<string, string> GetStrings(string table, string prefix);

        /// <summary>
        /// Gets strings by prefix from default string table
        /// </summary>
        Dictionary<string, string> GetStrings(string prefix);

        /// <summary>
        /// Format given parameters according to given format by its definition in language
        /// </summary>
        string FormatCountString(string format, params object[] parameters);

        /// <summary>
        /// Formats given number according to definition in language
        /// </summary>
        /// <param name="value">Number to format</param>
        /// <param name="unit">Unit e.g. if number represents distance, unit will be something like m</param>
        string FormatNumber(double value, string unit);

        /// <summary>
        /// Format given number according to definition in language
        /// </summary>
        /// <param name="value">Number to format</param>
        /// <param name="unit">Unit e.g. if number represents distance, unit will be something like m</param>
        /// <param name="numOfDecimalPlaces">If given number will be rounded to given number of decimal places. -1 means do not round.</param>
        string FormatNumber(double value, string unit, int numOfDecimalPlaces);
    }
}
