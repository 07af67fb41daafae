/*
 * Tag provider with one string Format setting, empty by default, marked NotParseable and not
 * bindable; it adds no logic to InShopBaseTagProvider.
 */
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:GetActualDate runat=server></{0}:GetActualDate>")]
	public class GetActualDate : InShopBaseTagProvider
	{

		private string _Format=string.Empty;
		[NotParseable(true), Bindable(false), Category("Data")]
		public string Format
		{
			get { return _Format; }
			set { _Format = value; }
		}
	}
}
