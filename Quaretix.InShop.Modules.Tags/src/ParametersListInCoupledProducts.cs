using System.Web.UI;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc.Xml;

namespace Quaretix.InShop.Modules {
    /// <summary>
    /// Property list for coupled products; adds nothing to PropertiesList except the tag name.
    /// </summary>
    [ToolboxData("<{0}:ParametersListInCoupledProducts runat=server></{0}:ParametersList>")]
    public class ParametersListInCoupledProducts : PropertiesList {
    }
}
