/*
 * Tag provider that declares four string settings: Format, Value, DatePart and Number. Each starts
 * as the empty string and is held in a backing field, and nothing in this class reads them. Format
 * alone is marked NotParseable(true), and none of the four is bindable.
 */
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:DateAdd runat=server></{0}:DateAdd>")]
	public class DateAdd : InShopBaseTagProvider
	{
		private string _Format = string.Empty;
		[NotParseable(true), Bindable(false), Category("Data")]
		public string Format
		{
			get { return _Format; }
			set { _Format = value; }
		}

		private string _Value = string.Empty;
		[Bindable(false), Category("Data")]
		public string Value
		{
			get { return _Value; }
			set { _Value = value; }
		}

		private string _DatePart = string.Empty;
		[Bindable(false), Category("Data")]
		public string DatePart
		{
			get { return _DatePart; }
			set { _DatePart = value; }
		}

		private string _Number = string.Empty;
		[Bindable(false), Category("Data")]
		public string Number
		{
			get { return _Number; }
			set { _Number = value; }
		}
	}
}
