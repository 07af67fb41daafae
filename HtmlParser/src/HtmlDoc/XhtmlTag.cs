/*
 * Rewrites parsed HtmlTag objects in place, replacing presentational HTML with XHTML and CSS
 * equivalents. Old formatting tags are renamed through three parallel lookup arrays, and font's
 * face, size, color and bgcolor become a style value. Deprecated per-tag attributes are either
 * dropped or moved into the inline style through addToInlineStyle, depending on useInlineStyle.
 * Other helpers copy width and height from the style back into attributes and turn a span styled
 * only as bold into strong.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    static class XhtmlTag
    {
        /// <summary>
        /// The three arrays are parallel: index i of oldFormattingTags maps to newFormattingTags[i]
        /// and newFormattingAttrs[i], so "u" at index 2 becomes a span with an underline style. All
        /// three must keep the same length and order.
        /// </summary>
        static string[] oldFormattingTags = { "i", "b", "u", "font", "dir", "menu", "center", "s", "strike", "nobr" };
        static string[] newFormattingTags = { "em", "strong", "span", "span", "ul", "ul", "p", "span", "span", "span" };
        /// <summary>
        /// For font, ReplaceOldFormattingTags overwrites this value with one built from the tag's
        /// own attributes.
        /// </summary>
        static Attribute[] newFormattingAttrs = {null, null, new Attribute("style", "text-decoration: underline"),
                                    new Attribute("style", "fontattrs"), null, null,
                                    new Attribute("style", "text-align: center"), new Attribute("style", "text-decoration: line-through"),
                                    new Attribute("style", "text-decoration: line-through"),
                                    new Attribute("style", "white-space: nowrap")};
        

        /// <summary>
        /// Looks up the lower-cased name. On a match it outputs the new name and a fresh copy of
        /// the style attribute, or null when the entry has none; on no match newTagName stays the
        /// original name. The copy matters because the caller overwrites newAttr.value for font,
        /// which would otherwise change the shared static entry.
        /// </summary>
        internal static bool isOldFormattingTag(string tagName, out string newTagName, out Attribute newAttr)
        {
            int index = Functions.IndexInArray(oldFormattingTags, tagName.ToLower());
            newTagName = tagName;
            newAttr = null;
            if (index != -1)
            {
                newTagName = newFormattingTags[index];
                if (newFormattingAttrs[index] != null)
                {
                    newAttr = new Attribute(newFormattingAttrs[index].name, newFormattingAttrs[index].value);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Joins the font attributes in the fixed order face, size, color, bgcolor with "; ",
        /// skipping empty ones. For example, face="Arial" size="5" gives "font-family: Arial;
        /// font-size: large", and no attributes give an empty string.
        /// </summary>
        internal static string FontAttributesToStyle(HtmlTag tag)
        {
            string face = tag.getAttribute("face");
            string color = tag.getAttribute("color");
            string size = tag.getAttribute("size");
            string bgColor = tag.getAttribute("bgcolor");
            string style = string.Empty;
            if (!string.IsNullOrEmpty(face))
            {
                if (!string.IsNullOrEmpty(style))
                    style += "; ";
                style += "font-family: " + face;
            }
            if (!string.IsNullOrEmpty(size))
            {
                if (!string.IsNullOrEmpty(style))
                    style += "; ";
                style += "font-size: " + FontSizeToStyle(size);
            }
            if (!string.IsNullOrEmpty(color))
            { 
                if (!string.IsNullOrEmpty(style))
                    style += "; ";
                style += "color: " + color;
            }
            if (!string.IsNullOrEmpty(bgColor))
            {
                if (!string.IsNullOrEmpty(style))
                    style += "; ";
                style += "background-color: " + bgColor;
            }
            return style;
        }

        /// <summary>
        /// Maps the 1 to 7 scale to CSS keywords; any other value, such as "+1" or "12px", passes
        /// through unchanged.
        /// </summary>
        private static string FontSizeToStyle(string fontSize)
        {
            switch (fontSize)
            {
                case "1":
                    return "xx-small";
                case "2":
                    return "x-small";
                case "3":
                    return "small";
                case "4":
                    return "medium";
                case "5":
                    return "large";
                case "6":
                    return "x-large";
                case "7":
                    return "xx-large";
                default:
                    return fontSize;
            }
        }

        internal static void RemoveFontAttributes(AttributeList attributes)
        {
            if (attributes.ContainsKey("face")) attributes.Remove("face");
            if (attributes.ContainsKey("size")) attributes.Remove("size");
            if (attributes.ContainsKey("color")) attributes.Remove("color");
            if (attributes.ContainsKey("bgcolor")) attributes.Remove("bgcolor");
        }

        /// <summary>
        /// Order matters here: the font style is built before RemoveFontAttributes deletes face,
        /// size, color and bgcolor. That removal runs for every replaced tag that carries a new
        /// attribute, not only for font.
        /// </summary>
        internal static void ReplaceOldFormattingTags(HtmlTag tag)
        {
            Attribute newAttr;  string newTagName;
            if (isOldFormattingTag(tag.name, out newTagName, out newAttr))
            {
                
                if (newAttr != null)
                {
                    if (tag.attributes == null)
                        tag.attributes = new AttributeList();

                    // atribut style is tady propsany, pokud je jiz nalezen, pak do nej dat pridem
                    if (tag.name.ToLower() == "font")
                    {
                        newAttr.value = FontAttributesToStyle(tag);
                    }    
                    
                    // An attribute already present under the same name is kept, and the new style
                    // is not added alongside it.
                    if(!tag.attributes.ContainsKey(newAttr.name)) 
                        tag.attributes.Add(newAttr.name, newAttr);
                    // odstran definici
                    RemoveFontAttributes(tag.attributes);
                }
               
                // assignTagDef runs after the rename, so it works from the new name.
                tag.name = newTagName;
                tag.assignTagDef();
            }
        }

        /// <summary>
        /// Lookups in both arrays lower-case the tag name first, so matching ignores case.
        /// </summary>
        static string[] invalidTags = {"basefont", "isindex", "menu", "noframes", "center", "dir", "font", "i", "s", "strike", "u"};
        static string[] tagsWithInvalidChildren = {"basefont" ,"isindex", "menu", "noframes"};

        internal static bool isInvalidTag(HtmlTag tag)
        {
            int pos = Functions.IndexInArray(invalidTags, tag.name.ToLower());
            return pos >= 0;
        }

        /// <summary>
        /// Returns false for basefont, isindex, menu and noframes, and true for every other name.
        /// </summary>
        internal static bool ChildrenOfTagAreAllowed(HtmlTag tag)
        {
            int pos = Functions.IndexInArray(tagsWithInvalidChildren, tag.name.ToLower());
            return pos == -1;
        }

        /// <summary>
        /// tag.attributes must not be null here, because ContainsKey is called on it directly.
        /// </summary>
        internal static void RemoveBorder(HtmlTag tag, bool useInlineStyle)
        {
            // border needs to be converted if
            // <table border="v"> to <table border="" style="border:v;">
            // <tr border="v" style="s"> to <tr border="" style="border:v; s">
            // <td border="V" style="s"> if useInlineStyle is <td border="" style="border:V; s">
            // <td border="V" style="s"> if not useInlineStyle is <td border="" style="s">
            // new Attribute("border", border) => new Attribute("border", "") + new Style("border", border)

            if (tag.attributes.ContainsKey("border"))
            {
                string border = tag.getAttribute("border");
                tag.attributes.Remove("border");
                // The border attribute is removed in every case. With inline style on, a non-empty
                // value becomes "Npx solid", so border="1" gives border: 1px solid.
                if (useInlineStyle && !string.IsNullOrEmpty(border))
                {
                    string style = tag.getAttribute("style");
                    tag.addToInlineStyle("border", border + "px solid", false);
                }
                
            }

        }

        /// <summary>
        /// Removes the named attribute when present; tag.attributes must not be null.
        /// </summary>
        internal static void RemoveAttribute(HtmlTag tag, string name)
        {
            if (tag.attributes.ContainsKey(name))
            {
                string oldvalue = tag.getAttribute(name);
                tag.attributes.Remove(name);
            }
        }

        internal static void SetWidthHeightAttributesByStyle(HtmlTag tag)
        {
            if (tag.attributes.ContainsKey("style"))
            {
                Attribute styleAttr = tag.attributes["style"];
                setAttributeByStyle(tag, styleAttr, "width", "width");
                setAttributeByStyle(tag, styleAttr, "height", "height");
            }
        }

        /// <summary>
        /// Reads one property through StyleRule and strips a trailing "px", so "width: 120px" gives
        /// width="120" while "50%" is kept as it is. An existing attribute of the same name is
        /// never overwritten.
        /// </summary>
        private static void setAttributeByStyle(HtmlTag tag, Attribute styleAttr, string attrName, string styleAttrName)
        {
            // parsuj syle
            StyleRule rule = new StyleRule(styleAttr.value);
            string styleValue = rule.getAttribute(styleAttrName);
            if (!string.IsNullOrEmpty(styleValue))
            {
                if (styleValue.EndsWith("px"))
                {
                    styleValue = styleValue.Substring(0, styleValue.Length - 2);
                }
            }
            if (!string.IsNullOrEmpty(styleValue) && !tag.attributes.ContainsKey(attrName))
            {
                tag.attributes.Add(attrName, new Attribute(attrName, styleValue));
            }
        }

        /// <summary>
        /// Moves align into text-align, or only drops it when useInlineStyle is false.
        /// </summary>
        internal static void RemoveAlign(HtmlTag tag, bool useInlineStyle)
        {
            // align is converted if
            // <img align="1"> => <img style="text-align:1;">
            // <table align="2"> => <table style="text-align:2;">
            string attrName = "align";
            string styleAttrName = "text-align";
            moveAttributeToInlineStyle(tag, useInlineStyle, attrName, styleAttrName);
    
        }

        /// <summary>
        /// Dispatches on the tag definition's name rather than on tag.name; tags not listed are
        /// left untouched.
        /// </summary>
        internal static void RemoveInvalidAttributes(HtmlTag tag, bool useInlineStyle)
        {
            switch (tag.tagDef.name)
            { 
                case "body":
                    // remove alink, vlink, link                    
                    RemoveAttribute(tag, "alink");
                    RemoveAttribute(tag, "vlink");
                    RemoveAttribute(tag, "link");
                    break;
                case "table":
                    // bgcolor
                    moveAttributeToInlineStyle(tag, useInlineStyle, "bgcolor", "background-color");
                    break;
                case "td":
                case "th":
                    // bgcolor
                    moveAttributeToInlineStyle(tag, useInlineStyle, "bgcolor", "background-color");
                    // nowrap
                    moveNowrapToInlineStyle(tag, useInlineStyle);
                    break;
                case "tr":
                    // bgcolor
                    moveAttributeToInlineStyle(tag, useInlineStyle, "bgcolor", "background-color");
                    break;
                case "li":
                    moveAttributeToInlineStyle(tag, useInlineStyle, "type", "list-style-type");
                    RemoveAttribute(tag, "value");
                    break;
                case "object":
                    // Object borders become "value solid" through ConvertAttrValueToStyle, without
                    // the px unit that RemoveBorder adds.
                    moveAttributeToInlineStyle(tag, useInlineStyle, "border", "border");
                    break;
                case "ol":
                case "ul":
                    RemoveAttribute(tag, "start");
                    moveAttributeToInlineStyle(tag, useInlineStyle, "type", "list-style-type");
                    break;
                case "br":
                    moveAttributeToInlineStyle(tag, useInlineStyle, "clear", "clear");
                    break;
                case "script":
                    RemoveAttribute(tag, "language");
                    break;
                case "hr":
                    moveAttributeToInlineStyle(tag, useInlineStyle, "noshade", "noshade");
                    break;
                case "form":
                    RemoveAttribute(tag, "name");
                    break;
            }
        }

        /// <summary>
        /// Shared by most cases above. The attribute is removed whenever present, and only with
        /// useInlineStyle and a non-empty value is it converted and written to the inline style.
        /// </summary>
        private static void moveAttributeToInlineStyle(HtmlTag tag, bool useInlineStyle, string attrName, string styleAttrName)
        {
            if (tag.attributes != null)
            {
                if (tag.attributes.ContainsKey(attrName))
                {
                    string oldvalue = tag.getAttribute(attrName);
                    tag.attributes.Remove(attrName);
                    if (useInlineStyle && !string.IsNullOrEmpty(oldvalue))
                    {
                        oldvalue = ConvertAttrValueToStyle(styleAttrName, oldvalue);
                        tag.addToInlineStyle(styleAttrName, oldvalue, false);
                    }
                }
            }
        }

        /// <summary>
        /// Adjusts the value for a few target properties: list types map to CSS keywords and border
        /// gets " solid" appended. Other properties keep the value.
        /// </summary>
        private static string ConvertAttrValueToStyle(string styleAttrName, string value)
        {
            switch (styleAttrName.ToLower())
            {
                case "list-style-type":
                    return getListTypeToCss(value);
                case "border":
                    return value + " solid";
                case "hoshade":
                    return "height:2px;border-width:0;color:gray;background-color:gray";
            }
            return value;
        }

        /// <summary>
        /// The mapping is case-sensitive: "a" gives lower-alpha and "A" gives upper-alpha, while
        /// unknown codes such as "disc" pass through.
        /// </summary>
        private static string getListTypeToCss(string value)
        {
            switch (value)
            {
                case "1":
                    return "decimal";
                case "a":
                    return "lower-alpha";
                case "A":
                    return "upper-alpha";
                case "i":
                    return "lower-roman";
                case "I":
                    return "upper-roman";
                case "":
                    return "none";
                default:
                    return value;
            }
        }

        /// <summary>
        /// Unlike moveAttributeToInlineStyle, this leaves the nowrap attribute on the tag and only
        /// adds white-space: nowrap when useInlineStyle is true.
        /// </summary>
        private static void moveNowrapToInlineStyle(HtmlTag tag, bool useInlineStyle)
        {
            string attrName = "nowrap";
            if (tag.attributes != null && tag.attributes.ContainsKey(attrName))
            {
                if (useInlineStyle)
                {
                    string styleAttrName = "white-space";
                    string value = "nowrap";
                    tag.addToInlineStyle(styleAttrName, value, true);
                }
            }
        }

        /// <summary>
        /// Turns a span whose only attribute is style, holding exactly one property, font-weight:
        /// bold, into strong with no attributes. Any other property, a second property or
        /// attribute, or a value such as 700 leaves the tag unchanged. The name check here is
        /// case-sensitive, unlike the old-tag lookups.
        /// </summary>
        internal static void ReplaceSpanFormatting(HtmlTag tag)
        {
            if (tag.name == "span")
            {
                if (tag.attributes != null && tag.attributes.Count == 1 && tag.attributes.ContainsKey("style"))
                {
                    string styleString = tag.attributes["style"].value;  // [style], style, text-decoration:underline
                    StyleRule rule = new StyleRule(styleString);
                    if (rule.Attributes != null && rule.Attributes.Count == 1)
                    {
                        string attributeName = rule.Attributes[0].name;
                        string attributeValue = rule.Attributes[0].values;
                        // "bold;" is accepted too, which covers a value that keeps its trailing
                        // semicolon.
                        if (attributeName.ToLower() == "font-weight" && (attributeValue.ToLower() == "bold" || attributeValue.ToLower() == "bold;"))
                        {
                            // <span style='font-weight: bold;'> je to jako <strong>
                            string newTagName = "strong";
                            tag.name = newTagName;
                            tag.attributes.Clear();
                            tag.assignTagDef();

                        }
                        else
                        {
                            // tady neni bold
                        }

                    }
                    else
                    {
                        // tady je nejaky jiny styl nez podtrzeni
                    }
                }
                else
                {
                    // tady je jiny atribut nez style
                }
            }
        }
    }
}
