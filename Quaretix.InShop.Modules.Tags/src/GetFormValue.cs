/*
 * A shop tag that implements IPropertyListProvider and declares no properties. Both of its
 * overrides call only the base, so rendering and child creation work as in InShopBaseTagProvider.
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
    [ToolboxData("<{0}:GetFormValue  runat=server />")]
    public class GetFormValue : InShopBaseTagProvider, IPropertyListProvider
    {
        /// <summary>
        /// Render and CreateChildControls only defer to the base provider.
        /// </summary>
        protected override void Render(HtmlTextWriter output)
        {
            base.Render(output);
        }

        /// <summary>
        /// Removing the base call would skip whatever children the base provider creates.
        /// </summary>
        protected override void CreateChildControls()
        {	
            base.CreateChildControls ();
        }
    }
}
