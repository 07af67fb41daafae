/*
 * Declares a tag control adding one auto-implemented string, RawUrl, bindable and marked for
 * SHOPTAG parsing.
 */
using System.Web;
using System.Web.UI;
using Quaretix.InShop.ShopManager;
using System.ComponentModel;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:GetUrlMapping runat=server />")]
	public class GetUrlMapping : InShopBaseTagProvider
	{
		[Bindable(true), ParsingType(ParseType.SHOPTAG)]
		public string RawUrl
		{
			get;set;
		}
	}
}
