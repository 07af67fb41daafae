using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace Quaretix.InShop.Designer.DesignerUtilities {
    /// <summary>
    /// Represents a CSS color value - a color, a color function or a variable
    /// </summary>
    public class ColorCssValue : BaseCssValue {

        #region Private members

        private bool isInvalid = false;

        private bool isSet = false;

        /// <summary>
        /// value was specified in named color
        /// </summary>
        private bool byName = false;

        /// <summary>
        /// true, když je urcena nejakou promennou/funkci
        /// </summary>
        private bool isDerivedValue = false;
        /// <summary>
        /// color value, unless value is derived or invalid
        /// </summary>
        private Color colorValue = Color.Empty;
        /// <summary>
        /// error description for invalid values
        /// </summary>
        private string err;
        /// <summary>
        /// function name, unless value is invalid or base on variable
        /// </summary>
        private String function;
        /// <summary>
        /// function arguments, the may or not be present
        /// </summary>
        private String[] funcArguments;
        /// <summary>
        /// color value either derived on a variable or on a function - holds variable or function arguments
        /// </summary>
        private ColorCssValue derivedFrom;
        private String hexaString;

        #endregion

        /// <summary>
        /// true, when color is derived from variable or function
        /// </summary>
        public bool IsDerivedValue {
            get => isDerivedValue;
            private set => isDerivedValue = value;
        }

        /// <summary>
        /// value this instance is derived from
        /// </summary>
        public ColorCssValue DerivedFrom {
            get => derivedFrom;
        }

        /// <summary>
        /// constructs new instance from string that can represent a valid CSS color value
        /// </summary>
        /// <param name="rawValue"></param>
        public ColorCssValue(string rawValue) : base(rawValue) {
            this.colorValue = Color.Empty;
            if (String.IsNullOrEmpty(rawValue)) {
                this.isSet = false;
            } else {
                this.isEmpty = false;
                this.isSet = true;
                //parse rawValue to color
                String g = string.Empty;
                String a = g;
                String b = g;
                String r = g;

                bool hasAlpha = false;

                // Hex form: "#rrggbb" or "#rgb", always fully opaque. The middle pair is stored in
                // b and the last in g, but they are passed to FromArgb in that same order, so the
                // channels come out in their written order.
                if (rawValue.StartsWith("#")) { //hexadecimal format
                    a = "1";
                    string args = rawValue.Substring(1);
                    if (args.Length == 6) {
                        r = args.Substring(0, 2);
                        b = args.Substring(2, 2);
                        g = args.Substring(4, 2);
                    } else if (args.Length == 3) {
                        // Short form: each digit is widened by HexToInt, so "#f80" gives 255, 136,
                        // 0.
                        r = args.Substring(0, 1);
                        b = args.Substring(1, 1);
                        g = args.Substring(2, 1);
                    } else {
                        this.err = "invalid rgb format";
                        this.isInvalid = true;
                        return;
                    }
                    int rNumber = HexToInt(r);
                    int bNumber = HexToInt(b);
                    int gNumber = HexToInt(g);
                    // HexToInt signals a bad digit with -1 instead of throwing, so each channel is
                    // checked here before building the color.
                    if ((rNumber == -1) || (bNumber == -1) || (gNumber == -1)) {
                        this.err = "invalid rgb hexadecimal numbers";
                        this.isInvalid = true;
                        return;
                    }
                    int alpha = 255;
                    this.colorValue = Color.FromArgb(alpha, rNumber, bNumber, gNumber);
                    return;
                }
                else if (rawValue.StartsWith("rgb(") && rawValue.EndsWith(")")) { //rgb format
                                                                                //takes format rgb(r,g,b) where the range of r, g and b can be 0 - 255 or 0% - 100%
                                                                                //that means widerange is 0,0,0 ~ 255,255,255 or 0%,0%,0% ~ 100%,100%,100%
                    a = "1";
                    // Strips "rgb(" and the closing ")": "rgb(1,2,3)" leaves "1,2,3". Spaces after
                    // commas are kept, and Int32.TryParse allows leading and trailing spaces.
                    string args = rawValue.Substring(4, rawValue.Length - 5);
                    string[] values = args.Split(',');
                    if (values.Length == 3) {
                        r = values[0];
                        b = values[1];
                        g = values[2];
                        // hasAlpha only routes rgb() into the shared numeric parsing below; a
                        // stays "1", so rgb() colors are fully opaque.
                        hasAlpha = true;
                    } else {
                        this.err = "invalid rgb() format";
                        this.isInvalid = true;
                        return;
                    }
                } else if (rawValue.StartsWith("rgba(") && rawValue.EndsWith(")")) { //rgba format
                                                                                    //takes format rgba(r,g,b,a) where the range of r,g,b can be 0 - 255 or 0% - 100%
                                                                                    //and the range of a can be 0.0 - 1.0 or 0% - 100%
                                                                                    //that means widerange is 0,0,0,0 ~ 255,255,255,1 or 0%,0%,0%,0% ~ 100%,100%,100%,100%
                    string args = rawValue.Substring(5, rawValue.Length - 6);
                    string[] values = args.Split(',');
                    if (values.Length == 4) {
                        r = values[0];
                        b = values[1];
                        g = values[2];
                        a = values[3];
                        hasAlpha = true;
                    } else {
                        this.err = "invalid rgba() format";
                        this.isInvalid = true;
                        return;
                    }
                }
                // rgb() and rgba() share this branch. parseInt and parseOpacity throw
                // FormatException on bad or out-of-range parts, and the catch turns any failure
                // into an invalid value.
                if (hasAlpha) {
                    try {
                        int rNumber = parseInt(r);
                        int bNumber = parseInt(b);
                        int gNumber = parseInt(g);
                        double alphaNum = parseOpacity(a);
                        // Opacity 0..1 is scaled to alpha 0..255, so 0.5 gives 128 (Math.Round
                        // rounds half to even: 127.5 becomes 128).
                        int alpha = (int)Math.Round(alphaNum * 255);
                        this.colorValue = Color.FromArgb(alpha, rNumber, bNumber, gNumber);
                    } catch (Exception) {
                        this.err = "invalid rgb values";
                        this.isInvalid = true;
                        return;
                    }
                } else {
                    // Anything not hex or rgb/rgba: either a variable or function that is resolved
                    // later in Evaluate, or a color name.
                    if (rawValue.StartsWith("@") || isFunction(rawValue)) {
                        // color defined by variable or function
                        this.isDerivedValue = true;
                        // Variables keep no function and no derivedFrom; Evaluate substitutes them
                        // straight into RawValue.
                        if (!rawValue.StartsWith("@")) {
                            // otherwise color defined by variable, don't have to do anything
                            this.function = parseFunction(rawValue, out this.derivedFrom, out this.funcArguments);
                            if (String.IsNullOrEmpty(this.function)) {
                                this.isInvalid = true;
                                this.err = "invalid function format";
                            }
                        }
                    } else {
                        this.colorValue = Color.FromName(rawValue);
                        // Color.FromName returns a color with all components zero for unknown
                        // names, which is used here as the "not a color name" test.
                        if (this.colorValue.ToArgb() == 0) {
                            this.err = "unknown color name or color format";
                            this.isInvalid = true;
                            return;
                        }
                        this.byName = true;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the raw value back from a color: opaque colors become "#rrggbb", Transparent
        /// becomes "transparent", anything else becomes rgba() with two-decimal opacity.
        /// </summary>
        public ColorCssValue(Color color) {
            this.colorValue = color;
            this.isSet = true;
            if (color.A == 255) {
                this.RawValue = getHexaRgb(color);
            } else if (color == Color.Transparent) {
                this.RawValue = "transparent";
            } else {
                this.RawValue = getHexaARgb(color);
            }
        }

        #region Static parsing functions

        public static String getHexaRgb(Color color) {
            string hexaRgb = "#";
            hexaRgb += IntToHex(color.R);
            hexaRgb += IntToHex(color.G);
            hexaRgb += IntToHex(color.B);
            return hexaRgb;
        }

        public static String getHexaARgb(Color color) {
            int transparency = getTransparency(color);
            return ColorToRGBAString(color, transparency);
        }

        /// <summary>
        /// Converts alpha 0..255 to transparency percent, where 100 means fully transparent.
        /// Example: A=128 gives 100 - round(50.2) = 50.
        /// </summary>
        private static int getTransparency(Color color) {
            if (color.A == 255) {
                return 0;
            } else {
                return 100 - (int)Math.Round(((100.0 * color.A) / 255.0));
            }
        }

        private static double getOpacity(int transparency) {
            return ((100.0 - transparency) / 100.0);
        }

        private static int getAlpha(int transparency) {
            // Inverse of getTransparency: transparency 50 gives round(127.5) = 128.
            return (int)Math.Round(255.0 * (100.0 - transparency) / 100.0);
        }

        /// <summary>
        /// Returns string representing RGBA value for color specified
        /// </summary>
        /// <param name="c"></param>
        /// <param name="transparency">transparency is measured in 0 - 100 percents, 100% being transparent</param>
        /// <returns></returns>
        private static String ColorToRGBAString(Color c, int transparency) {
            double opacity = getOpacity(transparency);
            // Forces a decimal point so the rgba() string does not depend on a culture that uses a
            // comma.
            string opacityStr = String.Format("{0:f2}", opacity).Replace(",", ".");
            return String.Format("rgba({0},{1},{2},{3})", c.R, c.G, c.B, opacityStr);
        }

        #endregion

        public bool IsInvalid => this.isInvalid;

        /// <summary>
        /// true, if color was specified as a CSS color name (e.g. "red")
        /// </summary>
        public bool ByName => this.byName;

        public Color Color => this.colorValue;

        /// <summary>
        /// returns a hexadecimal value of color from its RGB values
        /// </summary>
        public String HexaRGB {
            get {
                // Empty for unset or invalid values. Derived values still return the hex of
                // Color.Empty here, which is "#000000".
                if (this.isSet && !this.IsInvalid) {
                    return getHexaRgb(this.colorValue);
                } else {
                    return String.Empty;
                }
            }
        }

        #region Public hexadecimal conversions

        /// <summary>
        /// hexadecimal chars to compose hexadecimal numbers
        /// </summary>
        static char[] hexNumbers = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' };

        /// <summary>
        /// returns -1 for an invalid value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int HexToInt(String value) {
            if (value.Length == 1) {
                char c = value.ToLower()[0];
                int index = Array.IndexOf(hexNumbers, c);
                if (index == -1) {
                    return -1;
                }
                // A single digit is doubled, as in CSS short hex: "a" gives 10*16+10 = 170.
                return (index * 16) + index;
            } else if (value.Length == 2) {
                char firstChar = value.ToLower()[0];
                char secondChar = value.ToLower()[1];
                int firstIndex = Array.IndexOf(hexNumbers, firstChar);
                if (firstIndex == -1) {
                    return -1;
                }
                int secondIndex = Array.IndexOf(hexNumbers, secondChar);
                if (secondIndex == -1) {
                    return -1;
                }
                return (firstIndex * 16) + secondIndex;
            } else {
                return -1;
            }
        }

        /// <summary>
        /// Always two lowercase hex digits: 5 gives "05".
        /// </summary>
        public static String IntToHex(Byte value) {
            String hex = String.Empty;
            Byte first = (byte)(value / 16);
            Byte second = (byte)(value % 16);
            hex += hexNumbers[first];
            hex += hexNumbers[second];
            return hex;
        }

        #endregion


        /// <summary>
        /// Recognizes if value passed could represent a CSS color value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool isColor(String value) {
            return isColor(value, true, true);
        }

        /// <summary>
        /// Recognizes if value passed could represent CSS color value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="allowFunctions">allow functions to be recognized as valid color value</param>
        /// <returns></returns>
        public static bool isColor(String value, bool allowFunctions, bool allowVariables) {
            // This is only a cheap prefix and shape check: "#zz" and "rgb(x)" pass here even
            // though the constructor would mark them invalid.
            if (value.StartsWith("#")) {
                return true;
            } else if (value.StartsWith("rgb(") && value.EndsWith(")")) {
                return true;
            } else if (value.StartsWith("rgba(") && value.EndsWith(")")) {
                return true;
            } else if (allowVariables && isVariable(value)) {
                return true;
            } else if (allowFunctions && isFunction(value)) {
                return true;
            } else {
                Color c = Color.FromName(value);
                // Unknown names come back from FromName with all components zero, so those are
                // rejected.
                if (!c.IsEmpty && (c.A != 0 || c.R != 0 || c.G != 0 || c.B != 0)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// attempts to parse string to an integer in a range 0 - 255 or 0% - 100%
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static int parseInt(String value) {
            if (value.EndsWith("%")) {
                String percentStr = value.Substring(0, value.Length - 1);
                int percent;
                if (Int32.TryParse(percentStr, out percent)) {
                    if (percent < 0 || percent > 100) {
                        throw new FormatException("Hodnoty RGB zadávané v procentech musí být celá čísla od 0 do 100");
                    }
                    // Percent is scaled to 0..255: 50% gives round(127.5) = 128.
                    return (int)Math.Round(percent * 255 / 100.0);
                } else {
                    throw new FormatException("Hodnota " + value + " není platné celé číslo");
                }
            } else {
                int number;
                if (Int32.TryParse(value, out number)) {
                    if (number < 0 || number > 255) {
                        throw new FormatException("Hodnoty RGB zadávané decimálně musí být v rozsahu 0 až 255");
                    }
                    return number;
                } else {
                    throw new FormatException("Hodnota " + value + " není platné celé číslo");
                }
            }
        }

        /// <summary>
        /// attempts to parse string to a double in a range 0 - 1 or 0% - 100%
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static double parseOpacity(String value) {
            if (value.EndsWith("%")) {
                String percentStr = value.Substring(0, value.Length - 1);
                int percent;
                if (Int32.TryParse(percentStr, out percent)) {
                    if (percent < 0 || percent > 100) {
                        throw new FormatException("Hodnoty opacity zadávané v procentech musí být celá čísla od 0 do 100");
                    }
                    return percent / 100.0;
                } else {
                    throw new FormatException("Hodnota " + value + " není platné celé číslo");
                }
            } else {
                double number;
                // Only a decimal point is allowed, with invariant culture: no sign, exponent or
                // thousands separator, so "-0.5" fails to parse.
                if (Double.TryParse(value, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite, System.Globalization.CultureInfo.InvariantCulture, out number)) {
                    if (number < 0 || number > 1) {
                        throw new FormatException("Hodnoty opacity zadávané číselně musí být v rozsahu 0 až 1");
                    }
                    return number;
                } else {
                    throw new FormatException("Hodnota " + value + " není platné číslo v rozsahu 0 až 1");
                }
            }
        }

        public override bool Equals(object obj) {
            if (obj is ColorCssValue) {
                return EqualsValue(obj as ColorCssValue);
            } else {
                return false;
            }
        }

        public override bool EqualsValue(BaseElement obj) {
            ColorCssValue el = obj as ColorCssValue;
            if (el == null) {
                return false;
            }

            // Two unset values are equal; a set value never equals an unset one.
            if (!this.isSet && !el.isSet) {
                return true; //both don't have value set
            } else if (this.isSet != el.isSet) {
                return false;
            }

            // Invalid or derived values have no meaningful colorValue, so their raw strings are
            // compared instead.
            if (this.IsInvalid || el.IsInvalid) {
                //compare raw values
                return this.RawValue == el.RawValue;
            }

            //colors are either by name (which would be already parsed to structure) or in rgb format,
            // the those structures should be equal
            if (this.isDerivedValue || el.isDerivedValue) {
                //one of the values is derived from variable / function - compare raw strings
                return this.RawValue == el.RawValue;
            }

            // Color's == also compares name state, so "red" and "#ff0000" differ under ==;
            // equalColors falls back to comparing the ARGB components.
            return (this.colorValue == el.colorValue) || equalColors(this.colorValue, el.colorValue);
        }

        /// <summary>
        /// Compares colors by their properties (Alpha, Red, Green and Blue)
        /// </summary>
        /// <param name="color1"></param>
        /// <param name="color2"></param>
        /// <returns></returns>
        public static bool equalColors(Color color1, Color color2) {
            return color1 == color2 || (color1.A == color2.A && color1.R == color2.R && color1.G == color2.G && color1.B == color2.B);
        }

        public string HexaString { get => hexaString; set => hexaString = value; }


        /// <summary>
        /// Determines whether rawValue contains any CSS color value
        /// </summary>
        public static bool ContainsColor(String value) {
            // True if any whitespace-separated token looks like a color, for example the color in
            // a border shorthand.
            String[] values = BaseElement.splitLine(value);
            foreach (String val in values) {
                if (isColor(val)) {
                    return true;
                }
            }
            return false;
        }

        private static bool isVariable(String rawValue) {
            if (String.IsNullOrEmpty(rawValue)) {
                return false;
            }
            if ((rawValue[0] != '@') || (rawValue.Length == 1)) {
                return false;
            }
            // A variable is a single token: a space or a quote means this is not a plain variable.
            if ((rawValue.IndexOf(' ') >= 0) || (rawValue.IndexOf('"') >= 0)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Recognizes whether rawValue could be a color function call (e.g. lighten()).
        /// </summary>
        /// <param name="rawValue"></param>
        /// <returns></returns>
        public static bool isFunction(String rawValue) {
            if (rawValue.IndexOf('(') == -1) {
                return false;
            }
            foreach (String funcName in _funcNames) {
                // The "(" suffix keeps "fade" from matching "fadein(", even though "fade" is
                // listed last in _funcNames.
                if (rawValue.StartsWith(funcName + "(")) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Recognized function name and parentColor
        /// </summary>
        /// <param name="rawValue"></param>
        /// <param name="baseColor">instance of ColorCssValue which will be modified with given function, can be directly color-name or variable or even function itself</param>
        /// <param name="arguments">fucntion arguments (e.g. for desaturate() those would be returned the amount of desaturation)</param>
        /// <returns>return function name (e.g. lighten)</returns>
        public static String parseFunction(String rawValue, out ColorCssValue baseColor, out String[] arguments) {
            arguments = null;
            baseColor = null;

            var s = rawValue;
            var i = s.IndexOf('(');
            var name = s.Substring(0, i);
            // Assumes the value ends with ")", which removes the closing parenthesis. The first
            // argument is the base color and the rest are the function arguments.
            var argsRaw = s.Substring(i + 1, s.Length - i - 2);

            var args = splitLine(argsRaw, ',');
            if (args.Length > 0) {
                var baseValue = args[0];
                if (args.Length > 1) {
                    arguments = new string[args.Length - 1];
                    Array.Copy(args, 1, arguments, 0, arguments.Length);
                }
                // The base color is parsed recursively, so it can be a name, a variable or a
                // nested function.
                baseColor = new ColorCssValue(baseValue);
                return name;
            }
            return string.Empty;
        }



        /// <summary>
        /// Evaluates Less function on baseValue with arguments
        /// </summary>
        /// <param name="funcName"></param>
        /// <param name="baseValue"></param>
        /// <param name="arguments"></param>
        private static String evalFunction(String funcName, ColorCssValue baseValue, String[] arguments) {
            Color baseColor = baseValue.Color;
            Color newColor = baseColor;
            // Every function takes only the first extra argument, read as an integer; if it is
            // missing or unparsable it counts as 0.
            int percentage = getPercentage(getArg(arguments, 0));
            switch (funcName) {
                case "lighten":
                    newColor = lighten(baseColor, percentage);
                    break;
                case "darken":
                    newColor = darken(baseColor, percentage);
                    break;
                case "saturate":
                    newColor = saturate(baseColor, percentage);
                    break;
                case "desaturate":
                    newColor = desaturate(baseColor, percentage);
                    break;
                case "spin":
                    newColor = spin(baseColor, percentage);
                    break;
                case "fade":
                    newColor = fade(baseColor, percentage);
                    break;
                case "fadein":
                    newColor = fadeIn(baseColor, percentage);
                    break;
                case "fadeout":
                    newColor = fadeOut(baseColor, percentage);
                    break;
                // Unknown names return the base color unchanged.
                default:
                    break;
            }
            // Emits "#rrggbb" for opaque colors and rgba() otherwise, so the alpha set by fade,
            // fadein and fadeout appears in the returned string.
            return (newColor.A == 255) ? ColorCssValue.getHexaRgb(newColor) : ColorCssValue.getHexaARgb(newColor);
        }


        /// <summary>
        /// returns in arguments the argument at index. If arguments is null or index is out of range, empty string is returned
        /// </summary>
        /// <param name="arguments"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private static String getArg(String[] arguments, int index) {
            if (arguments == null || arguments.Length < (index + 1)) {
                return String.Empty;
            }
            return arguments[index];
        }


        /// <summary>
        /// "fade" must not be tested as a bare prefix; isFunction guards this by appending "(".
        /// </summary>
        static String[] _funcNames = new String[] { "lighten", "darken", "saturate", "desaturate", "spin", "fadein", "fadeout", "fade" };

        private static int getPercentage(String value) {
            if (String.IsNullOrEmpty(value)) {
                return 0;
            }
            if (value.EndsWith("%")) {
                value = value.Substring(0, value.Length - 1);
            }
            int percentage = 0;
            // A failed parse leaves 0, so "abc" or "12.5%" count as no change.
            Int32.TryParse(value, out percentage);
            return percentage;
        }

        /// <summary>
        /// incerases lightness by percentage
        /// </summary>
        /// <param name="baseColor"></param>
        /// <param name="percentage"></param>
        /// <returns></returns>
        private static Color lighten(Color baseColor, int percentage) {
            HSLColor hslColor = new HSLColor(baseColor);
            // Lightness is clamped to 0..100: a lightness of 90 lightened by 20 gives 100.
            if ((hslColor.Lightness + percentage) > 100) {
                hslColor.Lightness = 100;
            } else if (hslColor.Lightness + percentage < 0) {
                hslColor.Lightness = 0;
            } else {
                hslColor.Lightness = hslColor.Lightness + percentage;
            }
            return hslColor.RGB;
        }

        private static Color darken(Color baseColor, int percentage) {
            HSLColor hslColor = new HSLColor(baseColor);
            if ((hslColor.Lightness - percentage) > 100) {
                hslColor.Lightness = 100;
            } else if (hslColor.Lightness - percentage < 0) {
                hslColor.Lightness = 0;
            } else {
                hslColor.Lightness = hslColor.Lightness - percentage;
            }
            return hslColor.RGB;
        }

        private static Color saturate(Color baseColor, int percentage) {
            HSBColor hsbColor = new HSBColor(baseColor);
            if ((hsbColor.Saturation + percentage) > 100) {
                hsbColor.Saturation = 100;
            } else if (hsbColor.Saturation + percentage < 0) {
                hsbColor.Saturation = 0;
            } else {
                hsbColor.Saturation = hsbColor.Saturation + percentage;
            }
            return hsbColor.RGB;
        }

        private static Color desaturate(Color baseColor, int percentage) {
            HSBColor hsbColor = new HSBColor(baseColor);
            if ((hsbColor.Saturation - percentage) > 100) {
                hsbColor.Saturation = 100;
            } else if ((hsbColor.Saturation - percentage) < 0) {
                hsbColor.Saturation = 0;
            } else {
                hsbColor.Saturation = hsbColor.Saturation - percentage;
            }
            return hsbColor.RGB;
        }


        private static Color spin(Color baseColor, int shift) {
            HSBColor hsbColor = new HSBColor(baseColor);
            // Hue is not wrapped here; any range handling is left to HSBColor.
            hsbColor.Hue = hsbColor.Hue + shift;
            return hsbColor.RGB;
        }

        /// <summary>
        /// fade takes color and transparency to make. transparency is 0 - 100
        /// </summary>
        /// <param name="baseColor"></param>
        /// <param name="transparency"></param>
        /// <returns></returns>
        private static Color fade(Color baseColor, int transparency) {
            // The argument is transparency, not opacity: fade(c, 30) gives alpha round(255*0.7) =
            // 179.
            int alpha = getAlpha(transparency);
            return Color.FromArgb(alpha, baseColor);
        }

        private static Color fadeIn(Color baseColor, int transparencyShift) {
            int transparency = getTransparency(baseColor);
            // fadein adds to transparency, so the color becomes more transparent, and fadeout
            // subtracts from it. The result is clamped to 0..100.
            transparency += transparencyShift;
            if (transparency < 0) {
                transparency = 0;
            } else if (transparency > 100) {
                transparency = 100;
            }
            int alpha = getAlpha(transparency);
            return Color.FromArgb(alpha, baseColor);
        }

        private static Color fadeOut(Color baseColor, int transparencyShift) {
            int transparency = getTransparency(baseColor);
            transparency -= transparencyShift;
            if (transparency < 0) {
                transparency = 0;
            } else if (transparency > 100) {
                transparency = 100;
            }
            int alpha = getAlpha(transparency);
            return Color.FromArgb(alpha, baseColor);
        }


        public override string Evaluate(Dictionary<string, CssVariable> variables) {
            if (this.isDerivedValue) {
                // we need to look up variables for specified names
                var val = (this.derivedFrom != null) ? this.derivedFrom.Evaluate(variables) : ReplaceVariables(this.RawValue, variables);
                if (!String.IsNullOrEmpty(this.function)) {
                    // The substituted string is parsed again so the function can run on a concrete
                    // color.
                    ColorCssValue value = new ColorCssValue(val);
                    val = ColorCssValue.evalFunction(this.function, value, this.funcArguments);
                }
                return val;
            } else {
                return ReplaceVariables(this.RawValue, variables);
            }
        }
    }
}
