/*
 * Implements an IncludeTemplate tag whose template position defaults to the right bar. The value
 * lives in this class's own field, so markup can still set a different position through the
 * overridden TemplatePosition property.
 */
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Quaretix.InShop.Modules;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc;


namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:IncludeRightBar runat=server />")]
	public class IncludeRightBar : IncludeTemplate
	{
        private GlobalConstants.TemplatePosition _templatePosition = GlobalConstants.TemplatePosition.RIGHTBAR;

        [Category("Data"), Bindable(true), NotParseable(true)]
        public override GlobalConstants.TemplatePosition TemplatePosition
        {
            get { return _templatePosition; }
            set { _templatePosition = value; }
        }
    }
}
