using System.Web.UI;


namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Vyber rezimu razeni
	/// </summary>
	[ToolboxData("<{0}:OrderingSelect runat=server />")]
	public class OrderingSelect : InshopSelectProvider
	{
	}
}
