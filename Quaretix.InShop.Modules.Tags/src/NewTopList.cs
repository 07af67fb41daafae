using System.Web.UI;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules {
    /// <summary>
    /// Získání seznamu novinek
    /// </summary>
    [ToolboxData("<{0}:NewTopList runat=server></{0}:NewProductList>")]
    public class NewTopList : UserSelection {
	}
}
