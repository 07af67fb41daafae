/*
 * Hierarchy select built on InshopSelectProvider that adds Level and IDRootLevel strings.
 * IDRootLevel is parsed as SHOPTAG and is bindable, while Level carries no attributes, and this
 * class only stores both.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using Quaretix.InShop.ShopManager;


namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Represents a hierarchy select dropdowlist (eq category, supplier, manufacturer)
	/// </summary>
	[ToolboxData("<{0}:LevelSelect runat=server />")]
	public class LevelSelect : InshopSelectProvider
	{
		private string _Level;
		public string Level
		{
			get { return _Level; }
			set { _Level = value; }
		}

		private string _IDRootLevel;

		[ParsingType(ParseType.SHOPTAG)]
		[Bindable(true), Category("Data"), DisplayName("IDRootLevel")]
		public string IDRootLevel
		{
			get { return _IDRootLevel; }
			set { _IDRootLevel = value; }
		}

	}
}
