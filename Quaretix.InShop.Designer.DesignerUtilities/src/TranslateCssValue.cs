/*
 * Holds the x and y parts of a translate() function as text and rebuilds RawValue from them
 * whenever either one is set. Parsing and comparison are plain string operations, so "0" and "0px"
 * count as different.
 */
using System;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
    public class TranslateCssValue : BaseElement
    {
        private String xValue;
        private String yValue;
        /// <summary>
        /// Stays true until non-empty text is parsed or either setter runs, even a setter given
        /// null.
        /// </summary>
        private Boolean isEmpty = true;

        public TranslateCssValue(string rawValue)
        {
            RawValue = rawValue;
            parseValues(rawValue);
        }

        #region parser

        /// <summary>
        /// The inner text is split on spaces and commas, so "translate(5px, 7px)" gives "5px" as x.
        /// When there are more than two parts, x and y stay null while isEmpty still becomes false.
        /// </summary>
        private void parseValues(string value)
        {
            if (String.IsNullOrEmpty(value))
                return;

            string s = value;

            // The wrapper is removed only when the text starts with exactly "translate(" and ends
            // with ")". 10 is the length of "translate(", and the extra 1 drops the ")".
            if (s.StartsWith("translate(") && s.EndsWith(")"))
                s = s.Substring(10, s.Length - 11);

            isEmpty = false;

            string[] splitted = s.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            // A single part is used for both axes: "translate(5px)" gives x = y = "5px".
            if (splitted.Length == 1)
            {
                xValue = yValue = splitted[0];
            }
            else if (splitted.Length == 2)
            {
                xValue = splitted[0];
                yValue = splitted[1];
            }
        }

        private static String appendValue(String s, String value)
        {
            if (!String.IsNullOrEmpty(s) && !String.IsNullOrEmpty(value)) s += ",";
            s += value;
            return s;
        }

        /// <summary>
        /// Equal axes collapse to one value; otherwise x and y are joined with "," and no
        /// translate( wrapper is added. Example: x "5px" and y "7px" give "5px,7px"; x "5px" with y
        /// still null gives "5px".
        /// </summary>
        private String getRawValue()
        {
            if (xValue == yValue)
            {
                if (!String.IsNullOrEmpty(xValue))
                {
                    return xValue;
                }
                return String.Empty;
            }
            String result = xValue;
            result = appendValue(result, yValue);
            return result;
        }

        #endregion

        /// <summary>
        /// Two empty values are equal; otherwise x and y must match exactly as strings. Other
        /// element types are compared by raw text, and null gives false.
        /// </summary>
        public override bool EqualsValue(BaseElement obj)
        {
            if (obj is TranslateCssValue)
            {
                TranslateCssValue compare = obj as TranslateCssValue;

                if (isEmpty && compare.isEmpty) return true;
                return (xValue == compare.xValue && yValue == compare.yValue);
            }
            else if (obj != null) return RawValue == obj.RawValue;
            return false;
        }

        public bool IsEmpty
        {
            get
            {
                return isEmpty;
            }
        }

        public String XValue
        {
            get
            {
                return xValue;
            }
            // Marks the value non-empty and rebuilds RawValue, which replaces the text that was
            // first parsed.
            set
            {
                xValue = value;
                isEmpty = false;
                RawValue = getRawValue();
            }
        }

        public String YValue
        {
            get
            {
                return yValue;
            }
            set
            {
                yValue = value;
                isEmpty = false;
                RawValue = getRawValue();
            }
        }
    }
}
