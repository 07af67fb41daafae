/*
 * Declares a page tag provider with three string settings, Title, LinkVisible and VisibleForLevel,
 * all starting as empty strings and with no logic of their own.
 */
using Quaretix.InShop.ShopManager;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:RSSHeadLink runat=server></{0}:RSSHeadLink>")]
    public class RSSHeadLink : InShopBaseTagProvider
    {
        private string _Title = string.Empty;
        private string _LinkVisible = string.Empty;
        private string _VisibleForLevel = string.Empty;

        /// <summary>
        /// Title and LinkVisible are bindable, in the Appearance category and parsed as text.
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

        /// <summary>
        /// VisibleForLevel carries none of the Bindable, Category or ParsingType attributes that
        /// the other two settings have, and it is a string rather than a number.
        /// </summary>
        public string VisibleForLevel
        {
            get { return _VisibleForLevel; }
            set { _VisibleForLevel = value; }
        }
    }
}
