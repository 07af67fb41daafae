/*
 * Currency select tag with no members; all behaviour comes from InShopBaseTagProvider.
 */
using System.Web;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:CurrencySelect runat=server />")]
	public class CurrencySelect : InShopBaseTagProvider
	{
	}
}
