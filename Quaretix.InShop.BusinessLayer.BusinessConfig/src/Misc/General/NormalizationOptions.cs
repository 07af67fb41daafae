/*
 * Plain option set for text normalization: a case conversion, substitute strings for symbols and
 * spaces, and one ConversionAction per character class. The class fields are named after
 * System.Globalization.UnicodeCategory members, with no field for upper- or lowercase letters,
 * plus a separate Forbidden action. Everything is a public field. Only the forbidden punctuation
 * list gets a value in the constructor, and the rest keep their type defaults until set.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Misc.General
{
    public class NormalizationOptions
    {
        public CharactersCase CaseConversion;
        public String SymbolsSubstitute;
        public String SymbolsForbiddenSubstitute;
        public String SymbolsUntouched;
        public String SpacesSubstitute;

        public ConversionAction ClosePunctuation;
        public ConversionAction ConnectorPunctuation;
        public ConversionAction Control;
        public ConversionAction CurrencySymbol;
        public ConversionAction DashPunctuation;
        public ConversionAction DecimalDigitNumber;
        public ConversionAction EnclosingMark;
        public ConversionAction FinalQuotePunctuation;
        public ConversionAction Format;
        public ConversionAction InitialQuotePunctuation;
        public ConversionAction LetterNumber;
        public ConversionAction LineSeparator;
        public ConversionAction MathSymbol;
        public ConversionAction ModifierLetter;
        public ConversionAction ModifierSymbol;
        public ConversionAction NonSpacingMark;
        public ConversionAction OpenPunctuation;
        public ConversionAction OtherLetter;
        public ConversionAction OtherNotAssigned;
        public ConversionAction OtherNumber;
        public ConversionAction OtherPunctuation;
        public ConversionAction OtherSymbol;
        public ConversionAction ParagraphSeparator;
        public ConversionAction PrivateUse;
        public ConversionAction SpaceSeparator;
        public ConversionAction SpacingCombiningMark;
        public ConversionAction Surrogate;
        public ConversionAction TitlecaseLetter;
        public ConversionAction Forbidden;

        /// <summary>
        /// Starts as an empty list, so readers can enumerate it without a null check unless it is
        /// reassigned.
        /// </summary>
        public List<char> ForbiddenOtherPunctuation;

        public NormalizationOptions()
        {
            ForbiddenOtherPunctuation = new List<char>();
        }
    }
}
