using System.Web.UI;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc.Xml;

namespace Quaretix.InShop.Modules {
    /// <summary>
    /// Property list with selectable values; ValueOrdering is passed on as a tag parameter.
    /// </summary>
    [ToolboxData("<{0}:SelectablePropertiesList runat=server></{0}:SelectablePropertiesList>")]
    public class SelectablePropertiesList : PropertiesList {

        private string _ValueOrdering;

        /// <summary>
        /// Null when not set; no default ordering is applied here.
        /// </summary>
        public string ValueOrdering {
            get { return _ValueOrdering; }
            set { _ValueOrdering = value; }
        }
    }
}
