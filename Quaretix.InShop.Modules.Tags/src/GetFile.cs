/*
 * An empty collection-item tag whose behaviour comes entirely from
 * InshopBaseCollectionItemProvider; ToolboxData only sets the markup a designer inserts.
 */
using HttpUtility = System.Web.HttpUtility;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules {
    [ToolboxData("<{0}:GetFile runat=server />")]
    public class GetFile : InshopBaseCollectionItemProvider {

    }
}
