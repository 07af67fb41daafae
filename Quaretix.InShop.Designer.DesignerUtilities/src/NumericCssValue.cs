/*
 * Splits a CSS length such as "12.5px" into a double and a lower-cased unit, and records whether
 * the text was a valid length. A value is valid when the number parses and either the unit is in
 * the known list or the number text is exactly "0". EqualsValue compares number and unit when both
 * sides are valid and falls back to raw text otherwise. The static IsNumeric gives a quick yes or
 * no for classifiers such as BoxShadowCssElement.
 */
using System;
using System.Globalization;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
    public class NumericCssValue : BaseCssValue
    {
        /// <summary>
        /// double.MinValue is left in place by the early return in parseValue, while a failed
        /// TryParse sets this field to 0.
        /// </summary>
        protected double numValue = double.MinValue;
        protected string unit;
        /// <summary>
        /// When false, '-' is treated as unit text, so "-5px" gets the unit "-px", which is not
        /// known, and becomes invalid.
        /// </summary>
        protected bool canBeNegative = true;

        public NumericCssValue(string rawValue)
            : base(rawValue)
        {
            RawValue = rawValue;
            parseValue(rawValue);
        }

        /// <summary>
        /// RawValue is the invariant-culture number without the unit: (1.5, "px") gives RawValue
        /// "1.5" and Unit "px".
        /// </summary>
        public NumericCssValue(double value,string unit)
            : base(String.Empty)
        {
            numValue = value;
            this.unit = unit;
            this.RawValue = String.Format(CultureInfo.InvariantCulture,"{0}", value);
        }

        private static string[] units = "px;pt;ex;em;cm;mm;pc;in;%".Split(';');

        /// <summary>
        /// Digits, '+', '.' and, when allowed, '-' form the number; every other character is unit
        /// text. Any number character that comes after unit text marks the value invalid, e.g.
        /// "1px2".
        /// </summary>
        protected virtual void parseValue(string value)
        {
            string s = string.Empty;
            unit = String.Empty;
            for (int i = 0; i <= value.Length - 1; i++)
            {
                char oneChar = value[i];
                if (("+.0123456789".IndexOf(oneChar) > -1) || (canBeNegative && oneChar == '-'))
                {
                    s += oneChar;
                    if (unit != String.Empty)
                    {
                        isValid = false;
                        return;
                    }
                }
                else
                {
                    unit += oneChar;
                }
            }

            s = s.Trim();
            // Leading-dot forms get a zero added, so ".5em" parses as 0.5 and "-.5" as -0.5.
            if (s.Length > 0 && s[0] == '.')
            {
                s = "0" + s;
            }

            if (s.Length > 1)
            {
                char c = s[0];
                char c2 = s[1];
                if ((c == '-' || c == '+') && c2 == '.')
                {
                    s = c + "0" + s.Substring(1);
                }
            }

            unit = unit.Trim().ToLower();
            // A number needs a known unit unless its text is exactly "0": "0" and "0px" are valid,
            // "5" is not.
            isValid = (!String.IsNullOrEmpty(s) && (s == "0" || isKnownUnit(unit)));
            if (!double.TryParse(s, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out numValue))
                isValid = false;
        }

        /// <summary>
        /// Unlike parseValue, this ignores where the number characters sit and always accepts '-',
        /// so "px5" passes. "0" alone passes, "10" with no unit fails, and "0abc" fails because
        /// "abc" is not a known unit.
        /// </summary>
        public static Boolean IsNumeric(String value)
        {
            string numberPart = string.Empty;
            string unitPart = string.Empty;
            for (int i = 0; i <= value.Length - 1; i++)
            {
                if (("-+.0123456789".IndexOf(value[i]) > -1))
                {
                    numberPart += value[i];
                }
                else
                {
                    unitPart += value[i];
                }
            }

            numberPart = numberPart.Trim();
            unitPart = unitPart.Trim().ToLower();
            return !String.IsNullOrEmpty(numberPart) && ((numberPart == "0" && String.IsNullOrEmpty(unitPart)) || isKnownUnit(unitPart));
        }

        /// <summary>
        /// Exact match after lowercasing; an empty unit is not in the list.
        /// </summary>
        protected static Boolean isKnownUnit(String value)
        {
            int idx = Array.IndexOf(units, value.ToLower());
            return (idx != -1);
        }

        /// <summary>
        /// Suffix checks are case-sensitive and cover px, pt, mm, cm, em and in, but not ex or pc.
        /// "0.0px" counts as zero through the double parse; "0.0%" does not, because percentages
        /// get only the integer parse. Text with no matched suffix, such as "0", falls through to
        /// the final integer parse.
        /// </summary>
        protected static bool isZero(String value)
        {
            if (String.IsNullOrEmpty(value))
                return false;

            string s;
            int i;
            double d;

            if (value.EndsWith("px") || value.EndsWith("pt") || value.EndsWith("mm") || value.EndsWith("cm") || value.EndsWith("em") || value.EndsWith("in"))
            {
                s = value.Substring(0, value.Length - 2);
                if (int.TryParse(s, out i))
                    return (i == 0);

                if (double.TryParse(s, out d))
                    return (d == 0);
            }
            else if (value.EndsWith("%"))
            {
                s = value.Substring(0, value.Length - 1);
                if (int.TryParse(s, out i))
                    return (i == 0);
            }


            if (int.TryParse(value, out i))
                return (i == 0);

            return false;
        }

        public double NumValue
        {
            get
            {
                return numValue;
            }
            set
            {
                numValue = value;
            }
        }

        public string Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
            }
        }

        /// <summary>
        /// Example: "0.5em" and ".5em" are equal because both parse to 0.5 with unit "em". If
        /// either side is invalid, only the raw strings are compared.
        /// </summary>
        public override bool EqualsValue(BaseElement obj)
        {
            if (obj == null && isEmpty) return true;
            else if (obj == null || !(obj is NumericCssValue)) return false;
            NumericCssValue compare = obj as NumericCssValue;
            if( !isValid || !compare.isValid ) return RawValue == compare.RawValue;
            return (numValue == compare.numValue && unit == compare.unit);
        }      
    }
}
