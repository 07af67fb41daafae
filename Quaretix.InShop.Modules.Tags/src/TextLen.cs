/*
 * Declares a page tag provider with a single text input, Value, which starts null because its
 * field has no initialiser.
 */
using Quaretix.InShop.ShopManager;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:TextLen runat=server />")]
    public class TextLen : InShopBaseTagProvider
    {
        private string _Value;

        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data"), ParsingType(ParseType.TEXT)]
        public string Value { get { return this._Value; } set { this._Value = value; } }
    }
}
