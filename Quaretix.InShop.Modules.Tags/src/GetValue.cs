/*
 * A shop tag with a single string property, PropertyName, set from markup. It has no processing of
 * its own and relies on InShopBaseTagProvider for everything else.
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
    /// PropertyName is passed to the shop engine as a tag parameter.
    /// </summary>
    [ToolboxData("<{0}:GetValue runat=server />")]
    public class GetValue : InShopBaseTagProvider
    {
        /// <summary>
        /// Null until the PropertyName attribute is set; nothing here checks it for null or empty.
        /// </summary>
        private string propertyName;

        [Category("Data"), Bindable(true), ParsingTypeAttribute(ParseType.NOTPARSEABLE)]
        public string PropertyName
        {
            get { return propertyName; }
            set { propertyName = value; }
        }
    }
}
