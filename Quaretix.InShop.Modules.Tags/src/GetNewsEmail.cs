/*
 * Declares a memberless subclass of InShopBaseTagProvider for use as a server tag.
 */
using System.Web;
using System.Web.UI;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:GetNewsEmail runat=server />")]
	public class GetNewsEmail : InShopBaseTagProvider
	{
    }
}
