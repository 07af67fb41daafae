/*
 * Holds a CSS background value as a list of layers and keeps that list in step with the raw text.
 * Setting RawValue splits the text on commas into BackgroundCssLayerValue objects and reverses
 * them, so index 0 is the last-written part. It also drops "transparent" layers when other layers
 * remain. Reading RawValue or calling Evaluate joins the layers back in written order. ColorValue,
 * ImageUrl, Repeat, Attachment and Position all read and write the index-0 layer, creating it
 * first if the list is empty. Static helpers convert repeat and attachment keywords and URLs to
 * and from text, and UpdateUrlByCommand rewrites image URLs in every layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
    public class BackgroundElement : BaseElement
    {
        #region gradienty

        /// <summary>
        /// Gradient direction, given either as one of the named orientations or, when AngleType is
        /// custom, as a numeric angle in AngleValue.
        /// </summary>
        public class GradientOrientation
        {
            public GradientOrientationEnum AngleType { get; set; }
            public Double AngleValue { get; set; }

            /// <summary>
            /// For a custom angle, IE8 always gets "GradientType=0" and every other mode gets
            /// degrees in invariant culture, e.g. 45.5 gives "45.5deg". Named orientations are
            /// turned into text by GradientCssValue helpers chosen by browser mode.
            /// </summary>
            public String ToCssString(BrowserCompatibilityEnum compatibility)
            {
                String result;
                if (AngleType == GradientOrientationEnum.custom)
                {
                    if (compatibility == BrowserCompatibilityEnum.IE8)
                        return "GradientType=0";
                    else
                        return AngleValue.ToString(System.Globalization.CultureInfo.InvariantCulture) + "deg";
                }
                switch (compatibility)
                {
                    case BrowserCompatibilityEnum.IE10:
                    case BrowserCompatibilityEnum.Mozilla:
                    case BrowserCompatibilityEnum.Opera:
                    case BrowserCompatibilityEnum.Webkit:
                        result = GradientCssValue.OrientationToString(AngleType, true);
                        break;
                    case BrowserCompatibilityEnum.WebkitOld:
                        result = GradientCssValue.Orientation2ToString(AngleType);
                        break;
                    case BrowserCompatibilityEnum.IE8:
                        result = "GradientType=" + GradientCssValue.OrientationToIEGradientType(AngleType);
                        break;
                    // default shares the IE9 and standard branch, so an unlisted mode gets the
                    // same text as standard.
                    default:
                    case BrowserCompatibilityEnum.IE9:
                    case BrowserCompatibilityEnum.standard:
                        result = GradientCssValue.OrientationToString(AngleType, false);
                        break;
                }
                return result;
            }

            public Boolean getNeedSwapForFilter()
            {
                switch (AngleType)
                {
                    case GradientOrientationEnum.toRightDown:
                    case GradientOrientationEnum.toDown:
                    case GradientOrientationEnum.toRightUp:
                    case GradientOrientationEnum.toRight:
                        return false;
                    case GradientOrientationEnum.toLeftUp:
                    default:
                        return true;
                }
            }
        }

        #endregion

        public enum RepeatEnum { repeat, repeatX, repeatY, norepeat, inherit }
        public enum AttachmentEnum { scroll, fixed_, inherit }
        public enum GradientOrientationEnum {toDown, toRight, toUp, toLeft, toLeftDown, toRightDown, toLeftUp, toRightUp, custom}


        /// <summary>
        /// EnsureLowestLayer runs first, so index 0 exists; after a parse, the layer there is the
        /// last comma-separated part of the text.
        /// </summary>
        private BackgroundCssLayerValue getLowestLayer()
        {
            EnsureLowestLayer();
            return layerValues[0];
        }

        public BackgroundCssLayerValue LowestLayer
        {
            get
            {
                return getLowestLayer();
            }
        }

        /// <summary>
        /// Adds a blank layer only when the list is empty, so reading a getter such as ColorValue
        /// on a fresh element leaves one layer in the list.
        /// </summary>
        private void EnsureLowestLayer()
        {
            if (layerValues.Count == 0)
            {
                BackgroundCssLayerValue newValue = new BackgroundCssLayerValue();
                layerValues.Add(newValue);
            }
        }

        private void setLowestColorValue(String value)
        {
            BackgroundCssLayerValue layerValue = LowestLayer;
            layerValue.ColorValue = value;
        }

        public String ColorValue
        {
            get
            {
                // getLowestLayer has already created a layer if none existed, so the String.Empty
                // branch is reached only if index 0 holds null.
                BackgroundCssLayerValue layerValue = getLowestLayer();
                if (layerValue != null)
                    return layerValue.ColorValue;
                else
                    return String.Empty;
            }
            set { setLowestColorValue(value); }
        }

        public String ImageUrl
        {
            get
            {
                BackgroundCssLayerValue bottomLayer = getLowestLayer();
                if (bottomLayer != null)
                    return bottomLayer.ImageUrl;
                else
                    return String.Empty;
            }
            set
            {
                LowestLayer.ImageUrl = value;
            }
        }

        public RepeatEnum Repeat
        {
            get
            {
                BackgroundCssLayerValue bottomLayer = getLowestLayer();
                if (bottomLayer != null)
                    return bottomLayer.Repeat;
                else
                    return RepeatEnum.repeat;
            }
            set
            {
                LowestLayer.Repeat = value;
            }
        }

        public AttachmentEnum Attachment
        {
            get
            {
                BackgroundCssLayerValue bottomLayer = getLowestLayer();
                if (bottomLayer != null)
                    return bottomLayer.Attachment;
                else
                    return AttachmentEnum.scroll;
            }
            set
            {
                LowestLayer.Attachment = value;
            }
        }

        public String Position
        {
            get
            {
                BackgroundCssLayerValue bottomLayer = getLowestLayer();
                if (bottomLayer != null)
                    return bottomLayer.Position;
                else
                    return String.Empty;
            }
            set
            {
                LowestLayer.Position = value;
            }
        }

        /// <summary>
        /// Reading rebuilds the text from the layers. Writing clears the list and parses afresh, so
        /// edits made earlier through the layer objects are discarded.
        /// </summary>
        public override string RawValue
        {
            get
            {
                return getRawValue(false,null);
            }
            set
            {
                splitLayers(value);
            }
        }

        /// <summary>
        /// Vrací obrázkové id ze zásuvného modulu, který je na cssku v komentáři
        /// </summary>
        /// <param name="rawValue">Celá css rawvalue pozadí elementu</param>
        /// <returns>obrázkové id ze zásuvného modulu, pokud není jedná se o prázdný řetězec</returns>
        public static String getImageId(string rawValue)
        {
            String result = rawValue;
            string id = String.Empty;
            if (result != null && result.EndsWith("*/"))
            {
                int idx = result.ToLower().IndexOf("/* imageid:");
                if (idx > 0)
                {
                    id = result.Substring(idx + 11);
                    id = id.Substring(0, id.Length - 2).Trim();
                }
            }
            return id;
        }

        /// <summary>
        /// Joins with a single space, adding the space only when both sides are non-empty; null
        /// values are treated as empty.
        /// </summary>
        private static String appendValue(String values, String value)
        {
            String result = values;
            if (String.IsNullOrEmpty(result)) result = String.Empty;
            if (!String.IsNullOrEmpty(result) && !String.IsNullOrEmpty(value))
                result += " ";
            result += value;
            return result;
        }

        /// <summary>
        /// Prepends instead of appending, so walking the layers from the lowest upwards produces
        /// text in written order. Example: values "B" and value "A" give "A,B"; an empty value
        /// leaves values unchanged.
        /// </summary>
        private static String appendLayerValue(String values, String value)
        {
            String result = values;
            if (String.IsNullOrEmpty(result)) result = String.Empty;
            if (!String.IsNullOrEmpty(result) && !String.IsNullOrEmpty(value))
                result = "," + result;
            result = value + result;
            return result;
        }

        #region rendering

        /// <summary>
        /// RepeatEnum.repeat, and any value not listed, gives "repeat".
        /// </summary>
        public static String repeatToString(RepeatEnum value)
        {
            switch (value)
            {
                case RepeatEnum.repeatY:
                    return "repeat-y";
                case RepeatEnum.repeatX:
                    return "repeat-x";
                case RepeatEnum.norepeat:
                    return "no-repeat";
                case RepeatEnum.inherit:
                    // The returned text matches "inherit" on parsing.
                    return "inherit";
            }
            return "repeat";
        }

        public static String attachmentToString(AttachmentEnum value)
        {
            switch (value)
            {
                case AttachmentEnum.fixed_:
                    return "fixed";
                case AttachmentEnum.inherit:
                    return "inherit";
                default:
                    return "scroll";
            }
        }

        /// <summary>
        /// Wraps the URL in single quotes without escaping it. Null or empty gives an empty string
        /// rather than url('').
        /// </summary>
        public static String urlToString(String url)
        {
            if (!String.IsNullOrEmpty(url))
            {
                return "url('" + url + "')";
            }
            else
                return String.Empty;
        }

        /// <summary>
        /// Walks the layers from index 0 (the lowest) upwards and prepends each one, so the lowest
        /// layer ends up last. Layers with empty text are skipped. A layer whose text is exactly
        /// "transparent" is skipped unless it is the only layer. Example: layers [red, url(a.png)]
        /// give "url(a.png),red". When evaluate is set, each layer's Evaluate(variables) is written
        /// instead, but the skip tests still look at RawValue.
        /// </summary>
        private String getRawValue(bool evaluate, Dictionary<string, CssVariable> variables)
        {
            String result = String.Empty;
            foreach (BackgroundCssLayerValue layer in layerValues)
            {
                if (!String.IsNullOrEmpty(layer.RawValue))
                {
                    if (layer.RawValue != "transparent" || layerValues.Count == 1) // dej průhlednou barvu jen v případě, že existují jiné vrstvy nebo v případě, že je to jediná vrstva.
                    {
                        if (!evaluate)
                            result = appendLayerValue(result, layer.RawValue);
                        else
                            result = appendLayerValue(result, layer.Evaluate(variables));
                    }
                }
            }
            return result;
        }

        public override string Evaluate(Dictionary<string, CssVariable> variables)
        {
            return getRawValue(true, variables);
        }

        #endregion

        #region parser

        /// <summary>
        /// The last part is flagged IsLowest, and the list is then reversed so that part sits at
        /// index 0. Example: parts "url(a.png)" and "red" become [red, url(a.png)], with red as the
        /// lowest layer.
        /// </summary>
        private void splitLayers(String line)
        {
            layerValues.Clear();
            String[] parts = splitLine(line, ',');
            int i = 0;
            foreach (String part in parts)
            {
                BackgroundCssLayerValue layerValue = new BackgroundCssLayerValue();
                layerValue.RawValue = part;
                if (i == parts.Length - 1)
                {
                    layerValue.IsLowest = true;
                }
                layerValues.Add(layerValue);
                i++;
            }

            layerValues.Reverse();
            // Walks backwards so RemoveAt does not shift entries not yet visited. Count > 1 is
            // rechecked on every pass, so if every layer is "transparent", the one at index 0
            // survives.
            for (i = layerValues.Count - 1; i >= 0; i--)
            {
                if (layerValues.Count > 1 && layerValues[i].RawValue == "transparent") // dej průhlednou barvu jen v případě, že existují jiné vrstvy nebo v případě, že je to jediná vrstva.
                {
                    layerValues.RemoveAt(i);
                }
            }
            // The filter above always keeps at least one layer, so this adds a layer only when
            // splitLine returned no parts.
            EnsureLowestLayer();
        }

        #endregion

   
        /// <summary>
        /// Index 0 is the lowest layer (last in written CSS). The list is handed out directly
        /// through LayerValues, so changes made there show up in RawValue.
        /// </summary>
        private List<BackgroundCssLayerValue> layerValues=new List<BackgroundCssLayerValue>();
        public List<BackgroundCssLayerValue> LayerValues
        {
            get
            {
                return layerValues;
            }
        }

        public override bool EqualsValue(BaseElement obj)
        {
            return EqualsValue(obj, true);
        }

        /// <summary>
        /// Identical raw text returns true at once. Otherwise both sides get a lowest layer (which
        /// may add one to other), and the layers are compared pairwise by index, so the same layers
        /// in a different order are unequal. The single-argument overload passes urlCaseSensitive
        /// as true.
        /// </summary>
        public override bool EqualsValue(BaseElement obj, bool urlCaseSensitive)
        {
            BackgroundElement other = obj as BackgroundElement;
            if (other == null)
                return false;

            if (this.RawValue == other.RawValue)
                return true;

            EnsureLowestLayer();
            other.EnsureLowestLayer();

            if (layerValues.Count != other.layerValues.Count)
            {
                return false;
            }
            for (int i = 0; i < layerValues.Count; i++)
            {
                if (!layerValues[i].EqualsValue(other.layerValues[i],urlCaseSensitive))
                    return false;
            }
            return true;
        }

        //geters
        private static bool isUrl(string value)
        {
            // The "url(" prefix is matched case-insensitively, but ")" must be the very last
            // character, so text with trailing spaces fails.
            return (value.ToLower().StartsWith("url(") && value.EndsWith(")"));
        }

        /// <summary>
        /// Expects text accepted by isUrl. Cuts off "url(" and ")", trims, then strips one pair of
        /// matching quotes. Example: "url( 'a.png' )" gives "'a.png'" after trimming, then "a.png".
        /// A lone opening quote with no matching close is kept.
        /// </summary>
        private static string getUrl(string value)
        {
            string result = value.Substring(4);
            result = result.Substring(0, result.Length - 1).Trim(); //remove first 4 and last characters
            if (!String.IsNullOrEmpty(result))
            {
                char firstChar = result[0];
                if (firstChar == '\'' || firstChar == '"') //remove surroundings chars
                {
                    char specialChar = firstChar;
                    if (result.EndsWith("" + specialChar))
                    {
                        result = result.Substring(1, result.Length - 2);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Accepts the horizontal keywords, whole-number percentages and whole numbers with or
        /// without "px"; "center" is accepted by both this and isYPosition.
        /// </summary>
        private static bool isXPosition(string value)
        {
            string lowerValue = value.ToLower();
            if (lowerValue == "left" || lowerValue == "center" || lowerValue == "right")
                return true;
            if (isPercentValue(lowerValue))
                return true;
            if (isPixelValue(lowerValue))
                return true;
            return false;
        }

        private static bool isYPosition(string value)
        {
            string lowerValue = value.ToLower();
            if (lowerValue == "top" || lowerValue == "center" || lowerValue == "bottom")
                return true;
            if (isPercentValue(lowerValue))
                return true;
            if (isPixelValue(lowerValue))
                return true;
            return false;
        }

        /// <summary>
        /// Only whole numbers count: "50%" passes and "12.5%" fails.
        /// </summary>
        private static bool isPercentValue(string value)
        {
            if (value.EndsWith("%"))
            {
                string copy = value.Substring(0, value.Length - 1);
                int num = 0;
                if (Int32.TryParse(copy, out num))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The "px" suffix is optional, so a bare "10" passes, while a decimal such as "1.5px"
        /// fails the integer parse.
        /// </summary>
        private static bool isPixelValue(string value)
        {
            string copy = value;

            if (value.EndsWith("px"))
            {
                copy = copy.Substring(0, copy.Length - 2);
            }
            copy = copy.Trim();
            int num = 0;
            if (Int32.TryParse(copy, out num))
                return true;
            else
                return false;
        }

        private static bool isAttachment(string value)
        {
            string lowerValue = value.ToLower();
            if (lowerValue == "scroll" || lowerValue == "fixed" || lowerValue == "inherit")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Unknown text gives scroll, the same result as "scroll" itself; isAttachment is the check
        /// that tells the two apart.
        /// </summary>
        public static BackgroundElement.AttachmentEnum attachmentFromString(string value)
        {
            string lowerParam = value.ToLower();
            if (lowerParam == "scroll") return AttachmentEnum.scroll;
            else if (lowerParam == "fixed") return AttachmentEnum.fixed_;
            else if (lowerParam == "inherit") return AttachmentEnum.inherit;
            else return AttachmentEnum.scroll;
        }

        private static bool isRepeat(string value)
        {
            string lowerValue = value.ToLower();
            if (lowerValue == "repeat" || lowerValue == "repeat-x" || lowerValue == "repeat-y" || lowerValue == "no-repeat" || lowerValue == "inherit")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Matching is case-insensitive, and unknown text gives repeat. "inherit" is accepted both
        /// here and by isAttachment.
        /// </summary>
        public static BackgroundElement.RepeatEnum repeatFromString(string value)
        {
            string lowerParam = value.ToLower();
            if (lowerParam == "repeat") return RepeatEnum.repeat;
            else if (lowerParam == "repeat-x") return RepeatEnum.repeatX;
            else if (lowerParam == "repeat-y") return RepeatEnum.repeatY;
            else if (lowerParam == "no-repeat") return RepeatEnum.norepeat;
            else if (lowerParam == "inherit") return RepeatEnum.inherit;
            else return RepeatEnum.repeat;
        }

        /// <summary>
        /// return true if url was altered by command evaluation
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        internal Boolean UpdateUrlByCommand(CssUpdateCommand command)
        {
            // The command name is matched case-insensitively. The method returns true for either
            // recognised command whether or not any URL actually changed, and false for any other
            // name.
            switch (command.CommandName.ToLower())
            {
                case "replaceurl":
                    // With array parameters, each layer's URL goes through Replace, which applies
                    // only the first pair that matches. The scalar branch replaces every
                    // occurrence of its single search text.
                    if (command.isParamArray("search"))
                    {
                        string[] search = command.GetArrayParam("search");
                        String[] replaceWith = command.GetArrayParam("replacewith");
                        foreach (BackgroundCssLayerValue layer in layerValues)
                        {
                            BackgroundCssLayerValue l = layer;
                            l.ImageUrl = Replace(l.ImageUrl, search, replaceWith);
                        }
                    }
                    else
                    {
                        string search = command.GetSParam("search");
                        string replaceWith = command.GetSParam("replaceWith");

                        foreach (BackgroundCssLayerValue layer in layerValues)
                        {
                            BackgroundCssLayerValue l = layer;
                            // A layer without an image URL (only a colour or gradient) stays unchanged.
                            if (!String.IsNullOrEmpty(l.ImageUrl))
                                l.ImageUrl = l.ImageUrl.Replace(search, replaceWith);
                        }
                    }
                    return true;

                case "addprefixtourl":
                    // Example: prefix "img/" turns "a.png" into "img/a.png", while "img/a.png" and
                    // any https: URL are left as they are.
                    string prefix = command.GetSParam("prefix");
                    foreach (BackgroundCssLayerValue l in layerValues)
                    {
                        BackgroundCssLayerValue layer = l;
                        // The prefix is skipped for empty URLs, for URLs that already start with
                        // it, and for data:, http: and https: URLs.
                        if (!String.IsNullOrEmpty(layer.ImageUrl) && !layer.ImageUrl.StartsWith(prefix) && !layer.ImageUrl.StartsWith("data:") && !layer.ImageUrl.StartsWith("http:") && !layer.ImageUrl.StartsWith("https:"))
                            layer.ImageUrl = prefix + layer.ImageUrl;
                    }
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Tries the pairs in order and stops at the first search text found in the URL, replacing
        /// all occurrences of it. Entries past the length of the shorter array are ignored.
        /// Example: searches ["a","b"] applied to "ab" give replaceWiths[0] + "b". Null or empty
        /// text is returned unchanged.
        /// </summary>
        private static string Replace(string text, string[] searches, string[] replaceWiths)
        {
            if (String.IsNullOrEmpty(text))
                return text;

            int count = Math.Min(searches.Length, replaceWiths.Length);
            for (int i = 0; i < count; i++)
            {
                string search = searches[i];
                string replaceWith = replaceWiths[i];
                if (text.Contains(search))
                    return text.Replace(search, replaceWith);
            }
            return text;
        }
    }
}
