/*
 * A shop tag whose Config property is set from a tag attribute and names a configuration value. It
 * implements IPropertyListProvider but adds no lookup or rendering of its own beyond the base
 * provider.
 */
using System.Web;
using System.Web.UI.Design;
using System.ComponentModel;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Quaretix.InShop.Modules;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc.General;
using static Quaretix.InShop.Misc.GlobalConstants;


namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Config names the configuration value handled by the shop engine.
    /// </summary>
    [ToolboxData("<{0}:GetConfigValue runat=server />")]
    public class GetConfigValue : InShopBaseTagProvider, IPropertyListProvider
    {
        /// <summary>
        /// Null until the Config attribute is set; nothing here checks for null or empty.
        /// </summary>
        private string config;

        [Bindable(true), ParsingTypeAttribute(ParseType.NOTPARSEABLE), Category("Data")]
        public string Config
        {
            get { return config; }
            set { config = value; }
        }
    }
}
