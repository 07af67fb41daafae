/*
 * Tag provider that implements IPropertyListProvider and exposes a Parameter string, which stays
 * null until set.
 */
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;
namespace Quaretix.InShop.Modules
{
	public class GetTemplateParameter : InShopBaseTagProvider, IPropertyListProvider
	{
		private string _Parameter;
		public string Parameter
		{
			get { return _Parameter; }
			set { _Parameter = value; }
		}
	}
}
