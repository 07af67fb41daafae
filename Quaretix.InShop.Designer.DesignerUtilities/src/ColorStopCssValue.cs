/*
 * Holds one colour stop of a gradient: a colour and a position. The two constructors that take an
 * int store the position as that whole number with a percent sign, while the text constructor
 * keeps the position token as written.
 */
using System;
using System.Drawing;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
    /// <summary>
    /// Jeden color stop pre prechod farieb
    /// </summary>
    public class ColorStopCssValue:BaseCssValue
    {

        #region Public properties

        public ColorCssValue Color
        {
            get { return (color); }
            set { color = value; }
        }

        public NumericCssValue Position
        {
            get { return (position); }
            set { position = value; }
        }

        #endregion

        #region Private variables

        private ColorCssValue color;
        private NumericCssValue position;

        #endregion

        #region Constructors

        public ColorStopCssValue(System.Drawing.Color color, int position)
        {
            this.Color = new ColorCssValue(color);
            this.Position = new NumericCssValue(position.ToString() + "%");
        }

        public ColorStopCssValue(ColorCssValue color, int position)
        {
            this.Color = color;
            this.Position = new NumericCssValue(position.ToString() + "%");
        }

        public ColorStopCssValue(string rawValue, int defPosition)
            : base(rawValue)
        {
            // The first token must be a colour; otherwise isValid is cleared and Color stays null.
            // A second token that is not numeric is replaced by defPosition as a percentage, but
            // with only one token Position stays null, so red alone has no position.
            string[] colorStopValues = BaseElement.splitLine(rawValue);
            if (colorStopValues.Length > 0)
            {
                if (ColorCssValue.isColor(colorStopValues[0]))
                {
                    ColorCssValue color = new ColorCssValue(colorStopValues[0].Trim());
                    this.Color = color;
                }
                else
                    this.isValid = false;
            }

            if (colorStopValues.Length > 1)
            {
                string posStr = colorStopValues[1].Trim();
                if (NumericCssValue.IsNumeric(posStr))
                    this.Position = new NumericCssValue(posStr);
                else
                {
                    this.Position = new NumericCssValue(defPosition.ToString() + "%");
                }
            }
        }

        public override bool EqualsValue(BaseElement obj)
        {
            // Stops compare by colour, then by position; any other type is left to the base
            // comparison.
            if (obj is ColorStopCssValue)
            {
                ColorStopCssValue rightValue=obj as ColorStopCssValue;
                if (!this.Color.EqualsValue(rightValue.Color))
                    return (false);
                // A missing position equals only another missing position, so a stop with a
                // position never equals one without.
                if (this.Position == null || rightValue.Position == null)
                    return (this.Position == null && rightValue.Position == null);
                if (!this.Position.EqualsValue(rightValue.Position))
                    return (false);
                return(true);
            }
            else
                return base.EqualsValue(obj);
        }
        #endregion
    }
}
