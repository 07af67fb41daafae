using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Check box posted under its plain ID, with the tag attributes the shop's CheckBox reads:
	/// Name (the posted name), DefaultChecked (used when nothing is kept in the view state) and
	/// Action/ActionParams (a postback raised on click).
	/// </summary>
	public class BasicCheckBox:System.Web.UI.WebControls.CheckBox
	{
		public override string UniqueID { get { return this.ID; } }

		private string _name = string.Empty;
		[Category("Data"), Bindable(true), ParsingType(ParseType.TEXT)]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		private string _defaultChecked = "false";
		[Category("Data"), Bindable(true), ParsingType(ParseType.TEXT)]
		public string DefaultChecked
		{
			get { return _defaultChecked; }
			set { _defaultChecked = value; }
		}

		private string _action = string.Empty;
		[Category("Data"), Bindable(true), ParsingType(ParseType.TEXT)]
		public string Action
		{
			get { return _action; }
			set { _action = value; }
		}

		private string _actionParams = string.Empty;
		[Category("Data"), Bindable(true), ParsingType(ParseType.TEXT)]
		public string ActionParams
		{
			get { return _actionParams; }
			set { _actionParams = value; }
		}
	}
}
