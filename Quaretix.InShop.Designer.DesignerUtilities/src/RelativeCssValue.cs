/*
 * A numeric value that stores percentages as fractions and treats a missing unit as invalid;
 * equality looks only at the number.
 */
using System;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
    public class RelativeCssValue : NumericCssValue
    {
        public RelativeCssValue(string rawValue) : base(rawValue)
        {
            // Example: "50%" stores 0.5. "0.5em" also stores 0.5 and compares equal to it, because
            // EqualsValue ignores the unit. A bare "0" becomes invalid here, although the base
            // class accepts it.
            if (!String.IsNullOrEmpty(unit))
            {
                if (unit == "%")
                {
                    numValue = numValue / 100.0;
                }
            }
            else
            {
                isValid = false;
            }
        }

        public override bool EqualsValue(BaseElement obj)
        {
            if (obj == null && isEmpty) return true;
            else if (obj == null || !(obj is RelativeCssValue)) return false;
            RelativeCssValue compare = obj as RelativeCssValue;
            if (!isValid || !compare.isValid) return RawValue == compare.RawValue;
            return (numValue == compare.numValue);
        }  
    }
}
