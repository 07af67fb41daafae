using HttpUtility = System.Web.HttpUtility;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules {
    /// <summary>
    /// Summary description for GetProductListPageUrl.
    /// </summary>
    [ToolboxData("<{0}:GetLevelPageUrl runat=server></{0}:GetLevelPageUrl>")]
    public class GetProductListPageUrl : InShopBaseTagProvider {

    }
}
