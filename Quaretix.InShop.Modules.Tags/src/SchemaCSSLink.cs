/*
 * Declares a page tag provider that holds five settings, four strings starting as empty and one
 * bool starting as false, with no processing of its own.
 */
using Quaretix.InShop.ShopManager;
using System.Web;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:SchemaCSSLink runat=server></{0}:SchemaCSSLink>")]
    public class SchemaCSSLink : InShopBaseTagProvider
    {
        private string _Title = string.Empty;
        private string _Media = string.Empty;
        private string _Charset = string.Empty;
        private bool _Disabled = false;
        /// <summary>
        /// LinkVisible is text rather than a bool, like the matching setting on the other head-link
        /// tags.
        /// </summary>
        private string _LinkVisible = string.Empty;

        /// <summary>
        /// Title, Media, Charset and LinkVisible share the same attributes: bindable, Appearance
        /// category, parsed as text.
        /// </summary>
        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Appearance"), ParsingType(ParseType.TEXT)]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Appearance"), ParsingType(ParseType.TEXT)]
        public string Media
        {
            get { return _Media; }
            set { _Media = value; }
        }

        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Appearance"), ParsingType(ParseType.TEXT)]
        public string Charset
        {
            get { return _Charset; }
            set { _Charset = value; }
        }

        /// <summary>
        /// Disabled is the only non-string setting here; it starts false and carries no Bindable,
        /// Category or ParsingType attribute.
        /// </summary>
        public bool Disabled
        {
            get { return _Disabled; }
            set { _Disabled = value; }
        }

        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Appearance"), ParsingType(ParseType.TEXT)]
        public string LinkVisible
        {
            get { return _LinkVisible; }
            set { _LinkVisible = value; }
        }
    }
}
