using HttpUtility = System.Web.HttpUtility;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules {
    /// <summary>
    /// Summary description for GetParamSearchItem.
    /// </summary>
    [ToolboxData("<{0}:GetParamSearchItem runat=server />")]
    public class GetParamSearchItem : InshopBaseCollectionItemProvider {

    }
}
