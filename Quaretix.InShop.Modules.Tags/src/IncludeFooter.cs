/*
 * IncludeTemplate variant whose TemplatePosition starts as FOOTER. The override keeps its own
 * field, so markup can still set another position; it is marked bindable and NotParseable.
 */
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using Quaretix.InShop.Misc;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:IncludeFooter runat=server />")]
	public class IncludeFooter : IncludeTemplate
	{
		private GlobalConstants.TemplatePosition _templatePosition = GlobalConstants.TemplatePosition.FOOTER;
		[Bindable(true)]
		[Category("Data")]
		[NotParseable(true)]
		public override GlobalConstants.TemplatePosition TemplatePosition
		{
			get { return _templatePosition; }
			set { _templatePosition = value; }
		}
	}
}
