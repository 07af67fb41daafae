/*
 * Declares a server tag control that inherits all its behaviour from InShopBaseTagProvider.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:SystemMessage runat=server />")]
	public class SystemMessage : InShopBaseTagProvider
	{
	}
}
