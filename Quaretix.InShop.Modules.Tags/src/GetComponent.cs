/*
 * Declares a collection item tag whose rendering and child control creation only call into
 * InshopBaseCollectionItemProvider, so all of its behavior comes from that base class.
 */
using Quaretix.InShop.BusinessLayer;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.ShopManager;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:GetComponent runat=server />")]
    public class GetComponent : InshopBaseCollectionItemProvider
    {
        protected override void Render(HtmlTextWriter output)
        {
            
            base.Render(output);
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
        }
    }
}
