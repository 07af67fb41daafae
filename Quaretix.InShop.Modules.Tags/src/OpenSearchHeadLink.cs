/*
 * Declares a page tag provider with two text settings, Title and LinkVisible, each starting as an
 * empty string and marked bindable, in the Appearance category and parsed as text.
 */
using Quaretix.InShop.ShopManager;
using System.Web.UI;


namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:OpenSearchHeadLink runat=server></{0}:OpenSearchHeadLink>")]
    public class OpenSearchHeadLink : InShopBaseTagProvider
    {
        private string _Title = string.Empty;
        /// <summary>
        /// LinkVisible is kept as a string, not a bool, and this class applies no conversion to it.
        /// </summary>
        private string _LinkVisible = string.Empty;

        /// <summary>
        /// Titulek pro odkaz
        /// </summary>
        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Appearance"), ParsingType(ParseType.TEXT)]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Appearance"), ParsingType(ParseType.TEXT)]
        public string LinkVisible
        {
            get { return _LinkVisible; }
            set { _LinkVisible = value; }
        }

    }
}
