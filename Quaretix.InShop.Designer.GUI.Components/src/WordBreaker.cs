using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Result of splitting a word: LeftPart stays on the line (with a hyphen when the split is
    /// inside a word), RightPart goes on. Result tells whether a split was made.
    /// </summary>
    public class SplitWordResult
    {
        public bool Result;
        public string LeftPart = String.Empty;
        public string RightPart = String.Empty;
    }

    /// <summary>
    /// A place where a text can be broken: the index of the first character of the right part,
    /// and whether the break is inside a word (then the left part gets a hyphen).
    /// </summary>
    public class SplitPosition
    {
        public int Index;
        public bool InsideWord;

        public SplitPosition(int index, bool insideWord)
        {
            Index = index;
            InsideWord = insideWord;
        }
    }

    /// <summary>
    /// Finds the places where a text may be hyphenated. A word is broken between syllables: before
    /// a consonant that is followed by a vowel (ko-lo), or between two consonants (bar-va). Each part
    /// of a word keeps at least two letters. A space is a break without a hyphen. Positions are
    /// in ascending order.
    /// </summary>
    public class WordBreaker
    {
        private const string Vowels = "aeiouyáéěíóúůýäëïöü";
        private const int MinPartLength = 2;

        private string text;
        private List<SplitPosition> positions = new List<SplitPosition>();

        public WordBreaker(string text)
        {
            this.text = text ?? String.Empty;
            findPositions();
        }

        public bool HasSplits
        {
            get { return positions.Count > 0; }
        }

        public List<SplitPosition> Positions
        {
            get { return positions; }
        }

        public SplitWordResult SplitWordAt(SplitPosition position)
        {
            SplitWordResult result = new SplitWordResult();
            result.Result = true;
            if (position.InsideWord)
            {
                result.LeftPart = text.Substring(0, position.Index) + "-";
                result.RightPart = text.Substring(position.Index);
            }
            else
            {
                result.LeftPart = text.Substring(0, position.Index).TrimEnd(' ');
                result.RightPart = text.Substring(position.Index).TrimStart(' ');
            }
            return result;
        }

        /// <summary>
        /// Characters that end a sentence or a clause.
        /// </summary>
        public static bool isSentenceSeparator(char c)
        {
            return c == '.' || c == ',' || c == ';' || c == ':' || c == '!' || c == '?';
        }

        /// <summary>
        /// Letters and digits are the characters a word is made of.
        /// </summary>
        public static bool belongsToWord(char c)
        {
            return Char.IsLetterOrDigit(c);
        }

        private static bool isVowel(char c)
        {
            return Vowels.IndexOf(Char.ToLower(c)) >= 0;
        }

        private void findPositions()
        {
            int wordStart = -1;
            for (int i = 0; i <= text.Length; i++)
            {
                bool inWord = i < text.Length && belongsToWord(text[i]);
                if (inWord && wordStart < 0)
                {
                    wordStart = i;
                    if (i > 0 && text[i - 1] == ' ' && text.Substring(0, i).Trim().Length > 0)
                        positions.Add(new SplitPosition(i, false));
                }
                else if (!inWord && wordStart >= 0)
                {
                    findWordPositions(wordStart, i);
                    wordStart = -1;
                }
            }
        }

        private void findWordPositions(int start, int end)
        {
            for (int i = start + MinPartLength; i <= end - MinPartLength; i++)
            {
                char c = text[i];
                if (!Char.IsLetter(c) || isVowel(c) || !Char.IsLetter(text[i - 1]))
                    continue;
                bool vowelAfter = i + 1 < end && isVowel(text[i + 1]);
                bool vowelBefore = isVowel(text[i - 1]);
                bool consonantPair = !vowelBefore && i - 2 >= start && isVowel(text[i - 2]);
                // ko-lo: a single consonant between vowels goes to the next syllable;
                // bar-va: of two consonants between vowels the second goes on.
                if (vowelAfter && (vowelBefore || consonantPair))
                    positions.Add(new SplitPosition(i, true));
            }
        }
    }
}
