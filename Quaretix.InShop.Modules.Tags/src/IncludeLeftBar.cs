/*
 * Implements an IncludeTemplate tag whose template position defaults to the left bar. The position
 * is kept in this class's own field, so markup can still set another value through the overridden
 * TemplatePosition property.
 */
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:IncludeLeftBar runat=server />")]
    public class IncludeLeftBar : IncludeTemplate
	{
        private GlobalConstants.TemplatePosition _templatePosition = GlobalConstants.TemplatePosition.LEFTBAR;

        [Category("Data"), NotParseable(true), Bindable(true)]
        public override GlobalConstants.TemplatePosition TemplatePosition
        {
            get { return _templatePosition; }
            set { _templatePosition = value; }
        }
	}
}
