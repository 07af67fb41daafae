/*
 * Country select built on InshopSelectProvider that adds three string settings: Ordering, which
 * defaults to "alpha", and ShowOnly and Exclude, which start null. This class only stores them; it
 * gets its options and selection handling from the base provider.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:CountrySelect runat=server />")]
	public class CountrySelect : InshopSelectProvider
	{

		private string _Ordering = "alpha";
		public string Ordering
		{
			get { return _Ordering; }
			set { _Ordering = value; }
		}

		private string _showOnly;
		public string ShowOnly
		{
			get { return _showOnly; }
			set { _showOnly = value; }
		}

		private string _exclude;
		public string Exclude
		{
			get { return _exclude; }
			set { _exclude = value; }
		}
	}
}
