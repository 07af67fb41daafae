/*
 * Declares a sub-collection tag whose items come from the tags named in CollectionItem; it names
 * no collection action.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules {
    [ToolboxData("<{0}:AllComponentGroupList runat=server></{0}:GroupsList>")]
    public class AllComponentGroupList : InshopBaseSubCollectionProvider {

        public override string CollectionItem {
            // Two tag names joined by a semicolon.
            get { return "ComponentInGroupSelect;GetComponentGroup"; }
        }

        public override string CollectionAction {
            // An empty string is returned, not null.
            get { return ""; }
        }
    }
}
