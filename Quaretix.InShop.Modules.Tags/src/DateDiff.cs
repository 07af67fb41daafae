/*
 * Holds the two values and the date-part name of a DateDiff tag as plain string properties; the
 * class adds no processing, only these settings for its base tag provider.
 */
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:DateDiff runat=server></{0}:DateDiff>")]
	public class DateDiff : InShopBaseTagProvider
	{

		/// <summary>
		/// Both values and DatePart default to empty strings rather than null.
		/// </summary>
		private string _Value1 = string.Empty;
		[Bindable(false), Category("Data")]
		public string Value1
		{
			get { return _Value1; }
			set { _Value1 = value; }
		}

		private string _Value2 = string.Empty;
		[Bindable(false), Category("Data")]
		public string Value2
		{
			get { return _Value2; }
			set { _Value2 = value; }
		}

		/// <summary>
		/// Kept exactly as given; no check against a list of part names happens here.
		/// </summary>
		private string _DatePart = string.Empty;
		[Bindable(false), Category("Data")]
		public string DatePart
		{
			get { return _DatePart; }
			set { _DatePart = value; }
		}
	}
}
