/*
 * Parses a transform value once, in the constructor. The translate and scale functions are pulled
 * out and every other token is kept as comma-joined text. A token from splitLine that starts with
 * "translate(" or "scale(", in any letter case, becomes a TranslateCssValue or ScaleCssValue, and
 * a later one replaces an earlier one. Missing functions are filled with empty instances, and
 * EqualsValue compares the three parts separately.
 */
using System;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
    public class TransformCssElement : BaseElement
    {
        #region fields

        private TranslateCssValue translateValue;
        private ScaleCssValue scaleValue;
        /// <summary>
        /// Holds the other tokens in written order, joined with ","; they are compared as plain
        /// text, so reordering them makes two values unequal.
        /// </summary>
        private String otherParts = String.Empty;

        #endregion

        #region constructor

        public TransformCssElement(string rawValue)
        {
            RawValue = rawValue;
            parseValues();
        }

        #endregion

        #region local methods

        /// <summary>
        /// Adds the comma only when both sides are non-empty, so the first token is stored with no
        /// leading separator.
        /// </summary>
        private static String appendValue(String s, String value)
        {
            if (!String.IsNullOrEmpty(s) && !String.IsNullOrEmpty(value)) s += ",";
            s += value;
            return s;
        }

        private void parseValues()
        {
            string[] splitted = splitLine(RawValue);

            if (splitted.Length > 0)
            {
                foreach (string s in splitted)
                {
                    if (isTranslate(s))
                    {
                        translateValue = new TranslateCssValue(s);
                    }
                    else if (isScale(s))
                        scaleValue = new ScaleCssValue(s);
                    else
                    {
                        otherParts = appendValue(otherParts, s);
                    }
                }
            }
            if (scaleValue == null) scaleValue = new ScaleCssValue(String.Empty);
            if (translateValue == null) translateValue = new TranslateCssValue(String.Empty);
        }

        public bool IsEmpty
        {
            get
            {
                return getIsEmpty();
            }
        }

        /// <summary>
        /// Empty when the raw text is empty, or when translate and scale are both empty and no
        /// other tokens were found.
        /// </summary>
        private bool getIsEmpty()
        {
            if (String.IsNullOrEmpty(RawValue))
                return true;
            if (
                (translateValue == null || translateValue.IsEmpty)
                && (scaleValue == null || scaleValue.IsEmpty)
               && String.IsNullOrEmpty(otherParts))
            {
                return true;
            }
            return false;

        }

        #endregion

        public override bool EqualsValue(BaseElement obj)
        {
            // Null matches only an empty transform. Another TransformCssElement matches when
            // scale, translate and the other tokens all match; any other element type is compared
            // by raw text.
            if (obj == null && IsEmpty) return true;
            if (obj == null) return false;
            if (obj is TransformCssElement)
            {
                TransformCssElement compare = obj as TransformCssElement;
                bool result = (compare.scaleValue.EqualsValue(scaleValue)
                    && compare.translateValue.EqualsValue(translateValue)
                    && compare.otherParts == otherParts);

                return result;
            }
            return RawValue == obj.RawValue;
        }

        /// <summary>
        /// Returns false for null. Only the prefix is tested, case-insensitively; the closing
        /// parenthesis is not checked.
        /// </summary>
        private static bool isTranslate(string value)
        {
            if (value == null)
                return false;

            return value.ToLower().StartsWith("translate(");

        }

        private static bool isScale(String value)
        {
            if (value == null)
                return false;
            return value.ToLower().StartsWith("scale(");
        }

 


        public TranslateCssValue TranslateValue
        {
            get
            {
                return translateValue;
            }
        }

        public ScaleCssValue ScaleValue
        {
            get
            {
                return scaleValue;
            }
        }
    }
}
