/*
 * Gives each localized text id of this module a constant name, so that callers pass a named
 * constant instead of a bare number.
 */
namespace Quaretix.InShop.Designer.Modules.ExternalToolsSupport
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class MultiLanguageStringID
	{
		/// <summary>
		/// The values run consecutively from 5530 to 5547 in the same order as the names; changing
		/// a value changes which text a caller gets.
		/// </summary>
		public const int mlsgAddOn_OpenSearch_DescrEnabled = 5530;
		public const int mlsgAddOn_OpenSearch_Description = 5531;
		public const int mlsgAddOn_OpenSearch_Domain = 5532;
		public const int mlsgAddOn_OpenSearch_ModuleName = 5533;
		public const int mlsgAddOn_OpenSearch_OpenSearchDescriptionText = 5534;
		public const int mlsgAddOn_OpenSearch_OpenSearchEnabled = 5535;
		public const int mlsgAddOn_OpenSearch_OpenSearchShopIcon = 5536;
		public const int mlsgAddOn_OpenSearch_OpenSearchShopIconDelete = 5537;
		public const int mlsgAddOn_OpenSearch_OpenSearchShopIconLoad = 5538;
		public const int mlsgAddOn_OpenSearch_OpenSearchShopName = 5539;
		public const int mlsgAddOn_OpenSearch_ProductCount = 5540;
		public const int mlsgAddOn_OpenSearch_ProductImageHeight = 5541;
		public const int mlsgAddOn_OpenSearch_ProductImageWidth = 5542;
		public const int mlsgAddOn_OpenSearch_SearchSettings = 5543;
		public const int mlsgAddOn_OpenSearch_ShopIcon = 5544;
		public const int mlsgAddOn_OpenSearch_ThumbEnabled = 5545;
		/// <summary>
		/// The last two ids lie outside the OpenSearch add-on group but continue the same run of
		/// numbers.
		/// </summary>
		public const int mlsgInformation_Exclamation = 5546;
		public const int mlsgNeedFullVersion = 5547;
	}
}
