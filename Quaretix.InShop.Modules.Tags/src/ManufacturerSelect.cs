/*
 * Manufacturer select over InshopSelectProvider with one Level string, empty by default, parsed as
 * SHOPTAG, bindable, and displayed as IDRootLevel.
 */
using System.Web.UI;
using System.ComponentModel;


namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Vyber výrobce
	/// </summary>
	[ToolboxData("<{0}:ManufacturerSelect runat=server />")]
	public class ManufacturerSelect : InshopSelectProvider
	{
		private string _Level = string.Empty;
		[ParsingType(ParseType.SHOPTAG ) ]
		[Category("Data")]
		[Bindable(true)]
		[DisplayName("IDRootLevel")]
		public string Level
		{
			get { return _Level; }
			set { _Level = value; }
		}
	}
}
