/*
 * A paged collection tag that lists polls and renders each entry with the GetEnquiry item tag.
 * PageSize is kept locally, starting at 0, and the collection action is empty.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.Modules.Enquiry;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Enquiry
{
	[
	ToolboxData("<{0}:GetEnquires runat=server></{0}:GetEnquires>")
	]
	public class GetEnquires : InShopBaseCollectionTagProvider
	{
		public override int PageSize
		{
			get { return _PageSize; }
			set { _PageSize = value; }
		}

		private int _PageSize = 0;

		public override string CollectionItem
		{
			get { return "GetEnquiry"; }
		}

		public override string CollectionAction
		{
			get { return ""; }
		}
	}
}
