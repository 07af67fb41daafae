/*
 * Declares the UrlEncode server tag, registered in the toolbox as GetUrlEncode. Its Render and
 * CreateChildControls overrides only call the base versions, so all output comes from
 * InShopBaseTagProvider.
 */
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Quaretix.InShop.Misc.General;
using static Quaretix.InShop.Misc.GlobalConstants;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:GetUrlEncode  runat=server />")]
	public class UrlEncode : InShopBaseTagProvider
	{

		protected override void Render(HtmlTextWriter output)
		{
			base.Render(output);
		}

		protected override void CreateChildControls()
		{	
			base.CreateChildControls ();
		}
	}
}
