/*
 * Named text numbers for the tree items of the codebook container, so callers pass a readable
 * constant to LanguageManager.GetString instead of a bare number.
 */
namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class LanguageCodes
	{
		/// <summary>
		/// The values run one apart from 5620 to 5633 in alphabetical order of the names. Each
		/// value is the lookup key of its text, so changing a number shows a different text.
		/// </summary>
		public const int CodebookContainer_AgendTreeItem_AccountGroups = 5620;
		public const int CodebookContainer_AgendTreeItem_ComponentGroups = 5621;
		public const int CodebookContainer_AgendTreeItem_Countries = 5622;
		public const int CodebookContainer_AgendTreeItem_Currencies = 5623;
		public const int CodebookContainer_AgendTreeItem_Deliveries = 5624;
		public const int CodebookContainer_AgendTreeItem_Languages = 5625;
		public const int CodebookContainer_AgendTreeItem_Manufacturers = 5626;
		public const int CodebookContainer_AgendTreeItem_Payments = 5627;
		public const int CodebookContainer_AgendTreeItem_PriceLists = 5628;
		public const int CodebookContainer_AgendTreeItem_Properties = 5629;
		public const int CodebookContainer_AgendTreeItem_PropertyGroups = 5630;
		public const int CodebookContainer_AgendTreeItem_PropertyItems = 5631;
		public const int CodebookContainer_AgendTreeItem_Suppliers = 5632;
		public const int CodebookContainer_AgendTreeItem_VatRates = 5633;
	}
}
