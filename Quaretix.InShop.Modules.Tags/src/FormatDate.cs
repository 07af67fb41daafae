/*
 * Declares a page tag provider that holds two text settings, Value and Format; both start as empty
 * strings rather than null, and both are bindable and parsed as text.
 */
using Quaretix.InShop.ShopManager;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:FormatString runat=server />")]
    public class FormatDate : InShopBaseTagProvider
    {
        private string _Value = string.Empty;
        private string _Format = string.Empty;

        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data"), ParsingType(ParseType.TEXT)]
        public string Value { get { return _Value; } set { _Value = value; } }
        [System.ComponentModel.Category("Data"), System.ComponentModel.Bindable(true), ParsingType(ParseType.TEXT)]
        public string Format { get { return _Format; } set { _Format = value; } }
    }
}
