/*
 * Declares the PageLayout server tag. It adds no members and relies entirely on
 * InShopBaseTagProvider.
 */
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Quaretix.InShop.Modules;
using static Quaretix.InShop.Misc.GlobalConstants;


namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:PageLayout runat=server />")]
	public class PageLayout : InShopBaseTagProvider
	{
        
    }
}
