/*
 * Adapts a parsed ColorCssValue to the BaseElement contract, so color properties can be compared
 * and evaluated like other elements.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.DesignerUtilities {
    public class ColorCssElement : BaseElement {

        private ColorCssValue colorValue;


        /// <summary>
        /// Wraps a ColorCssValue; equality and evaluation both go through the parsed color, not
        /// through RawValue.
        /// </summary>
        public ColorCssElement(String rawValue) {
            this.RawValue = rawValue;
            this.colorValue = new ColorCssValue(rawValue);
        }

        /// <summary>
        /// Returns false for anything that is not a ColorCssElement, including a bare
        /// ColorCssValue.
        /// </summary>
        public override bool EqualsValue(BaseElement obj) {
            ColorCssElement el = obj as ColorCssElement;
            if (el == null) {
                return false;
            }
            // Because the parsed colors are compared, "red" equals "#ff0000", while invalid or
            // derived colors must have identical raw text.
            if (this.colorValue.EqualsValue(el.colorValue)) {
                return true;
            }
            return false;
        }

        public override string Evaluate(Dictionary<string, CssVariable> variables) {
            return this.colorValue.Evaluate(variables);
        }
    }


}
