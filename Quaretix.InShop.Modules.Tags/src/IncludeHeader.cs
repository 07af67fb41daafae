/*
 * IncludeTemplate variant whose TemplatePosition starts as HEADER. The position is held in its own
 * field, so it can still be reassigned.
 */
using System.Web.UI;
using System.ComponentModel;
using Quaretix.InShop.Misc;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:IncludeHeader runat=server />")]
	public class IncludeHeader : IncludeTemplate
	{
		private GlobalConstants.TemplatePosition _templatePosition = GlobalConstants.TemplatePosition.HEADER;
		[Bindable(true), Category("Data"), NotParseable(true)]
		public override GlobalConstants.TemplatePosition TemplatePosition
		{
			get { return _templatePosition; }
			set { _templatePosition = value; }
		}
	}
}
