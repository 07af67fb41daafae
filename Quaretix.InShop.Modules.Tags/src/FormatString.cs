/*
 * Declares a page tag provider that holds five independent text arguments, Arg0 to Arg4; each is a
 * plain backed property that is bindable, in the Data category and parsed as text.
 */
using Quaretix.InShop.ShopManager;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:FormatString runat=server />")]
    public class FormatString : InShopBaseTagProvider
    {
        /// <summary>
        /// The argument fields have no initialiser, so any argument not set from markup or binding
        /// stays null rather than empty.
        /// </summary>
        private string _Arg0;
        private string _Arg1;
        private string _Arg2;
        private string _Arg3;
        private string _Arg4;

        /// <summary>
        /// Each property only stores and returns its field, with no validation or conversion.
        /// </summary>
        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data"), ParsingType(ParseType.TEXT)]
        public string Arg0 { get { return _Arg0; } set { _Arg0 = value; } }
        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data"), ParsingType(ParseType.TEXT)]
        public string Arg1 { get { return _Arg1; } set { _Arg1 = value; } }
        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data"), ParsingType(ParseType.TEXT)]
        public string Arg2 { get { return _Arg2; } set { _Arg2 = value; } }
        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data"), ParsingType(ParseType.TEXT)]
        public string Arg3 { get { return _Arg3; } set { _Arg3 = value; } }
        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data"), ParsingType(ParseType.TEXT)]
        public string Arg4 { get { return _Arg4; } set { _Arg4 = value; } }
    }
}
