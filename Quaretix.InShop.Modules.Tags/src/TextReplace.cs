/*
 * Declares a page tag provider that holds three text inputs, Value, Search and Replacement, plus a
 * CaseSensitive flag, and contains no processing itself.
 */
using Quaretix.InShop.ShopManager;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:TextReplace runat=server />")]
    public class TextReplace : InShopBaseTagProvider
    {
        /// <summary>
        /// The fields have no initialisers: the strings start null and CaseSensitive starts false.
        /// </summary>
        private string _Value;
        private string _Search;
        private string _Replacement;
        private bool _CaseSensitive;

        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data"), ParsingType(ParseType.TEXT)]
        public string Value { get { return _Value; } set { _Value = value; } }
        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data"), ParsingType(ParseType.TEXT)]
        public string Search { get { return _Search; } set { _Search = value; } }
        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data"), ParsingType(ParseType.TEXT)]
        public string Replacement { get { return _Replacement; } set { _Replacement = value; } }
        /// <summary>
        /// CaseSensitive has Bindable and Category but, unlike the string inputs, no ParsingType
        /// attribute.
        /// </summary>
        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data")]
        public bool CaseSensitive { get { return _CaseSensitive; } set { _CaseSensitive = value; } }
    }
}
