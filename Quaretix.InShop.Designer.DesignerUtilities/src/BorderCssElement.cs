/*
 * Parses a CSS border shorthand value into a width, a color, a style keyword and any leftover
 * tokens. The constructor stores the raw text and runs splitValues, which classifies each token
 * returned by splitLine. EqualsValue compares these parsed parts. Evaluate rebuilds the text from
 * the parts only when the color comes from a variable or function, and otherwise returns the raw
 * text.
 */
using System;


namespace Quaretix.InShop.Designer.DesignerUtilities {
    public class BorderCssElement : BaseElement {

        /// <summary>
        /// okraje, nemusi mit vsechny svoji hodnotu, napr. bottom neni vzdy
        /// </summary>
        BorderWidthValue borderWidth;

        ColorCssValue borderColor;

        String borderStyle = String.Empty;
        String otherValues = String.Empty;

        static String[] borderStyles;
        static BorderCssElement() {
            // isBorderStyle lowercases its input before the lookup, so these entries must stay
            // lowercase.
            String valuesStr = "solid;dotted;dashed;double;groove;ridge;inset;outset";
            borderStyles = valuesStr.Split(';');
        }

        public BorderCssElement(String rawValue) {
            this.RawValue = rawValue;
            this.splitValues(rawValue);
        }

        public static bool isBorderStyle(String value) {
            var i = Array.IndexOf(borderStyles, value.ToLower());
            return (i != -1);
        }

        private void splitValues(String rawValue) {
            var values = splitLine(rawValue);
            String sizeValue = String.Empty;
            bool newSizeValues = false;
            bool sizeFound = false;

            for (int i = 0; i < values.Length; i++) {
                String value = values[i];
                // A size token is appended only when no size has been seen yet or the previous
                // token was also a size. For example, "1px 2px solid red" gives the width "1px
                // 2px", the style "solid" and the color red.
                if (BorderWidthValue.isOneSize(value)) {
                    // je hodnota sirky borderu 
                    if (!sizeFound || newSizeValues) { //nove hodnoty ?
                        if (!String.IsNullOrEmpty(sizeValue)) {
                            sizeValue += " ";
                        }
                        sizeValue += value;
                    }
                    sizeFound = true;
                    newSizeValues = true;
                } else {
                    newSizeValues = false;
                    // Color is tested before style, so a token that passes isColor never becomes
                    // the style. A later color or style token overwrites an earlier one.
                    if (ColorCssValue.isColor(value)) {
                        this.borderColor = new ColorCssValue(value);
                    } else if (isBorderStyle(value)) {
                        this.borderStyle = value;
                    } else {
                        //fallback
                        if (!String.IsNullOrEmpty(this.otherValues)) {
                            this.otherValues += " ";
                        }
                        this.otherValues += value;
                    }
                }
            }

            // borderWidth is always created, even from an empty string, which lets EqualsValue
            // call it without a null check.
            borderWidth = new BorderWidthValue(sizeValue);
        }

        public override bool EqualsValue(BaseElement obj) {
            BorderCssElement el = obj as BorderCssElement;
            if (el == null) {
                return false;
            }

            if (this.borderColor == null && el.borderColor != null) {
                return false;
            } else if (this.borderColor != null && !this.borderColor.EqualsValue(el.borderColor)) {
                return false;
            }

            if (!this.borderWidth.EqualsValue(el.borderWidth)) {
                return false;
            }

            if (this.borderStyle == el.borderStyle && this.otherValues == el.otherValues) {
                return true;
            }

            return false;
        }

        public BorderWidthValue BorderWidth => this.borderWidth;

        public ColorCssValue BorderColor => this.borderColor;

        public String BorderStyle => this.borderStyle;

        public override string Evaluate(System.Collections.Generic.Dictionary<string, CssVariable> variables) {
            // The rebuilt string holds only the width, style and color. Tokens kept in otherValues
            // are not emitted.
            if (this.borderColor != null && this.borderColor.IsDerivedValue) {
                String str = String.Empty;
                string borderEvaluatedColor = this.borderColor.Evaluate(variables);

                if (this.borderWidth != null) {
                    str = appendValue(str, borderWidth.Evaluate(variables));
                }

                str = appendValue(str, ReplaceVariables(this.borderStyle, variables));
                str = appendValue(str, borderEvaluatedColor);
                return str;
            } else {
                // The raw text is returned unchanged, so no variables in it are replaced on this
                // path.
                return this.RawValue;
            }
        }
    }

}
