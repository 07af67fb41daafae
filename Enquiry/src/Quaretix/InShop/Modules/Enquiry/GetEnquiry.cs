/*
 * The item tag used by the GetEnquires collection; it adds nothing to its base besides an empty
 * constructor.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.Modules.Enquiry;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.Modules.Enquiry
{
	[
	ToolboxData("<{0}:GetEnquiry runat=server />")
	]
	public class GetEnquiry : InshopBaseCollectionItemProvider
	{
		public GetEnquiry()
		{
		}
	}
}
