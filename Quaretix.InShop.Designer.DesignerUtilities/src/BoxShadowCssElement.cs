/*
 * Parses a box-shadow value once, in the constructor, into a colour, up to four lengths and an
 * inset flag, and compares two such values part by part. Tokens from splitLine are classified in
 * order: colours, numeric lengths that fill x, y, blur and spread in turn, and the exact word
 * "inset". Missing parts are then filled with black and empty numeric values, so the getters and
 * EqualsValue get non-null objects.
 */
using System;
using System.Drawing;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
    /// <summary>
    /// trida reprezentuje hodnotu stinu elemenet
    /// </summary>
    public class BoxShadowCssElement : BaseElement
    {
        private ColorCssValue colorValue;
        private NumericCssValue xOffset;
        private NumericCssValue yOffset;
        private NumericCssValue blurRadius;
        private NumericCssValue spreadRadius;
        private Boolean isInset = false;
        /// <summary>
        /// Stays true only when splitLine yields no tokens; any token, even one that is not
        /// recognised, clears it.
        /// </summary>
        private bool isEmpty = true;

        public BoxShadowCssElement(string rawValue)
        {
            RawValue = rawValue;
            splitValues(rawValue);
        }

        //getters
        public ColorCssValue ColorValue
        {
            get
            {
                return colorValue;
            }
        }

        public NumericCssValue XOffset { 
            get
            {
                return xOffset;
            }
        }

        public NumericCssValue YOffset
        {
            get
            {
                return yOffset;
            }
        }

        public NumericCssValue Radius
        {
            get
            {
                return blurRadius;
            }
        }

        public NumericCssValue Spread
        {
            get
            {
                return spreadRadius;
            }
        }

        public Boolean IsEmpty
        {
            get
            {
                return this.isEmpty;
            }
        }

        public Boolean IsInset
        {
            get
            {
                return this.isInset;
            }
        }

        /// <summary>
        /// Rozparsovává 
        /// </summary>
        /// <param name="value"></param>
        private void splitValues(string value)
        {
            // Example: "inset 2px 3px red" gives x 2px, y 3px, colour red, inset true, and empty
            // blur and spread. A later colour token overwrites an earlier one, and lengths after
            // the fourth are ignored.
            string[] splitted = splitLine(value);
            foreach (string s in splitted)
            {
                isEmpty = false;
                if (ColorCssValue.isColor(s))
                {
                    colorValue = new ColorCssValue(s);
                }
                else if (NumericCssValue.IsNumeric(s))
                {
                    if (xOffset == null) xOffset = new NumericCssValue(s);
                    else if (yOffset == null) yOffset = new NumericCssValue(s);
                    else if (blurRadius == null) blurRadius = new NumericCssValue(s);
                    else if (spreadRadius == null) spreadRadius = new NumericCssValue(s);
                    else
                    {
                        //more spreadradius no support
                    }
                }
                else if (s == "inset")
                {
                    // Matched case-sensitively, so "INSET" is skipped without setting the flag.
                    isInset = true;
                }
            }

            // An empty NumericCssValue is not valid and is compared by raw text, so it does not
            // equal an explicit "0": "2px 3px" and "2px 3px 0" compare unequal.
            if (colorValue == null) colorValue = new ColorCssValue(Color.Black);
            if (xOffset == null) xOffset = new NumericCssValue(String.Empty);
            if (yOffset == null) yOffset = new NumericCssValue(String.Empty);
            if (blurRadius == null) blurRadius = new NumericCssValue(String.Empty);
            if (spreadRadius == null) spreadRadius = new NumericCssValue(String.Empty);
        }

        #region equals

        /// <summary>
        /// Porovná dva objekty,
        /// nemusí byt striktně vlnova
        /// pokud některý z objektů je prázdný a protřejší jsou empty, ingorují se rozdílné pozice a jiné atributy do porovnání se nezarhnou
        /// true, pokud byly objekty empty
        /// </summary>
        /// <param name="obj">objekt pro porovnání</param>
        /// <returns>true objekty jsou stejné</returns>
        public override bool EqualsValue(BaseElement obj)
        {
            // Null equals only an empty shadow. Two empty shadows are equal regardless of their
            // fields; otherwise colour, both offsets, blur, spread and the inset flag must all
            // match.
            if (obj == null && isEmpty) return true;
            else if (obj == null) return false;
            else
            {
                BoxShadowCssElement element = obj as BoxShadowCssElement;
                if (isEmpty && element.isEmpty) return true;

                if (!colorValue.EqualsValue(element.colorValue)) return false;

                if (!xOffset.EqualsValue(element.xOffset) || !yOffset.EqualsValue(element.yOffset))
                    return false;
                if (!blurRadius.EqualsValue(element.blurRadius)) return false;
                if (!spreadRadius.EqualsValue(element.spreadRadius))
                    return false;
                return this.isInset == element.isInset;
            }
        }

        #endregion
    }
}
