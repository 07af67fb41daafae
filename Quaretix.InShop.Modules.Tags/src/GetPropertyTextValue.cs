/*
 * Declares the item tag for selectable text values; its ParentCollectionType getter always returns
 * "SelectableTextValues", while the setter still writes the base property.
 */
using System.Web.UI;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules {
    [ToolboxData("<{0}:GetPropertyTextValue runat=server />")]
    public class GetPropertyTextValue : InshopBaseCollectionItemProvider, IPropertyListProvider {

        public override string ParentCollectionType {
            get {
                return "SelectableTextValues";
            }
            set {
                base.ParentCollectionType = value;
            }
        }       
    }
}
