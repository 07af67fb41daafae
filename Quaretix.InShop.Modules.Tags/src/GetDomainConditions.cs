/*
 * Declares a tag control with no members of its own, inheriting everything from
 * InShopBaseTagProvider.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:GetDomainConditions runat=server />")]
	public class GetDomainConditions : InShopBaseTagProvider
	{
	}
}
