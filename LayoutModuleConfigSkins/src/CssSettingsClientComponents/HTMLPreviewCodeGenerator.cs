/*
 * Builds complete HTML preview pages as strings, one static method per kind of CSS setting, so
 * that a style value can be shown on a small sample. Each method fills a new StringBuilder with a
 * head, a style block and a small body layout, and returns the text. Caller values such as CSS
 * fragments, captions and image paths go into the markup as they are, with no escaping. Some
 * overloads pass empty strings on to a fuller version, and the text-shadow, border-radius and
 * gradient previews reuse GenerateCommonCode. Nothing is shared between calls, so the methods can
 * run in any order.
 */
using System;
using System.Linq;
using System.Text;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// Has only static builders and no fields, so each call starts from an empty StringBuilder and
    /// returns a new string.
    /// </summary>
    public class HTMLPreviewCodeGenerator
    {
        /// <summary>
        /// Passes an empty links string, so nothing is added to the head before the style block.
        /// </summary>
        public static string GenerateCode(string cssElements, string htmlPreviewValue)
        {
            return GenerateCode(cssElements, htmlPreviewValue, string.Empty);
        }

        /// <summary>
        /// Centers one div of class test inside a table that fills the page. links goes into the
        /// head as raw text before the style element, so it can hold stylesheet link tags.
        /// htmlPreviewValue becomes the div's content, and it is treated as markup, not text.
        /// </summary>
        public static string GenerateCode(string cssElements, string htmlPreviewValue, string links)
        {
            StringBuilder str = new StringBuilder();
            str.Append("<html><head><title>Preview</title>");
            str.Append(links);
            str.Append("<style type=\"text/css\">");
            str.Append("body { margin: 5px }");
            // cssElements must be declarations only, because it sits between the braces of the
            // .test rule. For example "color: red; font-size: 14px" gives ".test {color: red;
            // font-size: 14px}".
            str.Append(".test {"+cssElements+"}");
            str.Append("</style></head><body>");
            str.Append("<table height=\"100%\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr valign=\"center\"><td align=\"center\">");
            str.Append("<div class=\"test\">"+htmlPreviewValue+"</div>");
            str.Append("</td></tr></table></body></html>");

            return str.ToString();
        }

        /// <summary>
        /// Builds the shared box preview. A reset rule comes first, then the raw basicStyles rules,
        /// then the layout classes, and last two .currentBox rules. cssElements fills the second
        /// .currentBox rule. caption adds a row above the box, and textTag wraps the sample
        /// content. The wrappers for text shadow, border radius and gradient differ only in the
        /// flags and the text they pass.
        /// </summary>
        public static string GenerateCommonCode(string basicStyles, string cssElements, bool useBox, bool showOriginalBox, bool useText, bool shortText, string textTag, string caption, string links)
        {
            StringBuilder str = new StringBuilder();
            // With no text the box holds a non-breaking space, so it has content but shows no
            // glyphs.
            string defaultHtmlContent = "&nbsp;";
            string boxHeightString = string.Empty;
            string outerBoxStyle = string.Empty;
            string backgroundColorString = string.Empty;
            string backgroundColor2String = string.Empty;
            string borderString = string.Empty;
            // Both flags copy showOriginalBox. The half-transparent white background and the
            // dashed border are therefore added together or not at all.
            bool _showOriginalBox = showOriginalBox;
            bool showMovedBox = showOriginalBox;
            
            // shortText picks three words. Otherwise the content is four lines of filler joined
            // with newlines. With no text, the box instead gets a min-height of 50px so that it
            // still has a visible area.
            if (useText)
            {
                if (shortText)
                    defaultHtmlContent = "Lorem ipsum dolor";
                else
                {
                    // When the page is rendered, the leading spaces and the newlines collapse into
                    // single spaces.
                    defaultHtmlContent = "         Lorem ipsum dolor sit amet, consectetur adipiscing elit. Vestibulum et ipsum eget nibh gravida porta. Morbi vitae felis risus, sagittis egestas ligula. Vestibulum ante ipsum primis in faucibus orci luctus et ultrices posuere cubilia Curae; Morbi\n";
                    defaultHtmlContent += "         pretium eleifend ultricies. Nulla ut tellus vel dui ultricies scelerisque ut at odio. Morbi sem magna, facilisis non facilisis vel, molestie non diam. Aliquam ultrices velit nec lorem venenatis sit amet ultrices justo facilisis. Vivamus posuere ultricies\n";
                    defaultHtmlContent += "         mauris, accumsan tempus nibh scelerisque eget. Curabitur sed tortor feugiat diam tincidunt ultrices. Aenean fringilla dictum risus, imperdiet rutrum nibh adipiscing non. Praesent porta massa ut risus consequat ut aliquam sapien venenatis. Phasellus\n";
                    defaultHtmlContent += "         bibendum facilisis lacus, nec suscipit ante faucibus eget. Donec dolor sem, congue vestibulum malesuada et, condimentum at ante. \n";
                }
            }
            else
            {
                boxHeightString = "min-height: 50px; ";
            }

            if (_showOriginalBox)
                backgroundColor2String = "background-color: rgba(255,255,255,0.5);";
            if (showMovedBox)
                borderString = "border: 1px dashed gray; ";

            str.Append("<!DOCTYPE html>\n");
            str.Append("<html><head><title>Preview</title>\n");
            str.Append(links);
            str.Append("<style type=\"text/css\">\n");
            // The universal reset removes the browser's default margins, padding and borders.
            // basicStyles come after it, so they can add those back.
            str.Append("	* {margin: 0; padding: 0; border: 0}\n");
            if (!string.IsNullOrEmpty(basicStyles))
                str.Append("	" + basicStyles);
            str.Append("	body {margin: 10px;}\n");
            str.Append("	table { }\n");
            str.Append("	.desc { font-family: tahoma; font-size: 11px; font-weight:bold; color: #000; text-align: center; vertical-align:middle;}\n");
            str.Append("	.outerBox { position:fixed; width: 100%; /*height: 100%; */" + outerBoxStyle + "}\n");
            // When shown, originalBox is absolutely placed at z-index -2, so it sits behind
            // currentBox as a silver reference. When it is hidden, the class is still defined but
            // set to display:none.
            if (showOriginalBox)
                str.Append("	.originalBox { position: absolute; z-index: -2; width: 100%; min-height: 50px; background-color: silver; border: 1px solid silver}\n");
            else
                str.Append("	.originalBox {display:none;}");
            // The parts are joined in a fixed order, and the rgba background comes after
            // "background-color: white", so in the same rule it wins. With showOriginalBox true
            // and useText false the rule reads ".currentBox {z-index: 0; width: 100%; min-height:
            // 50px; background-color: white; border: 1px dashed gray; background-color:
            // rgba(255,255,255,0.5);}".
            str.Append("	.currentBox {z-index: 0; width: 100%; " + boxHeightString + "background-color: white; " + backgroundColorString + borderString + backgroundColor2String + "}\n");
            // A second rule with the same selector comes later, so at equal specificity its
            // declarations replace the defaults above. For example, "background-color: red" here
            // overrides white.
            str.Append("	.currentBox {" + cssElements + "}");
            
            str.Append("</style></head><body>\n");
            str.Append("<table height=\"100%\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\">");
            // The caption row is written only for a non-empty caption. The caption is raw HTML
            // inside a span of class desc.
            if (!string.IsNullOrEmpty(caption))
            {
                str.Append("   <tr valign=\"center\"><td>\n");
                str.Append("     <span class=\"desc\">" + caption + "</span>");
                str.Append("   </td></tr>");
            }
            str.Append("   <tr valign=\"center\"><td>\n");
            str.Append("     <div class='outerBox'>\n");
            // The originalBox div is written only when the flag is set, which matches the style
            // chosen for that class above.
            if (showOriginalBox)
                str.Append("         <div class='originalBox'>&nbsp;</div>\n");
            // The wrapping happens after the text is chosen. With textTag "h1" and shortText set,
            // the box holds <h1>Lorem ipsum dolor</h1>. An empty tag leaves the content bare, so
            // &nbsp; or the plain text is used.
            if (!string.IsNullOrEmpty(textTag))
                defaultHtmlContent = "<" + textTag + ">" + defaultHtmlContent + "</" + textTag + ">";
            
            str.Append("         <div class='currentBox'>" + defaultHtmlContent + "</div>\n");
            str.Append("     </div>\n");
            str.Append(" </td></tr></table>\n</body></html>");
            return str.ToString();
        }

        /// <summary>
        /// Shows colorDesc above a swatch row filled with backgroundColor. mainBackground is the
        /// backdrop of the tables and is not the swatch.
        /// </summary>
        public static string GenerateCodeForColor(string backgroundColor, string colorDesc, string mainBackground, bool withFrame)
        {
            string background = string.Empty;
            if (!string.IsNullOrEmpty(mainBackground))
            {
                // The check is case-sensitive. "url(a.png)" becomes "background-image:
                // url(a.png);". Any other value, such as "#fff", uses the shorthand, giving
                // "background: #fff;".
                if (mainBackground.StartsWith("url"))
                    background = "background-image: "+mainBackground+";";
                else
                    background = "background: " + mainBackground + ";";
            }

            StringBuilder str = new StringBuilder();
            str.Append("<html><head><title>Preview</title>");
            str.Append("<style type=\"text/css\">");
            str.Append("body {margin: 10px;} \n");
            str.Append("table {\n");
            // The table selector matches the outer and the inner table, so the font settings and
            // the background apply to both.
            str.Append("	font-family: tahoma; font-size: 11px; font-weight:bold; color: #000; text-align:center;"+background);
            str.Append("}\n");
            // Only the swatch row has the frame class, so the dashed outline goes only around the
            // colour cell.
            if (withFrame)
            {
                str.Append(".frame td {\n");
                str.Append("border: 1px dashed gray;");
                str.Append("}\n");
            }
            str.Append("</style></head><body>");
            str.Append("<table height=\"100%\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr valign=\"center\"><td align=\"center\">");
            // The inner table is 40px high. Its first row holds the description, and the second
            // row gets backgroundColor as an inline style.
            str.Append("<table class=\"innerTable\" height=\"40px\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr><td>" + colorDesc + "</td></tr>");
            str.Append("  <tr class=\"frame\" style=\"background-color:" + backgroundColor + "\"><td>&nbsp;");
            str.Append("</td></tr></table></td></tr></table></body></html>");
            return str.ToString();
        }

        /// <summary>
        /// width goes into the HTML width attribute of a table, for example "50%" or "300". The
        /// black row 20px high shows that width, with widthDesc 3px above it. The body has no top
        /// margin.
        /// </summary>
        public static string GenerateCodeForWidth(string width, string widthDesc)
        {
            StringBuilder str = new StringBuilder();
            str.Append("<html><head><title>Preview</title>");
            str.Append("<style type=\"text/css\">");
            str.Append("body {margin-left: 10px;margin-right: 10px;margin-top: 0px;margin-bottom: 10px;}");
            str.Append("table {font-family: tahoma; font-size: 11px; font-weight:bold; color: #000; text-align:center;}");
            str.Append("</style></head><body>");
            str.Append("<table height=\"100%\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr valign=\"center\"><td align=\"center\">");
            str.Append("<table width=\"" + width + "\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr><td style=\"padding-bottom:3px;\">" + widthDesc + "</td></tr><tr style=\"background: #000; height: 20px;\"><td>&nbsp;");
            str.Append("</td></tr></table></td></tr></table></body></html>");

            return str.ToString();
        }

        /// <summary>
        /// height goes into the table's height attribute. The description cell sits to the left of
        /// a black cell 20px wide, which stretches to the table's height.
        /// </summary>
        public static string GenerateCodeForHeight(string height, string heightDesc)
        {
            StringBuilder str = new StringBuilder();

            str.Append("<html><head><title>Preview</title>");
            str.Append("<style type=\"text/css\">");
            str.Append("body {margin: 10px;}");
            str.Append("table {font-family: tahoma; font-size: 11px; font-weight:bold; color: #000; text-align:center; vertical-align:middle;}");
            str.Append("</style></head><body>");
            str.Append("<table height=\"100%\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr valign=\"center\"><td align=\"center\">");
            str.Append("<table height=\"" + height + "\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr><td style=\"padding-right:3px;\">" + heightDesc + "</td><td style=\"background: #000; width:20px\"/>");
            str.Append("</tr></table></td></tr></table></body></html>");

            return str.ToString();
        }

        /// <summary>
        /// The silver original box, at z-index -2, marks the start point. The moved box is
        /// absolutely placed with "top: " followed by the given value. Its rgba background comes
        /// after the green one, so it wins, and the overlap shows through.
        /// </summary>
        public static string GenerateCodeForTop(string top, string heightDesc)
        {
            StringBuilder str = new StringBuilder();
            str.Append("<html><head><title>Preview</title>\n");
            str.Append("<style type=\"text/css\">\n");
            str.Append("	body {margin: 10px;}\n");
            str.Append("	.outerBox {position:fixed; width: 100%; height: 100%; padding-left: 30%; padding-right: 30%}\n");
            str.Append("	.originalBox {position: absolute; z-index: -2; width: 50px; height: 50px; background-color: silver; border: 1px solid silver}\n");
            str.Append("	.movedBox {z-index: 0; width: 50px; height: 50px; background-color: green; position: absolute; top: " + top + "; border: 1px dashed black; background-color: rgba(0,255,0,0.5)}\n");
            str.Append("	table {font-family: tahoma; font-size: 11px; font-weight:bold; color: #000; text-align:center; vertical-align:middle;}\n");
            str.Append("</style></head><body>\n");
            str.Append("<table height=\"100%\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr valign=\"center\"><td align=\"center\">\n");
            str.Append("<div class='outerBox'>\n");
            str.Append("  <div class='originalBox'>&nbsp;</div>\n");
            str.Append("  <div class='movedBox'>&nbsp;</div>\n");
            str.Append("");
            str.Append("</div>\n");
            str.Append("</tr></table></td></tr></table></body></html>");
            return str.ToString();
        }

        /// <summary>
        /// Here the top parameter is a raw declaration, not a value. It goes unchanged into the
        /// .movedBox rule, so it must be full text such as a property, a colon and a value. The
        /// gray moved box is drawn below a transparent box with a dashed border.
        /// </summary>
        public static string GenerateCodeForLeft(string top, string heightDesc)
        {
            StringBuilder str = new StringBuilder();

            str.Append("<html><head><title>Preview</title>");
            str.Append("<style type=\"text/css\">");
            str.Append("body {margin: 10px;}");
            str.Append(".outerBox {position:fixed; width: 100%; height: 100%; padding-left: 30%; padding-right: 30%}");
            str.Append(".originalBox {z-index: 2; width: 50px; height: 50px; background-color: transparent; border: 1px dashed black}");
            str.Append(".movedBox {width: 50px; height: 50px; background-color: gray; " + top + "}");
            str.Append("table {font-family: tahoma; font-size: 11px; font-weight:bold; color: #000; text-align:center; vertical-align:middle;}");
            str.Append("</style></head><body>");
            str.Append("<table height=\"100%\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr valign=\"center\"><td align=\"center\">");
            str.Append("<div class='outerBox'>");
            str.Append("  <div class='originalBox'>&nbsp;</div>");
            str.Append("  <div class='movedBox'>&nbsp;</div>");
            str.Append("");
            str.Append("</div>");
            str.Append("</tr></table></td></tr></table></body></html>");

            return str.ToString();
        }

        /// <summary>
        /// The page holds only desc, as raw HTML, inside a table cell that fills the page.
        /// </summary>
        public static string GenerateCodeForPosition(string position, string desc)
        {
            StringBuilder str = new StringBuilder();

            str.Append("<html><head><title>Preview</title><style type=\"text/css\">");
            str.Append("body {margin: 10px;}</style></head><body><table height=\"100%\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr valign=\"center\">");
            str.Append("<td>" + desc);
            str.Append("</td></tr></table></body></html>");

            return str.ToString();
        }

        /// <summary>
        /// Passes an empty borderWidth, so the cell style ends right after the border declaration.
        /// </summary>
        public static string GenerateCodeForBorder(string borderName, string border)
        {
            return GenerateCodeForBorder(borderName, border, string.Empty);
        }

        /// <summary>
        /// Draws a cell 60px high and half the page wide. Its light dashed border comes first, so
        /// the later borderName:border declaration replaces it on the sides it covers. For example
        /// "border-left" with "3px solid red" changes only the left side. borderWidth is added
        /// after the semicolon as raw text, so it must be a full declaration.
        /// </summary>
        public static string GenerateCodeForBorder(string borderName, string border, string borderWidth)
        {
            StringBuilder str = new StringBuilder();
            str.Append("<html><head><title>Preview</title><style type=\"text/css\">");
            str.Append("body {margin: 10px;}</style></head><body><table height=\"100%\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr valign=\"center\">");
            str.Append("<td align=\"center\"><table height=\"60px\" width=\"50%\" cellpadding=\"0\" cellspacing=\"0\" ><tr>");
            str.Append("<td style=\"border: 1px dashed #eee; " + borderName + ":" + border + ";" + borderWidth + "\">&nbsp;</td></tr></table></td></tr></table></body></html>");

            return str.ToString();
        }

        /// <summary>
        /// The inner gray div fills its outlined container at 100% width and height. A margin such
        /// as "margin-left" with "20px" therefore pushes it past the container's edge, which shows
        /// the offset.
        /// </summary>
        public static string GenerateCodeForMargin(string marginName, string margin)
        {
            StringBuilder str = new StringBuilder();
            str.Append("<html><head><title>Preview</title><style type=\"text/css\">body {margin: 5px;}</style></head><body>");
            str.Append("<div style=\"border: 1px solid #aaa; background: white; height:80%; width:80%\">");
            str.Append("<div style=\"" + marginName + ":" + margin + ";border: 1px solid #000; background: #ccc; width:100%; height:100%\">");
            str.Append("</div></div></body></html>");

            return str.ToString();
        }

        /// <summary>
        /// The padding goes on the outer white div, so the inner gray div is pushed inward from the
        /// outlined edge.
        /// </summary>
        public static string GenerateCodeForPadding(string paddingName, string padding)
        {
            StringBuilder str = new StringBuilder();
            str.Append("<html><head><title>Preview</title><style type=\"text/css\">body {margin: 10px;}</style></head><body>");
            str.Append("<div style=\"" + paddingName + ":" + padding + ";border: 1px solid #aaa; background: white; height:100%; width:100%\">");
            str.Append("<div style=\"border: 1px solid #000; background: #ccc; width:100%; height:100%\">");
            str.Append("</div></div></body></html>");

            return str.ToString();
        }

        /// <summary>
        /// Shows the image at imageName, used as the img src, centered in a table cell that fills
        /// the page.
        /// </summary>
        public static string GenerateCodeForVerticalAlign(string imageName)
        {
            StringBuilder str = new StringBuilder();
            str.Append("<html><head><title>Preview</title><style type=\"text/css\">body {margin: 10px;}</style></head><body><table style=\"border: none; width:100%; height: 100%;vertical-align:center;text-align: center;\"><tr><td>");
            str.Append("<img src=\"" + imageName + "\"/></tr></td></table></body></html>");

            return str.ToString();
        }


        /// <summary>
        /// The image floats with the given value, for example "left" or "right", and text follows
        /// it inside the same paragraph, so the text wraps around the image.
        /// </summary>
        public static string GenerateCodeForFloat(string imageName, string strfloat, string text)
        {
            StringBuilder str = new StringBuilder();
            str.Append("<html><head><title>Preview</title><style type=\"text/css\">body {margin: 10px;}</style></head><body>");
            str.Append("<p><img src=\"" + imageName + "\" style=\"float: " + strfloat + "\">" + text + "</p></body></html>");

            return str.ToString();
        }

        /// <summary>
        /// Writes text in a span with the given text-decoration value, for example "underline".
        /// </summary>
        public static string GenerateCodeForTextDecoration(string decoration, string text)
        {
            StringBuilder str = new StringBuilder();
            str.Append("<html><head><title>Preview</title><style type=\"text/css\">body {margin: 10px;}</style></head><body>");
            str.Append("<span style=\"text-decoration:" + decoration + "\">" + text + "</span></p></body></html>");

            return str.ToString();
        }

        /// <summary>
        /// Shows a fixed ordered list of two items using the given list-style-type, for example
        /// "upper-roman".
        /// </summary>
        public static string GenerateCodeForList(string styletype)
        {
            StringBuilder str = new StringBuilder();
            str.Append("<html><head><title>Preview</title><style type=\"text/css\">body {margin: 10px;}</style></head><body>");
            str.Append("<ol style=\"list-style-type:" + styletype + "\"><li>Položka 1</li><li>Položka 2</li></ol></p></body></html>");

            return str.ToString();
        }
        /// <summary>
        /// Writes text in a span with the given font-weight, for example "bold" or "700".
        /// </summary>
        public static string GenerateCodeForFontWeight(string weight, string text)
        {
            StringBuilder str = new StringBuilder();
            str.Append("<html><head><title>Preview</title><style type=\"text/css\">body {margin: 10px;}</style></head><body>");
            str.Append("<span style=\"font-weight:" + weight + "\">" + text + "</span></p></body></html>");

            return str.ToString();
        }
        /// <summary>
        /// Writes text in a span with the given font-style, for example "italic".
        /// </summary>
        public static string GenerateCodeForFontStyle(string style, string text)
        {
            StringBuilder str = new StringBuilder();
            str.Append("<html><head><title>Preview</title><style type=\"text/css\">body {margin: 10px;}</style></head><body>");
            str.Append("<span style=\"font-style:" + style + "\">" + text + "</span></p></body></html>");

            return str.ToString();
        }

        /// <summary>
        /// Builds one div rule that fills the page. Background declarations are added only for the
        /// inputs that are present.
        /// </summary>
        public static string GenerateCodeForBackgroundImage(string imageName, string backgroundPosition, string repeat, string attachment, string color, string fallbackColor)
        {
            StringBuilder str = new StringBuilder();
            str.Append("<!DOCTYPE html\">\n");
            str.Append("<html><head><title>Preview</title>\n");
            str.Append("<style type=\"text/css\">\n");
            str.Append("body {margin: 10px;}\n");
            str.Append("div {\n");
            str.Append("     width:100%; \n");
            str.Append("     height:100%; \n");
            str.Append("     border: 1px solid #ddd; \n");
            
            if (!string.IsNullOrEmpty(color))
            {
                // fallbackColor is written only when color is also set, and it comes first. A
                // browser that rejects the color value drops that declaration and keeps the
                // fallback.
                if (!string.IsNullOrEmpty(fallbackColor))
                    str.Append("     background-color: " + fallbackColor + "; \n");
                str.Append("     background-color: " + color + "; \n");
            }
            // The image lines are written only for a non-empty imageName. backgroundPosition and
            // repeat are added as they are, so an empty value gives a declaration with nothing
            // after the colon.
            if (!string.IsNullOrEmpty(imageName))
            {
                str.Append("     background-image: url('" + imageName + "'); \n");
                str.Append("     background-position: " + backgroundPosition + "; \n");
                str.Append("     background-repeat: " + repeat + "; \n");
            }
            str.Append("     }\n");
            str.Append("</style>\n");
            str.Append("</head>\n<body>\n");
            str.Append("<div>&nbsp;</div>");
            str.Append("</body></html>");

            return str.ToString();
        }

        /// <summary>
        /// no-repeat leaves a single copy of the image, so only its position changes between
        /// values. Here the url is not quoted.
        /// </summary>
        public static string GenerateCodeForBackgroundPosition(string imageName, string backgroundPosition)
        {
            StringBuilder str = new StringBuilder();
            str.Append("<html><head><title>Preview</title><style type=\"text/css\">body {margin: 10px;}</style></head><body>");
            str.Append("<div style=\"width:100%; height:100%; background-position: " + backgroundPosition + "; border: 1px solid #ddd; background-repeat: no-repeat; background-image: url(" + imageName + ")\"/>");
            str.Append("</body></html>");
           
            return str.ToString();
        }

        /// <summary>
        /// The position is fixed at top left, so only the repeat mode changes the result.
        /// </summary>
        public static string GenerateCodeForBackgroundRepeat(string imageName, string backgroundRepeat)
        {
            StringBuilder str = new StringBuilder();
            str.Append("<html><head><title>Preview</title><style type=\"text/css\">body {margin: 10px;}</style></head><body>");
            str.Append("<div style=\"width:100%; height:100%; background-position: top left; border: 1px solid #ddd; background-repeat: " + backgroundRepeat + "; background-image: url(" + imageName + ")\"/>");
            str.Append("</body></html>");

            return str.ToString();
        }

        /// <summary>
        /// Uses the common box with text and without the original box. It shows three words in an
        /// h1, and Value is the caption. With elementName "text-shadow" and Value "2px 2px gray",
        /// the second rule reads ".currentBox {text-shadow: 2px 2px gray}".
        /// </summary>
        internal static string GenerateCodeForTextShadow(string elementName, string Value, string otherValues, bool hover)
        {
            return HTMLPreviewCodeGenerator.GenerateCommonCode(string.Empty, elementName+": "+Value, true, false, true, true, "h1", Value, string.Empty);
        }

        /// <summary>
        /// A silver inner box, 80% wide and centered, sits in a 50px outer box. The shadow goes in
        /// a second rule after the base rule.
        /// </summary>
        internal static string GenerateCodeForBoxShadow(string elementName, string Value, string otherValues, bool hover)
        {
            StringBuilder str = new StringBuilder();
            str.Append("<!DOCTYPE html>\n");
            str.Append("<html><head><title>Preview</title>\n");
            str.Append("<style type=\"text/css\">\n");
            str.Append("body {margin: 10px;}\n");
            str.Append("div.outerBox {\n");
            str.Append("     width: 100%; \n");
            str.Append("     height: 50px; \n");
            str.Append("     }\n");
            str.Append("div.innerBox {\n");
            str.Append("     width: 80%; \n");
            str.Append("     height: 30px; \n");
            str.Append("     margin-left: auto;\n");
            str.Append("     margin-right: auto;\n");
            str.Append("     border: 1px dashed gray; \n");
            str.Append("     background-color: silver; \n");
            str.Append("     }\n");
            // When hover is true, the shadow and otherValues go in a :hover rule, so they appear
            // only while the pointer is over the box.
            if (hover)
                str.Append("div.innerBox:hover {\n");
            else
                str.Append("div.innerBox {\n");
            // otherValues is raw declaration text and comes before box-shadow. A box-shadow inside
            // it is therefore replaced by the Value line.
            if (!string.IsNullOrEmpty(otherValues))
                str.Append("     "+otherValues+" \n");
            str.Append("     box-shadow: " + Value + "; \n");
            str.Append("     }\n");
            str.Append("</style>\n");
            str.Append("</head>\n<body>\n");
            str.Append("<div class=\"outerBox\">");
            str.Append("   <div class=\"innerBox\">&nbsp;</div>");
            str.Append("</div>");
            str.Append("</body></html>");

            return str.ToString();
        }

        /// <summary>
        /// Returns a fixed page that does not depend on any input: a blue rounded box with a red
        /// shadow around filler text, between the paragraphs "Before" and "After".
        /// </summary>
        public static string getTestCode()
        {
            StringBuilder str = new StringBuilder();
            str.Append("<!DOCTYPE HTML>\n");
            str.Append("<html>\n");
            str.Append("<head>\n");
            str.Append("   <title></title>\n");
            str.Append("   <style type=\"text/css\">\n");
            str.Append("      div\n");
            str.Append("      {\n");
            str.Append("         padding: 10px;\n");
            str.Append("         background-color: Blue;\n");
            str.Append("         border: 1px solid black;\n");
            str.Append("         border-radius: 30px;\n");
            str.Append("         width: 400px;\n");
            str.Append("         box-shadow: 10px 10px 50px red;\n");
            str.Append("      }\n");
            str.Append("   </style>\n");
            str.Append("</head>\n");
            str.Append("<body>\n");
            str.Append("   <p>\n");
            str.Append("      Before</p>\n");
            str.Append("   <div>\n");
            str.Append("      <p>\n");
            str.Append("         Lorem ipsum dolor sit amet, consectetur adipiscing elit. Vestibulum et ipsum eget nibh gravida porta. Morbi vitae felis risus, sagittis egestas ligula. Vestibulum ante ipsum primis in faucibus orci luctus et ultrices posuere cubilia Curae; Morbi\n");
            str.Append("         pretium eleifend ultricies. Nulla ut tellus vel dui ultricies scelerisque ut at odio. Morbi sem magna, facilisis non facilisis vel, molestie non diam. Aliquam ultrices velit nec lorem venenatis sit amet ultrices justo facilisis. Vivamus posuere ultricies\n");
            str.Append("         mauris, accumsan tempus nibh scelerisque eget. Curabitur sed tortor feugiat diam tincidunt ultrices. Aenean fringilla dictum risus, imperdiet rutrum nibh adipiscing non. Praesent porta massa ut risus consequat ut aliquam sapien venenatis. Phasellus\n");
            str.Append("         bibendum facilisis lacus, nec suscipit ante faucibus eget. Donec dolor sem, congue vestibulum malesuada et, condimentum at ante. \n");
            str.Append("      </p>\n");
            str.Append("   </div>\n");
            str.Append("   <p>After</p>\n");
            str.Append("</body>\n");
            str.Append("</html>\n");

            return str.ToString();
        }


        /// <summary>
        /// The silver original box stays behind at z-index -2, and the green half-transparent box
        /// takes cssCode, for example "transform: rotate(20deg)". Both boxes are 150px by 50px, so
        /// any offset or turn is seen against the reference.
        /// </summary>
        internal static string GenerateCodeForTransform(string cssCode, bool hover)
        {
            StringBuilder str = new StringBuilder();
            str.Append("<!DOCTYPE html>\n");
            str.Append("<html><head><title>Preview</title>\n");
            str.Append("<style type=\"text/css\">\n");
            str.Append("	body {margin: 10px;}\n");
            str.Append("	.outerBox {position:fixed; width: 100%; height: 100%; padding-left: 30%; padding-right: 30%}\n");
            str.Append("	.originalBox {position: absolute; z-index: -2; width: 150px; height: 50px; background-color: silver; border: 1px solid silver}\n");
            str.Append("	.movedBox {z-index: 0; width: 150px; height: 50px; background-color: green; position: absolute; border: 1px solid gray; background-color: rgba(0,255,0,0.5)}\n");
            // With hover, cssCode is added only in the :hover rule, so the change shows while the
            // pointer is over the box.
            if (hover)
                str.Append("	.movedBox:hover {" + cssCode + "}\n");
            else
                str.Append("	.movedBox {" + cssCode + "}\n");
            str.Append("	table {font-family: tahoma; font-size: 11px; font-weight:bold; color: #000; text-align:center; vertical-align:middle;}\n");
            str.Append("</style></head>\n");
            str.Append("<body>\n");
            str.Append("<table height=\"100%\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr valign=\"center\"><td align=\"center\">\n");
            str.Append("<div class='outerBox'>\n");
            str.Append("  <div class='originalBox'>&nbsp;</div>\n");
            str.Append("  <div class='movedBox'>&nbsp;</div>\n");
            str.Append("");
            str.Append("</div>\n");
            str.Append("</td></tr></table>\n");
            str.Append("</body></html>");
            return str.ToString();
        }

        /// <summary>
        /// dummy is the radius value. "10px" gives "border-radius: 10px; background-color: #f0f0f0;
        /// ...". The common box shows the long filler text in a p element, and it has no original
        /// box.
        /// </summary>
        internal static string GenerateCodeForBorderRadius(string dummy, string caption)
        {
            // This rule comes after the reset and narrows the layout table to 80% of the page.
            string basicStyle = "table { width: 80%}";
            string selectorStyle = "border-radius: " + dummy + "; background-color: #f0f0f0; border: 1px solid black; padding: 5px; width: 90%;";
            return GenerateCommonCode(basicStyle, selectorStyle, false, false, true, false, "p", caption, string.Empty);
        }

        internal static string GenerateCodeForBackgroundGradient(string css, string caption)
        {
            string basicStyle = "table { width: 80%}";
            // css must be a full declaration. The code adds "; " after it, so "background:
            // linear-gradient(white, gray)" is followed directly by the border declaration.
            string selectorStyle = css + "; border: 1px solid black; padding: 5px; width: 90%;";
            // useText is false, so the box has no text and gets min-height 50px. That gives the
            // gradient a visible area. The &nbsp; content is still wrapped in a p.
            return GenerateCommonCode(basicStyle, selectorStyle, false, false, false, false, "p", caption, string.Empty);
        }
    }

}
