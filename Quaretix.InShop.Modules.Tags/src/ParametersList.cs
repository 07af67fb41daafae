/*
 * A PropertiesList tag that adds a ProductID string, stored exactly as given. Paging, the
 * GetProperty item tag and the empty collection action all come from PropertiesList.
 */
using Quaretix.InShop.BusinessLayer;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.ShopManager;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:ParametersList runat=server></{0}:ParametersList>")]
    public class ParametersList : PropertiesList
    {
        private string _ProductID;
        public string ProductID {
            get {
                return _ProductID;
            }
            set {
                _ProductID = value;
            }
        }
    }
}
