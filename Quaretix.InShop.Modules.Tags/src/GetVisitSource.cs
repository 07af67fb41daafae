/*
 * Declares a server tag control that adds nothing to InShopBaseTagProvider.
 */
using System.Web;
using System.Web.UI;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:GetVisitSource runat=server />")]
	public class GetVisitSource : InShopBaseTagProvider
	{
	}
}
