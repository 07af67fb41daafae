using System.Web.UI;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules {
    /// <summary>
    /// Získání nejprodávanějších produktů
    /// </summary>
    [ToolboxData("<{0}:SaleTopList runat=server></{0}:SaleTopList>")]
    public class SaleTopList : UserSelection {
 
    }

}
