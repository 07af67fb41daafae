/*
 * Evaluate tag with a toolbox markup template; all of its behaviour comes from
 * EvaluateTagProvider.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:Evaluate runat=server></{0}:Evaluate>")]
	public class Evaluate : EvaluateTagProvider
	{
	}
}
