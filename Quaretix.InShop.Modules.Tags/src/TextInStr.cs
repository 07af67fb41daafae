/*
 * Declares a page tag provider that holds four inputs, Value, Search, Start and CaseSensitive,
 * with no processing of its own.
 */
using Quaretix.InShop.ShopManager;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:TextInStr runat=server />")]
    public class TextInStr : InShopBaseTagProvider
    {
        /// <summary>
        /// No field is initialised, so Value and Search start null, Start starts at 0 and
        /// CaseSensitive starts false.
        /// </summary>
        private string _Value;
        private string _Search;
        private int _Start;
        private bool _CaseSensitive;

        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data"), ParsingType(ParseType.TEXT)]
        public string Value { get { return _Value; } set { _Value = value; } }
        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data"), ParsingType(ParseType.TEXT)]
        public string Search { get { return _Search; } set { _Search = value; } }
        /// <summary>
        /// Start is an int but is still tagged ParseType.TEXT, the same as the string properties.
        /// </summary>
        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data"), ParsingType(ParseType.TEXT)]
        public int Start { get { return _Start; } set { _Start = value; } }
        /// <summary>
        /// CaseSensitive is bindable and in the Data category but, unlike the other three inputs,
        /// has no ParsingType attribute.
        /// </summary>
        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data")]
        public bool CaseSensitive { get { return _CaseSensitive; } set { _CaseSensitive = value; } }
    }
}
