using System.Web.UI;
using System.ComponentModel;



namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Vyber dodavatele
	/// </summary>
	[ToolboxData("<{0}:SupplierSelect runat=server />")]
	public class SupplierSelect : InshopSelectProvider
	{

		/// <summary>
		/// Shown to the designer as IDRootLevel though the property is named Level.
		/// </summary>
		private string _Level = string.Empty;
		[ParsingType(ParseType.SHOPTAG)]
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
