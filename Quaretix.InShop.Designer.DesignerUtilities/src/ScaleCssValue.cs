/*
 * Parses a scale() string into x and y axis strings, builds a parsed RelativeCssValue for each
 * axis, and rebuilds RawValue from the axes whenever one is set. The isEmpty flag, the axis
 * strings and the parsed scales are shared state: parseValues and both setters keep them in step,
 * and EqualsValue reads all three.
 */
using System;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
    /// <summary>
    /// One scale() part of a transform. It keeps the raw axis strings plus parsed RelativeCssValue
    /// copies, which are used for equality.
    /// </summary>
    public class ScaleCssValue : BaseElement
    {
        private String xValue;
        private String yValue;
        /// <summary>
        /// Stays true only until a non-empty string is parsed or either axis setter runs.
        /// </summary>
        private Boolean isEmpty = true;
        private RelativeCssValue xScale;
        private RelativeCssValue yScale;

        public ScaleCssValue(string rawValue)
        {
            RawValue = rawValue;
            parseValues(rawValue);
        }

        #region parser

        private void parseValues(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                // Empty input still creates both parsed axes, so EqualsValue never dereferences
                // null scales.
                xScale = new RelativeCssValue(String.Empty);
                yScale = new RelativeCssValue(String.Empty);
                return;
            }

            string s = value;

            // The wrapper is removed only when it is written in lower case, so "scale(1.5)"
            // becomes "1.5". Other text is split as it stands.
            if (s.StartsWith("scale(") && s.EndsWith(")"))
                s = s.Substring(6, s.Length - 7);

            isEmpty = false;

            // Axes are split on a comma, unlike translate, which splits on spaces.
            string[] splitted = s.Split(',');
            // The parts are not trimmed, so "scale(2, 3)" gives y as " 3". With more than two
            // parts both axis strings stay null and the scales are built from null.
            if (splitted.Length == 1)
            {
                // A single value applies to both axes, so "scale(2)" gives x = y = "2".
                xValue = yValue = splitted[0];
            }
            else if (splitted.Length == 2)
            {
                xValue = splitted[0];
                yValue = splitted[1];
            }
            xScale = new RelativeCssValue(xValue);
            yScale = new RelativeCssValue(yValue);
        }

        private static String appendValue(String s, String value)
        {
            if (!String.IsNullOrEmpty(s) && !String.IsNullOrEmpty(value)) s += ",";
            s += value;
            return s;
        }

        private String getRawValue()
        {
            // Equal axes collapse to one value, and different axes are joined by a comma, so "2"
            // and "3" give "2,3". The result carries no "scale(" wrapper.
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

        public static Boolean IsZero(String value)
        {
            if (String.IsNullOrEmpty(value))
                return false;

            string s;
            int i;
            double d;

            // "0px" strips to "0", whose integer parse gives true. "0.0em" fails the integer
            // parse, and the invariant-culture double parse then gives true.
            if (value.EndsWith("px") || value.EndsWith("pt") || value.EndsWith("mm") || value.EndsWith("cm") || value.EndsWith("em") || value.EndsWith("in"))
            {
                s = value.Substring(0, value.Length - 2);
                if (int.TryParse(s, out i))
                    return (i == 0);

                if (double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d))
                    return (d == 0);
            }
            else if (value.EndsWith("%"))
            {
                s = value.Substring(0, value.Length - 1);
                // Percentages accept integers only, so "0.0%" falls through and returns false.
                if (int.TryParse(s, out i))
                    return (i == 0);
            }


            // Covers unitless text: "0" gives true, while "0.0" fails the integer parse and
            // returns false.
            if (int.TryParse(value, out i))
                return (i == 0);

            return false;
        }

        public override bool EqualsValue(BaseElement obj)
        {
            if (obj is ScaleCssValue)
            {
                ScaleCssValue compare = obj as ScaleCssValue;

                // Each axis matches when its strings are equal, when both are zero in any unit, or
                // when the parsed values are equal. Both axes have to match.
                if (
                    (isEmpty && compare.isEmpty)
                || ((xValue == compare.xValue
                    || (IsZero(xValue) && IsZero(compare.xValue))
                    ||
                    (xScale.EqualsValue(compare.xScale)))
                && (yValue == compare.yValue || IsZero(yValue) && IsZero(compare.yValue) || yScale.EqualsValue(compare.yScale)))
                   ) return true;

                return false;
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
            set
            {
                xValue = value;
                // The parsed scale is rebuilt so that EqualsValue compares the new value, not the
                // old one.
                xScale = new RelativeCssValue(xValue);
                isEmpty = false;
                // RawValue is regenerated from both axes. Setting only x on an empty value leaves
                // y null, so RawValue becomes just the x text.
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
                yScale = new RelativeCssValue(yValue);
                isEmpty = false;
                RawValue = getRawValue();
            }
        }
    }
}
