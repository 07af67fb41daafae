/*
 * Declares a tag holding two string attributes, LevelOrder and ChildLevelID, both marked for
 * shop-tag parsing; it adds no behaviour beyond storing them.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules {
    [ToolboxData("<{0}:GetParentLevel runat=server/>")]
    public class GetParentLevel : InShopBaseTagProvider  {

        /// <summary>
        /// Null until the tag sets LevelOrder.
        /// </summary>
        private string _LevelOrder;
        [ParsingType(ParseType.SHOPTAG)]
        [Category("Data")]
        [Bindable(true)]
        public string LevelOrder {
            get { return _LevelOrder; }
            set { _LevelOrder = value; }
        }

        private string _ChildLevelID;
        [Category("Data")]
        [Bindable(true)]
        [ParsingType(ParseType.SHOPTAG)]
        public string ChildLevelID {
            get { return _ChildLevelID; }
            set { _ChildLevelID = value; }
        }
    }

}
