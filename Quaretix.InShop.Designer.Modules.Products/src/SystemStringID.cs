/*
 * Integer text IDs that are passed to LanguageManager.GetString for the product flag labels and
 * for the texts shown when a product has no flags or no keywords. Each number must match an
 * existing entry in the language text tables.
 */
namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class SystemStringID
	{
		public const int lblProducts_Flags_Action = 670;
		public const int lblProducts_Flags_FreeShipping = 3761;
		public const int lblProducts_Flags_FreeShippingForOrder = 3896;
		public const int lblProducts_Flags_Hidden = 672;
		public const int lblProducts_Flags_New = 671;
		public const int lblProducts_Flags_NotInStore = 673;
		public const int lblProducts_Flags_Preparing = 674;
		public const int lblProducts_Flags_PriceHidden = 675;
		public const int lblProducts_Flags_Sale = 676;
		public const int lblProducts_Flags_SaleForbidden = 677;
		public const int lblProducts_Flags_Sign1 = 734;
		public const int lblProducts_Flags_Sign2 = 735;
		public const int lblProducts_Flags_Sign3 = 736;
		public const int lblProducts_Flags_Tip = 930;
		/// <summary>
		/// These two are texts shown when nothing is set, not flag labels.
		/// </summary>
		public const int txtProducts_Flags_NotFlagged = 5550;
		public const int txtProducts_Keywords_NoKeywords = 5551;
	}
}
