using Quaretix.InShop.BusinessLayer;
using System.Data.SqlClient;
using Quaretix.InShop.BussinessLayerSqlReadQueries;
using Quaretix.InShop.GlobalConstants;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.ShopManager;
using System.Web.UI;
using Quaretix.InShop.ModuleInterface;
using Quaretix.InShop.Taglibrary;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Comparison view of parameters; it adds nothing to PropertiesList.
    /// </summary>
    [ToolboxData("<{0}:CompareParametersList runat=server></{0}:CompareParametersList>")]
    public class CompareParametersList : PropertiesList
    {
    }
}
