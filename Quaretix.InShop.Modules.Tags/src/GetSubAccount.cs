/*
 * Declares the item tag that GetSubAccounts names as its CollectionItem; it adds nothing to
 * InshopBaseCollectionItemProvider.
 */
using Quaretix.InShop.BusinessLayer;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.ShopManager;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:GetSubAccount runat=server />")]
    public class GetSubAccount : InshopBaseCollectionItemProvider
    {
    }// class GetSubAccount
}
