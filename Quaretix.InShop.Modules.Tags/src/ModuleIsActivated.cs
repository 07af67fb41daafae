/*
 * Declares a server tag control adding no members; all behaviour comes from InShopBaseTagProvider.
 */
using System.Web;
using System.Web.UI;
using System.Reflection.Emit;
using System.Security.Policy;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:ModuleIsActivated runat=server />")]
	public class ModuleIsActivated : InShopBaseTagProvider
	{
	}
}
