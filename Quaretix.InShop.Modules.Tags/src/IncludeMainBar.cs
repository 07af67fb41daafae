/*
 * Implements an IncludeTemplate tag whose template position defaults to the main bar. The value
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
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:IncludeMainBar runat=server />")]
    public class IncludeMainBar : IncludeTemplate
	{
        private GlobalConstants.TemplatePosition _templatePosition = GlobalConstants.TemplatePosition.MAINBAR;
        
        [NotParseable(true), Bindable(true), Category("Data")]
        public override GlobalConstants.TemplatePosition TemplatePosition
        {
            get { return _templatePosition; }
            set { _templatePosition = value; }
        }
    }
}
