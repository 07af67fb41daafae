using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules {
    /// <summary>
    /// Odkaz na detail položky
    /// </summary>
    [ToolboxData("<{0}:ActionTopList runat=server></{0}:ActionTopList>")]
    public class LevelUrl : Link {	

	}
}
