/*
 * Emits a line break suited to the page: HTML markup for a shop page that is not a text template,
 * and a CRLF pair in every other case.
 */
using Quaretix.InShop.ShopManager;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:LineBreak runat=server />")]
    public class LineBreak : InShopBaseTagProvider, IPropertyListProvider
    {
        protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            bool result = true;
            // A null page, a page that is not a ShopBasePage, or a text template all keep the CRLF
            // result.
            if (this.Page != null && this.Page is ShopBasePage && !(this.Page as ShopBasePage).IsTextTemplate)
                result = false;
            return result ? "\r\n" : "<br />";
        }
    }
}
