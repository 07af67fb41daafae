/*
 * Declares a collection item tag for a component group; ParentCollectionType passes straight
 * through to the base property both ways.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules {
    [ToolboxData("<{0}:GetComponentGroup runat=server />")]
    public class GetComponentGroup : InshopBaseCollectionItemProvider {
        public override string ParentCollectionType {
            get {
                return base.ParentCollectionType;
            }
            set {
                base.ParentCollectionType = value;
            }
        }
    }
}
