/*
 * Models a color derived from a base color as an ordered chain of steps, which can be written out
 * as nested LESS functions or evaluated directly to a Color. ColorDerivation holds one step and
 * converts it both ways. ColorDerivations parses a CSS expression by peeling functions from the
 * outside in, then reverses the steps so list order equals evaluation order. Apply and ApplyCss
 * both fold over the list from the first step, so the text and computed forms stay in the same
 * order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Quaretix.InShop.Designer.DesignerUtilities;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Jeden krok odvozeni barvy (zesvetleni, syceni, posun odstinu, pruhlednost) o danou hodnotu.
    /// </summary>
    public class ColorDerivation
    {
        /// <summary>
        /// A step built with defaults does nothing: none falls through both switches and returns
        /// its input.
        /// </summary>
        private EnumColorDerivation mode = EnumColorDerivation.none;
        private int amount = 0;

        public ColorDerivation()
        {
        }

        public ColorDerivation(EnumColorDerivation mode, int amount)
        {
            this.mode = mode;
            this.amount = amount;
        }

        public EnumColorDerivation Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        /// <summary>
        /// Procenta (u posunu odstinu stupne), muze byt i zaporna.
        /// </summary>
        public int Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        /// <summary>
        /// Zapis kroku jako CSS (LESS) funkce nad zdrojem, napr. "lighten(zdroj, 10%)".
        /// </summary>
        public string ApplyCss(string source)
        {
            // Negative amounts are written as they are, so a step parsed from darken(x, 10%) comes
            // back as lighten(x, -10%).
            switch (mode)
            {
                case EnumColorDerivation.lighten:
                    return string.Format("lighten({0}, {1}%)", source, amount);
                case EnumColorDerivation.saturate:
                    return string.Format("saturate({0}, {1}%)", source, amount);
                case EnumColorDerivation.shifthue:
                    return string.Format("spin({0}, {1})", source, amount);
                case EnumColorDerivation.setTransparency:
                    return string.Format("fade({0}, {1}%)", source, amount);
                case EnumColorDerivation.shiftTransparency:
                    return string.Format("fadein({0}, {1}%)", source, amount);
            }
            return source;
        }

        /// <summary>
        /// Vypocte barvu stejne jako vyhodnoceni CSS funkce (ColorCssValue), jen se zachovanim pruhlednosti.
        /// </summary>
        public Color Apply(Color color)
        {
            switch (mode)
            {
                case EnumColorDerivation.lighten:
                    {
                        // Lightness is moved in HSL and clamped to 0..100; the original alpha is
                        // put back because only the RGB part is rebuilt.
                        HSLColor hsl = new HSLColor(color);
                        hsl.Lightness = clamp(hsl.Lightness + amount, 0, 100);
                        return Color.FromArgb(color.A, hsl.RGB);
                    }
                case EnumColorDerivation.saturate:
                    {
                        HSBColor hsb = new HSBColor(color);
                        hsb.Saturation = clamp(hsb.Saturation + amount, 0, 100);
                        return Color.FromArgb(color.A, hsb.RGB);
                    }
                case EnumColorDerivation.shifthue:
                    {
                        HSBColor hsb = new HSBColor(color);
                        hsb.Hue = hsb.Hue + amount;
                        return Color.FromArgb(color.A, hsb.RGB);
                    }
                case EnumColorDerivation.setTransparency:
                    // Amount is a transparency percentage, not an alpha, and is clamped to 0..100
                    // first: 25 gives alpha round(255 * 75 / 100) = 191.
                    return Color.FromArgb(getAlpha((int)clamp(amount, 0, 100)), color);
                case EnumColorDerivation.shiftTransparency:
                    // Adds to the color's current transparency: alpha 128 gives 100 - round(50.2)
                    // = 50, plus -10 gives 40, then alpha 255 * 60 / 100 = 153.
                    return Color.FromArgb(getAlpha((int)clamp(getTransparency(color) + amount, 0, 100)), color);
            }
            return color;
        }

        private static double clamp(double value, double min, double max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }

        // pruhlednost 0..100 (100 = zcela pruhledna) <-> alfa 0..255
        private static int getTransparency(Color color)
        {
            // Opaque colors return 0 at once; otherwise alpha is scaled to 0..100 and inverted, so
            // rounding can lose alpha, e.g. alpha 1 maps to 100 and back to 0.
            if (color.A == 255) return 0;
            return 100 - (int)Math.Round(100 * (double)color.A / 255);
        }

        private static int getAlpha(int transparency)
        {
            return (int)Math.Round(255.0 * (100 - transparency) / 100.0);
        }

        /// <summary>
        /// Rozpozna krok z nazvu CSS funkce a jejiho argumentu; neznama funkce vraci null.
        /// </summary>
        internal static ColorDerivation FromCssFunction(string function, string argument)
        {
            // An empty, missing or unparsable argument leaves the amount at 0, since TryParse
            // writes 0 on failure; a trailing percent sign is removed first.
            int value = 0;
            if (!string.IsNullOrEmpty(argument))
                Int32.TryParse(argument.Trim().TrimEnd('%'), out value);
            switch (function)
            {
                case "lighten": return new ColorDerivation(EnumColorDerivation.lighten, value);
                // Opposite functions share one mode with the amount negated, so darken, desaturate
                // and fadeout have no mode of their own.
                case "darken": return new ColorDerivation(EnumColorDerivation.lighten, -value);
                case "saturate": return new ColorDerivation(EnumColorDerivation.saturate, value);
                case "desaturate": return new ColorDerivation(EnumColorDerivation.saturate, -value);
                case "spin": return new ColorDerivation(EnumColorDerivation.shifthue, value);
                case "fade": return new ColorDerivation(EnumColorDerivation.setTransparency, value);
                case "fadein": return new ColorDerivation(EnumColorDerivation.shiftTransparency, value);
                case "fadeout": return new ColorDerivation(EnumColorDerivation.shiftTransparency, -value);
            }
            // Unknown names give null, which the string constructor skips.
            return null;
        }
    }

    /// <summary>
    /// Posloupnost kroku odvozeni barvy; prvni krok se aplikuje jako prvni (v CSS je nejvnitrnejsi funkci).
    /// </summary>
    public class ColorDerivations : List<ColorDerivation>
    {
        public ColorDerivations()
        {
        }

        public ColorDerivations(ColorDerivations source)
        {
            // Copies each step into a new ColorDerivation, so editing the copy leaves the source
            // list untouched.
            foreach (ColorDerivation d in source)
                Add(new ColorDerivation(d.Mode, d.Amount));
        }

        /// <summary>
        /// Nacte kroky z CSS zapisu odvozene barvy, napr. "spin(lighten(zdroj, 10%), 20)".
        /// </summary>
        public ColorDerivations(string cssValue)
        {
            ColorCssValue value = new ColorCssValue(cssValue);
            List<ColorDerivation> steps = new List<ColorDerivation>();
            // Starts at the outermost function and goes down through its source value until the
            // value is no longer a derived function call.
            while (value != null && value.IsDerivedValue && ColorCssValue.isFunction(value.RawValue))
            {
                ColorCssValue from;
                string[] arguments;
                string function = ColorCssValue.parseFunction(value.RawValue, out from, out arguments);
                // Only the first argument is read as the amount; unrecognised functions are
                // dropped, but the walk still continues into their source.
                ColorDerivation step = ColorDerivation.FromCssFunction(function, arguments != null && arguments.Length > 0 ? arguments[0] : null);
                if (step != null)
                    steps.Add(step);
                value = from;
            }
            // Steps were collected outside-in: for spin(lighten(zdroj, 10%), 20) the list is [spin
            // 20, lighten 10], and reversing gives [lighten 10, spin 20], the order Apply uses.
            steps.Reverse();
            AddRange(steps);
        }

        public Color Apply(Color color)
        {
            // Each step works on the previous result; an empty list returns the color unchanged.
            foreach (ColorDerivation d in this)
                color = d.Apply(color);
            return color;
        }

        public string ApplyCss(string source)
        {
            // Each step wraps the previous text, so the first step ends up innermost, matching the
            // order the string constructor parses.
            foreach (ColorDerivation d in this)
                source = d.ApplyCss(source);
            return source;
        }
    }
}
