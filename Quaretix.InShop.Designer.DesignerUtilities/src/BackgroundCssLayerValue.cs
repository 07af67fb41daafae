/*
 * Represents one layer of a CSS background shorthand as separate parts: colour, image URL, repeat,
 * position, attachment and leftover tokens such as a gradient or none. Assigning RawValue resets
 * every part and sorts the tokens of the new text into them. Reading RawValue or calling Evaluate
 * joins the parts back in a fixed order, with the colour first and only on the lowest layer.
 * EqualsValue compares two layers part by part, filling in CSS defaults. UpdateUrlByCommand
 * rewrites the image URL in place, so later reads of RawValue show the new path.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
    /// <summary>
    /// Jedna vrstva pozadia, predstavuje vrstva1, vrstva2, vrstva3
    /// </summary>
    public class BackgroundCssLayerValue:BaseCssValue
    {
        #region Public properties

        /// <summary>
        /// Starts as true. When false, the colour is left out of RawValue and Evaluate, and
        /// EqualsValue does not compare it. This matches the CSS rule that only the final layer of
        /// a multi-layer background may carry a colour.
        /// </summary>
        public bool IsLowest
        {
            get { return isLowest; }
            set { isLowest = value; }
        }

        /// <summary>
        /// Farba pozadia 
        /// </summary>
        public string ColorValue
        {
            get
            {
                return (colorValue);
            }
            set
            {
                colorValue = value;
            }
        }

        /// <summary>
        /// URL obrazka
        /// </summary>
        public string ImageUrl
        {
            get
            {
                return imageUrl;
            }
            set
            {
                imageUrl = value;
            }
        }

        /// <summary>
        /// Iná hodnota - napr. defaltná: none
        /// </summary>
        public string OtherValue
        {
            get
            {
                return otherValue;
            }
            set
            {
                otherValue = value;
            }
        }

        /// <summary>
        /// Opakovanie pozadia (iba pre obrázok pozadia)
        /// </summary>
        public BackgroundElement.RepeatEnum Repeat
        {
            get
            {
                return (repeat);
            }
            set
            {
                repeat = value;
            }
        }

        /// <summary>
        /// Pozícia prvého políčka (iba pre obrázok pozadia)
        /// </summary>
        public string Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }

        /// <summary>
        /// Pripojenie obrázka pozadia 
        /// </summary>
        public BackgroundElement.AttachmentEnum Attachment
        {
            get
            {
                return attachment;
            }
            set
            {
                attachment = value;
            }
        }

        /// <summary>
        /// Surová hodnota na záis CSS
        /// </summary>
        public override string RawValue
        {
            get
            {
                return (getRawValue());
            }
            set
            {
                // The text is parsed, not stored. Reading it back rebuilds it through getRawValue,
                // so spacing, quotes and token order can differ from what was assigned. For
                // example, assigning url(a.png) red on the lowest layer reads back starting with
                // red url('a.png').
                splitValues(value);
            }
        }

        #endregion

        #region Private variables

        private string colorValue;
        private string imageUrl;
        /// <summary>
        /// Starts as an empty string rather than null so appendValue can grow it token by token;
        /// splitValues resets it the same way.
        /// </summary>
        private string otherValue = String.Empty;
        private string position;
        private BackgroundElement.RepeatEnum repeat;
        private BackgroundElement.AttachmentEnum attachment;
        private bool isLowest = true;
        #endregion

        #region Public static methods

        /// <summary>
        /// Vráti ID obrázka daného pozadia.
        /// Používa sa pri integrácii s backdropom.
        /// </summary>
        /// <param name="rawValue"></param>
        /// <returns>ID obrázka</returns>
        public static string getImageId(string rawValue)
        {
            string value =rawValue;

            string imageId=string.Empty;
            // Only a value that ends with a closing comment marker is searched. The marker text is
            // found in any letter case, but the id is cut from the original text, so the id keeps
            // its case. Because pos must be greater than 0, a comment at the very start of the
            // value is ignored.
            if (value != null)
            {
                if (value.EndsWith("*/"))
                {
                    int pos=value.ToLower().IndexOf("/* imageid:");
                    if (pos > 0)
                    {
                        imageId=value.Substring(pos + 11);
                        imageId = imageId.Substring(0, imageId.Length - 2).Trim();
                    }
                }
            }
            return (imageId);
        }
      
        #endregion

        #region Private methods

        /// <summary>
        /// Pripojenie hodnoty
        /// </summary>
        /// <param name="values"></param>
        /// <param name="value"></param>
        private string appendValue(string values, string value)
        {
            string items=values;
            if (String.IsNullOrEmpty(items))
                items=String.Empty;
            // Null and empty are treated alike, so a space goes in only between two non-empty
            // parts. For example, ("red", null) stays red and ("red", "url('a.png')") becomes red
            // url('a.png').
            if (!String.IsNullOrEmpty(items) && !String.IsNullOrEmpty(value))
                items += " ";
            items += value;
            return(items);
        }

        /// <summary>
        /// Prevod opakovania na CSS
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string repeatToString(BackgroundElement.RepeatEnum value)
        {
            // Any value outside the five listed members falls back to repeat. repeatFromString
            // uses the same fallback for unknown text, so the two stay inverse for the listed
            // values.
            switch (value)
            {
                case BackgroundElement.RepeatEnum.repeat:
                  return ("repeat");
                case BackgroundElement.RepeatEnum.repeatX:
                    return ("repeat-x");
                case BackgroundElement.RepeatEnum.repeatY:
                    return ("repeat-y");
                case BackgroundElement.RepeatEnum.norepeat:
                    return ("no-repeat");
                case BackgroundElement.RepeatEnum.inherit:
                    return ("inherit");
            }
            return ("repeat");
        }

        /// <summary>
        /// Prevod pripojenia obrázka na CSS
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string attachmentToString(BackgroundElement.AttachmentEnum value)
        {
            // Values outside the three listed members fall back to scroll, matching the fallback
            // in attachmentFromString; fixed_ is written as the CSS keyword fixed.
            switch (value)
            {
                case BackgroundElement.AttachmentEnum.scroll:
                    return ("scroll");
                case BackgroundElement.AttachmentEnum.fixed_:
                    return ("fixed");
                case BackgroundElement.AttachmentEnum.inherit:
                    return ("inherit");
            }
            return("scroll");
        }

        /// <summary>
        /// Prevod URL obrázka na CSS
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string urlToString(string url)
        {
            // Wraps the URL in single quotes. A null or empty URL gives an empty string, which
            // appendValue then skips, so no stray space appears.
            if (!String.IsNullOrEmpty(url))
            {
                return ("url('" + url + "')");
            }
            return(String.Empty);
        }
        
        /// <summary>
        /// Načítanie surovej hodnoty 
        /// </summary>
        /// <returns></returns>
        private string getRawValue()
        {
            string values=String.Empty;
            // Only the lowest layer writes its colour, and the colour comes first.
            if (isLowest)
                values=appendValue(values, colorValue);
            values = appendValue(values, urlToString(imageUrl));
            // Repeat, position and attachment are written only when there is an image, and the
            // leftover tokens are then dropped. Without an image, the leftovers (for example a
            // gradient) are written instead. Example: red, a.png, norepeat, position left top and
            // scroll give red url('a.png') no-repeat left top scroll.
            if (!String.IsNullOrEmpty(imageUrl))
            {
                values = appendValue(values, repeatToString(repeat));
                values = appendValue(values, position);
                values = appendValue(values, attachmentToString(attachment));
            }
            else
                values=appendValue(values, otherValue);
            return (values);
        }

        public override string Evaluate(Dictionary<string, CssVariable> variables)
        {
            // Builds the same text as getRawValue in the same order, but the colour first goes
            // through ColorCssValue.Evaluate with the given variables. A change to the part order
            // in one of these methods must be copied to the other to keep them aligned.
            ColorCssValue color = new ColorCssValue(colorValue);
            string colorStr = color.Evaluate(variables);

            string values = string.Empty;
            if (isLowest)
                values = appendValue(values, colorStr);
            values = appendValue(values, urlToString(imageUrl));
            if (!String.IsNullOrEmpty(imageUrl))
            {
                values = appendValue(values, repeatToString(repeat));
                values = appendValue(values, position);
                values = appendValue(values, attachmentToString(attachment));
            }
            else
                values = appendValue(values, otherValue);
            return (values);
        }

        /// <summary>
        /// rozdelenie riadku na hodnoty
        /// </summary>
        /// <param name="line"></param>
        private void splitValues(string line)
        {
            string[] values = BaseElement.splitLine(line);
            // Every part is reset before parsing, so values from an earlier RawValue do not
            // survive a new assignment.
            colorValue = null;
            imageUrl = null;
            otherValue = String.Empty;
            position = null;
            repeat = default(BackgroundElement.RepeatEnum);
            attachment = default(BackgroundElement.AttachmentEnum);
            bool gotXPosition = false;
            string xPosition=string.Empty;
            // Each token goes to the first category it matches, in this order: colour, URL,
            // horizontal position, vertical position (only while a horizontal one is pending),
            // repeat, attachment, and otherwise the leftovers. A later token of the same category
            // overwrites the earlier one, except leftovers, which are joined with spaces.
            for (int i=0; i < values.Length; i++)
            {
                string value = values[i];
                if (ColorCssValue.isColor(value))
                    ColorValue = value;
                else
                    if (isUrl(value))
                    {
                        ImageUrl = getUrl(value);
                    }
                    else
                        if (!gotXPosition && isXPosition(value))
                        {
                            gotXPosition = true;
                            xPosition = value;
                            Position = value;
                        }
                        else
                            if (gotXPosition && isYPosition(value))
                            {
                               // Example: 10px 20% gives Position "10px 20%". The pending flag is
                               // then cleared, so a third length starts a new horizontal position
                               // and overwrites Position.
                               Position = xPosition + " " + value;
                               gotXPosition = false; 
                               xPosition=string.Empty;
                            }
                            else
                                if (isRepeat(value))
                                {
                                    repeat = repeatFromString(value);
                                    gotXPosition = false;
                                }
                                else
                                    if (isAttachment(value))
                                    {
                                        attachment = attachmentFromString(value);
                                        gotXPosition = false;
                                    }
                                    else
                                    {
                                        otherValue = appendValue(otherValue, value);
                                    }
            }
        }

        #endregion

        #region Public methods

        public override bool EqualsValue(BaseElement obj)
        {
            // Compares URLs case-sensitively.
            return (EqualsValue(obj, true));
        }


        private static string ensureDefPosition(string value)
        {
            // An unset position compares equal to an explicit left top, the CSS starting position.
            if (String.IsNullOrEmpty(value))
                return ("left top");
            return (value);
        }

        private string ensureColor(string colorValue)
        {
            // A missing colour compares equal to transparent.
            if (String.IsNullOrEmpty(colorValue))
                return("transparent");
            return (colorValue);
        }

        /// <summary>
        /// Porovnanie hodnoty 
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="urlCaseSensitive"></param>
        /// <returns></returns>
        public override bool EqualsValue(BaseElement obj, bool urlCaseSensitive)
        {
            // Identical raw text is a quick match. Otherwise the parts are compared one by one
            // using the defaults above, so url(a.png) and url('a.png') left top on the lowest
            // layer count as equal.
            BackgroundCssLayerValue o=obj as BackgroundCssLayerValue;
            if (o == null)
                return (false);
            else
                if (this.RawValue == o.RawValue)
                    return (true);
                else
                {
                    try
                    {
                    // Only this layer's isLowest decides whether colours are compared; the other
                    // layer's flag is not read.
                    if (isLowest)
                    {
                        ColorCssValue thisColor = new ColorCssValue(ensureColor(colorValue));
                        ColorCssValue thatColor = new ColorCssValue(ensureColor(o.ColorValue));
                        if (!thisColor.EqualsValue(thatColor))
                        {
                            return (false);
                        }
                    }

                    if (attachment != o.attachment
                        || ensureDefPosition(position) != ensureDefPosition(o.position)
                        || repeat != o.repeat)
                        return (false);

                    // If either layer has leftovers, both layers' leftovers are parsed as
                    // gradients, even when one side is empty, and they must match.
                    if (!String.IsNullOrEmpty(this.OtherValue) || !string.IsNullOrEmpty(o.OtherValue))
                    {
                        GradientCssValue thisGradient = new GradientCssValue(otherValue);
                        GradientCssValue thatGradient = new GradientCssValue(o.OtherValue);
                        if (!thisGradient.EqualsValue(thatGradient))
                            return (false);
                    }

                    if (String.IsNullOrEmpty(this.imageUrl)
                        && String.IsNullOrEmpty(o.imageUrl))
                        return (true);

                    // With urlCaseSensitive false, URLs that differ only in letter case count as
                    // equal. Otherwise the exact comparison below decides, and a null URL against
                    // a non-empty one is unequal.
                    if (!urlCaseSensitive && this.imageUrl != null && o.imageUrl != null)
                        if (this.imageUrl.ToLower() == o.imageUrl.ToLower())
                           return (true);

                    if (this.imageUrl != o.imageUrl)
                        return (false);

                    return (true);
                    }
                    catch (Exception)
                    {
                        // Any exception while building or comparing the colour and gradient parts
                        // makes the layers count as different instead of reaching the caller.
                        return (false);
                    }
                }
        }

        private bool isUrl(string value)
        {
            // The url( prefix is matched in any letter case, and the closing bracket must be the
            // last character.
            return (value.ToLower().StartsWith("url(")
                       && value.EndsWith(")"));
        }

        private string getUrl(string value)
        {
            // Example: url( 'img/a.png' ) loses the first four characters and the last one, giving
            // " 'img/a.png' ". Trimming gives 'img/a.png', and because it starts and ends with the
            // same quote, both quotes are stripped, leaving img/a.png. Mismatched quotes are left
            // in place.
            string url = value.Substring(4);
            url = url.Substring(0, url.Length - 1).Trim();

            if (!String.IsNullOrEmpty(url))
            {
                char c1 = url[0];
                if (c1 == '\'' || c1 == '"')
                {
                    char c=c1;
                    if (url.EndsWith(c+""))
                    {
                        url = url.Substring(1, url.Length - 2);
                    }
                }
            }
            return (url);
        }

        private bool isXPosition(string value)
        {
            // Accepts left, center and right, whole-number percentages, and whole numbers with or
            // without px. Other units such as em are not positions, so they become leftovers.
            string valueLow=value.ToLower();
            if (valueLow == "left" || valueLow == "center" || valueLow == "right")
                return (true);
            else
             if (isPercentValue(valueLow))
             {
                 return (true); 
             }
             else
                if (isPixelValue(valueLow))
                {
                    return (true);
                }
                else
                    return (false);
        }

        private bool isYPosition(string value)
        {
            // Works like isXPosition but with top, center and bottom as the keywords, so any
            // accepted number can serve as either axis.
            string valueLow = value.ToLower();
            if (valueLow == "top" || valueLow == "center" || valueLow == "bottom")
                return (true);
            else
                if (isPercentValue(valueLow))
                {
                    return (true);
                }
                else
                    if (isPixelValue(valueLow))
                    {
                        return (true);
                    }
                    else
                        return (false);
        }

        /// <summary>
        /// Overý položku, ktorá predstavuje percentuálnu šírku
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool isPercentValue(string value)
        {
            // Only whole numbers parse, so 50% passes and 12.5% does not.
            if (value.EndsWith("%"))
            {
                string percent=value.Substring(0,value.Length-1);
                int n = 0;
                if (int.TryParse(percent, out n))
                    return (true);
            }
            return (false);
        }

        /// <summary>
        /// Testuje Či hodnota predstavuje pixelovú šírku
        /// </summary>
        /// <param name="value"></param>
        /// <returns> True ak ide o pixelovú hodnotu</returns>
        private bool isPixelValue(string value)
        {
            string numberText=value;
            // The px suffix is optional, so a bare integer such as 0 also counts. 1.5px fails
            // because int.TryParse rejects decimals.
            if (value.EndsWith("px"))
            {
                numberText = numberText.Substring(0, numberText.Length - 2);
            }
            numberText = numberText.Trim();

            int n = 0;
            if (int.TryParse(numberText, out n))
                return (true);
            else
                return (false);
        }

        private bool isAttachment(string value)
        {
            // inherit is listed here too, but splitValues tests isRepeat first, so there this
            // check only picks up scroll and fixed.
            string valueLow=value.ToLower();
            if (valueLow == "scroll" || valueLow == "fixed" || valueLow == "inherit")
            {
                return (true);
            }
            else
            {
                return (false);
            }
        }

        public static BackgroundElement.AttachmentEnum attachmentFromString(string value)
        {
            // Matches in any letter case; unknown text falls back to scroll.
            string valueLow = value.ToLower();
            if (valueLow == "scroll")
                return (BackgroundElement.AttachmentEnum.scroll);
            else
                if (valueLow == "fixed")
                    return (BackgroundElement.AttachmentEnum.fixed_);
                else
                    if (valueLow == "inherit")
                        return (BackgroundElement.AttachmentEnum.inherit);
                    else
                        return (BackgroundElement.AttachmentEnum.scroll);
        }


        private bool isRepeat(string value)
        {
            string valueLow = value.ToLower();
            if (valueLow == "repeat"
                || valueLow == "repeat-x"
                || valueLow == "repeat-y"
                || valueLow == "no-repeat"
                || valueLow == "inherit")
            {
                return (true);
            }
            else
            {
                return (false);
            }
        }

        public static BackgroundElement.RepeatEnum repeatFromString(string value)
        {
            // Matches in any letter case; unknown text falls back to repeat.
            string valueLow = value.ToLower();
            if (valueLow == "repeat")
                return (BackgroundElement.RepeatEnum.repeat);
            else
                if (valueLow == "repeat-x")
                    return (BackgroundElement.RepeatEnum.repeatX);
                else
                    if (valueLow == "repeat-y")
                        return (BackgroundElement.RepeatEnum.repeatY);
                    else
                        if (valueLow == "no-repeat")
                            return (BackgroundElement.RepeatEnum.norepeat);
                        else
                            if (valueLow == "inherit")
                                return (BackgroundElement.RepeatEnum.inherit);
                            else
                                return (BackgroundElement.RepeatEnum.repeat);
        }

        /// <summary>
        /// Vykoná pokyn na zmenu URL obrázka pozadia
        /// </summary>
        /// <param name="command"></param>
        /// <returns>
        /// True ak bol nájdený a vykonaný vybraný pokyn na zmenu cesty
        /// </returns>
        internal bool UpdateUrlByCommand(CssUpdateCommand command)
        {
            // The command name matches in any letter case. Each known command returns true even
            // when the URL did not change, and only an unknown name returns false.
            switch (command.CommandName.ToLower())
            {
                case "replaceurl":
                    // Array parameters go through Replace, which applies only the first search
                    // text it finds. A single parameter replaces every occurrence of its search
                    // text.
                    if (command.isParamArray("search"))
                    {
                        string[] searches = command.GetArrayParam("search");
                        string[] replaceWiths = command.GetArrayParam("replacewith");
                        this.ImageUrl=Replace(this.imageUrl, searches, replaceWiths);
                    }
                    else
                    {
                        string search = command.GetSParam("search");
                        string replaceWith = command.GetSParam("replaceWith");
                        // A layer without an image URL (only a colour or gradient) stays unchanged.
                        if (!string.IsNullOrEmpty(this.imageUrl))
                            this.ImageUrl = this.imageUrl.Replace(search, replaceWith);
                    }
                    return(true);
                case "addprefixtourl":
                    string prefix = command.GetSParam("prefix");
                    // The prefix is not added for layers without an image, for URLs that already
                    // start with it, or for data:, http: and https: URLs; these checks are
                    // case-sensitive. Example: prefix ../ turns img/a.png into ../img/a.png.
                    if (string.IsNullOrEmpty(this.imageUrl) ||
                        this.imageUrl.StartsWith(prefix) ||
                        this.imageUrl.StartsWith("data:") ||
                        this.imageUrl.StartsWith("http:") ||
                        this.imageUrl.StartsWith("https:"))
                    {

                    }
                    else
                    {
                        this.ImageUrl = prefix + this.imageUrl;
                    }
                    return(true);
            }
            return(false);
        }

        private static string Replace(string text, string[] searches, string[] replaceWiths)
        {
            // Search and replace texts are paired by index, and any extra items in the longer
            // array are ignored. A layer without an image URL is returned unchanged.
            if (string.IsNullOrEmpty(text))
                return (text);
            for (int i = 0; i < Math.Min(searches.Length, replaceWiths.Length); i++)
            {
                string search = searches[i];
                string replaceWith = replaceWiths[i];

                // Only the first pair whose search text occurs is applied, replacing all of its
                // occurrences, and later pairs are not tried. With searches a/ and b/, the text
                // a/b/x.png has only a/ replaced.
                if (text.Contains(search))
                    return (text.Replace(search, replaceWith));
            }
            return (text);
        }

        #endregion
    }
}
