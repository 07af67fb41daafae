/*
 * Declares the GetCurrency server tag. It adds no members, so everything it renders comes from the
 * InshopBaseCollectionItemProvider base class.
 */
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Quaretix.InShop.Misc.General;
using static Quaretix.InShop.Misc.GlobalConstants;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:GetCurrency runat=server />")]
    public class GetCurrency : InshopBaseCollectionItemProvider
    {
    }
}
