/*
 * List box whose UniqueID is its plain ID, unprefixed.
 */
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	public class BasicListBox:System.Web.UI.WebControls.ListBox
	{
		public override string UniqueID { get { return this.ID; } }
	}
}
