/*
 * Declares eight tag controls deriving from InShopBaseTagProvider; five add nothing, while
 * IsFilter, ShowFilters and GetWizardCheckout expose bindable settings kept in plain backing
 * fields.
 */
using System.Web;
using System.Web.UI;
using System.ComponentModel;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:IsSearchingResult runat=server />")]
	public class IsSearchingResult : InShopBaseTagProvider
	{
	}

	[ToolboxData("<{0}:ParamIsSearch runat=server />")]
	public class ParamIsSearch : InShopBaseTagProvider
	{
	}

	[ToolboxData("<{0}:ParamSearchValue runat=server />")]
	public class ParamSearchValue : InShopBaseTagProvider
	{
	}
	
	[ToolboxData("<{0}:IsFilter runat=server />")]
	public class IsFilter : InShopBaseTagProvider
	{
		/// <summary>
		/// Without a FilterType attribute the tag keeps the default FilterType.APPLIED.
		/// </summary>
		private FilterType _FilterType = FilterType.APPLIED;
		[Bindable(true)]
		public FilterType FilterType
		{
			get{ return _FilterType;}
			set{ _FilterType = value;}
		}
	}
	
	[ToolboxData("<{0}:FilterValue runat=server />")]
	public class FilterValue : InShopBaseTagProvider
	{
	}
	
	[ToolboxData("<{0}:ShowFilters runat=server />")]
	public class ShowFilters : InShopBaseTagProvider
	{
		/// <summary>
		/// The default separator is a space then a comma, the reverse of the usual comma then
		/// space.
		/// </summary>
		private string _Separator=" ,";
		[Bindable(true), NotParseable(true), Category("Data")]
		public string Separator
		{
			get{ return _Separator;}
			set{ _Separator = value;}
		}
		
		/// <summary>
		/// ShowBinds is text, defaulting to "false", so any test of it compares strings rather than
		/// a bool.
		/// </summary>
		private string _ShowBinds="false";
		[Bindable(true), NotParseable(true), Category("Data")]
		public string ShowBinds
		{
			get{ return _ShowBinds;}
			set{ _ShowBinds = value;}
		}
		
		/// <summary>
		/// RemoveLink starts as an empty string rather than null.
		/// </summary>
		private string _RemoveLink = "";
		[Bindable(true), NotParseable(true), Category("Data")]
		public string RemoveLink
		{
			get{ return _RemoveLink;}
			set{ _RemoveLink = value;}
		}
	}
	
	[ToolboxData("<{0}:GetUpdateTime runat=server />")]
	public class GetUpdateTime : InShopBaseTagProvider
	{
	}

	[ToolboxData("<{0}:GetWizardCheckout runat=server />")]
	public class GetWizardCheckout : InShopBaseTagProvider
	{
		/// <summary>
		/// Step has no default; it stays null until the tag sets it.
		/// </summary>
		private string _Step;
		[Bindable(true), ParsingType(ParseType.REGTEXT)]
		public string Step
		{
			get{ return _Step; }
			set { _Step = value; }
		}
	}
}
