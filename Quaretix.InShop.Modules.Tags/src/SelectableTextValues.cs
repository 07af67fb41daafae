using System.Web.UI;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules {
    /// <summary>
    /// Text values of one property; shows 50 per page unless the tag sets PageSize.
    /// </summary>
    [ToolboxData("<{0}:SelectableTextValues runat=server></{0}:SelectableTextValues>")]
    public class SelectableTextValues : InshopBaseSubCollectionProvider {
        public override int PageSize {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

        public override string CollectionItem {
            get { return "GetPropertyTextValue"; }
        }

        /// <summary>
        /// Uses GetProperty's identity so these values attach to the enclosing property list.
        /// </summary>
        protected override string GetCollectionIdentity() {            
            return SM.GetCollectionIdentity("GetProperty");
        }

        public override string CollectionAction {
            get { return ""; }
        }

        private int _PageSize = 50;
    }
}
