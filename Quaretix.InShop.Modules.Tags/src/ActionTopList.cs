using System.Web.UI;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules {
    /// <summary>
    /// Získání akcí
    /// </summary>
    [ToolboxData("<{0}:ActionTopList runat=server></{0}:ActionTopList>")]
    public class ActionTopList : UserSelection {

    }
}
