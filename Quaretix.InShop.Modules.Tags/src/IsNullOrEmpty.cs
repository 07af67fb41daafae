/*
 * Declares a tag control holding two string settings, Value and DefaultValue, in backing fields
 * with no checks; both stay null until set.
 */
using System.Web.UI;
using System.ComponentModel;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:IsNullOrEmpty runat=server />")]
	public class IsNullOrEmpty : InShopBaseTagProvider
	{
		private string _Value;
		public string Value
		{
			get{ return _Value; }
			set { _Value = value; }
		}
		
		private string _DefaultValue;
		public string DefaultValue
		{
			get{ return _DefaultValue; }
			set { _DefaultValue = value; }
		}
	}
}
