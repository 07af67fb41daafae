/*
 * Parses the text of a CSS gradient function into a function name, an orientation and a list of
 * colour stops, and compares gradients. The constructor does all the parsing. The start and end
 * properties read and write the first and last stops, padding the list with transparent stops when
 * it holds fewer than two. Static helpers turn an orientation back into CSS direction text: the
 * to-form or the start-side form, a start and end point pair, or a vertical or horizontal type
 * code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
    /// <summary>
    /// Zápis gradient - prechodu farieb
    /// </summary>
    public class GradientCssValue:BaseCssValue
    {
        #region Public properties

        /// <summary>
        /// Startovnací farba
        /// </summary>
        public ColorCssValue StartColor
        {
            get
            {
                // Reading also pads the stop list, so merely reading this getter can change
                // ColorStops.Count.
                ensureStartStopColors();
                return (colorStops[0].Color); 
            }
            set
            {
                ensureStartStopColors();
                colorStops[0].Color=value;
            }
        }

        /// <summary>
        /// Koncová farba
        /// </summary>
        public ColorCssValue EndColor
        {
            get
            {
                ensureStartStopColors();
                return (colorStops[colorStops.Count-1].Color);
            }
            set
            {
                // With one parsed stop, padding adds a transparent stop at 100%, so setting
                // EndColor changes that added stop and the parsed stop stays the start.
                ensureStartStopColors();
                ColorStopCssValue cs = colorStops[colorStops.Count - 1];
                cs.Color=value;
            }
        }

        public List<ColorStopCssValue> ColorStops
        {
            // Returns the live list without padding. After the constructor it has at least two
            // stops if the input split into any values; otherwise it stays empty until a start or
            // end property is read.
            get
            {
                return (colorStops);
            }
        }


        /// <summary>
        /// Startovací index
        /// </summary>
        public NumericCssValue StartPosition
        {
            get
            {
                ensureStartStopColors();
                return (colorStops[0].Position); 
            }
            set
            {
                ensureStartStopColors();
                colorStops[0].Position=value;
            }
        }

        /// <summary>
        /// Koncový index
        /// </summary>
        public NumericCssValue EndPosition
        {
            get
            {
                ensureStartStopColors();
                return (colorStops[colorStops.Count-1].Position);
            }
            set
            {
                ensureStartStopColors();
                colorStops[colorStops.Count-1].Position = value;
            }
        }

        /// <summary>
        /// Typ prechodu (orientácia)
        /// </summary>
        public BackgroundElement.GradientOrientation Orientation
        {
            get
            {
                return (orientation);
            }
        }
        #endregion

        #region Private variables

        private List<ColorStopCssValue> colorStops = new List<ColorStopCssValue>();

        /// <summary>
        /// Holds everything before the opening bracket, for example linear-gradient. It stays null
        /// when the text has no gradient followed later by a bracket.
        /// </summary>
        private string functionName;
        private BackgroundElement.GradientOrientation orientation = new BackgroundElement.GradientOrientation();

        #endregion

        #region Constructors

        public GradientCssValue(string line)
        {
            splitValues(line);
        }

        #endregion

        #region Private methods

        public static bool IsAngle(string value)
        {
            // True for a number ending in deg, parsed with the invariant culture, so 45deg and
            // -12.5deg pass but 45 deg does not. Also true for one or two side names with an
            // optional leading "to ", such as to left top.
            if (value.EndsWith("deg"))
            {
                string angleByInt = value.Substring(0, value.Length - 3);
                double angleValue = 0;
                if (double.TryParse(angleByInt, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out angleValue))
                    return (true);
                else
                    return (false);
            }
            else
            {
                string sideName = value.Trim();
                if (sideName.StartsWith("to "))
                    sideName = sideName.Substring(3).Trim();
                if (!String.IsNullOrEmpty(sideName))
                {
                    return (IsSideOrCornerName(sideName));
                }
                else
                    return (false);
            }
        }

        /// <summary>
        /// Side keywords that IsSideName accepts after trimming and lowercasing; center and down
        /// are not among them.
        /// </summary>
        private static string[] _sides = new string[] { "left", "top", "right", "bottom" };
        public static bool IsSideOrCornerName(string name)
        {
            // A single token must be a side. With two or more tokens only the first two are
            // checked, so left top passes, and so does left left.
            string[] sides = BaseElement.splitLine(name);
            if (sides.Length == 1)
            {
                return (IsSideName(name));
            }else
                if (sides.Length >= 2)
                {
                    return (IsSideName(sides[0]) && IsSideName(sides[1]));
                }
                else
                    return (false);
        }

        public static bool IsSideName(string name)
        {
            int n=Array.IndexOf(_sides, name.Trim().ToLower());
            return (n >= 0);
        }

        /// <summary>
        /// Kontrola začiatočných a koncových farieb
        /// </summary>
        private void ensureStartStopColors()
        {
            // Ensures index 0 and the last index are different stops. An empty list gets
            // transparent stops at 0% and 100%, and a single stop gets a transparent end stop at
            // 100%.
            if (colorStops.Count == 0)
            {
                colorStops.Add(new ColorStopCssValue(Color.Transparent, 0));
                colorStops.Add(new ColorStopCssValue(Color.Transparent, 100));
            }
            else
                if (colorStops.Count == 1)
                {
                    colorStops.Add(new ColorStopCssValue(Color.Transparent, 100));
                }
        }

        /// <summary>
        /// Spracovanie hodnoty CSS
        /// </summary>
        /// <param name="line"></param>
        private void splitValues(string line)
        {
            // The search for gradient is case-sensitive. Example: linear-gradient(to right, red,
            // blue 80%) gives the function name linear-gradient and, after the final bracket is
            // dropped, the comma list "to right, red, blue 80%". Text without gradient is read
            // whole as a comma list.
            int pos = line.IndexOf("gradient");
            string lineCommaValues=line;
            if (pos >= 0)
            {
                int parseStart = line.IndexOf('(');
                if (parseStart > pos)
                {
                    this.functionName = line.Substring(0, parseStart);
                    lineCommaValues = line.Substring(parseStart + 1);
                    if (lineCommaValues.EndsWith(")"))
                        lineCommaValues = lineCommaValues.Substring(0, lineCommaValues.Length - 1);
                }
            }

            string[] colorStopValues = BaseElement.splitLine(lineCommaValues, ',');
            if (colorStopValues.Length > 0)
            {
                int startIndex = 0;
                // A leading angle or side entry sets the orientation and is not treated as a stop.
                if (IsAngle(colorStopValues[0].Trim()))
                {
                    setOrientation(colorStopValues[0].Trim());
                    startIndex = 1;
                }

                // The list is cleared only when there are values. An input that splits into
                // nothing leaves it empty until a start or end property pads it.
                colorStops.Clear();
                int defPos = 0;
                for (int i = startIndex; i < colorStopValues.Length; i++)
                {
                    ColorStopCssValue cs = splitColorStop(colorStopValues[i].Trim(), defPos);
                    colorStops.Add(cs);
                    // The first stop defaults to 0% and every later stop without a position
                    // defaults to 100%, so red, green, blue gives 0%, 100% and 100%.
                    defPos = 100;
                }
                ensureStartStopColors();
            }
        }

        /// <summary>
        /// Prevod CSS hodnoty na farbu a pozíciu
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defPosition"></param>
        /// <returns></returns>
        private ColorStopCssValue splitColorStop(string value, int defPosition)
        {
            // A position is cast to int, which drops its fraction, and the stop constructors then
            // store it as a percentage whatever its unit. A NumValue of 12.7 therefore becomes
            // 12%. If the first token is not a colour, the stop is transparent at the default
            // position.
            ColorStopCssValue cs;

            Color color = Color.Transparent;
            int colorPosition = defPosition;
            string[] values = BaseElement.splitLine(value);
            if (ColorCssValue.isColor(values[0]))
            {
                ColorCssValue cssColor = new ColorCssValue(values[0].Trim());
                color = cssColor.Color;

                if (values.Length > 1)
                {
                    NumericCssValue num = new NumericCssValue(values[1].Trim());
                    if (!num.IsEmpty)
                    {
                        colorPosition = (int)num.NumValue;
                    }
                }
                cs = new ColorStopCssValue(cssColor, colorPosition);
            }
            else
                cs = new ColorStopCssValue(color, colorPosition);
            return (cs);
        }

        /// <summary>
        /// Nastavenie orientácie
        /// </summary>
        /// <param name="value"></param>
        private void setOrientation(string value)
        {
            // An angle in degrees sets the custom type and its value; a number that fails to parse
            // becomes 0.
            if (value.EndsWith("deg"))
            {
                orientation.AngleType = BackgroundElement.GradientOrientationEnum.custom;

                double doubleValue = 0;

                string angleByInt = value.Substring(0, value.Length - 3);
                if (double.TryParse(angleByInt, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out doubleValue))
                    orientation.AngleValue = doubleValue;
                else
                    orientation.AngleValue = 0;
            }
            else
            {

                string[] values = BaseElement.splitLine(value);
                if (values.Length > 0)
                {
                    int valuesOffset = 0;
                    bool valueIsStart = true;
                    // With a leading to (case-sensitive), the sides name where the gradient ends.
                    // Without it they name where it starts, and the direction is flipped. A single
                    // side is passed twice, which getAngleTypeBySideNames reads as a side rather
                    // than a corner.
                    if (values[0] == "to")
                    {
                        valuesOffset = 1;
                        valueIsStart = false;
                    }
                    if (values.Length >= 1 + valuesOffset)
                    {
                        string side1 = values[valuesOffset];
                        string side2 = side1;
                        if (values.Length >= 2 + valuesOffset)
                            side2 = values[valuesOffset + 1];
                        orientation.AngleType = getAngleTypeBySideNames(side1, side2, valueIsStart);
                    }
                }

            }
        }

        /// <summary>
        /// Zistenie orientácie podľa zadaných strán
        /// </summary>
        /// <param name="side1"></param>
        /// <param name="side2"></param>
        /// <param name="valueIsStart"></param>
        private static BackgroundElement.GradientOrientationEnum getAngleTypeBySideNames(string side1, string side2, bool valueIsStart)
        {
            // Unmatched names such as top bottom keep the default toUp before any flip. Corners
            // match in either order and down is accepted for bottom. So to top left and to left
            // top both give toLeftUp, while left without to gives toLeft and then toRight after
            // the flip.
            BackgroundElement.GradientOrientationEnum angleType = BackgroundElement.GradientOrientationEnum.toUp;

            if (side1 == side2)
            {
                switch (side1.ToLower())
                {
                    case "top":  angleType=BackgroundElement.GradientOrientationEnum.toUp; break;
                    case "bottom":
                    case "down": angleType=BackgroundElement.GradientOrientationEnum.toDown; break;
                    case "left": angleType=BackgroundElement.GradientOrientationEnum.toLeft; break;
                    case "right":angleType=BackgroundElement.GradientOrientationEnum.toRight; break;
                }
            }
            else
            {
                switch ((side1+side2).ToLower())
                {
                    case "lefttop":
                    case "topleft": angleType = BackgroundElement.GradientOrientationEnum.toLeftUp; break;
                    case "leftdown":
                    case "leftbottom":
                    case "bottomleft":
                    case "downleft": angleType = BackgroundElement.GradientOrientationEnum.toLeftDown; break;
                    case "righttop":
                    case "topright": angleType = BackgroundElement.GradientOrientationEnum.toRightUp; break;
                    case "rightdown":
                    case "rightbottom":
                    case "bottomright":
                    case "downright": angleType = BackgroundElement.GradientOrientationEnum.toRightDown; break;
                }
            }
            if (valueIsStart)
                angleType = getOppositeDirection(angleType);
            return (angleType);
        }

        public static BackgroundElement.GradientOrientationEnum getOppositeDirection(BackgroundElement.GradientOrientationEnum value)
        {
            // Turns a direction by half a turn; custom and any other value give custom.
            switch (value)
            {
                case BackgroundElement.GradientOrientationEnum.toUp:
                    return (BackgroundElement.GradientOrientationEnum.toDown);
                case BackgroundElement.GradientOrientationEnum.toDown:
                    return (BackgroundElement.GradientOrientationEnum.toUp);
                case BackgroundElement.GradientOrientationEnum.toLeft:
                    return (BackgroundElement.GradientOrientationEnum.toRight);
                case BackgroundElement.GradientOrientationEnum.toRight:
                    return (BackgroundElement.GradientOrientationEnum.toLeft);
                case BackgroundElement.GradientOrientationEnum.toLeftUp:
                    return (BackgroundElement.GradientOrientationEnum.toRightDown);
                case BackgroundElement.GradientOrientationEnum.toLeftDown:
                    return (BackgroundElement.GradientOrientationEnum.toRightUp);
                case BackgroundElement.GradientOrientationEnum.toRightUp:
                    return (BackgroundElement.GradientOrientationEnum.toLeftDown);
                case BackgroundElement.GradientOrientationEnum.toRightDown:
                    return (BackgroundElement.GradientOrientationEnum.toLeftUp);
                default:
                    return (BackgroundElement.GradientOrientationEnum.custom);
            }
        }

        /// <summary>
        /// Prevod orientácie do CSS
        /// </summary>
        /// <param name="angleType"></param>
        /// <param name="byStart"></param>
        /// <returns></returns>
        internal static string OrientationToString(BackgroundElement.GradientOrientationEnum angleType, bool byStart)
        {
            // With byStart, the direction is flipped and no "to " is added, so toRight becomes
            // left; without byStart it becomes to right. custom stays custom after the flip and
            // yields an empty string, so a degree angle is never written here.
            if (byStart)
            {
                angleType = getOppositeDirection(angleType);
            }
            string retVal = string.Empty;
            switch (angleType)
            {
                case BackgroundElement.GradientOrientationEnum.toDown:
                    retVal = "bottom";
                    break;
                case BackgroundElement.GradientOrientationEnum.toLeft:
                    retVal = "left";
                    break;
                case BackgroundElement.GradientOrientationEnum.toUp:
                    retVal = "top";
                    break;
                case BackgroundElement.GradientOrientationEnum.toRight:
                    retVal = "right";
                    break;
                case BackgroundElement.GradientOrientationEnum.toLeftDown:
                    retVal = "left bottom";
                    break;
                case BackgroundElement.GradientOrientationEnum.toRightDown:
                    retVal = "right bottom";
                    break;
                case BackgroundElement.GradientOrientationEnum.toLeftUp:
                    retVal = "left top";
                    break;
                case BackgroundElement.GradientOrientationEnum.toRightUp:
                    retVal = "right top";
                    break;
                default:
                    return (String.Empty);
            }
            if (!byStart)
                retVal = "to " + retVal;
            return (retVal);
        }

        internal static string Orientation2ToString(BackgroundElement.GradientOrientationEnum angleType)
        {
            // Writes a start point and an end point. For example, toRight gives left top, right
            // top and toLeftUp gives right bottom, left top; custom gives an empty string.
            string retVal = string.Empty;
            switch (angleType)
            {
                case BackgroundElement.GradientOrientationEnum.toDown:
                    retVal = "left top, left bottom";
                    break;
                case BackgroundElement.GradientOrientationEnum.toLeft:
                    retVal = "right top, left top";
                    break;
                case BackgroundElement.GradientOrientationEnum.toUp:
                    retVal = "left bottom, left top";
                    break;
                case BackgroundElement.GradientOrientationEnum.toRight:
                    retVal = "left top, right top";
                    break;
                case BackgroundElement.GradientOrientationEnum.toLeftDown:
                    retVal = "right top, left bottom";
                    break;
                case BackgroundElement.GradientOrientationEnum.toRightDown:
                    retVal = "left top, right bottom";
                    break;
                case BackgroundElement.GradientOrientationEnum.toLeftUp:
                    retVal = "right bottom, left top";
                    break;
                case BackgroundElement.GradientOrientationEnum.toRightUp:
                    retVal = "left bottom, right top";
                    break;
                default:
                    return (String.Empty);
            }
            return (retVal);
        }

        internal static string OrientationToIEGradientType(BackgroundElement.GradientOrientationEnum angleType)
        {
            // Returns 0 for up and down, and 1 for every other value, custom included.
            switch (angleType)
            {
                case BackgroundElement.GradientOrientationEnum.toDown:
                case BackgroundElement.GradientOrientationEnum.toUp:
                    return ("0");
                case BackgroundElement.GradientOrientationEnum.toLeft:
                case BackgroundElement.GradientOrientationEnum.toRight:
                case BackgroundElement.GradientOrientationEnum.toLeftDown:
                case BackgroundElement.GradientOrientationEnum.toRightDown:
                case BackgroundElement.GradientOrientationEnum.toLeftUp:
                case BackgroundElement.GradientOrientationEnum.toRightUp:
                default:
                    return ("1");
            }
        }
        #endregion

        #region Public methods

        public override bool EqualsValue(BaseElement obj)
        {
            // StartColor and EndColor are read first, which pads both stop lists, so the stop
            // counts are compared after padding. Function names must match exactly, so the same
            // stops under a different name are unequal. Angles must be exactly equal doubles.
            if (obj is GradientCssValue)
            {
                GradientCssValue rightValue = obj as GradientCssValue;
                if (!StartColor.EqualsValue(rightValue.StartColor))
                    return (false);
                if (!EndColor.EqualsValue(rightValue.EndColor))
                    return(false);
                if (!String.Equals(functionName, rightValue.functionName))
                    return (false);
                if (orientation.AngleType != rightValue.Orientation.AngleType || orientation.AngleValue != rightValue.Orientation.AngleValue)
                    return (false);
                if (colorStops.Count != rightValue.ColorStops.Count)
                    return (false);
                for (int i = 0; i < colorStops.Count; i++)
                {
                    if (!colorStops[i].EqualsValue(rightValue.ColorStops[i]))
                        return (false);
                }
                return (true);
            }
            else
                return (base.EqualsValue(obj));
        }
        #endregion
    }
}
