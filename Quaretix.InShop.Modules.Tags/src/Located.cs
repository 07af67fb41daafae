/*
 * Declares the Located server tag. It adds no members and relies entirely on
 * InShopBaseTagProvider.
 */
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using Quaretix.InShop.Misc.General;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:Located runat=server />")]
    public class Located : InShopBaseTagProvider
    {
    }
}
