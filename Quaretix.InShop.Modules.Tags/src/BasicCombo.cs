/*
 * Drop-down list whose UniqueID returns its plain ID, with no naming-container prefix.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	public class BasicCombo:System.Web.UI.WebControls.DropDownList
	{
		public override string UniqueID
		{
			get { return this.ID; }
		}
	}
}
