/*
 * Holds a value and a date-part name as string properties for a tag registered in the toolbox as
 * DatePart, unlike the class name GetDatePart; no processing is added here.
 */
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:DatePart runat=server></{0}:DatePart>")]
	public class GetDatePart : InShopBaseTagProvider
	{
		/// <summary>
		/// Value and DatePart default to empty strings rather than null.
		/// </summary>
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
	}

}
