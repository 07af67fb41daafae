/*
 * Declares a tag control with four string settings, LimitHour, AddDays, AddDaysAfterLimit and
 * Format; it neither parses nor validates them.
 */
using System.Web;
using System.Web.UI;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:GetWorkingDay runat=server />")]
	public class GetWorkingDay : InShopBaseTagProvider
	{
		public string LimitHour
		{
			get; set;
		}
		public string AddDays
		{
			get; set;
		}
		public string AddDaysAfterLimit
		{
			get; set;
		}
		public string Format
		{
			get;
			set;
		}
	}
}
