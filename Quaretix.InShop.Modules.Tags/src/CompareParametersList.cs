/*
 * Declares a page tag that behaves exactly like PropertiesList and adds no members, exposed under
 * its own tag name.
 */
using Quaretix.InShop.BusinessLayer;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.ShopManager;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:CompareParametersList runat=server></{0}:CompareParametersList>")]
    public class CompareParametersList : PropertiesList
    {
    }
}
