using System;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Zapouzdřuje gradientní barvu ve stylu css 'linear-gradient'
    /// a umožňuje ji vygenerovat jako SVG
    /// </summary>
    public class SvgGradient
    {
        /// <summary>
        /// Orientace barev gradientu na rovině. A to jako CSS3 výraz 'to [left|top|bottom|right|left top |left bottom|right top|right bottom]'
        /// </summary>
        public string Orientation { set; get; }
        /// <summary>
        /// Počáteční barva gradientu. A to jako CSS3 výraz '#FF0000' atd..
        /// </summary>
        public string StartingColor { set; get; }
        /// <summary>
        /// Koncová barva gradientu. A to jako CSS3 výraz '#FF0000' atd..
        /// </summary>
        public string EndingColor { set; get; }
        /// <summary>
        /// Procentuální posuv počátku barevného gradientu. A to jako CSS3 výraz '10%' atd..
        /// </summary>
        public string StartingOffset { set; get; }
        /// <summary>
        /// Procentuální posuv konce barevného gradientu. A to jako CSS3 výraz '90%' atd.
        /// </summary>
        public string EndingOffset { set; get; }
        /// <summary>
        /// Pole přechodových barev gradientu. Každé pole je opět ve tvaru CSS3 výrazu: 'barva posunuti%'
        /// </summary>
        public string[] ColorStops { set; get; }

        /// <summary>
        /// Vygenerování SVG gradientu ve formě textového formátu SVG
        /// </summary>
        /// <returns></returns>
        public string GetSVGValue()
        {
            //Implicitní hodnoty svg
            string x1 = "0%";
            // The defaults equal the "top" case: bottom-to-top; with no orientation given,
            // top-to-bottom is set below, matching the CSS default.
            string y1 = "100%";
            string x2 = "0%";
            string y2 = "0%";

            //Úhly gradientu orientace a směru 
            string gT = string.Empty;

            //Pokud je značka orientace
            if (!string.IsNullOrEmpty(this.Orientation))
            {
                //Pokud je tam úhel rotace

                if (Orientation.EndsWith("deg"))
                {
                    // "45deg" gives angle "45", rotated about the box centre (0.5 0.5); the x/y
                    // defaults stay in place, so the rotation applies to the vertical gradient.
                    string angle = this.Orientation.Substring(0, this.Orientation.Length - 3);
                    gT = "gradientTransform=\"rotate(" + angle + " 0.5 0.5)\"";

                }
                else
                {
                    // Keywords are matched case-insensitively; an unknown keyword keeps the
                    // vertical default.
                    string orientation = this.Orientation;

                    //Pokud zacíná 'to ', tak to cut od indexu na 3te pozici
                    if (orientation.StartsWith("to "))
                    {
                        orientation = orientation.Substring(3);
                    }
                    switch (orientation.ToLower())
                    {
                        // x1/y1 is where StartingColor lies and x2/y2 is where EndingColor lies,
                        // so "to bottom" runs from 0% to 100% on y.
                        case "bottom":
                            x1 = "0%";
                            y1 = "0%";
                            x2 = "0%";
                            y2 = "100%";
                            break;

                        case "top":
                            x1 = "0%";
                            y1 = "100%";
                            x2 = "0%";
                            y2 = "0%";
                            break;
                        case "right":
                            x1 = "0%";
                            y1 = "0%";
                            x2 = "100%";
                            y2 = "0%";
                            break;

                        case "left":
                            x1 = "100%";
                            y1 = "0%";
                            x2 = "0%";
                            y2 = "0%";
                            break;

                        // Only the word orders listed are recognised; "bottom left" falls back to
                        // the default.
                        case "left bottom":
                            x1 = "100%";
                            y1 = "0%";
                            x2 = "0%";
                            y2 = "100%";
                            break;

                        case "right bottom":
                            x1 = "0%";
                            y1 = "0%";
                            x2 = "100%";
                            y2 = "100%";
                            break;
                        case "left top":
                            x1 = "100%";
                            y1 = "100%";
                            x2 = "0%";
                            y2 = "0%";
                            break;

                        case "right top":
                            x1 = "0%";
                            y1 = "100%";
                            x2 = "100%";
                            y2 = "0%";
                            break;

                    }
                }
            }
            else
            {
                y1 = "0%";
                y2 = "100%";
            }

            //Přepsání hodnot pokud nejsou




            if (string.IsNullOrEmpty(this.StartingOffset))
                this.StartingOffset = "0%";
            // These fallbacks are written back to the properties, so calling this changes the
            // object.
            if (string.IsNullOrEmpty(this.EndingOffset))
                this.EndingOffset = "100%";



            // A 1x1 viewBox with preserveAspectRatio none stretches the gradient to any box size,
            // the way a CSS background does.
            string svgValue = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"100%\" height=\"100%\" viewBox=\"0 0 1 1\" preserveAspectRatio=\"none\">\r\n";

            // The id is fixed, so two of these SVGs inlined in one document would clash on their
            // url(#g526) reference.
            svgValue += "  <linearGradient id=\"g526\" gradientUnits=\"userSpaceOnUse\" spreadMethod=\"pad\" x1=\"" + x1 + "\" y1=\"" + y1 + "\" x2=\"" + x2 + "\" y2=\"" + y2 + "\" " + gT + ">\r\n";
            svgValue += "      <stop stop-color=\"" + replaceTransparent(this.StartingColor) + "\" offset=\"" + replaceTransparent(this.StartingOffset) + "\"/>\r\n";

            if (this.ColorStops != null)
            {
                for (int i = 0; i < this.ColorStops.Length; i++)
                {
                    if (!string.IsNullOrEmpty(this.ColorStops[i]))
                    {
                        // Each stop is "color offset", split on spaces; "red 40%" gives color
                        // "red" and offset "40%". A color with spaces such as "rgba(0, 0, 0, 0)"
                        // is rejoined up to its closing parenthesis, and a missing offset gives
                        // an empty offset attribute.
                        string[] strArr = this.ColorStops[i].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (strArr.Length > 0)
                        {
                            int k = 0;
                            string color = strArr[0];
                            while (color.Contains("(") && !color.Contains(")") && k + 1 < strArr.Length)
                                color += " " + strArr[++k];
                            string offset = string.Empty;
                            if (strArr.Length > k + 1)
                                offset = strArr[k + 1];
                            svgValue += "      <stop stop-color=\"" + replaceTransparent(color) + "\" offset=\"" + replaceTransparent(offset) + "\"/>\r\n";
                        }
                    }
                }
            }
            // Unlike the other offsets, EndingOffset is written without replaceTransparent.
            svgValue += "      <stop stop-color=\"" + replaceTransparent(this.EndingColor) + "\" offset=\"" + this.EndingOffset + "\"/>\r\n";
            svgValue += "  </linearGradient>\r\n";

            svgValue += "  <rect x=\"0\" y=\"0\" width=\"1\" height=\"1\" fill=\"url(#g526)\" />\r\n";
            svgValue += "</svg>";

            return svgValue;
        }

        /// <summary>
        /// StartingColor and EndingColor must not be null, or Replace throws.
        /// </summary>
        private object replaceTransparent(string colorValue)
        {
            // Turns the CSS keyword "transparent" into an explicit fully transparent color,
            // because the SVG is given stop-color values straight from CSS.
            return colorValue.Replace("transparent", "rgba(0,0,0,0)");
        }
    }
}
