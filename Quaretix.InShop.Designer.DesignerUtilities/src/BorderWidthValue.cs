/*
 * Parses a CSS border-width shorthand into four side sizes and compares two such values. The
 * constructor stores the raw text, and splitValues then splits it with BaseElement.splitLine and
 * fills the sides by the CSS 1-, 2- or 4-value rule, accepting a token only if isOneSize does.
 * EqualsValue matches side by side and uses IsZero so that differently written zeros count as
 * equal. The static isOneSize and IsZero recognise the same unit suffixes, percentages and bare
 * integers.
 */
using System;
using System.Globalization;


namespace Quaretix.InShop.Designer.DesignerUtilities {
    public class BorderWidthValue : BaseElement {

        private String leftSize = String.Empty;

        private String topSize = String.Empty;

        private String rightSize = String.Empty;

        private String bottomSize = String.Empty;

        /// <summary>
        /// Starts true, so a value whose tokens are rejected keeps empty sides but still reports
        /// IsOneSize as true.
        /// </summary>
        private bool _isOneSize = true;

        public BorderWidthValue(String rawValue) {
            this.RawValue = rawValue;
            this.splitValues(rawValue);
        }

        public String LeftSize => this.leftSize;

        public String TopSize => this.topSize;

        public String RightSize => this.rightSize;

        public String BottomSize => this.bottomSize;

        /// <summary>
        /// Follows the CSS 1-, 2- and 4-value shorthand. Three values, or any token that is not a
        /// size, leave all sides empty.
        /// </summary>
        private void splitValues(String value) {
            String[] values = BaseElement.splitLine(value);
            if (values.Length == 1) {
                String val = values[0];
                if (isOneSize(val)) {
                    this.leftSize = val;
                    this.topSize = val;
                    this.rightSize = val;
                    this.bottomSize = val;
                    // A single token fills all four sides, so "2px" sets each side to "2px".
                    this._isOneSize = true;
                }
            } else if (values.Length == 2) {
                if (isOneSize(values[0]) && isOneSize(values[1])) {
                    this.topSize = values[0];
                    this.bottomSize = values[0];
                    this.rightSize = values[1];
                    this.leftSize = values[1];
                    // With two values, top/bottom come from the first value and left/right from
                    // the second; the result is one size only if the two are identical strings.
                    this._isOneSize = (this.topSize == this.rightSize);
                }
            } else if (values.Length == 4) {
                // With four tokens the sides go clockwise from the top: "1px 2px 3px 4px" gives
                // top 1px, right 2px, bottom 3px and left 4px.
                if (isOneSize(values[0]) && isOneSize(values[1]) && isOneSize(values[2]) && isOneSize(values[3])) {
                    this.topSize = values[0];
                    this.rightSize = values[1];
                    this.bottomSize = values[2];
                    this.leftSize = values[3];
                    // This compares strings, so "0 0px 0 0" is not one size even though every side
                    // is zero.
                    this._isOneSize = ((this.topSize == this.rightSize) && (this.topSize == this.bottomSize) && (this.topSize == this.leftSize));
                }
            }
        }

        public override bool EqualsValue(BaseElement obj) {
            BorderWidthValue el = obj as BorderWidthValue;
            if (el == null) {
                return false;
            }
            // Sides are compared as strings, but any two zero sizes match, so "0" equals "0px".
            if ((el.bottomSize == this.bottomSize || (IsZero(el.bottomSize) && IsZero(this.bottomSize))) &&
                (el.leftSize == this.leftSize || (IsZero(el.leftSize) && IsZero(this.leftSize))) &&
                (el.rightSize == this.rightSize || (IsZero(el.rightSize) && IsZero(this.rightSize))) &&
                (el.topSize == this.topSize || (IsZero(el.topSize) && IsZero(this.topSize)))) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts a number with a two-letter unit, an integer percentage, the keywords thin,
        /// medium and thick, or a bare integer. For example, "1.5em" passes through the double
        /// parse, while "1.5%" and a bare "1.5" fail.
        /// </summary>
        public static bool isOneSize(String value) {
            if (String.IsNullOrEmpty(value)) {
                return false;
            }
            //try integer
            if (value.EndsWith("px") || value.EndsWith("pt") || value.EndsWith("mm") || value.EndsWith("cm") || value.EndsWith("em") || value.EndsWith("in")) {
                // Drops the two-letter unit, so "12px" leaves "12". The integer parse uses the
                // current culture, while the fallback double parse uses the invariant culture.
                String valueNum = value.Substring(0, value.Length - 2);
                int beh;
                if (Int32.TryParse(valueNum, out beh)) {
                    return true;
                } else {
                    double feh;
                    if (Double.TryParse(valueNum, NumberStyles.Float, CultureInfo.InvariantCulture, out feh)) {
                        return true;
                    }
                }
            } else if (value.EndsWith("%")) {
                string valueNum = value.Substring(0, value.Length - 1);
                int beh;
                if (Int32.TryParse(valueNum, out beh)) {
                    return true;
                }
            }
            // Keywords are also reached when a suffix parse fails. "thin" ends with "in", so it is
            // first cut to "th", fails both number parses, and then matches here.
            switch (value) {
                case "thin":
                case "medium":
                case "thick":
                    return true;
            }
            int n;
            // A bare number such as "0" counts as a size.
            if (int.TryParse(value, out n)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns value indicating whether value represents zero valued size defined by CSS
        /// </summary>
        public static bool IsZero(String value) {
            // Uses the same suffix rules as isOneSize. The keywords are never zero, and "0.0em"
            // and "0%" are.
            if (String.IsNullOrEmpty(value)) {
                return false;
            }
            //try integer
            if (value.EndsWith("px") || value.EndsWith("pt") || value.EndsWith("mm") || value.EndsWith("cm") || value.EndsWith("em") || value.EndsWith("in")) {
                var valueNum = value.Substring(0, value.Length - 2);
                int i;
                if (Int32.TryParse(valueNum, out i)) {
                    return (i == 0);
                } else {
                    double f;
                    if (Double.TryParse(valueNum, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) {
                        return (f == 0.0);
                    }
                }
            } else if (value.EndsWith("%")) {
                String valueNum = value.Substring(0, value.Length - 1);
                int i;
                if (Int32.TryParse(valueNum, out i)) {
                    return (i == 0);
                }
            }
            int n;
            if (int.TryParse(value, out n)) {
                return n == 0;
            }
            return false;
        }


        /// <summary>
        /// Set by splitValues.
        /// </summary>
        public bool IsOneSize => this._isOneSize;
    }
}
