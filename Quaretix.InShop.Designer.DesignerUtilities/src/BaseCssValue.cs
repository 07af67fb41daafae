/*
 * Extends BaseElement with an emptiness flag that the value constructor sets from the raw value it
 * is given.
 */
namespace Quaretix.InShop.Designer.DesignerUtilities {
    public class BaseCssValue : BaseElement {
        protected bool isEmpty = true;
        public bool IsEmpty {
            get { return isEmpty; }
        }
    
        protected bool isValid = true;   

        public BaseCssValue() {
        }

        public BaseCssValue(string rawValue) {
            this.RawValue = rawValue;
            // Both null and "" count as empty; without this argument the flag keeps its default of
            // true.
            this.isEmpty = string.IsNullOrEmpty(rawValue);
        }

    }
}
