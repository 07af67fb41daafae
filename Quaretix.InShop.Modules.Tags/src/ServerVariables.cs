/*
 * Declares the ServerVariables server tag. It adds no members, so all of its behaviour comes from
 * InShopBaseTagProvider.
 */
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using static Quaretix.InShop.Misc.GlobalConstants;

using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:ServerVariables runat=server />")]
    public class ServerVariables : InShopBaseTagProvider
    {

    }
}
