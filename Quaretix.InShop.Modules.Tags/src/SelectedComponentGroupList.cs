using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules {
    /// <summary>
    /// Same item chain as AllComponentGroupList; the two differ only by tag name, which the shop
    /// manager receives as the tag type.
    /// </summary>
    [ToolboxData("<{0}:SelectedComponentGroupList runat=server></{0}:GroupsList>")]
    public class SelectedComponentGroupList : InshopBaseSubCollectionProvider {

        public override string CollectionItem {
            get { return "ComponentInGroupSelect;GetComponentGroup"; }
        }

        /// <summary>
        /// An empty action means items of this list trigger no collection action.
        /// </summary>
        public override string CollectionAction {
            get { return ""; }
        }

    }
}
